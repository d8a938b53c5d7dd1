/*
 * Opens, drives and closes a session with a site's ATG over one of four channels picked by a
 * numeric connect method: a direct serial port, a dial-up modem on a serial port, a TCP socket, or
 * a pass-through port reached by first logging in to an FSC unit. Serial traffic is handed to a
 * shared CommonClass instance, which receives the SerialPort and does the sending, waiting and
 * logging. TCP traffic goes through this class's own SendCommand, WaitFor and ReceiveExisting over
 * m_clientSocket. The ConnectionType string and pass-through flag set while connecting are what
 * Disconnect later reads to choose its close sequence, so a connect call must come first. Most
 * methods log failures through ExceptionLogging and rethrow, some replacing the exception with one
 * carrying a plainer message.
 */
namespace ServiceEngine
{
    #region NameSpaces
    using System;
    using System.Configuration;
    using System.Net;
    using System.Net.Sockets;
    using System.IO;
    using System.IO.Ports;
    using System.Data;
    using System.Threading;
    using System.Text;
    using System.Data.SqlClient;
    using DataBaseLayer;
    #endregion

    /// <summary>
    /// One instance keeps one SerialPort object and one current client socket. Each TCP connect
    /// replaces m_clientSocket, while the serial paths reuse objSerialPort and refuse to open it
    /// again while it is already open.
    /// </summary>
    public class ATGConnection
    {
        #region Declarations

        /// <summary>
        /// Configured by the DataRow COM and modem paths and passed to Connections in ConnectFSC's
        /// serial cases; it is also assigned to objClsCommon.CommPort so CommonClass's send and
        /// wait calls use this same port object.
        /// </summary>
        protected SerialPort objSerialPort = new SerialPort();

        /// <summary>
        /// Created anew by every TCP connect method and read by SendCommand, ReceiveExisting, both
        /// Receive overloads and CloseSocket, so those calls need a TCP connect to have run first
        /// or the socket is still null.
        /// </summary>
        protected Socket m_clientSocket;
        protected IAsyncResult m_result;
        protected AsyncCallback m_pfnCallBack;
        protected StreamWriter sw;

        protected string sData = string.Empty;
        /// <summary>
        /// Starts as a fresh instance but can be replaced through CLSCommon; the parameterless
        /// connect methods read their port, modem and network settings from whatever instance is
        /// here.
        /// </summary>
        protected CommonClass objClsCommon = new CommonClass();

        /// <summary>
        /// Holds the most recent reply read by the modem, login, menu and bye steps; each of those
        /// overwrites it, and ConnectPTPTCP decides success by the suffix of whatever it holds
        /// last.
        /// </summary>
        StringBuilder objResultData = new StringBuilder();
        DatabaseMessage objDatabaseMessage = new DatabaseMessage();
        private Connections objConn;
        /// <summary>
        /// Backing value for ConnectionType: "SERIAL" or "ETHERNET" once a connect path has set it,
        /// empty until then.
        /// </summary>
        private String sConnection = String.Empty;
        /// <summary>
        /// Text gathered by both Receive overloads and OnDataReceived is appended here across
        /// calls; only Disconnect clears it.
        /// </summary>
        protected string Response = String.Empty;
        /// <summary>
        /// True while a pass-through session is open; Disconnect reads it to decide whether the
        /// Ctrl-Z and BYE close sequence is needed and sets it back to false after that sequence
        /// finishes.
        /// </summary>
        private bool isConnectionViaPTP;
        /// <summary>
        /// Set by FSCMenuHandling when the FSC shows its menu, and checked at the end of
        /// ConnectPTPTCP to decide whether the menu must be switched off.
        /// </summary>
        private bool bMenuEnabled;
        #endregion

        #region Properties
        /// <summary>
        /// Disconnect compares this value with "SERIAL" and "ETHERNET" exactly, so any other value,
        /// including the initial empty string, matches neither close branch.
        /// </summary>
        public string ConnectionType
        {
            get
            {
                return sConnection;
            }

            set
            {
                sConnection = value;
            }
        }

        /// <summary>
        /// Protected so subclasses can see whether the open session went through the pass-through
        /// port.
        /// </summary>
        protected bool ConnectionMadeThroughPTP
        {
            get
            {
                return isConnectionViaPTP;
            }

            set
            {
                isConnectionViaPTP = value;
            }
        }

        /// <summary>
        /// Write-only; replaces the shared CommonClass instance, so it has to be set before the
        /// parameterless connect methods that read their settings from it.
        /// </summary>
        public CommonClass CLSCommon
        {
            set
            {
                objClsCommon = value;
            }
        }

        /// <summary>
        /// Public so callers can read or force the FSC menu state that FSCMenuHandling records.
        /// </summary>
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
        #endregion
        #region Methods

        /// <summary>
        /// Chooses the connect path from the row's ConnectMethod column: 1 is direct serial, 2 is
        /// modem, 3 is pass-through and 4 is TCP; any other number throws. Methods 1, 2 and 4 set
        /// ConnectionType here, while method 3 leaves it to ConnectFSC, which sets it from the
        /// site's stored default connection.
        /// </summary>
        protected void ConnectToATG(DataRow drProperty, string sSiteId, string sUserName)
        {
            try
            {
                // A DBNull or non-numeric ConnectMethod throws from Convert.ToInt32 before any
                // case is reached, and the catch below logs it and rethrows.
                switch (Convert.ToInt32(drProperty["ConnectMethod"]))
                {
                    case 1:
                        ConnectionType = "SERIAL";
                        ConnectATGWithCOM(drProperty, sSiteId, sUserName);
                        break;
                    case 2:
                        ConnectionType = "SERIAL";
                        ConnectATGWithModem(drProperty, sSiteId, sUserName);
                        break;
                    case 3:
                        // The flag is raised before the pass-through connect runs, and Disconnect
                        // reads it later to choose the pass-through close sequence.
                        ConnectionMadeThroughPTP = true;
                        ConnectATGWithPassThroughPort(sSiteId, sUserName);
                        break;
                    case 4:
                        ConnectionType = "ETHERNET";
                        ConnectATGWithTCP(drProperty, sSiteId, sUserName);
                        break;
                    default:
                        throw new Exception("Site has not been configured. Check connection info");
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectToATG(DataRow drProperty, string sSiteId, string sUserName)", 0);
                throw;
            }
        }

        /// <summary>
        /// Same dispatch as the DataRow overload but driven by objClsCommon.ConnectionType, a
        /// numeric string such as "4" for TCP. This overload does not set the ConnectionType
        /// property in any case, so Disconnect's branch choice depends on a value the caller has
        /// assigned.
        /// </summary>
        protected void ConnectToATG()
        {
            try
            {
                switch (Convert.ToInt32(objClsCommon.ConnectionType))
                {
                    case 1:
                        ConnectATGWithCOM();
                        break;
                    case 2:
                        ConnectATGWithModem();
                        break;
                    case 3:
                        // For method 3 this overload only marks the session as pass-through; no
                        // port or socket is opened here.
                        ConnectionMadeThroughPTP = true;
                        break;
                    case 4:
                        ConnectATGWithTCP();
                        break;
                    default:
                        throw new Exception("Site has not been configured. Check connection info");
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectToATG()", 0);
                throw;
            }
        }

        /// <summary>
        /// Opens a direct serial link from a site row. The port name is "COM" plus the Port column,
        /// so a Port value of 3 gives COM3, and the remaining settings come from the Baud, Parity,
        /// Length and StopBits columns.
        /// </summary>
        private void ConnectATGWithCOM(DataRow drProperty, string sSiteId, string sUserName)
        {
            try
            {
                // Port setting must be 'COM'+'portnumber' or 'Any valid Port Name'
                objSerialPort.PortName = "COM" + drProperty["Port"].ToString();
                objSerialPort.BaudRate = Convert.ToInt32(drProperty["Baud"]);
                objSerialPort.Parity = FindParity(drProperty["Parity"].ToString());
                objSerialPort.DataBits = Convert.ToInt32(drProperty["Length"]);
                objSerialPort.StopBits = GetStopBits(drProperty["StopBits"].ToString());
                // No flow control is used on a direct link, whereas the modem paths use
                // RequestToSend; DTR and RTS are still raised.
                objSerialPort.Handshake = Handshake.None;
                objSerialPort.DtrEnable = true;
                objSerialPort.RtsEnable = true;

                // SerialPort timeouts are in milliseconds, taken from the shared CommonClass
                // values.
                objSerialPort.ReadTimeout = CommonClass.iReadTimeout;
                objSerialPort.WriteTimeout = CommonClass.iWriteTimeout;

                // CommonClass must receive the port and site before it logs, because
                // FormatStatusMessage and its later send and wait calls work on these values.
                objClsCommon.CommPort = objSerialPort;
                objClsCommon.SiteID = sSiteId;
                objClsCommon.FormatStatusMessage("=== START COMMDETAIL LOG ===");
				objClsCommon.FormatStatusMessage("Port settings: " + objSerialPort.PortName + " Settings: " + objSerialPort.BaudRate.ToString() + "," + objSerialPort.Parity.ToString() + "," + objSerialPort.DataBits.ToString() + "," + objSerialPort.StopBits.ToString());

                // A port already open from an earlier session is treated as an error rather than
                // reused.
                if (objSerialPort.IsOpen)
                {
                    throw new Exception("Port has been opened already");
                }
                else
                {
                    try
                    {
                        objSerialPort.Open();
                    }
                    catch (IOException ex)
                    {
                        // An IOException from Open is logged and replaced by a plain "Port does
                        // not exist" exception; the outer catch then logs that replacement as
                        // well. Other failures from Open, such as access being denied, reach the
                        // outer catch unchanged.
                        ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectATGWithCOM(DataRow drProperty, string sSiteId, string sUserName)()", 0);
                        throw new Exception("Port does not exist");
                    }//catch()
                }//else()
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectATGWithCOM(DataRow drProperty, string sSiteId, string sUserName)()", 0);
                throw;
            }
        }

        /// <summary>
        /// Configures and opens objClsCommon.CommPort from the settings held in objClsCommon.
        /// Unlike the DataRow overload, the port name is used as given with no "COM" prefix added,
        /// and no read or write timeouts are set, so the port keeps whatever timeouts it already
        /// had.
        /// </summary>
        public void ConnectATGWithCOM()
        {
            try
            {
                // BaudRate and DataBits are held as text, so non-numeric values throw here before
                // the port is touched; a null CommPort throws as soon as it is dereferenced.
                objClsCommon.CommPort.BaudRate = Convert.ToInt32(objClsCommon.BaudRate);
                objClsCommon.CommPort.Parity = FindParity(objClsCommon.Parity.ToUpper());
                objClsCommon.CommPort.DataBits = Convert.ToInt32(objClsCommon.DataBits);
                objClsCommon.CommPort.StopBits = GetStopBits(objClsCommon.StopBits);
                // Port setting must be 'COM'+'portnumber' or 'Any valid Port Name'
                objClsCommon.CommPort.PortName = objClsCommon.PortName;
                objClsCommon.CommPort.Handshake = Handshake.None;
                objClsCommon.CommPort.DtrEnable = true;
                objClsCommon.CommPort.RtsEnable = true;
                objClsCommon.FormatStatusMessage("=== START COMMDETAIL LOG ===");
                objClsCommon.FormatStatusMessage("Port settings: " + objClsCommon.CommPort.PortName + " Settings: " + objClsCommon.CommPort.BaudRate.ToString() + "," + objClsCommon.CommPort.Parity.ToString() + "," + objClsCommon.CommPort.DataBits.ToString() + "," + objClsCommon.CommPort.StopBits.ToString());

                // The same already-open check and IOException wrapping as the DataRow overload.
                if (objClsCommon.CommPort.IsOpen)
                {
                    throw new Exception("Port has been opened already");
                }
                else
                {
                    try
                    {
                        objClsCommon.CommPort.Open();
                    }
                    catch (IOException ex)
                    {
                        ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectATGWithCOM()", 0);
                        throw new Exception("Port does not exist");
                    }//catch()
                }//else
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectATGWithCOM()", 0);
                throw;
            }
        }

        /// <summary>
        /// Maps a one-letter parity code to the Parity enum, ignoring case, so "e" and "E" both
        /// give Even. Any unrecognised text, including an empty string from a DBNull column, falls
        /// through to Parity.None; a null argument throws at ToUpper and is logged and rethrown.
        /// </summary>
        private Parity FindParity(string sParity)
        {
            try
            {
                Parity enumParity = Parity.None;
                switch (sParity.ToUpper())
                {
                    case "E":
                        enumParity = Parity.Even;
                        break;
                    case "O":
                        enumParity = Parity.Odd;
                        break;
                    case "N":
                        enumParity = Parity.None;
                        break;
                    case "M":
                        enumParity = Parity.Mark;
                        break;
                    case "S":
                        enumParity = Parity.Space;
                        break;
                }//switch()
                return enumParity;
            }//try
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "FindParity(string sParity)", 0);
                throw;
            }//catch()
        }

        /// <summary>
        /// Maps stop-bit text to the StopBits enum by exact match, so "1", "1.5" and "2" are the
        /// only accepted forms; " 1" or "1.0" fall to the default.
        /// </summary>
        private StopBits GetStopBits(string sStopBits)
        {
            try
            {
                switch (sStopBits)
                {
                    case "1":
                        return StopBits.One;

                    case "1.5":
                        return StopBits.OnePointFive;

                    case "2":
                        return StopBits.Two;

                    default:
                        // StopBits.None is returned for anything else, and a SerialPort rejects
                        // None with an ArgumentOutOfRangeException when it is assigned, so a bad
                        // StopBits value fails in the caller. A null argument also ends here,
                        // because a switch on a null string takes the default branch.
                        return StopBits.None;
                }//switch()
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "etStopBits(string sStopBits)", 0);
                throw;
            }
        }

        /// <summary>
        /// Opens the serial port and then drives a Hayes-style modem through a fixed order: a bare
        /// line ending, an AT check, the optional pre-dial string, the init string from the
        /// ATGModemInit column, a tone dial to the number in column index 8, a wait for carrier,
        /// then the optional post-dial string. Each step waits for the modem's reply or a
        /// configured delay before the next, since sending early would interleave commands with
        /// result codes.
        /// </summary>
        private void ConnectATGWithModem(DataRow drProperty, string sSiteId, string sUserName)
        {
            try
            {
                // Port setting must be 'COM'+'portnumber' or 'Any valid Port Name'
                objSerialPort.PortName = "COM" + drProperty["Port"].ToString();
                objSerialPort.BaudRate = Convert.ToInt32(drProperty["Baud"]);
                objSerialPort.Parity = FindParity(drProperty["Parity"].ToString());
                objSerialPort.DataBits = Convert.ToInt32(drProperty["Length"]);
                objSerialPort.StopBits = GetStopBits(drProperty["StopBits"].ToString());
                // RTS/CTS flow control is turned on for the modem link, unlike the direct COM
                // link.
                objSerialPort.Handshake = Handshake.RequestToSend;
                objSerialPort.DtrEnable = true;
                objSerialPort.RtsEnable = true;

                objSerialPort.ReadTimeout = CommonClass.iReadTimeout;
                objSerialPort.WriteTimeout = CommonClass.iWriteTimeout;

                objClsCommon.CommPort = objSerialPort;
                objClsCommon.SiteID = sSiteId;
                objClsCommon.FormatStatusMessage("=== START COMMDETAIL LOG ===");
				objClsCommon.FormatStatusMessage("Port settings: " + objSerialPort.PortName + " Settings: " + objSerialPort.BaudRate.ToString() + "," + objSerialPort.Parity.ToString() + "," + objSerialPort.DataBits.ToString() + "," + objSerialPort.StopBits.ToString());

                if (objSerialPort.IsOpen)
                {
                    throw new Exception("Port has been opened already");
                }
                else
                {
                    try
                    {
                        objSerialPort.Open();
                    }//try()
                    catch (IOException ex)
                    {
                        ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectATGWithModem(DataRow drProperty, string sSiteId, string sUserName)", 0);
                        throw new Exception("Port does not exist");
                    }//catch()
                }//else()
                //Connection Test

                objClsCommon.FormatStatusMessage("=== START COMMDETAIL LOG ===");
                // The start-of-log header and port settings are written a second time here, after
                // the port is open.
                objClsCommon.FormatStatusMessage("Port settings: " + objSerialPort.PortName + " Settings: " + objSerialPort.BaudRate.ToString() + "," + objSerialPort.Parity.ToString() + "," + objSerialPort.DataBits.ToString() + "," + objSerialPort.StopBits.ToString());

                // The bare line ending and the pause that follows give the modem time to settle
                // before the AT status check.
                objClsCommon.SendCommand("\r\n");
                // Each delay is a millisecond count read from an appSettings key such as T500; a
                // missing key makes AppSettings return null and the ToString call throws.
                Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T500"].ToString()));

                //Check modem status
                objClsCommon.SendCommand("AT\r\n");
                // Reads until the modem's reply ends in a line ending, which must happen before
                // the pre-dial and init strings are sent.
                objClsCommon.WaitFor("\r\n");

                //Initialize Modem
                PreDialString(drProperty["PreDialString"].ToString());
                //now the real ModemInitString is loaded at this point		
                objClsCommon.SendCommand(drProperty["ATGModemInit"].ToString().Trim() + "\r\n");
                //is it necessary to wait for 1s
                Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T1000"].ToString()));
                // Called after the one-second pause and before the wait for the init result code,
                // keeping the same order the pre-dial step uses.
                objClsCommon.CheckDataAvailable();
                //if result code enabled. Receive ModemInit Result Code
                objResultData = objClsCommon.WaitFor("\r\n");

                //Dial
                objClsCommon.SendCommand("ATDT" + drProperty[8].ToString().Trim() + "\r\n");

                //wait for connection
                objClsCommon.WaitForCarrierDetect();

                //Take Ownership of the port
                PostDialString(drProperty["PostDialString"].ToString(), drProperty["PreDialString"].ToString());
                //a delay for port send/receive the data	
                Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T200"].ToString()));
                // After the post-dial pause, any bytes still waiting on the port are read off so
                // they are not mistaken for the ATG's first reply.
                if (objSerialPort.BytesToRead > 0)
                    objClsCommon.ReadExisting();
            }//try
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectATGWithModem(DataRow drProperty, string sSiteId, string sUserName)", 0);
                throw;
            }//catch
        }//void ConnectATGWithModem()

        /// <summary>
        /// The same modem sequence as the DataRow overload, but with settings, phone number and
        /// dial strings read from objClsCommon and the port used is objClsCommon.CommPort. The
        /// status check here sends "AT" followed by a carriage return only, whereas the DataRow
        /// overload sends carriage return and line feed.
        /// </summary>
        public void ConnectATGWithModem()
        {
            try
            {
                objClsCommon.CommPort.BaudRate = Convert.ToInt32(objClsCommon.BaudRate);
                objClsCommon.CommPort.Parity = FindParity(objClsCommon.Parity.ToUpper());
                objClsCommon.CommPort.DataBits = Convert.ToInt32(objClsCommon.DataBits);
                objClsCommon.CommPort.StopBits = GetStopBits(objClsCommon.StopBits);
                // Port setting must be 'COM'+'portnumber' or 'Any valid Port Name'
                objClsCommon.CommPort.PortName = objClsCommon.PortName;
                objClsCommon.CommPort.Handshake = Handshake.RequestToSend;
                objClsCommon.CommPort.DtrEnable = true;
                objClsCommon.CommPort.RtsEnable = true;

                // This overload sets the read and write timeouts explicitly, which the
                // parameterless COM overload does not.
                objClsCommon.CommPort.ReadTimeout = CommonClass.iReadTimeout;
                objClsCommon.CommPort.WriteTimeout = CommonClass.iWriteTimeout;

                objClsCommon.FormatStatusMessage("=== START COMMDETAIL LOG ===");
                objClsCommon.FormatStatusMessage("Port settings: " + objClsCommon.CommPort.PortName + " Settings: " + objClsCommon.CommPort.BaudRate.ToString() + "," + objClsCommon.CommPort.Parity.ToString() + "," + objClsCommon.CommPort.DataBits.ToString() + "," + objClsCommon.CommPort.StopBits.ToString());

                if (objClsCommon.CommPort.IsOpen)
                {
                    throw new Exception("Port has been opened already");
                }
                else
                {
                    try
                    {
                        objClsCommon.CommPort.Open();
                    }//try()
                    catch (IOException ex)
                    {
                        ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectATGWithModem()", 0);
                        throw new Exception("Port does not exist");
                    }//catch()
                }//else()
                //Connection Test
                objClsCommon.SendCommand("\r\n");
                Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T500"].ToString()));
                //Check modem status
                objClsCommon.SendCommand("AT\r");
                objClsCommon.WaitFor("\r\n");
                //Initialize Modem
                PreDialString(objClsCommon.PreDialString);
                //now the real ModemInitString is loaded at this point		
                objClsCommon.SendCommand(objClsCommon.ModemInitString + "\r\n");
                //is it necessary to wait for 1s
                Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T1000"].ToString()));
                objClsCommon.CheckDataAvailable();
                //if result code enabled. Receive ModemInit Result Code
                objResultData = objClsCommon.WaitFor("\r\n");

                //Dial
                objClsCommon.SendCommand("ATDT" + objClsCommon.PhoneNumber.Trim() + "\r\n");
                //wait for connection
                objClsCommon.WaitForCarrierDetect();
                //Take Ownership of the port
                PostDialString(objClsCommon.PostDialString, objClsCommon.PreDialString);
                //a delay for port send/receive the data	
                Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T200"].ToString()));
                // Drains leftover bytes from the port after the post-dial pause, as in the DataRow
                // overload.
                if (objClsCommon.CommPort.BytesToRead > 0)
                    objClsCommon.ReadExisting();

            }//try
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectATGWithModem()", 0);
                throw;
            }//catch
        }//end -void ConnectATGWithModem()

        /// <summary>
        /// Sends a pre-dial command only when one is configured; a null or empty string skips the
        /// step, including its delay and reply wait. The string is first run through ParseStr, and
        /// the parsed text is used only when it is non-empty, otherwise the raw configured text is
        /// sent.
        /// </summary>
        private void PreDialString(string sPreDialString)
        {
            try
            {
                if (!String.IsNullOrEmpty(sPreDialString))
                {
                    //need to parse PreDialString to see if any formal code needed for this modem
                    String sPreDialStrParsed = objClsCommon.ParseStr(sPreDialString);

                    //if it is default version, it has not been overwritten
                    if (!String.IsNullOrEmpty(sPreDialStrParsed))
                    {
                        sPreDialString = sPreDialStrParsed;
                    }
                    //now the real PreDialString is loaded at this point		
                    objClsCommon.SendCommand(sPreDialString + "\r\n");
                    //is it necessary to wait for 1s
                    Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T1000"].ToString()));

                    // Called after the one-second pause and before waiting for the pre-dial result
                    // code, matching the order the init step uses.
                    objClsCommon.CheckDataAvailable();
                    //if result code enabled. Receive PreDialString Result Code
                    objResultData = objClsCommon.WaitFor("\r\n");
                }//if()
            }//try
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "PreDialString(string sPreDialString)", 0);
                throw;
            }//catch()
        }

        /// <summary>
        /// Sends a post-dial command only when both the post-dial and pre-dial strings are
        /// non-empty, so a post-dial string alone is never sent. Unlike the pre-dial step, an empty
        /// ParseStr result sends nothing rather than falling back to the raw text.
        /// </summary>
        private void PostDialString(string sPostDialString, string sPreDialString)
        {
            try
            {
                if (!String.IsNullOrEmpty(sPostDialString) && !String.IsNullOrEmpty(sPreDialString))
                {
                    //need to parse PostDialString to see if any formal code needed for this modem
                    sPostDialString = objClsCommon.ParseStr(sPostDialString);

                    //if it is default version, it has not been overwritten - It is not a mandatory message now
                    if (!String.IsNullOrEmpty(sPostDialString))
                    {
                        //now the real PostDialString is loaded at this point		
                        objClsCommon.SendCommand(sPostDialString + "\r\n");
                        // No reply is read for the post-dial command; only the T100 delay
                        // separates it from the caller's next step.
                        Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T100"].ToString()));
                    }//if()						
                }//if()	
            }//try
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "PostDialString(string sPostDialString, string sPreDialString)", 0);
                throw;
            }//catch()
        }

        /// <summary>
        /// Reaches the ATG through the FSC: ConnectFSC logs in and sets ConnectionType, then the
        /// PASS command is sent over whichever link it opened and the code waits for a line ending
        /// before reporting the pass-through port open.
        /// </summary>
        private void ConnectATGWithPassThroughPort(string sSiteId, string sUserName)
        {
            try
            {
                ConnectFSC(sSiteId, sUserName);

                // ConnectionType is read here only after ConnectFSC has set it from the site's
                // stored default connection.
                if (ConnectionType.Equals("SERIAL"))
                {
                    // On the serial path CommonClass is given the port and site again before it
                    // sends, because it does the serial writing and waiting.
                    objClsCommon.CommPort = objSerialPort;
                    objClsCommon.SiteID = sSiteId;

                    objClsCommon.SendCommand("PASS" + "\r\n");
                    objClsCommon.WaitFor("\r\n");
                    objClsCommon.FormatStatusMessage("Passthrough port is now open");
                }//if()
                else
                {
                    // On the TCP path this class's SendCommand writes the text through
                    // StreamWriter.WriteLine, which appends the writer's newline, so no line
                    // ending is added here.
                    SendCommand("PASS");

                    WaitFor("\r\n");
                    objClsCommon.FormatStatusMessage("Passthrough port is now open");
                }//else()
            }//try
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectATGWithPassThroughPort(string sSiteId, string sUserName)", 0);
                throw;
            }//catch()
        }//void ConnectATGWithPassThroughPort(string sSiteId)

        /// <summary>
        /// Writes one command line to the TCP socket after the T100 pause and after logging it with
        /// the site ID. Each call wraps m_clientSocket in a new NetworkStream and StreamWriter; a
        /// local writer is used here rather than the sw field.
        /// </summary>
        protected void SendCommand(string sCommand)
        {
            try
            {
                Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T100"].ToString()));
                objClsCommon.FormatSendMessage(objClsCommon.SiteID, sCommand);

                // NetworkStream needs a connected stream socket, so calling this before a TCP
                // connect throws and the catch logs and rethrows.
                NetworkStream ns = new NetworkStream(m_clientSocket);
                StreamWriter sw = new StreamWriter(ns);
                sw.WriteLine(sCommand);
                sw.Flush();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "SendCommand(string sCommand)", 0);
                throw;
            }
        }

        /// <summary>
        /// Collects socket text with ReceiveExisting until the whole accumulated reply ends with
        /// sResult, passes the text so far to CommonClass.ThrowException after every read, and logs
        /// the full reply once at the end. The StringBuilder returned holds everything read,
        /// including any earlier lines before the delimiter.
        /// </summary>
        protected StringBuilder WaitFor(String sResult)
        {
            StringBuilder sbTempResult = new StringBuilder();
            try
            {
                // Keeps reading until the accumulated text ends with the delimiter; a delimiter in
                // the middle of a reply does not end the loop, and if the site never sends it the
                // loop ends only when a receive times out, the connection closes or ThrowException throws.
                do
                {
                    sbTempResult.Append(ReceiveExisting());
                    objClsCommon.ThrowException(sbTempResult.ToString());
                    //result is delimited by this value 

                } while (sbTempResult.ToString().EndsWith(sResult) == false);
                objClsCommon.FormatRecvMessage(objClsCommon.SiteID, sbTempResult.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "WaitFor(string sResult)", 0);
                throw;
            }
            return sbTempResult;
        }

        /// <summary>
        /// Same loop as the one-delimiter WaitFor, but stops when the accumulated text ends with
        /// either delimiter; callers then use EndsWith on the result to tell which one arrived.
        /// </summary>
        protected StringBuilder WaitFor(String sResult1, string sResult2)
        {
            StringBuilder sbTempResult = new StringBuilder();
            try
            {
                do
                {
                    sbTempResult.Append(ReceiveExisting());
                    objClsCommon.ThrowException(sbTempResult.ToString());
                    //result is delimited by this value 

                } while (sbTempResult.ToString().EndsWith(sResult1) == false && sbTempResult.ToString().EndsWith(sResult2) == false);
                objClsCommon.FormatRecvMessage(objClsCommon.SiteID, sbTempResult.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "WaitFor(string sResult1, string sResult2)", 0);
                throw;
            }
            return sbTempResult;
        }

        /// <summary>
        /// Three-delimiter form used by the FSC login, for example waiting for "&gt;", "$" or
        /// "'RETURN' key"; the loop stops on whichever one the reply ends with first, and the
        /// caller inspects the suffix afterwards.
        /// </summary>
        protected StringBuilder WaitFor(string sResult1, string sResult2, string sResult3)
        {
            StringBuilder sbTempResult = new StringBuilder();
            try
            {
                do
                {
                    sbTempResult.Append(ReceiveExisting());
                    objClsCommon.ThrowException(sbTempResult.ToString());
                    //result is delimited by this value

                } while (sbTempResult.ToString().EndsWith(sResult1) == false && sbTempResult.ToString().EndsWith(sResult2) == false && sbTempResult.ToString().EndsWith(sResult3) == false);
                objClsCommon.FormatRecvMessage(objClsCommon.SiteID, sbTempResult.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "WaitFor(string sResult1, string sResult2, string sResult3)", 0);
                throw;
            }
            return sbTempResult;
        }

        /// <summary>
        /// Returns the text from one blocking read plus any further bytes already buffered on the
        /// socket, decoded as ASCII, so bytes above 127 become '?'. A blocking Receive waits up to
        /// the socket's ReceiveTimeout.
        /// </summary>
        private string ReceiveExisting()
        {
            StringBuilder result = new StringBuilder();
            try
            {
                SocketPacket theSocPkt = new SocketPacket();
                theSocPkt.thisSocket = m_clientSocket;

                int iRx = 0;
                do
                {
                    // Each read fills at most the 1024-byte packet buffer; with 1500 bytes
                    // waiting, the first read takes 1024 and, since Available is then 476, the
                    // loop reads those 476 next.
                    iRx = m_clientSocket.Receive(theSocPkt.dataBuffer,
                                            theSocPkt.dataBuffer.Length,
                                           SocketFlags.None);

                    // A read of zero bytes means the remote side has closed the connection, so it
                    // is turned into an exception instead of returning empty text that would keep
                    // WaitFor looping.
                    if (iRx == 0)
                        throw new Exception("Connection lost or timeout expired, So disconnected from site");

                    result.Append(Encoding.ASCII.GetString(theSocPkt.dataBuffer, 0, iRx));
                }
                while (m_clientSocket.Available > 0);
            }
            catch (SocketException ex)
            {
                // A socket error, which includes a receive timeout on a blocking socket, is logged
                // and replaced by a plain connection-lost exception.
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ReceiveExisting()", 0);
                throw new Exception("Connection lost or timeout expired, So disconnected from site");
            }
            catch (TimeoutException ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ReceiveExisting()", 0);
                throw new TimeoutException("Timeout expired");
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ReceiveExisting()", 0);
                throw;
            }
            return result.ToString();
        }

        /// <summary>
        /// True only when the output contains the pass-through enabled phrase in any letter case
        /// and also ends with an exact carriage return and line feed.
        /// </summary>
        private bool CheckPassEnabled(string sPassOutput)
        {
            try
            {
                if ((sPassOutput.ToUpper().Contains("PASSTHRU TERMINAL MODE ENABLED")) && (sPassOutput.EndsWith("\r\n")))
                    return true;
                return false;
            }
            catch (Exception e)
            {
                ExceptionLogging.SaveExceptionToLogXML(e, "ATGGeneral", "CheckPassEnabled(string sPassOutput)", 0);
                throw;
            }
        }

        /// <summary>
        /// Looks up the site's connection record through the stp_GetSiteConnectInfo stored
        /// procedure and logs in to the FSC over the link named in its DefaultConn column, setting
        /// ConnectionType before connecting. Only the first row of the first result table is used;
        /// an empty result throws when row 0 is read.
        /// </summary>
        private void ConnectFSC(string sSiteId, string sUserName)
        {
            try
            {
                objConn = new Connections();
                DataSet dsRetval = new DataSet();
                SqlParameter[] sqlParams = new SqlParameter[1];
                // The site ID goes in as a VarChar parameter of size 20.
                sqlParams[0] = new SqlParameter("@vSiteId", SqlDbType.VarChar, 20);
                sqlParams[0].Value = sSiteId;

                dsRetval = SqlHelper.ExecuteDataset(Connections._ConnString, "stp_GetSiteConnectInfo", sqlParams);
                // DefaultConn is trimmed and upper-cased, so " tcpip " still selects the TCPIP
                // case; any other value throws the not-configured exception.
                switch (dsRetval.Tables[0].Rows[0]["DefaultConn"].ToString().ToUpper().Trim())
                {
                    case "MODEM":
                        ConnectionType = "SERIAL";
                        // Both serial cases hand the shared objSerialPort and the whole first row
                        // to Connections, so the same port object later used by CommonClass is the
                        // one opened there.
                        objConn.ConnectToSiteFscPhone(objSerialPort, dsRetval.Tables[0].Rows[0], sSiteId, sUserName, "ATGData");
                        break;
                    case "COM":
                        ConnectionType = "SERIAL";
                        objConn.connectToFSCCOM(objSerialPort, dsRetval.Tables[0].Rows[0], sSiteId, sUserName, "ATGData");
                        break;
                    case "TCPIP":
                        ConnectionType = "ETHERNET";
                        ConnectPTPTCP(dsRetval.Tables[0].Rows[0], sSiteId, sUserName);
                        break;
                    default:
                        throw new Exception("Site has not been configured. Check connection info");
                }//switch()
            }//try()
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectFSC(string sSiteId, string sUserName)", 0);
                throw;
            }//catch()
        }

        /// <summary>
        /// Writes the text to the serial port as is, with no added line ending, delay or logging,
        /// unlike SendCommand.
        /// </summary>
        private void SendCommandViaSerialPort(string sCommand)
        {
            try
            {
                objSerialPort.Write(sCommand);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "SendCommandViaSerialPort(string sCommand)", 0);
                throw;
            }
        }

        /// <summary>
        /// Opens a TCP connection to the ATG using the row's IpAddress column, which holds host and
        /// port separated by '/': element 0 is the host and element 1 the port, so port text
        /// "10001" gives 10001. A value without '/' throws when element 1 is read.
        /// </summary>
        private void ConnectATGWithTCP(DataRow drProperty, string sSiteId, string sUserName)
        {
            try
            {
                m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                string sDataFile = drProperty["IpAddress"].ToString();
                string[] sDataArray = sDataFile.Split(new char[] { '/' });

                // Socket timeouts are set before connecting so that later blocking sends and
                // receives give up after the configured milliseconds.
                m_clientSocket.SendTimeout = CommonClass.iWriteTimeout;
                m_clientSocket.ReceiveTimeout = CommonClass.iReadTimeout;

                IPAddress ip;
                // A literal IP address is used directly; anything else is resolved through DNS and
                // the first address returned is taken.
                if (!IPAddress.TryParse(sDataArray[0], out ip))
                    ip = Dns.GetHostEntry(sDataArray[0]).AddressList[0];
                else
                    ip = IPAddress.Parse(sDataArray[0]);
                objClsCommon.SiteID = sSiteId;
                // Convert.ToInt32 here and in the other TCP paths throws for a
                // non-numeric port.
                IPEndPoint remote_ep = new IPEndPoint(ip, Convert.ToInt32(sDataArray[1]));
                objClsCommon.FormatStatusMessage("=== START COMMDETAIL LOG ===");
                objClsCommon.FormatStatusMessage("Network settings: " + drProperty["IpAddress"].ToString());
                // A newly created socket is not bound, so Connect always runs here; a refused or
                // unreachable endpoint is logged and replaced by a plainer exception.
                if (!m_clientSocket.IsBound)
                {
                    try
                    {
                        m_clientSocket.Connect(remote_ep);
                    }
                    catch (SocketException ex)
                    {
                        ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectATGWithTCP(DataRow drProperty, string sSiteId, string sUserName)", 0);
                        throw new Exception("No connection could be made because the target machine actively refused it or IP or port number is incorrect");
                    }//catch()
                }//if()
            }//try()
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectATGWithTCP(DataRow drProperty, string sSiteId, string sUserName)", 0);
                throw;
            }//catch
        }

        /// <summary>
        /// Same TCP connect as the DataRow overload, but with host and port taken separately from
        /// objClsCommon.IPAddress and objClsCommon.IPPortNumber. SiteID is not set here, so logging
        /// uses whatever site CommonClass already holds.
        /// </summary>
        public void ConnectATGWithTCP()
        {
            try
            {
                m_clientSocket = new Socket(AddressFamily.InterNetwork,
                         SocketType.Stream,
                            ProtocolType.Tcp);

                m_clientSocket.SendTimeout = CommonClass.iWriteTimeout;
                m_clientSocket.ReceiveTimeout = CommonClass.iReadTimeout;
                IPAddress ip;

                // Literal addresses are parsed; host names are resolved through DNS and the first
                // address is used.
                if (!IPAddress.TryParse(objClsCommon.IPAddress, out ip))
                    ip = Dns.GetHostEntry(objClsCommon.IPAddress).AddressList[0];
                else
                    ip = IPAddress.Parse(objClsCommon.IPAddress);

                // For example, a port of "10001" gives 10001; a non-numeric port
                // throws a FormatException.
                int iIPPort = Convert.ToInt32(objClsCommon.IPPortNumber);

                IPEndPoint remote_ep = new IPEndPoint(ip, iIPPort);
                objClsCommon.FormatStatusMessage("=== START COMMDETAIL LOG ===");
                objClsCommon.FormatStatusMessage("Network settings: " + objClsCommon.IPAddress + "/" + objClsCommon.IPPortNumber);

                if (!m_clientSocket.IsBound)
                {
                    try
                    {
                        m_clientSocket.Connect(remote_ep);
                    }
                    catch (SocketException ex)
                    {
                        ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectATGWithTCP()", 0);
                        throw new Exception("No connection could be made because the target machine actively refused it or IP or port number is incorrect");
                    }//catch()
                }//if()
            }//try()
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectATGWithTCP()", 0);
                throw;
            }
        }

        /// <summary>
        /// Connects to the FSC over TCP and runs its login dialog, using row columns 6, 7 and 8 as
        /// the successive replies and handling the optional password prompt and the optional menu
        /// screen. The host and port come from the ipaddress column split on '/', as in the TCP
        /// connect above. Success is decided by how the last prompt ends; any failed step throws
        /// and is logged by the catch.
        /// </summary>
        private void ConnectPTPTCP(DataRow drProperty, string sSiteId, string sUserName)
        {
            // These flags record how far the dialog got; all start false, and an exception skips
            // the final check entirely.
            bool flag = false;
            bool flag1 = false;
            bool loggedInFlag = false;
            bool passwordFlag = false;
            try
            {
                m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                string sDataFile = drProperty["ipaddress"].ToString();
                string[] sDataArray = sDataFile.Split(new char[] { '/' });
                m_clientSocket.SendTimeout = CommonClass.iWriteTimeout;
                m_clientSocket.ReceiveTimeout = CommonClass.iReadTimeout;
                int iIPPort = Convert.ToInt32(sDataArray[1]);

                IPAddress ip;

                if (!IPAddress.TryParse(sDataArray[0], out ip))
                    ip = Dns.GetHostEntry(sDataArray[0]).AddressList[0];
                else
                    ip = IPAddress.Parse(sDataArray[0]);

                objClsCommon.SiteID = sSiteId;
                objClsCommon.FormatStatusMessage("=== START COMMDETAIL LOG ===");

                IPEndPoint remote_ep = new IPEndPoint(ip, iIPPort);

                if (!m_clientSocket.IsBound)
                {
                    try
                    {
                        m_clientSocket.Connect(remote_ep);
                    }//try()
                    catch (SocketException ex)
                    {
                        ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectPTPTCP(DataRow drProperty, string sSiteId, string sUserName)", 0);
                        throw new Exception("No connection could be made because the target machine actively refused it or IP or port number is incorrect");
                    }//catch()
                }//if()
                ///////PTPS UESRNAME and PASSWORD check
                objResultData = WaitFor(">");
                // Column 6 is sent once the first ">" prompt has arrived.
                SendCommand(drProperty[6].ToString().Trim());
                flag = true;

                Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T200"].ToString()));
                // The next reply selects the branch: "$" asks for the column 7 value, "'RETURN'
                // key" means the menu screen is showing, and ">" goes straight on.
                objResultData = WaitFor(">", "$", "'RETURN' key");

                if (objResultData.ToString().EndsWith("$"))
                {
                    SendCommand(drProperty[7].ToString().Trim());
                    flag1 = true;
                    passwordFlag = true;
                }
                else
                {
                    // When the menu screen is showing, FSCMenuHandling steps through it before
                    // "Hello" is sent.
                    if (objResultData.ToString().EndsWith("'RETURN' key"))
                    {
                        FSCMenuHandling();
                    }
                    SendCommand("Hello");
                    flag1 = true;
                }//else()

                Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T200"].ToString()));
                if (passwordFlag)
                {
                    // After the column 7 value, a second "$" means the value was rejected and the
                    // login stops; otherwise the menu is handled if shown and "Hello" is sent.
                    objResultData = WaitFor("$", ">", "'RETURN' key");
                    if (objResultData.ToString().EndsWith("$"))
                    {
                        throw new Exception("Log on failed on show password");
                    }
                    if (objResultData.ToString().EndsWith("'RETURN' key"))
                    {
                        FSCMenuHandling();
                    }
                    SendCommand("Hello");
                    flag1 = true;
                    Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T200"].ToString()));
                }//if()
                // Every branch joins here, waiting for the main password prompt before sending the
                // column 8 value.
                objResultData = WaitFor("ENTER MAIN PASSWORD: ");
                SendCommand(drProperty[8].ToString().Trim());
                Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T200"].ToString()));
                objResultData = WaitFor(">", "'RETURN' key");
                // When the menu is handled here, objResultData afterwards holds FSCMenuHandling's
                // final reply, so the suffix checks below read that reply instead.
                if (objResultData.ToString().EndsWith("'RETURN' key"))
                {
                    FSCMenuHandling();
                }//if()
                // The checks are case-sensitive: a reply ending in lower-case "r>" or "l>" means
                // the main password failed, upper-case "R>" or "L>" means logged in, and any other
                // ending leaves loggedInFlag false.
                if (objResultData.ToString().EndsWith("r>") || objResultData.ToString().EndsWith("l>"))
                {
                    throw new Exception("Log on failed on main password");
                }
                else if (objResultData.ToString().EndsWith("R>") || objResultData.ToString().EndsWith("L>"))
                {
                    loggedInFlag = true;
                }
                // By this point flag and flag1 have been set on every path, so this throws only
                // when the last reply ended in neither "R>" nor "L>".
                if (!flag || !flag1 || !loggedInFlag)
                {
                    throw new Exception("Unable to connect");
                }
                // If a menu screen appeared during login, the FSC menu is switched off before the
                // session is used.
                if (MenuEnabled)
                {
                    FSCMenuDisable();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectPTPTCP(DataRow drProperty, string sSiteId, string sUserName)", 0);
                throw;
            }//catch()
        }

        /// <summary>
        /// Moves past the FSC menu screen: a carriage return, a wait for the "CATEGORY: " prompt,
        /// another carriage return and a wait for "&gt;". It records MenuEnabled so ConnectPTPTCP
        /// later switches the menu off, and leaves the last reply in objResultData.
        /// </summary>
        private void FSCMenuHandling()
        {
            try
            {
                SendCommand("\r");
                objResultData = WaitFor("CATEGORY: ");

                SendCommand("\r");

                objResultData = WaitFor(">");
                MenuEnabled = true;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectPTPTCP(DataRow drProperty, string sSiteId, string sUserName)()", 0);
                throw;
            }
        }

        /// <summary>
        /// Sends "SET MENU", answers the "? " question with "N" and waits for the "&gt;" prompt, so
        /// the menu screen no longer appears in later exchanges.
        /// </summary>
        private void FSCMenuDisable()
        {
            try
            {
                SendCommand("SET MENU");
                WaitFor("? ");
                SendCommand("N");
                WaitFor(">");
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ConnectPTPTCP(DataRow drProperty, string sSiteId, string sUserName)()", 0);
                throw;
            }
        }

        /// <summary>
        /// Appends everything currently readable from the socket to Response: one blocking read and
        /// then further reads while Available reports buffered bytes.
        /// </summary>
        protected void Receive(string sUserName, string sSiteId, string action)
        {
            try
            {
                SocketPacket theSocPkt = new SocketPacket();
                theSocPkt.thisSocket = m_clientSocket;

                int iRx = 0;
                do
                {
                    iRx = m_clientSocket.Receive(theSocPkt.dataBuffer,
                                            theSocPkt.dataBuffer.Length,
                                           SocketFlags.None);

                    // Unlike ReceiveExisting, a zero-byte read does not throw here; it appends
                    // nothing and the loop ends because no bytes are available.
                    Response += Encoding.ASCII.GetString(theSocPkt.dataBuffer, 0, iRx);
                }
                while (m_clientSocket.Available > 0 == true);
            }
            catch (SocketException ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "Receive(string sUserName, string sSiteId, string action)", 0);
                throw new Exception("Connection lost or timeout expired, So disconnected from site");
            }//catch
            catch (TimeoutException ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "Receive(string sUserName, string sSiteId, string action)", 0);
                throw new TimeoutException("Timeout expired");
            }//catch
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "Receive(string sUserName, string sSiteId, string action)", 0);
                throw;
            }//catch
        }//void Receive()

        /// <summary>
        /// Same read loop as the three-argument Receive, appending decoded ASCII text to Response;
        /// socket errors are logged and turned into a connection-lost exception.
        /// </summary>
        protected void Receive()
        {
            try
            {
                SocketPacket theSocPkt = new SocketPacket();
                theSocPkt.thisSocket = m_clientSocket;

                int iRx = 0;
                do
                {
                    iRx = m_clientSocket.Receive(theSocPkt.dataBuffer,
                                            theSocPkt.dataBuffer.Length,
                                           SocketFlags.None);

                    Response += Encoding.ASCII.GetString(theSocPkt.dataBuffer, 0, iRx);
                }
                while (m_clientSocket.Available > 0 == true);
            }
            catch (SocketException ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "Receive()", 0);
                throw new Exception("Connection lost or timeout expired, So disconnected from site");
            }//catch
            catch (TimeoutException ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "Receive()", 0);
                throw new TimeoutException("Timeout expired");
            }//catch
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "Receive()", 0);
                throw;
            }//catch
        }//void Receive()

        /// <summary>
        /// Writes one line to the socket through a new NetworkStream and StreamWriter, like
        /// SendCommand but without its T100 delay or send logging.
        /// </summary>
        private void SendCommandViaEthernet(string sCommand)
        {
            try
            {
                NetworkStream ns = new NetworkStream(m_clientSocket);
                StreamWriter sw = new StreamWriter(ns);
                sw.WriteLine(sCommand);
                sw.Flush();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "SendCommandViaEthernet(string sCommand)", 0);
                throw;
            }
        }


        /// <summary>
        /// Completes an asynchronous receive whose state object is a SocketPacket, decodes the
        /// bytes received as UTF-8 rather than the ASCII used elsewhere, and appends the text to
        /// Response.
        /// </summary>
        private void OnDataReceived(IAsyncResult asyn)
        {
            try
            {
                SocketPacket theSockId = (SocketPacket)asyn.AsyncState;
                int iRx = theSockId.thisSocket.EndReceive(asyn);
                char[] chars = new char[iRx];
                // A new Decoder is made for each callback, so no partial-character state carries
                // over from one callback to the next.
                Decoder d = System.Text.Encoding.UTF8.GetDecoder();
                d.GetChars(theSockId.dataBuffer, 0, iRx, chars, 0);
                string szData = new string(chars);
                Response += szData;
            }
            catch (ObjectDisposedException objDisEx)
            {
                // A closed socket raises ObjectDisposedException when the receive ends; it is
                // logged and written to the debugger output instead of rethrown, while any other
                // exception is rethrown.
                ExceptionLogging.SaveExceptionToLogXML(objDisEx, "ATGGeneral", "OnDataReceived(IAsyncResult asyn)", 0);
                System.Diagnostics.Debugger.Log(0, "1",
                              "\nOnDataReceived: Socket has been closed\n");
            }
            catch (Exception AnotherEx)
            {
                ExceptionLogging.SaveExceptionToLogXML(AnotherEx, "ATGGeneral", "OnDataReceived(IAsyncResult asyn)", 0);
                throw;
            }
        }

        /// <summary>
        /// Ends the session according to how it was opened. A pass-through session first sends
        /// Ctrl-Z to leave the pass-through port, waits for the FSC's "&gt;" prompt, sends BYE and
        /// then closes the serial port or the socket; a direct session just closes the port or
        /// socket. Response is cleared first in every case.
        /// </summary>
        protected void Disconnect()
        {
            try
            {
                Response = string.Empty;
                if (ConnectionMadeThroughPTP)
                {
                    if (ConnectionType.Equals("SERIAL"))
                    {
                        // On the serial path CommonClass does the Ctrl-Z, prompt wait, BYE and
                        // close, because it owns the serial traffic.
                        objClsCommon.SendCommand(CommonClass.sCmdCtrlZ);
                        objClsCommon.WaitFor(">");
                        objClsCommon.FormatStatusMessage("Passthrough Port Closed");
                        objClsCommon.SendByeCommand();
                        objClsCommon.ClosePort();
                    }//if

                    else if (ConnectionType.Equals("ETHERNET"))
                    {
                        // On the TCP path a carriage return is added after Ctrl-Z, and WriteLine
                        // adds the writer's newline after that.
                        SendCommand(CommonClass.sCmdCtrlZ + "\r");
                        WaitFor(">");
                        objClsCommon.FormatStatusMessage("Passthrough Port Closed");
                        SendByeCommand();
                        CloseSocket();
                    }//if()

                    // The pass-through flag is cleared only after the close sequence has run
                    // without throwing.
                    ConnectionMadeThroughPTP = false;
                }
                else// Passthrough is not connected. Direct connection has been made
                {
                    if (ConnectionType.Equals("SERIAL"))
                    {
                        objClsCommon.ClosePort();
                    }//if()

                    else if (ConnectionType.Equals("ETHERNET"))
                    {
                        CloseSocket();
                    }//if()
                }//else()

            }
            catch (Exception ex)
            {
                // Any failure while closing is logged and replaced by a single generic exception,
                // so callers see the same message whatever went wrong; the original exception is
                // only in the log.
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "Disconnect()", 0);
                throw new Exception("Could not disconnect properly because socket has been colsed already");
            }
        }

        /// <summary>
        /// Sends BYE over the socket and waits until the reply ends with "BYE!" plus carriage
        /// return and line feed; the reply is stored in objResultData and returned.
        /// </summary>
        private StringBuilder SendByeCommand()
        {
            try
            {
                SendCommand("BYE");
                objResultData = WaitFor("BYE!\r\n");
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "SendByeCommand()", 0);
                throw;
            }
            return objResultData;
        }

        /// <summary>
        /// Shuts down both directions and then closes the socket, but only when it reports being
        /// connected; a socket that is not connected is left as it is. m_clientSocket must already
        /// exist, so this is only meaningful after a TCP connect.
        /// </summary>
        public void CloseSocket()
        {
            try
            {
                if (m_clientSocket.Connected)
                {
                    m_clientSocket.Shutdown(SocketShutdown.Both);
                    m_clientSocket.Close();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "CloseSocket()", 0);
                throw;
            }
        }
        #endregion
        #region SupportingClasses
        /// <summary>
        /// State object pairing a socket with its receive buffer; the synchronous reads use only
        /// the buffer, while OnDataReceived also reads the socket from it.
        /// </summary>
        public class SocketPacket
        {
            public Socket thisSocket;
            /// <summary>
            /// The 1024-byte size caps how much each Receive call can return.
            /// </summary>
            public byte[] dataBuffer = new byte[1024];
        }
        #endregion
    }
}
