/*
 * Keeps one ProfilerDurations collector per managed thread in a concurrent dictionary, plus a
 * shared _current collector, and reports the per-method statistics collected in it.
 * getCurrentProfiler decides which collector the calling thread sees. It returns _current when
 * thread filtering is off or its thread id matches, and otherwise the thread's own entry.
 * ensureCurrentProfiler creates and registers a collector when none is found, and Stop deactivates
 * the collector found and removes the thread's entry. Results and ResultString snapshot, sort and
 * format the FullMethodCallDuration entries, while the stack-walking helpers recover the caller's
 * method and class names.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace Quaretix.ValleTra.Misc.Profiling
{
    /// <summary>
    /// Really simple profiler.
    /// </summary>
    public static class Profiler
    {
        /// <summary>
        /// Checked in order: _current wins when it is set and either IsThreadSpecific is false or
        /// its ThreadID equals the calling thread's managed id. Otherwise the result is the
        /// per-thread dictionary entry, or null when the thread has none.
        /// </summary>
        private static ProfilerDurations getCurrentProfiler()
        {
            if (_current != null && 
                (!IsThreadSpecific || 
                 _current.ThreadID == System.Threading.Thread.CurrentThread.ManagedThreadId)) return _current;
            else if (runningProfilers.ContainsKey(System.Threading.Thread.CurrentThread.ManagedThreadId))
                return runningProfilers[System.Threading.Thread.CurrentThread.ManagedThreadId];
            else
                return null;
        }

        /// <summary>
        /// Returns the existing collector or creates one and registers it under the calling
        /// thread's id. If no shared collector exists yet, the new one also becomes _current, so
        /// the first collector created is the shared one. A new collector starts with Active false,
        /// so its Start records nothing until it is activated.
        /// </summary>
        private static ProfilerDurations ensureCurrentProfiler()
        {
            var profiler = getCurrentProfiler();
            if (profiler == null)
            {
                profiler = new ProfilerDurations();
                runningProfilers.TryAdd(System.Threading.Thread.CurrentThread.ManagedThreadId, profiler);

                if (_current == null ) _current = profiler;
            }
            return profiler;
        }

        /// <summary>
        /// Keyed by managed thread id; a thread adds and removes only the entry under its own id.
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentDictionary<int, ProfilerDurations> runningProfilers = new ConcurrentDictionary<int, ProfilerDurations>();
        private static ProfilerDurations _current = null;

        public static bool IsThreadSpecific { get; set; } = true;

        /// <summary>
        /// NoInlining keeps this method as its own stack frame, so frame 0 is this method, frame 1
        /// its caller and frame 2 the caller's caller, the code being measured.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string getMethodName()
        {
            var currStackTrace = new System.Diagnostics.StackTrace();
            var frame = currStackTrace.GetFrame(2);
            string currMethodName = string.Empty;
            var method = frame.GetMethod();
            if (method != null)
            {
                currMethodName = method.Name;
                // When frame 2 is a method named Profile, the name is taken from frame 3 instead,
                // so the method that called Profile is reported.
                if (currMethodName == "Profile")
                {
                    //jsme volani jako context ve with(Profile()), get next method
                    frame = currStackTrace.GetFrame(3);
                    method = frame.GetMethod();
                    if (method != null)
                    {
                        currMethodName = method.Name;
                    }
                }
                return currMethodName;
            }
            else
                return null;
        }

        /// <summary>
        /// Reads the declaring type of frame 2, with frames counted the same way as in
        /// getMethodName.
        /// </summary>
        private static string getClassName()
        {
            var currStackTrace = new System.Diagnostics.StackTrace();
            var frame = currStackTrace.GetFrame(2);
            var method = frame.GetMethod();
            if (method != null)
            {
                return method.DeclaringType.Name;
            }
            else
                return null;
        }

        public static void Start()
        {
        }

        public static IDisposable Profile(object sender)
        {
            return null;
        }

        public static IDisposable Profile(object sender, string method, string contextData)
        {
            return null;
        }



        public static IDisposable Profile()
        {
            return null;
        }


        public static IDisposable ProfileClass(string className, string methodName)
        {
            return null;
        }

        public static IDisposable ProfileClass(string className, string methodName, string contextData)
        {
            return null;
        }


        /// <summary>
        /// True whenever a collector is found for the calling thread, whether or not its Active
        /// flag is set.
        /// </summary>
        public static bool IsActive
        {
            get
            {
                var runningProfiler = getCurrentProfiler();
                if (runningProfiler != null) return true;
                else return false;
            }
        }

        public static void Save(string fileName)
        {
                       
        }


        /// <summary>
        /// Clears Active on the collector the thread sees and removes the entry stored under the
        /// calling thread's id; _current is not reset here.
        /// </summary>
        public static void Stop()
        {
            var runningProfiler = getCurrentProfiler();
            if (runningProfiler != null)
            {
                runningProfiler.Active = false;
                ProfilerDurations removedProfiler;
                runningProfilers.TryRemove(System.Threading.Thread.CurrentThread.ManagedThreadId, out removedProfiler);
            }
        }

        public enum ResultSortEnum
        {
            Duration,
            InnerDuration
        }

        /// <summary>
        /// Static, so one setting is shared by every thread; it is read on each Results call.
        /// </summary>
        public static ResultSortEnum ResultSort = ResultSortEnum.Duration;

        /// <summary>
        /// Copies the collector's values into a new array sized by its Count and sorts it
        /// descending by the chosen field. Returns null when the thread has no collector.
        /// </summary>
        public static FullMethodCallDuration[] Results
        {
            get
            {
                var runningProfiler = getCurrentProfiler();
                if (runningProfiler != null )
                {
                    var results = new FullMethodCallDuration[runningProfiler.Count];
                    runningProfiler.Values.CopyTo(results, 0);

                    switch(ResultSort)
                    {
                        case ResultSortEnum.Duration:
                            Array.Sort<FullMethodCallDuration>(results, durationCompare);
                            break;
                        case ResultSortEnum.InnerDuration:
                            Array.Sort<FullMethodCallDuration>(results, innerDurationCompare);
                            break;
                    }

                    return results;
                }
                else
                {
                    return null;
                }
            }
        }

        public static string ResultString
        {
            get
            {
                var results = Results;
                if (results != null && results.Length > 0)
                {
                    // The header comes from the first entry's GetTxtHeader, and every row, header
                    // included, ends with "\n".
                    string ret = results[0].GetTxtHeader() + "\n";
                    foreach (var result in results)
                    {
                        ret += result.ToString() + "\n";
                    }
                    return ret;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Negating CompareTo reverses the order, so an entry of 5 ms sorts before one of 2 ms.
        /// </summary>
        private static int durationCompare(FullMethodCallDuration item1, FullMethodCallDuration item2)
        {
            return -item1.Duration.CompareTo(item2.Duration);
        }

        private static int innerDurationCompare(FullMethodCallDuration item1, FullMethodCallDuration item2)
        {
            return -item1.InnerDuration.CompareTo(item2.InnerDuration);
        }
    }
}
