/*
 * Tracks one cache layer: success and failure counters for add, get and remove, a remove counter
 * kept separately from those, a histogram of durations for each operation, plus shrink count,
 * shrink durations and last shrink time. Every counter is a LockLong, so concurrent cache
 * operations can update them without a shared lock. SuccessRatio and SuccessToTracer both compute
 * the get hit rate from the same two counters.
 */
using System;

using Quaretix.InShop.Misc.Cache; // CacheTracer

namespace Quaretix.InShop.Misc.Cache
{
	public class CacheStateStatistics
	{
		#region Private attributes
		private string _nameImplementation;
		private LockLong _addCounterSuccess = new LockLong(0);
		private LockLong _addCounterUnSuccess = new LockLong(0);
		/// <summary>
		/// Thirteen limits give fourteen buckets. Times under 1 ms fall in bucket 0, and 500 ms or
		/// more falls in bucket 13.
		/// </summary>
		private DistributionCounter _addTimeDistribution = new DistributionCounter(new int[] { 1, 2, 5, 10, 20, 30, 40, 50, 100, 150, 200, 250, 500 }); // ms
		private LockLong _getCounterSuccess = new LockLong(0);
		private LockLong _getCounterUnSuccess = new LockLong(0);
		private DistributionCounter _getTimeDistribution = new DistributionCounter(new int[] { 1, 2, 5, 10, 20, 30, 40, 50, 100, 150, 200, 250, 500 }); // ms
		private LockLong _removeInternalCounter = new LockLong(0);
		private LockLong _removeCounterSuccess = new LockLong(0);
		private LockLong _removeCounterUnSuccess = new LockLong(0);
		/// <summary>
		/// This scale starts at 2, so removals under 2 ms all share bucket 0.
		/// </summary>
		private DistributionCounter _removeTimeDistribution = new DistributionCounter(new int[] { 2, 5, 10, 20, 30, 40, 50, 100, 150, 200, 250, 500 }); // ms
		private LockLong _shrinkCounter = new LockLong(0);
		/// <summary>
		/// Shrinks are measured on a coarser scale, with the top bucket for 5000 ms or more.
		/// </summary>
		private DistributionCounter _shrinkTimeDistribution = new DistributionCounter(new int[] { 100, 250, 500, 1000, 1500, 2000, 2500, 5000 }); // ms
		private LockDateTime _shrinkLastTime = new LockDateTime(DateTime.MinValue);
 		#endregion
		public CacheStateStatistics(string nameImplementation)
		{
			_nameImplementation = nameImplementation;
		}
		#region Public interaface
		public LockLong AddCounterSuccess { get { return _addCounterSuccess; } }
		public LockLong AddCounterUnSuccess { get { return _addCounterUnSuccess; } }
		public DistributionCounter AddTimeDistribution { get { return _addTimeDistribution; } }
		public LockLong GetCounterSuccess { get { return _getCounterSuccess; } }
		public LockLong GetCounterUnSuccess { get { return _getCounterUnSuccess; } }
		public DistributionCounter GetTimeDistribution { get { return _getTimeDistribution; } }
		public LockLong RemoveInternalCounter { get { return _removeInternalCounter; } }
		public LockLong RemoveCounterSuccess { get { return _removeCounterSuccess; } }
		public LockLong RemoveCounterUnSuccess { get { return _removeCounterUnSuccess; } }
		public DistributionCounter RemoveTimeDistribution { get { return _removeTimeDistribution; } }
		public LockLong ShrinkCounter { get { return _shrinkCounter; } }
		public DistributionCounter ShrinkTimeDistribution { get { return _shrinkTimeDistribution; } }
		public LockDateTime LastTimeShrinkCache { get { return _shrinkLastTime; } }
		/// <summary>
		/// Returns the percentage of gets that succeeded, from 0 to 100. It returns 0 when no get
		/// was counted, which avoids dividing by zero. Example: 30 successes and 10 failures give
		/// 100 * 30 / 40 = 75.
		/// </summary>
		public double SuccessRatio
		{get {
			var value1 = GetCounterSuccess.Long;
			var value2 = GetCounterUnSuccess.Long;
			if ((value1 + value2) == 0) { return 0; }
			return (100 * ((double)value1 / ((double)(value1 + value2)))); }
		}
		/// <summary>
		/// Zeroes every counter and histogram and puts the last shrink time back to
		/// DateTime.MinValue. The implementation name is kept.
		/// </summary>
		public void RestartCounters()
		{
			_addCounterSuccess.Long = 0;
			_addCounterUnSuccess.Long = 0;
			AddTimeDistribution.RestartCounters();
			_getCounterSuccess.Long = 0;
			_getCounterUnSuccess.Long = 0;
			GetTimeDistribution.RestartCounters();
			_removeInternalCounter.Long = 0;
			_removeCounterSuccess.Long = 0;
			_removeCounterUnSuccess.Long = 0;
			RemoveTimeDistribution.RestartCounters();
			_shrinkCounter.Long = 0;
			ShrinkTimeDistribution.RestartCounters();
			_shrinkLastTime.DateTime = DateTime.MinValue;
		}
		internal void SuccessToTracer(CacheTracer tracer)
		{
			SuccessToTracer(tracer, _nameImplementation);
		}
		/// <summary>
		/// Writes one line with the successes, the total attempts and the percentage. Example: 2
		/// successes and 1 failure give 2, 3 and 66.6666666666667 with default double formatting.
		/// cacheName is joined into the format string itself, so it must not contain '{' or '}', or
		/// String.Format throws FormatException.
		/// </summary>
		internal void SuccessToTracer(CacheTracer tracer, string cacheName)
		{
			var value1 = GetCounterSuccess.Long;
			var value2 = GetCounterUnSuccess.Long;
			if ((value1 + value2) == 0)
			{
				tracer.Add("Úspěšnost " + cacheName + " cache: " + "0 z 0 pokusů, tj. 0%");
			}
			else
			{
				tracer.Add(String.Format("Úspěšnost " + cacheName + " cache: " + "{0} z {1} pokusů, tj. {2}%", value1, (value1 + value2), (100 * ((double)value1 / ((double)(value1 + value2))))));
			}
		}
		#endregion
	}
}
