/*
 * Helpers for importing card records through an Excel worksheet into the card store. The worksheet
 * methods capture per-column ranges from row 2 down to the shared excelCount row, write fixed
 * "code,label" lists into far-right columns, and set dropdown validation texts. getValuesFromDT
 * turns lookup tables from objClsCards.LoadCardInfo into "code,label~code,label" strings.
 * CreateDatatable builds the dtimport table, whose column names CardUpdateinsert later reads from
 * each row and packs into a positional 65-slot array for ImportSaveCardInfo (mode "A") or
 * SaveCardInfo (other modes). Errors go through Error.WriteErrorsToTable instead of being
 * rethrown.
 */
using System;
using System.Linq;
using System.Data;
using PhoenixNextGen.PhoenixCore;
using System.ComponentModel;
using System.Data.SqlClient;
using PhoenixNextGen.CommonServices;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;
using System.Globalization;
using PSQLCardImport.Properties;

using Microsoft.Office.Interop.Excel;

using DataTable = System.Data.DataTable;
using Error = PhoenixNextGen.CommonServices.Error;

namespace PhoenixSQL.ViewModel
{
    partial class CardImportViewModel : INotifyPropertyChanged
    {
        #region
       /// <summary>
       /// Captures one range per listed column, each running from row 2 to row excelCount, into the
       /// xlsRange fields, so row 1 is left out of every range. excelCount must be set before this
       /// runs because it fixes the last row: with excelCount 40, column C becomes C2:C40. The
       /// field numbers do not follow column order (xlsRange15 is column B, xlsRange10 is Z), and
       /// no xlsRange6 is set here.
       /// </summary>
       private void ExcelRowCount(Worksheet oSheet)
        {
            xlsRange5 = oSheet.Range["A2", (string.Concat("A", excelCount))];
            xlsRange1 = oSheet.Range["C2", (string.Concat("C", excelCount))];
            xlsRange2 = oSheet.Range["G2", (string.Concat("G", excelCount))];
            xlsRange3 = oSheet.Range["H2", (string.Concat("H", excelCount))];
            xlsRange4 = oSheet.Range["I2", (string.Concat("I", excelCount))];
            xlsRange7 = oSheet.Range["AC2", (string.Concat("AC", excelCount))];
            xlsRange8 = oSheet.Range["AE2", (string.Concat("AE", excelCount))];
            xlsRange9 = oSheet.Range["AG2", (string.Concat("AG", excelCount))];
            xlsRange10 = oSheet.Range["Z2", (string.Concat("Z", excelCount))];
            xlsRange11 = oSheet.Range["AK2", (string.Concat("AK", excelCount))];
            xlsRange12 = oSheet.Range["AL2", (string.Concat("AL", excelCount))];
            xlsRange13 = oSheet.Range["AM2", (string.Concat("AM", excelCount))];
            xlsRange14 = oSheet.Range["AN2", (string.Concat("AN", excelCount))];
            xlsRange15 = oSheet.Range["B2", (string.Concat("B", excelCount))];
        }

       /// <summary>
       /// Writes three fixed lists into columns XCJ, XCK and XCL starting at row 1, with ten, five
       /// and three entries. Each cell holds a "code,label" pair with the code before the first
       /// comma, the same shape getValuesFromDT produces for its entries. The method is static and
       /// depends only on the sheet passed in.
       /// </summary>
       private static void StaticValueMethod(Worksheet oSheet)
       {
           oSheet.Range["XCJ1", "XCJ1"].Value2 = "0,No Limit";
           oSheet.Range["XCJ2", "XCJ2"].Value2 = "1,One";
           oSheet.Range["XCJ3", "XCJ3"].Value2 = "2,Two";
           oSheet.Range["XCJ4", "XCJ4"].Value2 = "3,Three";
           oSheet.Range["XCJ5", "XCJ5"].Value2 = "4,Four";
           oSheet.Range["XCJ6", "XCJ6"].Value2 = "5,Five";
           oSheet.Range["XCJ7", "XCJ7"].Value2 = "6,Six";
           oSheet.Range["XCJ8", "XCJ8"].Value2 = "7,Seven";
           oSheet.Range["XCJ9", "XCJ9"].Value2 = "8,Eight";
           oSheet.Range["XCJ10", "XCJ10"].Value2 = "9,Nine";

           oSheet.Range["XCK1", "XCK1"].Value2 = "0,Fueling Method 0";
           oSheet.Range["XCK2", "XCK2"].Value2 = "1,Fueling Method 1";
           oSheet.Range["XCK3", "XCK3"].Value2 = "2,Fueling Method 2";
           oSheet.Range["XCK4", "XCK4"].Value2 = "3,Fueling Method 3";
           oSheet.Range["XCK5", "XCK5"].Value2 = "4,Fueling Method 4";

           oSheet.Range["XCL1", "XCL1"].Value2 = "S,Single";
           oSheet.Range["XCL2", "XCL2"].Value2 = "D,Driver";
           oSheet.Range["XCL3", "XCL3"].Value2 = "V,Vehicle";
       }

        /// <summary>
        /// Startrow is a full cell address and Endrow is a column letter that gets excelCount
        /// appended, so Startrow "D2", Endrow "D" and excelCount 40 give D2:D40. Each line looks
        /// the range up again and sets one property of its Validation object. No validation rule is
        /// added here, so the flags and texts apply to whatever rule the range already carries.
        /// </summary>
        private void ListMessageBind(Worksheet oSheet, string Startrow, string Endrow)
        {
            oSheet.Range[Startrow, (string.Concat(Endrow, excelCount))].Validation.IgnoreBlank = true;
            oSheet.Range[Startrow, (string.Concat(Endrow, excelCount))].Validation.InCellDropdown = true;
            oSheet.Range[Startrow, (string.Concat(Endrow, excelCount))].Validation.ShowInput = true;
            oSheet.Range[Startrow, (string.Concat(Endrow, excelCount))].Validation.ShowError = true;
            // Title and message are shared: ConfPhoenixSQLLite serves as both the input and error
            // title, and CardImportSelectList as both the input and error message.
            oSheet.Range[Startrow, (string.Concat(Endrow, excelCount))].Validation.InputTitle = Resources.ConfPhoenixSQLLite;
            oSheet.Range[Startrow, (string.Concat(Endrow, excelCount))].Validation.InputMessage = Resources.CardImportSelectList;
            oSheet.Range[Startrow, (string.Concat(Endrow, excelCount))].Validation.ErrorTitle = Resources.ConfPhoenixSQLLite;
            oSheet.Range[Startrow, (string.Concat(Endrow, excelCount))].Validation.ErrorMessage = Resources.CardImportSelectList;
        }

        /// <summary>
        /// Maps a type number to the table at index type minus 1 in the DataSet that
        /// objClsCards.LoadCardInfo("1") returns, and flattens it into one string: each row becomes
        /// "key,label" and rows are joined with '~'. The matching dtN and countN fields receive the
        /// table and its row count. It returns an empty string when the table has no rows or type
        /// has no case (6, or anything outside 1 to 10), and null after a logged exception, so
        /// callers see three distinct outcomes.
        /// </summary>
        private string getValuesFromDT(int type)
        {
           
            string sFinalValue = String.Empty ;
            string returnValue;
            Error gr;
            try
            {
                // Every case calls LoadCardInfo again and keeps only one table from the result, so
                // building several lists loads the whole set once per list.
                switch (type)
                {
                    case 1:
                        {
                            dt1 = new DataTable();
                            dt1 = objClsCards.LoadCardInfo("1").Tables[0];
                            count1 = dt1.Rows.Count;
                            // Aggregate without a seed throws on an empty sequence, so this row
                            // check keeps a zero-row table at the empty-string result instead of
                            // reaching the catch.
                            if (dt1.Rows.Count > 0)
                            {
                                // Commas inside the description become '-' so that only the first
                                // comma separates code from label: rows ("A", "Diesel, red") and
                                // ("B", "Gas") give "A,Diesel- red~B,Gas".
                                sFinalValue = (dt1.AsEnumerable().Select(row => row["Code"].ToString() + "," + row["Description"].ToString().Replace(',', '-')).Aggregate((s1, s2) => s1 + "~" + s2).ToString());
                            }
                            break;
                        }
                   
                    case 2:
                        {
                            dt2 = new DataTable();
                            dt2 = objClsCards.LoadCardInfo("1").Tables[1];
                            count2 = dt2.Rows.Count;
                            if (dt2.Rows.Count > 0)
                            {
                                sFinalValue = (dt2.AsEnumerable().Select(row => row["ProdRestrictCode"].ToString() + "," + row["Description"].ToString().Replace(',', '-')).Aggregate((s1, s2) => s1 + "~" + s2).ToString());
                            }
                            break;
                        }
                    
                    case 3:
                        {
                            dt3 = new DataTable();
                            dt3 = objClsCards.LoadCardInfo("1").Tables[2];
                            count3 = dt3.Rows.Count;
                            if (dt3.Rows.Count > 0)
                            {
                                sFinalValue = (dt3.AsEnumerable().Select(row => row["Code"].ToString() + "," + row["Description"].ToString().Replace(',', '-')).Aggregate((s1, s2) => s1 + "~" + s2).ToString());
                            }
                            break;
                        }
                    
                    case 4:
                        {
                            dt4 = new DataTable();
                            dt4 = objClsCards.LoadCardInfo("1").Tables[3];
                            count4 = dt4.Rows.Count;
                            if (dt4.Rows.Count > 0)
                            {
                                sFinalValue = (dt4.AsEnumerable().Select(row => row["Code"].ToString() + "," + row["Description"].ToString().Replace(',', '-')).Aggregate((s1, s2) => s1 + "~" + s2).ToString());
                            }
                            break;
                        }
                    
                    case 5:
                        {
                            dt5 = new DataTable();
                            dt5 = objClsCards.LoadCardInfo("1").Tables[4];
                            count5 = dt5.Rows.Count;
                            if (dt5.Rows.Count > 0)
                            {
                                // Account lists use AcctNum as the key and Name as the label,
                                // unlike the Code/Description pair used by most other cases.
                                sFinalValue = (dt5.AsEnumerable().Select(row => row["AcctNum"].ToString() + "," + row["Name"].ToString().Replace(',', '-')).Aggregate((s1, s2) => s1 + "~" + s2).ToString());
                            }
                            break;
                        }
                    
                    case 7:
                        {
                            dt7 = new DataTable();
                            dt7 = objClsCards.LoadCardInfo("1").Tables[6];
                            count7 = dt7.Rows.Count;
                            if (dt7.Rows.Count > 0)
                            {
                                // Prompt names also lose every space before the comma replacement,
                                // so PromptID 4 with PromptName "Driver ID" becomes "4,DriverID".
                                sFinalValue = (dt7.AsEnumerable().Select(row => row["PromptID"].ToString() + "," + row["PromptName"].ToString().Replace(" " ,string.Empty ).Replace(',', '-')).Aggregate((s1, s2) => s1 + "~" + s2).ToString());
                            }
                            break;
                        }
                    
                    case 8:
                        {
                            dt8 = new DataTable();
                            dt8 = objClsCards.LoadCardInfo("1").Tables[7];
                            count8 = dt8.Rows.Count;
                            if (dt8.Rows.Count > 0)
                            {
                                sFinalValue = (dt8.AsEnumerable().Select(row => row["Code"].ToString() + "," + row["Description"].ToString().Replace(',', '-')).Aggregate((s1, s2) => s1 + "~" + s2).ToString());
                            }
                            break;
                        }
                    case 9:
                        {
                            dt9 = new DataTable();
                            dt9 = objClsCards.LoadCardInfo("1").Tables[8];
                            count9 = dt9.Rows.Count;
                            if (dt9.Rows.Count > 0)
                            {
                                sFinalValue = (dt9.AsEnumerable().Select(row => row["Code"].ToString() + "," + row["Description"].ToString().Replace(',', '-')).Aggregate((s1, s2) => s1 + "~" + s2).ToString());
                            }
                            break;
                        }
                   
                    case 10:
                        {
                            dt10 = new DataTable();
                            dt10 = objClsCards.LoadCardInfo("1").Tables[9];
                            count10 = dt10.Rows.Count;
                            if (dt10.Rows.Count > 0)
                            {
                                // Zone entries pair the numeric ID with ZoneName.
                                sFinalValue = (dt10.AsEnumerable().Select(row => row["ID"].ToString() + "," + row["ZoneName"].ToString().Replace(',', '-')).Aggregate((s1, s2) => s1 + "~" + s2).ToString());
                            }
                            break;
                        }
                }

                returnValue = sFinalValue.ToString();
            }
            catch (Exception ex)
            {
                // Logs the source and stack trace under the "Sysadmin" user, then returns null
                // rather than a partial list.
                gr = new Error();
                gr.WriteErrorsToTable(" Card Import - getValuesFromDT", " Card Import Page in getValuesFromDT Event", ex.Source, ex.StackTrace, "Sysadmin");
                returnValue = null;
            }
            return returnValue;
        }

        //Only Digit Cheack

        private bool IsDigitsOnly(string str)
        {         
            // Checks each character against the ASCII range '0' to '9', so other Unicode digits,
            // signs, spaces and decimal points all fail. An empty string has no characters to
            // reject and returns true.
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }
           return true ;
        }

        //Only Date Cheack
        private bool IsDateOnly(string strDate)
        {
            string[] formats = { "MM/dd/yyyy" };
            DateTime dDate;

            // Only the exact "MM/dd/yyyy" pattern in the invariant culture is accepted, so the
            // result does not depend on the machine's regional settings. Day-first or
            // dash-separated text returns false.
            if (DateTime.TryParseExact(strDate, formats, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out dDate))
            {
                return true;
            }
            return false; 
        }

        /// <summary>
        /// Builds a fresh dtimport, replacing any earlier table and its rows. Columns are added by
        /// name only, so every column is string-typed. The names must match the keys
        /// CardUpdateinsert reads (CardNo, FuelZone, AllSites and the rest); a name changed here
        /// but not there makes that row lookup throw, and CardUpdateinsert catches and logs it.
        /// </summary>
        private void CreateDatatable()
        {
            dtimport = new DataTable();
            dtimport.Columns.Add("AcctName");
            dtimport.Columns.Add("CardType");
            dtimport.Columns.Add("CardStatus");
            dtimport.Columns.Add("CardNo");
            dtimport.Columns.Add("Name");
            dtimport.Columns.Add("ShortName");
            dtimport.Columns.Add("ProdRestr");
            dtimport.Columns.Add("QtyRestr");
            dtimport.Columns.Add("Reason");
            dtimport.Columns.Add("Odometer");
            dtimport.Columns.Add("ISExpiration");
            dtimport.Columns.Add("ExpirationDate");
            dtimport.Columns.Add("Pin");
            dtimport.Columns.Add("KeysMade");
            dtimport.Columns.Add("UserDefined2");
            dtimport.Columns.Add("DailyAlloc");
            dtimport.Columns.Add("MonthlyAlloc");
            dtimport.Columns.Add("EstimatedMPG");
            dtimport.Columns.Add("MPGRange");
            dtimport.Columns.Add("SecLang");
            dtimport.Columns.Add("UpdateCard");
            dtimport.Columns.Add("AllowMiscEntry");
            dtimport.Columns.Add("AllowOdometEntry");
            dtimport.Columns.Add("ISChipKey");
            dtimport.Columns.Add("AllSites");
            dtimport.Columns.Add("FuelZone");
            dtimport.Columns.Add("Notes");
            dtimport.Columns.Add("PromptSeq");
            dtimport.Columns.Add("VerifyLettL1");
            dtimport.Columns.Add("Entry1");
            dtimport.Columns.Add("VerifyLettL2");
            dtimport.Columns.Add("Entry2");
            dtimport.Columns.Add("VerifyLettL3");
            dtimport.Columns.Add("Entry3");
            dtimport.Columns.Add("WarLimitOdometer");
            dtimport.Columns.Add("NoFuelLimitOdometer");
            dtimport.Columns.Add("LowerOdometer");
            dtimport.Columns.Add("UpperOdometer");
            dtimport.Columns.Add("DailyFuel");
            dtimport.Columns.Add("MethodForce");
            dtimport.Columns.Add("Modified");
            dtimport.Columns.Add("Update");
            dtimport.Columns.Add("Memo");
            dtimport.Columns.Add("New");
            dtimport.Columns.Add("InvalOnBadPin");
            dtimport.Columns.Add("UserName");
            dtimport.Columns.Add("Mode");
            dtimport.Columns.Add("LastDate");
            dtimport.Columns.Add("Type");
            dtimport.Columns.Add("inChgTimeStamp");
            dtimport.Columns.Add("IsGlobalCard");
        }

        /// <summary>
        /// Packs one dtimport row into a 65-slot string array whose positions the save methods
        /// interpret, then saves it. Mode "A" goes to ImportSaveCardInfo and any other mode to
        /// SaveCardInfo, with the outcome left in iResult. Mode "U" also reads the card's existing
        /// site ids, and Timestamp is passed through only when the mode is not "A". Any exception
        /// is logged and swallowed, leaving iResult as it was before the call.
        /// </summary>
        private void CardUpdateinsert(DataRow dr, string sMode, string Timestamp)
        {
            string sMPG, sMPGRange, sInvalOnBadPin;
            string[] values;
            DataSet ds; string[] timeFormat;
            Error gr;
            try
            {
                sMPG = dr["EstimatedMPG"].ToString();
                sMPGRange = dr["MPGRange"].ToString();

                // Blank MPG values are sent as "0" instead of an empty string; DBNull cells also
                // arrive here as "" through ToString.
                if (sMPG == null || sMPG == "")
                {
                       sMPG = "0";
                }
                if (sMPGRange == null || sMPGRange == "")
                {
                       sMPGRange = "0";
                }
                sInvalOnBadPin = "false";

                //Comman values for update and Insert
                values = null;
                // Slots not assigned below stay null, including 16, 18, 20, 21, 23, 25, 26, 28,
                // 30, 31 and 50 to 52. The position of each value is the contract with the save
                // methods, so no index may shift.
                values = new string[65];
                values[0] = dr["CardNo"].ToString();
                values[1] = dr["Name"].ToString();
                values[2] = dr["Odometer"].ToString();
                values[3] = dr["CardStatus"].ToString();
                values[4] = dr["ExpirationDate"].ToString();
                values[5] = dr["ShortName"].ToString();
                values[6] = dr["AcctName"].ToString();
                values[7] = dr["AllowMiscEntry"].ToString();
                values[8] = dr["AllowOdometEntry"].ToString();
                values[9] = dr["MonthlyAlloc"].ToString();
                values[10] = dr["DailyAlloc"].ToString();
                values[11] = dr["Reason"].ToString();
                values[12] = dr["ProdRestr"].ToString();
                values[13] = dr["QtyRestr"].ToString();
                values[14] = dr["CardType"].ToString();
                values[15] = dr["Pin"].ToString();
                // The prompt sequence and the three entry fields are upper-cased; the
                // verify-letter fields beside them are not.
                values[17] = dr["PromptSeq"].ToString().ToUpper();
                values[19] = dr["VerifyLettL1"].ToString();
                values[22] = dr["Entry1"].ToString().ToUpper();
                values[24] = dr["VerifyLettL2"].ToString();
                values[27] = dr["Entry2"].ToString().ToUpper();                
                values[29] = dr["VerifyLettL3"].ToString();
                values[32] = dr["Entry3"].ToString().ToUpper();
                // Slots 33, 42, 46 and 49 always get "false" and slot 53 always gets "sysadmin",
                // whatever the row contains.
                values[33] = "false";
                values[34] = dr["KeysMade"].ToString();
                values[35] = dr["UserDefined2"].ToString();
                values[36] = dr["WarLimitOdometer"].ToString();
                values[37] = dr["NoFuelLimitOdometer"].ToString();
                values[38] = dr["MethodForce"].ToString();
                values[39] = dr["DailyFuel"].ToString();
                values[40] = dr["LowerOdometer"].ToString();
                values[41] = dr["UpperOdometer"].ToString();
                values[42] = "false";
                values[43] = dr["UpdateCard"].ToString();
                values[44] = "";
                values[45] = dr["SecLang"].ToString();
                values[46] = "false";
                values[47] = sMPG;
                values[48] = sMPGRange;
                values[49] = sInvalOnBadPin;
                values[53] = "sysadmin";
                // Set from the row here, but update mode later replaces it with "Zone", so the
                // row's Type reaches the save only in other modes.
                values[63] = dr["Type"].ToString();
                
                // Getting Existing SiteId
                if (sMode == "U")
                {
                    // Collects the SiteId of every row in the first returned table into siteID,
                    // each followed by a comma, then drops the final comma: ids 3 and 7 give
                    // "3,7," and then "3,7". The split-and-rejoin below removes empty pieces and
                    // uses the first flag to decide whether a comma goes before each id.
                    ds = new DataSet();
                    ds = objClsCards.GetCardData(dr["CardNo"].ToString());

                    foreach (DataRow drS in ds.Tables[0].Rows)
                    {
                        siteID = siteID + drS["SiteId"].ToString() + ",";
                    }
                    ExtSiteId = siteID.Length > 0 ? siteID.Substring(0, siteID.Length - 1) : "";

                    exSite = ExtSiteId.Split(',');
                    if (exSite.Length > 0)
                    {
                        ExtSiteId = string.Empty;
                        foreach (string s in exSite)
                        {
                            if (s != string.Empty && s != null)
                            {
                                if (first)
                                {
                                    ExtSiteId = s;
                                }
                                else
                                {
                                    ExtSiteId = ExtSiteId + "," + s;
                                }
                                first = false;
                            }
                        }
                    }
                }
                // Fuel-zone slots 54 and 56 are chosen here. A new "Zone" card gets its FuelZone
                // in both, and a new "ID" card gets "0" in both. An update sends the existing site
                // list in 56, with "0" in 54 when AllSites is "True" or the FuelZone otherwise.
                // Any other mode/type pairing leaves both slots null.
                if (sMode == "A" && dr["Type"].ToString() == "Zone")
                {
                    values[54] = dr["FuelZone"].ToString();
                    values[56] = dr["FuelZone"].ToString();
                }
                else if (sMode == "A" && dr["Type"].ToString() == "ID")
                {
                    values[54] = "0";
                    values[56] = "0";
                }
                else if (sMode == "U")
                {
                    // The comparison is case-sensitive against "True", the text a Boolean produces
                    // from ToString.
                    if (dr["AllSites"].ToString() == "True")
                    {
                        values[54] = "0";
                        values[56] = ExtSiteId.ToString();
                    }
                    else
                    {                       
                        values[54] = dr["FuelZone"].ToString();
                        values[56] = ExtSiteId.ToString();                       
                    }
                    values[63] = "Zone";
                }               
                values[55] = sMode;
                // Builds the slot-57 timestamp from the current culture's short-date pattern. It
                // splits on the first of '-', '/', '.' or ',' that yields more than one piece and
                // joins the first three pieces with '/' as a custom format: a pattern "dd-MM-yyyy"
                // gives the pieces dd, MM and yyyy. The long time string follows after a space,
                // and if none of the separators occurs, slot 57 stays null.
                timeFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern.ToString().Split('-');
                if (timeFormat.Length > 1)
                {
                    values[57] = DateTime.Now.ToString(timeFormat[0] + "/" + timeFormat[1] + "/" + timeFormat[2]) + " " + DateTime.Now.ToLongTimeString();
                }
                else if (DateTimeFormatInfo.CurrentInfo.ShortDatePattern.ToString().Split('/').Length > 1)
                {
                    timeFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern.ToString().Split('/');
                    values[57] = DateTime.Now.ToString(timeFormat[0] + "/" + timeFormat[1] + "/" + timeFormat[2]) + " " + DateTime.Now.ToLongTimeString();
                }
                else if (DateTimeFormatInfo.CurrentInfo.ShortDatePattern.ToString().Split('.').Length > 1)
                {
                    timeFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern.ToString().Split('.');
                    values[57] = DateTime.Now.ToString(timeFormat[0] + "/" + timeFormat[1] + "/" + timeFormat[2]) + " " + DateTime.Now.ToLongTimeString();
                }
                else if (DateTimeFormatInfo.CurrentInfo.ShortDatePattern.ToString().Split(',').Length > 1)
                {
                    timeFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern.ToString().Split(',');
                    values[57] = DateTime.Now.ToString(timeFormat[0] + "/" + timeFormat[1] + "/" + timeFormat[2]) + " " + DateTime.Now.ToLongTimeString();
                }
                
                values[58] = dr["Notes"].ToString();
                values[59] = dr["IsGlobalCard"].ToString();
                values[62] = dr["AllSites"].ToString();
                // A new card sends "0" in slot 60; other modes send the Timestamp argument
                // unchanged.
                if (sMode == "A")
                {
                    values[60] = "0";
                }
                else
                {
                    values[60] = Timestamp;
                }
                values[61] = dr["ISChipKey"].ToString();
                values[64] = dr["ISExpiration"].ToString();
                // Mode "A" selects the import save; every other mode, including "U", uses the
                // regular save.
                if (sMode == "A")
                {
                    iResult = objClsCards.ImportSaveCardInfo(values);
                }
                else
                {
                    iResult = objClsCards.SaveCardInfo(values);
                }

            }
            catch (Exception ex)
            {
                // Only the source and stack trace are logged; the row is not retried and no error
                // reaches the caller.
                gr = new Error();
                gr.WriteErrorsToTable(" Card Import - CardUpdateinsert", " Card Import Page in CardUpdateinsert Event", ex.Source, ex.StackTrace, "Sysadmin");
            }
        }
        #endregion
    }
}
