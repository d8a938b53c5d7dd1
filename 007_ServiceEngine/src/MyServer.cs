/*
 * Runs one polling pass of the service engine and reports its shutdown. Each call to start marks
 * the engine as running, registers a console control handler the first time, and calls
 * stp_GetUpdatedRecordsForServiceEngine, which fills 36 output parameters describing pending work.
 * It runs stp_Scheduler when a new minute has begun. It then starts a thread for each kind of
 * request whose checked outputs are not DBNull, and it appends a line to a cancellation log when a
 * cancellation is reported. Static fields and the CommonClass started flags carry state from one
 * pass to the next. OnControlEvent marks the engine stopped and mails a notice built from
 * configured settings.
 */
using System;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Threading;
using System.IO;
using System.Net.Mail;
using DataBaseLayer;

namespace ServiceEngine
{
    internal class MyServer
    {
        [DllImport("wininet.dll", CharSet = CharSet.Auto)]
        private static extern bool InternetGetConnectedState(
            ref ConnectionState lpdwFlags,
            int dwReserved);

        //very important for closing event
        //The SetConsoleCtrlHandler function adds or removes an application-defined HandlerRoutine function from the list of handler functions for the calling process.
        [DllImport("Kernel32")]
       private static extern bool SetConsoleCtrlHandler(ControlEventHandler handler, bool add);
        // The minute stp_Scheduler last ran in, kept across passes so that it runs once a minute.
        private static int iSchedulerMinute = -1;
        // The console handler, kept for the life of the process so native code never calls a
        // collected delegate.
        private static ControlEventHandler controlEventHandler;

        /// <summary>
        /// Each call creates its own local state. blnServiceEngineStatus starts false, and
        /// serviceStatus is the minute stp_Scheduler last ran in. So stp_Scheduler runs once in
        /// each minute, on the first pass after more than 15 seconds of it have passed.
        /// </summary>
        public void start()
        {
            CommonClass cObjCommon = new CommonClass();
            // sr and AtgSchedue supply the StartRequest methods for the two scheduler threads
            // started further down.
            SchedulerRequests sr = new SchedulerRequests();
            ATGSchedulerRequests AtgSchedue = new ATGSchedulerRequests();
            Connections cObjConn = new Connections();
            bool blnServiceEngineStatus = false;
            int serviceStatus, timeServiceEnd;
            // The running status is written on every pass, before the try block. A database
            // failure here therefore propagates to the caller instead of being printed like the
            // errors caught below.
            SqlParameter serviceStatusValue = new SqlParameter("@serviceEngineStatus", System.Data.SqlDbType.Bit);
            serviceStatusValue.Value = true;
            SqlHelper.ExecuteNonQuery(Connections._ConnString, System.Data.CommandType.StoredProcedure, "stp_ServiceEngineStatus", serviceStatusValue);
            DateTime servicetime = DateTime.Now;
            // Copies the last scheduler minute into a local. The minute check below compares
            // against this copy, and only the static field survives the call.
            serviceStatus = iSchedulerMinute;

            try
            {
                // Registers the handler once, on the first pass.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT && controlEventHandler == null)
                {
                    controlEventHandler = new ControlEventHandler(OnControlEvent);
                    SetConsoleCtrlHandler(controlEventHandler, true);
                }
                //start of service

                SqlParameter[] aParametersRetrieves = new SqlParameter[36];
                // Every entry is an output parameter that the procedure fills. Entries are read by
                // index below, and the started threads receive this same array. Changing a
                // position therefore changes what both this method and each thread read.
                aParametersRetrieves[0] = new SqlParameter("@iCUSRCardUpdateId", System.Data.SqlDbType.Int, 4);
                aParametersRetrieves[0].Direction = ParameterDirection.Output;
                aParametersRetrieves[1] = new SqlParameter("@vCUSRSiteId", System.Data.SqlDbType.VarChar, 20);
                aParametersRetrieves[1].Direction = ParameterDirection.Output;
                aParametersRetrieves[2] = new SqlParameter("@vCUSRUserName", System.Data.SqlDbType.VarChar, 30);
                aParametersRetrieves[2].Direction = ParameterDirection.Output;
                aParametersRetrieves[3] = new SqlParameter("@iRCRRequestId", System.Data.SqlDbType.Int, 4);
                aParametersRetrieves[3].Direction = ParameterDirection.Output;
                aParametersRetrieves[4] = new SqlParameter("@vRCRSiteId", System.Data.SqlDbType.VarChar, 20);
                aParametersRetrieves[4].Direction = ParameterDirection.Output;
                aParametersRetrieves[5] = new SqlParameter("@vRCRUserId", System.Data.SqlDbType.VarChar, 30);
                aParametersRetrieves[5].Direction = ParameterDirection.Output;
                aParametersRetrieves[6] = new SqlParameter("@vSBRRSiteId", System.Data.SqlDbType.VarChar, 3);
                aParametersRetrieves[6].Direction = ParameterDirection.Output;
                aParametersRetrieves[7] = new SqlParameter("@vSBRRUserId", System.Data.SqlDbType.VarChar, 30);
                aParametersRetrieves[7].Direction = ParameterDirection.Output;
                aParametersRetrieves[8] = new SqlParameter("@cSBRRBackupOrRestore", System.Data.SqlDbType.Char, 1);
                aParametersRetrieves[8].Direction = ParameterDirection.Output;
                aParametersRetrieves[9] = new SqlParameter("@iSBRRRequestId", System.Data.SqlDbType.Int, 1);
                aParametersRetrieves[9].Direction = ParameterDirection.Output;
                aParametersRetrieves[10] = new SqlParameter("@vCBRRSiteId", System.Data.SqlDbType.VarChar, 3);
                aParametersRetrieves[10].Direction = ParameterDirection.Output;
                aParametersRetrieves[11] = new SqlParameter("@vCBRRUserId", System.Data.SqlDbType.VarChar, 30);
                aParametersRetrieves[11].Direction = ParameterDirection.Output;
                aParametersRetrieves[12] = new SqlParameter("@cCBRRBackupOrRestore", System.Data.SqlDbType.Char, 1);
                aParametersRetrieves[12].Direction = ParameterDirection.Output;
                aParametersRetrieves[13] = new SqlParameter("@iCBRRRequestId", System.Data.SqlDbType.Int, 1);
                aParametersRetrieves[13].Direction = ParameterDirection.Output;
                aParametersRetrieves[14] = new SqlParameter("@iPollingPollId", System.Data.SqlDbType.Int, 3);
                aParametersRetrieves[14].Direction = ParameterDirection.Output;
                aParametersRetrieves[15] = new SqlParameter("@vPollingSiteId", System.Data.SqlDbType.VarChar, 30);
                aParametersRetrieves[15].Direction = ParameterDirection.Output;
                aParametersRetrieves[16] = new SqlParameter("@vPollingUserId", System.Data.SqlDbType.VarChar, 30);
                aParametersRetrieves[16].Direction = ParameterDirection.Output;
                aParametersRetrieves[17] = new SqlParameter("@vTerminalSiteId", System.Data.SqlDbType.VarChar, 30);
                aParametersRetrieves[17].Direction = ParameterDirection.Output;
                aParametersRetrieves[18] = new SqlParameter("@vSendCommand", System.Data.SqlDbType.VarChar, 100);
                aParametersRetrieves[18].Direction = ParameterDirection.Output;
                aParametersRetrieves[19] = new SqlParameter("@vConnectionType", System.Data.SqlDbType.VarChar, 30);
                aParametersRetrieves[19].Direction = ParameterDirection.Output;
                aParametersRetrieves[20] = new SqlParameter("@vTerminalUserId", System.Data.SqlDbType.VarChar, 50);
                aParametersRetrieves[20].Direction = ParameterDirection.Output;
                aParametersRetrieves[21] = new SqlParameter("@vATGSiteId", System.Data.SqlDbType.VarChar, 3);
                aParametersRetrieves[21].Direction = ParameterDirection.Output;
                aParametersRetrieves[22] = new SqlParameter("@iATGPollId", System.Data.SqlDbType.Int, 1);
                aParametersRetrieves[22].Direction = ParameterDirection.Output;
                aParametersRetrieves[23] = new SqlParameter("@vATGPollUserId", System.Data.SqlDbType.VarChar, 30);
                aParametersRetrieves[23].Direction = ParameterDirection.Output;
                aParametersRetrieves[24] = new SqlParameter("@iATGRequestId", System.Data.SqlDbType.VarChar, 30);
                aParametersRetrieves[24].Direction = ParameterDirection.Output;
                aParametersRetrieves[25] = new SqlParameter("@iCBRRPollId", System.Data.SqlDbType.Int, 2);
                aParametersRetrieves[25].Direction = ParameterDirection.Output;
                aParametersRetrieves[26] = new SqlParameter("@vCUSRPollId", System.Data.SqlDbType.Int, 2);
                aParametersRetrieves[26].Direction = ParameterDirection.Output;
                aParametersRetrieves[27] = new SqlParameter("@iSBRRPollId", System.Data.SqlDbType.Int, 2);
                aParametersRetrieves[27].Direction = ParameterDirection.Output;
                aParametersRetrieves[28] = new SqlParameter("iSchedulerReq", System.Data.SqlDbType.Int, 2);
                aParametersRetrieves[28].Direction = ParameterDirection.Output;
                aParametersRetrieves[29] = new SqlParameter("iATGSchedulerReq", System.Data.SqlDbType.Int, 2);
                aParametersRetrieves[29].Direction = ParameterDirection.Output;
                aParametersRetrieves[30] = new SqlParameter("vCancellingSiteID", System.Data.SqlDbType.VarChar, 50);
                aParametersRetrieves[30].Direction = ParameterDirection.Output;
                aParametersRetrieves[31] = new SqlParameter("vCancellingUserID", System.Data.SqlDbType.VarChar, 50);
                aParametersRetrieves[31].Direction = ParameterDirection.Output;
                aParametersRetrieves[32] = new SqlParameter("@vCancellingAction", System.Data.SqlDbType.VarChar, 50);
                aParametersRetrieves[32].Direction = ParameterDirection.Output;
                aParametersRetrieves[33] = new SqlParameter("@vSBRRLogDate", System.Data.SqlDbType.VarChar, 30);
                aParametersRetrieves[33].Direction = ParameterDirection.Output;
                aParametersRetrieves[34] = new SqlParameter("@vSBRREmailLog", System.Data.SqlDbType.VarChar, 200);
                aParametersRetrieves[34].Direction = ParameterDirection.Output;
                aParametersRetrieves[35] = new SqlParameter("@vIsTrnFileCreation", System.Data.SqlDbType.VarChar, 50);
                aParametersRetrieves[35].Direction = ParameterDirection.Output;

                // The scalar result is discarded; only the output parameter values are used.
                SqlHelper.ExecuteScalar(Connections._ConnString, System.Data.CommandType.StoredProcedure, "stp_GetUpdatedRecordsForServiceEngine", aParametersRetrieves);
                // Read after the procedure call, so this is the minute in which the lookup
                // finished.
                timeServiceEnd = DateTime.Now.Minute;

                // Trace, with the stored minute at 5: a pass at minute 6, second 8 skips because 8
                // is not above 15. A pass at minute 6, second 17 runs the scheduler and stores 6.
                // A later pass in minute 6 skips because the minutes match. Only the minute field
                // is compared, so a pass in the same minute of a later hour counts as already run.
                // The first call always differs, because the stored value starts at -1.
                if (serviceStatus != timeServiceEnd && !blnServiceEngineStatus)
                {
                    if (DateTime.Now.Second > 15)
                    {
                        blnServiceEngineStatus = true;
                        serviceStatus = timeServiceEnd;
                        // Storing the minute in the static field is what carries it to the next
                        // call.
                        iSchedulerMinute = timeServiceEnd;
                    }
                }

                if (blnServiceEngineStatus)
                {
                    SqlHelper.ExecuteNonQuery(Connections._ConnString, System.Data.CommandType.StoredProcedure, "stp_Scheduler");
                    blnServiceEngineStatus = false;
                }

                // One CardUpdate instance serves both card threads below.
                CardUpdate cuObj = new CardUpdate();

                // Each block starts a thread only when the outputs it checks are not DBNull, and
                // passes the whole array to the thread method. Threads are not joined, so start
                // returns while they still run. They are foreground threads by default, so they
                // keep the process alive until they finish.
                if (aParametersRetrieves[0].Value != DBNull.Value && aParametersRetrieves[1].Value != DBNull.Value)
                {
                    Thread CardUpdateIntoFsc = new Thread(cuObj.CardUpdateIntoFsc);
                    CardUpdateIntoFsc.Start(aParametersRetrieves);
                }

                if (aParametersRetrieves[3].Value != DBNull.Value && aParametersRetrieves[4].Value != DBNull.Value)
                {
                    Thread ResendCards = new Thread(cuObj.ResendCards);
                    ResendCards.Start(aParametersRetrieves);
                }

                // Needs indexes 6, 7 and 8 all set.
                if (aParametersRetrieves[6].Value != DBNull.Value && aParametersRetrieves[7].Value != DBNull.Value && aParametersRetrieves[8].Value != DBNull.Value)
                {
                    SiteBackupRestore sbrObj = new SiteBackupRestore();
                    Thread SiteBackupFromRestoreToFSC = new Thread(sbrObj.SiteBackupFromRestoreToFSC);
                    SiteBackupFromRestoreToFSC.Start(aParametersRetrieves);
                }

                // Needs indexes 10, 11 and 12 all set.
                if (aParametersRetrieves[10].Value != DBNull.Value && aParametersRetrieves[11].Value != DBNull.Value && aParametersRetrieves[12].Value != DBNull.Value)
                {
                    CardBackupRestore cbrObj = new CardBackupRestore();
                    Thread CardBackupFromRestoreToFSC = new Thread(cbrObj.CardBackupFromRestoreToFSC);
                    CardBackupFromRestoreToFSC.Start(aParametersRetrieves);
                }

                // Needs indexes 14, 15 and 16 all set.
                if (aParametersRetrieves[14].Value != DBNull.Value && aParametersRetrieves[15].Value != DBNull.Value && aParametersRetrieves[16].Value != DBNull.Value)
                {
                    PollEngine peObj = new PollEngine();
                    Thread pollThread = new Thread(peObj.PollThread);
                    pollThread.Start(aParametersRetrieves);
                }

                // Only indexes 17 and 19 are checked, so index 18 may still be DBNull when the
                // terminal thread starts.
                if (aParametersRetrieves[17].Value != DBNull.Value && aParametersRetrieves[19].Value != DBNull.Value)
                {
                    TerminalEngine teObj = new TerminalEngine();
                    Thread terminalThread = new Thread(teObj.TerminalEngineConnection);
                    terminalThread.Start(aParametersRetrieves);
                }

                // Index 28 is compared as text. DBNull.Value.ToString() gives an empty string,
                // which also differs from "0", so DBNull here starts the thread too. The flag is
                // set before the thread starts; while it stays true, later passes start no second
                // scheduler thread.
                if (!aParametersRetrieves[28].Value.ToString().Equals("0") && !CommonClass.bSchdulerRequestStarted)
                {
                    CommonClass.bSchdulerRequestStarted = true;
                    Thread bSchedulerRequestThread = new Thread(sr.StartRequest);
                    bSchedulerRequestThread.Start();
                }

                // Same rule for the ATG scheduler, using index 29 and its own flag.
                if (!aParametersRetrieves[29].Value.ToString().Equals("0") && !CommonClass.bATGSchdulerRequestStarted)
                {
                    CommonClass.bATGSchdulerRequestStarted = true;
                    Thread bATGSchedulerRequestThread = new Thread(AtgSchedue.StartRequest);
                    bATGSchedulerRequestThread.Start();
                }

                if (aParametersRetrieves[30].Value != DBNull.Value && aParametersRetrieves[31].Value != DBNull.Value)
                {
                    // The folder path is relative to the current working directory and named by
                    // today's date as yyyyMMdd, giving one folder per day. CreateDirectory also
                    // creates the parent CancelLogs folder when it is missing.
                    string sLogPath = "../CancelLogs/" + DateTime.Now.Year + DateTime.Now.ToString("MM") + DateTime.Now.ToString("dd");
                    if (!Directory.Exists(sLogPath))
                    {
                        Directory.CreateDirectory(sLogPath);
                    }

                    // The name joins user ID, site ID and action with no separator between them,
                    // then adds "_" and the date. Index 32 is not checked, so a DBNull action
                    // contributes an empty string.
                    string sLogFileName = aParametersRetrieves[31].Value.ToString() + aParametersRetrieves[30].Value.ToString() + aParametersRetrieves[32].Value.ToString() + "_" + DateTime.Now.Year + DateTime.Now.ToString("MM") + DateTime.Now.ToString("dd");
                    sLogPath = sLogPath + "\\" + sLogFileName + ".txt";

                    // AppendText creates the file when it is absent, so repeated cancellations for
                    // the same user, site and action on one day go into one file.
                    StreamWriter sw = File.AppendText(sLogPath);
                    sw.WriteLine("\r\n" + DateTime.Now.ToString() + " : Cancelling\r\n");
                    sw.Close();
                }
            }
            catch (SqlException ex)
            {
                Console.WriteLine(ex.Message);                
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);                
            }
        }
        
        // This delegate is for closing event
        public delegate bool ControlEventHandler(ConsoleEvent consoleEvent);

        //A collection or type of control events can be sent to your console application.
        //CTRL_C_EVENT Signifies a CTRL+C event.
        //CTRL_CLOSE_EVENT Signifies a control event when the console is closed.
        //CTRL_BREAK_EVENT-Signifies a break event.
        //CTRL_LOGOFF_EVENT-Signifies a logoff event.
        //CTRL_SHUTDOWN_EVENT-Signifies a shutdown event
        public enum ConsoleEvent
        {
            /// <summary>
            /// OnControlEvent does not look at which event arrived, so every listed event gets the
            /// same handling.
            /// </summary>
            CTRL_C_EVENT = 0,
            CTRL_BREAK_EVENT = 1,
            CTRL_CLOSE_EVENT = 2,
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT = 6
        }
        
        //close event
        //when the console application get killed, following function will be called
        //it marks the service engine as stopped and sends a notification mail
        public static bool OnControlEvent(ConsoleEvent consoleEvent)
        {
            try
            {
                // The stopped status is written first, so it is recorded even if reading the mail
                // settings or sending fails below.
                SqlParameter serviceStatusValue = new SqlParameter("@serviceEngineStatus", System.Data.SqlDbType.Bit);
                serviceStatusValue.Value = false;
                SqlHelper.ExecuteNonQuery(Connections._ConnString, System.Data.CommandType.StoredProcedure, "stp_ServiceEngineStatus", serviceStatusValue);
                // AppSettings returns null for a missing key, so the ToString call throws. The
                // catch below then prints the error and no mail is sent.
                string sTo = System.Configuration.ConfigurationManager.AppSettings["TO"].ToString();
                string sCc = System.Configuration.ConfigurationManager.AppSettings["CC"].ToString();
                string sBcc = System.Configuration.ConfigurationManager.AppSettings["BCC"].ToString();
                string sFrom = System.Configuration.ConfigurationManager.AppSettings["FROM"].ToString();
                string sBody = System.Configuration.ConfigurationManager.AppSettings["BODY"].ToString();
                string sSubject = System.Configuration.ConfigurationManager.AppSettings["SUB"].ToString();
                string sHost = System.Configuration.ConfigurationManager.AppSettings["HOST"].ToString();

                MailMessage msgMail = new MailMessage();
                msgMail.From = new MailAddress(sFrom);
                // An empty TO only prints a notice. The message is still built and sent with
                // whatever CC and Bcc addresses are configured.
                if (sTo.Equals(string.Empty))
                    Console.WriteLine("Please mention 'TO' Mail Address");
                else
                {
                    // Each list is split on semicolons, so a setting holding two entries separated
                    // by ";" adds two recipients.
                    foreach (string sCurrTo in sTo.Split(';'))
                        msgMail.To.Add(sCurrTo);
                }

                if (!sCc.Equals(string.Empty))
                {
                    foreach (string sCurrCc in sCc.Split(';'))
                        msgMail.CC.Add(sCurrCc);
                }

                if (!sBcc.Equals(string.Empty))
                {
                    foreach (string sCurrBcc in sBcc.Split(';'))
                        msgMail.Bcc.Add(sCurrBcc);
                }

                msgMail.Body = sBody;
                msgMail.Subject = sSubject;

                // Uses the configured host on the default SMTP port. Send blocks until the server
                // accepts the message or the call fails.
                SmtpClient smtp = new SmtpClient(sHost);
                smtp.Send(msgMail);

                // Returning true on every path tells Windows the event was handled, so no other
                // handler in the process's list is called for it.
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return true;
        }
    }
}
