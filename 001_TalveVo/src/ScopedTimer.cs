using System;

namespace TalveVo
{
    // Usage:
    // using (new ScopedTimer("Job name")) 
    // { 
    //     // Do job here
    // }
    internal class ScopedTimer : IDisposable
    {
        public readonly string Description;
        public readonly DateTime StartTime;

        public bool logEntry;
        public bool logExit;


        /// <summary>
        /// By default only the entry message is written, and no duration is logged on dispose.
        /// </summary>
        public ScopedTimer(string description) : this(description, true, false)
        {
        }

        public ScopedTimer(string description, bool logEntry, bool logExit)
        {
            // Taken before the entry message is written, so the time spent logging counts toward
            // the elapsed time.
            this.StartTime = DateTime.Now;
            this.Description = description;

            this.logEntry = logEntry;
            this.logExit = logExit;

            if (logEntry)
            {
                SmuiApi.LogMessage(string.Format("{0}", this.Description));
            }
        }

        /// <summary>
        /// Return the timer duration
        /// </summary>
        public TimeSpan ElapsedTime
        {
            // Computed on every read from local wall-clock time, so a clock or daylight-saving
            // change during the job shifts the result.
            get { return DateTime.Now - this.StartTime; }
        }

        /// <summary>
        /// Write the name of the timer and duration to the log
        /// </summary>
        public void LogElapsedTime()
        {
            SmuiApi.LogMessage(string.Format("{0}: Elapsed={1}", this.Description, this.ElapsedTime));
        }


        /// <summary>
        /// Set by the first Dispose, so later calls log nothing more.
        /// </summary>
        private bool disposed = false;

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(disposing: true);

            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SuppressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // logExit is a public field read here, so a change made after construction
                    // decides whether the duration is logged.
                    if (logExit)
                    {
                        this.LogElapsedTime();
                    }

                    // Note disposing has been done.
                    this.disposed = true;
                }
            }
        }
    }
}
