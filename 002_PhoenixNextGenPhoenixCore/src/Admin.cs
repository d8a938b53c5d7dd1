/*
 * Wraps SQL Server stored procedures, plus a few plain-text statements, for the admin, scheduler,
 * group, price-zone and licence screens. The constructor decrypts the configured connection string
 * into a static field, and every method then calls SqlHelper with it, so an Admin must be
 * constructed before any call, including the static one. Most methods map their arguments one to
 * one onto SqlParameters, run one procedure, and return the affected-row count, a DataSet, a
 * scalar, or an output or return parameter as text. The paged methods first ask the database for
 * its system type and choose a procedure and paging arguments from it. Static fields also carry
 * MPG calculation progress and licence details parsed from a code string, shared by every
 * instance.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

using PhoenixNextGen.CommonServices;

using PhoenixNextGen.PhoenixDAL;
using System.Data.Common;
using Microsoft.Win32;

namespace PhoenixNextGen.PhoenixCore
{
    /// <summary>
    /// Each instance is a thin gateway: it holds no connection and opens none itself, except
    /// GetVersionNumber, so the other calls depend on SqlHelper for connections and on the shared
    /// static connection string.
    /// </summary>
    public class Admin
    {
        /// <summary>
        /// Set only by GetVersionNumber, which leaves here the value read from the last row of its
        /// query, so it stays empty until that method has run on this instance.
        /// </summary>
        public string versionno = string.Empty;

        /// <summary>
        /// Reads the ConnectionString app setting and stores its decrypted form in the static
        /// field, so each new instance overwrites the string every other instance and the static
        /// method use; a missing setting makes the ToString call throw before anything is stored.
        /// </summary>
        public Admin()
        {
            _ConnString = CommonBL.Decrypt(ConfigurationManager.AppSettings["ConnectionString"].ToString());
        }
        /// <summary>
        /// Static, so it is shared by all instances and by RetrieveMailAdressInfo; it stays empty
        /// until the first constructor runs, and every SqlHelper call below passes it unchanged.
        /// </summary>
        public static string _ConnString = string.Empty;
        /// <summary>
        /// Holds the site count text from the last NumberOfSites entry parsed by SaveInfo_SQL,
        /// SaveInfo or SaveOfflineInfo, before that text is encrypted for storage.
        /// </summary>
        public static string snoofsites = "";
        /// <summary>
        /// Holds the edition label chosen from the last ProductEdition entry parsed by the
        /// licence-saving methods; it is the plain label, while the encrypted code goes to the
        /// database.
        /// </summary>
        public static string sedition = "";
        /// <summary>
        /// Becomes "Group" when a parsed Features entry starts with 1; none of the methods here set
        /// it back, so once set it stays for the life of the process.
        /// </summary>
        public static string sgroup = "";

        #region Reports
        /// <summary>
        /// The array is read by position, so callers must supply at least thirteen strings in the
        /// order of the parameters below, with the login name last at index 12; a shorter array
        /// throws IndexOutOfRangeException before anything is sent.
        /// </summary>
        public int SaveUserStrings(string[] sArrayUserStrings)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[13];
                sqlParam[0] = new SqlParameter("@vCompanyName", sArrayUserStrings[0]);
                sqlParam[1] = new SqlParameter("@vMiscellaneous", sArrayUserStrings[1]);
                sqlParam[2] = new SqlParameter("@vAcctUser1", sArrayUserStrings[2]);
                sqlParam[3] = new SqlParameter("@vAcctUser2", sArrayUserStrings[3]);
                sqlParam[4] = new SqlParameter("@vAcctUser3", sArrayUserStrings[4]);
                sqlParam[5] = new SqlParameter("@vAcctUser4", sArrayUserStrings[5]);
                sqlParam[6] = new SqlParameter("@vCardUser1", sArrayUserStrings[6]);
                sqlParam[7] = new SqlParameter("@vCardUser2", sArrayUserStrings[7]);
                sqlParam[8] = new SqlParameter("@vCard1Title", sArrayUserStrings[8]);
                sqlParam[9] = new SqlParameter("@vCard2Title", sArrayUserStrings[9]);
                sqlParam[10] = new SqlParameter("@vCard1ShortName", sArrayUserStrings[10]);
                sqlParam[11] = new SqlParameter("@vCard2ShortName", sArrayUserStrings[11]);
                sqlParam[12] = new SqlParameter("@LoginName", sArrayUserStrings[12]);
                // Returns the affected-row count reported by the procedure as SqlHelper hands it
                // back.
                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveUserStrings", sqlParam);
            }
            catch
            {
                throw;
            }
        }




        /// <summary>
        /// Static flag that is true only while CalculateMPG is waiting on the calculation
        /// procedure; because it is shared, any instance or request can read it to see a run in
        /// progress.
        /// </summary>
        public static bool IsCalculatingMPG = false;
        /// <summary>
        /// Kept as the text "false" or "true" rather than a bool: CalculateMPG writes "false" at
        /// the start of a run and "true" when the procedure throws, and it is empty before the
        /// first run.
        /// </summary>
        public static string IsCalculatingMPGFailed = string.Empty;


        /// <summary>
        /// Sends the description, reason code and user name to stp_SaveReasonability and returns
        /// the row count; all three go as strings with types inferred from the values.
        /// </summary>
        public int SaveReasonability(string sDescription, string sReasonCode, string sUserName) // SaveReasonability
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vDescription", sDescription);
                sqlParam[1] = new SqlParameter("@vReasonCode", sReasonCode);
                sqlParam[2] = new SqlParameter("@vUserName", sUserName);

                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveReasonability", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Each argument is a single string, so any batching of several products into one call has
        /// to be encoded by the caller in a form the procedure splits itself.
        /// </summary>
        public int SaveProducts(string sCodes, string sDescriptions, string sShortNames, string sAffectsMPG, string sUserName) // SaveProducts
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[5];
                sqlParam[0] = new SqlParameter("@vProductsCode", sCodes);
                sqlParam[1] = new SqlParameter("@vProductsDesc", sDescriptions);
                sqlParam[2] = new SqlParameter("@vProductsShortName", sShortNames);
                sqlParam[3] = new SqlParameter("@vProductsAffectsMPG", sAffectsMPG);
                sqlParam[4] = new SqlParameter("@vUserName", sUserName);

                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveProducts", sqlParam);
            }
            catch
            {
                throw;
            }
        }
        //Added on 5-5-2016 for price zone
        public int UpdatePriceZone(string Price, bool flag, string zoneid) 
        {
            try
            {
                // Passes the price as text and the flag as a bool, which SqlParameter infers as a
                // bit, for the zone id given, and returns the affected-row count.
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vPrice", Price);
                sqlParam[1] = new SqlParameter("@bflag", flag);
                sqlParam[2] = new SqlParameter("@vZoneId", zoneid);


                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_updatePriceZone", sqlParam);
            }
            catch
            {
                throw;
            }
        }   

        /// <summary>
        /// Dates travel as strings, so their format must be one the procedure accepts; the site
        /// range and group id go through unchanged and the report rows come back as a DataSet.
        /// </summary>
        public DataSet GetTRecReport(string rptId, string startSiteId, string endSiteId, string startDate, string endDate, string GroupId)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[6];
                sqlParam[0] = new SqlParameter("@rptId", rptId);
                sqlParam[1] = new SqlParameter("@startSiteId", startSiteId);
                sqlParam[2] = new SqlParameter("@endSiteId", endSiteId);
                sqlParam[3] = new SqlParameter("@startDate", startDate);
                sqlParam[4] = new SqlParameter("@endDate", endDate);
                sqlParam[5] = new SqlParameter("@GroupId", GroupId);

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_rpt_Tanksand_Pumps", sqlParam);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Reads the stored calculation status from the database, separate from the in-memory
        /// static flags that CalculateMPG sets.
        /// </summary>
        public DataSet GetMPGCalcStatus()//function added on 31-5-2016 to get mpg calc status
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetMPGCalcStatus");
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Removes the stored MPG status rows; calling it together with GetMPGCalcStatus lets a
        /// screen clear a finished or failed status.
        /// </summary>
        public int DeleteMPGStatus()
        {
            try
            {
                // An empty array is passed because the procedure takes no arguments; the overload
                // chosen is the same one used for parameterised calls.
                SqlParameter[] sqlParam = new SqlParameter[0];
                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "STP_DELETE_MPGSTATUS", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Admin

        /// <summary>
        /// Unlike the other save methods this returns nothing, so callers cannot see the row count;
        /// only an exception signals failure.
        /// </summary>
        public void SaveMessage(string sCodes, string sPrompt, string sType, string sLength, string UserName)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[5];
                sqlParam[0] = new SqlParameter("@vPromptId", sCodes);
                sqlParam[1] = new SqlParameter("@vPrompt", sPrompt);
                sqlParam[2] = new SqlParameter("@vPromptType", sType);
                sqlParam[3] = new SqlParameter("@vPromptLength", sLength);
                sqlParam[4] = new SqlParameter("@vUserName", UserName);

                // The row count is turned into a string and then discarded.
                string result = SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveMessage", sqlParam).ToString();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same shape as SaveProducts but limited to code, description and user, sent to the
        /// product restriction procedure.
        /// </summary>
        public int SaveProductsRestCode(string sCodes, string sDescriptions, string Username) // SaveProducts
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vProductsCode", sCodes);
                sqlParam[1] = new SqlParameter("@vProductsDesc", sDescriptions);
                sqlParam[2] = new SqlParameter("@vUserName", Username);

                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveProductRestriction", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Note the argument order: the description comes first and the code second, matching the
        /// parameter names rather than the usual code-then-description order.
        /// </summary>
        public int SaveQuantityRestrictions(string sQuantityRestrictions, string sQuantityRestCode, string UserName)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vQtyRestrictionDesc", sQuantityRestrictions);
                sqlParam[1] = new SqlParameter("@vQtyRestrictionCode", sQuantityRestCode);
                sqlParam[2] = new SqlParameter("@vUserName", UserName);

                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveQuantityRestrictions", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        public int SaveCardStatus(string sQuantityRestrictions, string CardStatCode, string UserName)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vCardStatDescription", sQuantityRestrictions);
                sqlParam[1] = new SqlParameter("@vCardStatCode", CardStatCode);
                sqlParam[2] = new SqlParameter("@vUserName", UserName);

                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveCardStatus", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the same three parameter names as SaveCardStatus but to stp_SaveCardTypes, so the
        /// type description and code travel under the card-status parameter names.
        /// </summary>
        public int SaveCardType(string sQuantityRestrictions, string CardStatCode, string UserName)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vCardStatDescription", sQuantityRestrictions);
                sqlParam[1] = new SqlParameter("@vCardStatCode", CardStatCode);
                sqlParam[2] = new SqlParameter("@vUserName", UserName);

                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveCardTypes", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Takes the code first and the description second; the upper odometer method below takes
        /// them the other way round, so callers must check each signature.
        /// </summary>
        public int SaveChipKeyLowerOdom(string sQuantityCode, string sQuantityRestrictions, string UserName)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vChipLowOdomCode", sQuantityCode);
                sqlParam[1] = new SqlParameter("@vDescription", sQuantityRestrictions);
                sqlParam[2] = new SqlParameter("@vUserName", UserName);

                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveChipKeyLowerOdom", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        public int SaveChipKeyUpperOdom(string sQuantityRestrictions, string sQuantityCode, string UserName)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vDescription", sQuantityRestrictions);
                sqlParam[1] = new SqlParameter("@ChipKeyCode", sQuantityCode);
                sqlParam[2] = new SqlParameter("@vUserName", UserName);

                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveChipKeyUpperOdom", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The time stamp string is passed through as the change stamp, and the scalar the
        /// procedure selects is returned as text for the caller to compare.
        /// </summary>
        public string SaveOdometerTracking(bool bSingleDigitEntry, bool bSameDigitEntry, bool bSequentialEntry, bool bEntryDoesNotMeetRange, string sUserName, string stimeStamp)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[6];
                sqlParam[0] = new SqlParameter("@bSingleDigitEntry", bSingleDigitEntry);
                sqlParam[1] = new SqlParameter("@bSameDigitEntry", bSameDigitEntry);
                // The parameter name is spelled @bSeqentialEntry here, and must match the
                // procedure's declaration for the value to bind.
                sqlParam[2] = new SqlParameter("@bSeqentialEntry", bSequentialEntry);
                sqlParam[3] = new SqlParameter("@bEntryDoesNotMeetRange", bEntryDoesNotMeetRange);
                sqlParam[4] = new SqlParameter("@vUserName", sUserName);
                sqlParam[5] = new SqlParameter("@inChgTimeStamp", stimeStamp);
                return SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_SaveOdometerTracking", sqlParam).ToString();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Stores the four polling switches together with the user making the change and returns
        /// the row count.
        /// </summary>
        public int SavePollingSetup(bool bAutoFlagForCardUpdate, bool bAutoUpdateCardAfterPoll, bool bAutoImportDataAfterPoll, bool bLogAllPCFSCComm, string sUserName)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[5];
                sqlParam[0] = new SqlParameter("@bAutoFlagForCardUpdate", bAutoFlagForCardUpdate);
                sqlParam[1] = new SqlParameter("@bAutoUpdateCardAfterPoll", bAutoUpdateCardAfterPoll);
                sqlParam[2] = new SqlParameter("@bAutoImportDataAfterPoll", bAutoImportDataAfterPoll);
                sqlParam[3] = new SqlParameter("@bLogAllPCFSCComm", bLogAllPCFSCComm);
                sqlParam[4] = new SqlParameter("@vUserName", sUserName);

                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SavePollingSetup", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Parameters are typed explicitly here rather than inferred, so the four switches and the
        /// read/write chip key flag go as bit and the user name is declared VarChar(30).
        /// </summary>
        public string SaveGeneralSetup(bool bUseGallonsNotLiters, bool bUseMilesNotKilometers, bool bAutoGeneratePIN, bool bProd150, string sUserName, string stimeStamp, bool RWChipkey)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[7];
                sqlParam[0] = new SqlParameter("@bUseGallonsNotLiters", SqlDbType.Bit);
                sqlParam[0].Value = bUseGallonsNotLiters;

                sqlParam[1] = new SqlParameter("@bUseMilesNotKilometers", SqlDbType.Bit);
                sqlParam[1].Value = bUseMilesNotKilometers;

                sqlParam[2] = new SqlParameter("@bAutoGeneratePIN", SqlDbType.Bit);
                sqlParam[2].Value = bAutoGeneratePIN;

                sqlParam[3] = new SqlParameter("@bProd150", SqlDbType.Bit);
                sqlParam[3].Value = bProd150;

                sqlParam[4] = new SqlParameter("@vUserName", SqlDbType.VarChar, 30);
                sqlParam[4].Value = sUserName;

                // The stamp arrives as a string but is declared BigInt, so it must hold digits
                // that fit a 64-bit integer or the conversion fails when the command runs.
                sqlParam[5] = new SqlParameter("@inChgTimeStamp", SqlDbType.BigInt);
                sqlParam[5].Value = stimeStamp;

                sqlParam[6] = new SqlParameter("@vRWChipkey", SqlDbType.Bit); //Added on 9-29-2017 to add the read and write chipkey switch to avoid changes to chipkey
                sqlParam[6].Value = RWChipkey;

                return SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_SaveGeneralSetup", sqlParam).ToString();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the account-card setting, the user, the change stamp and whether cards should be
        /// updated, and returns the procedure's scalar as text.
        /// </summary>
        public string SaveFSCUsesAccountCards(string sUseAcctsOnSys, string sUserName, string stimeStamp,bool updateCard)  //added on 4-18-2016 for FSEnabled settings
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[4];
                sqlParam[0] = new SqlParameter("@sUseAcctsOnSys", sUseAcctsOnSys);
                sqlParam[1] = new SqlParameter("@vUserName", sUserName);
                sqlParam[2] = new SqlParameter("@inChgTimeStamp", stimeStamp);
                sqlParam[3] = new SqlParameter("@sUpdateCard", updateCard);

                return SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_SaveFSCUsesAccountCards", sqlParam).ToString();
            }
            catch
            {
                throw;
            }
        }

        public DataSet LoadSystemSetup()
        {
            try
            {
                // Returns whatever tables the system setup procedure selects; callers index into
                // them by position.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_LoadSystemSetupInfo");
            }
            catch
            {
                throw;
            }
        }
        //Added On 4-23-2016 UI on that Flag for Third Party Custimers
        public DataSet LoadPriceZoneConfigurationSetup(string PriceZoneID)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[1];
                // The zone id is declared VarChar(10), so longer ids are cut to that length when
                // the parameter is sent.
                sqlParam[0] = new SqlParameter("@vZoneId", SqlDbType.VarChar,10);
                sqlParam[0].Value = PriceZoneID;
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "STP_LoadPriceZoneConfigurationSetup", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Despite the method name, this runs the stp_LoadCountry procedure and returns its rows.
        /// </summary>
        public DataSet LoadState()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_LoadCountry");
            }
            catch
            {
                throw;
            }
        }

        public DataSet LoadVersion()
        {
            try
            {
                // Reads the version recorded in the database; GetVersionNumber below reads a
                // different column and also consults the registry.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetVersionNumber");
            }
            catch
            {
                throw;
            }
        }

        public DataSet LoadProd150()
        {
            try
            {
                // Returns the stored state of the Prod150 switch saved by SaveGeneralSetup.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetProd150");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Removes audit trail events between the two date strings and reports the procedure's
        /// return code as text.
        /// </summary>
        public string ClearAudiTrailEvents(string tStartDate, string tEndDate)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vStartDate", tStartDate);
                sqlParam[1] = new SqlParameter("@vEndDate", tEndDate);
                // A ReturnValue parameter receives the integer from the procedure's RETURN
                // statement; it is read only after the call has finished.
                sqlParam[2] = new SqlParameter("@ReturnValue", SqlDbType.BigInt);
                sqlParam[2].Direction = ParameterDirection.ReturnValue;

                // ExecuteDataset is used even though no rows are kept; only the return parameter
                // below matters.
                SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_DeleteAuditTrailEvents", sqlParam);
                return Convert.ToString(sqlParam[2].Value);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns one page of scheduler events, with the full row count in totalResults. The
        /// procedure and the row bounds depend on the database's system type, read first through
        /// GetSystemName.
        /// </summary>
        public DataSet LoadSchedulerEvents(int currentPageIndex, int pageSize, out int totalResults, string sType, string sGroupId, string sSortBy, string sSortDirection)
        {
            try
            {
                SqlParameter[] sqlParam = null;
                DataSet ds = new DataSet();
                DataSet objds = new DataSet();

                // Costs an extra database round trip on every call; the first row of the first
                // table must have a SYSTEM_TYPE column, or indexing it throws.
                objds = GetSystemName();
                if (objds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    sqlParam = new SqlParameter[7];
                    sqlParam[0] = new SqlParameter("@vType", sType);
                    sqlParam[1] = new SqlParameter("@vGroupId", sGroupId);
                    sqlParam[2] = new SqlParameter("@vSortBy", sSortBy);
                    sqlParam[3] = new SqlParameter("@vSortDirection", sSortDirection);
                    // On the lite system the row bounds are sent as empty strings, so
                    // currentPageIndex and pageSize have no effect there.
                    sqlParam[4] = new SqlParameter("@Start_Record", "");
                    sqlParam[5] = new SqlParameter("@End_Record", "");
                    sqlParam[6] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    sqlParam[6].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_LoadSchedulerEvents", sqlParam);
                }
                else if (objds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    // Pages are zero-based: page 2 with a size of 10 gives rows 21 to 30, and page
                    // 0 gives 1 to 10.
                    int iStartRow = (currentPageIndex * pageSize) + 1;
                    int iEndRow = (currentPageIndex * pageSize) + pageSize;
                    sqlParam = new SqlParameter[7];
                    sqlParam[0] = new SqlParameter("@vType", sType);
                    sqlParam[1] = new SqlParameter("@vGroupId", sGroupId);
                    sqlParam[2] = new SqlParameter("@vSortBy", sSortBy);
                    sqlParam[3] = new SqlParameter("@vSortDirection", sSortDirection);
                    sqlParam[4] = new SqlParameter("@Start_Record", iStartRow);
                    sqlParam[5] = new SqlParameter("@End_Record", iEndRow);
                    sqlParam[6] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    sqlParam[6].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_LoadSchedulerEvents", sqlParam);
                }
                // Both branches put the total in the seventh parameter as an output, and the value
                // is read after the call; a DBNull there converts to 0.
                totalResults = Convert.ToInt32(sqlParam[6].Value);
                return ds;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes the scheduled event of the given type and poll id and records the user; nothing
        /// is returned.
        /// </summary>
        public void DeleteScheduledEvent(string sType, int iPollID, string userName)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vType", sType);
                sqlParam[1] = new SqlParameter("@iPollID", iPollID);
                sqlParam[2] = new SqlParameter("@userName", userName);

                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_DeleteScheduledEvent", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// All five parameters are typed; the poll id is declared BigInt although it arrives as an
        /// int.
        /// </summary>
        public DataSet LoadSchedulerConfiguration(string sType, string sGroupId, int iPollID, string sortBy, string sortDirection)
        {
            try
            {
                SqlParameter[] sqlParam = null;
                sqlParam = new SqlParameter[5];
                sqlParam[0] = new SqlParameter("@vType", SqlDbType.NVarChar);
                sqlParam[0].Value = sType;

                sqlParam[1] = new SqlParameter("@vGroupID", SqlDbType.NVarChar);
                sqlParam[1].Value = sGroupId;

                sqlParam[2] = new SqlParameter("@iPollID", SqlDbType.BigInt);
                sqlParam[2].Value = iPollID;

                sqlParam[3] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 40);
                sqlParam[3].Value = sortBy;

                sqlParam[4] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 40);
                sqlParam[4].Value = sortDirection;

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_LoadSchedulerConfiguration", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Passes a single parameter, without an array, to fetch the address book details for one
        /// user id.
        /// </summary>
        public DataSet GetUserData(string sUserID)
        {
            try
            {
                SqlParameter sqlParam;
                sqlParam = new SqlParameter("@UserID", sUserID);
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetAddbookUserDetails", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Loads the stored settings of one scheduled event, by poll id and type, to fill an edit
        /// screen.
        /// </summary>
        public DataSet LoadExistingEventData(int iPollID, string sType)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[2];
                sqlParam[0] = new SqlParameter("@vType", sType);
                sqlParam[1] = new SqlParameter("@iPollID", iPollID);
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_LoadExistingEventData", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Saves a scheduled event from a positional string array and returns the procedure's
        /// return code, while the new or existing poll id comes back through iPollID. The array
        /// needs at least thirty-three entries, index 0 to 32.
        /// </summary>
        public string SaveScheduledEvents(string[] sArrayEventInfo, out int iPollID)
        {
            try
            {
                // Parameters are placed in slot order, but slots 26 to 29 are filled out of
                // sequence; each is bound by its name.
                SqlParameter[] sqlParam = new SqlParameter[35];
                sqlParam[0] = new SqlParameter("@Name", SqlDbType.NVarChar, 50);
                sqlParam[0].Value = sArrayEventInfo[0];

                sqlParam[1] = new SqlParameter("@EvPath", SqlDbType.NVarChar, 50);
                sqlParam[1].Value = sArrayEventInfo[1];

                sqlParam[2] = new SqlParameter("@Enable", SqlDbType.Bit);
                // Convert.ToBoolean on a string accepts only "True" or "False" in any case, so a
                // value such as "1" throws FormatException, while a null string yields false.
                sqlParam[2].Value = Convert.ToBoolean(sArrayEventInfo[2]);

                sqlParam[3] = new SqlParameter("@retries", SqlDbType.SmallInt);
                // The retry count must parse as a 16-bit integer, so for example "40000" throws
                // OverflowException.
                sqlParam[3].Value = Convert.ToInt16(sArrayEventInfo[3]);

                sqlParam[4] = new SqlParameter("@Linkprevious", SqlDbType.Int);
                // Only an empty string maps to 0 here; a null entry fails the comparison and goes
                // to Convert.ToInt32, which returns 0 for null as well.
                if (sArrayEventInfo[4] != "")
                {
                    sqlParam[4].Value = Convert.ToInt32(sArrayEventInfo[4]);
                }
                else
                {
                    sqlParam[4].Value = 0;
                }

                sqlParam[5] = new SqlParameter("@LinkNext", SqlDbType.Int);
                // The next-link is always sent as 0; none of the array entries feed it.
                sqlParam[5].Value = 0;

                sqlParam[6] = new SqlParameter("@lastResult", SqlDbType.NVarChar, 50);
                sqlParam[6].Value = sArrayEventInfo[5];

                sqlParam[7] = new SqlParameter("@aftersuccess", SqlDbType.Bit);
                sqlParam[7].Value = Convert.ToBoolean(sArrayEventInfo[6]);

                sqlParam[8] = new SqlParameter("@execute", SqlDbType.Int);
                // A null or empty entry sends SQL NULL; otherwise the string is passed as is and
                // converted to int when the command runs.
                if (string.IsNullOrEmpty(sArrayEventInfo[7]))
                {
                    sqlParam[8].Value = DBNull.Value;
                }
                else
                {
                    sqlParam[8].Value = sArrayEventInfo[7];
                }

                sqlParam[9] = new SqlParameter("@exeInterval", SqlDbType.NVarChar, 50);
                sqlParam[9].Value = sArrayEventInfo[8];

                sqlParam[10] = new SqlParameter("@StartDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(sArrayEventInfo[9]))
                {
                    // Convert.ToDateTime parses with the current culture, so the same text can
                    // give different dates under different regional settings.
                    sqlParam[10].Value = Convert.ToDateTime(sArrayEventInfo[9]);
                }
                else
                {
                    // A missing start date becomes 9999-12-31 23:59:59, within SQL DateTime range.
                    // The value is built directly, so it does not depend on the current culture.
                    sqlParam[10].Value = new DateTime(9999, 12, 31, 23, 59, 59);
                }

                // An end date is optional: when it is missing NULL is stored, unlike the start and
                // execution dates, which fall back to the far-future value.
                sqlParam[11] = new SqlParameter("@EndDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(sArrayEventInfo[10]))
                {
                    sqlParam[11].Value = Convert.ToDateTime(sArrayEventInfo[10]);
                }
                else
                {
                    sqlParam[11].Value = DBNull.Value;
                }

                // Missing repeat and poll-after-controller flags are sent as NULL, not false, so
                // the procedure sees the difference.
                sqlParam[12] = new SqlParameter("@repeat", SqlDbType.Bit);
                if (!string.IsNullOrEmpty(sArrayEventInfo[11]))
                {
                    sqlParam[12].Value = Convert.ToBoolean(sArrayEventInfo[11]);
                }
                else
                {
                    sqlParam[12].Value = DBNull.Value;
                }

                sqlParam[13] = new SqlParameter("@type", SqlDbType.NText, 50);
                sqlParam[13].Value = sArrayEventInfo[12];

                sqlParam[14] = new SqlParameter("@parameter", SqlDbType.NText);
                sqlParam[14].Value = sArrayEventInfo[13];

                sqlParam[15] = new SqlParameter("@option", SqlDbType.NText, 50);
                sqlParam[15].Value = sArrayEventInfo[14];

                sqlParam[16] = new SqlParameter("@lastUpdate", SqlDbType.NText, 50);
                sqlParam[16].Value = sArrayEventInfo[15];

                sqlParam[17] = new SqlParameter("@desc", SqlDbType.NText, 50);
                sqlParam[17].Value = sArrayEventInfo[16];

                sqlParam[18] = new SqlParameter("@pollAftersitectrler", SqlDbType.Bit);
                if (!string.IsNullOrEmpty(sArrayEventInfo[17]))
                {
                    sqlParam[18].Value = Convert.ToBoolean(sArrayEventInfo[17]);
                }
                else
                {
                    sqlParam[18].Value = DBNull.Value;
                }

                sqlParam[19] = new SqlParameter("@exedate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(sArrayEventInfo[18]))
                {
                    sqlParam[19].Value = Convert.ToDateTime(sArrayEventInfo[18]);
                }
                else
                {
                    // Uses the same far-future value as a missing start date, so both unset dates
                    // compare later than any real date.
                    sqlParam[19].Value = new DateTime(9999, 12, 31, 23, 59, 59);
                }

                sqlParam[20] = new SqlParameter("@Siteid", SqlDbType.NVarChar);
                sqlParam[20].Value = sArrayEventInfo[19];

                sqlParam[21] = new SqlParameter("@UserName", SqlDbType.NVarChar);
                sqlParam[21].Value = sArrayEventInfo[20];

                sqlParam[22] = new SqlParameter("@ScheduleType", SqlDbType.NVarChar);
                sqlParam[22].Value = sArrayEventInfo[21];

                // This parameter's type is inferred from the string value, unlike the typed
                // parameters around it.
                sqlParam[23] = new SqlParameter("@IsNew", sArrayEventInfo[22]);
                sqlParam[24] = new SqlParameter("@inChgTimeStamp", SqlDbType.BigInt);
                // The change stamp string is declared BigInt and must hold a number that fits, or
                // conversion fails at execution.
                sqlParam[24].Value = sArrayEventInfo[23];

                // InputOutput: the caller's poll id is sent in, and the procedure can write back
                // the id it used, which is read after execution.
                sqlParam[25] = new SqlParameter("@PollId", SqlDbType.Int);
                sqlParam[25].Direction = ParameterDirection.InputOutput;
                sqlParam[25].Value = sArrayEventInfo[24];

                // Receives the procedure's RETURN value, which becomes the method's result as
                // text.
                sqlParam[29] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                sqlParam[29].Direction = ParameterDirection.ReturnValue;

                sqlParam[26] = new SqlParameter("@PolledData", SqlDbType.Bit);
                sqlParam[26].Value = Convert.ToBoolean(sArrayEventInfo[25]);

                sqlParam[27] = new SqlParameter("@CardUpdate", SqlDbType.Bit);
                sqlParam[27].Value = Convert.ToBoolean(sArrayEventInfo[26]);

                sqlParam[28] = new SqlParameter("@PollTank", SqlDbType.Bit);
                sqlParam[28].Value = Convert.ToBoolean(sArrayEventInfo[27]);

                sqlParam[30] = new SqlParameter("@sOPMode", SqlDbType.VarChar);
                sqlParam[30].Value = Convert.ToString(sArrayEventInfo[28]);

                sqlParam[31] = new SqlParameter("@Reportparametres", SqlDbType.VarChar);
                // Convert.ToString turns a null entry into an empty string for the mode and report
                // parameters.
                sqlParam[31].Value = Convert.ToString(sArrayEventInfo[29]);

                sqlParam[32] = new SqlParameter("@Emailid", SqlDbType.NVarChar);
                sqlParam[32].Value = sArrayEventInfo[30];

                sqlParam[33] = new SqlParameter("@IsMail", SqlDbType.Bit);
                sqlParam[33].Value = Convert.ToBoolean(sArrayEventInfo[31]);

                sqlParam[34] = new SqlParameter("@IsPrint", SqlDbType.Bit);
                sqlParam[34].Value = Convert.ToBoolean(sArrayEventInfo[32]);

                // The output and return parameters can only be read after this call, which is why
                // the two reads below come last.
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveScheduledEvents", sqlParam);
                // Convert.ToInt32 gives 0 for DBNull, so a procedure that leaves the poll id unset
                // yields 0.
                iPollID = Convert.ToInt32(sqlParam[25].Value);
                return Convert.ToString(sqlParam[29].Value);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes a group by id, recording the login name; the group id is declared NVarChar(100)
        /// and the login NVarChar(50).
        /// </summary>
        public void DeleteGroup(string sGroupID, string LoginName)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[2];
                sqlParam[0] = new SqlParameter("@vGroupID", SqlDbType.NVarChar, 100);
                sqlParam[0].Value = sGroupID;

                sqlParam[1] = new SqlParameter("@vLoginName", SqlDbType.NVarChar, 50);
                sqlParam[1].Value = LoginName;

                SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_DeleteGroup", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs the same stp_DeleteGroup procedure with the same parameter names and sizes as
        /// DeleteGroup, passing the zone id as the group id.
        /// </summary>
        public void DeletePriceZone(string sGroupID, string LoginName)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[2];
                sqlParam[0] = new SqlParameter("@vGroupID", SqlDbType.NVarChar, 100);
                sqlParam[0].Value = sGroupID;

                sqlParam[1] = new SqlParameter("@vLoginName", SqlDbType.NVarChar, 50);
                sqlParam[1].Value = LoginName;

                SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_DeleteGroup", sqlParam);
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Removes one user from a group, recording who made the change; both names are declared
        /// NVarChar(100).
        /// </summary>
        public void DeleteGroupMember(string sUserName, string sLoginName)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[2];
                sqlParam[0] = new SqlParameter("@vUserName", SqlDbType.NVarChar, 100);
                sqlParam[0].Value = sUserName;

                sqlParam[1] = new SqlParameter("@vLoginName", SqlDbType.NVarChar, 100);
                sqlParam[1].Value = sLoginName;

                SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_DeleteGroupMember", sqlParam);
            }
            catch
            {
                throw;
            }
        }
//Added on 4-29-2016 for deleting memebrs of the price zone
        public string DeleteZoneMember (string SiteIds, string Zoneid,string sLoginName,string GroupId)
        {
            try
            {
                // Sends the list of site ids as a single NVarChar(100) string, so a longer list is
                // cut to 100 characters.
                SqlParameter[] sqlParam = new SqlParameter[5];
                sqlParam[0] = new SqlParameter("@vSiteIds", SqlDbType.NVarChar, 100);
                sqlParam[0].Value = SiteIds;

                sqlParam[1] = new SqlParameter("@vZoneId", SqlDbType.NVarChar, 10);
                sqlParam[1].Value = Zoneid;

                sqlParam[2] = new SqlParameter("@vLoginName", SqlDbType.NVarChar, 100);
                sqlParam[2].Value = sLoginName;

                sqlParam[3] = new SqlParameter("@vGroupID", SqlDbType.NVarChar, 10);
                sqlParam[3].Value= GroupId;

                // Output is declared VarChar(10), so the procedure's reply is limited to ten
                // characters.
                sqlParam[4] = new SqlParameter("@vReturnValue", SqlDbType.VarChar, 10);
                sqlParam[4].Direction = ParameterDirection.Output;

                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_DeleteZoneMember", sqlParam);
                // A DBNull output becomes an empty string through ToString, so callers get "" when
                // the procedure sets nothing.
                return Convert.ToString(sqlParam[4].Value.ToString());
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns group rows sorted by the given column and direction, optionally narrowed to one
        /// group id; each value is declared VarChar(40).
        /// </summary>
        public DataSet GetGroupInfo(string sortExpression, string sortDirection, string sGroupID)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 40);
                sqlParam[0].Value = sortExpression;

                sqlParam[1] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 40);
                sqlParam[1].Value = sortDirection;

                sqlParam[2] = new SqlParameter("@vGroupID", SqlDbType.VarChar, 40);
                sqlParam[2].Value = sGroupID;

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetGroup", sqlParam);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Same sorting and filtering arguments as GetGroupInfo, but against the price group
        /// procedure.
        /// </summary>
        public DataSet GetPriceGroupInfo(string sortExpression, string sortDirection, string sGroupID)//Added on 18-4-2016 for getting the pricegroup info
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 40);
                sqlParam[0].Value = sortExpression;

                sqlParam[1] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 40);
                sqlParam[1].Value = sortDirection;

                sqlParam[2] = new SqlParameter("@vGroupID", SqlDbType.VarChar, 40);
                sqlParam[2].Value = sGroupID;

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetPriceGroup", sqlParam);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// The group id comes first here, before the sort arguments, unlike GetGroupInfo.
        /// </summary>
        public DataSet GetGroupMembers(string sGroupID,string sortBy, string sortDirection)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vGroupID", SqlDbType.VarChar, 40);
                sqlParam[0].Value = sGroupID;

                sqlParam[1] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 40);
                sqlParam[1].Value = sortBy;

                sqlParam[2] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 40);
                sqlParam[2].Value = sortDirection;

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetGroupMembers", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        //Added on 4-27-2016 for priceZone Members
        public DataSet GetPriceZoneMembers(string sGroupID, string sortBy, string sortDirection)
        {
            try
            {
                // Mirrors GetGroupMembers, with the zone id sent as @vGroupID to the price zone
                // member procedure.
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vGroupID", SqlDbType.VarChar, 40);
                sqlParam[0].Value = sGroupID;

                sqlParam[1] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 40);
                sqlParam[1].Value = sortBy;

                sqlParam[2] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 40);
                sqlParam[2].Value = sortDirection;

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetPriceZoneMembers", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a group's data as seen by the logged-on user, whose name is passed alongside the
        /// group id.
        /// </summary>
        public DataSet GetGroupData(string groupID, string loggedOnuser)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[2];
                sqlParam[0] = new SqlParameter("@vGroupId", SqlDbType.VarChar, 40);
                sqlParam[0].Value = groupID;
                sqlParam[1] = new SqlParameter("@vLoggedOnUser", SqlDbType.VarChar, 40);
                sqlParam[1].Value = loggedOnuser;

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetGroupData", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetSiteDataForGroup()
        {
            try
            {
                // Takes no arguments and returns the site rows offered when building a group.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSiteDataForGroup");
            }
            catch
            {
                throw;
            }
        }
//Added on 30-04-2016 for adding new users to price zone
        public DataSet GetPriceDataForGroup(string sopmode, string zoneid)
        {
            try
            {
                // Sends the operating mode and the zone id, cut to ten characters, to get the
                // sites that can be added to a price zone.
                SqlParameter[] sqlParam = new SqlParameter[2];
                sqlParam[0] = new SqlParameter("@sOPMode", SqlDbType.VarChar, 40);
                sqlParam[0].Value = sopmode;
                sqlParam[1] = new SqlParameter("@vGroupId", SqlDbType.VarChar, 10);
                sqlParam[1].Value = zoneid;

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetPriceDataForGroup", sqlParam);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Creates or updates a group from its name, six byte permission levels, permission lists,
        /// access lists and flags, and returns the procedure's RETURN value as text.
        /// </summary>
        public string CreateNewGroup(string sGroupName, byte bSite, byte bAccount, byte bCard, byte bRecords, byte bTransactions, byte bAdministrator, string sUserName, string sSitePermission, string sAccountPermission, string sCardPermission, string groupID, string LoginName,string sTimestamp, string vAccountAccess, string vSiteAccess,string grpFlg, string vMode)
        {
            try
            {
               
                // Slots are filled out of order, 0 to 7, then 11 and 12, then 8 to 10, then 13
                // onwards; each is bound by name.
                SqlParameter[] sqlParam = new SqlParameter[19];
                // The group name is trimmed before it is sent, so a name with leading or trailing
                // spaces saves the same as without; a null name throws here.
                sqlParam[0] = new SqlParameter("@Name", sGroupName.Trim());
                sqlParam[1] = new SqlParameter("@Site", bSite);
                sqlParam[2] = new SqlParameter("@Accounts", bAccount);
                sqlParam[3] = new SqlParameter("@Cards", bCard);
                sqlParam[4] = new SqlParameter("@Records", bRecords);
                sqlParam[5] = new SqlParameter("@Transactions", bTransactions);
                sqlParam[6] = new SqlParameter("@Administrators", bAdministrator);
                sqlParam[7] = new SqlParameter("@UserName", sUserName);
                sqlParam[11] = new SqlParameter("@vGroupID", groupID);
                sqlParam[12] = new SqlParameter("@vLoginName", LoginName);

                // An empty permission list is sent as SQL NULL rather than an empty string, and
                // the same rule applies to the account and card lists below.
                if (sSitePermission == string.Empty)
                {
                    sqlParam[8] = new SqlParameter("@vSitePermission", DBNull.Value);
                }
                else
                {
                    sqlParam[8] = new SqlParameter("@vSitePermission", sSitePermission);
                }

                if (sAccountPermission == string.Empty)
                {
                    sqlParam[9] = new SqlParameter("@vAccountPermission", DBNull.Value);
                }
                else
                {
                    sqlParam[9] = new SqlParameter("@vAccountPermission", sAccountPermission);
                }

                if (sCardPermission == string.Empty)
                {
                    sqlParam[10] = new SqlParameter("@vCardPermission", DBNull.Value);
                }
                else
                {
                    sqlParam[10] = new SqlParameter("@vCardPermission", sCardPermission);
                }

                // Receives the RETURN value that the method hands back once execution ends.
                sqlParam[13] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                sqlParam[13].Direction = ParameterDirection.ReturnValue;

                // The time stamp string is declared BigInt and is converted when the command runs.
                sqlParam[14] = new SqlParameter("@inChgTimeStamp", SqlDbType.BigInt);
                sqlParam[14].Value = sTimestamp;
                sqlParam[15] = new SqlParameter("@vAccountAccess", SqlDbType.VarChar);
                sqlParam[15].Value = vAccountAccess;
                sqlParam[16] = new SqlParameter("@vSiteAccess", SqlDbType.VarChar);
                sqlParam[16].Value = vSiteAccess;
                sqlParam[17] = new SqlParameter("@grpFlg", SqlDbType.VarChar); //added on 18-4-2016 to set the flag for Price Zone
                sqlParam[17].Value = grpFlg;
                sqlParam[18] = new SqlParameter("@vMode", SqlDbType.VarChar); //added on 25-4-2016 to set the flag for server transactional mode
                sqlParam[18].Value = vMode;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CreateNewGroup", sqlParam);
                // Convert.ToString turns a missing return value into an empty string.
                return Convert.ToString(sqlParam[13].Value);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetSiteZoneForGroup(string groupID)
        {
            try
            {
                // A single untyped parameter, so its type is inferred from the string.
                SqlParameter sqlParam= new SqlParameter("@vGroupId", groupID);
               
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSiteZoneData", sqlParam);
            }
            catch
            {
                throw;
            }
        }
//Added on 4-27-2016 for price zone
        public DataSet GetPriceZoneForGroup(string groupID)
        {
            try
            {
                // Same single-parameter lookup as GetSiteZoneForGroup, against the price zone data
                // procedure.
                SqlParameter sqlParam = new SqlParameter("@vGroupId", groupID);

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetPriceZoneData", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Saves a site zone with its member site ids and returns the procedure's RETURN value as
        /// text.
        /// </summary>
        public string CreateNewSiteZone(string groupName, string userName, string sSiteID, string groupId, string sTimestamp)
        {
            try
            {

                DataSet ds = new DataSet();
                // Only six of the seven slots are filled; the last one stays null.
                SqlParameter[] sqlParam = new SqlParameter[7];
                sqlParam[0] = new SqlParameter("@vGroupName", SqlDbType.VarChar, 30);
                sqlParam[0].Value = groupName;
                sqlParam[1] = new SqlParameter("@vUserName", SqlDbType.VarChar, 40);
                sqlParam[1].Value = userName;
                // The site id list is one VarChar(8000) string, so it can carry many ids joined in
                // the form the procedure splits.
                sqlParam[2] = new SqlParameter("@vSiteID", SqlDbType.VarChar, 8000);
                sqlParam[2].Value = sSiteID;
                sqlParam[3] = new SqlParameter("@vGroupID", SqlDbType.VarChar, 40);
                sqlParam[3].Value = groupId;
                sqlParam[4] = new SqlParameter("@inChgTimeStamp", SqlDbType.BigInt);
                sqlParam[4].Value = sTimestamp;
                sqlParam[5] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                sqlParam[5].Direction = ParameterDirection.ReturnValue;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveSiteZones", sqlParam);

                // Read after execution, the return value is turned into a string, giving "" when
                // none was set.
                return Convert.ToString(sqlParam[5].Value);
            }
            catch
            {
                throw;
            }
        }
//Added for price zone
        public string CreateNewPriceZone(string groupName, string userName, string sSiteID, string groupId, string sTimestamp)
        {
            try
            {

                DataSet ds = new DataSet();
                // Identical in shape to CreateNewSiteZone, including the VarChar(8000) site list
                // and the return code, but saved through the price zone procedure.
                SqlParameter[] sqlParam = new SqlParameter[7];
                sqlParam[0] = new SqlParameter("@vGroupName", SqlDbType.VarChar, 30);
                sqlParam[0].Value = groupName;
                sqlParam[1] = new SqlParameter("@vUserName", SqlDbType.VarChar, 40);
                sqlParam[1].Value = userName;
                sqlParam[2] = new SqlParameter("@vSiteID", SqlDbType.VarChar, 8000);
                sqlParam[2].Value = sSiteID;
                sqlParam[3] = new SqlParameter("@vGroupID", SqlDbType.VarChar, 40);
                sqlParam[3].Value = groupId;
                sqlParam[4] = new SqlParameter("@inChgTimeStamp", SqlDbType.BigInt);
                sqlParam[4].Value = sTimestamp;
                sqlParam[5] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                sqlParam[5].Direction = ParameterDirection.ReturnValue;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SavePriceZones", sqlParam);

                return Convert.ToString(sqlParam[5].Value);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns one page of error records, sorted as asked, with the full count in totalResults;
        /// it follows the same system-type choice as LoadSchedulerEvents.
        /// </summary>
        public DataSet GetDataSource(int currentPageIndex, int pageSize, out int totalResults, string sSortExpression, string sSortDirection)
        {
            try
            {
                SqlParameter[] sqlParam = null;
                DataSet ds = new DataSet();
                DataSet objds = new DataSet();
                // The system type is looked up on every call, adding a round trip before the real
                // query.
                objds = GetSystemName();
                if (objds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                { 
                    DataSet dsresult = new DataSet();
                    sqlParam = new SqlParameter[5];
                    sqlParam[0] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 30);
                    sqlParam[0].Value = sSortExpression;
                    sqlParam[1] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 20);
                    sqlParam[1].Value = sSortDirection;
                    // The lite branch sends empty strings as the row bounds, so the page arguments
                    // are not used.
                    sqlParam[2] = new SqlParameter("@Start_Record", SqlDbType.VarChar);
                    sqlParam[2].Value = "";
                    sqlParam[3] = new SqlParameter("@End_Record", SqlDbType.VarChar);
                    sqlParam[3].Value = "";
                    sqlParam[4] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    sqlParam[4].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_RetrieveErrors", sqlParam);
                }
                else if (objds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                { 
                    // For page 3 with a size of 25, rows 76 to 100 are asked for.
                    int iStartRow = (currentPageIndex * pageSize) + 1;
                    int iEndRow = (currentPageIndex * pageSize) + pageSize;
                    DataSet dsresult = new DataSet();
                    sqlParam = new SqlParameter[5];
                    sqlParam[0] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 30);
                    sqlParam[0].Value = sSortExpression;
                    sqlParam[1] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 20);
                    sqlParam[1].Value = sSortDirection;
                    sqlParam[2] = new SqlParameter("@Start_Record", SqlDbType.Int);
                    sqlParam[2].Value = iStartRow;
                    sqlParam[3] = new SqlParameter("@End_Record", SqlDbType.Int);
                    sqlParam[3].Value = iEndRow;
                    sqlParam[4] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    sqlParam[4].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_RetrieveErrors", sqlParam);
                }
                // The total lives in the fifth parameter in both branches and is read once the
                // query is done.
                totalResults = Convert.ToInt32(sqlParam[4].Value);
                return ds;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The strength is an int while the length stays a string; the procedure's scalar result is
        /// returned as text.
        /// </summary>
        public string SavePasswordRequirements(string sPasswordLength, int iPasswordStrength, string sUserName, string stimeStamp)
        {
            try
            {

                SqlParameter[] sqlParam = new SqlParameter[4];
                sqlParam[0] = new SqlParameter("@vPasswordLength", sPasswordLength);
                sqlParam[1] = new SqlParameter("@iPasswordType", iPasswordStrength);
                sqlParam[2] = new SqlParameter("@vUserName", sUserName);
                sqlParam[3] = new SqlParameter("@inChgTimeStamp", stimeStamp);

                return SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_SavePasswordReuirements", sqlParam).ToString();
            }
            catch
            {
                throw;
            }
        }
        #endregion

        //Gets the system type (PhoenixSQL or PhoenixSQL Lite)
        public DataSet GetSystemName()
        {
            try
            {
                // The SYSTEM_TYPE column in the first row decides the paging branch in the three
                // paged methods here.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_getSystemType");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns one page of scheduler status rows for a site and type, choosing the procedure by
        /// system type as the other paged methods do.
        /// </summary>
        public DataSet GetSchedulerStatus(int currentPageIndex, int pageSize, out int totalResults, string sSiteId, string type)
        {
            try
            {
                SqlParameter[] sqlParam = null;
                DataSet ds = new DataSet();
                DataSet objds = new DataSet();
                objds = GetSystemName();

                if (objds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    sqlParam = new SqlParameter[5];
                    sqlParam[0] = new SqlParameter("@vSiteId", sSiteId);
                    sqlParam[1] = new SqlParameter("@vType", type);
                    // The lite procedure gets empty strings instead of row numbers, so the page
                    // arguments have no effect.
                    sqlParam[2] = new SqlParameter("@Start_Record", "");
                    sqlParam[3] = new SqlParameter("@End_Record", "");
                    sqlParam[4] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    sqlParam[4].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_GetSchedulerStatus", sqlParam);
                    
                }
                else if (objds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    // With currentPageIndex 0 and pageSize 50 the bounds are rows 1 to 50.
                    int iStartRow = (currentPageIndex * pageSize) + 1;
                    int iEndRow = (currentPageIndex * pageSize) + pageSize;
                    sqlParam = new SqlParameter[5];
                    sqlParam[0] = new SqlParameter("@vSiteId", sSiteId);
                    sqlParam[1] = new SqlParameter("@vType", type);
                    sqlParam[2] = new SqlParameter("@Start_Record", iStartRow);
                    sqlParam[3] = new SqlParameter("@End_Record", iEndRow);
                    sqlParam[4] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    sqlParam[4].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSchedulerStatus", sqlParam);
                }
                // Both branches return the total through the fifth parameter; DBNull converts to
                // 0.
                totalResults = Convert.ToInt32(sqlParam[4].Value);
                return ds;
                
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Clears status entries for a site and type, recording the user, and returns the RETURN
        /// code as text.
        /// </summary>
        public string ClearSchedulerStatus(string sSiteId, string type,string username)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[4];
                sqlParam[0] = new SqlParameter("@vSiteId", sSiteId);
                sqlParam[1] = new SqlParameter("@vType", type);
                // The parameter is named @ReturValue, but for a ReturnValue direction only the
                // direction matters when reading the result.
                sqlParam[2] = new SqlParameter("@ReturValue", SqlDbType.BigInt);
                sqlParam[2].Direction = ParameterDirection.ReturnValue;
                sqlParam[3] = new SqlParameter("@vUserName", username);

                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_ClearSchedulerStatus", sqlParam);
                return Convert.ToString(sqlParam[2].Value);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Asks the procedure whether events exist for a schedule type and poll id and returns the
        /// output code it sets.
        /// </summary>
        public int CheckShhedulerEvents(string sScheduleType, string sPollID)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@vScheduleType", SqlDbType.NVarChar);
                sqlParam[0].Value = sScheduleType;
                sqlParam[1] = new SqlParameter("@vPollID", SqlDbType.NVarChar);
                sqlParam[1].Value = sPollID;
                sqlParam[2] = new SqlParameter("@iResult", SqlDbType.Int);
                sqlParam[2].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CheckEvents", sqlParam);
                // The int output is narrowed to a 16-bit value, so a result above 32767 throws
                // OverflowException; a DBNull result gives 0.
                return Convert.ToInt16(sqlParam[2].Value);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int CheckUsers(string sSiteId)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[2];
                sqlParam[0] = new SqlParameter("@UserID", SqlDbType.VarChar);
                sqlParam[0].Value = sSiteId;
                sqlParam[1] = new SqlParameter("@iResult", SqlDbType.Int);
                sqlParam[1].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_Checkusers", sqlParam);
                // Convert.ToInt16 accepts the boxed int only when it fits in 16 bits.
                return Convert.ToInt16(sqlParam[1].Value);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the output code for whether the named user may be edited, narrowed to 16 bits as
        /// in the other check methods.
        /// </summary>
        public int CheckUsersToEdit(string sUserName)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[2];
                sqlParam[0] = new SqlParameter("@vUserName", SqlDbType.VarChar);
                sqlParam[0].Value = sUserName;
                sqlParam[1] = new SqlParameter("@iResult", SqlDbType.Int);
                sqlParam[1].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CheckusersToEdit", sqlParam);
                return Convert.ToInt16(sqlParam[1].Value);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the output code that tells the caller about the group id; the meaning of the
        /// numbers is set by the procedure.
        /// </summary>
        public int CheckGroup(string sGroupId)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[2];
                sqlParam[0] = new SqlParameter("@vGroupID", SqlDbType.NVarChar);
                sqlParam[0].Value = sGroupId;
                sqlParam[1] = new SqlParameter("@iResult", SqlDbType.Int);
                sqlParam[1].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CheckGroup", sqlParam);
                return Convert.ToInt16(sqlParam[1].Value);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
//Added on 5-4-2016 to check Price Zones before updating PriceDetails
        public int CheckPriceZone(string sGroupId)
        {
            try
            {
                // Same pattern as CheckGroup, run against the price zone check procedure.
                SqlParameter[] sqlParam = new SqlParameter[2];
                sqlParam[0] = new SqlParameter("@vGroupID", SqlDbType.NVarChar);
                sqlParam[0].Value = sGroupId;
                sqlParam[1] = new SqlParameter("@iResult", SqlDbType.Int);
                sqlParam[1].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CheckPriceZone", sqlParam);
                return Convert.ToInt16(sqlParam[1].Value);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs the MPG calculation for all data or a date range and returns the procedure's output
        /// code, keeping the static progress flags current while it runs.
        /// </summary>
        public int CalculateMPG(bool bCalculateOption,bool bAll ,DateTime dtStartDateTime,DateTime dtEndDateTime)// MPG recalculat by date range
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[5];
                // The two bools infer bit parameters and the dates infer DateTime, so
                // DateTime.MinValue would fail at execution as it lies before SQL DateTime's
                // range.
                sqlParam[0] = new SqlParameter("@bCalculateOption", bCalculateOption);
                sqlParam[1] = new SqlParameter("@bAll", bAll);
                sqlParam[2] = new SqlParameter("@dStartDate", dtStartDateTime);
                sqlParam[3] = new SqlParameter("@dEndDate", dtEndDateTime);
                sqlParam[4] = new SqlParameter("@iReturn", SqlDbType.Int);
                sqlParam[4].Direction = ParameterDirection.Output;

                // The failure marker is reset before the run so that a reader never sees a "true"
                // left from an earlier run alongside a new one in progress.
                IsCalculatingMPGFailed = "false";
                IsCalculatingMPG = true;
                // Blocks until the procedure finishes, so the flag stays true for the whole
                // calculation.
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_MPGCalculation", sqlParam);
                IsCalculatingMPG = false;
                return Convert.ToInt16(sqlParam[4].Value);
            }
            catch (Exception)
            {
                // The marker is set before the rethrow so that pollers of the static fields learn
                // of the failure even though the exception goes to the caller.
                IsCalculatingMPGFailed = "true";
                throw;
            }
            finally
            {
                // Runs on success and on failure alike, so the in-progress flag never stays true
                // after the call ends.
                IsCalculatingMPG = false;
            }
        }

        /// <summary>
        /// Returns a version string, taking it from a SystemSettings column and comparing it with
        /// the registry value when the registry key exists.
        /// </summary>
        public string GetVersionNumber()
        {

            // Opens a key under HKEY_LOCAL_MACHINE for reading; a missing key gives null and skips
            // the registry branch.
            RegistryKey EdgeOpen = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SYVELOR Fuel Management Systems\\PhoenixSQL");
            string sEdgeVer = string.Empty;
            string aEdgeVer = string.Empty;
            SqlConnection conn;
            conn = new SqlConnection(_ConnString);
            conn.Open();
         
            // Reads the ServiceEngineIPAddress column into the version field; a plain SqlCommand
            // is used here instead of SqlHelper.
            SqlCommand cmd = new SqlCommand("Select ServiceEngineIPAddress FROM SystemSettings", conn);
            SqlDataReader dr = cmd.ExecuteReader();
            // Each row overwrites the field, so with several rows the last one wins, and with none
            // it keeps its earlier value.
            while (dr.Read())
            {
                versionno = dr[0].ToString();
            }
            conn.Close();
            dr.Close();
            // A value from the registry is compared with the database value, and each branch that
            // changes sEdgeVer copies versionno into it.
            if (EdgeOpen != null)
            {
                // When Patch Version is "1.2" and the database has "1.3", the result becomes
                // "1.3"; when the registry value is empty, a non-empty database value is used.
                sEdgeVer = EdgeOpen.GetValue("Patch Version").ToString();
                if (sEdgeVer != "")
                {
                    if (sEdgeVer != versionno)
                    {
                        sEdgeVer = versionno;
                    }
                }
                else
                {
                    if (versionno != "")
                    {
                        sEdgeVer = versionno;
                    }
                }
                aEdgeVer = EdgeOpen.GetValue("Version").ToString();
            }
    
            // A non-empty sEdgeVer is returned; otherwise the database value, which can itself be
            // empty.
            if (!sEdgeVer.Equals(string.Empty))
            {
                return sEdgeVer;
            }
            return versionno;
         }
     
        #region MailIdfunction
        /// <summary>
        /// Static, so it works without an instance, but it reads the static connection string,
        /// which is empty until some Admin has been constructed.
        /// </summary>
        public  static string RetrieveMailAdressInfo()//  New function added on 22-4-2016 for retrieving mail adress info
        {
            SqlParameter[] sqlParam = new SqlParameter[1];
            sqlParam[0] = new SqlParameter("@iResult", SqlDbType.Int);
            sqlParam[0].Direction = ParameterDirection.Output;
            SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_RetrieveMailAdressInfo", sqlParam);
            // The output value is turned into text with ToString, so the int reply comes back as a
            // string such as "0".
            return sqlParam[0].Value.ToString();
        }
        #endregion

        #region LiecenseEngine
        public DataSet LoadCustomerInformation()
        {
            try
            {
                // Returns the stored customer details used by the licence screens.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_LoadCustomerInformation");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Parses a licence code string of the form Key:Value pairs joined by semicolons, sets the
        /// static edition, group and site fields, encrypts the chosen values, and saves them with
        /// the id and company.
        /// </summary>
        public int SaveInfo_SQL(string sCodes, Guid id, string company)
        {
            try
            {
                SYVELOREncryptDecrypt.EncryptDecrypt objE = new SYVELOREncryptDecrypt.EncryptDecrypt();
                string sethan, ssites, setgroup;
                sethan = string.Empty; ssites = string.Empty; setgroup = string.Empty;
                // For example "ProductEdition:1;Features:1,0;NumberOfSites:25" yields three
                // segments handled in turn; unknown keys fall through the switch untouched.
                string[] sArrayResult = sCodes.Split(';');
                for (int i = 0; i < sArrayResult.Length; i++)
                {
                    sArrayResult[i] = sCodes.Split(';')[i];
                    // Only the text before the first colon selects the case; a recognised key with
                    // no colon makes the [1] index below throw IndexOutOfRangeException.
                    switch (sArrayResult[i].Split(':')[0])
                    {
                        case "ProductEdition":
                            // Any edition value other than "1" selects the second edition code, so
                            // "0", "2" and "" all take the else branch.
                            if (sArrayResult[i].Split(':')[1] == "1")
                            {
                                sedition = "Phoenix Premier";
                                sethan = objE.Encrypt("PE");
                            }
                            else
                            {
                                sedition = "Phoenix Third Party";
                                sethan = objE.Encrypt("PT");
                            }
                            break;
                        case "Features":
                            // Only the first comma-separated feature counts: for "1,0" the group
                            // flag is set and "1" is encrypted.
                            if (sArrayResult[i].Split(':')[1].Split(',')[0].ToString() == "1")
                            {
                                sgroup = "Group";
                            }

                            // The encrypted feature value is stored whether it is "1" or not; only
                            // the static group label depends on it.
                            setgroup = objE.Encrypt(sArrayResult[i].Split(':')[1].Split(',')[0].ToString());
                            break;
                        case "NumberOfSites":
                            // The site count stays as text in the static field and is stored
                            // encrypted; it is not checked as a number.
                            snoofsites = sArrayResult[i].Split(':')[1].ToString();
                            ssites = objE.Encrypt(sArrayResult[i].Split(':')[1].ToString());
                            break;

                    }
                }

                // A key missing from the code string leaves its value as an empty string, which is
                // still sent as a parameter.
                SqlParameter[] sqlParam = new SqlParameter[6];
                sqlParam[0] = new SqlParameter("@vLVersion", SqlDbType.VarChar);
                sqlParam[0].Value = sethan;
                sqlParam[1] = new SqlParameter("@vGroup", SqlDbType.VarChar);
                sqlParam[1].Value = setgroup;
                sqlParam[2] = new SqlParameter("@vSites", SqlDbType.VarChar);
                sqlParam[2].Value = ssites;
                sqlParam[3] = new SqlParameter("@vLType", SqlDbType.VarChar);
                // The licence type is always stored as the encrypted form of "Activated" for this
                // path.
                sqlParam[3].Value = objE.Encrypt("Activated");
                sqlParam[4] = new SqlParameter("@PSQL_CUD", SqlDbType.UniqueIdentifier);
                sqlParam[4].Value = id;
                sqlParam[5] = new SqlParameter("@Company", SqlDbType.VarChar);
                sqlParam[5].Value = company;
                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveInformation", sqlParam);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region PhoenixSqlLite
        /// <summary>
        /// Parses the same code string format as SaveInfo_SQL and also stores the serial number,
        /// support flags and dates, sending everything to the lite procedure.
        /// </summary>
        public int SaveInfo(string sCodes, Guid id, string company, string SerialNo, int IsTechSupport, int IsSupportMaintenance, string TS_StartDate, string TS_Enddate, string SM_StartDate, string SM_EndDate, string ActivatedDate)
        {
            try
            {
                SYVELOREncryptDecrypt.EncryptDecrypt objE = new SYVELOREncryptDecrypt.EncryptDecrypt();
                string sethan, ssites, setgroup;
                sethan = string.Empty; ssites = string.Empty; setgroup = string.Empty;
                string[] sArrayResult = sCodes.Split(';');
                for (int i = 0; i < sArrayResult.Length; i++)
                {
                    sArrayResult[i] = sCodes.Split(';')[i];
                    switch (sArrayResult[i].Split(':')[0])
                    {
                        case "ProductEdition":
                            if (sArrayResult[i].Split(':')[1] == "1")
                            {
                                sedition = "Phoenix Premier";
                                sethan = objE.Encrypt("PE");
                            }
                            else
                            {
                                sedition = "Phoenix Third Party";
                                sethan = objE.Encrypt("PT");
                            }
                            break;
                        case "Features":
                            if (sArrayResult[i].Split(':')[1].Split(',')[0].ToString() == "1")
                            {
                                sgroup = "Group";
                            }

                            setgroup = objE.Encrypt(sArrayResult[i].Split(':')[1].Split(',')[0].ToString());
                            break;
                        case "NumberOfSites":
                            snoofsites = sArrayResult[i].Split(':')[1].ToString();
                            ssites = objE.Encrypt(sArrayResult[i].Split(':')[1].ToString());
                            break;

                    }
                }

                // Slots 0 to 13 are filled, and slot 14 is left null.
                SqlParameter[] sqlParam = new SqlParameter[15];
                sqlParam[0] = new SqlParameter("@vLVersion", SqlDbType.VarChar);
                sqlParam[0].Value = sethan;
                sqlParam[1] = new SqlParameter("@vGroup", SqlDbType.VarChar);
                sqlParam[1].Value = setgroup;
                sqlParam[2] = new SqlParameter("@vSites", SqlDbType.VarChar);
                sqlParam[2].Value = ssites;
                sqlParam[3] = new SqlParameter("@vLType", SqlDbType.VarChar);
                sqlParam[3].Value = objE.Encrypt("Activated");
                sqlParam[4] = new SqlParameter("@PSQL_CUD", SqlDbType.UniqueIdentifier);
                sqlParam[4].Value = id;
                sqlParam[5] = new SqlParameter("@Company", SqlDbType.VarChar);
                sqlParam[5].Value = company;
                sqlParam[6] = new SqlParameter("@vSerialNo", SqlDbType.VarChar);
                sqlParam[6].Value = SerialNo;
                sqlParam[7] = new SqlParameter("@vIsTechSupport", SqlDbType.Int);
                sqlParam[7].Value = IsTechSupport;
                sqlParam[8] = new SqlParameter("@vIsSupportMaintenance", SqlDbType.Int);
                sqlParam[8].Value = IsSupportMaintenance;
                sqlParam[9] = new SqlParameter("@vTS_StartDate", SqlDbType.DateTime);
                // Each support date is optional: an empty or null string sends NULL, while any
                // other text must parse as a date in the current culture.
                if (!string.IsNullOrEmpty(TS_StartDate))
                {
                    sqlParam[9].Value = Convert.ToDateTime(TS_StartDate);
                }
                else
                {
                    sqlParam[9].Value = DBNull.Value;
                }
                sqlParam[10] = new SqlParameter("@vTS_Enddate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(TS_Enddate))
                {
                    sqlParam[10].Value = Convert.ToDateTime(TS_Enddate);
                }
                else
                {
                    sqlParam[10].Value = DBNull.Value;
                }
                sqlParam[11] = new SqlParameter("@vSM_StartDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(SM_StartDate))
                {
                    sqlParam[11].Value = Convert.ToDateTime(SM_StartDate);
                }
                else
                {
                    sqlParam[11].Value = DBNull.Value;
                }
                sqlParam[12] = new SqlParameter("@vSM_Enddate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(SM_EndDate))
                {
                    sqlParam[12].Value = Convert.ToDateTime(SM_EndDate);
                }
                else
                {
                    sqlParam[12].Value = DBNull.Value;
                }
                sqlParam[13] = new SqlParameter("@vActivationDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(ActivatedDate))
                {
                    sqlParam[13].Value = Convert.ToDateTime(ActivatedDate);
                }
                else
                {
                    sqlParam[13].Value = DBNull.Value;
                }
                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_PLite_SaveInformation", sqlParam);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region LicenseInformation
        /// <summary>
        /// Runs a procedure with no parameters that disables scheduled events; nothing is returned
        /// and any failure propagates.
        /// </summary>
        public void DisableScheduledEvent()
        {
            SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_DisableScheduledEvents");
        }

        /// <summary>
        /// This parameterless overload runs a separate licence procedure, not the stp_DeleteGroup
        /// used by DeleteGroup(string, string).
        /// </summary>
        public void DeleteGroup()
        {
            SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_DeleteGroupForLicense");
        }

        /// <summary>
        /// Encrypts the given status and writes it to the PSQL_LT column of SystemSettings.
        /// </summary>
        public void UpdateSystemSettings(string Status)
        {
            SYVELOREncryptDecrypt.EncryptDecrypt objE = new SYVELOREncryptDecrypt.EncryptDecrypt();
            Status = objE.Encrypt(Status);
            SqlParameter[] sqlParam = new SqlParameter[1];
            // The null-coalescing guard sends an empty string if Encrypt returns null, so the
            // parameter always has a value.
            sqlParam[0] = new SqlParameter("@vStatus", Status ?? string.Empty);
            // The UPDATE has no WHERE clause, so every row of SystemSettings gets the same value.
            SqlHelper.ExecuteNonQuery(_ConnString, CommandType.Text, "Update SystemSettings Set PSQL_LT=@vStatus ", sqlParam);
        }

        /// <summary>
        /// Encrypts the serial number and writes it to PSQL_PLS in every SystemSettings row, with
        /// the same empty-string guard as UpdateSystemSettings.
        /// </summary>
        public void UpdateSerialNo(string SerialNo)
        {
            SYVELOREncryptDecrypt.EncryptDecrypt objE = new SYVELOREncryptDecrypt.EncryptDecrypt();
            SerialNo = objE.Encrypt(SerialNo);
            SqlParameter[] sqlParam = new SqlParameter[1];
            sqlParam[0] = new SqlParameter("@vSerialNo", SerialNo ?? string.Empty);
            SqlHelper.ExecuteNonQuery(_ConnString, CommandType.Text, "Update SystemSettings Set PSQL_PLS=@vSerialNo ", sqlParam);
        }

        #endregion

        /// <summary>
        /// Stores the backup switch as a bit and the time as VarChar(50) text.
        /// </summary>
        public void SaveDatabaseBackupSettings(bool DBBackup, string DBBackUpTime)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[2];
                sqlParam[0] = new SqlParameter("@vDBBackup", SqlDbType.Bit);
                sqlParam[0].Value = DBBackup;
                sqlParam[1] = new SqlParameter("@vDBBackupTime", SqlDbType.VarChar, 50);
                sqlParam[1].Value = DBBackUpTime;
                // ExecuteScalar is used, but its result is ignored; only an exception signals
                // failure.
                SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_InsertDBBackup", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetTRecReport1(string startSiteId, string endSiteId, DateTime startDate, DateTime endDate, string GroupId)
        {
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[5];
                sqlParam[0] = new SqlParameter("@CardNumber1", startSiteId);
                sqlParam[1] = new SqlParameter("@CardNumber2", endSiteId);
                sqlParam[2] = new SqlParameter("@DateTime1", startDate);
                sqlParam[3] = new SqlParameter("@DateTime2", endDate);
                sqlParam[4] = new SqlParameter("@GroupId", GroupId);

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_rpt_ActDetRptByVehicleCRD", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetLicenseTye()
        {
            try
            {
                // Returns the licence type rows.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "STP_GETLICENSETYPE");
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetDatabaseBackUpSettings()
        {
            try
            {
                // Returns the stored backup switch and time written by SaveDatabaseBackupSettings.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetDatabaseBackupDetails");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Parses the licence code string the same way as SaveInfo, but saves only the first seven
        /// values; the support flags and dates it accepts are not sent.
        /// </summary>
        public int SaveOfflineInfo(string sCodes, Guid id, string company,string SerialNo,int IsTechSupport,int IsSupportMaintenance,string TS_StartDate,string TS_Enddate,string SM_StartDate,string SM_EndDate,string ActivatedDate)
        {
            try
            {
                SYVELOREncryptDecrypt.EncryptDecrypt objE = new SYVELOREncryptDecrypt.EncryptDecrypt();
                string sethan, ssites, setgroup;
                sethan = string.Empty; ssites = string.Empty; setgroup = string.Empty;
                string[] sArrayResult = sCodes.Split(';');
                for (int i = 0; i < sArrayResult.Length; i++)
                {
                    sArrayResult[i] = sCodes.Split(';')[i];
                    switch (sArrayResult[i].Split(':')[0])
                    {
                        case "ProductEdition":
                            if (sArrayResult[i].Split(':')[1] == "1")
                            {
                                sedition = "Phoenix Premier";
                                sethan = objE.Encrypt("PE");
                            }
                            else
                            {
                                sedition = "Phoenix Third Party";
                                sethan = objE.Encrypt("PT");
                            }
                            break;
                        case "Features":
                            if (sArrayResult[i].Split(':')[1].Split(',')[0].ToString() == "1")
                            {
                                sgroup = "Group";
                            }

                            setgroup = objE.Encrypt(sArrayResult[i].Split(':')[1].Split(',')[0].ToString());
                            break;
                        case "NumberOfSites":
                            snoofsites = sArrayResult[i].Split(':')[1].ToString();
                            ssites = objE.Encrypt(sArrayResult[i].Split(':')[1].ToString());
                            break;

                    }
                }

                // Seven slots, all filled: the encrypted edition, group, sites and licence type,
                // plus the id, company and serial number.
                SqlParameter[] sqlParam = new SqlParameter[7];
                sqlParam[0] = new SqlParameter("@vLVersion", SqlDbType.VarChar);
                sqlParam[0].Value = sethan;
                sqlParam[1] = new SqlParameter("@vGroup", SqlDbType.VarChar);
                sqlParam[1].Value = setgroup;
                sqlParam[2] = new SqlParameter("@vSites", SqlDbType.VarChar);
                sqlParam[2].Value = ssites;
                sqlParam[3] = new SqlParameter("@vLType", SqlDbType.VarChar);
                sqlParam[3].Value = objE.Encrypt("Activated");
                sqlParam[4] = new SqlParameter("@PSQL_CUD", SqlDbType.UniqueIdentifier);
                sqlParam[4].Value = id;
                sqlParam[5] = new SqlParameter("@Company", SqlDbType.VarChar);
                sqlParam[5].Value = company;               
                sqlParam[6] = new SqlParameter("@vSerialNo", SqlDbType.VarChar);
                sqlParam[6].Value = SerialNo;              
               
                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveOfflineInformation", sqlParam);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Clears pending price zone changes for the given id and returns the procedure's RETURN
        /// value as text.
        /// </summary>
        public string ClearPriceZoneChanges(string ID)//Added to clear the price zone pending changes after save
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] sqlParam = new SqlParameter[2];
                // The id is declared VarChar(30), so a longer id is cut to 30 characters.
                sqlParam[0] = new SqlParameter("@ID", SqlDbType.VarChar,30);
                sqlParam[0].Value = ID;
                sqlParam[1] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                // Read after the call, a missing return gives "" through Convert.ToString.
                sqlParam[1].Direction = ParameterDirection.ReturnValue;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "STP_CLEARPRICEZONEPENDINGCHANGES", sqlParam);
                return Convert.ToString(sqlParam[1].Value);
            }
            catch
            {
                throw;
            }
        }
    }
}
