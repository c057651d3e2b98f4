/*
 * Device stand-in for Xamarin.Essentials (its netstandard build only throws): the app version and
 * the device details, read from the running program and this machine.
 */
using System;
using System.IO;
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        /// <summary>
        /// Nothing here reads a version history, so there is nothing to record.
        /// </summary>
        public static void Track()
        {
        }

        public static string CurrentVersion => Assembly.GetEntryAssembly()?.GetName().Version?.ToString();
    }

    public static class DeviceInfo
    {
        public static string Model => ReadMachineInfo("product_name");
        public static string Manufacturer => ReadMachineInfo("sys_vendor");
        public static string Name => Environment.MachineName;
        public static string VersionString => Environment.OSVersion.VersionString;

        private static string ReadMachineInfo(string name)
        {
            var path = Path.Combine("/sys/class/dmi/id", name);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : "unknown";
        }
    }
}
