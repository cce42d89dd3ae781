/*
 * Logs the plug-in's start and stop; on start it pushes the Serilog root logger onto the caller's
 * stack so the caller can dispose it with the other subscriptions.
 */
namespace Plugin.BeInTouch
{
    using System;
    using System.Collections.Generic;
    using Serilog;

    public static class Main
    {
        public static void Run(Stack<IDisposable> subscriptions)
        {
            subscriptions.Push((IDisposable)Log.Logger);
            Log.Information("Plugin started.");
        }

        public static void Stop()
        {
            Log.Information("Plugin stopping.");
        }
    }
}
