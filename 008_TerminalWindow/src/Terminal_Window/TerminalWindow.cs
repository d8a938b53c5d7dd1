/*
 * Runs a terminal window that talks to a site chosen from a database-backed list over one of three
 * links: a TCP socket, a dialled modem on a serial port, or a direct serial COM port. LoadSite
 * writes the site and connection rows to SiteInfo.xml, and site selection, connection and port
 * setup later read that file back rather than the database. The key handlers build the command
 * being typed into sEnterdStr, and Return, a lone space and control keys send it through Send,
 * SendModemCommand or SendCOMCommand, depending on which radio button is checked. Received data
 * reaches txtChatWindow through the dispatcher: the socket's receive chain redraws the whole
 * accumulated Response each time, while serial data is appended piece by piece by
 * AddTextToTextBox. Much of the state lives in static fields shared by every instance, and several
 * handlers depend on the caret staying at the end of the text.
 */
using SYVELOREncryptDecrypt;
using PhoenixNextGen;
using PhoenixNextGen.CommonServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;
using TimerControl = ServiceEngine.TimerControl;
using Forms = System.Windows.Forms;
using Input = System.Windows.Input;
using Key = System.Windows.Input.Key;
using MessageBox = System.Windows.MessageBox;

namespace Terminal_Window
{
    /// <summary>
    /// Adds Refresh to windows; Modem calls it after each line it replays so that the text is drawn
    /// before the loop moves on to the next line.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Does nothing when run; Refresh queues it only to get the wait that a synchronous Invoke
        /// imposes.
        /// </summary>
        private static Action EmptyDelegate = delegate () { };

        /// <summary>
        /// Function to Refresh UI to update while processes are under progress
        /// </summary>
        /// <param name="uiElement">System.Window</param>
        public static void Refresh(this Window uiElement)
        {
            // Dispatcher.Invoke is synchronous, so queuing this empty delegate at Render priority
            // returns only after the work already queued at Render priority or higher, such as
            // pending layout and drawing, has been processed.
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }
    }

    public partial class TerminalWindow : Window
    {
        public delegate void AddnewTextDelegate(string str);

        /// <summary>
        /// CR LF: written after COM commands, removed from both sides when Backspace compares
        /// lengths, and trimmed once from the end of the box by AddTextToTextBox before new serial
        /// text is appended.
        /// </summary>
        public const string sCrLf = "\r\n";
        /// <summary>
        /// The bracketed forms are the visible text FormatRecvMessage puts in place of control
        /// characters, e.g. a CR becomes "(13)" and a Ctrl+C becomes "(3)".
        /// </summary>
        public const string sCrAscii = "(13)";
        public const string sLf = "\n";
        public const string sLfAscii = "(10)";
        public const string sCmdCtrlCAscii = "(3)";
        public const string sCtrlAAscii = "(1)";
        /// <summary>
        /// Backspace (char 8); received copies are shown as spaces, and a socket packet that starts
        /// with backspace, "N", CR LF has each such run turned into a plain CR LF.
        /// </summary>
        public const string sBackSpace = "\x08";
        public const string sBackSpaceAscii = "(8)";
        public const string sCr = "\r";
        private delegate void SetTextDelegate(string value);

        private const long BUFFER_SIZE = 4096;
        /// <summary>
        /// Ctrl+A (char 1) and Ctrl+C (char 3) as one-character strings; both are shown as spaces
        /// when received, and the Ctrl+C string is what the break handlers send.
        /// </summary>
        public static string sSTART_STRING = Convert.ToChar(1).ToString();
        public static string sCmdCtrlC = Convert.ToChar(3).ToString();

        private string sConnStr = string.Empty;
        private static string sTxtChatWinDataWithoutReplaceTxt = string.Empty;
        /// <summary>
        /// Holds the last command passed to Send.
        /// </summary>
        private static string sTempTcpIpCmd = string.Empty;
        private StreamWriter SW;
        public System.IO.Ports.SerialPort objSerPort = new System.IO.Ports.SerialPort();
        private string treminalIpCmd = string.Empty;
        private string recData = string.Empty;
        private int timeDuration;

        /// <summary>
        /// Created at construction so Connected can be read before any connection exists;
        /// TCPIPConnect replaces it with a fresh socket on every attempt.
        /// </summary>
        private Socket m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        IAsyncResult m_result;
        /// <summary>
        /// Built by the first WaitForData and reused for every later BeginReceive.
        /// </summary>
        AsyncCallback m_pfnCallBack;
        DateTime startTime;
        /// <summary>
        /// All text received over TCP, appended packet by packet; SetText shows it whole, and its
        /// length marks where typed input begins for the Backspace check.
        /// </summary>
        string Response;
        string inputCommand;
        private string received = string.Empty;
        /// <summary>
        /// Static flag: while it is true SetText writes nothing and SetFSCOutPut waits;
        /// HandleCommunication clears it on every Return.
        /// </summary>
        static bool isStop = false;
        /// <summary>
        /// Gets the whole of Response appended after every socket read; SetFSCOutPut splits it into
        /// lines and then empties it.
        /// </summary>
        private static string sData = string.Empty;
        /// <summary>
        /// Set when a lone space is sent as a keypress, and cleared when a space is typed without
        /// anything being sent.
        /// </summary>
        private static bool bIsQuit = false;
        private static bool bIsCtrlKey = false;
        string strUserName = string.Empty;
        SqlDataAdapter adapSites;
        DataSet dsSite;
        string timeCheck = string.Empty;

        string siteIdForConnection = string.Empty;

        string strTemp = string.Empty;
        /// <summary>
        /// Accumulates every ReadExisting result while the modem dials; Modem replays it line by
        /// line, and ComConnection passes it to SetText.
        /// </summary>
        string strData = string.Empty;
        string printCommand = string.Empty;

        char[] splitter = new char[] { };
        string[] arInfo = new string[3];
        /// <summary>
        /// The command being typed, built from key names by the key handlers rather than read back
        /// from the box; Backspace trims it and each send clears it.
        /// </summary>
        public string sEnterdStr = string.Empty;

        /// <summary>
        /// Modem link; ModemConnect creates a new port on every attempt, so this stays null until
        /// the first modem connect and callers test for null before use.
        /// </summary>
        System.IO.Ports.SerialPort serialPort1;
        string sCommConn = string.Empty;
        string sDefaultConn = string.Empty;
        string sPhonePort = string.Empty;
        string sIpAddress = string.Empty;
        string sInputChar = string.Empty;
        bool status;
        string g = string.Empty;
        /// <summary>
        /// Direct COM link; the same object is reconfigured by each ComConnection, which is why its
        /// DataReceived handler is removed before being added again.
        /// </summary>
        System.IO.Ports.SerialPort cCommPort = new System.IO.Ports.SerialPort();
        public bool isValidInput = true;
        /// <summary>
        /// Last BACKUP or SYSBACKUP command sent over either serial link.
        /// </summary>
        private static string sModeCommand = string.Empty;
        bool isBackup = false, isSysBackup = false;
        /// <summary>
        /// ReadKeyValue opens subKey below HKEY_LOCAL_MACHINE.
        /// </summary>
        Microsoft.Win32.RegistryKey baseRegistryKey = Microsoft.Win32.Registry.LocalMachine;
        string subKey = "SOFTWARE\\SYVELOR Fuel Management Systems\\PhoenixSQL";
        string sDbInfo = string.Empty;

        string sAPPath = string.Empty;
        XmlDocument doc = new XmlDocument();
        XmlNode xmlConnectionStringNode;
        string ConfigFilePath = string.Empty;
        
        private Thread newThread;
        /// <summary>
        /// Assigned a new thread with Modem as its body on each Connect click; Modem1 starts it
        /// with an empty argument.
        /// </summary>
        private Thread newThread1;
        /// <summary>
        /// LoadSite stores its failures in these fields instead of showing them; ShowErrorMsg, run
        /// once content is rendered and after Refresh, reports and clears them. isExeError marks
        /// failures to reach the SQL Server, recognised by message text, and ErrorMsg keeps the
        /// text of any other failure.
        /// </summary>
        public static bool isError = false;
        public static bool isExeError = false;
        public static string ErrorMsg = string.Empty;
        /// <summary>
        /// Text appended from either serial link since the last connect; the Backspace check
        /// compares its length with the box so received output cannot be erased.
        /// </summary>
        public static string mModemOP = string.Empty;
        /// <summary>
        /// Prefix placed before commands sent on Return; FilterFSCCommand sets it back to empty on
        /// every key it processes.
        /// </summary>
        public static string sPasThrCmd = "";

        /// <summary>
        /// Constructor
        /// </summary>
        public TerminalWindow()
        {
            ///Initialize fields
            InitializeComponent();
            // Typing is allowed straight away; Disconnect and Exit make the box read-only again.
            txtChatWindow.IsReadOnly = false;

            EncryptDecrypt ENCRYPT = new EncryptDecrypt();

            // Capture starts in the Off position.
            rdbBtnOn.IsChecked = false;
            rdbBtnOff.IsChecked = true;

            // LoadSite has to run before any site is chosen, because selecting and connecting read
            // the SiteInfo.xml it writes.
            LoadSite();
            FontsAndColors();
            // Registering once here routes Ctrl+Z to the active link instead of to the text box's
            // own undo.
            HandleCtrlZ();

            PhoenixNextGen3.RegistryHandler objRegHandler = new PhoenixNextGen3.RegistryHandler();
            // Reads the "DB Connection" value through RegistryHandler into sConnStr.
            sConnStr = objRegHandler.ReadKeyValue("DB Connection");
        }

        /// <summary>
        /// Fill all Site from the database and bind to form load
        /// </summary>
        private void LoadSite()
        {
            // Two layers of handling: the inner catch falls back to the SiteInfo.xml already on
            // disk, and the outer catch records failures outside it, such as a missing app setting
            // or a failed fallback read.
            try
            {
                // The database connection string is held encrypted in the RefLocation app setting
                // and passed through CommonBL.Decrypt before use; a missing setting throws, which
                // the outer catch records.
                string connStr = PhoenixNextGen.CommonServices.CommonBL.Decrypt(System.Configuration.ConfigurationSettings.AppSettings["RefLocation"].ToString());
                //try to fill the Site ID Combo box
                using (SqlConnection conn = new SqlConnection(connStr))
                {
                    try
                    {
                        // The adapters open their own connections from connStr; opening this one
                        // first makes an unreachable server fail before SiteInfo.xml is touched,
                        // so the fallback below still finds the previous file.
                        conn.Open();

                        //create an adapter which runs the SELECT statement
                        adapSites = new SqlDataAdapter(@"Select [SiteConnectInfo].comport,[SiteConnectInfo].defaultconn,[SiteConnectInfo].phoneport,[SiteConnectInfo].ipaddress,[SiteGauge].ConnectMethod,[SiteConnectInfo].SiteId,[SiteConnectInfo].Baud,[SiteConnectInfo].Parity,[SiteConnectInfo].Length,[SiteConnectInfo].StopBits,[SiteConnectInfo].port,[SiteConnectInfo].SitePhone,[SiteConnectInfo].LoginName,[SiteConnectInfo].Password1,[SiteConnectInfo].Password2,[SiteConnectInfo].ModemName,[SiteConnectInfo].PreDialStr,[SiteConnectInfo].PostDialStr,[SiteConnectInfo].ModemInitString From [SiteConnectInfo] inner join [SiteGauge] on SiteGauge.siteID=SiteConnectInfo.siteID", connStr);
                        // The first query returns one row per site connection with columns in the
                        // order listed, and later code reads them by position: 0 comport, 1
                        // defaultconn, 2 phoneport, 3 ipaddress, 4 ConnectMethod, 5 SiteId, 6
                        // Baud, 7 Parity, 8 Length, 9 StopBits, 10 port, 11 SitePhone.
                        DataSet ds = new DataSet();
                        adapSites.Fill(ds);

                        // The second query pads ids to three digits: SiteId 7 gives '0007' from
                        // REPLICATE plus CONVERT, and RIGHT(..., 3) keeps '007'; ShortName becomes
                        // '007 ' followed by the site's short name. Sites whose system code is 0
                        // are left out.
                        adapSites = new SqlDataAdapter(@"SELECT RIGHT(REPLICATE('0',3)+CONVERT(VARCHAR(3),S.SiteId),3)AS 'SiteId', RIGHT(REPLICATE('0',3)+CONVERT(VARCHAR(3),S.SiteId),3) + ' ' +S.ShortName AS 'ShortName' FROM site S JOIN Systemtypes ST ON S.System= ST.SysCode  WHERE ST.SysCode <>0 ORDER BY S.SiteId", connStr);

                        DataSet dsSite = new DataSet();
                        adapSites.Fill(dsSite);
                        // Creating and closing an XmlWriter creates or empties SiteInfo.xml; if a
                        // failure comes after this point, the fallback reads this new, partly
                        // written file rather than the previous one.
                        XmlWriter writer = XmlWriter.Create(AppDomain.CurrentDomain.BaseDirectory + "SiteInfo.xml");
                        writer.Close();
                        DataTable dtInformation = new DataTable();
                        DataTable dtConnInfo = new DataTable();
                        dtInformation = dsSite.Tables[0];
                        dtConnInfo = ds.Tables[0];

                        // The file has a Security_Keys root holding one Site element per site row,
                        // then one Connection_Info element per connection row, each with one child
                        // element per column. Reading it back gives Site as table 0 and
                        // Connection_Info as table 1, which the later lookups rely on; with no
                        // site rows at all, Connection_Info would become table 0 instead.
                        XmlTextWriter textWritter = new XmlTextWriter(AppDomain.CurrentDomain.BaseDirectory + "SiteInfo.xml", Encoding.UTF8);
                        textWritter.WriteStartDocument();
                        textWritter.WriteStartElement("Security_Keys");

                        foreach (DataRow dr in dtInformation.Rows)
                        {
                            if (dtInformation.Rows.Count > 0) { textWritter.WriteStartElement("Site"); }
                            for (int i = 0, n = dtInformation.Columns.Count; i < n; i++)
                            {
                                string tagName = dtInformation.Columns[i].ColumnName;
                                textWritter.WriteStartElement(tagName);
                                // DBNull values write as empty text, so every column appears as an
                                // element in every row and the column order survives the round
                                // trip through the file.
                                textWritter.WriteString(dr[i].ToString());
                                textWritter.WriteEndElement();
                            }
                            if (dtInformation.Rows.Count > 0) { textWritter.WriteEndElement(); }
                        }
                        foreach (DataRow dr in dtConnInfo.Rows)
                        {
                            if (dtConnInfo.Rows.Count > 0) { textWritter.WriteStartElement("Connection_Info"); }
                            for (int i = 0, n = dtConnInfo.Columns.Count; i < n; i++)
                            {
                                string tagName = dtConnInfo.Columns[i].ColumnName;
                                textWritter.WriteStartElement(tagName);
                                textWritter.WriteString(dr[i].ToString());
                                textWritter.WriteEndElement();
                            }
                            if (dtConnInfo.Rows.Count > 0) { textWritter.WriteEndElement(); }
                        }

                        // Closing the root element and then the writer flushes the file, which
                        // must be complete before it is read back below.
                        textWritter.WriteEndElement();
                        textWritter.WriteEndDocument();
                        textWritter.Formatting = Formatting.Indented;
                        textWritter.Close();

                        #region SiteID

                        string xmlFile = AppDomain.CurrentDomain.BaseDirectory + "SiteInfo.xml";

                        using (DataSet tmp = new DataSet())
                        {
                            // The list is built from the file just written rather than from the
                            // tables in memory, so the combo box and the later connection lookups
                            // read the same data.
                            tmp.ReadXml(xmlFile);

                            if (tmp.Tables.Count > 0 && tmp.Tables[0].Rows.Count > 0)
                            {
                                DataTable dtSite = tmp.Tables[0];

                                // A placeholder row at index 0 carries "Please Select" in its
                                // SiteId column and nothing in ShortName; the Connect button, the
                                // radio buttons and SelectConnectionInfo all treat index 0 as no
                                // selection.
                                DataRow workRow = dtSite.NewRow();
                                workRow["SiteId"] = DBNull.Value;
                                workRow["SiteId"] = "Please Select";

                                dtSite.Rows.InsertAt(workRow, 0);
                                // Binding goes through DataContext, and SelectedIndex 0 shows the
                                // placeholder first.
                                comBoxSiteId.DataContext = dtSite.DefaultView;
                                comBoxSiteId.SelectedIndex = 0;
                            }
                            else
                            {
                                // With no site rows, an empty view is bound so the list is
                                // cleared.
                                DataTable dtSite = new DataTable();
                                comBoxSiteId.DataContext = dtSite.DefaultView;
                            }
                        }
                        #endregion
                    }
                    catch (Exception ex1)
                    {
                        isError = true;
                        // Connection failures are recognised by message text; this inner list also
                        // matches SQL Network Interfaces error 26. Any other error keeps its
                        // message in ErrorMsg.
                        if (ex1.Message.Contains("The ConnectionString property has not been initialized.") || ex1.Message.Contains("Could not open a connection to SQL Server") || ex1.Message.Contains("Cannot open database") || ex1.Message.Contains("A transport-level error has occurred when sending the request to the server.") || ex1.Message.Contains("provider: SQL Network Interfaces, error: 26"))
                        {
                            isExeError = true;
                        }
                        else
                        {
                            isExeError = false;
                            ErrorMsg = ex1.Message.ToString();
                        }
                        // Falls back to the SiteInfo.xml already on disk; if that read throws too,
                        // the exception reaches the outer catch, which overwrites the flags from
                        // the new exception's message.
                        string xmlFile = AppDomain.CurrentDomain.BaseDirectory + "SiteInfo.xml";

                        using (DataSet tmp1 = new DataSet())
                        {
                            tmp1.ReadXml(xmlFile);

                            if (tmp1.Tables.Count > 0 && tmp1.Tables[0].Rows.Count > 0)
                            {
                                DataTable dtSite1 = tmp1.Tables[0];

                                DataRow workRow = dtSite1.NewRow();
                                workRow["SiteId"] = DBNull.Value;
                                workRow["SiteId"] = "Please Select";

                                dtSite1.Rows.InsertAt(workRow, 0);
                                comBoxSiteId.DataContext = dtSite1.DefaultView;
                                comBoxSiteId.SelectedIndex = 0;
                            }
                            else
                            {
                                DataTable dtSite1 = new DataTable();
                                comBoxSiteId.DataContext = dtSite1.DefaultView;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached for failures outside the inner block or in its fallback read; its
                // message list lacks the error-26 entry.
                isError = true;
                if (ex.Message.Contains("The ConnectionString property has not been initialized.") || ex.Message.Contains("Could not open a connection to SQL Server") || ex.Message.Contains("Cannot open database") || ex.Message.Contains("A transport-level error has occurred when sending the request to the server."))
                {
                    isExeError = true;
                }
                else
                {
                    isExeError = false;
                    ErrorMsg = ex.Message.ToString();
                }
            }
        }

        /// <summary>
        /// Function to Connect site on click of Connect Button
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void lblConnect_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Index 0 is the "Please Select" placeholder, so only a real site starts a
                // connection.
                if (comBoxSiteId.SelectedIndex > 0)
                {
                    // Cuenta runs SetText(Response) on its own thread; SetText writes only if the
                    // socket is already connected when it checks.
                    Thread th = new Thread(Cuenta);
                    th.Start();
                    SetDeActiveImgToConnBtn();
                    // The thread is only created here; Modem1 is what starts it.
                    newThread1 = new Thread(Modem);
                    // ConnectFSC runs on the UI thread and returns only after the chosen link is
                    // up or has failed; its exceptions land in the catch below.
                    ConnectFSC();
                    // Refresh stays disabled while connected; the Disconnect click handler enables
                    // it again.
                    btnRefresh.IsEnabled = false;
                }
                else
                {
                    MessageBox.Show("Select a Site ID", "PhoenixSQL");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// Function to handle typed characters
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">KeyEventArgs</param>
        private void txtChatWindow_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // A key counts only when the caret is at or past itxtChatWinLen, the text length
                // recorded before this key by PreviewKeyDown; in practice the caret must be at the
                // end of the text, and anywhere else the key is swallowed.
                if ((txtChatWindow.Text.Length - 1 > 0 && txtChatWindow.CaretIndex > itxtChatWinLen) || txtChatWindow.CaretIndex == itxtChatWinLen)
                {
                    // Moving the caret to the end keeps typed text after the received output.
                    this.SetValue(CursorPositionProperty, txtChatWindow.Text.Length);
                    // Shift with a digit is mapped here, following the US keyboard layout, because
                    // FilterFSCCommand would append the digit itself; each of these branches skips
                    // FilterFSCCommand.
                    if ((Keyboard.Modifiers == ModifierKeys.Shift) && (e.Key == Key.D0))
                    { sEnterdStr = sEnterdStr + ")"; }

                    else if ((Keyboard.Modifiers == ModifierKeys.Shift) && (e.Key == Key.D1))
                    { sEnterdStr = sEnterdStr + "!"; }

                    else if ((Keyboard.Modifiers == ModifierKeys.Shift) && (e.Key == Key.D2))
                    { sEnterdStr = sEnterdStr + "@"; }

                    else if ((Keyboard.Modifiers == ModifierKeys.Shift) && (e.Key == Key.D3))
                    { sEnterdStr = sEnterdStr + "#"; }

                    else if ((Keyboard.Modifiers == ModifierKeys.Shift) && (e.Key == Key.D4))
                    { sEnterdStr = sEnterdStr + "$"; }

                    else if ((Keyboard.Modifiers == ModifierKeys.Shift) && (e.Key == Key.D5))
                    { sEnterdStr = sEnterdStr + "%"; }

                    else if ((Keyboard.Modifiers == ModifierKeys.Shift) && (e.Key == Key.D6))
                    { sEnterdStr = sEnterdStr + "^"; }

                    else if ((Keyboard.Modifiers == ModifierKeys.Shift) && (e.Key == Key.D7))
                    { sEnterdStr = sEnterdStr + "&"; }

                    else if ((Keyboard.Modifiers == ModifierKeys.Shift) && (e.Key == Key.D8))
                    { sEnterdStr = sEnterdStr + "*"; }

                    else if ((Keyboard.Modifiers == ModifierKeys.Shift) && (e.Key == Key.D9))
                    { sEnterdStr = sEnterdStr + "("; }

                    else
                    {
                        // Letters, unshifted digits, numpad keys and punctuation are mapped by
                        // FilterFSCCommand.
                        FilterFSCCommand(e);
                    }
                    // Left unhandled so the TextBox still shows the character; the send paths
                    // later remove or overwrite this local echo.
                    e.Handled = false;
                }
                else
                {
                    this.SetValue(CursorPositionProperty, txtChatWindow.Text.Length);
                    // Handling the key stops the TextBox from inserting text away from the end.
                    e.Handled = true;
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// itxtChatWinLen is refreshed before each key and after each text change, and KeyDown and
        /// SelectionChanged compare the caret with it; iIpResposeLen is Response's length, the
        /// boundary the TCP Backspace check uses.
        /// </summary>
        public static int itxtChatWinLen = 0, iIpResposeLen = 0;
        public static int mResponseLen = 0, mtxtChatWinLen = 0;
        /// <summary>
        /// Name of the last Key value FilterFSCCommand processed.
        /// </summary>
        public static string sInputStr = string.Empty;
        public static string sTmp = string.Empty;
        /// <summary>
        /// Flipped by each lone space sent on the modem link; Modem stops replaying and clears it
        /// when it finds it true.
        /// </summary>
        private static bool sIsBreak = false;
        public static int iCursorPos = 0;
        /// <summary>
        /// Copy of the text taken after a change while the caret sits at the end.
        /// </summary>
        public static string sTxtBoxPreviousData = string.Empty;

        private void txtChatWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Runs before the TextBox acts on the key, so setting Handled here can veto the edit,
            // and before KeyDown, so the text has not yet changed.
            try
            {
                ///Space Key
                if (e.Key == Key.Space)
                {
                    // Space is recorded here because FilterFSCCommand appends nothing for the
                    // Space key.
                    sEnterdStr = sEnterdStr + " ";
                }
                bool isCtrlCharAdded = false;
                // iPassThroughAsciiValue is not computed from this keystroke: PreviewKeyDown runs
                // before KeyDown, so the value tested is whatever FilterFSCCommand or the branches
                // below stored for an earlier key.
                if (isEnabledPassThrough && (Keyboard.Modifiers == ModifierKeys.Control))
                {
                    if ((iPassThroughAsciiValue >= 48 && iPassThroughAsciiValue <= 57) || (iPassThroughAsciiValue >= 65 && iPassThroughAsciiValue <= 90) || (iPassThroughAsciiValue >= 97 && iPassThroughAsciiValue <= 122))
                    {
                        // Codes 76 and 82 are skipped here because Ctrl+L and Ctrl+R are handled
                        // from the key itself below.
                        if (iPassThroughAsciiValue != 76 && iPassThroughAsciiValue != 82 && iPassThroughAsciiValue != 82)
                        {
                            // Subtracting iDefautlVal (64) turns a letter code into its control
                            // code, e.g. 'C' 67 becomes 3 and 'Z' 90 becomes 26. The field keeps
                            // the reduced value, which lies outside the tested ranges, so a second
                            // Ctrl event adds nothing until FilterFSCCommand stores a new code.
                            iPassThroughAsciiValue = iPassThroughAsciiValue - iDefautlVal;
                            sEnterdStr = sEnterdStr + (Convert.ToChar(iPassThroughAsciiValue)).ToString();
                            isCtrlCharAdded = true;
                        }
                    }
                }
                if (!isCtrlCharAdded)
                {
                    // Ctrl+L and Ctrl+R apply the 64 offset to 'L' and 'R', whether or not
                    // pass-through is on. Ctrl+L gives 12, and Ctrl+R gives 18.
                    if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.L))
                    {
                        iPassThroughAsciiValue = 'L' - iDefautlVal;
                        sEnterdStr = sEnterdStr + (Convert.ToChar(iPassThroughAsciiValue)).ToString();
                    }
                    else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.R))
                    {
                        iPassThroughAsciiValue = 'R' - iDefautlVal;
                        sEnterdStr = sEnterdStr + (Convert.ToChar(iPassThroughAsciiValue)).ToString();
                    }
                    else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.A))
                    { 
                        // Ctrl+A adds char 1, the same character held in sSTART_STRING.
                        sEnterdStr = sEnterdStr + (Convert.ToChar(1)).ToString();
                    }
                }
                ///Disable BackSpace
                itxtChatWinLen = txtChatWindow.Text.Length;

                // itxtChatWinLen has just been taken before the TextBox applies this key; Response
                // is the text received over TCP, so its length marks where typed input begins.
                if (Response != null && Response != string.Empty)
                { iIpResposeLen = Response.Length; };

                if (Response != null && Response != string.Empty)
                { iIpResposeLen = Response.Length; }
                // Delete is always swallowed; only Backspace can remove text, and only inside the
                // typed part.
                if (e.Key == Key.Delete)
                {
                    e.Handled = true;
                }
                if (e.Key == Key.Back)
                {
                    // Over TCP, Backspace is allowed only while the box is longer than Response,
                    // that is, while typed text follows the received output.
                    if (radBtnTCPIP.IsChecked == true && m_clientSocket.Connected)
                    {
                        // Each allowed Backspace also drops the last character of sEnterdStr so
                        // the pending command matches what the box shows.
                        if (iIpResposeLen < itxtChatWinLen)
                        {
                            if (sEnterdStr.Length > 0)
                            { sEnterdStr = sEnterdStr.Remove(sEnterdStr.Length - 1, 1); }
                            e.Handled = false;
                        }
                        else
                        {
                            e.Handled = true;
                        }
                    }
                    else if ((serialPort1 != null && serialPort1.IsOpen) || (cCommPort != null && cCommPort.IsOpen))
                    {
                        // Both sides drop every CR LF before comparing, since AddTextToTextBox
                        // trims a trailing CR LF from the box while mModemOP keeps every pair.
                        // Example: mModemOP "OK\r\nR>" leaves 4 characters; a box of "OK\r\nR>ab"
                        // leaves 6, so Backspace is allowed, while a box of "OK\r\nR>" leaves 4
                        // and it is blocked.
                        string strTemp = txtChatWindow.Text.Replace(sCrLf, "");
                        // This assignment removes Ctrl+C from mModemOP itself, not only from the
                        // copy being compared.
                        mModemOP = mModemOP.Replace(sCmdCtrlC, "");
                        string strResponse = mModemOP.Replace(sCrLf, "");

                        int ires = strResponse.Length;
                        if (ires < strTemp.Length)
                        {
                            if (sEnterdStr.Length > 0)
                            { sEnterdStr = sEnterdStr.Remove(sEnterdStr.Length - 1, 1); }
                            e.Handled = false;
                        }
                        else
                        {
                            e.Handled = true;
                        }
                    }
                }
                // Marking Ctrl+A handled keeps the TextBox from selecting all its text; the
                // character was already added to sEnterdStr above.
                if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.A))
                {
                    e.Handled = true;
                }
                // Acts only on Return, and only after the edits above have updated sEnterdStr.
                HandleCommunication(e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }


        /// <summary>
        /// Function to Scroll the TextBox while auto texts are added in the textbox
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">TextChangedEventArgs</param>
        private void txtChatWindow_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                // The text is saved as sTxtBoxPreviousData only when the caret sits at the end.
                if (txtChatWindow.Text.Length - 1 > 0 && txtChatWindow.CaretIndex > txtChatWindow.Text.Length - 1)
                {
                    sTxtBoxPreviousData = txtChatWindow.Text;
                }

                if (Response != null && Response != string.Empty)
                { iIpResposeLen = Response.Length; }

                ///Auto Scroll
                itxtChatWinLen = txtChatWindow.Text.Length;
                // Keeps the caret and the view at the end after every change, whether typed or
                // received; itxtChatWinLen has just been refreshed so the next key's checks use
                // the new length.
                txtChatWindow.SelectionStart = txtChatWindow.Text.Length;
                txtChatWindow.Focus();
                txtChatWindow.ScrollToEnd();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// Function to select background color
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">SelectionChangedEventArgs</param>
        private void cmbSystemColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Applies the chosen background colour through SelectBackground.
                SelectBackground();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// Function to Select CaptureSite 'ON' radio button
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void rdbBtnOn_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Shows the download controls only if they are hidden at the time.
                if (btnDownLoad.Visibility == Visibility.Hidden)
                {
                    lblDownload.Visibility = Visibility.Visible;
                    btnDownLoad.Visibility = Visibility.Visible;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Function to select "CaptureSite 'OFF' radio button
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void rdbBtnOff_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Hides the download controls while capture is Off.
                lblDownload.Visibility = Visibility.Hidden;
                btnDownLoad.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// Function to select font color
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbBoxFontColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Applies the chosen text colour through SelectForeground.
                SelectForeground();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");

            }
        }

        /// <summary>
        /// To Download the FSC Screen into a text file
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void btnDownLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Saves the current box text through DownloadFile.
                DownloadFile();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
                // The inner exception, when present, is shown in a second message box.
                if (ex.InnerException != null)
                {
                    MessageBox.Show(ex.InnerException.ToString(), "PhoenixSQL");
                }
            }
        }

        /// <summary>
        /// Function to enable connection buttons based on saved values and to bind the values
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">SelectionChangedEventArgs</param>
        private void comBoxSiteId_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The order matters: all three link buttons are enabled first, so the default link
                // that SelectConnectionInfo then applies can disable the others.
                EnableOrDisableRdbBtn();
                SelectConnectionInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// To enable the download button in the Uncheck event
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void rdbBtnOff_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Leaving Off re-enables the download button.
                if (!(btnDownLoad.IsEnabled))
                {
                    btnDownLoad.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");

            }
        }

        /// <summary>
        /// Function to select font size
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">SelectionChangedEventArgs</param>
        private void cmbBoxFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                // The size list holds ints, so the selected item's text converts straight back to
                // a size.
                txtChatWindow.FontSize = Convert.ToInt32(cmbBoxFontSize.SelectedItem.ToString());
                txtChatWindow.Focus();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// Disconnect the Conection if user clicks "Disconnect" button
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void lblDisconnect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closes any open link and resets the buttons and text box.
                Disconnect();

                // Refresh is allowed again only once disconnected.
                btnRefresh.IsEnabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "PhoenixSQL");
            }
        }

        /// <summary>
        /// To handle Spacebar and CTRL + C key events
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">KeyEventArgs</param>
        private void txtChatWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Space and Ctrl+C are acted on at key release, after the key-down handlers have
                // updated sEnterdStr.
                HandleSpacebarandBackSpace(e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "PhoenixSQL");
            }
        }

        /// <summary>
        /// To reload site
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Reloading rewrites SiteInfo.xml from the database.
            LoadSite();
            // Errors are reported straight away because ShowErrorMsg otherwise runs only when
            // content is first rendered.
            ShowErrorMsg();
        }

        /// <summary>
        /// To perform close activity by releasing resources.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing the window closes any open link.
            Disconnect();
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Reports LoadSite failures from construction once the window content is on screen.
            ShowErrorMsg();
        }

        private void ShowErrorMsg()
        {
            // Reports once, then clears both flags so the same failure is not shown again.
            if (isError)
            {
                // isExeError selects the message about reaching the SQL Server; any other failure
                // gets the message about site information.
                if (isExeError)
                {
                    MessageBox.Show("Cannot connect to the SQL Server. Please check the SQL Server has permission to access from this PC. Please contact IT Administrator.", "PhoenixSQL", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    isError = false;
                    isExeError = false;
                }
                else
                {
                    MessageBox.Show("Not able to retrieve recent site information. Please download Terminal Window again / contact admin.", "PhoenixSQL", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    isError = false;
                    isExeError = false;
                }
            }
        }

        public string ReadKeyValue(string sKeyName)
        {
            Microsoft.Win32.RegistryKey objRegistryKey = null;
            objRegistryKey = baseRegistryKey;
            // A missing subkey gives null, and an empty string is returned.
            Microsoft.Win32.RegistryKey objhSubKey = objRegistryKey.OpenSubKey(subKey);

            if (objhSubKey != null)
            {
                return objhSubKey.GetValue(sKeyName).ToString();
            }
            return string.Empty;
        }

        #region .........User Defined Methods ...........

        /// <summary>
        /// Function to handle spacebar and backspace functionalities
        /// </summary>
        /// <param name="e">KeyEventArgs</param>
        private void HandleSpacebarandBackSpace(KeyEventArgs e)
        {
            try
            {
                string strRead = string.Empty;

                ///Space Key
                if (e.Key == Key.Space)
                {
                    // Runs at key release, after the space has reached sEnterdStr and the box; the
                    // 300 ms pause happens on the UI thread before the text is read.
                    Thread.Sleep(300);
                    strRead = txtChatWindow.Text;
                    // When the trimmed text ends in '>', only what follows the last '>' counts,
                    // and that is empty once trimmed. Example: "R> " gives an empty strRead, so
                    // nothing is sent, while output such as "page 1 " without a '>' gives
                    // non-empty text, so the space is sent as a keypress.
                    if (txtChatWindow.Text.Trim().EndsWith(((">"))))
                    {
                        string temp = txtChatWindow.Text;
                        int index = temp.LastIndexOf('>');
                        strRead = temp.Substring(index + 1, temp.Length - 1 - index);
                        strRead = strRead.Trim();
                    }

                    // Only a space typed on its own is sent as a key; a space inside a command
                    // stays in sEnterdStr until Return.
                    if (sEnterdStr == " " && strRead.Length > 0)
                    {
                        if (radBtnTCPIP.IsChecked == true && m_clientSocket.Connected)
                        {
                            // Send("") writes only the writer's line ending over the socket.
                            Send("");
                            sEnterdStr = string.Empty;
                        }
                        else if (radBtnModem.IsChecked == true && radBtnModem.IsChecked == true)
                        {
                            ///User clicked "CTRL + C" events to send Break Command

                            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
                            {
                                if (m_clientSocket.Connected)
                                {
                                    Send((Convert.ToChar(3)).ToString());
                                }
                                else if (serialPort1.IsOpen == true)
                                {
                                    SendModemCommand(Convert.ToChar(3).ToString());
                                    MoveDown();
                                }
                            }
                            else if (e.Key == Key.Space)
                            {
                                ///Pause the Process  
                                if (serialPort1.IsOpen)
                                {
                                    // Each lone space on the modem link flips sIsBreak, which
                                    // Modem checks to stop replaying dial output.
                                    if (sIsBreak == true)
                                    {
                                        sIsBreak = false;
                                    }
                                    else
                                    {
                                        sIsBreak = true;
                                    }
                                    if (serialPort1.IsOpen == true)
                                    {
                                        // SendModemCommand turns a single space into a lone CR.
                                        SendModemCommand(" ");
                                    }
                                    MoveDown();
                                }
                            }
                            else
                            {
                                SendModemCommand(" ");
                                MoveDown();
                                sEnterdStr = string.Empty;
                            }
                        }
                        else if (rdbBtnCOM.IsChecked == true)
                        {
                            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
                            {
                                if (cCommPort.IsOpen)
                                {
                                    SendCOMCommand(Convert.ToChar(3).ToString());
                                    MoveDown();
                                }
                            }
                            else if (e.Key == Key.Space)
                            {
                                ///Pause the Process  
                                if (cCommPort.IsOpen)
                                {
                                    // SendCOMCommand also turns a single space into a lone CR.
                                    SendCOMCommand(" ");
                                    MoveDown();
                                }
                            }
                            else
                            {
                                SendCOMCommand(" ");
                                MoveDown();
                                sEnterdStr = string.Empty;
                            }
                        }

                        // The space has been used as a keypress, so sEnterdStr starts empty;
                        // bIsQuit records that a lone space was sent.
                        sEnterdStr = string.Empty;
                        bIsQuit = true;
                    }
                    else
                    {
                        bIsQuit = false;
                    }
                }
                ///User clicked CTRL + C events
                if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.C))
                {
                    // Ctrl+C sends char 3 on the first open link found, checked in the order
                    // socket, modem, COM.
                    if (m_clientSocket != null && m_clientSocket.Connected)
                    {
                        Send((Convert.ToChar(3)).ToString());
                    }
                    else if (serialPort1 != null && serialPort1.IsOpen == true)
                    {
                        SendModemCommand(Convert.ToChar(3).ToString());
                        MoveDown();
                    }
                    else if (cCommPort != null && cCommPort.IsOpen == true)
                    {
                        SendCOMCommand(Convert.ToChar(3).ToString());
                        MoveDown();
                    }
                }


                // Keeps typing at the end of the text.
                txtChatWindow.SelectionStart = txtChatWindow.Text.Length;
                txtChatWindow.Focus();

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// To handle normal characters typed in "PassThrough Mode" from KeyBoard
        /// </summary>
        /// <param name="e">KeyEventArgs</param>
        public static int iPassThroughAsciiValue = 0;
        /// <summary>
        /// Maps a key to the text it types by reading the name of its Key value rather than the
        /// character the TextBox receives. A Key name always starts with a letter, so the range
        /// test passes for every key and the branches below choose the output. Examples: D5 gives
        /// "5", NumPad3 gives "3", Oem2 gives "/" or "?" with Shift, and A gives "a" or "A";
        /// Return, Back, Space and Tab match no branch and add nothing.
        /// </summary>
        private void FilterFSCCommand(KeyEventArgs e)
        {
            try
            {
                // Reset first, then overwritten below with the code of the key name's first
                // character.
                iPassThroughAsciiValue = 0;
                sInputChar = (e.Key).ToString();
                char[] sInputCharArray = sInputChar.ToCharArray();
                sInputStr = (e.Key).ToString();
                if (sInputCharArray.Count<char>() > 0)
                {
                    char charVal = sInputCharArray[0];
                    int iAsciiValue = Convert.ToInt32(charVal);
                    // Stores that code, e.g. 67 for Key.C; the next PreviewKeyDown with Ctrl held
                    // subtracts 64 from it when pass-through is on.
                    iPassThroughAsciiValue = iAsciiValue;
                    string sTmp = (e.Key).ToString();
                    // Each processed key clears the Return prefix.
                    sPasThrCmd = "";
                    if ((iAsciiValue >= 48 && iAsciiValue <= 57) || (iAsciiValue >= 65 && iAsciiValue <= 90) || (iAsciiValue >= 97 && iAsciiValue <= 122))
                    {
                        if (iAsciiValue != 127 && iAsciiValue != 32 && iAsciiValue != 27 && iAsciiValue != 13 && iAsciiValue != 8 && iAsciiValue != 9 && iAsciiValue != 0)
                        {
                            // Names containing these words enter this branch, where only the Oem
                            // punctuation keys add a character, with Shift forms following the US
                            // layout; "Right" and "Left" also match modifier keys such as
                            // LeftShift and RightCtrl, so those add nothing.
                            if (sTmp.Contains("Tab") || sTmp.Contains("Right") || sTmp.Contains("Left") || sTmp.Contains("LWin") || sTmp.Contains("System") || sTmp.Contains("Apps") || sTmp.Contains("Capital") || sTmp.Contains("Escape") || sTmp.Contains("Oem"))
                            {
                                if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem3)
                                { sEnterdStr = sEnterdStr + "~"; }

                                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemMinus)
                                { sEnterdStr = sEnterdStr + "_"; }

                                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemPlus)
                                { sEnterdStr = sEnterdStr + "+"; }

                                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem4)
                                { sEnterdStr = sEnterdStr + "{"; }

                                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem6)
                                { sEnterdStr = sEnterdStr + "}"; }

                                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem5)
                                { sEnterdStr = sEnterdStr + "|"; }

                                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem1)
                                { sEnterdStr = sEnterdStr + ":"; }

                                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem7)
                                { sEnterdStr = sEnterdStr + "\""; }

                                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemComma)
                                { sEnterdStr = sEnterdStr + "<"; }

                                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemPeriod)
                                { sEnterdStr = sEnterdStr + ">"; }

                                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem2)
                                { sEnterdStr = sEnterdStr + "?"; }


                                else if (e.Key == Key.Oem3)
                                { sEnterdStr = sEnterdStr + "`"; }

                                else if (e.Key == Key.OemMinus)
                                { sEnterdStr = sEnterdStr + "-"; }

                                else if (e.Key == Key.OemPlus)
                                { sEnterdStr = sEnterdStr + "="; }

                                else if (e.Key == Key.Oem4)
                                { sEnterdStr = sEnterdStr + "["; }

                                else if (e.Key == Key.Oem6)
                                { sEnterdStr = sEnterdStr + "]"; }

                                else if (e.Key == Key.Oem5)
                                { sEnterdStr = sEnterdStr + "\\"; }

                                else if (e.Key == Key.Oem1)
                                { sEnterdStr = sEnterdStr + ";"; }

                                else if (e.Key == Key.Oem7)
                                { sEnterdStr = sEnterdStr + "'"; }

                                else if (e.Key == Key.OemComma)
                                { sEnterdStr = sEnterdStr + ","; }

                                else if (e.Key == Key.OemPeriod)
                                { sEnterdStr = sEnterdStr + "."; }

                                else if (e.Key == Key.Oem2)
                                { sEnterdStr = sEnterdStr + "/"; }
                            }
                            else if ((e.Key == Key.D0) || (e.Key == Key.D1) || (e.Key == Key.D2) || (e.Key == Key.D3) || (e.Key == Key.D4) || (e.Key == Key.D5) || (e.Key == Key.D6) || (e.Key == Key.D7) || (e.Key == Key.D8) || (e.Key == Key.D9))
                            {
                                // Removing "D" turns D0 to D9 into their digit, e.g. D7 gives "7".
                                sEnterdStr = sEnterdStr + (e.Key).ToString().Replace("D", "");
                            }
                            else if ((e.Key == Key.NumPad0) || (e.Key == Key.NumPad1) || (e.Key == Key.NumPad2) || (e.Key == Key.NumPad3) || (e.Key == Key.NumPad4) || (e.Key == Key.NumPad5) || (e.Key == Key.NumPad6) || (e.Key == Key.NumPad7) || (e.Key == Key.NumPad8) || (e.Key == Key.NumPad9) || (e.Key == Key.Decimal) || (e.Key == Key.Divide) || (e.Key == Key.Multiply) || (e.Key == Key.Subtract) || (e.Key == Key.Add))
                            {
                                // Numpad operators are spelled out by name and replaced by their
                                // symbol; the numpad digits lose the "NumPad" prefix, e.g. NumPad4
                                // gives "4".
                                if ((e.Key == Key.Decimal) || (e.Key == Key.Divide) || (e.Key == Key.Multiply) || (e.Key == Key.Subtract) || (e.Key == Key.Add))
                                {
                                    if (e.Key == Key.Decimal)
                                    { sEnterdStr = sEnterdStr + (e.Key).ToString().Replace("Decimal", "."); }

                                    else if (e.Key == Key.Divide)
                                    { sEnterdStr = sEnterdStr + (e.Key).ToString().Replace("Divide", "/"); }

                                    else if (e.Key == Key.Multiply)
                                    { sEnterdStr = sEnterdStr + (e.Key).ToString().Replace("Multiply", "*"); }

                                    else if (e.Key == Key.Subtract)
                                    { sEnterdStr = sEnterdStr + (e.Key).ToString().Replace("Subtract", "-"); }

                                    else if (e.Key == Key.Add)
                                    { sEnterdStr = sEnterdStr + (e.Key).ToString().Replace("Add", "+"); }
                                }
                                else
                                { sEnterdStr = sEnterdStr + (e.Key).ToString().Replace("NumPad", ""); }
                            }
                            else if ((((((((((((((((((((((((((((e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.A) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.B)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.C)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.E)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.F)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.G)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.N)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.V)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.H)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.O)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.W)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.I)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.P)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.X)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.J)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Q)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Y)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.K)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.S)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Z)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.L)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.T)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.R)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.M)) || (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.U))))
                            {
                                // With Shift held, the key name itself is already the capital
                                // letter.
                                sEnterdStr = sEnterdStr + (e.Key).ToString();
                            }
                            else if (e.Key == Key.A || e.Key == Key.B || e.Key == Key.C || e.Key == Key.D || e.Key == Key.E || e.Key == Key.F || e.Key == Key.G || e.Key == Key.N || e.Key == Key.V || e.Key == Key.H || e.Key == Key.O || e.Key == Key.W || e.Key == Key.I || e.Key == Key.P || e.Key == Key.X || e.Key == Key.J || e.Key == Key.Q || e.Key == Key.Y || e.Key == Key.K || e.Key == Key.S || e.Key == Key.Z || e.Key == Key.L || e.Key == Key.T || e.Key == Key.R || e.Key == Key.M || e.Key == Key.U)
                            {
                                // Sleeps 200 ms on the UI thread before reading Caps Lock; the
                                // letter stays upper case only when the Caps Lock state equals
                                // exactly Toggled, otherwise it is lowered.
                                Thread.Sleep(200);
                                if (Keyboard.GetKeyStates(Key.CapsLock) == KeyStates.Toggled)
                                {
                                    sEnterdStr = sEnterdStr + (e.Key).ToString();
                                }
                                else
                                {
                                    sEnterdStr = sEnterdStr + (e.Key).ToString().ToLower();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Builds onto sEnterdStr from Shift symbols, digits and numpad keys in one chain, then
        /// checks unshifted punctuation in a second chain that is tested for every key.
        /// </summary>
        private void HandleSpecialCharacters(KeyEventArgs e)
        {
            try
            {
                ///Special Characters
                if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem3)
                { sEnterdStr = sEnterdStr + "~"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemMinus)
                { sEnterdStr = sEnterdStr + "_"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemPlus)
                { sEnterdStr = sEnterdStr + "+"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem4)
                { sEnterdStr = sEnterdStr + "{"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem6)
                { sEnterdStr = sEnterdStr + "}"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem5)
                { sEnterdStr = sEnterdStr + "|"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem1)
                { sEnterdStr = sEnterdStr + ":"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem7)
                { sEnterdStr = sEnterdStr + "\""; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemComma)
                { sEnterdStr = sEnterdStr + "<"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemPeriod)
                { sEnterdStr = sEnterdStr + ">"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem2)
                { sEnterdStr = sEnterdStr + "?"; }

                /// Shift + D0 ')'

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D0)
                { sEnterdStr = sEnterdStr + ")"; }

                else if ((Keyboard.Modifiers == ModifierKeys.Shift) && (e.Key == Key.Apps))
                { sEnterdStr = sEnterdStr + "!"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D2)
                { sEnterdStr = sEnterdStr + "@"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D3)
                { sEnterdStr = sEnterdStr + "#"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D4)
                { sEnterdStr = sEnterdStr + "$"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D5)
                { sEnterdStr = sEnterdStr + "%"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D6)
                { sEnterdStr = sEnterdStr + "^"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D7)
                { sEnterdStr = sEnterdStr + "&"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D8)
                { sEnterdStr = sEnterdStr + "*"; }

                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D9)
                { sEnterdStr = sEnterdStr + "("; }

                else if ((e.Key == Key.D0) || (e.Key == Key.D1) || (e.Key == Key.D2) || (e.Key == Key.D3) || (e.Key == Key.D4) || (e.Key == Key.D5) || (e.Key == Key.D6) || (e.Key == Key.D7) || (e.Key == Key.D8) || (e.Key == Key.D9))
                {
                    sEnterdStr = sEnterdStr + (e.Key).ToString().Replace("D", "");
                }
                else if ((e.Key == Key.NumPad0) || (e.Key == Key.NumPad1) || (e.Key == Key.NumPad2) || (e.Key == Key.NumPad3) || (e.Key == Key.NumPad4) || (e.Key == Key.NumPad5) || (e.Key == Key.NumPad6) || (e.Key == Key.NumPad7) || (e.Key == Key.NumPad8) || (e.Key == Key.NumPad9) || (e.Key == Key.Decimal) || (e.Key == Key.Divide) || (e.Key == Key.Multiply) || (e.Key == Key.Subtract) || (e.Key == Key.Add))
                {
                    if ((e.Key == Key.Decimal) || (e.Key == Key.Divide) || (e.Key == Key.Multiply) || (e.Key == Key.Subtract) || (e.Key == Key.Add))
                    {
                        if (e.Key == Key.Decimal)
                        { sEnterdStr = sEnterdStr + (e.Key).ToString().Replace("Decimal", "."); }

                        else if (e.Key == Key.Divide)
                        { sEnterdStr = sEnterdStr + (e.Key).ToString().Replace("Divide", "/"); }

                        else if (e.Key == Key.Multiply)
                        { sEnterdStr = sEnterdStr + (e.Key).ToString().Replace("Multiply", "*"); }

                        else if (e.Key == Key.Subtract)
                        { sEnterdStr = sEnterdStr + (e.Key).ToString().Replace("Subtract", "-"); }

                        else if (e.Key == Key.Add)
                        { sEnterdStr = sEnterdStr + (e.Key).ToString().Replace("Add", "+"); }
                    }
                    else
                    { sEnterdStr = sEnterdStr + (e.Key).ToString().Replace("NumPad", ""); }
                }

                // This second chain runs independently of the one above.
                if (e.Key == Key.Oem3)
                { sEnterdStr = sEnterdStr + "`"; }

                else if (e.Key == Key.OemMinus)
                { sEnterdStr = sEnterdStr + "-"; }

                else if (e.Key == Key.OemPlus)
                { sEnterdStr = sEnterdStr + "="; }

                else if (e.Key == Key.Oem4)
                { sEnterdStr = sEnterdStr + "["; }

                else if (e.Key == Key.Oem6)
                { sEnterdStr = sEnterdStr + "]"; }

                else if (e.Key == Key.Oem5)
                { sEnterdStr = sEnterdStr + "\\"; }

                else if (e.Key == Key.Oem1)
                { sEnterdStr = sEnterdStr + ";"; }

                else if (e.Key == Key.Oem7)
                { sEnterdStr = sEnterdStr + "'"; }

                else if (e.Key == Key.OemComma)
                { sEnterdStr = sEnterdStr + ","; }

                else if (e.Key == Key.OemPeriod)
                { sEnterdStr = sEnterdStr + "."; }

                else if (e.Key == Key.Oem2)
                { sEnterdStr = sEnterdStr + "/"; }
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// To initialize Colors and fonts
        /// </summary>
        public void FontsAndColors()
        {
            try
            {
                // One list feeds both colour boxes; its names have to match the cases in
                // SelectBackground and SelectForeground.
                List<string> lstColor = new List<string>();
                lstColor.Add("Black");
                lstColor.Add("Blue");
                lstColor.Add("Brown");
                lstColor.Add("Green");
                lstColor.Add("Navy Blue");
                lstColor.Add("Olive");
                lstColor.Add("Pink");
                lstColor.Add("Red");
                lstColor.Add("Salmon");
                lstColor.Add("Violet");
                lstColor.Add("White");
                lstColor.Add("Yellow");
                cmbSystemColor.ItemsSource = lstColor;
                // Index 0 (Black) for the background and index 10 (White) for the text.
                cmbSystemColor.SelectedIndex = 0;
                cmbBoxFontColor.ItemsSource = lstColor;
                cmbBoxFontColor.SelectedIndex = 10;
                List<int> lstFontSize = new List<int>();
                lstFontSize.Add(10);
                lstFontSize.Add(11);
                lstFontSize.Add(12);
                lstFontSize.Add(13);
                lstFontSize.Add(14);
                lstFontSize.Add(15);
                cmbBoxFontSize.ItemsSource = lstFontSize;
                // Index 2 selects size 12.
                cmbBoxFontSize.SelectedIndex = 2;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// Redraws the box from the whole of Response; called after every socket read and once from
        /// a separate thread at connect time.
        /// </summary>
        private void Cuenta()
        {
            SetText(Response);
        }
        /// <summary>
        /// Replaces the whole box text with value rather than appending, so each call from Cuenta
        /// shows the full accumulated Response. Nothing happens unless isStop is false and the
        /// socket is connected, so a serial-only connection sees no change.
        /// </summary>
        public void SetText(string value)
        {
            if (isStop == false && m_clientSocket.Connected)
            {
                // The 200 ms pause runs on the calling thread before the UI is touched.
                Thread.Sleep(200);
                Dispatcher dispatcher = Application.Current.Dispatcher;
                // Priority 9 is DispatcherPriority.Normal; Invoke waits until the update has run
                // on the UI thread.
                int iDispatcherPriority = 9;
                dispatcher.Invoke((DispatcherPriority)iDispatcherPriority, (ThreadStart)delegate ()
                {
                    txtChatWindow.Text = value;
                    // Keeps the raw text before control characters are blanked.
                    sTxtChatWinDataWithoutReplaceTxt = value;
                    // Backspace, Ctrl+C, Ctrl+A and bell each become a space one for one, so the
                    // box length still equals Response's length, which the Backspace check relies
                    // on.
                    txtChatWindow.Text = txtChatWindow.Text.Replace(sBackSpace, " ");
                    txtChatWindow.Text = txtChatWindow.Text.Replace(sCmdCtrlC, " ");
                    txtChatWindow.Text = txtChatWindow.Text.Replace(sSTART_STRING, " ");
                    txtChatWindow.Text = txtChatWindow.Text.Replace(Convert.ToChar(7).ToString(), " ");
                });
            }
        }
        public string FormatRecvMessage(string sData)
        {
            string[] Values;
            try
            {
                char[] delimiterChars = { '@' };
                // Markers go in at line breaks before CR and LF are spelled out, since afterwards
                // no raw CR LF remains to find.
                sData = sData.Replace(sCrLf, "\r\n@");

                sData = sData.Replace("\r", sCrAscii).Replace("\n", sLfAscii).Replace(sCmdCtrlC, sCmdCtrlCAscii).Replace(sSTART_STRING, sCtrlAAscii);
                sData = sData.Replace(sBackSpace, sBackSpaceAscii);
                Values = sData.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                sData = string.Empty;
                foreach (string s in Values)
                {
                    sData += s;
                }
                return sData;
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        #region .........Modem Process Code ...........

        /// <summary>
        /// Appends to the box through the dispatcher, so it can be called from any thread.
        /// </summary>
        public void SetModemText(string value)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
            {
                txtChatWindow.Text += value;
            });
        }

        /// <summary>
        /// For a non-empty argument, appends the decimal text of 0 through 9999, one dispatcher
        /// call per number.
        /// </summary>
        public void RefereshModemStrOnTxtBox(object s)
        {
            if (s != null && s != String.Empty)
            {
                for (int i = 0; i < 10000; i++)
                {
                    this.SetModemText(i.ToString());
                }
            }
        }
        public void Modem1(object s)
        {
            // Starts newThread1 only when it is not running; a thread that has already finished
            // cannot be started again and Start throws.
            if (!newThread1.IsAlive)
                newThread1.Start("");
        }
        public void Modem(object s)
        {
            // Replays strData split on '\n'; the pieces are appended without the '\n', so "A\nB"
            // adds "AB" to the box.
            string[] arry = strData.Split(new char[] { '\n' });
            for (int i = 0; i <= arry.Length - 1; i++)
            {
                // A lone space on the modem link sets sIsBreak, which stops the replay here and
                // clears the flag for the next run.
                if (sIsBreak == true)
                {
                    sIsBreak = false;
                    return;
                }
                // Each piece is appended through the dispatcher, then Refresh lets it render
                // before the next.
                this.SetValues(arry[i].ToString());
                this.Refresh();
            }

        }
        /// <summary>
        /// Appends through the dispatcher at Normal priority and waits for it.
        /// </summary>
        private void SetValues(string str)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
            {
                txtChatWindow.Text += str;
            });
        }
        #endregion

        /// <summary>
        /// TCPIP connection
        /// </summary>
        /// <param name="sIpAddress">string</param>
        /// <param name="sPortNo">string</param>
        private void TCPIPConnect(string sIpAddress, string sPortNo)
        {
            try
            {
                // A fresh socket for each attempt, since a closed Socket cannot be reused.
                m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPAddress hostadd;
                // A host name is resolved by DNS, and the first IPv4 address returned is used.
                if (!IPAddress.TryParse(sIpAddress, out hostadd))
                {
                    hostadd = Dns.GetHostEntry(sIpAddress).AddressList.First(a => a.AddressFamily == AddressFamily.InterNetwork);
                }
                else
                {
                    hostadd = IPAddress.Parse(sIpAddress);
                }
                // A non-numeric port makes Convert.ToInt32 throw; like a SocketException, it
                // propagates to the Connect click handler.
                int Port = Convert.ToInt32(sPortNo);


                IPEndPoint EPhost = new IPEndPoint(hostadd, Port);

                txtChatWindow.Text = "";
                if (m_clientSocket.Connected)
                {
                    m_clientSocket.Shutdown(SocketShutdown.Both);
                    m_clientSocket.Close();
                }

                if (!m_clientSocket.IsBound)
                {
                    // Connect blocks the calling thread, here the UI thread, until it connects or
                    // fails.
                    m_clientSocket.Connect(EPhost);
                }
                // A short pause before the first write.
                Thread.Sleep(100);
                if (m_clientSocket.Connected)
                {
                    // Send writes "\r" with WriteLine, so the device gets CR followed by CR LF;
                    // WaitForData then starts the receive chain that keeps the box updated.
                    Send("\r");
                    WaitForData();
                }
            }

            catch (SocketException ex)
            {
                throw;
            }
            finally
            {
                // Runs on success and failure alike, setting the buttons from whether the socket
                // ended up connected.
                if (m_clientSocket.Connected)
                {
                    lblConnect.IsEnabled = false;
                    SetDeActiveImgToConnBtn();
                    lblDisconnect.IsEnabled = true;
                    SetActiveImgToDisConnBtn();
                }
                else
                {
                    lblConnect.IsEnabled = true;
                    SetActiveImgToConnBtn();
                    lblDisconnect.IsEnabled = false;
                    SetDeActiveImgToDisConnBtn();
                }
            }
        }

        /// <summary>
        /// Function to send a command over TCP/IP
        /// </summary>
        /// <param name="cmd">Object</param>
        private void Send(string cmd)
        {
            // Each call wraps the socket in a new NetworkStream and StreamWriter; WriteLine
            // appends the line ending, so Send("ver") puts "ver\r\n" on the wire, and Flush pushes
            // it out at once.
            try
            {
                String sText = cmd;
                // Records the command for sTempTcpIpCmd.
                sTempTcpIpCmd = cmd;
                NetworkStream networkStream = new NetworkStream(m_clientSocket);
                System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(networkStream);
                streamWriter.WriteLine(sText);
                streamWriter.Flush();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Completes one BeginReceive on a thread-pool thread: it decodes the bytes as UTF-8,
        /// appends them to Response, redraws the box through Cuenta and re-arms with WaitForData,
        /// so each read schedules the next.
        /// </summary>
        private void OnDataReceived(IAsyncResult asyn)
        {
            try
            {
                // The SocketPacket that WaitForData passed as state carries the socket and the
                // buffer the bytes landed in.
                SocketPacket theSockId = (SocketPacket)asyn.AsyncState;
                int iRx = theSockId.thisSocket.EndReceive(asyn);
                // A zero-byte receive means the remote side closed the connection, which ends the
                // receive chain.
                if (iRx == 0)
                {
                    return;
                }
                char[] chars = new char[iRx];

                System.Text.Decoder d = System.Text.Encoding.UTF8.GetDecoder();
                // Only the iRx bytes actually received are decoded.
                int charLen = d.GetChars(theSockId.dataBuffer, 0, iRx, chars, 0);
                String szData = new System.String(chars);
                // The 200 ms pause runs on the receive thread before the text is used.
                Thread.Sleep(200);
                if (szData.Length >= 4)
                {
                    // Example: a packet "\bN\r\nR>" becomes "\r\nR>"; packets shorter than four
                    // characters skip the check.
                    if ((szData.Substring(0, 4) == sBackSpace + "N" + sCrLf) == true)
                    {
                        szData = szData.Replace(sBackSpace + "N" + sCrLf, sCrLf);
                    }
                }

                // Response keeps growing across packets; it is never trimmed here.
                Response += szData;

                // sData receives the whole of Response each time, not just the new piece.
                sData += Response;
                // Redraws the box from the full Response through SetText.
                this.Cuenta();
                // Re-arming after each packet keeps the chain going until a zero-byte read or an
                // exception ends it.
                WaitForData();
            }
            catch (ObjectDisposedException)
            {
                // Closing the socket from Disconnect makes the pending read end here, which stops
                // the chain.
                System.Diagnostics.Debugger.Log(0, "1", "\nOnDataReceived: Socket has been closed\n");
            }
            catch
            {
            }
        }

        private void WaitForData()
        {
            try
            {
                // The callback delegate is built once and reused for every read.
                if (m_pfnCallBack == null)
                {
                    m_pfnCallBack = new AsyncCallback(OnDataReceived);
                }
                // A new SocketPacket per read carries the current socket and a fresh 4096-byte
                // buffer to OnDataReceived through AsyncState, so a read never shares its buffer
                // with the next.
                SocketPacket theSocPkt = new SocketPacket();
                theSocPkt.thisSocket = m_clientSocket;
                m_result = m_clientSocket.BeginReceive(theSocPkt.dataBuffer
                                        , 0, theSocPkt.dataBuffer.Length
                                        , SocketFlags.None
                                        , m_pfnCallBack
                                        , theSocPkt);
            }

            catch
            {

                throw;
            }
        }

        /// <summary>
        /// Function to set FSC output
        /// </summary>
        /// <param name="value">string</param>
        public void SetFSCOutPut(string value)
        {
            // Splits sData into lines and passes each to SetText while isStop is false; since
            // SetText replaces the whole text, the last line passed is what remains shown.
            string[] FSCSaveData = sData.Split(new char[] { '\n' });


            if (!(isStop))
            {
                for (int i = 0; i <= FSCSaveData.Length - 1; i++)
                {
                    if (!(isStop))
                    {
                        this.SetText(FSCSaveData[i].ToString());
                    }
                    else
                    {
                        // Loops without sleeping on the calling thread until isStop is cleared by
                        // a Return.
                        do { } while (isStop);
                    }
                    // sData is emptied after each line's iteration.
                    sData = string.Empty;
                }
            }
        }

        /// <summary>
        /// To handle normal "Enter" command functionality
        /// </summary>
        /// <param name="e">KeyEventsArgs</param>
        private void HandleCommunication(KeyEventArgs e)
        {
            try
            {
                // Only Return sends; clearing isStop lets socket output be displayed again.
                if (e.Key == Key.Return)
                {
                    isStop = false;
                    string strActualString = txtChatWindow.Text;
                    // The last line of the box, the text after the final '\n', decides which
                    // branch sends the command.
                    string[] strarry = strActualString.Split(new char[] { '\n' });
                    // A last line containing "r>" or "R>", the main password prompt or the
                    // pass-through banner takes the prompt branch, e.g. "R>ver"; anything else
                    // takes the branch below.
                    if (strarry[strarry.Length - 1].ToString().Contains("r>") || strarry[strarry.Length - 1].ToString().Contains("R>") || strarry[strarry.Length - 1].ToString().Contains("ENTER MAIN PASSWORD") || strarry[strarry.Length - 1].ToString().Contains("PASSTHRU TERMINAL MODE ENABLED ([ctrl][Z] to disable)"))
                    {
                        // Removes any literal "System" text from the command before sending.
                        sEnterdStr = sEnterdStr.Replace("System", "");
                        if (radBtnTCPIP.IsChecked == true)
                        {
                            if (m_clientSocket.Connected)
                            {
                                // Over TCP the prefix and the typed command go out as one line.
                                Send(sPasThrCmd + sEnterdStr);
                                sEnterdStr = string.Empty;
                            }
                        }
                        else if (radBtnModem.IsChecked == true)
                        {
                            ///User clicked the "Enter" Key to send Commands
                            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
                            {
                                if (m_clientSocket.Connected)
                                {
                                    Send((Convert.ToChar(3)).ToString());
                                }
                                else if (serialPort1.IsOpen == true)
                                {
                                    SendModemCommand(Convert.ToChar(3).ToString());
                                    MoveDown();
                                }
                            }
                            else
                            {
                                // On the modem link the prompt branch also sends the prefix.
                                SendModemCommand(sPasThrCmd + sEnterdStr);
                                MoveDown();
                                sEnterdStr = string.Empty;
                            }
                        }
                        else if (rdbBtnCOM.IsChecked == true)
                        {
                            ///User clicked the "Enter" Key to send Commands
                            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
                            {
                                if (m_clientSocket.Connected)
                                {
                                    Send((Convert.ToChar(3)).ToString());
                                }
                                else if (serialPort1.IsOpen == true)
                                {
                                    SendModemCommand(Convert.ToChar(3).ToString());
                                    MoveDown();
                                }
                                else if (cCommPort.IsOpen)
                                {
                                    SendCOMCommand(Convert.ToChar(3).ToString());
                                    MoveDown();
                                }
                            }
                            else
                            {
                                // On the COM link the prompt branch also sends the prefix.
                                SendCOMCommand(sPasThrCmd + sEnterdStr);
                                MoveDown();
                                sEnterdStr = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        // Outside a recognised prompt, "System" and char 4 are removed first.
                        sEnterdStr = sEnterdStr.Replace("System", "");
                        sEnterdStr = sEnterdStr.Replace("\u0004", "");
                        // A command containing "pass" in any letter case also loses its '>'
                        // characters.
                        if (sEnterdStr.ToLower().Contains("pass"))
                        {
                            sEnterdStr = sEnterdStr.Replace(">", "");
                        }
                        // TCP sends with the prefix in this branch as well.
                        if (radBtnTCPIP.IsChecked == true && m_clientSocket.Connected)
                        {
                            Send(sPasThrCmd + sEnterdStr);
                            sEnterdStr = string.Empty;
                        }
                        else if (radBtnModem.IsChecked == true)
                        {
                            ///User clicked the "Enter" Key to send Commands
                            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
                            {
                                if (m_clientSocket.Connected)
                                {
                                    Send((Convert.ToChar(3)).ToString());
                                }
                                else if (serialPort1.IsOpen == true)
                                {
                                    SendModemCommand(Convert.ToChar(3).ToString());
                                    MoveDown();
                                }
                            }
                            else
                            {
                                // Outside a recognised prompt the modem and COM links send the
                                // command without the prefix.
                                SendModemCommand(sEnterdStr);
                                MoveDown();
                                sEnterdStr = string.Empty;
                            }
                        }
                        else if (rdbBtnCOM.IsChecked == true)
                        {
                            ///User clicked the "Enter" Key to send Commands
                            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
                            {
                                if (m_clientSocket.Connected)
                                {
                                    Send((Convert.ToChar(3)).ToString());
                                }
                                else if (serialPort1.IsOpen == true)
                                {
                                    SendModemCommand(Convert.ToChar(3).ToString());
                                    MoveDown();
                                }
                                else if (cCommPort.IsOpen)
                                {
                                    SendCOMCommand(Convert.ToChar(3).ToString());
                                    MoveDown();
                                }
                            }
                            else
                            {
                                ///User clicked the "Enter" Key to send Commands
                                SendCOMCommand(sEnterdStr);
                                MoveDown();
                                sEnterdStr = string.Empty;
                            }
                        }
                        // The command is cleared whichever link was used.
                        sEnterdStr = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Function to select background color
        /// </summary>
        private void SelectBackground()
        {
            try
            {
                // Names outside the cases leave the background unchanged; "Navy Blue" maps to
                // Brushes.Navy.
                switch (cmbSystemColor.SelectedItem.ToString())
                {
                    case "Black":
                        txtChatWindow.Background = Brushes.Black;
                        break;

                    case "Red":
                        txtChatWindow.Background = System.Windows.Media.Brushes.Red;
                        break;

                    case "Blue":
                        txtChatWindow.Background = Brushes.Blue;
                        break;

                    case "Green":
                        txtChatWindow.Background = Brushes.Green;
                        break;

                    case "Yellow":
                        txtChatWindow.Background = Brushes.Yellow;
                        break;

                    case "Brown":
                        txtChatWindow.Background = Brushes.Brown;
                        break;

                    case "Navy Blue":
                        txtChatWindow.Background = Brushes.Navy;
                        break;

                    case "Olive":
                        txtChatWindow.Background = Brushes.Olive;
                        break;

                    case "Pink":
                        txtChatWindow.Background = Brushes.Pink;
                        break;

                    case "Salmon":
                        txtChatWindow.Background = Brushes.Salmon;
                        break;

                    case "Violet":
                        txtChatWindow.Background = Brushes.Violet;
                        break;

                    case "White":
                        txtChatWindow.Background = Brushes.White;
                        break;
                }
                txtChatWindow.Focus();
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Function  to select foreground color
        /// </summary>
        private void SelectForeground()
        {
            try
            {
                // Names outside the cases leave the text colour unchanged; "Navy Blue" maps to
                // Brushes.Navy.
                switch (cmbBoxFontColor.SelectedItem.ToString())
                {
                    case "Black":
                        txtChatWindow.Foreground = Brushes.Black;
                        break;

                    case "Red":
                        txtChatWindow.Foreground = Brushes.Red;
                        break;

                    case "Green":
                        txtChatWindow.Foreground = Brushes.Green;
                        break;

                    case "Yellow":
                        txtChatWindow.Foreground = Brushes.Yellow;
                        break;

                    case "Brown":
                        txtChatWindow.Foreground = Brushes.Brown;
                        break;

                    case "Navy Blue":
                        txtChatWindow.Foreground = Brushes.Navy;
                        break;

                    case "Olive":
                        txtChatWindow.Foreground = Brushes.Olive;
                        break;

                    case "Pink":
                        txtChatWindow.Foreground = Brushes.Pink;
                        break;

                    case "Salmon":
                        txtChatWindow.Foreground = Brushes.Salmon;
                        break;

                    case "Violet":
                        txtChatWindow.Foreground = Brushes.Violet;
                        break;

                    case "Blue":
                        txtChatWindow.Foreground = Brushes.Blue;
                        break;

                    case "White":
                        txtChatWindow.Foreground = Brushes.White;
                        break;
                }
                txtChatWindow.Focus();
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Function to load the SiteIds
        /// </summary>
        private void LoadSiteID()
        {
            try
            {
                // Inserts a "Please select" row with a null SiteId at the top of dsSite's first
                // table and binds it to the site list.
                if (dsSite.Tables.Count > 0 && dsSite.Tables[0].Rows.Count > 0)
                {
                    DataTable dtSite = dsSite.Tables[0];
                    DataRow workRow = dtSite.NewRow();
                    workRow["SiteId"] = DBNull.Value;
                    workRow["ShortName"] = "Please select";
                    dtSite.Rows.InsertAt(workRow, 0);
                    comBoxSiteId.DataContext = dtSite.DefaultView;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// To Download captured screens of the FSC in a file
        /// </summary>
        private void DownloadFile()
        {
            try
            {
                // The Windows Forms folder dialog chooses only the folder; the file name is always
                // FSC.txt.
                Forms.FolderBrowserDialog folderDlg = new Forms.FolderBrowserDialog();
                if (folderDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // StreamWriter replaces any existing FSC.txt with the full box text.
                    using (StreamWriter outputFile = new StreamWriter(folderDlg.SelectedPath + "\\" + "FSC.txt"))
                    {
                        outputFile.WriteLine(txtChatWindow.Text);
                        outputFile.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// To select Database table values based on Site id
        /// </summary>
        private void SelectConnectionInfo()
        {
            try
            {
                // Index 0 is the placeholder, so nothing is looked up for it.
                if (comBoxSiteId.SelectedIndex > 0)
                {
                    DataTable dtSelectedInfo = new DataTable();
                    string xmlFile = AppDomain.CurrentDomain.BaseDirectory + "SiteInfo.xml";
                    using (DataSet tmp = new DataSet())
                    {
                        tmp.ReadXml(xmlFile);

                        // Values read from XML are strings, so the id is compared as quoted text;
                        // a padded value such as "007" converts to 7, giving the filter
                        // SiteId='7', the unpadded form stored in the connection rows.
                        tmp.Tables[1].DefaultView.RowFilter = "SiteId='" + Convert.ToInt32(comBoxSiteId.SelectedValue) + "'";
                        dtSelectedInfo = tmp.Tables[1].DefaultView.ToTable();
                    }
                    if (dtSelectedInfo.Rows.Count > 0)
                    {
                        if (dtSelectedInfo.Rows[0][3] != null)
                        {

                            // Column 4, ConnectMethod, equal to "3" turns on pass-through, which
                            // lets Ctrl with a letter send a control character.
                            if (dtSelectedInfo.Rows[0][4].ToString() == "3")
                            {
                                isEnabledPassThrough = true;
                            }
                            else
                            {
                                isEnabledPassThrough = false;
                            }
                        }

                        // Columns 0 to 3 are the COM port, default connection, phone port and IP
                        // address of the first matching row.
                        sCommConn = dtSelectedInfo.Rows[0][0].ToString();
                        sDefaultConn = dtSelectedInfo.Rows[0][1].ToString();
                        sPhonePort = dtSelectedInfo.Rows[0][2].ToString();
                        sIpAddress = dtSelectedInfo.Rows[0][3].ToString();

                        // A named default checks its button and disables the other two, so the
                        // user cannot switch links for that site; "TCPIP" and "IP" in any case
                        // both mean TCP/IP.
                        if (((sDefaultConn.ToUpper() == "TCPIP") || (sDefaultConn.ToUpper() == "IP")))
                        {
                            radBtnTCPIP.Content = "TCP/IP (Default)";
                            radBtnModem.Content = "Modem";
                            rdbBtnCOM.Content = "Com";
                            radBtnTCPIP.IsChecked = true;
                            radBtnModem.IsEnabled = false;
                            rdbBtnCOM.IsEnabled = false;
                        }
                        else if ((sDefaultConn.ToUpper() == "MODEM"))
                        {
                            radBtnTCPIP.Content = "TCP/IP";
                            radBtnModem.Content = "Modem (Default)";
                            rdbBtnCOM.Content = "Com";
                            radBtnModem.IsChecked = true;
                            radBtnTCPIP.IsEnabled = false;
                            rdbBtnCOM.IsEnabled = false;
                        }
                        else if ((sDefaultConn.ToUpper() == "COM"))
                        {
                            radBtnTCPIP.Content = "TCP/IP";
                            radBtnModem.Content = "Modem";
                            rdbBtnCOM.Content = "Com (Default)";
                            rdbBtnCOM.IsChecked = true;
                            radBtnModem.IsEnabled = false;
                            radBtnTCPIP.IsEnabled = false;
                        }
                        else if ((sDefaultConn == null) || (sDefaultConn == string.Empty))
                        {
                            // With no default, the first link with a value is checked, tried in
                            // the order IP address, phone port, COM port, and all three stay
                            // enabled.
                            if ((sIpAddress != null) && (sIpAddress != string.Empty))
                            {
                                radBtnTCPIP.IsChecked = true;
                            }
                            else if ((sPhonePort != null) && (sPhonePort != string.Empty))
                            {
                                radBtnModem.IsChecked = true;
                            }
                            else if ((sCommConn != null) && (sCommConn != string.Empty))
                            {
                                rdbBtnCOM.IsChecked = true;
                            }
                        }


                    }
                }
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Function with switch case structure to Connect Site
        /// </summary>
        private void ConnectFSC()
        {
            try
            {
                // Only one link is tried, chosen from the checked radio button in the order COM,
                // modem, TCP/IP.
                if (rdbBtnCOM.IsChecked == true)
                {
                    ComConnection();
                }
                else if (radBtnModem.IsChecked == true)
                {
                    ModemConnect();

                }
                else if (radBtnTCPIP.IsChecked == true)
                {

                    // The address field holds host and port separated by '/', e.g. "hostname/4001"
                    // gives host "hostname" and port "4001"; a value without '/' has no second
                    // part and indexing it throws.
                    string[] sIpAdress_With_Port = sIpAddress.ToString().Split("/".ToCharArray());
                    TCPIPConnect(sIpAdress_With_Port[0].ToString(), sIpAdress_With_Port[1].ToString());
                }
                // && binds tighter than ||, so this reads: TCP checked and socket connected, or
                // modem port open, or COM port open; any of these unlocks typing and locks the
                // site list.
                if (radBtnTCPIP.IsChecked == true && m_clientSocket.Connected || serialPort1 != null && serialPort1.IsOpen || cCommPort != null && cCommPort.IsOpen) 
                {
                    txtChatWindow.IsReadOnly = false;
                    comBoxSiteId.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Function to connect serial port
        /// </summary>
        private void ComConnection()
        {
            try
            {
                // Settings come from the SiteInfo.xml row for the selected site, not from the
                // database.
                DataTable dtSelectedInfo = new DataTable();
                string xmlFile = AppDomain.CurrentDomain.BaseDirectory + "SiteInfo.xml";
                using (DataSet tmp = new DataSet())
                {
                    tmp.ReadXml(xmlFile);

                    tmp.Tables[1].DefaultView.RowFilter = "SiteId='" + Convert.ToInt32(comBoxSiteId.SelectedValue) + "'";
                    dtSelectedInfo = tmp.Tables[1].DefaultView.ToTable();
                }
                if (dtSelectedInfo.Rows.Count > 0)
                {
                    // Columns 6 to 10 are baud, parity, data length, stop bits and port name, read
                    // by position.
                    int Baud = Convert.ToInt32(dtSelectedInfo.Rows[0][6].ToString());
                    // GetParity matches upper-case names only, hence the ToUpper.
                    Parity paraity = GetParity(dtSelectedInfo.Rows[0][7].ToString().ToUpper());
                    int Length = Convert.ToInt32(dtSelectedInfo.Rows[0][8].ToString());
                    // GetStopBits expects "1", "1.5" or "2".
                    StopBits Stopbits = GetStopBits(dtSelectedInfo.Rows[0][9].ToString());
                    string sPortName = dtSelectedInfo.Rows[0][10].ToString();

                    cCommPort.PortName = sPortName;
                    cCommPort.BaudRate = Baud;
                    cCommPort.Parity = paraity;
                    cCommPort.DataBits = Length;
                    cCommPort.StopBits = Stopbits;
                    // Read timeout of 60000 ms, one minute.
                    cCommPort.ReadTimeout = 60000;

                    // Removing before adding leaves exactly one handler on the shared port,
                    // however many times this runs.
                    cCommPort.DataReceived -= new SerialDataReceivedEventHandler(cCommPort_DataReceived);
                    cCommPort.DataReceived += new SerialDataReceivedEventHandler(cCommPort_DataReceived);
                    // DTR is raised and RTS/CTS flow control is used, as on the modem port.
                    cCommPort.DtrEnable = true;
                    cCommPort.Handshake = Handshake.RequestToSend;
                    // If the port is already open, the buttons show the connected state and the
                    // attempt ends with an exception that the Connect click handler shows.
                    if (cCommPort.IsOpen == true)
                    {
                        lblDisconnect.IsEnabled = true;
                        SetActiveImgToDisConnBtn();
                        lblConnect.IsEnabled = false;
                        SetDeActiveImgToConnBtn();
                        throw new Exception("Port has been opened already");
                    }
                    if (cCommPort.IsOpen)
                    {
                        cCommPort.Close();
                    }
                    // Opening the port is the connect; incoming data then arrives through
                    // cCommPort_DataReceived.
                    cCommPort.Open();
                    txtChatWindow.Text = "";
                    // mModemOP starts empty so the Backspace boundary covers only this session's
                    // output.
                    mModemOP = string.Empty;
                    // SetText acts only while a socket is connected, so on a COM-only connection
                    // this leaves the box as cleared above.
                    SetText(strData);
                }
            }
            catch (Exception ex)
            {
                // Any failure re-enables Disconnect before the finally block sets both buttons
                // from the port's actual state.
                lblDisconnect.IsEnabled = true;
                SetActiveImgToDisConnBtn();
                throw;
            }
            finally
            {
                // The buttons always end up matching whether the port is open.
                if (cCommPort.IsOpen)
                {
                    lblConnect.IsEnabled = false;
                    SetDeActiveImgToConnBtn();
                    lblDisconnect.IsEnabled = true;
                    SetActiveImgToDisConnBtn();
                }
                else
                {
                    lblConnect.IsEnabled = true;
                    SetActiveImgToConnBtn();
                    lblDisconnect.IsEnabled = false;
                    SetDeActiveImgToDisConnBtn();
                }
                txtChatWindow.Focus();
            }
        }

        /// <summary>
        /// Function to initialize modem connection
        /// </summary>
        private void ModemConnect()
        {
            // Marks the carrier timeout so the finally block can tell it apart from other
            // failures.
            bool isException = false;
            try
            {
                // A new port object for every attempt; a failed attempt closes and disposes it.
                serialPort1 = new System.IO.Ports.SerialPort();
                strData = string.Empty;

                DataTable dtSelectedInfo = new DataTable();
                string xmlFile = AppDomain.CurrentDomain.BaseDirectory + "SiteInfo.xml";
                using (DataSet tmp = new DataSet())
                {
                    tmp.ReadXml(xmlFile);

                    tmp.Tables[1].DefaultView.RowFilter = "SiteId='" + Convert.ToInt32(comBoxSiteId.SelectedValue) + "'";
                    dtSelectedInfo = tmp.Tables[1].DefaultView.ToTable();
                }
                if (dtSelectedInfo.Rows.Count > 0)
                {
                    int Baud = Convert.ToInt32(dtSelectedInfo.Rows[0][6].ToString());
                    Parity paraity = GetParity(dtSelectedInfo.Rows[0][7].ToString().ToUpper());
                    int Length = Convert.ToInt32(dtSelectedInfo.Rows[0][8].ToString());
                    StopBits Stopbits = GetStopBits(dtSelectedInfo.Rows[0][9].ToString());
                    string strPortName = dtSelectedInfo.Rows[0][10].ToString();
                    // Builds the dial command from ATDT and column 11, the site phone number; e.g.
                    // "123" gives "ATDT123", sent followed by CR LF.
                    string strPhNo = "ATDT" + dtSelectedInfo.Rows[0][11].ToString();

                    serialPort1.PortName = strPortName;
                    serialPort1.BaudRate = Baud;
                    serialPort1.Parity = paraity;
                    serialPort1.DataBits = Length;
                    serialPort1.StopBits = Stopbits;

                    serialPort1.DtrEnable = true;
                    serialPort1.Handshake = Handshake.RequestToSend;
                    // A freshly created port is never open here, so this check cannot fire on the
                    // first pass.
                    if (serialPort1.IsOpen == true)
                    {
                        lblDisconnect.IsEnabled = true;
                        SetActiveImgToDisConnBtn();
                        lblConnect.IsEnabled = false;
                        SetDeActiveImgToConnBtn();
                        throw new Exception("Port has been opened already");
                    }
                    // Closing an unopened port has no effect; Open then raises DTR as configured.
                    serialPort1.Close();
                    serialPort1.Open();
                    serialPort1.Write(strPhNo + Convert.ToChar(13) + Convert.ToChar(10));

                    txtChatWindow.Text = "";
                    mModemOP = string.Empty;

                    // Starts the dial deadline; the loop throws "Carrier is not Detected" once tc
                    // reports Expired.
                    TimerControl tc = new TimerControl(90000);
                    tc.Enabled = true;
                    while (true)
                    {
                        // ReadExisting does not block, so the loop polls the port every 3 seconds
                        // until a stop condition or the deadline; it runs on the UI thread.
                        strTemp = serialPort1.ReadExisting();
                        strData += strTemp;
                        // Stops once the collected text contains "R>" (compared after
                        // upper-casing), ends with ':' or '?', or contains BUSY or NO CARRIER;
                        // BUSY and NO CARRIER also end the wait with the port left open.
                        if (strData.ToUpper().Contains("r>") || strData.ToUpper().Contains("R>") || strData.Trim().EndsWith(((":"))) || strData.Trim().EndsWith(("?")) || strData.ToUpper().Contains("BUSY") || strData.ToUpper().Contains("NO CARRIER"))
                        {
                            // status records that the wait ended on a reply rather than the
                            // deadline.
                            status = true;
                            break;
                        }
                        if (tc.Expired == true)
                        {
                            lblConnect.IsEnabled = true;
                            lblDisconnect.IsEnabled = false;
                            throw new Exception("Carrier is not Detected");
                        }
                        // Three seconds between polls.
                        Thread.Sleep(3000);
                    }
                    // The collected dial output is shown through AddTextToTextBox.
                    g = strData;
                    AddTextToTextBox();
                    // The event handler is attached only after the polling loop, so it cannot read
                    // bytes the loop is waiting for.
                    serialPort1.DataReceived += new SerialDataReceivedEventHandler(serialPort1_DataReceived);
                }
            }
            catch (Exception ex)
            {
                // Only the deadline exception sets isException; every other failure is simply
                // rethrown.
                if (ex.Message.ToString() == "Carrier is not Detected")
                {
                    isException = true;
                }
                // Any failure closes and disposes the port.
                if (serialPort1 != null && serialPort1.IsOpen)
                {
                    serialPort1.Close();
                    serialPort1.Dispose();
                }
                // The Connect button is usable again after a failed dial.
                lblConnect.IsEnabled = true;
                lblDisconnect.IsEnabled = false;
                SetActiveImgToDisConnBtn();
                throw;
            }
            finally
            {
                // After a deadline failure the port was already closed above.
                if (isException)
                {
                    if (serialPort1 != null && serialPort1.IsOpen)
                    {
                        serialPort1.Close();
                        serialPort1.Dispose();
                        lblConnect.IsEnabled = true;
                        lblDisconnect.IsEnabled = false;
                        SetDeActiveImgToConnBtn();
                        SetActiveImgToDisConnBtn();
                    }
                }
                else
                {
                    //modem port connected
                    if (serialPort1.IsOpen)
                    {
                        // For every other outcome the buttons follow whether the port is open.
                        lblConnect.IsEnabled = false;
                        SetDeActiveImgToConnBtn();

                        lblDisconnect.IsEnabled = true;
                        SetActiveImgToDisConnBtn();
                    }
                    else
                    {
                        lblConnect.IsEnabled = true;
                        SetActiveImgToConnBtn();
                        lblDisconnect.IsEnabled = false;
                        SetDeActiveImgToDisConnBtn();
                    }
                }
            }
        }
        /// <summary>
        /// Runs on a SerialPort worker thread whenever the COM port reports data.
        /// </summary>
        private void cCommPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            try
            {
                // Waits 100 ms so more of a reply can arrive, then reads everything buffered into
                // g for AddTextToTextBox.
                Thread.Sleep(100);
                g = cCommPort.ReadExisting();
                AddTextToTextBox();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "PhoenixSQL");
            }
        }

        /// <summary>
        /// To handle "serialport1" data received event
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">SerialDataReceivedEventArgs</param>
        private void serialPort1_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            try
            {
                // Same as the COM handler with a 300 ms wait; attached only after the dial
                // completes.
                Thread.Sleep(300);
                g = serialPort1.ReadExisting();
                AddTextToTextBox();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "PhoenixSQL");
            }
        }

        /// <summary>
        /// Function to Disconnect the port
        /// </summary>
        private void Disconnect()
        {
            try
            {
                // Closing the socket also ends the receive chain, because the pending read then
                // fails inside OnDataReceived.
                if (m_clientSocket != null && m_clientSocket.Connected)
                {
                    m_clientSocket.Close();
                }
                // The modem port is disposed because the next ModemConnect creates a new one.
                if (serialPort1 != null && serialPort1.IsOpen)
                {
                    serialPort1.Close();
                    serialPort1.Dispose();
                }
                // The COM port is only closed, since the same object is reused by the next
                // ComConnection.
                if (cCommPort != null && cCommPort.IsOpen)
                {
                    cCommPort.Close();
                }
                lblConnect.IsEnabled = true;
                SetActiveImgToConnBtn();
                lblDisconnect.IsEnabled = false;
                SetDeActiveImgToDisConnBtn();
                // The 500 ms pause runs on the UI thread before the box is made read-only and the
                // site list is unlocked.
                System.Threading.Thread.Sleep(500);
                txtChatWindow.IsReadOnly = true;
                comBoxSiteId.IsEnabled = true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private bool Exit()
        {
            try
            {
                // Refuses to reset while any link is still open, so the caller must disconnect
                // first.
                if ((m_clientSocket != null && m_clientSocket.Connected == true) || (serialPort1 != null && serialPort1.IsOpen == true) || (cCommPort != null && cCommPort.IsOpen == true))
                {
                    MessageBox.Show("Terminal Window is currently in use", "PhoenixSQL");
                    return false;
                }
                lblConnect.IsEnabled = true;
                SetActiveImgToConnBtn();

                lblDisconnect.IsEnabled = false;
                SetDeActiveImgToDisConnBtn();

                System.Threading.Thread.Sleep(500);
                txtChatWindow.IsReadOnly = true;
                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function to enable or disable Connection buttons
        /// </summary>
        private void EnableOrDisableRdbBtn()
        {
            try
            {
                // Index 0 is the placeholder, so link choice is possible only with a real site
                // selected.
                if (comBoxSiteId.SelectedIndex > 0)
                {
                    rdbBtnCOM.IsEnabled = true;
                    radBtnModem.IsEnabled = true;
                    radBtnTCPIP.IsEnabled = true;
                }
                else
                {
                    rdbBtnCOM.IsEnabled = false;
                    radBtnModem.IsEnabled = false;
                    radBtnTCPIP.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {

                throw;
            }
        }
        private Parity GetParity(string sParity)
        {
            // Matches upper-case names only; anything else, including an empty column, keeps the
            // Even default, e.g. "NONE" gives None and "" gives Even.
            Parity paraity = Parity.Even;
            try
            {
                switch (sParity)
                {
                    case "EVEN":
                        paraity = Parity.Even;
                        break;
                    case "ODD":
                        paraity = Parity.Odd;
                        break;
                    case "NONE":
                        paraity = Parity.None;
                        break;
                    case "MARK":
                        paraity = Parity.Mark;
                        break;
                    case "SPACE":
                        paraity = Parity.Space;
                        break;
                }
                return paraity;
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// To Convert the values from text values to StopBits values
        /// </summary>
        /// <param name="sStopBits">string</param>
        /// <returns>returns (int - 1,1.5 or 2)values in the StopBits format</returns>
        private StopBits GetStopBits(string sStopBits)
        {
            // Text "1", "1.5" or "2" maps to its StopBits value; anything else, including an empty
            // column, gives StopBits.None, which SerialPort rejects with an
            // ArgumentOutOfRangeException when assigned.
            StopBits stopbits;
            try
            {
                switch (sStopBits)
                {
                    case "1":
                        stopbits = StopBits.One;
                        break;
                    case "1.5":
                        stopbits = StopBits.OnePointFive;
                        break;
                    case "2":
                        stopbits = StopBits.Two;
                        break;
                    default:
                        stopbits = StopBits.None;
                        break;
                }
                return stopbits;
            }

            catch (Exception ex)
            {

                throw;
            }
        }
        public void AddTextToTextBox()
        {
            // The body runs only on the UI thread; from a serial event thread the method
            // re-invokes itself through the dispatcher and waits, so g is read and cleared on the
            // UI thread.
            if (this.txtChatWindow.Dispatcher.CheckAccess())
            {
                // mModemOP keeps the raw text, control characters and every CR LF included.
                mModemOP = mModemOP + g;
                // One trailing CR LF is dropped before each append, e.g. box "OK\r\n" plus
                // "R>\r\n" becomes "OKR>\r\n".
                if (this.txtChatWindow.Text.EndsWith(sCrLf))
                {
                    this.txtChatWindow.Text = this.txtChatWindow.Text.Substring(0, this.txtChatWindow.Text.Length - 2);
                }
                this.txtChatWindow.Text = this.txtChatWindow.Text + g;
                // Ctrl+C, Ctrl+A, backspace and bell become spaces one for one across the whole
                // text.
                this.txtChatWindow.Text = this.txtChatWindow.Text.Replace(Convert.ToChar(3).ToString(), " ");
                this.txtChatWindow.Text = this.txtChatWindow.Text.Replace(sSTART_STRING, " ");
                this.txtChatWindow.Text = this.txtChatWindow.Text.Replace(sBackSpace, " ");
                this.txtChatWindow.Text = this.txtChatWindow.Text.Replace(Convert.ToChar(7).ToString(), " ");
                // g is cleared so the next event starts with only its own data.
                g = string.Empty;
            }
            else
            {
                // Invoke waits for the UI-thread run to finish before the serial thread continues.
                txtChatWindow.Dispatcher.Invoke
                    (DispatcherPriority.Normal,
                new Action(AddTextToTextBox));
            }
        }
        /// <summary>
        /// Set by SelectConnectionInfo from the ConnectMethod column; static, so shared by every
        /// instance.
        /// </summary>
        public static bool isEnabledPassThrough = false;
        /// <summary>
        /// Offset between a letter's code and its control code, e.g. 'L' 76 minus 64 gives 12.
        /// </summary>
        public static int iDefautlVal = 64;
        public void SendModemCommand(object oModemCmd)
        {
            try
            {
                // Does nothing unless the modem port is open.
                if (serialPort1.IsOpen == true)
                {
                    string modemCmd = oModemCmd.ToString();
                    // BACKUP and SYSBACKUP are remembered in sModeCommand before being sent.
                    if (modemCmd == "BACKUP" || modemCmd == "SYSBACKUP")
                    {
                        sModeCommand = modemCmd;
                    }

                    // An empty or single-space command sends only a CR.
                    if (modemCmd == "" || modemCmd == " ")
                    {
                        serialPort1.Write(Convert.ToChar(13).ToString());
                    }
                    else
                    {
                        // The typed echo is cut from the end of the box before sending, e.g.
                        // "R>ver" with command "ver" becomes "R>", and the device's echo comes
                        // back through serialPort1_DataReceived. A command longer than the box
                        // makes Remove throw, and the exception reaches the caller.
                        if (modemCmd != Convert.ToChar(3).ToString())
                        {
                            txtChatWindow.Text = txtChatWindow.Text.Remove(txtChatWindow.Text.Length - modemCmd.Length);
                        }
                        // Commands other than the empty cases go out with CR LF, Ctrl+C included.
                        serialPort1.Write(modemCmd + Convert.ToChar(13) + Convert.ToChar(10));
                    }
                    // Keeps the caret at the end after sending.
                    MoveDown();
                }
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Last command given to SendCOMCommand.
        /// </summary>
        private string sCOMCmd = string.Empty;

        public void SendCOMCommand(object oCOMCmd)
        {
            try
            {
                // Does nothing unless the COM port is open.
                if (cCommPort.IsOpen == true)
                {
                    sCOMCmd = oCOMCmd.ToString();
                    if (sCOMCmd == "BACKUP" || sCOMCmd == "SYSBACKUP")
                    {
                        sModeCommand = sCOMCmd;
                    }
                    if (sCOMCmd == "" || sCOMCmd == " ")
                    {
                        cCommPort.Write(Convert.ToChar(13).ToString());
                    }
                    else if (sCOMCmd == Convert.ToChar(3).ToString())
                    {
                        // Ctrl+C goes out alone, with no line ending and without touching the box
                        // text.
                        cCommPort.Write(Convert.ToChar(3).ToString());

                    }
                    else
                    {
                        if (sCOMCmd != Convert.ToChar(3).ToString())
                        {
                            // As on the modem link, the typed echo is removed from the end of the
                            // box, and a command longer than the box makes Remove throw.
                            txtChatWindow.Text = txtChatWindow.Text.Remove(txtChatWindow.Text.Length - sCOMCmd.Length);
                        }
                        // Other commands are followed by CR LF.
                        cCommPort.Write(sCOMCmd + sCrLf);
                    }

                    MoveDown();
                }
            }
            catch (Exception ex)
            {

                throw;
            }
        }
        /// <summary>
        /// Puts the caret at the end and focuses the box; every serial send path calls it
        /// afterwards.
        /// </summary>
        public void MoveDown()
        {
            try
            {
                txtChatWindow.SelectionStart = txtChatWindow.Text.Length;
                txtChatWindow.Focus();

            }
            catch (Exception ex)
            {

                throw;
            }
        }
        private void txtChatWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            // Moves the caret to the end when the text box unloads.
            MoveDown();
        }
        /// <summary>
        /// Handle Ctrl z
        /// </summary>
        public void HandleCtrlZ()
        {
            // Preview handlers on the window see commands from the text box before the TextBox's
            // own bindings do.
            CommandManager.AddPreviewCanExecuteHandler(this, OnPreviewCanExecuteHandler);

            CommandManager.AddPreviewExecutedHandler(this, OnPreviewExecutedEvent);
        }
        private void OnPreviewCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {

            // Reporting Undo as executable means Ctrl+Z still reaches OnPreviewExecutedEvent when
            // the TextBox has nothing to undo.
            if (e.Command == ApplicationCommands.Undo)
            {
                e.CanExecute = true;
                e.Handled = true;
            }
            else if (e.Command == ApplicationCommands.Redo)
            {
                // Redo is reported executable too, so that it reaches the handler below and is
                // swallowed there.
                e.CanExecute = true;
                e.Handled = true;
            }
        }
        private void OnPreviewExecutedEvent(object sender, ExecutedRoutedEventArgs e)
        {

            if (e.Command == ApplicationCommands.Undo)
            {
                // Ctrl+Z goes to each open link whose radio button is checked, over the socket
                // through Send, which adds a line ending, or raw to a serial port.
                if (radBtnTCPIP.IsChecked == true && m_clientSocket != null && m_clientSocket.Connected == true)
                    Send((Convert.ToChar(26).ToString()));// send SUB

                if (radBtnModem.IsChecked == true && serialPort1 != null && serialPort1.IsOpen == true)
                    serialPort1.Write((Convert.ToChar(26).ToString()));// send SUB

                if (rdbBtnCOM.IsChecked == true && cCommPort != null && cCommPort.IsOpen == true)
                    cCommPort.Write((Convert.ToChar(26).ToString()));// send SUB

                // Handled here, the TextBox's own undo never runs.
                e.Handled = true;

            }
            else if (e.Command == ApplicationCommands.Redo)
            {
                // Redo is swallowed without doing anything.
                e.Handled = true;
            }

        }
        private void txtChatWindow_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Records a mouse press in the text box by setting these two static markers.
            iCursorPos = 1;
            sTmp = "yes";
        }
        private void txtChatWindow_MouseEnter(object sender, MouseEventArgs e)
        {
           
        }

        private void txtChatWindow_SelectionChanged(object sender, RoutedEventArgs e)
        {
            try
            {

                // Any selection change, a mouse click included, tries to move the caret back to
                // the end; the event is marked handled only when the caret is not past
                // itxtChatWinLen.
                if ((txtChatWindow.Text.Length - 1 > 0 && txtChatWindow.CaretIndex > itxtChatWinLen))
                {
                    this.SetValue(CursorPositionProperty, txtChatWindow.Text.Length);
                    e.Handled = false;
                }
                else
                {
                    this.SetValue(CursorPositionProperty, txtChatWindow.Text.Length);
                    e.Handled = true;
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }
        /// <summary>
        /// Attached property whose change callback moves txtChatWindow's caret to the new value;
        /// the callback runs only when the value differs from the stored one, so setting the same
        /// length twice moves the caret only the first time.
        /// </summary>
        public static readonly DependencyProperty CursorPositionProperty = DependencyProperty.RegisterAttached("CursorPosition", typeof(int), typeof(TerminalWindow), new UIPropertyMetadata(0, new PropertyChangedCallback((o, e) => { if ((int)e.NewValue != (int)e.OldValue) { TerminalWindow window = o as TerminalWindow; window.txtChatWindow.CaretIndex = (int)e.NewValue; } })));

        /// <summary>
        /// Property wrapper around CursorPositionProperty for this window.
        /// </summary>
        public int CursorPosition
        {
            get { return (int)GetValue(CursorPositionProperty); }
            set { SetValue(CursorPositionProperty, value); }
        }
        private void lblExit_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {

            try
            {
                // Exit refuses while a link is open, so the window stays until the user
                // disconnects.
                if (Exit())
                {
                    // The handle belongs to the application's main window, not necessarily this
                    // one.
                    WindowInteropHelper ih = new WindowInteropHelper(Application.Current.MainWindow);
                    IntPtr handle = ih.Handle; // Allows to get the window Handle because it's a WPF Window
                    // Flag 2 is GA_ROOT, so the handle is the root window that contains the main
                    // window.
                    IntPtr handleAncestor = GetAncestor(handle, 2);
                    global::TerminalWindow.IEAccessible iEAccessible = new global::TerminalWindow.IEAccessible();
                    try
                    {

                        // Tries to close the active tab of that root window by its caption through
                        // IEAccessible; a false result falls back to closing the whole window.
                        if (!iEAccessible.IEAccessibleCloseTab(handleAncestor, iEAccessible.GetActiveTabCaption(handleAncestor)))
                        {
                            // Message 16 is WM_CLOSE, asking the root window to close.
                            PostMessage(handleAncestor, 16, IntPtr.Zero, IntPtr.Zero);
                        }
                    }
                    catch (Exception)
                    {
                        // If the tab lookup throws, the same close message is posted.
                        PostMessage(handleAncestor, 16, IntPtr.Zero, IntPtr.Zero);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// PostMessage queues the message and returns without waiting for it to be handled.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32", CharSet = CharSet.Auto)]
        private static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        /// <summary>
        /// Imported from user32 to find a window's ancestor by flag.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32", ExactSpelling = true, CharSet = CharSet.Auto)]
        static extern IntPtr GetAncestor(IntPtr hwnd, int flags);

        private void imgBtnConnect_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {

                SetActiveImgToConnBtn();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// Has an empty body; the IsEnabled assignments made beside each call carry the button
        /// state.
        /// </summary>
        private void SetActiveImgToConnBtn()
        {
        }

        private void imgBtnConnect_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {

                SetDeActiveImgToConnBtn();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        private void SetDeActiveImgToConnBtn()
        {
        }

        private void imgBtnConnect_MouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void imgBtnConnect_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void imgBtnConnect_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
        }

        private void imgBtnConnect_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void imgBtnDisconnect_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {

                SetActiveImgToDisConnBtn();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        private void imgBtnDisconnect_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {

                SetDeActiveImgToDisConnBtn();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        private void lblConnect_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {

                // The hover image changes only while the button is enabled.
                if (lblConnect.IsEnabled == true)
                {
                    SetActiveImgToConnBtn();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        private void lblConnect_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {

                if (lblConnect.IsEnabled == true)
                {
                    SetDeActiveImgToConnBtn();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        private void lblDisconnect_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {

                if (lblDisconnect.IsEnabled == true)
                {
                    SetActiveImgToDisConnBtn();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        private void SetActiveImgToDisConnBtn()
        {
        }

        private void SetDeActiveImgToDisConnBtn()
        {
        }

        private void lblDisconnect_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {

                if (lblDisconnect.IsEnabled == true)
                {
                    SetDeActiveImgToDisConnBtn();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }
        #endregion
    }
}
