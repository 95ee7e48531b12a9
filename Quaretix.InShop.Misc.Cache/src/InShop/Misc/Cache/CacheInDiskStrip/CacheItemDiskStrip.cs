using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Threading;

namespace Quaretix.InShop.Misc.Cache.CacheInDiskStrip
{
    /// <summary>
    /// Item of the disk strip cache. Data and PartData hold in-memory values, DataFileName the
    /// file in a strip folder (plus ".idx" when DataFileIndexExtensionExist). The file is written
    /// asynchronously; readers wait for it with TryIsDataFileReadyForReading. The lock is driven
    /// by callers.
    /// </summary>
    [Serializable]
    public class CacheItemDiskStrip : CacheItem, ISerializable
    {
        /// <summary>Stav zápisu datového nebo indexového souboru.</summary>
        public enum eWriteState { None, Writing, Written, Failed }

        private ReaderWriterLockSlim _rwLockCacheItem = new ReaderWriterLockSlim();
        private WeakReferences _wrData = new WeakReferences();
        /// <summary>Signalled while no write of the item's files is running.</summary>
        private ManualResetEvent _dataFileReady = new ManualResetEvent(true);
        private LockDateTime _dataFilePrepareStart = new LockDateTime(DateTime.MinValue);
        private LockBool _dataFilePrepareWithException = new LockBool(false);

        #region Constructors
        //deserialization constructor
        public CacheItemDiskStrip(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }
        public CacheItemDiskStrip(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData) : base(objectType, id, null, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData)
        {
        }
        public CacheItemDiskStrip(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData) : base(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData)
        {
        }
        #endregion

        #region Public properties
        public object Data { get; set; }
        public object PartData { get; set; }
        public WeakReferences WeakReferences
        {
            get { return _wrData; }
        }
        public string DataFileName { get; set; }
        public int StripIndex { get; set; }
        public bool DataFileIndexExtensionExist { get; set; }
        public eWriteState DataWriteState { get; set; }
        public eWriteState IdxWriteState { get; set; }

        public bool DataFilePrepareWithException
        {
            get { return _dataFilePrepareWithException.Bool; }
        }

        /// <summary>Milliseconds the running file write has taken so far; 0 when none runs.</summary>
        public int TimeDataFilePrepare
        {
            get
            {
                if (_dataFileReady.WaitOne(0) && !DataFilePrepareWithException)
                    return 0;
                return (int)(DateTime.Now - _dataFilePrepareStart.DateTime).TotalMilliseconds;
            }
        }
        #endregion

        #region Data file state
        internal void DataFilePrepare(bool withIndex)
        {
            _dataFileReady.Reset();
            _dataFilePrepareStart.DateTime = DateTime.Now;
            _dataFilePrepareWithException.Bool = false;
            DataFileIndexExtensionExist = withIndex;
            DataWriteState = eWriteState.Writing;
            IdxWriteState = withIndex ? eWriteState.Writing : eWriteState.None;
        }

        internal void DataFilePrepared(bool isIndexFile, bool success)
        {
            if (isIndexFile) IdxWriteState = success ? eWriteState.Written : eWriteState.Failed;
            else DataWriteState = success ? eWriteState.Written : eWriteState.Failed;
            if (!success) _dataFilePrepareWithException.Bool = true;
        }

        internal void DataFileReady()
        {
            _dataFileReady.Set();
        }

        /// <summary>
        /// Waits up to timeout for the running write to end; the wait is taken off timeout (never
        /// below 0, a negative timeout waits without limit).
        /// </summary>
        internal bool TryIsDataFileWritten(ref int timeout)
        {
            Stopwatch stopWatch = Stopwatch.StartNew();
            bool res = _dataFileReady.WaitOne(timeout < 0 ? Timeout.Infinite : timeout);
            if (timeout >= 0)
                timeout = Math.Max(0, timeout - (int)stopWatch.ElapsedMilliseconds);
            return res;
        }

        /// <summary>The file is readable when its write has ended without an error.</summary>
        public bool TryIsDataFileReadyForReading(ref int timeout)
        {
            return TryIsDataFileWritten(ref timeout) && !DataFilePrepareWithException;
        }
        #endregion

        #region Implementation of Abstract Methods from CacheItem
        //returns a string that is displayed in the Status page as the data in the cache item
        public override string GetDataToString()
        {
            object data = Data;
            if (data != null)
                return "Data: " + data.ToString();
            return "DataFile: " + DataFileName;
        }
        public override string GetSomethingToStatus()
        {
            return String.Empty;
        }
        #endregion

        #region Public members
        public void EnterWriteLock()
        {
            _rwLockCacheItem.EnterWriteLock();
        }
        public bool TryEnterWriteLock(ref int timeout)
        {
            return TryEnterLock(true, ref timeout, Int32.MaxValue, false);
        }
        /// <summary>
        /// Waits in slices of step ms; with stopIfDataDeleted the wait ends when the item gets
        /// deleted meanwhile.
        /// </summary>
        public bool TryEnterWriteLock(ref int timeout, int step, bool stopIfDataDeleted)
        {
            return TryEnterLock(true, ref timeout, step, stopIfDataDeleted);
        }
        /// <summary>
        /// Waits in slices of step ms and gives up when the item gets deleted meanwhile.
        /// </summary>
        public bool TryEnterReadLock(ref int timeout, int step)
        {
            return TryEnterLock(false, ref timeout, step, true);
        }
        public void ExitReadLock()
        {
            // Exit does nothing when the lock is not held, so it can be called twice.
            if (_rwLockCacheItem.IsReadLockHeld)
                _rwLockCacheItem.ExitReadLock();
        }
        public void ExitWriteLock()
        {
            if (_rwLockCacheItem.IsWriteLockHeld)
                _rwLockCacheItem.ExitWriteLock();
        }

        /// <summary>
        /// The time spent waiting is taken off timeout, never below 0; a negative timeout waits
        /// without limit and stays as it is.
        /// </summary>
        private bool TryEnterLock(bool write, ref int timeout, int step, bool stopIfDataDeleted)
        {
            Stopwatch stopWatch = Stopwatch.StartNew();
            bool res;
            while (true)
            {
                int wait = timeout < 0 ? step : Math.Min(step, Math.Max(0, timeout - (int)stopWatch.ElapsedMilliseconds));
                res = write ? _rwLockCacheItem.TryEnterWriteLock(wait) : _rwLockCacheItem.TryEnterReadLock(wait);
                if (res || (stopIfDataDeleted && DataDeleted) || (timeout >= 0 && stopWatch.ElapsedMilliseconds >= timeout))
                    break;
            }
            if (timeout >= 0)
                timeout = Math.Max(0, timeout - (int)stopWatch.ElapsedMilliseconds);
            return res;
        }
        #endregion

        #region ISerializable members
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
