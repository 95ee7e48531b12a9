/*
 * Counts integer samples in buckets bounded by sorted upper limits. n limits give n + 1 buckets,
 * the last holding values at or above the largest limit. Add picks the first limit greater than
 * the value, and DistributionToString renders the counts either in full or compacted.
 */
using System;

using Quaretix.InShop.Misc.Cache;

namespace Quaretix.InShop.Misc.Cache
{
	/// <summary>
	/// Почитаемо - https://en.wikipedia.org/wiki/Histogram
	/// </summary>
	/// <remarks> для пользователя 'Distribution', для админа - 'Histogram' </remarks>
	public class DistributionCounter
	{
		#region Private attributes
		private int[] _distributionLimits = null;
		private int[] _distributionCounts = null;
		#endregion
		public DistributionCounter(int[] distributionLimits)
		{
			_distributionLimits = distributionLimits;
			// Sorts the caller's array in place, because the field keeps that same reference.
			// Add's linear scan relies on ascending limits.
			Array.Sort(_distributionLimits);
			_distributionCounts = new int[distributionLimits.Length + 1]; // +1
			Array.Clear(_distributionCounts, 0, _distributionCounts.Length);
		}
		#region Public interface
		/// <summary>
		/// A value equal to a limit goes to the next bucket. With limits {10, 20, 50}: 5 goes to
		/// bucket 0, 10 to bucket 1, 75 to bucket 3, and any negative value to bucket 0.
		/// </summary>
		public void Add(int number)
		{
			for (int i = 0; i < _distributionLimits.Length; i++)
			{
				if (number < _distributionLimits[i])
				{
					_distributionCounts[i]++;
					return;
				}
			}
			_distributionCounts[_distributionLimits.Length]++;
		}
		public void RestartCounters()
		{
			Array.Clear(_distributionCounts, 0, _distributionCounts.Length);
		}
		public string DistributionToString()
		{
			return DistributionToString(false);
		}
		/// <summary>
		/// With no limits both forms return "'0'". Full form, with limits {10, 20} and counts {1,
		/// 0, 3}: "'0' &lt; x0[1] &lt; '10' &lt; x1[0] &lt; '20' &lt; x2[3]".
		/// </summary>
		public string DistributionToString(bool full)
		{
			var result = string.Empty;
			if (full)
			{
				result = "'0'";
				if (_distributionLimits.Length > 0)
				{
					for (int i = 0; i < _distributionLimits.Length; i++)
					{
						result += " < x" + i + "[" + _distributionCounts[i] + "] < '" + _distributionLimits[i] + "'";
					}
					result += " < x" + _distributionLimits.Length + "[" + _distributionCounts[_distributionLimits.Length] + "]";
				}
				return result;
			}
			// Compact form: a run of empty buckets becomes a single " ... ". With limits {10, 20}
			// and counts {0, 2, 0} it yields " ... 10' < x1[2] < '20' ... ".
			var flagPoint = false;
			result = "'0'";
			if (_distributionLimits.Length > 0)
			{
				if (_distributionCounts[0] == 0)
				{
					result = " ... ";
					flagPoint = true;
				}
				for (int i = 0; i < _distributionLimits.Length; i++)
				{
					if (_distributionCounts[i] == 0)
					{
						if (!flagPoint)
						{
							result += " ... ";
							flagPoint = true;
						}
					}
					else
					{
						if (flagPoint)
						{
							// i - 1 is never -1 here: flagPoint is true at i = 0 only when bucket
							// 0 is empty, and then this branch is not taken.
							result += _distributionLimits[i - 1] + "' < ";
						}
						else
						{
							result += " < ";
						}
						result += "x" + i + "[" + _distributionCounts[i] + "] < '" + _distributionLimits[i] + "'";
						flagPoint = false;
					}
				}
				if (_distributionCounts[_distributionCounts.Length - 1] == 0)
				{
					if (!flagPoint)
					{
						result += " ... ";
						flagPoint = true;
					}
				}
				else
				{
					if (flagPoint)
					{
						result += _distributionLimits[_distributionLimits.Length - 1] + "' < ";
					}
					else
					{
						result += " < ";
					}
					result += "x" + (_distributionLimits.Length) + "[" + _distributionCounts[_distributionLimits.Length] + "]";
					flagPoint = false;
				}
			}
			return result;
		}
		#endregion
	}
}
