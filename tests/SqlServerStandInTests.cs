/*
 * Sends SqlClient calls, shaped like the application's, to a test database whose procedures are
 * written in PL/pgSQL. It checks that output parameters, return values, result sets, T-SQL
 * functions, bracketed names and errors come back as SqlClient reports them. Three sites are
 * seeded, and site 30 has System 0, so filters on the system code have a row to drop.
 */
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace PhoenixNextGen.Tests
{
    /// <summary>The SQL Server stand-in, through plain SqlClient calls shaped as the code makes them.</summary>
    public class SqlServerStandInTests
    {
        public SqlServerStandInTests()
        {
            Db.Exec("DELETE FROM Site;" +
                    "INSERT INTO Site (SiteId, ShortName, System) VALUES (7, 'North', 1), (12, 'South', 1), (30, 'Off', 0)");
        }

        [Fact]
        public void StoredProcedureGivesOutputReturnValueAndTwoResultSets()
        {
            // The probe returns a count and return_value as OUT parameters, plus two refcursors
            // that the adapter fills as two tables. With vName "No", LIKE 'No%' matches only
            // North, so the count is 1.
            Db.Exec("CREATE OR REPLACE FUNCTION stp_StandInProbe(vName varchar, OUT iCount integer, OUT return_value integer, " +
                    "OUT c1 refcursor, OUT c2 refcursor) LANGUAGE plpgsql AS $$ BEGIN " +
                    "SELECT count(*) INTO iCount FROM Site WHERE ShortName LIKE vName || '%'; return_value := 5; " +
                    "OPEN c1 FOR SELECT SiteId, ShortName FROM Site ORDER BY SiteId; " +
                    "OPEN c2 FOR SELECT vName AS \"Name\", now()::timestamp AS \"At\", 2.50::numeric AS \"Price\"; END $$");
            using (SqlConnection cn = new SqlConnection(Db.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("stp_StandInProbe", cn) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@vName", "No");
                SqlParameter count = cmd.Parameters.Add("@iCount", SqlDbType.Int);
                count.Direction = ParameterDirection.Output;
                // The ReturnValue-direction parameter receives the function's return_value, which
                // is 5.
                SqlParameter ret = cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
                ret.Direction = ParameterDirection.ReturnValue;
                DataSet ds = new DataSet();
                new SqlDataAdapter(cmd).Fill(ds);

                Assert.Equal(2, ds.Tables.Count);
                Assert.Equal(3, ds.Tables[0].Rows.Count);
                // PostgreSQL folds unquoted identifiers to lower case, so this column reads as
                // "shortname", while the quoted "Name", "At" and "Price" keep their case.
                Assert.Equal("South", ds.Tables[0].Rows[1]["shortname"]);
                Assert.Equal("No", ds.Tables[1].Rows[0]["Name"]);
                Assert.Equal(2.50m, ds.Tables[1].Rows[0]["Price"]);
                Assert.IsType<System.DateTime>(ds.Tables[1].Rows[0]["At"]);
                Assert.Equal(1, count.Value);
                Assert.Equal(5, ret.Value);
            }
        }

        [Fact]
        public void SiteListStatementComputesFromTheRows()
        {
            // Pads each site ID to three digits: site 7 gives '000' + '7' = '0007', and its right
            // three characters are '007'. Site 30 drops out because its System code is 0.
            DataTable t = Db.Query("SELECT RIGHT(REPLICATE('0',3)+CONVERT(VARCHAR(3),S.SiteId),3)AS 'SiteId', RIGHT(REPLICATE('0',3)+CONVERT(VARCHAR(3),S.SiteId),3) + ' ' +S.ShortName AS 'ShortName' FROM site S JOIN Systemtypes ST ON S.System= ST.SysCode  WHERE ST.SysCode <>0 ORDER BY S.SiteId");
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal("007", t.Rows[0]["SiteId"]);
            Assert.Equal("012 South", t.Rows[1]["ShortName"]);
        }

        [Fact]
        public void ServerPropertyAndParameterisedStatements()
        {
            DataTable t = Db.Query("SELECT  SERVERPROPERTY('productversion'), SERVERPROPERTY ('productlevel'), SERVERPROPERTY ('edition')");
            // Only the major part of productversion is checked, and it must be at least 9.
            Assert.True(int.Parse(t.Rows[0][0].ToString().Split('.')[0]) >= 9);

            SqlDataAdapter adapter = new SqlDataAdapter("Select [Site].ShortName From [Site] where [Site].SiteId = @SiteId", Db.ConnectionString);
            adapter.SelectCommand.Parameters.AddWithValue("@SiteId", "12");
            DataTable site = new DataTable();
            adapter.Fill(site);
            Assert.Equal("South", site.Rows[0][0]);
        }

        [Fact]
        public void FailingCallsArriveAsSqlException()
        {
            // A statement against a missing table arrives as SqlException.
            Assert.Throws<SqlException>(() => Db.Exec("SELECT * FROM NoSuchTable"));
            using (SqlConnection cn = new SqlConnection(Db.ConnectionString))
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("stp_NoSuchProcedure", cn) { CommandType = CommandType.StoredProcedure };
                Assert.Throws<SqlException>(() => cmd.ExecuteNonQuery());
                // After a failed procedure call, the same connection still runs a plain query.
                Assert.Equal(1, new SqlCommand("SELECT 1", cn).ExecuteScalar());
            }
        }
    }
}
