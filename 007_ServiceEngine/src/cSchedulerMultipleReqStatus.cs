/*
 * Stores seven status strings for one request: site, process name, poll ID, process success, poll
 * card update, poll gauge and last result. It has the same members and constructor arguments as
 * cPollingReqStatus but is a separate type, so an instance of one cannot be passed where the other
 * is expected. Properties are plain pass-throughs with no validation.
 */
namespace ServiceEngine
{
    class cSchedulerMultipleReqStatus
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
        /// Leaves every field null; callers fill values through the properties.
        /// </summary>
        public cSchedulerMultipleReqStatus()
        {
           
        }
        /// <summary>
        /// The IsProcessSucessful parameter hides its field, so the value reaches the field only
        /// through the ProcessSucessOrNot property.
        /// </summary>
        public cSchedulerMultipleReqStatus(string sSiteID, string IsProcessSucessful, string sProcessName, string sPollID, string sPollCardUdate, string sIsPollGauge, string sIsLastResultSucess)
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
