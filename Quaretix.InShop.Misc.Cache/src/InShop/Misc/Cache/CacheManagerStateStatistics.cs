/*
 * Collects the statistics of one cache manager in a single object. It holds the creation time,
 * three millisecond histograms for the remove-all operations, the last clear time and a clear
 * counter in interlocked wrappers, one CacheStateStatistics for each of the memory,
 * permanent-memory and disk layers, and the details of the last exception. The getters return the
 * live instances, so callers record samples directly into them. RestartCounters zeroes only part
 * of this state.
 */
using System;

using Quaretix.InShop.Misc.Cache; // CacheTracer

namespace Quaretix.InShop.Misc.Cache
{
	public class CacheManagerStateStatistics
	{
		#region Private attributes
		private DateTime _cacheCretedOn = DateTime.MinValue;
		/// <summary>
		/// Eight upper limits give nine buckets: below 10 ms goes to bucket 0, and 500 ms or more
		/// goes to the last bucket.
		/// </summary>
		private DistributionCounter _removeAllByObjectTypeTimeDistribution = new DistributionCounter(new int[] { 10, 20, 50, 100, 200, 300, 400, 500 }); // ms
		private DistributionCounter _removeAllByObjectTypesTimeDistribution = new DistributionCounter(new int[] { 10, 20, 50, 100, 200, 300, 400, 500 }); // ms
		private DistributionCounter _removeAllByObjectTypeAndIDTimeDistribution = new DistributionCounter(new int[] { 10, 20, 50, 100, 200, 300, 400, 500 }); // ms
		private LockDateTime _lastClearCache = new LockDateTime(DateTime.MinValue);
		private LockLong _clearCacheCounter = new LockLong(0);
		/// <summary>
		/// The name given here is what SuccessToTracer(tracer) prints as the cache name.
		/// </summary>
		private CacheStateStatistics _memoryCacheStateStatistics = new CacheStateStatistics("memory");
		private CacheStateStatistics _permanentMemoryCacheStateStatistics = new CacheStateStatistics("permanentmemory");
		private CacheStateStatistics _diskCacheStateStatistics = new CacheStateStatistics("disk");
		private DateTime _LastExceptionTime = DateTime.MinValue;
		private string _LastExceptionMessage = string.Empty;
		private string _LastExceptionStack = string.Empty;
		#endregion
		public CacheManagerStateStatistics(DateTime cacheCreatedOn)
		{
			_cacheCretedOn = cacheCreatedOn;
		}
		#region Public interaface
		public DateTime CacheCreatedOn { get { return _cacheCretedOn; } }
		public DistributionCounter RemoveAllByObjectTypeTimeDistribution { get { return _removeAllByObjectTypeTimeDistribution; } }
		public DistributionCounter RemoveAllByObjectTypesTimeDistribution { get { return _removeAllByObjectTypesTimeDistribution; } }
		public DistributionCounter RemoveAllByObjectTypeAndIDTimeDistribution { get { return _removeAllByObjectTypeAndIDTimeDistribution; } }
		public LockDateTime LastClearCache { get { return _lastClearCache; } }
		public LockLong ClearCacheCounter { get { return _clearCacheCounter; } }
		public CacheStateStatistics MemoryCacheStateStatistics { get { return _memoryCacheStateStatistics; } }
		public CacheStateStatistics PermanentMemoryCacheStateStatistics { get { return _permanentMemoryCacheStateStatistics; } }
		public CacheStateStatistics DiskCacheStateStatistics { get { return _diskCacheStateStatistics; } }

		public DateTime LastExceptionTime
		{
			get { return _LastExceptionTime; }
			set { _LastExceptionTime = value; }
		}

		public string LastExceptionMessage
		{
			get { return _LastExceptionMessage; }
			set { _LastExceptionMessage = value; }
		}

		public string LastExceptionStack
		{
			get { return _LastExceptionStack; }
			set { _LastExceptionStack = value; }
		}

		/// <summary>
		/// Stores the current local time, the action name joined with ex.Message, and
		/// ex.StackTrace. ex must not be null. StackTrace is null for an exception that was never
		/// thrown.
		/// </summary>
		public void WriteException(string Action, Exception ex)
		{
			LastExceptionTime = DateTime.Now;
			LastExceptionMessage = string.Format("Akce:{0}, chyba: {1}", Action, ex.Message);
			LastExceptionStack = ex.StackTrace;
		}

		/// <summary>
		/// Resets the memory and disk layer statistics and the three remove histograms. The
		/// permanent-memory statistics, ClearCacheCounter, LastClearCache and the exception fields
		/// keep their values.
		/// </summary>
		public void RestartCounters()
		{
			_memoryCacheStateStatistics.RestartCounters();
			_diskCacheStateStatistics.RestartCounters();
			RemoveAllByObjectTypeTimeDistribution.RestartCounters();
			RemoveAllByObjectTypesTimeDistribution.RestartCounters();
			RemoveAllByObjectTypeAndIDTimeDistribution.RestartCounters();
		}
		#endregion
	}
}
