using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Quaretix.InShop.Misc.Cache.CacheInFileBlocks
{
    /// <summary>
    /// Pool of block files of one alignment in the cache directory. Each file holds blocksInFile
    /// units; files are created on demand when no file has a free run for the asked size.
    /// </summary>
    public class GroupSameFileBlocks : IDisposable
    {
        private object _lock = new object();
        private List<FileBlocks> _files = new List<FileBlocks>();
        private string _directory;
        private eBlockAlignment _blockAlignment;
        private int _blocksInFile;

        public GroupSameFileBlocks(string directory, eBlockAlignment blockAlignment, int blocksInFile)
        {
            _directory = directory;
            _blockAlignment = blockAlignment;
            _blocksInFile = blocksInFile;
        }

        /// <summary>Velikost jednoho souboru skupiny, tj. největší blok, který skupina vydá.</summary>
        public long FileSize
        {
            get { return (long)_blockAlignment * _blocksInFile; }
        }

        /// <summary>
        /// Returns a block of at least dataSize bytes with DataSize set, or null when dataSize does
        /// not fit one file or the pool lock is not taken within timeout. The wait is taken off
        /// timeout (never below 0); a negative timeout waits without limit.
        /// </summary>
        public Block GetBlock(int dataSize, ref int timeout)
        {
            int mult = Math.Max(1, Block.ComputeMultipleBlockAlignment(dataSize, _blockAlignment));
            if (mult > _blocksInFile)
                return null;

            Stopwatch stopWatch = Stopwatch.StartNew();
            bool lockTaken = false;
            try
            {
                Monitor.TryEnter(_lock, timeout < 0 ? Timeout.Infinite : timeout, ref lockTaken);
                if (timeout >= 0)
                    timeout = Math.Max(0, timeout - (int)stopWatch.ElapsedMilliseconds);
                if (!lockTaken)
                    return null;

                foreach (FileBlocks fb in _files)
                {
                    Block block = fb.GetBlock(dataSize, mult);
                    if (block != null)
                        return block;
                }

                Directory.CreateDirectory(_directory);
                FileBlocks newFile = new FileBlocks(Path.Combine(_directory, string.Format("{0}_{1:0000}.blk", _blockAlignment, _files.Count)), _blockAlignment, _blocksInFile);
                _files.Add(newFile);
                return newFile.GetBlock(dataSize, mult);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(_lock);
            }
        }

        public void Dispose()
        {
            lock (_lock)
            {
                foreach (FileBlocks fb in _files)
                    fb.Dispose();
                _files.Clear();
            }
        }
    }
}
