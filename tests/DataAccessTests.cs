/*
 * Calls Com and Tanks methods that reach the data layer three ways: with positional string values,
 * with a SqlParameter array that returns a data reader, and with a count result. Each is checked
 * against rows seeded or written in the test.
 */
using PhoenixNextGen.PhoenixCore;
using Xunit;

namespace PhoenixNextGen.Tests
{
    /// <summary>SqlHelper's overload families, through the libraries' own methods.</summary>
    public class DataAccessTests
    {
        public DataAccessTests()
        {
            Db.Exec("DELETE FROM Site;" +
                    "INSERT INTO Site (SiteId, ShortName, System) VALUES (4, 'East', 1); INSERT INTO SiteTanks VALUES (4, '2')");
        }

        [Fact]
        public void PositionalValuesReaderAndOutputParameter()
        {
            Com com = new Com();
            // Site 4 has no connection info yet, so the reader comes back with no rows.
            Assert.False(com.CheckDupSiteId(new[] { new System.Data.SqlClient.SqlParameter("@SiteId", "4") }).HasRows);
            // Takes 21 positional values; slot 5 is stored as ipaddress, as read back below.
            com.InsertSiteConnectInfo(new[] { "4", "9600", "None", "8", "1", "127.0.0.1/7000", "7000", "", "555", "", "",
                "login", "pw1", "pw2", "5", "", "COM1", "4", "0", "sysadmin", "ATZ" });
            using (var reader = com.CheckDupSiteId(new[] { new System.Data.SqlClient.SqlParameter("@SiteId", "4") }))
                Assert.True(reader.HasRows);
            Assert.Equal("127.0.0.1/7000", Db.Query("SELECT ipaddress FROM SiteConnectInfo WHERE SiteId = 4").Rows[0][0]);

            Tanks tanks = new Tanks();
            // The seeded SiteTanks row (4, '2') means tank 2 is found at site 4 and tank 3 is not.
            Assert.Equal(1, tanks.CheckTanks("2", "4"));
            Assert.Equal(0, tanks.CheckTanks("3", "4"));
        }
    }
}
