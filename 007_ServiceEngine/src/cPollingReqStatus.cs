/*
 * Carries one polling request status as seven strings: site, process, poll ID, overall success,
 * poll card update, poll gauge and last result. Properties read and write their backing fields
 * directly, so values keep whatever text or null the caller supplies, and no member parses or
 * checks them.
 */
namespace ServiceEngine
{
    class cPollingReqStatus
    {
        private string SiteID;
        private string IsProcessSucessful;
        private string ProcessName;
        private string PollID;
        private string IsPollCardUdate;
        private string IsPollGauge;
        private string IsLastResultSucess;
        public string Site
        {
            get { return SiteID; }
            set { SiteID = value; }
        }
        public string ProcessSucessOrNot
        {
            get { return IsProcessSucessful; }
            set { IsProcessSucessful = value; }
        }
        public string Process
        {
            get { return ProcessName; }
            set { ProcessName = value; }
        }
        public string Poll
        {
            get { return PollID; }
            set { PollID = value; }
        }
        public string PollCardUdate
        {
            get { return IsPollCardUdate; }
            set { IsPollCardUdate = value; }
        }
        public string PollGauge
        {
            get { return IsPollGauge; }
            set { IsPollGauge = value; }
        }
        public string LastResult
        {
            get { return IsLastResultSucess; }
            set { IsLastResultSucess = value; }
        }
        /// <summary>
        /// Leaves every field null until the properties are assigned one by one.
        /// </summary>
        public cPollingReqStatus()
        {
           
        }
        /// <summary>
        /// Assigns through the properties because the IsProcessSucessful parameter hides the field
        /// of the same name; a direct field write here would set the parameter to itself.
        /// </summary>
        public cPollingReqStatus(string sSiteID, string IsProcessSucessful, string sProcessName, string sPollID, string sPollCardUdate, string sIsPollGauge, string sIsLastResultSucess)
        {
            Site = sSiteID;
            ProcessSucessOrNot = IsProcessSucessful;
            Process = sProcessName;
            Poll = sPollID;
            PollCardUdate = sPollCardUdate;
            PollGauge = sIsPollGauge;
            LastResult = sIsLastResultSucess;
        }
    }
}
