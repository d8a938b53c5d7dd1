/*
 * Writes timestamped lines into log files and plain lines into transaction files, each kept in a
 * yyyyMMdd folder under a root folder read from the application settings. It can also copy one
 * day's log file and mail the copy on request. WriteLog and WriteTrnFile build the day's path,
 * which creates today's folder as a side effect. They then let OpenLog or OpenTrnLog create an
 * empty file if needed and append under a lock on the instance. GetLogFilesToTroubleShoot takes a
 * SqlParameter array and validates the requested path. On Windows it adjusts the file's access
 * rules, then copies the file, mails the copy through SendMail and waits on FileInUse before
 * deleting it. It reports the outcome through DatabaseMessage and finally aborts the thread it
 * runs on.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Web;
using System.Web.Mail;
using System.Configuration;
using System.Text;
using System.Security.AccessControl;
using System.Threading;
using System.Net;
using System.Data.SqlClient;

namespace ServiceEngine
{
    
    /// <summary>
    /// Writers are serialized with lock(this), so only calls on the same Log instance wait for each
    /// other; separate instances writing the same file do not.
    /// </summary>
    public class Log
    {
        #region Private Properties
        /// <summary>
        /// Read from the LogFile setting on every access; a missing key makes ToString throw a
        /// NullReferenceException.
        /// </summary>
        private string RootPath
        {
            get
            {
                return ConfigurationManager.AppSettings["LogFile"].ToString();
            }
        }

        /// <summary>
        /// Same as RootPath but for the TrnFile setting, the root of the transaction folders.
        /// </summary>
        private string RootTrnPath
        {
            get
            {
                return ConfigurationManager.AppSettings["TrnFile"].ToString();
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        ///     This function is called to make sure the log file exists in the filepath given in config file
        /// </summary>
        /// <returns>returns true once the log file exists.</returns>
        private bool OpenLog(string sFileName)
        {
            try
            {
                // Building the path calls GetTodayDirectoryName, which creates today's folder, so
                // the directory exists before the file check.
                FileInfo logFileInfo = new FileInfo(this.GetFilePath(sFileName));
                if (!logFileInfo.Exists)
                {
                    lock (this)
                    {
                        // The new file is created empty and closed at once, so the later
                        // AppendText call can open it; the method returns true or throws, never
                        // false.
                        FileStream logFileStream = logFileInfo.Create();
                        logFileStream.Close();
                        logFileStream.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure is recorded in the XML exception log and rethrown unchanged, a
                // pattern repeated in each method of this class.
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "OpenLog(string sFileName)");
                throw;
            }
            return true;
        }

        /// <summary>
        /// This function is called to open Trn log file in filepath given in config file
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        private bool OpenTrnLog(string sFileName)
        {
            try
            {
                // Resolves the path under the transaction root and creates today's folder there if
                // missing.
                FileInfo logFileInfo = new FileInfo(this.GetTrnFilePath(sFileName));
                if (!logFileInfo.Exists)
                {
                    lock (this)
                    {
                        FileStream logFileStream = logFileInfo.Create();
                        logFileStream.Close();
                        logFileStream.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "OpenTrnLog(string sFileName)");
                throw;
            }
            return true;
        }

        /// <summary>
        /// This function is called to write the log data into log file
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="sData"></param>
        public void WriteLog(string sFileName, string sData)
        {
            try
            {
                // The path is resolved here and again inside OpenLog, and each resolution reads
                // the clock and checks today's folder.
                FileInfo logFileInfo = new FileInfo(this.GetFilePath(sFileName));
                if (OpenLog(sFileName))
                {
                    // Gives lines like "MM/dd/yyyy HH:mm:ss.fff message", a 23-character stamp
                    // followed by a space.
                    sData = this.GetCurrentTimeStamp() + " " + sData;
                    lock (this)
                    {
                        StreamWriter logFileWriter;
                        // Retries without limit while the file cannot be opened, pausing 2000 ms
                        // after each IOException; any other exception leaves the loop and reaches
                        // the outer catch.
                        while (true)
                        {
                            try
                            {
                                logFileWriter = logFileInfo.AppendText();
                                logFileWriter.WriteLine(sData);
                                logFileWriter.Close();
                                logFileWriter.Dispose();
                                break;
                            }
                            catch (IOException)
                            {
                                // The lock is held during the pause, so other WriteLog or
                                // WriteTrnFile calls on this instance block until the write
                                // succeeds.
                                Thread.Sleep(2000);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WriteLog(string sFileName, string sData)");
                throw;
            }

        }

        /// <summary>
        /// This function is called to write poll data as Trn files
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="sData"></param>
        public void WriteTrnFile(string sFileName, string sData)
        {
            try
            {
                FileInfo logFileInfo = new FileInfo(this.GetTrnFilePath(sFileName));
                if (OpenTrnLog(sFileName))
                {
                    // Transaction lines get only a leading space and no timestamp.
                    sData = " " + sData;
                    lock (this)
                    {
                        StreamWriter logFileWriter;
                        // Unlike WriteLog there is no retry, so an IOException from a busy file
                        // goes straight to the catch and is rethrown.
                        logFileWriter = logFileInfo.AppendText();
                        logFileWriter.WriteLine(sData);
                        logFileWriter.Close();
                        logFileWriter.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "WriteTrnFile(string sFileName, string sData)");
                throw;
            }
        }
        #endregion

        #region Private Methods for Reading Config and Writing the Logs

        /// <summary>
        /// Creates a directory with todays date in the path specified by config file
        /// </summary>
        /// <returns></returns>
        private string GetTodayDirectoryName()
        {
            // The folder name comes from the local clock. Create is only called when the folder is
            // missing.
            string sDirectoryName = string.Format("{0:yyyyMMdd}", DateTime.Now);
            try
            {
                // This uses "/" while GetFilePath joins with "\\"; Windows accepts both
                // separators.
                DirectoryInfo logDirectoryInfo = new DirectoryInfo(this.RootPath + "/" + sDirectoryName);
                if (!logDirectoryInfo.Exists)
                {
                    logDirectoryInfo.Create();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "GetTodayDirectoryName()");
                throw;
            }
            return sDirectoryName;
        }

        /// <summary>
        /// Creates a Trn directory with todays date in the path specified by config file
        /// </summary>
        /// <returns></returns>
        private string GetTodayTrnDirectoryName()
        {
            string sDirectoryName = string.Format("{0:yyyyMMdd}", DateTime.Now);
            try
            {
                // Same daily folder scheme as GetTodayDirectoryName, but under the TrnFile root.
                DirectoryInfo logDirectoryInfo = new DirectoryInfo(this.RootTrnPath + "/" + sDirectoryName);
                if (!logDirectoryInfo.Exists)
                {
                    logDirectoryInfo.Create();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "GetTodayTrnDirectoryName()");
                throw;
            }
            return sDirectoryName;
        }
        /// <summary>
        /// Format a date to the yyyyMMdd directory name format
        /// </summary>
        /// <returns></returns>
        private string FormatDirectoryName(string sDate)
        {
            
            try
            {
                // Parsed with en-US rules, so a month-first date string is expected. The time part
                // is dropped by the yyyyMMdd format, and unparseable text throws.
                DateTime dt = Convert.ToDateTime(sDate.Trim(), System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                string sDirectoryName=string.Format("{0:yyyyMMdd}", dt);
                return sDirectoryName;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "FormatDirectoryName(string sDate)");
                throw;
            }
        }

        /// <summary>
        /// Returns the current time stamp
        /// </summary>
        /// <returns></returns>
        private string GetCurrentTimeStamp()
        {
            try
            {
                // Uses the 24-hour clock with milliseconds, matching the prefix WriteLog adds.
                return String.Format("{0:MM/dd/yyyy HH:mm:ss.fff}", DateTime.Now);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "GetCurrentTimeStamp()");
                throw;
            }
        }

        /// <summary>
        /// Returns the path of the file to be openend/written
        /// </summary>
        /// <returns></returns>
        public string GetFilePath(string sFileName)
        {
            try
            {
                // For file name Comm this gives RootPath\yyyyMMdd\Comm.txt for today's date.
                return this.RootPath + "\\" + this.GetTodayDirectoryName() + "\\" + sFileName + ".txt";
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "GetFilePath(string sFileName)");
                throw;
            }
        }

        /// <summary>
        /// Returns the path of the trn file to be openend/written
        /// </summary>
        /// <returns></returns>
        private string GetTrnFilePath(string sFileName)
        {
            try
            {
                // Gives TrnFile root/yyyyMMdd/name.txt for today's date.
                return this.RootTrnPath + "/" + this.GetTodayTrnDirectoryName() + "/" + sFileName + ".txt";
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "GetTrnFilePath(string sFileName)");
                throw;
            }
        }

        /// <summary>
        /// Returns the path of the file to be openend/written
        /// </summary>
        /// <returns></returns>
        private string GetFilePath(string sDirectoryName, string sFileName)
        {
            try
            {
                // The base folder is resolved to a full path with exactly one trailing separator,
                // so the prefix test cannot match a sibling folder whose name merely starts with
                // the same text.
                string sBasePath = Path.GetFullPath(this.RootPath + "\\" + sDirectoryName).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                string sFilePath = this.RootPath + "\\" + sDirectoryName + "\\" + sFileName + ".txt";
                // A file name containing ".." or a rooted path resolves outside the day's folder;
                // the comparison ignores case.
                if (!Path.GetFullPath(sFilePath).StartsWith(sBasePath, StringComparison.OrdinalIgnoreCase))
                {
                    // Shares its message with the missing-file case, so the status stored by
                    // GetLogFilesToTroubleShoot reads the same for both.
                    throw new Exception("Could not find any log file");
                }
                return sFilePath;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "GetFilePath(string sDirectoryName, string sFileName)");
                throw;
            }
        }
       
       
        /// <summary>
        /// This function is used to give permissions to the files in a directory
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="useraccount"></param>
        /// <param name="rights"></param>
        /// <param name="controlType"></param>
        private void AddFileSecurity(string fileName, string useraccount, FileSystemRights rights, AccessControlType controlType)
        {
            try
            {
                // The target must already exist; otherwise the method throws rather than creating
                // anything.
                if (File.Exists(fileName))
                {
                    FileSystemRights accessRule = rights;
                    InheritanceFlags iFlags = InheritanceFlags.None;
                    iFlags = InheritanceFlags.None;
                    // The first rule applies to the object itself only, with no inheritance flags.
                    FileSystemAccessRule fsRule = new FileSystemAccessRule(useraccount, accessRule, iFlags, PropagationFlags.NoPropagateInherit, controlType);
                    DirectoryInfo diInfo = new DirectoryInfo(fileName);
                    DirectorySecurity dSecurity = diInfo.GetAccessControl();
                    bool isModified = false;
                    // Set replaces the account's existing allow or deny entries with this rule.
                    dSecurity.ModifyAccessRule(System.Security.AccessControl.AccessControlModification.Set, fsRule, out isModified);

                    InheritanceFlags iFlags1 = InheritanceFlags.None;
                    iFlags1 = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
                    // The second rule is inherit-only for child folders and files, so it does not
                    // change the object's own access.
                    FileSystemAccessRule fsRule_Inherit = new FileSystemAccessRule(useraccount, accessRule, iFlags1, PropagationFlags.InheritOnly, controlType);
                    dSecurity.ModifyAccessRule(System.Security.AccessControl.AccessControlModification.Add, fsRule_Inherit, out isModified);
                    // Neither rule takes effect until the modified security descriptor is written
                    // back here.
                    diInfo.SetAccessControl(dSecurity);
                }
                else
                {
                    throw new Exception("Could not find any log file");
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "AddFileSecurity(string fileName, string useraccount, FileSystemRights rights, AccessControlType controlType)");
                throw;
            }
        }
      
        #endregion

        #region Get Log Files To TroubleShoot

        /// <summary>
        /// Method To Find Requested Log File And Send To The Requested User Mail Id
        /// </summary>
        /// <param name="objParam"></param>
        public void GetLogFilesToTroubleShoot(object objParam)
        {
            // Created before the try so the catch block can still report a failure status.
            DatabaseMessage databaseMessage = new DatabaseMessage();
            // Stays 0 if the parameter array cannot be read, so that failure is reported against
            // site 0.
            int iSiteId = 0;
            try
            {
                // The parameter array needs at least seven entries: 0 is the file name, 3 the site
                // id, 5 the date, 6 the recipient address.
                SqlParameter[] objSqlParam = (SqlParameter[])objParam;
                iSiteId = Convert.ToInt32(objSqlParam[3].Value);
                string sFileName = objSqlParam[0].Value.ToString();
                string sRootDirectory = objSqlParam[5].Value.ToString();
                string sToMail = objSqlParam[6].Value.ToString();
                string sDateFormat = FormatDirectoryName(sRootDirectory);

                string sSourcePath = this.GetFilePath(sDateFormat, sFileName);
                // The copy sits in the same day folder with the folder name as prefix, e.g. Comm
                // becomes yyyyMMdd_Comm.txt, and passes the same containment check.
                string sDestinationFilePath = this.GetFilePath(sDateFormat, sDateFormat + "_" + sFileName);

                // File access rules are Windows-only.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    this.AddFileSecurity(sSourcePath, System.Security.Principal.WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, AccessControlType.Allow);


                if (File.Exists(sSourcePath))
                {
                    // File.Copy without the overwrite flag throws if the target exists, so a copy
                    // left from an earlier request is removed first.
                    if (File.Exists(sDestinationFilePath))
                    {
                        File.Delete(sDestinationFilePath);
                    }
                    File.Copy(sSourcePath, sDestinationFilePath);
                    // The attachment name matches the copy's file name, including the .txt
                    // extension.
                    this.SendMail(sToMail, sDestinationFilePath, sDateFormat + "_" + sFileName + ".txt");
                    // The loop spins with no delay until FileInUse can open the copy. Each failed
                    // attempt writes an entry to the XML exception log.
                    do
                    {

                    } while (FileInUse(sDestinationFilePath) == true);
                    File.Delete(sDestinationFilePath);
                }
                else
                {
                    throw new Exception("Could not find any log file");
                }

                // Reached only when the copy was mailed and deleted without an exception.
                databaseMessage.SiteLogMailRequestedStatus(iSiteId, "Requested log file has sent");
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "GetLogFilesToTroubleShoot(object objParam)");
                // The stored status is the exception text, so a missing or out-of-folder file is
                // reported as "Could not find any log file".
                databaseMessage.SiteLogMailRequestedStatus(iSiteId, ex.Message);
            }
            finally
            {
                databaseMessage = null;
                // The thread is aborted in every outcome, so this method should only run as the
                // start method of a thread of its own.
                Thread.CurrentThread.Abort();
            }
        }

        /// <summary>
        /// Method To send User Requested Log File To Mail
        /// </summary>
        /// <param name="sToMailAddress"></param>
        /// <param name="sLogFilePath"></param>
        /// <param name="sAttachmentName"></param>
        private void SendMail(string sToMailAddress, string sLogFilePath, string sAttachmentName)
        {
            Encoding asciiEncoding = Encoding.ASCII;
            // The whole file is read into memory and re-encoded as ASCII, which turns any
            // non-ASCII character into '?'.
            StreamReader strmReader = new StreamReader(sLogFilePath);
            string data = strmReader.ReadToEnd();
            strmReader.Close();
            byte[] convertData = asciiEncoding.GetBytes(data);
            MemoryStream memStream = new MemoryStream(convertData, false);
            // The attachment wraps the memory stream and is disposed in the finally block whether
            // or not sending succeeds.
            Attachment at = new Attachment(memStream, sAttachmentName);
            try
            {
                // The FROM setting serves as the sender address here and as the credential user
                // name in one branch below.
                MailAddress senderEmailAddress = new MailAddress(ConfigurationManager.AppSettings["FROM"].ToString(), "ServiceEngine Log");
                MailAddress recepitentEmailAddress = new MailAddress(sToMailAddress);
                System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage(senderEmailAddress,
                                                  recepitentEmailAddress);
                message.Subject = "ServiceEngine Log";
                message.Body = "Please find an attached log file which you have requested for.";
                message.Attachments.Add(at);

                SmtpClient cl = new SmtpClient(ConfigurationManager.AppSettings["HOST"].ToString());
                // The operating system description chosen here only selects the SMTP settings
                // below.
                OS_Details currWinVersion = new OS_Details();
                string sOsVersion = currWinVersion.getOSInfo();

                string sHostAdd = ConfigurationManager.AppSettings["HOST"].ToString();
                // When the host setting contains "mail", the message goes through System.Web.Mail
                // with the file attached straight from disk, and the System.Net.Mail message built
                // above is never sent.
                if (sHostAdd.ToString().Contains("mail"))
                {
                    System.Web.Mail.MailMessage msg = new System.Web.Mail.MailMessage();
                    msg.From = ConfigurationManager.AppSettings["FROM"].ToString();
                    msg.To = sToMailAddress;
                    msg.Subject = "ServiceEngine Log";
                    msg.Body = "Please find an attached log file which you have requested for.";
                    msg.Priority = System.Web.Mail.MailPriority.High;
                    System.Web.Mail.MailAttachment ma = new System.Web.Mail.MailAttachment(sLogFilePath);
                    msg.Attachments.Add(ma);

                    System.Web.Mail.SmtpMail.SmtpServer = sHostAdd;
                    
                    System.Web.Mail.SmtpMail.Send(msg);
                }
                else
                {   
                    // This branch and the final else send the same way, using the client's default
                    // port and credentials.
                    if (sOsVersion.Contains("XP") || sOsVersion.Contains("Xp") || sOsVersion.Contains("Server 2003") || sOsVersion.Contains("Server 2008") || sOsVersion.Contains("Server 2012"))
                    {
                        cl.Send(message);
                    }
                    else if (sOsVersion.Contains("7 Ultimate") || sOsVersion.Contains("Vista Business") || sOsVersion.Contains("Professional 32-bit") || sOsVersion.Contains("Professional 64-bit") || sOsVersion.Contains("Windows 7") || sOsVersion.Contains("Windows 8"))
                    {

                        // Only for the listed desktop systems, the client sends over the network
                        // to port 25 with the FROM address and the SMTPPASSWORD setting as
                        // explicit credentials.
                        cl.DeliveryMethod = SmtpDeliveryMethod.Network;
                        cl.Port = 25;
                        cl.UseDefaultCredentials = false;
                        cl.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["FROM"].ToString(), ConfigurationManager.AppSettings["SMTPPASSWORD"]);
                        cl.Send(message);
                    }
                    else
                    {
                        cl.Send(message);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "SendMail(string sToMailAddress, string sLogFilePath, string sAttachmentName)");
                throw;
            }
            finally
            {
                // Runs after both successful and failed sends.
                at.Dispose();
            }
        }

        /// <summary>
        /// Method To Check Whether The File Is Still In Use
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static bool FileInUse(string path)
        {
            // A successful open means no other handle blocks the file. OpenOrCreate recreates the
            // file empty if it has already been deleted.
            try
            {
                //Just opening the file as open/create
                using (new FileStream(path, FileMode.OpenOrCreate))
                {
                }

                return false;
            }
            catch (IOException ex)
            {
                // Every busy check is logged, since this runs on each pass of the caller's wait
                // loop.
                ExceptionLogging.SaveExceptionToLogXML(ex, "Communications", "FileInUse(string path)");
                //check if message is for a File IO
                string sErrorMessage = ex.Message.ToString();
                // Only IOExceptions whose English message text reports a sharing conflict count as
                // "in use"; any other IOException is rethrown and ends the caller's wait.
                if (sErrorMessage.Contains("The process cannot access the file"))
                    return true;
                else
                    throw;
            }
        }

        #endregion
    }
}
