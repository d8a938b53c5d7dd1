/*
 * Turns inventory replies from two kinds of tank gauge into one pipe-separated record per tank and
 * stores each record through a stored procedure. ParseInventory decodes a hex-valued reply and
 * saves each tank record as soon as it has read it. ParseInventoryFor1500 first copies fixed-width
 * text fields into a per-tank array, and WriteInventoryFor1500 then saves that array. Both paths
 * build strings that begin with site, tank and date, followed by the readings that
 * SaveInventoryTrans splits back into typed parameters. After saving, each path reports how many
 * records it sent through SaveATGPollSummary. Failures are logged with ExceptionLogging and then
 * rethrown to the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Threading;

using DataBaseLayer;

namespace ServiceEngine
{
    internal class ATGInventory
    {
        private string sDateTime = string.Empty;
        /// <summary>
        /// Sixteen slots, indexed by tank number minus one. ParseInventoryFor1500 fills them and
        /// WriteInventoryFor1500 reads them. Neither method resets them, so a slot keeps its values
        /// across calls on the same instance and is saved again by each later write.
        /// </summary>
        private stInventory[] objstInventory = new stInventory[16];

        #region Functions For Veeder Root ATG
        public void ParseInventory(string strIn, string sSiteId)
        {
            try
            {
                int noOfInsertions = 0; string strInsert = string.Empty;
                // The ten characters after the first seven are read as two-digit year, month, day,
                // hour and minute. They are reordered so that YYMMDDhhmm becomes "MM/DD/YY hh:mm",
                // which is month-first for the parse below.
                string sTempDate = strIn.Substring(7, 10), sDateTime = sTempDate.Substring(2, 2) + "/" + sTempDate.Substring(4, 2) + "/" + sTempDate.Substring(0, 2) + " " + sTempDate.Substring(6, 2) + ":" + sTempDate.Substring(8, 2);
                // A copy of the thread's culture is changed and installed on the current thread.
                // This makes Convert.ToDateTime read month first and makes the ToString below
                // write the date part as M/dd/yyyy. The thread keeps this culture after the method
                // returns, so later conversions on it use the same culture.
                System.Globalization.CultureInfo culture = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
                culture.DateTimeFormat.ShortDatePattern = "M/dd/yyyy";
                culture.DateTimeFormat.DateSeparator = @"/";
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                // Every tank record in this reply gets this same timestamp.
                DateTime dtDateTime = Convert.ToDateTime(sDateTime), dtInventoryEntryDate = dtDateTime;
                int intTankNo, intStartPosition, intValueCount;
                // Drops the 17-character header, which leaves the tank records back to back.
                strIn = strIn.Substring(17);
                // Each pass consumes one tank record. Fewer than eight remaining characters ends
                // the loop.
                while (strIn.Length > 7)
                {
                    strInsert = sSiteId;
                    // The first two characters of the record are the tank number, kept with any
                    // leading zero. SaveInventoryTrans converts it to an integer later.
                    strInsert = strInsert + "|" + strIn.Substring(0, 2);
                    // Characters at indexes 7 and 8 give how many 8-character values follow.
                    // intStartPosition is 1-based, which is why each Substring subtracts one; the
                    // first value therefore starts at index 9.
                    intValueCount = Convert.ToInt32(strIn.Substring(7, 2)); intStartPosition = 10;
                    strInsert = strInsert + "|" + dtInventoryEntryDate.ToString();
                    for (int j = 1; j <= intValueCount; j++)
                    {
                        // Values are appended in the order the reply sends them, so that order
                        // must match the field order SaveInventoryTrans expects.
                        strInsert = strInsert + "|" + ATGGeneral.ConvertHexToSingle(strIn.Substring(intStartPosition - 1, 8), 8);
                        intStartPosition = intStartPosition + 8;
                    }
                    // Trace: with a count of 07 the values sit at indexes 9, 17, up to 57.
                    // intStartPosition ends at 66, so the next record starts at index 65.
                    strIn = strIn.Substring(intStartPosition - 1);
                    // SaveInventoryTrans reads fields up to index 9, so a record needs at least
                    // seven values. Any values beyond seven are ignored there.
                    SaveInventoryTrans(strInsert);
                    // Counts every record sent, whatever SaveInventoryTrans returns.
                    noOfInsertions += 1; strInsert = "";
                }
                this.SaveATGPollSummary(noOfInsertions, 0, 0, sSiteId);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGInventory", "ParseInventory(string strIn, string sSiteId)", 0);
                // A bare throw rethrows with the original stack trace after logging, so callers
                // still see the failure.
                throw;
            }
        }
        /// <summary>
        /// Writes one summary row per poll through stp_SaveATGPollSummary. Both parsing paths here
        /// pass zero for the delivery and duplicate counts.
        /// </summary>
        public void SaveATGPollSummary(int iNoofInventory, int iNoofDeliveries, int iNoofDuplicateDeliveries, string sSiteID)
        {
            try
            {
                SqlParameter[] aParameters = new SqlParameter[4];
                aParameters[0] = new SqlParameter("@iInventoryRecs", iNoofInventory);
                aParameters[1] = new SqlParameter("@iDeliveryRecs", iNoofDeliveries);
                aParameters[2] = new SqlParameter("@iDeliveryDups", iNoofDuplicateDeliveries);
                aParameters[3] = new SqlParameter("@vSiteID", sSiteID);

                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_SaveATGPollSummary", aParameters);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGInventory", "SaveATGPollSummary(int iNoofInventory, int iNoofDeliveries, int iNoofDuplicateDeliveries, string sSiteID)", 0);
                throw;
            }
        }
        #endregion

        #region Functions For Fastell 1500 ATG
        public void ParseInventoryFor1500(string sData, string sSiteId, string sDateTime)
        {
            try
            {
                // Drops four leading and five trailing characters of framing, which leaves
                // 85-character tank records.
                sData = sData.Substring(4); sData = sData.Substring(0, sData.Length - 5);

                while (sData.Length >= 57)
                {
                    // A single digit gives the tank number, so tanks 1 to 9 map to slots 0 to 8.
                    int iTankId = Convert.ToInt32(sData.Substring(0, 1));

                    // stInventory is a struct, so assigning through the array index changes the
                    // stored slot itself rather than a copy. Every record in the reply gets the
                    // timestamp the caller supplied.
                    objstInventory[iTankId - 1].sDateTime = sDateTime;
                    // After the tank digit come seven trimmed 12-character fields, in this order:
                    // height, gross, net, temperature, ullage, water height and water volume.
                    objstInventory[iTankId - 1].sHeight = sData.Substring(1, 12).Trim();
                    objstInventory[iTankId - 1].sGrossVol = sData.Substring(13, 12).Trim();
                    objstInventory[iTankId - 1].sNetVol = sData.Substring(25, 12).Trim();
                    objstInventory[iTankId - 1].sTemperature = sData.Substring(37, 12).Trim();
                    objstInventory[iTankId - 1].sUllage = sData.Substring(49, 12).Trim();
                    objstInventory[iTankId - 1].sWater = sData.Substring(61, 12).Trim();
                    objstInventory[iTankId - 1].sWaterVolume = sData.Substring(73, 12).Trim();

                    // Advances by one full record: one tank digit plus seven 12-character fields
                    // makes 85.
                    sData = sData.Substring(85);
                }

                // Saves every populated slot, including slots filled by earlier calls, not only
                // the tanks in this reply.
                WriteInventoryFor1500(sSiteId);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGInventory", "ParseInventoryFor1500(string sData, string sSiteId, string sDateTime)", 0);
                throw;
            }
        }

        /// <summary>
        /// Saves every populated slot under its tank number, the slot's index plus one. With only
        /// slots 2 and 5 filled, they are saved as tanks 02 and 05.
        /// </summary>
        private void WriteInventoryFor1500(string sSiteId)
        {
            try
            {
                int noOfInsertions = 0; string strInsert = string.Empty;
                int inttank = 1;

                foreach (stInventory objst in objstInventory)
                {
                    strInsert = sSiteId;

                    if (objst.sGrossVol != null && objst.sGrossVol != String.Empty)
                    {
                        // The field order must match the split in SaveInventoryTrans: gross, net,
                        // ullage, height, water height, temperature, water volume. PadRight
                        // appends zeros to short values, so "12.5" becomes "12.50000".
                        strInsert = strInsert + "|" + inttank.ToString().PadLeft(2, '0') + "|" + objst.sDateTime + "|" + objst.sGrossVol.PadRight(8, '0') + "|" + objst.sNetVol.PadRight(8, '0') + "|" + objst.sUllage.PadRight(8, '0') + "|" + objst.sHeight.PadRight(8, '0') + "|" + objst.sWater.PadRight(8, '0') + "|" + objst.sTemperature.PadRight(8, '0') + "|" + objst.sWaterVolume.PadRight(8, '0');

                        SaveInventoryTrans(strInsert);
                        noOfInsertions += 1;
                    }
                    inttank = inttank + 1;
                }

                // The summary counts only the slots that were actually written.
                this.SaveATGPollSummary(noOfInsertions, 0, 0, sSiteId);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGInventory", "WriteInventoryFor1500(string sSiteId)", 0);
                throw;
            }
        }

        /// <summary>
        /// Splits a record built by either parser and inserts it through
        /// stp_SaveATGInventoryTransForServiceEngine. Returns true when the affected count it gets
        /// back is positive.
        /// </summary>
        public bool SaveInventoryTrans(string sTransData)
        {
            bool boolReturn;
            try
            {
                string[] tankwise = sTransData.Split(new char[] { '|' });

                SqlParameter[] aParameters = new SqlParameter[14];
                aParameters[0] = new SqlParameter("@SiteID", tankwise[0]);
                // Parsing and then formatting drops leading zeros, so tank "02" is sent as "2". A
                // non-numeric tank field throws here.
                aParameters[1] = new SqlParameter("@TankID", Convert.ToInt32(tankwise[1]).ToString());
                aParameters[2] = new SqlParameter("@InventoryDate", tankwise[2]);
                // The date and time parameters both receive the full date-time string from field
                // 2.
                aParameters[3] = new SqlParameter("@InventoryTime", tankwise[2]);
                aParameters[4] = new SqlParameter("@InventoryGross", Convert.ToDouble(tankwise[3]));
                aParameters[5] = new SqlParameter("@InventoryNet", Convert.ToDouble(tankwise[4]));
                aParameters[6] = new SqlParameter("@Ullage", Convert.ToDouble(tankwise[5]));
                aParameters[7] = new SqlParameter("@ProductHeight", Convert.ToDouble(tankwise[6]));
                aParameters[8] = new SqlParameter("@WaterHeight", Convert.ToDouble(tankwise[7]));
                aParameters[9] = new SqlParameter("@Temperature", Convert.ToDouble(tankwise[8]));
                aParameters[10] = new SqlParameter("@WaterVolume", Convert.ToDouble(tankwise[9]));
                aParameters[11] = new SqlParameter("@UseInRec", 1);
                aParameters[12] = new SqlParameter("@vUserName", "");
                aParameters[13] = new SqlParameter("@vOPMode", "Insert");

                int iReturn = SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_SaveATGInventoryTransForServiceEngine", aParameters);

                if (iReturn > 0)
                    boolReturn = true;
                else
                    boolReturn = false;
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGInventory", "SaveInventoryTrans(string sTransData)", 0);
                throw;
            }

            return boolReturn;
        }

        /// <summary>
        /// Holds one tank's readings as text. An unused slot has null strings, which is what lets
        /// WriteInventoryFor1500 skip it.
        /// </summary>
        private struct stInventory
        {
            public string sDateTime;
            public string sNetVol;
            public string sGrossVol;
            public string sUllage;
            public string sHeight;
            public string sTemperature;
            public string sWater;
            public string sWaterVolume;
        }
        #endregion
    }        
}
