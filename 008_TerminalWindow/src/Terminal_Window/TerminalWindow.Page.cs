/*
 * Runs a browser-hosted WPF terminal page: the user picks a site, opens a TCP/IP socket, a dialled
 * modem or a serial port to it, types commands into txtChatWindow and reads the replies appended
 * there. The site list and each site's settings come from a WCF service on the host the page was
 * loaded from. Key handlers collect typed characters in sEnterdStr, and Enter sends that buffer
 * through HandleCommunication down whichever link's radio button is checked. Replies arrive on
 * background threads and pass through the dispatcher before they touch the text box. Static length
 * counters such as itxtChatWinLen and mModemOP must track the text box for the caret and backspace
 * rules to hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Interop;
using PhoenixNextGen3;
using System.Diagnostics;
using System.IO.Ports;
using System.ServiceModel;
using System.Web.Services;
using System.Runtime.InteropServices;
using localhost = TerminalWindow.localhost;
using PSQLWcfService = TerminalWindow.PSQLWcfService;
using IEAccessible = TerminalWindow.IEAccessible;

namespace Terminal_Window
{
    /// <summary>
    /// Interaction logic for TerminalWindow.xaml
    /// </summary>

    public partial class TerminalWindow : Page
    {
        /// <summary>
        /// Builds the page in a fixed order. The controls come first, then the WCF channel, and
        /// only then LoadSiteID, which calls through that channel to fill the site list.
        /// HandleCtrlZ then hooks the Undo and Redo commands, and the database connection string is
        /// read last.
        /// </summary>
        public TerminalWindow()
        {
            InitializeComponent();
            // The box starts writable. Disconnect and Exit set it read-only again, and ConnectFSC
            // makes it writable after a link opens.
            txtChatWindow.IsReadOnly = false;
            string st = BrowserInteropHelper.Source.ToString();

            // Starting with Off checked keeps the download button and its label hidden until the
            // user turns the option on. rdbBtnOff_Checked hides them and rdbBtnOn_Checked shows
            // them.
            this.rdbBtnOn.IsChecked = false;
            this.rdbBtnOff.IsChecked = true;

            // Reduces the page's source URI to its host, with any port. When the text after the
            // scheme prefix is "server:8080/app/page", the split on '/' yields "server:8080",
            // "app" and "page". The loop below keeps only "server:8080".
            string strurl = BrowserInteropHelper.Source.ToString();
            strurl = strurl.Replace("http://", "");
            string[] sp = strurl.Split('/');
            // The loop breaks after its first pass, so it copies only sp[0].
            foreach (string i in sp)
            {
                strurl = i;
                break;
            }

            // The service is reached over a plain BasicHttpBinding at the Service1.svc path on
            // that same host, so the page talks to the server it was loaded from. channel must
            // exist before LoadSiteID, SelectConnectionInfo, ComConnection and ModemConnect call
            // through it.
            channelFactory = new ChannelFactory<PSQLWcfService.IService1Channel>(new BasicHttpBinding());
            channel = channelFactory.CreateChannel(new System.ServiceModel.EndpointAddress(new Uri("http://" + strurl + "//PSQLWCFService//Service1.svc")));
            channel.GetSiteIDs();
            FontsAndColors();
            LoadSiteID();
            HandleCtrlZ();
            // The value stored under the name "DB Connection" is read through RegistryHandler into
            // sConnStr.
            RegistryHandler registryhandel = new RegistryHandler();
            sConnStr = registryhandel.ReadKeyValue("DB Connection");
        }

        /// <summary>
        /// Win32 GetAncestor, used by lblExit_MouseLeftButtonUp to go from the main window handle
        /// to the ancestor window it closes.
        /// </summary>
        [DllImport("user32", EntryPoint = "GetAncestor", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern IntPtr GetAncestor(IntPtr hwnd, int flags);

        /// <summary>
        /// Win32 PostMessage, the fallback that lblExit_MouseLeftButtonUp uses when closing the tab
        /// through IEAccessible does not succeed.
        /// </summary>
        [DllImport("user32", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
        private static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        localhost.Service obj_TWWebSer = new localhost.Service();
        PSQLWcfService.Service1Client objWCFSer = new PSQLWcfService.Service1Client();
        /// <summary>
        /// These pairs give each control character a printable form. FormatRecvMessage turns a
        /// carriage return into the four characters "(13)", a line feed into "(10)" and Ctrl+C into
        /// "(3)".
        /// </summary>
        public const string sCrLf = "\r\n";
        public const string sCrAscii = "(13)";
        public const string sLf = "\n";
        public const string sLfAscii = "(10)";
        public const string sCmdCtrlCAscii = "(3)";
        public const string sCtrlAAscii = "(1)";
        public const string sBackSpace = "\b";
        public const string sBackSpaceAscii = "(8)";
        public const string sCr = "\r";
        ChannelFactory<PSQLWcfService.IService1Channel> channelFactory;
        PSQLWcfService.IService1Channel channel;
        string sConnStr = string.Empty;
        /// <summary>
        /// Character 1 (the Ctrl+A code) and character 3 (the Ctrl+C code). SetText replaces both
        /// with spaces before display, and HandleSpacebarandBackSpace sends character 3 when Ctrl+C
        /// is released.
        /// </summary>
        public static string sSTART_STRING = Convert.ToChar(1).ToString();
        public static string sCmdCtrlC = Convert.ToChar(3).ToString();
        /// <summary>
        /// Raw copy of the last text SetText displayed, taken before control characters are swapped
        /// for spaces.
        /// </summary>
        static string sTxtChatWinDataWithoutReplaceTxt = string.Empty;
        static string sTempTcpIpCmd = string.Empty;
        StreamWriter SW;
        int timeDuration;
        IAsyncResult m_result;
        AsyncCallback m_pfnCallBack;
        DateTime startTime;
        string Response;
        string inputCommand;
        /// <summary>
        /// SetText does nothing while this is true. HandleCommunication sets it to false on each
        /// Enter.
        /// </summary>
        private static bool isStop = false;
        /// <summary>
        /// OnDataReceived appends received socket data here, and SetFSCOutPut splits it into lines
        /// and empties it.
        /// </summary>
        private static string sData = string.Empty;
        public delegate void AddnewTextDelegate(string str);
        private delegate void SetTextDelegate(string value);
        public SerialPort objSerPort = new SerialPort();
        string treminalIpCmd = string.Empty;
        string recData = string.Empty;
        /// <summary>
        /// Starts as an unconnected socket rather than null, so the many m_clientSocket.Connected
        /// checks work before any TCP/IP connection. TCPIPConnect replaces it with a fresh socket
        /// on every connect.
        /// </summary>
        Socket m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        string received = string.Empty;
        string strUserName = string.Empty;
        string timeCheck = string.Empty;
        string siteIdForConnection = string.Empty;
        static bool bIsQuit = false;
        static bool bIsCtrlKey = false;
        string strTemp = string.Empty;
        string strData = string.Empty;
        private bool status;
        /// <summary>
        /// The command being typed. The key handlers append the character each key produces,
        /// Backspace removes the last one, and HandleCommunication sends and clears it on Enter.
        /// The text box inserts characters on its own, so this buffer and the display are kept in
        /// step only by those handlers.
        /// </summary>
        public string sEnterdStr = string.Empty;
        /// <summary>
        /// Set when the last command sent over a serial link was exactly "BACKUP" or "SYSBACKUP".
        /// </summary>
        static string sModeCommand = string.Empty;
        #region CODE REVIEW FIX UG-413
        SqlDataAdapter adapSites;
        DataSet dsSite;
        bool isBackup = false;
        bool isSysBackup = false;
        #endregion
        string printCommand = string.Empty;
        char[] splitter = new char[] { };
        /// <summary>
        /// Modem port. It stays null until the first ModemConnect, which creates a new instance
        /// each time, so code outside the modem path checks it for null first.
        /// </summary>
        private SerialPort serialPort1;
        private Thread newThread;
        private Thread newThread1;
        string[] arInfo = new string[3];
        /// <summary>
        /// The space bar flips this on a modem link. Modem checks it between lines, stops writing
        /// when it is set and clears it again.
        /// </summary>
        private static bool sIsBreak = false;
        /// <summary>
        /// Connection settings of the selected site, taken by position from the first row of
        /// GetConnectionInfo. Columns 0 to 3 land here in the order these fields are declared.
        /// </summary>
        string sCommConn = string.Empty;
        string sDefaultConn = string.Empty;
        string sPhonePort = string.Empty;
        string sIpAddress = string.Empty;
        public static int iCursorPos = 0;
        public static string sInputStr = string.Empty;
        string sInputChar = string.Empty;
        public static string sTmp = string.Empty;
        /// <summary>
        /// Registered on the page, not on the text box. Setting it copies the new value into
        /// txtChatWindow.CaretIndex, which is how the key and selection handlers push the caret to
        /// the end. For example, SetValue(CursorPositionProperty, 120) on a 120-character text puts
        /// the caret after the last character.
        /// </summary>
        public static readonly DependencyProperty CursorPositionProperty =
            DependencyProperty.Register("CursorPosition", typeof(int), typeof(TerminalWindow),
            new UIPropertyMetadata((0),
            (o, e) =>
            {
                if (e.NewValue != e.OldValue)
                {
                    TerminalWindow obj = (TerminalWindow)o;
                    obj.txtChatWindow.CaretIndex = (int)e.NewValue;
                }
            }));
        public static string sTxtBoxPreviousData = string.Empty;
        /// <summary>
        /// Last recorded lengths of Response and of the text box. The TCP/IP backspace rule allows
        /// deleting only while the text box is longer than the response, so received output can't
        /// be erased.
        /// </summary>
        public static int iIpResposeLen = 0;
        public static int itxtChatWinLen = 0;
        public static int mResponseLen = 0;
        public static int mtxtChatWinLen = 0;
        /// <summary>
        /// Everything received on a serial link since it was opened. AddTextToTextBox appends to it
        /// raw, and ComConnection and ModemConnect clear it. Its length, without line breaks, marks
        /// where received output ends for the serial backspace rule.
        /// </summary>
        public static string mModemOP = string.Empty;
        public bool isValidInput = true;
        /// <summary>
        /// Set by SelectConnectionInfo when the site's type column is "3". While it is true,
        /// PreviewKeyDown turns Ctrl keystrokes into control codes.
        /// </summary>
        public static bool isEnabledPassThrough = false;
        /// <summary>
        /// Subtracting 64 from an upper-case letter's code gives its control code: 'L' is 76, and
        /// 76 - 64 = 12.
        /// </summary>
        public static int iDefautlVal = 64;
        /// <summary>
        /// Code of the first character of the last key name seen by FilterFSCCommand. For Key.K it
        /// is 75.
        /// </summary>
        public static int iPassThroughAsciiValue = 0;
        /// <summary>
        /// Prefix written before the command on Enter. FilterFSCCommand resets it to empty on every
        /// key it sees.
        /// </summary>
        public static string sPasThrCmd = "";
        /// <summary>
        /// Direct serial port. A single instance is kept for the page's lifetime and reconfigured
        /// on each ComConnection, which is why its DataReceived handler is removed before it is
        /// added.
        /// </summary>
        private SerialPort cCommPort = new SerialPort();
        string sCOMCmd = string.Empty;

        #region Fonts and colors

        /// <summary>
        /// Fills the three appearance combo boxes. Both colour boxes share one list, so each name
        /// must match a case in SelectBackground and SelectForeground, or picking it leaves the
        /// colour unchanged. Index 0 ("Black") is the initial background, index 10 ("White") the
        /// initial text colour, and index 2 (size 12) the initial font size.
        /// </summary>
        public void FontsAndColors()
        {
            try
            {
                List<String> colorList = new List<string>();
                colorList.Add("Black");
                colorList.Add("Blue");
                colorList.Add("Brown");
                colorList.Add("Green");
                colorList.Add("Navy Blue");
                colorList.Add("Olive");
                colorList.Add("Pink");
                colorList.Add("Red");
                colorList.Add("Salmon");
                colorList.Add("Violet");
                colorList.Add("White");
                colorList.Add("Yellow");
                cmbSystemColor.ItemsSource = colorList;
                cmbSystemColor.SelectedIndex = 0;

                cmbBoxFontColor.ItemsSource = colorList;
                cmbBoxFontColor.SelectedIndex = 10;

                List<int> fontSizeList = new List<int>();
                fontSizeList.Add(10);
                fontSizeList.Add(11);
                fontSizeList.Add(12);
                fontSizeList.Add(13);
                fontSizeList.Add(14);
                fontSizeList.Add(15);

                cmbBoxFontSize.ItemsSource = fontSizeList;
                cmbBoxFontSize.SelectedIndex = 2;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }
        #endregion
        #region Terminal Window Events

        private void cmbSystemColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                SelectBackground();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// Shows the download button and its label only when they are hidden, so a second check of
        /// On changes nothing.
        /// </summary>
        private void rdbBtnOn_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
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

        private void rdbBtnOff_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                lblDownload.Visibility = Visibility.Hidden;
                btnDownLoad.Visibility = Visibility.Hidden;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        private void cmbBoxFontColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                SelectForeground();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// A save error is shown with its message and, when one exists, the full text of its inner
        /// exception.
        /// </summary>
        private void btnDownLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DownloadFile();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
                if (ex.InnerException != null)
                {
                    MessageBox.Show(ex.InnerException.ToString(), "PhoenixSQL");
                }
            }
        }

        /// <summary>
        /// Enables all three link buttons first, then lets SelectConnectionInfo check the site's
        /// default and disable the other two. In the reverse order, the buttons
        /// SelectConnectionInfo disabled would be enabled again.
        /// </summary>
        private void comBoxSiteId_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                EnableOrDisableRdbBtn();
                SelectConnectionInfo();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        private void rdbBtnOff_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!btnDownLoad.IsEnabled)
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
        /// The selected item is one of the integers from FontsAndColors; it is turned into text and
        /// parsed back into the font size.
        /// </summary>
        private void cmbBoxFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                txtChatWindow.FontSize = Convert.ToInt32(cmbBoxFontSize.SelectedItem.ToString());
                txtChatWindow.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");

            }
        }

        /// <summary>
        /// Errors here are shown with their full exception text rather than just the message.
        /// </summary>
        private void lblDisconnect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Disconnect();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "PhoenixSQL");
            }

        }

        #endregion

        #region ENDTOEND
        /// <summary>
        /// Row 0 of the site list is the "Please select" row that LoadSiteID inserts, so only an
        /// index above 0 is a real site.
        /// </summary>
        private void lblConnect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (comBoxSiteId.SelectedIndex > 0)
                {

                    // Cuenta calls SetText(Response) on its own thread. SetText pauses there and
                    // updates the UI only when the socket is connected.
                    Thread cuentaThread = new Thread(Cuenta);
                    cuentaThread.Start();
                    SetDeActiveImgToConnBtn();
                    newThread1 = new Thread(new ParameterizedThreadStart(Modem));
                    // ConnectFSC opens the chosen link on this UI thread. Its exceptions reach the
                    // catch below and are shown in a message box.
                    ConnectFSC();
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
        /// Accepts a key only when the caret sits at or past itxtChatWinLen, the text length
        /// PreviewKeyDown recorded just before. Otherwise the caret is moved to the end and the key
        /// is swallowed, so earlier output can't be edited. Shifted digit keys append the symbols
        /// of a US keyboard's number row, and every other key goes to FilterFSCCommand.
        /// </summary>
        private void txtChatWindow_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Example: with itxtChatWinLen at 50 and a 50-character text, a caret at 50
                // passes. A caret left at 20 by a click fails, and the key is discarded.
                if ((txtChatWindow.Text.Length - 1 > 0 && txtChatWindow.CaretIndex > itxtChatWinLen) || (txtChatWindow.CaretIndex == itxtChatWinLen))
                {
                    SetValue(CursorPositionProperty, txtChatWindow.Text.Length);
                    if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.D0)//shift+0
                    {
                        sEnterdStr = sEnterdStr + ")";
                    }
                    else if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.D1)//shift+1
                    {
                        sEnterdStr = sEnterdStr + "!";
                    }
                    else if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.D2)//shift+2
                    {
                        sEnterdStr = sEnterdStr + "@";
                    }
                    else if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.D3)//shift+3
                    {
                        sEnterdStr = sEnterdStr + "#";
                    }
                    else if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.D4)//shift+4
                    {
                        sEnterdStr = sEnterdStr + "$";
                    }
                    else if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.D5)//shift+5
                    {
                        sEnterdStr = sEnterdStr + "%";
                    }
                    else if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.D6)//shift+6
                    {
                        sEnterdStr = sEnterdStr + "^";
                    }
                    else if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.D7)//shift+7
                    {
                        sEnterdStr = sEnterdStr + "&";
                    }
                    else if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.D8)//shift+8
                    {
                        sEnterdStr = sEnterdStr + "*";
                    }
                    else if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.D9)//shift+9
                    {
                        sEnterdStr = sEnterdStr + "(";
                    }
                    else
                    {
                        FilterFSCCommand(e);                    
                    }
                    // Leaving the key unhandled lets the TextBox insert the character itself, so
                    // the display and sEnterdStr grow side by side.
                    e.Handled = false;
                }
                else
                {
                    SetValue(CursorPositionProperty, txtChatWindow.Text.Length);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// Runs before KeyDown for the same key, because preview events tunnel first. It applies
        /// Ctrl shortcuts to sEnterdStr, records the text length that KeyDown compares against,
        /// blocks Delete and guards Backspace. It then passes every key to HandleCommunication,
        /// which acts only on Enter.
        /// </summary>
        private void txtChatWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bool bIsPassThroughKey = false;
                // For a pass-through site, Ctrl turns the code FilterFSCCommand stored on the
                // latest KeyDown into a control character by subtracting 64. A stored 75 ('K')
                // becomes 75 - 64 = 11, and character 11 is appended. The codes of 'L' and 'R' are
                // left to the explicit branches below.
                if (isEnabledPassThrough)
                {
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        if ((iPassThroughAsciiValue >= 48 && iPassThroughAsciiValue <= 57) || (iPassThroughAsciiValue >= 65 && iPassThroughAsciiValue <= 90) || (iPassThroughAsciiValue >= 97 && iPassThroughAsciiValue <= 122))
                        {
                            if (iPassThroughAsciiValue != 76 && iPassThroughAsciiValue != 82 && iPassThroughAsciiValue != 82)
                            {
                                iPassThroughAsciiValue = iPassThroughAsciiValue - iDefautlVal;
                                sEnterdStr = sEnterdStr + Convert.ToChar(iPassThroughAsciiValue).ToString();
                                bIsPassThroughKey = true;
                            }
                        }
                    }
                }

                if (!bIsPassThroughKey)
                {
                    // These shortcuts work on every site. Ctrl+L appends 76 - 64 = 12, Ctrl+R
                    // appends 82 - 64 = 18, and Ctrl+A appends character 1.
                    if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.L)
                    {
                        iPassThroughAsciiValue = 'L' - iDefautlVal;
                        sEnterdStr = sEnterdStr + Convert.ToChar(iPassThroughAsciiValue).ToString();
                    }
                    else if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.R)
                    {
                        iPassThroughAsciiValue = 'R' - iDefautlVal;
                        sEnterdStr = sEnterdStr + Convert.ToChar(iPassThroughAsciiValue).ToString();
                    }
                    else if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.A)
                    {
                        sEnterdStr = sEnterdStr + Convert.ToChar(1).ToString();
                    }
                }
                // Recorded before the key changes the text, so KeyDown compares the caret with the
                // length as it was.
                itxtChatWinLen = txtChatWindow.Text.Length;
                if (Response != null && Response != string.Empty)
                {
                    iIpResposeLen = Response.Length;
                }
                if (Response != null && Response != string.Empty)
                {
                    iIpResposeLen = Response.Length;
                }
                // Delete is swallowed outright, so the TextBox never removes a character after the
                // caret. sEnterdStr has no step that would match such a deletion.
                if (e.Key == Key.Delete)
                {
                    e.Handled = true;
                }
                // On an open TCP/IP link, Backspace is allowed only while the text is longer than
                // the received response. With Response at 40 characters and a 43-character text,
                // the last buffered character is dropped and the TextBox deletes one. With a
                // 40-character text, the key is swallowed.
                if (e.Key == Key.Back)
                {
                    if ((bool)radBtnTCPIP.IsChecked && m_clientSocket.Connected)
                    {
                        if (iIpResposeLen < itxtChatWinLen)
                        {
                            if (sEnterdStr.Length > 0)
                            {
                                sEnterdStr = sEnterdStr.Remove(sEnterdStr.Length - 1, 1);
                            }
                            e.Handled = false;
                        }
                        else
                        {
                            e.Handled = true;
                        }

                    }
                    else if ((serialPort1 != null && serialPort1.IsOpen) || (cCommPort != null && cCommPort.IsOpen))
                    {
                        int i32Textlen = txtChatWindow.CaretIndex;
                        string sTxtTemp = txtChatWindow.Text.Replace(sCrLf, string.Empty);
                        // This strips Ctrl+C characters from mModemOP itself, not only from the
                        // copy used for the count.
                        mModemOP = mModemOP.Replace(Convert.ToChar(3).ToString(), string.Empty);
                        string sModeTxt = mModemOP.Replace(sCrLf, string.Empty);
                        int modelLen = sModeTxt.Length;
                        if (modelLen < sTxtTemp.Length)
                        {
                            if (sEnterdStr.Length > 0)
                            {
                                sEnterdStr = sEnterdStr.Remove(sEnterdStr.Length - 1, 1);
                            }
                            e.Handled = false;
                        }
                        else
                        {
                            e.Handled = true;
                        }

                    }
                }

                // Ctrl+A was already appended as character 1 above. Marking it handled stops the
                // TextBox from selecting all of its text.
                if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.A)
                {
                    e.Handled = true;
                }
                HandleCommunication(e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// Also runs after every programmatic Text change made by the receive paths. That keeps
        /// itxtChatWinLen and iIpResposeLen following incoming data and brings the caret and scroll
        /// position back to the end each time.
        /// </summary>
        private void txtChatWindow_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (txtChatWindow.Text.Length - 1 > 0 && txtChatWindow.CaretIndex > txtChatWindow.Text.Length - 1)
                {
                    sTxtBoxPreviousData = txtChatWindow.Text;
                }
                if (Response != null && Response != string.Empty)
                {
                    iIpResposeLen = Response.Length;
                }
                itxtChatWinLen = txtChatWindow.Text.Length;
                txtChatWindow.SelectionStart = txtChatWindow.Text.Length;
                txtChatWindow.Focus();
                txtChatWindow.ScrollToEnd();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        #region COMMON (INDEPENDENT)
        /// <summary>
        /// Thread entry started by lblConnect_Click; it shows the current Response through SetText.
        /// </summary>
        private void Cuenta()
        {
            SetText(Response);
        }

        /// <summary>
        /// Replaces the whole text box with value rather than appending, so callers pass the whole
        /// session (Response) each time. The 200 ms pause runs on the calling thread, and Invoke
        /// blocks that thread until the UI update is done. Nothing happens while isStop is set or
        /// while the socket is not connected, so on a serial-only link the call has no effect.
        /// </summary>
        public void SetText(string value)
        {
            if (!isStop)
            {
                if (m_clientSocket.Connected)
                {
                    Thread.Sleep(200);
                    System.Windows.Threading.Dispatcher dispatcher = System.Windows.Application.Current.Dispatcher;
                    var priority = System.Windows.Threading.DispatcherPriority.Normal;
                    dispatcher.Invoke(priority, new ThreadStart(() =>
                    {
                        txtChatWindow.Text = value;
                        sTxtChatWinDataWithoutReplaceTxt = value;
                        #region CODE REVIEW FIX UG 413
                        // Each control character becomes exactly one space, so the text keeps the
                        // same length as Response and the TCP/IP backspace rule that compares
                        // those lengths stays accurate.
                        txtChatWindow.Text = txtChatWindow.Text.Replace(sBackSpace, " ");
                        txtChatWindow.Text = txtChatWindow.Text.Replace(sCmdCtrlC, " ");
                        txtChatWindow.Text = txtChatWindow.Text.Replace(sSTART_STRING, " ");
                        txtChatWindow.Text = txtChatWindow.Text.Replace("\a", " ");
                        #endregion
                    }));
                }
            }
        }

        public string FormatRecvMessage(string sData)
        {
            try
            {
                char[] splitter = { '@' };
                sData = sData.Replace(sCrLf, "\r\n" + "@");
                sData = sData.Replace(sCr, sCrAscii).Replace(sLf, sLfAscii).Replace(sCmdCtrlC, sCmdCtrlCAscii).Replace(sSTART_STRING, sCtrlAAscii);
                #region CODE REVIEW FIX UG 413
                sData = sData.Replace(sBackSpace, sBackSpaceAscii);
                #endregion
                string[] arrData = sData.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                sData = string.Empty;
                foreach (string s in arrData)
                {
                    sData = sData + s;
                }
                return sData;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region MODEM
        /// <summary>
        /// Appends value on the UI thread. Invoke blocks the caller until the text is shown.
        /// </summary>
        public void SetModemText(string value)
        {
            System.Windows.Threading.Dispatcher dispatcher = System.Windows.Application.Current.Dispatcher;
            dispatcher.Invoke(
                DispatcherPriority.Normal,
          new ThreadStart(delegate
          {
              txtChatWindow.Text += value;
          }));
        }

        public void RefereshModemStrOnTxtBox(object s)
        {
            if (s != null && s != (object)string.Empty)
            {
                string ch = s.ToString();
                for (int i = 0; i < 10000; i++)
                {
                    SetModemText(i.ToString());
                }
            }
        }

        public void Modem1(object s)
        {
            if (!newThread1.IsAlive)
                newThread1.Start("");
        }
        #endregion
        /// <summary>
        /// Writes strData to the text box line by line, dropping the '\n' separators. It stops
        /// early when the space bar has set sIsBreak, clearing the flag so the next run starts
        /// fresh.
        /// </summary>
        public void Modem(object s)
        {
            string[] splitter = strData.Split('\n');
            for (int j = 0; j <= splitter.Length - 1; j++)
            {
                if (sIsBreak)
                {
                    sIsBreak = false;
                    break;
                }
                SetValues(splitter[j].ToString());
                this.Refresh();
            }
        }
        #region COMMON (INDEPENDENT)
        /// <summary>
        /// Same dispatcher append as SetModemText; Modem uses it for each line.
        /// </summary>
        private void SetValues(string str)
        {
            System.Windows.Threading.Dispatcher dispatcher = System.Windows.Application.Current.Dispatcher;
            dispatcher.Invoke(
                DispatcherPriority.Normal,
          new ThreadStart(delegate
          {
              txtChatWindow.Text += str;
          }));
        }

        #endregion

        #region TCP/IP Connectivity
        /// <summary>
        /// Opens a new TCP/IP socket to the host and port, clears the text box, sends a carriage
        /// return once connected and starts the asynchronous receive chain. The finally block sets
        /// the connect and disconnect controls from the socket's final Connected state, and any
        /// exception then continues to the caller.
        /// </summary>
        private void TCPIPConnect(string sIpAddress, string sPortNo)
        {
            try
            {
                m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPAddress IpAddress;
                if (!IPAddress.TryParse(sIpAddress, out IpAddress))
                {
                    // A name that is not an IP literal is looked up through DNS, and the first
                    // IPv4 address in the returned list is used.
                    IpAddress = Dns.GetHostEntry(sIpAddress).AddressList.First(a => a.AddressFamily == AddressFamily.InterNetwork);
                }
                else
                {
                    IpAddress = IPAddress.Parse(sIpAddress);
                }
                // A port that is not a whole number throws FormatException here, before any
                // connection attempt.
                int PortNo = Convert.ToInt32(sPortNo);
                IPEndPoint ipEnd = new IPEndPoint(IpAddress, PortNo);
                #region CodeReview - UG 413
                txtChatWindow.Text = "";
                #endregion
                if (m_clientSocket.Connected)
                {
                    m_clientSocket.Shutdown(SocketShutdown.Both);
                    m_clientSocket.Close();
                }
                if (!m_clientSocket.IsBound)
                {
                    m_clientSocket.Connect(ipEnd);
                }
                // A short pause before checking Connected and sending the first line.
                Thread.Sleep(100);
                if (m_clientSocket.Connected)
                {
                    #region CODE REVIEW FIX UG-413
                    // A carriage return goes out as soon as the link is up. Send adds its own line
                    // ending after it.
                    Send("\r");
                    #endregion
                    // Must come after Connect, because BeginReceive needs a connected socket.
                    WaitForData();
                }
            }
            catch (SocketException)
            {
                throw;
            }
            finally
            {
                if (m_clientSocket.Connected)
                {
                    lblConnect.IsEnabled = false;
                    imgBtnConnect.IsEnabled = false;
                    SetDeActiveImgToConnBtn();
                    lblDisconnect.IsEnabled = true;
                    imgBtnDisconnect.IsEnabled = true;
                    SetActiveImgToDisConnBtn();
                }
                else
                {
                    lblConnect.IsEnabled = true;
                    imgBtnConnect.IsEnabled = true;
                    SetActiveImgToConnBtn();
                    lblDisconnect.IsEnabled = false;
                    imgBtnDisconnect.IsEnabled = false;
                    SetDeActiveImgToDisConnBtn();
                }
            }
        }

        #region CODE REVIEW UG413
        /// <summary>
        /// WriteLine appends Environment.NewLine, so "DIR" goes out as "DIR\r\n" and the initial
        /// "\r" as "\r\r\n". StreamWriter's default encoding here is UTF-8. The command is also
        /// kept in sTempTcpIpCmd, and failures such as a closed socket propagate to the caller.
        /// </summary>
        private void Send(string cmd)
        {
            try
            {
                string sMsg = cmd;
                sTempTcpIpCmd = cmd;
                NetworkStream ns = new NetworkStream(m_clientSocket);
                StreamWriter sw = new StreamWriter(ns);
                sw.WriteLine(sMsg);
                sw.Flush();
            }
            catch
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Runs on a thread-pool thread for each completed receive. It decodes the bytes as UTF-8,
        /// appends them to Response and shows the whole Response through SetText. A closed socket
        /// is logged, and any other failure is swallowed, which ends the receive chain because
        /// WaitForData is not reached.
        /// </summary>
        private void OnDataReceived(IAsyncResult asyn)
        {
            try
            {
                SocketPacket theSockId = (SocketPacket)asyn.AsyncState;
                int iRx = theSockId.thisSocket.EndReceive(asyn);
                // A receive of zero bytes means the remote side closed the connection. Returning
                // without calling WaitForData ends reading.
                if (iRx == 0)
                {
                    return;
                }
                char[] chars = new char[iRx];
                System.Text.Decoder d = System.Text.Encoding.UTF8.GetDecoder();
                int charLen = d.GetChars(theSockId.dataBuffer, 0, iRx, chars, 0);
                String szData = new string(chars);
                Thread.Sleep(200);
                // Each "\b N CR LF" sequence in a chunk that starts with one becomes CR LF, so
                // "\bN\r\nR>" turns into "\r\nR>". Replace changes every occurrence in the chunk,
                // not only the leading one.
                if (szData.Length >= 4)
                {
                    if (szData.Substring(0, 4) == "\bN\r\n")
                    {
                        szData = szData.Replace("\bN\r\n", sCrLf);
                    }
                }
                Response += szData;
                sData = sData + Response;
                SetText(Response);
                // The next receive is armed from inside this callback, and this chain is what
                // keeps reading going. It ends when the remote side closes (a zero-byte receive),
                // or when Disconnect closes the socket and EndReceive throws
                // ObjectDisposedException.
                WaitForData();
            }
            catch (ObjectDisposedException)
            {
                Debugger.Log(0, "1", "\nOnDataReceived: Socket has been closed\n");
            }
            catch
            {
            }
        }
        #region UG-413 Code Review Fix
        /// <summary>
        /// Arms one asynchronous receive on m_clientSocket. The callback delegate is created once
        /// and reused. Each receive gets a new SocketPacket, so its buffer is not shared with a
        /// receive still being processed. An exception from BeginReceive, for example on a closed
        /// socket, goes to the caller.
        /// </summary>
        private void WaitForData()
        {
            try
            {
                if (m_pfnCallBack == null)
                {
                    m_pfnCallBack = new AsyncCallback(OnDataReceived);
                }
                SocketPacket theSocPkt = new SocketPacket();
                theSocPkt.thisSocket = m_clientSocket;
                // Start listening to the data asynchronously
                m_result = m_clientSocket.BeginReceive(theSocPkt.dataBuffer,
                                                        0, theSocPkt.dataBuffer.Length,
                                                        SocketFlags.None,
                                                        m_pfnCallBack,
                                                        theSocPkt);
            }
            catch
            {
                throw;
            }
        }
        #endregion
        #endregion

        public void SetFSCOutPut(string value)
        {
            string[] splitter = sData.Split('\n');
            if (!isStop)
            {
                for (int j = 0; j <= splitter.Length - 1; j++)
                {
                    if (!isStop)
                    {
                        SetText(splitter[j].ToString());
                    }
                    else
                    {
                        do
                        {
                        }
                        while (isStop);
                    }
                    sData = string.Empty;
                }
            }
        }

        #region COMMON (INDEPENDENT)
        /// <summary>
        /// Acts only on Enter, and the last line of the text box decides the path. If that line
        /// holds "r&gt;", "R&gt;", the main password request or the pass-through banner, sPasThrCmd
        /// plus the buffer is sent as it is. Otherwise character 4 is removed first, and when the
        /// command contains "pass" in any case, every '&gt;' is removed too. A last line of "SYS
        /// R&gt;", for example, takes the first path.
        /// </summary>
        private void HandleCommunication(KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    #region CODE REVIEW FIX UG-413
                    string sReturnMesg = string.Empty;
                    #endregion
                    isStop = false;
                    string sWholeStr = txtChatWindow.Text;
                    // The last element after splitting on '\n' is the text after the final line
                    // break: the line the user is typing on.
                    string[] splitter = sWholeStr.Split('\n');
                    string sLast = splitter[splitter.Length - 1].ToString();
                    if (sLast.ToString().Contains("r>".ToString()) || sLast.ToString().Contains("R>".ToString()) || sLast.ToString().Contains("ENTER MAIN PASSWORD".ToString()) || sLast.ToString().Contains("PASSTHRU TERMINAL MODE ENABLED ([ctrl][Z] to disable)".ToString()))
                    {
                        // Any literal "System" text is dropped from the buffer before sending, on
                        // both paths.
                        sEnterdStr = sEnterdStr.Replace("System", "");
                        if ((bool)radBtnTCPIP.IsChecked)
                        {
                            if (m_clientSocket.Connected)
                            {
                                // Over TCP/IP the buffer is sent only while the socket is
                                // connected, and it is cleared only after sending.
                                Send(sPasThrCmd + sEnterdStr);
                                sEnterdStr = string.Empty;
                            }
                        }
                        else if ((bool)radBtnModem.IsChecked)
                        {
                            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
                            {
                                if (m_clientSocket.Connected)
                                {
                                    Send(Convert.ToChar(3).ToString());
                                }
                                else if (serialPort1.IsOpen)
                                {
                                    SendModemCommand(Convert.ToChar(3).ToString());
                                    MoveDown();
                                }
                            }
                            else
                            {
                                // Serial sends also trim the typed characters from the end of the
                                // box (see SendModemCommand) and move the caret to the end.
                                SendModemCommand(sPasThrCmd + sEnterdStr);
                                MoveDown();
                                sEnterdStr = string.Empty;
                            }
                        }
                        else if ((bool)rdbBtnCOM.IsChecked)
                        {
                            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
                            {
                                if (m_clientSocket.Connected)
                                {
                                    Send(Convert.ToChar(3).ToString());
                                }
                                else if (serialPort1.IsOpen)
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
                                SendCOMCommand(sPasThrCmd + sEnterdStr);
                                MoveDown();
                                sEnterdStr = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        sEnterdStr = sEnterdStr.Replace("System", "");
                        sEnterdStr = sEnterdStr.Replace(Convert.ToChar(4).ToString(), "");
                        if (sEnterdStr.ToLower().Contains("pass"))
                        {
                            sEnterdStr = sEnterdStr.Replace(">", "");
                        }
                        if ((bool)radBtnTCPIP.IsChecked && m_clientSocket.Connected)
                        {
                            Send(sPasThrCmd + sEnterdStr);
                            sEnterdStr = string.Empty;
                        }
                        else if ((bool)radBtnModem.IsChecked)
                        {
                            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
                            {
                                if (m_clientSocket.Connected)
                                {
                                    Send(Convert.ToChar(3).ToString());
                                }
                                else if (serialPort1.IsOpen)
                                {
                                    SendModemCommand(Convert.ToChar(3).ToString());
                                    MoveDown();
                                }
                            }
                            else
                            {
                                SendModemCommand(sEnterdStr);
                                MoveDown();
                                sEnterdStr = string.Empty;
                            }
                        }
                        else if ((bool)rdbBtnCOM.IsChecked)
                        {
                            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
                            {
                                if (m_clientSocket.Connected)
                                {
                                    Send(Convert.ToChar(3).ToString());
                                }
                                else if (serialPort1.IsOpen)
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
                                SendCOMCommand(sEnterdStr);
                                MoveDown();
                                sEnterdStr = string.Empty;
                            }
                        }
                        // On this path the buffer is cleared whichever link was used, even when
                        // nothing could be sent.
                        sEnterdStr = string.Empty;
                    }
                }
                string sAll = sData;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Maps the selected colour name to a brush, with "Navy Blue" using Brushes.Navy. A name
        /// with no case leaves the background unchanged. Focus then returns to the text box so
        /// typing continues there.
        /// </summary>
        private void SelectBackground()
        {
            try
            {
                switch (cmbSystemColor.SelectedItem.ToString())
                {
                    case "Black":
                        txtChatWindow.Background = Brushes.Black;
                        break;
                    case "Red":
                        txtChatWindow.Background = Brushes.Red;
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
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same name-to-brush mapping for the text colour, with the same fallback for an unknown
        /// name.
        /// </summary>
        private void SelectForeground()
        {
            try
            {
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
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Fetches the sites and inserts a "Please select" row with a null SiteId at index 0. That
        /// row is why other code treats only a SelectedIndex above 0 as a real site. The table must
        /// have SiteId and ShortName columns. When the service returns no rows, nothing is bound
        /// and the list stays empty. The view is set as the combo box's DataContext, not its
        /// ItemsSource.
        /// </summary>
        private void LoadSiteID()
        {
            try
            {
                dsSite = channel.GetSiteIDs();
                if (dsSite.Tables.Count > 0 && dsSite.Tables[0].Rows.Count > 0)
                {
                    DataTable dtSites = dsSite.Tables[0];
                    DataRow dr1 = dtSites.NewRow();
                    dr1["SiteId"] = System.DBNull.Value;
                    dr1["ShortName"] = "Please select";
                    dtSites.Rows.InsertAt(dr1, 0);
                    comBoxSiteId.DataContext = dtSites.DefaultView;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// Function will export FSC file 
        /// </summary>
        private void DownloadFile()
        {
            try
            {
                // Saves the whole text box to FSC.txt in the folder the user chooses, replacing
                // any file of that name. Cancelling the dialog writes nothing.
                System.Windows.Forms.FolderBrowserDialog objDialog = new System.Windows.Forms.FolderBrowserDialog();
                if (objDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    using (StreamWriter sw = new StreamWriter(objDialog.SelectedPath + "\\FSC.txt"))
                    {
                        sw.WriteLine(txtChatWindow.Text);
                        sw.Close();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the selected site's connection row and sets up the link buttons, with column 4
        /// equal to "3" turning pass-through on. When column 1 names a default link ("TCPIP" or
        /// "IP", "MODEM" or "COM", in any case), that button is checked and the other two are
        /// disabled; "ip" becomes "IP" and picks TCP/IP. When column 1 is empty, the first
        /// non-empty of IP address, phone port and COM setting picks the button, and all three stay
        /// enabled. Any other value changes nothing.
        /// </summary>
        private void SelectConnectionInfo()
        {
            try
            {
                if (comBoxSiteId.SelectedIndex > 0)
                {
                    DataSet dsTem = new DataSet();
                    dsTem = channel.GetConnectionInfo(comBoxSiteId.SelectedValue.ToString());
                    if (dsTem.Tables.Count > 0 && dsTem.Tables[0].Rows.Count > 0)
                    {
                        if (dsTem.Tables[0].Rows[0][3] != null)
                        {
                            if (dsTem.Tables[0].Rows[0][4].ToString() == "3")//Site Type = 3
                            {
                                isEnabledPassThrough = true;
                            }
                            else
                            {
                                isEnabledPassThrough = false;
                            }
                        }
                        sCommConn = dsTem.Tables[0].Rows[0][0].ToString();
                        sDefaultConn = dsTem.Tables[0].Rows[0][1].ToString();
                        sPhonePort = dsTem.Tables[0].Rows[0][2].ToString();
                        sIpAddress = dsTem.Tables[0].Rows[0][3].ToString();
                        if (sDefaultConn.ToUpper() == "TCPIP" || sDefaultConn.ToUpper() == "IP")
                        {
                            radBtnTCPIP.Content = "TCP/IP (Default)";
                            radBtnModem.Content = "Modem";
                            rdbBtnCOM.Content = "Com";
                            radBtnTCPIP.IsChecked = true;
                            radBtnModem.IsEnabled = false;
                            rdbBtnCOM.IsEnabled = false;
                        }
                        else if (sDefaultConn.ToUpper() == "MODEM")
                        {
                            radBtnTCPIP.Content = "TCP/IP";
                            radBtnModem.Content = "Modem (Default)";
                            rdbBtnCOM.Content = "Com";
                            radBtnModem.IsChecked = true;
                            radBtnTCPIP.IsEnabled = false;
                            rdbBtnCOM.IsEnabled = false;
                        }
                        else if (sDefaultConn.ToUpper() == "COM")
                        {
                            radBtnTCPIP.Content = "TCP/IP";
                            radBtnModem.Content = "Modem";
                            rdbBtnCOM.Content = "Com (Default)";
                            rdbBtnCOM.IsChecked = true;
                            radBtnModem.IsEnabled = false;
                            radBtnTCPIP.IsEnabled = false;
                        }
                        else if (sDefaultConn == null || sDefaultConn == string.Empty)
                        {
                            if (sIpAddress != null && sIpAddress != string.Empty)
                            {
                                radBtnTCPIP.IsChecked = true;
                            }
                            else if (sPhonePort != null && sPhonePort != string.Empty)
                            {
                                radBtnModem.IsChecked = true;
                            }
                            else if (sCommConn != null && sCommConn != string.Empty)
                            {
                                rdbBtnCOM.IsChecked = true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Opens the link whose button is checked, testing COM, then modem, then TCP/IP. For
        /// TCP/IP, sIpAddress is split on character 47, '/', so "host/23" gives host "host" and
        /// port "23". A value without '/' throws IndexOutOfRangeException. Once any link is open,
        /// the text box becomes writable and the site list is locked until Disconnect.
        /// </summary>
        private void ConnectFSC()
        {
            try
            {
                string[] strIpAdd;

                if ((bool)rdbBtnCOM.IsChecked)
                {
                    ComConnection();
                }
                else if ((bool)radBtnModem.IsChecked)
                {
                    ModemConnect();
                }
                else if ((bool)radBtnTCPIP.IsChecked)
                {
                    strIpAdd = sIpAddress.ToString().Split(Convert.ToChar(47));
                    TCPIPConnect(strIpAdd[Convert.ToInt32(0)].ToString(), strIpAdd[Convert.ToInt32(1)].ToString());
                }
                if (((bool)radBtnTCPIP.IsChecked && m_clientSocket.Connected) || (serialPort1 != null && serialPort1.IsOpen) || (cCommPort != null && cCommPort.IsOpen))
                {
                    txtChatWindow.IsReadOnly = false;
                    comBoxSiteId.IsEnabled = false;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Configures the shared cCommPort from the site's serial row (columns 0 to 4: baud rate,
        /// parity, data bits, stop bits, port name). It sets a 60 s read timeout, DTR on and
        /// RTS/CTS handshaking, then opens the port and clears the text box and mModemOP so
        /// received output starts from empty. If the service returns no rows, nothing is opened and
        /// no error is shown.
        /// </summary>
        private void ComConnection()
        {
            try
            {
                try
                {
                    DataSet dsCommTemp = new DataSet();
                    dsCommTemp = channel.GetModemConnInfo(comBoxSiteId.SelectedValue.ToString());
                    if (dsCommTemp.Tables.Count > 0 && dsCommTemp.Tables[0].Rows.Count > 0)
                    {
                        // A baud rate or data-bit cell that is not a whole number throws
                        // FormatException here, which the catch below passes on.
                        int iBaudRate = Convert.ToInt32(dsCommTemp.Tables[0].Rows[0][0].ToString());
                        Parity eParity = GetParity(dsCommTemp.Tables[0].Rows[0][1].ToString().ToUpper());
                        int iDataBits = Convert.ToInt32(dsCommTemp.Tables[0].Rows[0][2].ToString());
                        StopBits eStopbits = GetStopBits(dsCommTemp.Tables[0].Rows[0][3].ToString());
                        string sPortName = dsCommTemp.Tables[0].Rows[0][4].ToString();
                        cCommPort.PortName = sPortName;
                        cCommPort.BaudRate = iBaudRate;
                        cCommPort.Parity = eParity;
                        cCommPort.DataBits = iDataBits;
                        cCommPort.StopBits = eStopbits;
                        cCommPort.ReadTimeout = 60000;
                        // Removing the handler before adding it keeps exactly one subscription,
                        // because the same port object is reused across connects.
                        cCommPort.DataReceived -= new SerialDataReceivedEventHandler(cCommPort_DataReceived);
                        cCommPort.DataReceived += new SerialDataReceivedEventHandler(cCommPort_DataReceived);
                        cCommPort.DtrEnable = true;
                        cCommPort.Handshake = Handshake.RequestToSend;
                        // If the port is already open, the buttons are set to the connected state
                        // and the connect fails with "Port has been opened already".
                        if (cCommPort.IsOpen)
                        {
                            lblDisconnect.IsEnabled = true;
                            imgBtnDisconnect.IsEnabled = true;
                            SetActiveImgToDisConnBtn();
                            lblConnect.IsEnabled = false;
                            imgBtnConnect.IsEnabled = false;
                            SetDeActiveImgToConnBtn();
                            throw new Exception("Port has been opened already");
                        }
                        if (cCommPort.IsOpen)
                        {
                            cCommPort.Close();
                        }
                        // Once open, the port raises DataReceived, which feeds
                        // cCommPort_DataReceived and AddTextToTextBox.
                        cCommPort.Open();
                        txtChatWindow.Text = "";
                        mModemOP = string.Empty;
                        SetText(strData);
                    }
                }
                catch (Exception)
                {
                    // On any failure the disconnect control is enabled before rethrowing. The
                    // outer finally then sets every button again from IsOpen, so the final state
                    // depends only on whether the port is open.
                    lblDisconnect.IsEnabled = true;
                    SetActiveImgToDisConnBtn();
                    throw;
                }
            }
            finally
            {
                if (cCommPort.IsOpen)
                {
                    lblConnect.IsEnabled = false;
                    imgBtnConnect.IsEnabled = false;
                    SetDeActiveImgToConnBtn();
                    lblDisconnect.IsEnabled = true;
                    imgBtnDisconnect.IsEnabled = true;
                    SetActiveImgToDisConnBtn();
                }
                else
                {
                    lblConnect.IsEnabled = true;
                    imgBtnConnect.IsEnabled = true;
                    SetActiveImgToConnBtn();
                    lblDisconnect.IsEnabled = false;
                    imgBtnDisconnect.IsEnabled = false;
                    SetDeActiveImgToDisConnBtn();
                }
                txtChatWindow.Focus();
            }
        }
        /// <summary>
        /// Creates a new modem port from the site's serial row (the same five columns as
        /// ComConnection) and dials column 5 with the ATDT command. The reply gathered by the
        /// polling loop is shown first, and only then is DataReceived subscribed. That order keeps
        /// the event handler from competing with the loop for the same bytes.
        /// </summary>
        private void ModemConnect()
        {
            try
            {
                try
                {
                    serialPort1 = new SerialPort();
                    strData = string.Empty;
                    DataSet dsModTemp = new DataSet();
                    dsModTemp = channel.GetModemConnInfo(comBoxSiteId.SelectedValue.ToString());
                    if (dsModTemp.Tables.Count > 0 && dsModTemp.Tables[0].Rows.Count > 0)
                    {
                        int iBaudRate = Convert.ToInt32(dsModTemp.Tables[0].Rows[0][0].ToString());
                        Parity eParity = GetParity(dsModTemp.Tables[0].Rows[0][1].ToString().ToUpper());
                        int iDataBits = Convert.ToInt32(dsModTemp.Tables[0].Rows[0][2].ToString());
                        StopBits eStopbits = GetStopBits(dsModTemp.Tables[0].Rows[0][3].ToString());
                        string sPortName = dsModTemp.Tables[0].Rows[0][4].ToString();
                        string sModemcmd = "ATDT" + dsModTemp.Tables[0].Rows[0][5].ToString();
                        serialPort1.PortName = sPortName;
                        serialPort1.BaudRate = iBaudRate;
                        serialPort1.Parity = eParity;
                        serialPort1.DataBits = iDataBits;
                        serialPort1.StopBits = eStopbits;
                        serialPort1.DtrEnable = true;
                        serialPort1.Handshake = Handshake.RequestToSend;
                        if (serialPort1.IsOpen)
                        {
                            lblDisconnect.IsEnabled = true;
                            imgBtnDisconnect.IsEnabled = true;
                            SetActiveImgToDisConnBtn();
                            lblConnect.IsEnabled = false;
                            imgBtnConnect.IsEnabled = false;
                            SetDeActiveImgToConnBtn();
                            throw new Exception("Port has been opened already");
                        }
                        serialPort1.Open();
                        // Characters 13 and 10 end the dial command with CR LF.
                        serialPort1.Write(sModemcmd + Convert.ToChar(13) + Convert.ToChar(10));
                        // Clearing the box and mModemOP here makes the dial reply the first text
                        // the serial backspace rule treats as received output.
                        txtChatWindow.Text = "";
                        mModemOP = string.Empty;
                        // Polls the port on the calling thread until the reply ends in a prompt,
                        // ':' or '?', or reports BUSY or NO CARRIER; after 90 s without one it
                        // throws "Carrier is not Detected".
                        DateTime dtDialEnd = DateTime.Now.AddMilliseconds(90000);
                        do
                        {
                            if (DateTime.Now > dtDialEnd) throw new Exception("Carrier is not Detected");
                            strTemp = serialPort1.ReadExisting();
                            strData = strData + strTemp;
                        } while (!strData.ToUpper().Contains("r>") && !strData.ToUpper().Contains("R>") && !strData.Trim().EndsWith(":") && !strData.Trim().EndsWith("?") && !strData.ToUpper().Contains("BUSY") && !strData.ToUpper().Contains("NO CARRIER"));
                        // g hands the dial reply to AddTextToTextBox, which appends it to both the
                        // text box and mModemOP.
                        status = true;
                        g = strData;
                        AddTextToTextBox();
                        serialPort1.DataReceived += new SerialDataReceivedEventHandler(serialPort1_DataReceived);
                    }
                }
                catch (Exception)
                {
                    // When the failure comes after Open, such as the 90 s timeout, the port is not
                    // closed here. The finally below then shows the connected state for as long as
                    // the port stays open.
                    lblDisconnect.IsEnabled = true;
                    SetActiveImgToDisConnBtn();
                    throw;
                }
            }
            finally
            {
                if (serialPort1.IsOpen)
                {
                    lblConnect.IsEnabled = false;
                    imgBtnConnect.IsEnabled = false;
                    SetDeActiveImgToConnBtn();
                    lblDisconnect.IsEnabled = true;
                    imgBtnDisconnect.IsEnabled = true;
                    SetActiveImgToDisConnBtn();
                }
                else
                {
                    lblConnect.IsEnabled = true;
                    imgBtnConnect.IsEnabled = true;
                    SetActiveImgToConnBtn();
                    lblDisconnect.IsEnabled = false;
                    imgBtnDisconnect.IsEnabled = false;
                    SetDeActiveImgToDisConnBtn();
                }
            }
        }
        /// <summary>
        /// Runs on a SerialPort worker thread. The 100 ms pause lets more bytes arrive before
        /// ReadExisting. The text passes through the shared field g to AddTextToTextBox, which
        /// moves itself onto the UI thread. Errors are shown with their full text.
        /// </summary>
        private void cCommPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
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
        /// Same path for the modem port, with a 300 ms pause.
        /// </summary>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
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
        /// Closes whichever links are open. Closing the socket makes the pending receive end with
        /// ObjectDisposedException in OnDataReceived. The modem port is also disposed, since
        /// ModemConnect creates a new one, while cCommPort is only closed because it is reused. The
        /// buttons return to the disconnected state, the text box turns read-only and the site list
        /// is unlocked. The 500 ms pause runs on the UI thread.
        /// </summary>
        private void Disconnect()
        {
            try
            {
                if (m_clientSocket != null && m_clientSocket.Connected)
                {
                    m_clientSocket.Close();
                }
                if (serialPort1 != null && serialPort1.IsOpen)
                {
                    serialPort1.Close();
                    serialPort1.Dispose();
                }

                if (cCommPort != null && cCommPort.IsOpen)
                {
                    cCommPort.Close();
                }

                lblConnect.IsEnabled = true;
                imgBtnConnect.IsEnabled = true;
                SetActiveImgToConnBtn();
                lblDisconnect.IsEnabled = false;
                imgBtnDisconnect.IsEnabled = false;
                SetDeActiveImgToDisConnBtn();
                Thread.Sleep(500);
                txtChatWindow.IsReadOnly = true;
                comBoxSiteId.IsEnabled = true;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns false with a message while any link is open, and the caller closes the page only
        /// on true. Otherwise it resets the controls and returns true.
        /// </summary>
        private bool Exit()
        {
            try
            {
                if ((m_clientSocket != null && m_clientSocket.Connected) || (serialPort1 != null && serialPort1.IsOpen) || (cCommPort != null && cCommPort.IsOpen))
                {
                    MessageBox.Show("Terminal Window is currently in use", "PhoenixSQL");
                    return false;
                }
                else
                {
                    lblConnect.IsEnabled = true;
                    imgBtnConnect.IsEnabled = true;
                    SetActiveImgToConnBtn();
                    lblDisconnect.IsEnabled = false;
                    imgBtnDisconnect.IsEnabled = false;
                    SetDeActiveImgToDisConnBtn();
                    Thread.Sleep(500);
                    txtChatWindow.IsReadOnly = true;
                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// The link buttons are usable only while a real site (index above 0) is selected.
        /// </summary>
        private void EnableOrDisableRdbBtn()
        {
            try
            {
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
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Expects an upper-case name, which both callers produce with ToUpper. "none" becomes
        /// "NONE" and maps to Parity.None, while anything unrecognised, such as "N", falls back to
        /// Parity.Even.
        /// </summary>
        private Parity GetParity(string sParity)
        {
            Parity eParity = Parity.Even;
            string str = sParity;
            switch (str)
            {
                case "EVEN":
                    eParity = Parity.Even;
                    break;
                case "ODD":
                    eParity = Parity.Odd;
                    break;
                case "NONE":
                    eParity = Parity.None;
                    break;
                case "MARK":
                    eParity = Parity.Mark;
                    break;
                case "SPACE":
                    eParity = Parity.Space;
                    break;

            }
            return eParity;
        }
        /// <summary>
        /// Matches the text exactly: "1", "1.5" and "2" map to their values. Anything else, such as
        /// "1.0" or an empty cell, gives StopBits.None, which SerialPort rejects with
        /// ArgumentOutOfRangeException when it is assigned.
        /// </summary>
        private StopBits GetStopBits(string sStopBits)
        {
            switch (sStopBits)
            {

                case "1": return StopBits.One;
                case "1.5": return StopBits.OnePointFive;
                case "2": return StopBits.Two;
                default: return StopBits.None;
            }
        }

        #region AddTextToTxtBox - sending modem connection info
        /// <summary>
        /// Hand-off slot between the serial receive paths and AddTextToTextBox. It holds one chunk
        /// and is emptied after display.
        /// </summary>
        string g = string.Empty;
        /// <summary>
        /// When called off the UI thread, it re-invokes itself through the dispatcher and waits, so
        /// g is read on the UI thread. It appends the raw chunk to mModemOP, drops a trailing CR LF
        /// from the box, appends the chunk and turns control characters into spaces. With the text
        /// "R&gt;\r\n" and g "OK", the box becomes "R&gt;OK".
        /// </summary>
        public void AddTextToTextBox()
        {
            if (txtChatWindow.Dispatcher.CheckAccess())
            {
                #region CODE REVIEW FIX UG 413
                mModemOP = mModemOP + g;
                if (txtChatWindow.Text.EndsWith(sCrLf))
                {
                    txtChatWindow.Text = txtChatWindow.Text.Substring(0, txtChatWindow.Text.Length - 2);
                }
                txtChatWindow.Text = txtChatWindow.Text + g;
                #endregion
                #region CODE REVIEW FIX UG 413
                txtChatWindow.Text = txtChatWindow.Text.Replace(Convert.ToChar(3).ToString(), " ");
                txtChatWindow.Text = txtChatWindow.Text.Replace(Convert.ToChar(1).ToString(), " ");
                txtChatWindow.Text = txtChatWindow.Text.Replace("\a", " ");
                txtChatWindow.Text = txtChatWindow.Text.Replace(sBackSpace, " ");
                txtChatWindow.Text = txtChatWindow.Text.Replace("\a", " ");

                #endregion
                g = string.Empty;
            }
            else
                txtChatWindow.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(AddTextToTextBox));
        }
        #endregion

        #region SendModemCommand
        /// <summary>
        /// Sends on the modem port only while it is open, and sends an empty or single-space
        /// command as a bare CR. Any other command except character 3 is first removed from the end
        /// of the text box, as many characters as it has, then written with CR LF. A text of
        /// "R&gt;DIR" and command "DIR" leave "R&gt;" in the box and send "DIR\r\n". If the box
        /// holds fewer characters than the command, Remove throws ArgumentOutOfRangeException.
        /// </summary>
        public void SendModemCommand(object oModemCmd)
        {
            try
            {
                if (serialPort1.IsOpen)
                {
                    string sModemCmd = oModemCmd.ToString();

                    // Only exact, case-sensitive matches are recorded.
                    if (sModemCmd == "BACKUP" || sModemCmd == "SYSBACKUP")
                    {
                        sModeCommand = sModemCmd;
                    }
                    if (sModemCmd == "" || sModemCmd == " ")
                    {
                        serialPort1.Write(Convert.ToChar(13).ToString());
                    }
                    else
                    {
                        int mCmdLen = sModemCmd.Length;
                        if (sModemCmd != Convert.ToChar(3).ToString())
                        {
                            txtChatWindow.Text = txtChatWindow.Text.Remove(txtChatWindow.Text.Length - sModemCmd.Length);
                        }
                        serialPort1.Write(sModemCmd + Convert.ToChar(13) + Convert.ToChar(10));
                    }
                    MoveDown();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        #region COM comm. Methods - sending COM commands to FSC
        /// <summary>
        /// Works like SendModemCommand but on cCommPort. Character 3 goes out alone with no line
        /// ending, other commands end with sCrLf, and the command is also kept in sCOMCmd.
        /// </summary>
        public void SendCOMCommand(object oCOMCmd)
        {
            try
            {
                if (cCommPort.IsOpen)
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
                        cCommPort.Write(Convert.ToChar(3).ToString());
                    }
                    else
                    {
                        int mCmdLen = sCOMCmd.Length;
                        if (sCOMCmd != Convert.ToChar(3).ToString())
                        {
                            txtChatWindow.Text = txtChatWindow.Text.Remove(txtChatWindow.Text.Length - sCOMCmd.Length);
                        }
                        cCommPort.Write(sCOMCmd + sCrLf);
                    }
                    MoveDown();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        #region cursor moves at the end of the string
        /// <summary>
        /// Puts the caret after the last character and returns focus to the text box.
        /// </summary>
        public void MoveDown()
        {
            try
            {
                txtChatWindow.SelectionStart = txtChatWindow.Text.Length;
                txtChatWindow.Focus();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        private void txtChatWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            MoveDown();
        }

        /// <summary>
        /// Registers preview handlers on the page for routed commands, so Undo and Redo raised
        /// inside the text box are caught here before the TextBox's own handling.
        /// </summary>
        public void HandleCtrlZ()
        {
            CommandManager.AddPreviewCanExecuteHandler(this, new CanExecuteRoutedEventHandler(OnPreviewCanExecuteHandler));
            CommandManager.AddPreviewExecutedHandler(this, new ExecutedRoutedEventHandler(OnPreviewExecutedEvent));
        }

        /// <summary>
        /// Reports Undo and Redo as always executable, so their Executed handler runs even when the
        /// TextBox has nothing to undo.
        /// </summary>
        private void OnPreviewCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Command == ApplicationCommands.Undo)
            {
                e.CanExecute = true;
                e.Handled = true;
            }
            else if (e.Command == ApplicationCommands.Redo)
            {
                e.CanExecute = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Undo sends character 26, the Ctrl+Z code, down each selected link that is open. Both
        /// commands are then marked handled so the TextBox never undoes or redoes text, which would
        /// leave sEnterdStr and the length counters out of step.
        /// </summary>
        private void OnPreviewExecutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == ApplicationCommands.Undo)
            {
                if ((bool)radBtnTCPIP.IsChecked && m_clientSocket != null && m_clientSocket.Connected)
                {
                    Send(Convert.ToChar(26).ToString());
                }
                if ((bool)radBtnModem.IsChecked && serialPort1 != null && serialPort1.IsOpen)
                {
                    serialPort1.Write(Convert.ToChar(26).ToString());
                }
                if ((bool)rdbBtnCOM.IsChecked && cCommPort != null && cCommPort.IsOpen)
                {
                    cCommPort.Write(Convert.ToChar(26).ToString());
                }
                e.Handled = true;
            }
            else if (e.Command == ApplicationCommands.Redo)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Called on key release, and the space is added to sEnterdStr here because the KeyDown
        /// path appends nothing for Key.Space. When the buffer holds only that space and the
        /// current line has text after its last '&gt;', or the text doesn't end with '&gt;' at all,
        /// an empty line goes out over the selected link.
        /// </summary>
        private void HandleSpacebarandBackSpace(KeyEventArgs e)
        {
            try
            {
                string sData = string.Empty;
                string sRecordTxt = string.Empty;

                if (e.Key == Key.Space)
                {
                    sEnterdStr = sEnterdStr + " ";

                    //Get the last line of send data
                    sRecordTxt = txtChatWindow.Text;
                    // With "R> " in the box after the space, the part after the last '>' trims to
                    // empty and nothing is sent. With a text that doesn't end in '>', the whole
                    // text counts and an empty line is sent.
                    if (txtChatWindow.Text.Trim().EndsWith(">"))
                    {
                        sData = txtChatWindow.Text;
                        int nEnd = sData.LastIndexOf('>');//last occure of >
                        sRecordTxt = sData.Substring(nEnd + 1, sData.Length - 1 - nEnd);
                        sRecordTxt = sRecordTxt.Trim();
                    }
                    if (sEnterdStr == " " && sRecordTxt.Length > 0)//if the string with space is pressing for the first time, then the sEnterdStr == " "
                    {
                        if ((bool)radBtnTCPIP.IsChecked && m_clientSocket.Connected)
                        {
                            // Send("") still writes a line ending, so the remote side receives a
                            // bare line end.
                            Send("");
                            sEnterdStr = string.Empty;
                        }
                        else if ((bool)radBtnModem.IsChecked)
                        {
                            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
                            {
                                if (m_clientSocket.Connected)
                                {
                                    Send(Convert.ToChar(3).ToString());
                                }
                                else if (serialPort1.IsOpen)
                                {
                                    SendModemCommand(Convert.ToChar(3).ToString());
                                    MoveDown();
                                }
                            }
                            else if (e.Key == Key.Space)
                            {
                                // On a modem link each such space also flips sIsBreak, which stops
                                // or re-allows the line-by-line output in Modem, and sends a bare
                                // CR.
                                if (serialPort1.IsOpen)
                                {
                                    if (sIsBreak)
                                    {
                                        sIsBreak = false;
                                    }
                                    else
                                    {
                                        sIsBreak = true;
                                    }
                                    if (serialPort1.IsOpen)
                                    {
                                        SendModemCommand("");
                                    }
                                    MoveDown();
                                }
                            }
                            else
                            {
                                SendModemCommand("");
                                MoveDown();
                                sEnterdStr = string.Empty;
                            }
                        }
                        else if ((bool)rdbBtnCOM.IsChecked)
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
                                if (cCommPort.IsOpen)
                                {
                                    SendCOMCommand("");
                                    MoveDown();
                                }
                            }
                            else
                            {
                                SendCOMCommand("");
                                MoveDown();
                                sEnterdStr = string.Empty;
                            }
                        }
                        sEnterdStr = string.Empty;
                        // bIsQuit records whether this space caused a send.
                        bIsQuit = true;
                    }
                    else
                    {
                        bIsQuit = false;
                    }
                }
                // A released Ctrl+C sends character 3 down the first open link, checked in the
                // order socket, modem port, COM port.
                if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
                {
                    if (m_clientSocket != null && m_clientSocket.Connected)
                    {
                        Send(Convert.ToChar(3).ToString());
                    }
                    else if (serialPort1 != null && serialPort1.IsOpen)
                    {
                        SendModemCommand(Convert.ToChar(3).ToString());
                        MoveDown();
                    }
                    else if (cCommPort != null && cCommPort.IsOpen)
                    {
                        SendCOMCommand(Convert.ToChar(3).ToString());
                        MoveDown();
                    }
                }

                txtChatWindow.SelectionStart = txtChatWindow.Text.Length;
                txtChatWindow.Focus();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void txtChatWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                HandleSpacebarandBackSpace(e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "PhoenixSQL");
            }
        }

        /// <summary>
        /// Appends the character a key produces to sEnterdStr, working from the name of its Key
        /// value. The code of that name's first character is stored for the pass-through rule and
        /// must fall in a digit, upper-case or lower-case range. Keys whose names match no branch,
        /// such as Return or Back, add nothing. Oem keys map to punctuation, D0 to D9 and the
        /// keypad to digits and operators, and letters follow Shift and Caps Lock.
        /// </summary>
        private void FilterFSCCommand(KeyEventArgs e)
        {
            try
            {
                iPassThroughAsciiValue = 0;
                sInputChar = e.Key.ToString();
                char[] photoID = sInputChar.ToCharArray();
                sInputStr = e.Key.ToString();

                if (photoID.Count() > 0)
                {
                    char c = photoID[0];
                    int asciiValue = Convert.ToInt32(c);
                    iPassThroughAsciiValue = asciiValue;
                    string inputText = e.Key.ToString();
                    sPasThrCmd = "";
                    if ((asciiValue >= 48 && asciiValue <= 57) || (asciiValue >= 65 && asciiValue <= 90) || (asciiValue >= 97 && asciiValue <= 122) &&
                        (asciiValue != 127 && asciiValue != 32 && asciiValue != 27 && asciiValue != 13 && asciiValue != 8 && asciiValue != 9 && asciiValue != 0))
                    {
                        // Names containing these words include the arrow keys, Tab, Escape and
                        // Caps Lock ("Capital"), which add nothing. Only the Oem punctuation keys
                        // below append a character.
                        if (inputText.Contains("Tab") || inputText.Contains("Right") || inputText.Contains("Left") || inputText.Contains("LWin") || inputText.Contains("System") || inputText.Contains("Apps") || inputText.Contains("Capital") || inputText.Contains("Escape") || inputText.Contains("Oem"))
                        {
                            if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem3)//shift+~
                            {
                                sEnterdStr = sEnterdStr + "~";
                            }
                            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemMinus)//shift+_
                            {
                                sEnterdStr = sEnterdStr + "_";
                            }
                            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemPlus)//shift+=
                            {
                                sEnterdStr = sEnterdStr + "+";
                            }
                            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem4)//shift+{
                            {
                                sEnterdStr = sEnterdStr + "{";
                            }
                            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem6)//shift+]
                            {
                                sEnterdStr = sEnterdStr + "}";
                            }
                            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem5)//shift+|
                            {
                                sEnterdStr = sEnterdStr + "|";
                            }
                            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem1)//shift+;
                            {
                                sEnterdStr = sEnterdStr + ":";
                            }
                            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem7)//shift+"
                            {
                                sEnterdStr = sEnterdStr + "\"";
                            }
                            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemComma)//shift+<
                            {
                                sEnterdStr = sEnterdStr + "<";
                            }
                            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemPeriod)//shift+>
                            {
                                sEnterdStr = sEnterdStr + ">";
                            }
                            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem2)//shift+?
                            {
                                sEnterdStr = sEnterdStr + "?";
                            }
                            else if (e.Key == Key.Oem3)//~
                            {
                                sEnterdStr = sEnterdStr + "`";
                            }
                            else if (e.Key == Key.OemMinus)//-
                            {
                                sEnterdStr = sEnterdStr + "-";
                            }
                            else if (e.Key == Key.OemPlus)//=
                            {
                                sEnterdStr = sEnterdStr + "=";
                            }
                            else if (e.Key == Key.Oem4)//{
                            {
                                sEnterdStr = sEnterdStr + "[";
                            }
                            else if (e.Key == Key.Oem6)//]
                            {
                                sEnterdStr = sEnterdStr + "]";
                            }
                            else if (e.Key == Key.Oem5)//|
                            {
                                sEnterdStr = sEnterdStr + "\\";
                            }
                            else if (e.Key == Key.Oem1)//;
                            {
                                sEnterdStr = sEnterdStr + ";";
                            }
                            else if (e.Key == Key.Oem7)//"
                            {
                                sEnterdStr = sEnterdStr + "'";
                            }
                            else if (e.Key == Key.OemComma)//,
                            {
                                sEnterdStr = sEnterdStr + ",";
                            }
                            else if (e.Key == Key.OemPeriod)//.
                            {
                                sEnterdStr = sEnterdStr + ".";
                            }
                            else if (e.Key == Key.Oem2)// /
                            {
                                sEnterdStr = sEnterdStr + "/";
                            }         
                        }
                        else if (e.Key == Key.D0 || e.Key == Key.D1 || e.Key == Key.D2 || e.Key == Key.D3 || e.Key == Key.D4 || e.Key == Key.D5 || e.Key == Key.D6 || e.Key == Key.D7 || e.Key == Key.D8 || e.Key == Key.D9)
                        {
                            // Removing "D" from the key name leaves the digit: "D7" becomes "7".
                            sEnterdStr = sEnterdStr + e.Key.ToString().Replace("D", "");
                        }
                        else if (e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.NumPad2 || e.Key == Key.NumPad3 || e.Key == Key.NumPad4 || e.Key == Key.NumPad5 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7 || e.Key == Key.NumPad8 || e.Key == Key.NumPad9 || e.Key == Key.Decimal || e.Key == Key.Divide || e.Key == Key.Multiply || e.Key == Key.Subtract || e.Key == Key.Add)
                        {
                            if (e.Key == Key.Decimal)
                            {
                                sEnterdStr = sEnterdStr + e.Key.ToString().Replace("Decimal", ".");
                            }
                            else if (e.Key == Key.Divide)
                            {
                                sEnterdStr = sEnterdStr + e.Key.ToString().Replace("Divide", "/");
                            }
                            else if (e.Key == Key.Multiply)
                            {
                                sEnterdStr = sEnterdStr + e.Key.ToString().Replace("Multiply", "*");
                            }
                            else if (e.Key == Key.Subtract)
                            {
                                sEnterdStr = sEnterdStr + e.Key.ToString().Replace("Subtract", "-");
                            }
                            else if (e.Key == Key.Add)
                            {
                                sEnterdStr = sEnterdStr + e.Key.ToString().Replace("Add", "+");
                            }
                            else
                            {
                                // Removing "NumPad" leaves the digit, so "NumPad3" becomes "3".
                                sEnterdStr = sEnterdStr + e.Key.ToString().Replace("NumPad", "");
                            }
                        }
                        else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.A || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.B || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.C || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.E || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.F || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.G || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.N || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.V || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.H || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.O || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.W || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.I || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.P || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.X || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.J || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Q || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Y || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.K || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.S || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Z || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.L || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.T || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.R || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.M || e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.U)
                        {
                            // Shift with a letter appends the upper-case key name even when Caps
                            // Lock is on.
                            sEnterdStr = sEnterdStr + e.Key.ToString();
                        }
                        else if (e.Key == Key.A || e.Key == Key.B || e.Key == Key.C || e.Key == Key.D || e.Key == Key.E || e.Key == Key.F || e.Key == Key.G || e.Key == Key.N || e.Key == Key.V || e.Key == Key.H || e.Key == Key.O || e.Key == Key.W || e.Key == Key.I || e.Key == Key.P || e.Key == Key.X || e.Key == Key.J || e.Key == Key.Q || e.Key == Key.Y || e.Key == Key.K || e.Key == Key.S || e.Key == Key.Z || e.Key == Key.L || e.Key == Key.T || e.Key == Key.R || e.Key == Key.M || e.Key == Key.U)
                        {
                            // Without Shift, the letter is upper-case only when Caps Lock reads as
                            // toggled; otherwise "Q" becomes "q".
                            if (System.Windows.Input.Keyboard.GetKeyStates(Key.Capital) == KeyStates.Toggled)
                            {
                                sEnterdStr = sEnterdStr + e.Key.ToString();
                            }
                            else
                            {
                                sEnterdStr = sEnterdStr + e.Key.ToString().ToLower();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Maps shifted digits, punctuation and keypad keys onto sEnterdStr in the same way as the
        /// key handlers above, with Shift+Apps giving "!".
        /// </summary>
        private void HandleSpecialCharacters(KeyEventArgs e)
        {
            try
            {
                if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem3)//shift+~
                {
                    sEnterdStr = sEnterdStr + "~";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemMinus)//shift+_
                {
                    sEnterdStr = sEnterdStr + "_";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemPlus)//shift+=
                {
                    sEnterdStr = sEnterdStr + "+";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem4)//shift+{
                {
                    sEnterdStr = sEnterdStr + "{";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem6)//shift+]
                {
                    sEnterdStr = sEnterdStr + "}";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem5)//shift+|
                {
                    sEnterdStr = sEnterdStr + "|";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem1)//shift+;
                {
                    sEnterdStr = sEnterdStr + ":";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem7)//shift+"
                {
                    sEnterdStr = sEnterdStr + "\"";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemComma)//shift+<
                {
                    sEnterdStr = sEnterdStr + "<";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.OemPeriod)//shift+>
                {
                    sEnterdStr = sEnterdStr + ">";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Oem2)//shift+?
                {
                    sEnterdStr = sEnterdStr + "?";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D0)//shift+0
                {
                    sEnterdStr = sEnterdStr + ")";
                }
                else if (System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.Apps)
                {
                    sEnterdStr = sEnterdStr + "!";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D2)//shift+2
                {
                    sEnterdStr = sEnterdStr + "@";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D3)//shift+3
                {
                    sEnterdStr = sEnterdStr + "#";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D4)//shift+4
                {
                    sEnterdStr = sEnterdStr + "$";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D5)//shift+5
                {
                    sEnterdStr = sEnterdStr + "%";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D6)//shift+6
                {
                    sEnterdStr = sEnterdStr + "^";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D7)//shift+7
                {
                    sEnterdStr = sEnterdStr + "&";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D8)//shift+8
                {
                    sEnterdStr = sEnterdStr + "*";
                }
                else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D9)//shift+9
                {
                    sEnterdStr = sEnterdStr + "(";
                }
                else if (e.Key == Key.D0 || e.Key == Key.D1 || e.Key == Key.D2 || e.Key == Key.D3 || e.Key == Key.D4 || e.Key == Key.D5 || e.Key == Key.D6 || e.Key == Key.D7 || e.Key == Key.D8 || e.Key == Key.D9)
                {
                    sEnterdStr = sEnterdStr + e.Key.ToString().Replace("D", "");
                }
                else if (e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.NumPad2 || e.Key == Key.NumPad3 || e.Key == Key.NumPad4 || e.Key == Key.NumPad5 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7 || e.Key == Key.NumPad8 || e.Key == Key.NumPad9 || e.Key == Key.Decimal || e.Key == Key.Divide || e.Key == Key.Multiply || e.Key == Key.Subtract || e.Key == Key.Add)
                {
                    if (e.Key == Key.Decimal)
                    {
                        sEnterdStr = sEnterdStr + e.Key.ToString().Replace("Decimal", ".");
                    }
                    else if (e.Key == Key.Divide)
                    {
                        sEnterdStr = sEnterdStr + e.Key.ToString().Replace("Divide", "/");
                    }
                    else if (e.Key == Key.Multiply)
                    {
                        sEnterdStr = sEnterdStr + e.Key.ToString().Replace("Multiply", "*");
                    }
                    else if (e.Key == Key.Subtract)
                    {
                        sEnterdStr = sEnterdStr + e.Key.ToString().Replace("Subtract", "-");
                    }
                    else if (e.Key == Key.Add)
                    {
                        sEnterdStr = sEnterdStr + e.Key.ToString().Replace("Add", "+");
                    }
                    else
                    {
                        sEnterdStr = sEnterdStr + e.Key.ToString().Replace("NumPad", "");
                    }
                }
                if (e.Key == Key.Oem3)//~
                {
                    sEnterdStr = sEnterdStr + "`";
                }
                else if (e.Key == Key.OemMinus)//-
                {
                    sEnterdStr = sEnterdStr + "-";
                }
                else if (e.Key == Key.OemPlus)//=
                {
                    sEnterdStr = sEnterdStr + "=";
                }
                else if (e.Key == Key.Oem4)//{
                {
                    sEnterdStr = sEnterdStr + "[";
                }
                else if (e.Key == Key.Oem6)//]
                {
                    sEnterdStr = sEnterdStr + "]";
                }
                else if (e.Key == Key.Oem5)//|
                {
                    sEnterdStr = sEnterdStr + "\\";
                }
                else if (e.Key == Key.Oem1)//;
                {
                    sEnterdStr = sEnterdStr + ";";
                }
                else if (e.Key == Key.Oem7)//"
                {
                    sEnterdStr = sEnterdStr + "'";
                }
                else if (e.Key == Key.OemComma)//,
                {
                    sEnterdStr = sEnterdStr + ",";
                }
                else if (e.Key == Key.OemPeriod)//.
                {
                    sEnterdStr = sEnterdStr + ".";
                }
                else if (e.Key == Key.Oem2)// /
                {
                    sEnterdStr = sEnterdStr + "/";

                }

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region CommandMOde Implementation

        private void txtChatWindow_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            iCursorPos = 1;
            sTmp = "yes";
        }

        private void txtChatWindow_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Any caret move is pushed back to the end of the text through CursorPositionProperty, so
        /// a click can't leave the caret inside earlier output. The two branches differ only in
        /// whether the event is marked handled.
        /// </summary>
        private void txtChatWindow_SelectionChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if ((txtChatWindow.Text.Length - 1 > 0 && txtChatWindow.CaretIndex > itxtChatWinLen))
                {
                    SetValue(CursorPositionProperty, txtChatWindow.Text.Length);
                    e.Handled = false;
                }
                else
                {
                    SetValue(CursorPositionProperty, txtChatWindow.Text.Length);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        #region-
        /// <summary>
        /// CLR wrapper for CursorPositionProperty. Setting it moves the caret through the
        /// property's change callback.
        /// </summary>
        public int CursorPosition
        {
            get
            {
                return (int)GetValue(CursorPositionProperty);
            }
            set
            {
                SetValue(CursorPositionProperty, value);
            }
        }


        #endregion

        #endregion

        #region MouseEvents
        /// <summary>
        /// Closes the browser tab hosting the page once Exit allows it. GetAncestor with flag 2
        /// goes from the main window's handle to its ancestor window, and IEAccessible then closes
        /// the tab with the active caption. If that returns false or throws, message 0x0010 is
        /// posted to the ancestor window instead.
        /// </summary>
        private void lblExit_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Exit())
                {
                    WindowInteropHelper windowInterop = new WindowInteropHelper(System.Windows.Application.Current.MainWindow);
                    IntPtr iep = GetAncestor(windowInterop.Handle, 2);

                    IEAccessible objIOAccessible = new IEAccessible();
                    try
                    {
                        if (!objIOAccessible.IEAccessibleCloseTab(iep, objIOAccessible.GetActiveTabCaption(iep)))
                        {
                            PostMessage(iep, 0x0010, IntPtr.Zero, IntPtr.Zero);
                        }
                    }
                    catch (Exception)
                    {
                        PostMessage(iep, 0x0010, IntPtr.Zero, IntPtr.Zero);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        /// <summary>
        /// Shows the Connect-Clk image while the pointer is over the connect image; the MouseLeave
        /// handler below restores Connect-Up. Both images are loaded from the TerminalWindow
        /// assembly's Images folder.
        /// </summary>
        private void imgBtnConnect_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                imgBtnConnect.Source = new BitmapImage(new Uri("pack://application:,,,/TerminalWindow;component/Images/Connect-Clk.gif"));
                if (imgBtnConnect.IsEnabled)
                {
                    SetActiveImgToConnBtn();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
        }

        private void SetActiveImgToConnBtn()
        {
        }
        private void imgBtnConnect_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                imgBtnConnect.Source = new BitmapImage(new Uri("pack://application:,,,/TerminalWindow;component/Images/Connect-Up.gif"));
                if (imgBtnConnect.IsEnabled)
                {
                    SetDeActiveImgToConnBtn();
                }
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

        private void imgBtnConnect_DragEnter(object sender, DragEventArgs e)
        {

        }

        private void imgBtnConnect_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// The same image swap for the disconnect image, using Disconnect-Clk on enter and
        /// Disconnect-Up on leave.
        /// </summary>
        private void imgBtnDisconnect_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                imgBtnDisconnect.Source = new BitmapImage(new Uri("pack://application:,,,/TerminalWindow;component/Images/Disconnect-Clk.gif"));
                if (imgBtnDisconnect.IsEnabled)
                {
                    SetActiveImgToDisConnBtn();
                }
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
                imgBtnDisconnect.Source = new BitmapImage(new Uri("pack://application:,,,/TerminalWindow;component/Images/Disconnect-Up.gif"));
                if (imgBtnDisconnect.IsEnabled)
                {
                    SetDeActiveImgToDisConnBtn();
                }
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
                if (lblConnect.IsEnabled)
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
                if (lblConnect.IsEnabled)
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
                if (lblDisconnect.IsEnabled)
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
                if (lblDisconnect.IsEnabled)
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
        #endregion
    }
}
