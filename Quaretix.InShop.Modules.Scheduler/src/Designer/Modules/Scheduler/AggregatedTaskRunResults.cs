/*
 * Holds the run statistics for scheduled tasks and merges them. Add combines two instances: it
 * sums the counters and keeps the newer last-run and last-error values. GetValue exposes any
 * public property by name, so callers can read fields dynamically.
 */
using System;
using System.Reflection;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
	public class AggregatedTaskRunResults : IInShopItem
	{
		/// <summary>
		/// Counters and timestamps start at zero and DateTime.MinValue, and LastResult starts as
		/// UNKNOWN. Because of this, the first Add into a fresh instance copies the item's last-run
		/// and error values. LastErrorMessage is left null.
		/// </summary>
		public AggregatedTaskRunResults()
		{
			SuccessCount = 0;
			WithErrorsCount = 0;
			FailedCount = 0;
			MisconfiguredCount = 0;
			RunCount = 0;
			LastRun = DateTime.MinValue;
			LastResult = TaskRunResultEnum.UNKNOWN;
			LastErrorTime = DateTime.MinValue;
			LastSuccess = DateTime.MinValue;
			TasksCount = 0;
		}

		#region IInShopItem implements
		public int SuccessCount { get; set; }
		public int WithErrorsCount { get; set; }
		public int FailedCount { get; set; }
		public int MisconfiguredCount { get; set; }
		public int RunCount { get; set; }
		public int TasksCount { get; set; }

		public DateTime LastRun { get; set; }
		public TaskRunResultEnum LastResult { get; set; }

		public string LastErrorMessage { get; set; }
		public DateTime LastErrorTime { get; set; }

		public DateTime LastSuccess { get; set; }

		public void Add(AggregatedTaskRunResults item)
		{
			this.SuccessCount += item.SuccessCount;
			this.WithErrorsCount += item.WithErrorsCount;
			this.FailedCount += item.FailedCount;
			this.MisconfiguredCount += item.MisconfiguredCount;
			this.RunCount += item.RunCount;
			// The comparison is >=, so on equal timestamps the item being added wins. For example,
			// if both LastRun values are 10:00, LastResult becomes the item's. The same applies to
			// the error pair below.
			if (item.LastRun >= this.LastRun) {
				this.LastRun = item.LastRun;
				this.LastResult = item.LastResult;
			}
			if (item.LastErrorTime >= this.LastErrorTime) {
				this.LastErrorMessage = item.LastErrorMessage;
				this.LastErrorTime = item.LastErrorTime;
			}
			// Unlike the checks above, this one is strict, so an equal LastSuccess keeps the
			// current value.
			if (item.LastSuccess > this.LastSuccess) this.LastSuccess = item.LastSuccess;
			this.TasksCount += item.TasksCount;
		}

		/// <summary>
		/// Finds a public instance property by name, ignoring case, so "runcount" returns the boxed
		/// RunCount. An unknown name yields null instead of throwing.
		/// </summary>
		public object GetValue(string Name)
		{
			object result;

			PropertyInfo pi = this.GetType().GetProperty(Name, 
				BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

			if (pi != null) { 
				result = pi.GetValue(this, null);
			} else result = null;

			return result;
		}		
		#endregion
	}


}
