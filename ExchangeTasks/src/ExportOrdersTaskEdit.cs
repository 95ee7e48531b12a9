/*
 * Edits a scheduled order-export task. Init fills the profile list with export profiles of kind
 * ORDER, ShowTask copies the task's fields into the controls, and UpdateTask writes them back
 * unless the editor is read-only. Two flags share the task's Num1 as bit options 1 and 2, the
 * profile name goes to Str1, the target folder to Str2 and the follow-up command to Universal.
 * Both check boxes and both text edits raise DataChanged so the host can notice edits. Task must
 * be set, and Init should run, before ShowTask.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public partial class ExportOrdersTaskEdit : UserControl, ITaskBaseEdit
    {
        private TaskBase _task = null;
        private TaskInfo _taskInfo = null;
        private DesignerInfrastructure _infrastructure = null;
        private EditorModes _EditorMode;
        bool _ReadOnly = false;
        protected string _defTaskIdent = null;
        protected string _textKey = "ExportOrdersTaskEdit";
        /// <summary>
        /// Nesting counter; while it is above zero RaiseDataChanged stays silent.
        /// </summary>
        private int _eventLock = 0;
        public ExportOrdersTaskEdit()
        {
            InitializeComponent(); TitleVisible = true;
            // Replaces the default with the runtime type name, so a derived editor looks up its
            // own text keys.
            _textKey = this.GetType().Name;
        }
        public string DefTaskIdent
        {
            get { return _defTaskIdent; }
            set { _defTaskIdent = value; }
        }
        private void lockEvents() { _eventLock++; }
        /// <summary>
        /// Never lets the counter drop below zero, so an unmatched unlock is harmless.
        /// </summary>
        private void unlockEvents() { if (_eventLock > 0) _eventLock--; }
        /// <summary>
        /// Looks up "&lt;_textKey&gt;.&lt;key&gt;" in the ScheduledTasks section and falls back to
        /// def when there is no language manager or the lookup returns an empty string.
        /// </summary>
        private string getText(string key, string def) { if (_infrastructure != null && _infrastructure.LanguageManager != null) { string res = _infrastructure.LanguageManager.GetString("ScheduledTasks", _textKey + "." + key); if (string.IsNullOrEmpty(res)) return def; else return res; } return def; }
        public TaskBase Task { get { return _task; } set { _task = value; } }
        public TaskInfo TaskInfo { set { _taskInfo = value; } }
        public EditorModes EditorMode { set { _EditorMode = value; } }
        public bool ReadOnly { get { return _ReadOnly; } set { _ReadOnly = value; } }
        public bool TitleVisible { get; set; }
        public event EventHandler DataChanged;

        public void Init(DesignerInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            var profiles = ProfileHelper.LoadExportProfiles(infrastructure, "ORDER");
            var items = new List<string>();
            foreach (var p in profiles) items.Add(p.ProfileName);
            // Cleared first so that calling Init again does not duplicate the profile names.
            cbProfiles.Items.Clear();
            cbProfiles.Items.AddRange(items.ConvertAll(item => (object)item).ToArray());
        }

        public void ShowTask()
        {
            chkSinceLastExport.Checked = ESTaskData.getBitOption(_task.Num1, 1);
            chkSinceLastExport.Enabled = !ReadOnly;
            chkRefreshBefore.Checked = ESTaskData.getBitOption(_task.Num1, 2);
            chkRefreshBefore.Enabled = !ReadOnly;
            // Only a profile name present in the list loaded by Init can be shown as selected.
            cbProfiles.SelectedItem = _task.Str1;
            cbProfiles.Enabled = !ReadOnly;
            leTargetDir.Text = _task.Str2;
            // The folder box is always read-only; a path enters only through the browse button,
            // which read-only mode disables.
            leTargetDir.ReadOnly = true;
            btnFileBrowse.Enabled = !ReadOnly;
            leCommandLine.Text = _task.Universal;
            leCommandLine.ReadOnly = ReadOnly;
            if (TitleVisible)
            {
                label1.Text = _task.TaskIdent;
                // The task info's label, when one is supplied, takes precedence over the raw task
                // ident.
                if (_taskInfo != null)
                    label1.Text = _taskInfo.Label;
            }
            label1.Visible = TitleVisible;
        }

        public void UpdateTask()
        {
            if (!ReadOnly)
            {
                // Each call takes the current Num1 and returns the updated value, so the second
                // call builds on the result of the first.
                _task.Num1 = ESTaskData.setBitOption(chkSinceLastExport.Checked, 1, _task.Num1);
                _task.Num1 = ESTaskData.setBitOption(chkRefreshBefore.Checked, 2, _task.Num1);
                _task.Str1 = cbProfiles.Text.Trim();
                _task.Str2 = leTargetDir.Text.Trim();
                _task.Universal = leCommandLine.Text.Trim();
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        { RaiseDataChanged(); }

        private void RaiseDataChanged()
        {
            if (_eventLock == 0) {
                if (DataChanged != null) {
                    EventArgs args = new EventArgs();
                    this.DataChanged(this, args);
                }
            }
        }

        private void leTargetDir_TextChanged(object sender, EventArgs e)
        { RaiseDataChanged(); }

        private void btnFileBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = leTargetDir.Text;
            // Cancel leaves the path unchanged; accepting sets the text, whose TextChanged handler
            // raises DataChanged.
            if (fbd.ShowDialog() == DialogResult.OK) leTargetDir.Text = fbd.SelectedPath;
        }
    }
}
