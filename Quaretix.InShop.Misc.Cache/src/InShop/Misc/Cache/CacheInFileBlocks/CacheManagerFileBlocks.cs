/*
 * Keeps cache items on disk: CacheItemFileBlock entries live in a locked string-keyed table, and
 * their serialized data lives in blocks of a file-block store under a per-instance directory.
 * Initialize must run first; it builds the table, the item counter, the type table, the subset
 * manager, the shrink worker and the file store. AddCacheItem prepares and places the data through
 * FileBlockDataHelper, then inserts or updates the entry under the item's write lock. GetObject
 * looks up the key, rejects expired items, and serves in-memory data, a weak reference or data
 * deserialized from the block. RemoveCacheItem frees blocks, and reaching MaxCountItem queues a
 * shrink task.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.Serialization.Formatters.Binary;

using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Cache.CacheInFileBlocks;

namespace Quaretix.InShop.Misc.Cache.CacheInFileBlocks
{
    class CacheManagerFileBlocks : ICacheManager, IDisposable, IClearCacheManager
    {
        private CacheSharedObjects _sharedObjects = null;
        private CacheSettings _settings = null;

        /// <summary>
        /// Key to CacheItemFileBlock table; every cast from it goes through
        /// GetCacheItemFileBlocksWithTest.
        /// </summary>
        private LockHashTables _items = null;
        /// <summary>
        /// Item count, raised only on a fresh insert and lowered only on a successful TryRemove; it
        /// drives the auto-shrink and the utilization counter.
        /// </summary>
        private LockLong _countItems = null;

        /// <summary>
        /// Object type to keys index, maintained only while UseCacheTableTypes is on.
        /// </summary>
        private CacheTableTypes _cTableTypes = null;
        private CacheSubsetManager _cSubsetManager = null;

        private ShrinkFileBlocks _shrink = null;
        /// <summary>
        /// Stays null when RootDirectory is empty; the file store is then initialized with null.
        /// </summary>
        private string _cacheDirectory = null;
        private ICacheFileBlocks _fileBlocks = null;

        public CacheManagerFileBlocks()
        {
        }

        #region inicializace

        public void Initialize(CacheSharedObjects sharedObjects, CacheSettings cacheSettings)
        {
            _sharedObjects = sharedObjects;
            _settings = cacheSettings;

            // The table is sized from MaxCountItem and CountItemsInPart. ReInit rebuilds it the
            // same way, which drops every item and resets _countItems.
            _items = new LockHashTables(_settings.MaxCountItem, _settings.CountItemsInPart);
            _countItems = new LockLong();

            _cTableTypes = new CacheTableTypes();
            _cSubsetManager = new CacheSubsetManager();

            // The shrink worker gets callbacks instead of the table itself, so it reads the live
            // count, removes through RemoveCacheItem (which also frees blocks) and lists keys by
            // type.
            _shrink = new ShrinkFileBlocks(
                    _sharedObjects, _settings,
                    () => { return _countItems.Long; },
                    RemoveCacheItem,
                    GetCopyKeysByType
                );

            if (!string.IsNullOrEmpty(_settings.RootDirectory))
            {
                // The hh specifier gives a 12-hour hour, so the same name can recur twelve hours
                // apart; the loop below moves on from any existing directory.
                string sDate = DateTime.Now.ToString("yyMMddhhmm");
                _cacheDirectory = System.IO.Path.Combine(_settings.RootDirectory, sDate);

                string sCacheDirectory = _cacheDirectory; int i = 0;
                // Each retry appends "-" and a random number to the timestamp name; after 1001
                // tries the loop stops and keeps the last candidate whether or not it exists.
                while (System.IO.Directory.Exists(_cacheDirectory))
                {
                    _cacheDirectory = sCacheDirectory + "-" + StaticRandom.Rand().ToString();
                    i++; if (i > 1000) { break; }
                }
            }

            // The store is opened on the chosen directory, which may be null (see
            // _cacheDirectory).
            _fileBlocks = new CacheFileBlocks();
            _fileBlocks.Initialize(_cacheDirectory);
        }

        /// <summary>
        /// The item table, the item count, the type table and the file blocks are recreated. The
        /// subsets keep their old state.
        /// </summary>
        public void ReInit()
        {
            _items = new LockHashTables(_settings.MaxCountItem, _settings.CountItemsInPart);
            _countItems = new LockLong();
            _cTableTypes = new CacheTableTypes();
            // Runs after the count is reset, so the utilization counter drops to 0.
            UpdateCacheUtilizationCounters();
            _fileBlocks = new CacheFileBlocks();
            _fileBlocks.Initialize(_cacheDirectory);
        }

        #endregion

        #region CreateCacheItem

        /// <summary>
        /// Both factories return CacheItemFileBlock, which every other method here casts to; an
        /// item created elsewhere makes them throw.
        /// </summary>
        public CacheItem CreateCacheItem(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData)
        {
            return new CacheItemFileBlock(objectType, id, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData);
        }
        public CacheItem CreateCacheItem(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData)
        {
            return new CacheItemFileBlock(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData);
        }

        #endregion

        #region GetShallowCopyItems

        public Hashtable GetShallowCopyItems()
        {
            return _items.Clone();
        }

        public void GetSortedScoreArrayListKeys(Hashtable items, ref string[] sortedKeys, ref int[] sortedScore)
        {
            // Keys and scores are copied into two parallel arrays in the comparer's order, so
            // index i in both refers to one item; the arrays passed in are replaced.
            ArrayList sortedScoreArrayList = _shrink.GetSortedScoreArayList(items, _settings.ShrinkPriorityWeightItem, _settings.ShrinkUsageWeightItem);

            sortedKeys = new string[sortedScoreArrayList.Count];
            sortedScore = new int[sortedScoreArrayList.Count];

            int i = 0;
            foreach (ShrinkCacheItemInfo infoItem in sortedScoreArrayList)
            {
                sortedKeys[i] = infoItem.Key;
                sortedScore[i] = infoItem.Score;
                i++;
            }
        }

        public List<String> GetCopyKeysByType(int hashType)
        {
            // Returns null when the type table is off, so callers such as shrink tasks must handle
            // null.
            if (_settings.UseCacheTableTypes)
            {
                return _cTableTypes.Clone(hashType);
            }

            return null;
        }

        #endregion

        #region Add, Remove

        public bool AddCacheItem(string key, CacheItem item, object data, ref int timeout, CacheTracer tracer)
        {
            return AddCacheItem(key, item, data, ref timeout, tracer, null);
        }
        public bool AddCacheItem(string key, CacheItem item, object data, ref int timeout, CacheTracer tracer, List<CacheSubset> subsetList)
        {
            _sharedObjects.CacheLogObject.DebugToDB("Started AddCacheItem to disk", key);

            if (!_settings.CacheEnabled.Bool)
            {
                _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (not enabled)", key);
                return false;
            }

            if (_fileBlocks == null)
            {
                _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (fileBlock is not inicialized)", key);
                return false;
            }

            // Throws before any work if the item did not come from CreateCacheItem.
            CacheItemFileBlock cifb = GetCacheItemFileBlocksWithTest(item);

            List<CacheItemSubset> itemSubsetList = null;
            if (subsetList != null)
            {
                // Subsets are resolved before any lock is taken, and this can use up part of the
                // timeout.
                itemSubsetList = _cSubsetManager.GetOrCreateItemSubsets(subsetList, ref timeout, tracer);
            }

            cifb.KeyInit(key);
            // AddedOn feeds both the data preparation below and the young-item bonus in shrink
            // scoring.
            cifb.AddedOn.DateTime = DateTime.Now;
            cifb.SubsetList = itemSubsetList;

            // Data is serialized and block space is prepared before the table is touched; on
            // failure the helper is disposed and the table is left unchanged.
            FileBlockDataHelper fbDataHelper = new FileBlockDataHelper(_fileBlocks);
            if (!fbDataHelper.PrepareData(cifb.CacheType, data, cifb.AddedOn.DateTime, tracer))
            {
                _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (PrepareData error)", key);
                fbDataHelper.Dispose();
                return false;
            }

            if (!fbDataHelper.PrepareDataToBlocks(ref timeout, tracer))
            {
                _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (PrepareDataToBlocks error)", key);
                fbDataHelper.Dispose();
                return false;
            }

            try
            {
                // The new item is locked before it can be published, and it stays locked until its
                // data is saved in the finally below.
                cifb.EnterWriteLock();

                // If the key already exists, the stored item is updated in place from the new one,
                // and the new instance is dropped.
                object o = _items.TryRead(key, ref timeout);
                if (o != null)
                {
                    CacheItemFileBlock cifb2 = GetCacheItemFileBlocksWithTest(o);
                    if (UpdateItemByItem(cifb2, cifb, fbDataHelper, ref timeout, tracer))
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
                else
                {
                    // The code reads a result equal to cifb as "our item was stored" and any other
                    // instance as an existing entry to update. A null result falls through to the
                    // timeout return at the end of the method.
                    object oUpgraded = _items.TryUpgrade(key, cifb, ref timeout);
                    CacheItemFileBlock cifb2 = oUpgraded != null ? GetCacheItemFileBlocksWithTest(oUpgraded) : null;

                    if (cifb2 != null)
                    {
                        if (cifb2 == cifb)
                        {
                            // The count and the type table change only for a fresh insert, never
                            // for an update.
                            _countItems.Inc();

                            if (_settings.UseCacheTableTypes)
                            {
                                _cTableTypes.Add(cifb.ObjectType, cifb.Key);
                            }

                            // If the block is not ready or the save fails, the item stays in the
                            // table, the count has already risen, and the method still returns
                            // true.
                            if (fbDataHelper.TryIsDataBlockReady(ref timeout))
                            {
                                FileBlockDataHelper.ActionDataOutput outp = fbDataHelper.SaveData(cifb, ref timeout, tracer);
                                if (outp.DataOnDisk || outp.DataInMemory)
                                {
                                    _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (added)", key);

                                    if (outp.DataOnDisk)
                                    {
                                        // The source object is cached as a weak reference under
                                        // the (StartIndex, CountIndexes) key, so a GetObject with
                                        // matching fromIndex and itemsCount can return it without
                                        // reading the file.
                                        cifb.WeakReferences.AddFirst(WeakReferences.CreateKey(fbDataHelper.StartIndex, fbDataHelper.CountIndexes), fbDataHelper.SourceData);
                                    }
                                }
                                else
                                {
                                    _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (added, but not saved in block)", key);
                                }
                            }
                            else
                            {
                                _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (added, but not saved in block)", key);
                            }

                            UpdateCacheUtilizationCounters();

                            //Dusime cache automaticky
                            if (_settings.MaxCountItem > 0)
                                if (_countItems.Long >= _settings.MaxCountItem)
                                {
                                    // Reached when MaxCountItem is positive and the count is at or
                                    // above it. With MaxCountItem 10000, the 10000th insert queues
                                    // a task, and so does every insert after it until the count
                                    // falls below.
                                    _shrink.AddDefaultShrinkTask(_items);
                                }
                            return true;
                        }
                        else
                        {
                            if (UpdateItemByItem(cifb2, cifb, fbDataHelper, ref timeout, tracer))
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
                    }
                }
            }
            finally
            {
                // Runs for every return inside the try, so the lock is always released and the
                // helper always disposed.
                cifb.ExitWriteLock();
                fbDataHelper.Dispose();
            }

            // Reached only when TryUpgrade returned null.
            _sharedObjects.CacheLogObject.DebugToDB("AddCacheItem completed (timeout)", key);
            return false;
        }

        public bool RemoveCacheItem(string key, ref int timeout, CacheTracer tracer)
        {
            _sharedObjects.CacheLogObject.DebugToDB("Started RemoveCacheItem from block", key);

            if (!_settings.CacheEnabled.Bool)
            {
                _sharedObjects.CacheLogObject.DebugToDB("RemoveCacheItem completed (not enabled)", key);
                return false;
            }

            CacheItem item = null;

            // The entry leaves the table first; if the item's lock then times out, the method
            // returns false with the entry already gone and the counters already lowered.
            if ((item = ((CacheItem)_items.TryRemove(key, ref timeout))) != null)
            {
                _countItems.Dec();
                _sharedObjects.CacheCurrentStateAndStatistics.RemoveInternalCounter.Inc();

                if (_settings.UseCacheTableTypes)
                {
                    _cTableTypes.Remove(item.ObjectType, item.Key);
                }

                // Marks the item deleted so that CacheDataMaker handles still held elsewhere get
                // null from GetFileBlockIndexData and GetFileBlockPartData.
                item.SetDataDeleted(); //nastavit Deleted

                CacheItemFileBlock cifb = GetCacheItemFileBlocksWithTest(item);

                if (cifb.TryEnterWriteLock(ref timeout))
                {
                    try
                    {
                        if (cifb.BlockData != null)
                        {
                            cifb.BlockData.Free();
                            cifb.BlockData = null;
                        }

                        if (cifb.BlockIndex != null)
                        {
                            cifb.BlockIndex.Free();
                            cifb.BlockIndex = null;
                        }
                        _sharedObjects.CacheLogObject.DebugToDB("RemoveCacheItem completed (removed)", key);
                        UpdateCacheUtilizationCounters();
                        return true;
                    }
                    finally
                    {
                        cifb.ExitWriteLock();
                    }
                }
                else
                {
                    _sharedObjects.CacheLogObject.DebugToDB("RemoveCacheItem completed (block access timeout)", key);
                    return false;
                }
            }
            else
            {
                // A timeout reduced to 0 is logged as a lock timeout; any other value means the
                // key was not present.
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

        #endregion

        #region MarkForDelete

        public void MarkToRemoveCacheItems(List<CacheSubset> subsetList, int TimeToDelete, int TimeDelayDelete, ref int timeout, CacheTracer tracer)
        {
            // Items are not touched here; the subset flags make the private GetObject treat the
            // items as expired later.
            _cSubsetManager.DeleteItemSubsets(subsetList, TimeToDelete, TimeDelayDelete, ref timeout, tracer);
        }
        #endregion

        #region dalsi metody

        public void RemoveAllByObjectTypesAndXxxID(string[] objectTypes, string xxxID, CacheItem.WhereIDCompareFromCacheItem whereXxxId, OnEndAction delOnEndAction, object o)
        {
            // Removal is queued on the shrink worker rather than done on the calling thread.
            _shrink.AddRemoveAllByObjectTypesAndXxxIDTask(_items, objectTypes, xxxID, whereXxxId, delOnEndAction, o);
        }

        public object GetFileBlockData(CacheItem item)
        {
            // These delegates serve CacheDataMaker; -1, -1 asks for the whole object rather than
            // an index range.
            return GetFileBlockIndexData(item, -1, -1, null);
        }
        public object GetFileBlockTypeData(CacheItem item, Type typeInstance)
        { 
            return GetFileBlockIndexData(item, -1, -1, typeInstance);
        }
        public object GetFileBlockIndexData(CacheItem item, int fromIndex, int itemsCount, Type typeInstance)
        {
            if (!_settings.CacheEnabled.Bool || item == null)
                return null;

            // Each call gets its own tracer, flushed in finally. Any exception is recorded in the
            // statistics, logged at error priority and turned into a null result.
            CacheTracer threadTracer = new CacheTracer(_sharedObjects.CacheLogToFile, false);
            try
            {
                try
                {
                    CacheItemFileBlock cifb = GetCacheItemFileBlocksWithTest(item);

                    if (cifb.DataDeleted) return null;

                    // A fresh TimeoutLockGet budget is used because the lazy load runs after the
                    // lookup's timeout is spent.
                    int timeout = _settings.TimeoutLockGet;
                    return GetObject(cifb
                        , typeInstance
                        , fromIndex
                        , itemsCount
                        , ref timeout
                        , threadTracer
                        , false
                        );
                }
                catch (Exception ex)
                {
                    _sharedObjects.CacheManagerStateAndStatistics.WriteException("GetFileBlockIndexData", ex);

                    threadTracer.Add("GetFileBlockIndexData errorMessage: " + ex.Message);
                    threadTracer.Add("GetFileBlockIndexData errorStackTrace: " + ex.StackTrace);
                    threadTracer.LogPrioritySet(FileLog.LoggingPriority.LogError, true);
                }
            }
            finally
            {
                threadTracer.FlushWithPriority();
            }
            return null;
        }

        public object GetFileBlockPartData(CacheItem item)
        {
            if (!_settings.CacheEnabled.Bool || item == null)
                return null;

            CacheTracer threadTracer = new CacheTracer(_sharedObjects.CacheLogToFile, false);
            try
            {
                try
                {
                    CacheItemFileBlock cifb = GetCacheItemFileBlocksWithTest(item);

                    if (cifb.DataDeleted) return null;

                    // Part data bypasses deserialization and returns the item's PartData as held
                    // under its read lock.
                    int timeout = _settings.TimeoutLockGet;
                    return GetObject(cifb
                        , null
                        , -1
                        , -1
                        , ref timeout
                        , threadTracer
                        , true
                        );
                }
                catch (Exception ex)
                {
                    _sharedObjects.CacheManagerStateAndStatistics.WriteException("GetFileBlockPartData", ex);

                    threadTracer.Add("GetFileBlockPartData errorMessage: " + ex.Message);
                    threadTracer.Add("GetFileBlockPartData errorStackTrace: " + ex.StackTrace);
                    threadTracer.LogPrioritySet(FileLog.LoggingPriority.LogError, true);
                }
            }
            finally
            {
                threadTracer.FlushWithPriority();
            }
            return null;
        }

        public object GetObject(string objectType
            , string id
            , string ownerID
            , int userID
            , int languageID
            , int userRoleID
            , int userGroupID
            , int sessionID
            , Type typeInstance
            , int fromIndex
            , int itemsCount
            , ref int timeout
            , CacheTracer tracer
            , bool returnCacheDataMaker
            )
        {
            _sharedObjects.CacheLogObject.DebugToDB("Started GetObject from block", objectType, id, Convert.ToString(userID), Convert.ToString(languageID), Convert.ToString(userRoleID), Convert.ToString(userGroupID), typeInstance == null ? "null" : typeInstance.Name, Convert.ToString(fromIndex), Convert.ToString(itemsCount));

            if (!_settings.CacheEnabled.Bool)
            {
                _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (not enabled)", objectType);
                return null;
            }

            // The key combines every ID, so the same type and ID stored for another user or
            // language is a different entry.
            string key = _sharedObjects.CreateKey(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID);

            object o = _items.TryRead(key, ref timeout);
            if (o != null)
            {
                CacheItemFileBlock cifb = GetCacheItemFileBlocksWithTest(o);

                // Stored ObjectType and ID are hash codes, so a key that maps to an entry with
                // another type or ID hash is refused.
                if (objectType.GetHashCode() != cifb.ObjectType || id.GetHashCode() != cifb.ID)
                {
                    tracer.Add("GetObject completed (object has a different type, or id)");
                    tracer.LogPrioritySet(FileLog.LoggingPriority.LogWarning, true);
                    _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (object has a different type, or id)", key);
                    return null;
                }

                // Returns a lazy wrapper right away, with no expiry check and no read; each later
                // load through the delegates runs the full checks with its own timeout.
                if (returnCacheDataMaker)
                {
                    _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (CacheDataMaker returned)", key);
                    return new CacheDataMaker(cifb
                        , new GetData(GetFileBlockData)
                        , new GetTypeData(GetFileBlockTypeData)
                        , new GetIndexData(GetFileBlockIndexData)
                        , new GetPartData(GetFileBlockPartData)
                        );
                }
                
                object data = GetObject(cifb, typeInstance, fromIndex, itemsCount, ref timeout, tracer, false);
                if (data != null)
                    return data;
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
        private object GetObject(CacheItemFileBlock cifb
                , Type typeInstance
                , int fromIndex
                , int itemsCount
                , ref int timeout
                , CacheTracer tracer
                , bool returnPartData
            )
        {
            //kontrola casu
            bool bOk = true;
            // An item has expired when its InvalidateTime has passed, or when any subset is
            // flagged ToDelete and either its delete time has passed or
            // RandomDeleteBeforeTimeElapse is set. Expired items are not removed here; the caller
            // just gets null.
            if (cifb.InvalidateTime.DateTime < DateTime.Now)
            {
                bOk = false;
            }
            else
            {
                if (cifb.SubsetList != null)
                {
                    foreach (CacheItemSubset cSubset in cifb.SubsetList)
                    {
                        if (cSubset.ToDelete && (DateTime.Now > cSubset.DateTimeToDelete || cSubset.RandomDeleteBeforeTimeElapse))
                        {
                            bOk = false;
                            break;
                        }
                    }
                }
            }

            if (!bOk)
            {
                tracer.Add("GetObject completed (object expired)");
                _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (object expired)", cifb.Key);
                return null;
            }

            // If the read lock cannot be taken within the timeout, null is returned without
            // logging.
            if (cifb.TryEnterReadLock(ref timeout))
            {
                try
                {
                    if (returnPartData)
                    {
                        cifb.AccessedCounter.Inc();
                        _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (object partData returned)", cifb.Key);
                        // PartData is returned as it is, even when null.
                        return cifb.PartData;
                    }

                    // Data held in memory wins over the block. Otherwise lookup goes to the weak
                    // reference for (fromIndex, itemsCount), then to the block, whose result is
                    // stored as a new weak reference. A read of (10, 5) does not satisfy a full
                    // read keyed (-1, -1).
                    if (cifb.Data != null)
                    {
                        cifb.AccessedCounter.Inc();
                        _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (object returned)", cifb.Key);
                        return cifb.Data;
                    }
                    else
                    {
                        object data;
                        if ((data = cifb.WeakReferences.Get(WeakReferences.CreateKey(fromIndex, itemsCount))) != null)
                        {
                            cifb.AccessedCounter.Inc();
                            _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (WeakReference)", cifb.Key);
                            return data;
                        }

                        // Exceptions from the block read propagate out of this public path; the
                        // read lock is still released by the finally.
                        if ((data = ReadDataFromBlock(cifb, typeInstance, fromIndex, itemsCount, tracer)) != null)
                        {
                            cifb.AccessedCounter.Inc();
                            cifb.WeakReferences.Add(WeakReferences.CreateKey(fromIndex, itemsCount), data);
                            _sharedObjects.CacheLogObject.DebugToDB("GetObject completed", cifb.Key);
                            return data;
                        }

                        tracer.Add("GetObject completed (file failed)");
                        tracer.LogPrioritySet(FileLog.LoggingPriority.LogWarning, true);
                        _sharedObjects.CacheLogObject.DebugToDB("GetObject completed (file failed)", cifb.Key);
                        return null;
                    }
                }
                finally
                {
                    cifb.ExitReadLock();
                }
            }
            return null;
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

        #endregion

        #region vya
        public String CacheDirectory
        {
            get { return _cacheDirectory; }
            set { _cacheDirectory = value; }
        }

        public long CacheItemCount
        {
            get { return _countItems.Long; }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // The shrink worker is stopped before the store is disposed, and any exception from
            // the store's Dispose is ignored.
            if (_shrink != null)
            {
                _shrink.Stop(false);
            }

            try
            {
                if (_fileBlocks != null)
                {
                    _fileBlocks.Dispose();
                }
            }
            catch
            {
            }
        }
        #endregion

        #region IClearCacheManagerMembers

        public bool CanClearInstance()
        {
            // Only an instance holding no items may be cleared.
            if (_countItems.Long == 0)//akter prazdnou instanci poubijime
            {
                return true;
            }
            return false;
        }

        public void ClearInstance(bool bFreeResources)
        { 
        }

        #endregion

        #region pomocne

        private CacheItemFileBlock GetCacheItemFileBlocksWithTest(object o)
        {
            // A null argument also fails this check and throws.
            if (!(o is CacheItemFileBlock))
            {
                throw new Exception("Object is not CacheItemFileBlock");
            }

            return o as CacheItemFileBlock;
        }

        /// <summary>
        /// Updatuje data z jedne instance do druhe
        /// </summary>
        private bool UpdateItemByItem(CacheItemFileBlock target, CacheItemFileBlock source, FileBlockDataHelper fbDataHelper, ref int timeout, CacheTracer tracer)
        {
            // Waits for the prepared block, then locks the target. From AddCacheItem the source's
            // write lock is already held, so two item locks are held at once, source first.
            if (fbDataHelper.TryIsDataBlockReady(ref timeout))
            {
                if (target.TryEnterWriteLock(ref timeout))
                {
                    try
                    {
                        // Item fields change only after UpdateData succeeds; on failure the target
                        // keeps its old priority, subsets and invalidate time, and false is
                        // returned.
                        FileBlockDataHelper.ActionDataOutput outp = fbDataHelper.UpdateData(target, ref timeout, tracer);
                        if (outp.DataOnDisk || outp.DataInMemory)
                        {
                            target.Priority = source.Priority;
                            target.SubsetList = source.SubsetList;
                            target.InvalidateTime = source.InvalidateTime;

                            if (outp.DataOnDisk)
                            {
                                // When DataSaved is set, the source object is cached with
                                // AddFirst; otherwise it is cached with Add.
                                if (outp.DataSaved)
                                {
                                    target.WeakReferences.AddFirst(WeakReferences.CreateKey(fbDataHelper.StartIndex, fbDataHelper.CountIndexes), fbDataHelper.SourceData);
                                }
                                else
                                {
                                    target.WeakReferences.Add(WeakReferences.CreateKey(fbDataHelper.StartIndex, fbDataHelper.CountIndexes), fbDataHelper.SourceData);
                                }
                            }
                            else
                            {
                                // Data now kept only in memory is served before any weak
                                // reference, so the old weak entries are cleared.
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
            }
            return false;
        }

        private object ReadDataFromBlock(CacheItemFileBlock item, Type typeInstance, int fromIndex, int itemsCount, CacheTracer tracer)
        {
            if (item.BlockData != null)
            {
                using (System.IO.Stream dataStream = item.BlockData.GetReadStream())
                {
                    try
                    {
                        // With no type given, the whole block is deserialized with
                        // BinaryFormatter.
                        if (typeInstance == null)
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            return bf.Deserialize(dataStream);
                        }
                        else
                        {
                            // The type must implement the interface with this full name. It is
                            // then built through its (Stream) constructor, or through (Stream,
                            // Stream, int, int) when a range is asked for, which needs the index
                            // block.
                            if (typeInstance.GetInterface("Quaretix.InShop.Misc.Cache.IDiscCacheItem") == null)
                            {
                                tracer.Add("ReadDataFromDisk error (object has a different instance)");
                                tracer.LogPrioritySet(FileLog.LoggingPriority.LogWarning, true);

                                _sharedObjects.CacheLogObject.DebugToDB("ReadDataFromDisk error (object has a different instance)", typeInstance.Name);
                                return null;
                            }

                            if (itemsCount == -1)
                            {
                                return Activator.CreateInstance(typeInstance, dataStream);
                            }
                            else
                            {
                                if (item.BlockIndex != null)
                                {
                                    using (System.IO.Stream indexStream = item.BlockIndex.GetReadStream())
                                    {
                                        try
                                        {
                                            return Activator.CreateInstance(typeInstance, dataStream, indexStream, fromIndex, itemsCount);
                                        }
                                        finally
                                        {
                                            indexStream.Close();
                                        }
                                    }
                                }
                                else
                                {
                                    tracer.Add("ReadDataFromDisk error (object has a no index data)");
                                    tracer.LogPrioritySet(FileLog.LoggingPriority.LogWarning, true);
                                    return null;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        tracer.Add("ReadDataFromDisk errorMessage: " + ex.Message);
                        tracer.Add("ReadDataFromDisk errorStackTrace: " + ex.StackTrace);
                        tracer.LogPrioritySet(FileLog.LoggingPriority.LogError, true);
                        // The error is traced and rethrown, so callers decide whether it becomes
                        // null.
                        throw;
                    }
                    finally
                    {
                        dataStream.Close();
                    }
                }
            }
            else
            {
                tracer.Add("ReadDataFromDisk error (object has a no block data)");
                tracer.LogPrioritySet(FileLog.LoggingPriority.LogWarning, true);
                return null;
            }
        }

        private void UpdateCacheUtilizationCounters()
        {
            if (_sharedObjects.PerformanceCounterProvider != null)
            {
                // The percentage uses integer division on long, e.g. 2500 of 10000 gives 25 and 1
                // of 300 gives 0. With MaxCountItem 0 the counter is reset instead.
                if (_settings.MaxCountItem > 0) _sharedObjects.PerformanceCounterProvider.SetCounterValue("DiskCachePercentageUtilization", 100 * _countItems.Long / _settings.MaxCountItem);
                else _sharedObjects.PerformanceCounterProvider.ResetCounter("DiskCachePercentageUtilization");
            }
        }
        #endregion

    }
}
