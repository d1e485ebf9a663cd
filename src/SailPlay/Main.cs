using System;
using System.Collections.Generic;
using Serilog;

namespace Plugin.SailPlay
{
    public static class Main
    {
        /// <summary>
        /// What this opens goes onto subscriptions, for EntryPoint.Dispose to release; it opens
        /// nothing yet.
        /// </summary>
        public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType,
            string releaseVersion)
        {
            Log.Information("Run project:{ProjectName}, env:{ReleaseType}, version:{ReleaseVersion}",
                projectName, releaseType, releaseVersion);
        }

        public static void Stop()
        {
            Log.Information("Stop");
        }
    }
}
