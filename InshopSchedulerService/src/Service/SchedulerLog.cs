/*
 * Appends timestamped lines to InshopSchedulerService.log in the application base directory, which
 * is shared by any AppDomain or process writing there. A named, auto-reset system event, created
 * signalled, serialises the writers: LogMessage waits on it, writes, and signals it again in
 * finally so an exception cannot leave it held. Before each write, the log size is checked at most
 * once a minute, and a file over the limit is renamed to the .bak file, replacing any older
 * backup.
 */
using System;
using System.IO;
using System.Threading;

//*******************************************************************


namespace Quaretix.InShop.Modules.Scheduler.Service
{
    //pokus o scheduler logovani ja 
    public class SchedulerLog
    {
        //vyska je maximalni velikost souboru na 50MB
        private const long MAX_LOG_SIZE = 52428800;
        /// <summary>
        /// A named handle is one object across the whole system, so every process using this name
        /// shares the lock; auto-reset lets exactly one waiter through per Set.
        /// </summary>
        private static EventWaitHandle _waitMultiprocessLogHandle = new EventWaitHandle(true, EventResetMode.AutoReset, "INSHOP_SCHEDULER_LOGFILE_7e250313-751b-4b78-8b7e-f1d55c8d48b5");

        //cesta k souboru pro logovani zpraav 
        private static string _logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InshopSchedulerService.log");
        private static string _backupLogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InshopSchedulerService.log.bak");
        public static bool DebugEnabled = false;
        /// <summary>
        /// A per-AppDomain static; MinValue makes the first write in each domain check the size.
        /// </summary>
        private static DateTime _lastLogCheck = DateTime.MinValue;

        //logovani erroru
        public static void LogError(string context, Exception error)
        {
            string msg = "ERROR in " + context + ": " + error.Message + "\n" + error.StackTrace;
            LogMessage(msg);
        }
        
        public static void LogMessage(string msg)
        {
            LogMessage(msg, true);
        }
//*******************************************************************
        public static void LogMessage(string msg, bool withTime)
        {
            if (!string.IsNullOrEmpty(_logFile))
            {
                //pokud je log soubor existujici, nastavime handler, aby byt byla jen jedna instance service loggera co to zapisuje a locknem to
                _waitMultiprocessLogHandle.WaitOne();

                try
                {
                    CheckLogFileSize();
                    // The file is opened for append and closed again for each message, so another
                    // process can take the lock and write between calls.
                    using (StreamWriter w = new StreamWriter(_logFile, true)) //*True* means don't overwrite, but append
                    {
                        //zajistime pridani casu :-)
                        string logMsg = string.Empty;
                        // The prefix is day.month.year hour:minute:second in 24-hour time,
                        // followed by " - ".
                        if (withTime)
                            logMsg += DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + " - ";

                        logMsg += msg;
                        w.WriteLine(logMsg);
                    }
                }
                finally
                {
                    _waitMultiprocessLogHandle.Set();
                }
            }
        }
//*******************************************************************
        private static void CheckLogFileSize()
        {
            // Only this timing test throttles the check. _lastLogCheck is updated first, so even a
            // failed rotation waits another minute before it is retried.
            if ((DateTime.Now - _lastLogCheck).TotalMinutes > 1 && File.Exists(_logFile))
            {
                try
                {
                    _lastLogCheck = DateTime.Now;
                    FileInfo fi = new FileInfo(_logFile);
                    // 52428800 bytes is 50 × 1024 × 1024; only the current file and one backup are
                    // kept.
                    if (fi.Length > MAX_LOG_SIZE)
                    {
                        if (File.Exists(_backupLogFile))
                            File.Delete(_backupLogFile);

                        File.Move(_logFile, _backupLogFile);
                    }
                }
                catch (Exception)
                { }
            }
        }

        public static void DebugMessage(string msg)
        {
            // Debug lines are written only while the static DebugEnabled is true, which it is not
            // at start, and they go through the same lock and timestamping.
            if (DebugEnabled)
                LogMessage(msg);
        }

    }

//*******************************************************************
//*******************************************************************

}
