/*
 * Copies one row of an Excel worksheet into this view model's card properties, reading columns A
 * to AN through the Interop Range.Text value of each single cell. Each column goes to its own
 * property in sheet order; some are stored as they are, others get a default when blank, are
 * checked with IsDigitsOnly or IsDateOnly, or are parsed as a date. A failed check clears or
 * defaults the property and shows a modal message box that names the row, and reading then goes on
 * to the next column. The properties are state shared with the rest of the partial class, so each
 * call overwrites the values left by the previous row. Any exception is logged through
 * Error.WriteErrorsToTable and is not rethrown.
 */
#region Namespaces

using System;

using System.Windows;
using System.Windows.Controls;

using System.Data.OleDb;

using System.Xml.Serialization;


using System.ComponentModel;


using Excel = Microsoft.Office.Interop.Excel;

using System.Windows.Markup;

using PhoenixNextGen.CommonServices;


#endregion

namespace PhoenixSQL.ViewModel
{
    partial class CardImportViewModel : INotifyPropertyChanged
    {
        #region ExcelColumns

        /// <summary>
        /// Reads sheet row i, where i is the 1-based Excel row number, into the properties. For
        /// example, i = 5 reads cells A5 through AN5. The method returns nothing; its results are
        /// the property values it sets.
        /// </summary>
        private void ExcelColumns(Excel.Worksheet xlWorkSheet1, int i)
        {
            // If an exception is thrown partway through the row, the properties already assigned
            // keep this row's values and the later ones keep whatever they held before the call.
            try
            {
                #region Account Name
                // Passing the same address as both corners gives a single-cell range, for example
                // "A5","A5". Text is the cell's displayed text, so Excel number and date
                // formatting shapes what is read.
                AcctName = xlWorkSheet1.Range["A" + i, "A" + i].Text;

                // The three conditions are equivalent empty checks. A non-empty cell is read again
                // and kept as it is, and anything else becomes string.Empty so the property is
                // never null.
                if (AcctName != null && AcctName != string.Empty && AcctName != "")
                {
                    AcctName = xlWorkSheet1.Range["A" + i, "A" + i].Text;
                }
                else
                {
                    AcctName = string.Empty;
                }
                #endregion

                #region CardType 
                // Card type uses the same read-then-blank-to-empty pattern as the account name.
                CardType = xlWorkSheet1.Range["B" + i, "B" + i].Text;

                if (CardType != null && CardType != string.Empty && CardType != "")
                {
                    CardType = xlWorkSheet1.Range["B" + i, "B" + i].Text;
                }
                else
                {
                    CardType = string.Empty;
                }

                #endregion

                #region Card Status
                // Card status follows the same pattern and is not validated further.
                CardStatus = xlWorkSheet1.Range["C" + i, "C" + i].Text;

                if (CardStatus != null && CardStatus != string.Empty && CardStatus != "")
                {
                    CardStatus = xlWorkSheet1.Range["C" + i, "C" + i].Text;
                }
                else
                {
                    CardStatus = string.Empty;
                }

                #endregion

                #region CardNo
                CardNo = xlWorkSheet1.Range["D" + i, "D" + i].Text;

                // No else branch here, so an empty card number cell keeps the value Text returned.
                if (CardNo != null && CardNo != string.Empty && CardNo != "")
                {
                    // Only text that IsDigitsOnly accepts is kept. Otherwise the card number is
                    // cleared and an error box is shown.
                    if (IsDigitsOnly(CardNo).Equals(true))
                    {
                        CardNo = xlWorkSheet1.Range["D" + i, "D" + i].Text;
                    }
                    else
                    {
                        CardNo = string.Empty;
                        // The resource text is followed by the row number and a period, so row 7
                        // shows a message ending in "7.". Only the card number uses the Error
                        // icon; the later checks use Exclamation.
                        MessageBox.Show(PSQLCardImport.Properties.Resources.CardImportCardNo + i + ".",
                                                PSQLCardImport.Properties.Resources.ConfPhoenixSQLLite,
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Error);
                    }
                    
                }

                #endregion

                #region CardName
                // Card name and short name are copied without any empty check or validation.
                CardName = xlWorkSheet1.Range["E" + i, "E" + i].Text;
                #endregion

                #region ShortName
                ShortName = xlWorkSheet1.Range["F" + i, "F" + i].Text;
                #endregion

                #region Product Restriction
                // An empty product restriction becomes "00" instead of an empty string.
                ProdRestr = xlWorkSheet1.Range["G" + i, "G" + i].Text;

                if (ProdRestr != null && ProdRestr != string.Empty && ProdRestr != "")
                {
                    ProdRestr = xlWorkSheet1.Range["G" + i, "G" + i].Text;
                }
                else
                {
                    ProdRestr = "00";
                }

                #endregion

                #region Quantity Restriction
                // Quantity restriction gets the same "00" default when the cell is blank.
                QtyRestr = xlWorkSheet1.Range["H" + i, "H" + i].Text;

                if (QtyRestr != null && QtyRestr != string.Empty && QtyRestr != "")
                {
                    QtyRestr = xlWorkSheet1.Range["H" + i, "H" + i].Text;
                }
                else
                {
                    QtyRestr = "00";
                }

                #endregion

                #region Reason Restriction
                // Reason restriction also defaults to "00".
                Reason = xlWorkSheet1.Range["I" + i, "I" + i].Text;

                if (Reason != null && Reason != string.Empty && Reason != "")
                {
                    Reason = xlWorkSheet1.Range["I" + i, "I" + i].Text;
                }
                else
                {
                    Reason = "00";
                }

                #endregion

                #region Odometer
                // Odometer and the expiration flag in K are copied as raw text, with no check.
                Odometer = xlWorkSheet1.Range["J" + i, "J" + i].Text;
                #endregion

                #region Is Expiration Date
                ISExpiration = xlWorkSheet1.Range["K" + i, "K" + i].Text;
                #endregion

                #region Expiration Date

                // Kept in a local so the display text can be normalized before it is stored in
                // ExpirationDate.
                string expiration = xlWorkSheet1.Range["L" + i, "L" + i].Text;

                if (expiration != null && expiration != string.Empty && expiration != "")
                {
                    // DateTime.TryParse parses with the current culture. Text it cannot parse
                    // leaves exp1 empty and takes the fallback branch below, so the rest of the
                    // row is still read.
                    DateTime expParsed;
                    string exp1 = DateTime.TryParse(expiration, out expParsed) ? expParsed.ToString("MM/dd/yyyy") : string.Empty;

                    // Both the parse result and IsDateOnly must accept the value before it is
                    // stored. Because "/" in a .NET custom format is the culture's date separator,
                    // the stored string follows the current culture's separator.
                    if (exp1 != string.Empty && IsDateOnly(exp1).Equals(true))
                    {
                        ExpirationDate = exp1;
                    }
                    else
                    {
                        // A date that cannot be parsed or fails IsDateOnly falls back to today's
                        // date and shows a warning naming the row.
                        ExpirationDate = DateTime.Now.ToString("MM/dd/yyyy");
                        MessageBox.Show(PSQLCardImport.Properties.Resources.CardImportExpDate + i + ".",
                                                    PSQLCardImport.Properties.Resources.ConfPhoenixSQLLite,
                                                    MessageBoxButton.OK,
                                                    MessageBoxImage.Exclamation);
                    }
                }
                else
                {
                    // A blank date cell stores the current date and time in the default
                    // DateTime.ToString form for the current culture, not the MM/dd/yyyy form used
                    // above, and no message is shown.
                    ExpirationDate = DateTime.Now.ToString();
                }

                #endregion

                #region Pin
                // The PIN follows the digits-only rule. Blank or rejected input leaves it empty,
                // and only rejected input warns the user.
                Pin = xlWorkSheet1.Range["M" + i, "M" + i].Text;

                if (Pin != null && Pin != string.Empty && Pin != "")
                {
                    // IsDigitsOnly is only reached for non-empty text, so a blank PIN never
                    // triggers the warning.
                    if (IsDigitsOnly(Pin).Equals(true))
                    {
                        Pin = xlWorkSheet1.Range["M" + i, "M" + i].Text;
                    }
                    else
                    {
                        Pin = string.Empty;
                        MessageBox.Show(PSQLCardImport.Properties.Resources.CardImportPin + i + ".",
                                                PSQLCardImport.Properties.Resources.ConfPhoenixSQLLite,
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Exclamation);
                    }
                }
                else
                {
                    Pin = string.Empty;
                }

                #endregion

                #region Keys Made
                // Keys made and the user-defined value in column O are copied unvalidated.
                KeysMade = xlWorkSheet1.Range["N" + i, "N" + i].Text;
                #endregion

                #region User Defined
                UserDefined2 = xlWorkSheet1.Range["O" + i, "O" + i].Text;
                #endregion

                #region Daily Allocation

                // Daily allocation must pass IsDigitsOnly. Both a blank cell and rejected text end
                // up as string.Empty, but only rejected text shows a message.
                DailyAlloc = xlWorkSheet1.Range["P" + i, "P" + i].Text;

                if (DailyAlloc != null && DailyAlloc != string.Empty && DailyAlloc != "")
                {
                    if (IsDigitsOnly(DailyAlloc).Equals(true))
                    {
                        DailyAlloc = xlWorkSheet1.Range["P" + i, "P" + i].Text;
                    }
                    else
                    {
                        DailyAlloc = string.Empty;

                        MessageBox.Show(PSQLCardImport.Properties.Resources.CardImportDailyAlloc + i + ".",
                                                PSQLCardImport.Properties.Resources.ConfPhoenixSQLLite,
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Exclamation);
                    }
                }
                else
                {
                    DailyAlloc = string.Empty;
                }

                #endregion

                #region Monthly Allocation

                // Monthly allocation uses the same rule as daily allocation, with its own resource
                // message.
                MonthlyAlloc = xlWorkSheet1.Range["Q" + i, "Q" + i].Text;

                if (MonthlyAlloc != null && MonthlyAlloc != string.Empty && MonthlyAlloc != "")
                {
                    if (IsDigitsOnly(MonthlyAlloc).Equals(true))
                    {
                        MonthlyAlloc = xlWorkSheet1.Range["Q" + i, "Q" + i].Text;
                    }
                    else
                    {
                        MonthlyAlloc = string.Empty;

                        MessageBox.Show(PSQLCardImport.Properties.Resources.CardImportMonthlyAlloc + i + ".",
                                                PSQLCardImport.Properties.Resources.ConfPhoenixSQLLite,
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Exclamation);
                    }
                }
                else
                {
                    MonthlyAlloc = string.Empty;
                }

                #endregion

                #region Estimated MPG

                // Estimated MPG uses the same digits-only check. For example, if IsDigitsOnly
                // rejects "21.5", the value is cleared and the row is reported.
                EstimatedMPG = xlWorkSheet1.Range["R" + i, "R" + i].Text;

                if (EstimatedMPG != null && EstimatedMPG != string.Empty && EstimatedMPG != "")
                {
                    if (IsDigitsOnly(EstimatedMPG).Equals(true))
                    {
                        EstimatedMPG = xlWorkSheet1.Range["R" + i, "R" + i].Text;
                    }
                    else
                    {

                        EstimatedMPG = string.Empty;

                        MessageBox.Show(PSQLCardImport.Properties.Resources.CardImportEstimatedMPG + i + ".",
                                                PSQLCardImport.Properties.Resources.ConfPhoenixSQLLite,
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Exclamation);
                    }
                }
                else
                {
                    EstimatedMPG = string.Empty;
                }

                #endregion

                #region MPG Range
                // MPG range is checked the same way as estimated MPG.
                MPGRange = xlWorkSheet1.Range["S" + i, "S" + i].Text;
                if (MPGRange != null && MPGRange != string.Empty && MPGRange != "")
                {
                    if (IsDigitsOnly(MPGRange).Equals(true))
                    {
                        MPGRange = xlWorkSheet1.Range["S" + i, "S" + i].Text;
                    }
                    else
                    {
                        MPGRange = string.Empty;

                        MessageBox.Show(PSQLCardImport.Properties.Resources.CardImportMPGRange + i + ".",
                                                PSQLCardImport.Properties.Resources.ConfPhoenixSQLLite,
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Exclamation);
                    }

                }
                else
                {
                    MPGRange = string.Empty;
                }


                #endregion

                #region Second Language
                // Columns T through Y are copied as raw text with no default or validation.
                SecLang = xlWorkSheet1.Range["T" + i, "T" + i].Text;
                #endregion

                #region Update Card
                UpdateCard = xlWorkSheet1.Range["U" + i, "U" + i].Text;
                #endregion

                #region Allow Misc Entry
                AllowMiscEntry = xlWorkSheet1.Range["V" + i, "V" + i].Text;
                #endregion

                #region Allow Odometer Entry
                AllowOdometEntry = xlWorkSheet1.Range["W" + i, "W" + i].Text;
                #endregion

                #region ISChipKey
                ISChipKey = xlWorkSheet1.Range["X" + i, "X" + i].Text;
                #endregion

                #region All Sites
                AllSites = xlWorkSheet1.Range["Y" + i, "Y" + i].Text;
                #endregion

                #region Fuel Zone
                // A blank fuel zone becomes string.Empty; any other text is kept unchecked.
                FuelZone = xlWorkSheet1.Range["Z" + i, "Z" + i].Text;
                if (FuelZone != null && FuelZone != string.Empty && FuelZone != "")
                {
                    FuelZone = xlWorkSheet1.Range["Z" + i, "Z" + i].Text;
                }
                else
                {
                    FuelZone = string.Empty;
                }

                #endregion

                #region Notes
                // Notes and the prompt sequence are copied without checks.
                Notes = xlWorkSheet1.Range["AA" + i, "AA" + i].Text;
                #endregion

                #region PromptSeq
                PromptSeq = xlWorkSheet1.Range["AB" + i, "AB" + i].Text;
                #endregion

                #region VerifyLettL1
                // The three verify-letter columns (AC, AE, AG) each alternate with an entry column
                // (AD, AF, AH). The verify columns are blank-normalized and the entry columns are
                // copied raw.
                VerifyLettL1 = xlWorkSheet1.Range["AC" + i, "AC" + i].Text;
                if (VerifyLettL1 != null && VerifyLettL1 != string.Empty && VerifyLettL1 != "")
                {
                    VerifyLettL1 = xlWorkSheet1.Range["AC" + i, "AC" + i].Text;
                }
                else
                {
                    VerifyLettL1 = string.Empty;
                }

                #endregion

                #region Entry1
                // Entry values are not checked against their verify-letter columns here.
                Entry1 = xlWorkSheet1.Range["AD" + i, "AD" + i].Text;
                #endregion

                #region VerifyLettL2
                VerifyLettL2 = xlWorkSheet1.Range["AE" + i, "AE" + i].Text;
                if (VerifyLettL2 != null && VerifyLettL2 != string.Empty && VerifyLettL2 != "")
                {
                    VerifyLettL2 = xlWorkSheet1.Range["AE" + i, "AE" + i].Text;
                }
                else
                {
                    VerifyLettL2 = string.Empty;
                }

                #endregion

                #region Entry2
                Entry2 = xlWorkSheet1.Range["AF" + i, "AF" + i].Text;
                #endregion

                #region VerifyLLettL3
                VerifyLettL3 = xlWorkSheet1.Range["AG" + i, "AG" + i].Text;
                if (VerifyLettL3 != null && VerifyLettL3 != string.Empty && VerifyLettL3 != "")
                {
                    VerifyLettL3 = xlWorkSheet1.Range["AG" + i, "AG" + i].Text;
                }
                else
                {
                    VerifyLettL3 = string.Empty;
                }

                #endregion

                #region Entry3
                Entry3 = xlWorkSheet1.Range["AH" + i, "AH" + i].Text;
                #endregion

                #region WarLimitOdometer
                // Odometer warning limit defaults to "0" rather than empty, both when the cell is
                // blank and when IsDigitsOnly rejects it. Only the rejected case shows a message.
                WarLimitOdometer = xlWorkSheet1.Range["AI" + i, "AI" + i].Text;
                if (WarLimitOdometer != null && WarLimitOdometer != string.Empty && WarLimitOdometer != "")
                {
                    if (IsDigitsOnly(WarLimitOdometer).Equals(true))
                    {
                        WarLimitOdometer = xlWorkSheet1.Range["AI" + i, "AI" + i].Text;
                    }
                    else
                    {
                        WarLimitOdometer = "0";
                        MessageBox.Show(PSQLCardImport.Properties.Resources.CardImportWarningLimit + i + ".",
                                                PSQLCardImport.Properties.Resources.ConfPhoenixSQLLite,
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Exclamation);
                    }
                }
                else
                {
                    WarLimitOdometer = "0";
                }

                #endregion

                #region NoFuelLimitOdometer
                // No-fuel odometer limit uses the same "0" default and digits check as the warning
                // limit.
                NoFuelLimitOdometer = xlWorkSheet1.Range["AJ" + i, "AJ" + i].Text;
                if (NoFuelLimitOdometer != null && NoFuelLimitOdometer != string.Empty && NoFuelLimitOdometer != "")
                {
                    if (IsDigitsOnly(NoFuelLimitOdometer).Equals(true))
                    {
                        NoFuelLimitOdometer = xlWorkSheet1.Range["AJ" + i, "AJ" + i].Text;
                    }
                    else
                    {
                        NoFuelLimitOdometer = "0";
                        MessageBox.Show(PSQLCardImport.Properties.Resources.CardImportNoFuel + i + ".",
                                                PSQLCardImport.Properties.Resources.ConfPhoenixSQLLite,
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Exclamation);
                    }
                }
                else
                {
                    NoFuelLimitOdometer = "0";
                }


                #endregion

                #region LowerOdometer
                // Lower and upper odometer bounds are blank-normalized only. Nothing compares them
                // with each other or with the limits above.
                LowerOdometer = xlWorkSheet1.Range["AK" + i, "AK" + i].Text;
                if (LowerOdometer != null && LowerOdometer != string.Empty && LowerOdometer != "")
                {
                    LowerOdometer = xlWorkSheet1.Range["AK" + i, "AK" + i].Text;
                }
                else
                {
                    LowerOdometer = string.Empty;
                }
                #endregion

                #region UpperOdometer
                UpperOdometer = xlWorkSheet1.Range["AL" + i, "AL" + i].Text;
                if (UpperOdometer != null && UpperOdometer != string.Empty && UpperOdometer != "")
                {
                    UpperOdometer = xlWorkSheet1.Range["AL" + i, "AL" + i].Text;
                }
                else
                {
                    UpperOdometer = string.Empty;
                }
                #endregion

                #region Daily Fuel
                // Daily fuel is not checked with IsDigitsOnly, unlike the allocation columns; only
                // blanks are normalized.
                DailyFuel = xlWorkSheet1.Range["AM" + i, "AM" + i].Text;
                if (DailyFuel != null && DailyFuel != string.Empty && DailyFuel != "")
                {
                    DailyFuel = xlWorkSheet1.Range["AM" + i, "AM" + i].Text;
                }
                else
                {
                    DailyFuel = string.Empty;
                }
                #endregion

                #region MethodForce
                // MethodForce in column AN is the last column read; anything to the right of AN is
                // ignored.
                MethodForce = xlWorkSheet1.Range["AN" + i, "AN" + i].Text;
                if (MethodForce != null && MethodForce != string.Empty && MethodForce != "")
                {
                    MethodForce = xlWorkSheet1.Range["AN" + i, "AN" + i].Text;
                }
                else
                {
                    MethodForce = string.Empty;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The exception is recorded with its Source and StackTrace under a fixed location
                // label and user name, then swallowed. The caller gets no signal that the row was
                // only partly read.
                var objError = new Error();
                objError.WriteErrorsToTable(" Card Import - ExcelColumns", 
                                            " Card Import Page in ExcelColumns Event", 
                                            ex.Source,  
                                            ex.StackTrace, 
                                            "Sysadmin");
            }
        }
        #endregion
    }
}
