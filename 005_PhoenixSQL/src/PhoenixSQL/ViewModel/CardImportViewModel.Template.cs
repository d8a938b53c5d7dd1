/*
 * Builds and reads the Excel card-import template through Office interop. PopulateDropdown writes
 * lookup lists into far-right columns of the sheet and binds list validation to the card columns,
 * so cells hold "code,text" choices. ImportTemplate opens the chosen file and reads each row into
 * shared fields through ExcelColumns. It keeps only the code part of each lookup, adds a row to
 * dtimport and saves the card through CardUpdateinsert. DeleteTemplateFile removes the chosen file
 * and resets the model's file flags.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using PhoenixSQL.View;
using PSQLCardImport.Properties;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Media.Animation;
using Error = PhoenixNextGen.CommonServices.Error;

namespace PhoenixSQL.ViewModel
{
    internal partial class CardImportViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void InvokePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region PopulateDropdown
        /// <summary>
        /// Gives each lookup column of the template a drop-down list. The lists from the database
        /// (getValuesFromDT) are written as "code,text" cells into the far-right columns XCA to XCI,
        /// beside the fixed lists StaticValueMethod writes into XCJ to XCL, and each column's
        /// validation refers to its list.
        /// </summary>
        private void PopulateDropdown(Worksheet oSheet)
        {
            // Each lookup arrives as one string with entries joined by '~', which WriteList
            // splits. Categories 1 to 5 and 7 to 10 are fetched here.
            Values1 = getValuesFromDT(1);
            Values2 = getValuesFromDT(2);
            Values3 = getValuesFromDT(3);
            Values4 = getValuesFromDT(4);
            Values5 = getValuesFromDT(5);
            Values7 = getValuesFromDT(7);
            Values8 = getValuesFromDT(8);
            Values9 = getValuesFromDT(9);
            Values10 = getValuesFromDT(10);
            sTemp1 = WriteList(oSheet, "XCA", Values1);
            sTemp2 = WriteList(oSheet, "XCB", Values2);
            sTemp3 = WriteList(oSheet, "XCC", Values3);
            sTemp4 = WriteList(oSheet, "XCD", Values4);
            sTemp5 = WriteList(oSheet, "XCE", Values5);
            sTemp7 = WriteList(oSheet, "XCF", Values7);
            sTemp8 = WriteList(oSheet, "XCG", Values8);
            sTemp9 = WriteList(oSheet, "XCH", Values9);
            sTemp10 = WriteList(oSheet, "XCI", Values10);
            // The fixed ranges below assume StaticValueMethod fills 10 rows in XCJ, 5 in XCK and 3
            // in XCL.
            StaticValueMethod(oSheet);
            Values11 = "=$XCJ$1:$XCJ$10";
            Values12 = "=$XCK$1:$XCK$5";
            Values13 = "=$XCL$1:$XCL$3";

            // ExcelRowCount is called before any list is bound. Each count field closes its
            // formula; for example, count1 = 12 gives "=$XCA$1:$XCA$12" as column C's list.
            ExcelRowCount(oSheet);
            AddList(oSheet, xlsRange1, "=$XCA$1:$XCA$" + count1, "C2", "C");
            AddList(oSheet, xlsRange2, "=$XCB$1:$XCB$" + count2, "G2", "G");
            AddList(oSheet, xlsRange3, "=$XCC$1:$XCC$" + count3, "H2", "H");
            AddList(oSheet, xlsRange4, "=$XCD$1:$XCD$" + count4, "I2", "I");
            AddList(oSheet, xlsRange5, "=$XCE$1:$XCE$" + count5, "A2", "A");
            AddList(oSheet, xlsRange7, "=$XCF$1:$XCF$" + count7, "AC2", "AC");
            AddList(oSheet, xlsRange8, "=$XCG$1:$XCG$" + count8, "AE2", "AE");
            AddList(oSheet, xlsRange9, "=$XCH$1:$XCH$" + count9, "AG2", "AG");
            AddList(oSheet, xlsRange10, "=$XCI$1:$XCI$" + count10, "Z2", "Z");
            // Columns AK, AL and AM all draw from the same XCJ list in Values11. AN uses the XCK
            // list and B uses the XCL list.
            AddList(oSheet, xlsRange11, Values11, "AK2", "AK");
            AddList(oSheet, xlsRange12, Values11, "AL2", "AL");
            AddList(oSheet, xlsRange13, Values11, "AM2", "AM");
            AddList(oSheet, xlsRange14, Values12, "AN2", "AN");
            AddList(oSheet, xlsRange15, Values13, "B2", "B");
        }

        // Writes the '~'-joined list down one column from row 1 and returns its entries.
        private static string[] WriteList(Worksheet oSheet, string column, string values)
        {
            // A null or empty string gives no entries, so nothing is written. For example,
            // "1,Fleet~2,Staff" puts "1,Fleet" in row 1 and "2,Staff" in row 2.
            string[] entries = string.IsNullOrEmpty(values) ? new string[0] : values.Split('~');
            for (int i = 0; i < entries.Length; i++)
            {
                // A range whose start and end are the same cell addresses one cell. Excel rows
                // start at 1, hence i + 1.
                oSheet.Range[column + (i + 1), column + (i + 1)].Value2 = entries[i];
            }
            return entries;
        }

        private void AddList(Worksheet oSheet, Range range, string formula, string startCell, string endColumn)
        {
            // Any earlier rule on the range is removed so that Add sets a fresh list rule. The
            // stop alert style rejects typed values that are not in the list.
            range.Validation.Delete();
            range.Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, formula, Type.Missing);
            ListMessageBind(oSheet, startCell, endColumn);
        }
        #endregion

        #region ImportTemplate
        /// <summary>
        /// Reads the chosen template from row 2 down (ExcelColumns) until a row without a card
        /// number, and saves each card: a card number that has a time stamp in the database is
        /// updated (mode "U" with that time stamp), any other is added (mode "A"). Lookup cells hold "code,text"
        /// and give their code.
        /// </summary>
        private void ImportTemplate()
        {
            // Returns before Excel is started when no model exists or no file has been chosen.
            if (CardImportModel == null || !CardImportModel.ISFilePathName)
            {
                return;
            }
            // Each import starts its own Excel instance. The finally block quits it and releases
            // it.
            Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
            _Workbook workbook = null;
            Worksheet xlWorkSheet1 = null;
            try
            {
                workbook = excelApp.Workbooks.Open(CardImportModel.TempFileName, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing);
                xlWorkSheet1 = (Worksheet)workbook.Sheets["Sheet1"];
                // Cleared so that dtimport holds only the rows of this import.
                dtimport.Rows.Clear();
                // Row 1 is skipped, and rows are read up to excelCount. CardNo is reset first, so
                // a row where ExcelColumns leaves it unset does not reuse the previous row's
                // number; that empty value ends the loop.
                for (int i = 2; i <= excelCount; i++)
                {
                    CardNo = string.Empty;
                    ExcelColumns(xlWorkSheet1, i);
                    if (string.IsNullOrEmpty(CardNo))
                    {
                        break;
                    }
                    // Each lookup cell holds "code,text", and element [0] keeps only the code. For
                    // example, "12,Main Fleet" gives "12". A value without a comma is kept whole,
                    // and an empty value gives "". Every one of these fields must be non-null
                    // here.
                    splitAcctNum = AcctName.Split(',');
                    splitCardType = CardType.Split(',');
                    splitCardStatus = CardStatus.Split(',');
                    splitProdRestr = ProdRestr.Split(',');
                    splitQtyRestr = QtyRestr.Split(',');
                    splitReason = Reason.Split(',');
                    splitFuelZone = FuelZone.Split(',');
                    splitVerify1 = VerifyLettL1.Split(',');
                    splitVerify2 = VerifyLettL2.Split(',');
                    splitVerify3 = VerifyLettL3.Split(',');
                    splitLowerOdomet = LowerOdometer.Split(',');
                    splitUpperOdomet = UpperOdometer.Split(',');
                    splitDailyFuel = DailyFuel.Split(',');
                    splitMethodForce = MethodForce.Split(',');

                    DataRow dr = dtimport.NewRow();
                    dr["AcctName"] = splitAcctNum[0];
                    dr["CardType"] = splitCardType[0];
                    dr["CardStatus"] = splitCardStatus[0];
                    dr["CardNo"] = CardNo;
                    dr["Name"] = CardName;
                    dr["ShortName"] = ShortName;
                    dr["ProdRestr"] = splitProdRestr[0];
                    dr["QtyRestr"] = splitQtyRestr[0];
                    dr["Reason"] = splitReason[0];
                    dr["Odometer"] = Odometer;
                    dr["ISExpiration"] = ISExpiration;
                    dr["ExpirationDate"] = ExpirationDate;
                    dr["Pin"] = Pin;
                    dr["KeysMade"] = KeysMade;
                    dr["UserDefined2"] = UserDefined2;
                    dr["DailyAlloc"] = DailyAlloc;
                    dr["MonthlyAlloc"] = MonthlyAlloc;
                    dr["EstimatedMPG"] = EstimatedMPG;
                    dr["MPGRange"] = MPGRange;
                    dr["SecLang"] = SecLang;
                    dr["UpdateCard"] = UpdateCard;
                    dr["AllowMiscEntry"] = AllowMiscEntry;
                    dr["AllowOdometEntry"] = AllowOdometEntry;
                    dr["ISChipKey"] = ISChipKey;
                    dr["AllSites"] = AllSites;
                    dr["FuelZone"] = splitFuelZone[0];
                    dr["Notes"] = Notes;
                    dr["PromptSeq"] = PromptSeq;
                    dr["VerifyLettL1"] = splitVerify1[0];
                    dr["Entry1"] = Entry1;
                    dr["VerifyLettL2"] = splitVerify2[0];
                    dr["Entry2"] = Entry2;
                    dr["VerifyLettL3"] = splitVerify3[0];
                    dr["Entry3"] = Entry3;
                    dr["WarLimitOdometer"] = WarLimitOdometer;
                    dr["NoFuelLimitOdometer"] = NoFuelLimitOdometer;
                    dr["LowerOdometer"] = splitLowerOdomet[0];
                    dr["UpperOdometer"] = splitUpperOdomet[0];
                    dr["DailyFuel"] = splitDailyFuel[0];
                    dr["MethodForce"] = splitMethodForce[0];
                    // The user name is fixed, and IsGlobalCard is always "false". Type becomes
                    // "ID" when the fuel zone code is empty and "Zone" otherwise.
                    dr["UserName"] = "sysadmin";
                    dr["Type"] = splitFuelZone[0] == string.Empty ? "ID" : "Zone";
                    dr["IsGlobalCard"] = "false";
                    dtimport.Rows.Add(dr);

                    // Looked up per card. A result with any row means the card exists: its first
                    // column of the first row is passed as the time stamp with mode "U". A new
                    // card gets "0" with mode "A".
                    System.Data.DataTable dtTimeStamp = objImportExport.getCardNoTimeStampInfo(CardNo);
                    bExist = dtTimeStamp.Rows.Count > 0;
                    // siteID and first are reset for each card before the save call.
                    siteID = string.Empty;
                    first = true;
                    CardUpdateinsert(dr, bExist ? "U" : "A", bExist ? dtTimeStamp.Rows[0][0].ToString() : "0");
                }
            }
            catch (Exception ex)
            {
                Error objError = new Error();
                objError.WriteErrorsToTable(" Card Import - ImportTemplate", " Card Import Page in ImportTemplate Event", ex.Source, ex.StackTrace, "Sysadmin");
                MessageBox.Show(ex.Message, Resources.ConfPhoenixSQLLite, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                // Runs whether the loop finished, stopped at an empty card number or threw, so the
                // Excel process is asked to quit in every case.
                excelApp.Quit();
                if (xlWorkSheet1 != null)
                {
                    Marshal.ReleaseComObject(xlWorkSheet1);
                }
                Marshal.ReleaseComObject(excelApp);
            }
        }
        #endregion

        #region DeleteTemplateFile
        /// <summary>Deletes the chosen template file and clears the choice.</summary>
        private void DeleteTemplateFile()
        {
            try
            {
                // The file is removed only when the model asks for deletion and the file still
                // exists.
                if (CardImportModel != null && CardImportModel.ISDeleteTempFileName && File.Exists(CardImportModel.TempFileName))
                {
                    File.Delete(CardImportModel.TempFileName);
                }
                // These resets run whether or not a file was deleted, so the model ends with no
                // file chosen.
                CardImportModel.TempFileName = string.Empty;
                CardImportModel.ISTempFileName = false;
                CardImportModel.ISDeleteTempFileName = false;
                CardImportModel.ISFilePathName = false;
            }
            catch (Exception ex)
            {
                Error objError = new Error();
                objError.WriteErrorsToTable(" Card Import - DeleteTemplateFile", " Card Import Page in DeleteTemplateFile Event", ex.Source, ex.StackTrace, "Sysadmin");
            }
        }
        #endregion
    }
}
