namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    partial class CssBackgroundControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cbRepeat = new System.Windows.Forms.ComboBox();
            this.cbPositionX = new System.Windows.Forms.ComboBox();
            this.cbPositionY = new System.Windows.Forms.ComboBox();
            this.cbAttachment = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlHorizontalValue = new System.Windows.Forms.Panel();
            this.cbHorizontalUnits = new System.Windows.Forms.ComboBox();
            this.ceHorizontal = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblHorizontal = new System.Windows.Forms.Label();
            this.pnlPosition = new System.Windows.Forms.Panel();
            this.pnlVerticalValue = new System.Windows.Forms.Panel();
            this.cbVerticalUnits = new System.Windows.Forms.ComboBox();
            this.ceVertical = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblVertical = new System.Windows.Forms.Label();
            this.panelColor = new System.Windows.Forms.Panel();
            this.btnRemoveCustom = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.numTransparency = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.lblTransparency = new System.Windows.Forms.Label();
            this.tbColorCode = new System.Windows.Forms.MaskedTextBox();
            this.lblColorCode = new System.Windows.Forms.Label();
            this.btnSelectColor = new System.Windows.Forms.Button();
            this.cbColors = new ColorCombo();
            this.lblSelectColor = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpColor = new System.Windows.Forms.TabPage();
            this.pnlColorBase = new System.Windows.Forms.Panel();
            this.lblInheritFrom = new System.Windows.Forms.Label();
            this.chbAuto = new System.Windows.Forms.CheckBox();
            this.tpImage = new System.Windows.Forms.TabPage();
            this.pnlImageBase = new System.Windows.Forms.Panel();
            this.underlineLabel2 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblPosition = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.btnSmallSelectPicture = new System.Windows.Forms.Button();
            this.lblImageName = new System.Windows.Forms.Label();
            this.btnClearImage = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblRepeat = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblAttachment = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.pnlEmptyPicture = new System.Windows.Forms.Panel();
            this.btnSelectPicture = new System.Windows.Forms.Button();
            this.tpGradient = new System.Windows.Forms.TabPage();
            this.backgroundGradientControl1 = new BackgroundGradientControl();
            this.pnlGradientEnabled = new System.Windows.Forms.Panel();
            this.chkGradientEnabled = new System.Windows.Forms.CheckBox();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.pnlHorizontalValue.SuspendLayout();
            this.pnlPosition.SuspendLayout();
            this.pnlVerticalValue.SuspendLayout();
            this.panelColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tpColor.SuspendLayout();
            this.pnlColorBase.SuspendLayout();
            this.tpImage.SuspendLayout();
            this.pnlImageBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlEmptyPicture.SuspendLayout();
            this.tpGradient.SuspendLayout();
            this.pnlGradientEnabled.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbRepeat
            // 
            this.cbRepeat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRepeat.FormattingEnabled = true;
            this.cbRepeat.Items.AddRange(new object[] {
            "repeat\t- opakovat\r v obou směrech",
            "repeat-x\t- opakovat v ose X",
            "repeat-y\t- opakovat v ose Y",
            "no-repeat\t- neopakovat",
            "inherit\t- dědit"});
            this.cbRepeat.Location = new System.Drawing.Point(293, 68);
            this.cbRepeat.Name = "cbRepeat";
            this.cbRepeat.Size = new System.Drawing.Size(188, 21);
            this.cbRepeat.TabIndex = 6;
            this.cbRepeat.SelectedIndexChanged += new System.EventHandler(this.cbRepeat_SelectedIndexChanged);
            // 
            // cbPositionX
            // 
            this.cbPositionX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPositionX.FormattingEnabled = true;
            this.cbPositionX.Items.AddRange(new object[] {
            "left",
            "center",
            "right",
            "custom"});
            this.cbPositionX.Location = new System.Drawing.Point(74, 6);
            this.cbPositionX.Name = "cbPositionX";
            this.cbPositionX.Size = new System.Drawing.Size(88, 21);
            this.cbPositionX.TabIndex = 9;
            this.cbPositionX.SelectedIndexChanged += new System.EventHandler(this.cbPositionX_SelectedIndexChanged);
            // 
            // cbPositionY
            // 
            this.cbPositionY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPositionY.FormattingEnabled = true;
            this.cbPositionY.Items.AddRange(new object[] {
            "top",
            "center",
            "down",
            "custom"});
            this.cbPositionY.Location = new System.Drawing.Point(74, 30);
            this.cbPositionY.Name = "cbPositionY";
            this.cbPositionY.Size = new System.Drawing.Size(88, 21);
            this.cbPositionY.TabIndex = 11;
            this.cbPositionY.SelectedIndexChanged += new System.EventHandler(this.cbPositionY_SelectedIndexChanged);
            // 
            // cbAttachment
            // 
            this.cbAttachment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAttachment.FormattingEnabled = true;
            this.cbAttachment.Items.AddRange(new object[] {
            "scroll\t- posouvat se stránkou",
            "fixed\t- neposouvat"});
            this.cbAttachment.Location = new System.Drawing.Point(293, 94);
            this.cbAttachment.Name = "cbAttachment";
            this.cbAttachment.Size = new System.Drawing.Size(188, 21);
            this.cbAttachment.TabIndex = 6;
            this.cbAttachment.SelectedIndexChanged += new System.EventHandler(this.cbAttachment_SelectedIndexChanged);
            // 
            // pnlHorizontalValue
            // 
            this.pnlHorizontalValue.Controls.Add(this.cbHorizontalUnits);
            this.pnlHorizontalValue.Controls.Add(this.ceHorizontal);
            this.pnlHorizontalValue.Location = new System.Drawing.Point(168, 6);
            this.pnlHorizontalValue.Name = "pnlHorizontalValue";
            this.pnlHorizontalValue.Size = new System.Drawing.Size(98, 25);
            this.pnlHorizontalValue.TabIndex = 13;
            // 
            // cbHorizontalUnits
            // 
            this.cbHorizontalUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHorizontalUnits.FormattingEnabled = true;
            this.cbHorizontalUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbHorizontalUnits.Location = new System.Drawing.Point(48, 1);
            this.cbHorizontalUnits.Name = "cbHorizontalUnits";
            this.cbHorizontalUnits.Size = new System.Drawing.Size(46, 21);
            this.cbHorizontalUnits.TabIndex = 5;
            this.cbHorizontalUnits.SelectedIndexChanged += new System.EventHandler(this.cbHorizontalUnits_SelectedIndexChanged);
            // 
            // ceHorizontal
            // 
            this.ceHorizontal.AutoUpdateInterval = 1500;
            this.ceHorizontal.AutoUpdateValue = false;
            this.ceHorizontal.CurrencyFormat = "{0}";
            this.ceHorizontal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceHorizontal.IgnoreDecimalSeparator = false;
            this.ceHorizontal.Location = new System.Drawing.Point(3, 1);
            this.ceHorizontal.MaxLength = 20;
            this.ceHorizontal.MinusValueEnabled = true;
            this.ceHorizontal.Name = "ceHorizontal";
            this.ceHorizontal.NullString = "(nezadáno)";
            this.ceHorizontal.NumberFormat = "#,##0.00";
            this.ceHorizontal.Size = new System.Drawing.Size(43, 20);
            this.ceHorizontal.TabIndex = 4;
            this.ceHorizontal.Text = "0";
            this.ceHorizontal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceHorizontal.TruncateNumberFormat = "#,##0.";
            this.ceHorizontal.Value = 0D;
            this.ceHorizontal.TextChanged += new System.EventHandler(this.ceHorizontal_TextChanged);
            // 
            // lblHorizontal
            // 
            this.lblHorizontal.AutoSize = true;
            this.lblHorizontal.Location = new System.Drawing.Point(2, 12);
            this.lblHorizontal.Name = "lblHorizontal";
            this.lblHorizontal.Size = new System.Drawing.Size(66, 13);
            this.lblHorizontal.TabIndex = 6;
            this.lblHorizontal.Text = "Horizontalne";
            // 
            // pnlPosition
            // 
            this.pnlPosition.Controls.Add(this.cbPositionX);
            this.pnlPosition.Controls.Add(this.cbPositionY);
            this.pnlPosition.Controls.Add(this.pnlVerticalValue);
            this.pnlPosition.Controls.Add(this.pnlHorizontalValue);
            this.pnlPosition.Controls.Add(this.lblVertical);
            this.pnlPosition.Controls.Add(this.lblHorizontal);
            this.pnlPosition.Location = new System.Drawing.Point(219, 5);
            this.pnlPosition.Name = "pnlPosition";
            this.pnlPosition.Size = new System.Drawing.Size(266, 58);
            this.pnlPosition.TabIndex = 14;
            // 
            // pnlVerticalValue
            // 
            this.pnlVerticalValue.Controls.Add(this.cbVerticalUnits);
            this.pnlVerticalValue.Controls.Add(this.ceVertical);
            this.pnlVerticalValue.Location = new System.Drawing.Point(168, 31);
            this.pnlVerticalValue.Name = "pnlVerticalValue";
            this.pnlVerticalValue.Size = new System.Drawing.Size(98, 26);
            this.pnlVerticalValue.TabIndex = 13;
            // 
            // cbVerticalUnits
            // 
            this.cbVerticalUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVerticalUnits.FormattingEnabled = true;
            this.cbVerticalUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbVerticalUnits.Location = new System.Drawing.Point(48, 1);
            this.cbVerticalUnits.Name = "cbVerticalUnits";
            this.cbVerticalUnits.Size = new System.Drawing.Size(46, 21);
            this.cbVerticalUnits.TabIndex = 8;
            this.cbVerticalUnits.SelectedIndexChanged += new System.EventHandler(this.cbVerticalUnits_SelectedIndexChanged);
            // 
            // ceVertical
            // 
            this.ceVertical.AutoUpdateInterval = 1500;
            this.ceVertical.AutoUpdateValue = false;
            this.ceVertical.CurrencyFormat = "{0}";
            this.ceVertical.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceVertical.IgnoreDecimalSeparator = false;
            this.ceVertical.Location = new System.Drawing.Point(3, 1);
            this.ceVertical.MaxLength = 20;
            this.ceVertical.MinusValueEnabled = true;
            this.ceVertical.Name = "ceVertical";
            this.ceVertical.NullString = "(nezadáno)";
            this.ceVertical.NumberFormat = "#,##0.00";
            this.ceVertical.Size = new System.Drawing.Size(43, 20);
            this.ceVertical.TabIndex = 7;
            this.ceVertical.Text = "0";
            this.ceVertical.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceVertical.TruncateNumberFormat = "#,##0.";
            this.ceVertical.Value = 0D;
            this.ceVertical.TextChanged += new System.EventHandler(this.ceVertical_TextChanged);
            // 
            // lblVertical
            // 
            this.lblVertical.AutoSize = true;
            this.lblVertical.Location = new System.Drawing.Point(3, 35);
            this.lblVertical.Name = "lblVertical";
            this.lblVertical.Size = new System.Drawing.Size(54, 13);
            this.lblVertical.TabIndex = 9;
            this.lblVertical.Text = "Vertikalne";
            // 
            // panelColor
            // 
            this.panelColor.Controls.Add(this.btnRemoveCustom);
            this.panelColor.Controls.Add(this.label2);
            this.panelColor.Controls.Add(this.numTransparency);
            this.panelColor.Controls.Add(this.lblTransparency);
            this.panelColor.Controls.Add(this.tbColorCode);
            this.panelColor.Controls.Add(this.lblColorCode);
            this.panelColor.Controls.Add(this.btnSelectColor);
            this.panelColor.Controls.Add(this.cbColors);
            this.panelColor.Controls.Add(this.lblSelectColor);
            this.panelColor.Location = new System.Drawing.Point(34, 34);
            this.panelColor.Name = "panelColor";
            this.panelColor.Size = new System.Drawing.Size(403, 70);
            this.panelColor.TabIndex = 15;
            this.panelColor.Click += new System.EventHandler(this.panelColor_Click);
            // 
            // btnRemoveCustom
            // 
            this.btnRemoveCustom.Location = new System.Drawing.Point(230, 4);
            this.btnRemoveCustom.Name = "btnRemoveCustom";
            this.btnRemoveCustom.Size = new System.Drawing.Size(22, 21);
            this.btnRemoveCustom.TabIndex = 13;
            this.btnRemoveCustom.Text = "×";
            this.btnRemoveCustom.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(382, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "%";
            // 
            // numTransparency
            // 
            this.numTransparency.Location = new System.Drawing.Point(333, 5);
            this.numTransparency.Name = "numTransparency";
            this.numTransparency.Size = new System.Drawing.Size(47, 20);
            this.numTransparency.TabIndex = 10;
            // 
            // lblTransparency
            // 
            this.lblTransparency.AutoSize = true;
            this.lblTransparency.Location = new System.Drawing.Point(263, 7);
            this.lblTransparency.Name = "lblTransparency";
            this.lblTransparency.Size = new System.Drawing.Size(63, 13);
            this.lblTransparency.TabIndex = 9;
            this.lblTransparency.Text = "Průhlednost";
            // 
            // tbColorCode
            // 
            this.tbColorCode.AsciiOnly = true;
            this.tbColorCode.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.tbColorCode.Location = new System.Drawing.Point(131, 34);
            this.tbColorCode.Mask = "\\#AAAAAA";
            this.tbColorCode.Name = "tbColorCode";
            this.tbColorCode.Size = new System.Drawing.Size(72, 20);
            this.tbColorCode.TabIndex = 7;
            this.tbColorCode.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.tbColorCode_MaskInputRejected);
            // 
            // lblColorCode
            // 
            this.lblColorCode.AutoSize = true;
            this.lblColorCode.Location = new System.Drawing.Point(2, 38);
            this.lblColorCode.Name = "lblColorCode";
            this.lblColorCode.Size = new System.Drawing.Size(55, 13);
            this.lblColorCode.TabIndex = 8;
            this.lblColorCode.Text = "Kód barvy";
            // 
            // btnSelectColor
            // 
            this.btnSelectColor.Location = new System.Drawing.Point(207, 4);
            this.btnSelectColor.Name = "btnSelectColor";
            this.btnSelectColor.Size = new System.Drawing.Size(22, 21);
            this.btnSelectColor.TabIndex = 6;
            this.btnSelectColor.Text = "…";
            this.btnSelectColor.UseVisualStyleBackColor = true;
            // 
            // cbColors
            // 
            this.cbColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColors.FormattingEnabled = true;
            this.cbColors.Location = new System.Drawing.Point(46, 4);
            this.cbColors.Name = "cbColors";
            this.cbColors.Size = new System.Drawing.Size(160, 21);
            this.cbColors.TabIndex = 5;
            // 
            // lblSelectColor
            // 
            this.lblSelectColor.AutoSize = true;
            this.lblSelectColor.Location = new System.Drawing.Point(3, 7);
            this.lblSelectColor.Name = "lblSelectColor";
            this.lblSelectColor.Size = new System.Drawing.Size(35, 13);
            this.lblSelectColor.TabIndex = 4;
            this.lblSelectColor.Text = "Barva";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpColor);
            this.tabControl1.Controls.Add(this.tpGradient);
            this.tabControl1.Controls.Add(this.tpImage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ItemSize = new System.Drawing.Size(42, 15);
            this.tabControl1.Location = new System.Drawing.Point(0, 34);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(582, 225);
            this.tabControl1.TabIndex = 16;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpColor
            // 
            this.tpColor.Controls.Add(this.pnlColorBase);
            this.tpColor.Location = new System.Drawing.Point(4, 19);
            this.tpColor.Name = "tpColor";
            this.tpColor.Padding = new System.Windows.Forms.Padding(3);
            this.tpColor.Size = new System.Drawing.Size(574, 202);
            this.tpColor.TabIndex = 1;
            this.tpColor.Text = "Color";
            this.tpColor.UseVisualStyleBackColor = true;
            // 
            // pnlColorBase
            // 
            this.pnlColorBase.Controls.Add(this.lblInheritFrom);
            this.pnlColorBase.Controls.Add(this.chbAuto);
            this.pnlColorBase.Controls.Add(this.panelColor);
            this.pnlColorBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlColorBase.Location = new System.Drawing.Point(3, 3);
            this.pnlColorBase.Name = "pnlColorBase";
            this.pnlColorBase.Size = new System.Drawing.Size(568, 196);
            this.pnlColorBase.TabIndex = 17;
            this.pnlColorBase.Click += new System.EventHandler(this.pnlColorBase_Click);
            // 
            // lblInheritFrom
            // 
            this.lblInheritFrom.AutoSize = true;
            this.lblInheritFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblInheritFrom.Location = new System.Drawing.Point(239, 16);
            this.lblInheritFrom.Name = "lblInheritFrom";
            this.lblInheritFrom.Size = new System.Drawing.Size(0, 13);
            this.lblInheritFrom.TabIndex = 17;
            // 
            // chbAuto
            // 
            this.chbAuto.AutoSize = true;
            this.chbAuto.Location = new System.Drawing.Point(14, 16);
            this.chbAuto.Name = "chbAuto";
            this.chbAuto.Size = new System.Drawing.Size(214, 17);
            this.chbAuto.TabIndex = 16;
            this.chbAuto.Text = "Nenastavovat - ponechat automatickou";
            this.chbAuto.UseVisualStyleBackColor = true;
            this.chbAuto.CheckedChanged += new System.EventHandler(this.chbAuto_CheckedChanged);
            // 
            // tpImage
            // 
            this.tpImage.Controls.Add(this.pnlImageBase);
            this.tpImage.Location = new System.Drawing.Point(4, 19);
            this.tpImage.Name = "tpImage";
            this.tpImage.Padding = new System.Windows.Forms.Padding(3);
            this.tpImage.Size = new System.Drawing.Size(574, 202);
            this.tpImage.TabIndex = 0;
            this.tpImage.Text = "Image";
            this.tpImage.UseVisualStyleBackColor = true;
            // 
            // pnlImageBase
            // 
            this.pnlImageBase.AutoScroll = true;
            this.pnlImageBase.Controls.Add(this.cbRepeat);
            this.pnlImageBase.Controls.Add(this.underlineLabel2);
            this.pnlImageBase.Controls.Add(this.pnlPosition);
            this.pnlImageBase.Controls.Add(this.lblPosition);
            this.pnlImageBase.Controls.Add(this.btnSmallSelectPicture);
            this.pnlImageBase.Controls.Add(this.lblImageName);
            this.pnlImageBase.Controls.Add(this.btnClearImage);
            this.pnlImageBase.Controls.Add(this.cbAttachment);
            this.pnlImageBase.Controls.Add(this.pictureBox1);
            this.pnlImageBase.Controls.Add(this.lblRepeat);
            this.pnlImageBase.Controls.Add(this.lblAttachment);
            this.pnlImageBase.Controls.Add(this.pnlEmptyPicture);
            this.pnlImageBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImageBase.Location = new System.Drawing.Point(3, 3);
            this.pnlImageBase.Name = "pnlImageBase";
            this.pnlImageBase.Size = new System.Drawing.Size(568, 196);
            this.pnlImageBase.TabIndex = 15;
            // 
            // underlineLabel2
            // 
            this.underlineLabel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.underlineLabel2.GradientEndColor = System.Drawing.Color.Transparent;
            this.underlineLabel2.GradientHeight = 1;
            this.underlineLabel2.GradientLength = 80;
            this.underlineLabel2.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.underlineLabel2.LineStartLeft = 0;
            this.underlineLabel2.LineStartTop = 1;
            this.underlineLabel2.Location = new System.Drawing.Point(165, 61);
            this.underlineLabel2.Name = "underlineLabel2";
            this.underlineLabel2.Size = new System.Drawing.Size(135, 10);
            this.underlineLabel2.TabIndex = 115;
            // 
            // lblPosition
            // 
            this.lblPosition.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblPosition.GradientEndColor = System.Drawing.Color.Transparent;
            this.lblPosition.GradientHeight = 0;
            this.lblPosition.GradientLength = 80;
            this.lblPosition.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblPosition.LineStartLeft = 0;
            this.lblPosition.LineStartTop = 16;
            this.lblPosition.Location = new System.Drawing.Point(165, 14);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(126, 18);
            this.lblPosition.TabIndex = 115;
            this.lblPosition.Text = "Pozice:";
            // 
            // btnSmallSelectPicture
            // 
            this.btnSmallSelectPicture.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnSmallSelectPicture.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSmallSelectPicture.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSmallSelectPicture.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources._3dots;
            this.btnSmallSelectPicture.Location = new System.Drawing.Point(128, 1);
            this.btnSmallSelectPicture.Margin = new System.Windows.Forms.Padding(0);
            this.btnSmallSelectPicture.Name = "btnSmallSelectPicture";
            this.btnSmallSelectPicture.Size = new System.Drawing.Size(18, 18);
            this.btnSmallSelectPicture.TabIndex = 116;
            this.btnSmallSelectPicture.UseVisualStyleBackColor = true;
            this.btnSmallSelectPicture.Visible = false;
            this.btnSmallSelectPicture.Click += new System.EventHandler(this.btnSmallSelectPicture_Click);
            // 
            // lblImageName
            // 
            this.lblImageName.Location = new System.Drawing.Point(3, 116);
            this.lblImageName.Name = "lblImageName";
            this.lblImageName.Size = new System.Drawing.Size(144, 23);
            this.lblImageName.TabIndex = 17;
            this.lblImageName.Text = "-";
            this.lblImageName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnClearImage
            // 
            this.btnClearImage.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnClearImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearImage.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.close_black_8x8;
            this.btnClearImage.Location = new System.Drawing.Point(111, 1);
            this.btnClearImage.Name = "btnClearImage";
            this.btnClearImage.Size = new System.Drawing.Size(18, 18);
            this.btnClearImage.TabIndex = 12;
            this.btnClearImage.UseVisualStyleBackColor = true;
            this.btnClearImage.Visible = false;
            this.btnClearImage.EnabledChanged += new System.EventHandler(this.btnClearImage_EnabledChanged);
            this.btnClearImage.Click += new System.EventHandler(this.btnClearImage_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(147, 116);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseHover += new System.EventHandler(this.pictureBox1_MouseHover);
            // 
            // lblRepeat
            // 
            this.lblRepeat.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRepeat.GradientEndColor = System.Drawing.Color.Transparent;
            this.lblRepeat.GradientHeight = 1;
            this.lblRepeat.GradientLength = 80;
            this.lblRepeat.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblRepeat.LineStartLeft = 0;
            this.lblRepeat.LineStartTop = 18;
            this.lblRepeat.Location = new System.Drawing.Point(165, 70);
            this.lblRepeat.Name = "lblRepeat";
            this.lblRepeat.Size = new System.Drawing.Size(126, 19);
            this.lblRepeat.TabIndex = 115;
            this.lblRepeat.Text = "Opakovani:";
            // 
            // lblAttachment
            // 
            this.lblAttachment.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblAttachment.GradientEndColor = System.Drawing.Color.Transparent;
            this.lblAttachment.GradientHeight = 1;
            this.lblAttachment.GradientLength = 80;
            this.lblAttachment.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblAttachment.LineStartLeft = 0;
            this.lblAttachment.LineStartTop = 18;
            this.lblAttachment.Location = new System.Drawing.Point(165, 96);
            this.lblAttachment.Name = "lblAttachment";
            this.lblAttachment.Size = new System.Drawing.Size(126, 20);
            this.lblAttachment.TabIndex = 115;
            this.lblAttachment.Text = "Skrolování:";
            // 
            // pnlEmptyPicture
            // 
            this.pnlEmptyPicture.Controls.Add(this.btnSelectPicture);
            this.pnlEmptyPicture.Location = new System.Drawing.Point(163, 1);
            this.pnlEmptyPicture.Name = "pnlEmptyPicture";
            this.pnlEmptyPicture.Size = new System.Drawing.Size(335, 127);
            this.pnlEmptyPicture.TabIndex = 18;
            this.pnlEmptyPicture.Visible = false;
            // 
            // btnSelectPicture
            // 
            this.btnSelectPicture.Location = new System.Drawing.Point(18, 15);
            this.btnSelectPicture.Name = "btnSelectPicture";
            this.btnSelectPicture.Size = new System.Drawing.Size(98, 23);
            this.btnSelectPicture.TabIndex = 0;
            this.btnSelectPicture.Text = "Vybrat obrázek...";
            this.btnSelectPicture.UseVisualStyleBackColor = true;
            this.btnSelectPicture.Click += new System.EventHandler(this.btnSelectPicture_Click);
            // 
            // tpGradient
            // 
            this.tpGradient.Controls.Add(this.backgroundGradientControl1);
            this.tpGradient.Controls.Add(this.pnlGradientEnabled);
            this.tpGradient.Location = new System.Drawing.Point(4, 19);
            this.tpGradient.Name = "tpGradient";
            this.tpGradient.Padding = new System.Windows.Forms.Padding(3);
            this.tpGradient.Size = new System.Drawing.Size(574, 202);
            this.tpGradient.TabIndex = 2;
            this.tpGradient.Text = "Gradient";
            this.tpGradient.UseVisualStyleBackColor = true;
            // 
            // backgroundGradientControl1
            // 
            this.backgroundGradientControl1.BackgroundAttachment = Quaretix.InShop.Utils.CSSParser.BackgroundElement.AttachmentEnum.scroll;
            this.backgroundGradientControl1.BackgroundPosition = "";
            this.backgroundGradientControl1.BackgroundRepeat = Quaretix.InShop.Utils.CSSParser.BackgroundElement.RepeatEnum.no_repeat;
            this.backgroundGradientControl1.BaseColorValue = "rgba(255,255,255,0.00)";
            this.backgroundGradientControl1.CssXmlElement = null;
            this.backgroundGradientControl1.CustomColors = null;
            this.backgroundGradientControl1.DefaultValue = null;
            this.backgroundGradientControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundGradientControl1.ElementName = null;
            this.backgroundGradientControl1.Image = null;
            this.backgroundGradientControl1.ImageUrl = "";
            this.backgroundGradientControl1.Infrastructure = null;
            this.backgroundGradientControl1.Location = new System.Drawing.Point(3, 32);
            this.backgroundGradientControl1.Name = "backgroundGradientControl1";
            this.backgroundGradientControl1.ParentWindow = null;
            this.backgroundGradientControl1.Size = new System.Drawing.Size(568, 167);
            this.backgroundGradientControl1.StyleName = null;
            this.backgroundGradientControl1.TabIndex = 0;
            this.backgroundGradientControl1.TransparentEnabled = false;
            this.backgroundGradientControl1.Value = "";
            this.backgroundGradientControl1.OnWarning += new System.EventHandler<WarningEventArgs>(this.backgroundGradientControl1_OnWarning);
            // 
            // pnlGradientEnabled
            // 
            this.pnlGradientEnabled.Controls.Add(this.chkGradientEnabled);
            this.pnlGradientEnabled.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlGradientEnabled.Location = new System.Drawing.Point(3, 3);
            this.pnlGradientEnabled.Name = "pnlGradientEnabled";
            this.pnlGradientEnabled.Size = new System.Drawing.Size(568, 29);
            this.pnlGradientEnabled.TabIndex = 1;
            // 
            // chkGradientEnabled
            // 
            this.chkGradientEnabled.AutoSize = true;
            this.chkGradientEnabled.Location = new System.Drawing.Point(11, 11);
            this.chkGradientEnabled.Name = "chkGradientEnabled";
            this.chkGradientEnabled.Size = new System.Drawing.Size(86, 17);
            this.chkGradientEnabled.TabIndex = 0;
            this.chkGradientEnabled.Text = "Use gradient";
            this.chkGradientEnabled.UseVisualStyleBackColor = true;
            this.chkGradientEnabled.CheckedChanged += new System.EventHandler(this.chkGradientEnabled_CheckedChanged);
            // 
            // colorDialog
            // 
            this.colorDialog.FullOpen = true;
            // 
            // warningPanel1
            // 
            this.warningPanel1.AutoHide = true;
            this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.PaleGoldenrod;
            this.warningPanel1.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
            this.warningPanel1.Location = new System.Drawing.Point(0, 0);
            this.warningPanel1.Name = "warningPanel1";
            this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.warningPanel1.SelectedIndex = -1;
            this.warningPanel1.Size = new System.Drawing.Size(582, 34);
            this.warningPanel1.SoundForInfoEnabled = false;
            this.warningPanel1.SoundForLightWarningEnabled = false;
            this.warningPanel1.SoundsEnabled = false;
            this.warningPanel1.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Default;
            this.warningPanel1.TabIndex = 2;
            this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
            // 
            // CssBackgroundControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.warningPanel1);
            this.Name = "CssBackgroundControl";
            this.Size = new System.Drawing.Size(582, 259);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BackgroundImage_KeyDown);
            this.pnlHorizontalValue.ResumeLayout(false);
            this.pnlHorizontalValue.PerformLayout();
            this.pnlPosition.ResumeLayout(false);
            this.pnlPosition.PerformLayout();
            this.pnlVerticalValue.ResumeLayout(false);
            this.pnlVerticalValue.PerformLayout();
            this.panelColor.ResumeLayout(false);
            this.panelColor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tpColor.ResumeLayout(false);
            this.pnlColorBase.ResumeLayout(false);
            this.pnlColorBase.PerformLayout();
            this.tpImage.ResumeLayout(false);
            this.pnlImageBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlEmptyPicture.ResumeLayout(false);
            this.tpGradient.ResumeLayout(false);
            this.pnlGradientEnabled.ResumeLayout(false);
            this.pnlGradientEnabled.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cbRepeat;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ComboBox cbPositionX;
        private System.Windows.Forms.ComboBox cbPositionY;
        private System.Windows.Forms.ComboBox cbAttachment;
        private System.Windows.Forms.Button btnClearImage;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel pnlHorizontalValue;
        private System.Windows.Forms.ComboBox cbHorizontalUnits;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceHorizontal;
        private System.Windows.Forms.Label lblHorizontal;
        private System.Windows.Forms.Panel pnlPosition;
        private System.Windows.Forms.Label lblVertical;
        private System.Windows.Forms.Panel pnlVerticalValue;
        private System.Windows.Forms.ComboBox cbVerticalUnits;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceVertical;
        private System.Windows.Forms.Panel panelColor;
        private System.Windows.Forms.Label label2;
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numTransparency;
        private System.Windows.Forms.Label lblTransparency;
        private System.Windows.Forms.MaskedTextBox tbColorCode;
        private System.Windows.Forms.Label lblColorCode;
        private System.Windows.Forms.Button btnSelectColor;
        private ColorCombo cbColors;
        private System.Windows.Forms.Label lblSelectColor;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpImage;
        private System.Windows.Forms.TabPage tpColor;
        private System.Windows.Forms.CheckBox chbAuto;
        private System.Windows.Forms.Panel pnlColorBase;
        private System.Windows.Forms.Panel pnlImageBase;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.Label lblImageName;
        private System.Windows.Forms.Panel pnlEmptyPicture;
        private System.Windows.Forms.Button btnSelectPicture;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel underlineLabel2;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblPosition;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblRepeat;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblAttachment;
        private System.Windows.Forms.Button btnSmallSelectPicture;
        private System.Windows.Forms.Button btnRemoveCustom;
        private System.Windows.Forms.Label lblInheritFrom;
        private System.Windows.Forms.TabPage tpGradient;
        private BackgroundGradientControl backgroundGradientControl1;
        private System.Windows.Forms.Panel pnlGradientEnabled;
        private System.Windows.Forms.CheckBox chkGradientEnabled;
        private Quaretix.InShop.Designer.GUI.Components.WarningPanel warningPanel1;
    }
}
