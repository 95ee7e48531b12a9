namespace Quaretix.InShop.Designer.Modules.DashBoard
{
  partial class MessagesWidgetControl
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.ctxMenuNextMessage = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.ctxMenuShowClosed = new System.Windows.Forms.ToolStripMenuItem();
      this.ctxMenuCloseAll = new System.Windows.Forms.ToolStripMenuItem();
      this.ctxMenuShowTest = new System.Windows.Forms.ToolStripMenuItem();
      this.ctxMenuShowTestingToday = new System.Windows.Forms.ToolStripMenuItem();
      this.ctxMenuShowTestingWeek = new System.Windows.Forms.ToolStripMenuItem();
      this.ctxMenuShowTestingAll = new System.Windows.Forms.ToolStripMenuItem();
      this.msgPanel = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
      this.mainPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).BeginInit();
      this.contextMenuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // mainPanel
      // 
      this.mainPanel.Controls.Add(this.msgPanel);
      this.mainPanel.Margin = new System.Windows.Forms.Padding(0);
      this.mainPanel.Size = new System.Drawing.Size(664, 74);
      // 
      // pbLoading
      // 
      this.pbLoading.Location = new System.Drawing.Point(7, 7);
      this.pbLoading.Size = new System.Drawing.Size(34, 34);
      // 
      // pnlError
      // 
      this.pnlError.Size = new System.Drawing.Size(660, 83);
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMenuNextMessage,
            this.toolStripSeparator1,
            this.ctxMenuShowClosed,
            this.ctxMenuCloseAll,
            this.ctxMenuShowTest});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      this.contextMenuStrip1.Size = new System.Drawing.Size(205, 98);
      this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
      // 
      // ctxMenuNextMessage
      // 
      this.ctxMenuNextMessage.Name = "ctxMenuNextMessage";
      this.ctxMenuNextMessage.Size = new System.Drawing.Size(204, 22);
      this.ctxMenuNextMessage.Text = "Další";
      this.ctxMenuNextMessage.Click += new System.EventHandler(this.ctxMenuNextMessage_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(201, 6);
      // 
      // ctxMenuShowClosed
      // 
      this.ctxMenuShowClosed.Name = "ctxMenuShowClosed";
      this.ctxMenuShowClosed.Size = new System.Drawing.Size(204, 22);
      this.ctxMenuShowClosed.Text = "Zobrazit zavřené zprávy";
      this.ctxMenuShowClosed.Click += new System.EventHandler(this.ctxMenuShowClosed_Click);
      // 
      // ctxMenuCloseAll
      // 
      this.ctxMenuCloseAll.Name = "ctxMenuCloseAll";
      this.ctxMenuCloseAll.Size = new System.Drawing.Size(204, 22);
      this.ctxMenuCloseAll.Text = "Zavřít všechny zprávy";
      this.ctxMenuCloseAll.Click += new System.EventHandler(this.ctxMenuCloseAll_Click);
      // 
      // ctxMenuShowTest
      // 
      this.ctxMenuShowTest.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMenuShowTestingToday,
            this.ctxMenuShowTestingWeek,
            this.ctxMenuShowTestingAll});
      this.ctxMenuShowTest.Name = "ctxMenuShowTest";
      this.ctxMenuShowTest.Size = new System.Drawing.Size(204, 22);
      this.ctxMenuShowTest.Text = "Zobrazit testovací zprávy";
      this.ctxMenuShowTest.Visible = false;
      this.ctxMenuShowTest.Click += new System.EventHandler(this.zobrazitTestovacíZprávyToolStripMenuItem_Click);
      // 
      // ctxMenuShowTestingToday
      // 
      this.ctxMenuShowTestingToday.Name = "ctxMenuShowTestingToday";
      this.ctxMenuShowTestingToday.Size = new System.Drawing.Size(129, 22);
      this.ctxMenuShowTestingToday.Text = "Jen dnešní";
      this.ctxMenuShowTestingToday.Click += new System.EventHandler(this.ctxMenuShowTestingToday_Click);
      // 
      // ctxMenuShowTestingWeek
      // 
      this.ctxMenuShowTestingWeek.Name = "ctxMenuShowTestingWeek";
      this.ctxMenuShowTestingWeek.Size = new System.Drawing.Size(129, 22);
      this.ctxMenuShowTestingWeek.Text = "Za týden";
      this.ctxMenuShowTestingWeek.Click += new System.EventHandler(this.ctxMenuShowTestingWeek_Click);
      // 
      // ctxMenuShowTestingAll
      // 
      this.ctxMenuShowTestingAll.Name = "ctxMenuShowTestingAll";
      this.ctxMenuShowTestingAll.Size = new System.Drawing.Size(129, 22);
      this.ctxMenuShowTestingAll.Text = "Všechny";
      this.ctxMenuShowTestingAll.Click += new System.EventHandler(this.ctxMenuShowTestingAll_Click);
      // 
      // msgPanel
      // 
      this.msgPanel.ArrowsLayout = Quaretix.InShop.Designer.GUI.Components.ArrowsLayout.Vertical;
      this.msgPanel.AutoChange = false;
      this.msgPanel.AutoHide = true;
      this.msgPanel.BackgroundColorEnd = System.Drawing.Color.White;
      this.msgPanel.BackgroundColorStart = System.Drawing.Color.LightYellow;
      this.msgPanel.CanClose = true;
      this.msgPanel.CloseLastEnabled = true;
      this.msgPanel.ContextMenuStrip = this.contextMenuStrip1;
      this.msgPanel.CounterVisible = true;
      this.msgPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.msgPanel.FrameColor = System.Drawing.Color.Silver;
      this.msgPanel.H1Color = System.Drawing.Color.DimGray;
      this.msgPanel.H1Size = 14F;
      this.msgPanel.IconSize = Quaretix.InShop.Designer.GUI.Components.IconSize.Medium;
      this.msgPanel.Location = new System.Drawing.Point(0, 0);
      this.msgPanel.Margin = new System.Windows.Forms.Padding(0);
      this.msgPanel.Name = "msgPanel";
      this.msgPanel.Owner = this.mainPanel;
      this.msgPanel.Padding = new System.Windows.Forms.Padding(1);
      this.msgPanel.Period = 300;
      this.msgPanel.SelectedIndex = -1;
      this.msgPanel.Size = new System.Drawing.Size(664, 74);
      this.msgPanel.SoundForAnnouncementEnabled = false;
      this.msgPanel.SoundForInfoEnabled = false;
      this.msgPanel.SoundForLightWarningEnabled = false;
      this.msgPanel.SoundForOfferEnabled = false;
      this.msgPanel.SoundsEnabled = false;
      this.msgPanel.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Standard;
      this.msgPanel.TabIndex = 0;
      this.msgPanel.TextColor = System.Drawing.SystemColors.InfoText;
      this.msgPanel.TextStyle = System.Drawing.FontStyle.Regular;
      this.msgPanel.TopMargin = 14;
      this.msgPanel.OnLinkClick += new System.Windows.Forms.LinkClickedEventHandler(this.msgPanel_OnLinkClick);
      this.msgPanel.OnIconDoubleClick += new System.EventHandler(this.msgPanel_OnIconDoubleClick);
      this.msgPanel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.msgPanel_MouseDoubleClick);
      // 
      // MessagesWidgetControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "MessagesWidgetControl";
      this.Size = new System.Drawing.Size(664, 74);
      this.Controls.SetChildIndex(this.mainPanel, 0);
      this.Controls.SetChildIndex(this.pbLoading, 0);
      this.Controls.SetChildIndex(this.pnlError, 0);
      this.mainPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).EndInit();
      this.contextMenuStrip1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private Quaretix.InShop.Designer.GUI.Components.WarningPanel msgPanel;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem ctxMenuShowClosed;
    private System.Windows.Forms.ToolStripMenuItem ctxMenuCloseAll;
    private System.Windows.Forms.ToolStripMenuItem ctxMenuShowTest;
    private System.Windows.Forms.ToolStripMenuItem ctxMenuShowTestingToday;
    private System.Windows.Forms.ToolStripMenuItem ctxMenuShowTestingWeek;
    private System.Windows.Forms.ToolStripMenuItem ctxMenuShowTestingAll;
    private System.Windows.Forms.ToolStripMenuItem ctxMenuNextMessage;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
  }
}
