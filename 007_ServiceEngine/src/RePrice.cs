/*
 * Sends new product prices to one or more sites and records which price zones have finished.
 * RepriceThread takes a SqlParameter array and splits its comma-separated site list. For each site
 * it calls ConnectFSCToReprice, which asks the database whether the site needs pricing and then
 * connects by modem, COM port or TCP/IP. Each connect path reads the site's price list through
 * GetReprVal, sends one checksummed PPRD frame per value ending in T, and then sends
 * CommonClass.sCmdDwnPct. Results come back through shared state rather than return values:
 * objClsCommon.IsPollSuccess and the static strings UpdatedSites and Zname, which RepriceThread
 * reads after each site to run zone-level stored procedures.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO.Ports;
using System.Threading;
using System.Text;
using System.Data;

namespace ServiceEngine
{
    /// <summary>
    /// Per-run state lives in instance fields. sRepriceValues, Zname, UpdatedSites and dtStatus are
    /// static, so every instance and thread in the process shares them.
    /// </summary>
    public class RePrice
    {
        /// <summary>
        /// Passed as the serial port for the modem and COM connections, and also assigned to
        /// objClsCommon.CommPort in RepriceThread.
        /// </summary>
        public SerialPort objSerPort = new SerialPort();
        /// <summary>
        /// Holds the reply of the latest WaitForReprice or bye command, and each call replaces it.
        /// The reply is only printed or checked for a leading STX followed by N.
        /// </summary>
        StringBuilder objResultData = new StringBuilder();
        #region Declaration Part        
        /// <summary>
        /// Carries the site ID, the port and the IsPollSuccess flag across methods. The serial
        /// sends and waits go through it, and every path uses it for the checksum.
        /// </summary>
        CommonClass objClsCommon = new CommonClass();
        /// <summary>
        /// Static copy of the comma-separated price list from the thread parameters. DoReprice
        /// sends from it, while the per-site paths read the list from the database instead.
        /// </summary>
        public static string sRepriceValues = string.Empty;
        /// <summary>
        /// Holds the full comma-separated site list of the request, not a single site. DoReprice
        /// passes it to UpdateRepriceValues.
        /// </summary>
        private string sid = null;
        /// <summary>
        /// Passed as the argument of every WaitForReprice call in this class.
        /// </summary>
        public static string sPROMPT_PRIV = ">";
        public static string sCollan = ":";
        public static string sCmdSetFuelType = "SET FUELTYPE";
        /// <summary>
        /// Opens the TCP/IP, modem and COM connections. On the TCP/IP path it also sends the frames
        /// and waits for the replies.
        /// </summary>
        Connections connFSC = new Connections();
        /// <summary>
        /// Set to the chosen connection type in ConnectFSCToReprice.
        /// </summary>
        private string Mode;
        private string sUserId = null;
        /// <summary>
        /// The current site of the loop in RepriceThread. The connect methods log under this field
        /// rather than under their own site parameter.
        /// </summary>
        private string sSiteID = null;
        private string sZoneName = null;
        /// <summary>
        /// Static, and rewritten by the TCP/IP, modem and COM reprice steps for each site. After a
        /// failed send it holds "zone/False,", otherwise it is empty. Local variables named Zname
        /// in other methods hide it.
        /// </summary>
        public static string Zname = string.Empty;
        /// <summary>
        /// Static. It grows by one "zone/site," entry per site that took its prices and is cleared
        /// at the start of each RepriceThread run, so finished sites can be counted per zone.
        /// </summary>
        public static string UpdatedSites = string.Empty;
        PollEngine objPollEngine = new PollEngine();
        public static DataTable dtStatus = new DataTable();
        /// <summary>
        /// Writes the poll log row for each site, with IsPollSuccess as the outcome.
        /// </summary>
        DatabaseMessage objDatabaseMessage = new DatabaseMessage();
        #endregion

        Log objLog = new Log();
        #region Methods

        /// <summary>
        /// Takes object so it can serve as a ParameterizedThreadStart. The argument must be a
        /// SqlParameter array of at least 41 entries, of which 36 to 40 hold the request ID, site
        /// list, user, price list and zone name.
        /// </summary>
        public void RepriceThread(object objInputParams)
        {
            try
            {
                // Each Value is set to the source's ToString, so the values read back into fields
                // below are strings.
                SqlParameter[] objSqlParam1 = new SqlParameter[6];
                SqlParameter[] objParam1 = (SqlParameter[])(objInputParams);
                objSqlParam1[0] = new SqlParameter("@iProductReqid", SqlDbType.Int, 1);
                objSqlParam1[0].Value =objParam1[36].Value.ToString();
                objSqlParam1[1] = new SqlParameter("@vProductRepriceSiteId", SqlDbType.VarChar, 30);
                objSqlParam1[1].Value = objParam1[37].Value.ToString();
                objSqlParam1[2] = new SqlParameter("@vProductRepriceUserId", SqlDbType.VarChar, 30);
                objSqlParam1[2].Value = objParam1[38].Value.ToString();
                objSqlParam1[3] = new SqlParameter("@vRePriceValues", SqlDbType.VarChar, 4000);
                objSqlParam1[3].Value = objParam1[39].Value.ToString();
                objSqlParam1[4] = new SqlParameter("@vZoneName", SqlDbType.VarChar, 4000);
                objSqlParam1[4].Value = objParam1[40].Value.ToString();

                string sProductReqid = objSqlParam1[0].Value.ToString();
                string sAction = objParam1[16].Value.ToString();
                sid = objSqlParam1[1].Value.ToString();
                sUserId = objSqlParam1[2].Value.ToString();
                sRepriceValues = objSqlParam1[3].Value.ToString();
                sZoneName = objSqlParam1[4].Value.ToString();
                string Status = string.Empty;
                // The same objSerPort is later passed to ConnectFSCToReprice, so the serial
                // connect and objClsCommon's CommPort are given one SerialPort object.
                objClsCommon.CommPort = objSerPort;
                objClsCommon.SiteID = sid;
                // A single site gives a one-element array. An empty list gives one empty ID, which
                // still runs through the loop.
                string[] siteids = objSqlParam1[1].Value.ToString().Split(',');
                // Cleared once per run, not per site, so entries from earlier sites stay and zone
                // completion is counted over the whole request.
                UpdatedSites = string.Empty;

                foreach (string siteid in siteids)
                {
                    // Each site has its own try, so a failed site is logged and the loop moves on
                    // to the next one.
                    try
                    {
                        // Reset before each site because the send steps only ever set it to false.
                        objClsCommon.IsPollSuccess = true;
                        objClsCommon.SiteID = siteid;

                        sSiteID = siteid;
                        // Results come back through IsPollSuccess, Zname and UpdatedSites, which
                        // the steps below read.
                        string resUpdReprice = ConnectFSCToReprice(siteid, objSerPort, sZoneName);
                        // Written before the zone steps. If those throw, the catch below writes it
                        // again with the same flag.
                        objDatabaseMessage.UpdatePollLogStatus( sSiteID, objClsCommon.IsPollSuccess, "Reprice");
                        // Zname holds what this site's reprice step left. For example,
                        // "North/False," splits into "North/False" and an empty entry.
                        string[] sZnames = Zname.Split(',');
                        for (int i = 0; i <= sZnames.Length - 1; i++)
                        {
                            // Entries marked False are skipped. Any other entry, including the
                            // empty one left by the trailing comma, is passed as the zone name to
                            // stp_UpdateRepriceValuesByZoneName.
                            if (!sZnames[i].ToString().Contains("False"))
                            {
                                Status = string.Empty;
                                DataSet RepriceZoneDetails = new DataSet();
                                SqlParameter sZNames;
                                sZNames = new SqlParameter("@ZoneName", SqlDbType.NVarChar, 1000);
                                sZNames.Value = sZnames[i].ToString().Replace("False", "");
                                RepriceZoneDetails = DataBaseLayer.SqlHelper.ExecuteDataset(Connections._ConnString, "stp_UpdateRepriceValuesByZoneName", sZNames);
                            }
                        }
                        // Each entry has the form zone/site. The trailing comma adds an empty
                        // entry whose zone part is empty.
                        string[] SiteIDs = UpdatedSites.Split(',');
                        for (int i = 0; i <= SiteIDs.Length - 1; i++)
                        {
                            string[] SplittedSites = SiteIDs[i].Split('/');
                            DataSet dsRepriceZoneDetails = new DataSet();
                            SqlParameter sZNames;
                            sZNames = new SqlParameter("@ZoneName", SqlDbType.NVarChar, 1000);
                            sZNames.Value = SplittedSites[0].ToString();
                            string existZoneName = SplittedSites[0].ToString();
                            int count = 0;

                            // Column 1 of the first row is read as a comma-separated list, and its
                            // length is compared with the number of this zone's entries in
                            // UpdatedSites.
                            dsRepriceZoneDetails = DataBaseLayer.SqlHelper.ExecuteDataset(Connections._ConnString, "stp_GetPriceZoneDetas", sZNames);

                            if (dsRepriceZoneDetails.Tables.Count > 0 && dsRepriceZoneDetails.Tables[0].Rows.Count > 0)
                            {
                                string[] qty = dsRepriceZoneDetails.Tables[0].Rows[0][1].ToString().Split(',');
                                // For example, "12,15,20" gives totlcount 3.
                                int totlcount = dsRepriceZoneDetails.Tables[0].Rows[0][1].ToString().Split(',').Length;
                                Console.WriteLine("Totl Count==>" + totlcount);

                                // Counts the zone/site entries in UpdatedSites that belong to this
                                // zone. The Contains check on append keeps each pair in the list
                                // once.
                                for (int j = 0; j <= SiteIDs.Length - 1; j++)
                                {
                                    string[] sSiteIDsSplit = SiteIDs[j].Split('/');
                                    string sSiteIDSp = sSiteIDsSplit[0].ToString();
                                    if (sSiteIDSp == existZoneName)
                                    {
                                        count++;
                                    }
                                }

                                // Example: totlcount 3 and UpdatedSites
                                // "North/S1,North/S2,North/S3," give count 3, so the zone update
                                // runs. With only two of those sites done, nothing runs until a
                                // later site of the loop completes the zone.
                                if (count == totlcount)
                                {
                                    Console.WriteLine("Updated");
                                    Status = string.Empty;
                                    DataSet RepriceZoneDetails = new DataSet();
                                    SqlParameter sZNames1;
                                    sZNames1 = new SqlParameter("@ZoneName", SqlDbType.NVarChar, 1000);
                                    sZNames1.Value = existZoneName;

                                    RepriceZoneDetails = DataBaseLayer.SqlHelper.ExecuteDataset(Connections._ConnString, "stp_UpdateRepriceValuesByZoneName", sZNames1);
                                }
                            }
                        }
                         
                    }
                    catch (Exception)
                    {
                        // Runs when ConnectFSCToReprice or a zone step throws. IsPollSuccess is
                        // false when the failure came from the connect path, which clears it
                        // before rethrowing.
                        objDatabaseMessage.UpdatePollLogStatus( sSiteID, objClsCommon.IsPollSuccess, "Reprice");
                    }
                }
            }            
            catch (Exception exTop)
            {
                // Reached when reading the parameters fails, or when the inner catch's own status
                // write throws. sSiteID may still be null if the loop never started.
                objDatabaseMessage.UpdatePollLogStatus( sSiteID, objClsCommon.IsPollSuccess, "Reprice");

                ExceptionLogging.SaveExceptionToLogXML(exTop, "RePrice","RepriceThread(object objInputParams)", 0);
            }
            finally
            {
                // Abort raises ThreadAbortException on the current thread, so that thread runs
                // nothing further, even after a normal finish.
                Thread.CurrentThread.Abort();
            }
        }      
        #endregion
        /// <summary>
        /// To Reprice .
        /// </summary>
        /// <param name="siteID">Site ID.</param>
        /// <param name="objport">Port.</param>
        /// <param name="sZName">Zone name.</param>
        /// <returns>Result of the TCP/IP reprice, otherwise empty.</returns>
        public string ConnectFSCToReprice(string siteID,SerialPort objport, string sZName)
        {
            // Only the TCP/IP branch assigns it, and that method returns an empty string, so every
            // normal return is empty.
            string retstring = string.Empty;
            try
            {
                DataSet dsConfigData = new DataSet();
                SqlParameter sSiteId;

                sSiteId = new SqlParameter("@vSiteId", SqlDbType.VarChar, 20);
                sSiteId.Value = siteID;
                // Connection settings for the site. The first row's DefaultConn column selects the
                // transport below, and an empty result makes that row access throw into the catch.
                dsConfigData = DataBaseLayer.SqlHelper.ExecuteDataset(Connections._ConnString, "stp_GetSiteConnectInfo", sSiteId);

                // Local variable that hides the static Zname, so the static value is untouched
                // here.
                string Zname = sZName;
                DataSet dsSendoffData = new DataSet();
                SqlParameter[] SendoffParam = new SqlParameter[3];
                SendoffParam[0] = new SqlParameter("@UserName", SqlDbType.VarChar, 500);
                SendoffParam[0].Value = sUserId;
                SendoffParam[1] = new SqlParameter("@ZoneName", SqlDbType.VarChar, 500);
                SendoffParam[1].Value = Zname;
                SendoffParam[2] = new SqlParameter("@SiteId", SqlDbType.VarChar, 500);
                SendoffParam[2].Value = siteID;

                // The first cell of the first row, returned for this user, zone and site, decides
                // whether the site is contacted.
                dsSendoffData = DataBaseLayer.SqlHelper.ExecuteDataset(Connections._ConnString, CommandType.StoredProcedure, "stp_SiteStatusToUpdatePrice", SendoffParam);
                if (dsSendoffData.Tables.Count > 0 && dsSendoffData.Tables[0].Rows.Count > 0 && dsSendoffData.Tables[0].Rows[0][0] != null && dsSendoffData.Tables[0].Rows[0][0].ToString() != "")
                {
                    // Only CHANGED or FAIL, in any letter case, start a connection. Any other
                    // status, or no rows, returns the empty string without touching the site,
                    // IsPollSuccess or the static strings.
                    if (dsSendoffData.Tables[0].Rows[0][0].ToString().ToUpper() == "CHANGED" || dsSendoffData.Tables[0].Rows[0][0].ToString().ToUpper() == "FAIL")
                    {
                        // Trim and ToUpper make the match ignore case and surrounding spaces, so "
                        // tcpip " picks the TCPIP branch.
                        switch (dsConfigData.Tables[0].Rows[0]["DefaultConn"].ToString().ToUpper().Trim())
                        {
                            case "MODEM":
                                Mode = "MODEM";
                                connectToFSModem(objport, dsConfigData.Tables[0].Rows[0], siteID, sUserId, "Reprice",Zname);
                                break;
                            case "COM":
                                Mode = "COM";
                                connectToFSCCOM(objport, dsConfigData.Tables[0].Rows[0], siteID, sUserId, "Reprice",Zname);
                                break;
                            case "TCPIP":
                                Mode = "TCPIP";
                                retstring = connectToFSCTCP(dsConfigData.Tables[0].Rows[0], siteID, "Reprice", sUserId,Zname);
                                break;
                            default:
                                // An unknown transport goes to the catch below, which marks the
                                // poll as failed.
                                throw (new Exception("Site has not been configured. Check connection info"));
                        }
                    }
                }
                return retstring;
            }
            catch (Exception ex)
            {
                // Logs, marks the site failed and rethrows, so RepriceThread's per-site catch
                // writes the failed status.
                ExceptionLogging.SaveExceptionToLogXML(ex, "RePrice","ConnectFSCToReprice(string siteID, SerialPort objport, string sZName)", 0);
                objClsCommon.IsPollSuccess = false;
                throw;
            }
        }
        #region TCPIP
        /// <summary>
        /// To connect directly through TCP/IP.
        /// </summary>
        /// <param name="drProperty">Site connect info.</param>
        /// <param name="sSiteId">Site ID.</param>
        /// <param name="action">Mode.</param>
        /// <param name="sUserName">User name.</param>
        /// <param name="sZName">Zone name.</param>
        /// <returns>Empty string.</returns>
        public string connectToFSCTCP(DataRow drProperty, string sSiteId, string action, string sUserName,string sZName)
        {
            try
            {
                // The connect and the later sends go through connFSC here, while the serial paths
                // send through objClsCommon.
                connFSC.Connect(drProperty, sSiteId, "Reprice", sUserName);
                try
                {
                    // Reads the site's list from the database, not the request's sRepriceValues.
                    string sPriceValues = GetReprVal(sSiteId);

                    string[] values = sPriceValues.Split(',');
                    // Position is 1-based and advances for every value, sent or not, so it always
                    // matches the value's place in the list.
                    int iPos = 1;
                    foreach (string sValue in values)
                    {
                        // "t".ToUpper() is "T", so only values ending in an uppercase T are sent.
                        // For "3.099T,2.999F", position 1 sends "3.099" and position 2 is skipped.
                        if (sValue.EndsWith("t".ToUpper()))
                        {
                            string sv = sValue.Substring(0, sValue.Length - 1);
                            // Frame layout: STX, the PPRD.... header, one field separator (char
                            // 28), the position, three separators, the price with its T removed,
                            // ten separators, then ETX.
                            string sCommonData = Convert.ToChar(0x02) + "PPRD...." + Convert.ToChar(28)
                               + iPos + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28)
                               + sv + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28)
                               + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28)
                               + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(3);

                            // The checksum covers everything after STX, ETX included, and is
                            // appended after ETX. Unlike the serial paths, no CR LF follows.
                            string sCheckSum = objClsCommon.CalculateCheckSum(sCommonData.Remove(0, 1));
                            sCommonData = sCommonData + sCheckSum;

                            connFSC.SendCommand(sCommonData);
                            // A reply starting with STX then N marks the whole site failed, but
                            // the loop still sends the remaining values.
                            objResultData = connFSC.WaitForReprice(sPROMPT_PRIV);

                            if (objResultData.ToString().StartsWith(Convert.ToChar(0x02) + "N")) { objClsCommon.IsPollSuccess = false; }
                            Console.WriteLine(objResultData);
                            // Together with the pause at the end of each pass, a sent value takes
                            // 400 ms and a skipped one 200 ms.
                            Thread.Sleep(200);
                        }
                        iPos = iPos + 1;
                        Thread.Sleep(200);
                    }
                    // Sent once after all the values. Its reply is only printed and does not
                    // change IsPollSuccess.
                    connFSC.SendCommand(CommonClass.sCmdDwnPct);
                    objResultData = connFSC.WaitForReprice(sPROMPT_PRIV);
                    Console.WriteLine(objResultData);
                    // Only its length is read below, and Replace keeps the length of sPriceValues.
                    // So the check needs a list of two or more characters, and an empty list
                    // records neither success nor failure.
                    string sRepricedValues = sPriceValues.Replace('t', 'F').Replace('T', 'F');

                    // UpdatedSites gathers "North/S7," for each site of the request that took
                    // its prices; Zname is rebuilt on every call and holds "North/False," when
                    // this site failed.
                    if (objClsCommon.IsPollSuccess && sRepricedValues.Length > 1)
                    {                        
                        // Keeps a zone/site pair from being added twice when the same site is
                        // repriced again within a run.
                        if (!UpdatedSites.Contains(sZName+ "/" + sSiteId +","))
                        {
                            UpdatedSites = UpdatedSites + sZName + "/" + sSiteId +",";
                        }
                    }

                    // Reset on every call so the value reflects only this site. A failure sets it
                    // to exactly one "zone/False," entry.
                    Zname = string.Empty;
                    if (!objClsCommon.IsPollSuccess && sRepricedValues.Length > 1)
                    {

                        sZName = sZName + "/False,";
                        Zname = Zname + sZName;
                    }
                }
                catch (Exception exc)
                {
                    // Logged here and rethrown to the outer catch, which also marks the poll
                    // failed and disconnects.
                    ExceptionLogging.SaveExceptionToLogXML(exc, "RePrice","connectToFSCTCP(DataRow drProperty, string sSiteId, string action, string sUserName, string sZName)", 0);
                    throw;
                }
                // Bye and disconnect run only when every send has returned. A failure takes the
                // outer catch's disconnect instead.
                objResultData = connFSC.SendByeCommand();
                Console.WriteLine(objResultData);
                connFSC.DisConnect();
                return "";
            }
            catch (Exception ex)
            {
                objClsCommon.IsPollSuccess = false;
                // Uses the sSiteID field set by RepriceThread, not the sSiteId parameter.
                objLog.WriteLog(sSiteID, ex.Message);
                connFSC.DisConnect();
                throw;
            }
            finally
            {
                // The stop marker is written on both success and failure.
                objLog.WriteLog(sSiteID, "=== STOP COMMDETAIL LOG ===");
            }
        }
        #endregion
        /// <summary>
        /// To connect through Modem.
        /// </summary>
        /// <param name="objSerialPort">Port.</param>
        /// <param name="drProperty">Site connect info.</param>
        /// <param name="sSiteId">Site ID.</param>
        /// <param name="sUserName">User name.</param>
        /// <param name="action">Mode.</param>
        /// <param name="sZName">Zone name.</param>
        public void connectToFSModem(SerialPort objSerialPort, DataRow drProperty, string sSiteId, string sUserName, string action,string sZName)
        {
            try
            {
                // Dials through connFSC on the given port. The sends in DoRepriceModem go through
                // objClsCommon, whose CommPort RepriceThread assigned the same objSerPort.
                connFSC.ConnectToSiteFscPhone(objSerialPort, drProperty, sSiteId, sUserName, action);
                // Local copy that hides the static Zname. DoRepriceModem writes the static one.
                string Zname = sZName;
                DoRepriceModem(sSiteId,Zname);

                // Bye and ClosePort run only after DoRepriceModem returns. On failure the catch
                // closes the port instead.
                objResultData = objClsCommon.SendByeCommand();
                objClsCommon.ClosePort();
                Console.WriteLine(objResultData);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "RePrice","connectToFSModem(SerialPort objSerialPort, DataRow drProperty, string sSiteId, string sUserName, string action, string sZName)", 0);
                // Marks the site failed, logs under the sSiteID field, closes the port and
                // rethrows, so ConnectFSCToReprice logs again and RepriceThread writes the failed
                // status.
                objClsCommon.IsPollSuccess = false;
                objLog.WriteLog(sSiteID, ex.Message);
                objClsCommon.ClosePort();
                throw;
            }
            finally
            {
                objLog.WriteLog(sSiteID, "=== STOP COMMDETAIL LOG ===");
            }
        }

        /// <summary>
        /// To connect through the COM port.
        /// </summary>
        /// <param name="objSerialPort">Port.</param>
        /// <param name="drProperty">Site connect info.</param>
        /// <param name="sSiteId">Site ID.</param>
        /// <param name="sUserName">User name.</param>
        /// <param name="action">Mode.</param>
        /// <param name="sZName">Zone name.</param>
        public void connectToFSCCOM(SerialPort objSerialPort, DataRow drProperty, string sSiteId, string sUserName, string action,string sZName)
        {
            try
            {
                // Unlike the modem and TCP/IP paths, the COM path writes a start marker before
                // connecting, to pair with the stop marker in finally.
                objClsCommon.FormatStatusMessage("=== START COMMDETAIL LOG ===");
                connFSC.connectToFSCCOM(objSerialPort, drProperty, sSiteId, sUserName, "Reprice");
                string Zname = sZName;
                // DoRepriceCOM writes the static Zname and UpdatedSites that RepriceThread reads
                // after this site.
                DoRepriceCOM(sSiteId,Zname);
                // Bye and ClosePort run only on success. The catch closes the port on failure.
                objResultData = objClsCommon.SendByeCommand();
                Console.WriteLine(objResultData);
                objClsCommon.ClosePort();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "RePrice","connectToFSCCOM(SerialPort objSerialPort, DataRow drProperty, string sSiteId, string sUserName, string action, string sZName)", 0);
                // Same failure handling as the modem path: mark the site failed, log, close the
                // port and rethrow.
                objClsCommon.IsPollSuccess = false;
                objLog.WriteLog(sSiteID, ex.Message);
                objClsCommon.ClosePort();
                throw;
            }
            finally
            {
                objLog.WriteLog(sSiteID, "=== STOP COMMDETAIL LOG ===");
            }
        }

        /// <summary>
        /// To Reprice through Phone.
        /// </summary>
        /// <param name="sSiteId">Site ID.</param>
        /// <param name="sZName">Zone name.</param>
        public void DoRepriceModem(string sSiteId,string sZName)
        {
            try
            {
                // Same send loop as the TCP/IP path, but it uses objClsCommon's serial SendCommand
                // and WaitForReprice.
                string sPriceValues = GetReprVal(sSiteId);

                string[] values = sPriceValues.Split(',');
                int iPos = 1;
                foreach (string sValue in values)
                {
                    if (sValue.EndsWith("t".ToUpper()))
                    {
                        string sv = sValue.Substring(0, sValue.Length - 1);
                        string sCommonData = Convert.ToChar(0x02) + "PPRD...." + Convert.ToChar(28)
                           + iPos + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28)
                           + sv + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28)
                           + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28)
                           + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(3);

                        string sCheckSum = objClsCommon.CalculateCheckSum(sCommonData.Remove(0, 1));
                        // Serial frames end with CR LF (13, 10) after the checksum. The checksum
                        // still covers only the text after STX, up to and including ETX.
                        sCommonData = sCommonData + sCheckSum + Convert.ToChar(13) + Convert.ToChar(10);

                        objClsCommon.SendCommand(sCommonData);
                        objResultData = objClsCommon.WaitForReprice(sPROMPT_PRIV);
                        Console.WriteLine(objResultData);
                        // A reply beginning with STX and N clears IsPollSuccess for the rest of
                        // this site.
                        if (objResultData.ToString().StartsWith(Convert.ToChar(0x02) + "N")) { objClsCommon.IsPollSuccess = false; }
                        Thread.Sleep(200);
                    }
                    iPos = iPos + 1;
                    Thread.Sleep(200);
                }
                // The download command also gets CR LF here, like every serial command in this
                // class.
                objClsCommon.SendCommand(CommonClass.sCmdDwnPct + "\r\n");
                objResultData = objClsCommon.WaitForReprice(sPROMPT_PRIV);
                Console.WriteLine(objResultData);
                string sRepricedValues = sPriceValues.Replace('t', 'F').Replace('T', 'F');

                // Same bookkeeping as the TCP/IP path: success adds "zone/site," to UpdatedSites
                // once, and failure leaves "zone/False," in the static Zname.
                if (objClsCommon.IsPollSuccess && sRepricedValues.Length > 1)
                {
                    if (!UpdatedSites.Contains(sZName + "/" + sSiteId + ","))
                    {
                        UpdatedSites = UpdatedSites + sZName + "/" + sSiteId +",";
                    }                    
                }
                Zname = string.Empty;
                if (!objClsCommon.IsPollSuccess && sRepricedValues.Length > 1)
                {
                    sZName = sZName + "/False,";
                    Zname = Zname + sZName;
                }
            }
            catch (Exception ex)
            {
                // Rethrown so the connect method closes the port and marks the site failed.
                ExceptionLogging.SaveExceptionToLogXML(ex, "RePrice","DoRepriceModem(string sSiteId, string sZName)", 0);
                throw;
            }

        }

        /// <summary>
        /// To Reprice through the COM port.
        /// </summary>
        /// <param name="sSiteId">Site ID.</param>
        /// <param name="sZName">Zone name.</param>
        public void DoRepriceCOM(string sSiteId,string sZName)
        {
            try
            {
                // Matches DoRepriceModem step for step. The two differ only in the method name
                // written to the exception log.
                string sPriceValues = GetReprVal(sSiteId);

                string[] values = sPriceValues.Split(',');
                int iPos = 1;
                foreach (string sValue in values)
                {
                    if (sValue.EndsWith("t".ToUpper()))
                    {
                        string sv = sValue.Substring(0, sValue.Length - 1);
                        string sCommonData = Convert.ToChar(0x02) + "PPRD...." + Convert.ToChar(28)
                           + iPos + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28)
                           + sv + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28)
                           + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28)
                           + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(3);

                        string sCheckSum = objClsCommon.CalculateCheckSum(sCommonData.Remove(0, 1));
                        // CR LF follows the checksum, as on every serial frame.
                        sCommonData = sCommonData + sCheckSum + Convert.ToChar(13) + Convert.ToChar(10);

                        objClsCommon.SendCommand(sCommonData);
                        objResultData = objClsCommon.WaitForReprice(sPROMPT_PRIV);
                        Console.WriteLine(objResultData);
                        // A reply beginning with STX and N fails the site, but the remaining
                        // values are still sent.
                        if (objResultData.ToString().StartsWith(Convert.ToChar(0x02) + "N")) { objClsCommon.IsPollSuccess = false; }
                        Thread.Sleep(200);
                    }
                    iPos = iPos + 1;
                    Thread.Sleep(200);
                }
                objClsCommon.SendCommand(CommonClass.sCmdDwnPct + "\r\n");
                objResultData = objClsCommon.WaitForReprice(sPROMPT_PRIV);
                Console.WriteLine(objResultData);
                // Used only for its length, which equals the length of the original list.
                string sRepricedValues = sPriceValues.Replace('t', 'F').Replace('T', 'F');

                if (objClsCommon.IsPollSuccess && sRepricedValues.Length > 1)
                {
                    if (!UpdatedSites.Contains(sZName + "/" + sSiteId + ","))
                    {
                        UpdatedSites = UpdatedSites + sZName + "/" + sSiteId +",";
                    }                    
                }
                // Cleared on every call, so RepriceThread sees only this site's failure entry.
                Zname = string.Empty;
                if (!objClsCommon.IsPollSuccess && sRepricedValues.Length > 1)
                {
                    sZName = sZName + "/False,";
                    Zname = Zname + sZName;
                }
            }
            catch (Exception ex)
            {
                // Rethrown so connectToFSCCOM closes the port and marks the site failed.
                ExceptionLogging.SaveExceptionToLogXML(ex, "RePrice","DoRepriceCOM(string sSiteId, string sZName)", 0);
                throw;
            }
        }


        /// <summary>
        /// To Reprice through Phone.
        /// </summary>
        public void DoReprice()
        {
            try
            {
                // Sends from the static sRepriceValues copied from the request rather than from
                // the database, using the serial CR LF framing.
                string[] values = sRepriceValues.Split(',');
                int iPos = 1;
                foreach (string sValue in values)
                {
                    if (sValue.EndsWith("t".ToUpper()))
                    {
                        string sv = sValue.Substring(0, sValue.Length - 1);
                        string sCommonData = Convert.ToChar(0x02) + "PPRD...." + Convert.ToChar(28)
                           + iPos + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28)
                           + sv + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28)
                           + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28)
                           + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(28) + Convert.ToChar(3);

                        string sCheckSum = objClsCommon.CalculateCheckSum(sCommonData.Remove(0, 1));
                        sCommonData = sCommonData + sCheckSum + Convert.ToChar(13) + Convert.ToChar(10);

                        objClsCommon.SendCommand(sCommonData);
                        objResultData = objClsCommon.WaitForReprice(sPROMPT_PRIV);
                        Console.WriteLine(objResultData);
                        if (objResultData.ToString().StartsWith(Convert.ToChar(0x02) + "N")) { objClsCommon.IsPollSuccess = false; }
                        Thread.Sleep(200);
                    }
                    iPos = iPos + 1;
                    Thread.Sleep(200);
                }
                objClsCommon.SendCommand(CommonClass.sCmdDwnPct + "\r\n");
                objResultData = objClsCommon.WaitForReprice(sPROMPT_PRIV);
                Console.WriteLine(objResultData);
                // Example: "3.099T,2.999F" becomes "3.099F,2.999F". Every T or t becomes F before
                // the list is stored.
                string sRepricedValues = sRepriceValues.Replace('t', 'F').Replace('T', 'F');

                if (objClsCommon.IsPollSuccess && sRepricedValues.Length > 1)
                {
                    // Stores the list under sid, the request's whole comma-separated site list.
                    // This happens only when no reply began with STX N and the list has two or
                    // more characters.
                    UpdateRepriceValues(sid, sRepricedValues);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "RePrice","DoReprice()", 0);
                throw;
            }
        }

        /// <summary>
        /// To Update Reprice Value.
        /// </summary>
        /// <param name="sSiteId">Site ID.</param>
        /// <param name="sRepricedValues">Reprice Values.</param>
        public void UpdateRepriceValues(string sSiteId, string sRepricedValues)
        {
            try
            {
                // The site and list go to stp_UpdateRepriceValues. The scalar result is not used,
                // and database errors are logged and rethrown.
                SqlParameter[] objRePrice = new SqlParameter[3];
                objRePrice[0] = new SqlParameter("@vSiteId", SqlDbType.VarChar, 100);
                objRePrice[0].Value = sSiteId;
                objRePrice[1] = new SqlParameter("@vRepriceValues", SqlDbType.VarChar, 4000);
                objRePrice[1].Value = sRepricedValues;
                DataBaseLayer.SqlHelper.ExecuteScalar(Connections._ConnString, CommandType.StoredProcedure, "stp_UpdateRepriceValues", objRePrice);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "RePrice","UpdateRepriceValues(string sSiteId, string sRepricedValues)", 0);
                throw;
            }
        }

        /// <summary>
        /// To get Reprice Value.
        /// </summary>
        /// <param name="sSIteId">Site ID.</param>
        /// <returns>returns reprice Values.</returns>
        private string GetReprVal(string sSIteId)
        {
            try
            {
                // Local variable that hides the static sRepriceValues, so this lookup never
                // changes the request's list.
                string sRepriceValues = string.Empty;
                DataSet dsRepriceValues = new DataSet();

                SqlParameter sSiteId;

                sSiteId = new SqlParameter("@vSiteId", SqlDbType.NVarChar, 100);
                sSiteId.Value = sSIteId;
                dsRepriceValues = DataBaseLayer.SqlHelper.ExecuteDataset(Connections._ConnString, "stp_GetRepriceValuesBySite", sSiteId);

                // DBNull.ToString returns an empty string, so a NULL cell also falls through to
                // the empty result.
                if (dsRepriceValues.Tables.Count > 0 && dsRepriceValues.Tables[0].Rows.Count > 0 && dsRepriceValues.Tables[0].Rows[0][0] != null && dsRepriceValues.Tables[0].Rows[0][0].ToString() != string.Empty)
                {
                    sRepriceValues = dsRepriceValues.Tables[0].Rows[0][0].ToString();
                }
                // Empty when the site has no values. Callers then send only sCmdDwnPct and skip
                // both the success and failure bookkeeping.
                return sRepriceValues;
            }
            catch (Exception ex)
            {
                // Logged and rethrown, so the calling send path fails and its connect method marks
                // the site failed.
                ExceptionLogging.SaveExceptionToLogXML(ex, "RePrice","GetReprVal(string sSIteId)", 0);
                throw;
            }
        }
    }
}
