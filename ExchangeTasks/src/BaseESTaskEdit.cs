/*
 * Edits the settings of an exchange task in code-built check boxes and radio buttons, all wired to
 * one change handler. Init stores the infrastructure and swaps the captions for localized texts.
 * ShowTask copies an ESTaskData built from Task into the controls while the event lock is held.
 * UpdateTask reads the controls back into a fresh ESTaskData and copies it onto Task. Task must be
 * set before either call. ReadOnly disables the inputs, makes UpdateTask do nothing and silences
 * DataChanged.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    /// <summary>
    /// Editor ulohy vymeny s ekonomickym systemem (data ulohy viz ESTaskData): smer (import, export),
    /// agendy (katalog, objednavky, zakaznici, stav skladu jen s EnableViewImportStore) a rozsah (jen
    /// zmeny nebo vse, s obrazky). Odvozene editory nastavi DefTaskIdent, typ ulohy, ktery editor
    /// zapise do ulohy bez typu.
    /// </summary>
    public class BaseESTaskEdit : UserControl, ITaskBaseEdit
    {
        /// <summary>
        /// The task being edited; ESTaskSetting wraps it again on every read, and UpdateTask writes
        /// back to it through CopyTo.
        /// </summary>
        private TaskBase _task;
        private TaskInfo _taskInfo;
        private DesignerInfrastructure _infrastructure;
        private EditorModes _EditorMode;
        private bool _ReadOnly = false;
        /// <summary>
        /// Read back through the Store check box's visibility, which UpdateTask also checks before
        /// saving Store.
        /// </summary>
        private bool _enableViewImportStore = false;
        /// <summary>
        /// Prefix of the keys getText looks up; it is protected so a derived editor can point its
        /// texts elsewhere.
        /// </summary>
        protected string _textKey;
        protected string _defTaskIdent;
        /// <summary>
        /// Pocitadlo zanoreni: dokud je nad nulou, zmeny provedene kodem nevyvolavaji DataChanged.
        /// </summary>
        private int _eventLock = 0;

        /// <summary>
        /// The title label is the one control ShowTask leaves enabled when ReadOnly is set.
        /// </summary>
        private Label lblTaskTitle;
        private CheckBox chkImport, chkExport, chkCatalog, chkStore, chkOrders, chkCustomers, chkWithFiles;
        private RadioButton rbModeChanges, rbModeAll;

        public BaseESTaskEdit()
        {
            lblTaskTitle = new Label();
            lblTaskTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            lblTaskTitle.SetBounds(20, 9, 300, 13);
            Controls.Add(lblTaskTitle);
            // Controls sit in two columns at x 30 and 160, with rows at y 35, 65, 88, 118 and 141.
            chkImport = addCheckBox("Import", 30, 35);
            chkExport = addCheckBox("Export", 160, 35);
            chkCatalog = addCheckBox("Katalog", 30, 65);
            chkStore = addCheckBox("Stav skladu", 160, 65);
            chkOrders = addCheckBox("Objednávky", 30, 88);
            chkCustomers = addCheckBox("Zákazníci", 160, 88);
            // Both radio buttons sit directly in this control, so WinForms groups them and
            // checking one unchecks the other.
            rbModeChanges = addRadioButton("Jen změny", 30, 118);
            rbModeAll = addRadioButton("Vše", 160, 118);
            chkWithFiles = addCheckBox("S obrázky", 30, 141);
            // Hidden until EnableViewImportStore is set to true.
            chkStore.Visible = false;
            TitleVisible = true;
            // texty odvozeneho editoru se hledaji pod jeho vlastnim jmenem
            _textKey = this.GetType().Name;
        }

        /// <summary>
        /// Creates a 125 by 17 check box, hooks it to value_Changed and adds it to Controls, so
        /// ShowTask's enabling loop reaches it.
        /// </summary>
        private CheckBox addCheckBox(string text, int left, int top)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Text = text;
            checkBox.SetBounds(left, top, 125, 17);
            checkBox.CheckedChanged += new EventHandler(value_Changed);
            Controls.Add(checkBox);
            return checkBox;
        }

        private RadioButton addRadioButton(string text, int left, int top)
        {
            RadioButton radioButton = new RadioButton();
            radioButton.Text = text;
            radioButton.SetBounds(left, top, 125, 17);
            radioButton.CheckedChanged += new EventHandler(value_Changed);
            Controls.Add(radioButton);
            return radioButton;
        }

        /// <summary>
        /// Typ ulohy (TaskIdent), ktery editor zapise do ulohy, jez zadny nema.
        /// </summary>
        public string DefTaskIdent
        {
            get { return _defTaskIdent; }
            set { _defTaskIdent = value; }
        }

        /// <summary>
        /// Nabidne agendu stavu skladu (ESTaskData.Store).
        /// </summary>
        public bool EnableViewImportStore
        {
            get { return _enableViewImportStore; }
            set
            {
                _enableViewImportStore = value;
                // Hiding the box also makes UpdateTask save Store as false.
                chkStore.Visible = value;
            }
        }

        /// <summary>
        /// Data upravovane ulohy jako nastaveni vymeny.
        /// </summary>
        internal ESTaskData ESTaskSetting
        {
            // Null while no task is set; otherwise a new wrapper on each call, so a change made
            // through one result is not seen by the next call.
            get { return _task != null ? new ESTaskData(_task) : null; }
        }

        /// <summary>
        /// Text "&lt;editor&gt;.&lt;key&gt;" z tabulky "ScheduledTasks"; bez jazyka nebo textu vychozi.
        /// </summary>
        private string getText(string key, string def)
        {
            // For a derived editor named X and the key chkImport, the lookup is "X.chkImport" in
            // "ScheduledTasks"; a null or empty result falls back to def.
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
            {
                string s = _infrastructure.LanguageManager.GetString("ScheduledTasks", _textKey + "." + key);
                if (!string.IsNullOrEmpty(s))
                    return s;
            }
            return def;
        }

        #region ITaskBaseEdit Members

        public event EventHandler DataChanged;

        public TaskBase Task
        {
            get { return _task; }
            set { _task = value; }
        }

        public TaskInfo TaskInfo
        {
            set { _taskInfo = value; }
        }

        public EditorModes EditorMode
        {
            set { _EditorMode = value; }
        }

        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; }
        }

        public bool TitleVisible { get; set; }

        /// <summary>
        /// The current captions are passed as defaults, so a text that is missing keeps the caption
        /// set in the constructor.
        /// </summary>
        public void Init(DesignerInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            chkImport.Text = getText("chkImport", chkImport.Text);
            chkExport.Text = getText("chkExport", chkExport.Text);
            chkCatalog.Text = getText("chkCatalog", chkCatalog.Text);
            chkStore.Text = getText("chkStore", chkStore.Text);
            chkOrders.Text = getText("chkOrders", chkOrders.Text);
            chkCustomers.Text = getText("chkCustomers", chkCustomers.Text);
            rbModeChanges.Text = getText("rbModeChanges", rbModeChanges.Text);
            rbModeAll.Text = getText("rbModeAll", rbModeAll.Text);
            chkWithFiles.Text = getText("chkWithFiles", chkWithFiles.Text);
        }

        /// <summary>
        /// With no Task set, ESTaskSetting is null and the first read below throws.
        /// </summary>
        public void ShowTask()
        {
            // Setting Checked raises CheckedChanged, and the raised lock makes value_Changed skip
            // DataChanged; the finally block lowers the lock again even if a read throws.
            _eventLock++;
            try
            {
                ESTaskData setting = ESTaskSetting;
                chkImport.Checked = setting.Import;
                chkExport.Checked = setting.Export;
                chkCatalog.Checked = setting.Catalog;
                chkStore.Checked = setting.Store;
                chkOrders.Checked = setting.Orders;
                chkCustomers.Checked = setting.Customers;
                // Both radio buttons are set explicitly, so the mode is shown correctly whatever
                // state the buttons were in before.
                rbModeAll.Checked = setting.ModeIsAll;
                rbModeChanges.Checked = !setting.ModeIsAll;
                chkWithFiles.Checked = setting.WithFiles;
                // Hidden controls are switched too, so the Store box already has the right state
                // if it is shown later.
                foreach (Control control in Controls)
                    if (control != lblTaskTitle)
                        control.Enabled = !ReadOnly;
                // Falls back to the task's TaskIdent when no TaskInfo has been given.
                lblTaskTitle.Text = _taskInfo != null ? _taskInfo.Label : _task.TaskIdent;
                lblTaskTitle.Visible = TitleVisible;
            }
            finally
            {
                _eventLock--;
            }
        }

        public void UpdateTask()
        {
            if (ReadOnly)
                return;
            ESTaskData setting = ESTaskSetting;
            // Writes DefTaskIdent only when the task has no type yet and a default exists; a type
            // already present is kept.
            if (string.IsNullOrEmpty(setting.TaskIdent) && !string.IsNullOrEmpty(DefTaskIdent))
                setting.TaskIdent = DefTaskIdent;
            setting.Import = chkImport.Checked;
            setting.Export = chkExport.Checked;
            setting.Catalog = chkCatalog.Checked;
            // A Store value that ShowTask loaded stays false here while the box is hidden.
            setting.Store = chkStore.Visible && chkStore.Checked;
            setting.Orders = chkOrders.Checked;
            setting.Customers = chkCustomers.Checked;
            // Two controls give four modes: for example, Vše with S obrázky checked gives
            // Mode.AllWithFiles, and Jen změny without it gives Mode.OnlyChange.
            if (rbModeAll.Checked)
                setting.Mode = chkWithFiles.Checked ? Mode.AllWithFiles : Mode.All;
            else
                setting.Mode = chkWithFiles.Checked ? Mode.OnlyChangeWithFiles : Mode.OnlyChange;
            setting.CopyTo(_task);
        }

        #endregion

        /// <summary>
        /// Switching the radio buttons raises CheckedChanged on both of them, so one click can fire
        /// DataChanged twice.
        /// </summary>
        private void value_Changed(object sender, EventArgs e)
        {
            if (_eventLock == 0 && !ReadOnly && DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }
    }
}
