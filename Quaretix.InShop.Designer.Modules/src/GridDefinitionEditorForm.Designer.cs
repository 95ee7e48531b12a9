using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules
{
  partial class GridDefinitionEditorForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridDefinitionEditorForm));
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnPanel = new System.Windows.Forms.Panel();
      this.btnSelectParameter = new System.Windows.Forms.Button();
      this.tbParameterName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.btnOK = new System.Windows.Forms.Button();
      this.imageList = new System.Windows.Forms.ImageList(this.components);
      this.columnName = new System.Windows.Forms.ColumnHeader();
      this.columnDesc = new System.Windows.Forms.ColumnHeader();
      this.gpClientArea = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.gpHelp = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.lblHelp = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.lblGroup = new System.Windows.Forms.Label();
      this.lvColumns = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.tsUp = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.tsDown = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.tsReset = new System.Windows.Forms.ToolStripButton();
      this.tpHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
      this.leValueName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.btnPanel.SuspendLayout();
      this.gpClientArea.SuspendLayout();
      this.gpHelp.SuspendLayout();
      this.panel1.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(450, 9);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(86, 21);
      this.btnCancel.TabIndex = 1;
      this.btnCancel.Text = "storno";
      // 
      // btnPanel
      // 
      this.btnPanel.Controls.Add(this.leValueName);
      this.btnPanel.Controls.Add(this.btnSelectParameter);
      this.btnPanel.Controls.Add(this.btnCancel);
      this.btnPanel.Controls.Add(this.btnOK);
      this.btnPanel.Controls.Add(this.tbParameterName);
      this.btnPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.btnPanel.Location = new System.Drawing.Point(3, 340);
      this.btnPanel.Name = "btnPanel";
      this.btnPanel.Size = new System.Drawing.Size(536, 35);
      this.btnPanel.TabIndex = 7;
      // 
      // btnSelectParameter
      // 
      this.btnSelectParameter.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
      this.btnSelectParameter.Location = new System.Drawing.Point(261, 7);
      this.btnSelectParameter.Name = "btnSelectParameter";
      this.btnSelectParameter.Size = new System.Drawing.Size(28, 23);
      this.btnSelectParameter.TabIndex = 8;
      this.btnSelectParameter.Text = "...";
      this.btnSelectParameter.UseVisualStyleBackColor = true;
      this.btnSelectParameter.Visible = false;
      this.btnSelectParameter.Click += new System.EventHandler(this.btnSelectParameter_Click);
      // 
      // tbParameterName
      // 
      this.tbParameterName.AcceptsReturn = true;
      this.tbParameterName.AcceptsTab = true;
      this.tbParameterName.ClearButtonVisible = true;
      this.tbParameterName.ClearOnBack = true;
      this.tbParameterName.EmptyText = "-vyberte parametr-";
      this.tbParameterName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.tbParameterName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.tbParameterName.LabelSpacing = 3;
      this.tbParameterName.LabelText = "";
      this.tbParameterName.Location = new System.Drawing.Point(37, 9);
      this.tbParameterName.Name = "tbParameterName";
      this.tbParameterName.ReadOnly = true;
      this.tbParameterName.Size = new System.Drawing.Size(218, 21);
      this.tbParameterName.TabIndex = 7;
      this.tbParameterName.Visible = false;
      this.tbParameterName.Cleared += new System.EventHandler(this.tbParameterName_Cleared);
      this.tbParameterName.Click += new System.EventHandler(this.tbParameterName_Click);
      this.tbParameterName.TextChanged += new System.EventHandler(this.tbParameterName_TextChanged);
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Location = new System.Drawing.Point(361, 9);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(86, 21);
      this.btnOK.TabIndex = 0;
      this.btnOK.Text = "ok";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // imageList
      // 
      this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
      this.imageList.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList.Images.SetKeyName(0, "Kopie - kostka_small_with_shadow.png");
      this.imageList.Images.SetKeyName(1, "sort_up.png");
      this.imageList.Images.SetKeyName(2, "sort_down.png");
      // 
      // columnName
      // 
      this.columnName.Width = 10;
      // 
      // columnDesc
      // 
      this.columnDesc.Width = 10;
      // 
      // gpClientArea
      // 
      this.gpClientArea.BackColor = System.Drawing.SystemColors.Control;
      this.gpClientArea.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
      this.gpClientArea.BackgroundImageEnabled = false;
      this.gpClientArea.ColorGradientEnd = System.Drawing.SystemColors.Window;
      this.gpClientArea.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.gpClientArea.Controls.Add(this.gpHelp);
      this.gpClientArea.Controls.Add(this.panel1);
      this.gpClientArea.Controls.Add(this.lvColumns);
      this.gpClientArea.Controls.Add(this.toolStrip1);
      this.gpClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gpClientArea.DoubleBufferedEnabled = true;
      this.gpClientArea.DrawBottomLine = true;
      this.gpClientArea.DrawGradient = true;
      this.gpClientArea.DrawLeftLine = true;
      this.gpClientArea.DrawRightLine = true;
      this.gpClientArea.DrawTopLine = false;
      this.gpClientArea.FrameBottomColor = System.Drawing.Color.Gray;
      this.gpClientArea.FrameLeftColor = System.Drawing.Color.Gray;
      this.gpClientArea.FrameRightColor = System.Drawing.Color.Gray;
      this.gpClientArea.FrameTopColor = System.Drawing.Color.Gray;
      this.gpClientArea.GradientAngle = 90F;
      this.gpClientArea.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
      this.gpClientArea.Image = null;
      this.gpClientArea.ImageXPos = 10;
      this.gpClientArea.ImageYPos = 18;
      this.gpClientArea.InnerMargin = new System.Windows.Forms.Padding(0);
      this.gpClientArea.Location = new System.Drawing.Point(3, 28);
      this.gpClientArea.Name = "gpClientArea";
      this.gpClientArea.Resizable = false;
      this.gpClientArea.Size = new System.Drawing.Size(536, 312);
      this.gpClientArea.TabIndex = 10;
      this.gpClientArea.TextMargin = new System.Windows.Forms.Padding(0);
      this.gpClientArea.ThemesEnabled = true;
      this.gpClientArea.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // gpHelp
      // 
      this.gpHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gpHelp.BackColor = System.Drawing.SystemColors.Control;
      this.gpHelp.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
      this.gpHelp.BackgroundImageEnabled = false;
      this.gpHelp.ColorGradientEnd = System.Drawing.SystemColors.Control;
      this.gpHelp.ColorGradientStart = System.Drawing.SystemColors.Window;
      this.gpHelp.Controls.Add(this.lblHelp);
      this.gpHelp.DoubleBufferedEnabled = true;
      this.gpHelp.DrawBottomLine = false;
      this.gpHelp.DrawGradient = true;
      this.gpHelp.DrawLeftLine = false;
      this.gpHelp.DrawRightLine = false;
      this.gpHelp.DrawTopLine = false;
      this.gpHelp.FrameBottomColor = System.Drawing.Color.Gray;
      this.gpHelp.FrameLeftColor = System.Drawing.Color.Gray;
      this.gpHelp.FrameRightColor = System.Drawing.Color.Gray;
      this.gpHelp.FrameTopColor = System.Drawing.Color.Gray;
      this.gpHelp.GradientAngle = 90F;
      this.gpHelp.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.gpHelp.Image = ((System.Drawing.Image)(resources.GetObject("gpHelp.Image")));
      this.gpHelp.ImageXPos = 6;
      this.gpHelp.ImageYPos = 4;
      this.gpHelp.InnerMargin = new System.Windows.Forms.Padding(0);
      this.gpHelp.Location = new System.Drawing.Point(375, 57);
      this.gpHelp.Name = "gpHelp";
      this.gpHelp.Resizable = false;
      this.gpHelp.Size = new System.Drawing.Size(160, 254);
      this.gpHelp.TabIndex = 13;
      this.gpHelp.TextMargin = new System.Windows.Forms.Padding(0);
      this.gpHelp.ThemesEnabled = true;
      this.gpHelp.VerticalStringAlignment = System.Drawing.StringAlignment.Near;
      // 
      // lblHelp
      // 
      this.lblHelp.BackColor = System.Drawing.Color.Transparent;
      this.lblHelp.Dock = System.Windows.Forms.DockStyle.Right;
      this.lblHelp.Location = new System.Drawing.Point(42, 0);
      this.lblHelp.Name = "lblHelp";
      this.lblHelp.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
      this.lblHelp.Size = new System.Drawing.Size(118, 254);
      this.lblHelp.TabIndex = 0;
      this.lblHelp.Text = "Help text";
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.BackColor = System.Drawing.SystemColors.Window;
      this.panel1.Controls.Add(this.lblGroup);
      this.panel1.Location = new System.Drawing.Point(1, 25);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(533, 33);
      this.panel1.TabIndex = 1;
      this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
      this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
      // 
      // lblGroup
      // 
      this.lblGroup.AutoSize = true;
      this.lblGroup.BackColor = System.Drawing.Color.Transparent;
      this.lblGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblGroup.Location = new System.Drawing.Point(7, 7);
      this.lblGroup.Name = "lblGroup";
      this.lblGroup.Size = new System.Drawing.Size(19, 13);
      this.lblGroup.TabIndex = 0;
      this.lblGroup.Text = "...";
      // 
      // lvColumns
      // 
      this.lvColumns.AllowDrop = true;
      this.lvColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lvColumns.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.lvColumns.CheckBoxes = true;
      this.lvColumns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
      this.lvColumns.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.lvColumns.HideSelection = false;
      this.lvColumns.Location = new System.Drawing.Point(1, 57);
      this.lvColumns.MultiSelect = false;
      this.lvColumns.Name = "lvColumns";
      this.lvColumns.ShowGroups = false;
      this.lvColumns.ShowItemToolTips = true;
      this.lvColumns.Size = new System.Drawing.Size(374, 254);
      this.lvColumns.SmallImageList = this.imageList;
      this.lvColumns.TabIndex = 2;
      this.lvColumns.UseCompatibleStateImageBehavior = false;
      this.lvColumns.View = System.Windows.Forms.View.Details;
      this.lvColumns.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvColumns_ItemCheck);
      this.lvColumns.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvColumns_ItemDrag);
      this.lvColumns.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvColumns_ItemSelectionChanged);
      this.lvColumns.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvColumns_DragDrop);
      this.lvColumns.DragOver += new System.Windows.Forms.DragEventHandler(this.lvColumns_DragOver);
      this.lvColumns.Resize += new System.EventHandler(this.lvColumns_Resize);
      // 
      // toolStrip1
      // 
      this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.toolStrip1.AutoSize = false;
      this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
      this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsUp,
            this.toolStripSeparator1,
            this.tsDown,
            this.toolStripSeparator2,
            this.tsReset});
      this.toolStrip1.Location = new System.Drawing.Point(1, 0);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(534, 25);
      this.toolStrip1.TabIndex = 12;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // tsUp
      // 
      this.tsUp.Enabled = false;
      this.tsUp.Image = ((System.Drawing.Image)(resources.GetObject("tsUp.Image")));
      this.tsUp.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsUp.Name = "tsUp";
      this.tsUp.Size = new System.Drawing.Size(47, 22);
      this.tsUp.Text = "sort";
      this.tsUp.Click += new System.EventHandler(this.tsUp_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // tsDown
      // 
      this.tsDown.Enabled = false;
      this.tsDown.Image = ((System.Drawing.Image)(resources.GetObject("tsDown.Image")));
      this.tsDown.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsDown.Name = "tsDown";
      this.tsDown.Size = new System.Drawing.Size(47, 22);
      this.tsDown.Text = "sort";
      this.tsDown.Click += new System.EventHandler(this.tsDown_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
      // 
      // tsReset
      // 
      this.tsReset.Image = ((System.Drawing.Image)(resources.GetObject("tsReset.Image")));
      this.tsReset.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsReset.Name = "tsReset";
      this.tsReset.Size = new System.Drawing.Size(52, 22);
      this.tsReset.Text = "reset";
      this.tsReset.Click += new System.EventHandler(this.tsReset_Click);
      // 
      // tpHeader
      // 
      this.tpHeader.BackColor = System.Drawing.SystemColors.ControlDark;
      this.tpHeader.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
      this.tpHeader.BackgroundImageEnabled = false;
      this.tpHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.tpHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
      this.tpHeader.Dock = System.Windows.Forms.DockStyle.Top;
      this.tpHeader.DoubleBufferedEnabled = true;
      this.tpHeader.DrawBottomLine = true;
      this.tpHeader.DrawGradient = false;
      this.tpHeader.DrawLeftLine = true;
      this.tpHeader.DrawRightLine = true;
      this.tpHeader.DrawTopLine = true;
      this.tpHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tpHeader.ForeColor = System.Drawing.Color.White;
      this.tpHeader.FrameBottomColor = System.Drawing.Color.Gray;
      this.tpHeader.FrameLeftColor = System.Drawing.Color.Gray;
      this.tpHeader.FrameRightColor = System.Drawing.Color.Gray;
      this.tpHeader.FrameTopColor = System.Drawing.Color.Gray;
      this.tpHeader.GradientAngle = 90F;
      this.tpHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.tpHeader.Image = null;
      this.tpHeader.ImageXPos = 4;
      this.tpHeader.ImageYPos = 3;
      this.tpHeader.InnerMargin = new System.Windows.Forms.Padding(0);
      this.tpHeader.Location = new System.Drawing.Point(3, 3);
      this.tpHeader.Name = "tpHeader";
      this.tpHeader.Resizable = false;
      this.tpHeader.Size = new System.Drawing.Size(536, 25);
      this.tpHeader.TabIndex = 8;
      this.tpHeader.Text = "avThickPanel1";
      this.tpHeader.TextMargin = new System.Windows.Forms.Padding(0);
      this.tpHeader.ThemesEnabled = true;
      this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // leValueName
      // 
      this.leValueName.AcceptsReturn = true;
      this.leValueName.AcceptsTab = true;
      this.leValueName.ClearButtonVisible = false;
      this.leValueName.ClearOnBack = false;
      this.leValueName.EmptyText = "";
      this.leValueName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.leValueName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
      this.leValueName.LabelSpacing = 3;
      this.leValueName.LabelText = "Název pole:";
      this.leValueName.Location = new System.Drawing.Point(97, 9);
      this.leValueName.Name = "leValueName";
      this.leValueName.Size = new System.Drawing.Size(192, 21);
      this.leValueName.TabIndex = 10;
      this.leValueName.Visible = false;
      this.leValueName.TextChanged += new System.EventHandler(this.leValueName_TextChanged);
      // 
      // GridDefinitionEditorForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(542, 375);
      this.Controls.Add(this.gpClientArea);
      this.Controls.Add(this.btnPanel);
      this.Controls.Add(this.tpHeader);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimumSize = new System.Drawing.Size(550, 400);
      this.Name = "GridDefinitionEditorForm";
      this.Padding = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "Editor";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GridDefinitionEditorForm_FormClosed);
      this.Load += new System.EventHandler(this.GridDefinitionEditorForm_Load);
      this.Shown += new System.EventHandler(this.GridDefinitionEditorForm_Shown);
      this.btnPanel.ResumeLayout(false);
      this.btnPanel.PerformLayout();
      this.gpClientArea.ResumeLayout(false);
      this.gpHelp.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private Button btnCancel;
    private Panel btnPanel;
    private Button btnOK;
    private ImageList imageList;
    private ColumnHeader columnName;
    private ColumnHeader columnDesc;
    private AVGradientPanel gpClientArea;
    private AVGradientPanel gpHelp;
    private Panel panel1;
    private Label lblGroup;
    private ListView lvColumns;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader2;
    private ToolStrip toolStrip1;
    private ToolStripButton tsUp;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton tsDown;
    private AVThickPanel tpHeader;
    private ToolStripButton tsReset;
    private ToolStripSeparator toolStripSeparator2;
    private Label lblHelp;
    private Button btnSelectParameter;
    private AVLabeledEdit tbParameterName;
    private AVLabeledEdit leValueName;
  }
}
