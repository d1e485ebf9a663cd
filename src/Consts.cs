/*
 * Compile-time values shared by the plugin: the license module id for the entry point attribute,
 * and the project, release and environment labels tagged onto logs and error reports.
 */
using Resto.Front.Api;

namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "https://SENTRY_PUBLIC_KEY@sentry.example/15";
        public const string ElkUrl = "https://crm4rest.elk.example";
        public const string ReleaseVersion = "10.10.18";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sailplay";
        public const string SourceName = "plugin";
        public const string PluginName = "Plugin.SailPlayPlugin";
    }
}
