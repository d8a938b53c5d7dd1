/*
 * Integration tests for UserBL and CommonBL against a SQL database. Before each test the
 * constructor's SQL clears users, the address book, the audit trail and groups above GroupID 1,
 * and sets SystemType, CompanyName and a NULL PSQL_PLS. AddPerson creates the address book entry
 * that a user is tied to by Guid before CreateUserName uses it. Edits are guarded by stored
 * timestamps or versions. CommonBL keeps licence values in static fields, so they outlive the
 * instance that loaded them.
 */
using System;
using System.Data;
using PhoenixNextGen.CommonServices;
using Xunit;

namespace PhoenixNextGen.Tests
{
    /// <summary>Users, the address book, security groups and common services (UserBL, UserInfo, CommonBL).</summary>
    public class UsersTests
    {
        readonly UserBL users = new UserBL();

        public UsersTests()
        {
            // PSQL_PLS is set to NULL so the licence test starts without a serial number.
            Db.Exec("DELETE FROM Users; DELETE FROM AddressBook; DELETE FROM SecurityGroups WHERE GroupID > 1; DELETE FROM AuditTrail;" +
                    "UPDATE SystemSettings SET SystemType = 'PHOENIXSQL', CompanyName = 'North Fuels', PSQL_PLS = NULL");
        }

        Guid AddPerson(string first, string last)
        {
            // A new Guid per call keeps the entries distinct; a successful add returns the string
            // "1".
            Guid id = Guid.NewGuid();
            Assert.Equal("1", users.AddUserToAddressBook("1 Main St", "", "555-2", "Springfield", "North Fuels", "US", first + "@example.com",
                "E" + last, "", first, "01/02/2020", last, "555-1", "", "IL", "62701", id, "sysadmin", "Mr", "Driver"));
            return id;
        }

        [Fact]
        public void PolledTransactionIsDeletedAloneOrWithTheSitesOthers()
        {
            // Both rows belong to site 7: one is deleted by its sequence number and the other by
            // the site-wide call.
            Db.Exec("DELETE FROM Transactions; INSERT INTO Transactions (SiteId, SequenceNumber, TransDate, Record, PollDate) VALUES " +
                    "(7, '0201', '2026-03-01', '0201/', localtimestamp), (7, '0202', '2026-03-01', '0202/', localtimestamp)");
            // Deleting 0201 twice returns 1 and then 0. Passing true with an empty sequence
            // removes the one row left and returns 1.
            Assert.Equal(1, users.DeleteTrans("7", false, "0201"));
            Assert.Equal(0, users.DeleteTrans("7", false, "0201"));
            Assert.Equal(1, users.DeleteTrans("7", true, ""));
        }

        [Fact]
        public void CreatedUserAuthenticatesAndIsEditedAndDeleted()
        {
            Guid id = AddPerson("Ann", "Lee");
            // A second CreateUserName with the same user name returns false, even with a different
            // password.
            Assert.True(users.CreateUserName("alee", "User", "secret", 1, 1, "Ann Lee", id, "sysadmin", 25, 0, 30));
            Assert.False(users.CreateUserName("alee", "User", "other", 1, 1, "Ann Lee", id, "sysadmin", 25, 0, 30));

            UserInfo user = users.GetUserData("alee");
            Assert.Equal("secret", user.Password);
            Assert.Equal("Lee", user.LastName);
            Assert.Equal(25, user.PageSize);
            Assert.True(user.Status);
            // An unknown user yields null rather than an empty UserInfo.
            Assert.Null(users.GetUserData("nobody"));
            Assert.True(users.GPassword("alee", "secret"));
            Assert.False(users.GPassword("alee", "wrong"));

            UserInfo edit = users.GetUserToEdit("alee");
            // The TimeStamp from GetUserToEdit guards the update: a value 5 ahead returns "0" and
            // the exact value returns "1". After the accepted update, Status reads false.
            Assert.Equal("0", users.UpdateUserDetails("", 1, 0, "alee", "sysadmin", (edit.TimeStamp + 5).ToString(), 10, 1, 15));
            Assert.Equal("1", users.UpdateUserDetails("", 1, 0, "alee", "sysadmin", edit.TimeStamp.ToString(), 10, 1, 15));
            Assert.False(users.GetUserToEdit("alee").Status);
            users.UpdatePassword("alee", "newer", 40, 60);
            Assert.Equal("newer", users.GetUserData("alee").Password);

            // When the second argument equals the user being deleted, the call returns 0 and keeps
            // the user; with sysadmin it returns 1.
            Assert.Equal(0, users.DeleteUsers("alee", "alee", "1"));
            Assert.Equal(1, users.DeleteUsers("alee", "sysadmin", "1"));
            Assert.Null(users.GetUserData("alee"));
        }

        [Fact]
        public void UsersListPagesAndSorts()
        {
            // Each user gets its own address book entry from AddPerson, with a last name of the
            // user name plus son.
            foreach (string name in new[] { "carl", "bert", "alan" })
                users.CreateUserName(name, "User", "pw", 1, 1, name, AddPerson(name, name + "son"), "sysadmin", 50, 0, 20);
            int total;
            // The page index starts at 0. Size 2 with UserName descending gives carl and bert on
            // page 0 and alan on page 1, with total 3.
            DataTable page = users.GetAllUsersDetails(0, 2, out total, "DESC", "UserName").Tables[0];
            Assert.Equal(3, total);
            Assert.Equal(new[] { "carl", "bert" }, new[] { page.Rows[0]["UserName"], page.Rows[1]["UserName"] });
            Assert.Equal("alan", users.GetAllUsersDetails(1, 2, out total, "DESC", "UserName").Tables[0].Rows[0]["UserName"]);
            // A sum of two fits a match on the start of the name, since a substring match on a
            // would also return carl.
            Assert.Equal(2, users.GetUserNames("a").Tables[0].Rows.Count + users.GetUserNames("b").Tables[0].Rows.Count);
        }

        [Fact]
        public void AddressBookEntryIsUpdatedInBothEditions()
        {
            Guid id = AddPerson("Bo", "Ray");
            Assert.Equal("Ray", users.GetAddressBookUserData(id.ToString()).LastName);
            Assert.Null(users.GetAddressBookUserData(Guid.NewGuid().ToString()));
            Assert.Equal(1, users.GetAddressBookFilterData().Tables[0].Rows.Count);
            // The second-last argument acts as a version: 1 is accepted once and the repeat with 1
            // returns "0". Under PHOENIXSQLLITE a call with 2 is accepted, and the last name
            // becomes Brae.
            Assert.Equal("1", users.UpdateAddressBook("Bo", "Wray", "2 Oak St", "", "Springfield", "IL", "62701", "US", "North Fuels",
                "E1", "", "bo@example.com", "555-1", "", "", "", id, "sysadmin", "1", "Mr"));
            Assert.Equal("0", users.UpdateAddressBook("Bo", "Gray", "", "", "", "", "", "", "", "E1", "", "", "", "", "", "", id, "sysadmin", "1", "Mr"));
            Db.Exec("UPDATE SystemSettings SET SystemType = 'PHOENIXSQLLITE'");
            Assert.Equal("1", users.UpdateAddressBook("Bo", "Brae", "", "", "", "", "", "", "", "E1", "", "", "", "", "", "", id, "sysadmin", "2", "Mr"));
            Assert.Equal("Brae", users.GetAddressBookUserData(id.ToString()).LastName);
        }

        [Fact]
        public void UserSaveInsertsAndUpdatesWithAnAddressBookEntry()
        {
            // One UserInfo is enough for Save to create the user together with its address book
            // entry; an empty second argument inserts, and repeating the insert returns 0.
            UserInfo info = new UserInfo { UserName = "dave", FirstName = "Dave", LastName = "Po", Password = "pw", EmpID = "E9" };
            Assert.Equal(1, users.Save(info, ""));
            Assert.Equal(0, users.Save(info, ""));
            // Passing the old name dave renames the user to david. The empty password keeps pw,
            // and EmpID E9 carries over.
            info.UserName = "david";
            info.Password = "";
            Assert.Equal(1, users.Save(info, "dave"));
            Assert.Equal("pw", users.GetUserData("david").Password);
            Assert.Equal("E9", users.GetUserData("david").EmpID);
        }

        [Fact]
        public void SecurityGroupsInUseAreKept()
        {
            // Groups 7 and 8 are inserted directly, and erin is created in group 7.
            Db.Exec("INSERT INTO SecurityGroups (GroupID, Name) VALUES (7, 'Drivers'), (8, 'Clerks')");
            users.CreateUserName("erin", "User", "pw", 7, 1, "Erin", AddPerson("Erin", "Fox"), "sysadmin", 50, 0, 20);
            // The argument changes the result, 3 rows for group 1 and 2 rows for group 7.
            Assert.Equal(3, users.SelectGroupTypes("1").Tables[0].Rows.Count);
            Assert.Equal(2, users.SelectGroupTypes("7").Tables[0].Rows.Count);
            // A group with a member reports 1 and DeleteGroup refuses it with 0; the empty group 8
            // is deleted and returns 1.
            Assert.Equal(1, users.CheckGroupsToEdit("erin", "7"));
            Assert.Equal(0, users.CheckGroupsToEdit("erin", "8"));
            Assert.Equal(0, users.DeleteGroup("7"));
            Assert.Equal(1, users.DeleteGroup("8"));
            Assert.Equal("North Fuels", users.LoadCompanyName());
        }

        [Fact]
        public void CommonServicesLicenceAndServerTime()
        {
            CommonBL common = new CommonBL();
            // The server time string is parsed and must lie within five minutes of the local
            // clock.
            Assert.True(Math.Abs((DateTime.Parse(common.GetServerDateTime()) - DateTime.Now).TotalMinutes) < 5);
            Assert.Equal("plain text", CommonBL.Decrypt(CommonBL.Encrypt("plain text")));

            // With PSQL_PLS NULL, the static licence type and serial number stay empty.
            common.GetLicenseDetails(Db.ConnectionString);
            Assert.Equal(string.Empty, CommonBL.sLicenseType);
            Assert.Equal(string.Empty, CommonBL.sSerialNo);
            // The stored serial is neither NULL nor the plain text, given the coalesce. A new
            // instance reading it back still gets SN-1234 in the static field, while the licence
            // type stays empty.
            common.UpdateSerialNo(Db.ConnectionString, "SN-1234");
            Assert.NotEqual("SN-1234", Db.Query("SELECT coalesce(PSQL_PLS, 'SN-1234') FROM SystemSettings").Rows[0][0]);
            new CommonBL().GetLicenseDetails(Db.ConnectionString);
            Assert.Equal("SN-1234", CommonBL.sSerialNo);
            Assert.Equal(string.Empty, CommonBL.sLicenseType);
        }
    }
}
