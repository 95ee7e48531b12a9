/*
 * Builds the editor's layout. A scrolling pnlGradientBase docked to fill the control holds
 * panelColor1 (start color, transparency, position, color code and add-stop button), panelColor2
 * (the same for the end color), previewPanel, the orientation combo with its angle box, and the
 * fallback-color and repeat combos. The item order of cbRepeat, cbOrientation and cbFallBackColor
 * is what the index mappings in the main file assume. numColorPosition2 starts at 100 and shares
 * numColorPosition1's ValueChanged handler. numAngle accepts -360 to 360.
 */
namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents {
    partial class BackgroundGradientControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Disposes the components container from InitializeComponent, which owns the tooltip
            // and the numeric boxes.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlGradientBase = new System.Windows.Forms.Panel();
            this.cbRepeat = new System.Windows.Forms.ComboBox();
            this.cbFallBackColor = new System.Windows.Forms.ComboBox();
            this.cbOrientation = new System.Windows.Forms.ComboBox();
            this.previewPanel = new System.Windows.Forms.Panel();
            this.lblRepeat = new System.Windows.Forms.Label();
            this.lblFallBackColor = new System.Windows.Forms.Label();
            this.panelColor1 = new System.Windows.Forms.Panel();
            this.lblStartinPointPosition = new System.Windows.Forms.Label();
            this.btnRemoveCustom1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lblTransparency1 = new System.Windows.Forms.Label();
            this.btnSelectColor1 = new System.Windows.Forms.Button();
            this.cbColors1 = new Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.ColorCombo();
            this.lblSelectColor1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.lblColorCode1 = new System.Windows.Forms.Label();
            this.tbColorCode1 = new System.Windows.Forms.MaskedTextBox();
            this.panelColor2 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.lblEndingPointPosition = new System.Windows.Forms.Label();
            this.btnRemoveCustom2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTransparency2 = new System.Windows.Forms.Label();
            this.lblColorCode2 = new System.Windows.Forms.Label();
            this.btnSelectColor2 = new System.Windows.Forms.Button();
            this.cbColors2 = new Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.ColorCombo();
            this.tbColorCode2 = new System.Windows.Forms.MaskedTextBox();
            this.lblSelectColor2 = new System.Windows.Forms.Label();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.numAngle = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.btnAddColorStop = new Quaretix.InShop.Designer.GUI.Components.PKHoverButton();
            this.numColorPosition1 = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.numTransparency1 = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.numColorPosition2 = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.numTransparency2 = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.pnlGradientBase.SuspendLayout();
            this.panelColor1.SuspendLayout();
            this.panelColor2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColorPosition1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColorPosition2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency2)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlGradientBase
            // 
            this.pnlGradientBase.AutoScroll = true;
            this.pnlGradientBase.Controls.Add(this.cbRepeat);
            this.pnlGradientBase.Controls.Add(this.cbFallBackColor);
            this.pnlGradientBase.Controls.Add(this.numAngle);
            this.pnlGradientBase.Controls.Add(this.cbOrientation);
            this.pnlGradientBase.Controls.Add(this.previewPanel);
            this.pnlGradientBase.Controls.Add(this.lblRepeat);
            this.pnlGradientBase.Controls.Add(this.lblFallBackColor);
            this.pnlGradientBase.Controls.Add(this.panelColor1);
            this.pnlGradientBase.Controls.Add(this.panelColor2);
            this.pnlGradientBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGradientBase.Location = new System.Drawing.Point(0, 0);
            this.pnlGradientBase.Name = "pnlGradientBase";
            this.pnlGradientBase.Size = new System.Drawing.Size(546, 173);
            this.pnlGradientBase.TabIndex = 15;
            // 
            // cbRepeat
            // 
            this.cbRepeat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRepeat.FormattingEnabled = true;
            this.cbRepeat.Items.AddRange(new object[] {
            "repeat",
            "repeat-x",
            "repeat-y",
            "no-repeat",
            "inherit"});
            this.cbRepeat.Location = new System.Drawing.Point(359, 146);
            this.cbRepeat.Name = "cbRepeat";
            this.cbRepeat.Size = new System.Drawing.Size(178, 21);
            this.cbRepeat.TabIndex = 19;
            this.cbRepeat.SelectedIndexChanged += new System.EventHandler(this.cbRepeat_SelectedIndexChanged);
            // 
            // cbFallBackColor
            // 
            this.cbFallBackColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFallBackColor.FormattingEnabled = true;
            this.cbFallBackColor.Items.AddRange(new object[] {
            "starting",
            "ending",
            "solid"});
            this.cbFallBackColor.Location = new System.Drawing.Point(110, 146);
            this.cbFallBackColor.Name = "cbFallBackColor";
            this.cbFallBackColor.Size = new System.Drawing.Size(121, 21);
            this.cbFallBackColor.TabIndex = 4;
            this.cbFallBackColor.SelectedIndexChanged += new System.EventHandler(this.cbFallBackColor_SelectedIndexChanged);
            // 
            // cbOrientation
            // 
            this.cbOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrientation.FormattingEnabled = true;
            this.cbOrientation.Items.AddRange(new object[] {
            "to down",
            "to up",
            "to right",
            "to left",
            "to down left",
            "to down right",
            "to up left",
            "to up right",
            "custom angle"});
            this.cbOrientation.Location = new System.Drawing.Point(359, 123);
            this.cbOrientation.Name = "cbOrientation";
            this.cbOrientation.Size = new System.Drawing.Size(178, 21);
            this.cbOrientation.TabIndex = 2;
            this.cbOrientation.SelectedIndexChanged += new System.EventHandler(this.cbOrientation_SelectedIndexChanged);
            // 
            // previewPanel
            // 
            this.previewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.previewPanel.Location = new System.Drawing.Point(359, 8);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(178, 110);
            this.previewPanel.TabIndex = 18;
            this.previewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.previewPanel_Paint);
            // 
            // lblRepeat
            // 
            this.lblRepeat.AutoSize = true;
            this.lblRepeat.Location = new System.Drawing.Point(283, 149);
            this.lblRepeat.Name = "lblRepeat";
            this.lblRepeat.Size = new System.Drawing.Size(64, 13);
            this.lblRepeat.TabIndex = 8;
            this.lblRepeat.Text = "Opakování:";
            // 
            // lblFallBackColor
            // 
            this.lblFallBackColor.AutoSize = true;
            this.lblFallBackColor.Location = new System.Drawing.Point(6, 149);
            this.lblFallBackColor.Name = "lblFallBackColor";
            this.lblFallBackColor.Size = new System.Drawing.Size(69, 13);
            this.lblFallBackColor.TabIndex = 8;
            this.lblFallBackColor.Text = "Jistící barva:";
            // 
            // panelColor1
            // 
            this.panelColor1.BackColor = System.Drawing.Color.Transparent;
            this.panelColor1.Controls.Add(this.btnAddColorStop);
            this.panelColor1.Controls.Add(this.numColorPosition1);
            this.panelColor1.Controls.Add(this.lblStartinPointPosition);
            this.panelColor1.Controls.Add(this.btnRemoveCustom1);
            this.panelColor1.Controls.Add(this.label2);
            this.panelColor1.Controls.Add(this.numTransparency1);
            this.panelColor1.Controls.Add(this.lblTransparency1);
            this.panelColor1.Controls.Add(this.btnSelectColor1);
            this.panelColor1.Controls.Add(this.cbColors1);
            this.panelColor1.Controls.Add(this.lblSelectColor1);
            this.panelColor1.Controls.Add(this.label6);
            this.panelColor1.Controls.Add(this.lblLine);
            this.panelColor1.Controls.Add(this.lblColorCode1);
            this.panelColor1.Controls.Add(this.tbColorCode1);
            this.panelColor1.Location = new System.Drawing.Point(3, 3);
            this.panelColor1.Name = "panelColor1";
            this.panelColor1.Size = new System.Drawing.Size(351, 75);
            this.panelColor1.TabIndex = 0;
            this.panelColor1.Click += new System.EventHandler(this.panelColor1_Click);
            this.panelColor1.Enter += new System.EventHandler(this.panelColor1_Enter);
            this.panelColor1.Leave += new System.EventHandler(this.panelColor1_Leave);
            this.panelColor1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelColor1_MouseClick);
            this.panelColor1.MouseLeave += new System.EventHandler(this.panelColor1_MouseLeave);
            this.panelColor1.MouseHover += new System.EventHandler(this.panelColor1_MouseHover);
            // 
            // lblStartinPointPosition
            // 
            this.lblStartinPointPosition.AutoSize = true;
            this.lblStartinPointPosition.Location = new System.Drawing.Point(261, 7);
            this.lblStartinPointPosition.Name = "lblStartinPointPosition";
            this.lblStartinPointPosition.Size = new System.Drawing.Size(39, 13);
            this.lblStartinPointPosition.TabIndex = 14;
            this.lblStartinPointPosition.Text = "Pozice";
            // 
            // btnRemoveCustom1
            // 
            this.btnRemoveCustom1.Location = new System.Drawing.Point(167, 23);
            this.btnRemoveCustom1.Name = "btnRemoveCustom1";
            this.btnRemoveCustom1.Size = new System.Drawing.Size(22, 21);
            this.btnRemoveCustom1.TabIndex = 2;
            this.btnRemoveCustom1.Text = "×";
            this.btnRemoveCustom1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(244, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "%";
            // 
            // lblTransparency1
            // 
            this.lblTransparency1.AutoSize = true;
            this.lblTransparency1.Location = new System.Drawing.Point(192, 7);
            this.lblTransparency1.Name = "lblTransparency1";
            this.lblTransparency1.Size = new System.Drawing.Size(63, 13);
            this.lblTransparency1.TabIndex = 9;
            this.lblTransparency1.Text = "Průhlednost";
            // 
            // btnSelectColor1
            // 
            this.btnSelectColor1.Location = new System.Drawing.Point(144, 23);
            this.btnSelectColor1.Name = "btnSelectColor1";
            this.btnSelectColor1.Size = new System.Drawing.Size(22, 21);
            this.btnSelectColor1.TabIndex = 1;
            this.btnSelectColor1.Text = "…";
            this.btnSelectColor1.UseVisualStyleBackColor = true;
            // 
            // cbColors1
            // 
            this.cbColors1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbColors1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColors1.FormattingEnabled = true;
            this.cbColors1.Location = new System.Drawing.Point(6, 23);
            this.cbColors1.Name = "cbColors1";
            this.cbColors1.Size = new System.Drawing.Size(137, 21);
            this.cbColors1.TabIndex = 0;
            this.cbColors1.MouseHover += new System.EventHandler(this.cbColors1_MouseHover);
            // 
            // lblSelectColor1
            // 
            this.lblSelectColor1.AutoSize = true;
            this.lblSelectColor1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSelectColor1.Location = new System.Drawing.Point(3, 7);
            this.lblSelectColor1.Name = "lblSelectColor1";
            this.lblSelectColor1.Size = new System.Drawing.Size(102, 13);
            this.lblSelectColor1.TabIndex = 4;
            this.lblSelectColor1.Text = "Počáteční barva";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(314, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(15, 13);
            this.label6.TabIndex = 16;
            this.label6.Text = "%";
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLine.Location = new System.Drawing.Point(3, 63);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(350, 2);
            this.lblLine.TabIndex = 9;
            this.lblLine.Text = " ";
            // 
            // lblColorCode1
            // 
            this.lblColorCode1.AutoSize = true;
            this.lblColorCode1.BackColor = System.Drawing.Color.Transparent;
            this.lblColorCode1.Location = new System.Drawing.Point(6, 48);
            this.lblColorCode1.Name = "lblColorCode1";
            this.lblColorCode1.Size = new System.Drawing.Size(55, 13);
            this.lblColorCode1.TabIndex = 8;
            this.lblColorCode1.Text = "Kód barvy";
            this.lblColorCode1.Visible = false;
            // 
            // tbColorCode1
            // 
            this.tbColorCode1.AsciiOnly = true;
            this.tbColorCode1.BackColor = System.Drawing.SystemColors.Info;
            this.tbColorCode1.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.tbColorCode1.Location = new System.Drawing.Point(84, 41);
            this.tbColorCode1.Mask = "\\#AAAAAA";
            this.tbColorCode1.Name = "tbColorCode1";
            this.tbColorCode1.Size = new System.Drawing.Size(82, 20);
            this.tbColorCode1.TabIndex = 5;
            this.tbColorCode1.Visible = false;
            this.tbColorCode1.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.tbColorCode1_MaskInputRejected);
            // 
            // panelColor2
            // 
            this.panelColor2.Controls.Add(this.label8);
            this.panelColor2.Controls.Add(this.numColorPosition2);
            this.panelColor2.Controls.Add(this.lblEndingPointPosition);
            this.panelColor2.Controls.Add(this.btnRemoveCustom2);
            this.panelColor2.Controls.Add(this.label1);
            this.panelColor2.Controls.Add(this.numTransparency2);
            this.panelColor2.Controls.Add(this.lblTransparency2);
            this.panelColor2.Controls.Add(this.lblColorCode2);
            this.panelColor2.Controls.Add(this.btnSelectColor2);
            this.panelColor2.Controls.Add(this.cbColors2);
            this.panelColor2.Controls.Add(this.tbColorCode2);
            this.panelColor2.Controls.Add(this.lblSelectColor2);
            this.panelColor2.Location = new System.Drawing.Point(3, 78);
            this.panelColor2.Name = "panelColor2";
            this.panelColor2.Size = new System.Drawing.Size(351, 61);
            this.panelColor2.TabIndex = 1;
            this.panelColor2.Click += new System.EventHandler(this.panelColor2_Click);
            this.panelColor2.Enter += new System.EventHandler(this.panelColor2_Enter);
            this.panelColor2.Leave += new System.EventHandler(this.panelColor2_Leave);
            this.panelColor2.MouseLeave += new System.EventHandler(this.panelColor2_MouseLeave);
            this.panelColor2.MouseHover += new System.EventHandler(this.panelColor2_MouseHover);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(313, 17);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(15, 13);
            this.label8.TabIndex = 19;
            this.label8.Text = "%";
            // 
            // lblEndingPointPosition
            // 
            this.lblEndingPointPosition.AutoSize = true;
            this.lblEndingPointPosition.Location = new System.Drawing.Point(261, 6);
            this.lblEndingPointPosition.Name = "lblEndingPointPosition";
            this.lblEndingPointPosition.Size = new System.Drawing.Size(42, 13);
            this.lblEndingPointPosition.TabIndex = 17;
            this.lblEndingPointPosition.Text = "Pozice:";
            this.lblEndingPointPosition.Visible = false;
            // 
            // btnRemoveCustom2
            // 
            this.btnRemoveCustom2.Location = new System.Drawing.Point(167, 15);
            this.btnRemoveCustom2.Name = "btnRemoveCustom2";
            this.btnRemoveCustom2.Size = new System.Drawing.Size(22, 21);
            this.btnRemoveCustom2.TabIndex = 2;
            this.btnRemoveCustom2.Text = "×";
            this.btnRemoveCustom2.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(244, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(15, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "%";
            // 
            // lblTransparency2
            // 
            this.lblTransparency2.AutoSize = true;
            this.lblTransparency2.Location = new System.Drawing.Point(192, 6);
            this.lblTransparency2.Name = "lblTransparency2";
            this.lblTransparency2.Size = new System.Drawing.Size(63, 13);
            this.lblTransparency2.TabIndex = 9;
            this.lblTransparency2.Text = "Průhlednost";
            this.lblTransparency2.Visible = false;
            // 
            // lblColorCode2
            // 
            this.lblColorCode2.AutoSize = true;
            this.lblColorCode2.Location = new System.Drawing.Point(6, 39);
            this.lblColorCode2.Name = "lblColorCode2";
            this.lblColorCode2.Size = new System.Drawing.Size(55, 13);
            this.lblColorCode2.TabIndex = 8;
            this.lblColorCode2.Text = "Kód barvy";
            this.lblColorCode2.Visible = false;
            // 
            // btnSelectColor2
            // 
            this.btnSelectColor2.Location = new System.Drawing.Point(144, 15);
            this.btnSelectColor2.Name = "btnSelectColor2";
            this.btnSelectColor2.Size = new System.Drawing.Size(22, 21);
            this.btnSelectColor2.TabIndex = 1;
            this.btnSelectColor2.Text = "…";
            this.btnSelectColor2.UseVisualStyleBackColor = true;
            // 
            // cbColors2
            // 
            this.cbColors2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbColors2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColors2.FormattingEnabled = true;
            this.cbColors2.Location = new System.Drawing.Point(6, 16);
            this.cbColors2.Name = "cbColors2";
            this.cbColors2.Size = new System.Drawing.Size(137, 21);
            this.cbColors2.TabIndex = 0;
            this.cbColors2.MouseHover += new System.EventHandler(this.cbColors2_MouseHover);
            // 
            // tbColorCode2
            // 
            this.tbColorCode2.AsciiOnly = true;
            this.tbColorCode2.BackColor = System.Drawing.SystemColors.Info;
            this.tbColorCode2.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.tbColorCode2.Location = new System.Drawing.Point(84, 36);
            this.tbColorCode2.Mask = "\\#AAAAAA";
            this.tbColorCode2.Name = "tbColorCode2";
            this.tbColorCode2.Size = new System.Drawing.Size(82, 20);
            this.tbColorCode2.TabIndex = 5;
            this.tbColorCode2.Visible = false;
            // 
            // lblSelectColor2
            // 
            this.lblSelectColor2.AutoSize = true;
            this.lblSelectColor2.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectColor2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSelectColor2.Location = new System.Drawing.Point(3, 1);
            this.lblSelectColor2.Name = "lblSelectColor2";
            this.lblSelectColor2.Size = new System.Drawing.Size(93, 13);
            this.lblSelectColor2.TabIndex = 4;
            this.lblSelectColor2.Text = "Koncová barva";
            this.lblSelectColor2.Click += new System.EventHandler(this.lblSelectColor2_Click);
            // 
            // colorDialog
            // 
            this.colorDialog.FullOpen = true;
            // 
            // numAngle
            // 
            this.numAngle.Location = new System.Drawing.Point(482, 124);
            this.numAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numAngle.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numAngle.Name = "numAngle";
            this.numAngle.Size = new System.Drawing.Size(55, 20);
            this.numAngle.TabIndex = 3;
            this.numAngle.ValueChanged += new System.EventHandler(this.numAngle_ValueChanged);
            this.numAngle.Move += new System.EventHandler(this.numAngle_Move);
            // 
            // btnAddColorStop
            // 
            this.btnAddColorStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddColorStop.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Properties.Resources.btn_add_color_20x20;
            this.btnAddColorStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAddColorStop.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnAddColorStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnAddColorStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddColorStop.Location = new System.Drawing.Point(321, 46);
            this.btnAddColorStop.Name = "btnAddColorStop";
            this.btnAddColorStop.Size = new System.Drawing.Size(28, 28);
            this.btnAddColorStop.TabIndex = 6;
            this.btnAddColorStop.UseVisualStyleBackColor = true;
            this.btnAddColorStop.Visible = false;
            this.btnAddColorStop.Click += new System.EventHandler(this.btnAddColorStop_Click);
            // 
            // numColorPosition1
            // 
            this.numColorPosition1.Location = new System.Drawing.Point(264, 23);
            this.numColorPosition1.Name = "numColorPosition1";
            this.numColorPosition1.Size = new System.Drawing.Size(47, 20);
            this.numColorPosition1.TabIndex = 4;
            this.numColorPosition1.ValueChanged += new System.EventHandler(this.numColorPosition1_ValueChanged);
            // 
            // numTransparency1
            // 
            this.numTransparency1.Location = new System.Drawing.Point(195, 24);
            this.numTransparency1.Name = "numTransparency1";
            this.numTransparency1.Size = new System.Drawing.Size(47, 20);
            this.numTransparency1.TabIndex = 3;
            // 
            // numColorPosition2
            // 
            this.numColorPosition2.Location = new System.Drawing.Point(264, 15);
            this.numColorPosition2.Name = "numColorPosition2";
            this.numColorPosition2.Size = new System.Drawing.Size(47, 20);
            this.numColorPosition2.TabIndex = 4;
            this.numColorPosition2.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numColorPosition2.ValueChanged += new System.EventHandler(this.numColorPosition1_ValueChanged);
            // 
            // numTransparency2
            // 
            this.numTransparency2.Location = new System.Drawing.Point(195, 15);
            this.numTransparency2.Name = "numTransparency2";
            this.numTransparency2.Size = new System.Drawing.Size(47, 20);
            this.numTransparency2.TabIndex = 3;
            // 
            // BackgroundGradientControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlGradientBase);
            this.Name = "BackgroundGradientControl";
            this.Size = new System.Drawing.Size(546, 173);
            this.pnlGradientBase.ResumeLayout(false);
            this.pnlGradientBase.PerformLayout();
            this.panelColor1.ResumeLayout(false);
            this.panelColor1.PerformLayout();
            this.panelColor2.ResumeLayout(false);
            this.panelColor2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColorPosition1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColorPosition2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel pnlGradientBase;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.Panel panelColor2;
        private System.Windows.Forms.Button btnRemoveCustom2;
        private System.Windows.Forms.Label label1;
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numTransparency2;
        private System.Windows.Forms.Label lblTransparency2;
        private System.Windows.Forms.MaskedTextBox tbColorCode2;
        private System.Windows.Forms.Label lblColorCode2;
        private System.Windows.Forms.Button btnSelectColor2;
        private ColorCombo cbColors2;
        private System.Windows.Forms.Label lblSelectColor2;
        private System.Windows.Forms.Panel panelColor1;
        private System.Windows.Forms.Button btnRemoveCustom1;
        private System.Windows.Forms.Label label2;
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numTransparency1;
        private System.Windows.Forms.Label lblTransparency1;
        private System.Windows.Forms.MaskedTextBox tbColorCode1;
        private System.Windows.Forms.Label lblColorCode1;
        private System.Windows.Forms.Button btnSelectColor1;
        private ColorCombo cbColors1;
        private System.Windows.Forms.Label lblSelectColor1;
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// End position box. It starts at 100 and raises the same handler as numColorPosition1.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numColorPosition2;
        private System.Windows.Forms.Label lblEndingPointPosition;
        private System.Windows.Forms.Label label6;
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numColorPosition1;
        private System.Windows.Forms.Label lblStartinPointPosition;
        private System.Windows.Forms.Panel previewPanel;
        /// <summary>
        /// Item indexes 0–8 follow getComboOrientationIndex and getOrientation.
        /// </summary>
        private System.Windows.Forms.ComboBox cbOrientation;
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numAngle;
        private System.Windows.Forms.Label lblLine;
        /// <summary>
        /// Index 0 starting, 1 ending and 2 solid, as read by getFallBackColorValue.
        /// </summary>
        private System.Windows.Forms.ComboBox cbFallBackColor;
        private System.Windows.Forms.Label lblFallBackColor;
        private Quaretix.InShop.Designer.GUI.Components.PKHoverButton btnAddColorStop;
        /// <summary>
        /// Items are in the order showRepeatValue and acceptRepeatValue use.
        /// </summary>
        private System.Windows.Forms.ComboBox cbRepeat;
        private System.Windows.Forms.Label lblRepeat;
    }
}
