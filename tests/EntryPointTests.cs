/*
 * Tests create EntryPoint the way the host does once the module is granted, and read the terminal
 * log from the console. The first test sets the host's Operations, starts and disposes the
 * plug-in, and checks the log lines and the Sentry event's tags, release and breadcrumbs. The
 * second starts with no Operations and checks that an error is logged and disposal still works.
 * The third checks how the terminal sink maps Serilog levels to log prefixes.
 */
using System;
using System.IO;
using Plugin;
using Plugin.Extensions;
using Resto.Front.Api;
using Sentry;
using Serilog;
using Xunit;

/// <summary>
/// Each test begins behind the licence check: it creates EntryPoint as the terminal does once the
/// module is granted, with the example's host classes, and reads the terminal log from the console.
/// </summary>
public class EntryPointTests
{
    private static readonly string NewLine = Environment.NewLine;

    /// <summary>
    /// Console.Out is left pointing at the new writer, so each call captures only what its own
    /// action writes.
    /// </summary>
    private static string ReadConsole(Action action)
    {
        var console = new StringWriter();
        Console.SetOut(console);
        action();
        return console.ToString();
    }

    [Fact]
    public void StartLogsToTerminalAndSentryAndStop()
    {
        PluginContext.Operations = new Operations
        {
            Terminal = new Terminal { Id = Guid.NewGuid(), Name = "Till 1" },
            Restaurant = new Restaurant { Name = "Harbour", DepartmentCode = "D7" }
        };
        SentryEvent seen = null;
        var log = ReadConsole(() =>
        {
            var plugin = new EntryPoint();
            Assert.NotEqual(SentryId.Empty, SentrySdk.LastEventId);
            // The processor is added after construction, so it sees only later events; the
            // assignment returns e, so the event is still sent.
            SentrySdk.ConfigureScope(scope => scope.AddEventProcessor(e => seen = e));
            Log.Warning("After start");
            plugin.Dispose();
        });

        // Disposing the plug-in must leave the SDK disabled.
        Assert.False(SentrySdk.IsEnabled);
        Assert.Contains("WARN Start project:\"iiko-sailplay\", version:\"10.10.18\", env:\"dev\"" + NewLine, log);
        Assert.Equal("After start", seen.Message.Message);
        Assert.Contains(seen.Breadcrumbs, b => b.Message.StartsWith("Run project:"));
        Assert.Equal("Till 1", seen.Tags["TerminalName"]);
        Assert.Equal("Harbour", seen.Tags["RestaurantName"]);
        Assert.Equal("D7", seen.Tags["DepartmentCode"]);
        Assert.Equal("iiko-sailplay", seen.Tags["ProjectName"]);
        Assert.Equal("10.10.18", seen.Release);
        Assert.EndsWith("INFO Plugin stopped." + NewLine, log);
    }

    [Fact]
    public void FailedStartKeepsPluginLoadedAndStops()
    {
        // Null Operations make the start fail, and construction is still expected to return a
        // plug-in.
        PluginContext.Operations = null;
        EntryPoint plugin = null;
        var log = ReadConsole(() => plugin = new EntryPoint());
        log += ReadConsole(() => plugin.Dispose());

        Assert.StartsWith("ERROR ", log);
        Assert.DoesNotContain("Start project", log);
        Assert.EndsWith("INFO Plugin stopped." + NewLine, log);
    }

    [Fact]
    public void TerminalSinkMapsLevels()
    {
        var error = new InvalidOperationException("boom");
        var log = ReadConsole(() =>
        {
            using (var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger())
            {
                logger.Error(error, "Failed");
                logger.Error("Failed alone");
                logger.Information("Told");
                logger.Warning(error, "Warned");
                logger.Debug(error, "Debugged");
                logger.Fatal(error, "Fell");
            }
        });

        // Debug and Fatal both appear as WARN, and only Error lines carry the exception text, so
        // the Warning with an exception writes just "WARN Warned".
        Assert.Equal($"ERROR Failed{NewLine}{error}{NewLine}ERROR Failed alone{NewLine}INFO Told{NewLine}" +
            $"WARN Warned{NewLine}WARN Debugged{NewLine}WARN Fell{NewLine}", log);
    }
}
