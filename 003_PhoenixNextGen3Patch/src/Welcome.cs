/*
 * Shows the setup's first page on a fixed, centered dialog: a banner image, a short description,
 * and Next and Cancel buttons. Next creates a PhoenixSQLInstallation page, shows it and hides this
 * form rather than closing it. Cancel ends the application, and Enter acts as Next.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PhoenixNextGen3Patch
{
    /// <summary>The setup's first page; Next opens the prerequisites page.</summary>
    public class Welcome : Form
    {
        private readonly Button btnNext = new Button();
        private readonly Button btnCancel = new Button();

        public Welcome()
        {
            Text = "PhoenixSQL - Welcome";
            ClientSize = new Size(500, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            PictureBox picBoxTop = new PictureBox { Image = Properties.Resources.PhoenixSQL_graphic_498x76, Location = new Point(1, 0), Size = new Size(498, 76) };
            Label lblWelcome = new Label
            {
                Text = "Welcome to the PhoenixSQL setup.\n\nIt checks the software PhoenixSQL needs, installs what is missing, and connects PhoenixSQL to a SQL Server.\n\nClick Next to continue.",
                Location = new Point(20, 90),
                Size = new Size(460, 110)
            };
            btnNext.Text = "Next";
            btnNext.Location = new Point(310, 220);
            btnNext.Click += btnNext_Click;
            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(400, 220);
            btnCancel.Click += btnCancel_Click;
            Controls.AddRange(new Control[] { picBoxTop, lblWelcome, btnNext, btnCancel });
            AcceptButton = btnNext;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // A new installation page is created on each click; this form is only hidden, because
            // if it is the application's main form, closing it would end the message loop and take
            // the new page with it.
            PhoenixSQLInstallation installation = new PhoenixSQLInstallation();
            installation.Show();
            this.Hide();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Exit closes every form, including pages that are still hidden.
            Application.Exit();
        }
    }
}
