/*
 * Records poll and terminal activity and reads poll status through stored procedures, mostly one
 * method per procedure. Most methods take arguments or positional string arrays, build
 * SqlParameter arrays and call SqlHelper; several read output or return-value parameters back into
 * an int or a two-element string array. pushData and InsertPollTransData also send instance state,
 * namely the builder and writer contents and SiteNo, as those stand at the moment of the call.
 * Each instance decrypts its own connection string when it is created. Exceptions are caught only
 * to be rethrown, so callers see every failure.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Configuration;
using System.Data.SqlClient;
using PhoenixNextGen.CommonServices;
using PhoenixNextGen.PhoenixDAL;

namespace PhoenixNextGen.PhoenixCore
{
    public class PollTrans
    {
        StringWriter stringWriter = new StringWriter();
        StringBuilder cmdbuilder = new StringBuilder();
        StringBuilder rspbuilder = new StringBuilder();
        StringBuilder errbuilder = new StringBuilder();
        string cmdno = string.Empty;
        string description = string.Empty;
        string cmdissued = string.Empty;

        /// <summary>
        /// The field initializer runs on every construction. A missing ConnectionString setting
        /// makes ToString throw NullReferenceException, so creating a PollTrans fails.
        /// </summary>
        string _ConnString = CommonBL.Decrypt(ConfigurationManager.AppSettings["ConnectionString"].ToString());

        /// <summary>
        /// Stores one poll record from the two arguments plus the current builder contents. Text
        /// beyond the declared sizes of 1000, 1000 and 50 characters is cut when sent, and the site
        /// id is cut to 3 characters.
        /// </summary>
        public void pushData(string siteid, string pollid)
        {
            SqlParameter[] sqlparameter = null;

            try
            {
                sqlparameter = new SqlParameter[5];

                sqlparameter[0] = new SqlParameter("@Pollid", SqlDbType.NVarChar, 50);
                sqlparameter[0].Value = pollid;
                sqlparameter[1] = new SqlParameter("@Backups", SqlDbType.NVarChar, 1000);
                sqlparameter[1].Value = rspbuilder.ToString();
                sqlparameter[2] = new SqlParameter("@transdata", SqlDbType.NVarChar, 1000);
                sqlparameter[2].Value = cmdbuilder.ToString();
                sqlparameter[3] = new SqlParameter("@SiteId", SqlDbType.NVarChar, 3);
                sqlparameter[3].Value = siteid;
                sqlparameter[4] = new SqlParameter("@ErrorDescription", SqlDbType.NVarChar, 50);
                sqlparameter[4].Value = errbuilder.ToString();
                // The scalar is converted to int. A null result becomes 0, while DBNull or
                // non-numeric text would throw.
                int val = Convert.ToInt32(SqlHelper.ExecuteScalar(_ConnString, "Ous_Insertpolldata", sqlparameter));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                sqlparameter = null;
            }

        }

        /// <summary>
        /// Builds the command by hand, not through SqlHelper, which lets it set CommandTimeout. It
        /// sends the writer's XML text, SiteNo and the local time of the calling machine, then
        /// fills a local DataSet that is not returned.
        /// </summary>
        public void InsertPollTransData()
        {
            try
            {
                SqlConnection oConnection;
                SqlDataAdapter sqlAdapter;
                SqlCommand selectCommand = new SqlCommand();
                SqlParameter parameter;
                DataSet dsdata = new DataSet();
                
                oConnection = new SqlConnection(_ConnString);
                oConnection.Open();
                selectCommand.Connection = oConnection;
                selectCommand.CommandType = CommandType.StoredProcedure;
                selectCommand.CommandText = "stp_InsertPollTransData";

                parameter = new SqlParameter("@TransXML", stringWriter.ToString());
                parameter.Direction = ParameterDirection.Input;
                parameter.DbType = DbType.String;
                selectCommand.Parameters.Add(parameter);
               
                parameter = new SqlParameter("@SiteID", SiteNo);
                parameter.Direction = ParameterDirection.Input;
                parameter.DbType = DbType.String;
                selectCommand.Parameters.Add(parameter);

                parameter = new SqlParameter("@DateTime",DateTime.Now);
                parameter.Direction = ParameterDirection.Input;
                parameter.DbType = DbType.DateTime;
                selectCommand.Parameters.Add(parameter);

                sqlAdapter = new SqlDataAdapter(selectCommand);
                // CommandTimeout is in seconds, so 150,000,000 seconds is roughly 4.75 years, a
                // limit that is never reached in practice.
                sqlAdapter.SelectCommand.CommandTimeout = 150000000;
                // The finally clause closes the connection whether Fill succeeds or throws.
                try { sqlAdapter.Fill(dsdata); }
                finally { oConnection.Close(); }
            }
            catch
            {
                // Any failure is passed on to the caller, so it can tell that the insert did not
                // happen.
                throw;
            }
        }

        /// <summary>
        /// Forwards the caller's parameters to the PollTracks procedure without changing them.
        /// </summary>
        public DataSet TrackPoll(SqlParameter[] arParms)
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, "PollTracks", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        private string SiteNo;

        /// <summary>
        /// Returns two strings: element 0 holds the poll status text and element 1 holds the flag
        /// as "True" or "False". Either element is an empty string when its output is DBNull.
        /// </summary>
        public string[] GetFSCPollStatusForSite(string sSiteId)
        {
            string[] arrInfo = new string[2];

            SqlParameter[] arParms = new SqlParameter[3];

            arParms[0] = new SqlParameter("@vSiteId", sSiteId);

            // Output text longer than the declared 100 characters comes back truncated.
            arParms[1] = new SqlParameter("@vPollStatus", SqlDbType.VarChar, 100);
            arParms[1].Direction = ParameterDirection.Output;

            arParms[2] = new SqlParameter("@bFlag", SqlDbType.Bit, 1);
            arParms[2].Direction = ParameterDirection.Output;


            try
            {
                // The scalar result is ignored, and only the two output parameters, filled once
                // execution completes, are used.
                SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_CheckThePollStatusForSite", arParms);

                arrInfo[0] = arParms[1].Value != DBNull.Value ? arParms[1].Value.ToString() : string.Empty;

                arrInfo[1] = arParms[2].Value != DBNull.Value ? arParms[2].Value.ToString() : string.Empty;

                return arrInfo;
            }
            catch
            {
                throw;
            }
        }

        public string[] GetFSCPollStatusFirSiteRequest(string sPollID)
        {
            string[] arrInfo = new string[2];

            SqlParameter[] arParms = new SqlParameter[3];

            arParms[0] = new SqlParameter("@vSiteId", sPollID);

            arParms[1] = new SqlParameter("@vPollStatus", SqlDbType.VarChar, 100);
            arParms[1].Direction = ParameterDirection.Output;

            arParms[2] = new SqlParameter("@bFlag", SqlDbType.Bit, 1);
            arParms[2].Direction = ParameterDirection.Output;


            try
            {
                SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_CheckThePollStatusFromSiteRequest", arParms);

                arrInfo[0] = arParms[1].Value != DBNull.Value ? arParms[1].Value.ToString() : string.Empty;

                arrInfo[1] = arParms[2].Value != DBNull.Value ? arParms[2].Value.ToString() : string.Empty;

                return arrInfo;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the request id that the procedure writes to its output parameter. If the
        /// procedure leaves it as DBNull, Convert.ToInt32 throws InvalidCastException.
        /// </summary>
        public int SaveManualPollRequest(string sPollID, string sType, string sUserName)
        {
            SqlParameter[] arParms = new SqlParameter[4];
            arParms[0] = new SqlParameter("@iPollID", sPollID);
            arParms[1] = new SqlParameter("@vType", sType);
            arParms[2] = new SqlParameter("@vUserName", sUserName);
            // Size has no effect on a fixed-length Int parameter.
            arParms[3] = new SqlParameter("@iRequestId", SqlDbType.Int, 1);
            arParms[3].Direction = ParameterDirection.Output;

            try
            {
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveManaualRequestForPoll", arParms);
                return Convert.ToInt32(arParms[3].Value);
            }
            catch { throw; }
        }

        /// <summary>
        /// Reads the procedure's RETURN status rather than an output parameter, so the int is
        /// whatever value the procedure returns.
        /// </summary>
        public int SaveManualPollRequestForSite(string sPollID, string sType, string sUserName, string iSiteId)
        {
            SqlParameter[] arParms = new SqlParameter[5];
            arParms[0] = new SqlParameter("@iPollID", sPollID);
            arParms[1] = new SqlParameter("@vType", sType);
            arParms[2] = new SqlParameter("@vUserName", sUserName);
            arParms[3] = new SqlParameter("@iSiteId", iSiteId);
            arParms[4] = new SqlParameter("@iReturnVal", SqlDbType.Int);
            arParms[4].Direction = ParameterDirection.ReturnValue;

            try
            {
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveManaualPollRequestForSite", arParms);
                return Convert.ToInt32(arParms[4].Value);
            }
            catch { throw; }
        }

        public void InsertTerminalCmd(string[] arinputParms)
        {
            try
            {
                SqlParameter[] sqlparam = null;

                sqlparam = new SqlParameter[4];
                sqlparam[0] = new SqlParameter("@siteid", SqlDbType.NVarChar);
                sqlparam[0].Value = arinputParms[0];
                sqlparam[1] = new SqlParameter("@sendcommand", SqlDbType.NVarChar);
                sqlparam[1].Value = arinputParms[1];
                sqlparam[2] = new SqlParameter("@connectionType", SqlDbType.NVarChar);
                sqlparam[2].Value = arinputParms[2];
                sqlparam[3] = new SqlParameter("@vUserId", SqlDbType.NVarChar);
                sqlparam[3].Value = arinputParms[3];

                SqlHelper.ExecuteNonQuery(_ConnString, "stp_TerminalIp", sqlparam);

            }
            catch
            {
                throw;
            }

        }

        public void InsertTerminalInputCmd(string[] arInputParms)
        {
            try
            {
                SqlParameter[] sqlparam = null;

                sqlparam = new SqlParameter[4];
                sqlparam[0] = new SqlParameter("@siteid", SqlDbType.NVarChar);
                sqlparam[0].Value = arInputParms[0];
                sqlparam[1] = new SqlParameter("@sendcommand", SqlDbType.NVarChar);
                sqlparam[1].Value = arInputParms[1];
                sqlparam[2] = new SqlParameter("@connectionType", SqlDbType.NVarChar);
                sqlparam[2].Value = arInputParms[2];
                sqlparam[3] = new SqlParameter("@userid", SqlDbType.NVarChar);
                sqlparam[3].Value = arInputParms[3];
                SqlHelper.ExecuteNonQuery(_ConnString, "stp_TerminalInputCommand", sqlparam);

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Returns the rows-affected count that ExecuteNonQuery reports, which is -1 when the
        /// procedure suppresses row counts.
        /// </summary>
        public int DeletePollStatus(string sSiteId)
        {
            try
            {
                SqlParameter sqParmSiteId = new SqlParameter("@vSiteId", sSiteId);

                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_DeletePollStatus", new SqlParameter[] { sqParmSiteId });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the scalar as an untyped object, so any casting or null handling is left to the
        /// caller.
        /// </summary>
        public object CheckThePollStatus(SqlParameter[] arParams)
        {
            try
            {
                return SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_CheckThePollStatus", arParams);
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// The caller owns the returned reader and must close it to release its connection; the
        /// same holds for GetATGSchedulerType.
        /// </summary>
        public SqlDataReader GetSchedulerType()
        {
            SqlDataReader mySqlDataReader = SqlHelper.ExecuteReader(_ConnString, CommandType.StoredProcedure, "Ous_EventSelect");
            return mySqlDataReader;
        }

        public SqlDataReader GetATGSchedulerType()
        {
            SqlDataReader mySqlDataReader = SqlHelper.ExecuteReader(_ConnString, CommandType.StoredProcedure, "ATGEventSelect");
            return mySqlDataReader;
        }

        /// <summary>
        /// Maps 24 positional strings onto event parameters and returns the rows-affected count.
        /// Elements 0, 5 and 6 go through ToInt32, 4 through ToInt16, 3, 8, 13 and 19 through
        /// ToBoolean, and 11 and 20 through ToDateTime. Bad text throws before the call, so "True"
        /// converts but "1" throws FormatException.
        /// </summary>
        public int InsertEvent(string[] arInputParms)
        {
            try
            {
                SqlParameter[] sqlparm = new SqlParameter[24];

                sqlparm[0] = new SqlParameter("@pollId", SqlDbType.Int);
                sqlparm[0].Value = Convert.ToInt32(arInputParms[0]);
                sqlparm[1] = new SqlParameter("@Name", SqlDbType.NVarChar, 50);
                sqlparm[1].Value = arInputParms[1];
                sqlparm[2] = new SqlParameter("@EvPath", SqlDbType.NVarChar, 50);
                sqlparm[2].Value = arInputParms[2];
                sqlparm[3] = new SqlParameter("@Enable", SqlDbType.Bit);
                sqlparm[3].Value = Convert.ToBoolean(arInputParms[3]);
                sqlparm[4] = new SqlParameter("@retries", SqlDbType.SmallInt);
                sqlparm[4].Value = Convert.ToInt16(arInputParms[4]);
                sqlparm[5] = new SqlParameter("@Linkprevious", SqlDbType.Int);
                sqlparm[5].Value = Convert.ToInt32(arInputParms[5]);
                sqlparm[6] = new SqlParameter("@LinkNext", SqlDbType.Int);
                sqlparm[6].Value = Convert.ToInt32(arInputParms[6]);
                sqlparm[7] = new SqlParameter("@lastResult", SqlDbType.NVarChar, 50);
                sqlparm[7].Value = arInputParms[7];
                sqlparm[8] = new SqlParameter("@aftersuccess", SqlDbType.Bit);
                sqlparm[8].Value = Convert.ToBoolean(arInputParms[8]);
                sqlparm[9] = new SqlParameter("@execute", SqlDbType.Int);
                // This value is sent as a string, and SqlClient converts it to int only at
                // execution, so non-numeric text fails during the call and not here.
                sqlparm[9].Value = arInputParms[9];
                sqlparm[10] = new SqlParameter("@exeInterval", SqlDbType.NVarChar, 50);
                sqlparm[10].Value = arInputParms[10];
                sqlparm[11] = new SqlParameter("@StartDate", SqlDbType.DateTime);
                sqlparm[11].Value = Convert.ToDateTime(arInputParms[11]);
                sqlparm[12] = new SqlParameter("@EndDate", SqlDbType.DateTime);
                // Only an empty string makes the end date DBNull. A null element goes to
                // Convert.ToDateTime, which gives DateTime.MinValue, a date below the SQL datetime
                // range that fails when sent.
                if (arInputParms[12] != "")
                {
                    sqlparm[12].Value = Convert.ToDateTime(arInputParms[12]);
                }
                else
                {
                    sqlparm[12].Value = DBNull.Value;
                }
                sqlparm[13] = new SqlParameter("@repeat", SqlDbType.Bit);
                sqlparm[13].Value = Convert.ToBoolean(arInputParms[13]);
                sqlparm[14] = new SqlParameter("@type", SqlDbType.NText, 50);
                sqlparm[14].Value = arInputParms[14];
                sqlparm[15] = new SqlParameter("@parameter", SqlDbType.NText);
                sqlparm[15].Value = arInputParms[15];
                sqlparm[16] = new SqlParameter("@option", SqlDbType.NText, 50);
                sqlparm[16].Value = arInputParms[16];
                sqlparm[17] = new SqlParameter("@lastUpdate", SqlDbType.NText, 50);
                sqlparm[17].Value = arInputParms[17];
                sqlparm[18] = new SqlParameter("@desc", SqlDbType.NText, 50);
                sqlparm[18].Value = arInputParms[18];
                sqlparm[19] = new SqlParameter("@pollAftersitectrler", SqlDbType.Bit);
                sqlparm[19].Value = Convert.ToBoolean(arInputParms[19]);
                sqlparm[20] = new SqlParameter("@exedate", SqlDbType.DateTime);
                sqlparm[20].Value = Convert.ToDateTime(arInputParms[20]);
                sqlparm[21] = new SqlParameter("@Siteid", SqlDbType.NVarChar);
                sqlparm[21].Value = arInputParms[21];
                sqlparm[22] = new SqlParameter("@UserName", SqlDbType.NVarChar);
                sqlparm[22].Value = arInputParms[22];
                                
                sqlparm[23] = new SqlParameter("@ScheduleType", SqlDbType.NVarChar);
                sqlparm[23].Value = arInputParms[23];

                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "Ous_EventInsertAll", sqlparm);

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Has the same parameters and return-value handling as SaveManualPollRequestForSite but
        /// calls the on-demand procedure.
        /// </summary>
        public int OnDemandSaveManualPollRequestForSite(string sPollID, string sType, string sUserName, string iSiteId)
        {            
            SqlParameter[] arParms = new SqlParameter[5];
            arParms[0] = new SqlParameter("@iPollID", sPollID);
            arParms[1] = new SqlParameter("@vType", sType);
            arParms[2] = new SqlParameter("@vUserName", sUserName);
            arParms[3] = new SqlParameter("@iSiteId", iSiteId);
            arParms[4] = new SqlParameter("@iReturnVal", SqlDbType.Int);
            arParms[4].Direction = ParameterDirection.ReturnValue;

            try
            {
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_OnDemandSaveManaualPollRequestForSite", arParms);
                return Convert.ToInt32(arParms[4].Value);
            }
            catch { throw; }
        }
    }
}
