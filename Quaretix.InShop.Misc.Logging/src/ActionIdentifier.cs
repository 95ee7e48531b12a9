using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Quaretix.InShop.Misc.Logging
{
    /// <summary>
    /// Identifikuje dvojici ACTION_START a ACTION_FINISH, obsahuje jedinecne GUID pro dvojici, ktere je pak staticky ulozeno
    /// v seznamu (viz trida <B>LogMessageWriter</B>). U ACTION_START se ulozi ID + StopWatch pro mereni casu behem Actionu. U
    /// ACTION_FINISH se pomoci GUIDu vyhleda jemu odpovidajici ACTION_START a vypocita se duration.
    /// </summary>
    class ActionIdentifier
    {
        /// <summary>
        /// The stopwatch is started in the constructor, so the measured span runs from the creation
        /// of this identifier until ResetStopWatch is called.
        /// </summary>
        private StopWatch stopWatch;

        private Guid id;
        private IActionLogRequest logRequest;

        public ActionIdentifier(Guid id, IActionLogRequest logRequest)
        {
            this.id = id;
            this.logRequest = logRequest;
            // Creating and starting here means the duration also includes any time spent between
            // constructing this object and logging the ACTION_START record.
            stopWatch = new StopWatch();
            stopWatch.Start();
        }
        /// <summary>
        /// Vrati aktualni cas, provede zastaveni a nulovani stopwatche
        /// </summary>
        /// <returns>Aktualni cas behu</returns>
        public double ResetStopWatch()
        {
            // Stop must come before reading Duration, because Duration uses the finish count that
            // only Stop sets. Reset then zeroes the counts, so a second call without a new Start
            // returns 0.
            stopWatch.Stop();
            double retur = stopWatch.Duration;
            stopWatch.Reset();
            return retur;
        }
        public void DisposeStopWatch()
        {
            // After this, ResetStopWatch throws a NullReferenceException. Read the duration first.
            stopWatch = null;
        }

        public Guid ID
        {
            get { return id; }
            set { id = value; }
        }
        public IActionLogRequest LogRequest
        {
            get { return logRequest; }
            set { logRequest = value; }
        }

        #region Stopwatch - A high precision stopwatch

        /// <summary>
        /// Measures time with the Windows performance counter through kernel32, which has a much
        /// finer resolution than DateTime.Now.
        /// </summary>
        private class StopWatch
        {
            private long m_Start;
            private long m_Finish;
            private long m_Frequency;

            [DllImport("kernel32.dll")]
            [SuppressUnmanagedCodeSecurity]
            private static extern short QueryPerformanceCounter(ref long x);

            [DllImport("kernel32.dll")]
            [SuppressUnmanagedCodeSecurity]
            private static extern short QueryPerformanceFrequency(ref long x);

            public StopWatch()
            {
                Reset();
            }

            public void Start()
            {
                // The frequency is read on every Start, so Duration divides by the rate that
                // applied when timing began.
                QueryPerformanceFrequency(ref m_Frequency);
                QueryPerformanceCounter(ref m_Start);
            }

            public void Stop()
            {
                QueryPerformanceCounter(ref m_Finish);
            }

            public void Reset()
            {
                m_Start = 0;
                m_Finish = 0;
                // Reset leaves a nonzero frequency, so Duration after a Reset gives (0 - 0) /
                // 2147483647 = 0 rather than a division by zero.
                m_Frequency = Int32.MaxValue;
            }

            public double Duration
            {
                // The result is in seconds. Example: 3,000,000 ticks at a frequency of 10,000,000
                // per second gives 0.3.
                get { return (m_Finish - m_Start) * 1.0 / m_Frequency; }
            }

            public void WarmUp()
            {
                Start();
                Stop();
            }
        }
        #endregion

    }
}
