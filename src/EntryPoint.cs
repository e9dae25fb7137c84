/*
 * Plugin entry point: the constructor builds a Serilog logger that writes to an HTTP endpoint,
 * Sentry and the host log, initializes TestPlugin's context, then starts TestPlugin.Plugin with a
 * shared stack for its subscriptions. Dispose stops the plugin, releases those subscriptions
 * newest first and flushes the logger. Exceptions in either path are written to the host log
 * instead of propagating, so the constructor and Dispose always return normally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Sentry;
using Sentry.Serilog;
using Serilog;
using Serilog.Events;

namespace Plugin
{
    [PluginLicenseModuleId(21016318)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Filled by TestPlugin.Plugin.Run; being a stack, Dispose releases subscriptions in
        /// reverse order of registration.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        /// <summary>
        /// Точка входа
        /// </summary>
        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();

            try
            {
                // Runs before Run so the logger and TestPlugin's context exist by the time the
                // plugin starts; if this throws, Run is skipped.
                InitializeComponents();

                TestPlugin.Plugin.Run(subscriptions, Consts.ReleaseVersion);
            }
            catch (Exception e)
            {
                // Uses the host log directly because Serilog may be the part that failed to
                // initialize.
                PluginContext.Log.Error(e.Message, e);
            }
        }

        #region IDisposable

        /// <summary>
        /// Освобождение подписок на события
        /// </summary>
        public void Dispose()
        {
            try
            {
                TestPlugin.Plugin.Stop();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
            
            // Stop has already run; each Dispose is caught separately so one failing subscription
            // does not leave the rest registered.
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }
            
            // Runs last so events logged while stopping still get flushed; afterwards Serilog's
            // static Log discards events, hence the host log below.
            Log.CloseAndFlush();

            PluginContext.Log.Info("Plugin stopped.");
        }
        #endregion
        
        private void InitializeComponents()
        {
            InitializeLogger();
            
            TestPlugin.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            // No minimum level is set, so Serilog's default of Information drops Debug and Verbose
            // events before any sink sees them.
            Log.Logger = new LoggerConfiguration()
                
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
                
                .WriteTo
                .Http(Consts.ElkUrl, queueLimitBytes: null)
                .WriteTo
                .Sentry(sentryOptions =>
                {
                    sentryOptions.Dsn = Consts.SentryDsn;
                    sentryOptions.SendDefaultPii = true;
                    sentryOptions.StackTraceMode = StackTraceMode.Enhanced;
                    sentryOptions.Environment = Consts.ReleaseType;
                    sentryOptions.Release = Consts.ReleaseVersion;
                    
                    // Only Warning and above become Sentry breadcrumbs or events; Information
                    // reaches just the HTTP and host sinks.
                    sentryOptions.MinimumBreadcrumbLevel = LogEventLevel.Warning;
                    sentryOptions.MinimumEventLevel = LogEventLevel.Warning;

                    // Add event tag
                    sentryOptions.DefaultTags.Add("ProjectName", Consts.ProjectName);
                    sentryOptions.DefaultTags.Add("SourceName", Consts.SourceName);
                    sentryOptions.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
                    sentryOptions.DefaultTags.Add("ReleaseType", Consts.ReleaseType);
                    
                })
                .WriteTo
                .IikoSink()
                .CreateLogger();
        }
    }
}
