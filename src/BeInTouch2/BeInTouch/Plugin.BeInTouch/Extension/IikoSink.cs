/*
 * Forwards Serilog events to iikoFront's host log, PluginContext.Log, as rendered text. Error and
 * Fatal events go to Error with their exception. Warning goes to Warn and all lower levels to
 * Info, both without the exception. IikoSink() adds this sink to a logger configuration.
 */
namespace Plugin.Extension
{
    using Resto.Front.Api;
    using Serilog;
    using Serilog.Configuration;
    using Serilog.Core;
    using Serilog.Events;

    public sealed class IikoSink : ILogEventSink
    {
        public void Emit(LogEvent logEvent)
        {
            string message = logEvent.RenderMessage();
            if (logEvent.Level >= LogEventLevel.Error)
            {
                PluginContext.Log.Error(message, logEvent.Exception);
            }
            else if (logEvent.Level == LogEventLevel.Warning)
            {
                PluginContext.Log.Warn(message);
            }
            else
            {
                PluginContext.Log.Info(message);
            }
        }
    }

    public static class IikoSinkExtensions
    {
        public static LoggerConfiguration IikoSink(this LoggerSinkConfiguration sinkConfiguration) => sinkConfiguration.Sink(new IikoSink());
    }
}
