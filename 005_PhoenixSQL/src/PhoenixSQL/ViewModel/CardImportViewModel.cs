/*
 * Drives the download and browse steps of a card import screen. The constructor fixes the thread's
 * date format to MM/dd/yyyy, decrypts the configured connection string into sDbInfo and resets the
 * model's file flags. The four commands are created lazily and bound to DownLoadTemplate,
 * BrowseData, ImportTemplate and DeleteTemplateFile. DownLoadTemplate checks the database with
 * IsServerConnected and checks that Excel is registered. It then loads card info, opens
 * Template.xlsx, fills its dropdowns and saves a copy where the user chooses, and finally quits
 * and kills that Excel process. BrowseData only records the chosen file path and sets the model
 * flags.
 */
using System;
using System.Windows.Input;
using System.ComponentModel;
using PhoenixSQL.Commands;
using PhoenixSQL.Model;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.Win32;
using PhoenixNextGen.CommonServices;
using System.Diagnostics;
using PhoenixSQL;
using System.Globalization;
using System.Threading;
using System.Configuration;
using System.Windows.Threading;
using Properties = PSQLCardImport.Properties;
namespace PhoenixSQL.ViewModel
{
    partial class CardImportViewModel : INotifyPropertyChanged
    {
        #region Data
        /// <summary>
        /// Used in the finally block of DownLoadTemplate to turn the Excel window handle into a
        /// process id, so that exactly that Excel process can be killed.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
        /// <summary>
        /// Passed for every optional COM parameter of Workbooks.Open, so Excel uses its own
        /// defaults.
        /// </summary>
        object oMissing = Missing.Value;
        /// <summary>
        /// Source of the card data that DownLoadTemplate checks before it builds a template;
        /// LoadCardInfo("1") is read through table indexes 0 and 4.
        /// </summary>
        PhoenixNextGen.PhoenixCore.Cards objClsCards = new PhoenixNextGen.PhoenixCore.Cards();
        private Excel.Range xlsRange1;
        private Excel.Range xlsRange2;
        private Excel.Range xlsRange3;
        private Excel.Range xlsRange4;
        private Excel.Range xlsRange5;
        private Excel.Range xlsRange7;
        private Excel.Range xlsRange8;
        private Excel.Range xlsRange9;
        private Excel.Range xlsRange10;
        private Excel.Range xlsRange11;
        private Excel.Range xlsRange12;
        private Excel.Range xlsRange13;
        private Excel.Range xlsRange14;
        private Excel.Range xlsRange15;
        private DataTable dt1;
        private DataTable dt2;
        private DataTable dt3;
        private DataTable dt4;
        private DataTable dt5;
        private DataTable dt7;
        private DataTable dt8;
        private DataTable dt9;
        private DataTable dt10;
        private DataTable dtimport;
        private string Values1;
        private string Values2;
        private string Values3;
        private string Values4;
        private string Values5;
        private string Values7;
        private string Values8;
        private string Values9;
        private string Values10;
        private string Values11;
        private string Values12;
        private string Values13 = string.Empty;
        private int count1;
        private int count2;
        private int count3;
        private int count4;
        private int count5;
        private int count7;
        private int count8;
        private int count9;
        private int count10;
        private string AcctName;
        private string CardType;
        private string CardStatus;
        private string CardNo;
        private string CardName;
        private string ShortName;
        private string ProdRestr;
        private string QtyRestr;
        private string Odometer;
        private string ISExpiration;
        private string ExpirationDate;
        private string Pin;
        private string KeysMade;
        private string UserDefined2;
        private string DailyAlloc;
        private string MonthlyAlloc;
        private string EstimatedMPG;
        private string MPGRange;
        private string UpdateCard;
        private string AllowMiscEntry;
        private string AllowOdometEntry;
        private string ISChipKey;
        private string AllSites;
        private string FuelZone;
        private string PromptSeq;
        private string VerifyLettL1;
        private string Entry1;
        private string VerifyLettL2;
        private string Entry2;
        private string VerifyLettL3;
        private string Entry3 = string.Empty;
        private string WarLimitOdometer;
        private string NoFuelLimitOdometer;
        private string LowerOdometer;
        private string UpperOdometer;
        private string DailyFuel;
        private string Reason = string.Empty;
        private string SecLang = string.Empty;
        private string Notes = string.Empty;
        private string MethodForce = string.Empty;
        private string[] sTemp1;
        private string[] sTemp2;
        private string[] sTemp3;
        private string[] sTemp4;
        private string[] sTemp5;
        private string[] sTemp7;
        private string[] sTemp8;
        private string[] sTemp9;
        private string[] sTemp10;
        private string[] splitAcctNum;
        private string[] splitCardType;
        private string[] splitCardStatus;
        private string[] splitProdRestr;
        private string[] splitQtyRestr;
        private string[] splitReason;
        private string[] splitFuelZone;
        private string[] splitVerify1;
        private string[] splitVerify2;
        private string[] splitVerify3;
        private string[] splitLowerOdomet;
        private string[] splitUpperOdomet;
        private string[] splitDailyFuel;
        private string[] splitMethodForce;
        /// <summary>
        /// Holds the decrypted connection string. If the constructor throws before it is set, it
        /// stays empty, and IsServerConnected then returns false without trying to connect.
        /// </summary>
        private string sDbInfo = string.Empty;
        PhoenixNextGen.PhoenixCore.ImportExport objImportExport = new PhoenixNextGen.PhoenixCore.ImportExport();
        private string siteID;
        private string ExtSiteId = string.Empty;
        private string[] exSite;
        private int excelCount = 251;
        private string iResult;
        private bool bExist;
        /// <summary>
        /// Written by GetWindowThreadProcessId in DownLoadTemplate and compared against running
        /// Excel process ids.
        /// </summary>
        uint iProcessId ;
        private bool first = true;
        #endregion

        #region Constructor
        /// <summary>
        /// Any exception is logged and not rethrown, so the object can be left part-built. For
        /// example, if decryption fails, account_Data stays null and CreateDatatable is never
        /// reached.
        /// </summary>
        public CardImportViewModel()
        {
            try
            {
                // A copy of the current culture is made by name, so only the short date pattern
                // and the separator change and all other regional settings stay. Date text on this
                // thread then formats and parses as, e.g., 03/15/2024.
                CultureInfo OverrideCultureInfo = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name);
                OverrideCultureInfo.DateTimeFormat.ShortDatePattern = "MM/dd/yyyy";
                OverrideCultureInfo.DateTimeFormat.DateSeparator = "/";
                Thread.CurrentThread.CurrentCulture = OverrideCultureInfo;

                // A missing ConnectionString key makes ToString throw here, which ends the
                // constructor through the catch below.
                sDbInfo = ConfigurationManager.AppSettings["ConnectionString"].ToString();
                sDbInfo = PhoenixNextGen.CommonServices.CommonBL.Decrypt(sDbInfo);
                // The backing field is set directly, so no PropertyChanged is raised during
                // construction.
                account_Data = new CardImportModel();
                // All three flags start false, so the view begins with no file chosen until
                // BrowseData sets them.
                CardImportModel.ISFilePathName = false;
                CardImportModel.ISTempFileName = false;
                CardImportModel.ISDeleteTempFileName = false;
                CreateDatatable();
            }
            catch (Exception ex)
            {
                Error objError = new Error();
                objError.WriteErrorsToTable(" Card Import - CardImportViewModel", " Card Import Page in CardImportViewModel Event", ex.Source, ex.StackTrace, "Sysadmin");
            }
        }
        #endregion
        #region object---

        private CardImportModel account_Data;
        /// <summary>
        /// Replacing the whole model raises PropertyChanged for "CardImportModel", so bindings on
        /// its members re-read from the new instance.
        /// </summary>
        public CardImportModel CardImportModel
        {
            get
            {
                return account_Data;
            }
            set
            {
                account_Data = value;
                this.InvokePropertyChanged("CardImportModel");
            }

        }
        #endregion

        #region DownloadCommand
        private DelegateCommand downloadCommand;

        /// <summary>
        /// The command is built on the first get and the same instance is returned afterwards, so
        /// every binding shares one command.
        /// </summary>
        public ICommand DownloadCommand
        {
            get
            {
                if (downloadCommand == null)
                {
                    downloadCommand = new DelegateCommand(this.DownLoadTemplate);
                }
                return downloadCommand;
            }
        }
       
        #endregion
        #region BrowseCommand
        private DelegateCommand browseCommand;

        public ICommand BrowseCommand
        {
            get
            {
                if (browseCommand == null)
                {
                    browseCommand = new DelegateCommand(this.BrowseData);
                }
                return browseCommand;
            }
        }
        private DelegateCommand importCommand;

        public ICommand ImportCommand
        {
            get
            {
                if (importCommand == null)
                {
                    importCommand = new DelegateCommand(this.ImportTemplate);
                }
                return importCommand;
            }
        }
        private DelegateCommand deleteCommand;

        public ICommand DeleteCommand
        {
            get
            {
                if (deleteCommand == null)
                {
                    deleteCommand = new DelegateCommand(this.DeleteTemplateFile);
                }
                return deleteCommand;
            }
        }
        #endregion

        #region DownloadTemplate
        #region IsServerConnected: CHECK CONNECTION=================
        /// <summary>
        /// Returns true only when a connection opens. A blank or whitespace string returns false
        /// without opening anything, and any exception during Open also gives false.
        /// </summary>
        public bool IsServerConnected(string ConnString)
        {

            SqlConnection oCon = new SqlConnection(ConnString);

            if (ConnString.Trim() == "")
            {

                return false;

            }
            else
            {

                try
                {

                    oCon.Open();

                    return true;

                }
                catch (SqlException)
                {

                    return false;

                }
                catch (Exception)
                {

                    return false;

                }
                finally
                {

                    // Runs after both the return true and the return false paths, so the test
                    // connection is never left open.
                    oCon.Close();

                }

            }

        }
        #endregion
        /// <summary>
        /// Shows a loading window, checks the database, then checks for Excel. It requires rows in
        /// tables 0 and 4 of LoadCardInfo("1") before it builds the template. Each failure branch
        /// closes the loading window and shows its own message.
        /// </summary>
        private void DownLoadTemplate()
        {
            Loading loadpage = new Loading();
            loadpage.Show();
            // To check whether connection exist  or not
            bool bConnect = IsServerConnected(sDbInfo);
            if (bConnect)
            {
                // The App Paths entry for Excel.exe is used only as a presence test for an
                // installed Excel; the key is closed right away because nothing is read from it.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Excel.exe");
                // The cursor is hidden while Excel is driven and comes back when the using block
                // disposes the override.
                using (StackedCursorOverride NoCursor = new StackedCursorOverride(Cursors.None))
                {
                    if (key != null)
                    {
                        key.Close();
                        Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                        Excel.Worksheet xlWorkSheet = null;

                        try
                        {
                            DataTable dtCardStaus = new DataTable();
                            // If table 0 has no rows, the CardImportCardStatus warning is shown
                            // and no workbook is opened.
                            dtCardStaus = objClsCards.LoadCardInfo("1").Tables[0];
                            if (dtCardStaus.Rows.Count > 0)
                            {
                                DataTable dt4 = new DataTable();
                                // LoadCardInfo is called a second time here; if table 4 is empty,
                                // the CardImportAccountNotfound warning is shown instead of a
                                // template.
                                dt4 = objClsCards.LoadCardInfo("1").Tables[4];
                                if (dt4.Rows.Count > 0)
                                {
                                    // The template is resolved against the application base
                                    // directory. If Template.xlsx is not there, Open throws and
                                    // the catch below shows its messages.
                                    String TemplatePathWithName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Template.xlsx");
                                    Excel._Workbook Templatebook = excelApp.Workbooks.Open(TemplatePathWithName, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing);
                                    xlWorkSheet = (Excel.Worksheet)Templatebook.Sheets["Sheet1"];
                                    // The worksheet is passed in before the save dialog, so
                                    // whatever PopulateDropdown writes ends up in the saved copy.
                                    // The template file on disk stays unchanged, because SaveAs
                                    // writes to the new path.
                                    PopulateDropdown(xlWorkSheet);

                                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                                    saveFileDialog.FileName = "Card Template";
                                    saveFileDialog.DefaultExt = ".xlsx|.xlsx";
                                    saveFileDialog.Filter = "Excel File(.xlsx)|*.xlsx";
                                    // ShowDialog returns a nullable bool, and only an explicit
                                    // true leads to a save. On cancel the workbook is discarded,
                                    // and the finally block still shuts Excel down.
                                    bool? result = saveFileDialog.ShowDialog();
                                    string filename = saveFileDialog.FileName;
                                    if (result != null && result == true)//To check whether folder path is selected or not
                                    {
                                        // With alerts off, SaveAs overwrites an existing file of
                                        // the same name without Excel asking.
                                        excelApp.DisplayAlerts = false;
                                        // Saves in the Open XML workbook format, which matches the
                                        // .xlsx filter above.
                                        Templatebook.SaveAs(filename, Excel.XlFileFormat.xlOpenXMLWorkbook, null, null, false, false, Excel.XlSaveAsAccessMode.xlNoChange, false, false, null, null, null);
                                        loadpage.Close();
                                        MessageBox.Show(Properties.Resources.CardImportDownload, Properties.Resources.ConfPhoenixSQLLite, MessageBoxButton.OK, MessageBoxImage.Information);
                                    }
                                }
                                else
                                {
                                    loadpage.Close();
                                    MessageBox.Show(Properties.Resources.CardImportAccountNotfound, Properties.Resources.ConfPhoenixSQLLite, MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                            }
                            else
                            {
                                loadpage.Close();
                                MessageBox.Show(Properties.Resources.CardImportCardStatus, Properties.Resources.ConfPhoenixSQLLite, MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure, including a missing Template.xlsx or a save error, is
                            // logged and then reported with two message boxes in a row.
                            loadpage.Close();
                            Error objError = new Error();
                            objError.WriteErrorsToTable(" Card Import - DownLoadTemplate", " Card Import Page in DownLoadTemplate Event", ex.Source, ex.StackTrace, "Sysadmin");
                            MessageBox.Show(Properties.Resources.CardImportCloseTemplate, Properties.Resources.ConfPhoenixSQLLite, MessageBoxButton.OK, MessageBoxImage.Error);
                            MessageBox.Show(Properties.Resources.CardImportFailToDownLoad, Properties.Resources.ConfPhoenixSQLLite, MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        finally
                        {
                            // The process id is read from the window handle before Quit, while the
                            // window still exists. Kill then ends the process if Quit left it
                            // running, so other Excel instances are not touched. Kill errors, such
                            // as the process having already exited, are ignored.
                            GetWindowThreadProcessId(new IntPtr(excelApp.Hwnd), out iProcessId);
                            excelApp.DisplayAlerts = false;
                            excelApp.Quit();
                            Process[] ExcelProcesses = Process.GetProcessesByName("Excel");
                            foreach (Process temp in ExcelProcesses)
                            {
                                if (temp.Id == iProcessId)
                                {
                                    try
                                    {
                                        temp.Kill();
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            // Releasing the runtime callable wrappers drops the COM references
                            // held by this method; the fields are then set to null so nothing uses
                            // the released objects.
                            if (xlWorkSheet != null)
                            {
                                Marshal.ReleaseComObject(xlWorkSheet);
                            }
                            if (excelApp != null)
                            {
                                Marshal.ReleaseComObject(excelApp);
                            }
                            xlWorkSheet = null;
                            excelApp = null;

                        }
                    }
                    else
                    {
                        loadpage.Close();
                        MessageBox.Show(Properties.Resources.CardImportMicrosoftNotInstalled, Properties.Resources.ConfPhoenixSQLLite, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                loadpage.Close();
            }
            else//IF connection not exist
            {
                loadpage.Close();
                // This text is fixed in the code and not taken from the resources like the other
                // messages.
                MessageBox.Show("Could not establish database connection due to sql server service stopped. Start the sql server service if not running and restart the application.", "PhoenixSQL", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Both .xls and .xlsx files can be chosen. On confirm, the path goes into TempFileName and
        /// three flags turn true. On cancel the model is left exactly as it was.
        /// </summary>
        private void BrowseData()
        {
            try
            {

                OpenFileDialog ofd1 = new OpenFileDialog();
                ofd1.DefaultExt = ".xls|.xls";
                ofd1.Filter = "Excel File(.xls, .xlsx)|*.xls;*.xlsx";
                bool? dialogResult = ofd1.ShowDialog();
                if (dialogResult != null && dialogResult == true)
                {
                    string strfilePath = ofd1.FileName;
                    CardImportModel.TempFileName = strfilePath;
                    CardImportModel.ISTempFileName = true;
                    CardImportModel.ISDeleteTempFileName = true;
                    CardImportModel.ISFilePathName = true;
                }
            }
            catch (Exception ex)
            {
                Error objError = new Error();
                objError.WriteErrorsToTable(" Card Import - BrowseData", " Card Import Page in BrowseData Event", ex.Source, ex.StackTrace, "Sysadmin");
                // The exception's stack trace, not its message, is what the user sees, after it is
                // logged.
                MessageBox.Show(ex.StackTrace, Properties.Resources.ConfPhoenixSQLLite, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion
    }
    
}
