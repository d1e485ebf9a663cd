// Stand-in for the terminal's plug-in API, which only the terminal provides: the members that the
// plug-in calls, with the terminal log written to the console.
using System;

namespace Resto.Front.Api
{
    /// <summary>
    /// A plug-in that the terminal loads, and disposes when it unloads it.
    /// </summary>
    public interface IFrontPlugin : IDisposable
    {
    }

    /// <summary>
    /// The terminal's side of a loaded plug-in; the host sets Operations before it creates the plug-in.
    /// </summary>
    public static class PluginContext
    {
        public static TerminalLog Log { get; } = new TerminalLog();

        public static IOperationService Operations { get; set; }
    }

    public interface IOperationService
    {
        Data.Organization.ITerminal GetHostTerminal();

        Data.Organization.IRestaurant GetHostRestaurant();
    }

    /// <summary>
    /// The terminal log: one line a message with its level, an exception's text on the lines after.
    /// </summary>
    public sealed class TerminalLog
    {
        public void Info(string message)
        {
            Console.WriteLine("INFO " + message);
        }

        public void Warn(string message)
        {
            Console.WriteLine("WARN " + message);
        }

        public void Error(string message)
        {
            Console.WriteLine("ERROR " + message);
        }

        public void Error(string message, Exception exception)
        {
            Console.WriteLine("ERROR " + message + Environment.NewLine + exception);
        }
    }
}

namespace Resto.Front.Api.Attributes
{
    /// <summary>
    /// The licence module that the terminal checks before it loads the plug-in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
            ModuleId = moduleId;
        }

        public int ModuleId { get; }
    }
}

namespace Resto.Front.Api.Data.Organization
{
    public interface ITerminal
    {
        Guid Id { get; }

        string Name { get; }
    }

    public interface IRestaurant
    {
        string Name { get; }

        string DepartmentCode { get; }
    }
}
