/*
 * Wraps report-related stored procedures. InsertReport registers a report and returns the
 * procedure's RETURN value, RptModule and GetReports list reports with caller-chosen sorting, and
 * the other methods load site, account, card, card type and product lists as DataSets. The
 * constructor decrypts the ConnectionString app setting into a static _ConnString of its own,
 * separate from the one in Pumps, so a Reports instance must exist before any method reaches the
 * database. Exceptions pass straight to the caller.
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
    /// This clslass facilitates the retrieval of data pertaining to Reports
    /// </summary>
    public class Reports
    {
        /// <summary>
        /// Static and shared by all Reports instances; every constructor call rewrites it with the
        /// freshly decrypted value.
        /// </summary>
        public static string _ConnString = string.Empty;

        /// <summary>
        /// Sets the connection string
        /// </summary>
        public Reports()
        {
            // Fails with a null reference if the ConnectionString appSetting is missing, before
            // the field is assigned.
            _ConnString = CommonBL.Decrypt(ConfigurationManager.AppSettings["ConnectionString"].ToString());
        }
        
        /// <summary>
        /// Destructor method
        /// </summary>
        ~Reports()
        {

        }
        /// <summary>
        /// Method to Insert Report records
        /// </summary>
        /// <param name="sReportName"></param>
        /// <param name="SModuleName"></param>
        /// <param name="sReportFileName"></param>
        /// <param name="iTypeofReport"></param>
        /// <returns></returns>
        public int InsertReport(string sReportName,string SModuleName,string sReportFileName,int iTypeofReport,string sLoginName,string sCardFilter)
        {
            try
            {



                SqlParameter[] arParms = null;
                // Seven parameters: six inputs plus one slot at index 5 that receives the
                // procedure's return value.
                arParms = new SqlParameter[7];
                arParms[0] = new SqlParameter("@ReportName", sReportName);
                arParms[1] = new SqlParameter("@ModuleName", SModuleName);
                arParms[2] = new SqlParameter("@ReportFile", sReportFileName);
                arParms[3] = new SqlParameter("@Type", iTypeofReport);
                arParms[4] = new SqlParameter("@vLoginName", sLoginName);
                // ReturnValue direction captures the integer the procedure RETURNs, not a result
                // set or an OUTPUT parameter.
                arParms[5] = new SqlParameter("@iReturnVal", SqlDbType.Int, 2);
                arParms[5].Direction = ParameterDirection.ReturnValue;
                arParms[6] = new SqlParameter("@CardFilter", sCardFilter);

                // Execute the Stored Procedure
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_rptInsertReport", arParms);
                // Reads the captured return value after execution and converts it to int for the
                // caller.
                return (System.Convert.ToInt32(arParms[5].Value));

            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// To retrieve All the Report Details based on Module Name and Sorting
        /// </summary>
        /// <param name="ModuleName"></param>
        /// <param name="sortBy"></param>
        /// <param name="sortDirection"></param>
        /// <returns></returns>
        public DataSet RptModule(string ModuleName, string sortBy,string sortDirection,string grpID)
        {
            try
            {
                // Module, sort column, sort direction and group id are all sent as NVarChar; the
                // sorting values go through unchanged.
                SqlParameter[] arParms = null;
                arParms = new SqlParameter[4];
                arParms[0] = new SqlParameter("@ModuleName", SqlDbType.NVarChar);
                arParms[0].Value = ModuleName;
                arParms[1] = new SqlParameter("@SortBy", SqlDbType.NVarChar);
                arParms[1].Value = sortBy;
                arParms[2] = new SqlParameter("@SortDirection", SqlDbType.NVarChar);
                arParms[2].Value = sortDirection;
                arParms[3] = new SqlParameter("@vGroupID", SqlDbType.NVarChar);
                arParms[3].Value = grpID;
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_LoadReports", arParms));
            }
            catch
            {
                throw;
            }

        }
        /// <summary>
        /// To Retrieve Report details for the Scheduler
        /// </summary>
        /// <returns></returns>
        public DataSet GetReports(string sortBy, string sortDirection)
        {
            try
            {
                // Same sort inputs as RptModule, but with no module or group filter, passed to the
                // scheduler listing procedure.
                SqlParameter[] arParms = null;

                arParms = new SqlParameter[2];
                arParms[0] = new SqlParameter("@SortBy", SqlDbType.NVarChar);
                arParms[0].Value = sortBy;
                arParms[1] = new SqlParameter("@SortDirection", SqlDbType.NVarChar);
                arParms[1].Value = sortDirection;
              
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_LoadReportsForScheduler", arParms));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To retrieve Site details
        /// </summary>
        /// <returns></returns>
        public DataSet GetSiteDetails()
        {
            try
            {
                // No parameters are sent; every site row the procedure selects is returned.
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AllSiteDatas"));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// To retrieve Account Numbers
        /// </summary>
        /// <returns></returns>
        public DataSet GetAccNum()
        {

            try
            {
                // Parameterless call; the account numbers come from the procedure named
                // stp_AccountReprice.
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AccountReprice"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To retrieve Maintence Card Numbers
        /// </summary>
        /// <returns></returns>
        public DataSet GetMaintceCardNum()
        {

            try
            {
                // Parameterless call returning the maintenance card list.
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AllMaintenceCardDatas"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To retrieve Maintanance card Numbers
        /// </summary>
        /// <returns></returns>
        public DataSet GetMaintenAcctCardNum()
        {
            try
            {

                // Another parameterless card list, from a different procedure than
                // GetMaintceCardNum.
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AllCardMainTenDatas"));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Retrieve Card Types
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet GetCardtypeNum(SqlParameter[] arParms)
        {
            try
            {
               
                // The caller builds the parameter array, so its contents must match
                // stp_AllCardTypeDatas.
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AllCardTypeDatas", arParms));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// To Retrieve Product records
        /// </summary>
        /// <returns></returns>
        public DataSet RetriveProduct()
        {
            try
            {
                // Same procedure as Pumps.GetProdId, called through the overload that takes no
                // CommandType.
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_GetProducts"));
            }
            catch (Exception e)
            {
                throw e;
            }
        }







    }
}
