/*
 * Wraps a set of stored procedures for pump and site data; each method either builds its own
 * SqlParameter values or passes caller-built ones to SqlHelper, always using the shared connection
 * string. The constructor decrypts the ConnectionString app setting into the static _ConnString.
 * An instance must therefore be created before any method can reach the database, and every new
 * instance overwrites that same value. GetSitePumps first calls GetSystemName and uses the
 * SYSTEM_TYPE it returns to choose between two listing procedures and to decide whether paging
 * bounds are sent. No method handles failures itself; exceptions reach the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using PhoenixNextGen.PhoenixDAL;
using PhoenixNextGen.CommonServices;

namespace PhoenixNextGen.PhoenixCore
{
    /// <summary>
    /// This clslass facilitates the retrieval of data pertaining to Pumps
    /// </summary>
    public class Pumps
    {
        /// <summary>
        /// Static, so one value is shared by all Pumps instances and each constructor call replaces
        /// it; it stays empty until the first instance is built.
        /// </summary>
        public static string _ConnString = string.Empty;

        /// <summary>
        /// Sets the connection string
        /// </summary>
        public Pumps()
        {
            // Reads the encrypted ConnectionString entry from appSettings and stores what
            // CommonBL.Decrypt returns. If the entry is absent, the indexer yields null and
            // ToString throws before anything is assigned.
            _ConnString = CommonBL.Decrypt(ConfigurationManager.AppSettings["ConnectionString"].ToString());
        }

        /// <summary>
        /// Destructor method
        /// </summary>
        ~Pumps()
        {

        }

        /// <summary>
        /// Method to Delete Pumps
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public int DeleteSitePumps(SqlParameter[] arParms)
        {
            try
            {
                // The caller supplies the whole parameter array, so its names and types must match
                // what stp_DeleteSitePumps expects. The scalar the procedure returns goes through
                // CommonBL.GetInt and is handed back unchanged.
                return (CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteSitePumps", arParms)));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To retrieve the System Type
        /// </summary>
        /// <returns></returns>
        public DataSet GetSystemName()
        {
            try
            {
                // Its first table's first row supplies the SYSTEM_TYPE value that GetSitePumps
                // branches on.
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_getSystemType"));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Retrieve Pump details
        /// </summary>
        /// <param name="currentPageindex"></param>
        /// <param name="pageSize"></param>
        /// <param name="totalResults"></param>
        /// <param name="sSiteId"></param>
        /// <param name="sSortExpression"></param>
        /// <param name="sSortDirection"></param>
        /// <returns></returns>
        public DataSet GetSitePumps(int currentPageindex, int pageSize, out int totalResults, string sSiteId, string sSortExpression, string sSortDirection, string sGroupId)
        {
            try
            {

                SqlParameter[] arParms = null;

                DataSet dsPump = new DataSet();

                DataSet dsRet = new DataSet();

                // Tables[0] must hold at least one row with a SYSTEM_TYPE column, or the indexing
                // on the next line throws before any pump query runs.
                dsRet = GetSystemName();
                // In the PHOENIXSQLLITE branch, currentPageindex and pageSize are not used; empty
                // strings are sent as start and end record instead of a computed range.
                if (dsRet.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    totalResults = 0;
                    // Seven parameters in both branches; index 6 must stay the output total,
                    // because the count is read back from arParms[6] after the branch.
                    arParms = new SqlParameter[7];
                    arParms[0] = new SqlParameter("@vSiteId", SqlDbType.VarChar);
                    arParms[0].Value = sSiteId;
                    arParms[1] = new SqlParameter("@vSortBy", SqlDbType.VarChar);
                    arParms[1].Value = sSortExpression;
                    arParms[2] = new SqlParameter("@vSortDirection", SqlDbType.VarChar);
                    arParms[2].Value = sSortDirection;
                    // Built from the value alone, so the parameter type is inferred from the
                    // string rather than set to VarChar like the three before it.
                    arParms[3] = new SqlParameter("@vGroupId", sGroupId);
                    arParms[4] = new SqlParameter("@start_record", "");
                    arParms[5] = new SqlParameter("@end_record", "");
                    arParms[6] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[6].Direction = ParameterDirection.Output;

                    dsPump = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_GetSitePumps", arParms);
                }
                else if (dsRet.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    int startRecord;
                    int endRecord;
                    // Turns a zero-based page index into an inclusive one-based record range. For
                    // example, page 2 with size 10 gives start 21 and end 30, and page 0 gives 1
                    // to 10.
                    startRecord = (currentPageindex * pageSize) + 1;
                    endRecord = (currentPageindex * pageSize) + pageSize;
                    // The out parameter gets 0 here and is replaced once the procedure's output
                    // total is read after the branch.
                    totalResults = 0;
                    arParms = new SqlParameter[7];
                    arParms[0] = new SqlParameter("@vSiteId", SqlDbType.VarChar);
                    arParms[0].Value = sSiteId;
                    arParms[1] = new SqlParameter("@vSortBy", SqlDbType.VarChar);
                    arParms[1].Value = sSortExpression;
                    arParms[2] = new SqlParameter("@vSortDirection", SqlDbType.VarChar);
                    arParms[2].Value = sSortDirection;
                    arParms[3] = new SqlParameter("@vGroupId", sGroupId);
                    arParms[4] = new SqlParameter("@start_record", startRecord);
                    arParms[5] = new SqlParameter("@end_record", endRecord);
                    arParms[6] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[6].Direction = ParameterDirection.Output;

                    // Same parameter layout as the other branch, but with real record bounds and a
                    // different procedure name.
                    dsPump = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSitePumps", arParms);
                }
                // Copies the @no_results_total output the procedure set into totalResults, for the
                // caller to use in paging; the DataSet is returned alongside it.
                totalResults = (System.Convert.ToInt32(arParms[6].Value));
                return (dsPump);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// To retrieve the Sites
        /// </summary>
        /// <returns></returns>
        public DataSet GetSiteIdForPumps(string sGroupId)
        {
            try
            {
                // Only the group id is sent; the procedure returns the site list for that group.
                SqlParameter arParm = new SqlParameter("@vGroupID", sGroupId);

                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSiteidForGroup", arParm));
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// To retrieve the Sites
        /// </summary>
        /// <returns></returns>
        public DataSet GetSiteIdForPumps1(string sGroupId,string stype)
        {
            try
            {
                // Same group id as GetSiteIdForPumps plus a type value, sent to a different
                // procedure.
                SqlParameter[] arParms = new SqlParameter[2];
                arParms[0] = new SqlParameter("@vGroupID", sGroupId);
                arParms[1] = new SqlParameter("@vtype", stype);
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSiteidForGroup_ScedulerStatus", arParms));
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// To retrieve the Sites
        /// </summary>
        /// <returns></returns>
        public DataSet ImportCardsFromFSC()
        {
            try
            {
                // No parameters are sent; the result is whatever the procedure selects.
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_SelectSitesToImportCards"));
            }
            catch
            {
                throw;
            }
        }
       
        /// <summary>
        /// To get product id
        /// </summary>
        /// <returns></returns>
        public DataSet GetProdId()
        {
            try
            {
                // Reports.RetriveProduct calls the same procedure through the overload that takes
                // no CommandType.
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetProducts"));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// To retrieve Table Details
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public DataSet GetTable(string TableName)
        {
            try
            {
                // TableName goes in as a bare value rather than a SqlParameter, so the overload
                // without CommandType is used. StatusAndRestrictionConfig.GetData calls this
                // procedure in the same form.
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_GetTableDatas", TableName));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// To Insert Site Pumps
        /// </summary>
        /// <param name="arInputParms"></param>
        /// <returns></returns>
        public long InsertSitePumps(string[] arInputParms)
        {
            try
            {
                SqlParameter[] arParms = null;

                // Needs arInputParms with at least 15 entries. Indexes 0 to 14 map in order to
                // SiteID, Pump, Hose1 to Hose8, IsNew, LoginName, OldPumpID, inChgTimeStamp and
                // vOPMode; fewer entries throw IndexOutOfRangeException.
                arParms = new SqlParameter[16];
                arParms[0] = new SqlParameter("@SiteID", SqlDbType.NVarChar);
                arParms[0].Value = arInputParms[0];
                arParms[1] = new SqlParameter("@Pump", SqlDbType.NVarChar);
                arParms[1].Value = arInputParms[1];
                arParms[2] = new SqlParameter("@Hose1", SqlDbType.NVarChar);
                arParms[2].Value = arInputParms[2];
                arParms[3] = new SqlParameter("@Hose2", SqlDbType.NVarChar);
                arParms[3].Value = arInputParms[3];
                arParms[4] = new SqlParameter("@Hose3", SqlDbType.NVarChar);
                arParms[4].Value = arInputParms[4];
                arParms[5] = new SqlParameter("@Hose4", SqlDbType.NVarChar);
                arParms[5].Value = arInputParms[5];
                arParms[6] = new SqlParameter("@Hose5", SqlDbType.NVarChar);
                arParms[6].Value = arInputParms[6];
                arParms[7] = new SqlParameter("@Hose6", SqlDbType.NVarChar);
                arParms[7].Value = arInputParms[7];
                arParms[8] = new SqlParameter("@Hose7", SqlDbType.NVarChar);
                arParms[8].Value = arInputParms[8];
                arParms[9] = new SqlParameter("@Hose8", SqlDbType.NVarChar);
                arParms[9].Value = arInputParms[9];
                arParms[10] = new SqlParameter("@IsNew", SqlDbType.NVarChar);
                arParms[10].Value = arInputParms[10];
                arParms[11] = new SqlParameter("@LoginName", SqlDbType.NVarChar);
                arParms[11].Value = arInputParms[11];
                arParms[12] = new SqlParameter("@OldPumpID", SqlDbType.NVarChar);
                arParms[12].Value = arInputParms[12];
                // The string at index 13 is assigned to a BigInt parameter, so it must hold text
                // that converts to a 64-bit integer when the command runs.
                arParms[13] = new SqlParameter("@inChgTimeStamp", SqlDbType.BigInt);
                arParms[13].Value = arInputParms[13];
                arParms[14] = new SqlParameter("@vOPMode", SqlDbType.VarChar);
                arParms[14].Value = arInputParms[14];
                // Output only; no value is set before the call, and it is read back after
                // ExecuteNonQuery.
                arParms[15] = new SqlParameter("@bTimeStamp", SqlDbType.BigInt);
                arParms[15].Direction = ParameterDirection.Output;

                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SavePumpConfiguration", arParms);
                // A DBNull output yields 0 instead of a conversion error; any other value is
                // converted with Convert.ToInt64 and returned.
                if (System.DBNull.Value != arParms[15].Value)
                {
                    return (System.Convert.ToInt64(arParms[15].Value));
                }
                else
                {
                    return (0);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// To Update Pump Details
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet UpdateSitePumps(SqlParameter[] arParms)
        {
            try
            {
                // The caller builds the parameters; the overload used here takes the procedure
                // name without a CommandType argument.
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_UpdatePumps", arParms));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Update Audit Scheduler info
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet UpdateAuditrScheduler(SqlParameter[] arParms)
        {
            try
            {
                // Same pattern as UpdateSitePumps, but it runs Ous_EventUpdate with the caller's
                // array.
                return (SqlHelper.ExecuteDataset(_ConnString, "Ous_EventUpdate", arParms));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To retrieve Pump Infomation
        /// </summary>
        /// <param name="sPumpId"></param>
        /// <param name="siteID"></param>
        /// <returns></returns>
        public DataSet GetPumpInformation(string sPumpId, string siteID)
        {
            try
            {
                SqlParameter[] arParms = null;

                arParms = new SqlParameter[2];

                // Both ids are sent as NVarChar, site id first and pump id second, although the
                // method takes the pump id first.
                arParms[0] = new SqlParameter("@vSiteId", SqlDbType.NVarChar);
                arParms[0].Value = (siteID);
                arParms[1] = new SqlParameter("@vPumpId", SqlDbType.NVarChar);
                arParms[1].Value = sPumpId;

                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetPumpInformation", arParms));
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// To retrieve the Sites
        /// </summary>
        /// <returns></returns>
        public DataSet GetSites()
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_SelectSites"));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To retrieve the Tanks to Hose mapping of a Site
        /// </summary>
        /// <returns></returns>
        public DataSet GetHose(string sSiteId)
        {
            try
            {
                // Single site id parameter with its type inferred from the string.
                SqlParameter arParm = new SqlParameter("@vSiteId", sSiteId);

                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetTankstoHoseMapping", arParm));
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// To Check the Pump of a Site
        /// </summary>
        /// <param name="sPumpId"></param>
        /// <returns></returns>
        public int CheckPumps(string sPumpId, string sSiteId)
        {
            try
            {
                SqlParameter[] arParms = null;

                arParms = new SqlParameter[3];

                arParms[0] = new SqlParameter("@vSiteId", SqlDbType.NVarChar);
                arParms[0].Value = sSiteId;
                arParms[1] = new SqlParameter("@vPumpId", SqlDbType.NVarChar);
                arParms[1].Value = sPumpId;
                // Output parameter holding the procedure's check result, read back after
                // ExecuteNonQuery; no rows are returned to the caller.
                arParms[2] = new SqlParameter("@iResult", SqlDbType.Int);
                arParms[2].Direction = ParameterDirection.Output;

                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CheckPumps", arParms);
                // Converted with ToInt16 and then widened to int, so the value must fit in -32768
                // to 32767.
                return (System.Convert.ToInt16(arParms[2].Value));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
