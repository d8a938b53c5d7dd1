/*
 * Runs SQL against a connection string, opening a new connection for each call. Each overload that
 * takes positional object values first asks GetParameters for the procedure's parameter list, then
 * hands that list to the matching SqlParameter overload, which builds the command through
 * CreateCommand. Parameter lists are kept in a static synchronized Hashtable shared by all
 * callers, so the server is asked once a procedure is cached, and each call works on its own
 * clones. ExecuteReader is the only method that leaves its connection open, handing it to the
 * returned reader.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace PhoenixNextGen.PhoenixDAL
{
    /// <summary>
    /// Data access helper: runs a stored procedure or a statement on a connection string.
    /// The SqlParameter overloads pass the caller's parameters, so output and return values
    /// can be read from them after the call; the object[] overloads bind values by position
    /// to the procedure's parameters, and give no output.
    /// </summary>
    public class SqlHelper
    {
        public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection cn = new SqlConnection(connectionString))
            {
                cn.Open();
                SqlCommand cmd = CreateCommand(cn, commandType, commandText, commandParameters);
                int rows = cmd.ExecuteNonQuery();
                // Detaches the caller's parameters from this command so they can be added to
                // another command later, since a SqlParameter may belong to only one collection at
                // a time; output values stay readable on them.
                cmd.Parameters.Clear();
                return rows;
            }
        }

        /// <summary>
        /// Example: ExecuteNonQuery(cs, "stp_X", 5, null) sets the procedure's first two parameters
        /// to 5 and DBNull, and any further parameters are not sent.
        /// </summary>
        public static int ExecuteNonQuery(string connectionString, string spName, params object[] parameterValues)
        {
            return ExecuteNonQuery(connectionString, CommandType.StoredProcedure, spName, GetParameters(connectionString, spName, parameterValues));
        }

        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection cn = new SqlConnection(connectionString))
            {
                cn.Open();
                DataSet ds = new DataSet();
                SqlCommand cmd = CreateCommand(cn, commandType, commandText, commandParameters);
                // Fill makes one table per result set; because the connection is already open,
                // Fill leaves it open and the using block closes it.
                new SqlDataAdapter(cmd).Fill(ds);
                cmd.Parameters.Clear();
                return ds;
            }
        }

        public static DataSet ExecuteDataset(string connectionString, string spName, params object[] parameterValues)
        {
            return ExecuteDataset(connectionString, CommandType.StoredProcedure, spName, GetParameters(connectionString, spName, parameterValues));
        }

        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection cn = new SqlConnection(connectionString))
            {
                cn.Open();
                SqlCommand cmd = CreateCommand(cn, commandType, commandText, commandParameters);
                object value = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return value;
            }
        }

        public static object ExecuteScalar(string connectionString, string spName, params object[] parameterValues)
        {
            return ExecuteScalar(connectionString, CommandType.StoredProcedure, spName, GetParameters(connectionString, spName, parameterValues));
        }

        /// <summary>The reader owns its connection: closing the reader closes the connection.</summary>
        public static SqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // Not in a using block, because on success the connection must stay open for the
            // caller's reader.
            SqlConnection cn = new SqlConnection(connectionString);
            try
            {
                cn.Open();
                // With CloseConnection, disposing the reader closes cn, so the caller has to
                // dispose the reader to release the connection.
                return CreateCommand(cn, commandType, commandText, commandParameters).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // Reached only when opening or executing fails: the connection is closed so it
                // does not outlive the failed call, and the same exception is rethrown.
                cn.Close();
                throw;
            }
        }

        public static SqlDataReader ExecuteReader(string connectionString, string spName, params object[] parameterValues)
        {
            return ExecuteReader(connectionString, CommandType.StoredProcedure, spName, GetParameters(connectionString, spName, parameterValues));
        }

        private static SqlCommand CreateCommand(SqlConnection cn, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand cmd = new SqlCommand(commandText, cn);
            cmd.CommandType = commandType;
            if (commandParameters == null)
                return cmd;
            foreach (SqlParameter p in commandParameters)
            {
                if (p == null)
                    continue;
                // An input value left null is sent as DBNull, because a parameter whose Value is
                // null is not sent at all. Output parameters keep their null.
                if ((p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput) && p.Value == null)
                    p.Value = DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        /// <summary>
        /// Shared by all threads. Synchronized makes each single read and write atomic, so two
        /// threads missing together both derive the list and the later write is the one kept.
        /// </summary>
        private static readonly Hashtable parameterCache = Hashtable.Synchronized(new Hashtable());

        // Positional values: the procedure's parameters, asked of the server once per procedure, take
        // the values in order. A value that is itself a parameter gives its Value.
        private static SqlParameter[] GetParameters(string connectionString, string spName, object[] parameterValues)
        {
            // Example: "Server=a;..." with "stp_GetSites" gives "Server=a;...:stp_GetSites", so
            // the same procedure on two databases is cached twice.
            string key = connectionString + ":" + spName;
            SqlParameter[] cached = (SqlParameter[])parameterCache[key];
            if (cached == null)
            {
                using (SqlConnection cn = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand(spName, cn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cn.Open();
                    // DeriveParameters fills the list with the return value first; RemoveAt(0)
                    // drops it so the positional values line up with the declared parameters.
                    SqlCommandBuilder.DeriveParameters(cmd);
                    cmd.Parameters.RemoveAt(0);
                    cached = new SqlParameter[cmd.Parameters.Count];
                    cmd.Parameters.CopyTo(cached, 0);
                    // Releases the derived parameters from the command so they can be stored and
                    // cloned on their own.
                    cmd.Parameters.Clear();
                }
                parameterCache[key] = cached;
            }
            int count = parameterValues == null ? 0 : parameterValues.Length;
            // Fewer values than parameters is allowed, and only the first count parameters are
            // sent. Example: with three declared, two values give two parameters, while four
            // values throw.
            if (count > cached.Length)
                throw new ArgumentException("Parameter count does not match Parameter Value count.");
            SqlParameter[] parameters = new SqlParameter[count];
            for (int i = 0; i < count; i++)
            {
                // Cloning the cached prototype means setting Value never changes the cache or
                // another thread's command.
                parameters[i] = (SqlParameter)((ICloneable)cached[i]).Clone();
                // A SqlParameter passed as a value contributes only its Value; its name and
                // direction are ignored, so no output can come back this way.
                object value = parameterValues[i] is IDataParameter ? ((IDataParameter)parameterValues[i]).Value : parameterValues[i];
                parameters[i].Value = value ?? DBNull.Value;
            }
            return parameters;
        }
    }
}
