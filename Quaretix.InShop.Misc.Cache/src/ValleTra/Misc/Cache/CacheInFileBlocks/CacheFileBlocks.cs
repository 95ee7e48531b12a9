/*
 * Sends a block request for a given data size to one of eight pools of same-size file blocks, all
 * created over one directory, each with its own block alignment and count argument. Initialize
 * must succeed before GetBlock or Dispose are used. GetBlock picks a pool in one of two ways: the
 * five small pools are chosen by comparing the size against the next alignment up, and the three
 * large ones by comparing it against each pool's own FileSize. The caller's timeout is passed by
 * reference to the chosen pool, so that pool can reduce it. Dispose releases every pool in
 * creation order and clears its field.
 */
using System;

namespace Quaretix.ValleTra.Misc.Cache.CacheInFileBlocks
{
    public class CacheFileBlocks : ICacheFileBlocks, IDisposable
    {
        /// <summary>
        /// Pool fields stay null until Initialize. The first five are selected by exclusive
        /// alignment boundaries in GetBlock.
        /// </summary>
        private GroupSameFileBlocks _gsfb256 = null;
        private GroupSameFileBlocks _gsfb1024 = null;
        private GroupSameFileBlocks _gsfb4096 = null;
        private GroupSameFileBlocks _gsfb16384 = null;
        private GroupSameFileBlocks _gsfb65536 = null;

        //special size
        private GroupSameFileBlocks _gsfb262144 = null;
        /// <summary>
        /// The remaining pools are selected by comparing the requested size with the pool's
        /// FileSize rather than with an alignment boundary.
        /// </summary>
        private GroupSameFileBlocks _gsfb8388608 = null;
        private GroupSameFileBlocks _gsfb33554432 = null;

        #region Method members
        public CacheFileBlocks()
        {
        }
        public bool Initialize(string directory)
        {
            try
            {
                // The count argument gets smaller as the alignment grows, from 10000 for the 256
                // pool down to 1 for each of the two largest pools.
                _gsfb256 = new GroupSameFileBlocks(directory, eBlockAlignment.B256, 10000);
                _gsfb1024 = new GroupSameFileBlocks(directory, eBlockAlignment.B1024, 2000);
                _gsfb4096 = new GroupSameFileBlocks(directory, eBlockAlignment.B4096, 500);
                _gsfb16384 = new GroupSameFileBlocks(directory, eBlockAlignment.B16384, 100);
                _gsfb65536 = new GroupSameFileBlocks(directory, eBlockAlignment.B65536, 20);
                _gsfb262144 = new GroupSameFileBlocks(directory, eBlockAlignment.B262144, 10);
                _gsfb8388608 = new GroupSameFileBlocks(directory, eBlockAlignment.B8388608, 1);
                _gsfb33554432 = new GroupSameFileBlocks(directory, eBlockAlignment.B33554432, 1);
                return true;
            }
            catch
            {
            }
            // Reached only when a pool constructor threw. Pools created before the failure keep
            // their fields, and the later ones stay null.
            return false;
        }

        public Block GetBlock(int dataSize, ref int timeout)
        {
            Block res = null;
            // Upper bounds here are exclusive. A size equal to the B1024 alignment size is not
            // below it, so it falls through to the 1024 pool and not the 256 pool.
            if (dataSize < Block.GetSizeEBlockAlignment(eBlockAlignment.B1024))
            {
                res = _gsfb256.GetBlock(dataSize, ref timeout);
            }
            else if (dataSize < Block.GetSizeEBlockAlignment(eBlockAlignment.B4096))
            {
                res = _gsfb1024.GetBlock(dataSize, ref timeout);
            }
            else if (dataSize < Block.GetSizeEBlockAlignment(eBlockAlignment.B16384))
            {
                res = _gsfb4096.GetBlock(dataSize, ref timeout);
            }
            else if (dataSize < Block.GetSizeEBlockAlignment(eBlockAlignment.B65536))
            {
                res = _gsfb16384.GetBlock(dataSize, ref timeout);
            }
            else if (dataSize < Block.GetSizeEBlockAlignment(eBlockAlignment.B262144))
            {
                res = _gsfb65536.GetBlock(dataSize, ref timeout);
            }
            else if (dataSize <= _gsfb262144.FileSize)
            {
                res = _gsfb262144.GetBlock(dataSize, ref timeout);
            }
            else if (dataSize <= _gsfb8388608.FileSize)
            {
                res = _gsfb8388608.GetBlock(dataSize, ref timeout);
            }
            else if (dataSize <= _gsfb33554432.FileSize)
            {
                res = _gsfb33554432.GetBlock(dataSize, ref timeout);
            }
            // A size above the last pool's FileSize matches no branch and returns null without
            // touching timeout.
            return res;
        }

        /// <summary>
        /// Requires a fully successful Initialize, because every field is dereferenced without a
        /// null check.
        /// </summary>
        public void Dispose()
        {
            _gsfb256.Dispose();
            _gsfb256 = null;
            _gsfb1024.Dispose();
            _gsfb1024 = null;
            _gsfb4096.Dispose();
            _gsfb4096 = null;
            _gsfb16384.Dispose();
            _gsfb16384 = null;
            _gsfb65536.Dispose();
            _gsfb65536 = null;

            _gsfb262144.Dispose();
            _gsfb262144 = null;
            _gsfb8388608.Dispose();
            _gsfb8388608 = null;
            _gsfb33554432.Dispose();
            _gsfb33554432 = null;
        }
        #endregion
    }
}
