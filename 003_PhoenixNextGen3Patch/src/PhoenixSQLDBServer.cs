/*
 * Runs one page of a setup wizard where the user either picks an existing SQL Server and enters a
 * SQL login, or has a local SQL Server Express instance installed. On load it reads an installer
 * folder from the registry into a static field. It then probes locally registered named instances
 * with Windows authentication and fills the server drop-down with those and with
 * network-discovered servers, below a placeholder at index 0. Next either checks the credentials
 * by querying server properties against master and requiring major version 9 or higher, or runs
 * the Express setup and then a management-tools MSI from the installer folder. Moving between
 * pages shows another wizard form and hides this one.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Microsoft.SqlServer.Management;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using Microsoft.Win32;

namespace PhoenixNextGen3Patch
{
    public class PhoenixSQLDBServer : Form
    {
        /// <summary>
        /// Installer folder read in Load and used by InstallSqlServer to build setup file paths.
        /// When the registry key is absent it stays empty, so the paths start with a bare
        /// backslash.
        /// </summary>
        static string sPath = string.Empty;
        /// <summary>
        /// Holds the most recent local instance name that SqlServerInstallation newly added to the
        /// drop-down.
        /// </summary>
        static string sLocalServer = string.Empty;
        public PhoenixSQLDBServer()
        {
            InitializeComponent();
        }
       

        private void PhoenixSQLDBServer_Load(object sender, EventArgs e)
        {
            try
            {

                sPath = ReadKeyValue("PhoenixSQLInstaller");

                // Runs before network enumeration so reachable local instances are listed first.
                // Its return value is ignored here.
                SqlServerInstallation();

                // Passing false asks SMO for servers across the network, not only local ones.
                DataTable instances = SmoApplication.EnumAvailableSqlServers(false);
                if (instances.Rows.Count > 0)
                {
                    foreach (DataRow rows in instances.Rows)
                    {
                        // Entries are added without checking for names the local probe already
                        // added.
                        cmbBoxServerName.Items.Add(rows["Name"]);
                    }

                }

                // Index 0 is the placeholder that every handler treats as "no server chosen".
                // Setting SelectedIndex fires SelectedIndexChanged, which disables and clears the
                // credential boxes.
                cmbBoxServerName.Items.Insert(0, "SELECT SERVER NAME");
                cmbBoxServerName.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (rdbCustom.Checked)
                {
                    
                    if (cmbBoxServerName.SelectedIndex == 0)
                    {
  
                        MessageBox.Show("Select Sever Name");
                    }
                    else if (string.IsNullOrEmpty(txtBoxUserName.Text.Trim()))
                    {
                        MessageBox.Show("Enter UserName");
                        txtBoxUserName.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtBoxPassword.Text.Trim()))
                    {
                        MessageBox.Show("Enter Password");
                        txtBoxPassword.Focus();
                    }
                    else
                    {


                        try
                        {
                            DataSet oDsDB = new DataSet();
                            SqlConnectionStringBuilder oConnBuilder = new SqlConnectionStringBuilder();
                            // The chosen combo item becomes the data source, for example a
                            // MACHINE\INSTANCE name added by the local probe.
                            oConnBuilder.DataSource = Convert.ToString(cmbBoxServerName.SelectedItem);
                            oConnBuilder.InitialCatalog = "Master";
                            oConnBuilder.UserID = txtBoxUserName.Text;
                            oConnBuilder.Password = txtBoxPassword.Text;
                            // Allows up to 200 seconds to connect before Fill throws into the
                            // catch below.
                            oConnBuilder.ConnectTimeout = 200;
                            // Returns a single row whose first column is the product version
                            // string, such as "9.00.1399.06".
                            SqlDataAdapter oDaDB = new SqlDataAdapter("SELECT  SERVERPROPERTY('productversion'), SERVERPROPERTY ('productlevel'), SERVERPROPERTY ('edition')", oConnBuilder.ConnectionString);
                            oDaDB.Fill(oDsDB);
                            if (oDsDB.Tables.Count > 0 && !string.IsNullOrEmpty(oDsDB.Tables[0].Rows[0][0].ToString()))
                            {
                                // The major version is the text before the first dot.
                                // "10.50.1600.1" gives 10, which passes; "8.00.2039" gives 8,
                                // which is rejected.
                                string[] split = oDsDB.Tables[0].Rows[0][0].ToString().Split(new Char[] { '.' });
                                if (Convert.ToInt32(split[0]) >= 9)
                                {
                                    NavigateToNextPage();
                                }
                                else if (Convert.ToInt32(split[0]) < 9)
                                {
                                    MessageBox.Show("This  SqlServer Version Will Not Support By PhoenixSQL");
                                }
                            }
                            else
                            {
                                MessageBox.Show("Server Connection Failed - Please Check The ServerName/UserName/Password");
                            }
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Server Connection Failed - Please Check The ServerName/UserName/Password");
                        }

                    }
                }
                else if (rdbSqlExpress.Checked)
                {
                    // Probes local instances again. Any reachable named instance blocks
                    // installation, and the Contains check inside keeps the drop-down free of
                    // duplicates.
                    if (SqlServerInstallation())
                    {
                        MessageBox.Show("Locally Already SqlServer Installed.");
                    }
                    else
                    {
                        // Blocks the UI thread until both installers exit. If setup throws, the
                        // outer catch shows the message and navigation is skipped.
                        InstallSqlServer();
                        NavigateToNextPage();
                    }
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void NavigateToNextPage()
        {
            try
            {
                // A new instance of the next page is created on each call. This form is only
                // hidden, so it stays alive until the application exits.
                PhoenixSQLContinue oPhxSQLCon = new PhoenixSQLContinue();
                oPhxSQLCon.Show();
                this.Hide();

            }
            catch (Exception)
            {
                throw;
            }
        }
        private void InstallSqlServer()
        {
            try
            {
                Process oProcess = new Process();

                oProcess.StartInfo.FileName = sPath + "\\sqlexpr.exe";
                // /qb runs setup unattended with a basic progress display, creating instance EGPS
                // with the database engine feature and SQL authentication security mode.
                oProcess.StartInfo.Arguments = "/qb INSTANCENAME=EGPS ADDLOCAL=SQL_Engine SAPWD=SA_PASSWORD_PLACEHOLDER AGTACCOUNT=svc-sqluser  AGTPASSWORD=AGENT_PASSWORD_PLACEHOLDER SQLACCOUNT= svc-sqluser  SQLPASSWORD=SQL_PASSWORD_PLACEHOLDER SQLAUTOSTART=1 SECURITYMODE=SQL";
                oProcess.Start();
                oProcess.WaitForExit();
                // 3010 is the Windows Installer code for success with a reboot required, so it is
                // treated as success. Any other non-zero code throws before the tools MSI is
                // attempted.
                if (oProcess.ExitCode != 0 && oProcess.ExitCode != 3010)
                    throw new Exception("Sql Server setup did not complete. Exit code: " + oProcess.ExitCode);

                InstallMsiFile(sPath + "\\sqlserver2005_ssmsee.msi");

            }
            catch
            {
                throw;
            }
        }
        private void InstallMsiFile(string sFileName)
        {
            try
            {
                MessageBox.Show(sFileName);
                Process oProcess = new Process();
                oProcess.StartInfo.FileName = "msiexec.exe";
                // Builds "/i" followed by the quoted package path and "/q" for a quiet msiexec
                // install.
                oProcess.StartInfo.Arguments = "/i" + "\"" + sFileName + "\"" + "/q";
                oProcess.Start();
                // Waits for msiexec to finish before the caller moves to the next page.
                oProcess.WaitForExit();
                oProcess.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void rdbSqlExpress_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Disables the custom-server inputs without clearing them. The designer starts
                // this hidden radio button checked, so the Express path is the default.
                cmbBoxServerName.Enabled = false ;
                txtBoxPassword.Enabled = false;
                txtBoxUserName.Enabled = false;
               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The server combo is enabled whenever custom is checked. The credential boxes are enabled
        /// only once a real server, not the index 0 placeholder, is selected. Nothing is disabled
        /// here when custom becomes unchecked.
        /// </summary>
        protected void CheckChanged()        
        {
            try 
	        {	        
                if (rdbCustom.Checked)
                {
                    cmbBoxServerName.Enabled = true;
                }

                if (rdbCustom.Checked && cmbBoxServerName.SelectedIndex != 0)
                {
                    cmbBoxServerName.Enabled = true;
                    txtBoxPassword.Enabled = true;
                    txtBoxUserName.Enabled = true;

                }
	        }
	        catch (Exception)
	        {
		
		        throw;
	        }
        }
        private void rdbCustom_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                CheckChanged();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private void cmbBoxServerName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Any real server enables the credential boxes. Returning to the placeholder
                // disables them and wipes their text, so stale credentials cannot carry over.
                if (cmbBoxServerName.SelectedIndex != 0)
                {
                    
                    txtBoxPassword.Enabled = true;
                    txtBoxUserName.Enabled = true;

                }
                else
                {
                    txtBoxPassword.Enabled = false;
                    txtBoxUserName.Enabled = false;
                    txtBoxUserName.Text = "";
                    txtBoxPassword.Text = "";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show("Do you want to cancel this setup?", "PhoenixSQL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    // Closing this form alone would leave other hidden wizard forms running.
                    // Application.Exit ends them all.
                    this.Close();
                    Application.Exit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }

        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                // Goes back by creating a fresh instance of the previous page, not by reusing an
                // earlier one.
                PhoenixSQLInstallation phxInstallation = new PhoenixSQLInstallation();
                phxInstallation.Show();
                this.Hide();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Opens the HKLM subkey read-only and returns the named value as text, or an empty string
        /// when the key is missing. If the key exists but the value does not, GetValue returns null
        /// and ToString throws to the caller, which Load catches and displays.
        /// </summary>
        public string ReadKeyValue(string sKeyName)
        {
             
           
                RegistryKey rKeylocalMachine = Registry.LocalMachine;
                string installationDir = @"SOFTWARE\SYVELOR Fuel Management Systems\PhoenixSQLInstaller";
                
                RegistryKey rKey = rKeylocalMachine;

                RegistryKey mainKeyNode = rKey.OpenSubKey(installationDir);
                if (mainKeyNode != null)
                    return mainKeyNode.GetValue(sKeyName).ToString();
                else
                    return string.Empty;  
              

        }
        /// <summary>
        /// Returns true when at least one named local instance accepts a Windows-authenticated
        /// connection, adding each such instance to the drop-down along the way. It returns false
        /// when the SQL Server registry key or its instance list is missing or empty.
        /// </summary>
        public bool SqlServerInstallation()
        {
            try
            {
                bool SqlServerExist = false;
                //Check if the MSSQL Instance are installed by reading from registry.
                RegistryKey swKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");
                if (swKey == null)
                    return SqlServerExist;

                // InstalledInstances is a multi-string registry value, read here as a string
                // array.
                string[] SqlInstanceNames = (string[])swKey.GetValue("InstalledInstances");

                if (SqlInstanceNames != null && SqlInstanceNames.Length > 0)
                {
                    foreach (string element in SqlInstanceNames)
                    {
                        // The default instance MSSQLSERVER is skipped, so only named instances are
                        // probed or reported.
                        if (element != "MSSQLSERVER")
                        {
                            // Connects through the SQL Native Client OLE DB provider with
                            // integrated security to MACHINE\INSTANCE on the master database.
                            string connectionString = "Provider=SQLNCLI.1;Data Source=" + Environment.MachineName + "\\" + element + ";Integrated Security=SSPI;Initial Catalog=master";
                            OleDbConnection oConn = new OleDbConnection(connectionString);
                            try
                            {
                                oConn.Open();
                                // Keeps repeated calls, from Load and again from Next, from
                                // listing the same instance twice.
                                if (!cmbBoxServerName.Items.Contains(Environment.MachineName + "\\" + element))
                                {
                                    cmbBoxServerName.Items.Add(Environment.MachineName + "\\" + element);
                                    sLocalServer = (Environment.MachineName + "\\" + element);
                                }
                                // Counts as found even when the instance was already in the list.
                                // A failed Open skips this line, and the empty catch ignores that
                                // instance.
                                SqlServerExist = true;
                                oConn.Close();
                            }
                            catch (Exception)
                            {
                              
                            }
                        }
                    }
                }
                return SqlServerExist;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Designer component container, disposed together with the form in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox picBoxPNG3Top;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.GroupBox grpBoxSqlServer;
        private System.Windows.Forms.RadioButton rdbCustom;
        private System.Windows.Forms.RadioButton rdbSqlExpress;
        private System.Windows.Forms.TextBox txtBoxPassword;
        private System.Windows.Forms.TextBox txtBoxUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.ComboBox cmbBoxServerName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The combo and both text boxes start disabled, and the Express option
        /// starts checked but invisible, so the handlers above decide when the inputs become
        /// usable.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhoenixSQLDBServer));
            this.picBoxPNG3Top = new System.Windows.Forms.PictureBox();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.grpBoxSqlServer = new System.Windows.Forms.GroupBox();
            this.cmbBoxServerName = new System.Windows.Forms.ComboBox();
            this.txtBoxPassword = new System.Windows.Forms.TextBox();
            this.txtBoxUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.rdbCustom = new System.Windows.Forms.RadioButton();
            this.rdbSqlExpress = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxPNG3Top)).BeginInit();
            this.grpBoxSqlServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // picBoxPNG3Top
            // 
            this.picBoxPNG3Top.Image = ((System.Drawing.Image)(resources.GetObject("picBoxPNG3Top.Image")));
            this.picBoxPNG3Top.Location = new System.Drawing.Point(-1, 0);
            this.picBoxPNG3Top.Name = "picBoxPNG3Top";
            this.picBoxPNG3Top.Size = new System.Drawing.Size(495, 76);
            this.picBoxPNG3Top.TabIndex = 61;
            this.picBoxPNG3Top.TabStop = false;
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.White;
            this.btnBack.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBack.Location = new System.Drawing.Point(243, 324);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 29);
            this.btnBack.TabIndex = 108;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8F);
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Location = new System.Drawing.Point(405, 324);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 29);
            this.btnCancel.TabIndex = 107;
            this.btnCancel.Tag = "";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            this.btnNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNext.Location = new System.Drawing.Point(324, 324);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 29);
            this.btnNext.TabIndex = 106;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // grpBoxSqlServer
            // 
            this.grpBoxSqlServer.Controls.Add(this.cmbBoxServerName);
            this.grpBoxSqlServer.Controls.Add(this.txtBoxPassword);
            this.grpBoxSqlServer.Controls.Add(this.txtBoxUserName);
            this.grpBoxSqlServer.Controls.Add(this.lblPassword);
            this.grpBoxSqlServer.Controls.Add(this.lblUserName);
            this.grpBoxSqlServer.Controls.Add(this.rdbCustom);
            this.grpBoxSqlServer.Controls.Add(this.rdbSqlExpress);
            this.grpBoxSqlServer.Location = new System.Drawing.Point(15, 96);
            this.grpBoxSqlServer.Name = "grpBoxSqlServer";
            this.grpBoxSqlServer.Size = new System.Drawing.Size(465, 211);
            this.grpBoxSqlServer.TabIndex = 109;
            this.grpBoxSqlServer.TabStop = false;
            this.grpBoxSqlServer.Text = "Select Sql Server Option";
            // 
            // cmbBoxServerName
            // 
            this.cmbBoxServerName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxServerName.Enabled = false;
            this.cmbBoxServerName.FormattingEnabled = true;
            this.cmbBoxServerName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cmbBoxServerName.Location = new System.Drawing.Point(161, 66);
            this.cmbBoxServerName.Name = "cmbBoxServerName";
            this.cmbBoxServerName.Size = new System.Drawing.Size(156, 21);
            this.cmbBoxServerName.TabIndex = 7;
            this.cmbBoxServerName.SelectedIndexChanged += new System.EventHandler(this.cmbBoxServerName_SelectedIndexChanged);
            // 
            // txtBoxPassword
            // 
            this.txtBoxPassword.Enabled = false;
            this.txtBoxPassword.Location = new System.Drawing.Point(161, 140);
            this.txtBoxPassword.Name = "txtBoxPassword";
            this.txtBoxPassword.Size = new System.Drawing.Size(156, 20);
            this.txtBoxPassword.TabIndex = 5;
            // 
            // txtBoxUserName
            // 
            this.txtBoxUserName.Enabled = false;
            this.txtBoxUserName.Location = new System.Drawing.Point(161, 102);
            this.txtBoxUserName.Name = "txtBoxUserName";
            this.txtBoxUserName.Size = new System.Drawing.Size(156, 20);
            this.txtBoxUserName.TabIndex = 4;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(91, 139);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(53, 13);
            this.lblPassword.TabIndex = 3;
            this.lblPassword.Text = "Password";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(84, 109);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(60, 13);
            this.lblUserName.TabIndex = 2;
            this.lblUserName.Text = "User Name";
            // 
            // rdbCustom
            // 
            this.rdbCustom.AutoSize = true;
            this.rdbCustom.Location = new System.Drawing.Point(37, 66);
            this.rdbCustom.Name = "rdbCustom";
            this.rdbCustom.Size = new System.Drawing.Size(107, 17);
            this.rdbCustom.TabIndex = 1;
            this.rdbCustom.Text = "Select Sql Server";
            this.rdbCustom.UseVisualStyleBackColor = true;
            this.rdbCustom.CheckedChanged += new System.EventHandler(this.rdbCustom_CheckedChanged);
            // 
            // rdbSqlExpress
            // 
            this.rdbSqlExpress.AutoSize = true;
            this.rdbSqlExpress.Checked = true;
            this.rdbSqlExpress.Location = new System.Drawing.Point(37, 28);
            this.rdbSqlExpress.Name = "rdbSqlExpress";
            this.rdbSqlExpress.Size = new System.Drawing.Size(206, 17);
            this.rdbSqlExpress.TabIndex = 0;
            this.rdbSqlExpress.TabStop = true;
            this.rdbSqlExpress.Text = "Install Sql Server 2005 Express Edition";
            this.rdbSqlExpress.UseVisualStyleBackColor = true;
            this.rdbSqlExpress.Visible = false;
            this.rdbSqlExpress.CheckedChanged += new System.EventHandler(this.rdbSqlExpress_CheckedChanged);
            // 
            // PhoenixSQLDBServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(492, 365);
            this.Controls.Add(this.grpBoxSqlServer);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.picBoxPNG3Top);
            this.Name = "PhoenixSQLDBServer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PhoenixSQL - Sql Server";
            this.Load += new System.EventHandler(this.PhoenixSQLDBServer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxPNG3Top)).EndInit();
            this.grpBoxSqlServer.ResumeLayout(false);
            this.grpBoxSqlServer.PerformLayout();
            this.ResumeLayout(false);

        }

    }
}
