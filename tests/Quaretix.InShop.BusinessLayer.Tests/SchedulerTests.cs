/*
 * Scheduled-task tests. A task is built with a timing, saved, reloaded by its ID and run through
 * setAsExecuting and setAsFinished, and its state, run record and next-run time are checked. Runs
 * are kept as separate ScheduledTaskRun records. The results summary counts them over a number of
 * days, and the run collection reads them with date filters, ordering and paging.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Modules.Scheduler;
using Xunit;

namespace Quaretix.InShop.BusinessLayer.Tests
{
	[Collection("ShopDatabase")]
	public class SchedulerTests
	{
		private readonly ShopDatabaseFixture _Db;

		public SchedulerTests(ShopDatabaseFixture db)
		{
			_Db = db;
		}

		/// <summary>
		/// Builds an unsaved task whose name and TaskIdent are both the given ident. IsScheduled
		/// looks tasks up by that ident.
		/// </summary>
		private static ScheduledTask NewTask(BusinessCore core, string ident, TimingTypeEnum type, PeriodUnitEnum unit, int period, DateTime baseTime)
		{
			ScheduledTask task = new ScheduledTask(core);
			task.Name = ident;
			task.TaskIdent = ident;
			TaskTiming timing = new TaskTiming(core);
			timing.TimingType = type;
			timing.PeriodUnit = unit;
			timing.Period = period;
			timing.BaseDateTime = baseTime;
			task.TaskTiming = timing;
			return task;
		}

		/// <summary>
		/// Records one complete run. A success gets an empty error text and anything else gets
		/// "failed", which getResultsForLastDays reports as the last error message.
		/// </summary>
		private static void Run(ScheduledTask task, TaskRunResultEnum result)
		{
			task.setAsExecuting();
			task.setAsFinished(result == TaskRunResultEnum.SUCCESS ? string.Empty : "failed", result, string.Empty);
		}

		[Fact]
		public void TaskIsSavedLoadedRunAndFinished()
		{
			BusinessCore core = _Db.CreateCore();
			// A base time one hour ago with a two-hour period makes the task due. Str1 holds
			// query-string style pairs that GetStrParam reads by name, so "mode" gives "full".
			ScheduledTask task = NewTask(core, "Test.Export", TimingTypeEnum.Repeat, PeriodUnitEnum.Hour, 2, DateTime.Now.AddHours(-1));
			task.TaskBase.Str1 = "target=eshop&mode=full";
			task.Save();

			ScheduledTask loaded = new ScheduledTask(core, task.IDScheduledTask);
			Assert.Equal("Test.Export", loaded.TaskIdent);
			Assert.Equal(PeriodUnitEnum.Hour, loaded.TaskTiming.PeriodUnit);
			Assert.Equal(2, loaded.TaskTiming.Period);
			Assert.Equal("full", loaded.GetStrParam("mode"));
			Assert.Equal(TaskStateEnum.WAITING, loaded.TaskState);
			Assert.True(ScheduledTask.IsScheduled(core, "Test.Export"));
			Assert.False(ScheduledTask.IsScheduled(core, "Test.Missing"));

			loaded.setAsExecuting();
			// A fresh load already sees the executing state, so setAsExecuting stores it at once.
			Assert.Equal(TaskStateEnum.EXECUTING, new ScheduledTask(core, task.IDScheduledTask).TaskState);
			loaded.setAsFinished("disk full", TaskRunResultEnum.FAILED, "ctx");

			ScheduledTask again = new ScheduledTask(core, task.IDScheduledTask);
			Assert.Equal(TaskRunResultEnum.FAILED, again.LastRun.TaskResult);
			Assert.Equal("disk full", again.LastRun.LastErrorDesc);
			// the start and the finish are logged on the run
			Assert.Equal(2, again.LastRun.Logs.Count);
			// the repeat timing moved its base past the run
			Assert.True(again.TaskTiming.BaseDateTime > DateTime.Now);
		}

		[Fact]
		public void NextRunFollowsRepeatAndOnceOnlyTimings()
		{
			BusinessCore core = _Db.CreateCore();
			DateTime baseTime = new DateTime(2030, 5, 6, 10, 0, 0);
			ScheduledTask repeat = NewTask(core, "Test.Repeat", TimingTypeEnum.Repeat, PeriodUnitEnum.Minute, 30, baseTime);
			// A repeat timing's next run is the base time plus one period, here base + 30 minutes.
			Assert.Equal(baseTime.AddMinutes(30), repeat.nextRun());
			// a run falling into the restricted window is skipped by whole periods
			repeat.TaskTiming.RestrictedTime = new TimeInterval { From = baseTime.AddMinutes(20), To = baseTime.AddMinutes(40) };
			// The run at base + 30 lies inside the window base + 20 to base + 40, so one more
			// period gives base + 60, which is outside it.
			Assert.Equal(baseTime.AddMinutes(60), repeat.nextRun());
			repeat.RunOnPC = "another-machine";
			// A task bound to another machine never comes due here, which nextRun reports as
			// DateTime.MaxValue.
			Assert.Equal(DateTime.MaxValue, repeat.nextRun());

			// A once-only task runs at its base time itself: a minute before that it is not due,
			// and exactly at it it is.
			ScheduledTask once = NewTask(core, "Test.Once", TimingTypeEnum.OnceOnly, PeriodUnitEnum.Minute, 0, baseTime);
			Assert.Equal(baseTime, once.nextRun());
			Assert.False(once.isTimeToRun(baseTime.AddMinutes(-1)));
			Assert.True(once.isTimeToRun(baseTime));
		}

		[Fact]
		public void ResultsForLastDaysCountRunsOfThePeriod()
		{
			BusinessCore core = _Db.CreateCore();
			// A base time a day ahead keeps the task from coming due, so every run here is
			// recorded by hand.
			ScheduledTask task = NewTask(core, "Test.Results", TimingTypeEnum.Repeat, PeriodUnitEnum.Day, 1, DateTime.Now.AddDays(1));
			task.Save();
			// The run dated three days back falls outside the one-day window but inside the
			// five-day one, so one day counts 2 runs and five days count 3.
			ScheduledTaskRun old = new ScheduledTaskRun(core);
			old.IDScheduledTask = task.IDScheduledTask;
			old.Run = DateTime.Now.AddDays(-3);
			old.TaskResult = TaskRunResultEnum.SUCCESS;
			old.Save();
			Run(task, TaskRunResultEnum.SUCCESS);
			Run(task, TaskRunResultEnum.FAILED);

			var results = task.getResultsForLastDays(1);
			Assert.Equal(2, results.RunCount);
			Assert.Equal(1, results.SuccessCount);
			Assert.Equal(1, results.FailedCount);
			// The latest run decides LastResult and LastErrorMessage, which here is the failed
			// one.
			Assert.Equal(TaskRunResultEnum.FAILED, results.LastResult);
			Assert.Equal("failed", results.LastErrorMessage);
			Assert.Equal(3, task.getResultsForLastDays(5).RunCount);
		}

		[Fact]
		public void RunsCollectionIsFilteredOrderedAndPaged()
		{
			BusinessCore core = _Db.CreateCore();
			ScheduledTask task = NewTask(core, "Test.Paging", TimingTypeEnum.Repeat, PeriodUnitEnum.Day, 1, DateTime.Now.AddDays(1));
			task.Save();
			DateTime start = DateTime.Today.AddDays(-10);
			for (int i = 0; i < 5; i++)
			{
				ScheduledTaskRun run = new ScheduledTaskRun(core);
				run.IDScheduledTask = task.IDScheduledTask;
				run.Run = start.AddDays(i);
				run.Save();
			}

			// Five runs lie at start + 0 to start + 4. The HIGHER filter excludes start itself,
			// leaving 4. The ordering flag true sorts the newest first, so view[0] is start + 4
			// and view[3] is start + 1. A page size of 2 does not limit Count or indexing, and the
			// unfiltered base collection still holds all 5.
			ScheduledTaskRunCollectionForTask runs = new ScheduledTaskRunCollectionForTask(core, "ScheduledTaskRuns", task);
			WhereFilterValue from = runs.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("TaskRunStart"));
			from.CompareOperator = EnumCompareOperator.HIGHER;
			from.Value = start;
			runs.ViewFilter.Ordering.Add(new Ordering(core.Config.GetConstraint("TaskRunStart"), true));
			ScheduledTaskRunCollectionForTask view = (ScheduledTaskRunCollectionForTask)runs.GetView();
			view.PageSize = 2;

			Assert.Equal(4, view.Count);
			Assert.Equal(start.AddDays(4), view[0].Run);
			Assert.Equal(start.AddDays(1), view[3].Run);
			Assert.Equal(5, runs.Count);

			// saving a run drops the cached results of run collections
			ScheduledTaskRun added = new ScheduledTaskRun(core);
			added.IDScheduledTask = task.IDScheduledTask;
			added.Run = start.AddDays(7);
			added.Save();
			// A new view picks up the run at start + 7, which brings the matches to 5 and puts it
			// first.
			ScheduledTaskRunCollectionForTask fresh = (ScheduledTaskRunCollectionForTask)runs.GetView();
			fresh.PageSize = 2;
			Assert.Equal(5, fresh.Count);
			Assert.Equal(start.AddDays(7), fresh[0].Run);
		}
	}
}
