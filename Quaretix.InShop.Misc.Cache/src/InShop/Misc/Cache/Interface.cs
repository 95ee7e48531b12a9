using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Quaretix.InShop.Misc.Cache.CacheInFileBlocks;

namespace Quaretix.InShop.Misc.Cache
{
    /// <summary>
    /// Internal interface for cache manager.
    /// </summary>
    internal interface ICacheManager : IDisposable
    {
        /// <summary>
        /// Must be called before any other member; implementations may read the settings passed
        /// here.
        /// </summary>
        void Initialize(CacheSharedObjects sharedObjects, CacheSettings cacheSettings);
        void ReInit();

        CacheItem CreateCacheItem(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID
            , int sessionID, int priority, DateTime invalidateTime, CacheType cacheType
            , bool randomData);

        CacheItem CreateCacheItem(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID
            , int sessionID, int priority, DateTime invalidateTime, CacheType cacheType
            , bool randomData);

        Hashtable GetShallowCopyItems();

        /// <summary>
        /// Outputs are passed by ref so the implementation can replace the arrays. The two arrays
        /// are read together, keys alongside their scores.
        /// </summary>
        void GetSortedScoreArrayListKeys(Hashtable items, ref string[] sortedKeys, ref int[] sortedScore);

        /// <summary>
        /// May return null instead of a list, so callers must check for null before using the
        /// result.
        /// </summary>
        List<string> GetCopyKeysByType(int hashType);

        /// <summary>
        /// Returns whether the item was stored. A false result means the data was not cached and
        /// must not be expected on the next lookup.
        /// </summary>
        bool AddCacheItem(string key, CacheItem item, object data, ref int timeout, CacheTracer tracer);
        bool AddCacheItem(string key, CacheItem item, object data, ref int timeout, CacheTracer tracer, List<CacheSubset> subsetList);

        bool RemoveCacheItem(string key, ref int timeout, CacheTracer tracer);
        /// <summary>
        /// Marks items in the given subsets for deferred removal using the given time values rather
        /// than removing them at once.
        /// </summary>
        void MarkToRemoveCacheItems(List<CacheSubset> subsetList, int TimeToDelete, int TimeDelayDelete
            , ref int timeout, CacheTracer tracer);

        /// <summary>
        /// Completion is reported through delOnEndAction together with the caller's object o.
        /// </summary>
        void RemoveAllByObjectTypesAndXxxID(string[] objectTypes
            , string xxxID, CacheItem.WhereIDCompareFromCacheItem whereXxxId
            , OnEndAction delOnEndAction, object o);

        /// <summary>
        /// A null return is a miss. The fromIndex and itemsCount arguments select part of a list,
        /// and typeInstance is passed to the fetch callbacks that take a type.
        /// </summary>
        object GetObject(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID,
            int sessionID, Type typeInstance, int fromIndex, int itemsCount, ref int timeout, CacheTracer tracer, bool returnCacheDataMaker);

        /// <summary>
        /// Frees cache space. StopShrink interrupts a shrink that is still running.
        /// </summary>
        void ShrinkCache();
        void StopShrink();        

        string CacheDirectory { get; set; }
        /// <summary>
        /// Counts the stored items; the do-nothing manager always reports 0.
        /// </summary>
        long CacheItemCount { get; }
    }

    /// <summary>
    /// Internal interface for cache manager so that internals and disposes of ICacheManager can be
    /// clean without need of pure destruction of CacheManager instance.
    /// </summary>
    internal interface IClearCacheManager
    {
        /// <summary>
        /// Indicates that an instance of the cache manager can be cleared.
        /// </summary>
        bool CanClearInstance();

        /// <summary>
        /// Clears internal cache structures.
        /// </summary>
        /// <param name="bFreeResources">Indicates that resources should be freed.</param>
        void ClearInstance(
            bool bFreeResources);
    }

    /// <summary>
	/// Indicates that item can be saved to disk.
	/// </summary>
	public interface IDiscCacheItem
    {
        /// <summary>
        /// Called before item is saved to disc.
        /// </summary>
        /// <param name="dataStream">Stream where object should be saved. Position in the stream denotes
        /// the position where data should be saved.</param>
        /// <param name="indexStream">Stream where object should be saved. Position in the stream denotes
        /// the position where data should be saved. This stream can be null.</param>
        /// <param name="startIndex"></param>
        /// <param name="countIndexes"></param>
        void SaveToStream(Stream dataStream, Stream indexStream, out int startIndex, out int countIndexes);

        /// <summary>
        /// Creates empty copy of the item.
        /// </summary>
        /// <param name="dateInserted">Denotes the timestamp item is created. If cache is searching items for discarding, this stamp is used to determine if item was not rewritten by
        /// another version in the meantime.</param>
        object CreateEmptyCopy(
            DateTime dateInserted);

        /// <summary>
        /// Indicates if object can be saved to memory.
        /// </summary>
        bool SaveToMemoryAllowed();
    }

    /// <summary>
    /// Indicates that part of list of data can be saved to memory.
    /// </summary>
    public interface IDiscCacheItemEx : IDiscCacheItem
    {
        /// <summary>
        /// Method called when the first part of an list of object is being saved to the memory only.
        /// </summary>
        object SavePartDataToMemory();
    }

    /// <summary>
    /// Delegate called when an action ends.
    /// </summary>
    public delegate void OnEndAction(bool success, object o);
}

namespace Quaretix.InShop.Misc.Cache.CacheInFileBlocks
{
    /// <summary>
    /// Interface for file blocks cache manager.
    /// </summary>
    public interface ICacheFileBlocks : IDisposable
    {
        /// <summary>
        /// Returns whether the block files in the directory could be opened or created.
        /// </summary>
        bool Initialize(string directory);

        /// <summary>
        /// The dataSize argument picks which pool the block comes from, the pool block sizes being
        /// the eBlockAlignment values. For example, 300 bytes would fit a 512-byte block if the
        /// smallest block that fits is chosen.
        /// </summary>
        Block GetBlock(int dataSize, ref int timeout);
    }

    /// <summary>
    /// Determines sizes of blocks which are allocated from file. In fact, these items denotes the sizes of pools from which blocks are allocated.
    /// Every pool consists of many blocks of the same size.
    /// </summary>
    public enum eBlockAlignment
    {
        /// <summary>
        /// Block of 256 bytes.
        /// </summary>
        B256 = 256,
        /// <summary>
        /// Block of 512 bytes.
        /// </summary>
        B512 = 512,
        /// <summary>
        /// Block of 1024 bytes.
        /// </summary>
        B1024 = 1024,
        /// <summary>
        /// Block of 2048 bytes.
        /// </summary>
        B2048 = 2048,
        /// <summary>
        /// Block of 4096 bytes.
        /// </summary>
        B4096 = 4096,
        /// <summary>
        /// Block of 8192 bytes.
        /// </summary>
        B8192 = 8192,
        /// <summary>
        /// Block of 16Kb bytes.
        /// </summary>
        B16384 = 16384,
        /// <summary>
        /// Block of 32Kb bytes.
        /// </summary>
        B32768 = 32768,
        /// <summary>
        /// Block of 64Kb bytes.
        /// </summary>
        B65536 = 65536,
        /// <summary>
        /// Block of 128Kb bytes.
        /// </summary>
        B131072 = 131072,
        /// <summary>
        /// Block of 256Kb bytes.
        /// </summary>
        B262144 = 262144,
        /// <summary>
        /// Block of 8Mb bytes.
        /// </summary>
        B8388608 = 8388608,
        /// <summary>
        /// Block of 32Mb bytes.
        /// </summary>
        B33554432 = 33554432,
    }
}
