/*
 * Runs one polling session for a site on a worker thread. It reads the poll, site and user ids
 * from the passed parameter array and loads the site's post-poll flags from the database. It then
 * connects using the site's configured mode. Over COM or modem it reads the transaction list into
 * XML and stores it, optionally clears transactions and updates cards, then signs off and closes
 * the port. Mode and both flags are fields written by helper methods before PollThread reads them,
 * and objResultData is a shared response buffer reused by every step.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Xml;
using System.IO;
using System.Web;
using System.Configuration;
using DataBaseLayer;
using System.Data.SqlClient;
using System.Data;
using System.IO.Ports;
using Microsoft.Win32;
 
namespace ServiceEngine
{
    public class PollEngine
    {
        /// <summary>
        /// Enter ends each record line the controller sends back, while a lone Carriage is what
        /// DoTransactions sends to ask for the next record.
        /// </summary>
        private const string Enter = "\r\n";
        private const string Carriage = "\r";

        /// <summary>
        /// Mode is set only by ConnectFSC and stays null until it runs, so the branch tests in
        /// PollThread depend on that call having happened first.
        /// </summary>
        string sid, Mode, sUserId;
        /// <summary>
        /// One port instance is shared by CommonClass, the connection code, the clear step and
        /// CardUpdate, so all of them talk over the same open session.
        /// </summary>
        public System.IO.Ports.SerialPort objSerPort = new System.IO.Ports.SerialPort();
        Connections connFSC = new Connections();       
        CommonClass objClsCommon = new CommonClass();
        DatabaseMessage objDatabaseMessage = new DatabaseMessage();
        StringBuilder objResultData = new StringBuilder(); 
        bool bUpdateCardAfterPoll;
        /// <summary>
        /// Set as a side effect of CheckUpdateCardAfterPoll rather than returned, so it is only
        /// meaningful after that call.
        /// </summary>
        bool bClearTransAfterPoll;
        StringBuilder finalMessage = new StringBuilder();
        CardUpdate objClsCardUpdate;
        
          /// <summary>
          /// Takes object so it can serve as a thread start routine; the argument must be a
          /// SqlParameter array with at least 17 entries, where entries 14, 15 and 16 hold the poll
          /// id, site id and user id.
          /// </summary>
          public void PollThread(object objInputParams)
        {
            try
            {
                SqlParameter[] input = new SqlParameter[4];
                SqlParameter[] Inputparam = (SqlParameter[])objInputParams;
                input[0] = new SqlParameter("@iPollingPollId", SqlDbType.Int, 1);
                input[0].Value = Inputparam[14].Value.ToString();
                input[1] = new SqlParameter("@vPollingSiteId", SqlDbType.VarChar, 30);
                input[1].Value = Inputparam[15].Value.ToString();
                input[2] = new SqlParameter("@vPollingUserId", SqlDbType.VarChar, 30);
                input[2].Value = Inputparam[16].Value.ToString();
                string ipollId = input[0].Value.ToString();
                string userId = Inputparam[16].Value.ToString();
                sid = input[1].Value.ToString();
                sUserId = input[2].Value.ToString();
                string sPollingResult = string.Empty;

                // Must come before ConnectFSC, because this call also sets bClearTransAfterPoll
                // and the TCPIP connection receives both flags as arguments.
                bUpdateCardAfterPoll = CheckUpdateCardAfterPoll(sid);
                objClsCommon.CommPort = objSerPort;
                objClsCommon.SiteID = sid;
                                                
                sPollingResult = ConnectFSC(sid, objSerPort);

                // COM always goes on to read transactions; a modem session goes on only when the
                // dial-up returned non-empty text; TCPIP receives the flags inside connectFSCTCP,
                // so here it only records the status.
                if (Mode == "COM" || (Mode == "MODEM" && sPollingResult != ""))
                {
                    DoTransactions(); 
                    System.Threading.Thread.Sleep(1000);
                    if (bClearTransAfterPoll)
                    {
                        ClearTransAfterPoll(objSerPort, sid, sUserId);
                    }

                    if (bUpdateCardAfterPoll)
                    {
                        objClsCardUpdate = new CardUpdate();
                        objClsCardUpdate.ConnectSiteForCardUpdate(objSerPort, sid, userId);
                    }

                    objDatabaseMessage.PollingMessageStatus(sid, true, "Polling process done successfully", sUserId);

                    if (objClsCommon.MenuEnabled)
                    {
                        objClsCommon.COMFSCMenuEnable();
                    }
                                        
                    // Sign-off must precede closing the port, and the database update runs after
                    // the port is closed.
                    objResultData = objClsCommon.SendByeCommand();
                    objClsCommon.ClosePort();
                    objClsCommon.DeadLockUpdateAll(sid);           
                }
                else if (Mode == "TCPIP")
                {
                    objDatabaseMessage.PollingMessageStatus(sid, true, "Polling process done successfully", sUserId);
                }               
                
                bUpdateCardAfterPoll = false;
                // False only for a modem connect that returned empty text; the catch path does not
                // touch this property, so the finally block logs whatever value it already held.
                objClsCommon.IsPollSuccess = !(Mode == "MODEM" && sPollingResult == "");               
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "PollEngine", "PollThread(object objInputParams)", 0);         
                objClsCommon.FormatErrrMessage(ex.Message);
                objClsCommon.ClosePort();              
            }
            finally
            {
                // Runs after both success and failure, and the Abort call ends the worker thread
                // by raising ThreadAbortException on it.
                objDatabaseMessage.UpdatePollLogStatus(objClsCommon.SiteID, objClsCommon.IsPollSuccess, "Polling");
                objClsCommon.FormatStatusMessage("=== STOP COMMDETAIL LOG ===");   
                Thread.CurrentThread.Abort();               
            }
        }

        /// <summary>
        /// Does nothing unless both the last transaction date and sequence number are known. With
        /// date D and sequence 57 it sends "CLEAR TRANSACTIONS D SEQUENCE 57" and waits for either
        /// the "&gt;" prompt or a "? " question.
        /// </summary>
        private void ClearTransAfterPoll(SerialPort objSerialPort, string sid, string sUserName)
        {
            try
            {
                if (!string.IsNullOrEmpty(objClsCommon.LastTransDate) && !string.IsNullOrEmpty(objClsCommon.LastTransSequenceNumber))
                {
                    Thread.Sleep(100);
                    objClsCommon.SendCommand("CLEAR TRANSACTIONS " + objClsCommon.LastTransDate + " SEQUENCE " + objClsCommon.LastTransSequenceNumber + Environment.NewLine);
                    objResultData = objClsCommon.WaitFor(">", "? ");

                    // If the controller warns that bank transactions are unsent, the clear is
                    // declined with N; otherwise it is confirmed with Y.
                    if (objResultData.ToString().Contains("-- WARNING -- Some bank transactions have not been sent"))
                    {
                        objClsCommon.SendCommand("N" + Environment.NewLine);
                    }
                    else
                    {
                        objClsCommon.SendCommand("Y" + Environment.NewLine);
                    }
                    objResultData = objClsCommon.WaitFor(">");
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "PollEngine", "ClearTransAfterPoll(SerialPort objSerialPort, string sid, string sUserName)", 0);
                throw;
            }
        }

        /// <summary>
        /// Calls stp_CheckUpdateCardAfterPoll with two output parameters. It returns the
        /// update-card flag and stores the clear-transactions flag in a field. A DBNull or any
        /// value other than 1 counts as false for both.
        /// </summary>
        private bool CheckUpdateCardAfterPoll(string sSiteId)
        {
            try
            {
                SqlParameter[] objsqlparam = new SqlParameter[3];

                objsqlparam[0] = new SqlParameter("@vSiteId", sSiteId);

                objsqlparam[1] = new SqlParameter();
                objsqlparam[1].ParameterName = "@bUpdate";
                objsqlparam[1].Direction = ParameterDirection.Output;
                objsqlparam[1].Size = 1;

                objsqlparam[2] = new SqlParameter("@bClear", SqlDbType.Bit, 1);
                objsqlparam[2].Direction = ParameterDirection.Output;

                SqlHelper.ExecuteScalar(Connections._ConnString, CommandType.StoredProcedure, "stp_CheckUpdateCardAfterPoll", objsqlparam);

                if (objsqlparam[2].Value != System.DBNull.Value)
                    this.bClearTransAfterPoll = Convert.ToInt16(objsqlparam[2].Value) == 1 ? true : false;
                else
                {
                    this.bClearTransAfterPoll = false;
                }

                if (objsqlparam[1].Value != System.DBNull.Value)
                {
                    if (Convert.ToInt16(objsqlparam[1].Value) == 1)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "PollEngine", "CheckUpdateCardAfterPoll(string sSiteId)", 0);
                throw;
            }
        }

        /// <summary>
        /// Builds a TransData XML document headed by the site id and prompts the controller with
        /// Enter. It then requests the transaction list, adding ALL when the IsDXFleetPoll app
        /// setting is "1". Output is gathered record by record, and the finished XML is handed to
        /// InsertPollTransData.
        /// </summary>
        private void DoTransactions()
        {
            try 
            {
                bool bHeader = true;

                System.Threading.Thread.Sleep(100);
                StringWriter objStrWrtr = new StringWriter();
                XmlTextWriter objTxtWrtr = new XmlTextWriter(objStrWrtr);
                objTxtWrtr.Formatting = Formatting.Indented;

                objTxtWrtr.WriteStartDocument();
                objTxtWrtr.WriteStartElement("TransData");
                objTxtWrtr.WriteStartElement("TransSite");
                objTxtWrtr.WriteString(objClsCommon.SiteID);
                objTxtWrtr.WriteEndElement();

                // The buffer is a field that may still hold earlier output, so it is emptied
                // before new responses are collected.
                objResultData.Remove(0, objResultData.Length);

                objClsCommon.SendCommand(Enter);
                objClsCommon.WaitFor(">");

                if (ConfigurationManager.AppSettings["IsDXFleetPoll"].ToString() == "1")
                {
                    objClsCommon.SendCommand("SHOW TRANS CF ALL" + Environment.NewLine);
                }
                else
                {
                    objClsCommon.SendCommand("SHOW TRANS CF" + Environment.NewLine);
                }

                // The loop leaves only on a final prompt or on an exception from the wait or
                // conversion calls.
                while (true)
                {
                    objResultData.Append(objClsCommon.WaitForModemPoll(Enter, ">"));

                    if (objClsCommon.IsRecordString(objResultData.ToString()) && objResultData.ToString().EndsWith(Enter))
                    {
                        // While bHeader is still true, every record goes through CheckHeader,
                        // which throws if the text is not a valid header; so the first complete
                        // record must be the header, and later records skip the check.
                        if (bHeader && CheckHeader(objResultData.ToString()))
                        {
                            bHeader = false;
                        }
                        objClsCommon.CreateXMLForPolling(objTxtWrtr, objStrWrtr, objResultData.ToString());
                        objResultData.Remove(0, objResultData.Length);

                        // A lone carriage return asks the controller for the next record after the
                        // current one has been written to XML.
                        objClsCommon.SendCommand(Carriage);

                    }
                    else if (objResultData.ToString().EndsWith(">") && objClsCommon.EndsWithPrompt(objResultData))
                    {
                        break;
                    }                   
                }
                // Text left in the buffer when the prompt arrives is passed to the XML builder as
                // well, so output after the last complete record is not dropped.
                objClsCommon.CreateXMLForPolling(objTxtWrtr, objStrWrtr, objResultData.ToString());
                
                objClsCommon.InsertPollTransData(objStrWrtr, sid);
            }
          
            catch(Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "PollEngine", "DoTransactions", 0);
                throw;
            }
        }

        /// <summary>
        /// Turns CRLFs into '/' and splits on them, then takes the second-to-last segment. For
        /// "SHOW\r\nbcdfghi\r\n--\r\n" the segments are SHOW, bcdfghi and --, so "bcdfghi" is
        /// tested. With fewer than two segments the index is out of range.
        /// </summary>
        private bool CheckHeader(string sHeader)
        {
            try
            {
                sHeader = sHeader.Replace("\r\n", "/").Trim();
                char[] splitter = { '/' };
                string[] Headerdata = sHeader.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                sHeader = Headerdata[Headerdata.Length - 2];

                // A header must contain the letters b, c, d, f, g, h and i. DateIndex becomes 2
                // when 'b' is the first character, otherwise 5.
                if (sHeader.Contains("b") && sHeader.Contains("c") && sHeader.Contains("d") && sHeader.Contains("f") && sHeader.Contains("g") && sHeader.Contains("h") && sHeader.Contains("i"))
                {
                    objClsCommon.DateIndex = sHeader.IndexOf('b') == 0 ? 2 : 5;
                    return true;
                }
                else
                {
                    throw new Exception("Invalid FSC transaction header received");
                }
                                              
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "PollEngine", "CheckHeader(string sHeader)", 0);
                throw;
            }
        }

        /// <summary>
        /// Reads the first row of stp_GetSiteConnectInfo; an empty result fails at Rows[0] and is
        /// logged and rethrown. DefaultConn is trimmed and upper-cased before matching, so " com "
        /// selects COM.
        /// </summary>
        private string ConnectFSC(string siteID, SerialPort objport)
        {
            string sPollingResult = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                SqlParameter parm = new SqlParameter("@vSiteId", SqlDbType.VarChar, 20);
                parm.Value = siteID;
                ds = SqlHelper.ExecuteDataset(Connections._ConnString, "stp_GetSiteConnectInfo", parm);

                switch (ds.Tables[0].Rows[0]["DefaultConn"].ToString().ToUpper().Trim())
                {
                    case "MODEM":
                        // Mode is assigned before the connect attempt, so it reflects the chosen
                        // path even if connecting throws.
                        Mode = "MODEM";
                        sPollingResult = connFSC.ConnectToSiteFscPhone(objport, ds.Tables[0].Rows[0], siteID, sUserId, "Polling");
                        break;
                    case "COM":
                        Mode = "COM";
                        sPollingResult = connFSC.connectToFSCCOM(objport, ds.Tables[0].Rows[0], siteID, sUserId, "Polling");
                        break;
                    case "TCPIP":
                        Mode = "TCPIP";
                        // Only this path passes the post-poll flags into the connection call,
                        // since PollThread skips the serial clear and card-update steps for TCPIP.
                        sPollingResult = connFSC.connectToFSCTCP(ds.Tables[0].Rows[0], siteID, bUpdateCardAfterPoll, "Polling", bClearTransAfterPoll, sUserId);
                        break;
                    // An empty or unrecognised DefaultConn value stops the poll with a
                    // configuration error.
                    default:
                        throw new Exception("Site has not been configured. Check connection info");
                }
                return sPollingResult;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "PollEngine", "ConnectFSC(string siteID, SerialPort objport)", 0);
                throw;
            }
        }
    }
}
