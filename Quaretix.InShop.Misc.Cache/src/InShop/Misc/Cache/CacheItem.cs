/*
 * Holds one cache entry's identity and lifecycle. The constructor reduces the object type, id and
 * owner strings to hash codes and stores the user, role, group, session, language and cache type
 * alongside them. Fields that change while the item is shared, such as priority, invalidate time,
 * access count and the deleted flag, sit in lock wrappers. The subset list is swapped under a
 * reader-writer lock. Status is worked out on each read by getStatus from the invalidate time, the
 * deleted flag and each subset's delete schedule. GetObjectData and the serialization constructor
 * round-trip the same named values, so their names must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;

namespace Quaretix.InShop.Misc.Cache
{
    /// <summary>
    /// Cache entry identified by hashed object type and id plus user, role, group, session and
    /// language; the lock wrappers hold the fields that change after creation.
    /// </summary>
    [Serializable]
    public class CacheItem : ISerializable
    {
        public enum WhereIDCompareFromCacheItem
        {
            None = 0,
            IdCacheItem = 1,
            IdOwner = 2,
        };

        /// <summary>
        /// getStatus can return each of these five values, and INVALID covers both an expired item
        /// and a subset past its delete time.
        /// </summary>
        public enum CacheItemStatus { VALID, INVALID, INVALIDATING, DELAYED_INVALIDATING, DELETED };

        private int _objectType;
        private int _id;
        private int _idOwner;
        /// <summary>
        /// Unlike the type and id, the owner keeps its raw text beside the hash, so callers can
        /// read back the original string.
        /// </summary>
        private string _strIDOwner;
        private int _userID;
        private int _userRoleID;
        private int _userGroupID;
        private int _sessionID;
        private CacheType _cacheType;
        private int _languageID;
        private bool _randomData;

        /// <summary>
        /// Both constructors replace this null with an empty list, so the Exceptions getter never
        /// returns null after construction.
        /// </summary>
        private List<Exception> _Exceptions = null;

        /// <summary>
        /// Guards only reads and writes of the list reference in SubsetList, not changes to the
        /// list's contents.
        /// </summary>
        private ReaderWriterLockSlim _rwLockSubset = new ReaderWriterLockSlim();
        /// <summary>
        /// Stays null until SubsetList is set, and getStatus treats null the same as no subsets.
        /// </summary>
        private List<CacheItemSubset> _subsetsItemList = null;

        /// <summary>
        /// Not serialized, so after loading it holds whatever a new LockDateTime starts with.
        /// </summary>
        private LockDateTime _addedOn = new LockDateTime();
        private LockBool _dataDeleted = new LockBool(false);
        private LockLong _priority = new LockLong(0);
        private LockDateTime _invalidateTime = new LockDateTime();
        /// <summary>
        /// Nothing in this class increments it; callers update it through the AccessedCounter
        /// wrapper.
        /// </summary>
        private LockLong _accessedCounter = new LockLong(0);

        /// <summary>
        /// Set only by KeyInit or by deserialization.
        /// </summary>
        private string _key = null;

        /// <summary>
        /// Restores the fields written by GetObjectData; RandomData defaults to false on data
        /// that lacks it.
        /// </summary>
        public CacheItem(SerializationInfo info, StreamingContext ctxt)
        {
            // AccessedCounter is written as a long but read back as Int32, so a count beyond int
            // range fails on load.
            _accessedCounter.Long = (int)info.GetValue("AccessedCounter", typeof(Int32));
            // Values are looked up by name, so the order of these reads need not match the order
            // in GetObjectData.
            _cacheType = (CacheType)info.GetValue("CacheType", typeof(CacheType));
            _id = (int)info.GetValue("ID", typeof(int));
            _invalidateTime.DateTime = (DateTime)info.GetValue("InvalidateTime", typeof(DateTime));
            _key = (string)info.GetValue("Key", typeof(string));
            _objectType = (int)info.GetValue("ObjectType", typeof(int));
            // The loaded priority skips the 1 to 10 clamp in the Priority setter.
            _priority.Long = (int)info.GetValue("Priority", typeof(int));
            _sessionID = (int)info.GetValue("SessionID", typeof(int));
            _userGroupID = (int)info.GetValue("UserGroupID", typeof(int));
            _userID = (int)info.GetValue("UserID", typeof(int));
            _userRoleID = (int)info.GetValue("UserRoleID", typeof(int));
            _languageID = (int)info.GetValue("LanguageID", typeof(int));
            _randomData = false;
            // Scanning the entries avoids GetValue, which throws SerializationException when a
            // name is absent.
            foreach (SerializationEntry entry in info)
                if (entry.Name == "RandomData")
                    _randomData = (bool)entry.Value;

            // Owner id, subsets and deleted flag are not serialized and start as defaults after
            // loading.
            _Exceptions = new List<Exception>();
        }

        /// <summary>
        /// objectType and id must not be null, because GetHashCode is called on them directly.
        /// </summary>
        public CacheItem(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData)
        {
            // Only hashes of the strings are kept, so comparisons go through GetHashCode and two
            // different strings with equal hashes match.
            _objectType = objectType.GetHashCode();
            // String hash codes are not guaranteed to stay the same across processes, so a
            // deserialized ID may not equal a hash computed again from the same string.
            _id = id.GetHashCode();
            // A null or empty owner gives IDOwner 0 and leaves StrIDOwner null.
            if (!string.IsNullOrEmpty(ownerID))
            {
                _idOwner = ownerID.GetHashCode();
                _strIDOwner = ownerID;
            }
            else
                _idOwner = 0;
            _userID = userID;
            _userRoleID = userRoleID;
            _userGroupID = userGroupID;
            _sessionID = sessionID;
            // Compared against DateTime.Now in getStatus, so it is read as local time.
            _invalidateTime.DateTime = invalidateTime;
            // Writes the field directly and bypasses the clamp, so a priority of 25 is stored as
            // 25 until the Priority setter is used.
            _priority.Long = priority;
            _cacheType = cacheType;
            _languageID = languageID;
            _randomData = randomData;

            _Exceptions = new List<Exception>();
        }

        /// <summary>
        /// Returns the live list with no locking, so concurrent callers adding to it must
        /// coordinate themselves.
        /// </summary>
        public List<Exception> Exceptions
        {
            get
            {
                return _Exceptions;
            }
            private set
            {
                _Exceptions = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole list at once, and a reader gets the reference without a
        /// copy.
        /// </summary>
        public List<CacheItemSubset> SubsetList
        {
            get
            {
                _rwLockSubset.EnterReadLock();
                try
                {
                    return _subsetsItemList;
                }
                finally
                {
                    _rwLockSubset.ExitReadLock();
                }
            }

            set
            {
                _rwLockSubset.EnterWriteLock();
                try
                {
                    _subsetsItemList = value;
                }
                finally
                {
                    _rwLockSubset.ExitWriteLock();
                }
            }
        }

        public int ObjectType
        {
            get
            {
                return _objectType;
            }
        }

        public int ID
        {
            get
            {
                return _id;
            }
        }

        public int IDOwner
        {
            get
            {
                return _idOwner;
            }
        }

        public string StrIDOwner
        {
            get
            {
                return _strIDOwner;
            }
        }

        /// <summary>
        /// Replaces the wrapper object itself, with no lock, unlike the fields guarded by
        /// _rwLockSubset.
        /// </summary>
        public LockDateTime AddedOn
        {
            get
            {
                return _addedOn;
            }
            set
            {
                _addedOn = value;
            }
        }

        public bool DataDeleted
        {
            get
            {
                return _dataDeleted.Bool;
            }
        }

        public int UserID
        {
            get
            {
                return _userID;
            }
        }

        public int Priority
        {
            get
            {
                // The underlying long is cast to int.
                return (int)_priority.Long;
            }
            set
            {
                // Clamps to the range 1 to 10, for example 0 becomes 1 and 25 becomes 10.
                if (value >= 1 && value <= 10)
                    _priority.Long = value;
                else if (value > 10)
                    _priority.Long = 10;
                else if (value < 1)
                    _priority.Long = 1;
            }
        }

        public int UserRoleID
        {
            get
            {
                return _userRoleID;
            }
        }

        public CacheType CacheType
        {
            get
            {
                return _cacheType;
            }
        }

        public LockDateTime InvalidateTime
        {
            get
            {
                return _invalidateTime;
            }
            set
            {
                _invalidateTime = value;
            }
        }

        /// <summary>
        /// Returns the wrapper rather than its value, so callers change the count in place.
        /// </summary>
        public LockLong AccessedCounter
        {
            get
            {
                return _accessedCounter;
            }
        }

        /// <summary>
        /// Recomputed on every read, so the same item can move from VALID to INVALID between two
        /// reads as time passes.
        /// </summary>
        public CacheItemStatus Status
        {
            get
            {
                return getStatus();
            }
        }

        public string Key
        {
            get
            {
                return _key;
            }
        }

        /// <summary>
        /// Sets the key only once; returns false and keeps the old key if one is already set.
        /// </summary>
        public bool KeyInit(string key)
        {
            // An empty string counts as unset, so after KeyInit("") a later call can still replace
            // the key.
            if (string.IsNullOrEmpty(_key))
            {
                _key = key;
                return true;
            }
            else
                return false;
        }

        public int UserGroupID
        {
            get
            {
                return _userGroupID;
            }
        }

        public int SessionID
        {
            get
            {
                return _sessionID;
            }
        }

        public int LanguageID
        {
            get
            {
                return _languageID;
            }
        }

        public bool RandomData
        {
            get
            {
                return _randomData;
            }
        }

        /// <summary>
        /// Virtual default for derived items; the base class returns the literal text NULL.
        /// </summary>
        public virtual string GetDataToString()
        {
            return "NULL";
        }

        public virtual string GetSomethingToStatus()
        {
            return string.Empty;
        }

        /// <summary>
        /// Writes 13 values. An override that does not call this base version leaves out names that
        /// the serialization constructor reads with GetValue, and loading then throws.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("AccessedCounter", AccessedCounter.Long);
            info.AddValue("ID", ID);
            info.AddValue("LanguageID", LanguageID);
            info.AddValue("InvalidateTime", InvalidateTime.DateTime);
            info.AddValue("Key", Key);
            info.AddValue("ObjectType", ObjectType);
            // Written through the property, so it is stored as an int and matches the int read in
            // the constructor.
            info.AddValue("Priority", Priority);
            info.AddValue("SessionID", SessionID);
            info.AddValue("UserGroupID", UserGroupID);
            info.AddValue("UserID", UserID);
            info.AddValue("UserRoleID", UserRoleID);
            info.AddValue("CacheType", CacheType);
            info.AddValue("RandomData", RandomData);
        }

        /// <summary>
        /// Nothing in this class clears the flag again. After this call getStatus reports DELETED
        /// unless the item has already expired.
        /// </summary>
        public void SetDataDeleted()
        {
            _dataDeleted.Change(true);
        }

        /// <summary>
        /// Order decides the result: expiry wins over deletion, and deletion over subset state.
        /// </summary>
        public CacheItemStatus getStatus()
        {
            // For example, with an invalidate time of 10:00 and a current time of 10:01, the
            // result is INVALID even if the item was deleted.
            if (InvalidateTime.DateTime < DateTime.Now)
                return CacheItemStatus.INVALID;
            else if (DataDeleted)
                return CacheItemStatus.DELETED;
            else
            {
                // The read lock covers only fetching the list reference, not this loop, so a
                // replaced list is not seen mid-loop.
                if (SubsetList != null)
                {
                    // Set when a subset is scheduled but its delay has not passed yet.
                    bool bChanged = false;
                    // Set when a subset is past its DeleteSince time but not yet past its delete
                    // time.
                    bool bForceChanged = false;

                    // Only subsets with ToDelete set affect the result; other subsets are skipped.
                    foreach (CacheItemSubset subset in SubsetList)
                    {
                        if (subset.ToDelete)
                        {
                            // Any subset past its delete time makes the whole item invalid at
                            // once.
                            if (subset.DateTimeToDelete < DateTime.Now)
                            {
                                return CacheItemStatus.INVALID;
                            }
                            else if (subset.DateTimeDeleteSince < DateTime.Now)
                                bForceChanged = true;
                            else
                                bChanged = true;
                        }
                    }

                    // A subset inside its random-removal window outranks one still waiting out its
                    // delay.
                    if (bForceChanged)
                        return CacheItemStatus.INVALIDATING;
                    else if (bChanged)
                        return CacheItemStatus.DELAYED_INVALIDATING;
                }

                // Reached when there are no subsets, or none of them is scheduled for deletion.
                return CacheItemStatus.VALID;
            }
        }
    }
}
