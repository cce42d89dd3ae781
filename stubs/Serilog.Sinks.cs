// Replacement for Sentry.Serilog (not served): the options are a sink that hands on to Sentry.
using System;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    public sealed class SentrySerilogOptions : SentryOptions, ILogEventSink
    {
        /// <summary>
        /// Both levels default to Verbose in this stub unless the callback sets them, so every
        /// event is captured. Sentry.Serilog defaults them to Information and Error.
        /// </summary>
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }
        public LogEventLevel MinimumEventLevel { get; set; }

        public void Emit(LogEvent logEvent)
        {
            if (logEvent.Level >= this.MinimumEventLevel)
            {
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = logEvent.RenderMessage(), Level = (SentryLevel)(logEvent.Level - 1) });
            }
            else if (logEvent.Level >= this.MinimumBreadcrumbLevel)
            {
                SentrySdk.AddBreadcrumb(logEvent.RenderMessage());
            }
        }
    }

    public static class SinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration sinkConfiguration, Action<SentrySerilogOptions> configure)
        {
            var options = new SentrySerilogOptions();
            configure(options);
            SentrySdk.Init(options);
            return sinkConfiguration.Sink(options);
        }

        // Stand-in for Serilog.Sinks.Http (not served): sends nothing
        public static LoggerConfiguration Http(this LoggerSinkConfiguration sinkConfiguration, string requestUri, long? queueLimit, long? eventLimit, int batchLimit)
            => sinkConfiguration.Logger(logger => { });
    }
}
