/*
 * Holds fixed English error texts as public string constants on one sealed class, keyed by SEerr
 * numbers from 101 to 142 plus two report texts, so callers can name a message instead of
 * repeating the literal. Nothing is computed and no state is kept; C# copies each const value into
 * any assembly that references it, so a changed text only reaches callers after they are rebuilt.
 */
namespace ServiceEngine
{
    /// <summary>
    /// contains exception codes for designating main engine responses/textual Exceptions...
    /// </summary>
    public sealed class SEExceptions
    {
        /// <summary>
        /// Codes 101 and 102 tell apart which logon password was rejected; 117 below adds a third,
        /// for the show password.
        /// </summary>
        public const string SEerr101 = "Log on failed on modem password";
        public const string SEerr102 = "Log on failed on main password";
        public const string SEerr103 = "Port has been opened already";
        public const string SEerr104 = "No response from modem";
        public const string SEerr105 = "Unable to connect";
        public const string SEerr106 = "Invalid FSC transaction header received";
        public const string SEerr107 = "Define Card/Account record";
        /// <summary>
        /// Code that compares a caught message against one of these constants needs the exact text,
        /// so rewording any entry changes what matches.
        /// </summary>
        public const string SEerr108 = "No connection could be made because the target machine actively refused it or IP or port number is incorrect";
        public const string SEerr109 = "Timeout expired";
        public const string SEerr110 = "Connection lost or timeout expired, So disconnected from site";
        public const string SEerr111 = "Data lost while backingup. So please try again...";
        public const string SEerr112 = "Data lost while restoring. So please try again...";
        public const string SEerr113 = "FSC software version is not matching with backup file version";
        public const string SEerr114 = "Port does not exist";
        public const string SEerr115 = "Established connection failed because connected host has failed to respond";
        public const string SEerr116 = "Could not disconnect properly because socket has been colsed already";
        /// <summary>
        /// These three names use SEErr rather than SEerr; C# names are case-sensitive, so
        /// references must spell them this way.
        /// </summary>
        public const string SEErr117 = "Log on failed on show password";
        public const string SEErr118 = "Access to the port is denied";
        public const string SEErr119 = "Prints report error";
        public const string SEerr120 = "Request has been cancelled by the user";
        public const string SEerr121 = "Site has not been configured. Check connection info";
        /// <summary>
        /// Codes 123 and 124 separate a checksum outside its allowed range from one that does not
        /// match.
        /// </summary>
        public const string SEerr122 = "Unknown response received from device";
        public const string SEerr123 = "Checksum out of range";
        public const string SEerr124 = "Checksum is incorrect";
        public const string SEerr125 = "No Dialtone";
        public const string SEerr126 = "No Carrier";
        public const string SEerr127 = "No Answer";
        public const string SEerr128 = "Busy";
        public const string SEerr129 = "Error";
        public const string SEerr130 = "FSC has rejected a record, the operation has been aborted";
        public const string SEerr131 = "Waited too long for sort to finish";
        public const string SEerr132 = "The supplied hex value is either empty or in an incorrect format";
        public const string SEerr133 = "Took too long in set prompt";
        public const string SEerr134 = "Took too long to respond, so timed out";
        public const string SEerr135 = "Gauge not supported";
        public const string SEerr136 = "Unknown response from gauge";
       
        /// <summary>
        /// The codes run 101 to 142 with no repeats, so a new entry takes 143 onward to keep each
        /// one unique.
        /// </summary>
        public const string SEerr137 = "Could not find any log file";
        public const string SEerr138 = "Carrier is not Detected";
        public const string SEerr139 = "Number is outside of ASCII range";
        public const string SEerr140 = "No closing paren";
        public const string SEerr141 = "Could not parse pre-dial or post-dial string";
        public const string SEerr142 = "Retires exceeded to set the prompt";
        /// <summary>
        /// The last two constants leave the numbered SEerr naming and are reached as
        /// SEExceptions.ReportSuccess and SEExceptions.sRptPrint.
        /// </summary>
        public const string ReportSuccess = "Not able to mail PDF report";
        public const string sRptPrint = "Report not able to print";

    }
    
}
