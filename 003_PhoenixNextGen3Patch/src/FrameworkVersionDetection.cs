/*
 * Reads the .NET Framework setup values Install, Version and SP from the local machine registry.
 * Each public method goes through SetupValue, which opens the version's key afresh on every call,
 * so no state is kept between calls.
 */
using System;
using Microsoft.Win32;

namespace PhoenixNextGen3Patch
{
    public enum FrameworkVersion
    {
        Fx35
    }

    /// <summary>
    /// Whether a .NET Framework version is installed, its exact version and service pack, from its
    /// setup key HKLM\SOFTWARE\Microsoft\NET Framework Setup\NDP\&lt;version&gt; (Install, Version, SP).
    /// </summary>
    public static class FrameworkVersionDetection
    {
        public static bool IsInstalled(FrameworkVersion version)
        {
            // A missing key or value gives null, and Convert.ToInt32(null) is 0, so it reads as
            // not installed.
            return Convert.ToInt32(SetupValue(version, "Install")) == 1;
        }

        public static Version GetExactVersion(FrameworkVersion version)
        {
            object value = SetupValue(version, "Version");
            // A missing value gives 0.0, while text that is not in a.b[.c[.d]] form makes the
            // Version constructor throw.
            return value == null ? new Version(0, 0) : new Version(value.ToString());
        }

        public static int GetServicePackLevel(FrameworkVersion version)
        {
            return Convert.ToInt32(SetupValue(version, "SP"));
        }

        private static object SetupValue(FrameworkVersion version, string name)
        {
            // Only Fx35 is mapped to "v3.5". Any other member would use its enum name as the key
            // name.
            string key = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\" + (version == FrameworkVersion.Fx35 ? "v3.5" : version.ToString());
            using (RegistryKey setup = Registry.LocalMachine.OpenSubKey(key))
            {
                // OpenSubKey returns null for an absent key. The using block closes the key once
                // the value has been read.
                return setup == null ? null : setup.GetValue(name);
            }
        }
    }
}
