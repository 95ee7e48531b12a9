using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    partial class ModuleControl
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
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Abc", 3);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            "Defg",
            "Delší popis"}, 4);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.ilImages = new System.Windows.Forms.ImageList(this.components);
            this.pnlClientArea = new System.Windows.Forms.Panel();
            this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlRightMain = new System.Windows.Forms.Panel();
            this.warningNoEdit = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.tcSkin = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel19 = new System.Windows.Forms.Panel();
            this.panelSchemaMain = new System.Windows.Forms.Panel();
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpColors = new System.Windows.Forms.TabPage();
            this.avGradientPanel4 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.cssSplitContainer = new System.Windows.Forms.SplitContainer();
            this.panelCssLevels = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.tvLevels = new System.Windows.Forms.TreeView();
            this.tpTemplateStruct = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.cbSelCss = new System.Windows.Forms.ComboBox();
            this.pnlCssRight = new System.Windows.Forms.Panel();
            this.avGradientPanel6 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.lvElements = new System.Windows.Forms.ListView();
            this.ilImages2 = new System.Windows.Forms.ImageList(this.components);
            this.pnlElementSettings = new System.Windows.Forms.Panel();
            this.pnlElementSettingsClientArea = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.pnlElementSettingsName = new System.Windows.Forms.Panel();
            this.lblElementSettingsName = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.tpElementSettings = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.btnSelectParent = new System.Windows.Forms.Button();
            this.btnSetDefaultCss = new System.Windows.Forms.Button();
            this.splPreview = new System.Windows.Forms.Splitter();
            this.pnlPreview = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlPreviewClientArea = new System.Windows.Forms.Panel();
            this.wbPreviewBrowser = new System.Windows.Forms.WebBrowser();
            this.tpPreview = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.btnPreviewBottom = new System.Windows.Forms.Button();
            this.btnPreviewRight = new System.Windows.Forms.Button();
            this.tpCssSettingsTitle = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.lblHSpacer = new System.Windows.Forms.Label();
            this.tsColors = new System.Windows.Forms.ToolStrip();
            this.btnExportCss = new System.Windows.Forms.ToolStripButton();
            this.btnImportCss = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsSelCssLabel = new System.Windows.Forms.ToolStripLabel();
            this.tsSelCssCombo = new System.Windows.Forms.ToolStripComboBox();
            this.tsCssAdministration = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsAdminUpdateOtherLayouts = new System.Windows.Forms.ToolStripMenuItem();
            this.tsAdminRemoveChangesOfUndefined = new System.Windows.Forms.ToolStripMenuItem();
            this.tsAdminSetChangesAsDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRemoveImportDirektives = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRemoveOwnFonts = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAdminCheckXmlElements = new System.Windows.Forms.ToolStripMenuItem();
            this.batchUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditColorVariables = new System.Windows.Forms.ToolStripMenuItem();
            this.tpImages = new System.Windows.Forms.TabPage();
            this.spHorizontalSplitter = new System.Windows.Forms.Splitter();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.lbImages = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedListBox();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.tsShowPictsLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnMerchantImgs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSliderImgs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnMarksImgs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnNavigateImgs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCustomImgs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOtherImgs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAllImgs = new System.Windows.Forms.ToolStripButton();
            this.pnlImage = new System.Windows.Forms.Panel();
            this.pnlImagePanel = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.spImageSplitter = new System.Windows.Forms.Splitter();
            this.panel7 = new System.Windows.Forms.Panel();
            this.pnlImageWarning = new System.Windows.Forms.Panel();
            this.lblImageWarning = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.leImagePath = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leImageSize = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leImageType = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leImageName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.pnlImageContainer = new System.Windows.Forms.Panel();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnChangeImage = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveImage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.lblImageWidth = new System.Windows.Forms.ToolStripLabel();
            this.tbImageWidth = new System.Windows.Forms.ToolStripTextBox();
            this.lblImageHeight = new System.Windows.Forms.ToolStripLabel();
            this.tbImageHeight = new System.Windows.Forms.ToolStripTextBox();
            this.lblSpacer = new System.Windows.Forms.ToolStripLabel();
            this.btnSetDefaultSize = new System.Windows.Forms.ToolStripButton();
            this.tpImageName = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.avSchemaPanel = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.pnlLayoutMain = new System.Windows.Forms.Panel();
            this.avGradientPanel7 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel21 = new System.Windows.Forms.Panel();
            this.tpScheme = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.tsDeleteSchema = new System.Windows.Forms.Button();
            this.tsCloneSchema = new System.Windows.Forms.Button();
            this.cbSchemata = new Quaretix.InShop.Designer.GUI.Components.ImageComboBox();
            this.panel17 = new System.Windows.Forms.Panel();
            this.cbTemplateSets = new Quaretix.InShop.Designer.GUI.Components.ImageComboBox();
            this.tpTemplatesSet = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.panel16 = new System.Windows.Forms.Panel();
            this.cbPosLayout = new System.Windows.Forms.ComboBox();
            this.btnPosLayout = new System.Windows.Forms.Button();
            this.ilLayouts = new System.Windows.Forms.ImageList(this.components);
            this.ulLayout = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.avLayout = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.btnCompressLayout = new Quaretix.InShop.Designer.GUI.Components.PKHoverButton();
            this.tpSkinUsageCondition = new System.Windows.Forms.TabPage();
            this.warningPanel = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.avThickPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.lbSkins = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedListBox();
            this.tsSkinUsageConditions = new System.Windows.Forms.ToolStrip();
            this.tsbSetDefaultSkin = new System.Windows.Forms.ToolStripButton();
            this.tsCloneSkin = new System.Windows.Forms.ToolStripButton();
            this.tsDeleteSkin = new System.Windows.Forms.ToolStripButton();
            this.tpSlimSkins = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSelectDefaultCategory = new System.Windows.Forms.Button();
            this.leDefaultCategory = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnSelectDefaultPriceList = new System.Windows.Forms.Button();
            this.leDefaultPriceList = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnProfLanguages = new System.Windows.Forms.Button();
            this.cbProfiles = new System.Windows.Forms.ComboBox();
            this.tpSlimStructure = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tpStructure = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.pnlClientArea.SuspendLayout();
            this.avGradientPanel2.SuspendLayout();
            this.pnlRightMain.SuspendLayout();
            this.tcSkin.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel19.SuspendLayout();
            this.panelSchemaMain.SuspendLayout();
            this.tcMain.SuspendLayout();
            this.tpColors.SuspendLayout();
            this.avGradientPanel4.SuspendLayout();
            this.panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cssSplitContainer)).BeginInit();
            this.cssSplitContainer.Panel1.SuspendLayout();
            this.cssSplitContainer.Panel2.SuspendLayout();
            this.cssSplitContainer.SuspendLayout();
            this.panelCssLevels.SuspendLayout();
            this.panel11.SuspendLayout();
            this.tpTemplateStruct.SuspendLayout();
            this.pnlCssRight.SuspendLayout();
            this.avGradientPanel6.SuspendLayout();
            this.panel13.SuspendLayout();
            this.pnlElementSettings.SuspendLayout();
            this.pnlElementSettingsName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tpElementSettings.SuspendLayout();
            this.pnlPreview.SuspendLayout();
            this.pnlPreviewClientArea.SuspendLayout();
            this.tpPreview.SuspendLayout();
            this.tsColors.SuspendLayout();
            this.tpImages.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel14.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.pnlImage.SuspendLayout();
            this.pnlImagePanel.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel7.SuspendLayout();
            this.pnlImageWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlImageContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.panel4.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.pnlLayoutMain.SuspendLayout();
            this.avGradientPanel7.SuspendLayout();
            this.panel21.SuspendLayout();
            this.panel17.SuspendLayout();
            this.panel16.SuspendLayout();
            this.avLayout.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.avGradientPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tsSkinUsageConditions.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(226, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 752);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // ilImages
            // 
            this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
            this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
            this.ilImages.Images.SetKeyName(0, "kostka_bw.png");
            this.ilImages.Images.SetKeyName(1, "kostka.png");
            this.ilImages.Images.SetKeyName(2, "kostka_red_16.png");
            this.ilImages.Images.SetKeyName(3, "outlook_slozka.png");
            this.ilImages.Images.SetKeyName(4, "komponenta_sestavy2.gif");
            this.ilImages.Images.SetKeyName(5, "kostka_blue.png");
            // 
            // pnlClientArea
            // 
            this.pnlClientArea.Controls.Add(this.avGradientPanel2);
            this.pnlClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClientArea.Location = new System.Drawing.Point(229, 0);
            this.pnlClientArea.Name = "pnlClientArea";
            this.pnlClientArea.Size = new System.Drawing.Size(882, 752);
            this.pnlClientArea.TabIndex = 6;
            // 
            // avGradientPanel2
            // 
            this.avGradientPanel2.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.avGradientPanel2.BackgroundImageEnabled = false;
            this.avGradientPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel2.Controls.Add(this.pnlRightMain);
            this.avGradientPanel2.Controls.Add(this.warningPanel);
            this.avGradientPanel2.Controls.Add(this.infoPanel1);
            this.avGradientPanel2.Controls.Add(this.toolStrip2);
            this.avGradientPanel2.Controls.Add(this.avThickPanel1);
            this.avGradientPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avGradientPanel2.DoubleBufferedEnabled = true;
            this.avGradientPanel2.DrawBottomLine = true;
            this.avGradientPanel2.DrawGradient = true;
            this.avGradientPanel2.DrawLeftLine = true;
            this.avGradientPanel2.DrawRightLine = true;
            this.avGradientPanel2.DrawTopLine = true;
            this.avGradientPanel2.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.FrameLeftColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.GradientAngle = 90F;
            this.avGradientPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel2.Image = null;
            this.avGradientPanel2.ImageXPos = 4;
            this.avGradientPanel2.ImageYPos = 3;
            this.avGradientPanel2.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel2.Location = new System.Drawing.Point(0, 0);
            this.avGradientPanel2.Name = "avGradientPanel2";
            this.avGradientPanel2.Resizable = false;
            this.avGradientPanel2.Size = new System.Drawing.Size(882, 752);
            this.avGradientPanel2.TabIndex = 0;
            this.avGradientPanel2.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel2.ThemesEnabled = true;
            this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel2.Resize += new System.EventHandler(this.avGradientPanel2_Resize);
            // 
            // pnlRightMain
            // 
            this.pnlRightMain.BackColor = System.Drawing.Color.Transparent;
            this.pnlRightMain.Controls.Add(this.warningNoEdit);
            this.pnlRightMain.Controls.Add(this.tcSkin);
            this.pnlRightMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRightMain.Location = new System.Drawing.Point(0, 163);
            this.pnlRightMain.Name = "pnlRightMain";
            this.pnlRightMain.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.pnlRightMain.Size = new System.Drawing.Size(882, 589);
            this.pnlRightMain.TabIndex = 14;
            this.pnlRightMain.Resize += new System.EventHandler(this.pnlRightMain_Resize);
            // 
            // warningNoEdit
            // 
            this.warningNoEdit.ArrowsLayout = Quaretix.InShop.Designer.GUI.Components.ArrowsLayout.Top;
            this.warningNoEdit.AutoChange = false;
            this.warningNoEdit.AutoHide = true;
            this.warningNoEdit.BackgroundColorEnd = System.Drawing.Color.PaleGoldenrod;
            this.warningNoEdit.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.warningNoEdit.CanClose = false;
            this.warningNoEdit.CloseLastEnabled = true;
            this.warningNoEdit.CounterVisible = false;
            this.warningNoEdit.FrameColor = System.Drawing.Color.Silver;
            this.warningNoEdit.H1Color = System.Drawing.Color.Black;
            this.warningNoEdit.H1Size = 14F;
            this.warningNoEdit.IconSize = Quaretix.InShop.Designer.GUI.Components.IconSize.Normal;
            this.warningNoEdit.Location = new System.Drawing.Point(178, 127);
            this.warningNoEdit.Name = "warningNoEdit";
            this.warningNoEdit.Owner = this.pnlRightMain;
            this.warningNoEdit.Padding = new System.Windows.Forms.Padding(2);
            this.warningNoEdit.Period = 300;
            this.warningNoEdit.SelectedIndex = -1;
            this.warningNoEdit.Size = new System.Drawing.Size(544, 124);
            this.warningNoEdit.SoundForAnnouncementEnabled = false;
            this.warningNoEdit.SoundForInfoEnabled = false;
            this.warningNoEdit.SoundForLightWarningEnabled = false;
            this.warningNoEdit.SoundForOfferEnabled = false;
            this.warningNoEdit.SoundsEnabled = false;
            this.warningNoEdit.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Normal;
            this.warningNoEdit.TabIndex = 17;
            this.warningNoEdit.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningNoEdit.TextStyle = System.Drawing.FontStyle.Regular;
            this.warningNoEdit.TopMargin = 7;
            this.warningNoEdit.OnLinkClick += new System.Windows.Forms.LinkClickedEventHandler(this.warningPanel_OnLinkClick);
            // 
            // tcSkin
            // 
            this.tcSkin.Controls.Add(this.tabPage1);
            this.tcSkin.Controls.Add(this.tpSkinUsageCondition);
            this.tcSkin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcSkin.Location = new System.Drawing.Point(10, 20);
            this.tcSkin.Name = "tcSkin";
            this.tcSkin.SelectedIndex = 0;
            this.tcSkin.Size = new System.Drawing.Size(862, 559);
            this.tcSkin.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel19);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(854, 533);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Vzhled";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel19
            // 
            this.panel19.Controls.Add(this.panelSchemaMain);
            this.panel19.Controls.Add(this.pnlLayoutMain);
            this.panel19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel19.Location = new System.Drawing.Point(3, 3);
            this.panel19.Name = "panel19";
            this.panel19.Size = new System.Drawing.Size(848, 527);
            this.panel19.TabIndex = 14;
            // 
            // panelSchemaMain
            // 
            this.panelSchemaMain.Controls.Add(this.tcMain);
            this.panelSchemaMain.Controls.Add(this.avSchemaPanel);
            this.panelSchemaMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSchemaMain.Location = new System.Drawing.Point(0, 167);
            this.panelSchemaMain.Name = "panelSchemaMain";
            this.panelSchemaMain.Padding = new System.Windows.Forms.Padding(10, 0, 10, 10);
            this.panelSchemaMain.Size = new System.Drawing.Size(848, 360);
            this.panelSchemaMain.TabIndex = 13;
            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.tpColors);
            this.tcMain.Controls.Add(this.tpImages);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMain.Location = new System.Drawing.Point(10, 22);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(828, 328);
            this.tcMain.TabIndex = 2;
            // 
            // tpColors
            // 
            this.tpColors.Controls.Add(this.avGradientPanel4);
            this.tpColors.Controls.Add(this.lblHSpacer);
            this.tpColors.Controls.Add(this.tsColors);
            this.tpColors.Location = new System.Drawing.Point(4, 22);
            this.tpColors.Name = "tpColors";
            this.tpColors.Padding = new System.Windows.Forms.Padding(10, 1, 10, 10);
            this.tpColors.Size = new System.Drawing.Size(820, 302);
            this.tpColors.TabIndex = 1;
            this.tpColors.Text = "Barvy";
            this.tpColors.UseVisualStyleBackColor = true;
            // 
            // avGradientPanel4
            // 
            this.avGradientPanel4.BackColor = System.Drawing.SystemColors.Window;
            this.avGradientPanel4.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.avGradientPanel4.BackgroundImageEnabled = false;
            this.avGradientPanel4.ColorGradientEnd = System.Drawing.SystemColors.Window;
            this.avGradientPanel4.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel4.Controls.Add(this.panel10);
            this.avGradientPanel4.Controls.Add(this.tpCssSettingsTitle);
            this.avGradientPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avGradientPanel4.DoubleBufferedEnabled = true;
            this.avGradientPanel4.DrawBottomLine = true;
            this.avGradientPanel4.DrawGradient = false;
            this.avGradientPanel4.DrawLeftLine = true;
            this.avGradientPanel4.DrawRightLine = true;
            this.avGradientPanel4.DrawTopLine = true;
            this.avGradientPanel4.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel4.FrameLeftColor = System.Drawing.Color.Gray;
            this.avGradientPanel4.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel4.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel4.GradientAngle = 90F;
            this.avGradientPanel4.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel4.Image = null;
            this.avGradientPanel4.ImageXPos = 4;
            this.avGradientPanel4.ImageYPos = 3;
            this.avGradientPanel4.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel4.Location = new System.Drawing.Point(10, 32);
            this.avGradientPanel4.Name = "avGradientPanel4";
            this.avGradientPanel4.Resizable = false;
            this.avGradientPanel4.Size = new System.Drawing.Size(800, 260);
            this.avGradientPanel4.TabIndex = 5;
            this.avGradientPanel4.Text = "avGradientPanel4";
            this.avGradientPanel4.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel4.ThemesEnabled = true;
            this.avGradientPanel4.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.Transparent;
            this.panel10.Controls.Add(this.cssSplitContainer);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel10.Location = new System.Drawing.Point(0, 19);
            this.panel10.MinimumSize = new System.Drawing.Size(0, 257);
            this.panel10.Name = "panel10";
            this.panel10.Padding = new System.Windows.Forms.Padding(3);
            this.panel10.Size = new System.Drawing.Size(800, 257);
            this.panel10.TabIndex = 5;
            this.panel10.Resize += new System.EventHandler(this.panel10_Resize);
            // 
            // cssSplitContainer
            // 
            this.cssSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cssSplitContainer.Location = new System.Drawing.Point(3, 3);
            this.cssSplitContainer.Name = "cssSplitContainer";
            // 
            // cssSplitContainer.Panel1
            // 
            this.cssSplitContainer.Panel1.Controls.Add(this.panelCssLevels);
            // 
            // cssSplitContainer.Panel2
            // 
            this.cssSplitContainer.Panel2.Controls.Add(this.pnlCssRight);
            this.cssSplitContainer.Size = new System.Drawing.Size(794, 251);
            this.cssSplitContainer.SplitterDistance = 222;
            this.cssSplitContainer.TabIndex = 4;
            this.cssSplitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.cssSplitContainer_SplitterMoved);
            // 
            // panelCssLevels
            // 
            this.panelCssLevels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCssLevels.BackColor = System.Drawing.SystemColors.Window;
            this.panelCssLevels.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.panelCssLevels.BackgroundImageEnabled = false;
            this.panelCssLevels.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.panelCssLevels.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.panelCssLevels.Controls.Add(this.panel11);
            this.panelCssLevels.Controls.Add(this.tpTemplateStruct);
            this.panelCssLevels.DoubleBufferedEnabled = true;
            this.panelCssLevels.DrawBottomLine = true;
            this.panelCssLevels.DrawGradient = false;
            this.panelCssLevels.DrawLeftLine = true;
            this.panelCssLevels.DrawRightLine = true;
            this.panelCssLevels.DrawTopLine = true;
            this.panelCssLevels.FrameBottomColor = System.Drawing.Color.Gray;
            this.panelCssLevels.FrameLeftColor = System.Drawing.Color.Gray;
            this.panelCssLevels.FrameRightColor = System.Drawing.Color.Gray;
            this.panelCssLevels.FrameTopColor = System.Drawing.Color.Gray;
            this.panelCssLevels.GradientAngle = 90F;
            this.panelCssLevels.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.panelCssLevels.Image = null;
            this.panelCssLevels.ImageXPos = 4;
            this.panelCssLevels.ImageYPos = 3;
            this.panelCssLevels.InnerMargin = new System.Windows.Forms.Padding(0);
            this.panelCssLevels.Location = new System.Drawing.Point(0, 0);
            this.panelCssLevels.Name = "panelCssLevels";
            this.panelCssLevels.Resizable = false;
            this.panelCssLevels.Size = new System.Drawing.Size(222, 251);
            this.panelCssLevels.TabIndex = 0;
            this.panelCssLevels.TextMargin = new System.Windows.Forms.Padding(0);
            this.panelCssLevels.ThemesEnabled = true;
            this.panelCssLevels.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.panelCssLevels.Resize += new System.EventHandler(this.panelCssLevels_Resize);
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.Color.Transparent;
            this.panel11.Controls.Add(this.tvLevels);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel11.Location = new System.Drawing.Point(0, 27);
            this.panel11.Name = "panel11";
            this.panel11.Padding = new System.Windows.Forms.Padding(1);
            this.panel11.Size = new System.Drawing.Size(222, 224);
            this.panel11.TabIndex = 6;
            this.panel11.Resize += new System.EventHandler(this.panel11_Resize);
            // 
            // tvLevels
            // 
            this.tvLevels.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvLevels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvLevels.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvLevels.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tvLevels.HideSelection = false;
            this.tvLevels.ImageIndex = 0;
            this.tvLevels.ImageList = this.ilImages;
            this.tvLevels.Location = new System.Drawing.Point(1, 1);
            this.tvLevels.Name = "tvLevels";
            this.tvLevels.SelectedImageIndex = 0;
            this.tvLevels.ShowLines = false;
            this.tvLevels.ShowRootLines = false;
            this.tvLevels.Size = new System.Drawing.Size(220, 222);
            this.tvLevels.TabIndex = 0;
            this.tvLevels.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvLevels_DrawNode);
            this.tvLevels.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvLevels_AfterSelect);
            this.tvLevels.Enter += new System.EventHandler(this.tvLevels_Enter);
            this.tvLevels.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvLevels_KeyDown);
            this.tvLevels.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tvLevels_KeyPress);
            // 
            // tpTemplateStruct
            // 
            this.tpTemplateStruct.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.tpTemplateStruct.BackgroundImageEnabled = false;
            this.tpTemplateStruct.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpTemplateStruct.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpTemplateStruct.Controls.Add(this.cbSelCss);
            this.tpTemplateStruct.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpTemplateStruct.DoubleBufferedEnabled = true;
            this.tpTemplateStruct.DrawBottomLine = true;
            this.tpTemplateStruct.DrawGradient = true;
            this.tpTemplateStruct.DrawLeftLine = true;
            this.tpTemplateStruct.DrawRightLine = true;
            this.tpTemplateStruct.DrawTopLine = true;
            this.tpTemplateStruct.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpTemplateStruct.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpTemplateStruct.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpTemplateStruct.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpTemplateStruct.GradientAngle = 90F;
            this.tpTemplateStruct.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpTemplateStruct.Image = null;
            this.tpTemplateStruct.ImageXPos = 4;
            this.tpTemplateStruct.ImageYPos = 3;
            this.tpTemplateStruct.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpTemplateStruct.Location = new System.Drawing.Point(0, 0);
            this.tpTemplateStruct.Name = "tpTemplateStruct";
            this.tpTemplateStruct.Resizable = false;
            this.tpTemplateStruct.Size = new System.Drawing.Size(222, 27);
            this.tpTemplateStruct.TabIndex = 5;
            this.tpTemplateStruct.Text = "Části šablony";
            this.tpTemplateStruct.TextMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.tpTemplateStruct.ThemesEnabled = true;
            this.tpTemplateStruct.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // cbSelCss
            // 
            this.cbSelCss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSelCss.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSelCss.FormattingEnabled = true;
            this.cbSelCss.Items.AddRange(new object[] {
            "all",
            "selected"});
            this.cbSelCss.Location = new System.Drawing.Point(92, 2);
            this.cbSelCss.Name = "cbSelCss";
            this.cbSelCss.Size = new System.Drawing.Size(126, 21);
            this.cbSelCss.TabIndex = 0;
            this.cbSelCss.SelectedIndexChanged += new System.EventHandler(this.cbSelCss_SelectedIndexChanged);
            this.cbSelCss.Enter += new System.EventHandler(this.cbSelCss_Enter);
            // 
            // pnlCssRight
            // 
            this.pnlCssRight.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCssRight.BackColor = System.Drawing.SystemColors.Window;
            this.pnlCssRight.Controls.Add(this.avGradientPanel6);
            this.pnlCssRight.Controls.Add(this.splPreview);
            this.pnlCssRight.Controls.Add(this.pnlPreview);
            this.pnlCssRight.Location = new System.Drawing.Point(0, 0);
            this.pnlCssRight.Name = "pnlCssRight";
            this.pnlCssRight.Size = new System.Drawing.Size(568, 250);
            this.pnlCssRight.TabIndex = 3;
            // 
            // avGradientPanel6
            // 
            this.avGradientPanel6.BackColor = System.Drawing.SystemColors.Window;
            this.avGradientPanel6.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.avGradientPanel6.BackgroundImageEnabled = false;
            this.avGradientPanel6.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel6.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel6.Controls.Add(this.panel13);
            this.avGradientPanel6.Controls.Add(this.tpElementSettings);
            this.avGradientPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avGradientPanel6.DoubleBufferedEnabled = true;
            this.avGradientPanel6.DrawBottomLine = true;
            this.avGradientPanel6.DrawGradient = false;
            this.avGradientPanel6.DrawLeftLine = true;
            this.avGradientPanel6.DrawRightLine = true;
            this.avGradientPanel6.DrawTopLine = true;
            this.avGradientPanel6.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel6.FrameLeftColor = System.Drawing.Color.Gray;
            this.avGradientPanel6.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel6.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel6.GradientAngle = 90F;
            this.avGradientPanel6.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel6.Image = null;
            this.avGradientPanel6.ImageXPos = 4;
            this.avGradientPanel6.ImageYPos = 3;
            this.avGradientPanel6.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel6.Location = new System.Drawing.Point(0, 0);
            this.avGradientPanel6.Name = "avGradientPanel6";
            this.avGradientPanel6.Resizable = false;
            this.avGradientPanel6.Size = new System.Drawing.Size(568, 134);
            this.avGradientPanel6.TabIndex = 2;
            this.avGradientPanel6.Text = "avGradientPanel6";
            this.avGradientPanel6.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel6.ThemesEnabled = true;
            this.avGradientPanel6.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.lvElements);
            this.panel13.Controls.Add(this.pnlElementSettings);
            this.panel13.Controls.Add(this.pnlElementSettingsName);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel13.Location = new System.Drawing.Point(0, 27);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(568, 107);
            this.panel13.TabIndex = 6;
            // 
            // lvElements
            // 
            this.lvElements.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lvElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvElements.HideSelection = false;
            this.lvElements.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2});
            this.lvElements.LabelWrap = false;
            this.lvElements.LargeImageList = this.ilImages2;
            this.lvElements.Location = new System.Drawing.Point(0, 36);
            this.lvElements.Margin = new System.Windows.Forms.Padding(10);
            this.lvElements.Name = "lvElements";
            this.lvElements.ShowItemToolTips = true;
            this.lvElements.Size = new System.Drawing.Size(568, 71);
            this.lvElements.SmallImageList = this.ilImages;
            this.lvElements.TabIndex = 10;
            this.lvElements.UseCompatibleStateImageBehavior = false;
            this.lvElements.View = System.Windows.Forms.View.Tile;
            this.lvElements.Click += new System.EventHandler(this.lvElements_Click);
            this.lvElements.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvElements_KeyDown);
            // 
            // ilImages2
            // 
            this.ilImages2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages2.ImageStream")));
            this.ilImages2.TransparentColor = System.Drawing.Color.Transparent;
            this.ilImages2.Images.SetKeyName(0, "kostka_bw.png");
            this.ilImages2.Images.SetKeyName(1, "kostka.png");
            this.ilImages2.Images.SetKeyName(2, "kostka_red_16.png");
            this.ilImages2.Images.SetKeyName(3, "folder-pen-sharpen_32x32.png");
            this.ilImages2.Images.SetKeyName(4, "document-pencil_32x32.png");
            this.ilImages2.Images.SetKeyName(5, "kostka_blue.png");
            this.ilImages2.Images.SetKeyName(6, "document-background-color_32x32.png");
            this.ilImages2.Images.SetKeyName(7, "document-background-image_32x32.png");
            this.ilImages2.Images.SetKeyName(8, "document-margins-icon.png");
            this.ilImages2.Images.SetKeyName(9, "document-borders_32x32.png");
            this.ilImages2.Images.SetKeyName(10, "document-border-top_32x32.png");
            this.ilImages2.Images.SetKeyName(11, "document-border-rigth_32x32.png");
            this.ilImages2.Images.SetKeyName(12, "document-border-bottom_32x32.png");
            this.ilImages2.Images.SetKeyName(13, "document-border-left_32x32.png");
            this.ilImages2.Images.SetKeyName(14, "document-font-face_32x32.png");
            this.ilImages2.Images.SetKeyName(15, "font-size-icon_32x32.png");
            this.ilImages2.Images.SetKeyName(16, "font-colors-icon_32x32.png");
            this.ilImages2.Images.SetKeyName(17, "document-height_32x32.png");
            this.ilImages2.Images.SetKeyName(18, "document-width_32x32.png");
            this.ilImages2.Images.SetKeyName(19, "document-text_32x32.png");
            this.ilImages2.Images.SetKeyName(20, "font-icon_32x32.png");
            this.ilImages2.Images.SetKeyName(21, "document-box-left_32x32.png");
            this.ilImages2.Images.SetKeyName(22, "document-box-top_32x32.png");
            this.ilImages2.Images.SetKeyName(23, "document-more-properties_32x32.png");
            this.ilImages2.Images.SetKeyName(24, "more-properties-3_32x32.png");
            // 
            // pnlElementSettings
            // 
            this.pnlElementSettings.Controls.Add(this.pnlElementSettingsClientArea);
            this.pnlElementSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlElementSettings.Location = new System.Drawing.Point(0, 36);
            this.pnlElementSettings.Name = "pnlElementSettings";
            this.pnlElementSettings.Size = new System.Drawing.Size(568, 71);
            this.pnlElementSettings.TabIndex = 5;
            // 
            // pnlElementSettingsClientArea
            // 
            this.pnlElementSettingsClientArea.AutoScroll = true;
            this.pnlElementSettingsClientArea.BackColor = System.Drawing.SystemColors.Window;
            this.pnlElementSettingsClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlElementSettingsClientArea.Location = new System.Drawing.Point(0, 0);
            this.pnlElementSettingsClientArea.Name = "pnlElementSettingsClientArea";
            this.pnlElementSettingsClientArea.Size = new System.Drawing.Size(568, 71);
            this.pnlElementSettingsClientArea.TabIndex = 2;
            // 
            // pnlElementSettingsName
            // 
            this.pnlElementSettingsName.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pnlElementSettingsName.Controls.Add(this.lblElementSettingsName);
            this.pnlElementSettingsName.Controls.Add(this.pictureBox2);
            this.pnlElementSettingsName.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlElementSettingsName.Location = new System.Drawing.Point(0, 0);
            this.pnlElementSettingsName.Name = "pnlElementSettingsName";
            this.pnlElementSettingsName.Size = new System.Drawing.Size(568, 36);
            this.pnlElementSettingsName.TabIndex = 4;
            // 
            // lblElementSettingsName
            // 
            this.lblElementSettingsName.BackColor = System.Drawing.Color.Transparent;
            this.lblElementSettingsName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblElementSettingsName.Location = new System.Drawing.Point(38, 0);
            this.lblElementSettingsName.Name = "lblElementSettingsName";
            this.lblElementSettingsName.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.lblElementSettingsName.Size = new System.Drawing.Size(530, 36);
            this.lblElementSettingsName.TabIndex = 1;
            this.lblElementSettingsName.Text = "Nazev elementu ktery se edituje";
            this.lblElementSettingsName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(3, 3, 7, 3);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(38, 36);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // tpElementSettings
            // 
            this.tpElementSettings.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.tpElementSettings.BackgroundImageEnabled = false;
            this.tpElementSettings.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpElementSettings.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpElementSettings.Controls.Add(this.btnSelectParent);
            this.tpElementSettings.Controls.Add(this.btnSetDefaultCss);
            this.tpElementSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpElementSettings.DoubleBufferedEnabled = true;
            this.tpElementSettings.DrawBottomLine = true;
            this.tpElementSettings.DrawGradient = true;
            this.tpElementSettings.DrawLeftLine = true;
            this.tpElementSettings.DrawRightLine = true;
            this.tpElementSettings.DrawTopLine = true;
            this.tpElementSettings.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpElementSettings.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpElementSettings.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpElementSettings.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpElementSettings.GradientAngle = 90F;
            this.tpElementSettings.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpElementSettings.Image = null;
            this.tpElementSettings.ImageXPos = 4;
            this.tpElementSettings.ImageYPos = 3;
            this.tpElementSettings.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpElementSettings.Location = new System.Drawing.Point(0, 0);
            this.tpElementSettings.Name = "tpElementSettings";
            this.tpElementSettings.Resizable = false;
            this.tpElementSettings.Size = new System.Drawing.Size(568, 27);
            this.tpElementSettings.TabIndex = 5;
            this.tpElementSettings.Text = "Nastaveni";
            this.tpElementSettings.TextMargin = new System.Windows.Forms.Padding(29, 0, 0, 0);
            this.tpElementSettings.ThemesEnabled = true;
            this.tpElementSettings.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnSelectParent
            // 
            this.btnSelectParent.BackColor = System.Drawing.Color.Transparent;
            this.btnSelectParent.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Properties.Resources.folder_up_24x24;
            this.btnSelectParent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSelectParent.FlatAppearance.BorderSize = 0;
            this.btnSelectParent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectParent.Location = new System.Drawing.Point(1, 1);
            this.btnSelectParent.Name = "btnSelectParent";
            this.btnSelectParent.Size = new System.Drawing.Size(30, 24);
            this.btnSelectParent.TabIndex = 116;
            this.btnSelectParent.TabStop = false;
            this.btnSelectParent.UseVisualStyleBackColor = false;
            this.btnSelectParent.EnabledChanged += new System.EventHandler(this.btnSelectParent_EnabledChanged);
            this.btnSelectParent.Click += new System.EventHandler(this.btnSelectParent_Click);
            // 
            // btnSetDefaultCss
            // 
            this.btnSetDefaultCss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetDefaultCss.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetDefaultCss.Location = new System.Drawing.Point(397, 3);
            this.btnSetDefaultCss.Name = "btnSetDefaultCss";
            this.btnSetDefaultCss.Size = new System.Drawing.Size(168, 21);
            this.btnSetDefaultCss.TabIndex = 0;
            this.btnSetDefaultCss.Text = "Nastavit vychozi hodnoty";
            this.btnSetDefaultCss.UseVisualStyleBackColor = false;
            this.btnSetDefaultCss.Visible = false;
            this.btnSetDefaultCss.Click += new System.EventHandler(this.btnSetDefaultCss_Click);
            // 
            // splPreview
            // 
            this.splPreview.BackColor = System.Drawing.SystemColors.Window;
            this.splPreview.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splPreview.Location = new System.Drawing.Point(0, 134);
            this.splPreview.Name = "splPreview";
            this.splPreview.Size = new System.Drawing.Size(568, 3);
            this.splPreview.TabIndex = 4;
            this.splPreview.TabStop = false;
            this.splPreview.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splPreview_SplitterMoved);
            // 
            // pnlPreview
            // 
            this.pnlPreview.BackColor = System.Drawing.SystemColors.Window;
            this.pnlPreview.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.pnlPreview.BackgroundImageEnabled = false;
            this.pnlPreview.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pnlPreview.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pnlPreview.Controls.Add(this.pnlPreviewClientArea);
            this.pnlPreview.Controls.Add(this.tpPreview);
            this.pnlPreview.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPreview.DoubleBufferedEnabled = true;
            this.pnlPreview.DrawBottomLine = true;
            this.pnlPreview.DrawGradient = false;
            this.pnlPreview.DrawLeftLine = true;
            this.pnlPreview.DrawRightLine = true;
            this.pnlPreview.DrawTopLine = true;
            this.pnlPreview.FrameBottomColor = System.Drawing.Color.Gray;
            this.pnlPreview.FrameLeftColor = System.Drawing.Color.Gray;
            this.pnlPreview.FrameRightColor = System.Drawing.Color.Gray;
            this.pnlPreview.FrameTopColor = System.Drawing.Color.Gray;
            this.pnlPreview.GradientAngle = 90F;
            this.pnlPreview.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.pnlPreview.Image = null;
            this.pnlPreview.ImageXPos = 4;
            this.pnlPreview.ImageYPos = 3;
            this.pnlPreview.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pnlPreview.Location = new System.Drawing.Point(0, 137);
            this.pnlPreview.Name = "pnlPreview";
            this.pnlPreview.Resizable = false;
            this.pnlPreview.Size = new System.Drawing.Size(568, 113);
            this.pnlPreview.TabIndex = 3;
            this.pnlPreview.TextMargin = new System.Windows.Forms.Padding(0);
            this.pnlPreview.ThemesEnabled = true;
            this.pnlPreview.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlPreviewClientArea
            // 
            this.pnlPreviewClientArea.BackColor = System.Drawing.Color.Transparent;
            this.pnlPreviewClientArea.Controls.Add(this.wbPreviewBrowser);
            this.pnlPreviewClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPreviewClientArea.Location = new System.Drawing.Point(0, 24);
            this.pnlPreviewClientArea.Name = "pnlPreviewClientArea";
            this.pnlPreviewClientArea.Padding = new System.Windows.Forms.Padding(1);
            this.pnlPreviewClientArea.Size = new System.Drawing.Size(568, 89);
            this.pnlPreviewClientArea.TabIndex = 7;
            // 
            // wbPreviewBrowser
            // 
            this.wbPreviewBrowser.AllowWebBrowserDrop = false;
            this.wbPreviewBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbPreviewBrowser.IsWebBrowserContextMenuEnabled = false;
            this.wbPreviewBrowser.Location = new System.Drawing.Point(1, 1);
            this.wbPreviewBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbPreviewBrowser.Name = "wbPreviewBrowser";
            this.wbPreviewBrowser.Size = new System.Drawing.Size(566, 87);
            this.wbPreviewBrowser.TabIndex = 0;
            this.wbPreviewBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // tpPreview
            // 
            this.tpPreview.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.tpPreview.BackgroundImageEnabled = false;
            this.tpPreview.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpPreview.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpPreview.Controls.Add(this.btnPreviewBottom);
            this.tpPreview.Controls.Add(this.btnPreviewRight);
            this.tpPreview.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpPreview.DoubleBufferedEnabled = true;
            this.tpPreview.DrawBottomLine = true;
            this.tpPreview.DrawGradient = true;
            this.tpPreview.DrawLeftLine = true;
            this.tpPreview.DrawRightLine = true;
            this.tpPreview.DrawTopLine = true;
            this.tpPreview.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpPreview.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpPreview.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpPreview.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpPreview.GradientAngle = 90F;
            this.tpPreview.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpPreview.Image = null;
            this.tpPreview.ImageXPos = 4;
            this.tpPreview.ImageYPos = 3;
            this.tpPreview.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpPreview.Location = new System.Drawing.Point(0, 0);
            this.tpPreview.Name = "tpPreview";
            this.tpPreview.Resizable = false;
            this.tpPreview.Size = new System.Drawing.Size(568, 24);
            this.tpPreview.TabIndex = 6;
            this.tpPreview.Text = "Náhled";
            this.tpPreview.TextMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.tpPreview.ThemesEnabled = true;
            this.tpPreview.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnPreviewBottom
            // 
            this.btnPreviewBottom.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Properties.Resources.btnPreviewBottom_20x20;
            this.btnPreviewBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPreviewBottom.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnPreviewBottom.Location = new System.Drawing.Point(520, 0);
            this.btnPreviewBottom.Name = "btnPreviewBottom";
            this.btnPreviewBottom.Size = new System.Drawing.Size(24, 24);
            this.btnPreviewBottom.TabIndex = 116;
            this.btnPreviewBottom.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTip1.SetToolTip(this.btnPreviewBottom, "Vytvořit kopii barevného schématu");
            this.btnPreviewBottom.UseVisualStyleBackColor = true;
            this.btnPreviewBottom.Click += new System.EventHandler(this.btnPreviewBottom_Click);
            // 
            // btnPreviewRight
            // 
            this.btnPreviewRight.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Properties.Resources.btnPreviewRight_20x20;
            this.btnPreviewRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPreviewRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnPreviewRight.Location = new System.Drawing.Point(544, 0);
            this.btnPreviewRight.Name = "btnPreviewRight";
            this.btnPreviewRight.Size = new System.Drawing.Size(24, 24);
            this.btnPreviewRight.TabIndex = 115;
            this.btnPreviewRight.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTip1.SetToolTip(this.btnPreviewRight, "Náhled přesunout napravo");
            this.btnPreviewRight.UseVisualStyleBackColor = true;
            this.btnPreviewRight.Click += new System.EventHandler(this.btnPreviewRight_Click);
            // 
            // tpCssSettingsTitle
            // 
            this.tpCssSettingsTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.tpCssSettingsTitle.BackgroundImageEnabled = false;
            this.tpCssSettingsTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpCssSettingsTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpCssSettingsTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpCssSettingsTitle.DoubleBufferedEnabled = true;
            this.tpCssSettingsTitle.DrawBottomLine = true;
            this.tpCssSettingsTitle.DrawGradient = true;
            this.tpCssSettingsTitle.DrawLeftLine = true;
            this.tpCssSettingsTitle.DrawRightLine = true;
            this.tpCssSettingsTitle.DrawTopLine = true;
            this.tpCssSettingsTitle.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpCssSettingsTitle.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpCssSettingsTitle.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpCssSettingsTitle.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpCssSettingsTitle.GradientAngle = 90F;
            this.tpCssSettingsTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpCssSettingsTitle.Image = null;
            this.tpCssSettingsTitle.ImageXPos = 4;
            this.tpCssSettingsTitle.ImageYPos = 3;
            this.tpCssSettingsTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpCssSettingsTitle.Location = new System.Drawing.Point(0, 0);
            this.tpCssSettingsTitle.Name = "tpCssSettingsTitle";
            this.tpCssSettingsTitle.Resizable = false;
            this.tpCssSettingsTitle.Size = new System.Drawing.Size(800, 19);
            this.tpCssSettingsTitle.TabIndex = 4;
            this.tpCssSettingsTitle.Text = "Nastavení vzhledu";
            this.tpCssSettingsTitle.TextMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.tpCssSettingsTitle.ThemesEnabled = true;
            this.tpCssSettingsTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblHSpacer
            // 
            this.lblHSpacer.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblHSpacer.Location = new System.Drawing.Point(10, 26);
            this.lblHSpacer.Name = "lblHSpacer";
            this.lblHSpacer.Size = new System.Drawing.Size(800, 6);
            this.lblHSpacer.TabIndex = 6;
            this.lblHSpacer.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tsColors
            // 
            this.tsColors.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsColors.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnExportCss,
            this.btnImportCss,
            this.toolStripSeparator2,
            this.tsSelCssLabel,
            this.tsSelCssCombo,
            this.tsCssAdministration});
            this.tsColors.Location = new System.Drawing.Point(10, 1);
            this.tsColors.Name = "tsColors";
            this.tsColors.Size = new System.Drawing.Size(800, 25);
            this.tsColors.TabIndex = 7;
            this.tsColors.Text = "toolStrip2";
            this.tsColors.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tsColors_MouseDoubleClick);
            // 
            // btnExportCss
            // 
            this.btnExportCss.Enabled = false;
            this.btnExportCss.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExportCss.Name = "btnExportCss";
            this.btnExportCss.Size = new System.Drawing.Size(64, 22);
            this.btnExportCss.Text = "Export css";
            this.btnExportCss.Click += new System.EventHandler(this.btnExportCss_Click);
            // 
            // btnImportCss
            // 
            this.btnImportCss.Enabled = false;
            this.btnImportCss.Image = ((System.Drawing.Image)(resources.GetObject("btnImportCss.Image")));
            this.btnImportCss.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnImportCss.Name = "btnImportCss";
            this.btnImportCss.Size = new System.Drawing.Size(82, 22);
            this.btnImportCss.Text = "Import css";
            this.btnImportCss.Click += new System.EventHandler(this.btnImportCss_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsSelCssLabel
            // 
            this.tsSelCssLabel.Name = "tsSelCssLabel";
            this.tsSelCssLabel.Size = new System.Drawing.Size(86, 22);
            this.tsSelCssLabel.Text = "toolStripLabel1";
            this.tsSelCssLabel.Visible = false;
            // 
            // tsSelCssCombo
            // 
            this.tsSelCssCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsSelCssCombo.Name = "tsSelCssCombo";
            this.tsSelCssCombo.Size = new System.Drawing.Size(75, 25);
            this.tsSelCssCombo.Visible = false;
            this.tsSelCssCombo.SelectedIndexChanged += new System.EventHandler(this.tsSelCssCombo_SelectedIndexChanged);
            this.tsSelCssCombo.Click += new System.EventHandler(this.tsSelCssCombo_Click);
            // 
            // tsCssAdministration
            // 
            this.tsCssAdministration.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsAdminUpdateOtherLayouts,
            this.tsAdminRemoveChangesOfUndefined,
            this.tsAdminSetChangesAsDefault,
            this.menuRemoveImportDirektives,
            this.menuRemoveOwnFonts,
            this.menuAdminCheckXmlElements,
            this.batchUpdateToolStripMenuItem,
            this.menuEditColorVariables});
            this.tsCssAdministration.Image = ((System.Drawing.Image)(resources.GetObject("tsCssAdministration.Image")));
            this.tsCssAdministration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCssAdministration.Name = "tsCssAdministration";
            this.tsCssAdministration.Size = new System.Drawing.Size(106, 22);
            this.tsCssAdministration.Text = "Administrace";
            this.tsCssAdministration.Visible = false;
            // 
            // tsAdminUpdateOtherLayouts
            // 
            this.tsAdminUpdateOtherLayouts.Name = "tsAdminUpdateOtherLayouts";
            this.tsAdminUpdateOtherLayouts.Size = new System.Drawing.Size(284, 22);
            this.tsAdminUpdateOtherLayouts.Text = "Aktualizovat ostatní rozložení";
            this.tsAdminUpdateOtherLayouts.Click += new System.EventHandler(this.tsAdminUpdateOtherLayouts_Click);
            // 
            // tsAdminRemoveChangesOfUndefined
            // 
            this.tsAdminRemoveChangesOfUndefined.Name = "tsAdminRemoveChangesOfUndefined";
            this.tsAdminRemoveChangesOfUndefined.Size = new System.Drawing.Size(284, 22);
            this.tsAdminRemoveChangesOfUndefined.Text = "Odstranit změny nedefinovaných";
            this.tsAdminRemoveChangesOfUndefined.Click += new System.EventHandler(this.tsAdminRemoveChangesOfUndefined_Click);
            // 
            // tsAdminSetChangesAsDefault
            // 
            this.tsAdminSetChangesAsDefault.Name = "tsAdminSetChangesAsDefault";
            this.tsAdminSetChangesAsDefault.Size = new System.Drawing.Size(284, 22);
            this.tsAdminSetChangesAsDefault.Text = "Změněné hodnoty nastavit jako výchozí";
            this.tsAdminSetChangesAsDefault.Click += new System.EventHandler(this.tsAdminSetChangesAsDefault_Click);
            // 
            // menuRemoveImportDirektives
            // 
            this.menuRemoveImportDirektives.Name = "menuRemoveImportDirektives";
            this.menuRemoveImportDirektives.Size = new System.Drawing.Size(284, 22);
            this.menuRemoveImportDirektives.Text = "Odstranit import direktivy";
            this.menuRemoveImportDirektives.Click += new System.EventHandler(this.menuRemoveImportDirektives_Click);
            // 
            // menuRemoveOwnFonts
            // 
            this.menuRemoveOwnFonts.Name = "menuRemoveOwnFonts";
            this.menuRemoveOwnFonts.Size = new System.Drawing.Size(284, 22);
            this.menuRemoveOwnFonts.Text = "Odstranit vlastní fonty";
            this.menuRemoveOwnFonts.Click += new System.EventHandler(this.menuRemoveOwnFonts_Click);
            // 
            // menuAdminCheckXmlElements
            // 
            this.menuAdminCheckXmlElements.Name = "menuAdminCheckXmlElements";
            this.menuAdminCheckXmlElements.Size = new System.Drawing.Size(284, 22);
            this.menuAdminCheckXmlElements.Text = "Kontrola prvků";
            this.menuAdminCheckXmlElements.Click += new System.EventHandler(this.menuAdminCheckXmlElements_Click);
            // 
            // batchUpdateToolStripMenuItem
            // 
            this.batchUpdateToolStripMenuItem.Name = "batchUpdateToolStripMenuItem";
            this.batchUpdateToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.batchUpdateToolStripMenuItem.Text = "Batch update...";
            this.batchUpdateToolStripMenuItem.Click += new System.EventHandler(this.batchUpdateToolStripMenuItem_Click);
            // 
            // menuEditColorVariables
            // 
            this.menuEditColorVariables.Name = "menuEditColorVariables";
            this.menuEditColorVariables.Size = new System.Drawing.Size(284, 22);
            this.menuEditColorVariables.Text = "Upravit hlavní barvy...";
            this.menuEditColorVariables.Click += new System.EventHandler(this.menuEditColorVariables_Click);
            // 
            // tpImages
            // 
            this.tpImages.Controls.Add(this.spHorizontalSplitter);
            this.tpImages.Controls.Add(this.panel5);
            this.tpImages.Controls.Add(this.pnlImage);
            this.tpImages.Location = new System.Drawing.Point(4, 22);
            this.tpImages.Name = "tpImages";
            this.tpImages.Padding = new System.Windows.Forms.Padding(10);
            this.tpImages.Size = new System.Drawing.Size(820, 302);
            this.tpImages.TabIndex = 0;
            this.tpImages.Text = "Obrazky";
            this.tpImages.UseVisualStyleBackColor = true;
            // 
            // spHorizontalSplitter
            // 
            this.spHorizontalSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.spHorizontalSplitter.Location = new System.Drawing.Point(10, 119);
            this.spHorizontalSplitter.Name = "spHorizontalSplitter";
            this.spHorizontalSplitter.Size = new System.Drawing.Size(800, 8);
            this.spHorizontalSplitter.TabIndex = 3;
            this.spHorizontalSplitter.TabStop = false;
            this.spHorizontalSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter2_SplitterMoved);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel5.Controls.Add(this.panel8);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(10, 10);
            this.panel5.Name = "panel5";
            this.panel5.Padding = new System.Windows.Forms.Padding(1);
            this.panel5.Size = new System.Drawing.Size(800, 117);
            this.panel5.TabIndex = 0;
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.SystemColors.Control;
            this.panel8.Controls.Add(this.panel14);
            this.panel8.Controls.Add(this.toolStrip3);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(1, 1);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(798, 115);
            this.panel8.TabIndex = 1;
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.lbImages);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel14.Location = new System.Drawing.Point(0, 0);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(798, 115);
            this.panel14.TabIndex = 10;
            // 
            // lbImages
            // 
            this.lbImages.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbImages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbImages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lbImages.FormattingEnabled = true;
            this.lbImages.IntegralHeight = false;
            this.lbImages.Location = new System.Drawing.Point(0, 0);
            this.lbImages.Name = "lbImages";
            this.lbImages.Size = new System.Drawing.Size(798, 115);
            this.lbImages.TabIndex = 0;
            this.lbImages.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbImages_DrawItem);
            this.lbImages.SelectedIndexChanged += new System.EventHandler(this.lbImages_SelectedIndexChanged);
            this.lbImages.DoubleClick += new System.EventHandler(this.lbImages_DoubleClick);
            // 
            // toolStrip3
            // 
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsShowPictsLabel,
            this.toolStripSeparator3,
            this.btnMerchantImgs,
            this.toolStripSeparator4,
            this.btnSliderImgs,
            this.toolStripSeparator5,
            this.btnMarksImgs,
            this.toolStripSeparator6,
            this.btnNavigateImgs,
            this.toolStripSeparator7,
            this.btnCustomImgs,
            this.toolStripSeparator8,
            this.btnOtherImgs,
            this.toolStripSeparator9,
            this.btnAllImgs});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(798, 25);
            this.toolStrip3.TabIndex = 8;
            this.toolStrip3.Text = "toolStrip2";
            this.toolStrip3.Visible = false;
            // 
            // tsShowPictsLabel
            // 
            this.tsShowPictsLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic);
            this.tsShowPictsLabel.Name = "tsShowPictsLabel";
            this.tsShowPictsLabel.Size = new System.Drawing.Size(85, 22);
            this.tsShowPictsLabel.Text = "toolStripLabel1";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator3.Tag = "1";
            // 
            // btnMerchantImgs
            // 
            this.btnMerchantImgs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnMerchantImgs.Image = ((System.Drawing.Image)(resources.GetObject("btnMerchantImgs.Image")));
            this.btnMerchantImgs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMerchantImgs.Name = "btnMerchantImgs";
            this.btnMerchantImgs.Size = new System.Drawing.Size(64, 22);
            this.btnMerchantImgs.Text = "Obchodní";
            this.btnMerchantImgs.CheckedChanged += new System.EventHandler(this.btnMerchantImgs_CheckedChanged);
            this.btnMerchantImgs.Click += new System.EventHandler(this.btnMerchantImgs_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator4.Tag = "5";
            // 
            // btnSliderImgs
            // 
            this.btnSliderImgs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSliderImgs.Image = ((System.Drawing.Image)(resources.GetObject("btnSliderImgs.Image")));
            this.btnSliderImgs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSliderImgs.Name = "btnSliderImgs";
            this.btnSliderImgs.Size = new System.Drawing.Size(40, 22);
            this.btnSliderImgs.Text = "Slider";
            this.btnSliderImgs.Click += new System.EventHandler(this.btnMerchantImgs_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator5.Tag = "3";
            // 
            // btnMarksImgs
            // 
            this.btnMarksImgs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnMarksImgs.Image = ((System.Drawing.Image)(resources.GetObject("btnMarksImgs.Image")));
            this.btnMarksImgs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMarksImgs.Name = "btnMarksImgs";
            this.btnMarksImgs.Size = new System.Drawing.Size(101, 22);
            this.btnMarksImgs.Text = "Příznaky výrobků";
            this.btnMarksImgs.Click += new System.EventHandler(this.btnMerchantImgs_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator6.Tag = "2";
            // 
            // btnNavigateImgs
            // 
            this.btnNavigateImgs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnNavigateImgs.Image = ((System.Drawing.Image)(resources.GetObject("btnNavigateImgs.Image")));
            this.btnNavigateImgs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNavigateImgs.Name = "btnNavigateImgs";
            this.btnNavigateImgs.Size = new System.Drawing.Size(64, 22);
            this.btnNavigateImgs.Text = "Navigační";
            this.btnNavigateImgs.Click += new System.EventHandler(this.btnMerchantImgs_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator7.Tag = "6";
            // 
            // btnCustomImgs
            // 
            this.btnCustomImgs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCustomImgs.Image = ((System.Drawing.Image)(resources.GetObject("btnCustomImgs.Image")));
            this.btnCustomImgs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCustomImgs.Name = "btnCustomImgs";
            this.btnCustomImgs.Size = new System.Drawing.Size(46, 22);
            this.btnCustomImgs.Text = "Vlastní";
            this.btnCustomImgs.Click += new System.EventHandler(this.btnMerchantImgs_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator8.Tag = "4";
            // 
            // btnOtherImgs
            // 
            this.btnOtherImgs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnOtherImgs.Image = ((System.Drawing.Image)(resources.GetObject("btnOtherImgs.Image")));
            this.btnOtherImgs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOtherImgs.Name = "btnOtherImgs";
            this.btnOtherImgs.Size = new System.Drawing.Size(49, 22);
            this.btnOtherImgs.Text = "Ostatní";
            this.btnOtherImgs.Click += new System.EventHandler(this.btnMerchantImgs_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // btnAllImgs
            // 
            this.btnAllImgs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnAllImgs.Image = ((System.Drawing.Image)(resources.GetObject("btnAllImgs.Image")));
            this.btnAllImgs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAllImgs.Name = "btnAllImgs";
            this.btnAllImgs.Size = new System.Drawing.Size(29, 22);
            this.btnAllImgs.Text = "Vše";
            this.btnAllImgs.Click += new System.EventHandler(this.btnMerchantImgs_Click);
            // 
            // pnlImage
            // 
            this.pnlImage.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlImage.Controls.Add(this.pnlImagePanel);
            this.pnlImage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlImage.Location = new System.Drawing.Point(10, 127);
            this.pnlImage.Name = "pnlImage";
            this.pnlImage.Padding = new System.Windows.Forms.Padding(1);
            this.pnlImage.Size = new System.Drawing.Size(800, 165);
            this.pnlImage.TabIndex = 1;
            // 
            // pnlImagePanel
            // 
            this.pnlImagePanel.BackColor = System.Drawing.SystemColors.Window;
            this.pnlImagePanel.Controls.Add(this.panel9);
            this.pnlImagePanel.Controls.Add(this.panel4);
            this.pnlImagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImagePanel.Location = new System.Drawing.Point(1, 1);
            this.pnlImagePanel.Name = "pnlImagePanel";
            this.pnlImagePanel.Size = new System.Drawing.Size(798, 163);
            this.pnlImagePanel.TabIndex = 0;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.spImageSplitter);
            this.panel9.Controls.Add(this.panel7);
            this.panel9.Controls.Add(this.pnlImageContainer);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(0, 46);
            this.panel9.Name = "panel9";
            this.panel9.Padding = new System.Windows.Forms.Padding(5);
            this.panel9.Size = new System.Drawing.Size(798, 117);
            this.panel9.TabIndex = 4;
            // 
            // spImageSplitter
            // 
            this.spImageSplitter.Location = new System.Drawing.Point(173, 5);
            this.spImageSplitter.Name = "spImageSplitter";
            this.spImageSplitter.Size = new System.Drawing.Size(3, 107);
            this.spImageSplitter.TabIndex = 4;
            this.spImageSplitter.TabStop = false;
            this.spImageSplitter.Paint += new System.Windows.Forms.PaintEventHandler(this.spImageSplitter_Paint);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.pnlImageWarning);
            this.panel7.Controls.Add(this.leImagePath);
            this.panel7.Controls.Add(this.leImageSize);
            this.panel7.Controls.Add(this.leImageType);
            this.panel7.Controls.Add(this.leImageName);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(173, 5);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(620, 107);
            this.panel7.TabIndex = 3;
            // 
            // pnlImageWarning
            // 
            this.pnlImageWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlImageWarning.Controls.Add(this.lblImageWarning);
            this.pnlImageWarning.Controls.Add(this.pictureBox1);
            this.pnlImageWarning.Location = new System.Drawing.Point(10, 74);
            this.pnlImageWarning.Name = "pnlImageWarning";
            this.pnlImageWarning.Size = new System.Drawing.Size(654, 30);
            this.pnlImageWarning.TabIndex = 13;
            this.pnlImageWarning.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlImageWarning_Paint);
            // 
            // lblImageWarning
            // 
            this.lblImageWarning.BackColor = System.Drawing.Color.Transparent;
            this.lblImageWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblImageWarning.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblImageWarning.Location = new System.Drawing.Point(24, 0);
            this.lblImageWarning.Name = "lblImageWarning";
            this.lblImageWarning.Size = new System.Drawing.Size(630, 30);
            this.lblImageWarning.TabIndex = 12;
            this.lblImageWarning.Text = "Obrázek je zobrazen pouze jako nahled. Neodpovida jeho  skutecne velikosti";
            this.lblImageWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(24, 30);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // leImagePath
            // 
            this.leImagePath.AcceptsReturn = true;
            this.leImagePath.AcceptsTab = true;
            this.leImagePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leImagePath.BackColor = System.Drawing.SystemColors.Window;
            this.leImagePath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leImagePath.ClearButtonVisible = false;
            this.leImagePath.ClearOnBack = false;
            this.leImagePath.EmptyText = "";
            this.leImagePath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leImagePath.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leImagePath.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leImagePath.LabelSpacing = 8;
            this.leImagePath.LabelText = "Umístění originálu";
            this.leImagePath.Location = new System.Drawing.Point(100, 50);
            this.leImagePath.Name = "leImagePath";
            this.leImagePath.Size = new System.Drawing.Size(564, 14);
            this.leImagePath.TabIndex = 7;
            // 
            // leImageSize
            // 
            this.leImageSize.AcceptsReturn = true;
            this.leImageSize.AcceptsTab = true;
            this.leImageSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leImageSize.BackColor = System.Drawing.SystemColors.Window;
            this.leImageSize.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leImageSize.ClearButtonVisible = false;
            this.leImageSize.ClearOnBack = false;
            this.leImageSize.EmptyText = "";
            this.leImageSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leImageSize.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leImageSize.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leImageSize.LabelSpacing = 8;
            this.leImageSize.LabelText = "Původní rozměry";
            this.leImageSize.Location = new System.Drawing.Point(100, 34);
            this.leImageSize.Name = "leImageSize";
            this.leImageSize.Size = new System.Drawing.Size(564, 14);
            this.leImageSize.TabIndex = 5;
            // 
            // leImageType
            // 
            this.leImageType.AcceptsReturn = true;
            this.leImageType.AcceptsTab = true;
            this.leImageType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leImageType.BackColor = System.Drawing.SystemColors.Window;
            this.leImageType.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leImageType.ClearButtonVisible = false;
            this.leImageType.ClearOnBack = false;
            this.leImageType.EmptyText = "";
            this.leImageType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leImageType.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leImageType.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leImageType.LabelSpacing = 8;
            this.leImageType.LabelText = "Typ";
            this.leImageType.Location = new System.Drawing.Point(100, 18);
            this.leImageType.Name = "leImageType";
            this.leImageType.Size = new System.Drawing.Size(564, 14);
            this.leImageType.TabIndex = 3;
            // 
            // leImageName
            // 
            this.leImageName.AcceptsReturn = true;
            this.leImageName.AcceptsTab = true;
            this.leImageName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leImageName.BackColor = System.Drawing.SystemColors.Window;
            this.leImageName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leImageName.ClearButtonVisible = false;
            this.leImageName.ClearOnBack = false;
            this.leImageName.EmptyText = "";
            this.leImageName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leImageName.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leImageName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leImageName.LabelSpacing = 8;
            this.leImageName.LabelText = "Nazev";
            this.leImageName.Location = new System.Drawing.Point(100, 2);
            this.leImageName.Name = "leImageName";
            this.leImageName.Size = new System.Drawing.Size(517, 14);
            this.leImageName.TabIndex = 0;
            // 
            // pnlImageContainer
            // 
            this.pnlImageContainer.AutoScroll = true;
            this.pnlImageContainer.BackColor = System.Drawing.Color.Transparent;
            this.pnlImageContainer.Controls.Add(this.pbImage);
            this.pnlImageContainer.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlImageContainer.Location = new System.Drawing.Point(5, 5);
            this.pnlImageContainer.Name = "pnlImageContainer";
            this.pnlImageContainer.Size = new System.Drawing.Size(168, 107);
            this.pnlImageContainer.TabIndex = 1;
            this.pnlImageContainer.Click += new System.EventHandler(this.btnChangeImage_Click);
            this.pnlImageContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlImageContainer_Paint);
            // 
            // pbImage
            // 
            this.pbImage.Location = new System.Drawing.Point(0, 0);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(10, 10);
            this.pbImage.TabIndex = 0;
            this.pbImage.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.toolStrip1);
            this.panel4.Controls.Add(this.tpImageName);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(798, 46);
            this.panel4.TabIndex = 5;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnChangeImage,
            this.btnRemoveImage,
            this.toolStripSeparator1,
            this.lblImageWidth,
            this.tbImageWidth,
            this.lblImageHeight,
            this.tbImageHeight,
            this.lblSpacer,
            this.btnSetDefaultSize});
            this.toolStrip1.Location = new System.Drawing.Point(0, 19);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(798, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnChangeImage
            // 
            this.btnChangeImage.Image = ((System.Drawing.Image)(resources.GetObject("btnChangeImage.Image")));
            this.btnChangeImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnChangeImage.Name = "btnChangeImage";
            this.btnChangeImage.Size = new System.Drawing.Size(118, 22);
            this.btnChangeImage.Text = "Zmenit obrazek...";
            this.btnChangeImage.Click += new System.EventHandler(this.btnChangeImage_Click);
            // 
            // btnRemoveImage
            // 
            this.btnRemoveImage.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveImage.Image")));
            this.btnRemoveImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveImage.Name = "btnRemoveImage";
            this.btnRemoveImage.Size = new System.Drawing.Size(101, 22);
            this.btnRemoveImage.Text = "Zrusit obrazek";
            this.btnRemoveImage.Click += new System.EventHandler(this.btnRemoveImage_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // lblImageWidth
            // 
            this.lblImageWidth.Name = "lblImageWidth";
            this.lblImageWidth.Size = new System.Drawing.Size(32, 22);
            this.lblImageWidth.Text = "Sirka";
            // 
            // tbImageWidth
            // 
            this.tbImageWidth.Name = "tbImageWidth";
            this.tbImageWidth.Size = new System.Drawing.Size(40, 25);
            this.tbImageWidth.Text = "0 px";
            this.tbImageWidth.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbImageWidth.Enter += new System.EventHandler(this.tbImageWidth_Enter);
            this.tbImageWidth.Leave += new System.EventHandler(this.tbImageWidth_Leave);
            // 
            // lblImageHeight
            // 
            this.lblImageHeight.Name = "lblImageHeight";
            this.lblImageHeight.Size = new System.Drawing.Size(46, 22);
            this.lblImageHeight.Text = "x Vyska";
            // 
            // tbImageHeight
            // 
            this.tbImageHeight.Name = "tbImageHeight";
            this.tbImageHeight.Size = new System.Drawing.Size(40, 25);
            this.tbImageHeight.Text = "0 px";
            this.tbImageHeight.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbImageHeight.Enter += new System.EventHandler(this.tbImageHeight_Enter);
            this.tbImageHeight.Leave += new System.EventHandler(this.tbImageHeight_Leave);
            // 
            // lblSpacer
            // 
            this.lblSpacer.AutoSize = false;
            this.lblSpacer.Name = "lblSpacer";
            this.lblSpacer.Size = new System.Drawing.Size(5, 13);
            // 
            // btnSetDefaultSize
            // 
            this.btnSetDefaultSize.Image = ((System.Drawing.Image)(resources.GetObject("btnSetDefaultSize.Image")));
            this.btnSetDefaultSize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSetDefaultSize.Name = "btnSetDefaultSize";
            this.btnSetDefaultSize.Size = new System.Drawing.Size(114, 22);
            this.btnSetDefaultSize.Text = "Puvodni velikost";
            this.btnSetDefaultSize.Click += new System.EventHandler(this.btnSetDefaultSize_Click);
            // 
            // tpImageName
            // 
            this.tpImageName.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.tpImageName.BackgroundImageEnabled = false;
            this.tpImageName.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpImageName.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpImageName.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpImageName.DoubleBufferedEnabled = true;
            this.tpImageName.DrawBottomLine = false;
            this.tpImageName.DrawGradient = true;
            this.tpImageName.DrawLeftLine = false;
            this.tpImageName.DrawRightLine = false;
            this.tpImageName.DrawTopLine = false;
            this.tpImageName.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpImageName.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpImageName.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpImageName.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpImageName.GradientAngle = 90F;
            this.tpImageName.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpImageName.Image = null;
            this.tpImageName.ImageXPos = 4;
            this.tpImageName.ImageYPos = 3;
            this.tpImageName.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpImageName.Location = new System.Drawing.Point(0, 0);
            this.tpImageName.Name = "tpImageName";
            this.tpImageName.Resizable = false;
            this.tpImageName.Size = new System.Drawing.Size(798, 19);
            this.tpImageName.TabIndex = 2;
            this.tpImageName.Text = "Nazev obrazku";
            this.tpImageName.TextMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.tpImageName.ThemesEnabled = true;
            this.tpImageName.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // avSchemaPanel
            // 
            this.avSchemaPanel.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.avSchemaPanel.BackgroundImageEnabled = false;
            this.avSchemaPanel.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avSchemaPanel.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avSchemaPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.avSchemaPanel.DoubleBufferedEnabled = true;
            this.avSchemaPanel.DrawBottomLine = true;
            this.avSchemaPanel.DrawGradient = true;
            this.avSchemaPanel.DrawLeftLine = true;
            this.avSchemaPanel.DrawRightLine = true;
            this.avSchemaPanel.DrawTopLine = true;
            this.avSchemaPanel.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avSchemaPanel.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avSchemaPanel.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avSchemaPanel.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.avSchemaPanel.GradientAngle = 90F;
            this.avSchemaPanel.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avSchemaPanel.Image = null;
            this.avSchemaPanel.ImageXPos = 4;
            this.avSchemaPanel.ImageYPos = 3;
            this.avSchemaPanel.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avSchemaPanel.Location = new System.Drawing.Point(10, 0);
            this.avSchemaPanel.Name = "avSchemaPanel";
            this.avSchemaPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.avSchemaPanel.Resizable = false;
            this.avSchemaPanel.Size = new System.Drawing.Size(828, 22);
            this.avSchemaPanel.TabIndex = 4;
            this.avSchemaPanel.Text = "Úpravy barevného schématu";
            this.avSchemaPanel.TextMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.avSchemaPanel.ThemesEnabled = true;
            this.avSchemaPanel.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlLayoutMain
            // 
            this.pnlLayoutMain.BackColor = System.Drawing.Color.Transparent;
            this.pnlLayoutMain.Controls.Add(this.avGradientPanel7);
            this.pnlLayoutMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLayoutMain.Location = new System.Drawing.Point(0, 0);
            this.pnlLayoutMain.Name = "pnlLayoutMain";
            this.pnlLayoutMain.Padding = new System.Windows.Forms.Padding(10);
            this.pnlLayoutMain.Size = new System.Drawing.Size(848, 167);
            this.pnlLayoutMain.TabIndex = 12;
            // 
            // avGradientPanel7
            // 
            this.avGradientPanel7.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.avGradientPanel7.BackgroundImageEnabled = false;
            this.avGradientPanel7.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel7.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel7.Controls.Add(this.panel21);
            this.avGradientPanel7.Controls.Add(this.panel17);
            this.avGradientPanel7.Controls.Add(this.panel16);
            this.avGradientPanel7.Controls.Add(this.avLayout);
            this.avGradientPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avGradientPanel7.DoubleBufferedEnabled = true;
            this.avGradientPanel7.DrawBottomLine = true;
            this.avGradientPanel7.DrawGradient = true;
            this.avGradientPanel7.DrawLeftLine = true;
            this.avGradientPanel7.DrawRightLine = true;
            this.avGradientPanel7.DrawTopLine = true;
            this.avGradientPanel7.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel7.FrameLeftColor = System.Drawing.Color.Gray;
            this.avGradientPanel7.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel7.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel7.GradientAngle = 90F;
            this.avGradientPanel7.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel7.Image = null;
            this.avGradientPanel7.ImageXPos = 4;
            this.avGradientPanel7.ImageYPos = 3;
            this.avGradientPanel7.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel7.Location = new System.Drawing.Point(10, 10);
            this.avGradientPanel7.Name = "avGradientPanel7";
            this.avGradientPanel7.Resizable = false;
            this.avGradientPanel7.Size = new System.Drawing.Size(828, 147);
            this.avGradientPanel7.TabIndex = 0;
            this.avGradientPanel7.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel7.ThemesEnabled = true;
            this.avGradientPanel7.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel21
            // 
            this.panel21.Controls.Add(this.tpScheme);
            this.panel21.Controls.Add(this.tsDeleteSchema);
            this.panel21.Controls.Add(this.tsCloneSchema);
            this.panel21.Controls.Add(this.cbSchemata);
            this.panel21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel21.Location = new System.Drawing.Point(202, 74);
            this.panel21.Name = "panel21";
            this.panel21.Padding = new System.Windows.Forms.Padding(5, 5, 0, 5);
            this.panel21.Size = new System.Drawing.Size(626, 73);
            this.panel21.TabIndex = 116;
            // 
            // tpScheme
            // 
            this.tpScheme.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.tpScheme.GradientEndColor = System.Drawing.Color.Transparent;
            this.tpScheme.GradientHeight = 1;
            this.tpScheme.GradientLength = THUMBNAIL_WIDTH;
            this.tpScheme.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpScheme.LineStartLeft = 0;
            this.tpScheme.LineStartTop = 14;
            this.tpScheme.Location = new System.Drawing.Point(6, 10);
            this.tpScheme.Name = "tpScheme";
            this.tpScheme.Size = new System.Drawing.Size(210, 15);
            this.tpScheme.TabIndex = 113;
            this.tpScheme.Text = "Vybrané barevné schéma";
            // 
            // tsDeleteSchema
            // 
            this.tsDeleteSchema.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.page_delete;
            this.tsDeleteSchema.Location = new System.Drawing.Point(247, 27);
            this.tsDeleteSchema.Name = "tsDeleteSchema";
            this.tsDeleteSchema.Size = new System.Drawing.Size(27, 24);
            this.tsDeleteSchema.TabIndex = 115;
            this.tsDeleteSchema.UseVisualStyleBackColor = true;
            this.tsDeleteSchema.Click += new System.EventHandler(this.tsDeleteSchema_Click);
            // 
            // tsCloneSchema
            // 
            this.tsCloneSchema.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.page_copy;
            this.tsCloneSchema.Location = new System.Drawing.Point(218, 27);
            this.tsCloneSchema.Name = "tsCloneSchema";
            this.tsCloneSchema.Size = new System.Drawing.Size(27, 24);
            this.tsCloneSchema.TabIndex = 114;
            this.tsCloneSchema.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTip1.SetToolTip(this.tsCloneSchema, "Vytvořit kopii barevného schématu");
            this.tsCloneSchema.UseVisualStyleBackColor = true;
            this.tsCloneSchema.Click += new System.EventHandler(this.tsCloneSchema_Click);
            // 
            // cbSchemata
            // 
            this.cbSchemata.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbSchemata.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSchemata.FormattingEnabled = true;
            this.cbSchemata.ItemHeight = 18;
            this.cbSchemata.Location = new System.Drawing.Point(5, 27);
            this.cbSchemata.Name = "cbSchemata";
            this.cbSchemata.Size = new System.Drawing.Size(207, 24);
            this.cbSchemata.TabIndex = 9;
            this.cbSchemata.NeedBitmap += new Quaretix.InShop.Designer.GUI.Components.ImageComboBox.OnNeedBitmap(this.cbSchemata_NeedBitmap);
            this.cbSchemata.NeedColor += new Quaretix.InShop.Designer.GUI.Components.ImageComboBox.OnNeedColor(this.cbSchemata_NeedColor);
            this.cbSchemata.SelectedIndexChanged += new System.EventHandler(this.cbSchemata_SelectedIndexChanged);
            this.cbSchemata.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbSchemata_Format);
            // 
            // panel17
            // 
            this.panel17.Controls.Add(this.cbTemplateSets);
            this.panel17.Controls.Add(this.tpTemplatesSet);
            this.panel17.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel17.Location = new System.Drawing.Point(202, 19);
            this.panel17.Name = "panel17";
            this.panel17.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.panel17.Size = new System.Drawing.Size(626, 55);
            this.panel17.TabIndex = 115;
            // 
            // cbTemplateSets
            // 
            this.cbTemplateSets.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbTemplateSets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTemplateSets.FormattingEnabled = true;
            this.cbTemplateSets.ItemHeight = 18;
            this.cbTemplateSets.Location = new System.Drawing.Point(5, 25);
            this.cbTemplateSets.Name = "cbTemplateSets";
            this.cbTemplateSets.Size = new System.Drawing.Size(207, 24);
            this.cbTemplateSets.TabIndex = 9;
            this.cbTemplateSets.NeedBitmap += new Quaretix.InShop.Designer.GUI.Components.ImageComboBox.OnNeedBitmap(this.cbTemplateSets_NeedBitmap);
            this.cbTemplateSets.NeedColor += new Quaretix.InShop.Designer.GUI.Components.ImageComboBox.OnNeedColor(this.cbTemplateSets_NeedColor);
            this.cbTemplateSets.SelectedIndexChanged += new System.EventHandler(this.cbTemplateSets_SelectedIndexChanged);
            this.cbTemplateSets.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbTemplateSets_Format);
            // 
            // tpTemplatesSet
            // 
            this.tpTemplatesSet.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.tpTemplatesSet.GradientEndColor = System.Drawing.Color.Transparent;
            this.tpTemplatesSet.GradientHeight = 1;
            this.tpTemplatesSet.GradientLength = THUMBNAIL_WIDTH;
            this.tpTemplatesSet.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpTemplatesSet.LineStartLeft = 0;
            this.tpTemplatesSet.LineStartTop = 14;
            this.tpTemplatesSet.Location = new System.Drawing.Point(2, 8);
            this.tpTemplatesSet.Name = "tpTemplatesSet";
            this.tpTemplatesSet.Size = new System.Drawing.Size(210, 19);
            this.tpTemplatesSet.TabIndex = 114;
            this.tpTemplatesSet.Text = "Vybraná sada šablon";
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.cbPosLayout);
            this.panel16.Controls.Add(this.btnPosLayout);
            this.panel16.Controls.Add(this.ulLayout);
            this.panel16.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel16.Location = new System.Drawing.Point(0, 19);
            this.panel16.Name = "panel16";
            this.panel16.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.panel16.Size = new System.Drawing.Size(202, 128);
            this.panel16.TabIndex = 17;
            // 
            // cbPosLayout
            // 
            this.cbPosLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosLayout.FormattingEnabled = true;
            this.cbPosLayout.Location = new System.Drawing.Point(8, 25);
            this.cbPosLayout.Name = "cbPosLayout";
            this.cbPosLayout.Size = new System.Drawing.Size(188, 21);
            this.cbPosLayout.TabIndex = 114;
            this.cbPosLayout.Visible = false;
            this.cbPosLayout.SelectedIndexChanged += new System.EventHandler(this.cbPosLayout_SelectedIndexChanged);
            this.cbPosLayout.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbPosLayout_Format);
            // 
            // btnPosLayout
            // 
            this.btnPosLayout.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnPosLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPosLayout.FlatAppearance.BorderSize = 0;
            this.btnPosLayout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPosLayout.ImageIndex = 0;
            this.btnPosLayout.ImageList = this.ilLayouts;
            this.btnPosLayout.Location = new System.Drawing.Point(8, 25);
            this.btnPosLayout.Name = "btnPosLayout";
            this.btnPosLayout.Size = new System.Drawing.Size(188, 96);
            this.btnPosLayout.TabIndex = 113;
            this.btnPosLayout.Text = "button2";
            this.btnPosLayout.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnPosLayout.UseVisualStyleBackColor = true;
            this.btnPosLayout.Click += new System.EventHandler(this.btnPosLayout_Click);
            // 
            // ilLayouts
            // 
            this.ilLayouts.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilLayouts.ImageStream")));
            this.ilLayouts.TransparentColor = System.Drawing.Color.Transparent;
            this.ilLayouts.Images.SetKeyName(0, "lay4.png");
            this.ilLayouts.Images.SetKeyName(1, "lay1.png");
            this.ilLayouts.Images.SetKeyName(2, "lay5.png");
            this.ilLayouts.Images.SetKeyName(3, "lay2.png");
            this.ilLayouts.Images.SetKeyName(4, "pravy_dvousloupcovy.gif");
            this.ilLayouts.Images.SetKeyName(5, "pravy_dvousloupcovy_se_zapatim.gif");
            // 
            // ulLayout
            // 
            this.ulLayout.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulLayout.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulLayout.GradientHeight = 1;
            this.ulLayout.GradientLength = THUMBNAIL_WIDTH;
            this.ulLayout.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ulLayout.LineStartLeft = 0;
            this.ulLayout.LineStartTop = 14;
            this.ulLayout.Location = new System.Drawing.Point(5, 5);
            this.ulLayout.Name = "ulLayout";
            this.ulLayout.Size = new System.Drawing.Size(131, 17);
            this.ulLayout.TabIndex = 112;
            this.ulLayout.Text = "Aktuální rozložení";
            // 
            // avLayout
            // 
            this.avLayout.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.avLayout.BackgroundImageEnabled = false;
            this.avLayout.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avLayout.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avLayout.Controls.Add(this.btnCompressLayout);
            this.avLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.avLayout.DoubleBufferedEnabled = true;
            this.avLayout.DrawBottomLine = true;
            this.avLayout.DrawGradient = true;
            this.avLayout.DrawLeftLine = true;
            this.avLayout.DrawRightLine = true;
            this.avLayout.DrawTopLine = true;
            this.avLayout.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avLayout.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avLayout.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avLayout.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.avLayout.GradientAngle = 90F;
            this.avLayout.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avLayout.Image = null;
            this.avLayout.ImageXPos = 4;
            this.avLayout.ImageYPos = 3;
            this.avLayout.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avLayout.Location = new System.Drawing.Point(0, 0);
            this.avLayout.Name = "avLayout";
            this.avLayout.Padding = new System.Windows.Forms.Padding(1);
            this.avLayout.Resizable = false;
            this.avLayout.Size = new System.Drawing.Size(828, 19);
            this.avLayout.TabIndex = 0;
            this.avLayout.Text = "Rozvržení stránky, výběr šablony a barevného schématu";
            this.avLayout.TextMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.avLayout.ThemesEnabled = true;
            this.avLayout.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnCompressLayout
            // 
            this.btnCompressLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCompressLayout.BackColor = System.Drawing.Color.Snow;
            this.btnCompressLayout.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Properties.Resources.min_nobg;
            this.btnCompressLayout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCompressLayout.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCompressLayout.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.btnCompressLayout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCompressLayout.Location = new System.Drawing.Point(811, 1);
            this.btnCompressLayout.Name = "btnCompressLayout";
            this.btnCompressLayout.Size = new System.Drawing.Size(15, 15);
            this.btnCompressLayout.TabIndex = 0;
            this.btnCompressLayout.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCompressLayout.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCompressLayout.UseVisualStyleBackColor = false;
            this.btnCompressLayout.Click += new System.EventHandler(this.pkHoverButton1_Click);
            // 
            // tpSkinUsageCondition
            // 
            this.tpSkinUsageCondition.Location = new System.Drawing.Point(4, 22);
            this.tpSkinUsageCondition.Name = "tpSkinUsageCondition";
            this.tpSkinUsageCondition.Padding = new System.Windows.Forms.Padding(3);
            this.tpSkinUsageCondition.Size = new System.Drawing.Size(854, 533);
            this.tpSkinUsageCondition.TabIndex = 1;
            this.tpSkinUsageCondition.Text = "tabPage2";
            this.tpSkinUsageCondition.UseVisualStyleBackColor = true;
            // 
            // warningPanel
            // 
            this.warningPanel.ArrowsLayout = Quaretix.InShop.Designer.GUI.Components.ArrowsLayout.Top;
            this.warningPanel.AutoChange = false;
            this.warningPanel.AutoHide = true;
            this.warningPanel.BackgroundColorEnd = System.Drawing.Color.PaleGoldenrod;
            this.warningPanel.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.warningPanel.CanClose = true;
            this.warningPanel.CloseLastEnabled = true;
            this.warningPanel.CounterVisible = false;
            this.warningPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.warningPanel.FrameColor = System.Drawing.Color.Silver;
            this.warningPanel.H1Color = System.Drawing.Color.Black;
            this.warningPanel.H1Size = 14F;
            this.warningPanel.IconSize = Quaretix.InShop.Designer.GUI.Components.IconSize.Normal;
            this.warningPanel.Location = new System.Drawing.Point(0, 127);
            this.warningPanel.Margin = new System.Windows.Forms.Padding(4);
            this.warningPanel.Name = "warningPanel";
            this.warningPanel.Owner = this.avGradientPanel2;
            this.warningPanel.Padding = new System.Windows.Forms.Padding(2);
            this.warningPanel.Period = 300;
            this.warningPanel.SelectedIndex = -1;
            this.warningPanel.Size = new System.Drawing.Size(882, 36);
            this.warningPanel.SoundForAnnouncementEnabled = false;
            this.warningPanel.SoundForInfoEnabled = false;
            this.warningPanel.SoundForLightWarningEnabled = false;
            this.warningPanel.SoundForOfferEnabled = false;
            this.warningPanel.SoundsEnabled = false;
            this.warningPanel.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Normal;
            this.warningPanel.TabIndex = 16;
            this.warningPanel.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningPanel.TextStyle = System.Drawing.FontStyle.Regular;
            this.warningPanel.TopMargin = 7;
            this.warningPanel.OnActionButtonClick += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.WarningButtonEventArgs>(this.warningPanel_OnActionButtonClick);
            this.warningPanel.OnLinkClick += new System.Windows.Forms.LinkClickedEventHandler(this.warningPanel_OnLinkClick);
            // 
            // infoPanel1
            // 
            this.infoPanel1.AutoHide = false;
            this.infoPanel1.BackgroundImageEnabled = false;
            this.infoPanel1.DefaultParagraphBottomMargin = 10F;
            this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoPanel1.HelpTopic = null;
            this.infoPanel1.LanguageManager = null;
            this.infoPanel1.Location = new System.Drawing.Point(0, 49);
            this.infoPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.infoPanel1.Name = "infoPanel1";
            this.infoPanel1.Owner = null;
            this.infoPanel1.ResourceManager = null;
            this.infoPanel1.ShowButtonContainer = this.avThickPanel1;
            this.infoPanel1.Size = new System.Drawing.Size(882, 78);
            this.infoPanel1.TabIndex = 15;
            this.infoPanel1.VisibleChanged += new System.EventHandler(this.infoPanel1_VisibleChanged);
            // 
            // avThickPanel1
            // 
            this.avThickPanel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.avThickPanel1.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.avThickPanel1.BackgroundImageEnabled = false;
            this.avThickPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThickPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThickPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.avThickPanel1.DoubleBufferedEnabled = true;
            this.avThickPanel1.DrawBottomLine = true;
            this.avThickPanel1.DrawGradient = false;
            this.avThickPanel1.DrawLeftLine = true;
            this.avThickPanel1.DrawRightLine = true;
            this.avThickPanel1.DrawTopLine = true;
            this.avThickPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.avThickPanel1.ForeColor = System.Drawing.Color.White;
            this.avThickPanel1.FrameBottomColor = System.Drawing.Color.Gray;
            this.avThickPanel1.FrameLeftColor = System.Drawing.Color.Gray;
            this.avThickPanel1.FrameRightColor = System.Drawing.Color.Gray;
            this.avThickPanel1.FrameTopColor = System.Drawing.Color.Gray;
            this.avThickPanel1.GradientAngle = 90F;
            this.avThickPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThickPanel1.Image = null;
            this.avThickPanel1.ImageXPos = 4;
            this.avThickPanel1.ImageYPos = 3;
            this.avThickPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avThickPanel1.Location = new System.Drawing.Point(0, 0);
            this.avThickPanel1.Name = "avThickPanel1";
            this.avThickPanel1.Resizable = false;
            this.avThickPanel1.Size = new System.Drawing.Size(882, 24);
            this.avThickPanel1.TabIndex = 0;
            this.avThickPanel1.Text = "avThickPanel1";
            this.avThickPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avThickPanel1.ThemesEnabled = true;
            this.avThickPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // toolStrip2
            // 
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave});
            this.toolStrip2.Location = new System.Drawing.Point(0, 24);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(882, 25);
            this.toolStrip2.TabIndex = 8;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(139, 22);
            this.btnSave.Text = "Ulozit zmeny vzhledu";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "css";
            this.openFileDialog.FileName = "openFileDialog1";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "css";
            // 
            // timer1
            // 
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // avGradientPanel1
            // 
            this.avGradientPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.avGradientPanel1.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.avGradientPanel1.BackgroundImageEnabled = false;
            this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel1.Controls.Add(this.panel2);
            this.avGradientPanel1.Controls.Add(this.tpSlimSkins);
            this.avGradientPanel1.Controls.Add(this.panel1);
            this.avGradientPanel1.Controls.Add(this.tpSlimStructure);
            this.avGradientPanel1.Controls.Add(this.tpStructure);
            this.avGradientPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.avGradientPanel1.DoubleBufferedEnabled = true;
            this.avGradientPanel1.DrawBottomLine = true;
            this.avGradientPanel1.DrawGradient = false;
            this.avGradientPanel1.DrawLeftLine = true;
            this.avGradientPanel1.DrawRightLine = true;
            this.avGradientPanel1.DrawTopLine = true;
            this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.GradientAngle = 90F;
            this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel1.Image = null;
            this.avGradientPanel1.ImageXPos = 4;
            this.avGradientPanel1.ImageYPos = 3;
            this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.Location = new System.Drawing.Point(0, 0);
            this.avGradientPanel1.Name = "avGradientPanel1";
            this.avGradientPanel1.Resizable = false;
            this.avGradientPanel1.Size = new System.Drawing.Size(226, 752);
            this.avGradientPanel1.TabIndex = 4;
            this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.ThemesEnabled = true;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.panel6);
            this.panel2.Controls.Add(this.lbSkins);
            this.panel2.Controls.Add(this.tsSkinUsageConditions);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 207);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.panel2.Size = new System.Drawing.Size(226, 545);
            this.panel2.TabIndex = 9;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(1, 222);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(224, 323);
            this.panel6.TabIndex = 10;
            // 
            // lbSkins
            // 
            this.lbSkins.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbSkins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbSkins.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbSkins.FormattingEnabled = true;
            this.lbSkins.IntegralHeight = false;
            this.lbSkins.ItemHeight = 18;
            this.lbSkins.Location = new System.Drawing.Point(1, 25);
            this.lbSkins.Name = "lbSkins";
            this.lbSkins.Size = new System.Drawing.Size(224, 520);
            this.lbSkins.TabIndex = 8;
            this.lbSkins.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbSkins_DrawItem);
            this.lbSkins.SelectedIndexChanged += new System.EventHandler(this.lbSkins_SelectedIndexChanged);
            this.lbSkins.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbSkins_Format);
            this.lbSkins.SelectedValueChanged += new System.EventHandler(this.lbSkins_SelectedValueChanged);
            // 
            // tsSkinUsageConditions
            // 
            this.tsSkinUsageConditions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsSkinUsageConditions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSetDefaultSkin,
            this.tsCloneSkin,
            this.tsDeleteSkin});
            this.tsSkinUsageConditions.Location = new System.Drawing.Point(1, 0);
            this.tsSkinUsageConditions.Name = "tsSkinUsageConditions";
            this.tsSkinUsageConditions.Size = new System.Drawing.Size(224, 25);
            this.tsSkinUsageConditions.TabIndex = 9;
            this.tsSkinUsageConditions.Text = "toolStrip1";
            // 
            // tsbSetDefaultSkin
            // 
            this.tsbSetDefaultSkin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSetDefaultSkin.Name = "tsbSetDefaultSkin";
            this.tsbSetDefaultSkin.Size = new System.Drawing.Size(143, 22);
            this.tsbSetDefaultSkin.Text = "Nastavit jako default skin";
            this.tsbSetDefaultSkin.Click += new System.EventHandler(this.tsbSetDefaultSkin_Click);
            // 
            // tsCloneSkin
            // 
            this.tsCloneSkin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsCloneSkin.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.page_copy;
            this.tsCloneSkin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCloneSkin.Name = "tsCloneSkin";
            this.tsCloneSkin.Size = new System.Drawing.Size(23, 22);
            this.tsCloneSkin.Text = "toolStripButton1";
            this.tsCloneSkin.Click += new System.EventHandler(this.tsCloneSkin_Click);
            // 
            // tsDeleteSkin
            // 
            this.tsDeleteSkin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsDeleteSkin.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.page_delete;
            this.tsDeleteSkin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDeleteSkin.Name = "tsDeleteSkin";
            this.tsDeleteSkin.Size = new System.Drawing.Size(23, 22);
            this.tsDeleteSkin.Text = "toolStripButton2";
            this.tsDeleteSkin.Click += new System.EventHandler(this.tsDeleteSkin_Click);
            // 
            // tpSlimSkins
            // 
            this.tpSlimSkins.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.tpSlimSkins.BackgroundImageEnabled = false;
            this.tpSlimSkins.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpSlimSkins.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpSlimSkins.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpSlimSkins.DoubleBufferedEnabled = true;
            this.tpSlimSkins.DrawBottomLine = true;
            this.tpSlimSkins.DrawGradient = true;
            this.tpSlimSkins.DrawLeftLine = true;
            this.tpSlimSkins.DrawRightLine = true;
            this.tpSlimSkins.DrawTopLine = true;
            this.tpSlimSkins.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimSkins.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimSkins.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimSkins.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpSlimSkins.GradientAngle = 90F;
            this.tpSlimSkins.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpSlimSkins.Image = null;
            this.tpSlimSkins.ImageXPos = 4;
            this.tpSlimSkins.ImageYPos = 3;
            this.tpSlimSkins.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpSlimSkins.Location = new System.Drawing.Point(0, 188);
            this.tpSlimSkins.Name = "tpSlimSkins";
            this.tpSlimSkins.Resizable = false;
            this.tpSlimSkins.Size = new System.Drawing.Size(226, 19);
            this.tpSlimSkins.TabIndex = 7;
            this.tpSlimSkins.Text = "avThinPanel1";
            this.tpSlimSkins.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpSlimSkins.ThemesEnabled = true;
            this.tpSlimSkins.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.btnSelectDefaultCategory);
            this.panel1.Controls.Add(this.leDefaultCategory);
            this.panel1.Controls.Add(this.btnSelectDefaultPriceList);
            this.panel1.Controls.Add(this.leDefaultPriceList);
            this.panel1.Controls.Add(this.btnProfLanguages);
            this.panel1.Controls.Add(this.cbProfiles);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 43);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(226, 145);
            this.panel1.TabIndex = 6;
            this.panel1.Visible = false;
            // 
            // btnSelectDefaultCategory
            // 
            this.btnSelectDefaultCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectDefaultCategory.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectDefaultCategory.Location = new System.Drawing.Point(196, 84);
            this.btnSelectDefaultCategory.Name = "btnSelectDefaultCategory";
            this.btnSelectDefaultCategory.Size = new System.Drawing.Size(24, 21);
            this.btnSelectDefaultCategory.TabIndex = 12;
            this.btnSelectDefaultCategory.Text = "…";
            this.btnSelectDefaultCategory.UseVisualStyleBackColor = false;
            this.btnSelectDefaultCategory.Click += new System.EventHandler(this.btnSelectDefaultCategory_Click);
            // 
            // leDefaultCategory
            // 
            this.leDefaultCategory.AcceptsReturn = true;
            this.leDefaultCategory.AcceptsTab = true;
            this.leDefaultCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leDefaultCategory.ClearButtonVisible = false;
            this.leDefaultCategory.ClearOnBack = false;
            this.leDefaultCategory.EmptyText = "";
            this.leDefaultCategory.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultCategory.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.leDefaultCategory.LabelSpacing = 0;
            this.leDefaultCategory.LabelText = "Vychozi kategorie profilu";
            this.leDefaultCategory.Location = new System.Drawing.Point(6, 84);
            this.leDefaultCategory.Name = "leDefaultCategory";
            this.leDefaultCategory.ReadOnly = true;
            this.leDefaultCategory.Size = new System.Drawing.Size(187, 21);
            this.leDefaultCategory.TabIndex = 11;
            // 
            // btnSelectDefaultPriceList
            // 
            this.btnSelectDefaultPriceList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectDefaultPriceList.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectDefaultPriceList.Location = new System.Drawing.Point(196, 45);
            this.btnSelectDefaultPriceList.Name = "btnSelectDefaultPriceList";
            this.btnSelectDefaultPriceList.Size = new System.Drawing.Size(24, 21);
            this.btnSelectDefaultPriceList.TabIndex = 9;
            this.btnSelectDefaultPriceList.Text = "…";
            this.btnSelectDefaultPriceList.UseVisualStyleBackColor = false;
            this.btnSelectDefaultPriceList.Click += new System.EventHandler(this.btnSelectDefaultPriceList_Click);
            // 
            // leDefaultPriceList
            // 
            this.leDefaultPriceList.AcceptsReturn = true;
            this.leDefaultPriceList.AcceptsTab = true;
            this.leDefaultPriceList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leDefaultPriceList.ClearButtonVisible = false;
            this.leDefaultPriceList.ClearOnBack = false;
            this.leDefaultPriceList.EmptyText = "";
            this.leDefaultPriceList.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultPriceList.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.leDefaultPriceList.LabelSpacing = 0;
            this.leDefaultPriceList.LabelText = "Implicitni cenik";
            this.leDefaultPriceList.Location = new System.Drawing.Point(6, 45);
            this.leDefaultPriceList.Name = "leDefaultPriceList";
            this.leDefaultPriceList.ReadOnly = true;
            this.leDefaultPriceList.Size = new System.Drawing.Size(187, 21);
            this.leDefaultPriceList.TabIndex = 7;
            // 
            // btnProfLanguages
            // 
            this.btnProfLanguages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProfLanguages.BackColor = System.Drawing.SystemColors.Control;
            this.btnProfLanguages.Location = new System.Drawing.Point(6, 114);
            this.btnProfLanguages.Name = "btnProfLanguages";
            this.btnProfLanguages.Size = new System.Drawing.Size(214, 21);
            this.btnProfLanguages.TabIndex = 6;
            this.btnProfLanguages.Text = "Nastavit podporovane jazyky v profilu...";
            this.btnProfLanguages.UseVisualStyleBackColor = false;
            this.btnProfLanguages.Click += new System.EventHandler(this.btnProfLanguages_Click);
            // 
            // cbProfiles
            // 
            this.cbProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProfiles.FormattingEnabled = true;
            this.cbProfiles.Location = new System.Drawing.Point(6, 6);
            this.cbProfiles.Name = "cbProfiles";
            this.cbProfiles.Size = new System.Drawing.Size(215, 21);
            this.cbProfiles.TabIndex = 5;
            this.cbProfiles.SelectedIndexChanged += new System.EventHandler(this.cbProfiles_SelectedIndexChanged);
            // 
            // tpSlimStructure
            // 
            this.tpSlimStructure.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.tpSlimStructure.BackgroundImageEnabled = false;
            this.tpSlimStructure.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpSlimStructure.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpSlimStructure.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpSlimStructure.DoubleBufferedEnabled = true;
            this.tpSlimStructure.DrawBottomLine = true;
            this.tpSlimStructure.DrawGradient = true;
            this.tpSlimStructure.DrawLeftLine = true;
            this.tpSlimStructure.DrawRightLine = true;
            this.tpSlimStructure.DrawTopLine = true;
            this.tpSlimStructure.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimStructure.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimStructure.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimStructure.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpSlimStructure.GradientAngle = 90F;
            this.tpSlimStructure.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpSlimStructure.Image = null;
            this.tpSlimStructure.ImageXPos = 4;
            this.tpSlimStructure.ImageYPos = 3;
            this.tpSlimStructure.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpSlimStructure.Location = new System.Drawing.Point(0, 24);
            this.tpSlimStructure.Name = "tpSlimStructure";
            this.tpSlimStructure.Resizable = false;
            this.tpSlimStructure.Size = new System.Drawing.Size(226, 19);
            this.tpSlimStructure.TabIndex = 4;
            this.tpSlimStructure.Text = "avThinPanel1";
            this.tpSlimStructure.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpSlimStructure.ThemesEnabled = true;
            this.tpSlimStructure.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.tpSlimStructure.Visible = false;
            // 
            // tpStructure
            // 
            this.tpStructure.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpStructure.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Top;
            this.tpStructure.BackgroundImageEnabled = false;
            this.tpStructure.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpStructure.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpStructure.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpStructure.DoubleBufferedEnabled = true;
            this.tpStructure.DrawBottomLine = false;
            this.tpStructure.DrawGradient = false;
            this.tpStructure.DrawLeftLine = true;
            this.tpStructure.DrawRightLine = true;
            this.tpStructure.DrawTopLine = true;
            this.tpStructure.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpStructure.ForeColor = System.Drawing.Color.White;
            this.tpStructure.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpStructure.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpStructure.FrameRightColor = System.Drawing.Color.Gray;
            this.tpStructure.FrameTopColor = System.Drawing.Color.Gray;
            this.tpStructure.GradientAngle = 90F;
            this.tpStructure.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpStructure.Image = null;
            this.tpStructure.ImageXPos = 4;
            this.tpStructure.ImageYPos = 3;
            this.tpStructure.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpStructure.Location = new System.Drawing.Point(0, 0);
            this.tpStructure.Name = "tpStructure";
            this.tpStructure.Resizable = false;
            this.tpStructure.Size = new System.Drawing.Size(226, 24);
            this.tpStructure.TabIndex = 1;
            this.tpStructure.Text = "Struktura";
            this.tpStructure.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpStructure.ThemesEnabled = true;
            this.tpStructure.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlClientArea);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.avGradientPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(1111, 752);
            this.pnlClientArea.ResumeLayout(false);
            this.avGradientPanel2.ResumeLayout(false);
            this.pnlRightMain.ResumeLayout(false);
            this.tcSkin.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel19.ResumeLayout(false);
            this.panelSchemaMain.ResumeLayout(false);
            this.tcMain.ResumeLayout(false);
            this.tpColors.ResumeLayout(false);
            this.tpColors.PerformLayout();
            this.avGradientPanel4.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.cssSplitContainer.Panel1.ResumeLayout(false);
            this.cssSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cssSplitContainer)).EndInit();
            this.cssSplitContainer.ResumeLayout(false);
            this.panelCssLevels.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.tpTemplateStruct.ResumeLayout(false);
            this.pnlCssRight.ResumeLayout(false);
            this.avGradientPanel6.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.pnlElementSettings.ResumeLayout(false);
            this.pnlElementSettingsName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tpElementSettings.ResumeLayout(false);
            this.pnlPreview.ResumeLayout(false);
            this.pnlPreviewClientArea.ResumeLayout(false);
            this.tpPreview.ResumeLayout(false);
            this.tsColors.ResumeLayout(false);
            this.tsColors.PerformLayout();
            this.tpImages.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel14.ResumeLayout(false);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.pnlImage.ResumeLayout(false);
            this.pnlImagePanel.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.pnlImageWarning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlImageContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlLayoutMain.ResumeLayout(false);
            this.avGradientPanel7.ResumeLayout(false);
            this.panel21.ResumeLayout(false);
            this.panel17.ResumeLayout(false);
            this.panel16.ResumeLayout(false);
            this.avLayout.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.avGradientPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tsSkinUsageConditions.ResumeLayout(false);
            this.tsSkinUsageConditions.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Splitter splitter1;
        private ImageList ilImages;
        private Panel pnlClientArea;
        public AVGradientPanel avGradientPanel1;
        public AVThickPanel tpStructure;
        private AVGradientPanel avGradientPanel2;
        public AVGradientPanel avGradientPanel4;
        private TreeView tvLevels;
        private Panel panel10;
        private TabPage tpColors;
        private AVGradientPanel pnlPreview;
        private AVGradientPanel avGradientPanel6;
        private AVThinPanel tpTemplateStruct;
        private SplitContainer cssSplitContainer;
        private Panel pnlCssRight;
        private DoubleBufferedPanel pnlElementSettingsClientArea;
        public AVGradientPanel panelCssLevels;
        private Panel panel11;
        private AVThinPanel tpElementSettings;
        private Panel pnlPreviewClientArea;
        public WebBrowser wbPreviewBrowser;
        private PictureBox pictureBox2;
        private Label lblElementSettingsName;
        private Panel pnlElementSettingsName;
        private Splitter splPreview;
        private Panel pnlElementSettings;
        #region Menu
        private ImageList ilImages2;
        #endregion
        private ComboBox cbSelCss;
        private TabPage tpImages;
        private AVThinPanel avSchemaPanel;
        private ListView lvElements;
        private AVThinPanel avLayout;
        private Panel pnlLayoutMain;
        private AVGradientPanel avGradientPanel7;
        private AVThinPanel tpPreview;
        public UnderlineLabel ulLayout;
        private Panel panel2;
        private ToolStrip tsColors;
        private ToolStripButton btnExportCss;
        private ToolStripButton btnImportCss;
        private AVThinPanel tpCssSettingsTitle;
        private Button btnSetDefaultCss;
        private Panel panel13;
        private Label lblHSpacer;
        private Button btnPreviewBottom;
        private Button btnPreviewRight;
        private Button btnPosLayout;
        private ComboBox cbPosLayout;
        private ImageComboBox cbSchemata;
        private ImageList ilLayouts;
        private Panel panel17;
        private Panel panel16;
        private Panel panel21;
        private WarningPanel warningPanel;
        private InfoPanel infoPanel1;
        private ToolStrip toolStrip2;
        private ToolStripButton btnSave;
        private AVThickPanel avThickPanel1;
        public UnderlineLabel tpScheme;
        public UnderlineLabel tpTemplatesSet;
        public ImageComboBox cbTemplateSets;
        private Button tsDeleteSchema;
        private Button tsCloneSchema;
        private ToolTip toolTip1;
        private Panel pnlRightMain;
        private TabControl tcSkin;
        private TabPage tabPage1;
        private TabPage tpSkinUsageCondition;
        private ToolStrip tsSkinUsageConditions;
        private ToolStripButton tsbSetDefaultSkin;
        private ToolStripButton tsCloneSkin;
        private ToolStripButton tsDeleteSkin;
        private DoubleBufferedListBox lbSkins;
        private TabControl tcMain;
        private Panel panel5;
        private Panel panel8;
        private Panel panel14;
        private ToolStrip toolStrip3;
        private ToolStripLabel tsShowPictsLabel;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnMerchantImgs;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton btnSliderImgs;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton btnMarksImgs;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton btnNavigateImgs;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton btnCustomImgs;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton btnOtherImgs;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripButton btnAllImgs;
        private DoubleBufferedListBox lbImages;
        private Panel pnlImage;
        private Panel pnlImagePanel;
        private Panel panel9;
        private Splitter spImageSplitter;
        private Panel panel7;
        private Panel pnlImageWarning;
        private Label lblImageWarning;
        private PictureBox pictureBox1;
        private AVLabeledEdit leImagePath;
        private AVLabeledEdit leImageSize;
        private AVLabeledEdit leImageType;
        private AVLabeledEdit leImageName;
        private Panel pnlImageContainer;
        private PictureBox pbImage;
        private Panel panel4;
        private ToolStrip toolStrip1;
        private ToolStripButton btnChangeImage;
        private ToolStripButton btnRemoveImage;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripLabel lblImageWidth;
        private ToolStripTextBox tbImageWidth;
        private ToolStripLabel lblImageHeight;
        private ToolStripTextBox tbImageHeight;
        private ToolStripLabel lblSpacer;
        private ToolStripButton btnSetDefaultSize;
        private AVThinPanel tpImageName;
        private ToolStripDropDownButton tsCssAdministration;
        private ToolStripMenuItem tsAdminUpdateOtherLayouts;
        private ToolStripMenuItem tsAdminRemoveChangesOfUndefined;
        private ToolStripMenuItem tsAdminSetChangesAsDefault;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private Button btnSelectParent;
        private ToolStripLabel tsSelCssLabel;
        private ToolStripComboBox tsSelCssCombo;
        private ToolStripSeparator toolStripSeparator2;
        private Splitter spHorizontalSplitter;
        private AVThinPanel tpSlimSkins;
        private Panel panel1;
        private AVLabeledEdit leDefaultCategory;
        private Button btnSelectDefaultPriceList;
        private AVLabeledEdit leDefaultPriceList;
        private Button btnProfLanguages;
        private ComboBox cbProfiles;
        private Button btnSelectDefaultCategory;
        private Panel panel19;
        private Panel panelSchemaMain;
        private AVThinPanel tpSlimStructure;
        private ToolStripMenuItem menuRemoveImportDirektives;
        private ToolStripMenuItem menuRemoveOwnFonts;
        private ToolStripMenuItem menuAdminCheckXmlElements;
        private WarningPanel warningNoEdit;
        private PKHoverButton btnCompressLayout;
        internal Timer timer1;
        private ToolStripMenuItem batchUpdateToolStripMenuItem;
        private ToolStripMenuItem menuEditColorVariables;
        private Panel panel6;
    }
}
