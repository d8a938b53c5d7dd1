/*
 * Runs backup and restore of a remote site's record set, and backs up the SQL Server database.
 * SiteBackupFromRestoreToFSC reads a request's parameters and starts a worker thread chosen by a
 * one-letter mode. The backup and restore workers open a link through ConnectFSC, then exchange
 * checksummed text records through the shared objClsCommon (port, site ID, success flags) and post
 * progress per request ID through objDatabaseMessage. A backup writes the records into XML with a
 * version header, and a restore replays that XML only when the site's version matches.
 * TakeDatabaseBackup writes a dated .bak file and then sets a settings flag.
 */
using System;
using System.Data;
using System.Xml;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Configuration;
using DataBaseLayer;
using System.IO.IsolatedStorage;
using System.Threading;
using System.Data.SqlClient;

namespace ServiceEngine
{
    /// <summary>
    /// Workers started from one instance run on that same instance, so they all share its
    /// objClsCommon and objResultData.
    /// </summary>
    class SiteBackupRestore
    {
        #region "Constructor"
        public SiteBackupRestore()
        { }
        #endregion

        #region "Declarations"
        /// <summary>
        /// ConnectFSC uses this to open the modem, serial or TCP link for a site.
        /// </summary>
        Connections objClsConnections = new Connections();
        #region " Establish Connection "
        /// <summary>
        /// Every send, wait, checksum check and port close goes through this object, and it carries
        /// the port, site ID and success flags between methods.
        /// </summary>
        private CommonClass objClsCommon = new CommonClass();
        private DatabaseMessage objDatabaseMessage = new DatabaseMessage();
        /// <summary>
        /// Each WaitFor call overwrites this, so it only ever holds the last response read.
        /// </summary>
        private StringBuilder objResultData = new StringBuilder();
        StringBuilder finalMessage = new StringBuilder();

        /// <summary>
        /// This is write-only, so a caller can swap in a CommonClass that is already set up; the
        /// parameterless ConnectSiteForSiteBackup relies on that for the port, site and user name.
        /// </summary>
        public CommonClass CLSCommon
        {
            set { objClsCommon = value; }
        }
        #endregion
        #endregion

        #region "Procedures"

        #region "Private Procedures"

        /// <summary>
        /// Expects a SqlParameter[] of at least 35 entries and copies positions 6, 7, 8, 9, 27, 33
        /// and 34 into a fresh seven-slot array. Workers then read site, user and request ID from
        /// slots 0, 1 and 3, so the slot order must not change. For example, if position 8 holds
        /// "B", a backup thread is started with the copied array.
        /// </summary>
        public void SiteBackupFromRestoreToFSC(object objInputParams)
        {
            try
            {
                SqlParameter[] objParam = new SqlParameter[7];
                SqlParameter[] objInParam = (SqlParameter[])objInputParams;

                objParam[0] = new SqlParameter("@vSiteId", SqlDbType.VarChar, 3);
                objParam[0].Value = objInParam[6].Value.ToString();

                objParam[1] = new SqlParameter("@vUserId", SqlDbType.VarChar, 30);
                objParam[1].Value = objInParam[7].Value.ToString();

                objParam[2] = new SqlParameter("@cBackupOrRestore", SqlDbType.Char, 1);
                objParam[2].Value = objInParam[8].Value.ToString();

                objParam[3] = new SqlParameter("@iRequestId", SqlDbType.Int, 1);
                // The value is stored as a string; ConnectSiteForRestore and ConnectSiteForBackup
                // turn it back into an int with Convert.ToInt32.
                objParam[3].Value = objInParam[9].Value.ToString();

                objParam[4] = new SqlParameter("@iSBRRPollId", objInParam[27].Value);
                objParam[5] = new SqlParameter("@vLogDate", objInParam[33].Value);
                objParam[6] = new SqlParameter("@vEmailLog", objInParam[34].Value);


                if (objParam[0].Value != DBNull.Value && objParam[1].Value != DBNull.Value && objParam[2].Value != DBNull.Value)
                {
                    // The mode letter picks the worker: B for backup, R for restore, L for log
                    // collection. Any other letter starts no thread.
                    switch (objParam[2].Value.ToString())
                    {
                        case "B":
                            Thread objThreadForBackup = new Thread(new ParameterizedThreadStart(ConnectSiteForBackup));
                            objThreadForBackup.Start(objParam);
                            break;
                        case "R":
                            Thread objThreadRestore = new Thread(new ParameterizedThreadStart(ConnectSiteForRestore));
                            objThreadRestore.Start(objParam);
                            break;
                        case "L":
                            Log objLog = new Log();
                            // Log collection receives the same seven-slot array, so it sees the
                            // same positions as the other two workers.
                            Thread objThreadLog = new Thread(new ParameterizedThreadStart(objLog.GetLogFilesToTroubleShoot));
                            objThreadLog.Start(objParam);
                            break;
                    }
                }
            }
            catch (Exception exe)
            {
                ExceptionLogging.SaveExceptionToLogXML(exe, "SiteBackupRestore", "SiteBackupFromRestoreToFSC(object objInputParams)", 0);
               
               
            }
            finally
            { Thread.CurrentThread.Abort(); }
        }

        /// <summary>
        /// Connects To FSC based on info from database & restores the saved System Backup information 
        /// </summary>
        /// <example>
        /// <code>
        /// Thread objThread = new Thread(new ParameterizedThreadStart(ConnectSiteForRestore));
        /// objThread.Start(SqlParameters);
        /// </code>
        /// </example>
        private void ConnectSiteForRestore(object objParam)
        {
            // Object to Find Serial Port
            SerialPort sPort = new SerialPort();
            // This is declared outside the try so the catch can post the error against the
            // request. It stays 0 if reading the parameters fails.
            int iRequestId = 0;
            // This becomes false only when ConnectFSC returns an empty session ID. Exceptions
            // leave it true, so the poll log is still updated with the current success flag.
            bool IsSiteStartUpSuccessful = true;
            try
            {
                SqlParameter[] objInputParams = (SqlParameter[])objParam;
                // To Get SiteID
                string sSiteID = objInputParams[0].Value.ToString();
                string sUserName = objInputParams[1].Value.ToString();
                //Id of the RequestPoll Table record
                iRequestId = Convert.ToInt32(objInputParams[3].Value);
                // Slot 1 is an XML output parameter that the stored procedure fills with the saved
                // backup document, or with DBNull when the site has none.
                SqlParameter[] objParameters = new SqlParameter[2];

                objParameters[0] = new SqlParameter("@vSiteId", sSiteID);
                objParameters[1] = new SqlParameter("@xBackupFile", SqlDbType.Xml, 1);
                objParameters[1].Direction = ParameterDirection.Output;

                //To get BAckUp Info
                SqlHelper.ExecuteScalar(Connections._ConnString, CommandType.StoredProcedure, "stp_GetSiteBackupXml", objParameters);
                // With no saved backup nothing is sent to the site, but the finally block still
                // updates the poll log.
                if (objParameters[1].Value != System.DBNull.Value)
                {
                    objDatabaseMessage.SiteRestoreMessageStatus(iRequestId, "Connecting To the Site");
                    objClsCommon.CommPort = sPort;
                    objClsCommon.SiteID = sSiteID;
                    string version=string.Empty;
                    // The XML is passed along because the TCP restore path in ConnectFSC takes it.
                    // An empty return means no session was opened.
                    if (ConnectFSC(sSiteID, sPort, sUserName, "R", iRequestId, objParameters[1].Value.ToString()) != string.Empty)
                    {
                        objDatabaseMessage.SiteRestoreMessageStatus(iRequestId, "Connected...Doing Site Restore process...");
                        // The site's version is read before parsing, so it can be compared with
                        // the FSCAppVersion header written by SendSiteBackupCommand.
                        version=GetVersion();
                        StringReader objXmlReader = new StringReader(objParameters[1].Value.ToString());

                        DataSet objFSCProceduresDataSet = new DataSet();

                        //To Read Sbr XML
                        objFSCProceduresDataSet.ReadXml(objXmlReader);
                        // The code reads table 0 for the version column and table 1 for the Record
                        // values, with each record in column 0 and in document order.
                        if (objFSCProceduresDataSet.Tables.Count>0 && objFSCProceduresDataSet.Tables[0].Rows.Count>0)
                        {
                            // The match is exact after trimming. For example, "3.1" against "3.10"
                            // fails and the restore is refused.
                            if(version.Equals(objFSCProceduresDataSet.Tables[0].Rows[0]["FSCAppVersion"].ToString().Trim()))
                            {
                                // The first record is turned into the restore command: the text
                                // before its first '/', then '/', then a freshly computed
                                // checksum. For example, "ABC/xyz" becomes "SYSRESTORE ABC/"
                                // followed by CalculateCheckSum("SYSRESTORE ABC/").
                                string sRecord = "SYSRESTORE " + objFSCProceduresDataSet.Tables[1].Rows[0][0].ToString().Split('/')[0] + "/";
                                SendCommandToFSC(sRecord + objClsCommon.CalculateCheckSum(sRecord));
                                // Rows loaded by ReadXml are in the Added state, so Delete removes
                                // this row at once and the loop below starts at the second record.
                                objFSCProceduresDataSet.Tables[1].Rows[0].Delete();

                                // Each remaining record is sent exactly as stored, with its own
                                // checksum. The first reply that fails the check stops the replay,
                                // and the records after it are never sent.
                                foreach (DataRow dr in objFSCProceduresDataSet.Tables[1].Rows)
                                {
                                    //To Send Records
                                    if (SendCommandToFSC(dr[0].ToString()) == false)
                                        throw new Exception("Unknown response received from device");
                                }

                                // "//" is the same marker that ends the record stream during a
                                // backup, so it closes the replay.
                                objClsCommon.SendCommand("//");
                            }
                            else
                            {
                                throw new Exception("FSC software version is not matching with backup file version");
                            }
                        }
                        // The success flag is set before the status and poll-log updates so that
                        // the finally block reports it.
                        objClsCommon.IsSysRestoreSuccess = true;

                        objDatabaseMessage.SiteRestoreMessageStatus(iRequestId, "Site Restore done successfully...");
                        objClsCommon.ClosePort();
                        objFSCProceduresDataSet.Dispose();
                    }
                    else
                    {
                        // Clearing this flag makes the finally block skip the poll-log update when
                        // no session was opened.
                        IsSiteStartUpSuccessful = false;
                    }

                 }
            }
            catch (Exception exe)
            {
                ExceptionLogging.SaveExceptionToLogXML(exe, "SiteBackupRestore", "ConnectSiteForRestore(object objParam)", 0);
                // The exception text becomes the request's visible status, and the port is closed
                // so the next request can reopen it.
                objDatabaseMessage.SiteRestoreMessageStatus(iRequestId, exe.Message);
                objClsCommon.FormatErrrMessage(exe.Message.ToString());
                objClsCommon.ClosePort();
            }
            finally
            {
                if (IsSiteStartUpSuccessful)
                {
                    objDatabaseMessage.UpdatePollLogStatus(objClsCommon.SiteID, objClsCommon.IsSysRestoreSuccess, "RestoreSystem");
                }
                objClsCommon.FormatStatusMessage("=== STOP COMMDETAIL LOG ===");
                // The worker thread always ends here, after the poll log and the closing log line
                // are written.
                Thread.CurrentThread.Abort();
            }
        }

        /// <summary>
        /// Sends Command to FSC
        /// </summary>
        /// <param name="sCommand"></param>
        /// <returns></returns>
        private bool SendCommandToFSC(string sCommand)
        {
            bool blnResponse = false;
            try
            {
                // A CRLF is added to every command, and the reply is read up to the prompt or the
                // end of the line.
                objClsCommon.SendCommand(sCommand + "\r\n");
                objResultData = objClsCommon.WaitFor(">", "\r\n");

                // The result is true only when the reply is a record string and its checksum
                // matches once the CRLFs are removed. A false result is left for the caller to act
                // on, while exceptions are logged and rethrown.
                if (objClsCommon.IsRecordString(objResultData.ToString()) == true && objClsCommon.IsCheckSumCorrect(objResultData.ToString().Replace("\r\n", string.Empty)) == true)
                    blnResponse = true;
                else
                    blnResponse = false;

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "SiteBackupRestore", "SendCommandToFSC(string sCommand)", 0);

                throw;
            }
            return blnResponse;
        }


        /// <summary>
        /// Connects To FSC based on info from database & retrives System Backup information 
        /// </summary>
        /// <example>
        /// <code>
        /// Thread objThread = new Thread(new ParameterizedThreadStart(ConnectSiteForBackup));
        /// objThread.Start(SqlParameters);
        /// </code>
        /// </example>
        private void ConnectSiteForBackup(object objParam)
        {

            //Object to Find Serial Port
            SerialPort objPort = new SerialPort();
            // As in the restore worker, this stays 0 until the parameters are read, so early
            // failures are posted against request 0.
            int iRequestId = 0;
            bool IsSiteStartUpSuccessful = true;
            try
            {
                SqlParameter[] objInputParams = (SqlParameter[])objParam;
                // To Get SiteID
                string sSiteID = objInputParams[0].Value.ToString();
                string sUserName = objInputParams[1].Value.ToString();
                iRequestId = Convert.ToInt32(objInputParams[3].Value);

                // The backup worker posts "Connecting" before connecting, whereas the restore
                // worker first checks that a saved backup exists.
                objDatabaseMessage.SiteBackupMessageStatus(iRequestId, "Connecting To the Site");

                objClsCommon.CommPort = objPort;
                objClsCommon.SiteID = sSiteID;

                // An empty XML string is passed because only the TCP restore path uses it.
                if (ConnectFSC(sSiteID, objPort, sUserName, "B", iRequestId, string.Empty) != string.Empty)
                {
                    objDatabaseMessage.SiteBackupMessageStatus(iRequestId, "Connected...Doing Site Backup process...");
                    SendSiteBackupCommand(sUserName);
                    // The flag is set only after SendSiteBackupCommand returns. Any failure inside
                    // it jumps to the catch and leaves the flag as it was.
                    objClsCommon.IsSysBackupSuccess = true;
                    objDatabaseMessage.SiteBackupMessageStatus(iRequestId, "Site Backup done successfully...");
                    objClsCommon.ClosePort();
                }
                else
                {
                    // An empty session ID means no connection was opened, so the poll-log update
                    // in finally is skipped.
                    IsSiteStartUpSuccessful = false;
                }
               
            }
            catch (Exception exe)
            {
                ExceptionLogging.SaveExceptionToLogXML(exe, "SiteBackupRestore", "ConnectSiteForBackup(object objParam)", 0);
                objDatabaseMessage.SiteBackupMessageStatus(iRequestId, exe.Message);
                objClsCommon.FormatErrrMessage(exe.Message.ToString());
                objClsCommon.ClosePort();
               
            }
            finally
            {
                if (IsSiteStartUpSuccessful)
                {
                    objDatabaseMessage.UpdatePollLogStatus(objClsCommon.SiteID, objClsCommon.IsSysBackupSuccess, "BackupSystem");
                }
                objClsCommon.FormatStatusMessage("=== STOP COMMDETAIL LOG ===");
                // The worker thread always ends here, as ConnectSiteForRestore does.
                Thread.CurrentThread.Abort();
            }
        }
        /// <summary>
        /// Takes Site Backup from the connected FSC and saves it as XML
        /// </summary>
        /// <param name="sUserName">user performing backup</param>
        private void SendSiteBackupCommand(string sUserName)
        {
            // XML String in IO object
            StringWriter objWriter = new StringWriter();
            // The document is built in memory: a SiteBackup root holding one FSCAppVersion element
            // followed by Record elements, in the layout ConnectSiteForRestore reads back.
            XmlTextWriter objXmltextWriter = new XmlTextWriter(objWriter);

            try
            {
                objXmltextWriter.WriteStartDocument();
                objXmltextWriter.WriteStartElement("SiteBackup");
                //To create XML Header
                string version = GetVersion();
                objXmltextWriter.WriteElementString("FSCAppVersion", version);


                objClsCommon.SendCommand("SYSBACKUP\r\n");
                System.Threading.Thread.Sleep(2000); //PVCS 7845 Changes added to make the code work
                objResultData = objClsCommon.WaitFor("\r\n");
                // The reply is split on line breaks and the text before the first break is
                // dropped. For example, "SYSBACKUP\r\nREC1/cs\r\n" gives "REC1/cs".
                string sTemp = objResultData.ToString().Replace("\r\n", "|").Split('|')[1];

                if (objClsCommon.IsCheckSumCorrect(sTemp) != true)
                    throw new Exception("Checksum is incorrect");

                objXmltextWriter.WriteElementString("Record", sTemp);
                // Sending a bare carriage return acknowledges each record; the next record is read
                // only after this.
                objClsCommon.SendCommand("\r");

                // The loop reads one line or prompt at a time until the end marker or a prompt
                // arrives. Lines of two characters or fewer are skipped without an
                // acknowledgement.
                while (true)
                {
                    objResultData = objClsCommon.WaitFor("\r\n", ">");
                    sTemp = objResultData.ToString().Replace("\r\n", string.Empty);
                    // The checksum is checked only on real record lines. Short lines and replies
                    // ending in the prompt are not checked.
                    if (sTemp.Length > 2 && objResultData.ToString().EndsWith(">") == false)
                    {
                        if (objClsCommon.IsCheckSumCorrect(sTemp) == false) throw new Exception("Checksum is incorrect");
                    }

                    // "//" or a trailing ">" ends the stream without writing that line. For
                    // example, "//\r\n" trims to "//", is under three characters, skips the
                    // checksum check and breaks here.
                    if (objResultData.ToString().Contains("//") || objResultData.ToString().EndsWith(">"))
                        break;
                    else if (objResultData.ToString().EndsWith("\r\n"))
                    {
                        if (sTemp.Length > 2)
                        {
                            objXmltextWriter.WriteElementString("Record", sTemp);
                            objClsCommon.SendCommand("\r");
                        }
                    }
                }
                objXmltextWriter.WriteEndElement();
                objXmltextWriter.WriteEndDocument();
                StringBuilder objBackupXMLString = new StringBuilder(objWriter.ToString());
                // The finished XML is handed on for storage under the current site ID and user.
                // The port is left open for the caller to close.
                objClsCommon.SaveBackupXMLFile(objClsCommon.SiteID, objBackupXMLString, sUserName);
            }
            catch (Exception exe)
            {
                ExceptionLogging.SaveExceptionToLogXML(exe, "SiteBackupRestore", "SendSiteBackupCommand(string sUserName)", 0);


                throw;
            }
        }


        /// <summary>
        /// Break SiteBackup Process.
        /// </summary>
        private void BreakProcessForSiteBackup()
        {
            try
            {
                // Ctrl-C interrupts the running process, the wait for ">" waits for the prompt,
                // and then the session is closed with the bye command, whose reply replaces
                // objResultData.
                objClsCommon.SendCommand(CommonClass.sCmdCtrlC);
                objResultData = objClsCommon.WaitFor(">");
                objResultData = objClsCommon.SendByeCommand();
            }
            catch (Exception exe)
            {
                ExceptionLogging.SaveExceptionToLogXML(exe, "SiteBackupRestore", "BreakProcessForSiteBackup()", 0);


                throw;
            }
        }

        /// <summary>
        /// A method to get version from FSC
        /// </summary>
        private string GetVersion()
        {
            try
            {
                objClsCommon.SendCommand("SHOW VERSION\r\n");
                objResultData = objClsCommon.WaitFor(">");
                // The command text, the line breaks and the "R>" and "L>" prompts are stripped.
                // For example, "SHOW VERSION\r\n3.1\r\nR>" gives "3.1". Backup and restore both
                // use this, so the two strings are stripped the same way.
                string version=objResultData.ToString().Replace("SHOW VERSION","").Replace("\r\n","").Replace("R>","").Replace("L>","").Trim();
                return version;
            }
            catch (Exception exe)
            {
                ExceptionLogging.SaveExceptionToLogXML(exe, "SiteBackupRestore", "GetVersion()", 0);


              
                throw;
            }
        }
        
        #endregion

     

        #region " Private Procedure "

        //Gets retries from EventMaster
        private int GetRetries(int iPollId)
        {
            try
            {
                SqlParameter objSqlParam;
                SqlParameter[] objerParam = new SqlParameter[2];
                objerParam[0] = new SqlParameter("@iPollId", iPollId);

                // The output parameter is named @iRetires, so the stored procedure's parameter
                // must use that same spelling.
                objSqlParam = new SqlParameter("@iRetires", SqlDbType.Int, 2);
                objSqlParam.Direction = ParameterDirection.Output;
                objerParam[1] = objSqlParam;

                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_GetRetriesFromEventMaster", objerParam);
                // If the procedure leaves the output as DBNull, Convert.ToInt32 throws, and the
                // catch logs and rethrows it.
                return Convert.ToInt32(objSqlParam.Value);
            }
            catch (Exception exe)
            {
                ExceptionLogging.SaveExceptionToLogXML(exe, "SiteBackupRestore", "GetRetries(int iPollId)", 0);


                throw;
            }
        }

         #endregion

        #region "Public Procedure"

        /// <summary>
        /// Connect Site To FSC
        /// </summary>
        /// <param name="siteID"></param>
        /// <param name="objport"></param>
        /// <param name="sUserName"></param>
        /// <param name="sType"></param>
        /// <param name="iRequestId"></param>
        /// <param name="sXmlString"></param>
        /// <returns></returns>
        private string ConnectFSC(string siteID, SerialPort objport, string sUserName, string sType, int iRequestId,string sXmlString)
        {
            try
            {
                DataSet objInputDataSet = new DataSet();

                SqlParameter objParam = new SqlParameter("@vSiteId", SqlDbType.VarChar, 20);
                objParam.Value = siteID;

                // Only the first row of the returned table is used. A site with no row makes
                // Rows[0] throw, which is logged and rethrown.
                objInputDataSet = SqlHelper.ExecuteDataset(Connections._ConnString, "stp_GetSiteConnectInfo", objParam);

                //calling connection procedures
                string SsessionID = string.Empty;
                string FailureMessage = string.Empty;
                // The failure label passed to the modem and COM connectors is set only for modes B
                // and R; any other mode passes an empty string.
                if (sType == "B")
                    FailureMessage = "SiteBackUP";
                else if (sType == "R")
                    FailureMessage = "SiteRestore";

                // DefaultConn is compared after upper-casing and trimming, so " tcpip" selects the
                // TCP case. Any value not listed throws as unconfigured.
                switch (objInputDataSet.Tables[0].Rows[0]["DefaultConn"].ToString().ToUpper().Trim())
                {
                    case "MODEM":
                        SsessionID = objClsConnections.ConnectToSiteFscPhone(objport, objInputDataSet.Tables[0].Rows[0],
                            siteID, sUserName, FailureMessage);
                        break;
                    case "COM":
                        SsessionID = objClsConnections.connectToFSCCOM(objport, objInputDataSet.Tables[0].Rows[0],
                            siteID, sUserName, FailureMessage);
                        break;
                    case "TCPIP":
                        // TCP connections ignore the serial port and pick the restore or backup
                        // connector by mode. For any other mode the session ID stays empty, which
                        // callers treat as a failed connection.
                        if(sType=="R")
                            SsessionID = objClsConnections.ConnectToFSCTCPForSiteRestore(objInputDataSet.Tables[0].Rows[0],
                            siteID, iRequestId, sUserName, sXmlString);
                        else if(sType=="B")
                            SsessionID = objClsConnections.ConnectToFSCTCPForSiteBackup(objInputDataSet.Tables[0].Rows[0],
                            siteID, iRequestId, sUserName);
                        break;
                    default:
                        throw new Exception("Site has not been configured. Check connection info");
                }
                // Callers test this against the empty string to decide whether the site is
                // connected.
                return SsessionID;
            }
            catch (Exception exe)
            {
                ExceptionLogging.SaveExceptionToLogXML(exe, "SiteBackupRestore", "ConnectFSC(string siteID, SerialPort objport, string sUserName, string sType, int iRequestId, string sXmlString)", 0);


                throw;
            }
        }

        /// <summary>
        /// Takes System Backup over the given port for the given site
        /// </summary>
        public void ConnectSiteForSiteBackup(SerialPort objSerialPort, string sSiteId, string sUserName)
        {
            try
            {
                // The caller must already hold an open session on this port. No connect, success
                // flag, status message or port close happens here.
                objClsCommon.CommPort = objSerialPort;
                objClsCommon.SiteID = sSiteId;

                SendSiteBackupCommand(sUserName);

            }
            catch (Exception exe)
            {
                ExceptionLogging.SaveExceptionToLogXML(exe, "SiteBackupRestore", "ConnectSiteForSiteBackup(SerialPort objSerialPort, string sSiteId, string sUserName)", 0);


                throw;
            }
        }


        /// <summary>
        /// Takes System Backup over the already configured connection
        /// </summary>
        public void ConnectSiteForSiteBackup()
        {
            try
            {
                // The port, site ID and user name must already be in objClsCommon, for example
                // through the CLSCommon setter.
                SendSiteBackupCommand(objClsCommon.UserName);

            }
            catch (Exception exe)
            {
                ExceptionLogging.SaveExceptionToLogXML(exe, "SiteBackupRestore", "ConnectSiteForSiteBackup()", 0);


                throw;
            }
        }
        #endregion

        #region "Take Database Backup Code"
        public void TakeDatabaseBackup(object objInputParam)
        {
            try
            {
                // The folder name is the year followed by two-digit month and day under
                // DBBackUpPath. A missing DBBackUpPath setting makes ToString throw.
                string sPath = ConfigurationManager.AppSettings["DBBackUpPath"].ToString() + "\\" + DateTime.Now.Year + DateTime.Now.ToString("MM") + DateTime.Now.ToString("dd"); ;
                string sFileName = string.Empty;
                if (!Directory.Exists(sPath)) Directory.CreateDirectory(sPath);

                DataSet objSqlDs = new DataSet();
                objSqlDs = GetSystemName();
                // The SYSTEM_TYPE of the first row picks the file prefix. An earlier backup from
                // the same day is renamed with a time-of-day suffix so the new backup does not
                // overwrite it.
                if (objSqlDs.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                    sFileName = "\\PhoenixSQL_" + DateTime.Now.ToString("MM_dd_yyyy") + ".bak";
                    if (File.Exists(sPath + sFileName))
                    {
                        File.Move(sPath + sFileName, sPath + "\\PhoenixSQL_" + DateTime.Now.ToString("MM_dd_yyyy_HH_mm_ss") + ".bak");
                    }
                }
                else if (objSqlDs.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    sFileName = "\\PhoenixSQLLite_" + DateTime.Now.ToString("MM_dd_yyyy") + ".bak";
                    if (File.Exists(sPath + sFileName))
                    {
                        File.Move(sPath + sFileName, sPath + "\\PhoenixSQLLite_" + DateTime.Now.ToString("MM_dd_yyyy_HH_mm_ss") + ".bak");
                    }
                }

                string sConnectionStringForSQLServer = Connections._ConnString;
                string sIP;
                string sDatabaseName;
                string sUserName;
                string sPassword;

                // The connection string is split on ';' and read by position, with each value
                // taken after the first '='. For example, a second part "Database=Main" gives the
                // database name "Main".
                string[] sConnectionString = sConnectionStringForSQLServer.Split(';');

                sIP = sConnectionString[0].Substring(sConnectionString[0].IndexOf('=') + 1, sConnectionString[0].Length - (sConnectionString[0].IndexOf('=') + 1));
                sDatabaseName = sConnectionString[1].Substring(sConnectionString[1].IndexOf('=') + 1, sConnectionString[1].Length - (sConnectionString[1].IndexOf('=') + 1));
                sUserName = sConnectionString[2].Substring(sConnectionString[2].IndexOf('=') + 1, sConnectionString[2].Length - (sConnectionString[2].IndexOf('=') + 1));
                sPassword = sConnectionString[3].Substring(sConnectionString[3].IndexOf('=') + 1, sConnectionString[3].Length - (sConnectionString[3].IndexOf('=') + 1));
                using (SqlConnection connection = new SqlConnection(Connections._ConnString))
                {
                    // The database name and target path go in as parameters, since BACKUP DATABASE
                    // accepts variables for both.
                    String Backup = "BACKUP DATABASE @DatabaseName TO DISK = @BackupPath";
                    using (SqlCommand command = new SqlCommand(Backup, connection))
                    {
                        // A timeout of zero removes the command time limit, so large databases can
                        // finish backing up.
                        command.CommandTimeout = 0;
                        command.Parameters.Add(new SqlParameter("@DatabaseName", sDatabaseName));
                        command.Parameters.Add(new SqlParameter("@BackupPath", sPath + sFileName));
                        connection.Open();
                        command.ExecuteNonQuery();
                        connection.Close();
                    }
                }
              
                // The process waits a fixed 60 seconds after the backup finishes before the flag
                // is set.
                Thread.Sleep(60000);
                // This statement has no WHERE clause, so DBBackup is set to true on every row of
                // Systemsettings.
                String commandString = "UPDATE Systemsettings SET DBBackup = @DBBackup";
                using (SqlConnection connection1 = new SqlConnection(Connections._ConnString))
                {
                    using (SqlCommand command1 = new SqlCommand(commandString, connection1))
                    {
                        connection1.Open();
                        command1.Parameters.Add(new SqlParameter("@DBBackup", true));
                        command1.ExecuteNonQuery();
                        connection1.Close();
                    }
                }
            }
            catch (Exception exe)
            {
                ExceptionLogging.SaveExceptionToLogXML(exe, "SiteBackupRestore", "TakeDatabaseBackup(object objInputParam)", 0);
              
                throw;
            }
            // This is reached only on success; a failure is rethrown from the catch before getting
            // here.
            Thread.CurrentThread.Abort();
        }
        /// <summary>
        /// Returns the output of stp_getSystemType unchanged; TakeDatabaseBackup reads the
        /// SYSTEM_TYPE column of its first row.
        /// </summary>
        public DataSet GetSystemName()
        {
            try
            {
                return
                    SqlHelper.ExecuteDataset(Connections._ConnString,
                   CommandType.StoredProcedure, "stp_getSystemType");
            }
            catch (Exception ex)
            {
                // Any database error reaches the caller unchanged and is not logged here.
                throw;
            }
        }
        #endregion
        #endregion
    }
}
