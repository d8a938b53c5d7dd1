/*
 * Gives the tests raw database access using the connection string decrypted from app settings. It
 * also turns off parallel test runs for the assembly, because every test class empties and reseeds
 * the same shared tables in its constructor.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using PhoenixNextGen.CommonServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PhoenixNextGen.Tests
{
    /// <summary>Plain SqlClient access to the test database, to set up and read back data.</summary>
    static class Db
    {
        /// <summary>
        /// Read from configuration and decrypted again on every use.
        /// </summary>
        public static string ConnectionString => CommonBL.Decrypt(ConfigurationManager.AppSettings["ConnectionString"]);

        public static void Exec(string sql)
        {
            using (SqlConnection cn = new SqlConnection(ConnectionString))
            {
                cn.Open();
                // The whole string runs as one batch, so several statements separated by
                // semicolons go in a single call.
                new SqlCommand(sql, cn).ExecuteNonQuery();
            }
        }

        public static DataTable Query(string sql)
        {
            DataTable t = new DataTable();
            // The adapter opens and closes its own connection.
            new SqlDataAdapter(sql, ConnectionString).Fill(t);
            return t;
        }
    }
}
