// Does the terminal's part: it loads EntryPoint only where the licence server grants the module
// that EntryPoint names, and unloads it on Enter.
using System;
using System.Reflection;
using Licensing;
using Plugin;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Data.Organization;

int moduleId = typeof(EntryPoint).GetCustomAttribute<PluginLicenseModuleIdAttribute>().ModuleId;
if (!LicenseServer.IsModuleGranted(moduleId))
{
    Console.WriteLine($"Module {moduleId} is not licensed: the plug-in is not loaded.");
    return;
}

PluginContext.Operations = new Operations
{
    Terminal = new Terminal { Id = Guid.NewGuid(), Name = Environment.MachineName },
    Restaurant = new Restaurant { Name = args[0], DepartmentCode = args[1] }
};
using (new EntryPoint())
{
    Console.ReadLine();
}

public sealed class Terminal : ITerminal
{
    public Guid Id { get; set; }

    public string Name { get; set; }
}

public sealed class Restaurant : IRestaurant
{
    public string Name { get; set; }

    public string DepartmentCode { get; set; }
}

/// <summary>
/// What the terminal hands the plug-in as PluginContext.Operations.
/// </summary>
public sealed class Operations : IOperationService
{
    public ITerminal Terminal { get; set; }

    public IRestaurant Restaurant { get; set; }

    public ITerminal GetHostTerminal()
    {
        return Terminal;
    }

    public IRestaurant GetHostRestaurant()
    {
        return Restaurant;
    }
}
