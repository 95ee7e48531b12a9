namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
    partial class ExtraPaySetting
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.mkTabControl1 = new Quaretix.InShop.Designer.GUI.Components.MKTabControl();
            this.tpSetting = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbIncludeCataloguePrice = new System.Windows.Forms.RadioButton();
            this.rbIncludeEndProductPrice = new System.Windows.Forms.RadioButton();
            this.rbincludeAllproduct = new System.Windows.Forms.RadioButton();
            this.rbincludeOrderPrice = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbWithoutDiscount = new System.Windows.Forms.RadioButton();
            this.rbOnlyProductDiscount = new System.Windows.Forms.RadioButton();
            this.rbOnlyVolumeDiscount = new System.Windows.Forms.RadioButton();
            this.rbAllDiscounts = new System.Windows.Forms.RadioButton();
            this.pDelivery = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.chbIncludePayment = new System.Windows.Forms.CheckBox();
            this.chbIncludeDelivery = new System.Windows.Forms.CheckBox();
            this.pInclude = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.pDiscount = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.pGeneral = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.chbNoForAllPacking = new System.Windows.Forms.CheckBox();
            this.chbOnePerItem = new System.Windows.Forms.CheckBox();
            this.chbPercentFromPacking = new System.Windows.Forms.CheckBox();
            this.chbIncludeComponents = new System.Windows.Forms.CheckBox();
            this.chbExtrapayInPrice = new System.Windows.Forms.CheckBox();
            this.tabShowExtraPay = new System.Windows.Forms.TabPage();
            this.pTags = new System.Windows.Forms.Panel();
            this.avThinPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.pTexts = new System.Windows.Forms.Panel();
            this.avThinPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.rbIncludeNone = new System.Windows.Forms.RadioButton();
            this.mkTabControl1.SuspendLayout();
            this.tpSetting.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabShowExtraPay.SuspendLayout();
            this.pTags.SuspendLayout();
            this.pTexts.SuspendLayout();
            this.SuspendLayout();
            // 
            // mkTabControl1
            // 
            this.mkTabControl1.Controls.Add(this.tpSetting);
            this.mkTabControl1.Controls.Add(this.tabShowExtraPay);
            this.mkTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mkTabControl1.Location = new System.Drawing.Point(5, 5);
            this.mkTabControl1.Name = "mkTabControl1";
            this.mkTabControl1.SelectedIndex = 0;
            this.mkTabControl1.Size = new System.Drawing.Size(498, 349);
            this.mkTabControl1.TabIndex = 0;
            // 
            // tpSetting
            // 
            this.tpSetting.Controls.Add(this.panel2);
            this.tpSetting.Controls.Add(this.panel1);
            this.tpSetting.Controls.Add(this.pDelivery);
            this.tpSetting.Controls.Add(this.chbIncludePayment);
            this.tpSetting.Controls.Add(this.chbIncludeDelivery);
            this.tpSetting.Controls.Add(this.pInclude);
            this.tpSetting.Controls.Add(this.pDiscount);
            this.tpSetting.Controls.Add(this.pGeneral);
            this.tpSetting.Controls.Add(this.chbNoForAllPacking);
            this.tpSetting.Controls.Add(this.chbOnePerItem);
            this.tpSetting.Controls.Add(this.chbPercentFromPacking);
            this.tpSetting.Controls.Add(this.chbIncludeComponents);
            this.tpSetting.Controls.Add(this.chbExtrapayInPrice);
            this.tpSetting.Location = new System.Drawing.Point(4, 22);
            this.tpSetting.Name = "tpSetting";
            this.tpSetting.Padding = new System.Windows.Forms.Padding(3);
            this.tpSetting.Size = new System.Drawing.Size(490, 323);
            this.tpSetting.TabIndex = 0;
            this.tpSetting.Text = "Nastavení typu příplatku";
            this.tpSetting.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbIncludeCataloguePrice);
            this.panel2.Controls.Add(this.rbIncludeEndProductPrice);
            this.panel2.Controls.Add(this.rbincludeAllproduct);
            this.panel2.Controls.Add(this.rbIncludeNone);
            this.panel2.Controls.Add(this.rbincludeOrderPrice);
            this.panel2.Location = new System.Drawing.Point(6, 184);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(239, 133);
            this.panel2.TabIndex = 3;
            // 
            // rbIncludeCataloguePrice
            // 
            this.rbIncludeCataloguePrice.AutoSize = true;
            this.rbIncludeCataloguePrice.Location = new System.Drawing.Point(3, 8);
            this.rbIncludeCataloguePrice.Name = "rbIncludeCataloguePrice";
            this.rbIncludeCataloguePrice.Size = new System.Drawing.Size(211, 17);
            this.rbIncludeCataloguePrice.TabIndex = 6;
            this.rbIncludeCataloguePrice.TabStop = true;
            this.rbIncludeCataloguePrice.Text = "Do ceny výrobku zobrazené v katalogu";
            this.rbIncludeCataloguePrice.UseVisualStyleBackColor = true;
            // 
            // rbIncludeEndProductPrice
            // 
            this.rbIncludeEndProductPrice.AutoSize = true;
            this.rbIncludeEndProductPrice.Location = new System.Drawing.Point(3, 31);
            this.rbIncludeEndProductPrice.Name = "rbIncludeEndProductPrice";
            this.rbIncludeEndProductPrice.Size = new System.Drawing.Size(151, 17);
            this.rbIncludeEndProductPrice.TabIndex = 3;
            this.rbIncludeEndProductPrice.TabStop = true;
            this.rbIncludeEndProductPrice.Text = "Do ceny výrobku v košíku";
            this.rbIncludeEndProductPrice.UseVisualStyleBackColor = true;
            this.rbIncludeEndProductPrice.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // rbincludeAllproduct
            // 
            this.rbincludeAllproduct.AutoSize = true;
            this.rbincludeAllproduct.Location = new System.Drawing.Point(3, 54);
            this.rbincludeAllproduct.Name = "rbincludeAllproduct";
            this.rbincludeAllproduct.Size = new System.Drawing.Size(236, 17);
            this.rbincludeAllproduct.TabIndex = 4;
            this.rbincludeAllproduct.TabStop = true;
            this.rbincludeAllproduct.Text = "Do součtu za všechny objednávané výrobky";
            this.rbincludeAllproduct.UseVisualStyleBackColor = true;
            this.rbincludeAllproduct.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // rbincludeOrderPrice
            // 
            this.rbincludeOrderPrice.AutoSize = true;
            this.rbincludeOrderPrice.Location = new System.Drawing.Point(3, 77);
            this.rbincludeOrderPrice.Name = "rbincludeOrderPrice";
            this.rbincludeOrderPrice.Size = new System.Drawing.Size(168, 17);
            this.rbincludeOrderPrice.TabIndex = 5;
            this.rbincludeOrderPrice.TabStop = true;
            this.rbincludeOrderPrice.Text = "Do konečné ceny objednávky";
            this.rbincludeOrderPrice.UseVisualStyleBackColor = true;
            this.rbincludeOrderPrice.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbWithoutDiscount);
            this.panel1.Controls.Add(this.rbOnlyProductDiscount);
            this.panel1.Controls.Add(this.rbOnlyVolumeDiscount);
            this.panel1.Controls.Add(this.rbAllDiscounts);
            this.panel1.Location = new System.Drawing.Point(258, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(164, 100);
            this.panel1.TabIndex = 6;
            // 
            // rbWithoutDiscount
            // 
            this.rbWithoutDiscount.AutoSize = true;
            this.rbWithoutDiscount.Location = new System.Drawing.Point(10, 3);
            this.rbWithoutDiscount.Name = "rbWithoutDiscount";
            this.rbWithoutDiscount.Size = new System.Drawing.Size(141, 17);
            this.rbWithoutDiscount.TabIndex = 6;
            this.rbWithoutDiscount.TabStop = true;
            this.rbWithoutDiscount.Text = "Neaplikovat žádné slevy";
            this.rbWithoutDiscount.UseVisualStyleBackColor = true;
            // 
            // rbOnlyProductDiscount
            // 
            this.rbOnlyProductDiscount.AutoSize = true;
            this.rbOnlyProductDiscount.Location = new System.Drawing.Point(10, 25);
            this.rbOnlyProductDiscount.Name = "rbOnlyProductDiscount";
            this.rbOnlyProductDiscount.Size = new System.Drawing.Size(123, 17);
            this.rbOnlyProductDiscount.TabIndex = 7;
            this.rbOnlyProductDiscount.TabStop = true;
            this.rbOnlyProductDiscount.Text = "Pouze slevy výrobku";
            this.rbOnlyProductDiscount.UseVisualStyleBackColor = true;
            this.rbOnlyProductDiscount.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // rbOnlyVolumeDiscount
            // 
            this.rbOnlyVolumeDiscount.AutoSize = true;
            this.rbOnlyVolumeDiscount.Location = new System.Drawing.Point(10, 48);
            this.rbOnlyVolumeDiscount.Name = "rbOnlyVolumeDiscount";
            this.rbOnlyVolumeDiscount.Size = new System.Drawing.Size(131, 17);
            this.rbOnlyVolumeDiscount.TabIndex = 8;
            this.rbOnlyVolumeDiscount.TabStop = true;
            this.rbOnlyVolumeDiscount.Text = "Pouze objemové slevy";
            this.rbOnlyVolumeDiscount.UseVisualStyleBackColor = true;
            this.rbOnlyVolumeDiscount.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // rbAllDiscounts
            // 
            this.rbAllDiscounts.AutoSize = true;
            this.rbAllDiscounts.Location = new System.Drawing.Point(10, 71);
            this.rbAllDiscounts.Name = "rbAllDiscounts";
            this.rbAllDiscounts.Size = new System.Drawing.Size(93, 17);
            this.rbAllDiscounts.TabIndex = 9;
            this.rbAllDiscounts.TabStop = true;
            this.rbAllDiscounts.Text = "Všechny slevy";
            this.rbAllDiscounts.UseVisualStyleBackColor = true;
            this.rbAllDiscounts.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // pDelivery
            // 
            this.pDelivery.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pDelivery.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
            this.pDelivery.BackgroundImageEnabled = false;
            this.pDelivery.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pDelivery.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pDelivery.DoubleBufferedEnabled = true;
            this.pDelivery.DrawBottomLine = false;
            this.pDelivery.DrawGradient = true;
            this.pDelivery.DrawLeftLine = false;
            this.pDelivery.DrawRightLine = false;
            this.pDelivery.DrawTopLine = false;
            this.pDelivery.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pDelivery.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pDelivery.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pDelivery.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pDelivery.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.pDelivery.GradientAngle = 90F;
            this.pDelivery.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pDelivery.Image = null;
            this.pDelivery.ImageXPos = 4;
            this.pDelivery.ImageYPos = 3;
            this.pDelivery.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pDelivery.Location = new System.Drawing.Point(258, 161);
            this.pDelivery.Name = "pDelivery";
            this.pDelivery.Resizable = false;
            this.pDelivery.Size = new System.Drawing.Size(228, 19);
            this.pDelivery.TabIndex = 4;
            this.pDelivery.Text = "Poštovné a balné";
            this.pDelivery.TextMargin = new System.Windows.Forms.Padding(0);
            this.pDelivery.ThemesEnabled = true;
            this.pDelivery.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // chbIncludePayment
            // 
            this.chbIncludePayment.AutoSize = true;
            this.chbIncludePayment.Location = new System.Drawing.Point(258, 222);
            this.chbIncludePayment.Name = "chbIncludePayment";
            this.chbIncludePayment.Size = new System.Drawing.Size(228, 30);
            this.chbIncludePayment.TabIndex = 11;
            this.chbIncludePayment.Text = "Příplatky ovlivňují výši příplatku za platbu \r\n(vstupují do výpočtu příplatku)";
            this.chbIncludePayment.UseVisualStyleBackColor = true;
            this.chbIncludePayment.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // chbIncludeDelivery
            // 
            this.chbIncludeDelivery.AutoSize = true;
            this.chbIncludeDelivery.Location = new System.Drawing.Point(258, 186);
            this.chbIncludeDelivery.Name = "chbIncludeDelivery";
            this.chbIncludeDelivery.Size = new System.Drawing.Size(195, 30);
            this.chbIncludeDelivery.TabIndex = 10;
            this.chbIncludeDelivery.Text = "Příplatky ovlivňují výši poštovného \r\n(vstupují do výpočtu poštovného)";
            this.chbIncludeDelivery.UseVisualStyleBackColor = true;
            this.chbIncludeDelivery.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // pInclude
            // 
            this.pInclude.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pInclude.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
            this.pInclude.BackgroundImageEnabled = false;
            this.pInclude.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pInclude.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pInclude.DoubleBufferedEnabled = true;
            this.pInclude.DrawBottomLine = false;
            this.pInclude.DrawGradient = true;
            this.pInclude.DrawLeftLine = false;
            this.pInclude.DrawRightLine = false;
            this.pInclude.DrawTopLine = false;
            this.pInclude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pInclude.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pInclude.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pInclude.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pInclude.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.pInclude.GradientAngle = 90F;
            this.pInclude.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pInclude.Image = null;
            this.pInclude.ImageXPos = 4;
            this.pInclude.ImageYPos = 3;
            this.pInclude.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pInclude.Location = new System.Drawing.Point(6, 161);
            this.pInclude.Name = "pInclude";
            this.pInclude.Resizable = false;
            this.pInclude.Size = new System.Drawing.Size(239, 19);
            this.pInclude.TabIndex = 4;
            this.pInclude.Text = "Příplatek zahrnout";
            this.pInclude.TextMargin = new System.Windows.Forms.Padding(0);
            this.pInclude.ThemesEnabled = true;
            this.pInclude.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pDiscount
            // 
            this.pDiscount.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pDiscount.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
            this.pDiscount.BackgroundImageEnabled = false;
            this.pDiscount.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pDiscount.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pDiscount.DoubleBufferedEnabled = true;
            this.pDiscount.DrawBottomLine = false;
            this.pDiscount.DrawGradient = true;
            this.pDiscount.DrawLeftLine = false;
            this.pDiscount.DrawRightLine = false;
            this.pDiscount.DrawTopLine = false;
            this.pDiscount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pDiscount.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pDiscount.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pDiscount.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pDiscount.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.pDiscount.GradientAngle = 90F;
            this.pDiscount.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pDiscount.Image = null;
            this.pDiscount.ImageXPos = 4;
            this.pDiscount.ImageYPos = 3;
            this.pDiscount.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pDiscount.Location = new System.Drawing.Point(257, 15);
            this.pDiscount.Name = "pDiscount";
            this.pDiscount.Resizable = false;
            this.pDiscount.Size = new System.Drawing.Size(229, 19);
            this.pDiscount.TabIndex = 3;
            this.pDiscount.Text = "Aplikace slev na příplatek";
            this.pDiscount.TextMargin = new System.Windows.Forms.Padding(0);
            this.pDiscount.ThemesEnabled = true;
            this.pDiscount.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pGeneral
            // 
            this.pGeneral.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pGeneral.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
            this.pGeneral.BackgroundImageEnabled = false;
            this.pGeneral.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pGeneral.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pGeneral.DoubleBufferedEnabled = true;
            this.pGeneral.DrawBottomLine = false;
            this.pGeneral.DrawGradient = true;
            this.pGeneral.DrawLeftLine = false;
            this.pGeneral.DrawRightLine = false;
            this.pGeneral.DrawTopLine = false;
            this.pGeneral.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pGeneral.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pGeneral.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pGeneral.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pGeneral.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.pGeneral.GradientAngle = 90F;
            this.pGeneral.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pGeneral.Image = null;
            this.pGeneral.ImageXPos = 4;
            this.pGeneral.ImageYPos = 3;
            this.pGeneral.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pGeneral.Location = new System.Drawing.Point(6, 15);
            this.pGeneral.Name = "pGeneral";
            this.pGeneral.Resizable = false;
            this.pGeneral.Size = new System.Drawing.Size(239, 19);
            this.pGeneral.TabIndex = 2;
            this.pGeneral.Text = "Základní parametry";
            this.pGeneral.TextMargin = new System.Windows.Forms.Padding(0);
            this.pGeneral.ThemesEnabled = true;
            this.pGeneral.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // chbNoForAllPacking
            // 
            this.chbNoForAllPacking.AutoSize = true;
            this.chbNoForAllPacking.Location = new System.Drawing.Point(6, 132);
            this.chbNoForAllPacking.Name = "chbNoForAllPacking";
            this.chbNoForAllPacking.Size = new System.Drawing.Size(213, 17);
            this.chbNoForAllPacking.TabIndex = 1;
            this.chbNoForAllPacking.Text = "Nezapočítávat při prodeji celých balení";
            this.chbNoForAllPacking.UseVisualStyleBackColor = true;
            this.chbNoForAllPacking.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // chbOnePerItem
            // 
            this.chbOnePerItem.AutoSize = true;
            this.chbOnePerItem.Location = new System.Drawing.Point(6, 109);
            this.chbOnePerItem.Name = "chbOnePerItem";
            this.chbOnePerItem.Size = new System.Drawing.Size(179, 17);
            this.chbOnePerItem.TabIndex = 1;
            this.chbOnePerItem.Text = "Započítat jen jednou za položku";
            this.chbOnePerItem.UseVisualStyleBackColor = true;
            this.chbOnePerItem.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // chbPercentFromPacking
            // 
            this.chbPercentFromPacking.AutoSize = true;
            this.chbPercentFromPacking.Location = new System.Drawing.Point(6, 86);
            this.chbPercentFromPacking.Name = "chbPercentFromPacking";
            this.chbPercentFromPacking.Size = new System.Drawing.Size(233, 17);
            this.chbPercentFromPacking.TabIndex = 1;
            this.chbPercentFromPacking.Text = "Procent, přípl. počítat z ceny celého balení";
            this.chbPercentFromPacking.UseVisualStyleBackColor = true;
            this.chbPercentFromPacking.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // chbIncludeComponents
            // 
            this.chbIncludeComponents.AutoSize = true;
            this.chbIncludeComponents.Location = new System.Drawing.Point(6, 63);
            this.chbIncludeComponents.Name = "chbIncludeComponents";
            this.chbIncludeComponents.Size = new System.Drawing.Size(211, 17);
            this.chbIncludeComponents.TabIndex = 1;
            this.chbIncludeComponents.Text = "Vztahuje se i na komponenty v sestavě";
            this.chbIncludeComponents.UseVisualStyleBackColor = true;
            this.chbIncludeComponents.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // chbExtrapayInPrice
            // 
            this.chbExtrapayInPrice.AutoSize = true;
            this.chbExtrapayInPrice.Location = new System.Drawing.Point(6, 40);
            this.chbExtrapayInPrice.Name = "chbExtrapayInPrice";
            this.chbExtrapayInPrice.Size = new System.Drawing.Size(220, 17);
            this.chbExtrapayInPrice.TabIndex = 0;
            this.chbExtrapayInPrice.Text = "Příplatek je již zahrnut v cenách výrobku";
            this.chbExtrapayInPrice.UseVisualStyleBackColor = true;
            this.chbExtrapayInPrice.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // tabShowExtraPay
            // 
            this.tabShowExtraPay.Controls.Add(this.pTags);
            this.tabShowExtraPay.Controls.Add(this.pTexts);
            this.tabShowExtraPay.Location = new System.Drawing.Point(4, 22);
            this.tabShowExtraPay.Name = "tabShowExtraPay";
            this.tabShowExtraPay.Padding = new System.Windows.Forms.Padding(3);
            this.tabShowExtraPay.Size = new System.Drawing.Size(490, 296);
            this.tabShowExtraPay.TabIndex = 1;
            this.tabShowExtraPay.Text = "Zobrazování příplatku na webu";
            this.tabShowExtraPay.UseVisualStyleBackColor = true;
            // 
            // pTags
            // 
            this.pTags.Controls.Add(this.avThinPanel1);
            this.pTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pTags.Location = new System.Drawing.Point(3, 106);
            this.pTags.Name = "pTags";
            this.pTags.Size = new System.Drawing.Size(484, 187);
            this.pTags.TabIndex = 1;
            // 
            // avThinPanel1
            // 
            this.avThinPanel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.avThinPanel1.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
            this.avThinPanel1.BackgroundImageEnabled = false;
            this.avThinPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThinPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThinPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.avThinPanel1.DoubleBufferedEnabled = true;
            this.avThinPanel1.DrawBottomLine = false;
            this.avThinPanel1.DrawGradient = true;
            this.avThinPanel1.DrawLeftLine = false;
            this.avThinPanel1.DrawRightLine = false;
            this.avThinPanel1.DrawTopLine = false;
            this.avThinPanel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avThinPanel1.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel1.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel1.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel1.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.avThinPanel1.GradientAngle = 90F;
            this.avThinPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThinPanel1.Image = null;
            this.avThinPanel1.ImageXPos = 4;
            this.avThinPanel1.ImageYPos = 3;
            this.avThinPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanel1.Location = new System.Drawing.Point(0, 0);
            this.avThinPanel1.Name = "avThinPanel1";
            this.avThinPanel1.Resizable = false;
            this.avThinPanel1.Size = new System.Drawing.Size(484, 19);
            this.avThinPanel1.TabIndex = 3;
            this.avThinPanel1.Text = "Konfigurace zobrazování";
            this.avThinPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanel1.ThemesEnabled = true;
            this.avThinPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avThinPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.avThinPanel1_Paint);
            // 
            // pTexts
            // 
            this.pTexts.Controls.Add(this.avThinPanel2);
            this.pTexts.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTexts.Location = new System.Drawing.Point(3, 3);
            this.pTexts.Name = "pTexts";
            this.pTexts.Size = new System.Drawing.Size(484, 103);
            this.pTexts.TabIndex = 0;
            // 
            // avThinPanel2
            // 
            this.avThinPanel2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.avThinPanel2.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
            this.avThinPanel2.BackgroundImageEnabled = false;
            this.avThinPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThinPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThinPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.avThinPanel2.DoubleBufferedEnabled = true;
            this.avThinPanel2.DrawBottomLine = false;
            this.avThinPanel2.DrawGradient = true;
            this.avThinPanel2.DrawLeftLine = false;
            this.avThinPanel2.DrawRightLine = false;
            this.avThinPanel2.DrawTopLine = false;
            this.avThinPanel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avThinPanel2.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel2.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel2.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel2.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.avThinPanel2.GradientAngle = 90F;
            this.avThinPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThinPanel2.Image = null;
            this.avThinPanel2.ImageXPos = 4;
            this.avThinPanel2.ImageYPos = 3;
            this.avThinPanel2.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanel2.Location = new System.Drawing.Point(0, 0);
            this.avThinPanel2.Name = "avThinPanel2";
            this.avThinPanel2.Resizable = false;
            this.avThinPanel2.Size = new System.Drawing.Size(484, 19);
            this.avThinPanel2.TabIndex = 4;
            this.avThinPanel2.Text = "Texty k příplatku";
            this.avThinPanel2.TextMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanel2.ThemesEnabled = true;
            this.avThinPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(428, 356);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 13;
            this.button1.Text = "Storno";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button2.Location = new System.Drawing.Point(347, 356);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 12;
            this.button2.Text = "OK";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // rbIncludeNone
            // 
            this.rbIncludeNone.AutoSize = true;
            this.rbIncludeNone.Location = new System.Drawing.Point(3, 100);
            this.rbIncludeNone.Name = "rbIncludeNone";
            this.rbIncludeNone.Size = new System.Drawing.Size(178, 17);
            this.rbIncludeNone.TabIndex = 5;
            this.rbIncludeNone.TabStop = true;
            this.rbIncludeNone.Text = "Do žádné ceny - jen informativní";
            this.rbIncludeNone.UseVisualStyleBackColor = true;
            this.rbIncludeNone.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // ExtraPaySetting
            // 
            this.AcceptButton = this.button2;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(508, 384);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.mkTabControl1);
            this.Name = "ExtraPaySetting";
            this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 30);
            this.Text = "ExtraPaySetting";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExtraPaySetting_FormClosing);
            this.Load += new System.EventHandler(this.ExtraPaySetting_Load);
            this.mkTabControl1.ResumeLayout(false);
            this.tpSetting.ResumeLayout(false);
            this.tpSetting.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabShowExtraPay.ResumeLayout(false);
            this.pTags.ResumeLayout(false);
            this.pTexts.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.MKTabControl mkTabControl1;
        private System.Windows.Forms.TabPage tpSetting;
        private System.Windows.Forms.TabPage tabShowExtraPay;
        private System.Windows.Forms.CheckBox chbIncludeComponents;
        private System.Windows.Forms.CheckBox chbExtrapayInPrice;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel pDiscount;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel pGeneral;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel pInclude;
        private System.Windows.Forms.RadioButton rbAllDiscounts;
        private System.Windows.Forms.RadioButton rbOnlyVolumeDiscount;
        private System.Windows.Forms.RadioButton rbOnlyProductDiscount;
        private System.Windows.Forms.RadioButton rbWithoutDiscount;
        private System.Windows.Forms.CheckBox chbIncludePayment;
        private System.Windows.Forms.CheckBox chbIncludeDelivery;
        private System.Windows.Forms.RadioButton rbincludeOrderPrice;
        private System.Windows.Forms.RadioButton rbincludeAllproduct;
        private System.Windows.Forms.RadioButton rbIncludeEndProductPrice;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel pDelivery;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pTags;
        private System.Windows.Forms.Panel pTexts;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel avThinPanel1;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel avThinPanel2;
        private System.Windows.Forms.RadioButton rbIncludeCataloguePrice;
        private System.Windows.Forms.CheckBox chbOnePerItem;
        private System.Windows.Forms.CheckBox chbPercentFromPacking;
        private System.Windows.Forms.CheckBox chbNoForAllPacking;
        private System.Windows.Forms.RadioButton rbIncludeNone;
    }
}
