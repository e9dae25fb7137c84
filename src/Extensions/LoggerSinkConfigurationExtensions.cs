/*
 * Adds an IikoSink() step to Serilog's WriteTo chain, registering a sink that renders with the
 * given format provider, null by default.
 */
using System;
using Serilog;
using Serilog.Configuration;

namespace Plugin.Extensions
{
    public static class LoggerSinkConfigurationExtensions
    {
        public static LoggerConfiguration IikoSink(this LoggerSinkConfiguration loggerConfiguration, IFormatProvider formatProvider = null)
        {
            return loggerConfiguration.Sink(new LogEventSinks.IikoSink(formatProvider));
        }
    }
}
