/*
 * Wraps card, account and site stored procedures on a SQL Server database. Most public methods
 * build SqlParameter objects from their arguments, run one procedure through SqlHelper, and return
 * a DataSet, a scalar, a row count, a return value or an output value. Every call uses the static
 * _ConnString, which the parameterless constructor fills from the decrypted ConnectionString
 * setting, so that constructor must run before any member reaches the database unless code assigns
 * the public field directly. Paged lookups turn a zero-based page index into inclusive record
 * bounds, and some of them ask GetSystemName which of two procedure families to call.
 * ImportCardsFromBackupFile parses XML returned by a procedure into a DataTable of cards and
 * passes account records to ImportAccounts.
 */
using System;
using PhoenixNextGen.PhoenixDAL;
using PhoenixNextGen.CommonServices;
using System.Data;
using System.Xml;
using System.Xml.XPath;
using System.Linq;
using System.Data.SqlClient;

namespace PhoenixNextGen.PhoenixCore
{
    /// <summary>
    /// Instances hold no per-call state apart from the auto-PIN flag. Each method builds its own
    /// local parameter array, so calls made through different instances share only the static
    /// connection string.
    /// </summary>
    public class Cards
    {
        /// <summary>
        /// Assigned only by the string constructor, from the stp_CheckSystemSettings result. An
        /// instance built with the parameterless constructor keeps the default false.
        /// </summary>
        private bool IsAutoPin;
        /// <summary>
        /// Read-only view of IsAutoPin with no setter, so the flag is fixed once the constructor
        /// has run.
        /// </summary>
        public bool ISAutoGeneratePin
        {
            get { return IsAutoPin; }
        }
        /// <summary>
        /// Stores the decrypted setting in the static field, so building any instance this way
        /// replaces the connection string for every other instance in the process. If the
        /// ConnectionString key is absent, the AppSettings indexer yields null and ToString throws
        /// NullReferenceException before anything is stored.
        /// </summary>
        public Cards()
        {
            //Before the system checks the settings key use this as connectionstring
            _ConnString = CommonBL.Decrypt(System.Configuration.ConfigurationManager.AppSettings["ConnectionString"].ToString());
        }
        public Cards(string sCards)
        {
            SqlParameter p1 = new SqlParameter("@vPageName", sCards);
            IsAutoPin = System.Convert.ToBoolean(SqlHelper.ExecuteScalar(Cards._ConnString, CommandType.StoredProcedure, "stp_CheckSystemSettings", p1));
        }

        ~Cards()
        {
        }


        /// <summary>
        /// Shared by all instances and read by every database method in the class. It starts as
        /// string.Empty and is filled only by the parameterless constructor. Because the field is
        /// public and static, any code can overwrite it, and the next call through any instance
        /// uses the new value.
        /// </summary>
        public static string _ConnString = string.Empty;

        #region

        /// <summary>
        /// Calls stp_AllCardDatas through the SqlHelper overload that takes a procedure name and no
        /// argument values. GetCardNum runs the same procedure through the CommandType overload,
        /// and GetCardInfo runs it with group, account, sort and paging parameters.
        /// </summary>
        public DataSet GetTable()
        {

            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, "stp_AllCardDatas");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public DataSet GetCardData(String cardId)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[1];
                arParms[0] = new SqlParameter("@CardId", cardId);

               return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetCardData", arParms);
            }
            catch
            {
                throw;
            }
        }


        public DataSet GetChangeCardTypeData(string cardType, string accountNum, string grpID)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[3];
                arParms[0] = new SqlParameter("@CardType", cardType);
                arParms[1] = new SqlParameter("@AccNumber", accountNum);
                arParms[2] = new SqlParameter("@vGroupId", grpID);
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetCardTypeInfo", arParms);
            }
            catch
            {
                throw;
            }
        }

        //This method will change the cards type
        public void ChangeCardType(string cardType, string userName, string cardNumber)
        {
            try
            {
                // Each parameter has a fixed VarChar size: 30 for the type, 40 for the user and
                // 8000 for the card number. ADO.NET sends at most the declared size for an input
                // value, so a 35-character card type reaches the procedure as its first 30
                // characters.
                SqlParameter[] arParms = new SqlParameter[3];
                arParms[0] = new SqlParameter("@vCardType", System.Data.SqlDbType.VarChar, 30);
                arParms[0].Value = cardType;
                arParms[1] = new SqlParameter("@vUserName", System.Data.SqlDbType.VarChar, 40);
                arParms[1].Value = userName;
                arParms[2] = new SqlParameter("@vCardNumber", System.Data.SqlDbType.VarChar, 8000);
                arParms[2].Value = cardNumber;

                // The affected-row count that ExecuteNonQuery reports is not used. The method
                // returns nothing, so any failure reaches the caller only as an exception.
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_ChangeCardType", arParms);
            }
            catch
            {
                throw;
            }
        }

        //Re-assign accounts'
        public void ReassignAccountNum(string cardType, string userName, string cardNumber, string prevAcctNum)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[4];
                arParms[0] = new SqlParameter("@vAcctNum", System.Data.SqlDbType.VarChar, 30);
                // The value passed in the cardType position is sent as @vAcctNum (VarChar 30).
                // Callers must put the account value first, ahead of the user name and card
                // number.
                arParms[0].Value = cardType;
                arParms[1] = new SqlParameter("@vUserName", System.Data.SqlDbType.VarChar, 40);
                arParms[1].Value = userName;
                arParms[2] = new SqlParameter("@vCardNumber", System.Data.SqlDbType.VarChar, 8000);
                arParms[2].Value = cardNumber;
                // The previous account number goes out as VarChar 8000. The procedure therefore
                // gets both the old and the new account in the same call, together with the user
                // and the card.
                arParms[3] = new SqlParameter("@vPrevAcctNum", System.Data.SqlDbType.VarChar, 8000);
                arParms[3].Value = prevAcctNum;

                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_ReassignAccount", arParms);
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetDefaultCard(String cardType)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[1];
                arParms[0] = new SqlParameter("@CardType", cardType);

               return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetDefaultCardData", arParms);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs stp_UpdateCardIntoFSC for one site and returns the rows that procedure selects. A
        /// single SqlParameter is passed straight to SqlHelper rather than wrapped in an array.
        /// </summary>
        public DataSet GetCardUpdateCodes(String vSiteId)
        {
            try
            {
                SqlParameter p1 = new SqlParameter("@vSiteId", vSiteId);

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_UpdateCardIntoFSC", p1);
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetCardResendCodes(String vSiteId)
        {
            try
            {
                SqlParameter p1 = new SqlParameter("@vSiteId", vSiteId);

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_ResendCardsIntoFsc", p1);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Expects a positional array of at least 154 strings. Entries 0–149 are product codes, 150
        /// and 151 are the from and to dates, 152 is the site id and 153 is the login name. A
        /// shorter array throws IndexOutOfRangeException while the parameters are built, before any
        /// database call. The procedure's scalar is returned unconverted as object.
        /// </summary>
        public object CardRepriceTrans(String[] arInputParams)
        {

            try
            {
                // Input element i is sent as @vProduct(i+1): arInputParams[0] becomes @vProduct1
                // and arInputParams[149] becomes @vProduct150. Each is VarChar(8), so a longer
                // code is sent as its first 8 characters.
                SqlParameter[] arParms = new SqlParameter[154];
                arParms[0] = new SqlParameter("@vProduct1", System.Data.SqlDbType.VarChar, 8);
                arParms[0].Value = arInputParams[0];
                arParms[1] = new SqlParameter("@vProduct2", System.Data.SqlDbType.VarChar, 8);
                arParms[1].Value = arInputParams[1];
                arParms[2] = new SqlParameter("@vProduct3", System.Data.SqlDbType.VarChar, 8);
                arParms[2].Value = arInputParams[2];
                arParms[3] = new SqlParameter("@vProduct4", System.Data.SqlDbType.VarChar, 8);
                arParms[3].Value = arInputParams[3];
                arParms[4] = new SqlParameter("@vProduct5", System.Data.SqlDbType.VarChar, 8);
                arParms[4].Value = arInputParams[4];
                arParms[5] = new SqlParameter("@vProduct6", System.Data.SqlDbType.VarChar, 8);
                arParms[5].Value = arInputParams[5];
                arParms[6] = new SqlParameter("@vProduct7", System.Data.SqlDbType.VarChar, 8);
                arParms[6].Value = arInputParams[6];
                arParms[7] = new SqlParameter("@vProduct8", System.Data.SqlDbType.VarChar, 8);
                arParms[7].Value = arInputParams[7];
                arParms[8] = new SqlParameter("@vProduct9", System.Data.SqlDbType.VarChar, 8);
                arParms[8].Value = arInputParams[8];
                arParms[9] = new SqlParameter("@vProduct10", System.Data.SqlDbType.VarChar, 8);
                arParms[9].Value = arInputParams[9];
                arParms[10] = new SqlParameter("@vProduct11", System.Data.SqlDbType.VarChar, 8);
                arParms[10].Value = arInputParams[10];
                arParms[11] = new SqlParameter("@vProduct12", System.Data.SqlDbType.VarChar, 8);
                arParms[11].Value = arInputParams[11];
                arParms[12] = new SqlParameter("@vProduct13", System.Data.SqlDbType.VarChar, 8);
                arParms[12].Value = arInputParams[12];
                arParms[13] = new SqlParameter("@vProduct14", System.Data.SqlDbType.VarChar, 8);
                arParms[13].Value = arInputParams[13];
                arParms[14] = new SqlParameter("@vProduct15", System.Data.SqlDbType.VarChar, 8);
                arParms[14].Value = arInputParams[14];
                arParms[15] = new SqlParameter("@vProduct16", System.Data.SqlDbType.VarChar, 8);
                arParms[15].Value = arInputParams[15];
                arParms[16] = new SqlParameter("@vProduct17", System.Data.SqlDbType.VarChar, 8);
                arParms[16].Value = arInputParams[16];
                arParms[17] = new SqlParameter("@vProduct18", System.Data.SqlDbType.VarChar, 8);
                arParms[17].Value = arInputParams[17];
                arParms[18] = new SqlParameter("@vProduct19", System.Data.SqlDbType.VarChar, 8);
                arParms[18].Value = arInputParams[18];
                arParms[19] = new SqlParameter("@vProduct20", System.Data.SqlDbType.VarChar, 8);
                arParms[19].Value = arInputParams[19];
                arParms[20] = new SqlParameter("@vProduct21", System.Data.SqlDbType.VarChar, 8);
                arParms[20].Value = arInputParams[20];
                arParms[21] = new SqlParameter("@vProduct22", System.Data.SqlDbType.VarChar, 8);
                arParms[21].Value = arInputParams[21];
                arParms[22] = new SqlParameter("@vProduct23", System.Data.SqlDbType.VarChar, 8);
                arParms[22].Value = arInputParams[22];
                arParms[23] = new SqlParameter("@vProduct24", System.Data.SqlDbType.VarChar, 8);
                arParms[23].Value = arInputParams[23];
                arParms[24] = new SqlParameter("@vProduct25", System.Data.SqlDbType.VarChar, 8);
                arParms[24].Value = arInputParams[24];
                arParms[25] = new SqlParameter("@vProduct26", System.Data.SqlDbType.VarChar, 8);
                arParms[25].Value = arInputParams[25];
                arParms[26] = new SqlParameter("@vProduct27", System.Data.SqlDbType.VarChar, 8);
                arParms[26].Value = arInputParams[26];
                arParms[27] = new SqlParameter("@vProduct28", System.Data.SqlDbType.VarChar, 8);
                arParms[27].Value = arInputParams[27];
                arParms[28] = new SqlParameter("@vProduct29", System.Data.SqlDbType.VarChar, 8);
                arParms[28].Value = arInputParams[28];
                arParms[29] = new SqlParameter("@vProduct30", System.Data.SqlDbType.VarChar, 8);
                arParms[29].Value = arInputParams[29];
                arParms[30] = new SqlParameter("@vProduct31", System.Data.SqlDbType.VarChar, 8);
                arParms[30].Value = arInputParams[30];
                arParms[31] = new SqlParameter("@vProduct32", System.Data.SqlDbType.VarChar, 8);
                arParms[31].Value = arInputParams[31];
                arParms[32] = new SqlParameter("@vProduct33", System.Data.SqlDbType.VarChar, 8);
                arParms[32].Value = arInputParams[32];
                arParms[33] = new SqlParameter("@vProduct34", System.Data.SqlDbType.VarChar, 8);
                arParms[33].Value = arInputParams[33];
                arParms[34] = new SqlParameter("@vProduct35", System.Data.SqlDbType.VarChar, 8);
                arParms[34].Value = arInputParams[34];
                arParms[35] = new SqlParameter("@vProduct36", System.Data.SqlDbType.VarChar, 8);
                arParms[35].Value = arInputParams[35];
                arParms[36] = new SqlParameter("@vProduct37", System.Data.SqlDbType.VarChar, 8);
                arParms[36].Value = arInputParams[36];
                arParms[37] = new SqlParameter("@vProduct38", System.Data.SqlDbType.VarChar, 8);
                arParms[37].Value = arInputParams[37];
                arParms[38] = new SqlParameter("@vProduct39", System.Data.SqlDbType.VarChar, 8);
                arParms[38].Value = arInputParams[38];
                arParms[39] = new SqlParameter("@vProduct40", System.Data.SqlDbType.VarChar, 8);
                arParms[39].Value = arInputParams[39];
                arParms[40] = new SqlParameter("@vProduct41", System.Data.SqlDbType.VarChar, 8);
                arParms[40].Value = arInputParams[40];
                arParms[41] = new SqlParameter("@vProduct42", System.Data.SqlDbType.VarChar, 8);
                arParms[41].Value = arInputParams[41];
                arParms[42] = new SqlParameter("@vProduct43", System.Data.SqlDbType.VarChar, 8);
                arParms[42].Value = arInputParams[42];
                arParms[43] = new SqlParameter("@vProduct44", System.Data.SqlDbType.VarChar, 8);
                arParms[43].Value = arInputParams[43];
                arParms[44] = new SqlParameter("@vProduct45", System.Data.SqlDbType.VarChar, 8);
                arParms[44].Value = arInputParams[44];
                arParms[45] = new SqlParameter("@vProduct46", System.Data.SqlDbType.VarChar, 8);
                arParms[45].Value = arInputParams[45];
                arParms[46] = new SqlParameter("@vProduct47", System.Data.SqlDbType.VarChar, 8);
                arParms[46].Value = arInputParams[46];
                arParms[47] = new SqlParameter("@vProduct48", System.Data.SqlDbType.VarChar, 8);
                arParms[47].Value = arInputParams[47];
                arParms[48] = new SqlParameter("@vProduct49", System.Data.SqlDbType.VarChar, 8);
                arParms[48].Value = arInputParams[48];
                arParms[49] = new SqlParameter("@vProduct50", System.Data.SqlDbType.VarChar, 8);
                arParms[49].Value = arInputParams[49];
                arParms[50] = new SqlParameter("@vProduct51", System.Data.SqlDbType.VarChar, 8);
                arParms[50].Value = arInputParams[50];
                arParms[51] = new SqlParameter("@vProduct52", System.Data.SqlDbType.VarChar, 8);
                arParms[51].Value = arInputParams[51];
                arParms[52] = new SqlParameter("@vProduct53", System.Data.SqlDbType.VarChar, 8);
                arParms[52].Value = arInputParams[52];
                arParms[53] = new SqlParameter("@vProduct54", System.Data.SqlDbType.VarChar, 8);
                arParms[53].Value = arInputParams[53];
                arParms[54] = new SqlParameter("@vProduct55", System.Data.SqlDbType.VarChar, 8);
                arParms[54].Value = arInputParams[54];
                arParms[55] = new SqlParameter("@vProduct56", System.Data.SqlDbType.VarChar, 8);
                arParms[55].Value = arInputParams[55];
                arParms[56] = new SqlParameter("@vProduct57", System.Data.SqlDbType.VarChar, 8);
                arParms[56].Value = arInputParams[56];
                arParms[57] = new SqlParameter("@vProduct58", System.Data.SqlDbType.VarChar, 8);
                arParms[57].Value = arInputParams[57];
                arParms[58] = new SqlParameter("@vProduct59", System.Data.SqlDbType.VarChar, 8);
                arParms[58].Value = arInputParams[58];
                arParms[59] = new SqlParameter("@vProduct60", System.Data.SqlDbType.VarChar, 8);
                arParms[59].Value = arInputParams[59];
                arParms[60] = new SqlParameter("@vProduct61", System.Data.SqlDbType.VarChar, 8);
                arParms[60].Value = arInputParams[60];
                arParms[61] = new SqlParameter("@vProduct62", System.Data.SqlDbType.VarChar, 8);
                arParms[61].Value = arInputParams[61];
                arParms[62] = new SqlParameter("@vProduct63", System.Data.SqlDbType.VarChar, 8);
                arParms[62].Value = arInputParams[62];
                arParms[63] = new SqlParameter("@vProduct64", System.Data.SqlDbType.VarChar, 8);
                arParms[63].Value = arInputParams[63];
                arParms[64] = new SqlParameter("@vProduct65", System.Data.SqlDbType.VarChar, 8);
                arParms[64].Value = arInputParams[64];
                arParms[65] = new SqlParameter("@vProduct66", System.Data.SqlDbType.VarChar, 8);
                arParms[65].Value = arInputParams[65];
                arParms[66] = new SqlParameter("@vProduct67", System.Data.SqlDbType.VarChar, 8);
                arParms[66].Value = arInputParams[66];
                arParms[67] = new SqlParameter("@vProduct68", System.Data.SqlDbType.VarChar, 8);
                arParms[67].Value = arInputParams[67];
                arParms[68] = new SqlParameter("@vProduct69", System.Data.SqlDbType.VarChar, 8);
                arParms[68].Value = arInputParams[68];
                arParms[69] = new SqlParameter("@vProduct70", System.Data.SqlDbType.VarChar, 8);
                arParms[69].Value = arInputParams[69];
                arParms[70] = new SqlParameter("@vProduct71", System.Data.SqlDbType.VarChar, 8);
                arParms[70].Value = arInputParams[70];
                arParms[71] = new SqlParameter("@vProduct72", System.Data.SqlDbType.VarChar, 8);
                arParms[71].Value = arInputParams[71];
                arParms[72] = new SqlParameter("@vProduct73", System.Data.SqlDbType.VarChar, 8);
                arParms[72].Value = arInputParams[72];
                arParms[73] = new SqlParameter("@vProduct74", System.Data.SqlDbType.VarChar, 8);
                arParms[73].Value = arInputParams[73];
                arParms[74] = new SqlParameter("@vProduct75", System.Data.SqlDbType.VarChar, 8);
                arParms[74].Value = arInputParams[74];
                arParms[75] = new SqlParameter("@vProduct76", System.Data.SqlDbType.VarChar, 8);
                arParms[75].Value = arInputParams[75];
                arParms[76] = new SqlParameter("@vProduct77", System.Data.SqlDbType.VarChar, 8);
                arParms[76].Value = arInputParams[76];
                arParms[77] = new SqlParameter("@vProduct78", System.Data.SqlDbType.VarChar, 8);
                arParms[77].Value = arInputParams[77];
                arParms[78] = new SqlParameter("@vProduct79", System.Data.SqlDbType.VarChar, 8);
                arParms[78].Value = arInputParams[78];
                arParms[79] = new SqlParameter("@vProduct80", System.Data.SqlDbType.VarChar, 8);
                arParms[79].Value = arInputParams[79];
                arParms[80] = new SqlParameter("@vProduct81", System.Data.SqlDbType.VarChar, 8);
                arParms[80].Value = arInputParams[80];
                arParms[81] = new SqlParameter("@vProduct82", System.Data.SqlDbType.VarChar, 8);
                arParms[81].Value = arInputParams[81];
                arParms[82] = new SqlParameter("@vProduct83", System.Data.SqlDbType.VarChar, 8);
                arParms[82].Value = arInputParams[82];
                arParms[83] = new SqlParameter("@vProduct84", System.Data.SqlDbType.VarChar, 8);
                arParms[83].Value = arInputParams[83];
                arParms[84] = new SqlParameter("@vProduct85", System.Data.SqlDbType.VarChar, 8);
                arParms[84].Value = arInputParams[84];
                arParms[85] = new SqlParameter("@vProduct86", System.Data.SqlDbType.VarChar, 8);
                arParms[85].Value = arInputParams[85];
                arParms[86] = new SqlParameter("@vProduct87", System.Data.SqlDbType.VarChar, 8);
                arParms[86].Value = arInputParams[86];
                arParms[87] = new SqlParameter("@vProduct88", System.Data.SqlDbType.VarChar, 8);
                arParms[87].Value = arInputParams[87];
                arParms[88] = new SqlParameter("@vProduct89", System.Data.SqlDbType.VarChar, 8);
                arParms[88].Value = arInputParams[88];
                arParms[89] = new SqlParameter("@vProduct90", System.Data.SqlDbType.VarChar, 8);
                arParms[89].Value = arInputParams[89];
                arParms[90] = new SqlParameter("@vProduct91", System.Data.SqlDbType.VarChar, 8);
                arParms[90].Value = arInputParams[90];
                arParms[91] = new SqlParameter("@vProduct92", System.Data.SqlDbType.VarChar, 8);
                arParms[91].Value = arInputParams[91];
                arParms[92] = new SqlParameter("@vProduct93", System.Data.SqlDbType.VarChar, 8);
                arParms[92].Value = arInputParams[92];
                arParms[93] = new SqlParameter("@vProduct94", System.Data.SqlDbType.VarChar, 8);
                arParms[93].Value = arInputParams[93];
                arParms[94] = new SqlParameter("@vProduct95", System.Data.SqlDbType.VarChar, 8);
                arParms[94].Value = arInputParams[94];
                arParms[95] = new SqlParameter("@vProduct96", System.Data.SqlDbType.VarChar, 8);
                arParms[95].Value = arInputParams[95];
                arParms[96] = new SqlParameter("@vProduct97", System.Data.SqlDbType.VarChar, 8);
                arParms[96].Value = arInputParams[96];
                arParms[97] = new SqlParameter("@vProduct98", System.Data.SqlDbType.VarChar, 8);
                arParms[97].Value = arInputParams[97];
                arParms[98] = new SqlParameter("@vProduct99", System.Data.SqlDbType.VarChar, 8);
                arParms[98].Value = arInputParams[98];
                arParms[99] = new SqlParameter("@vProduct100", System.Data.SqlDbType.VarChar, 8);
                arParms[99].Value = arInputParams[99];
                arParms[100] = new SqlParameter("@vProduct101", System.Data.SqlDbType.VarChar, 8);
                arParms[100].Value = arInputParams[100];
                arParms[101] = new SqlParameter("@vProduct102", System.Data.SqlDbType.VarChar, 8);
                arParms[101].Value = arInputParams[101];
                arParms[102] = new SqlParameter("@vProduct103", System.Data.SqlDbType.VarChar, 8);
                arParms[102].Value = arInputParams[102];
                arParms[103] = new SqlParameter("@vProduct104", System.Data.SqlDbType.VarChar, 8);
                arParms[103].Value = arInputParams[103];
                arParms[104] = new SqlParameter("@vProduct105", System.Data.SqlDbType.VarChar, 8);
                arParms[104].Value = arInputParams[104];
                arParms[105] = new SqlParameter("@vProduct106", System.Data.SqlDbType.VarChar, 8);
                arParms[105].Value = arInputParams[105];
                arParms[106] = new SqlParameter("@vProduct107", System.Data.SqlDbType.VarChar, 8);
                arParms[106].Value = arInputParams[106];
                arParms[107] = new SqlParameter("@vProduct108", System.Data.SqlDbType.VarChar, 8);
                arParms[107].Value = arInputParams[107];
                arParms[108] = new SqlParameter("@vProduct109", System.Data.SqlDbType.VarChar, 8);
                arParms[108].Value = arInputParams[108];
                arParms[109] = new SqlParameter("@vProduct110", System.Data.SqlDbType.VarChar, 8);
                arParms[109].Value = arInputParams[109];
                arParms[110] = new SqlParameter("@vProduct111", System.Data.SqlDbType.VarChar, 8);
                arParms[110].Value = arInputParams[110];
                arParms[111] = new SqlParameter("@vProduct112", System.Data.SqlDbType.VarChar, 8);
                arParms[111].Value = arInputParams[111];
                arParms[112] = new SqlParameter("@vProduct113", System.Data.SqlDbType.VarChar, 8);
                arParms[112].Value = arInputParams[112];
                arParms[113] = new SqlParameter("@vProduct114", System.Data.SqlDbType.VarChar, 8);
                arParms[113].Value = arInputParams[113];
                arParms[114] = new SqlParameter("@vProduct115", System.Data.SqlDbType.VarChar, 8);
                arParms[114].Value = arInputParams[114];
                arParms[115] = new SqlParameter("@vProduct116", System.Data.SqlDbType.VarChar, 8);
                arParms[115].Value = arInputParams[115];
                arParms[116] = new SqlParameter("@vProduct117", System.Data.SqlDbType.VarChar, 8);
                arParms[116].Value = arInputParams[116];
                arParms[117] = new SqlParameter("@vProduct118", System.Data.SqlDbType.VarChar, 8);
                arParms[117].Value = arInputParams[117];
                arParms[118] = new SqlParameter("@vProduct119", System.Data.SqlDbType.VarChar, 8);
                arParms[118].Value = arInputParams[118];
                arParms[119] = new SqlParameter("@vProduct120", System.Data.SqlDbType.VarChar, 8);
                arParms[119].Value = arInputParams[119];
                arParms[120] = new SqlParameter("@vProduct121", System.Data.SqlDbType.VarChar, 8);
                arParms[120].Value = arInputParams[120];
                arParms[121] = new SqlParameter("@vProduct122", System.Data.SqlDbType.VarChar, 8);
                arParms[121].Value = arInputParams[121];
                arParms[122] = new SqlParameter("@vProduct123", System.Data.SqlDbType.VarChar, 8);
                arParms[122].Value = arInputParams[122];
                arParms[123] = new SqlParameter("@vProduct124", System.Data.SqlDbType.VarChar, 8);
                arParms[123].Value = arInputParams[123];
                arParms[124] = new SqlParameter("@vProduct125", System.Data.SqlDbType.VarChar, 8);
                arParms[124].Value = arInputParams[124];
                arParms[125] = new SqlParameter("@vProduct126", System.Data.SqlDbType.VarChar, 8);
                arParms[125].Value = arInputParams[125];
                arParms[126] = new SqlParameter("@vProduct127", System.Data.SqlDbType.VarChar, 8);
                arParms[126].Value = arInputParams[126];
                arParms[127] = new SqlParameter("@vProduct128", System.Data.SqlDbType.VarChar, 8);
                arParms[127].Value = arInputParams[127];
                arParms[128] = new SqlParameter("@vProduct129", System.Data.SqlDbType.VarChar, 8);
                arParms[128].Value = arInputParams[128];
                arParms[129] = new SqlParameter("@vProduct130", System.Data.SqlDbType.VarChar, 8);
                arParms[129].Value = arInputParams[129];
                arParms[130] = new SqlParameter("@vProduct131", System.Data.SqlDbType.VarChar, 8);
                arParms[130].Value = arInputParams[130];
                arParms[131] = new SqlParameter("@vProduct132", System.Data.SqlDbType.VarChar, 8);
                arParms[131].Value = arInputParams[131];
                arParms[132] = new SqlParameter("@vProduct133", System.Data.SqlDbType.VarChar, 8);
                arParms[132].Value = arInputParams[132];
                arParms[133] = new SqlParameter("@vProduct134", System.Data.SqlDbType.VarChar, 8);
                arParms[133].Value = arInputParams[133];
                arParms[134] = new SqlParameter("@vProduct135", System.Data.SqlDbType.VarChar, 8);
                arParms[134].Value = arInputParams[134];
                arParms[135] = new SqlParameter("@vProduct136", System.Data.SqlDbType.VarChar, 8);
                arParms[135].Value = arInputParams[135];
                arParms[136] = new SqlParameter("@vProduct137", System.Data.SqlDbType.VarChar, 8);
                arParms[136].Value = arInputParams[136];
                arParms[137] = new SqlParameter("@vProduct138", System.Data.SqlDbType.VarChar, 8);
                arParms[137].Value = arInputParams[137];
                arParms[138] = new SqlParameter("@vProduct139", System.Data.SqlDbType.VarChar, 8);
                arParms[138].Value = arInputParams[138];
                arParms[139] = new SqlParameter("@vProduct140", System.Data.SqlDbType.VarChar, 8);
                arParms[139].Value = arInputParams[139];
                arParms[140] = new SqlParameter("@vProduct141", System.Data.SqlDbType.VarChar, 8);
                arParms[140].Value = arInputParams[140];
                arParms[141] = new SqlParameter("@vProduct142", System.Data.SqlDbType.VarChar, 8);
                arParms[141].Value = arInputParams[141];
                arParms[142] = new SqlParameter("@vProduct143", System.Data.SqlDbType.VarChar, 8);
                arParms[142].Value = arInputParams[142];
                arParms[143] = new SqlParameter("@vProduct144", System.Data.SqlDbType.VarChar, 8);
                arParms[143].Value = arInputParams[143];
                arParms[144] = new SqlParameter("@vProduct145", System.Data.SqlDbType.VarChar, 8);
                arParms[144].Value = arInputParams[144];
                arParms[145] = new SqlParameter("@vProduct146", System.Data.SqlDbType.VarChar, 8);
                arParms[145].Value = arInputParams[145];
                arParms[146] = new SqlParameter("@vProduct147", System.Data.SqlDbType.VarChar, 8);
                arParms[146].Value = arInputParams[146];
                arParms[147] = new SqlParameter("@vProduct148", System.Data.SqlDbType.VarChar, 8);
                arParms[147].Value = arInputParams[147];
                arParms[148] = new SqlParameter("@vProduct149", System.Data.SqlDbType.VarChar, 8);
                arParms[148].Value = arInputParams[148];
                arParms[149] = new SqlParameter("@vProduct150", System.Data.SqlDbType.VarChar, 8);
                arParms[149].Value = arInputParams[149];
                arParms[150] = new SqlParameter("@dFromDate", System.Data.SqlDbType.DateTime, 8);
                // An empty string sends SQL NULL through DBNull.Value, which leaves that end of
                // the date range open. Any other text goes through Convert.ToDateTime using the
                // current culture, and unparsable text throws FormatException. ToString is called
                // on the entry, so entries 150 and 151 must be non-null strings.
                if (arInputParams[150].ToString() != "")
                {
                    arParms[150].Value = Convert.ToDateTime(arInputParams[150]);
                }
                else
                {
                    arParms[150].Value = DBNull.Value;
                }
                arParms[151] = new SqlParameter("@dToDate", System.Data.SqlDbType.DateTime, 8);
                if (arInputParams[151].ToString() != "")
                {
                    arParms[151].Value = Convert.ToDateTime(arInputParams[151]);
                }
                else
                {
                    arParms[151].Value = DBNull.Value;
                }
                // The site id is declared VarChar 8000, and the login name below is NVarChar with
                // no size, so its length is taken from the value.
                arParms[152] = new SqlParameter("@vSiteId", System.Data.SqlDbType.VarChar, 8000);
                arParms[152].Value = arInputParams[152];
                arParms[153] = new SqlParameter("@loginname", System.Data.SqlDbType.NVarChar);
                arParms[153].Value = arInputParams[153];
                return SqlHelper.ExecuteScalar(_ConnString, System.Data.CommandType.StoredProcedure, "stp_SiteTransactionReprice", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Returns the stp_getSystemType result. LoadCardReprice, GetSiteDetailsForCardUtilities
        /// and GetCardInfo read SYSTEM_TYPE from the first row of its first table to choose a
        /// procedure, so the procedure must return at least one row. Otherwise the Rows[0] access
        /// in those methods throws.
        /// </summary>
        public DataSet GetSystemName()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, System.Data.CommandType.StoredProcedure, "stp_getSystemType");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet LoadCardReprice(int currentPageIndex, int pageSize, out int totalResults, string sGroupID, string sortDirection, string sortBy, string state)
        {
            try
            {
                SqlParameter[] arParms = null;
                DataSet ds = new DataSet();

                DataSet systemNameds = new DataSet();
                systemNameds = GetSystemName();
                // Worked example: with currentPageIndex 2 and pageSize 50, Start_Record is 2*50+1
                // = 101 and End_Record is 2*50+50 = 150, an inclusive range of 50 rows. Page 0
                // gives 1 to 50.
                int Start_Record = currentPageIndex * pageSize + 1;   // currentPageIndex starts from 0  , *50 
                int End_Record = (currentPageIndex * pageSize) + pageSize;
                if (systemNameds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    arParms = new SqlParameter[7];
                    arParms[0] = new SqlParameter("@vGroupId", System.Data.SqlDbType.VarChar, 40);
                    arParms[0].Value = sGroupID;
                    arParms[1] = new SqlParameter("@vSortBy", System.Data.SqlDbType.VarChar, 40);
                    arParms[1].Value = sortBy;
                    arParms[2] = new SqlParameter("@vSortDirection", System.Data.SqlDbType.VarChar, 40);
                    arParms[2].Value = sortDirection;
                    arParms[3] = new SqlParameter("@vStatus", System.Data.SqlDbType.VarChar, 40);
                    arParms[3].Value = state;
                    // The Lite procedure gets empty strings for both bounds instead of numbers, so
                    // the page index and size have no effect on this branch. The bounds computed
                    // above are sent only in the PHOENIXSQL branch.
                    arParms[4] = new SqlParameter("@Start_Record", "");
                    arParms[5] = new SqlParameter("@End_Record", "");
                    arParms[6] = new SqlParameter("@no_results_total", System.Data.SqlDbType.Int);
                    arParms[6].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, System.Data.CommandType.StoredProcedure, "stp_PLite_GetCardRepriceInfo", arParms);
                    // This branch reads the count here as well. The read after the if block then
                    // assigns the same value to totalResults again.
                    totalResults = Convert.ToInt32(arParms[6].Value);
                }
                else if (systemNameds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    arParms = new SqlParameter[7];
                    arParms[0] = new SqlParameter("@vGroupId", System.Data.SqlDbType.VarChar, 40);
                    arParms[0].Value = sGroupID;
                    arParms[1] = new SqlParameter("@vSortBy", System.Data.SqlDbType.VarChar, 40);
                    arParms[1].Value = sortBy;
                    arParms[2] = new SqlParameter("@vSortDirection", System.Data.SqlDbType.VarChar, 40);
                    arParms[2].Value = sortDirection;
                    arParms[3] = new SqlParameter("@vStatus", System.Data.SqlDbType.VarChar, 40);
                    arParms[3].Value = state;
                    arParms[4] = new SqlParameter("@Start_Record", Start_Record);
                    arParms[5] = new SqlParameter("@End_Record", End_Record);
                    arParms[6] = new SqlParameter("@no_results_total", System.Data.SqlDbType.Int);
                    arParms[6].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, System.Data.CommandType.StoredProcedure, "GetCardRepriceInfo", arParms);
                }
                // The output must hold a number. If the procedure leaves @no_results_total as
                // NULL, the value comes back as DBNull, and Convert.ToInt32 throws
                // InvalidCastException.
                totalResults = Convert.ToInt32(arParms[6].Value);
                return ds;
            }
            catch
            {
                throw;

            }

        }

        /// <summary>
        /// Passes the table name as the only argument value of stp_GetTableDatas, using the
        /// overload that takes a procedure name and values. GetAcctNum and GetSiteData make the
        /// identical call, so the three methods differ only in name.
        /// </summary>
        public DataSet GetAnyTable(String TableName)
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, "stp_GetTableDatas", TableName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs stp_AccStatus with no parameters and returns its rows as a DataSet.
        /// </summary>
        public DataSet RetriveAccStatusDescription()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AccStatus");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passes the module name as the single argument value of stp_Reports, using the same
        /// name-and-values overload as GetAnyTable.
        /// </summary>
        public DataSet RptCard(String ModuleName)
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, "stp_Reports", ModuleName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs stp_GetPrompts with no parameters. RetrivePrompts and GetPromptsData call the
        /// separate procedures stp_VerifyPrompts and stp_AllPromptsDatas.
        /// </summary>
        public DataSet GetPrompts()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetPrompts");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs stp_ProductionResCode with no parameters. RetriveQtyResDescription does the same
        /// with stp_QtyResCode.
        /// </summary>
        public DataSet RetriveProResDescription()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_ProductionResCode");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs stp_AccountReprice. This is a different procedure from the stp_GetTableDatas call
        /// that GetAcctNum makes, despite the similar names.
        /// </summary>
        public DataSet GetAccNum()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AccountReprice");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs the same stp_AllCardDatas procedure as GetTable, with no parameters. The only
        /// difference is that this call states CommandType.StoredProcedure explicitly.
        /// </summary>
        public DataSet GetCardNum()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AllCardDatas");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs stp_AllMaintenceCardDatas. GetMaintenAcctCardNum below calls a separately named
        /// procedure, stp_AllCardMainTenDatas.
        /// </summary>
        public DataSet GetMaintceCardNum()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AllMaintenceCardDatas");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetMaintenAcctCardNum()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AllCardMainTenDatas");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passes a caller-built parameter array to stp_AllCardTypeDatas unchanged. The caller sets
        /// the names, types and directions, and can read any output values from its own array after
        /// the call returns.
        /// </summary>
        public DataSet GetCardtypeNum(SqlParameter[] arParms)
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AllCardTypeDatas", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves one card from a positional string array of at least 65 entries (indexes 0–64) and
        /// returns the procedure's return value as a string. The 66-slot array is filled sparsely:
        /// slots 16, 18, 20, 21, 23, 25, 26, 28, 30, 31, 33, 50–52 and 56 are never assigned, and
        /// the matching input entries are never read. ImportSaveCardInfo builds the same layout for
        /// another procedure.
        /// </summary>
        public string SaveCardInfo(String[] arInputParms)
        {
            try
            {
                SqlParameter[] arParms = null;
                arParms = new SqlParameter[66];
                arParms[0] = new SqlParameter("@CardNumber", SqlDbType.VarChar);
                arParms[0].Value = arInputParms[0];
                arParms[1] = new SqlParameter("@Name", SqlDbType.VarChar);
                arParms[1].Value = arInputParms[1];
                arParms[2] = new SqlParameter("@Odometer", SqlDbType.VarChar);
                arParms[2].Value = arInputParms[2];
                arParms[3] = new SqlParameter("@StatCode", SqlDbType.VarChar);
                arParms[3].Value = arInputParms[3];
                arParms[4] = new SqlParameter("@ExpDate", SqlDbType.DateTime);
                // If entry 4 is null, the parameter's Value is never set. If it is an empty
                // string, Value becomes C# null rather than DBNull.Value. Any other text is passed
                // as the string itself, and ADO.NET converts it to DateTime when the command runs.
                if (arInputParms[4] != null)
                {
                    if (arInputParms[4].ToString() != "")
                    {
                        arParms[4].Value = arInputParms[4];
                    }
                    else
                    {
                        arParms[4].Value = null;
                    }
                }
                arParms[5] = new SqlParameter("@ShortName", SqlDbType.VarChar);
                arParms[5].Value = arInputParms[5];
                arParms[6] = new SqlParameter("@AcctNum", SqlDbType.VarChar);
                arParms[6].Value = arInputParms[6];
                arParms[7] = new SqlParameter("@AllowMiscEntry", SqlDbType.Bit);
                // Convert.ToBoolean on a string accepts only "True" or "False", in any letter
                // case. A null entry gives false, and "1" or "yes" throws FormatException. The
                // same rule applies to entries 8, 42, 43, 45, 46 and 49.
                arParms[7].Value = Convert.ToBoolean(arInputParms[7]);
                arParms[8] = new SqlParameter("@AllowOdomEntry", SqlDbType.Bit);
                arParms[8].Value = Convert.ToBoolean(arInputParms[8]);
                arParms[9] = new SqlParameter("@MonthAlloc", SqlDbType.VarChar);
                arParms[9].Value = arInputParms[9];
                arParms[10] = new SqlParameter("@DailyAlloc", SqlDbType.VarChar);
                arParms[10].Value = arInputParms[10];
                arParms[11] = new SqlParameter("@ReasonCode", SqlDbType.VarChar);
                arParms[11].Value = arInputParms[11];
                arParms[12] = new SqlParameter("@ProdRestrictCode", SqlDbType.VarChar);
                arParms[12].Value = arInputParms[12];
                arParms[13] = new SqlParameter("@QtyRestrictCode", SqlDbType.VarChar);
                arParms[13].Value = arInputParms[13];
                arParms[14] = new SqlParameter("@CardType", SqlDbType.VarChar);
                arParms[14].Value = arInputParms[14];
                arParms[15] = new SqlParameter("@Pin", SqlDbType.VarChar);
                arParms[15].Value = arInputParms[15];
                arParms[17] = new SqlParameter("@PromptSeq", SqlDbType.VarChar);
                arParms[17].Value = arInputParms[17];

                arParms[19] = new SqlParameter("@Verify1LetterCode", SqlDbType.VarChar);
                arParms[19].Value = arInputParms[19];
                arParms[22] = new SqlParameter("@Verify1Data", SqlDbType.VarChar);
                arParms[22].Value = arInputParms[22];

                arParms[24] = new SqlParameter("@Verify2LetterCode", SqlDbType.VarChar);
                arParms[24].Value = arInputParms[24];
                arParms[27] = new SqlParameter("@Verify2Data", SqlDbType.VarChar);
                arParms[27].Value = arInputParms[27];
                arParms[29] = new SqlParameter("@Verify3LetterCode", SqlDbType.VarChar);
                arParms[29].Value = arInputParms[29];
                arParms[32] = new SqlParameter("@Verify3Data", SqlDbType.VarChar);
                arParms[32].Value = arInputParms[32];

                arParms[34] = new SqlParameter("@User1", SqlDbType.VarChar);
                arParms[34].Value = arInputParms[34];
                arParms[35] = new SqlParameter("@User2", SqlDbType.VarChar);
                arParms[35].Value = arInputParms[35];
                arParms[36] = new SqlParameter("@CKWarningOdom", SqlDbType.VarChar);
                arParms[36].Value = arInputParms[36];
                arParms[37] = new SqlParameter("@CKNoFuelOdom", SqlDbType.VarChar);
                arParms[37].Value = arInputParms[37];
                arParms[38] = new SqlParameter("@CKMethod", SqlDbType.VarChar);
                arParms[38].Value = arInputParms[38];
                arParms[39] = new SqlParameter("@CKDailyLimit", SqlDbType.VarChar);
                arParms[39].Value = arInputParms[39];
                arParms[40] = new SqlParameter("@CKLowerOdom", SqlDbType.VarChar);
                arParms[40].Value = arInputParms[40];
                arParms[41] = new SqlParameter("@CKUpperOdom", SqlDbType.VarChar);
                arParms[41].Value = arInputParms[41];
                arParms[42] = new SqlParameter("@Modified", SqlDbType.Bit);
                arParms[42].Value = Convert.ToBoolean(arInputParms[42]);
                arParms[43] = new SqlParameter("@Update", SqlDbType.Bit);
                arParms[43].Value = Convert.ToBoolean(arInputParms[43]);
                arParms[44] = new SqlParameter("@Memo", SqlDbType.VarChar);
                arParms[44].Value = arInputParms[44];
                arParms[45] = new SqlParameter("@SecondLanguage", SqlDbType.Bit);
                arParms[45].Value = Convert.ToBoolean(arInputParms[45]);
                arParms[46] = new SqlParameter("@New", SqlDbType.Bit);
                arParms[46].Value = Convert.ToBoolean(arInputParms[46]);
                arParms[47] = new SqlParameter("@EstMPG", SqlDbType.VarChar);
                arParms[47].Value = arInputParms[47];
                arParms[48] = new SqlParameter("@MPGRange", SqlDbType.VarChar);
                arParms[48].Value = arInputParms[48];
                arParms[49] = new SqlParameter("@InvalOnBadPin", SqlDbType.Bit);
                arParms[49].Value = Convert.ToBoolean(arInputParms[49]);

                arParms[53] = new SqlParameter("@UserName", SqlDbType.VarChar);
                arParms[53].Value = arInputParms[53];
                arParms[54] = new SqlParameter("@FuelZoneId", SqlDbType.VarChar);
                arParms[54].Value = arInputParms[54];
                // @Mode is declared Char without a size. The value is passed through as given, and
                // its meaning is left to the procedure.
                arParms[55] = new SqlParameter("@Mode", SqlDbType.Char);
                arParms[55].Value = arInputParms[55];

                arParms[57] = new SqlParameter("@LastDate", SqlDbType.DateTime);
                arParms[57].Value = arInputParms[57];

                // Slot 58 holds the procedure's return value, not an input, so from here on the
                // input index is one lower than the slot. For example, arInputParms[58] feeds
                // @Note in slot 59, and arInputParms[64] feeds @IsExpDate in slot 65.
                arParms[58] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                arParms[58].Direction = ParameterDirection.ReturnValue;

                arParms[59] = new SqlParameter("@Note", SqlDbType.VarChar);
                arParms[59].Value = arInputParms[58];
                arParms[60] = new SqlParameter("@IsGlobalCard", SqlDbType.Bit);
                // @IsGlobalCard, @IsChipKey, @AllSites and @IsExpDate are Bit parameters that
                // receive the raw strings. The Bit entries above are converted with
                // Convert.ToBoolean in C# first, but for these four ADO.NET does the conversion
                // when the command executes.
                arParms[60].Value = arInputParms[59];

                // The timestamp is sent as BigInt from the raw string. As with the Bit entries
                // just above, ADO.NET converts it when the command runs.
                arParms[61] = new SqlParameter("@inChgTimeStamp", SqlDbType.BigInt);
                arParms[61].Value = arInputParms[60];
                arParms[62] = new SqlParameter("@IsChipKey", SqlDbType.Bit);
                arParms[62].Value = arInputParms[61];
                arParms[63] = new SqlParameter("@AllSites", SqlDbType.Bit);
                arParms[63].Value = arInputParms[62];
                arParms[64] = new SqlParameter("@Type", SqlDbType.VarChar);
                arParms[64].Value = arInputParms[63];
                arParms[65] = new SqlParameter("@IsExpDate", SqlDbType.Bit);
                arParms[65].Value = arInputParms[64];


                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveCardInfo", arParms);

                // The return value is filled in only after ExecuteNonQuery finishes.
                // Convert.ToString turns null or DBNull into an empty string, so callers get ""
                // rather than null when no value was set.
                return Convert.ToString(arParms[58].Value);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the prompt sequence and three letter-code/data pairs for one card through
        /// stp_UpdateVerifyPrompts, and returns any rows it selects. The card id is the first
        /// argument but the last array slot. Stored-procedure parameters are bound by name, so the
        /// array order does not affect which value reaches which parameter.
        /// </summary>
        public DataSet UpdateCardVerifyPrompts(string cardId, string promptSeq, string verifyLetter1,
             string verifyData1, string verifyLetter2, string verifyData2, string verifyLetter3, string verifyData3)
        {
            try
            {
                SqlParameter[] arParms = null;

                arParms = new SqlParameter[8];

                arParms[0] = new SqlParameter("@PromptSeq", SqlDbType.VarChar);
                arParms[0].Value = promptSeq;
                arParms[1] = new SqlParameter("@Verify1LetterCode", SqlDbType.VarChar);
                arParms[1].Value = verifyLetter1;
                arParms[2] = new SqlParameter("@Verify1Data", SqlDbType.VarChar);
                arParms[2].Value = verifyData1;
                arParms[3] = new SqlParameter("@Verify2LetterCode", SqlDbType.VarChar);
                arParms[3].Value = verifyLetter2;
                arParms[4] = new SqlParameter("@Verify2Data", SqlDbType.VarChar);
                arParms[4].Value = verifyData2;
                arParms[5] = new SqlParameter("@Verify3LetterCode", SqlDbType.VarChar);
                arParms[5].Value = verifyLetter3;
                arParms[6] = new SqlParameter("@Verify3Data", SqlDbType.VarChar);
                arParms[6].Value = verifyData3;
                arParms[7] = new SqlParameter("@CardNumber", SqlDbType.VarChar);
                arParms[7].Value = cardId;

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_UpdateVerifyPrompts", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public DataSet UpdateChipKeyConfiguration(string cardId, string noFuelLimitOdo,
            string warnLimit, string lowerOdo, string UpperOdo, string dailyLimit,
             string ckMethod)
        {
            try
            {
                SqlParameter[] arParms = null;

                arParms = new SqlParameter[7];

                arParms[0] = new SqlParameter("@CardNumber", SqlDbType.VarChar);
                arParms[0].Value = cardId;
                arParms[1] = new SqlParameter("@CKWarningOdom", SqlDbType.VarChar);
                arParms[1].Value = warnLimit;
                arParms[2] = new SqlParameter("@CKNoFuelOdom", SqlDbType.VarChar);
                arParms[2].Value = noFuelLimitOdo;
                arParms[3] = new SqlParameter("@CKMethod", SqlDbType.VarChar);
                arParms[3].Value = ckMethod;
                arParms[4] = new SqlParameter("@CKDailyLimit", SqlDbType.VarChar);
                arParms[4].Value = dailyLimit;
                arParms[5] = new SqlParameter("@CKLowerOdom", SqlDbType.VarChar);
                arParms[5].Value = lowerOdo;
                arParms[6] = new SqlParameter("@CKUpperOdom", SqlDbType.VarChar);
                arParms[6].Value = UpperOdo;

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_UpdateChipKeyPrompts", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Runs stp_SiteCardRelationship with a parameter array built entirely by the caller, who
        /// is responsible for every name, type and value.
        /// </summary>
        public DataSet InsertCardSite(SqlParameter[] arParmsSiteCard)
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, System.Data.CommandType.StoredProcedure, "stp_SiteCardRelationship", arParmsSiteCard);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Runs stp_GetCardType with no parameters and returns its rows.
        /// </summary>
        public DataSet GetCardType()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetCardType");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetCardsCount(String sActNumber)
        {
            try
            {
                SqlParameter p1 = new SqlParameter("@vAccountId", sActNumber);

                return SqlHelper.ExecuteDataset(_ConnString, System.Data.CommandType.StoredProcedure, "stp_GetCardCount", p1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs stp_GetReasonability with no parameters and returns its rows.
        /// </summary>
        public DataSet GetReasonability()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetReasonability");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet RetriveQtyResDescription()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_QtyResCode");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// The four chip-key lookups each call their own parameterless procedure: lower odometer
        /// limits here, then the high limit, the method and the daily limits.
        /// </summary>
        public DataSet GetCKLowerOdom()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetChipKeyOdoLimits");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetCKHighOdom()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetChipKeyOdoHigh");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetCKMethod()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetChipKeyMethod");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetCKDaily()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetChipKeyDailyLimits");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs stp_VerifyPrompts, which is separate from the prompt procedures behind GetPrompts
        /// and GetPromptsData.
        /// </summary>
        public DataSet RetrivePrompts()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_VerifyPrompts");
            }
            catch (Exception ex)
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
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Runs stp_UpdateCards with a caller-built parameter array. The method adds or checks
        /// nothing.
        /// </summary>
        public DataSet UpdateCards(SqlParameter[] arParms)
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_UpdateCards", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends the card and site as VarChar and the user and IsDeleted flag as NVarChar. None has
        /// a declared size, so each size comes from its value. DeleteCardsCardInfo below sends the
        /// same first three values without the flag, to a separate procedure.
        /// </summary>
        public DataSet DeleteCards(String sCardNum, String sSiteId, string userName, string IsDeleted)
        {
            try
            {
                SqlParameter[] arParms = null;
                arParms = new SqlParameter[4];
                arParms[0] = new SqlParameter("@CardNumber", SqlDbType.VarChar);
                arParms[0].Value = sCardNum;
                arParms[1] = new SqlParameter("@SiteId", SqlDbType.VarChar);
                arParms[1].Value = sSiteId;
                arParms[2] = new SqlParameter("@UserName", SqlDbType.NVarChar);
                arParms[2].Value = userName;
                arParms[3] = new SqlParameter("@IsDeleted", SqlDbType.NVarChar);
                arParms[3].Value = IsDeleted;

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_DeleteCards", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public DataSet DeleteCardsCardInfo(String sCardNum, String sSiteId, string userName)
        {
            try
            {
                SqlParameter[] arParms = null;
                arParms = new SqlParameter[3];
                arParms[0] = new SqlParameter("@CardNumber", SqlDbType.VarChar);
                arParms[0].Value = sCardNum;
                arParms[1] = new SqlParameter("@SiteId", SqlDbType.VarChar);
                arParms[1].Value = sSiteId;
                arParms[2] = new SqlParameter("@UserName", SqlDbType.NVarChar);
                arParms[2].Value = userName;

                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_DeleteCards_CardInfo", arParms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Makes the same stp_GetTableDatas call as GetAnyTable and GetSiteData, passing the table
        /// name as the only argument value.
        /// </summary>
        public DataSet GetAcctNum(String TableName)
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, "stp_GetTableDatas", TableName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public DataSet GetSiteData(String TableName)
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, "stp_GetTableDatas", TableName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns one page of site details and the total count through totalResults.
        /// PHOENIXSQLLITE sends empty bounds to the Lite procedure. PHOENIXSQL computes the bounds
        /// inside its branch: for example, page 1 with size 25 gives 26 to 50. The count is read
        /// from output slot 5 once the chosen procedure has run.
        /// </summary>
        public DataSet GetSiteDetailsForCardUtilities(int currentPageIndex, int pageSize, out int totalResults, String sGroupId, String sortBy, String sortDirection)
        {
            try
            {
                SqlParameter[] arParms = null;
                DataSet ds = new DataSet();

                DataSet systemNameds = GetSystemName();

                if (systemNameds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    arParms = new SqlParameter[6];
                    arParms[0] = new SqlParameter("@vGroupID", sGroupId);
                    arParms[1] = new SqlParameter("@vSortBy", sortBy);
                    arParms[2] = new SqlParameter("@vSortDirection", sortDirection);
                    arParms[3] = new SqlParameter("@Start_Record", "");
                    arParms[4] = new SqlParameter("@End_Record", "");
                    arParms[5] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[5].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_GetSiteDetailsForCardUtilities", arParms);
                }
                else if (systemNameds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    int Start_Record = currentPageIndex * pageSize + 1;   // currentPageIndex starts from 0  , *50 
                    int End_Record = (currentPageIndex * pageSize) + pageSize;
                    arParms = new SqlParameter[6];
                    arParms[0] = new SqlParameter("@vGroupID", sGroupId);
                    arParms[1] = new SqlParameter("@vSortBy", sortBy);
                    arParms[2] = new SqlParameter("@vSortDirection", sortDirection);
                    arParms[3] = new SqlParameter("@Start_Record", Start_Record);
                    arParms[4] = new SqlParameter("@End_Record", End_Record);
                    arParms[5] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[5].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSiteDetailsForCardUtilities", arParms);
                }
                // The same rule applies here as in the other paged methods: if the procedure
                // returns NULL for the count, the value is DBNull and Convert.ToInt32 throws
                // InvalidCastException.
                totalResults = Convert.ToInt32(arParms[5].Value);
                return ds;
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetSiteIdForCardUpdateAndBackup(String sGroupId)
        {
            try
            {
                SqlParameter param1 = new SqlParameter("@vGroupID", sGroupId);
                return SqlHelper.ExecuteDataset(_ConnString, System.Data.CommandType.StoredProcedure, "stp_GetSiteidForGroup", param1);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Calls stp_GetSites through the name-only overload. GetCardSites runs the same procedure
        /// through the CommandType overload.
        /// </summary>
        public DataSet GetSites()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, "stp_GetSites");
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetSitesForCards(string cardNumber)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[1];
                arParms[0] = new SqlParameter("@sCardId", cardNumber);
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSitesForCards", arParms);
            }
            catch
            {
                throw;
            }
        }

        public int SaveSiteIdForCardUpdate(string siteID, string userName)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[3];
                arParms[0] = new SqlParameter("@vSiteId", siteID);
                arParms[1] = new SqlParameter("@iUserId", userName);
                arParms[2] = new SqlParameter("@iReturnVal", SqlDbType.Int);
                arParms[2].Direction = ParameterDirection.ReturnValue;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveSiteIdForUpdateCard", arParms);
                return Convert.ToInt32(arParms[2].Value);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs the import for the site first and only then writes the audit entry. If the import
        /// throws, the exception leaves the method before the audit step. An audit failure cannot
        /// fail the import, because ImportFileAuditTrail discards its own exceptions.
        /// </summary>
        public DataSet ImportcardsFromFSC(string siteID, string sUserName, string sType)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[2];
                arParms[0] = new SqlParameter("@vSiteId", siteID);

                DataSet ds = new DataSet();
                ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_ImportCardFromFsc", arParms);
                ImportFileAuditTrail(sUserName, siteID, sType);
                return ds;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Records who ran which kind of import for a site. The VarChar sizes are 400, 40 and 100,
        /// so longer values are sent as their first characters up to those limits.
        /// </summary>
        private void ImportFileAuditTrail(string sUserName, String sSiteId, String sType)
        {
            try
            {
                SqlParameter[] arParms = null;

                arParms = new SqlParameter[3];
                arParms[0] = new SqlParameter("@vSiteID", SqlDbType.VarChar, 400);
                arParms[0].Value = sSiteId;
                arParms[1] = new SqlParameter("@vType", SqlDbType.VarChar, 40);
                arParms[1].Value = sType;
                arParms[2] = new SqlParameter("@vUserName", SqlDbType.VarChar, 100);
                arParms[2].Value = sUserName;

                // Any exception from this insert is caught and dropped by the empty catch below. A
                // failed audit write is therefore invisible to ImportcardsFromFSC and its caller.
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_ImportSiteCardAuditTrail", arParms);

            }
            catch
            {

            }
        }

        /// <summary>
        /// Always sends numeric bounds, with no system-type branch. For example, page 3 with size
        /// 10 requests records 31 to 40. The total count comes back through output slot 4 and is
        /// read only after the procedure has run.
        /// </summary>
        public DataSet GetStatusOfTheCardUpdate(int currentPageIndex, int pageSize, out int totalResults, string userName, string siteId)
        {
            try
            {
                DataSet ds = new DataSet();
                int Start_Record = currentPageIndex * pageSize + 1;   // currentPageIndex starts from 0  , *50 
                int End_Record = (currentPageIndex * pageSize) + pageSize;
                // create the parameters...
                SqlParameter[] arParms = new SqlParameter[5];
                arParms[0] = new SqlParameter("@iUserId", userName);
                arParms[1] = new SqlParameter("@SiteId", siteId);
                arParms[2] = new SqlParameter("@Start_Record", Start_Record);
                arParms[3] = new SqlParameter("@End_Record", End_Record);
                arParms[4] = new SqlParameter("@no_results_total", SqlDbType.Int);
                arParms[4].Direction = ParameterDirection.Output;

                ds = SqlHelper.ExecuteDataset(_ConnString, System.Data.CommandType.StoredProcedure, "stp_GetStausOfCardUpdate", arParms);

                totalResults = Convert.ToInt32(arParms[4].Value);
                return ds;

            }
            catch
            {
                throw;
            }
        }

        public int SaveSiteIdForResendCard(string siteID, string userName)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[3];
                arParms[0] = new SqlParameter("@vSiteId", siteID);
                arParms[1] = new SqlParameter("@iUserId", userName);
                arParms[2] = new SqlParameter("@iReturnVal", SqlDbType.Int);
                arParms[2].Direction = ParameterDirection.ReturnValue;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveSiteIdForResendCard", arParms);
                return Convert.ToInt32(arParms[2].Value);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Pages through resend status with the same bounds arithmetic as GetStatusOfTheCardUpdate.
        /// For example, page 0 with size 50 requests records 1 to 50. The count is read from output
        /// slot 4 after the call.
        /// </summary>
        public DataSet GetStatusOfTheResendCard(int currentPageIndex, int pageSize, out int totalResults, string userName, string siteID)
        {
            try
            {

                DataSet ds = new DataSet();
                int Start_Record = currentPageIndex * pageSize + 1;   // currentPageIndex starts from 0  , *50 
                int End_Record = (currentPageIndex * pageSize) + pageSize;

                // create the parameters...
                SqlParameter[] arParms = new SqlParameter[5];
                arParms[0] = new SqlParameter("@iUserId", userName);
                arParms[1] = new SqlParameter("@SiteId", siteID);
                arParms[2] = new SqlParameter("@Start_Record", Start_Record);
                arParms[3] = new SqlParameter("@End_Record", End_Record);
                arParms[4] = new SqlParameter("@no_results_total", SqlDbType.Int);
                arParms[4].Direction = ParameterDirection.Output;

                ds = SqlHelper.ExecuteDataset(_ConnString, System.Data.CommandType.StoredProcedure, "stp_GetStausOfResendCard", arParms);

                totalResults = Convert.ToInt32(arParms[4].Value);
                return ds;

            }
            catch
            {
                throw;
            }
        }

        public int SaveCardBackupRestoreRequest(string sSiteID, string sUserName, string sType)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[4];
                arParms[0] = new SqlParameter("@vSiteId", sSiteID);
                arParms[1] = new SqlParameter("@vUserId", sUserName);
                arParms[2] = new SqlParameter("@cBackupOrRestore", sType);
                arParms[3] = new SqlParameter("@iReturnVal", SqlDbType.Int);
                arParms[3].Direction = ParameterDirection.ReturnValue;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_SaveCardBackupRestoreRequest", arParms);
                return Convert.ToInt16(arParms[3].Value);

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Filters status rows by user, type and site, and pages them with the shared bounds
        /// formula. For example, page 4 with size 20 requests records 81 to 100. The total count is
        /// read from slot 5 once the dataset has been produced.
        /// </summary>
        public DataSet GetStatusOfCardBackupRestore(int currentPageIndex, int pageSize, out int totalResults, string sType, string sUserName, string siteID)
        {
            try
            {
                DataSet ds = new DataSet();
                int Start_Record = currentPageIndex * pageSize + 1;   // currentPageIndex starts from 0  , *50 
                int End_Record = (currentPageIndex * pageSize) + pageSize;
                SqlParameter[] arParms = new SqlParameter[6];
                arParms[0] = new SqlParameter("@vUserId", sUserName);
                arParms[1] = new SqlParameter("@vType", sType);
                arParms[2] = new SqlParameter("@vSiteId", siteID);
                arParms[3] = new SqlParameter("@Start_Record", Start_Record);
                arParms[4] = new SqlParameter("@End_Record", End_Record);
                arParms[5] = new SqlParameter("no_results_total", SqlDbType.Int);
                arParms[5].Direction = ParameterDirection.Output;


                ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetStatusOfCardBackupRestore", arParms);

                totalResults = Convert.ToInt32(arParms[5].Value);
                return ds;

            }
            catch
            {
                throw;
            }
        }

        public int ClearAllCardBackupRestoreRequests(string type, string userName)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[2];
                arParms[0] = new SqlParameter("@cType", type);
                arParms[1] = new SqlParameter("@vUserId", userName);

                return SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_ClearAllCardBckupRequests", arParms);

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Calls the same stp_CheckSystemSettings procedure as the string constructor, but queries
        /// the database on every call instead of storing the result in a field. Null converts to
        /// false.
        /// </summary>
        public bool IsCalculatedMPG(String sCalculatedMPG)
        {

            try
            {
                SqlParameter p1 = new SqlParameter("@vPageName", sCalculatedMPG);
                return Convert.ToBoolean(SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_CheckSystemSettings", p1));
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetCardConfig(string sSiteId, string sCardNumber)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[2];
                arParms[0] = new SqlParameter("@vSiteID", sSiteId);
                arParms[1] = new SqlParameter("@vCardId", sCardNumber);
                return SqlHelper.ExecuteDataset(_ConnString, System.Data.CommandType.StoredProcedure, "stp_VerifyChipKeyStatus", arParms);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Both numbers are parsed with Convert.ToInt32 before the call, so "25" becomes 25, a null
        /// entry becomes 0, and empty or non-numeric text throws FormatException before the
        /// database is reached. The int values make ADO.NET infer Int parameters. The method
        /// returns the affected-row count.
        /// </summary>
        public int ApplyCalculatedMPGtoAll(String cardType, String estimatedMPG, String mpgRange)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[3];
                arParms[0] = new SqlParameter("@cCardType", cardType);
                arParms[1] = new SqlParameter("@iEstMPG", Convert.ToInt32(estimatedMPG));
                arParms[2] = new SqlParameter("@iMPGRange", Convert.ToInt32(mpgRange));
                return SqlHelper.ExecuteNonQuery(_ConnString, System.Data.CommandType.StoredProcedure, "stp_ApplyCalculatedMPGtoAll", arParms);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns one page of card rows and the total count. PHOENIXSQLLITE sends empty bounds to
        /// stp_PLite_AllCardDatas. PHOENIXSQL sends computed bounds to stp_AllCardDatas: for
        /// example, page 2 with size 100 gives 201 to 300. The count set to zero in each branch is
        /// replaced by the value read from output slot 7 after the call.
        /// </summary>
        public DataSet GetCardInfo(int currentPageindex, int pageSize, out int totalResults, string sGroupId, String sAccountNumber, string sCardType, string sortBy, string sortDirection)
        {
            try
            {
                SqlParameter[] arParms = null;
                DataSet ds = new DataSet();

                DataSet systemNameds = GetSystemName();
                if (systemNameds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    totalResults = 0;
                    arParms = new SqlParameter[8];
                    arParms[0] = new SqlParameter("@vGroupId", sGroupId);
                    arParms[1] = new SqlParameter("@vAccountNumber", sAccountNumber);
                    arParms[2] = new SqlParameter("@vCardType", sCardType);
                    arParms[3] = new SqlParameter("@vSortBy", sortBy);
                    arParms[4] = new SqlParameter("@vSortDirection", sortDirection);
                    arParms[5] = new SqlParameter("@start_record", "");
                    arParms[6] = new SqlParameter("@end_record", "");
                    arParms[7] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[7].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_PLite_AllCardDatas", arParms);
                }
                else if (systemNameds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    int Start_Record = currentPageindex * pageSize + 1;   // currentPageIndex starts 
                    int End_Record = (currentPageindex * pageSize) + pageSize;
                    totalResults = 0;
                    arParms = new SqlParameter[8];
                    arParms[0] = new SqlParameter("@vGroupId", sGroupId);
                    arParms[1] = new SqlParameter("@vAccountNumber", sAccountNumber);
                    arParms[2] = new SqlParameter("@vCardType", sCardType);
                    arParms[3] = new SqlParameter("@vSortBy", sortBy);
                    arParms[4] = new SqlParameter("@vSortDirection", sortDirection);
                    arParms[5] = new SqlParameter("@start_record", Start_Record);
                    arParms[6] = new SqlParameter("@end_record", End_Record);
                    arParms[7] = new SqlParameter("@no_results_total", SqlDbType.Int);
                    arParms[7].Direction = ParameterDirection.Output;
                    ds = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_AllCardDatas", arParms);
                }
                totalResults = Convert.ToInt32(arParms[7].Value);
                return ds;

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns an open SqlDataReader, so the caller owns it and must close or dispose it when
        /// finished. There is no try block, so any exception from the lookup reaches the caller
        /// directly.
        /// </summary>
        public System.Data.SqlClient.SqlDataReader CheckForReasonCodeDup(String productID)
        {


            SqlParameter[] arParms = null;


            arParms = new SqlParameter[1];
            arParms[0] = new SqlParameter("@ProdId", SqlDbType.NVarChar);
            arParms[0].Value = productID;
            return SqlHelper.ExecuteReader(_ConnString, "stp_CheckForReasonCodeDup", arParms);
        }

        public DataSet LoadCardInfo(String grpID)
        {
            try
            {
                SqlParameter[] arParms = null;

                arParms = new SqlParameter[1];
                arParms[0] = new SqlParameter("@vGroupId", SqlDbType.NVarChar);
                arParms[0].Value = grpID;


                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_LoadCardInfo", arParms);
            }
            catch
            {
                throw;

            }
        }

        /// <summary>
        /// Runs the same stp_GetSites procedure as GetSites, through the CommandType overload.
        /// </summary>
        public DataSet GetCardSites()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetSites");
            }
            catch
            {
                throw;
            }
        }

        public DataTable ImportCardsFromBackupFile(String sSiteId)
        {
            try
            {
                // Every column is created with the default string type, so each value stored below
                // ends up as text. None of the columns carries a typed number or date.
                DataTable dtCardInfo = new DataTable();
                dtCardInfo.Columns.Add(new DataColumn("CardNumber"));
                dtCardInfo.Columns.Add(new DataColumn("StatCode"));
                dtCardInfo.Columns.Add(new DataColumn("MiscEntry"));
                dtCardInfo.Columns.Add(new DataColumn("OdomEntry"));
                dtCardInfo.Columns.Add(new DataColumn("CardType"));
                dtCardInfo.Columns.Add(new DataColumn("SecondLanguage"));
                dtCardInfo.Columns.Add(new DataColumn("Account"));
                dtCardInfo.Columns.Add(new DataColumn("Sys2Acct"));
                dtCardInfo.Columns.Add(new DataColumn("ExpDate"));
                dtCardInfo.Columns.Add(new DataColumn("MonthAlloc"));
                dtCardInfo.Columns.Add(new DataColumn("DailyAlloc"));
                dtCardInfo.Columns.Add(new DataColumn("Pin"));
                dtCardInfo.Columns.Add(new DataColumn("Odometer"));
                dtCardInfo.Columns.Add(new DataColumn("ReasonCode"));
                dtCardInfo.Columns.Add(new DataColumn("ProductRestrictCode"));
                dtCardInfo.Columns.Add(new DataColumn("QtyRestrictCode"));
                dtCardInfo.Columns.Add(new DataColumn("ShortName"));
                dtCardInfo.Columns.Add(new DataColumn("CKWarningOdom"));
                dtCardInfo.Columns.Add(new DataColumn("CKNoFuelOdom"));
                dtCardInfo.Columns.Add(new DataColumn("CKDailyLimit"));
                dtCardInfo.Columns.Add(new DataColumn("CKLowerOdom"));
                dtCardInfo.Columns.Add(new DataColumn("CKUpperOdom"));
                dtCardInfo.Columns.Add(new DataColumn("CKMethod"));
                dtCardInfo.Columns.Add(new DataColumn("ChipKey"));
                dtCardInfo.Columns.Add(new DataColumn("Verify1LetterCode"));
                dtCardInfo.Columns.Add(new DataColumn("Verify1Data"));
                dtCardInfo.Columns.Add(new DataColumn("Verify2LetterCode"));
                dtCardInfo.Columns.Add(new DataColumn("Verify2Data"));
                dtCardInfo.Columns.Add(new DataColumn("Verify3LetterCode"));
                dtCardInfo.Columns.Add(new DataColumn("Verify3Data"));
                dtCardInfo.Columns.Add(new DataColumn("PromptSeq"));

                SqlParameter[] arParms = new SqlParameter[2];
                arParms[0] = new SqlParameter("@vSiteId", sSiteId);
                arParms[1] = new SqlParameter("@cUseAcctsOnSys", SqlDbType.Bit);
                arParms[1].Direction = ParameterDirection.Output;

                // The scalar result is the backup as XML text. Its ToString value is what gets
                // parsed below, so the procedure must return a non-null value.
                object output = SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_ImportCardsFromBackupFile", arParms);

                bool useAccounts = false;

                // Accounts are imported only when the procedure sets the output parameter to
                // true. Output values are available only after the command
                // has run, so this check has to follow the call.
                if (DBNull.Value != arParms[1].Value && Convert.ToBoolean(arParms[1].Value))
                    useAccounts = true;


                XmlDocument xmlDoc = new XmlDocument();
                // Setting XmlResolver to null before loading stops the parser from resolving any
                // external entity or DTD reference named in the returned text.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(output.ToString());

                XPathNavigator xmlNav = xmlDoc.CreateNavigator();
                // Only Record elements directly under a CardBackup root are visited, in document
                // order. xmlIterator.Current.Value gives each element's text content.
                XPathNodeIterator xmlIterator = xmlNav.Select("/CardBackup/Record");

                if (xmlIterator.Count > 0)
                {
                    int i = 0; string fileHeader = string.Empty; char[] headerChar = null;

                    while (xmlIterator.MoveNext())
                    {
                        string currentRecord = xmlIterator.Current.Value;

                        // The first record is treated as the header. Its second '/' segment,
                        // lowercased, becomes headerChar, and a letter's position there is that
                        // field's position in every later record. For example, header "H/ABd"
                        // gives {'a','b','d'}; then in record "12345/10000001/010125" the card
                        // number is segment 0, the mask is segment 1 and the expiry is segment 2.
                        if (i == 0)
                        {
                            fileHeader = currentRecord.Split('/')[1];
                            headerChar = fileHeader.ToLower().ToCharArray();
                            i = 1;
                        }
                        else
                        {
                            DataRow Cardrecord = dtCardInfo.NewRow();
                            string[] _arrDetails = currentRecord.Split('/');
                            // A record is decoded only when its first two segments are both
                            // non-empty. Otherwise every column stays empty, including Account, so
                            // the row is still added to the table below as a blank row.
                            if (!string.IsNullOrEmpty(_arrDetails[0]) && !string.IsNullOrEmpty(_arrDetails[1]))
                            {
                                //Populate Card Record
                                Cardrecord["CardNumber"] = headerChar.Contains('a') ? _arrDetails[Array.IndexOf<char>(headerChar, 'a')].Trim() : string.Empty;

                                // 'b' is read without a Contains check, so every header must
                                // include 'b'. Without it, IndexOf returns -1 and indexing the
                                // array throws IndexOutOfRangeException.
                                string statCodeMask = _arrDetails[Array.IndexOf<char>(headerChar, 'b')].Trim();
                                if (statCodeMask.Length == 8)
                                {
                                    // Only a mask of exactly eight characters is decoded.
                                    // Character 0 equal to '1' gives StatCode "04"; otherwise
                                    // character 1 equal to '1' gives "02"; otherwise the code is
                                    // "00". Characters 2 and 3 are copied as the misc and odometer
                                    // entry flags. For example, "10000001" gives "04", '0' and
                                    // '0'. A mask of any other length leaves these columns empty.
                                    Cardrecord["StatCode"] = statCodeMask.ToCharArray()[0] == '1' ? "04" : (statCodeMask.ToCharArray()[1] == '1' ? "02" : "00");
                                    Cardrecord["MiscEntry"] = statCodeMask.ToCharArray()[2];
                                    Cardrecord["OdomEntry"] = statCodeMask.ToCharArray()[3];

                                    // The last four mask characters set type, language and
                                    // account. "0001" and "1001" give type 'S' with language '0'
                                    // and '1'. "0010" and "1010" give 'D' the same way, and "0011"
                                    // gives 'V'. "0100" sets only Account to '1'. Any other
                                    // pattern leaves all three empty. For example, "10000001" ends
                                    // in "0001", giving 'S', '0', '0'.
                                    switch (statCodeMask.Substring(4, 4))
                                    {
                                        case "0001":
                                            Cardrecord["CardType"] = 'S';
                                            Cardrecord["SecondLanguage"] = '0';
                                            Cardrecord["Account"] = '0';
                                            break;
                                        case "1001":
                                            Cardrecord["CardType"] = 'S';
                                            Cardrecord["SecondLanguage"] = '1';
                                            Cardrecord["Account"] = '0';
                                            break;
                                        case "0010":
                                            Cardrecord["CardType"] = 'D';
                                            Cardrecord["SecondLanguage"] = '0';
                                            Cardrecord["Account"] = '0';
                                            break;
                                        case "1010":
                                            Cardrecord["CardType"] = 'D';
                                            Cardrecord["SecondLanguage"] = '1';
                                            Cardrecord["Account"] = '0';
                                            break;
                                        case "0011":
                                            Cardrecord["CardType"] = 'V';
                                            Cardrecord["SecondLanguage"] = '0';
                                            Cardrecord["Account"] = '0';
                                            break;
                                        case "0100":
                                            Cardrecord["Account"] = '1';
                                            break;
                                    }
                                }

                                Cardrecord["Sys2Acct"] = headerChar.Contains('c') ? _arrDetails[Array.IndexOf<char>(headerChar, 'c')].Trim() : string.Empty;
                                // Two slashes are inserted into the raw field: at index 2, then at
                                // index 5 of the lengthened string. For example, "010125" becomes
                                // "01/0125" and then "01/01/25". A field shorter than four
                                // characters makes Insert throw ArgumentOutOfRangeException, which
                                // ends the whole import.
                                Cardrecord["ExpDate"] = headerChar.Contains('d') ? _arrDetails[Array.IndexOf<char>(headerChar, 'd')].Trim().Insert(2, "/").Insert(5, "/") : string.Empty;
                                // Allocations are parsed as Int64 and written back as text, which
                                // drops leading zeros: "000150" becomes "150". Empty or
                                // non-numeric text throws FormatException and stops the import at
                                // that record.
                                Cardrecord["MonthAlloc"] = headerChar.Contains('g') ? Convert.ToInt64(_arrDetails[Array.IndexOf<char>(headerChar, 'g')].Trim()).ToString() : string.Empty;
                                Cardrecord["DailyAlloc"] = headerChar.Contains('h') ? Convert.ToInt64(_arrDetails[Array.IndexOf<char>(headerChar, 'h')].Trim()).ToString() : string.Empty;
                                Cardrecord["Pin"] = headerChar.Contains('i') ? _arrDetails[Array.IndexOf<char>(headerChar, 'i')].Trim() : string.Empty;
                                Cardrecord["Odometer"] = headerChar.Contains('j') ? _arrDetails[Array.IndexOf<char>(headerChar, 'j')].Trim() : string.Empty;
                                Cardrecord["ReasonCode"] = headerChar.Contains('k') ? _arrDetails[Array.IndexOf<char>(headerChar, 'k')].Trim() : string.Empty;
                                Cardrecord["ProductRestrictCode"] = headerChar.Contains('l') ? _arrDetails[Array.IndexOf<char>(headerChar, 'l')].Trim() : string.Empty;
                                Cardrecord["QtyRestrictCode"] = headerChar.Contains('m') ? _arrDetails[Array.IndexOf<char>(headerChar, 'm')].Trim() : string.Empty;
                                Cardrecord["ShortName"] = headerChar.Contains('n') ? _arrDetails[Array.IndexOf<char>(headerChar, 'n')].Trim() : string.Empty;
                                Cardrecord["CKWarningOdom"] = headerChar.Contains('q') ? _arrDetails[Array.IndexOf<char>(headerChar, 'q')].Trim() : string.Empty;
                                Cardrecord["CKNoFuelOdom"] = headerChar.Contains('r') ? _arrDetails[Array.IndexOf<char>(headerChar, 'r')].Trim() : string.Empty;
                                Cardrecord["CKDailyLimit"] = headerChar.Contains('s') ? _arrDetails[Array.IndexOf<char>(headerChar, 's')].Trim() : string.Empty;
                                Cardrecord["CKLowerOdom"] = headerChar.Contains('t') ? _arrDetails[Array.IndexOf<char>(headerChar, 't')].Trim() : string.Empty;
                                // The upper odometer is read from the position right after the
                                // lower one, at the index of 't'. The letters u to z below are
                                // likewise read one position past their own index in headerChar.
                                Cardrecord["CKUpperOdom"] = headerChar.Contains('t') ? _arrDetails[Array.IndexOf<char>(headerChar, 't') + 1].Trim() : string.Empty;
                                Cardrecord["CKMethod"] = headerChar.Contains('u') ? _arrDetails[Array.IndexOf<char>(headerChar, 'u') + 1].Trim() : string.Empty;
                                // ChipKey is "1" only when the trimmed field after 'v' equals
                                // "00111111" exactly. Any other value gives "0", and the column
                                // stays empty when the header has no 'v'.
                                Cardrecord["ChipKey"] = headerChar.Contains('v') ? _arrDetails[Array.IndexOf<char>(headerChar, 'v') + 1].Trim() == "00111111" ? "1" : "0" : string.Empty;

                                // Each verify field is a one-character letter code followed by its
                                // data: for example, "A1234" gives letter code "A" and data
                                // "1234". An empty field makes Substring(0, 1) throw.
                                if (headerChar.Contains('w'))
                                {
                                    Cardrecord["Verify1LetterCode"] = _arrDetails[Array.IndexOf<char>(headerChar, 'w') + 1].Trim().Substring(0, 1);
                                    Cardrecord["Verify1Data"] = _arrDetails[Array.IndexOf<char>(headerChar, 'w') + 1].Trim().Substring(1);
                                }
                                if (headerChar.Contains('x'))
                                {
                                    Cardrecord["Verify2LetterCode"] = _arrDetails[Array.IndexOf<char>(headerChar, 'x') + 1].Trim().Substring(0, 1);
                                    Cardrecord["Verify2Data"] = _arrDetails[Array.IndexOf<char>(headerChar, 'x') + 1].Trim().Substring(1);
                                }
                                if (headerChar.Contains('y'))
                                {
                                    Cardrecord["Verify3LetterCode"] = _arrDetails[Array.IndexOf<char>(headerChar, 'y') + 1].Trim().Substring(0, 1);
                                    Cardrecord["Verify3Data"] = _arrDetails[Array.IndexOf<char>(headerChar, 'y') + 1].Trim().Substring(1);
                                }

                                // The prompt sequence follows the same one-past-the-letter rule as
                                // the fields after 't'. It is left empty when the header has no
                                // 'z'.
                                Cardrecord["PromptSeq"] = headerChar.Contains('z') ? _arrDetails[Array.IndexOf<char>(headerChar, 'z') + 1].Trim() : string.Empty;
                            }

                            //Importing CardNumers with Account on SYS1
                            if (Cardrecord["Account"].ToString().Equals("1"))
                            {
                                // Account records never reach the returned table. They are written
                                // through ImportAccounts when useAccounts is true and dropped
                                // otherwise. Rows whose Account is '0' or empty go to the else
                                // branch instead.
                                if (useAccounts)
                                {
                                    //Import the account on Sys1.
                                    ImportAccounts(Cardrecord);
                                }
                            }
                            else
                            {
                                // Only rows whose Account is not "1" are added, so the returned
                                // table can hold fewer rows than the XML had records.
                                dtCardInfo.Rows.Add(Cardrecord);
                            }
                        }
                    }
                }
                // If the XML held no records, or only the header, the table comes back with its
                // columns and no rows.
                return dtCardInfo;
            }
            catch
            {

                throw;

            }
        }

        private void ImportAccounts(DataRow drAccountInfo)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[16];
                arParms[0] = new SqlParameter("@vAccountNumber", drAccountInfo["CardNumber"].ToString());
                arParms[1] = new SqlParameter("@vStatCode", drAccountInfo["StatCode"].ToString());
                arParms[2] = new SqlParameter("@ExpDate", drAccountInfo["ExpDate"].ToString());
                arParms[3] = new SqlParameter("@MonthAlloc", drAccountInfo["MonthAlloc"].ToString());
                arParms[5] = new SqlParameter("@DailyAlloc", drAccountInfo["DailyAlloc"].ToString());
                arParms[6] = new SqlParameter("@ProdRestrictCode", drAccountInfo["ProductRestrictCode"].ToString());
                arParms[7] = new SqlParameter("@QtyRestrictCode", drAccountInfo["QtyRestrictCode"].ToString());
                arParms[8] = new SqlParameter("@ShortName", drAccountInfo["ShortName"].ToString());
                arParms[9] = new SqlParameter("@Verify1LetterCode", drAccountInfo["Verify1LetterCode"].ToString());
                arParms[10] = new SqlParameter("@Verify1Data", drAccountInfo["Verify1Data"].ToString());
                arParms[11] = new SqlParameter("@Verify2LetterCode", drAccountInfo["Verify2LetterCode"].ToString());
                arParms[12] = new SqlParameter("@Verify2Data", drAccountInfo["Verify2Data"].ToString());
                arParms[13] = new SqlParameter("@Verify3LetterCode", drAccountInfo["Verify3LetterCode"].ToString());
                arParms[14] = new SqlParameter("@Verify3Data", drAccountInfo["Verify3Data"].ToString());
                arParms[15] = new SqlParameter("@PromptSeq", drAccountInfo["PromptSeq"].ToString());

                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_ImportAccounts", arParms);
            }
            catch
            {
                throw;
            }
        }

        public int CheckCards(string sCardNo)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[2];
                arParms[0] = new SqlParameter("@vCardNo", SqlDbType.NVarChar);
                arParms[0].Value = sCardNo;
                arParms[1] = new SqlParameter("@iResult", SqlDbType.Int);
                arParms[1].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CheckCards", arParms);
                return Convert.ToInt16(arParms[1].Value);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Calls GetIs150ProductEnabled through the name-only overload and returns its rows for the
        /// caller to read.
        /// </summary>
        public DataSet ProductEnabled()
        {
            try
            {
                return SqlHelper.ExecuteDataset(_ConnString, "GetIs150ProductEnabled");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the same positional layout, unassigned slots and return-value handling as
        /// SaveCardInfo, but calls stp_ImportSaveCardInfo. It also converts both dates to DateTime
        /// in C# before sending them.
        /// </summary>
        public string ImportSaveCardInfo(String[] arInputParms)
        {
            try
            {
                SqlParameter[] arParms = null;
                arParms = new SqlParameter[66];
                arParms[0] = new SqlParameter("@CardNumber", SqlDbType.VarChar);
                arParms[0].Value = arInputParms[0];
                arParms[1] = new SqlParameter("@Name", SqlDbType.VarChar);
                arParms[1].Value = arInputParms[1];
                arParms[2] = new SqlParameter("@Odometer", SqlDbType.VarChar);
                arParms[2].Value = arInputParms[2];
                arParms[3] = new SqlParameter("@StatCode", SqlDbType.VarChar);
                arParms[3].Value = arInputParms[3];
                arParms[4] = new SqlParameter("@ExpDate", SqlDbType.DateTime);
                if (arInputParms[4] != null)
                {
                    if (arInputParms[4].ToString() != "")
                    {
                        // The expiry text is parsed with Convert.ToDateTime under the current
                        // culture, so a value such as "01/01/25" is read in that culture's day and
                        // month order. Unparsable text throws FormatException before any database
                        // work.
                        arParms[4].Value = Convert.ToDateTime(arInputParms[4]);
                    }
                    else
                    {
                        arParms[4].Value = null;
                    }
                }
                arParms[5] = new SqlParameter("@ShortName", SqlDbType.VarChar);
                arParms[5].Value = arInputParms[5];
                arParms[6] = new SqlParameter("@AcctNum", SqlDbType.VarChar);
                arParms[6].Value = arInputParms[6];
                arParms[7] = new SqlParameter("@AllowMiscEntry", SqlDbType.Bit);
                arParms[7].Value = Convert.ToBoolean(arInputParms[7]);
                arParms[8] = new SqlParameter("@AllowOdomEntry", SqlDbType.Bit);
                arParms[8].Value = Convert.ToBoolean(arInputParms[8]);
                arParms[9] = new SqlParameter("@MonthAlloc", SqlDbType.VarChar);
                arParms[9].Value = arInputParms[9];
                arParms[10] = new SqlParameter("@DailyAlloc", SqlDbType.VarChar);
                arParms[10].Value = arInputParms[10];
                arParms[11] = new SqlParameter("@ReasonCode", SqlDbType.VarChar);
                arParms[11].Value = arInputParms[11];
                arParms[12] = new SqlParameter("@ProdRestrictCode", SqlDbType.VarChar);
                arParms[12].Value = arInputParms[12];
                arParms[13] = new SqlParameter("@QtyRestrictCode", SqlDbType.VarChar);
                arParms[13].Value = arInputParms[13];
                arParms[14] = new SqlParameter("@CardType", SqlDbType.VarChar);
                arParms[14].Value = arInputParms[14];
                arParms[15] = new SqlParameter("@Pin", SqlDbType.VarChar);
                arParms[15].Value = arInputParms[15];
                arParms[17] = new SqlParameter("@PromptSeq", SqlDbType.VarChar);
                arParms[17].Value = arInputParms[17];

                arParms[19] = new SqlParameter("@Verify1LetterCode", SqlDbType.VarChar);
                arParms[19].Value = arInputParms[19];
                arParms[22] = new SqlParameter("@Verify1Data", SqlDbType.VarChar);
                arParms[22].Value = arInputParms[22];

                arParms[24] = new SqlParameter("@Verify2LetterCode", SqlDbType.VarChar);
                arParms[24].Value = arInputParms[24];
                arParms[27] = new SqlParameter("@Verify2Data", SqlDbType.VarChar);
                arParms[27].Value = arInputParms[27];
                arParms[29] = new SqlParameter("@Verify3LetterCode", SqlDbType.VarChar);
                arParms[29].Value = arInputParms[29];
                arParms[32] = new SqlParameter("@Verify3Data", SqlDbType.VarChar);
                arParms[32].Value = arInputParms[32];

                arParms[34] = new SqlParameter("@User1", SqlDbType.VarChar);
                arParms[34].Value = arInputParms[34];
                arParms[35] = new SqlParameter("@User2", SqlDbType.VarChar);
                arParms[35].Value = arInputParms[35];
                arParms[36] = new SqlParameter("@CKWarningOdom", SqlDbType.VarChar);
                arParms[36].Value = arInputParms[36];
                arParms[37] = new SqlParameter("@CKNoFuelOdom", SqlDbType.VarChar);
                arParms[37].Value = arInputParms[37];
                arParms[38] = new SqlParameter("@CKMethod", SqlDbType.VarChar);
                arParms[38].Value = arInputParms[38];
                arParms[39] = new SqlParameter("@CKDailyLimit", SqlDbType.VarChar);
                arParms[39].Value = arInputParms[39];
                arParms[40] = new SqlParameter("@CKLowerOdom", SqlDbType.VarChar);
                arParms[40].Value = arInputParms[40];
                arParms[41] = new SqlParameter("@CKUpperOdom", SqlDbType.VarChar);
                arParms[41].Value = arInputParms[41];
                arParms[42] = new SqlParameter("@Modified", SqlDbType.Bit);
                arParms[42].Value = Convert.ToBoolean(arInputParms[42]);
                arParms[43] = new SqlParameter("@Update", SqlDbType.Bit);
                arParms[43].Value = Convert.ToBoolean(arInputParms[43]);
                arParms[44] = new SqlParameter("@Memo", SqlDbType.VarChar);
                arParms[44].Value = arInputParms[44];
                arParms[45] = new SqlParameter("@SecondLanguage", SqlDbType.Bit);
                arParms[45].Value = Convert.ToBoolean(arInputParms[45]);
                arParms[46] = new SqlParameter("@New", SqlDbType.Bit);
                arParms[46].Value = Convert.ToBoolean(arInputParms[46]);
                arParms[47] = new SqlParameter("@EstMPG", SqlDbType.VarChar);
                arParms[47].Value = arInputParms[47];
                arParms[48] = new SqlParameter("@MPGRange", SqlDbType.VarChar);
                arParms[48].Value = arInputParms[48];
                arParms[49] = new SqlParameter("@InvalOnBadPin", SqlDbType.Bit);
                arParms[49].Value = Convert.ToBoolean(arInputParms[49]);

                arParms[53] = new SqlParameter("@UserName", SqlDbType.VarChar);
                arParms[53].Value = arInputParms[53];
                arParms[54] = new SqlParameter("@FuelZoneId", SqlDbType.VarChar);
                arParms[54].Value = arInputParms[54];
                arParms[55] = new SqlParameter("@Mode", SqlDbType.Char);
                arParms[55].Value = arInputParms[55];

                arParms[57] = new SqlParameter("@LastDate", SqlDbType.DateTime);
                // LastDate is converted without an empty check: a null entry becomes
                // DateTime.MinValue, and an empty string throws FormatException.
                arParms[57].Value = Convert.ToDateTime(arInputParms[57]);

                arParms[58] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                arParms[58].Direction = ParameterDirection.ReturnValue;

                arParms[59] = new SqlParameter("@Note", SqlDbType.VarChar);
                arParms[59].Value = arInputParms[58];
                arParms[60] = new SqlParameter("@IsGlobalCard", SqlDbType.Bit);
                arParms[60].Value = arInputParms[59];

                arParms[61] = new SqlParameter("@inChgTimeStamp", SqlDbType.BigInt);
                arParms[61].Value = arInputParms[60];
                arParms[62] = new SqlParameter("@IsChipKey", SqlDbType.Bit);
                arParms[62].Value = arInputParms[61];
                arParms[63] = new SqlParameter("@AllSites", SqlDbType.Bit);
                arParms[63].Value = arInputParms[62];
                arParms[64] = new SqlParameter("@Type", SqlDbType.VarChar);
                arParms[64].Value = arInputParms[63];
                arParms[65] = new SqlParameter("@IsExpDate", SqlDbType.Bit);
                arParms[65].Value = arInputParms[64];


                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_ImportSaveCardInfo", arParms);

                return Convert.ToString(arParms[58].Value);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same parameters and return-code handling as SaveSiteIdForCardUpdate, but it calls
        /// stp_OnDemandSaveSiteIdForUpdateCard.
        /// </summary>
        public int OnDemandSaveSiteIdForCardUpdate(string siteID, string userName)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[3];
                arParms[0] = new SqlParameter("@vSiteId", siteID);
                arParms[1] = new SqlParameter("@iUserId", userName);
                arParms[2] = new SqlParameter("@iReturnVal", SqlDbType.Int);
                arParms[2].Direction = ParameterDirection.ReturnValue;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_OnDemandSaveSiteIdForUpdateCard", arParms);
                return Convert.ToInt32(arParms[2].Value);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Same shape as SaveSiteIdForResendCard, but it calls stp_OnDemandSaveSiteIdForResendCard.
        /// The return code is read after the call.
        /// </summary>
        public int OnDemandSaveSiteIdForResendCard(string siteID, string userName)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[3];
                arParms[0] = new SqlParameter("@vSiteId", siteID);
                arParms[1] = new SqlParameter("@iUserId", userName);
                arParms[2] = new SqlParameter("@iReturnVal", SqlDbType.Int);
                arParms[2].Direction = ParameterDirection.ReturnValue;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_OnDemandSaveSiteIdForResendCard", arParms);
                return Convert.ToInt32(arParms[2].Value);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same parameters as SaveCardBackupRestoreRequest, and the return code must likewise fit
        /// Int16. It calls stp_OnDemandSaveCardBackupRestoreRequest.
        /// </summary>
        public int OnDemandSaveCardBackupRestoreRequest(string sSiteID, string sUserName, string sType)
        {
            try
            {
                SqlParameter[] arParms = new SqlParameter[4];
                arParms[0] = new SqlParameter("@vSiteId", sSiteID);
                arParms[1] = new SqlParameter("@vUserId", sUserName);
                arParms[2] = new SqlParameter("@cBackupOrRestore", sType);
                arParms[3] = new SqlParameter("@iReturnVal", SqlDbType.Int);
                arParms[3].Direction = ParameterDirection.ReturnValue;
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_OnDemandSaveCardBackupRestoreRequest", arParms);
                return Convert.ToInt16(arParms[3].Value);

            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
