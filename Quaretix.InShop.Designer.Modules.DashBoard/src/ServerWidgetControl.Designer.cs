using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Warehouses.Localization;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    partial class ServerWidgetControl
    {
        private global::System.Windows.Forms.LinkLabel linkLabelTest;
        private global::System.Windows.Forms.LinkLabel linkLabelSetup;
        private global::System.Windows.Forms.Label lblConnectionStatus;
        private global::System.Windows.Forms.LinkLabel linkLblWWWAddress;
        private global::System.Windows.Forms.Label lblWWWServer;
        private global::System.Windows.Forms.PictureBox pbStatus;
        private Panel pnlSettingsMissing;
        private Label lblError;
        private System.Windows.Forms.Label lblLoading;
        private MKToolTip mkToolTip1;
        private PictureBox pbScheduler;
        private Label lblScheduler;
        private AVGradientPanel separator1;
        private Label lblLastTaskStatus;
        private LinkLabel linkLblAddTask;
        private LinkLabel linkLblShowScheduler;
        private Panel pnlLastTaskError;
        private Label lblLastTaskError;
        private Label lblNextTaskCaption;
        private MultiPictureBox pbWeb;
        private Label lblNextTask;
        private Label lblExchange;
        private Label lblExchangeTime;
        private LinkLabel linkLblInstallScheduler;
        private PictureBox pbShield;
        private LinkLabel linkLbl_FirstRunWizard;
        private AVGradientPanel avGradientPanel1;
        private Button btnRunWizard;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;

        /// <summary> 
        /// Uvolněte všechny používané prostředky.
        /// </summary>
        /// <param name="disposing">hodnota true, když by se měly spravované prostředky odstranit; jinak false.</param>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }

        #region Kód vygenerovaný pomocí Návrháře komponent

        /// <summary> 
        /// Metoda vyžadovaná pro Návrháře - neupravovat
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent() {
            this.lblError = new System.Windows.Forms.Label();
            this.lblLoading = new System.Windows.Forms.Label();
            this.lblWWWServer = new System.Windows.Forms.Label();
            this.linkLblWWWAddress = new System.Windows.Forms.LinkLabel();
            this.lblConnectionStatus = new System.Windows.Forms.Label();
            this.linkLabelSetup = new System.Windows.Forms.LinkLabel();
            this.linkLabelTest = new System.Windows.Forms.LinkLabel();
            this.pbStatus = new System.Windows.Forms.PictureBox();
            this.pnlSettingsMissing = new System.Windows.Forms.Panel();
            this.lblExchange = new System.Windows.Forms.Label();
            this.lblExchangeTime = new System.Windows.Forms.Label();
            this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
            this.lblScheduler = new System.Windows.Forms.Label();
            this.separator1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pbScheduler = new System.Windows.Forms.PictureBox();
            this.linkLblShowScheduler = new System.Windows.Forms.LinkLabel();
            this.lblLastTaskStatus = new System.Windows.Forms.Label();
            this.linkLblAddTask = new System.Windows.Forms.LinkLabel();
            this.pnlLastTaskError = new System.Windows.Forms.Panel();
            this.lblLastTaskError = new System.Windows.Forms.Label();
            this.lblNextTaskCaption = new System.Windows.Forms.Label();
            this.pbWeb = new Quaretix.InShop.Designer.GUI.Components.MultiPictureBox();
            this.lblNextTask = new System.Windows.Forms.Label();
            this.linkLblInstallScheduler = new System.Windows.Forms.LinkLabel();
            this.pbShield = new System.Windows.Forms.PictureBox();
            this.linkLbl_FirstRunWizard = new System.Windows.Forms.LinkLabel();
            this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.btnRunWizard = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).BeginInit();
            this.pnlSettingsMissing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbScheduler)).BeginInit();
            this.pnlLastTaskError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWeb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbShield)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainPanel.Controls.Add(this.btnRunWizard);
            this.mainPanel.Controls.Add(this.avGradientPanel1);
            this.mainPanel.Controls.Add(this.linkLbl_FirstRunWizard);
            this.mainPanel.Controls.Add(this.pbShield);
            this.mainPanel.Controls.Add(this.lblNextTask);
            this.mainPanel.Controls.Add(this.lblNextTaskCaption);
            this.mainPanel.Controls.Add(this.lblLastTaskStatus);
            this.mainPanel.Controls.Add(this.linkLblAddTask);
            this.mainPanel.Controls.Add(this.linkLblShowScheduler);
            this.mainPanel.Controls.Add(this.pbScheduler);
            this.mainPanel.Controls.Add(this.lblScheduler);
            this.mainPanel.Controls.Add(this.separator1);
            this.mainPanel.Controls.Add(this.linkLabelSetup);
            this.mainPanel.Controls.Add(this.pnlSettingsMissing);
            this.mainPanel.Controls.Add(this.linkLabelTest);
            this.mainPanel.Controls.Add(this.linkLblWWWAddress);
            this.mainPanel.Controls.Add(this.lblWWWServer);
            this.mainPanel.Controls.Add(this.pbWeb);
            this.mainPanel.Controls.Add(this.linkLblInstallScheduler);
            this.mainPanel.Controls.Add(this.pnlLastTaskError);
            this.mainPanel.Controls.Add(this.lblConnectionStatus);
            this.mainPanel.Controls.Add(this.lblLoading);
            this.mainPanel.Controls.Add(this.pbStatus);
            this.mainPanel.Size = new System.Drawing.Size(984, 80);
            this.mainPanel.Text = " ";
            // 
            // pbLoading
            // 
            this.pbLoading.Location = new System.Drawing.Point(42, 27);
            this.pbLoading.Size = new System.Drawing.Size(25, 25);
            this.pbLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pnlError
            // 
            this.pnlError.Size = new System.Drawing.Size(608, 83);
            // 
            // lblError
            // 
            this.lblError.BackColor = System.Drawing.Color.Transparent;
            this.lblError.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblError.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblError.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.lblError.Location = new System.Drawing.Point(0, 0);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(371, 32);
            this.lblError.TabIndex = 0;
            this.lblError.Text = "Chybí údaje o propojení s prodejnou";
            this.lblError.Visible = false;
            this.lblError.Click += new System.EventHandler(this.lblError_Click);
            // 
            // lblLoading
            // 
            this.lblLoading.AutoSize = true;
            this.lblLoading.BackColor = System.Drawing.Color.Transparent;
            this.lblLoading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLoading.Location = new System.Drawing.Point(70, 31);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(112, 13);
            this.lblLoading.TabIndex = 3;
            this.lblLoading.Text = "Probíhá test spojení...";
            this.lblLoading.Visible = false;
            // 
            // lblWWWServer
            // 
            this.lblWWWServer.AutoSize = true;
            this.lblWWWServer.BackColor = System.Drawing.Color.Transparent;
            this.lblWWWServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblWWWServer.Location = new System.Drawing.Point(42, 8);
            this.lblWWWServer.Name = "lblWWWServer";
            this.lblWWWServer.Size = new System.Drawing.Size(83, 17);
            this.lblWWWServer.TabIndex = 1;
            this.lblWWWServer.Text = "PRODEJNA";
            this.mkToolTip1.SetToolTip(this.lblWWWServer, "Adresa (URL) prodejny");
            // 
            // linkLblWWWAddress
            // 
            this.linkLblWWWAddress.AutoSize = true;
            this.linkLblWWWAddress.BackColor = System.Drawing.Color.Transparent;
            this.linkLblWWWAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.linkLblWWWAddress.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblWWWAddress.Location = new System.Drawing.Point(124, 7);
            this.linkLblWWWAddress.Name = "linkLblWWWAddress";
            this.linkLblWWWAddress.Size = new System.Drawing.Size(265, 17);
            this.linkLblWWWAddress.TabIndex = 2;
            this.linkLblWWWAddress.TabStop = true;
            this.linkLblWWWAddress.Text = "my-shop.example";
            this.linkLblWWWAddress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblWWWAddress_LinkClicked);
            this.linkLblWWWAddress.SizeChanged += new System.EventHandler(this.linkLblWWWAddress_SizeChanged);
            // 
            // lblConnectionStatus
            // 
            this.lblConnectionStatus.AutoSize = true;
            this.lblConnectionStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblConnectionStatus.Location = new System.Drawing.Point(47, 31);
            this.lblConnectionStatus.Name = "lblConnectionStatus";
            this.lblConnectionStatus.Size = new System.Drawing.Size(112, 13);
            this.lblConnectionStatus.TabIndex = 3;
            this.lblConnectionStatus.Text = "Stav spojení neznámý";
            // 
            // linkLabelSetup
            // 
            this.linkLabelSetup.AutoSize = true;
            this.linkLabelSetup.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelSetup.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLabelSetup.Location = new System.Drawing.Point(374, 31);
            this.linkLabelSetup.Name = "linkLabelSetup";
            this.linkLabelSetup.Size = new System.Drawing.Size(46, 13);
            this.linkLabelSetup.TabIndex = 4;
            this.linkLabelSetup.TabStop = true;
            this.linkLabelSetup.Text = "Nastavit";
            this.linkLabelSetup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSetup_LinkClicked);
            // 
            // linkLabelTest
            // 
            this.linkLabelTest.AutoSize = true;
            this.linkLabelTest.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelTest.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLabelTest.Location = new System.Drawing.Point(308, 31);
            this.linkLabelTest.Name = "linkLabelTest";
            this.linkLabelTest.Size = new System.Drawing.Size(59, 13);
            this.linkLabelTest.TabIndex = 4;
            this.linkLabelTest.TabStop = true;
            this.linkLabelTest.Text = "Spustit test";
            this.linkLabelTest.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelTest_LinkClicked);
            // 
            // pbStatus
            // 
            this.pbStatus.BackColor = System.Drawing.Color.Transparent;
            this.pbStatus.Location = new System.Drawing.Point(18, 20);
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.Size = new System.Drawing.Size(16, 16);
            this.pbStatus.TabIndex = 5;
            this.pbStatus.TabStop = false;
            // 
            // pnlSettingsMissing
            // 
            this.pnlSettingsMissing.BackColor = System.Drawing.Color.Transparent;
            this.pnlSettingsMissing.Controls.Add(this.lblExchange);
            this.pnlSettingsMissing.Controls.Add(this.lblExchangeTime);
            this.pnlSettingsMissing.Controls.Add(this.lblError);
            this.pnlSettingsMissing.Location = new System.Drawing.Point(49, 48);
            this.pnlSettingsMissing.Name = "pnlSettingsMissing";
            this.pnlSettingsMissing.Size = new System.Drawing.Size(371, 32);
            this.pnlSettingsMissing.TabIndex = 6;
            this.pnlSettingsMissing.Visible = false;
            // 
            // lblExchange
            // 
            this.lblExchange.AutoSize = true;
            this.lblExchange.BackColor = System.Drawing.Color.Transparent;
            this.lblExchange.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblExchange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblExchange.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.lblExchange.Location = new System.Drawing.Point(0, 3);
            this.lblExchange.Name = "lblExchange";
            this.lblExchange.Size = new System.Drawing.Size(85, 13);
            this.lblExchange.TabIndex = 1;
            this.lblExchange.Text = "Poslední přenos";
            this.lblExchange.Visible = false;
            this.lblExchange.Click += new System.EventHandler(this.lblExchange_Click);
            // 
            // lblExchangeTime
            // 
            this.lblExchangeTime.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblExchangeTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblExchangeTime.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblExchangeTime.Location = new System.Drawing.Point(6, 3);
            this.lblExchangeTime.Name = "lblExchangeTime";
            this.lblExchangeTime.Size = new System.Drawing.Size(362, 13);
            this.lblExchangeTime.TabIndex = 4;
            this.lblExchangeTime.Text = "před 2 hodinami";
            this.lblExchangeTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblExchangeTime.Visible = false;
            // 
            // mkToolTip1
            // 
            this.mkToolTip1.AdjustSize = false;
            this.mkToolTip1.Image = null;
            this.mkToolTip1.OwnerDraw = true;
            this.mkToolTip1.TitleColor = System.Drawing.Color.Empty;
            this.mkToolTip1.TitleFontSize = 0F;
            // 
            // lblScheduler
            // 
            this.lblScheduler.AutoSize = true;
            this.lblScheduler.BackColor = System.Drawing.Color.Transparent;
            this.lblScheduler.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblScheduler.Location = new System.Drawing.Point(473, 8);
            this.lblScheduler.Name = "lblScheduler";
            this.lblScheduler.Size = new System.Drawing.Size(144, 17);
            this.lblScheduler.TabIndex = 8;
            this.lblScheduler.Text = "PLÁNOVANÉ ÚLOHY";
            // 
            // separator1
            // 
            this.separator1.BackColor = System.Drawing.Color.Transparent;
            this.separator1.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.separator1.BackgroundImageEnabled = false;
            this.separator1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.separator1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.separator1.DoubleBufferedEnabled = true;
            this.separator1.DrawBottomLine = false;
            this.separator1.DrawGradient = false;
            this.separator1.DrawLeftLine = true;
            this.separator1.DrawRightLine = false;
            this.separator1.DrawTopLine = false;
            this.separator1.FrameBottomColor = System.Drawing.Color.Gray;
            this.separator1.FrameLeftColor = System.Drawing.Color.LightGray;
            this.separator1.FrameRightColor = System.Drawing.Color.White;
            this.separator1.FrameTopColor = System.Drawing.Color.Gray;
            this.separator1.GradientAngle = 90F;
            this.separator1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.separator1.Image = null;
            this.separator1.ImageXPos = 4;
            this.separator1.ImageYPos = 3;
            this.separator1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.separator1.Location = new System.Drawing.Point(427, 7);
            this.separator1.Name = "separator1";
            this.separator1.Resizable = false;
            this.separator1.Size = new System.Drawing.Size(3, 63);
            this.separator1.TabIndex = 7;
            this.separator1.Text = " ";
            this.separator1.TextMargin = new System.Windows.Forms.Padding(0);
            this.separator1.ThemesEnabled = true;
            this.separator1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pbScheduler
            // 
            this.pbScheduler.BackColor = System.Drawing.Color.Transparent;
            this.pbScheduler.BackgroundImage = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.time_clock;
            this.pbScheduler.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbScheduler.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.Error;
            this.pbScheduler.Location = new System.Drawing.Point(436, 7);
            this.pbScheduler.Margin = new System.Windows.Forms.Padding(5);
            this.pbScheduler.Name = "pbScheduler";
            this.pbScheduler.Padding = new System.Windows.Forms.Padding(20, 20, 0, 0);
            this.pbScheduler.Size = new System.Drawing.Size(40, 40);
            this.pbScheduler.TabIndex = 9;
            this.pbScheduler.TabStop = false;
            // 
            // linkLblShowScheduler
            // 
            this.linkLblShowScheduler.AutoSize = true;
            this.linkLblShowScheduler.BackColor = System.Drawing.Color.Transparent;
            this.linkLblShowScheduler.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblShowScheduler.Location = new System.Drawing.Point(688, 11);
            this.linkLblShowScheduler.Name = "linkLblShowScheduler";
            this.linkLblShowScheduler.Size = new System.Drawing.Size(45, 13);
            this.linkLblShowScheduler.TabIndex = 10;
            this.linkLblShowScheduler.TabStop = true;
            this.linkLblShowScheduler.Text = "Zobrazit";
            this.linkLblShowScheduler.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // lblLastTaskStatus
            // 
            this.lblLastTaskStatus.AutoSize = true;
            this.lblLastTaskStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblLastTaskStatus.Location = new System.Drawing.Point(475, 31);
            this.lblLastTaskStatus.Name = "lblLastTaskStatus";
            this.lblLastTaskStatus.Size = new System.Drawing.Size(186, 13);
            this.lblLastTaskStatus.TabIndex = 11;
            this.lblLastTaskStatus.Text = "Služba plánovače není nainstalována";
            // 
            // linkLblAddTask
            // 
            this.linkLblAddTask.AutoSize = true;
            this.linkLblAddTask.BackColor = System.Drawing.Color.Transparent;
            this.linkLblAddTask.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblAddTask.Location = new System.Drawing.Point(688, 31);
            this.linkLblAddTask.Name = "linkLblAddTask";
            this.linkLblAddTask.Size = new System.Drawing.Size(35, 13);
            this.linkLblAddTask.TabIndex = 10;
            this.linkLblAddTask.TabStop = true;
            this.linkLblAddTask.Text = "Přidat";
            this.linkLblAddTask.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // pnlLastTaskError
            // 
            this.pnlLastTaskError.BackColor = System.Drawing.Color.Transparent;
            this.pnlLastTaskError.Controls.Add(this.lblLastTaskError);
            this.pnlLastTaskError.Location = new System.Drawing.Point(475, 46);
            this.pnlLastTaskError.Name = "pnlLastTaskError";
            this.pnlLastTaskError.Size = new System.Drawing.Size(258, 33);
            this.pnlLastTaskError.TabIndex = 13;
            this.pnlLastTaskError.Visible = false;
            // 
            // lblLastTaskError
            // 
            this.lblLastTaskError.BackColor = System.Drawing.Color.Transparent;
            this.lblLastTaskError.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLastTaskError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLastTaskError.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.lblLastTaskError.Location = new System.Drawing.Point(0, 0);
            this.lblLastTaskError.Name = "lblLastTaskError";
            this.lblLastTaskError.Size = new System.Drawing.Size(258, 33);
            this.lblLastTaskError.TabIndex = 0;
            this.lblLastTaskError.Text = "Selhalo zálohování";
            // 
            // lblNextTaskCaption
            // 
            this.lblNextTaskCaption.AutoSize = true;
            this.lblNextTaskCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblNextTaskCaption.Location = new System.Drawing.Point(475, 48);
            this.lblNextTaskCaption.Name = "lblNextTaskCaption";
            this.lblNextTaskCaption.Size = new System.Drawing.Size(65, 13);
            this.lblNextTaskCaption.TabIndex = 14;
            this.lblNextTaskCaption.Text = "Následující:";
            // 
            // pbWeb
            // 
            this.pbWeb.BackColor = System.Drawing.Color.Transparent;
            this.pbWeb.BackgroundImage = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.globe_32x32;
            this.pbWeb.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbWeb.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.ok_green_16x16;
            this.pbWeb.Image1 = null;
            this.pbWeb.Image2 = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.lock_unlocked_small;
            this.pbWeb.Image3 = null;
            this.pbWeb.Image4 = null;
            this.pbWeb.ImageLocation = new System.Drawing.Point(23, 23);
            this.pbWeb.ImageLocation1 = new System.Drawing.Point(0, 0);
            this.pbWeb.ImageLocation2 = new System.Drawing.Point(9, 24);
            this.pbWeb.ImageLocation3 = new System.Drawing.Point(0, 0);
            this.pbWeb.ImageLocation4 = new System.Drawing.Point(0, 0);
            this.pbWeb.Location = new System.Drawing.Point(2, 6);
            this.pbWeb.Margin = new System.Windows.Forms.Padding(5);
            this.pbWeb.Name = "pbWeb";
            this.pbWeb.Size = new System.Drawing.Size(42, 43);
            this.pbWeb.TabIndex = 15;
            this.pbWeb.TabStop = false;
            // 
            // lblNextTask
            // 
            this.lblNextTask.AutoSize = true;
            this.lblNextTask.BackColor = System.Drawing.Color.Transparent;
            this.lblNextTask.Location = new System.Drawing.Point(542, 48);
            this.lblNextTask.Name = "lblNextTask";
            this.lblNextTask.Size = new System.Drawing.Size(152, 13);
            this.lblNextTask.TabIndex = 16;
            this.lblNextTask.Text = "Export katalogu do ES v 15:20";
            // 
            // linkLblInstallScheduler
            // 
            this.linkLblInstallScheduler.AutoSize = true;
            this.linkLblInstallScheduler.BackColor = System.Drawing.Color.Transparent;
            this.linkLblInstallScheduler.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblInstallScheduler.Location = new System.Drawing.Point(688, 31);
            this.linkLblInstallScheduler.Name = "linkLblInstallScheduler";
            this.linkLblInstallScheduler.Size = new System.Drawing.Size(99, 13);
            this.linkLblInstallScheduler.TabIndex = 17;
            this.linkLblInstallScheduler.TabStop = true;
            this.linkLblInstallScheduler.Text = "Nainstalovat službu";
            this.linkLblInstallScheduler.Visible = false;
            this.linkLblInstallScheduler.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblInstallScheduler_LinkClicked);
            // 
            // pbShield
            // 
            this.pbShield.BackColor = System.Drawing.Color.Transparent;
            this.pbShield.Location = new System.Drawing.Point(668, 27);
            this.pbShield.Name = "pbShield";
            this.pbShield.Size = new System.Drawing.Size(20, 20);
            this.pbShield.TabIndex = 18;
            this.pbShield.TabStop = false;
            this.pbShield.Visible = false;
            // 
            // linkLbl_FirstRunWizard
            // 
            this.linkLbl_FirstRunWizard.AutoSize = true;
            this.linkLbl_FirstRunWizard.BackColor = System.Drawing.Color.Transparent;
            this.linkLbl_FirstRunWizard.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLbl_FirstRunWizard.Location = new System.Drawing.Point(310, 11);
            this.linkLbl_FirstRunWizard.Name = "linkLbl_FirstRunWizard";
            this.linkLbl_FirstRunWizard.Size = new System.Drawing.Size(112, 13);
            this.linkLbl_FirstRunWizard.TabIndex = 19;
            this.linkLbl_FirstRunWizard.TabStop = true;
            this.linkLbl_FirstRunWizard.Text = "Průvodce nastavením";
            this.linkLbl_FirstRunWizard.Visible = false;
            this.linkLbl_FirstRunWizard.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked_1);
            // 
            // avGradientPanel1
            // 
            this.avGradientPanel1.BackColor = System.Drawing.Color.Transparent;
            this.avGradientPanel1.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.avGradientPanel1.BackgroundImageEnabled = false;
            this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel1.DoubleBufferedEnabled = true;
            this.avGradientPanel1.DrawBottomLine = false;
            this.avGradientPanel1.DrawGradient = false;
            this.avGradientPanel1.DrawLeftLine = true;
            this.avGradientPanel1.DrawRightLine = false;
            this.avGradientPanel1.DrawTopLine = false;
            this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.LightGray;
            this.avGradientPanel1.FrameRightColor = System.Drawing.Color.White;
            this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.GradientAngle = 90F;
            this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel1.Image = null;
            this.avGradientPanel1.ImageXPos = 4;
            this.avGradientPanel1.ImageYPos = 3;
            this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.Location = new System.Drawing.Point(796, 9);
            this.avGradientPanel1.Name = "avGradientPanel1";
            this.avGradientPanel1.Resizable = false;
            this.avGradientPanel1.Size = new System.Drawing.Size(3, 63);
            this.avGradientPanel1.TabIndex = 20;
            this.avGradientPanel1.Text = " ";
            this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.ThemesEnabled = true;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnRunWizard
            // 
            this.btnRunWizard.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.pruvodce32;
            this.btnRunWizard.Location = new System.Drawing.Point(819, 18);
            this.btnRunWizard.Name = "btnRunWizard";
            this.btnRunWizard.Size = new System.Drawing.Size(148, 39);
            this.btnRunWizard.TabIndex = 21;
            this.btnRunWizard.Text = "Průvodce\r\nprvním spuštěním";
            this.btnRunWizard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRunWizard.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRunWizard.UseVisualStyleBackColor = true;
            this.btnRunWizard.Click += new System.EventHandler(this.button1_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // ServerWidgetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ServerWidgetControl";
            this.Size = new System.Drawing.Size(984, 80);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).EndInit();
            this.pnlSettingsMissing.ResumeLayout(false);
            this.pnlSettingsMissing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbScheduler)).EndInit();
            this.pnlLastTaskError.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbWeb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbShield)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
