/*
 * Drives a site controller over either a serial/modem port or a TCP link, using one CommonClass
 * instance (objClsCommon) as the shared holder of connection settings, logging and record helpers.
 * The serial entry points open and configure a port, optionally dial it, and log on through
 * CommonClass.SetPrompt. The TCP entry points follow one path: Connect fills objClsCommon,
 * OpenLink creates objTcpClient and objStream, LogOn walks the prompts, a job runs, then BYE and
 * DisConnect. Every TCP read goes through Read and WaitFor, which accumulate text until an
 * expected ending arrives and raise device errors. Scheduled jobs go through RunScheduled, which
 * retries the job and then writes the scheduler logs.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using PhoenixNextGen.CommonServices;

namespace ServiceEngine
{
    /// <summary>
    /// Connects the engine to a site's fuel-site controller (FSC): opens and dials the serial port
    /// and logs on (the caller then works through its own CommonClass on the same port), or runs a
    /// whole session over TCP/IP ("host/port" in IPAddress) with the same commands.
    /// </summary>
    public class Connections
    {
        /// <summary>
        /// Decrypted once, when the type is first used, and shared by every instance for the
        /// stored-procedure calls below. If the ConnectionString key is missing, ToString on null
        /// throws inside the type initializer, so any first use of Connections fails with a
        /// TypeInitializationException.
        /// </summary>
        public static string _ConnString = CommonBL.Decrypt(ConfigurationManager.AppSettings["ConnectionString"].ToString());
        /// <summary>
        /// Static, so every instance and every scheduler thread shares it. RunScheduledJob sets it
        /// to true only after all of a job's steps return without an exception.
        /// </summary>
        public static bool isSuccess;
        /// <summary>
        /// Static flag that RunScheduledJob sets to "0" just before the post-poll card update and
        /// to "1" after it returns. If the update throws, the flag stays at "0".
        /// </summary>
        public static string sIsPollCardUpdate = "0";
        /// <summary>
        /// Static flag for the post-poll gauge poll, set to "0" before PollGaugeAfterPoll and to
        /// "1" after it returns, in the same way as sIsPollCardUpdate.
        /// </summary>
        public static string sIsPollGauge = "0";
        public static string isGaugeSucessAfterFSC = string.Empty;
        internal static List<cSchedulerMultipleReqStatus> ObjlstScheMultiReq = new List<cSchedulerMultipleReqStatus>();
        /// <summary>
        /// Static; true only while PollTransactions is reading the SHOW TRANS CF listing.
        /// </summary>
        public static bool isPoll_ShTrCf;

        /// <summary>
        /// The per-instance settings and helper object behind every TCP method and the
        /// parameterless serial methods. Connect and the scheduler initializers overwrite its
        /// properties in place, so one Connections instance should run one session at a time.
        /// </summary>
        private CommonClass objClsCommon = new CommonClass();
        /// <summary>
        /// Gauge command table that PollGauge passes to ATGPoll. It is set through ATGCommands, or
        /// by PollGaugeAfterPoll from table 1 of the site's gauge info.
        /// </summary>
        private DataTable dtATGCommands;
        /// <summary>
        /// The one TCP link of this instance. OpenLink creates it, and DisConnect closes it and
        /// sets it to null.
        /// </summary>
        private TcpClient objTcpClient;
        /// <summary>
        /// Stream of objTcpClient that Read, SendUnlogged and the gauge poll use. DisConnect does
        /// not clear it, so after a disconnect it still refers to the closed stream until OpenLink
        /// replaces it.
        /// </summary>
        private NetworkStream objStream;

        /// <summary>
        /// Write-only. It replaces the CommonClass that the parameterless ConnectToSiteFscPhone and
        /// connectToFSCCOM use, so it must already carry the port and its settings.
        /// </summary>
        public CommonClass CLSCommon
        {
            set { objClsCommon = value; }
        }

        /// <summary>
        /// Write-only; supplies the commands used by
        /// StartSocketConnectionPollGaugeDoneSiteController and the gauge jobs.
        /// </summary>
        public DataTable ATGCommands
        {
            set { dtATGCommands = value; }
        }

        #region Serial and modem
        /// <summary>Opens the port from the connect-info row, dials the site and logs on; the port stays open.</summary>
        public string ConnectToSiteFscPhone(SerialPort objPort, DataRow drConnectInfo, string sSiteId, string sUserName, string sAction)
        {
            // Uses a new CommonClass built from the row, not objClsCommon, so this instance's TCP
            // state is untouched and the caller keeps the open port.
            CommonClass objCommon = PortSession(objPort, drConnectInfo, sSiteId, sUserName);
            Dial(objCommon);
            // SetPrompt runs the log-on dialogue over the serial port; any failure there
            // propagates to the caller with the port still open.
            objCommon.SetPrompt();
            return sAction + " connected to site " + sSiteId;
        }

        /// <summary>Opens the port from the connect-info row and logs on; the port stays open.</summary>
        public string connectToFSCCOM(SerialPort objPort, DataRow drConnectInfo, string sSiteId, string sUserName, string sAction)
        {
            CommonClass objCommon = PortSession(objPort, drConnectInfo, sSiteId, sUserName);
            // false means no RTS/CTS handshake, because the port is wired straight to the
            // controller rather than to a modem.
            OpenPort(objCommon, false);
            objCommon.SetPrompt();
            return sAction + " connected to site " + sSiteId;
        }

        /// <summary>Dials and logs on through the CommonClass set in CLSCommon (scheduler settings).</summary>
        public void ConnectToSiteFscPhone()
        {
            // Needs CLSCommon to have been set to a CommonClass whose CommPort and connection
            // settings are already filled in; Dial opens that port itself.
            Dial(objClsCommon);
            objClsCommon.SetPrompt();
        }

        /// <summary>
        /// Direct-cable variant of the method above: it opens the CLSCommon port without a modem
        /// handshake and logs on.
        /// </summary>
        public void connectToFSCCOM()
        {
            OpenPort(objClsCommon, false);
            objClsCommon.SetPrompt();
        }

        public StringBuilder ConnectToSiteFSCPhoneForTerminal(SerialPort objPort, DataRow drConnectInfo, string sSiteId, string sUserName)
        {
            // Same as ConnectToSiteFscPhone, with a CRLF added so the text can be appended to a
            // terminal transcript.
            return new StringBuilder(ConnectToSiteFscPhone(objPort, drConnectInfo, sSiteId, sUserName, "Terminal Engine") + "\r\n");
        }

        /// <summary>
        /// Direct-cable counterpart of ConnectToSiteFSCPhoneForTerminal, with the same
        /// CRLF-terminated result.
        /// </summary>
        public StringBuilder ConnectToFSCCOMForTerminal(SerialPort objPort, DataRow drConnectInfo, string sSiteId, string sUserName)
        {
            return new StringBuilder(connectToFSCCOM(objPort, drConnectInfo, sSiteId, sUserName, "Terminal Engine") + "\r\n");
        }

        /// <summary>
        /// Builds a fresh CommonClass for one serial session. The caller's SerialPort object
        /// becomes its CommPort, and OpenPort later configures and opens it.
        /// </summary>
        private static CommonClass PortSession(SerialPort objPort, DataRow drConnectInfo, string sSiteId, string sUserName)
        {
            CommonClass objCommon = new CommonClass();
            // The row is read first, so the port, site and user assigned afterwards take
            // precedence over anything it sets.
            objCommon.InitializeConnectionProperty(drConnectInfo);
            objCommon.CommPort = objPort;
            objCommon.SiteID = sSiteId;
            objCommon.UserName = sUserName;
            return objCommon;
        }

        /// <summary>
        /// Copies the settings from objCommon onto its CommPort and opens it. bModem chooses
        /// between a dial-up modem and a direct cable.
        /// </summary>
        private static void OpenPort(CommonClass objCommon, bool bModem)
        {
            SerialPort objPort = objCommon.CommPort;
            objPort.PortName = objCommon.PortName;
            objPort.BaudRate = objCommon.BaudRate;
            objPort.DataBits = objCommon.DataBits;
            // Parse ignores case, so "even" and "Even" both work. A name that is not a Parity
            // member throws ArgumentException before the port is opened.
            objPort.Parity = (Parity)Enum.Parse(typeof(Parity), objCommon.Parity, true);
            // Only "2" and "1.5" are recognised; any other text, including "1" or an empty string,
            // gives StopBits.One.
            objPort.StopBits = objCommon.StopBits == "2" ? StopBits.Two : objCommon.StopBits == "1.5" ? StopBits.OnePointFive : StopBits.One;
            // The shared static timeouts bound each read and write, so a silent device makes the
            // next read throw instead of blocking.
            objPort.ReadTimeout = CommonClass.iReadTimeout;
            objPort.WriteTimeout = CommonClass.iWriteTimeout;
            // Only a modem gets RTS/CTS flow control; otherwise the port's existing Handshake
            // value is left as it is.
            if (bModem)
            {
                objPort.Handshake = Handshake.RequestToSend;
            }
            objPort.DtrEnable = true;
            objPort.RtsEnable = true;
            // The start marker is written before Open, so a port that fails to open still leaves a
            // begun log section.
            objCommon.FormatStatusMessage("=== START COMMDETAIL LOG ===");
            // Open throws if the port is missing or already in use. Nothing here closes the port,
            // so closing it is left to the caller.
            objPort.Open();
        }

        // AT, the pre-dial string, the modem's init string, ATDT and the carrier, then the post-dial string.
        private static void Dial(CommonClass objCommon)
        {
            OpenPort(objCommon, true);
            // A bare line ending first, then after the T500 pause the AT probe. Convert.ToInt32 of
            // a missing key (null) gives 0, which means no pause, while non-numeric text throws
            // FormatException.
            objCommon.SendCommand("\r\n");
            Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T500"]));
            objCommon.SendCommand("AT\r");
            objCommon.WaitFor("\r\n");
            // The pre-dial and post-dial strings go through ParseStr before sending, but the modem
            // init string is sent as stored.
            if (objCommon.PreDialString != string.Empty)
            {
                objCommon.SendCommand(objCommon.ParseStr(objCommon.PreDialString) + "\r\n");
                Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T1000"]));
                // CheckDataAvailable runs before WaitFor, so the reply to the pre-dial string is
                // checked once the T1000 pause has given the modem time to answer.
                objCommon.CheckDataAvailable();
                objCommon.WaitFor("\r\n");
            }
            objCommon.SendCommand(objCommon.ModemInitString + "\r\n");
            Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T1000"]));
            objCommon.CheckDataAvailable();
            objCommon.WaitFor("\r\n");
            // ATDT tone-dials the stored number. WaitForCarrierDetect then holds until the modem
            // reports a connection, or fails.
            objCommon.SendCommand("ATDT" + objCommon.PhoneNumber + "\r\n");
            objCommon.WaitForCarrierDetect();
            // The post-dial string is sent only when a pre-dial string is also set; a post-dial
            // string on its own is ignored.
            if (objCommon.PreDialString != string.Empty && objCommon.PostDialString != string.Empty)
            {
                objCommon.SendCommand(objCommon.ParseStr(objCommon.PostDialString) + "\r\n");
                Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T100"]));
            }
            Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T200"]));
            // Drops whatever the modem and site printed while connecting, so SetPrompt starts from
            // an empty input buffer.
            objCommon.CommPort.DiscardInBuffer();
        }
        #endregion

        #region TCP/IP
        /// <summary>Connects to "host/port" of the row's IPAddress and logs on.</summary>
        public void Connect(DataRow drConnectInfo, string sSiteId, string sAction, string sUserName)
        {
            // Fills objClsCommon from the row, including the IP address and port that OpenLink
            // reads. sAction is not used on this path.
            objClsCommon.InitializeConnectionProperty(drConnectInfo);
            objClsCommon.SiteID = sSiteId;
            objClsCommon.UserName = sUserName;
            // OpenLink has to come before LogOn, because LogOn reads objStream.
            OpenLink();
            LogOn();
        }

        // The TCP/IP link to the IPAddress and IPPortNumber of objClsCommon.
        private void OpenLink()
        {
            objClsCommon.FormatStatusMessage("=== START COMMDETAIL LOG ===");
            // A new TcpClient is made on every call, and the previous one is not closed here; the
            // public entry points pair each Connect with DisConnect in a finally block.
            objTcpClient = new TcpClient();
            // The port text is converted with Convert.ToInt32, so non-numeric text throws
            // FormatException. A refused or unreachable host throws SocketException, which passes
            // to the caller unchanged.
            objTcpClient.Connect(objClsCommon.IPAddress, Convert.ToInt32(objClsCommon.IPPortNumber));
            objStream = objTcpClient.GetStream();
            // With these timeouts set, a stalled read or write raises IOException, which Read and
            // SendUnlogged turn into their own messages.
            objStream.ReadTimeout = CommonClass.iReadTimeout;
            objStream.WriteTimeout = CommonClass.iWriteTimeout;
            objClsCommon.FormatStatusMessage("Connected to " + objClsCommon.IPAddress + ":" + objClsCommon.IPPortNumber);
        }

        public void SendCommand(string sCommand)
        {
            // Every command is logged before it is written; passwords go through SendUnlogged
            // instead, so they never reach the log.
            objClsCommon.FormatSendMessage(objClsCommon.SiteID, sCommand);
            SendUnlogged(sCommand);
        }

        private void SendUnlogged(string sCommand)
        {
            try
            {
                // Encoding.ASCII turns any character above 127 into '?', so commands must be plain
                // ASCII.
                byte[] data = Encoding.ASCII.GetBytes(sCommand);
                objStream.Write(data, 0, data.Length);
            }
            catch (IOException)
            {
                // Only IOException is translated here. Other exceptions, such as the stream having
                // been disposed, pass through unchanged.
                throw new Exception("Connection lost or timeout expired, So disconnected from site");
            }
        }

        private string Read()
        {
            try
            {
                // One Read returns whatever has arrived, up to 2048 bytes, which may be half a
                // line or several lines; WaitFor therefore accumulates the pieces.
                byte[] rb = new byte[2048];
                int x = objStream.Read(rb, 0, rb.Length);
                // A zero-byte read means the site closed the connection. The exception thrown here
                // is not an IOException, so the catch below lets it through unchanged.
                if (x == 0)
                {
                    throw new Exception("Connection lost or timeout expired, So disconnected from site");
                }
                return Encoding.ASCII.GetString(rb, 0, x);
            }
            catch (IOException)
            {
                // A read timeout surfaces as IOException and is reported as a slow response.
                throw new Exception("Took too long to respond, so timed out");
            }
        }

        /// <summary>Reads until the text ends with one of the endings, checking it for device errors.</summary>
        public StringBuilder WaitFor(params string[] sEndings)
        {
            // Returns only when an ending matches or an exception ends the wait; with no endings
            // at all, it reads until the read timeout throws.
            StringBuilder receivedData = new StringBuilder();
            while (true)
            {
                receivedData.Append(Read());
                // The whole accumulated text is checked on every round, so a device error message
                // anywhere in the reply aborts the wait.
                objClsCommon.ThrowException(receivedData.ToString());
                foreach (string sEnding in sEndings)
                {
                    // Endings are tested against the end of the whole buffer. For example, with
                    // endings ">" and "$", the text "HELLO\r\nR>" returns at once, but if more
                    // text follows the ">" in the same chunk there is no match and reading goes
                    // on.
                    if (receivedData.ToString().EndsWith(sEnding))
                    {
                        // The reply is logged once, complete, rather than chunk by chunk.
                        objClsCommon.FormatRecvMessage(objClsCommon.SiteID, receivedData.ToString());
                        return receivedData;
                    }
                }
            }
        }

        /// <summary>Reads until the trimmed text ends with sResult.</summary>
        public StringBuilder WaitForReprice(string sResult)
        {
            // Unlike WaitFor, the text is trimmed before the test, so trailing spaces or a CRLF
            // after the ending still count as a match. At least one read always happens.
            StringBuilder receivedData = new StringBuilder();
            do
            {
                receivedData.Append(Read());
                objClsCommon.ThrowException(receivedData.ToString());
            }
            while (!receivedData.ToString().Trim().EndsWith(sResult));
            objClsCommon.FormatRecvMessage(objClsCommon.SiteID, receivedData.ToString());
            return receivedData;
        }

        public StringBuilder SendByeCommand()
        {
            // The reply ends either with the farewell or with a fresh line ending in "$"; either
            // one completes the wait.
            SendCommand(CommonClass.sCmdBye + CommonClass.sCrLf);
            return WaitFor("BYE!\r\n", "\r\n$");
        }

        public void DisConnect()
        {
            // Checking for null makes a second call harmless, so finally blocks and EndSession can
            // both call it safely.
            if (objTcpClient != null)
            {
                objTcpClient.Close();
                objTcpClient = null;
                objClsCommon.FormatStatusMessage("Disconnected from site");
            }
        }

        // The log-on dialogue of CommonClass.SetPrompt: the modem password at 'r>', the show
        // password at '$', HELLO at '>' or 'l>', the main password at 'ENTER MAIN PASSWORD:', done
        // at 'R>', 'L>' or 'P>'.
        private void LogOn()
        {
            bool bModemPass = false, bRemotePass = false;
            // The T1000 pause gives the site's banner time to arrive; if nothing has arrived by
            // then, a bare CRLF prompts the site to answer.
            Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T1000"]));
            if (!objStream.DataAvailable)
            {
                SendCommand(CommonClass.sCrLf);
            }
            // iLoop runs from 0 to 20, so up to 21 replies are read before the log-on gives up.
            for (int iLoop = 0; iLoop <= 20; iLoop++)
            {
                string sReply = WaitFor(">", "$", CommonClass.sReturnKeyPrompt, "ENTER MAIN PASSWORD: ", CommonClass.sCategoryPrompt, CommonClass.PROMPT_BAD_PASSWORD_DISCONNECT, CommonClass.sNumber7).ToString();
                string sToken;
                // A reply containing sNumber7 is treated as PROMPT_BEL before any other test,
                // whatever else the text contains.
                if (sReply.Contains(CommonClass.sNumber7))
                {
                    sToken = CommonClass.PROMPT_BEL;
                }
                else
                {
                    // The token is the last line of the reply with non-printable characters
                    // removed and spaces trimmed, then cut to its final 10 characters so that a
                    // long line still ends in the prompt itself.
                    sToken = objClsCommon.LastLine(objClsCommon.TrimNonPrintable(sReply)).Trim();
                    sToken = sToken.Length > 10 ? sToken.Substring(sToken.Length - 10) : sToken;
                    // Only srPrompt and slPrompt keep their case; everything else is uppercased,
                    // so a lowercase prompt is never mistaken for an uppercase one and other
                    // prompts match whatever case the site used.
                    sToken = sToken == CommonClass.srPrompt || sToken == CommonClass.slPrompt ? sToken : sToken.ToUpper();
                }
                switch (sToken)
                {
                    case CommonClass.srPrompt:
                        // The first srPrompt gets the modem password. If srPrompt appears again
                        // after that, the site is taken to be ready and HELLO is sent.
                        if (bModemPass)
                        {
                            SendCommand("HELLO\r\n");
                        }
                        else
                        {
                            // The log shows asterisks, and the password itself goes out through
                            // SendUnlogged so it never appears in the log.
                            objClsCommon.FormatSendMessage(objClsCommon.SiteID, "*****");
                            SendUnlogged(objClsCommon.Password1 + CommonClass.sCrLf);
                            bModemPass = true;
                        }
                        break;
                    case CommonClass.PROMPT_RESTRICT:
                        // Seeing PROMPT_RESTRICT a second time means the password just sent was
                        // not accepted, so the log-on stops rather than looping.
                        if (bRemotePass)
                        {
                            throw new Exception("Log on failed on show password");
                        }
                        objClsCommon.FormatSendMessage(objClsCommon.SiteID, "*****");
                        SendUnlogged(objClsCommon.Password2 + CommonClass.sCrLf);
                        bRemotePass = true;
                        break;
                    case CommonClass.sPrompt:
                    case CommonClass.slPrompt:
                        SendCommand("HELLO\r\n");
                        break;
                    // The main password is sent each time this prompt appears. A wrong password
                    // leads either to a new prompt, which uses up a round, or to the PROMPT_BEL
                    // case.
                    case CommonClass.PROMPT_PASSWORD:
                        objClsCommon.FormatSendMessage(objClsCommon.SiteID, "*****");
                        SendUnlogged(objClsCommon.Password3 + CommonClass.sCrLf);
                        break;
                    case CommonClass.PROMPT_BAD_PASSWORD_DISCONNECT:
                        throw new Exception("Log on failed on modem password");
                    case CommonClass.PROMPT_BEL:
                        throw new Exception("Log on failed on main password");
                    case CommonClass.PROMPT_PRIV_LOGGEDIN:
                    case CommonClass.PROMPT_REMOTE_LOGGEDIN:
                    case CommonClass.PROMPT_LANPORT_PRIV_LOGGEDIN:
                        return;
                    default:
                        // An unrecognised reply gets a bare CRLF, so the site prints its prompt
                        // again on the next round.
                        SendCommand(CommonClass.sCrLf);
                        break;
                }
            }
            throw new Exception("Retires exceeded to set the prompt");
        }

        /// <summary>
        /// Polls the site's transactions over TCP/IP and stores them (stp_InsertPollTransData), then
        /// clears them on the device and updates its cards where the site is set so.
        /// </summary>
        public string connectToFSCTCP(DataRow drConnectInfo, string sSiteId, bool bUpdateCardAfterPoll, string sAction, bool bClearTransAfterPoll, string sUserId)
        {
            try
            {
                // Connect is inside the try, so the finally block still closes a half-open link
                // when the log-on fails. Exceptions are not caught here and reach the caller.
                Connect(drConnectInfo, sSiteId, sAction, sUserId);
                PollTransactions();
                if (bClearTransAfterPoll)
                {
                    // ClearTransactions reads the last transaction date and sequence held in
                    // objClsCommon, so it has to run after PollTransactions.
                    ClearTransactions();
                }
                if (bUpdateCardAfterPoll)
                {
                    UpdateCardsAfterPoll(sSiteId, sUserId);
                }
                // DeadLockUpdateAll runs only after BYE has been answered; any earlier failure
                // skips it.
                SendByeCommand();
                objClsCommon.DeadLockUpdateAll(sSiteId);
                return sAction + " done for site " + sSiteId;
            }
            finally
            {
                DisConnect();
            }
        }

        // SHOW TRANS CF: each complete record is answered with CR for the next, until the logged-in
        // prompt; the records go to the database as the TransData XML.
        private void PollTransactions()
        {
            // The XML is built in memory: TransData holds the site id in TransSite, followed by
            // what CreateXMLForPolling writes for each record.
            StringWriter objStrWrtr = new StringWriter();
            XmlTextWriter objTxtWrtr = new XmlTextWriter(objStrWrtr);
            objTxtWrtr.Formatting = Formatting.Indented;
            objTxtWrtr.WriteStartDocument();
            objTxtWrtr.WriteStartElement("TransData");
            objTxtWrtr.WriteStartElement("TransSite");
            objTxtWrtr.WriteString(objClsCommon.SiteID);
            objTxtWrtr.WriteEndElement();

            // A CR, and then a wait for the prompt, brings the dialogue to a known state before
            // the listing starts.
            SendCommand(CommonClass.sCr);
            WaitFor(CommonClass.sPrompt);
            isPoll_ShTrCf = true;
            // IsDXFleetPoll set to "1" selects the all-transactions variant of the listing. If the
            // key is missing, ToString on null throws.
            SendCommand((ConfigurationManager.AppSettings["IsDXFleetPoll"].ToString() == "1" ? CommonClass.sCmdShowTransCfAll : CommonClass.sCmdShowTransCf) + CommonClass.sCrLf);
            StringBuilder receivedData = new StringBuilder();
            bool bHeader = true;
            while (true)
            {
                receivedData.Append(WaitFor(CommonClass.sCrLf, CommonClass.sPrompt));
                // A record is handled only once the accumulated text is a record and ends with a
                // CRLF. Partial text stays in the buffer and the loop reads again.
                if (objClsCommon.IsRecordString(receivedData.ToString()) && receivedData.ToString().EndsWith(CommonClass.sCrLf))
                {
                    if (bHeader && objClsCommon.CheckHeader(receivedData.ToString()))
                    {
                        bHeader = false;
                    }
                    objClsCommon.CreateXMLForPolling(objTxtWrtr, objStrWrtr, receivedData.ToString());
                    // The buffer is cleared before the CR is sent, so the next record starts in an
                    // empty buffer.
                    receivedData.Remove(0, receivedData.Length);
                    SendCommand(CommonClass.sCr);
                }
                else if (receivedData.ToString().EndsWith(CommonClass.sPrompt) && objClsCommon.EndsWithPrompt(receivedData))
                {
                    break;
                }
            }
            isPoll_ShTrCf = false;
            // The text left over when the prompt arrives also goes through CreateXMLForPolling
            // before the whole document is stored.
            objClsCommon.CreateXMLForPolling(objTxtWrtr, objStrWrtr, receivedData.ToString());
            objClsCommon.InsertPollTransData(objStrWrtr, objClsCommon.SiteID);
        }

        // CLEAR TRANSACTIONS up to the last polled record; N keeps them when bank transactions are unsent.
        private void ClearTransactions()
        {
            // Without both the date and the sequence of the last polled record there is no safe
            // limit for clearing, so nothing is cleared.
            if (string.IsNullOrEmpty(objClsCommon.LastTransDate) || string.IsNullOrEmpty(objClsCommon.LastTransSequenceNumber))
            {
                return;
            }
            SendCommand(CommonClass.sCmdClearTransactions + objClsCommon.LastTransDate + CommonClass.sCmdClearTransactionsSequence + objClsCommon.LastTransSequenceNumber + CommonClass.sCrLf);
            // The site either asks for confirmation, ending in "?", or returns straight to the
            // prompt.
            StringBuilder receivedData = WaitFor(CommonClass.sPrompt, CommonClass.sQuestionMark);
            // Worked case: a reply that contains sWarning is answered "N" and the transactions
            // stay on the device; any other reply is answered "Y".
            SendCommand((receivedData.ToString().Contains(CommonClass.sWarning) ? "N" : "Y") + CommonClass.sCrLf);
            WaitFor(CommonClass.sPrompt);
        }
        #endregion

        #region TCP/IP jobs
        /// <summary>Sends the site's pending card and account changes (stp_UpdateCardIntoFSC tables 1-6) over TCP/IP.</summary>
        public void ConnectToFSCTCPForCardUpdate(DataRow drConnectInfo, string sSiteId, int iCardUpdateId, DataSet dsCards, string sUserName)
        {
            DatabaseMessage objDatabaseMessage = new DatabaseMessage();
            bool bSuccess = false;
            // Errors are caught and reported through the status row and the log and are not
            // rethrown. EndSession always closes the link and records bSuccess.
            try
            {
                Connect(drConnectInfo, sSiteId, "CardUpdate", sUserName);
                objDatabaseMessage.CardUpdateMessageStatus(iCardUpdateId, "Connected...Doing Card Update process");
                UpdateCards(dsCards, objDatabaseMessage, iCardUpdateId);
                // bSuccess is set before BYE, so if only BYE fails the poll log still records
                // success, while the status row ends up showing the exception message.
                bSuccess = true;
                objDatabaseMessage.CardUpdateMessageStatus(iCardUpdateId, "Card Update process done successfully");
                SendByeCommand();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Connections", "ConnectToFSCTCPForCardUpdate");
                objDatabaseMessage.CardUpdateMessageStatus(iCardUpdateId, ex.Message);
                objClsCommon.FormatErrrMessage(ex.Message);
            }
            finally
            {
                EndSession(objDatabaseMessage, bSuccess, "UpdateCard");
            }
        }

        // The poll's card update, in the same session.
        private void UpdateCardsAfterPoll(string sSiteId, string sUserId)
        {
            bool bSuccess = false;
            try
            {
                // This runs inside the poll session. stp_UpdateCardIntoFSC returns the pending
                // tables 1 to 6 that UpdateCards expects.
                DataSet dsCards = DataBaseLayer.SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_UpdateCardIntoFSC", new System.Data.SqlClient.SqlParameter("@vSiteId", sSiteId));
                // A null DatabaseMessage tells UpdateCards to write no request status, because a
                // poll has no card-update request id.
                UpdateCards(dsCards, null, 0);
                bSuccess = true;
            }
            finally
            {
                // The outcome is recorded in the finally block, but any exception still propagates
                // to the poll that called this.
                new DatabaseMessage().UpdatePollLogStatus(sSiteId, bSuccess, "UpdateCard");
            }
        }

        // BACKUP gives the site's name and record code; then deletes (tables 5, 6) go in an UPDATE
        // batch, new accounts and cards (1, 2) in a RESTORE batch, changed ones (3, 4) in an UPDATE
        // batch; a record the controller refuses moves to the other kind of batch, which runs last.
        private void UpdateCards(DataSet dsCards, DatabaseMessage objDatabaseMessage, int iCardUpdateId)
        {
            bool bAny = false;
            // Only tables 1 to 6 are checked, and table 0 is ignored. A DataSet with fewer than
            // seven tables throws here.
            for (int i = 1; i <= 6; i++)
            {
                bAny |= dsCards.Tables[i].Rows.Count > 0;
            }
            if (!bAny)
            {
                if (objDatabaseMessage != null)
                {
                    objDatabaseMessage.CardUpdateMessageStatus(iCardUpdateId, "No Cards or Accounts available to update");
                }
                return;
            }
            // The site name and record code from BACKUP are needed to build every batch header
            // below.
            string[] sSiteNameandCode = ReadBackupHeader(CommonClass.sCmdCtrlC + CommonClass.sCrLf);
            // Deletes run first and never move records (bDelete is true), which is why the
            // refused-record tables can be null.
            SendCardBatch("UPDATE", sSiteNameandCode, dsCards.Tables[5], dsCards.Tables[6], null, null, true);
            // New records that RESTORE refuses are copied into tables 3 and 4, so they are tried
            // again in the UPDATE batch.
            SendCardBatch("RESTORE", sSiteNameandCode, dsCards.Tables[1], dsCards.Tables[2], dsCards.Tables[3], dsCards.Tables[4], false);
            // Tables 1 and 2 are emptied once their batch is done, so they can collect the records
            // that the UPDATE batch refuses.
            dsCards.Tables[1].Clear();
            dsCards.Tables[2].Clear();
            SendCardBatch("UPDATE", sSiteNameandCode, dsCards.Tables[3], dsCards.Tables[4], dsCards.Tables[1], dsCards.Tables[2], false);
            // Worked case: a new card refused by RESTORE moves to table 4 marked Moved, is sent in
            // the UPDATE batch, and if refused again it stays out because MoveRecord skips rows
            // already marked; this last batch holds only changed records that UPDATE refused.
            SendCardBatch("RESTORE", sSiteNameandCode, dsCards.Tables[1], dsCards.Tables[2], dsCards.Tables[3], dsCards.Tables[4], false);
        }

        // BACKUP: the record after the echo is "site name/record code/checksum"; the rest of the
        // backup is cancelled with Ctrl-C.
        private string[] ReadBackupHeader(string sCancel)
        {
            SendCommand("BACKUP\r\n");
            StringBuilder receivedData = new StringBuilder();
            // Lines are gathered until the accumulated text forms a record, so the echo of BACKUP
            // alone does not end the wait.
            while (!objClsCommon.IsRecordString(receivedData.ToString()))
            {
                receivedData.Append(WaitFor(CommonClass.sCrLf));
            }
            // Line endings become '|', and element 1 is the line after the echo. For example,
            // "BACKUP\r\nNAME/CODE/SUM\r\n" gives "NAME/CODE/SUM".
            string sHeader = receivedData.ToString().Replace(CommonClass.sCrLf, "|").Split('|')[1];
            if (!objClsCommon.IsCheckSumCorrect(sHeader))
            {
                // On a bad checksum the backup is cancelled and BYE is sent before throwing, so
                // the site is left at its prompt and logged off.
                SendCommand(sCancel);
                WaitFor(CommonClass.sPrompt);
                SendByeCommand();
                throw new Exception("Unknown response received from device");
            }
            // A header without a '/' throws IndexOutOfRangeException here.
            string[] sSiteNameandCode = { sHeader.Split('/')[0], sHeader.Split('/')[1] };
            if (sSiteNameandCode[1].Equals(string.Empty))
            {
                throw new Exception("Define Card/Account record");
            }
            // Every 'e' and 'f' is removed from the code; for example "1e2f" becomes "12". The
            // stripped code is what the Make* record builders receive.
            sSiteNameandCode[1] = sSiteNameandCode[1].Replace("e", "").Replace("f", "");
            // The site is still listing the backup, so it is cancelled, and the prompt awaited,
            // before any other command.
            SendCommand(sCancel);
            WaitFor(CommonClass.sPrompt);
            return sSiteNameandCode;
        }

        private void SendCardBatch(string sCommand, string[] sSiteNameandCode, DataTable dtAccounts, DataTable dtCards, DataTable dtAccountsRefused, DataTable dtCardsRefused, bool bDelete)
        {
            // An empty batch sends nothing at all: no header, no "//" and no SORT.
            if (dtAccounts.Rows.Count == 0 && dtCards.Rows.Count == 0)
            {
                return;
            }
            // The header is "COMMAND name/code/" followed by the checksum of that text, which
            // CalculateCheckSum computes.
            string sHeader = sCommand + " " + sSiteNameandCode[0] + "/" + sSiteNameandCode[1] + "/";
            // If the site refuses the header, no records are sent, but the batch is still closed
            // with "//" and sorted.
            if (SendRecord(sHeader + objClsCommon.CalculateCheckSum(sHeader)))
            {
                foreach (DataRow dr in dtAccounts.Rows)
                {
                    bool bSent = SendRecord(bDelete ? objClsCommon.MakeStringForDelete(dr, sSiteNameandCode[1]) : objClsCommon.MakeStringForAccount(dr, sSiteNameandCode[1]));
                    // For deletes, the database status is updated even when the site refused the
                    // record.
                    if (bSent || bDelete)
                        objClsCommon.UpdateAccountStatusAfterFSCUpdated(new[] { new System.Data.SqlClient.SqlParameter("@vActNum", dr[0].ToString()), new System.Data.SqlClient.SqlParameter("@vSysActNum", objClsCommon.SiteID) });
                    else
                        MoveRecord(dtAccountsRefused, dr);
                }
                foreach (DataRow dr in dtCards.Rows)
                {
                    bool bSent = SendRecord(bDelete ? objClsCommon.MakeStringForDelete(dr, sSiteNameandCode[1]) : objClsCommon.MakeStringForCard(dr, sSiteNameandCode[1]));
                    if (bSent || bDelete)
                        objClsCommon.UpdateCardStatusAfterFSCUpdated(new[] { new System.Data.SqlClient.SqlParameter("@vSiteId", objClsCommon.SiteID), new System.Data.SqlClient.SqlParameter("@vCardNumber", dr[0].ToString()) });
                    else
                        MoveRecord(dtCardsRefused, dr);
                }
            }
            // Every batch that got past the empty check ends with "//" and a SORT, even when the
            // header was refused.
            EndOfRecords();
            Sort();
        }

        private static void MoveRecord(DataTable dtTo, DataRow dr)
        {
            // The source row is marked before ImportRow, so the imported copy carries Moved =
            // "true" as well, and a second refusal cannot move it again. The tables need a Moved
            // column.
            if (!dr["Moved"].ToString().Equals("true"))
            {
                dr["Moved"] = "true";
                dtTo.ImportRow(dr);
            }
        }

        // A record is accepted when the reply's checksum is right; 'R' or a wrong checksum sends it
        // again (twice at most), 'X' aborts.
        private bool SendRecord(string sRecord)
        {
            int iRetry = 0;
            do
            {
                // A 'continue' inside do-while jumps to the test, so iRetry < 2 allows two sends
                // in total. For example, "R" and then "R" gives false after the second send.
                SendCommand(sRecord + CommonClass.sCrLf);
                string sReply = WaitFor(CommonClass.sCrLf, CommonClass.sPrompt).ToString();
                string sSignal = string.Empty, sData = sReply;
                // The signal character is split off into sSignal, but the checksum test below uses
                // the full reply, sReply.
                objClsCommon.StripSignalCharacter(ref sData, ref sSignal);
                if (sSignal.Equals("R"))
                {
                    iRetry++;
                    continue;
                }
                if (sSignal.Equals("X"))
                {
                    // 'X' ends the whole session rather than just this record, because the
                    // exception passes up through the batch and the job.
                    throw new Exception("FSC has rejected a record, the operation has been aborted");
                }
                if (objClsCommon.IsCheckSumCorrect(sReply))
                {
                    return true;
                }
                iRetry++;
            }
            while (iRetry < 2);
            return false;
        }

        // A restored record is accepted when the reply is a record with a right checksum.
        private bool SendRestoreRecord(string sRecord)
        {
            // There is a single attempt and no retry signals; the caller decides whether a false
            // result is fatal.
            SendCommand(sRecord + CommonClass.sCrLf);
            string sReply = WaitFor(CommonClass.sPrompt, CommonClass.sCrLf).ToString();
            // The reply has to be a record, and its checksum is tested with the line endings
            // removed.
            return objClsCommon.IsRecordString(sReply) && objClsCommon.IsCheckSumCorrect(sReply.Replace(CommonClass.sCrLf, string.Empty));
        }

        private void EndOfRecords()
        {
            // "//" closes the current batch; the site answers with its prompt.
            SendCommand("//\r\n");
            WaitFor(CommonClass.sPrompt);
        }

        private void Sort()
        {
            try
            {
                // SORT can take far longer than a normal reply, so the read timeout is raised to
                // 900000 ms, which is 15 minutes, and is restored after the prompt arrives.
                objStream.ReadTimeout = 900000;
                SendCommand("SORT\r\n");
                WaitFor(CommonClass.sPrompt);
                objStream.ReadTimeout = CommonClass.iReadTimeout;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Connections", "Sort()");
                // Every failure during the sort, not only timeouts, is logged and re-raised with
                // this one message.
                throw new Exception("Waited too long for sort to finish");
            }
        }

        // SHOW CARD SUMMARY: empty when it reports 0 single, driver and vehicle cards.
        private string CardFileState()
        {
            SendCommand("SHOW CARD SUMMARY\r\n");
            string sSummary = WaitFor(CommonClass.sPrompt).ToString();
            int iEmpty = 0;
            // Each line is compared whole, ignoring case. Worked case: the lines "0 single cards",
            // "0 driver cards" and "0 vehicle cards" give iEmpty = 3, and the result is the empty
            // string.
            foreach (string sLine in sSummary.Replace(CommonClass.sCrLf, "|").Split('|'))
            {
                if (sLine.ToUpper().Equals("0 SINGLE CARDS") || sLine.ToUpper().Equals("0 DRIVER CARDS") || sLine.ToUpper().Equals("0 VEHICLE CARDS"))
                {
                    iEmpty++;
                }
            }
            if (iEmpty == 3)
                return string.Empty;
            // An empty result means the card file is empty and may be loaded; any other text is
            // reported as the reason to stop.
            return sSummary.Contains("CARD/ACCOUNT STORAGE NOT YET DEFINED") ? "Card/Account storage not yet defined" : "FSC Card file is not empty!";
        }

        /// <summary>Loads every card and account again (stp_ResendCardsIntoFsc) into an empty card file, over TCP/IP.</summary>
        public void ConnectToFSCTCPForResendCard(DataRow drConnectInfo, string sSiteId, int iRequestId, DataSet dsCards, string sUserId)
        {
            DatabaseMessage objDatabaseMessage = new DatabaseMessage();
            try
            {
                Connect(drConnectInfo, sSiteId, "CardResend", sUserId);
                objDatabaseMessage.CardResendMessageStatus(iRequestId, "Connected...Doing Resend process");
                string sState = CardFileState();
                // A non-empty card file stops the resend with a status message, but the session
                // still sends BYE below.
                if (sState != string.Empty)
                {
                    objDatabaseMessage.CardResendMessageStatus(iRequestId, sState);
                }
                else if (dsCards.Tables[1].Rows.Count > 0)
                {
                    // Only Ctrl-C is sent to cancel the backup here, with no CRLF, unlike the card
                    // update path.
                    string[] sSiteNameandCode = ReadBackupHeader(CommonClass.sCmdCtrlC);
                    string sHeader = "RESTORE " + sSiteNameandCode[0] + "/" + sSiteNameandCode[1] + "/";
                    if (SendRestoreRecord(sHeader + objClsCommon.CalculateCheckSum(sHeader)))
                    {
                        // Accounts in table 2 are loaded before the cards in table 1. A refused
                        // record is simply not marked as sent, and there is no retry.
                        foreach (DataRow dr in dsCards.Tables[2].Rows)
                        {
                            if (SendRestoreRecord(objClsCommon.MakeStringForAccount(dr, sSiteNameandCode[1])))
                                objClsCommon.UpdateAccountStatusAfterFSCUpdated(new[] { new System.Data.SqlClient.SqlParameter("@vActNum", dr[0].ToString()), new System.Data.SqlClient.SqlParameter("@vSysActNum", sSiteId) });
                        }
                        foreach (DataRow dr in dsCards.Tables[1].Rows)
                        {
                            if (SendRestoreRecord(objClsCommon.MakeStringForCard(dr, sSiteNameandCode[1])))
                                objClsCommon.UpdateCardStatusAfterFSCUpdated(new[] { new System.Data.SqlClient.SqlParameter("@vSiteId", sSiteId), new System.Data.SqlClient.SqlParameter("@vCardNumber", dr[0].ToString()) });
                        }
                    }
                    // "//" and SORT run even when the RESTORE header was refused.
                    EndOfRecords();
                    Sort();
                    objDatabaseMessage.CardResendMessageStatus(iRequestId, "Resend Card process done successfully");
                }
                else
                {
                    objDatabaseMessage.CardResendMessageStatus(iRequestId, "No Cards available to Resend");
                }
                SendByeCommand();
                objClsCommon.DeadLockUpdateAll(sSiteId);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Connections", "ConnectToFSCTCPForResendCard");
                objDatabaseMessage.CardResendMessageStatus(iRequestId, ex.Message);
                objClsCommon.FormatErrrMessage(ex.Message);
            }
            finally
            {
                DisConnect();
                objClsCommon.FormatStatusMessage("=== STOP COMMDETAIL LOG ===");
            }
        }

        // Backup listing: the record after the echo, then one record per CR until the prompt.
        private void ReadBackup(XmlTextWriter objXmlWriter, string sCommand, bool bStopAtEnd)
        {
            SendCommand(sCommand + CommonClass.sCrLf);
            StringBuilder receivedData = new StringBuilder();
            // As in ReadBackupHeader, the echo is skipped and element 1 of the split text is taken
            // as the first record.
            while (!objClsCommon.IsRecordString(receivedData.ToString()))
            {
                receivedData.Append(WaitFor(CommonClass.sCrLf));
            }
            string sRecord = receivedData.ToString().Replace(CommonClass.sCrLf, "|").Split('|')[1];
            if (!objClsCommon.IsCheckSumCorrect(sRecord))
            {
                throw new Exception("Checksum is incorrect");
            }
            // The first stored record is the header, which the restore methods later rebuild from
            // its fields.
            objXmlWriter.WriteElementString("Record", sRecord);
            SendCommand(CommonClass.sCr);
            while (true)
            {
                string sReply = WaitFor(CommonClass.sCrLf, CommonClass.sPrompt).ToString();
                sRecord = sReply.Replace(CommonClass.sCrLf, string.Empty);
                // Lines of 2 characters or fewer, such as a bare line ending, and the final prompt
                // are exempt from the checksum test.
                if (sRecord.Length > 2 && !sReply.EndsWith(CommonClass.sPrompt) && !objClsCommon.IsCheckSumCorrect(sRecord))
                {
                    throw new Exception("Checksum is incorrect");
                }
                // The card backup stops only at the prompt; the system backup (bStopAtEnd) also
                // stops at the "//" terminator, which is not stored.
                if (sReply.EndsWith(CommonClass.sPrompt) || (bStopAtEnd && sReply.Contains("//")))
                {
                    break;
                }
                // Only complete lines longer than 2 characters are stored and acknowledged with a
                // CR; shorter lines are skipped without a CR.
                if (sReply.EndsWith(CommonClass.sCrLf) && sRecord.Length > 2)
                {
                    objXmlWriter.WriteElementString("Record", sRecord);
                    SendCommand(CommonClass.sCr);
                }
            }
        }

        private void BackupCardFile(string sSiteId, string sUserName)
        {
            StringWriter objStringWriter = new StringWriter();
            XmlTextWriter objXmlWriter = new XmlTextWriter(objStringWriter);
            // The document is CardBackup holding Record elements in device order, header first;
            // ConnectToFSCTCPForCardRestore reads it back in that order.
            objXmlWriter.WriteStartDocument();
            objXmlWriter.WriteStartElement("CardBackup");
            ReadBackup(objXmlWriter, "BACKUP", false);
            objXmlWriter.WriteEndElement();
            objXmlWriter.WriteEndDocument();
            // SaveCardBackupXMLFile receives the whole document as text.
            objClsCommon.SaveCardBackupXMLFile(sSiteId, new StringBuilder(objStringWriter.ToString()), sUserName);
        }

        /// <summary>Stores the site's card file (BACKUP) as XML (stp_SaveCardBackupXml); returns "" when done.</summary>
        public string ConnectToFSCTCPForCardBackup(DataRow drConnectInfo, string sSiteId, int iRequestId, string sUserName)
        {
            DatabaseMessage objDatabaseMessage = new DatabaseMessage();
            bool bSuccess = false;
            try
            {
                Connect(drConnectInfo, sSiteId, "CardBackUp", sUserName);
                objDatabaseMessage.CardBackupRestoreMessageStatus(iRequestId, "Connected...Doing Card Backup process...");
                // If the backup fails partway through, nothing is saved, because the document is
                // stored only after ReadBackup returns.
                BackupCardFile(sSiteId, sUserName);
                objDatabaseMessage.CardBackupRestoreMessageStatus(iRequestId, "Card Backup done successfully...");
                bSuccess = true;
                SendByeCommand();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Connections", "ConnectToFSCTCPForCardBackup");
                objDatabaseMessage.CardBackupRestoreMessageStatus(iRequestId, ex.Message);
                objClsCommon.FormatErrrMessage(ex.Message);
            }
            finally
            {
                EndSession(objDatabaseMessage, bSuccess, "BackupCard");
            }
            // The empty string is returned in every case; the outcome goes only to the request
            // status and the poll log.
            return string.Empty;
        }

        /// <summary>Sends a stored card backup back into an empty card file; returns "" when done.</summary>
        public string ConnectToFSCTCPForCardRestore(DataRow drConnectInfo, string sSiteId, int iRequestId, string sUserName, string sBackupXml)
        {
            DatabaseMessage objDatabaseMessage = new DatabaseMessage();
            bool bSuccess = false;
            try
            {
                Connect(drConnectInfo, sSiteId, "CardRestore", sUserName);
                objDatabaseMessage.CardBackupRestoreMessageStatus(iRequestId, "Connected...Doing Card Restore process...");
                // A restore is sent only into an empty card file; otherwise the reason is reported
                // and the method goes on to BYE.
                string sState = CardFileState();
                if (sState != string.Empty)
                {
                    objDatabaseMessage.CardBackupRestoreMessageStatus(iRequestId, sState);
                }
                else
                {
                    // Prohibiting DTDs and setting no resolver means a document containing a
                    // DOCTYPE throws XmlException, which the catch below reports.
                    XmlReaderSettings objSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                    DataSet dsBackup = new DataSet();
                    dsBackup.ReadXml(XmlReader.Create(new StringReader(sBackupXml), objSettings));
                    if (dsBackup.Tables.Count > 0 && dsBackup.Tables[0].Rows.Count > 0)
                    {
                        // Row 0 is the stored header. Only its name and code are reused, and the
                        // checksum is computed afresh. A header without a '/' throws.
                        string[] sFirst = dsBackup.Tables[0].Rows[0][0].ToString().Split('/');
                        string sHeader = "RESTORE " + sFirst[0] + "/" + sFirst[1] + "/";
                        // The reply to the header is not checked. Records from index 1 onward are
                        // sent exactly as stored, checksums included, and any refusal aborts the
                        // restore.
                        SendRestoreRecord(sHeader + objClsCommon.CalculateCheckSum(sHeader));
                        for (int i = 1; i < dsBackup.Tables[0].Rows.Count; i++)
                        {
                            if (!SendRestoreRecord(dsBackup.Tables[0].Rows[i][0].ToString()))
                            {
                                throw new Exception("Unknown response received from device");
                            }
                        }
                        EndOfRecords();
                        Sort();
                    }
                    // An empty backup document still counts as a successful restore, even though
                    // nothing was sent.
                    bSuccess = true;
                    objDatabaseMessage.CardBackupRestoreMessageStatus(iRequestId, "Card Restore done successfully...");
                }
                SendByeCommand();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Connections", "ConnectToFSCTCPForCardRestore");
                objDatabaseMessage.CardBackupRestoreMessageStatus(iRequestId, ex.Message);
                objClsCommon.FormatErrrMessage(ex.Message);
            }
            finally
            {
                EndSession(objDatabaseMessage, bSuccess, "RestoreCard");
            }
            return string.Empty;
        }

        // SHOW VERSION, less the echo, line ends and prompt.
        private string GetVersion()
        {
            SendCommand("SHOW VERSION\r\n");
            // Removes the echo, the line endings and both prompts. For example, "SHOW
            // VERSION\r\nV1\r\nR>" becomes "V1". The site restore compares this string exactly.
            return WaitFor(CommonClass.sPrompt).ToString().Replace("SHOW VERSION", "").Replace(CommonClass.sCrLf, "").Replace("R>", "").Replace("L>", "").Trim();
        }

        private void BackupSystemFile(string sSiteId, string sUserName)
        {
            StringWriter objStringWriter = new StringWriter();
            XmlTextWriter objXmlWriter = new XmlTextWriter(objStringWriter);
            objXmlWriter.WriteStartDocument();
            objXmlWriter.WriteStartElement("SiteBackup");
            // The version is written ahead of the records so that the site restore can refuse a
            // backup taken under other software.
            objXmlWriter.WriteElementString("FSCAppVersion", GetVersion());
            // SYSBACKUP stops at its "//" terminator, so ReadBackup returns before the site prints
            // its prompt.
            ReadBackup(objXmlWriter, "SYSBACKUP", true);
            objXmlWriter.WriteEndElement();
            objXmlWriter.WriteEndDocument();
            objClsCommon.SaveBackupXMLFile(sSiteId, new StringBuilder(objStringWriter.ToString()), sUserName);
        }

        /// <summary>Stores the site's system configuration (SYSBACKUP) as XML (stp_SaveSiteBackupXml); returns "" when done.</summary>
        public string ConnectToFSCTCPForSiteBackup(DataRow drConnectInfo, string sSiteId, int iRequestId, string sUserName)
        {
            DatabaseMessage objDatabaseMessage = new DatabaseMessage();
            bool bSuccess = false;
            try
            {
                Connect(drConnectInfo, sSiteId, "SiteBackUP", sUserName);
                objDatabaseMessage.SiteBackupMessageStatus(iRequestId, "Connected...Doing Site Backup process...");
                // No BYE is sent after a system backup; EndSession only closes the link.
                // RunScheduledJob also skips BYE for this process.
                BackupSystemFile(sSiteId, sUserName);
                bSuccess = true;
                objDatabaseMessage.SiteBackupMessageStatus(iRequestId, "Site Backup done successfully...");
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Connections", "ConnectToFSCTCPForSiteBackup");
                objDatabaseMessage.SiteBackupMessageStatus(iRequestId, ex.Message);
                objClsCommon.FormatErrrMessage(ex.Message);
            }
            finally
            {
                EndSession(objDatabaseMessage, bSuccess, "BackupSystem");
            }
            return string.Empty;
        }

        /// <summary>Sends a stored system backup back (SYSRESTORE) when the versions match; returns "" when done.</summary>
        public string ConnectToFSCTCPForSiteRestore(DataRow drConnectInfo, string sSiteId, int iRequestId, string sUserName, string sBackupXml)
        {
            DatabaseMessage objDatabaseMessage = new DatabaseMessage();
            bool bSuccess = false;
            try
            {
                Connect(drConnectInfo, sSiteId, "SiteRestore", sUserName);
                objDatabaseMessage.SiteRestoreMessageStatus(iRequestId, "Connected...Doing Site Restore process...");
                // The version is read before the backup is parsed, so a mismatch throws before
                // anything is sent to the site.
                string sVersion = GetVersion();
                DataSet dsBackup = new DataSet();
                // Tables[0] must have an FSCAppVersion column and Tables[1] the records, with row
                // 0 as the header; a backup without them throws and is reported as a failure.
                dsBackup.ReadXml(new StringReader(sBackupXml));
                if (dsBackup.Tables.Count > 0 && dsBackup.Tables[0].Rows.Count > 0)
                {
                    if (!sVersion.Equals(dsBackup.Tables[0].Rows[0]["FSCAppVersion"].ToString().Trim()))
                    {
                        throw new Exception("FSC software version is not matching with backup file version");
                    }
                    // Only the first field of the stored header is kept, and a fresh checksum is
                    // added; the reply to the header is not checked.
                    string sHeader = "SYSRESTORE " + dsBackup.Tables[1].Rows[0][0].ToString().Split('/')[0] + "/";
                    SendRestoreRecord(sHeader + objClsCommon.CalculateCheckSum(sHeader));
                    for (int i = 1; i < dsBackup.Tables[1].Rows.Count; i++)
                    {
                        if (!SendRestoreRecord(dsBackup.Tables[1].Rows[i][0].ToString()))
                        {
                            throw new Exception("Unknown response received from device");
                        }
                    }
                    // The terminator is sent without a line ending, and no reply is awaited before
                    // EndSession closes the link.
                    SendCommand("//");
                }
                // As with the card restore, a backup with no rows still counts as success.
                bSuccess = true;
                objDatabaseMessage.SiteRestoreMessageStatus(iRequestId, "Site Restore done successfully...");
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Connections", "ConnectToFSCTCPForSiteRestore");
                objDatabaseMessage.SiteRestoreMessageStatus(iRequestId, ex.Message);
                objClsCommon.FormatErrrMessage(ex.Message);
            }
            finally
            {
                EndSession(objDatabaseMessage, bSuccess, "RestoreSystem");
            }
            return string.Empty;
        }

        /// <summary>
        /// Relays the terminal window's commands (stp_GetUpdatedInputRecordsForTerminalEngine) to the
        /// site and its replies back (stp_UpdateTerminalEngine) until "DisConnect FSC" or BYE, or three
        /// minutes without a command.
        /// </summary>
        public void ConnectToFSCTCPForTerminalWindow(DataRow drConnectInfo, string sSiteId, string sAction, string sUserName)
        {
            DatabaseMessage objDatabaseMessage = new DatabaseMessage();
            StringBuilder objResultData = new StringBuilder();
            try
            {
                Connect(drConnectInfo, sSiteId, sAction, sUserName);
                objResultData.Append(sAction + " connected to site " + sSiteId + "\r\n");
                // bool.TrueString ("True") marks the terminal as connected; the closing messages
                // send bool.FalseString.
                objDatabaseMessage.TerminalWindowMessageStatus(sSiteId, objResultData, bool.TrueString);
                // 180000 ms is three minutes. The loop checks the database every 3 seconds until
                // the timer expires.
                TimerControl timerGetInfo = new TimerControl(180000);
                timerGetInfo.Enabled = true;
                while (!timerGetInfo.Expired)
                {
                    System.Data.SqlClient.SqlParameter[] arrParam = new System.Data.SqlClient.SqlParameter[4];
                    arrParam[0] = new System.Data.SqlClient.SqlParameter("@terminalSiteId", SqlDbType.VarChar, 50) { Direction = ParameterDirection.Output };
                    arrParam[1] = new System.Data.SqlClient.SqlParameter("@sendcommand", SqlDbType.VarChar, 50) { Direction = ParameterDirection.Output };
                    arrParam[2] = new System.Data.SqlClient.SqlParameter("@connectionType", SqlDbType.VarChar, 50) { Direction = ParameterDirection.Output };
                    arrParam[3] = new System.Data.SqlClient.SqlParameter("@connectedSiteID", sSiteId);
                    DataBaseLayer.SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_GetUpdatedInputRecordsForTerminalEngine", arrParam);
                    // A command is taken only when all three output values are non-null; only
                    // @sendcommand is actually used.
                    if (arrParam[0].Value != DBNull.Value && arrParam[1].Value != DBNull.Value && arrParam[2].Value != DBNull.Value)
                    {
                        // Each received command sets the timer's interval back to the full three
                        // minutes.
                        timerGetInfo.Interval = 180000;
                        string sCommand = arrParam[1].Value.ToString();
                        // "DisConnect FSC" must match exactly, while BYE matches in any case; for
                        // example "bye" ends the session, but "disconnect fsc" is sent to the site
                        // as a command.
                        if (sCommand == "DisConnect FSC" || sCommand.ToUpper().Equals("BYE"))
                        {
                            break;
                        }
                        // The command is sent exactly as typed; no line ending is added here.
                        SendCommand(sCommand);
                        // The reply is read up to the first of several known prompts, and the
                        // whole text is forwarded to the terminal.
                        objResultData = WaitFor("CATEGORY: ", "$", "'RETURN' key", ">", "? ", ": ", "BYE!\r\n");
                        objDatabaseMessage.TerminalWindowMessageStatus(sSiteId, objResultData, bool.TrueString);
                    }
                    Thread.Sleep(3000);
                }
                timerGetInfo.Enabled = false;
                // On leaving the loop, Ctrl-C cancels any unfinished dialogue and the prompt is
                // awaited before BYE.
                SendCommand(CommonClass.sCmdCtrlC);
                WaitFor(CommonClass.sPrompt);
                SendByeCommand();
                objResultData = new StringBuilder("DisConnect FSC");
                objDatabaseMessage.TerminalWindowMessageStatus(sSiteId, objResultData, bool.FalseString);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Connections", "ConnectToFSCTCPForTerminalWindow");
                // The exception message goes to the terminal with False, so the window shows the
                // session as closed.
                objDatabaseMessage.TerminalWindowMessageStatus(sSiteId, new StringBuilder(ex.Message), bool.FalseString);
            }
            finally
            {
                DisConnect();
            }
        }

        #region Scheduled jobs
        /// <summary>
        /// Runs a scheduled job (a stp_GetSchedulerRequests row) at its site over TCP/IP, as often as
        /// its retries allow: poll (clearing transactions and updating cards as the site and event
        /// say), card update, card or system backup. Then the scheduler log and last result are
        /// written (a failure is mailed) and the linked reports printed.
        /// </summary>
        public void SchedulerMultipleRequest(object objRequest)
        {
            // The request arrives as object so the method can serve as a thread callback. A value
            // that is not a DataRow throws InvalidCastException here, before RunScheduled and
            // outside its handlers.
            DataRow drRequest = (DataRow)objRequest;
            RunScheduled(() => objClsCommon.InitializeSchedulerConnectionProperty(drRequest), () => RunScheduledJob(drRequest), false);
        }

        // Initializes the job once, runs it until it succeeds or its retries run out, then writes the
        // scheduler log and last result (a failure is mailed) and prints the linked reports.
        private void RunScheduled(Action initialize, Action job, bool bATG)
        {
            try
            {
                // Initialization runs once and is not retried; if it fails, the outer catch hands
                // the error to HandleScheduleException.
                initialize();
                do
                {
                    try
                    {
                        job();
                        // Success ends the loop at once; a failure costs one retry and the job
                        // runs again on a new link.
                        objClsCommon.IsProcessSuccessful = true;
                        break;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogging.SaveExceptionToLogXML(ex, "Connections", "RunScheduled");
                        objClsCommon.FormatErrrMessage(ex.Message);
                        objClsCommon.IsProcessSuccessful = false;
                        // Worked case: with Retries = 2, two failures bring it to 0 and the loop
                        // stops with IsProcessSuccessful false. With Retries of 0 or less the job
                        // still runs once, because the test comes after the body.
                        objClsCommon.Retries = objClsCommon.Retries - 1;
                    }
                    finally
                    {
                        // The link is closed after every attempt, so each retry starts with a new
                        // Connect or OpenLink.
                        DisConnect();
                    }
                }
                while (objClsCommon.Retries > 0);
                // Gauge jobs and site jobs write to different scheduler logs.
                if (bATG)
                {
                    objClsCommon.UpdateATGSchedulerPollLog();
                }
                else
                {
                    objClsCommon.UpdateSchedulerPollLog();
                }
                // The argument is true for site jobs and false for gauge jobs.
                objClsCommon.PrintScheduleReportsIfLinkedToAnother(!bATG);
            }
            catch (Exception exc)
            {
                ExceptionLogging.SaveExceptionToLogXML(exc, "Connections", "RunScheduled");
                try
                {
                    // Any error from the handler itself is swallowed, so no exception escapes the
                    // worker thread.
                    objClsCommon.HandleScheduleException(exc.Message);
                }
                catch (Exception)
                {
                    // Logged where it was thrown; nothing leaves the worker thread.
                }
            }
            finally
            {
                // The stop marker is written whatever happened, including when initialization
                // failed.
                objClsCommon.FormatStatusMessage("=== STOP COMMDETAIL LOG ===");
            }
        }

        private void RunScheduledJob(DataRow drRequest)
        {
            // These values come from objClsCommon, which the initializer filled from the same
            // request row before the first attempt.
            string sSiteId = objClsCommon.SiteID, sUserName = objClsCommon.UserName, sProcess = objClsCommon.Process;
            // Connect reads the row again on every attempt, so each retry starts from the row's
            // settings.
            Connect(drRequest, sSiteId, sProcess, sUserName);
            switch (sProcess)
            {
                case CommonClass.Polling:
                    PollTransactions();
                    if (objClsCommon.ClearTransAfterPoll)
                    {
                        ClearTransactions();
                    }
                    if (objClsCommon.UpdateCardAfterPoll && !objClsCommon.DisableCardUpdate)
                    {
                        sIsPollCardUpdate = "0";
                        UpdateCardsAfterPoll(sSiteId, sUserName);
                        sIsPollCardUpdate = "1";
                    }
                    // A GaugeType of 0 or -1 means no gauge is polled after the site poll.
                    if (objClsCommon.PollTankGauge && objClsCommon.GaugeType != 0 && objClsCommon.GaugeType != -1)
                    {
                        sIsPollGauge = "0";
                        PollGaugeAfterPoll();
                        sIsPollGauge = "1";
                    }
                    break;
                case CommonClass.UpdateCard:
                    UpdateCards(DataBaseLayer.SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_UpdateCardIntoFSC", new System.Data.SqlClient.SqlParameter("@vSiteId", sSiteId)), null, 0);
                    break;
                case CommonClass.BackupCard:
                    BackupCardFile(sSiteId, sUserName);
                    break;
                case CommonClass.BackupSystem:
                    BackupSystemFile(sSiteId, sUserName);
                    break;
                case CommonClass.Reprice:
                    // The zone's prices come back as one value; Convert.ToString turns a null
                    // result into the empty string.
                    SendPrices(Convert.ToString(DataBaseLayer.SqlHelper.ExecuteScalar(_ConnString, "stp_GetRepriceValues", drRequest["ZoneName"].ToString())));
                    break;
            }
            isSuccess = true;
            // A system backup ends without BYE; the other processes log off before RunScheduled
            // closes the link.
            if (!sProcess.Equals(CommonClass.BackupSystem))
            {
                SendByeCommand();
            }
        }

        /// <summary>A scheduled reprice (stp_GetSchedulerRequests table 4) of the prices of the site's zone.</summary>
        public void SchedulerMultipleRequestForReprice(object objRequest)
        {
            // The same path as any scheduled job; the row's process value chooses the Reprice case
            // in RunScheduledJob.
            SchedulerMultipleRequest(objRequest);
        }

        /// <summary>
        /// Sends a PPRD frame for each price marked changed ("T"), at its 1-based place in the list, then
        /// returns to the menu; a refused price ("N") fails the job.
        /// </summary>
        private void SendPrices(string sPrices)
        {
            // Character 28 separates the fields of the frame.
            const char FS = (char)28;
            bool bRefused = false;
            // Worked case: "1.459F,1.509T" sends one frame, for position 2 with value "1.509". An
            // empty string gives a single entry without "T", so no frame is sent.
            string[] arrPrices = sPrices.Split(',');
            for (int i = 0; i < arrPrices.Length; i++)
            {
                if (arrPrices[i].EndsWith("T"))
                {
                    string sFrame = "PPRD...." + FS + (i + 1) + FS + FS + FS + arrPrices[i].TrimEnd('T') + new string(FS, 10) + (char)3;
                    // Character 2 is placed before the frame, and the checksum is computed over
                    // the frame alone, which ends in character 3.
                    SendCommand((char)2 + sFrame + objClsCommon.CalculateCheckSum(sFrame));
                    // A refusal is noted but does not stop the loop; every changed price is still
                    // sent.
                    bRefused |= WaitForReprice(">").ToString().StartsWith((char)2 + "N");
                }
            }
            // The return-to-menu command is sent even after a refusal; the job fails only
            // afterwards.
            SendCommand(CommonClass.sCmdDwnPct);
            WaitForReprice(">");
            if (bRefused)
            {
                throw new Exception("Price refused by the site");
            }
        }

        /// <summary>
        /// A scheduled tank-gauge job (stp_GetATGSchedulerRequests table 0) on a gauge on TCP/IP, as
        /// often as its retries allow; then the scheduler log, last result and linked reports.
        /// </summary>
        public void StartSocketConnection(object objRequest)
        {
            // false means a gauge with its own TCP link: no site log-on and no BYE.
            RunATGJob((DataRow)objRequest, false);
        }

        /// <summary>The same for a gauge behind the site controller's pass-through port, the site on TCP/IP (table 4).</summary>
        public void StartSocketConnectionForPassThroughPort(object objRequest)
        {
            // true means logging on to the site controller, switching it to pass-through, polling,
            // and then sending BYE to the site.
            RunATGJob((DataRow)objRequest, true);
        }

        /// <summary>Polls a site's gauge on TCP/IP (a stp_GetSiteGaugeInfoToPollGauge row) after a scheduled site poll.</summary>
        public void StartSocketConnectionPollGaugeDoneSiteController(DataRow drGaugeInfo)
        {
            // Runs once, with no retry and no scheduler logs. The commands come from
            // dtATGCommands, which must already be set, and any exception passes to the caller
            // after the link is closed.
            objClsCommon.InitializeATGConnectionProperty(drGaugeInfo);
            try
            {
                OpenLink();
                PollGauge(false);
            }
            finally
            {
                DisConnect();
            }
        }

        private void RunATGJob(DataRow drRequest, bool bPassThrough)
        {
            // The initializer differs by path: a pass-through job reads the site controller's
            // settings, and a direct job reads the gauge's own.
            RunScheduled(() =>
            {
                if (bPassThrough)
                {
                    objClsCommon.InitializeSchedulerConnectionProperty(drRequest);
                }
                else
                {
                    objClsCommon.InitializeATGSchedulerConnectionProperty(drRequest);
                }
            }, () =>
            {
                if (bPassThrough)
                {
                    // Through the site controller, a full log-on is needed before the gauge
                    // commands can reach the pass-through port.
                    Connect(drRequest, objClsCommon.SiteID, objClsCommon.Process, objClsCommon.UserName);
                }
                else
                {
                    OpenLink();
                }
                PollGauge(bPassThrough);
                if (bPassThrough)
                {
                    SendByeCommand();
                }
            }, true);
        }

        // The gauge of a polled site: on a link of its own (ATGPoll starts it) or, when it has none,
        // through this site controller's pass-through port.
        private void PollGaugeAfterPoll()
        {
            ATGPoll objATGPoll = new ATGPoll();
            objATGPoll.CLSCommon = objClsCommon;
            bool bPassThroughPort;
            // bPassThroughPort reports whether this site's gauge must be reached through the
            // controller; when it is false nothing more happens here.
            DataSet dsGaugeInfo = objATGPoll.GetSiteGaugeInfoToPollGauge(out bPassThroughPort);
            if (bPassThroughPort)
            {
                // Table 1 of the gauge info holds the command list, replacing any commands set
                // earlier on this instance.
                dtATGCommands = dsGaugeInfo.Tables[1];
                PollGauge(true);
            }
        }

        // Runs the gauge commands (ATGPoll) over this link, switching the site controller to
        // pass-through and back around them when the gauge is behind it.
        private void PollGauge(bool bPassThrough)
        {
            // ATGPoll works on this instance's current stream, so the link must be open, and with
            // pass-through, logged on.
            objClsCommon.NetworkLink = objStream;
            ATGPoll objATGPoll = new ATGPoll();
            objATGPoll.CLSCommon = objClsCommon;
            objATGPoll.ATGCommands = dtATGCommands;
            if (bPassThrough)
            {
                // Pass-through is switched on before the commands and switched off after them, so
                // the site controller goes back to normal commands.
                objATGPoll.EnablePassThroughPort();
            }
            objATGPoll.DoATGPoll();
            if (bPassThrough)
            {
                objATGPoll.DisablePassThroughPort();
            }
        }
        #endregion

        private void EndSession(DatabaseMessage objDatabaseMessage, bool bSuccess, string sProcess)
        {
            // The link is closed before the poll log is written, so a database error cannot leave
            // the socket open.
            DisConnect();
            objDatabaseMessage.UpdatePollLogStatus(objClsCommon.SiteID, bSuccess, sProcess);
            objClsCommon.FormatStatusMessage("=== STOP COMMDETAIL LOG ===");
        }
        #endregion
    }
}
