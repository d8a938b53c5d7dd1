/*
 * Wraps stored-procedure calls for account maintenance. Each public method packs its arguments
 * into SqlParameter objects and hands them to SqlHelper with the shared connection string. It then
 * returns the DataSet, scalar, return value or output parameter the procedure produces. All
 * methods read the static _ConnString, which only the parameterless constructor fills by
 * decrypting the ConnectionString app setting, so a default-constructed instance must already
 * exist before any call, including the string constructor's settings query. Some methods first
 * call GetSystemName and branch on the SYSTEM_TYPE column of its first row to pick between two
 * procedure variants, and every catch block rethrows to the caller.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;

using PhoenixNextGen.PhoenixDAL;
using PhoenixNextGen.CommonServices;

namespace PhoenixNextGen.PhoenixCore
{
    /// <summary>
    /// This class will be used for accounts screen
    /// </summary>
    public class Accounts
    {
        /// <summary>
        /// Shared by every instance and every method of the class. It starts empty and is
        /// overwritten each time the parameterless constructor runs, so instances built with the
        /// string constructor depend on an earlier default construction.
        /// </summary>
        public static string _ConnString = string.Empty;
        /// <summary>
        /// Set only by the string constructor; an instance made with the parameterless constructor
        /// leaves it false.
        /// </summary>
        private bool IsFSCUsesAccount;
        /// <summary>
        /// To get whether FSC Uses Account screen or not
        /// </summary>
        public bool IsFSCUsesAccountCard
        {
            get { return this.IsFSCUsesAccount; }
        }
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Accounts()
        {
            // Decrypts the configured value before storing it. If the ConnectionString key is
            // absent, the indexer returns null and ToString throws NullReferenceException, so
            // construction fails instead of storing anything.
            _ConnString = CommonBL.Decrypt(ConfigurationManager.AppSettings["ConnectionString"].ToString());
        }
        /// <summary>
        /// Asks stp_CheckSystemSettings about the named page and keeps the answer in
        /// IsFSCUsesAccount. It never sets _ConnString, so it queries whatever connection string
        /// the last parameterless construction stored.
        /// </summary>
        public Accounts(string sAccountInformation)
        {
            SqlParameter[] spa = new SqlParameter[1];
            spa[0] = new SqlParameter("@vPageName", sAccountInformation);

            // ExecuteScalar keeps only the first column of the first row the procedure returns.
            Object oTemp = SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_CheckSystemSettings", spa);
            // Convert.ToBoolean gives true for any non-zero numeric scalar and false for 0 or a
            // null result. A DBNull scalar raises InvalidCastException.
            IsFSCUsesAccount = Convert.ToBoolean(oTemp);
        }

        /// <summary>
        /// Empty finalizer; the class holds no state beyond the connection string and the flag.
        /// </summary>
        ~Accounts()
        {
        }

        /// <summary>
        /// This method will be used to insert the Account Information 
        /// </summary>
        public string InsertAcctInformation(string[] arrInputParms)
        {
            try
            {
                // Builds 53 procedure parameters from a 52-entry input array. Entries 0 to 47 map
                // to the parameter of the same index, slot 48 is reserved for the return value,
                // and entries 48 to 51 shift up by one into slots 49 to 52. Inserting a parameter
                // therefore means renumbering the slots and input indices that follow it.
                SqlParameter[] param = new SqlParameter[53];
                param[0] = new SqlParameter("@nvAcctNum", SqlDbType.NVarChar);
                // Entries with no empty check are sent as given, so an empty string reaches the
                // procedure as an empty value, not NULL. A null entry makes ToString throw
                // NullReferenceException.
                param[0].Value = arrInputParms[0].ToString();

                param[1] = new SqlParameter("@nvName", SqlDbType.NVarChar);
                param[1].Value = arrInputParms[1].ToString();

                param[2] = new SqlParameter("@nvContName", SqlDbType.NVarChar);
                // Optional text fields turn an empty entry into DBNull, so the column gets NULL
                // rather than an empty string.
                if (arrInputParms[2].ToString() == "")
                {
                    param[2].Value = DBNull.Value;
                }
                else
                {
                    param[2].Value = arrInputParms[2].ToString();
                }

                param[3] = new SqlParameter("@nvPhone", SqlDbType.NVarChar);
                param[3].Value = arrInputParms[3].ToString();

                param[4] = new SqlParameter("@smIntNumberOfCards", SqlDbType.SmallInt);
                // An empty card count becomes NULL. Otherwise Convert.ToInt16 parses it, so "12"
                // becomes 12, while non-numeric text or anything outside -32768 to 32767 throws
                // before the procedure runs.
                if (arrInputParms[4].ToString() != "")
                {
                    param[4].Value = Convert.ToInt16(arrInputParms[4].ToString());
                }
                else
                {
                    param[4].Value = DBNull.Value;
                }

                param[5] = new SqlParameter("@nvLastDate", SqlDbType.DateTime);
                // The last date has no empty check. An empty or unparsable entry makes
                // Convert.ToDateTime throw FormatException, so entry 5 must always hold a date
                // string that parses under the current culture.
                param[5].Value = Convert.ToDateTime(arrInputParms[5].ToString());

                param[6] = new SqlParameter("@nvSys2Acct", SqlDbType.NVarChar);
                if (arrInputParms[6].ToString() != "")
                {
                    param[6].Value = arrInputParms[6].ToString();
                }
                else
                {
                    param[6].Value = DBNull.Value;
                }

                param[7] = new SqlParameter("@nvShortName", SqlDbType.NVarChar);
                param[7].Value = arrInputParms[7].ToString();

                param[8] = new SqlParameter("@nvAddress1", SqlDbType.NVarChar);
                param[8].Value = arrInputParms[8].ToString();

                param[9] = new SqlParameter("@nvAddress2", SqlDbType.NVarChar);
                param[9].Value = arrInputParms[9].ToString();

                param[10] = new SqlParameter("@nvCity", SqlDbType.NVarChar);
                param[10].Value = arrInputParms[10].ToString();

                param[11] = new SqlParameter("@nvState", SqlDbType.NVarChar);
                param[11].Value = arrInputParms[11].ToString();

                param[12] = new SqlParameter("@nvZipCode", SqlDbType.NVarChar);
                param[12].Value = arrInputParms[12].ToString();

                param[13] = new SqlParameter("@nvFax", SqlDbType.NVarChar);
                param[13].Value = arrInputParms[13].ToString();

                param[14] = new SqlParameter("@smDtOpenDate", SqlDbType.DateTime);
                // The open date is optional: empty becomes NULL, and any other text must parse as
                // a date.
                if (arrInputParms[14].ToString() != "")
                {
                    param[14].Value = Convert.ToDateTime(arrInputParms[14].ToString());
                }
                else
                {
                    param[14].Value = DBNull.Value;
                }

                param[15] = new SqlParameter("@btUser1", SqlDbType.NVarChar);
                param[15].Value = arrInputParms[15].ToString();

                param[16] = new SqlParameter("@btUser2", SqlDbType.NVarChar);
                param[16].Value = arrInputParms[16].ToString();

                param[17] = new SqlParameter("@btUser3", SqlDbType.NVarChar);
                param[17].Value = arrInputParms[17].ToString();

                param[18] = new SqlParameter("@btUser4", SqlDbType.NVarChar);
                param[18].Value = arrInputParms[18].ToString();

                param[19] = new SqlParameter("@ntMemo", SqlDbType.NText);
                param[19].Value = arrInputParms[19].ToString();

                param[20] = new SqlParameter("@nvEMail", SqlDbType.NVarChar);
                param[20].Value = arrInputParms[20].ToString();

                param[21] = new SqlParameter("@btDeleted", SqlDbType.Bit);
                if (arrInputParms[21].ToString() != "")
                {
                    // Convert.ToBoolean on a string accepts only "True" or "False" in any letter
                    // case. Text such as "1" or "yes" throws FormatException, so callers must pass
                    // boolean text.
                    param[21].Value = Convert.ToBoolean(arrInputParms[21]);
                }
                else
                {
                    param[21].Value = DBNull.Value;
                }

                param[22] = new SqlParameter("@nvAlphaSort", SqlDbType.NVarChar);
                param[22].Value = arrInputParms[22].ToString();

                param[23] = new SqlParameter("@tintDelType", SqlDbType.TinyInt);
                // Tiny-int parameters receive the raw string and are coerced to a number when the
                // command executes, so a non-numeric entry fails during execution rather than
                // here.
                param[23].Value = arrInputParms[23].ToString();

                param[24] = new SqlParameter("@nvPRCLV", SqlDbType.NVarChar);
                param[24].Value = arrInputParms[24].ToString();

                param[25] = new SqlParameter("@tintNoSys2Status", SqlDbType.TinyInt);
                param[25].Value = arrInputParms[25].ToString();

                param[26] = new SqlParameter("@UserName", SqlDbType.NVarChar);
                param[26].Value = arrInputParms[26].ToString();

                param[27] = new SqlParameter("@StatCode", SqlDbType.VarChar, 40);
                // From here on, entries are assigned without ToString, so a null entry does not
                // throw at this point.
                param[27].Value = arrInputParms[27];

                param[28] = new SqlParameter("@ProdRestrictCode", SqlDbType.VarChar, 40);
                param[28].Value = arrInputParms[28];

                param[29] = new SqlParameter("@QtyRest", SqlDbType.VarChar, 40);
                param[29].Value = arrInputParms[29];

                param[30] = new SqlParameter("@DailyAlloc", SqlDbType.VarChar, 40);
                param[30].Value = arrInputParms[30];

                param[31] = new SqlParameter("@MonthAlloc", SqlDbType.VarChar, 40);
                param[31].Value = arrInputParms[31];

                param[32] = new SqlParameter("@ExpDate", SqlDbType.DateTime, 40);
                // The expiry date is optional: empty becomes NULL, and any other text must parse
                // as a date.
                if (arrInputParms[32].ToString() != "")
                {
                    param[32].Value = Convert.ToDateTime(arrInputParms[32]);
                }
                else
                {
                    param[32].Value = DBNull.Value;
                }

                param[33] = new SqlParameter("@Update", SqlDbType.Bit, 40);
                // The update flag has no empty check. A null entry gives false and an empty entry
                // throws FormatException, so entry 33 should always be "True" or "False".
                param[33].Value = Convert.ToBoolean(arrInputParms[33]);

                param[34] = new SqlParameter("@PromptSeq", SqlDbType.VarChar);
                param[34].Value = arrInputParms[34];

                param[35] = new SqlParameter("@Verify1LetterCode", SqlDbType.VarChar);
                param[35].Value = arrInputParms[35];

                param[36] = new SqlParameter("@Verify1Data", SqlDbType.VarChar);
                param[36].Value = arrInputParms[36];

                param[37] = new SqlParameter("@Verify2LetterCode", SqlDbType.VarChar);
                param[37].Value = arrInputParms[37];

                param[38] = new SqlParameter("@Verify2Data", SqlDbType.VarChar);
                param[38].Value = arrInputParms[38];

                param[39] = new SqlParameter("@Verify3LetterCode", SqlDbType.VarChar);
                param[39].Value = arrInputParms[39];

                param[40] = new SqlParameter("@Verify3Data", SqlDbType.VarChar);
                param[40].Value = arrInputParms[40];

                param[41] = new SqlParameter("@V1InvalidateBadData", SqlDbType.VarChar);
                // The three verification invalidate flags and the Modified and New flags share one
                // rule: empty becomes NULL, otherwise the text is parsed to a boolean before being
                // sent.
                if (arrInputParms[41].ToString() != "")
                {
                    param[41].Value = Convert.ToBoolean(arrInputParms[41]);
                }
                else
                {
                    param[41].Value = DBNull.Value;
                }

                param[42] = new SqlParameter("@V2InvalidateBadData", SqlDbType.VarChar);
                if (arrInputParms[42].ToString() != "")
                {
                    param[42].Value = Convert.ToBoolean(arrInputParms[42]);
                }
                else
                {
                    param[42].Value = DBNull.Value;
                }

                param[43] = new SqlParameter("@V3InvalidateBadData", SqlDbType.VarChar);
                if (arrInputParms[43].ToString() != "")
                {
                    param[43].Value = Convert.ToBoolean(arrInputParms[43]);
                }
                else
                {
                    param[43].Value = DBNull.Value;
                }

                param[44] = new SqlParameter("@Modified", SqlDbType.VarChar);
                if (arrInputParms[44].ToString() != "")
                {
                    param[44].Value = Convert.ToBoolean(arrInputParms[44]);
                }
                else
                {
                    param[44].Value = DBNull.Value;
                }

                param[45] = new SqlParameter("@New", SqlDbType.VarChar);
                if (arrInputParms[45].ToString() != "")
                {
                    param[45].Value = Convert.ToBoolean(arrInputParms[45]);
                }
                else
                {
                    param[45].Value = DBNull.Value;
                }

                // IsNew and the mobile number use the name-and-value constructor, so the database
                // type is inferred from the value; a string entry is sent as NVarChar.
                param[46] = new SqlParameter("@IsNew", arrInputParms[46]);

                param[47] = new SqlParameter("@vMobile", arrInputParms[47]);

                // Slot 48 carries the procedure's integer RETURN value back after execution. It
                // consumes no input entry, which is why the remaining inputs sit one slot higher.
                param[48] = new SqlParameter("@ReturValue", SqlDbType.BigInt);
                param[48].Direction = ParameterDirection.ReturnValue;

                param[49] = new SqlParameter("@inChgTimeStamp", SqlDbType.BigInt);
                // Input entry 48 lands in parameter 49: the change timestamp, given as text to a
                // BigInt parameter and coerced at execution.
                param[49].Value = arrInputParms[48];

                param[50] = new SqlParameter("@vOPMode", SqlDbType.VarChar);
                param[50].Value = arrInputParms[49];

                param[51] = new SqlParameter("@vchkExp", SqlDbType.Bit, 40);
                // Like @Update, this flag is parsed without an empty check, so entry 50 must be
                // boolean text.
                param[51].Value = Convert.ToBoolean(arrInputParms[50]);

                param[52] = new SqlParameter("@vGroupID", SqlDbType.VarChar, 40);
                param[52].Value = arrInputParms[51];

                // Runs as a non-query; no rows are read back, only the return value in slot 48.
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_InsertActInformation", param);
                // Convert.ToString turns the returned integer into text, so a return of 0 becomes
                // "0". A null or DBNull value yields an empty string.
                return Convert.ToString(param[48].Value);
            }
            catch (Exception exp)
            {
                // Rethrows the caught exception to the caller; nothing is logged here.
                throw exp;
            }
        }


        /// <summary>
        /// This method will be used to get the account information 
        /// </summary>
        public DataSet GetAccountInformation(string accNo)
        {
            try
            {
                // The parameter has VarChar size 40, so an account number longer than 40
                // characters is truncated to its first 40 when sent.
                SqlParameter param = new SqlParameter("@vAccountNum", SqlDbType.VarChar, 40);
                param.Value = accNo;
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetAccountInformation", param);
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetAccountNumber(string sAccountNum)
        {
            try
            {
                // The name-and-value constructor infers NVarChar from the string, with no fixed
                // size.
                SqlParameter param = new SqlParameter("@vAccountNum", sAccountNum);
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetAccountNumber", param);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This method is to get the account number of any site.This will be used to populate the custom combo box which is in the 
        /// reciprocity add/edit screen.
        /// </summary>
        /// <param name="siteID"></param>
        /// <returns></returns>
        public DataSet GetAccountForSite(string siteID)
        {
            try
            {
                // Returns the rows the procedure yields for the site unchanged; no filtering
                // happens here.
                SqlParameter param = new SqlParameter("@vSiteID", siteID);
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetAccountNumberForSite", param);
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetCardNumber(string accNum)
        {
            try
            {
                // Size 100 here, wider than the 40 used for account numbers in most other methods.
                SqlParameter param = new SqlParameter("@vAccNum", SqlDbType.VarChar, 100);
                param.Value = accNum;
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetCardNumber", param);
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetAccountInformationForEdit(string accNo)
        {
            try
            {
                // Only 20 characters are sent, half what GetAccountInformation allows. A
                // 25-character account number is cut to its first 20 here.
                SqlParameter param = new SqlParameter("@vAccountNum", SqlDbType.VarChar, 20);
                param.Value = accNo;
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetAccountInformationForEdit", param);
            }
            catch
            {
                throw;
            }
        }

        public DataSet InsertUserString(string[] arInputParms)
        {
            try
            {
                // Thirteen parameters, each mapped from the input entry of the same index with no
                // empty check or conversion. An array shorter than 13 throws
                // IndexOutOfRangeException before anything runs.
                SqlParameter[] param = new SqlParameter[13];
                param[0] = new SqlParameter("@AcctUser1", SqlDbType.NVarChar);
                param[0].Value = arInputParms[0];

                param[1] = new SqlParameter("@AcctUser2", SqlDbType.NVarChar);
                param[1].Value = arInputParms[1];

                param[2] = new SqlParameter("@AcctUser3", SqlDbType.NVarChar);
                param[2].Value = arInputParms[2];

                param[3] = new SqlParameter("@AcctUser4", SqlDbType.NVarChar);
                param[3].Value = arInputParms[3];

                param[4] = new SqlParameter("@CrdUser1", SqlDbType.NVarChar);
                param[4].Value = arInputParms[4];

                param[5] = new SqlParameter("@CrdUser2", SqlDbType.NVarChar);
                param[5].Value = arInputParms[5];

                param[6] = new SqlParameter("@Crd1Title", SqlDbType.NVarChar);
                param[6].Value = arInputParms[6];

                param[7] = new SqlParameter("@Crd2Title", SqlDbType.NVarChar);
                param[7].Value = arInputParms[7];

                param[8] = new SqlParameter("@MiscKBTitle", SqlDbType.NVarChar);
                param[8].Value = arInputParms[8];

                param[9] = new SqlParameter("@CompanyName", SqlDbType.NVarChar);
                param[9].Value = arInputParms[9];

                param[10] = new SqlParameter("@TranCrd1Short", SqlDbType.NVarChar);
                param[10].Value = arInputParms[10];

                param[11] = new SqlParameter("@TranCrd2Short", SqlDbType.NVarChar);
                param[11].Value = arInputParms[11];

                param[12] = new SqlParameter("@UserName", SqlDbType.NVarChar);
                param[12].Value = arInputParms[12];

                // Uses the SqlHelper overload that takes the procedure name without a CommandType
                // argument, as several methods below do.
                return SqlHelper.ExecuteDataset(_ConnString, "stp_InsertUserStrings", param);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public DataSet UpdateSystemSettings(int Gallons, int Miles, int GeneratePin, int FSC, int K800, int AutoFlag, int AutoUpdate, int AutoImport, int Log, string noOfPollFiles, int SingleDigit, int SameSeq, int SeqValue, int MPG)
        {
            try
            {
                SqlParameter[] param = null;
                param = new SqlParameter[14];

                // Slots follow the argument order one for one, from Gallons in slot 0 to MPG in
                // slot 13.
                param[0] = new SqlParameter("@UOM", SqlDbType.Bit);
                param[0].Value = Gallons;

                param[1] = new SqlParameter("@Distance", SqlDbType.Bit);
                param[1].Value = Miles;

                param[2] = new SqlParameter("@AutoPin", SqlDbType.Bit);
                param[2].Value = GeneratePin;

                param[3] = new SqlParameter("@UseAcctsOnSys", SqlDbType.Bit);
                param[3].Value = FSC;

                param[4] = new SqlParameter("@K800CrdUsedInSys2", SqlDbType.Bit);
                param[4].Value = K800;

                param[5] = new SqlParameter("@UpdateAnyModifiedCard", SqlDbType.Bit);
                param[5].Value = AutoFlag;

                param[6] = new SqlParameter("@UpdateCards", SqlDbType.Bit);
                param[6].Value = AutoUpdate;

                param[7] = new SqlParameter("@AutoImportAfterDwnld", SqlDbType.Bit);
                param[7].Value = AutoImport;

                param[8] = new SqlParameter("@LogCom", SqlDbType.Bit);
                param[8].Value = Log;

                param[9] = new SqlParameter("@Days2SaveTrans", SqlDbType.NVarChar);
                param[9].Value = noOfPollFiles;

                param[10] = new SqlParameter("@BadOd_SingleDigit", SqlDbType.Bit);
                param[10].Value = SingleDigit;

                param[11] = new SqlParameter("@BadOd_SameSeq", SqlDbType.Bit);
                param[11].Value = SameSeq;

                param[12] = new SqlParameter("@BadOd_Incremental", SqlDbType.Bit);
                param[12].Value = SeqValue;

                param[13] = new SqlParameter("@BadOd_EstMPG", SqlDbType.Bit);
                param[13].Value = MPG;


                // Returns whatever DataSet the procedure produces, which has no rows if it selects
                // nothing.
                return SqlHelper.ExecuteDataset(_ConnString, "stp_UpdateSystemSettings", param);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Sends 27 values in argument order. Only the three date strings are converted here; every
        /// other string, including null, passes straight through.
        /// </summary>
        public void UpdateAccount(string accNum, string name, string contName, string phone, int cards,
            string lastDate, string sysAcct, string shortName, string address1, string address2, string city,
            string state, string zipCode, string fax, string openDate, string user1, string user2, string user3,
            string user4, string memo, string email, string monthAlloc, string dailyAlloc, string expDate, string StateCode
            , string ProdRest, string QtyRest)
        {
            try
            {
                SqlParameter[] param = null;
                param = new SqlParameter[27];
                param[0] = new SqlParameter("@AcctNum", SqlDbType.NVarChar);
                param[0].Value = accNum;

                param[1] = new SqlParameter("@Name", SqlDbType.NVarChar);
                param[1].Value = name;

                param[2] = new SqlParameter("@ContName", SqlDbType.NVarChar);
                param[2].Value = contName;

                param[3] = new SqlParameter("@Phone", SqlDbType.NVarChar);
                param[3].Value = phone;

                param[4] = new SqlParameter("@NumberOfCards", SqlDbType.SmallInt);
                param[4].Value = cards;

                // A null or empty last date becomes NULL. Any other text must parse as a date
                // under the current culture, or FormatException is thrown before the update runs.
                if (lastDate != null && lastDate != string.Empty)
                {
                    param[5] = new SqlParameter("@LastDate", SqlDbType.DateTime);
                    param[5].Value = Convert.ToDateTime(lastDate);
                }
                else
                {
                    param[5] = new SqlParameter("@LastDate", SqlDbType.DateTime);
                    param[5].Value = DBNull.Value;
                }

                param[6] = new SqlParameter("@Sys2Acct", SqlDbType.NVarChar);
                param[6].Value = sysAcct;

                param[7] = new SqlParameter("@ShortName", SqlDbType.NVarChar);
                param[7].Value = shortName;

                param[8] = new SqlParameter("@Address1", SqlDbType.NVarChar);
                param[8].Value = address1;

                param[9] = new SqlParameter("@Address2", SqlDbType.NVarChar);
                param[9].Value = address2;

                param[10] = new SqlParameter("@City", SqlDbType.NVarChar);
                param[10].Value = city;

                param[11] = new SqlParameter("@State", SqlDbType.NVarChar);
                param[11].Value = state;

                param[12] = new SqlParameter("@ZipCode", SqlDbType.NVarChar);
                param[12].Value = zipCode;

                param[13] = new SqlParameter("@Fax", SqlDbType.NVarChar);
                param[13].Value = fax;

                // Same rule as the last date, with the test written the other way round.
                if (openDate == null || openDate == string.Empty)
                {
                    param[14] = new SqlParameter("@OpenDate", SqlDbType.DateTime);
                    param[14].Value = DBNull.Value;
                }
                else
                {
                    param[14] = new SqlParameter("@OpenDate", SqlDbType.DateTime);
                    param[14].Value = Convert.ToDateTime(openDate);
                }

                param[15] = new SqlParameter("@User1", SqlDbType.NVarChar);
                param[15].Value = user1;

                param[16] = new SqlParameter("@User2", SqlDbType.NVarChar);
                param[16].Value = user2;

                param[17] = new SqlParameter("@User3", SqlDbType.NVarChar);
                param[17].Value = user3;

                param[18] = new SqlParameter("@User4", SqlDbType.NVarChar);
                param[18].Value = user4;

                param[19] = new SqlParameter("@Memo", SqlDbType.NText);
                param[19].Value = memo;

                param[20] = new SqlParameter("@EMail", SqlDbType.NVarChar);
                param[20].Value = email;

                param[21] = new SqlParameter("@MonthAlloc", SqlDbType.NVarChar);
                param[21].Value = monthAlloc;

                param[22] = new SqlParameter("@DailyAlloc", SqlDbType.NVarChar);
                param[22].Value = dailyAlloc;

                // Same null-or-empty rule for the expiry date.
                if (expDate != null && expDate != string.Empty)
                {
                    param[23] = new SqlParameter("@ExpDate", SqlDbType.DateTime);
                    param[23].Value = Convert.ToDateTime(expDate);
                }
                else
                {
                    param[23] = new SqlParameter("@ExpDate", SqlDbType.DateTime);
                    param[23].Value = DBNull.Value;
                }



                // The StateCode argument goes to @StatCode, so the caller's value fills the status
                // code parameter whatever the argument name suggests.
                param[24] = new SqlParameter("@StatCode", SqlDbType.NVarChar);
                param[24].Value = StateCode;

                param[25] = new SqlParameter("@ProdRestrictCode", SqlDbType.NVarChar);
                param[25].Value = ProdRest;

                // QtyRest is sent as @QtyRestrictCode here, while InsertAcctInformation sends its
                // quantity value as @QtyRest.
                param[26] = new SqlParameter("@QtyRestrictCode", SqlDbType.NVarChar);
                param[26].Value = QtyRest;

                SqlHelper.ExecuteNonQuery(_ConnString, "stp_UpdateAccount", param);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Both parameters are VarChar with no size set, so each length comes from the value
        /// passed.
        /// </summary>
        public void RestoreDeletedAccount(string accID, string userName)
        {
            try
            {
                SqlParameter[] param = null;
                param = new SqlParameter[2];
                param[0] = new SqlParameter("@AcctNum", SqlDbType.VarChar);
                param[0].Value = accID;
                param[1] = new SqlParameter("@LoginName", SqlDbType.VarChar);
                param[1].Value = userName;

                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_RestoreDelAcctCards", param);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Marks the account deleted, with the procedure chosen by system type. "PHOENIXSQL" uses
        /// the three-parameter procedure; every other type goes to the lite procedure, which also
        /// receives the IsDeleted text.
        /// </summary>
        public void DeletedAccountWithFirstOption(string accID, string opt, string userName, string IsDeleted)
        {
            try
            {
                DataSet dsSystemType = new DataSet();
                dsSystemType = GetSystemName();

                // GetSystemName must return at least one row, or Rows[0] throws
                // IndexOutOfRangeException. The comparison is exact and case-sensitive.
                if (dsSystemType.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    SqlParameter[] param = null;
                    param = new SqlParameter[3];
                    param[0] = new SqlParameter("@AcctNum", SqlDbType.VarChar);
                    param[0].Value = accID;
                    param[1] = new SqlParameter("@Deleted", SqlDbType.Bit);
                    // @Deleted is always true here, whatever the IsDeleted argument holds.
                    param[1].Value = true;
                    param[2] = new SqlParameter("@UserName", SqlDbType.NVarChar);
                    param[2].Value = userName;

                    SqlHelper.ExecuteNonQuery(_ConnString, "stp_DeleteRestoreAccount", param);
                }
                else
                {
                    SqlParameter[] param = null;
                    param = new SqlParameter[4];
                    param[0] = new SqlParameter("@AcctNum", SqlDbType.VarChar);
                    param[0].Value = accID;
                    param[1] = new SqlParameter("@Deleted", SqlDbType.Bit);
                    param[1].Value = true;
                    param[2] = new SqlParameter("@UserName", SqlDbType.NVarChar);
                    param[2].Value = userName;
                    param[3] = new SqlParameter("@IsDeleted", SqlDbType.NVarChar);
                    param[3].Value = IsDeleted;

                    SqlHelper.ExecuteNonQuery(_ConnString, "stp_PLite_DeleteRestoreAccount", param);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public void SecondOptionForDelete(string acNum, string acID, string cardID, string del, string updated, string LoginName)
        {
            try
            {
                SqlParameter[] param = null;
                param = new SqlParameter[6];

                param[0] = new SqlParameter("@AcctNum", SqlDbType.VarChar);
                param[0].Value = acNum;

                param[1] = new SqlParameter("@AcctNumSelected", SqlDbType.VarChar);
                param[1].Value = acID;

                param[2] = new SqlParameter("@CardNumber", SqlDbType.VarChar);
                param[2].Value = cardID;

                param[3] = new SqlParameter("@Deleted", SqlDbType.Bit);
                param[3].Value = true;

                param[4] = new SqlParameter("@Update", SqlDbType.Bit);
                param[4].Value = true;

                param[5] = new SqlParameter("@LoginName", SqlDbType.VarChar);
                param[5].Value = LoginName;

                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_RestoreSelectedAccttoCard", param);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Returns the product rows as the procedure selects them, with no parameters.
        /// </summary>
        public DataSet RetriveProduct()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, "stp_GetProducts");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Returns the restorable account rows the procedure selects.
        /// </summary>
        public DataSet GetRestoreAccount()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, "stp_GetRestoreAccountData");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Passes the table name as the only value for stp_GetTableDatas through the
        /// name-and-values overload.
        /// </summary>
        public DataSet GetTable(string TableName)
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, "stp_GetTableDatas", TableName);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Makes the same call with the same argument as GetTable, so both return the same DataSet.
        /// </summary>
        public DataSet GetTableNonReturn(string TableName)
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, "stp_GetTableDatas", TableName);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        /// <summary>
        /// Runs the reprice procedure with no parameters and returns its DataSet.
        /// </summary>
        public DataSet GetAccReprice()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AccountReprice");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// The module name is the only value passed to stp_Reports.
        /// </summary>
        public DataSet RptAccount(string ModuleName)
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, "stp_Reports", ModuleName);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// This and the following parameterless readers each return one procedure's DataSet
        /// unchanged; any SQL error is rethrown to the caller.
        /// </summary>
        public DataSet RetriveAccStatusDescription()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AccStatus");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public DataSet RetriveProResDescription()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_ProductionResCode");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public DataSet RetriveQtyResDescription()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_QtyResCode");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public DataSet GetCardStatus()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetCardStatus");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Returns the low odometer rows that stp_GetChipKeyOdoLOW selects.
        /// </summary>
        public DataSet GetChipKeyOdoLOW()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetChipKeyOdoLOW");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Counterpart of GetChipKeyOdoLOW for stp_GetChipKeyOdoHigh.
        /// </summary>
        public DataSet GetChipKeyOdoHigh()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetChipKeyOdoHigh");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Returns every result table the procedure selects in one DataSet.
        /// </summary>
        public DataSet AllReasonabilityDatas()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AllReasonabilityDatas");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public DataSet GetChipKeyDailyLimits()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetChipKeyDailyLimits");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public DataSet GetProRestriction()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetProRestriction");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public DataSet GetQtyRestriction()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetQtyRestriction");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public DataSet GetChipKeyMethod()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetChipKeyMethod");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public DataSet GetReasonability()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetReasonability");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// The account number is the single value for the name-and-values overload. The first
        /// column of the first row is turned into an int by CommonBL.GetInt.
        /// </summary>
        public int DeleteAccount(string pAccNum)
        {
            try
            {
                return CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteAccount", pAccNum));
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Supplies the SYSTEM_TYPE value that DeletedAccountWithFirstOption and GetAccountData
        /// branch on; both read only row 0 of table 0.
        /// </summary>
        public DataSet GetSystemName()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_getSystemType");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Returns one page of accounts and, through totalResults, the total count the procedure
        /// reports. "PHOENIXSQLLITE" sends empty paging values to the lite procedure, while
        /// "PHOENIXSQL" sends a 1-based inclusive record range.
        /// </summary>
        public DataSet GetAccountData(int currentPageIndex, int pageSize, out int totalResults, string sGroupID, string sortDirection, string sortBy, string state)
        {
            try
            {
                SqlParameter[] param = null;
                DataSet AccountDS = new DataSet();

                DataSet dsSystemType = new DataSet();
                dsSystemType = GetSystemName();
                if (dsSystemType.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    param = new SqlParameter[7];
                    param[0] = new SqlParameter("@vGroupId", SqlDbType.VarChar, 40);
                    param[0].Value = sGroupID;

                    param[1] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 40);
                    param[1].Value = sortBy;

                    param[2] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 40);
                    param[2].Value = sortDirection;

                    param[3] = new SqlParameter("@vStatus", SqlDbType.VarChar, 40);
                    param[3].Value = state;

                    // Start and end records are sent as empty strings, so the page index and size
                    // have no effect on this branch's call.
                    param[4] = new SqlParameter("@Start_Record", "");
                    param[5] = new SqlParameter("@End_Record", "");

                    param[6] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    param[6].Direction = ParameterDirection.Output;

                    AccountDS = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_GetAccountData", param);
                }
                else if (dsSystemType.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    // currentPageIndex is zero-based. Page 0 with size 25 gives records 1 to 25,
                    // and page 2 with size 10 gives 21 to 30.
                    int startIndex = currentPageIndex * pageSize + 1;
                    int endIndex = (currentPageIndex * pageSize) + pageSize;

                    param = new SqlParameter[7];
                    param[0] = new SqlParameter("@vGroupId", SqlDbType.VarChar, 40);
                    param[0].Value = sGroupID;

                    param[1] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 40);
                    param[1].Value = sortBy;

                    param[2] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 40);
                    param[2].Value = sortDirection;

                    param[3] = new SqlParameter("@vStatus", SqlDbType.VarChar, 40);
                    param[3].Value = state;

                    // The name-and-value constructor sends the computed ints as Int parameters.
                    param[4] = new SqlParameter("@Start_Record", startIndex);
                    param[5] = new SqlParameter("@End_Record", endIndex);

                    param[6] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    param[6].Direction = ParameterDirection.Output;

                    AccountDS = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetAccountData", param);
                }

                // The output parameter is read only after the procedure returns. If neither system
                // type matched, param is still null and this line throws NullReferenceException; a
                // DBNull output makes Convert.ToInt32 throw InvalidCastException.
                totalResults = Convert.ToInt32(param[6].Value);

                return AccountDS;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public DataSet InvalidateAccount(string acctNo)
        {
            try
            {
                SqlParameter[] param = null;

                param = new SqlParameter[1];
                // Only the first 10 characters of the account id are sent.
                param[0] = new SqlParameter("@vAcctID", SqlDbType.VarChar, 10);
                param[0].Value = acctNo;

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_InvalidateAccount", param);
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetAccountDataForGroups()
        {
            try
            {
                // Returns the account rows used for groups, with no parameters.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetAccountDataForGroups");

            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public DataSet GetAccountInfo()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AccountInformation");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public DataSet GetCardStatusAndProdAndQtyRestrictionCode(string accID)
        {
            try
            {
                // The account id is sent as VarChar 40, so longer ids are truncated to 40
                // characters.
                SqlParameter param = new SqlParameter("@vAcctNum", SqlDbType.VarChar, 40);
                param.Value = accID;

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetCardStatusProdAndQtyRestrictionCode", param);
            }
            catch
            {
                throw;
            }
        }

        public int SaveFSCAccount(string[] objInputParams)
        {
            try
            {
                // Maps an eight-entry array: entries 0 to 5 pass straight through, entry 6 is an
                // optional date, and entry 7 must be boolean text. Returns the int that
                // SqlHelper.ExecuteNonQuery gives back.
                SqlParameter[] param = new SqlParameter[8];
                param[0] = new SqlParameter("@vAccountNum", SqlDbType.VarChar, 40);
                param[0].Value = objInputParams[0];

                param[1] = new SqlParameter("@vStatCode", SqlDbType.VarChar, 40);
                param[1].Value = objInputParams[1];

                param[2] = new SqlParameter("@vProdRestrictCode", SqlDbType.VarChar, 40);
                param[2].Value = objInputParams[2];

                param[3] = new SqlParameter("@vQtyRestrictCode", SqlDbType.VarChar, 40);
                param[3].Value = objInputParams[3];

                param[4] = new SqlParameter("@vDailyAllocation", SqlDbType.VarChar, 40);
                param[4].Value = objInputParams[4];

                param[5] = new SqlParameter("@vMonthlyAllocation", SqlDbType.VarChar, 40);
                param[5].Value = objInputParams[5];

                param[6] = new SqlParameter("@dExpDate", SqlDbType.DateTime, 40);
                // An empty entry becomes NULL; a null entry makes ToString throw
                // NullReferenceException.
                if (objInputParams[6].ToString() != "")
                {
                    param[6].Value = Convert.ToDateTime(objInputParams[6]);
                }
                else
                {
                    param[6].Value = DBNull.Value;
                }

                param[7] = new SqlParameter("@bUpdateAcc", SqlDbType.Bit, 40);
                // No empty check, so entry 7 must be "True" or "False"; null gives false.
                param[7].Value = Convert.ToBoolean(objInputParams[7]);

                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveFSCAccount", param);
            }
            catch
            {
                throw;
            }
        }

        public int CheckAccount(string sAccountId)
        {
            try
            {
                SqlParameter[] param = new SqlParameter[2];
                param[0] = new SqlParameter("@vAccountId", SqlDbType.NVarChar);
                param[0].Value = sAccountId;

                param[1] = new SqlParameter("@iResult", SqlDbType.Int);
                param[1].Direction = ParameterDirection.Output;

                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CheckAccount", param);
                // Convert.ToInt16 narrows the Int output before the method widens it back to int.
                // A result outside -32768 to 32767 throws OverflowException, and a DBNull output
                // throws InvalidCastException.
                return Convert.ToInt16(param[1].Value);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public int ValidateAccountID(string sAccountId)
        {
            try
            {
                SqlParameter[] param = new SqlParameter[2];
                param[0] = new SqlParameter("@nvAcctNum", SqlDbType.NVarChar);
                param[0].Value = sAccountId;

                param[1] = new SqlParameter("@iResult", SqlDbType.Int);
                param[1].Direction = ParameterDirection.Output;

                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_ValidateAccountID", param);
                return Convert.ToInt16(param[1].Value);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public DataSet RetrieveDeletedCard(string AcctNum)
        {
            try
            {
                SqlParameter[] param = new SqlParameter[1];
                param[0] = new SqlParameter("@AcctNum", SqlDbType.NVarChar);
                param[0].Value = AcctNum;

                // Uses the name-only overload, as InsertUserString and UpdateAccount do, and
                // returns the deleted card rows for the account.
                return SqlHelper.ExecuteDataset(_ConnString, "STP_GetDeletedRestoreCard", param);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
    }
}
