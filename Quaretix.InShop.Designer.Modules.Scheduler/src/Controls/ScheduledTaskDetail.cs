/*
 * Holds two tabs. The first shows a ScheduledTaskDetailInfo and the second a
 * ScheduledTaskDetailRuns, both built in the constructor after InitializeComponent and anchored to
 * fill their tab. ShowScheduledTaskInfo records the task and hands it to both children.
 * UpdateTaskProgress passes progress to the info child only for the shown task in the current
 * warehouse. The info child's TaskChanged and TaskCancelRequested events are raised again with
 * this control as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.CacheManager;
using Quaretix.InShop.ComponentLibrary.BCL;
using Quaretix.InShop.DB.DbSql;
using Quaretix.InShop.Designer.Framework.Controls;
using Quaretix.InShop.Designer.Modules.Scheduler.Controls.TaskEdit;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.Controls {
    public class ScheduledTaskDetail : UserControl {

        public event EventHandler TaskChanged;
        public event EventHandler<TaskChangedEventArgs> TaskCancelRequested;

        #region promìnnì
        private ScheduledTaskDetailInfo _scheduledTaskDetailInfo;
        private ScheduledTaskDetailRuns _scheduledTaskDetailRuns;

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabScheduledTaskInfo;
        private System.Windows.Forms.TabPage tabScheduledTaskLog;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Task last passed to ShowScheduledTaskInfo. It stays null until that call and is the
        /// filter for UpdateTaskProgress.
        /// </summary>
        private ScheduledTask _ScheduledTask;
        public ScheduledTask ScheduledTask {
            get {
                return this._ScheduledTask;
            }
        }
        #endregion

        #region konstruktory
        public ScheduledTaskDetail() {
            // Has to run first, because the tab pages the children are placed on are created
            // there.
            InitializeComponent();

            // Sized to the tab's client area and anchored on all four sides, so the child follows
            // resizing of the tab.
            _scheduledTaskDetailInfo = new ScheduledTaskDetailInfo() { Left = 0, Top = 0, Size = this.tabScheduledTaskInfo.ClientSize };
            this.tabScheduledTaskInfo.Controls.Add(_scheduledTaskDetailInfo);
            _scheduledTaskDetailInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _scheduledTaskDetailInfo.TaskChanged += new EventHandler(_scheduledTaskDetailInfo_TaskChanged);
            _scheduledTaskDetailInfo.TaskCancelRequested += new EventHandler<TaskChangedEventArgs>(_scheduledTaskDetailInfo_TaskCancelRequested);

            // The language manager is read from InstanceInfo.Infrastructure once, at construction.
            _scheduledTaskDetailRuns = new ScheduledTaskDetailRuns(InstanceInfo.Infrastructure.LanguageManager) { Left = 0, Top = 0, Size = this.tabScheduledTaskLog.ClientSize };
            this.tabScheduledTaskLog.Controls.Add(_scheduledTaskDetailRuns);
            _scheduledTaskDetailRuns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        void _scheduledTaskDetailInfo_TaskCancelRequested(object sender, TaskChangedEventArgs e) {
            if (TaskCancelRequested != null) {
                // Raised again with this control as sender and the child's arguments unchanged, so
                // subscribers still get the task details.
                TaskCancelRequested(this, e);
            }
        }

        void _scheduledTaskDetailInfo_TaskChanged(object sender, EventArgs e) {
            if (TaskChanged != null) {
                // Forwards the child's plain change notification with this control as sender.
                TaskChanged(this, e);
            }
        }
        #endregion

        #region metody
        public void ShowScheduledTaskInfo(ScheduledTask scheduledTask) {
            // A null task, or one equal under == to the task already shown, leaves both children
            // as they are.
            if (scheduledTask == null || scheduledTask == this._ScheduledTask) {
                return;
            }

            // Stored before the children load, so progress updates for the new task pass the
            // filter from here on.
            this._ScheduledTask = scheduledTask;
            _scheduledTaskDetailInfo.ShowScheduledTaskDetailInfo(scheduledTask);
            _scheduledTaskDetailRuns.ShowScheduledTaskDetailRuns(scheduledTask);
        }

        internal void UpdateTaskProgress(TaskProgressChangedEventArgs e) {
            // Progress for another warehouse or another task is ignored. The check reads
            // _ScheduledTask, so ShowScheduledTaskInfo must have run first.
            if (e.Warehouse.Equals(InstanceInfo.Infrastructure.WarehouseInfo)
                && e.IDScheduledTask == _ScheduledTask.IDScheduledTask) {
                _scheduledTaskDetailInfo.UpdateTaskProgress(e);
            }
        }
        #endregion

        #region vnitøní
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tab control and its two pages with fixed Czech tab captions; the children are
        /// added later in the constructor.
        /// </summary>
        private void InitializeComponent() {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabScheduledTaskInfo = new System.Windows.Forms.TabPage();
            this.tabScheduledTaskLog = new System.Windows.Forms.TabPage();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabScheduledTaskInfo);
            this.tabControl1.Controls.Add(this.tabScheduledTaskLog);
            this.tabControl1.Location = new System.Drawing.Point(0, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1009, 624);
            this.tabControl1.TabIndex = 0;
            // 
            // tabScheduledTaskInfo
            // 
            this.tabScheduledTaskInfo.Location = new System.Drawing.Point(4, 22);
            this.tabScheduledTaskInfo.Name = "tabScheduledTaskInfo";
            this.tabScheduledTaskInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tabScheduledTaskInfo.Size = new System.Drawing.Size(1001, 598);
            this.tabScheduledTaskInfo.TabIndex = 0;
            this.tabScheduledTaskInfo.Text = "Detaily úkolu";
            // 
            // tabScheduledTaskLog
            // 
            this.tabScheduledTaskLog.Location = new System.Drawing.Point(4, 22);
            this.tabScheduledTaskLog.Name = "tabScheduledTaskLog";
            this.tabScheduledTaskLog.Padding = new System.Windows.Forms.Padding(3);
            this.tabScheduledTaskLog.Size = new System.Drawing.Size(999, 596);
            this.tabScheduledTaskLog.TabIndex = 1;
            this.tabScheduledTaskLog.Text = "Log provádění úkolu";
            // 
            // ScheduledTaskDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tabControl1);
            this.Name = "ScheduledTaskDetail";
            this.Size = new System.Drawing.Size(1009, 627);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
