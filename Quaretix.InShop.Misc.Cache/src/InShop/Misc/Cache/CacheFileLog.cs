/*
 * Wraps an optional FileLog for the cache manager. The constructor chooses where the log file
 * goes, and each write or priority query goes through only when a FileLog was created. With no
 * FileLog, writes do nothing and GetMinPriorityToLog reports Enforced, the value that
 * CacheTracer.FlushWithPriority compares against.
 */
using System.IO;
using System.Web;
using Quaretix.InShop.Misc.FileLog;

namespace Quaretix.InShop.Misc.Cache
{
    /// <summary>Log do souboru pro CacheManager</summary>
    internal class CacheFileLog
    {
        public static int MAX_LOG_SIZE = 20000000; // kvuli zpetne kompatibilite statickych promenych 
        private FileLog.FileLog fileLog = null;

        public CacheFileLog(string logDirectory)
        {
            // Under an ASP.NET app domain the log always goes to Logs\CacheManager.log below the
            // application path, and logDirectory is not used.
            if (!string.IsNullOrEmpty(HttpRuntime.AppDomainAppId))
            {
                string logFile = Path.Combine(HttpRuntime.AppDomainAppPath, @"Logs\CacheManager.log");
                fileLog = new FileLog.FileLog(logFile, 5000, LoggingPriority.High, MAX_LOG_SIZE);
            }
            else if (!string.IsNullOrEmpty(logDirectory))
            {
                // An exception while creating the log in logDirectory is swallowed, which leaves
                // fileLog null, so this instance logs nothing.
                try
                {
                    string logFile = Path.Combine(logDirectory, "CacheManager.log");
                    fileLog = new FileLog.FileLog(logFile, 5000, LoggingPriority.High, MAX_LOG_SIZE);
                }
                catch
                {
                } 
            }
        }

        public void Write(string Text)
        {
            if (fileLog != null)
                fileLog.Write(Text);
        }

        public void Write(System.Exception E, LoggingPriority Priority)
        {
            if (fileLog != null)
                fileLog.Write(E, Priority);
        }

        public void Write(string Text, LoggingPriority Priority)
        {
            if (fileLog != null)
                fileLog.Write(Text, Priority);
        }

        public LoggingPriority GetMinPriorityToLog()
        {
            if (fileLog != null)
            {
                return fileLog.MinPriority;
            }
            else
                return LoggingPriority.Enforced;
        }
    }
}
