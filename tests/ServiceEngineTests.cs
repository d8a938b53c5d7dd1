/*
 * Runs the engine end to end as a separate mono process. Each test resets database tables and a
 * site data file, queues work through the library classes (PollTrans, Cards, Site, Admin, Tanks)
 * or schedules an event, and starts the engine. It then checks the database, the site data file,
 * the mail folder or a record file until the expected outcome appears. The constructor seeds site
 * 21 and starts the device process that serves its data file, and Dispose kills every process a
 * test started. The tests share fixed ports, temp files and tables, which works because xUnit
 * builds a new instance per test and runs a class's tests one after another.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
        /// <summary>
        /// Assumes the test binary sits four directories below the repository root. The engine,
        /// device and gauge builds and the gauge sample data are all found from here.
        /// </summary>
        static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        /// <summary>
        /// Set by the constructor for every test and replaced when a test restarts it, so Dispose
        /// uses it without a null check.
        /// </summary>
        Process device;
        /// <summary>
        /// The device reads and rewrites this file, so tests read its text to see what the engine
        /// sent to the site. Every constructor overwrites it.
        /// </summary>
        readonly string data = Path.Combine(Path.GetTempPath(), "fsc-test-site.json");
        /// <summary>
        /// Only some tests start these, and they stay null otherwise, so Dispose checks each for
        /// null.
        /// </summary>
        Process engine, gauge, device2;

        /// <summary>
        /// The file is written before the device starts so the device serves this content. The
        /// reset then removes earlier sites, logs, transactions, events and scheduler requests. It
        /// inserts site 21 with ClearTransAfterPoll true, reached over TCPIP on port 7101, the port
        /// the device was given, with PassWord2 holding the same value as the file's MainPassword.
        /// </summary>
        public ServiceEngineTests()
        {
            File.WriteAllText(data, "{ \"SiteName\": \"TESTSITE\", \"MainPassword\": \"main\", \"SystemRecords\": [ \"PUMPS 4/\" ], \"Transactions\": [" +
                "\"000201/10001/03012026/0815/1/1/12.500/45100/\", \"000202/10002/03022026/0942/2/2/30.250/88120/\" ], \"GaugePort\": 7301 }");
            device = StartDevice(data, 7101);
            Db.Exec("DELETE FROM Site; DELETE FROM SitePollLog; DELETE FROM Transactions;" +
                    "DELETE FROM Event_Master; DELETE FROM TGEvent_Master; DELETE FROM SchedulerRequests;" +
                    "UPDATE SystemSettings SET SystemType = 'PHOENIXSQL';" +
                    "INSERT INTO Site (SiteId, ShortName, System, ClearTransAfterPoll) VALUES (21, 'Test', 1, true);" +
                    "INSERT INTO SiteConnectInfo (SiteId, DefaultConn, ipaddress, LoginName, PassWord1, PassWord2, Baud, Parity, Length, StopBits, Port, UserName) " +
                    "VALUES (21, 'TCPIP', '127.0.0.1/7101', '', '', 'main', '9600', 'None', '8', '1', 'COM1', 'sysadmin')");
        }

        /// <summary>
        /// UseShellExecute false makes Process.Start return the child process itself, whose Id can
        /// be signalled and which can be killed. MONO_IOMAP=all makes mono tolerate path case and
        /// separator differences in the child.
        /// </summary>
        static Process Start(string file, string arguments, string directory)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments) { WorkingDirectory = directory, UseShellExecute = false };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        // The site-controller stand-in, serving the site in a data file on a port of this machine.
        static Process StartDevice(string file, int port) =>
            Start("dotnet", Path.Combine(Root, "stubs/FscDevice/bin/Release/net10.0/FscDevice.dll") + " " + file + " " + port, Root);

        /// <summary>
        /// Stores the process in engine so the shutdown test can signal it and Dispose can kill it.
        /// The engine's own bin folder is its working directory.
        /// </summary>
        void StartEngine()
        {
            string bin = Path.Combine(Root, "007_ServiceEngine/bin/Debug/net48");
            engine = Start("mono", Path.Combine(bin, "ServiceEngine.exe"), bin);
        }

        /// <summary>
        /// Checks up to seconds×4 times with 250 ms between checks, so the default 30 seconds
        /// allows 120 checks. Returns true at the first success and false after the last. An
        /// exception thrown by the condition is not caught, so it ends the wait and fails the test.
        /// </summary>
        static bool WaitUntil(Func<bool> condition, int seconds = 30)
        {
            for (int i = 0; i < seconds * 4; i++)
            {
                if (condition()) return true;
                Thread.Sleep(250);
            }
            return false;
        }

        /// <summary>
        /// Throws when the query returns no rows. An SQL NULL comes back as DBNull, whose ToString
        /// is empty.
        /// </summary>
        static object Scalar(string sql) => Db.Query(sql).Rows[0][0];

        /// <summary>
        /// Clears the flag first so the first wait can pass only once the engine itself has set it.
        /// </summary>
        [Fact]
        public void EngineMarksItselfRunningAndStoppedOnClose()
        {
            Db.Exec("UPDATE SystemSettings SET ServiceEngineStatus = false");
            StartEngine();
            Assert.True(WaitUntil(() => (bool)Scalar("SELECT ServiceEngineStatus FROM SystemSettings")));
            // kill -INT delivers SIGINT, as Ctrl+C would. Process.Kill sends SIGKILL, which ends
            // the process with no chance for shutdown code to run.
            Process.Start("kill", "-INT " + engine.Id).WaitForExit();
            Assert.True(WaitUntil(() => !(bool)Scalar("SELECT ServiceEngineStatus FROM SystemSettings")));
        }

        [Fact]
        public void OnDemandPollStoresTheTransactionsAndClearsThem()
        {
            // The second identical call returns 0 while the first request is still pending, so a
            // duplicate pending poll for the site is refused.
            Assert.Equal(1, new PollTrans().OnDemandSaveManualPollRequestForSite("0", "Polling", "sysadmin", "21"));
            Assert.Equal(0, new PollTrans().OnDemandSaveManualPollRequestForSite("0", "Polling", "sysadmin", "21"));
            StartEngine();
            Assert.True(WaitUntil(() => Scalar("SELECT Status FROM PollRequest WHERE SiteId = 21").ToString() == "Done"));
            DataTable trans = Db.Query("SELECT SequenceNumber, TransDate FROM Transactions WHERE SiteId = 21 ORDER BY SequenceNumber");
            Assert.Equal(2, trans.Rows.Count);
            // Rows are ordered by SequenceNumber, so Rows[1] is the 000202 record. TransDate is
            // compared with a value that has no time of day.
            Assert.Equal(new DateTime(2026, 3, 2), trans.Rows[1]["TransDate"]);
            // Over TCP/IP the request ends before the engine writes the site's status message.
            Assert.True(WaitUntil(() => Db.Query("SELECT * FROM PollStatus WHERE SiteId = 21").Rows.Count > 0));
            Assert.Equal("Polling process done successfully", Scalar("SELECT PollStatus FROM PollStatus WHERE SiteId = 21"));

            // Clearing follows the poll, hence the wait. The device rewrites the file, so the
            // 000202 record vanishing shows the site was told to clear.
            Assert.True(WaitUntil(() => !File.ReadAllText(data).Contains("000202/")));
        }

        [Fact]
        public void PollOfASiteThatKeepsItsTransactionsStoresEachOnce()
        {
            // This updates every Site row, but site 21 is the only one. Transactions stay on the
            // device after each poll, so the second poll sees the first two records again.
            Db.Exec("UPDATE Site SET ClearTransAfterPoll = false");
            Assert.Equal(1, new PollTrans().OnDemandSaveManualPollRequestForSite("0", "Polling", "sysadmin", "21"));
            StartEngine();
            Assert.True(WaitUntil(() => Status("PollRequest") == "Done"));
            // The device is stopped while its file is edited and started again on the same port,
            // so it serves the added record.
            device.Kill();
            device.WaitForExit();
            // Inserts the new record right after the closing quote of the 000202 string, giving a
            // Transactions array of three.
            File.WriteAllText(data, File.ReadAllText(data).Replace("88120/\"", "88120/\",\"000203/10001/03032026/1010/1/1/8.000/45300/\""));
            device = StartDevice(data, 7101);
            Assert.Equal(1, new PollTrans().OnDemandSaveManualPollRequestForSite("0", "Polling", "sysadmin", "21"));
            // Waits for both requests to be Done. count(*) comes back as a long, hence
            // Convert.ToInt32 here and 3L below. Three rows, not five, means the two records
            // already stored were not inserted again.
            Assert.True(WaitUntil(() => Convert.ToInt32(Scalar("SELECT count(*) FROM PollRequest WHERE Status = 'Done'")) == 2));
            Assert.Equal(3L, Scalar("SELECT count(*) FROM Transactions WHERE SiteId = 21"));
        }

        /// <summary>
        /// Reads the newest request by RequestId. Tests call it right after queuing, so it follows
        /// the request they just made, and WaitUntil reads it until it turns Done or Failed.
        /// </summary>
        static string Status(string table) => Scalar("SELECT Status FROM " + table + " ORDER BY RequestId DESC LIMIT 1").ToString();

        /// <summary>
        /// Clears card, account, card request and card backup tables and inserts account A1. Each
        /// number is then saved as a card named "Van &lt;number&gt;". With no numbers this only
        /// resets those tables.
        /// </summary>
        void SaveCards(params string[] numbers)
        {
            Db.Exec("DELETE FROM Cards; DELETE FROM Accounts; DELETE FROM CardUpdateRequests; DELETE FROM CardBackupRestoreRequests; DELETE FROM CardBackups;" +
                    "INSERT INTO Accounts (AcctNum, Name) VALUES ('A1', 'Acme')");
            foreach (string number in numbers)
                new Cards().SaveCardInfo(CardsTests.Card(number, "Van " + number, "A", "0"));
        }

        /// <summary>
        /// After the update the card line must be in the site file, and its UpdateFsc flag in
        /// CardSites must have been cleared.
        /// </summary>
        [Fact]
        public void CardChangesReachTheSiteAndTheCardsSaySo()
        {
            SaveCards("5001");
            Assert.Equal(1, new Cards().SaveSiteIdForCardUpdate("21", "sysadmin"));
            StartEngine();
            Assert.True(WaitUntil(() => Status("CardUpdateRequests") == "Done"));
            Assert.Contains("5001/00010001/A1/123127/", File.ReadAllText(data));
            Assert.Equal(false, Scalar("SELECT UpdateFsc FROM CardSites WHERE CardNumber = '5001'"));
        }

        [Fact]
        public void CardsAreResentIntoAnEmptyCardFile()
        {
            SaveCards("5002");
            // Clearing every UpdateFsc flag first shows that a resend sends cards even when none
            // is marked as pending.
            Db.Exec("UPDATE CardSites SET UpdateFsc = false");
            Assert.Equal(1, new Cards().SaveSiteIdForResendCard("21", "sysadmin"));
            StartEngine();
            Assert.True(WaitUntil(() => Status("CardUpdateRequests") == "Done"));
            Assert.Contains("5002/", File.ReadAllText(data));
        }

        [Fact]
        public void CardFileIsBackedUpAndRestored()
        {
            // With no cards in the database, the backup holds what the device already has. The
            // restore then has to send the record that is added to the stored XML.
            SaveCards();
            Assert.Equal(1, new Cards().SaveCardBackupRestoreRequest("21", "sysadmin", "B"));
            StartEngine();
            Assert.True(WaitUntil(() => Status("CardBackupRestoreRequests") == "Done"));
            Assert.Contains("<Record>TESTSITE/abcd/", Scalar("SELECT BackupXml FROM CardBackups WHERE SiteId = 21").ToString());
            string record = "7001/00000001/A1/123127/";
            // Appends a Record element (the record string followed by 91) just before the closing
            // tag of every stored backup.
            Db.Exec("UPDATE CardBackups SET BackupXml = replace(BackupXml, '</CardBackup>', '<Record>" + record + "91</Record></CardBackup>')");
            Assert.Equal(1, new Cards().OnDemandSaveCardBackupRestoreRequest("21", "sysadmin", "R"));
            Assert.True(WaitUntil(() => Status("CardBackupRestoreRequests") == "Done"));
            Assert.Contains(record, File.ReadAllText(data));
        }

        [Fact]
        public void SystemIsBackedUpRestoredAndItsLogMailed()
        {
            // Links the user sysadmin to an address-book email, so the log request has a recipient
            // to mail.
            Db.Exec("DELETE FROM SiteBackups; DELETE FROM SiteBackupRestoreRequests; DELETE FROM Users; DELETE FROM AddressBook;" +
                    "INSERT INTO AddressBook (UserId, Email) VALUES ('6f1c1f8e-0d6e-4f43-9d0e-3a4c1f2b7a09', 'ops@mail.localhost');" +
                    "INSERT INTO Users (UserName, UserId) VALUES ('sysadmin', '6f1c1f8e-0d6e-4f43-9d0e-3a4c1f2b7a09')");
            Site site = new Site();
            Assert.Equal(1, site.SaveSiteBackupRestoreRequest("21", "sysadmin", "B", "sysadmin", ""));
            StartEngine();
            Assert.True(WaitUntil(() => Status("SiteBackupRestoreRequests") == "Done"));
            Assert.Contains("<Record>PUMPS 4/", Scalar("SELECT BackupXml FROM SiteBackups").ToString());
            // Only changes anything if the backup holds that exact text. The final Contains checks
            // that the restore wrote the changed record to the site.
            Db.Exec("UPDATE SiteBackups SET BackupXml = replace(BackupXml, 'PUMPS 4/36', 'PUMPS 6/38')");
            Assert.Equal(1, site.SaveSiteBackupRestoreRequest("21", "sysadmin", "R", "sysadmin", ""));
            Assert.True(WaitUntil(() => Status("SiteBackupRestoreRequests") == "Done"));
            Assert.Contains("PUMPS 6/", File.ReadAllText(data));

            // The mail folder may already hold messages from earlier runs, so the count taken here
            // is the baseline. The last wait passes on any new file.
            string[] before = Directory.Exists("/tmp/mail/new") ? Directory.GetFiles("/tmp/mail/new") : new string[0];
            // The log request ("L") takes today's date as MM/dd/yyyy in its last argument.
            Assert.Equal(1, site.SaveSiteBackupRestoreRequest("21", "sysadmin", "L", "sysadmin", DateTime.Today.ToString("MM/dd/yyyy")));
            Assert.True(WaitUntil(() => Status("SiteBackupRestoreRequests") == "Done"));
            Assert.True(WaitUntil(() => Directory.GetFiles("/tmp/mail/new").Length > before.Length));
        }

        [Fact]
        public void TerminalCommandsReachTheSiteAndItsRepliesComeBack()
        {
            Db.Exec("DELETE FROM TerminalCommands; DELETE FROM TerminalOutput");
            PollTrans poll = new PollTrans();
            // An entry with an empty command is queued first, then one carrying SHOW VERSION
            // ending in CR LF. Both go to site 21 over TCPIP.
            poll.InsertTerminalCmd(new[] { "21", "", "TCPIP", "sysadmin" });
            poll.InsertTerminalInputCmd(new[] { "21", "SHOW VERSION\r\n", "TCPIP", "sysadmin" });
            StartEngine();
            // Filters the first table GetOutput returns with DataTable.Select and a LIKE pattern,
            // retried until the site's reply appears.
            Assert.True(WaitUntil(() => new Site().GetOutput("21").Tables[0].Select("Output LIKE '%FSC 1.0%'").Length > 0));
        }

        [Fact]
        public void CancelRequestIsLoggedToItsFile()
        {
            Db.Exec("DELETE FROM CancelRequests");
            // This returns a string, and any value but "0" counts as saved.
            Assert.NotEqual("0", new Com().SaveCancelThreadRequest("21", "sysadmin", "Polling"));
            string day = DateTime.Now.ToString("yyyyMMdd");
            // The folder and the file name both carry today's date as yyyyMMdd. The folder sits
            // under bin/Debug, one level above the engine's working directory.
            string file = Path.Combine(Root, "007_ServiceEngine/bin/Debug/CancelLogs", day, "sysadmin21Polling_" + day + ".txt");
            // A file left by an earlier run today would satisfy the wait at once, so it is deleted
            // before the engine starts.
            if (File.Exists(file)) File.Delete(file);
            StartEngine();
            Assert.True(WaitUntil(() => File.Exists(file) && File.ReadAllText(file).Contains("Cancelling")));
        }

        [Fact]
        public void RefusedConnectionEndsTheRequestAndTheNextIsTaken()
        {
            Db.Exec("DELETE FROM CardUpdateRequests");
            // Site 24's address points at port 7199, where nothing started by these tests listens,
            // so its connection is refused.
            AddUnreachableSite();
            Assert.Equal(1, new Cards().SaveSiteIdForCardUpdate("24", "sysadmin"));
            StartEngine();
            Assert.True(WaitUntil(() => Status("CardUpdateRequests") == "Failed"));
            // Returning 1 shows a new request for the same site is accepted once the first has
            // failed.
            Assert.Equal(1, new Cards().SaveSiteIdForCardUpdate("24", "sysadmin"));
        }

        // A second site, on a site controller of its own on 127.0.0.1:7102.
        string AddSecondSite()
        {
            // Copies site 21's file, so site 22 starts with the same content on its own device.
            // The path is returned so tests can check what reached that site.
            string data2 = Path.Combine(Path.GetTempPath(), "fsc-test-site2.json");
            File.WriteAllText(data2, File.ReadAllText(data));
            device2 = StartDevice(data2, 7102);
            // ClearTransAfterPoll is not set here, unlike site 21's insert.
            Db.Exec("INSERT INTO Site (SiteId, ShortName, System) VALUES (22, 'Second', 1);" +
                    "INSERT INTO SiteConnectInfo (SiteId, DefaultConn, ipaddress, LoginName, PassWord1, PassWord2, Baud, Parity, Length, StopBits, Port, UserName) " +
                    "VALUES (22, 'TCPIP', '127.0.0.1/7102', '', '', 'main', '9600', 'None', '8', '1', 'COM1', 'sysadmin')");
            return data2;
        }

        [Fact]
        public void NewAccountReachesEverySiteOfItsCards()
        {
            string data2 = AddSecondSite();
            SaveCards();
            // Deletes account A1 that SaveCards inserted, so V62B is the only account.
            Db.Exec("DELETE FROM Accounts");
            new Accounts().InsertAcctInformation(AccountsTests.Account("V62B", "Fleet", "Insert", "0"));
            // Replaces element 6 of the card array with V62B and keeps the others, tying the card
            // to the new account.
            new Cards().SaveCardInfo(CardsTests.Card("620001", "Van", "A", "0").Select((v, i) => i == 6 ? "V62B" : v).ToArray());
            StartEngine();
            // Each site's update is waited on before the next is queued, because Status reads only
            // the newest request.
            foreach (string site in new[] { "21", "22" })
            {
                Assert.Equal(1, new Cards().SaveSiteIdForCardUpdate(site, "sysadmin"));
                Assert.True(WaitUntil(() => Status("CardUpdateRequests") == "Done"));
            }
            foreach (string file in new[] { data, data2 })
            {
                Assert.Contains("620001/", File.ReadAllText(file));
                // The leading quote makes sure V62B starts a JSON string, as a record of its own
                // would, rather than appearing inside another value.
                Assert.Contains("\"V62B/", File.ReadAllText(file));
            }
            // The account's UpdateFsc flag is read after both sites have been updated.
            Assert.Equal(false, Scalar("SELECT UpdateFsc FROM Accounts WHERE AcctNum = 'V62B'"));
        }

        [Fact]
        public void EightScheduledJobsDueAtOnceEachLogOnce()
        {
            // Four events, each for sites 21 and 22, make eight jobs due together. This test does
            // not use ScheduleEvent, so the events keep the defaults AdminTests.Event gives.
            AddSecondSite();
            Db.Exec("DELETE FROM SchedulerLog");
            int[] polls = new int[4];
            for (int i = 0; i < polls.Length; i++)
            {
                string[] e = AdminTests.Event("Poll " + i, "Insert", "0", "0");
                // Element 19 holds the comma-separated site list.
                e[19] = "21,22";
                new Admin().SaveScheduledEvents(e, out polls[i]);
            }
            StartEngine();
            // Allows 240 seconds because eight site jobs run against two devices.
            Assert.True(WaitUntil(() => Convert.ToInt32(Scalar("SELECT count(*) FROM Event_Master WHERE LastResult <> ''")) == 4, 240));
            Assert.Equal(8L, Scalar("SELECT count(*) FROM SchedulerLog"));
            // Eight distinct (PollId, SiteId) pairs among eight rows means each job logged exactly
            // once. The engine still running means the load did not end it.
            Assert.Equal(8L, Scalar("SELECT count(DISTINCT (PollId, SiteId)) FROM SchedulerLog"));
            Assert.False(engine.HasExited);
        }

        static int ScheduleEvent(string name, string sites, string type = "FSC")
        {
            // Deletes all events and scheduler data, so the new event is the only one unless the
            // test saves another afterwards.
            Db.Exec("DELETE FROM Event_Master; DELETE FROM TGEvent_Master; DELETE FROM SchedulerRequests; DELETE FROM SchedulerLog");
            string[] e = AdminTests.Event(name, "Insert", "0", "0");
            e[19] = sites;
            // Element 21 holds the event type: FSC by default, or ATG for gauge polls. Element 30
            // holds the mail address that results are sent to.
            e[21] = type;
            e[30] = "ops@mail.localhost";
            int pollId;
            new Admin().SaveScheduledEvents(e, out pollId);
            return pollId;
        }

        [Fact]
        public void ScheduledPollRunsWhenDueAndItsResultIsLogged()
        {
            int pollId = ScheduleEvent("Nightly poll", "21");
            StartEngine();
            // Allows up to 120 seconds for the event to fall due and run. IsSuccess is a boolean
            // column used directly as the condition.
            Assert.True(WaitUntil(() => Db.Query("SELECT * FROM SchedulerLog WHERE SiteId = 21 AND IsSuccess").Rows.Count > 0, 120));
            Assert.Equal(2L, Scalar("SELECT count(*) FROM Transactions WHERE SiteId = 21"));
            Assert.True(WaitUntil(() => Scalar("SELECT LastResult FROM Event_Master WHERE Poll_Id = " + pollId).ToString() == "Success"));
        }

        // Site 24, whose controller's address refuses connections.
        static void AddUnreachableSite()
        {
            // Unlike the other site inserts, this one gives no UserName.
            Db.Exec("INSERT INTO Site (SiteId, ShortName, System) VALUES (24, 'Down', 1);" +
                    "INSERT INTO SiteConnectInfo (SiteId, DefaultConn, ipaddress, LoginName, PassWord1, PassWord2, Baud, Parity, Length, StopBits, Port) " +
                    "VALUES (24, 'TCPIP', '127.0.0.1/7199', '', '', 'main', '9600', 'None', '8', '1', 'COM1')");
        }

        [Fact]
        public void FailedScheduledJobIsMailed()
        {
            AddUnreachableSite();
            int pollId = ScheduleEvent("Down poll", "24");
            // Counts the mail files present before the engine starts, so only mail sent for this
            // failure raises the count.
            int before = Directory.Exists("/tmp/mail/new") ? Directory.GetFiles("/tmp/mail/new").Length : 0;
            StartEngine();
            Assert.True(WaitUntil(() => Db.Query("SELECT * FROM SchedulerLog WHERE SiteId = 24 AND NOT IsSuccess").Rows.Count > 0, 120));
            Assert.True(WaitUntil(() => Directory.GetFiles("/tmp/mail/new").Length > before));
        }

        [Fact]
        public void ScheduledExportsLandInTheExportFolderInEachType()
        {
            string folder = "/tmp/ServiceEngine/Export";
            // Deleted up front so every file found later comes from this run.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            // The constructor cleared Transactions, so this row is the only one present, and each
            // export must contain its sequence number.
            Db.Exec("INSERT INTO Transactions (SiteId, SequenceNumber, TransDate, Record, PollDate) VALUES (21, '000301', '2026-03-01', '000301/10001/03012026/', localtimestamp)");
            // The second event is saved after ScheduleEvent's deletions, so both events exist and
            // fall due together.
            int pollId = ScheduleEvent("Exports", "21"), pollId2;
            string[] second = AdminTests.Event("More exports", "Insert", "0", "0");
            second[19] = "21";
            new Admin().SaveScheduledEvents(second, out pollId2);
            string reports = "";
            // For Xml the entry is "Xml;All;All;0;0;0;1;;;1;False;sysadmin;DailyXml;False;&". Its
            // 13th field, DailyXml, is the prefix the exported file's name is checked against.
            foreach (string type in new[] { "Xml", "Excel", "CSVFile", "txt", "sdf" })
                reports += type + ";All;All;0;0;0;1;;;1;False;sysadmin;Daily" + type + ";False;&";
            Db.Exec("UPDATE Event_Master SET Type = 'PrintReport', ReportParameters = '" + reports + "' WHERE Poll_Id = " + pollId);
            Db.Exec("UPDATE Event_Master SET Type = 'PrintReport', ReportParameters = 'Xml;All;All;0;0;0;1;;;1;False;sysadmin;MoreXml;False;&' WHERE Poll_Id = " + pollId2);
            StartEngine();
            // Passes once each of the two events has logged at least once.
            Assert.True(WaitUntil(() => Db.Query("SELECT DISTINCT PollId FROM SchedulerLog WHERE PollId IN (" + pollId + ", " + pollId2 + ")").Rows.Count == 2, 120));
            foreach (string type in new[] { "Xml", "Excel", "CSVFile", "txt", "sdf" })
                Assert.Contains(Directory.GetFiles(folder, "*", SearchOption.AllDirectories), f => Path.GetFileName(f).StartsWith("Daily" + type)
                    && File.ReadAllText(f).Contains("000301"));
        }

        [Fact]
        public void ScheduledRepriceSendsTheZonesChangedPricesAndRecordsThePriceState()
        {
            // Only the two zones created here exist afterwards.
            Db.Exec("DELETE FROM PriceZones");
            string data2 = AddSecondSite();
            Admin admin = new Admin();
            string zone = admin.CreateNewPriceZone("Coast", "sysadmin", "21", "", "0");
            // From "1459T,1399F,1529T" the site is expected to receive positions 1 and 3, the ones
            // ending in T. Inland's "1389T" gives position 1.
            admin.UpdatePriceZone("1459T,1399F,1529T", false, zone);
            string zone2 = admin.CreateNewPriceZone("Inland", "sysadmin", "22", "", "0");
            admin.UpdatePriceZone("1389T", false, zone2);
            int pollId = ScheduleEvent("Reprice", "21,22");
            // Options names SendPrices and then both zone ids, separated by a comma.
            Db.Exec("UPDATE Event_Master SET Type = 'Reprice', Options = 'SendPrices;" + zone + "," + zone2 + "' WHERE Poll_Id = " + pollId);
            StartEngine();
            Assert.True(WaitUntil(() => Db.Query("SELECT * FROM SchedulerLog WHERE PollId = " + pollId + " AND IsSuccess").Rows.Count == 2, 120));
            Assert.Contains("\"Prices\":{\"1\":\"1459\",\"3\":\"1529\"}", File.ReadAllText(data));
            Assert.Contains("\"Prices\":{\"1\":\"1389\"}", File.ReadAllText(data2));
            // The newest SitePollLog row that has a Reprice value should read Pass.
            Assert.True(WaitUntil(() => Scalar("SELECT Reprice FROM SitePollLog WHERE Reprice IS NOT NULL ORDER BY LogId DESC LIMIT 1").ToString() == "Pass"));
        }

        [Fact]
        public void ScheduledReportIsMailedAndPrintedThroughTheReportService()
        {
            string record = "/tmp/print-requests.txt";
            // The record file gets one JSON array per report call and persists across runs. Only
            // lines added after this count are checked.
            int before = File.Exists(record) ? File.ReadAllLines(record).Length : 0;
            Db.Exec("INSERT INTO Transactions (SiteId, SequenceNumber, TransDate, Record, PollDate) VALUES (21, '000301', '2026-03-01', '000301/10001/03012026/', localtimestamp)");
            int pollId = ScheduleEvent("Report", "21");
            // Options asks for the MPG calculation as well as the report. The parameter string's
            // sixteenth and seventeenth fields are True.
            Db.Exec("UPDATE Event_Master SET Type = 'PrintReport', Options = 'CalculateMPG', ReportParameters = " +
                    "'SiteActivity.rpt;All;All;0;0;0;1;;;;R;sysadmin;Site Activity;False;0;True;True;&' WHERE Poll_Id = " + pollId);
            StartEngine();
            Assert.True(WaitUntil(() => Db.Query("SELECT * FROM SchedulerLog WHERE PollId = " + pollId + " AND IsSuccess").Rows.Count > 0, 120));
            string[] requests = File.ReadAllLines(record).Skip(before).ToArray();
            // One call exports a PDF and mails it to the event's address, whose domain follows it.
            // The other prints.
            Assert.Equal(2, requests.Length);
            Assert.StartsWith("[\"SiteActivity.rpt~Site Activity\"", requests[0]);
            Assert.Contains("\"1~ExportPDF~", requests[0]);
            Assert.Contains("~ops@mail.localhost~mail.localhost\"", requests[0]);
            Assert.Contains("\"1~PRINT\"", requests[1]);
            // The one transaction inserted above is the count the latest MPG calculation is
            // expected to record.
            Assert.Equal(1, Scalar("SELECT Transactions FROM MPGCalcStatus ORDER BY CalcId DESC LIMIT 1"));
        }

        // A tank gauge of its own on 127.0.0.1:7301: two tanks (1 and secondTank), a delivery, an active and a past alarm.
        void StartGauge(int gaugeType, string connectMethod, int secondTank = 2)
        {
            // Copies the sample tanks file with the gauge type and the second tank's Id replaced.
            // Each replace needs that exact text in the sample, or that value stays unchanged.
            string tanks = Path.Combine(Path.GetTempPath(), "atg-test-tanks.json");
            File.WriteAllText(tanks, File.ReadAllText(Path.Combine(Root, "stubs/AtgDevice/tanks.json")).Replace("\"GaugeType\": 2", "\"GaugeType\": " + gaugeType)
                .Replace("\"Id\": 2,", "\"Id\": " + secondTank + ","));
            // Port 7301 matches GaugePort in site 21's data file and the address in the SiteGauge
            // row.
            gauge = Start("dotnet", Path.Combine(Root, "stubs/AtgDevice/bin/Release/net10.0/AtgDevice.dll") + " " + tanks + " 7301", Root);
            // Gauge type and connect method are stored as text, which is how the tests select a
            // protocol and route.
            Db.Exec("DELETE FROM ATGInventory; DELETE FROM ATGDeliveries; DELETE FROM ATGAlarms; DELETE FROM SiteGauge;" +
                    "INSERT INTO SiteGauge (SiteId, GaugeType, ConnectMethod, IpAddress, Password) VALUES (21, '" + gaugeType + "', '" + connectMethod + "', '127.0.0.1/7301', '')");
        }

        [Fact]
        public void ScheduledGaugePollOverTcpStoresInventoryDeliveriesAndAlarms()
        {
            // Connect method 4 with gauge type 2, polled directly over TCP.
            StartGauge(2, "4");
            int pollId = ScheduleEvent("Tanks", "21", "ATG");
            StartEngine();
            Assert.True(WaitUntil(() => Db.Query("SELECT * FROM SchedulerLog WHERE PollId = " + pollId + " AND IsSuccess").Rows.Count > 0, 120));
            Assert.Equal(2L, Scalar("SELECT count(*) FROM ATGInventory WHERE SiteId = 21"));
            Assert.Equal(48.25m, Scalar("SELECT ProductHeight FROM ATGInventory WHERE SiteId = 21 AND TankId = '1'"));
            Assert.Equal(1L, Scalar("SELECT count(*) FROM ATGDeliveries WHERE SiteId = 21"));
            // The active alarm is told apart from the past one by its time.
            Assert.Equal("05", Scalar("SELECT AlarmType FROM ATGAlarms WHERE SiteId = 21 AND TankId = '02' AND AlarmTime > '2026-06-01'"));
            Assert.Equal(new DateTime(2026, 2, 28, 17, 30, 0), Scalar("SELECT AlarmTime FROM ATGAlarms WHERE SiteId = 21 AND AlarmType = 'HIWT'"));
            Assert.True(WaitUntil(() => Scalar("SELECT LastResult FROM TGEvent_Master WHERE Poll_Id = " + pollId).ToString() == "Success"));
        }

        [Fact]
        public void ScheduledGaugePollThroughTheSiteControllerReadsTheTls250Layout()
        {
            // Connect method 3 with gauge type 1 goes through the site controller, so the wait is
            // allowed 180 seconds.
            StartGauge(1, "3");
            int pollId = ScheduleEvent("Tanks", "21", "ATG");
            StartEngine();
            Assert.True(WaitUntil(() => Db.Query("SELECT * FROM SchedulerLog WHERE PollId = " + pollId + " AND IsSuccess").Rows.Count > 0, 180));
            Assert.Equal(2L, Scalar("SELECT count(*) FROM ATGInventory WHERE SiteId = 21"));
            Assert.Equal(5210.5m, Scalar("SELECT Gross FROM ATGInventory WHERE SiteId = 21 AND TankId = '1'"));
            Assert.Equal(1L, Scalar("SELECT count(*) FROM ATGDeliveries WHERE SiteId = 21"));
            Assert.Equal("05", Scalar("SELECT AlarmType FROM ATGAlarms WHERE SiteId = 21 AND TankId = '02' AND AlarmTime = '2026-03-01 10:15'"));
        }

        [Fact]
        public void ScheduledSitePollThenPollsItsPVGauge()
        {
            // Gauge type 5 with the second tank given Id 3, so the assertions read tanks 1 and 3.
            StartGauge(5, "4", 3);
            int pollId = ScheduleEvent("Poll and tanks", "21");
            // PollTank makes the scheduled site poll go on to poll the gauge. The assertions cover
            // both the transactions and the gauge data.
            Db.Exec("UPDATE Event_Master SET PollTank = true WHERE Poll_Id = " + pollId);
            StartEngine();
            Assert.True(WaitUntil(() => Db.Query("SELECT * FROM SchedulerLog WHERE PollId = " + pollId + " AND IsSuccess").Rows.Count > 0, 120));
            Assert.Equal(2L, Scalar("SELECT count(*) FROM Transactions WHERE SiteId = 21"));
            Assert.Equal(5180.25m, Scalar("SELECT Net FROM ATGInventory WHERE SiteId = 21 AND TankId = '1'"));
            Assert.Equal(2L, Scalar("SELECT count(*) FROM ATGInventory WHERE SiteId = 21"));
            Assert.Equal(3001.75m, Scalar("SELECT Net FROM ATGInventory WHERE SiteId = 21 AND TankId = '3'"));
            Assert.Equal(new DateTime(2026, 3, 1, 8, 45, 0), Scalar("SELECT EndDate FROM ATGDeliveries WHERE SiteId = 21 AND TankId = '1'"));
            Assert.Equal("05", Scalar("SELECT AlarmType FROM ATGAlarms WHERE SiteId = 21 AND TankId = '02'"));
        }

        [Fact]
        public void OnDemandGaugePollStoresTheInventoryAndEnds()
        {
            StartGauge(2, "4");
            Db.Exec("DELETE FROM ATGPollRequests");
            Tanks tanks = new Tanks();
            // The returned request id is passed back as @iRequestId to read that request's status.
            object id = tanks.SaveATGPollRequest(new[] { new SqlParameter("@vSiteId", "21"), new SqlParameter("@vUserName", "sysadmin") });
            StartEngine();
            Assert.True(WaitUntil(() => tanks.GetATGPollStatus(new[] { new SqlParameter("@iRequestId", id) }).ToString() == "Done", 120));
            Assert.Equal(2L, Scalar("SELECT count(*) FROM ATGInventory WHERE SiteId = 21"));
        }

        public void Dispose()
        {
            // Kills every process still running so the next test can bind the same ports. Device
            // processes and the engine go down before the request tables are cleared.
            if (device2 != null && !device2.HasExited) device2.Kill();
            if (gauge != null && !gauge.HasExited) gauge.Kill();
            if (engine != null && !engine.HasExited) engine.Kill();
            if (!device.HasExited) device.Kill();
            // Clears only these request tables. The next constructor and the tests that need them
            // reset the rest, and the data file is left for the next constructor to overwrite.
            Db.Exec("DELETE FROM PollRequest; DELETE FROM TerminalCommands; DELETE FROM CardUpdateRequests");
        }
    }
}
