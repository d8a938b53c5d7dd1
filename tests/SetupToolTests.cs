/*
 * Drives the WinForms setup pages by showing them and invoking their private click handlers
 * through reflection. Meanwhile a timer captures and closes each message box, so a handler never
 * blocks on one. The .NET Framework 3.5 registry key is written or removed to set what the pages
 * detect. Dispose removes the key and disposes open forms after each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using PhoenixNextGen3Patch;
using Xunit;

namespace PhoenixNextGen.Tests
{
    /// <summary>The setup tool's pages, driven through their own handlers (under Xvfb).</summary>
    public class SetupToolTests : IDisposable
    {
        const string Fx35Key = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5";
        /// <summary>
        /// Holds the text of each message box the timer closed, for the assertions.
        /// </summary>
        readonly List<string> messages = new List<string>();
        /// <summary>
        /// A WinForms timer ticks on the UI thread. A modal message box runs its own message loop,
        /// so ticks keep arriving while a handler waits on it.
        /// </summary>
        readonly Timer watcher = new Timer { Interval = 200 };

        public SetupToolTests()
        {
            // Message boxes are read and closed as they open.
            watcher.Tick += delegate
            {
                // Copies the list first, because closing a form changes OpenForms. Only modal
                // forms whose type name contains "MessageBox" are read and closed.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    messages.Add(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f) as string);
                    f.Close();
                }
            };
            watcher.Start();
        }

        /// <summary>
        /// Invokes a non-public instance handler with the form as sender and empty event args, as a
        /// click would.
        /// </summary>
        static void Call(object form, string handler) =>
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });

        static T Field<T>(object form, string name) => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        [Fact]
        public void WelcomeNextShowsThePrerequisiteStates()
        {
            // Install 1, SP 1 and a 3.5 version make the framework look installed with its service
            // pack.
            using (RegistryKey fx35 = Registry.LocalMachine.CreateSubKey(Fx35Key))
            {
                fx35.SetValue("Install", 1);
                fx35.SetValue("SP", 1);
                fx35.SetValue("Version", "3.5.30729.01");
            }
            Welcome welcome = new Welcome();
            welcome.Show();
            Call(welcome, "btnNext_Click");
            // Next is expected to open exactly one installation page.
            PhoenixSQLInstallation page = Application.OpenForms.OfType<PhoenixSQLInstallation>().Single();
            Assert.True(Field<bool>(page, "FrameWorkServicePack"));
            Assert.False(Field<bool>(page, "IsReportViewerInstallation"));
            Assert.Equal("Install", page.Controls.Find("btnInstall", true)[0].Text);
            Assert.Empty(messages);
        }

        [Fact]
        public void MissingFrameworkAsksToInstallIt()
        {
            // The false argument keeps the delete from throwing when the key is absent.
            Registry.LocalMachine.DeleteSubKeyTree(Fx35Key, false);
            new PhoenixSQLInstallation().Show();
            Assert.Contains(messages, m => m.Contains("Install Framework SP"));
        }

        [Fact]
        public void ServerPageTestsTheLoginAndGoesOn()
        {
            PhoenixSQLDBServer page = new PhoenixSQLDBServer();
            page.Show();
            // Mono has no SQL Server network scan (SqlDataSourceEnumerator): the list is filled as the scan would.
            messages.Clear();
            ComboBox servers = (ComboBox)page.Controls.Find("cmbBoxServerName", true)[0];
            servers.Items.Add("127.0.0.1,1433");
            // Index 0 holds the prompt text, so the real server is selected at index 1.
            servers.Items.Insert(0, "SELECT SERVER NAME");
            servers.SelectedIndex = 1;
            ((RadioButton)page.Controls.Find("rdbCustom", true)[0]).Checked = true;
            page.Controls.Find("txtBoxUserName", true)[0].Text = "sa";
            page.Controls.Find("txtBoxPassword", true)[0].Text = "wrong";
            // With the wrong password, Next shows a connection failure and opens no continue page;
            // with "sa" it opens exactly one.
            Call(page, "btnNext_Click");
            Assert.Contains(messages, m => m.Contains("Server Connection Failed"));
            Assert.Empty(Application.OpenForms.OfType<PhoenixSQLContinue>());

            page.Controls.Find("txtBoxPassword", true)[0].Text = "sa";
            Call(page, "btnNext_Click");
            Assert.Single(Application.OpenForms.OfType<PhoenixSQLContinue>());
        }

        public void Dispose()
        {
            watcher.Dispose();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            // Removing the key keeps it from carrying into the next test.
            Registry.LocalMachine.DeleteSubKeyTree(Fx35Key, false);
        }
    }
}
