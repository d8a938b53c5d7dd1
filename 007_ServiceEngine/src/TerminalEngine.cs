namespace ServiceEngine
{
    #region USING DIRECTIVES

    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.IO.Ports;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using DataBaseLayer;

    #endregion USING DIRECTIVES

    /// <summary>
    /// Class TerminalEngine
    /// </summary>
    internal class TerminalEngine
    {
        /// <summary>
        /// Each instance holds one session's state: one site, one socket or serial port, and one
        /// result buffer. Running two sessions on the same instance would mix their buffers and
        /// ports.
        /// </summary>
        private Connections objConnection = new Connections();
        private CommonClass objClsCommon = new CommonClass();
        private DatabaseMessage objDatabaseMessage = new DatabaseMessage();
        private SerialPort objSerialPort = new SerialPort();
        private StringBuilder objResultData = new StringBuilder();
        private string treminalIpCmd = string.Empty;
        private string recData = string.Empty;
        private Socket m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        private string received = string.Empty;
        private string strUserName = string.Empty;

        private StreamWriter SW;
        private string timeCheck = string.Empty;
        private int timeDuration;
        private DateTime startTime;
        private string siteIdForConnection = string.Empty;

        /// <summary>
        /// Respose String
        /// </summary>
        private string Response;

        /// <summary>
        /// Bool varible maintaining the connection status
        /// </summary>
        private bool status;
        private string strTemp = string.Empty;

        private string strData = string.Empty;

        private string printCommand = string.Empty;
        private char[] splitter = new char[] { };
        private string[] arInfo = new string[3];

        #region Class SocketPacket

        /// <summary>
        /// Pairs a socket with a 1024-byte receive buffer. Each receive call makes a fresh packet,
        /// so no bytes carry over between calls.
        /// </summary>
        public class SocketPacket
        {
            public Socket thisSocket;
            public byte[] dataBuffer = new byte[1024];
        }

        #endregion Class SocketPacket

        // Printing purpose.
        private System.Text.StringBuilder finalMessage = new System.Text.StringBuilder();

        /// <summary>
        /// Terminal Engine Thread execution
        /// </summary>
        /// <param name="objInputParam">
        /// Input Param
        /// </param>
        public void TerminalEngineConnection(object objInputParam)
        {
            SqlParameter[] arrParam = new SqlParameter[4];
            SqlParameter[] arrParam1 = (SqlParameter[])objInputParam;

            // vTerminalSiteId
            arrParam[0] = new SqlParameter("@vTerminalSiteId", SqlDbType.VarChar, 50);
            // The incoming array is positional: index 17 is the site, 18 the command, 19 the
            // connection type and 20 the user. Any change to the caller's parameter order must be
            // matched here.
            arrParam[0].Value = arrParam1[17].Value.ToString();
            siteIdForConnection = arrParam1[17].Value.ToString();

            // vConnectionType
            arrParam[1] = new SqlParameter("@vConnectionType", SqlDbType.VarChar, 20);
            arrParam[1].Value = arrParam1[19].Value.ToString();

            // vSendCommand
            arrParam[2] = new SqlParameter("@vSendCommand", SqlDbType.VarChar, 100);
            arrParam[2].Value = arrParam1[18].Value.ToString();

            // vTerminalUserId
            arrParam[3] = new SqlParameter("@vTerminalUserId", SqlDbType.VarChar, 50);
            arrParam[3].Value = arrParam1[20].Value.ToString();

            if (arrParam[3].Value != DBNull.Value && arrParam[3].Value != System.DBNull.Value)
            {
                strUserName = arrParam[3].Value.ToString();
            }

            treminalIpCmd = arrParam[2].Value.ToString();

            try
            {
                // Initialise port
                objClsCommon.CommPort = objSerialPort;

                // Initialising the siteID of CommonClass.
                objClsCommon.SiteID = siteIdForConnection;

                if (arrParam[0].Value != System.DBNull.Value && arrParam[1].Value != DBNull.Value)
                {
                    // The status line is written before the connection attempt, so an "open" entry
                    // appears even when connecting fails.
                    objClsCommon.FormatStatusMessage("Terminal window open");

                    // Open connection
                    TerminalConnection(arrParam[0].Value.ToString(), arrParam[1].Value.ToString());
                }
            }
            catch (Exception e)
            {
                // The buffer is cleared first so the stored error text holds only this exception's
                // message and no earlier reply.
                objResultData.Remove(0, objResultData.Length);
                objResultData.Append(e.Message);
                objDatabaseMessage.TerminalWindowMessageStatus(objClsCommon.SiteID, objResultData, bool.FalseString);
            }
            finally
            {
                // This runs on success and on failure, so every "open" entry gets a matching
                // "closed" entry.
                objClsCommon.FormatStatusMessage("Terminal window closed");
            }
        }

        /// <summary>
        /// Terminal Window Commands Execution
        /// </summary>
        private void DoExecuteTerminalWindowCommands()
        {
            // 180000 ms is 3 minutes. The session ends when no operator command arrives for that
            // long.
            TimerControl timerGetInfo = new TimerControl(180000);

            try
            {
                bool bKeyboardInterruptRequired = false;                
                
                // This stores the logon reply held in the result buffer, then clears the buffer so
                // the first command's reply starts empty.
                objDatabaseMessage.TerminalWindowMessageStatus(objClsCommon.SiteID, objResultData, bool.TrueString);
                objResultData.Remove(0, objResultData.Length);
                // This pause lets the stored reply settle before the first poll.
                System.Threading.Thread.Sleep(5000);
                                
                // Start the timer
                timerGetInfo.Enabled = true;

                while (timerGetInfo.Expired == false)
                {
                    SqlParameter[] arrParam = new SqlParameter[4];
                    arrParam[0] = new SqlParameter("@terminalSiteId", SqlDbType.VarChar, 50);
                    arrParam[0].Direction = System.Data.ParameterDirection.Output;

                    arrParam[1] = new SqlParameter("@sendcommand", SqlDbType.VarChar, 50);
                    arrParam[1].Direction = System.Data.ParameterDirection.Output;

                    arrParam[2] = new SqlParameter("@connectionType", SqlDbType.VarChar, 50);
                    arrParam[2].Direction = System.Data.ParameterDirection.Output;

                    arrParam[3] = new SqlParameter("@connectedSiteID", SqlDbType.VarChar, 50);
                    arrParam[3].Direction = System.Data.ParameterDirection.Input;
                    arrParam[3].Value = objClsCommon.SiteID;

                    DataBaseLayer.SqlHelper.ExecuteScalar(Connections._ConnString, CommandType.StoredProcedure, "stp_GetUpdatedInputRecordsForTerminalEngine", arrParam);
                    // A row counts as a command only when the site, command and type all come back
                    // non-null. Otherwise the loop just waits and the timer keeps running.
                    if (arrParam[0].Value != System.DBNull.Value && arrParam[1].Value != System.DBNull.Value && arrParam[2].Value != System.DBNull.Value)
                    {
                        // Reset the timer
                        timerGetInfo.Interval = 180000;

                        // "DisConnect FSC" must match exactly, while BYE matches in any case.
                        // Either one ends the loop without being sent to the site.
                        if ((arrParam[1].Value.ToString() == "DisConnect FSC") || arrParam[1].Value.ToString().ToUpper().Equals("BYE"))
                        {
                            timerGetInfo.Enabled = false;
                            break;
                        }

                        objClsCommon.SendCommand(arrParam[1].Value.ToString());
                        // This returns at the first of these prompts. A reply that ends in none of
                        // them depends on how WaitFor times out.
                        objResultData = objClsCommon.WaitFor("CATEGORY: ", "$", "'RETURN' key", ">", "? ", ": ", "BYE!\r\n");

                        // Check interruption needed.
                        if (objResultData.ToString().Contains("L>"))
                        {
                            bKeyboardInterruptRequired = true;
                        }

                        objDatabaseMessage.TerminalWindowMessageStatus(objClsCommon.SiteID, objResultData, bool.TrueString);
                    }
                    
                    // The database is polled every 3 seconds. Each wait also uses up part of the
                    // 3-minute window.
                    System.Threading.Thread.Sleep(3000);
                }

                // Without the interrupt, BYE would be sent while the site sits in a menu. The ">"
                // wait makes sure the top-level prompt is back first.
                if (bKeyboardInterruptRequired)
                {
                    // Send Keyboard interrupt command
                    objClsCommon.SendCommand(CommonClass.sCmdCtrlC);

                    // Wait till we get ">" and then send BYE command.
                    objClsCommon.WaitFor(">");

                    // Close session
                    objResultData = objClsCommon.SendByeCommand();
                }

                // The port is closed before the final status is stored, so the database shows
                // disconnected only after the line is released.
                objClsCommon.ClosePort();
                objResultData.Remove(0, objResultData.Length);
                // This exact text is what the polling loop treats as a disconnect command, so the
                // stored status uses the same wording.
                objResultData.Append("DisConnect FSC");
                objDatabaseMessage.TerminalWindowMessageStatus(objClsCommon.SiteID, objResultData, bool.FalseString);
                objResultData.Remove(0, objResultData.Length);
                objResultData.Append("Terminal Engine is disconnected with the site " + objClsCommon.SiteID);                
            }
            catch (Exception e)
            {
                // The port is closed before the rethrow so a failed session does not keep the
                // serial line. The outer catch then stores the message again.
                objClsCommon.ClosePort();

                objResultData.Remove(0, objResultData.Length);
                objResultData.Append(e.Message);
                objDatabaseMessage.TerminalWindowMessageStatus(objClsCommon.SiteID, objResultData, bool.FalseString);
                throw;
            }
            finally
            {
                if (timerGetInfo != null)
                {
                    timerGetInfo = null;
                }                
            }
        }

        #region COMPARING THE COMMAND

        /// <summary>
        /// Checking the connection time
        /// </summary>
        /// <param name="connectionType">
        /// Connection Type
        /// </param>
        /// <param name="siteID">
        /// Site ID 
        /// </param>
        /// <param name="connectionStatus">
        /// Connection Status 
        /// </param>
        /// <returns>
        /// Time Result
        /// </returns>
        protected string TimeCheck(string connectionType, string siteID, string connectionStatus)
        {
            try
            {
                TimeSpan time = DateTime.Now - startTime;
                // This uses the Minutes part of the span, which runs 0 to 59, not the total
                // minutes. For example, 2 min 30 s gives 2, and 1 h 04 min gives 4.
                timeDuration = Convert.ToInt32(time.Minutes.ToString());
                if (timeDuration >= 3)
                {
                    PrintConnectionInfoForTerminalEngine("Timeout occured...\r\n");
                    // Only a live session is closed. Any other status string just reports
                    // "DisConnect" with no traffic sent.
                    if (connectionStatus == "Already Connected")
                    {
                        DisConnect(connectionType, siteID);
                    }

                    return "DisConnect";
                }

                return "Connected";
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To disconnect TCP/IP connection
        /// </summary>
        /// <param name="connectionType">
        /// Connection Type
        /// </param>
        /// <param name="siteID">
        /// Site ID 
        /// </param>
        private void DisConnect(string connectionType, string siteID)
        {
            try
            {
                // The type strings must match "TCPIP", "MODEM" or "COM" exactly. Any other value
                // skips the close and still records the disconnect.
                if (connectionType == "TCPIP")
                {
                    // Response is cleared so the ">" test below sees only text that arrives after
                    // Ctrl+C, not an older prompt.
                    Response = string.Empty;

                    // Sending Keyboard interruption command
                    this.Send(Convert.ToChar(3).ToString());

                    // Wait for "L>" of FSC
                    while (!Response.ToUpper().Contains(">"))
                    {
                        // Each pass sleeps 1 s and reads only what is already waiting. The loop
                        // has no upper bound and runs until a ">" arrives.
                        this.Receive();
                    }

                    // Close the session
                    this.SendByeCommand();

                    // Close the client socket
                    m_clientSocket.Shutdown(SocketShutdown.Both);
                    m_clientSocket.Close();
                }
                else if (connectionType == "MODEM")
                {
                    string modemResponseMsg = string.Empty;

                    // Send keyboard interruption
                    objSerialPort.Write(Convert.ToChar(3).ToString());
                    // ReadExisting does not block, so this loop spins until ">" shows up in the
                    // text gathered so far.
                    while (!modemResponseMsg.ToUpper().Contains(">"))
                    {
                        // Receive response
                        modemResponseMsg += objSerialPort.ReadExisting();
                    }

                    // Close the session
                    this.SendByeCommand(objSerialPort);

                    // Close the port
                    this.ClosePort(objSerialPort);
                }
                else if (connectionType == "COM")
                {
                    string comResponseMsg = string.Empty;

                    // Send keyboard interruption
                    objSerialPort.Write(Convert.ToChar(3).ToString());
                    while (!comResponseMsg.ToUpper().Contains(">"))
                    {
                        // Receive response
                        comResponseMsg += objSerialPort.ReadExisting();
                    }

                    // Close the session
                    this.SendByeCommand(objSerialPort);

                    // Close the port
                    this.ClosePort(objSerialPort);
                }

                // updating the server true msg
                this.Update(siteID, "DisConnect FSC", "False");

                // Maintaining the printing
                status = true;
                this.PrintConnectionInfoForTerminalEngine("Terminal Engine is disconnected with the site " + siteID);
            }
            catch
            {
                // On failure, only the transport that was in use is released before the rethrow.
                if (connectionType.Equals("MODEM") || connectionType.Equals("COM"))
                {
                    this.ClosePort(objSerialPort);
                }
                else
                {
                    // Close the client socket
                    m_clientSocket.Shutdown(SocketShutdown.Both);
                    m_clientSocket.Close();
                }

                throw;
            }
        }

        /// <summary>
        /// Close Serial Port
        /// </summary>
        /// <param name="objSerialPort">
        /// Serial Port Object
        /// </param>
        private void ClosePort(SerialPort objSerialPort)
        {
            try
            {
                // The port is closed and disposed only when it is open. A port that was never
                // opened is left as it is.
                if (objSerialPort.IsOpen)
                {
                    objSerialPort.Close();
                    objSerialPort.Dispose();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// checking the command TCPIP
        /// </summary>
        /// <returns>
        /// check boolean returning value
        /// </returns>
        private bool CommandCheckForTCPIP()
        {
            try
            {
                // arInfo is created with three slots, so its length is 3 unless something
                // reassigns it.
                if (arInfo.Length > 1)
                {
                    if ((arInfo[0].ToUpper().Contains("S") && arInfo[1].ToUpper().Contains("CA")) ||
                        (arInfo[0].ToUpper().Contains("PR") && arInfo[1].ToUpper().Contains("CA")) ||
                        (arInfo[0].ToUpper().Contains("S") && arInfo[1].ToUpper().Contains("AC")) ||
                        (arInfo[0].ToUpper().Contains("PR") && arInfo[1].ToUpper().Contains("AC")) ||
                        (arInfo[0].ToUpper().Contains("S") && arInfo[1].ToUpper().Contains("TR")) ||
                        (arInfo[0].ToUpper().Contains("PR") && arInfo[1].ToUpper().Contains("TR")) ||
                        (arInfo[0].ToUpper().Contains("S") && arInfo[1].ToUpper().Contains("SY")) ||
                        (arInfo[0].ToUpper().Contains("PR") && arInfo[1].ToUpper().Contains("SY")) || arInfo[0].Length == 1 && arInfo.Length == 1)
                    {
                        // A three-part command returns false before any read, so the caller gets
                        // no output from this check.
                        if (arInfo.Length == 3)
                        {
                            // This case wont execute since this is L menu command and output wont refresh in this case.
                            return false;
                        }
                        // Reads repeat until the site shows "L>" or a line ends with ":" or "?",
                        // meaning it is waiting for input.
                        do
                        {
                            this.Receive();
                            recData = Response;
                        }
                        while ((!recData.ToUpper().Contains("L>")) && (!recData.Trim().EndsWith(":")) && (!recData.Trim().EndsWith("?")));
                        // Response is cleared after being copied to recData so the next command's
                        // reply does not include this one's.
                        Response = string.Empty;
                        // Setting status makes the print below also write the buffered text to the
                        // log file.
                        status = true;
                        this.PrintOutPutForTerminalEngine(recData);
                        return true;
                    }

                    return false;
                }

                return false;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// checking the command MODEM
        /// </summary>
        /// <returns>
        /// check boolean returning value
        /// </returns>
        private bool CommandCheckForMODEM()
        {
            try
            {
                if (arInfo.Length > 1)
                {
                    // The pattern rules here are the same as for TCPIP. Only the prompt that ends
                    // the read differs.
                    if ((arInfo[0].ToUpper().Contains("S") && arInfo[1].ToUpper().Contains("CA")) ||
                        (arInfo[0].ToUpper().Contains("PR") && arInfo[1].ToUpper().Contains("CA")) ||
                        (arInfo[0].ToUpper().Contains("S") && arInfo[1].ToUpper().Contains("AC")) ||
                        (arInfo[0].ToUpper().Contains("PR") && arInfo[1].ToUpper().Contains("AC")) ||
                        (arInfo[0].ToUpper().Contains("S") && arInfo[1].ToUpper().Contains("TR")) ||
                        (arInfo[0].ToUpper().Contains("PR") && arInfo[1].ToUpper().Contains("TR")) ||
                        (arInfo[0].ToUpper().Contains("S") && arInfo[1].ToUpper().Contains("SY")) ||
                        (arInfo[0].ToUpper().Contains("PR") && arInfo[1].ToUpper().Contains("SY")) || arInfo[0].Length == 1 && arInfo.Length == 1)
                    {
                        if (arInfo.Length == 3)
                        {
                            // This case wont execute since this is L menu command and output wont refresh in this case.
                            return false;
                        }
                        do
                        {
                            // strData is never cleared here, so each match's text is added to
                            // everything read before it.
                            strTemp = this.objSerialPort.ReadExisting();
                            strData += strTemp;
                        }
                        while ((!strData.ToUpper().Contains("R>")) && (!strData.Trim().EndsWith(":")) && (!strData.Trim().EndsWith("?")));
                        
                        status = true;
                        this.PrintOutPutForTerminalEngine(strData);
                        return true;
                    }

                    return false;
                }

                return false;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// checking the command COM
        /// </summary>
        /// <returns>
        /// check boolean returning value
        /// </returns>
        private bool CommandCheckForCOM()
        {
            try
            {
                if (arInfo.Length > 1)
                {
                    if ((arInfo[0].ToUpper().Contains("S") && arInfo[1].ToUpper().Contains("CA")) ||
                        (arInfo[0].ToUpper().Contains("PR") && arInfo[1].ToUpper().Contains("CA")) ||
                        (arInfo[0].ToUpper().Contains("S") && arInfo[1].ToUpper().Contains("AC")) ||
                        (arInfo[0].ToUpper().Contains("PR") && arInfo[1].ToUpper().Contains("AC")) ||
                        (arInfo[0].ToUpper().Contains("S") && arInfo[1].ToUpper().Contains("TR")) ||
                        (arInfo[0].ToUpper().Contains("PR") && arInfo[1].ToUpper().Contains("TR")) ||
                        (arInfo[0].ToUpper().Contains("S") && arInfo[1].ToUpper().Contains("SY")) ||
                        (arInfo[0].ToUpper().Contains("PR") && arInfo[1].ToUpper().Contains("SY")) || arInfo[0].Length == 1 && arInfo.Length == 1)
                    {
                        if (arInfo.Length == 3)
                        {
                            // This case wont execute since this is L menu command and output wont refresh in this case.
                            return false;
                        }
                        do
                        {
                            strTemp = this.objSerialPort.ReadExisting();
                            strData += strTemp;
                        }
                        while ((!strData.ToUpper().Contains("P>")) && (!strData.Trim().EndsWith(":")) && (!strData.Trim().EndsWith("?")));
                        status = true;
                        
                        this.PrintOutPutForTerminalEngine(strData);
                        return true;
                    }

                    return false;
                }

                return false;
            }
            catch
            {
                throw;
            }
        }
        #endregion --//

        /// <summary>
        /// Updating the terminal engine record
        /// </summary>
        /// <param name="siteID">
        /// Site ID 
        /// </param>
        /// <param name="message">
        /// Message
        /// </param>
        /// <param name="flag">
        /// Flag
        /// </param>
        private void Update(string siteID, string message, string flag)
        {
            try
            {
                SqlParameter[] parameter = new SqlParameter[3];
                parameter[0] = new SqlParameter("@vSiteId", siteID);
                // The size matters only for variable-length types. With SqlDbType.Text the whole
                // message string is sent.
                parameter[1] = new SqlParameter("@vrecData", SqlDbType.Text, 80000000);
                parameter[1].Value = message;
                parameter[2] = new SqlParameter("@vFlag", flag);
                DataBaseLayer.SqlHelper.ExecuteScalar(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateTerminalEngine", parameter);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sending  Bye Command
        /// </summary>
        private void SendByeCommand()
        {
            try
            {
                this.Response = string.Empty;

                // Sending Bye Command after successful connection
                this.Send("BYE");

                // Receiving
                do
                {
                    this.Receive();
                }
                while (!this.Response.ToUpper().Contains("BYE!"));

                Console.Write(Response);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Send command for Bye
        /// </summary>
        /// <param name="objSerialPort">
        /// Serial Port Object
        /// </param>
        private void SendByeCommand(SerialPort objSerialPort)
        {
            try
            {
                // CR and LF are written explicitly. SerialPort.Write adds no line ending, unlike
                // the socket Send, which uses WriteLine.
                objSerialPort.Write("BYE" + Convert.ToChar(13) + Convert.ToChar(10));
                string byeResponse = string.Empty;
                do
                {
                    byeResponse += objSerialPort.ReadExisting();
                }
                while (!byeResponse.ToUpper().Contains("BYE!"));
                Console.Write(byeResponse);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Opening the connection 
        /// </summary>
        /// <param name="siteID">
        /// Site ID 
        /// </param>
        /// <param name="connectionType">
        /// Connection Type
        /// </param>
        /// <returns>
        /// Returning result
        /// </returns>
        public string TerminalConnection(string siteID, string connectionType)
        {
            try
            {
                DataSet myDataSet = new DataSet();
                SqlParameter parameter;
                parameter = new SqlParameter("@vSiteId", SqlDbType.VarChar, 20);
                parameter.Value = siteID;

                // Only the first row is read. If no row comes back, this throws, and the outer
                // catch stores the error message.
                myDataSet = SqlHelper.ExecuteDataset(Connections._ConnString, "stp_GetSiteConnectInfo", new object[] { parameter });
                switch (connectionType)
                {
                    // Only MODEM and COM go on to the command loop. TCPIP connects and returns
                    // straight away.
                    case "MODEM":
                        objResultData = objConnection.ConnectToSiteFSCPhoneForTerminal(objSerialPort, myDataSet.Tables[0].Rows[0], siteID, strUserName);
                        DoExecuteTerminalWindowCommands();
                        break;
                    case "TCPIP":
                        objConnection.ConnectToFSCTCPForTerminalWindow(myDataSet.Tables[0].Rows[0], siteID, "Terminal Engine", strUserName);
                        break;
                    case "COM":
                        objResultData = objConnection.ConnectToFSCCOMForTerminal(objSerialPort, myDataSet.Tables[0].Rows[0], siteID, strUserName);
                        DoExecuteTerminalWindowCommands();
                        break;
                    default:
                        // An unknown or empty type is reported as unconfigured rather than
                        // ignored.
                        throw new Exception("Site has not been configured. Check connection info");
                }

                // This returns the last text read by the TCP command check, or the empty string if
                // nothing was read.
                return recData;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Printing the input string
        /// </summary>
        /// <param name="sOutPutMessage">
        /// Out Put Message
        /// </param>
        public void PrintOutPutForTerminalEngine(string sOutPutMessage)
        {
            try
            {
                // Output sent to the site is shown in magenta, and connection events are shown in
                // white.
                Console.ForegroundColor = ConsoleColor.DarkMagenta;               

                Console.Write("\r\n" + DateTime.Now.ToString() + " : " + sOutPutMessage + "\r\n");
                // Output builds up in finalMessage and is written to the file only when status is
                // set. The text then goes out in one entry and the buffer is cleared.
                finalMessage.Append("\r\n" + DateTime.Now.ToString() + " : " + sOutPutMessage + "\r\n");
                if (status == true)
                {
                    // The path is the LogFile setting followed by year\MM\dd. The setting
                    // therefore needs a trailing backslash, or the year is joined onto the last
                    // folder name.
                    string logFilePath = System.Configuration.ConfigurationManager.AppSettings["LogFile"].ToString() + DateTime.Now.Year + @"\" + DateTime.Now.ToString("MM") + @"\" + DateTime.Now.ToString("dd");

                    if (!Directory.Exists(logFilePath))
                    {
                        Directory.CreateDirectory(logFilePath);
                    }

                    // All sessions on one day append to the same file in that day's folder.
                    logFilePath = logFilePath + "\\TerminalEngine.txt";
                    StreamWriter sw;
                    sw = File.AppendText(logFilePath);
                    sw.WriteLine("\r\n" + DateTime.Now.ToString() + " : " + finalMessage.ToString() + "\r\n");
                    // Status is reset so later prints only buffer until the next point that sets
                    // it.
                    status = false;
                    sw.Close();
                    finalMessage.Remove(0, finalMessage.Length);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Printing the input string
        /// </summary>
        /// <param name="sOutPutMessage">
        /// Out Put Message
        /// </param>
        public void PrintConnectionInfoForTerminalEngine(string sOutPutMessage)
        {
            try
            {
                // Maintaining the font color
                Console.ForegroundColor = ConsoleColor.White;
                Console.Write("\r\n" + DateTime.Now.ToString() + " : " + sOutPutMessage + "\r\n");

                // Unlike the output print, this always writes to the file straight away.
                string logFilePath = System.Configuration.ConfigurationManager.AppSettings["LogFile"].ToString() + DateTime.Now.Year + @"\" + DateTime.Now.ToString("MM") + @"\" + DateTime.Now.ToString("dd");
                if (!Directory.Exists(logFilePath))
                {
                    Directory.CreateDirectory(logFilePath);
                }

                logFilePath = logFilePath + "\\TerminalEngine.txt";
                SW = File.AppendText(logFilePath);
                SW.WriteLine("\r\n" + DateTime.Now.ToString() + " : " + sOutPutMessage + "\r\n");
                SW.Close();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Connecting to the site using the TCPIP
        /// </summary>
        /// <param name="drProperty">
        /// Property Data Row
        /// </param>
        /// <param name="sSiteId">
        /// Site ID 
        /// </param>
        /// <param name="action">
        /// Action
        /// </param>
        /// <param name="sUserName">
        /// User Name
        /// </param>
        /// <returns>
        /// Result
        /// </returns>
        public string ConnectToFSCTCPForTerminalEngine(DataRow drProperty, string sSiteId, string action, string sUserName)
        {
            try
            {
                // The TCP receive methods append to Response, so it must start empty for the
                // prompt checks to see only this logon.
                Response = string.Empty;
                this.PrintConnectionInfoForTerminalEngine("Connecting to the Site " + sSiteId);
                this.Connect(drProperty, sSiteId, "Terminal Engine", sUserName);
                this.PrintConnectionInfoForTerminalEngine("Connected ....\r\n");

                // The site is recorded as connected only after the full logon in Connect succeeds.
                this.Update(sSiteId, "Connected", "True");
                return "Connected";
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Connecting to the site
        /// </summary>
        /// <param name="drProperty">
        /// Property Data Row
        /// </param>
        /// <param name="sSiteId">
        /// Site ID 
        /// </param>
        /// <param name="action">
        /// Action
        /// </param>
        /// <param name="sUserName">
        /// User Name
        /// </param>
        private void Connect(DataRow drProperty, string sSiteId, string action, string sUserName)
        {
            try
            {
                bool getSerailNo = false;
                bool passWord = false;
                bool retSiteId = false;
                bool byPassFlag = false;

                // Create a new socket for sending and receiving the data
                m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // Getting the IP Address
                string ipAddress = drProperty["ipaddress"].ToString();
                string[] arAddress = ipAddress.Split(new Char[] { '/' });

                // Checking IP Address is valid or not
                IPAddress ipAdd;
                if (!IPAddress.TryParse(arAddress[0], out ipAdd))
                {
                    // A name that is not an IP literal is resolved by DNS, and the first address
                    // returned is used.
                    ipAdd = System.Net.Dns.GetHostEntry(arAddress[0]).AddressList[0];
                }
                else
                {
                    ipAdd = IPAddress.Parse(arAddress[0]);
                }

                // Set the receive and send timeout values
                m_clientSocket.SendTimeout = CommonClass.iWriteTimeout;
                m_clientSocket.ReceiveTimeout = CommonClass.iReadTimeout;

                // Creating End Points
                int iPortNo = System.Convert.ToInt32(arAddress[1]);
                IPEndPoint ipEnd = new IPEndPoint(ipAdd, iPortNo);
                // A fresh socket is created above, so it is unbound and the connect always runs.
                if (!m_clientSocket.IsBound)
                {
                    try
                    {
                        m_clientSocket.Connect(ipEnd);
                    }
                    // When m_clientSocket tries to connect to an IP address whose machine is refusing
                    // a socket connections then we get SocketException. Exception is
                    // not handled. In such case an IP address is an incorrect IP address,
                    // so there is no use in trying to connect to the incorrect IP address so
                    // let this exception thrown and come to the thread and close out the thread.
                    // An exception message box "No connection could be made because the target 
                    // machine actively refused it" is displayed.
                    catch (SocketException)
                    {
                        throw new Exception("No connection could be made because the target machine actively refused it or IP or port number is incorrect");
                    }
                }

                // A bare CR/LF makes the site send its prompt before any logon data is sent.
                this.Send("\r\n");

                do
                {
                    // Receving the data
                    this.Receive(sUserName, sSiteId, action);
                    // Each received chunk is checked for site error text, so a refusal stops the
                    // logon at whatever step it happens.
                    objClsCommon.ThrowException(Response);
                }
                while (!(Response.ToUpper().Contains("L>")) && (!Response.ToUpper().Contains("R>")) && !Response.Contains("\r\n>"));

                this.PrintConnectionInfoForTerminalEngine(Response);
                Response = string.Empty;
                // Columns 6, 7 and 8 of the row are used by position as the first reply, the show
                // password and the main password. Changing the column order breaks the logon.
                this.PrintConnectionInfoForTerminalEngine(drProperty[6].ToString().Trim());
                this.Send(drProperty[6].ToString().Trim());
                getSerailNo = true;
                // The short pause gives the site time to answer before the next read.
                System.Threading.Thread.Sleep(200);
                do
                {
                    this.Receive(sUserName, sSiteId, action);
                    objClsCommon.ThrowException(Response);
                    // A "$" right after "HELLO!" means the site is asking for the show password.
                    // It is sent, and the later step then expects a second "HELLO!".
                    if (Response.ToUpper().Contains("HELLO!\r\n$"))
                    {
                        this.PrintConnectionInfoForTerminalEngine(Response);
                        Response = string.Empty;
                        this.PrintConnectionInfoForTerminalEngine("********");
                        this.Send(drProperty[7].ToString().Trim());
                        retSiteId = true;
                        byPassFlag = true;
                        break;
                    }
                }
                while (!Response.ToUpper().Contains("HELLO!") || !Response.EndsWith(">"));

                // Without the show-password prompt, "Hello" is sent at once to reach the main
                // password.
                if (!byPassFlag)
                {
                    this.PrintConnectionInfoForTerminalEngine(Response);
                    Response = string.Empty;
                    this.PrintConnectionInfoForTerminalEngine("Hello");
                    this.Send("Hello");
                    retSiteId = true;
                }

                System.Threading.Thread.Sleep(200);

                // Where memory keyboard % is asked.
                if (byPassFlag)
                {
                    do
                    {
                        this.Receive(sUserName, sSiteId, action);
                        // A second "$" means the show password was rejected and the site asked
                        // again.
                        if (Response.Contains("$"))
                        {
                            throw new Exception("Log on failed on show password");
                        }

                        objClsCommon.ThrowException(Response);
                    }
                    while (!Response.ToUpper().Contains("HELLO!"));

                    this.PrintConnectionInfoForTerminalEngine(Response);
                    Response = string.Empty;
                    this.PrintConnectionInfoForTerminalEngine("Hello");
                    this.Send("Hello");
                    retSiteId = true;
                    System.Threading.Thread.Sleep(200);
                }

                do
                {
                    this.Receive(sUserName, sSiteId, action);
                    objClsCommon.ThrowException(Response);

                    // When m_clientSocket tries to get connected to an IP address whose machine is refusing
                    // a socket connection and when an IP address's port number is same port number of
                    // another FSC Controllers, message is returned as "ENTER MAIN PASSWORD:", in such case
                    // we should thrown an exception rather than continuing the steps in function.
                    if (Response.ToUpper().Contains("ENTER MAIN PASSWORD:"))
                    {
                        this.PrintConnectionInfoForTerminalEngine(Response);
                        Response = string.Empty;
                        this.PrintConnectionInfoForTerminalEngine("********");
                        this.Send(drProperty[8].ToString().Trim());
                        System.Threading.Thread.Sleep(200);
                    }

                    // Lowercase "r>" or "l>" at this step means the password was not accepted.
                    // Only uppercase prompts count as success.
                    if (Response.Contains("r>") || Response.Contains("l>"))
                    {
                        throw new Exception("Log on failed on main password");
                    }
                }
                while (!Response.Contains("R>") && !Response.Contains("L>"));

                passWord = true;
                // All three flags are true by this point, so the else branch is reached only if
                // this flag logic changes.
                if ((getSerailNo == true) && (retSiteId != false) && (passWord != false))
                {
                    status = true;
                    this.PrintConnectionInfoForTerminalEngine("Connected " + sSiteId);
                    return;
                }
                else
                {
                    throw new Exception("Unable to connect");
                }
            }
            catch
            {
                // Maintaining the print
                status = true;
                this.PrintConnectionInfoForTerminalEngine(string.Empty);
                throw;
            }
        }

        /// <summary>
        /// Receiving the data
        /// </summary>
        /// <param name="sUserName">
        /// User Name
        /// </param>
        /// <param name="sSiteId">
        /// Site ID
        /// </param>
        /// <param name="action">
        /// Action
        /// </param>
        private void Receive(string sUserName, string sSiteId, string action)
        {
            try
            {
                // To store the data being transfered
                TerminalEngine.SocketPacket theSocPkt = new TerminalEngine.SocketPacket();
                theSocPkt.thisSocket = m_clientSocket;

                int iRx = 0;
                do
                {
                    // The first Receive blocks until data arrives or ReceiveTimeout passes. Later
                    // passes read only while bytes are already waiting, so a reply split by a
                    // delay arrives over several calls.
                    iRx = m_clientSocket.Receive(theSocPkt.dataBuffer, theSocPkt.dataBuffer.Length, SocketFlags.None);
                    if (iRx == 0)
                    {
                        throw new Exception("Connection lost or timeout expired, So disconnected from site");
                    }

                    // The reply is decoded as ASCII, so bytes above 127 become "?". Text is added
                    // to Response and never replaces it.
                    Response += Encoding.ASCII.GetString(theSocPkt.dataBuffer, 0, iRx);
                }
                while (m_clientSocket.Available > 0);
            }
            // When a socket connected to the site using TCPIP, the connection will break when
            // timeout expired or connection lost since data expected was not received.
            // SocketException will be thrown. Catch the exception and throw exception so
            // that connect thread come to know, connection is lost.
            catch (SocketException)
            {
                throw new Exception("Connection lost or timeout expired, So disconnected from site");
            }
            // If a thread doesn't read the message in the Timeout Period then exception occured and 
            // this should be handled
            catch (TimeoutException)
            {
                throw new TimeoutException("Timeout expired");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Receiving the data
        /// </summary>
        private void Receive()
        {
            try
            {
                // This method never blocks on an empty socket. It waits 1 s and reads only what
                // has already arrived, so it may add nothing.
                System.Threading.Thread.Sleep(1000);

                // To store the data being transfered
                TerminalEngine.SocketPacket theSocPkt = new TerminalEngine.SocketPacket();
                theSocPkt.thisSocket = m_clientSocket;

                int iRx = 0;
                if (m_clientSocket.Available > 0)
                {
                    do
                    {
                        iRx = m_clientSocket.Receive(theSocPkt.dataBuffer, theSocPkt.dataBuffer.Length, SocketFlags.None);
                        Response += Encoding.ASCII.GetString(theSocPkt.dataBuffer, 0, iRx);
                    }
                    while (m_clientSocket.Available > 0);
                }
            }
            // When a socket connected to the site using TCPIP, the connection will break when
            // timeout expired or connection lost since data expected was not received.
            // SocketException will be thrown. Catch the exception and throw exception so
            // that connect thread come to know, connection is lost.
            catch (SocketException)
            {
                throw new Exception("Connection lost or timeout expired, So disconnected from site");
            }

            // If a thread doesn't read the message in the Timeout Period then exception occured and
            // this should be handled
            catch (TimeoutException)
            {
                throw new TimeoutException("Timeout expired");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// to send command
        /// </summary>
        /// <param name="cmd">
        /// Command
        /// </param>
        private void Send(string cmd)
        {
            try
            {
                string strCommand = cmd;
                NetworkStream objStream = new NetworkStream(m_clientSocket);
                StreamWriter sw = new StreamWriter(objStream);
                // WriteLine adds Environment.NewLine (CR/LF), which ends the command line for the
                // site.
                sw.WriteLine(strCommand);
                sw.Flush();
            }
            catch
            {
                throw;
            }
        }
    }
}
