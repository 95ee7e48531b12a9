/*
 * Exercises CacheManager with each pairing of disk store and memory store, which the tests name by
 * string, and builds a fresh manager in every test. Items go in through Add with a type string, an
 * id and a row of numeric keys. They come back through Get only when every key matches. The tests
 * then observe invalidation by type, by owner and by subset, capacity changes and background
 * shrinking through Get and the item counters. Disk stores write under a unique temporary folder
 * that Dispose removes, and Lines shows a disk item that writes its data together with an index of
 * offsets and can be read back from any index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Quaretix.InShop.Misc.Cache;
using Xunit;

namespace Quaretix.InShop.Misc.Logging.Tests
{
    /// <summary>CacheManager used as the shop and the Designer use it, one store kind per test.</summary>
    public class CacheManagerTests : IDisposable
    {
        /// <summary>
        /// Each test class instance gets a GUID-named folder, so repeated or parallel runs do not
        /// share disk files; tests built without a root never create it.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "cache-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The value is recomputed on each read, so every Add gets an expiry ten minutes after its
        /// own call.
        /// </summary>
        private static DateTime Valid { get { return DateTime.Now.AddMinutes(10); } }

        public void Dispose()
        {
            // When no disk store wrote anything the folder does not exist, and the exception from
            // Directory.Delete is swallowed so Dispose does not fail the test.
            try { Directory.Delete(_root, true); } catch { }
        }

        [Fact]
        public void MemoryItemsAreReadPerUserAndInvalidatedByTypeInEveryStore()
        {
            using (CacheManager cm = new CacheManager("CacheInDiskStrip", "CacheInMemoryBase", _root, null))
            {
                List<int> product = new List<int> { 1, 2 };
                // The same type and numeric keys go to the default store here and to the disk
                // store on the next line, so the type invalidation later has to reach both.
                Assert.True(cm.Add("$$__PRODUCT_&_", "42", product, 7, 1, 0, 0, 0, 3, Valid));
                Assert.True(cm.Add("$$__PRODUCT_&_", "43", "disk", 7, 1, 0, 0, 0, 3, Valid, CacheType.Disk));
                Assert.True(cm.Add("$$__LEVEL_&_", "1", "level", 7, 1, 0, 0, 0, 3, Valid));

                Assert.Same(product, cm.Get("$$__PRODUCT_&_", "42", 7, 1, 0, 0, 0));
                // This call differs from the previous Get only in the first number (8 instead of
                // 7) and misses, so that number is part of the item's key.
                Assert.Null(cm.Get("$$__PRODUCT_&_", "42", 8, 1, 0, 0, 0));
                // Three Adds succeeded, but the memory statistics count two, because the item
                // added with CacheType.Disk is not counted by the memory store.
                Assert.Equal(2, cm.CacheStateAndStatistics.MemoryCacheStateStatistics.AddCounterSuccess.Long);

                // Removal by type string works across both stores. Both product items go,
                // including the one on disk, while the level item, which has another type, stays.
                Assert.True(cm.RemoveAllByObjectType("$$__PRODUCT_&_"));
                Assert.Null(cm.Get("$$__PRODUCT_&_", "42", 7, 1, 0, 0, 0));
                Assert.Null(cm.Get("$$__PRODUCT_&_", "43", 7, 1, 0, 0, 0));
                Assert.Equal("level", cm.Get("$$__LEVEL_&_", "1", 7, 1, 0, 0, 0));
                Assert.Equal(0, cm.TotalItemsOnDisk);
            }
        }

        [Fact]
        public void PermanentItemsAreOnlyFoundWithTheMarkerTypeAndSurviveTypeInvalidation()
        {
            using (CacheManager cm = new CacheManager("CacheEmpty", "CacheInMemoryBase"))
            {
                // The item is added to the permanent memory store with all numeric keys set to
                // zero.
                Assert.True(cm.Add("SETTINGS", "1", "cfg", 0, 0, 0, 0, 0, 5, Valid, CacheType.PermanentMemory));
                // A plain Get misses this item. Only the marker type
                // typeof(CacheManager.PermanentMemoryType), passed as the last argument, finds it,
                // and the type invalidation in between leaves it in place.
                Assert.Null(cm.Get("SETTINGS", "1", 0, 0, 0, 0, 0));
                cm.RemoveAllByObjectType("SETTINGS");
                Assert.Equal("cfg", cm.Get("SETTINGS", "1", 0, 0, 0, 0, 0, typeof(CacheManager.PermanentMemoryType)));
            }
        }

        [Fact]
        public void EmptyStoresCacheNothing()
        {
            // With CacheEmpty as both stores nothing is kept, so the result of Add is not asserted
            // and Get returns null.
            using (CacheManager cm = new CacheManager("CacheEmpty", "CacheEmpty"))
            {
                cm.Add("X", "1", "a", 0, 0, 0, 0, 0, 3, Valid);
                Assert.Null(cm.Get("X", "1", 0, 0, 0, 0, 0));
            }
        }

        [Theory]
        [InlineData("CacheInDiskStrip", "*.dat")]
        [InlineData("CacheInFileBlocks", "*.blk")]
        public void DiskItemOutlivesItsMemoryCopy(string diskStore, string filePattern)
        {
            // Each case pairs a disk store with the file extension it writes; that extension is
            // searched for under the root folder at the end.
            using (CacheManager cm = new CacheManager(diskStore, "CacheInMemoryBase", _root, null))
            {
                WeakReference original = null;
                Thread adding = new Thread(() => original = AddOrder(cm));
                adding.Start();
                adding.Join();
                // Added on a thread of its own and probed once: Mono scans stacks conservatively.
                for (int i = 0; i < 3; i++)
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                // The list is unreachable after the collections, so the cache kept no strong
                // reference to it and the value read below must be rebuilt from the disk store.
                Assert.False(original.IsAlive);

                List<string> back = null;
                // The loop polls up to 50 times, 20 ms apart, about one second in all, because the
                // disk item is not required to be readable right after Add.
                for (int i = 0; i < 50 && back == null; i++, Thread.Sleep(20))
                    back = (List<string>)cm.Get("$$__ORDER_&_", "9", 1, 1, 0, 0, 0);
                // Equal compares contents, so a deserialized copy of the list passes.
                Assert.Equal(new[] { "first line", "second line" }, back);
                Assert.NotEmpty(Directory.GetFiles(_root, filePattern, SearchOption.AllDirectories));
            }
        }

        private static WeakReference AddOrder(CacheManager cm)
        {
            List<string> order = new List<string> { "first line", "second line" };
            Assert.True(cm.Add("$$__ORDER_&_", "9", order, 1, 1, 0, 0, 0, 3, Valid, CacheType.Disk));
            return new WeakReference(order);
        }

        [Theory]
        [InlineData("CacheInDiskStrip")]
        [InlineData("CacheInFileBlocks")]
        public void DiskStreamItemIsReadBackInPartThroughItsIndex(string diskStore)
        {
            using (CacheManager cm = new CacheManager(diskStore, "CacheInMemoryBase", _root, null))
            {
                Lines lines = new Lines(Enumerable.Range(0, 20).Select(i => "line " + i));
                Assert.True(cm.Add("$$__LINES_&_", "1", lines, 0, 0, 0, 0, 0, 3, Valid, CacheType.DiskStream));

                Lines part = null;
                for (int i = 0; i < 50 && part == null; i++, Thread.Sleep(20))
                    part = (Lines)cm.Get("$$__LINES_&_", "1", 0, 0, 0, 0, 0, typeof(Lines), 5, 3);
                // A different instance shows that the result came through the stream constructor
                // and not from the object that was added.
                Assert.NotSame(lines, part);
                Assert.Equal(new[] { "line 5", "line 6", "line 7" }, part.Items);
            }
        }

        [Fact]
        public void OwnerInvalidationRunsInTheBackgroundAndReportsItsEnd()
        {
            using (CacheManager cm = new CacheManager("CacheInDiskStrip", "CacheInMemoryBase", _root, null))
            {
                // This Add overload takes an owner ID ("5" or "6") after the item id. The first
                // item goes to disk and the second to the default store.
                cm.Add("$$__ORDERITEM_&_", "1", "5", "of order 5", 0, 0, 0, 0, 0, 3, Valid, CacheType.Disk);
                cm.Add("$$__ORDERITEM_&_", "2", "6", "of order 6", 0, 0, 0, 0, 0, 3, Valid);
                // The callback hands back its state object, here the countdown, and signals it
                // once per call. It must run twice within 5000 ms, or Wait returns false and the
                // test fails.
                using (CountdownEvent ended = new CountdownEvent(2))
                {
                    cm.RemoveAllByObjectTypesAndOwnerID("$$__ORDERITEM_&_", "5", (success, o) => ((CountdownEvent)o).Signal(), ended);
                    Assert.True(ended.Wait(5000));
                }
                // Only the item owned by "5" is gone; the item of the same type owned by "6"
                // survives.
                Assert.Null(cm.Get("$$__ORDERITEM_&_", "1", "5", 0, 0, 0, 0, 0));
                Assert.Equal("of order 6", cm.Get("$$__ORDERITEM_&_", "2", "6", 0, 0, 0, 0, 0));
            }
        }

        [Fact]
        public void ItemsOfAMarkedSubsetExpire()
        {
            using (CacheManager cm = new CacheManager("CacheEmpty", "CacheInMemoryBase"))
            {
                // The subset tags only the first item; the second item is added without one.
                List<CacheSubset> category = new List<CacheSubset> { new CacheSubset("category-3") };
                cm.Add("$$__PRODUCTS_&_", "3", "in category", 0, 0, 0, 0, 0, 3, Valid, category);
                cm.Add("$$__PRODUCTS_&_", "4", "elsewhere", 0, 0, 0, 0, 0, 3, Valid);
                // The mark takes the subset list and two zeros. After a 10 ms pause, the reads
                // expect only the tagged item to be gone.
                cm.MarkToRemoveAllItemsBySubset(category, 0, 0);
                Thread.Sleep(10);
                Assert.Null(cm.Get("$$__PRODUCTS_&_", "3", 0, 0, 0, 0, 0));
                Assert.Equal("elsewhere", cm.Get("$$__PRODUCTS_&_", "4", 0, 0, 0, 0, 0));
            }
        }

        [Fact]
        public void BackgroundShrinkKeepsMemoryNearItsCapacity()
        {
            using (CacheManager cm = new CacheManager("CacheEmpty", "CacheInMemoryBase"))
            {
                // Capacity is set to 50 before the 80 adds. The loop then waits up to 100 × 50 ms,
                // five seconds, for the count to change.
                cm.MaxCacheMemoryCapacity = 50;
                for (int i = 0; i < 80; i++)
                    cm.Add("$$__PAGE_&_", i.ToString(), i, 0, 0, 0, 0, 0, 3, Valid);
                for (int i = 0; i < 100 && cm.TotalItemsInMemory == 80; i++)
                    Thread.Sleep(50);
                // Only a drop below 80 is required, not a count at or under the capacity of 50.
                Assert.True(cm.TotalItemsInMemory < 80);
            }
        }

        [Theory]
        [InlineData("CacheInDiskStrip")]
        [InlineData("CacheInFileBlocks")]
        public void ChangingACapacityEmptiesTheStoreAndItsCount(string diskStore)
        {
            using (CacheManager cm = new CacheManager(diskStore, "CacheInMemoryBase", _root, null))
            {
                Assert.True(cm.Add("$$__PAGE_&_", "1", "in memory", 0, 0, 0, 0, 0, 3, Valid));
                Assert.True(cm.Add("$$__PAGE_&_", "2", "on disk", 0, 0, 0, 0, 0, 3, Valid, CacheType.Disk));
                // Setting a capacity, here 77 for both stores, empties the store. The memory item
                // added above is gone and both counters read 0.
                cm.MaxCacheMemoryCapacity = 77;
                cm.MaxCacheDiskCapacity = 77;
                Assert.Null(cm.Get("$$__PAGE_&_", "1", 0, 0, 0, 0, 0));
                Assert.Equal(0, cm.TotalItemsInMemory);
                Assert.Equal(0, cm.TotalItemsOnDisk);
            }
        }

        /// <summary>List cached as a stream of lines with an index of line offsets.</summary>
        public class Lines : IDiscCacheItem
        {
            /// <summary>
            /// Either constructor fills this list; the stream constructor adds only the requested
            /// slice.
            /// </summary>
            public List<string> Items = new List<string>();

            public Lines(IEnumerable<string> items) { Items.AddRange(items); }

            /// <summary>
            /// The index stream holds one 4-byte Int32 data offset per item, so the offset of item
            /// n is at n * 4. From that offset, itemsCount length-prefixed strings are read and
            /// their padding is trimmed.
            /// </summary>
            public Lines(Stream data, Stream index, int fromIndex, int itemsCount)
            {
                BinaryReader offsets = new BinaryReader(index);
                index.Position = fromIndex * 4;
                data.Position = offsets.ReadInt32();
                BinaryReader reader = new BinaryReader(data);
                for (int i = 0; i < itemsCount; i++)
                    Items.Add(reader.ReadString().TrimEnd());
            }

            /// <summary>
            /// Each item is written padded to at least 20 characters, and its starting data offset
            /// goes into the index. Strings longer than 20 characters are kept whole.
            /// </summary>
            public void SaveToStream(Stream dataStream, Stream indexStream, out int startIndex, out int countIndexes)
            {
                BinaryWriter data = new BinaryWriter(dataStream), index = new BinaryWriter(indexStream);
                foreach (string item in Items)
                {
                    // The writer is flushed before Position is read, so each recorded offset
                    // counts every byte written for the earlier items.
                    data.Flush();
                    index.Write((int)dataStream.Position);
                    data.Write(item.PadRight(20));
                }
                data.Flush();
                index.Flush();
                // The whole list is reported: indexes start at 0, one per item.
                startIndex = 0;
                countIndexes = Items.Count;
            }

            public object CreateEmptyCopy(DateTime dateInserted) { return new Lines(new string[0]); }

            /// <summary>
            /// This returns false, and the stream test above expects a value read back from disk
            /// rather than the added instance.
            /// </summary>
            public bool SaveToMemoryAllowed() { return false; }
        }
    }
}
