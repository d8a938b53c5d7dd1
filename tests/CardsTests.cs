/*
 * Exercises the card library against a live database. Each test starts from tables the constructor
 * empties and reseeds with sites 31 and 32 and accounts A1 and A2. It then saves cards through
 * SaveCardInfo or the import paths and reads them back through the listing, site, reprice, request
 * and backup calls. Card builds the positional string array those save calls take. Steps within a
 * test depend on their order, since later reads see what earlier saves, reassignments, requests
 * and deletes left behind.
 */
using System;
using System.Data;
using System.Linq;
using PhoenixNextGen.PhoenixCore;
using Xunit;

namespace PhoenixNextGen.Tests
{
    /// <summary>Cards, their sites, and the requests that send them to the sites (Cards).</summary>
    public class CardsTests
    {
        /// <summary>
        /// xUnit builds a new test class instance for every test, so this field carries nothing
        /// from one test to the next.
        /// </summary>
        readonly Cards cards = new Cards();

        public CardsTests()
        {
            // Runs before every test as one batch. The SystemSettings update puts the system in
            // PHOENIXSQL mode with UseAcctsOnSys on; the backup test later switches UseAcctsOnSys
            // off to see accounts left out.
            Db.Exec("DELETE FROM Cards; DELETE FROM Accounts; DELETE FROM Site; DELETE FROM SiteZones; DELETE FROM Transactions;" +
                    "DELETE FROM CardUpdateRequests; DELETE FROM CardBackupRestoreRequests; DELETE FROM CardBackups;" +
                    "DELETE FROM SiteBackupRestoreRequests; DELETE FROM PollRequest; UPDATE SystemSettings SET SystemType = 'PHOENIXSQL', UseAcctsOnSys = true;" +
                    "INSERT INTO Site (SiteId, Name) VALUES (31, 'East'), (32, 'West');" +
                    "INSERT INTO Accounts (AcctNum, Name) VALUES ('A1', 'Acme'), ('A2', 'Bolt')");
        }

        /// <summary>
        /// Builds the 65-slot array that SaveCardInfo and ImportSaveCardInfo read by position:
        /// number at 0, name at 1 and upper-cased at 5, account at 6, mode at 55 and stamp at 60.
        /// The tests pass "A" when adding and "U" when updating, and slots not set stay null.
        /// </summary>
        internal static string[] Card(string number, string name, string mode, string stamp)
        {
            string[] a = new string[65];
            a[0] = number; a[1] = name; a[2] = "1200"; a[3] = "00"; a[4] = "12/31/2027"; a[5] = name.ToUpper(); a[6] = "A1";
            a[7] = "false"; a[8] = "true"; a[14] = "S"; a[15] = "1234"; a[42] = "false"; a[43] = "false"; a[44] = "";
            a[45] = "false"; a[46] = "true"; a[47] = "0"; a[48] = "0"; a[49] = "false"; a[53] = "sysadmin"; a[54] = "0"; a[55] = mode;
            a[57] = "12/14/2026 10:00:00"; a[58] = ""; a[59] = "false"; a[60] = stamp; a[61] = "false"; a[62] = "true";
            a[63] = "ID"; a[64] = "true";
            return a;
        }

        [Fact]
        public void RestrictedGroupSeesOnlyItsCardsTransactionsAndAccounts()
        {
            // Account A1 and site 31 join group 5, and each site gets one transaction naming a
            // different card, so group 5 should see only card 5001 and site 31's transaction.
            Db.Exec("UPDATE Accounts SET GroupID = 5 WHERE AcctNum = 'A1'; UPDATE Site SET GroupID = 5 WHERE SiteId = 31;" +
                    "INSERT INTO Transactions (SiteId, SequenceNumber, TransDate, Record, PollDate) VALUES " +
                    "(31, '0201', '2026-03-01', '0201/5001/', localtimestamp), (32, '0202', '2026-03-01', '0202/5002/', localtimestamp)");
            cards.SaveCardInfo(Card("5001", "Van 1", "A", "0"));
            // The same card shape with slot 6 swapped to A2 puts card 5002 under the account
            // outside group 5.
            cards.SaveCardInfo(Card("5002", "Van 2", "A", "0").Select((v, i) => i == 6 ? "A2" : v).ToArray());
            // Saving puts each card on both sites, as the two GetCardData rows in the next test
            // show. Removing 5002's link to site 32 leaves the A1 card as the only one there, so
            // GetAccountForSite("32") returns A1 alone.
            Db.Exec("DELETE FROM CardSites WHERE CardNumber = '5002' AND SiteId = 32");
            int total;
            // The "5" argument restricts the listing to group 5, so only the A1 card comes back;
            // group "1" on the next call sees both cards.
            DataTable list = cards.GetCardInfo(0, 10, out total, "5", "", "", "cardnumber", "ASC").Tables[0];
            Assert.Equal("5001", Assert.Single(list.Rows.Cast<DataRow>())["cardnumber"]);
            Assert.Equal(2, cards.GetCardInfo(0, 10, out total, "1", "", "", "cardnumber", "ASC").Tables[0].Rows.Count);
            // The reprice list for group 5 holds just the site 31 transaction.
            Assert.Equal(31, Assert.Single(cards.LoadCardReprice(0, 10, out total, "5", "ASC", "transid", "").Tables[0].Rows.Cast<DataRow>())["siteid"]);
            Assert.Single(new Com().GetFilterData(0, 10, out total, "Cards", "Name", "Van", "", "5").Tables[0].Rows);
            Assert.Equal("A1", Assert.Single(new Accounts().GetAccountForSite("32").Tables[0].Rows.Cast<DataRow>())["AcctNum"]);
        }

        [Fact]
        public void CardIsListedChangedRepricedQueuedForItsSitesAndDeleted()
        {
            // A new card returns "1"; saving the same card again in add mode returns "0".
            Assert.Equal("1", cards.SaveCardInfo(Card("5001", "Van 1", "A", "0")));
            Assert.Equal("0", cards.SaveCardInfo(Card("5001", "Van 1", "A", "0")));
            int total;
            DataTable list = cards.GetCardInfo(0, 10, out total, "1", "A1", "", "cardnumber", "ASC").Tables[0];
            Assert.Equal(1, total);
            Assert.Equal("Van 1", list.Rows[0]["name"]);
            // One row for each site the card was put on: sites 31 and 32.
            Assert.Equal(2, cards.GetCardData("5001").Tables[0].Rows.Count);

            // An update with a changed name returns "2". Repeating an update with the same stamp
            // "1" returns "0", and the name stays "Van One", as the type-change read below shows.
            Assert.Equal("2", cards.SaveCardInfo(Card("5001", "Van One", "U", "1")));
            Assert.Equal("0", cards.SaveCardInfo(Card("5001", "Van 1", "U", "1")));
            // ChangeCardType and ReassignAccountNum act on card 5001 in place; the read after each
            // call finds the card under type "D", then counted under A2.
            cards.ChangeCardType("D", "sysadmin", "5001");
            Assert.Equal("Van One", cards.GetChangeCardTypeData("D", "A1", "1").Tables[0].Rows[0]["Name"]);
            cards.ReassignAccountNum("A2", "sysadmin", "5001", "A1");
            Assert.Equal(1, cards.GetCardsCount("A2").Tables[0].Rows[0]["CardCount"]);

            Db.Exec("INSERT INTO Transactions (SiteId, SequenceNumber, TransDate, Record, PollDate) VALUES (31, '0201', '2026-03-01', '0201/5001/', localtimestamp)");
            // CardRepriceTrans reads 150 price slots, then the date at 150, an empty value at 151,
            // the site at 152 and the user at 153. Slot 0 priced at 1.459 shows up in the reprice
            // list as "1=1.459".
            string[] prices = new string[154];
            for (int i = 0; i < 150; i++) prices[i] = "";
            prices[0] = "1.459"; prices[150] = "03/01/2026"; prices[151] = ""; prices[152] = "31"; prices[153] = "sysadmin";
            Assert.Equal(1, cards.CardRepriceTrans(prices));
            Assert.Equal("1=1.459", cards.LoadCardReprice(0, 10, out total, "1", "ASC", "transid", "Repriced").Tables[0].Rows[0]["prices"]);

            // The requests the service engine takes, and the records a card update sends.
            Assert.Equal(1, cards.SaveSiteIdForCardUpdate("31", "sysadmin"));
            // Asked right after the card update already queued for the same site, the on-demand
            // request returns 0.
            Assert.Equal(0, cards.OnDemandSaveSiteIdForCardUpdate("31", "sysadmin"));
            Assert.Equal(1, cards.SaveSiteIdForResendCard("31", "sysadmin"));
            Assert.Equal(1, cards.SaveCardBackupRestoreRequest("31", "sysadmin", "B"));
            // A backup for site 31 is queued and returns 1, while a restore asked for site 32 at
            // the same time returns 0.
            Assert.Equal(0, cards.SaveCardBackupRestoreRequest("32", "sysadmin", "R"));
            // The service-engine function hands out pending requests in one row, each kind in its
            // own columns: the card update site, the resend site and the backup flag.
            DataRow taken = Db.Query("SELECT * FROM stp_GetUpdatedRecordsForServiceEngine()").Rows[0];
            Assert.Equal("31", taken["vcusrsiteid"]);
            Assert.Equal("31", taken["vrcrsiteid"]);
            Assert.Equal("B", taken["ccbrrbackuporrestore"]);
            // Once the function has taken it, the site's card update reads as InProgress.
            Assert.Equal("InProgress", cards.GetStatusOfTheCardUpdate(0, 10, out total, "sysadmin", "31").Tables[0].Rows[0]["status"]);
            // Table 4 of the update codes holds the driver record: column 0 is the card number,
            // and "B" and "Moved" carry the text values checked below.
            DataRow driver = cards.GetCardUpdateCodes("31").Tables[4].Rows[0];
            Assert.Equal("5001", driver[0]);
            Assert.Equal("00010010", driver["B"]);
            Assert.Equal("false", driver["Moved"]);

            // Deleting from site 31 with "false" leaves the card on site 32. Table 6 of the update
            // codes then lists 5001 for site 31, one site remains, and site 31 has no account left
            // while site 32 shows A2.
            cards.DeleteCards("5001", "31", "sysadmin", "false");
            Assert.Equal("5001", cards.GetCardUpdateCodes("31").Tables[6].Rows[0][0]);
            Assert.Equal(1, cards.GetSitesForCards("5001").Tables[0].Rows.Count);
            Assert.Empty(new Accounts().GetAccountForSite("31").Tables[0].Rows);
            Assert.Equal("A2", new Accounts().GetAccountForSite("32").Tables[0].Rows[0]["AcctNum"]);
            // An empty site with "true" removes the card from the listing altogether.
            cards.DeleteCards("5001", "", "sysadmin", "true");
            Assert.Equal(0, cards.GetCardInfo(0, 10, out total, "1", "", "", "cardnumber", "ASC").Tables[0].Rows.Count);
        }

        [Fact]
        public void ImportToolListsAndAddsZoneCards()
        {
            // Zone 7 lists site 32 as its only site.
            Db.Exec("INSERT INTO SiteZones (ID, ZoneName, Sites) VALUES (7, 'North', '32')");
            DataSet lists = cards.LoadCardInfo("1");
            // LoadCardInfo returns ten lists for the card page, and the zones come last.
            Assert.Equal(10, lists.Tables.Count);
            Assert.Equal("North", lists.Tables[9].Rows[0]["ZoneName"]);
            string[] card = Card("5002", "Truck", "A", "0");
            // Slot 54 names zone 7, slot 62 turns off and slot 63 switches from "ID" to "Zone", so
            // the imported card goes to the zone's sites, here just site 32.
            card[54] = "7"; card[62] = "false"; card[63] = "Zone";
            Assert.Equal("1", cards.ImportSaveCardInfo(card));
            Assert.Equal(32, cards.GetCardData("5002").Tables[0].Rows[0]["SiteId"]);
            // Under the PHOENIXSQLLITE system type, the listing still finds the card with other
            // paging, search and sort arguments.
            Db.Exec("UPDATE SystemSettings SET SystemType = 'PHOENIXSQLLITE'");
            int total;
            Assert.Equal(1, cards.GetCardInfo(3, 10, out total, "1", "", "S", "name", "DESC").Tables[0].Rows.Count);
        }

        [Fact]
        public void CardsAndAccountsComeInFromASiteBackup()
        {
            // The backup holds three slash-separated records. Only card record 7001 becomes an
            // imported row, and the A9 record creates an account.
            Db.Exec("INSERT INTO CardBackups (SiteId, BackupXml) VALUES (31, '<?xml version=\"1.0\" encoding=\"utf-16\"?><CardBackup>" +
                    "<Record>EAST/abdg/40</Record><Record>7001/01100001/123127/000150/12</Record>" +
                    "<Record>A9/00000100/010128/000900/34</Record></CardBackup>')");
            DataTable imported = cards.ImportCardsFromBackupFile("31");
            Assert.Equal(1, imported.Rows.Count);
            // The card record's "123127" comes out as ExpDate "12/31/27", and "000150" comes out
            // as MonthAlloc "150" with its leading zeros dropped.
            Assert.Equal("02", imported.Rows[0]["StatCode"]);
            Assert.Equal("12/31/27", imported.Rows[0]["ExpDate"]);
            Assert.Equal("150", imported.Rows[0]["MonthAlloc"]);
            // The account record's "000900" likewise becomes MonthAlloc "900".
            Assert.Equal("900", Db.Query("SELECT MonthAlloc FROM Accounts WHERE AcctNum = 'A9'").Rows[0][0]);
            // With UseAcctsOnSys off, a second import of the same backup no longer creates account
            // A9.
            Db.Exec("UPDATE SystemSettings SET UseAcctsOnSys = false; DELETE FROM Accounts WHERE AcctNum = 'A9'");
            cards.ImportCardsFromBackupFile("31");
            Assert.Equal(0, Db.Query("SELECT * FROM Accounts WHERE AcctNum = 'A9'").Rows.Count);
        }
    }
}
