/*
 * Turns a cache item into either an in-memory object or bytes written into file blocks, in stages
 * the caller runs in order. PrepareData serializes or captures the item. PrepareDataToBlocks gets
 * blocks from the ICacheFileBlocks source and starts asynchronous writes. SaveData or UpdateData
 * then hands the result to a CacheItemFileBlock. A manual-reset event, shared by the write
 * callbacks and the callers, marks when pending writes have finished. Blocks still held by the
 * helper are freed on Dispose unless SaveData has already passed them to the item.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Quaretix.InShop.Misc.FileLog;

namespace Quaretix.InShop.Misc.Cache.CacheInFileBlocks
{
  public class FileBlockDataHelper : IDisposable
  {
    #region properties

    object _sourceData = null;
    /// <summary>
    /// Both stay -1 unless an IDiscCacheItem writes itself through SaveToStream, which sets them
    /// through its out parameters.
    /// </summary>
    int _startIndex = -1;
    int _countIndexes = -1;

    /// <summary>
    /// When PrepareData leaves this non-null, the item is held in memory: PrepareDataToBlocks
    /// writes nothing and SaveData skips the block hand-off.
    /// </summary>
    object _data = null;
    object _partData = null;
    MemoryStream _streamDataFile = null;
    MemoryStream _streamDataFileIndex = null;
    ICacheFileBlocks _cFileBlocks = null;

    Block _blockData = null;
    Block _blockIndex = null;

    /// <summary>
    /// Created signaled, so readiness checks pass at once when no write has been started; only
    /// PrepareDataToBlocks resets it.
    /// </summary>
    EventWaitHandle _dataBlockReady = new EventWaitHandle(true, EventResetMode.ManualReset);
    #endregion

    #region notImplemetedMethodas

    public FileBlockDataHelper(ICacheFileBlocks cFileBlocks)
    {
      _cFileBlocks = cFileBlocks;
    }

    #endregion

    #region IDispose

    public void Dispose()
    {
      _sourceData = null;
      _data = null;
      _partData = null;
      if (_streamDataFile != null)
      {
        _streamDataFile.Close();
        _streamDataFile = null;
      }
      if (_streamDataFileIndex != null)
      {
        _streamDataFileIndex.Close();
        _streamDataFileIndex = null;
      }
      if (_blockData != null)
      {
        _blockData.Free();
        _blockData = null;
      }
      if (_blockIndex != null)
      {
        _blockIndex.Free();
        _blockIndex = null;
      }
    }

    #endregion

    #region Block Manipulation methods

    /// <summary>
    /// Waits up to timeout milliseconds and reduces timeout by the time spent, floored at zero, so
    /// one budget can be shared across steps. With 1000 passed and 300 ms waited it becomes 700;
    /// with 1200 ms waited it becomes 0.
    /// </summary>
    public bool TryIsDataBlockReady(ref int timeout)
    {
      System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
      stopWatch.Restart();
      bool ans = _dataBlockReady.WaitOne(timeout);
      stopWatch.Stop();
      Int32 elapsedInMilliseconds = Convert.ToInt32(stopWatch.Elapsed.TotalMilliseconds);
      timeout = timeout > elapsedInMilliseconds ? timeout - elapsedInMilliseconds : 0;
      return ans;
    }

    /// <summary>
    /// Zero-timeout poll of the same event, so it never blocks.
    /// </summary>
    public bool IsDataBlockReady()
    {
      bool ans = _dataBlockReady.WaitOne(0);
      return ans;
    }

    void DataBlockPrepare()
    {
      _dataBlockReady.Reset();
    }
    void DataBlockPrepared()
    {
      _dataBlockReady.Set();
    }
    
    #endregion

    #region properties

    public object SourceData
    {
      get { return _sourceData; }
    }
    public int StartIndex
    {
      get { return _startIndex; }
    }
    public int CountIndexes
    {
      get { return _countIndexes; }
    }
    #endregion

    #region PrepareData

    /// <summary>
    /// The Disk type serializes the whole object with BinaryFormatter into a memory stream and
    /// leaves the index stream null. Any other type requires IDiscCacheItem. If that item allows
    /// memory storage, only an empty copy is kept; otherwise the item writes data and index streams
    /// itself. Returns false when serialization fails or the interface is missing.
    /// </summary>
    public bool PrepareData(CacheType cType, object data, DateTime addedOn, CacheTracer tracer)
    {
      bool ans = false;

      _sourceData = data;
      tracer.Add("Started PrepareData");
      // Binary remoting format makes BinaryFormatter store a DataSet in binary form rather than as
      // XML.
      if (data is DataSet)
        ((DataSet)data).RemotingFormat = SerializationFormat.Binary;

      if (cType == CacheType.Disk)
      {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        _streamDataFile = new MemoryStream();
        try
        {
          binaryFormatter.Serialize(_streamDataFile, data);
          ans = true;
        }
        catch (Exception ex)
        {
          tracer.Add("PrepareData errorMessage: " + ex.Message);
          tracer.Add("PrepareData errorStackTrace: " + ex.StackTrace);
          tracer.LogPrioritySet(LoggingPriority.LowWarining, true);
          _streamDataFile.Close();
        }
      }
      else
      {
        // The check uses the full interface name as a string, so it must match the interface's
        // namespace exactly.
        if (data.GetType().GetInterface("Quaretix.InShop.Misc.Cache.IDiscCacheItem") != null)
        {
          if (data.GetType().GetInterface("Quaretix.InShop.Misc.Cache.IDiscCacheItemEx") != null)
          {
            // Part data is captured whenever the extended interface is present, whichever storage
            // path follows, and SaveData passes it to the item.
            _partData = ((IDiscCacheItemEx)data).SavePartDataToMemory();
          }
          if (((IDiscCacheItem)data).SaveToMemoryAllowed())
          {
            _data = ((IDiscCacheItem)data).CreateEmptyCopy(addedOn);
            ans = true;
          }
          else
          {
            _streamDataFile = new MemoryStream();
            _streamDataFileIndex = new MemoryStream();
            try
            {
              ((IDiscCacheItem)data).SaveToStream(_streamDataFile, _streamDataFileIndex, out _startIndex, out _countIndexes);
              // Small outputs keep the live object in memory instead of going to blocks, and ans
              // is true either way. For example, 200 bytes always qualifies, 400 bytes qualifies
              // only with zero index entries, and 600 bytes never does.
              if (_streamDataFile.Length < 256 || (_countIndexes == 0 && _streamDataFile.Length < 512)) {
                 _data = data;
              }
                  ans = true;
            }
            catch (Exception ex)
            {
              tracer.Add("PrepareData errorMessage: " + ex.Message);
              tracer.Add("PrepareData errorStackTrace: " + ex.StackTrace);
              tracer.LogPrioritySet(LoggingPriority.LowWarining, true);
              _streamDataFile.Close();
              _streamDataFileIndex.Close();
            }
          }
        }
        else
        {
          tracer.Add("AddItemToCache errorMessage: PrepareData Completed (Item has not IDiscCacheItem interface)");
          tracer.LogPrioritySet(LoggingPriority.LowWarining, true);
        }
      }

      tracer.Add("PrepareData completed");
      return ans;
    }

    #endregion
    #region PrepareDataToBlocks
    /// <summary>
    /// Only acts when data must go to disk. It asks for a data block and, if an index stream
    /// exists, an index block, each sized to its stream's length and drawing on the same remaining
    /// timeout. Returns false if either block cannot be obtained; otherwise it starts the writes
    /// and returns true without waiting for them.
    /// </summary>
    public bool PrepareDataToBlocks(ref int timeout, CacheTracer tracer)
    {
      bool ans;

      if (_data == null)
      {
        // jen když je data cachována na disku
        if (_streamDataFile != null)
        {
          _blockData = _cFileBlocks.GetBlock((int)_streamDataFile.Length, ref timeout);
          if (_blockData == null)
          {
            tracer.Add("PrepareDataToBlocks completed (BlockData not ready)");
            tracer.LogPrioritySet(LoggingPriority.Warning, true);
            return false;
          }
          if (_streamDataFileIndex != null)
          {
            _blockIndex = _cFileBlocks.GetBlock((int)_streamDataFileIndex.Length, ref timeout);
            if (_blockIndex == null)
            {
              tracer.Add("PrepareDataToBlocks completed (BlockIndex not ready)");
              tracer.LogPrioritySet(LoggingPriority.Warning, true);
              return false;
            }
          }

          // Reset before any write begins, so SaveData sees the blocks as not ready until the
          // final queued action signals again.
          DataBlockPrepare();
          try
          {
            ActionList actions = new ActionList();
            // Added first so that, with the list run last-in first-out as its method name reads,
            // readiness is signaled only after the other queued actions.
            actions.Add(() => DataBlockPrepared());
            if (_streamDataFileIndex != null)
            {
              _streamDataFileIndex.Position = 0;
              // The index write is queued before the data write and gets its own action list; the
              // data write's callback waits on it before readiness is signaled.
              MemoryStreamToBlockAsync(_blockIndex, _streamDataFileIndex, actions, false);
            }
            _streamDataFile.Position = 0;
            MemoryStreamToBlockAsync(_blockData, _streamDataFile, actions, true);

          }
          catch
          {
            // Signals again before rethrowing so threads waiting on readiness are not left
            // blocked.
            DataBlockPrepared();
            throw;
          }
        }
      }

      ans = true;

      return ans;
    }
#endregion
    #region SaveData

    public class ActionDataOutput
    {
      public ActionDataOutput() 
      {
         DataOnDisk = false;
         DataInMemory = false;
         DataSaved = false;
         DataUpdated = false;
       }

      public bool DataOnDisk { get; set; }
      public bool DataInMemory { get; set; }
      public bool DataSaved { get; set; }
      public bool DataUpdated { get; set; }
    }


    /// <summary>
    /// In-memory data is set on the item directly. Otherwise, once writes are finished, block
    /// ownership moves to the item, freeing any blocks it held before. If writes are still pending,
    /// it returns all flags false and keeps the blocks, which Dispose then frees.
    /// </summary>
    public ActionDataOutput SaveData(CacheItemFileBlock item, ref int timeout, CacheTracer tracer)
    {
      ActionDataOutput ansO = new ActionDataOutput();

      item.PartData = _partData;
      item.Data = _data;

      if (_data != null)
      {
        ansO.DataInMemory = true;
        ansO.DataSaved = true;
      }
      else
      {
        if (!IsDataBlockReady())
        {
          tracer.Add("SaveData completed (Blocks not ready)");
          tracer.LogPrioritySet(LoggingPriority.Warning, true);
          return ansO;
        }

        if (item.BlockData != null)
          item.BlockData.Free();
        item.BlockData = _blockData;
        // Clearing the field transfers ownership, so Dispose does not free a block the item now
        // uses.
        _blockData = null;
        if (item.BlockIndex != null)
          item.BlockIndex.Free();
        item.BlockIndex = _blockIndex;
        _blockIndex = null;

        ansO.DataOnDisk = true;
        ansO.DataSaved = true;
      }

      return ansO;
    }

    #endregion

    #region ZapsaniData via Steam od Casu

    /// <summary>
    /// Writes block.DataSize bytes from the stream's underlying buffer into the block's
    /// asynchronous write stream. With doActions false, the write gets a private list that closes
    /// its stream and sets a wait handle. The shared list gains steps to wait on that handle and
    /// dispose it, so the shared list's completion depends on both writes.
    /// </summary>
    private void MemoryStreamToBlockAsync(Block block, MemoryStream ms, ActionList actions, bool doActions)
    {
      if (ms != null)
      {
        byte[] buffer = ms.GetBuffer();
        int count = block.DataSize;
        Stream fileStream = null;
        // Recorded so a failure can remove only the actions this call added to the shared list.
        int rollbackState = actions.GetActualStateToRollback();

        try
        {
          fileStream = block.GetAsyncWriteStream();
          ActionList l;
          if (doActions)
          {
            l = actions;
          }
          else
          {
            l = new ActionList();
            var waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            actions.Add(() => waitHandle.Dispose());
            actions.Add(() => waitHandle.WaitOne());
            l.Add(() => waitHandle.Set());
          }
          l.Add(() => fileStream.Close());
          IAsyncResult result = fileStream.BeginWrite(buffer, 0, count, new AsyncCallback(MemoryStreamToBlockAsyncCallback), new StreamAsyncActions(fileStream, l));
        }
        catch
        {
          actions.RollbackToState(rollbackState);
          if (fileStream != null)
            fileStream.Close();
          throw;
        }
      }
    }

    /// <summary>
    /// Completes the write and then runs the attached actions in finally, so stream closing and
    /// readiness signaling happen whether or not the write succeeded.
    /// </summary>
    private void MemoryStreamToBlockAsyncCallback(IAsyncResult result)
    {
      if (result != null && result.AsyncState is StreamAsyncActions)
      {
        StreamAsyncActions wAction = result.AsyncState as StreamAsyncActions;
        Stream fileStream = wAction.Stream;
        try
        {
          fileStream.EndWrite(result);
        }
        catch
        {
          // A failed write is not rethrown on the callback thread; the actions below still run.
        }
        finally
        {
          wAction.ActionList.DoActionsLiFo();
        }
      }
    }

    #endregion
    #region UpdateData

    /// <summary>
    /// Returns SaveData's flags unchanged, including the all-false result when writes are still
    /// pending.
    /// </summary>
    public ActionDataOutput UpdateData(CacheItemFileBlock item, ref int timeout, CacheTracer tracer)
    {
      // Pri update prichazej novy data a je nutno uvolnit datoveBlocky
      return SaveData(item, ref timeout, tracer);
    }

    #endregion


  }
}
