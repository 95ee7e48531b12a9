/*
 * A cache manager that stores nothing: adds and removes report false, lookups return null, and
 * counts and key listings come back empty. Initialize only records the shared objects and
 * settings, and only the settings are read later, by GetCopyKeysByType, so that method needs
 * Initialize to run first. Item creation still builds real CacheItem instances, so callers can go
 * on using them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Quaretix.InShop.Misc.Cache.CacheEmpty
{
    internal class CacheManagerEmpty : Quaretix.InShop.Misc.Cache.ICacheManager
    {
        #region Members and Constructors

        private CacheSharedObjects _sharedObjects = null;
        /// <summary>
        /// Null until Initialize runs; GetCopyKeysByType dereferences it.
        /// </summary>
        private CacheSettings _settings = null;

        public CacheManagerEmpty()
            : base()
        {
        }

        #endregion

        #region Implementation ICacheManager

        public void Initialize(CacheSharedObjects sharedObjects, CacheSettings cacheSettings)
        {
            _sharedObjects = sharedObjects;
            _settings = cacheSettings;
        }

        public void ReInit()
        {
        }

        public CacheItem CreateCacheItem(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID
                                         , int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData)
        {
            // The overload without an owner passes null as the owner id.
            return new CacheItem(objectType, id, null, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData);
        }

        public CacheItem CreateCacheItem(string objectType, string id, string idOwner, int userID, int languageID, int userRoleID, int userGroupID
                                         , int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData)
        {
            return new CacheItem(objectType, id, idOwner, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData);
        }

        public Hashtable GetShallowCopyItems()
        {
            // A new empty table on each call, so callers may change it without affecting anything.
            Hashtable res = new Hashtable();
            return res;
        }

        public void GetSortedScoreArrayListKeys(Hashtable items, ref string[] sortedKeys, ref int[] sortedScore)
        {
            // Both ref arrays are replaced with zero-length ones rather than left as passed, so
            // loops over them see no entries; the items argument is ignored.
            sortedKeys = new string[0];
            sortedScore = new int[0];
        }

        public List<string> GetCopyKeysByType(int hashType)
        {
            // With typed tables enabled callers get an empty list; with them disabled they get
            // null, so they must check for null.
            if (_settings.UseCacheTableTypes)
            {
                return new List<string>(0);
            }
            else
            {
                return null;
            }
        }

        public bool AddCacheItem(string key, CacheItem item, object data, ref int timeout, CacheTracer tracer)
        {
            // False tells the caller the item was not stored; the data is dropped and timeout is
            // left unchanged.
            return false;
        }

        public bool AddCacheItem(string key, CacheItem item, object data, ref int timeout, CacheTracer tracer, List<CacheSubset> subsetList)
        {
            return false;
        }

        public bool RemoveCacheItem(string key, ref int timeout, CacheTracer tracer)
        {
            return false;
        }

        public void MarkToRemoveCacheItems(List<CacheSubset> subsetList, int TimeToDelete, int TimeDelayDelete, ref int timeout, CacheTracer tracer)
        {
        }

        public void RemoveAllByObjectTypesAndXxxID(string[] objectTypes, string xxxID, CacheItem.WhereIDCompareFromCacheItem whereXxxId,
                                                   OnEndAction delOnEndAction, object o)
        {
        }

        public object GetObject(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID
                                , int sessionID, Type typeInstance, int fromIndex, int itemsCount, ref int timeout, CacheTracer tracer, bool returnCacheDataMaker)
        {
            // Null is returned whatever returnCacheDataMaker says, so every lookup is a miss.
            return null;
        }

        public string CacheDirectory
        {
            // The setter discards its value, so reading after a set still gives an empty string.
            get => string.Empty;
            set
            {
            }
        }

        public long CacheItemCount => 0;

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// With nothing stored there is nothing to shrink or stop.
        /// </summary>
        public void ShrinkCache()
        {
        }

        public void StopShrink()
        {
        }
    }
}
