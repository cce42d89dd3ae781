/*
 * Reads a token from a text file in the app domain's base directory, named by release type: "dev"
 * reads BeInTouch.dev.token.
 */
namespace Plugin.BeInTouch.App.Helpers.Config
{
    using System;
    using System.IO;

    public sealed class BeInTouchConfig
    {
        public string Token { get; set; }
    }

    public static class BeInTouchConfigHelper
    {
        public static BeInTouchConfig Load(string releaseType)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"BeInTouch.{releaseType}.token");
            // Trim drops a trailing newline from the file; a missing file throws
            // FileNotFoundException, which nothing here catches.
            return new BeInTouchConfig { Token = File.ReadAllText(path).Trim() };
        }
    }
}
