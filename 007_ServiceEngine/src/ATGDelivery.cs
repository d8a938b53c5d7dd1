using System;
using System.Data;
using System.Data.SqlClient;
using DataBaseLayer;

namespace ServiceEngine
{
    /// <summary>
    /// Turns tank-gauge delivery replies into pipe-delimited records
    /// (site|TT|start|end|startGross|startNet|startWater|startTemp|endGross|endNet|endWater|endTemp|startHeight|endHeight)
    /// and saves each through SaveDeliveryTrans, as ATGPoll does for the PV gauges.
    /// </summary>
    internal class ATGDelivery
    {
        private ATGInventory objATGInventory = new ATGInventory();

        #region Functions For Veeder Root ATG
        /// <summary>
        /// Delivery report: after SOH, the 6-character echo and the YYMMDDhhmm date, one block per
        /// tank: TT, the product code, the number of deliveries (2), then per delivery its start and
        /// end YYMMDDhhmm, the value count NN (2) and NN 8-character hex floats: start volume, start
        /// net volume, start water, start temperature, end volume, end net volume, end water, end
        /// temperature, start height, end height. The &amp;&amp; checksum and ETX end the reply.
        /// </summary>
        public void ParseDelivery(string strIn, string sSiteId)
        {
            try
            {
                int iNew = 0, iDuplicate = 0;
                strIn = strIn.Substring(17);
                while (strIn.Length > 7)
                {
                    string sTank = strIn.Substring(0, 2);
                    int iDeliveries = Convert.ToInt32(strIn.Substring(3, 2));
                    strIn = strIn.Substring(5);
                    for (int i = 0; i < iDeliveries; i++)
                    {
                        string sStart = ToDateTime(strIn.Substring(0, 10)), sEnd = ToDateTime(strIn.Substring(10, 10));
                        int iValueCount = Convert.ToInt32(strIn.Substring(20, 2));
                        string[] sValues = new string[iValueCount];
                        for (int j = 0; j < iValueCount; j++)
                        {
                            sValues[j] = ATGGeneral.ConvertHexToSingle(strIn.Substring(22 + j * 8, 8), 8);
                        }
                        strIn = strIn.Substring(22 + iValueCount * 8);
                        if (SaveDeliveryTrans(sSiteId + "|" + sTank + "|" + sStart + "|" + sEnd + "|" + string.Join("|", sValues, 0, 8) + "|" + sValues[8] + "|" + sValues[9]))
                            iDuplicate++;
                        else
                            iNew++;
                    }
                }
                objATGInventory.SaveATGPollSummary(0, iNew, iDuplicate, sSiteId);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGDelivery", "ParseDelivery(string strIn, string sSiteId)", 0);
                throw;
            }
        }

        /// <summary>The reconciled-delivery report, in the delivery report's layout.</summary>
        public void ParseReconcileDelivery(string strIn, string sSiteId)
        {
            ParseDelivery(strIn, sSiteId);
        }

        // YYMMDDhhmm as MM/DD/YY hh:mm, as ATGInventory writes its dates.
        private static string ToDateTime(string sDate)
        {
            return sDate.Substring(2, 2) + "/" + sDate.Substring(4, 2) + "/" + sDate.Substring(0, 2) + " " + sDate.Substring(6, 2) + ":" + sDate.Substring(8, 2);
        }
        #endregion

        #region Functions For Fastell 1500 ATG
        /// <summary>
        /// Delivery report of code 150 and the others: after a 4-character header, 108-character
        /// blocks (the 5-character trailer is left): the tank id (1 digit), the start and end dates
        /// as YYMMDDhhmm right-padded to 12, and gross, net, water and temperature at the start,
        /// then at the end, and the start and end heights in the second layout, 12 characters each.
        /// The first layout (other codes) has no heights.
        /// </summary>
        public void ParseDelivery2For1500(string sData, string sSiteId)
        {
            ParseDeliveryFor1500(sData, sSiteId, true);
        }

        public void ParseDelivery1For1500(string sData, string sSiteId)
        {
            ParseDeliveryFor1500(sData, sSiteId, false);
        }

        private void ParseDeliveryFor1500(string sData, string sSiteId, bool bHeights)
        {
            try
            {
                int iNew = 0, iDuplicate = 0;
                int iFields = bHeights ? 10 : 8;
                int iBlock = 25 + iFields * 12;
                sData = sData.Substring(4);
                sData = sData.Substring(0, sData.Length - 5);
                while (sData.Length >= iBlock)
                {
                    string sRecord = sSiteId + "|" + sData.Substring(0, 1).PadLeft(2, '0') + "|" + ToDateTime(sData.Substring(1, 12).Trim()) + "|" + ToDateTime(sData.Substring(13, 12).Trim());
                    for (int j = 0; j < 10; j++)
                    {
                        sRecord += "|" + (j < iFields ? sData.Substring(25 + j * 12, 12).Trim().PadRight(8, '0') : "00000000");
                    }
                    if (SaveDeliveryTrans(sRecord))
                        iDuplicate++;
                    else
                        iNew++;
                    sData = sData.Substring(iBlock);
                }
                objATGInventory.SaveATGPollSummary(0, iNew, iDuplicate, sSiteId);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGDelivery", "ParseDeliveryFor1500(string sData, string sSiteId, bool bHeights)", 0);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Saves one delivery record; returns true when the site already has that tank's delivery
        /// with the same start and end (a duplicate), false when it is new.
        /// </summary>
        public bool SaveDeliveryTrans(string sTransData)
        {
            try
            {
                string[] sFields = sTransData.Split('|');
                SqlParameter[] aParameters = new SqlParameter[15];
                aParameters[0] = new SqlParameter("@SiteID", sFields[0]);
                aParameters[1] = new SqlParameter("@TankID", Convert.ToInt32(sFields[1]).ToString());
                aParameters[2] = new SqlParameter("@StartDate", sFields[2]);
                aParameters[3] = new SqlParameter("@EndDate", sFields[3]);
                aParameters[4] = new SqlParameter("@StartGross", Convert.ToDouble(sFields[4]));
                aParameters[5] = new SqlParameter("@StartNet", Convert.ToDouble(sFields[5]));
                aParameters[6] = new SqlParameter("@StartWater", Convert.ToDouble(sFields[6]));
                aParameters[7] = new SqlParameter("@StartTemp", Convert.ToDouble(sFields[7]));
                aParameters[8] = new SqlParameter("@EndGross", Convert.ToDouble(sFields[8]));
                aParameters[9] = new SqlParameter("@EndNet", Convert.ToDouble(sFields[9]));
                aParameters[10] = new SqlParameter("@EndWater", Convert.ToDouble(sFields[10]));
                aParameters[11] = new SqlParameter("@EndTemp", Convert.ToDouble(sFields[11]));
                aParameters[12] = new SqlParameter("@StartHeight", Convert.ToDouble(sFields[12]));
                aParameters[13] = new SqlParameter("@EndHeight", Convert.ToDouble(sFields[13]));
                aParameters[14] = new SqlParameter("@bDuplicate", SqlDbType.Bit);
                aParameters[14].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_SaveATGDeliveryTransForServiceEngine", aParameters);
                return Convert.ToBoolean(aParameters[14].Value);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(ex, "ATGDelivery", "SaveDeliveryTrans(string sTransData)", 0);
                throw;
            }
        }
    }
}
