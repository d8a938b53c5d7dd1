using System.Timers;


namespace ServiceEngine
{
    /// <summary>
    /// Summary description for TimerControl.
    /// </summary>
    public class TimerControl
    {
        private System.Timers.Timer lTimer;
        /// <summary>
        /// This flag is set to true when the timer elapses. Enabling the timer resets it to false,
        /// so an instance can time more than one wait.
        /// </summary>
        private bool bExpired;		// flag indicating if timer has expired

        /// <summary>
        /// Class to emulate a timer, accurate to miliseconds
        /// </summary>
        /// <param name="lTimeout">Timeout in miliseconds</param>
        public TimerControl(long lTimeout)
        {
            //Create the C# Timer
            lTimer = new System.Timers.Timer(lTimeout);
            // The timer starts stopped, and it is started by setting Enabled. System.Timers.Timer
            // repeats by default, so Elapsed keeps firing, but the flag is simply set to true
            // again each time.
            lTimer.Enabled = false;

            //Attach the function to call when the timer elapses.
            lTimer.Elapsed += new ElapsedEventHandler(lTimer_Elapsed);

        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~TimerControl()
        {
            lTimer.Close();
            lTimer.Dispose();
        }

        /// <summary>
        /// Sets the timer enabled state
        /// </summary>
        public bool Enabled
        {
            set
            {
                if (value)
                    bExpired = false;
                lTimer.Enabled = value;
            }
        }

        /// <summary>
        /// Returns is the timer has elapsed or not
        /// </summary>
        public bool Expired
        {
            get
            {
                return bExpired;
            }
        }

        /// <summary>
        /// The C# Elapsed act as a callback
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="e"></param>
        private void lTimer_Elapsed(object Source, ElapsedEventArgs e)
        {
            // This runs on a thread-pool thread. The flag is not volatile, so a thread polling
            // Expired in a loop is not guaranteed to see the change.
            bExpired = true;
        }

        /// <summary>
        /// Set or Get the Interval
        /// </summary>
        public long Interval
        {
            set
            {
                // Setting Interval on a running timer restarts the count. Values of 0 or less
                // throw ArgumentException.
                lTimer.Interval = (double)value;
            }
        }
    }
}
