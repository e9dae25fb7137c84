/*
 * Adds a plugins-menu button that logs a warning with the version when pressed, and logs start and
 * stop; the button's removal handle goes onto the caller's stack, whose disposal removes the
 * button.
 */
using System;
using System.Collections.Generic;
using Serilog;

namespace Plugin.TestPlugin
{
    public static class Plugin
    {
        /// <summary>
        /// Adds the plugins-menu button; its removal goes onto the shared stack.
        /// </summary>
        public static void Run(Stack<IDisposable> subscriptions, string version)
        {
            // This resolves to the namespace's own PluginContext, so its Initialize must run
            // first; an already registered caption throws here, before anything is pushed or
            // logged.
            subscriptions.Push(PluginContext.Operations.AddButtonToPluginsMenu(Consts.PluginName,
                () => Log.Warning("{PluginName:l} {Version:l}: button pressed", Consts.PluginName, version)));

            Log.Information("{PluginName:l} {Version:l} started", Consts.PluginName, version);
        }

        public static void Stop()
        {
            Log.Information("{PluginName:l} stopping", Consts.PluginName);
        }
    }
}
