/*
 * Groups a stream with an action list, and optionally a flag marking an index file and a disk
 * strip entry, into one object whose properties are set only at construction.
 */
using System.IO;

namespace Quaretix.InShop.Misc.Cache
{
    public class StreamAsyncActions
    {
        public StreamAsyncActions(Stream stream, ActionList actList)
        {
            Stream = stream;
            ActionList = actList;
        }

        /// <summary>
        /// The two-argument constructor leaves IsIndexFile false and CacheItemDisStrip null.
        /// </summary>
        public StreamAsyncActions(Stream stream, ActionList actList, bool bIsIndexFile, CacheInDiskStrip.CacheItemDiskStrip cacheItemDiskStrip)
        {
            Stream = stream;
            ActionList = actList;
            IsIndexFile = bIsIndexFile;
            CacheItemDisStrip = cacheItemDiskStrip;
        }

        public Stream Stream { get; private set; }
        public ActionList ActionList { get; private set; }
        public CacheInDiskStrip.CacheItemDiskStrip CacheItemDisStrip { get; private set; }
        public bool IsIndexFile { get; private set; }
    }
}
