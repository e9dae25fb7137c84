using Resto.Front.Api;

namespace Plugin.TestPlugin
{
    public static class PluginContext
    {
        /// <summary>
        /// The host's service that the module works through.
        /// </summary>
        public static OperationService Operations { get; private set; }

        public static void Initialize()
        {
            Operations = Resto.Front.Api.PluginContext.Operations;
        }
    }
}
