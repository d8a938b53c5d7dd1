/*
 * Shared helpers for a patch setup program: they reset static state held by other setup classes,
 * find the machine's IP address locally or from the database, create a private MSMQ queue, probe
 * web services with fallback hosts, and reinstall several MSI packages silently through msiexec.
 * IIS metabase access through DirectoryEntry drives the site ID, port and virtual directory
 * helpers. The static field iisWebSiteID is filled by getWebSiteID during type initialization, and
 * that call also sets iisWebSitePath. Each Update method runs a silent uninstall when the registry
 * holds an uninstall string, then a silent install whose package file depends on whether the
 * process is 32- or 64-bit; three of them also delete the leftover virtual directory in between.
 * The four-argument ServiceExists keeps state in tempURL and isdomainURL, so the URL one call
 * targets depends on the calls before it.
 */
using System;
using PhoenixNextGen3;
using System.Windows.Forms;
using System.Messaging;
using System.Net;
using System.Net.NetworkInformation;
using System.Web;
using System.Web.Services.Protocols;
using System.DirectoryServices;
using System.Xml;
using System.IO;
using System.Data.SqlClient;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Diagnostics;

namespace PhoenixNextGen3Patch
{
    /// <summary>
    /// Contains all the common operations needed over the setup.
    /// </summary>
    class Common
    {
        /// <summary>
        /// Instance field, so the Update methods that read uninstall strings and installed paths
        /// through it need a Common instance, unlike the static helpers.
        /// </summary>
        RegistryHandler objRegistryHandler = new RegistryHandler();    
        
        //This is to get PhysicalPath for your Web site Directory
        public static string iisWebSitePath;
        //This is to create Web Link into the Web Directory Section
        public static string iisWebSiteID = getWebSiteID();
     

        /// <summary>
        /// gets or sets the application name.
        /// </summary>
        private static string sApplicationName;
        /// <summary>
        /// The backing field is used as the caption of the confirmation box in CloseApplication.
        /// </summary>
        public static string ApplicationName
        {
            get { return Common.sApplicationName; }
            set { Common.sApplicationName = value; }
        }       

        /// <summary>
        /// Closes the application by asking the confimation for closing the app.
        /// </summary>
        /// <returns></returns>
        public static bool CloseApplication()
        {                      
            // Only a Yes answer returns true. The box offers only Yes and No, so any other path
            // leaves the default false.
            bool bFlag = false;

                switch (MessageBox.Show("Do you want to cancel this setup?", Common.sApplicationName,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        bFlag = true;
                        break;

                    case DialogResult.No:
                        bFlag = false;
                        break;

                }
           
            return bFlag;
        }

        #region Added for Saving the Rollback points
        /// <summary>
        /// Sets the objSingleton fields of PGUpdatePatch and SEUpdatePatch to null. The catch only
        /// rethrows, so an exception reaches the caller unchanged.
        /// </summary>
        public static void ClearAllStaticVariables()
        {
            try
            {
                // For Property geniue setting//
                PGUpdatePatch.objSingleton = null;
                SEUpdatePatch.objSingleton = null;
                
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion 

        /// <summary>
        /// This method is used to clear all the static fields gathered by Utility setup
        /// </summary>
        public static void MUtilityClearAllStaticFields()
        {
            // this is for clearing the static variable.
            SelectP4wAccessDBFrm.sMsAccessFileLcation = string.Empty;
            // Resets both file-location fields of SelectP4wAccessDBFrm to empty, and the server
            // location selection below to 0.
            SelectP4wAccessDBFrm.sMsAccessPapsDBFileLocation = string.Empty;
            MUtilityDBServerLocation.iDBServerLocation = 0;
        }

        /// <summary>
        /// Get the IP address of the server.
        /// </summary>
        /// <returns>IPAddress as the string</returns>
        public static string GetIP()
        {
            try
            {
                // Resolves the local host name and returns the first address in the resolved list.
                // An empty list throws IndexOutOfRangeException, which the catch passes on.
                IPHostEntry ipHostInfo = Dns.GetHostByName(Dns.GetHostName());
                IPAddress[] ipAddressList = ipHostInfo.AddressList;
                return ipAddressList[0].ToString();
            }
            catch
            {
                throw;
            }


        }


        /// <summary>
        /// This method is used to create if MSMQ is Not available 
        /// </summary>
       public static void CreateMSMQ()
       {
            try
            {
                // The '.' in the path means the local machine. The queue is created only when the
                // existence check fails, so repeated calls make no second create attempt.
                if(!MessageQueue.Exists(@".\Private$\PhoenixNextGen3Requests"))
                {
                    MessageQueue.Create(@".\Private$\PhoenixNextGen3Requests");
                }
            }
            catch
            {
                throw;
            }
           
       }
      /// <summary>
       ///  Get the IP address from database of the server.
      /// </summary>
      /// <returns>IPAddress as the string</returns>
       public static string GetIPFromDatabase()
       {
           try
           {
               RegistryHandler rHandler = new RegistryHandler();
               // The registry value holds the connection string in encrypted form. It is decrypted
               // by CommonBL.Decrypt before the connection is built.
               string connString = rHandler.ReadKeyValue("DB Connection");

               SqlConnection conn = new SqlConnection(PhoenixNextGen.CommonServices.CommonBL.Decrypt(connString));
               // ExecuteScalar returns the first column of the first row. With no rows it returns
               // null and the ToString call below throws; a database NULL becomes an empty string.
               SqlCommand cmdEmail = new SqlCommand("SELECT PNG3IPAddress FROM SystemSettings", conn);
               conn.Open();
               Object sResult = cmdEmail.ExecuteScalar();
               conn.Close();

               return sResult.ToString();
           }
           catch (Exception )
           {
               throw;
           }
       }
        /// <summary>
       /// Get Port Number
       /// </summary>
       /// <returns></returns>
       public string Extract_IISPortNumber()
       {
           // Reads the site's serverbindings from the metabase using the static iisWebSiteID. A
           // value starting with ':' (no IP part) is only trimmed, so ":80:" stays ":80:". Any
           // other value loses its last character before trimming, so a 12-character binding
           // yields its first 11 characters.
           try
           {
               string portNumber = string.Empty;
               DirectoryEntry entry = new DirectoryEntry(@"IIS://localhost/W3SVC/" + iisWebSiteID);
               PropertyValueCollection pValues = entry.Properties["serverbindings"];
               if (pValues.Value.ToString().StartsWith(":"))
               {
                   portNumber = pValues.Value.ToString().Trim(); ;
               }
               else
               {
                   portNumber = pValues.Value.ToString().Substring(0, pValues.Value.ToString().Length-1).Trim(); ;
               }
              
                return portNumber;
           }
           catch 
           {
                
                // Any failure yields ":80:", the same shape as a binding with no IP address on
                // port 80.
                return ":80:";
          }
       }
        /// <summary>
       /// Checks wheather the url and webservice is exists or not.
        /// </summary>
       /// <param name="url">The service url to be checked for existance</param>
       /// <param name="ipadress">The address of the server to be pinged</param>
       /// <returns>"true" or the working url if the webservice exists, otherwise the failure message</returns>
        public static string ServiceExists(string url,string ipadress )
        {
            // Nothing changes this flag, so each branch guarded by it returns.
            bool bServiceState = true;
            string result;


            try
            {
                    Ping pingSender = new Ping();
                    // A ping with a 2000 ms timeout runs first, and any status other than Success
                    // skips the HTTP check. If the pinged host is not the fixed fallback host, the
                    // fixed fallback service is probed recursively. A "true" result there returns
                    // "true;" plus that URL, so the caller learns which URL worked. Otherwise the
                    // method returns "false". In the inner call the host is the fallback itself,
                    // so its ping failure returns "false" without recursing.
                    PingReply reply = pingSender.Send(ipadress, 2000);
                    if (reply.Status.ToString() != "Success")
                    {
                        if (ipadress != "10.0.40.2" && ServiceExists("http://10.0.40.2:5050/PhoenixLicense/Service.asmx", "10.0.40.2") == "true")
                        {
                            return "true;http://10.0.40.2:5050/PhoenixLicense/Service.asmx";
                        }
                        return "false";
                       
                    }
                  

                result = string.Empty;
                // The request waits up to 30 seconds. A response other than 200 OK is turned into
                // an exception carrying the server-down message.
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.Timeout = 30000;
               
                HttpWebResponse response;
                try
                {
                    // Request the service's homepage.
                   response = request.GetResponse() as HttpWebResponse;

                    // If we can retrieve the homepage then the service exists.
                    if (response.StatusCode != HttpStatusCode.OK)
                        throw new Exception("Lic. Server is down, try again later.");
                }
                catch (Exception ex)
                {
                    // Timeouts are matched by their exact message text and rethrown as a plain
                    // Exception naming the host. That exception has no InnerException, so the
                    // general handler below skips the fallback probe and returns its message.
                    // Other exceptions keep their type, so a WebException reaches the WebException
                    // handler.
                    if (ex.Message == "The operation has timed out")
                    {
                        throw new Exception("The operation has timed out for " + ipadress + " ");
                    }
                    else
                        throw;
                }
            }
            catch (WebException webEx)
            {

                // For a WebException whose inner exception text does not mention the fallback
                // host, the fixed fallback service is tried and a success returns "true;" plus its
                // URL. Otherwise the error is written through Trace.TraceError and the fixed
                // server-down text is returned.
                if (webEx.InnerException != null &&
                    !webEx.InnerException.ToString().Contains("10.0.40.2") &&
                    ServiceExists("http://10.0.40.2:5050/PhoenixLicense/Service.asmx", "10.0.40.2") == "true")
                {
                    return "true;http://10.0.40.2:5050/PhoenixLicense/Service.asmx";
                }
               result = String.Format("Error testing connection to web service at \"{0}\":\r\n{1}", url, webEx);
               Trace.TraceError(result);
               if (bServiceState)
               {
                   return "Lic. Server is down, try again later.";
               }
            }
            catch (Exception ex)
            {
                // Same fallback rule as for WebException. On failure this handler returns the
                // exception's own trimmed message, for example the timeout text built above.
                if (ex.InnerException != null &&
                    !ex.InnerException.ToString().Contains("10.0.40.2") &&
                    ServiceExists("http://10.0.40.2:5050/PhoenixLicense/Service.asmx", "10.0.40.2") == "true")
                {
                    return "true;http://10.0.40.2:5050/PhoenixLicense/Service.asmx";
                }

                result = String.Format("Error testing connection to web service at \"{0}\":\r\n{1}", url, ex);
                Trace.TraceError(result);
                if (bServiceState)
                {
                    return ex.Message.ToString().Trim();
                }
                 
            }
            // Reached only when the ping succeeded and the service answered 200. The result is a
            // bare "true", while fallback successes append ";" and the URL, so callers must accept
            // both forms.
            return "true";

        }
        /// <summary>
        /// Shared with the recursive calls below. After a nested call returns, it holds the URL the
        /// innermost call tried.
        /// </summary>
        private static string tempURL = string.Empty;
        /// <summary>
        /// True means the next call targets Domainurl; the call then sets it to false, so the
        /// following call, including a recursive one, targets url. It is set back to true on a
        /// fallback success and on the failure return, but stays false after a direct success.
        /// </summary>
        private static bool isdomainURL = true;
        public static string ServiceExists(string Domainurl, string Domainipadress, string url, string ipadress)
        {
            bool bServiceState = true;
            string result;
            result = string.Empty;
            if (isdomainURL)
            {
                tempURL = Domainurl;
                isdomainURL = false;
            }
            else
                tempURL = url;
            // Same 30-second request and 200-only rule as the two-argument overload, but with no
            // ping first.
            HttpWebRequest request = WebRequest.Create(tempURL) as HttpWebRequest;
            request.Timeout = 30000;

            try
            {
                // Request the service's homepage.
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;

                // If we can retrieve the homepage then the service exists.
                if (response.StatusCode != HttpStatusCode.OK)
                    throw new Exception("Lic. Server is down, try again later.");
            }
            catch (Exception ex)
            {
                // Fallbacks are tried only when the failed URL is not the fixed fallback URL,
                // which ends the recursion there.
                if (ex.Message != null && !tempURL.Contains("10.35.4.2"))
                {
                    // With distinct domain and plain addresses and a non-empty Domainurl, the
                    // plain url is retried. The nested call passes empty domain values, so if it
                    // fails it goes through the else branch to the fixed fallback.
                    if (Domainipadress != ipadress && Domainurl != "")
                    {
                        // The comparison works because the nested call has already overwritten
                        // tempURL with the URL it tried. For example, if the domain URL fails and
                        // url succeeds, the nested call returns "true;" plus url, tempURL now
                        // equals url, and the match returns "true;" plus url. If url also fails
                        // but the fixed fallback succeeds, tempURL holds the fallback URL and the
                        // same comparison returns it.
                        if (ServiceExists("", "", url, ipadress) == "true;" + tempURL)
                        {
                            isdomainURL = true;
                            return "true;" + tempURL;
                        }
                    }
                    else if (ServiceExists("", "", "http://10.35.4.2:5050/PhoenixLicense/Service.asmx", "10.35.4.2") == "true;" + tempURL)
                    {
                        isdomainURL = true;
                        return "true;http://10.35.4.2:5050/PhoenixLicense/Service.asmx";
                    }
                }
                // The logged text names the url argument, not tempURL, even when the domain URL
                // was the one that failed.
                result = String.Format("Error testing connection to web service at \"{0}\":\r\n{1}", url, ex);
                Trace.TraceError(result);
                if (bServiceState)
                {
                    isdomainURL = true;
                    return "Lic. Server is down, try again later.";
                }

            }
            return "true;" + tempURL;

        }
        /// <summary>
        /// This method used to get Ip Adress of the system
        /// </summary>
        public static string GetIpAddressofSytsem()
        {
            // Only the adapter whose name is exactly this text is examined. Each DNS-eligible
            // unicast address overwrites the previous one, so with two eligible addresses the
            // second is returned. Without such an adapter the result is an empty string.
            const string INTERFACE_NAME = "Local Area Connection";
            string actualIP = string.Empty;

            foreach (NetworkInterface adapterFound in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapterFound.Name.ToString() == INTERFACE_NAME)
                {
                    IPInterfaceProperties adapterProperties = adapterFound.GetIPProperties();
                    foreach (IPAddressInformation unicast in adapterProperties.UnicastAddresses)
                    {
                        if (unicast.IsDnsEligible)
                        {
                            actualIP = unicast.Address.ToString();
                        }
                    }
                }
            }
            return actualIP;
        }

        public void UpdateConfigTool()
        {

            try
            {
                Process msi_Process = new Process();
                // A non-empty uninstall string from the registry triggers a silent uninstall (/x …
                // /q). The method waits for it to finish before installing.
                string strUninstallString = objRegistryHandler.GetUninstallString("PhoenixSQLConfigTool");
                if (!strUninstallString.Equals(string.Empty))
                {
                    msi_Process.StartInfo.FileName = "msiexec.exe";
                    msi_Process.StartInfo.Arguments = "/x\"" + strUninstallString + "\"" + "/q";
                    msi_Process.Start();
                    msi_Process.WaitForExit();
                    msi_Process.Close();
                }
                // The same Process object is reused after Close. FileName and Arguments are set
                // again before the second Start.
                msi_Process.StartInfo.FileName = "msiexec.exe";
                // An IntPtr.Size of 4 means a 32-bit process and 8 means a 64-bit process, and
                // this selects the package file. The file name is relative, so it resolves against
                // the current working directory.
                if (IntPtr.Size == 4)
                {
                    msi_Process.StartInfo.Arguments = "/i\"PhoenixSQLConfigTool.msi\"" + "/q";
                }
                if (IntPtr.Size == 8)
                {
                    msi_Process.StartInfo.Arguments = "/i\"PhoenixSQLConfigTool_x64.msi\"" + "/q";
                }
                msi_Process.Start();
                msi_Process.WaitForExit();
                msi_Process.Close();


            }
            catch (Exception ex)
            {
                // Errors are shown in a message box and not rethrown, so the method returns
                // normally either way.
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }

        }

        public void UpdateTerminalWindowFiles()
        {
            
              try
              {
                  Process msi_Process = new Process();
                  string strUninstallString = objRegistryHandler.GetUninstallString("TerminalWindowWebSetup");
                  if (!strUninstallString.Equals(string.Empty))
                  {
                      msi_Process.StartInfo.FileName = "msiexec.exe";
                      msi_Process.StartInfo.Arguments = "/x\"" + strUninstallString + "\"" + "/q";
                      msi_Process.Start();
                      msi_Process.WaitForExit();
                      msi_Process.Close();
                      // The virtual directory of the same name is removed from the site in
                      // iisWebSiteID after the uninstall and before the reinstall.
                      Common.DeleteVirtualDirectory("TerminalWindowWebSetup");
                  }
                  msi_Process.StartInfo.FileName = "msiexec.exe";
                  if (IntPtr.Size == 4)
                  {
                      // TARGETSITE receives the metabase path "/LM/W3SVC/" plus the site ID, so
                      // the installer targets the site chosen by getWebSiteID.
                      msi_Process.StartInfo.Arguments = "/i\"TerminalWindowWebSetup.msi\"" + "/q " + "TARGETSITE=\"" + "/LM/W3SVC/" + iisWebSiteID + "\"";
                  }
                  if (IntPtr.Size == 8)
                  {
                      msi_Process.StartInfo.Arguments = "/i\"TerminalWindowWebSetup_x64.msi\"" + "/q " + "TARGETSITE=\"" + "/LM/W3SVC/" + iisWebSiteID + "\"";
                  }
                  msi_Process.Start();
                  msi_Process.WaitForExit();
                  msi_Process.Close();


              }
              catch (Exception ex)
              {
                  MessageBox.Show(ex.Message, "PhoenixSQL");
              }
           
        }

        public void UpdatePSQLWCFServiceFiles()
        {
          
              try
              {
                  Process msi_Process = new Process();
                  // Same uninstall, directory removal and reinstall sequence as
                  // UpdateTerminalWindowFiles. Only the 64-bit package name uses a different
                  // suffix.
                  string strUninstallString = objRegistryHandler.GetUninstallString("PSQLWCFService");
                  if (!strUninstallString.Equals(string.Empty))
                  {
                      msi_Process.StartInfo.FileName = "msiexec.exe";
                      msi_Process.StartInfo.Arguments = "/x\"" + strUninstallString + "\"" + "/q";
                      msi_Process.Start();
                      msi_Process.WaitForExit();
                      msi_Process.Close();
                      Common.DeleteVirtualDirectory("PSQLWCFService");
                  }
                  msi_Process.StartInfo.FileName = "msiexec.exe";
                  if (IntPtr.Size == 4)
                  {
                      msi_Process.StartInfo.Arguments = "/i\"PSQLWCFService.msi\"" + "/q " + "TARGETSITE=\"" + "/LM/W3SVC/" + iisWebSiteID + "\"";
                  }
                  if (IntPtr.Size == 8)
                  {
                      msi_Process.StartInfo.Arguments = "/i\"PSQLWCFService_64bit.msi\"" + "/q " + "TARGETSITE=\"" + "/LM/W3SVC/" + iisWebSiteID + "\"";
                  }
                  msi_Process.Start();
                  msi_Process.WaitForExit();
                  msi_Process.Close();


              }
              catch (Exception ex)
              {
                  MessageBox.Show(ex.Message, "PhoenixSQL");
              }
            
        }

        /// <summary>
        /// Before reinstalling, reads the PrinterName value from the installed web.config and
        /// returns it. The result is empty if the file is missing, the key is absent or empty, or a
        /// failure occurs before the value is read.
        /// </summary>
        public string UpdatePhoenixSqlWebserviceFiles()
        {
            XmlDocument Doc = new XmlDocument();
            XmlNode xNode;
            string printerValue = string.Empty;
            string filePath = string.Empty;
            string webserviceName = string.Empty;
           
            try
            {
                Process msi_Process = new Process();
                if (IntPtr.Size == 4)
                {
                    // The installed folder is looked up under the package name that matches the
                    // process bitness.
                    filePath = objRegistryHandler.GetInstalledPath("PhoenixSqlWebservice") + "\\web.config";
                    webserviceName = "PhoenixSqlWebservice";
                }
                if (IntPtr.Size == 8)
                {
                    filePath = objRegistryHandler.GetInstalledPath("PhoenixSqlWebservice_x64") + "\\web.config";
                    webserviceName = "PhoenixSqlWebservice_x64";
                }

                if (File.Exists(filePath))
                {
                    Doc.Load(filePath);
                  // If the PrinterName key is absent, xNode is null and no printer name is kept.
                  xNode = Doc.SelectSingleNode("configuration/location/appSettings/add[@key='PrinterName']");
                  
                  if (xNode != null && xNode.Attributes["value"].Value != null && xNode.Attributes["value"].Value != string.Empty)
                  {
                      printerValue = xNode.Attributes["value"].Value;
                  }  
                }

                // The 32-bit uninstall entry is tried first and the x64 entry only if the first is
                // empty. Either way, the virtual directory deleted is webserviceName, which was
                // chosen by process bitness rather than by which entry was found.
                string strUninstallString = objRegistryHandler.GetUninstallString("PhoenixSqlWebservice");
                if (!strUninstallString.Equals(string.Empty))
                {
                    msi_Process.StartInfo.FileName = "msiexec.exe";
                    msi_Process.StartInfo.Arguments = "/x\"" + strUninstallString + "\"" + "/q";
                    msi_Process.Start();
                    msi_Process.WaitForExit();
                    msi_Process.Close();
                    Common.DeleteVirtualDirectory(webserviceName);
                }
                else
                {
                    strUninstallString = objRegistryHandler.GetUninstallString("PhoenixSqlWebservice_x64");
                    if (!strUninstallString.Equals(string.Empty))
                    {
                        msi_Process.StartInfo.FileName = "msiexec.exe";
                        msi_Process.StartInfo.Arguments = "/x\"" + strUninstallString + "\"" + "/q";
                        msi_Process.Start();
                        msi_Process.WaitForExit();
                        msi_Process.Close();
                        Common.DeleteVirtualDirectory(webserviceName);
                    } 
                }

                msi_Process.StartInfo.FileName = "msiexec.exe";
                if (IntPtr.Size == 4)
                {
                    msi_Process.StartInfo.Arguments = "/i\"PhoenixSqlWebservice.msi\"" + "/q " + "TARGETSITE=\"" + "/LM/W3SVC/" + iisWebSiteID + "\"";
                }
                if (IntPtr.Size == 8)
                {
                    msi_Process.StartInfo.Arguments = "/i\"PhoenixSqlWebservice_x64.msi\"" + "/q " + "TARGETSITE=\"" + "/LM/W3SVC/" + iisWebSiteID + "\""; 
                }
                msi_Process.Start();
                msi_Process.WaitForExit();
                msi_Process.Close();


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PhoenixSQL");
            }
            // Returned even after an exception, because the catch does not rethrow.
            return printerValue;
        }

        #region "Objects"

        /// <summary>
        /// Common method removes the virtual directory from the local web server
        /// </summary>
        /// <param name="sAppName">string containing the name of virtual directory</param>
        public static void DeleteVirtualDirectory(string sAppName)
        {
            //Obtain local machine name - use when creating the DirectoryEntry Object
            string sMachineName = "localhost";
            //Check for SChema Type of AppIsolated -- we can only delete those
            DirectoryEntry mySchema = new DirectoryEntry("IIS://" + sMachineName + "/Schema/AppIsolated");
            // The AppIsolated schema property's Syntax is compared case-insensitively with
            // "BOOLEAN", and deletion proceeds only when it differs. This lookup sits outside the
            // try, so a failure here reaches the caller.
            bool properyExists = !(mySchema.Properties["Syntax"].Value.ToString().ToUpper() == "BOOLEAN");
            mySchema.Dispose();

            if (properyExists)
            {
                try
                {
                    // Every child of the site's Root whose Name equals sAppName exactly is deleted
                    // through the Delete method with its schema class name. The change is
                    // committed after each deletion.
                    DirectoryEntry dirEnt = new DirectoryEntry("IIS://" + sMachineName + "/W3SVC/" + iisWebSiteID + "/Root");

                    string Path = dirEnt.Properties["Path"].Value.ToString();
                    // loop thru the collection
                    foreach (DirectoryEntry oItem in dirEnt.Children)
                    {
                        if ((oItem.Name == sAppName))
                        {
                            if ((oItem.Properties["KeyType"].Value.ToString().Trim() == "IIsWebVirtualDir"))
                            {
                                string sVirtualDirPath = oItem.Properties["Path"].Value.ToString();
                            }

                            //remove reference
                            dirEnt.Invoke("Delete", new string[] { oItem.SchemaClassName, sAppName });
                            dirEnt.CommitChanges();
                        }
                    }
                }
                catch (Exception)
                {
                   
                }
            }
        }

       /// <summary>
        /// This method is to get WebSiteID
       /// </summary>

        public static string getWebSiteID()
        {
            // Enumerates the IIsWebServer entries under W3SVC in metabase order. The first site
            // whose ServerComment contains "Default Web Site" or, checked second, the other fixed
            // text becomes the result, and its ROOT path goes into iisWebSitePath. Both texts are
            // checked on each site in turn, so an earlier site matching the second text wins over
            // a later Default Web Site.
            string getwebDescription = string.Empty;
            string webId = string.Empty;
            try
            {
                DirectoryEntry root2 = new DirectoryEntry("IIS://localhost/W3SVC");
                foreach (DirectoryEntry ChildWeb in root2.Children)
                {
                    if (ChildWeb.SchemaClassName == "IIsWebServer")
                    {
                        // Indexing the first binding throws when a site has no bindings; the catch
                        // then makes the result "1".
                        string hostname = ChildWeb.Properties["ServerBindings"][0].ToString();
                        getwebDescription = ChildWeb.Properties["ServerComment"].Value.ToString();
                        if(getwebDescription.Contains("Default Web Site"))
                        {
                            webId = ChildWeb.Name;
                            foreach (DirectoryEntry Child in ChildWeb.Children)
                            {
                                if (Child.Name.ToUpper() == "ROOT")
                                {
                                    iisWebSitePath = Child.Properties["Path"].Value.ToString();
                                    break;
                                }
                            }
                            break;
                        }
                        if (getwebDescription.Contains("Phoenix"))
                        {
                            webId = ChildWeb.Name;
                            foreach (DirectoryEntry Child in ChildWeb.Children)
                            {
                                if (Child.Name.ToUpper() == "ROOT")
                                {
                                    iisWebSitePath = Child.Properties["Path"].Value.ToString();
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                
                // Any failure returns "1", even after a match was found. In that case
                // iisWebSitePath may already be set.
                webId = "1";
            }
            return webId;
        }
        #endregion
    }

}
