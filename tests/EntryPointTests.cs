/*
 * Checks the plug-in's lifecycle against the host log, which writes to the redirected console.
 * Construction fails while BeInTouch.dev.token is missing and succeeds once the file exists. A
 * warning must yield a Sentry event id, and the output must start with an ERROR line and end with
 * the start, warning and stop lines.
 */
namespace Plugin.Tests
{
    using System;
    using System.IO;
    using Sentry;
    using Xunit;

    public class EntryPointTests
    {
        [Fact]
        public void StartFailsWithoutTokenThenLogsAndStops()
        {
            var hostLog = new StringWriter();
            // The redirect comes before any construction, so every host log line is captured in
            // hostLog.
            Console.SetOut(hostLog);
            File.Delete("BeInTouch.dev.token");
            Assert.Throws<FileNotFoundException>(() => new EntryPoint());
            File.WriteAllText("BeInTouch.dev.token", "test");

            var entryPoint = new EntryPoint();
            // Serilog quotes string property values when it renders a message, so this line
            // appears as Low "milk".
            Serilog.Log.Warning("Low {Item}", "milk");
            Assert.NotEqual(SentryId.Empty, SentrySdk.LastEventId);
            entryPoint.Dispose();
            Assert.StartsWith("ERROR ", hostLog.ToString());
            Assert.EndsWith("\nINFO Plugin started.\nWARN Low \"milk\"\nINFO Plugin stopping.\nINFO Plugin stopped.\n", hostLog.ToString());
        }
    }
}
