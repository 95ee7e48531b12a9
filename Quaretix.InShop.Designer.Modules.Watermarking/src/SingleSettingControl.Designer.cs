namespace Quaretix.InShop.Designer.Modules.Watermarking
{
  partial class SingleSettingControl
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleSettingControl));
        this.pnlEnabled = new System.Windows.Forms.Panel();
        this.label1 = new System.Windows.Forms.Label();
        this.chkEnabled = new System.Windows.Forms.CheckBox();
        this.pnlPreview = new System.Windows.Forms.Panel();
        this.pictureBox1 = new System.Windows.Forms.PictureBox();
        this.panelShadow = new System.Windows.Forms.Panel();
        this.selectShadowColor = new Quaretix.InShop.Designer.Modules.Watermarking.SelectColor();
        this.cbShadowStrength = new System.Windows.Forms.ComboBox();
        this.panelOutline = new System.Windows.Forms.Panel();
        this.selectOutlineColor = new Quaretix.InShop.Designer.Modules.Watermarking.SelectColor();
        this.cbTextOutlineTransparency = new System.Windows.Forms.ComboBox();
        this.cbTextOutlineStrength = new System.Windows.Forms.ComboBox();
        this.panel1 = new System.Windows.Forms.Panel();
        this.gbLogo = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
        this.chkAdjustLogo = new System.Windows.Forms.CheckBox();
        this.lblLogoEffect = new System.Windows.Forms.Label();
        this.cbLogoEffect = new System.Windows.Forms.ComboBox();
        this.cbLogoSizeType = new System.Windows.Forms.ComboBox();
        this.cbLogoPosition = new System.Windows.Forms.ComboBox();
        this.lblLogoSizeType = new System.Windows.Forms.Label();
        this.lblLogoPosition = new System.Windows.Forms.Label();
        this.lblLogoFile = new System.Windows.Forms.Label();
        this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
        this.pictureBox2 = new System.Windows.Forms.PictureBox();
        this.chkUseLogo = new System.Windows.Forms.CheckBox();
        this.imgLogoSelector = new Quaretix.InShop.Designer.ImageSelector.ImageFileControl();
        this.pnlLogoRotation = new System.Windows.Forms.Panel();
        this.lblRotaionGrades = new System.Windows.Forms.Label();
        this.lblLogoRotation = new System.Windows.Forms.Label();
        this.numLogoRotation = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
        this.pnlLogoAbsSize = new System.Windows.Forms.Panel();
        this.lblLogoAbsSize = new System.Windows.Forms.Label();
        this.numLogoAbsSize = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
        this.lblSizePoints = new System.Windows.Forms.Label();
        this.pnlLogoRelSize = new System.Windows.Forms.Panel();
        this.lblLogoRelSizeSuffix = new System.Windows.Forms.Label();
        this.numLogoRelSize = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
        this.pnlLogoTransparency = new System.Windows.Forms.Panel();
        this.lblLogoTransparencyProc = new System.Windows.Forms.Label();
        this.lblLogoTransparency = new System.Windows.Forms.Label();
        this.numLogoTransparency = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
        this.pnlLogoEmboss = new System.Windows.Forms.Panel();
        this.cbLogoEmbossStrength = new System.Windows.Forms.ComboBox();
        this.gbText = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
        this.chkAdjustColor = new System.Windows.Forms.CheckBox();
        this.lblTextEffect = new System.Windows.Forms.Label();
        this.cbTextEffect = new System.Windows.Forms.ComboBox();
        this.cbFontFamily = new System.Windows.Forms.ComboBox();
        this.cbTextSizeType = new System.Windows.Forms.ComboBox();
        this.cbTextPosition = new System.Windows.Forms.ComboBox();
        this.lblFontFamily = new System.Windows.Forms.Label();
        this.tbText = new System.Windows.Forms.TextBox();
        this.lblTextSizeType = new System.Windows.Forms.Label();
        this.cbTextType = new System.Windows.Forms.ComboBox();
        this.lblTextPosition = new System.Windows.Forms.Label();
        this.lblTextType = new System.Windows.Forms.Label();
        this.chkItalic = new System.Windows.Forms.CheckBox();
        this.chkBold = new System.Windows.Forms.CheckBox();
        this.pnlTextTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
        this.hlpTextMain = new System.Windows.Forms.PictureBox();
        this.chkUseText = new System.Windows.Forms.CheckBox();
        this.pnlTextRotation = new System.Windows.Forms.Panel();
        this.lblTextRotationSuffix = new System.Windows.Forms.Label();
        this.lblTextRotation = new System.Windows.Forms.Label();
        this.numTextRotation = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
        this.pnlTextTransparency = new System.Windows.Forms.Panel();
        this.selectColor1 = new Quaretix.InShop.Designer.Modules.Watermarking.SelectColor();
        this.btnShowOutline = new System.Windows.Forms.Button();
        this.btnShowShadow = new System.Windows.Forms.Button();
        this.chkOutline = new System.Windows.Forms.CheckBox();
        this.chkDropShadow = new System.Windows.Forms.CheckBox();
        this.pnlTextAbsSize = new System.Windows.Forms.Panel();
        this.lblTextSize = new System.Windows.Forms.Label();
        this.numTextAbsSize = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
        this.lblTextSizeSuffix = new System.Windows.Forms.Label();
        this.pnlTextEmboss = new System.Windows.Forms.Panel();
        this.cbTextEmbossStrength = new System.Windows.Forms.ComboBox();
        this.pnlTextRelSize = new System.Windows.Forms.Panel();
        this.lblTextRelSizeSuffix = new System.Windows.Forms.Label();
        this.numTextRelSize = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
        this.splitter1 = new System.Windows.Forms.Splitter();
        this.pnlEnabled.SuspendLayout();
        this.pnlPreview.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
        this.panelShadow.SuspendLayout();
        this.panelOutline.SuspendLayout();
        this.panel1.SuspendLayout();
        this.gbLogo.SuspendLayout();
        this.avGradientPanel2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
        this.pnlLogoRotation.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numLogoRotation)).BeginInit();
        this.pnlLogoAbsSize.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numLogoAbsSize)).BeginInit();
        this.pnlLogoRelSize.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numLogoRelSize)).BeginInit();
        this.pnlLogoTransparency.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numLogoTransparency)).BeginInit();
        this.pnlLogoEmboss.SuspendLayout();
        this.gbText.SuspendLayout();
        this.pnlTextTitle.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.hlpTextMain)).BeginInit();
        this.pnlTextRotation.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numTextRotation)).BeginInit();
        this.pnlTextTransparency.SuspendLayout();
        this.pnlTextAbsSize.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numTextAbsSize)).BeginInit();
        this.pnlTextEmboss.SuspendLayout();
        this.pnlTextRelSize.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numTextRelSize)).BeginInit();
        this.SuspendLayout();
        // 
        // pnlEnabled
        // 
        this.pnlEnabled.Controls.Add(this.label1);
        this.pnlEnabled.Controls.Add(this.chkEnabled);
        this.pnlEnabled.Dock = System.Windows.Forms.DockStyle.Top;
        this.pnlEnabled.Location = new System.Drawing.Point(0, 0);
        this.pnlEnabled.Name = "pnlEnabled";
        this.pnlEnabled.Size = new System.Drawing.Size(740, 42);
        this.pnlEnabled.TabIndex = 7;
        // 
        // label1
        // 
        this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.label1.BackColor = System.Drawing.SystemColors.ControlDark;
        this.label1.Location = new System.Drawing.Point(14, 37);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(719, 1);
        this.label1.TabIndex = 1;
        this.label1.Text = "label1";
        // 
        // chkEnabled
        // 
        this.chkEnabled.AutoSize = true;
        this.chkEnabled.Location = new System.Drawing.Point(16, 19);
        this.chkEnabled.Name = "chkEnabled";
        this.chkEnabled.Size = new System.Drawing.Size(132, 17);
        this.chkEnabled.TabIndex = 0;
        this.chkEnabled.Text = "Označování povoleno";
        this.chkEnabled.UseVisualStyleBackColor = true;
        this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
        // 
        // pnlPreview
        // 
        this.pnlPreview.Controls.Add(this.pictureBox1);
        this.pnlPreview.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnlPreview.Location = new System.Drawing.Point(502, 42);
        this.pnlPreview.Name = "pnlPreview";
        this.pnlPreview.Padding = new System.Windows.Forms.Padding(5);
        this.pnlPreview.Size = new System.Drawing.Size(238, 470);
        this.pnlPreview.TabIndex = 8;
        // 
        // pictureBox1
        // 
        this.pictureBox1.BackColor = System.Drawing.SystemColors.ButtonFace;
        this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pictureBox1.Location = new System.Drawing.Point(5, 5);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new System.Drawing.Size(228, 460);
        this.pictureBox1.TabIndex = 0;
        this.pictureBox1.TabStop = false;
        this.pictureBox1.SizeChanged += new System.EventHandler(this.pictureBox1_SizeChanged);
        this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
        this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
        this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
        // 
        // panelShadow
        // 
        this.panelShadow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panelShadow.Controls.Add(this.selectShadowColor);
        this.panelShadow.Controls.Add(this.cbShadowStrength);
        this.panelShadow.Location = new System.Drawing.Point(700, 129);
        this.panelShadow.Name = "panelShadow";
        this.panelShadow.Size = new System.Drawing.Size(219, 82);
        this.panelShadow.TabIndex = 2;
        this.panelShadow.Visible = false;
        // 
        // selectShadowColor
        // 
        this.selectShadowColor.AutoEnabled = false;
        this.selectShadowColor.AutoHideCode = true;
        this.selectShadowColor.AutoHideCodeTimeout = 1500;
        this.selectShadowColor.ColorLabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.selectShadowColor.ColorValue = System.Drawing.Color.Black;
        this.selectShadowColor.CssValue = "#000";
        this.selectShadowColor.CustomColors = null;
        this.selectShadowColor.DefaultValue = null;
        this.selectShadowColor.ElementName = null;
        this.selectShadowColor.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.selectShadowColor.Infrastructure = null;
        this.selectShadowColor.LabelVisible = false;
        this.selectShadowColor.Location = new System.Drawing.Point(3, 27);
        this.selectShadowColor.Name = "selectShadowColor";
        this.selectShadowColor.ParentWindow = null;
        this.selectShadowColor.Size = new System.Drawing.Size(209, 50);
        this.selectShadowColor.SolidColorValue = System.Drawing.Color.Black;
        this.selectShadowColor.StyleName = null;
        this.selectShadowColor.TabIndex = 20;
        this.selectShadowColor.Transparency = 0;
        this.selectShadowColor.TransparencyLabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.selectShadowColor.TransparencyVisible = false;
        this.selectShadowColor.TransparentEnabled = false;
        // 
        // cbShadowStrength
        // 
        this.cbShadowStrength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbShadowStrength.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.cbShadowStrength.FormattingEnabled = true;
        this.cbShadowStrength.Items.AddRange(new object[] {
            "slabý",
            "střední",
            "výrazný"});
        this.cbShadowStrength.Location = new System.Drawing.Point(3, 6);
        this.cbShadowStrength.Name = "cbShadowStrength";
        this.cbShadowStrength.Size = new System.Drawing.Size(179, 20);
        this.cbShadowStrength.TabIndex = 19;
        this.cbShadowStrength.SelectedIndexChanged += new System.EventHandler(this.cbShadowStrength_SelectedIndexChanged);
        // 
        // panelOutline
        // 
        this.panelOutline.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panelOutline.Controls.Add(this.selectOutlineColor);
        this.panelOutline.Controls.Add(this.cbTextOutlineTransparency);
        this.panelOutline.Controls.Add(this.cbTextOutlineStrength);
        this.panelOutline.Location = new System.Drawing.Point(700, 0);
        this.panelOutline.Name = "panelOutline";
        this.panelOutline.Size = new System.Drawing.Size(219, 110);
        this.panelOutline.TabIndex = 1;
        this.panelOutline.Visible = false;
        // 
        // selectOutlineColor
        // 
        this.selectOutlineColor.AutoEnabled = false;
        this.selectOutlineColor.AutoHideCode = true;
        this.selectOutlineColor.AutoHideCodeTimeout = 1500;
        this.selectOutlineColor.ColorLabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.selectOutlineColor.ColorValue = System.Drawing.Color.White;
        this.selectOutlineColor.CssValue = "#fff";
        this.selectOutlineColor.CustomColors = null;
        this.selectOutlineColor.DefaultValue = null;
        this.selectOutlineColor.ElementName = null;
        this.selectOutlineColor.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.selectOutlineColor.Infrastructure = null;
        this.selectOutlineColor.LabelVisible = false;
        this.selectOutlineColor.Location = new System.Drawing.Point(3, 56);
        this.selectOutlineColor.Name = "selectOutlineColor";
        this.selectOutlineColor.ParentWindow = null;
        this.selectOutlineColor.Size = new System.Drawing.Size(209, 50);
        this.selectOutlineColor.SolidColorValue = System.Drawing.Color.White;
        this.selectOutlineColor.StyleName = null;
        this.selectOutlineColor.TabIndex = 20;
        this.selectOutlineColor.Transparency = 0;
        this.selectOutlineColor.TransparencyLabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.selectOutlineColor.TransparencyVisible = false;
        this.selectOutlineColor.TransparentEnabled = false;
        // 
        // cbTextOutlineTransparency
        // 
        this.cbTextOutlineTransparency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbTextOutlineTransparency.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.cbTextOutlineTransparency.FormattingEnabled = true;
        this.cbTextOutlineTransparency.IntegralHeight = false;
        this.cbTextOutlineTransparency.ItemHeight = 12;
        this.cbTextOutlineTransparency.Items.AddRange(new object[] {
            "průhledný jako text",
            "velmi průhledný",
            "slabě průhledný",
            "neprůhledný"});
        this.cbTextOutlineTransparency.Location = new System.Drawing.Point(3, 30);
        this.cbTextOutlineTransparency.Name = "cbTextOutlineTransparency";
        this.cbTextOutlineTransparency.Size = new System.Drawing.Size(179, 20);
        this.cbTextOutlineTransparency.TabIndex = 19;
        this.cbTextOutlineTransparency.SelectedIndexChanged += new System.EventHandler(this.cbTextOutlineTransparency_SelectedIndexChanged);
        // 
        // cbTextOutlineStrength
        // 
        this.cbTextOutlineStrength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbTextOutlineStrength.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.cbTextOutlineStrength.FormattingEnabled = true;
        this.cbTextOutlineStrength.Items.AddRange(new object[] {
            "velmi tenký",
            "tenký",
            "střední",
            "silný",
            "velmi silný"});
        this.cbTextOutlineStrength.Location = new System.Drawing.Point(3, 6);
        this.cbTextOutlineStrength.Name = "cbTextOutlineStrength";
        this.cbTextOutlineStrength.Size = new System.Drawing.Size(179, 20);
        this.cbTextOutlineStrength.TabIndex = 19;
        this.cbTextOutlineStrength.SelectedIndexChanged += new System.EventHandler(this.cbTextOutlineStrength_SelectedIndexChanged);
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.gbLogo);
        this.panel1.Controls.Add(this.gbText);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
        this.panel1.Location = new System.Drawing.Point(0, 42);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(502, 470);
        this.panel1.TabIndex = 9;
        this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
        // 
        // gbLogo
        // 
        this.gbLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left));
        this.gbLogo.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
        this.gbLogo.BackgroundImageEnabled = false;
        this.gbLogo.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
        this.gbLogo.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
        this.gbLogo.Controls.Add(this.chkAdjustLogo);
        this.gbLogo.Controls.Add(this.lblLogoEffect);
        this.gbLogo.Controls.Add(this.cbLogoEffect);
        this.gbLogo.Controls.Add(this.cbLogoSizeType);
        this.gbLogo.Controls.Add(this.cbLogoPosition);
        this.gbLogo.Controls.Add(this.lblLogoSizeType);
        this.gbLogo.Controls.Add(this.lblLogoPosition);
        this.gbLogo.Controls.Add(this.lblLogoFile);
        this.gbLogo.Controls.Add(this.avGradientPanel2);
        this.gbLogo.Controls.Add(this.imgLogoSelector);
        this.gbLogo.Controls.Add(this.pnlLogoRotation);
        this.gbLogo.Controls.Add(this.pnlLogoAbsSize);
        this.gbLogo.Controls.Add(this.pnlLogoRelSize);
        this.gbLogo.Controls.Add(this.pnlLogoTransparency);
        this.gbLogo.Controls.Add(this.pnlLogoEmboss);
        this.gbLogo.DoubleBufferedEnabled = true;
        this.gbLogo.DrawBottomLine = true;
        this.gbLogo.DrawGradient = false;
        this.gbLogo.DrawLeftLine = true;
        this.gbLogo.DrawRightLine = true;
        this.gbLogo.DrawTopLine = false;
        this.gbLogo.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
        this.gbLogo.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
        this.gbLogo.FrameRightColor = System.Drawing.SystemColors.ControlLight;
        this.gbLogo.FrameTopColor = System.Drawing.SystemColors.ControlLight;
        this.gbLogo.GradientAngle = 90F;
        this.gbLogo.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
        this.gbLogo.Image = null;
        this.gbLogo.ImageXPos = 4;
        this.gbLogo.ImageYPos = 3;
        this.gbLogo.InnerMargin = new System.Windows.Forms.Padding(0);
        this.gbLogo.Location = new System.Drawing.Point(8, 256);
        this.gbLogo.Margin = new System.Windows.Forms.Padding(0);
        this.gbLogo.MinimumSize = new System.Drawing.Size(489, 64);
        this.gbLogo.Name = "gbLogo";
        this.gbLogo.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
        this.gbLogo.Resizable = false;
        this.gbLogo.Size = new System.Drawing.Size(489, 201);
        this.gbLogo.TabIndex = 7;
        this.gbLogo.Text = " ";
        this.gbLogo.TextMargin = new System.Windows.Forms.Padding(0);
        this.gbLogo.ThemesEnabled = false;
        this.gbLogo.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
        this.gbLogo.Enter += new System.EventHandler(this.gbLogo_Enter);
        this.gbLogo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gbLogo_MouseClick);
        // 
        // chkAdjustLogo
        // 
        this.chkAdjustLogo.AutoSize = true;
        this.chkAdjustLogo.Location = new System.Drawing.Point(18, 179);
        this.chkAdjustLogo.Name = "chkAdjustLogo";
        this.chkAdjustLogo.Size = new System.Drawing.Size(141, 17);
        this.chkAdjustLogo.TabIndex = 8;
        this.chkAdjustLogo.Text = "Přizpůsobit jasu obrázku";
        this.chkAdjustLogo.UseVisualStyleBackColor = true;
        this.chkAdjustLogo.CheckedChanged += new System.EventHandler(this.chkAdjustLogo_CheckedChanged);
        // 
        // lblLogoEffect
        // 
        this.lblLogoEffect.AutoSize = true;
        this.lblLogoEffect.Location = new System.Drawing.Point(18, 123);
        this.lblLogoEffect.Name = "lblLogoEffect";
        this.lblLogoEffect.Size = new System.Drawing.Size(35, 13);
        this.lblLogoEffect.TabIndex = 20;
        this.lblLogoEffect.Text = "Efekt:";
        // 
        // cbLogoEffect
        // 
        this.cbLogoEffect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbLogoEffect.FormattingEnabled = true;
        this.cbLogoEffect.Items.AddRange(new object[] {
            "Poloprůhlednost",
            "Reliéf"});
        this.cbLogoEffect.Location = new System.Drawing.Point(99, 120);
        this.cbLogoEffect.Name = "cbLogoEffect";
        this.cbLogoEffect.Size = new System.Drawing.Size(201, 21);
        this.cbLogoEffect.TabIndex = 21;
        this.cbLogoEffect.SelectedIndexChanged += new System.EventHandler(this.cbLogoEffect_SelectedIndexChanged);
        // 
        // cbLogoSizeType
        // 
        this.cbLogoSizeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbLogoSizeType.FormattingEnabled = true;
        this.cbLogoSizeType.Items.AddRange(new object[] {
            "automatická podle obrázku",
            "pevná",
            "původní"});
        this.cbLogoSizeType.Location = new System.Drawing.Point(99, 92);
        this.cbLogoSizeType.Name = "cbLogoSizeType";
        this.cbLogoSizeType.Size = new System.Drawing.Size(201, 21);
        this.cbLogoSizeType.TabIndex = 19;
        this.cbLogoSizeType.SelectedIndexChanged += new System.EventHandler(this.cbLogoSizeType_SelectedIndexChanged);
        // 
        // cbLogoPosition
        // 
        this.cbLogoPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbLogoPosition.FormattingEnabled = true;
        this.cbLogoPosition.Items.AddRange(new object[] {
            "Vlevo nahoře",
            "Vpravo nahoře",
            "Uprostřed",
            "Vlevo dole",
            "Vpravo dole",
            "Od spodu nahoru"});
        this.cbLogoPosition.Location = new System.Drawing.Point(99, 65);
        this.cbLogoPosition.Name = "cbLogoPosition";
        this.cbLogoPosition.Size = new System.Drawing.Size(201, 21);
        this.cbLogoPosition.TabIndex = 19;
        this.cbLogoPosition.SelectedIndexChanged += new System.EventHandler(this.cbLogoPosition_SelectedIndexChanged);
        // 
        // lblLogoSizeType
        // 
        this.lblLogoSizeType.AutoSize = true;
        this.lblLogoSizeType.Location = new System.Drawing.Point(18, 95);
        this.lblLogoSizeType.Name = "lblLogoSizeType";
        this.lblLogoSizeType.Size = new System.Drawing.Size(47, 13);
        this.lblLogoSizeType.TabIndex = 16;
        this.lblLogoSizeType.Text = "Velikost:";
        // 
        // lblLogoPosition
        // 
        this.lblLogoPosition.AutoSize = true;
        this.lblLogoPosition.Location = new System.Drawing.Point(18, 68);
        this.lblLogoPosition.Name = "lblLogoPosition";
        this.lblLogoPosition.Size = new System.Drawing.Size(54, 13);
        this.lblLogoPosition.TabIndex = 16;
        this.lblLogoPosition.Text = "Umístění:";
        // 
        // lblLogoFile
        // 
        this.lblLogoFile.AutoSize = true;
        this.lblLogoFile.Location = new System.Drawing.Point(18, 40);
        this.lblLogoFile.Name = "lblLogoFile";
        this.lblLogoFile.Size = new System.Drawing.Size(34, 13);
        this.lblLogoFile.TabIndex = 16;
        this.lblLogoFile.Text = "Logo:";
        // 
        // avGradientPanel2
        // 
        this.avGradientPanel2.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
        this.avGradientPanel2.BackgroundImageEnabled = false;
        this.avGradientPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
        this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
        this.avGradientPanel2.Controls.Add(this.pictureBox2);
        this.avGradientPanel2.Controls.Add(this.chkUseLogo);
        this.avGradientPanel2.Dock = System.Windows.Forms.DockStyle.Top;
        this.avGradientPanel2.DoubleBufferedEnabled = true;
        this.avGradientPanel2.DrawBottomLine = true;
        this.avGradientPanel2.DrawGradient = true;
        this.avGradientPanel2.DrawLeftLine = true;
        this.avGradientPanel2.DrawRightLine = false;
        this.avGradientPanel2.DrawTopLine = false;
        this.avGradientPanel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.avGradientPanel2.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
        this.avGradientPanel2.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
        this.avGradientPanel2.FrameRightColor = System.Drawing.Color.Gray;
        this.avGradientPanel2.FrameTopColor = System.Drawing.Color.Gray;
        this.avGradientPanel2.GradientAngle = 0F;
        this.avGradientPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
        this.avGradientPanel2.Image = null;
        this.avGradientPanel2.ImageXPos = 1;
        this.avGradientPanel2.ImageYPos = 0;
        this.avGradientPanel2.InnerMargin = new System.Windows.Forms.Padding(0);
        this.avGradientPanel2.Location = new System.Drawing.Point(0, 1);
        this.avGradientPanel2.Margin = new System.Windows.Forms.Padding(1);
        this.avGradientPanel2.Name = "avGradientPanel2";
        this.avGradientPanel2.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.avGradientPanel2.Resizable = false;
        this.avGradientPanel2.Size = new System.Drawing.Size(489, 16);
        this.avGradientPanel2.TabIndex = 15;
        this.avGradientPanel2.Text = " ";
        this.avGradientPanel2.TextMargin = new System.Windows.Forms.Padding(0);
        this.avGradientPanel2.ThemesEnabled = false;
        this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
        // 
        // pictureBox2
        // 
        this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
        this.pictureBox2.Location = new System.Drawing.Point(474, 1);
        this.pictureBox2.Margin = new System.Windows.Forms.Padding(0);
        this.pictureBox2.Name = "pictureBox2";
        this.pictureBox2.Size = new System.Drawing.Size(14, 14);
        this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.pictureBox2.TabIndex = 13;
        this.pictureBox2.TabStop = false;
        this.pictureBox2.Visible = false;
        // 
        // chkUseLogo
        // 
        this.chkUseLogo.AutoSize = true;
        this.chkUseLogo.BackColor = System.Drawing.Color.Transparent;
        this.chkUseLogo.Location = new System.Drawing.Point(9, 1);
        this.chkUseLogo.Name = "chkUseLogo";
        this.chkUseLogo.Size = new System.Drawing.Size(156, 17);
        this.chkUseLogo.TabIndex = 1;
        this.chkUseLogo.Text = "Překrýt obrázek logem";
        this.chkUseLogo.UseVisualStyleBackColor = false;
        this.chkUseLogo.CheckedChanged += new System.EventHandler(this.chkUseLogo_CheckedChanged);
        // 
        // imgLogoSelector
        // 
        this.imgLogoSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.imgLogoSelector.BackColor = System.Drawing.Color.Transparent;
        this.imgLogoSelector.FileName = "";
        this.imgLogoSelector.FilterTextID = ((long)(546));
        this.imgLogoSelector.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.imgLogoSelector.Infrastructure = null;
        this.imgLogoSelector.Location = new System.Drawing.Point(98, 23);
        this.imgLogoSelector.Name = "imgLogoSelector";
        this.imgLogoSelector.Size = new System.Drawing.Size(381, 42);
        this.imgLogoSelector.TabIndex = 27;
        // 
        // pnlLogoRotation
        // 
        this.pnlLogoRotation.Controls.Add(this.lblRotaionGrades);
        this.pnlLogoRotation.Controls.Add(this.lblLogoRotation);
        this.pnlLogoRotation.Controls.Add(this.numLogoRotation);
        this.pnlLogoRotation.Location = new System.Drawing.Point(324, 66);
        this.pnlLogoRotation.Name = "pnlLogoRotation";
        this.pnlLogoRotation.Size = new System.Drawing.Size(155, 22);
        this.pnlLogoRotation.TabIndex = 25;
        this.pnlLogoRotation.Visible = false;
        // 
        // lblRotaionGrades
        // 
        this.lblRotaionGrades.AutoSize = true;
        this.lblRotaionGrades.Location = new System.Drawing.Point(111, 2);
        this.lblRotaionGrades.Name = "lblRotaionGrades";
        this.lblRotaionGrades.Size = new System.Drawing.Size(39, 13);
        this.lblRotaionGrades.TabIndex = 24;
        this.lblRotaionGrades.Text = "stupňů";
        // 
        // lblLogoRotation
        // 
        this.lblLogoRotation.AutoSize = true;
        this.lblLogoRotation.Location = new System.Drawing.Point(3, 2);
        this.lblLogoRotation.Name = "lblLogoRotation";
        this.lblLogoRotation.Size = new System.Drawing.Size(44, 13);
        this.lblLogoRotation.TabIndex = 24;
        this.lblLogoRotation.Text = "Náklon:";
        // 
        // numLogoRotation
        // 
        this.numLogoRotation.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
        this.numLogoRotation.Location = new System.Drawing.Point(56, 0);
        this.numLogoRotation.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
        this.numLogoRotation.Minimum = new decimal(new int[] {
            90,
            0,
            0,
            -2147483648});
        this.numLogoRotation.Name = "numLogoRotation";
        this.numLogoRotation.SelectAllOnFocus = false;
        this.numLogoRotation.Size = new System.Drawing.Size(50, 20);
        this.numLogoRotation.TabIndex = 23;
        this.numLogoRotation.ValueChanged += new System.EventHandler(this.pkNumericUpDown1_ValueChanged);
        // 
        // pnlLogoAbsSize
        // 
        this.pnlLogoAbsSize.Controls.Add(this.lblLogoAbsSize);
        this.pnlLogoAbsSize.Controls.Add(this.numLogoAbsSize);
        this.pnlLogoAbsSize.Controls.Add(this.lblSizePoints);
        this.pnlLogoAbsSize.Location = new System.Drawing.Point(324, 92);
        this.pnlLogoAbsSize.Name = "pnlLogoAbsSize";
        this.pnlLogoAbsSize.Size = new System.Drawing.Size(155, 22);
        this.pnlLogoAbsSize.TabIndex = 25;
        this.pnlLogoAbsSize.Visible = false;
        // 
        // lblLogoAbsSize
        // 
        this.lblLogoAbsSize.AutoSize = true;
        this.lblLogoAbsSize.Location = new System.Drawing.Point(3, 2);
        this.lblLogoAbsSize.Name = "lblLogoAbsSize";
        this.lblLogoAbsSize.Size = new System.Drawing.Size(47, 13);
        this.lblLogoAbsSize.TabIndex = 8;
        this.lblLogoAbsSize.Text = "Velikost:";
        // 
        // numLogoAbsSize
        // 
        this.numLogoAbsSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
        this.numLogoAbsSize.Location = new System.Drawing.Point(56, 0);
        this.numLogoAbsSize.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
        this.numLogoAbsSize.Name = "numLogoAbsSize";
        this.numLogoAbsSize.SelectAllOnFocus = false;
        this.numLogoAbsSize.Size = new System.Drawing.Size(50, 20);
        this.numLogoAbsSize.TabIndex = 7;
        this.numLogoAbsSize.ValueChanged += new System.EventHandler(this.numLogoAbsSize_ValueChanged);
        // 
        // lblSizePoints
        // 
        this.lblSizePoints.AutoSize = true;
        this.lblSizePoints.Location = new System.Drawing.Point(116, 2);
        this.lblSizePoints.Name = "lblSizePoints";
        this.lblSizePoints.Size = new System.Drawing.Size(31, 13);
        this.lblSizePoints.TabIndex = 24;
        this.lblSizePoints.Text = "bodů";
        // 
        // pnlLogoRelSize
        // 
        this.pnlLogoRelSize.Controls.Add(this.lblLogoRelSizeSuffix);
        this.pnlLogoRelSize.Controls.Add(this.numLogoRelSize);
        this.pnlLogoRelSize.Location = new System.Drawing.Point(324, 92);
        this.pnlLogoRelSize.Name = "pnlLogoRelSize";
        this.pnlLogoRelSize.Size = new System.Drawing.Size(155, 22);
        this.pnlLogoRelSize.TabIndex = 25;
        this.pnlLogoRelSize.Visible = false;
        // 
        // lblLogoRelSizeSuffix
        // 
        this.lblLogoRelSizeSuffix.AutoSize = true;
        this.lblLogoRelSizeSuffix.Location = new System.Drawing.Point(57, 4);
        this.lblLogoRelSizeSuffix.Name = "lblLogoRelSizeSuffix";
        this.lblLogoRelSizeSuffix.Size = new System.Drawing.Size(86, 13);
        this.lblLogoRelSizeSuffix.TabIndex = 8;
        this.lblLogoRelSizeSuffix.Text = "%  šířky obrázku";
        // 
        // numLogoRelSize
        // 
        this.numLogoRelSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
        this.numLogoRelSize.Location = new System.Drawing.Point(1, 1);
        this.numLogoRelSize.Name = "numLogoRelSize";
        this.numLogoRelSize.SelectAllOnFocus = false;
        this.numLogoRelSize.Size = new System.Drawing.Size(50, 20);
        this.numLogoRelSize.TabIndex = 7;
        this.numLogoRelSize.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
        this.numLogoRelSize.ValueChanged += new System.EventHandler(this.numLogoRelSize_ValueChanged);
        // 
        // pnlLogoTransparency
        // 
        this.pnlLogoTransparency.Controls.Add(this.lblLogoTransparencyProc);
        this.pnlLogoTransparency.Controls.Add(this.lblLogoTransparency);
        this.pnlLogoTransparency.Controls.Add(this.numLogoTransparency);
        this.pnlLogoTransparency.Location = new System.Drawing.Point(3, 145);
        this.pnlLogoTransparency.Name = "pnlLogoTransparency";
        this.pnlLogoTransparency.Size = new System.Drawing.Size(468, 32);
        this.pnlLogoTransparency.TabIndex = 22;
        // 
        // lblLogoTransparencyProc
        // 
        this.lblLogoTransparencyProc.AutoSize = true;
        this.lblLogoTransparencyProc.Location = new System.Drawing.Point(221, 9);
        this.lblLogoTransparencyProc.Name = "lblLogoTransparencyProc";
        this.lblLogoTransparencyProc.Size = new System.Drawing.Size(15, 13);
        this.lblLogoTransparencyProc.TabIndex = 27;
        this.lblLogoTransparencyProc.Text = "%";
        // 
        // lblLogoTransparency
        // 
        this.lblLogoTransparency.AutoSize = true;
        this.lblLogoTransparency.Location = new System.Drawing.Point(93, 9);
        this.lblLogoTransparency.Name = "lblLogoTransparency";
        this.lblLogoTransparency.Size = new System.Drawing.Size(66, 13);
        this.lblLogoTransparency.TabIndex = 26;
        this.lblLogoTransparency.Text = "Průhlednost:";
        // 
        // numLogoTransparency
        // 
        this.numLogoTransparency.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
        this.numLogoTransparency.Location = new System.Drawing.Point(165, 7);
        this.numLogoTransparency.Name = "numLogoTransparency";
        this.numLogoTransparency.SelectAllOnFocus = false;
        this.numLogoTransparency.Size = new System.Drawing.Size(50, 20);
        this.numLogoTransparency.TabIndex = 25;
        this.numLogoTransparency.ValueChanged += new System.EventHandler(this.numLogoTransparency_ValueChanged);
        // 
        // pnlLogoEmboss
        // 
        this.pnlLogoEmboss.Controls.Add(this.cbLogoEmbossStrength);
        this.pnlLogoEmboss.Location = new System.Drawing.Point(3, 143);
        this.pnlLogoEmboss.Name = "pnlLogoEmboss";
        this.pnlLogoEmboss.Size = new System.Drawing.Size(464, 34);
        this.pnlLogoEmboss.TabIndex = 26;
        // 
        // cbLogoEmbossStrength
        // 
        this.cbLogoEmbossStrength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbLogoEmbossStrength.FormattingEnabled = true;
        this.cbLogoEmbossStrength.Items.AddRange(new object[] {
            "slabý",
            "střední",
            "výrazný"});
        this.cbLogoEmbossStrength.Location = new System.Drawing.Point(96, 6);
        this.cbLogoEmbossStrength.Name = "cbLogoEmbossStrength";
        this.cbLogoEmbossStrength.Size = new System.Drawing.Size(124, 21);
        this.cbLogoEmbossStrength.TabIndex = 19;
        this.cbLogoEmbossStrength.SelectedIndexChanged += new System.EventHandler(this.cbLogoEmbossStrength_SelectedIndexChanged);
        // 
        // gbText
        // 
        this.gbText.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
        this.gbText.BackgroundImageEnabled = false;
        this.gbText.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
        this.gbText.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
        this.gbText.Controls.Add(this.chkAdjustColor);
        this.gbText.Controls.Add(this.lblTextEffect);
        this.gbText.Controls.Add(this.cbTextEffect);
        this.gbText.Controls.Add(this.cbFontFamily);
        this.gbText.Controls.Add(this.cbTextSizeType);
        this.gbText.Controls.Add(this.cbTextPosition);
        this.gbText.Controls.Add(this.lblFontFamily);
        this.gbText.Controls.Add(this.tbText);
        this.gbText.Controls.Add(this.lblTextSizeType);
        this.gbText.Controls.Add(this.cbTextType);
        this.gbText.Controls.Add(this.lblTextPosition);
        this.gbText.Controls.Add(this.lblTextType);
        this.gbText.Controls.Add(this.chkItalic);
        this.gbText.Controls.Add(this.chkBold);
        this.gbText.Controls.Add(this.pnlTextTitle);
        this.gbText.Controls.Add(this.pnlTextRotation);
        this.gbText.Controls.Add(this.pnlTextTransparency);
        this.gbText.Controls.Add(this.pnlTextAbsSize);
        this.gbText.Controls.Add(this.pnlTextEmboss);
        this.gbText.Controls.Add(this.pnlTextRelSize);
        this.gbText.DoubleBufferedEnabled = true;
        this.gbText.DrawBottomLine = true;
        this.gbText.DrawGradient = false;
        this.gbText.DrawLeftLine = true;
        this.gbText.DrawRightLine = true;
        this.gbText.DrawTopLine = false;
        this.gbText.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
        this.gbText.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
        this.gbText.FrameRightColor = System.Drawing.SystemColors.ControlLight;
        this.gbText.FrameTopColor = System.Drawing.SystemColors.ControlLight;
        this.gbText.GradientAngle = 90F;
        this.gbText.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
        this.gbText.Image = null;
        this.gbText.ImageXPos = 4;
        this.gbText.ImageYPos = 3;
        this.gbText.InnerMargin = new System.Windows.Forms.Padding(0);
        this.gbText.Location = new System.Drawing.Point(8, 9);
        this.gbText.Margin = new System.Windows.Forms.Padding(0);
        this.gbText.MinimumSize = new System.Drawing.Size(489, 64);
        this.gbText.Name = "gbText";
        this.gbText.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
        this.gbText.Resizable = false;
        this.gbText.Size = new System.Drawing.Size(489, 235);
        this.gbText.TabIndex = 6;
        this.gbText.Text = " ";
        this.gbText.TextMargin = new System.Windows.Forms.Padding(0);
        this.gbText.ThemesEnabled = false;
        this.gbText.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
        this.gbText.Enter += new System.EventHandler(this.gbText_Enter);
        this.gbText.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gbText_MouseClick);
        // 
        // chkAdjustColor
        // 
        this.chkAdjustColor.AutoSize = true;
        this.chkAdjustColor.Location = new System.Drawing.Point(18, 213);
        this.chkAdjustColor.Name = "chkAdjustColor";
        this.chkAdjustColor.Size = new System.Drawing.Size(141, 17);
        this.chkAdjustColor.TabIndex = 8;
        this.chkAdjustColor.Text = "Přizpůsobit jasu obrázku";
        this.chkAdjustColor.UseVisualStyleBackColor = true;
        this.chkAdjustColor.CheckedChanged += new System.EventHandler(this.chkAdjustColor_CheckedChanged);
        // 
        // lblTextEffect
        // 
        this.lblTextEffect.AutoSize = true;
        this.lblTextEffect.Location = new System.Drawing.Point(18, 140);
        this.lblTextEffect.Name = "lblTextEffect";
        this.lblTextEffect.Size = new System.Drawing.Size(35, 13);
        this.lblTextEffect.TabIndex = 20;
        this.lblTextEffect.Text = "Efekt:";
        // 
        // cbTextEffect
        // 
        this.cbTextEffect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbTextEffect.FormattingEnabled = true;
        this.cbTextEffect.Items.AddRange(new object[] {
            "Poloprůhlednost",
            "Reliéf"});
        this.cbTextEffect.Location = new System.Drawing.Point(99, 137);
        this.cbTextEffect.Name = "cbTextEffect";
        this.cbTextEffect.Size = new System.Drawing.Size(201, 21);
        this.cbTextEffect.TabIndex = 21;
        this.cbTextEffect.SelectedIndexChanged += new System.EventHandler(this.cbTextEffect_SelectedIndexChanged);
        // 
        // cbFontFamily
        // 
        this.cbFontFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbFontFamily.FormattingEnabled = true;
        this.cbFontFamily.Items.AddRange(new object[] {
            "Arial",
            "Times New Roman",
            "Courier",
            "Script MT Bold",
            "Verdana"});
        this.cbFontFamily.Location = new System.Drawing.Point(99, 110);
        this.cbFontFamily.Name = "cbFontFamily";
        this.cbFontFamily.Size = new System.Drawing.Size(201, 21);
        this.cbFontFamily.TabIndex = 19;
        this.cbFontFamily.SelectedIndexChanged += new System.EventHandler(this.cbFontFamily_SelectedIndexChanged);
        // 
        // cbTextSizeType
        // 
        this.cbTextSizeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbTextSizeType.FormattingEnabled = true;
        this.cbTextSizeType.Items.AddRange(new object[] {
            "automatická podle obrázku",
            "pevná"});
        this.cbTextSizeType.Location = new System.Drawing.Point(99, 83);
        this.cbTextSizeType.Name = "cbTextSizeType";
        this.cbTextSizeType.Size = new System.Drawing.Size(201, 21);
        this.cbTextSizeType.TabIndex = 19;
        this.cbTextSizeType.SelectedIndexChanged += new System.EventHandler(this.cbTextSizeType_SelectedIndexChanged);
        // 
        // cbTextPosition
        // 
        this.cbTextPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbTextPosition.FormattingEnabled = true;
        this.cbTextPosition.Items.AddRange(new object[] {
            "Vlevo nahoře",
            "Vpravo nahoře",
            "Uprostřed",
            "Vlevo dole",
            "Vpravo dole",
            "Od spodu nahoru"});
        this.cbTextPosition.Location = new System.Drawing.Point(99, 56);
        this.cbTextPosition.Name = "cbTextPosition";
        this.cbTextPosition.Size = new System.Drawing.Size(201, 21);
        this.cbTextPosition.TabIndex = 19;
        this.cbTextPosition.SelectedIndexChanged += new System.EventHandler(this.cbTextPosition_SelectedIndexChanged);
        // 
        // lblFontFamily
        // 
        this.lblFontFamily.AutoSize = true;
        this.lblFontFamily.Location = new System.Drawing.Point(18, 113);
        this.lblFontFamily.Name = "lblFontFamily";
        this.lblFontFamily.Size = new System.Drawing.Size(40, 13);
        this.lblFontFamily.TabIndex = 16;
        this.lblFontFamily.Text = "Písmo:";
        // 
        // tbText
        // 
        this.tbText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.tbText.Location = new System.Drawing.Point(324, 28);
        this.tbText.Name = "tbText";
        this.tbText.Size = new System.Drawing.Size(155, 20);
        this.tbText.TabIndex = 18;
        this.tbText.TextChanged += new System.EventHandler(this.tbText_TextChanged);
        // 
        // lblTextSizeType
        // 
        this.lblTextSizeType.AutoSize = true;
        this.lblTextSizeType.Location = new System.Drawing.Point(18, 86);
        this.lblTextSizeType.Name = "lblTextSizeType";
        this.lblTextSizeType.Size = new System.Drawing.Size(47, 13);
        this.lblTextSizeType.TabIndex = 16;
        this.lblTextSizeType.Text = "Velikost:";
        // 
        // cbTextType
        // 
        this.cbTextType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbTextType.FormattingEnabled = true;
        this.cbTextType.Items.AddRange(new object[] {
            "název domény",
            "vlastní text"});
        this.cbTextType.Location = new System.Drawing.Point(99, 28);
        this.cbTextType.Name = "cbTextType";
        this.cbTextType.Size = new System.Drawing.Size(201, 21);
        this.cbTextType.TabIndex = 17;
        this.cbTextType.SelectedIndexChanged += new System.EventHandler(this.cbTextType_SelectedIndexChanged);
        // 
        // lblTextPosition
        // 
        this.lblTextPosition.AutoSize = true;
        this.lblTextPosition.Location = new System.Drawing.Point(18, 59);
        this.lblTextPosition.Name = "lblTextPosition";
        this.lblTextPosition.Size = new System.Drawing.Size(54, 13);
        this.lblTextPosition.TabIndex = 16;
        this.lblTextPosition.Text = "Umístění:";
        // 
        // lblTextType
        // 
        this.lblTextType.AutoSize = true;
        this.lblTextType.Location = new System.Drawing.Point(18, 31);
        this.lblTextType.Name = "lblTextType";
        this.lblTextType.Size = new System.Drawing.Size(31, 13);
        this.lblTextType.TabIndex = 16;
        this.lblTextType.Text = "Text:";
        // 
        // chkItalic
        // 
        this.chkItalic.AutoSize = true;
        this.chkItalic.Location = new System.Drawing.Point(387, 114);
        this.chkItalic.Name = "chkItalic";
        this.chkItalic.Size = new System.Drawing.Size(63, 17);
        this.chkItalic.TabIndex = 1;
        this.chkItalic.Text = "Kurzíva";
        this.chkItalic.UseVisualStyleBackColor = true;
        this.chkItalic.CheckedChanged += new System.EventHandler(this.chkItalic_CheckedChanged);
        // 
        // chkBold
        // 
        this.chkBold.AutoSize = true;
        this.chkBold.Location = new System.Drawing.Point(324, 114);
        this.chkBold.Name = "chkBold";
        this.chkBold.Size = new System.Drawing.Size(57, 17);
        this.chkBold.TabIndex = 1;
        this.chkBold.Text = "Tučné";
        this.chkBold.UseVisualStyleBackColor = true;
        this.chkBold.CheckedChanged += new System.EventHandler(this.chkBold_CheckedChanged);
        // 
        // pnlTextTitle
        // 
        this.pnlTextTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
        this.pnlTextTitle.BackgroundImageEnabled = false;
        this.pnlTextTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
        this.pnlTextTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
        this.pnlTextTitle.Controls.Add(this.hlpTextMain);
        this.pnlTextTitle.Controls.Add(this.chkUseText);
        this.pnlTextTitle.Dock = System.Windows.Forms.DockStyle.Top;
        this.pnlTextTitle.DoubleBufferedEnabled = true;
        this.pnlTextTitle.DrawBottomLine = true;
        this.pnlTextTitle.DrawGradient = true;
        this.pnlTextTitle.DrawLeftLine = true;
        this.pnlTextTitle.DrawRightLine = false;
        this.pnlTextTitle.DrawTopLine = false;
        this.pnlTextTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.pnlTextTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
        this.pnlTextTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
        this.pnlTextTitle.FrameRightColor = System.Drawing.Color.Gray;
        this.pnlTextTitle.FrameTopColor = System.Drawing.Color.Gray;
        this.pnlTextTitle.GradientAngle = 0F;
        this.pnlTextTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
        this.pnlTextTitle.Image = null;
        this.pnlTextTitle.ImageXPos = 1;
        this.pnlTextTitle.ImageYPos = 0;
        this.pnlTextTitle.InnerMargin = new System.Windows.Forms.Padding(0);
        this.pnlTextTitle.Location = new System.Drawing.Point(0, 1);
        this.pnlTextTitle.Margin = new System.Windows.Forms.Padding(1);
        this.pnlTextTitle.Name = "pnlTextTitle";
        this.pnlTextTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.pnlTextTitle.Resizable = false;
        this.pnlTextTitle.Size = new System.Drawing.Size(489, 16);
        this.pnlTextTitle.TabIndex = 15;
        this.pnlTextTitle.Text = " ";
        this.pnlTextTitle.TextMargin = new System.Windows.Forms.Padding(0);
        this.pnlTextTitle.ThemesEnabled = false;
        this.pnlTextTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
        // 
        // hlpTextMain
        // 
        this.hlpTextMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.hlpTextMain.Image = ((System.Drawing.Image)(resources.GetObject("hlpTextMain.Image")));
        this.hlpTextMain.Location = new System.Drawing.Point(474, 1);
        this.hlpTextMain.Margin = new System.Windows.Forms.Padding(0);
        this.hlpTextMain.Name = "hlpTextMain";
        this.hlpTextMain.Size = new System.Drawing.Size(14, 14);
        this.hlpTextMain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.hlpTextMain.TabIndex = 13;
        this.hlpTextMain.TabStop = false;
        this.hlpTextMain.Visible = false;
        // 
        // chkUseText
        // 
        this.chkUseText.AutoSize = true;
        this.chkUseText.BackColor = System.Drawing.Color.Transparent;
        this.chkUseText.Location = new System.Drawing.Point(9, 1);
        this.chkUseText.Name = "chkUseText";
        this.chkUseText.Size = new System.Drawing.Size(163, 17);
        this.chkUseText.TabIndex = 1;
        this.chkUseText.Text = "Překrýt obrázek textem";
        this.chkUseText.UseVisualStyleBackColor = false;
        this.chkUseText.CheckedChanged += new System.EventHandler(this.chkUseText_CheckedChanged);
        // 
        // pnlTextRotation
        // 
        this.pnlTextRotation.Controls.Add(this.lblTextRotationSuffix);
        this.pnlTextRotation.Controls.Add(this.lblTextRotation);
        this.pnlTextRotation.Controls.Add(this.numTextRotation);
        this.pnlTextRotation.Location = new System.Drawing.Point(324, 57);
        this.pnlTextRotation.Name = "pnlTextRotation";
        this.pnlTextRotation.Size = new System.Drawing.Size(155, 22);
        this.pnlTextRotation.TabIndex = 25;
        this.pnlTextRotation.Visible = false;
        // 
        // lblTextRotationSuffix
        // 
        this.lblTextRotationSuffix.AutoSize = true;
        this.lblTextRotationSuffix.Location = new System.Drawing.Point(111, 2);
        this.lblTextRotationSuffix.Name = "lblTextRotationSuffix";
        this.lblTextRotationSuffix.Size = new System.Drawing.Size(39, 13);
        this.lblTextRotationSuffix.TabIndex = 24;
        this.lblTextRotationSuffix.Text = "stupňů";
        // 
        // lblTextRotation
        // 
        this.lblTextRotation.AutoSize = true;
        this.lblTextRotation.Location = new System.Drawing.Point(3, 2);
        this.lblTextRotation.Name = "lblTextRotation";
        this.lblTextRotation.Size = new System.Drawing.Size(44, 13);
        this.lblTextRotation.TabIndex = 24;
        this.lblTextRotation.Text = "Náklon:";
        // 
        // numTextRotation
        // 
        this.numTextRotation.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
        this.numTextRotation.Location = new System.Drawing.Point(56, 0);
        this.numTextRotation.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
        this.numTextRotation.Minimum = new decimal(new int[] {
            90,
            0,
            0,
            -2147483648});
        this.numTextRotation.Name = "numTextRotation";
        this.numTextRotation.SelectAllOnFocus = false;
        this.numTextRotation.Size = new System.Drawing.Size(50, 20);
        this.numTextRotation.TabIndex = 23;
        this.numTextRotation.ValueChanged += new System.EventHandler(this.numTextRotation_ValueChanged);
        // 
        // pnlTextTransparency
        // 
        this.pnlTextTransparency.Controls.Add(this.selectColor1);
        this.pnlTextTransparency.Controls.Add(this.btnShowOutline);
        this.pnlTextTransparency.Controls.Add(this.btnShowShadow);
        this.pnlTextTransparency.Controls.Add(this.chkOutline);
        this.pnlTextTransparency.Controls.Add(this.chkDropShadow);
        this.pnlTextTransparency.Location = new System.Drawing.Point(3, 160);
        this.pnlTextTransparency.Name = "pnlTextTransparency";
        this.pnlTextTransparency.Size = new System.Drawing.Size(468, 54);
        this.pnlTextTransparency.TabIndex = 22;
        // 
        // selectColor1
        // 
        this.selectColor1.AutoEnabled = false;
        this.selectColor1.AutoHideCode = true;
        this.selectColor1.AutoHideCodeTimeout = 750;
        this.selectColor1.ColorLabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.selectColor1.ColorValue = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
        this.selectColor1.CssValue = "rgba(255,0,0,0.50)";
        this.selectColor1.CustomColors = null;
        this.selectColor1.DefaultValue = null;
        this.selectColor1.ElementName = null;
        this.selectColor1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.selectColor1.Infrastructure = null;
        this.selectColor1.LabelVisible = true;
        this.selectColor1.Location = new System.Drawing.Point(51, 2);
        this.selectColor1.Name = "selectColor1";
        this.selectColor1.ParentWindow = null;
        this.selectColor1.Size = new System.Drawing.Size(417, 28);
        this.selectColor1.SolidColorValue = System.Drawing.Color.Red;
        this.selectColor1.StyleName = null;
        this.selectColor1.TabIndex = 7;
        this.selectColor1.Transparency = 50;
        this.selectColor1.TransparencyLabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.selectColor1.TransparencyVisible = true;
        this.selectColor1.TransparentEnabled = false;
        // 
        // btnShowOutline
        // 
        this.btnShowOutline.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
        this.btnShowOutline.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnShowOutline.Image = global::Quaretix.InShop.Designer.Modules.Watermarking.Properties.Resources.arrow_down_8x8;
        this.btnShowOutline.Location = new System.Drawing.Point(224, 35);
        this.btnShowOutline.Margin = new System.Windows.Forms.Padding(0);
        this.btnShowOutline.Name = "btnShowOutline";
        this.btnShowOutline.Padding = new System.Windows.Forms.Padding(1);
        this.btnShowOutline.Size = new System.Drawing.Size(17, 17);
        this.btnShowOutline.TabIndex = 8;
        this.btnShowOutline.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.btnShowOutline.UseVisualStyleBackColor = true;
        this.btnShowOutline.Visible = false;
        this.btnShowOutline.Click += new System.EventHandler(this.btnShowOutline_Click);
        // 
        // btnShowShadow
        // 
        this.btnShowShadow.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
        this.btnShowShadow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnShowShadow.Image = global::Quaretix.InShop.Designer.Modules.Watermarking.Properties.Resources.arrow_down_8x8;
        this.btnShowShadow.Location = new System.Drawing.Point(107, 35);
        this.btnShowShadow.Margin = new System.Windows.Forms.Padding(0);
        this.btnShowShadow.Name = "btnShowShadow";
        this.btnShowShadow.Padding = new System.Windows.Forms.Padding(1);
        this.btnShowShadow.Size = new System.Drawing.Size(17, 17);
        this.btnShowShadow.TabIndex = 9;
        this.btnShowShadow.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.btnShowShadow.UseVisualStyleBackColor = true;
        this.btnShowShadow.Visible = false;
        this.btnShowShadow.Click += new System.EventHandler(this.btnShowShadow_Click);
        // 
        // chkOutline
        // 
        this.chkOutline.AutoSize = true;
        this.chkOutline.Location = new System.Drawing.Point(169, 35);
        this.chkOutline.Name = "chkOutline";
        this.chkOutline.Size = new System.Drawing.Size(51, 17);
        this.chkOutline.TabIndex = 6;
        this.chkOutline.Text = "Okraj";
        this.chkOutline.UseVisualStyleBackColor = true;
        this.chkOutline.CheckedChanged += new System.EventHandler(this.chkOutline_CheckedChanged);
        this.chkOutline.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkOutline_KeyDown);
        // 
        // chkDropShadow
        // 
        this.chkDropShadow.AutoSize = true;
        this.chkDropShadow.Location = new System.Drawing.Point(55, 35);
        this.chkDropShadow.Name = "chkDropShadow";
        this.chkDropShadow.Size = new System.Drawing.Size(46, 17);
        this.chkDropShadow.TabIndex = 6;
        this.chkDropShadow.Text = "Stín";
        this.chkDropShadow.UseVisualStyleBackColor = true;
        this.chkDropShadow.CheckedChanged += new System.EventHandler(this.chkDropShadow_CheckedChanged);
        this.chkDropShadow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkDropShadow_KeyDown);
        // 
        // pnlTextAbsSize
        // 
        this.pnlTextAbsSize.Controls.Add(this.lblTextSize);
        this.pnlTextAbsSize.Controls.Add(this.numTextAbsSize);
        this.pnlTextAbsSize.Controls.Add(this.lblTextSizeSuffix);
        this.pnlTextAbsSize.Location = new System.Drawing.Point(324, 83);
        this.pnlTextAbsSize.Name = "pnlTextAbsSize";
        this.pnlTextAbsSize.Size = new System.Drawing.Size(155, 22);
        this.pnlTextAbsSize.TabIndex = 25;
        this.pnlTextAbsSize.Visible = false;
        // 
        // lblTextSize
        // 
        this.lblTextSize.AutoSize = true;
        this.lblTextSize.Location = new System.Drawing.Point(3, 2);
        this.lblTextSize.Name = "lblTextSize";
        this.lblTextSize.Size = new System.Drawing.Size(47, 13);
        this.lblTextSize.TabIndex = 8;
        this.lblTextSize.Text = "Velikost:";
        // 
        // numTextAbsSize
        // 
        this.numTextAbsSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
        this.numTextAbsSize.Location = new System.Drawing.Point(56, 0);
        this.numTextAbsSize.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
        this.numTextAbsSize.Name = "numTextAbsSize";
        this.numTextAbsSize.SelectAllOnFocus = false;
        this.numTextAbsSize.Size = new System.Drawing.Size(50, 20);
        this.numTextAbsSize.TabIndex = 7;
        this.numTextAbsSize.Value = new decimal(new int[] {
            24,
            0,
            0,
            0});
        this.numTextAbsSize.ValueChanged += new System.EventHandler(this.numTextAbsSize_ValueChanged);
        // 
        // lblTextSizeSuffix
        // 
        this.lblTextSizeSuffix.AutoSize = true;
        this.lblTextSizeSuffix.Location = new System.Drawing.Point(116, 2);
        this.lblTextSizeSuffix.Name = "lblTextSizeSuffix";
        this.lblTextSizeSuffix.Size = new System.Drawing.Size(31, 13);
        this.lblTextSizeSuffix.TabIndex = 24;
        this.lblTextSizeSuffix.Text = "bodů";
        // 
        // pnlTextEmboss
        // 
        this.pnlTextEmboss.Controls.Add(this.cbTextEmbossStrength);
        this.pnlTextEmboss.Location = new System.Drawing.Point(3, 160);
        this.pnlTextEmboss.Name = "pnlTextEmboss";
        this.pnlTextEmboss.Size = new System.Drawing.Size(464, 47);
        this.pnlTextEmboss.TabIndex = 26;
        // 
        // cbTextEmbossStrength
        // 
        this.cbTextEmbossStrength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbTextEmbossStrength.FormattingEnabled = true;
        this.cbTextEmbossStrength.Items.AddRange(new object[] {
            "slabý",
            "střední",
            "výrazný"});
        this.cbTextEmbossStrength.Location = new System.Drawing.Point(96, 7);
        this.cbTextEmbossStrength.Name = "cbTextEmbossStrength";
        this.cbTextEmbossStrength.Size = new System.Drawing.Size(124, 21);
        this.cbTextEmbossStrength.TabIndex = 19;
        this.cbTextEmbossStrength.SelectedIndexChanged += new System.EventHandler(this.cbTextEmbossStrength_SelectedIndexChanged);
        // 
        // pnlTextRelSize
        // 
        this.pnlTextRelSize.Controls.Add(this.lblTextRelSizeSuffix);
        this.pnlTextRelSize.Controls.Add(this.numTextRelSize);
        this.pnlTextRelSize.Location = new System.Drawing.Point(324, 83);
        this.pnlTextRelSize.Name = "pnlTextRelSize";
        this.pnlTextRelSize.Size = new System.Drawing.Size(155, 22);
        this.pnlTextRelSize.TabIndex = 25;
        this.pnlTextRelSize.Visible = false;
        // 
        // lblTextRelSizeSuffix
        // 
        this.lblTextRelSizeSuffix.AutoSize = true;
        this.lblTextRelSizeSuffix.Location = new System.Drawing.Point(57, 4);
        this.lblTextRelSizeSuffix.Name = "lblTextRelSizeSuffix";
        this.lblTextRelSizeSuffix.Size = new System.Drawing.Size(86, 13);
        this.lblTextRelSizeSuffix.TabIndex = 8;
        this.lblTextRelSizeSuffix.Text = "%  šířky obrázku";
        // 
        // numTextRelSize
        // 
        this.numTextRelSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
        this.numTextRelSize.Location = new System.Drawing.Point(1, 1);
        this.numTextRelSize.Name = "numTextRelSize";
        this.numTextRelSize.SelectAllOnFocus = false;
        this.numTextRelSize.Size = new System.Drawing.Size(50, 20);
        this.numTextRelSize.TabIndex = 7;
        this.numTextRelSize.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
        this.numTextRelSize.ValueChanged += new System.EventHandler(this.numTextRelSize_ValueChanged);
        // 
        // splitter1
        // 
        this.splitter1.Location = new System.Drawing.Point(502, 42);
        this.splitter1.MinSize = 500;
        this.splitter1.Name = "splitter1";
        this.splitter1.Size = new System.Drawing.Size(3, 470);
        this.splitter1.TabIndex = 1;
        this.splitter1.TabStop = false;
        // 
        // SingleSettingControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.splitter1);
        this.Controls.Add(this.pnlPreview);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.pnlEnabled);
        this.Controls.Add(this.panelOutline);
        this.Controls.Add(this.panelShadow);
        this.Name = "SingleSettingControl";
        this.Size = new System.Drawing.Size(740, 512);
        this.pnlEnabled.ResumeLayout(false);
        this.pnlEnabled.PerformLayout();
        this.pnlPreview.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
        this.panelShadow.ResumeLayout(false);
        this.panelOutline.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        this.gbLogo.ResumeLayout(false);
        this.gbLogo.PerformLayout();
        this.avGradientPanel2.ResumeLayout(false);
        this.avGradientPanel2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
        this.pnlLogoRotation.ResumeLayout(false);
        this.pnlLogoRotation.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numLogoRotation)).EndInit();
        this.pnlLogoAbsSize.ResumeLayout(false);
        this.pnlLogoAbsSize.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numLogoAbsSize)).EndInit();
        this.pnlLogoRelSize.ResumeLayout(false);
        this.pnlLogoRelSize.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numLogoRelSize)).EndInit();
        this.pnlLogoTransparency.ResumeLayout(false);
        this.pnlLogoTransparency.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numLogoTransparency)).EndInit();
        this.pnlLogoEmboss.ResumeLayout(false);
        this.gbText.ResumeLayout(false);
        this.gbText.PerformLayout();
        this.pnlTextTitle.ResumeLayout(false);
        this.pnlTextTitle.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.hlpTextMain)).EndInit();
        this.pnlTextRotation.ResumeLayout(false);
        this.pnlTextRotation.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numTextRotation)).EndInit();
        this.pnlTextTransparency.ResumeLayout(false);
        this.pnlTextTransparency.PerformLayout();
        this.pnlTextAbsSize.ResumeLayout(false);
        this.pnlTextAbsSize.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numTextAbsSize)).EndInit();
        this.pnlTextEmboss.ResumeLayout(false);
        this.pnlTextRelSize.ResumeLayout(false);
        this.pnlTextRelSize.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numTextRelSize)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Panel pnlEnabled;
    private System.Windows.Forms.CheckBox chkEnabled;
    private System.Windows.Forms.CheckBox chkUseText;
    private System.Windows.Forms.TextBox tbText;
    private System.Windows.Forms.ComboBox cbTextType;
    private System.Windows.Forms.Label lblTextType;
    private System.Windows.Forms.Label lblTextSizeType;
    private System.Windows.Forms.ComboBox cbTextSizeType;
    private System.Windows.Forms.ComboBox cbTextPosition;
    private System.Windows.Forms.Label lblTextPosition;
    private System.Windows.Forms.ComboBox cbFontFamily;
    private System.Windows.Forms.Label lblFontFamily;
    private System.Windows.Forms.CheckBox chkItalic;
    private System.Windows.Forms.CheckBox chkBold;
    private System.Windows.Forms.Panel pnlTextTransparency;
    private System.Windows.Forms.CheckBox chkDropShadow;
    private System.Windows.Forms.Label lblTextEffect;
    private System.Windows.Forms.ComboBox cbTextEffect;
    private SelectColor selectColor1;
    private System.Windows.Forms.Label lblTextRotationSuffix;
    private System.Windows.Forms.Label lblTextRotation;
    private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numTextRotation;
    private System.Windows.Forms.Panel pnlTextRelSize;
    private System.Windows.Forms.Label lblTextRelSizeSuffix;
    private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numTextRelSize;
    private System.Windows.Forms.CheckBox chkAdjustColor;
    private System.Windows.Forms.Panel pnlTextAbsSize;
    private System.Windows.Forms.Label lblTextSize;
    private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numTextAbsSize;
    private System.Windows.Forms.Label lblTextSizeSuffix;
    private System.Windows.Forms.Panel pnlTextRotation;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Panel pnlPreview;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Splitter splitter1;
    private System.Windows.Forms.CheckBox chkOutline;
    private System.Windows.Forms.Button btnShowOutline;
    private System.Windows.Forms.Button btnShowShadow;
    private System.Windows.Forms.Panel panelOutline;
    private System.Windows.Forms.ComboBox cbTextOutlineTransparency;
    private System.Windows.Forms.ComboBox cbTextOutlineStrength;
    private SelectColor selectOutlineColor;
    private System.Windows.Forms.Panel panelShadow;
    private SelectColor selectShadowColor;
    private System.Windows.Forms.ComboBox cbShadowStrength;
    private System.Windows.Forms.Panel pnlTextEmboss;
    private System.Windows.Forms.ComboBox cbTextEmbossStrength;
    private GUI.Components.AVGradientPanel gbText;
    private GUI.Components.AVGradientPanel pnlTextTitle;
    private System.Windows.Forms.PictureBox hlpTextMain;
    private GUI.Components.AVGradientPanel gbLogo;
    private System.Windows.Forms.CheckBox chkAdjustLogo;
    private System.Windows.Forms.Label lblLogoEffect;
    private System.Windows.Forms.ComboBox cbLogoEffect;
    private System.Windows.Forms.ComboBox cbLogoSizeType;
    private System.Windows.Forms.ComboBox cbLogoPosition;
    private System.Windows.Forms.Label lblLogoSizeType;
    private System.Windows.Forms.Label lblLogoPosition;
    private System.Windows.Forms.Label lblLogoFile;
    private ImageSelector.ImageFileControl imgLogoSelector;
    private GUI.Components.AVGradientPanel avGradientPanel2;
    private System.Windows.Forms.PictureBox pictureBox2;
    private System.Windows.Forms.CheckBox chkUseLogo;
    private System.Windows.Forms.Panel pnlLogoRotation;
    private System.Windows.Forms.Label lblRotaionGrades;
    private System.Windows.Forms.Label lblLogoRotation;
    private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numLogoRotation;
    private System.Windows.Forms.Panel pnlLogoRelSize;
    private System.Windows.Forms.Label lblLogoRelSizeSuffix;
    private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numLogoRelSize;
    private System.Windows.Forms.Panel pnlLogoAbsSize;
    private System.Windows.Forms.Label lblLogoAbsSize;
    private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numLogoAbsSize;
    private System.Windows.Forms.Label lblSizePoints;
    private System.Windows.Forms.Panel pnlLogoEmboss;
    private System.Windows.Forms.ComboBox cbLogoEmbossStrength;
    private System.Windows.Forms.Panel pnlLogoTransparency;
    private System.Windows.Forms.Label lblLogoTransparencyProc;
    private System.Windows.Forms.Label lblLogoTransparency;
    private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numLogoTransparency;
  }
}
