/*
 * Backs up and restores the card file of a site's device over a line-based command session.
 * CardBackupFromRestoreToFSC picks the site, user, mode and request id out of a parameter array
 * and starts a worker thread for backup (B) or restore (R). Each worker connects through
 * ConnectFSC, reports progress through DatabaseMessage, runs the exchange, sends bye, closes the
 * port and updates the poll log. All device I/O goes through the shared objClsCommon, whose
 * CommPort and SiteID the workers set first, and the latest reply is kept in objResultData. Backup
 * saves the received records as XML; restore reads the stored XML back and sends it line by line,
 * with each reply checked by checksum.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using System.IO.Ports;
using DataBaseLayer; 

namespace ServiceEngine
{
    /// <summary>
    /// CardBackupRestore - enables CardBackup and CardRestore
    /// </summary>
    class CardBackupRestore
    {
        #region EXTERNCALL

        /// <summary>
        /// objClsCommon holds the port, site id, success flags and send/wait helpers used by every
        /// exchange, and all methods of the instance share it, so one instance serves one session
        /// at a time.
        /// </summary>
        Connections objClsConnections = new Connections();
        CommonClass objClsCommon = new CommonClass();
        DatabaseMessage objDatabaseMessage = new DatabaseMessage();
        /// <summary>
        /// Holds the most recent device reply. WaitFor results replace it, so its content is valid
        /// only until the next wait.
        /// </summary>
        StringBuilder objResultData = new StringBuilder();
        StringBuilder finalMessage = new StringBuilder();

        #endregion
        
        #region PROPERTIES

        /// <summary>
        /// Write-only. Lets a caller supply a CommonClass with CommPort, SiteID and UserName
        /// already set before calling the parameterless ConnectSiteForCardBackup.
        /// </summary>
        public CommonClass CLSCommon
        {
            set { objClsCommon = value; }
        }

        #endregion

        #region CardBackupFromRestoreToFSC
        /// <summary>
        /// CardBackupFromRestoreToFSC
        /// </summary>
        /// <param name="objInputParams"></param>
        public void CardBackupFromRestoreToFSC(Object objInputParams)
        {
            try
            {
                // Copies entries 10, 11, 12, 13 and 25 of the caller's array into a new array. The
                // workers read site, user and request id from positions 0, 1 and 3 of the new
                // array, so this order must be kept.
                SqlParameter[] objparams = new SqlParameter[5];

                SqlParameter[] objCardParam = (SqlParameter[])objInputParams;

                objparams[0] = new SqlParameter("@vSiteId", SqlDbType.VarChar, 3);
                objparams[0].Value = objCardParam[10].Value.ToString();

                objparams[1] = new SqlParameter("@vUserId", SqlDbType.VarChar, 30);
                objparams[1].Value = objCardParam[11].Value.ToString();

                objparams[2] = new SqlParameter("@cBackupOrRestore", SqlDbType.Char, 1);
                objparams[2].Value = objCardParam[12].Value.ToString();

                objparams[3] = new SqlParameter("@iRequestId", SqlDbType.Int, 1);
                objparams[3].Value = objCardParam[13].Value.ToString();

                objparams[4] = new SqlParameter("iCBRRPollId", SqlDbType.Int, 2);
                objparams[4].Value = objCardParam[25].Value.ToString();
                                
                if (objparams[0].Value != DBNull.Value && objparams[1].Value != DBNull.Value && objparams[2].Value != DBNull.Value)
                {
                    // Only B and R start work; any other mode does nothing. The worker runs on its
                    // own thread, so this method returns before the session ends, and its catch
                    // sees only setup errors.
                    switch (objparams[2].Value.ToString())
                    {
                        case "B":
                            Thread objBackupLog = new Thread(new ParameterizedThreadStart(ConnectSiteForCardBackup));
                            objBackupLog.Start(objparams);
                            break;

                        case "R":
                            Thread objRestoreLog = new Thread(new ParameterizedThreadStart(ConnectSiteForCardRestore));
                            objRestoreLog.Start(objparams);
                            break;
                    }
                }

            }
            catch (Exception Ex)
            {
                // The exception is logged and not rethrown.
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "CardBackupFromRestoreToFSC(object objInputParams)");
            }
            finally
            {
                // Aborts the thread this method runs on, so it must be called on a thread started
                // for it; the worker started above runs separately.
                Thread.CurrentThread.Abort();
            }
        }
        #endregion
        
        #region ConnectSiteForCardBackup
        /// <summary>
        /// ConnectSiteForCardBackup
        /// </summary>
        /// <param name="objParam"></param>
        private void ConnectSiteForCardBackup(Object objParam)
        {
            SerialPort objSerialPort = new SerialPort();
            int iCBRequestId = 0;
            bool bUpdatePollLog = true;
            
            try
            {
                SqlParameter[] PlogParam = (SqlParameter[])objParam;

                iCBRequestId = Convert.ToInt32(PlogParam[3].Value);

                string sSiteId = PlogParam[0].Value.ToString();
                string sUserName = PlogParam[1].Value.ToString();

                // CommPort and SiteID are set before ConnectFSC so that the send/wait helpers and
                // the final poll-log update use this port and site.
                objClsCommon.CommPort = objSerialPort;
                objClsCommon.SiteID = sSiteId;

                objDatabaseMessage.CardBackupRestoreMessageStatus(iCBRequestId, "Connecting To the Site");

                // An empty result means no session was made. bUpdatePollLog is then cleared, so
                // the finally records no backup result.
                if (ConnectFSC(sSiteId, objSerialPort, sUserName, "B", iCBRequestId, string.Empty) != string.Empty)
                {
                    objDatabaseMessage.CardBackupRestoreMessageStatus(iCBRequestId, "Connected...Doing Card Backup process...");

                    SendCardBackupCommand(sUserName);

                    objDatabaseMessage.CardBackupRestoreMessageStatus(iCBRequestId, "Card Backup done successfully...");

                    // Set only after SendCardBackupCommand returns, so a failed exchange leaves
                    // the flag unchanged when the poll log is written.
                    objClsCommon.IsCardBackupSuccess = true;

                    if (objClsCommon.MenuEnabled)
                    {
                        objClsCommon.COMFSCMenuEnable();
                    }

                    // Bye and close run only on success here; on failure the catch closes the
                    // port.
                    objResultData = objClsCommon.SendByeCommand();

                    objClsCommon.ClosePort();
                }
                else
                {
                    bUpdatePollLog = false;
                }
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "ConnectSiteForCardBackup(object objParam)");
                // The request's status gets the raw exception message, so the requester sees why
                // the backup stopped.
                objDatabaseMessage.CardBackupRestoreMessageStatus(iCBRequestId, Ex.Message);

                objClsCommon.FormatErrrMessage(Ex.Message);

                objClsCommon.ClosePort();
            }
            finally
            {
                // Runs after success and after an exception, but not when the connection was never
                // made.
                if(bUpdatePollLog)
                    objDatabaseMessage.UpdatePollLogStatus(objClsCommon.SiteID, objClsCommon.IsCardBackupSuccess, "BackupCard");
                
                objClsCommon.FormatStatusMessage("=== STOP COMMDETAIL LOG ===");
                // Ends the worker thread.
                Thread.CurrentThread.Abort();
            }
        }
        #endregion

        #region SendCardBackupCommand
        /// <summary>
        /// SendCardBackupCommand
        /// </summary>
        /// <param name="sUserName"></param>
        private void SendCardBackupCommand(string sUserName)
        {
            // Sends BACKUP and takes the first record from the lines received. It then
            // acknowledges each record with a carriage return and reads the next, until a reply
            // ends in the prompt >. Each record is checksum-verified and written as a Record
            // element under a CardBackup root. The document is saved only if the exchange reaches
            // the prompt; a bad checksum throws and nothing is saved.
            StringWriter objStringWriter = new StringWriter();
            XmlTextWriter objTextWriter = new XmlTextWriter(objStringWriter);

            try
            {
                objClsCommon.SendCommand("BACKUP\r\n");

                objTextWriter.WriteStartDocument();
                objTextWriter.WriteStartElement("CardBackup");

                // Cleared because the loop below appends to it; leftover text from an earlier
                // reply would otherwise be tested by IsRecordString.
                objResultData.Remove(0, objResultData.Length);

                while (!objClsCommon.IsRecordString(objResultData.ToString()))
                {
                    objResultData.Append(objClsCommon.WaitFor("\r\n"));
                }

                // Index 1 is the text after the first line break, so whatever precedes the first
                // CRLF is skipped: X\r\nREC\r\n becomes X|REC| and yields REC.
                string sFirstRecord = objResultData.ToString().Replace("\r\n", "|").Split(new char[] { '|' })[1];

                if (!objClsCommon.IsCheckSumCorrect(sFirstRecord))
                {
                    throw new Exception("Checksum is incorrect");
                }

                objTextWriter.WriteElementString("Record", sFirstRecord);

                // A carriage return asks the device for the next record.
                objClsCommon.SendCommand("\r");

                while (true)
                {
                    // Waits for whichever of CRLF or > comes first, replacing the reply buffer.
                    objResultData = objClsCommon.WaitFor("\r\n", ">");

                    sFirstRecord = objResultData.ToString().Replace("\r\n", string.Empty);

                    // Lines of 2 characters or fewer, and a reply ending in the prompt, are exempt
                    // from the checksum check.
                    if (sFirstRecord.Length > 2 && !objResultData.ToString().EndsWith(">"))
                    {
                        if (!objClsCommon.IsCheckSumCorrect(sFirstRecord))
                        {
                            throw new Exception("Checksum is incorrect");
                        }
                    }

                    // A record ending in CRLF is stored and acknowledged. A short line ending in
                    // CRLF is neither stored nor acknowledged, and the loop waits again. Only a
                    // reply ending in > ends the loop.
                    if (objResultData.ToString().EndsWith("\r\n") && sFirstRecord.Length > 2)
                    {
                        objTextWriter.WriteElementString("Record", sFirstRecord);
                        objClsCommon.SendCommand("\r");
                    }
                    else if (objResultData.ToString().EndsWith(">"))
                    {
                        break;
                    }
                }
                
                objTextWriter.WriteEndElement();
                objTextWriter.WriteEndDocument();

                StringBuilder objXMLData = new StringBuilder();
                objXMLData.Append(objStringWriter.ToString());

                // Reached only after the loop ends at the prompt; any exception above skips the
                // save.
                objClsCommon.SaveCardBackupXMLFile(objClsCommon.SiteID, objXMLData, sUserName);
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "SendCardBackupCommand(string sUserName)");
                throw;
            }
            finally
            {
                // Both writers are closed whether the exchange succeeded or not.
                objTextWriter.Close();
                objStringWriter.Close();
                objStringWriter.Dispose();
            }

        }
        #endregion

        #region BreakProcessForCardBackup
        /// <summary>
        /// BreakProcessForCardBackup
        /// </summary>
        private void BreakProcessForCardBackup()
        {
            // Interrupts the device with the control-C command, waits for the prompt, ends the
            // session with bye, and then always throws, so its caller never continues past it.
            try
            {
                objClsCommon.SendCommand(CommonClass.sCmdCtrlC);
                objResultData = objClsCommon.WaitFor(">");
                objResultData = objClsCommon.SendByeCommand();
                throw new Exception("Unknown response received from device");
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "BreakProcessForCardBackup");
                throw;
            }
        }
        #endregion

        #region ConnectSiteForCardBackup (PUBLIC)
        /// <summary>
        /// ConnectSiteForCardBackup
        /// </summary>
        /// <param name="objSerialPort"></param>
        /// <param name="sSiteId"></param>
        /// <param name="sUserName"></param>
        public void ConnectSiteForCardBackup(SerialPort objSerialPort, string sSiteId, string sUserName)
        {
            try
            {
                // Runs a backup on a port the caller has already connected. Unlike the threaded
                // overload, it does no connecting, status messages, bye, port close or poll-log
                // update, so those stay with the caller.
                objClsCommon.CommPort = objSerialPort;
                objClsCommon.SiteID = sSiteId;

                SendCardBackupCommand(sUserName);
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "ConnectSiteForCardBackup(SerialPort objSerialPort, string sSiteId, string sUserName)");
                throw;
            }
        }
        #endregion

        #region ConnectSiteForCardBackup (PUBLIC)
        /// <summary>
        /// ConnectSiteForCardBackup
        /// </summary>
        public void ConnectSiteForCardBackup()
        {
            try
            {
                // Relies on CommPort and SiteID already being set on objClsCommon, for example
                // through CLSCommon; the user name comes from the same object.
                SendCardBackupCommand(objClsCommon.UserName);
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "ConnectSiteForCardBackup");
                throw;
            }
        }
        #endregion

        #region ConnectSiteForCardRestore
        /// <summary>
        /// ConnectSiteForCardRestore - Establishes connection to the device for card restore
        /// </summary>
        /// <param name="objParam"></param>
        private void ConnectSiteForCardRestore(Object objParam)
        {
            SerialPort objport = new SerialPort();
            int iCBRequestId = 0;
            bool bUpdatePollLog = true;
            try
            {
                SqlParameter[] PlogParam = (SqlParameter[])objParam;

                string sSiteId = PlogParam[0].Value.ToString();
                string sUserName = PlogParam[1].Value.ToString();
                iCBRequestId = Convert.ToInt32(PlogParam[3].Value);

                objClsCommon.CommPort = objport;
                objClsCommon.SiteID = sSiteId;

                // Fetches the stored backup XML for this site through the output parameter
                // @xBackupFile. When no backup is stored, the site is never contacted, yet the
                // finally still writes the poll log.
                SqlParameter[] objparams = new SqlParameter[2];

                objparams[0] = new SqlParameter("@vSiteId", sSiteId);

                objparams[1] = new SqlParameter("@xBackupFile", SqlDbType.Xml, 1);
                objparams[1].Direction = ParameterDirection.Output;

                SqlHelper.ExecuteScalar(Connections._ConnString, CommandType.StoredProcedure, "stp_GetCardBackupXml", objparams);

                if (objparams[1].Value != DBNull.Value)
                {
                    objDatabaseMessage.CardBackupRestoreMessageStatus(iCBRequestId, "Connecting To the Site");

                    // The backup XML is passed along for the TCPIP restore connector. An empty
                    // return means no connection and suppresses the poll-log update.
                    if (ConnectFSC(sSiteId, objport, sUserName, "R", iCBRequestId, objparams[1].Value.ToString()) != string.Empty)
                    {
                        objDatabaseMessage.CardBackupRestoreMessageStatus(iCBRequestId, "Connected...Doing Card Restore process...");

                        objClsCommon.SendCommand("SHOW CARD SUMMARY\r\n");

                        string strCheck = string.Empty;
                        int iCount = 0;
                        objResultData = objClsCommon.WaitFor(">");

                        strCheck = objResultData.ToString();

                        string[] strArray = (strCheck.Replace("\r\n", "|")).Split(new char[] { '|' });

                        foreach (string strCheck1 in strArray)
                        {
                            if (strCheck1.ToUpper().Equals("0 SINGLE CARDS") || strCheck1.ToUpper().Equals("0 DRIVER CARDS") || strCheck1.ToUpper().Equals("0 VEHICLE CARDS"))
                            {
                                iCount++;
                            }                            
                        }

                        if (iCount == 3)
                        {
                            // EXTRACT THE BACKUP XML AND SEND COMMAND TO FSC
                            System.IO.StringReader srReader = new System.IO.StringReader(objparams[1].Value.ToString());

                            XmlReaderSettings objReaderSettings = new XmlReaderSettings();
                            // With DTD processing prohibited, a DOCTYPE in the stored XML makes
                            // the read throw instead of being processed.
                            objReaderSettings.DtdProcessing = DtdProcessing.Prohibit;
                            objReaderSettings.XmlResolver = null;
                            XmlReader objXmlReader = XmlReader.Create(srReader, objReaderSettings);

                            DataSet dsBackup = new DataSet();
                            dsBackup.ReadXml(objXmlReader);

                            if (dsBackup.Tables.Count > 0 && dsBackup.Tables[0].Rows.Count > 0)
                            {                                
                                // Rebuilds the header from the first record's first two
                                // slash-separated fields with a new checksum. A first record
                                // A/B/rest gives RESTORE A/B/ followed by CalculateCheckSum of
                                // that text. A first record without a slash makes index 1 throw.
                                string strHead = "RESTORE " + dsBackup.Tables[0].Rows[0][0].ToString().Split(new char[] { '/' })[0] + "/" + dsBackup.Tables[0].Rows[0][0].ToString().Split(new char[] { '/' })[1] + "/";
                                SendCommandToFSC(strHead + objClsCommon.CalculateCheckSum(strHead));

                                // Rows read by ReadXml are new (Added), so Delete() takes the row
                                // out of Rows, and the header is not sent twice.
                                dsBackup.Tables[0].Rows[0].Delete();

                                // Each record is sent as stored and must be answered by a record
                                // whose checksum verifies. The first bad answer stops the restore,
                                // and the remaining records are never sent.
                                foreach (DataRow dr in dsBackup.Tables[0].Rows)
                                {
                                    if (!SendCommandToFSC(dr[0].ToString()))
                                    {
                                        throw new Exception("Unknown response received from device");
                                    }
                                }

                                // Sent after the last record. SendCommandToFSC takes its reply,
                                // and the wait that follows reads up to the prompt before SORT is
                                // sent.
                                SendCommandToFSC("//");

                                objResultData = objClsCommon.WaitFor(">");

                                SendSortCommandForRestore();
                            }

                            objDatabaseMessage.CardBackupRestoreMessageStatus(iCBRequestId, "Card Restore done successfully...");                            

                            objClsCommon.IsCardRestoreSuccess = true;
                        }
                        else if (strCheck.Contains("CARD/ACCOUNT STORAGE NOT YET DEFINED"))
                        {
                            // Reached when fewer than three zero-count lines were seen. An
                            // undefined-storage reply and any other reply get different statuses,
                            // and nothing is restored in either case.
                            objDatabaseMessage.CardBackupRestoreMessageStatus(iCBRequestId, "Card/Account storage not yet defined");
                        }
                        else
                        {
                            objDatabaseMessage.CardBackupRestoreMessageStatus(iCBRequestId, "FSC Card file is not empty!");
                        }

                        // Menu enable, bye and port close run for all three outcomes of the
                        // summary check.
                        if (objClsCommon.MenuEnabled)
                        {
                            objClsCommon.COMFSCMenuEnable();
                        }

                        objResultData = objClsCommon.SendByeCommand();

                        objClsCommon.ClosePort();
                    }
                    else 
                    {
                        bUpdatePollLog = false;
                    }
                }
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "ConnectSiteForCardRestore(object objParam)");

                objClsCommon.FormatErrrMessage(Ex.Message);

                objDatabaseMessage.CardBackupRestoreMessageStatus(iCBRequestId, Ex.Message);

                objClsCommon.ClosePort();
            }
            finally
            {
                // Writes IsCardRestoreSuccess, which is set only after the restore path completes.
                if (bUpdatePollLog)
                    objDatabaseMessage.UpdatePollLogStatus(objClsCommon.SiteID, objClsCommon.IsCardRestoreSuccess, "RestoreCard");

                objClsCommon.FormatStatusMessage("=== STOP COMMDETAIL LOG ===");
                Thread.CurrentThread.Abort();
            }
        }
        #endregion

        #region SendSortCommandForRestore
        /// <summary>
        /// SendSortCommandForRestore
        /// </summary>
        private void SendSortCommandForRestore()
        {
            try
            {
                // TIMEOUT IS 15 MINS
                objClsCommon.CommPort.ReadTimeout = 900000;

                // SORT runs under the raised timeout, which goes back to CommonClass.iReadTimeout
                // only once the prompt arrives.
                objClsCommon.SendCommand("SORT\r\n");

                objResultData = objClsCommon.WaitFor(">");

                objClsCommon.CommPort.ReadTimeout = CommonClass.iReadTimeout;
            }
            catch(Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "SendSortCommandForRestore");
                // Any failure here, not only a timeout, is rethrown with this message; the
                // original exception is kept only in the log.
                throw new Exception("Waited too long for sort to finish");
            }
        }
        #endregion

        #region SendCommandToFSC
        /// <summary>
        /// SendCommandToFSC
        /// </summary>
        /// <param name="sCommand"></param>
        /// <returns></returns>
        private bool SendCommandToFSC(string sCommand)
        {
            bool bRetVal = false;

            try
            {
                // Sends one line and waits for either the prompt or a line end. Returns true only
                // when the reply is a record string whose checksum verifies after CRLF is removed.
                objClsCommon.SendCommand(sCommand + "\r\n");
                objResultData = objClsCommon.WaitFor(">", "\r\n");
                                
                if (objClsCommon.IsRecordString(objResultData.ToString()) && objClsCommon.IsCheckSumCorrect(objResultData.ToString().Replace("\r\n", string.Empty)))
                {
                    bRetVal = true;
                }
                else
                {
                    bRetVal = false;
                }
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "SendCommandToFSC(string sCommand)");
                throw;
            }

            return (bRetVal);
        }
        #endregion

        #region ConnectFSC
        /// <summary>
        /// ConnectFSC
        /// </summary>
        /// <param name="siteID"></param>
        /// <param name="objport"></param>
        /// <param name="sUserName"></param>
        /// <param name="sType"></param>
        /// <param name="iRequestId"></param>
        /// <param name="sXmlString"></param>
        /// <returns></returns>
        private string ConnectFSC(string siteID, SerialPort objport, string sUserName, string sType, int iRequestId, string sXmlString)
        {
            string strXMLData = string.Empty;

            try
            {
                DataSet ds = new DataSet();

                SqlParameter objParam = new SqlParameter("@vSiteId", SqlDbType.VarChar, 20);
                objParam.Value = siteID;

                // Looks up the site's connection settings. Only the first row is used, and a site
                // with no row makes Rows[0] throw.
                ds = SqlHelper.ExecuteDataset(Connections._ConnString, "stp_GetSiteConnectInfo", new object[] { objParam });

                string strReturn = string.Empty;
                string strRecordType = string.Empty;

                // The mode becomes the record type name passed to the MODEM and COM connectors;
                // TCPIP uses separate backup and restore connectors instead.
                if (sType == "B")
                {
                    strRecordType = "CardBackUp";
                }
                else if (sType == "R")
                {
                    strRecordType = "CardRestore";
                }

                // DefaultConn is compared trimmed and upper-cased, so values such as com or Modem
                // also match. Any other value, including an empty one, throws as an unconfigured
                // site.
                switch (ds.Tables[0].Rows[0]["DefaultConn"].ToString().ToUpper().Trim())
                {
                    case "MODEM":
                        strReturn = objClsConnections.ConnectToSiteFscPhone(objport, ds.Tables[0].Rows[0], siteID, sUserName, strRecordType);
                        break;

                    case "COM":
                        strReturn = objClsConnections.connectToFSCCOM(objport, ds.Tables[0].Rows[0], siteID, sUserName, strRecordType);
                        break;

                    case "TCPIP":
                        // An sType other than B or R leaves strReturn empty, which the callers
                        // treat as not connected.
                        if (sType == "B")
                        {
                            strReturn = objClsConnections.ConnectToFSCTCPForCardBackup(ds.Tables[0].Rows[0], siteID, iRequestId, sUserName);
                        }
                        else if (sType == "R")
                        {
                            strReturn = objClsConnections.ConnectToFSCTCPForCardRestore(ds.Tables[0].Rows[0], siteID, iRequestId, sUserName, sXmlString);
                        }
                        break;

                    default:
                        throw new Exception("Site has not been configured. Check connection info");
                }

                strXMLData = strReturn;
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "ConnectFSC(string siteID, SerialPort objport, string sUserName, string sType, int iRequestId, string sXmlString)");
                throw;
            }

            // The callers test only whether this result is empty.
            return (strXMLData);
        }
        #endregion

    }
}
