/*
 * Drives the scheduler module the way the Designer does and checks it against tasks saved straight
 * through the business layer. The shared DesignerFixture supplies the database and module manager,
 * and one static TaskServiceController is attached to its infrastructure before any test runs.
 * ShownModule creates the module's instance only when it is missing and puts its control in a
 * visible form, so every test works on the same codebook; tests therefore call RefreshGrid or
 * SelectItem after saving their own rows. Editor tests open MasterEditForm through the codebook,
 * fill its controls by name, save, clear the cache and reload the task to check what reached the
 * database.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Tests;
using Quaretix.InShop.Modules.Scheduler;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Scheduler.Tests
{
	/// <summary>
	/// The scheduler module (070) as ModuleManager loads it from Modules/: its agenda item, its codebook of the
	/// scheduled tasks (007) and the task editor in MasterEditForm.
	/// </summary>
	[Collection("Designer")]
	public class SchedulerModuleTests
	{
		/// <summary>
		/// Key of the module in the ModuleManager: used to check it exists, to find its tree item
		/// and to create, look up or dispose its instance.
		/// </summary>
		internal static readonly Guid SchedulerId = new Guid("{1D518A66-CD77-405d-97EE-C0621487B444}");
		/// <summary>
		/// Static, so it outlives the per-test instances xUnit creates and is shared with other
		/// test classes that call Controller; the first fixture passed in is the one it stays
		/// attached to.
		/// </summary>
		private static TaskServiceController controller;
		private readonly DesignerFixture designer;

		public SchedulerModuleTests(DesignerFixture designer)
		{
			this.designer = designer;
			// Attaches the controller before any test shows the module, so the module finds it on
			// the infrastructure.
			Controller(designer);
		}

		/// <summary>The Designer's client of the scheduler service (016), handed to the infrastructure as frmMain does.</summary>
		internal static TaskServiceController Controller(DesignerFixture designer)
		{
			// Only the first call creates, initialises and registers the controller; later calls
			// return it unchanged and ignore their argument.
			if (controller == null)
			{
				controller = new TaskServiceController();
				controller.Init(designer.Infrastructure);
				designer.Infrastructure.TaskServiceController = controller;
			}
			return controller;
		}

		/// <summary>
		/// Saves a fresh task with TaskIdent "TestTask", repeated every 2 hours from a base time
		/// one day ahead; every call adds another row to the shared database, so tests tell their
		/// tasks apart by name and ID.
		/// </summary>
		private ScheduledTask NewTask(string name)
		{
			ScheduledTask task = new ScheduledTask(designer.Infrastructure.BusinessCore);
			task.Name = name;
			task.TaskIdent = "TestTask";
			TaskTiming timing = new TaskTiming(designer.Infrastructure.BusinessCore);
			timing.TimingType = TimingTypeEnum.Repeat;
			timing.PeriodUnit = PeriodUnitEnum.Hour;
			timing.Period = 2;
			// A base time in the future makes NextPlannedTime a real upcoming time that the
			// codebook can show.
			timing.BaseDateTime = DateTime.Now.AddDays(1);
			task.TaskTiming = timing;
			// Saving assigns IDScheduledTask, which the tests then pass to SelectItem.
			task.Save();
			return task;
		}

		/// <summary>The module's control (ModuleControl) as the Designer shows it, in a form.</summary>
		internal static ModuleControl ShownModule(DesignerFixture designer)
		{
			ModuleInfo info = designer.Manager.GetModuleInfo(SchedulerId);
			// The instance is created only when absent, so the same control and codebook serve
			// every test until something disposes the instance.
			if (info.ModuleInstance == null || info.ModuleInstance.ClientInstance == null)
				designer.Manager.CreateModuleInstance(SchedulerId, true);
			ModuleControl control = (ModuleControl)info.ModuleInstance.ClientInstance;
			// A control without a form gets one filled by it and shown, so its child controls get
			// handles and the grids can lay out their rows.
			if (control.FindForm() == null)
			{
				Form form = new Form();
				form.Controls.Add(control);
				control.Dock = DockStyle.Fill;
				form.Show();
			}
			// Processes pending window messages so that loading and layout work queued by the
			// module finishes before the test reads the control.
			Application.DoEvents();
			return control;
		}

		[Fact]
		public void ModuleLoadsAndItsCodebookListsTheSavedTasks()
		{
			ScheduledTask task = NewTask("Nightly export");
			Assert.True(designer.Manager.ModuleExists(SchedulerId));
			Assert.Contains(designer.Manager.TreeItems.Items, t => t.ModuleID == SchedulerId && t.ItemID == 151005);

			ModuleControl control = ShownModule(designer);
			// The grid may have been filled in an earlier test, before this task existed, so it is
			// reloaded first.
			control.CodeBook.RefreshGrid();
			Assert.True(control.CodeBook.SelectItem(task.IDScheduledTask));
			ScheduledTask listed = (ScheduledTask)control.CodeBook.GetSelectedObject();
			Assert.Equal("Nightly export", listed.Name);
			Assert.Equal("TestTask", listed.TaskIdent);
			// the row shows the task's columns: state, name, ..., next run, last run (none yet)
			string[] cells = control.CodeBook.DataGrid.SelectedRows[0].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.FormattedValue)).ToArray();
			// The row holds eight cells; the checks below read the name from cell 1, the next run
			// from cell 4 and the last run from cell 5.
			Assert.Equal(8, cells.Length);
			Assert.Equal("Nightly export", cells[1]);
			// Only the end of the cell is compared: for a next run at 14:30 tomorrow the cell must
			// end with "14:30", whatever comes before it.
			Assert.EndsWith(listed.NextPlannedTime.ToString("HH:mm"), cells[4]);
			Assert.Equal("—", cells[5]);
		}

		[Fact]
		public void CodebookShowsTheResultTextOfAFinishedTask()
		{
			ScheduledTask task = NewTask("Finished export");
			// the run as the service saves it: finished with its result, the task's last run
			ScheduledTaskRun run = new ScheduledTaskRun(designer.Infrastructure.BusinessCore);
			run.IDScheduledTask = task.IDScheduledTask;
			// Run and Finish get the same moment, five minutes ago, through one chained
			// assignment.
			run.Run = run.Finish = DateTime.Now.AddMinutes(-5);
			run.TaskResult = TaskRunResultEnum.SUCCESS;
			run.Save();
			// The run is saved first so it has its key, then linked as the task's last run and the
			// task saved again, since the result column reads the last run.
			task.LastRun = run;
			task.Save();

			ModuleControl control = ShownModule(designer);
			control.CodeBook.RefreshGrid();
			Assert.True(control.CodeBook.SelectItem(task.IDScheduledTask));
			// the result column (ScheduledTaskCodeBook.getTaskResultText) in the English texts
			Assert.Equal("success", Convert.ToString(control.CodeBook.DataGrid.SelectedRows[0].Cells[6].FormattedValue));
		}

		[Fact]
		public void DetailShowsTheDurationOfARunOfAnHourAndSomeSeconds()
		{
			ScheduledTask task = NewTask("Hour long export");
			ScheduledTaskRun run = new ScheduledTaskRun(designer.Infrastructure.BusinessCore);
			run.IDScheduledTask = task.IDScheduledTask;
			// Run is three hours before today's midnight, so it lies in the past whatever the
			// current time.
			run.Run = DateTime.Today.AddHours(-3);
			// 3605 seconds is 1 hour, 0 minutes and 5 seconds, which the detail must show as
			// "1:00:05".
			run.Finish = run.Run.AddSeconds(3605);
			run.TaskResult = TaskRunResultEnum.SUCCESS;
			run.Save();

			ModuleControl control = ShownModule(designer);
			control.CodeBook.RefreshGrid();
			Assert.True(control.CodeBook.SelectItem(task.IDScheduledTask));
			// the runs of the selected task in its detail, the duration column as ScheduledTaskDetailRuns formats it
			DataGridView runs = Find<DataGridView>(control, "dgrRuns");
			// The column is found by its data property, not its position; Single fails if no
			// column or more than one is bound to Duration.
			int duration = runs.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "Duration").Index;
			// Row 0 is this task's only run, since the task was created in this test.
			Assert.Equal("1:00:05", Convert.ToString(runs.Rows[0].Cells[duration].FormattedValue));
		}

		internal static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all nested controls; Single fails on no match or on several, and the cast
			// fails if the control is of another type.
			return (T)parent.Controls.Find(name, true).Single();
		}

		/// <summary>The editor of a new task, opened by the codebook's "New".</summary>
		private MasterEditForm NewTaskEditor(ModuleControl control)
		{
			control.CodeBook.AddItem();
			// Editors from earlier tests may still be open, so the last visible one holding a new
			// item is taken.
			MasterEditForm editor = Application.OpenForms.OfType<MasterEditForm>().Last(f => f.Visible && f.ActualItem != null && f.ActualItem.IsNew);
			Application.DoEvents();
			return editor;
		}

		private int TaskCount()
		{
			// Counts the rows with SQL straight on the database, bypassing the business layer's
			// cache.
			return Convert.ToInt32(designer.Infrastructure.DbEngine.ExecuteScalar(System.Data.CommandType.Text, "SELECT COUNT(*) FROM SCHED_ScheduledTask"));
		}

		[Fact]
		public void EditorSavesANewTaskWithItsTiming()
		{
			ModuleControl control = ShownModule(designer);
			MasterEditForm editor = NewTaskEditor(control);
			Find<TextBox>(editor, "tbTaskName").Text = "Every three hours";
			ComboBox taskType = Find<ComboBox>(editor, "comboTaskType");
			taskType.SelectedItem = taskType.Items.Cast<TaskInfo>().Single(i => i.TaskIdent == "ClearExchangeData");
			// the timing page: enabled, repeated in minutes/hours (4th kind), every 3 hours, from tomorrow 06:30
			Find<CheckBox>(editor, "checkTimerEnabled").Checked = true;
			Find<CheckBox>(editor, "checkRepeat").Checked = true;
			// Index 3 is the fourth kind of repetition, the one by minutes or hours; index 1 of
			// the unit combo must be saved as PeriodUnitEnum.Hour, as the asserts below check.
			Find<ComboBox>(editor, "comboRepeatType").SelectedIndex = 3;
			Find<ComboBox>(editor, "comboPeriodUnit1").SelectedIndex = 1;
			Find<NumericUpDown>(editor, "numMinutesHoursCount").Value = 3;
			// Tomorrow at 06:30: one day plus 6.5 hours after today's midnight.
			DateTime start = DateTime.Today.AddDays(1).AddHours(6.5);
			Find<DateTimePicker>(editor, "dtBaseTime").Value = start;
			editor.Save();
			// An empty warning panel means the editor's checks passed and the save went through.
			Assert.Empty(editor.WarningPanel.Items);

			ScheduledTask saved = (ScheduledTask)editor.ActualItem;
			Assert.False(saved.IsNew);
			// Clearing the cache makes the ScheduledTask below load from the database, not return
			// the object the editor saved.
			designer.Infrastructure.BusinessCore.Cache.ClearCache(true);
			ScheduledTask task = new ScheduledTask(designer.Infrastructure.BusinessCore, saved.IDScheduledTask);
			Assert.Equal("Every three hours", task.Name);
			Assert.Equal("ClearExchangeData", task.TaskBase.TaskIdent);
			Assert.True(task.TaskTiming.Enabled);
			Assert.Equal(TimingTypeEnum.Repeat, task.TaskTiming.TimingType);
			Assert.Equal(PeriodUnitEnum.Hour, task.TaskTiming.PeriodUnit);
			Assert.Equal(3, task.TaskTiming.Period);
			Assert.Equal(start, task.TaskTiming.BaseDateTime);
			// The base time lies in the future, so the first planned run is the base time itself.
			Assert.Equal(start, task.NextPlannedTime);
			// the list shows the new task
			Assert.True(control.CodeBook.SelectItem(task.IDScheduledTask));
			editor.ForceClose();
		}

		[Fact]
		public void EditorKeepsAOneShotTaskRunningOnce()
		{
			ScheduledTask task = NewTask("One-shot import");
			// The timing is switched to a single run and saved on its own, before the module shows
			// the task.
			task.TaskTiming.TimingType = TimingTypeEnum.OnceOnly;
			task.TaskTiming.Save();
			ModuleControl control = ShownModule(designer);
			control.CodeBook.RefreshGrid();
			Assert.True(control.CodeBook.SelectItem(task.IDScheduledTask));

			// the task's editor opened and saved unchanged
			control.CodeBook.EditItem();
			// The editor is identified by the primary key of the item it edits, matching this
			// task's ID.
			MasterEditForm editor = Application.OpenForms.OfType<MasterEditForm>().Last(f => f.Visible && f.ActualItem != null && f.ActualItem.PrimaryKey == task.IDScheduledTask);
			Application.DoEvents();
			// A single-run timing must open with the repeat box cleared.
			Assert.False(Find<CheckBox>(editor, "checkRepeat").Checked);
			editor.Save();
			Assert.Empty(editor.WarningPanel.Items);

			designer.Infrastructure.BusinessCore.Cache.ClearCache(true);
			// Read after clearing the cache, so the unchanged save must have left the single-run
			// type in the database.
			Assert.Equal(TimingTypeEnum.OnceOnly, new ScheduledTask(designer.Infrastructure.BusinessCore, task.IDScheduledTask).TaskTiming.TimingType);
			editor.ForceClose();
		}

		[Fact]
		public void EditorRefusesATaskWithoutName()
		{
			ModuleControl control = ShownModule(designer);
			int before = TaskCount();
			MasterEditForm editor = NewTaskEditor(control);
			Find<TextBox>(editor, "tbTaskName").Text = string.Empty;
			editor.Save();

			// The refused save reports a warning naming the Name field, leaves the item new and
			// adds no row to the table.
			Assert.Contains(editor.WarningPanel.Items, i => i.Text.Contains("Name"));
			Assert.True(editor.ActualItem.IsNew);
			Assert.Equal(before, TaskCount());
			editor.ForceClose();
		}

		[Fact]
		public void LastErrorRunIsTheNewestFailedRun()
		{
			ScheduledTask task = NewTask("Failing export");
			ScheduledTaskRun newest = null;
			// Two failed runs, 20 and then 10 minutes ago; after the loop newest holds the
			// 10-minute one.
			foreach (int minutesAgo in new[] { 20, 10 })
			{
				ScheduledTaskRun run = new ScheduledTaskRun(designer.Infrastructure.BusinessCore);
				run.IDScheduledTask = task.IDScheduledTask;
				run.Run = run.Finish = DateTime.Now.AddMinutes(-minutesAgo);
				run.TaskResult = TaskRunResultEnum.FAILED;
				run.Save();
				newest = run;
			}

			// as the home page's server widget (114) asks for it
			ScheduledTaskRun lastError = (ScheduledTaskRun)designer.Manager.InvokeModuleMethod("SchedulerSettingsModule", true, false, "GetLastErrorRun");
			Assert.Equal(newest.IDScheduledTaskRun, lastError.IDScheduledTaskRun);
		}
	}
}
