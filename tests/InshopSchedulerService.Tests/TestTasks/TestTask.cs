using System;
using System.ComponentModel;
using System.Threading;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Tests.SchedulerTasks
{
	/// <summary>
	/// The "TestTask" task: reports one phase, then either ends at once with a result context naming the warehouse and
	/// the account the scheduler logged it in with, or (Str1 "wait") waits until it is stopped, reporting its phase,
	/// and ends cancelled.
	/// </summary>
	public class TestTask : ITask
	{
		private readonly ManualResetEvent stopped = new ManualResetEvent(false);
		private TaskInfrastructure infrastructure;

		public string Message { get; private set; }
		public Exception LastException { get { return null; } }
		public string LastPhase { get; set; }
		public string ResultContext { get; set; }
		public event EventHandler<ProgressChangedEventArgs> OnProgress;

		public bool Init(TaskInfrastructure infrastructure)
		{
			this.infrastructure = infrastructure;
			return true;
		}

		public TaskRunResultEnum Run(string taskName, TaskBase task)
		{
			return Run(taskName, task, 0, null);
		}

		public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
		{
			LastPhase = task.Str1 == "wait" ? "waiting" : "testing";
			if (OnProgress != null)
				OnProgress(this, new ProgressChangedEventArgs(50, LastPhase));
			if (task.Str1 == "wait")
			{
				// reports its phase every half second while it waits, as a long task does
				DateTime end = DateTime.Now.AddMinutes(2);
				bool isStopped;
				while (!(isStopped = stopped.WaitOne(500)) && DateTime.Now < end)
					if (OnProgress != null)
						OnProgress(this, new ProgressChangedEventArgs(50, LastPhase));
				Message = isStopped ? "stopped" : "not stopped";
				return isStopped ? TaskRunResultEnum.CANCELLED : TaskRunResultEnum.FAILED;
			}
			ResultContext = "warehouse " + infrastructure.WarehouseId + ", account " + infrastructure.Session.IDAccount;
			return TaskRunResultEnum.SUCCESS;
		}

		public void Stop()
		{
			stopped.Set();
		}
	}
}
