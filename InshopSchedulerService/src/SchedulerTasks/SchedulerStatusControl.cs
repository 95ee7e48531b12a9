/*
 * Fills a read-only grid with five text columns from the ScheduledTasks collection of the given
 * infrastructure's BusinessCore. The constructor fills it once, and RefreshTasks reloads it on
 * each later call.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.SchedulerTasks
{
	/// <summary>
	/// Stav planovace jednoho skladu pro zalozku formulare sluzby: naplanovane ulohy skladu s casem
	/// pristiho a posledniho spusteni a vysledkem posledniho behu.
	/// </summary>
	public class SchedulerStatusControl : UserControl
	{
		private DataGridView dgvTasks;
		private TaskInfrastructure _TaskInfrastructure;

		public SchedulerStatusControl(TaskInfrastructure taskInfrastructure)
		{
			_TaskInfrastructure = taskInfrastructure;

			dgvTasks = new DataGridView();
			dgvTasks.Dock = DockStyle.Fill;
			dgvTasks.ReadOnly = true;
			dgvTasks.AllowUserToAddRows = false;
			dgvTasks.AllowUserToDeleteRows = false;
			dgvTasks.RowHeadersVisible = false;
			dgvTasks.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			dgvTasks.Columns.Add("Name", "Úloha");
			dgvTasks.Columns.Add("TaskIdent", "Typ");
			dgvTasks.Columns.Add("NextPlannedTime", "Naplánováno na");
			dgvTasks.Columns.Add("LastRunTime", "Poslední spuštění");
			dgvTasks.Columns.Add("LastResult", "Výsledek");
			Controls.Add(dgvTasks);
			Dock = DockStyle.Fill;

			// Filled at construction, so the control shows data as soon as it is added to a tab.
			RefreshTasks();
		}

		/// <summary>
		/// Znovu nacte ulohy skladu z databaze.
		/// </summary>
		public void RefreshTasks()
		{
			// The old rows are cleared first, so a reload does not duplicate them.
			dgvTasks.Rows.Clear();
			ScheduledTaskCollection tasks = new ScheduledTaskCollection(_TaskInfrastructure.BusinessCore, "ScheduledTasks");
			for (int i = 0; i < tasks.Count; i++)
			{
				ScheduledTask task = tasks[i] as ScheduledTask;
				ScheduledTaskRun lastRun = task.LastRun;
				// A NextPlannedTime of DateTime.MaxValue shows as an empty cell; a task without a
				// last run leaves both run columns empty.
				dgvTasks.Rows.Add(task.Name, task.TaskIdent,
					task.NextPlannedTime == DateTime.MaxValue ? string.Empty : task.NextPlannedTime.ToString(),
					lastRun == null ? string.Empty : lastRun.Run.ToString(),
					lastRun == null ? string.Empty : lastRun.TaskResult.ToString());
			}
		}
	}
}
