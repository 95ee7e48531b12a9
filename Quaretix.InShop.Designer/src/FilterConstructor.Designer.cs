namespace Quaretix.InShop.Designer
{
    partial class FilterConstructor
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterConstructor));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.pnlSettingsContainer = new System.Windows.Forms.Panel();
            this.tpConstraint = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pnlFilterSchema = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.tpFilterSchema = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.lbFields = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedListBox();
            this.tpFields = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.panel6 = new System.Windows.Forms.Panel();
            this.lbOperators = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedListBox();
            this.tpOperator = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.ilImages = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel10.SuspendLayout();
            this.pnlSettings.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel9);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 372);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(632, 79);
            this.panel1.TabIndex = 0;
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel9.Controls.Add(this.panel10);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(0, 0);
            this.panel9.Name = "panel9";
            this.panel9.Padding = new System.Windows.Forms.Padding(1);
            this.panel9.Size = new System.Drawing.Size(632, 79);
            this.panel9.TabIndex = 1;
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.SystemColors.Window;
            this.panel10.Controls.Add(this.pnlSettings);
            this.panel10.Controls.Add(this.tpConstraint);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel10.Location = new System.Drawing.Point(1, 1);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(630, 77);
            this.panel10.TabIndex = 0;
            // 
            // pnlSettings
            // 
            this.pnlSettings.Controls.Add(this.pnlSettingsContainer);
            this.pnlSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSettings.Location = new System.Drawing.Point(0, 19);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.Padding = new System.Windows.Forms.Padding(15);
            this.pnlSettings.Size = new System.Drawing.Size(630, 58);
            this.pnlSettings.TabIndex = 2;
            this.pnlSettings.Resize += new System.EventHandler(this.pnlSettings_Resize);
            this.pnlSettings.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSettings_Paint);
            // 
            // pnlSettingsContainer
            // 
            this.pnlSettingsContainer.BackColor = System.Drawing.Color.Transparent;
            this.pnlSettingsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSettingsContainer.Location = new System.Drawing.Point(15, 15);
            this.pnlSettingsContainer.Name = "pnlSettingsContainer";
            this.pnlSettingsContainer.Size = new System.Drawing.Size(600, 28);
            this.pnlSettingsContainer.TabIndex = 0;
            // 
            // tpConstraint
            // 
            this.tpConstraint.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpConstraint.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpConstraint.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpConstraint.DrawBottomLine = true;
            this.tpConstraint.DrawGradient = true;
            this.tpConstraint.DrawLeftLine = false;
            this.tpConstraint.DrawRightLine = false;
            this.tpConstraint.DrawTopLine = false;
            this.tpConstraint.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpConstraint.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpConstraint.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpConstraint.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpConstraint.GradientAngle = 90F;
            this.tpConstraint.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpConstraint.Image = null;
            this.tpConstraint.ImageXPos = 4;
            this.tpConstraint.ImageYPos = 3;
            this.tpConstraint.Location = new System.Drawing.Point(0, 0);
            this.tpConstraint.Name = "tpConstraint";
            this.tpConstraint.Size = new System.Drawing.Size(630, 19);
            this.tpConstraint.TabIndex = 1;
            this.tpConstraint.Text = " Omezujici podminka";
            this.tpConstraint.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.splitter2);
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(632, 369);
            this.panel2.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(1);
            this.panel3.Size = new System.Drawing.Size(439, 369);
            this.panel3.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.SystemColors.Window;
            this.panel4.Controls.Add(this.pnlFilterSchema);
            this.panel4.Controls.Add(this.tpFilterSchema);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(1, 1);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(437, 367);
            this.panel4.TabIndex = 0;
            // 
            // pnlFilterSchema
            // 
            this.pnlFilterSchema.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFilterSchema.Location = new System.Drawing.Point(0, 19);
            this.pnlFilterSchema.Name = "pnlFilterSchema";
            this.pnlFilterSchema.Padding = new System.Windows.Forms.Padding(10);
            this.pnlFilterSchema.Size = new System.Drawing.Size(437, 348);
            this.pnlFilterSchema.TabIndex = 2;
            // 
            // tpFilterSchema
            // 
            this.tpFilterSchema.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpFilterSchema.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpFilterSchema.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpFilterSchema.DrawBottomLine = true;
            this.tpFilterSchema.DrawGradient = true;
            this.tpFilterSchema.DrawLeftLine = false;
            this.tpFilterSchema.DrawRightLine = false;
            this.tpFilterSchema.DrawTopLine = false;
            this.tpFilterSchema.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpFilterSchema.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpFilterSchema.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpFilterSchema.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpFilterSchema.GradientAngle = 90F;
            this.tpFilterSchema.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpFilterSchema.Image = null;
            this.tpFilterSchema.ImageXPos = 4;
            this.tpFilterSchema.ImageYPos = 3;
            this.tpFilterSchema.Location = new System.Drawing.Point(0, 0);
            this.tpFilterSchema.Name = "tpFilterSchema";
            this.tpFilterSchema.Size = new System.Drawing.Size(437, 19);
            this.tpFilterSchema.TabIndex = 1;
            this.tpFilterSchema.Text = " Blokove schema filtru";
            this.tpFilterSchema.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // splitter2
            // 
            this.splitter2.BackColor = System.Drawing.SystemColors.Window;
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter2.Location = new System.Drawing.Point(439, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 369);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.SystemColors.Control;
            this.panel5.Controls.Add(this.panel12);
            this.panel5.Controls.Add(this.splitter3);
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel5.Location = new System.Drawing.Point(442, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(190, 369);
            this.panel5.TabIndex = 2;
            // 
            // panel12
            // 
            this.panel12.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel12.Controls.Add(this.lbFields);
            this.panel12.Controls.Add(this.tpFields);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel12.Location = new System.Drawing.Point(0, 0);
            this.panel12.Name = "panel12";
            this.panel12.Padding = new System.Windows.Forms.Padding(1);
            this.panel12.Size = new System.Drawing.Size(190, 199);
            this.panel12.TabIndex = 1;
            // 
            // lbFields
            // 
            this.lbFields.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbFields.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbFields.FormattingEnabled = true;
            this.lbFields.IntegralHeight = false;
            this.lbFields.ItemHeight = 40;
            this.lbFields.Location = new System.Drawing.Point(1, 20);
            this.lbFields.Name = "lbFields";
            this.lbFields.Size = new System.Drawing.Size(188, 178);
            this.lbFields.TabIndex = 7;
            this.lbFields.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbFields_DrawItem);
            this.lbFields.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbFields_MouseUp);
            this.lbFields.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbFields_MouseDown);
            // 
            // tpFields
            // 
            this.tpFields.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpFields.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpFields.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpFields.DrawBottomLine = true;
            this.tpFields.DrawGradient = true;
            this.tpFields.DrawLeftLine = false;
            this.tpFields.DrawRightLine = false;
            this.tpFields.DrawTopLine = false;
            this.tpFields.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpFields.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpFields.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpFields.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpFields.GradientAngle = 90F;
            this.tpFields.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpFields.Image = null;
            this.tpFields.ImageXPos = 4;
            this.tpFields.ImageYPos = 3;
            this.tpFields.Location = new System.Drawing.Point(1, 1);
            this.tpFields.Name = "tpFields";
            this.tpFields.Size = new System.Drawing.Size(188, 19);
            this.tpFields.TabIndex = 6;
            this.tpFields.Text = " Dostupna pole pro filtr";
            this.tpFields.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // splitter3
            // 
            this.splitter3.BackColor = System.Drawing.SystemColors.Window;
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter3.Location = new System.Drawing.Point(0, 199);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(190, 3);
            this.splitter3.TabIndex = 2;
            this.splitter3.TabStop = false;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel6.Controls.Add(this.lbOperators);
            this.panel6.Controls.Add(this.tpOperator);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(0, 202);
            this.panel6.Name = "panel6";
            this.panel6.Padding = new System.Windows.Forms.Padding(1);
            this.panel6.Size = new System.Drawing.Size(190, 167);
            this.panel6.TabIndex = 0;
            // 
            // lbOperators
            // 
            this.lbOperators.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbOperators.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbOperators.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbOperators.FormattingEnabled = true;
            this.lbOperators.IntegralHeight = false;
            this.lbOperators.ItemHeight = 40;
            this.lbOperators.Location = new System.Drawing.Point(1, 20);
            this.lbOperators.Name = "lbOperators";
            this.lbOperators.Size = new System.Drawing.Size(188, 146);
            this.lbOperators.TabIndex = 12;
            this.lbOperators.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbOperators_DrawItem);
            this.lbOperators.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbOperators_MouseUp);
            this.lbOperators.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbOperators_MouseDown);
            // 
            // tpOperator
            // 
            this.tpOperator.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpOperator.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpOperator.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpOperator.DrawBottomLine = true;
            this.tpOperator.DrawGradient = true;
            this.tpOperator.DrawLeftLine = false;
            this.tpOperator.DrawRightLine = false;
            this.tpOperator.DrawTopLine = false;
            this.tpOperator.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpOperator.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpOperator.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpOperator.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpOperator.GradientAngle = 90F;
            this.tpOperator.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpOperator.Image = null;
            this.tpOperator.ImageXPos = 4;
            this.tpOperator.ImageYPos = 3;
            this.tpOperator.Location = new System.Drawing.Point(1, 1);
            this.tpOperator.Name = "tpOperator";
            this.tpOperator.Size = new System.Drawing.Size(188, 19);
            this.tpOperator.TabIndex = 11;
            this.tpOperator.Text = " Operatory";
            this.tpOperator.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.Window;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 369);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(632, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // ilImages
            // 
            this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
            this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
            this.ilImages.Images.SetKeyName(0, "_filter.png");
            this.ilImages.Images.SetKeyName(1, "_filter_root.png");
            this.ilImages.Images.SetKeyName(2, "_filter_condition.png");
            // 
            // FilterConstructor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "FilterConstructor";
            this.Size = new System.Drawing.Size(632, 451);
            this.panel1.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.pnlSettings.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Splitter splitter1;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlFilterSchema;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpFilterSchema;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel pnlSettings;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpConstraint;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel12;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedListBox lbFields;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpFields;
        private System.Windows.Forms.Splitter splitter3;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedListBox lbOperators;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpOperator;
        private System.Windows.Forms.ImageList ilImages;
        private System.Windows.Forms.Panel pnlSettingsContainer;
    }
}
