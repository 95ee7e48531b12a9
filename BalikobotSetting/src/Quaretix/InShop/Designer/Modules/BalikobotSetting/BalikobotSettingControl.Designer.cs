namespace Quaretix.InShop.Designer.Modules.BalikobotSetting
{
    partial class BalikobotSettingControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BalikobotSettingControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.gbRegParams = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.leApiKey = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leUsername = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lblRegParamsSubtitle = new System.Windows.Forms.Label();
            this.gpRegParamsTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpRegParams = new System.Windows.Forms.PictureBox();
            this.chkTestMode = new System.Windows.Forms.CheckBox();
            this.chkActive = new System.Windows.Forms.CheckBox();
            this.tpPayments = new System.Windows.Forms.TabPage();
            this.pnlDeliveries = new System.Windows.Forms.Panel();
            this.gpDeliveryDetail = new System.Windows.Forms.GroupBox();
            this.cbManipulationUnits = new System.Windows.Forms.ComboBox();
            this.numDefaultHeight = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.numDefaultWidth = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.numDefaultWeight = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.numDefaultLength = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.chkUseDefaultWeight = new System.Windows.Forms.CheckBox();
            this.chkUseDefaultSize = new System.Windows.Forms.CheckBox();
            this.cbCarrierServices = new System.Windows.Forms.ComboBox();
            this.cbCarriers = new System.Windows.Forms.ComboBox();
            this.lblDefaultManipulationUnit = new System.Windows.Forms.Label();
            this.lblSelectCarrierService = new System.Windows.Forms.Label();
            this.lblSelectCarrier = new System.Windows.Forms.Label();
            this.lblSelectedDelivery = new System.Windows.Forms.Label();
            this.lblSelectDeliveries = new System.Windows.Forms.Label();
            this.clDeliveries = new Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox();
            this.tpOptions = new System.Windows.Forms.TabPage();
            this.lblWarningEmailRemark = new System.Windows.Forms.Label();
            this.leWarningEmail = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.pnlCaptionWarnings = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.pnTopSeparator = new System.Windows.Forms.Panel();
            this.pnlDescription = new System.Windows.Forms.Panel();
            this.lblTabDesc = new System.Windows.Forms.Label();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
            this.tpMain = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.lblSubtitle = new System.Windows.Forms.Label();
            this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.chkOrderCommentToParcelComment = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.gbRegParams.SuspendLayout();
            this.gpRegParamsTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpRegParams)).BeginInit();
            this.tpPayments.SuspendLayout();
            this.pnlDeliveries.SuspendLayout();
            this.gpDeliveryDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDefaultHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDefaultWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDefaultWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDefaultLength)).BeginInit();
            this.tpOptions.SuspendLayout();
            this.pnlCaptionWarnings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.tpMain.SuspendLayout();
            this.avGradientPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.warningPanel1);
            this.panel1.Controls.Add(this.infoPanel1);
            this.panel1.Controls.Add(this.pnTopSeparator);
            this.panel1.Controls.Add(this.pnlDescription);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Controls.Add(this.tpMain);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1081, 787);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControl1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 235);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1081, 552);
            this.panel2.TabIndex = 22;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpGeneral);
            this.tabControl1.Controls.Add(this.tpPayments);
            this.tabControl1.Controls.Add(this.tpOptions);
            this.tabControl1.Location = new System.Drawing.Point(17, 21);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1045, 515);
            this.tabControl1.TabIndex = 0;
            // 
            // tpGeneral
            // 
            this.tpGeneral.Controls.Add(this.gbRegParams);
            this.tpGeneral.Controls.Add(this.chkTestMode);
            this.tpGeneral.Controls.Add(this.chkActive);
            this.tpGeneral.Location = new System.Drawing.Point(4, 22);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tpGeneral.Size = new System.Drawing.Size(1037, 489);
            this.tpGeneral.TabIndex = 0;
            this.tpGeneral.Text = "Základní nastavení";
            this.tpGeneral.UseVisualStyleBackColor = true;
            // 
            // gbRegParams
            // 
            this.gbRegParams.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.gbRegParams.BackgroundImageEnabled = false;
            this.gbRegParams.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gbRegParams.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gbRegParams.Controls.Add(this.leApiKey);
            this.gbRegParams.Controls.Add(this.leUsername);
            this.gbRegParams.Controls.Add(this.lblRegParamsSubtitle);
            this.gbRegParams.Controls.Add(this.gpRegParamsTitle);
            this.gbRegParams.DoubleBufferedEnabled = true;
            this.gbRegParams.DrawBottomLine = true;
            this.gbRegParams.DrawGradient = false;
            this.gbRegParams.DrawLeftLine = true;
            this.gbRegParams.DrawRightLine = true;
            this.gbRegParams.DrawTopLine = false;
            this.gbRegParams.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gbRegParams.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gbRegParams.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gbRegParams.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gbRegParams.GradientAngle = 90F;
            this.gbRegParams.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbRegParams.Image = null;
            this.gbRegParams.ImageXPos = 4;
            this.gbRegParams.ImageYPos = 3;
            this.gbRegParams.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gbRegParams.Location = new System.Drawing.Point(28, 67);
            this.gbRegParams.Margin = new System.Windows.Forms.Padding(0);
            this.gbRegParams.Name = "gbRegParams";
            this.gbRegParams.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gbRegParams.Resizable = false;
            this.gbRegParams.Size = new System.Drawing.Size(582, 289);
            this.gbRegParams.TabIndex = 6;
            this.gbRegParams.Text = " ";
            this.gbRegParams.TextMargin = new System.Windows.Forms.Padding(0);
            this.gbRegParams.ThemesEnabled = false;
            this.gbRegParams.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // leApiKey
            // 
            this.leApiKey.AcceptsReturn = true;
            this.leApiKey.AcceptsTab = true;
            this.leApiKey.ClearButtonVisible = false;
            this.leApiKey.ClearOnBack = false;
            this.leApiKey.EmptyText = "";
            this.leApiKey.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leApiKey.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leApiKey.LabelSpacing = 6;
            this.leApiKey.LabelText = "Klíč:";
            this.leApiKey.Location = new System.Drawing.Point(147, 127);
            this.leApiKey.Name = "leApiKey";
            this.leApiKey.Size = new System.Drawing.Size(189, 20);
            this.leApiKey.TabIndex = 16;
            this.leApiKey.TextChanged += new System.EventHandler(this.leApiKey_TextChanged);
            // 
            // leUsername
            // 
            this.leUsername.AcceptsReturn = true;
            this.leUsername.AcceptsTab = true;
            this.leUsername.ClearButtonVisible = false;
            this.leUsername.ClearOnBack = false;
            this.leUsername.EmptyText = "";
            this.leUsername.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leUsername.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leUsername.LabelSpacing = 6;
            this.leUsername.LabelText = "Uživatelské jméno:";
            this.leUsername.Location = new System.Drawing.Point(147, 86);
            this.leUsername.Name = "leUsername";
            this.leUsername.Size = new System.Drawing.Size(189, 20);
            this.leUsername.TabIndex = 16;
            this.leUsername.TextChanged += new System.EventHandler(this.leUsername_TextChanged);
            // 
            // lblRegParamsSubtitle
            // 
            this.lblRegParamsSubtitle.AutoSize = true;
            this.lblRegParamsSubtitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblRegParamsSubtitle.Location = new System.Drawing.Point(49, 48);
            this.lblRegParamsSubtitle.Name = "lblRegParamsSubtitle";
            this.lblRegParamsSubtitle.Size = new System.Drawing.Size(302, 13);
            this.lblRegParamsSubtitle.TabIndex = 14;
            this.lblRegParamsSubtitle.Text = "Zadejte údaje potřebné pro přístup k API Balíkobotu";
            // 
            // gpRegParamsTitle
            // 
            this.gpRegParamsTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.gpRegParamsTitle.BackgroundImageEnabled = false;
            this.gpRegParamsTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpRegParamsTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpRegParamsTitle.Controls.Add(this.hlpRegParams);
            this.gpRegParamsTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpRegParamsTitle.DoubleBufferedEnabled = true;
            this.gpRegParamsTitle.DrawBottomLine = true;
            this.gpRegParamsTitle.DrawGradient = true;
            this.gpRegParamsTitle.DrawLeftLine = true;
            this.gpRegParamsTitle.DrawRightLine = false;
            this.gpRegParamsTitle.DrawTopLine = false;
            this.gpRegParamsTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpRegParamsTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpRegParamsTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpRegParamsTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpRegParamsTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpRegParamsTitle.GradientAngle = 0F;
            this.gpRegParamsTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpRegParamsTitle.Image = null;
            this.gpRegParamsTitle.ImageXPos = 1;
            this.gpRegParamsTitle.ImageYPos = 0;
            this.gpRegParamsTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpRegParamsTitle.Location = new System.Drawing.Point(0, 1);
            this.gpRegParamsTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpRegParamsTitle.Name = "gpRegParamsTitle";
            this.gpRegParamsTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpRegParamsTitle.Resizable = false;
            this.gpRegParamsTitle.Size = new System.Drawing.Size(582, 16);
            this.gpRegParamsTitle.TabIndex = 15;
            this.gpRegParamsTitle.Text = "Registrační údaje";
            this.gpRegParamsTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpRegParamsTitle.ThemesEnabled = false;
            this.gpRegParamsTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpRegParams
            // 
            this.hlpRegParams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpRegParams.Image = ((System.Drawing.Image)(resources.GetObject("hlpRegParams.Image")));
            this.hlpRegParams.Location = new System.Drawing.Point(567, 1);
            this.hlpRegParams.Margin = new System.Windows.Forms.Padding(0);
            this.hlpRegParams.Name = "hlpRegParams";
            this.hlpRegParams.Size = new System.Drawing.Size(14, 14);
            this.hlpRegParams.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpRegParams.TabIndex = 13;
            this.hlpRegParams.TabStop = false;
            this.hlpRegParams.Visible = false;
            // 
            // chkTestMode
            // 
            this.chkTestMode.AutoSize = true;
            this.chkTestMode.Location = new System.Drawing.Point(362, 25);
            this.chkTestMode.Name = "chkTestMode";
            this.chkTestMode.Size = new System.Drawing.Size(101, 17);
            this.chkTestMode.TabIndex = 0;
            this.chkTestMode.Text = "Ověřovací mód";
            this.chkTestMode.UseVisualStyleBackColor = true;
            this.chkTestMode.Visible = false;
            // 
            // chkActive
            // 
            this.chkActive.AutoSize = true;
            this.chkActive.Location = new System.Drawing.Point(32, 25);
            this.chkActive.Name = "chkActive";
            this.chkActive.Size = new System.Drawing.Size(151, 17);
            this.chkActive.TabIndex = 0;
            this.chkActive.Text = "Používat službu Balíkobot";
            this.chkActive.UseVisualStyleBackColor = true;
            this.chkActive.CheckedChanged += new System.EventHandler(this.chkActive_CheckedChanged);
            // 
            // tpPayments
            // 
            this.tpPayments.Controls.Add(this.pnlDeliveries);
            this.tpPayments.Location = new System.Drawing.Point(4, 22);
            this.tpPayments.Name = "tpPayments";
            this.tpPayments.Padding = new System.Windows.Forms.Padding(3);
            this.tpPayments.Size = new System.Drawing.Size(1037, 489);
            this.tpPayments.TabIndex = 1;
            this.tpPayments.Text = "Doručovací metody";
            this.tpPayments.UseVisualStyleBackColor = true;
            // 
            // pnlDeliveries
            // 
            this.pnlDeliveries.Controls.Add(this.gpDeliveryDetail);
            this.pnlDeliveries.Controls.Add(this.lblSelectDeliveries);
            this.pnlDeliveries.Controls.Add(this.clDeliveries);
            this.pnlDeliveries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDeliveries.Location = new System.Drawing.Point(3, 3);
            this.pnlDeliveries.Name = "pnlDeliveries";
            this.pnlDeliveries.Size = new System.Drawing.Size(1031, 483);
            this.pnlDeliveries.TabIndex = 0;
            // 
            // gpDeliveryDetail
            // 
            this.gpDeliveryDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gpDeliveryDetail.Controls.Add(this.cbManipulationUnits);
            this.gpDeliveryDetail.Controls.Add(this.numDefaultHeight);
            this.gpDeliveryDetail.Controls.Add(this.numDefaultWidth);
            this.gpDeliveryDetail.Controls.Add(this.numDefaultWeight);
            this.gpDeliveryDetail.Controls.Add(this.numDefaultLength);
            this.gpDeliveryDetail.Controls.Add(this.chkUseDefaultWeight);
            this.gpDeliveryDetail.Controls.Add(this.chkUseDefaultSize);
            this.gpDeliveryDetail.Controls.Add(this.cbCarrierServices);
            this.gpDeliveryDetail.Controls.Add(this.cbCarriers);
            this.gpDeliveryDetail.Controls.Add(this.lblDefaultManipulationUnit);
            this.gpDeliveryDetail.Controls.Add(this.lblSelectCarrierService);
            this.gpDeliveryDetail.Controls.Add(this.lblSelectCarrier);
            this.gpDeliveryDetail.Controls.Add(this.lblSelectedDelivery);
            this.gpDeliveryDetail.Location = new System.Drawing.Point(717, 62);
            this.gpDeliveryDetail.Name = "gpDeliveryDetail";
            this.gpDeliveryDetail.Size = new System.Drawing.Size(277, 345);
            this.gpDeliveryDetail.TabIndex = 17;
            this.gpDeliveryDetail.TabStop = false;
            this.gpDeliveryDetail.Text = "Doručovací metoda";
            this.gpDeliveryDetail.Visible = false;
            // 
            // cbManipulationUnits
            // 
            this.cbManipulationUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbManipulationUnits.FormattingEnabled = true;
            this.cbManipulationUnits.Location = new System.Drawing.Point(27, 216);
            this.cbManipulationUnits.Name = "cbManipulationUnits";
            this.cbManipulationUnits.Size = new System.Drawing.Size(214, 21);
            this.cbManipulationUnits.TabIndex = 4;
            this.cbManipulationUnits.Visible = false;
            this.cbManipulationUnits.SelectedIndexChanged += new System.EventHandler(this.cbManipulationUnits_SelectedIndexChanged);
            this.cbManipulationUnits.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbManipulationUnits_Format);
            this.cbManipulationUnits.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbManipulationUnits_KeyDown);
            this.cbManipulationUnits.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbManipulationUnits_KeyPress);
            // 
            // numDefaultHeight
            // 
            this.numDefaultHeight.Location = new System.Drawing.Point(169, 281);
            this.numDefaultHeight.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numDefaultHeight.Name = "numDefaultHeight";
            this.numDefaultHeight.SelectAllOnFocus = false;
            this.numDefaultHeight.Size = new System.Drawing.Size(54, 20);
            this.numDefaultHeight.TabIndex = 3;
            this.numDefaultHeight.ValueChanged += new System.EventHandler(this.numDefaultHeight_ValueChanged);
            // 
            // numDefaultWidth
            // 
            this.numDefaultWidth.Location = new System.Drawing.Point(109, 281);
            this.numDefaultWidth.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numDefaultWidth.Name = "numDefaultWidth";
            this.numDefaultWidth.SelectAllOnFocus = false;
            this.numDefaultWidth.Size = new System.Drawing.Size(54, 20);
            this.numDefaultWidth.TabIndex = 3;
            this.numDefaultWidth.ValueChanged += new System.EventHandler(this.numDefaultWidth_ValueChanged);
            // 
            // numDefaultWeight
            // 
            this.numDefaultWeight.Location = new System.Drawing.Point(180, 311);
            this.numDefaultWeight.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numDefaultWeight.Name = "numDefaultWeight";
            this.numDefaultWeight.SelectAllOnFocus = false;
            this.numDefaultWeight.Size = new System.Drawing.Size(67, 20);
            this.numDefaultWeight.TabIndex = 3;
            this.numDefaultWeight.ValueChanged += new System.EventHandler(this.numDefaultWeight_ValueChanged);
            // 
            // numDefaultLength
            // 
            this.numDefaultLength.Location = new System.Drawing.Point(49, 281);
            this.numDefaultLength.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numDefaultLength.Name = "numDefaultLength";
            this.numDefaultLength.SelectAllOnFocus = false;
            this.numDefaultLength.Size = new System.Drawing.Size(54, 20);
            this.numDefaultLength.TabIndex = 3;
            this.numDefaultLength.ValueChanged += new System.EventHandler(this.numDefaultLength_ValueChanged);
            // 
            // chkUseDefaultWeight
            // 
            this.chkUseDefaultWeight.AutoSize = true;
            this.chkUseDefaultWeight.Location = new System.Drawing.Point(27, 312);
            this.chkUseDefaultWeight.Name = "chkUseDefaultWeight";
            this.chkUseDefaultWeight.Size = new System.Drawing.Size(147, 17);
            this.chkUseDefaultWeight.TabIndex = 2;
            this.chkUseDefaultWeight.Text = "Použít výchozí hmotnost:";
            this.chkUseDefaultWeight.UseVisualStyleBackColor = true;
            this.chkUseDefaultWeight.CheckedChanged += new System.EventHandler(this.chkUseDefaultWeight_CheckedChanged);
            // 
            // chkUseDefaultSize
            // 
            this.chkUseDefaultSize.AutoSize = true;
            this.chkUseDefaultSize.Location = new System.Drawing.Point(27, 258);
            this.chkUseDefaultSize.Name = "chkUseDefaultSize";
            this.chkUseDefaultSize.Size = new System.Drawing.Size(140, 17);
            this.chkUseDefaultSize.TabIndex = 2;
            this.chkUseDefaultSize.Text = "Použít výchozí rozměry:";
            this.chkUseDefaultSize.UseVisualStyleBackColor = true;
            this.chkUseDefaultSize.CheckedChanged += new System.EventHandler(this.chkUseDefaultSize_CheckedChanged);
            // 
            // cbCarrierServices
            // 
            this.cbCarrierServices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCarrierServices.FormattingEnabled = true;
            this.cbCarrierServices.Location = new System.Drawing.Point(27, 157);
            this.cbCarrierServices.Name = "cbCarrierServices";
            this.cbCarrierServices.Size = new System.Drawing.Size(214, 21);
            this.cbCarrierServices.TabIndex = 1;
            this.cbCarrierServices.SelectedIndexChanged += new System.EventHandler(this.cbCarrierServices_SelectedIndexChanged);
            this.cbCarrierServices.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbCarrierServices_Format);
            // 
            // cbCarriers
            // 
            this.cbCarriers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCarriers.FormattingEnabled = true;
            this.cbCarriers.Location = new System.Drawing.Point(27, 98);
            this.cbCarriers.Name = "cbCarriers";
            this.cbCarriers.Size = new System.Drawing.Size(214, 21);
            this.cbCarriers.TabIndex = 1;
            this.cbCarriers.SelectedIndexChanged += new System.EventHandler(this.cbCarriers_SelectedIndexChanged);
            this.cbCarriers.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbCarriers_Format);
            // 
            // lblDefaultManipulationUnit
            // 
            this.lblDefaultManipulationUnit.AutoSize = true;
            this.lblDefaultManipulationUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblDefaultManipulationUnit.Location = new System.Drawing.Point(26, 200);
            this.lblDefaultManipulationUnit.Name = "lblDefaultManipulationUnit";
            this.lblDefaultManipulationUnit.Size = new System.Drawing.Size(154, 13);
            this.lblDefaultManipulationUnit.TabIndex = 0;
            this.lblDefaultManipulationUnit.Text = "Výchozí manipulační jednotka:";
            this.lblDefaultManipulationUnit.Visible = false;
            // 
            // lblSelectCarrierService
            // 
            this.lblSelectCarrierService.AutoSize = true;
            this.lblSelectCarrierService.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSelectCarrierService.Location = new System.Drawing.Point(26, 141);
            this.lblSelectCarrierService.Name = "lblSelectCarrierService";
            this.lblSelectCarrierService.Size = new System.Drawing.Size(90, 13);
            this.lblSelectCarrierService.TabIndex = 0;
            this.lblSelectCarrierService.Text = "Služba dopravce:";
            // 
            // lblSelectCarrier
            // 
            this.lblSelectCarrier.AutoSize = true;
            this.lblSelectCarrier.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSelectCarrier.Location = new System.Drawing.Point(26, 82);
            this.lblSelectCarrier.Name = "lblSelectCarrier";
            this.lblSelectCarrier.Size = new System.Drawing.Size(103, 13);
            this.lblSelectCarrier.TabIndex = 0;
            this.lblSelectCarrier.Text = "Přiřazený dopravce:";
            // 
            // lblSelectedDelivery
            // 
            this.lblSelectedDelivery.AutoSize = true;
            this.lblSelectedDelivery.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSelectedDelivery.Location = new System.Drawing.Point(26, 37);
            this.lblSelectedDelivery.Name = "lblSelectedDelivery";
            this.lblSelectedDelivery.Size = new System.Drawing.Size(98, 13);
            this.lblSelectedDelivery.TabIndex = 0;
            this.lblSelectedDelivery.Text = "- není vybraná -";
            // 
            // lblSelectDeliveries
            // 
            this.lblSelectDeliveries.AutoSize = true;
            this.lblSelectDeliveries.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSelectDeliveries.Location = new System.Drawing.Point(37, 33);
            this.lblSelectDeliveries.Name = "lblSelectDeliveries";
            this.lblSelectDeliveries.Size = new System.Drawing.Size(361, 13);
            this.lblSelectDeliveries.TabIndex = 16;
            this.lblSelectDeliveries.Text = "Zvolte, pro které doručovací metody používat službu Balíkobot";
            // 
            // clDeliveries
            // 
            this.clDeliveries.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clDeliveries.CheckOnCheckBoxOnly = false;
            this.clDeliveries.CheckOnDoubleClick = true;
            this.clDeliveries.FormattingEnabled = true;
            this.clDeliveries.HighlightedItem = -1;
            this.clDeliveries.HighlightedItems = ((System.Collections.Generic.List<int>)(resources.GetObject("clDeliveries.HighlightedItems")));
            this.clDeliveries.HighlightType = Quaretix.InShop.Designer.GUI.Components.ColorElement.HighlightBackground;
            this.clDeliveries.HightlightEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.clDeliveries.HightlightFontStyle = System.Drawing.FontStyle.Bold;
            this.clDeliveries.HightlightStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.clDeliveries.Location = new System.Drawing.Point(40, 59);
            this.clDeliveries.Name = "clDeliveries";
            this.clDeliveries.SetCheckOnClickDisabled = true;
            this.clDeliveries.Size = new System.Drawing.Size(646, 349);
            this.clDeliveries.TabIndex = 0;
            this.clDeliveries.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clDeliveries_ItemCheck);
            this.clDeliveries.SelectedIndexChanged += new System.EventHandler(this.clDeliveries_SelectedIndexChanged);
            this.clDeliveries.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.clDeliveries_Format);
            // 
            // tpOptions
            // 
            this.tpOptions.Controls.Add(this.chkOrderCommentToParcelComment);
            this.tpOptions.Controls.Add(this.lblWarningEmailRemark);
            this.tpOptions.Controls.Add(this.leWarningEmail);
            this.tpOptions.Controls.Add(this.avGradientPanel1);
            this.tpOptions.Controls.Add(this.pnlCaptionWarnings);
            this.tpOptions.Location = new System.Drawing.Point(4, 22);
            this.tpOptions.Name = "tpOptions";
            this.tpOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tpOptions.Size = new System.Drawing.Size(1037, 489);
            this.tpOptions.TabIndex = 4;
            this.tpOptions.Text = "Možnosti";
            this.tpOptions.UseVisualStyleBackColor = true;
            // 
            // lblWarningEmailRemark
            // 
            this.lblWarningEmailRemark.AutoSize = true;
            this.lblWarningEmailRemark.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblWarningEmailRemark.Location = new System.Drawing.Point(63, 326);
            this.lblWarningEmailRemark.Name = "lblWarningEmailRemark";
            this.lblWarningEmailRemark.Size = new System.Drawing.Size(365, 13);
            this.lblWarningEmailRemark.TabIndex = 20;
            this.lblWarningEmailRemark.Text = "Není-li vyplněno, budou se varování odesílat na hlavní adresu obchodníka";
            this.lblWarningEmailRemark.Visible = false;
            // 
            // leWarningEmail
            // 
            this.leWarningEmail.AcceptsReturn = true;
            this.leWarningEmail.AcceptsTab = true;
            this.leWarningEmail.ClearButtonVisible = false;
            this.leWarningEmail.ClearOnBack = false;
            this.leWarningEmail.EmptyText = "";
            this.leWarningEmail.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leWarningEmail.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leWarningEmail.LabelSpacing = 8;
            this.leWarningEmail.LabelText = "Zasílat na emailovou adresu";
            this.leWarningEmail.Location = new System.Drawing.Point(195, 302);
            this.leWarningEmail.Name = "leWarningEmail";
            this.leWarningEmail.Size = new System.Drawing.Size(277, 20);
            this.leWarningEmail.TabIndex = 0;
            this.leWarningEmail.Visible = false;
            // 
            // pnlCaptionWarnings
            // 
            this.pnlCaptionWarnings.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.pnlCaptionWarnings.BackgroundImageEnabled = false;
            this.pnlCaptionWarnings.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.pnlCaptionWarnings.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.pnlCaptionWarnings.Controls.Add(this.pictureBox1);
            this.pnlCaptionWarnings.DoubleBufferedEnabled = true;
            this.pnlCaptionWarnings.DrawBottomLine = true;
            this.pnlCaptionWarnings.DrawGradient = true;
            this.pnlCaptionWarnings.DrawLeftLine = true;
            this.pnlCaptionWarnings.DrawRightLine = false;
            this.pnlCaptionWarnings.DrawTopLine = false;
            this.pnlCaptionWarnings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pnlCaptionWarnings.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.pnlCaptionWarnings.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.pnlCaptionWarnings.FrameRightColor = System.Drawing.Color.Gray;
            this.pnlCaptionWarnings.FrameTopColor = System.Drawing.Color.Gray;
            this.pnlCaptionWarnings.GradientAngle = 0F;
            this.pnlCaptionWarnings.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pnlCaptionWarnings.Image = null;
            this.pnlCaptionWarnings.ImageXPos = 1;
            this.pnlCaptionWarnings.ImageYPos = 0;
            this.pnlCaptionWarnings.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pnlCaptionWarnings.Location = new System.Drawing.Point(34, 265);
            this.pnlCaptionWarnings.Margin = new System.Windows.Forms.Padding(1);
            this.pnlCaptionWarnings.Name = "pnlCaptionWarnings";
            this.pnlCaptionWarnings.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.pnlCaptionWarnings.Resizable = false;
            this.pnlCaptionWarnings.Size = new System.Drawing.Size(582, 16);
            this.pnlCaptionWarnings.TabIndex = 16;
            this.pnlCaptionWarnings.Text = "Bezpečnostní upozornění";
            this.pnlCaptionWarnings.TextMargin = new System.Windows.Forms.Padding(0);
            this.pnlCaptionWarnings.ThemesEnabled = false;
            this.pnlCaptionWarnings.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.pnlCaptionWarnings.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(567, 1);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(14, 14);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // warningPanel1
            // 
            this.warningPanel1.ArrowsLayout = Quaretix.InShop.Designer.GUI.Components.ArrowsLayout.Horizontal;
            this.warningPanel1.AutoChange = false;
            this.warningPanel1.AutoHide = true;
            this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.White;
            this.warningPanel1.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.warningPanel1.CanClose = true;
            this.warningPanel1.CloseLastEnabled = true;
            this.warningPanel1.CounterVisible = false;
            this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
            this.warningPanel1.H1Color = System.Drawing.Color.Black;
            this.warningPanel1.H1Size = 14F;
            this.warningPanel1.IconSize = Quaretix.InShop.Designer.GUI.Components.IconSize.Small;
            this.warningPanel1.Location = new System.Drawing.Point(0, 179);
            this.warningPanel1.Name = "warningPanel1";
            this.warningPanel1.Owner = this.panel1;
            this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.warningPanel1.Period = 300;
            this.warningPanel1.SelectedIndex = -1;
            this.warningPanel1.Size = new System.Drawing.Size(1081, 56);
            this.warningPanel1.SoundForAnnouncementEnabled = false;
            this.warningPanel1.SoundForInfoEnabled = false;
            this.warningPanel1.SoundForLightWarningEnabled = false;
            this.warningPanel1.SoundForOfferEnabled = false;
            this.warningPanel1.SoundsEnabled = false;
            this.warningPanel1.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Default;
            this.warningPanel1.TabIndex = 0;
            this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
            this.warningPanel1.TopMargin = 7;
            this.warningPanel1.Visible = false;
            // 
            // infoPanel1
            // 
            this.infoPanel1.ArrowsLayout = Quaretix.InShop.Designer.GUI.Components.ArrowsLayout.Horizontal;
            this.infoPanel1.AutoChange = false;
            this.infoPanel1.AutoHide = true;
            this.infoPanel1.BackgroundColorEnd = System.Drawing.Color.White;
            this.infoPanel1.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.infoPanel1.CanClose = true;
            this.infoPanel1.CloseLastEnabled = false;
            this.infoPanel1.CounterVisible = false;
            this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoPanel1.FrameColor = System.Drawing.Color.Silver;
            this.infoPanel1.H1Color = System.Drawing.Color.Black;
            this.infoPanel1.H1Size = 14F;
            this.infoPanel1.IconSize = Quaretix.InShop.Designer.GUI.Components.IconSize.Small;
            this.infoPanel1.Location = new System.Drawing.Point(0, 104);
            this.infoPanel1.Name = "infoPanel1";
            this.infoPanel1.Owner = this.panel1;
            this.infoPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.infoPanel1.Period = 300;
            this.infoPanel1.SelectedIndex = -1;
            this.infoPanel1.Size = new System.Drawing.Size(1081, 75);
            this.infoPanel1.SoundForAnnouncementEnabled = false;
            this.infoPanel1.SoundForInfoEnabled = false;
            this.infoPanel1.SoundForLightWarningEnabled = false;
            this.infoPanel1.SoundForOfferEnabled = false;
            this.infoPanel1.SoundsEnabled = false;
            this.infoPanel1.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Default;
            this.infoPanel1.TabIndex = 23;
            this.infoPanel1.TextColor = System.Drawing.SystemColors.InfoText;
            this.infoPanel1.TextStyle = System.Drawing.FontStyle.Regular;
            this.infoPanel1.TopMargin = 7;
            // 
            // pnTopSeparator
            // 
            this.pnTopSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTopSeparator.Location = new System.Drawing.Point(0, 94);
            this.pnTopSeparator.Name = "pnTopSeparator";
            this.pnTopSeparator.Size = new System.Drawing.Size(1081, 10);
            this.pnTopSeparator.TabIndex = 21;
            // 
            // pnlDescription
            // 
            this.pnlDescription.BackColor = System.Drawing.Color.Transparent;
            this.pnlDescription.Controls.Add(this.lblTabDesc);
            this.pnlDescription.Controls.Add(this.pbImage);
            this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDescription.Location = new System.Drawing.Point(0, 50);
            this.pnlDescription.Name = "pnlDescription";
            this.pnlDescription.Padding = new System.Windows.Forms.Padding(5);
            this.pnlDescription.Size = new System.Drawing.Size(1081, 44);
            this.pnlDescription.TabIndex = 20;
            // 
            // lblTabDesc
            // 
            this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblTabDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTabDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTabDesc.Location = new System.Drawing.Point(109, 5);
            this.lblTabDesc.Name = "lblTabDesc";
            this.lblTabDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblTabDesc.Size = new System.Drawing.Size(967, 34);
            this.lblTabDesc.TabIndex = 3;
            this.lblTabDesc.Text = "Balíkobot";
            this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbImage.Image = global::BalikobotSetting.Properties.Resources.Balikobot_logo;
            this.pbImage.Location = new System.Drawing.Point(5, 5);
            this.pbImage.Name = "pbImage";
            this.pbImage.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.pbImage.Size = new System.Drawing.Size(104, 34);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbImage.TabIndex = 2;
            this.pbImage.TabStop = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSaveChanges});
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1081, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.Enabled = false;
            this.btnSaveChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Size = new System.Drawing.Size(41, 22);
            this.btnSaveChanges.Text = "&Uložit";
            this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
            // 
            // tpMain
            // 
            this.tpMain.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpMain.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.tpMain.BackgroundImageEnabled = false;
            this.tpMain.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpMain.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpMain.Controls.Add(this.lblSubtitle);
            this.tpMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpMain.DoubleBufferedEnabled = true;
            this.tpMain.DrawBottomLine = true;
            this.tpMain.DrawGradient = false;
            this.tpMain.DrawLeftLine = false;
            this.tpMain.DrawRightLine = false;
            this.tpMain.DrawTopLine = false;
            this.tpMain.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpMain.ForeColor = System.Drawing.Color.White;
            this.tpMain.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpMain.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpMain.FrameRightColor = System.Drawing.Color.Gray;
            this.tpMain.FrameTopColor = System.Drawing.Color.Gray;
            this.tpMain.GradientAngle = 90F;
            this.tpMain.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpMain.Image = null;
            this.tpMain.ImageXPos = 4;
            this.tpMain.ImageYPos = 3;
            this.tpMain.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpMain.Location = new System.Drawing.Point(0, 0);
            this.tpMain.Name = "tpMain";
            this.tpMain.Resizable = false;
            this.tpMain.Size = new System.Drawing.Size(1081, 25);
            this.tpMain.TabIndex = 1;
            this.tpMain.Text = "Balíkobot";
            this.tpMain.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpMain.ThemesEnabled = true;
            this.tpMain.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblSubtitle
            // 
            this.lblSubtitle.AutoSize = true;
            this.lblSubtitle.BackColor = System.Drawing.Color.Transparent;
            this.lblSubtitle.Font = new System.Drawing.Font("Arial", 12F);
            this.lblSubtitle.Location = new System.Drawing.Point(148, 4);
            this.lblSubtitle.Name = "lblSubtitle";
            this.lblSubtitle.Size = new System.Drawing.Size(333, 18);
            this.lblSubtitle.TabIndex = 0;
            this.lblSubtitle.Text = "Propojení s externí službou pro expedici zásilek";
            // 
            // avGradientPanel1
            // 
            this.avGradientPanel1.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.avGradientPanel1.BackgroundImageEnabled = false;
            this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.Controls.Add(this.pictureBox2);
            this.avGradientPanel1.DoubleBufferedEnabled = true;
            this.avGradientPanel1.DrawBottomLine = true;
            this.avGradientPanel1.DrawGradient = true;
            this.avGradientPanel1.DrawLeftLine = true;
            this.avGradientPanel1.DrawRightLine = false;
            this.avGradientPanel1.DrawTopLine = false;
            this.avGradientPanel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avGradientPanel1.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.GradientAngle = 0F;
            this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avGradientPanel1.Image = null;
            this.avGradientPanel1.ImageXPos = 1;
            this.avGradientPanel1.ImageYPos = 0;
            this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.Location = new System.Drawing.Point(34, 30);
            this.avGradientPanel1.Margin = new System.Windows.Forms.Padding(1);
            this.avGradientPanel1.Name = "avGradientPanel1";
            this.avGradientPanel1.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.avGradientPanel1.Resizable = false;
            this.avGradientPanel1.Size = new System.Drawing.Size(582, 16);
            this.avGradientPanel1.TabIndex = 16;
            this.avGradientPanel1.Text = "Ostatní";
            this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.ThemesEnabled = false;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel1.Visible = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(567, 1);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(14, 14);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 13;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            // 
            // chkOrderCommentToParcelComment
            // 
            this.chkOrderCommentToParcelComment.AutoSize = true;
            this.chkOrderCommentToParcelComment.Location = new System.Drawing.Point(56, 71);
            this.chkOrderCommentToParcelComment.Name = "chkOrderCommentToParcelComment";
            this.chkOrderCommentToParcelComment.Size = new System.Drawing.Size(312, 17);
            this.chkOrderCommentToParcelComment.TabIndex = 22;
            this.chkOrderCommentToParcelComment.Text = "Poznámku objednávky vždy přenést do poznámky dopravce";
            this.chkOrderCommentToParcelComment.UseVisualStyleBackColor = true;
            this.chkOrderCommentToParcelComment.CheckedChanged += new System.EventHandler(this.chkOrderCommentToParcelComment_CheckedChanged);
            // 
            // BalikobotSettingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "BalikobotSettingControl";
            this.Size = new System.Drawing.Size(1081, 787);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.tpGeneral.PerformLayout();
            this.gbRegParams.ResumeLayout(false);
            this.gbRegParams.PerformLayout();
            this.gpRegParamsTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpRegParams)).EndInit();
            this.tpPayments.ResumeLayout(false);
            this.pnlDeliveries.ResumeLayout(false);
            this.pnlDeliveries.PerformLayout();
            this.gpDeliveryDetail.ResumeLayout(false);
            this.gpDeliveryDetail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDefaultHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDefaultWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDefaultWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDefaultLength)).EndInit();
            this.tpOptions.ResumeLayout(false);
            this.tpOptions.PerformLayout();
            this.pnlCaptionWarnings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tpMain.ResumeLayout(false);
            this.tpMain.PerformLayout();
            this.avGradientPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private Quaretix.InShop.Designer.GUI.Components.WarningPanel warningPanel1;
        private Quaretix.InShop.Designer.GUI.Components.WarningPanel infoPanel1;
        private System.Windows.Forms.Panel pnTopSeparator;
        private System.Windows.Forms.Panel pnlDescription;
        private System.Windows.Forms.Label lblTabDesc;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnSaveChanges;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpMain;
        private System.Windows.Forms.Label lblSubtitle;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpGeneral;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gbRegParams;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leApiKey;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leUsername;
        private System.Windows.Forms.Label lblRegParamsSubtitle;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpRegParamsTitle;
        private System.Windows.Forms.PictureBox hlpRegParams;
        private System.Windows.Forms.CheckBox chkTestMode;
        private System.Windows.Forms.CheckBox chkActive;
        private System.Windows.Forms.TabPage tpPayments;
        private System.Windows.Forms.Panel pnlDeliveries;
        private System.Windows.Forms.Label lblSelectDeliveries;
        private Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox clDeliveries;
        private System.Windows.Forms.TabPage tpOptions;
        private System.Windows.Forms.Label lblWarningEmailRemark;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel pnlCaptionWarnings;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leWarningEmail;
        private System.Windows.Forms.GroupBox gpDeliveryDetail;
        private System.Windows.Forms.ComboBox cbCarrierServices;
        private System.Windows.Forms.ComboBox cbCarriers;
        private System.Windows.Forms.Label lblSelectCarrierService;
        private System.Windows.Forms.Label lblSelectCarrier;
        private System.Windows.Forms.Label lblSelectedDelivery;
        private System.Windows.Forms.ComboBox cbManipulationUnits;
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numDefaultHeight;
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numDefaultWidth;
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numDefaultWeight;
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numDefaultLength;
        private System.Windows.Forms.CheckBox chkUseDefaultWeight;
        private System.Windows.Forms.CheckBox chkUseDefaultSize;
        private System.Windows.Forms.Label lblDefaultManipulationUnit;
        private System.Windows.Forms.CheckBox chkOrderCommentToParcelComment;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel1;
        private System.Windows.Forms.PictureBox pictureBox2;
    }
}
