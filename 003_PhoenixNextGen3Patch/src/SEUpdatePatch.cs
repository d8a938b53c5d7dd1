/*
 * Applies a ServiceEngine patch from a small Windows Forms wizard. The Update button runs
 * InstallPatchFile on the UI thread. That method stops the ServiceEngine service, installs a patch
 * MSI silently into a ServiceEnginePatch staging folder under the AP Path directory, moves the
 * staged files over the installed ones and removes the patch package with msiexec. It then
 * rebuilds a dotted four-part string kept in the SystemSettings column ServiceEngineIPAddress from
 * the running ProductVersion, writes it to that table and to the "Patch Version" registry value,
 * and edits ServiceEngine.exe.config in place through XML helpers that add missing appSettings
 * keys, re-root paths onto the install drive and set the web service URL. The process bitness
 * (IntPtr.Size) picks the 32-bit or 64-bit MSI names and web service paths; Cancel restarts a
 * stopped service before closing, and the static Logfile appends lines to a daily text file.
 */
using System;
using PhoenixNextGen3;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.ServiceProcess;
using System.Xml;
using System.Configuration.Install;
using System.Data.SqlClient;
using System.Data;
using System.Diagnostics;
using System.Configuration;
using System.Drawing;
namespace PhoenixNextGen3Patch
{
    /// <summary>
    /// One borderless-control form holds both the designer layout and the patch logic. Its step
    /// order inside InstallPatchFile matters, because later config edits expect keys that earlier
    /// edits create.
    /// </summary>
    public class SEUpdatePatch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created eagerly when the type is first used, so its constructor (and
        /// InitializeComponent) runs at that point. The constructor is public, so code may still
        /// create other instances besides this one.
        /// </summary>
        public static SEUpdatePatch objSingleton = new SEUpdatePatch();
        /// <summary>
        /// Shared buffer for Logfile calls: a line is appended, written, then the buffer is emptied
        /// with Remove so the next write does not repeat earlier lines.
        /// </summary>
        StringBuilder sb1 = new StringBuilder();
        /// <summary>
        /// Holds the config tool MSI name chosen by process bitness near the end of
        /// InstallPatchFile; it is empty until that point.
        /// </summary>
        string configfilename = "";
        /// <summary>
        /// Instance used only to call UpdateConfigTool once the config tool MSI is found in the
        /// working directory.
        /// </summary>
        Common obj = new Common();
        /// <summary>
        /// This will return instance of this class
        /// </summary>
        /// <returns></returns>
        public static SEUpdatePatch GetInstance
        {
            get
            {
                // Recreates the form only when the static field has been set to null; otherwise
                // the eagerly built instance is returned. There is no locking, so two threads
                // seeing null at once could each build a form.
                if (objSingleton == null)
                {
                    // Create new instance of the object as it doesn't exits yet
                    objSingleton = new SEUpdatePatch();
                }
                // Send back the singleton object
                return objSingleton;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-style disposal: the component container is released only for an explicit
            // Dispose (disposing true), then the base Form disposes its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SEUpdatePatch));
            this.ImageTop = new System.Windows.Forms.PictureBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.lblStatusAfterCompleted = new System.Windows.Forms.Label();
            this.lblClosetoExit = new System.Windows.Forms.Label();
            this.pbUpdateServiceEngine = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.ImageTop)).BeginInit();
            this.SuspendLayout();
            // 
            // ImageTop
            // 
            this.ImageTop.Image = global::PhoenixNextGen3Patch.Properties.Resources.ServiceEngine_graphic_498x76;
            this.ImageTop.Location = new System.Drawing.Point(-3, -1);
            this.ImageTop.Name = "ImageTop";
            this.ImageTop.Size = new System.Drawing.Size(495, 76);
            this.ImageTop.TabIndex = 44;
            this.ImageTop.TabStop = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblStatus.ForeColor = System.Drawing.Color.Black;
            this.lblStatus.Location = new System.Drawing.Point(12, 169);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(158, 13);
            this.lblStatus.TabIndex = 66;
            this.lblStatus.Text = "Click \"Update\" to proceed.";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8F);
            this.btnCancel.Location = new System.Drawing.Point(402, 324);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 29);
            this.btnCancel.TabIndex = 65;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.White;
            this.btnNext.Font = new System.Drawing.Font("Verdana", 8F);
            this.btnNext.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnNext.Location = new System.Drawing.Point(321, 324);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 29);
            this.btnNext.TabIndex = 64;
            this.btnNext.Text = "Update";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lblStatusAfterCompleted
            // 
            this.lblStatusAfterCompleted.AutoSize = true;
            this.lblStatusAfterCompleted.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusAfterCompleted.Location = new System.Drawing.Point(12, 102);
            this.lblStatusAfterCompleted.Name = "lblStatusAfterCompleted";
            this.lblStatusAfterCompleted.Size = new System.Drawing.Size(270, 13);
            this.lblStatusAfterCompleted.TabIndex = 63;
            this.lblStatusAfterCompleted.Text = "ServiceEngine has been successfully updated.";
            this.lblStatusAfterCompleted.Visible = false;
            // 
            // lblClosetoExit
            // 
            this.lblClosetoExit.AutoSize = true;
            this.lblClosetoExit.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClosetoExit.Location = new System.Drawing.Point(12, 127);
            this.lblClosetoExit.Name = "lblClosetoExit";
            this.lblClosetoExit.Size = new System.Drawing.Size(125, 13);
            this.lblClosetoExit.TabIndex = 62;
            this.lblClosetoExit.Text = "Click \"Close\" to exit.";
            this.lblClosetoExit.Visible = false;
            // 
            // pbUpdateServiceEngine
            // 
            this.pbUpdateServiceEngine.Location = new System.Drawing.Point(15, 195);
            this.pbUpdateServiceEngine.Minimum = 1;
            this.pbUpdateServiceEngine.Name = "pbUpdateServiceEngine";
            this.pbUpdateServiceEngine.Size = new System.Drawing.Size(465, 21);
            this.pbUpdateServiceEngine.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbUpdateServiceEngine.TabIndex = 61;
            this.pbUpdateServiceEngine.Value = 1;
            this.pbUpdateServiceEngine.Visible = false;
            // 
            // SEUpdatePatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(492, 366);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblStatusAfterCompleted);
            this.Controls.Add(this.lblClosetoExit);
            this.Controls.Add(this.pbUpdateServiceEngine);
            this.Controls.Add(this.ImageTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "SEUpdatePatch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ServiceEnginePatch Setup";
            ((System.ComponentModel.ISupportInitialize)(this.ImageTop)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Builds every control; labels announcing completion and the progress bar start hidden and
        /// are revealed by btnNext_Click.
        /// </summary>
        public SEUpdatePatch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This function will install patch file snd stops cab service
        /// </summary>
        public void InstallPatchFile()
        {
            // Declared outside the try so the finally block can close and dispose it on both the
            // success and the exception path.
            Process process = new Process();
            try
            {
                RegistryHandler rh = new RegistryHandler();
                // Base install directory; every path below is built by appending "\\" and a name,
                // so "D:\App" gives the staging folder "D:\App\ServiceEnginePatch".
                string apPath = rh.ReadKeyValue("AP Path");
                // Progress runs 10, 20, 30, 40, 50, 65, 75 and finally 100, which equals the bar's
                // default Maximum; the designer sets Minimum and the start Value to 1.
                pbUpdateServiceEngine.Value = 10;
                // Despite its name, StartServices stops the named service and waits until it
                // reports Stopped, so the installed files are not in use when they are overwritten
                // further down.
                StartServices("ServiceEngine");

                // Staging folder the MSI is told to install into; files are later moved from here
                // into AP Path.
                if (!Directory.Exists(apPath + "\\ServiceEnginePatch"))
                {
                    Directory.CreateDirectory(apPath + "\\ServiceEnginePatch");
                }
                pbUpdateServiceEngine.Value = pbUpdateServiceEngine.Value + 10;
                process.StartInfo.FileName = "msiexec.exe";
                // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so the MSI matching
                // the process bitness is chosen.
                if (IntPtr.Size == 4)
                {
                    // For AP Path "D:\App" this yields: /i"ServiceEnginePatch.msi"/q
                    // TARGETDIR="D:\App\ServiceEnginePatch". The MSI name has no directory, so
                    // msiexec resolves it against the current working directory.
                    process.StartInfo.Arguments = "/i" + "\"" + "ServiceEnginePatch.msi" + "\"" + "/q" + " TARGETDIR=" + "\"" + apPath + "\\ServiceEnginePatch" + "\"";
                }
                if (IntPtr.Size == 8)
                {
                    process.StartInfo.Arguments = "/i" + "\"" + "ServiceEnginePatch_64.msi" + "\"" + "/q" + " TARGETDIR=" + "\"" + apPath + "\\ServiceEnginePatch" + "\"";

                }
                process.Start();
                pbUpdateServiceEngine.Value = pbUpdateServiceEngine.Value + 10;
                // Blocks the UI thread until msiexec ends; the form does not repaint meanwhile.
                process.WaitForExit();
                // msiexec returns 0 for success and 3010 for success that needs a restart; any
                // other code throws, skipping every later step, while the finally block still
                // releases the process.
                if (process.ExitCode != 0 && process.ExitCode != 3010)
                {
                    throw new Exception("ServiceEnginePatch installation failed with exit code " + process.ExitCode + ".");
                }
                process.Close();
                pbUpdateServiceEngine.Value = pbUpdateServiceEngine.Value + 10;
                // Fixed 10 s pause after the installer exits, before the service list is read.
                System.Threading.Thread.Sleep(10000);
                // Arguments are placed by index, so the line reads "<timestamp>: Update: Checking
                // of Se Exists Started".
                string logMessage = String.Format("{2}: {0}: {1}", "Update", "Checking of Se Exists Started", DateTime.Now);
                sb1.AppendLine(logMessage);
                SEUpdatePatch.Logfile(sb1);
                sb1.Remove(0, sb1.Length);
                bool exists = false;
                // Scans installed services for an exact, case-sensitive ServiceName match; the
                // result also decides at the end whether the service is installed fresh or just
                // restarted.
                ServiceController[] scServices = ServiceController.GetServices();
                foreach (ServiceController controller in scServices)
                {
                    if (controller.ServiceName == "ServiceEngine")
                    {
                        exists = true;
                        break;
                    }
                }
                if (exists)
                {
                    ServiceController servicecontroller = new ServiceController("ServiceEngine");
                    // Stops the service again if it is running at this point; a service already
                    // Stopped is left alone.
                    if (servicecontroller.Status != ServiceControllerStatus.Stopped)
                    {
                        servicecontroller.Stop();
                        // Polls with Refresh in a tight loop until the cached Status becomes
                        // Stopped; there is no delay and no timeout.
                        while (servicecontroller.Status != ServiceControllerStatus.Stopped)
                        {
                            servicecontroller.Refresh();
                        }
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                System.Threading.Thread.Sleep(10000);
                // Removes the config file shipped in the staging folder so the copy loop below
                // does not overwrite the existing ServiceEngine.exe.config in AP Path.
                if (File.Exists(apPath + "\\ServiceEnginePatch\\" + "ServiceEngine.exe.config"))
                {
                    File.Delete(apPath + "\\ServiceEnginePatch\\" + "ServiceEngine.exe.config");
                }
                // Moves each top-level staged file into AP Path: the last "\\" segment is the file
                // name, e.g. "D:\App\ServiceEnginePatch\ServiceEngine.exe" is copied to
                // "D:\App\ServiceEngine.exe" with overwrite, then the staged copy is deleted.
                foreach (string fileName in Directory.GetFiles(apPath + "\\ServiceEnginePatch\\"))
                {
                    string[] fname = fileName.Split('\\');
                    File.Copy(fileName, apPath + "\\" + fname[fname.Length - 1], true);
                    File.Delete(fileName);
                }
                // Non-recursive delete: it throws if anything remains, for example a subfolder the
                // MSI created, since GetFiles above lists only top-level files.
                Directory.Delete(apPath + "\\ServiceEnginePatch");
                Process process1 = new Process();
                RegistryHandler rh1 = new RegistryHandler();
                // Whatever GetUninstallString returns for "ServiceEnginePatch" is passed to
                // msiexec /x; an empty result skips the removal step.
                string uninstall = rh1.GetUninstallString("ServiceEnginePatch");
                if (!uninstall.Equals(string.Empty))
                {
                    process1.StartInfo.FileName = "msiexec.exe";
                    // Produces /x"<value>"/q, so the removal runs without UI; its exit code is not
                    // checked.
                    process1.StartInfo.Arguments = "/x" + "\"" + uninstall + "\"" + "/q";
                    process1.Start();
                    process1.WaitForExit();
                }
                string ip_address = string.Empty;
                RegistryHandler rh2 = new RegistryHandler();
                string connectionString = rh2.ReadKeyValue("DB Connection");
                // The "DB Connection" registry value is stored encrypted and is decrypted before
                // use as a SQL Server connection string.
                string DecryptedConnectionString = PhoenixNextGen.CommonServices.CommonBL.Decrypt(connectionString);
                SqlConnection sqlConn = new SqlConnection(DecryptedConnectionString);
                sqlConn.Open();
                // Reads every row of SystemSettings; the loop keeps overwriting, so the value from
                // the last row returned wins, and no rows leaves ip_address empty.
                SqlCommand commGet = new SqlCommand("Select ServiceEngineIPAddress from SystemSettings", sqlConn);
                SqlDataReader readerGet = commGet.ExecuteReader();
                while (readerGet.Read())
                {
                    ip_address = readerGet[0].ToString();

                }
                readerGet.Close();
                // The "Version" registry value is used only when the column is empty.
                string seconnectionStringValue = rh.ReadKeyValue("Version");
                if (ip_address == "")
                {
                    ip_address = seconnectionStringValue.Substring(0, seconnectionStringValue.LastIndexOf('.')) + "." + Application.ProductVersion.Substring(Application.ProductVersion.LastIndexOf('.') + 1);
                }
                else
                {
                    if (ip_address.Substring(0, ip_address.LastIndexOf('.')).ToString() == Application.ProductVersion.Substring(0, Application.ProductVersion.LastIndexOf('.')))
                    {
                        ip_address = Application.ProductVersion;
                    }
                    else if (ip_address.Substring(0, ip_address.LastIndexOf('.')).ToString() != Application.ProductVersion.Substring(0, Application.ProductVersion.LastIndexOf('.')))
                    {
                        // Splits assume at least four dot-separated parts; a shorter value makes
                        // the [2] or [3] index throw.
                        string npg3VersionValue = ip_address.Split('.')[1];
                        if (npg3VersionValue != Application.ProductVersion.Split('.')[1])
                        {
                            ip_address = ip_address.Split('.')[0] + "." + Application.ProductVersion.Split('.')[1] + "." + ip_address.Split('.')[2] + "." + ip_address.Split('.')[3];
                        }
                        ip_address = ip_address.Substring(0, ip_address.LastIndexOf('.')).ToString() + "." + Application.ProductVersion.Substring(Application.ProductVersion.LastIndexOf('.') + 1);
                    }
                }
                // The UPDATE has no WHERE clause, so every row of SystemSettings receives the
                // rebuilt value; the value is passed as a parameter rather than concatenated.
                commGet = new SqlCommand("Update SystemSettings Set ServiceEngineIPAddress=@ServiceEngineIPAddress ", sqlConn);
                commGet.Parameters.AddWithValue("@ServiceEngineIPAddress", ip_address);
                commGet.ExecuteNonQuery();
                sqlConn.Close();
                pbUpdateServiceEngine.Value = pbUpdateServiceEngine.Value + 10;
                // Order matters: UpdateConfigFile adds the ExportFile key that
                // UpdateConfigFileforlogfile later reads without a null check, so swapping these
                // calls would throw on a config lacking that key.
                UpdateConfigForTCPListnerPort();
                UpdateConfigFile();
                UpdateConfigFileforlogfile();
                pbUpdateServiceEngine.Value = pbUpdateServiceEngine.Value + 15;
                // The same rebuilt string is stored as the patch version through RegistryHandler.
                rh.Write("Patch Version", ip_address);

                // A service that was not registered before the copy is installed from the copied
                // exe; one that was registered is started again.
                if (!exists)
                {
                    // InstallHelper performs the installer-class install of ServiceEngine.exe, the
                    // same work installutil does; "/logfile=" with no value gives it no log file.
                    // This branch does not start the new service.
                    ManagedInstallerClass.InstallHelper(new string[] { "/logfile=", "/LogToConsole=false", apPath + "\\ServiceEngine.exe" });
                }
                else
                {
                    ServiceController servicecontroller = new ServiceController("ServiceEngine");
                    // Starts only when the exe exists and the service is Stopped; Refresh updates
                    // the cached status but the code does not wait for Running.
                    if (File.Exists(apPath + "\\ServiceEngine.exe") && servicecontroller.Status == ServiceControllerStatus.Stopped)
                    {
                        servicecontroller.Start();
                        servicecontroller.Refresh();
                    }
                }
                pbUpdateServiceEngine.Value = pbUpdateServiceEngine.Value + 10;
                // The web service URL is written to the config after the service start above.
                UpdateWebserviceUrlInConfigFile();
                System.Threading.Thread.Sleep(10000);
                pbUpdateServiceEngine.Value = pbUpdateServiceEngine.Value + 25;
                // Picks the config tool MSI matching the process bitness; File.Exists checks it
                // relative to the current working directory, and UpdateConfigTool runs only when
                // it is found.
                if (IntPtr.Size == 4)
                {
                    configfilename = "PhoenixSQLConfigTool.msi";
                }
                if (IntPtr.Size == 8)
                {
                    configfilename = "PhoenixSQLConfigTool_x64.msi";
                }
                if (File.Exists(configfilename))
                {
                    obj.UpdateConfigTool();
                }
            }
            catch
            {
                // Rethrows with the original stack trace so btnNext_Click can show the message.
                throw;
            }
            finally
            {
                // Runs on success and failure; on the success path the process was already closed
                // once above.
                process.Close();
                process.Dispose();
            }
        }

        private void UpdateWebserviceUrlInConfigFile()
        {
            // Points the service's web service setting at the host stored in
            // SystemSettings.PNG3IPAddress, picking the 32-bit or 64-bit web service path by
            // process bitness.
            try
            {
                string ipAddress = string.Empty;
                string RegConnValue = string.Empty;
                RegistryHandler rh = new RegistryHandler();
                RegConnValue = rh.ReadKeyValue("DB Connection");
                RegConnValue = PhoenixNextGen.CommonServices.CommonBL.Decrypt(RegConnValue);
                // The adapter opens and closes its own connection around Fill, so no explicit
                // connection handling is needed here.
                SqlDataAdapter da = new SqlDataAdapter("select PNG3IPAddress from systemsettings", RegConnValue);
                DataSet ds = new DataSet();
                da.Fill(ds);
                // Only the first row's first column is used; a DBNull converts to an empty string,
                // so a null column leaves ipAddress empty and the setting unchanged.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0] != null && ds.Tables[0].Rows[0][0].ToString() != String.Empty)
                {
                    ipAddress = ds.Tables[0].Rows[0][0].ToString();
                }
                RegistryHandler rh1 = new RegistryHandler();
                string strSEConfigFilePath = rh1.ReadKeyValue("AP Path") + "\\" + "ServiceEngine.exe.config";
                if (File.Exists(strSEConfigFilePath))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(strSEConfigFilePath);
                    // With no address the document is loaded and saved back without edits.
                    if (ipAddress != string.Empty)
                    {
                        if (IntPtr.Size == 4)
                        {
                            // Takes the first setting/value under
                            // ServiceEngine.Properties.Settings, whichever setting that is; if no
                            // such node exists, setting InnerText throws NullReferenceException.
                            XmlNode WebServiceURL = xmlDoc.SelectSingleNode("configuration/applicationSettings/ServiceEngine.Properties.Settings/setting/value");
                            WebServiceURL.InnerText = "http://" + ipAddress + "/PhoenixSqlWebservice/Service.asmx";
                        }
                        if (IntPtr.Size == 8)
                        {
                            XmlNode WebServiceURL = xmlDoc.SelectSingleNode("configuration/applicationSettings/ServiceEngine.Properties.Settings/setting/value");
                            WebServiceURL.InnerText = "http://" + ipAddress + "/PhoenixSqlWebservice_x64/Service.asmx";
                        }
                    }
                    xmlDoc.Save(strSEConfigFilePath);
                }
            }

            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// One button with two roles, chosen by its caption: "Update" runs the patch and then
        /// relabels itself, "Close" clears shared state and closes the form.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (btnNext.Text.Equals("Update"))
                {
                    // Refresh forces the new text to paint now, because the UI thread is about to
                    // be blocked by InstallPatchFile.
                    lblStatus.Text = "ServiceEngine is being updated. Please wait...";
                    lblStatus.Refresh();
                    pbUpdateServiceEngine.Visible = true;
                    // Both buttons are disabled before the long synchronous install so they cannot
                    // be clicked again while it runs.
                    btnNext.Enabled = false;
                    btnCancel.Enabled = false;
                    // Runs on the UI thread; every sleep, wait and msiexec run inside it freezes
                    // the window until it returns.
                    InstallPatchFile();
                    // Reached only when InstallPatchFile returns without throwing; the completion
                    // labels replace the status line.
                    lblStatusAfterCompleted.Visible = true;
                    lblClosetoExit.Visible = true;
                    btnNext.Text = "Close";
                    btnNext.Enabled = true;
                    lblStatus.Visible = false;
                }
                else
                {
                    // Resets the static values held in Common before the form closes.
                    Common.ClearAllStaticVariables();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the install or close path is reported by message only, titled
                // with Common.ApplicationName.
                MessageBox.Show(ex.Message, Common.ApplicationName);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Proceeds only when Common.CloseApplication returns true.
                if (Common.CloseApplication())
                {
                    // Only a Stopped service is started again; a service in any other state is
                    // left as is.
                    ServiceController servicecontroller = new ServiceController("ServiceEngine");
                    if (servicecontroller.Status == ServiceControllerStatus.Stopped)
                    {
                        servicecontroller.Start();
                        // Waits for Running, then a further 5 s. The wait has no timeout. If the
                        // service is not installed, Status throws and the message box shows the
                        // error.
                        servicecontroller.WaitForStatus(ServiceControllerStatus.Running);
                        servicecontroller.Refresh();
                        servicecontroller.WaitForStatus(ServiceControllerStatus.Running);
                        System.Threading.Thread.Sleep(5000);
                    }
                    // Shared static state is reset before closing, as on the Close path of
                    // btnNext_Click.
                    Common.ClearAllStaticVariables();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.ApplicationName);
            }
        }
        /// <summary>
        /// Updates the MSMQ setting in the service engine config file
        /// </summary>
        private void UpdateConfigForMSMQ()
        {
            try
            {
                // Sets the MSMQ queue address in ServiceEngine.exe.config; unlike the other
                // editors it loads the file without first checking it exists, so a missing file
                // throws.
                RegistryHandler rh = new RegistryHandler();
                string seconfPath = rh.ReadKeyValue("AP Path") + "\\" + "ServiceEngine.exe.config";
                XmlDocument xmldoc = new XmlDocument();

                xmldoc.Load(seconfPath);
                // Get elements
                XmlNode MSMQnode = xmldoc.SelectSingleNode("configuration/connectionStrings/add[@key='MSMQ']");
                // The lookup searches connectionStrings for an add element with a key attribute of
                // MSMQ; when found its value is overwritten, otherwise a new add element is
                // appended under appSettings.
                if (MSMQnode == null)
                {
                    XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                    XmlNode addConnecString = xmldoc.CreateElement("add");
                    XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                    XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                    addConnecString.Attributes.Append(keyAttribute);
                    addConnecString.Attributes.Append(valueAttribute);

                    keyAttribute.Value = "MSMQ";
                    valueAttribute.Value = "FormatName:DIRECT=TCP:" + Common.GetIPFromDatabase() + "\\Private$\\PhoenixNextGen3Requests";
                    connectionStrings.AppendChild(addConnecString);
                }
                else
                {
                    MSMQnode.Attributes["value"].Value = "FormatName:DIRECT=TCP:" + Common.GetIPFromDatabase() + "\\Private$\\PhoenixNextGen3Requests";
                }
                xmldoc.Save(seconfPath);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// this method will update the tcp listner port
        /// </summary>
        private void UpdateConfigForTCPListnerPort()
        {
            try
            {
                // Adds a TCPListnerPort appSettings entry with value 60001 if absent; a missing
                // config file makes the method do nothing.
                RegistryHandler rh = new RegistryHandler();
                string seconfPath = rh.ReadKeyValue("AP Path") + "\\" + "ServiceEngine.exe.config";
                if (File.Exists(seconfPath))
                {
                    XmlDocument xmldoc = new XmlDocument();

                    xmldoc.Load(seconfPath);
                    // Get elements
                    XmlNode TCPListner = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='TCPListnerPort']");
                    // An existing TCPListnerPort entry is kept with its current value; only an
                    // absent key gets the default.
                    if (TCPListner == null)
                    {
                        // Assumes configuration/appSettings exists; if it does not, AppendChild is
                        // called on null and throws.
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "TCPListnerPort";
                        valueAttribute.Value = "60001";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    // Saved even when nothing changed, rewriting the file with the same content.
                    xmldoc.Save(seconfPath);
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Brings ServiceEngine.exe.config up to the expected set of appSettings keys. Each block
        /// looks up one key and, only when it is absent, appends an add element with a default
        /// value at the end of appSettings; values already present are never changed, so running it
        /// twice adds nothing the second time.
        /// </summary>
        private void UpdateConfigFile()
        {
            try
            {
                RegistryHandler rh = new RegistryHandler();
                string seconfPath = rh.ReadKeyValue("AP Path") + "\\" + "ServiceEngine.exe.config";
                if (File.Exists(seconfPath))
                {
                    XmlDocument xmldoc = new XmlDocument();

                    xmldoc.Load(seconfPath);
                    // Pattern used by every block below: look up add[@key='...'] under
                    // appSettings; a null result means the key is missing and the default is
                    // appended.
                    XmlNode EXPORTFILENODE = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='ExportFile']");
                    if (EXPORTFILENODE == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "ExportFile";
                        // Default export folder written for a config that lacks ExportFile;
                        // UpdateConfigFileforlogfile may later move it to another drive.
                        valueAttribute.Value = "C:\\Export\\";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    // The file is saved after most blocks, so if a later block throws, keys added
                    // before it are already on disk.
                    xmldoc.Save(seconfPath);
                    XmlNode ConnectionTimeout = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='ConnectionTimeout']");
                    if (ConnectionTimeout == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "ConnectionTimeout";
                        // Defaults here are literal strings written as given; whatever reads these
                        // keys interprets them.
                        valueAttribute.Value = "0";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode SendTimeout = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='SendCmdTimeout']");
                    if (SendTimeout == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "SendCmdTimeout";
                        valueAttribute.Value = "1000";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode ReceiveTimeout = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='ReceiveCmdTimeout']");
                    if (ReceiveTimeout == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "ReceiveCmdTimeout";
                        valueAttribute.Value = "1000";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    // The T keys each default to the number in their own name, e.g. T100 gets
                    // "100" and T20000 gets "20000".
                    XmlNode T100 = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='T100']");
                    if (T100 == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "T100";
                        valueAttribute.Value = "100";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode T200 = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='T200']");
                    if (T200 == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "T200";
                        valueAttribute.Value = "200";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode T300 = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='T300']");
                    if (T300 == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "T300";
                        valueAttribute.Value = "300";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode T400 = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='T400']");
                    if (T400 == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "T400";
                        valueAttribute.Value = "400";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode T500 = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='T500']");
                    if (T500 == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "T500";
                        valueAttribute.Value = "500";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode T1000 = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='T1000']");
                    if (T1000 == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "T1000";
                        valueAttribute.Value = "1000";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode T2000 = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='T2000']");
                    if (T2000 == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "T2000";
                        valueAttribute.Value = "2000";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode T3000 = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='T3000']");
                    if (T3000 == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "T3000";
                        valueAttribute.Value = "3000";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode T5000 = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='T5000']");
                    if (T5000 == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "T5000";
                        valueAttribute.Value = "5000";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode T10000 = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='T10000']");
                    if (T10000 == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "T10000";
                        valueAttribute.Value = "10000";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode T15000 = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='T15000']");
                    if (T15000 == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "T15000";
                        valueAttribute.Value = "15000";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode T20000 = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='T20000']");
                    if (T20000 == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "T20000";
                        valueAttribute.Value = "20000";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode ModemConnectionSleepTime = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='ModemConnectionSleepTime']");
                    if (ModemConnectionSleepTime == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "ModemConnectionSleepTime";
                        // Default of 180000 for ModemConnectionSleepTime, written as given.
                        valueAttribute.Value = "180000";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode UpdateCard = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='UpdateCard']");
                    if (UpdateCard == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "UpdateCard";
                        valueAttribute.Value = "0";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode TcpResendCardTime = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='TcpResendCardTime']");
                    if (TcpResendCardTime == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "TcpResendCardTime";
                        valueAttribute.Value = "0";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode ReadTimeout = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='ReadTimeout']");
                    if (ReadTimeout == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "ReadTimeout";
                        valueAttribute.Value = "60000";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode WriteTimeout = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='WriteTimeout']");
                    if (WriteTimeout == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "WriteTimeout";
                        valueAttribute.Value = "60000";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode CellModem = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='CellModem']");
                    if (CellModem == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "CellModem";
                        valueAttribute.Value = "6000";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode DBBackUpPathNode = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='DBBackUpPath']");
                    if (DBBackUpPathNode == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "DBBackUpPath";
                        // DBBackUpPath defaults under the same C:\Export folder as ExportFile.
                        valueAttribute.Value = "C:\\Export\\DBBackUp";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode AppendExport = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='AppendExport']");
                    if (AppendExport == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "AppendExport";
                        valueAttribute.Value = "0";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    xmldoc.Save(seconfPath);
                    XmlNode ExportDateFormat = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='ExportDateFormat']");
                    if (ExportDateFormat == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "ExportDateFormat";
                        // Default date pattern for ExportDateFormat; it is not saved at once, the
                        // next save is the final one below.
                        valueAttribute.Value = "MM/dd/yyyy";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    XmlNode ExportFileName = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='ExportFileName']");
                    if (ExportFileName == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "ExportFileName";
                        // Added with an empty value, so the key exists but carries no file name.
                        valueAttribute.Value = "";
                        connectionStrings.AppendChild(addConnecString);
                    }
                    XmlNode ExportFileType = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='ExportFileType']");
                    if (ExportFileType == null)
                    {
                        // Get elements
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "ExportFileType";
                        valueAttribute.Value = "0";
                        connectionStrings.AppendChild(addConnecString);
                    }

                    // The blocks from ExportDateFormat through IsDXFleetPoll change only the
                    // in-memory document; the single Save after them writes all four at once.
                    XmlNode IsDXFleetPollNode = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='IsDXFleetPoll']");
                    if (IsDXFleetPollNode == null)
                    {
                        XmlNode connectionStrings = xmldoc.SelectSingleNode("configuration/appSettings");
                        XmlNode addConnecString = xmldoc.CreateElement("add");
                        XmlAttribute keyAttribute = xmldoc.CreateAttribute("key");
                        XmlAttribute valueAttribute = xmldoc.CreateAttribute("value");

                        addConnecString.Attributes.Append(keyAttribute);
                        addConnecString.Attributes.Append(valueAttribute);

                        keyAttribute.Value = "IsDXFleetPoll";
                        valueAttribute.Value = "0";
                        connectionStrings.AppendChild(addConnecString);
                    }

                    xmldoc.Save(seconfPath);

                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void UpdateConfigFileforlogfile()
        {
            try
            {
                #region To update folder path in SE22
                // Re-roots the LogFile and ExportFile paths onto the install drive when no C:\
                // drive exists; otherwise the values come back unchanged.
                RegistryHandler rh = new RegistryHandler();
                string seconfPath = rh.ReadKeyValue("AP Path") + "\\" + "ServiceEngine.exe.config";
                if (File.Exists(seconfPath))
                {
                    XmlDocument xmldoc = new XmlDocument();

                    xmldoc.Load(seconfPath);
                    // Get elements
                    XmlNode LogFilePath = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='LogFile']");
                    // LogFile is optional: a config without it is saved back unchanged.
                    if (LogFilePath != null)
                    {
                        // The add element must carry a value attribute; a missing attribute makes
                        // Attributes["value"] null and the read throws.
                        string m_exceptionPath = LogFilePath.Attributes["value"].Value;
                        LogFilePath.Attributes["value"].Value = Get_Destination_Path(m_exceptionPath);
                    }
                    xmldoc.Save(seconfPath);
                }
                if (File.Exists(seconfPath))
                {
                    // The file is reloaded so this pass starts from what was just saved.
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.Load(seconfPath);
                    // ExportFile is read without a null check; it is present when UpdateConfigFile
                    // has run first in InstallPatchFile and added it.
                    XmlNode FileExportPath = xmldoc.SelectSingleNode("configuration/appSettings/add[@key='ExportFile']");
                    string exportpath = FileExportPath.Attributes["value"].Value;
                    FileExportPath.Attributes["value"].Value = Get_Destination_Path(exportpath);
                    xmldoc.Save(seconfPath);
                }
                #endregion
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Swaps the drive prefix of a path for that of AP Path when the machine has no C:\ drive;
        /// when C:\ exists the path is returned as given.
        /// </summary>
        private String Get_Destination_Path(String path1)
        {
            if (!Directory.Exists("C:\\"))
            {
                RegistryHandler rh = new RegistryHandler();
                string apPath = rh.ReadKeyValue("AP Path");
                // Replaces the first three characters, assumed to be a root such as "C:\", with
                // the first three of AP Path: "C:\Export\" with AP Path "D:\App" becomes
                // "D:\Export\". Paths or AP Path values shorter than three characters make Remove
                // or Substring throw.
                path1 = path1.Remove(0, 3);
                apPath = apPath.Substring(0, 3);
                path1 = apPath + path1;
            }
            return path1;
        }
        /// <summary>
        /// this method is to serve as user defined log file.This log file will maintain all server actions and exceptions.
        /// </summary>
        /// <param name="sb1"></param>
        public static void Logfile(StringBuilder sb1)
        {
            StreamWriter sw;
            // The folder comes from this program's own LogFile app setting with "PatchLogs"
            // appended directly, so the setting needs a trailing backslash to form a subfolder; a
            // missing key makes ToString throw.
            string logPath = ConfigurationSettings.AppSettings["LogFile"].ToString() + "PatchLogs";
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }
            // One file per day, named PatchLog_ followed by the four-digit year, two-digit month
            // and two-digit day, plus ".txt".
            logPath = logPath + "\\PatchLog_" + DateTime.Now.Year + DateTime.Now.ToString("MM") + DateTime.Now.ToString("dd") + ".txt";
            // AppendText creates the file if it is missing and otherwise appends; the writer is
            // closed right after the single WriteLine, which writes the buffer plus a newline.
            sw = File.AppendText(logPath);
            sw.WriteLine(sb1.ToString());
            sw.Close();
        }
        /// <summary>
        /// this method will handle the cab services
        /// </summary>
        /// <param name="serviceName"></param>

        void StartServices(string serviceName)
        {
            // Checks the named service is installed by exact, case-sensitive ServiceName match;
            // when it is not, nothing happens.
            ServiceController[] scServices = ServiceController.GetServices();
            bool exists = false;
            foreach (ServiceController controller in scServices)
            {
                if (controller.ServiceName == serviceName)
                {
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                // Stops the service and waits until it is Stopped; despite the method's name, no
                // start happens here.
                ServiceController servicecontroller = new ServiceController(serviceName);
                try
                {
                    // The body is skipped when the service is already Stopped. Each pass sends
                    // Stop and spends at least 25 s in sleeps on top of the waits.
                    while (servicecontroller.Status != ServiceControllerStatus.Stopped)
                    {
                        servicecontroller.Stop();
                        System.Threading.Thread.Sleep(5000);
                        servicecontroller.Refresh();
                        System.Threading.Thread.Sleep(5000);
                        // WaitForStatus with no timeout blocks until the service reports Stopped,
                        // however long that takes.
                        servicecontroller.WaitForStatus(ServiceControllerStatus.Stopped);
                        System.Threading.Thread.Sleep(5000);
                        servicecontroller.Refresh();
                        System.Threading.Thread.Sleep(5000);
                        servicecontroller.WaitForStatus(ServiceControllerStatus.Stopped);
                        System.Threading.Thread.Sleep(5000);
                        servicecontroller.Refresh();
                    }
                }
                catch (Exception)
                {

                    // Rethrown unchanged, so a failed Stop reaches InstallPatchFile and then the
                    // message box in btnNext_Click.
                    throw;
                }

            }
        }

        /// <summary>
        /// Container released in Dispose; InitializeComponent as shown never assigns it, so it
        /// stays null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox ImageTop;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label lblStatusAfterCompleted;
        private System.Windows.Forms.Label lblClosetoExit;
        /// <summary>
        /// Progress bar shown only while the update runs; InstallPatchFile raises its Value in
        /// fixed steps up to 100.
        /// </summary>
        private System.Windows.Forms.ProgressBar pbUpdateServiceEngine;
    }
}
