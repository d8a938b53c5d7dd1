/*
 * Polls a tank gauge over a serial, modem, socket or pass-through link, sends each command listed
 * in the ATGCommands table, and passes every reply to inventory, delivery or alarm parsers that
 * save the results. GetSiteGaugeInfoToPollGauge loads a site's settings and commands from the
 * database and picks a path; the serial and pass-through paths both end in DoATGPoll, which
 * dispatches on GaugeType to the TLS250, TLS350 or PV routine. PV replies are slash-separated
 * records handled by ParseDataLines as a state machine whose current tank, record kind and
 * delivery phase live in objstCommVar between lines and between calls. Every method logs its
 * exception under "ATGGeneral" and rethrows it.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using System.Configuration;
using System.Threading;
using DataBaseLayer;
namespace ServiceEngine
{
    /// <summary>
    /// Uses objClsCommon, Response, ConnectionType, SendCommand and WaitFor without declaring them,
    /// so they come from ATGConnection; objClsCommon holds the open port and the gauge settings
    /// that every command here depends on.
    /// </summary>
    public class ATGPoll : ATGConnection
    {
        /// <summary>
        /// Values of objstCommVar.iType, set by INV and MSG records, telling ParseDataLines how to
        /// read the M02 and M04 readings that follow.
        /// </summary>
        private const int iNotStored = 0;
        private const int iInventory = 1;
        private const int iDelivery = 2;        
        /// <summary>
        /// Delivery phases in objstCommVar.iDeliveryType: the first M02 after a MSG/DEL record is
        /// the start reading, the next is the end reading.
        /// </summary>
        private const int iStartDeleivery = 1;
        private const int iEndDelivery = 2;
        /// <summary>
        /// Compared with field 5 of an M01 record to choose a manifold reading; also stored as
        /// objstCommVar.iReadingType for it.
        /// </summary>
        private const int iManiFold = 202;
        /// <summary>
        /// Reading type for ordinary tanks; it shares the value 2 with iDelivery and iEndDelivery,
        /// but each is compared against a different field.
        /// </summary>
        private const int iTank = 2;        
        /// <summary>
        /// Added to the manifold number to form the two-digit id written for manifold deliveries,
        /// e.g. manifold 3 gives 50 + 3 = "53".
        /// </summary>
        private const int iManiFold_Base = 50;

        /// <summary>
        /// Counted by WriteDelivery from the SaveDeliveryTrans result, reported by GetDelivery in
        /// the poll summary, then reset to zero in its finally block.
        /// </summary>
        private int iNoofCorrectDel;
        private int iNoofDuplicateDel;
        /// <summary>
        /// Each row needs CmdCode and CmdName columns; every poll routine walks these rows in order
        /// and sends one command per row.
        /// </summary>
        public DataTable ATGCommands
        {
            set { dtATGCommands = value; }
            get { return dtATGCommands; }
        }
        /// <summary>
        /// Connects through a Connections object, switches the site controller to pass-through,
        /// polls, then restores the controller and closes the port. The do/while body runs once
        /// because bValidClient stays false.
        /// </summary>
        public void SerialportConnectionForPassThroughPort()
        {
            // Giving the Connections object this poller's objClsCommon instance lets the
            // connection it opens be reused by the pass-through and poll commands that follow.
            Connections objConnection =new Connections();
            objConnection.CLSCommon = objClsCommon;

            bool bValidClient = false;


            try
            {


                do
                {
                    // ConnectionType is a text value here ("COM" or "MODEM"); any other value
                    // skips connecting and goes straight to enabling pass-through.
                    switch (objClsCommon.ConnectionType)
                    {
                        case "COM":
                            objConnection.connectToFSCCOM();
                            break;
                        case "MODEM":
                            objConnection.ConnectToSiteFscPhone(); 
                            break;
                    }


                    EnablePassThroughPort();
                    DoATGPoll();

                    // Set only when DoATGPoll returns without throwing, since any exception jumps
                    // to the catch block first.
                    objClsCommon.IsProcessSuccessful = true;

                } while (bValidClient);
                // Pass-through must be turned off before the bye command, so the bye reaches the
                // controller rather than the gauge.
                DisablePassThroughPort();
                objClsCommon.SendByeCommand();
                objClsCommon.ClosePort();


            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "SerialportConnectionForPassThroughPort()", 0);
                // Cleanup on failure: pass-through is disabled only when EnablePassThroughPort got
                // as far as setting the flag, and the finally block closes the port even if
                // disabling or the bye command throws; the original exception is then rethrown.
                try
                {
                    if (objClsCommon.IsPassThroughPortEnabled)
                    {
                        DisablePassThroughPort();
                    }
                    objClsCommon.SendByeCommand();
                }
                finally
                {
                    objClsCommon.ClosePort();
                }
                throw;
            }

        }
        /// <summary>
        /// The stored procedure returns the site's connection row in table 0 and its command list
        /// in table 1. DefaultConn "4" starts a socket poll, "1" or "2" a serial or modem poll
        /// here, and any other value only sets bPassThroughPort so the caller can choose the
        /// pass-through path. With no rows in table 0 nothing is polled, the flag stays false and
        /// the dataset is still returned.
        /// </summary>
        public DataSet GetSiteGaugeInfoToPollGauge(out bool bPassThroughPort)
        {
            bPassThroughPort = false;
            try
            {
                SqlParameter vSiteID = new SqlParameter("@vSiteID", objClsCommon.SiteID);
                DataSet dsSitegaugeInfo = SqlHelper.ExecuteDataset(Connections._ConnString, CommandType.StoredProcedure, "stp_GetSiteGaugeInfoToPollGauge", vSiteID);
                if (dsSitegaugeInfo.Tables[0].Rows.Count > 0)
                {
                    if (dsSitegaugeInfo.Tables[0].Rows[0]["DefaultConn"].ToString().Equals("4"))
                    {
                        // The socket path gets a fresh CommonClass and Connections object, so this
                        // poller's objClsCommon and ATGCommands are left untouched.
                        Connections objConnection = new Connections();
                        CommonClass objCommon = new CommonClass();
                        objConnection.ATGCommands = dsSitegaugeInfo.Tables[1];
                        objConnection.CLSCommon = objCommon;
                        objConnection.StartSocketConnectionPollGaugeDoneSiteController(dsSitegaugeInfo.Tables[0].Rows[0]);
                    }
                    else if (dsSitegaugeInfo.Tables[0].Rows[0]["DefaultConn"].ToString().Equals("1") || dsSitegaugeInfo.Tables[0].Rows[0]["DefaultConn"].ToString().Equals("2"))
                    {
                        ATGCommands = dsSitegaugeInfo.Tables[1];
                        if (dsSitegaugeInfo.Tables[0].Rows[0]["DefaultConn"].ToString().Equals("2"))
                        {
                            // For modem sites ("2") waits the ModemConnectionSleepTime app setting
                            // in milliseconds before dialing; the setting must exist and hold an
                            // integer or the call throws.
                            System.Threading.Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["ModemConnectionSleepTime"].ToString()));
                        }
                        StartSerialConnectionPollGaugeDoneSiteController(dsSitegaugeInfo.Tables[0].Rows[0]);
                    }
                    else
                    {
                        bPassThroughPort = true;
                    }
                }
                return dsSitegaugeInfo;
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "GetSiteGaugeInfoToPollGauge(out bool bPassThroughPort)", 0);
                throw;

            }

        }
        /// <summary>
        /// Loads the connection row into objClsCommon, then connects and polls. ConnectionType
        /// "SERIAL" makes GetCommandPromptForPVProtocol talk through objClsCommon instead of the
        /// Ethernet send and wait methods.
        /// </summary>
        private void StartSerialConnectionPollGaugeDoneSiteController(DataRow drRequestParam)
        {
            try
            {
                objClsCommon.InitializeATGConnectionProperty(drRequestParam);
                ConnectionType = "SERIAL";
                // After InitializeATGConnectionProperty, objClsCommon.ConnectionType must be
                // numeric: 1 connects by COM, 2 by modem, other numbers connect nothing, and
                // non-numeric text throws FormatException.
                switch (Convert.ToInt32(objClsCommon.ConnectionType))
                {

                    case 1:
                        ConnectATGWithCOM();
                        break;
                    
                    case 2:
                        ConnectATGWithModem();
                        
                        break;
                }
                DoATGPoll();
                // Set only after the poll finishes without an exception.
                objClsCommon.IsSiteGuageComModem = true;
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "StartSerialConnectionPollGaugeDoneSiteController(DataRow drRequestParam)", 0);
                // The port is closed before the exception is rethrown, so a failed poll leaves no
                // port open here.
                objClsCommon.ClosePort();
                throw;
            }
        }
        /// <summary>
        /// Dispatches on objClsCommon.GaugeType: 1 goes to the TLS250 routine, 2, 3, 4, 7, 8 and 9
        /// to the TLS350 routine, 5 and 6 to the PV routine, and any other type sends nothing. An
        /// empty command table also sends nothing. The loop body runs once because bValidClient
        /// stays false.
        /// </summary>
        public void DoATGPoll()
        {
            try
            {
                bool bValidClient = false;
                do
                {
                    if (ATGCommands.Rows.Count > 0)
                    {
                        switch (objClsCommon.GaugeType)
                        {
                            case 1:
                                GetDataFromTLS250();
                                break;
                            case 2:
                            case 3:
                            case 4:
                            case 7:
                            case 8:
                            case 9:
                                GetDataFromTLS350();
                                break;
                            case 5:
                            case 6:
                                GetDataFromPV();
                                break;
                        }
                              
                    }
                } while (bValidClient);
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "DoATGPoll()", 0);
                throw;
            }


        }
        /// <summary>
        /// Sends PASS with CR LF and waits for the controller's pass-through banner; the flag is
        /// set only after the banner arrives, which is what the cleanup in
        /// SerialportConnectionForPassThroughPort relies on.
        /// </summary>
        public void EnablePassThroughPort()
        {
            try
            {


                objClsCommon.SendCommand("PASS" + "\r\n");
                objClsCommon.WaitForPassThoughPort("PASSTHRU TERMINAL MODE ENABLED ([ctrl][Z] to disable)");
                objClsCommon.IsPassThroughPortEnabled = true;

            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "EnablePassThroughPort()", 0);
                throw;
            }
        }

        /// <summary>
        /// Case-insensitive match on the banner text, but the reply must also end in CR LF to
        /// count; a null reply throws NullReferenceException.
        /// </summary>
        private bool CheckPassEnabled(string sPassOutput)
        {
            try
            {

                if (sPassOutput.ToUpper().Contains("PASSTHRU TERMINAL MODE ENABLED") && sPassOutput.EndsWith("\r\n"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "CheckPassEnabled(string sPassOutput)", 0);
                throw;
            }
        }



        /// <summary>
        /// Sends CommonClass.sCmdCtrlZ followed by a carriage return (char 13) and waits for the
        /// "&gt;" prompt before clearing the flag.
        /// </summary>
        public void DisablePassThroughPort()
        {
            try
            {                                

                objClsCommon.SendCommand(CommonClass.sCmdCtrlZ + Convert.ToChar(13));
                objClsCommon.WaitForPassThoughPort(">");
                objClsCommon.IsPassThroughPortEnabled = false;

            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "DisablePassThroughPort()", 0);
                throw;
            }
        }        
        /// <summary>
        /// sIssuppor starts as "ThirdParty" and turns "Standard" only when the i90200 reply
        /// matches; once "Standard", it stays so for the remaining rows of this call. Rows are sent
        /// when the value is still "ThirdParty" or CheckForLicense is true; otherwise "Invalid
        /// Guauge" is logged for the row.
        /// </summary>
        private void GetDataFromTLS350()
        {
            try
            {
                string response=string.Empty;
                string sIssuppor = string.Empty;
                Log objLog = new Log();
                sIssuppor = "ThirdParty";
                // Gauge types 2 and 3 first receive the EB0N command; its reply is read so the
                // next command starts on a clean stream, but it is not parsed.
                if (objClsCommon.GaugeType == 2 || objClsCommon.GaugeType == 3)
                {
                    objClsCommon.SendCommand(CommonClass.sSTART_STRING + objClsCommon.GaugePassword + "EB0N");
                    response = objClsCommon.WaitFor(CommonClass.sEND_STRING.ToString()).ToString();
                }
                foreach (DataRow row in ATGCommands.Rows)
                {
                    Response = string.Empty;
                    response = string.Empty;
                    bool IsSiGaugeFsc = false;
                    // Runs the site-type query again for every command row.
                    IsSiGaugeFsc = CheckForLicense();
                               

                    if (objClsCommon.GaugeType == 4 || objClsCommon.GaugeType == 5 || objClsCommon.GaugeType == 6 || objClsCommon.GaugeType == 9)
                    {
                        if (IsSiGaugeFsc == false)
                        {
                            objClsCommon.SendCommand(CommonClass.sSTART_STRING + objClsCommon.GaugePassword + "i90200");
                            response = objClsCommon.WaitFor(CommonClass.sEND_STRING.ToString()).ToString();
                            // TrimStart with an empty character array removes leading white space.
                            response = response.TrimStart(new char[0]);

                            // Characters 1 to 7 of the reply are compared; a reply shorter than 8
                            // characters throws ArgumentOutOfRangeException and ends the poll.
                            if (response.Substring(1, 7) == "???FF42")
                            {
                                sIssuppor = "Standard";
                            }

                        }
                    }
                    response = string.Empty;
                    if (sIssuppor== "ThirdParty" || IsSiGaugeFsc)
                    {
                        // Command text is the start string, the gauge password, the row's CmdCode
                        // and a "00" suffix, e.g. CmdCode "I201" becomes start + password +
                        // "I20100".
                        objClsCommon.SendCommand(CommonClass.sSTART_STRING + objClsCommon.GaugePassword + row["CmdCode"].ToString() + "00");
                        // Waits the T20000 app setting in milliseconds between sending and
                        // reading; the setting must exist and hold an integer.
                        System.Threading.Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T20000"].ToString()));
                        response = objClsCommon.WaitFor(CommonClass.sEND_STRING.ToString()).ToString();

                        // CheckData either returns true or throws, so a "???" or unexpected reply
                        // ends the whole loop rather than skipping one row.
                        if (CheckData(ref response, "???"))
                        {
                            // CmdName is matched case-insensitively; rows with other names are
                            // sent but their replies are dropped.
                            switch (row["CmdName"].ToString().ToUpper())
                            {
                                case "INVENTORY":
                                    objATGInventory.ParseInventory(response, objClsCommon.SiteID);
                                    break;
                                case "DELIVERY":
                                    objATGDelivery.ParseDelivery(response, objClsCommon.SiteID);
                                    break;
                                case "ALARMS":
                                    objATGAlarms.ParseCurrentAlarms(response, objClsCommon.SiteID);
                                    break;
                                case "ALARMSHISTORY":
                                    objATGAlarms.ParseTLMAlarmHistory(response, objClsCommon.SiteID);
                                    break;
                                case "RECONCILED":
                                    objATGDelivery.ParseReconcileDelivery(response, objClsCommon.SiteID);
                                    break;
                            }
                        }
                        
                    }
                    else if (sIssuppor == "Standard")
                    {
                        objLog.WriteLog(objClsCommon.SiteID.ToString(), "Invalid Guauge");
                    }
                   
                    Response = string.Empty;
                }

            }
           
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "GetDataFromTLS350()", 0);
                throw;
            }
        }
        /// <summary>
        /// Runs stp_GetSiteType with no parameters. No rows gives true; otherwise true only when
        /// the first column of the first row equals the fixed text exactly. A result with no tables
        /// throws.
        /// </summary>
        private bool CheckForLicense()
        {
            try
            {
                DataSet ds = new DataSet();
                ds = SqlHelper.ExecuteDataset(Connections._ConnString, CommandType.StoredProcedure, "stp_GetSiteType");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows[0][0].ToString() == "eAiojRfnpqOqNmwtGYMXM95FUr3NjMdsrhkNTbpsHCHuq8yfP2kAvKavrVMGIuLzDOYctmmaj8nEELxtlndARP4HV/8jN2yneXpX8bWUmPU=")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "CheckForLicense()", 0);
                throw;
            }
        }
        /// <summary>
        /// Sends EB0N once before the loop; its reply is read but not parsed. INVENTORY rows first
        /// read the gauge clock with E00 so the inventory is stamped with gauge time. Each row's
        /// CmdCode is then sent without the "00" suffix that the TLS350 routine adds.
        /// </summary>
        private void GetDataFromTLS250()
        {
            try
            {
                string response = string.Empty;
                string dt = string.Empty;
                DateTime dtATGLocalTime=new DateTime();
                objClsCommon.SendCommand(CommonClass.sSTART_STRING + objClsCommon.GaugePassword + "EB0N");
                response = objClsCommon.WaitFor(CommonClass.sEND_STRING.ToString()).ToString();
                foreach (DataRow row in ATGCommands.Rows)
                {
                    Response = string.Empty;
                    response = string.Empty;
                    if (row["CmdName"].ToString().ToUpper().Equals("INVENTORY"))
                    {
                        objClsCommon.SendCommand(CommonClass.sSTART_STRING + objClsCommon.GaugePassword + "E00");
                        response = objClsCommon.WaitFor(CommonClass.sEND_STRING.ToString()).ToString();
                        // Drops the first 4 and last 7 characters of the E00 reply; a reply
                        // shorter than 11 characters throws.
                        dt = response.Substring(4, response.Length - 11);
                        // Moves the first pair to the end of the date, e.g. "2403151430" becomes
                        // "03/15/24 14:30". The middle part needs at least 10 characters.
                        dt = dt.Substring(2, 2) + "/" + dt.Substring(4, 2) + "/" + dt.Substring(0, 2) + " " + dt.Substring(6, 2) + ":" + dt.Substring(8, 2);
                        // A clone of the thread culture gets a month-first short date pattern and
                        // a "/" separator and is assigned to the thread so Convert.ToDateTime
                        // reads the month first; the change stays on the thread after this method
                        // returns.
                        System.Globalization.CultureInfo rgnlVal = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
                        rgnlVal.DateTimeFormat.ShortDatePattern = "M/dd/yyyy";
                        rgnlVal.DateTimeFormat.DateSeparator = "/";
                        System.Threading.Thread.CurrentThread.CurrentCulture = rgnlVal;
                        dtATGLocalTime = Convert.ToDateTime(dt);
                    }
                    objClsCommon.SendCommand(CommonClass.sSTART_STRING + objClsCommon.GaugePassword + row["CmdCode"].ToString());
                    response = objClsCommon.WaitFor(CommonClass.sEND_STRING.ToString()).ToString();
                    if (CheckData(ref response, "???"))
                    {
                        switch (row["CmdName"].ToString().ToUpper())
                        {
                            case "INVENTORY":
                                // dtATGLocalTime is always set earlier in the same iteration for
                                // INVENTORY rows, so the gauge time read just before is what gets
                                // passed.
                                objATGInventory.ParseInventoryFor1500(response, objClsCommon.SiteID, dtATGLocalTime.ToString());
                                break;
                            case "DELIVERY":
                                // For DELIVERY rows, CmdCode "150" uses the second delivery parser
                                // and every other code the first.
                                if (row["CmdCode"].ToString().Equals("150"))
                                {
                                    objATGDelivery.ParseDelivery2For1500(response, objClsCommon.SiteID);
                                }
                                else
                                {
                                    objATGDelivery.ParseDelivery1For1500(response, objClsCommon.SiteID);
                                }
                                break;
                            case "ALARMS":
                                objATGAlarms.ParseCurrentAlarmFor1500(response, objClsCommon.SiteID);

                                break;
                            case "ALARMSHISTORY":
                                objATGAlarms.ParseAlarmHistoryFor1500(response, objClsCommon.SiteID);
                                break;
                        }

                    }
                    Response = string.Empty;
                }                                

            }
           catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "GetDataFromTLS250()", 0);
                throw;
            }        
       }      
    

        /// <summary>
        /// First brings the gauge to its command prompt, then sends each CmdCode raw with CR LF (no
        /// start string or password) and reads up to "&gt;". INVENTORY, DELIVERY and ALARMS replies
        /// go through ParseData here; ALARMSHISTORY goes to ATGAlarms.
        /// </summary>
        private void GetDataFromPV()
        {
            try
            {
                GetCommandPromptForPVProtocol();
                string response;
                foreach (DataRow row in ATGCommands.Rows)
                {
                    response = string.Empty;
                    Response=string.Empty;
                    
                    objClsCommon.SendCommand(row["CmdCode"].ToString() + "\r\n");
                    response = objClsCommon.WaitForShouldNotEndWithNaN(">").ToString();
                    

                    // DataRow lookup by column name is case-insensitive, so "cmdName" finds the
                    // CmdName column.
                    switch (row["cmdName"].ToString().ToUpper())
                    {
                        case "INVENTORY":
                            GetInventory(response, objClsCommon.SiteID);
                            break;

                        case "DELIVERY":
                            GetDelivery(response, objClsCommon.SiteID);
                            break;

                        case "ALARMS":
                            GetAlarms(response, objClsCommon.SiteID);
                            break;

                        case "ALARMSHISTORY":
                            objATGAlarms.ParseAlarmHistory(response, objClsCommon.SiteID);
                            break;
                    }

                }
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "GetDataFromPV()", 0);
                throw;
            }
        }

        /// <summary>
        /// Sends CR LF and waits for either "#: " or "&gt;". If "&gt;" came back, the gauge is
        /// already at its prompt; otherwise "li" is sent and the method waits for "&gt;".
        /// ConnectionType picks objClsCommon for "SERIAL" and the inherited send and wait methods
        /// for "ETHERNET"; any other value sends nothing.
        /// </summary>
        private void GetCommandPromptForPVProtocol()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                bool bCommandProcess = true;

                if (ConnectionType.Equals("SERIAL"))
                {
                    objClsCommon.SendCommand("\r\n");
                    sb = objClsCommon.WaitFor("#: ", ">");
                }
                else if (ConnectionType.Equals("ETHERNET"))
                {
                    SendCommand("\r\n");
                    sb = WaitFor("#: ", ">");
                }

                if (sb.ToString().Contains(">"))
                {
                    bCommandProcess = false;
                }

                if (bCommandProcess)
                {
                    if (ConnectionType.Equals("SERIAL"))
                    {
                        objClsCommon.SendCommand("li" + "\r\n");
                        sb = objClsCommon.WaitFor(">");
                    }
                    else if (ConnectionType.Equals("ETHERNET"))
                    {
                        SendCommand("li" + "\r\n");
                        sb = WaitFor(">");
                    }
                }

                
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "GetCommandPromptForPVProtocol()", 0);
                throw;
            }
        }

        /// <summary>
        /// ParseData fills objstInventory from the reply, then WriteInventory saves every slot that
        /// holds a gross volume. The array keeps its contents between calls.
        /// </summary>
        public void GetInventory(string sData, string sSiteId)
        {
            try
            {
                ParseData(sData, sSiteId);
                WriteInventory(sSiteId);
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "GetInventory(string sData, string sSiteId)", 0);
                throw;

            }
        }

        /// <summary>
        /// Each delivery is saved while ParseData runs, as soon as its end reading is parsed, so
        /// only the summary is written here. The finally block resets the counters even on failure,
        /// so the next call starts counting from zero.
        /// </summary>
        public void GetDelivery(string sData, string sSiteId)
        {

            try
            {
                ParseData(sData, sSiteId);
                objATGInventory.SaveATGPollSummary(0, iNoofCorrectDel, iNoofDuplicateDel, sSiteId);
               
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "GetDelivery(string sData, string sSiteId)", 0);
                throw;
            }
            finally
            {
                iNoofCorrectDel = 0;
                iNoofDuplicateDel = 0;
            }
        }

        /// <summary>
        /// Current alarms are saved during parsing by WriteCurrentAlarms when WR1 records appear.
        /// </summary>
        public void GetAlarms(string sData, string sSiteId)
        {
            try
            {
                ParseData(sData, sSiteId);
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "GetAlarms(string sData, string sSiteId)", 0);
                throw;
                

            }
            
        }


        /// <summary>
        /// Turns each CR LF into '|' and splits on it, so every reply line becomes one record; a
        /// '|' already in the data splits too. Empty lines, such as those left by a trailing CR LF,
        /// match no record tag and are ignored.
        /// </summary>
        public void ParseData(string sData, string sSiteId)
        {
            try
            {
                sData = sData.Replace("\r\n", "|");
                string[] sParsedLines = sData.Split('|');

                foreach (string sLine in sParsedLines)
                {
                    ParseDataLines(sLine, sSiteId);
                }
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "ParseData(string sData, string sSiteId)", 0);
                throw;
            }


        }
        /// <summary>
        /// Readings are kept as text already normalized by CheckData; every field is null until
        /// ParseInventory fills it.
        /// </summary>
        struct stInventory
        {
            public string sDateTime;
            public string sNetVol;
            public string sGrossVol;
            public string sUllage;
            public string sHeight;
            public string sTemperature;
            public string sWater;
        }
        /// <summary>
        /// Start and end readings of one tank delivery, plus the overall start and end times taken
        /// from the MSG/DEL record, which manifold deliveries use.
        /// </summary>
        struct stDeleivery
        {
            public string sStartDateTime;
            public string sEndDateTime;
            public stInventory stStartInventory;
            public stInventory stEndInventory;
        }
        /// <summary>
        /// Parser state that survives from line to line: reading type (iTank or iManiFold), tank or
        /// manifold number, record kind, delivery phase and the timestamp of the latest M01 record.
        /// </summary>
        struct stCommonVar
        {
            public int iReadingType;
            public int iTankNumber;
            public int iType;
            public int iDeliveryType;
            public string sDateTime;
            public string sStartTime;
            public string sEndTime;
        }
        /// <summary>
        /// One slot per tank, indexed by tank number minus 1; a tank number of 0 or above 16 throws
        /// IndexOutOfRangeException while parsing.
        /// </summary>
        private stInventory[] objstInventory = new stInventory[16];
        /// <summary>
        /// Filled from M04 records for manifold inventory, indexed the same way as the tank slots.
        /// </summary>
        private stInventory[] objstManiFoldData = new stInventory[16];
        private stDeleivery objstDelivery = new stDeleivery();
        private stCommonVar objstCommVar = new stCommonVar();
        /// <summary>
        /// For each of the 16 slots with a gross volume, saves one pipe-separated line: site,
        /// two-digit tank number, date, gross, net, ullage, height, a fixed "0.000000", temperature
        /// and water. Values are right-padded with '0' to 8 characters, e.g. "12.5" becomes
        /// "12.50000". The count of saved slots goes into the poll summary.
        /// </summary>
        private void WriteInventory(string sSiteId)
        {
            try
            {
                string sMessage = string.Empty;
                int iSleepCounter = 1;
                int inventoryCount = 0;
                // Inside the loop, objstInventory names the element, which hides the field of the
                // same name.
                foreach (stInventory objstInventory in objstInventory)
                {
                    sMessage = sSiteId;
                    if (objstInventory.sGrossVol != null && objstInventory.sGrossVol != string.Empty)
                    {
                        sMessage = sMessage + "|" +
                            iSleepCounter.ToString().PadLeft(2, '0') + "|" +
                            objstInventory.sDateTime + "|" +
                            objstInventory.sGrossVol.PadRight(8, '0') + "|" +
                            objstInventory.sNetVol.PadRight(8, '0') + "|" +
                            objstInventory.sUllage.PadRight(8, '0') + "|" +
                            objstInventory.sHeight.PadRight(8, '0') + "|" +
                            "0.".PadRight(8, '0') + "|" +
                            objstInventory.sTemperature.PadRight(8, '0') + "|" +
                            objstInventory.sWater.PadRight(8, '0');
                        objATGInventory.SaveInventoryTrans(sMessage);
                        inventoryCount = inventoryCount + 1;
                    }
                    // Increments for every slot, including skipped ones, so the number always
                    // matches the slot: the third slot gives "03" even when the first two are
                    // empty.
                    iSleepCounter = iSleepCounter + 1;
                }
                objATGInventory.SaveATGPollSummary(inventoryCount,0,0, sSiteId);
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "WriteInventory(string sSiteId)", 0);
                throw;

            }
        }

        /// <summary>
        /// Saves one delivery line: site, id, start and end times, then start gross, net, water and
        /// temperature, end gross, net, water and temperature, and start and end heights. The id is
        /// the tank number, or 50 plus the manifold number. Each time is the M01 timestamp that was
        /// current when that reading was parsed.
        /// </summary>
        private void WriteDelivery(string sSiteId)
        {
            try
            {
                string sMessage = string.Empty;
                sMessage = sSiteId;
                switch (objstCommVar.iReadingType)
                {
                    case iTank:
                        sMessage = sMessage + "|" +
                        objstCommVar.iTankNumber.ToString().PadLeft(2, '0') + "|" +
                        objstDelivery.stStartInventory.sDateTime + "|" +
                        objstDelivery.stEndInventory.sDateTime;
                        break;
                    case iManiFold:
                        sMessage = sMessage + "|" +
                             Convert.ToString(iManiFold_Base + objstCommVar.iTankNumber).PadLeft(2, '0') + "|" +
                            objstDelivery.stStartInventory.sDateTime + "|" +
                            objstDelivery.stEndInventory.sDateTime;
                        break;
                }
                sMessage = sMessage + "|" + objstDelivery.stStartInventory.sGrossVol.PadRight(8, '0');
                sMessage = sMessage + "|" + objstDelivery.stStartInventory.sNetVol.PadRight(8, '0');
                sMessage = sMessage + "|" + objstDelivery.stStartInventory.sWater.PadRight(8, '0');
                sMessage = sMessage + "|" + objstDelivery.stStartInventory.sTemperature.PadRight(8, '0');
                sMessage = sMessage + "|" + objstDelivery.stEndInventory.sGrossVol.PadRight(8, '0');
                sMessage = sMessage + "|" + objstDelivery.stEndInventory.sNetVol.PadRight(8, '0');
                sMessage = sMessage + "|" + objstDelivery.stEndInventory.sWater.PadRight(8, '0');
                sMessage = sMessage + "|" + objstDelivery.stEndInventory.sTemperature.PadRight(8, '0');
                sMessage = sMessage + "|" + objstDelivery.stStartInventory.sHeight.PadRight(8, '0');
                sMessage = sMessage + "|" + objstDelivery.stEndInventory.sHeight.PadRight(8, '0');

                // SaveDeliveryTrans returning true is counted as a duplicate, false as a new
                // delivery.
                if (objATGDelivery.SaveDeliveryTrans(sMessage))
                {
                    iNoofDuplicateDel = iNoofDuplicateDel + 1;
                }
                else
                {
                    iNoofCorrectDel = iNoofCorrectDel + 1;
                }
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "WriteInventory(string sSiteId)", 0);
                throw;

            }
        }

        /// <summary>
        /// Builds the same 14-field layout as WriteDelivery from one M10 record: site, 50 plus the
        /// manifold number, the MSG/DEL start and end times, four zero start values, then fields 2,
        /// 1, 4 and 5 in the end gross, net, water and temperature slots, and two zero heights. The
        /// counters are not changed here.
        /// </summary>
        private void WriteManifoldDelivery(string[] sFields, string sSiteId)
        {
            try
            {
                string sMessage = sSiteId + "|" +
                       Convert.ToString(iManiFold_Base + objstCommVar.iTankNumber).PadLeft(2, '0') + "|" +
                                         objstDelivery.sStartDateTime + "|" + objstDelivery.sEndDateTime;

                string sMessageForInitialReadings;

                sMessage = sMessage  + "|" +
                                         "0".PadLeft(8, '0') + "|" +
                               "0".PadLeft(8, '0') + "|" +
                               "0".PadLeft(8, '0') + "|" +
                               "0".PadLeft(8, '0');
                sMessageForInitialReadings = "0".PadLeft(8, '0');

                sMessage = sMessage  + "|" +
                                   CheckData(sFields[2]) + "|" +
                         CheckData(sFields[1]) + "|" +
                         CheckData(sFields[4]) + "|" +
                         CheckData(sFields[5]);
                sMessageForInitialReadings = sMessageForInitialReadings + "|" + "0".PadLeft(8, '0');

                objATGDelivery.SaveDeliveryTrans(sMessage + "|" + sMessageForInitialReadings);
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "WriteManifoldDelivery(string[] sFields, string sSiteId)", 0);
                throw;

            }
        }

        /// <summary>
        /// Blank text or "&lt;NaN&gt;" becomes "00000000"; anything else is trimmed and
        /// right-padded with '0' to 8 characters, e.g. " 1234.5" becomes "1234.500". Longer values
        /// are kept whole, and null throws NullReferenceException.
        /// </summary>
        private string CheckData(string sData)
        {
            try
            {
                if (sData.Trim().Equals(string.Empty) || sData.Trim().Equals("<NaN>"))
                {
                    sData = "0".PadRight(8, '0');
                }
                else
                {
                    sData = sData.Trim().PadRight(8, '0');
                }
                return sData;
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "CheckData(string sData)", 0);
                throw;
            }
        }

        /// <summary>
        /// Takes characters 0-1, 2-3 and 6-7 of the date and skips 4-5, and takes the first four
        /// characters of the time, so "03152024" with "1430" becomes "03/15/24 14:30". It parses
        /// that with the month-first culture it puts on the thread and returns it as text in that
        /// culture. Shorter inputs throw ArgumentOutOfRangeException.
        /// </summary>
        private string ConvertDate(string sDate, string sTime)
        {
            try
            {
                sDate = sDate.Substring(0, 2) + "/" + sDate.Substring(2, 2) + "/" + sDate.Substring(6, 2);
                sTime = sTime.Substring(0, 2) + ":" + sTime.Substring(2, 2);
                System.Globalization.CultureInfo rgnlVal = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
                rgnlVal.DateTimeFormat.ShortDatePattern = "M/dd/yyyy";
                rgnlVal.DateTimeFormat.DateSeparator = "/";
                System.Threading.Thread.CurrentThread.CurrentCulture = rgnlVal;
                return Convert.ToDateTime(sDate + " " + sTime).ToString();
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "ConvertDate(string sDate, string sTime)", 0);
                throw;
            }
        }

        /// <summary>
        /// Records are split on '/' and field 0 selects the handler. Order matters: an M01 must set
        /// the tank and time, and an INV or MSG record must set the record kind, before the M02 or
        /// M04 readings that use them. A line with too few fields or a non-numeric number throws
        /// and stops parsing the rest of the reply.
        /// </summary>
        private void ParseDataLines(string sData, string sSiteId)
        {
            try
            {
                string[] sFields = sData.Split('/');
                switch (sFields[0])
                {
                    case "M01":
                        // Field 5 decides the reading type: for a manifold the number comes from
                        // field 4, for a tank from field 2. Fields 7 and 8 give the timestamp used
                        // by the readings that follow.
                        if (Convert.ToInt32(sFields[5]) == iManiFold)
                        {
                            objstCommVar.iReadingType = iManiFold;
                            objstCommVar.iTankNumber = Convert.ToInt32(sFields[4]);
                        }
                        else
                        {
                            objstCommVar.iReadingType = iTank;
                            objstCommVar.iTankNumber = Convert.ToInt32(sFields[2]);
                        }
                        objstCommVar.sDateTime = ConvertDate(sFields[7], sFields[8]);
                        break;
                    case "M02":
                        switch (objstCommVar.iType)
                        {
                            case iNotStored:
                                break;
                            case iInventory:
                                ParseInventory(ref objstInventory[objstCommVar.iTankNumber - 1], sFields, objstCommVar.sDateTime);
                                break;
                            case iDelivery:
                                switch (objstCommVar.iDeliveryType)
                                {
                                    // Start phase: the start reading is parsed and the phase moves
                                    // on, so the next M02 is treated as the end reading.
                                    case iStartDeleivery:
                                        ClearDeliveryData();
                                        ParseInventory(ref objstDelivery.stStartInventory, sFields, objstCommVar.sDateTime);
                                        objstCommVar.iDeliveryType++;
                                        break;
                                    // End phase: the reading is parsed and the delivery saved at
                                    // once. The phase stays at end until a new MSG/DEL resets it,
                                    // so each further M02 replaces the end reading and saves
                                    // again.
                                    case iEndDelivery:
                                        ParseInventory(ref objstDelivery.stEndInventory, sFields, objstCommVar.sDateTime);
                                        WriteDelivery(sSiteId);
                                        break;
                                }
                                break;
                        }
                        break;
                    case "M04":
                        // M04 readings are stored only for a manifold while inventory is being
                        // read; tank readings and other record kinds ignore them.
                        switch (objstCommVar.iReadingType)
                        {
                            case iTank:
                                break;
                            case iManiFold:
                                switch (objstCommVar.iType)
                                {
                                    case iNotStored:
                                         break;
                                   case iDelivery:
                                        break;
                                    case iInventory:
                                        ParseInventory(ref objstManiFoldData[objstCommVar.iTankNumber - 1], sFields, objstCommVar.sDateTime);
                                        break;
                                }
                                break;
                        }
                        break;
                    case "M10":
                        switch (objstCommVar.iReadingType)
                        {
                            case iTank:
                                break;
                            case iManiFold:
                                WriteManifoldDelivery(sFields, sSiteId);
                                break;
                        }
                        break;
                    case "INV":
                        objstCommVar.iType = iInventory;
                        break;
                    case "MSG":
                        switch (sFields[1])
                        {
                            case "DEL":
                                objstCommVar.iType = iDelivery;
                                // Fields 7-8 and 9-10 hold the delivery's start and end date and
                                // time. Only a tank reading starts the two-reading phase; a
                                // manifold delivery is saved later from its M10 record.
                                objstDelivery.sStartDateTime = ConvertDate(sFields[7], sFields[8]);
                                objstDelivery.sEndDateTime = ConvertDate(sFields[9], sFields[10]);
                                switch (objstCommVar.iReadingType)
                                {
                                    case iTank:
                                        objstCommVar.iDeliveryType = iStartDeleivery;
                                        break;
                                    case iManiFold:
                                        break;
                                }
                                break;
                            // Alarm history records are handed to WriteAlarms, then the kind is
                            // cleared so that later M02 lines are ignored until a new INV or MSG
                            // record.
                            case "HPL":
                            case "LPL":
                            case "HWL":
                            case "TFT":
                            case "TLT":
                                WriteAlarms(sFields, sSiteId);
                                objstCommVar.iType = iNotStored;
                                break;
                            default:
                                objstCommVar.iType = iNotStored;
                                break;
                        }
                        break;
                    // Only the five listed codes are saved as current alarms; other WR1 codes are
                    // skipped.
                    case "WR1":
                        switch (sFields[1])
                        {
                            case "HPL":
                            case "LPL":
                            case "HWL":
                            case "TFT":
                            case "TLT":
                                WriteCurrentAlarms(sFields, sSiteId);
                                break;
                        }
                        break;
                }
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "ParseDataLines(string sData, string sSiteId)", 0);
                throw;
            }
        }

        /// <summary>
        /// Reads the alarm code, tank in field 2, and the date pairs in fields 7-8 and 9-10; a
        /// record with fewer than eleven fields or malformed dates throws, which ends parsing of
        /// the reply.
        /// </summary>
        private void WriteAlarms(string[] sFields, string sSiteId)
        {
            try
            {
                string sTemp = string.Empty;
                sTemp = "02" + DecipherAlarmCode(sFields[1]) + sFields[2].Trim().PadLeft(2, '0') + "0" + "1" + ConvertDate(sFields[7], sFields[8]);
                sTemp = "02" + DecipherAlarmCode(sFields[1]) + sFields[2].Trim().PadLeft(2, '0') + "0" + "2" + ConvertDate(sFields[9], sFields[10]);
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "WriteAlarms(string[] sFields, string sSiteId)", 0);
                throw;

            }
        }

        /// <summary>
        /// Saves one current alarm through stp_SaveAlarmDetails with the site, the tank from field
        /// 2 trimmed and padded to two digits, the time from fields 6 and 7, and the mapped alarm
        /// code.
        /// </summary>
        private void WriteCurrentAlarms(string[] sFields, string sSiteId)
        {
            try
            {
                string sTemp = string.Empty;
                sTemp = ConvertDate(sFields[6], sFields[7]) + sFields[2].Trim().PadLeft(2, '0') + DecipherAlarmCode(sFields[1]);
                SqlParameter[] parm = new SqlParameter[4];
                parm[0] = new SqlParameter("@vSiteId", sSiteId);
                parm[1] = new SqlParameter("@vTankId", sFields[2].Trim().PadLeft(2, '0'));
                parm[2] = new SqlParameter("@dAlarmTime", ConvertDate(sFields[6], sFields[7]));
                parm[3] = new SqlParameter("@vAlarmType", DecipherAlarmCode(sFields[1]));
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_SaveAlarmDetails", parm);
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "WriteCurrentAlarms(string[] sFields, string sSiteId)", 0);
                throw;
            }
        }



        /// <summary>
        /// Maps HPL to "07", LPL to "05", HWL to "03" and TFT to "06"; any other code, TLT
        /// included, gives "XX".
        /// </summary>
        private string DecipherAlarmCode(string sIn)
        {
            try
            {
                string sResult = string.Empty;

                switch (sIn)
                {
                    case "HPL":
                        sResult = "07";
                        break;
                    case "LPL":
                        sResult = "05";
                        break;
                    case "HWL":
                        sResult = "03";
                        break;
                    case "TFT":
                        sResult = "06";
                        break;
                    default:
                        sResult = "XX";
                        break;

                }

                return sResult;
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "DecipherAlarmCode(string sIn)", 0);
                throw;
            }
        }

        /// <summary>
        /// Fields 1 to 6 are net, gross, ullage, height, temperature and water, each normalized by
        /// CheckData, so the record needs at least seven fields. The ref parameter writes directly
        /// into the array slot or delivery field passed in.
        /// </summary>
        private void ParseInventory(ref stInventory oData, string[] sFields, string sDateTime)
        {
            try
            {
                oData.sDateTime = sDateTime;
                oData.sNetVol = CheckData(sFields[1]);
                oData.sGrossVol = CheckData(sFields[2]);
                oData.sUllage = CheckData(sFields[3]);
                oData.sHeight = CheckData(sFields[4]);
                oData.sTemperature = CheckData(sFields[5]);
                oData.sWater = CheckData(sFields[6]);
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "ParseInventory(ref stInventory oData, string[] sFields, string sDateTime)", 0);
                throw;
            }

        }
        /// <summary>
        /// Called when a delivery's start reading arrives, before that reading is parsed.
        /// </summary>
        private void ClearDeliveryData()
        {
            try
            {
                CleanInventroy(objstDelivery.stEndInventory);
                CleanInventroy(objstDelivery.stStartInventory);
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "ClearDeliveryData()", 0);
                throw;
            }
        }
        private void CleanInventroy(stInventory oData)
        {
            try
            {
                oData.sDateTime = string.Empty;
                oData.sNetVol = string.Empty;
                oData.sGrossVol = string.Empty;
                oData.sUllage = string.Empty;
                oData.sHeight = string.Empty;
                oData.sTemperature = string.Empty;
                oData.sWater = string.Empty;
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "CleanInventroy(stInventory oData)", 0);
                throw;
            }

        }
        /// <summary>
        /// Shared parsers that every poll routine hands replies to, together with the site id.
        /// </summary>
        private ATGDelivery objATGDelivery = new ATGDelivery();
        private ATGInventory objATGInventory = new ATGInventory();
        private ATGAlarms objATGAlarms = new ATGAlarms();   
        private string sUserName = String.Empty;
        /// <summary>
        /// Starts as an empty table, so polling before ATGCommands is set sends no commands.
        /// </summary>
        private System.Data.DataTable dtATGCommands = new System.Data.DataTable();

        /// <summary>
        /// A reply that does not begin with the start string throws "Unknown response from gauge";
        /// one with "???" in characters 1 to 3 throws "Gauge not supported". Otherwise it returns
        /// true, so callers never see false. A reply shorter than four characters throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public bool CheckData(ref string sData, string sCheck)
        {
            try
            {
                bool blnNoIssue = false;
                if (sData.StartsWith(CommonClass.sSTART_STRING))
                {
                    if (sData.Substring(1, "???".Length).Equals("???"))
                    {
                        throw new Exception("Gauge not supported");
                    }
                    else
                    {
                        // The reply already starts with the start string, so the index found is 0
                        // and sData keeps its full text.
                        sData = sData.Substring(sData.IndexOf(CommonClass.sSTART_STRING));
                        blnNoIssue = true;
                    }
                }
                else
                {
                    throw new Exception("Unknown response from gauge");
                }
                return blnNoIssue;
            }
            catch (Exception theException)
            {
                ExceptionLogging.SaveExceptionToLogXML(theException, "ATGGeneral", "CheckData(ref string sData, string sCheck)", 0);
                throw;
            }
        }

    }

}
