/*
 * Sends debug messages about the calling code to the LogObject's message log, but only when a
 * LogObject is set and its MinimalMessagePriority is at least 8. Each message names the caller's
 * file, line and method, and carries the current thread ID plus the given values.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.Misc.Cache
{
    /// <summary>Informace, která lze logovat</summary>
    public class CacheLogObject
    {
        private LogObject _logObject;

        /// <summary>Logovací objekt</summary>
        public LogObject LogObject
        {
            get { return _logObject; }
            set { _logObject = value; }
        }

        /// <summary>Logování do DB</summary>
        /// <param name="descrParams">Seznam informací oddělených ';'. V logu se nachází navíc pořadové číslo.</param>
        public void DebugToDB(params string[] descrParams)
        {
            if (getDebugEnabled())
            {
                try
                {
                    // Frame 1 is the method that called DebugToDB. File name and line come from
                    // debug symbols, so without them the file is null and the line is 0; the
                    // format below shows these as an empty string and 0.
                    StackFrame sf = new StackFrame(1, true);
                    MethodBase mb = sf.GetMethod();
                    string methodName = mb != null ? mb.Name : "";
                    string file = sf.GetFileName();
                    if (file != null)
                        file = Path.GetFileName(file);
                    int lineNumber = sf.GetFileLineNumber();

                    string spish = string.Format("{1} ({2}) - {0}", methodName, Convert.ToString(file), Convert.ToString(lineNumber));
                    // Example: thread 7 with values "a" and "b" gives "ID: 0007;a;b", and the
                    // parameterless overload gives "ID: 0007;".
                    string descr = "ID: " + Convert.ToString(Thread.CurrentThread.ManagedThreadId).PadLeft(4, '0');

                    foreach (string si in descrParams)
                    {
                        descr += string.Format(";{0}", si);
                    }

                    MessageLogRequest mlr = new MessageLogRequest(LogFileIdentifier.Biz, 6, spish, descr, DateTime.Now, LogRequestType.Async);
                    _logObject.WriteMessage(mlr);
                }
                catch
                {
                }
            }
        }

        /// <summary>Logování do DB</summary>
        public void DebugToDB()
        {
            DebugToDB(new string[] { "" });
        }

        private bool getDebugEnabled()
        {
            // A missing LogObject turns every DebugToDB call into a no-op, so callers need no null
            // check.
            return _logObject != null && _logObject.MinimalMessagePriority >= 8;
        }
        

    }
}
