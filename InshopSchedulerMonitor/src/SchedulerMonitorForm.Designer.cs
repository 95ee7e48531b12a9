namespace Quaretix.InShop.Modules.Scheduler.Service
{
	partial class SchedulerMonitorForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabShops = new System.Windows.Forms.TabControl();
			this.lbStatus = new System.Windows.Forms.Label();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.cmsTray = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miShow = new System.Windows.Forms.ToolStripMenuItem();
			this.miExit = new System.Windows.Forms.ToolStripMenuItem();
			this.tmConnect = new System.Windows.Forms.Timer(this.components);
			this.cmsTray.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabShops
			// 
			this.tabShops.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabShops.Location = new System.Drawing.Point(0, 0);
			this.tabShops.Name = "tabShops";
			this.tabShops.SelectedIndex = 0;
			this.tabShops.Size = new System.Drawing.Size(954, 530);
			this.tabShops.TabIndex = 0;
			// 
			// lbStatus
			// 
			this.lbStatus.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbStatus.Location = new System.Drawing.Point(0, 0);
			this.lbStatus.Name = "lbStatus";
			this.lbStatus.Padding = new System.Windows.Forms.Padding(8);
			this.lbStatus.Size = new System.Drawing.Size(954, 40);
			this.lbStatus.TabIndex = 1;
			this.lbStatus.Visible = false;
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.ContextMenuStrip = this.cmsTray;
			this.notifyIcon1.Visible = true;
			this.notifyIcon1.DoubleClick += new System.EventHandler(this.showWindow);
			// 
			// cmsTray
			// 
			this.cmsTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miShow,
			this.miExit});
			this.cmsTray.Name = "cmsTray";
			// 
			// miShow
			// 
			this.miShow.Name = "miShow";
			this.miShow.Click += new System.EventHandler(this.showWindow);
			// 
			// miExit
			// 
			this.miExit.Name = "miExit";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// tmConnect
			// 
			this.tmConnect.Interval = 5000;
			this.tmConnect.Tick += new System.EventHandler(this.tmConnect_Tick);
			// 
			// SchedulerMonitorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(954, 530);
			this.Controls.Add(this.tabShops);
			this.Controls.Add(this.lbStatus);
			this.KeyPreview = true;
			this.Name = "SchedulerMonitorForm";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SchedulerMonitorForm_KeyDown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SchedulerMonitorForm_FormClosing);
			this.cmsTray.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.TabControl tabShops;
		private System.Windows.Forms.Label lbStatus;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.ContextMenuStrip cmsTray;
		private System.Windows.Forms.ToolStripMenuItem miShow;
		private System.Windows.Forms.ToolStripMenuItem miExit;
		private System.Windows.Forms.Timer tmConnect;
	}
}
