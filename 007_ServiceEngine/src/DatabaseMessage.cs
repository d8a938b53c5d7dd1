/*
 * Records status reports for card, site, polling and terminal operations by running one stored
 * procedure per report type. Each public method packs its arguments into a SqlParameter array and
 * hands it to SqlHelper with the shared connection string Connections._ConnString. The class keeps
 * no state, so the methods do not depend on each other or on any call order. Every method catches
 * any exception, writes it to the XML exception log under "Communications" with its own signature
 * text, and rethrows it.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;

using DataBaseLayer;

namespace ServiceEngine
{
    /// <summary>
    /// Class To Update DataBase With Different Op. Status
    /// </summary>
    public class DatabaseMessage
    {
        #region Public Methods for responses to Transaction status and polling status

        /// <summary>
        /// Method To Update CardUpdateMessage Status
        /// </summary>
        /// <param name="iCardUpdateID"></param>
        /// <param name="sMessage"></param>
        public void CardUpdateMessageStatus(int iCardUpdateID, string sMessage)
        {
            try
            {
               
                // The array length must equal the number of parameters filled in below; add a slot
                // here whenever a parameter is added.
                SqlParameter[] analyticalCustomersParam = new SqlParameter[2];

                // SqlParameter binds by name, so "@iCardUpdateSiteId" must match the procedure's
                // declared parameter even though the C# argument is called iCardUpdateID.
                analyticalCustomersParam[0] = new SqlParameter("@iCardUpdateSiteId", iCardUpdateID);
                analyticalCustomersParam[1] = new SqlParameter("@vMessage", sMessage);
                
                // ExecuteNonQuery runs the procedure only for its side effect, and the
                // affected-row count it returns is discarded.
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_CardUpdateMessageStatus", analyticalCustomersParam);

            }
            catch (Exception ex)
            {
                // The signature string is the only thing in the log that identifies this method,
                // so keep it in step with the real signature if the parameters change.
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CardUpdateMessageStatus(int iCardUpdateID, string sMessage)");
                // A bare throw rethrows the original exception with its stack trace, so callers
                // still see the failure after it has been logged.
                throw;
            }

        }

        /// <summary>
        /// Method To Update CardBackupMessage Status
        /// </summary>
        /// <param name="iRequestId"></param>
        /// <param name="sMessage"></param>
        public void CardBackupRestoreMessageStatus(int iRequestId, string sMessage)
        {
            try
            {

                SqlParameter[] analyticalCustomersParam = new SqlParameter[2];

                // "@iRequestId" is the same parameter name used by the resend and site
                // backup/restore/log-mail methods, each against its own procedure.
                analyticalCustomersParam[0] = new SqlParameter("@iRequestId", iRequestId);
                analyticalCustomersParam[1] = new SqlParameter("@vMessage", sMessage);
                
                // The procedure name differs from the site methods' shared procedure, so card
                // backup/restore reports go to a separate update path.
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_CardBackupRestoreStatusMessage", analyticalCustomersParam);

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CardBackupRestoreMessageStatus(int iRequestId, string sMessage)");
                throw;
            }

        }

        /// <summary>
        /// Method To Update CardResend Status
        /// </summary>
        /// <param name="iResendRequestId"></param>
        /// <param name="sMessage"></param>
        public void CardResendMessageStatus(int iResendRequestId, string sMessage)
        {
            try
            {

                SqlParameter[] analyticalCustomersParam = new SqlParameter[2];

                // The argument is named iResendRequestId but is bound to "@iRequestId", the name
                // stp_ResendCardMessageStatus expects.
                analyticalCustomersParam[0] = new SqlParameter("@iRequestId", iResendRequestId);
                analyticalCustomersParam[1] = new SqlParameter("@vMessage", sMessage);
                
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_ResendCardMessageStatus", analyticalCustomersParam);

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "CardResendMessageStatus(int iResendRequestId, string sMessage)");
                throw;
            }

        }

        /// <summary>
        /// Method To Update SiteBackup Status
        /// </summary>
        /// <param name="iRequestId"></param>
        /// <param name="sMessage"></param>
        public void SiteBackupMessageStatus(int iRequestId, string sMessage)
        {
            try
            {

                SqlParameter[] analyticalCustomersParam = new SqlParameter[2];

                analyticalCustomersParam[0] = new SqlParameter("@iRequestId", iRequestId);
                analyticalCustomersParam[1] = new SqlParameter("@vMessage", sMessage);

                // SiteBackupMessageStatus, SiteRestoreMessageStatus and SiteLogMailRequestedStatus
                // all call stp_SiteBackupRestoreStatusMessage with the same two parameters, so
                // nothing sent to the database shows which of the three made the call.
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_SiteBackupRestoreStatusMessage", analyticalCustomersParam);

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SiteBackupMessageStatus(int iRequestId, string sMessage)");
                throw;
            }

        }

        /// <summary>
        /// Method To Update SiteRestore Status
        /// </summary>
        /// <param name="iRequestId"></param>
        /// <param name="sMessage"></param>
        public void SiteRestoreMessageStatus(int iRequestId, string sMessage)
        {
            try
            {
               
                SqlParameter[] analyticalCustomersParam = new SqlParameter[2];

                analyticalCustomersParam[0] = new SqlParameter("@iRequestId", iRequestId);
                analyticalCustomersParam[1] = new SqlParameter("@vMessage", sMessage);
                
                // Same procedure and parameters as the site backup method; only the logged
                // signature differs if this fails.
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_SiteBackupRestoreStatusMessage", analyticalCustomersParam);

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SiteRestoreMessageStatus(int iRequestId, string sMessage)");
                throw;
            }

        }

        /// <summary>
        /// Method To Update SiteLogMailRequestStatus
        /// </summary>
        /// <param name="iRequestId"></param>
        /// <param name="sMessage"></param>
        public void SiteLogMailRequestedStatus(int iRequestId, string sMessage)
        {
            try
            {

                SqlParameter[] analyticalCustomersParam = new SqlParameter[2];

                analyticalCustomersParam[0] = new SqlParameter("@iRequestId", iRequestId);
                analyticalCustomersParam[1] = new SqlParameter("@vMessage", sMessage);
                
                // Same procedure as the site backup and restore methods, so a log-mail status is
                // stored through the backup/restore status path.
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_SiteBackupRestoreStatusMessage", analyticalCustomersParam);

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SiteLogMailRequestedStatus(int iRequestId, string sMessage)");
                throw;
            }

        }

        /// <summary>
        /// Method To Update Poll Log Status
        /// </summary>
        /// <param name="sSiteId"></param>
        /// <param name="bIsSucessful"></param>
        /// <param name="sProcess"></param>
        public void UpdatePollLogStatus(string sSiteId, bool bIsSucessful, string sProcess)
        {
            try
            {

                // Three slots for site id, success flag and process name.
                SqlParameter[] analyticalCustomersParam = new SqlParameter[3];

                analyticalCustomersParam[0] = new SqlParameter("@vSiteId", sSiteId);
                // A bool value makes SqlParameter infer SqlDbType.Bit, so true is sent as 1 and
                // false as 0.
                analyticalCustomersParam[1] = new SqlParameter("@bIsSuccess", bIsSucessful);
                analyticalCustomersParam[2] = new SqlParameter("@vProcess", sProcess);
                
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdatePollLogStatus", analyticalCustomersParam);

            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "UpdatePollLogStatus(string sSiteId, bool bIsSucessful, string sProcess)");
                throw;
            }
        }

        /// <summary>
        /// Method To Update Poll Message Status
        /// </summary>
        /// <param name="sSiteId"></param>
        /// <param name="bFlag"></param>
        /// <param name="sStatus"></param>
        /// <param name="sUserId"></param>
        public void PollingMessageStatus(string sSiteId, bool bFlag, string sStatus, string sUserId)
        {
            try
            {
                
                // Four slots; the order in the array differs from the method's argument order,
                // which is harmless because stored-procedure parameters are matched by name.
                SqlParameter[] analyticalCustomersParam = new SqlParameter[4];

                analyticalCustomersParam[0] = new SqlParameter("@vSiteId", sSiteId);
                // sStatus, the third C# argument, fills "@vPollStatus", and bFlag, the second,
                // fills "@bFlag"; keep the names paired correctly if the signature is reordered.
                analyticalCustomersParam[1] = new SqlParameter("@vPollStatus", sStatus);
                analyticalCustomersParam[2] = new SqlParameter("@bFlag", bFlag);
                analyticalCustomersParam[3] = new SqlParameter("@vUserId", sUserId);
                
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdatePollStatus", analyticalCustomersParam);


            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "PollingMessageStatus(string sSiteId, bool bFlag, string sStatus, string sUserId)");
                throw;
            }

        }

        /// <summary>
        /// Method to Update DataBase For ConsoleWindow
        /// </summary>
        /// <param name="sSiteID"></param>
        /// <param name="sMessage"></param>
        /// <param name="sFlag"></param>
        public void TerminalWindowMessageStatus(string sSiteID, StringBuilder sMessage, string sFlag)
        {
            try
            {
                SqlParameter[] analyticalCustomersParam = new SqlParameter[3];

                analyticalCustomersParam[0] = new SqlParameter("@vSiteId", sSiteID);
                // The type-and-size constructor takes no value, so the value is set on the next
                // line; SqlDbType.Text with a size of 80000000 lets a long buffered terminal
                // transcript be sent without truncation to a short string length.
                analyticalCustomersParam[1] = new SqlParameter("@vrecData", SqlDbType.Text, 80000000);
                // ToString flattens the StringBuilder once here; a null sMessage throws at this
                // line, and the exception is logged and rethrown like any other failure.
                analyticalCustomersParam[1].Value = sMessage.ToString();
                analyticalCustomersParam[2] = new SqlParameter("@vFlag", sFlag);
              
                // Unlike the other methods this uses ExecuteScalar, and any first-column value the
                // procedure returns is discarded.
                SqlHelper.ExecuteScalar(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateTerminalEngine", analyticalCustomersParam);

            }
            catch (Exception ex)
            {
                // The logged signature names the StringBuilder parameter type, which separates
                // this entry from the string-based methods in the log.
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "TerminalWindowMessageStatus(string sSiteID, StringBuilder sMessage, string sFlag)");
                throw;
            }
        }
        #endregion
    }
}
