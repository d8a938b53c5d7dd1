/*
 * Writes exception details to log files on disk in two forms. SaveExceptionToLogText appends a
 * plain-text block, including the host's MAC and IP address, to a daily .txt file in an "Error Log
 * Files" folder under the ERRORLOG app setting. SaveExceptionToLogXML holds objLock while it adds
 * one Error element to a daily XML file in the StackTrace folder under the LogFile setting. It
 * creates that file through CommonMethod, or loads the existing file and appends to it.
 * XmlNodeCreation, ExceptionMessageType and XmlAttributesAppend work on the document and elements
 * kept in static fields, so they must run in that order against the same document.
 */
using System;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Data.SqlTypes;
using System.Web;
using System.Data.SqlClient; 

/// <summary>
/// User defined class for LOG WRITE
/// </summary>
public static class ExceptionLogging
{
    #region "Member Variables"

    /// <summary>
    /// Shared static text fields filled by SaveExceptionToLogText. They keep their values between
    /// calls until the next text log overwrites them.
    /// </summary>
    private static String ErrorlineNo, Errormsg, extype, exurl, hostIp, ErrorLocation, HostAdd, InnerExp;
    static string MName, EName;
    /// <summary>
    /// Replaced with a new document at the start of each XML log call and set to null in its
    /// finally block.
    /// </summary>
    static XmlDocument doc = new XmlDocument();
   

    static XmlDeclaration declaration;
    static XmlAttribute CreationDate;
    /// <summary>
    /// The elements of the entry being built. XmlNodeCreation creates them from the current doc,
    /// and each XML call replaces them.
    /// </summary>
    static XmlElement LogDetails;
    static XmlElement Error;
    static XmlElement ErrLineNo;
    static XmlElement ErrorMessage;
    static XmlElement InnerException;
    static XmlElement ExceptionType;
    static XmlElement ErrorLoc, ErrorPageUrl;
    /// <summary>
    /// Taken by SaveExceptionToLogXML around the whole read-modify-write of the daily XML file.
    /// SaveExceptionToLogText does not take it.
    /// </summary>
    public  static  object objLock = new Object();

    #endregion

    #region TxtLog

    /// <summary>
    /// User defined function to write the error log in a text file
    /// </summary>
    /// <param name="ex">Exception</param>
    /// <param name="ModuleName">Module Name</param>
    /// <param name="EventName">Event Name</param>
    public static void SaveExceptionToLogText(Exception ex, string ModuleName, string EventName)
    {
        // Two line breaks, so every field in the block is followed by a blank line.
        String NewLine = Environment.NewLine + Environment.NewLine;

        #region"Excpetion Details"
        // Holds the whole stack trace, not a single line number. For an exception that was never
        // thrown it is null and concatenates as empty.
        ErrorlineNo = ex.StackTrace;
        // Errormsg gets the short type name and ErrorLocation gets the exception message. The text
        // block below prints them under the "Error Message" and "Error Location" labels.
        Errormsg = ex.GetType().Name.ToString();
        extype = ex.GetType().ToString();
        // This also writes into the shared XML element when one exists. TargetSite is null for
        // exceptions that were never thrown, and then the url is left empty.
        exurl = ex.TargetSite != null ? ex.TargetSite.ToString() : string.Empty;
        if (ErrorPageUrl != null)
            ErrorPageUrl.InnerText = exurl;
        ErrorLocation = ex.Message.ToString();

        if (ex.InnerException != null)
        {
            // InnerExp is cleared when there is no inner exception, so no earlier message is
            // carried over.
            InnerExp = ex.InnerException.Message;
        }
        else
        {
            InnerExp = string.Empty;
        }

        MName = ModuleName;
        EName = EventName;
        // These network lookups run before the try block, so an exception from them reaches the
        // caller instead of being swallowed.
        HostAdd = GetMacAddress();
        hostIp = GetLocalIPAddress();
        #endregion


        #region NewImplementation

        try
        {
            // Reads the .config file that sits beside the executing assembly. If ERRORLOG is
            // absent, Settings returns null, the following .Value throws, and the catch below
            // drops the entry.
            Configuration rootWebConfig = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
            string errorlogpath = rootWebConfig.AppSettings.Settings["ERRORLOG"].Value + "\\" + "Error Log Files";

            if (!Directory.Exists(errorlogpath))
                Directory.CreateDirectory(errorlogpath);
            // The hh and tt format gives a 12-hour clock with an AM/PM marker. The month
            // abbreviation follows the thread's current culture.
            string st = NewLine + "*************Error Log Details on  " + System.DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") +
            "**************" + NewLine + "Log Written Date: " + System.DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + NewLine + "Module : " +
            MName + NewLine + "Event : " + EName + NewLine + "Error Line No : " + ErrorlineNo + NewLine + "Error Message: " + Errormsg + NewLine +
            "Inner Exception: " + InnerExp + NewLine + "Exception Type: " + extype + NewLine + "Error Location : " + ErrorLocation + NewLine +
            "Error Page Url: " + exurl + NewLine + "User Host IP: " + hostIp + NewLine + "User MAC Address: " + HostAdd + NewLine +
            "***********************************End***********************************";

            // One file per calendar day. Entries from the same day are appended to the end of that
            // file.
            File.AppendAllText(errorlogpath + "/" + System.DateTime.Now.ToString("dd-MMM-yyyy") + ".txt", st.ToString());
        }
        catch (Exception e)
        {
            // The exception text is discarded, so a failed write leaves no record anywhere.
            e.ToString();

        }
        #endregion

    }

    /// <summary>
    /// Function to Get the Ethernet MAC of the Host
    /// </summary>
    /// <returns></returns>
    private static string GetMacAddress()
    {
        // gets the ethernet Mac address if there are multiple lan cards.
        String sMacAddress = string.Empty;
        System.Net.NetworkInformation.NetworkInterface[] nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
        foreach (System.Net.NetworkInformation.NetworkInterface adapter in nics)
        {
            // Only Ethernet adapters that are up are considered. Each match overwrites the last
            // one, so the final matching adapter wins, and the result is empty if none match.
            if (adapter.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet && adapter.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
            {
                sMacAddress = sMacAddress = adapter.GetPhysicalAddress().ToString();
            }
        }
        return sMacAddress;
    }

    /// <summary>
    /// Function to Get the IP Address of the Host
    /// </summary>
    /// <returns></returns>
    private static string GetLocalIPAddress()
    {
        // gets the fourth ip address of the host

        String sIpAddress = string.Empty;

        System.Net.IPHostEntry host;
        host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
        // Takes the fourth address in the list; hosts with fewer than four addresses give an
        // empty string.
        System.Net.IPAddress localIP = host.AddressList.ElementAtOrDefault(3);
        sIpAddress = localIP != null ? localIP.ToString() : string.Empty;
        return sIpAddress;
    }
    #endregion


    /// <summary>
    /// Save Exception to Xml log file.
    /// </summary>
    #region Xmlog


    public static void SaveExceptionToLogXML(Exception ex, string ModuleName, string EventName)
    {
        // Forwards to the four-argument overload with 0 for the last argument.
        SaveExceptionToLogXML(ex, ModuleName, EventName, 0);
    }

    public static void SaveExceptionToLogXML(Exception ex, string ModuleName, string EventName, int errMessage)
    {


        // Monitor is re-entrant, so the nested calls from the catch blocks below can take this
        // lock again on the same thread.
        System.Threading.Monitor.Enter(objLock);
        string ErrMessage = string.Empty;
        try
        {
            Configuration rootWebConfig = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);

            // If the LogFile setting is missing, .Value throws. The general catch then logs the
            // failure by calling this method again, which fails the same way and, because of its
            // event name, stops there.
            string errorlogpath = rootWebConfig.AppSettings.Settings["LogFile"].Value;

            doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities named in the file.
            doc.XmlResolver = null;

            String FolderPath = errorlogpath;
            if (!Directory.Exists(FolderPath))
                Directory.CreateDirectory(FolderPath);
            if (!Directory.Exists(FolderPath + "\\StackTrace"))
                Directory.CreateDirectory(FolderPath + "\\StackTrace");

            // One XML file per day, named with the same day format as the text log.
            String xmFilePath = FolderPath + "\\StackTrace\\" + System.DateTime.Now.ToString("dd-MMM-yyyy") + ".xml";

            // A missing file is created with a fresh root element. An existing file is loaded in
            // full, extended and then rewritten.
            if (!File.Exists(xmFilePath))
            {
                CommonMethod(ex, ModuleName, EventName, xmFilePath);

            }
            else
            {
                // If the day's file is empty or malformed, Load throws an XmlException. The retry
                // in the catch hits the same file, fails again and is not logged, so no XML entry
                // is written for that call.
                doc.Load(xmFilePath);

                // New entries go under the existing root, so the file keeps a single
                // ERROR_LOG_DETAILS element holding every Error of the day.
                LogDetails = doc.DocumentElement;

                XmlNodeCreation();

                ExceptionMessageType(ex, ModuleName, EventName);

                XmlAttributesAppend();

                LogDetails.AppendChild(Error);
                // Writes UTF-8 with no byte-order mark and overwrites the file with the whole
                // document, including all earlier entries.
                using (XmlTextWriter xWriter = new XmlTextWriter(xmFilePath, new UTF8Encoding(false)))
                {
                    xWriter.Formatting = Formatting.Indented;
                    doc.Save(xWriter);
                }

            }
        }
        catch (XmlException xe)
        {
            // A failure here calls this method again while still holding the lock. Monitor is
            // re-entrant; a failure while logging this method's own failure is not logged again.
            if (EventName != "SaveExceptionToLogXML")
                SaveExceptionToLogXML(xe, "ExceptionLogging", "SaveExceptionToLogXML", 0);

        }
        catch (Exception ex1)
        {
            // Any other failure is handled the same way. The event-name check stops a failure in
            // the nested call from recursing further.
            if (EventName != "SaveExceptionToLogXML")
                SaveExceptionToLogXML(ex1, "ExceptionLogging", "SaveExceptionToLogXML", 0);

        }
        finally
        {
            // Clearing doc means the next call must create a new one at the top, which the method
            // does.
            doc = null;
            declaration = null;
        }
        // Reached once the catches have handled any failure, so the lock taken above is released.
        System.Threading.Monitor.Exit(objLock);
    }

    private static void CommonMethod(Exception ex, string ModuleName, string EventName, string xmFilePath)
    {
        // Runs only when the day's file does not exist yet. It builds the root in the fresh doc.
        LogDetails = doc.CreateElement("ERROR_LOG_DETAILS");

        XmlNodeCreation();

        ExceptionMessageType(ex, ModuleName, EventName);

        // Attaching LogDetails first makes it the document element before the entry is added and
        // saved.
        doc.AppendChild(LogDetails);
        LogDetails.AppendChild(Error);
        XmlAttributesAppend();
        using (XmlTextWriter xWriter = new XmlTextWriter(xmFilePath, new UTF8Encoding(false)))
        {
            xWriter.Formatting = Formatting.Indented;
            doc.Save(xWriter);
        }
    }

    /// <summary>
    /// Must run after XmlNodeCreation, because it writes into the elements that method just
    /// created.
    /// </summary>
    private static void ExceptionMessageType(Exception ex, string ModuleName, string EventName)
    {
        // Sets the values of the xml nodes which we created
        CreationDate.Value = System.DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + " - " + ModuleName + " - " + EventName;
        ErrLineNo.InnerText = ex.StackTrace;
        ErrorMessage.InnerText = ex.Message.ToString();
        // The Inner_Exception element is new on each call, so it stays empty when there is no
        // inner exception.
        if (ex.InnerException != null)
        {
            InnerException.InnerText = ex.InnerException.Message;
        }
        ExceptionType.InnerText = ex.GetType().ToString();
        // Error_Name receives the short type name, while Exception_Type holds the fully qualified
        // name.
        ErrorLoc.InnerText = ex.GetType().Name.ToString();
        ErrorPageUrl.InnerText = ex.TargetSite.ToString();
    }

    /// <summary>
    /// Elements are created from the current doc. This has to happen after doc is assigned or
    /// loaded, because nodes can only be inserted into the document that created them.
    /// </summary>
    private static void XmlNodeCreation()
    {
        // Creates the required elements for the xml file.
        Error = doc.CreateElement("Error");
        CreationDate = doc.CreateAttribute("Log_Creation");
        ErrLineNo = doc.CreateElement("Error_Line_No");
        ErrorMessage = doc.CreateElement("Error_Message");
        InnerException = doc.CreateElement("Inner_Exception");
        ExceptionType = doc.CreateElement("Exception_Type");
        ErrorLoc = doc.CreateElement("Error_Name");
        ErrorPageUrl = doc.CreateElement("Error_Page_Url");
    }

    private static void XmlAttributesAppend()
    {
        // The attribute is added to Error, and the child elements are written in this order in
        // each entry.
        Error.Attributes.Append(CreationDate);
        Error.AppendChild(ErrLineNo);
        Error.AppendChild(ErrorMessage);
        Error.AppendChild(InnerException);
        Error.AppendChild(ExceptionType);
        Error.AppendChild(ErrorLoc);
        Error.AppendChild(ErrorPageUrl);
    }

    /// <summary>
    /// Member function for Error Message
    /// </summary>
    private static String Message(int i)
    {
        try
        {
            String ErrMsg = string.Empty;

            // Cases 1 through 31 all produce the same text. Any other value, including 0, leaves
            // the empty string.
            switch (i)
            {
                case 1:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 2:
                    ErrMsg = "Operation failed. Please try again.";
                    break;
                case 3:
                    ErrMsg = "Operation failed. Please try again.";
                    break;
                case 4:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 5:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 6:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 7:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 8:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 9:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 10:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 11:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 12:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 13:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 14:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 15:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 16:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 17:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 18:
                    ErrMsg = "Operation failed. Please try again.";
                    break;
                case 19:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 20:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 21:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 22:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 23:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 24:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 25:
                    ErrMsg = "Operation failed. Please try again.";
                    break;
                case 26:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 27:
                    ErrMsg = "Operation failed. Please try again.";
                    break;
                case 28:
                    ErrMsg = "Operation failed. Please try again.";
                    break;

                case 29:
                    ErrMsg = "Operation failed. Please try again.";
                    break;
                case 30:
                    ErrMsg = "Operation failed. Please try again.";
                    break;
                case 31:
                    ErrMsg = "Operation failed. Please try again.";
                    break;
                default:
                    break;
            }
            return ErrMsg;
        }
        catch (Exception)
        {
            // Gives null instead of the empty string when the lookup throws.
            return null;
        }
    }


    #endregion
}
