using System;

namespace ServiceEngine
{
    #region EventViewerLog
    /// <summary>
    /// EventViewerLog - Contains function EventErrorLog which helps to set log in windows log file
    /// </summary>
    public static class EventViewerLog
    {
        /// <summary>
        /// Writes the exception to the Windows Application event log under the "ServiceEngine"
        /// source. Registering that source needs admin rights the first time.
        /// </summary>
        public static void EventErrorLog(Exception exErr)
        {
            System.Diagnostics.EventLog Log = new System.Diagnostics.EventLog(string.Empty);

            Log.Source = "ServiceEngine";
            Log.WriteEntry("ServiceEngine Stopped" + Environment.NewLine + Environment.NewLine
            + "Message :" + Environment.NewLine + exErr.Message + Environment.NewLine + Environment.NewLine +
            "StackTrace :" + Environment.NewLine + exErr.StackTrace, System.Diagnostics.EventLogEntryType.Error);
        }
    }
    #endregion
}
