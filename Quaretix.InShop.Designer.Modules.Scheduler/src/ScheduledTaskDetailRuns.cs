/*
 * Shows the runs of one scheduled task in a read-only grid and lets the user open a run's result.
 * ShowScheduledTaskDetailRuns stores the task, queries a view of its runs ordered by start and
 * capped by _MaxRows, and binds that list to the grid. The grid events then read runs back by row
 * index from the same list, and colour the row background and draw a row-header icon from each
 * run's TaskResult. The last column uses MyButtonCell, which paints a small button only on a
 * selected row whose run has a ResultContext. Clicking that button or double-clicking a row hands
 * the run to the task's own module to display.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    public partial class ScheduledTaskDetailRuns : UserControl
    {

        #region "Private/protected fields"
        
        /// <summary>
        /// May be null; getText then falls back to the built-in default texts.
        /// </summary>
        private LanguageManager _LanguageManager;

        /// <summary>
        /// View fetched by the most recent ShowScheduledTaskDetailRuns; replaced on every call.
        /// </summary>
        private ScheduledTaskRunCollectionForTask _RunsCollection;

        /// <summary>
        /// Copied into the view's MaxCount in getRunsCollection; changing it through
        /// setMaxRowsCount re-queries at once if a task is shown.
        /// </summary>
        private int _MaxRows = 100;
        /// <summary>
        /// Task whose runs are displayed; getRunsCollection, showResultDetail and
        /// isCurrentlyRunning (through LastRunID) all read it, so it must be set before rows exist.
        /// </summary>
        private ScheduledTask _LastScheduledTask = null;

        /// <summary>
        /// The three index fields start with fixed values, but the constructor overwrites them with
        /// what Columns.Add returns. With the columns it adds, they become duration 2, result 5 and
        /// button 7.
        /// </summary>
        private int btnColumnIndex = 8;
        private int columnResultIndex = 5;
        private int columnDurationIndex = 2;

        /// <summary>
        /// Bound list behind the grid. getItem and MyButtonCell.Paint both index it by row
        /// position, and MyButtonCell reaches it through the grid's DataSource.
        /// </summary>
        private BindingList<ScheduledTaskRun> _Runs = new BindingList<ScheduledTaskRun>();

        #endregion
        #region "Private/protected methods"

        /// <summary>
        /// DataPropertyName must match a property of ScheduledTaskRun, because that property is
        /// what the bound grid reads for the column.
        /// </summary>
        private DataGridViewTextBoxColumn makeColumn(string propName, string header)
        {
            DataGridViewTextBoxColumn result = new DataGridViewTextBoxColumn();
            result.DataPropertyName = propName;
            result.HeaderText = header;
            return result;
        }

        /// <summary>
        /// Looks the key up in the "ScheduledTasks" section with the prefix
        /// "CodeBookDetail.History.", so "colDuration" becomes
        /// "CodeBookDetail.History.colDuration". It returns def when there is no manager or when
        /// the lookup gives null or empty.
        /// </summary>
        string getText(string key, string def)
        {
            if (_LanguageManager != null)
            {
                string val = _LanguageManager.GetString("ScheduledTasks", "CodeBookDetail.History." + key);
                if (string.IsNullOrEmpty(val))
                    return def;
                else
                    return val;
            }
            else
                return def;
        }
        #endregion

        /// <summary>
        /// Builds all columns once, in display order; ShowScheduledTaskDetailRuns only swaps the
        /// data source later.
        /// </summary>
        public ScheduledTaskDetailRuns(LanguageManager langManager)
        {
            InitializeComponent();
            _LanguageManager = langManager;

            // napočítat sloupce
            dgrRuns.Columns.Add(makeColumn("Run", getText("colRunStartAt", "Spuštěno")));
            dgrRuns.Columns.Add(makeColumn("PC_Name", getText("colRunAtPC", "Z počítače")));

            // Keeps the returned index so CellFormatting can recognise the duration column.
            columnDurationIndex = dgrRuns.Columns.Add(makeColumn("Duration", getText("colDuration", "Trvání")));

            dgrRuns.Columns.Add(makeColumn("Phase", getText("colLastPhase", "Fáze")));
            dgrRuns.Columns.Add(makeColumn("PhaseChange", getText("colLastPhaseChange", "Fáze změněna")));
            // Keeps the result column's index so CellFormatting can replace the raw enum value
            // with text.
            columnResultIndex = dgrRuns.Columns.Add(makeColumn("TaskResult", getText("colTaskResult", "Výsledek")));
            dgrRuns.Columns.Add(makeColumn("LastErrorDesc", getText("colLastErrorDesc", "Popis chyby")));

            // Setting the cell template to MyButtonCell makes every cell in this column a
            // MyButtonCell, which controls when its button is painted.
            DataGridViewButtonColumn btnColumn = new DataGridViewButtonColumn();
            btnColumn.Width = 26;
            btnColumn.CellTemplate = new MyButtonCell();

            // Only now is the column part of the grid, so its index is known; the header text is
            // set afterwards.
            btnColumnIndex = dgrRuns.Columns.Add(btnColumn);
            btnColumn.HeaderText = getText("colShowDetail", "Detaily");

            // Without this, binding would add a further column for each other public property of
            // ScheduledTaskRun.
            dgrRuns.AutoGenerateColumns = false;
        }

        /// <summary>
        /// Nastavuje maximální celkový počet zobrazovaných záznamů.
        /// </summary>
        /// <param name="maxRows"></param>
        public void setMaxRowsCount(int maxRows)
        {
            _MaxRows = maxRows;
            if (_LastScheduledTask != null)
                ShowScheduledTaskDetailRuns(_LastScheduledTask);
        }

        /// <summary>
        /// Vrací (aktualizuje) kolekci aktuálních spuštění specifikované naplánované úlohy.
        /// </summary>
        /// <returns></returns>
        private ScheduledTaskRunCollectionForTask getRunsCollection()
        {
            // The collection is scoped to _LastScheduledTask, so callers must set that field
            // before calling.
            ScheduledTaskRunCollectionForTask result 
                = new ScheduledTaskRunCollectionForTask(InstanceInfo.Infrastructure.BusinessCore, "ScheduledTaskRuns", _LastScheduledTask);

            // Sorts descending on the TaskRunStart constraint, so the newest runs come first.
            var constr = InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("TaskRunStart");

            var order = new Quaretix.InShop.BusinessLayer.DynSql.Ordering(constr);
            order.IsDesc = true;
            result.ViewFilter.Ordering.Add(order);

            // MaxCount is set on the view returned by GetView, not on the unfiltered collection.
            ScheduledTaskRunCollectionForTask view = result.GetView() as ScheduledTaskRunCollectionForTask;
            view.MaxCount = _MaxRows;
            
            return view;
        }

        /// <summary>
        /// Zobrazí na panelu "běhů" úloh detaily běhů (instancí) plánování.
        /// </summary>
        /// <param name="scheduledTask"></param>
        public void ShowScheduledTaskDetailRuns(ScheduledTask scheduledTask)
        {
            // Stores the task first because getRunsCollection and later handlers read it.
            _LastScheduledTask = scheduledTask;
            _RunsCollection = getRunsCollection();

            // Detaches the old list before RowCount and the new source are set.
            dgrRuns.DataSource = null;
            dgrRuns.RowCount = _RunsCollection.Count;
            _Runs = new BindingList<ScheduledTaskRun>(_RunsCollection);
            dgrRuns.DataSource = _Runs;
        }

        #region "Datagrid events handling"

        /// <summary>
        /// Zobrazí detail úspěšného běhu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgrRuns_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 means the column header was double-clicked, so there is no run.
            if (e.RowIndex < 0)
                return;

            ScheduledTaskRun run = getItem(e.RowIndex);
            showResultDetail(run);
        }

        /// <summary>
        /// Podle dodaného běhu otevře odpovědný DocumentsContainer a zobrazí detail review úspěšného běhu.
        /// </summary>
        /// <param name="run"></param>
        private void showResultDetail(ScheduledTaskRun run)
        {
            // Does nothing for a null run or one with an empty ResultContext; the same
            // ResultContext test decides whether MyButtonCell shows its button.
            if (run == null)
                return;

            if (!string.IsNullOrEmpty(run.ResultContext))
            {
                // nechat zobrazit ResultDetail vhodným modulem
                ScheduledTask sTask = _LastScheduledTask;
                // Finds the module responsible for the task by TaskIdent; if there is no module or
                // module object, nothing is shown.
                TaskModule tskModule = TaskModulesManager.Instance.findModuleForTask(sTask.TaskIdent);
                if (tskModule == null)
                    return;

                ITaskModule moduleObj = tskModule.getModuleObject();
                if (moduleObj == null)
                    return;

                // Any exception from the module's viewer is caught and dropped here, so the grid
                // stays usable.
                try
                {
                    moduleObj.ShowTaskRunResult(sTask, run.IDScheduledTaskRun, run.ResultContext);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Podle stavu daného běhu (reprezentujícího buňky v řádku) vrací barvu buňky (jako pozadí)
        /// </summary>
        /// <param name="run"></param>
        /// <returns></returns>
        private Color getColorStatus(ScheduledTaskRun run)
        {
            // SUCCESS keeps the grid's default background. NOT_SET is light blue while
            // isCurrentlyRunning holds and white smoke otherwise. Any value not listed is white.
            switch (run.TaskResult)
            {
                case TaskRunResultEnum.MISCONFIGURED:
                    {
                        return Color.LightPink;
                    }
                case TaskRunResultEnum.FINISHEDWITHERROR:
                    {
                        return Color.LightGoldenrodYellow;
                    }
                case TaskRunResultEnum.FAILED:
                    {
                        //barva červená
                        return Color.Salmon;
                    }
                case TaskRunResultEnum.CANCELLED:
                    {
                        return Color.LightSalmon;
                    }
                case TaskRunResultEnum.SUCCESS:
                    {
                        return dgrRuns.DefaultCellStyle.BackColor;
                    }
                case TaskRunResultEnum.NOT_SET:
                    {
                        if (isCurrentlyRunning(run))
                            return Color.LightSkyBlue;
                        else
                            return Color.WhiteSmoke;
                    }
                default:
                    {
                        return Color.White;
                    }
            }
        }

        /// <summary>
        /// Pokud je specifikovaný běh nastaven jako právě probíhající
        /// (podle časové značky poslední změny a aktualizace)
        /// </summary>
        /// <param name="run"></param>
        /// <returns></returns>
        private bool isCurrentlyRunning(ScheduledTaskRun run)
        {
            // A run counts as running only if its task is EXECUTING, the run is the displayed
            // task's LastRunID, and its last phase change is under three hours old.
            if (run.ScheduledTask.TaskState != TaskStateEnum.EXECUTING || 
                            run.IDScheduledTaskRun != _LastScheduledTask.LastRunID)
            {
                return false;
            }

            // Example: with PhaseChange at 10:00, plus is 13:00. At 12:30 the run still counts as
            // running; at 13:30 it does not.
            DateTime plus = run.PhaseChange.AddHours(3);
            if (plus.CompareTo(DateTime.Now) < 0)
            {
                return false;
            }
            
            return true;
        }

        private void dgrRuns_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Set on every row paint, so the colour follows the run's current result rather than a
            // value stored once.
            dgrRuns.Rows[e.RowIndex].DefaultCellStyle.BackColor = getColorStatus(getItem(e.RowIndex));
        }

        private void dgrRuns_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
        }

        private ScheduledTaskRun getItem(int index)
        {
            // Relies on the grid row index matching the position in _Runs.
            return _Runs[index];
        }

        private void dgrRuns_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // kontrola jestli pracuje v pořádku - tzn. kontroluj jen výsledek
            if (e.RowIndex >= 0 && e.ColumnIndex == columnResultIndex)
            {
                // Shows result text only when Finish is later than DateTime.MinValue; unfinished
                // runs show a dash instead of their NOT_SET value.
                ScheduledTaskRun zaznam = getItem(e.RowIndex);
                TaskRunResultEnum bals = (TaskRunResultEnum)e.Value;
                
                if(zaznam.Finish > DateTime.MinValue)
                    e.Value = ScheduledTaskCodeBook.getTaskResultText(zaznam.TaskResult);
                else
                    e.Value = "—";
                // Marks the value as final so the grid does no further formatting of it.
                e.FormattingApplied = true;
            }
            else if (e.RowIndex >= 0 && e.ColumnIndex == columnDurationIndex)
            {
                if (e.Value is TimeSpan)
                {
                    TimeSpan dur = (TimeSpan)e.Value;
                    // TimeSpan.MinValue and MaxValue are treated as "no duration" and shown as a
                    // dash.
                    if (dur.CompareTo(TimeSpan.MinValue) == 0 || dur.CompareTo(TimeSpan.MaxValue) == 0)
                    {
                        e.Value = "—";
                        e.FormattingApplied = true;
                    }
                    else
                    {
                        string txt = timeSpanToString(dur);
                        e.Value = txt;
                        e.FormattingApplied = true;
                    }

                }
            }
        }

        /// <summary>
        /// Převádí časový rozsah na srozumitelnější formát
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string timeSpanToString(TimeSpan value)
        {
            // Example: 2 d 5 h 7 m gives "2 d. 5:07"; 1 h 3 m 9 s gives "1:03:09"; 45.678 s gives
            // "0:45,67", the last part being hundredths.
            string result = string.Empty;
            // Days are added only when TotalDays exceeds 1, so exactly 24 hours shows no day part.
            if (value.TotalDays > 1)
            { 
                result += value.Days.ToString() + " d. ";
            }
            // From 2 hours up seconds are dropped; with 1 hour or 2 minutes and more they are
            // shown; below that, minutes, seconds and hundredths are shown.
            if (value.Hours > 1)
                result += string.Format("{0:0}:{1:00}", value.Hours, value.Minutes);
            else if (value.Hours > 0 || value.Minutes > 1)
                result += string.Format("{0:0}:{1:00}:{2:00}", value.Hours, value.Minutes, value.Seconds);
            else
                result += string.Format("{0:0}:{1:00},{2:00}", value.Minutes, value.Seconds, value.Milliseconds/10);
            return result;
        }

        private void dgrRuns_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Column index -1 marks the row header; header cells of columns (row -1) keep default
            // painting.
            if (e.ColumnIndex == -1 && e.RowIndex >= 0)
            {
                // Paints the standard header first so the icon is drawn on top of it.
                e.Paint(e.CellBounds, DataGridViewPaintParts.All);

                //volba umístění ikony
                Point iconLocation = new Point(e.CellBounds.Right - 24, e.CellBounds.Y);
                Image icon = null;
                ScheduledTaskRun run = getItem(e.RowIndex);

                // Result values not listed leave icon null, so only the standard header is
                // painted.
                switch (run.TaskResult)
                {
                    case TaskRunResultEnum.SUCCESS:
                        icon = Properties.Resources.success_24x24_green.ToBitmap();
                        break;
                    case TaskRunResultEnum.FAILED:
                        icon = Properties.Resources.criticalError_24x24.ToBitmap();
                        break;
                    case TaskRunResultEnum.CANCELLED:
                        icon = Properties.Resources.success_24x24_red.ToBitmap();
                        break;
                    case TaskRunResultEnum.MISCONFIGURED:
                        icon = Properties.Resources.misconfigured_24x24.ToBitmap();
                        break;
                    case TaskRunResultEnum.FINISHEDWITHERROR:
                        icon = Properties.Resources.hand_24x24.ToBitmap();
                        break;
                    case TaskRunResultEnum.NOT_SET:
                        if (isCurrentlyRunning(run))
                            icon = Properties.Resources.InProgress_24x24_blue.ToBitmap();
                        else
                            icon = Properties.Resources.unfinished_24x24_grey.ToBitmap();
                        break;
                }

                if (icon != null)
                    e.Graphics.DrawImage(icon, iconLocation);

                // Stops the grid from painting the header again over the icon.
                e.Handled = true;
            }
        }

        private void dgrRuns_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex == btnColumnIndex)
            {
                var buttonCell = dgrRuns.Rows[e.RowIndex].Cells[e.ColumnIndex] as MyButtonCell;
                ScheduledTaskRun run = getItem(e.RowIndex);
            }
        }

        private void dgrRuns_SelectionChanged(object sender, EventArgs e)
        {
            if (dgrRuns.CurrentRow == null)
                return;
            DataGridViewButtonCell buttonCell = dgrRuns.CurrentRow.Cells[btnColumnIndex] as DataGridViewButtonCell;

        }

        private void dgrRuns_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        private void dgrRuns_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Handles only the button column. Because MyButtonCell narrows its content bounds,
            // this fires for clicks on the 24-pixel button area.
            if (e.RowIndex != -1 && e.ColumnIndex == btnColumnIndex)
            {
                var buttonCell = dgrRuns.Rows[e.RowIndex].Cells[e.ColumnIndex] as MyButtonCell;
                ScheduledTaskRun run = getItem(e.RowIndex);
                showResultDetail(run);
            }
        }
        #endregion
    }

    /// <summary>
    /// Button cell that paints its button only on a selected row whose run has a ResultContext, and
    /// as a 24-pixel strip at the right edge.
    /// </summary>
    public class MyButtonCell : DataGridViewButtonCell
    {
        public bool ButtonVisible { get; set; }

        public override object Clone()
        {
            // The grid creates cells by cloning the template, so ButtonVisible is copied
            // explicitly.
            MyButtonCell clone = (MyButtonCell)base.Clone();
            clone.ButtonVisible = this.ButtonVisible;
            return clone;
        }

        /// <summary>
        /// Tests against the narrowed bounds from GetContentBounds, not the whole cell.
        /// </summary>
        public bool IsButtonHit(int rowIndex, Point point)
        {
            return this.GetContentBounds(rowIndex).Contains(point);
        }


        protected override void Paint(Graphics graphics,
        Rectangle clipBounds, Rectangle cellBounds,
        int rowIndex, DataGridViewElementStates elementState,
        object value, object formattedValue, string errorText,
        DataGridViewCellStyle cellStyle,
        DataGridViewAdvancedBorderStyle advancedBorderStyle,
        DataGridViewPaintParts paintParts)
        {
            DataGridViewPaintParts _paintParts = paintParts;
            // Checks the row indexes first so OwningRow.Selected is read only for a real row.
            var isSelected = rowIndex != -1
                && this.OwningRow.Index != -1
                && this.OwningRow.Selected;

            bool showBtn = false;
            if (isSelected)
            {
                // Assumes the grid's DataSource is the BindingList<ScheduledTaskRun> set by
                // ShowScheduledTaskDetailRuns.
                ScheduledTaskRun dd = (DataGridView.DataSource as BindingList<ScheduledTaskRun>)[this.OwningRow.Index];
                showBtn = !string.IsNullOrEmpty(dd.ResultContext);
            }

            // Removing both content parts makes the base paint draw only background and borders,
            // without a button.
            _paintParts &= ~DataGridViewPaintParts.ContentForeground;
            _paintParts &= ~DataGridViewPaintParts.ContentBackground;

            if (!isSelected || !showBtn)
            {
                this.ButtonVisible = false;
                base.Paint(graphics, clipBounds, cellBounds, rowIndex,
                elementState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, _paintParts);
            }
            else
            {
                this.ButtonVisible = true;
                // An empty caption is replaced with "..." so the visible button has a label.
                if (formattedValue == null || (formattedValue is string && string.IsNullOrEmpty((string)formattedValue)))
                    formattedValue = "...";

                base.Paint(graphics, clipBounds, cellBounds, rowIndex,
                elementState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, _paintParts);

                // re-draw button
                _paintParts = DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.ContentForeground;
                var buttonCellBounds = new Rectangle(
                new Point(cellBounds.Right - 24 - 2, cellBounds.Top),
                new Size(24, cellBounds.Size.Height));

                base.Paint(graphics, clipBounds, buttonCellBounds, rowIndex,
                elementState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, _paintParts);
            }
        }

        /// <summary>
        /// Narrows the content area to the rightmost 24 pixels; CellContentClick and IsButtonHit
        /// use this area.
        /// </summary>
        protected override Rectangle GetContentBounds(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex)
        {
            var bounds = base.GetContentBounds(graphics, cellStyle, rowIndex);
            bounds.X = bounds.Right - 24;
            bounds.Width = 24;
            return bounds;
        }
    }

}
