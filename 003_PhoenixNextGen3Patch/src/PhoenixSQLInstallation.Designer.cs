namespace PhoenixNextGen3Patch
{
    partial class PhoenixSQLInstallation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhoenixSQLInstallation));
            this.label2 = new System.Windows.Forms.Label();
            this.picBoxReportViewer = new System.Windows.Forms.PictureBox();
            this.lblStstus = new System.Windows.Forms.Label();
            this.PSQLInstallationStatus = new System.Windows.Forms.ProgressBar();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnInstallBrowser = new System.Windows.Forms.Button();
            this.btnInstallSqlServer = new System.Windows.Forms.Button();
            this.btnSharedManagement = new System.Windows.Forms.Button();
            this.btnSQLSysClrTypes = new System.Windows.Forms.Button();
            this.btnInstallIIS = new System.Windows.Forms.Button();
            this.btnFrmWorkSP1 = new System.Windows.Forms.Button();
            this.lblSoftwares = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblSqlServerUIDPWD = new System.Windows.Forms.Label();
            this.PicBoxSql2008MgmtObject = new System.Windows.Forms.PictureBox();
            this.PicBoxSqlClr = new System.Windows.Forms.PictureBox();
            this.PicBoxFrameServicePack = new System.Windows.Forms.PictureBox();
            this.PicBoxSql2005 = new System.Windows.Forms.PictureBox();
            this.PicBoxBrowser = new System.Windows.Forms.PictureBox();
            this.PicBoxIIS = new System.Windows.Forms.PictureBox();
            this.btnInstall = new System.Windows.Forms.Button();
            this.lblPhoenixSQLHelpFile = new System.Windows.Forms.Label();
            this.lblWindowsInstallerPkg = new System.Windows.Forms.Label();
            this.lblMicrosoftExpressEdition = new System.Windows.Forms.Label();
            this.lblSqlServer2008 = new System.Windows.Forms.Label();
            this.lblFrameWorkServicePack = new System.Windows.Forms.Label();
            this.lblBrowser = new System.Windows.Forms.Label();
            this.lblIIS = new System.Windows.Forms.Label();
            this.picBoxPNG3Top = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxReportViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxSql2008MgmtObject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxSqlClr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxFrameServicePack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxSql2005)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxBrowser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxIIS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxPNG3Top)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(42, 143);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 141;
            this.label2.Text = "Report Viewer";
            // 
            // picBoxReportViewer
            // 
            this.picBoxReportViewer.Location = new System.Drawing.Point(7, 130);
            this.picBoxReportViewer.Name = "picBoxReportViewer";
            this.picBoxReportViewer.Size = new System.Drawing.Size(34, 26);
            this.picBoxReportViewer.TabIndex = 140;
            this.picBoxReportViewer.TabStop = false;
            // 
            // lblStstus
            // 
            this.lblStstus.AutoSize = true;
            this.lblStstus.Location = new System.Drawing.Point(7, 259);
            this.lblStstus.Name = "lblStstus";
            this.lblStstus.Size = new System.Drawing.Size(76, 13);
            this.lblStstus.TabIndex = 139;
            this.lblStstus.Text = "Please Wait ...";
            this.lblStstus.Visible = false;
            // 
            // PSQLInstallationStatus
            // 
            this.PSQLInstallationStatus.Location = new System.Drawing.Point(7, 278);
            this.PSQLInstallationStatus.Minimum = 1;
            this.PSQLInstallationStatus.Name = "PSQLInstallationStatus";
            this.PSQLInstallationStatus.Size = new System.Drawing.Size(465, 21);
            this.PSQLInstallationStatus.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.PSQLInstallationStatus.TabIndex = 138;
            this.PSQLInstallationStatus.Value = 1;
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.White;
            this.btnBack.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBack.Location = new System.Drawing.Point(228, 305);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 29);
            this.btnBack.TabIndex = 137;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8F);
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Location = new System.Drawing.Point(390, 305);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 29);
            this.btnCancel.TabIndex = 136;
            this.btnCancel.Tag = "";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnInstallBrowser
            // 
            this.btnInstallBrowser.Location = new System.Drawing.Point(426, 220);
            this.btnInstallBrowser.Name = "btnInstallBrowser";
            this.btnInstallBrowser.Size = new System.Drawing.Size(49, 23);
            this.btnInstallBrowser.TabIndex = 135;
            this.btnInstallBrowser.Text = "Install Browser ( IE )";
            this.btnInstallBrowser.UseVisualStyleBackColor = true;
            this.btnInstallBrowser.Visible = false;
            // 
            // btnInstallSqlServer
            // 
            this.btnInstallSqlServer.Location = new System.Drawing.Point(423, 191);
            this.btnInstallSqlServer.Name = "btnInstallSqlServer";
            this.btnInstallSqlServer.Size = new System.Drawing.Size(52, 23);
            this.btnInstallSqlServer.TabIndex = 134;
            this.btnInstallSqlServer.Text = "Install SqlServer";
            this.btnInstallSqlServer.UseVisualStyleBackColor = true;
            this.btnInstallSqlServer.Visible = false;
            // 
            // btnSharedManagement
            // 
            this.btnSharedManagement.Location = new System.Drawing.Point(367, 223);
            this.btnSharedManagement.Name = "btnSharedManagement";
            this.btnSharedManagement.Size = new System.Drawing.Size(49, 23);
            this.btnSharedManagement.TabIndex = 133;
            this.btnSharedManagement.Text = "Install SQL Shared Management Objects";
            this.btnSharedManagement.UseVisualStyleBackColor = true;
            this.btnSharedManagement.Visible = false;
            // 
            // btnSQLSysClrTypes
            // 
            this.btnSQLSysClrTypes.Location = new System.Drawing.Point(423, 108);
            this.btnSQLSysClrTypes.Name = "btnSQLSysClrTypes";
            this.btnSQLSysClrTypes.Size = new System.Drawing.Size(52, 23);
            this.btnSQLSysClrTypes.TabIndex = 132;
            this.btnSQLSysClrTypes.Text = "Install  SQLSysClrTypes";
            this.btnSQLSysClrTypes.UseVisualStyleBackColor = true;
            this.btnSQLSysClrTypes.Visible = false;
            // 
            // btnInstallIIS
            // 
            this.btnInstallIIS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInstallIIS.Location = new System.Drawing.Point(423, 249);
            this.btnInstallIIS.Name = "btnInstallIIS";
            this.btnInstallIIS.Size = new System.Drawing.Size(52, 23);
            this.btnInstallIIS.TabIndex = 131;
            this.btnInstallIIS.Text = "Install IIS";
            this.btnInstallIIS.UseVisualStyleBackColor = true;
            this.btnInstallIIS.Visible = false;
            // 
            // btnFrmWorkSP1
            // 
            this.btnFrmWorkSP1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFrmWorkSP1.Location = new System.Drawing.Point(423, 169);
            this.btnFrmWorkSP1.Name = "btnFrmWorkSP1";
            this.btnFrmWorkSP1.Size = new System.Drawing.Size(52, 23);
            this.btnFrmWorkSP1.TabIndex = 130;
            this.btnFrmWorkSP1.Text = "Install Framework Service Pack1";
            this.btnFrmWorkSP1.UseVisualStyleBackColor = true;
            this.btnFrmWorkSP1.Visible = false;
            // 
            // lblSoftwares
            // 
            this.lblSoftwares.AutoSize = true;
            this.lblSoftwares.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSoftwares.ForeColor = System.Drawing.Color.Black;
            this.lblSoftwares.Location = new System.Drawing.Point(2, 77);
            this.lblSoftwares.Name = "lblSoftwares";
            this.lblSoftwares.Size = new System.Drawing.Size(137, 13);
            this.lblSoftwares.TabIndex = 129;
            this.lblSoftwares.Text = "Softwares Installation. ";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.ForeColor = System.Drawing.Color.Black;
            this.lblPassword.Location = new System.Drawing.Point(307, 201);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(110, 13);
            this.lblPassword.TabIndex = 128;
            this.lblPassword.Text = "Password:PASSWORD_PLACEHOLDER";
            this.lblPassword.Visible = false;
            // 
            // lblSqlServerUIDPWD
            // 
            this.lblSqlServerUIDPWD.AutoSize = true;
            this.lblSqlServerUIDPWD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSqlServerUIDPWD.ForeColor = System.Drawing.Color.Black;
            this.lblSqlServerUIDPWD.Location = new System.Drawing.Point(307, 174);
            this.lblSqlServerUIDPWD.Name = "lblSqlServerUIDPWD";
            this.lblSqlServerUIDPWD.Size = new System.Drawing.Size(96, 13);
            this.lblSqlServerUIDPWD.TabIndex = 127;
            this.lblSqlServerUIDPWD.Text = "UserName:setupuser";
            this.lblSqlServerUIDPWD.Visible = false;
            // 
            // PicBoxSql2008MgmtObject
            // 
            this.PicBoxSql2008MgmtObject.Location = new System.Drawing.Point(5, 194);
            this.PicBoxSql2008MgmtObject.Name = "PicBoxSql2008MgmtObject";
            this.PicBoxSql2008MgmtObject.Size = new System.Drawing.Size(34, 23);
            this.PicBoxSql2008MgmtObject.TabIndex = 126;
            this.PicBoxSql2008MgmtObject.TabStop = false;
            // 
            // PicBoxSqlClr
            // 
            this.PicBoxSqlClr.Location = new System.Drawing.Point(5, 165);
            this.PicBoxSqlClr.Name = "PicBoxSqlClr";
            this.PicBoxSqlClr.Size = new System.Drawing.Size(34, 23);
            this.PicBoxSqlClr.TabIndex = 125;
            this.PicBoxSqlClr.TabStop = false;
            // 
            // PicBoxFrameServicePack
            // 
            this.PicBoxFrameServicePack.Location = new System.Drawing.Point(5, 98);
            this.PicBoxFrameServicePack.Name = "PicBoxFrameServicePack";
            this.PicBoxFrameServicePack.Size = new System.Drawing.Size(34, 26);
            this.PicBoxFrameServicePack.TabIndex = 124;
            this.PicBoxFrameServicePack.TabStop = false;
            // 
            // PicBoxSql2005
            // 
            this.PicBoxSql2005.Location = new System.Drawing.Point(5, 343);
            this.PicBoxSql2005.Name = "PicBoxSql2005";
            this.PicBoxSql2005.Size = new System.Drawing.Size(34, 23);
            this.PicBoxSql2005.TabIndex = 123;
            this.PicBoxSql2005.TabStop = false;
            this.PicBoxSql2005.Visible = false;
            // 
            // PicBoxBrowser
            // 
            this.PicBoxBrowser.Location = new System.Drawing.Point(19, 321);
            this.PicBoxBrowser.Name = "PicBoxBrowser";
            this.PicBoxBrowser.Size = new System.Drawing.Size(34, 23);
            this.PicBoxBrowser.TabIndex = 122;
            this.PicBoxBrowser.TabStop = false;
            this.PicBoxBrowser.Visible = false;
            // 
            // PicBoxIIS
            // 
            this.PicBoxIIS.Location = new System.Drawing.Point(5, 223);
            this.PicBoxIIS.Name = "PicBoxIIS";
            this.PicBoxIIS.Size = new System.Drawing.Size(34, 23);
            this.PicBoxIIS.TabIndex = 121;
            this.PicBoxIIS.TabStop = false;
            // 
            // btnInstall
            // 
            this.btnInstall.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInstall.Location = new System.Drawing.Point(309, 305);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(75, 29);
            this.btnInstall.TabIndex = 120;
            this.btnInstall.Text = "Install";
            this.btnInstall.UseVisualStyleBackColor = true;
            // 
            // lblPhoenixSQLHelpFile
            // 
            this.lblPhoenixSQLHelpFile.AutoSize = true;
            this.lblPhoenixSQLHelpFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPhoenixSQLHelpFile.ForeColor = System.Drawing.Color.Red;
            this.lblPhoenixSQLHelpFile.Location = new System.Drawing.Point(307, 77);
            this.lblPhoenixSQLHelpFile.Name = "lblPhoenixSQLHelpFile";
            this.lblPhoenixSQLHelpFile.Size = new System.Drawing.Size(110, 13);
            this.lblPhoenixSQLHelpFile.TabIndex = 119;
            this.lblPhoenixSQLHelpFile.Text = "PhoenixSQL Help File";
            // 
            // lblWindowsInstallerPkg
            // 
            this.lblWindowsInstallerPkg.AutoSize = true;
            this.lblWindowsInstallerPkg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWindowsInstallerPkg.ForeColor = System.Drawing.Color.Black;
            this.lblWindowsInstallerPkg.Location = new System.Drawing.Point(42, 201);
            this.lblWindowsInstallerPkg.Name = "lblWindowsInstallerPkg";
            this.lblWindowsInstallerPkg.Size = new System.Drawing.Size(210, 13);
            this.lblWindowsInstallerPkg.TabIndex = 117;
            this.lblWindowsInstallerPkg.Text = "Ms SQL Server 2008 Management Objects";
            // 
            // lblMicrosoftExpressEdition
            // 
            this.lblMicrosoftExpressEdition.AutoSize = true;
            this.lblMicrosoftExpressEdition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMicrosoftExpressEdition.ForeColor = System.Drawing.Color.Black;
            this.lblMicrosoftExpressEdition.Location = new System.Drawing.Point(16, 347);
            this.lblMicrosoftExpressEdition.Name = "lblMicrosoftExpressEdition";
            this.lblMicrosoftExpressEdition.Size = new System.Drawing.Size(216, 13);
            this.lblMicrosoftExpressEdition.TabIndex = 118;
            this.lblMicrosoftExpressEdition.Text = "MicrosoftSQLServer 2005 ( Express Edition )";
            this.lblMicrosoftExpressEdition.Visible = false;
            // 
            // lblSqlServer2008
            // 
            this.lblSqlServer2008.AutoSize = true;
            this.lblSqlServer2008.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSqlServer2008.ForeColor = System.Drawing.Color.Black;
            this.lblSqlServer2008.Location = new System.Drawing.Point(43, 174);
            this.lblSqlServer2008.Name = "lblSqlServer2008";
            this.lblSqlServer2008.Size = new System.Drawing.Size(177, 13);
            this.lblSqlServer2008.TabIndex = 116;
            this.lblSqlServer2008.Text = "Visual Studio 2008 SQLSysClrTypes";
            // 
            // lblFrameWorkServicePack
            // 
            this.lblFrameWorkServicePack.AutoSize = true;
            this.lblFrameWorkServicePack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrameWorkServicePack.ForeColor = System.Drawing.Color.Black;
            this.lblFrameWorkServicePack.Location = new System.Drawing.Point(42, 108);
            this.lblFrameWorkServicePack.Name = "lblFrameWorkServicePack";
            this.lblFrameWorkServicePack.Size = new System.Drawing.Size(123, 13);
            this.lblFrameWorkServicePack.TabIndex = 115;
            this.lblFrameWorkServicePack.Text = "FrameWorkServicePack";
            // 
            // lblBrowser
            // 
            this.lblBrowser.AutoSize = true;
            this.lblBrowser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBrowser.ForeColor = System.Drawing.Color.Black;
            this.lblBrowser.Location = new System.Drawing.Point(58, 331);
            this.lblBrowser.Name = "lblBrowser";
            this.lblBrowser.Size = new System.Drawing.Size(156, 13);
            this.lblBrowser.TabIndex = 114;
            this.lblBrowser.Text = "Browser ( IE/Mozila/Netscape )";
            this.lblBrowser.Visible = false;
            // 
            // lblIIS
            // 
            this.lblIIS.AutoSize = true;
            this.lblIIS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIIS.ForeColor = System.Drawing.Color.Black;
            this.lblIIS.Location = new System.Drawing.Point(45, 233);
            this.lblIIS.Name = "lblIIS";
            this.lblIIS.Size = new System.Drawing.Size(20, 13);
            this.lblIIS.TabIndex = 113;
            this.lblIIS.Text = "IIS";
            // 
            // picBoxPNG3Top
            // 
            this.picBoxPNG3Top.Image = ((System.Drawing.Image)(resources.GetObject("picBoxPNG3Top.Image")));
            this.picBoxPNG3Top.Location = new System.Drawing.Point(-6, -10);
            this.picBoxPNG3Top.Name = "picBoxPNG3Top";
            this.picBoxPNG3Top.Size = new System.Drawing.Size(495, 76);
            this.picBoxPNG3Top.TabIndex = 112;
            this.picBoxPNG3Top.TabStop = false;
            // 
            // PhoenixSQLInstallation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(482, 356);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.picBoxReportViewer);
            this.Controls.Add(this.lblStstus);
            this.Controls.Add(this.PSQLInstallationStatus);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnInstallBrowser);
            this.Controls.Add(this.btnInstallSqlServer);
            this.Controls.Add(this.btnSharedManagement);
            this.Controls.Add(this.btnSQLSysClrTypes);
            this.Controls.Add(this.btnInstallIIS);
            this.Controls.Add(this.btnFrmWorkSP1);
            this.Controls.Add(this.lblSoftwares);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblSqlServerUIDPWD);
            this.Controls.Add(this.PicBoxSql2008MgmtObject);
            this.Controls.Add(this.PicBoxSqlClr);
            this.Controls.Add(this.PicBoxFrameServicePack);
            this.Controls.Add(this.PicBoxSql2005);
            this.Controls.Add(this.PicBoxBrowser);
            this.Controls.Add(this.PicBoxIIS);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.lblPhoenixSQLHelpFile);
            this.Controls.Add(this.lblWindowsInstallerPkg);
            this.Controls.Add(this.lblMicrosoftExpressEdition);
            this.Controls.Add(this.lblSqlServer2008);
            this.Controls.Add(this.lblFrameWorkServicePack);
            this.Controls.Add(this.lblBrowser);
            this.Controls.Add(this.lblIIS);
            this.Controls.Add(this.picBoxPNG3Top);
            this.Name = "PhoenixSQLInstallation";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PhoenixSQL - Softwares Installation";
            this.Load += new System.EventHandler(this.PhoenixSQLInstallation_Load);
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            this.btnFrmWorkSP1.Click += new System.EventHandler(this.btnFrmWorkSP1_Click);
            this.btnInstallIIS.Click += new System.EventHandler(this.btnInstallIIS_Click);
            this.btnSharedManagement.Click += new System.EventHandler(this.btnSharedManagement_Click);
            this.btnInstallBrowser.Click += new System.EventHandler(this.btnInstallBrowser_Click);
            this.btnInstallSqlServer.Click += new System.EventHandler(this.btnInstallSqlServer_Click);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxReportViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxSql2008MgmtObject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxSqlClr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxFrameServicePack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxSql2005)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxBrowser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxIIS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxPNG3Top)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox picBoxReportViewer;
        private System.Windows.Forms.Label lblStstus;
        private System.Windows.Forms.ProgressBar PSQLInstallationStatus;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnInstallBrowser;
        private System.Windows.Forms.Button btnInstallSqlServer;
        private System.Windows.Forms.Button btnSharedManagement;
        private System.Windows.Forms.Button btnSQLSysClrTypes;
        private System.Windows.Forms.Button btnInstallIIS;
        private System.Windows.Forms.Button btnFrmWorkSP1;
        private System.Windows.Forms.Label lblSoftwares;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblSqlServerUIDPWD;
        private System.Windows.Forms.PictureBox PicBoxSql2008MgmtObject;
        private System.Windows.Forms.PictureBox PicBoxSqlClr;
        private System.Windows.Forms.PictureBox PicBoxFrameServicePack;
        private System.Windows.Forms.PictureBox PicBoxSql2005;
        private System.Windows.Forms.PictureBox PicBoxBrowser;
        private System.Windows.Forms.PictureBox PicBoxIIS;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.Label lblPhoenixSQLHelpFile;
        private System.Windows.Forms.Label lblWindowsInstallerPkg;
        private System.Windows.Forms.Label lblMicrosoftExpressEdition;
        private System.Windows.Forms.Label lblSqlServer2008;
        private System.Windows.Forms.Label lblFrameWorkServicePack;
        private System.Windows.Forms.Label lblBrowser;
        private System.Windows.Forms.Label lblIIS;
        private System.Windows.Forms.PictureBox picBoxPNG3Top;
    }
}
