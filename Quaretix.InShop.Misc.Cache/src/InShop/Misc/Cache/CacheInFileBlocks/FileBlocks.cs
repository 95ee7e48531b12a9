using System;
using System.IO;
using System.IO.MemoryMappedFiles;

namespace Quaretix.InShop.Misc.Cache.CacheInFileBlocks
{
    /// <summary>
    /// One memory-mapped block file of a pool: blockCount units of the pool's alignment. A Block
    /// takes a run of neighbouring free units and hands them back through BlockToFile.
    /// </summary>
    public class FileBlocks : IDisposable
    {
        private object _lock = new object();
        private bool[] _used;
        private eBlockAlignment _blockAlignment;

        public FileBlocks(string fileName, eBlockAlignment blockAlignment, int blockCount)
        {
            FileName = fileName;
            _blockAlignment = blockAlignment;
            _used = new bool[blockCount];
            MappedFile = MemoryMappedFile.CreateFromFile(fileName, FileMode.Create, null, (long)blockAlignment * blockCount, MemoryMappedFileAccess.ReadWrite);
        }

        public string FileName
        {
            get;
            private set;
        }

        public MemoryMappedFile MappedFile
        {
            get;
            private set;
        }

        /// <summary>
        /// First fit: the first run of multipleBlockAlignment free units, or null when the file has
        /// none.
        /// </summary>
        public Block GetBlock(int dataSize, int multipleBlockAlignment)
        {
            lock (_lock)
            {
                int run = 0;
                for (int i = 0; i < _used.Length; i++)
                {
                    run = _used[i] ? 0 : run + 1;
                    if (run == multipleBlockAlignment)
                    {
                        int first = i - run + 1;
                        for (int j = first; j <= i; j++) _used[j] = true;
                        Block block = new Block(this, (long)first * (int)_blockAlignment, _blockAlignment, multipleBlockAlignment);
                        block.DataSize = dataSize;
                        return block;
                    }
                }
                return null;
            }
        }

        /// <summary>Vrátí jednotky bloku zpět mezi volné.</summary>
        public void BlockToFile(Block block)
        {
            lock (_lock)
            {
                int first = (int)(block.Offset / (int)_blockAlignment);
                for (int j = first; j < first + block.MultipleBlockAlignment && j < _used.Length; j++) _used[j] = false;
            }
        }

        /// <summary>
        /// Closes the mapping and deletes the file; blocks still held by items cannot be read
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            if (MappedFile != null)
            {
                MappedFile.Dispose();
                MappedFile = null;
            }
            try
            {
                File.Delete(FileName);
            }
            catch
            {
            }
        }
    }
}
