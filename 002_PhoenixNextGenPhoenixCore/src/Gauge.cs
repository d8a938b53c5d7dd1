/*
 * Wraps gauge-related stored procedures in methods that each return a DataSet from SqlHelper. The
 * constructor decrypts the connection string from the app settings into a static field that all
 * instances share. Every query method reads that field, so at least one Gauge must be constructed
 * first; otherwise the calls get an empty connection string. Each method fills a SqlParameter
 * array or passes raw values, runs one procedure, and rethrows any exception to the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PhoenixNextGen.PhoenixDAL;

namespace PhoenixNextGen.PhoenixCore
{
	public class Gauge
	{
        /// <summary>
        /// Static, so every construction overwrites the value for all instances. It stays empty
        /// until the first Gauge is created.
        /// </summary>
        public static string _ConnString = string.Empty;

		public Gauge()
		{
            // A missing "ConnectionString" key makes AppSettings return null, so ToString throws
            // NullReferenceException and the object is never built.
            _ConnString = PhoenixNextGen.CommonServices.CommonBL.Decrypt(System.Configuration.ConfigurationManager.AppSettings["ConnectionString"].ToString());
		}

		~Gauge()
		{

		}


        public DataSet GetTable(string TableName)
        {

            DataSet ds;
            try
            {
                // Uses the overload that takes parameter values rather than SqlParameter objects
                // or a CommandType, passing the table name straight to stp_GetTableDatas.
                ds = SqlHelper.ExecuteDataset(_ConnString, "stp_GetTableDatas", TableName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Brings back a list of GaugeTypes
        /// </summary>
        /// <param name="prodedition">Vapor or Phoenix only</param>
        /// <returns>dataset of general table values</returns>
        public DataSet GetGaugeTypes(string prodedition)
        {
            try
            {

                SqlParameter[] commandParameters = new SqlParameter[1];

                // VarChar here, while the site queries use NVarChar parameters.
                commandParameters[0] = new SqlParameter("@vProdEdition", SqlDbType.VarChar);
                commandParameters[0].Value = prodedition;

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "GetGaugeType", commandParameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Returns all ATG sites that do not have a gauge record
        /// </summary>
        /// <param name="sGroupId">GroupId</param>
        /// <returns>List of sites</returns>
        public DataSet GetSitesForATG(string sGroupId)
        {
            try
            {
                SqlParameter[] commandParameters = null;
                commandParameters = new SqlParameter[2];
                // @vType is fixed to "ATG". Sites without an ATG go through GetSitesForNOATG
                // instead, which calls a different procedure with only the group id.
                commandParameters[0] = new SqlParameter("@vType", SqlDbType.NVarChar);
                commandParameters[0].Value = "ATG";
                commandParameters[1] = new SqlParameter("@vGroupID", SqlDbType.NVarChar);
                commandParameters[1].Value = sGroupId;
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSitesForScheduler", commandParameters);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns all Non ATG sites that do not have a gauge record
        /// </summary>
        /// <param name="sGroupId">GroupId</param>
        /// <returns>List of sites</returns>
        public DataSet GetSitesForNOATG(string sGroupId)
        {
            try
            {
                SqlParameter[] commandParameters = null;
                commandParameters = new SqlParameter[1];
                // No type argument is passed, so this calls stp_GetSitesForNoATG with the group id
                // alone.
                commandParameters[0] = new SqlParameter("@vGroupID", SqlDbType.NVarChar);
                commandParameters[0].Value = sGroupId;
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSitesForNoATG", commandParameters);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts an entry for a SiteGauge
        /// </summary>
        /// <param name="arInputParms">Array of input parameters for the record</param>
        /// <returns>dataset returned by the insert</returns>
        public DataSet InsertSiteGauge(string[] arInputParms)
        {
            try
            {
                SqlParameter[] commandParameters = null;
                // arInputParms must hold at least 13 entries in this fixed order; a shorter array
                // throws IndexOutOfRangeException before the database is reached. Entries past
                // index 12 are ignored.
                commandParameters = new SqlParameter[13];
                commandParameters[0] = new SqlParameter("@SiteID", SqlDbType.NVarChar);
                commandParameters[0].Value = arInputParms[0];
                commandParameters[1] = new SqlParameter("@GaugeType", SqlDbType.SmallInt);
                // The SmallInt parameters receive the raw strings, so a non-numeric value such as
                // "abc" only fails when the command executes.
                commandParameters[1].Value = arInputParms[1];
                commandParameters[2] = new SqlParameter("@ConnectMethod", SqlDbType.SmallInt);
                commandParameters[2].Value = arInputParms[2];
                commandParameters[3] = new SqlParameter("@SwitchStr", SqlDbType.NVarChar);
                commandParameters[3].Value = arInputParms[3];
                commandParameters[4] = new SqlParameter("@QueryAfterPoll", SqlDbType.Bit);
                // Convert.ToBoolean accepts "True" or "false" in any case and turns null into
                // false, but "1" or "yes" throws FormatException. The same rule applies to index
                // 12.
                commandParameters[4].Value = Convert.ToBoolean(arInputParms[4]);
                commandParameters[5] = new SqlParameter("@Port", SqlDbType.NVarChar);
                commandParameters[5].Value = arInputParms[5];
                commandParameters[6] = new SqlParameter("@Baud", SqlDbType.NVarChar);
                commandParameters[6].Value = arInputParms[6];
                commandParameters[7] = new SqlParameter("@Parity", SqlDbType.NVarChar);
                commandParameters[7].Value = arInputParms[7];
                commandParameters[8] = new SqlParameter("@Length", SqlDbType.NVarChar);
                commandParameters[8].Value = arInputParms[8];
                commandParameters[9] = new SqlParameter("@StopBits", SqlDbType.NVarChar);
                commandParameters[9].Value = arInputParms[9];
                commandParameters[10] = new SqlParameter("@GaugePhone", SqlDbType.NVarChar);
                commandParameters[10].Value = arInputParms[10];
                commandParameters[11] = new SqlParameter("@SecCode", SqlDbType.NVarChar);
                commandParameters[11].Value = arInputParms[11];
                commandParameters[12] = new SqlParameter("@SupportsRec", SqlDbType.Bit);
                commandParameters[12].Value = Convert.ToBoolean(arInputParms[12]);
                 


                // Unlike GetGaugeTypes, this call passes no CommandType and hands the procedure
                // name plus the parameter array to SqlHelper.
                return   SqlHelper.ExecuteDataset(_ConnString, "stp_InsertSiteGauge", commandParameters);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }


	}
}
