/*
 * Returns a readable operating system name. On Windows NT it reads ProductName from the
 * CurrentVersion registry key; elsewhere it reads the PRETTY_NAME line of /etc/os-release and
 * trims its quotes. When neither source gives a value, it falls back to
 * Environment.OSVersion.VersionString.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace ServiceEngine
{
    /// <summary>The operating system's name, such as "Windows 7 Ultimate".</summary>
    public class OS_Details
    {
        public string getOSInfo()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                {
                    // A missing key or value falls through to the version string instead of
                    // failing.
                    object name = key == null ? null : key.GetValue("ProductName");
                    if (name != null)
                    {
                        return name.ToString();
                    }
                }
            }
            else if (File.Exists("/etc/os-release"))
            {
                foreach (string line in File.ReadAllLines("/etc/os-release"))
                {
                    if (line.StartsWith("PRETTY_NAME="))
                    {
                        // Substring(12) skips the key and its equals sign; for example,
                        // PRETTY_NAME="Example OS 1" gives Example OS 1.
                        return line.Substring(12).Trim('"');
                    }
                }
            }
            return Environment.OSVersion.VersionString;
        }
    }
}
