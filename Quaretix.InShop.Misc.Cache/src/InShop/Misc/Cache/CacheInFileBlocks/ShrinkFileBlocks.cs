/*
 * Runs shrink tasks for the file-block cache. DoShrinkTask dispatches on the task type to shared
 * routines in ShrinkTaskCoreBase, passing the manager's callbacks and this class's scoring method.
 * Each run's duration goes into ShrinkTimeDistribution, and the item count after the run is
 * written to the trace. Scoring ranks items by priority, access count and age.
 */
using System;
using System.Collections;
using System.Diagnostics;

using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Cache;

namespace Quaretix.InShop.Misc.Cache.CacheInFileBlocks
{
    class ShrinkFileBlocks : ShrinkBase
    {
        public ShrinkFileBlocks(CacheSharedObjects sharedObjects, CacheSettings settings, ShrinkTaskCoreBase.d_CountItems countItems, ShrinkTaskCoreBase.d_RemoveCacheItem removeItem, ShrinkTaskCoreBase.d_GetCopyKeysByType copyKeysByType)
            : base(sharedObjects, settings, countItems, removeItem, copyKeysByType)
        {
        }

        public override bool DoShrinkTask(ShrinkTasks.ShrinkTask ShrinkTask
            , CacheSharedObjects SharedObjects
            , CacheSettings Settings
            , ShrinkTaskCoreBase.d_CountItems CountItems
            , ShrinkTaskCoreBase.d_RemoveCacheItem RemoveItem
            , ShrinkTaskCoreBase.d_Stopped Stopped
            , ShrinkTaskCoreBase.d_GetCopyKeysByType CopyKeysByType
            )
        {
            CacheTracer tracer = null;

            tracer = new CacheTracer(SharedObjects.CacheLogToFile, true);
            tracer.Add(String.Format("Start ShrinkTaskFileBlocksCache: \"{0}\"", ShrinkTask.Type.ToString()));

            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                bool success = false;

                switch (ShrinkTask.Type)
                {
                    case ShrinkTasks.ShrinkTaskType.DefaultShrink:
                        success = ShrinkTaskCoreBase.DefaultTask(
                            SharedObjects
                            , Settings
                            , tracer
                            , CountItems
                            , RemoveItem
                            , Stopped
                            , ShrinkTask.CacheItems
                            , GetSortedScoreArayList
                            );
                        break;

                    case ShrinkTasks.ShrinkTaskType.DeleteTypeAndXxxID:
                        success = ShrinkTaskCoreBase.DeleteTypeAndXXXTask(
                            SharedObjects
                            , Settings
                            , tracer
                            , CountItems
                            , RemoveItem
                            , Stopped
                            , ShrinkTask.CacheItems
                            , CopyKeysByType
                            , ShrinkTask.ObjectTypes
                            , ShrinkTask.XxxID
                            , ShrinkTask.WhereXxxId
                            );
                        break;

                    // An unknown task type counts as a failure.
                    default:
                        success = false;
                        break;
                }

                return success;
            }
            catch (Exception ex)
            {
                // Exceptions become a false result; the finally below still records time and the
                // item count.
                tracer.Add("ShrinkTaskBlock errorMessage: " + ex.Message);
                tracer.Add("ShrinkTaskBlock errorStackTrace: " + ex.StackTrace);
                return false;
            }
            finally
            {
                double elapsedTime = stopWatch.ElapsedMilliseconds;
                // Milliseconds are cast to int for the distribution.
                SharedObjects.CacheCurrentStateAndStatistics.ShrinkTimeDistribution.Add((int)elapsedTime);

                tracer.Add(String.Format("Počet záznamů v block cache {0} po akci \"{1}\"", CountItems(), ShrinkTask.Type.ToString()));
                tracer.Add("Finish ShrinkTaskFileBlocksCache");
                tracer.Flush();
            }
        }

        public ArrayList GetSortedScoreArayList(Hashtable items
            , int ShrinkPriorityWeightItem
            , int ShrinkUsageWeightItem)
        {
            ArrayList ar = new ArrayList(items.Count);

            foreach (string o in items.Keys)
            {
                CacheItem item = items[o] as CacheItem;
                // Values that are not CacheItem are skipped, so the list can be shorter than the
                // table.
                if (item != null)
                {
                    ar.Add(new ShrinkCacheItemInfo(o, getShrinkItemScore(item, ShrinkPriorityWeightItem, ShrinkUsageWeightItem)));
                }
            }
            // The order comes from ShrinkCacheScoreComparer, which DefaultTask uses to choose
            // which items to remove.
            ar.Sort(new ShrinkCacheScoreComparer());

            return ar;
        }

        private int getShrinkItemScore(CacheItem item
            , int ShrinkPriorityWeightItem
            , int ShrinkUsageWeightItem)
        {
            // Lower priority numbers score higher, and each access adds the usage weight. With
            // priority 3, a priority weight of 2, 4 accesses and a usage weight of 1, the score is
            // 7*2 + 4 = 18.
            int score = ((10 - item.Priority) * ShrinkPriorityWeightItem) + (item.AccessedCounter.Int * ShrinkUsageWeightItem);

            //Low Time element - veci mladsi jak 5minut jsou prioritni
            TimeSpan lowTime = DateTime.Now - item.AddedOn.DateTime;
            // Items younger than 300 seconds get 5 points per remaining second; one added 60 s ago
            // gets round(240)*5 = 1200, for a total of 1218 in the example above.
            if (lowTime.TotalSeconds < 300)
                score += ((int)Math.Round(300 - lowTime.TotalSeconds)) * 5;//Přičteme LowTime element
            return score;
        }
    }
}
