/*
 * Shows scheduled tasks in a codebook grid, lets the user open or create a task's edit form, and
 * lets them disable the timing of selected tasks. PrepareData loads the task collection;
 * CellValueNeeded fills each visible column as text, and the paint handler adds a state icon to
 * the first column. Column text comes from task modules found by task ident and from the
 * "ScheduledTasks" language table through getText. The ReadOnly flag, set in PrepareGUI from an
 * access right, blocks both the service status button and the disable action. The service status
 * control and label are driven by the ServiceStatus property, and button clicks are passed to the
 * ServiceButtonClicked event.
 */
using System;
using System.Text;
using Quaretix.InShop.Modules.Scheduler;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using System.Drawing;
using System.IO;
using System.Security;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Scheduler.Controls;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    [Localisation(TableName = "ScheduledTasks")]
    public partial class ScheduledTaskCodeBook : BaseCodebook
    {
        /// <summary>
        /// Type of the client control placed into each edit form; GetMasterEditFormForEdit creates
        /// it with Activator, so it needs a public parameterless constructor.
        /// </summary>
        private Type CLIENT_USER_CONTROL_TYPE = typeof(ScheduledTaskCodeBookEdit1);
        /// <summary>
        /// Icons in the order that getStateImageIndex expects: 0 disabled, 1 waiting, 2 running.
        /// </summary>
        private ImageList stateImages;

        ServiceStatusButton btnServiceStatus;
        ServiceStatusLabel lblServiceStatus;

        /// <summary>
        /// Nastane při změně označeného řádku v DataGridview
        /// </summary>
        public event EventHandler OnGridSelectionChanged;


        /// <summary>
        /// Builds the state icon list, hooks cell painting, fixes the visible column order and adds
        /// the service status label and button to the tool strip. Theming runs last so it also
        /// reaches the controls added here.
        /// </summary>
        public ScheduledTaskCodeBook()
        {
            // ikony ve výpisu seznamu tasků
            stateImages = new ImageList();
            // Adding images in a different order would change which icon each task state shows,
            // because getStateImageIndex returns fixed indexes.
            stateImages.TransparentColor = Color.White;
            stateImages.Images.Add(Properties.Resources.stateDisabled);
            stateImages.Images.Add(Properties.Resources.stateWaiting);
            stateImages.Images.Add(Properties.Resources.stateRunning);

            // The state column has no image value of its own, so its icon is supplied while the
            // cell is painted.
            DataGrid.OnPaintCellBitmap += new AVDataGrid.PaintCellBitmap(DataGrid_OnPaintCellBitmap);
            // The columns CellValueNeeded fills; the state, with its icon, is the first.
            DataGrid.VisibleColumns = "State;Description;TaskIdent;TaskTiming;NextPlannedTime;LastRun;LastResult;LastError".Split(';');
            // The label and the button show the same status and are kept in step by the
            // ServiceStatus setter.
            btnServiceStatus = new ServiceStatusButton();
            lblServiceStatus = new ServiceStatusLabel();

            btnServiceStatus.Click += new EventHandler(btnServiceStatus_Click);

            ToolStrip.Items.Add(lblServiceStatus);
            ToolStrip.Items.Add(btnServiceStatus);

            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// Passes the click on to ServiceButtonClicked subscribers with the original sender, unless
        /// the codebook is read-only.
        /// </summary>
        private void btnServiceStatus_Click(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            if (ServiceButtonClicked != null)
                ServiceButtonClicked(sender, e);
        }

        /// <summary>
        /// The getter reads only the button's status; the setter writes both the button and the
        /// label so they cannot show different states.
        /// </summary>
        public ServiceStatusEnum ServiceStatus
        {
            get
            {
                return btnServiceStatus.Status;
            }
            set
            {
                btnServiceStatus.Status = value;
                lblServiceStatus.Status = value;
            }
        }

        public event EventHandler ServiceButtonClicked;

        /// <summary>
        /// Only column index 0 gets an icon. This works because State is the first entry in
        /// VisibleColumns, so reordering those columns would move the icons to another column.
        /// </summary>
        void DataGrid_OnPaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
        {
            // ikony pro state je potřeba tady vykreslit, protože pole pro state není vysloveně sloupec v databázi a cellValueNeeded nemá vlastnost image
            if (e.GridViewCellPaintingEventArgs.ColumnIndex == 0)
            {
                ScheduledTask task = (ScheduledTask)GetItemFromCollection(e.GridViewCellPaintingEventArgs.RowIndex);

                if (task != null)
                {
                    e.ImageList = stateImages;
                    e.ImageIndex = getStateImageIndex(task);
                    // The content area starts 26 pixels to the right of the cell's left edge and
                    // is 26 pixels narrower, leaving that strip at the left outside the content
                    // bounds.
                    Point p = new Point(e.GridViewCellPaintingEventArgs.CellBounds.X + 26, e.GridViewCellPaintingEventArgs.CellBounds.Y);
                    Size s = new Size(e.GridViewCellPaintingEventArgs.CellBounds.Size.Width - 26, e.GridViewCellPaintingEventArgs.CellBounds.Size.Height);
                    e.ContentBounds = new Rectangle(p, s);
                }
            }
        }

        /// <summary>
        /// A running task always gets the running icon, whatever its timing. Otherwise a task with
        /// no timing, or with timing turned off, counts as disabled. Example: a task that is not
        /// executing and has enabled timing gives index 1.
        /// </summary>
        private int getStateImageIndex(ScheduledTask task)
        {
            switch (task.TaskState)
            {
                case TaskStateEnum.EXECUTING:
                    return 2;
                default:
                    if (task.TaskTiming == null || !task.TaskTiming.Enabled)
                        return 0;
                    return 1;
            }
        }

        /// <summary>
        /// Shows the result of the selected task's last run through the task's own module. It
        /// returns quietly if nothing is selected, no module matches the task ident, the module
        /// object is missing, or the task has no last run. Any exception from the module's display
        /// call is caught and discarded.
        /// </summary>
        private void showRunDetail()
        {
            ScheduledTask task = this.GetSelectedObject() as ScheduledTask;
            if (task != null)
            {
                TaskModule tm = TaskModulesManager.Instance.findModuleForTask(task.TaskIdent);
                if (tm == null) return;
                ITaskModule taskModule = tm.getModuleObject();
                if (taskModule == null) return;

                try
                {
                    ScheduledTaskRun last = task.LastRun;

                    if (last != null)
                    {
                        taskModule.ShowTaskRunResult(task, last.IDScheduledTaskRun, last.ResultContext);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void btnShowDetail_Click(object sender, EventArgs e)
        {
            showRunDetail();
        }


        /// <summary>
        /// Nastavení parametrů pro jednotlivé syncronizace
        /// </summary>
        protected override void SetSyncStructure()
        {
            // The base setup runs first; then the sync type is set and every download and upload
            // option is turned off.
            base.SetSyncStructure();
            syncStructure.SyncType = "ORDERS";
            syncStructure.SyncEnabled = false;
            syncStructure.DownloadAll = false;
            syncStructure.DownloadChanges = false;
            syncStructure.UploadChanges = false;
            syncStructure.UploadAll = false;
        }

        /// <summary>
        /// Příprava dat pro aktuální codebook
        /// Voláno pokaždé, nový nabindovaný seznam dat a predchozi seznam dat ztratí smysl a nemá cenu jej uchovavat.
        /// </summary>
        public override void PrepareData()
        {
            // A new collection replaces the earlier one each time; it is wrapped in
            // SortedCollection so the grid can sort it.
            ScheduledTaskCollection data = new ScheduledTaskCollection(InstanceInfo.Infrastructure.BusinessCore, "tasks");
            DataCollection = new SortedCollection(data);
        }

        /// <summary>
        /// Příprava editačního formuláře pro editaci a pro vytvoření nového záznamu
        /// </summary>
        /// <param name="editorMode"></param>
        /// <param name="index">index editovaného prvku v DataCollection (při přidávání se neřeší)</param>
        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            // When editing, an edit form already open for the same primary key is restored and
            // brought to the front. The method then returns null, so no second form opens for that
            // task.
            if (editorMode == EditorModes.Update)
            {
                MasterEditForm meForm;
                meForm = GetOpenedMasterForm(((ScheduledTask)DataCollection[index]).PrimaryKey);
                if (meForm != null)
                {
                    if (meForm.WindowState == System.Windows.Forms.FormWindowState.Minimized) meForm.WindowState = FormWindowState.Normal;
                    meForm.Activate();
                    return null;
                }
            }

            // A new form shares this codebook's DataCollection. Index is set only outside Create
            // mode, because a new record has no position yet.
            MasterEditForm meForm1 = new MasterEditForm(this.GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, editorMode);
            meForm1.Codebook = this;
            meForm1.DataCollection = DataCollection;
            if (editorMode != EditorModes.Create) meForm1.Index = index;
            meForm1.ClientUserControl = (UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);

            return meForm1;
        }

        /// <summary>
        /// Aktualizace obsahu DataGrids, může být volána manuálně z formuláře
        /// při editaci nebo po synchronizaci
        /// </summary>
        public override void RefreshGrid()
        {
            // The infrastructure cache is cleared before the base refresh runs.
            Infrastructure.CacheManager.ClearCache();
            base.RefreshGrid();
        }

        /// <summary>
        /// metoda je volaná k provedení akcí requirovaných k nastavení grafiky
        /// např. zapnutí editačních tlačítek
        /// </summary>
        public override void PrepareGUI()
        {
            base.PrepareGUI();
            HeaderText = getText("MainCaption");
            // Header texts follow the same order as VisibleColumns set in the constructor;
            // changing one list without the other mislabels columns.
            DataGrid.ColumnHeaders = new string[] { getText("Grid.colState", "Stav"), getText("Grid.colDescription", "Název"), getText("Grid.colTaskIdent", "Typ úlohy"),
                getText("Grid.colTaskTiming", "Časování"), getText("Grid.colNextPlannedTime", "Příští spuštění"), getText("Grid.colLastRun", "Poslední spuštění"),
                getText("Grid.colLastResult", "Výsledek"), getText("Grid.colLastError", "Poslední chyba") };
            // Users without the settings-change right get a read-only codebook, which disables the
            // service button and the Disable menu action.
            ReadOnly = !Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
        }

        /// <summary>
        /// Each recognised column sets e.Value and returns. When a branch finds nothing to show (no
        /// module, no task info, no last run, or an unlisted column), control falls through to the
        /// base implementation. Column names are compared in lower case.
        /// </summary>
        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            ScheduledTask task = (ScheduledTask)GetItemFromCollection(e.RowIndex);
            string columnName = DataGrid.GridDefinition.Columns[e.ColumnIndex].Name.ToLower();
            if (columnName.CompareTo("taskident") == 0)
            {
                string taskIdent = task.TaskIdent;
                TaskModule mod = TaskModulesManager.Instance.findModuleForTask(taskIdent);
                if (mod != null)
                {
                    // The module receives a fresh TaskInfrastructure before each query, here and
                    // in the description branch.
                    mod.Infrastructure = new TaskInfrastructure
                      (Infrastructure);
                    TaskInfo info = mod.getTaskInfo(taskIdent, null);
                    if (info != null)
                    {
                        e.Value = info.Label;
                        return;
                    }
                }
            }
            else if (columnName.CompareTo("description") == 0)
            {
                // první je kontrola, jestli není explicitně vyplněn název
                if (!string.IsNullOrEmpty(task.Name))
                {
                    e.Value = task.Name;
                    return;
                }

                // druhá možnost je, že se zjistí info od modulu
                string taskIdent = task.TaskIdent;
                TaskModule mod = TaskModulesManager.Instance.findModuleForTask(taskIdent);
                if (mod != null)
                {
                    mod.Infrastructure = new TaskInfrastructure
                      (Infrastructure);
                    // The name comes first from an explicit task name, then from the module's
                    // description of the task. A description that is empty or just repeats the
                    // task ident is replaced by the module's task info label.
                    string dscr = mod.getTaskDescription(task.TaskBase);
                    if (string.IsNullOrEmpty(dscr) || dscr == task.TaskIdent)
                    {
                        TaskInfo info = mod.getTaskInfo(taskIdent, null);
                        if (info != null)
                        {
                            dscr = info.Label;
                        }
                    }
                    if (!string.IsNullOrEmpty(dscr))
                    {
                        e.Value = dscr;
                        return;
                    }
                }
            }
            else if (columnName.CompareTo("state") == 0)
            {
                // This sets the state text only; the icon is drawn separately by
                // DataGrid_OnPaintCellBitmap.
                e.Value = getTaskStateText(task);
                return;
            }
            else if (columnName.CompareTo("nextplannedtime") == 0)
            {
                // Without enabled timing the planned time means nothing, so a "not scheduled" text
                // is shown. Otherwise the value is the short date plus 24-hour time, for example
                // "5/3/2021 14:05" in en-US.
                if (task.TaskTiming == null || !task.TaskTiming.Enabled)
                {
                    e.Value = getText("TaskNotScheduled");
                }
                else
                {
                    e.Value = task.NextPlannedTime.ToShortDateString() + " " + task.NextPlannedTime.ToString("HH:mm");
                }
                return;
            }
            else if (columnName.CompareTo("tasktiming") == 0)
            {
                if (task.TaskTiming == null || !task.TaskTiming.Enabled)
                    e.Value = string.Empty;
                else
                {
                    e.Value = getTimingText(task.TaskTiming, true);
                }
                return;
            }
            else if (columnName.CompareTo("lastrun") == 0)
            {
                // DateTime.MinValue marks a task that has never run; a dash is shown for it.
                if (task.LastRunTime > DateTime.MinValue)
                    e.Value = task.LastRunTime.ToShortDateString() + " " + task.LastRunTime.ToString("HH:mm");
                else
                    e.Value = "—";
                return;
            }
            else if (columnName.CompareTo("lastresult") == 0)
            {
                e.Value = getTaskResultText(task.LastResult);
                return;
            }
            else if (columnName.CompareTo("lasterror") == 0)
            {
                // Without a last run this falls through to the base implementation.
                if (task.LastRun != null)
                {
                    e.Value = task.LastRun.LastErrorDesc;
                    return;
                }
            }
            base.CellValueNeeded(sender, e);
        }

        /// <summary>
        /// Shows a wait cursor while OnGridSelectionChanged subscribers run. The previous cursor is
        /// restored in finally, even if a handler throws.
        /// </summary>
        public override void GridSelectionChanged()
        {
            System.Windows.Forms.Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                ShowScheduledTaskDetail();
            }
            finally
            {
                Cursor.Current = oldCursor;
            }

        }

        protected override void UpdateContextMenu()
        {
            base.UpdateContextMenu();

            // Both items are inserted at index 2, so the Disable item ends up at index 2, directly
            // above the separator at index 3.
            this.ContextMenuStrip.Items.Insert(2, new ToolStripSeparator());

            ToolStripMenuItem action = new ToolStripMenuItem("Zakázat");
            action.Click += new EventHandler(StopTask_Click);
            action.Name = "StopTask";
            this.ContextMenuStrip.Items.Insert(2, action);
        }


        /// <summary>
        /// Vyvolá událost pro zobrazení šablony s detailem vybraného tasku
        /// </summary>
        private void ShowScheduledTaskDetail()
        {
            if (OnGridSelectionChanged != null)
                OnGridSelectionChanged(this, new EventArgs());
        }


        /// <summary>
        /// Vrátí text popisující nastavení časování
        /// </summary>
        /// <param name="timing"></param>
        /// <returns></returns>
        public static string getTimingText(TaskTiming timing, bool withDetails)
        {
            // A null timing would throw here, so callers check it first (see the tasktiming
            // column). withDetails adds the weekdays or the excluded time window.
            switch (timing.TimingType)
            {
                case TimingTypeEnum.OnceOnly:
                    return getText("ScheduledWithoutRepeating");

                case TimingTypeEnum.OnceInDays:
                    string wret = string.Empty;

                    // A period of 1 or less uses the plain "every week" text; larger values are
                    // put into the "every X weeks" format.
                    if (timing.Period <= 1)
                        wret = getText("repeatType.EveryWeek");
                    else
                        wret = string.Format(getText("repeatType.EveryXWeek"), timing.Period);
                    if (withDetails)
                    {
                        string week = string.Empty;
                        // Goes through the day indexes 1 to 6 and then 0, so Sunday (index 0 in
                        // ShortestDayNames) is listed last. Example: days 0, 1 and 3 set in en-US
                        // give "Mo,We,Su".
                        for (int i = 1; i < 8; i++)
                        {
                            int k = i;
                            if (k >= 7)
                                k = 0;
                            if (timing.getDay(k))
                            {
                                if (!string.IsNullOrEmpty(week))
                                    week += ",";
                                week += System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortestDayNames[k];
                            }
                        }
                        if (!string.IsNullOrEmpty(week))
                            wret += " (" + week + ")";
                    }
                    return wret;

                case TimingTypeEnum.Repeat:
                    // interval v minutach, hodinach nebo dnech

                    string dret = string.Empty;
                    // Day, month and week units return at once, without the restricted-time
                    // suffix. Only hour and minute repeats can get that suffix, and any other unit
                    // produces an empty string.
                    if (timing.PeriodUnit == PeriodUnitEnum.Day)
                    {
                        if (timing.Period <= 1) return getText("repeatType.EveryDay");
                        return string.Format(getText("repeatType.EveryXDay"), timing.Period);
                    }
                    if (timing.PeriodUnit == PeriodUnitEnum.Month)
                    {
                        if (timing.Period <= 1) return getText("repeatType.EveryMonth");
                        return string.Format(getText("repeatType.EveryXMonth"), timing.Period);
                    }

                    if (timing.PeriodUnit == PeriodUnitEnum.Week)
                    {
                        if (timing.Period <= 1) return getText("repeatType.EveryWeek");
                        return string.Format(getText("repeatType.EveryXWeek"), timing.Period);
                    }

                    if (timing.PeriodUnit == PeriodUnitEnum.Hour)
                    {
                        if (timing.Period <= 1)
                            dret = getText("repeatType.EveryHour");
                        else
                            dret = string.Format(getText("repeatType.EveryXHour"), timing.Period);
                    }
                    else if (timing.PeriodUnit == PeriodUnitEnum.Minute)
                    {
                        if (timing.Period <= 1)
                            dret = getText("repeatType.EveryMinute");
                        else
                            dret = string.Format(getText("repeatType.EveryXMinute"), timing.Period);
                    }

                    // The excluded window is added only when its start and end differ, when
                    // details were asked for, and when an hour or minute text was produced.
                    if (!string.IsNullOrEmpty(dret) && (timing.RestrictedFrom != timing.RestrictedTo) && withDetails)
                    {
                        dret += ", " + getText("ExceptTime") + timing.RestrictedFrom.ToShortTimeString() + " — " + timing.RestrictedTo.ToShortTimeString();
                    }

                    return dret;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Vrátí lokalizovaný texty ze scheduledTasks.ini
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static string getText(string key)
        {
            // Looks up the key with the "MainCodebook." prefix first and then without it. The
            // result is an empty string when no infrastructure or language manager is available.
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
            {
                // nově se používá prefix MainCodebook
                string txt = InstanceInfo.Infrastructure.LanguageManager.GetString(
                  "ScheduledTasks", "MainCodebook." + key);

                if (string.IsNullOrEmpty(txt))
                    txt = InstanceInfo.Infrastructure.LanguageManager.GetString("ScheduledTasks", key + "");

                return txt;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, a task counts as active when it is executing
        /// and last ran within the past three hours, or when its timing is enabled. Example: a
        /// disabled task marked EXECUTING whose last run was five hours ago shows as inactive. When
        /// no localized text exists, the enum name is used.
        /// </summary>
        public static string getTaskStateText(ScheduledTask task)
        {
            string state;
            if (task.TaskState == TaskStateEnum.EXECUTING && task.LastRunTime > DateTime.Now.AddHours(-3) ||
              task.TaskTiming != null && task.TaskTiming.Enabled)
            {
                state = getText("TaskState." + task.TaskState.ToString());
                if (string.IsNullOrEmpty(state))
                {
                    state = task.TaskState.ToString();
                }
            }
            else
            {
                state = getText("TaskState.Inactive");
            }
            return state;
        }

        /// <summary>
        /// A missing result is shown as a dash; otherwise its enum value is localized by the
        /// overload below.
        /// </summary>
        public static string getTaskResultText(TaskResult result)
        {
            if (result == null)
                return "—";
            return getTaskResultText(result.Result);
        }

        public static string getTaskResultText(TaskRunResultEnum result)
        {
            // No fallback applies here: a missing translation gives whatever getText returns,
            // which can be empty.
            string last = getText("TaskResult." + result.ToString());
            return last;
        }

        /// <summary>
        /// Turns off timing for every selected task that has timing, then saves the whole
        /// collection and reloads the grid. Each grid row index is used directly as the index into
        /// DataCollection. Errors are logged, and the cursor is reset to the default cursor rather
        /// than to the previous one.
        /// </summary>
        private void StopTask_Click(object sender, EventArgs e)
        {
            if (ReadOnly) return;

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                {
                    ScheduledTask tsk = DataCollection[DataGrid.SelectedRows[i].Index] as ScheduledTask;
                    if (tsk.TaskTiming != null)
                        tsk.TaskTiming.Enabled = false;
                }
                // Saving runs once, after all the selected tasks have been changed, and before the
                // refresh, so the grid reloads the saved state.
                DataCollection.SaveCollection(true);
                RefreshGrid();

            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
