/*
 * Holds the settings and state of one scheduled job against a site controller or tank gauge, and
 * the routines that job uses from start to finish. An Initialize…Property method copies a
 * scheduler or connection DataRow into the instance properties. SendCommand and the WaitFor family
 * then talk to the device over CommPort, or over NetworkLink when it is set: SetPrompt logs in,
 * DoTransactions pulls transaction records into XML, and InsertPollTransData stores them.
 * PrintScheduleReports turns ReportParameters into export files, web-service reports or a
 * PrintHandler run, using GetExportData and the Export writers. The UpdateScheduler… methods
 * record each result in the database and in the static tables dtSchedulerPollLastResult and
 * dtATGSchedulerPollLastResult, which every instance and thread shares.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Xml;
using System.IO.Ports;
using System.IO;
using System.Configuration;
using System.Threading;
using DataBaseLayer;
using System.Data;
using ServiceEngine.PNG3WebService;
using System.Web.Mail;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
using System.Diagnostics;
using System.Reflection;
using System.Globalization;
using System.Data.Sql; 
#endregion
namespace ServiceEngine
{
    /// <summary>
    /// One instance carries one job at a time. Its properties are overwritten by each
    /// Initialize…Property call, so an instance must not run two jobs at once. The static members
    /// (the result tables, lock objects and constants) are shared by every instance.
    /// </summary>
    public class CommonClass
    {
        #region Declarations
        #region Fields
        
        #region String
        #region ModuleName
        /// <summary>
        /// Both values are read from Server once, when the type is first initialized. Later changes
        /// to Server.IRead or Server.IWrite do not reach these fields, because int values are
        /// copied.
        /// </summary>
        public static int iReadTimeout = Server.IRead;
        public static int iWriteTimeout = Server.IWrite;
        //Processes of Scheduler
        public const string RestoreCard = "RestoreCard";
        public const string RestoreSystem = "RestoreSystem";
        public const string UpdateCard = "UpdateCard";
        public const string Polling = "Polling";
        public const string BackupCard = "BackupCard";
        public const string BackupSystem = "BackupSystem";
        /// <summary>
        /// The text is "PrintReport", which differs from the constant's name. UpdateSchedulerLog
        /// maps the "Export Data" process back to this value. UpdateSchedulerPollLog and
        /// InitializeLinkedPrintReportProperty compare Process against it.
        /// </summary>
        public const string PrintReports = "PrintReport";
        public const string Scheduler = "Scheduler";
        /// <summary>
        /// UpdateSchedulerLog runs its price-zone status block when Process equals this value.
        /// </summary>
        public const string Reprice = "Reprice";
        public const string ATGData = "ATGData";
        //Connection types (DefaultConn)
        public const string MODEM = "MODEM";
        /// <summary>
        /// The members carry explicit values, so COM is 1 and MODEM is 2 whenever they are
        /// converted to int.
        /// </summary>
        public enum enumATGConnectionType { COM = 1, MODEM = 2 }
        public static bool bSchdulerRequestStarted = false;
        #endregion

        #region Gauge
        public static string sCmdDwnPct = "dwn pct";
        public static bool bATGSchdulerRequestStarted = false;
        #endregion
        #region System
        /// <summary>
        /// Each field is a one-character string built from the character code shown.
        /// FormatSendMessage and FormatRecvMessage swap these characters for the matching "(n)"
        /// text, so the comm log holds only printable text.
        /// </summary>
        public static string sCmdCtrlC = Convert.ToChar(3).ToString();
        public static string sCmdCtrlZ = Convert.ToChar(26).ToString();
        /// <summary>
        /// sSTART_STRING has the same character as sNumber1, and sEND_STRING the same as sCmdCtrlC
        /// and sNumber3. Replacing one of them in a string also replaces the others.
        /// </summary>
        public static string sSTART_STRING = Convert.ToChar(1).ToString();
        public static string sEND_STRING = Convert.ToChar(3).ToString();
        public static string sCmdCtrlY = Convert.ToChar(25).ToString();
        /// <summary>
        /// The sNumber0–sNumber9 fields hold the control characters with codes 0 to 9, not the
        /// digit characters. The "(13)" text that FormatSendMessage inserts first is therefore left
        /// alone by the later sNumber1 and sNumber3 replacements.
        /// </summary>
        public static string sNumber0 = Convert.ToChar(0).ToString();
        public static string sNumber1 = Convert.ToChar(1).ToString();
        public static string sNumber2 = Convert.ToChar(2).ToString();
        public static string sNumber3 = Convert.ToChar(3).ToString();
        public static string sNumber4 = Convert.ToChar(4).ToString();
        public static string sNumber5 = Convert.ToChar(5).ToString();
        public static string sNumber6 = Convert.ToChar(6).ToString();
        /// <summary>
        /// GetResponseNoSend passes sNumber7 to WaitForConnection as a match-anywhere marker and
        /// also tests for character 7 itself. When it is present, the reply becomes PROMPT_BEL.
        /// </summary>
        public static string sNumber7 = Convert.ToChar(7).ToString();
        /// <summary>
        /// Character 8 here is the same as sBackSpace ("\b"). FormatSendMessage logs it as "(8)",
        /// which is also the value of sBackSpaceAscii.
        /// </summary>
        public static string sNumber8 = Convert.ToChar(8).ToString();
        public static string sNumber9 = Convert.ToChar(9).ToString();
        #endregion
        #region FSC
        /// <summary>
        /// SetPrompt switches on the reply text that GetResponseNoSend produces. Those replies are
        /// cut to at most the last 10 characters and upper-cased, except the exact lowercase
        /// prompts "r&gt;" and "l&gt;". Only those two lowercase prompts can therefore match here.
        /// </summary>
        public const string PROMPT_REMOTE = "r>";
        public const string PROMPT_RESTRICT = "$";
        public const string PROMPT_PRIV = ">";
        public const string PROMPT_PRIV_LOGGEDIN = "P>";
        public const string PROMPT_REMOTE_LOGGEDIN = "R>";
        public const string PROMPT_LANPORT = "l>";
        public const string PROMPT_LANPORT_PRIV_LOGGEDIN = "L>";
        /// <summary>
        /// Several prompt constants are exactly 10 characters long because GetResponseNoSend keeps
        /// only the last 10 characters of the trimmed last line. For example, a line ending "PRESS
        /// 'RETURN' KEY" is cut to "ETURN' KEY", which equals this constant. " CATEGORY:", "
        /// PASSWORD:", "OR (Y/N) ?" and "DISCONNECT" are also 10 characters each.
        /// </summary>
        public const string PROMPT_MENU_RETURNKEY = "ETURN' KEY";
        public const string PROMPT_MENU_CATAGORY = " CATEGORY:";
        public const string PROMPT_PASSWORD = " PASSWORD:";
        public const string PROMPT_BAD_PASSWORD = "BAD PASSWORD";
        public const string PROMPT_BAD_PASSWORD_DISCONNECT = "DISCONNECT";
        public const string PROMPT_MEMORY_ERROR = "OR (Y/N) ?";
        /// <summary>
        /// GetResponseNoSend returns this text in place of the reply whenever the reply contains
        /// character 7. SetPrompt treats it as a failed main password.
        /// </summary>
        public const string PROMPT_BEL = "(7)";
        public const string sCrLf = "\r\n";
        public const string sLf = "\n";
        public const string sCr = "\r";
        /// <summary>
        /// These are the printable forms written to the comm log in place of CR and LF by
        /// FormatSendMessage and FormatRecvMessage.
        /// </summary>
        public const string sCrAscii = "(13)";
        public const string sLfAscii = "(10)";
        /// <summary>
        /// "&gt;" ends most exchanges. WaitFor(sPrompt) keeps reading until the accumulated reply
        /// ends with it, and DoTransactions uses it to spot the end of the poll listing.
        /// </summary>
        public const string sPrompt = ">";
        public const string sLPrompt = "L";
        public const string sRPrompt = "R";
        public const string sPPrompt = "P";
        public const string slPrompt = "l>";
        /// <summary>
        /// sPrompt and these three constants are the same prompt strings under another naming.
        /// GetResponseNoSend leaves a reply equal to srPrompt or slPrompt in lowercase so it can
        /// still match.
        /// </summary>
        public const string srPrompt = "r>";
        public const string spPrompt = "p>";
        public const string sRemotePassword = "REMOTE PASSWORD";
        public const string sModemPassword = "MODEM PASSWORD";
        public const string sReturnKeyPrompt = "'RETURN' key";
        /// <summary>
        /// WaitForConnection and COMFSCMenuHandling compare against this text case-sensitively with
        /// EndsWith, so the trailing space is part of the match.
        /// </summary>
        public const string sCategoryPrompt = "CATEGORY: ";
        public const string sQuestionMark = "? ";
        /// <summary>
        /// "SHOW TRANS CF ALL" contains "SHOW TRANS CF". An upper-case Contains test for the
        /// shorter command therefore matches both forms. CreateXMLForPolling uses that to recognise
        /// the header line that echoes either command.
        /// </summary>
        public const string sCmdShowTransCf = "SHOW TRANS CF";
        public const string sCmdShowTransCfAll = "SHOW TRANS CF ALL";
        /// <summary>
        /// Single-letter answers to the controller's yes/no questions. ClearTransactionsAfterPoll
        /// and the SET MENU exchanges send them followed by CRLF.
        /// </summary>
        public const string sCmdNo = "N";
        public const string sCmdYes = "Y";
        public const string sCmdBackup = "BACKUP";
        public const string sCmdSysBackup = "SYSBACKUP";
        /// <summary>
        /// FormatSendMessage and FormatRecvMessage log the control characters above as these texts.
        /// For example, the character with code 3 becomes "(3)" in the log.
        /// </summary>
        public const string sCmdCtrlCAscii = "(3)";
        public const string sCmdCtrlYAscii = "(25)";
        public const string sNumber0Ascii = "(0)";
        public const string sNumber1Ascii = "(1)";
        public const string sNumber2Ascii = "(2)";
        public const string sNumber3Ascii = "(3)";
        public const string sNumber4Ascii = "(4)";
        public const string sNumber5Ascii = "(5)";
        public const string sNumber6Ascii = "(6)";
        public const string sNumber7Ascii = "(7)";
        public const string sNumber8Ascii = "(8)";
        public const string sNumber9Ascii = "(9)";
        public const string sCmdCtrlZAscii = "(26)";
        public const string sCmdSort = "SORT";
        public const string sCmdSlashSlash = "//";
        public const string sBackSpaceAscii = "(8)";
        public const string sBackSpace = "\b";
        /// <summary>
        /// sEndofRecord followed by CRLF marks the end of the transaction listing for
        /// CreateXMLForPolling. DoTransactions sends "//\r\n" through CreateXMLForPolling after a
        /// failure to close the open XML elements.
        /// </summary>
        public const string sEndofRecord = "//";
        public const string sCmdBye = "BYE";
        public const string sCmdShowCardSummary = "SHOW CARD SUMMARY";
        public const string sCmdShowVersion = "SHOW VERSION";
        public const string sCmdSetMenu = "SET MENU";
        public const string sCmdPass = "PASS";
        /// <summary>
        /// Fixed prompt fragments that the device may end a reply with. Callers pass them to the
        /// WaitFor overloads as end markers.
        /// </summary>
        public const string sHashCollan = "#: ";
        public const string sCollanWithSpace = ": ";
        public const string sCmdLi = "li";
        /// <summary>
        /// StripSignalCharacter removes a trailing "X" or "R" from a record and returns it to the
        /// caller, who decides whether the record ends the stream or is to be sent again.
        /// </summary>
        public const string sTerminateChar = "X";
        public const string sRepeatChar = "R";

        //timings
        public const int iCDHoldingTimeout = 90000;//90 seconds
        /// <summary>
        /// All timings here are in milliseconds. iCDHoldingTimeout feeds the TimerControl in
        /// WaitForCarrierDetect, iTerminalTimeout feeds the seven-marker WaitFor, and
        /// iWebServiceTimeout is set on the report web service in PrintScheduleReports.
        /// </summary>
        public const int iSortReadTimeout = 900000;//15 Minutes
        public const int iTerminalTimeout = 180000;//3 Minutes
        public const int iWebServiceTimeout = 60000;//1 minute
        public const int iModemConnectionSleepTime = 35000;//35 seconds
        /// <summary>
        /// SetPrompt tests this limit before counting each pass. Passes with counters 0 to 20 run
        /// normally, and the 22nd read, with the counter at 21, throws.
        /// </summary>
        public const int iSetPromptRetries = 20;

        //Faults
        public const string sNoDialtone = "NO DIAL TONE";
        public const string sNoAnswer = "NO ANSWER";
        public const string sBusy = "BUSY";
        public const string sBadPassword = "BAD PASSWORD";
        public const string sNoCarrier = "NO CARRIER";
        public const string sDoesNotExist = "DOES NOT EXIST";
        /// <summary>
        /// "ERROR" raises an exception only when the whole accumulated reply is shorter than 10
        /// characters. A bare "ERROR\r\n" (7 characters) fails the job, but a longer listing that
        /// happens to contain the word does not.
        /// </summary>
        public const string sError = "ERROR";
        #endregion
        #region AnleMaster
        /// <summary>
        /// Each command prefix below ends with a space so an argument can be appended directly.
        /// </summary>
        public const int iNoCURepeat = 2;
        public const string sCtrlAAscii = "(1)";
        public const string sCmdUpdate = "UPDATE ";
        public const string sCmdRestore = "RESTORE ";
        /// <summary>
        /// ClearTransactionsAfterPoll builds "CLEAR TRANSACTIONS " + date in "MMM dd, yyyy" form +
        /// " SEQUENCE " + sequence number + CRLF.
        /// </summary>
        public const string sCmdClearTransactions = "CLEAR TRANSACTIONS ";
        public const string sCmdClearTransactionsSequence = " SEQUENCE ";
        #endregion
        /// <summary>
        /// sDollar has the same text as PROMPT_RESTRICT.
        /// </summary>
        public const string sDollar = "$";
        #region FSMMsgBox
        public const string sOK = "OK";
        #endregion
        #region CommDetail
        /// <summary>
        /// Prefixes for the per-site comm log. FormatStatusMessage uses sStatus, FormatSendMessage
        /// sSend, FormatRecvMessage sRecv and FormatErrrMessage sErrr.
        /// </summary>
        public const string sStatus = "STAT: ";
        public const string sSend = "SEND: ";
        public const string sRecv = "RECV: ";
        public const string sErrr = "ERRR: ";
        #endregion
        #region Server
        public const string sCardBackupRecord = "Record";
        public const string sSiteBackupRecord = "Record";
        #endregion
        #region Settings
        public const string sSerial = "SERIAL";
        public const string sEthernet = "ETHERNET";
        public const string sCardAccountNotDefined = "CARD/ACCOUNT STORAGE NOT YET DEFINED";
        #endregion
        #region NormalMaster
        /// <summary>
        /// ClearTransactionsAfterPoll answers "N" to the clear question when the reply contains
        /// this warning text, and "Y" otherwise.
        /// </summary>
        public const string sWarning = "-- WARNING -- Some bank transactions have not been sent";
        #endregion Communications
        /// <summary>
        /// Fixed banner and status lines that callers write into the comm log.
        /// </summary>
        public const string sStartCommDetail = "=== START COMMDETAIL LOG ===";
        public const string sStopCommDetail = "=== STOP COMMDETAIL LOG ===";
        public const string sTerminalWindowOpen = "Terminal window open";
        public const string sTerminalWindowClose = "Terminal window closed";
        public const string sPassthroughPortOpen = "Passthrough port is now open";
        public const string sPassthroughPortClosed = "Passthrough Port Closed";
        public const string sCleared = "CLEARED";
        #region NaN
        /// <summary>
        /// WaitForShouldNotEndWithNaN keeps reading while the reply ends with sNaN, even though
        /// sNaN itself ends with "&gt;".
        /// </summary>
        public const string sErrorString = "???";
        public const string sNaN = "<NaN>";
        #endregion
        /// <summary>
        /// ParseStr treats this character as the start of a "(n)" character code. FormatRecvMessage
        /// cuts a configuration line at its first occurrence.
        /// </summary>
        public const string sOpenParen = "(";
        /// <summary>
        /// Subject and body used when a log file is mailed.
        /// </summary>
        public const string sLogMailSubject = "ServiceEngine Log";
        public const string sLogMailBody = "Please find an attached log file which you have requested for.";
        #endregion

        #region Tables
        /// <summary>
        /// Both tables are static and shared by every instance and thread. Their rows are keyed by
        /// PollID and SiteID and carry a Status column that stays DBNull until that site's job
        /// reports. UpdateSchedulerPollLog and UpdateFSCSchedulerPollLog wrap their access to the
        /// FSC table in Monitor.Enter and Monitor.Exit on the table itself.
        /// </summary>
        public static DataTable dtSchedulerPollLastResult = new DataTable();
        public static DataTable dtATGSchedulerPollLastResult = new DataTable();
        #endregion

        #region Boolean
        /// <summary>
        /// Per-job flags and settings. Each is reset only when the matching Initialize…Property
        /// method or property setter assigns it.
        /// </summary>
        private bool bIsPassThroughPortEnabled = false;
        private bool bCalculateMPG = false;
        /// <summary>
        /// CheckHeader sets this to 2 or 5 from the transaction header. FindDateandSequenceNumber
        /// then reads the date from that '/'-separated field of each record.
        /// </summary>
        private int iDateIndex;
        private int lOldBytesToRead = 0;
        private SerialPort objCommPort;
        private bool bProcessSuccess = false;
        private int iBaudRate;
        private int iDataBits;
        private bool bMenuEnabled = false;
        private bool bImportPollData = false;
        private bool bDisableCardUpdate = false;
        private bool bPollTankGauge = false;
        /// <summary>
        /// The name starts with 's' but the field is a bool. It backs the AfterSuccess property.
        /// </summary>
        private bool sAfterSuccess = false;
        private int iRetries = 0;
        private bool bUpdateCardAfterPoll = false;
        private bool bClearTransAfterPoll = false;
        private bool bIsProcessSuccessful = false;
        bool bIsLinkedProcessSuccessful = false;
        private int iGaugeType = 0;
        private bool bSiteGuageComModem = false;
        private bool bSupportsRec = false;
        private int iLinkedPollID = 0;
        private bool bIsPollSuccess = false;
        private bool bIsCardUpdateSuccess = false;
        private bool bIsCardRestoreSuccess = false;
        private bool bIsCardBackupSuccess = false;
        private bool bIsSysBackupSuccess = false;
        private bool bIsSysRestoreSuccess = false;
        private bool flagcastlereport = false;
        bool bFlgFleetTrans = false;
        #endregion

        #region Array
        /// <summary>
        /// Holds the ';'-separated fields of the report entry PrintScheduleReports is handling.
        /// Each loop pass replaces it, so it only reflects the latest entry.
        /// </summary>
        string[] sParameters;
        #endregion

        #region Int
        private int OldBytesToRead
        {
            get
            {
                return lOldBytesToRead;
            }
            set
            {
                lOldBytesToRead = value;
            }
        }

        public int DateIndex
        {
            get
            {
                return iDateIndex;
            }
            set
            {
                iDateIndex = value;
            }
        }
        #endregion

        #region Object
        /// <summary>
        /// The lock objects are static, so InsertPollTransData calls from all instances run one at
        /// a time under locker, and DeadLockUpdateAll calls under lockerDeadLockUpdate.
        /// lockerSitePoll has no use in this file.
        /// </summary>
        public static object locker = new object();
        private static object lockerSitePoll = new object();
        public static object lockerDeadLockUpdate = new object();
        #endregion
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// FindDateandSequenceNumber sets this in "MMM dd, yyyy" form from the last record polled.
        /// ClearTransactionsAfterPoll sends nothing unless both this and LastTransSequenceNumber
        /// are non-empty.
        /// </summary>
        public string LastTransDate
        {
            get
            {
                return sLastTransDate;
            }
            set
            {
                sLastTransDate = value;
            }
        }

        /// <summary>
        /// This is the first '/'-separated field of the last transaction record, taken as the
        /// record's sequence number.
        /// </summary>
        public string LastTransSequenceNumber
        {
            get
            {
                return sLastTransSequenceNumber;
            }
            set
            {
                sLastTransSequenceNumber = value;
            }
        }

        public bool IsPassThroughPortEnabled
        {
            get
            {
                return bIsPassThroughPortEnabled;
            }
            set
            {
                bIsPassThroughPortEnabled = value;
            }
        }

        public bool CalculateMPG
        {
            get
            {
                return bCalculateMPG;
            }
            set
            {
                bCalculateMPG = value;
            }
        }

        public int BaudRate
        {
            get
            {
                return iBaudRate;
            }
            set
            {
                iBaudRate = value;
            }
        }

        public string Parity
        {
            get
            {
                return sParity;
            }
            set
            {
                sParity = value;
            }
        }

        public int DataBits
        {
            get
            {
                return iDataBits;
            }
            set
            {
                iDataBits = value;
            }
        }

        public string StopBits
        {
            get
            {
                return sStopBits;
            }
            set
            {
                sStopBits = value;
            }
        }

        public string PortName
        {
            get
            {
                return sPortName;
            }
            set
            {
                sPortName = value;
            }
        }

        public string PhoneNumber
        {
            get
            {
                return sPhoneNumber;
            }
            set
            {
                sPhoneNumber = value;
            }
        }

        public string PreDialString
        {
            get
            {
                return sPreDialString;
            }
            set
            {
                sPreDialString = value;
            }
        }

        public string PostDialString
        {
            get
            {
                return sPostDialString;
            }
            set
            {
                sPostDialString = value;
            }
        }

        public string ModemInitString
        {
            get
            {
                return sModemInitString;
            }
            set
            {
                sModemInitString = value;
            }
        }

        /// <summary>
        /// The three passwords are filled from the LoginName, Password1 and Password2 columns in
        /// that order. SetPrompt sends Password1 at the "r&gt;" prompt, Password2 at "$", and
        /// Password3 at the " PASSWORD:" prompt.
        /// </summary>
        public string Password1
        {
            get
            {
                return sPassword1;
            }
            set
            {
                sPassword1 = value;
            }
        }

        public string Password2
        {
            get
            {
                return sPassword2;
            }
            set
            {
                sPassword2 = value;
            }
        }

        public string Password3
        {
            get
            {
                return sPassword3;
            }
            set
            {
                sPassword3 = value;
            }
        }

        public string IPAddress
        {
            get
            {
                return sIPAddress;
            }
            set
            {
                sIPAddress = value;
            }
        }

        public string IPPortNumber
        {
            get
            {
                return sIPPortNumber;
            }
            set
            {
                sIPPortNumber = value;
            }
        }

        public bool MenuEnabled
        {
            get
            {
                return bMenuEnabled;
            }
            set
            {
                bMenuEnabled = value;
            }
        }

        /// <summary>
        /// A DataTable of ATG commands held for callers. Nothing in this file reads it.
        /// </summary>
        public DataTable ATGCommands
        {
            get
            {
                return dtATGCommands;
            }
            set
            {
                dtATGCommands = value;
            }
        }

        /// <summary>
        /// The scheduled process name, compared against the constants above. CheckDir sets it to
        /// "Export Data", and UpdateSchedulerLog maps that back to PrintReports before logging.
        /// </summary>
        public string Process
        {
            get
            {
                return sProcess;
            }
            set
            {
                sProcess = value;
            }
        }

        public string UserName
        {
            get
            {
                return sUserName;
            }
            set
            {
                sUserName = value;
            }
        }
        public bool ImportPollData
        {
            get
            {
                return bImportPollData;
            }
            set
            {
                bImportPollData = value;
            }
        }

        public bool DisableCardUpdate
        {
            get
            {
                return bDisableCardUpdate;
            }
            set
            {
                bDisableCardUpdate = value;
            }
        }

        public bool PollTankGauge
        {
            get
            {
                return bPollTankGauge;
            }
            set
            {
                bPollTankGauge = value;
            }
        }

        /// <summary>
        /// One or more report entries separated by '&amp;', each made of ';'-separated fields.
        /// PrintScheduleReports reads the fields by position; see sParameters there.
        /// </summary>
        public string ReportParameters
        {
            get
            {
                return sReportParameters;
            }
            set
            {
                sReportParameters = value;
            }
        }

        public string LinkNext
        {
            get
            {
                return sLinkNext;
            }
            set
            {
                sLinkNext = value;
            }
        }

        /// <summary>
        /// When true, PrintScheduleReportsIfLinkedToAnother prints a linked report only if
        /// IsProcessSuccessful is already true.
        /// </summary>
        public bool AfterSuccess
        {
            get
            {
                return sAfterSuccess;
            }
            set
            {
                sAfterSuccess = value;
            }
        }

        public int Retries
        {
            get
            {
                return iRetries;
            }
            set
            {
                iRetries = value;
            }
        }

        public int GaugeType
        {
            get
            {
                return iGaugeType;
            }
            set
            {
                iGaugeType = value;
            }
        }

        /// <summary>
        /// PrintScheduleReportsIfLinkedToAnother runs linked reports only when this equals "1".
        /// </summary>
        public string LinkToAnother
        {
            get
            {
                return sLinkToAnother;
            }
            set
            {
                sLinkToAnother = value;
            }
        }

        public bool UpdateCardAfterPoll
        {
            get
            {
                return bUpdateCardAfterPoll;
            }
            set
            {
                bUpdateCardAfterPoll = value;
            }
        }

        public bool ClearTransAfterPoll
        {
            get
            {
                return bClearTransAfterPoll;
            }
            set
            {
                bClearTransAfterPoll = value;
            }
        }



        /// <summary>
        /// Shared result flag. Each process step and each linked report updates it, and the
        /// UpdateScheduler… methods write its value to the database.
        /// </summary>
        public bool IsProcessSuccessful
        {
            get
            {
                return bIsProcessSuccessful;
            }
            set
            {
                bIsProcessSuccessful = value;
            }
        }

        private bool IsLinkedProcessSuccessful
        {
            get
            {
                return bIsLinkedProcessSuccessful;
            }
            set
            {
                bIsLinkedProcessSuccessful = value;
            }
        }

        /// <summary>
        /// The StringWriter that DoTransactions writes the poll XML into and InsertPollTransData
        /// sends to the database. FlushPropertyValues replaces it with an empty writer between
        /// polls.
        /// </summary>
        public StringWriter ImportPollDataOnFailed
        {
            get
            {
                return swImportPollData;
            }
            set
            {
                swImportPollData = value;
            }
        }

        /// <summary>
        /// Text from the DefaultConn column. "TCPIP" selects the network case for site controllers,
        /// "4" for gauges, and "MODEM" makes WaitForConnection prod the line.
        /// </summary>
        public string ConnectionType
        {
            get
            {
                return sConnectionType;
            }
            set
            {
                sConnectionType = value;
            }
        }

        public bool IsSiteGuageComModem
        {
            get
            {
                return bSiteGuageComModem;
            }
            set
            {
                bSiteGuageComModem = value;
            }
        }

        /// <summary>
        /// The serial port for this job. The Initialize… methods create an unconfigured SerialPort
        /// for it when the connection is not a network one, and SetPrompt, Flush and the password
        /// senders use it directly.
        /// </summary>
        public SerialPort CommPort
        {
            get
            {
                return objCommPort;
            }
            set
            {
                objCommPort = value;
            }
        }

        /// <summary>
        /// The TCP/IP link of a job that Connections runs over the network (a tank gauge, or a site
        /// controller in pass-through); SendCommand and ReadExisting use it in place of CommPort.
        /// </summary>
        public Stream NetworkLink { get; set; }

        /// <summary>
        /// FormatStatusMessage parses SiteID as an integer. Non-numeric text makes it throw, and
        /// values of zero or less skip the log.
        /// </summary>
        public string SiteID
        {
            get
            {
                return sSiteId;
            }
            set
            {
                sSiteId = value;
            }
        }

        public bool ProcessSuccess
        {
            get
            {
                return bProcessSuccess;
            }
            set
            {
                bProcessSuccess = value;
            }
        }

        public bool SupportsReconcilation
        {
            get
            {
                return bSupportsRec;
            }
            set
            {
                bSupportsRec = value;
            }
        }

        public string GaugePassword
        {
            get
            {
                return sGaugePassword;
            }
            set
            {
                sGaugePassword = value;
            }
        }

        private int LinkedPollID
        {
            get
            {
                return iLinkedPollID;
            }
            set
            {
                iLinkedPollID = value;
            }
        }

        /// <summary>
        /// The Select filters on the result tables put PollID into the expression unquoted, so it
        /// has to be numeric text.
        /// </summary>
        public string PollID
        {
            get
            {
                return sPollID;
            }
            set
            {
                sPollID = value;
            }
        }

        /// <summary>
        /// Per-process outcome flags for callers. Nothing in this file sets or reads them apart
        /// from their properties.
        /// </summary>
        public bool IsPollSuccess
        {
            get
            {
                return bIsPollSuccess;
            }
            set
            {
                bIsPollSuccess = value;
            }
        }

        public bool IsCardUpdateSuccess
        {
            get
            {
                return bIsCardUpdateSuccess;
            }
            set
            {
                bIsCardUpdateSuccess = value;
            }
        }

        public bool IsCardRestoreSuccess
        {
            get
            {
                return bIsCardRestoreSuccess;
            }
            set
            {
                bIsCardRestoreSuccess = value;
            }
        }

        public bool IsCardBackupSuccess
        {
            get
            {
                return bIsCardBackupSuccess;
            }
            set
            {
                bIsCardBackupSuccess = value;
            }
        }

        public bool IsSysBackupSuccess
        {
            get
            {
                return bIsSysBackupSuccess;
            }
            set
            {
                bIsSysBackupSuccess = value;
            }
        }

        public bool IsSysRestoreSuccess
        {
            get
            {
                return bIsSysRestoreSuccess;
            }
            set
            {
                bIsSysRestoreSuccess = value;
            }
        }
        #endregion

        #region Logic

        /// <summary>
        /// Runs every report entry in ReportParameters and takes one of two paths, chosen by the
        /// SYSTEM_TYPE value of the first row returned by stp_getSystemType. Fields are used by
        /// position: [0] report or export name, [1]–[9] filter values and dates, [10] fleet flag or
        /// relative-date flag, [11] user, [12] file type, [13] castle flag, [14] column or
        /// relative-date index, [15] e-mail flag, [16] print flag, [17]–[19] tank reconciliation
        /// extras. Any failure is logged and rethrown, so a caller can mark the job failed.
        /// </summary>
        public void PrintScheduleReports()
        {
            // Records whether the e-mail step succeeded. The print step still runs after a failed
            // mail, and the exception is raised only afterwards.
            bool bmail = true;
            try
            {
                DataSet dsGetSysName = new DataSet();
                // Indexing Tables[0].Rows[0] throws if the procedure returns no rows. The outer
                // catch logs that and rethrows.
                dsGetSysName = GetSystemName();
                if (dsGetSysName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    #region PHOENIXSQL
                    // The short date becomes part of export file names when the AppendExport
                    // setting is "0".
                    sDateTimeFrmt = DateTime.Now.ToShortDateString();
                    // The MPG procedure runs before any export so the exported transactions
                    // include its results.
                    if (CalculateMPG)
                    {
                        CalculateMPGForNewTransactions();
                    }
                    char[] cRptSplit = { '&' };
                    // RemoveEmptyEntries drops blank entries, so "a&&b" yields two entries, not
                    // three.
                    foreach (string sTemp in ReportParameters.Split(cRptSplit, StringSplitOptions.RemoveEmptyEntries))
                    {
                        sParameters = sTemp.Split(';');
                        // A new web-service proxy is created for each entry with a one-minute
                        // timeout.
                        PNG3WebService.Service objWs = new PNG3WebService.Service();
                        objWs.Timeout = iWebServiceTimeout;
                        if (sParameters[0] != null)
                        {
                            // The name before the first '-' is the type token tested below. In the
                            // Custom branch, the part after it becomes the file name.
                            string[] str = sParameters[0].ToString().Split('-');
                            sFileName = sParameters[12].ToString();
                            // Built-in export formats are matched by substring, except "csv",
                            // which must end the token. Export later repeats the same tests to
                            // pick a writer.
                            if (str[0].Contains("sdf") || str[0].EndsWith("csv") || str[0].Contains("txt") || str[0].Contains("Xml") || str[0].Contains("Excel") || str[0].Contains("CSVFileForCastle") || str[0].Contains("XLSFileForCastle") || str[0].Contains("CSVFile"))
                            {
                                // Any value containing "All", such as "All Sites", is collapsed to
                                // exactly "All" before the query.
                                if (sParameters[0].ToString().Contains("All")) sParameters[0] = "All";
                                if (sParameters[1].ToString().Contains("All")) sParameters[1] = "All";
                                // Convert.ToBoolean accepts only "True" or "False" text (any
                                // case), so other text in fields 10 or 13 throws FormatException.
                                flagcastlereport = Convert.ToBoolean(sParameters[13]);
                                bFlgFleetTrans = Convert.ToBoolean(sParameters[10]);
                                // CheckDir creates the export folder if needed. The export runs
                                // only when the ExportFile setting is present.
                                if (CheckDir())
                                {
                                    dsExport = GetExportData(sParameters[1].ToString(), sParameters[2].ToString(), sParameters[3].ToString(), sParameters[4].ToString(), sParameters[5].ToString(), sParameters[6].ToString(), sParameters[7].ToString(), sParameters[8].ToString(), sParameters[9].ToString(), bFlgFleetTrans, sParameters[11].ToString(), sParameters[12].ToString(), flagcastlereport, string.Empty);
                                    
                                    Export(str[0]);
                                }

                            }
                            else if (str[0].Contains("Custom"))
                            {
                                sFileName = str[1].ToString();

                                if (sParameters[0].ToString().Contains("All")) sParameters[0] = "All";
                                if (sParameters[1].ToString().Contains("All")) sParameters[1] = "All";
                                flagcastlereport = Convert.ToBoolean(sParameters[13]);
                                bFlgFleetTrans = Convert.ToBoolean(sParameters[10]);

                                if (CheckDir())
                                {
                                    dsExport = GetExportData(sParameters[1].ToString(), sParameters[2].ToString(), sParameters[3].ToString(), sParameters[4].ToString(), sParameters[5].ToString(), sParameters[6].ToString(), sParameters[7].ToString(), sParameters[8].ToString(), sParameters[9].ToString(), bFlgFleetTrans, sParameters[11].ToString(), sParameters[12].ToString(), flagcastlereport, sParameters[14].ToString());
                                    
                                    // The file type in field 12 picks the CUSTOM… mode, so values
                                    // other than TEXT, CSV, EXCEL or XML export nothing.
                                    if (sParameters[12].ToString() == "TEXT")
                                    {
                                        Export("CUSTOMTEXT");
                                    }
                                    if (sParameters[12].ToString() == "CSV")
                                    {
                                        Export("CUSTOMCSV");
                                    }
                                    if (sParameters[12].ToString() == "EXCEL")
                                    {
                                        Export("CUSTOMEXCEL");
                                    }
                                    if (sParameters[12].ToString() == "XML")
                                    {
                                        Export("CUSTOMXML");
                                    }
                                }

                            }
                            else
                            {

                                // For reports that are not exports, fields 8 and 9 are replaced
                                // with dates from CalCulateRelativeDate(field 14) unless field 10
                                // is "S". The "from;to" pair is re-parsed in the current culture
                                // and rewritten as "MM/dd/yyyy HH:mm:ss".
                                if ((sParameters[8] != null) && (sParameters[9] != null) && (sParameters[10] != "S"))
                                {
                                    string[] sCalculatedDate = CalCulateRelativeDate(sParameters[14].ToString()).Split(';');
                                    sParameters[8] = Convert.ToDateTime(sCalculatedDate[0].ToString()).ToString("MM/dd/yyyy HH:mm:ss");
                                    sParameters[9] = Convert.ToDateTime(sCalculatedDate[1].ToString()).ToString("MM/dd/yyyy HH:mm:ss");
                                }
                                // The export-option string starts "1~". Mailing extends it to
                                // "1~ExportPDF~<FROM>~<EmailIds>~<HOST>", with the FROM and HOST
                                // app settings, before passing it to PrintReports.
                                string s = "1~";
                                bmail = true;
                                // Mailing happens only when field 15 is exactly "True".
                                if (sParameters[15] != null && sParameters[15].ToString() != string.Empty && sParameters[15].ToString() == "True")
                                {
                                    try
                                    {
                                        // The address-book and audit-trail reports carry field 11
                                        // as an extra "~" part of the report name.
                                        if (sParameters[0].Contains("AddressBook.rpt") || sParameters[0].Contains("AuditTrail.rpt"))
                                        {
                                            s += "ExportPDF~" + ConfigurationManager.AppSettings["FROM"].ToString() + "~" + EmailIds + "~" + ConfigurationManager.AppSettings["HOST"].ToString();
                                            objWs.PrintReports(sParameters[0] + "~" + sParameters[11] + "~" + sParameters[12], sParameters[1], sParameters[2], sParameters[3], sParameters[4], sParameters[5], sParameters[6], sParameters[7], sParameters[8], sParameters[9], s, string.Empty, string.Empty, string.Empty);
                                        }
                                        else if (sParameters[0].Contains("TankReconciliationReport.rpt"))
                                        {
                                            s += "ExportPDF~" + ConfigurationManager.AppSettings["FROM"].ToString() + "~" + EmailIds + "~" + ConfigurationManager.AppSettings["HOST"].ToString();
                                            // Only the tank reconciliation report passes fields
                                            // 17–19 as the last three arguments. The other calls
                                            // pass empty strings.
                                            objWs.PrintReports(sParameters[0] + "~" + sParameters[12], sParameters[1], sParameters[2], sParameters[3], sParameters[4], sParameters[5], sParameters[6], sParameters[7], sParameters[8], sParameters[9], s, sParameters[17], sParameters[18], sParameters[19]);
                                        }

                                        else
                                        {
                                            s += "ExportPDF~" + ConfigurationManager.AppSettings["FROM"].ToString() + "~" + EmailIds + "~" + ConfigurationManager.AppSettings["HOST"].ToString();
                                            objWs.PrintReports(sParameters[0] + "~" + sParameters[12], sParameters[1], sParameters[2], sParameters[3], sParameters[4], sParameters[5], sParameters[6], sParameters[7], sParameters[8], sParameters[9], s, string.Empty, string.Empty, string.Empty);
                                        }
                                    }
                                    catch
                                    {
                                        bmail = false;
                                    }
                                }
                                // Printing happens only when field 16 is exactly "True", and the
                                // option string is "1~PRINT".
                                if (sParameters[16] != null && sParameters[16].ToString() != string.Empty && sParameters[16] == "True")
                                {
                                    if (sParameters[0].Contains("AddressBook.rpt") || sParameters[0].Contains("AuditTrail.rpt"))
                                    {
                                        objWs.PrintReports(sParameters[0] + "~" + sParameters[11] + "~" + sParameters[12], sParameters[1], sParameters[2], sParameters[3], sParameters[4], sParameters[5], sParameters[6], sParameters[7], sParameters[8], sParameters[9], "1~PRINT", string.Empty, string.Empty, string.Empty);
                                    }
                                    else if (sParameters[0].Contains("TankReconciliationReport.rpt"))
                                    {
                                        objWs.PrintReports(sParameters[0] + "~" + sParameters[12], sParameters[1], sParameters[2], sParameters[3], sParameters[4], sParameters[5], sParameters[6], sParameters[7], sParameters[8], sParameters[9], "1~PRINT", sParameters[17], sParameters[18], sParameters[19]);
                                    }
                                    else
                                    {
                                        objWs.PrintReports(sParameters[0] + "~" + sParameters[12], sParameters[1], sParameters[2], sParameters[3], sParameters[4], sParameters[5], sParameters[6], sParameters[7], sParameters[8], sParameters[9], "1~PRINT", string.Empty, string.Empty, string.Empty);
                                    }

                                }
                                // Raised after printing so that a mail failure still fails the
                                // entry, and through the outer catch, the whole call.
                                if (!bmail)
                                {
                                    throw new Exception("Not able to mail PDF report");
                                }

                            }
                        }

                    }
                    #endregion
                }
                else if (dsGetSysName.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    #region PHOENIXSQLLITE
                    // Second system type. Exports are written directly, and other reports go to
                    // PrintHandler.exe rather than the web service.
                    sDateTimeFrmt = DateTime.Now.ToShortDateString();
                    if (CalculateMPG)
                    {
                        CalculateMPGForNewTransactions();
                    }
                    char[] cRptSplit1 = { '&' };
                    // Appends ";0" to the stored property, so the last '&' entry gains one more
                    // field. The change stays on the instance after this call.
                    ReportParameters += ";0";
                    foreach (string sTemp in ReportParameters.Split(cRptSplit1, StringSplitOptions.RemoveEmptyEntries))
                    {
                        sParameters = sTemp.Split(';');

                        if (sParameters[0] != null)
                        {
                            string sReportName = sParameters[0].ToString();
                            string fleetsite = string.Empty;
                            // The name is cut at the first '-' when one exists past position 0.
                            // For example, "CSVFile-All" is tested as "CSVFile".
                            int fsiteindex = sReportName.IndexOf("-");
                            if (fsiteindex > 0)
                            {
                                fleetsite = sReportName.Substring(0, fsiteindex);
                                sReportName = fleetsite.ToString();
                            }

                            sFileName = sParameters[12].ToString();
                            if (sReportName.Contains("sdf") || sReportName.EndsWith("csv") || sReportName.Contains("txt") || sReportName.Contains("Xml") || sReportName.Contains("Excel") || sReportName.Contains("CSVFileForCastle") || sReportName.Contains("XLSFileForCastle") || sReportName.Contains("CSVFile"))
                            {
                                if (sParameters[0].ToString().Contains("All")) sParameters[0] = "All";
                                if (sParameters[1].ToString().Contains("All")) sParameters[1] = "All";
                                flagcastlereport = Convert.ToBoolean(sParameters[13]);
                                bFlgFleetTrans = Convert.ToBoolean(sParameters[10]);
                                //Data table  
                                 dsExport = GetExportData(sParameters[1].ToString(), sParameters[2].ToString(), sParameters[3].ToString(), sParameters[4].ToString(), sParameters[5].ToString(), sParameters[6].ToString(), sParameters[7].ToString(), sParameters[8].ToString(), sParameters[9].ToString(), bFlgFleetTrans, sParameters[11].ToString(), sParameters[12].ToString(), flagcastlereport, "");
                                    
                                 // Export receives the shortened name, so its Contains and
                                 // EndsWith tests see only the format token.
                                 Export(sReportName);
                                
                            }
                            else if (sReportName.Contains("Custom"))
                            {

                                // This branch does not create the export folder first.
                                // CustomExport calls CreateDirectory itself.
                                flagcastlereport = Convert.ToBoolean(sParameters[13]);
                                bFlgFleetTrans = Convert.ToBoolean(sParameters[10]);

                                dsExport = GetExportData(sParameters[1].ToString(), sParameters[2].ToString(), sParameters[3].ToString(), sParameters[4].ToString(), sParameters[5].ToString(), sParameters[6].ToString(), sParameters[7].ToString(), sParameters[8].ToString(), sParameters[9].ToString(), bFlgFleetTrans, sParameters[11].ToString(), sParameters[12].ToString(), flagcastlereport, sParameters[14].ToString());

                                string[] sCustomReportName = sParameters[0].Split('-');
                                // With ExportFileType "0", field 12 is both the format and the
                                // file name. Otherwise the configured ExportFileName becomes the
                                // name. For example, type "1" with field 12 "CSV" calls
                                // CustomExport("CSV", name) after setting sFileName to the
                                // configured name.
                                if(sExportFileType=="0")
                                {
                                    CustomExport(sFileName, sCustomReportName[1].ToString());
                                }
                                else
                                {
                                    string sFormat = sFileName;
                                    sFileName = sExportFileName;
                                    CustomExport(sFormat, sCustomReportName[1].ToString());
                                }
                               

                            }
                            else
                            {
                                string[] sCalculatedDate = new string[] { };
                                // A relative-date field such as "R5" becomes "5" after removing
                                // 'R' and trailing spaces. It is then turned into a "from;to"
                                // pair.
                                if (sParameters[10].ToString() != "S")
                                {
                                    string sparameter10 = sParameters[10];
                                    sCalculatedDate = CalCulateRelativeDate(sparameter10.Replace("R", "").TrimEnd()).Split(';');
                                }

                                string sFileParamaeter = string.Empty;

                                // "S" means the stored dates in fields 8 and 9 are used as they
                                // are.
                                if (sParameters[10].ToString() == "S")
                                {
                                    if (sParameters[0].ToString() == "TankReconciliationReport.rpt")
                                    {
                                        // For tank reconciliation, fields 10, 11 and 12 are
                                        // appended right after "~1" with no separators between
                                        // them.
                                        sFileParamaeter = sParameters[0] + "~" + sParameters[1] + "~" + sParameters[2] + "~" + sParameters[3] + "~" + sParameters[4] + "~" + sParameters[5] + "~" + sParameters[6] + "~" + sParameters[7] + "~" + sParameters[8] + "~" + sParameters[9] + "~1" + sParameters[10] + sParameters[11] + sParameters[12];
                                    
                                    }
                                    else
                                    {
                                        sFileParamaeter = sParameters[0] + "~" + sParameters[1] + "~" + sParameters[2] + "~" + sParameters[3] + "~" + sParameters[4] + "~" + sParameters[5] + "~" + sParameters[6] + "~" + sParameters[7] + "~" + sParameters[8] + "~" + sParameters[9] + "~1";
                                    }
                                                  
                                }
                                else
                                {
                                    if (sParameters[0].ToString() == "TankReconciliationReport.rpt")
                                    {
                                        sFileParamaeter = sParameters[0] + "~" + sParameters[1] + "~" + sParameters[2] + "~" + sParameters[3] + "~" + sParameters[4] + "~" + sParameters[5] + "~" + sParameters[6] + "~" + sParameters[7] + "~" + sCalculatedDate[0] + "~" + sCalculatedDate[1] + "~1" + sParameters[10] + sParameters[11] + sParameters[12];
                                    }
                                    else
                                    {
                                        sFileParamaeter = sParameters[0] + "~" + sParameters[1] + "~" + sParameters[2] + "~" + sParameters[3] + "~" +  sParameters[4] + "~" +  sParameters[5] + "~" +  sParameters[6] + "~" +  sParameters[7] + "~" +  sCalculatedDate[0] + "~" +  sCalculatedDate[1] + "~1";
                                    }
                                }

                                // The same argument string is stored in PrintReportRequest before
                                // the print process starts.
                                UpdatePrintRequestToDB(sFileParamaeter);
                                // PrintHandler.exe must sit in the entry assembly's folder.
                                // WaitForExit blocks this thread until it ends, and any non-zero
                                // exit code fails the entry.
                                string executableLocation1 = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                                System.Diagnostics.Process printCreatorProcess1 = new System.Diagnostics.Process();
                                printCreatorProcess1.StartInfo.FileName = executableLocation1 + "\\PrintHandler.exe";
                                printCreatorProcess1.StartInfo.Arguments = sFileParamaeter;
                                printCreatorProcess1.Start();
                                printCreatorProcess1.WaitForExit();
                                int porcessExitCode = printCreatorProcess1.ExitCode;
                                if (porcessExitCode != 0)
                                {
                                    throw new Exception("Report not able to print");
                                }

                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "PrintScheduleReports()", 0);
                throw;

            }
        }

        #region Export to PDF/Text/Excel/XML Format Functions

        /// <summary>
        /// Returns true only when the directory's rules, explicit and inherited, include at least
        /// one Allow rule carrying all the Write bits and no Deny rule carrying them. Rules that
        /// grant just part of FileSystemRights.Write do not count either way.
        /// UnauthorizedAccessException while reading the rules gives false, and other exceptions
        /// pass to the caller.
        /// </summary>
        public bool CanWrite(string path)
        {
            #region Can Write
            try
            {
                bool readallow = false;
                bool readdeny = false;
                DirectorySecurity sec = System.IO.Directory.GetAccessControl(path);
                if (sec == null)
                    return false;

                AuthorizationRuleCollection acl = sec.GetAccessRules(true, true, typeof(System.Security.Principal.SecurityIdentifier));
                if (acl == null)
                    return false;

                foreach (FileSystemAccessRule rule in acl)
                {
                    // FileSystemRights.Write combines several bits, so the mask test requires a
                    // rule to include every one of them.
                    if ((FileSystemRights.Write & rule.FileSystemRights) == FileSystemRights.Write)
                    {
                        if (rule.AccessControlType == AccessControlType.Allow)
                            readallow = true;
                        else if (rule.AccessControlType == AccessControlType.Deny)
                            readdeny = true;
                    }
                }

                return readallow && !readdeny;
            }
            catch (UnauthorizedAccessException ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CanWrite()", 0);
                return false;
            }
            #endregion
        }
        /// <summary>
        /// Sets Process to "Export Data", creates the configured export folder if missing, and
        /// returns true once the ExportFile setting has been read.
        /// </summary>
        private bool CheckDir()
        {
            #region Check Director
            string ExportPath = ConfigurationManager.AppSettings["ExportFile"].ToString();
            Process = "Export Data";
            if (ExportPath != null)
            {
                if (!Directory.Exists(ExportPath))
                {
                    Directory.CreateDirectory(ExportPath);
                }
                // Folder access rules are Windows-only.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    CanWrite(ExportPath);
                return true;
            }
            else
            {
                return false;
            }
            #endregion
        }
        /// <summary>
        /// Writes dsExport.Tables[0] in the format named by FileName ("EXCEL", "XML", "TEXT" or
        /// "CSV") to sExpFilePath. The base name is CustomName plus the run date when AppendExport
        /// is "0", and sFileName otherwise. Other format names write nothing.
        /// </summary>
        public void CustomExport(string FileName,string CustomName)
        {
            #region CustomExport
            Random rand = new Random();
            string sAppendDate = ConfigurationManager.AppSettings["AppendExport"].ToString();
            if (sAppendDate == "0")
            {
                // Slashes, dashes and colons are replaced so the name is a valid file name. For
                // example, "Fleet/Weekly" with a short date containing '/' becomes "Fleet_Weekly_"
                // followed by the date with '_' in place of each '/'.
                sExpRptFileName = CustomName.Replace("/", "_");
                sExpRptFileName = sExpRptFileName + "_" + sDateTimeFrmt;
                sExpRptFileName = sExpRptFileName.Replace("-", "_");
                sExpRptFileName = sExpRptFileName.Replace(":", ".");
                sExpRptFileName = sExpRptFileName.Replace("/", "_");
            }
            else
            {
                sExpRptFileName = sFileName;
            }

            CreateDirectory(sExpFilePath + "/");

            // The .xls file is the HTML table from CustomExcelString, not a binary workbook.
            if (FileName == "EXCEL")
            {
                DataTable dt = new DataTable();

                dt = dsExport.Tables[0];
                string excelXml = CustomExcelString(dt);
                string sFinalString = sExpFilePath + "/" + sExpRptFileName + ".xls";
                System.IO.File.WriteAllText(sFinalString, excelXml);

            }
            else if (FileName == "XML")
            {
                // The root is CUSTOMEXPORT, with one element per column for every row and no
                // per-row wrapper. Each column name must be a valid XML name, or WriteStartElement
                // throws.
                using (XmlWriter writer = XmlWriter.Create(sExpFilePath + "/" + sExpRptFileName + ".xml"))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("CUSTOMEXPORT");

                    foreach (DataRow row in dsExport.Tables[0].Rows)
                    {
                        foreach (DataColumn column in dsExport.Tables[0].Columns)
                        {
                            writer.WriteStartElement(column.ColumnName);
                            if (column.ColumnName == "Date")
                            {
                                // Date values are formatted with the ExportDateFormat setting in
                                // the invariant culture, so month names do not depend on the
                                // server's language.
                                writer.WriteValue(Convert.ToDateTime(row[column]).ToString(strDateFormat, CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                writer.WriteValue(row[column].ToString());
                            }

                            writer.WriteEndElement();
                        }

                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();

                }

            }

            else if (FileName == "TEXT")
            {
                // Every field, including the last in a row, is followed by '/', and rows end with
                // CRLF.
                StringBuilder sWriter = new StringBuilder();
                for (int iRow = 0; iRow <= dsExport.Tables[0].Rows.Count - 1; iRow++)
                {

                    for (int iCol = 0; iCol <= dsExport.Tables[0].Columns.Count - 1; iCol++)
                    {
                        if (dsExport.Tables[0].Columns[iCol].ToString() == "Date")
                        {
                            sWriter.Append(Convert.ToDateTime(dsExport.Tables[0].Rows[iRow][iCol]).ToString(strDateFormat, CultureInfo.InvariantCulture) + "/");
                        }

                        else
                        {
                            sWriter.Append(dsExport.Tables[0].Rows[iRow][iCol].ToString() + "/");
                        }
                    }

                    sWriter.Append("\r\n");
                }

                System.IO.File.WriteAllText(sExpFilePath + "/" + sExpRptFileName + ".txt", sWriter.ToString());
            }
            else if (FileName == "CSV")
            {
                StringBuilder sWriter = new StringBuilder();
                foreach (DataRow row in dsExport.Tables[0].Rows)
                {
                    foreach (DataColumn column in dsExport.Tables[0].Columns)
                    {
                        // The listed numeric and date-like columns are written without quotes.
                        // Every other column is wrapped in double quotes.
                        if (column.ColumnName == "Date" || column.ColumnName == "Time" || column.ColumnName == "PPG" || column.ColumnName == "Odometer" || column.ColumnName == "DtConv" || column.ColumnName == "Quantity" || column.ColumnName == "Qty" || column.ColumnName == "MiscKB" || column.ColumnName == "MiscKeyBoard" || column.ColumnName == "Odom" || column.ColumnName == "TransTotal")
                        {
                            if (column.ColumnName == "Date")
                            {
                                sWriter.Append(Convert.ToDateTime(row[column.ColumnName]).ToString(strDateFormat, CultureInfo.InvariantCulture) + ",");
                                
                            }
                            else if (column.ColumnName == "Time")
                            {
                                // Time values keep only hours and minutes in 24-hour form.
                                sWriter.Append(Convert.ToDateTime(row[column.ColumnName]).ToString("HH:mm") + ",");
                            }
                            else
                            {
                                sWriter.Append(row[column.ColumnName].ToString() + ",");
                            }
                        }
                        else
                        {
                            sWriter.Append('"' + row[column.ColumnName].ToString() + '"' + ",");
                        }
                    }

                    // The replacements run over the whole builder after each row. Boolean tokens
                    // such as "Reciepttrue" become "1", and "Manualfalse" becomes empty.
                    sWriter.Replace("Reciepttrue", "1");
                    sWriter.Replace("Recieptfalse", "0");
                    sWriter.Replace("IsFalse", "0");
                    sWriter.Replace("IsTrue", "1");
                    sWriter.Replace("Manualtrue", "1");
                    sWriter.Replace("Manualfalse", "");

                    // Removes the comma appended after the row's last field, so each CSV line ends
                    // without a delimiter.
                    sWriter.Remove(sWriter.ToString().LastIndexOf(','), 1);
                    sWriter.AppendLine();
                }

                Encoding M = Encoding.ASCII;
                byte[] array = M.GetBytes(sWriter.ToString());
                // File.WriteAllText writes the text as UTF-8.
                System.IO.File.WriteAllText(sExpFilePath + "/" + sExpRptFileName + ".csv", sWriter.ToString());
            }
            #endregion
        }

        /// <summary>
        /// Runs the UPDATE through SqlDataAdapter.Fill, which executes the command and returns no
        /// rows. There is no WHERE clause, so every row of PrintReportRequest gets the new value.
        /// </summary>
        private void UpdatePrintRequestToDB(string stemp)
        {
            #region UpdatePrintRequest
            try
            {
                DataSet ds = new DataSet();
                ds.Tables.Clear();

                SqlDataAdapter sAdapt = new SqlDataAdapter("Update PrintReportRequest set IsPrintReportRequest=@PrintRequest", Connections._ConnString);
                sAdapt.SelectCommand.Parameters.AddWithValue("@PrintRequest", stemp);
                sAdapt.Fill(ds);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "UpdatePrintRequestToDB(string stemp)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Returns "from;to", each a current-culture short date plus " 00:00:00" or " 23:59:59". An
        /// empty "to" becomes today 23:59:59, and an unrecognised index gives an empty "from".
        /// Indexes 1–6 cover that many days ending yesterday. For example, "3" on a Thursday gives
        /// Monday to Wednesday.
        /// </summary>
        private string CalCulateRelativeDate(string sIndex)
        {
            #region CalculateRelativeDate
            string sFromDate = string.Empty;
            string sToDate = string.Empty;
            string sCalRelative;
            try
            {
                DateTime mydatetime = DateTime.Now;

                int month = mydatetime.Month;
                int flag;
                // dy marks the current year as a leap year whenever the year is divisible by 4.
                // The February lengths in cases 12–14 depend on it.
                if ((mydatetime.Year % 4) == 0)
                {
                    flag = 1;
                }
                else
                {
                    flag = 0;
                }
                bool dy = flag != 0;

                switch (sIndex)
                {
                    case "0": //Today
                        {
                            sFromDate = mydatetime.Date.ToShortDateString() + " 00:00:00";
                            break;
                        }
                    case "1"://Yesterday
                        {
                            sFromDate = Convert.ToString(mydatetime.AddDays(-1).ToShortDateString()) + " 00:00:00";
                            sToDate = Convert.ToString(mydatetime.AddDays(-1).ToShortDateString()) + " 23:59:59";
                            break;
                        }
                    case "2":
                        {
                            sFromDate = Convert.ToString(mydatetime.AddDays(-2).ToShortDateString()) + " 00:00:00";
                            sToDate = Convert.ToString(mydatetime.AddDays(-1).ToShortDateString()) + " 23:59:59";
                            break;
                        }
                    case "3":
                        {
                            sFromDate = Convert.ToString(mydatetime.AddDays(-3).ToShortDateString()) + " 00:00:00";
                            sToDate = Convert.ToString(mydatetime.AddDays(-1).ToShortDateString()) + " 23:59:59";
                            break;
                        }
                    case "4":
                        {
                            sFromDate = Convert.ToString(mydatetime.AddDays(-4).ToShortDateString()) + " 00:00:00";
                            sToDate = Convert.ToString(mydatetime.AddDays(-1).ToShortDateString()) + " 23:59:59";
                            break;
                        }
                    case "5":
                        {
                            sFromDate = Convert.ToString(mydatetime.AddDays(-5).ToShortDateString()) + " 00:00:00";
                            sToDate = Convert.ToString(mydatetime.AddDays(-1).ToShortDateString()) + " 23:59:59";
                            break;
                        }
                    case "6":
                        {
                            sFromDate = Convert.ToString(mydatetime.AddDays(-6).ToShortDateString()) + " 00:00:00";
                            sToDate = Convert.ToString(mydatetime.AddDays(-1).ToShortDateString()) + " 23:59:59";
                            break;
                        }
                    case "7": //This Week
                        {
                            // FindDayOfWeek returns Sunday 1 through Saturday 7. On a Wednesday it
                            // returns 4, so "7" starts on the previous Saturday.
                            sFromDate = Convert.ToString(mydatetime.AddDays(-(FindDayOfWeek())).ToShortDateString()) + " 00:00:00";
                            break;
                        }
                    case "8":
                        {
                            // On a Wednesday (4), "8" runs from 10 days ago, a Sunday, to 4 days
                            // ago, a Saturday. Cases 9 and 10 move the start back another 7 and 14
                            // days.
                            sFromDate = Convert.ToString(mydatetime.AddDays(-(FindDayOfWeek() + 6)).ToShortDateString()) + " 00:00:00";
                            sToDate = Convert.ToString(mydatetime.AddDays(-(FindDayOfWeek())).ToShortDateString()) + " 23:59:59";
                            break;
                        }
                    case "9":
                        {
                            sFromDate = Convert.ToString(mydatetime.AddDays(-(FindDayOfWeek() + 13)).ToShortDateString()) + " 00:00:00";
                            sToDate = Convert.ToString(mydatetime.AddDays(-(FindDayOfWeek())).ToShortDateString()) + " 23:59:59";
                            break;
                        }
                    case "10":
                        {
                            sFromDate = Convert.ToString(mydatetime.AddDays(-(FindDayOfWeek() + 20)).ToShortDateString()) + " 00:00:00";
                            sToDate = Convert.ToString(mydatetime.AddDays(-(FindDayOfWeek())).ToShortDateString()) + " 23:59:59";
                            break;
                        }
                    case "11"://This Month
                        {
                            // Subtracting Day − 1 days gives the first of the current month.
                            sFromDate = Convert.ToString(mydatetime.AddDays(-mydatetime.Day + 1).ToShortDateString()) + " 00:00:00";
                            break;
                        }
                    // Previous calendar month. AddDays(-Day) lands on the last day of last month,
                    // and the extra offset walks back to its first day. In May, April 30 minus 29
                    // gives April 1. In a leap-year March, February 29 minus 28 gives February 1.
                    case "12":
                        {
                            switch (month)
                            {
                                case 5:
                                case 7:
                                case 10:
                                case 12:
                                    {
                                        DateTime dt1 = mydatetime.AddDays(-mydatetime.Day - 29);
                                        sFromDate = Convert.ToString(dt1.ToShortDateString()) + " 00:00:00";
                                        DateTime dt16 = mydatetime.AddDays(-mydatetime.Day);
                                        sToDate = Convert.ToString(dt16.ToShortDateString()) + " 23:59:59";
                                        break;
                                    }

                                default:
                                    {
                                        if (month == 3)
                                        {
                                            if (dy)
                                            {
                                                DateTime sDateOne = mydatetime.AddDays(-mydatetime.Day - 28);
                                                sFromDate = Convert.ToString(sDateOne.ToShortDateString()) + " 00:00:00";
                                            }
                                            else
                                            {
                                                DateTime sDateTwo = mydatetime.AddDays(-mydatetime.Day - 27);
                                                sFromDate = Convert.ToString(sDateTwo.ToShortDateString()) + " 00:00:00";
                                            }
                                        }
                                        else if (month == 1 || month == 2 || month == 8 || month == 4 || month == 6 || month == 9 || month == 11)
                                        {
                                            DateTime dt2 = mydatetime.AddDays(-mydatetime.Day - 30);
                                            sFromDate = Convert.ToString(dt2.ToShortDateString()) + " 00:00:00";
                                        }
                                        DateTime dt3 = mydatetime.AddDays(-mydatetime.Day);
                                        sToDate = Convert.ToString(dt3.ToShortDateString()) + " 23:59:59";
                                        break;

                                    }
                            }
                            break;
                        }

                    // Previous two calendar months. In January, December 31 minus 60 days gives
                    // November 1. In a leap-year April, March 31 minus 59 gives February 1.
                    case "13":
                        {
                            switch (month)
                            {
                                case 1:
                                case 8:

                                case 6:
                                case 11:

                                case 5:
                                case 7:
                                case 10:
                                case 12:
                                    {
                                        DateTime dt4 = mydatetime.AddDays(-mydatetime.Day - 60);
                                        sFromDate = Convert.ToString(dt4.ToShortDateString()) + " 00:00:00";
                                        DateTime dt17 = mydatetime.AddDays(-mydatetime.Day);
                                        sToDate = Convert.ToString(dt17.ToShortDateString()) + " 23:59:59";
                                        break;
                                    }
                                default:
                                    {
                                        if (month == 4)
                                        {
                                            if (dy)
                                            {
                                                DateTime dt5 = mydatetime.AddDays(-mydatetime.Day - 59);
                                                sFromDate = Convert.ToString(dt5.ToShortDateString()) + " 00:00:00";
                                            }
                                            else
                                            {
                                                DateTime dt6 = mydatetime.AddDays(-mydatetime.Day - 58);
                                                sFromDate = Convert.ToString(dt6.ToShortDateString()) + " 00:00:00";
                                            }
                                        }
                                        else if (month == 9 || month == 2)
                                        {
                                            DateTime dt7 = mydatetime.AddDays(-mydatetime.Day - 61);
                                            sFromDate = Convert.ToString(dt7.ToShortDateString()) + " 00:00:00";
                                        }
                                        else if (month == 3)
                                        {
                                            DateTime dt8 = mydatetime.AddDays(-mydatetime.Day - 58);
                                            sFromDate = Convert.ToString(dt8.ToShortDateString()) + " 00:00:00";
                                        }
                                        DateTime dt9 = mydatetime.AddDays(-mydatetime.Day);
                                        sToDate = Convert.ToString(dt9.ToShortDateString()) + " 23:59:59";
                                        break;

                                    }
                            }
                            break;
                        }
                    // Previous three calendar months. In January, AddMonths(-2) gives November,
                    // minus Day gives October 31, and minus 30 gives October 1. The end is
                    // December 31.
                    case "14":
                        {
                            switch (month)
                            {
                                case 1:
                                case 8:
                                case 6:
                                case 11:
                                case 4:
                                case 10:
                                    {
                                        DateTime dtMonthBack1 = mydatetime.AddMonths(-2);
                                        DateTime dt10 = dtMonthBack1.AddDays(-mydatetime.Day - 30);
                                        sFromDate = Convert.ToString(dt10.ToShortDateString()) + " 00:00:00";
                                        DateTime dt18 = mydatetime.AddDays(-mydatetime.Day);
                                        sToDate = Convert.ToString(dt18.ToShortDateString()) + " 23:59:59";
                                        break;
                                    }
                                default:
                                    {
                                        if (month == 9 || month == 2 || month == 7 || month == 12)
                                        {
                                            DateTime dtMonthBack2 = mydatetime.AddMonths(-2);
                                            DateTime dt11 = dtMonthBack2.AddDays(-mydatetime.Day - 29);
                                            sFromDate = Convert.ToString(dt11.ToShortDateString()) + " 00:00:00";
                                        }

                                        else if (month == 3)
                                        {
                                            DateTime dtMonthBack3 = mydatetime.AddMonths(-2);
                                            DateTime dt12 = dtMonthBack3.AddDays(-mydatetime.Day - 30);
                                            sFromDate = Convert.ToString(dt12.ToShortDateString()) + " 00:00:00";
                                        }

                                        else if (month == 5)
                                        {
                                            if (dy)
                                            {
                                                DateTime dtMonthBack4 = mydatetime.AddMonths(-2);
                                                DateTime dt13 = dtMonthBack4.AddDays(-mydatetime.Day - 28);
                                                sFromDate = Convert.ToString(dt13.ToShortDateString()) + " 00:00:00";
                                            }
                                            else
                                            {
                                                DateTime dtMonthBack5 = mydatetime.AddMonths(-2);
                                                DateTime dt14 = dtMonthBack5.AddDays(-mydatetime.Day - 27);
                                                sFromDate = Convert.ToString(dt14.ToShortDateString()) + " 00:00:00";
                                            }
                                        }

                                        DateTime dt15 = mydatetime.AddDays(-mydatetime.Day);
                                        sToDate = Convert.ToString(dt15.ToShortDateString()) + " 23:59:59";
                                        break;
                                    }
                            }
                            break;
                        }
                    // FindQuarterOfYear returns 3, 4 or 5 for the first, second or third month of
                    // a quarter. In mid-May (4), the range runs from January 1 to March 31, the
                    // previous quarter.
                    case "15":
                        {
                            sFromDate = Convert.ToString(mydatetime.AddMonths(-FindQuarterOfYear()).AddDays(-mydatetime.Day + 1).ToShortDateString()) + " 00:00:00";
                            sToDate = Convert.ToString(mydatetime.AddMonths(-FindQuarterOfYear() + 3).AddDays(-mydatetime.Day).ToShortDateString()) + " 23:59:59";
                            break;
                        }
                    case "16": //This Year
                        {
                            // Stepping back Month − 1 months and Day − 1 days gives January 1 of
                            // this year.
                            sFromDate = Convert.ToString(mydatetime.AddMonths(-mydatetime.Month + 1).AddDays(-mydatetime.Day + 1).ToShortDateString()) + " 00:00:00";
                            break;
                        }

                    case "17": //Last Year
                        {
                            // From January 1 of last year to December 31 of last year, found by
                            // subtracting DayOfYear days from today.
                            sFromDate = Convert.ToString(mydatetime.AddYears(-1).AddMonths(-mydatetime.Month + 1).AddDays(-mydatetime.Day + 1).ToShortDateString()) + " 00:00:00";
                            sToDate = Convert.ToString(mydatetime.AddDays(-mydatetime.DayOfYear).ToShortDateString()) + " 23:59:59";
                            break;
                        }
                }
                // Cases that set only a start end today at 23:59:59.
                sToDate = sToDate.Equals(string.Empty) ? mydatetime.ToShortDateString() + " 23:59:59" : sToDate;
                sCalRelative = sFromDate + ";" + sToDate;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CalCulateRelativeDate(string sIndex)", 0);
                throw;
            }

            return sCalRelative;
            #endregion
        }
        /// <summary>
        /// Maps today's weekday to Sunday 1, Monday 2 … Saturday 7. CalCulateRelativeDate subtracts
        /// this from today.
        /// </summary>
        private int FindDayOfWeek()
        {
            #region DayOfWeek
            int iDaysToMinus;
            int iReturnval;
            try
            {
                iDaysToMinus = 0;
                DateTime critical = DateTime.Now;
                switch (critical.DayOfWeek)
                {
                    case DayOfWeek.Friday:
                        iDaysToMinus = 6;
                        break;
                    case DayOfWeek.Monday:
                        iDaysToMinus = 2;
                        break;
                    case DayOfWeek.Saturday:
                        iDaysToMinus = 7;
                        break;
                    case DayOfWeek.Sunday:
                        iDaysToMinus = 1;

                        break;
                    case DayOfWeek.Thursday:
                        iDaysToMinus = 5;
                        break;
                    case DayOfWeek.Tuesday:
                        iDaysToMinus = 3;
                        break;
                    case DayOfWeek.Wednesday:
                        iDaysToMinus = 4;
                        break;
                }
                iReturnval = iDaysToMinus;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "FindDayOfWeek()", 0);
                throw;
            }

            return iReturnval;
            #endregion

        }
        /// <summary>
        /// The month modulo 3 gives 1, 2 or 0 for the first, second or third month of a quarter,
        /// and the method returns 3, 4 or 5. Stepping back that many months lands on the first
        /// month of the previous quarter.
        /// </summary>
        private int FindQuarterOfYear()
        {
            #region QuarterOfYear
            int iReturnQuarter;
            int iRemainder;
            int iRetVal;
            try
            {
                iRemainder = DateTime.Now.Month;
                iRetVal = 0;
                switch (iRemainder % 3)
                {
                    case 1:
                        iRetVal = 3;
                        break;
                    case 2:
                        iRetVal = 4;
                        break;
                    case 0:
                        iRetVal = 5;
                        break;
                }
                iReturnQuarter = iRetVal;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "FindQuarterOfYear()", 0);
                throw;
            }
            return iReturnQuarter;
            #endregion
        }

        /// <summary>
        /// Writes dsExport.Tables[0] as a plain-text (.txt) or SDF (.sdf) file under sExpFilePath
        /// with no field separators, one CRLF-terminated line per row. sFileName chooses the
        /// padding and character substitutions. The path uses sExpRptFileName, which Export sets
        /// before calling.
        /// </summary>
        public void TextFormat()
        {
            #region Text
            try
            {
                StringBuilder sWriter = new StringBuilder();
                for (int iRow = 0; iRow <= dsExport.Tables[0].Rows.Count - 1; iRow++)
                {

                    for (int iCol = 0; iCol <= dsExport.Tables[0].Columns.Count - 1; iCol++)
                    {
                        // For the first layout name, the last column is zero-padded to three
                        // characters, so "7" becomes "007".
                        if (sFileName != null && sFileName.Contains("K3000/FSC"))
                        {
                            if (iCol == dsExport.Tables[0].Columns.Count - 1)
                            {
                                if (dsExport.Tables[0].Rows[iRow][iCol].ToString().Length == 0)
                                {
                                    sWriter.Append("000");
                                }
                                if (dsExport.Tables[0].Rows[iRow][iCol].ToString().Length == 1)
                                {
                                    sWriter.Append("00");
                                }
                                if (dsExport.Tables[0].Rows[iRow][iCol].ToString().Length == 2)
                                {
                                    sWriter.Append("0");
                                }
                            }


                            sWriter.Append(dsExport.Tables[0].Rows[iRow][iCol].ToString());

                            if (dsExport.Tables[0].Columns[iCol].ColumnName == "DrvrName" || dsExport.Tables[0].Columns[iCol].ColumnName == "VehcName" || dsExport.Tables[0].Columns[iCol].ColumnName == "AcctName" || dsExport.Tables[0].Columns[iCol].ColumnName == "AcctNum")
                            {
                                // These Replace calls act on the whole builder, including earlier
                                // fields and rows, not just the value just appended.
                                sWriter.Replace(".", ",").Replace(":", ";");
                            }
                            else
                            {
                                sWriter.Replace(".", "");
                            }
                        }
                        else
                        {
                            if (dsExport.Tables[0].Columns[iCol].ColumnName == "DrvrName" || dsExport.Tables[0].Columns[iCol].ColumnName == "VehcName" || dsExport.Tables[0].Columns[iCol].ColumnName == "AcctName" || dsExport.Tables[0].Columns[iCol].ColumnName == "AcctNum")
                            {
                                // Outside that layout, only the name and account values have ':'
                                // changed to ';' and '.' changed to ';'.
                                sWriter.Append(Convert.ToString(dsExport.Tables[0].Rows[iRow][iCol].ToString().Replace(":", ";").Replace('.', ';')));
                            }
                            else
                            {
                                sWriter.Append(dsExport.Tables[0].Rows[iRow][iCol].ToString());
                            }
                        }

                    }

                    sWriter.Append("\r\n");
                }


                // Except for the fleet-maintenance layout, SDF-style files get the boolean token
                // substitutions, other files lose every '.', and all files lose every ':'.
                if (sFileName != null && !sFileName.Contains("K3000/M4 Fleet Maint"))
                {
                    if (sFileName.Contains("ASCII SDF") || sFileName.Contains("Extended ASCII SDF") || sFileName.Contains("K3000/FSC"))
                    {
                        sWriter.Replace("Reciepttrue", "1");
                        sWriter.Replace("Recieptfalse", "0");
                        sWriter.Replace("Manualtrue", "1");
                        sWriter.Replace("Manualfalse", "");
                        sWriter.Replace("IsFalse", "0");
                        sWriter.Replace("IsTrue", "1");
                    }
                    else
                    {
                        sWriter.Replace(".", "");
                    }

                    sWriter.Replace(":", "");
                }
                // Any name containing "ASCII SDF", including "Extended ASCII SDF", gets the .sdf
                // extension.
                if (sFileName != null && sFileName.Contains("ASCII SDF"))
                    System.IO.File.WriteAllText(sExpFilePath + "/" + sExpRptFileName.Replace('/', '_') + ".sdf", sWriter.ToString());
                else
                    System.IO.File.WriteAllText(sExpFilePath + "/" + sExpRptFileName.Replace('/', '_') + ".txt", sWriter.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "TextFormat()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Calls stp_GetDataToExport with 14 parameters in a fixed order and returns its result
        /// set. Dates travel as VarChar text. The group id, fleet flag, castle flag and column name
        /// use SqlParameter's type inference from the value.
        /// </summary>
        public DataSet GetExportData(string siteId, string acctNum, string exportStatus, string nwTrans, string manTrans, string exportAll, string startDate, string endDate, string sGroupId, bool bFlagasFleetTrans, string suserName, string sType, bool bCastleReport, string bColumnName)
        {
            #region Get Export Data
            try
            {
                SqlParameter[] param = new SqlParameter[14];
                param[0] = new SqlParameter("@vSiteId", SqlDbType.NVarChar);
                param[0].Value = siteId;

                param[1] = new SqlParameter("@vAccountNumber", SqlDbType.VarChar);
                param[1].Value = acctNum;

                param[2] = new SqlParameter("@vExportStatus", SqlDbType.VarChar);
                param[2].Value = exportStatus;

                param[3] = new SqlParameter("@vNetworkTrans", SqlDbType.VarChar);
                param[3].Value = nwTrans;

                param[4] = new SqlParameter("@vManualEntry", SqlDbType.VarChar);
                param[4].Value = manTrans;

                param[5] = new SqlParameter("@bExportAll", SqlDbType.VarChar);
                param[5].Value = exportAll;

                param[6] = new SqlParameter("@dStartDate", SqlDbType.VarChar);
                param[6].Value = startDate;

                param[7] = new SqlParameter("@dEndDate", SqlDbType.VarChar);
                param[7].Value = endDate;



                param[8] = new SqlParameter("@vGroupId", sGroupId);

                param[9] = new SqlParameter("@bFlagasFleetTrans", bFlagasFleetTrans);

                param[10] = new SqlParameter("@vLoginName", SqlDbType.VarChar);
                param[10].Value = suserName;

                param[11] = new SqlParameter("@vFileType", SqlDbType.VarChar);
                param[11].Value = sType;
                param[12] = new SqlParameter("@bCastleReport", bCastleReport);
                param[13] = new SqlParameter("@bColumnName", bColumnName);




                return SqlHelper.ExecuteDataset(Connections._ConnString, CommandType.StoredProcedure, "stp_GetDataToExport", param);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "GetExportData(string siteId, string acctNum, string exportStatus, string nwTrans, string manTrans, string exportAll, string startDate, string endDate, string sGroupId, bool bFlagasFleetTrans, string suserName, string sType, bool bCastleReport, string bColumnName)", 0);
                throw;
            }
            #endregion
        }
        /// <summary>
        /// Returns the result of stp_getSystemType. PrintScheduleReports reads SYSTEM_TYPE from the
        /// first row.
        /// </summary>
        public DataSet GetSystemName()
        {
            #region SystemName
            try
            {

                return SqlHelper.ExecuteDataset(Connections._ConnString, CommandType.StoredProcedure, "stp_getSystemType");
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "GetSystemName()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Builds the output file name and then dispatches on SelMode. The tests run in the order
        /// written, and Contains and EndsWith are case-sensitive, so "CUSTOMCSV" does not hit the
        /// lowercase "csv" test and "CUSTOMXML" does not hit "Xml". sExpRptFileName is cleared
        /// after a successful write.
        /// </summary>
        public void Export(string SelMode)
        {
            #region Export Process
            try
            {
                Random rand = new Random();
                string sAppendDate = ConfigurationManager.AppSettings["AppendExport"].ToString();
                // With ExportFileType "1", the configured ExportFileName replaces the name taken
                // from the report entry.
                if (sExportFileType == "1") { sFileName = sExportFileName; }
                if (sAppendDate == "0")
                {
                    sExpRptFileName = sFileName.Replace("/", "_");
                    sExpRptFileName = sExpRptFileName + "_" + sDateTimeFrmt;
                    sExpRptFileName = sExpRptFileName.Replace("-", "_");
                    sExpRptFileName = sExpRptFileName.Replace(":", ".");
                    sExpRptFileName = sExpRptFileName.Replace("/", "_");
                }
                else
                {
                    sExpRptFileName = sFileName;
                }

                CreateDirectory(sExpFilePath + "/");

                if (SelMode.Contains("Xml"))
                {
                    CreateXmlReport();
                }
                else if (SelMode.Contains("Excel"))
                {
                    CreateExcelFile();
                }
                else if (SelMode == "CSVFile" || SelMode == "CSVFileAll")
                {
                    CreatreCSVFile();
                }
                else if (SelMode.Contains("XLSFileForCast"))
                {
                    CreateXLSFileForCastle();
                }
                else if (SelMode.Contains("CSVFileForCast"))
                {
                    CreateCSVFileForCastle();
                }
                else if (SelMode.Contains("txt"))
                {
                    TextFormat();
                }
                else if (SelMode.Contains("sdf"))
                {
                    TextFormat();
                }
                else if (SelMode.EndsWith("csv"))
                {
                    CreatreCSVFile();
                }

                else if (SelMode.EndsWith("CUSTOMTEXT"))
                {
                    CustomExportText();
                }
                else if (SelMode.EndsWith("CUSTOMCSV"))
                {
                    CustomExportCSV();
                }

                else if (SelMode.EndsWith("CUSTOMXML"))
                {
                    CustomXML();
                }

                else if (SelMode.EndsWith("CUSTOMEXCEL"))
                {
                    CustomExportExcel();
                }
                sExpRptFileName = "";
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "Export(string SelMode)", 0);
                // On failure Process is set back to "Export Data" so the scheduler log records the
                // export process.
                Process = "Export Data";
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Writes the same CUSTOMEXPORT layout as CustomExport's XML branch, but indented and built
        /// in memory first.
        /// </summary>
        public void CustomXML()
        {
            #region Custom XML
            MemoryStream stream = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("CUSTOMEXPORT");
            foreach (DataRow row in dsExport.Tables[0].Rows)
            {
                foreach (DataColumn column in dsExport.Tables[0].Columns)
                {
                    writer.WriteStartElement(column.ColumnName);
                    if (column.ColumnName == "Date")
                    {
                        writer.WriteValue(Convert.ToDateTime(row[column]).ToString(strDateFormat, CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        writer.WriteValue(row[column].ToString());
                    }

                    writer.WriteEndElement();
                }

            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            writer.Close();

            {
                // MemoryStream.ToArray still returns the bytes after the writer has closed the
                // stream.
                byte[] data = stream.ToArray();
                string text = "xml";

                {
                    FileStream file = new FileStream(sExpFilePath + "//" + sExpRptFileName + "." + text, FileMode.Create);
                    file.Write(data, 0, Convert.ToInt32(data.Length));
                    file.Close();
                }
            }
            #endregion
        }

        //CustomText Start Here..
        public void CustomExportText()
        {
            #region CustomExportText
            StringBuilder sWriter = new StringBuilder();
            foreach (DataRow row in dsExport.Tables[0].Rows)
            {
                foreach (DataColumn column in dsExport.Tables[0].Columns)
                {
                    if (column.ColumnName == "Date")
                    {
                        sWriter.Append(Convert.ToDateTime(row[column.ColumnName]).ToString(strDateFormat, CultureInfo.InvariantCulture) + "/");

                    }
                    else if (column.ColumnName == "Time")
                    {
                        sWriter.Append(Convert.ToDateTime(row[column.ColumnName]).ToString("HH:mm") + "/");
                    }
                    else
                    {
                        sWriter.Append(row[column.ColumnName].ToString() + "/");
                    }
                }
                sWriter.Append("\r\n");
            }

            // ASCII encoding turns any character above 127 into '?' in the file.
            Encoding M = Encoding.ASCII;
            byte[] array = M.GetBytes(sWriter.ToString());
            string text = "txt";

            FileStream file = new FileStream(sExpFilePath + "//" + sExpRptFileName + "." + text, FileMode.Create);
            file.Write(array, 0, Convert.ToInt32(array.Length));
            file.Close();
            #endregion
        }


        /// <summary>
        /// Writes comma-separated rows without quoting and removes each row's trailing comma. The
        /// boolean tokens are mapped as in CustomExport, and the file is encoded as ASCII.
        /// </summary>
        public void CustomExportCSV()
        {
            #region CustomExportCSV
            StringBuilder csvWriter = new StringBuilder();
            foreach (DataRow row in dsExport.Tables[0].Rows)
            {
                foreach (DataColumn column in dsExport.Tables[0].Columns)
                {
                    if (column.ColumnName == "Date")
                    {
                        csvWriter.Append(Convert.ToDateTime(row[column.ColumnName]).ToString(strDateFormat, CultureInfo.InvariantCulture) + ",");

                    }
                    else if (column.ColumnName == "Time")
                    {
                        csvWriter.Append(Convert.ToDateTime(row[column.ColumnName]).ToString("HH:mm") + ",");
                    }
                    else
                    {
                        csvWriter.Append(row[column.ColumnName].ToString() + ",");
                    }
                }

                csvWriter.Replace("Reciepttrue", "1");
                csvWriter.Replace("Recieptfalse", "0");
                csvWriter.Replace("IsFalse", "0");
                csvWriter.Replace("IsTrue", "1");
                csvWriter.Replace("Manualtrue", "1");
                csvWriter.Replace("Manualfalse", "");

                csvWriter.Remove(csvWriter.ToString().LastIndexOf(','), 1);
                csvWriter.AppendLine();
            }
            Encoding M = Encoding.ASCII;
            byte[] array = M.GetBytes(csvWriter.ToString());
            string text = "csv";

            FileStream file = new FileStream(sExpFilePath + "//" + sExpRptFileName + "." + text, FileMode.Create);
            file.Write(array, 0, Convert.ToInt32(array.Length));
            file.Close();
            #endregion
        }

        /// <summary>
        /// Saves CustomExcelString's HTML table as ASCII bytes with the .xls extension.
        /// </summary>
        public void CustomExportExcel()
        {
            #region CustomExportExcel
            DataTable dt = new DataTable();
            dt = dsExport.Tables[0];
            string excelXml = CustomExcelString(dt);
            byte[] array = Encoding.ASCII.GetBytes(excelXml.ToString());
            string extensionName = "xls";
            FileStream file = new FileStream(sExpFilePath + "//" + sExpRptFileName + "." + extensionName, FileMode.Create);
            file.Write(array, 0, Convert.ToInt32(array.Length));
            file.Close();
            #endregion
        }


        //CustomText Ends Here
        private void CreatreCSVFile()
        {
            #region CreateCSVFile
            try
            {
                StringBuilder csvWriter = new StringBuilder();
                foreach (DataRow row in dsExport.Tables[0].Rows)
                {
                    foreach (DataColumn column in dsExport.Tables[0].Columns)
                    {
                        if (column.ColumnName == "Date")
                        {
                            string sk = DateTime.ParseExact(row[column.ColumnName].ToString(), "yyyyMMdd", CultureInfo.InvariantCulture).ToString(strDateFormat, CultureInfo.InvariantCulture);
                            csvWriter.Append(sk + ",");
                        }
                        else if (column.ColumnName == "Price" || column.ColumnName == "Odometer" || column.ColumnName == "DtConv" || column.ColumnName == "Quantity" || column.ColumnName == "Qty" || column.ColumnName == "MiscKeyBoard" || column.ColumnName == "Odom" || column.ColumnName == "TransTotal")
                        {
                            csvWriter.Append(row[column.ColumnName].ToString() + ",");
                        }
                        else
                        {
                            csvWriter.Append('"' + row[column.ColumnName].ToString() + '"' + ",");
                        }
                    }


                    csvWriter.Replace("Reciepttrue", "1");
                    csvWriter.Replace("Recieptfalse", "0");
                    csvWriter.Replace("IsFalse", "0");
                    csvWriter.Replace("IsTrue", "1");
                    csvWriter.Replace("Manualtrue", "1");
                    csvWriter.Replace("Manualfalse", "");
                    csvWriter.Remove(csvWriter.ToString().LastIndexOf(','), 1);
                    csvWriter.AppendLine();

                }

                System.IO.File.WriteAllText(sExpFilePath + "/" + sExpRptFileName + ".csv", csvWriter.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CreatreCSVFile()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Writes a fixed set of columns per row under NewDataset/Table. Each named column must
        /// exist in the result, or the indexer throws.
        /// </summary>
        private void CreateXmlReport()
        {
            #region XML Report
            try
            {
                CreateDirectory(sExpFilePath + "/");
                MemoryStream stream = new MemoryStream();
                XmlTextWriter writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("NewDataset");
                for (int i = 0; i < dsExport.Tables[0].Rows.Count; i++)
                {
                    writer.WriteStartElement("Table");
                    // "Single_x002F_Driver" is the XML-name encoding of "Single/Driver", because
                    // '/' is not allowed in element names.
                    writer.WriteElementString("Single_x002F_Driver", dsExport.Tables[0].Rows[i]["Single/Driver"].ToString());
                    writer.WriteElementString("Vehicle", dsExport.Tables[0].Rows[i]["Vehicle"].ToString());
                    // DateTime.Parse uses the current culture, and the value is then re-formatted
                    // with ExportDateFormat.
                    DateTime date = DateTime.Parse(dsExport.Tables[0].Rows[i]["Date"].ToString());
                    writer.WriteElementString("Date", date.ToString(strDateFormat, CultureInfo.InvariantCulture));
                    writer.WriteElementString("TransTime", dsExport.Tables[0].Rows[i]["TransTime"].ToString());
                    writer.WriteElementString("TransNum", dsExport.Tables[0].Rows[i]["TransNum"].ToString());
                    writer.WriteElementString("SeqNum", dsExport.Tables[0].Rows[i]["SeqNum"].ToString());
                    writer.WriteElementString("SiteId", dsExport.Tables[0].Rows[i]["SiteId"].ToString());
                    writer.WriteElementString("Pump", dsExport.Tables[0].Rows[i]["Pump"].ToString());
                    writer.WriteElementString("ProdId", dsExport.Tables[0].Rows[i]["ProdId"].ToString());
                    writer.WriteElementString("Quantity", dsExport.Tables[0].Rows[i]["Quantity"].ToString());
                    writer.WriteElementString("Price", dsExport.Tables[0].Rows[i]["Price"].ToString());
                    writer.WriteElementString("Odom", dsExport.Tables[0].Rows[i]["Odom"].ToString());
                    writer.WriteElementString("MiscKeyBoard", dsExport.Tables[0].Rows[i]["MiscKeyBoard"].ToString());
                    writer.WriteElementString("Account", dsExport.Tables[0].Rows[i]["Account"].ToString());
                    writer.WriteElementString("AcctName", dsExport.Tables[0].Rows[i]["AcctName"].ToString());
                    writer.WriteElementString("DrvrName", dsExport.Tables[0].Rows[i]["DrvrName"].ToString());
                    writer.WriteElementString("VehcName", dsExport.Tables[0].Rows[i]["VehcName"].ToString());
                    writer.WriteElementString("ConvType", dsExport.Tables[0].Rows[i]["ConvType"].ToString());
                    writer.WriteElementString("DtConv", dsExport.Tables[0].Rows[i]["DtConv"].ToString());
                    writer.WriteElementString("RcptPrn", dsExport.Tables[0].Rows[i]["RcptPrn"].ToString());
                    writer.WriteElementString("Manual", dsExport.Tables[0].Rows[i]["Manual"].ToString());
                    writer.WriteElementString("NetworkTrans", dsExport.Tables[0].Rows[i]["NetworkTrans"].ToString());
                    writer.WriteElementString("UMeas", dsExport.Tables[0].Rows[i]["UMeas"].ToString());
                    writer.WriteElementString("TCode", dsExport.Tables[0].Rows[i]["TCode"].ToString());

                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                writer.Close();

                byte[] data = stream.ToArray();
                string text = "xml";

                FileStream file = new FileStream(sExpFilePath + "//" + sExpRptFileName + "." + text, FileMode.Create);
                file.Write(data, 0, Convert.ToInt32(data.Length));
                file.Close();
                string sFinalString = string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CreateXmlReport()", 0);
                throw;
            }
            #endregion
        }


        //Customized Exports
        #region XLS FILE for Comparing
        private void CreateXLSFileForCastle()
        {
            #region XLS File For Castle
            dsExport.Tables[0].Columns.Remove("sno");
            dsExport.Tables[0].Columns.Remove("compName");
            dsExport.Tables[0].Columns.Remove("FuelSiteName");
            dsExport.Tables[0].Columns.Remove("tempSiteId");
            dsExport.Tables[0].Columns["FuelSiteValue"].ColumnName = "Fuel Site";
            DataColumn cModel = new DataColumn("Comp. #");
            cModel.Expression = "compValue";
            dsExport.Tables[0].Columns.Add(cModel);

            cModel.SetOrdinal(4);


            StringBuilder excelXml1 = new StringBuilder();
            excelXml1.Append("<html xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:x=\"urn:schemas-microsoft-com:office:excel\" ");
            excelXml1.Append("xmlns=\"http://www.w3.org/TR/REC-html40\"><head><meta http-equiv=Content-Type content=\"text/html; charset=windows-1252\">");
            excelXml1.Append("<meta name=ProgId content=Excel.Sheet><meta name=Generator content=\"Microsoft Excel 9\"><!--[if gte mso 9]>");
            excelXml1.Append("<xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet><x:Name>" + dsExport.Tables[0].TableName + "</x:Name><x:WorksheetOptions>");
            excelXml1.Append("<x:Selected/><x:ProtectContents>False</x:ProtectContents><x:ProtectObjects>False</x:ProtectObjects>");
            excelXml1.Append("<x:ProtectScenarios>False</x:ProtectScenarios></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets>");
            excelXml1.Append("<x:ProtectStructure>False</x:ProtectStructure><x:ProtectWindows>False</x:ProtectWindows></x:ExcelWorkbook></xml>");
            excelXml1.Append("<![endif]--></head><body><table>");


            string endExcelXml = "</table></body></html>";
            StringBuilder tabText = new StringBuilder();
            string style = string.Empty;
            tabText.Append("<tr>");
            foreach (DataColumn dc in dsExport.Tables[0].Columns)
            {
                // The header for compValue is written as "Comp. #", so both that column and the
                // expression column carry the same heading.
                if (dc.ColumnName == "compValue")
                {
                    tabText.Append("<td>" + "Comp. #" + "</td>");
                }
                else
                {
                    tabText.Append("<td>" + dc.ColumnName + "</td>");
                }
            }

            tabText.Append("</tr>");

            foreach (DataRow dr in dsExport.Tables[0].Rows)
            {
                tabText.Append("<tr>");
                for (int j = 0; j < dsExport.Tables[0].Columns.Count; j++)
                {
                    // Column 8 is shown with two decimals. Columns 1 and 2 are read as MM/dd/yyyy
                    // text and re-formatted with ExportDateFormat as text cells.
                    if (j == 8)
                    {
                        style = "0\\.00";
                        tabText.Append("<td style='mso-number-format:" + style + "'>" + dr[j] + "</td>");
                    }
                    else if (j == 1 || j == 2)
                    {
                        style = "\\@";
                        if (j == 2)
                        {
                            string key = "sShortDate";
                            string shortDate = ReadKeyValue(key);
                            tabText.Append("<td style='mso-number-format:" + style + "'>" + DateTime.ParseExact(dr[j].ToString(), "MM/dd/yyyy", CultureInfo.InvariantCulture).ToString(strDateFormat) + "</td>");
                        }
                        else
                        {
                            string key = "sShortDate";
                            string shortDate = ReadKeyValue(key);
                            tabText.Append("<td style='mso-number-format:" + style + "'>" + DateTime.ParseExact(dr[j].ToString(), "MM/dd/yyyy", CultureInfo.InvariantCulture).ToString(strDateFormat) + "</td>");
                        }
                    }
                    else
                    {

                        tabText.Append("<td>" + dr[j] + "</td>");
                    }
                }
                tabText.Append("</tr>");
            }
            string finalExcelXml = excelXml1.ToString() + tabText.ToString() + endExcelXml;
            System.IO.File.WriteAllText(sExpFilePath + "/" + sExpRptFileName + ".xls", finalExcelXml.ToString());

            #endregion
        }

        /// <summary>
        /// Writes a fixed 10-name header and then each row by position. Positions 0, 4 and 8 are
        /// unquoted, 1 and 2 are dates, and the others are quoted. A comma follows every field
        /// except index 9, and line breaks inside values are removed.
        /// </summary>
        private void CreateCSVFileForCastle()
        {
            #region CSV File For Castle
            try
            {
                StringBuilder finalXmlString = new StringBuilder();

                //Header Fixed....
                finalXmlString.Append("Comp. #,");
                finalXmlString.Append("\"Month\",");
                finalXmlString.Append("\"Date of trans\",");
                finalXmlString.Append("\"Unit#\",");
                finalXmlString.Append("Comp. #,");
                finalXmlString.Append("\"Fuel Site\",");
                finalXmlString.Append("\"Product\",");
                finalXmlString.Append("\"Product description\",");
                finalXmlString.Append("\"Quantity\",");
                finalXmlString.Append("\"Units\",");

                finalXmlString.Remove(finalXmlString.ToString().LastIndexOf(','), 1);
                finalXmlString.AppendLine();

                //Remove unwanted columns
                //Compvalue column is used instead of Comp.# column. Used placed the code to add Compvalue column and add it at the same index where Comp column is located.
                dsExport.Tables[0].Columns.Remove("sno");
                dsExport.Tables[0].Columns.Remove("compName");
                dsExport.Tables[0].Columns.Remove("FuelSiteName");
                dsExport.Tables[0].Columns.Remove("tempSiteId");

                DataColumn cModel = new DataColumn("Comp. #");
                cModel.Expression = "compValue";

                dsExport.Tables[0].Columns.Add(cModel);
                cModel.SetOrdinal(4);

                foreach (DataRow row in dsExport.Tables[0].Rows)
                {
                    int i = 0;
                    foreach (object column in row.ItemArray)
                    {
                        //Used the index of the columns so that column/header names changed in Data-Manager won't effect any Castle export.
                        if (i == 0 || i == 4 || i == 8)
                        {
                            // Data
                            finalXmlString.Append(column.ToString().Replace("\r\n", "").Trim());
                        }
                        else if (i == 1 || i == 2)
                        {
                            //Date
                            string key = "sShortDate";
                            string shortDate = ReadKeyValue(key);
                            finalXmlString.Append("\"" + DateTime.ParseExact(column.ToString(), "MM/dd/yyyy", CultureInfo.InvariantCulture).ToString(strDateFormat) + "\"");
                        }
                        else
                        {
                            finalXmlString.Append("\"" + column.ToString().Replace("\r\n", "").Trim() + "\"");
                        }
                        finalXmlString.Append(i == 9 ? "" : ",");

                        i += 1;
                    }

                    finalXmlString.AppendLine();
                }
                System.IO.File.WriteAllText(sExpFilePath + "/" + sExpRptFileName + ".csv", finalXmlString.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CreateCSVFileForCastle()", 0);
                throw;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Saves DataTable2ExcelString's HTML table with the .xls extension. Any exception is
        /// logged and rethrown.
        /// </summary>
        public void CreateExcelFile()
        {
            #region Excel file
            try
            {
                DataTable dt = new DataTable();
                dt = dsExport.Tables[0];
                string excelXml = DataTable2ExcelString(dt);
                string sFinalString = sExpFilePath + "/" + sExpRptFileName + ".xls";
                System.IO.File.WriteAllText(sFinalString, excelXml);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CreateExcelFile()", 0);
                throw ex;
            }
            #endregion
        }

        /// <summary>
        /// Turns table-row and table-cell tags into Row, Cell and Data elements marked as strings,
        /// by plain text replacement.
        /// </summary>
        public static string ConvertHTMLToExcelXML(string strHtml)
        {
            #region Convert HTML Excel XML
            strHtml = strHtml.Replace("<tr>", "<Row ss:AutoFitHeight=\"1\" >\n");
            strHtml = strHtml.Replace("</tr>", "</Row>\n");
            strHtml = strHtml.Replace("<td>", "<Cell><Data ss:Type=\"String\">");
            strHtml = strHtml.Replace("</td>", "</Data></Cell>\n");
            return strHtml;
            #endregion
        }
        /// <summary>
        /// Builds an HTML document with office namespaces and one table: a header row of column
        /// names, then one row per data row. Each cell gets an mso-number-format style. "\@" marks
        /// text, and "0\.000" gives three decimals for PPG, Qty and TransTotal, so identifiers keep
        /// their leading zeros.
        /// </summary>
        public string CustomExcelString(DataTable dt)
        {
            #region Custom Excel String
            StringBuilder excelXml1 = new StringBuilder();
            excelXml1.Append("<html xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:x=\"urn:schemas-microsoft-com:office:excel\" ");
            excelXml1.Append("xmlns=\"http://www.w3.org/TR/REC-html40\"><head><meta http-equiv=Content-Type content=\"text/html; charset=windows-1252\">");
            excelXml1.Append("<meta name=ProgId content=Excel.Sheet><meta name=Generator content=\"Microsoft Excel 9\"><!--[if gte mso 9]>");
            excelXml1.Append("<xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet><x:Name>" + dt.TableName + "</x:Name><x:WorksheetOptions>");
            excelXml1.Append("<x:Selected/><x:ProtectContents>False</x:ProtectContents><x:ProtectObjects>False</x:ProtectObjects>");
            excelXml1.Append("<x:ProtectScenarios>False</x:ProtectScenarios></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets>");
            excelXml1.Append("<x:ProtectStructure>False</x:ProtectStructure><x:ProtectWindows>False</x:ProtectWindows></x:ExcelWorkbook></xml>");
            excelXml1.Append("<![endif]--></head><body><table>");
            string endExcelXml = "</table></body></html>";

            StringBuilder tabText = new StringBuilder();
            tabText.Append("<tr>");
            for (int jCOunt = 0; jCOunt < dt.Columns.Count; jCOunt++)
            {
                tabText.Append("<td>" + dt.Columns[jCOunt].ColumnName + "</td>");
            }

            tabText.Append("</tr>");
            string style = string.Empty;

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                tabText.Append("<tr>");

                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    if (dt.Columns[j].ToString() == "Date")
                    {
                        style = "\\@";
                        string key = "sShortDate";
                        string shortDate = ReadKeyValue(key);
                        tabText.Append("<td style='mso-number-format:" + style + "'>" + Convert.ToDateTime(dt.Rows[i][j]).ToString(strDateFormat, CultureInfo.InvariantCulture) + "</td>");
                    }
                    else if (dt.Columns[j].ToString() == "Time")
                    {
                        style = "\\@";
                        tabText.Append("<td style='mso-number-format:" + style + "'>" + Convert.ToDateTime(dt.Rows[i][j]).ToString("HH:mm") + "</td>");
                    }
                    else if (dt.Columns[j].ToString() == "PPG" || dt.Columns[j].ToString() == "Qty" || dt.Columns[j].ToString() == "TransTotal")
                    {
                        style = "0\\.000";
                        tabText.Append("<td style='mso-number-format:" + style + "'>" + dt.Rows[i][j] + "</td>");
                    }
                    else if (dt.Columns[j].ToString() == "AcctName" || dt.Columns[j].ToString() == "DrvrName" || dt.Columns[j].ToString() == "VehcName" || dt.Columns[j].ToString() == "Card1" || dt.Columns[j].ToString() == "Card2" || dt.Columns[j].ToString() == "TransNum" || dt.Columns[j].ToString() == "SeqNum" || dt.Columns[j].ToString() == "SiteId" || dt.Columns[j].ToString() == "Pump" || dt.Columns[j].ToString() == "ProdId" || dt.Columns[j].ToString() == "Receipt" || dt.Columns[j].ToString() == "AcctNum" || dt.Columns[j].ToString() == "MiscKB" || dt.Columns[j].ToString() == "ManualEntry" || dt.Columns[j].ToString() == "NetworkTrans")
                    {
                        style = "\\@";
                        tabText.Append("<td style='mso-number-format:" + style + "'>" + dt.Rows[i][j] + "</td>");
                    }
                    else
                    {
                        style = "\\@";
                        tabText.Append("<td style='mso-number-format:" + style + "'>" + dt.Rows[i][j] + "</td>");
                    }

                }
                tabText.Append("</tr>");
            }
            string finalExcelXml = excelXml1.ToString() + tabText.ToString() + endExcelXml;

            return finalExcelXml;
            #endregion
        }
        /// <summary>
        /// Same layout as CustomExcelString for the standard export columns: Quantity and Price get
        /// three decimals, the listed identifiers are text, and other columns use format "0".
        /// </summary>
        public string DataTable2ExcelString(DataTable dt)
        {
            #region Excel String
            StringBuilder excelXml1 = new StringBuilder();
            excelXml1.Append("<html xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:x=\"urn:schemas-microsoft-com:office:excel\" ");
            excelXml1.Append("xmlns=\"http://www.w3.org/TR/REC-html40\"><head><meta http-equiv=Content-Type content=\"text/html; charset=windows-1252\">");
            excelXml1.Append("<meta name=ProgId content=Excel.Sheet><meta name=Generator content=\"Microsoft Excel 9\"><!--[if gte mso 9]>");
            excelXml1.Append("<xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet><x:Name>" + dt.TableName + "</x:Name><x:WorksheetOptions>");
            excelXml1.Append("<x:Selected/><x:ProtectContents>False</x:ProtectContents><x:ProtectObjects>False</x:ProtectObjects>");
            excelXml1.Append("<x:ProtectScenarios>False</x:ProtectScenarios></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets>");
            excelXml1.Append("<x:ProtectStructure>False</x:ProtectStructure><x:ProtectWindows>False</x:ProtectWindows></x:ExcelWorkbook></xml>");
            excelXml1.Append("<![endif]--></head><body><table>");
            string endExcelXml = "</table></body></html>";

            StringBuilder tabText = new StringBuilder();
            tabText.Append("<tr>");
            for (int jCOunt = 0; jCOunt < dt.Columns.Count; jCOunt++)
            {
                tabText.Append("<td>" + dt.Columns[jCOunt].ColumnName + "</td>");
            }

            string style = string.Empty;

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                tabText.Append("<tr>");

                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    //Only the mentioned columns will shown as text in excel sheet.
                    if (dt.Columns[j].ToString() == "Date")
                    {
                        style = "\\@";
                        string key = "sShortDate";
                        string shortDate = ReadKeyValue(key);
                        tabText.Append("<td style='mso-number-format:" + style + "'>" + Convert.ToDateTime(dt.Rows[i][j]).ToString(strDateFormat, CultureInfo.InvariantCulture) + "</td>");
                    }
                    else if (dt.Columns[j].ToString() == "TransTime")
                    {
                        style = "\\@";
                        tabText.Append("<td style='mso-number-format:" + style + "'>" + dt.Rows[i][j] + "</td>");
                    }
                    else if (dt.Columns[j].ToString() == "Quantity" || dt.Columns[j].ToString() == "Price")
                    {
                        style = "0\\.000";
                        tabText.Append("<td style='mso-number-format:" + style + "'>" + dt.Rows[i][j] + "</td>");
                    }
                    else if (dt.Columns[j].ToString() == "AcctName" || dt.Columns[j].ToString() == "DrvrName" || dt.Columns[j].ToString() == "VehcName" || dt.Columns[j].ToString() == "Single/Driver" || dt.Columns[j].ToString() == "Vehicle" || dt.Columns[j].ToString() == "TransNum" || dt.Columns[j].ToString() == "SeqNum" || dt.Columns[j].ToString() == "SiteId" || dt.Columns[j].ToString() == "Pump" || dt.Columns[j].ToString() == "ProdId" || dt.Columns[j].ToString() == "RcptPrn" || dt.Columns[j].ToString() == "Account" || dt.Columns[j].ToString() == "MiscKeyBoard" || dt.Columns[j].ToString() == "Manual")
                    {
                        style = "\\@";
                        tabText.Append("<td style='mso-number-format:" + style + "'>" + dt.Rows[i][j] + "</td>");
                    }
                    else
                    {
                        style = "0";
                        tabText.Append("<td style='mso-number-format:" + style + "'>" + dt.Rows[i][j] + "</td>");
                    }
                }
                tabText.Append("</tr>");
            }
            string finalExcelXml = excelXml1.ToString() + tabText.ToString() + endExcelXml;

            return finalExcelXml;
            #endregion
        }

        /// <summary>
        /// Reads a value from the current user's regional settings key. Returns an empty string
        /// when that key cannot be opened.
        /// </summary>
        public string ReadKeyValue(string sKeyName)
        {
            #region Key Value
            RegistryKey rKey = Registry.CurrentUser;
            RegistryKey rSubKey = rKey;
            RegistryKey rSubKey1 = rSubKey.OpenSubKey(@"Control Panel\International");
            if (rSubKey1 != null)
                return rSubKey1.GetValue(sKeyName).ToString();
            else return string.Empty;
            #endregion
        }

        /// <summary>
        /// Creates sExpFilePath if it does not exist. The sDir argument plays no part.
        /// </summary>
        public void CreateDirectory(string sDir)
        {
            #region Create Directory
            try
            {
                DirectoryInfo sInfo;

                sInfo = new DirectoryInfo(sExpFilePath + "/");
                if (!sInfo.Exists)
                {
                    sInfo.Create();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CreateDirectory(string sDir)", 0);
                throw;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Runs the reports linked to PollID when LinkToAnother is "1", using the FSC or ATG
        /// procedure chosen by the flag. Each linked row overwrites this instance's PollID,
        /// Process, ReportParameters and related properties. With AfterSuccess set, a report runs
        /// only while IsProcessSuccessful is still true, so one failure blocks the later
        /// success-only reports. Every row with parameters is logged, whether it ran or not.
        /// </summary>
        public void PrintScheduleReportsIfLinkedToAnother(bool bFSCorATG)
        {
            #region Print Schedule Report if Linked to Another
            try
            {
                if (LinkToAnother.Equals("1"))
                {
                    DataTable dtLinkedReports = new DataTable();
                    SqlParameter sqlPara = new SqlParameter("@iPollID", Convert.ToInt32(PollID));
                    string procedureName = bFSCorATG ? "stp_GetLinkedReportEvents" : "stp_GetATGLinkedReportEvents";
                    dtLinkedReports = SqlHelper.ExecuteDataset(Connections._ConnString, CommandType.StoredProcedure, procedureName, sqlPara).Tables[0];
                    string sLogOption = bFSCorATG ? "FSC" : "ATG";
                    if (dtLinkedReports.Rows.Count > 0)
                    {
                        dtLinkedReports.Rows.RemoveAt(0);//Remove auto linked PollID

                        foreach (DataRow drScheduler in dtLinkedReports.Rows)
                        {
                            //Do the linked processes.
                            InitializeLinkedPrintReportProperty(drScheduler);
                            if (!ReportParameters.Equals(string.Empty))
                            {
                                try
                                {
                                    if (AfterSuccess && IsProcessSuccessful)
                                    {
                                        PrintScheduleReports();
                                        IsProcessSuccessful = true;
                                    }
                                    else if (!AfterSuccess)
                                    {
                                        PrintScheduleReports();
                                        IsProcessSuccessful = true;
                                    }
                                    UpdateSchedulerPrintReportLog(sLogOption);
                                }
                                catch (Exception)
                                {
                                    // A failed report is recorded and the loop moves on to the
                                    // next linked row.
                                    IsProcessSuccessful = false;
                                    UpdateSchedulerPrintReportLog(sLogOption);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "PrintScheduleReportsIfLinkedToAnother(bool bFSCorATG)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Starts the executable without a window and reads its standard output line by line,
        /// pausing 100 ms after each line. The collected text is not returned.
        /// </summary>
        private static void RunExecutable(string executable, string arguments)
        {
            #region Executable
            ProcessStartInfo procStartInfo = new ProcessStartInfo(executable, arguments);

            procStartInfo.CreateNoWindow = true;
            procStartInfo.RedirectStandardOutput = true;
            procStartInfo.UseShellExecute = false;

            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo = procStartInfo;
            process.Start();
            StringBuilder rString = new StringBuilder();
            using (StreamReader outputReader = process.StandardOutput)
            {
                string line = outputReader.ReadLine();
                while (line != null)
                {
                    rString.Append(line);
                    rString.Append(Environment.NewLine);
                    line = outputReader.ReadLine();
                    Thread.Sleep(100);
                }
            }
            process.Close();
            process.CloseMainWindow();

            #endregion
        }
        /// <summary>
        /// Fills sParm1–sParm9 with the stored-procedure parameter names for the given module.
        /// Parameters a module does not list keep whatever value they held before.
        /// </summary>
        private void AssignProceduresParm(string sModuleName)
        {
            #region Assign Procedure Parameters
            try
            {
                if (sModuleName != null && sModuleName != string.Empty)
                {
                    if (sModuleName == "Sites")
                    {
                        sParm1 = "@startSiteId";
                        sParm2 = "@endSiteId";
                        sParm3 = "@startDate";
                        sParm4 = "@endDate";
                        sParm5 = "@Month";
                        sParm6 = "@Year";
                        sParm9 = "@grossnet";
                    }
                    else if (sModuleName == "Accounts")
                    {
                        sParm1 = "@AcctNum1";
                        sParm2 = "@AcctNum2";
                        sParm3 = "@DateTime1";
                        sParm4 = "@DateTime2";
                        sParm5 = "@Month";
                        sParm6 = "@Year";
                    }
                    else if (sModuleName == "Cards")
                    {
                        sParm1 = "@CardNumber1";
                        sParm2 = "@CardNumber2";
                        sParm3 = "@DateTime1";
                        sParm4 = "@DateTime2";
                        sParm5 = "@Month";
                        sParm6 = "@Year";
                    }
                    else if (sModuleName == "Transactions")
                    {
                        sParm3 = "@DateTime1";
                        sParm4 = "@DateTime2";
                        sParm5 = "@Month";
                        sParm6 = "@Year";
                    }
                    else if (sModuleName == "Support Tables")
                    {
                        sParm1 = "@startSiteId";
                        sParm2 = "@endSiteId";
                        sParm3 = "@startDate";
                        sParm4 = "@endDate";
                    }
                    else if (sModuleName == "Products")
                    {
                        sParm1 = "@startSiteId";
                        sParm2 = "@endSiteId";
                        sParm3 = "@startDate";
                        sParm4 = "@endDate";
                        sParm6 = "@Year";
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "AssignProceduresParm(string sModuleName)", 0);
                throw;
            }
            #endregion
        }
        private int CalculateMPGForNewTransactions()
        {
            #region MPG Calculation for New Transactions
            try
            {
                SqlParameter[] param = new SqlParameter[5];
                param[0] = new SqlParameter("@bCalculateOption", SqlDbType.BigInt);
                param[1] = new SqlParameter("@bAll", SqlDbType.BigInt);
                param[2] = new SqlParameter("@dStartDate", DBNull.Value);
                param[3] = new SqlParameter("@dEndDate", DBNull.Value);
                param[4] = new SqlParameter("@iReturn", SqlDbType.Int);
                param[4].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_MPGCalculation", param);
                return Convert.ToInt16(param[4].Value);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CalculateMPGForNewTransactions()", 0);
                throw;
            }
            #endregion
        }
        /// <summary>
        /// These fields are set when an instance is constructed. The ExportFile, ExportFileType,
        /// ExportFileName and ExportDateFormat app settings must exist, because a missing key makes
        /// the ToString call in its initializer throw.
        /// </summary>
        private Log objLog = new Log();
        string tempTest = string.Empty;

        private string sLastTrans = string.Empty;
        private string sLastTransDate = string.Empty;
        private string sPollID = string.Empty;
        private string sLastTransSequenceNumber = string.Empty;
        private StringBuilder finalMessage = new StringBuilder();
        private string sSiteId = string.Empty;
        private string sParity = string.Empty;
        private string sStopBits = string.Empty;
        private string sPortName = string.Empty;
        private string sPhoneNumber = string.Empty;
        private string sPreDialString = string.Empty;
        private string sPostDialString = string.Empty;
        private string sModemInitString = string.Empty;
        private string sPassword1 = string.Empty;
        private string sPassword2 = string.Empty;
        private string sPassword3 = string.Empty;
        private string sIPAddress = string.Empty;
        private string sIPPortNumber = string.Empty;
        /// <summary>
        /// Starts as "Transactions". Export and CustomExport overwrite it before writing, and
        /// Export clears it afterwards.
        /// </summary>
        private string sExpRptFileName = "Transactions";
        private string sProcess = string.Empty;
        private string sUserName = string.Empty;
        private string sReportParameters = string.Empty;
        private string sLinkNext = string.Empty;
        private string sLinkToAnother = string.Empty;
        private string sConnectionType = string.Empty;
        private string sGaugePassword = string.Empty;
        StringWriter swImportPollData = new StringWriter();
        private DataTable dtATGCommands = new DataTable();
        private DataSet dsExport = new DataSet();
        /// <summary>
        /// Recipient list, with commas turned into semicolons by the Initialize… methods.
        /// </summary>
        public string EmailIds = string.Empty;
        //Export XMl Report 
        private string sExpFilePath = ConfigurationManager.AppSettings["ExportFile"].ToString();
        private string sExportFileType = ConfigurationManager.AppSettings["ExportFileType"].ToString();
        private string sExportFileName = ConfigurationManager.AppSettings["ExportFileName"].ToString();
        private string sFileName = string.Empty;
        private string sRptNo = string.Empty;
        private string sParm1 = string.Empty;
        private string sParm2 = string.Empty;
        private string sParm3 = string.Empty;
        private string sParm4 = string.Empty;
        private string sParm5 = string.Empty;
        private string sParm6 = string.Empty;
        private string sParm7 = string.Empty;
        private string sParm8 = string.Empty;
        private string sParm9 = string.Empty;

        private string sDateTimeFrmt = string.Empty;
        private string strDateFormat = ConfigurationManager.AppSettings["ExportDateFormat"].ToString();

        /// <summary>
        /// Upper-cases the device reply and throws a named error for the first known fault text it
        /// contains, testing no dial tone, no answer, busy, no carrier and "does not exist" in that
        /// order. The WaitFor loops call it after each chunk, so a fault stops the wait at once.
        /// </summary>
        public void ThrowException(string sOutputStringFromFsc)
        {
            #region Throw Exception
            try
            {
                sOutputStringFromFsc = sOutputStringFromFsc.ToUpper();
                if (sOutputStringFromFsc.Contains(sNoDialtone))
                {
                    throw new Exception("No Dialtone");
                }
                if (sOutputStringFromFsc.Contains(sNoAnswer))
                {
                    throw new Exception("No Answer");
                }
                if (sOutputStringFromFsc.Contains(sBusy))
                {
                    throw new Exception("Busy");
                }
                if (sOutputStringFromFsc.Contains(sNoCarrier))
                {
                    throw new Exception("No Carrier");
                }
                if (sOutputStringFromFsc.Contains(sDoesNotExist))
                {
                    throw new Exception("Port does not exist");
                }
                if (sOutputStringFromFsc.Contains(sError) && sOutputStringFromFsc.Length < 10)
                {
                    throw new Exception("Error");
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "ThrowException(string sOutputStringFromFsc)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Builds a string only from "(n)" character codes and drops everything else. For example,
        /// "(13)(10)" becomes CR LF, and "AT(13)" becomes just CR.
        /// </summary>
        public string ParseStr(string sParseString)
        {
            #region Parse String
            int i;
            string sTempString, rString;
            try
            {
                sTempString = string.Empty;

                for (i = 0; i < sParseString.Length; i++)
                {
                    switch (sParseString.Substring(i, 1))
                    {
                        case sOpenParen:
                            // ParseASCII sets i to the closing paren's index, and the loop's i++
                            // then moves just past it.
                            sTempString = sTempString + ParseASCII(sParseString, i, out i);
                            break;
                    }
                }
                rString = sTempString;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "ParseStr(string sParseString)", 0);
                throw;
            }
            return rString;

            #endregion
        }

        /// <summary>
        /// Parses the number between the '(' at iPosition and the next ')' and returns that
        /// character; codes 0–255 are accepted. Out-of-range numbers and non-numeric text end in
        /// the generic "Could not parse pre-dial or post-dial string" exception. A missing ')' ends
        /// there too: IndexOf returns -1 and the Substring call throws.
        /// </summary>
        private string ParseASCII(string sParseString, int iPosition, out int iLastic)
        {
            #region Parse Ascii to string
            int iCloseParen, iCharNumber;
            string rString, sAsciiChar;

            try
            {
                iCloseParen = sParseString.IndexOf(')', iPosition);
                sAsciiChar = string.Empty;
                if (iCloseParen != 0)
                {
                    iCharNumber = Convert.ToInt32(sParseString.Substring(iPosition + 1, iCloseParen - iPosition - 1));
                    iLastic = iCloseParen; //Just past this paren when done
                    if ((iCharNumber >= 0) && (iCharNumber <= 255))
                    {
                        sAsciiChar = (Convert.ToChar(iCharNumber)).ToString();
                    }
                    else
                    {
                        throw new Exception("Number is outside of ASCII range");
                    }
                }
                else
                {
                    throw new Exception("No closing paren");
                }


                rString = sAsciiChar;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "ParseASCII(string sParseString, int l, out int i)", 0); throw new Exception("Could not parse pre-dial or post-dial string");
            }

            return rString;

            #endregion
        }

        /// <summary>
        /// Copies one scheduler DataRow into the properties. Boolean columns must hold "True" or
        /// "False" text, or Convert.ToBoolean throws; numeric columns must parse as numbers. Any
        /// failure is logged and rethrown.
        /// </summary>
        public void InitializeSchedulerConnectionProperty(DataRow drScheduler)
        {
            #region Initialize Scheduler Connection Property
            try
            {
                SupportsReconcilation = Convert.ToBoolean(drScheduler["SupportsRec"].ToString());
                AfterSuccess = Convert.ToBoolean(drScheduler["AfterSuccess"].ToString());
                DisableCardUpdate = Convert.ToBoolean(drScheduler["DisableCardUpdate"].ToString());
                ImportPollData = Convert.ToBoolean(drScheduler["ImportPollData"].ToString());
                LinkNext = drScheduler["LinkNext"].ToString();
                Password1 = drScheduler["LoginName"].ToString();
                Password2 = drScheduler["Password1"].ToString();
                Password3 = drScheduler["Password2"].ToString();
                PollID = drScheduler["PollID"].ToString();
                SiteID = drScheduler["SiteID"].ToString();
                UserName = drScheduler["UserName"].ToString();
                PollTankGauge = Convert.ToBoolean(drScheduler["PollTankGauge"].ToString());
                Process = drScheduler["Process"].ToString();
                ReportParameters = drScheduler["ReportParameters"].ToString();
                Retries = Convert.ToInt16(drScheduler["Retries"].ToString());
                LinkToAnother = drScheduler["LinkToAnother"].ToString();
                UpdateCardAfterPoll = Convert.ToBoolean(drScheduler["UpdateCardAfterPoll"]);
                ClearTransAfterPoll = Convert.ToBoolean(drScheduler["ClearTransAfterPoll"]);
                CalculateMPG = Convert.ToBoolean(drScheduler["CalculateMPG"].ToString());

                BaudRate = Convert.ToInt32(drScheduler["Baud"].ToString());
                Parity = drScheduler["Parity"].ToString();
                StopBits = drScheduler["Stopbits"].ToString();
                DataBits = Convert.ToInt32(drScheduler["Length"].ToString());
                PortName = drScheduler["Port"].ToString();
                PhoneNumber = drScheduler["SitePhone"].ToString();
                PreDialString = drScheduler["PreDialStr"].ToString();
                PostDialString = drScheduler["PostDialStr"].ToString();
                ModemInitString = drScheduler["ModemInitString"].ToString();
                ConnectionType = drScheduler["DefaultConn"].ToString();
                GaugeType = Convert.ToInt16(drScheduler["GaugeType"].ToString());
                GaugePassword = drScheduler["Password"].ToString();
                // A "TCPIP" connection stores IPAddress as "host/port". Splitting on '/' gives the
                // host and the port, and a value without '/' throws IndexOutOfRangeException.
                // Other connection types get a new SerialPort.
                if (ConnectionType.Equals("TCPIP"))
                {
                    IPAddress = drScheduler["IPAddress"].ToString().Split('/')[0];
                    IPPortNumber = drScheduler["IPAddress"].ToString().Split('/')[1];
                }
                else
                {
                    CommPort = new SerialPort();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "InitializeSchedulerConnectionProperty(DataRow drScheduler)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Fills the connection properties from a row for direct connections. IPAddress is split on
        /// '/' regardless of connection type, so the column must contain "host/port".
        /// </summary>
        public void InitializeConnectionProperty(DataRow drConnection)
        {
            #region Initialize Connection Property

            try
            {
                IPAddress = drConnection["IPAddress"].ToString().Split('/')[0];
                IPPortNumber = drConnection["IPAddress"].ToString().Split('/')[1];
                Password1 = drConnection["LoginName"].ToString();
                Password2 = drConnection["Password1"].ToString();
                Password3 = drConnection["Password2"].ToString();
                SiteID = drConnection["SiteID"].ToString();
                UserName = drConnection["UserName"].ToString();
                UpdateCardAfterPoll = Convert.ToBoolean(drConnection["UpdateCardAfterPoll"]);
                ClearTransAfterPoll = Convert.ToBoolean(drConnection["ClearTransAfterPoll"]);
                BaudRate = Convert.ToInt32(drConnection["Baud"].ToString());
                Parity = drConnection["Parity"].ToString();
                StopBits = drConnection["Stopbits"].ToString();
                DataBits = Convert.ToInt32(drConnection["Length"].ToString());
                PortName = drConnection["Port"].ToString();
                PhoneNumber = drConnection["SitePhone"].ToString();
                PreDialString = drConnection["PreDialStr"].ToString();
                PostDialString = drConnection["PostDialStr"].ToString();
                ModemInitString = drConnection["ModemInitString"].ToString();
                ConnectionType = drConnection["DefaultConn"].ToString();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "InitializeConnectionProperty(DataRow drConnection)", 0);
                throw;
            }
            #endregion
        }

        #region ATG
        /// <summary>
        /// The ATG variant uses different column names (PreDialString, PostDialString,
        /// ATGModemInit). The network case is ConnectionType "4" rather than "TCPIP".
        /// </summary>
        public void InitializeATGSchedulerConnectionProperty(DataRow drScheduler)
        {
            #region Initialize ATG Connection Property
            try
            {
                SupportsReconcilation = Convert.ToBoolean(drScheduler["SupportsRec"].ToString());
                LinkNext = drScheduler["LinkNext"].ToString();
                PollID = drScheduler["PollID"].ToString();
                SiteID = drScheduler["SiteID"].ToString();
                UserName = drScheduler["UserName"].ToString();
                Process = drScheduler["Process"].ToString();
                ReportParameters = drScheduler["ReportParameters"].ToString();
                Retries = Convert.ToInt16(drScheduler["Retries"].ToString());
                LinkToAnother = drScheduler["LinkToAnother"].ToString();
                CalculateMPG = Convert.ToBoolean(drScheduler["CalculateMPG"].ToString());

                BaudRate = Convert.ToInt32(drScheduler["Baud"].ToString());
                Parity = drScheduler["Parity"].ToString();
                StopBits = drScheduler["Stopbits"].ToString();
                DataBits = Convert.ToInt32(drScheduler["Length"].ToString());
                PortName = drScheduler["Port"].ToString();
                PhoneNumber = drScheduler["SitePhone"].ToString();
                PreDialString = drScheduler["PreDialString"].ToString();
                PostDialString = drScheduler["PostDialString"].ToString();
                ModemInitString = drScheduler["ATGModemInit"].ToString();
                ConnectionType = drScheduler["DefaultConn"].ToString();
                GaugeType = Convert.ToInt16(drScheduler["GaugeType"].ToString());
                GaugePassword = drScheduler["Password"].ToString();
                if (ConnectionType.Equals("4"))
                {
                    IPAddress = drScheduler["IPAddress"].ToString().Split('/')[0];
                    IPPortNumber = drScheduler["IPAddress"].ToString().Split('/')[1];
                }
                else
                {
                    CommPort = new SerialPort();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "InitializeATGSchedulerConnectionProperty(DataRow drScheduler)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Fills only the connection settings from an ATG row. The network case is "4", as in the
        /// scheduler variant.
        /// </summary>
        public void InitializeATGConnectionProperty(DataRow drScheduler)
        {
            #region Initialize ATG Connection Property
            try
            {
                SiteID = drScheduler["SiteID"].ToString();
                BaudRate = Convert.ToInt32(drScheduler["Baud"].ToString());
                Parity = drScheduler["Parity"].ToString();
                StopBits = drScheduler["Stopbits"].ToString();
                DataBits = Convert.ToInt32(drScheduler["Length"].ToString());
                PortName = drScheduler["Port"].ToString();
                PhoneNumber = drScheduler["SitePhone"].ToString();
                PreDialString = drScheduler["PreDialString"].ToString();
                PostDialString = drScheduler["PostDialString"].ToString();
                ModemInitString = drScheduler["ATGModemInit"].ToString();
                ConnectionType = drScheduler["DefaultConn"].ToString();
                GaugeType = Convert.ToInt16(drScheduler["GaugeType"].ToString());
                GaugePassword = drScheduler["Password"].ToString();
                if (ConnectionType.Equals("4"))
                {
                    IPAddress = drScheduler["IPAddress"].ToString().Split('/')[0];
                    IPPortNumber = drScheduler["IPAddress"].ToString().Split('/')[1];
                }
                else
                {
                    CommPort = new SerialPort();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "InitializeATGConnectionProperty(DataRow drScheduler)", 0);
                throw;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Fills the report properties from a scheduler row. Commas in EmailIds become semicolons,
        /// which is the separator used in the mail option string.
        /// </summary>
        public void InitializePrintReportProperty(DataRow drScheduler)
        {
            #region Initialize Print Report Propery
            try
            {

                LinkNext = drScheduler["LinkNext"].ToString();
                PollID = drScheduler["PollID"].ToString();
                SiteID = drScheduler["SiteID"].ToString();
                UserName = drScheduler["UserName"].ToString();
                Process = drScheduler["Process"].ToString();
                ReportParameters = drScheduler["ReportParameters"].ToString();
                Retries = Convert.ToInt16(drScheduler["Retries"].ToString());
                CalculateMPG = Convert.ToBoolean(drScheduler["CalculateMPG"].ToString());
                LinkToAnother = drScheduler["LinkToAnother"].ToString();
                EmailIds = drScheduler["EmailIds"].ToString().Replace(",", ";");
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "InitializePrintReportProperty(DataRow drScheduler)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Linked rows read their e-mail list from the "Emailid" column, and Process is fixed to
        /// PrintReports.
        /// </summary>
        private void InitializeLinkedPrintReportProperty(DataRow drScheduler)
        {
            #region Initialize Linked Print Report Property

            try
            {
                PollID = drScheduler["PollID"].ToString();
                Process = PrintReports;
                ReportParameters = drScheduler["ReportParameters"].ToString();
                LinkNext = drScheduler["LinkNext"].ToString();
                AfterSuccess = Convert.ToBoolean(drScheduler["AfterSuccess"].ToString());
                CalculateMPG = Convert.ToBoolean(drScheduler["CalculateMPG"].ToString());
                EmailIds = drScheduler["Emailid"].ToString().Replace(",", ";");
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "InitializeLinkedPrintReportProperty(DataRow drScheduler)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Replaces the poll XML buffer with an empty writer so the next DoTransactions starts a
        /// fresh document.
        /// </summary>
        public void FlushPropertyValues()
        {
            #region Flush Property values
            try
            {
                ImportPollDataOnFailed = new StringWriter();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "FlushPropertyValues()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Drops unread input and unsent output on CommPort. SetPrompt calls it before each reply
        /// so stale bytes are not read as the next prompt.
        /// </summary>
        private void Flush()
        {
            #region Flush
            try
            {
                CommPort.DiscardInBuffer();
                CommPort.DiscardOutBuffer();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "Flush()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Drives the login by reading the current prompt and answering it until a logged-in prompt
        /// ("P&gt;", "R&gt;" or "L&gt;") appears. The first "r&gt;" gets Password1 and later ones
        /// get "HELLO". "$" gets Password2, and a second "$" fails. " PASSWORD:" gets Password3,
        /// and menu prompts get CRLF. Bad-password, disconnect and bell replies throw.
        /// </summary>
        public void SetPrompt()
        {
            #region Set Prompt

            try
            {
                string tempstring = string.Empty;
                bool sModemPass = false;
                bool sRemotePass = false;

                int promptLoop = 0;
                bool bOperate = false;

                long prevByteToRead = 0;
                // The serial byte count is remembered so the default case can tell whether more
                // data has arrived since the last check.
                prevByteToRead = CommPort.BytesToRead;
                do
                {

                    tempstring = GetResponseNoSend();
                    if (promptLoop > iSetPromptRetries)
                    {
                        throw new Exception("Retires exceeded to set the prompt");
                    }
                    switch (tempstring)
                    {
                        case srPrompt://"r>":
                            {
                                Flush();
                                if (sModemPass)
                                {
                                    SendCommand("HELLO\r\n");
                                }
                                else
                                {
                                    SendCommandForPassword(Password1 + sCrLf);
                                    sModemPass = true;
                                }
                                break;
                            }
                        case PROMPT_RESTRICT://"$":
                            {
                                if (sRemotePass)
                                {
                                    throw new Exception("Log on failed on show password");
                                }
                                Flush();
                                SendCommandForPassword(Password2 + sCrLf);
                                sRemotePass = true;
                                break;
                            }
                        case sPrompt://">":
                        case PROMPT_LANPORT://"l>":
                            {
                                Flush();
                                SendCommand("HELLO\r\n");
                                break;
                            }
                        case PROMPT_PASSWORD:
                            {
                                Flush();
                                SendCommandForPassword(Password3 + sCrLf);
                                break;
                            }
                        case PROMPT_BAD_PASSWORD_DISCONNECT://"DISCONNECT":
                        case PROMPT_BAD_PASSWORD://"BAD PASSWORD":
                            {
                                sModemPass = true;
                                throw new Exception("Log on failed on modem password");
                            }
                        case PROMPT_BEL:
                            throw new Exception("Log on failed on main password");
                        case PROMPT_PRIV_LOGGEDIN://"P>":
                        case PROMPT_REMOTE_LOGGEDIN:
                        case PROMPT_LANPORT_PRIV_LOGGEDIN:
                            {
                                bOperate = true;

                                break;
                            }
                        case PROMPT_MENU_RETURNKEY:
                            {
                                Flush();
                                SendCommand(sCrLf);
                                break;
                            }
                        case PROMPT_MENU_CATAGORY:
                            {
                                Flush();
                                SendCommand(sCrLf);
                                break;
                            }
                        default:
                            {
                                // For an unrecognised reply, the method waits T1000 ms. If more
                                // bytes are waiting, it only updates the count and reads again;
                                // otherwise it sends CRLF to make the device show its prompt
                                // again.
                                Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T1000"].ToString()));
                                if (CommPort.BytesToRead > prevByteToRead)
                                {
                                    prevByteToRead = CommPort.BytesToRead;
                                    break;
                                }
                                else
                                {
                                    SendCommand(sCrLf);
                                }

                                break;
                            }
                        // The memory-error question gets no answer, so the loop just reads again.
                        case PROMPT_MEMORY_ERROR:
                            {
                                break;
                            }

                    }
                    promptLoop++;

                } while ((!bOperate));
            }

            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SetPrompt()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Waits for any login-stage marker and reduces the reply to a short key for SetPrompt: the
        /// last non-empty line, trimmed, at most its last 10 characters, upper-cased unless it is
        /// exactly "r&gt;" or "l&gt;". A reply containing character 7 becomes "(7)". The database
        /// is asked for the connection type on each call.
        /// </summary>
        private string GetResponseNoSend()
        {
            #region Get Response
            string dataReceived = string.Empty;
            string lastinputline = string.Empty;
            string sFscType = GetFscType(SiteID);
            try
            {
                dataReceived = WaitForConnection(">", "$", sReturnKeyPrompt, "ENTER MAIN PASSWORD: ", sCategoryPrompt, PROMPT_BAD_PASSWORD_DISCONNECT, sNumber7, sFscType).ToString();
                if (dataReceived.Contains(Convert.ToChar(7).ToString()))
                {
                    dataReceived = PROMPT_BEL;
                }
                else
                {
                    dataReceived = TrimNonPrintable(dataReceived);
                }

                lastinputline = LastLine(dataReceived);

                lastinputline = lastinputline.Trim();

                if (lastinputline.Length > 10)
                {
                    lastinputline = lastinputline.Substring(lastinputline.Length - 10, 10);
                }
                if (lastinputline != srPrompt && lastinputline != slPrompt)
                {
                    lastinputline = lastinputline.ToUpper();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "GetResponseNoSend()", 0);
                throw ex;
            }
            return lastinputline;
            #endregion
        }

        /// <summary>
        /// Returns the text from the first to the last printable character (codes 32–126). For
        /// example, "\r\nP&gt;\r\n" gives "P&gt;". Empty text, or text with no printable character,
        /// gives "".
        /// </summary>
        public string TrimNonPrintable(string sText)
        {
            #region Trim Non Printable
            string retStr = string.Empty;
            try
            {
                int iStart;
                int iEnd;
                int i;
                if (sText != string.Empty)
                {
                    iStart = -1;
                    i = 0;
                    foreach (char currentChar in sText.ToCharArray())
                    {
                        if (IsPrintable(currentChar))
                        {
                            iStart = i;
                            break;

                        }
                        i++;
                    }
                    if (iStart != -1)
                    {
                        // i starts at the length and drops by one for each trailing non-printable
                        // character, so it ends one past the last printable character, which is
                        // the exclusive end for Substring.
                        i = sText.Length;
                        iEnd = i;
                        char[] arrayText = sText.ToCharArray();
                        Array.Reverse(arrayText);
                        foreach (char currentChar in arrayText)
                        {
                            if (IsPrintable(currentChar))
                            {
                                iEnd = i;
                                break;
                            }
                            i--;
                        }
                        retStr = sText.Substring(iStart, iEnd - iStart);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "TrimNonPrintable(string sText)", 0);
                throw ex;
            }
            return retStr;

            #endregion
        }

        private bool IsPrintable(char sChar)
        {
            #region Is Printable
            bool rString = false;
            try
            {
                if ((Convert.ToInt32(sChar) >= 32) && (Convert.ToInt32(sChar) < 127))
                {
                    rString = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "IsPrintable(char sChar)", 0);
                throw ex;
            }
            return rString;
            #endregion

        }

        /// <summary>
        /// Splits on CR and LF, drops empty pieces and returns the last one. Text made only of line
        /// breaks leaves no pieces; the indexing then fails, the error is logged, and the method
        /// returns "".
        /// </summary>
        public string LastLine(string sChars)
        {
            #region Last Line 3rd
            string retStr = string.Empty;
            try
            {
                if (sChars != string.Empty)
                {
                    char[] splitcr = { sCr[0], sLf[0] };
                    string[] arrayString = sChars.Split(splitcr, StringSplitOptions.RemoveEmptyEntries);
                    retStr = arrayString[arrayString.Length - 1];
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "LastLine(string sChars)", 0);
            }
            return retStr;
            #endregion
        }

        /// <summary>
        /// Writes the error to the site's comm log and then records the job result through
        /// UpdateSchedulerPollLog.
        /// </summary>
        public void HandleScheduleException(string sException)
        {
            #region 4th Handling Schedule Exception
            try
            {
                FormatErrrMessage(sException);
                UpdateSchedulerPollLog();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "HandleScheduleException(string sException)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Acts only when the process failed. It reads the e-mail addresses stored for the poll,
        /// from TGEvent_Master for Inventory and Delivery and from Event_master otherwise, and
        /// mails a short failure notice. Errors are written to the logs and not rethrown, so a mail
        /// problem never fails the caller.
        /// </summary>
        public void UpdateFailedSchedulerToEventLog(string sSiteId, string sProcess, string sPollID, bool sIsProcessSuccessful)
        {
            #region Update Failed Scheduler To Event Log
            try
            {
                if (!sIsProcessSuccessful)
                {
                    string sFailedEvents = "SiteId=" + sSiteId + "\nProcess=" + sProcess + "\nPollID=" + sPollID + "\nStatus=" + "Fail" + "\n";
                    string fscQuery = string.Empty;
                    if (sProcess == "Inventory" || sProcess == "Delivery")
                    { fscQuery = "select EmailId from  TGEvent_Master Where Poll_Id=@PollId"; }
                    else
                    { fscQuery = "select EmailId from  Event_master Where Poll_Id=@PollId"; }

                    using (SqlConnection sqlSchedConn = new SqlConnection(Connections._ConnString))
                    {

                        sqlSchedConn.Open();
                        SqlCommand fscCommand = new SqlCommand(fscQuery, sqlSchedConn);
                        fscCommand.Parameters.AddWithValue("@PollId", sPollID);
                        SqlDataReader fscReader = fscCommand.ExecuteReader();
                        Thread.Sleep(300);
                        string sMails = string.Empty;
                        while (fscReader.Read())
                        {

                            // Each row's EmailId value is appended as it is, with nothing added
                            // between rows.
                            sMails = sMails + fscReader[0].ToString();
                            Thread.Sleep(200);
                        }

                        Log sObjLog = new Log();
                        if (sMails != null && sMails != string.Empty && sFailedEvents != null && sFailedEvents != string.Empty)
                        {
                            SendMail(sMails, sFailedEvents, string.Empty, sSiteId);
                            sObjLog.WriteLog(sSiteId, "Mail Process Completed");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "UpdateFailedSchedulerToEventLog(string sSiteId, string sProcess, string sPollID, bool sIsProcessSuccessful)", 0);
                Log sObjLog = new Log();
                if (ex.Message != null && ex.Message.ToString() != string.Empty)
                {
                    sObjLog.WriteLog(sSiteId, "Mail Process Fails Level 1 : " + ex.Message);
                }
                if (ex.InnerException != null && ex.InnerException.ToString() != string.Empty)
                {
                    sObjLog.WriteLog(sSiteId, "Mail Process Fails Level 2 : " + ex.InnerException.ToString());
                }
            }
            #endregion
        }
        /// <summary>
        /// Sends a high-priority notice through System.Web.Mail using the FROM and HOST app
        /// settings, with commas in the address list turned into semicolons. Failures are logged,
        /// not rethrown.
        /// </summary>
        private void SendMail(string sToMailAddress, string sFailedEvent, string sAttachmentName, string sSiteId)
        {
            #region Send Mail
            try
            {
                MailMessage objMessage = new MailMessage();
                objMessage.From = ConfigurationManager.AppSettings["FROM"].ToString();
                objMessage.To = sToMailAddress.Replace(",", ";");
                objMessage.Subject = "PSQL - Scheduler Fails";
                objMessage.Body = sFailedEvent;
                objMessage.Priority = MailPriority.High;
                SmtpMail.SmtpServer = ConfigurationManager.AppSettings["HOST"].ToString();
                SmtpMail.Send(objMessage);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SendMail(string sToMailAddress, string sFailedEvent, string sAttachmentName, string sSiteId)", 0);
                Log sObjLog = new Log();
                if (ex.Message != null && ex.Message.ToString() != string.Empty)
                {
                    sObjLog.WriteLog(sSiteId, ex.Message);
                }
                if (ex.InnerException != null && ex.InnerException.ToString() != string.Empty)
                {
                    sObjLog.WriteLog(sSiteId, ex.InnerException.ToString());
                }
            }
            #endregion
        }

        /// <summary>
        /// Writes this job's result through stp_UpdateSchedulerPollLog, then handles the Reprice
        /// case, then sends the failure mail when IsProcessSuccessful is false. The Connections
        /// static flags fill the card-update and gauge parameters.
        /// </summary>
        public void UpdateSchedulerLog()
        {
            #region Update Scheduler Log
            try
            {
                if (Process == "Export Data")
                {
                    Process = PrintReports;
                }

                SqlParameter[] param = new SqlParameter[6];
                param[0] = new SqlParameter("@vSiteId", SiteID);
                param[1] = new SqlParameter("@bIsSuccess", IsProcessSuccessful);
                param[2] = new SqlParameter("@vProcess", Process);
                param[3] = new SqlParameter("@vPollId", PollID);
                param[4] = new SqlParameter("@bIsPollCardUpdate", Connections.sIsPollCardUpdate);
                param[5] = new SqlParameter("@bIsPollGauge", Connections.sIsPollGauge);

                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateSchedulerPollLog", param);
                // Pauses one second after the log write before the price-zone work starts.
                Thread.Sleep(1000);

                #region Reprice
                if (Process == Reprice)
                {
                    string sOptions = string.Empty;
                    string sName = string.Empty;
                    string sNZoneID = string.Empty;
                    string sssites = string.Empty;
                    using (SqlConnection sqlSchedConn = new SqlConnection(Connections._ConnString))
                    {
                        SqlCommand sqlCmdQuery = new SqlCommand("select Options from Event_Master WHERE Poll_Id=@PollId", sqlSchedConn);
                        sqlCmdQuery.Parameters.AddWithValue("@PollId", PollID);

                        sqlSchedConn.Open();

                        SqlDataReader sqlReader = sqlCmdQuery.ExecuteReader();
                        while (sqlReader.Read())
                        {
                            sOptions = sqlReader["Options"].ToString();
                        }
                        sqlReader.Close();
                    }
                    // Options has the form "...;zone,zone,". For example, "SendPrices;3,5," trims
                    // to "SendPrices;3,5", and the part after ';' yields zones 3 and 5. The option
                    // needs a ';', or OptionArray[1] throws.
                    string sOptions1 = sOptions.TrimEnd(',');
                    string[] OptionArray = sOptions1.Split(';');
                    string Zones = OptionArray[1].ToString().TrimEnd(',');
                    string[] ZonesArray = Zones.Split(',');

                    if (sOptions.Contains("SendPrices"))
                    {
                        foreach (string sNID in ZonesArray)
                        {
                            using (SqlConnection sqlSchedConn = new SqlConnection(Connections._ConnString))
                            {
                                SqlCommand sqlCmdQuery = new SqlCommand("select * from PriceZones WHERE ID IN(@ZoneId)", sqlSchedConn);
                                sqlCmdQuery.Parameters.AddWithValue("@ZoneId", sNID);

                                sqlSchedConn.Open();

                                SqlDataReader drIndex = sqlCmdQuery.ExecuteReader();
                                while (drIndex.Read())
                                {
                                    sName = drIndex["ZoneName"].ToString();
                                    sNZoneID = drIndex["ID"].ToString();
                                    sssites = drIndex["Sites"].ToString();
                                    string[] sites = sssites.Split(',');
                                    // A zone is updated only when this job's SiteID appears in its
                                    // comma-separated Sites list. Its status is then written as
                                    // "Pass" or "Fail" through SP_UPDATEPRICESTATUS.
                                    foreach (string sID in sites)
                                    {
                                        if (SiteID == sID)
                                        {
                                            DatabaseMessage objDbConn = new DatabaseMessage();
                                            objDbConn.UpdatePollLogStatus(SiteID, IsProcessSuccessful, Process);
                                            string sFinalStatus;
                                            if (IsProcessSuccessful.Equals(true))
                                            {
                                                sFinalStatus = "Pass";
                                            }
                                            else
                                            {
                                                sFinalStatus = "Fail";
                                            }
                                            SqlParameter[] sParam = new SqlParameter[4];

                                            sParam[0] = new SqlParameter("@ZONENAME", sName);
                                            sParam[1] = new SqlParameter("@SITEID", SiteID);
                                            sParam[2] = new SqlParameter("@STATUS", sFinalStatus);
                                            sParam[3] = new SqlParameter("@ZONEID", sNID);
                                            SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "SP_UPDATEPRICESTATUS", sParam);
                                        }
                                    }
                                }
                                drIndex.Close();
                            }
                        }
                    }
                }
                #endregion
                UpdateFailedSchedulerToEventLog(SiteID, Process, PollID, IsProcessSuccessful);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "UpdateSchedulerLog()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Reads until the trimmed reply ends with sResult, checking for fault texts after each
        /// chunk, then logs the whole reply. The loop has no timer of its own; it ends through the
        /// marker or an exception from ReadExisting or ThrowException.
        /// </summary>
        public StringBuilder WaitForReprice(string sResult)
        {
            #region Waits For Repricing
            StringBuilder receivedData = new StringBuilder();

            try
            {
                do
                {
                    receivedData.Append(ReadExisting());
                    ThrowException(receivedData.ToString());
                }
                while (!receivedData.ToString().Trim().EndsWith(sResult));
                FormatRecvMessage(SiteID, receivedData.ToString());

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitForReprice(string sResult)", 0);
                throw;
            }
            return receivedData;
            #endregion
        }

        /// <summary>
        /// Writes one result row through stp_UpdateSchedulerPollLog, without the Reprice handling,
        /// pause or mail that UpdateSchedulerLog adds.
        /// </summary>
        public void UpdateSchedulerLogOfMultiRequest(string SiteID, bool IsProcessSuccessful, string Process, string PollID, string sIsPollCardUpdate, string sIsPollGauge)
        {
            #region Update Scheduler for Multireqest
            try
            {
                SqlParameter[] param = new SqlParameter[6];
                param[0] = new SqlParameter("@vSiteId", SiteID);
                param[1] = new SqlParameter("@bIsSuccess", IsProcessSuccessful);
                param[2] = new SqlParameter("@vProcess", Process);
                param[3] = new SqlParameter("@vPollId", PollID);
                param[4] = new SqlParameter("@bIsPollCardUpdate", Connections.sIsPollCardUpdate);
                param[5] = new SqlParameter("@bIsPollGauge", Connections.sIsPollGauge);

                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateSchedulerPollLog", param);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "UpdateSchedulerLogOfMultiRequest(string SiteID, bool IsProcessSuccessful, string Process, string PollID, string sIsPollCardUpdate, string sIsPollGauge)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Records a report result with the "FSC" or "ATG" type through
        /// stp_UpdateSchedulerLastResult, then mails a notice if it failed.
        /// </summary>
        private void UpdateSchedulerPrintReportLog(string sType)
        {
            #region Update Scheduler Print Report
            try
            {
                SqlParameter[] param = new SqlParameter[5];
                param[0] = new SqlParameter("@vSiteId", SiteID);
                param[1] = new SqlParameter("@bIsSuccess", IsProcessSuccessful);
                param[2] = new SqlParameter("@vProcess", Process);
                param[3] = new SqlParameter("@vPollId", PollID);
                param[4] = new SqlParameter("@vType", sType);

                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateSchedulerLastResult", param);
                UpdateFailedSchedulerToEventLog(SiteID, Process, PollID, IsProcessSuccessful);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "UpdateSchedulerPrintReportLog(string sType)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Logs this job, then marks this site's row in the shared ATG table. The poll's overall
        /// result is written only when every site row for PollID has a non-null Status, and it is
        /// false if any of them is "False". For example, with three sites, nothing is written until
        /// the third reports. The poll's rows are then removed.
        /// </summary>
        public void UpdateATGSchedulerPollLog()
        {
            #region ATG Scheduler Poll Log
            try
            {
                UpdateSchedulerLog();
                bool bResult = true;
                bool Status = true;
                DataRow[] drSelectResult = dtATGSchedulerPollLastResult.Select("PollID=" + PollID + " And SiteID='" + SiteID + "'");

                if (drSelectResult.Length > 0)
                {
                    drSelectResult[0]["Status"] = IsProcessSuccessful;
                }
                // The second Select collects every site row for the poll so all of them can be
                // checked and later removed.
                drSelectResult = dtATGSchedulerPollLastResult.Select("PollID=" + PollID);
                foreach (DataRow dr in drSelectResult)
                {
                    if (dr["Status"] != System.DBNull.Value)
                    {
                        if (dr["Status"].ToString() == bool.FalseString)
                        {
                            Status = false;
                        }
                    }
                    else
                    {
                        bResult = false;
                    }
                }
                if (bResult)
                {
                    SqlParameter[] param = new SqlParameter[5];
                    param[0] = new SqlParameter("@vSiteId", SiteID);
                    param[1] = new SqlParameter("@bIsSuccess", Status);
                    param[2] = new SqlParameter("@vProcess", Process);
                    param[3] = new SqlParameter("@vPollId", PollID);
                    param[4] = new SqlParameter("@vType", "ATG");
                    if (drSelectResult.Length > 0)
                    {
                        SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateSchedulerLastResult", param);
                    }

                    foreach (DataRow dr in drSelectResult)
                    {
                        dtATGSchedulerPollLastResult.Rows.Remove(dr);
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "UpdateATGSchedulerPollLog()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Same aggregation as UpdateATGSchedulerPollLog, for a result passed in as text ("True" or
        /// "False"), without the per-job log call.
        /// </summary>
        public void UpdateLastResultATGSchedulerPollLog(string SiteID, string PollID, string Process, string IsProcessSuccessful)
        {
            #region Update Last Result ATG
            try
            {
                bool bResult = true;
                bool Status = true;
                DataRow[] drSelectResult = dtATGSchedulerPollLastResult.Select("PollID=" + PollID + " And SiteID='" + SiteID + "'");

                if (drSelectResult.Length > 0)
                {
                    drSelectResult[0]["Status"] = IsProcessSuccessful;
                }
                drSelectResult = dtATGSchedulerPollLastResult.Select("PollID=" + PollID);
                foreach (DataRow dr in drSelectResult)
                {
                    if (dr["Status"] != System.DBNull.Value)
                    {
                        if (dr["Status"].ToString() == bool.FalseString)
                        {
                            Status = false;
                        }
                    }
                    else
                    {
                        bResult = false;
                    }
                }
                if (bResult)
                {
                    SqlParameter[] param = new SqlParameter[5];
                    param[0] = new SqlParameter("@vSiteId", SiteID);
                    param[1] = new SqlParameter("@bIsSuccess", Status);
                    param[2] = new SqlParameter("@vProcess", Process);
                    param[3] = new SqlParameter("@vPollId", PollID);
                    param[4] = new SqlParameter("@vType", "ATG");

                    SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateSchedulerLastResult", param);
                    foreach (DataRow dr in drSelectResult)
                    {
                        dtATGSchedulerPollLastResult.Rows.Remove(dr);
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "UpdateLastResultATGSchedulerPollLog(string SiteID, string PollID, string Process, string IsProcessSuccessful)", 0);
                throw;
            }
            #endregion

        }

        /// <summary>
        /// Same per-poll aggregation on the FSC table, under a Monitor lock on that table. The
        /// outcome is forced to false when Connections.isGaugeSucessAfterFSC reads "False;&lt;this
        /// PollID&gt;". Once every site has reported, it writes one "FSC" result, clears the poll's
        /// multi-request entries and removes its rows.
        /// </summary>
        public void UpdateSchedulerPollLog()
        {
            #region Update Scheduler Poll Log
            // Every scheduled job thread reads and changes the shared table.
            Monitor.Enter(dtSchedulerPollLastResult);
            try
            {
                // On an unnamed thread the row is found by the SiteID property. A named thread
                // carries its site id before the first '~', so a thread named "12~Polling" uses
                // site "12".
                if (Thread.CurrentThread.Name == null)
                {
                    UpdateSchedulerLog();
                    bool bResult = true;
                    bool Status = true;
                    DataRow[] drSelectResult = dtSchedulerPollLastResult.Select("PollID=" + PollID + " And SiteID='" + SiteID + "'");

                    if (drSelectResult.Length > 0)
                    {
                        drSelectResult[0]["Status"] = IsProcessSuccessful;
                    }
                    drSelectResult = dtSchedulerPollLastResult.Select("PollID=" + PollID);
                    foreach (DataRow dr in drSelectResult)
                    {
                        if (dr["Status"] != System.DBNull.Value)
                        {
                            if (dr["Status"].ToString() == bool.FalseString)
                            {
                                Status = false;
                            }
                        }
                        else
                        {
                            bResult = false;
                        }
                    }
                    // Polling and card-update jobs run the deadlock card-update procedure for the
                    // site, whether or not the poll is complete.
                    if (Process == Polling || Process == UpdateCard)
                    {
                        DeadLockUpdateAll(SiteID);
                    }
                    if (bResult)
                    {
                        // A print-report job reports its own success rather than the combined site
                        // status.
                        if (Process == PrintReports)
                        {
                            Status = IsProcessSuccessful;
                        }
                        if (Connections.isGaugeSucessAfterFSC != string.Empty && Connections.isGaugeSucessAfterFSC!=null)
                        {
                            string[] sSiteGauge;
                            sSiteGauge = Connections.isGaugeSucessAfterFSC.Split(';');                       
                            if (sSiteGauge[0] == "False" && PollID== sSiteGauge[1])
                            {
                                Status = false;
                            }
                        }
                        SqlParameter[] param = new SqlParameter[5];
                        param[0] = new SqlParameter("@vSiteId", SiteID);
                        param[1] = new SqlParameter("@bIsSuccess", Status);
                        param[2] = new SqlParameter("@vProcess", Process);
                        param[3] = new SqlParameter("@vPollId", PollID);
                        param[4] = new SqlParameter("@vType", "FSC");
                        SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateSchedulerLastResult", param);
                        Connections.isGaugeSucessAfterFSC = string.Empty;
                        Connections.ObjlstScheMultiReq.RemoveAll(x => x.Poll == PollID);
                        DataRow[] results = dtSchedulerPollLastResult.Select("PollID=" + PollID + " And SiteID='" + SiteID + "'");
                        foreach (DataRow dr in drSelectResult)
                        {
                            dtSchedulerPollLastResult.Rows.Remove(dr);
                        }
                    }
                }
                else
                {
                    UpdateSchedulerLog();
                    string sThreadValue = Thread.CurrentThread.Name.ToString();
                    int iTildaPosition = sThreadValue.IndexOf('~');
                    string sSiteID = sThreadValue.Substring(0, iTildaPosition);
                    bool bResult = true;
                    bool Status = true;
                    DataRow[] drSelectResult = dtSchedulerPollLastResult.Select("PollID=" + PollID + " And SiteID='" + sSiteID + "'");

                    if (drSelectResult.Length > 0)
                    {
                        drSelectResult[0]["Status"] = IsProcessSuccessful;
                    }
                    drSelectResult = dtSchedulerPollLastResult.Select("PollID=" + PollID);
                    foreach (DataRow dr in drSelectResult)
                    {
                        if (dr["Status"] != System.DBNull.Value && dr["Status"] != (object)string.Empty && dr["Status"] != (object)"")
                        {
                            if (dr["Status"].ToString() == bool.FalseString)
                            {
                                Status = false;
                            }
                        }
                        else
                        {
                            bResult = false;
                        }
                    }
                    if (Process == Polling || Process == UpdateCard)
                    {
                        DeadLockUpdateAll(SiteID);
                    }
                    if (bResult)
                    {                        
                        if (Process == PrintReports)
                        {
                            Status = IsProcessSuccessful;
                        }
                        if (Connections.isGaugeSucessAfterFSC != string.Empty && Connections.isGaugeSucessAfterFSC!=null)
                        {
                            string[] sSiteGauge;
                            sSiteGauge = Connections.isGaugeSucessAfterFSC.Split(';');                       
                            if (sSiteGauge[0] == "False" && PollID== sSiteGauge[1])
                            {
                                Status = false;
                            }
                        }
                        SqlParameter[] param = new SqlParameter[5];
                        param[0] = new SqlParameter("@vSiteId", SiteID);
                        param[1] = new SqlParameter("@bIsSuccess", Status);
                        param[2] = new SqlParameter("@vProcess", Process);
                        param[3] = new SqlParameter("@vPollId", PollID);
                        param[4] = new SqlParameter("@vType", "FSC");
                        SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateSchedulerLastResult", param);
                        Connections.ObjlstScheMultiReq.RemoveAll(x => x.Poll == PollID);
                        DataRow[] results = dtSchedulerPollLastResult.Select("PollID=" + PollID + " And SiteID='" + SiteID + "'");
                        foreach (DataRow dr in drSelectResult)
                        {
                            dtSchedulerPollLastResult.Rows.Remove(dr);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "UpdateSchedulerPollLog", 0);
                throw;
            }
            finally
            {
                Monitor.Exit(dtSchedulerPollLastResult);
            }
            #endregion
        }

        /// <summary>
        /// Same aggregation and lock as UpdateSchedulerPollLog for a result passed in as arguments,
        /// without the per-job log call or the print-report rule.
        /// </summary>
        public void UpdateFSCSchedulerPollLog(string SiteID, string PollID, string Process, string IsProcessSuccessful)
        {
            #region Update FSC Scheduler Poll Log
            Monitor.Enter(dtSchedulerPollLastResult);
            try
            {
                bool bResult = true;
                bool Status = true;
                DataRow[] drSelectResult = dtSchedulerPollLastResult.Select("PollID=" + PollID + " And SiteID='" + SiteID + "'");

                if (drSelectResult.Length > 0)
                {
                    drSelectResult[0]["Status"] = IsProcessSuccessful;
                }
                drSelectResult = dtSchedulerPollLastResult.Select("PollID=" + PollID);
                foreach (DataRow dr in drSelectResult)
                {
                    if (dr["Status"] != System.DBNull.Value)
                    {
                        if (dr["Status"].ToString() == bool.FalseString)
                        {
                            Status = false;
                        }
                    }
                    else
                    {
                        bResult = false;
                    }
                }
                if (Process == Polling || Process == UpdateCard)
                {
                    DeadLockUpdateAll(SiteID);
                }
                if (bResult)
                {
                    if (Connections.isGaugeSucessAfterFSC != string.Empty && Connections.isGaugeSucessAfterFSC!=null)
                    {
                        string[] sSiteGauge;
                        sSiteGauge = Connections.isGaugeSucessAfterFSC.Split(';');
                        if (sSiteGauge[0] == "False" && PollID== sSiteGauge[1])
                        {
                            Status = false;
                        }
                    }
                    
                    SqlParameter[] param = new SqlParameter[5];
                    param[0] = new SqlParameter("@vSiteId", SiteID);
                    param[1] = new SqlParameter("@bIsSuccess", Status);
                    param[2] = new SqlParameter("@vProcess", Process);
                    param[3] = new SqlParameter("@vPollId", PollID);
                    param[4] = new SqlParameter("@vType", "FSC");
                    SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateSchedulerLastResult", param);
                    Connections.isGaugeSucessAfterFSC = string.Empty;
                    Connections.ObjlstScheMultiReq.RemoveAll(x => x.Poll == PollID);
                    DataRow[] results = dtSchedulerPollLastResult.Select("PollID=" + PollID + " And SiteID='" + SiteID + "'");
                    foreach (DataRow dr in drSelectResult)
                    {
                        dtSchedulerPollLastResult.Rows.Remove(dr);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "UpdateFSCSchedulerPollLog(string SiteID, string PollID, string Process, string IsProcessSuccessful)", 0);
                throw;
            }
            finally
            {
                Monitor.Exit(dtSchedulerPollLastResult);
            }
            #endregion

        }

        /// <summary>
        /// Runs Sp_DeadlockCardUpdate for one site under a static lock, so these calls run one at a
        /// time across instances. Errors are only logged, and an empty or null SiteID does nothing.
        /// </summary>
        public void DeadLockUpdateAll(string SiteID)
        {
            #region Dead lock Update All
            if (SiteID != null && SiteID != "")
            {
                Monitor.Enter(lockerDeadLockUpdate);
                SqlConnection sqlConn = new SqlConnection(Connections._ConnString);
                try
                {
                    SqlCommand cmdPollTransData = new SqlCommand();
                    SqlParameter par1;
                    DataSet dsPollTransData = new DataSet();
                    sqlConn.Open();
                    cmdPollTransData.Connection = sqlConn;
                    cmdPollTransData.CommandType = CommandType.StoredProcedure;
                    cmdPollTransData.CommandText = "Sp_DeadlockCardUpdate";
                    par1 = new SqlParameter("@SiteID", SiteID);
                    par1.Direction = ParameterDirection.Input;
                    par1.DbType = DbType.String;
                    cmdPollTransData.Parameters.Add(par1);
                    SqlDataAdapter sqlAdapTransData = new SqlDataAdapter(cmdPollTransData);
                    sqlAdapTransData.SelectCommand.CommandTimeout = 150000000;
                    sqlAdapTransData.Fill(dsPollTransData);
                }
                catch (Exception ex)
                {
                    ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "DeadLockUpdateAll(string SiteID)", 0);
                }
                finally
                {
                    sqlConn.Close();
                    sqlConn.Dispose();
                    Monitor.Exit(lockerDeadLockUpdate);
                }
            }
            #endregion
        }

        /// <summary>
        /// Sleeps for the ConnectionTimeout setting and then reads up to 2048 bytes from
        /// NetworkLink if set, otherwise from CommPort. A read returning 0 bytes means the link has
        /// closed. Every failure is turned into a plain exception with a timeout or disconnect
        /// message.
        /// </summary>
        public string ReadExisting()
        {
            #region Read Existing
            try
            {
                Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["ConnectionTimeout"].ToString()));
                byte[] rb = new byte[2048];
                int x = NetworkLink != null ? NetworkLink.Read(rb, 0, rb.Length) : CommPort.Read(rb, 0, rb.Length);
                if (x == 0)
                    throw new Exception("Connection lost or timeout expired, So disconnected from site");
                // ASCII decoding turns bytes above 127 into '?'.
                return Encoding.ASCII.GetString(rb, 0, x);
            }
            catch (TimeoutException ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "ReadExisting()", 0);
                throw new Exception("Took too long to respond, so timed out");

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "ReadExisting()", 0);
                throw new Exception("Connection lost or timeout expired, So disconnected from site");

            }
            #endregion
        }

        /// <summary>
        /// Reads from the given port with no pause and no zero-length check. The user, site and
        /// type arguments are not used in the read.
        /// </summary>
        public string ReadExisting(SerialPort objPort, string sUserName, string sSiteID, string sType)
        {
            #region Read Existing By Port param
            try
            {
                byte[] rb = new byte[2048];
                int x = objPort.Read(rb, 0, rb.Length);
                return Encoding.ASCII.GetString(rb, 0, x);
            }
            catch (TimeoutException ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "ReadExisting(SerialPort objPort, string sUserName, string sSiteID, string sType)", 0);
                throw new Exception("Connection lost or timeout expired, So disconnected from site");
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "ReadExisting(SerialPort objPort, string sUserName, string sSiteID, string sType)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Handles one chunk of poll output. A chunk containing the show-transactions command
        /// writes TransHeader and opens TransBody. A chunk without "//" + CRLF becomes a Trans
        /// element and updates the last date and sequence number. The end marker closes TransBody
        /// and TransData and ends the document.
        /// </summary>
        public void CreateXMLForPolling(XmlTextWriter XmlTransactions, string sOutput)
        {
            #region Create XML for Polling
            try
            {
                string sTemp = sOutput;
                if (ConfigurationManager.AppSettings["IsDXFleetPoll"].ToString() == "1")
                {
                    // The command text is removed case-sensitively, while the header test below
                    // upper-cases the chunk first.
                    sTemp = sTemp.Replace(sCmdShowTransCfAll, string.Empty).Replace(sCrLf, string.Empty).Replace("\r", string.Empty);
                }
                else
                {
                    sTemp = sTemp.Replace(sCmdShowTransCf, string.Empty).Replace(sCrLf, string.Empty).Replace("\r", string.Empty);
                }

                if (sOutput.ToUpper().Contains(sCmdShowTransCf) || sOutput.ToUpper().Contains(sCmdShowTransCfAll))
                {
                    sLastTrans = string.Empty;
                    XmlTransactions.WriteStartElement("TransHeader");
                    XmlTransactions.WriteString(sTemp);
                    XmlTransactions.WriteEndElement();
                    XmlTransactions.WriteStartElement("TransBody");
                }
                else if (!sOutput.ToUpper().Contains(sEndofRecord + sCrLf))
                {
                    XmlTransactions.WriteStartElement("Trans");
                    XmlTransactions.WriteString(sTemp);
                    XmlTransactions.WriteEndElement();
                    sLastTrans = sOutput; // The FSC repeats the last transaction after the prompt
                    FindDateandSequenceNumber();
                }
                else
                {
                    XmlTransactions.WriteEndElement();
                    XmlTransactions.WriteEndElement();
                    XmlTransactions.WriteEndDocument();
                    FindDateandSequenceNumber();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CreateXMLForPolling(XmlTextWriter XmlTransactions, string sOutput)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Identical to the other overload, writing to objXmlWriter. The StringWriter argument
        /// plays no part.
        /// </summary>
        public void CreateXMLForPolling(XmlTextWriter objXmlWriter, StringWriter objStringWriter, string sOutput)
        {
            #region Create XML for Polling
            try
            {
                string sTemp = sOutput;
                if (ConfigurationManager.AppSettings["IsDXFleetPoll"].ToString() == "1")
                {
                    sTemp = sTemp.Replace(sCmdShowTransCfAll, string.Empty).Replace(sCrLf, string.Empty).Replace("\r", string.Empty);
                }
                else
                {
                    sTemp = sTemp.Replace(sCmdShowTransCf, string.Empty).Replace(sCrLf, string.Empty).Replace("\r", string.Empty);
                }

                if (sOutput.ToUpper().Contains(sCmdShowTransCf) || sOutput.ToUpper().Contains(sCmdShowTransCfAll))
                {
                    sLastTrans = string.Empty;
                    objXmlWriter.WriteStartElement("TransHeader");
                    objXmlWriter.WriteString(sTemp);
                    objXmlWriter.WriteEndElement();
                    objXmlWriter.WriteStartElement("TransBody");
                }
                else if (!sOutput.ToUpper().Contains(sEndofRecord + sCrLf))
                {
                    objXmlWriter.WriteStartElement("Trans");
                    objXmlWriter.WriteString(sTemp);
                    objXmlWriter.WriteEndElement();
                    sLastTrans = sOutput; // The FSC repeats the last transaction after the prompt
                    FindDateandSequenceNumber();
                }
                else
                {
                    objXmlWriter.WriteEndElement();
                    objXmlWriter.WriteEndElement();
                    objXmlWriter.WriteEndDocument();
                    FindDateandSequenceNumber();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CreateXMLForPolling(XmlTextWriter objXmlWriter, StringWriter objStringWriter, string sOutput)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Reads the last record's '/'-separated field at DateIndex as MMDDYYYY: characters 0–1 are
        /// the month, 2–3 the day and 4–7 the year. It stores that date as "MMM dd, yyyy" and field
        /// 0 as the sequence number. A short or non-numeric field throws, and the exception is
        /// logged and rethrown.
        /// </summary>
        private void FindDateandSequenceNumber()
        {
            #region Date and Sequence number
            try
            {
                if (!string.IsNullOrEmpty(sLastTrans))
                {
                    string[] sTemp = sLastTrans.Split('/');

                    string sTemp1 = sTemp[DateIndex];
                    int iYear = Convert.ToInt32(sTemp1.Substring(4, 4));
                    int iMonth = Convert.ToInt32(sTemp1.Substring(0, 2));
                    int iDay = Convert.ToInt32(sTemp1.Substring(2, 2));

                    DateTime dtTemp = new DateTime(iYear, iMonth, iDay);
                    LastTransDate = string.Format("{0:MMM dd, yyyy}", dtTemp);
                    LastTransSequenceNumber = sTemp[0];
                }
            }
            catch (Exception ex)
            {

                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "FindDateandSequenceNumber()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// True when the reply ends with one of the logged-in prompts "L&gt;", "R&gt;" or "P&gt;".
        /// </summary>
        public bool EndsWithPrompt(StringBuilder objResult)
        {
            #region Ends with Promt
            try
            {
                if (objResult.ToString().EndsWith(PROMPT_LANPORT_PRIV_LOGGEDIN) || objResult.ToString().EndsWith(PROMPT_REMOTE_LOGGEDIN) || objResult.ToString().EndsWith(PROMPT_PRIV_LOGGEDIN))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {

                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "EndsWithPrompt(StringBuilder objResult)", 0);
                throw;
            }
            #endregion
        }

        #region Insert Poll Data
        /// <summary>
        /// Sends the poll XML held in ImportPollDataOnFailed, the SiteID and the current time to
        /// stp_InsertPollTransData. The static locker lets one insert run at a time across all
        /// instances, and the connection is closed in finally.
        /// </summary>
        public void InsertPollTransData()
        {
            #region TCPIP
            Monitor.Enter(locker);
            SqlConnection sqlConn = new SqlConnection(Connections._ConnString);
            try
            {
                SqlCommand cmdPollTransData = new SqlCommand();
                SqlParameter par1;
                DataSet dsPollTransData = new DataSet();
                sqlConn.Open();
                cmdPollTransData.Connection = sqlConn;
                cmdPollTransData.CommandType = CommandType.StoredProcedure;
                cmdPollTransData.CommandText = "stp_InsertPollTransData";
                par1 = new SqlParameter("@TransXML", ImportPollDataOnFailed.ToString());
                par1.Direction = ParameterDirection.Input;
                par1.DbType = DbType.String;
                cmdPollTransData.Parameters.Add(par1);
                par1 = new SqlParameter("@SiteID", SiteID);
                par1.Direction = ParameterDirection.Input;
                par1.DbType = DbType.String;
                cmdPollTransData.Parameters.Add(par1);
                par1 = new SqlParameter("@DateTime", DateTime.Now);
                par1.Direction = ParameterDirection.Input;
                par1.DbType = DbType.DateTime;
                cmdPollTransData.Parameters.Add(par1);
                SqlDataAdapter sqlAdapTransData = new SqlDataAdapter(cmdPollTransData);
                sqlAdapTransData.SelectCommand.CommandTimeout = 150000000;
                sqlAdapTransData.Fill(dsPollTransData);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "InsertTransPollTCP()", 0);
                throw;
            }
            finally
            {
                sqlConn.Close();
                sqlConn.Dispose();
                Monitor.Exit(locker);
            }
            #endregion
        }
        /// <summary>
        /// Same insert for a given writer and site, after a one-second pause, with a shorter
        /// command timeout.
        /// </summary>
        public void InsertPollTransData(StringWriter stringWriter, string SiteNo)
        {
            #region COM
            Monitor.Enter(locker);
            SqlConnection sqlConn = new SqlConnection(Connections._ConnString);
            try
            {
                Thread.Sleep(1000);
                SqlCommand cmdPollTransData = new SqlCommand();
                SqlParameter par1;
                DataSet dsPollTransData = new DataSet();
                sqlConn.Open();
                cmdPollTransData.Connection = sqlConn;
                cmdPollTransData.CommandType = CommandType.StoredProcedure;
                cmdPollTransData.CommandText = "stp_InsertPollTransData";
                par1 = new SqlParameter("@TransXML", stringWriter.ToString());
                par1.Direction = ParameterDirection.Input;
                par1.DbType = DbType.String;
                cmdPollTransData.Parameters.Add(par1);
                par1 = new SqlParameter("@SiteID", SiteNo);
                par1.Direction = ParameterDirection.Input;
                par1.DbType = DbType.String;
                cmdPollTransData.Parameters.Add(par1);
                par1 = new SqlParameter("@DateTime", DateTime.Now);
                par1.Direction = ParameterDirection.Input;
                par1.DbType = DbType.DateTime;
                cmdPollTransData.Parameters.Add(par1);
                SqlDataAdapter sqlAdapTransData = new SqlDataAdapter(cmdPollTransData);
                sqlAdapTransData.SelectCommand.CommandTimeout = 1500000;
                sqlAdapTransData.Fill(dsPollTransData);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "InsertTransPollCOM(StringWriter stringWriter, string SiteNo)", 0);
                throw;
            }
            finally
            {
                sqlConn.Close();
                sqlConn.Dispose();
                Monitor.Exit(locker);
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Writes "STAT: " plus the text to the site log only when SiteID is a positive integer.
        /// Non-numeric SiteID text makes Convert.ToInt32 throw, and that is rethrown.
        /// </summary>
        public void FormatStatusMessage(string sData)
        {
            #region Format Status Message
            try
            {
                sData = sStatus + sData;
                if (!(SiteID.Equals(string.Empty) || Convert.ToInt32(SiteID) <= 0))
                {
                    objLog.WriteLog(SiteID, sData);
                }

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "FormatStatusMessage(string sData)", 0);
                throw;
            }
            #endregion
        }
        public void FormatSendMessage(string sSiteId, string sData)
        {
            #region Format Send Message
            try
            {

                sData = sSend + sData;
                // CR and LF are replaced first, then the control characters. The "(13)" and "(10)"
                // text holds digit characters, not codes 1 or 3, so the later replacements leave
                // it unchanged.
                sData = sData.Replace("\r", sCrAscii).Replace("\n", sLfAscii).Replace(sCmdCtrlC, sCmdCtrlCAscii).Replace(sSTART_STRING, sCtrlAAscii).Replace(sCmdCtrlZ, sCmdCtrlZAscii);
                sData = sData.Replace(sCmdCtrlY, sCmdCtrlYAscii).Replace(sNumber0, sNumber0Ascii).Replace(sNumber1, sNumber1Ascii);

                sData = sData.Replace(sNumber2, sNumber2Ascii).Replace(sNumber3, sNumber3Ascii).Replace(sNumber4, sNumber4Ascii);
                sData = sData.Replace(sNumber5, sNumber5Ascii).Replace(sNumber6, sNumber6Ascii).Replace(sNumber7, sNumber7Ascii);
                sData = sData.Replace(sNumber8, sNumber8Ascii).Replace(sNumber9, sNumber9Ascii);
                objLog.WriteLog(sSiteId, sData);

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "FormatSendMessage(string sSiteId, string sData)", 0);
                throw;
            }
            #endregion
        }
        /// <summary>
        /// Logs a received chunk one line per entry. An '@' is placed after each CRLF and the text
        /// is split there, so any '@' already in the data also starts a new log entry. When
        /// transaction-file logging is on, record lines are also written to the transaction file,
        /// and a line ending with "&gt;" writes "***END***".
        /// </summary>
        public void FormatRecvMessage(string sSiteId, string sData)
        {
            #region Format Receive Message
            try
            {
                char[] cSplit = { '@' };

                sData = sData.Replace(sCrLf, sCrLf + "@");
                sData = sData.Replace("\r", sCrAscii).Replace("\n", sLfAscii).Replace(sCmdCtrlC, sCmdCtrlCAscii).Replace(sSTART_STRING, sCtrlAAscii);
                sData = sData.Replace(sBackSpace, sBackSpaceAscii);
                string[] sTemp = sData.Split(cSplit, StringSplitOptions.RemoveEmptyEntries);
                foreach (string sTemp1 in sTemp)
                {
                    objLog.WriteLog(sSiteId, sRecv + sTemp1);
                }
                if (Connections.isPoll_ShTrCf && Server.bisEnabledTrn)
                {
                    foreach (string sTemp1 in sTemp)
                    {
                        string strTemp = sTemp1.Replace(sCrAscii, string.Empty).Replace(sLfAscii, string.Empty).Replace(sEndofRecord, string.Empty);
                        // A line longer than 11 characters containing the show-transactions
                        // command starts the file with the site id.
                        if (sTemp1.Length > 11 && sTemp1.Contains(sCmdShowTransCf))
                        {
                            objLog.WriteTrnFile(sSiteId, sSiteId);
                            int iConnectionType = -1;
                            if (sTemp.Length > 1)
                            {
                                iConnectionType = FSC_ConfigurationIndex(sTemp[1]);
                                sTemp[1] = sTemp[1].Substring(iConnectionType, Convert.ToInt32(sTemp[1].IndexOf(sOpenParen)) - iConnectionType);
                            }
                        }
                        else
                            if (!sTemp1.EndsWith(sPrompt) && strTemp != string.Empty)
                            {
                                objLog.WriteTrnFile(sSiteId, strTemp);
                            }
                            else if (sTemp1.EndsWith(sPrompt))
                            {
                                objLog.WriteTrnFile(sSiteId, "***END***");
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "FormatRecvMessage(string sSiteId, string sData)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Returns the index of the first letter A–Z (either case), or -1 when there is none.
        /// </summary>
        private int FSC_ConfigurationIndex(string sConFsc)
        {
            #region FSC Configuration Index
            int iFSCIndex, rInt;
            try
            {
                iFSCIndex = -1;
                for (int i = 0; i < sConFsc.Length; i++)
                {
                    string sChar = sConFsc[i].ToString().ToUpper();
                    if (sChar.Length == 1 && sChar[0] >= 'A' && sChar[0] <= 'Z')
                    {
                        iFSCIndex = i;
                        break;
                    }
                }
                rInt = iFSCIndex;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "FSC_ConfigurationIndex(string sConFsc)", 0);
                throw;
            }
            return rInt;
            #endregion
        }
        public void FormatErrrMessage(string sData)
        {
            #region Format Error Message
            try
            {

                objLog.WriteLog(SiteID, sErrr + sData);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "FormatErrrMessage(string sData)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Logs the command in readable form, then writes it to NetworkLink as ASCII bytes (one per
        /// character) or to CommPort. A write timeout becomes a plain disconnect exception.
        /// </summary>
        public void SendCommand(string sCommand)
        {
            #region Send Command
            try
            {
                FormatSendMessage(SiteID, sCommand);
                if (NetworkLink != null)
                {
                    NetworkLink.Write(Encoding.ASCII.GetBytes(sCommand), 0, sCommand.Length);
                }
                else
                {
                    CommPort.Write(sCommand);
                }
            }
            catch (TimeoutException ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SendCommand(string sCommand)", 0);
                throw new Exception("Connection lost or timeout expired, So disconnected from site");

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SendCommand(string sCommand)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Writes to the port passed in, which hides the CommPort property inside this method.
        /// </summary>
        public void SendCommandPollSite(string sCommand, SerialPort CommPort)
        {
            #region Send Command Poll Site
            try
            {
                FormatSendMessage(SiteID, sCommand);
                CommPort.Write(sCommand);
            }
            catch (TimeoutException ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SendCommand(string sCommand)", 0);
                throw new Exception("Connection lost or timeout expired, So disconnected from site");

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SendCommand(string sCommand)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Logs "*****" in place of the text so passwords never reach the comm log. It writes to
        /// CommPort only.
        /// </summary>
        public void SendCommandForPassword(string sCommand)
        {
            #region Send Command For Password
            try
            {
                FormatSendMessage(SiteID, "*****");
                CommPort.Write(sCommand);
            }
            catch (TimeoutException ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SendCommandForPassword(string sCommand)", 0);
                throw new Exception("Connection lost or timeout expired, So disconnected from site");

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SendCommandForPassword(string sCommand)", 0);
                throw;
            }
            #endregion
        }
        /// <summary>
        /// Loops until the serial carrier-detect line is high, reading and fault-checking any bytes
        /// that arrive. It fails with "Carrier is not Detected" once the 90-second timer expires,
        /// then reads what is left and logs it.
        /// </summary>
        public StringBuilder WaitForCarrierDetect()
        {
            #region Waits For Carrier Detect
            StringBuilder receivedData = new StringBuilder();
            TimerControl objTimer = new TimerControl(iCDHoldingTimeout);
            try
            {
                objTimer.Enabled = true;
                while (!CommPort.CDHolding)
                {
                    if (CommPort.BytesToRead > 0)
                    {
                        receivedData.Append(ReadExisting());
                        ThrowException(receivedData.ToString());
                    }
                    if (objTimer.Expired)
                    {
                        throw new Exception("Carrier is not Detected");
                    }
                }

                if (CommPort.BytesToRead > 0)
                {
                    receivedData.Append(ReadExisting());
                }
                FormatRecvMessage(SiteID, receivedData.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitForCarrierDetect()", 0);
                objTimer.Enabled = false;
                objTimer = null;
                throw;
            }
            return receivedData;
            #endregion
        }

        /// <summary>
        /// One read plus a fault check, with no end marker and no logging.
        /// </summary>
        public StringBuilder WaitFor()
        {
            #region Waits For
            StringBuilder receivedData = new StringBuilder();
            try
            {
                receivedData.Append(ReadExisting());
                ThrowException(receivedData.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitFor()", 0);
                throw;
            }
            return receivedData;
            #endregion
        }

        /// <summary>
        /// Keeps reading until the accumulated reply ends exactly with sResult, checking fault
        /// texts after each chunk, then logs the whole reply. For example, when waiting for "&gt;",
        /// a reply ending "&gt; " keeps the loop reading.
        /// </summary>
        public StringBuilder WaitFor(string sResult)
        {
            #region Waits For
            StringBuilder receivedData = new StringBuilder();
            try
            {
                do
                {
                    receivedData.Append(ReadExisting());
                    ThrowException(receivedData.ToString());
                }
                while (!receivedData.ToString().EndsWith(sResult));
                FormatRecvMessage(SiteID, receivedData.ToString());

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitFor(string sResult)", 0);
                throw;
            }
            return receivedData;
            #endregion
        }

        /// <summary>
        /// Reads until the reply ends with sResult, with the same fault checks. If the accumulated
        /// text is still empty, the marker itself is appended so the next check ends the loop.
        /// </summary>
        public StringBuilder WaitForPASSModem(string sResult)
        {
            #region Waits For PASS Modem
            StringBuilder receivedData = new StringBuilder();
            try
            {
                while (true)
                {
                    receivedData.Append(ReadExisting());
                    ThrowException(receivedData.ToString());
                    if (receivedData.ToString().EndsWith(sResult))
                    {
                        break;
                    }
                    else
                    if (receivedData.ToString() == string.Empty)
                    {
                        receivedData.Append(sResult.ToString());
                    }
                }
                FormatRecvMessage(SiteID, receivedData.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitForPASSModem(string sResult)", 0);
                throw;
            }
            return receivedData;
            #endregion
        }

        /// <summary>
        /// Each pass waits the T15000 setting, reads, and stops when the trimmed reply ends with
        /// sResult. Otherwise it sends an unlogged CRLF to prompt the pass-through port again.
        /// </summary>
        public StringBuilder WaitForPassThoughPort(string sResult)
        {
            #region Waits For PassThough Port
            StringBuilder receivedData = new StringBuilder();
            try
            {

                while (true)
                {
                    Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T15000"].ToString()));
                    receivedData.Append(ReadExisting());
                    ThrowException(receivedData.ToString());
                    if (receivedData.ToString().Trim().EndsWith(sResult))
                    {
                        break;
                    }
                    SendCommandForPassThrough(sCrLf);
                }
                FormatRecvMessage(SiteID, receivedData.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitForPassThoughPort(string sResult)", 0);
                throw;
            }
            return receivedData;
            #endregion
        }

        /// <summary>
        /// Writes to CommPort without logging the text.
        /// </summary>
        public void SendCommandForPassThrough(string sCommand)
        {
            #region Send Command Through PassThoug
            try
            {
                CommPort.Write(sCommand);
            }
            catch (TimeoutException ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SendCommandForPassThrough(string sCommand)", 0);
                throw new Exception("Connection lost or timeout expired, So disconnected from site");

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SendCommandForPassThrough(string sCommand)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Continues while the reply does not end with sResult or does end with "&lt;NaN&gt;". With
        /// sResult "&gt;", a reply ending in "&lt;NaN&gt;" also ends with "&gt;", and the second
        /// test keeps the loop reading.
        /// </summary>
        public StringBuilder WaitForShouldNotEndWithNaN(string sResult)
        {
            #region Waits For Should Not End With NaN
            StringBuilder receivedData = new StringBuilder();
            try
            {
                do
                {
                    receivedData.Append(ReadExisting());
                    ThrowException(receivedData.ToString());
                }
                while (!receivedData.ToString().EndsWith(sResult) || receivedData.ToString().EndsWith(sNaN));
                FormatRecvMessage(SiteID, receivedData.ToString());

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitForShouldNotEndWithNaN(string sResult)", 0);
                throw;
            }
            return receivedData;
            #endregion
        }
        /// <summary>
        /// Reads until the reply ends with either marker. It does not call ThrowException, so
        /// record text containing a fault word does not stop the poll.
        /// </summary>
        public StringBuilder WaitForPollData(string sResult1, string sResult2)
        {
            #region Waits For Poll Data
            StringBuilder receivedData = new StringBuilder();
            try
            {
                do
                {
                    receivedData.Append(ReadExisting());
                }
                while (!receivedData.ToString().EndsWith(sResult1) && !receivedData.ToString().EndsWith(sResult2));
                FormatRecvMessage(SiteID, receivedData.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitForPollData(string sResult1, string sResult2)", 0);
                throw;
            }
            return receivedData;
            #endregion
        }
        /// <summary>
        /// Also rewrites the sign-off sequence "BYE\r\nBYE!\r\n\r\n&gt;" to "BYE!\r\n". The buffer
        /// then ends with the "BYE!\r\n" marker that SendByeCommand waits for.
        /// </summary>
        public StringBuilder WaitFor(string sResult1, string sResult2)
        {
            #region Waits For
            StringBuilder receivedData = new StringBuilder();
            try
            {
                do
                {
                    receivedData.Append(ReadExisting());
                    ThrowException(receivedData.ToString());
                    if (receivedData.ToString().Contains("BYE\r\nBYE!\r\n\r\n>"))
                    {
                        receivedData.Replace("BYE\r\nBYE!\r\n\r\n>", "BYE!\r\n");
                    }
                }
                while (!receivedData.ToString().EndsWith(sResult1) && !receivedData.ToString().EndsWith(sResult2));
                FormatRecvMessage(SiteID, receivedData.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitFor(string sResult1, string sResult2)", 0);
                throw;
            }
            return receivedData;
            #endregion
        }

        /// <summary>
        /// Same loop as WaitForPollData, with no fault checks.
        /// </summary>
        public StringBuilder WaitForModemPoll(string sResult1, string sResult2)
        {
            #region Waits For Modem Poll
            StringBuilder receivedData = new StringBuilder();
            try
            {
                do
                {
                    receivedData.Append(ReadExisting());
                }
                while (!receivedData.ToString().EndsWith(sResult1) && !receivedData.ToString().EndsWith(sResult2));
                FormatRecvMessage(SiteID, receivedData.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitForModemPoll(string sResult1, string sResult2)", 0);
                throw;
            }
            return receivedData;
            #endregion
        }

        /// <summary>
        /// Reads with fault checks until the reply ends with any of the three markers.
        /// </summary>
        public StringBuilder WaitFor(string sResult1, string sResult2, string sResult3)
        {
            #region Waits for 3 Output
            StringBuilder receivedData = new StringBuilder();
            try
            {
                do
                {
                    receivedData.Append(ReadExisting());
                    ThrowException(receivedData.ToString());
                }
                while (!receivedData.ToString().EndsWith(sResult1) && !receivedData.ToString().EndsWith(sResult2) && !receivedData.ToString().EndsWith(sResult3));
                FormatRecvMessage(SiteID, receivedData.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitFor(string sResult1, string sResult2, string sResult3)", 0);
                throw;
            }
            return receivedData;
            #endregion
        }
        /// <summary>
        /// The first five markers must end the reply, while the sixth matches anywhere in it.
        /// </summary>
        public StringBuilder WaitFor(string sResult1, string sResult2, string sResult3, string sResult4, string sResult5, string sResult6)
        {
            #region Waits for Outputs
            StringBuilder receivedData = new StringBuilder();
            try
            {
                do
                {
                    receivedData.Append(ReadExisting());
                    ThrowException(receivedData.ToString());
                }
                while (!receivedData.ToString().EndsWith(sResult1) && !receivedData.ToString().EndsWith(sResult2) && !receivedData.ToString().EndsWith(sResult3) && !receivedData.ToString().EndsWith(sResult4) && !receivedData.ToString().EndsWith(sResult5) && !receivedData.ToString().Contains(sResult6));
                FormatRecvMessage(SiteID, receivedData.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitFor(string sResult1, string sResult2, string sResult3, string sResult4, string sResult5, string sResult6)", 0);
                throw;
            }
            return receivedData;
            #endregion
        }

        /// <summary>
        /// Returns the defaultconn value for the site, from the last row read, or "" when the site
        /// has no row.
        /// </summary>
        public string GetFscType(string sSiteId)
        {
            #region FSC Type
            string rString = string.Empty;
            try
            {
                SqlConnection sqlSchedConn = new SqlConnection(Connections._ConnString);
                sqlSchedConn.Open();
                SqlCommand sqlCommQuery = new SqlCommand("Select  defaultconn  from siteconnectinfo where  siteid =@SiteId", sqlSchedConn);
                sqlCommQuery.Parameters.AddWithValue("@SiteId", sSiteId);
                SqlDataReader sqlReader = sqlCommQuery.ExecuteReader();
                while (sqlReader.Read())
                {
                    rString = sqlReader.GetValue(0).ToString();
                }
                sqlReader.Close();
                sqlCommQuery.Dispose();
                sqlSchedConn.Close();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "GetFscType(string sSiteId)", 0);
                throw;
            }
            return rString;
            #endregion
        }

        /// <summary>
        /// Sleeps five seconds before each read and stops when the reply ends with one of the first
        /// five markers or contains the sixth or seventh. For a "MODEM" site, a pass with no match
        /// waits seven more seconds and sends CRLF to wake the remote side. Other types simply read
        /// again.
        /// </summary>
        public StringBuilder WaitForConnection(string sResult1, string sResult2, string sResult3, string sResult4, string sResult5, string sResult6, string sResult7, string sFscType)
        {
            #region Waits For Connection
            StringBuilder receivedData = new StringBuilder();
            try
            {
                while (true)
                {
                    Thread.Sleep(5000);
                    receivedData.Append(ReadExisting());
                    ThrowException(receivedData.ToString());
                    if (sFscType == "MODEM")
                    {
                        if (receivedData.ToString().EndsWith(sResult1) || receivedData.ToString().EndsWith(sResult2) || receivedData.ToString().EndsWith(sResult3) || receivedData.ToString().EndsWith(sResult4) || receivedData.ToString().EndsWith(sResult5) || receivedData.ToString().Contains(sResult6) || receivedData.ToString().Contains(sResult7))
                        {
                            break;
                        }
                        Thread.Sleep(7000);
                        SendCommand(sCrLf);
                    }
                    else
                    {
                        if (receivedData.ToString().EndsWith(sResult1) || receivedData.ToString().EndsWith(sResult2) || receivedData.ToString().EndsWith(sResult3) || receivedData.ToString().EndsWith(sResult4) || receivedData.ToString().EndsWith(sResult5) || receivedData.ToString().Contains(sResult6) || receivedData.ToString().Contains(sResult7))
                        {
                            break;
                        }
                    }
                }
                FormatRecvMessage(SiteID, receivedData.ToString());

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitForConnection(string sResult1, string sResult2, string sResult3, string sResult4, string sResult5, string sResult6, string sResult7, string sFscType)", 0);
                throw;
            }
            return receivedData;
            #endregion
        }

        /// <summary>
        /// Polls CommPort every T1000 ms, reading if bytes are waiting and sending CRLF if not. It
        /// stops on any of the five end markers and throws when the 15-second timer expires.
        /// </summary>
        public StringBuilder WaitFor(string sResult1, string sResult2, string sResult3, string sResult4, string sResult5)
        {
            #region Waits for Outputs 
            StringBuilder receivedData = new StringBuilder();
            TimerControl objTimer = new TimerControl(15000L);
            try
            {
                objTimer.Enabled = true;
                while (true)
                {
                    Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T1000"].ToString()));

                    if (CommPort.BytesToRead > 0)
                    {
                        receivedData.Append(ReadExisting());
                    }
                    else
                    {
                        SendCommand(sCrLf);
                    }
                    ThrowException(receivedData.ToString());
                    if (receivedData.ToString().EndsWith(sResult1) || receivedData.ToString().EndsWith(sResult2) || receivedData.ToString().EndsWith(sResult3) || receivedData.ToString().EndsWith(sResult4))
                    {
                        break;
                    }
                    if (receivedData.ToString().EndsWith(sResult5))
                    {
                        break;
                    }

                    if (objTimer.Expired)
                    {
                        throw new Exception("Took too long in set prompt");
                    }
                }
                FormatRecvMessage(SiteID, receivedData.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitFor(string sResult1, string sResult2, string sResult3, string sResult4, string sResult5)", 0);
                throw;
            }
            finally
            {
                objTimer = null;
            }
            return receivedData;
            #endregion
        }

        /// <summary>
        /// Same polling loop with a three-minute timer and no fault-text checks.
        /// </summary>
        public StringBuilder WaitFor(string sResult1, string sResult2, string sResult3, string sResult4, string sResult5, string sResult6, string sResult7)
        {
            #region Waits for Outputs 
            StringBuilder receivedData = new StringBuilder();
            TimerControl objTimer = new TimerControl(iTerminalTimeout);
            try
            {
                objTimer.Enabled = true;
                while (true)
                {
                    Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T1000"].ToString()));

                    if (CommPort.BytesToRead > 0)
                    {
                        receivedData.Append(ReadExisting());
                    }
                    else
                    {
                        SendCommand(sCrLf);
                    }
                    if (receivedData.ToString().EndsWith(sResult1) || receivedData.ToString().EndsWith(sResult2) || receivedData.ToString().EndsWith(sResult3) || receivedData.ToString().EndsWith(sResult4) || receivedData.ToString().EndsWith(sResult5) || receivedData.ToString().EndsWith(sResult6))
                    {                        
                        break;
                    }
                    if (receivedData.ToString().EndsWith(sResult7))
                    {                        
                        break;
                    }

                    if (objTimer.Expired)
                    {
                        throw new Exception("Took too long to respond, so timed out");
                    }
                }
                FormatRecvMessage(SiteID, receivedData.ToString());
            }

            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WaitFor(string sResult1, string sResult2, string sResult3, string sResult4, string sResult5, string sResult6, string sResult7)", 0);
                throw;
            }
            finally
            {
                objTimer = null;
            }
            return receivedData;
            #endregion
        }

        /// <summary>
        /// Re-enables the menu if needed, then sends BYE. For a gauge over a modem it returns
        /// "BYE!\r\n" without reading. Otherwise it waits for "BYE!\r\n" or "\r\n$".
        /// </summary>
        public StringBuilder SendByeCommand()
        {
            #region Send Bye Command
            try
            {
                COMFSCMenuEnable();
                SendCommand("BYE\r\n");
                if (IsSiteGuageComModem)
                {
                    StringBuilder sData = new StringBuilder();
                    return sData.Append("BYE!\r\n");
                }
                else
                {
                    return WaitFor("BYE!\r\n", "\r\n$");
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SendByeCommand()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Drops DTR and closes the port only when it is open, so calling it on a closed port does
        /// nothing.
        /// </summary>
        public void ClosePort()
        {
            #region Close Port
            try
            {
                if (CommPort.IsOpen)
                {
                    FormatStatusMessage("Port is closed!");
                    CommPort.DtrEnable = false;
                    CommPort.Close();
                    CommPort.Dispose();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "ClosePort()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Throws when no bytes are waiting on CommPort, so the caller stops instead of waiting on
        /// a silent modem.
        /// </summary>
        public void CheckDataAvailable()
        {
            #region Check Data Available
            try
            {
                if (CommPort.BytesToRead == 0)
                {
                    throw new Exception("No response from modem");
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CheckDataAvailable()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Sends the trimmed password one character at a time, each logged as "*****", followed by
        /// a logged CRLF.
        /// </summary>
        public void SendPassword(string sPassword)
        {
            #region Send Password
            try
            {
                char[] cPassword = sPassword.Trim().ToCharArray();
                foreach (char sChar in cPassword)
                {
                    SendCommandForPassword(sChar.ToString());
                }
                SendCommand(sCrLf);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SendPassword(string sPassword)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Stores the card backup XML for the site and user through stp_SaveCardBackupXml.
        /// </summary>
        public void SaveCardBackupXMLFile(string sSiteId, StringBuilder objXmlString, string sUserId)
        {
            #region Save Card backup xml file
            try
            {
                SqlParameter[] param = new SqlParameter[3];
                param[0] = new SqlParameter("@vSiteId", sSiteId);
                param[1] = new SqlParameter("@xBackupFile", objXmlString.ToString());
                param[2] = new SqlParameter("@vUserId", sUserId);
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_SaveCardBackupXml", param);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SaveCardBackupXMLFile(string sSiteId, StringBuilder objXmlString, string sUserId)", 0);
                throw;
            }
            #endregion

        }

        /// <summary>
        /// Adds up character codes, keeping the running sum to three digits by dropping its leading
        /// digit whenever it reaches four. At the end it keeps the last two digits and pads to two.
        /// For "AB/": 65, then 131, then 178, giving "78". A running 998 plus 122 gives 1120, which
        /// becomes 120. Empty input gives "00".
        /// </summary>
        public string CalculateCheckSum(string sInputString)
        {
            #region Calculate CheckSum
            int iTempInt, iLength;
            string iReturnInt;
            try
            {
                iTempInt = 0;
                foreach (char cChar in sInputString.ToCharArray())
                {
                    iTempInt = iTempInt + Convert.ToInt32(cChar);
                    iLength = iTempInt.ToString().Length;
                    iTempInt = iLength > 3 ? Convert.ToInt32(iTempInt.ToString().Substring(1, 3)) : iTempInt;
                }
                iLength = iTempInt.ToString().Length;
                iTempInt = iLength > 2 ? Convert.ToInt32(iTempInt.ToString().Substring(1, 2)) : iTempInt;

                string sOutString = iTempInt.ToString().PadLeft(2, '0');
                iReturnInt = sOutString;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CalculateCheckSum(string sInputString)", 0);
                throw;
            }
            return iReturnInt;
            #endregion
        }

        /// <summary>
        /// Strips CR and LF, treats the last two characters as the checksum, recalculates it over
        /// the rest and compares. For example, "AB/78" is correct. Text shorter than two characters
        /// throws, and the exception is rethrown.
        /// </summary>
        public bool IsCheckSumCorrect(string sTransaction)
        {
            #region Is Check Sum Correct
            try
            {
                sTransaction = sTransaction.Replace(sCrLf, string.Empty).Replace("\r", string.Empty);
                int iChecksum = Convert.ToInt32(CalculateCheckSum(sTransaction.Substring(0, sTransaction.Length - 2)));
                int iExistingChecksum = Convert.ToInt32(sTransaction.Substring(sTransaction.Length - 2, 2));

                if (iChecksum > 99 || iExistingChecksum > 99)
                {
                    throw new Exception("Checksum out of range");
                }

                return (iChecksum == iExistingChecksum ? true : false);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "IsCheckSumCorrect(string sTransaction)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// True when the line, without CR and LF, has only printable characters and ends with "/"
        /// plus one or two digits, as in "12/AB/78". Anything else, including any exception, gives
        /// false.
        /// </summary>
        public bool IsRecordString(string sTransaction)
        {
            #region Is record string
            bool rBool = false;
            try
            {
                sTransaction = sTransaction.Replace(sCrLf, string.Empty).Replace("\r", string.Empty);
                IsNonPrintableCharPresent(sTransaction);
                if (sTransaction.Length >= 1 && Char.IsNumber(Char.Parse(sTransaction.Substring(sTransaction.Length - 1, 1))))
                {
                    if (sTransaction.Substring(sTransaction.Length - 2, 1).Equals("/"))
                    {
                        rBool = true;
                    }
                    else if (Char.IsNumber(Char.Parse(sTransaction.Substring(sTransaction.Length - 2, 1))) && sTransaction.Substring(sTransaction.Length - 3, 1).Equals("/"))
                    {
                        rBool = true;
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "IsRecordString(string sTransaction)", 0);
                rBool = false;
            }
            return rBool;
            #endregion
        }

        /// <summary>
        /// Returns the last character through sRepeatChar and removes it from the record when it is
        /// "R" or "X". For example, "12/AB/78R" becomes "12/AB/78" with "R". An empty record
        /// throws, and the exception is rethrown.
        /// </summary>
        public void StripSignalCharacter(ref string sRecord, ref string sRepeatChar)
        {
            #region Strips the signal character
            try
            {
                sRecord = sRecord.Replace(sCrLf, string.Empty).Replace("\r", string.Empty);
                sRepeatChar = sRecord.Substring(sRecord.Length - 1, 1);
                if (sRepeatChar.Equals(CommonClass.sRepeatChar) || sRepeatChar.Equals(sTerminateChar))
                {
                    sRecord = sRecord.Substring(0, sRecord.Length - 1);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "StripSignalCharacter(ref string sRecord, ref string sRepeatChar)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Throws when any character is outside 32–126. IsRecordString relies on that to reject
        /// binary noise.
        /// </summary>
        private void IsNonPrintableCharPresent(string sTransaction)
        {
            #region Is Non Printable Char Present
            try
            {
                foreach (char cChar in sTransaction.ToCharArray())
                {
                    if (Convert.ToInt32(cChar) < 32 || Convert.ToInt32(cChar) >= 127)
                    {
                        throw new Exception("Unknown response received from device");
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "IsNonPrintableCharPresent(string sTransaction)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Each letter of sCode names a column, and its value is followed by '/'. The letter 'B'
        /// (either case) expands to columns 1–5 in one field, with columns 3 and 4 converted to
        /// integers. The CalculateCheckSum result is appended last.
        /// </summary>
        public string MakeStringForCard(DataRow Row, string sCode)
        {
            #region Make String For Card
            string rString;
            try
            {
                StringBuilder sRecord = new StringBuilder();
                foreach (char cCode in sCode.ToCharArray())
                {
                    if (cCode.ToString().ToUpper().Equals("B"))
                    {
                        sRecord.Append(Row[1].ToString());
                        sRecord.Append(Row[2].ToString());
                        sRecord.Append(Convert.ToInt32(Row[3]).ToString());
                        sRecord.Append(Convert.ToInt32(Row[4]).ToString());
                        sRecord.Append(Row[5].ToString() + "/");
                    }
                    else
                    {
                        sRecord.Append(Row[cCode.ToString()].ToString() + "/");
                    }
                }
                string sCheckSum = CalculateCheckSum(sRecord.ToString());
                sRecord.Append(sCheckSum);
                rString = sRecord.ToString();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "MakeStringForCard(DataRow Row, string sCode)", 0);
                throw;
            }
            return rString;
            #endregion
        }

        /// <summary>
        /// As MakeStringForCard, but 'B' expands to columns 2–4 without integer conversion.
        /// </summary>
        public string MakeStringForAccount(DataRow Row, string sCode)
        {
            #region Make String For Account
            string rString;
            try
            {
                StringBuilder sRecord = new StringBuilder();
                foreach (char cCode in sCode.ToCharArray())
                {
                    if (cCode.ToString().ToUpper().Equals("B"))
                    {
                        sRecord.Append(Row[2].ToString());
                        sRecord.Append(Row[3].ToString());
                        sRecord.Append(Row[4].ToString() + "/");
                    }
                    else
                    {
                        sRecord.Append(Row[cCode.ToString()].ToString() + "/");
                    }
                }
                string sCheckSum = CalculateCheckSum(sRecord.ToString());
                sRecord.Append(sCheckSum);
                rString = sRecord.ToString();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "MakeStringForAccount(DataRow Row, string sCode)", 0);
                throw;
            }
            return rString;
            #endregion
        }

        /// <summary>
        /// Every letter of sCode is a column name. There is no 'B' expansion.
        /// </summary>
        public string MakeStringForDelete(DataRow Row, string sCode)
        {
            #region Make String For Delete
            string rString;
            try
            {
                StringBuilder sRecord = new StringBuilder();
                foreach (char cCode in sCode.ToCharArray())
                {
                    sRecord.Append(Row[cCode.ToString()].ToString() + "/");
                }
                string sCheckSum = CalculateCheckSum(sRecord.ToString());
                sRecord.Append(sCheckSum);
                rString = sRecord.ToString();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "MakeStringForDelete(DataRow Row, string sCode)", 0);
                throw;
            }
            return rString;
            #endregion
        }

        /// <summary>
        /// The object argument must hold a SqlParameter[]; any other type throws
        /// InvalidCastException. It is passed to stp_UpdateCardStatusAfterFSCUpdated unchanged.
        /// </summary>
        public void UpdateCardStatusAfterFSCUpdated(object obj)
        {
            #region Update Card Status After FSC Updated
            try
            {
                SqlParameter[] param = (SqlParameter[])obj;
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateCardStatusAfterFSCUpdated", param);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "UpdateCardStatusAfterFSCUpdated(object obj)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Copies the first two values into new parameters, so the caller's SqlParameter objects
        /// are not added to this command. It then runs the bulk procedure with a 60-second timeout
        /// and closes the connection in finally.
        /// </summary>
        public void BulkUpdateCardStatusAfterFSCUpdated(object obj)
        {
            #region Bulk Update Card Status After FSC Updated
            SqlConnection sqlConn = new SqlConnection(Connections._ConnString);
            try
            {
                Thread.Sleep(100);
                SqlParameter[] param = (SqlParameter[])obj;
                SqlCommand cmdCardStatus = new SqlCommand();
                SqlParameter par1;
                DataSet dsCardStatus = new DataSet();
                sqlConn.Open();
                cmdCardStatus.Connection = sqlConn;
                cmdCardStatus.CommandType = CommandType.StoredProcedure;
                cmdCardStatus.CommandText = "stp_BulkUpdateCardStatusAfterFSCUpdated";
                par1 = new SqlParameter("@vSiteId", param[0].Value);
                par1.Direction = ParameterDirection.Input;
                par1.DbType = DbType.String;
                cmdCardStatus.Parameters.Add(par1);
                par1 = new SqlParameter("@vCardNumber", param[1].Value);
                par1.Direction = ParameterDirection.Input;
                par1.DbType = DbType.String;
                cmdCardStatus.Parameters.Add(par1);
                SqlDataAdapter sqlAdapCardStatus = new SqlDataAdapter(cmdCardStatus);
                sqlAdapCardStatus.SelectCommand.CommandTimeout = 60;
                sqlAdapCardStatus.Fill(dsCardStatus);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "BulkUpdateCardStatusAfterFSCUpdated(object obj)", 0);
                throw;
            }
            finally
            {
                sqlConn.Close();
                sqlConn.Dispose();
            }
            #endregion
        }

        /// <summary>
        /// Same pattern as the card version, for account status.
        /// </summary>
        public void UpdateAccountStatusAfterFSCUpdated(object obj)
        {
            #region Update Account Status After FSC Updated
            try
            {
                SqlParameter[] param = (SqlParameter[])obj;
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateAccountStatusAfterFSCUpdated", param);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "UpdateAccountStatusAfterFSCUpdated(object obj)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Copies the card-update id and site id into new parameters before deleting the
        /// card-update entry.
        /// </summary>
        public void DeleteFromCardUpdateSite(object obj)
        {
            #region Delete From Card Update Site
            try
            {
                SqlParameter[] paramIn = (SqlParameter[])obj;
                SqlParameter[] param = new SqlParameter[2];
                param[0] = new SqlParameter("@iCardUpdateSiteId", paramIn[0].Value);
                param[1] = new SqlParameter("@vSiteId", paramIn[1].Value);
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_DeleteCardUpdateSite", param);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "DeleteFromCardUpdateSite(object obj)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Stores the site backup XML for the site and user through stp_SaveSiteBackupXml.
        /// </summary>
        public void SaveBackupXMLFile(string sSiteId, StringBuilder sXmlFile, string sUserId)
        {
            #region Save Site backup xml file
            try
            {
                SqlParameter[] param = new SqlParameter[3];
                param[0] = new SqlParameter("@vSiteId", sSiteId);
                param[1] = new SqlParameter("@xBackupFile", sXmlFile.ToString());
                param[2] = new SqlParameter("@vUserId", sUserId);
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_SaveSiteBackupXml", param);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SaveBackupXMLFile(string sSiteId, StringBuilder sXmlFile, string sUserId)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Polls transactions into ImportPollDataOnFailed as
        /// TransData/TransSite/TransHeader/TransBody XML, then inserts them. After the show
        /// command, each CRLF-terminated record is handed to CreateXMLForPolling and answered with
        /// CR for the next one. The first record must pass CheckHeader. The loop ends at a
        /// logged-in prompt.
        /// </summary>
        public void DoTransactions()
        {
            #region Do Transactions
            StringBuilder receivedData = new StringBuilder();
            XmlTextWriter XmlTransactions = new XmlTextWriter(ImportPollDataOnFailed);
            bool bStartPoll = true;
            try
            {
                XmlTransactions.Formatting = Formatting.Indented;
                XmlTransactions.WriteStartDocument();
                XmlTransactions.WriteStartElement("TransData");
                XmlTransactions.WriteStartElement("TransSite");
                XmlTransactions.WriteString(SiteID);
                XmlTransactions.WriteEndElement();
                receivedData.Remove(0, receivedData.Length);
                SendCommand(sCr);
                WaitFor(sPrompt);
                if (ConfigurationManager.AppSettings["IsDXFleetPoll"].ToString() == "1")
                {
                    SendCommand(sCmdShowTransCfAll + sCrLf);
                }
                else
                {
                    SendCommand(sCmdShowTransCf + sCrLf);
                }

                while (true)
                {
                    receivedData.Append(WaitForPollData(sCrLf, sPrompt));
                    // A chunk is processed only once it looks like a complete record and ends with
                    // CRLF. Otherwise the next read adds to the same buffer.
                    if (IsRecordString(receivedData.ToString()) && receivedData.ToString().EndsWith(sCrLf))
                    {
                        if (bStartPoll)
                        {
                            if (CheckHeader(receivedData.ToString()))
                            {
                                bStartPoll = false;
                            }
                        }
                        CreateXMLForPolling(XmlTransactions, receivedData.ToString());
                        receivedData.Remove(0, receivedData.Length);
                        SendCommand(sCr);
                    }
                    else if (receivedData.ToString().EndsWith(sPrompt) && EndsWithPrompt(receivedData))
                    {
                        break;
                    }
                }
                CreateXMLForPolling(XmlTransactions, receivedData.ToString());
                receivedData.Remove(0, receivedData.Length);
                InsertPollTransData();
            }

            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "DoTransactions()", 0);
                // When the header was accepted, the open XML elements are closed before
                // rethrowing, so the buffer still holds a complete document.
                if (!bStartPoll)
                {
                    CreateXMLForPolling(XmlTransactions, sEndofRecord + sCrLf);
                }
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Turns CRLF into '/', splits, and checks the second-to-last field for the letters b, c,
        /// d, f, g, h and i. A header starting with 'b' puts the date at field 2, and any other
        /// order puts it at field 5. Anything else throws "Invalid FSC transaction header
        /// received".
        /// </summary>
        public bool CheckHeader(string sHeader)
        {
            #region Check Header
            char[] cSplit = { '/' };
            string[] sSortedHeader;
            try
            {
                sHeader = sHeader.Replace(sCrLf, "/").Trim();
                sSortedHeader = sHeader.Split(cSplit, StringSplitOptions.RemoveEmptyEntries);
                sHeader = sSortedHeader[sSortedHeader.Length - 2];

                if (sHeader.Contains("b") && sHeader.Contains("c") && sHeader.Contains("d") && sHeader.Contains("f") && sHeader.Contains("g") && sHeader.Contains("h") && sHeader.Contains("i"))
                {
                    DateIndex = sHeader.IndexOf('b') == 0 ? 2 : 5;
                    return true;
                }
                throw new Exception("Invalid FSC transaction header received");
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CheckHeader(string sHeader)", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Runs only after a poll has set both the last date and sequence number. It sends the
        /// clear command and answers "N" if the controller warns about unsent bank transactions,
        /// "Y" otherwise, then waits for the prompt.
        /// </summary>
        public void ClearTransactionsAfterPoll()
        {
            #region Clear Transactions After Poll
            try
            {
                StringBuilder receivedData = new StringBuilder();
                bool bPrompt = false;

                if (!string.IsNullOrEmpty(LastTransDate) && !string.IsNullOrEmpty(LastTransSequenceNumber))
                {
                    Thread.Sleep(100);
                    SendCommand(sCmdClearTransactions + LastTransDate + sCmdClearTransactionsSequence + LastTransSequenceNumber + sCrLf);
                    receivedData = WaitFor(sPrompt, sQuestionMark);

                    if (receivedData.ToString().Contains(sWarning))
                    {
                        SendCommand(sCmdNo + sCrLf);
                        bPrompt = true;
                    }
                    else
                    {
                        SendCommand(sCmdYes + sCrLf);
                        bPrompt = false;
                    }

                    receivedData = WaitFor(sPrompt);

                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "ClearTransactionsAfterPoll()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Answers the SET MENU question with "N" and waits for the prompt. It does not change
        /// MenuEnabled.
        /// </summary>
        public void COMFSCMenuDisable()
        {
            #region COM FSC Menu Disable
            try
            {
                SendCommand(sCmdSetMenu + sCrLf);
                WaitFor(sQuestionMark);
                SendCommand(sCmdNo + sCrLf);
                WaitFor(sPrompt);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "COMFSCMenuDisable()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Acts only when MenuEnabled is true. It answers SET MENU with "Y", steps through the menu
        /// screens, and leaves MenuEnabled false, so a second call sends nothing.
        /// </summary>
        public void COMFSCMenuEnable()
        {
            #region COM FSC Menu Enable
            try
            {
                if (MenuEnabled)
                {
                    SendCommand(sCmdSetMenu + sCrLf);
                    WaitFor(sQuestionMark);
                    SendCommand(sCmdYes + sCrLf);
                    WaitFor(sReturnKeyPrompt);
                    COMFSCMenuHandling();
                    MenuEnabled = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "COMFSCMenuEnable()", 0);
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Answers the return-key and category screens with CRLF, waits for the prompt, and sets
        /// MenuEnabled to true.
        /// </summary>
        public void COMFSCMenuHandling()
        {
            #region COM FSC Menu Handling
            StringBuilder receivedData = new StringBuilder();
            try
            {
                SendCommand(sCrLf);
                WaitFor(sCategoryPrompt);
                SendCommand(sCrLf);
                WaitFor(sPrompt);
                MenuEnabled = true;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "COMFSCMenuHandling()", 0);
                throw;
            }
            #endregion
        }
        #endregion
    }
}
