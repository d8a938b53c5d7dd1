/*
 * Carries one status record as four strings: site, process name, poll ID and a success value. Each
 * property passes straight to its backing field, with no checks or conversion.
 */
namespace ServiceEngine
{
    class cATGSchedulerMultipleReqStatus
    {
        private string IsProcessSucessful;
        private string ProcessName;
        private string SiteID;
        private string PollID;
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
        public string Site
        {
            get { return SiteID; }
            set { SiteID = value; }
        }

        /// <summary>
        /// The IsProcessSucessful parameter shadows the field of that name, so the value is stored
        /// through the ProcessSucessOrNot property.
        /// </summary>
        public cATGSchedulerMultipleReqStatus(string sSiteID, string IsProcessSucessful, string sProcessName, string sPollID)
        {
            Site = sSiteID;
            ProcessSucessOrNot = IsProcessSucessful;
            Process = sProcessName;
            Poll = sPollID;
        }

        public string Poll
        {
            get { return PollID; }
            set { PollID = value; }
        }

    }
}
