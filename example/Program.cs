// Does iikoFront's part: starts the plug-in only if its licence module is granted
namespace Example
{
    using System.Reflection;
    using Plugin;
    using Resto.Front.Api;
    using Resto.Front.Api.Attributes;

    public static class Program
    {
        public static void Main()
        {
            // GetCustomAttribute gives null if EntryPoint lacks the attribute, so this line then
            // throws.
            int moduleId = typeof(EntryPoint).GetCustomAttribute<PluginLicenseModuleIdAttribute>().ModuleId;
            if (!LicenseServer.IsGranted(moduleId))
            {
                PluginContext.Log.Warn($"Module {moduleId} is not licensed: the plug-in is not started.");
                return;
            }

            // The plug-in starts in the constructor and is stopped again at once.
            new EntryPoint().Dispose();
        }
    }
}
