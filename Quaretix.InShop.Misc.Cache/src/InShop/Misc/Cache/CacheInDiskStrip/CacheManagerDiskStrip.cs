/*
 * Keeps cache entries in an in-memory locked hash table while each entry's payload goes to its own
 * file under a per-instance directory. Files are spread over 50 numbered strip subdirectories per
 * object type. Initialize must run first: it builds the tables, subset manager, shrink helper and
 * strip counters, and picks a fresh directory. AddCacheItem serializes data through
 * DiskStripDataHelper and either updates an existing entry or inserts a new one with a path from
 * CreateFileNameWithPath. GetObject serves data from memory, from weak references or from the
 * file; RemoveCacheItem, which the shrink helper also calls, drops entries and frees strip slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Web.Hosting;

using Quaretix.InShop.Misc.FileLog;

namespace Quaretix.InShop.Misc.Cache.CacheInDiskStrip
{
    /// <summary>
    /// Disk-backed cache manager. The shrink helper reads this instance's item count and calls back
    /// into RemoveCacheItem and GetCopyKeysByType, so it always works on whatever _items and
    /// _countItems hold at call time, including after ReInit.
    /// </summary>
    class CacheManagerDiskStrip : ICacheManager, IDisposable, IClearCacheManager
    {
        /// <summary>
        /// Extension of payload files, appended after the random five-digit suffix chosen in
        /// CreateFileNameWithPath.
        /// </summary>
        public const string C_FileNameExtension = "dat";
        /// <summary>
        /// Extension of the index file next to a payload file; ReadDataFromDisk opens it only for
        /// ranged reads, and RemoveCacheItem builds the same suffix as a literal.
        /// </summary>
        public const string C_IndexNameExtension = "idx";

        // používat pro pevný pruh seznamů souborů
        private const int C_StripCount = 50;
        /// <summary>
        /// One counter per strip index, holding how many live files were assigned to that strip.
        /// CreateFileNameWithPath picks the lowest and DeleteItemFromStrip decrements it. The
        /// indexes are shared by all object types even though each type has its own directory tree.
        /// </summary>
        private LockLong[] _stripCounters;

        CacheSharedObjects _sharedObjects = null;
        CacheSettings _settings = null;
        /// <summary>
        /// Maps cache keys to CacheItemDiskStrip entries; sized from MaxCountItem and
        /// CountItemsInPart.
        /// </summary>
        private LockHashTables _items = null;
        /// <summary>
        /// Number of entries in _items: raised only when a new key is inserted and lowered when one
        /// is removed. It drives the utilization counter and the shrink trigger.
        /// </summary>
        private LockLong _countItems = null;
        /// <summary>
        /// Per-object-type key lists, kept in step with _items only when UseCacheTableTypes is set.
        /// </summary>
        private CacheTableTypes _cTableTypes = null;
        private CacheSubsetManager _cSubsetManager = null;

        private ShrinkDiskStrip _shrink = null;

        /// <summary>
        /// Stays null when RootDirectory is empty, and AddCacheItem then refuses every add.
        /// </summary>
        private string _cacheDirectory = null;

        /// <summary>
        /// Item and add-count limit used by CanClearInstance.
        /// </summary>
        private int C_MAX_ITEMS_FOR_CLEAN = 100;


        /// <summary>
        /// Removes a snapshot of keys on a background thread. It registers with the ASP.NET hosting
        /// environment so that shutdown calls Stop, and unregisters itself when the loop ends for
        /// any reason.
        /// </summary>
        public class DisposeItemsAsync : IRegisteredObject
        {
            private readonly object _lock = new object();
            /// <summary>
            /// Written by Stop and read by the removal loop, both under _lock.
            /// </summary>
            private bool _shuttingDown = false;

            CacheSharedObjects _sharedObjects = null;
            ArrayList _keys = null;
            ShrinkTaskCoreBase.d_RemoveCacheItem _removeItem = null;

            /// <summary>
            /// Starts the work itself; any exception from registering or starting the thread is
            /// swallowed, so the caller never learns whether removal began.
            /// </summary>
            public DisposeItemsAsync(CacheSharedObjects sharedObjects, ArrayList keys, ShrinkTaskCoreBase.d_RemoveCacheItem removeItem)
            {
                try
                {
                    _sharedObjects = sharedObjects;
                    _keys = keys;
                    _removeItem = removeItem;

                    Thread t = new Thread(new ThreadStart(DoDispose));
                    t.IsBackground = true;
                    // Registration happens before the thread starts, so the Unregister in
                    // DoDispose's finally always follows a registration.
                    HostingEnvironment.RegisterObject(this);
                    t.Start();
                }
                catch { }
            }

            /// <summary>
            /// Does not wait for the thread: the flag is checked after each removal, so at most the
            /// removal in progress completes. The immediate argument is not used.
            /// </summary>
            public void Stop(bool immediate)
            {
                lock (_lock)
                {
                    _shuttingDown = true;
                }
            }

            public void DoDispose()
            {
                try
                {
                    CacheTracer tracer = new CacheTracer(_sharedObjects.CacheLogToFile, false);
                    foreach (string key in _keys)
                    {
                        // A fresh budget per key, because timeout is passed by ref to the removal
                        // delegate and may be used up by it.
                        int timeout = 10000;    // at least try to set/remove for 10s
                        _removeItem(key, ref timeout, tracer);

                        lock (_lock)
                        {
                            if (_shuttingDown)
                            {
                                return;
                            }
                        }
                    }
                }
                finally
                {
                    HostingEnvironment.UnregisterObject(this);
                }
            }

        }


        #region ICacheManager Members

        /// <summary>
        /// Leaves every field null; Initialize must be called before any other member.
        /// </summary>
        public CacheManagerDiskStrip()
        { 
        }

        public void Initialize(CacheSharedObjects sharedObjects, CacheSettings cacheSettings)
        {
            _sharedObjects = sharedObjects;
            _settings = cacheSettings;

            _items = new LockHashTables(_settings.MaxCountItem, _settings.CountItemsInPart);
            _countItems = new LockLong();

            _cTableTypes = new CacheTableTypes();
            _cSubsetManager = new CacheSubsetManager();

            // The count is passed as a lambda rather than a value so the shrink helper sees the
            // current counter, even after ReInit replaces it.
            _shrink = new ShrinkDiskStrip(_sharedObjects, _settings,
                delegate() { return _countItems.Long; },
                RemoveCacheItem,
                GetCopyKeysByType
                );

            if (!string.IsNullOrEmpty(_settings.RootDirectory))
            {
                // The directory name comes from local time with a random suffix; the loop retries
                // other suffixes while the path exists, and after 1000 retries keeps the last
                // candidate anyway. No directory is created here; CreateFileNameWithPath creates
                // subdirectories on demand.
                string dirName = DateTime.Now.ToString("yyMMddhhmmss");
                _cacheDirectory = Path.Combine(_settings.RootDirectory, dirName);
                string _cacheDirectory0 = _cacheDirectory;
                _cacheDirectory += "-" + StaticRandom.Rand().ToString();
                int zz = 0;
                while (Directory.Exists(_cacheDirectory))
                {
                    _cacheDirectory = _cacheDirectory0 + "-" + StaticRandom.Rand().ToString();
                    zz++;
                    if (zz > 1000) break;
                }
            }

            // All 50 strips start at zero, so the first add lands in strip 0.
            _stripCounters = new LockLong[C_StripCount];
            for (int i = 0; i < _stripCounters.Length; i++) _stripCounters[i] = new LockLong(0);
        }

        public void ReInit()
        {
            // The item table, the item count and the type table are replaced. The strip counters
            // and directory keep their values.
            _items = new LockHashTables(_settings.MaxCountItem, _settings.CountItemsInPart);
            _countItems = new LockLong();
            _cTableTypes = new CacheTableTypes();
            // Publishes 0% utilization, since the new count is zero, or resets the counter when
            // MaxCountItem is 0.
            UpdateCacheUtilizationCounters();
        }

        /// <summary>
        /// Items must come from these factories: every path that takes a CacheItem runs it through
        /// GetCacheItemDiskStripWithTest, which throws for any other item class.
        /// </summary>
        public CacheItem CreateCacheItem(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID,
                int priority, DateTime invalidateTime, CacheType cacheType, bool randomData)
        {
            return new CacheItemDiskStrip(objectType, id, userID, languageID, userRoleID, userGroupID, sessionID,
                priority, invalidateTime, cacheType, randomData);
        }

        public CacheItem CreateCacheItem(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID,
                int priority, DateTime invalidateTime, CacheType cacheType, bool randomData)
        {
            return new CacheItemDiskStrip(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID,
                priority, invalidateTime, cacheType, randomData);
        }

        public Hashtable GetShallowCopyItems()
        {
            return _items.Clone();
        }

        /// <summary>
        /// Turns the shrink helper's scored list into two parallel arrays in the same order. For
        /// three scored items, both arrays get length 3, and sortedKeys[i] pairs with
        /// sortedScore[i]. Both ref arguments are replaced, not filled.
        /// </summary>
        public void GetSortedScoreArrayListKeys(Hashtable items, ref string[] sortedKeys, ref int[] sortedScore)
        {
            ArrayList scoreItems = _shrink.GetSortedScoreArayList(items, _settings.ShrinkPriorityWeightItem, _settings.ShrinkUsageWeightItem);

            sortedKeys = new string[scoreItems.Count];
            sortedScore = new int[scoreItems.Count];
            int idx = 0;

            foreach (ShrinkCacheItemInfo itemInfo in scoreItems)
            {
                sortedKeys[idx] = itemInfo.Key;
                sortedScore[idx] = itemInfo.Score;
                idx++;
            }
        }


        /// <summary>
        /// Returns null when type tables are off, so callers must handle a missing list.
        /// </summary>
        public List<string> GetCopyKeysByType(int hashType)
        {
            if (_settings.UseCacheTableTypes)
            {
                return _cTableTypes.Clone(hashType);
            }
            else
                return null;
        }


        public bool AddCacheItem(string key, CacheItem item, object data, ref int timeout, CacheTracer tracer)
        {
            return AddCacheItem(key, item, data, ref timeout, tracer, null);
        }

        /// <summary>
        /// Serializes the data before taking any lock, then either updates the entry already stored
        /// under the key or inserts the new item. Returns true when the entry was updated or
        /// inserted, even if nothing reached disk, and false when disabled, when there is no
        /// directory, when serialization fails, or when a lock wait or update fails.
        /// </summary>
        public bool AddCacheItem(string key, CacheItem item, object data, ref int timeout, CacheTracer tracer, List<CacheSubset> subsetList)
        {
            _sharedObjects.CacheLogObject.DebugToDB("Started AddCacheItem to disk", key);

            if (!_settings.CacheEnabled.Bool)
            {
                _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (not enabled)", key);
                return false;
            }
            if (_cacheDirectory == null)
            {
                _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (cacheDirectory is null)", key);
                return false;
            }

            CacheItemDiskStrip cids = GetCacheItemDiskStripWithTest(item);

            List<CacheItemSubset> subsetsListToAdd = null;

            if (subsetList != null)
            {
                // A null subset list leaves SubsetList null, and GetObject then skips the subset
                // expiry check.
                subsetsListToAdd = _cSubsetManager.GetOrCreateItemSubsets(subsetList, ref timeout, tracer);
            }

            cids.KeyInit(key);
            cids.AddedOn.DateTime = DateTime.Now;
            cids.SubsetList = subsetsListToAdd;

            DiskStripDataHelper dataHelper = new DiskStripDataHelper();

            // On failure the helper is disposed here, and nothing has touched the table yet.
            if (!dataHelper.PrepareData(cids.CacheType, data, cids.AddedOn.DateTime, tracer))
            {
                _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (PrepareData error)", key);
                dataHelper.Dispose();
                return false;
            }

            // The new item is write-locked before it becomes visible, so a reader that finds it
            // mid-insert waits in TryEnterReadLock until SaveData has written the file.
            cids.EnterWriteLock();

            try
            {
                object existItem;
                // An existing entry keeps its identity; the new item only supplies data and
                // metadata to it through UpdateItemByItem.
                if ((existItem = _items.TryRead(key, ref timeout)) != null)
                {
                    CacheItemDiskStrip existIds = GetCacheItemDiskStripWithTest(existItem);

                    if (UpdateItemByItem(existIds, cids, dataHelper, ref timeout, tracer))
                    {
                        _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (actualized)", key);

                        return true;
                    }
                    else
                    {
                        _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (timeout)", key);

                        return false;
                    }
                }
                else if ((existItem = _items.TryUpgrade(key, cids, ref timeout)) != null)
                {
                    CacheItemDiskStrip existIds = GetCacheItemDiskStripWithTest(existItem);

                    // Another thread won the insert race, so this call becomes an update of that
                    // entry instead.
                    if (!ReferenceEquals(existIds, cids))
                    {
                        if (UpdateItemByItem(existIds, cids, dataHelper, ref timeout, tracer))
                        {
                            _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (actualized)", key);

                            return true;
                        }
                        else
                        {
                            _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (timeout)", key);

                            return false;
                        }
                    }

                    // The count and type table change only for a genuinely new key, never on the
                    // update paths.
                    _countItems.Inc();

                    if (_settings.UseCacheTableTypes)
                    {
                        _cTableTypes.Add(cids.ObjectType, cids.Key);
                    }

                    // The path must be set before SaveData, which writes to DataFileName.
                    CreateFileNameWithPath(cids);

                    DiskStripDataHelper.ActionDataOutput saveDataOutput = dataHelper.SaveData(cids, ref timeout, tracer);

                    // When neither flag is set, the entry stays in the table without saved data
                    // and the method still returns true.
                    if (saveDataOutput.DataOnDisk || saveDataOutput.DataInMemory)
                    {
                        _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (added)", key);

                        if (saveDataOutput.DataOnDisk)
                        {
                            // Keeps the source object as a weak reference under the (StartIndex,
                            // CountIndexes) key, so reads of that range skip the disk while it is
                            // still alive.
                            cids.WeakReferences.AddFirst(WeakReferences.CreateKey(dataHelper.StartIndex, dataHelper.CountIndexes), dataHelper.SourceData);
                        }
                    }
                    else
                    {
                        _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (added, but not saved in file)", key);
                    }

                    UpdateCacheUtilizationCounters();

                    // With MaxCountItem 1000, the insert that brings the count to 1000 queues a
                    // shrink task, as does every later insert at or above it; 0 disables this.
                    if (_settings.MaxCountItem > 0 && _countItems.Long >= _settings.MaxCountItem)
                    {
                        _shrink.AddDefaultShrinkTask(_items);
                    }

                    return true;
                }
            }
            finally
            {
                cids.ExitWriteLock();
            }

            _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (timeout)", key);
            return false;
        }


        /// <summary>
        /// Takes the entry out of the table first, then write-locks it to delete its files and free
        /// its strip slot. Returns false when disabled, when the key is missing or the table lock
        /// timed out, or when the item lock or file readiness wait fails.
        /// </summary>
        public bool RemoveCacheItem(string key, ref int timeout, CacheTracer tracer)
        {
            _sharedObjects.CacheLogObject.DebugToDB("Started RemoveCacheItem from memory", key);

            if (!_settings.CacheEnabled.Bool)
            {
                _sharedObjects.CacheLogObject.DebugToDB("RemoveCacheItem completed (not enabled)", key);
                return false;
            }

            CacheItem removedItem = null;

            if ((removedItem = (CacheItem)_items.TryRemove(key, ref timeout)) != null)
            {
                // From here the key is gone from the table and the count, whatever happens to the
                // files below.
                _countItems.Dec();

                _sharedObjects.CacheCurrentStateAndStatistics.RemoveInternalCounter.Inc();

                if (_settings.UseCacheTableTypes)
                {
                    _cTableTypes.Remove(removedItem.ObjectType, removedItem.Key);
                }

                // Marks the item deleted so holders of it, such as a CacheDataMaker, get null from
                // the GetDiskStrip* methods.
                removedItem.SetDataDeleted();

                CacheItemDiskStrip ids = GetCacheItemDiskStripWithTest(removedItem);

                // The write lock waits for current readers of this item to finish before its files
                // are touched.
                if (ids.TryEnterWriteLock(ref timeout))
                {
                    try
                    {
                        // On this path the entry is already out of the table and count, and
                        // DeleteItemFromStrip is not reached.
                        if (!ids.TryIsDataFileReadyForReading(ref timeout))
                        {
                            tracer.Add("RemoveCacheItem completed (file not ready " + ids.TimeDataFilePrepare.ToString() + "ms)");
                            tracer.LogPrioritySet(LoggingPriority.High, true);
                            return false;
                        }

                        // Files are deleted only for RandomData items; for other items the payload
                        // file is left on disk. A failed delete is rethrown wrapped with the file
                        // name, and the finally still releases the lock.
                        if (ids.RandomData)
                        {
                            try
                            {
                                if (File.Exists(ids.DataFileName))
                                {
                                    File.Delete(ids.DataFileName);
                                    if (ids.DataFileIndexExtensionExist && File.Exists(ids.DataFileName + ".idx"))
                                        File.Delete(ids.DataFileName + ".idx");
                                }
                            }
                            catch (Exception ex)
                            {
                                throw new Exception("Delete file \"" + ids.DataFileName + "\" error.", ex);
                            }
                        }

                        DeleteItemFromStrip(ids);

                        _sharedObjects.CacheLogObject.DebugToDB("RemoveCacheItem completed (removed)", key);

                        UpdateCacheUtilizationCounters();

                        return true;
                    }
                    finally
                    {
                        ids.ExitWriteLock();
                    }
                }
                else
                {
                    _sharedObjects.CacheLogObject.DebugToDB("RemoveCacheItem completed (file access timeout)", key);
                    return false;
                }
            }
            else
            {
                // A timeout consumed to 0 is how a lock timeout is told apart from a missing key.
                if (timeout == 0)
                {
                    _sharedObjects.CacheLogObject.DebugToDB("RemoveCacheItem completed (timeout)", key);
                }
                else
                {
                    _sharedObjects.CacheLogObject.DebugToDB("RemoveCacheItem completed (item not exist)", key);
                }

                return false;
            }
        }

        /// <summary>
        /// Only marks subsets; matching items stay in the table, and GetObject treats them as
        /// expired once a subset's delete time passes or its random-delete flag is set.
        /// </summary>
        public void MarkToRemoveCacheItems(List<CacheSubset> subsetList, int TimeToDelete, int TimeDelayDelete, ref int timeout, CacheTracer tracer)
        {
            _cSubsetManager.DeleteItemSubsets(subsetList, TimeToDelete, TimeDelayDelete, ref timeout, tracer);
        }

        /// <summary>
        /// Queued on the shrink helper against the current table, not run on this thread.
        /// </summary>
        public void RemoveAllByObjectTypesAndXxxID(string[] objectTypes, string xxxID, CacheItem.WhereIDCompareFromCacheItem whereXxxId, OnEndAction delOnEndAction, object o)
        {
            _shrink.AddRemoveAllByObjectTypesAndXxxIDTask(_items, objectTypes, xxxID, whereXxxId, delOnEndAction, o);
        }

        /// <summary>
        /// A range of (-1, -1) means the whole object, for both the weak-reference key and the disk
        /// read.
        /// </summary>
        public object GetDiskStripData(CacheItem item)
        {
            return GetDiskStripIndexData(item, -1, -1, null);
        }

        public object GetDiskStripTypeData(CacheItem item, Type typeInstance)
        {
            return GetDiskStripIndexData(item, -1, -1, typeInstance);
        }

        /// <summary>
        /// Used as a delegate by CacheDataMaker, so it builds its own tracer and lock timeout from
        /// TimeoutLockGet. Any exception is recorded and turned into null, and the tracer is
        /// flushed in every case.
        /// </summary>
        public object GetDiskStripIndexData(CacheItem item, int fromIndex, int itemsCount, Type typeInstance)
        {
            if (!_settings.CacheEnabled.Bool || item == null)
                return null;

            CacheTracer tracer = new CacheTracer(_sharedObjects.CacheLogToFile, true);

            try
            {
                try
                {
                    CacheItemDiskStrip ids = GetCacheItemDiskStripWithTest(item);

                    // Returns null once RemoveCacheItem has marked this item, even if the caller
                    // still holds it.
                    if (ids.DataDeleted)
                        return null;

                    int timeout = _settings.TimeoutLockGet;
                    object retData = GetObject(ids, typeInstance, fromIndex, itemsCount, ref timeout, tracer, false);

                    if (retData != null)
                    {
                        tracer.Add("GetDiskStripIndexData completed ");
                    }

                    // The read consumed the whole lock budget, which is logged at high priority.
                    if (timeout == 0)
                    {
                        tracer.Add("GetDiskStripIndexData completed (lock timeout " + _settings.TimeoutLockGet.ToString() + "ms expired)");
                        tracer.LogPrioritySet(LoggingPriority.High, true);
                    }

                    return retData;
                }
                catch (Exception ex)
                {
                    _sharedObjects.CacheManagerStateAndStatistics.WriteException("GetDiskStripIndexData", ex);
                    tracer.Add("GetDiskStripIndexData errorMessage: " + ex.Message);
                    tracer.Add("GetDiskStripIndexData errorStackTrace: " + ex.StackTrace);
                    tracer.LogPrioritySet(LoggingPriority.Highest, true);
                }
            }
            finally
            {
                tracer.FlushWithPriority();
            }


            return null;
        }

        /// <summary>
        /// Same flow as GetDiskStripIndexData but returns the item's PartData, without expiry
        /// logging beyond what GetObject does.
        /// </summary>
        public object GetDiskStripPartData(CacheItem item)
        {
            if (!_settings.CacheEnabled.Bool || item == null)
                return null;

            CacheTracer tracer = new CacheTracer(_sharedObjects.CacheLogToFile, false);

            try
            {
                try
                {
                    CacheItemDiskStrip ids = GetCacheItemDiskStripWithTest(item);

                    if (ids.DataDeleted)
                        return null;

                    int timeout = _settings.TimeoutLockGet;

                    object retData = GetObject(ids, null, -1, -1, ref timeout, tracer, true);
                    return retData;
                }
                catch (Exception ex)
                {
                    _sharedObjects.CacheManagerStateAndStatistics.WriteException("GetDiskStripPartData", ex);
                    tracer.Add("GetDiskStripPartData errorMessage: " + ex.Message);
                    tracer.Add("GetDiskStripPartData errorStackTrace: " + ex.StackTrace);
                    tracer.LogPrioritySet(LoggingPriority.Highest, true);
                }
            }
            finally
            {
                tracer.FlushWithPriority();
            }

            return null;
        }


        /// <summary>
        /// Builds the key from the lookup fields and reads the entry. ObjectType and ID are stored
        /// as hash codes, so the hashes of the requested type and id are checked against them
        /// before any data is returned. With returnCacheDataMaker, it returns a wrapper holding the
        /// item and the four GetDiskStrip* delegates, so data is loaded later on demand.
        /// </summary>
        public object GetObject(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, Type typeInstance,
            int fromIndex, int itemsCount, ref int timeout, CacheTracer tracer, bool returnCacheDataMaker)
        {
            _sharedObjects.CacheLogObject.DebugToDB("Started GetObject from disk",
                objectType, id, Convert.ToString(userID), Convert.ToString(languageID), Convert.ToString(userRoleID), Convert.ToString(userGroupID),
                typeInstance == null ? "null" : typeInstance.Name, Convert.ToString(fromIndex), Convert.ToString(itemsCount)
            );

            if (!_settings.CacheEnabled.Bool)
            {
                _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (not enabled)", objectType);
                return null;
            }

            string key = _sharedObjects.CreateKey(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID);

            object item;
            if ((item = _items.TryRead(key, ref timeout)) != null)
            {
                CacheItemDiskStrip ids = GetCacheItemDiskStripWithTest(item);

                if (objectType.GetHashCode() != ids.ObjectType || id.GetHashCode() != ids.ID)
                { tracer.Add("GetObject completed (object has a different type, or id)");
                    tracer.LogPrioritySet(LoggingPriority.High, true);
                    _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (object has a different type, or id)", key);
                return null;
                }

                if (returnCacheDataMaker)
                {
                    _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (CacheDataMaker returned)", key);
                    return new CacheDataMaker(ids, new GetData(GetDiskStripData), new GetTypeData(GetDiskStripTypeData),
                        new GetIndexData(GetDiskStripIndexData), new GetPartData(GetDiskStripPartData));
                }

                // Null here (expired, locked, missing or unreadable file) falls through to the
                // logging below.
                object o = GetObject(ids, typeInstance, fromIndex, itemsCount, ref timeout, tracer, false);
                if (o != null)
                    return o;
            }

            if (timeout == 0)
            {
                _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (timeout)", key);
            }
            else
            {
                _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (not exist or expired)", key);
            }

            return null;
        }


        /// <summary>
        /// Checks expiry without a lock, then under a read lock tries, in order: PartData when
        /// asked, in-memory Data, a live weak reference for the range, and finally the file on
        /// disk. A successful disk read is cached as a weak reference. Missing files, files slow or
        /// failed to prepare, and IO errors remove the entry.
        /// </summary>
        private object GetObject(CacheItemDiskStrip cids,
            Type typeInstance, int fromIndex, int itemsCount, ref int timeout, CacheTracer tracer, bool returnPartData)
        {
            bool itemIsCurrent = true;
            if (cids.InvalidateTime.DateTime < DateTime.Now)
            {
                itemIsCurrent = false; // invalidation time
            }
            else
            {
                if (cids.SubsetList != null)
                {
                    foreach (CacheItemSubset s in cids.SubsetList)
                    {
                        // A subset expires the item when it is marked for deletion and either its
                        // delete time has passed or its random-delete flag is set.
                        if (s.ToDelete && (DateTime.Now > s.DateTimeToDelete || s.RandomDeleteBeforeTimeElapse))
                        {
                            itemIsCurrent = false; // subset invalidation time
                            break;
                        }
                    }
                }
            }

            if (!itemIsCurrent)
            {
                tracer.Add("GetObject completed (object expired)");
                _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (object expired)", cids.Key);
                return null;
            }

            // Lock failure returns null; callers detect it through the timeout value passed by
            // ref.
            if (!cids.TryEnterReadLock(ref timeout, 200))
                return null;
            try
            {
                if (returnPartData)
                {
                    cids.AccessedCounter.Inc();
                    _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (object partData returned)", cids.Key);
                    return cids.PartData;
                }

                if (cids.Data != null)
                {
                    cids.AccessedCounter.Inc();
                    _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (object returned)", cids.Key);
                    return cids.Data;
                }

                object wrv;
                // The key is built from the requested range, so a whole-object read and a ranged
                // read are cached separately.
                if ((wrv = cids.WeakReferences.Get(WeakReferences.CreateKey(fromIndex, itemsCount))) != null)
                {
                    cids.AccessedCounter.Inc();
                    _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (WeakReference)", cids.Key);
                    return wrv;
                }

                if (!cids.TryIsDataFileReadyForReading(ref timeout))
                {
                    tracer.Add("GetObject completed (file not ready " + cids.TimeDataFilePrepare.ToString() + "ms)");                    
                    tracer.LogPrioritySet(LoggingPriority.High, true);
                    tracer.Add(string.Format("Indexfile - Last known write state: {0}", cids.IdxWriteState));
                    tracer.Add(string.Format("Datafile - Last known write state: {0}", cids.DataWriteState));
                    tracer.LogPrioritySet(LoggingPriority.High, true);

                    // The entry is dropped only when preparation took over 10000 ms or ended in an
                    // exception; otherwise null is returned and the entry is kept for a later try.
                    // The read lock is released first because RemoveCacheItem needs the write lock
                    // on the same item.
                    if (cids.TimeDataFilePrepare > 10000 || cids.DataFilePrepareWithException)
                    {
                        tracer.Add("GetObject => Delete item");
                        cids.ExitReadLock();
                        RemoveCacheItem(cids.Key, ref timeout, tracer);
                    }

                    return null;
                }

                // A missing payload file makes the entry useless, so it is removed after releasing
                // the read lock.
                if (!File.Exists(cids.DataFileName))
                {
                    tracer.Add("GetObject completed (file not exist)");
                    tracer.LogPrioritySet(LoggingPriority.High, true);
                    _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (file not exist)", cids.Key);
                    tracer.Add("GetObject => Delete item");
                    cids.ExitReadLock();
                    RemoveCacheItem(cids.Key, ref timeout, tracer);
                    return null;
                }

                try
                {
                    wrv = ReadDataFromDisk(cids, typeInstance, fromIndex, itemsCount, tracer);
                }
                catch (Exception ex)
                {
                    tracer.Add("ReadDataFromDisk errorMessage: " + ex.Message);
                    Exception exRef = ex;
                    bool isIOEx = false;
                    // Walks the whole inner-exception chain, so an IOException at any depth marks
                    // the failure as an IO error.
                    while (exRef.InnerException != null)
                    {
                        if (exRef.InnerException is IOException) isIOEx = true;
                        tracer.Add("ReadDataFromDisk errorInnerException: " + exRef.InnerException.ToString());
                        exRef = exRef.InnerException;
                    }
                    tracer.Add("ReadDataFromDisk errorStackTrace: " + ex.StackTrace);
                    tracer.Add("GetObject completed (file failed)");
                    tracer.LogPrioritySet(LoggingPriority.Highest, true);
                    // Only IO failures remove the entry; a deserialization or constructor error
                    // leaves it in place.
                    if (ex is IOException || isIOEx)
                    {
                        tracer.Add("GetObject => Delete item");
                        cids.ExitReadLock();
                        RemoveCacheItem(cids.Key, ref timeout, tracer);
                    }
                    return null;
                }

                if (wrv != null)
                {
                    cids.AccessedCounter.Inc();
                    cids.WeakReferences.Add(WeakReferences.CreateKey(fromIndex, itemsCount), wrv);
                    _sharedObjects.CacheLogObject.DebugToDB("GetObject completed", cids.Key);
                    return wrv;
                }

                tracer.Add("GetObject completed (file failed)");
                tracer.LogPrioritySet(LoggingPriority.High, true);
                _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (file failed)", cids.Key);
                return null;
            }
            finally
            {
                cids.ExitReadLock();
            }
        }


        public void ShrinkCache()
        {
            _shrink.AddDefaultShrinkTask(_items);
        }

        public void StopShrink()
        {
            if (_shrink != null)
                _shrink.Stop(true);
        }

        /// <summary>
        /// The setter only affects paths of items added later and what ClearInstance deletes.
        /// </summary>
        public string CacheDirectory
        {
            get
            {
                return _cacheDirectory;
            }
            set
            {
                _cacheDirectory = value;
            }
        }

        public long CacheItemCount
        {
            get
            {
                return _countItems.Long;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Stops the shrink helper, then hands a snapshot of all keys to a background remover and
        /// returns without waiting for it.
        /// </summary>
        public void Dispose()
        {
            if (_shrink != null)
            {
                _shrink.Stop(false);
            }

            DisposeItemsAsync disposeItemsAsync = new DisposeItemsAsync(_sharedObjects, _items.CloneKeys(), RemoveCacheItem);
        }

        /// <summary>
        /// True only for a small cache: with the limit of 100, 100 items and 200 successful adds
        /// give true, while 101 items or 201 adds give false.
        /// </summary>
        public bool CanClearInstance()
        {
            if (_countItems.Long <= C_MAX_ITEMS_FOR_CLEAN && _sharedObjects.CacheCurrentStateAndStatistics.AddCounterSuccess.Long <= 2 * C_MAX_ITEMS_FOR_CLEAN)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// With bFreeResources, deletes every file and subdirectory in the cache directory,
        /// ignoring each failure, but keeps the directory itself. Background removal of all keys
        /// then follows either way; for RandomData items whose files are already gone, the
        /// File.Exists check skips the delete.
        /// </summary>
        public void ClearInstance(bool bFreeResources)
        {
            if (bFreeResources)
            {
                try
                {
                    DirectoryInfo cacheInfoDir = new DirectoryInfo(_cacheDirectory);

                    foreach (FileInfo fileInfo in cacheInfoDir.GetFiles())
                    {
                        try
                        {
                            fileInfo.Delete();
                        }
                        catch { }
                    }

                    foreach (DirectoryInfo subDirInfor in cacheInfoDir.GetDirectories())
                    {
                        try
                        {
                            subDirInfor.Delete(true);
                        }
                        catch { }
                    }
                }
                catch { }
            }

            DisposeItemsAsync disposeItemsAsync = new DisposeItemsAsync(_sharedObjects, _items.CloneKeys(), RemoveCacheItem);
        }


        #endregion

        #region private

        /// <summary>
        /// Throws for null or for any item not created by this manager's factories.
        /// </summary>
        private CacheItemDiskStrip GetCacheItemDiskStripWithTest(object o)
        {
            if (!(o is CacheItemDiskStrip))
            {
                throw new Exception("Object is not CacheItemDiskStrip");
            }

            return (CacheItemDiskStrip)o;
        }

        /// <summary>
        /// Write-locks the existing item and writes the new data into it. Priority, subsets,
        /// invalidate time and added-on are copied only when the data landed in memory or on disk.
        /// A disk result stores the source as a weak reference, at the front when DataSaved is set.
        /// A memory-only result clears weak references to the old data. Returns false on lock
        /// failure or when nothing was saved.
        /// </summary>
        private bool UpdateItemByItem(CacheItemDiskStrip target, CacheItemDiskStrip source, DiskStripDataHelper dsDataHelper, ref int timeout, CacheTracer tracer)
        {
            if (target.TryEnterWriteLock(ref timeout, 25, true))
            {
                try
                {
                    DiskStripDataHelper.ActionDataOutput saveDataOutput = dsDataHelper.UpdateData(target, ref timeout, tracer);

                    if (saveDataOutput.DataOnDisk || saveDataOutput.DataInMemory)
                    {
                        target.Priority = source.Priority;
                        target.SubsetList = source.SubsetList;
                        target.InvalidateTime = source.InvalidateTime;
                        target.AddedOn = source.AddedOn;

                        if (saveDataOutput.DataOnDisk)
                        {
                            if (saveDataOutput.DataSaved)
                            {
                                target.WeakReferences.AddFirst(WeakReferences.CreateKey(dsDataHelper.StartIndex, dsDataHelper.CountIndexes), dsDataHelper.SourceData);
                            }
                            else
                            {
                                target.WeakReferences.Add(WeakReferences.CreateKey(dsDataHelper.StartIndex, dsDataHelper.CountIndexes), dsDataHelper.SourceData);
                            }
                        }
                        else
                        {
                            target.WeakReferences.Clear();
                        }

                        return true;
                    }
                }
                finally
                {
                    target.ExitWriteLock();
                }
            }

            return false;
        }


        /// <summary>
        /// Picks the strip with the lowest counter, with ties going to the lowest index: counters
        /// 3, 1, 1, … choose strip 1. The choice and the increment are separate steps on separate
        /// counters, so concurrent adds can choose the same strip, which only affects balance.
        /// </summary>
        private void CreateFileNameWithPath(CacheItemDiskStrip item)
        {
            int smin = _stripCounters[0].Int;
            int m = 0;
            for (int i = 1; i < _stripCounters.Length; i++)
                if (_stripCounters[i].Int < smin) { smin = _stripCounters[i].Int; m = i; }

            _stripCounters[m].Inc();
            item.StripIndex = m;
            // The strip folder name is padded to the digit count of 50, so strip 7 becomes "07"
            // under the object-type folder.
            string dirPathStrip = Path.Combine(Path.Combine(_cacheDirectory, item.ObjectType.ToString()), m.ToString().PadLeft(C_StripCount.ToString().Length, '0'));

            // A random number padded to five digits (42 becomes "00042") follows the identity
            // fields, so repeated adds of the same key get distinct file names.
            item.DataFileName = CreateFileName(item) + "." + StaticRandom.Rand(1, 99999).ToString().PadLeft(5, '0') + "." + C_FileNameExtension;
            item.DataFileName = Path.Combine(dirPathStrip, item.DataFileName);

            string file = Path.GetDirectoryName(item.DataFileName);
            if (!Directory.Exists(file))
            {
                Directory.CreateDirectory(file);
            }
        }

        /// <summary>
        /// Seven dot-separated fields taken from the item.
        /// </summary>
        private string CreateFileName(CacheItem cItem)
        {
            return string.Format("{0}.{1}.{2}.{3}.{4}.{5}.{6}",
cItem.ObjectType, cItem.ID, cItem.UserID, cItem.LanguageID, cItem.UserRoleID, cItem.UserRoleID, cItem.SessionID);
        }

        /// <summary>
        /// Without a type, deserializes the whole file with BinaryFormatter. With a type, that type
        /// must implement IDiscCacheItem and is built through its constructor. A range of -1 items
        /// passes only the data stream; otherwise the index file is opened as well, with the range.
        /// Both streams are closed once construction returns, so the constructor must read what it
        /// needs.
        /// </summary>
        private object ReadDataFromDisk(CacheItemDiskStrip item, Type typeInstance, int fromIndex, int itemsCount, CacheTracer tracer)
        {
            using (Stream streamData = new FileStream(item.DataFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                try
                {
                    if (typeInstance == null)
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        return bf.Deserialize(streamData);
                    }
                    else
                    {
                        // A type without the interface yields null rather than an exception, so
                        // the entry is kept.
                        if (typeInstance.GetInterface("Quaretix.InShop.Misc.Cache.IDiscCacheItem") == null)
                        {
                            tracer.Add("ReadDataFromDisk error (object has a different instance)");
                            tracer.LogPrioritySet(LoggingPriority.High, true);
                            _sharedObjects.CacheLogObject.DebugToDB("ReadDataFromDisk error (object has a different instance)", typeInstance.Name);
                            return null;
                        }
                        if (itemsCount == -1)
                        {
                            return Activator.CreateInstance(typeInstance, new object[] { streamData });
                        }
                        else
                        {

                            using (Stream streamIndex = new FileStream(item.DataFileName + '.' + C_IndexNameExtension, FileMode.Open, FileAccess.Read, FileShare.Read))
                            {
                                try
                                {
                                    return Activator.CreateInstance(typeInstance, new object[] { streamData, streamIndex, fromIndex, itemsCount });
                                }
                                finally
                                {
                                    streamIndex.Close();
                                }
                                

                            }


                        }
                    }
                }
                finally
                {
                    streamData.Close();
                }
            }
        }


        /// <summary>
        /// Decrements only above zero, so a strip counter never goes negative; skipped while the
        /// cache is disabled.
        /// </summary>
        private void DeleteItemFromStrip(CacheItemDiskStrip item)
        {
            _sharedObjects.CacheLogObject.DebugToDB("DeleteItemFromStrip(item)");

            if (!_settings.CacheEnabled.Bool)
            {
                _sharedObjects.CacheLogObject.DebugToDB("DeleteItemFromStrip completed (not enabled)");
                return;
            }

            if (_stripCounters[item.StripIndex].Int > 0)
                _stripCounters[item.StripIndex].Dec();
        }


        /// <summary>
        /// Utilization as an integer percentage: 250 items with MaxCountItem 1000 gives 25.
        /// </summary>
        private void UpdateCacheUtilizationCounters()
        {
            if (_sharedObjects.PerformanceCounterProvider != null)
            {
                if (_settings.MaxCountItem > 0)
                    _sharedObjects.PerformanceCounterProvider.SetCounterValue("DiskCachePercentageUtilization",
                        (100 * _countItems.Long) / _settings.MaxCountItem);
                else
                    _sharedObjects.PerformanceCounterProvider.ResetCounter("DiskCachePercentageUtilization");
            }
        }

        #endregion
    }
}
