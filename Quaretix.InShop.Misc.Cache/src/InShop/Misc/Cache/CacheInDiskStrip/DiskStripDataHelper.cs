using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Quaretix.InShop.Misc.FileLog;

namespace Quaretix.InShop.Misc.Cache.CacheInDiskStrip
{
    /// <summary>
    /// Prepares the data of one add or update of the disk strip cache: serialises it (or keeps it in
    /// memory) and writes it asynchronously into the item's data file and index file.
    /// </summary>
    public class DiskStripDataHelper : IDisposable
    {
        #region properties

        object _sourceData = null;
        int _startIndex = -1;
        int _countIndexes = -1;

        object _data = null;
        object _partData = null;
        MemoryStream _streamDataFile = null;
        MemoryStream _streamDataFileIndex = null;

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

        public DiskStripDataHelper()
        {
        }

        /// <summary>
        /// The streams are only closed; a write already started keeps its own buffer.
        /// </summary>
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
        }

        #region PrepareData

        /// <summary>
        /// Disk items are serialised with BinaryFormatter. DiskStream items must implement
        /// IDiscCacheItem: they either stay in memory as an empty copy or write themselves into the
        /// data and index streams; small results stay in memory as well, as in the file-block store.
        /// </summary>
        public bool PrepareData(CacheType cType, object data, DateTime addedOn, CacheTracer tracer)
        {
            _sourceData = data;
            tracer.Add("Started PrepareData");
            if (data is DataSet)
                ((DataSet)data).RemotingFormat = SerializationFormat.Binary;

            try
            {
                if (cType == CacheType.Disk)
                {
                    _streamDataFile = new MemoryStream();
                    new BinaryFormatter().Serialize(_streamDataFile, data);
                }
                else if (data is IDiscCacheItem)
                {
                    if (data is IDiscCacheItemEx)
                        _partData = ((IDiscCacheItemEx)data).SavePartDataToMemory();
                    if (((IDiscCacheItem)data).SaveToMemoryAllowed())
                    {
                        _data = ((IDiscCacheItem)data).CreateEmptyCopy(addedOn);
                    }
                    else
                    {
                        _streamDataFile = new MemoryStream();
                        _streamDataFileIndex = new MemoryStream();
                        ((IDiscCacheItem)data).SaveToStream(_streamDataFile, _streamDataFileIndex, out _startIndex, out _countIndexes);
                        if (_streamDataFile.Length < 256 || (_countIndexes == 0 && _streamDataFile.Length < 512))
                            _data = data;
                    }
                }
                else
                {
                    tracer.Add("AddItemToCache errorMessage: PrepareData Completed (Item has not IDiscCacheItem interface)");
                    tracer.LogPrioritySet(LoggingPriority.LowWarining, true);
                    return false;
                }
            }
            catch (Exception ex)
            {
                tracer.Add("PrepareData errorMessage: " + ex.Message);
                tracer.Add("PrepareData errorStackTrace: " + ex.StackTrace);
                tracer.LogPrioritySet(LoggingPriority.LowWarining, true);
                Dispose();
                return false;
            }

            tracer.Add("PrepareData completed");
            return true;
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
            }

            public bool DataOnDisk { get; set; }
            public bool DataInMemory { get; set; }
            public bool DataSaved { get; set; }
        }

        /// <summary>
        /// Hands the prepared data to the item. Data kept in memory needs no file; otherwise the
        /// item's DataFileName (and its ".idx" file) is rewritten asynchronously after any earlier
        /// write of the item has ended. With every flag false nothing was saved.
        /// </summary>
        public ActionDataOutput SaveData(CacheItemDiskStrip item, ref int timeout, CacheTracer tracer)
        {
            ActionDataOutput ansO = new ActionDataOutput();

            item.PartData = _partData;
            item.Data = _data;

            if (_data != null)
            {
                ansO.DataInMemory = true;
                ansO.DataSaved = true;
                return ansO;
            }
            if (_streamDataFile == null)
                return ansO;

            if (!item.TryIsDataFileWritten(ref timeout))
            {
                tracer.Add("SaveData completed (previous file write not finished " + item.TimeDataFilePrepare.ToString() + "ms)");
                tracer.LogPrioritySet(LoggingPriority.Warning, true);
                return ansO;
            }

            bool withIndex = _streamDataFileIndex != null && _streamDataFileIndex.Length > 0;
            item.DataFilePrepare(withIndex);
            // One count per write plus one for this method, so the item turns ready only after the
            // last write has ended and every write has been started.
            int pending = 1;
            Action onWritten = () =>
            {
                if (Interlocked.Decrement(ref pending) == 0)
                    item.DataFileReady();
            };
            try
            {
                Interlocked.Increment(ref pending);
                WriteFileAsync(item, item.DataFileName, _streamDataFile, false, onWritten);
                if (withIndex)
                {
                    Interlocked.Increment(ref pending);
                    WriteFileAsync(item, item.DataFileName + "." + CacheManagerDiskStrip.C_IndexNameExtension, _streamDataFileIndex, true, onWritten);
                }
                ansO.DataOnDisk = true;
                ansO.DataSaved = true;
            }
            catch (Exception ex)
            {
                tracer.Add("SaveData errorMessage: " + ex.Message);
                tracer.LogPrioritySet(LoggingPriority.Warning, true);
            }
            finally
            {
                onWritten();
            }

            return ansO;
        }

        public ActionDataOutput UpdateData(CacheItemDiskStrip item, ref int timeout, CacheTracer tracer)
        {
            // Pri update se prepisuje soubor polozky novymi daty
            return SaveData(item, ref timeout, tracer);
        }

        #endregion

        #region Zapis dat do souboru

        /// <summary>
        /// Starts writing the stream into the file. When it ends, the callback records the write
        /// state on the item, closes the file and calls onWritten. A write that cannot start marks
        /// the item failed, calls onWritten and rethrows.
        /// </summary>
        private void WriteFileAsync(CacheItemDiskStrip item, string fileName, MemoryStream ms, bool isIndexFile, Action onWritten)
        {
            Stream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read, 8192, true);
                ActionList actions = new ActionList();
                // LiFo: the file is closed before onWritten runs.
                actions.Add(onWritten);
                Stream fs = fileStream;
                actions.Add(() => fs.Close());
                fileStream.BeginWrite(ms.GetBuffer(), 0, (int)ms.Length, new AsyncCallback(WriteFileAsyncCallback), new StreamAsyncActions(fileStream, actions, isIndexFile, item));
            }
            catch
            {
                if (fileStream != null)
                    fileStream.Close();
                item.DataFilePrepared(isIndexFile, false);
                onWritten();
                throw;
            }
        }

        private static void WriteFileAsyncCallback(IAsyncResult result)
        {
            StreamAsyncActions wAction = result.AsyncState as StreamAsyncActions;
            if (wAction == null)
                return;
            bool success = false;
            try
            {
                wAction.Stream.EndWrite(result);
                wAction.Stream.Flush();
                success = true;
            }
            catch
            {
            }
            finally
            {
                wAction.CacheItemDisStrip.DataFilePrepared(wAction.IsIndexFile, success);
                wAction.ActionList.DoActionsLiFo();
            }
        }

        #endregion
    }
}
