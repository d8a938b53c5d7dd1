/*
 * Writes exception details to daily log files under the folder named by the ERRORLOG app setting
 * in the executable's configuration. SaveExceptionToLogText appends a plain-text block to a
 * per-day .txt file and adds the machine's MAC and IP address. SaveExceptionToLogXML and
 * GlobalExceptionToLogXML share one static XmlDocument and a set of static node fields. For each
 * entry they create fresh nodes, fill them from the exception, hang them under an Error element
 * and save. The first entry of a day starts a new file; later entries load that file and extend
 * it. Exceptions raised inside each method's try block are caught and dropped, so callers get
 * nothing back.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using System.Xml;

public static class ExceptionLogging
{
    /// <summary>
    /// One copy of these fields is shared by every call. SaveExceptionToLogText overwrites them all
    /// before it builds its text block.
    /// </summary>
    private static String ErrorlineNo, Errormsg, extype, exurl, hostIp, ErrorLocation, HostAdd, InnerExp, MName, EName;
    private static XmlDeclaration declaration;
    private static XmlAttribute Creationon;
    /// <summary>
    /// Both XML methods share this one document. Each call either clears it or reloads the day's
    /// file before adding an entry. With the resolver set to null, Load does not fetch external
    /// resources named in the file.
    /// </summary>
    private static XmlDocument doc = new XmlDocument { XmlResolver = null };
    /// <summary>
    /// XmlNodeCreation recreates these nodes for every entry, so no node is carried from one entry
    /// into the next.
    /// </summary>
    private static XmlElement LogDetails, Error, ErrLineNo, ErrorMessage, InnerException, ExceptionType, ErrorLoc, ErrorPageUrl;

    public static void SaveExceptionToLogText(Exception ex, String ModuleName, String EventName)
    {
        // Two line breaks, which leave a blank line between every field of the block.
        string strNewLine = Environment.NewLine + Environment.NewLine;
        ErrorlineNo = ex.StackTrace;
        // The labels are paired with fields as follows: "Error Message" holds the short type name,
        // "Error Location" holds ex.Message, and "Error Line No" holds the whole stack trace.
        Errormsg = ex.GetType().Name.ToString();
        extype = ex.GetType().ToString();
        exurl = Application.Current.StartupUri.AbsolutePath;
        ErrorLocation = ex.Message.ToString();
        // Reset on every call, so an exception without an inner exception does not show the
        // previous call's inner message.
        InnerExp = string.Empty;
        if (ex.InnerException != null)
        {
            InnerExp = ex.InnerException.Message;
        }
        MName = ModuleName;
        EName = EventName;
        HostAdd = GetMacAddress();
        hostIp = GetLocalIPAddress();
        try
        {
            // If the ERRORLOG key is absent, the indexer yields null and reading .Value throws.
            // That lands in the catch below, and nothing is written.
            Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
            string strPath = config.AppSettings.Settings["ERRORLOG"].Value;
            string foldPath = strPath + "\\Error Log Files";
            // CreateDirectory also creates any missing parent folders of the path.
            if (!Directory.Exists(foldPath))
            {
                Directory.CreateDirectory(foldPath);
            }
            // The current time is formatted twice: in the header and on the "Log Written Date"
            // line. Both use the 12-hour clock with an AM/PM designator.
            string strErrorMsg = strNewLine + "*************Error Log Details on  " + System.DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + "**************" + strNewLine +
              "Log Written Date: " + System.DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + strNewLine +
              "Module : " + MName + strNewLine +
              "Event : " + EName + strNewLine +
              "Error Line No : " + ErrorlineNo + strNewLine +
              "Error Message: " + Errormsg + strNewLine +
              "Inner Exception: " + InnerExp + strNewLine +
              "Exception Type: " + extype + strNewLine +
              "Error Location : " + ErrorLocation + strNewLine +
              "Error Page Url: " + exurl + strNewLine +
              "User Host IP: " + hostIp + strNewLine +
              "User MAC Address: " + HostAdd + strNewLine +
              "***********************************End***********************************";
            // One file per day, named by the dd-MMM-yyyy pattern. AppendAllText creates the file
            // on the first error of the day and appends every later block to it.
            File.AppendAllText(foldPath + "/" + DateTime.Now.ToString("dd-MMM-yyyy") + ".txt", strErrorMsg.ToString());
        }
        catch (Exception ext)
        {
            // The write failure is discarded, so the caller never learns that logging failed.
            ext.ToString();
        }
    }

    /// <summary>
    /// Returns the physical address, as hex digits, of the last interface that is both Ethernet and
    /// up. If no interface matches, it returns an empty string.
    /// </summary>
    private static string GetMacAddress()
    {
        string macAddresses = string.Empty;
        foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet && nic.OperationalStatus == OperationalStatus.Up)
            {
                macAddresses = macAddresses = nic.GetPhysicalAddress().ToString();
            }
        }
        return macAddresses;
    }

    /// <summary>
    /// Takes the fourth entry of the host's address list; a host with fewer than four addresses
    /// gives an empty string.
    /// </summary>
    private static string GetLocalIPAddress()
    {
        string localIP = "";
        IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
        IPAddress ip = host.AddressList.ElementAtOrDefault(3);
        localIP = ip != null ? ip.ToString() : string.Empty;
        return localIP;
    }

    /// <summary>
    /// The XML entry goes directly into the ERRORLOG folder rather than into the "Error Log Files"
    /// subfolder used by the text log. It shares the same per-day naming.
    /// </summary>
    public static void SaveExceptionToLogXML(Exception ex, String ModuleName, String EventName, int errMessage)
    {
        try
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
            string strPath = config.AppSettings.Settings["ERRORLOG"].Value;
            string foldPath = strPath;
            if (!Directory.Exists(foldPath))
            {
                Directory.CreateDirectory(foldPath);
            }
            string path = foldPath + "\\" + System.DateTime.Now.ToString("dd-MMM-yyyy") + ".xml";
            // The first entry of the day builds a new document with a declaration and the
            // ERROR_LOG_DETAILS root. Later entries reuse the saved file.
            if (!File.Exists(path))
            {
                // The shared document may still hold an earlier file's nodes. Clearing it first
                // makes the new file contain only this declaration, root and entry.
                doc.RemoveAll();
                declaration = doc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
                LogDetails = doc.CreateElement("ERROR_LOG_DETAILS");

                // The nodes must exist before ExceptionMessageType fills them and before
                // XmlAttributesAppend attaches them. Any other order would work on the previous
                // entry's nodes or on null.
                XmlNodeCreation();
                ExceptionMessageType(ex, ModuleName, EventName);
                doc.AppendChild(declaration);
                doc.AppendChild(LogDetails);
                // Error is attached to the root before its children are added. That is fine,
                // because Save runs only after XmlAttributesAppend has completed the element.
                LogDetails.AppendChild(Error);

                XmlAttributesAppend();
                doc.Save(path);
            }
            else
            {
                // Load replaces everything in the shared document with the file's contents, so its
                // root is the ERROR_LOG_DETAILS element written by the first branch.
                doc.Load(path);
                LogDetails = doc.DocumentElement;

                XmlNodeCreation();
                ExceptionMessageType(ex, ModuleName, EventName);
                XmlAttributesAppend();

                // Each new Error is appended as the last child, so entries appear in the file in
                // the order they were logged.
                LogDetails.AppendChild(Error);
                doc.Save(path);
            }
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Fills the current entry's nodes. The Log_Creation attribute reads "&lt;time&gt; -
    /// &lt;module&gt; - &lt;event&gt;"; module "Orders" and event "Save", for example, give "... -
    /// Orders - Save".
    /// </summary>
    private static void ExceptionMessageType(Exception ex, String ModuleName, String EventName)
    {
        try
        {
            Creationon.Value = System.DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + " - " + ModuleName + " - " + EventName;
            ErrLineNo.InnerText = ex.StackTrace;
            ErrorMessage.InnerText = ex.Message.ToString();
            // Without an inner exception, Inner_Exception stays empty, because the element was
            // created fresh for this entry.
            if (ex.InnerException != null)
            {
                InnerException.InnerText = ex.InnerException.Message;
            }
            ExceptionType.InnerText = ex.GetType().ToString();
            // Error_Name gets the short type name and Exception_Type the full name, for example
            // "InvalidOperationException" versus "System.InvalidOperationException".
            ErrorLoc.InnerText = ex.GetType().Name.ToString();
            ErrorPageUrl.InnerText = Application.Current.StartupUri.AbsolutePath;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Makes new, unattached nodes owned by the shared document for a single entry.
    /// </summary>
    private static void XmlNodeCreation()
    {
        try
        {
            Error = doc.CreateElement("Error");
            Creationon = doc.CreateAttribute("Log_Creation");
            ErrLineNo = doc.CreateElement("Error_Line_No");
            ErrorMessage = doc.CreateElement("Error_Message");
            InnerException = doc.CreateElement("Inner_Exception");
            ExceptionType = doc.CreateElement("Exception_Type");
            ErrorLoc = doc.CreateElement("Error_Name");
            ErrorPageUrl = doc.CreateElement("Error_Page_Url");
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Attaches the Log_Creation attribute and the six child elements. The append order here fixes
    /// the order of the child elements in the saved file.
    /// </summary>
    private static void XmlAttributesAppend()
    {
        try
        {
            Error.Attributes.Append(Creationon);
            Error.AppendChild(ErrLineNo);
            Error.AppendChild(ErrorMessage);
            Error.AppendChild(InnerException);
            Error.AppendChild(ExceptionType);
            Error.AppendChild(ErrorLoc);
            Error.AppendChild(ErrorPageUrl);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns the same text for every value from 1 to 31. It returns an empty string for 0 and for
    /// any other value.
    /// </summary>
    private static String Message(int i)
    {
        try
        {
            string Msg = string.Empty;
            switch (i)
            {
                case 1:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 2:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 3:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 4:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 5:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 6:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 7:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 8:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 9:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 10:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 11:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 12:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 13:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 14:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 15:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 16:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 17:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 18:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 19:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 20:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 21:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 22:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 23:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 24:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 25:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 26:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 27:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 28:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 29:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 30:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 31:
                    Msg = "Operation failed. Please try again.";
                    break;
                case 0:
                    break;
            }
            return Msg;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Follows the same file flow as SaveExceptionToLogXML, but takes the exception from a WPF
    /// dispatcher's unhandled-exception event. Both methods write to the same daily XML file, with
    /// p1 and p2 placed in Log_Creation as module and event.
    /// </summary>
    public static void GlobalExceptionToLogXML(DispatcherUnhandledExceptionEventArgs e, String p1, String p2)
    {
        try
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
            string strPath = config.AppSettings.Settings["ERRORLOG"].Value;
            string foldPath = strPath;
            if (!Directory.Exists(foldPath))
            {
                Directory.CreateDirectory(foldPath);
            }
            string path = foldPath + "\\" + System.DateTime.Now.ToString("dd-MMM-yyyy") + ".xml";
            if (!File.Exists(path))
            {
                doc.RemoveAll();
                declaration = doc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
                LogDetails = doc.CreateElement("ERROR_LOG_DETAILS");

                XmlNodeCreation();
                AppExceptionMessageType(e, p1, p2);
                doc.AppendChild(declaration);
                doc.AppendChild(LogDetails);
                LogDetails.AppendChild(Error);

                XmlAttributesAppend();
                doc.Save(path);
            }
            else
            {
                doc.Load(path);
                LogDetails = doc.DocumentElement;

                XmlNodeCreation();
                AppExceptionMessageType(e, p1, p2);
                XmlAttributesAppend();

                LogDetails.AppendChild(Error);
                doc.Save(path);
            }
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Same field mapping as ExceptionMessageType, reading everything from e.Exception.
    /// </summary>
    private static void AppExceptionMessageType(DispatcherUnhandledExceptionEventArgs ex, String ModuleName, String EventName)
    {
        try
        {
            Creationon.Value = System.DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + " - " + ModuleName + " - " + EventName;
            ErrLineNo.InnerText = ex.Exception.StackTrace;
            ErrorMessage.InnerText = ex.Exception.Message.ToString();
            if (ex.Exception.InnerException != null)
            {
                InnerException.InnerText = ex.Exception.InnerException.Message;
            }
            ExceptionType.InnerText = ex.Exception.GetType().ToString();
            ErrorLoc.InnerText = ex.Exception.GetType().Name.ToString();
            ErrorPageUrl.InnerText = Application.Current.StartupUri.AbsolutePath;
        }
        catch (Exception)
        {
        }
    }
}
