/*
 * Windows Forms wizard step that collects the path of a P4w Access database and an optional paps
 * database, checks them against the server-location choice made on MUtilityDBServerLocation, and
 * then opens MigrateP4wDB. The chosen paths live in public static fields, so they persist when
 * this form is hidden, and Load copies them back into the text boxes. The Browse buttons open file
 * dialogs whose FileOk handlers fill read-only text boxes. Back, Next and Cancel move between
 * forms by showing a new form and hiding this one, or by closing it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace PhoenixNextGen3Patch
{
    public class SelectP4wAccessDBFrm : Form
    {
        private IContainer components;
        private PictureBox picBoxPNG3Top;
        private GroupBox grpBoxMsAccessFile;
        /// <summary>
        /// Shared with other forms: Next writes these three fields and Load reads the first two
        /// back, so sMsAccessFileLcation and sP4wDBPath always hold the same path after Next.
        /// </summary>
        public static string sMsAccessFileLcation = string.Empty;
        public static string sMsAccessPapsDBFileLocation = string.Empty;
        public static string sP4wDBPath = string.Empty;
        private Button btnBack;
        private Button btnCancel;
        private Button btnNext;
        private Label label1;
        private Button btnBrowse;
        private Label lblError;
        private TextBox txtP4wDBPath;
        private Label lblP4wDBPath;
        private OpenFileDialog openFileDialog1;
        private FolderBrowserDialog ChooseFolder;
        private Button btnBrowsePapsDB;
        private Label lblPapsDB2003Format;
        private TextBox txtPapsDBLocation;
        private Label lblPapsDBLocation;
        private OpenFileDialog openFileDialog2;
        private string sPath = string.Empty;
        public static string Connstring;
        /// <summary>
        /// Tells RemoveMenu that nPosition is a zero-based item index, not a command ID.
        /// </summary>
        private const int MF_BYPOSITION = 0x400;
        [DllImport("User32")]
        private static extern int RemoveMenu(IntPtr hMenu, int nPosition, int wFlags);

        [DllImport("User32")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("User32")]
        private static extern int GetMenuItemCount(IntPtr hWnd);

        public SelectP4wAccessDBFrm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both path text boxes are disabled and read-only, so users can fill them only through the
        /// file dialogs. The paps controls, label1 and lblError start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectP4wAccessDBFrm));
            this.picBoxPNG3Top = new PictureBox();
            this.grpBoxMsAccessFile = new GroupBox();
            this.btnBrowse = new Button();
            this.label1 = new Label();
            this.txtP4wDBPath = new TextBox();
            this.lblP4wDBPath = new Label();
            this.btnBrowsePapsDB = new Button();
            this.lblPapsDB2003Format = new Label();
            this.txtPapsDBLocation = new TextBox();
            this.lblPapsDBLocation = new Label();
            this.btnBack = new Button();
            this.btnCancel = new Button();
            this.btnNext = new Button();
            this.lblError = new Label();
            this.openFileDialog1 = new OpenFileDialog();
            this.ChooseFolder = new FolderBrowserDialog();
            this.openFileDialog2 = new OpenFileDialog();
            ((ISupportInitialize)this.picBoxPNG3Top).BeginInit();
            this.grpBoxMsAccessFile.SuspendLayout();
            this.SuspendLayout();
            // picBoxPNG3Top
            this.picBoxPNG3Top.Image = PhoenixNextGen3Patch.Properties.Resources.PNGTopImage;
            this.picBoxPNG3Top.Location = new Point(-1, 0);
            this.picBoxPNG3Top.Name = "picBoxPNG3Top";
            this.picBoxPNG3Top.Size = new Size(495, 76);
            this.picBoxPNG3Top.TabIndex = 59;
            this.picBoxPNG3Top.TabStop = false;
            // grpBoxMsAccessFile
            this.grpBoxMsAccessFile.Controls.Add(this.btnBrowse);
            this.grpBoxMsAccessFile.Controls.Add(this.label1);
            this.grpBoxMsAccessFile.Controls.Add(this.txtP4wDBPath);
            this.grpBoxMsAccessFile.Controls.Add(this.lblP4wDBPath);
            this.grpBoxMsAccessFile.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.grpBoxMsAccessFile.Location = new Point(12, 105);
            this.grpBoxMsAccessFile.Name = "grpBoxMsAccessFile";
            this.grpBoxMsAccessFile.Size = new Size(466, 196);
            this.grpBoxMsAccessFile.TabIndex = 60;
            this.grpBoxMsAccessFile.TabStop = false;
            this.grpBoxMsAccessFile.Text = "Location of databases ";
            // btnBrowse
            this.btnBrowse.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowse.ForeColor = Color.Black;
            this.btnBrowse.Location = new Point(385, 101);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(75, 29);
            this.btnBrowse.TabIndex = 47;
            this.btnBrowse.Text = "Browse ...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click_1);
            // label1
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.Red;
            this.label1.Location = new Point(183, 76);
            this.label1.Name = "label1";
            this.label1.Size = new Size(191, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = " ( Microsoft Office 2003 Format )";
            this.label1.Visible = false;
            // txtP4wDBPath
            this.txtP4wDBPath.Cursor = Cursors.WaitCursor;
            this.txtP4wDBPath.Enabled = false;
            this.txtP4wDBPath.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtP4wDBPath.Location = new Point(6, 106);
            this.txtP4wDBPath.Name = "txtP4wDBPath";
            this.txtP4wDBPath.ReadOnly = true;
            this.txtP4wDBPath.Size = new Size(373, 20);
            this.txtP4wDBPath.TabIndex = 0;
            // lblP4wDBPath
            this.lblP4wDBPath.AutoSize = true;
            this.lblP4wDBPath.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblP4wDBPath.Location = new Point(6, 76);
            this.lblP4wDBPath.Name = "lblP4wDBPath";
            this.lblP4wDBPath.Size = new Size(171, 13);
            this.lblP4wDBPath.TabIndex = 10;
            this.lblP4wDBPath.Text = "Select a location of p4w database ";
            // btnBrowsePapsDB
            this.btnBrowsePapsDB.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowsePapsDB.ForeColor = Color.Black;
            this.btnBrowsePapsDB.Location = new Point(153, 305);
            this.btnBrowsePapsDB.Name = "btnBrowsePapsDB";
            this.btnBrowsePapsDB.Size = new Size(63, 29);
            this.btnBrowsePapsDB.TabIndex = 51;
            this.btnBrowsePapsDB.Text = "Browse ...";
            this.btnBrowsePapsDB.UseVisualStyleBackColor = true;
            this.btnBrowsePapsDB.Visible = false;
            this.btnBrowsePapsDB.Click += new EventHandler(this.btnBrowsePapsDB_Click);
            // lblPapsDB2003Format
            this.lblPapsDB2003Format.AutoSize = true;
            this.lblPapsDB2003Format.ForeColor = Color.Red;
            this.lblPapsDB2003Format.Location = new Point(18, 344);
            this.lblPapsDB2003Format.Name = "lblPapsDB2003Format";
            this.lblPapsDB2003Format.Size = new Size(158, 13);
            this.lblPapsDB2003Format.TabIndex = 50;
            this.lblPapsDB2003Format.Text = " ( Microsoft Office 2003 Format )";
            this.lblPapsDB2003Format.Visible = false;
            // txtPapsDBLocation
            this.txtPapsDBLocation.Cursor = Cursors.WaitCursor;
            this.txtPapsDBLocation.Enabled = false;
            this.txtPapsDBLocation.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtPapsDBLocation.Location = new Point(60, 313);
            this.txtPapsDBLocation.Name = "txtPapsDBLocation";
            this.txtPapsDBLocation.ReadOnly = true;
            this.txtPapsDBLocation.Size = new Size(87, 20);
            this.txtPapsDBLocation.TabIndex = 48;
            this.txtPapsDBLocation.Visible = false;
            // lblPapsDBLocation
            this.lblPapsDBLocation.AutoSize = true;
            this.lblPapsDBLocation.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblPapsDBLocation.Location = new Point(18, 331);
            this.lblPapsDBLocation.Name = "lblPapsDBLocation";
            this.lblPapsDBLocation.Size = new Size(174, 13);
            this.lblPapsDBLocation.TabIndex = 49;
            this.lblPapsDBLocation.Text = "Select a location of paps database ";
            this.lblPapsDBLocation.Visible = false;
            // btnBack
            this.btnBack.BackColor = Color.White;
            this.btnBack.Font = new Font("Verdana", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnBack.Location = new Point(241, 323);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(75, 29);
            this.btnBack.TabIndex = 63;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // btnCancel
            this.btnCancel.Location = new Point(403, 323);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 29);
            this.btnCancel.TabIndex = 62;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // btnNext
            this.btnNext.Location = new Point(322, 323);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(75, 29);
            this.btnNext.TabIndex = 61;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // lblError
            this.lblError.AutoSize = true;
            this.lblError.Font = new Font("Verdana", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblError.ForeColor = Color.Red;
            this.lblError.Location = new Point(18, 313);
            this.lblError.Name = "lblError";
            this.lblError.Size = new Size(36, 13);
            this.lblError.TabIndex = 64;
            this.lblError.Text = "Error";
            this.lblError.Visible = false;
            // openFileDialog1
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.FileOk += new CancelEventHandler(this.openFileDialog1_FileOk_1);
            // openFileDialog2
            this.openFileDialog2.FileName = "openFileDialog2";
            this.openFileDialog2.FileOk += new CancelEventHandler(this.openFileDialog2_FileOk);
            // SelectP4wAccessDBFrm
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(490, 364);
            this.Controls.Add(this.lblPapsDB2003Format);
            this.Controls.Add(this.btnBrowsePapsDB);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.txtPapsDBLocation);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblPapsDBLocation);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.grpBoxMsAccessFile);
            this.Controls.Add(this.picBoxPNG3Top);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "SelectP4wAccessDBFrm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PhoenixNextGen3 Migration Utility";
            this.Load += new EventHandler(this.SelectP4wAccessDBFrm_Load);
            ((ISupportInitialize)this.picBoxPNG3Top).EndInit();
            this.grpBoxMsAccessFile.ResumeLayout(false);
            this.grpBoxMsAccessFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Hides this form rather than closing it, so this instance stays alive. Only values
        /// already saved by an earlier Next are kept in the static fields.
        /// </summary>
        void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                MUtilityDBServerLocation nextgen3DB = new MUtilityDBServerLocation();
                nextgen3DB.Show();
                this.Hide();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "PhoenixSQL");
            }
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                Common cls = new Common();
                // Static fields are cleared and the form closed only when CloseApplication returns
                // true; otherwise nothing changes.
                if (Common.CloseApplication() == true)
                {
                    Common.MUtilityClearAllStaticFields();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "PhoenixSQL");
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Created before validation but shown only when every check below passes.
                MigrateP4wDB cMigrateP4wDB = new MigrateP4wDB();
                if (Validation())
                {
                    sP4wDBPath = txtP4wDBPath.Text;
                    sMsAccessFileLcation = sP4wDBPath;
                    // The paps path is trimmed here; the P4w path is stored as it appears in the
                    // text box.
                    sMsAccessPapsDBFileLocation = txtPapsDBLocation.Text.Trim();

                    // Compares the last three characters without regard to case: "C:\data\p4w.MDB"
                    // gives "MDB" and passes, while "C:\data\p4w.accdb" gives "cdb", so the box is
                    // cleared and the user is asked again.
                    if (string.Equals(sP4wDBPath.Substring((sP4wDBPath.Length - 3), 3), "mdb", StringComparison.OrdinalIgnoreCase) == false)
                    {
                        txtP4wDBPath.Text = "";
                        MessageBox.Show("Please Select a P4w Ms-Access 2003 Database ", "PhoenixSQL");
                    }
                    else if (sMsAccessPapsDBFileLocation != string.Empty)
                    {
                        if (string.Equals(sMsAccessPapsDBFileLocation.Substring((sMsAccessPapsDBFileLocation.Length - 3), 3), "mdb", StringComparison.OrdinalIgnoreCase) == false)
                        {
                            txtPapsDBLocation.Text = "";
                            MessageBox.Show("Please Select a Paps Ms-Access 2003 Database ", "PhoenixSQL");
                        }
                        else
                        {
                            cMigrateP4wDB.Show();
                            this.Hide();
                        }
                    }
                    else
                    {
                        cMigrateP4wDB.Show();
                        this.Hide();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "PhoenixSQL");
            }
        }


        private void btnBrowse_Click(object sender, EventArgs e)
        {
        }

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Returns false after showing a message for the first rule broken. Index 1 of the trimmed
        /// path decides local versus network: "\\server\share\p4w.mdb" has '\' there, while
        /// "C:\p4w.mdb" has ':'. Exceptions are rethrown to btnNext_Click, which shows their
        /// message.
        /// </summary>
        private bool Validation()
        {
            try
            {
                if (txtP4wDBPath.Text.Trim() == null || txtP4wDBPath.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Select a location of P4w database.", "PhoenixSQL");
                    return false;
                }
                else if (MUtilityDBServerLocation.iDBServerLocation == 1)
                {
                    if (txtP4wDBPath.Text.Trim().Substring(1, 1) == "\\")
                    {
                        MessageBox.Show("Select a location of P4w database from local machine.", "PhoenixSQL");
                        return false;
                    }
                    else if (txtPapsDBLocation.Text.Trim() != string.Empty)
                    {
                        if (txtPapsDBLocation.Text.Trim().Substring(1, 1) == "\\")
                        {
                            MessageBox.Show("Select a location of paps database from local machine.", "PhoenixSQL");
                            return false;
                        }
                    }
                }
                else if (MUtilityDBServerLocation.iDBServerLocation == 2)
                {
                    if (txtP4wDBPath.Text.Trim().Substring(1, 1) != "\\")
                    {
                        MessageBox.Show("Select a location of P4w database from remote/network path.", "PhoenixSQL");
                        return false;
                    }
                    else if (txtPapsDBLocation.Text.Trim() != string.Empty)
                    {
                        if (txtPapsDBLocation.Text.Trim().Substring(1, 1) != "\\")
                        {
                            MessageBox.Show("Select a location of paps database from remote/network path.", "PhoenixSQL");
                            return false;
                        }
                    }
                }

                // Any other iDBServerLocation value needs only a non-empty P4w path.
                return true;
            }
            catch (Exception) { throw; }
        }

        private void SelectP4wAccessDBFrm_Load(object sender, EventArgs e)
        {
            try
            {
                // Removes the last item of the window's system menu by position; on a standard
                // system menu that item is Close.
                IntPtr IMenu = GetSystemMenu(this.Handle, false);
                int cnt = GetMenuItemCount(IMenu);
                RemoveMenu(IMenu, cnt - 1, MF_BYPOSITION);

                // Restores earlier choices when the user returns to this step through Back from a
                // later form.
                txtP4wDBPath.Text = sMsAccessFileLcation;
                txtPapsDBLocation.Text = sMsAccessPapsDBFileLocation;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "PhoenixSQL");
            }
        }

        private void btnBrowse_Click_1(object sender, EventArgs e)
        {
            // The dialog result is ignored; the text box changes only through the FileOk handler.
            openFileDialog1.ShowDialog();
        }

        private void openFileDialog1_FileOk_1(object sender, CancelEventArgs e)
        {
            // FileOk fires only when the user confirms a file, so cancelling leaves the previous
            // path in place.
            txtP4wDBPath.Text = openFileDialog1.FileName.ToString();
        }

        private void btnBrowsePapsDB_Click(object sender, EventArgs e)
        {
            // btnBrowsePapsDB is created hidden, so this runs only if another step makes it
            // visible.
            openFileDialog2.ShowDialog();
        }

        private void openFileDialog2_FileOk(object sender, CancelEventArgs e)
        {
            // Sets the paps path the same way openFileDialog1_FileOk_1 sets the P4w path.
            txtPapsDBLocation.Text = openFileDialog2.FileName.ToString();
        }
    }
}
