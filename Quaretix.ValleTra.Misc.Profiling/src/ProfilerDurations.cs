/*
 * Measures nested method runs and folds them into per-method statistics. ProfilerDurations.Start
 * pauses the run on top of its stack, starts a stopwatch in a new RunItem and pushes it. Stop,
 * called directly or through RunMeasurement.Dispose, stops the top run, pops it, resumes the
 * parent and adds the run to a FullMethodCallDuration keyed by a 64-bit value built from the class
 * and method name hashes. While a child runs, the parent's pause stopwatch runs, so the parent's
 * inner duration is its elapsed time minus its nested measured runs. CallDuration and its
 * subclasses hold totals and text formatting, and TimeHistogram buckets durations on its own.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;

namespace Quaretix.ValleTra.Misc.Profiling
{
    /// <summary>
    /// Handle for one started run; disposing it ends the run, so a using block brackets the
    /// measured code.
    /// </summary>
    internal class RunMeasurement : IDisposable
    {
        public long RunID;

        private ProfilerDurations owner;
        private string className;
        private string methodName;


        public RunMeasurement(long runID, ProfilerDurations owner, string className, string methodName)
        {
            this.RunID = runID;
            this.owner = owner;
            this.methodName = methodName;
            this.className = className;
        }


        /// <summary>
        /// Forwards to owner.Stop, which ignores a run id that is not stored, such as 0 or an id
        /// already stopped.
        /// </summary>
        public void Dispose()
        {
            owner.Stop(RunID);
        }
    }


    /// <summary>
    /// One histogram bucket covering [DurationMax - BandWidth, DurationMax); it accumulates the
    /// count and summed duration of the values that fall in it.
    /// </summary>
    public class TimeHistogramBand
    {
        public TimeHistogramBand(TimeSpan durationMax, TimeSpan bandWidth)
        {
            DurationMax = durationMax;
            BandWidth = bandWidth;
        }

        public TimeSpan DurationMax { get; private set; }

        public TimeSpan BandWidth { get; private set; }

        public int Count {get; private set;}

        public TimeSpan Duration {get;private set;}

        public void AddDuration(TimeSpan duration)
        {
            Count++;
            Duration += duration;
        }
    }

    public class TimeHistogram
    {
        List<TimeHistogramBand> bands;
        TimeSpan bandWidth;
        TimeSpan timeScale;

        /// <summary>
        /// Splits timeScale into timeParts equal bands by integer tick division; for 4 parts over
        /// 100 ms the bands end at 25, 50, 75 and 100 ms. A timeParts of 0 throws
        /// DivideByZeroException from the long division.
        /// </summary>
        public TimeHistogram(int timeParts, TimeSpan timeScale)
        {
            this.timeScale = timeScale;
            bands = new List<TimeHistogramBand>();
            bandWidth = new TimeSpan(timeScale.Ticks / timeParts);
            TimeSpan currSpan = new TimeSpan(0);
            for(int i = 0; i < timeParts; i++)
            {
                currSpan += bandWidth;
                TimeHistogramBand band = new TimeHistogramBand(currSpan, bandWidth);
                bands.Add(band);
            }

            // Overflow band starting where the last regular band ends. For 10 ticks in 3 parts the
            // bands are 3 ticks wide, and this band takes everything from 9 ticks up.
            LastBand = new TimeHistogramBand(currSpan, TimeSpan.MinValue);
        }

        public TimeHistogramBand LastBand {get; private set;}

        public void AddDuration(TimeSpan duration)
        {
            // Checked first, so values past the regular range never scan the list. A negative
            // duration matches no band below and is not counted.
            if (duration >= LastBand.DurationMax)
            {
                LastBand.AddDuration(duration);
                return;
            }

            foreach(var band in bands)
            {
                // Bands are half-open, so exactly 25 ms in the 4-band example lands in the 25-50
                // band.
                if (duration < band.DurationMax && duration >= band.DurationMax - band.BandWidth)
                {
                    band.AddDuration(duration);
                    break;
                }
            }
        }

        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// Bands with a count of zero are left out unless includeZero is set. Bounds print the
        /// TimeSpan Milliseconds component of each limit.
        /// </summary>
        public string ToString(bool includeZero)
        {
            string line = string.Empty;
            foreach (var band in bands)
            {
                TimeSpan span1 = band.DurationMax - band.BandWidth;
                int mins1 = span1.Milliseconds;
                int mins2 = band.DurationMax.Milliseconds;
                if (includeZero || band.Count > 0)
                    line += "[" + mins1.ToString() + "-" + mins2.ToString() + "ms:" + band.Count.ToString().PadLeft(5) + "]\t";
            }
            int minLast = LastBand.DurationMax.Milliseconds;
            if (includeZero || LastBand.Count > 0)
                line += "[" + ">" + minLast.ToString() + "ms:" + LastBand.Count.ToString().PadLeft(5) + "]\t";
            return line;
        }
    }

    /// <summary>
    /// suha mira trvani metody. Bez kontextu.
    /// </summary>
    public class CallDuration
    {
        /// <summary>
        /// All totals are kept in 100 ns TimeSpan ticks.
        /// </summary>
        private long InnerDurationTicks = 0;
        private long DurationTicks = 0;
        private long MaxDurationTicks = 0;
        /// <summary>
        /// Grows on every run, recursive or not, unlike DurationTicks, which grows only on
        /// non-recursive runs.
        /// </summary>
        private long RecursiveDurationTicks = 0;
        private long MaxInnerDurationTicks = 0;

        public CallDuration()
        {
            CallCount = 0;
            RecursiveCallCount = 0;
        }

        public TimeSpan RecursiveDuration { get { return new TimeSpan(RecursiveDurationTicks); } }

        public TimeSpan Duration { get { return new TimeSpan(DurationTicks); } }

        public TimeSpan InnerDuration { get { return new TimeSpan(InnerDurationTicks); } }

        public int CallCount { get; protected set; }

        public int RecursiveCallCount { get; protected set; }

        public TimeSpan MaxDuration { get { return new TimeSpan(MaxDurationTicks); } }

        public TimeSpan MaxInnerDuration { get; protected set; }

        /// <summary>
        /// Integer tick division, so 10 ticks over 3 calls gives 3 ticks; zero calls give zero
        /// instead of dividing by zero.
        /// </summary>
        public TimeSpan AvgDuration
        {
            get
            {
                if (CallCount > 0)
                    return new TimeSpan(DurationTicks / CallCount);
                else
                    return new TimeSpan(0);
            }
        }

        public TimeSpan AvgInnerDuration
        {
            get
            {
                if (CallCount > 0)
                    return new TimeSpan(InnerDuration.Ticks / CallCount);
                else
                    return new TimeSpan(0);
            }
        }


        /// <summary>
        /// Recursive runs add only to the recursive totals. Their time already lies inside the
        /// enclosing run of the same method, so adding it to DurationTicks would count it twice.
        /// </summary>
        internal virtual void AddRun(RunItem runItem, bool isRecursive)
        {
            var elapsedTicks = runItem.Elapsed.Ticks;

            RecursiveDurationTicks += elapsedTicks;
            RecursiveCallCount++;

            if (!isRecursive)
            {
                CallCount++;
                DurationTicks += elapsedTicks;
                var pauseDuration = runItem.PauseDuration;
                // Inner time excludes the run's pause stopwatch, which ran while its nested
                // measured runs ran. A 10 ms run with a 7 ms child adds 3 ms.
                InnerDurationTicks += (elapsedTicks - pauseDuration.Ticks);

                // The elapsed ticks come from Stopwatch.Elapsed, so they are 100 ns TimeSpan
                // ticks whatever Stopwatch.Frequency is.
                if (elapsedTicks > MaxDurationTicks) MaxDurationTicks = elapsedTicks;
                if (InnerDurationTicks > MaxInnerDurationTicks) MaxInnerDurationTicks = InnerDurationTicks;
            }
        }

        /// <summary>
        /// Formats as total minutes, two-digit seconds and the fraction from TimeSpan.ToString. For
        /// 65.1234567 s, ToString gives "00:01:05.1234567", the text from the first '.' is
        /// ".1234567", and the result is "  1:05.1234567". Whole seconds have no '.', so no
        /// fraction is added.
        /// </summary>
        private string FormatDuration(TimeSpan value)
        {
            string strValue = value.ToString();
            int calFrom = strValue.IndexOf('.');
            string addMiliseconds = string.Empty;
            if (calFrom > 0)
            {
                addMiliseconds = strValue.Substring(calFrom);
            }

            return Math.Truncate(value.TotalMinutes).ToString().PadLeft(3) + ":" + value.Seconds.ToString("00") + addMiliseconds;
        }

        /// <summary>
        /// Column order matches GetTxtHeader: total, inner, call count, max and average, each
        /// padded and tab-separated.
        /// </summary>
        public override string ToString()
        {
            return FormatDuration(Duration).PadRight(15) + "\t" +
                FormatDuration(InnerDuration).PadRight(15) + "\t" +
                ("(" + CallCount.ToString() + ")").PadRight(8) + "\t" +
                FormatDuration(MaxDuration).PadRight(15) + "\t" +
                FormatDuration(AvgDuration).PadRight(15);
        }

        public virtual string GetTxtHeader()
        {
            return "Duration".PadRight(15) + "\t" +
                "InnerDuration".PadRight(15) + "\t" +
                "CallCount".PadRight(8) + "\t" +
                "MaxDuration".PadRight(15) + "\t" +
                "AvgDuration".PadRight(15);
        }

        /// <summary>
        /// Sorts descending by total duration ticks; MethodCallDurations.GetTop sorts with it.
        /// </summary>
        internal static int compareByDuration(CallDuration item1, CallDuration item2)
        {
            return -item1.DurationTicks.CompareTo(item2.DurationTicks);
        }
    }




    /// <summary>
    /// suha traci informace o trvani a poctu volani dane metody.
    /// </summary>
    public class MethodCallDuration : CallDuration
    {

        protected long _classMethodKey = 0; //precalc and keep computed value

        public MethodCallDuration(string className, string methodName)
        {
            ClassName = className;
            MethodName = methodName;
        }

        public string ClassName { get; private set; }

        public string MethodName { get; private set; }

        public bool IsRecursive { get; set; }

        /// <summary>
        /// Puts the class name hash in the upper 32 bits and the method name hash in the lower 32
        /// bits, through ProfilerDurations.MakeLong.
        /// </summary>
        internal static long getClassMethodKey(string className, string methodName)
        {
            long key = ProfilerDurations.MakeLong(className.GetHashCode(), methodName.GetHashCode());
            return key;
        }

        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Computed on first read and cached. The value 0 marks a key not yet computed, so a key
        /// that happens to be 0 is recomputed on each read.
        /// </summary>
        public long ClassMethodKey
        {
            get {
                if (_classMethodKey == 0) _classMethodKey = getClassMethodKey(ClassName, MethodName);
                return _classMethodKey;
            }
        }

        /// <summary>
        /// Builds "Class.Method", adding the dot only when both parts are non-empty, and appends "
        /// *" for recursive entries. It pads the name column to 65 minus the indent before the base
        /// columns.
        /// </summary>
        public string ToString(int leftIndent)
        {
            string recursiveStr = string.Empty;
            if (IsRecursive)
                recursiveStr = " *";
            string name = ClassName;
            if (!string.IsNullOrEmpty(name)
                && !string.IsNullOrEmpty(MethodName))
                name += ".";
            name += MethodName;
            return (name + recursiveStr + ": ").PadRight(65 - leftIndent) + "\t" + base.ToString();
        }

        public override string GetTxtHeader()
        {
            return "Method".PadRight(65) + "\t" + base.GetTxtHeader();
        }

        /// <summary>
        /// After the base totals are updated, an entry still at CallCount 0 when a recursive run
        /// arrives is flagged IsRecursive and its CallCount is set to 1.
        /// </summary>
        internal override void AddRun(RunItem runItem, bool isRecursive)
        {
            base.AddRun(runItem, isRecursive);
            if (isRecursive && CallCount == 0)
            {
                IsRecursive = isRecursive;
                CallCount++;
            }
        }

    }

    /// <summary>
    /// contains information about time duration of a method without context
    /// </summary>
    public class ParentCallDuration : MethodCallDuration
    {

        public ParentCallDuration(string parentClass, string parentMethod) : base(parentClass, parentMethod)
        {
        }
    }




    /// <summary>
    /// Holds list of calls by same parent/child (parent is context) with the same context
    /// </summary>
    public class MethodCallDurations : Dictionary<long, MethodCallDuration>
    {
        /// <summary>
        /// Keys each item by the same hash key as ClassMethodKey. Dictionary.Add throws
        /// ArgumentException when an entry for that class and method already exists.
        /// </summary>
        public void Add(MethodCallDuration item)
        {
            long key = MethodCallDuration.getClassMethodKey(item.ClassName, item.MethodName);
            base.Add(key, item);
        }

        /// <summary>
        /// Returns a new collection holding up to count entries with the largest total duration; a
        /// count above Count returns them all.
        /// </summary>
        public MethodCallDurations GetTop(int count)
        {
            MethodCallDurations items = new MethodCallDurations();
            var sortedItems = new MethodCallDuration[this.Count];
            this.Values.CopyTo(sortedItems, 0);
            // Array covariance makes this the same array viewed as CallDuration[], so sorting it
            // also reorders sortedItems, which is read below.
            var sortedItems2 = sortedItems as CallDuration[]; //nelze setridit promennou s typem MethodCallDuration, jen CallDuration

            Array.Sort<CallDuration>(sortedItems2, CallDuration.compareByDuration);


            for (int i = 0; i < Math.Min(Count, count); i++)
            {
                var item = sortedItems[i];
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Looks up the recomputed hash key, so it finds entries stored through Add or under any
        /// key built the same way.
        /// </summary>
        public bool Contains(string className, string methodName)
        {
            var key = MethodCallDuration.getClassMethodKey(className, methodName);
            return this.ContainsKey(key);
        }

        /// <summary>
        /// get specific item wit class and method name, or null if not exist
        /// </summary>
        /// <param name="className"></param>
        /// <param name="methodName"></param>
        /// <returns>item or null</returns>
        public MethodCallDuration getItem(string className, string methodName)
        {
            if (this.Contains(className, methodName))
            {
                var key = MethodCallDuration.getClassMethodKey(className, methodName);
                return this[key];
            }
            else
                return null;
        }

        /// <summary>
        /// Returns a snapshot list; changing it does not change the dictionary.
        /// </summary>
        public List<MethodCallDuration> GetItems()
        {
            List<MethodCallDuration> newList = new List<MethodCallDuration>(this.Values);
            return newList;
        }
    }

    public class ParentCallDurations : MethodCallDurations
    {
        /// <summary>
        /// Hides the base indexer only when accessed through ParentCallDurations. Entries that are
        /// not ParentCallDuration come back as null, while a missing key still throws
        /// KeyNotFoundException from the base indexer.
        /// </summary>
        public new ParentCallDuration this[long key]
        {
            get
            {
                return base[key] as ParentCallDuration;
            }
        }
    }



    /// <summary>
    /// contains information about time duration of a method with context
    /// </summary>
    public class FullMethodCallDuration : MethodCallDuration
    {

        public FullMethodCallDuration(string className, string methodName) : base(className, methodName)
        {
        }


        /// <summary>
        /// Takes a precomputed key so the entry does not rehash the names; UpdateDuration passes
        /// the RunItem's key here.
        /// </summary>
        public FullMethodCallDuration(string className, string methodName, long classMethodKey) : base(className, methodName)
        {
            _classMethodKey = classMethodKey;
        }


        internal void AddRun(RunItem runItem, RunItem parentRun, bool isRecursive)
        {
            var elapsedTime = runItem.Elapsed;

            base.AddRun(runItem, isRecursive);
        }

        public override string ToString()
        {
            string ret = string.Empty;
            ret = base.ToString() + "\t";

            return ret;
        }

        private static string getClassMethodKey(RunItem runItem)
        {
            return getClassMethodKey(runItem.ClassName, runItem.MethodName);
        }

        /// <summary>
        /// Builds a string key by joining the names with "$$"; it is separate from the long key
        /// used by the dictionaries.
        /// </summary>
        private static string getClassMethodKey(string className, string methodName)
        {
            return className + "$$" + methodName;
        }
    }



    /// <summary>
    /// single profiling point start time, end time, parent run item (caller), context
    /// </summary>
    internal class RunItem
    {
        /// <summary>
        /// True while the pause stopwatch runs, that is, while a nested run is open above this one.
        /// </summary>
        internal bool isPause;
        private System.Diagnostics.Stopwatch stopWatch;
        private System.Diagnostics.Stopwatch pauseStopWatch;
        private string _classMethodName;
        public DateTime StopTime = DateTime.MinValue;
        private long _classMethodKey = 0;

        public RunItem(long runId, Stopwatch stopWatch, string className, string methodName, string contextData)
        {
            RunID = runId;
            this.stopWatch = stopWatch;
            isPause = false;
            ClassName = className;
            MethodName = methodName;
            ContextData = contextData;
        }

        public long RunID { get; private set; }

        public string MethodName { get; private set; }

        public string ClassName { get; private set; }

        public string ContextData { get; private set; }

        public TimeSpan PauseDuration
        {
            get
            {
                if (pauseStopWatch == null) return new TimeSpan(0);
                else
                    return pauseStopWatch.Elapsed;
            }
        }

        /// <summary>
        /// Returns raw Stopwatch ticks in Stopwatch.Frequency units, not the 100 ns TimeSpan ticks
        /// of PauseDuration.
        /// </summary>
        public long PauseTicks
        {
            get
            {
                if (pauseStopWatch == null) return 0;
                else
                    return pauseStopWatch.ElapsedTicks;
            }
        }

        /// <summary>
        /// The pause stopwatch is created for the first nested run and restarted for later ones, so
        /// PauseDuration sums the time of all children. A second call while already paused does
        /// nothing.
        /// </summary>
        public void PauseStart()
        {
            if (!isPause)
            {
                isPause = true;
                if (pauseStopWatch == null)
                    pauseStopWatch = Stopwatch.StartNew();
                else
                    pauseStopWatch.Start();
            }
        }

        public void PauseStop()
        {
            if (isPause)
            {
                pauseStopWatch.Stop();
                isPause = false;
            }
        }

        internal void Stop()
        {
            stopWatch.Stop();
        }

        public TimeSpan Elapsed { get { return stopWatch.Elapsed; } }

        private long getClassMethodKey()
        {
            long key = ProfilerDurations.MakeLong(ClassName.GetHashCode(), MethodName.GetHashCode());
            return key;
        }

        /// <summary>
        /// Built from the same hashes as MethodCallDuration.getClassMethodKey, so a run's key
        /// matches the stored entry for the same names; 0 again means not yet computed.
        /// </summary>
        public long ClassMethodKey
        {
            get {
                if (_classMethodKey == 0) _classMethodKey = getClassMethodKey();
                return _classMethodKey;
            }
        }


        /// <summary>
        /// Built once and cached.
        /// </summary>
        public string ClassMethodName
        {
            get {
                if (_classMethodName == null) _classMethodName = ClassName + "." + MethodName;
                return _classMethodName;
            }
        }

        /// <summary>
        /// Returns Stopwatch.Frequency units, unlike the TimeSpan ticks of Elapsed.
        /// </summary>
        public long ElapsedTicks
        {
            get
            {
                return stopWatch.ElapsedTicks;
            }
        }

    }




    /// <summary>
    /// Per-thread collector: the dictionary itself maps class and method keys to totals, while
    /// startedRuns, runStack, callStack and callStackTable track runs still open. runStack and
    /// callStack are plain lists with no locking in this class.
    /// </summary>
    internal class ProfilerDurations : ConcurrentDictionary<long, FullMethodCallDuration>
    {
        public ProfilerDurations()
        {
            startedRuns = new ConcurrentDictionary<long, RunItem>();
            runStack = new List<RunItem>();
            callStack = new List<long>();
            callStackTable = new ConcurrentDictionary<long, int>();     
        }



        private static object _locker = new object();
        /// <summary>
        /// Static, so run ids keep increasing across all collectors. The first id is 1, which
        /// leaves 0 free as Start's inactive result.
        /// </summary>
        private static long _lastRunID = 0;

        public long NewRunID()
        {
            _lastRunID++;
            return _lastRunID;
        }

        public int ThreadID {get;set;}

        private bool active = false;

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }
        /// <summary>
        /// start profiling for class and method name
        /// </summary>
        /// <returns>Run ID to stop profiling for this call</returns>
        public long Start(string className, string methodName, string contextData)
        {
            // Returns 0 without recording when inactive; Stop(0) then finds no run.
            if (!active)
                return 0;

            // Pausing the current top run before the new one starts keeps the child's time out of
            // the parent's inner duration.
            var lastRunItem = getLastRunStackItem();
            if (lastRunItem != null)
                lastRunItem.PauseStart();

            var runID = NewRunID();
            var stopWatch = Stopwatch.StartNew();

            RunItem newItem = new RunItem(runID, stopWatch, className, methodName, contextData);
            // Stored by id so Stop can find the run; pushing it onto the stacks also raises the
            // method's open-run count used for recursion checks.
            startedRuns.TryAdd(runID, newItem);
            addCallStack(newItem);
            return runID;
        }

        internal RunMeasurement Measure(string className, string methodName)
        {
            return Measure(className, methodName, null);
        }

        internal RunMeasurement Measure(string className, string methodName, string contextData)
        {
            // Returns null when inactive; a using statement accepts a null resource, so callers
            // need no separate check.
            if (!active)
                return null;

            long runID = Start( className, methodName, contextData);
            var ms = new RunMeasurement(runID, this, className, methodName);
            return ms;
        }

        public void Stop(long runID)
        {
            // The pop below removes the top of the stack, which need not be the entry for runID.
            // Runs must therefore stop in the reverse of their start order, as nested using blocks
            // do.
            if (startedRuns.ContainsKey(runID))
            {
                RunItem runItem = startedRuns[runID];
                runItem.Stop();

                removeFromCallStack();
                // After the pop, the top is the caller's run. Stopping its pause stopwatch makes
                // its remaining time count as its own again.
                var parentRun = getLastRunStackItem();
                if (parentRun != null)
                    parentRun.PauseStop();

                // Recursion is judged after the pop. For A calling A, the inner stop still finds
                // the outer A open and counts as recursive, while the outer stop finds none and
                // counts as a normal call.
                UpdateDuration(runItem, parentRun);

                RunItem removedRun;
                startedRuns.TryRemove(runID, out removedRun);
            }
        }

        public override string ToString()
        {
            string ret = string.Empty;

            foreach (var key in this.Keys)
            {
                string name = this[key].ClassName + "." + this[key].MethodName;
                // Appending 50 spaces and taking 30 characters gives a fixed 30-character name
                // column and cuts longer names.
                ret += (name + new string(' ', 50)).Substring(0, 30) + ": \t" + this[key].ToString() + "\n";
            }
            return ret;
        }

        /// <summary>
        /// Resets the totals and every open-run structure. A later Stop for a run started before
        /// the reset finds no id and does nothing.
        /// </summary>
        public void Clear()
        {
            base.Clear();
            startedRuns.Clear();
            callStack.Clear();
            callStackTable.Clear();
            runStack.Clear();
        }

        /// <summary>
        /// For example, left 1 and right -1 give 0x00000001FFFFFFFF. Without the uint cast, -1
        /// would sign-extend to all ones and overwrite the upper half.
        /// </summary>
        public static long MakeLong(int left, int right)
        {
            //implicit conversion of left to a long
            long res = left;

            //shift the bits to the left, 32 positions
            res <<= 32;

            //combine the bits on the right with the previous values
            res |= (uint)right;  //cast to uint to avoid sign extension of negative ints

            return res;
        }

        /// <summary>
        /// Finds the entry for the run's key or creates one built with that same key, so later
        /// lookups match it.
        /// </summary>
        private void UpdateDuration(RunItem runItem, RunItem parentRun)
        {
            FullMethodCallDuration parentItem = null;
            if (!this.TryGetValue(runItem.ClassMethodKey, out parentItem))
            {
                parentItem = new FullMethodCallDuration(runItem.ClassName, runItem.MethodName, runItem.ClassMethodKey);
                this.TryAdd(runItem.ClassMethodKey, parentItem);
            }

            bool isRecursive = isInStack(runItem.ClassMethodKey);

            parentItem.AddRun(runItem, parentRun, isRecursive);
        }

        private RunItem getLastRunStackItem()
        {
            if (runStack.Count > 0)
                return runStack[runStack.Count - 1];
            else
                return null;
        }


        ConcurrentDictionary<long, RunItem> startedRuns;
        List<RunItem> runStack;
        List<long> callStack;
        ConcurrentDictionary<long, int> callStackTable;

        private void addCallStack(RunItem runItem)
        {

            // callStack and runStack grow in step, while callStackTable counts open runs per key;
            // starting A, B, then A again gives A=2 and B=1.
            callStack.Add(runItem.ClassMethodKey);
            runStack.Add(runItem);
            if (!callStackTable.ContainsKey(runItem.ClassMethodKey))
                callStackTable.TryAdd(runItem.ClassMethodKey, 1);
            else
            {
                callStackTable[runItem.ClassMethodKey]++;
            }
        }

        /// <summary>
        /// Pops both stacks and lowers the key's count, removing the key at zero so that isInStack
        /// reports false once no run of that method is open.
        /// </summary>
        private void removeFromCallStack()
        {
            if (callStack.Count > 0)
            {
                long key = callStack[callStack.Count - 1];
                callStack.RemoveAt(callStack.Count - 1);
                if (callStackTable.ContainsKey(key))
                {
                    int callStackCount = callStackTable[key] - 1;
                    if (callStackCount <= 0)
                    {
                        int tableNull;
                        callStackTable.TryRemove(key, out tableNull);
                    }
                    else
                        callStackTable[key] = callStackCount;
                }
                if (runStack.Count > 0)
                    runStack.RemoveAt(runStack.Count - 1);
            }
        }

        private bool isInStack(long classMethodKey)
        {
            return callStackTable.ContainsKey(classMethodKey);
        }
    }




}
