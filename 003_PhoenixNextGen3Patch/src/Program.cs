using System;
using System.Windows.Forms;

namespace PhoenixNextGen3Patch
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or WinForms throws InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks on the message loop; the process exits when the welcome window closes.
            Application.Run(new Welcome());
        }
    }
}
