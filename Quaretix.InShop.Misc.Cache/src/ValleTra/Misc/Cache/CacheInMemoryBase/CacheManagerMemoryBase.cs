/*
 * Keeps cache items in memory in a lock-protected hash table, together with a separate item
 * counter, an optional index of keys by object type, subset tracking, and a shrinker that evicts
 * items. Initialize must run first. It gives the shrinker callbacks for the count, for removal and
 * for key-by-type lookup, so evictions go through RemoveCacheItem and keep the counter and type
 * index in step. Adding first tries a read, then an upgrade-insert; if another thread stored the
 * key in between, the add becomes an update of that item. Reads rebuild the key from the request,
 * then check type and id hashes, expiry and subset deletion marks before returning data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaretix.ValleTra.Misc.Cache;
using zif = Quaretix.InShop.Misc.FileLog;

namespace Quaretix.ValleTra.Misc.Cache.CacheInMemoryBase
{
    internal class CacheManagerMemoryBase : ICacheManager, IDisposable
    {
        private CacheSharedObjects _sharedObjects = null;
        private CacheSettings _settings = null;

        //Storage of all the items
        private LockHashTables _items = null;
        /// <summary>
        /// Counts items apart from the table. It is incremented only when TryUpgrade stored this
        /// call's item, and decremented only on a successful TryRemove.
        /// </summary>
        private LockLong _countItems = null;
        private CacheTableTypes _cTableTypes = null;

        private CacheSubsetManager _cSubsetManager = null;
        private ShrinkMemoryBase _shrink = null;

        public CacheManagerMemoryBase()
        {
        }

        //initialize the underlying storage for the cache
        public void Initialize(CacheSharedObjects sharedObjects, CacheSettings cacheSettings)
        {
            _sharedObjects = sharedObjects;
            _settings = cacheSettings;
            //create a new hashtable
            _items = new LockHashTables(_settings.MaxCountItem, _settings.CountItemsInPart);
            _countItems = new LockLong();
            _cTableTypes = new CacheTableTypes();
            _cSubsetManager = new CacheSubsetManager();
            // The count lambda reads the _countItems field on every call, so after ReInit the
            // shrinker sees the new counter. The method groups are bound to this instance.
            _shrink = new ShrinkMemoryBase(_sharedObjects, _settings, (() => { return _countItems.Long; }), RemoveCacheItem, GetCopyKeysByType);
        }
        /// <summary>
        /// Depends on _settings from Initialize. The subset manager and the shrinker are kept, and
        /// items in the old table are not marked deleted.
        /// </summary>
        public void ReInit()
        {
            // The table, the item counter and the type index are all replaced here.
            _items = new LockHashTables(_settings.MaxCountItem, _settings.CountItemsInPart);
            _countItems = new LockLong();
            _cTableTypes = new CacheTableTypes();
        }


        //creates a new CacheItemMemoryBase
        public CacheItem CreateCacheItem(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData)
        {
            return new CacheItemMemoryBase(objectType, id, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData);
        }
        public CacheItem CreateCacheItem(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData)
        {
            return new CacheItemMemoryBase(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData);
        }

        public Hashtable GetShallowCopyItems()
        {
            return _items.Clone();
        }

        /// <summary>
        /// Scores the given table with the configured weights and splits the result into two
        /// parallel arrays: sortedKeys[i] belongs to sortedScore[i]. The order comes from
        /// ShrinkCacheScoreComparer.
        /// </summary>
        public void GetSortedScoreArrayListKeys(Hashtable items, ref string[] sortedKeys, ref int[] sortedScore)
        {
            ArrayList al = _shrink.GetSortedScoreArayList(items, _settings.ShrinkPriorityWeightItem, _settings.ShrinkUsageWeightItem);
            sortedKeys = new string[al.Count];
            sortedScore = new int[al.Count];
            int i = 0;
            foreach (ShrinkCacheItemInfo item in al)
            {
                sortedKeys[i] = item.Key;
                sortedScore[i] = item.Score;
                i++;
            }
        }
        /// <summary>
        /// Returns null when the type index is disabled, so the shrinker's callers must handle
        /// null.
        /// </summary>
        public List<string> GetCopyKeysByType(int hashType)
        {
            if (_settings.UseCacheTableTypes)
            {
                return _cTableTypes.Clone(hashType);
            }
            return null;
        }

        //adds an item to the underlying storage
        public bool AddCacheItem(string key, CacheItem item, object data, ref int timeout, CacheTracer tracer)
        {
            return AddCacheItem(key, item, data, ref timeout, tracer, null);
        }
        /// <summary>
        /// Subsets are resolved before the table lookup and use the same timeout budget, so the
        /// table operations get whatever time remains.
        /// </summary>
        public bool AddCacheItem(string key, CacheItem item, object data, ref int timeout, CacheTracer tracer, List<CacheSubset> subsetList)
        {
            _sharedObjects.CacheLogObject.DebugToDB(new string[] { "Started AddCacheItem to memory", key });
            if (!_settings.CacheEnabled.Bool)
            {
                _sharedObjects.CacheLogObject.DebugToDB(new string[] { "AddCacheItem completed (not enabled)", key });
                return false;
            }

            // Throws if the caller passed an item not created by this manager's CreateCacheItem.
            CacheItemMemoryBase cimb = GetCacheItemMemoryBaseWithTest(item);

            List<CacheItemSubset> subsetItemList = null;
            if (subsetList != null)
            {
                subsetItemList = _cSubsetManager.GetOrCreateItemSubsets(subsetList, ref timeout, tracer);
            }

            //test the item in the hashtable based on the key
            cimb.KeyInit(key);
            cimb.Data = data;
            cimb.SubsetList = subsetItemList;
            // AddedOn feeds the shrink score's recent-addition bonus.
            cimb.AddedOn.DateTime = DateTime.Now;

            object o;
            // Fast path under a read lock. An existing item receives the new fields in place, so
            // holders of that instance (for example a CacheDataMaker) see the new data. The
            // counter is unchanged and the new item is discarded.
            if ((o = _items.TryRead(key, ref timeout)) != null)
            {
                CacheItemMemoryBase item2 = GetCacheItemMemoryBaseWithTest(o);
                //the item already exists, update it
                UpdateItemByItem(item2, cimb);
                _sharedObjects.CacheLogObject.DebugToDB(new string[] { "AddCacheItem completed (actualized)", key });
                return true;
            }
            // TryUpgrade returns the item now stored under the key, which is either cimb itself or
            // one another thread stored first. A null result is logged as a timeout.
            if ((o = _items.TryUpgrade(key, cimb, ref timeout)) != null)
            {
                CacheItemMemoryBase item2 = GetCacheItemMemoryBaseWithTest(o);
                // The reference test distinguishes a real insert from losing a race to another
                // adder.
                if (!object.ReferenceEquals(item2, cimb))
                {
                    //the item already exists, update it
                    UpdateItemByItem(item2, cimb);
                    _sharedObjects.CacheLogObject.DebugToDB(new string[] { "AddCacheItem completed (actualized)", key });
                }
                else
                {
                    //the new item was stored
                    _countItems.Inc(); //právě se přidala položka
                    if (_settings.UseCacheTableTypes)
                    {
                        _cTableTypes.Add(cimb.ObjectType, cimb.Key);
                    }
                    _sharedObjects.CacheLogObject.DebugToDB(new string[] { "AddCacheItem completed (added)", key });
                    UpdateCacheUtilizationCounters();
                    // Once the count reaches the limit, for example 1000 of MaxCountItem 1000, a
                    // shrink task is queued on every further insert until the count drops. A
                    // MaxCountItem of 0 disables this.
                    if (_settings.MaxCountItem > 0 && _countItems.Long >= _settings.MaxCountItem)
                    {
                        _shrink.AddDefaultShrinkTask(_items);
                    }
                }
                return true;
            }
            _sharedObjects.CacheLogObject.DebugToDB(new string[] { "AddCacheItem completed (timeout)", key });
            return false;
        }

        /// <summary>
        /// Also called by the shrinker through the delegate passed in Initialize.
        /// </summary>
        public bool RemoveCacheItem(string key, ref int timeout, CacheTracer tracer)
        {
            _sharedObjects.CacheLogObject.DebugToDB(new string[] { "Started RemoveCacheItem from memory", key });
            if (!_settings.CacheEnabled.Bool)
            {
                _sharedObjects.CacheLogObject.DebugToDB(new string[] { "RemoveCacheItem completed (not enabled)", key });
                return false;
            }

            CacheItem removeCI = null;
            if ((removeCI = (CacheItem)_items.TryRemove(key, ref timeout)) != null)
            {
                _countItems.Dec(); //mažu záznam
                _sharedObjects.CacheCurrentStateAndStatistics.RemoveInternalCounter.Inc();
                if (_settings.UseCacheTableTypes)
                {
                    _cTableTypes.Remove(removeCI.ObjectType, removeCI.Key);
                }
                // GetMemoryBaseData checks DataDeleted before returning data, which matters for
                // CacheDataMaker wrappers that still hold this item.
                removeCI.SetDataDeleted();
                _sharedObjects.CacheLogObject.DebugToDB(new string[] { "RemoveCacheItem completed (removed)", key });
                UpdateCacheUtilizationCounters();
                return true;
            }
            else
            {
                // After a failed TryRemove, a remaining budget of 0 is logged as a timeout and
                // anything else as a missing item. A call that starts with timeout 0 and finds no
                // item is therefore logged as a timeout.
                if (timeout == 0)
                {
                    _sharedObjects.CacheLogObject.DebugToDB(new string[] { "RemoveCacheItem completed (timeout)", key });
                }
                else
                {
                    _sharedObjects.CacheLogObject.DebugToDB(new string[] { "RemoveCacheItem completed (item not exist)", key });
                }
            }
            return false;
        }
        /// <summary>
        /// Only updates subset deletion marks. The items stay in the table, and GetObject then
        /// refuses them through the ToDelete checks.
        /// </summary>
        public void MarkToRemoveCacheItems(List<CacheSubset> subsetList, int TimeToDelete, int TimeDelayDelete, ref int timeout, CacheTracer tracer)
        {
            _cSubsetManager.DeleteItemSubsets(subsetList, TimeToDelete, TimeDelayDelete, ref timeout, tracer);
        }
        /// <summary>
        /// Handed to the shrinker as a task, which DoShrinkTask runs in its DeleteTypeAndXxxID
        /// case. Nothing is removed before this returns.
        /// </summary>
        public void RemoveAllByObjectTypesAndXxxID(string[] objectTypes, string xxxID, CacheItem.WhereIDCompareFromCacheItem whereXxxId, OnEndAction delOnEndAction, object o)
        {
            _shrink.AddRemoveAllByObjectTypesAndXxxIDTask(_items, objectTypes, xxxID, whereXxxId, delOnEndAction, o);
        }

        /// <summary>
        /// Delegate target for CacheDataMaker. It takes a fresh timeout from TimeoutLockGet instead
        /// of the original caller's budget, logs exceptions and returns null for them, and always
        /// flushes the tracer.
        /// </summary>
        public object GetMemoryBaseData(CacheItem item)
        {
            if (_settings.CacheEnabled.Bool && item != null)
            {
                CacheTracer tracer = new CacheTracer(_sharedObjects.CacheLogToFile, false);
                try
                {
                    //now test the cache item
                    CacheItemMemoryBase cimb = GetCacheItemMemoryBaseWithTest(item);
                    if (cimb.DataDeleted)
                        return null;
                    //the object exists
                    int timeout = _settings.TimeoutLockGet;
                    return GetObject(cimb, ref timeout, tracer);
                }
                catch (Exception x)
                {
                    _sharedObjects.CacheManagerStateAndStatistics.WriteException("GetMemoryBaseData", x);
                    tracer.Add("GetMemoryBaseData errorMessage: " + x.Message);
                    tracer.Add("GetMemoryBaseData errorStackTrace: " + x.StackTrace);
                    tracer.LogPrioritySet((zif.LoggingPriority)200, true);
                }
                finally
                {
                    tracer.FlushWithPriority();
                }
            }
            return null;
        }
        /// <summary>
        /// typeInstance is ignored, and the whole payload is returned.
        /// </summary>
        public object GetMemoryBaseTypeData(CacheItem item, Type typeInstance)
        {
            return GetMemoryBaseData(item);
        }
        /// <summary>
        /// The index range and type are ignored, and the whole payload is returned.
        /// </summary>
        public object GetMemoryBaseIndexData(CacheItem item, int fromIndex, int itemsCount, Type typeInstance)
        {
            return GetMemoryBaseData(item);
        }
        /// <summary>
        /// Part data is not kept in memory, so this always returns null.
        /// </summary>
        public object GetMemoryBasePartData(CacheItem item)
        {
            return null;
        }

        /// <summary>
        /// With returnCacheDataMaker set, a wrapper is returned without checking expiry. The expiry
        /// and subset checks run later, when the wrapper calls GetMemoryBaseData.
        /// </summary>
        public object GetObject(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, Type typeInstance, int fromIndex, int itemsCount, ref int timeout, CacheTracer tracer, bool returnCacheDataMaker)
        {
            _sharedObjects.CacheLogObject.DebugToDB(new string[] { "Started GetObject from memory",
                objectType, id, Convert.ToString(userID), Convert.ToString(languageID), Convert.ToString(userRoleID), Convert.ToString(userGroupID),
                (typeInstance == null) ? "null" : typeInstance.Name, Convert.ToString(fromIndex), Convert.ToString(itemsCount) });
            if (!_settings.CacheEnabled.Bool)
            {
                _sharedObjects.CacheLogObject.DebugToDB(new string[] { "GetObject completed (not enabled)", objectType });
                return null;
            }
            //creates the key
            string key = _sharedObjects.CreateKey(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID);

            //tests the object in the hashtable based on the key
            object o;
            if ((o = _items.TryRead(key, ref timeout)) != null)
            {
                //now test the cache item
                CacheItemMemoryBase cimb = GetCacheItemMemoryBaseWithTest(o);
                // The stored ObjectType and ID are compared against string hash codes. An item
                // found under the key but with a different type or id is treated as a miss.
                if (objectType.GetHashCode() != cimb.ObjectType || id.GetHashCode() != cimb.ID)
                {
                    tracer.Add("GetObject completed (object has a different type, or id)");
                    tracer.LogPrioritySet((zif.LoggingPriority)150, true);
                    _sharedObjects.CacheLogObject.DebugToDB(new string[] { "GetObject completed (object has a different type, or id)", key });
                    return null;
                }
                else if (returnCacheDataMaker)
                {
                    _sharedObjects.CacheLogObject.DebugToDB(new string[] { "GetObject completed (CacheDataMaker returned)", key });
                    return new CacheDataMaker(cimb, (GetData)GetMemoryBaseData, (GetTypeData)GetMemoryBaseTypeData, (GetIndexData)GetMemoryBaseIndexData, (GetPartData)GetMemoryBasePartData);
                }
                else
                    return GetObject(cimb, ref timeout, tracer);
            }
            else
            {
                if (timeout == 0)
                {
                    _sharedObjects.CacheLogObject.DebugToDB(new string[] { "GetObject completed (timeout)", key });
                }
                else
                {
                    _sharedObjects.CacheLogObject.DebugToDB(new string[] { "GetObject completed (not exist)", key });
                }
            }
            return null;
        }

        /// <summary>
        /// The timeout parameter is not used here. An expired item is not removed; it stays in the
        /// table until removal or a shrink.
        /// </summary>
        private object GetObject(CacheItemMemoryBase cimb, ref int timeout, CacheTracer tracer)
        {
            bool resultObject = true;
            if (cimb.InvalidateTime.DateTime < DateTime.Now)
            {
                resultObject = false;
            }
            else
            {
                if (cimb.SubsetList != null)
                {
                    foreach (CacheItemSubset cis in cimb.SubsetList)
                    {
                        if (cis.ToDelete)
                        {
                            // A subset marked ToDelete rejects the item once its delete time has
                            // passed, or earlier when RandomDeleteBeforeTimeElapse is true.
                            if (DateTime.Now > cis.DateTimeToDelete || cis.RandomDeleteBeforeTimeElapse)
                            {
                                resultObject = false;
                                break;
                            }
                        }
                    }
                }
            }
            if (!resultObject)
            {
                tracer.Add("GetObject completed (object expired)");
                _sharedObjects.CacheLogObject.DebugToDB(new string[] { "GetObject completed (object expired)", cimb.Key });
                return null;
            }
            //the object exists and have been opened, return it
            cimb.AccessedCounter.Inc();
            _sharedObjects.CacheLogObject.DebugToDB(new string[] { "GetObject completed (object returned)", cimb.Key });
            return cimb.Data;
        }

        public void ShrinkCache()
        {
            // Unlike the automatic trigger in AddCacheItem, this queues a default shrink
            // regardless of the item count.
            _shrink.AddDefaultShrinkTask(_items);
        }

        public void StopShrink()
        {
            if (_shrink != null)
                _shrink.Stop(true);
        }

        /// <summary>
        /// The memory cache has no directory. The getter always returns an empty string and the
        /// setter discards the value.
        /// </summary>
        public String CacheDirectory
        {
            get
            {
                return String.Empty;
            }
            set
            {
            }
        }

        public long CacheItemCount
        {
            get
            {
                return _countItems.Long;
            }
        }

        /// <summary>
        /// Stops the shrinker, then clears the table. The counter and the type index are left as
        /// they are.
        /// </summary>
        public void Dispose()
        {
            if (_shrink != null)
            {
                _shrink.Stop(false);
            }
            _items.Clear();
        }

        #region Private methods      
        /// <summary>
        /// A null argument also fails the is test, so null raises the same exception.
        /// </summary>
        private CacheItemMemoryBase GetCacheItemMemoryBaseWithTest(object o)
        {
            if (!(o is CacheItemMemoryBase))
            {
                throw new Exception("Object is not CacheItemMemoryBase");
            }
            return o as CacheItemMemoryBase;
        }

        /// <summary>
        /// Only payload, priority, subsets and the two times are copied. Key, ObjectType and
        /// AccessedCounter stay on the target, so its usage history survives the update.
        /// </summary>
        private void UpdateItemByItem(CacheItemMemoryBase target, CacheItemMemoryBase source)
        {
            target.Data = source.Data;
            target.Priority = source.Priority;
            target.SubsetList = source.SubsetList;
            target.AddedOn = source.AddedOn;
            target.InvalidateTime = source.InvalidateTime;
        }

        /// <summary>
        /// Utilization uses integer division: 250 items with MaxCountItem 1000 gives 25. With no
        /// limit the counter is reset instead.
        /// </summary>
        private void UpdateCacheUtilizationCounters()
        {
            if (_sharedObjects.PerformanceCounterProvider != null)
            {
                if (_settings.MaxCountItem > 0)
                    _sharedObjects.PerformanceCounterProvider.SetCounterValue("MemoryCachePercentageUtilization", ((100 * _countItems.Long) / _settings.MaxCountItem));
                else
                    _sharedObjects.PerformanceCounterProvider.ResetCounter("MemoryCachePercentageUtilization");
            }
        }
        #endregion
    }
}
