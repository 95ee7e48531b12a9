/*
 * Runs cache shrink work in the background. ShrinkTasks is a locked FIFO queue holding either
 * default score-based shrinks, which a flag refuses while one is pending, or removals by object
 * type and ID. ShrinkBase owns the queue and starts a worker thread that drains it, hands each
 * task to the abstract DoShrinkTask, then calls the task's end callback. When the queue runs dry
 * the worker clears its own reference; Start watches for a worker in that state before starting a
 * new one. While a worker runs, ShrinkBase is registered with the ASP.NET hosting environment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.Misc.Cache
{
    /// <summary>Threadsafe seznam úloh odmazávání</summary>
    public class ShrinkTasks
    {
        /// <summary>
        /// Guards both _tasks and _EmptyTasksListStateInGetMethod, so the worker's empty-queue
        /// signal and the queue contents change together.
        /// </summary>
        private object _tasksLock = new object();

        public enum ShrinkTaskType
        {
            /// <summary>Na základě scorů se uvolňují položky</summary>
            DefaultShrink = 0,
            /// <summary>Uvolňí se položky podle obsahu zadaných objektTypes a xxxID</summary>
            DeleteTypeAndXxxID = 1,
        }

        /// <summary>
        /// One unit of shrink work. ObjectTypes, XxxID and WhereXxxId are filled only for
        /// DeleteTypeAndXxxID tasks and stay unset for default shrinks.
        /// </summary>
        public class ShrinkTask
        {
            public ShrinkTask(ShrinkTaskType type, LockHashTables items, OnEndAction delOnEndAction, object o)
            {
                Type = type;
                CacheItems = items;
                if (delOnEndAction != null)
                    DelegateOnEndAction = new OnEndAction(delOnEndAction);
                else
                    DelegateOnEndAction = null;
                OnEndActionObject = o;
            }

            public static ShrinkTask CreateDefaultShrinkTask(LockHashTables Items)
            {
                return new ShrinkTask(ShrinkTaskType.DefaultShrink, Items, null, null);
            }

            public ShrinkTaskType Type { get; private set; }
            public LockHashTables CacheItems { get; private set; }
            /// <summary>Delegát, který se vykoná po odmazání.</summary>
            public OnEndAction DelegateOnEndAction { get; private set; }
            /// <summary>Objekt pro uživate, který se předá do DelegateOnEndAction</summary>
            public object OnEndActionObject { get; private set; }
            public string[] ObjectTypes { get; set; }
            public string XxxID { get; set; }
            /// <summary>Na čem se z CacheItem provadí porovnávání se zadaným XxxID</summary>
            public CacheItem.WhereIDCompareFromCacheItem WhereXxxId { get; set; }
        }

        /// <summary>Seznam tasků</summary>
        private List<ShrinkTask> _tasks = new List<ShrinkTask>();

        /// <summary>Flag, ze DefaultShrinkTask prave je vkladan do seznamu nebo probiha</summary>
        private LockBool _defaultShrinkTaskIsIncludedOrperformed = new LockBool(false);

        /// <summary>
        /// True from the moment GetSchrinkTask finds the queue empty until a task is taken or the
        /// flag is reset before a new thread starts.
        /// </summary>
        private bool _EmptyTasksListStateInGetMethod = false;

        #region === Functions ===

        public bool AddDefaultShrinkTask(LockHashTables Items)
        {
            ShrinkTask task = ShrinkTask.CreateDefaultShrinkTask(Items);

            // The flag is set when a default task is queued and cleared by the worker after that
            // task ends. Requests made in between return false and start no thread.
            if (!_defaultShrinkTaskIsIncludedOrperformed.Bool)
            {
                lock (_tasksLock)
                {
                    _tasks.Add(task);
                    _defaultShrinkTaskIsIncludedOrperformed.Bool = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>Do seznamu tasků přidá task hledání položek podle objectType[] a XXXid</summary>
        public bool AddRemoveAllByObjectTypesAndXxxIDTask(LockHashTables items, string[] objectTypes, string xxxID, CacheItem.WhereIDCompareFromCacheItem whereXxxId, OnEndAction delOnEndAction, object o)
        {
            // These tasks are queued with no duplicate check, and the method always returns true,
            // so the caller always tries to start the worker.
            ShrinkTask task = new ShrinkTask(ShrinkTaskType.DeleteTypeAndXxxID, items, delOnEndAction, o);
            task.ObjectTypes = objectTypes;
            task.XxxID = xxxID;
            task.WhereXxxId = whereXxxId;

            lock (_tasksLock)
            {
                _tasks.Add(task);
            }
            return true;
        }

        /// <summary>Vrátí další task ke zpracování</summary>
        public ShrinkTask GetSchrinkTask()
        {
            lock (_tasksLock)
            {
                // Tasks come out in the order they were added.
                if (_tasks.Count > 0)
                {
                    ShrinkTask task = _tasks[0];
                    _tasks.RemoveAt(0);
                    _EmptyTasksListStateInGetMethod = false;
                    return task;
                }
                else
                {
                    // Records that the worker found nothing to do; Start reads this to tell a
                    // thread that is about to exit from one that is still working.
                    _EmptyTasksListStateInGetMethod = true;
                    return null;
                }
            }
        }

        /// <summary>DefaultShrinkTask prave není vkladan do seznamu nebo probíhá</summary>
        public void SetDefaultSchrinkTaskIsNotIncludedOrperformed()
        {
            _defaultShrinkTaskIsIncludedOrperformed.Bool = false;
        }
        #endregion

        #region === Properties ===

        /// <summary>Indikátor o stavu prázdnosti seznamu tasků po posledním "GetSchrinkTask()"</summary>
        public bool EmptyTasksListStateInGetMethod
        {
            get
            {
                lock (_tasksLock)
                {
                    return _EmptyTasksListStateInGetMethod;
                }
            }
        }

        /// <summary>"False" do indikátoru o stavu prázdnosti seznamu tasků po posledním "GetSchrinkTask()"</summary>
        public void ResetEmptyTasksListStateInGetMethod()
        {
            lock (_tasksLock)
            {
                _EmptyTasksListStateInGetMethod = false;
            }
        }

        #endregion
    }

    /// <summary>
    /// Pairs a cache key with its shrink score. DefaultTask expects the sorted score list to hold
    /// these and removes items from its start.
    /// </summary>
    public class ShrinkCacheItemInfo
    {
        private string key;
        private int score;

        public ShrinkCacheItemInfo(string key, int score)
        {
            this.key = key;
            this.score = score;
        }

        public string Key
        {
            get { return key; }
        }

        public int Score
        {
            get { return score; }
        }
    }

    /// <summary>
    /// Orders ShrinkCacheItemInfo by ascending Score, with equal scores comparing as 0; any other
    /// object type makes the cast throw.
    /// </summary>
    internal class ShrinkCacheScoreComparer : IComparer
    {
        int IComparer.Compare(object x, object y)
        {
            if (((ShrinkCacheItemInfo)x).Score == ((ShrinkCacheItemInfo)y).Score) return 0;
            else if (((ShrinkCacheItemInfo)x).Score > ((ShrinkCacheItemInfo)y).Score) return 1;
            else return -1;
        }
    }

    /// <summary>
    /// Base for shrink workers: keeps the dependencies given to the constructor and passes them,
    /// together with a stop check, into DoShrinkTask for each queued task.
    /// </summary>
    internal abstract class ShrinkBase : IRegisteredObject
    {

        public ShrinkBase(CacheSharedObjects sharedObjects, CacheSettings settings, ShrinkTaskCoreBase.d_CountItems countItems,
            ShrinkTaskCoreBase.d_RemoveCacheItem removeItem, ShrinkTaskCoreBase.d_GetCopyKeysByType copyKeysByType)
        {
            this._sharedObjects = sharedObjects;
            this._settings = settings;
            this._countItems = countItems;
            this._removeItem = removeItem;
            this._copyKeysByType = copyKeysByType;
        }

        /// <summary>
        /// Definuje mazací logiku, která je odlišná pro každou zděděnou třídu
        /// </summary>
        public abstract bool DoShrinkTask(ShrinkTasks.ShrinkTask ShrinkTask,
            CacheSharedObjects SharedObjects, CacheSettings Settings,
            ShrinkTaskCoreBase.d_CountItems CountItems, ShrinkTaskCoreBase.d_RemoveCacheItem removeItem,
            ShrinkTaskCoreBase.d_Stopped Stopped, ShrinkTaskCoreBase.d_GetCopyKeysByType CopyKeysByType);

        /// <summary>
        /// Guards _shrinkThread between Start, Stop and the worker's final cleanup.
        /// </summary>
        private object _shrinkLock = new object();
        private Thread _shrinkThread = null;
        /// <summary>
        /// Set by Stop and cleared only by Reset. While it is set, no new worker starts and running
        /// tasks see Stopped() return true.
        /// </summary>
        private LockBool _stoped = new LockBool(false);
        private CacheSharedObjects _sharedObjects = null;
        private CacheSettings _settings = null;
        private ShrinkTaskCoreBase.d_CountItems _countItems = null;
        private ShrinkTaskCoreBase.d_RemoveCacheItem _removeItem = null;
        private ShrinkTaskCoreBase.d_GetCopyKeysByType _copyKeysByType = null;

        private ShrinkTasks _shrinkTasks = new ShrinkTasks();

        private bool Stoped
        {
            get { return _stoped.Bool; }
            set { _stoped.Bool = value; }
        }

        /// <summary>
        /// A thread is started only when the default task was actually queued; a refused request
        /// leaves running work alone.
        /// </summary>
        public void AddDefaultShrinkTask(LockHashTables items)
        {
            if (_shrinkTasks.AddDefaultShrinkTask(items))
            {
                StartShrinkThread();
            }
        }

        public void AddRemoveAllByObjectTypesAndXxxIDTask(LockHashTables items, string[] objectTypes, string xxxID, CacheItem.WhereIDCompareFromCacheItem whereXxxId, OnEndAction delOnEndAction, object o)
        {
            if(_shrinkTasks.AddRemoveAllByObjectTypesAndXxxIDTask(items, objectTypes, xxxID, whereXxxId, delOnEndAction, o))
            {
                StartShrinkThread();
            }
        }

        private object _shrinkStartLock = new object();
        private void StartShrinkThread()
        {
            bool lockTaken = false;
            try
            {
                // Spousteni vlakna smi probihat vzdy jen jednou soucasne
                Monitor.TryEnter(_shrinkStartLock, 0, ref lockTaken);
                // With a zero timeout, a caller that finds another start in progress returns at
                // once without starting anything; its task stays queued.
                if (lockTaken)
                {
                    Start();
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_shrinkStartLock);
                }
            }
        }

        private void Start()
        {
            // While a thread exists but has already reported an empty queue, it is about to clear
            // _shrinkThread and exit, so the loop yields with Sleep(0) and checks again. Once the
            // reference is null, a fresh thread is started. A thread that is still working is left
            // alone, since it keeps taking tasks from the queue.
            bool shrinkThreadIsNull = false;
            bool shrinkThreadIsUnFinishing;
            do
            {
                shrinkThreadIsUnFinishing = false;
                lock (_shrinkLock)
                {
                    if (_shrinkThread == null)
                    {
                        shrinkThreadIsNull = true;
                    }
                    else
                    {
                        // vlakno pracuje, ale muze se stat, ze je dokoncena polozka GetSchrinkTask, ale z jakehokoliv duvodu je vlakno neuvolneno
                        if (_shrinkTasks.EmptyTasksListStateInGetMethod)
                        {
                            shrinkThreadIsUnFinishing = true;
                        }
                    }
                }
                if (shrinkThreadIsUnFinishing) Thread.Sleep(0);

            } while (shrinkThreadIsUnFinishing);

            if (shrinkThreadIsNull)
            {
                // No thread is started after Stop until Reset clears the flag.
                if (!Stoped)
                {
                    // Registration happens before the thread exists; the worker's finally block
                    // unregisters.
                    WorkStarted();
                    _shrinkThread = new Thread(ShrinkTask);
                    if (Stoped)
                    {
                        // tohle by nemelo nastat, muze to zpusobit jen soubezne volani Stop.
                        // Presto to je osetreno, aby se zabranilo zbytecnemu nabehnuti vlakna ktere uz se neda vypnout
                        try { _shrinkThread.Abort(); }
                        catch { }
                    }
                    else
                    {
                        // This is cleared before Start so that the old thread's empty state is not
                        // taken for the new one, and the new thread's own empty state is not hidden.
                        _shrinkTasks.ResetEmptyTasksListStateInGetMethod();
                        // The queue is passed as the thread argument; ShrinkTask checks its type
                        // before using it.
                        _shrinkThread.Start(_shrinkTasks);
                    }
                }
            }
        }

        /// <summary>
        /// The flag is set first, so a running task ends at its next Stopped() check. With
        /// immediate false, the worker gets up to 5000 ms to finish before it is aborted. If no
        /// worker is running, nothing more happens.
        /// </summary>
        public void Stop(bool immediate)
        {
            Stoped = true;
            Thread runThread = null;
            lock (_shrinkLock)
            {
                if (_shrinkThread != null)
                {
                    runThread = _shrinkThread;
                }
            }

            if (runThread != null)
            {
                if (immediate)
                {
                    try { runThread.Abort(); }
                    catch { }
                }
                else
                {
                    if (!runThread.Join(5000))
                    {
                        try { runThread.Abort(); }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the stop flag and forgets the thread reference, so the next added task can start
        /// a new worker.
        /// </summary>
        public void Reset()
        {
            Stoped = false;
            _shrinkThread = null;
        }

        private void WorkStarted()
        {
            HostingEnvironment.RegisterObject(this);
        }

        private void WorkFinished()
        {
            HostingEnvironment.UnregisterObject(this);
        }

        /// <summary>
        /// Worker body: takes tasks until GetSchrinkTask returns null, then exits. The finally
        /// block runs even after an abort or an exception, so the thread reference is cleared and
        /// the object is unregistered.
        /// </summary>
        private void ShrinkTask(object o)
        {
            try
            {
                if (o != null && o is ShrinkTasks)
                {
                    // Pracovní cyklus
                    ShrinkTasks shrinkTasks = o as ShrinkTasks;
                    bool allTasksFinishing = false;

                    do                     {
                        ShrinkTasks.ShrinkTask oneShrinkTask = shrinkTasks.GetSchrinkTask();
                        if (oneShrinkTask != null)
                        {
                            bool bOk;
                            try
                            { 
                                
                                // An exception from DoShrinkTask is reported to the callback as
                                // failure (bOk false) and does not end the loop.
                                bOk = DoShrinkTask(
                                        oneShrinkTask,
                                        _sharedObjects,
                                        _settings,
                                        _countItems,
                                        _removeItem,
                                        new ShrinkTaskCoreBase.d_Stopped(
                                            delegate
                                            {
                                                // Read on every call, so a Stop made during a long
                                                // task is seen at that task's next check.
                                                return Stoped;
                                            }
                                        ),
                                        _copyKeysByType);
                             }
                            catch
                            {
                                bOk = false;
                            }

                            // Cleared only after the default task has finished, so default
                            // requests made while it runs are refused rather than queued.
                            if (oneShrinkTask.Type == ShrinkTasks.ShrinkTaskType.DefaultShrink) shrinkTasks.SetDefaultSchrinkTaskIsNotIncludedOrperformed();

                            if (oneShrinkTask.DelegateOnEndAction != null)
                            {
                                try
                                {
                                    // The callback receives the task's result and the object given
                                    // when the task was added; any exception it throws is ignored.
                                    oneShrinkTask.DelegateOnEndAction(bOk, oneShrinkTask.OnEndActionObject);
                                }
                                catch { }
                            }
                        }
                        else
                        {
                            allTasksFinishing = true;
                        }
                    }
                    while (!allTasksFinishing);
                }
            }
            finally
            {
                // Both steps happen under _shrinkLock, which Start also takes to read
                // _shrinkThread, so Start sees either a live reference or a cleared and
                // unregistered worker.
                lock (_shrinkLock)
                {
                    _shrinkThread = null;
                    WorkFinished();
                }
            }
        }
    }

    /// <summary>
    /// Static shrink routines, plus the delegate types through which they reach the owning cache.
    /// </summary>
    internal class ShrinkTaskCoreBase
    {
        public delegate List<string> d_GetCopyKeysByType(int hashType);
        public delegate long d_CountItems();
        public delegate ArrayList d_GetSortedScoreArayList(System.Collections.Hashtable items, int ShrinkPriorityWeightItem, int ShrinkUsageWeightItem);
        /// <summary>
        /// timeout is passed by reference, so whatever the remover stores in it carries into the
        /// next removal of the same loop.
        /// </summary>
        public delegate bool d_RemoveCacheItem(string key, ref int timeout, CacheTracer tracer);
        public delegate bool d_Stopped();

        /// <summary>Odmazání položek podle scorů</summary>
        /// <returns>FALSE když se nepracovalo, jinak TRUE<br />Default je TRUE</returns>
        public static bool DefaultTask
            (CacheSharedObjects SharedObjects, CacheSettings Settings, CacheTracer tracer,
            d_CountItems CountItems, d_RemoveCacheItem RemoveItem, d_Stopped Stopped, LockHashTables Items,
            d_GetSortedScoreArayList GetSortedScoreArayList)
        {
            // CacheCurrentStateAndStatistics must be set, as it is on objects from the
            // Create...SharedObjects methods.
            SharedObjects.CacheCurrentStateAndStatistics.SuccessToTracer(tracer);

            if (!Settings.CacheEnabled.Bool)
            {
                tracer.Add("Finish ShrinkTask (not enabled)");
                return false;
            }

            // Shrink time and counter are recorded only when the cache is enabled.
            SharedObjects.CacheCurrentStateAndStatistics.LastTimeShrinkCache.DateTime = DateTime.Now;
            SharedObjects.CacheCurrentStateAndStatistics.ShrinkCounter.Inc();

            /***********************************************
             * Odstraní se položky s prošlou platností
             */

            Hashtable hcopy = Items.Clone();

            // Maximalni timeout pro vsechny 
            int maxHoleTimeout = hcopy.Count * Settings.RemoveFactor / 100;
            // Example of the removal quota and shared timeout: 2500 items with RemoveFactor 10
            // give a quota of 250 (integer division). With TimeoutLockRemove 20 the timeout is
            // 5000 ms; with TimeoutLockRemove -1 it is -250.
            int timeoutloop = maxHoleTimeout * Settings.TimeoutLockRemove;

            // Gathers keys whose InvalidateTime has passed, or that have at least one subset
            // marked ToDelete whose delete time has passed; one such subset is enough. The scan
            // runs on a clone of the table.
            ArrayList permantsNonExpiresOrSilidingWithSubsets = new ArrayList(hcopy.Count);

            foreach (string key in hcopy.Keys)
            {
                CacheItem cItem = (CacheItem)hcopy[key];
                if (cItem != null)
                {
                    if (cItem.InvalidateTime.DateTime < DateTime.Now)
                    {
                        permantsNonExpiresOrSilidingWithSubsets.Add(key);                        
                    }
                    else
                    {
                        if (cItem.SubsetList != null)
                        {
                            foreach (CacheItemSubset c in cItem.SubsetList)
                            {
                                if (c.ToDelete && DateTime.Now > c.DateTimeToDelete)
                                {
                                    permantsNonExpiresOrSilidingWithSubsets.Add(key);
                                    break;

                                }
                            }
                        }
                    }
                }
            }

            // Stopped() is checked at the 1st, 101st, 201st and later items in steps of 100. Each
            // key is dropped from the clone so the score pass cannot pick it again. Each
            // successful removal uses up one quota slot: 40 removed from a quota of 250 leaves
            // 210.
            for (int i = 0; i < permantsNonExpiresOrSilidingWithSubsets.Count; i++)
            {
                if (i % 100 == 0 && Stopped())
                {
                    return false;
                }

                hcopy.Remove(permantsNonExpiresOrSilidingWithSubsets[i]);

                if (RemoveItem((string)permantsNonExpiresOrSilidingWithSubsets[i], ref timeoutloop, tracer)) maxHoleTimeout--;
            }
            permantsNonExpiresOrSilidingWithSubsets = null;

            // Omezi se čistění podle CountItems meodou CountItems
            if (!(Settings.MaxCountItem <= 0 || CountItems() >= Settings.MaxCountItem) || !Settings.CacheEnabled.Bool)
            {
                // Reached when MaxCountItem is positive and CountItems() is below it, or when the
                // cache was disabled during the expiry pass. Example: MaxCountItem 25000 with
                // 24000 items ends here. With 26000 items, or with MaxCountItem 0 or less, the
                // score pass runs.
                tracer.Add("Finish ShrinkTask (shrink not needed)");
                return true;
            }
            
            /***********************************************
             * vybírají se položky, které se mají mazat, podle scorů
             */

            ArrayList scoreItems = GetSortedScoreArayList(hcopy, Settings.ShrinkPriorityWeightItem, Settings.ShrinkUsageWeightItem);            
            // Removes items from the start of the sorted list until the remaining quota is used,
            // and failed removals still count toward it. A quota of 0 or less removes nothing,
            // e.g. 5 items at RemoveFactor 10 give 0.
            for (int i = 0; i < maxHoleTimeout && i < scoreItems.Count; i++)
            {
                if (i % 100 == 0 && Stopped())
                {
                    return false;
                }
                RemoveItem(((ShrinkCacheItemInfo)scoreItems[i]).Key, ref timeoutloop, tracer);
            }
            return true;
        }

        /// <summary>Odmazání položek typů objectTypes s xxxID</summary>
        /// <remarks>Pomalé jestli se procházejí všechny či nikoliv</remarks>
        public static bool DeleteTypeAndXXXTask
            (CacheSharedObjects SharedObjects, CacheSettings Settings, CacheTracer tracer,
            d_CountItems CountItems, d_RemoveCacheItem RemoveItem, d_Stopped Stopped, LockHashTables Items, d_GetCopyKeysByType CopyKeysByType,
            string[] objectTypes, string xxxID, CacheItem.WhereIDCompareFromCacheItem whereXxxId)
        {
            // Unlike DefaultTask, this routine updates no statistics and does not look at expiry.
            if (!Settings.CacheEnabled.Bool)
            {
                tracer.Add("Finish ShrinkTask (not enabled)");
                return false;
            }

            Hashtable hcopy = Items.Clone();
            ArrayList permantsNonExpiresOrSilidingWithSubsets = new ArrayList(hcopy.Count);

            // Only items whose stored ID or owner ID equals this hash match. A null xxxID throws
            // here; the worker loop catches it and reports failure.
            int valueXxxId = xxxID.GetHashCode();   // string nelze porovnavat, protoze se v DB uklada jako int

            foreach (string objectType in objectTypes)
            {
                tracer.Add("  RemoveAllByObjectTypeAndxxxID (" + objectType + ", " + xxxID + ")");

                int objectTypeHashCode = objectType.GetHashCode();

                List<string> copyKeys;
                // When the cache keeps a key list for this type hash, only those keys are checked.
                // Otherwise every key in the clone is scanned and filtered by ObjectType. Listed
                // keys that are missing from the clone are skipped.
                if((copyKeys = CopyKeysByType(objectTypeHashCode)) != null)
                {
                    foreach (string key in copyKeys)
                    {
                        CacheItem cItem = (CacheItem)hcopy[key];
                        if (cItem != null )
                        {
                            bool cacheItemIdHelled = false;
                            // None matches every item of the type; an enum value not listed here
                            // leaves the item unmatched.
                            switch (whereXxxId)
                            {
                                case CacheItem.WhereIDCompareFromCacheItem.None:
                                    cacheItemIdHelled = true;
                                    break;
                                case CacheItem.WhereIDCompareFromCacheItem.IdCacheItem:
                                    cacheItemIdHelled = cItem.ID == valueXxxId;
                                    break;
                                case CacheItem.WhereIDCompareFromCacheItem.IdOwner:
                                    cacheItemIdHelled = cItem.IDOwner == valueXxxId;
                                    break;
                            }

                            // A key matched under two object types, e.g. a type listed twice, is
                            // added twice, and its removal is attempted twice.
                            if(cacheItemIdHelled) permantsNonExpiresOrSilidingWithSubsets.Add(key);
                        }
                    }
                }
                else
                {
                    foreach (string key in hcopy.Keys)
                    {
                        CacheItem cItem = (CacheItem)hcopy[key];

                        if (cItem != null && cItem.ObjectType == objectTypeHashCode)
                        {
                            bool cacheItemIdHelled = false;
                            switch (whereXxxId)
                            {
                                case CacheItem.WhereIDCompareFromCacheItem.None:
                                    cacheItemIdHelled = true;
                                    break;
                                case CacheItem.WhereIDCompareFromCacheItem.IdCacheItem:
                                    cacheItemIdHelled = cItem.ID == valueXxxId;
                                    break;
                                case CacheItem.WhereIDCompareFromCacheItem.IdOwner:
                                    cacheItemIdHelled = cItem.IDOwner == valueXxxId;
                                    break;
                            }

                            if (cacheItemIdHelled) permantsNonExpiresOrSilidingWithSubsets.Add(key);
                        }
                    }
                }

                // The stop check runs once per object type, after that type's whole scan.
                if (Stopped())
                {
                    return false;
                }
            }
            // Removals here use Int32.MaxValue rather than TimeoutLockRemove.
            int timeout = Int32.MaxValue;
            for (int i = 0; i < permantsNonExpiresOrSilidingWithSubsets.Count; i++)
            {
                if (i % 100 == 0 && Stopped())
                {
                    return false;
                }
                RemoveItem((string)permantsNonExpiresOrSilidingWithSubsets[i], ref timeout, tracer);
            }
            return true;
        }
    }
}
