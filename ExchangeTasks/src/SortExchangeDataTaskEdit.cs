/*
 * Edits the log-sorting task, which has one setting: the economic system whose connector logs are
 * handled, kept in the task's Str1. The combo's six items map by index to the names written by
 * getESConnectorName, and getESComboIndex maps a stored name back to an index. Init localizes the
 * captions, ShowTask selects the stored system, and UpdateTask writes the selection back unless
 * the editor is read-only.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Modules.Scheduler;


namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public partial class SortExchangeDataTaskEdit : UserControl, ITaskBaseEdit
    {
        private TaskBase _task = null;
        private TaskInfo _taskInfo = null;
        private DesignerInfrastructure _infrastructure = null;
        private EditorModes _EditorMode;
        private ESTaskData _esTask = null;
        bool _ReadOnly = false;
        protected string _defTaskIdent = null;
        protected string _textKey = "SortExchangeDataTaskEdit";
        private int _eventLock = 0;
        public SortExchangeDataTaskEdit()
        {
            InitializeComponent();
        }

        public TaskBase Task { get { return _task; } set { _task = value; } }
        public TaskInfo TaskInfo { set { _taskInfo = value; } }
        public EditorModes EditorMode { set { _EditorMode = value; } }
        public bool ReadOnly { get { return _ReadOnly; } set { _ReadOnly = value; } }
        public bool TitleVisible { get; set; }
        public event EventHandler DataChanged;
        /// <summary>
        /// Reads "SortExchangeDataTaskEdit.&lt;key&gt;" from the ScheduledTasks section, or returns
        /// def when no text is found.
        /// </summary>
        private string getText(string key, string def) { if (_infrastructure != null && _infrastructure.LanguageManager != null) { string res = _infrastructure.LanguageManager.GetString("ScheduledTasks", _textKey + "." + key); if (string.IsNullOrEmpty(res)) return def; else return res; } return def; }

        public void Init(DesignerInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            UpdateGUI();
        }

        public void ShowTask()
        {
            showValues();
        }

        public void UpdateTask()
        {
            acceptValues();
        }

        private void UpdateGUI()
        {
            lblTaskTitle.Text = getText("lblTaskTitle", "Smazat přenosová data");
            label1.Text = getText("captionESCombo", "Pro ekon. systém");
        }

        private void showValues()
        {
            lblTaskTitle.Visible = TitleVisible;
            // The selection change is made inside a lock/unlock pair, with unlock in finally so
            // the counter is restored even if it throws.
            lockEvents();
            try
            {
                // Without a task the combo shows no selection (index -1).
                if (_task != null)
                    comboBox1.SelectedIndex = getESComboIndex(_task.Str1);
                else
                    comboBox1.SelectedIndex = -1;
                comboBox1.Enabled = !ReadOnly;
            }
            finally
            {
                unlockEvents();
            }
        }

        private void acceptValues()
        {
            if (!ReadOnly)
            {
                // Index 0 ("vše") and no selection both store an empty string, which the task
                // treats as all connectors.
                Task.Str1 = getESConnectorName(comboBox1.SelectedIndex);
            }
        }

        private string getESConnectorName(int index)
        {
            switch (index)
            {
                case 0: return string.Empty;
                // Each name is one of the aliases that the task maps to a connector folder, e.g.
                // MoneyS3 to MoneyConnector.
                case 1: return "MoneyS3";
                case 2: return "MoneyS5";
                case 3: return "Pohoda";
                case 4: return "MoneySx";
                case 5: return "Universal";
                default: return string.Empty;
            }
        }

        private int getESComboIndex(string esName)
        {
            // Accepts short names and connector or exchange ident forms in any letter case; empty
            // or unknown names give 0, the all-systems item.
            switch (esName.ToLower())
            {
                case "": return 0;
                case "money":
                case "moneys3":
                case "moneyconnector":
                case "moneys3connector": return 1;
                case "moneys5":
                case "moneys5exchange":
                case "moneys5connector": return 2;
                case "pohoda":
                case "pohodaconnector":
                case "pohodaexchange": return 3;
                case "moneysx":
                case "moneysxexchange":
                case "moneysxconnector": return 4;
                case "universal":
                case "universalexchange":
                case "universalconnector": return 5;
                default: return 0;
            }
        }

        private void lockEvents() { _eventLock++; }
        private void unlockEvents() { if (_eventLock > 0) _eventLock--; }
    }
}
