/*
 * Checks a machine for setup prerequisites, shows a tick or warning image for each one, and
 * installs the missing ones before handing over to the database-server step. On Load, a series of
 * detection methods each read the registry, a file version or a live connection, then set a bool
 * field, enable or disable a button, and pick an image from Resources. ChangeBtnText then reads
 * five of those flags and labels the main button "Next" when all are true, or "Install" otherwise.
 * Clicking Install runs InstallSoftwares, which starts each missing installer as an external
 * process, blocks the UI thread until it exits, and re-runs the matching detection so the flags
 * and images update. When the text is "Next", the click opens PhoenixSQLDBServer and hides this
 * form.
 */
using System;
using PhoenixNextGen3;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;
using System.Net;
using System.ServiceProcess;
using PhoenixNextGen3Patch.Properties;
using System.Net.NetworkInformation;
using System.Security;

namespace PhoenixNextGen3Patch
{
    public partial class PhoenixSQLInstallation : Form
    {
        /// <summary>
        /// Result flag shared by CheckBrowsers, FindSharedManagementObjects and
        /// FindSqlServerCLRTypes. The last two set it to false before searching and return it as
        /// their answer.
        /// </summary>
        bool bIsBrowserInstalled = false;
        /// <summary>
        /// Field initializers run before the constructor body, so the framework detection happens
        /// once per form instance. FrameworkInstallationCheck reads this cached value instead of
        /// querying again.
        /// </summary>
        private bool fx35Installed = FrameworkVersionDetection.IsInstalled(FrameworkVersion.Fx35);
        /// <summary>
        /// This flag and the next three, together with IsReportViewerInstallation, are the five
        /// conditions ChangeBtnText tests. Each is written only by its matching detection method
        /// and starts false, so a check that never runs counts as missing.
        /// </summary>
        bool FrameWorkServicePack;
        bool SQLSysClrTypes;
        bool SqlManagementObjects;
        bool IIS;
        /// <summary>
        /// Set by IsBrowserInstalled.
        /// </summary>
        bool Browser;
        /// <summary>
        /// Set by IsSqlServerInstalled: true when a named SQL Server instance on this machine
        /// accepts a Windows-authenticated connection.
        /// </summary>
        bool MicrosoftSQLServer2005;

        private static string sPath = string.Empty;

        Process PhoenixSQLInstaller = new Process();
        RegistryHandler objRegistryHandler = new RegistryHandler();

        /// <summary>
        /// Set to true in Load and cleared only by the Install branch of btnInstall_Click. While it
        /// is true, IISInstallation skips its XP / Server 2003 branch, so clicking the IIS button
        /// before any Install click does nothing on those systems.
        /// </summary>
        private bool IsLoadEvent = false;
        /// <summary>
        /// True only when ChecksIsReportViewerInstalled found the "v9.0" subkey. It is the fifth
        /// condition in ChangeBtnText.
        /// </summary>
        private bool IsReportViewerInstallation = false;

        /// <summary>
        /// Constructor for Phoenix Install
        /// </summary>
        public PhoenixSQLInstallation()
        {
            // Wires the Load handler and the button Click handlers. The control fields it creates
            // must exist before any detection method sets images or Enabled.
            InitializeComponent();
        }

        /// <summary>
        /// Runs every detection in a fixed order. If any check throws, the message is shown and the
        /// remaining checks are skipped, so their flags stay false and the button keeps the
        /// designer text "Install".
        /// </summary>
        private void PhoenixSQLInstallation_Load(object sender, EventArgs e)
        {
            try
            {
                //progress bar not visible

                PSQLInstallationStatus.Visible = false;
                // Only IISInstallation reads this flag.
                IsLoadEvent = true;
                // Can show a Yes/No prompt and run the framework installer before the form is
                // visible. Answering No calls Application.Exit.
                FrameworkInstallationCheck();
                IsIISInstalled();
                IsSQLSysClrTypesInstalled();
                IsSharedManagementObjectsInstalled();
                IsBrowserInstalled();

                IsReportViewerInstalled();

                // Must run after all five flags it reads have been set by the checks above.
                ChangeBtnText();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Turns the registry lookup into the picture-box image and the IsReportViewerInstallation
        /// flag, which ChangeBtnText reads.
        /// </summary>
        private void IsReportViewerInstalled()
        {
            try
            {
                // The lookup returns either "v9.0" or an empty string, so an equality test covers
                // both outcomes.
                if (ChecksIsReportViewerInstalled() == "v9.0")
                {
                    picBoxReportViewer.Image = Resources.PNG3Image;
                    IsReportViewerInstallation = true;
                }
                else
                {
                    picBoxReportViewer.Image = Resources.PNG3Warning;
                    IsReportViewerInstallation = false;
                }
            }
            catch (Exception)
            {

                // Rethrown so that Load, or the InstallSoftwares path, decides how the error is
                // reported.
                throw;
            }
        }

        /// <summary>
        /// Get The KeyValue
        /// </summary>
        /// <param name="sKeyName"></param>
        /// <returns></returns>
        public string ReadKeyValue(string sKeyName)
        {
            // Reads a named value from the application's key under HKLM, or returns an empty
            // string when that key is absent. If the key exists but the value does not, GetValue
            // returns null and calling ToString on it throws, so callers must only ask for names
            // the key holds.
            Microsoft.Win32.RegistryKey regKey;
            regKey = Microsoft.Win32.Registry.LocalMachine;
            string strKeyPath = @"SOFTWARE\SYVELOR Fuel Management Systems\PhoenixSQL";
            Microsoft.Win32.RegistryKey regKeyAppRoot = regKey.OpenSubKey(strKeyPath);
            if (regKeyAppRoot != null)
            {
                return regKeyAppRoot.GetValue(sKeyName).ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Check Already Installed
        /// </summary>
        /// <returns></returns>
        public string ChecksIsReportViewerInstalled()
        {
            // Lists the subkey names under ReportViewer and returns "v9.0" only when a subkey has
            // exactly that name; == is an ordinal, case-sensitive comparison. A machine with only
            // "v10.0" gets an empty string, the same as a machine with no key at all.
            Microsoft.Win32.RegistryKey regKey;
            regKey = Microsoft.Win32.Registry.LocalMachine;
            string strKeyPath = @"SOFTWARE\Microsoft\ReportViewer";
            Microsoft.Win32.RegistryKey regKeyAppRoot = regKey.OpenSubKey(strKeyPath);
            if (regKeyAppRoot != null)
            {
                string Is_Installed = string.Empty;
                foreach (string skeyname in regKeyAppRoot.GetSubKeyNames())
                {
                    Is_Installed = skeyname.ToString();
                    if (Is_Installed == "v9.0")
                    {
                        return Is_Installed;
                    }
                }
                // The key exists but has no matching subkey; this is reported the same way as a
                // missing key.
                return string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Change The Button Text
        /// </summary>
        private void ChangeBtnText()
        {
            try
            {
                // Example: if the framework, CLR types, management objects and IIS are all present
                // but the report viewer is not, the text stays "Install". btnInstall_Click later
                // compares this text, so it also acts as state.
                if (FrameWorkServicePack && SQLSysClrTypes && SqlManagementObjects && IIS && IsReportViewerInstallation)
                {
                    btnInstall.Text = "Next";
                }
                else
                {
                    btnInstall.Text = "Install";
                }
            }
            catch (Exception)
            {

                throw;
            }
        }



        /// <summary>
        /// Check Sql Server Installed
        /// </summary>
        public void IsSqlServerInstalled()
        {
            // Runs the connection-based SQL Server test and sets the MicrosoftSQLServer2005 flag,
            // the button's Enabled state and the image to match. Load does not call it.
            try
            {
                if (SqlServerInstallation())
                {
                    btnInstallSqlServer.Enabled = false;
                    MicrosoftSQLServer2005 = true;
                    PicBoxSql2005.Image = Resources.PNG3Image;
                }
                else
                {
                    btnInstallSqlServer.Enabled = true;
                    MicrosoftSQLServer2005 = false;
                    PicBoxSql2005.Image = Resources.PNG3Warning;
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Check SqlServer Is installed
        /// </summary>
        /// <returns></returns>
        public bool SqlServerInstallation()
        {
            // Reads the InstalledInstances multi-string value and, for each instance other than
            // the default MSSQLSERVER, tries to open a Windows-authenticated OLE DB connection to
            // master. It returns true if any single open succeeds. Example: {"MSSQLSERVER","EGPS"}
            // leads to only MACHINE\EGPS being tried. A missing key or value gives null, which
            // leads to false.
            bool isSqlServerInstalled = false;
            try
            {
                RegistryKey Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");

                // The cast expects a REG_MULTI_SZ value. Any other type throws
                // InvalidCastException, which the outer catch rethrows.
                String[] instances = Key == null ? null : (String[])Key.GetValue("InstalledInstances");

                if (instances != null && instances.Length > 0)
                {
                    foreach (string element in instances)
                    {
                        if (element != "MSSQLSERVER")
                        {
                            // Needs the SQLNCLI.1 OLE DB provider to be registered. Without it
                            // Open throws, and the instance counts as not reachable, the same as a
                            // stopped service.
                            string sForeConnectionString = @"Provider=SQLNCLI.1;Data Source=" + Environment.MachineName + "\\" + element + @";Integrated Security=SSPI;Initial Catalog=master";
                            System.Data.OleDb.OleDbConnection oCon = new System.Data.OleDb.OleDbConnection(sForeConnectionString);

                            try
                            {
                                // Failures are swallowed per instance, so one instance that cannot
                                // be reached does not stop the loop from trying the others.
                                oCon.Open();
                                isSqlServerInstalled = true;
                                oCon.Close();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }

            return isSqlServerInstalled;
        }



        /// <summary>
        /// Check Browserds
        /// </summary>
        private void IsBrowserInstalled()
        {
            // Counts a browser as present when CheckBrowsers finds a matching install, or when the
            // WebBrowser control reports a version of at least 6.0. The control's Version gives
            // the installed Internet Explorer engine version.
            try
            {
                WebBrowser wBrowser = new WebBrowser();
                // Version("6.0") leaves Build undefined (-1), which compares lower than any real
                // build. So 6.0.2900 counts as >= 6.0, and 5.5 does not.
                Version ieVer = new Version("6.0");
                Version Browserver = wBrowser.Version;
                // CheckBrowsers is tried first. The version test only decides the result when the
                // registry search returns false.
                if (this.CheckBrowsers())
                {
                    btnInstallBrowser.Enabled = false;
                    Browser = true;
                    PicBoxBrowser.Image = Resources.PNG3Image;
                }
                else if (Browserver >= ieVer)
                {
                    btnInstallBrowser.Enabled = false;
                    Browser = true;
                    PicBoxBrowser.Image = Resources.PNG3Image;
                }
                else
                {
                    btnInstallBrowser.Enabled = true;
                    Browser = false;
                    PicBoxBrowser.Image = Resources.PNG3Warning;
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Searches For Additional Browsers
        /// </summary>
        /// <returns>Whether Browser Is Installed</returns>
        private bool CheckBrowsers()
        {
            // Walks the HKLM Uninstall subkeys and sets the shared flag when an entry with a
            // DisplayName has an InstallLocation containing either of two browser names. A missing
            // Uninstall key returns the flag unchanged.
            const string uninstallRegistryKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            using (RegistryKey uninstallRegistryKey = Registry.LocalMachine.OpenSubKey(uninstallRegistryKeyPath))
            {
                // Off Windows the registry may have no uninstall list.
                if (uninstallRegistryKey == null)
                    return bIsBrowserInstalled;
                // Each product subkey is opened inside using, so its handle is released before the
                // next iteration.
                foreach (string productName in uninstallRegistryKey.GetSubKeyNames())
                {
                    using (RegistryKey productKey = uninstallRegistryKey.OpenSubKey(productName))
                    {
                        try
                        {
                            if (productKey.GetValue("DisplayName") != null)
                            {
                                // The location is uppercased and trimmed before Contains, so
                                // "c:\program files\name\" matches the same as "C:\PROGRAM
                                // FILES\NAME\".
                                if (productKey.GetValue("InstallLocation") != null && productKey.GetValue("InstallLocation").ToString().ToUpper().Trim().Contains("FIREFOX"))
                                {
                                    bIsBrowserInstalled = true;
                                }
                                if (productKey.GetValue("InstallLocation") != null && productKey.GetValue("InstallLocation").ToString().ToUpper().Trim().Contains("NETSCAPE"))
                                {
                                    bIsBrowserInstalled = true;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }
            }
            return bIsBrowserInstalled;
        }

        /// <summary>
        /// Is Ms Sql Server Management Objects Installed
        /// </summary>
        private void IsSharedManagementObjectsInstalled()
        {
            // Sets the SqlManagementObjects flag, the button and the image from a registry search
            // of the SharedManagementObjects key.
            try
            {
                const string sManagementSubKey1 = @"SOFTWARE\Microsoft\Microsoft SQL Server\SharedManagementObjects\";
                if (FindSharedManagementObjects(sManagementSubKey1))
                {
                    btnSharedManagement.Enabled = false;
                    SqlManagementObjects = true;
                    PicBoxSql2008MgmtObject.Image = Resources.PNG3Image;
                }
                else
                {
                    btnSharedManagement.Enabled = true;
                    SqlManagementObjects = false;
                    PicBoxSql2008MgmtObject.Image = Resources.PNG3Warning;
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Find In Shared Management Objects Installation Or Not
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        private bool FindSharedManagementObjects(string location)
        {
            // Returns true when any subkey under location holds a Version value. The flag is reset
            // first, so the answer reflects only this search. A missing key returns false.
            string uninstallRegistryKeyPath = location;
            bIsBrowserInstalled = false;
            using (RegistryKey uninstallRegistryKey = Registry.LocalMachine.OpenSubKey(uninstallRegistryKeyPath))
            {
                if (uninstallRegistryKey != null)
                {
                    foreach (string productName in uninstallRegistryKey.GetSubKeyNames())
                    {
                        using (RegistryKey productKey = uninstallRegistryKey.OpenSubKey(productName))
                        {
                            try
                            {
                                // Only the presence of Version is tested, not its content, so any
                                // version of the objects counts as installed.
                                if (productKey.GetValue("Version") != null)
                                {
                                    bIsBrowserInstalled = true;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            return bIsBrowserInstalled;
        }

        /// <summary>
        /// Is SQLCLRInstalled
        /// </summary>
        private void IsSQLSysClrTypesInstalled()
        {
            // Sets the SQLSysClrTypes flag, the button and the image from whether the RefCount key
            // has a SQLSysClrTypes subkey.
            try
            {
                const string SqlSysTypesPath2 = @"SOFTWARE\Microsoft\Microsoft SQL Server\RefCount\";

                if (FindSqlServerCLRTypes(SqlSysTypesPath2))
                {
                    btnSQLSysClrTypes.Enabled = false;
                    SQLSysClrTypes = true;
                    PicBoxSqlClr.Image = Resources.PNG3Image;
                }
                else
                {
                    btnSQLSysClrTypes.Enabled = true;
                    SQLSysClrTypes = false;
                    PicBoxSqlClr.Image = Resources.PNG3Warning;
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// IISInstalled
        /// </summary>
        private void IsIISInstalled()
        {

            // Compares the detected IIS version against 5.1. GetIisVersion returns 0.0 when
            // nothing is found, so an absent IIS falls into the warning branch. Example: 7.5 >=
            // 5.1 enables the tick, while 5.0 gets the warning.
            try
            {
                //
                // Minmum IIS version required 5.1
                //
                string minimumVer = "5.1";
                // Converting the Version to a string and back keeps its two components, for
                // example "7.5" or "0.0". Both parse without error.
                string iisVer = GetIisVersion().ToString(); ;

                Version reqVersion = new Version(minimumVer);
                Version actualVersion = new Version(iisVer);
                if (actualVersion >= reqVersion)
                {
                    btnInstallIIS.Enabled = false;
                    IIS = true;
                    PicBoxIIS.Image = Resources.PNG3Image;
                    IIS = true;
                }
                else
                {
                    btnInstallIIS.Enabled = true;
                    IIS = false;
                    PicBoxIIS.Image = Resources.PNG3Warning;
                    IIS = false;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Installation Check
        /// </summary>
        private void FrameworkInstallationCheck()
        {
            // Only the service-pack level decides the outcome. When .NET 3.5 is not installed at
            // all, spLevel stays 0 and the result is the same as 3.5 without SP1.
            System.Version fx35Version = null;
            System.Version desiredVersion = new Version("3.5.30729.0");    // Desired version is 3.5.30729.0
            int spLevel = 0;

            try
            {
                // Get version info
                if (fx35Installed)
                {
                    fx35Version = FrameworkVersionDetection.GetExactVersion(FrameworkVersion.Fx35);
                }

                // Get service pack level
                if (fx35Installed)
                {
                    spLevel = FrameworkVersionDetection.GetServicePackLevel(FrameworkVersion.Fx35);
                }

                // Check service pack level - Service pack 1 or later is required.
                if ((spLevel == 0) || (spLevel < 1))
                {
                    btnFrmWorkSP1.Enabled = true;

                    FrameWorkServicePack = false;
                    PicBoxFrameServicePack.Image = Resources.PNG3Warning;

                    // The flag set just above is not re-evaluated after the installer returns
                    // within this call, and fx35Installed was fixed when the form was built.
                    InstallFramework();
                }
                else
                {
                    //
                    // If SP1 installed, Setup can Continue
                    //
                    btnFrmWorkSP1.Enabled = false;
                    FrameWorkServicePack = true;

                    PicBoxFrameServicePack.Image = Resources.PNG3Image;
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// InstallSP1
        /// </summary>
        private void InstallFrameworkServicePack1()
        {

        }
        /// <summary>
        /// Checks the IIS Version
        /// </summary>
        /// <returns></returns>
        public Version GetIisVersion()
        {
            // Chooses the detection method by OS. Vista and later (major version >= 6), or the two
            // listed OS names, read the file version of inetsrv\inetinfo.exe. XP / Server 2003
            // names read the InetStp registry values. Anything else, or no data found, returns
            // 0.0.
            global::ServiceEngine.OS_Details objOSDetails = new global::ServiceEngine.OS_Details();
            string sOSName = objOSDetails.getOSInfo().ToString();
            // getOSInfo's result is matched as text. On a major version of 6 or more, the first
            // branch is taken whatever that text says.
            if (sOSName.Contains("7 Ultimate") || sOSName.Contains("Vista Business") || Environment.OSVersion.Version.Major >= 6)
            {
                if (System.IO.File.Exists(Environment.SystemDirectory + @"\inetsrv\inetinfo.exe"))
                {
                    // Example: an inetinfo.exe with file version 7.5.7600.x yields Version(7, 5).
                    // Build and revision are dropped.
                    FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Environment.SystemDirectory + @"\inetsrv\inetinfo.exe");
                    int iMajorVersion = fileVersionInfo.FileMajorPart;
                    int iMinorVersion = fileVersionInfo.FileMinorPart;
                    if (iMajorVersion != -1 && iMinorVersion != -1)
                        return new Version(iMajorVersion, iMinorVersion);
                }
            }
            else if (sOSName.Contains("XP") || sOSName.Contains("Xp") || sOSName.Contains("Server 2003"))
            {
                using (RegistryKey iisKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\InetStp", false))
                {
                    if (iisKey != null)
                    {
                        // GetValue returns the default -1 when the value is absent. The cast to
                        // int assumes a DWORD, and any other stored type throws
                        // InvalidCastException.
                        int majorVersion = (int)iisKey.GetValue("MajorVersion", -1);
                        int minorVersion = (int)iisKey.GetValue("MinorVersion", -1);
                        if (majorVersion != -1 && minorVersion != -1)
                        {
                            return new Version(majorVersion, minorVersion);
                        }
                    }
                }
            }
            // 0.0 is the "not found" result. It sits below every real IIS version, which
            // IsIISInstalled relies on.
            return new Version(0, 0);
        }

        /// <summary>
        /// /Install Frame work
        /// </summary>
        private void InstallFramework()
        {
            // After the user confirms, starts dotnetfx35.exe and blocks the UI thread until it
            // exits. The name is relative, so it is resolved by the process-start search, which
            // includes the working directory.
            try
            {
                if (ConfirmFrameworkInstallation())
                {
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.CreateNoWindow = false;
                    info.UseShellExecute = false;
                    info.FileName = "dotnetfx35.exe";
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    using (Process process = Process.Start(info))
                        process.WaitForExit();
                }
            }
            catch (Exception)
            {
                throw;
            }


        }

        /// <summary>
        /// If The Customer Confirms To Install Frame Work Update
        /// </summary>
        /// <returns></returns>
        public bool ConfirmFrameworkInstallation()
        {
            // Returns true only for Yes. No calls Application.Exit, which asks the message loops
            // to close and then returns, so the caller continues with false and installs nothing.
            bool IsConfirmed = false;
            DialogResult IsConfirmedResult = MessageBox.Show("Click Yes To Install Framework SP Or Click No To Cancel This Setup.", "PhoenixSQL",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            switch (IsConfirmedResult)
            {
                case DialogResult.Yes:
                    IsConfirmed = true;
                    break;
                case DialogResult.No:
                    // Exit does not stop the current method. Code after this point still runs
                    // until control returns to the message loop.
                    Application.Exit();
                    IsConfirmed = false;
                    break;

                default:
                    break;
            }
            return IsConfirmed;
        }

        /// <summary>
        /// Install Frame work Click To Install Again
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFrmWorkSP1_Click(object sender, EventArgs e)
        {
            // Errors from the installer are shown in a message box instead of propagating out of
            // the event handler. The button is hidden in the designer.
            try
            {
                InstallFramework();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Install IIS Button Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnInstallIIS_Click(object sender, EventArgs e)
        {
            // No catch here. An exception from IISInstallation leaves this handler unhandled.
            IISInstallation();
        }
        #region ISSTALLIIS

        /// <summary>
        /// Iis Instalation
        /// </summary>
        public void IISInstallation()
        {
            // Uses the same OS test order as GetIisVersion, so detection and installation pick the
            // same branch on a given machine. On Vista and later it runs pkgmgr and then shows the
            // tick without re-reading the version. On XP / Server 2003 it writes an answer file
            // and a batch file into the system directory and runs the batch, but only when
            // IsLoadEvent is false. Other OS names do nothing.
            try
            {
                global::ServiceEngine.OS_Details objOSDetails = new global::ServiceEngine.OS_Details();
                string sOSName = objOSDetails.getOSInfo().ToString();
                if (sOSName.Contains("7 Ultimate") || sOSName.Contains("Vista Business") || Environment.OSVersion.Version.Major >= 6)
                {
                    InstallIIS();
                    PicBoxIIS.Image = Resources.PNG3Image;
                }
                else if (sOSName.Contains("XP") || sOSName.Contains("Xp") || sOSName.Contains("Server 2003"))
                {
                    // Writing into the system directory needs administrator rights. Without them
                    // StreamWriter throws UnauthorizedAccessException, which is rethrown.
                    if (!IsLoadEvent)
                    {
                        string Setup_Files_System_directory = Environment.SystemDirectory;
                        StreamWriter writeText = new StreamWriter(Setup_Files_System_directory + @"\unattend.txt");
                        // Each name=on/off line below selects whether that optional Windows
                        // component is installed or left off.
                        writeText.WriteLine("[Components]");
                        writeText.WriteLine("aspnet=on");
                        writeText.WriteLine("complusnetwork=on");
                        writeText.WriteLine("dtcnetwork=off");
                        writeText.WriteLine("bitsserverextensionsisapi=off");
                        writeText.WriteLine("bitsserverextensionsmanager=off");
                        writeText.WriteLine("iis_common=on");
                        writeText.WriteLine("iis_ftp=off");
                        writeText.WriteLine("fp_extensions=off");
                        writeText.WriteLine("iis_inetmgr=on");
                        writeText.WriteLine("iis_nntp=off");
                        writeText.WriteLine("iis_smtp=on");
                        writeText.WriteLine("iis_asp=off");
                        writeText.WriteLine("iis_internetdataconnector=off");
                        writeText.WriteLine("sakit_web=off");
                        writeText.WriteLine("tswebclient=off");
                        writeText.WriteLine("iis_serversideincludes=off");
                        writeText.WriteLine("iis_webdav=off");
                        writeText.WriteLine("iis_www=on");
                        writeText.WriteLine("appsrv_console=on");
                        writeText.WriteLine("inetprint=off");
                        writeText.Close();
                        StreamWriter writebatchfile = new StreamWriter(Setup_Files_System_directory + @"\setupiis.bat");
                        // sysocmgr reads the component switches from unattend.txt. %windir% is
                        // expanded by the batch interpreter when the file runs.
                        writebatchfile.WriteLine(@"sysocmgr /i:%windir%\inf\sysoc.inf /u:" + Setup_Files_System_directory + @"\unattend.txt");
                        writebatchfile.Close();

                        // Starts the batch file that was just written and waits for it, so
                        // IsIISInstalled afterwards sees the finished state.
                        System.Diagnostics.Process Iis_batchfile = new System.Diagnostics.Process();
                        Iis_batchfile.StartInfo.FileName = Setup_Files_System_directory + @"\\setupiis.bat";
                        // The StartInfo keeps its default UseShellExecute, which is true on .NET
                        // Framework, so the .bat file is started through the shell.
                        Iis_batchfile.Start();
                        Iis_batchfile.WaitForExit();
                        Iis_batchfile.Close();
                    }
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Installs the IIS 
        /// </summary>
        private void InstallIIS()
        {
            // Runs pkgmgr /iu with a semicolon-separated list of IIS and WAS feature names,
            // installing them in one call, and waits for it to finish. The exit code is not read,
            // so whether IIS is treated as present is decided by the IsIISInstalled call that
            // follows.
            try
            {
                try
                {
                    Process p = new Process();
                    // Builds the full path from the System special folder, because UseShellExecute
                    // is false and the name alone would go through the process-start search.
                    p.StartInfo.FileName = Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\pkgmgr.exe";
                    p.StartInfo.Arguments = "/iu:IIS-WebServerRole;IIS-WebServer;IIS-CommonHttpFeatures;IIS-StaticContent;IIS-DefaultDocument;IIS-DirectoryBrowsing;IIS-HttpErrors;IIS-HttpRedirect;IIS-ApplicationDevelopment;IIS-ASPNET;IIS-NetFxExtensibility;IIS-ASP;IIS-CGI;IIS-ISAPIExtensions;IIS-ISAPIFilter;IIS-ServerSideIncludes;IIS-HealthAndDiagnostics;IIS-HttpLogging;IIS-LoggingLibraries;IIS-RequestMonitor;IIS-HttpTracing;IIS-CustomLogging;IIS-Security;IIS-BasicAuthentication;IIS-URLAuthorization;IIS-RequestFiltering;IIS-IPSecurity;IIS-Performance;IIS-HttpCompressionStatic;IIS-HttpCompressionDynamic;IIS-WebServerManagementTools;IIS-ManagementConsole;IIS-ManagementScriptingTools;IIS-ManagementService;IIS-IIS6ManagementCompatibility;IIS-Metabase;IIS-WMICompatibility;IIS-LegacyScripts;IIS-LegacySnapIn;WAS-WindowsActivationService;WAS-ProcessModel;WAS-NetFxEnvironment;WAS-ConfigurationAPI";
                    p.StartInfo.CreateNoWindow = true;

                    p.StartInfo.ErrorDialog = true;
                    p.StartInfo.UseShellExecute = false;
                    //Start Installing IIS on local machine........
                    p.Start();

                    p.WaitForExit();

                }
                catch (Exception)
                {
                    throw;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// btnReportViewer2008Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReportViewer2008_Click(object sender, EventArgs e)
        {
            // Despite its name, this handler quietly installs the CLR types package through
            // InstallMsiFile.
            InstallMsiFile("SQLSysClrTypes.msi");
        }


        /// <summary>
        /// FindSqlServerCLRTypes Or Not
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        private bool FindSqlServerCLRTypes(string location)
        {
            // Returns true when a subkey named exactly "SQLSysClrTypes" exists under location; the
            // == comparison is case-sensitive. The shared flag is reset first, and a missing key
            // gives false.
            string uninstallRegistryKeyPath = location;
            bIsBrowserInstalled = false;
            using (RegistryKey uninstallRegistryKey = Registry.LocalMachine.OpenSubKey(uninstallRegistryKeyPath))
            {
                if (uninstallRegistryKey != null)
                {
                    foreach (string productName in uninstallRegistryKey.GetSubKeyNames())
                    {
                        if (productName == "SQLSysClrTypes")
                        {
                            bIsBrowserInstalled = true;
                        }
                    }
                }
            }
            return bIsBrowserInstalled;
        }

        /// <summary>
        /// Method To Install Msi File
        /// </summary>
        /// <param name="sFileName"></param>
        private void InstallMsiFile(string sFileName)
        {
            try
            {

                // Runs msiexec on the given package and blocks until it exits. Example: for
                // "SharedManagementObjects.msi" the argument string is
                // /i"SharedManagementObjects.msi"/q. The file name is relative to the working
                // directory.
                Process p = new Process();
                p.StartInfo.FileName = "msiexec.exe";
                p.StartInfo.Arguments = "/i\"" + sFileName + "\"" + "/" + "q";
                p.Start();
                p.WaitForExit();
                // Close releases the Process resources. Because of WaitForExit above, msiexec has
                // already ended by this point.
                p.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// ShareManagement Btn Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSharedManagement_Click(object sender, EventArgs e)
        {
            // Installer errors are shown to the user instead of escaping the click handler.
            try
            {
                InstallMsiFile("SharedManagementObjects.msi");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Btn Install Browser
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnInstallBrowser_Click(object sender, EventArgs e)
        {
            InstallBrowser();
        }

        /// <summary>
        /// Install Browser
        /// </summary>
        private void InstallBrowser()
        {

            try
            {
                // Only reads the OS name. Nothing is installed in this method.
                global::ServiceEngine.OS_Details objOSDetails = new global::ServiceEngine.OS_Details();
                string sOSName = objOSDetails.getOSInfo().ToString();
            }
            catch
            {
                throw;
            }

        }

        private void btnInstallSqlServer_Click(object sender, EventArgs e)
        {
            // Errors from the SQL Server setup are reported in a message box.
            try
            {
                InstallSqlServer();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Dipslay Sql Server Installation 
        /// </summary>
        private void InstallSqlServer()
        {
            // Runs sqlexpr.exe through cmd /C. The path "\sqlexpr.exe" is rooted, so it resolves
            // against the root of the current drive. The command line passes the instance name,
            // engine feature, service-account and autostart settings and SQL authentication mode,
            // and then the management-studio package is installed with InstallMsiFile.
            try
            {
                string compName = Dns.GetHostName();
                Process exeProcess = new Process();
                exeProcess.StartInfo.FileName = Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\cmd.exe";
                // The named instance created here is not MSSQLSERVER, so SqlServerInstallation
                // would include it in its connection attempts.
                exeProcess.StartInfo.Arguments = "/C \"\\sqlexpr.exe \" /qb INSTANCENAME=EGPS ADDLOCAL=SQL_Engine SAPWD=SA_PASSWORD_PLACEHOLDER AGTACCOUNT=svc-sqlsetup  AGTPASSWORD=AGENT_PASSWORD_PLACEHOLDER SQLACCOUNT= svc-sqlsetup  SQLPASSWORD=SQL_PASSWORD_PLACEHOLDER SQLAUTOSTART=1 SECURITYMODE=SQL";

                exeProcess.Start();
                // Waits for the engine setup before starting the next package, so the two
                // installers never run at the same time.
                exeProcess.WaitForExit();

                InstallMsiFile("sqlserver2005_ssmsee.msi");

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Install Button Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnInstall_Click(object sender, EventArgs e)
        {
            // Re-evaluates the flags first, so the choice uses the current state. "Next" moves to
            // PhoenixSQLDBServer. Otherwise the missing software is installed and the text is
            // computed again. All of this work runs on the UI thread.
            try
            {
                //Process will Wait  Till All the Required Installable Silently Installed
                lblStstus.Visible = true;
                btnBack.Enabled = false;
                btnCancel.Enabled = false;
                // Forces a repaint so the status label and the disabled buttons show now, because
                // the work that follows blocks the message loop.
                this.Refresh();
                System.Threading.Thread.Sleep(500);
                ChangeBtnText();
                // The button text set by ChangeBtnText is the signal here. A different wording in
                // ChangeBtnText would change which branch runs.
                if (btnInstall.Text == "Next")
                {
                    lblStstus.Text = "Please Wait...";
                    btnBack.Enabled = false;
                    btnCancel.Enabled = false;
                    btnInstall.Enabled = false;
                    PSQLInstallationStatus.Visible = false;
                    this.Refresh();
                    PhoenixSQLDBServer phoenixSQLDBServerh = new PhoenixSQLDBServer();
                    phoenixSQLDBServerh.Show();
                    // Hide, not Close, keeps this form and its fields alive while the next form is
                    // shown.
                    this.Hide();
                }
                else
                {
                    PSQLInstallationStatus.Visible = true;
                    this.Refresh();
                    // The designer sets Minimum to 1, so 1 is the empty position; Maximum keeps
                    // its default of 100.
                    PSQLInstallationStatus.Value = 1;
                    // Clearing the flag lets IISInstallation take its XP / Server 2003 setup
                    // branch during InstallSoftwares and afterwards.
                    IsLoadEvent = false;
                    InstallSoftwares();
                    // After the installers run, the re-run detections have updated the flags, so a
                    // successful pass changes the button to "Next".
                    ChangeBtnText();
                    lblStstus.Visible = false;
                    btnBack.Enabled = true;
                    btnCancel.Enabled = true;
                    btnInstall.Enabled = true;
                    PSQLInstallationStatus.Visible = false;
                    this.Refresh();
                    System.Threading.Thread.Sleep(500);
                }

            }
            catch (Exception ex)
            {
                // Restores the buttons so the user can retry or cancel after a failure. The
                // message is shown after a short pause so the repaint is visible first.
                lblStstus.Visible = false;
                btnBack.Enabled = true;
                btnCancel.Enabled = true;
                btnInstall.Enabled = true;
                this.Refresh();
                System.Threading.Thread.Sleep(500);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Install The Softwares One By One
        /// </summary>
        private void InstallSoftwares()
        {
            // Installs the missing items in a fixed order: CLR types, the report redistributable
            // and report viewer, management objects, then IIS. After each one it re-runs the
            // matching detection. Progress steps from 1 to 11, 21, 31, 41 and 51, then jumps to
            // 100; these steps stay within Maximum, which is 100.
            try
            {
                PSQLInstallationStatus.Value += 10;
                // Without the framework service pack the method shows a message and calls
                // Application.Exit, then returns normally. btnInstall_Click then re-enables its
                // controls while the exit request is processed.
                if (!FrameWorkServicePack)
                {
                    MessageBox.Show("Unable to continue the installation.Please install prerequisites properlly.");
                    Application.Exit();
                }
                else
                {

                    //
                    // Install SQL Server CLR Types
                    //
                    if (!SQLSysClrTypes)
                    {
                        lblStstus.Text = "Installing SQLSysClrTypes Please Wait ...";
                        this.Refresh();

                        // The .msi file is started by name with the default shell execution, so
                        // Windows opens it with the handler registered for .msi files.
                        ProcessStartInfo info = new ProcessStartInfo();
                        info.CreateNoWindow = true;
                        info.FileName = "SQLSysClrTypes.msi";
                        info.WindowStyle = ProcessWindowStyle.Hidden;
                        using (Process process = Process.Start(info))
                            process.WaitForExit();
                        // Re-detection updates SQLSysClrTypes, the button and the image to match
                        // what the installer actually did.
                        IsSQLSysClrTypesInstalled();
                        this.Refresh();
                    }
                    // The braces below always run; they do not depend on any flag.
                    PSQLInstallationStatus.Value += 10;
                    {
                        ProcessStartInfo info = new ProcessStartInfo();
                        info.CreateNoWindow = true;

                        {
                            global::ServiceEngine.OS_Details objOSDetails = new global::ServiceEngine.OS_Details();
                            string sOSName = objOSDetails.getOSInfo().ToString();
                            // The redistributable package is started every time this path runs,
                            // before any check.
                            info.FileName = "CRRedist2008_x86.msi";
                            info.WindowStyle = ProcessWindowStyle.Hidden;
                            using (Process process = Process.Start(info))
                                process.WaitForExit();
                            // The first two characters of the system directory give the system
                            // drive. For example, "C:\Windows\system32" gives "C:", which is
                            // prepended to the Inetpub path below.
                            string cDrive = Environment.SystemDirectory.ToString().Substring(0, 2);
                            string filePath = string.Empty;
                            string toPath = string.Empty;
                            filePath = Directory.GetCurrentDirectory();
                            // If the viewer folder still does not exist after the first run, the
                            // same package is started a second time.
                            if (!Directory.Exists(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4"))
                            {
                                info.FileName = "CRRedist2008_x86.msi";
                                info.WindowStyle = ProcessWindowStyle.Hidden;
                                using (Process process = Process.Start(info))
                                    process.WaitForExit();
                            }

                            // Runs ReportViewer.exe only when the "v9.0" subkey is missing, then
                            // refreshes the flag and image.
                            if (ChecksIsReportViewerInstalled() != "v9.0")
                            {

                                ProcessStartInfo infoReportViewer = new ProcessStartInfo();

                                infoReportViewer.CreateNoWindow = true;
                                infoReportViewer.FileName = "ReportViewer.exe";

                                infoReportViewer.WindowStyle = ProcessWindowStyle.Hidden;

                                using (Process process = Process.Start(infoReportViewer))
                                    process.WaitForExit();

                                IsReportViewerInstalled();
                            }

                            // Checked again after the install attempt. If the key is still
                            // missing, the app exits and this method returns, so the
                            // management-objects and IIS steps are skipped.
                            if (ChecksIsReportViewerInstalled() != "v9.0")
                            {
                                MessageBox.Show("Installation Canceled.");
                                Application.Exit();
                                return;
                            }

                            if (!SqlManagementObjects)
                            {
                                lblStstus.Text = "Installing SharedManagementObjects Please Wait ...";
                                this.Refresh();
                                ProcessStartInfo infoMgmt = new ProcessStartInfo();

                                infoMgmt.CreateNoWindow = true;
                                infoMgmt.FileName = "SharedManagementObjects.msi";

                                infoMgmt.WindowStyle = ProcessWindowStyle.Hidden;
                                using (Process process = Process.Start(infoMgmt))
                                    process.WaitForExit();
                                IsSharedManagementObjectsInstalled();
                                this.Refresh();

                            }


                            PSQLInstallationStatus.Value += 10;
                            // IsLoadEvent was cleared before this method was called, so
                            // IISInstallation can take either OS branch here.
                            if (!IIS)
                            {
                                lblStstus.Text = "Installing IIS Please Wait ...";
                                this.Refresh();
                                IISInstallation();
                                IsIISInstalled();

                            }
                            PSQLInstallationStatus.Value += 10;
                            PSQLInstallationStatus.Value += 10;
                            // The bar is set to full whichever steps actually ran.
                            PSQLInstallationStatus.Value = 100;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reinstall CrytalReport If Not Installed
        /// </summary>
        private void ReinstallCrystaReportIfNotInstalled()
        {
            // Creates the viewer folder tree under <system
            // drive>\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4.
            // It then copies the css, html, images\toolbar, images\tree and js files from matching
            // folders under the working directory. Each parent folder is created before its
            // children, for example images before images\toolbar.
            try
            {
                string cDrive = Environment.SystemDirectory.ToString().Substring(0, 2);
                string filePath = string.Empty;
                string toPath = string.Empty;
                filePath = Directory.GetCurrentDirectory();
                if (!Directory.Exists(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\"))
                {
                    Directory.CreateDirectory(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\");
                }

                if (!Directory.Exists(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4"))
                {
                    Directory.CreateDirectory(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4");
                }
                /****************************************************************************/
                if (!Directory.Exists(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\css"))
                {
                    Directory.CreateDirectory(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\css");
                }

                filePath = Directory.GetCurrentDirectory();
                // The source is based on the working directory, not on the executable's folder, so
                // launching from another directory changes where the files are read from.
                filePath += @"\\2_0_50727\CrystalReportWebFormViewer4\css\";
                toPath = cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\css";
                CopyFiles(filePath, toPath);
                /*************************************/
                if (!Directory.Exists(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\html"))
                {
                    Directory.CreateDirectory(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\html");
                }

                filePath = Directory.GetCurrentDirectory();
                filePath += @"\\2_0_50727\CrystalReportWebFormViewer4\html\";
                toPath = cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\html";
                CopyFiles(filePath, toPath);

                /***************************/
                if (!Directory.Exists(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\images"))
                {
                    Directory.CreateDirectory(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\images");
                }
                if (!Directory.Exists(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\images\toolbar"))
                {
                    Directory.CreateDirectory(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\images\toolbar");
                }

                filePath = Directory.GetCurrentDirectory();
                filePath += @"\\2_0_50727\CrystalReportWebFormViewer4\images\toolbar\";
                toPath = cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\images\toolbar";
                CopyFiles(filePath, toPath);

                if (!Directory.Exists(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\images\tree"))
                {
                    Directory.CreateDirectory(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\images\tree");
                }

                filePath = Directory.GetCurrentDirectory();
                filePath += @"\\2_0_50727\CrystalReportWebFormViewer4\images\tree\";
                toPath = cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\images\tree";
                CopyFiles(filePath, toPath);

                /**************************************/
                if (!Directory.Exists(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\js"))
                {
                    Directory.CreateDirectory(cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\js");
                }

                filePath = Directory.GetCurrentDirectory();
                filePath += @"\\2_0_50727\CrystalReportWebFormViewer4\js\";
                toPath = cDrive + @"\Inetpub\wwwroot\aspnet_client\system_web\2_0_50727\CrystalReportWebFormViewer4\js";
                CopyFiles(filePath, toPath);
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Copying Files To the  Location
        /// </summary>
        /// <param name="sSourcePath"></param>
        /// <param name="sDesigPath"></param>
        public void CopyFiles(string sSourcePath, string sDesigPath)
        {
            try
            {
                // Copies only the top-level files of sSourcePath, not its subfolders, into an
                // existing destination, overwriting any file already there. The file name is the
                // last backslash-separated segment; for example ...\css\default.css is copied as
                // default.css.
                string[] sReportViewerFiles = Directory.GetFiles(sSourcePath);
                string filePath = sDesigPath;
                foreach (string fileToSelect in sReportViewerFiles)
                {
                    string[] split = fileToSelect.Split(new Char[] { '\\' });

                    File.Copy(fileToSelect, filePath + "\\" + split[split.Length - 1], true);
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        ///  Search And Copy
        /// </summary>
        /// <param name="Src"></param>
        /// <param name="Dst"></param>
        public static void copyDirectory(String Src, String Dst)
        {
            // Copies a folder tree recursively, overwriting files that already exist. Example: Src
            // "A" holding x.txt and sub\y.txt, with Dst "B", produces B\x.txt and B\sub\y.txt. Dst
            // must be non-empty, because its last character is read.
            try
            {
                // Adding a trailing separator lets the child names below be appended directly.
                if (Dst[Dst.Length - 1] != Path.DirectorySeparatorChar)
                    Dst += Path.DirectorySeparatorChar;
                if (!Directory.Exists(Dst)) Directory.CreateDirectory(Dst);
                String[] Files = Directory.GetFileSystemEntries(Src);
                foreach (String Element in Files)
                {
                    // Sub directories
                    if (Directory.Exists(Element))
                        copyDirectory(Element, Dst + Path.GetFileName(Element));
                    // Files in directory 
                    else
                        File.Copy(Element, Dst + Path.GetFileName(Element), true);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Cancel Button Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes this form and exits only on Yes. Answering No leaves everything as it was.
            try
            {
                DialogResult eWSDLCall = MessageBox.Show("Do you want to cancel this setup?", "PhoenixSQL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (eWSDLCall == DialogResult.Yes)
                {
                    Close();
                    Application.Exit();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// Btn Back Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                // A new Welcome form is created on every click, and this form is only hidden. The
                // button is hidden in the designer.
                Welcome phoenixUserForm = new Welcome();
                phoenixUserForm.Show();
                this.Hide();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Test To Install FrameWork
        /// </summary>
        public void InstallFrameworkSP1()
        {
            // Acts only while FrameWorkServicePack is false. OK leads to InstallFramework, which
            // asks its own Yes/No question, so the user sees two prompts. Cancel exits the
            // application.
            try
            {
                if (!FrameWorkServicePack)
                {
                    System.Windows.Forms.DialogResult DlgResult = System.Windows.Forms.MessageBox.Show("To Continue This Setup Should Install Framework Servie Pack1.Click Ok To Install.Once  Complete This Installation Again Double Click On PhoenixSQL SetUpExe To Continue This Installation.\n\n\n Click Cancel To Exit This Setup.",
                "PhoenixSQL", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    switch (DlgResult)
                    {
                        case System.Windows.Forms.DialogResult.OK:
                            InstallFramework();
                            break;
                        case System.Windows.Forms.DialogResult.Cancel:
                            // Exit form when cancel is pressed. 
                            Application.Exit();
                            break;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

       
    }
}
