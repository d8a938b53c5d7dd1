/*
 * Answers service calls by querying a SQL Server database for sites and their connection settings
 * and returning the rows as DataSets. Each query method first builds its connection string through
 * GetConnStr, which reads an install folder from the local machine registry via ReadKeyValue,
 * finds the web.config there and pulls an appSettings value, then passes it through
 * CommonBL.Decrypt. Each call overwrites the shared sConnStr and adapSites fields.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using System.IO.Ports;
using System.Data;
using PhoenixNextGen.CommonServices;

namespace PSQLWCFService
{
    public class Service1 : IService1
    {
        string sConnStr = string.Empty;
        RegistryKey baseRegistryKey = Registry.LocalMachine;
        /// <summary>
        /// Relative to baseRegistryKey; ReadKeyValue opens it read-only on every lookup.
        /// </summary>
        string subKey = @"SOFTWARE\SYVELOR Fuel Management Systems\PhoenixSQL\";
        SqlDataAdapter adapSites = null;

        DataSet dsSite;

        
        public string GetData(int value)
        {
            return string.Format("You entered: {0}", value);
        }

        public CompositeType GetDataUsingDataContract(CompositeType composite)
        {
            if (composite.BoolValue)
            {
                // With the default StringValue this gives "Hello Suffix"; when BoolValue is false
                // the object comes back unchanged.
                composite.StringValue += "Suffix";
            }
            return composite;
        }

        public DataSet GetSiteIDs()
        {
            try
            {
                sConnStr = GetConnStr();
                sConnStr = CommonBL.Decrypt(sConnStr);
                // Pads SiteId to three digits, so SiteId 7 gives SiteId "007" and ShortName "007 "
                // plus the short name; sites whose system code is 0 are left out.
                adapSites = new SqlDataAdapter("SELECT RIGHT(REPLICATE('0',3)+CONVERT(VARCHAR(3),S.SiteId),3)AS 'SiteId', RIGHT(REPLICATE('0',3)+CONVERT(VARCHAR(3),S.SiteId),3) + ' ' +S.ShortName AS 'ShortName' FROM site S JOIN Systemtypes ST ON S.System= ST.SysCode  WHERE ST.SysCode <>0 ORDER BY S.SiteId", sConnStr);
                dsSite = new DataSet();
                adapSites.Fill(dsSite);
                return dsSite;
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetConnectionInfo(string sSiteId)
        {
            try
            {
                sConnStr = GetConnStr();
                sConnStr = CommonBL.Decrypt(sConnStr);
                // Both tables are filtered to the same site with no join between them, so the
                // result has one row per pairing of their matching rows.
                adapSites = new SqlDataAdapter("Select [SiteConnectInfo].comport,[SiteConnectInfo].defaultconn,[SiteConnectInfo].phoneport,[SiteConnectInfo].ipaddress,[SiteGauge].ConnectMethod From [SiteConnectInfo],[SiteGauge] where [SiteConnectInfo].SiteId = @SiteId and [SiteGauge].SiteId =  @SiteId", sConnStr);
                // A null site id is sent as DBNull because AddWithValue with a null value leaves
                // the parameter unsupplied and the command fails.
                adapSites.SelectCommand.Parameters.AddWithValue("@SiteId", (object)sSiteId ?? DBNull.Value);
                DataSet dsConnInfo = new DataSet();
                dsConnInfo = new DataSet();
                adapSites.Fill(dsConnInfo);
                return dsConnInfo;
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetModemConnInfo(string sSiteId)
        { 
            try
            {
                sConnStr = GetConnStr();
                sConnStr = CommonBL.Decrypt(sConnStr);
                // Returns serial, dial-up, login and network settings for one site together with
                // its system code from Site.
                adapSites = new SqlDataAdapter("SELECT Baud,Parity,Length,Stopbits,Port,SitePhone,LoginName,PassWord1,PassWord2 ,comport,DefaultConn,ipaddress,ModemInitString,PreDialStr,PostDialStr,Site.System FROM SiteConnectInfo JOIN Site on Site.SiteId=SiteConnectInfo.SiteId WHERE SiteconnectInfo.SiteId=@SiteId", sConnStr);
                adapSites.SelectCommand.Parameters.AddWithValue("@SiteId", (object)sSiteId ?? DBNull.Value);
                DataSet dsConnInfo = new DataSet();
                dsConnInfo = new DataSet();
                adapSites.Fill(dsConnInfo);
                return dsConnInfo;
            }
            catch
            {
                throw;
            }
        }

        public string ReadKeyValue(string sKeyName)
        {
            RegistryKey rk = baseRegistryKey;
            // Returns an empty string when the subkey is absent; otherwise the named value is
            // converted with ToString.
            RegistryKey sk1 = rk.OpenSubKey(subKey);
            if (sk1 != null)
                return sk1.GetValue(sKeyName).ToString();
            else
                return string.Empty;
        }

        public string GetConnStr()
        {
            try
            {
                string ss = string.Empty;
                // The registry value "AP Path" names a folder, and the web.config inside it is
                // read.
                string sFilePath = ReadKeyValue("AP Path").ToString() + "\\web.config";
                XmlDocument doc = new XmlDocument();

                if (File.Exists(sFilePath))
                {
                    doc.Load(sFilePath);
                    XmlElement root = doc.DocumentElement;

                    Dictionary<string, object> settings2;
                    settings2 = new Dictionary<string, object>();

                    // Only the first location element's appSettings section is searched.
                    XmlNode locNode = root["location"];
                    XmlNode nodesPath = locNode["appSettings"];
                    foreach (XmlNode node in nodesPath.ChildNodes)
                    {
                        // Non-element children such as comments have no attribute collection and
                        // are skipped.
                        if (node.Attributes != null)
                        {
                            string key = node.Attributes.GetNamedItem("key").Value;
                            ss = node.Attributes.GetNamedItem("value").Value;

                            // ss keeps the value of the last entry read, so without a
                            // ConnectionString key the final entry's value is returned; a missing
                            // file returns an empty string.
                            if (key == "ConnectionString")
                                break;
                        }
                    }
                }

                return ss;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
