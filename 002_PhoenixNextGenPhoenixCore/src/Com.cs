/*
 * Wraps a set of stored procedures behind one class. Each public method builds or forwards a
 * SqlParameter array, hands it to SqlHelper with a procedure name and the shared connection
 * string, and returns the DataSet, reader, row or string that comes back. The connection string
 * lives in a static field that the constructor fills by decrypting the ConnectionString app
 * setting, so every instance shares the most recently decrypted value. Exceptions are caught only
 * to be rethrown, so the caller sees every database or conversion failure.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;

using PhoenixNextGen.CommonServices;
using PhoenixNextGen.PhoenixDAL;

namespace PhoenixNextGen.PhoenixCore
{
	public class Com
	{        
        /// <summary>
        /// Static, so it is shared by every Com instance. Every query method is an instance method,
        /// so the constructor has run at least once before any of them reads this value.
        /// </summary>
        public static string _ConnString = string.Empty;

        #region Constructor and Destructor

		public Com()
		{
            // AppSettings returns null for a missing key, so calling ToString on it throws
            // NullReferenceException and construction fails before any query can run.
            _ConnString = CommonBL.Decrypt(ConfigurationManager.AppSettings["ConnectionString"].ToString());
		}

        ~Com()
        {
        }

        #endregion

		/// <summary>
		/// Takes no parameters and returns whatever result sets stp_AllComDatas produces, with no
		/// filtering here.
		/// </summary>
		public DataSet GetTable()
		{
			try
			{
				return SqlHelper.ExecuteDataset(_ConnString, "stp_AllComDatas");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// The caller's array goes through untouched, so its parameter names must match what
		/// stp_specComDatas declares.
		/// </summary>
		public DataSet GetComDatas(SqlParameter[] arParms)
		{
			try
			{
					return SqlHelper.ExecuteDataset(_ConnString, "stp_specComDatas", arParms);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Uses the overload that takes an explicit CommandType and sends no parameters, as do the
		/// other lookup methods below.
		/// </summary>
		public DataSet RetriveAccStatusDescription()
		{
			try
			{
				return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AccStatus");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		
		/// <summary>
		/// Although it updates, it returns a DataSet, so any rows the procedure selects afterwards
		/// reach the caller.
		/// </summary>
		public DataSet UpdateComDatas(SqlParameter[] arParms)
		{
			try
			{
				return SqlHelper.ExecuteDataset(_ConnString, "stp_UpdateCominfo", arParms);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// Returns an open SqlDataReader, which stays tied to its connection until the caller
        /// closes or disposes it.
        /// </summary>
        public SqlDataReader CheckDupSiteId(SqlParameter[] arParms)
        {
            try
            {
                return SqlHelper.ExecuteReader(_ConnString, "stp_CheckForSiteConnectInfoIdDup", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

		/// <summary>
		/// Maps a positional string array onto 21 named parameters, where element n becomes
		/// sqlparam[n]. An array with fewer than 21 elements throws IndexOutOfRangeException
		/// partway through the build, before the database is called.
		/// </summary>
		public DataSet InsertSiteConnectInfo(string[] arInputParms)
		{
			try
			{
				SqlParameter[] sqlparam = null;

				//insert site-connect information
				sqlparam = new SqlParameter[21];
				// String values longer than the declared Size are cut to that length when sent, so
				// a four-character site id would go as its first three characters.
				sqlparam[0] = new SqlParameter("@SiteId",SqlDbType.NVarChar,3);
				sqlparam[0].Value = arInputParms[0];
				sqlparam[1] = new SqlParameter("@Baud",SqlDbType.NVarChar,10);
				sqlparam[1].Value = arInputParms[1];
				sqlparam[2] = new SqlParameter("@Parity",SqlDbType.NVarChar,25);
				sqlparam[2].Value = arInputParms[2];
				sqlparam[3] = new SqlParameter("@Length",SqlDbType.NVarChar,2);
				sqlparam[3].Value = arInputParms[3];
				sqlparam[4] = new SqlParameter("@StopBits",SqlDbType.NVarChar,50);
				sqlparam[4].Value = arInputParms[4];
				sqlparam[5] = new SqlParameter("@ipaddress",SqlDbType.NVarChar,50);
				sqlparam[5].Value = arInputParms[5];
				sqlparam[6] = new SqlParameter("@Port",SqlDbType.NVarChar,5);
				sqlparam[6].Value = arInputParms[6];
				sqlparam[7] = new SqlParameter("@modemname",SqlDbType.NVarChar,50);
				sqlparam[7].Value = arInputParms[7];
				sqlparam[8] = new SqlParameter("@SitePhone",SqlDbType.NVarChar,25);
				sqlparam[8].Value = arInputParms[8];
				sqlparam[9] = new SqlParameter("@PreDialStr",SqlDbType.NVarChar,30);
				sqlparam[9].Value = arInputParms[9];
				sqlparam[10] = new SqlParameter("@PostDialStr",SqlDbType.NVarChar,30);
				sqlparam[10].Value = arInputParms[10];
				sqlparam[11] = new SqlParameter("@LoginName",SqlDbType.NVarChar,40);
				sqlparam[11].Value = arInputParms[11];
				sqlparam[12] = new SqlParameter("@Password1",SqlDbType.NVarChar,10);
				sqlparam[12].Value = arInputParms[12];
				sqlparam[13] = new SqlParameter("@Password2",SqlDbType.NVarChar,10);
				sqlparam[13].Value = arInputParms[13];
				sqlparam[14] = new SqlParameter("@InactiveTimeout",SqlDbType.NVarChar,2);
                sqlparam[14].Value = arInputParms[14];
                sqlparam[15] = new SqlParameter("@PDQLocation", SqlDbType.NVarChar, 96);
                sqlparam[15].Value = arInputParms[15];
                sqlparam[16] = new SqlParameter("@comport", SqlDbType.NVarChar, 50);
                sqlparam[16].Value = arInputParms[16]; 
                sqlparam[17] = new SqlParameter("@defaultConn", SqlDbType.NVarChar, 50);
                sqlparam[17].Value = arInputParms[17];
                sqlparam[18] = new SqlParameter("@phoneport", SqlDbType.Int);
                // This is the only element converted before sending. A null string becomes 0, and
                // non-numeric text throws FormatException before the procedure runs.
                sqlparam[18].Value = Convert.ToInt32(arInputParms[18]);
                sqlparam[19] = new SqlParameter("@@UserName", SqlDbType.NVarChar);
                sqlparam[19].Value = arInputParms[19];
                sqlparam[20] = new SqlParameter("@ModemInitString", SqlDbType.VarChar);
                sqlparam[20].Value = arInputParms[20];

                // Returns the procedure's result sets, for example a newly created row, directly
                // to the caller.
                return SqlHelper.ExecuteDataset(_ConnString, "stp_InsertSiteConnectInfo", sqlparam);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// Records a cancel request with its status fixed at 1 and returns the procedure's RETURN
        /// value as a string.
        /// </summary>
        public string SaveCancelThreadRequest(string siteID, string userName, string type)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[5];
                arParms[0] = new SqlParameter("@vSiteId", siteID);
                arParms[1] = new SqlParameter("@vUserId", userName);
                arParms[2] = new SqlParameter("@vAction", type);
                arParms[3] = new SqlParameter("@vStatus", 1);
                arParms[4] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                // A ReturnValue parameter is filled only after the command finishes, which is why
                // it is read after ExecuteNonQuery.
                arParms[4].Direction = ParameterDirection.ReturnValue;

                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CancellingThread", arParms);

                // Convert.ToString turns a return of 0 into "0" and a null value into an empty
                // string.
                return Convert.ToString(arParms[4].Value);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string SaveCancelThreadRequest(string siteID, string userName)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[3];
                arParms[0] = new SqlParameter("@vPollID", siteID);
                arParms[1] = new SqlParameter("@vUserId", userName);
                arParms[2] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                arParms[2].Direction = ParameterDirection.ReturnValue;

                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CancellingThreadForManualRequest", arParms);

                return Convert.ToString(arParms[2].Value);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
		
		/// <summary>
		/// Like UpdateComDatas, it forwards the caller's parameters unchanged and returns any rows
		/// the procedure selects.
		/// </summary>
		public DataSet UpdateSiteConnectInfo(SqlParameter[] arParms)
		{
			try
			{
				return SqlHelper.ExecuteDataset(_ConnString, "stp_UpdateSiteConnectInfo", arParms);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// The parameterless lookups from here to GetPromptsData differ only in the procedure they
		/// name.
		/// </summary>
		public DataSet GetPrompts()
		{
			try
			{
				return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetPrompts");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public DataSet RetriveProResDescription()
		{
			try
			{
				return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure , "stp_ProductionResCode");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public DataSet GetAccNum()
		{
			try
			{
				return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AccountReprice");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public DataSet GetCardType()
		{
			try
			{
				return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetCardType");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public DataSet GetReasonability()
		{
			try
			{
				return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetReasonability");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public DataSet RetriveQtyResDescription()
		{
			try
			{
				return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure , "stp_QtyResCode");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		
		public DataSet RetrivePrompts()
		{
			try
			{
				return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_VerifyPrompts");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public DataSet GetPromptsData()
		{
			try
			{
				return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AllPromptsDatas");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// Returns the first row of the first result set, or a blank row shaped like that table
        /// when no row comes back.
        /// </summary>
        public DataRow GetGroupInfo(int iGroupId)
        {
            DataRow drGroup;
            try
            {
                SqlParameter sqlParamGroupId = new SqlParameter("@iGroupId", iGroupId);

                DataSet dsGroup = new DataSet();

                dsGroup = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GroupTypes", new SqlParameter[] { sqlParamGroupId });

                // This fallback row is detached, since it is never added to the table. Its columns
                // hold defaults, normally DBNull, so a caller reading an unknown group gets empty
                // fields instead of null.
                drGroup = dsGroup.Tables[0].NewRow();

              if (dsGroup.Tables.Count > 0 && dsGroup.Tables[0].Rows.Count > 0)
              {
                  drGroup = dsGroup.Tables[0].Rows[0];
              }
                return drGroup;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sends a search on one module's column and returns a single page of results. The total
        /// match count comes back through the out parameter.
        /// </summary>
        public DataSet GetFilterData(Int32 currentPageIndex, Int32 pageSize, out int totalResults, string moduleName, string colName, string colValue, string matchValue, string vGroupId)
        {
            try
            {
                DataSet resultSet = new DataSet();
                // currentPageIndex is zero-based. For index 2 with page size 10, Start_Record is
                // 21 and End_Record is 30, while index 0 gives records 1 to 10.
                int Start_Record = (currentPageIndex * pageSize) + 1;
                int End_Record = (currentPageIndex * pageSize) + pageSize;
                SqlParameter[] arParam = null;

                arParam = new SqlParameter[8];
                arParam[0] = new SqlParameter("@vModuleName", SqlDbType.NVarChar);
                arParam[0].Value = moduleName;
                arParam[1] = new SqlParameter("@vFieldName", SqlDbType.NVarChar);
                arParam[1].Value = colName;
                arParam[2] = new SqlParameter("@vValue", SqlDbType.NVarChar);
                arParam[2].Value = colValue;
                // Only an empty ContName search sends the literal text "NULL". An empty value for
                // any other column is sent as an empty string.
                if (colName == "ContName" && colValue == "")
                {
                    arParam[2].Value = "NULL";

                }
                arParam[3] = new SqlParameter("@vMatch", SqlDbType.NVarChar);
                arParam[3].Value = matchValue;
                arParam[4] = new SqlParameter("@vGroupId", vGroupId);
                arParam[5] = new SqlParameter("@Start_Record", Start_Record);
                arParam[6] = new SqlParameter("@End_Record", End_Record);
                arParam[7] = new SqlParameter("@no_results_total", SqlDbType.Int);
                arParam[7].Direction = ParameterDirection.Output;

                resultSet = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PhoenixSearch", arParam);

                // The output parameter is read after the call. If the procedure leaves it as
                // DBNull, Convert.ToInt32 throws InvalidCastException.
                totalResults = Convert.ToInt32(arParam[7].Value);

                return resultSet;
            }
            catch
            {
                throw;
            }
        }

	}
}
