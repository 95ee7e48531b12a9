/*
 * Buffers log lines in memory and appends them to a text file, keeping only lines whose numeric
 * priority passes a threshold. A write that passes the check goes to ProtectedWrite, which queues
 * a timestamped line under CacheAndTimerLock and starts a one-shot timer. _Flush drains the queue
 * to the file in four cases: when the timer fires, when the queue grows past MaxCachedLines, after
 * every exception write, and on Dispose. Once the file reaches the size limit it is renamed to a
 * backup before the next append. The effective threshold is recomputed whenever the minimum,
 * Enabled or disposal changes, and LoggingPriorityChanged subscribers receive it so they can skip
 * work for filtered levels.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.Misc.FileLog
{
	/// <summary>
	/// Priorities are compared as integers, and a message is kept when its value is at least the
	/// threshold. With MinPriority WARNING (170), a HIGH (150) line is dropped and an ERROR (200)
	/// line is written. Several names are aliases of the same value, so comparisons treat them as
	/// equal.
	/// </summary>
	public enum LoggingPriority
	{
		ALL = 0,
		DETAILED_DEBUG = 10,
		DEBUG = 20,
		LOW = 50,
		INFORMATION = 70,
		NORMAL = 100,
		LowWarining = 120,
		HIGH = 150,
		WARNING = 170,
		Highest = 190,
		ERROR = 200,
		// Names of the cache files' (087) version of this enum.
		Normal = NORMAL,
		High = HIGH,
		Warning = WARNING,
		LogWarning = WARNING,
		LogError = ERROR,
		// Names of the data exchange program (045): no minimum, information, exceptions.
		None = ALL,
		Information = INFORMATION,
		VeryHigh = Highest,
		/// <summary>
		/// Enforced sits just below NONE, so it passes every minimum up to and including ERROR. It
		/// is still dropped once the effective threshold becomes NONE because the log is disabled
		/// or disposed.
		/// </summary>
		Enforced = Int32.MaxValue - 1,
		// Name of the discussions module (058).
		lpDebug = DEBUG,
		// Name of the categories editor (078): everything is logged.
		Lowest = ALL,
		// Names of the autogrouping module (047).
		Low = LOW,
		PRIORITY_DETAIL = DETAILED_DEBUG,
		PRIORITY_DEBUG = DEBUG,
		/// <summary>
		/// NONE is the threshold published while the log is disabled or disposed, and writeAlways
		/// treats exactly this value as off.
		/// </summary>
		NONE = Int32.MaxValue
	}

    public class FileLog : IDisposable, ILogger
    {
        public static int DEF_MAX_LOG_SIZE = 20000000;

        /// <summary>
        /// Subscribers receive the effective threshold, which is NONE while the log is disabled or
        /// disposed.
        /// </summary>
        public delegate void LoggingPriorityChangeDelegate(LoggingPriority NewLoggingPriority);


        private string _FileName;
        private int _Interval;
        /// <summary>
        /// Holds pending lines. It is null whenever nothing is pending, is created by the first
        /// write and is dropped again after a flush empties it.
        /// </summary>
        private Queue<string> Cache = null;
        /// <summary>
        /// One-shot timer (AutoReset false) created together with a new queue. _Flush restarts it
        /// while lines remain and drops it once the queue is empty.
        /// </summary>
        private System.Timers.Timer CacheFlushTimer = null;
        private int _MaxCachedLines = 300;
        /// <summary>
        /// Guards Cache, CacheFlushTimer and flushing. Members here that need both locks take this
        /// one first and _settingLock second; taking them in the reverse order in new code could
        /// deadlock.
        /// </summary>
        private object CacheAndTimerLock = new object();
        /// <summary>
        /// Counts consecutive failed flushes and is reset to zero by any successful flush.
        /// </summary>
        private int _FlushErrorCounter;
        private LoggingPriority _MinPriority;
        private int _MaxFileSize;
        private bool _Disposed = false;

        #region PrecalculatedMinLoggingPriority
        /// <summary>
        /// The threshold the write paths actually use: it equals _MinPriority, or NONE while
        /// disabled or disposed. FireLoggingPriorityChanged keeps it current, so a write reads one
        /// value instead of checking three fields.
        /// </summary>
        internal LoggingPriority PrecalculatedMinLoggingPriority
        {
            get
            {
                lock (_settingLock)
                {
                    return this._PrecalculatedMinLoggingPriority;
                }
            }
            set
            {
                lock (_settingLock)
                {
                    this._PrecalculatedMinLoggingPriority = value;
                }
            }
        }
        #endregion
        private LoggingPriorityChangeDelegate _LoggingPriorityChangedDelegates;
        public event LoggingPriorityChangeDelegate LoggingPriorityChanged
        {
            add
            {
                lock (_settingLock)
                {
                    // A new subscriber is invoked at once with the raw _MinPriority, not the
                    // effective threshold, so it has a value before any change occurs.
                    _LoggingPriorityChangedDelegates += value;
                    if (value != null)
                        value(_MinPriority);

                }
            }
            remove
            {
                lock (_settingLock)
                {
                    _LoggingPriorityChangedDelegates -= value;
                }
            }
        }

        /// <summary>
        /// MaxFileSize is in bytes and is compared with the file length. Interval is the flush
        /// delay in milliseconds and must be positive, because System.Timers.Timer rejects zero or
        /// negative intervals when the first line is queued.
        /// </summary>
        public FileLog(String FileName, Int32 Interval, LoggingPriority MinPriority, int MaxFileSize)
            : this(FileName, Interval, MinPriority, MaxFileSize, null)
        {

        }

        // forms the autogrouping module (047) calls: without a size limit, and with the sizes as long
        public FileLog(String FileName, Int32 Interval, LoggingPriority MinPriority)
            : this(FileName, Interval, MinPriority, 0, null)
        {
        }

        /// <summary>
        /// Long arguments are narrowed with an int cast, so sizes above Int32.MaxValue do not keep
        /// their value.
        /// </summary>
        public FileLog(String FileName, long Interval, LoggingPriority MinPriority, long MaxFileSize, LoggingPriorityChangeDelegate PriorityChanged)
            : this(FileName, (int)Interval, MinPriority, (int)MaxFileSize, PriorityChanged)
        {
        }
        private object _settingLock = new object();
        private LoggingPriority _PrecalculatedMinLoggingPriority = LoggingPriority.NORMAL;
        private bool _Enabled = true;
        public FileLog(String FileName, Int32 Interval, LoggingPriority MinPriority, int MaxFileSize, LoggingPriorityChangeDelegate PriorityChanged)
        {
            _FileName = FileName;
            _Interval = Interval;
            _MinPriority = MinPriority;
            _FlushErrorCounter = 0;
            _MaxFileSize = MaxFileSize;
            // A callback passed here is called twice: once by the event's add accessor with
            // _MinPriority, then by FireLoggingPriorityChanged with the effective threshold.
            if (PriorityChanged != null)
                LoggingPriorityChanged += PriorityChanged;
            FireLoggingPriorityChanged();

        }

        private void FireLoggingPriorityChanged()
        {
            lock (_settingLock)
            {
                // A disabled or disposed log publishes NONE, which makes every ordinary priority
                // fail the >= test in Write.
                if (_Enabled == false || this._Disposed)
                    _PrecalculatedMinLoggingPriority = LoggingPriority.NONE;
                else
                    _PrecalculatedMinLoggingPriority = _MinPriority;
                // Subscribers run while _settingLock is held, so a handler that blocks also blocks
                // every property of this log.
                if (_LoggingPriorityChangedDelegates != null)
                {
                    _LoggingPriorityChangedDelegates(this._PrecalculatedMinLoggingPriority);
                }
            }
        }

        /// <summary>
        /// After Dispose(true) the _Disposed flag makes this a no-op. Otherwise it flushes pending
        /// lines but leaves the timer undisposed.
        /// </summary>
        ~FileLog()
        {
            Dispose(false);
        }

        public bool Enabled
        {
            get
            {
                lock (_settingLock)
                {
                    return _Enabled;
                }
            }
            set
            {
                lock (_settingLock)
                {
                    // Only an actual change republishes the threshold, so assigning the current
                    // value notifies no one.
                    if (_Enabled != value)
                    {
                        _Enabled = value;
                        FireLoggingPriorityChanged();
                    }
                }
            }
        }


        public Int32 MaxCachedLines
        {
            get
            {
                lock (_settingLock)
                {
                    return _MaxCachedLines;
                }

            }
            set
            {
                lock (_settingLock)
                {
                    _MaxCachedLines = value;
                }
                // The setting lock is released before the cache lock is taken, which keeps the
                // lock order used elsewhere. Lowering the limit below the current count flushes at
                // once.
                lock (CacheAndTimerLock)
                {
                    if (Cache != null)
                    {
                        if (Cache.Count > MaxCachedLines)
                        {
                            // Je nutny okamžity Flus - neni k dalsimu Add failu
                            _Flush();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Uses the same comparison as Write, so a caller can check a level before building an
        /// expensive message.
        /// </summary>
        public bool PriorityEnabledTest(LoggingPriority Priority)
        {
            return (Priority >= this.PrecalculatedMinLoggingPriority);
        }


        public void Write(String Text, LoggingPriority Priority)
        {
            // poud to je napsane niz loglevelu ktereho se neuklada - vůbec neřešíme
            if (Priority >= PrecalculatedMinLoggingPriority)
            {
                // A line below the threshold returns without taking the cache lock. A passing line
                // is queued under that lock, because ProtectedWrite expects its caller to hold it.
                lock (CacheAndTimerLock)
                {
                    ProtectedWrite(Text);
                }
            }
        }


        /// <summary>
        /// Appends the exception's message and stack trace, then up to 10 inner exceptions, each
        /// with any Data entries whose value is not null; the outer exception's Data is not
        /// included. For example, an exception wrapping two inner ones yields its own text followed
        /// by two InnerException= blocks.
        /// </summary>
        private String GetExceptionErrorString(System.Exception E)
        {
            if (E == null)
                return "No Exception to log.";
            else
            {
                StringBuilder ExceptionErrorString = new StringBuilder();
                ExceptionErrorString.Append(E.Message);
                // The message and the stack trace are appended with no separator between them.
                ExceptionErrorString.Append(E.StackTrace);
                int counter = 0;
                var inner = E.InnerException;
                // The counter caps the walk at 10 inner exceptions, however long the chain is.
                while (inner != null && counter < 10)
                {
                    ExceptionErrorString.Append("InnerException=");
                    ExceptionErrorString.AppendLine(inner.Message);
                    ExceptionErrorString.AppendLine(inner.StackTrace);
                    if (inner.Data != null && inner.Data.Count > 0)
                    {
                        foreach (object extraKey in inner.Data.Keys)
                        {
                            if (inner.Data[extraKey] != null)
                                ExceptionErrorString.AppendLine($"  [{extraKey}={inner.Data[extraKey]}]");
                        }
                    }
                    inner = inner.InnerException;
                    counter++;
                }
                return ExceptionErrorString.ToString();
            }
        }

        /// <summary>
        /// The line is logged at ERROR and flushed at once, so it reaches the file without waiting
        /// for the timer. If ERROR is filtered out, the flush still writes any lines queued
        /// earlier.
        /// </summary>
        public void Write(String functionName, System.Exception E)
        {
            String Msg = "ERROR in " + functionName + ": ";
            this.Write(Msg + GetExceptionErrorString(E), LoggingPriority.ERROR);
            Flush();
        }

        public void LogException(System.Exception ex)
        {
            this.Write(ex);
        }

        /// <summary>
        /// The note goes through Write(string, Exception), so it appears where a function name
        /// would, as "ERROR in note: ".
        /// </summary>
        public void LogException(System.Exception ex, String text)
        {
            this.Write(text, ex);
        }

        public void Write(System.Exception E)
        {
            this.Write(E, LoggingPriority.ERROR);
        }

        /// <summary>
        /// Unlike Write(string, Exception), this adds no prefix and uses the caller's priority. The
        /// flush happens whether or not the line passed the filter.
        /// </summary>
        public void Write(System.Exception E, LoggingPriority Priority)
        {
            this.Write(GetExceptionErrorString(E), Priority);
            Flush();
        }

        public void Write(String Text)
        {
            this.Write(Text, LoggingPriority.NORMAL);
        }


        /// <summary>
        /// Zarucuje zapis v logu, pokud je log enabled.
        /// Kontrola priority se neprovadi
        /// </summary>
        /// <param name="Text"></param>
        public void writeAlways(String Text)
        {
            // Only the NONE threshold, set while disabled or disposed, blocks this path; the
            // configured minimum priority is ignored.
            if ((int)PrecalculatedMinLoggingPriority < Int32.MaxValue)
            {
                lock (CacheAndTimerLock)
                {
                    ProtectedWrite(Text);
                }
            }

        }

        /// <summary>
        /// The caller must hold CacheAndTimerLock and must do the enabled and priority checks. Null
        /// or empty text becomes a blank line with no timestamp. Other text is prefixed with the
        /// local time to the millisecond and " - ".
        /// </summary>
        protected void ProtectedWrite(String Text)
        {
            // doufani, ze uz Enabled je zkontrolovano

            if (Cache == null)
                Cache = new Queue<string>();
            if (String.IsNullOrEmpty(Text))
                Cache.Enqueue("");
            else
            {
                DateTime N = DateTime.Now;
                String DateTimeStr = N.ToString("dd.MM.yyyy HH:mm:ss.fff");
                Cache.Enqueue(DateTimeStr + " - " + Text);
            }

            // A timer exists only while lines are pending. Because it is created with the new
            // queue, the first line starts the delay and later lines do not extend it.
            if (CacheFlushTimer == null)
            {
                CacheFlushTimer = new System.Timers.Timer();
                CacheFlushTimer.Interval = _Interval;
                CacheFlushTimer.AutoReset = false;
                CacheFlushTimer.Elapsed += CacheFlushTimer_Elapsed;
                CacheFlushTimer.Start();
            }

            // Exceeding the limit flushes synchronously on the writing thread: with the default of
            // 300, the 301st pending line triggers the write.
            if (Cache.Count > MaxCachedLines)
            {
                // Je nutny okamžity Flus - neni k dalsimu Add failu
                _Flush();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, and _Flush takes the cache lock itself.
        /// </summary>
        private void CacheFlushTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _Flush();
        }

        public void Flush()
        {
            this._Flush();
        }

        /// <summary>
        /// The lock is re-entrant, so ProtectedWrite and Dispose can call this while already
        /// holding it.
        /// </summary>
        private void _Flush()
        {
            lock (CacheAndTimerLock)
            {
                if (Cache != null)
                {
                    try
                    {
                        // pokud slozka neexistuje - vytvor
                        String Dir = Path.GetDirectoryName(_FileName);
                        if (!String.IsNullOrEmpty(Dir) && !Directory.Exists(Dir))
                            Directory.CreateDirectory(Dir);

                        FileInfo F = new FileInfo(_FileName);
                        int MaxSize = _MaxFileSize;
                        // A MaxFileSize of zero or less turns rotation off. Otherwise a file that
                        // has reached the limit is renamed before appending; with a limit of
                        // 20000000 bytes, a file of exactly 20000000 bytes is rotated on the next
                        // flush.
                        if (MaxSize > 0)
                        {
                            if (F.Exists)
                            {
                                if (F.Length >= MaxSize)
                                {
                                    // nutny backup - vymen s *.old
                                    String ErrorMsg;
                                    // Pokud se nezdari backup, rovnou to nevadi, jen neprusobime na dalsi ztratu souboru
                                    if (!BackupFile(out ErrorMsg))
                                        Cache.Enqueue(ErrorMsg);   
                                    // A new FileInfo is taken for the path after the rename, so
                                    // the append below starts a fresh file. If the backup failed,
                                    // its error line is written into the existing file.
                                    F = new FileInfo(_FileName);
                                }
                            }
                        }

                        // AppendText creates the file when it is missing, and each line is
                        // dequeued as it is written.
                        using (StreamWriter SW = F.AppendText())
                        {
                            while (Cache.Count > 0)
                                SW.WriteLine(Cache.Dequeue());
                        }
                        // Pokud je vse OK, nuluj FlushErrorCounter - ve vazbe na disabling
                        _FlushErrorCounter = 0;
                    }
                    catch (Exception E)
                    {
                        // Up to five consecutive failures keep the pending lines plus an error
                        // line for the next attempt. The sixth clears the queue and sets Enabled
                        // to false, which publishes NONE so later writes are dropped.
                        _FlushErrorCounter++;
                        if (_FlushErrorCounter <= 5)
                        {
                            Cache.Enqueue("EXCEPTION! " + E.Message + " v " + E.Source);
                        }
                        else
                        {
                            // Jde o extremní situaci a logovani je zrejme zbytecne - vypni to a jedeme bez toho
                            Cache.Clear();
                            Enabled = false;
                        }
                    }

                    // pokud je vse flush-nuto - nuluj pro nove pouziti
                    if (Cache.Count == 0)
                    {
                        // An empty queue releases both the queue and the timer, so the next write
                        // starts a new cycle.
                        Cache = null;
                        CacheFlushTimer = null;
                    }
                    else if (CacheFlushTimer != null)
                    {
                        // The timer is one-shot, so while lines remain it must be started again;
                        // otherwise they would wait for the next overflow or explicit flush.
                        CacheFlushTimer.Start();
                    }

                }
            }
        }


        /// <summary>
        /// Rename filename tak, ze zustava "filename.old". Pokud existuje jiz filename.old zmeni ho
        /// na filename.old.old (a maze stavajici filename.old.old
        /// Pokud je beze zmen Vrac True
        /// Pokud byla fale, Vrat false a errorMessage vrat v parametru
        /// </summary>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        protected bool BackupFile(out string ErrorMessage)
        {
            // Moves an existing .old to .old.old, deleting any earlier .old.old first, then
            // renames the log to .old and deletes .old.old. After a success only name.old remains
            // beside the new log. Also returns true, with a null message, when the log does not
            // exist.
            try
            {
                FileInfo F = new FileInfo(_FileName);
                if (F.Exists)
                {
                    String Backup_Name = _FileName + ".old";
                    String Backup_OLD_Name = _FileName + ".old.old";
                    FileInfo Backup_FileInfo = new FileInfo(Backup_Name);
                    FileInfo Backup_FileInfoNext;
                    if (Backup_FileInfo.Exists)
                    {
                        Backup_FileInfoNext = new FileInfo(Backup_OLD_Name);
                        // Pri chybe se smeze - nelze ale delat overwrite
                        if (Backup_FileInfoNext.Exists)
                            Backup_FileInfoNext.Delete();
                        Backup_FileInfo.MoveTo(Backup_OLD_Name);
                    }
                    F.MoveTo(Backup_Name);

                    // odmaz dalsi backup
                    Backup_FileInfoNext = new FileInfo(Backup_OLD_Name);
                    if (Backup_FileInfoNext.Exists)
                        Backup_FileInfoNext.Delete();
                }
            }
            catch (Exception E)
            {
                ErrorMessage = E.Message + E.StackTrace;
                return false;
            }
            ErrorMessage = null;
            return true;
        }

        public string FileName
        {
            get
            {
                lock (_settingLock)
                {
                    return _FileName;
                }
            }
        }

        public LoggingPriority MinPriority
        {
            get
            {
                lock (_settingLock)
                {
                    return _MinPriority;
                }
            }
            set
            {
                lock (_settingLock)
                {
                    // Changing the minimum republishes the effective threshold. While the log is
                    // disabled or disposed, subscribers receive NONE again.
                    if (_MinPriority != value)
                    {
                        _MinPriority = value;
                        FireLoggingPriorityChanged();
                    }
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Runs once. It flushes pending lines and, when disposing is true, drops the queue and
        /// disposes the timer. Marking the log disposed publishes NONE, so later writes are
        /// filtered out.
        /// </summary>
        public void Dispose(bool disposing)
        {
            lock (CacheAndTimerLock)
            {
                if (!_Disposed)
                {
                    _Flush();
                    if (disposing)
                    {
                        Cache = null;
                        if (CacheFlushTimer != null)
                        {
                            CacheFlushTimer.Dispose();
                            CacheFlushTimer = null;
                        }
                    }
                    this._Disposed = true;
                    FireLoggingPriorityChanged();

                }
            }

        }

        /// <summary>
        /// Implemented explicitly, so it is reached through an IDisposable reference or a using
        /// statement. Without it, only the finalizer flushes the remaining lines.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
        }

        #endregion
    }
}
