// Stand-in for the POS host's plugin API, which no registry serves: only the members the plugin calls.
// The licence check is the real host's, made before it loads a plugin.
using System;
using System.Collections.Generic;

namespace Resto.Front.Api.Attributes
{
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId) { }
    }
}

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable { }

    public static class PluginContext
    {
        public static readonly TerminalLog Log = new TerminalLog();
        public static readonly OperationService Operations = new OperationService();
    }

    /// <summary>
    /// The terminal log: one line a call on standard output, level first.
    /// </summary>
    public sealed class TerminalLog
    {
        public void Info(string message) { Console.WriteLine("INFO " + message); }
        public void Warn(string message) { Console.WriteLine("WARN " + message); }
        public void Error(string message) { Console.WriteLine("ERROR " + message); }
        public void Error(string message, Exception exception) { Console.WriteLine("ERROR " + message + " " + exception); }
    }

    public sealed class OperationService
    {
        private readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

        /// <summary>
        /// Throws on a caption that is already there; the result removes the button.
        /// </summary>
        public IDisposable AddButtonToPluginsMenu(string caption, Action callback)
        {
            buttons.Add(caption, callback);
            return new Removal(() => buttons.Remove(caption));
        }

        /// <summary>
        /// The host's side: presses the button with this caption, false when there is none.
        /// </summary>
        public bool PressPluginsMenuButton(string caption)
        {
            Action callback;
            if (!buttons.TryGetValue(caption, out callback))
                return false;
            callback();
            return true;
        }

        private sealed class Removal : IDisposable
        {
            private readonly Action remove;
            public Removal(Action remove) { this.remove = remove; }
            public void Dispose() { remove(); }
        }
    }
}
