/*
 * An in-memory cache item with a single payload object, kept behind a per-item reader-writer lock
 * that the Data accessors take internally. A read and a replacement of the same item therefore
 * never interleave. The lock is not created at declaration, so each constructor creates it,
 * including the deserialization one. The payload is private to this class and GetObjectData writes
 * only base state, so a deserialized item has null data.
 */
using System;
using System.Runtime.Serialization;
using System.Threading;

namespace Quaretix.ValleTra.Misc.Cache.CacheInMemoryBase
{
    [Serializable]
    public class CacheItemMemoryBase : CacheItem, ISerializable
    {
        /// <summary>
        /// Assigned by every constructor. Data would throw NullReferenceException if a constructor
        /// skipped it.
        /// </summary>
        private ReaderWriterLockSlim _rwLock = null;
        private object _data = null;

        public CacheItemMemoryBase(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
            _rwLock = new ReaderWriterLockSlim();
        }
        public CacheItemMemoryBase(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData) : base(objectType, id, null, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData)
        {
            _rwLock = new ReaderWriterLockSlim();
        }
        public CacheItemMemoryBase(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData) : base(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData)
        {
            _rwLock = new ReaderWriterLockSlim();
        }

        //returns the data as an object
        public object Data
        {
            get
            {
                // The lock covers only reading or swapping the reference. The object it points to
                // is not protected once it is returned.
                _rwLock.EnterReadLock();
                try
                {
                    return _data;
                }
                finally
                {
                    _rwLock.ExitReadLock();
                }
            }
            set
            {
                _rwLock.EnterWriteLock();
                try
                {
                    _data = value;
                }
                finally
                {
                    _rwLock.ExitWriteLock();
                }
            }
        }
        #region Implementation of Abstract Methods from CacheItem
        //returns a string that is displayed in the Status page as the data in the cache item
        public override string GetDataToString()
        {
            // Read once into a local, so the null test and ToString use the same object even if
            // another thread replaces Data in between.
            object data = Data;
            return data == null ? String.Empty : data.ToString();
        }
        //returns a string that is displayed in the Status page as the item - test variables that appear in the web.config file
        public override string GetSomethingToStatus()
        {
            return String.Empty;
        }
        #endregion

        #region ISerializable members	

        /// <summary>
        /// Only base state is serialized; _data is not written.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
