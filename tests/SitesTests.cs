/*
 * Integration tests that drive Site and Com against a SQL database and check what each call
 * returns and what it leaves in the tables. xUnit builds a new SitesTests for each test, so the
 * constructor's cleanup SQL runs before every test. Each test therefore starts with no sites, fuel
 * providers, site requests or transactions, and with SystemType set to PHOENIXSQL. SiteRow and
 * ConnectInfo build the positional string arrays that InsertSiteDatas and InsertSiteConnectInfo
 * take. One test also reads the site through a WCF channel, so it needs a service answering at the
 * address given there.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.ServiceModel;
using PhoenixNextGen.PhoenixCore;
using PhoenixNextGen.PhoenixDAL;
using PSQLWCFService;
using Xunit;

namespace PhoenixNextGen.Tests
{
    /// <summary>Sites, their communication settings, fuel providers and site requests (Site, Com).</summary>
    public class SitesTests
    {
        /// <summary>
        /// Each test instance gets its own Site and Com, so no object state carries from one test
        /// to the next.
        /// </summary>
        readonly Site site = new Site();
        readonly Com com = new Com();

        public SitesTests()
        {
            // The SystemType reset matters because one test switches to PHOENIXSQLLITE, and
            // GetSiteDetails is expected to page differently under it; without the reset that
            // setting could reach later tests.
            Db.Exec("DELETE FROM Site; DELETE FROM FuelProviders; DELETE FROM SiteBackupRestoreRequests; DELETE FROM Transactions;" +
                    "UPDATE SystemSettings SET SystemType = 'PHOENIXSQL'");
        }

        static string[] SiteRow(string id, string name, string mode, string stamp)
        {
            // Every slot starts as an empty string so that unset positions carry "" rather than
            // null. The name goes in slot 1 and its upper-case form in slot 47, the timestamp in
            // slot 55 and the Insert or Update mode in slot 56.
            string[] a = new string[64];
            for (int i = 0; i < a.Length; i++) a[i] = "";
            a[0] = id; a[1] = name; a[4] = "Springfield"; a[9] = "9600"; a[17] = "127.0.0.1/7001"; a[24] = "TCPIP";
            a[25] = "1"; a[26] = "3"; a[28] = "false"; a[36] = "false"; a[39] = "Pat"; a[47] = name.ToUpper(); a[48] = "1";
            a[50] = "sysadmin"; a[53] = "true"; a[54] = "false"; a[55] = stamp; a[56] = mode; a[57] = "0"; a[60] = "1"; a[63] = "0";
            return a;
        }

        static string[] ConnectInfo(string id, string conn)
        {
            return new[] { id, "19200", "None", "8", "1", "10.0.0.9/7001", "7001", "", "555-2", "", "", "fsc", "pw1", "pw2", "5", "",
                "COM3", conn, "0", "sysadmin", "" };
        }

        [Fact]
        public void SiteWithConnectInfoIsListedEditedReadByTheServicesAndDeleted()
        {
            // Row 1 of the system type list must describe FSC, so this also checks the order of
            // that list.
            Assert.Equal("FSC", site.RetriveSystemTypesDescription().Tables[0].Rows[1]["Description"]);
            // A first insert returns a positive timestamp; inserting the same id again returns 0
            // and adds no site.
            long stamp = site.InsertSiteDatas(SiteRow("7", "Depot", "Insert", "0"));
            Assert.True(stamp > 0);
            Assert.Equal(0, site.InsertSiteDatas(SiteRow("7", "Depot", "Insert", "0")));
            // The using block disposes the reader before the next database call.
            using (SqlDataReader dup = com.CheckDupSiteId(new[] { new SqlParameter("@SiteId", "7") }))
                Assert.True(dup.Read());
            com.InsertSiteConnectInfo(ConnectInfo("7", "TCPIP"));

            int total;
            DataTable list = site.GetSiteDetails(0, 10, out total, "1", "siteid", "ASC").Tables[0];
            Assert.Equal(1, total);
            Assert.Equal("Depot", list.Rows[0]["name"]);
            Assert.Equal("10.0.0.9/7001", list.Rows[0]["ipaddress"]);

            // Updates are checked against the stored stamp: a stamp 5 ahead of it is refused with
            // 0, while the stored stamp itself is accepted and a larger stamp comes back.
            Assert.Equal(0, site.InsertSiteDatas(SiteRow("7", "Depot North", "Update", (stamp + 5).ToString())));
            Assert.True(site.InsertSiteDatas(SiteRow("7", "Depot North", "Update", stamp.ToString())) > stamp);
            // 3000000000 lies above Int32.MaxValue (2147483647). The update must return 3000000001
            // as a long, so the stamp grows by one and is not cut to 32 bits.
            Db.Exec("UPDATE Site SET TimeStamp = 3000000000 WHERE SiteId = 7");
            Assert.Equal(3000000001L, site.InsertSiteDatas(SiteRow("7", "Depot North", "Update", "3000000000")));
            com.InsertSiteConnectInfo(ConnectInfo("7", "TCPIP"));
            // GetSiteInformation returns three tables: the site row, its login details and its
            // connection method.
            DataSet info = site.GetSiteInformation("7");
            Assert.Equal("Depot North", info.Tables[0].Rows[0]["Name"]);
            Assert.Equal("fsc", info.Tables[1].Rows[0]["LoginName"]);
            Assert.Equal("3", info.Tables[2].Rows[0]["ConnectMethod"]);

            // What the WCF service and the service engine read of the site.
            IService1 service = new ChannelFactory<IService1>(new BasicHttpBinding(), "http://127.0.0.1:8081/PSQLWCFService/Service1.svc").CreateChannel();
            // The service's view must agree with the connect info saved above: port COM3 and
            // connect method 3.
            DataRow conn = service.GetConnectionInfo("7").Tables[0].Rows[0];
            Assert.Equal("COM3", conn["comport"]);
            Assert.Equal("3", conn["ConnectMethod"]);
            // SqlHelper.ExecuteDataset runs stp_GetSiteConnectInfo directly with the site id, and
            // UpdateCardAfterPoll comes back as a boolean true.
            DataRow engine = SqlHelper.ExecuteDataset(Db.ConnectionString, "stp_GetSiteConnectInfo", "7").Tables[0].Rows[0];
            Assert.Equal("10.0.0.9/7001", engine["IPAddress"]);
            Assert.Equal(true, engine["UpdateCardAfterPoll"]);

            // The delete returns 1 and also removes the site's connect info, since GetComDatas
            // then finds no row. A second delete of the same id returns 0.
            Assert.Equal(1, site.DeleteSite("7", "sysadmin"));
            Assert.Equal(0, site.CheckSites("7").Tables[0].Rows.Count);
            Assert.Equal(0, com.GetComDatas(new[] { new SqlParameter("@SiteId", "7") }).Tables[0].Rows.Count);
            Assert.Equal(0, site.DeleteSite("7", "sysadmin"));
        }

        [Fact]
        public void SiteListPagesSortsAndFollowsTheSystemType()
        {
            // The ids are inserted out of order, so the sort, not the insertion order, decides
            // which rows land on the page.
            foreach (string id in new[] { "3", "1", "2" })
                site.InsertSiteDatas(SiteRow(id, "Site " + id, "Insert", "0"));
            int total;
            // The page index starts at 0. With size 2 and siteid descending, the order is 3, 2, 1,
            // so page 1 holds only site 1 while total still counts 3.
            DataTable page = site.GetSiteDetails(1, 2, out total, "1", "siteid", "DESC").Tables[0];
            Assert.Equal(3, total);
            Assert.Equal(1, page.Rows.Count);
            Assert.Equal(1, page.Rows[0]["siteid"]);
            // Under PHOENIXSQLLITE the same page request is expected to return all three rows, so
            // no paging applies for that system type.
            Db.Exec("UPDATE SystemSettings SET SystemType = 'PHOENIXSQLLITE'");
            Assert.Equal(3, site.GetSiteDetails(1, 2, out total, "1", "name", "ASC").Tables[0].Rows.Count);
        }

        [Fact]
        public void GroupsAndAuditEntriesAreSavedFromTheSitePages()
        {
            // Groups with GroupID 1 or lower are kept, and the audit trail is emptied so the rows
            // read below come only from this test.
            Db.Exec("DELETE FROM SecurityGroups WHERE GroupID > 1; DELETE FROM AuditTrail");
            // The ninth argument is stored as SitePermission, as the Depot group's value of 7
            // shows.
            site.CreateNewGroup("Yard", 1, 1, 1, 0, 0, 0, "", "", "", "");
            site.CreateNewGroup("Depot", 2, 2, 2, 1, 1, 0, "", "7", "", "");
            site.CreateNewGroup("yard", 1, 1, 1, 0, 0, 0, "", "", "", "");
            Assert.Equal("7", Db.Query("SELECT SitePermission FROM SecurityGroups WHERE Name = 'Depot'").Rows[0][0]);
            // count(*) comes back as a long, hence 3L. The third call's name, yard, repeats Yard
            // apart from case.
            Assert.Equal(3L, Db.Query("SELECT count(*) FROM SecurityGroups").Rows[0][0]);

            // Each Entry element becomes one AuditTrail row in document order. The escaped &amp;
            // is stored as a plain ampersand, and an entry without a Description attribute is
            // still accepted.
            site.InsertAuditrailxmlData(new[] { new SqlParameter("@xData", "<AuditTrail><Entry UserName=\"sysadmin\" Module=\"Sites\" " +
                "Description=\"Sites 7 &amp; 8 exported\"/><Entry UserName=\"plee\" Module=\"Cards\"/></AuditTrail>") });
            // Rows of the Groups module are left out, so rows 0 and 1 are the two XML entries.
            DataTable trail = Db.Query("SELECT UserName, Module, Description FROM AuditTrail WHERE Module <> 'Groups' ORDER BY AuditId");
            Assert.Equal("Sites 7 & 8 exported", trail.Rows[0]["Description"]);
            Assert.Equal("Cards", trail.Rows[1]["Module"]);
        }

        [Fact]
        public void FuelProvidersAreAddedChangedAndListed()
        {
            // Empty strings fill all 21 slots. Slot 0 is the name, slot 18 the Insert or Update
            // mode, and slot 20 the provider id, which is 0 for a new provider.
            string[] p = new string[21];
            for (int i = 0; i < p.Length; i++) p[i] = "";
            p[0] = "Gulf Supply"; p[3] = "Tampa"; p[12] = "Diesel"; p[18] = "Insert"; p[19] = "sysadmin"; p[20] = "0";
            Assert.Equal(1, site.InsertFuelProviders(p));
            int total;
            DataTable list = site.GetFuelProvider(0, 10, out total, "name", "ASC").Tables[0];
            Assert.Equal(1, total);
            // The update reuses the array and changes only the name, mode and id, with the id
            // taken from the listed fprovid.
            p[0] = "Gulf Fuels"; p[18] = "Update"; p[20] = list.Rows[0]["fprovid"].ToString();
            Assert.Equal(1, site.InsertFuelProviders(p));
            Assert.Equal("Gulf Fuels", site.GetFuelProviderData(p[20]).Tables[0].Rows[0]["Name"]);
            // Setting the id back to 0 makes this a new provider; sorted by name descending,
            // Harbor Oil comes before Gulf Fuels.
            p[0] = "Harbor Oil"; p[18] = "Insert"; p[20] = "0";
            Assert.Equal(1, site.InsertFuelProviders(p));
            Assert.Equal("Harbor Oil", site.GetFuelProvider(0, 10, out total, "name", "DESC").Tables[0].Rows[0]["name"]);
        }

        [Fact]
        public void RequestsForASiteAreQueuedOnceAndExportsLandInTheFolder()
        {
            site.InsertSiteDatas(SiteRow("4", "Yard", "Insert", "0"));
            // Only the backup request is accepted: an R request returns 0 both before and after
            // the B call, and the B call returns 1.
            Assert.Equal(0, site.SaveSiteBackupRestoreRequest("4", "sysadmin", "R", "sysadmin", ""));
            Assert.Equal(1, site.SaveSiteBackupRestoreRequest("4", "sysadmin", "B", "sysadmin", ""));
            Assert.Equal(0, site.SaveSiteBackupRestoreRequest("4", "sysadmin", "R", "sysadmin", ""));
            int total;
            // Filtered by user, site 4 and type B, exactly one request is listed and its status is
            // Pending.
            DataTable requests = site.GetStatusOfSiteBackupRestore(0, 10, out total, "sysadmin", "", "", "4", "B").Tables[0];
            Assert.Equal(1, total);
            Assert.Equal("Pending", requests.Rows[0]["status"]);
            // Any result other than "0" counts as an accepted cancel request.
            Assert.NotEqual("0", com.SaveCancelThreadRequest("4", "sysadmin", "Backup"));
            // The lowercase fragment yar finds Yard under the Sites filter, so the match ignores
            // case and needs only part of the name.
            Assert.Equal("Yard", com.GetFilterData(0, 10, out total, "Sites", "name", "yar", "", "1").Tables[0].Rows[0]["name"]);

            // The Record value contains a comma, which the CSV export has to quote.
            Db.Exec("INSERT INTO Transactions (SiteId, SequenceNumber, Record, PollDate) VALUES (4, '0201', 'a,b', localtimestamp)");
            // CreateDirectory leaves an existing folder in place, so repeated runs write their
            // files into the same temp folder.
            string dir = Path.Combine(Path.GetTempPath(), "site-export");
            Directory.CreateDirectory(dir);
            site.ExportToCSV(dir, "Transactions");
            site.ExportToXml(dir, "Transactions");
            // The CSV file is named Transaction.csv while the XML file is Transactions.xml. Index
            // 1 of the CSV lines is the first data row after the header.
            Assert.Contains("0201", File.ReadAllLines(Path.Combine(dir, "Transaction.csv"))[1]);
            Assert.Contains(",\"a,b\",", File.ReadAllLines(Path.Combine(dir, "Transaction.csv"))[1]);
            // The tag case is not fixed, so the XML check ignores case.
            Assert.Contains("<SequenceNumber>0201</SequenceNumber>", File.ReadAllText(Path.Combine(dir, "Transactions.xml")), StringComparison.OrdinalIgnoreCase);
        }
    }
}
