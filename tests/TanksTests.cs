/*
 * Integration tests for Tanks, Gauge and Pumps, plus one Site call, run against a SQL database. A
 * fresh instance per test reruns the constructor's SQL. That SQL clears sites, gauge inventory and
 * alarms, and several request tables, sets SystemType to PHOENIXSQL and adds sites 41 Depot and 42
 * Yard. Tank, pump and poll-request saves return 0 when repeated, and pump updates carry a
 * timestamp that must match the stored one.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PhoenixNextGen.PhoenixCore;
using Xunit;

namespace PhoenixNextGen.Tests
{
    /// <summary>Tanks, tank gauges, pumps and gauge data of sites (Tanks, Gauge, Pumps).</summary>
    public class TanksTests
    {
        readonly Tanks tanks = new Tanks();
        readonly Gauge gauge = new Gauge();
        readonly Pumps pumps = new Pumps();

        public TanksTests()
        {
            // Site 42 never gets a gauge, so it is the site expected in the no-gauge list.
            Db.Exec("DELETE FROM Site; DELETE FROM ATGInventory; DELETE FROM ATGAlarms; DELETE FROM ATGPollRequests; DELETE FROM PollRequest;" +
                    "DELETE FROM CardUpdateRequests; DELETE FROM SiteBackupRestoreRequests; DELETE FROM CardBackupRestoreRequests;" +
                    "UPDATE SystemSettings SET SystemType = 'PHOENIXSQL'; INSERT INTO Site (SiteId, Name) VALUES (41, 'Depot'), (42, 'Yard')");
        }

        /// <summary>
        /// The site is always 41. Slot 1 is the pump id and slot 2 hose 1, slot 12 the pump id
        /// being changed, slot 13 the timestamp and slot 14 the Insert or Update mode.
        /// </summary>
        static string[] Pump(string pump, string hose1, string mode, string stamp, string oldPump)
        {
            return new[] { "41", pump, hose1, "", "", "", "", "", "", "", "true", "sysadmin", oldPump, stamp, mode };
        }

        [Fact]
        public void TankGaugeAndPumpOfASiteAreListedEditedAndDeleted()
        {
            // A second identical tank insert returns 0 and adds no tank.
            Assert.Equal(1, tanks.InsertSiteTanks(new[] { "41", "1", "01", "", "", "", "0", "", "sysadmin" }));
            Assert.Equal(0, tanks.InsertSiteTanks(new[] { "41", "1", "01", "", "", "", "0", "", "sysadmin" }));
            Assert.Equal(1, tanks.GetSitetanks("41").Tables[0].Rows.Count);
            // The update comes back as a one-cell table holding a long. It is 2 for the accepted
            // change, and 0 for the next call, whose eighth argument is 2. Tank 2 then keeps
            // product 02 rather than 03.
            Assert.Equal(2L, tanks.UpdateSiteTanks("41", "2", "02", "", "", "", "0", "1", "sysadmin", "1").Tables[0].Rows[0][0]);
            Assert.Equal(0L, tanks.UpdateSiteTanks("41", "2", "03", "", "", "", "0", "2", "sysadmin", "1").Tables[0].Rows[0][0]);
            Assert.Equal("02", tanks.GetSiteTankDetails("2", "41").Tables[0].Rows[0]["ProdId"]);
            int listed;
            // Site.GetTankConfiguration lists tank 2 for site 41 after the change.
            Assert.Equal("2", new Site().GetTankConfiguration(0, 10, out listed, "tankid", "ASC", "41", "1").Tables[0].Rows[0]["tankid"]);

            // Once a gauge is saved for site 41, that site appears among gauge sites and site 42
            // among the others.
            gauge.InsertSiteGauge(new[] { "41", "2", "4", "", "false", "", "9600", "None", "8", "1", "", "", "true" });
            Assert.Equal(41, gauge.GetSitesForATG("1").Tables[0].Rows[0]["SiteId"]);
            Assert.Equal(42, gauge.GetSitesForNOATG("1").Tables[0].Rows[0]["SiteId"]);

            // Pump saves return the pump's timestamp. The first insert returns 1 and the duplicate
            // 0. Renaming pump 1 to 3 with stamp 1 returns 2, and sending stamp 1 again after it
            // moved to 2 returns 0.
            Assert.Equal(1, pumps.InsertSitePumps(Pump("1", "2", "Insert", "0", "")));
            Assert.Equal(0, pumps.InsertSitePumps(Pump("1", "2", "Insert", "0", "")));
            Assert.Equal(2, pumps.InsertSitePumps(Pump("3", "2", "Update", "1", "1")));
            Assert.Equal(0, pumps.InsertSitePumps(Pump("3", "2", "Update", "1", "3")));
            // A stored stamp above Int32.MaxValue must come back as 3000000001, so the returned
            // stamp is 64-bit.
            Db.Exec("UPDATE SitePumps SET TimeStamp = 3000000000 WHERE SiteId = 41 AND PumpId = '3'");
            Assert.Equal(3000000001L, pumps.InsertSitePumps(Pump("3", "2", "Update", "3000000000", "3")));
            int total;
            // Only pump 3 is listed for site 41 after the rename.
            Assert.Equal("3", pumps.GetSitePumps(0, 10, out total, "41", "pumpid", "ASC", "1").Tables[0].Rows[0]["pumpid"]);
            // GetHose reports product 02, the product saved for tank 2, for a pump whose hose 1 is
            // 2.
            Assert.Equal("02", pumps.GetHose("41").Tables[0].Rows[0]["ProdId"]);

            // Each delete returns 1, and the matching Check call then reports 0.
            Assert.Equal(1, pumps.DeleteSitePumps(new[] { new SqlParameter("@vSiteId", "41"), new SqlParameter("@vPumpId", "3"),
                new SqlParameter("@vUserName", "sysadmin") }));
            Assert.Equal(0, pumps.CheckPumps("3", "41"));
            Assert.Equal(1, tanks.DeleteSiteTanks("41", "sysadmin", "2"));
            Assert.Equal(0, tanks.CheckTanks("2", "41"));
        }

        [Fact]
        public void GaugePollRequestIsQueuedForTheEnginesGaugeJobs()
        {
            // The request id comes back as an object; a second request for the same site while the
            // first is still queued returns 0.
            object id = tanks.SaveATGPollRequest(new[] { new SqlParameter("@vSiteId", "41"), new SqlParameter("@vUserName", "sysadmin") });
            Assert.NotEqual(0, id);
            Assert.Equal(0, tanks.SaveATGPollRequest(new[] { new SqlParameter("@vSiteId", "41"), new SqlParameter("@vUserName", "sysadmin") }));
            // After the request, the service engine's update summary reports 1 in
            // iatgschedulerreq.
            Assert.Equal(1, Db.Query("SELECT * FROM stp_GetUpdatedRecordsForServiceEngine()").Rows[0]["iatgschedulerreq"]);
            Assert.Equal("Pending", tanks.GetATGPollStatus(new[] { new SqlParameter("@iRequestId", id) }));
        }

        [Fact]
        public void GaugeDataIsCheckedPagedAndDeleted()
        {
            // Two readings of tank 1 a day apart and one alarm give data for paging, type checks
            // and deletion.
            Db.Exec("INSERT INTO ATGInventory (SiteId, TankId, InventoryDate, Gross) VALUES (41, '1', '2026-03-01 08:15', 5000), (41, '1', '2026-03-02 08:15', 4200);" +
                    "INSERT INTO ATGAlarms (SiteId, TankId, AlarmTime, AlarmType) VALUES (41, '1', '2026-03-02 09:00', 'Low product')");
            // The same site, tank and time count as present for Inventory but not for Delivery, so
            // the check is made per data type.
            Assert.Equal(1, tanks.CheckATGDatas("41", "1", "2026-03-01 08:15", "Inventory"));
            Assert.Equal(0, tanks.CheckATGDatas("41", "1", "2026-03-01 08:15", "Delivery"));
            int total;
            // Page 1 of size 1 in ascending date order holds the later reading, 4200 gross, while
            // total still reports both rows.
            DataTable page = tanks.GetATGData(1, 1, out total, "41", 1, "ASC", "date").Tables[0];
            Assert.Equal(2, total);
            Assert.Equal(4200m, page.Rows[0]["gross"]);
            // The time is given with seconds, yet it still matches the 08:15 reading, leaving one
            // row.
            tanks.DeleteInventory("Inventory", "41", "1", "2026-03-02 08:15:00", "sysadmin");
            Assert.Equal(1, tanks.GetATGData(0, 10, out total, "41", 1, "ASC", "date").Tables[0].Rows.Count);
            Assert.Equal("Low product", tanks.GetAlarmData("DESC", "AlarmTime", "1", "41").Tables[0].Rows[0]["AlarmType"]);
        }
    }
}
