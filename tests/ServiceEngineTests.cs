using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PhoenixNextGen.PhoenixCore;
using Xunit;

namespace PhoenixNextGen.Tests
{
    /// <summary>
    /// The service engine run as its users run it (mono ServiceEngine.exe), against a site controller
    /// stand-in of its own on 127.0.0.1:7101.
    /// </summary>
    public class ServiceEngineTests : IDisposable
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        readonly Process device;
        Process engine;

        public ServiceEngineTests()
        {
            string data = Path.Combine(Path.GetTempPath(), "fsc-test-site.json");
            File.WriteAllText(data, "{ \"SiteName\": \"TESTSITE\", \"MainPassword\": \"main\", \"Transactions\": [" +
                "\"000201/10001/03012026/0815/1/1/12.500/45100/\", \"000202/10002/03022026/0942/2/2/30.250/88120/\" ] }");
            device = Start("dotnet", Path.Combine(Root, "stubs/FscDevice/bin/Release/net10.0/FscDevice.dll") + " " + data + " 7101", Root);
            Db.Exec("DELETE FROM Site; DELETE FROM Systemtypes; DELETE FROM SitePollLog; DELETE FROM Transactions; INSERT INTO Systemtypes VALUES (1, 'FSC');" +
                    "INSERT INTO Site (SiteId, ShortName, System, ClearTransAfterPoll) VALUES (21, 'Test', 1, true);" +
                    "INSERT INTO SiteConnectInfo (SiteId, DefaultConn, ipaddress, LoginName, PassWord1, PassWord2, Baud, Parity, Length, StopBits, Port, UserName) " +
                    "VALUES (21, 'TCPIP', '127.0.0.1/7101', '', '', 'main', '9600', 'None', '8', '1', 'COM1', 'sysadmin')");
        }

        static Process Start(string file, string arguments, string directory)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments) { WorkingDirectory = directory, UseShellExecute = false };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        void StartEngine()
        {
            string bin = Path.Combine(Root, "007_ServiceEngine/bin/Debug/net48");
            engine = Start("mono", Path.Combine(bin, "ServiceEngine.exe"), bin);
        }

        static bool WaitUntil(Func<bool> condition, int seconds = 30)
        {
            for (int i = 0; i < seconds * 4; i++)
            {
                if (condition()) return true;
                Thread.Sleep(250);
            }
            return false;
        }

        static object Scalar(string sql) => Db.Query(sql).Rows[0][0];

        [Fact]
        public void EngineMarksItselfRunningAndStoppedOnClose()
        {
            Db.Exec("UPDATE SystemSettings SET ServiceEngineStatus = false");
            StartEngine();
            Assert.True(WaitUntil(() => (bool)Scalar("SELECT ServiceEngineStatus FROM SystemSettings")));
            Process.Start("kill", "-INT " + engine.Id).WaitForExit();
            Assert.True(WaitUntil(() => !(bool)Scalar("SELECT ServiceEngineStatus FROM SystemSettings")));
        }

        [Fact]
        public void OnDemandPollStoresTheTransactionsAndClearsThem()
        {
            Assert.Equal(1, new PollTrans().OnDemandSaveManualPollRequestForSite("0", "Polling", "sysadmin", "21"));
            Assert.Equal(0, new PollTrans().OnDemandSaveManualPollRequestForSite("0", "Polling", "sysadmin", "21"));
            StartEngine();
            Assert.True(WaitUntil(() => Scalar("SELECT Status FROM PollRequest WHERE SiteId = 21").ToString() == "Done"));
            DataTable trans = Db.Query("SELECT SequenceNumber, TransDate FROM Transactions WHERE SiteId = 21 ORDER BY SequenceNumber");
            Assert.Equal(2, trans.Rows.Count);
            Assert.Equal(new DateTime(2026, 3, 2), trans.Rows[1]["TransDate"]);
            Assert.Equal("Polling process done successfully", Scalar("SELECT PollStatus FROM PollStatus WHERE SiteId = 21"));

            // Cleared on the device: a second poll finds nothing new.
            Assert.Equal(1, new PollTrans().OnDemandSaveManualPollRequestForSite("0", "Polling", "sysadmin", "21"));
            Assert.True(WaitUntil(() => Convert.ToInt32(Scalar("SELECT count(*) FROM PollRequest WHERE SiteId = 21 AND Status = 'Done'")) == 2));
            Assert.Equal(2L, Scalar("SELECT count(*) FROM Transactions WHERE SiteId = 21"));
        }

        public void Dispose()
        {
            if (engine != null && !engine.HasExited) engine.Kill();
            if (!device.HasExited) device.Kill();
            Db.Exec("DELETE FROM PollRequest");
        }
    }
}
