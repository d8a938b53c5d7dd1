/*
 * Repeatedly runs the stored procedure `stp_GetATGSchedulerRequests` and dispatches the returned
 * requests by table index. Tables 0 and 4 go to one background thread each, and that thread starts
 * one `Connections` thread per row. Table 2 goes to a print thread. Tables 1 and 5 run one row at
 * a time on the calling thread. Table 3 is looked up by `Poll_ID` to copy report settings into
 * rows whose `LinkToAnother` is "1", and table 6 becomes the command list passed to every poll.
 * The serial paths rebuild the shared `objClsCommon` and `objATGPoll` fields for each row, so
 * those rows must stay sequential.
 */
using System;
using System.Data;
using System.Threading;
using System.Configuration;
using System.Collections.Generic;
using DataBaseLayer;

namespace ServiceEngine
{
    public class ATGSchedulerRequests
    {
        #region New code for schedular

        /// <summary>
        /// Replaced for every serial or serial pass-through row by CreateNewObjects or
        /// CreateNewObjectsForPassThroughPort. It is read by SerialportConnection, so it always
        /// refers to the row currently being processed on StartRequest's thread.
        /// </summary>
        private ATGPoll objATGPoll;
        /// <summary>
        /// Replaced on each StartRequest pass with table 6 of the fetched DataSet. Socket
        /// dispatchers and CreateNewObjects read it when they run, not when their thread was
        /// started.
        /// </summary>
        private DataTable dtATGCommands = new DataTable();
        /// <summary>
        /// The initial instance is only a placeholder: each serial row swaps in a freshly
        /// initialised CommonClass through CLSCommon, and the retry count and success flag are read
        /// from it.
        /// </summary>
        private CommonClass objClsCommon = new CommonClass();
        /// <summary>
        /// Static, so it is shared by every instance. Only ProcessSocketRequests adds to it, and
        /// each entry is named SiteID~PollId%Process.
        /// </summary>
        public static List<Thread> ATGthreadsList = new List<Thread>();
        /// <summary>
        /// Write-only setter used by the CreateNewObjects methods to swap the CommonClass that the
        /// serial retry loops read.
        /// </summary>
        public CommonClass CLSCommon 
        {
            set
            {
                objClsCommon = value;
            }
        }

        /// <summary>
        /// Gets and Sets commands from database
        /// </summary>
        public DataTable ATGCommands
        {
            get { return dtATGCommands; }
            set { dtATGCommands = value; }
        }
        /// <summary>
        /// Start Particular or All requests by calling a stored procedures
        /// from database and create thread if request is found in database
        /// </summary>
        public void StartRequest()
        {
            try
            {
                // Each pass re-queries the database. The loop exits only when tables 0, 1, 2, 4
                // and 5 all come back empty; tables 3 and 6 are not considered.
                while (true)
                {
                    DataSet objDSConnectionStatus = new DataSet();

                    // The result must contain at least seven tables, because indexes 0 through 6
                    // are all read below.
                    objDSConnectionStatus = DataBaseLayer.SqlHelper.ExecuteDataset(Connections._ConnString, CommandType.StoredProcedure, "stp_GetATGSchedulerRequests");

                    if (objDSConnectionStatus.Tables[0].Rows.Count == 0 &&
                        objDSConnectionStatus.Tables[1].Rows.Count == 0 &&
                        objDSConnectionStatus.Tables[2].Rows.Count == 0 &&
                        objDSConnectionStatus.Tables[4].Rows.Count == 0 &&
                        objDSConnectionStatus.Tables[5].Rows.Count == 0     
                        )
                    {
                        break;
                    }
                    // Status rows are added before any worker starts, one for each row of tables
                    // 0, 1, 4 and 5. Print requests in table 2 get no entry.
                    AddRequestForLastResultDatatable(objDSConnectionStatus);
                    // Set before any dispatch so that socket threads and serial rows in this pass
                    // all receive this pass's command table.
                    ATGCommands = objDSConnectionStatus.Tables[6];
                    if (objDSConnectionStatus.Tables[0].Rows.Count > 0)
                    {
                        Thread ProcessSocketRequestsThread = new Thread(new ParameterizedThreadStart(this.ProcessSocketRequests));
                        // The whole DataSet is passed because the worker also needs table 3 for
                        // linked-poll lookups. StartRequest does not wait for this thread.
                        ProcessSocketRequestsThread.Start(objDSConnectionStatus);
                    }
                    if (objDSConnectionStatus.Tables[4].Rows.Count > 0)
                    {
                        Thread ProcessSocketRequestsThread = new Thread(new ParameterizedThreadStart(this.ProcessSocketRequestsForPassThroughPort));
                        ProcessSocketRequestsThread.Start(objDSConnectionStatus);
                    }
                    if (objDSConnectionStatus.Tables[2].Rows.Count > 0)
                    {
                        Thread ProcessPrintReportRequestsThread = new Thread(new ParameterizedThreadStart(this.ProcessPrintReportRequests));
                        // Only table 2 is passed, because printing uses no linked-poll lookup.
                        ProcessPrintReportRequestsThread.Start(objDSConnectionStatus.Tables[2]);
                    }
                    if (objDSConnectionStatus.Tables[1].Rows.Count > 0)
                    {
                        // Runs synchronously, so the next database query waits until every serial
                        // row has finished.
                        ProcessSerialPortRequests(objDSConnectionStatus);
                    }
                    if (objDSConnectionStatus.Tables[5].Rows.Count > 0)
                    {
                        ProcessSerialPortRequestsForPassThroughPort(objDSConnectionStatus);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception rethrown from the helper methods lands here and ends the polling
                // loop for good, after it is logged.
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "StartRequest()", 0);
            }
            finally
            {
                // Runs whether the loop ended because no work was left or because of an exception.
                CommonClass.bATGSchdulerRequestStarted = false;
                Thread.CurrentThread.Abort();

            }
        }

        /// <summary>
        /// Loops through tables and loads all request for poll-change-install in last resul datatable to 
        /// display LastResult in the Status Bar of Service form
        /// </summary>
        private void AddRequestForLastResultDatatable(DataSet dsRequest)
        {
            try
            {
                // The three columns are built on every call but added to the shared table only the
                // first time, detected by the absence of PollID.
                DataColumn colPollID = new DataColumn("PollID", typeof(int));
                DataColumn colSiteID = new DataColumn("SiteID", typeof(string));
                DataColumn colStatus = new DataColumn("Status", typeof(bool));

                if (!CommonClass.dtATGSchedulerPollLastResult.Columns.Contains("PollID"))
                {
                    CommonClass.dtATGSchedulerPollLastResult.Columns.Add(colPollID);
                    CommonClass.dtATGSchedulerPollLastResult.Columns.Add(colSiteID);
                    CommonClass.dtATGSchedulerPollLastResult.Columns.Add(colStatus);
                }

                foreach (DataRow dr in dsRequest.Tables[0].Rows)
                {
                    DataRow drNewRow = CommonClass.dtATGSchedulerPollLastResult.NewRow();
                    // The string is converted to the column's int type when stored, so a
                    // non-numeric PollID throws and the exception is rethrown below.
                    drNewRow["PollID"] = dr["PollID"].ToString();
                    drNewRow["SiteID"] = dr["SiteID"].ToString();
                    // Each entry starts as DBNull; nothing in this class assigns a Status
                    // afterwards.
                    drNewRow["Status"] = DBNull.Value;
                    CommonClass.dtATGSchedulerPollLastResult.Rows.Add(drNewRow);
                }

                foreach (DataRow dr in dsRequest.Tables[1].Rows)
                {
                    DataRow drNewRow = CommonClass.dtATGSchedulerPollLastResult.NewRow();
                    drNewRow["PollID"] = dr["PollID"].ToString();
                    drNewRow["SiteID"] = dr["SiteID"].ToString();
                    drNewRow["Status"] = DBNull.Value;
                    CommonClass.dtATGSchedulerPollLastResult.Rows.Add(drNewRow);
                }

                foreach (DataRow dr in dsRequest.Tables[4].Rows)
                {
                    DataRow drNewRow = CommonClass.dtATGSchedulerPollLastResult.NewRow();
                    drNewRow["PollID"] = dr["PollID"].ToString();
                    drNewRow["SiteID"] = dr["SiteID"].ToString();
                    drNewRow["Status"] = DBNull.Value;
                    CommonClass.dtATGSchedulerPollLastResult.Rows.Add(drNewRow);
                }

                foreach (DataRow dr in dsRequest.Tables[5].Rows)
                {
                    DataRow drNewRow = CommonClass.dtATGSchedulerPollLastResult.NewRow();
                    drNewRow["PollID"] = dr["PollID"].ToString();
                    drNewRow["SiteID"] = dr["SiteID"].ToString();
                    drNewRow["Status"] = DBNull.Value;
                    CommonClass.dtATGSchedulerPollLastResult.Rows.Add(drNewRow);
                }

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "AddRequestForLastResultDatatable(DataSet dsRequest)", 0);
                // Rethrowing stops StartRequest's loop, which happens before any request of that
                // pass is dispatched.
                throw;
            }

        }

        /// <summary>
        /// Process Data for serial port connection request
        /// </summary>
        private void StartSerailPortRequests(DataRow drRequestParam)
        {
            try
            {
                // Replaces both shared objects, so Retries starts from the value set by
                // InitializeATGSchedulerConnectionProperty for this row.
                CreateNewObjects(drRequestParam);
                // The body runs at least once even when Retries is zero. For example, with Retries
                // 3 and every attempt failing, Retries drops to 2, 1 and 0 with a sleep after each
                // failure, giving three attempts. A success breaks out immediately.
                do
                {
                    try
                    {
                        SerialportConnection();
                        break;
                    }
                    catch (Exception ex)
                    {
                        objClsCommon.FormatErrrMessage(ex.Message);
                        objClsCommon.Retries -= 1;
                        // The pause in milliseconds comes from the ModemConnectionSleepTime app
                        // setting; if the key is absent, the outer catch handles the failure. The
                        // pause also follows the final failed attempt.
                        Thread.Sleep(Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["ModemConnectionSleepTime"].ToString()));
                    }
                } while (objClsCommon.Retries > 0);
                // Poll transaction data is inserted only for a failed run with ImportPollData set
                // and Process exactly "Polling", which is a case-sensitive match.
                if (!objClsCommon.IsProcessSuccessful && objClsCommon.ImportPollData && objClsCommon.Process.Equals("Polling"))
                {
                    objClsCommon.InsertPollTransData();
                }
                // The log update and the linked-report step run after every request, whether it
                // succeeded or failed.
                objClsCommon.UpdateATGSchedulerPollLog();
                objClsCommon.PrintScheduleReportsIfLinkedToAnother(false);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "StartSerailPortRequests(DataRow drRequestParam)", 0);
                // Not rethrown, so one bad row does not stop ProcessSerialPortRequests from moving
                // on to the next row.
                objClsCommon.HandleScheduleException(ex.Message);
            }
            finally
            {
                // Writes the end marker even when setup or the retries failed.
                objClsCommon.FormatStatusMessage("=== STOP COMMDETAIL LOG ===");
            }
        }
        /// <summary>
        /// Seperate serial port request and pass them to StartSerailPortRequests() to process it
        /// </summary>
        /// <param name="dsSerialPortRequests"></param>
        private void ProcessSerialPortRequests(DataSet dsSerialPortRequests)
        {
            try
            {
                foreach (DataRow dr in dsSerialPortRequests.Tables[1].Rows)
                {
                    // For a linked poll, that poll's report settings are copied into this row in
                    // place before it is processed.
                    if (dr["LinkToAnother"].ToString().Equals("1"))
                    {
                        // The filter is built as text; for example, LinkNext 42 gives
                        // "Poll_ID=42". At least one match is required, otherwise indexing
                        // drRow[0] throws and the catch below rethrows.
                        DataRow[] drRow = dsSerialPortRequests.Tables[3].Select("Poll_ID=" + dr["LinkNext"].ToString());
                        dr["ReportParameters"] = drRow[0]["ReportParameters"];
                        dr["AfterSuccess"] = drRow[0]["AfterSuccess"];
                        dr["CalculateMPG"] = drRow[0]["CalculateMPG"];
                    }
                    // Each row runs to completion before the next one starts, because all of them
                    // share objClsCommon and objATGPoll.
                    StartSerailPortRequests(dr);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ProcessSerialPortRequests(DataSet dsSerialPortRequests)", 0);
                throw;
            }

        }



        /// <summary>
        /// Process Data for serial port connection request
        /// </summary>
        public void StartSerialPortRequestsForPassThroughPort(DataRow drRequestParam)
        {
            try
            {
                // Uses InitializeSchedulerConnectionProperty rather than the ATG initializer used
                // by CreateNewObjects.
                CreateNewObjectsForPassThroughPort(drRequestParam);
                // Unlike the plain serial path, failed attempts retry immediately with no sleep.
                // This class does not set IsProcessSuccessful on this path.
                do
                {
                    try
                    {
                        objATGPoll.SerialportConnectionForPassThroughPort();
                        break;
                    }
                    catch (Exception ex)
                    {
                        objClsCommon.FormatErrrMessage(ex.Message);
                        objClsCommon.Retries -= 1;
                    }
                } while (objClsCommon.Retries > 0);
                // Uses the same rule as the plain serial path: insert poll data only for a failed
                // "Polling" run with ImportPollData set.
                if (!objClsCommon.IsProcessSuccessful && objClsCommon.ImportPollData && objClsCommon.Process.Equals("Polling"))
                {
                    objClsCommon.InsertPollTransData();
                }
                objClsCommon.UpdateATGSchedulerPollLog();
                objClsCommon.PrintScheduleReportsIfLinkedToAnother(false);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "StartSerialPortRequestsForPassThroughPort(DataRow drRequestParam)", 0);
                objClsCommon.HandleScheduleException(ex.Message);
            }
            finally
            {
                objClsCommon.FormatStatusMessage("=== STOP COMMDETAIL LOG ===");
            }
        }
        /// <summary>
        /// Seperate serial port request and pass them to StartSerialPortRequestsForPassThroughPort() to process it
        /// </summary>
        /// <param name="dsSerialPortRequests"></param>
        private void ProcessSerialPortRequestsForPassThroughPort(DataSet dsSerialPortRequests)
        {
            try
            {
                // Table 5 follows the same linked-poll copying rule as table 1.
                foreach (DataRow dr in dsSerialPortRequests.Tables[5].Rows)
                {
                    if (dr["LinkToAnother"].ToString().Equals("1"))
                    {
                        DataRow[] drRow = dsSerialPortRequests.Tables[3].Select("Poll_ID=" + dr["LinkNext"].ToString());
                        dr["ReportParameters"] = drRow[0]["ReportParameters"];
                        dr["AfterSuccess"] = drRow[0]["AfterSuccess"];
                        dr["CalculateMPG"] = drRow[0]["CalculateMPG"];
                    }
                    StartSerialPortRequestsForPassThroughPort(dr);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ProcessSerialPortRequestsForPassThroughPort(DataSet dsSerialPortRequests)", 0);
                throw;
            }

        }


        /// <summary>
        /// Process print report requests
        /// </summary>
        /// <param name="o"></param>
        private void ProcessPrintReportRequests(object o)
        {
            // Created outside the try so that the catch block can still record the batch failure
            // on it.
            CommonClass clsPrintCommon = new CommonClass();
            try
            {
                DataTable dt = (DataTable)o;
                // All print rows share one CommonClass owned by this thread. Only one log update is made, after
                // the last row, so the status recorded reflects the whole batch.
                foreach (DataRow dr in dt.Rows)
                {
                    clsPrintCommon.InitializePrintReportProperty(dr);
                    clsPrintCommon.PrintScheduleReports();
                }
                // Set to true only after every row has printed. An exception in any row skips the
                // remaining rows and falls through to the failure branch.
                clsPrintCommon.IsProcessSuccessful = true;
                clsPrintCommon.UpdateATGSchedulerPollLog();
                clsPrintCommon.PrintScheduleReportsIfLinkedToAnother(false);
            }
            catch (Exception ex)
            {
                clsPrintCommon.IsProcessSuccessful = false;
                // On failure the log is still updated, but the linked-report step is skipped.
                clsPrintCommon.UpdateATGSchedulerPollLog();
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ProcessPrintReportRequests(object o)", 0);
            }
            finally
            {
                Thread.CurrentThread.Abort();
            }
        }
        /// <summary>
        /// Creates new objects and initialize CommonClass member variable before processing 
        /// each socket or serial port requests
        /// </summary> 
        private void CreateNewObjects(DataRow drRequestParam)
        {
            try
            {
                CommonClass clsCommon;
                #region Create new objects
                clsCommon = new CommonClass();
                // The CommonClass stored in objClsCommon and the one given to objATGPoll are the
                // same instance, so the poll and the retry loop see the same connection state and
                // success flag.
                clsCommon.InitializeATGSchedulerConnectionProperty(drRequestParam);
                CLSCommon = clsCommon;
                objATGPoll = new ATGPoll();
                // Copies the reference to the command table fetched in the current StartRequest
                // pass.
                objATGPoll.ATGCommands = ATGCommands;
                objATGPoll.CLSCommon = clsCommon;
                #endregion
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "CreateNewObjects(DataRow drRequestParam)", 0);
                throw;
            }
        }

        /// <summary>
        /// Creates new objects and initialize CommonClass member variable before processing 
        /// each socket or serial port requests
        /// </summary>
        private void CreateNewObjectsForPassThroughPort(DataRow drRequestParam)
        {
            try
            {
                CommonClass clsCommon;
                #region Create new objects
                clsCommon = new CommonClass();
                // The pass-through initializer is the only difference from CreateNewObjects.
                clsCommon.InitializeSchedulerConnectionProperty(drRequestParam);
                CLSCommon = clsCommon;
                objATGPoll = new ATGPoll();
                objATGPoll.ATGCommands = ATGCommands;
                objATGPoll.CLSCommon = clsCommon;
                #endregion
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "CreateNewObjectsForPassThroughPort(DataRow drRequestParam)", 0);
                throw;
            }
        }

        /// <summary>
        /// Process Data for socket pass through port request
        /// </summary>
        /// <param name="o"></param>
        private void ProcessSocketRequestsForPassThroughPort(object o)
        {
            try
            {
                Thread thConnection;
                DataSet dsERDRequests = (DataSet)o;
                // Each row gets its own Connections object and thread. Unlike
                // ProcessSocketRequests, these threads are unnamed and not added to
                // ATGthreadsList.
                foreach (DataRow dr in dsERDRequests.Tables[4].Rows)
                {
                    if (dr["LinkToAnother"].ToString().Equals("1"))
                    {
                        DataRow[] drRow = dsERDRequests.Tables[3].Select("Poll_ID=" + dr["LinkNext"].ToString());
                        dr["ReportParameters"] = drRow[0]["ReportParameters"];
                        dr["AfterSuccess"] = drRow[0]["AfterSuccess"];
                        dr["CalculateMPG"] = drRow[0]["CalculateMPG"];
                    }

                    Connections CLS_Connection = new Connections();
                    CLS_Connection.ATGCommands = ATGCommands;
                    thConnection = new Thread(new ParameterizedThreadStart(CLS_Connection.StartSocketConnectionForPassThroughPort));
                    thConnection.Start(dr);
                }
            }
            catch (Exception ex)
            {
                // An exception in one row stops the dispatch of later rows; threads already
                // started keep running.
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ProcessSocketRequestsForPassThroughPort(object o)", 0);
            }
            finally
            {
                Thread.CurrentThread.Abort();
            }
        }

        /// <summary>
        /// Process Data for socket through print (connect to remote) request
        /// </summary>
        /// <param name="o"></param>
        private void ProcessSocketRequests(object o)
        {
            try
            {
                Thread thConnection;
                DataSet dsERDRequests = (DataSet)o;
                foreach (DataRow dr in dsERDRequests.Tables[0].Rows)
                {
                    if (dr["LinkToAnother"].ToString().Equals("1"))
                    {
                        DataRow[] drRow = dsERDRequests.Tables[3].Select("Poll_ID=" + dr["LinkNext"].ToString());
                        dr["ReportParameters"] = drRow[0]["ReportParameters"];
                        dr["AfterSuccess"] = drRow[0]["AfterSuccess"];
                        dr["CalculateMPG"] = drRow[0]["CalculateMPG"];
                    }

                    // A separate Connections object per row means the socket threads share no
                    // connection state.
                    Connections CLS_Connection = new Connections();
                     CLS_Connection.ATGCommands = ATGCommands;
                    thConnection = new Thread(new ParameterizedThreadStart(CLS_Connection.StartSocketConnection));
                    // For example, SiteID "S1", PollId 7 and Process "Polling" produce the name
                    // "S1~7%Polling".
                    thConnection.Name = dr["SiteID"].ToString() + "~" + dr["PollId"].ToString() + "%" + dr["Process"].ToString();
                    // The thread is registered in the static list before it starts.
                    ATGthreadsList.Add(thConnection);
                    thConnection.Start(dr);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "ProcessSocketRequests(object o)", 0);
            }
            finally
            {
                Thread.CurrentThread.Abort();
            }
        }

        /// <summary>
        /// Make an attempt to connect ATG with COM port or Modem
        /// </summary>
        private void SerialportConnection()
        {
            bool done = false;
            bool isErrorOccurred = false;
            try
            {
                // Set before connecting, so the poll treats this as a serial run whether the port
                // is COM or modem.
                objATGPoll.ConnectionType = "SERIAL";
                do
                {
                    // The row's ConnectionType is parsed as an int and matched against the enum.
                    // Any other value opens no connection, but DoATGPoll still runs.
                    switch (Convert.ToInt32(objClsCommon.ConnectionType))
                    {
                        case (int)CommonClass.enumATGConnectionType.COM:
                                objATGPoll.ConnectATGWithCOM();
                            break;
                        case (int)CommonClass.enumATGConnectionType.MODEM:
                                objATGPoll.ConnectATGWithModem();
                            break;
                    }
                    // done is never set to true, so the connect-and-poll body runs exactly once
                    // per call.
                    objATGPoll.DoATGPoll();
                } while (done);
                // On success the port is closed here. After an ApplicationException it is left
                // open, while other exceptions close it before being rethrown.
                objClsCommon.ClosePort();
            }
            catch (ApplicationException ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "SerialportConnection()", 0);
                isErrorOccurred = true;
                // Rethrown so that StartSerailPortRequests counts this as a failed attempt and
                // retries.
                throw;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGGeneral", "SerialportConnection()", 0);
                objClsCommon.ClosePort();
                isErrorOccurred = true;
                throw;
            }
            finally
            {
                // The success flag reflects only this attempt, so a later successful retry sets it
                // back to true.
                if (isErrorOccurred)
                {
                    objClsCommon.IsProcessSuccessful = false;
                }
                else if (!isErrorOccurred)
                {
                    objClsCommon.IsProcessSuccessful = true;
                }
            }
        }
        #endregion
    }



}
