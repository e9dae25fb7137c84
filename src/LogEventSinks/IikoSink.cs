/*
 * Serilog sink that forwards each rendered event to the host's PluginContext.Log, mapping Serilog
 * levels onto the host's Error, Info and Warn methods. Only Error and Fatal pass an exception
 * along; for other levels any attached exception is dropped and only the text is written.
 */
using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.LogEventSinks
{
    public class IikoSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;

        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        public void Emit(LogEvent logEvent)
        {
            // A null provider, the extension's default, is passed straight to rendering.
            var message = logEvent.RenderMessage(_formatProvider);
            
            switch (logEvent.Level)
            {
                // Error and Fatal carry the exception where there is one; Debug and Verbose fall
                // through to Warn.
                case LogEventLevel.Error:
                case LogEventLevel.Fatal:
                    if (logEvent.Exception != null)
                        PluginContext.Log.Error(message, logEvent.Exception);
                    else
                        PluginContext.Log.Error(message);
                    break;
                case LogEventLevel.Information:
                    PluginContext.Log.Info(message);
                    break;
                default:
                    // Warning itself also takes this branch.
                    PluginContext.Log.Warn(message);
                    break;
            }
        }
    }
}
