/*
 * Saves one error record by passing the module, event, source, stack trace and user name as named
 * parameters to the stp_SaveErrors procedure. It runs on the connection string read from the
 * ConnectionString app setting after passing it through CommonBL.Decrypt.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using PhoenixNextGen.PhoenixDAL;

namespace PhoenixNextGen.CommonServices
{
    /// <summary>
    /// Writes an error to the error log table that the administration pages list (stp_RetrieveErrors).
    /// </summary>
    public class Error
    {
        public void WriteErrorsToTable(string sModuleName, string sEventName, string sSource, string sStackTrace, string sUserName)
        {
            SqlParameter[] sqlParam = new SqlParameter[5];
            sqlParam[0] = new SqlParameter("@vModuleName", sModuleName);
            sqlParam[1] = new SqlParameter("@vEventName", sEventName);
            sqlParam[2] = new SqlParameter("@vSource", sSource);
            sqlParam[3] = new SqlParameter("@vStackTrace", sStackTrace);
            sqlParam[4] = new SqlParameter("@vUserName", sUserName);
            // A null argument reaches the procedure as DBNull, because SqlHelper's CreateCommand
            // replaces a null input value before the call.
            SqlHelper.ExecuteNonQuery(CommonBL.Decrypt(ConfigurationManager.AppSettings["ConnectionString"].ToString()), CommandType.StoredProcedure, "stp_SaveErrors", sqlParam);
        }
    }
}
