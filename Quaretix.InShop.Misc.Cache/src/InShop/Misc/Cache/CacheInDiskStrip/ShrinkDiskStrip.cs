/*
 * Carries out one queued shrink task for the disk strip cache by handing it to the shared routines
 * in ShrinkTaskCoreBase, passing its own scoring method for the default task. Every run writes
 * start, error and finish lines to a tracer. It also records its duration in the cache statistics
 * and logs the item count after the action. The caller supplies the delegates for counting,
 * removal, the stop check and copying keys. A false result means the task type was unknown or the
 * task threw.
 */
using System;
using System.Collections;
using System.Diagnostics;

namespace Quaretix.InShop.Misc.Cache.CacheInDiskStrip
{
    /// <summary>
    /// Runs the queued shrink tasks for the disk strip cache.
    /// </summary>
    class ShrinkDiskStrip : ShrinkBase
    {
        public ShrinkDiskStrip(CacheSharedObjects sharedObjects, CacheSettings settings, ShrinkTaskCoreBase.d_CountItems countItems, ShrinkTaskCoreBase.d_RemoveCacheItem removeItem, ShrinkTaskCoreBase.d_GetCopyKeysByType copyKeysByType)
            : base(sharedObjects, settings, countItems, removeItem, copyKeysByType)
        {
        }

        public override bool DoShrinkTask(ShrinkTasks.ShrinkTask ShrinkTask, CacheSharedObjects SharedObjects, CacheSettings Settings, ShrinkTaskCoreBase.d_CountItems CountItems, ShrinkTaskCoreBase.d_RemoveCacheItem RemoveItem, ShrinkTaskCoreBase.d_Stopped Stopped, ShrinkTaskCoreBase.d_GetCopyKeysByType CopyKeysByType)
        {
            // One tracer collects every line of this task and is flushed only once, at the end of
            // the finally block.
            CacheTracer tracer = new CacheTracer(SharedObjects.CacheLogToFile, true);
            tracer.Add(String.Format("Start ShrinkTaskDiskStripCache: \"{0}\"", ShrinkTask.Type.ToString()));

            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                // Only the two known task types do any work. The finally block still runs after
                // each of these returns.
                switch (ShrinkTask.Type)
                {
                    case ShrinkTasks.ShrinkTaskType.DefaultShrink:
                        return ShrinkTaskCoreBase.DefaultTask(SharedObjects, Settings, tracer, CountItems, RemoveItem, Stopped, ShrinkTask.CacheItems, GetSortedScoreArayList);
                    case ShrinkTasks.ShrinkTaskType.DeleteTypeAndXxxID:
                        return ShrinkTaskCoreBase.DeleteTypeAndXXXTask(SharedObjects, Settings, tracer, CountItems, RemoveItem, Stopped, ShrinkTask.CacheItems, CopyKeysByType, ShrinkTask.ObjectTypes, ShrinkTask.XxxID, ShrinkTask.WhereXxxId);
                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by the task are logged with their stack trace and turned into
                // false, so they do not reach the caller.
                tracer.Add("ShrinkTaskDiskStrip errorMessage: " + ex.Message);
                tracer.Add("ShrinkTaskDiskStrip errorStackTrace: " + ex.StackTrace);
                return false;
            }
            finally
            {
                // Elapsed milliseconds are recorded for every task, including failed and unknown
                // ones. The count is taken by calling CountItems again after the action.
                SharedObjects.CacheCurrentStateAndStatistics.ShrinkTimeDistribution.Add((int)stopWatch.ElapsedMilliseconds);
                tracer.Add(String.Format("Počet záznamů v disk cache {0} po akci \"{1}\"", CountItems(), ShrinkTask.Type.ToString()));
                tracer.Add("Finish ShrinkTaskDiskStripCache");
                tracer.Flush();
            }
        }

        /// <summary>
        /// Items that are not CacheItem are skipped; the lowest scores come first.
        /// </summary>
        public ArrayList GetSortedScoreArayList(Hashtable items, int ShrinkPriorityWeightItem, int ShrinkUsageWeightItem)
        {
            ArrayList ar = new ArrayList(items.Count);
            // Each key is cast to string in the loop, so the table must hold only string keys.
            foreach (string key in items.Keys)
            {
                CacheItem item = items[key] as CacheItem;
                if (item != null)
                    ar.Add(new ShrinkCacheItemInfo(key, getShrinkItemScore(item, ShrinkPriorityWeightItem, ShrinkUsageWeightItem)));
            }
            ar.Sort(new ShrinkCacheScoreComparer());
            return ar;
        }

        /// <summary>
        /// As in the file-block cache: priority 1 is the most important, so (10 - Priority) and
        /// more accesses keep an item longer; items younger than five minutes get a bonus.
        /// </summary>
        private int getShrinkItemScore(CacheItem item, int ShrinkPriorityWeightItem, int ShrinkUsageWeightItem)
        {
            // Example: with priority 3, priority weight 10, 4 accesses and usage weight 2, the
            // score is (10 - 3) * 10 + 4 * 2 = 78.
            int score = ((10 - item.Priority) * ShrinkPriorityWeightItem) + (item.AccessedCounter.Int * ShrinkUsageWeightItem);
            TimeSpan age = DateTime.Now - item.AddedOn.DateTime;
            // An item younger than 300 seconds gains 5 points per remaining second, rounded. At
            // 100 seconds old the item above gains 200 * 5 = 1000, for 1078 in total. A brand-new
            // item gains up to 1500. An AddedOn later than now gives a negative age and so a bonus
            // above 1500.
            if (age.TotalSeconds < 300)
                score += ((int)Math.Round(300 - age.TotalSeconds)) * 5;
            return score;
        }
    }
}
