/*
 * Runs shrink tasks for the memory cache by switching on the task type and calling shared routines
 * in ShrinkTaskCoreBase. For default eviction it supplies its own scoring, which ranks items by
 * usage, priority and age. Each run is timed and traced. In the finally block the elapsed time
 * goes into the shrink time distribution and the remaining item count is logged, even when the
 * task threw.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Quaretix.ValleTra.Misc.Cache;

namespace Quaretix.ValleTra.Misc.Cache.CacheInMemoryBase
{
    internal class ShrinkMemoryBase : ShrinkBase
    {
        public ShrinkMemoryBase(CacheSharedObjects sharedObjects, CacheSettings settings, ShrinkTaskCoreBase.d_CountItems countItems, ShrinkTaskCoreBase.d_RemoveCacheItem removeItem, ShrinkTaskCoreBase.d_GetCopyKeysByType copyKeysByType)
            : base(sharedObjects, settings, countItems, removeItem, copyKeysByType)
        {
        }

        #region ShrinkBase implementation
        /// <summary>
        /// Returns false for an unknown task type and for any exception. Exceptions go to the
        /// tracer and are not rethrown.
        /// </summary>
        public override bool DoShrinkTask(ShrinkTasks.ShrinkTask ShrinkTask, CacheSharedObjects SharedObjects, CacheSettings Settings, ShrinkTaskCoreBase.d_CountItems CountItems, ShrinkTaskCoreBase.d_RemoveCacheItem RemoveItem, ShrinkTaskCoreBase.d_Stopped Stopped, ShrinkTaskCoreBase.d_GetCopyKeysByType CopyKeysByType)
        {
            CacheTracer tracer = null;
            tracer = new CacheTracer(SharedObjects.CacheLogToFile, true);
            tracer.Add(String.Format("Start ShrinkTaskMemoryCache: \"{0}\"", ShrinkTask.Type.ToString()));

            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                bool res = false;
                switch (ShrinkTask.Type)
                {
                    case ShrinkTasks.ShrinkTaskType.DefaultShrink:
                        res = ShrinkTaskCoreBase.DefaultTask(SharedObjects, Settings, tracer, CountItems, RemoveItem, Stopped, ShrinkTask.CacheItems, GetSortedScoreArayList);
                        break;
                    case ShrinkTasks.ShrinkTaskType.DeleteTypeAndXxxID:
                        res = ShrinkTaskCoreBase.DeleteTypeAndXXXTask(SharedObjects, Settings, tracer, CountItems, RemoveItem, Stopped, ShrinkTask.CacheItems, CopyKeysByType, ShrinkTask.ObjectTypes, ShrinkTask.XxxID, ShrinkTask.WhereXxxId);
                        break;
                    default:
                        res = false;
                        break;
                }
                return res;
            }
            catch (Exception x)
            {
                tracer.Add("ShrinkTaskMemory errorMessage: " + x.Message);
                tracer.Add("ShrinkTaskMemory errorStackTrace: " + x.StackTrace);
                return false;
            }
            finally
            {
                // Runs after the return value is computed, so timing includes the whole task and
                // the exception path.
                double shrinkTaskElapsedTime = sw.ElapsedMilliseconds;
                SharedObjects.CacheCurrentStateAndStatistics.ShrinkTimeDistribution.Add((int)shrinkTaskElapsedTime);
                tracer.Add(String.Format("Počet záznamů v memory cache {0} po akci \"{1}\"", CountItems(), ShrinkTask.Type.ToString()));
                tracer.Add("Finish ShrinkTaskMemoryCache");
                tracer.Flush();
            }
        }

        /// <summary>
        /// Values that are not CacheItem are skipped. The result holds key and score pairs ordered
        /// by ShrinkCacheScoreComparer.
        /// </summary>
        public ArrayList GetSortedScoreArayList(Hashtable items, int ShrinkPriorityWeightItem, int ShrinkUsageWeightItem)
        {
            ArrayList retVal = new ArrayList(items.Count);
            foreach (string key in items.Keys)
            {
                CacheItem item = items[key] as CacheItem;
                if (item != null)
                {
                    retVal.Add(new ShrinkCacheItemInfo(key, getShrinkItemScore(item, ShrinkPriorityWeightItem, ShrinkUsageWeightItem)));
                }
            }
            retVal.Sort(new ShrinkCacheScoreComparer());
            return retVal;
        }

        private int getShrinkItemScore(CacheItem item, int PriorityWeight, int UsageWeight)
        {
            try
            {
                // Example: AccessedCounter 7, UsageWeight 1, Priority 5 and PriorityWeight 0 give
                // log2(8) = 3, then 10 * 3 * (10 - 5 + 0) = 150. A Priority above 10 +
                // PriorityWeight makes the factor negative.
                int retVal = (int)Math.Round(10 * Math.Log((item.AccessedCounter.Int * UsageWeight + 1), 2.0) * (10 - item.Priority + PriorityWeight));
                TimeSpan diff = DateTime.Now - item.AddedOn.DateTime;
                // Items added under 30 seconds ago get a bonus: 10 seconds old gives round(20) * 2
                // = 40 extra.
                if (diff.TotalSeconds < 30) retVal += ((int)Math.Round(30 - diff.TotalSeconds) * 2);
                return retVal;
            }
            catch (OverflowException)
            {
                return int.MaxValue;
            }
        }
        #endregion
    }
}
