/*
 * A serializable cache item whose payload can be held in memory (Data, PartData) or in file blocks
 * (BlockData, BlockIndex). Its own reader-writer lock is taken by callers through the Enter,
 * TryEnter and Exit methods rather than inside the properties. The TryEnter variants subtract the
 * time spent waiting from the caller's timeout, so several lock attempts can share one budget.
 * Dispose frees both blocks. Serialization carries only base state, so a deserialized item has no
 * blocks or payload.
 */
using System;
using System.Runtime.Serialization;
using System.Threading;
using Quaretix.ValleTra.Misc.Cache;

namespace Quaretix.ValleTra.Misc.Cache.CacheInFileBlocks
{
    [Serializable]
    public class CacheItemFileBlock : CacheItem, ISerializable, IDisposable
    {
        /// <summary>
        /// Created by the field initializer, so every constructor, including the deserialization
        /// one, gets a fresh lock. It uses the default non-recursive policy, so re-entering on the
        /// same thread throws LockRecursionException.
        /// </summary>
        private ReaderWriterLockSlim _rwLockCacheItem = new ReaderWriterLockSlim();
        /// <summary>
        /// Exposed through the WeakReferences property. Nothing in this class clears or serializes
        /// it.
        /// </summary>
        private WeakReferences _wrData = new WeakReferences();

        #region Constructors
        //deserialization constructor
        public CacheItemFileBlock(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
            // GetObjectData writes only base state, so a deserialized item starts with no file
            // blocks.
            BlockData = null;
            BlockIndex = null;
        }
        /// <summary>
        /// This overload passes null as ownerID to the base constructor. Otherwise it matches the
        /// overload below.
        /// </summary>
        public CacheItemFileBlock(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData) : base(objectType, id, null, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData)
        {
            //new constructor
            Data = null;
            PartData = null;
            BlockData = null;
            BlockIndex = null;
        }
        public CacheItemFileBlock(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData) : base(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData)
        {
            //new constructor
            Data = null;
            PartData = null;
            BlockData = null;
            BlockIndex = null;
        }
        #endregion

        #region Public properties
        public object Data { get; set; }
        public object PartData { get; set; }
        public WeakReferences WeakReferences
        {
            get
            {
                return _wrData;
            }
        }
        public Block BlockData { get; set; }
        public Block BlockIndex { get; set; }
        #endregion

        /// <summary>
        /// Frees the data block, then the index block, nulling each one so a second Dispose skips
        /// it. Any exception from Free is swallowed; if freeing BlockData throws, BlockIndex is
        /// left as it was.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (BlockData != null)
                {
                    BlockData.Free();
                    BlockData = null;
                }
                if (BlockIndex != null)
                {
                    BlockIndex.Free();
                    BlockIndex = null;
                }
            }
            catch
            {
            }
        }

        #region Implementation of Abstract Methods from CacheItem
        //returns a string that is displayed in the Status page as the data in the cache item
        public override string GetDataToString()
        {
            // Uses the blocking EnterReadLock. A thread that already holds the write lock on this
            // item would get a LockRecursionException here.
            EnterReadLock();
            try
            {
                // In-memory Data takes precedence. The block description is shown only when Data
                // is null, with PartData prefixed whenever it is set.
                if (Data != null)
                {
                    if (PartData != null)
                        return "PartData: " + PartData.ToString() + "; Data: " + Data.ToString();
                    return "Data: " + Data.ToString();
                }
                else
                {
                    if (PartData != null)
                        return "PartData: " + PartData.ToString() + "; BlockData: " + (BlockData != null ? BlockData.GetBlockToString() : "null");
                    return "BlockData: " + (BlockData != null ? BlockData.GetBlockToString() : "null");
                }
            }
            finally
            {
                // ExitReadLock checks IsReadLockHeld, so the finally block cannot throw even if no
                // read lock is held.
                ExitReadLock();
            }
        }
        //returns a string that is displayed in the Status page as the item - test variables that appear in the web.config file
        public override string GetSomethingToStatus()
        {
            return String.Empty;
        }
        #endregion

        #region Public members      
        public void EnterReadLock()
        {
            _rwLockCacheItem.EnterReadLock();
        }
        /// <summary>
        /// Subtracts the measured wait from timeout. For example, timeout 500 with a 120 ms wait
        /// leaves 380, and a 600 ms wait leaves 0. An infinite timeout of -1 is never greater than
        /// the elapsed time, so it also comes back as 0.
        /// </summary>
        public bool TryEnterReadLock(ref int timeout)
        {
            System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
            stopWatch.Restart();
            bool res = _rwLockCacheItem.TryEnterReadLock(timeout);
            stopWatch.Stop();
            // Convert.ToInt32 rounds the fractional milliseconds to the nearest whole number.
            int elapse = Convert.ToInt32(stopWatch.Elapsed.TotalMilliseconds);
            timeout = (timeout > elapse) ? timeout - elapse : 0;
            return res;
        }
        public void ExitReadLock()
        {
            // The guard makes an unmatched or repeated Exit call a no-op instead of a
            // SynchronizationLockException.
            if (_rwLockCacheItem.IsReadLockHeld)
            {
                _rwLockCacheItem.ExitReadLock();
            }
        }
        public void EnterWriteLock()
        {
            _rwLockCacheItem.EnterWriteLock();
        }
        /// <summary>
        /// Same budget arithmetic as TryEnterReadLock, applied to the write lock.
        /// </summary>
        public bool TryEnterWriteLock(ref int timeout)
        {
            System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
            stopWatch.Restart();
            bool res = _rwLockCacheItem.TryEnterWriteLock(timeout);
            stopWatch.Stop();
            int elapse = Convert.ToInt32(stopWatch.Elapsed.TotalMilliseconds);
            timeout = (timeout > elapse) ? timeout - elapse : 0;
            return res;
        }
        public void ExitWriteLock()
        {
            if (_rwLockCacheItem.IsWriteLockHeld)
            {
                _rwLockCacheItem.ExitWriteLock();
            }
        }
        #endregion

        #region ISerializable members
        /// <summary>
        /// Adds nothing of its own. Payload and block references are not written.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
