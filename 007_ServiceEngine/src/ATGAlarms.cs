/*
 * Parses fixed-width alarm reports from tank gauges and stores each alarm through the
 * stp_SaveAlarmDetails procedure. Reports in the first format carry a YYMMDDhhmm timestamp and an
 * alarm code per alarm, and these reach SaveAlarmDetails. Reports in the 1500 format are unpacked
 * into the shared objstEventData field and written by the private Write methods, which turn event
 * names into numeric codes with DecipherAlarmCode. Each parse walks its string by cutting consumed
 * characters off the front, and each alarm is saved in its own procedure call, so a failure part
 * way through leaves earlier alarms saved. Each method logs a failure through ExceptionLogging and
 * rethrows it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using DataBaseLayer;

namespace ServiceEngine
{
    #region ATGAlarms
    /// <summary>
    /// ATGAlarms - contains structure to hold event/alarms
    /// Purpose :   Invoke stored procedures that saves event/alarm details into database
    /// </summary>
    internal class ATGAlarms
    {
        #region spSaveAlarmDetails
        /// <summary>
        /// After a 17-character header, reads blocks made of a 2-character TLM number, a 2-digit
        /// alarm count, and that many 14-character alarms (a YYMMDDhhmm timestamp plus a
        /// 4-character code). With a count of 02 the block spans 4 + 28 = 32 characters. The loop
        /// stops once 7 or fewer characters remain, so a short trailer is ignored. A non-numeric
        /// count, or fewer characters than the count claims, throws.
        /// </summary>
        public void ParseTLMAlarmHistory(string strIn, string sSiteId)
        {
            string sTLMNumber = string.Empty;
            string sAlarmData = string.Empty;

            try
            {
                strIn = strIn.Substring(17);
                while (strIn.Length > 7)
                {
                    sTLMNumber = strIn.Substring(0, 2);
                    int iNumberOfAlarms = Convert.ToInt32(strIn.Substring(2, 2));
                    strIn = strIn.Substring(4); //skip that much front
                    // iPos is 1-based, hence the iPos - 1 in each Substring; after n alarms it
                    // equals 14n + 1.
                    int iPos = 1;

                    for (int i = 1; i <= iNumberOfAlarms; i++)
                    {
                        sAlarmData = strIn.Substring(iPos - 1, 14);
                        SaveAlarmDetails(sAlarmData, sSiteId, sTLMNumber);
                        iPos = iPos + 14;
                    }
                    // Removes the alarms just saved so the next block's TLM number is at the
                    // front. A count of 00 removes nothing beyond the 4-character block header.
                    strIn = strIn.Substring(iPos - 1);
                }
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "ParseTLMAlarmHistory()");
                throw;
            }
        }

        /// <summary>
        /// Steps through 20-character records after the same 17-character header, taking the first
        /// 2 characters and the 16 that follow position 4 of each record. A remainder of 8 to 19
        /// characters makes Substring throw, which is logged and rethrown.
        /// </summary>
        public void ParseAlarmHistory(string strIn, string sSiteId)
        {
            string sDateTimeEventType = string.Empty;
            try
            {
                strIn = strIn.Substring(17);

                while (strIn.Length > 7)
                {
                    sDateTimeEventType = strIn.Substring(0, 2) + strIn.Substring(4, 16);
                    strIn = strIn.Substring(20);
                }
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "ParseAlarmHistory()");
                throw;
            }
        }

        /// <summary>
        /// Parses the current alarm data
        /// </summary>
        /// <param name="strIn"></param>
        public void ParseCurrentAlarms(string strIn, string sSiteId)
        {
            string sTLMNumber = string.Empty;
            string sAlarmData = string.Empty;

            try
            {

                // The report time is the 10 characters that end the 17-character header, and every
                // alarm in the report shares it; each alarm then contributes only a 2-character
                // code.
                string sDate = strIn.Substring(7, 10);
                strIn = strIn.Substring(17);
                while (strIn.Length > 7)
                {
                    sTLMNumber = strIn.Substring(0, 2);
                    int iNumberOfAlarms = Convert.ToInt32(strIn.Substring(2, 2));
                    strIn = strIn.Substring(4); //skip that much front
                    int iPos = 1;

                    for (int i = 1; i <= iNumberOfAlarms; i++)
                    {
                        // Gives SaveAlarmDetails its expected layout of a 10-character timestamp
                        // plus a code, here a 2-character code, so sAlarmData is 12 characters
                        // long.
                        sAlarmData = sDate + strIn.Substring(iPos - 1, 2);
                        SaveAlarmDetails(sAlarmData, sSiteId, sTLMNumber);
                        iPos = iPos + 2;
                    }
                    // Same block skip as in ParseTLMAlarmHistory, but each alarm is 2 characters,
                    // so a count of 03 consumes 6.
                    strIn = strIn.Substring(iPos - 1);
                }
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "ParseCurrentAlarms()");
                throw;
            }
        }

        /// <summary>
        /// Expects YYMMDDhhmm followed by the alarm code. Everything from position 10 onward is
        /// stored as the type, so codes of any length pass through, and sTankId receives the TLM
        /// number. A timestamp that does not form a valid date throws before the procedure runs.
        /// </summary>
        public void SaveAlarmDetails(string sAlarmData, string sSiteId, string sTankId)
        {
            DateTime dDate;
            string sAlarmType;

            try
            {
                // The date is rebuilt as MM/DD/YY hh:mm. Convert.ToDateTime reads it with the
                // invariant culture, which parses month-first. A two-digit year is
                // expanded by the culture's calendar rules.
                string sDate = sAlarmData.Substring(2, 2) + "/" + sAlarmData.Substring(4, 2) + "/" + sAlarmData.Substring(0, 2)
                    + " " + sAlarmData.Substring(6, 2) + ":" + sAlarmData.Substring(8, 2);
                dDate = Convert.ToDateTime(sDate, CultureInfo.InvariantCulture);

                sAlarmType = sAlarmData.Substring(10);

                SqlParameter[] sqlParams ={ new SqlParameter("@vSiteId", sSiteId), 
                                                            new SqlParameter("@vTankId", sTankId), 
                                            new SqlParameter("@dAlarmTime", dDate),
                                            new SqlParameter("@vAlarmType", sAlarmType) };

                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_SaveAlarmDetails", sqlParams);
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "SaveAlarmDetails()");
                throw;
            }
        }
        #endregion

        #region spSaveCommandHistory
        /// <summary>
        /// Scratch record shared by the 1500 parse and Write methods: a parse fills all three
        /// members and then calls a Write method, which reads them. Parses on one instance must
        /// therefore not run concurrently.
        /// </summary>
        private stEventData objstEventData = new stEventData();
        /// <summary>
        /// Expects a 7-character prefix, a 5-character trailer, and a 3-digit record count followed
        /// by 18-character records. In each record, position 1 is the TLM digit, positions 2–5 are
        /// the event name and positions 6–17 are the timestamp. A count of 003 reads 54 characters.
        /// A count larger than the records present throws after the earlier records are saved.
        /// </summary>
        public void ParseAlarmHistoryFor1500(string sData, string sSiteId)
        {
            try
            {
                sData = sData.Substring(7);
                sData = sData.Substring(0, sData.Length - 5);
                int iLength = Convert.ToInt32(sData.Substring(0, 3));
                sData = sData.Substring(3);
                for (int iCnt = 0; iCnt < iLength; iCnt++)
                {
                    // FormatDate turns the device's MMDDYYhhmmss into YYMMDDhhmmss, the order the
                    // Write methods slice.
                    objstEventData.sDateTime = FormatDate(sData.Substring(6, 12));
                    objstEventData.sEventCode = sData.Substring(2, 4);
                    objstEventData.sTLM = sData.Substring(1, 1);
                    WriteAlarmHistoryFor1500(sSiteId);
                    sData = sData.Substring(18);
                }
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "ParseAlarmHistoryFor1500()");
                throw;
            }
        }

        /// <summary>
        /// Expects a 4-character prefix and a 5-character trailer around 99-character groups. Each
        /// group holds a TLM digit, 2 more header characters, then 8 slots of 12 characters (3 + 96
        /// = 99). The slot position decides the alarm through GetAlarmType, so slot 0 becomes THFT
        /// and later code 06. A leftover shorter than 99 characters is ignored.
        /// </summary>
        public void ParseCurrentAlarmFor1500(string sData, string sSiteId)
        {
            try
            {
                sData = sData.Substring(4);
                sData = sData.Substring(0, sData.Length - 5);
                while (sData.Length >= 99)
                {
                    int iAlarmType = Convert.ToInt32(sData.Substring(0, 1));
                    sData = sData.Substring(3);
                    for (int iCurrentAlarmCnt = 0; iCurrentAlarmCnt <= 7; iCurrentAlarmCnt++)
                    {
                        // A slot of twelve X characters is empty and is skipped, but the offset
                        // still advances past it.
                        if (sData.Substring(0, 12) != "XXXXXXXXXXXX")
                        {
                            objstEventData.sDateTime = FormatDate(sData.Substring(0, 12));
                            objstEventData.sEventCode = GetAlarmType(iCurrentAlarmCnt);
                            // All 8 slots of a group share the TLM number taken from the group's
                            // first digit.
                            objstEventData.sTLM = iAlarmType.ToString();
                            WriteCurrentAlarmFor1500(sSiteId);
                        }
                        sData = sData.Substring(12);
                    }
                }
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "ParseCurrentAlarmFor1500()");
                throw;
            }
        }

        /// <summary>
        /// Keeps only minutes: positions 10–11 of the YYMMDDhhmmss value are dropped. The TLM digit
        /// is left-padded, so 3 is stored as tank id 03, matching the 2-character TLM numbers of
        /// the other format.
        /// </summary>
        private void WriteCurrentAlarmFor1500(string sSiteId)
        {
            DateTime dDate;

            try
            {
                string sDate = objstEventData.sDateTime.Substring(2, 2) + "/" + objstEventData.sDateTime.Substring(4, 2) + "/" + objstEventData.sDateTime.Substring(0, 2)
                    + " " + objstEventData.sDateTime.Substring(6, 2) + ":" + objstEventData.sDateTime.Substring(8, 2);
                dDate = Convert.ToDateTime(sDate, CultureInfo.InvariantCulture);

                SqlParameter[] sqlParams ={ new SqlParameter("@vSiteId", sSiteId), 
                                            new SqlParameter("@vTankId", objstEventData.sTLM.PadLeft(2,'0')), 
                                            new SqlParameter("@dAlarmTime", dDate),
                                            new SqlParameter("@vAlarmType", DecipherAlarmCode(objstEventData.sEventCode)) };

                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_SaveAlarmDetails", sqlParams);
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "WriteCurrentAlarmFor1500()");
                throw;
            }            
        }

        /// <summary>
        /// Same as WriteCurrentAlarmFor1500, but also parses seconds, building MM/DD/YY hh:mm:ss.
        /// </summary>
        private void WriteAlarmHistoryFor1500(string sSiteId)
        {
            DateTime dDate;

            try
            {
                string sDate = objstEventData.sDateTime.Substring(2, 2) + "/" + objstEventData.sDateTime.Substring(4, 2) + "/" + objstEventData.sDateTime.Substring(0, 2)
                     + " " + objstEventData.sDateTime.Substring(6, 2) + ":" + objstEventData.sDateTime.Substring(8, 2) +
                     ":" + objstEventData.sDateTime.Substring(10, 2);
                dDate = Convert.ToDateTime(sDate, CultureInfo.InvariantCulture);

                SqlParameter[] sqlParams ={ new SqlParameter("@vSiteId", sSiteId), 
                                            new SqlParameter("@vTankId", objstEventData.sTLM.PadLeft(2,'0')), 
                                            new SqlParameter("@dAlarmTime", dDate),
                                            new SqlParameter("@vAlarmType", DecipherAlarmCode(objstEventData.sEventCode)) };

                SqlHelper.ExecuteNonQuery(Connections._ConnString, CommandType.StoredProcedure, "stp_SaveAlarmDetails", sqlParams);
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "WriteAlarmHistoryFor1500()");
                throw;
            }
        }

        /// <summary>
        /// Maps a 4-character event name to the 2-digit alarm type. Names starting with TR carry
        /// their own number: TR62 gives 62, while TR50 or lower gives an empty string. Names not in
        /// the table give XX. Input too short to slice, or TR followed by non-digits, throws.
        /// </summary>
        private string DecipherAlarmCode(string sIn)
        {
            string sRetVal;
            try
            {
                sRetVal = string.Empty;
                if (sIn.Substring(0, 2).Equals("TR"))
                {
                    if (Convert.ToInt32(sIn.Substring(2, 2)) > 50)
                    {
                        sRetVal = sIn.Substring(2, 2);
                    }
                }
                else
                {
                    switch (sIn)
                    {
                        case "HIPR": sRetVal = "07"; break;
                        case "LOPR": sRetVal = "05"; break;
                        case "HIWT": sRetVal = "03"; break;
                        case "THFT": sRetVal = "06"; break;
                        // LK.1 and LK.2 both map to 33, and .1RQ and .2RQ both map to 34, so the
                        // stored type does not tell the two variants apart.
                        case "LK.1": sRetVal = "33"; break;
                        case "LK.2": sRetVal = "33"; break;
                        case ".1RQ": sRetVal = "34"; break;
                        case ".2RQ": sRetVal = "34"; break;
                        case "WATP": sRetVal = "10"; break;
                        case "ORPR": sRetVal = "11"; break;
                        case "OVFL": sRetVal = "04"; break;
                        case "RECW": sRetVal = "25"; break;
                        case "RECA": sRetVal = "26"; break;
                        case "SULW": sRetVal = "30"; break;
                        case "SULA": sRetVal = "31"; break;
                        default: sRetVal = "XX"; break;
                    }
                }
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "DecipherAlarmCode()");
                throw;
            }
            return sRetVal;
        }

        /// <summary>
        /// Trims the value, then moves the 2 characters at positions 4–5 to the front, so
        /// MMDDYYhhmmss becomes YYMMDDhhmmss. A value shorter than 6 characters after trimming
        /// throws.
        /// </summary>
        private string FormatDate(string sDate)
        {
            try
            {
                sDate = sDate.Trim();
                return sDate.Substring(4, 2) + sDate.Substring(0, 4) + sDate.Substring(6);
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "FormatDate()");
                throw;
            }
        }

        /// <summary>
        /// Converts the slot index of a current-alarm group to its event name; indices outside 0–7
        /// give an empty string. Each name here matches a case in DecipherAlarmCode, so none of
        /// them is stored as XX.
        /// </summary>
        private string GetAlarmType(int iAlarm)
        {
            string sRetValue;
            try
            {
                sRetValue = string.Empty;
                switch (iAlarm)
                {
                    case 0: sRetValue = "THFT"; break;
                    case 1: sRetValue = "LOPR"; break;
                    case 2: sRetValue = "HIPR"; break;
                    case 3: sRetValue = "HIWT"; break;
                    case 4: sRetValue = "LK.1"; break;
                    case 5: sRetValue = "LK.2"; break;
                    case 6: sRetValue = ".1RQ"; break;
                    case 7: sRetValue = ".2RQ"; break;
                    default: sRetValue = string.Empty; break;
                }
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SaveExceptionToLogXML(Ex, this.GetType().Name, "GetAlarmType()");
                throw;
            }
            return sRetValue;
        }
        #endregion

        /// <summary>
        /// A value type, but it is held in a field and assigned member by member, so the parse
        /// methods update the field itself.
        /// </summary>
        struct stEventData
        {
            public string sTLM;
            public string sEventCode;
            public string sDateTime;
        }
    }
    #endregion
}
