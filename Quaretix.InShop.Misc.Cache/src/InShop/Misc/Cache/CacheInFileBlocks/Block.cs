/*
 * Block describes one reserved region of a memory-mapped file owned by a FileBlocks parent. The
 * region starts at Offset and its capacity Size is the alignment's byte value times
 * MultipleBlockAlignment, while DataSize records how many bytes are actually in use. A DataSize of
 * -1 means the block holds no data. The stream getters open views over the parent's MappedFile
 * limited to DataSize bytes. Free clears DataSize and hands the block back to the parent through
 * BlockToFile.
 */
using System;
using System.Linq;
using System.IO;
using System.IO.MemoryMappedFiles; //.Net4

using System.IO.Compression;

namespace Quaretix.InShop.Misc.Cache.CacheInFileBlocks
{
    public class Block
    {
        FileBlocks _parent;

        public Block(FileBlocks parent, long offset, eBlockAlignment blockAlignment, int multipleBlockAlignment)
        {
            _parent = parent;

            Offset = offset;
            BlockAlignment = blockAlignment;
            MultipleBlockAlignment = multipleBlockAlignment;
            // The enum's numeric value is taken as a byte count. For example, an alignment worth
            // 4096 with a multiple of 3 gives a Size of 12288.
            Size = (int)blockAlignment * multipleBlockAlignment;
            // -1 means the block holds no data; every stream getter throws until a caller sets
            // DataSize.
            DataSize = -1;
        }

        public long Offset
        {
            get;
            private set;
        }

        public eBlockAlignment BlockAlignment
        {
            get;
            private set;
        }

        public int MultipleBlockAlignment
        {
            get;
            private set;
        }

        public int Size
        {
            get;
            private set;
        }

        public int DataSize
        {
            get;
            set;
        }

        public void Free()
        {
            DataSize = -1;
            // DataSize is cleared before the parent gets the block back, so the parent always
            // receives it as empty.
            _parent.BlockToFile(this);
        }

        public string GetBlockToString()
        {
            return "Alignment(" + BlockAlignment.ToString() + "), Mult(" + MultipleBlockAlignment + "), Offset(" + Offset + "), Size(" + Size + "), DataSize(" + DataSize + ")";
        }

        public System.IO.Stream GetWriteStream()
        {
            if (DataSize == -1)
            {
                throw new Exception("DataSize is empty!");
            }

            return _parent.MappedFile.CreateViewStream(Offset, DataSize, MemoryMappedFileAccess.Write);
        }
        public System.IO.Stream GetAsyncWriteStream()
        {
            if (DataSize == -1)
            {
                throw new Exception("DataSize is empty!");
            }

            return _parent.MappedFile.CreateViewStream(Offset, DataSize, MemoryMappedFileAccess.Write);
        }

        public System.IO.Stream GetReadStream()
        {
            if (DataSize == -1)
            {
                throw new Exception("DataSize is empty!");
            }

            // MemoryMappedFile.CreateViewStream treats a size of 0 as "to the end of the file", so
            // an empty data block gets an empty read-only memory stream instead of a view.
            if (DataSize == 0)
            {
                return new MemoryStream(new byte[0], false);
            }

            return _parent.MappedFile.CreateViewStream(Offset, DataSize, MemoryMappedFileAccess.Read);
        }

        public static int GetSizeEBlockAlignment(eBlockAlignment eBA)
        {
            return (int)eBA;
        }

        public static int GetBufferSizeFromEBlockAlignment(eBlockAlignment eBA)
        {
            // Buffer size is the alignment capped at 8192, e.g. 512 stays 512 and 65536 becomes
            // 8192.
            return Math.Min((int)eBA, 8192);
        }

        public static int ComputeMultipleBlockAlignment(int dataSize, eBlockAlignment eBA)
        {
            int blockAlignment = GetSizeEBlockAlignment(eBA);

            // Rounds up. For 10000 bytes at alignment 4096, 10000/4096 = 2 with 1808 left over, so
            // the result is 3; a dataSize of 0 gives 0.
            int mult = (dataSize % blockAlignment) > 0 ? ((dataSize / blockAlignment) + 1) : (dataSize / blockAlignment);

            return mult;
        }
    }
}
