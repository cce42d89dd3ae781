/*
 * Plugin entry point for the Resto.Front.Api host. The constructor builds a Serilog logger and
 * then starts Main, handing it a stack that Main fills with disposables. The logger carries shared
 * properties and writes to an HTTP sink, a Sentry sink tagged with terminal and restaurant
 * details, and the host log sink. Dispose reverses this: it stops Main, then pops and disposes
 * each collected subscription, logging any failure and moving on so one faulty item does not block
 * the rest.
 */
namespace Plugin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BeInTouch.App.Helpers.Config;
    using Plugin.BeInTouch;
    using Plugin.Extension;
    using Resto.Front.Api;
    using Resto.Front.Api.Attributes;
    using Sentry.Serilog;
    using Serilog;

    [PluginLicenseModuleId(21016318)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Filled by Main.Run and emptied in Dispose, so subscriptions are released last-in,
        /// first-out, the reverse of the order they were pushed.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions = new Stack<IDisposable>();

        public EntryPoint()
        {
            try
            {
                // The logger is set up before Main.Run so that anything Main logs goes through the
                // configured sinks.
                this.InitializeComponents();
                Main.Run(this.subscriptions);
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error(ex.Message, ex);
                // After logging to the host log, the exception is rethrown so the host sees the
                // failed construction.
                throw;
            }
        }

        private void InitializeComponents()
        {
            InitializeLogger();
        }

        private static void InitializeLogger()
        {
            string token = BeInTouchConfigHelper.Load("dev").Token;
            // The null-conditional leaves terminalId null if GetHostTerminal returns null.
            string terminalId = PluginContext.Operations.GetHostTerminal()?.Id.ToString();
            Serilog.Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("Token", token)
                .Enrich.WithProperty("TerminalId", terminalId)
                .Enrich.WithProperty("ProjectName", "iiko-bit")
                .Enrich.WithProperty("SourceName", "plugin")
                .Enrich.WithProperty("ReleaseVersion", "2.5.31")
                .Enrich.WithProperty("ReleaseType", "dev")
                .WriteTo.Http("https://logs.example", null, null, 1000)
                .WriteTo.Sentry(
                    item =>
                    {
                        item.Dsn = "https://00000000000000000000000000000000@sentry.example/0";
                        item.SendDefaultPii = true;
                        item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                        item.MaxBreadcrumbs = 100;
                        item.Environment = "dev";
                        item.Release = "2.5.31";
                        item.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Information;
                        // Information-level events and above are kept as breadcrumbs, but only
                        // Warning and above are sent as Sentry events.
                        item.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
                        item.DefaultTags.Add("Token", token);
                        item.DefaultTags.Add("ProjectName", "iiko-bit");
                        item.DefaultTags.Add("SourceName", "plugin");
                        item.DefaultTags.Add("ReleaseVersion", "2.5.31");
                        item.DefaultTags.Add("ReleaseType", "dev");

                        AddIikoTags(item);
                    })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        /// <summary>
        /// Reads the host terminal and restaurant and adds their identifying fields as default
        /// Sentry tags alongside the fixed ones.
        /// </summary>
        private static void AddIikoTags(SentrySerilogOptions item)
        {
            var hostTerminal = PluginContext.Operations.GetHostTerminal();
            item.DefaultTags.Add("TerminalId", hostTerminal.Id.ToString());
            item.DefaultTags.Add("TerminalName", hostTerminal.Name);

            var hostRestaurant = PluginContext.Operations.GetHostRestaurant();
            item.DefaultTags.Add("RestaurantName", hostRestaurant.Name);
            item.DefaultTags.Add("CompanyName", hostRestaurant.CompanyName);
            item.DefaultTags.Add("DepartmentCode", hostRestaurant.DepartmentCode);
        }

        public void Dispose()
        {
            try
            {
                // Main is stopped before the subscriptions are disposed, and a failure here is
                // logged without skipping the loop below.
                Main.Stop();
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error(ex.Message, ex);
            }

            while (this.subscriptions.Any())
            {
                // Pop removes the item before its Dispose runs, so a throwing subscription is not
                // retried and the loop ends.
                var subscription = this.subscriptions.Pop();
                try
                {
                    subscription.Dispose();
                }
                catch (Exception ex)
                {
                    PluginContext.Log.Error(ex.Message, ex);
                }
            }

            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
