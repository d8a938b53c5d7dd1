/*
 * Wraps stored procedures for tank sites, alarms, inventory, products and ATG polling. Each public
 * method copies its arguments into SqlParameter values, hands them to SqlHelper, and returns the
 * DataSet, scalar, affected count or output value it gets back. All methods share the static
 * connection string that the constructor decrypts from the ConnectionString app setting, so a
 * Tanks must be constructed before any call. The paged GetATGData first calls GetSystemName and
 * uses the returned system type to choose between two procedures and their paging arguments. Every
 * catch block rethrows to the caller.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;

using PhoenixNextGen.CommonServices;
using PhoenixNextGen.PhoenixDAL;


namespace PhoenixNextGen.PhoenixCore
{
    public class Tanks
    {

        /// <summary>
        /// Static, so one value is shared by every Tanks instance. It is empty until the first
        /// constructor runs, and each later construction overwrites it for all instances.
        /// </summary>
        public static string _ConnString = string.Empty;
        
        /// <summary>
        /// Reads and decrypts the setting on every construction. If the ConnectionString key is
        /// absent, AppSettings yields null and the ToString call throws NullReferenceException
        /// before the field changes.
        /// </summary>
        public Tanks()
        {
            //get The connection string
            _ConnString = CommonBL.Decrypt(ConfigurationManager.AppSettings["ConnectionString"].ToString());
        }

        ~Tanks() {
        
        }

        /// <summary>
        /// Runs the restriction procedure with no parameters and returns all of its result sets
        /// unchanged.
        /// </summary>
        public DataSet GetProdId()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetProRestriction");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public DataSet GetAlarmData(string sortDirection, string sortBy, string groupId, string siteID) {
            DataSet dsAlarmData = null;
            try
            {
                SqlParameter[] param = { new SqlParameter("@vSortBy", SqlDbType.VarChar, 40),
                                       new SqlParameter("@vSortDirection", SqlDbType.VarChar, 40),
                                       new SqlParameter("@vGroupId", SqlDbType.VarChar, 5),
                                       new SqlParameter("@vSiteId", SqlDbType.VarChar, 5) };
                param[0].Value = sortBy;
                param[1].Value = sortDirection;
                param[2].Value = groupId;
                param[3].Value = siteID;
                dsAlarmData = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetAlarmData", param);
                return dsAlarmData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // By the time finally runs, the return value has already been taken from the
                // local. Nulling it here does not change what the caller receives.
                dsAlarmData = null;
            }
        }

        public DataSet UpdateSiteTanks(string sSiteId, string sTankId, string sProdId, string sPrimaryTankId, string sPrimBlendPercentage, string sSecondaryTankId, string sTtype, string sOldTankId, string sUserName, string timeStamp)
        {
            try
            {
                // Site, tank and product ids are declared with length 4, the other tank ids and
                // type with 5, and the login name with 30. The blend percentage travels as text,
                // not as a number.
                SqlParameter[] param = { new SqlParameter("@SiteId", SqlDbType.VarChar, 4),
                                       new SqlParameter("@TankId", SqlDbType.VarChar, 4),
                                       new SqlParameter("@ProdId", SqlDbType.VarChar, 4),
                                       new SqlParameter("@PrimaryTankId", SqlDbType.VarChar, 5),
                                       new SqlParameter("@PrimBlendPercentage", SqlDbType.VarChar, 5),
                                       new SqlParameter("@SecondaryTankId", SqlDbType.VarChar, 5),
                                       new SqlParameter("@Ttype", SqlDbType.VarChar, 5),
                                       new SqlParameter("@OldTankId", SqlDbType.VarChar, 5),
                                       new SqlParameter("@LoginName", SqlDbType.VarChar, 30),
                                       new SqlParameter("@inChgTimeStamp",  SqlDbType.BigInt) };

                param[0].Value = sSiteId;
                param[1].Value = sTankId;
                param[2].Value = sProdId;
                param[3].Value = sPrimaryTankId;
                param[4].Value = sPrimBlendPercentage;
                param[5].Value = sSecondaryTankId;
                param[6].Value = sTtype;
                param[7].Value = sOldTankId;
                param[8].Value = sUserName;
                // The timestamp arrives as a string but its parameter is BigInt. It must hold an
                // integer, for example "1234567", for the conversion to succeed when the command
                // executes.
                param[9].Value = timeStamp;
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_UpdateTanks", param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Method to update the ATG Scheduler details
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet UpdateATGScheduler(SqlParameter[] arParms)
        {
            try
            {
                // Passes the caller's array straight through without a CommandType argument, so
                // the names, types and values in arParms must already match what the procedure
                // expects.
                return SqlHelper.ExecuteDataset(_ConnString, "stp_ATGUpdateScheduler", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method to delete the ATG Poll ID
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet DeleteATGPollId(SqlParameter[] arParms)
        {
            try
            {
                // Like UpdateATGScheduler, this relies entirely on the caller-built parameter
                // array to identify what to delete.
                return SqlHelper.ExecuteDataset(_ConnString, "stp_DeleteATGEvent_Master", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method to delete the Site inventory which is newly added but not saved
        /// </summary>
        /// <param name="siteID"></param>
        /// <param name="productHeight"></param>
        public void DeleteSiteInventory(string siteID, string productHeight)
        {
            try
            {
                SqlParameter[] param = null;
                param = new SqlParameter[2];
                // Both values are sent as NVarChar, product height included, so any numeric
                // handling of the height happens inside the procedure.
                param[0] = new SqlParameter("@SiteId", SqlDbType.NVarChar);
                param[0].Value = siteID;
                param[1] = new SqlParameter("@ProductHeight", SqlDbType.NVarChar);
                param[1].Value = productHeight;
                SqlHelper.ExecuteNonQuery(_ConnString, "stp_DeleteSiteInventory", param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method to delete the current inventory by Date and Tank ID
        /// </summary>
        /// <param name="type"></param>
        /// <param name="siteID"></param>
        /// <param name="tankId"></param>
        /// <param name="date"></param>
        /// <param name="userName"></param>
        public void DeleteInventory(string type,string siteID, string tankId, string date, string userName)
        {
            try
            {
                // Keeps only the first 16 characters, so a value shaped like yyyy-MM-dd HH:mm:ss
                // is cut to minute precision. A date string shorter than 16 characters makes
                // Substring throw ArgumentOutOfRangeException.
                string str = date.Substring(0, 16);
                SqlParameter[] param = null;

                param = new SqlParameter[5];
                param[0] = new SqlParameter("@SiteId", SqlDbType.NVarChar);
                param[0].Value = siteID;
                param[1] = new SqlParameter("@TankId", SqlDbType.NVarChar);
                param[1].Value = tankId;
                param[2] = new SqlParameter("@Date", SqlDbType.DateTime);
                // Convert.ToDateTime parses with the current culture, so the truncated text must
                // be in a format that culture accepts.
                param[2].Value = Convert.ToDateTime(str);
                param[3] = new SqlParameter("@Type", SqlDbType.VarChar);
                param[3].Value = type;
                param[4] = new SqlParameter("@vUserName", SqlDbType.VarChar);
                param[4].Value = userName;
                // The affected-row result is discarded; the caller only learns of failure through
                // an exception.
                SqlHelper.ExecuteNonQuery(_ConnString, "stp_DeleteInventoryData", param);
                
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// This function delete the Sites Tables
        /// </summary>
        /// <param name="pSiteTanks"></param>
        /// <returns></returns>
        public int DeleteSiteTanks(string pSiteTanks, string userName, string TankId)
        {
            SqlParameter[] param;
            int iReover;
            try
            {
                param = null;
                param = new SqlParameter[3];
                param[0] = new SqlParameter("@SiteId", SqlDbType.NVarChar);
                param[0].Value = pSiteTanks;
                param[1] = new SqlParameter("@UserName", SqlDbType.NVarChar);
                param[1].Value = userName;
                param[2] = new SqlParameter("@TankId", SqlDbType.NVarChar);
                param[2].Value = TankId;
                // The three strings are passed directly as positional values in the order site,
                // user name, tank id. CommonBL.GetInt converts the scalar the procedure returns
                // into the method's int result.
                iReover = CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteSiteTanks", pSiteTanks,userName,TankId));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return iReover;
        }
		/// <summary>
        /// THis function insert into Site Tanks
        /// </summary>
        /// <param name="arInputParms"></param>
        /// <returns></returns>
        public int InsertSiteTanks(string[] arInputParms)
        {
            try
            {
                // Expects at least nine elements, in the order site, tank, product description,
                // primary tank, blend percentage, secondary tank, type, group, user name.
                SqlParameter[] param = null;
                param = new SqlParameter[9];
                param[0] = new SqlParameter("@SiteID", SqlDbType.NVarChar);
                param[0].Value = arInputParms[0];
                param[1] = new SqlParameter("@TankId", SqlDbType.NVarChar);
                param[1].Value = arInputParms[1];
                param[2] = new SqlParameter("@ProdId_Desc", SqlDbType.NVarChar);
                param[2].Value = arInputParms[2];
                param[3] = new SqlParameter("@PrimaryTankId", SqlDbType.NVarChar);
                // An empty string at index 3, 4 or 5 becomes DBNull, so optional manifold fields
                // are stored as NULL rather than as empty text. A null element at these indexes
                // throws NullReferenceException from the Equals call.
                if (arInputParms[3].Equals(string.Empty))
                {
                    param[3].Value = DBNull.Value;
                }
                else
                {
                    param[3].Value = arInputParms[3];
                }
                // Declared Real, so a non-empty string here must convert to a floating-point
                // number, such as "50" or "12.5", when the command executes.
                param[4] = new SqlParameter("@PrimBlendPercentage", SqlDbType.Real);
                if (arInputParms[4].Equals(string.Empty))
                {
                    param[4].Value = DBNull.Value;
                }
                else
                {
                    param[4].Value = arInputParms[4];
                }
                param[5] = new SqlParameter("@SecondaryTankId", SqlDbType.NVarChar);
                if (arInputParms[5].Equals(string.Empty))
                {
                    param[5].Value = DBNull.Value;
                }
                else
                {
                    param[5].Value = arInputParms[5];
                }
                // The type string is converted to SmallInt at execution, so it must be a whole
                // number within the Int16 range.
                param[6] = new SqlParameter("@Ttype", SqlDbType.SmallInt);
                param[6].Value = arInputParms[6];
                param[7] = new SqlParameter("@SSGrp", SqlDbType.NVarChar);
                param[7].Value = arInputParms[7];
                param[8] = new SqlParameter("@UserName", SqlDbType.NVarChar);
                param[8].Value = arInputParms[8];
                // Returns whatever count ExecuteNonQuery reports for the insert.
                return SqlHelper.ExecuteNonQuery(_ConnString, "stp_InsertSiteTanks", param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This function return the AGT Poll ID
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public DataSet GetATGData(string TableName)
        {
            DataSet dsALlEvent;
            try
            {
                // The table name is sent as the single positional value for the procedure, and the
                // resulting DataSet is returned as is.
                dsALlEvent = SqlHelper.ExecuteDataset(_ConnString, "stp_GetATGEventData", TableName);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return dsALlEvent;
        }
        /// <summary>
        /// This function return the Site Tank Details
        /// </summary>
        /// <param name="TankId"></param>
        /// <param name="SiteId"></param>
        /// <returns></returns>
        public DataSet GetSiteTankDetails(string TankId, string SiteId)
        {
            try
            {
                SqlParameter[] param = null;
                param = new SqlParameter[2];
                // The method takes TankId first, but @vSiteId is built first, so the two arguments
                // are swapped into procedure order here.
                param[0] = new SqlParameter("@vSiteId", SqlDbType.NVarChar);
                param[0].Value = SiteId;
                param[1] = new SqlParameter("@vTankId", SqlDbType.NVarChar);
                param[1].Value = TankId;
                return SqlHelper.ExecuteDataset(_ConnString, "stp_GetSiteTanksDetails", param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This function returns the Site Tanks
        /// </summary>
        /// <param name="SiteId"></param>
        /// <returns></returns>
        public DataSet GetSitetanks(string SiteId)
        {
            try
            {
                SqlParameter[] param = null;
                param = new SqlParameter[1];
                param[0] = new SqlParameter("@vSiteId", SqlDbType.NVarChar);
                param[0].Value = SiteId;
                // Filters by site only and returns every tank result set the procedure produces
                // for that site.
                return SqlHelper.ExecuteDataset(_ConnString, "stp_GetSiteTanks", param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method to get the Associates Tank Product
        /// </summary>
        /// <param name="tankID">tankID</param>
        /// <param name="siteID">siteID</param>
        /// <returns>Dataset</returns>
        public DataSet GetManifoldMasterProduct(string tankID,string siteID)
        {
            try
            {
                // Create Instance to populate the SqlParameter array
                SqlParameter[] param = null;

                param = new SqlParameter[2];
                // Unlike GetSiteTankDetails, this procedure receives the tank id first and the
                // site id second.
                param[0] = new SqlParameter("@vTankId", SqlDbType.NVarChar);
                param[0].Value = tankID;
                param[1] = new SqlParameter("@vSiteId", SqlDbType.NVarChar);
                param[1].Value = siteID;
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetManifoldMasterProduct", param);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// This function returns the data of the given table
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public DataSet GetTable(string TableName)
        {
            DataSet dsALlEvent;
            try
            {
                // Sends TableName as a value to the procedure rather than building any SQL text in
                // this class.
                dsALlEvent = SqlHelper.ExecuteDataset(_ConnString, "stp_GetTableDatas", TableName);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return dsALlEvent;
        }

        public DataSet GetTankData(string sSiteId)
        {
            SqlParameter param;
            DataSet dsTank;

            try
            {
                // Uses the name/value constructor, so the parameter type is inferred from the
                // string value rather than declared explicitly.
                param = new SqlParameter("@vSiteId", sSiteId);
                dsTank = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSiteTankData", param);
            }
            catch
            {
                throw;
            }
            return dsTank;
        }

        public DataSet GetATGData(int currentPageindex, int pageSize, out int totalResults, string sSiteId, int iType, string sortDirection, string sortBy)
        {
            try
            {
                SqlParameter[] param = null;
                
                DataSet dsATG = new DataSet();
                DataSet dssys = new DataSet();
                
                // Each call makes an extra round trip to read the system type. The first row of
                // the first table must contain a SYSTEM_TYPE column, or the index lookups below
                // throw.
                dssys = GetSystemName();
                
               // For this system type, start and end record are sent as empty strings, so no page
               // bounds reach the procedure. The currentPageindex and pageSize arguments are not
               // used in this branch.
               if (dssys.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    totalResults = 0;
                    param = new SqlParameter[7];
                    param[0] = new SqlParameter("@vSiteId", sSiteId);
                    param[1] = new SqlParameter("@iType", iType);
                    param[2] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 40);
                    param[2].Value = sortBy;
                    param[3] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 40);
                    param[3].Value = sortDirection;
                    param[4] = new SqlParameter("@start_record", "");
                    param[5] = new SqlParameter("@end_record", "");
                    param[6] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    param[6].Direction = ParameterDirection.Output;
                    dsATG = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_GetATGData", param);
                }
                else if (dssys.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    int iStart;
                    int iEnd;
                    // The page index is zero-based and the bounds are inclusive. For example, page
                    // 2 with pageSize 10 gives iStart 2*10+1 = 21 and iEnd 2*10+10 = 30.
                    iStart = currentPageindex * pageSize + 1;
                    iEnd = (currentPageindex) * pageSize + pageSize;
                    totalResults = 0;
                    param = new SqlParameter[7];
                    param[0] = new SqlParameter("@vSiteId", sSiteId);
                    param[1] = new SqlParameter("@iType", iType);
                    param[2] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 40);
                    param[2].Value = sortBy;
                    param[3] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 40);
                    param[3].Value = sortDirection;
                    param[4] = new SqlParameter("@start_record", iStart);
                    param[5] = new SqlParameter("@end_record", iEnd);
                    param[6] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    // Marking @no_results_total as output lets the procedure report the full row
                    // count alongside the single page it returns.
                    param[6].Direction = ParameterDirection.Output;
                    dsATG = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetATGData", param);
                }
                // Reads the output parameter only after execution, when SqlClient has filled it.
                // That value replaces the 0 assigned earlier in either branch.
                totalResults = Convert.ToInt32(param[6].Value);
                return dsATG;
            }
            catch
            {
                throw;
            }
        }
		
     /// <summary>
     ///   This method calls the stored procedure and gets the system type  && checking dualmode
     /// </summary>
     public DataSet GetSystemName()
     {
         try
         {
             // Takes no parameters. Its first table's first row supplies the SYSTEM_TYPE that the
             // paged GetATGData branches on.
             return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_getSystemType");
         }
         catch (Exception ex)
         {
             throw ex;
         }

     }

     public DataTable GetSites()
     {
         try
         {
             // Returns only the first table of the result. Any further result sets the procedure
             // produces are dropped, and a procedure returning no table makes the Tables[0] lookup
             // throw.
             DataTable resDT = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSites").Tables[0];
             return resDT;
         }
         catch
         {
             throw;
         }
     }

     /// <summary>
     /// This method save the ATG Poll request to queue
     /// </summary>
     /// <param name="objParam"></param>
     /// <returns></returns>
     public object SaveATGPollRequest(SqlParameter[] objParam)
     {
        try
        {
            // Returns the procedure's scalar result as a raw object, leaving the conversion to the
            // caller, whose parameter array must match the procedure.
            return SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_SaveATGPollRequest", objParam);
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// This method gets table with the list of products
    /// </summary>
    /// <returns></returns>
    public DataSet RetriveProducts()
    {
        try
        {
            // Runs without parameters and returns every result set the procedure produces.
            return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_RetrieveProducts");
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// This method gets the ATG Poll request status
    /// </summary>
    /// <param name="objParam"></param>
    /// <returns></returns>
    public object GetATGPollStatus(SqlParameter[] objParam)
    {
        try
        {
            // As with SaveATGPollRequest, the caller builds the parameters and interprets the
            // returned object.
            return SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_GetATGPollStatus", objParam);
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// This method checks whether the tank is available in TANKS and return the result
    /// 1–available in tanks
    /// 0–not available in tanks
    /// -1 –soem error occurs while excuting
    /// </summary>
    /// <param name="sTankId"></param>
    /// <param name="sSiteId"></param>
    /// <returns></returns>
    public int CheckTanks(string sTankId, string sSiteId)
    {
        try
        {
            
          // The result comes back through the @iResult output parameter, not a result set, so
          // ExecuteNonQuery is enough. Its value is narrowed to Int16 and then widened to the int
          // return value.
          SqlParameter[] param = new SqlParameter[3];
          param[0] = new SqlParameter("@vSiteId",SqlDbType.NVarChar);
          param[0].Value = sSiteId;
          param[1] = new SqlParameter("@vTankId",SqlDbType.NVarChar);
          param[1].Value = sTankId;
          param[2] = new SqlParameter("@iResult", SqlDbType.Int);
          param[2].Direction = ParameterDirection.Output;
          SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CheckTanks", param);
          return Convert.ToInt16(param[2].Value);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// This function chec deduplication for inserting Inventroy ldata
    /// </summary>
    /// <param name="sSiteId"></param>
    /// <param name="sTankId"></param>
    /// <param name="sDate"></param>
    /// <param name="sType"></param>
    /// <returns></returns>
    public int CheckATGDatas(string sSiteId, string sTankId, string sDate, string sType)
    {
        try
        {

            // Unlike DeleteInventory, the date is sent as VarChar text without truncation or
            // parsing, so any comparison format is up to the procedure.
            SqlParameter[] param = new SqlParameter[5];
            param[0] = new SqlParameter("@SiteId", SqlDbType.VarChar);
            param[0].Value = sSiteId;
            param[1] = new SqlParameter("@TankId", SqlDbType.VarChar);
            param[1].Value = sTankId;
            param[2] = new SqlParameter("@Date", SqlDbType.VarChar);
            param[2].Value = sDate;
            param[3] = new SqlParameter("@Type", SqlDbType.VarChar);
            param[3].Value = sType;
            param[4] = new SqlParameter("@iResult", SqlDbType.Int);
            param[4].Direction = ParameterDirection.Output;
            SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CheckATGData", param);
            // Reads the output flag after execution and converts it through Int16, matching the
            // handling in CheckTanks.
            return Convert.ToInt16(param[4].Value);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
  }
}
