/*
 * Edits the single setting of a scheduled backup task: the target directory, kept in the task's
 * Str1. The host calls Init with the infrastructure to translate the labels, sets Task, ReadOnly
 * and TitleVisible, then calls ShowTask to load the directory. User edits raise DataChanged, and
 * UpdateTask writes the text back into the task. _eventLock keeps the load in ShowTask from being
 * reported as a user change.
 */
using System;
using System.Windows.Forms;

using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.BackupRestore.Tasks
{
    /// <summary>
    /// Editor ulohy "BackupTask" v modulu planovace (ITaskBaseEdit): adresar, do ktereho uloha zalohuje (Str1).
    /// </summary>
    public class BackupTaskEdit : UserControl, ITaskBaseEdit
    {
        private TaskBase _task;
        private TaskInfo _taskInfo;
        private DesignerInfrastructure _infrastructure;
        private EditorModes _editorMode;
        private bool _readOnly = false;
        /// <summary>
        /// Pocitadlo zanoreni: dokud je nad nulou, zmeny provedene kodem nevyvolavaji DataChanged.
        /// </summary>
        private int _eventLock = 0;

        private Label lblTaskTitle;
        private Label lblDirectory;
        private TextBox txtDirectory;
        private Button btnBrowse;

        public BackupTaskEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Text "BackupTaskEdit.&lt;key&gt;" z tabulky "ScheduledTasks"; bez jazyka nebo textu vychozi cesky.
        /// </summary>
        private string getText(string key, string def)
        {
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
            {
                string s = _infrastructure.LanguageManager.GetString("ScheduledTasks", "BackupTaskEdit." + key);
                if (!string.IsNullOrEmpty(s))
                    return s;
            }
            return def;
        }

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
            set { _editorMode = value; }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        public bool TitleVisible { get; set; }

        public void Init(DesignerInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            // Looked up as BackupTaskEdit.lblTaskTitle and BackupTaskEdit.captionDirectory in
            // table ScheduledTasks. The defaults match the texts set in InitializeComponent, so
            // the labels read the same without Init.
            lblTaskTitle.Text = getText("lblTaskTitle", "Záloha databáze");
            lblDirectory.Text = getText("captionDirectory", "Adresář pro zálohy");
        }

        public void ShowTask()
        {
            // TitleVisible and ReadOnly are applied only here, so changing them later takes effect
            // only at the next ShowTask.
            lblTaskTitle.Visible = TitleVisible;
            // Assigning Text raises TextChanged, which would otherwise report a change the user
            // did not make.
            _eventLock++;
            try
            {
                // A null task shows an empty directory.
                txtDirectory.Text = _task != null ? _task.Str1 : string.Empty;
                txtDirectory.ReadOnly = ReadOnly;
                btnBrowse.Enabled = !ReadOnly;
            }
            finally
            {
                _eventLock--;
            }
        }

        public void UpdateTask()
        {
            // In read-only mode the task is left untouched; otherwise Task must be set.
            if (!ReadOnly)
                _task.Str1 = txtDirectory.Text;
        }

        private void txtDirectory_TextChanged(object sender, EventArgs e)
        {
            // A directory chosen in the browse dialog also passes this check, since it arrives
            // through TextChanged with the lock at zero.
            if (_eventLock == 0 && !ReadOnly && DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // The dialog starts at the typed directory, and Cancel keeps the text. The button
                // is disabled in read-only mode, so this runs only when editing is allowed.
                dialog.SelectedPath = txtDirectory.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtDirectory.Text = dialog.SelectedPath;
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblTaskTitle = new System.Windows.Forms.Label();
            this.lblDirectory = new System.Windows.Forms.Label();
            this.txtDirectory = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTaskTitle
            // 
            this.lblTaskTitle.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTaskTitle.Location = new System.Drawing.Point(3, 3);
            this.lblTaskTitle.Name = "lblTaskTitle";
            this.lblTaskTitle.Size = new System.Drawing.Size(380, 20);
            this.lblTaskTitle.Text = "Záloha databáze";
            // 
            // lblDirectory
            // 
            this.lblDirectory.Location = new System.Drawing.Point(3, 33);
            this.lblDirectory.Name = "lblDirectory";
            this.lblDirectory.Size = new System.Drawing.Size(120, 20);
            this.lblDirectory.Text = "Adresář pro zálohy";
            // 
            // txtDirectory
            // 
            this.txtDirectory.Location = new System.Drawing.Point(126, 30);
            this.txtDirectory.Name = "txtDirectory";
            this.txtDirectory.Size = new System.Drawing.Size(220, 20);
            this.txtDirectory.TextChanged += new System.EventHandler(this.txtDirectory_TextChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(352, 29);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(30, 22);
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // BackupTaskEdit
            // 
            this.Controls.Add(this.lblTaskTitle);
            this.Controls.Add(this.lblDirectory);
            this.Controls.Add(this.txtDirectory);
            this.Controls.Add(this.btnBrowse);
            this.Name = "BackupTaskEdit";
            this.Size = new System.Drawing.Size(390, 60);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
