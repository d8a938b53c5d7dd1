/*
 * Holds fixed status texts for the progress or completion of engine operations as public string
 * constants on one sealed class, grouped by prefix: SEMsg for poll and connection state, SECU for
 * card work, SESI for site backup and restore, SETR for transaction clearing, and SETG, SELM and
 * SETRW for single messages. Like any C# const, each value is built into referencing assemblies,
 * which must be recompiled to see a change.
 */
namespace ServiceEngine
{
    /// <summary>
    /// designating main engine responses/textual messages...
    /// </summary>
    public sealed class SEMessages
    {
        public const string SEMsg002 = "Polling process done successfully";
        public const string SEMsg001 = "Doing Poll process ....";
        /// <summary>
        /// SECUMsg001 and SECUMsg003 hold the same text, so comparing strings cannot tell which one
        /// was used.
        /// </summary>
        public const string SECUMsg001 = "Card Update process done successfully";
        public const string SECUMsg002 = "No Cards or Accounts available to update";
        public const string SECUMsg003 = "Card Update process done successfully";
        public const string SECUMsg004 = "Connected...Doing Card Update process";
        public const string SECUMsg005 = "Connected...Doing Card Backup process...";
        public const string SECUMsg006 = "Card Backup done successfully...";
        public const string SECUMsg007 = "Connected...Doing Card Restore process...";
        public const string SECUMsg008 = "Card Restore done successfully...";
        public const string SECUMsg009 = "FSC Card file is not empty!";
        public const string SECUMsg010 = "Connected...Doing Resend process";
        public const string SECUMsg011 = "Resend Card process done successfully";
        public const string SECUMsg012 = "No Cards available to Resend";
        public const string SECUMsg013 = "Card/Account storage not yet defined";

        public const string SESIMsg001 = "Connected...Doing Site Backup process...";
        public const string SESIMsg002 = "Site Backup done successfully...";
        public const string SESIMsg003 = "Connected...Doing Site Restore process...";
        public const string SESIMsg004 = "Site Restore done successfully...";

        public const string SETRMsg001 = "Transactions are not cleared";
        public const string SETRMsg002 = "Transactions are cleared";
        public const string SETRMsg003 = "No transactions are available to clear";

        public const string SEMsg003 = "Port is closed!";
        public const string SEMsg004 = "Connecting To the Site";

        public const string SETGMsg001 = "ATG Poll process finished";
        public const string SETGMsg002 = "ATG Poll process failed";
        public const string SELMMsg001 = "Requested log file has sent";
        /// <summary>
        /// The text ends in a space, so an exact comparison must include it.
        /// </summary>
        public const string SETRWMsg001 = "Terminal Engine is disconnected with the site ";
        

    }
}
