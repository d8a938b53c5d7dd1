/*
 * Pushes a site's card and account changes from the database to its FSC device and records
 * progress in the database. A public entry point such as CardUpdateIntoFsc or ResendCards copies
 * the needed SqlParameters and starts a worker thread. That worker loads the site's data tables
 * through a stored procedure, connects by modem or COM port (handing TCP/IP sites to Connections),
 * and drives a command dialogue. The dialogue is BACKUP to learn the site name and code, then
 * checksummed UPDATE or RESTORE headers each followed by one record per row, a // prompt and SORT.
 * All port traffic goes through the shared CommonClass, whose CommPort and SiteID must be set
 * before any command is sent, and each reply lands in the shared objResultData buffer. During a
 * card update, records the device refuses are moved into another table and tried again in a later
 * pass.
 */
using System;
using System.Data;
using ServiceEngine;
using System.IO.Ports;
using System.Threading;
using System.Data.SqlClient;
using DataBaseLayer;
using System.Text;


namespace ServiceEngine
{
    /// <summary>
    /// Each instance owns one CommonClass, one Connections and one DatabaseMessage. A thread
    /// started by CardUpdateIntoFsc or ResendCards runs an instance method, so it works on the same
    /// fields as the object that started it and shares its port session.
    /// </summary>
    class CardUpdate
    {
        public static object lockerSitePollwait = new object();

        private Connections objConnection = new Connections();
        private CommonClass objClsCommon = new CommonClass();
        private StringBuilder finalMessage = new StringBuilder();
        private DatabaseMessage objDatabaseMessage = new DatabaseMessage();
        /// <summary>
        /// Reply buffer shared by every method here. BACKUP empties it and appends to it line by
        /// line, while most other calls replace it with the StringBuilder that WaitFor or
        /// SendByeCommand returns. After each exchange it therefore holds the reply to the latest
        /// command.
        /// </summary>
        private StringBuilder objResultData = new StringBuilder();

        /// Added to set commclass for changes done for dll
        public CommonClass CLSCommon
        {
            // Swaps in the CommonClass used for every port, status and database call that follows.
            // The parameterless ConnectSiteForCardUpdate relies on this instance already carrying
            // CommPort and SiteID.
            set
            {
                objClsCommon = value;
            }
        }

        /// <summary>
        /// Call new thread for Update Card Process.
        /// </summary>
        /// <param name="objInputParam"></param>
        public void CardUpdateIntoFsc(object objInputParam)
        {
            // Builds a four-entry array for the worker thread. The worker reads entries 0 to 2 as
            // update id, site id and user name.
            SqlParameter[] objParams = new SqlParameter[4];

            // The cast and the ToString and index calls below run before the try. A non-array
            // argument, a null Value or an array shorter than 27 entries therefore throws to the
            // caller instead of being logged.
            SqlParameter[] objInput = (SqlParameter[])objInputParam;
            objParams[0] = new SqlParameter("@iCardUpdateId", SqlDbType.Int, 4);
            objParams[0].Value = objInput[0].Value.ToString();

            objParams[1] = new SqlParameter("@vSiteId", SqlDbType.VarChar, 20);
            objParams[1].Value = objInput[1].Value.ToString();

            objParams[2] = new SqlParameter("@vUserName", SqlDbType.VarChar, 30);
            objParams[2].Value = objInput[2].Value.ToString();

            // Entry 26's Value is passed as it is, without ToString, so SqlParameter infers the
            // parameter type from that value.
            objParams[3] = new SqlParameter("@vCUSRPollId", objInput[26].Value);

            try
            {
                if (objParams[0].Value != System.DBNull.Value && objParams[1].Value != System.DBNull.Value)
                {
                    // The dialogue runs on its own thread, so this method returns without waiting
                    // for the site to answer.
                    Thread cardupdateThread = new Thread(new ParameterizedThreadStart(ConnectSiteForCardUpdate));
                    cardupdateThread.Start(objParams);
                }
            }
            catch (Exception Ex)
            {

                ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "CardUpdateIntoFsc(object objInputParam)", 0);
            }
            finally
            {
                // Abort is raised on the thread that called this method, so that thread ends here
                // both after the worker has been started and after an error has been logged.
                Thread.CurrentThread.Abort();
            }
        }

        /// Update all Single Card and Account to FSC first.
        /// On successful updation all records it will update all Driver and Vehicle Card and Account.
        private void ConnectSiteForCardUpdate(object objParams)
        {
            // Stays 0 until the id is parsed below, so a failure before that point reports its
            // status message against update id 0.
            int iCardUpdateID = 0;

            // This new port object is passed both to the connect call and to CommonClass.CommPort,
            // so the connection and the later commands use the same port.
            SerialPort objSerialPort = new SerialPort();


            // Only the TCPIP branch clears this flag, which keeps the finally block from writing
            // the poll log status for that path.
            bool commcallupdate = true;

            //Create Blank DataSet to hold data comming from SP
            DataSet dsCUToFSC = new DataSet();
            try
            {
                SqlParameter[] objInputParam = (SqlParameter[])objParams;
                string sUserName = objInputParam[2].Value.ToString();
                SqlParameter[] objParamsCU = new SqlParameter[1];
                objParamsCU[0] = new SqlParameter("@vSiteId", Convert.ToString(objInputParam[1].Value));

                objParamsCU[0].Value = Convert.ToString(objInputParam[1].Value);

                // The result needs at least seven tables. Table 0 row 0 holds the connection
                // details. Tables 5 and 6 hold the single accounts and cards sent as deletes.
                // Tables 1 and 2 hold the accounts and cards restored under RESTORE. Tables 3 and
                // 4 hold the driver accounts and cards sent under UPDATE.
                dsCUToFSC = SqlHelper.ExecuteDataset(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateCardIntoFSC", objParamsCU);

                DataRow dtConnectionInfo;
                // Rows[0] throws when table 0 is empty; the outer catch then turns the exception
                // text into the status message.
                dtConnectionInfo = dsCUToFSC.Tables[0].Rows[0];

                iCardUpdateID = Convert.ToInt32(objInputParam[0].Value);
                // Progress is reported through CardUpdateMessageStatus at each stage: connecting,
                // connected, done, or the exception text on failure.
                objDatabaseMessage.CardUpdateMessageStatus(iCardUpdateID, "Connecting To the Site");

                //Set Connection Intormation Const for CommPort
                objClsCommon.CommPort = objSerialPort;
                // SiteID is set before connecting, so the status updates during the passes and the
                // poll log update in the finally block carry the site even when a later step
                // fails.
                objClsCommon.SiteID = Convert.ToString(objInputParam[1].Value);
                string[] sSiteNameandCode = new string[2];

                ///This 'strMessage' will be used in following logic
                string strMessage = "";
                string type = "CardUpdate";

                try
                {
                    // DefaultConn is trimmed and upper-cased, so a value such as " com " still
                    // selects the COM branch. Any other value reaches the default branch and
                    // throws.
                    switch (dtConnectionInfo["DefaultConn"].ToString().Trim().ToUpper())
                    {
                        case "MODEM":
                            ///This 'strMessage' contains a message connecting to site was successful or not.
                            strMessage = objConnection.ConnectToSiteFscPhone(objSerialPort, dtConnectionInfo, Convert.ToString(objInputParam[1].Value), objInputParam[2].Value.ToString(), type);
                            break;
                        case "COM":
                            ///This 'strMessage' contains a message connecting to site was successful or not.
                            strMessage = objConnection.connectToFSCCOM(objSerialPort, dtConnectionInfo, Convert.ToString(objInputParam[1].Value), objInputParam[2].Value.ToString(), type);
                            break;
                        case "TCPIP":
                            ///Not need to use an additional parameter here
                            commcallupdate = false;
                            // The TCP/IP call receives the whole data set and the update id and
                            // runs its own dialogue. The return skips every step below, but the
                            // finally block still logs the stop line and aborts the thread.
                            objConnection.ConnectToFSCTCPForCardUpdate(dtConnectionInfo, Convert.ToString(objInputParam[1].Value), iCardUpdateID, dsCUToFSC, string.Empty);
                            return;
                        default:
                            throw new Exception("Site has not been configured. Check connection info");
                    }
                }
                catch (Exception Ex)
                {
                    ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "ConnectSiteForCardUpdate(object objParams)", 0);
                    // Rethrowing sends the error to the outer catch, which logs it a second time
                    // and writes it as the update's status message.
                    throw;
                }

                objDatabaseMessage.CardUpdateMessageStatus(iCardUpdateID, "Connected...Doing Card Update process");

                //Send Back command to the site and get backup value.[Single and Account]
                sSiteNameandCode = SendBackupCommand(dsCUToFSC, iCardUpdateID);

                //Send Update command to the site.[Single and Account]
                SendCardUpdateCommand(dsCUToFSC, sSiteNameandCode);
                // The flag is raised only after BACKUP and all update passes return without
                // throwing. This method never lowers it, so on failure the poll log receives
                // whatever value the shared CommonClass already held.
                objClsCommon.IsCardUpdateSuccess = true;
                objDatabaseMessage.CardUpdateMessageStatus(iCardUpdateID, "Card Update process done successfully");

                //Check for menu enable flag and send command
                if (objClsCommon.MenuEnabled)
                {
                    objClsCommon.COMFSCMenuEnable();
                }

                //Send Bye command
                objResultData = objClsCommon.SendByeCommand();
                // Bye is sent before the port is closed. On the failure path only ClosePort runs.
                objClsCommon.ClosePort();

            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "ConnectSiteForCardUpdate(object objParams)", 0);
                objDatabaseMessage.CardUpdateMessageStatus(iCardUpdateID, Ex.Message);
                // Every failure in the dialogue ends here: the exception is logged, its message
                // becomes the update's status text and is formatted as an error, and the port is
                // closed without a bye.
                objClsCommon.FormatErrrMessage(Ex.Message);
                objClsCommon.ClosePort();
                
            }
            finally
            {
                if (commcallupdate)
                {
                    // Runs after success or failure on the MODEM and COM paths, after an unknown
                    // DefaultConn value, and after any error before the connect step. It reports
                    // IsCardUpdateSuccess for the site under the "UpdateCard" kind.
                    objDatabaseMessage.UpdatePollLogStatus(objClsCommon.SiteID, objClsCommon.IsCardUpdateSuccess, "UpdateCard");
                }

                objClsCommon.FormatStatusMessage("=== STOP COMMDETAIL LOG ===");
                // As in CardUpdateIntoFsc, the worker thread ends by aborting itself once the stop
                // marker has been logged.
                Thread.CurrentThread.Abort();
            }

        }

        /// <summary>
        /// Send BACK command to the site
        /// It will get Back up strings for Single and Account.
        /// </summary>
        /// <param name="dsCUToFSC"></param>
        /// <returns>Site Name and Site ID</returns>
        private string[] SendBackupCommand(DataSet dsCUToFSC)
        {
            // Asks the device for its site name and code, which both the UPDATE and the RESTORE
            // headers embed. When tables 1 to 6 are all empty, nothing is sent and both entries
            // stay null. That is harmless, because every pass in SendCardUpdateCommand also needs
            // rows.
            try
            {
                string[] arrSitenameandcode = new string[2];

                try
                {
                    //if any tables rows are greater than 0
                    if (dsCUToFSC.Tables[1].Rows.Count > 0 || dsCUToFSC.Tables[2].Rows.Count > 0 || dsCUToFSC.Tables[3].Rows.Count > 0 || dsCUToFSC.Tables[4].Rows.Count > 0 || dsCUToFSC.Tables[5].Rows.Count > 0 || dsCUToFSC.Tables[6].Rows.Count > 0)
                    {
                        // Tables 1 to 6 are read without a table count check, so the data set must
                        // hold at least seven tables or this line throws.
                        objClsCommon.SendCommand("BACKUP\r\n");
                        // The buffer is emptied first so the loop sees only this reply. WaitFor
                        // results, each ending at CR LF, are appended until IsRecordString accepts
                        // the text gathered so far.
                        objResultData.Remove(0, objResultData.Length);
                        while (!objClsCommon.IsRecordString(objResultData.ToString()))
                            objResultData.Append(objClsCommon.WaitFor("\r\n"));
                        // CR LF pairs become '|' so that each line is one array entry, and the
                        // record is taken from the second entry. For the text "A\r\nB\r\n" the
                        // array is "A", "B" and an empty entry, so arrParam[1] is "B".
                        string[] arrParam = objResultData.ToString().Replace("\r\n", "|").Split('|');

                        if (objClsCommon.IsCheckSumCorrect(arrParam[1]))
                        {
                            // The record is split on '/': the first part is the site name and the
                            // second is the site code. A record without '/' makes index [1] throw
                            // IndexOutOfRangeException, which both catches log before it is
                            // rethrown.
                            arrSitenameandcode[0] = arrParam[1].Split('/')[0];
                            arrSitenameandcode[1] = arrParam[1].Split('/')[1];

                            if (arrSitenameandcode[1].Equals(string.Empty))
                            {
                                throw new Exception("Define Card/Account record");
                            }

                            // Every lower-case 'e' and 'f' is removed from the code, while 'E' and
                            // 'F' are kept. For a record "ABC/12ef/..." the name is "ABC" and the
                            // code is "12".
                            arrSitenameandcode[1] = arrSitenameandcode[1].Replace("e", "").Replace("f", "");

                            // Ctrl-C follows a good record. The WaitFor(">") after the if-else
                            // then waits for the prompt before the caller sends its first header.
                            objClsCommon.SendCommand(CommonClass.sCmdCtrlC + "\r\n");
                        }
                        else
                        {
                            // On a bad checksum the session is broken off with Ctrl-C, a wait for
                            // the prompt and a bye, and then an exception ends the whole card
                            // update.
                            objClsCommon.SendCommand(CommonClass.sCmdCtrlC + "\r\n");
                            objResultData = objClsCommon.WaitFor(">");
                            objResultData = objClsCommon.SendByeCommand();
                            throw new Exception("Unknown response received from device");
                        }

                        objResultData = objClsCommon.WaitFor(">");
                    }
                }
                catch (Exception Ex)
                {

                    // The inner catch logs and rethrows, and the outer catch logs the same
                    // exception again, so one failure produces two log entries.
                    ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "SendBackupCommand(DataSet dsCUToFSC)", 0);
                    throw;
                }
                return arrSitenameandcode;
            }
            catch (Exception ex)
            {

                ExceptionLogging.SaveExceptionToLogXML(ex, "CardUpdate", "SendBackupCommand(DataSet dsCUToFSC)", 0);
                throw;
            }
        }

        /// <summary>
        /// Send BACK command to the site
        /// It will get Back up strings for Single and Account.
        /// </summary>
        /// <param name="dsCUToFSC"></param>
        /// <param name="iCardUpdateID"></param>
        /// <returns>Site Name and Site ID</returns>
        private string[] SendBackupCommand(DataSet dsCUToFSC, int iCardUpdateID)
        {
            // Performs the same BACKUP exchange as the overload above and is used by the threaded
            // update path. The difference is that when tables 1 to 6 are all empty, it records "No
            // Cards or Accounts available to update" against the update id and returns two nulls.
            try
            {
                string[] arrSitenameandcode = new string[2];

                try
                {
                    //if any tables rows are greater than 0
                    if (dsCUToFSC.Tables[1].Rows.Count > 0 || dsCUToFSC.Tables[2].Rows.Count > 0 || dsCUToFSC.Tables[3].Rows.Count > 0 || dsCUToFSC.Tables[4].Rows.Count > 0 || dsCUToFSC.Tables[5].Rows.Count > 0 || dsCUToFSC.Tables[6].Rows.Count > 0)
                    {
                        objClsCommon.SendCommand("BACKUP\r\n");
                        objResultData.Remove(0, objResultData.Length);
                        while (!objClsCommon.IsRecordString(objResultData.ToString()))
                            objResultData.Append(objClsCommon.WaitFor("\r\n"));
                        string[] arrParam = objResultData.ToString().Replace("\r\n", "|").Split('|');

                        if (objClsCommon.IsCheckSumCorrect(arrParam[1]))
                        {
                            arrSitenameandcode[0] = arrParam[1].Split('/')[0];
                            arrSitenameandcode[1] = arrParam[1].Split('/')[1];

                            if (arrSitenameandcode[1].Equals(string.Empty))
                            {
                                throw new Exception("Define Card/Account record");
                            }

                            arrSitenameandcode[1] = arrSitenameandcode[1].Replace("e", "").Replace("f", "");

                            objClsCommon.SendCommand(CommonClass.sCmdCtrlC + "\r\n");
                        }
                        else
                        {
                            objClsCommon.SendCommand(CommonClass.sCmdCtrlC + "\r\n");
                            objResultData = objClsCommon.WaitFor(">");
                            objResultData = objClsCommon.SendByeCommand();
                            throw new Exception("Unknown response received from device");
                        }

                        objResultData = objClsCommon.WaitFor(">");
                    }
                    else
                    {
                        objDatabaseMessage.CardUpdateMessageStatus(iCardUpdateID, "No Cards or Accounts available to update");
                    }
                }
                catch (Exception Ex)
                {
                    ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "SendBackupCommand(DataSet dsCUToFSC, int iCardUpdateID)", 0);
                    throw;
                }
                return arrSitenameandcode;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "CardUpdate", "SendBackupCommand(DataSet dsCUToFSC, int iCardUpdateID)", 0);
                throw;
            }
        }

        /// Send Update Command to the FSC and Check Respose.
        private void SendCardUpdateCommand(DataSet dsCUToFSC, string[] sSiteNameandCode)
        {
            // Runs up to four passes, each opened by a checksummed header and closed by a //
            // prompt and a SORT. The first sends deletes for tables 5 and 6 under UPDATE, and the
            // second sends restores from tables 1 and 2 under RESTORE. The third sends the driver
            // records of tables 3 and 4 under UPDATE, and the fourth is a last RESTORE pass for
            // rows moved back into tables 1 and 2. A record refused in one pass is copied by
            // MoveRecord into the table the next pass reads.
            try
            {
                //String to send into the site
                string sSitename = sSiteNameandCode[0];
                // Both entries come from SendBackupCommand and are null when no table has rows.
                // Every pass below is guarded by a row count, so the name and code are only used
                // when BACKUP actually ran.
                string sSitecode = sSiteNameandCode[1];

                // Each header is "UPDATE name/code/" or "RESTORE name/code/" followed by
                // CalculateCheckSum of that same prefix, so the checksum covers the command word,
                // the name and the code.
                string sUpdateSinglesAccount = string.Empty;
                string sUpdateSinglesCard = string.Empty;

                string sRestoreSinglesAccount = string.Empty;
                string sRestoreSinglesCard = string.Empty;

                //DataSets to hold Driver card, Vehicle Card, Account and restore data
                if (dsCUToFSC.Tables.Count > 1)
                {
                    //Single -- Update and Restore

                    #region Single Card and Account Process
                    if (dsCUToFSC.Tables[5].Rows.Count > 0 || dsCUToFSC.Tables[6].Rows.Count > 0)
                    {
                        //Single :: Set UPDATE String
                        sUpdateSinglesAccount = "UPDATE " + sSitename + "/" + sSitecode + "/" + objClsCommon.CalculateCheckSum("UPDATE " + sSitename + "/" + sSitecode + "/");
                        
                        //SEND UPDATE COMMAND TO THE FSC
                        if (SendCommandToFsc(sUpdateSinglesAccount))
                        {
                            //SINGLE :: ACCOUNT :: Process of update and restore
                            if (dsCUToFSC.Tables[5].Rows.Count > 0)
                            {
                                #region Single::Account update Process
                                //SINGLE :: Send STRING to FSC for DELETE
                                foreach (DataRow dr in dsCUToFSC.Tables[5].Rows)
                                {
                                    //Single :: Get DELETE STRING - A1
                                    sUpdateSinglesAccount = objClsCommon.MakeStringForDelete(dr, sSitecode);

                                    //SINGLE :: SEND DELETE STRING to FSC                                    
                                    SendCommandToFsc(sUpdateSinglesAccount);
                                    
                                    // This delete loop, unlike the restore loops, ignores the
                                    // result of SendCommandToFsc, so the account status update
                                    // runs for every row of table 5.
                                    SqlParameter[] objParam = new SqlParameter[2];
                                    objParam[0] = new SqlParameter("@vActNum", dr[0].ToString());
                                    objParam[1] = new SqlParameter("@vSysActNum", objClsCommon.SiteID);

                                    // Start followed at once by Join makes each status update
                                    // finish before the next record is sent. objParam is declared
                                    // inside the loop, so each lambda captures its own array.
                                    Thread objThread = new Thread(() => objClsCommon.UpdateAccountStatusAfterFSCUpdated(objParam));
                                    objThread.Start();
                                    objThread.Join();
                                }
                                #endregion
                            }

                            //SINGLE :: CARD :: Process
                            if (dsCUToFSC.Tables[6].Rows.Count > 0)
                            {
                                #region Single::Card update Process
                                //SINGLE :: Send STRING to FSC for DELETE
                                foreach (DataRow dr in dsCUToFSC.Tables[6].Rows)
                                {
                                    //Single :: Get DELETE STRING - A2
                                    sUpdateSinglesCard = objClsCommon.MakeStringForDelete(dr, sSitecode);

                                    //SINGLE :: SEND DELETE STRING to FSC                                    
                                    SendCommandToFsc(sUpdateSinglesCard);


                                    SqlParameter[] objParam = new SqlParameter[2];
                                    objParam[0] = new SqlParameter("@vSiteId", objClsCommon.SiteID);
                                    // Card status calls pass the site id first and the card number
                                    // from dr[0] second, the reverse order of the account calls,
                                    // which pass the account number first and the site id second.
                                    objParam[1] = new SqlParameter("@vCardNumber", dr[0].ToString());

                                    Thread objThread = new Thread(() => objClsCommon.UpdateCardStatusAfterFSCUpdated(objParam));
                                    objThread.Start();
                                    objThread.Join();
                                }
                                #endregion
                            }
                        }

                        //WAIT FOR FSC REPLAY
                        WaitForFscReply();

                        //SEND SORT COMMAND TO FSC
                        SendSortCommand(dsCUToFSC);
                    }
                    #endregion

                    #region UPDATE and RESTORE DATA - Single Process
                    // This pass reads tables 1 and 2 as the procedure returned them. Any account
                    // refused here is copied into table 3, and any refused card into table 4,
                    // ready for the driver pass.
                    if (dsCUToFSC.Tables[1].Rows.Count > 0 || dsCUToFSC.Tables[2].Rows.Count > 0)
                    {
                        //SINGLE :: UPDATE and RESTORE :: SET RESTORE STRING
                        sRestoreSinglesAccount = "RESTORE " + sSitename + "/" + sSitecode + "/" + objClsCommon.CalculateCheckSum("RESTORE " + sSitename + "/" + sSitecode + "/");
                        
                        //SINGLE :: UPDATE and RESTORE :: SEND STRING to the FSC
                        if (SendCommandToFsc(sRestoreSinglesAccount))
                        {
                            //SINGLE :: ACCOUNT :: RESTORE
                            if (dsCUToFSC.Tables[1].Rows.Count > 0)
                            {
                                #region Single::Restore Account
                                foreach (DataRow dr in dsCUToFSC.Tables[1].Rows)
                                {
                                    //Single :: Get Restore Account STRING - A3
                                    sUpdateSinglesAccount = objClsCommon.MakeStringForAccount(dr, sSitecode);

                                    //SINGLE :: SEND RESTORE ACCOUNT STRING 
                                    if (SendCommandToFsc(sUpdateSinglesAccount))
                                    {
                                        //SINGLE :: Set Restore Success parameter,  call update Account Status Procedure
                                        SqlParameter[] objParam = new SqlParameter[2];
                                        objParam[0] = new SqlParameter("@vActNum", dr[0].ToString());
                                        objParam[1] = new SqlParameter("@vSysActNum", objClsCommon.SiteID);                                        

                                        Thread objThread = new Thread(() => objClsCommon.UpdateAccountStatusAfterFSCUpdated(objParam));
                                        objThread.Start();
                                        objThread.Join();
                                    }
                                    else
                                        MoveRecord(dsCUToFSC.Tables[3], dr);
                                }
                                #endregion
                            }

                            //SINGLE :: CARD :: RESTORE
                            if (dsCUToFSC.Tables[2].Rows.Count > 0)
                            {
                                #region Single::Restore Card
                                // Card rows are built with MakeStringForCard, and a card the
                                // device refuses is copied into table 4.
                                foreach (DataRow dr in dsCUToFSC.Tables[2].Rows)
                                {
                                    //SINGLE :: Get Restore Card STRING - A4
                                    sUpdateSinglesCard = objClsCommon.MakeStringForCard(dr, sSitecode);

                                    //SINGLE :: SEND RESTORE CARD STRING
                                    if (SendCommandToFsc(sUpdateSinglesCard))
                                    {
                                        //SINGLE :: Set Restore Success parameter,  call update Card Status Procedure
                                        SqlParameter[] objParam = new SqlParameter[2];
                                        objParam[0] = new SqlParameter("@vSiteId", objClsCommon.SiteID);
                                        objParam[1] = new SqlParameter("@vCardNumber", dr[0].ToString());
                                        
                                        Thread objThread = new Thread(() => objClsCommon.UpdateCardStatusAfterFSCUpdated(objParam));
                                        objThread.Start();
                                        objThread.Join();

                                    }
                                    else
                                        MoveRecord(dsCUToFSC.Tables[4], dr);
                                }
                                #endregion
                            }
                        }

                        //WAIT FOR FSC REPLAY
                        WaitForFscReply();

                        //SEND SORT COMMAND TO FSC
                        SendSortCommand(dsCUToFSC);
                    }
                    #endregion

                    //Empty the table Restore Singles
                    dsCUToFSC.Tables[1].Clear();
                    // After both tables are cleared, they can only gain rows moved in by the
                    // driver pass, so the final RESTORE pass below sends just those rows.
                    dsCUToFSC.Tables[2].Clear();

                    //Driver :: Update and Restore
                    #region Driver :: UPDATE and RESTORE Process
                    if (dsCUToFSC.Tables[3].Rows.Count > 0 || dsCUToFSC.Tables[4].Rows.Count > 0)
                    {
                        //Driver :: Update and RESTORE :: SET UPDATE string
                        sUpdateSinglesAccount = "UPDATE " + sSitename + "/" + sSitecode + "/" + objClsCommon.CalculateCheckSum("UPDATE " + sSitename + "/" + sSitecode + "/");

                        //SEND UPDATE COMMAND TO THE FSC
                        if (SendCommandToFsc(sUpdateSinglesAccount))
                        {
                            //DRIVER :: ACCOUNT :: Process of update and restore
                            if (dsCUToFSC.Tables[3].Rows.Count > 0)
                            {
                                #region Driver::Account update Process
                                // Rows here are the driver accounts from the procedure plus any
                                // single accounts moved in by the first RESTORE pass. ImportRow
                                // copies column values, so a moved row already carries Moved =
                                // "true" and MoveRecord leaves it in place if it is refused again.
                                foreach (DataRow dr in dsCUToFSC.Tables[3].Rows)
                                {
                                    //DRIVER :: Get Account STRING - A5
                                    sUpdateSinglesAccount = objClsCommon.MakeStringForAccount(dr, sSitecode);

                                    if (SendCommandToFsc(sUpdateSinglesAccount))
                                    {
                                        SqlParameter[] objParam = new SqlParameter[2];
                                        objParam[0] = new SqlParameter("@vActNum", dr[0].ToString());
                                        objParam[1] = new SqlParameter("@vSysActNum", objClsCommon.SiteID);
                                        
                                        Thread objThread = new Thread(() => objClsCommon.UpdateAccountStatusAfterFSCUpdated(objParam));
                                        objThread.Start();
                                        objThread.Join();
                                    }
                                    else
                                        MoveRecord(dsCUToFSC.Tables[1], dr);
                                }
                                #endregion
                            }

                            //DRIVER :: CARD :: Process of update and restore
                            if (dsCUToFSC.Tables[4].Rows.Count > 0)
                            {
                                #region Driver::Card update Process
                                // Works like the account loop above: a refused driver card is
                                // copied into table 2 unless its Moved value is already "true".
                                foreach (DataRow dr in dsCUToFSC.Tables[4].Rows)
                                {
                                    //DRIVER :: Get Card STRING - A6                                    
                                    sUpdateSinglesCard = objClsCommon.MakeStringForCard(dr, sSitecode);


                                    if (SendCommandToFsc(sUpdateSinglesCard))
                                    {
                                        SqlParameter[] objParam = new SqlParameter[2];
                                        objParam[0] = new SqlParameter("@vSiteId", objClsCommon.SiteID);
                                        objParam[1] = new SqlParameter("@vCardNumber", dr[0].ToString());
                                   
                                        Thread objThread = new Thread(() => objClsCommon.UpdateCardStatusAfterFSCUpdated(objParam));
                                        objThread.Start();
                                        objThread.Join();
                                    }
                                    else
                                        MoveRecord(dsCUToFSC.Tables[2], dr);
                                }
                                #endregion
                            }
                        }

                        //WAIT FOR FSC REPLAY
                        WaitForFscReply();

                        //SEND SORT COMMAND TO FSC
                        SendSortCommand(dsCUToFSC);
                    }
                    #endregion

                    #region Driver::UPDATE and RESTORE data Process
                    // Holds only rows copied out of tables 3 and 4 above. Each was imported after
                    // its Moved value had been set to "true", and that is the value MoveRecord
                    // checks before moving a row again.
                    if (dsCUToFSC.Tables[1].Rows.Count > 0 || dsCUToFSC.Tables[2].Rows.Count > 0)
                    {
                        //Driver :: Update and RESTORE :: SET RESTORE string
                        sRestoreSinglesAccount = "RESTORE " + sSitename + "/" + sSitecode + "/" + objClsCommon.CalculateCheckSum("RESTORE " + sSitename + "/" + sSitecode + "/");

                        //SEND STRING TO THE FSC
                        if (SendCommandToFsc(sRestoreSinglesAccount))
                        {
                            //DRIVER :: ACCOUNT :: Process of update and restore
                            if (dsCUToFSC.Tables[1].Rows.Count > 0)
                            {
                                #region Driver::Restore Account
                                foreach (DataRow dr in dsCUToFSC.Tables[1].Rows)
                                {
                                    //Driver :: Get Restore Account STRING - A7
                                    sRestoreSinglesAccount = objClsCommon.MakeStringForAccount(dr, sSitecode);

                                    //DRIVER :: SEND RESTORE ACCOUNT STRING
                                    if (SendCommandToFsc(sRestoreSinglesAccount))
                                    {
                                        //DRIVER :: Set Restore Success parameter, call Update Account Status Procedure
                                        SqlParameter[] objParam = new SqlParameter[2];
                                        objParam[0] = new SqlParameter("@vActNum", dr[0].ToString());
                                        objParam[1] = new SqlParameter("@vSysActNum", objClsCommon.SiteID);
                                        
                                        Thread objThread = new Thread(() => objClsCommon.UpdateAccountStatusAfterFSCUpdated(objParam));
                                        objThread.Start();
                                        objThread.Join();
                                    }
                                    else
                                    {
                                        MoveRecord(dsCUToFSC.Tables[3], dr);
                                    }

                                }
                                #endregion
                            }

                            //DRIVER :: CARD :: Process of update and restore
                            if (dsCUToFSC.Tables[2].Rows.Count > 0)
                            {
                                #region Driver::Restore Card
                                foreach (DataRow dr in dsCUToFSC.Tables[2].Rows)
                                {
                                    //Driver :: Get Restore Card STRING - A8
                                    sRestoreSinglesCard = objClsCommon.MakeStringForCard(dr, sSitecode);

                                    //DRIVER :: SEND RESTORE CARD STRING
                                    if (SendCommandToFsc(sRestoreSinglesCard))
                                    {
                                        SqlParameter[] objParam = new SqlParameter[2];
                                        objParam[0] = new SqlParameter("@vSiteId", objClsCommon.SiteID);
                                        objParam[1] = new SqlParameter("@vCardNumber", dr[0].ToString());
                                        
                                        Thread objThread = new Thread(() => objClsCommon.UpdateCardStatusAfterFSCUpdated(objParam));
                                        objThread.Start();
                                        objThread.Join();
                                    }
                                    else
                                        MoveRecord(dsCUToFSC.Tables[4], dr);
                                }
                                #endregion
                            }
                        }

                        //WAIT FOR FSC REPLAY
                        WaitForFscReply();

                        //SEND SORT COMMAND TO FSC
                        SendSortCommand(dsCUToFSC);
                    }

                    #endregion
                }

                #region Resend call from StartProcessing(DataProcessTab) incase of Card Update

                // Runs after all passes, including when no pass had rows, and calls
                // DeadLockUpdateAll for the site. An exception in any pass skips this call.
                COMMODCardUpdateResend("COMMODCardUpdate", objClsCommon.SiteID);

                #endregion
            }
            catch(Exception Ex)
            {
                // Logged here and rethrown to the ConnectSiteForCardUpdate overload that called
                // this method, which logs it again.
                ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "SendCardUpdateCommand(DataSet dsCUToFSC, string[] sSiteNameandCode)", 0);
                throw;
            }
        }

        /// <summary>
        /// This method is called to move single record which failed to update or restore 
        /// to the FSC, It is moved in different table and which can be send to the FSC with 
        /// different card update command
        /// </summary>
        /// <param name="dsCardData"></param>
        /// <param name="dtCurrentRow"></param>

        private void MoveRecord(DataTable dsCardData, DataRow dtCurrentRow)
        {
            // A row is moved at most once per Moved check. The source row's Moved value is
            // compared with the text "true", and only when it differs is the value set and the row
            // copied into the target table. The source row stays in its own table, so the caller's
            // foreach over that table is not disturbed. The row must have a Moved column, or the
            // indexer throws.
            try
            {
                if (!dtCurrentRow["Moved"].ToString().Equals("true"))
                {
                    dtCurrentRow["Moved"] = "true";
                    // Because Moved is set before ImportRow, the copy also carries "true" when the
                    // target has that column, which stops a later pass from moving it again.
                    dsCardData.ImportRow(dtCurrentRow);
                }

            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "MoveRecord(DataTable dsCardData, DataRow dtCurrentRow)", 0);
                throw;
            }
        }


        /// <summary>
        /// Send SORT command to FSC
        /// </summary>
        private void SendSortCommand(DataSet dsCUToFSC)
        {
            // Skipped when tables 1 to 6 are all empty. Otherwise the read timeout is raised to
            // 900000 ms (15 minutes) for the wait on '>', and then set back to
            // CommonClass.iReadTimeout.
            try
            {
                if (dsCUToFSC.Tables[1].Rows.Count > 0 || dsCUToFSC.Tables[2].Rows.Count > 0 || dsCUToFSC.Tables[3].Rows.Count > 0 || dsCUToFSC.Tables[4].Rows.Count > 0 || dsCUToFSC.Tables[5].Rows.Count > 0 || dsCUToFSC.Tables[6].Rows.Count > 0)
                {
                    objClsCommon.CommPort.ReadTimeout = 900000;
                    objClsCommon.SendCommand("SORT\r\n");
                    objResultData = objClsCommon.WaitFor(">");
                    objClsCommon.CommPort.ReadTimeout = CommonClass.iReadTimeout;
                }
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "SendSortCommand(DataSet dsCUToFSC)", 0);
                // Any failure, timeout or not, is replaced by this message. If WaitFor throws, the
                // timeout reset above is skipped, so the port keeps the 15-minute value.
                throw new Exception("Waited too long for sort to finish");
            }
        }

        /// Sends the sort command while resending cards
        private void SendSortCommandForResend()
        {
            // Performs the same SORT exchange as SendSortCommand but without the row check, so the
            // caller alone decides whether it runs.
            try
            {
                objClsCommon.CommPort.ReadTimeout = 900000;
                objClsCommon.SendCommand("SORT\r\n");
                objResultData = objClsCommon.WaitFor(">");
                objClsCommon.CommPort.ReadTimeout = CommonClass.iReadTimeout;
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "SendSortCommandForResend", 0);
                throw new Exception("Waited too long for sort to finish");
            }

        }



        /// <summary>
        /// Wait for reply from the FSC by sending "//"
        /// To get reply from FSC after updating,restoring and sorting command.
        /// </summary>
        private void WaitForFscReply()
        {
            try
            {
                // Sending "//" and waiting for the '>' prompt makes sure the device has finished
                // answering the pass before SORT is sent. Errors are logged and rethrown, which
                // ends the update.
                objClsCommon.SendCommand("//\r\n");
                objResultData = objClsCommon.WaitFor(">");
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "WaitForFscReply", 0);
                throw;
            }
        }

        /// <summary>
        /// This is used to send command/string to the FSC
        /// </summary>
        /// <param name="sCommand"></param>
        /// <returns></returns>
        private bool SendCommandToFsc(string sCommand)
        {
            // Sends one header or record and reports whether the device accepted it, using at most
            // two sends. An 'R' signal or a reply that fails the checksum each use up one try, and
            // an 'X' signal throws and ends the whole update.
            string signalCharacter = string.Empty;
            bool isRetrySendCommand = false;
            bool isSendCommandSuccess = false;
            int iRetry = 0;
            string sResultData = string.Empty;

            try
            {
                do
                {

                    // Reset on each round so that only this round's signal decides whether to
                    // resend.
                    isRetrySendCommand = false;

                    //Send command to the FSC
                    objClsCommon.SendCommand(sCommand + "\r\n");

                    //Wait For Reply
                    objResultData = objClsCommon.WaitFor("\r\n", ">");

                    // The signal character is stripped from the copy in sResultData. The checksum
                    // test below runs on the unstripped text still held in objResultData.
                    sResultData = objResultData.ToString();

                    //return signal character from the comm string
                    objClsCommon.StripSignalCharacter(ref sResultData, ref signalCharacter);

                    //check wherther the recieved character is "R", if so retry one more time
                    if (signalCharacter.Equals("R"))
                    {
                        // Trace: the first reply signals 'R', so iRetry becomes 1 and the command
                        // is resent. The second reply then fails the checksum, so iRetry becomes
                        // 2, the loop ends and false is returned. A first reply with a good
                        // checksum returns true after a single send.
                        iRetry++;
                        isRetrySendCommand = true;
                    }
                    else if (signalCharacter.Equals("X"))
                        throw new Exception("FSC has rejected a record, the operation has been aborted");
                    else if (!objClsCommon.IsRecordString(sResultData))
                    { }

                    //if isRetrySendCommand is false i.e ric "R" has not been found
                    if (!isRetrySendCommand)
                    {
                        if (objClsCommon.IsCheckSumCorrect(objResultData.ToString()))
                        {
                            isSendCommandSuccess = true;
                            break;
                        }
                        iRetry++;
                    }
                }
                while (iRetry < 2);
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "SendCommandToFsc(string sCommand)", 0);
                throw;
            }
            // The restore and driver passes move the record with MoveRecord when this returns
            // false. A false result for a header skips that header's record loops, but the //
            // prompt and SORT still follow.
            return isSendCommandSuccess;
                      
        }

        /// <summary>
        /// Update all Single Card and Account to FSC first.
        /// On successful updation all records it will update all Driver and Vehicle Card and Account.
        /// </summary>
        /// <param name="objSerialPort"></param>
        /// <param name="sSiteId"></param>
        /// <param name="sUserName"></param>
        public void ConnectSiteForCardUpdate(SerialPort objSerialPort, string sSiteId, string sUserName)
        {
            // Runs the same BACKUP exchange and update passes on a port the caller already holds,
            // on the caller's thread. It neither connects, sends a bye nor closes the port, and
            // writes no per-update status messages.
            try
            {
                objClsCommon.CommPort = objSerialPort;
                objClsCommon.SiteID = sSiteId;

                //Create Blank DataSet to hold data comming from SP
                DataSet dsCUToFSC = new DataSet();

                SqlParameter objParam = new SqlParameter("@vSiteId", sSiteId);
                // The same procedure is called with only @vSiteId, as in the threaded path, so the
                // data set has the same table layout.
                dsCUToFSC = SqlHelper.ExecuteDataset(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateCardIntoFSC", objParam);

                //Send Back command to the site and get backup value.[Single and Account]
                string[] sSiteNameandCode = new string[2];
                sSiteNameandCode = SendBackupCommand(dsCUToFSC);


                //Send Update command to the site.[Single and Account]
                SendCardUpdateCommand(dsCUToFSC, sSiteNameandCode);
                // Set only after BACKUP and all passes return. The finally block writes the poll
                // log status on success and on failure.
                objClsCommon.IsCardUpdateSuccess = true;

                
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "ConnectSiteForCardUpdate(SerialPort objSerialPort, string sSiteId, string sUserName)", 0);

                // throw Ex rethrows the same exception object but restarts its stack trace at this
                // line.
                throw Ex;
            }
            finally
            {
                objDatabaseMessage.UpdatePollLogStatus(objClsCommon.SiteID, objClsCommon.IsCardUpdateSuccess, "UpdateCard");
            }
        }

        ///<summary>
        /// Used by screen sharing
        /// </summary>
        public void ConnectSiteForCardUpdate()
        {
            // Relies on the CommonClass already holding CommPort and SiteID, as set through
            // CLSCommon. Unlike the overload above, it neither sets IsCardUpdateSuccess nor writes
            // the poll log.
            try
            {
                //Create Blank DataSet to hold data comming from SP
                DataSet dsCUToFSC = new DataSet();

                SqlParameter objParam = new SqlParameter("@vSiteId", objClsCommon.SiteID);
                dsCUToFSC = SqlHelper.ExecuteDataset(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateCardIntoFSC", objParam);

                //Send Back command to the site and get backup value.[Single and Account]
                string[] sSiteNameandCode = new string[2];
                sSiteNameandCode = SendBackupCommand(dsCUToFSC);

                //Send Update command to the site.[Single and Account]
                SendCardUpdateCommand(dsCUToFSC, sSiteNameandCode);
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "ConnectSiteForCardUpdate", 0);

                throw Ex;
            }
        }

        #region Resend for Site

        /// <summary>
        /// Call new thread for Resend Card Process.
        /// </summary>
        /// <param name="objInputParams"></param>
        public void ResendCards(object objInputParams)
        {
            // Reads the request id, site id and user id from entries 3, 4 and 5 of the caller's
            // array, so that array needs at least six entries. Unlike CardUpdateIntoFsc, the
            // copying is inside the try, so a bad argument is logged instead of thrown.
            try
            {
                SqlParameter[] objParams = new SqlParameter[3];

                SqlParameter[] objInput = (SqlParameter[])objInputParams;
                objParams[0] = new SqlParameter("@iRequestId", SqlDbType.Int, 4);
                objParams[0].Value = objInput[3].Value.ToString();

                objParams[1] = new SqlParameter("@vSiteId", SqlDbType.VarChar, 20);
                objParams[1].Value = objInput[4].Value.ToString();

                objParams[2] = new SqlParameter("@vUserId", SqlDbType.VarChar, 30);
                objParams[2].Value = objInput[5].Value.ToString();

                if (objParams[0].Value != System.DBNull.Value && objParams[1].Value != System.DBNull.Value)
                {
                    // The method group converts to ParameterizedThreadStart, so the three-entry
                    // array reaches ConnectSiteForResendCards as its object argument.
                    Thread cardupdateThread = new Thread(ConnectSiteForResendCards);
                    cardupdateThread.Start(objParams);
                }
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "ResendCards(object objInputParams)", 0);

            }
            finally
            {
                // Ends the calling thread, as in CardUpdateIntoFsc.
                Thread.CurrentThread.Abort();
            }
        }

        /// <summary>
        /// This is used to send the cards again.
        /// This methods resend cards those are failed last time.
        /// This method can use only if there are any "FSC Rejected records" from last update card process.
        /// This method just resend single cards and accounts only.
        /// </summary>
        /// <param name="objParams"></param>
        private void ConnectSiteForResendCards(object objParams)
        {

            // Stays 0 until the request id is parsed, so failures before that point are reported
            // against request 0.
            int iRequestID = 0;

            SerialPort objSerialPort = new SerialPort();

            try
            {
                SqlParameter[] objInputParam = (SqlParameter[])objParams;
                //Create Blank DataSet to hold data comming from SP
                DataSet dsCUToFSC = new DataSet();

                SqlParameter objParamsCU = new SqlParameter("@vSiteId", Convert.ToString(objInputParam[1].Value));
                // This procedure returns a different layout from the update procedure. Table 0
                // holds the connection details, table 1 the cards to resend and table 2 the
                // accounts to resend.
                dsCUToFSC = SqlHelper.ExecuteDataset(Connections._ConnString, CommandType.StoredProcedure, "stp_ResendCardsIntoFsc", objParamsCU);

                #region Re-Send
                // With fewer than two tables, or no connection row, nothing is sent to the device
                // and the method goes straight to ClosePort.
                if (dsCUToFSC.Tables.Count > 1)
                {
                    if (dsCUToFSC.Tables[0].Rows.Count > 0)
                    {
                        DataRow dtConnectionInfo;
                        dtConnectionInfo = dsCUToFSC.Tables[0].Rows[0];
                        iRequestID = Convert.ToInt32(objInputParam[0].Value);
                        string sUserID = objInputParam[2].Value.ToString();
                        string sSiteID = objInputParam[1].Value.ToString();
                        string sQuestionSummary = string.Empty;

                        objDatabaseMessage.CardResendMessageStatus(iRequestID, "Connecting To the Site");

                        //SET COMMPORT AND SITE ID to CommonCommandClass property
                        objClsCommon.CommPort = objSerialPort;
                        objClsCommon.SiteID = sSiteID;

                        //Decide on which type of connection model we are gonna establish
                        try
                        {
                            switch (dtConnectionInfo["DefaultConn"].ToString().Trim().ToUpper())
                            {
                                case "MODEM":
                                    sQuestionSummary = objConnection.ConnectToSiteFscPhone(objSerialPort, dtConnectionInfo, Convert.ToString(objInputParam[1].Value), objInputParam[2].Value.ToString(), "CardResend");

                                    break;
                                case "COM":
                                    sQuestionSummary = objConnection.connectToFSCCOM(objSerialPort, dtConnectionInfo, Convert.ToString(objInputParam[1].Value), objInputParam[2].Value.ToString(), "CardResend");

                                    break;
                                case "TCPIP":
                                    //Changed for Race Condition
                                    objConnection.ConnectToFSCTCPForResendCard(dtConnectionInfo, Convert.ToString(objInputParam[1].Value), iRequestID, dsCUToFSC, objInputParam[2].Value.ToString());
                                    // The TCP/IP call takes the data set and request id. The
                                    // return skips the summary check, bye and ClosePort, but the
                                    // finally block still logs the stop line and aborts the
                                    // thread.
                                    return;
                                default:
                                    throw new Exception("Site has not been configured. Check connection info");
                            }
                        }
                        catch (Exception Ex)
                        {
                            ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "ConnectSiteForResendCards(object objParams)", 0);
                            throw;
                        }
                        //Connection Ends

                        if (sQuestionSummary != string.Empty)
                        {
                            // The resend dialogue runs only when the connect call returned
                            // non-empty text. Otherwise the method skips ahead to menu enable, bye
                            // and DeadLockUpdateAll.
                            objDatabaseMessage.CardResendMessageStatus(iRequestID, "Connected...Doing Resend process");

                            // SHOW CARD SUMMARY is read up to the '>' prompt so the code can check
                            // that the device's card file is empty before anything is resent.
                            objClsCommon.SendCommand("SHOW CARD SUMMARY\r\n");

                            string sFscCardFileBacktoSite = string.Empty;

                            objResultData = objClsCommon.WaitFor(">");
                            sFscCardFileBacktoSite = objResultData.ToString();

                            int rowcountempty = 0;
                            foreach (string lines in sFscCardFileBacktoSite.Replace("\r\n", "|").Split('|'))
                            {
                                // Lines are compared in upper case, so "0 single cards" also
                                // counts. A summary with "0 SINGLE CARDS", "0 DRIVER CARDS" and "0
                                // VEHICLE CARDS" on their own lines gives a count of 3 and lets
                                // the resend proceed. With "2 SINGLE CARDS" in place of the first,
                                // the count is 2 and nothing is resent.
                                if (lines.ToUpper().Equals("0 SINGLE CARDS") || lines.ToUpper().Equals("0 DRIVER CARDS") || lines.ToUpper().Equals("0 VEHICLE CARDS"))
                                {
                                    rowcountempty = rowcountempty + 1;
                                }
                            }

                            if (rowcountempty == 3)
                            {

                                string[] arrSitenameandcode = new string[2];

                                // Cards in table 1 or accounts in table 2 are to be resent.
                                bool bRecordsToResend = dsCUToFSC.Tables[1].Rows.Count > 0 || (dsCUToFSC.Tables.Count > 2 && dsCUToFSC.Tables[2].Rows.Count > 0);

                                if (bRecordsToResend)
                                {
                                    // Performs the same BACKUP read as SendBackupCommand, done
                                    // inline. It runs only when table 1 or table 2 has rows,
                                    // because the name and code are needed only for the RESTORE
                                    // header.
                                    objClsCommon.SendCommand("BACKUP\r\n");
                                    objResultData.Remove(0, objResultData.Length);
                                    while (!objClsCommon.IsRecordString(objResultData.ToString()))
                                        objResultData.Append(objClsCommon.WaitFor("\r\n"));
                                    string[] arrParam = objResultData.ToString().Replace("\r\n", "|").Split('|');

                                    if (objClsCommon.IsCheckSumCorrect(arrParam[1]))
                                    {
                                        arrSitenameandcode[0] = arrParam[1].Split('/')[0];
                                        arrSitenameandcode[1] = arrParam[1].Split('/')[1];

                                        if (arrSitenameandcode[1].Equals(string.Empty))
                                        {
                                            throw new Exception("Define Card/Account record");
                                        }

                                        // As in SendBackupCommand, every lower-case 'e' and 'f' is
                                        // removed from the site code.
                                        arrSitenameandcode[1] = arrSitenameandcode[1].Replace("e", "").Replace("f", "");

                                        objClsCommon.SendCommand(CommonClass.sCmdCtrlC);
                                    }
                                    else
                                    {
                                        objClsCommon.SendCommand(CommonClass.sCmdCtrlC);
                                        objResultData = objClsCommon.WaitFor(">");
                                        objResultData = objClsCommon.SendByeCommand();
                                        throw new Exception("Unknown response received from device");
                                    }

                                    objResultData = objClsCommon.WaitFor(">");
                                }

                                if (dsCUToFSC.Tables.Count > 1)
                                {
                                    if (bRecordsToResend)
                                    {
                                        // If tables 1 and 2 are empty no BACKUP was done and the array
                                        // holds nulls, but this block is then skipped as well.
                                        string sUpdateSinglesAccount = "RESTORE " + arrSitenameandcode[0] + "/" + arrSitenameandcode[1] +
                                        "/" + objClsCommon.CalculateCheckSum("RESTORE " + arrSitenameandcode[0] + "/" +
                                        arrSitenameandcode[1] + "/");

                                        // Resend uses a RESTORE header only, with no UPDATE pass.
                                        // Accounts from table 2 are sent before cards from table
                                        // 1. A refused record is neither moved nor retried; it
                                        // simply gets no status update.
                                        if (SendCommandToFscForResendCard(sUpdateSinglesAccount))
                                        {
                                            if (dsCUToFSC.Tables[2].Rows.Count > 0)
                                            {
                                                foreach (DataRow dr in dsCUToFSC.Tables[2].Rows)
                                                {
                                                    sUpdateSinglesAccount = objClsCommon.MakeStringForAccount(dr, arrSitenameandcode[1]);

                                                    if (SendCommandToFscForResendCard(sUpdateSinglesAccount))
                                                    {
                                                        SqlParameter[] objParam = new SqlParameter[2];
                                                        objParam[0] = new SqlParameter("@vActNum", dr[0].ToString());
                                                        // The site id comes from the input array here rather
                                                        // than from CommonClass.SiteID, but both hold the
                                                        // value assigned at the connect step.
                                                        objParam[1] = new SqlParameter("@vSysActNum", Convert.ToString(objInputParam[1].Value));
                                                        
                                                        Thread objThread = new Thread(() => objClsCommon.UpdateAccountStatusAfterFSCUpdated(objParam));
                                                        objThread.Start();
                                                        objThread.Join();
                                                    }

                                                }
                                            }

                                            if (dsCUToFSC.Tables[1].Rows.Count > 0)
                                            {
                                                foreach (DataRow dr in dsCUToFSC.Tables[1].Rows)
                                                {
                                                    sUpdateSinglesAccount = objClsCommon.MakeStringForCard(dr, arrSitenameandcode[1]);

                                                    if (SendCommandToFscForResendCard(sUpdateSinglesAccount))
                                                    {
                                                        SqlParameter[] objParam = new SqlParameter[2];
                                                        objParam[0] = new SqlParameter("@vSiteId", Convert.ToString(objInputParam[1].Value));
                                                        objParam[1] = new SqlParameter("@vCardNumber", dr[0].ToString());
                                                        
                                                        Thread objThread = new Thread(() => objClsCommon.UpdateCardStatusAfterFSCUpdated(objParam));
                                                        objThread.Start();
                                                        objThread.Join();
                                                    }
                                                }
                                            }
                                        }

                                        // The // prompt and the wait for '>' run whether or not
                                        // the RESTORE header was accepted, and always before the
                                        // SORT below.
                                        WaitForFscReplyForResendCard(objSerialPort, sUserID, sSiteID, "CardResend");
                                    }

                                    // The success message depends only on table 1 or 2 having had rows,
                                    // not on how many records the FSC accepted.
                                    if (bRecordsToResend)
                                    {
                                        //Send SORT command to FSC
                                        SendSortCommandForResend();
                                        objDatabaseMessage.CardResendMessageStatus(iRequestID, "Resend Card process done successfully");
                                    }

                                }
                                else
                                { //On no cards in the queries by the procedure
                                    objDatabaseMessage.CardResendMessageStatus(iRequestID, "No Cards available to Resend");
                                }
                            }
                            else
                            {
                                // A non-empty card file stops the resend, and the summary text
                                // decides which of the two messages is recorded.
                                if (sFscCardFileBacktoSite.Contains("CARD/ACCOUNT STORAGE NOT YET DEFINED"))
                                {
                                    objDatabaseMessage.CardResendMessageStatus(iRequestID, "Card/Account storage not yet defined");
                                }
                                else
                                {
                                    objDatabaseMessage.CardResendMessageStatus(iRequestID, "FSC Card file is not empty!");
                                }
                            }
                        }


                        //Check for menu enable flag and send command

                        if (objClsCommon.MenuEnabled)
                        {
                            // Menu enable and bye run for every serial outcome that gets past the
                            // connect step, including an empty connect result and a non-empty card
                            // file.
                            objClsCommon.COMFSCMenuEnable();
                        }

                        //Send Bye Command                                 
                        objResultData = objClsCommon.SendByeCommand();

                        // Runs DeadLockUpdateAll for the site only on the serial paths that reach
                        // this point; an exception skips it.
                        objClsCommon.DeadLockUpdateAll(sSiteID);

                    }
                }
                #endregion

                //Close port
                objClsCommon.ClosePort();
            }
            catch (Exception Ex)
            {
                // Any error in the resend ends here: it is logged, written as the request's status
                // message and formatted as an error, and the port is closed without a bye.
                ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "ConnectSiteForResendCards(object objParams)", 0);
                objDatabaseMessage.CardResendMessageStatus(iRequestID, Ex.Message);
                objClsCommon.FormatErrrMessage(Ex.Message);
                objClsCommon.ClosePort();
            }
            finally
            {
                objClsCommon.FormatStatusMessage("=== STOP COMMDETAIL LOG ===");
                Thread.CurrentThread.Abort();
            }
        }

        /// <summary>
        /// This is used to send command/string to the FSC
        /// </summary>
        /// <param name="sCommand"></param>
        /// <returns></returns>

        private bool SendCommandToFscForResendCard(string sCommand)
        {
            // Makes a single send with no retry and no handling of 'R' or 'X' signals. The command
            // counts as accepted only when the reply is a record string and its checksum is
            // correct once every CR LF has been removed.
            bool isSendCommandSuccess = false;

            try
            {

                //Send for update or Restore command to the FSC
                objClsCommon.SendCommand(sCommand + "\r\n");

                //Wait For Reply
                objResultData = objClsCommon.WaitFor(">", "\r\n");

                // The reply is read up to '>' or CR LF, whichever WaitFor accepts first, and both
                // tests look at that same text.
                if (objClsCommon.IsRecordString(objResultData.ToString()) && (objClsCommon.IsCheckSumCorrect(objResultData.ToString().Replace("\r\n", string.Empty))))
                {
                    isSendCommandSuccess = true;
                }
                else
                {
                    isSendCommandSuccess = false;
                }

            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "SendCommandToFscForResendCard(string sCommand)", 0);
                throw;
            }
            return isSendCommandSuccess;
        }

        /// <summary>
        /// Get Recived to log reply and terminate the process if error is there
        /// </summary>
        /// <param name="objSerialPort"></param>
        /// <param name="sUserName"></param>
        /// <param name="sSiteID"></param>
        /// <param name="type"></param>

        private void WaitForFscReplyForResendCard(SerialPort objSerialPort, string sUserName, string sSiteID, string type)
        {
            // Sends "//" and waits for the '>' prompt, as WaitForFscReply does. A timeout or port
            // error is logged and rethrown to the resend worker's catch.
            try
            {
                //Send "//" to get response again
                objClsCommon.SendCommand("//\r\n");
                objResultData = objClsCommon.WaitFor(">");

            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, "CardUpdate", "WaitForFscReplyForResendCard(SerialPort objSerialPort, string sUserName, string sSiteID, string type)", 0);
                throw;
            }
        }


        /// <summary>
        /// Releases the locks held for the given site after a card update.
        /// </summary>
        /// <param name="Mode"></param>
        /// <param name="SiteID"></param>
        private void COMMODCardUpdateResend(string Mode, string SiteID)
        {
            // Only SiteID reaches DeadLockUpdateAll; the Mode text is not passed on.
            // SendCardUpdateCommand calls this after its last pass.
            objClsCommon.DeadLockUpdateAll(SiteID);
        }
        #endregion
    }
}
