/*
 * Exercises the administration operations against a live database: scheduled events, security
 * groups, price zones, general setup, logs and licence values. The constructor resets the tables
 * and seeds two sites, one user and a settings timestamp of 1. Those seeds are what the facts use:
 * site ids in event and zone lists, the user as a group member, and the timestamp for the setup
 * save. Saves follow a stamp protocol: a current stamp yields the next one, and a stale one yields
 * "0".
 */
using System;
using System.Data;
using PhoenixNextGen.CommonServices;
using PhoenixNextGen.PhoenixCore;
using Xunit;

namespace PhoenixNextGen.Tests
{
    /// <summary>Administration: scheduled events, groups, price zones, system setup, logs and licence activation (Admin).</summary>
    public class AdminTests
    {
        /// <summary>
        /// A fresh `Admin` for each fact, because xUnit makes a new class instance per test.
        /// </summary>
        readonly Admin admin = new Admin();

        public AdminTests()
        {
            // Group 1 is kept, so group counts below include it. `TimeStamp = 1` is the stamp the
            // setup save must present. Sites 51 and 52 are the ones listed in events and zones.
            Db.Exec("DELETE FROM Event_Master; DELETE FROM TGEvent_Master; DELETE FROM Users; DELETE FROM AddressBook; DELETE FROM SecurityGroups WHERE GroupID <> 1;" +
                    "DELETE FROM PriceZones; DELETE FROM Site; DELETE FROM ErrorLog; DELETE FROM AuditTrail; DELETE FROM MPGCalcStatus;" +
                    "UPDATE SystemSettings SET SystemType = 'PHOENIXSQL', TimeStamp = 1, PSQL_LT = NULL, PSQL_PNS = NULL;" +
                    "INSERT INTO Site (SiteId, Name) VALUES (51, 'North'), (52, 'South');" +
                    "INSERT INTO AddressBook (UserId, FirstName, LastName) VALUES ('6f1c1f8e-0d6e-4f43-9d0e-3a4c1f2b7a01', 'Pat', 'Lee');" +
                    "INSERT INTO Users (UserName, UserId, GroupID) VALUES ('plee', '6f1c1f8e-0d6e-4f43-9d0e-3a4c1f2b7a01', 1)");
        }

        /// <summary>
        /// Builds 33 fields. Slot 19 lists the seeded sites, and slot 22 is "1" only for an insert.
        /// Slots 23, 24 and 28 take the stamp, poll id and mode.
        /// </summary>
        internal static string[] Event(string name, string mode, string pollId, string stamp)
        {
            return new[] { name, "", "True", "2", "", "", "False", "1", "Daily", "03/01/2026 08:00", "", "True", "Polling", "", "", "",
                "", "", "03/02/2026 08:00", "51,52", "sysadmin", "FSC", mode == "Insert" ? "1" : "0", stamp, pollId, "False", "False",
                "False", mode, "", "ops@example.com", "False", "False" };
        }

        [Fact]
        public void ScheduledEventIsListedLoadedDisabledAndDeleted()
        {
            int pollId;
            // An insert returns "1" and sets `pollId` to the new event's id. A second insert with
            // the same name returns "0".
            Assert.Equal("1", admin.SaveScheduledEvents(Event("Nightly poll", "Insert", "0", "0"), out pollId));
            Assert.True(pollId > 0);
            int again;
            Assert.Equal("0", admin.SaveScheduledEvents(Event("Nightly poll", "Insert", "0", "0"), out again));
            // An update with stamp "1" returns "2". Repeating it with the now stale "1" returns
            // "0".
            Assert.Equal("2", admin.SaveScheduledEvents(Event("Nightly poll", "Update", pollId.ToString(), "1"), out again));
            Assert.Equal("0", admin.SaveScheduledEvents(Event("Nightly poll", "Update", pollId.ToString(), "1"), out again));

            int total;
            DataTable list = admin.LoadSchedulerEvents(0, 10, out total, "FSC", "1", "name", "ASC").Tables[0];
            Assert.Equal(1, total);
            Assert.Equal("Nightly poll", list.Rows[0]["name"]);
            // The site list comes back in the same comma-separated form it was saved in.
            DataRow loaded = admin.LoadExistingEventData(pollId, "FSC").Tables[0].Rows[0];
            Assert.Equal("51,52", loaded["SiteId"]);
            Assert.Equal("ops@example.com", Db.Query("SELECT EmailId FROM Event_master WHERE Poll_Id = " + pollId).Rows[0][0]);
            // `DataTable.Select("Selected")` keeps the rows whose boolean `Selected` column is
            // true. Both seeded sites are marked as chosen for this event.
            Assert.Equal(2, admin.LoadSchedulerConfiguration("FSC", "1", pollId, "SiteId", "ASC").Tables[0].Select("Selected").Length);

            // Takes no arguments, yet afterwards this event's `Enable` reads false.
            admin.DisableScheduledEvent();
            Assert.Equal(false, admin.LoadExistingEventData(pollId, "FSC").Tables[0].Rows[0]["Enable"]);
            // Returns 1 while the event exists and 0 after it is deleted.
            Assert.Equal(1, admin.CheckShhedulerEvents("FSC", pollId.ToString()));
            admin.DeleteScheduledEvent("FSC", pollId, "sysadmin");
            Assert.Equal(0, admin.CheckShhedulerEvents("FSC", pollId.ToString()));
        }

        [Fact]
        public void GroupWithMembersAndPriceZoneWithSitesAreCreatedListedAndDeleted()
        {
            // Returns the new group's id as a string. Creating the same name again returns "0".
            string group = admin.CreateNewGroup("Dispatch", 1, 1, 2, 0, 1, 0, "plee", "", "", "", "", "sysadmin", "0", "", "", "True", "Insert");
            Assert.NotEqual("0", group);
            Assert.Equal(true, Db.Query("SELECT IsPriceZone FROM SecurityGroups WHERE GroupID = " + group).Rows[0][0]);
            Assert.Equal("0", admin.CreateNewGroup("Dispatch", 1, 1, 2, 0, 1, 0, "", "", "", "", "", "sysadmin", "0", "", "", "", "Insert"));
            // Two groups: the new one plus the kept group 1.
            Assert.Equal(2, admin.GetGroupInfo("Name", "ASC", "1").Tables[0].Rows.Count);
            Assert.Equal("plee", admin.GetGroupMembers(group, "UserName", "ASC").Tables[0].Rows[0]["UserName"]);
            // `CheckGroup` returns 1 while the group has a member and 0 once its only member is
            // removed.
            Assert.Equal(1, admin.CheckGroup(group));
            admin.DeleteGroupMember("plee", "sysadmin");
            Assert.Equal(0, admin.CheckGroup(group));

            // Both sites in the list become zone members.
            string zone = admin.CreateNewPriceZone("Coast", "sysadmin", "51,52", "", "0");
            Assert.NotEqual("0", zone);
            Assert.Equal("Coast", admin.GetPriceGroupInfo("ZoneName", "ASC", "1").Tables[0].Rows[0]["ZoneName"]);
            Assert.Equal(2, admin.GetPriceZoneMembers(zone, "SiteId", "ASC").Tables[0].Rows.Count);
            // After the price update, `CheckPriceZone` reports 1 for the zone, and clearing its
            // changes returns "1".
            Assert.Equal(1, admin.UpdatePriceZone("1=1.459", true, zone));
            Assert.Equal(1, admin.CheckPriceZone(zone));
            Assert.Equal("1", admin.ClearPriceZoneChanges(zone));
            // Removing site 52 leaves one member.
            Assert.Equal("1", admin.DeleteZoneMember("52", zone, "sysadmin", "1"));
            Assert.Equal(1, admin.GetPriceZoneMembers(zone, "SiteId", "ASC").Tables[0].Rows.Count);

            admin.DeletePriceZone(zone, "sysadmin");
            Assert.Equal(0, admin.GetPriceGroupInfo("ZoneName", "ASC", "1").Tables[0].Rows.Count);
            admin.DeleteGroup(group, "sysadmin");
            // Only the kept group 1 remains.
            Assert.Equal(1, admin.GetGroupInfo("Name", "ASC", "1").Tables[0].Rows.Count);
        }

        [Fact]
        public void SetupSavesOnlyOverItsOwnTimeStampAndLookupListsAreSaved()
        {
            // Stamp "1" matches the seeded timestamp, so the save returns "2". The same stamp is
            // then stale, so the second save returns "0" and `AutoPin` stays true.
            Assert.Equal("2", admin.SaveGeneralSetup(true, false, true, false, "sysadmin", "1", false));
            Assert.Equal("0", admin.SaveGeneralSetup(false, false, false, false, "sysadmin", "1", false));
            Assert.Equal(true, admin.LoadSystemSetup().Tables[0].Rows[0]["AutoPin"]);
            // Descriptions and codes are parallel comma lists paired by position, so R2 gets the
            // second description. The call returns the count, 2.
            Assert.Equal(2, admin.SaveReasonability("Fuel,Oil", "R1,R2", "sysadmin"));
            Assert.Equal("Oil", Db.Query("SELECT Description FROM Reasonability WHERE ReasonCode = 'R2'").Rows[0][0]);
            Assert.Equal("", admin.GetVersionNumber());
        }

        [Fact]
        public void ErrorsAuditTrailAndMpgRunsAreLoggedAndCleared()
        {
            new Error().WriteErrorsToTable("Cards", "Save", "test", "trace", "sysadmin");
            int total;
            Assert.Equal("Cards", admin.GetDataSource(0, 10, out total, "errordate", "DESC").Tables[0].Rows[0]["modulename"]);
            // One row falls inside the cleared range and one after it, so one row is cleared.
            Db.Exec("INSERT INTO AuditTrail (EventDate, UserName, Module) VALUES ('2026-01-05', 'a', 'x'), ('2026-02-05', 'a', 'x')");
            Assert.Equal("1", admin.ClearAudiTrailEvents("01/01/2026", "01/31/2026"));
            // One MPG run leaves one status row, and deleting the status returns 1.
            Assert.Equal(1, admin.CalculateMPG(true, true, DateTime.Today, DateTime.Today));
            Assert.Equal(1, admin.GetMPGCalcStatus().Tables[0].Rows.Count);
            Assert.Equal(1, admin.DeleteMPGStatus());
        }

        [Fact]
        public void ActivationStoresTheEncryptedLicenceValues()
        {
            // The text is `key:value` pairs separated by semicolons. Edition 1 sets the static
            // `Admin.sedition`, and the site count is stored encrypted in `PSQL_PNS`.
            Assert.Equal(1, admin.SaveInfo_SQL("ProductEdition:1;Features:1,0;NumberOfSites:12", Guid.NewGuid(), "Acme"));
            Assert.Equal("Phoenix Premier", Admin.sedition);
            DataRow settings = Db.Query("SELECT PSQL_PNS, PSQL_LT, CompanyName FROM SystemSettings").Rows[0];
            SYVELOREncryptDecrypt.EncryptDecrypt crypt = new SYVELOREncryptDecrypt.EncryptDecrypt();
            Assert.Equal("12", crypt.Decrypt(settings["PSQL_PNS"].ToString()));
            Assert.Equal("Acme", settings["CompanyName"]);
            // The licence type comes back exactly as stored in `PSQL_LT`.
            Assert.Equal(settings["PSQL_LT"], admin.GetLicenseTye().Tables[0].Rows[0][0]);
            // The serial number is stored encrypted in `PSQL_PLS`, and the same helper decrypts
            // it.
            admin.UpdateSerialNo("SN-1");
            Assert.Equal("SN-1", crypt.Decrypt(Db.Query("SELECT PSQL_PLS FROM SystemSettings").Rows[0][0].ToString()));
        }
    }
}
