using Serilog;

namespace Plugin.SailPlay
{
    public static class PluginContext
    {
        /// <summary>
        /// Runs after the logger is set up, so it logs through Serilog.
        /// </summary>
        public static void Initialize()
        {
            Log.Information("Initialize {PluginName}", Consts.PluginName);
        }
    }
}
