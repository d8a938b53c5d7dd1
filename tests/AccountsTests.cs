/*
 * Drives the account and lookup-code operations end to end against a live database and checks what
 * each call returns and leaves behind. The constructor empties the touched tables before every
 * test, and `Account` builds the field array that `InsertAcctInformation` takes, so each fact
 * starts from a known state. Timestamps returned by one call feed the next, and stale ones are
 * refused. Results are read back through the same `Accounts` and `StatusAndRestrictionConfig`
 * objects, or through `Db` directly.
 */
using System;
using System.Data;
using PhoenixNextGen.PhoenixCore;
using Xunit;

namespace PhoenixNextGen.Tests
{
    /// <summary>Accounts, and the lookup codes (Accounts, StatusAndRestrictionConfig).</summary>
    public class AccountsTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each fact, so these objects and the constructor's
        /// cleanup are fresh per test.
        /// </summary>
        readonly Accounts accounts = new Accounts();
        readonly StatusAndRestrictionConfig codes = new StatusAndRestrictionConfig();

        /// <summary>
        /// The reset of `SystemType` matters because one fact switches it to another value, and
        /// xUnit does not promise the order in which facts run.
        /// </summary>
        public AccountsTests()
        {
            Db.Exec("DELETE FROM Cards; DELETE FROM Accounts; DELETE FROM CardStatus; DELETE FROM Products; DELETE FROM ProdRestrictions;" +
                    "DELETE FROM QtyRestrictions; DELETE FROM ChipKeyDailyLimits; UPDATE SystemSettings SET SystemType = 'PHOENIXSQL'");
        }

        /// <summary>
        /// Returns 52 slots, all set to "" first so no slot is null. The number, name, stamp and
        /// mode go into slots 0, 1, 48 and 49; the rest are fixed filler.
        /// </summary>
        internal static string[] Account(string number, string name, string mode, string stamp)
        {
            string[] a = new string[52];
            for (int i = 0; i < a.Length; i++) a[i] = "";
            a[0] = number; a[1] = name; a[3] = "555-1"; a[5] = "03/01/2026"; a[7] = name.ToUpper(); a[10] = "Springfield";
            a[21] = "false"; a[23] = "0"; a[25] = "0"; a[26] = "sysadmin"; a[27] = "A"; a[32] = "12/31/2027"; a[33] = "true";
            a[41] = a[42] = a[43] = a[44] = a[45] = "false"; a[46] = "true";
            a[48] = stamp; a[49] = mode; a[50] = "true"; a[51] = "1";
            return a;
        }

        [Fact]
        public void AccountIsListedEditedDeletedRestoredAndInvalidated()
        {
            // A first insert returns the new stamp "2". A second insert of the same number returns
            // "0", meaning it was refused as a duplicate.
            string stamp = accounts.InsertAcctInformation(Account("1001", "Acme", "Insert", "0"));
            Assert.Equal("2", stamp);
            Assert.Equal("0", accounts.InsertAcctInformation(Account("1001", "Acme", "Insert", "0")));
            // The two checks answer in opposite senses. `CheckAccount` gives 1 for an existing
            // number, while `ValidateAccountID` gives 0 for a taken number and 1 for a free one.
            Assert.Equal(1, accounts.CheckAccount("1001"));
            Assert.Equal(0, accounts.ValidateAccountID("1001"));
            Assert.Equal(1, accounts.ValidateAccountID("1002"));

            int total;
            DataTable list = accounts.GetAccountData(0, 10, out total, "1", "ASC", "AcctNum", "Active").Tables[0];
            Assert.Equal(1, total);
            Assert.Equal("Acme", list.Rows[0]["Name"]);

            // An update sent with stamp "1" is refused with "0", since the row now holds "2". Sent
            // with the stamp from the insert, it succeeds and returns the next stamp, "3".
            Assert.Equal("0", accounts.InsertAcctInformation(Account("1001", "Acme Ltd", "Update", "1")));
            Assert.Equal("3", accounts.InsertAcctInformation(Account("1001", "Acme Ltd", "Update", stamp)));
            accounts.UpdateAccount("1001", "Acme Group", "", "555-9", 2, "03/02/2026", "", "ACME", "", "", "", "", "", "", "03/01/2026",
                "", "", "", "", "", "", "100", "10", "12/31/2028", "A", "", "");
            Assert.Equal("Acme Group", accounts.GetAccountInformation("1001").Tables[0].Rows[0]["Name"]);
            // Blanking the date arguments makes the account's `ExpDate` read back as `DBNull`, not
            // as an empty string.
            accounts.UpdateAccount("1001", "Acme Group", "", "555-9", 2, "", "", "ACME", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "100", "10", "", "A", "", "");
            Assert.Equal(DBNull.Value, accounts.GetAccountInformation("1001").Tables[0].Rows[0]["ExpDate"]);

            // A first-option delete takes the account out of the Active list and puts it in the
            // restore list. Restoring it empties that list again.
            accounts.DeletedAccountWithFirstOption("1001", "1", "sysadmin", "0");
            Assert.Equal(0, accounts.GetAccountData(0, 10, out total, "1", "ASC", "AcctNum", "Active").Tables[0].Rows.Count);
            Assert.Equal("1001", accounts.GetRestoreAccount().Tables[0].Rows[0]["AcctNum"]);
            accounts.RestoreDeletedAccount("1001", "sysadmin");
            Assert.Equal(0, accounts.GetRestoreAccount().Tables[0].Rows.Count);

            // After invalidation the account appears under the "Invalid" filter. `DeleteAccount`
            // then returns 1, because the account has no cards.
            accounts.InvalidateAccount("1001");
            Assert.Equal(1, accounts.GetAccountData(0, 10, out total, "1", "ASC", "AcctNum", "Invalid").Tables[0].Rows.Count);
            Assert.Equal(1, accounts.DeleteAccount("1001"));
            Assert.Equal(0, accounts.CheckAccount("1001"));
        }

        [Fact]
        public void AccountListPagesSortsAndMovesCardsOnDelete()
        {
            // The numbers are inserted out of order, so the sorted listing below is a real test of
            // the sort.
            foreach (string n in new[] { "2003", "2001", "2002" })
                accounts.InsertAcctInformation(Account(n, "Fleet " + n, "Insert", "0"));
            // The cards are written with plain SQL so that account 2001 owns cards before any
            // delete is tried.
            Db.Exec("INSERT INTO Cards (CardNumber, AcctNum) VALUES ('9001', '2001'), ('9002', '2001')");
            int total;
            // The first argument is a zero-based page index and the second a page size. Sorted
            // DESC, the order is 2003, 2002, 2001. Page 1 of size 2 then holds only 2001, while
            // `total` still counts all 3.
            DataTable page = accounts.GetAccountData(1, 2, out total, "1", "DESC", "AcctNum", "").Tables[0];
            Assert.Equal(3, total);
            Assert.Equal("2001", page.Rows[0]["AcctNum"]);

            // `DeleteAccount` returns 0 while the account still has cards. The second-option
            // delete then moves both cards to 2002.
            Assert.Equal(0, accounts.DeleteAccount("2001"));
            accounts.SecondOptionForDelete("2001", "2002", "", "true", "true", "sysadmin");
            Assert.Equal(2, accounts.GetCardNumber("2002").Tables[0].Rows.Count);
            // The next delete runs under a different `SystemType` value. Afterwards
            // `RetrieveDeletedCard` finds both cards of the deleted account.
            Db.Exec("UPDATE SystemSettings SET SystemType = 'PHOENIXSQLLITE'");
            accounts.DeletedAccountWithFirstOption("2002", "1", "sysadmin", "0");
            Assert.Equal(2, accounts.RetrieveDeletedCard("2002").Tables[0].Rows.Count);
            // A page size of 0 still returns the one account left active; it does not return an
            // empty page.
            Assert.Equal(1, accounts.GetAccountData(0, 0, out total, "1", "ASC", "AcctNum", "Active").Tables[0].Rows.Count);
        }

        [Fact]
        public void LookupCodesAreInsertedUpdatedAndDeleted()
        {
            codes.InsertCardStatus(new[] { P("@StatCode", "A"), P("@Description", "Active") });
            // Inserting an existing status code returns a table whose first cell is 0, and the
            // description is not replaced.
            Assert.Equal(0, codes.InsertCardStatus(new[] { P("@StatCode", "A"), P("@Description", "Again") }).Tables[0].Rows[0][0]);
            codes.UpdateCardStatus(new[] { P("@StatCode", "A"), P("@Description", "Active card") });
            Assert.Equal("Active card", accounts.GetCardStatus().Tables[0].Rows[0]["Description"]);

            codes.InsertProduct(new[] { P("@ProdCode", "01"), P("@Description", "Unleaded"), P("@ShortName", "UNL") });
            codes.UpdateProducts(new[] { P("@ProdCode", "01"), P("@Description", "Unleaded 87"), P("@ShortName", "U87") });
            Assert.Equal("U87", codes.GetProduct().Tables[0].Rows[0]["ShortName"]);
            codes.InsertProdRestrict(new[] { P("@ProdRestrictCode", "R1"), P("@Description", "Fuel only"), P("@Products", "01") });
            codes.UpdateProdRestrict(new[] { P("@ProdRestrictCode", "R1"), P("@Description", "Unleaded only"), P("@Products", "01") });
            Assert.Equal("Unleaded only", accounts.GetProRestriction().Tables[0].Rows[0]["Description"]);
            codes.InsertChipKeyLimits(new[] { P("@Code", "1"), P("@Description", "50 gallons"), P("@DailyLimit", 50) });
            codes.UpdateChipKeyLimit(new[] { P("@Code", "1"), P("@Description", "60 gallons"), P("@DailyLimit", 60) });
            // The limit is passed as an int but reads back as the decimal 60m.
            Assert.Equal(60m, codes.GetChipKeyDailyLimits().Tables[0].Rows[0]["DailyLimit"]);

            // The account's slot 27 holds "A". While this account exists, deleting status A
            // returns 0; once the account is deleted, the same delete returns 1.
            accounts.InsertAcctInformation(Account("3001", "Uses A", "Insert", "0"));
            Assert.Equal(0, codes.DeleteCardStatus("A"));
            accounts.DeleteAccount("3001");
            Assert.Equal(1, codes.DeleteCardStatus("A"));
            Assert.Equal(1, codes.DeleteProducts("01"));
            Assert.Equal(1, codes.DeleteProdRestriction("R1"));
            Assert.Equal(1, codes.DeleteChipKeyDaily("1"));
            // Deleting a code that is already gone returns 0.
            Assert.Equal(0, codes.DeleteChipKeyDaily("1"));
            Assert.Equal(0, codes.GetData("Products").Tables[0].Rows.Count);
        }

        [Fact]
        public void PageSettingsAnswerFromSystemSettings()
        {
            // The fresh `Accounts` and `Cards` instances below read their flags from the settings
            // this call just wrote.
            accounts.UpdateSystemSettings(1, 0, 1, 0, 0, 0, 0, 0, 0, "30", 0, 0, 0, 1);
            Assert.False(new Accounts("AccountInformation").IsFSCUsesAccountCard);
            Assert.True(new Cards().IsCalculatedMPG("CalculatedMPG"));
            Assert.True(new Cards("Cards").ISAutoGeneratePin);
            // The tenth of the thirteen strings is what `LoadCompanyName` returns.
            accounts.InsertUserString(new[] { "A1", "A2", "A3", "A4", "C1", "C2", "T1", "T2", "Misc", "South Fuels", "S1", "S2", "sysadmin" });
            Assert.Equal("South Fuels", new PhoenixNextGen.CommonServices.UserBL().LoadCompanyName());
            // `Reports` is emptied first so the lookup by module finds only this row.
            Db.Exec("DELETE FROM Reports; INSERT INTO Reports (ReportName, ModuleName, ReportFile) VALUES ('Account List', 'Accounts', 'AccountList.rpt')");
            Assert.Equal("AccountList.rpt", accounts.RptAccount("Accounts").Tables[0].Rows[0]["ReportFile"]);
        }

        /// <summary>
        /// A shorthand for the `SqlParameter` arrays that the lookup-code methods take.
        /// </summary>
        static System.Data.SqlClient.SqlParameter P(string name, object value) => new System.Data.SqlClient.SqlParameter(name, value);
    }
}
