using Microsoft.Win32;
using System;
using System.Windows.Forms;

namespace PhoenixNextGen3
{
    /// <summary>
    /// Class to handle with all the registry operations
    /// </summary>
    public class RegistryHandler
    {
        #region "Member Variables"

        /// <summary>
        /// variable to show the error 
        /// </summary>
        bool showError;

        public bool ShowError
        {
            get { return showError; }
            set { showError = value; }
        }

        public string SubKey
        {
            get { return subKey; }
            set { subKey = value; }
        }

        private string UninstallKey
        {
            get { return "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall"; }
        }

        public RegistryKey BaseRegistryKey
        {
            get { return baseRegistryKey; }
            set { baseRegistryKey = value; }
        }

        #endregion

        #region "Operations"

        private string subKey = @"SOFTWARE\SYVELOR Fuel Management Systems\ServiceEngine";

        private RegistryKey baseRegistryKey = Registry.LocalMachine;

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// 
        public RegistryHandler()
        {

        }

        /// <summary>
        /// Checks whether the sub key is missing
        /// </summary>
        /// <returns>true if the sub key doesn't exist</returns>
        public bool Read()
        {
            // Returns true when the key is missing, so callers treat true as "settings not yet
            // created". The opened key is not disposed here or in the other readers.
            RegistryKey rk = baseRegistryKey;
            RegistryKey sk1 = rk.OpenSubKey(subKey);
            if (sk1 == null)
            {
                /// If the RegistrySubKey doesn't exist -> (true)
                return true;
            }
            else
            {
                /// If the RegistrySubKey already exists -> (false)
                return false;
            }

        }

        /// <summary>
        ///  To read a registry key.
        ///  input: KeyName (string)
        ///  output: value (string) 
        /// </summary>
        /// <param name="sKeyName">key name</param>
        /// <returns>string value</returns>
        public string ReadKeyValue(string sKeyName)
        {
            RegistryKey rk = baseRegistryKey;
            // Each call reopens the subkey under the current base key, so changes to SubKey or
            // BaseRegistryKey take effect on the next read.
            RegistryKey sk1 = rk.OpenSubKey(subKey);
            // If the RegistrySubKey doesn't exist -> (empty string)
            if (sk1 != null)
            {
                // When the subkey exists but has no value of this name, the empty string is
                // returned as well.
                return sk1.GetValue(sKeyName, string.Empty).ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        ///  To write a registry key.
        ///  input: KeyName (string) , Value (object)
        /// </summary>
        /// <param name="KeyName">key name</param>
        /// <param name="Value">Value to write</param>
        /// <returns>bool for successful write</returns>
        public bool Write(string KeyName, object Value)
        {
            try
            {
                RegistryKey rk = baseRegistryKey;
                // CreateSubKey opens the key with write access, creating it and any missing
                // parents, so the first Write also creates the settings key.
                RegistryKey sk1 = rk.CreateSubKey(subKey);
                sk1.SetValue(KeyName, Value);
                return true;
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown, so callers see the original exception;
                // the true return only ever means success.
                ExceptionLogging.SaveExceptionToLogXML(ex, "RegistryHandler", "Write(string KeyName, object Value)", 0);
                throw;
            }
        }

        /// <summary>
        /// To delete the sub key
        /// </summary>
        /// <returns>bool if successful deletion</returns>
        public bool DeleteKey()
        {
            try
            {
                RegistryKey rk = baseRegistryKey;
                // Opening first lets a missing key count as already deleted, because
                // DeleteSubKeyTree throws when the key is absent.
                RegistryKey sk1 = rk.OpenSubKey(subKey);
                // If the RegistrySubKey doesn't exists -> (true)
                if (sk1 == null)
                    return true;
                else
                    rk.DeleteSubKeyTree(subKey);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "RegistryHandler", "DeleteKey()", 0);
                throw;
            }
        }

        /// <summary>
        /// To delete the sub key and any child.
        /// input nothing it checks if the key is
        /// dependent for other subkeys.
        /// </summary>
        /// <returns>successful deletion</returns>
        public bool DeleteSubKeyTree()
        {
            try
            {
                RegistryKey rk = baseRegistryKey;
                // DeleteSubKeyTree removes the key together with all of its children, so any
                // nested settings are lost as well.
                RegistryKey sk1 = rk.OpenSubKey(subKey);

                if (sk1 != null)
                    rk.DeleteSubKeyTree(subKey);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "RegistryHandler", "DeleteSubKeyTree()", 0);
                throw;
            }
        }

        /// <summary>
        /// Retrieve the count of subkeys at the current key.
        /// input nothing output the number of subkeys an int
        /// </summary>
        /// <returns>subkey integer</returns>
        public int SubKeyCount()
        {
            try
            {
                RegistryKey rk = baseRegistryKey;
                RegistryKey sk1 = rk.OpenSubKey(subKey);
                if (sk1 != null)
                    return sk1.SubKeyCount;
                else
                    return 0;
            }
            catch (Exception ex)
            {
                // Unlike Write and the delete methods, the counters log the error and return 0, so
                // a failure cannot be told apart from an empty key.
                ExceptionLogging.SaveExceptionToLogXML(ex, "RegistryHandler", "SubKeyCount()", 0);
                return 0;
            }
        }

        /// <summary>
        /// Retrieving the count of values in the key.
        /// input nothing and output number of count as int
        /// </summary>
        /// <returns>int of values in key</returns>
        public int ValueCount()
        {
            try
            {
                RegistryKey rk = baseRegistryKey;
                RegistryKey sk1 = rk.OpenSubKey(subKey);
                if (sk1 != null)
                    return sk1.ValueCount;
                else
                    return 0;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "RegistryHandler", "ValueCount()", 0);
                return 0;
            }
        }

        /// <summary>
        /// The folder an installed program was installed to: the InstallLocation of the uninstall
        /// entry whose DisplayName is sApplicationName, or empty when there is none.
        /// </summary>
        public string GetInstalledPath(string sApplicationName)
        {
            RegistryKey sk1 = baseRegistryKey.OpenSubKey(UninstallKey);
            if (sk1 != null)
            {
                foreach (string sSubKey in sk1.GetSubKeyNames())
                {
                    RegistryKey sk2 = sk1.OpenSubKey(sSubKey);
                    if (sApplicationName.Equals(sk2.GetValue("DisplayName")))
                    {
                        return Convert.ToString(sk2.GetValue("InstallLocation"));
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Method to return the corresponding uninstall string for an application.
        /// </summary>
        /// <param name="sApplicationName">
        /// Expecting the application name to be passed from the calling program. 
        /// This parameter is being used to cross check with the display name.
        /// </param>
        /// <returns>The corresponding uninstall string</returns>
        public string GetUninstallString(string sApplicationName)
        {
            string sUninstallString = string.Empty;
            try
            {
                RegistryKey rk = baseRegistryKey;

                // The uninstall list is read from the base key, which defaults to HKLM. If the
                // base key is changed, the same path is looked up under that root instead.
                RegistryKey sk1 = rk.OpenSubKey(UninstallKey);
                string[] sSubKeyNames = sk1.GetSubKeyNames();

                RegistryKey sk2;

                foreach (string sSubKey in sSubKeyNames)
                {
                    sk2 = sk1.OpenSubKey(sSubKey);
                    // Entries without a DisplayName, such as updates or components, are skipped
                    // before the comparison.
                    if (sk2.GetValue("DisplayName") != null)
                    {
                        // The match is exact and case-sensitive, and the first matching entry
                        // wins.
                        if (sk2.GetValue("DisplayName").ToString().Equals(sApplicationName))
                        {
                            // A matching entry with no UninstallString makes ToString throw; that
                            // error is logged and rethrown.
                            sUninstallString = sk2.GetValue("UninstallString").ToString();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "RegistryHandler", "GetUninstallString(string sApplicationName)", 0);
                throw;
            }
            // Empty when no installed program has this display name.
            return sUninstallString;
        }

        #endregion
    }
}
