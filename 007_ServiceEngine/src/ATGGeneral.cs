using System;
using System.Linq;
using System.Threading;
using System.Globalization;
using DataBaseLayer;

namespace ServiceEngine
{
    static class ATGGeneral
    {
        /// <summary>
        /// Missing field used in the return value from get_local_tank_setup command
        /// </summary>
        public const string MISSING_FIELD = "-1.00000";

        /// <summary>
        /// Value returned if an error is encountered during get_local_tank_setup
        /// </summary>
        public const string ERROR_STRING = "???";

        /// <summary>
        /// Start of header character
        /// </summary>
        public static string START_STRING
        {
            // SOH control character that marks the start of a gauge frame.
            get { return Convert.ToChar(0x01).ToString(); }
        }

        /// <summary>
        /// End of text character
        /// </summary>
        public static string END_STRING
        {
            // ETX control character that marks the end of a gauge frame.
            get { return Convert.ToChar(0x03).ToString(); }
        }

        public const string CrLf = "\r\n";

        /// <summary>
        /// Inventory string
        /// </summary>
        public const string INVENTORY = "INVENTORY";

        /// <summary>
        /// Delivery string
        /// </summary>
        public const string DELIVERY = "DELIVERY";

        /// <summary>
        /// Alarms string
        /// </summary>
        public const string ALARMS = "ALARMS";

        /// <summary>
        /// Reconciliation string
        /// </summary>
        public const string RECONCILED = "RECONCILED";

        public const string ALARMHISTORY = "ALARMSHISTORY";


        /// <summary>
        /// Convert an integer value stored as a hex value to a float, and return a string
        /// </summary>
        /// <param name="hexVal">Hex value loaded as a string</param>
        /// <param name="iFormatLength">Length to pad the result to with trailing zeros</param>
        /// <returns>string</returns>
        public static string ConvertHexToSingle(string hexVal, int iFormatLength)
        {
            try
            {

                // Forces '.' as the decimal separator so the Contains check and the padding work.
                // This changes the culture of the calling thread for good.
                CultureInfo ci = new CultureInfo("en-US");
                Thread.CurrentThread.CurrentCulture = ci;
                int i = 0;
                int j = 0;
                byte[] phex = new byte[4];

                // Eight question marks, the gauge's unknown reading, are treated as zero, which
                // formats as "0.".
                if (hexVal.Equals("????????"))
                {
                    hexVal = "00000000";
                }

                // Expects exactly 8 hex digits. More than 8 overflow the 4-byte buffer, an odd
                // length reads past the end, and fewer leave trailing bytes at zero before the
                // reverse.
                for (i = 0; i <= hexVal.Length - 1; i += 2)
                {
                    phex[j] = Convert.ToByte(hexVal[i].ToString() + hexVal[i + 1].ToString(), 16);
                    j = j + 1;
                }

                // The gauge sends the IEEE-754 single most significant byte first; on a
                // little-endian machine BitConverter needs the reverse order. Example: "41200000"
                // becomes 10.
                Array.Reverse(phex); //Convert from big endian to little endian
                Single floatVal = BitConverter.ToSingle(phex, 0);

                string value = BitConverter.ToSingle(phex, 0).ToString();
                // Whole values get a trailing '.' so the padding produces decimals. Example: 10
                // with length 7 gives "10.0000".
                if (!value.Contains("."))
                {
                    value += ".";
                }

                // PadRight never truncates, so a result longer than iFormatLength, or one in
                // exponent form, is returned as it is.
                string format = Convert.ToString(value).PadRight(iFormatLength, '0');
                return format;
            }
            catch (Exception e)
            {
                ExceptionLogging.SaveExceptionToLogXML(e, "ATGGeneral", "ConvertHexToSingle(string hexVal, int iFormatLength)", 0);
                // Every failure, including a null or badly formed input, reaches callers as a
                // FormatException that wraps the cause.
                throw new FormatException("The supplied hex value is either empty or in an incorrect format", e);
            }
        }
    }
}
