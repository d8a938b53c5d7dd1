using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using PhoenixNextGen.CommonServices;
using System.IO;
using PhoenixNextGen.PhoenixDAL;

namespace PhoenixNextGen.PhoenixCore
{
    /// <summary>
    /// Holds no per-instance data. Every method goes through the static connection string and the
    /// procedures it names, so one instance can serve any number of calls in any order.
    /// </summary>
    public class Site
    {

        #region constants

        /// <summary>
        /// Shared by all instances and read by every database call below. It starts as an empty
        /// string and gets a value only when a Site is constructed; because it is public and
        /// static, every caller sees the same value.
        /// </summary>
        public static string _ConnString = "";

        public Site()
        {
            // Reads the ConnectionString app setting and decrypts it with CommonBL.Decrypt on
            // every construction. If the key is absent, AppSettings returns null and ToString
            // throws NullReferenceException, so the constructor fails and the previous value stays
            // in place.
            _ConnString = CommonBL.Decrypt(System.Configuration.ConfigurationManager.AppSettings[("ConnectionString")].ToString());
        }

        ~Site()
        {
        }

        public void addSite()
        {
        }

        #endregion

        #region ManageSites

        /// <summary>
        /// arInputParms is positional and needs at least 64 entries, since index 63 is read.
        /// Entries 0 to 56 go to the SQL parameter of the same index. Returns the output timestamp
        /// as a long, or 0 when the procedure leaves it NULL.
        /// </summary>
        public long InsertSiteDatas(string[] arInputParms)
        {
            // Builds the 64 parameters of stp_Site in a fixed order. SQL slot and input index
            // agree up to 56 and then drift, so adding or moving an input entry means checking
            // both the slot number and the index it reads.
            try
            {
                SqlParameter[] arParms = null;
                arParms = new SqlParameter[64];
                arParms[0] = new SqlParameter("@SiteId", SqlDbType.NVarChar);
                arParms[0].Value = arInputParms[0];
                arParms[1] = new SqlParameter("@Name", SqlDbType.NVarChar);
                // Only entries 1, 39 and 47 are trimmed. A null in one of those three throws
                // NullReferenceException before anything is sent, while a null elsewhere is simply
                // assigned as that parameter's value.
                arParms[1].Value = arInputParms[1].Trim();
                arParms[2] = new SqlParameter("@Phone1", SqlDbType.NVarChar);
                arParms[2].Value = arInputParms[2];
                arParms[3] = new SqlParameter("@Address1", SqlDbType.NVarChar);
                arParms[3].Value = arInputParms[3];
                arParms[4] = new SqlParameter("@city", SqlDbType.NVarChar);
                arParms[4].Value = arInputParms[4];
                arParms[5] = new SqlParameter("@State", SqlDbType.NVarChar);
                arParms[5].Value = arInputParms[5];
                arParms[6] = new SqlParameter("@Fax", SqlDbType.NVarChar);
                arParms[6].Value = arInputParms[6];
                arParms[7] = new SqlParameter("@Email", SqlDbType.NVarChar);
                arParms[7].Value = arInputParms[7];
                arParms[8] = new SqlParameter("@Port", SqlDbType.NVarChar);
                arParms[8].Value = arInputParms[8];
                arParms[9] = new SqlParameter("@Baud", SqlDbType.NVarChar);
                arParms[9].Value = arInputParms[9];
                arParms[10] = new SqlParameter("@StopBits", SqlDbType.NVarChar);
                arParms[10].Value = arInputParms[10];
                arParms[11] = new SqlParameter("@Length", SqlDbType.NVarChar);
                arParms[11].Value = arInputParms[11];
                arParms[12] = new SqlParameter("@SitePhone", SqlDbType.NVarChar);
                arParms[12].Value = arInputParms[12];
                arParms[13] = new SqlParameter("@PreDialStr", SqlDbType.NVarChar);
                arParms[13].Value = arInputParms[13];
                arParms[14] = new SqlParameter("@PostDialStr", SqlDbType.NVarChar);
                arParms[14].Value = arInputParms[14];
                arParms[15] = new SqlParameter("@Parity", SqlDbType.NVarChar);
                arParms[15].Value = arInputParms[15];
                arParms[16] = new SqlParameter("@InActiveTimeout", SqlDbType.NVarChar);
                arParms[16].Value = arInputParms[16];
                arParms[17] = new SqlParameter("@IpAddress", SqlDbType.NVarChar);
                arParms[17].Value = arInputParms[17];
                arParms[18] = new SqlParameter("@Subnetmask", SqlDbType.NVarChar);
                arParms[18].Value = arInputParms[18];
                arParms[19] = new SqlParameter("@DefaultGateWay", SqlDbType.NVarChar);
                arParms[19].Value = arInputParms[19];
                arParms[20] = new SqlParameter("@Password1", SqlDbType.NVarChar);
                arParms[20].Value = arInputParms[20];
                arParms[21] = new SqlParameter("@Password2", SqlDbType.NVarChar);
                arParms[21].Value = arInputParms[21];
                arParms[22] = new SqlParameter("@Password3", SqlDbType.NVarChar);
                arParms[22].Value = arInputParms[22];
                arParms[23] = new SqlParameter("@ModemInit", SqlDbType.NVarChar);
                arParms[23].Value = arInputParms[23];
                arParms[24] = new SqlParameter("@Connection", SqlDbType.NVarChar);
                arParms[24].Value = arInputParms[24];
                arParms[25] = new SqlParameter("@ATGGaugeType", SqlDbType.NVarChar);
                // Calling ToString on a string returns the same string, so this behaves like its
                // neighbours, except that a null entry throws here.
                arParms[25].Value = arInputParms[25].ToString();
                arParms[26] = new SqlParameter("@ATGConnectMethod", SqlDbType.SmallInt);
                // Entry 26 must be integer text within the Int16 range. For example, "3" becomes
                // 3, "abc" throws FormatException and "40000" throws OverflowException.
                arParms[26].Value = Convert.ToInt16(arInputParms[26].ToString());
                arParms[27] = new SqlParameter("@ATGSwitchStr", SqlDbType.NVarChar);
                arParms[27].Value = arInputParms[27];
                arParms[28] = new SqlParameter("@ATGQueryAfterPoll", SqlDbType.Bit);
                // Convert.ToBoolean accepts "True" or "False" in any letter case and turns a null
                // entry into false. Text such as "1" or "yes" throws FormatException.
                arParms[28].Value = Convert.ToBoolean(arInputParms[28]);
                arParms[29] = new SqlParameter("@ATGPort", SqlDbType.NVarChar);
                arParms[29].Value = arInputParms[29];
                arParms[30] = new SqlParameter("@ATGBaud", SqlDbType.NVarChar);
                arParms[30].Value = arInputParms[30];
                arParms[31] = new SqlParameter("@ATGParity", SqlDbType.NVarChar);
                arParms[31].Value = arInputParms[31];
                arParms[32] = new SqlParameter("@ATGLength", SqlDbType.NVarChar);
                arParms[32].Value = arInputParms[32];
                arParms[33] = new SqlParameter("@ATGStopBits", SqlDbType.NVarChar);
                arParms[33].Value = arInputParms[33];
                arParms[34] = new SqlParameter("@ATGGaugePhone", SqlDbType.NVarChar);
                arParms[34].Value = arInputParms[34];
                arParms[35] = new SqlParameter("@ATGSecCode", SqlDbType.NVarChar);
                arParms[35].Value = arInputParms[35];
                arParms[36] = new SqlParameter("@ATGSupportsRec", SqlDbType.Bit);
                // This Bit parameter gets the raw string, which is converted only when the command
                // executes. A value that cannot become a bit therefore fails inside the SqlHelper
                // call, not on this line.
                arParms[36].Value = arInputParms[36];
                arParms[37] = new SqlParameter("@ATGType", SqlDbType.NVarChar);
                arParms[37].Value = arInputParms[37];
                arParms[38] = new SqlParameter("@Notes", SqlDbType.NVarChar);
                arParms[38].Value = arInputParms[38];
                arParms[39] = new SqlParameter("@SiteManager", SqlDbType.NVarChar);
                arParms[39].Value = arInputParms[39].Trim();
                arParms[40] = new SqlParameter("@ATGPassword", SqlDbType.NVarChar);
                arParms[40].Value = arInputParms[40];
                arParms[41] = new SqlParameter("@ATGPreDialString", SqlDbType.NVarChar);
                arParms[41].Value = arInputParms[41];
                arParms[42] = new SqlParameter("@ATGPostDialString", SqlDbType.NVarChar);
                arParms[42].Value = arInputParms[42];
                arParms[43] = new SqlParameter("@ATGIpAddress", SqlDbType.NVarChar);
                arParms[43].Value = arInputParms[43];
                arParms[44] = new SqlParameter("@ATGSubNetMask", SqlDbType.NVarChar);
                arParms[44].Value = arInputParms[44];
                arParms[45] = new SqlParameter("@ATGDefaultGateWay ", SqlDbType.NVarChar);
                arParms[45].Value = arInputParms[45];
                arParms[46] = new SqlParameter("@FSCShortName ", SqlDbType.NVarChar);
                arParms[46].Value = arInputParms[46];
                arParms[47] = new SqlParameter("@FSCSiteShortName ", SqlDbType.NVarChar);
                arParms[47].Value = arInputParms[47].Trim();
                arParms[48] = new SqlParameter("@FSCType ", SqlDbType.NVarChar);
                arParms[48].Value = arInputParms[48];
                arParms[49] = new SqlParameter("@ATGPrimaryFuelProvider ", SqlDbType.NVarChar);
                arParms[49].Value = arInputParms[49];
                arParms[50] = new SqlParameter("@LoginName ", SqlDbType.NVarChar);
                arParms[50].Value = arInputParms[50];
                arParms[51] = new SqlParameter("@ATGModemInit ", SqlDbType.NVarChar);
                arParms[51].Value = arInputParms[51];
                arParms[52] = new SqlParameter("@vProcess ", SqlDbType.VarChar);
                arParms[52].Value = arInputParms[52];
                // The two-argument constructor infers the SQL type from the value, so a string
                // entry produces an NVarChar parameter here, not a Bit. The next slot is built the
                // same way.
                arParms[53] = new SqlParameter("@bUpdateCardAfterPoll", arInputParms[53]);
                arParms[54] = new SqlParameter("@bClearTransAfterPoll", arInputParms[54]);
                arParms[55] = new SqlParameter("@inChgTimeStamp", SqlDbType.BigInt);
                // The BigInt parameter holds the entry as text and converts it at execution time,
                // so a non-numeric string surfaces as an error from the SqlHelper call.
                arParms[55].Value = arInputParms[55];
                arParms[56] = new SqlParameter("@vOPMode", SqlDbType.VarChar);
                arParms[56].Value = arInputParms[56];
                // Slot 57 is the only output parameter and takes no input entry. For that reason
                // inputs 57 to 60 land one slot later, in parameters 58 to 61.
                arParms[57] = new SqlParameter("@bTimeStamp", SqlDbType.BigInt);
                arParms[57].Direction = ParameterDirection.Output;
                arParms[58] = new SqlParameter("@iFuelProvId", SqlDbType.Int);
                // Convert.ToInt32 turns a null string into 0 and throws FormatException for
                // non-numeric text, before the database is touched.
                arParms[58].Value = Convert.ToInt32(arInputParms[57]);
                arParms[59] = new SqlParameter("@Address2", SqlDbType.NVarChar);
                arParms[59].Value = arInputParms[58];
                arParms[60] = new SqlParameter("@ZipCode", SqlDbType.NVarChar);
                arParms[60].Value = arInputParms[59];
                arParms[61] = new SqlParameter("@vGroupID", SqlDbType.NVarChar);
                arParms[61].Value = arInputParms[60];
                arParms[62] = new SqlParameter("@Address3", SqlDbType.NVarChar);
                // Address3 is always sent as an empty string; no input entry feeds this slot.
                arParms[62].Value = "";
                arParms[63] = new SqlParameter("@vSiteCardRel", SqlDbType.Int);
                // Entry 63 is read directly and converted the same way as entry 57; entries 61 and
                // 62 are not read by this method.
                arParms[63].Value = Convert.ToInt32(arInputParms[63]);
                // Runs stp_Site with all 64 parameters. The output in slot 57 is filled in only
                // after this call returns, so it must not be read earlier.
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_Site", arParms);

                // A NULL output comes back as DBNull.Value and is mapped to 0 here.
                if (DBNull.Value != arParms[57].Value)
                {
                    // Convert.ToInt64 turns the BigInt output into a long. Because of the 0
                    // fallback below, a caller cannot tell a NULL timestamp from a real value of
                    // zero.
                    return Convert.ToInt64(arParms[57].Value);
                }
                else
                {
                    return 0;
                }
            }

            catch (Exception ex)
            {
                // Whatever failed, an input conversion or the database call, is thrown on to the
                // caller; nothing is logged or swallowed here.
                throw ex;
            }
        }

        public DataSet GetTGInventorySites()
        {
            try
            {
                // Takes no parameters and returns whatever result sets
                // stp_rpt_SelectTGInventorySites produces.
                return SqlHelper.ExecuteDataset(_ConnString, "stp_rpt_SelectTGInventorySites");
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The caller builds the array, so its names, types and order must already suit
        /// stp_InsertSystemGroup. The int returned is the one SqlHelper.ExecuteNonQuery reports.
        /// </summary>
        public int InsertSystemGroup(SqlParameter[] arParms)
        {
            try
            {
                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_InsertSystemGroup", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet DeletePollId(SqlParameter[] arParms)
        {
            try
            {
                // This overload takes the procedure name with no CommandType and the caller's
                // array. Any result sets the delete produces come back in the DataSet.
                return SqlHelper.ExecuteDataset(_ConnString, "stp_DeleteEvent_Master", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetTankGaugeSites()
        {
            try
            {
                // Takes no parameters and returns the result sets of stp_rpt_TGGetSites as they
                // come.
                return SqlHelper.ExecuteDataset(_ConnString, "stp_rpt_TGGetSites");
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Expects at least 21 positional entries, with entry i becoming SQL parameter i. Nothing
        /// is trimmed or converted in C#, and a shorter array throws IndexOutOfRangeException.
        /// </summary>
        public int InsertFuelProviders(String[] arInputParms)
        {
            try
            {
                SqlParameter[] arParms = null;
                arParms = new SqlParameter[21];
                arParms[0] = new SqlParameter("@Name", SqlDbType.NVarChar);
                arParms[0].Value = arInputParms[0];
                arParms[1] = new SqlParameter("@Address1", SqlDbType.NVarChar);
                arParms[1].Value = arInputParms[1];
                arParms[2] = new SqlParameter("@Address2", SqlDbType.NVarChar);
                arParms[2].Value = arInputParms[2];
                arParms[3] = new SqlParameter("@City", SqlDbType.NVarChar);
                arParms[3].Value = arInputParms[3];
                arParms[4] = new SqlParameter("@State", SqlDbType.NVarChar);
                arParms[4].Value = arInputParms[4];
                arParms[5] = new SqlParameter("@ZipCode", SqlDbType.NVarChar);
                arParms[5].Value = arInputParms[5];
                arParms[6] = new SqlParameter("@Country", SqlDbType.NVarChar);
                arParms[6].Value = arInputParms[6];
                arParms[7] = new SqlParameter("@ContactName", SqlDbType.NVarChar);
                arParms[7].Value = arInputParms[7];
                arParms[8] = new SqlParameter("@Phone1", SqlDbType.NVarChar);
                arParms[8].Value = arInputParms[8];
                arParms[9] = new SqlParameter("@Phone2", SqlDbType.NVarChar);
                arParms[9].Value = arInputParms[9];
                arParms[10] = new SqlParameter("@Fax", SqlDbType.NVarChar);
                arParms[10].Value = arInputParms[10];
                arParms[11] = new SqlParameter("@Email", SqlDbType.NVarChar);
                arParms[11].Value = arInputParms[11];
                arParms[12] = new SqlParameter("@Prod1", SqlDbType.NVarChar);
                arParms[12].Value = arInputParms[12];
                arParms[13] = new SqlParameter("@Prod2", SqlDbType.NVarChar);
                arParms[13].Value = arInputParms[13];
                arParms[14] = new SqlParameter("@Prod3", SqlDbType.NVarChar);
                arParms[14].Value = arInputParms[14];
                arParms[15] = new SqlParameter("@Prod4", SqlDbType.NVarChar);
                arParms[15].Value = arInputParms[15];
                arParms[16] = new SqlParameter("@Prod5", SqlDbType.NVarChar);
                arParms[16].Value = arInputParms[16];
                // Memo, Process and LoginName are typed NText. The NVarChar fields above have no
                // size given, so each one's size is inferred from the value it carries.
                arParms[17] = new SqlParameter("@Memo", SqlDbType.NText);
                arParms[17].Value = arInputParms[17];
                arParms[18] = new SqlParameter("@Process", SqlDbType.NText);
                arParms[18].Value = arInputParms[18];
                arParms[19] = new SqlParameter("@LoginName", SqlDbType.NText);
                arParms[19].Value = arInputParms[19];
                arParms[20] = new SqlParameter("@FuelID", SqlDbType.Int);
                // FuelID is an Int parameter holding a string and is converted at execution. An
                // entry like "12" works, while "x" fails inside the SqlHelper call.
                arParms[20].Value = arInputParms[20];

                // Uses the overload without a CommandType and passes the returned int straight
                // back.
                return SqlHelper.ExecuteNonQuery(_ConnString, "stp_InsertFuelProviders", arParms);
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateFuelProviders(SqlParameter[] arParms)
        {
            try
            {
                // The call's result is discarded, so only an exception tells the caller that the
                // update did not happen.
                SqlHelper.ExecuteNonQuery(_ConnString, "stp_UpdateFuelProviders", arParms);
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet RetriveSystemTypesDescription()
        {
            try
            {
                // Returns the result sets of stp_SystemTypesDescription with no parameters.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_SystemTypesDescription");
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet RetriveFuelProviders()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_FuelProvidersName");
            }

            catch (Exception ex)
            {
                throw ex;
            }

        }

        public DataSet DeleteSiteDatas(SqlParameter[] arParms)
        {

            try
            {
                // Takes a caller-built array. DeleteSite, further down, builds @SiteId and
                // @UserName itself for the same stp_DeleteSites procedure.
                return SqlHelper.ExecuteDataset(_ConnString, "stp_DeleteSites", arParms);
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet UpdateSiteDatas(SqlParameter[] arParms)
        {

            try
            {
                DataSet ds = new DataSet();
                // Returns the DataSet from stp_UpdateSites directly; the caller's array has to
                // match that procedure's parameters.
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_UpdateSites", arParms));
            }

            catch (Exception ex)
            {
                throw ex;
            }

        }

        #endregion
        #region "Output"
        public DataSet InsertAuditrailxmlData(SqlParameter[] arParms)
        {
            try
            {

                // InsertAuditrailxmlData and InsertXml run the same xmlsp procedure with the
                // caller's array, so the two methods behave alike.
                return (SqlHelper.ExecuteDataset(_ConnString, "xmlsp", arParms));

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public DataSet InsertXml(SqlParameter[] arParms)
        {
            try
            {

                // Same call as InsertAuditrailxmlData: xmlsp with the caller's parameters, result
                // returned unchanged.
                return (SqlHelper.ExecuteDataset(_ConnString, "xmlsp", arParms));

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public DataSet GetTable(string TableName)
        {
            DataSet ds;
            try
            {

                // The table name is handed to this SqlHelper overload as a plain value, not as a
                // SqlParameter. All three export methods load their data through this method.
                ds = SqlHelper.ExecuteDataset(_ConnString, "stp_GetTableDatas", TableName);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;

        }

        public DataSet GetOutput(string siteId)
        {
            DataSet ds;
            try
            {

                // The site ID is passed as a plain value, the same way GetTable passes its table
                // name.
                ds = SqlHelper.ExecuteDataset(_ConnString, "stp_GetTerminalOutputForCommands", siteId);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;

        }

        #endregion

        #region "Manage Groups"

        public DataSet GetSiteComInfo(string siteID)
        {
            DataSet ds;
            try
            {
                // The site ID is converted to int before the parameter is built, so the parameter
                // is typed Int. A null siteID becomes 0, and non-numeric text throws
                // FormatException before any database call.
                SqlParameter siteidParm = new SqlParameter("@vSiteId", Convert.ToInt32(siteID));
                ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSiteComInfo", siteidParm);

            }
            catch
            {
                // The bare throw keeps the original stack trace of the failing call.
                throw;

            }
            return ds;

        }

        /// <summary>
        /// Each byte flag goes through the object constructor, so its parameter is typed TinyInt.
        /// The three permission strings are optional.
        /// </summary>
        public int CreateNewGroup(string sGroupName, byte bSite, byte bAccount, byte bCard, byte bRecords, byte bTransactions, byte bAdministrator, string sUserName, string sSitePermission, string sAccountPermission, string sCardPermission)
        {
            try
            {
                System.Data.SqlClient.SqlParameter[] arParms = new System.Data.SqlClient.SqlParameter[11];

                arParms[0] = new SqlParameter("@Name", sGroupName);
                arParms[1] = new SqlParameter("@Site", bSite);
                arParms[2] = new SqlParameter("@Accounts", bAccount);
                arParms[3] = new SqlParameter("@Cards", bCard);
                arParms[4] = new SqlParameter("@Records", bRecords);
                arParms[5] = new SqlParameter("@Transactions", bTransactions);
                arParms[6] = new SqlParameter("@Administrators", bAdministrator);
                arParms[7] = new SqlParameter("@UserName", sUserName);

                // An empty permission string is sent as DBNull, which gives the procedure a SQL
                // NULL. A null string is not equal to string.Empty, so it takes the else branch
                // and becomes a parameter whose value is null.
                if (sSitePermission == string.Empty)
                {
                    arParms[8] = new SqlParameter("@vSitePermission", DBNull.Value);
                }
                else
                {
                    arParms[8] = new SqlParameter("@vSitePermission", sSitePermission);
                }

                if (sAccountPermission == string.Empty)
                {
                    arParms[9] = new SqlParameter("@vAccountPermission", DBNull.Value);
                }
                else
                {
                    arParms[9] = new SqlParameter("@vAccountPermission", sAccountPermission);
                }

                if (sCardPermission == string.Empty)
                {
                    arParms[10] = new SqlParameter("@vCardPermission", DBNull.Value);
                }
                else
                {
                    arParms[10] = new SqlParameter("@vCardPermission", sCardPermission);
                }

                // Returns the int that SqlHelper.ExecuteNonQuery reports for stp_CreateNewGroup.
                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CreateNewGroup", arParms);

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        #endregion
        #region "Scheduler"
        public DataSet GetPollId()
        {
            try
            {
                // Returns the result sets of stp_PollId with no parameters.
                return SqlHelper.ExecuteDataset(_ConnString, "stp_PollId");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region "AuditTrail"
        /// <summary>
        /// Returns one page of audit rows and, through totalResults, the count the procedure
        /// reports; currentPageIndex is zero-based.
        /// </summary>
        public DataSet GetAuditrail(int currentPageIndex, int pageSize, out int totalResults, string sortDirection, string sortBy)
        {

            try
            {
                SqlParameter[] arParms = null;
                DataSet ds = new DataSet();
                DataSet dsSystemName = new DataSet();
                // Every paged method starts with this extra round trip. The SYSTEM_TYPE column in
                // the first row of GetSystemName's first table decides which procedure runs, and
                // an empty result throws IndexOutOfRangeException at Tables[0] or Rows[0].
                dsSystemName = GetSystemName();

                // The comparison is exact and case-sensitive. For PHOENIXSQLLITE the page
                // arguments are ignored and both record bounds are sent as empty strings.
                if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    arParms = new SqlParameter[5];
                    arParms[0] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 30);
                    arParms[0].Value = sortBy;
                    arParms[1] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 20);
                    arParms[1].Value = sortDirection;
                    arParms[2] = new SqlParameter("@Start_Record", SqlDbType.VarChar);
                    arParms[2].Value = "";
                    arParms[3] = new SqlParameter("@End_Record", SqlDbType.VarChar);
                    arParms[3].Value = "";
                    arParms[4] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[4].Direction = ParameterDirection.Output;

                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_SelectAuditrail", arParms);


                }
                else if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    // Record bounds are 1-based and inclusive. For example, page index 2 with page
                    // size 10 gives records 21 to 30, and page index 0 gives 1 to 10.
                    int getStart_Recod = currentPageIndex * pageSize + 1;
                    int getend_Recod = currentPageIndex * pageSize + pageSize;
                    arParms = new SqlParameter[5];
                    arParms[0] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 30);
                    arParms[0].Value = sortBy;
                    arParms[1] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 20);
                    arParms[1].Value = sortDirection;
                    arParms[2] = new SqlParameter("@Start_Record", SqlDbType.Int);
                    arParms[2].Value = getStart_Recod;
                    arParms[3] = new SqlParameter("@End_Record", SqlDbType.Int);
                    arParms[3].Value = getend_Recod;
                    arParms[4] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[4].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_SelectAuditrail", arParms);


                }

                // If SYSTEM_TYPE matched neither string, arParms is still null and this line
                // throws NullReferenceException. Otherwise the output is read here, and a NULL
                // output makes Convert.ToInt32 throw InvalidCastException.
                totalResults = Convert.ToInt32(arParms[4].Value);

                return ds;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region "Manage Site"
        public DataSet GetSiteId()
        {
            try
            {
                // Returns the result sets of stp_SiteId with no parameters.
                return SqlHelper.ExecuteDataset(_ConnString, "stp_SiteId");
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the same two-way dispatch as GetAuditrail, with sGroupId added as the first
        /// parameter; the total count comes back in slot 5.
        /// </summary>
        public DataSet GetSiteDetails(int currentPageIndex, int pageSize, out int totalResults, string sGroupId, string sortBy, string sortDirection)
        {
            try
            {
                SqlParameter[] arParms = null;
                DataSet ds = new DataSet();
                DataSet dsSystemName = new DataSet();
                dsSystemName = GetSystemName();

                if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    arParms = new SqlParameter[6];
                    // @vGroupId is declared VarChar with size 5, so SqlClient sends at most five
                    // characters of a longer group ID.
                    arParms[0] = new SqlParameter("@vGroupId", SqlDbType.VarChar, 5);
                    arParms[0].Value = sGroupId;
                    arParms[1] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 30);
                    arParms[1].Value = sortBy;
                    arParms[2] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 30);
                    arParms[2].Value = sortDirection;
                    arParms[3] = new SqlParameter("@Start_Record", SqlDbType.VarChar);
                    arParms[3].Value = "";
                    arParms[4] = new SqlParameter("@End_Record", SqlDbType.VarChar);
                    arParms[4].Value = "";
                    arParms[5] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[5].Direction = ParameterDirection.Output;

                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_AllSiteDatas", arParms);


                }
                else if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    // For example, page index 0 with page size 25 sends bounds 1 and 25.
                    int getStart_Recod = currentPageIndex * pageSize + 1;
                    int getend_Recod = currentPageIndex * pageSize + pageSize;
                    arParms = new SqlParameter[6];
                    arParms[0] = new SqlParameter("@vGroupId", SqlDbType.VarChar, 5);
                    arParms[0].Value = sGroupId;
                    arParms[1] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 30);
                    arParms[1].Value = sortBy;
                    arParms[2] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 30);
                    arParms[2].Value = sortDirection;
                    arParms[3] = new SqlParameter("@Start_Record", SqlDbType.Int);
                    arParms[3].Value = getStart_Recod;
                    arParms[4] = new SqlParameter("@End_Record", SqlDbType.Int);
                    arParms[4].Value = getend_Recod;
                    arParms[5] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[5].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AllSiteDatas", arParms);


                }

                // Slot 5 holds the output in both branches, so this index has to follow the array
                // layout if parameters are added or reordered.
                totalResults = Convert.ToInt32(arParms[5].Value);

                return ds;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Returns one page of tank configuration rows filtered by site and group. Both procedure
        /// variants get the same seven parameters, with the output in slot 6.
        /// </summary>
        public DataSet GetTankConfiguration(int currentPageIndex, int pageSize, out int totalResults, string sortBy, string sortDirection, string sSiteId, string sGroupId)
        {

            try
            {
                SqlParameter[] arParms = null;
                DataSet ds = new DataSet();
                DataSet dsSystemName = new DataSet();
                dsSystemName = GetSystemName();

                if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    arParms = new SqlParameter[7];
                    // The VarChar size of 5 limits the site ID sent to the procedure to five
                    // characters.
                    arParms[0] = new SqlParameter("@vSiteId", SqlDbType.VarChar, 5);
                    arParms[0].Value = sSiteId;
                    arParms[1] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 30);
                    arParms[1].Value = sortBy;
                    arParms[2] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 30);
                    arParms[2].Value = sortDirection;
                    // The inferring constructor types @vGroupId and the empty-string bounds as
                    // NVarChar; in the PHOENIXSQL branch the int bounds become Int parameters.
                    arParms[3] = new SqlParameter("@vGroupId", sGroupId);
                    arParms[4] = new SqlParameter("@Start_Record", "");
                    arParms[5] = new SqlParameter("@End_Record", "");
                    arParms[6] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[6].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_AllTankConfig", arParms);

                }
                else if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    // Uses the same inclusive 1-based range as the other paged methods: page index
                    // 3 with size 20 gives 61 to 80.
                    int getStart_Record = currentPageIndex * pageSize + 1;
                    int getend_Recod = currentPageIndex * pageSize + pageSize;
                    arParms = new SqlParameter[7];
                    arParms[0] = new SqlParameter("@vSiteId", SqlDbType.VarChar, 5);
                    arParms[0].Value = sSiteId;
                    arParms[1] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 30);
                    arParms[1].Value = sortBy;
                    arParms[2] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 30);
                    arParms[2].Value = sortDirection;
                    arParms[3] = new SqlParameter("@vGroupId", sGroupId);
                    arParms[4] = new SqlParameter("@Start_Record", getStart_Record);
                    arParms[5] = new SqlParameter("@End_Record", getend_Recod);
                    arParms[6] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[6].Direction = ParameterDirection.Output;

                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AllTankConfig", arParms);
                }
                // Slot 6 is the output parameter for both branches and is read only after the
                // procedure has run.
                totalResults = Convert.ToInt32(arParms[6].Value);

                return ds;
            }

            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Pages through site zones with the same dispatch, range formula and output slot as
        /// GetAuditrail; only the procedure names differ.
        /// </summary>
        public DataSet GetSiteZones(int currentPageIndex, int pageSize, out int totalResults, string sortBy, string sortDirection)
        {
            try
            {
                SqlParameter[] arParms = null;
                DataSet ds = new DataSet();
                DataSet dsSystemName = new DataSet();
                dsSystemName = GetSystemName();

                if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    arParms = new SqlParameter[5];
                    arParms[0] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 30);
                    arParms[0].Value = sortBy;
                    arParms[1] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 30);
                    arParms[1].Value = sortDirection;
                    arParms[2] = new SqlParameter("@Start_Record", SqlDbType.VarChar);
                    arParms[2].Value = "";
                    arParms[3] = new SqlParameter("@End_Record", SqlDbType.VarChar);
                    arParms[3].Value = "";
                    arParms[4] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[4].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_GetSiteZones", arParms);


                }
                else if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    int getStart_Record = currentPageIndex * pageSize + 1;
                    int getend_Recod = currentPageIndex * pageSize + pageSize;
                    arParms = new SqlParameter[5];
                    arParms[0] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 30);
                    arParms[0].Value = sortBy;
                    arParms[1] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 30);
                    arParms[1].Value = sortDirection;
                    arParms[2] = new SqlParameter("@Start_Record", SqlDbType.Int);
                    arParms[2].Value = getStart_Record;
                    arParms[3] = new SqlParameter("@End_Record", SqlDbType.Int);
                    arParms[3].Value = getend_Recod;
                    arParms[4] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[4].Direction = ParameterDirection.Output;

                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSiteZones", arParms);
                }
                // Slot 4 holds the total in both branches; a failed type match leaves arParms null
                // and throws here.
                totalResults = Convert.ToInt32(arParms[4].Value);

                return ds;
            }

            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Has the same shape as GetSiteZones but calls the price-zone procedures.
        /// </summary>
        public DataSet GetPriceZones(int currentPageIndex, int pageSize, out int totalResults, string sortBy, string sortDirection)
        {
            try
            {
                SqlParameter[] arParms = null;
                DataSet ds = new DataSet();
                DataSet dsSystemName = new DataSet();
                dsSystemName = GetSystemName();

                if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    arParms = new SqlParameter[5];
                    arParms[0] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 30);
                    arParms[0].Value = sortBy;
                    arParms[1] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 30);
                    arParms[1].Value = sortDirection;
                    arParms[2] = new SqlParameter("@Start_Record", SqlDbType.VarChar);
                    arParms[2].Value = "";
                    arParms[3] = new SqlParameter("@End_Record", SqlDbType.VarChar);
                    arParms[3].Value = "";
                    arParms[4] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[4].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_GetPriceZones", arParms);


                }
                else if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    int getStart_Record = currentPageIndex * pageSize + 1;
                    int getend_Recod = currentPageIndex * pageSize + pageSize;
                    arParms = new SqlParameter[5];
                    arParms[0] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 30);
                    arParms[0].Value = sortBy;
                    arParms[1] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 30);
                    arParms[1].Value = sortDirection;
                    arParms[2] = new SqlParameter("@Start_Record", SqlDbType.Int);
                    arParms[2].Value = getStart_Record;
                    arParms[3] = new SqlParameter("@End_Record", SqlDbType.Int);
                    arParms[3].Value = getend_Recod;
                    arParms[4] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[4].Direction = ParameterDirection.Output;

                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetPriceZones", arParms);
                }
                // The total from slot 4 is assigned to the out parameter before the DataSet is
                // returned.
                totalResults = Convert.ToInt32(arParms[4].Value);

                return ds;
            }

            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the first value the delete procedure selects, converted to int by
        /// CommonBL.GetInt.
        /// </summary>
        public int DeleteSiteZones(string vSiteZoneId, string userName)
        {
            try
            {
                SqlParameter[] arParms = null;
                arParms = new SqlParameter[2];
                arParms[0] = new SqlParameter("@ZoneId", SqlDbType.NVarChar);
                arParms[0].Value = vSiteZoneId;
                arParms[1] = new SqlParameter("@UserName", SqlDbType.NVarChar);
                arParms[1].Value = userName;
                // The zone ID and user name go to ExecuteScalar as plain values, in that order,
                // alongside the procedure name.
                return (CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteSiteZone", vSiteZoneId, userName)));
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int DeletePriceZones(string vSiteZoneId, string userName)
        {
            try
            {
                SqlParameter[] arParms = null;
                arParms = new SqlParameter[2];
                arParms[0] = new SqlParameter("@ZoneId", SqlDbType.NVarChar);
                arParms[0].Value = vSiteZoneId;
                arParms[1] = new SqlParameter("@UserName", SqlDbType.NVarChar);
                arParms[1].Value = userName;
                // Has the same call shape as DeleteSiteZones, against stp_DeletePriceZone.
                return (CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeletePriceZone", vSiteZoneId, userName)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public DataSet GetProdId()
        {
            try
            {
                // Returns the result sets of stp_GetProducts with no parameters.
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetProducts"));

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        // Address Book 

        public string DeleteAddressBook(Guid id, string LoginName, string userName, string GroupId)
        {

            try
            {
                // Four inputs and one slot that receives the procedure's return code.
                SqlParameter[] arParms = new SqlParameter[5];
                arParms[0] = new SqlParameter("@UserId", SqlDbType.UniqueIdentifier);
                arParms[0].Value = id;
                arParms[1] = new SqlParameter("@LoginName", SqlDbType.VarChar, 30);
                arParms[1].Value = LoginName;
                arParms[2] = new SqlParameter("@UserName", SqlDbType.VarChar, 30);
                arParms[2].Value = userName;
                arParms[3] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                // A ReturnValue direction captures the integer the procedure hands back with
                // RETURN, rather than a declared parameter.
                arParms[3].Direction = ParameterDirection.ReturnValue;
                arParms[4] = new SqlParameter("@vGroupID", SqlDbType.VarChar, 30);
                arParms[4].Value = GroupId;
                // The scalar result is discarded; the caller gets only the return code.
                SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_DeleteAddressBook", arParms);
                // Convert.ToString turns the integer return code into text, for example 0 into
                // "0"; a null value would become an empty string.
                return Convert.ToString(arParms[3].Value);
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Takes five filter and sort strings positionally in arInputParms, entries 0 to 4. Fewer
        /// than five entries throws IndexOutOfRangeException, and extra entries are ignored.
        /// </summary>
        public DataSet FilterAddressBook(int currentPageindex, int pageSize, out int totalResults, string[] arInputParms)
        {

            try
            {
                SqlParameter[] arParms = null;
                DataSet ds = new DataSet();
                DataSet dsSystemName = new DataSet();
                dsSystemName = GetSystemName();
                if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    // Sets totalResults to 0 in both branches, then overwrites it from the output
                    // parameter after the call.
                    totalResults = 0;
                    arParms = new SqlParameter[8];
                    arParms[0] = new SqlParameter("@FilterBy", SqlDbType.NVarChar);
                    arParms[0].Value = arInputParms[0];
                    arParms[1] = new SqlParameter("@Sort1", SqlDbType.NVarChar);
                    arParms[1].Value = arInputParms[1];
                    arParms[2] = new SqlParameter("@Sort2", SqlDbType.NVarChar);
                    arParms[2].Value = arInputParms[2];
                    arParms[3] = new SqlParameter("@Sort3", SqlDbType.NVarChar);
                    arParms[3].Value = arInputParms[3];
                    arParms[4] = new SqlParameter("@vSecFilter", SqlDbType.NVarChar);
                    arParms[4].Value = arInputParms[4];
                    arParms[5] = new SqlParameter("@start_record", "");
                    arParms[6] = new SqlParameter("@end_record", "");
                    arParms[7] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[7].Direction = ParameterDirection.Output;

                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_AddressBook", arParms);

                }
                else if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    // For example, page index 4 with page size 10 asks for records 41 to 50.
                    int getstart_record = currentPageindex * pageSize + 1;
                    int getend_record = currentPageindex * pageSize + pageSize;
                    totalResults = 0;
                    arParms = new SqlParameter[8];
                    arParms[0] = new SqlParameter("@FilterBy", SqlDbType.NVarChar);
                    arParms[0].Value = arInputParms[0];
                    arParms[1] = new SqlParameter("@Sort1", SqlDbType.NVarChar);
                    arParms[1].Value = arInputParms[1];
                    arParms[2] = new SqlParameter("@Sort2", SqlDbType.NVarChar);
                    arParms[2].Value = arInputParms[2];
                    arParms[3] = new SqlParameter("@Sort3", SqlDbType.NVarChar);
                    arParms[3].Value = arInputParms[3];
                    arParms[4] = new SqlParameter("@vSecFilter", SqlDbType.NVarChar);
                    arParms[4].Value = arInputParms[4];
                    arParms[5] = new SqlParameter("@start_record", getstart_record);
                    arParms[6] = new SqlParameter("@end_record", getend_record);
                    arParms[7] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[7].Direction = ParameterDirection.Output;

                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AddressBook", arParms);
                }
                // The total comes from slot 7, the last parameter in both branch layouts.
                totalResults = Convert.ToInt32(arParms[7].Value);

                return ds;
            }
            catch
            {
                throw;
            }
        }

        public DataSet AddressBook(SqlParameter[] objParam)
        {
            try
            {
                // Runs the same stp_AddressBook procedure as FilterAddressBook's PHOENIXSQL
                // branch, but any paging and output parameters must come from the caller's array.
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AddressBook", objParam));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        // Fuel Providers

        public DataSet GetFuelProvider(int currentPageIndex, int pageSize, out int totalResults, string sSortBy, string sSortDirection)
        {
            // Pages through fuel providers. The sort parameters are VarChar with no size given, so
            // each one's size is inferred from its value.
            try
            {
                SqlParameter[] arParms = null;
                DataSet ds = new DataSet();
                DataSet dsSystemName = new DataSet();
                dsSystemName = GetSystemName();

                if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    arParms = new SqlParameter[5];
                    arParms[0] = new SqlParameter("@vSortBy", SqlDbType.VarChar);
                    arParms[0].Value = sSortBy;
                    arParms[1] = new SqlParameter("@vSortDirection", SqlDbType.VarChar);
                    arParms[1].Value = sSortDirection;
                    arParms[2] = new SqlParameter("@Start_Record", "");
                    arParms[3] = new SqlParameter("@End_Record", "");
                    arParms[4] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[4].Direction = ParameterDirection.Output;

                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_GetFuelProviders", arParms);


                }
                else if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    // For example, page index 1 with page size 50 gives records 51 to 100.
                    int getStart_Record = currentPageIndex * pageSize + 1;
                    int getEnd_Record = currentPageIndex * pageSize + pageSize;
                    arParms = new SqlParameter[5];
                    arParms[0] = new SqlParameter("@vSortBy", SqlDbType.VarChar);
                    arParms[0].Value = sSortBy;
                    arParms[1] = new SqlParameter("@vSortDirection", SqlDbType.VarChar);
                    arParms[1].Value = sSortDirection;
                    arParms[2] = new SqlParameter("@Start_Record", getStart_Record);
                    arParms[3] = new SqlParameter("@End_Record", getEnd_Record);
                    arParms[4] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[4].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetFuelProviders", arParms);
                }
                // Slot 4 is the output parameter in both layouts and is read after the call.
                totalResults = Convert.ToInt32(arParms[4].Value);

                return ds;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region "HostServices"

        public DataSet GetFuelProviderData(string provID)
        {
            try
            {
                // The provider ID stays a string, so the inferred parameter type is NVarChar.
                SqlParameter provIDParm = new SqlParameter("@ProvID", provID);
                DataSet ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetFuelProviderData", provIDParm);
                return ds;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetSiteidForGroup(string groupId)
        {
            try
            {
                // Sends the group ID as an NVarChar parameter and returns whatever site rows the
                // procedure selects for it.
                SqlParameter provIDParm = new SqlParameter("@vGroupId", groupId);
                DataSet ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSiteidForGroup", provIDParm);
                return ds;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region "Sync"
        public DataSet DeleteTerminalOutPuts(string strSiteID)
        {
            try
            {
                SqlParameter[] arParms = null;
                arParms = new SqlParameter[1];
                arParms[0] = new SqlParameter("@vSiteId", SqlDbType.NVarChar);
                // The site ID is typed NVarChar with no size given, so its length is inferred from
                // the value.
                arParms[0].Value = strSiteID;

                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_DeleteTerminalOutPut", arParms));
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet DeletePollSite()
        {
            try
            {

                // Runs with no parameters and returns any result sets the procedure produces.
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_DeletePollSite"));

            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region Export To xml,txt,csv
        /// <summary>
        /// Writes the rows to Transactions.xml inside Location whatever TableName holds, and
        /// overwrites an existing file of that name.
        /// </summary>
        public void ExportToXml(string Location, string TableName)
        {
            DataSet dsExportToXml = new DataSet();
            try
            {

                // GetTable replaces the empty DataSet created above, so once it succeeds the
                // finally block disposes the DataSet it returned.
                dsExportToXml = GetTable(TableName);
                // WriteXml given only a path writes the data without an inline schema, and
                // Path.Combine joins the folder and the file name.
                dsExportToXml.WriteXml(Path.Combine(Location, "Transactions.xml"));

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dsExportToXml.Dispose();
            }
        }
        /// <summary>
        /// Produces Transaction.txt through CreatreFile, so its content has exactly the same
        /// comma-separated layout as ExportToCSV; only the file name differs.
        /// </summary>
        public void ExportToTxt(string Location, string TableName)
        {
            DataSet dsExportToTxt = new DataSet();
            try
            {

                dsExportToTxt = GetTable(TableName);
                CreatreFile(Location, "Transaction.txt", dsExportToTxt);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dsExportToTxt.Dispose();
            }

        }
        public void ExportToCSV(string Location, string TableName)
        {
            DataSet dsExportToCSV = new DataSet();
            try
            {

                dsExportToCSV = GetTable(TableName);
                // The CSV export uses the singular name Transaction.csv, while the XML export
                // writes Transactions.xml.
                CreatreFile(Location, "Transaction.csv", dsExportToCSV);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dsExportToCSV.Dispose();
            }

        }
        /// <summary>
        /// The TableName parameter here receives the output file name. Only the first table of the
        /// DataSet is written: one header line, then one line per row.
        /// </summary>
        public void CreatreFile(string location, string TableName, DataSet dsExportToTxt)
        {

            // Tables[0] is read before the file is opened, so a DataSet with no tables throws
            // IndexOutOfRangeException without touching the disk.
            DataColumnCollection columns = dsExportToTxt.Tables[0].Columns;
            DataRowCollection rows = dsExportToTxt.Tables[0].Rows;
            string strFileCSV = Path.Combine(location, TableName);
            // FileMode.Create creates the file or truncates an existing one to zero length. The
            // stream is closed at once, and the StreamWriter below writes into the emptied file.
            System.IO.FileStream f = new System.IO.FileStream(strFileCSV, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
            f.Close();
            // A StreamWriter opened on a path writes UTF-8 text and replaces any existing content.
            StreamWriter sw = new StreamWriter(strFileCSV);
            int rowCount = 0;
            string headerColumns = "";

            try
            {
                //For Column Values
                int c;
                c = 0;

                // Joins the column names with commas, with c tracking position so only the last
                // name has no trailing comma; for columns Id, Name and Qty the header is
                // Id,Name,Qty. Names are written as they stand, without CsvField.
                foreach (DataColumn item in columns)
                {

                    if (c < columns.Count - 1)
                    {
                        headerColumns = headerColumns + item.ColumnName.ToString() + ",";
                    }
                    else
                    {
                        headerColumns = headerColumns + item.ColumnName.ToString();
                    }
                    c = c + 1;

                }
                sw.WriteLine(headerColumns);

                //For Row Values
                {
                    {
                        {
                            // Each row becomes one line. headerColumns is reset and reused as that
                            // line's buffer.
                            foreach (DataRow row in rows)
                            {
                                headerColumns = "";
                                string strTextLine = "";
                                // ItemArray is in column order, so r indexes the columns and the
                                // values together.
                                object[] array = row.ItemArray;
                                int r;
                                r = 0;

                                foreach (DataColumn item in columns)
                                {

                                    if (r < columns.Count - 1)
                                    {
                                        // Each value is turned into text, any doubled single quote
                                        // is collapsed to one, and the result goes through
                                        // CsvField. For example, it''s, fine becomes "it's, fine"
                                        // in quotes because of the comma, and a DBNull cell
                                        // becomes an empty field.
                                        strTextLine = strTextLine + CsvField(array[(r)].ToString().Replace("''", "'")) + ",";
                                    }
                                    else
                                    {
                                        strTextLine = strTextLine + CsvField(array[(r)].ToString().Replace("''", "'"));
                                    }
                                    r = r + 1;

                                }

                                headerColumns = headerColumns + strTextLine;

                                sw.WriteLine(headerColumns);

                                rowCount += 1;
                            }
                        }
                    }
                }
                // Close flushes the buffered lines to the file. The finally block closes the
                // writer again, which also covers an exception that leaves the try early.
                sw.Close();

            }

            catch (SqlException ex)
            {
                // Only SqlException is caught here. I/O and other exceptions propagate on their
                // own, still passing through the finally block.
                throw ex;
            }
            finally
            {
                sw.Close();
            }

        }

        /// <summary>
        /// Quotes a field only when it contains a comma, double quote, carriage return or line
        /// feed, and doubles any embedded double quotes. For example, 5" pipe becomes "5"" pipe",
        /// while 42 is returned unchanged.
        /// </summary>
        private static string CsvField(string value)
        {
            if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
            {
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            }
            return value;
        }

        public DataSet GetSites()
        {
            try
            {
                // Returns the result sets of stp_GetSites with no parameters.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSites");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        #endregion
        /// <summary>
        /// Stores a backup or restore request for a site and returns the procedure's RETURN code.
        /// </summary>
        public int SaveSiteBackupRestoreRequest(string siteID, string userName, string type, string sUserName, string sParameter)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[6];
                arParms[0] = new SqlParameter("@vSiteId", siteID);
                arParms[1] = new SqlParameter("@vUserId", userName);
                // Convert.ToChar needs a one-character string such as "L". An empty or longer
                // string throws FormatException, and null throws ArgumentNullException.
                arParms[2] = new SqlParameter("@cBackupOrRestore", Convert.ToChar(type));
                arParms[3] = new SqlParameter("@vLoginName", sUserName);
                arParms[4] = new SqlParameter("@vParameter", sParameter);
                arParms[5] = new SqlParameter("@iReturnVal", SqlDbType.Int);
                // The return code is read from this slot after ExecuteNonQuery completes.
                arParms[5].Direction = ParameterDirection.ReturnValue;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveSiteBackupRestoreRequest", arParms);
                // Convert.ToInt16 narrows the int return code, which is then widened back to int.
                // A code outside -32768 to 32767 throws OverflowException.
                return (Convert.ToInt16(arParms[5].Value));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the integer stp_SiteActivities assigns to its output parameter for the site.
        /// </summary>
        public int GetSiteStatus(string siteID)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[2];
                arParms[0] = new SqlParameter("@vSiteID", siteID);
                arParms[1] = new SqlParameter("@iReturnVal", SqlDbType.Int);
                // This slot uses the Output direction, not ReturnValue, so only an explicit
                // assignment to @iReturnVal in the procedure fills it. A NULL there makes
                // Convert.ToInt16 throw InvalidCastException.
                arParms[1].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SiteActivities", arParms);
                return (Convert.ToInt16(arParms[1].Value));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the text the procedure writes to its output parameter for the given zone.
        /// </summary>
        public string GetSiteStatusforPriceZone(string zoneID)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[2];
                arParms[0] = new SqlParameter("@vZoneID", zoneID);
                arParms[1] = new SqlParameter("@vSiteID", SqlDbType.Char);
                arParms[1].Direction = ParameterDirection.Output;
                // A string output parameter needs a Size or SqlClient rejects the command; 200 is
                // the most characters that can come back.
                arParms[1].Size = 200;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SiteActivitiesforPriceZone", arParms);
                string Value = string.Empty;
                // ToString on DBNull gives an empty string, so a NULL output is returned as "".
                Value = arParms[1].Value.ToString();
                return (Value);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet CheckforNewPrice(string zoneID, string Price)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] arParms = new SqlParameter[3];
                arParms[0] = new SqlParameter("@vZoneID", zoneID);
                // Zone ID and price are passed as strings, so both parameters are inferred as
                // NVarChar.
                arParms[1] = new SqlParameter("@vPrice", Price);
                ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_CheckforNewPrice", arParms);
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Pages through backup and restore requests for a user, site and type, with the total
        /// count in slot 7.
        /// </summary>
        public DataSet GetStatusOfSiteBackupRestore(int currentPageIndex, int pageSize, out int totalResults, string userName, string sSortBy, string sSortDirection, string sSiteId, string type)
        {

            try
            {
                SqlParameter[] arParms = null;
                DataSet ds = new DataSet();
                DataSet dsSystemName = new DataSet();
                dsSystemName = GetSystemName();

                if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    arParms = new SqlParameter[8];
                    arParms[0] = new SqlParameter("@vUserId", userName);
                    // These use the inferring constructor, so each string becomes an NVarChar
                    // parameter sized from its value.
                    arParms[1] = new SqlParameter("@vSortBy", sSortBy);
                    arParms[2] = new SqlParameter("@vSortDirection", sSortDirection);
                    arParms[3] = new SqlParameter("@vSiteID", sSiteId);
                    arParms[4] = new SqlParameter("@vType", type);
                    arParms[5] = new SqlParameter("@Start_Record", "");
                    arParms[6] = new SqlParameter("@End_Record", "");
                    arParms[7] = new SqlParameter("no_results_total", SqlDbType.Int);
                    arParms[7].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_GetStatusOfSiteBackupRestore", arParms);
                }
                else if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    // Uses the same inclusive range as the other paged methods: page index 1 with
                    // size 15 gives 16 to 30.
                    int getStart_Record = currentPageIndex * pageSize + 1;
                    int getend_Recod = currentPageIndex * pageSize + pageSize;
                    arParms = new SqlParameter[8];
                    arParms[0] = new SqlParameter("@vUserId", userName);
                    arParms[1] = new SqlParameter("@vSortBy", sSortBy);
                    arParms[2] = new SqlParameter("@vSortDirection", sSortDirection);
                    arParms[3] = new SqlParameter("@vSiteID", sSiteId);
                    arParms[4] = new SqlParameter("@vType", type);
                    arParms[5] = new SqlParameter("@Start_Record", getStart_Record);
                    arParms[6] = new SqlParameter("@End_Record", getend_Recod);
                    arParms[7] = new SqlParameter("no_results_total", SqlDbType.Int);
                    arParms[7].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetStatusOfSiteBackupRestore", arParms);
                }

                // Read after the call; slot 7 is the output parameter in both branches.
                totalResults = Convert.ToInt32(arParms[7].Value);


                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        public DataSet GetSiteInfo()
        {
            try
            {
                // Returns the result sets of GetSiteInfo with no parameters.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "GetSiteInfo");
            }

            catch
            {
                throw;
            }
        }

        public DataSet GetSiteManagerInfo(string id)
        {
            DataSet ds;
            try
            {
                SqlParameter siteID = new SqlParameter("@id", id);

                // Passes the ID as an NVarChar parameter named @id.
                ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "GetSiteMgrDetails", siteID);

            }
            catch
            {
                throw;

            }
            return ds;

        }

        public DataSet GetSiteInformation(string sSiteId)
        {
            DataSet ds;
            try
            {
                SqlParameter sSiteIdParm = new SqlParameter("@vSiteId", sSiteId);
                // Returns whatever stp_GetSiteInformation selects for the site ID, sent as
                // NVarChar.
                ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSiteInformation", sSiteIdParm);

            }
            catch
            {
                throw;

            }
            return ds;

        }

        public DataSet GetSiteCount()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSiteCount");
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int DeleteSite(string sSiteId, string sUserName)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[2];
                arParms[0] = new SqlParameter("@SiteId", sSiteId);
                arParms[1] = new SqlParameter("@UserName", sUserName);
                // Builds @SiteId and @UserName itself for stp_DeleteSites and returns the int
                // reported by SqlHelper.ExecuteNonQuery.
                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_DeleteSites", arParms);
            }

            catch
            {
                throw;
            }
        }

        public DataSet GetSchedulerData()
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "Ous_EventData"));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Filters transactions for export. Every filter, the two dates included, is passed as text
        /// with no parsing in C#, while the two bool flags are inferred as Bit parameters.
        /// </summary>
        public DataSet GetExportData(string siteId, string acctNum, string exportStatus, string nwTrans, string manTrans, string startDate, string endDate, string exportAll, string sGroupId, bool bFlagasFleetTrans, string suserName, string sType, bool bCastleReport, string ColumnName)
        {
            try
            {
                // Fourteen parameters are filled in the order stp_GetDataToExport receives them;
                // the column-name argument goes last.
                SqlParameter[] arParms = new SqlParameter[14];
                arParms[0] = new SqlParameter("@vSiteId", SqlDbType.NVarChar);
                arParms[0].Value = siteId;
                arParms[1] = new SqlParameter("@vAccountNumber", SqlDbType.VarChar);
                arParms[1].Value = acctNum;
                arParms[2] = new SqlParameter("@vExportStatus", SqlDbType.VarChar);
                arParms[2].Value = exportStatus;
                arParms[3] = new SqlParameter("@vNetworkTrans", SqlDbType.VarChar);
                arParms[3].Value = nwTrans;
                arParms[4] = new SqlParameter("@vManualEntry", SqlDbType.VarChar);
                arParms[4].Value = manTrans;
                arParms[5] = new SqlParameter("@bExportAll", SqlDbType.VarChar);
                arParms[5].Value = exportAll;
                arParms[6] = new SqlParameter("@dStartDate", SqlDbType.VarChar);
                arParms[6].Value = startDate;
                arParms[7] = new SqlParameter("@dEndDate", SqlDbType.VarChar);
                arParms[7].Value = endDate;
                arParms[8] = new SqlParameter("@vGroupId", sGroupId);
                arParms[9] = new SqlParameter("@bFlagasFleetTrans", bFlagasFleetTrans);
                arParms[10] = new SqlParameter("@vLoginName", SqlDbType.VarChar);
                arParms[10].Value = suserName;
                arParms[11] = new SqlParameter("@vFileType", SqlDbType.VarChar);
                arParms[11].Value = sType;
                arParms[12] = new SqlParameter("@bCastleReport", bCastleReport);
                arParms[13] = new SqlParameter("@bColumnName", SqlDbType.VarChar);
                arParms[13].Value = ColumnName;
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetDataToExport", arParms);
            }

            catch
            {
                throw;
            }
        }

        /// <summary>
        /// In this layout the output count sits in slot 2 and the group ID comes last, so the read
        /// below uses index 2.
        /// </summary>
        public DataSet GetPollStatus(int currentPageIndex, int pageSize, out int totalResults, string strGroupId)
        {
            try
            {
                SqlParameter[] arParms = null;
                DataSet ds = new DataSet();
                DataSet dsSystemName = new DataSet();
                dsSystemName = GetSystemName();

                if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    arParms = new SqlParameter[4];
                    arParms[0] = new SqlParameter("@Start_Record", "");
                    arParms[1] = new SqlParameter("@End_Record", "");
                    arParms[2] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[2].Direction = ParameterDirection.Output;
                    arParms[3] = new SqlParameter("@vGroupID", strGroupId);
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_GetPollStatus", arParms);
                }
                else if (dsSystemName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    int getStart_Record = currentPageIndex * pageSize + 1;
                    int getend_Recod = currentPageIndex * pageSize + pageSize;
                    arParms = new SqlParameter[4];
                    arParms[0] = new SqlParameter("@Start_Record", getStart_Record);
                    arParms[1] = new SqlParameter("@End_Record", getend_Recod);
                    arParms[2] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[2].Direction = ParameterDirection.Output;
                    arParms[3] = new SqlParameter("@vGroupID", strGroupId);
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetPollStatus", arParms);
                }
                // Slot 2 is the output in both branches, and a failed type match leaves arParms
                // null, which throws here.
                totalResults = Convert.ToInt32(arParms[2].Value);
                return ds;
            }
            catch
            {
                throw;
            }
        }

        public int PurgeAllTransStatus()
        {
            try
            {
                // Runs with no parameters and returns the int from SqlHelper.ExecuteNonQuery.
                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_PurgeAllTransStatus");
            }

            catch
            {
                throw;
            }
        }

        public DataSet CheckSites(string sSiteId)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[1];
                arParms[0] = new SqlParameter("@siteid", SqlDbType.NVarChar);
                arParms[0].Value = sSiteId;
                // Sends the site ID as NVarChar and returns whatever stp_CheckSites selects.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_CheckSites", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int CheckSiteZones(string sZoneId)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[2];
                arParms[0] = new SqlParameter("@vZoneId", SqlDbType.NVarChar);
                arParms[0].Value = sZoneId;
                arParms[1] = new SqlParameter("@iResult", SqlDbType.Int);
                arParms[1].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CheckSiteZones", arParms);
                return (Convert.ToInt16(arParms[1].Value));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet FetchAddBookDetaislForWindowsUser()
        {
            try
            {
                DataSet ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetAddbookUserDetailsforWindowsusers");
                return ds;
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetCountSiteCardRelationship(string sSiteId)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[1];
                arParms[0] = new SqlParameter("@vSiteId", SqlDbType.NVarChar);
                arParms[0].Value = sSiteId;
                // Returns the result of stp_GetCountSiteCardRelationship for the site, with the ID
                // sent as NVarChar.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetCountSiteCardRelationship", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int ManualSaveSiteBackupRestoreRequest(string siteID, string userName, string type, string sUserName, string sParameter)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[6];
                arParms[0] = new SqlParameter("@vSiteId", siteID);
                arParms[1] = new SqlParameter("@vUserId", userName);
                arParms[2] = new SqlParameter("@cBackupOrRestore", Convert.ToChar(type));
                arParms[3] = new SqlParameter("@vLoginName", sUserName);
                // When type is exactly "L", sParameter is parsed as a date using the current
                // culture and reformatted with the MM/dd/yyyy pattern, whose slash becomes that
                // culture's date separator. Any other type sends sParameter as is, and a null
                // sParameter then throws NullReferenceException.
                arParms[4] = new SqlParameter("@vParameter", type == "L" ? Convert.ToDateTime(sParameter).ToString("MM/dd/yyyy") : sParameter.ToString());
                arParms[5] = new SqlParameter("@iReturnVal", SqlDbType.Int);
                arParms[5].Direction = ParameterDirection.ReturnValue;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_ManualSaveSiteBackupRestoreRequest", arParms);
                // The return code goes through Int16 as in SaveSiteBackupRestoreRequest, so a
                // value outside the Int16 range throws OverflowException.
                return (Convert.ToInt16(arParms[5].Value));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet CheckforSiteFuelZonesAssociation(string sSiteId)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[1];
                arParms[0] = new SqlParameter("@SiteID", SqlDbType.NVarChar);
                arParms[0].Value = sSiteId;
                // Sends the site ID as NVarChar and returns whatever stp_CheckforSiteFuelZones
                // selects.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_CheckforSiteFuelZones", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet CheckforFuelZonesCardAssociation(string FuelzoneId)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[1];
                arParms[0] = new SqlParameter("@ZONEID", SqlDbType.NVarChar);
                arParms[0].Value = FuelzoneId;
                // Sends the zone ID as NVarChar and returns whatever stp_CheckFuelZonesCard
                // selects.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_CheckFuelZonesCard", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetSystemName()
        {
            try
            {
                // Every paged method calls this before choosing a procedure, so each page request
                // costs one extra database call, and its first row's SYSTEM_TYPE decides the
                // branch.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_getSystemType");
            }

            catch (Exception ex)
            {
                throw ex;
            }

        }

        public DataSet GetSiteSystemInfo(string siteID)
        {
            DataSet ds;
            try
            {
                SqlParameter siteidParm = new SqlParameter("@SiteID", siteID);
                // The site ID stays a string, so @SiteID is inferred as NVarChar.
                ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "Stp_GetSiteSystemInfo", siteidParm);

            }
            catch
            {
                throw;

            }
            return ds;

        }

        #region Scheduler
        public DataSet GetAllSchedulerEvent()
        {
            try
            {
                // Returns the result sets of stp_GetEventMaster with no parameters.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetEventMaster");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
