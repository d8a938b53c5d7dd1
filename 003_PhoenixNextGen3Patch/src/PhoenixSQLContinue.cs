/*
 * Builds the fixed-size, centered last page, which tells the user the SQL Server login worked and
 * offers one Finish button that ends the application. Finish is also the accept button, so Enter
 * finishes as well. The form takes no input and keeps no state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PhoenixNextGen3Patch
{
    /// <summary>The page after the SQL Server is chosen and its login tested: it ends the setup.</summary>
    public class PhoenixSQLContinue : Form
    {
        public PhoenixSQLContinue()
        {
            Text = "PhoenixSQL - Continue";
            ClientSize = new Size(500, 220);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Label lblDone = new Label
            {
                Text = "The SQL Server login succeeded. The prerequisites are in place and PhoenixSQL can use this SQL Server.",
                Location = new Point(20, 30),
                Size = new Size(460, 80)
            };
            Button btnFinish = new Button { Text = "Finish", Location = new Point(400, 180) };
            // Application.Exit closes every open form, including any earlier pages that were only
            // hidden.
            btnFinish.Click += delegate { Application.Exit(); };
            Controls.AddRange(new Control[] { lblDone, btnFinish });
            AcceptButton = btnFinish;
        }
    }
}
