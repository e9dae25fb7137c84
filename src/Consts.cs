/*
 * Compile-time constants that EntryPoint reads to tag log and Sentry events and to start the
 * plugin.
 */
namespace Plugin
{
    public static class Consts
    {
        /// <summary>
        /// EntryPoint's license attribute repeats this number as a literal, so both must change
        /// together.
        /// </summary>
        public const int PluginLicenseModuleId = 21016318;

        public const string SentryDsn = "https://PUBLIC_KEY@sentry.example/0";
        public const string ElkUrl = "https://logs.example";
        
        public const string ReleaseVersion = "0.1.42";
        public const string ReleaseType = "dev";
        
        public const string ProjectName = "iiko-sdk-v7";
        public const string SourceName = "plugin";
        
        public const string PluginName = "TestPlugin";
    }
}
