/*
 * Fetches scheduler requests from the database in a loop and sends each request to a handler
 * according to the table it came from. TCP rows, report rows and reprice-TCP rows each get a new
 * thread, while serial-port rows run one after another on the looping thread. Before any handler
 * starts, each TCP, serial and reprice-TCP request gets a null-status row in the shared
 * last-result table. A reprice poll is dropped when a site in one of its price zones has a latest
 * logged reprice value other than CHANGED. The remaining reprice polls run only when a status
 * procedure returns CHANGED. Static fields carry the zone name, reprice values and updated-site
 * lists between methods and threads.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DataBaseLayer;

namespace ServiceEngine
{
    /// <summary>
    /// Static members are shared by every instance and thread, while the helper objects belong to
    /// one instance. For each serial row, CreateNewObjects points this instance and the card
    /// update, card backup and site backup helpers at one new common object.
    /// </summary>
    public class SchedulerRequests
    {
        #region Variable Collections

        /// <summary>
        /// Each thread started for a TCP or reprice-TCP row is added here under the name
        /// SiteID~PollId. The code shown only adds to the list.
        /// </summary>
        public static List<Thread> threadsList = new List<Thread>();
        /// <summary>
        /// This field is shared by all threads. GetRepriceValues clears it, then sets it when the
        /// procedure returns a non-empty value, so after an empty result it is empty.
        /// </summary>
        public static string sReprcValues = string.Empty;
        /// <summary>
        /// This field is set from the first serial request's column 34, then from each serial
        /// reprice job's own ZoneName before it runs, and read by DoReprice.
        /// </summary>
        public static string sZoneName = string.Empty;
        /// <summary>
        /// DoReprice appends "zone/False," here each time a poll with non-trivial reprice values is
        /// not successful. There is no duplicate check, so one zone can appear several times.
        /// </summary>
        public static string Comm_Zname = string.Empty;
        /// <summary>
        /// DoReprice appends "zone/site," here after a successful poll. It checks Contains first,
        /// so each zone and site pair is added once.
        /// </summary>
        public static string Comm_UpdatedSites = string.Empty;
        public static DataTable dtStatus = new DataTable();

        DataTable dtRequests = new DataTable();
        /// <summary>
        /// CreateNewObjects replaces this object through CLSCommon for every serial row.
        /// SerialportConnection, DoReprice and PollGauge all work on whichever object it holds at
        /// the time of the call.
        /// </summary>
        CommonClass objClsCommon = new CommonClass();
        StringBuilder sFSCOutput = new StringBuilder();
        /// <summary>
        /// Holds the last reply read from the port, either from SendByeCommand or from
        /// WaitForReprice.
        /// </summary>
        StringBuilder objResultData = new StringBuilder();
        Connections objConnections = new Connections();
        /// <summary>
        /// The card update, card backup and site backup helpers get the current row's common object
        /// in CreateNewObjects. This lets them use the same port and settings as
        /// SerialportConnection.
        /// </summary>
        CardUpdate objCardUpdate = new CardUpdate();
        CardBackupRestore objCardBackup = new CardBackupRestore();

        SiteBackupRestore objSiteBackup = new SiteBackupRestore();

        ATGInventory objATGInventory = new ATGInventory();
        ATGDelivery objATGDelivery = new ATGDelivery();
        ATGAlarms objATGAlarms = new ATGAlarms();
        ATGPoll objATGPoll = new ATGPoll();


        #endregion

        /// <summary>
        /// The property is write-only. CreateNewObjects uses it to swap in the object built for the
        /// current serial row.
        /// </summary>
        public CommonClass CLSCommon
        {
            set { objClsCommon = value; }
        }

        #region Start Request

        /// <summary>
        /// The loop ends when tables 0, 1, 2 and 4 are all empty or when an exception escapes. In
        /// both cases the finally block clears the started flag and aborts the current thread, so
        /// the method must run on a thread of its own. Table 3 is not part of the stop check
        /// because it only supplies the details of linked polls.
        /// </summary>
        public void StartRequest()
        {
            try
            {
                
                //Get Request
                while (true)
                {
                    DataSet dsRequests = new DataSet();
                    // Each pass reads a new batch. By index, table 0 holds TCP requests, table 1
                    // serial requests, table 2 report requests, table 3 the linked-poll rows
                    // looked up through LinkNext, and table 4 reprice requests sent over TCP.
                    dsRequests = SqlHelper.ExecuteDataset(Connections._ConnString, CommandType.StoredProcedure, "stp_GetSchedulerRequests");

                    //if all tables are empty, stop and kill the thread
                    if (dsRequests.Tables[0].Rows.Count == 0 && dsRequests.Tables[1].Rows.Count == 0
                        && dsRequests.Tables[2].Rows.Count == 0 && dsRequests.Tables[4].Rows.Count == 0)
                    {
                        // Leaving the loop here still runs the finally block, which resets the
                        // flag and aborts the thread.
                        break;
                    }

                    // This runs before any handler starts, so each TCP, serial and reprice-TCP row
                    // of the batch already has a null-status entry. Report rows from table 2 get
                    // no entry. The call also sleeps about three seconds while it holds the
                    // table's lock.
                    AddRequestForLastResultDatatable(dsRequests);

                    //dsRequests ---> 0th is for TCP requests
                    //2nd table is for Request for printing Reports
                    //1st is for serial port requests
                    // "N/A" process is after avilable time process
                    if (dsRequests.Tables[0].Rows.Count > 0)
                    {
                        Thread thTCPRequests = new Thread(new ParameterizedThreadStart(ProcessTCPRequests));
                        // The whole DataSet is passed because ProcessTCPRequests reads linked
                        // details from table 3 as well as the rows of table 0.
                        thTCPRequests.Start(dsRequests);
                    }

                    if (dsRequests.Tables[2].Rows.Count > 0)
                    {
                        Thread thReportRequests = new Thread(new ParameterizedThreadStart(ProcessPrintReportRequests));
                        // Only table 2 is passed, because report printing needs nothing from the
                        // other tables.
                        thReportRequests.Start(dsRequests.Tables[2]);
                    }

                    if (dsRequests.Tables[4].Rows.Count > 0)
                    {
                        Thread thTCVRequests = new Thread(new ParameterizedThreadStart(ProcessTCPRequestForReprice));
                        // The same DataSet object is also given to the TCP thread above. The
                        // reprice thread removes rows from table 4 only.
                        thTCVRequests.Start(dsRequests);
                    }

                    // "PVI Import" process
                    if (dsRequests.Tables[1].Rows.Count > 0)
                    {
                        // Only the first serial row's column 34, read by position, is used here.
                        // An empty value keeps the zone name left over from an earlier batch.
                        if (dsRequests.Tables[1].Rows[0][34] != null && dsRequests.Tables[1].Rows[0][34].ToString() != string.Empty)
                        {
                            sZoneName = dsRequests.Tables[1].Rows[0][34].ToString();
                        }

                        // This call is synchronous, so the next batch is fetched only after every
                        // serial row has run, pauses included. An exception it rethrows reaches
                        // the catch below and ends the loop.
                        ProcessSerialPortRequests(dsRequests);  // "PVI Import"
                    }
                }
            }
            catch (Exception exc)
            {
                // The exception is logged and not rethrown, so the loop stays stopped until
                // something restarts it.
                ExceptionLogging.SaveExceptionToLogXML(exc, "Communications", "StartRequest()",0 );
            }
            finally
            {
                // This runs on both a normal stop and an error, so the flag reads false once this
                // loop is no longer running.
                CommonClass.bSchdulerRequestStarted = false;
                Thread.CurrentThread.Abort();
            }
        }

        #endregion

        #region --- PVI Import and EVI Import ---

        /// <summary>
        /// Monitor.Enter takes the same lock that the lock blocks in the reprice methods take on
        /// this table. Row additions here and row removals there therefore never overlap.
        /// </summary>
        private void AddRequestForLastResultDatatable(DataSet dsRequest)
        {
            Monitor.Enter(CommonClass.dtSchedulerPollLastResult);
            try
            {
                DataColumn dcPollID = new DataColumn("PollID", typeof(System.Int32));
                DataColumn dcSiteID = new DataColumn("SiteID", typeof(System.String));
                DataColumn dcStatus = new DataColumn("Status", typeof(System.Boolean));

                // Together with the two sleeps below, these pauses add about three seconds, and
                // all of that time the lock is held.
                Thread.Sleep(1000);
                //add columns to the master data table
                if (!CommonClass.dtSchedulerPollLastResult.Columns.Contains("PollID"))
                {
                    CommonClass.dtSchedulerPollLastResult.Columns.Add(dcPollID);
                    CommonClass.dtSchedulerPollLastResult.Columns.Add(dcSiteID);
                    CommonClass.dtSchedulerPollLastResult.Columns.Add(dcStatus);
                }
                Thread.Sleep(1000);
                //add PollID, SiteID and is status null to data table
                //for TCP requests
                foreach (DataRow dr in dsRequest.Tables[0].Rows)
                {
                    DataRow drRequest = CommonClass.dtSchedulerPollLastResult.NewRow();
                    // PollID is an Int32 column, so the string is converted when it is assigned. A
                    // non-numeric PollID throws, and the catch logs and rethrows it.
                    drRequest["PollID"] = dr["PollID"].ToString();
                    drRequest["SiteID"] = dr["SiteID"].ToString();
                    // A new entry starts with a null status, which stays until other code sets it.
                    drRequest["Status"] = System.DBNull.Value;
                    CommonClass.dtSchedulerPollLastResult.Rows.Add(drRequest);
                }
                Thread.Sleep(1000);
                //for Serial port requests
                foreach (DataRow dr in dsRequest.Tables[1].Rows)
                {
                    DataRow drRequest = CommonClass.dtSchedulerPollLastResult.NewRow();
                    drRequest["PollID"] = dr["PollID"].ToString();
                    drRequest["SiteID"] = dr["SiteID"].ToString();
                    drRequest["Status"] = System.DBNull.Value;
                    CommonClass.dtSchedulerPollLastResult.Rows.Add(drRequest);
                }
                // Reprice-TCP rows from table 4 are added the same way, with no pause before them.
                foreach (DataRow dr in dsRequest.Tables[4].Rows)
                {
                    DataRow drRequest = CommonClass.dtSchedulerPollLastResult.NewRow();
                    drRequest["PollID"] = dr["PollID"].ToString();
                    drRequest["SiteID"] = dr["SiteID"].ToString();
                    drRequest["Status"] = System.DBNull.Value;
                    CommonClass.dtSchedulerPollLastResult.Rows.Add(drRequest);
                }
            }
            catch (Exception e)
            {
                ExceptionLogging.SaveExceptionToLogXML(e, "Communications", "AddRequestForLastResultDatatable(DataSet dsRequest)",0);
                // Rethrowing lets StartRequest's catch log the error again and end the loop.
                throw;
            }
            finally
            {
                // Releasing the lock in finally frees the table even when a row add throws.
                Monitor.Exit(CommonClass.dtSchedulerPollLastResult);
            }
        }

        /// <summary>
        /// Starts one thread per TCP row and then aborts its own thread. A failure partway through
        /// leaves the rows after it unstarted.
        /// </summary>
        private void ProcessTCPRequests(object o)
        {
            try
            {
                DataSet dsRequests = (DataSet)o;
                 
                    // We don't need FSC files in this case so, we put code directly here.
                    foreach (DataRow dr in dsRequests.Tables[0].Rows)
                    {
                        // For a linked row, the report settings are copied from the table 3 row
                        // whose Poll_ID equals LinkNext. If no row matches, drs[0] throws, so this
                        // row and all later rows are not started.
                        if (dr["LinkToAnother"].ToString().Equals("1"))
                        {
                            DataRow[] drs = dsRequests.Tables[3].Select("Poll_ID=" + dr["LinkNext"].ToString());
                            dr["ReportParameters"] = drs[0]["ReportParameters"];
                            dr["AfterSuccess"] = drs[0]["AfterSuccess"];
                            dr["CalculateMPG"] = drs[0]["CalculateMPG"];
                        }

                        // A new Connections object per row gives each site thread an instance of
                        // its own.
                        Connections objConnections = new Connections();
                        Thread thTCPRequests = new Thread(new ParameterizedThreadStart(objConnections.SchedulerMultipleRequest));
                        // The thread name is built from SiteID and PollId, for example "12~7".
                        // Convert.ToInt32 throws if PollId is not numeric.
                        thTCPRequests.Name = dr["SiteID"].ToString() + "~" + Convert.ToInt32(dr["PollId"].ToString());

                        threadsList.Add(thTCPRequests);
                        // The DataRow itself is the thread argument, so linked values copied above
                        // go along with it.
                        thTCPRequests.Start(dr);
                    }
            }
            catch (Exception exc)
            {
                ExceptionLogging.SaveExceptionToLogXML(exc, "Communications", "ProcessTCPRequests(object o)",0 );
            }
            finally
            {
                Thread.CurrentThread.Abort();
            } 
        }

        /// <summary>
        /// Filters the reprice-TCP rows in two passes. The first pass removes polls that are
        /// blocked by an unchanged site reprice. The second pass starts a thread for each remaining
        /// row whose site status is CHANGED.
        /// </summary>
        private void ProcessTCPRequestForReprice(object o)
        {
            try
            {
                DataSet dsRequests = (DataSet)o;

                using (SqlConnection connection = new SqlConnection(Connections._ConnString))
                {
                    //Make a collection of pollid which has to be removed as reprices are in
                    ArrayList alPolls = new ArrayList();
                    foreach (DataRow dRows in dsRequests.Tables[4].Rows)
                    {
                        // The options value is read as a list separated by ';'. Its first field
                        // names the action and its second field lists zone IDs separated by
                        // commas. For example, "SendPrices;3,5" checks zones "3" and "5".
                        SqlDataAdapter sql = new SqlDataAdapter("select options from Event_Master Where poll_id=@PollId", Connections._ConnString);
                        sql.SelectCommand.Parameters.AddWithValue("@PollId", dRows["PollId"].ToString());
                        DataTable dt = new DataTable();
                        sql.Fill(dt);

                        if (dt.Rows.Count > 0)
                        {
                            string s = dt.Rows[0][0].ToString();
                            string[] arrs = s.Split(';');

                            // Any action other than SendPrices leaves the poll in the batch
                            // without a check.
                            if (arrs[0].ToString() == "SendPrices")
                            {
                                string[] sZoneIDArray = arrs[1].ToString().Split(',');

                                foreach (string sZoneid in sZoneIDArray)
                                {
                                    SqlDataAdapter sqlzones = new SqlDataAdapter("select * from pricezones Where ID=@ZoneId", Connections._ConnString);
                                    sqlzones.SelectCommand.Parameters.AddWithValue("@ZoneId", sZoneid);
                                    DataTable dtzones = new DataTable();
                                    sqlzones.Fill(dtzones);

                                    // Rows[0] throws when a zone ID has no price zone row. The
                                    // catch then logs it, and no reprice thread starts for this
                                    // batch.
                                    string[] sZoneSiteIDarray = dtzones.Rows[0]["Sites"].ToString().Split(',');
                                    
                                    foreach (string strsiteid in sZoneSiteIDarray)
                                    {
                                        // This gets the newest poll-log row for the site that has
                                        // a non-empty reprice value not marked deleted.
                                        SqlDataAdapter sqlrepricesite = new SqlDataAdapter("SELECT top(1) * FROM SITEPOLLLOG WHERE SITEID=@SiteId AND (LEN(REPRICE)>0 AND REPRICE IS NOT NULL) AND ISREPRICEDELETED=0 ORDER BY DATE DESC", Connections._ConnString);
                                        sqlrepricesite.SelectCommand.Parameters.AddWithValue("@SiteId", strsiteid);
                                        DataTable dtrepricesite = new DataTable();
                                        sqlrepricesite.Fill(dtrepricesite);
                                        // A site with no such row does not block the poll. Any
                                        // other latest value except CHANGED, in any case, marks
                                        // the poll for removal. A poll can be added once for each
                                        // blocking site, and the removal loops tolerate that
                                        // because each breaks after the first match.
                                        if ((dtrepricesite.Rows.Count > 0) && (dtrepricesite.Rows[0]["Reprice"].ToString().ToUpper() != "CHANGED"))
                                        {
                                            alPolls.Add(dRows["PollId"].ToString());
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (alPolls.Count > 0)
                    {
                        // Select() returns a snapshot array, so rows can be removed from the table
                        // while the loop goes through it.
                        foreach (DataRow dRows in dsRequests.Tables[4].Select())
                        {
                            foreach (string spollid in alPolls)
                            {
                                if (Convert.ToString(dRows["PollId"]).Equals(spollid))
                                {
                                    dsRequests.Tables[4].Rows.Remove(dRows);
                                    break;
                                }
                            }
                        }

                        // This lock takes the same monitor used in
                        // AddRequestForLastResultDatatable, so adding and removing entries do not
                        // overlap.
                        lock (CommonClass.dtSchedulerPollLastResult)
                        {
                            // Every entry with a matching PollId is removed, including any left
                            // from earlier batches.
                            foreach (DataRow drowdtSchedulerPollLastResult in CommonClass.dtSchedulerPollLastResult.Select())
                            {
                                foreach (string spollid in alPolls)
                                {
                                    if (Convert.ToString(drowdtSchedulerPollLastResult["PollId"]).Equals(spollid))
                                    {
                                        CommonClass.dtSchedulerPollLastResult.Rows.Remove(drowdtSchedulerPollLastResult);
                                        break;
                                    }
                                }
                            }

                            // AcceptChanges commits the removals in both tables.
                            dsRequests.Tables[4].AcceptChanges();
                            CommonClass.dtSchedulerPollLastResult.AcceptChanges();
                        }
                    }
                }

                // We don't need FSC files in this case so, we put code directly here.
                foreach (DataRow dr in dsRequests.Tables[4].Rows)
                {
                    Connections objConnections = new Connections();

                    // The filter finds rows for the same site. drs[0] is the first of them, so
                    // when two rows share a site, both use the first row's zone in column 34 and
                    // user in column 4.
                    DataView drs = dsRequests.Tables[4].DefaultView;
                    drs.RowFilter = " SiteId = " + dr["siteid"].ToString();
                    
                    // get the reprice value..
                    GetRepriceValues(drs[0][34].ToString());

                    DataSet dsStatus = new DataSet();

                    SqlParameter[] param2 ={
					                          new SqlParameter("@UserName",SqlDbType.VarChar,500),                                 
					                          new SqlParameter("@ZoneName",SqlDbType.VarChar,500),     
					                          new SqlParameter("@SiteId",SqlDbType.VarChar,500)					                          
                                      };
                    param2[0].Value = drs[0][4].ToString();
                    param2[1].Value = drs[0][34].ToString();
                    param2[2].Value = dr["siteid"].ToString();

                    // The procedure gets the user, zone and site. Only a first cell equal to
                    // CHANGED, ignoring case, lets the row go ahead. An empty result or any other
                    // value skips the row with nothing logged.
                    dsStatus = SqlHelper.ExecuteDataset(Connections._ConnString, CommandType.StoredProcedure, "stp_SiteStatusToUpdatePrice", param2);
                    
                    if ((dsStatus.Tables.Count > 0) && (dsStatus.Tables[0].Rows.Count > 0) && (dsStatus.Tables[0].Rows[0][0] != null) && (dsStatus.Tables[0].Rows[0][0].ToString() != "") && (dsStatus.Tables[0].Rows[0][0].ToString().ToUpper() == "CHANGED"))
                    {
                        Thread thTCPRequests = new Thread(new ParameterizedThreadStart(objConnections.SchedulerMultipleRequestForReprice));
                        thTCPRequests.Name = dr["siteid"].ToString() + "~" + Convert.ToInt32(dr["PollId"].ToString());

                        threadsList.Add(thTCPRequests);
                        thTCPRequests.Start(dr);
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionLogging.SaveExceptionToLogXML(exc, "Communications", "ProcessTCPRequestForReprice(object o)", 0);
            }
            finally
            {
                Thread.CurrentThread.Abort();
            }
        }

        /// <summary>
        /// The result goes into the static sReprcValues instead of being returned. Callers on other
        /// threads share that field.
        /// </summary>
        private void GetRepriceValues(string sZoneName)
        {
            try
            {
                DataSet dsPrRepriceValues = new DataSet();
                SqlParameter parmZoneName = new SqlParameter("@nZoneName", SqlDbType.NVarChar,100);

                parmZoneName.Value = sZoneName;
                // The field is cleared before the query, so a failed call or an empty result
                // leaves it empty.
                sReprcValues = string.Empty;
                dsPrRepriceValues = SqlHelper.ExecuteDataset(Connections._ConnString, "stp_GetRepriceValues", parmZoneName);

                // The field is set only when the first cell of the first table is present and
                // non-empty.
                if (dsPrRepriceValues.Tables.Count > 0 && dsPrRepriceValues.Tables[0].Rows.Count > 0
                    && dsPrRepriceValues.Tables[0].Rows[0][0] != null && dsPrRepriceValues.Tables[0].Rows[0][0].ToString() != string.Empty)
                {
                    sReprcValues = dsPrRepriceValues.Tables[0].Rows[0][0].ToString();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "GetRepriceValues(string sZoneName)", 0);
                throw;
            }
        }

        /// <summary>
        /// Runs all report rows one after another on a CommonClass of this thread's own, so the
        /// serial jobs' common object is not touched. The poll log is updated for each row.
        /// </summary>
        private void ProcessPrintReportRequests(object o)
        {
            CommonClass objClsCommon = new CommonClass();
            try
            {
                DataTable dtRequests = (DataTable)o;

                //I don't need FSC files in this case so, I put code directly here.
                foreach (DataRow dr in dtRequests.Rows)
                {
                    // Each row loads its settings, prints, and is then logged as successful.
                    objClsCommon.InitializePrintReportProperty(dr);
                    objClsCommon.PrintScheduleReports();

                    // Success is set once PrintScheduleReports returns. If any step throws, the
                    // catch logs this row as failed and the remaining rows are not processed.
                    objClsCommon.IsProcessSuccessful = true;
                    objClsCommon.UpdateSchedulerPollLog();
                    objClsCommon.PrintScheduleReportsIfLinkedToAnother(true);
                }
            }
            catch (Exception exc)
            {
                ExceptionLogging.SaveExceptionToLogXML(exc, "Communications", "ProcessPrintReportRequests(object o)", 0);
                objClsCommon.IsProcessSuccessful = false;
                objClsCommon.UpdateSchedulerPollLog();
            }
            finally
            {
                Thread.CurrentThread.Abort();
            } 
        }

        /// <summary>
        /// Runs in two passes. The first pass drops reprice polls that have a blocked zone site,
        /// using the same check as the TCP reprice path. The second pass runs each remaining row in
        /// turn and pauses after each one.
        /// </summary>
        private void ProcessSerialPortRequests(DataSet dsSerialPortRequests)
        {
            try
            {
                //Make a collection of pollid which has to be removed as reprices are in
                ArrayList alPolls = new ArrayList();
                using (SqlConnection connection = new SqlConnection(Connections._ConnString))
                {
                    foreach (DataRow dRows in dsSerialPortRequests.Tables[1].Rows)
                    {
                        // Only rows whose Process is Reprice are checked. Other serial rows always
                        // stay in the batch.
                        if (dRows["Process"].ToString() == "Reprice")
                        {
                            SqlDataAdapter sql = new SqlDataAdapter("select options from Event_Master Where poll_id=@PollId", Connections._ConnString);
                            sql.SelectCommand.Parameters.AddWithValue("@PollId", dRows["PollId"].ToString());
                            DataTable dt = new DataTable();
                            sql.Fill(dt);

                            if (dt.Rows.Count > 0)
                            {
                                string s = dt.Rows[0][0].ToString();
                                string[] arrs = s.Split(';');

                                if (arrs[0].ToString() == "SendPrices")
                                {
                                    string[] sZoneIDArray = arrs[1].ToString().Split(',');

                                    foreach (string sZoneid in sZoneIDArray)
                                    {
                                        SqlDataAdapter sqlzones = new SqlDataAdapter("select * from pricezones Where ID=@ZoneId", Connections._ConnString);
                                        sqlzones.SelectCommand.Parameters.AddWithValue("@ZoneId", sZoneid);
                                        DataTable dtzones = new DataTable();
                                        sqlzones.Fill(dtzones);

                                        string[] sZoneSiteIDarray = dtzones.Rows[0]["Sites"].ToString().Split(',');
                                        
                                        foreach (string strsiteid in sZoneSiteIDarray)
                                        {
                                            SqlDataAdapter sqlrepricesite = new SqlDataAdapter("SELECT top(1) * FROM SITEPOLLLOG WHERE SITEID=@SiteId AND (LEN(REPRICE)>0 AND REPRICE IS NOT NULL) AND ISREPRICEDELETED=0 ORDER BY DATE DESC", Connections._ConnString);
                                            sqlrepricesite.SelectCommand.Parameters.AddWithValue("@SiteId", strsiteid);
                                            DataTable dtrepricesite = new DataTable();
                                            sqlrepricesite.Fill(dtrepricesite);
                                            if ((dtrepricesite.Rows.Count > 0) && (dtrepricesite.Rows[0]["Reprice"].ToString().ToUpper() != "CHANGED"))
                                            {
                                                alPolls.Add(dRows["PollId"].ToString());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (alPolls.Count > 0)
                    {
                        // This iterates a Select() snapshot so rows can be removed during the
                        // loop.
                        foreach (DataRow dRows in dsSerialPortRequests.Tables[1].Select())
                        {
                            foreach (string spollid in alPolls)
                            {
                                if (Convert.ToString(dRows["PollId"]).Equals(spollid))
                                {
                                    dsSerialPortRequests.Tables[1].Rows.Remove(dRows);
                                    break;
                                }
                            }
                        }

                        // The shared table is locked while its entries for the dropped polls are
                        // removed.
                        lock (CommonClass.dtSchedulerPollLastResult)
                        {
                            foreach (DataRow drowdtSchedulerPollLastResult in CommonClass.dtSchedulerPollLastResult.Select())
                            {
                                foreach (string spollid in alPolls)
                                {
                                    if (Convert.ToString(drowdtSchedulerPollLastResult["PollId"]).Equals(spollid))
                                    {
                                        CommonClass.dtSchedulerPollLastResult.Rows.Remove(drowdtSchedulerPollLastResult);
                                        break;
                                    }
                                }
                            }

                            dsSerialPortRequests.Tables[1].AcceptChanges();
                            CommonClass.dtSchedulerPollLastResult.AcceptChanges();
                        }
                    }
                }

                // Start Other Process
                foreach (DataRow dr in dsSerialPortRequests.Tables[1].Rows)
                {
                    if (dr["LinkToAnother"].ToString().Equals("1"))
                    {
                        // Linked rows take their report settings from the table 3 row matching
                        // LinkNext. If no row matches, drs[0] throws, and the error is rethrown to
                        // StartRequest.
                        DataRow[] drs = dsSerialPortRequests.Tables[3].Select("Poll_ID=" + dr["LinkNext"].ToString());
                        dr["ReportParameters"] = drs[0]["ReportParameters"];
                        dr["AfterSuccess"] = drs[0]["AfterSuccess"];
                        dr["CalculateMPG"] = drs[0]["CalculateMPG"];
                    }

                    //allow the reprice poll to go ahead only if the poll status is changed.
                    if (dr["Process"].ToString() == "Reprice")
                    {
                        // The static sZoneName is set from this row. DoReprice later reads it to
                        // fetch this zone's values.
                        sZoneName = dr["ZoneName"].ToString();
                        DataSet dsStatus = new DataSet();

                        SqlParameter[] param2 ={
					                          new SqlParameter("@UserName",SqlDbType.VarChar,500),                                 
					                          new SqlParameter("@ZoneName",SqlDbType.VarChar,500),     
					                          new SqlParameter("@SiteId",SqlDbType.VarChar,500)					                          
                                      };
                        param2[0].Value = dr["UserName"].ToString();
                        param2[1].Value = dr["ZoneName"].ToString();
                        param2[2].Value = dr["SiteID"].ToString();

                        dsStatus = SqlHelper.ExecuteDataset(Connections._ConnString, CommandType.StoredProcedure, "stp_SiteStatusToUpdatePrice", param2);

                        // The same CHANGED test as the TCP path decides whether this reprice row
                        // runs. Rows with any other Process value run without it.
                        if ((dsStatus.Tables.Count > 0) && (dsStatus.Tables[0].Rows.Count > 0) && (dsStatus.Tables[0].Rows[0][0] != null) && (dsStatus.Tables[0].Rows[0][0].ToString() != "") && (dsStatus.Tables[0].Rows[0][0].ToString().ToUpper() == "CHANGED"))
                        {
                            StartSerailPortRequests(dr);
                        }
                    }
                    else StartSerailPortRequests(dr);

                    // After each row the loop pauses for the T5000 setting in milliseconds. A
                    // missing key throws, and the error is logged and rethrown.
                    Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T5000"].ToString()));
                }
            }
            catch (Exception e)
            {
                ExceptionLogging.SaveExceptionToLogXML(e, "Communications", "ProcessSerialPortRequests(DataSet dsSerialPortRequests)",0 );
                throw;
            }
        }

        /// <summary>
        /// Runs one serial row and retries the port session on failure. It then writes the poll log
        /// and handles linked reports. Errors are handled here rather than rethrown, so the next
        /// row still runs.
        /// </summary>
        private void StartSerailPortRequests(DataRow drRequestParam)
        {
            try
            {
                // This must come first, because it gives this instance and its helpers a fresh
                // common object built from this row.
                CreateNewObjects(drRequestParam);

                // The body always runs at least once and stops on the first success. Each failure
                // lowers Retries by one. For example, Retries 3 allows up to three attempts, while
                // Retries 0 or less allows one.
                do
                {
                    try
                    {
                        //Make previous port values blank for new port
                        objClsCommon.FlushPropertyValues();
                        SerialportConnection();
                        break;
                    }
                    catch (Exception ex)
                    {
                        // The generic error text is replaced with a price-update message before it
                        // is formatted.
                        objClsCommon.FormatErrrMessage(ex.Message.Replace("Error in the application.", "Product price not updated successfully."));
                        objClsCommon.Retries = objClsCommon.Retries - 1;
                        // Only modem connections wait between attempts, for the
                        // ModemConnectionSleepTime setting.
                        if (objClsCommon.ConnectionType.Equals(CommonClass.MODEM))
                        {
                            Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["ModemConnectionSleepTime"].ToString()));
                        }
                    }
                }
                while (objClsCommon.Retries > 0);

                // SerialportConnection's finally has already set IsProcessSuccessful. A failed
                // Polling row with ImportPollData set still saves its transaction data.
                if (!objClsCommon.IsProcessSuccessful && objClsCommon.ImportPollData && objClsCommon.Process.Equals("Polling"))
                {
                    objClsCommon.InsertPollTransData();
                }

                //insert into scheduler poll log
                objClsCommon.UpdateSchedulerPollLog();
                objClsCommon.PrintScheduleReportsIfLinkedToAnother(true);
            }
            catch (Exception exc)
            {
                ExceptionLogging.SaveExceptionToLogXML(exc, "Communications", "StartSerailPortRequests(DataRow drRequestParam)", 0);
                // Errors from CreateNewObjects or from the logging steps end up here. They are
                // handled by the common object and not rethrown.
                objClsCommon.HandleScheduleException(exc.Message);
            }
            finally
            {
                objClsCommon.FormatStatusMessage("=== STOP COMMDETAIL LOG ===");
            }
        }

        /// <summary>
        /// One new common object is shared by this instance and the three helpers, so settings from
        /// one row do not carry over to the next.
        /// </summary>
        private void CreateNewObjects(DataRow drRequestParam)
        {
            try
            {
                CommonClass objCl = new CommonClass();
                objCl.InitializeSchedulerConnectionProperty(drRequestParam);

                // update the Common Class objects..
                this.CLSCommon = objCl;
                objCardBackup.CLSCommon = objCl;
                objCardUpdate.CLSCommon = objCl;
                objSiteBackup.CLSCommon = objCl;
            }
            catch (Exception e)
            {
                ExceptionLogging.SaveExceptionToLogXML(e, "Communications", "CreateNewObjects(DataRow drRequestParam)", 0);
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Opens the port by modem or COM, runs the row's process once, then sends the bye command
        /// and closes the port. IsProcessSuccessful is set from whether an exception escaped.
        /// </summary>
        private void SerialportConnection()
        {
            Connections objConn = new Connections();
            objConn.CLSCommon = objClsCommon;

            bool b = false;
            bool bIsPollGaugeRequest = false;
            string sIsRepriceSuccess = string.Empty;
            bool bIsProcesFailed = false;

            try
            {
                // MODEM connections dial the site. Every other connection type opens the COM port.
                if (objClsCommon.ConnectionType.Equals(CommonClass.MODEM))
                {
                    objConn.ConnectToSiteFscPhone();
                }
                else
                {
                    objConn.connectToFSCCOM();
                }

                // b stays false, so the body runs once. A Process value that matches no case does
                // nothing and is counted as success.
                do
                {
                    switch (objClsCommon.Process)
                    {
                        case "Polling":
                            objClsCommon.DoTransactions();  //new

                            // The static flag is set once transactions finish, before the optional
                            // card update and gauge steps.
                            Connections.isSuccess = true;   //new

                            if (objClsCommon.ClearTransAfterPoll)
                            {
                                objClsCommon.ClearTransactionsAfterPoll();
                            }

                            if (objClsCommon.UpdateCardAfterPoll && !objClsCommon.DisableCardUpdate)
                            {
                                try
                                {
                                    // The flag is "0" while the card update runs and "1" after it
                                    // succeeds. It stays "0" if the update throws.
                                    Connections.sIsPollCardUpdate = "0";
                                    objCardUpdate.ConnectSiteForCardUpdate();
                                    Connections.sIsPollCardUpdate = "1";
                                }
                                catch (Exception e)
                                {
                                    ExceptionLogging.SaveExceptionToLogXML(e, "Communications", "SerialportConnection()", 0);
                                    throw;
                                }
                            }

                            // The gauge is polled only when PollTankGauge is set and GaugeType is
                            // neither 0 nor -1.
                            if (objClsCommon.PollTankGauge && objClsCommon.GaugeType != 0 && objClsCommon.GaugeType != -1)
                            {
                                try
                                {
                                    bIsPollGaugeRequest = true;

                                    // The pause before the gauge poll comes from the T3000
                                    // setting, in milliseconds.
                                    Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["T3000"].ToString()));

                                    //if sIsPollGauge = 0, poll status is blue in device form
                                    Connections.sIsPollGauge = "0";

                                    PollGauge();

                                    //if sIsPollGauge = 1, poll status is green in device form
                                    objResultData = objClsCommon.SendByeCommand();
                                    // In the gauge branch the bye command and port close happen
                                    // here. bIsPollGaugeRequest then skips them after the loop.
                                    objClsCommon.ClosePort();
                                    Connections.sIsPollGauge = "1";
                                }
                                catch (Exception e)
                                {
                                    ExceptionLogging.SaveExceptionToLogXML(e, "Communications", "SerialportConnection()", 0);
                                    // The flag is recorded as "False;" followed by the PollID, for
                                    // example "False;42".
                                    Connections.isGaugeSucessAfterFSC = "False;" + objClsCommon.PollID;

                                    throw;
                                }
                            }
                            break;
                        case "UpdateCard":
                            objCardUpdate.ConnectSiteForCardUpdate();
                            Connections.isSuccess = true;
                            break;
                        case "BackupCard":
                            objCardBackup.ConnectSiteForCardBackup();
                            Connections.isSuccess = true;
                            break;
                        case "BackupSystem":
                            objSiteBackup.ConnectSiteForSiteBackup();
                            Connections.isSuccess = true;
                            break;
                        case "Reprice":
                            RePrice objRePrice = new RePrice();
                            
                            //if do reprice fails throw an exception                                                        
                            if (!DoReprice(objClsCommon.SiteID))
                            {
                                Connections.isSuccess = false;

                                // this flag would decide whether the connection terminate command is to be send or not.
                                sIsRepriceSuccess = "false";
                            }
                            else
                            {
                                Connections.isSuccess = true;

                                // this flag would decide whether the connection terminate command is to be send or not.
                                sIsRepriceSuccess = "true";
                            }

                            break;
                    }
                }
                while (b);

                // A gauge poll has already closed the port. BackupSystem skips the bye command,
                // but its port is still closed.
                if (!bIsPollGaugeRequest)
                {
                    if (!objClsCommon.Process.Equals("BackupSystem"))
                    {
                        objResultData = objClsCommon.SendByeCommand();
                    }

                    objClsCommon.ClosePort();
                }

                // A failed reprice becomes an ApplicationException only after the bye command and
                // port close. This lets StartSerailPortRequests count it as a failed attempt and
                // retry.
                if (sIsRepriceSuccess == "false")
                {
                    throw new System.ApplicationException();
                }
            }
            catch (ApplicationException exc1)
            {
                // The port is already closed on this path, so only logging and marking failure
                // happen here.
                ExceptionLogging.SaveExceptionToLogXML(exc1, "Communications", "SerialportConnection()", 0);
                bIsProcesFailed = true;
                throw;
            }
            catch (Exception exc)
            {
                ExceptionLogging.SaveExceptionToLogXML(exc, "Communications", "SerialportConnection()", 0);
                // Other errors may come before the close after the loop, so the port is closed
                // here before rethrowing.
                objClsCommon.ClosePort();
                bIsProcesFailed = true;
                throw;
            }
            finally
            {
                // Any exception that escapes sets the flag to false. A normal finish sets it to
                // true.
                if (bIsProcesFailed)
                {
                    objClsCommon.IsProcessSuccessful = false;
                }
                else if (!bIsProcesFailed)
                {
                    objClsCommon.IsProcessSuccessful = true;
                }
            }
        }

        /// <summary>
        /// Sends each reprice entry marked "T" to the open port and reads the reply. It then
        /// returns to the menu and records the zone's result in the static lists. The result is
        /// false when any reply is a rejection.
        /// </summary>
        public bool DoReprice(string sSIteId)
        {
            bool bSuccess = true;
            try
            {
                // The zone comes from the static sZoneName, not from sSIteId.
                GetRepriceValues(sZoneName);

                // The values are a comma list, and idx is each entry's 1-based position among all
                // entries. For "1.999T,2.099,2.199T", entries 1 and 3 are sent with prices "1.999"
                // and "2.199". The EndsWith check is case-sensitive, so an entry ending in a
                // lowercase "t" is not sent.
                string[] arrRepValues = sReprcValues.Split(',');
                int idx = 1;
                RePrice objprice = new RePrice();

                string scratchGrdPrice = sReprcValues;
                foreach (string s in arrRepValues)
                {
                    if (s.EndsWith("T"))
                    {
                        // The trailing T is removed, leaving the price that goes in the fourth
                        // field after the position.
                        string p = s.Substring(0, s.Length - 1);

                        //data 1 "PPRD....28<GP#>28<RP#>28<PCArate>28" +
                        //data 2 "<Price>28<Error>28<PC$27 Usage>28" +
                        //data 3 "<Pesos Sold>28<PPL Dollars>28" +
                        //data 4 "<Dollar Cost>28<Gallons>28" +
                        //data 5 "<Pesos Cost>28<Pesos Margin>28" +
                        //data 6 "<PPP Increase Adjustment>28<PPL Increase Adjustment>28<Reserved>3
                        string data = Convert.ToChar(2).ToString() + "PPRD...." + Convert.ToChar(28).ToString() + idx.ToString() + Convert.ToChar(28).ToString() + Convert.ToChar(28).ToString() + Convert.ToChar(28).ToString() + p + Convert.ToChar(28).ToString() +
                            Convert.ToChar(28).ToString() + Convert.ToChar(28).ToString() + Convert.ToChar(28).ToString() + Convert.ToChar(28).ToString() + Convert.ToChar(28).ToString() + Convert.ToChar(28).ToString() +
                            Convert.ToChar(28).ToString() + Convert.ToChar(28).ToString() + Convert.ToChar(28).ToString() + Convert.ToChar(3).ToString();

                        // The checksum is worked out over the message without its first character.
                        // It is then appended along with a carriage return and line feed.
                        string check = objClsCommon.CalculateCheckSum(data.Remove(0, 1));
                        data = data + check + Convert.ToChar(13).ToString() + Convert.ToChar(10).ToString();

                        objClsCommon.SendCommand(data);

                        // Reads the reply up to the ">" prompt before the next entry is sent.
                        objResultData = objClsCommon.WaitForReprice(">");

                        // A reply starting with character 2 followed by "N" marks the whole
                        // reprice as failed. The loop still sends the remaining entries.
                        if (objResultData.ToString().StartsWith(Convert.ToChar(2).ToString() + "N"))
                        {
                            bSuccess = false;
                        }

                        Console.WriteLine(objResultData);
                        Thread.Sleep(200);
                    }
                    // idx advances for every entry, sent or not, so positions keep matching the
                    // list order.
                    idx++;
                    Thread.Sleep(200);
                }

                // after download is complete go back to menu
                objClsCommon.SendCommand(CommonClass.sCmdDwnPct + "\r\n");
                // The menu reply is read before the result is recorded.
                objResultData = objClsCommon.WaitForReprice(">");

                Console.WriteLine(objResultData);
                // RpVal is a copy with every t or T replaced by F, and only its length is used. A
                // length over 1 means the zone had more than one character of values.
                string RpVal = scratchGrdPrice.Replace('t', 'F').Replace('T', 'F');

                if (objClsCommon.IsPollSuccess && RpVal.Length > 1)
                {
                    // The Contains check keeps each "zone/site," pair from being added twice.
                    if (!(Comm_UpdatedSites.Contains(sZoneName + "/" + sSIteId + ",")))
                    {
                        Comm_UpdatedSites += sZoneName + "/" + sSIteId + ",";
                    }
                }

                if (!objClsCommon.IsPollSuccess && RpVal.Length > 1)
                {
                    // After an unsuccessful poll, the zone is added with a False marker, for
                    // example "North/False,".
                    string s = sZoneName + "/False,";

                    Comm_Zname += s;
                }

                return bSuccess;
            }
            catch (Exception exc)
            {
                ExceptionLogging.SaveExceptionToLogXML(exc, "Communications", "DoReprice(string sSIteId)",0 );
                throw;
            }
        }

        /// <summary>
        /// Polls the tank gauge only when the gauge fingerprint has changed, using a new ATGPoll
        /// object tied to the current common object. The pass-through port is enabled around the
        /// poll and disabled again after it.
        /// </summary>
        private void PollGauge()
        {
            try
            {
                bool bGaugeFingerPrintChanged = false;

                // Get gauge information for the site
                ATGPoll objATGPoll = new ATGPoll();
                objATGPoll.CLSCommon = objClsCommon;

                // The out flag reports whether the fingerprint changed. When it is false, no gauge
                // commands are sent.
                DataSet dsSiteConnection = objATGPoll.GetSiteGaugeInfoToPollGauge(out bGaugeFingerPrintChanged);

                if (bGaugeFingerPrintChanged)
                {
                    // Table 1 of the returned DataSet holds the ATG commands for this poll.
                    objATGPoll.ATGCommands = dsSiteConnection.Tables[1];

                    // Enable Pass Through port connection of Gauge
                    objATGPoll.EnablePassThroughPort();

                    // Command To TankGauge Processed here and Axyz Command Echo is pending.
                    objATGPoll.DoATGPoll();

                    // Disable Pass Through port connection of Gauge
                    objATGPoll.DisablePassThroughPort();
                }
            }
            catch (Exception e)
            {
                ExceptionLogging.SaveExceptionToLogXML(e, "Communications", "PollGauge()", 0);

                // The pass-through port is disabled only when the common object reports it
                // enabled. The rethrow then lets SerialportConnection mark the poll as failed and
                // close the port.
                if (objClsCommon.IsPassThroughPortEnabled)
                {
                    objATGPoll.DisablePassThroughPort();
                }

                throw;
            }
        }
    }
}
