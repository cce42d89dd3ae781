// Stand-in for iikoFront's API and licence server (not served): the members called, on one host.
namespace Resto.Front.Api
{
    using System;

    public interface IFrontPlugin : IDisposable
    {
    }

    public static class PluginContext
    {
        public static readonly Log Log = new Log();
        public static readonly Operations Operations = new Operations();
    }

    public sealed class Log
    {
        public void Info(string message) => Console.WriteLine("INFO " + message);
        public void Warn(string message) => Console.WriteLine("WARN " + message);
        public void Error(string message, Exception exception) => Console.WriteLine("ERROR " + message + " " + exception);
    }

    public sealed class Operations
    {
        public readonly Guid Id = Guid.NewGuid();
        public readonly string Name = Environment.MachineName, CompanyName, DepartmentCode;

        public Operations GetHostTerminal() => this;
        public Operations GetHostRestaurant() => this;
    }

    public static class LicenseServer
    {
        public static bool IsGranted(int moduleId) => false;
    }

    namespace Attributes
    {
        public sealed class PluginLicenseModuleIdAttribute : Attribute
        {
            public PluginLicenseModuleIdAttribute(int moduleId) => this.ModuleId = moduleId;

            public int ModuleId { get; }
        }
    }
}
