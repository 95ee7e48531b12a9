/*
 * Shows one warehouse's scheduler state in three panels: the running task with its phase and
 * progress, the last finished task, and the next scheduled task. Updates arrive as
 * FormDataEventArgs through UpdateGUIifIsForThis, which ignores other warehouses, stores the data
 * in _formText and runs updateGUI on the UI thread. updateGUI fills the text boxes, picks the
 * result icon, translates the dot-separated action into phase names and decides which panel to
 * show. Panel cycling works through the _panels list and _currentPanel. The running panel is put
 * at the front of the list while a task runs and taken out when it ends. All three header arrow
 * buttons and F6 call ShowNextPanel, and every panel switch refreshes the "n/N" page labels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.DbMaker;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Modules.Scheduler.Service.Properties;
using Quaretix.InShop.Misc.Configuration;

namespace Quaretix.InShop.Modules.Scheduler.Service {
    public partial class SchedulerThreadControl : UserControl {
        WarehouseInfo _warehouse;
        /// <summary>
        /// Starts as an empty object so members that read _formText work before any update, but the
        /// constructor replaces it straight away.
        /// </summary>
        FormDataEventArgs _formText = new FormDataEventArgs();
        LanguageManager _languageManager;
        NotifyIcon _notifyIcon1;
        /// <summary>
        /// Copied from each update in updateGUI.
        /// </summary>
        private DateTime _serviceRun = DateTime.Now;

        public SchedulerThreadControl(FormDataEventArgs args, LanguageManager languageManager, NotifyIcon notifyIcon1) {
            this._notifyIcon1 = notifyIcon1;
            this._languageManager = languageManager;
            InitializeComponent();
            SetLanguage();

            this._warehouse = args.Warehouse;
            this.progressBar1.PreloadingMaximum = 100;
            // Starts with only the next-task and last-run panels, in that order; showRunningTask
            // adds the running panel at index 0 when needed.
            _panels = new List<Panel>();
            _panels.Add(pNextTask);
            _panels.Add(pLastRun);
            
            // The args carry this control's own warehouse, so the index check passes and the first
            // updateGUI runs here; _currentPanel is still null, so it picks the initial panel.
            UpdateGUIifIsForThis(args);
        }

        void SetLanguage()
        {
            // The leading space pads the header text inside the gradient panel.
            this.avgCurrentTask.Text = " " + getText("avgCurrentTask", "Právě je spuštěn úkol");
            this.avgLastTask.Text = " " + getText("avgLastTask", "Poslední dokončený úkol");
            this.avgNextTask.Text = " " + getText("avgNextTask", "Další úkol");
            
            this.lbCurrentPhase.Text = getText("lbCurrentPhase", "Fáze");
            this.lbCurrentRunTime.Text = getText("lbCurrentRunTime", "Čas spuštění:");

            this.lbLastMsg.Text = getText("lbLastMsg", "Závěrečná zpráva:");
            this.lbLastResult.Text = getText("lbLastResult", "Výsledek spuštění:");
            this.lbLastRunningTime.Text = getText("lbLastRunningTime", "Doba trvání:");
            this.lbLastRunTime.Text = getText("lbLastRunTime", "Čas spuštění:");
            this.lbNextRunTime.Text = getText("lbNextRunTime", "Naplánován na:");

            string ttShowNextText = getText("showNextPanel", "Přepnout na další panel (F6)");
            toolTip1.SetToolTip(this.btnShowNext1, ttShowNextText);
            toolTip1.SetToolTip(this.btnShowNext2, ttShowNextText);
            toolTip1.SetToolTip(this.btnShowNext3, ttShowNextText);            
        }

        /// <summary>
        /// Hours is only the hour part (0–23), so a span of 1 h 5 m 9 s gives "1h:05m:09s", and
        /// whole days do not appear.
        /// </summary>
        private string timeDiff(TimeSpan dif) {
            return $"{dif.Hours}h:{dif.Minutes:00}m:{dif.Seconds:00}s";
        }

        public void updateGUI()
        {
            // A task counts as running exactly when the update carries a non-empty task ident.
            bool isCurrentlyExecuting = !string.IsNullOrEmpty(_formText.currentTaskIdent);
            if (_formText.message != string.Empty && _formText.message != null)
                _notifyIcon1.ShowBalloonTip(3000, _formText.Warehouse.ShopName, _formText.message, _formText.ttIcon);
            // Int32.MinValue marks "no result". The icon changes only when the start time differs
            // from the one on screen, so it is set once for each new finished run.
            if ((int)_formText.lastResult != Int32.MinValue && txLastRunStarted.Text != _formText.txLastRunStarted) {
                switch (_formText.lastResult) {
                    case TaskRunResultEnum.SUCCESS:
                        picLastResult.Image = Resources.success_36x36;
                        break;
                    case TaskRunResultEnum.FAILED:
                        picLastResult.Image = Resources.criticalError_36x36;
                        break;
                    case TaskRunResultEnum.MISCONFIGURED:
                        picLastResult.Image = Resources.exclamation;
                        break;
                    case TaskRunResultEnum.CANCELLED:
                        picLastResult.Image = Resources.Stop_24x24;
                        break;
                    default:
                        break;
                }
            }

            // These fields are replaced on every update; the last-run result text is filled only
            // when a last run exists.
            _serviceRun = _formText.serviceRun;
            txActualTaskName.Text = _formText.txActualTaskName;
            txCurrentRunStart.Text = _formText.txCurrentRunStarted;
            if (string.IsNullOrEmpty(_formText.txLastRunName)) {
                txLastRunName.Text = getText("NoTaskExecutedYet", "Dosud nebyl proveden žádný úkol.");
                txLastRunStarted.Text = string.Empty;
                txLastRunDuration.Text = string.Empty;
            }
            else
            {
                txLastRunStarted.Text = _formText.txLastRunStarted;
                txLastRunName.Text = _formText.txLastRunName;
                txLastRunDuration.Text = timeDiff(_formText.txRunningTime);
                txRunResult.Text = getText("TaskResult." + _formText.lastResult.ToString(), _formText.lastResult.ToString());
                toolTip1.SetToolTip(picLastResult, txRunResult.Text);
            }
            txResMsg.Text = _formText.txResMsg;
            if (string.IsNullOrEmpty(_formText.txNextRunName))
            {
                txNextRunName.Text = getText("NoScheduledTask", "Není naplánován další úkol.");
            }
            else
            {
                txNextRunName.Text = _formText.txNextRunName;
                txNextRunTime.Text = _formText.txNextRunTime;
            }
            string action = _formText.Action;
            int progressValue;
            // Caps the bar at 100: a value of 130 shows as 100.
            if (_formText.Percentage > 100)
                progressValue = 100;
            else progressValue = _formText.Percentage;
            // A ".preloading" suffix sends the value to the preloading bar, and its 11 characters
            // are cut off before translation, so "import.load.preloading" becomes "import.load".
            if (_formText.Action.EndsWith(".preloading")) {
                progressBar1.PreloadingValue = progressValue;
                action = action.Substring(0, action.Length - 11);

            } else {
                progressBar1.Value = progressValue;
            }
            txCurrentPhase.Text = translateActions(action);
            // TaskIsRunning still holds the state from the previous update, so these two checks
            // catch the start and the end of a run.
            if (isCurrentlyExecuting && !TaskIsRunning) {
                showRunningTask();
            }

            if (!isCurrentlyExecuting && TaskIsRunning) {
                removeRunningPanel();
                showLastRun();
            }

            // While a task runs and the user has been on another panel for more than 30 seconds,
            // the view goes back to the running panel.
            if (TaskIsRunning && _currentPanel != pRunProgress && _timeOfPanelSwitch.AddSeconds(30) < DateTime.Now) {
                showRunningTask();
            }

            // Only true on the first update, when no panel has been chosen yet.
            if (_currentPanel == null) {
                showLastOrNextRun();
            }
            // Saved last, so the next call compares against this update's state.
            TaskIsRunning = isCurrentlyExecuting;
        }

        /// <summary>
        /// Seznam názvů akcí s tečkami, je proto pole
        /// </summary>
        private string translateActions(string actions)
        {
            // Each dot-separated part is translated on its own, and the results are joined with "
            // - ", e.g. "a.b" becomes "A - B".
            string[] acts = actions.Split('.');
            List<string> translatedActions = new List<string>();
            for (int i = 0; i < acts.Length; i++)
            {
                string action = acts[i];

                string actionName = this.getTaskActionName(_formText.currentTaskIdent, action);
                translatedActions.Add(actionName);
            }
            var taskActionsText = string.Empty;
            foreach (string oneAction in translatedActions)
            {
                if (!String.IsNullOrEmpty(taskActionsText)) taskActionsText += " - ";
                taskActionsText += oneAction;
            }
            return taskActionsText;
        }

        private string getTaskActionName(string taskIdent, string action)
        {
            // Looks up the module by task ident. Before translating, it gives the module an
            // infrastructure built on this control's language manager if it has none. With no
            // module found, the part translates to an empty string.
            TaskModule module = TaskModulesManager.Instance.findModuleForTask(taskIdent);
            if (module != null)
            {
                if(module.Infrastructure == null)
                    module.Infrastructure = new TaskInfrastructure(_languageManager);

                var res = module.translateTaskAction(_formText.currentTaskIdent, action);
                return res;
            }
            else return string.Empty;
        }

        public DateTime getServiceStartDate() {
            return _formText.serviceRun;
        }

        public bool UpdateGUIifIsForThis(FormDataEventArgs formText) {
            // Returning false tells the caller this data belongs to another warehouse's control.
            if (formText.Warehouse.WarehouseIndex != _warehouse.WarehouseIndex) return false;
            this._formText = formText;

            if (this.InvokeRequired) {
                // Invoke is synchronous, so the worker thread waits until updateGUI has finished
                // on the UI thread.
                MethodInvoker mi = new MethodInvoker(updateGUI);
                this.Invoke(mi);
            } else {
                updateGUI();
            }

            return true;
        }

        public bool isExecuting() {
            return _formText.pRunProgress;
        }

        private void SchedulerThreadControl_SizeChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// The running state as seen at the end of the previous updateGUI.
        /// </summary>
        private bool TaskIsRunning = false;

        string getText(string key, string def) {
            if (_languageManager != null) {
                // Keys sit under "SchedulerMonitor.ThreadControl." in the "ScheduledTasks"
                // section. A null or empty value, or no language manager, gives the default text.
                string value = _languageManager.GetString("ScheduledTasks", "SchedulerMonitor.ThreadControl." + key);
                if (string.IsNullOrEmpty(value))
                    return def;
                return value;
            }
            return def;
        }

        private void button1_Click(object sender, EventArgs e) {
            showNextRun();
        }

        private void btnShowLastRun_Click(object sender, EventArgs e) {
            showLastRun();
        }

        private void removeRunningPanel()
        {
            // Drops the running panel from the rotation; the page labels are recounted because the
            // list size changed.
            var tmp = _panels.IndexOf(pRunProgress);
            if (tmp != -1) _panels.RemoveAt(tmp);
            panelsCounterUpdated();
        }

        private void panelsCounterUpdated()
        {
            // When _currentPanel is null or not in the list, IndexOf gives -1 and the labels read
            // "0/N". All three labels are updated because any one of the panels may be the visible
            // one.
            var tmp = _panels.IndexOf(_currentPanel);
            this.lblPage1.Text = (tmp + 1).ToString()+"/"+_panels.Count.ToString();
            this.lblPage2.Text = (tmp + 1).ToString() + "/" + _panels.Count.ToString();
            this.lblPage3.Text = (tmp + 1).ToString() + "/" + _panels.Count.ToString();
        }

        private void showNextRun() {            
            this.pRunProgress.Visible = false;
            this.pLastRun.Visible = false;
            this.pNextTask.Visible = true;
            pNextTask.Location = pLastRun.Location;
            _currentPanel = this.pNextTask;
            // Every shown panel is moved to the same top-left spot, so only one is visible at a
            // time.
            _currentPanel.Location = new Point(3, 3);
            _timeOfPanelSwitch = DateTime.Now;
            panelsCounterUpdated();
        }

        List<Panel> _panels;
        
        private Panel _currentPanel = null;

        private DateTime _timeOfPanelSwitch = DateTime.MinValue;

        private void showRunningTask()
        {
            // Without a current task ident nothing changes, so the panel is never shown empty.
            if (string.IsNullOrEmpty(_formText.currentTaskIdent)) return;
            this.pRunProgress.Visible = true;
            this.pLastRun.Visible = false;
            this.pNextTask.Visible = false;
            pNextTask.Location = pLastRun.Location;
            _currentPanel = this.pRunProgress;
            var tmp = _panels.IndexOf(pRunProgress);
            // Inserted at the front, the running panel becomes page 1, e.g. "1/3".
            if (tmp == -1) _panels.Insert(0, pRunProgress);            
            // The switch time is not reset here, so the 30-second return in updateGUI is measured
            // from the last switch by the other panel methods.
            _currentPanel.Location = new Point(3, 3);
            panelsCounterUpdated();
        }

        private void showLastRun()
        {
            this.pLastRun.Visible = true;
            this.pRunProgress.Visible = false;
            this.pNextTask.Visible = false;
            _currentPanel = this.pLastRun;
            _currentPanel.Location = new Point(3, 3);
            _timeOfPanelSwitch = DateTime.Now;
            panelsCounterUpdated();
        }

        private void showLastOrNextRun()
        {
            // With no finished run yet, this advances from the null current panel (index -1) to
            // index 0, the next-task panel.
            if(string.IsNullOrEmpty(_formText.txLastRunName))
                ShowNextPanel();
            else showLastRun();
        }

        private void btnShowLastTask_Click(object sender, EventArgs e) {
            showLastRun();
        }

        private void btnShowRunningTask_Click(object sender, EventArgs e) {
            showRunningTask();
        }

        private void btnShowNext1_Click(object sender, EventArgs e)
        {
            ShowNextPanel();
        }

        public void ShowNextPanel()
        {
            // Advances one place and wraps around: with 3 panels, index 2 goes to 0. A current
            // panel that is not in the list gives -1, which becomes 0.
            var tmp = _panels.IndexOf(_currentPanel);
            // Hides every listed panel before showing the chosen one.
            foreach (var pan in _panels)
                pan.Visible = false;
            tmp++;
            if (tmp >= _panels.Count) tmp = 0;
            _currentPanel = _panels[tmp];
            _currentPanel.Location = new Point(3, 3);
            _currentPanel.Visible = true;
            _timeOfPanelSwitch = DateTime.Now;
            panelsCounterUpdated();
        }

        private void pResults_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Attached to the results panel's PreviewKeyDown, so F6 cycles panels only while that
            // panel receives the key.
            if(e.KeyCode == Keys.F6)
            {
                ShowNextPanel();
            }            
        }

        
    }
}
