using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    partial class GDPRSettingsControl
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GDPRSettingsControl));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpMainOptions = new System.Windows.Forms.TabPage();
            this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.lblModuleEnabledDesc = new System.Windows.Forms.Label();
            this.pnlMainOptions = new System.Windows.Forms.Panel();
            this.pnlRemoving = new System.Windows.Forms.Panel();
            this.dtRemovingAfter = new System.Windows.Forms.DateTimePicker();
            this.chkRemovingDefer = new System.Windows.Forms.CheckBox();
            this.pnlConfirmRequestSending = new System.Windows.Forms.Panel();
            this.hlpRepeatConfirmationRequestAfter = new System.Windows.Forms.PictureBox();
            this.hlpNoRequestsToLegacyAccounts = new System.Windows.Forms.PictureBox();
            this.hlpMainWaitForConfirmation = new System.Windows.Forms.PictureBox();
            this.chkRepeatConfirmation = new System.Windows.Forms.CheckBox();
            this.lblRepeatConfirmationAfterDays = new System.Windows.Forms.Label();
            this.lblDays1 = new System.Windows.Forms.Label();
            this.numRepeatConfirmationAfter = new PKNumericUpDown(this.components);
            this.numConfirmationWaiting = new PKNumericUpDown(this.components);
            this.lblConfirmationWaiting = new System.Windows.Forms.Label();
            this.dtLegacyRequestSendingAfter = new System.Windows.Forms.DateTimePicker();
            this.dtRequestSendingAfter = new System.Windows.Forms.DateTimePicker();
            this.chkNoRequestsToLegacyAccounts = new System.Windows.Forms.CheckBox();
            this.chkLegacyRequestSendingDefer = new System.Windows.Forms.CheckBox();
            this.chkRequestSendingDefer = new System.Windows.Forms.CheckBox();
            this.chkRequestSendingEnabled = new System.Windows.Forms.CheckBox();
            this.chkRemovingEnabled = new System.Windows.Forms.CheckBox();
            this.gpMainOptionsTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpMainAutoFunctions = new System.Windows.Forms.PictureBox();
            this.chkModuleEnabled = new System.Windows.Forms.CheckBox();
            this.tpOrders = new System.Windows.Forms.TabPage();
            this.pnlLegOrdersDecision = new System.Windows.Forms.Panel();
            this.btnLegOrdersCancelNoLegacy = new System.Windows.Forms.Button();
            this.lblLegOrdersDecision = new System.Windows.Forms.Label();
            this.btnLegOrdersMakeDecision = new System.Windows.Forms.Button();
            this.gbOrdersMain = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblOnDelivery = new System.Windows.Forms.Label();
            this.rbNoGuaranty = new System.Windows.Forms.RadioButton();
            this.rbGuaranty = new System.Windows.Forms.RadioButton();
            this.hlpOrdersCancel = new System.Windows.Forms.PictureBox();
            this.hlpOrdersUntouched = new System.Windows.Forms.PictureBox();
            this.lblMainSelection = new System.Windows.Forms.Label();
            this.lblOptionalDataExpiration = new System.Windows.Forms.Label();
            this.lblUntouched = new System.Windows.Forms.Label();
            this.lblAfterCancel = new System.Windows.Forms.Label();
            this.cbMainDataType = new System.Windows.Forms.ComboBox();
            this.cbOptionalExpirationUnit = new System.Windows.Forms.ComboBox();
            this.cbUntouchedExpirationUnit = new System.Windows.Forms.ComboBox();
            this.cbCancelExpirationUnit = new System.Windows.Forms.ComboBox();
            this.cbOnDeliveryExpirationUnit = new System.Windows.Forms.ComboBox();
            this.cbNoGuarantyExpirationUnit = new System.Windows.Forms.ComboBox();
            this.cbGuarantyExpirationUnit = new System.Windows.Forms.ComboBox();
            this.numOptionalExpiration = new PKNumericUpDown(this.components);
            this.cbArchiveExpirationUnit = new System.Windows.Forms.ComboBox();
            this.numUntouchedExpiration = new PKNumericUpDown(this.components);
            this.numCancelExpiration = new PKNumericUpDown(this.components);
            this.numOnDelivery = new PKNumericUpDown(this.components);
            this.numNoGuarantyExpiration = new PKNumericUpDown(this.components);
            this.numGuarantyExpiration = new PKNumericUpDown(this.components);
            this.numArchiveExpiration = new PKNumericUpDown(this.components);
            this.chkArchiveOrders = new System.Windows.Forms.CheckBox();
            this.gpOrdersTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpSelectToPresnt = new System.Windows.Forms.PictureBox();
            this.pnlRegOrders = new System.Windows.Forms.Panel();
            this.rbRegExpires = new System.Windows.Forms.RadioButton();
            this.rbRegHold = new System.Windows.Forms.RadioButton();
            this.cbRegExpirationUnit = new System.Windows.Forms.ComboBox();
            this.numRegExpiration = new PKNumericUpDown(this.components);
            this.lblRegAfterRevocation = new System.Windows.Forms.Label();
            this.lblMainDescription = new System.Windows.Forms.Label();
            this.gpRegOrdersTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpOrdersReg = new System.Windows.Forms.PictureBox();
            this.gpMainOptionalData = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpOrdersMainAux = new System.Windows.Forms.PictureBox();
            this.gpOnExecuted = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpOrdersOnExecution = new System.Windows.Forms.PictureBox();
            this.gpOrdersArchive = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpOrdersArchive = new System.Windows.Forms.PictureBox();
            this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.btnOrdersCancel = new System.Windows.Forms.Button();
            this.lblOrdersChangeStatus = new System.Windows.Forms.Label();
            this.btnOrdersReset = new System.Windows.Forms.Button();
            this.infoPanel2 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.tpExistingAccounts = new System.Windows.Forms.TabPage();
            this.pnlLegAccountsDecision = new System.Windows.Forms.Panel();
            this.btnLegAccountsCancelNoLegacy = new System.Windows.Forms.Button();
            this.lblLegAccountsDecision = new System.Windows.Forms.Label();
            this.btnLegAccountsMakeDecision = new System.Windows.Forms.Button();
            this.panel10 = new System.Windows.Forms.Panel();
            this.btnDropDown = new PKHoverButton();
            this.lblRulesList = new AVHTMLLabel();
            this.rbLegAccountsByRules = new System.Windows.Forms.RadioButton();
            this.rbLegAccountsNoneConsentRequired = new System.Windows.Forms.RadioButton();
            this.rbLegAccountsAllConsentRequired = new System.Windows.Forms.RadioButton();
            this.panel7 = new System.Windows.Forms.Panel();
            this.gpLegPublic = new System.Windows.Forms.Panel();
            this.lblLegPublic = new System.Windows.Forms.Label();
            this.rbLegAccountsPublicNoConsentRequired = new System.Windows.Forms.RadioButton();
            this.rbLegAccountsPublicConsentRequiredForEndUser = new System.Windows.Forms.RadioButton();
            this.rbLegAccountsPublicAllConsentRequired = new System.Windows.Forms.RadioButton();
            this.panel8 = new System.Windows.Forms.Panel();
            this.chkLegAccountsSendNewsConsentOnlyInactive = new System.Windows.Forms.CheckBox();
            this.lblLegSendNews = new System.Windows.Forms.Label();
            this.rbLegAccountsSendNewsNoConsentRequired = new System.Windows.Forms.RadioButton();
            this.rbLegAccountsSendNewsConsentRequiredForEndUser = new System.Windows.Forms.RadioButton();
            this.rbLegAccountsSendNewsAllConsentRequired = new System.Windows.Forms.RadioButton();
            this.gpLegMarketing = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpLegAccountsMarketing = new System.Windows.Forms.PictureBox();
            this.gpExistingRegSelection = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpLegAccountsMode = new System.Windows.Forms.PictureBox();
            this.gpLegAccountStatus = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblLegAccountsChangeStatus = new System.Windows.Forms.Label();
            this.btnLegAccountsCancel = new System.Windows.Forms.Button();
            this.btnLegAccountsReset = new System.Windows.Forms.Button();
            this.infoPanel3 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.pnlLegAccountsByRules = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.chkLegAccountsFirm = new System.Windows.Forms.CheckBox();
            this.gpLegFirms = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpLegAccountsFirm = new System.Windows.Forms.PictureBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.chkLegAccountDealers = new System.Windows.Forms.CheckBox();
            this.gpLegDealers = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpLegAccountsDealers = new System.Windows.Forms.PictureBox();
            this.gpLegRulesTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.lblLegAccountAutoRegActiveDesc = new System.Windows.Forms.Label();
            this.gpLegAutoReg = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpLegAccountsAutoRegistered = new System.Windows.Forms.PictureBox();
            this.chkAutoRegisteredActiveNoConsentRequired = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gpLegActiveAccounts = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpLegAccountsActive = new System.Windows.Forms.PictureBox();
            this.chkLegAccountsActive = new System.Windows.Forms.CheckBox();
            this.tpNewAccounts = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.lblImportedPublicTitle = new System.Windows.Forms.Label();
            this.rbImportedAccountsPublicNoConsentRequired = new System.Windows.Forms.RadioButton();
            this.rbImportedAccountsPublicConsentRequiredForEndUser = new System.Windows.Forms.RadioButton();
            this.rbImportedAccountsPublicAllConsentRequired = new System.Windows.Forms.RadioButton();
            this.panel12 = new System.Windows.Forms.Panel();
            this.lblImportedSendNewsTitle = new System.Windows.Forms.Label();
            this.rbImportedccountsSendNewsNoConsentRequired = new System.Windows.Forms.RadioButton();
            this.rbImportedAccountsSendNewsConsentRequiredForEndUser = new System.Windows.Forms.RadioButton();
            this.rbImportedAccountsSendNewsAllConsentRequired = new System.Windows.Forms.RadioButton();
            this.gpNewAccountsMarketing = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpImportedAccountsMarketing = new System.Windows.Forms.PictureBox();
            this.pnlNewRegOrdersHistory = new System.Windows.Forms.Panel();
            this.chkNewRegHistoryConsentNotImplicit = new System.Windows.Forms.CheckBox();
            this.chkNewRegOrdersHistory = new System.Windows.Forms.CheckBox();
            this.gpNewRegOrdersHistoryTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpNewRegOrdersHistory = new System.Windows.Forms.PictureBox();
            this.pnlNewAccountsManual = new System.Windows.Forms.Panel();
            this.cbImportedTempExpirationUnit = new System.Windows.Forms.ComboBox();
            this.numImportedTempExpiration = new PKNumericUpDown(this.components);
            this.lblTempReasonForImported = new System.Windows.Forms.Label();
            this.rbImportedAccountConsent = new System.Windows.Forms.RadioButton();
            this.rbImportedAccountManual = new System.Windows.Forms.RadioButton();
            this.rbImportedAccountNoConsent = new System.Windows.Forms.RadioButton();
            this.lblNewAccountsManualTitle = new System.Windows.Forms.Label();
            this.chkImportedAccountFirmConsentImplicit = new System.Windows.Forms.CheckBox();
            this.chkImportedAccountDealersNotConsent = new System.Windows.Forms.CheckBox();
            this.gpNewAccountsManualTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpImportedAccounts = new System.Windows.Forms.PictureBox();
            this.pnlNewRegistration = new System.Windows.Forms.Panel();
            this.cbNewRegExpirationUnit = new System.Windows.Forms.ComboBox();
            this.numNewRegDefaultExpiration = new PKNumericUpDown(this.components);
            this.chkNewRegEmailVerificationRequired = new System.Windows.Forms.CheckBox();
            this.chkNewRegConsentNotImplicit = new System.Windows.Forms.CheckBox();
            this.chkNewRegistrationLimit = new System.Windows.Forms.CheckBox();
            this.gpNewRegistrationTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpNewReg = new System.Windows.Forms.PictureBox();
            this.gpNewAccountStatus = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblNewAccountsChangeStatus = new System.Windows.Forms.Label();
            this.btnNewAccountsCancel = new System.Windows.Forms.Button();
            this.btnNewAccountsReset = new System.Windows.Forms.Button();
            this.infoPanel4 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.tpTexts = new System.Windows.Forms.TabPage();
            this.panel13 = new System.Windows.Forms.Panel();
            this.textsControl = new Quaretix.InShop.Designer.Modules.LayoutModule.TextGroupControl();
            this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.tabControl1.SuspendLayout();
            this.tpMainOptions.SuspendLayout();
            this.pnlMainOptions.SuspendLayout();
            this.pnlRemoving.SuspendLayout();
            this.pnlConfirmRequestSending.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpRepeatConfirmationRequestAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpNoRequestsToLegacyAccounts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpMainWaitForConfirmation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRepeatConfirmationAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numConfirmationWaiting)).BeginInit();
            this.gpMainOptionsTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpMainAutoFunctions)).BeginInit();
            this.tpOrders.SuspendLayout();
            this.pnlLegOrdersDecision.SuspendLayout();
            this.gbOrdersMain.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpOrdersCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpOrdersUntouched)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOptionalExpiration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUntouchedExpiration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCancelExpiration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOnDelivery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNoGuarantyExpiration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGuarantyExpiration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numArchiveExpiration)).BeginInit();
            this.gpOrdersTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpSelectToPresnt)).BeginInit();
            this.pnlRegOrders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRegExpiration)).BeginInit();
            this.gpRegOrdersTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpOrdersReg)).BeginInit();
            this.gpMainOptionalData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpOrdersMainAux)).BeginInit();
            this.gpOnExecuted.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpOrdersOnExecution)).BeginInit();
            this.gpOrdersArchive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpOrdersArchive)).BeginInit();
            this.avGradientPanel1.SuspendLayout();
            this.tpExistingAccounts.SuspendLayout();
            this.pnlLegAccountsDecision.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel7.SuspendLayout();
            this.gpLegPublic.SuspendLayout();
            this.panel8.SuspendLayout();
            this.gpLegMarketing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpLegAccountsMarketing)).BeginInit();
            this.gpExistingRegSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpLegAccountsMode)).BeginInit();
            this.gpLegAccountStatus.SuspendLayout();
            this.pnlLegAccountsByRules.SuspendLayout();
            this.panel5.SuspendLayout();
            this.gpLegFirms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpLegAccountsFirm)).BeginInit();
            this.panel4.SuspendLayout();
            this.gpLegDealers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpLegAccountsDealers)).BeginInit();
            this.gpLegRulesTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            this.panel6.SuspendLayout();
            this.gpLegAutoReg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpLegAccountsAutoRegistered)).BeginInit();
            this.panel2.SuspendLayout();
            this.gpLegActiveAccounts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpLegAccountsActive)).BeginInit();
            this.tpNewAccounts.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel12.SuspendLayout();
            this.gpNewAccountsMarketing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpImportedAccountsMarketing)).BeginInit();
            this.pnlNewRegOrdersHistory.SuspendLayout();
            this.gpNewRegOrdersHistoryTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpNewRegOrdersHistory)).BeginInit();
            this.pnlNewAccountsManual.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numImportedTempExpiration)).BeginInit();
            this.gpNewAccountsManualTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpImportedAccounts)).BeginInit();
            this.pnlNewRegistration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNewRegDefaultExpiration)).BeginInit();
            this.gpNewRegistrationTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpNewReg)).BeginInit();
            this.gpNewAccountStatus.SuspendLayout();
            this.tpTexts.SuspendLayout();
            this.panel13.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpMainOptions);
            this.tabControl1.Controls.Add(this.tpOrders);
            this.tabControl1.Controls.Add(this.tpExistingAccounts);
            this.tabControl1.Controls.Add(this.tpNewAccounts);
            this.tabControl1.Controls.Add(this.tpTexts);
            this.tabControl1.Location = new System.Drawing.Point(18, 62);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(901, 670);
            this.tabControl1.TabIndex = 7;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpMainOptions
            // 
            this.tpMainOptions.Controls.Add(this.infoPanel1);
            this.tpMainOptions.Controls.Add(this.lblModuleEnabledDesc);
            this.tpMainOptions.Controls.Add(this.pnlMainOptions);
            this.tpMainOptions.Controls.Add(this.chkModuleEnabled);
            this.tpMainOptions.Location = new System.Drawing.Point(4, 22);
            this.tpMainOptions.Name = "tpMainOptions";
            this.tpMainOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tpMainOptions.Size = new System.Drawing.Size(893, 644);
            this.tpMainOptions.TabIndex = 3;
            this.tpMainOptions.Text = "Hlavní";
            this.tpMainOptions.UseVisualStyleBackColor = true;
            // 
            // infoPanel1
            // 
            this.infoPanel1.AutoHide = false;
            this.infoPanel1.BackgroundImageEnabled = true;
            this.infoPanel1.DefaultParagraphBottomMargin = 10F;
            this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoPanel1.HelpTopic = null;
            this.infoPanel1.LanguageManager = null;
            this.infoPanel1.Location = new System.Drawing.Point(663, 3);
            this.infoPanel1.Name = "infoPanel1";
            this.infoPanel1.Owner = null;
            this.infoPanel1.ResourceManager = null;
            this.infoPanel1.ShowButtonContainer = null;
            this.infoPanel1.Size = new System.Drawing.Size(227, 638);
            this.infoPanel1.TabIndex = 36;
            this.infoPanel1.TextLinkClicked += new System.EventHandler<System.Windows.Forms.LinkClickedEventArgs>(this.infoPanel_TextLinkClicked);
            // 
            // lblModuleEnabledDesc
            // 
            this.lblModuleEnabledDesc.Location = new System.Drawing.Point(53, 63);
            this.lblModuleEnabledDesc.Name = "lblModuleEnabledDesc";
            this.lblModuleEnabledDesc.Size = new System.Drawing.Size(549, 110);
            this.lblModuleEnabledDesc.TabIndex = 35;
            this.lblModuleEnabledDesc.Text = resources.GetString("lblModuleEnabledDesc.Text");
            // 
            // pnlMainOptions
            // 
            this.pnlMainOptions.Controls.Add(this.pnlRemoving);
            this.pnlMainOptions.Controls.Add(this.pnlConfirmRequestSending);
            this.pnlMainOptions.Controls.Add(this.chkRequestSendingEnabled);
            this.pnlMainOptions.Controls.Add(this.chkRemovingEnabled);
            this.pnlMainOptions.Controls.Add(this.gpMainOptionsTitle);
            this.pnlMainOptions.Location = new System.Drawing.Point(56, 176);
            this.pnlMainOptions.Name = "pnlMainOptions";
            this.pnlMainOptions.Size = new System.Drawing.Size(570, 250);
            this.pnlMainOptions.TabIndex = 34;
            // 
            // pnlRemoving
            // 
            this.pnlRemoving.Controls.Add(this.dtRemovingAfter);
            this.pnlRemoving.Controls.Add(this.chkRemovingDefer);
            this.pnlRemoving.Enabled = false;
            this.pnlRemoving.Location = new System.Drawing.Point(24, 49);
            this.pnlRemoving.Name = "pnlRemoving";
            this.pnlRemoving.Size = new System.Drawing.Size(339, 34);
            this.pnlRemoving.TabIndex = 40;
            // 
            // dtRemovingAfter
            // 
            this.dtRemovingAfter.Enabled = false;
            this.dtRemovingAfter.Location = new System.Drawing.Point(116, 4);
            this.dtRemovingAfter.Name = "dtRemovingAfter";
            this.dtRemovingAfter.Size = new System.Drawing.Size(200, 20);
            this.dtRemovingAfter.TabIndex = 34;
            this.dtRemovingAfter.ValueChanged += new System.EventHandler(this.dtRemovingAfter_ValueChanged);
            // 
            // chkRemovingDefer
            // 
            this.chkRemovingDefer.AutoSize = true;
            this.chkRemovingDefer.Location = new System.Drawing.Point(25, 7);
            this.chkRemovingDefer.Name = "chkRemovingDefer";
            this.chkRemovingDefer.Size = new System.Drawing.Size(76, 17);
            this.chkRemovingDefer.TabIndex = 33;
            this.chkRemovingDefer.Text = "až od dne:";
            this.chkRemovingDefer.UseVisualStyleBackColor = true;
            this.chkRemovingDefer.CheckedChanged += new System.EventHandler(this.chkRemovingDefer_CheckedChanged);
            // 
            // pnlConfirmRequestSending
            // 
            this.pnlConfirmRequestSending.Controls.Add(this.hlpRepeatConfirmationRequestAfter);
            this.pnlConfirmRequestSending.Controls.Add(this.hlpNoRequestsToLegacyAccounts);
            this.pnlConfirmRequestSending.Controls.Add(this.hlpMainWaitForConfirmation);
            this.pnlConfirmRequestSending.Controls.Add(this.chkRepeatConfirmation);
            this.pnlConfirmRequestSending.Controls.Add(this.lblRepeatConfirmationAfterDays);
            this.pnlConfirmRequestSending.Controls.Add(this.lblDays1);
            this.pnlConfirmRequestSending.Controls.Add(this.numRepeatConfirmationAfter);
            this.pnlConfirmRequestSending.Controls.Add(this.numConfirmationWaiting);
            this.pnlConfirmRequestSending.Controls.Add(this.lblConfirmationWaiting);
            this.pnlConfirmRequestSending.Controls.Add(this.dtLegacyRequestSendingAfter);
            this.pnlConfirmRequestSending.Controls.Add(this.dtRequestSendingAfter);
            this.pnlConfirmRequestSending.Controls.Add(this.chkNoRequestsToLegacyAccounts);
            this.pnlConfirmRequestSending.Controls.Add(this.chkLegacyRequestSendingDefer);
            this.pnlConfirmRequestSending.Controls.Add(this.chkRequestSendingDefer);
            this.pnlConfirmRequestSending.Enabled = false;
            this.pnlConfirmRequestSending.Location = new System.Drawing.Point(27, 111);
            this.pnlConfirmRequestSending.Name = "pnlConfirmRequestSending";
            this.pnlConfirmRequestSending.Size = new System.Drawing.Size(520, 134);
            this.pnlConfirmRequestSending.TabIndex = 39;
            // 
            // hlpRepeatConfirmationRequestAfter
            // 
            this.hlpRepeatConfirmationRequestAfter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpRepeatConfirmationRequestAfter.Image = ((System.Drawing.Image)(resources.GetObject("hlpRepeatConfirmationRequestAfter.Image")));
            this.hlpRepeatConfirmationRequestAfter.Location = new System.Drawing.Point(302, 114);
            this.hlpRepeatConfirmationRequestAfter.Margin = new System.Windows.Forms.Padding(0);
            this.hlpRepeatConfirmationRequestAfter.Name = "hlpRepeatConfirmationRequestAfter";
            this.hlpRepeatConfirmationRequestAfter.Size = new System.Drawing.Size(14, 14);
            this.hlpRepeatConfirmationRequestAfter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpRepeatConfirmationRequestAfter.TabIndex = 39;
            this.hlpRepeatConfirmationRequestAfter.TabStop = false;
            this.hlpRepeatConfirmationRequestAfter.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpRepeatConfirmationRequestAfter.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpRepeatConfirmationRequestAfter.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // hlpNoRequestsToLegacyAccounts
            // 
            this.hlpNoRequestsToLegacyAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpNoRequestsToLegacyAccounts.Image = ((System.Drawing.Image)(resources.GetObject("hlpNoRequestsToLegacyAccounts.Image")));
            this.hlpNoRequestsToLegacyAccounts.Location = new System.Drawing.Point(339, 53);
            this.hlpNoRequestsToLegacyAccounts.Margin = new System.Windows.Forms.Padding(0);
            this.hlpNoRequestsToLegacyAccounts.Name = "hlpNoRequestsToLegacyAccounts";
            this.hlpNoRequestsToLegacyAccounts.Size = new System.Drawing.Size(14, 14);
            this.hlpNoRequestsToLegacyAccounts.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpNoRequestsToLegacyAccounts.TabIndex = 39;
            this.hlpNoRequestsToLegacyAccounts.TabStop = false;
            this.hlpNoRequestsToLegacyAccounts.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpNoRequestsToLegacyAccounts.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpNoRequestsToLegacyAccounts.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // hlpMainWaitForConfirmation
            // 
            this.hlpMainWaitForConfirmation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpMainWaitForConfirmation.Image = ((System.Drawing.Image)(resources.GetObject("hlpMainWaitForConfirmation.Image")));
            this.hlpMainWaitForConfirmation.Location = new System.Drawing.Point(302, 88);
            this.hlpMainWaitForConfirmation.Margin = new System.Windows.Forms.Padding(0);
            this.hlpMainWaitForConfirmation.Name = "hlpMainWaitForConfirmation";
            this.hlpMainWaitForConfirmation.Size = new System.Drawing.Size(14, 14);
            this.hlpMainWaitForConfirmation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpMainWaitForConfirmation.TabIndex = 39;
            this.hlpMainWaitForConfirmation.TabStop = false;
            this.hlpMainWaitForConfirmation.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpMainWaitForConfirmation.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpMainWaitForConfirmation.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // chkRepeatConfirmation
            // 
            this.chkRepeatConfirmation.AutoSize = true;
            this.chkRepeatConfirmation.Location = new System.Drawing.Point(25, 113);
            this.chkRepeatConfirmation.Name = "chkRepeatConfirmation";
            this.chkRepeatConfirmation.Size = new System.Drawing.Size(125, 17);
            this.chkRepeatConfirmation.TabIndex = 38;
            this.chkRepeatConfirmation.Text = "zopakovat žádost po";
            this.chkRepeatConfirmation.UseVisualStyleBackColor = true;
            this.chkRepeatConfirmation.CheckedChanged += new System.EventHandler(this.chkRepeatConfirmation_CheckedChanged);
            // 
            // lblRepeatConfirmationAfterDays
            // 
            this.lblRepeatConfirmationAfterDays.AutoSize = true;
            this.lblRepeatConfirmationAfterDays.Location = new System.Drawing.Point(275, 114);
            this.lblRepeatConfirmationAfterDays.Name = "lblRepeatConfirmationAfterDays";
            this.lblRepeatConfirmationAfterDays.Size = new System.Drawing.Size(24, 13);
            this.lblRepeatConfirmationAfterDays.TabIndex = 37;
            this.lblRepeatConfirmationAfterDays.Text = "dny";
            // 
            // lblDays1
            // 
            this.lblDays1.AutoSize = true;
            this.lblDays1.Location = new System.Drawing.Point(275, 89);
            this.lblDays1.Name = "lblDays1";
            this.lblDays1.Size = new System.Drawing.Size(24, 13);
            this.lblDays1.TabIndex = 37;
            this.lblDays1.Text = "dny";
            // 
            // numRepeatConfirmationAfter
            // 
            this.numRepeatConfirmationAfter.Enabled = false;
            this.numRepeatConfirmationAfter.Location = new System.Drawing.Point(178, 112);
            this.numRepeatConfirmationAfter.Name = "numRepeatConfirmationAfter";
            this.numRepeatConfirmationAfter.SelectAllOnFocus = false;
            this.numRepeatConfirmationAfter.Size = new System.Drawing.Size(85, 20);
            this.numRepeatConfirmationAfter.TabIndex = 36;
            this.numRepeatConfirmationAfter.ValueChanged += new System.EventHandler(this.numRepeatConfirmationAfter_ValueChanged);
            // 
            // numConfirmationWaiting
            // 
            this.numConfirmationWaiting.Location = new System.Drawing.Point(178, 87);
            this.numConfirmationWaiting.Name = "numConfirmationWaiting";
            this.numConfirmationWaiting.SelectAllOnFocus = false;
            this.numConfirmationWaiting.Size = new System.Drawing.Size(85, 20);
            this.numConfirmationWaiting.TabIndex = 36;
            this.numConfirmationWaiting.ValueChanged += new System.EventHandler(this.numConfirmationWaiting_ValueChanged);
            // 
            // lblConfirmationWaiting
            // 
            this.lblConfirmationWaiting.AutoSize = true;
            this.lblConfirmationWaiting.Location = new System.Drawing.Point(19, 89);
            this.lblConfirmationWaiting.Name = "lblConfirmationWaiting";
            this.lblConfirmationWaiting.Size = new System.Drawing.Size(153, 13);
            this.lblConfirmationWaiting.TabIndex = 35;
            this.lblConfirmationWaiting.Text = "Čekání na potvrzení souhlasu:";
            // 
            // dtLegacyRequestSendingAfter
            // 
            this.dtLegacyRequestSendingAfter.Enabled = false;
            this.dtLegacyRequestSendingAfter.Location = new System.Drawing.Point(287, 27);
            this.dtLegacyRequestSendingAfter.Name = "dtLegacyRequestSendingAfter";
            this.dtLegacyRequestSendingAfter.Size = new System.Drawing.Size(200, 20);
            this.dtLegacyRequestSendingAfter.TabIndex = 34;
            this.dtLegacyRequestSendingAfter.ValueChanged += new System.EventHandler(this.dtLegacyRequestSendingAfter_ValueChanged);
            // 
            // dtRequestSendingAfter
            // 
            this.dtRequestSendingAfter.Enabled = false;
            this.dtRequestSendingAfter.Location = new System.Drawing.Point(113, 5);
            this.dtRequestSendingAfter.Name = "dtRequestSendingAfter";
            this.dtRequestSendingAfter.Size = new System.Drawing.Size(200, 20);
            this.dtRequestSendingAfter.TabIndex = 34;
            this.dtRequestSendingAfter.ValueChanged += new System.EventHandler(this.dtRequestSendingAfter_ValueChanged);
            // 
            // chkNoRequestsToLegacyAccounts
            // 
            this.chkNoRequestsToLegacyAccounts.AutoSize = true;
            this.chkNoRequestsToLegacyAccounts.Location = new System.Drawing.Point(22, 53);
            this.chkNoRequestsToLegacyAccounts.Name = "chkNoRequestsToLegacyAccounts";
            this.chkNoRequestsToLegacyAccounts.Size = new System.Drawing.Size(311, 17);
            this.chkNoRequestsToLegacyAccounts.TabIndex = 33;
            this.chkNoRequestsToLegacyAccounts.Text = "dřívějším zákazníkům NEPOSÍLAT žádné žádosti o souhlas";
            this.chkNoRequestsToLegacyAccounts.UseVisualStyleBackColor = true;
            this.chkNoRequestsToLegacyAccounts.CheckedChanged += new System.EventHandler(this.chkNoRequestsToLegacyAccounts_CheckedChanged);
            // 
            // chkLegacyRequestSendingDefer
            // 
            this.chkLegacyRequestSendingDefer.AutoSize = true;
            this.chkLegacyRequestSendingDefer.Location = new System.Drawing.Point(22, 30);
            this.chkLegacyRequestSendingDefer.Name = "chkLegacyRequestSendingDefer";
            this.chkLegacyRequestSendingDefer.Size = new System.Drawing.Size(259, 17);
            this.chkLegacyRequestSendingDefer.TabIndex = 33;
            this.chkLegacyRequestSendingDefer.Text = "pro dřívější zákazníky a objednávky až ode dne:";
            this.chkLegacyRequestSendingDefer.UseVisualStyleBackColor = true;
            this.chkLegacyRequestSendingDefer.CheckedChanged += new System.EventHandler(this.chkLegacyRequestSendingDefer_CheckedChanged);
            // 
            // chkRequestSendingDefer
            // 
            this.chkRequestSendingDefer.AutoSize = true;
            this.chkRequestSendingDefer.Location = new System.Drawing.Point(22, 7);
            this.chkRequestSendingDefer.Name = "chkRequestSendingDefer";
            this.chkRequestSendingDefer.Size = new System.Drawing.Size(76, 17);
            this.chkRequestSendingDefer.TabIndex = 33;
            this.chkRequestSendingDefer.Text = "až od dne:";
            this.chkRequestSendingDefer.UseVisualStyleBackColor = true;
            this.chkRequestSendingDefer.CheckedChanged += new System.EventHandler(this.chkRequestSendingDefer_CheckedChanged);
            // 
            // chkRequestSendingEnabled
            // 
            this.chkRequestSendingEnabled.AutoSize = true;
            this.chkRequestSendingEnabled.Location = new System.Drawing.Point(12, 95);
            this.chkRequestSendingEnabled.Name = "chkRequestSendingEnabled";
            this.chkRequestSendingEnabled.Size = new System.Drawing.Size(309, 17);
            this.chkRequestSendingEnabled.TabIndex = 1;
            this.chkRequestSendingEnabled.Text = "Povolit automatické rozesílání žádostí o potvrzení souhlasu";
            this.chkRequestSendingEnabled.UseVisualStyleBackColor = true;
            this.chkRequestSendingEnabled.CheckedChanged += new System.EventHandler(this.chkRequestSendingEnabled_CheckedChanged);
            // 
            // chkRemovingEnabled
            // 
            this.chkRemovingEnabled.AutoSize = true;
            this.chkRemovingEnabled.Location = new System.Drawing.Point(12, 33);
            this.chkRemovingEnabled.Name = "chkRemovingEnabled";
            this.chkRemovingEnabled.Size = new System.Drawing.Size(262, 17);
            this.chkRemovingEnabled.TabIndex = 1;
            this.chkRemovingEnabled.Text = "Povolit automatické odstraňování osobních údajů";
            this.chkRemovingEnabled.UseVisualStyleBackColor = true;
            this.chkRemovingEnabled.CheckedChanged += new System.EventHandler(this.chkRemovingEnabled_CheckedChanged);
            // 
            // gpMainOptionsTitle
            // 
            this.gpMainOptionsTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpMainOptionsTitle.BackgroundImageEnabled = false;
            this.gpMainOptionsTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpMainOptionsTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpMainOptionsTitle.Controls.Add(this.hlpMainAutoFunctions);
            this.gpMainOptionsTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpMainOptionsTitle.DoubleBufferedEnabled = true;
            this.gpMainOptionsTitle.DrawBottomLine = true;
            this.gpMainOptionsTitle.DrawGradient = true;
            this.gpMainOptionsTitle.DrawLeftLine = true;
            this.gpMainOptionsTitle.DrawRightLine = false;
            this.gpMainOptionsTitle.DrawTopLine = false;
            this.gpMainOptionsTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpMainOptionsTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpMainOptionsTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpMainOptionsTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpMainOptionsTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpMainOptionsTitle.GradientAngle = 0F;
            this.gpMainOptionsTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpMainOptionsTitle.Image = null;
            this.gpMainOptionsTitle.ImageXPos = 4;
            this.gpMainOptionsTitle.ImageYPos = 3;
            this.gpMainOptionsTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpMainOptionsTitle.Location = new System.Drawing.Point(0, 0);
            this.gpMainOptionsTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpMainOptionsTitle.Name = "gpMainOptionsTitle";
            this.gpMainOptionsTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpMainOptionsTitle.Resizable = false;
            this.gpMainOptionsTitle.Size = new System.Drawing.Size(570, 16);
            this.gpMainOptionsTitle.TabIndex = 32;
            this.gpMainOptionsTitle.Text = "Automatické hromadné funkce";
            this.gpMainOptionsTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpMainOptionsTitle.ThemesEnabled = false;
            this.gpMainOptionsTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpMainAutoFunctions
            // 
            this.hlpMainAutoFunctions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpMainAutoFunctions.Image = ((System.Drawing.Image)(resources.GetObject("hlpMainAutoFunctions.Image")));
            this.hlpMainAutoFunctions.Location = new System.Drawing.Point(555, 1);
            this.hlpMainAutoFunctions.Margin = new System.Windows.Forms.Padding(0);
            this.hlpMainAutoFunctions.Name = "hlpMainAutoFunctions";
            this.hlpMainAutoFunctions.Size = new System.Drawing.Size(14, 14);
            this.hlpMainAutoFunctions.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpMainAutoFunctions.TabIndex = 13;
            this.hlpMainAutoFunctions.TabStop = false;
            this.hlpMainAutoFunctions.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpMainAutoFunctions.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpMainAutoFunctions.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // chkModuleEnabled
            // 
            this.chkModuleEnabled.AutoSize = true;
            this.chkModuleEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chkModuleEnabled.Location = new System.Drawing.Point(32, 43);
            this.chkModuleEnabled.Name = "chkModuleEnabled";
            this.chkModuleEnabled.Size = new System.Drawing.Size(109, 17);
            this.chkModuleEnabled.TabIndex = 8;
            this.chkModuleEnabled.Text = "Modul povolen";
            this.chkModuleEnabled.UseVisualStyleBackColor = true;
            this.chkModuleEnabled.CheckedChanged += new System.EventHandler(this.chkModuleEnabled_CheckedChanged);
            // 
            // tpOrders
            // 
            this.tpOrders.AutoScroll = true;
            this.tpOrders.Controls.Add(this.pnlLegOrdersDecision);
            this.tpOrders.Controls.Add(this.gbOrdersMain);
            this.tpOrders.Controls.Add(this.avGradientPanel1);
            this.tpOrders.Controls.Add(this.infoPanel2);
            this.tpOrders.Location = new System.Drawing.Point(4, 22);
            this.tpOrders.Name = "tpOrders";
            this.tpOrders.Padding = new System.Windows.Forms.Padding(3);
            this.tpOrders.Size = new System.Drawing.Size(893, 644);
            this.tpOrders.TabIndex = 0;
            this.tpOrders.Text = "Objednávky";
            this.tpOrders.UseVisualStyleBackColor = true;
            // 
            // pnlLegOrdersDecision
            // 
            this.pnlLegOrdersDecision.BackColor = System.Drawing.SystemColors.Info;
            this.pnlLegOrdersDecision.Controls.Add(this.btnLegOrdersCancelNoLegacy);
            this.pnlLegOrdersDecision.Controls.Add(this.lblLegOrdersDecision);
            this.pnlLegOrdersDecision.Controls.Add(this.btnLegOrdersMakeDecision);
            this.pnlLegOrdersDecision.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLegOrdersDecision.Location = new System.Drawing.Point(3, 36);
            this.pnlLegOrdersDecision.Name = "pnlLegOrdersDecision";
            this.pnlLegOrdersDecision.Size = new System.Drawing.Size(660, 42);
            this.pnlLegOrdersDecision.TabIndex = 42;
            // 
            // btnLegOrdersCancelNoLegacy
            // 
            this.btnLegOrdersCancelNoLegacy.Location = new System.Drawing.Point(559, 8);
            this.btnLegOrdersCancelNoLegacy.Name = "btnLegOrdersCancelNoLegacy";
            this.btnLegOrdersCancelNoLegacy.Size = new System.Drawing.Size(75, 23);
            this.btnLegOrdersCancelNoLegacy.TabIndex = 40;
            this.btnLegOrdersCancelNoLegacy.Text = "Zrušit volbu";
            this.btnLegOrdersCancelNoLegacy.UseVisualStyleBackColor = true;
            this.btnLegOrdersCancelNoLegacy.Click += new System.EventHandler(this.btnLegOrdersCancelNoLegacy_Click);
            // 
            // lblLegOrdersDecision
            // 
            this.lblLegOrdersDecision.Location = new System.Drawing.Point(22, 8);
            this.lblLegOrdersDecision.Name = "lblLegOrdersDecision";
            this.lblLegOrdersDecision.Size = new System.Drawing.Size(509, 26);
            this.lblLegOrdersDecision.TabIndex = 0;
            this.lblLegOrdersDecision.Text = "Existujícím objednávkám budou přiřazeny odpovídající důvody zpracování až po potvr" +
    "zení. \r\nPro potvrzení nastavení stiskněte tlačítko";
            // 
            // btnLegOrdersMakeDecision
            // 
            this.btnLegOrdersMakeDecision.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLegOrdersMakeDecision.Location = new System.Drawing.Point(537, 9);
            this.btnLegOrdersMakeDecision.Name = "btnLegOrdersMakeDecision";
            this.btnLegOrdersMakeDecision.Size = new System.Drawing.Size(114, 23);
            this.btnLegOrdersMakeDecision.TabIndex = 39;
            this.btnLegOrdersMakeDecision.Text = "Potvrdit nastavení";
            this.btnLegOrdersMakeDecision.UseVisualStyleBackColor = true;
            this.btnLegOrdersMakeDecision.Click += new System.EventHandler(this.btnLegOrdersMakeDecision_Click);
            // 
            // gbOrdersMain
            // 
            this.gbOrdersMain.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gbOrdersMain.BackgroundImageEnabled = false;
            this.gbOrdersMain.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gbOrdersMain.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gbOrdersMain.Controls.Add(this.panel1);
            this.gbOrdersMain.Controls.Add(this.hlpOrdersCancel);
            this.gbOrdersMain.Controls.Add(this.hlpOrdersUntouched);
            this.gbOrdersMain.Controls.Add(this.lblMainSelection);
            this.gbOrdersMain.Controls.Add(this.lblOptionalDataExpiration);
            this.gbOrdersMain.Controls.Add(this.lblUntouched);
            this.gbOrdersMain.Controls.Add(this.lblAfterCancel);
            this.gbOrdersMain.Controls.Add(this.cbMainDataType);
            this.gbOrdersMain.Controls.Add(this.cbOptionalExpirationUnit);
            this.gbOrdersMain.Controls.Add(this.cbUntouchedExpirationUnit);
            this.gbOrdersMain.Controls.Add(this.cbCancelExpirationUnit);
            this.gbOrdersMain.Controls.Add(this.cbOnDeliveryExpirationUnit);
            this.gbOrdersMain.Controls.Add(this.cbNoGuarantyExpirationUnit);
            this.gbOrdersMain.Controls.Add(this.cbGuarantyExpirationUnit);
            this.gbOrdersMain.Controls.Add(this.numOptionalExpiration);
            this.gbOrdersMain.Controls.Add(this.cbArchiveExpirationUnit);
            this.gbOrdersMain.Controls.Add(this.numUntouchedExpiration);
            this.gbOrdersMain.Controls.Add(this.numCancelExpiration);
            this.gbOrdersMain.Controls.Add(this.numOnDelivery);
            this.gbOrdersMain.Controls.Add(this.numNoGuarantyExpiration);
            this.gbOrdersMain.Controls.Add(this.numGuarantyExpiration);
            this.gbOrdersMain.Controls.Add(this.numArchiveExpiration);
            this.gbOrdersMain.Controls.Add(this.chkArchiveOrders);
            this.gbOrdersMain.Controls.Add(this.gpOrdersTitle);
            this.gbOrdersMain.Controls.Add(this.pnlRegOrders);
            this.gbOrdersMain.Controls.Add(this.lblMainDescription);
            this.gbOrdersMain.Controls.Add(this.gpRegOrdersTitle);
            this.gbOrdersMain.Controls.Add(this.gpMainOptionalData);
            this.gbOrdersMain.Controls.Add(this.gpOnExecuted);
            this.gbOrdersMain.Controls.Add(this.gpOrdersArchive);
            this.gbOrdersMain.DoubleBufferedEnabled = true;
            this.gbOrdersMain.DrawBottomLine = true;
            this.gbOrdersMain.DrawGradient = false;
            this.gbOrdersMain.DrawLeftLine = true;
            this.gbOrdersMain.DrawRightLine = true;
            this.gbOrdersMain.DrawTopLine = false;
            this.gbOrdersMain.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gbOrdersMain.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gbOrdersMain.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gbOrdersMain.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gbOrdersMain.GradientAngle = 90F;
            this.gbOrdersMain.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbOrdersMain.Image = null;
            this.gbOrdersMain.ImageXPos = 4;
            this.gbOrdersMain.ImageYPos = 3;
            this.gbOrdersMain.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gbOrdersMain.Location = new System.Drawing.Point(21, 88);
            this.gbOrdersMain.Margin = new System.Windows.Forms.Padding(0);
            this.gbOrdersMain.Name = "gbOrdersMain";
            this.gbOrdersMain.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gbOrdersMain.Resizable = false;
            this.gbOrdersMain.Size = new System.Drawing.Size(617, 468);
            this.gbOrdersMain.TabIndex = 6;
            this.gbOrdersMain.Text = " ";
            this.gbOrdersMain.TextMargin = new System.Windows.Forms.Padding(0);
            this.gbOrdersMain.ThemesEnabled = false;
            this.gbOrdersMain.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblOnDelivery);
            this.panel1.Controls.Add(this.rbNoGuaranty);
            this.panel1.Controls.Add(this.rbGuaranty);
            this.panel1.Location = new System.Drawing.Point(18, 120);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(204, 72);
            this.panel1.TabIndex = 30;
            // 
            // lblOnDelivery
            // 
            this.lblOnDelivery.AutoSize = true;
            this.lblOnDelivery.Location = new System.Drawing.Point(27, 53);
            this.lblOnDelivery.Name = "lblOnDelivery";
            this.lblOnDelivery.Size = new System.Drawing.Size(94, 13);
            this.lblOnDelivery.TabIndex = 27;
            this.lblOnDelivery.Text = "po doručení již jen";
            // 
            // rbNoGuaranty
            // 
            this.rbNoGuaranty.AutoSize = true;
            this.rbNoGuaranty.Location = new System.Drawing.Point(8, 28);
            this.rbNoGuaranty.Name = "rbNoGuaranty";
            this.rbNoGuaranty.Size = new System.Drawing.Size(77, 17);
            this.rbNoGuaranty.TabIndex = 26;
            this.rbNoGuaranty.TabStop = true;
            this.rbNoGuaranty.Text = "držet již jen";
            this.rbNoGuaranty.UseVisualStyleBackColor = true;
            this.rbNoGuaranty.CheckedChanged += new System.EventHandler(this.rbGuaranty_CheckedChanged);
            // 
            // rbGuaranty
            // 
            this.rbGuaranty.AutoSize = true;
            this.rbGuaranty.Location = new System.Drawing.Point(8, 5);
            this.rbGuaranty.Name = "rbGuaranty";
            this.rbGuaranty.Size = new System.Drawing.Size(136, 17);
            this.rbGuaranty.TabIndex = 26;
            this.rbGuaranty.TabStop = true;
            this.rbGuaranty.Text = "držet po dobu záruky  +";
            this.rbGuaranty.UseVisualStyleBackColor = true;
            this.rbGuaranty.CheckedChanged += new System.EventHandler(this.rbGuaranty_CheckedChanged);
            // 
            // hlpOrdersCancel
            // 
            this.hlpOrdersCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpOrdersCancel.Image = ((System.Drawing.Image)(resources.GetObject("hlpOrdersCancel.Image")));
            this.hlpOrdersCancel.Location = new System.Drawing.Point(450, 212);
            this.hlpOrdersCancel.Margin = new System.Windows.Forms.Padding(0);
            this.hlpOrdersCancel.Name = "hlpOrdersCancel";
            this.hlpOrdersCancel.Size = new System.Drawing.Size(14, 14);
            this.hlpOrdersCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpOrdersCancel.TabIndex = 28;
            this.hlpOrdersCancel.TabStop = false;
            this.hlpOrdersCancel.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpOrdersCancel.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpOrdersCancel.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // hlpOrdersUntouched
            // 
            this.hlpOrdersUntouched.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpOrdersUntouched.Image = ((System.Drawing.Image)(resources.GetObject("hlpOrdersUntouched.Image")));
            this.hlpOrdersUntouched.Location = new System.Drawing.Point(450, 238);
            this.hlpOrdersUntouched.Margin = new System.Windows.Forms.Padding(0);
            this.hlpOrdersUntouched.Name = "hlpOrdersUntouched";
            this.hlpOrdersUntouched.Size = new System.Drawing.Size(14, 14);
            this.hlpOrdersUntouched.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpOrdersUntouched.TabIndex = 28;
            this.hlpOrdersUntouched.TabStop = false;
            this.hlpOrdersUntouched.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpOrdersUntouched.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpOrdersUntouched.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // lblMainSelection
            // 
            this.lblMainSelection.AutoSize = true;
            this.lblMainSelection.Location = new System.Drawing.Point(23, 302);
            this.lblMainSelection.Name = "lblMainSelection";
            this.lblMainSelection.Size = new System.Drawing.Size(120, 13);
            this.lblMainSelection.TabIndex = 25;
            this.lblMainSelection.Text = "Za základní považovat:";
            // 
            // lblOptionalDataExpiration
            // 
            this.lblOptionalDataExpiration.AutoSize = true;
            this.lblOptionalDataExpiration.Location = new System.Drawing.Point(23, 329);
            this.lblOptionalDataExpiration.Name = "lblOptionalDataExpiration";
            this.lblOptionalDataExpiration.Size = new System.Drawing.Size(215, 13);
            this.lblOptionalDataExpiration.TabIndex = 25;
            this.lblOptionalDataExpiration.Text = "Doplňkové údaje držet po vyřízení či stornu";
            // 
            // lblUntouched
            // 
            this.lblUntouched.AutoSize = true;
            this.lblUntouched.Location = new System.Drawing.Point(15, 239);
            this.lblUntouched.Name = "lblUntouched";
            this.lblUntouched.Size = new System.Drawing.Size(185, 13);
            this.lblUntouched.TabIndex = 25;
            this.lblUntouched.Text = "U odložených obj. držet max. po dobu";
            // 
            // lblAfterCancel
            // 
            this.lblAfterCancel.AutoSize = true;
            this.lblAfterCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblAfterCancel.Location = new System.Drawing.Point(15, 214);
            this.lblAfterCancel.Name = "lblAfterCancel";
            this.lblAfterCancel.Size = new System.Drawing.Size(124, 13);
            this.lblAfterCancel.TabIndex = 25;
            this.lblAfterCancel.Text = "Po stornu držet ještě";
            // 
            // cbMainDataType
            // 
            this.cbMainDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMainDataType.FormattingEnabled = true;
            this.cbMainDataType.Items.AddRange(new object[] {
            "ALL",
            "REQUIRED",
            "SELECTED"});
            this.cbMainDataType.Location = new System.Drawing.Point(266, 299);
            this.cbMainDataType.Name = "cbMainDataType";
            this.cbMainDataType.Size = new System.Drawing.Size(178, 21);
            this.cbMainDataType.TabIndex = 24;
            // 
            // cbOptionalExpirationUnit
            // 
            this.cbOptionalExpirationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOptionalExpirationUnit.FormattingEnabled = true;
            this.cbOptionalExpirationUnit.Location = new System.Drawing.Point(365, 326);
            this.cbOptionalExpirationUnit.Name = "cbOptionalExpirationUnit";
            this.cbOptionalExpirationUnit.Size = new System.Drawing.Size(79, 21);
            this.cbOptionalExpirationUnit.TabIndex = 24;
            this.cbOptionalExpirationUnit.SelectedIndexChanged += new System.EventHandler(this.cbArchiveExpirationUnit_SelectedIndexChanged);
            this.cbOptionalExpirationUnit.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbArchiveExpirationUnit_Format);
            // 
            // cbUntouchedExpirationUnit
            // 
            this.cbUntouchedExpirationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUntouchedExpirationUnit.FormattingEnabled = true;
            this.cbUntouchedExpirationUnit.Location = new System.Drawing.Point(365, 236);
            this.cbUntouchedExpirationUnit.Name = "cbUntouchedExpirationUnit";
            this.cbUntouchedExpirationUnit.Size = new System.Drawing.Size(79, 21);
            this.cbUntouchedExpirationUnit.TabIndex = 24;
            this.cbUntouchedExpirationUnit.SelectedIndexChanged += new System.EventHandler(this.cbArchiveExpirationUnit_SelectedIndexChanged);
            this.cbUntouchedExpirationUnit.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbArchiveExpirationUnit_Format);
            // 
            // cbCancelExpirationUnit
            // 
            this.cbCancelExpirationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCancelExpirationUnit.FormattingEnabled = true;
            this.cbCancelExpirationUnit.Location = new System.Drawing.Point(365, 211);
            this.cbCancelExpirationUnit.Name = "cbCancelExpirationUnit";
            this.cbCancelExpirationUnit.Size = new System.Drawing.Size(79, 21);
            this.cbCancelExpirationUnit.TabIndex = 24;
            this.cbCancelExpirationUnit.SelectedIndexChanged += new System.EventHandler(this.cbArchiveExpirationUnit_SelectedIndexChanged);
            this.cbCancelExpirationUnit.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbArchiveExpirationUnit_Format);
            // 
            // cbOnDeliveryExpirationUnit
            // 
            this.cbOnDeliveryExpirationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOnDeliveryExpirationUnit.FormattingEnabled = true;
            this.cbOnDeliveryExpirationUnit.Location = new System.Drawing.Point(365, 167);
            this.cbOnDeliveryExpirationUnit.Name = "cbOnDeliveryExpirationUnit";
            this.cbOnDeliveryExpirationUnit.Size = new System.Drawing.Size(79, 21);
            this.cbOnDeliveryExpirationUnit.TabIndex = 24;
            this.cbOnDeliveryExpirationUnit.SelectedIndexChanged += new System.EventHandler(this.cbArchiveExpirationUnit_SelectedIndexChanged);
            this.cbOnDeliveryExpirationUnit.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbArchiveExpirationUnit_Format);
            // 
            // cbNoGuarantyExpirationUnit
            // 
            this.cbNoGuarantyExpirationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNoGuarantyExpirationUnit.FormattingEnabled = true;
            this.cbNoGuarantyExpirationUnit.Location = new System.Drawing.Point(365, 144);
            this.cbNoGuarantyExpirationUnit.Name = "cbNoGuarantyExpirationUnit";
            this.cbNoGuarantyExpirationUnit.Size = new System.Drawing.Size(79, 21);
            this.cbNoGuarantyExpirationUnit.TabIndex = 24;
            this.cbNoGuarantyExpirationUnit.SelectedIndexChanged += new System.EventHandler(this.cbArchiveExpirationUnit_SelectedIndexChanged);
            this.cbNoGuarantyExpirationUnit.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbArchiveExpirationUnit_Format);
            // 
            // cbGuarantyExpirationUnit
            // 
            this.cbGuarantyExpirationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGuarantyExpirationUnit.FormattingEnabled = true;
            this.cbGuarantyExpirationUnit.Location = new System.Drawing.Point(365, 121);
            this.cbGuarantyExpirationUnit.Name = "cbGuarantyExpirationUnit";
            this.cbGuarantyExpirationUnit.Size = new System.Drawing.Size(79, 21);
            this.cbGuarantyExpirationUnit.TabIndex = 24;
            this.cbGuarantyExpirationUnit.SelectedIndexChanged += new System.EventHandler(this.cbArchiveExpirationUnit_SelectedIndexChanged);
            this.cbGuarantyExpirationUnit.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbArchiveExpirationUnit_Format);
            // 
            // numOptionalExpiration
            // 
            this.numOptionalExpiration.Location = new System.Drawing.Point(266, 327);
            this.numOptionalExpiration.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numOptionalExpiration.Name = "numOptionalExpiration";
            this.numOptionalExpiration.SelectAllOnFocus = false;
            this.numOptionalExpiration.Size = new System.Drawing.Size(93, 20);
            this.numOptionalExpiration.TabIndex = 23;
            this.numOptionalExpiration.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numOptionalExpiration.ValueChanged += new System.EventHandler(this.numArchiveExpiration_ValueChanged);
            // 
            // cbArchiveExpirationUnit
            // 
            this.cbArchiveExpirationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbArchiveExpirationUnit.FormattingEnabled = true;
            this.cbArchiveExpirationUnit.Location = new System.Drawing.Point(365, 57);
            this.cbArchiveExpirationUnit.Name = "cbArchiveExpirationUnit";
            this.cbArchiveExpirationUnit.Size = new System.Drawing.Size(79, 21);
            this.cbArchiveExpirationUnit.TabIndex = 24;
            this.cbArchiveExpirationUnit.SelectedIndexChanged += new System.EventHandler(this.cbArchiveExpirationUnit_SelectedIndexChanged);
            this.cbArchiveExpirationUnit.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbArchiveExpirationUnit_Format);
            // 
            // numUntouchedExpiration
            // 
            this.numUntouchedExpiration.Location = new System.Drawing.Point(266, 237);
            this.numUntouchedExpiration.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numUntouchedExpiration.Name = "numUntouchedExpiration";
            this.numUntouchedExpiration.SelectAllOnFocus = false;
            this.numUntouchedExpiration.Size = new System.Drawing.Size(93, 20);
            this.numUntouchedExpiration.TabIndex = 23;
            this.numUntouchedExpiration.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numUntouchedExpiration.ValueChanged += new System.EventHandler(this.numArchiveExpiration_ValueChanged);
            // 
            // numCancelExpiration
            // 
            this.numCancelExpiration.Location = new System.Drawing.Point(266, 212);
            this.numCancelExpiration.Name = "numCancelExpiration";
            this.numCancelExpiration.SelectAllOnFocus = false;
            this.numCancelExpiration.Size = new System.Drawing.Size(93, 20);
            this.numCancelExpiration.TabIndex = 23;
            this.numCancelExpiration.ValueChanged += new System.EventHandler(this.numArchiveExpiration_ValueChanged);
            // 
            // numOnDelivery
            // 
            this.numOnDelivery.Location = new System.Drawing.Point(266, 168);
            this.numOnDelivery.Name = "numOnDelivery";
            this.numOnDelivery.SelectAllOnFocus = false;
            this.numOnDelivery.Size = new System.Drawing.Size(93, 20);
            this.numOnDelivery.TabIndex = 23;
            this.numOnDelivery.ValueChanged += new System.EventHandler(this.numArchiveExpiration_ValueChanged);
            // 
            // numNoGuarantyExpiration
            // 
            this.numNoGuarantyExpiration.Location = new System.Drawing.Point(266, 145);
            this.numNoGuarantyExpiration.Name = "numNoGuarantyExpiration";
            this.numNoGuarantyExpiration.SelectAllOnFocus = false;
            this.numNoGuarantyExpiration.Size = new System.Drawing.Size(93, 20);
            this.numNoGuarantyExpiration.TabIndex = 23;
            this.numNoGuarantyExpiration.ValueChanged += new System.EventHandler(this.numArchiveExpiration_ValueChanged);
            // 
            // numGuarantyExpiration
            // 
            this.numGuarantyExpiration.Location = new System.Drawing.Point(266, 122);
            this.numGuarantyExpiration.Name = "numGuarantyExpiration";
            this.numGuarantyExpiration.SelectAllOnFocus = false;
            this.numGuarantyExpiration.Size = new System.Drawing.Size(93, 20);
            this.numGuarantyExpiration.TabIndex = 23;
            this.numGuarantyExpiration.ValueChanged += new System.EventHandler(this.numArchiveExpiration_ValueChanged);
            // 
            // numArchiveExpiration
            // 
            this.numArchiveExpiration.Location = new System.Drawing.Point(266, 58);
            this.numArchiveExpiration.Name = "numArchiveExpiration";
            this.numArchiveExpiration.SelectAllOnFocus = false;
            this.numArchiveExpiration.Size = new System.Drawing.Size(93, 20);
            this.numArchiveExpiration.TabIndex = 23;
            this.numArchiveExpiration.ValueChanged += new System.EventHandler(this.numArchiveExpiration_ValueChanged);
            // 
            // chkArchiveOrders
            // 
            this.chkArchiveOrders.AutoSize = true;
            this.chkArchiveOrders.Location = new System.Drawing.Point(18, 61);
            this.chkArchiveOrders.Name = "chkArchiveOrders";
            this.chkArchiveOrders.Size = new System.Drawing.Size(241, 17);
            this.chkArchiveOrders.TabIndex = 1;
            this.chkArchiveOrders.Text = "Hlavní os. údaje uchovat po dobu archivace:";
            this.chkArchiveOrders.UseVisualStyleBackColor = true;
            this.chkArchiveOrders.CheckedChanged += new System.EventHandler(this.chkArchiveOrders_CheckedChanged);
            // 
            // gpOrdersTitle
            // 
            this.gpOrdersTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpOrdersTitle.BackgroundImageEnabled = false;
            this.gpOrdersTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpOrdersTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpOrdersTitle.Controls.Add(this.hlpSelectToPresnt);
            this.gpOrdersTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpOrdersTitle.DoubleBufferedEnabled = true;
            this.gpOrdersTitle.DrawBottomLine = true;
            this.gpOrdersTitle.DrawGradient = true;
            this.gpOrdersTitle.DrawLeftLine = true;
            this.gpOrdersTitle.DrawRightLine = false;
            this.gpOrdersTitle.DrawTopLine = false;
            this.gpOrdersTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpOrdersTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpOrdersTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpOrdersTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpOrdersTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpOrdersTitle.GradientAngle = 0F;
            this.gpOrdersTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpOrdersTitle.Image = null;
            this.gpOrdersTitle.ImageXPos = 1;
            this.gpOrdersTitle.ImageYPos = 0;
            this.gpOrdersTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpOrdersTitle.Location = new System.Drawing.Point(0, 1);
            this.gpOrdersTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpOrdersTitle.Name = "gpOrdersTitle";
            this.gpOrdersTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpOrdersTitle.Resizable = false;
            this.gpOrdersTitle.Size = new System.Drawing.Size(617, 16);
            this.gpOrdersTitle.TabIndex = 15;
            this.gpOrdersTitle.Text = "Uchování osobních údajů v objednávkách";
            this.gpOrdersTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpOrdersTitle.ThemesEnabled = false;
            this.gpOrdersTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpSelectToPresnt
            // 
            this.hlpSelectToPresnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpSelectToPresnt.Image = ((System.Drawing.Image)(resources.GetObject("hlpSelectToPresnt.Image")));
            this.hlpSelectToPresnt.Location = new System.Drawing.Point(602, 1);
            this.hlpSelectToPresnt.Margin = new System.Windows.Forms.Padding(0);
            this.hlpSelectToPresnt.Name = "hlpSelectToPresnt";
            this.hlpSelectToPresnt.Size = new System.Drawing.Size(14, 14);
            this.hlpSelectToPresnt.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpSelectToPresnt.TabIndex = 13;
            this.hlpSelectToPresnt.TabStop = false;
            this.hlpSelectToPresnt.Visible = false;
            // 
            // pnlRegOrders
            // 
            this.pnlRegOrders.Controls.Add(this.rbRegExpires);
            this.pnlRegOrders.Controls.Add(this.rbRegHold);
            this.pnlRegOrders.Controls.Add(this.cbRegExpirationUnit);
            this.pnlRegOrders.Controls.Add(this.numRegExpiration);
            this.pnlRegOrders.Controls.Add(this.lblRegAfterRevocation);
            this.pnlRegOrders.Location = new System.Drawing.Point(11, 378);
            this.pnlRegOrders.Name = "pnlRegOrders";
            this.pnlRegOrders.Size = new System.Drawing.Size(571, 66);
            this.pnlRegOrders.TabIndex = 31;
            // 
            // rbRegExpires
            // 
            this.rbRegExpires.AutoSize = true;
            this.rbRegExpires.Location = new System.Drawing.Point(15, 28);
            this.rbRegExpires.Name = "rbRegExpires";
            this.rbRegExpires.Size = new System.Drawing.Size(121, 17);
            this.rbRegExpires.TabIndex = 26;
            this.rbRegExpires.TabStop = true;
            this.rbRegExpires.Text = "odstranit po uplynutí";
            this.rbRegExpires.UseVisualStyleBackColor = true;
            this.rbRegExpires.CheckedChanged += new System.EventHandler(this.chkArchiveOrders_CheckedChanged);
            // 
            // rbRegHold
            // 
            this.rbRegHold.AutoSize = true;
            this.rbRegHold.Location = new System.Drawing.Point(15, 5);
            this.rbRegHold.Name = "rbRegHold";
            this.rbRegHold.Size = new System.Drawing.Size(228, 17);
            this.rbRegHold.TabIndex = 26;
            this.rbRegHold.TabStop = true;
            this.rbRegHold.Text = "nemazat žádné, dokud je souhlas uživatele";
            this.rbRegHold.UseVisualStyleBackColor = true;
            this.rbRegHold.CheckedChanged += new System.EventHandler(this.chkArchiveOrders_CheckedChanged);
            // 
            // cbRegExpirationUnit
            // 
            this.cbRegExpirationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRegExpirationUnit.FormattingEnabled = true;
            this.cbRegExpirationUnit.Location = new System.Drawing.Point(354, 24);
            this.cbRegExpirationUnit.Name = "cbRegExpirationUnit";
            this.cbRegExpirationUnit.Size = new System.Drawing.Size(79, 21);
            this.cbRegExpirationUnit.TabIndex = 24;
            this.cbRegExpirationUnit.SelectedIndexChanged += new System.EventHandler(this.cbArchiveExpirationUnit_SelectedIndexChanged);
            this.cbRegExpirationUnit.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbArchiveExpirationUnit_Format);
            // 
            // numRegExpiration
            // 
            this.numRegExpiration.Location = new System.Drawing.Point(255, 25);
            this.numRegExpiration.Name = "numRegExpiration";
            this.numRegExpiration.SelectAllOnFocus = false;
            this.numRegExpiration.Size = new System.Drawing.Size(93, 20);
            this.numRegExpiration.TabIndex = 23;
            this.numRegExpiration.ValueChanged += new System.EventHandler(this.numArchiveExpiration_ValueChanged);
            // 
            // lblRegAfterRevocation
            // 
            this.lblRegAfterRevocation.AutoSize = true;
            this.lblRegAfterRevocation.Location = new System.Drawing.Point(32, 48);
            this.lblRegAfterRevocation.Name = "lblRegAfterRevocation";
            this.lblRegAfterRevocation.Size = new System.Drawing.Size(136, 13);
            this.lblRegAfterRevocation.TabIndex = 27;
            this.lblRegAfterRevocation.Text = "nebo při odvolání souhlasu";
            // 
            // lblMainDescription
            // 
            this.lblMainDescription.Location = new System.Drawing.Point(182, 324);
            this.lblMainDescription.Name = "lblMainDescription";
            this.lblMainDescription.Size = new System.Drawing.Size(371, 19);
            this.lblMainDescription.TabIndex = 25;
            // 
            // gpRegOrdersTitle
            // 
            this.gpRegOrdersTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpRegOrdersTitle.BackgroundImageEnabled = false;
            this.gpRegOrdersTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpRegOrdersTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpRegOrdersTitle.Controls.Add(this.hlpOrdersReg);
            this.gpRegOrdersTitle.DoubleBufferedEnabled = true;
            this.gpRegOrdersTitle.DrawBottomLine = true;
            this.gpRegOrdersTitle.DrawGradient = true;
            this.gpRegOrdersTitle.DrawLeftLine = true;
            this.gpRegOrdersTitle.DrawRightLine = false;
            this.gpRegOrdersTitle.DrawTopLine = false;
            this.gpRegOrdersTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpRegOrdersTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpRegOrdersTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpRegOrdersTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpRegOrdersTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpRegOrdersTitle.GradientAngle = 0F;
            this.gpRegOrdersTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpRegOrdersTitle.Image = null;
            this.gpRegOrdersTitle.ImageXPos = 4;
            this.gpRegOrdersTitle.ImageYPos = 3;
            this.gpRegOrdersTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpRegOrdersTitle.Location = new System.Drawing.Point(11, 360);
            this.gpRegOrdersTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpRegOrdersTitle.Name = "gpRegOrdersTitle";
            this.gpRegOrdersTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpRegOrdersTitle.Resizable = false;
            this.gpRegOrdersTitle.Size = new System.Drawing.Size(512, 16);
            this.gpRegOrdersTitle.TabIndex = 32;
            this.gpRegOrdersTitle.Text = "V objednávkách registrovaných zákazníků:";
            this.gpRegOrdersTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpRegOrdersTitle.ThemesEnabled = false;
            this.gpRegOrdersTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpOrdersReg
            // 
            this.hlpOrdersReg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpOrdersReg.Image = ((System.Drawing.Image)(resources.GetObject("hlpOrdersReg.Image")));
            this.hlpOrdersReg.Location = new System.Drawing.Point(497, 1);
            this.hlpOrdersReg.Margin = new System.Windows.Forms.Padding(0);
            this.hlpOrdersReg.Name = "hlpOrdersReg";
            this.hlpOrdersReg.Size = new System.Drawing.Size(14, 14);
            this.hlpOrdersReg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpOrdersReg.TabIndex = 13;
            this.hlpOrdersReg.TabStop = false;
            this.hlpOrdersReg.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpOrdersReg.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpOrdersReg.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // gpMainOptionalData
            // 
            this.gpMainOptionalData.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpMainOptionalData.BackgroundImageEnabled = false;
            this.gpMainOptionalData.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpMainOptionalData.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpMainOptionalData.Controls.Add(this.hlpOrdersMainAux);
            this.gpMainOptionalData.DoubleBufferedEnabled = true;
            this.gpMainOptionalData.DrawBottomLine = true;
            this.gpMainOptionalData.DrawGradient = true;
            this.gpMainOptionalData.DrawLeftLine = true;
            this.gpMainOptionalData.DrawRightLine = false;
            this.gpMainOptionalData.DrawTopLine = false;
            this.gpMainOptionalData.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpMainOptionalData.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpMainOptionalData.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpMainOptionalData.FrameRightColor = System.Drawing.Color.Gray;
            this.gpMainOptionalData.FrameTopColor = System.Drawing.Color.Gray;
            this.gpMainOptionalData.GradientAngle = 0F;
            this.gpMainOptionalData.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpMainOptionalData.Image = null;
            this.gpMainOptionalData.ImageXPos = 4;
            this.gpMainOptionalData.ImageYPos = 3;
            this.gpMainOptionalData.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpMainOptionalData.Location = new System.Drawing.Point(10, 278);
            this.gpMainOptionalData.Margin = new System.Windows.Forms.Padding(1);
            this.gpMainOptionalData.Name = "gpMainOptionalData";
            this.gpMainOptionalData.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpMainOptionalData.Resizable = false;
            this.gpMainOptionalData.Size = new System.Drawing.Size(512, 16);
            this.gpMainOptionalData.TabIndex = 32;
            this.gpMainOptionalData.Text = "Základní / doplňkové údaje";
            this.gpMainOptionalData.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpMainOptionalData.ThemesEnabled = false;
            this.gpMainOptionalData.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpOrdersMainAux
            // 
            this.hlpOrdersMainAux.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpOrdersMainAux.Image = ((System.Drawing.Image)(resources.GetObject("hlpOrdersMainAux.Image")));
            this.hlpOrdersMainAux.Location = new System.Drawing.Point(497, 1);
            this.hlpOrdersMainAux.Margin = new System.Windows.Forms.Padding(0);
            this.hlpOrdersMainAux.Name = "hlpOrdersMainAux";
            this.hlpOrdersMainAux.Size = new System.Drawing.Size(14, 14);
            this.hlpOrdersMainAux.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpOrdersMainAux.TabIndex = 13;
            this.hlpOrdersMainAux.TabStop = false;
            this.hlpOrdersMainAux.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpOrdersMainAux.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpOrdersMainAux.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // gpOnExecuted
            // 
            this.gpOnExecuted.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpOnExecuted.BackgroundImageEnabled = false;
            this.gpOnExecuted.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpOnExecuted.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpOnExecuted.Controls.Add(this.hlpOrdersOnExecution);
            this.gpOnExecuted.DoubleBufferedEnabled = true;
            this.gpOnExecuted.DrawBottomLine = true;
            this.gpOnExecuted.DrawGradient = true;
            this.gpOnExecuted.DrawLeftLine = true;
            this.gpOnExecuted.DrawRightLine = false;
            this.gpOnExecuted.DrawTopLine = false;
            this.gpOnExecuted.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpOnExecuted.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpOnExecuted.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpOnExecuted.FrameRightColor = System.Drawing.Color.Gray;
            this.gpOnExecuted.FrameTopColor = System.Drawing.Color.Gray;
            this.gpOnExecuted.GradientAngle = 0F;
            this.gpOnExecuted.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpOnExecuted.Image = null;
            this.gpOnExecuted.ImageXPos = 4;
            this.gpOnExecuted.ImageYPos = 3;
            this.gpOnExecuted.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpOnExecuted.Location = new System.Drawing.Point(11, 100);
            this.gpOnExecuted.Margin = new System.Windows.Forms.Padding(1);
            this.gpOnExecuted.Name = "gpOnExecuted";
            this.gpOnExecuted.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpOnExecuted.Resizable = false;
            this.gpOnExecuted.Size = new System.Drawing.Size(512, 16);
            this.gpOnExecuted.TabIndex = 32;
            this.gpOnExecuted.Text = "Po úspěšném vyřízení";
            this.gpOnExecuted.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpOnExecuted.ThemesEnabled = false;
            this.gpOnExecuted.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpOrdersOnExecution
            // 
            this.hlpOrdersOnExecution.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpOrdersOnExecution.Image = ((System.Drawing.Image)(resources.GetObject("hlpOrdersOnExecution.Image")));
            this.hlpOrdersOnExecution.Location = new System.Drawing.Point(497, 1);
            this.hlpOrdersOnExecution.Margin = new System.Windows.Forms.Padding(0);
            this.hlpOrdersOnExecution.Name = "hlpOrdersOnExecution";
            this.hlpOrdersOnExecution.Size = new System.Drawing.Size(14, 14);
            this.hlpOrdersOnExecution.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpOrdersOnExecution.TabIndex = 13;
            this.hlpOrdersOnExecution.TabStop = false;
            this.hlpOrdersOnExecution.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpOrdersOnExecution.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpOrdersOnExecution.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // gpOrdersArchive
            // 
            this.gpOrdersArchive.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpOrdersArchive.BackgroundImageEnabled = false;
            this.gpOrdersArchive.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpOrdersArchive.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpOrdersArchive.Controls.Add(this.hlpOrdersArchive);
            this.gpOrdersArchive.DoubleBufferedEnabled = true;
            this.gpOrdersArchive.DrawBottomLine = true;
            this.gpOrdersArchive.DrawGradient = true;
            this.gpOrdersArchive.DrawLeftLine = true;
            this.gpOrdersArchive.DrawRightLine = false;
            this.gpOrdersArchive.DrawTopLine = false;
            this.gpOrdersArchive.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpOrdersArchive.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpOrdersArchive.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpOrdersArchive.FrameRightColor = System.Drawing.Color.Gray;
            this.gpOrdersArchive.FrameTopColor = System.Drawing.Color.Gray;
            this.gpOrdersArchive.GradientAngle = 0F;
            this.gpOrdersArchive.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpOrdersArchive.Image = null;
            this.gpOrdersArchive.ImageXPos = 4;
            this.gpOrdersArchive.ImageYPos = 3;
            this.gpOrdersArchive.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpOrdersArchive.Location = new System.Drawing.Point(11, 36);
            this.gpOrdersArchive.Margin = new System.Windows.Forms.Padding(1);
            this.gpOrdersArchive.Name = "gpOrdersArchive";
            this.gpOrdersArchive.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpOrdersArchive.Resizable = false;
            this.gpOrdersArchive.Size = new System.Drawing.Size(512, 16);
            this.gpOrdersArchive.TabIndex = 32;
            this.gpOrdersArchive.Text = "Archivace objednávek";
            this.gpOrdersArchive.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpOrdersArchive.ThemesEnabled = false;
            this.gpOrdersArchive.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpOrdersArchive
            // 
            this.hlpOrdersArchive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpOrdersArchive.Image = ((System.Drawing.Image)(resources.GetObject("hlpOrdersArchive.Image")));
            this.hlpOrdersArchive.Location = new System.Drawing.Point(497, 1);
            this.hlpOrdersArchive.Margin = new System.Windows.Forms.Padding(0);
            this.hlpOrdersArchive.Name = "hlpOrdersArchive";
            this.hlpOrdersArchive.Size = new System.Drawing.Size(14, 14);
            this.hlpOrdersArchive.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpOrdersArchive.TabIndex = 13;
            this.hlpOrdersArchive.TabStop = false;
            this.hlpOrdersArchive.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpOrdersArchive.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpOrdersArchive.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // avGradientPanel1
            // 
            this.avGradientPanel1.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.avGradientPanel1.BackgroundImageEnabled = false;
            this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel1.Controls.Add(this.btnOrdersCancel);
            this.avGradientPanel1.Controls.Add(this.lblOrdersChangeStatus);
            this.avGradientPanel1.Controls.Add(this.btnOrdersReset);
            this.avGradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.avGradientPanel1.DoubleBufferedEnabled = true;
            this.avGradientPanel1.DrawBottomLine = false;
            this.avGradientPanel1.DrawGradient = true;
            this.avGradientPanel1.DrawLeftLine = false;
            this.avGradientPanel1.DrawRightLine = false;
            this.avGradientPanel1.DrawTopLine = false;
            this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.GradientAngle = -90F;
            this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel1.Image = null;
            this.avGradientPanel1.ImageXPos = 4;
            this.avGradientPanel1.ImageYPos = 3;
            this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.Location = new System.Drawing.Point(3, 3);
            this.avGradientPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.Name = "avGradientPanel1";
            this.avGradientPanel1.Resizable = false;
            this.avGradientPanel1.Size = new System.Drawing.Size(660, 33);
            this.avGradientPanel1.TabIndex = 39;
            this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.ThemesEnabled = true;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnOrdersCancel
            // 
            this.btnOrdersCancel.Location = new System.Drawing.Point(329, 5);
            this.btnOrdersCancel.Name = "btnOrdersCancel";
            this.btnOrdersCancel.Size = new System.Drawing.Size(114, 23);
            this.btnOrdersCancel.TabIndex = 38;
            this.btnOrdersCancel.Text = "Zrušit změny";
            this.btnOrdersCancel.UseVisualStyleBackColor = true;
            this.btnOrdersCancel.Click += new System.EventHandler(this.btnOrdersCancel_Click);
            // 
            // lblOrdersChangeStatus
            // 
            this.lblOrdersChangeStatus.AutoSize = true;
            this.lblOrdersChangeStatus.Location = new System.Drawing.Point(26, 10);
            this.lblOrdersChangeStatus.Name = "lblOrdersChangeStatus";
            this.lblOrdersChangeStatus.Size = new System.Drawing.Size(175, 13);
            this.lblOrdersChangeStatus.TabIndex = 25;
            this.lblOrdersChangeStatus.Text = "Nezměněno, v továrním nastavení.";
            // 
            // btnOrdersReset
            // 
            this.btnOrdersReset.Location = new System.Drawing.Point(449, 5);
            this.btnOrdersReset.Name = "btnOrdersReset";
            this.btnOrdersReset.Size = new System.Drawing.Size(205, 23);
            this.btnOrdersReset.TabIndex = 33;
            this.btnOrdersReset.Text = "Resetovat do továrního nastavení";
            this.btnOrdersReset.UseVisualStyleBackColor = true;
            this.btnOrdersReset.Click += new System.EventHandler(this.btnOrdersReset_Click);
            // 
            // infoPanel2
            // 
            this.infoPanel2.AutoHide = false;
            this.infoPanel2.BackgroundImageEnabled = true;
            this.infoPanel2.DefaultParagraphBottomMargin = 10F;
            this.infoPanel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoPanel2.HelpTopic = null;
            this.infoPanel2.LanguageManager = null;
            this.infoPanel2.Location = new System.Drawing.Point(663, 3);
            this.infoPanel2.Name = "infoPanel2";
            this.infoPanel2.Owner = null;
            this.infoPanel2.ResourceManager = null;
            this.infoPanel2.ShowButtonContainer = null;
            this.infoPanel2.Size = new System.Drawing.Size(227, 638);
            this.infoPanel2.TabIndex = 14;
            this.infoPanel2.TextLinkClicked += new System.EventHandler<System.Windows.Forms.LinkClickedEventArgs>(this.infoPanel_TextLinkClicked);
            // 
            // tpExistingAccounts
            // 
            this.tpExistingAccounts.Controls.Add(this.pnlLegAccountsDecision);
            this.tpExistingAccounts.Controls.Add(this.panel10);
            this.tpExistingAccounts.Controls.Add(this.rbLegAccountsByRules);
            this.tpExistingAccounts.Controls.Add(this.rbLegAccountsNoneConsentRequired);
            this.tpExistingAccounts.Controls.Add(this.rbLegAccountsAllConsentRequired);
            this.tpExistingAccounts.Controls.Add(this.panel7);
            this.tpExistingAccounts.Controls.Add(this.gpExistingRegSelection);
            this.tpExistingAccounts.Controls.Add(this.gpLegAccountStatus);
            this.tpExistingAccounts.Controls.Add(this.infoPanel3);
            this.tpExistingAccounts.Controls.Add(this.pnlLegAccountsByRules);
            this.tpExistingAccounts.Location = new System.Drawing.Point(4, 22);
            this.tpExistingAccounts.Name = "tpExistingAccounts";
            this.tpExistingAccounts.Padding = new System.Windows.Forms.Padding(3);
            this.tpExistingAccounts.Size = new System.Drawing.Size(893, 644);
            this.tpExistingAccounts.TabIndex = 1;
            this.tpExistingAccounts.Text = "Existující zákaznické účty";
            this.tpExistingAccounts.UseVisualStyleBackColor = true;
            // 
            // pnlLegAccountsDecision
            // 
            this.pnlLegAccountsDecision.BackColor = System.Drawing.SystemColors.Info;
            this.pnlLegAccountsDecision.Controls.Add(this.btnLegAccountsCancelNoLegacy);
            this.pnlLegAccountsDecision.Controls.Add(this.lblLegAccountsDecision);
            this.pnlLegAccountsDecision.Controls.Add(this.btnLegAccountsMakeDecision);
            this.pnlLegAccountsDecision.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLegAccountsDecision.Location = new System.Drawing.Point(3, 36);
            this.pnlLegAccountsDecision.Name = "pnlLegAccountsDecision";
            this.pnlLegAccountsDecision.Size = new System.Drawing.Size(660, 42);
            this.pnlLegAccountsDecision.TabIndex = 41;
            // 
            // btnLegAccountsCancelNoLegacy
            // 
            this.btnLegAccountsCancelNoLegacy.Location = new System.Drawing.Point(560, 9);
            this.btnLegAccountsCancelNoLegacy.Name = "btnLegAccountsCancelNoLegacy";
            this.btnLegAccountsCancelNoLegacy.Size = new System.Drawing.Size(75, 23);
            this.btnLegAccountsCancelNoLegacy.TabIndex = 41;
            this.btnLegAccountsCancelNoLegacy.Text = "Zrušit volbu";
            this.btnLegAccountsCancelNoLegacy.UseVisualStyleBackColor = true;
            this.btnLegAccountsCancelNoLegacy.Click += new System.EventHandler(this.btnLegAccountsCancelNoLegacy_Click);
            // 
            // lblLegAccountsDecision
            // 
            this.lblLegAccountsDecision.Location = new System.Drawing.Point(22, 8);
            this.lblLegAccountsDecision.Name = "lblLegAccountsDecision";
            this.lblLegAccountsDecision.Size = new System.Drawing.Size(509, 26);
            this.lblLegAccountsDecision.TabIndex = 0;
            this.lblLegAccountsDecision.Text = "Dříve existujícím zákazníkům budou přiřazeny důvody zpracování až po potvrzení nas" +
    "tavení.\r\nPro potvrzení nastavení pro dřívější zákazníky stiskněte tlačítko.";
            // 
            // btnLegAccountsMakeDecision
            // 
            this.btnLegAccountsMakeDecision.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLegAccountsMakeDecision.Location = new System.Drawing.Point(537, 9);
            this.btnLegAccountsMakeDecision.Name = "btnLegAccountsMakeDecision";
            this.btnLegAccountsMakeDecision.Size = new System.Drawing.Size(114, 23);
            this.btnLegAccountsMakeDecision.TabIndex = 39;
            this.btnLegAccountsMakeDecision.Text = "Potvrdit nastavení";
            this.btnLegAccountsMakeDecision.UseVisualStyleBackColor = true;
            this.btnLegAccountsMakeDecision.Click += new System.EventHandler(this.btnLegAccountsMakeDecision_Click);
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel10.Controls.Add(this.btnDropDown);
            this.panel10.Controls.Add(this.lblRulesList);
            this.panel10.Location = new System.Drawing.Point(44, 188);
            this.panel10.Name = "panel10";
            this.panel10.Padding = new System.Windows.Forms.Padding(4);
            this.panel10.Size = new System.Drawing.Size(610, 25);
            this.panel10.TabIndex = 35;
            // 
            // btnDropDown
            // 
            this.btnDropDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDropDown.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.arrow_down_8x8;
            this.btnDropDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDropDown.Location = new System.Drawing.Point(590, 4);
            this.btnDropDown.Name = "btnDropDown";
            this.btnDropDown.Size = new System.Drawing.Size(18, 18);
            this.btnDropDown.TabIndex = 36;
            this.btnDropDown.UseVisualStyleBackColor = true;
            this.btnDropDown.Click += new System.EventHandler(this.btnDropDown_Click);
            // 
            // lblRulesList
            // 
            this.lblRulesList.AutoHeight = false;
            this.lblRulesList.DefaultParagraphBottomMargin = 10F;
            this.lblRulesList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRulesList.FloatAroundRegions = null;
            this.lblRulesList.H1Color = System.Drawing.Color.Black;
            this.lblRulesList.H1Size = 14F;
            this.lblRulesList.HorizontalLineHeight = 10F;
            this.lblRulesList.Hovering = false;
            this.lblRulesList.ImageHoverColor = System.Drawing.Color.Blue;
            this.lblRulesList.ImageHoverEnabled = true;
            this.lblRulesList.ImageHoverPercent = 50F;
            this.lblRulesList.LeftIndent = 0;
            this.lblRulesList.Location = new System.Drawing.Point(4, 4);
            this.lblRulesList.Margin = new System.Windows.Forms.Padding(5);
            this.lblRulesList.Name = "lblRulesList";
            this.lblRulesList.ObjectsToFloatAround = null;
            this.lblRulesList.Owner = this;
            this.lblRulesList.ResourceManager = null;
            this.lblRulesList.Size = new System.Drawing.Size(602, 17);
            this.lblRulesList.TabIndex = 0;
            this.lblRulesList.WordBreakingEnabled = true;
            this.lblRulesList.Click += new System.EventHandler(this.lblRulesList_Click);
            // 
            // rbLegAccountsByRules
            // 
            this.rbLegAccountsByRules.AutoSize = true;
            this.rbLegAccountsByRules.Checked = true;
            this.rbLegAccountsByRules.Location = new System.Drawing.Point(31, 165);
            this.rbLegAccountsByRules.Name = "rbLegAccountsByRules";
            this.rbLegAccountsByRules.Size = new System.Drawing.Size(319, 17);
            this.rbLegAccountsByRules.TabIndex = 26;
            this.rbLegAccountsByRules.TabStop = true;
            this.rbLegAccountsByRules.Text = "u některých účtů nebude vyžadován nový souhlas s registrací";
            this.rbLegAccountsByRules.UseVisualStyleBackColor = true;
            this.rbLegAccountsByRules.CheckedChanged += new System.EventHandler(this.rbLegAccountsAllConsentRequired_CheckedChanged);
            // 
            // rbLegAccountsNoneConsentRequired
            // 
            this.rbLegAccountsNoneConsentRequired.AutoSize = true;
            this.rbLegAccountsNoneConsentRequired.Location = new System.Drawing.Point(30, 140);
            this.rbLegAccountsNoneConsentRequired.Name = "rbLegAccountsNoneConsentRequired";
            this.rbLegAccountsNoneConsentRequired.Size = new System.Drawing.Size(229, 17);
            this.rbLegAccountsNoneConsentRequired.TabIndex = 26;
            this.rbLegAccountsNoneConsentRequired.Text = "žádné nevyžadují nový souhlas s registrací";
            this.rbLegAccountsNoneConsentRequired.UseVisualStyleBackColor = true;
            this.rbLegAccountsNoneConsentRequired.CheckedChanged += new System.EventHandler(this.rbLegAccountsAllConsentRequired_CheckedChanged);
            // 
            // rbLegAccountsAllConsentRequired
            // 
            this.rbLegAccountsAllConsentRequired.AutoSize = true;
            this.rbLegAccountsAllConsentRequired.Location = new System.Drawing.Point(30, 115);
            this.rbLegAccountsAllConsentRequired.Name = "rbLegAccountsAllConsentRequired";
            this.rbLegAccountsAllConsentRequired.Size = new System.Drawing.Size(228, 17);
            this.rbLegAccountsAllConsentRequired.TabIndex = 26;
            this.rbLegAccountsAllConsentRequired.Text = "všechny vyžadují nový souhlas s registrací";
            this.rbLegAccountsAllConsentRequired.UseVisualStyleBackColor = true;
            this.rbLegAccountsAllConsentRequired.CheckedChanged += new System.EventHandler(this.rbLegAccountsAllConsentRequired_CheckedChanged);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.gpLegPublic);
            this.panel7.Controls.Add(this.panel8);
            this.panel7.Controls.Add(this.gpLegMarketing);
            this.panel7.Location = new System.Drawing.Point(20, 247);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(634, 156);
            this.panel7.TabIndex = 33;
            // 
            // gpLegPublic
            // 
            this.gpLegPublic.Controls.Add(this.lblLegPublic);
            this.gpLegPublic.Controls.Add(this.rbLegAccountsPublicNoConsentRequired);
            this.gpLegPublic.Controls.Add(this.rbLegAccountsPublicConsentRequiredForEndUser);
            this.gpLegPublic.Controls.Add(this.rbLegAccountsPublicAllConsentRequired);
            this.gpLegPublic.Location = new System.Drawing.Point(289, 20);
            this.gpLegPublic.Name = "gpLegPublic";
            this.gpLegPublic.Size = new System.Drawing.Size(277, 102);
            this.gpLegPublic.TabIndex = 35;
            // 
            // lblLegPublic
            // 
            this.lblLegPublic.AutoSize = true;
            this.lblLegPublic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLegPublic.Location = new System.Drawing.Point(0, 10);
            this.lblLegPublic.Name = "lblLegPublic";
            this.lblLegPublic.Size = new System.Drawing.Size(143, 13);
            this.lblLegPublic.TabIndex = 33;
            this.lblLegPublic.Text = "Souhlas se zveřejněním";
            // 
            // rbLegAccountsPublicNoConsentRequired
            // 
            this.rbLegAccountsPublicNoConsentRequired.AutoSize = true;
            this.rbLegAccountsPublicNoConsentRequired.Location = new System.Drawing.Point(5, 74);
            this.rbLegAccountsPublicNoConsentRequired.Name = "rbLegAccountsPublicNoConsentRequired";
            this.rbLegAccountsPublicNoConsentRequired.Size = new System.Drawing.Size(142, 17);
            this.rbLegAccountsPublicNoConsentRequired.TabIndex = 26;
            this.rbLegAccountsPublicNoConsentRequired.TabStop = true;
            this.rbLegAccountsPublicNoConsentRequired.Text = "nevyžadují nový souhlas";
            this.rbLegAccountsPublicNoConsentRequired.UseVisualStyleBackColor = true;
            this.rbLegAccountsPublicNoConsentRequired.CheckedChanged += new System.EventHandler(this.rbLegAccountsPublicAllConsentRequired_CheckedChanged);
            // 
            // rbLegAccountsPublicConsentRequiredForEndUser
            // 
            this.rbLegAccountsPublicConsentRequiredForEndUser.AutoSize = true;
            this.rbLegAccountsPublicConsentRequiredForEndUser.Location = new System.Drawing.Point(5, 51);
            this.rbLegAccountsPublicConsentRequiredForEndUser.Name = "rbLegAccountsPublicConsentRequiredForEndUser";
            this.rbLegAccountsPublicConsentRequiredForEndUser.Size = new System.Drawing.Size(236, 17);
            this.rbLegAccountsPublicConsentRequiredForEndUser.TabIndex = 26;
            this.rbLegAccountsPublicConsentRequiredForEndUser.TabStop = true;
            this.rbLegAccountsPublicConsentRequiredForEndUser.Text = "souhlas vyžádat jen u koncových zákazníků";
            this.rbLegAccountsPublicConsentRequiredForEndUser.UseVisualStyleBackColor = true;
            this.rbLegAccountsPublicConsentRequiredForEndUser.CheckedChanged += new System.EventHandler(this.rbLegAccountsPublicAllConsentRequired_CheckedChanged);
            // 
            // rbLegAccountsPublicAllConsentRequired
            // 
            this.rbLegAccountsPublicAllConsentRequired.AutoSize = true;
            this.rbLegAccountsPublicAllConsentRequired.Location = new System.Drawing.Point(5, 29);
            this.rbLegAccountsPublicAllConsentRequired.Name = "rbLegAccountsPublicAllConsentRequired";
            this.rbLegAccountsPublicAllConsentRequired.Size = new System.Drawing.Size(173, 17);
            this.rbLegAccountsPublicAllConsentRequired.TabIndex = 26;
            this.rbLegAccountsPublicAllConsentRequired.TabStop = true;
            this.rbLegAccountsPublicAllConsentRequired.Text = "všechny vyžadují nový souhlas";
            this.rbLegAccountsPublicAllConsentRequired.UseVisualStyleBackColor = true;
            this.rbLegAccountsPublicAllConsentRequired.CheckedChanged += new System.EventHandler(this.rbLegAccountsPublicAllConsentRequired_CheckedChanged);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.chkLegAccountsSendNewsConsentOnlyInactive);
            this.panel8.Controls.Add(this.lblLegSendNews);
            this.panel8.Controls.Add(this.rbLegAccountsSendNewsNoConsentRequired);
            this.panel8.Controls.Add(this.rbLegAccountsSendNewsConsentRequiredForEndUser);
            this.panel8.Controls.Add(this.rbLegAccountsSendNewsAllConsentRequired);
            this.panel8.Location = new System.Drawing.Point(18, 20);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(246, 119);
            this.panel8.TabIndex = 34;
            // 
            // chkLegAccountsSendNewsConsentOnlyInactive
            // 
            this.chkLegAccountsSendNewsConsentOnlyInactive.AutoSize = true;
            this.chkLegAccountsSendNewsConsentOnlyInactive.Location = new System.Drawing.Point(5, 100);
            this.chkLegAccountsSendNewsConsentOnlyInactive.Name = "chkLegAccountsSendNewsConsentOnlyInactive";
            this.chkLegAccountsSendNewsConsentOnlyInactive.Size = new System.Drawing.Size(235, 17);
            this.chkLegAccountsSendNewsConsentOnlyInactive.TabIndex = 34;
            this.chkLegAccountsSendNewsConsentOnlyInactive.Text = "Jen od zákazníků bez objednávky za 2 roky";
            this.chkLegAccountsSendNewsConsentOnlyInactive.UseVisualStyleBackColor = true;
            this.chkLegAccountsSendNewsConsentOnlyInactive.CheckedChanged += new System.EventHandler(this.chkLegAccountsSendNewsConsentOnlyInactive_CheckedChanged);
            // 
            // lblLegSendNews
            // 
            this.lblLegSendNews.AutoSize = true;
            this.lblLegSendNews.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLegSendNews.Location = new System.Drawing.Point(0, 10);
            this.lblLegSendNews.Name = "lblLegSendNews";
            this.lblLegSendNews.Size = new System.Drawing.Size(177, 13);
            this.lblLegSendNews.TabIndex = 33;
            this.lblLegSendNews.Text = "Souhlas se zasíláním novinek";
            // 
            // rbLegAccountsSendNewsNoConsentRequired
            // 
            this.rbLegAccountsSendNewsNoConsentRequired.AutoSize = true;
            this.rbLegAccountsSendNewsNoConsentRequired.Location = new System.Drawing.Point(5, 74);
            this.rbLegAccountsSendNewsNoConsentRequired.Name = "rbLegAccountsSendNewsNoConsentRequired";
            this.rbLegAccountsSendNewsNoConsentRequired.Size = new System.Drawing.Size(142, 17);
            this.rbLegAccountsSendNewsNoConsentRequired.TabIndex = 26;
            this.rbLegAccountsSendNewsNoConsentRequired.TabStop = true;
            this.rbLegAccountsSendNewsNoConsentRequired.Text = "nevyžadují nový souhlas";
            this.rbLegAccountsSendNewsNoConsentRequired.UseVisualStyleBackColor = true;
            this.rbLegAccountsSendNewsNoConsentRequired.CheckedChanged += new System.EventHandler(this.rbLegAccountsSendNewsAllConsentRequired_CheckedChanged);
            // 
            // rbLegAccountsSendNewsConsentRequiredForEndUser
            // 
            this.rbLegAccountsSendNewsConsentRequiredForEndUser.AutoSize = true;
            this.rbLegAccountsSendNewsConsentRequiredForEndUser.Location = new System.Drawing.Point(5, 51);
            this.rbLegAccountsSendNewsConsentRequiredForEndUser.Name = "rbLegAccountsSendNewsConsentRequiredForEndUser";
            this.rbLegAccountsSendNewsConsentRequiredForEndUser.Size = new System.Drawing.Size(236, 17);
            this.rbLegAccountsSendNewsConsentRequiredForEndUser.TabIndex = 26;
            this.rbLegAccountsSendNewsConsentRequiredForEndUser.TabStop = true;
            this.rbLegAccountsSendNewsConsentRequiredForEndUser.Text = "souhlas vyžádat jen u koncových zákazníků";
            this.rbLegAccountsSendNewsConsentRequiredForEndUser.UseVisualStyleBackColor = true;
            this.rbLegAccountsSendNewsConsentRequiredForEndUser.CheckedChanged += new System.EventHandler(this.rbLegAccountsSendNewsAllConsentRequired_CheckedChanged);
            // 
            // rbLegAccountsSendNewsAllConsentRequired
            // 
            this.rbLegAccountsSendNewsAllConsentRequired.AutoSize = true;
            this.rbLegAccountsSendNewsAllConsentRequired.Location = new System.Drawing.Point(5, 29);
            this.rbLegAccountsSendNewsAllConsentRequired.Name = "rbLegAccountsSendNewsAllConsentRequired";
            this.rbLegAccountsSendNewsAllConsentRequired.Size = new System.Drawing.Size(173, 17);
            this.rbLegAccountsSendNewsAllConsentRequired.TabIndex = 26;
            this.rbLegAccountsSendNewsAllConsentRequired.TabStop = true;
            this.rbLegAccountsSendNewsAllConsentRequired.Text = "všechny vyžadují nový souhlas";
            this.rbLegAccountsSendNewsAllConsentRequired.UseVisualStyleBackColor = true;
            this.rbLegAccountsSendNewsAllConsentRequired.CheckedChanged += new System.EventHandler(this.rbLegAccountsSendNewsAllConsentRequired_CheckedChanged);
            // 
            // gpLegMarketing
            // 
            this.gpLegMarketing.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpLegMarketing.BackgroundImageEnabled = false;
            this.gpLegMarketing.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpLegMarketing.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpLegMarketing.Controls.Add(this.hlpLegAccountsMarketing);
            this.gpLegMarketing.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpLegMarketing.DoubleBufferedEnabled = true;
            this.gpLegMarketing.DrawBottomLine = true;
            this.gpLegMarketing.DrawGradient = true;
            this.gpLegMarketing.DrawLeftLine = true;
            this.gpLegMarketing.DrawRightLine = false;
            this.gpLegMarketing.DrawTopLine = false;
            this.gpLegMarketing.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpLegMarketing.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpLegMarketing.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpLegMarketing.FrameRightColor = System.Drawing.Color.Gray;
            this.gpLegMarketing.FrameTopColor = System.Drawing.Color.Gray;
            this.gpLegMarketing.GradientAngle = 0F;
            this.gpLegMarketing.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpLegMarketing.Image = null;
            this.gpLegMarketing.ImageXPos = 4;
            this.gpLegMarketing.ImageYPos = 3;
            this.gpLegMarketing.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpLegMarketing.Location = new System.Drawing.Point(0, 0);
            this.gpLegMarketing.Margin = new System.Windows.Forms.Padding(1);
            this.gpLegMarketing.Name = "gpLegMarketing";
            this.gpLegMarketing.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpLegMarketing.Resizable = false;
            this.gpLegMarketing.Size = new System.Drawing.Size(634, 16);
            this.gpLegMarketing.TabIndex = 32;
            this.gpLegMarketing.Text = "Marketing";
            this.gpLegMarketing.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpLegMarketing.ThemesEnabled = false;
            this.gpLegMarketing.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpLegAccountsMarketing
            // 
            this.hlpLegAccountsMarketing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpLegAccountsMarketing.Image = ((System.Drawing.Image)(resources.GetObject("hlpLegAccountsMarketing.Image")));
            this.hlpLegAccountsMarketing.Location = new System.Drawing.Point(619, 1);
            this.hlpLegAccountsMarketing.Margin = new System.Windows.Forms.Padding(0);
            this.hlpLegAccountsMarketing.Name = "hlpLegAccountsMarketing";
            this.hlpLegAccountsMarketing.Size = new System.Drawing.Size(14, 14);
            this.hlpLegAccountsMarketing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpLegAccountsMarketing.TabIndex = 13;
            this.hlpLegAccountsMarketing.TabStop = false;
            this.hlpLegAccountsMarketing.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpLegAccountsMarketing.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpLegAccountsMarketing.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // gpExistingRegSelection
            // 
            this.gpExistingRegSelection.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpExistingRegSelection.BackgroundImageEnabled = false;
            this.gpExistingRegSelection.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpExistingRegSelection.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpExistingRegSelection.Controls.Add(this.hlpLegAccountsMode);
            this.gpExistingRegSelection.DoubleBufferedEnabled = true;
            this.gpExistingRegSelection.DrawBottomLine = true;
            this.gpExistingRegSelection.DrawGradient = true;
            this.gpExistingRegSelection.DrawLeftLine = true;
            this.gpExistingRegSelection.DrawRightLine = false;
            this.gpExistingRegSelection.DrawTopLine = false;
            this.gpExistingRegSelection.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpExistingRegSelection.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpExistingRegSelection.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpExistingRegSelection.FrameRightColor = System.Drawing.Color.Gray;
            this.gpExistingRegSelection.FrameTopColor = System.Drawing.Color.Gray;
            this.gpExistingRegSelection.GradientAngle = 0F;
            this.gpExistingRegSelection.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpExistingRegSelection.Image = null;
            this.gpExistingRegSelection.ImageXPos = 4;
            this.gpExistingRegSelection.ImageYPos = 3;
            this.gpExistingRegSelection.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpExistingRegSelection.Location = new System.Drawing.Point(20, 89);
            this.gpExistingRegSelection.Margin = new System.Windows.Forms.Padding(1);
            this.gpExistingRegSelection.Name = "gpExistingRegSelection";
            this.gpExistingRegSelection.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpExistingRegSelection.Resizable = false;
            this.gpExistingRegSelection.Size = new System.Drawing.Size(634, 16);
            this.gpExistingRegSelection.TabIndex = 34;
            this.gpExistingRegSelection.Text = "Registrace zákaznických účtů";
            this.gpExistingRegSelection.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpExistingRegSelection.ThemesEnabled = false;
            this.gpExistingRegSelection.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpLegAccountsMode
            // 
            this.hlpLegAccountsMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpLegAccountsMode.Image = ((System.Drawing.Image)(resources.GetObject("hlpLegAccountsMode.Image")));
            this.hlpLegAccountsMode.Location = new System.Drawing.Point(619, 1);
            this.hlpLegAccountsMode.Margin = new System.Windows.Forms.Padding(0);
            this.hlpLegAccountsMode.Name = "hlpLegAccountsMode";
            this.hlpLegAccountsMode.Size = new System.Drawing.Size(14, 14);
            this.hlpLegAccountsMode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpLegAccountsMode.TabIndex = 13;
            this.hlpLegAccountsMode.TabStop = false;
            this.hlpLegAccountsMode.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpLegAccountsMode.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpLegAccountsMode.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // gpLegAccountStatus
            // 
            this.gpLegAccountStatus.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpLegAccountStatus.BackgroundImageEnabled = false;
            this.gpLegAccountStatus.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gpLegAccountStatus.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gpLegAccountStatus.Controls.Add(this.lblLegAccountsChangeStatus);
            this.gpLegAccountStatus.Controls.Add(this.btnLegAccountsCancel);
            this.gpLegAccountStatus.Controls.Add(this.btnLegAccountsReset);
            this.gpLegAccountStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpLegAccountStatus.DoubleBufferedEnabled = true;
            this.gpLegAccountStatus.DrawBottomLine = false;
            this.gpLegAccountStatus.DrawGradient = true;
            this.gpLegAccountStatus.DrawLeftLine = false;
            this.gpLegAccountStatus.DrawRightLine = false;
            this.gpLegAccountStatus.DrawTopLine = false;
            this.gpLegAccountStatus.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpLegAccountStatus.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpLegAccountStatus.FrameRightColor = System.Drawing.Color.Gray;
            this.gpLegAccountStatus.FrameTopColor = System.Drawing.Color.Gray;
            this.gpLegAccountStatus.GradientAngle = -90F;
            this.gpLegAccountStatus.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpLegAccountStatus.Image = null;
            this.gpLegAccountStatus.ImageXPos = 4;
            this.gpLegAccountStatus.ImageYPos = 3;
            this.gpLegAccountStatus.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpLegAccountStatus.Location = new System.Drawing.Point(3, 3);
            this.gpLegAccountStatus.Margin = new System.Windows.Forms.Padding(0);
            this.gpLegAccountStatus.Name = "gpLegAccountStatus";
            this.gpLegAccountStatus.Resizable = false;
            this.gpLegAccountStatus.Size = new System.Drawing.Size(660, 33);
            this.gpLegAccountStatus.TabIndex = 40;
            this.gpLegAccountStatus.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpLegAccountStatus.ThemesEnabled = true;
            this.gpLegAccountStatus.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblLegAccountsChangeStatus
            // 
            this.lblLegAccountsChangeStatus.AutoSize = true;
            this.lblLegAccountsChangeStatus.Location = new System.Drawing.Point(26, 10);
            this.lblLegAccountsChangeStatus.Name = "lblLegAccountsChangeStatus";
            this.lblLegAccountsChangeStatus.Size = new System.Drawing.Size(175, 13);
            this.lblLegAccountsChangeStatus.TabIndex = 37;
            this.lblLegAccountsChangeStatus.Text = "Nezměněno, v továrním nastavení.";
            // 
            // btnLegAccountsCancel
            // 
            this.btnLegAccountsCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLegAccountsCancel.Location = new System.Drawing.Point(329, 5);
            this.btnLegAccountsCancel.Name = "btnLegAccountsCancel";
            this.btnLegAccountsCancel.Size = new System.Drawing.Size(114, 23);
            this.btnLegAccountsCancel.TabIndex = 39;
            this.btnLegAccountsCancel.Text = "Zrušit změny";
            this.btnLegAccountsCancel.UseVisualStyleBackColor = true;
            this.btnLegAccountsCancel.Click += new System.EventHandler(this.btnLegAccountsCancel_Click);
            // 
            // btnLegAccountsReset
            // 
            this.btnLegAccountsReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLegAccountsReset.Location = new System.Drawing.Point(449, 5);
            this.btnLegAccountsReset.Name = "btnLegAccountsReset";
            this.btnLegAccountsReset.Size = new System.Drawing.Size(205, 23);
            this.btnLegAccountsReset.TabIndex = 38;
            this.btnLegAccountsReset.Text = "Resetovat do továrního nastavení";
            this.btnLegAccountsReset.UseVisualStyleBackColor = true;
            this.btnLegAccountsReset.Click += new System.EventHandler(this.btnLegAccountsReset_Click);
            // 
            // infoPanel3
            // 
            this.infoPanel3.AutoHide = false;
            this.infoPanel3.BackgroundImageEnabled = true;
            this.infoPanel3.DefaultParagraphBottomMargin = 10F;
            this.infoPanel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoPanel3.HelpTopic = null;
            this.infoPanel3.LanguageManager = null;
            this.infoPanel3.Location = new System.Drawing.Point(663, 3);
            this.infoPanel3.Name = "infoPanel3";
            this.infoPanel3.Owner = null;
            this.infoPanel3.ResourceManager = null;
            this.infoPanel3.ShowButtonContainer = null;
            this.infoPanel3.Size = new System.Drawing.Size(227, 638);
            this.infoPanel3.TabIndex = 36;
            this.infoPanel3.TextLinkClicked += new System.EventHandler<System.Windows.Forms.LinkClickedEventArgs>(this.infoPanel_TextLinkClicked);
            // 
            // pnlLegAccountsByRules
            // 
            this.pnlLegAccountsByRules.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.pnlLegAccountsByRules.BackgroundImageEnabled = false;
            this.pnlLegAccountsByRules.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pnlLegAccountsByRules.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pnlLegAccountsByRules.Controls.Add(this.panel5);
            this.pnlLegAccountsByRules.Controls.Add(this.panel4);
            this.pnlLegAccountsByRules.Controls.Add(this.gpLegRulesTitle);
            this.pnlLegAccountsByRules.Controls.Add(this.panel6);
            this.pnlLegAccountsByRules.Controls.Add(this.panel2);
            this.pnlLegAccountsByRules.DoubleBufferedEnabled = true;
            this.pnlLegAccountsByRules.DrawBottomLine = true;
            this.pnlLegAccountsByRules.DrawGradient = false;
            this.pnlLegAccountsByRules.DrawLeftLine = true;
            this.pnlLegAccountsByRules.DrawRightLine = true;
            this.pnlLegAccountsByRules.DrawTopLine = false;
            this.pnlLegAccountsByRules.Enabled = false;
            this.pnlLegAccountsByRules.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.pnlLegAccountsByRules.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.pnlLegAccountsByRules.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.pnlLegAccountsByRules.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.pnlLegAccountsByRules.GradientAngle = 90F;
            this.pnlLegAccountsByRules.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.pnlLegAccountsByRules.Image = null;
            this.pnlLegAccountsByRules.ImageXPos = 4;
            this.pnlLegAccountsByRules.ImageYPos = 3;
            this.pnlLegAccountsByRules.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pnlLegAccountsByRules.Location = new System.Drawing.Point(44, 216);
            this.pnlLegAccountsByRules.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLegAccountsByRules.Name = "pnlLegAccountsByRules";
            this.pnlLegAccountsByRules.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.pnlLegAccountsByRules.Resizable = false;
            this.pnlLegAccountsByRules.Size = new System.Drawing.Size(610, 352);
            this.pnlLegAccountsByRules.TabIndex = 7;
            this.pnlLegAccountsByRules.Text = " ";
            this.pnlLegAccountsByRules.TextMargin = new System.Windows.Forms.Padding(0);
            this.pnlLegAccountsByRules.ThemesEnabled = false;
            this.pnlLegAccountsByRules.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.pnlLegAccountsByRules.Visible = false;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.chkLegAccountsFirm);
            this.panel5.Controls.Add(this.gpLegFirms);
            this.panel5.Location = new System.Drawing.Point(11, 100);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(570, 61);
            this.panel5.TabIndex = 33;
            // 
            // chkLegAccountsFirm
            // 
            this.chkLegAccountsFirm.AutoSize = true;
            this.chkLegAccountsFirm.Location = new System.Drawing.Point(12, 33);
            this.chkLegAccountsFirm.Name = "chkLegAccountsFirm";
            this.chkLegAccountsFirm.Size = new System.Drawing.Size(280, 17);
            this.chkLegAccountsFirm.TabIndex = 1;
            this.chkLegAccountsFirm.Text = "Firemní účty považovat za automaticky odsouhlasené";
            this.chkLegAccountsFirm.UseVisualStyleBackColor = true;
            this.chkLegAccountsFirm.CheckedChanged += new System.EventHandler(this.chkLegAccountsFirm_CheckedChanged);
            // 
            // gpLegFirms
            // 
            this.gpLegFirms.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpLegFirms.BackgroundImageEnabled = false;
            this.gpLegFirms.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpLegFirms.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpLegFirms.Controls.Add(this.hlpLegAccountsFirm);
            this.gpLegFirms.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpLegFirms.DoubleBufferedEnabled = true;
            this.gpLegFirms.DrawBottomLine = true;
            this.gpLegFirms.DrawGradient = true;
            this.gpLegFirms.DrawLeftLine = true;
            this.gpLegFirms.DrawRightLine = false;
            this.gpLegFirms.DrawTopLine = false;
            this.gpLegFirms.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpLegFirms.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpLegFirms.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpLegFirms.FrameRightColor = System.Drawing.Color.Gray;
            this.gpLegFirms.FrameTopColor = System.Drawing.Color.Gray;
            this.gpLegFirms.GradientAngle = 0F;
            this.gpLegFirms.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpLegFirms.Image = null;
            this.gpLegFirms.ImageXPos = 4;
            this.gpLegFirms.ImageYPos = 3;
            this.gpLegFirms.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpLegFirms.Location = new System.Drawing.Point(0, 0);
            this.gpLegFirms.Margin = new System.Windows.Forms.Padding(1);
            this.gpLegFirms.Name = "gpLegFirms";
            this.gpLegFirms.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpLegFirms.Resizable = false;
            this.gpLegFirms.Size = new System.Drawing.Size(570, 16);
            this.gpLegFirms.TabIndex = 32;
            this.gpLegFirms.Text = "Firemní účty";
            this.gpLegFirms.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpLegFirms.ThemesEnabled = false;
            this.gpLegFirms.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpLegAccountsFirm
            // 
            this.hlpLegAccountsFirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpLegAccountsFirm.Image = ((System.Drawing.Image)(resources.GetObject("hlpLegAccountsFirm.Image")));
            this.hlpLegAccountsFirm.Location = new System.Drawing.Point(555, 1);
            this.hlpLegAccountsFirm.Margin = new System.Windows.Forms.Padding(0);
            this.hlpLegAccountsFirm.Name = "hlpLegAccountsFirm";
            this.hlpLegAccountsFirm.Size = new System.Drawing.Size(14, 14);
            this.hlpLegAccountsFirm.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpLegAccountsFirm.TabIndex = 13;
            this.hlpLegAccountsFirm.TabStop = false;
            this.hlpLegAccountsFirm.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpLegAccountsFirm.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpLegAccountsFirm.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.chkLegAccountDealers);
            this.panel4.Controls.Add(this.gpLegDealers);
            this.panel4.Location = new System.Drawing.Point(11, 28);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(570, 61);
            this.panel4.TabIndex = 33;
            // 
            // chkLegAccountDealers
            // 
            this.chkLegAccountDealers.AutoSize = true;
            this.chkLegAccountDealers.Location = new System.Drawing.Point(12, 33);
            this.chkLegAccountDealers.Name = "chkLegAccountDealers";
            this.chkLegAccountDealers.Size = new System.Drawing.Size(510, 17);
            this.chkLegAccountDealers.TabIndex = 1;
            this.chkLegAccountDealers.Text = "Zákazníkům s příznakem \"Dealer\" přiřadit důvod zpracování  \"Plnění smlouvy\" nevyž" +
    "adující souhlas";
            this.chkLegAccountDealers.UseVisualStyleBackColor = true;
            this.chkLegAccountDealers.CheckedChanged += new System.EventHandler(this.chkLegAccountDealers_CheckedChanged);
            // 
            // gpLegDealers
            // 
            this.gpLegDealers.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpLegDealers.BackgroundImageEnabled = false;
            this.gpLegDealers.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpLegDealers.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpLegDealers.Controls.Add(this.hlpLegAccountsDealers);
            this.gpLegDealers.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpLegDealers.DoubleBufferedEnabled = true;
            this.gpLegDealers.DrawBottomLine = true;
            this.gpLegDealers.DrawGradient = true;
            this.gpLegDealers.DrawLeftLine = true;
            this.gpLegDealers.DrawRightLine = false;
            this.gpLegDealers.DrawTopLine = false;
            this.gpLegDealers.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpLegDealers.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpLegDealers.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpLegDealers.FrameRightColor = System.Drawing.Color.Gray;
            this.gpLegDealers.FrameTopColor = System.Drawing.Color.Gray;
            this.gpLegDealers.GradientAngle = 0F;
            this.gpLegDealers.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpLegDealers.Image = null;
            this.gpLegDealers.ImageXPos = 4;
            this.gpLegDealers.ImageYPos = 3;
            this.gpLegDealers.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpLegDealers.Location = new System.Drawing.Point(0, 0);
            this.gpLegDealers.Margin = new System.Windows.Forms.Padding(1);
            this.gpLegDealers.Name = "gpLegDealers";
            this.gpLegDealers.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpLegDealers.Resizable = false;
            this.gpLegDealers.Size = new System.Drawing.Size(570, 16);
            this.gpLegDealers.TabIndex = 32;
            this.gpLegDealers.Text = "Dealeři";
            this.gpLegDealers.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpLegDealers.ThemesEnabled = false;
            this.gpLegDealers.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpLegAccountsDealers
            // 
            this.hlpLegAccountsDealers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpLegAccountsDealers.Image = ((System.Drawing.Image)(resources.GetObject("hlpLegAccountsDealers.Image")));
            this.hlpLegAccountsDealers.Location = new System.Drawing.Point(555, 1);
            this.hlpLegAccountsDealers.Margin = new System.Windows.Forms.Padding(0);
            this.hlpLegAccountsDealers.Name = "hlpLegAccountsDealers";
            this.hlpLegAccountsDealers.Size = new System.Drawing.Size(14, 14);
            this.hlpLegAccountsDealers.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpLegAccountsDealers.TabIndex = 13;
            this.hlpLegAccountsDealers.TabStop = false;
            this.hlpLegAccountsDealers.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpLegAccountsDealers.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpLegAccountsDealers.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // gpLegRulesTitle
            // 
            this.gpLegRulesTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpLegRulesTitle.BackgroundImageEnabled = false;
            this.gpLegRulesTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpLegRulesTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpLegRulesTitle.Controls.Add(this.pictureBox7);
            this.gpLegRulesTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpLegRulesTitle.DoubleBufferedEnabled = true;
            this.gpLegRulesTitle.DrawBottomLine = true;
            this.gpLegRulesTitle.DrawGradient = true;
            this.gpLegRulesTitle.DrawLeftLine = true;
            this.gpLegRulesTitle.DrawRightLine = false;
            this.gpLegRulesTitle.DrawTopLine = false;
            this.gpLegRulesTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpLegRulesTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpLegRulesTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpLegRulesTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpLegRulesTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpLegRulesTitle.GradientAngle = 0F;
            this.gpLegRulesTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpLegRulesTitle.Image = null;
            this.gpLegRulesTitle.ImageXPos = 1;
            this.gpLegRulesTitle.ImageYPos = 0;
            this.gpLegRulesTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpLegRulesTitle.Location = new System.Drawing.Point(0, 1);
            this.gpLegRulesTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpLegRulesTitle.Name = "gpLegRulesTitle";
            this.gpLegRulesTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpLegRulesTitle.Resizable = false;
            this.gpLegRulesTitle.Size = new System.Drawing.Size(610, 16);
            this.gpLegRulesTitle.TabIndex = 15;
            this.gpLegRulesTitle.Text = "Nový souhlas vyžádat u všech účtů, kromě zde určených:";
            this.gpLegRulesTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpLegRulesTitle.ThemesEnabled = false;
            this.gpLegRulesTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pictureBox7
            // 
            this.pictureBox7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox7.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.close_black_8x8;
            this.pictureBox7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox7.Location = new System.Drawing.Point(595, 1);
            this.pictureBox7.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(14, 14);
            this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox7.TabIndex = 13;
            this.pictureBox7.TabStop = false;
            this.pictureBox7.Click += new System.EventHandler(this.pictureBox7_Click);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.lblLegAccountAutoRegActiveDesc);
            this.panel6.Controls.Add(this.gpLegAutoReg);
            this.panel6.Controls.Add(this.chkAutoRegisteredActiveNoConsentRequired);
            this.panel6.Location = new System.Drawing.Point(11, 256);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(571, 84);
            this.panel6.TabIndex = 30;
            // 
            // lblLegAccountAutoRegActiveDesc
            // 
            this.lblLegAccountAutoRegActiveDesc.AutoSize = true;
            this.lblLegAccountAutoRegActiveDesc.Location = new System.Drawing.Point(27, 53);
            this.lblLegAccountAutoRegActiveDesc.Name = "lblLegAccountAutoRegActiveDesc";
            this.lblLegAccountAutoRegActiveDesc.Size = new System.Drawing.Size(495, 13);
            this.lblLegAccountAutoRegActiveDesc.TabIndex = 34;
            this.lblLegAccountAutoRegActiveDesc.Text = "Autom. vytvořeným účtům s více než 1 objednávkou se přidělí implicitně souhlas nev" +
    "yžadující ověření";
            // 
            // gpLegAutoReg
            // 
            this.gpLegAutoReg.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpLegAutoReg.BackgroundImageEnabled = false;
            this.gpLegAutoReg.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpLegAutoReg.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpLegAutoReg.Controls.Add(this.hlpLegAccountsAutoRegistered);
            this.gpLegAutoReg.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpLegAutoReg.DoubleBufferedEnabled = true;
            this.gpLegAutoReg.DrawBottomLine = true;
            this.gpLegAutoReg.DrawGradient = true;
            this.gpLegAutoReg.DrawLeftLine = true;
            this.gpLegAutoReg.DrawRightLine = false;
            this.gpLegAutoReg.DrawTopLine = false;
            this.gpLegAutoReg.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpLegAutoReg.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpLegAutoReg.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpLegAutoReg.FrameRightColor = System.Drawing.Color.Gray;
            this.gpLegAutoReg.FrameTopColor = System.Drawing.Color.Gray;
            this.gpLegAutoReg.GradientAngle = 0F;
            this.gpLegAutoReg.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpLegAutoReg.Image = null;
            this.gpLegAutoReg.ImageXPos = 4;
            this.gpLegAutoReg.ImageYPos = 3;
            this.gpLegAutoReg.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpLegAutoReg.Location = new System.Drawing.Point(0, 0);
            this.gpLegAutoReg.Margin = new System.Windows.Forms.Padding(1);
            this.gpLegAutoReg.Name = "gpLegAutoReg";
            this.gpLegAutoReg.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpLegAutoReg.Resizable = false;
            this.gpLegAutoReg.Size = new System.Drawing.Size(571, 16);
            this.gpLegAutoReg.TabIndex = 33;
            this.gpLegAutoReg.Text = "Účty automaticky vytvořené s objednávkou";
            this.gpLegAutoReg.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpLegAutoReg.ThemesEnabled = false;
            this.gpLegAutoReg.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpLegAccountsAutoRegistered
            // 
            this.hlpLegAccountsAutoRegistered.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpLegAccountsAutoRegistered.Image = ((System.Drawing.Image)(resources.GetObject("hlpLegAccountsAutoRegistered.Image")));
            this.hlpLegAccountsAutoRegistered.Location = new System.Drawing.Point(556, 1);
            this.hlpLegAccountsAutoRegistered.Margin = new System.Windows.Forms.Padding(0);
            this.hlpLegAccountsAutoRegistered.Name = "hlpLegAccountsAutoRegistered";
            this.hlpLegAccountsAutoRegistered.Size = new System.Drawing.Size(14, 14);
            this.hlpLegAccountsAutoRegistered.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpLegAccountsAutoRegistered.TabIndex = 13;
            this.hlpLegAccountsAutoRegistered.TabStop = false;
            this.hlpLegAccountsAutoRegistered.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpLegAccountsAutoRegistered.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpLegAccountsAutoRegistered.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // chkAutoRegisteredActiveNoConsentRequired
            // 
            this.chkAutoRegisteredActiveNoConsentRequired.AutoSize = true;
            this.chkAutoRegisteredActiveNoConsentRequired.Location = new System.Drawing.Point(12, 33);
            this.chkAutoRegisteredActiveNoConsentRequired.Name = "chkAutoRegisteredActiveNoConsentRequired";
            this.chkAutoRegisteredActiveNoConsentRequired.Size = new System.Drawing.Size(196, 17);
            this.chkAutoRegisteredActiveNoConsentRequired.TabIndex = 1;
            this.chkAutoRegisteredActiveNoConsentRequired.Text = "Aktivním nezasílat žádost o souhlas";
            this.chkAutoRegisteredActiveNoConsentRequired.UseVisualStyleBackColor = true;
            this.chkAutoRegisteredActiveNoConsentRequired.CheckedChanged += new System.EventHandler(this.chkAutoRegisteredActiveNoConsentRequired_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gpLegActiveAccounts);
            this.panel2.Controls.Add(this.chkLegAccountsActive);
            this.panel2.Location = new System.Drawing.Point(11, 174);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(571, 65);
            this.panel2.TabIndex = 30;
            // 
            // gpLegActiveAccounts
            // 
            this.gpLegActiveAccounts.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpLegActiveAccounts.BackgroundImageEnabled = false;
            this.gpLegActiveAccounts.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpLegActiveAccounts.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpLegActiveAccounts.Controls.Add(this.hlpLegAccountsActive);
            this.gpLegActiveAccounts.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpLegActiveAccounts.DoubleBufferedEnabled = true;
            this.gpLegActiveAccounts.DrawBottomLine = true;
            this.gpLegActiveAccounts.DrawGradient = true;
            this.gpLegActiveAccounts.DrawLeftLine = true;
            this.gpLegActiveAccounts.DrawRightLine = false;
            this.gpLegActiveAccounts.DrawTopLine = false;
            this.gpLegActiveAccounts.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpLegActiveAccounts.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpLegActiveAccounts.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpLegActiveAccounts.FrameRightColor = System.Drawing.Color.Gray;
            this.gpLegActiveAccounts.FrameTopColor = System.Drawing.Color.Gray;
            this.gpLegActiveAccounts.GradientAngle = 0F;
            this.gpLegActiveAccounts.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpLegActiveAccounts.Image = null;
            this.gpLegActiveAccounts.ImageXPos = 4;
            this.gpLegActiveAccounts.ImageYPos = 3;
            this.gpLegActiveAccounts.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpLegActiveAccounts.Location = new System.Drawing.Point(0, 0);
            this.gpLegActiveAccounts.Margin = new System.Windows.Forms.Padding(1);
            this.gpLegActiveAccounts.Name = "gpLegActiveAccounts";
            this.gpLegActiveAccounts.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpLegActiveAccounts.Resizable = false;
            this.gpLegActiveAccounts.Size = new System.Drawing.Size(571, 16);
            this.gpLegActiveAccounts.TabIndex = 33;
            this.gpLegActiveAccounts.Text = "Aktivní účty";
            this.gpLegActiveAccounts.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpLegActiveAccounts.ThemesEnabled = false;
            this.gpLegActiveAccounts.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpLegAccountsActive
            // 
            this.hlpLegAccountsActive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpLegAccountsActive.Image = ((System.Drawing.Image)(resources.GetObject("hlpLegAccountsActive.Image")));
            this.hlpLegAccountsActive.Location = new System.Drawing.Point(556, 1);
            this.hlpLegAccountsActive.Margin = new System.Windows.Forms.Padding(0);
            this.hlpLegAccountsActive.Name = "hlpLegAccountsActive";
            this.hlpLegAccountsActive.Size = new System.Drawing.Size(14, 14);
            this.hlpLegAccountsActive.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpLegAccountsActive.TabIndex = 13;
            this.hlpLegAccountsActive.TabStop = false;
            this.hlpLegAccountsActive.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpLegAccountsActive.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpLegAccountsActive.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // chkLegAccountsActive
            // 
            this.chkLegAccountsActive.AutoSize = true;
            this.chkLegAccountsActive.Location = new System.Drawing.Point(12, 33);
            this.chkLegAccountsActive.Name = "chkLegAccountsActive";
            this.chkLegAccountsActive.Size = new System.Drawing.Size(388, 17);
            this.chkLegAccountsActive.TabIndex = 1;
            this.chkLegAccountsActive.Text = "Zákazníkům s objednávkami přidělit implicitně souhlas nevyžadující ověření";
            this.chkLegAccountsActive.UseVisualStyleBackColor = true;
            this.chkLegAccountsActive.CheckedChanged += new System.EventHandler(this.chkLegAccountsActive_CheckedChanged);
            // 
            // tpNewAccounts
            // 
            this.tpNewAccounts.Controls.Add(this.panel3);
            this.tpNewAccounts.Controls.Add(this.pnlNewRegOrdersHistory);
            this.tpNewAccounts.Controls.Add(this.pnlNewAccountsManual);
            this.tpNewAccounts.Controls.Add(this.pnlNewRegistration);
            this.tpNewAccounts.Controls.Add(this.gpNewAccountStatus);
            this.tpNewAccounts.Controls.Add(this.infoPanel4);
            this.tpNewAccounts.Location = new System.Drawing.Point(4, 22);
            this.tpNewAccounts.Name = "tpNewAccounts";
            this.tpNewAccounts.Padding = new System.Windows.Forms.Padding(3);
            this.tpNewAccounts.Size = new System.Drawing.Size(893, 644);
            this.tpNewAccounts.TabIndex = 2;
            this.tpNewAccounts.Text = "Nové zákaznické účty";
            this.tpNewAccounts.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel11);
            this.panel3.Controls.Add(this.panel12);
            this.panel3.Controls.Add(this.gpNewAccountsMarketing);
            this.panel3.Location = new System.Drawing.Point(22, 513);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(581, 125);
            this.panel3.TabIndex = 39;
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.lblImportedPublicTitle);
            this.panel11.Controls.Add(this.rbImportedAccountsPublicNoConsentRequired);
            this.panel11.Controls.Add(this.rbImportedAccountsPublicConsentRequiredForEndUser);
            this.panel11.Controls.Add(this.rbImportedAccountsPublicAllConsentRequired);
            this.panel11.Location = new System.Drawing.Point(289, 25);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(277, 97);
            this.panel11.TabIndex = 35;
            // 
            // lblImportedPublicTitle
            // 
            this.lblImportedPublicTitle.AutoSize = true;
            this.lblImportedPublicTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblImportedPublicTitle.Location = new System.Drawing.Point(0, 7);
            this.lblImportedPublicTitle.Name = "lblImportedPublicTitle";
            this.lblImportedPublicTitle.Size = new System.Drawing.Size(143, 13);
            this.lblImportedPublicTitle.TabIndex = 33;
            this.lblImportedPublicTitle.Text = "Souhlas se zveřejněním";
            // 
            // rbImportedAccountsPublicNoConsentRequired
            // 
            this.rbImportedAccountsPublicNoConsentRequired.AutoSize = true;
            this.rbImportedAccountsPublicNoConsentRequired.Location = new System.Drawing.Point(5, 74);
            this.rbImportedAccountsPublicNoConsentRequired.Name = "rbImportedAccountsPublicNoConsentRequired";
            this.rbImportedAccountsPublicNoConsentRequired.Size = new System.Drawing.Size(221, 17);
            this.rbImportedAccountsPublicNoConsentRequired.TabIndex = 26;
            this.rbImportedAccountsPublicNoConsentRequired.TabStop = true;
            this.rbImportedAccountsPublicNoConsentRequired.Text = "nevyžadovat souhlas, považovat za daný";
            this.rbImportedAccountsPublicNoConsentRequired.UseVisualStyleBackColor = true;
            this.rbImportedAccountsPublicNoConsentRequired.CheckedChanged += new System.EventHandler(this.rbImportedAccountsSendNewsAllConsentRequired_CheckedChanged);
            // 
            // rbImportedAccountsPublicConsentRequiredForEndUser
            // 
            this.rbImportedAccountsPublicConsentRequiredForEndUser.AutoSize = true;
            this.rbImportedAccountsPublicConsentRequiredForEndUser.Location = new System.Drawing.Point(5, 51);
            this.rbImportedAccountsPublicConsentRequiredForEndUser.Name = "rbImportedAccountsPublicConsentRequiredForEndUser";
            this.rbImportedAccountsPublicConsentRequiredForEndUser.Size = new System.Drawing.Size(236, 17);
            this.rbImportedAccountsPublicConsentRequiredForEndUser.TabIndex = 26;
            this.rbImportedAccountsPublicConsentRequiredForEndUser.TabStop = true;
            this.rbImportedAccountsPublicConsentRequiredForEndUser.Text = "souhlas vyžádat jen u koncových zákazníků";
            this.rbImportedAccountsPublicConsentRequiredForEndUser.UseVisualStyleBackColor = true;
            this.rbImportedAccountsPublicConsentRequiredForEndUser.CheckedChanged += new System.EventHandler(this.rbImportedAccountsSendNewsAllConsentRequired_CheckedChanged);
            // 
            // rbImportedAccountsPublicAllConsentRequired
            // 
            this.rbImportedAccountsPublicAllConsentRequired.AutoSize = true;
            this.rbImportedAccountsPublicAllConsentRequired.Location = new System.Drawing.Point(5, 29);
            this.rbImportedAccountsPublicAllConsentRequired.Name = "rbImportedAccountsPublicAllConsentRequired";
            this.rbImportedAccountsPublicAllConsentRequired.Size = new System.Drawing.Size(154, 17);
            this.rbImportedAccountsPublicAllConsentRequired.TabIndex = 26;
            this.rbImportedAccountsPublicAllConsentRequired.TabStop = true;
            this.rbImportedAccountsPublicAllConsentRequired.Text = "ode všech vyžádat souhlas";
            this.rbImportedAccountsPublicAllConsentRequired.UseVisualStyleBackColor = true;
            this.rbImportedAccountsPublicAllConsentRequired.CheckedChanged += new System.EventHandler(this.rbImportedAccountsSendNewsAllConsentRequired_CheckedChanged);
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.lblImportedSendNewsTitle);
            this.panel12.Controls.Add(this.rbImportedccountsSendNewsNoConsentRequired);
            this.panel12.Controls.Add(this.rbImportedAccountsSendNewsConsentRequiredForEndUser);
            this.panel12.Controls.Add(this.rbImportedAccountsSendNewsAllConsentRequired);
            this.panel12.Location = new System.Drawing.Point(18, 25);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(246, 100);
            this.panel12.TabIndex = 34;
            // 
            // lblImportedSendNewsTitle
            // 
            this.lblImportedSendNewsTitle.AutoSize = true;
            this.lblImportedSendNewsTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblImportedSendNewsTitle.Location = new System.Drawing.Point(0, 7);
            this.lblImportedSendNewsTitle.Name = "lblImportedSendNewsTitle";
            this.lblImportedSendNewsTitle.Size = new System.Drawing.Size(177, 13);
            this.lblImportedSendNewsTitle.TabIndex = 33;
            this.lblImportedSendNewsTitle.Text = "Souhlas se zasíláním novinek";
            // 
            // rbImportedccountsSendNewsNoConsentRequired
            // 
            this.rbImportedccountsSendNewsNoConsentRequired.AutoSize = true;
            this.rbImportedccountsSendNewsNoConsentRequired.Location = new System.Drawing.Point(5, 74);
            this.rbImportedccountsSendNewsNoConsentRequired.Name = "rbImportedccountsSendNewsNoConsentRequired";
            this.rbImportedccountsSendNewsNoConsentRequired.Size = new System.Drawing.Size(221, 17);
            this.rbImportedccountsSendNewsNoConsentRequired.TabIndex = 26;
            this.rbImportedccountsSendNewsNoConsentRequired.TabStop = true;
            this.rbImportedccountsSendNewsNoConsentRequired.Text = "nevyžadovat souhlas, považovat za daný";
            this.rbImportedccountsSendNewsNoConsentRequired.UseVisualStyleBackColor = true;
            this.rbImportedccountsSendNewsNoConsentRequired.CheckedChanged += new System.EventHandler(this.rbImportedAccountsSendNewsAllConsentRequired_CheckedChanged);
            // 
            // rbImportedAccountsSendNewsConsentRequiredForEndUser
            // 
            this.rbImportedAccountsSendNewsConsentRequiredForEndUser.AutoSize = true;
            this.rbImportedAccountsSendNewsConsentRequiredForEndUser.Location = new System.Drawing.Point(5, 51);
            this.rbImportedAccountsSendNewsConsentRequiredForEndUser.Name = "rbImportedAccountsSendNewsConsentRequiredForEndUser";
            this.rbImportedAccountsSendNewsConsentRequiredForEndUser.Size = new System.Drawing.Size(236, 17);
            this.rbImportedAccountsSendNewsConsentRequiredForEndUser.TabIndex = 26;
            this.rbImportedAccountsSendNewsConsentRequiredForEndUser.TabStop = true;
            this.rbImportedAccountsSendNewsConsentRequiredForEndUser.Text = "souhlas vyžádat jen u koncových zákazníků";
            this.rbImportedAccountsSendNewsConsentRequiredForEndUser.UseVisualStyleBackColor = true;
            this.rbImportedAccountsSendNewsConsentRequiredForEndUser.CheckedChanged += new System.EventHandler(this.rbImportedAccountsSendNewsAllConsentRequired_CheckedChanged);
            // 
            // rbImportedAccountsSendNewsAllConsentRequired
            // 
            this.rbImportedAccountsSendNewsAllConsentRequired.AutoSize = true;
            this.rbImportedAccountsSendNewsAllConsentRequired.Location = new System.Drawing.Point(5, 29);
            this.rbImportedAccountsSendNewsAllConsentRequired.Name = "rbImportedAccountsSendNewsAllConsentRequired";
            this.rbImportedAccountsSendNewsAllConsentRequired.Size = new System.Drawing.Size(154, 17);
            this.rbImportedAccountsSendNewsAllConsentRequired.TabIndex = 26;
            this.rbImportedAccountsSendNewsAllConsentRequired.TabStop = true;
            this.rbImportedAccountsSendNewsAllConsentRequired.Text = "ode všech vyžádat souhlas";
            this.rbImportedAccountsSendNewsAllConsentRequired.UseVisualStyleBackColor = true;
            this.rbImportedAccountsSendNewsAllConsentRequired.CheckedChanged += new System.EventHandler(this.rbImportedAccountsSendNewsAllConsentRequired_CheckedChanged);
            // 
            // gpNewAccountsMarketing
            // 
            this.gpNewAccountsMarketing.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpNewAccountsMarketing.BackgroundImageEnabled = false;
            this.gpNewAccountsMarketing.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpNewAccountsMarketing.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpNewAccountsMarketing.Controls.Add(this.hlpImportedAccountsMarketing);
            this.gpNewAccountsMarketing.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpNewAccountsMarketing.DoubleBufferedEnabled = true;
            this.gpNewAccountsMarketing.DrawBottomLine = true;
            this.gpNewAccountsMarketing.DrawGradient = true;
            this.gpNewAccountsMarketing.DrawLeftLine = true;
            this.gpNewAccountsMarketing.DrawRightLine = false;
            this.gpNewAccountsMarketing.DrawTopLine = false;
            this.gpNewAccountsMarketing.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpNewAccountsMarketing.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpNewAccountsMarketing.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpNewAccountsMarketing.FrameRightColor = System.Drawing.Color.Gray;
            this.gpNewAccountsMarketing.FrameTopColor = System.Drawing.Color.Gray;
            this.gpNewAccountsMarketing.GradientAngle = 0F;
            this.gpNewAccountsMarketing.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpNewAccountsMarketing.Image = null;
            this.gpNewAccountsMarketing.ImageXPos = 4;
            this.gpNewAccountsMarketing.ImageYPos = 3;
            this.gpNewAccountsMarketing.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpNewAccountsMarketing.Location = new System.Drawing.Point(0, 0);
            this.gpNewAccountsMarketing.Margin = new System.Windows.Forms.Padding(1);
            this.gpNewAccountsMarketing.Name = "gpNewAccountsMarketing";
            this.gpNewAccountsMarketing.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpNewAccountsMarketing.Resizable = false;
            this.gpNewAccountsMarketing.Size = new System.Drawing.Size(581, 16);
            this.gpNewAccountsMarketing.TabIndex = 32;
            this.gpNewAccountsMarketing.Text = "Marketing pro importované zákaznické účty";
            this.gpNewAccountsMarketing.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpNewAccountsMarketing.ThemesEnabled = false;
            this.gpNewAccountsMarketing.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpImportedAccountsMarketing
            // 
            this.hlpImportedAccountsMarketing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpImportedAccountsMarketing.Image = ((System.Drawing.Image)(resources.GetObject("hlpImportedAccountsMarketing.Image")));
            this.hlpImportedAccountsMarketing.Location = new System.Drawing.Point(566, 1);
            this.hlpImportedAccountsMarketing.Margin = new System.Windows.Forms.Padding(0);
            this.hlpImportedAccountsMarketing.Name = "hlpImportedAccountsMarketing";
            this.hlpImportedAccountsMarketing.Size = new System.Drawing.Size(14, 14);
            this.hlpImportedAccountsMarketing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpImportedAccountsMarketing.TabIndex = 13;
            this.hlpImportedAccountsMarketing.TabStop = false;
            this.hlpImportedAccountsMarketing.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpImportedAccountsMarketing.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpImportedAccountsMarketing.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // pnlNewRegOrdersHistory
            // 
            this.pnlNewRegOrdersHistory.Controls.Add(this.chkNewRegHistoryConsentNotImplicit);
            this.pnlNewRegOrdersHistory.Controls.Add(this.chkNewRegOrdersHistory);
            this.pnlNewRegOrdersHistory.Controls.Add(this.gpNewRegOrdersHistoryTitle);
            this.pnlNewRegOrdersHistory.Location = new System.Drawing.Point(22, 186);
            this.pnlNewRegOrdersHistory.Name = "pnlNewRegOrdersHistory";
            this.pnlNewRegOrdersHistory.Size = new System.Drawing.Size(579, 84);
            this.pnlNewRegOrdersHistory.TabIndex = 34;
            // 
            // chkNewRegHistoryConsentNotImplicit
            // 
            this.chkNewRegHistoryConsentNotImplicit.AutoSize = true;
            this.chkNewRegHistoryConsentNotImplicit.Location = new System.Drawing.Point(54, 60);
            this.chkNewRegHistoryConsentNotImplicit.Name = "chkNewRegHistoryConsentNotImplicit";
            this.chkNewRegHistoryConsentNotImplicit.Size = new System.Drawing.Size(240, 17);
            this.chkNewRegHistoryConsentNotImplicit.TabIndex = 1;
            this.chkNewRegHistoryConsentNotImplicit.Text = "Vyžadovat zaškrtnutí souhlasu. (zatím skryto)";
            this.chkNewRegHistoryConsentNotImplicit.UseVisualStyleBackColor = true;
            this.chkNewRegHistoryConsentNotImplicit.Visible = false;
            this.chkNewRegHistoryConsentNotImplicit.CheckedChanged += new System.EventHandler(this.chkNewRegHistoryConsentNotImplicit_CheckedChanged);
            // 
            // chkNewRegOrdersHistory
            // 
            this.chkNewRegOrdersHistory.AutoSize = true;
            this.chkNewRegOrdersHistory.Location = new System.Drawing.Point(33, 39);
            this.chkNewRegOrdersHistory.Name = "chkNewRegOrdersHistory";
            this.chkNewRegOrdersHistory.Size = new System.Drawing.Size(361, 17);
            this.chkNewRegOrdersHistory.TabIndex = 1;
            this.chkNewRegOrdersHistory.Text = "Při registraci přiřazovat účtu i důvod zpracování \"Historie objednávek\"";
            this.chkNewRegOrdersHistory.UseVisualStyleBackColor = true;
            this.chkNewRegOrdersHistory.CheckedChanged += new System.EventHandler(this.chkNewRegOrdersHistory_CheckedChanged);
            // 
            // gpNewRegOrdersHistoryTitle
            // 
            this.gpNewRegOrdersHistoryTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpNewRegOrdersHistoryTitle.BackgroundImageEnabled = false;
            this.gpNewRegOrdersHistoryTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpNewRegOrdersHistoryTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpNewRegOrdersHistoryTitle.Controls.Add(this.hlpNewRegOrdersHistory);
            this.gpNewRegOrdersHistoryTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpNewRegOrdersHistoryTitle.DoubleBufferedEnabled = true;
            this.gpNewRegOrdersHistoryTitle.DrawBottomLine = true;
            this.gpNewRegOrdersHistoryTitle.DrawGradient = true;
            this.gpNewRegOrdersHistoryTitle.DrawLeftLine = true;
            this.gpNewRegOrdersHistoryTitle.DrawRightLine = false;
            this.gpNewRegOrdersHistoryTitle.DrawTopLine = false;
            this.gpNewRegOrdersHistoryTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpNewRegOrdersHistoryTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpNewRegOrdersHistoryTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpNewRegOrdersHistoryTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpNewRegOrdersHistoryTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpNewRegOrdersHistoryTitle.GradientAngle = 0F;
            this.gpNewRegOrdersHistoryTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpNewRegOrdersHistoryTitle.Image = null;
            this.gpNewRegOrdersHistoryTitle.ImageXPos = 4;
            this.gpNewRegOrdersHistoryTitle.ImageYPos = 3;
            this.gpNewRegOrdersHistoryTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpNewRegOrdersHistoryTitle.Location = new System.Drawing.Point(0, 0);
            this.gpNewRegOrdersHistoryTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpNewRegOrdersHistoryTitle.Name = "gpNewRegOrdersHistoryTitle";
            this.gpNewRegOrdersHistoryTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpNewRegOrdersHistoryTitle.Resizable = false;
            this.gpNewRegOrdersHistoryTitle.Size = new System.Drawing.Size(579, 16);
            this.gpNewRegOrdersHistoryTitle.TabIndex = 32;
            this.gpNewRegOrdersHistoryTitle.Text = "Historie objednávek";
            this.gpNewRegOrdersHistoryTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpNewRegOrdersHistoryTitle.ThemesEnabled = false;
            this.gpNewRegOrdersHistoryTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpNewRegOrdersHistory
            // 
            this.hlpNewRegOrdersHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpNewRegOrdersHistory.Image = ((System.Drawing.Image)(resources.GetObject("hlpNewRegOrdersHistory.Image")));
            this.hlpNewRegOrdersHistory.Location = new System.Drawing.Point(564, 1);
            this.hlpNewRegOrdersHistory.Margin = new System.Windows.Forms.Padding(0);
            this.hlpNewRegOrdersHistory.Name = "hlpNewRegOrdersHistory";
            this.hlpNewRegOrdersHistory.Size = new System.Drawing.Size(14, 14);
            this.hlpNewRegOrdersHistory.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpNewRegOrdersHistory.TabIndex = 13;
            this.hlpNewRegOrdersHistory.TabStop = false;
            this.hlpNewRegOrdersHistory.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpNewRegOrdersHistory.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpNewRegOrdersHistory.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // pnlNewAccountsManual
            // 
            this.pnlNewAccountsManual.Controls.Add(this.cbImportedTempExpirationUnit);
            this.pnlNewAccountsManual.Controls.Add(this.numImportedTempExpiration);
            this.pnlNewAccountsManual.Controls.Add(this.lblTempReasonForImported);
            this.pnlNewAccountsManual.Controls.Add(this.rbImportedAccountConsent);
            this.pnlNewAccountsManual.Controls.Add(this.rbImportedAccountManual);
            this.pnlNewAccountsManual.Controls.Add(this.rbImportedAccountNoConsent);
            this.pnlNewAccountsManual.Controls.Add(this.lblNewAccountsManualTitle);
            this.pnlNewAccountsManual.Controls.Add(this.chkImportedAccountFirmConsentImplicit);
            this.pnlNewAccountsManual.Controls.Add(this.chkImportedAccountDealersNotConsent);
            this.pnlNewAccountsManual.Controls.Add(this.gpNewAccountsManualTitle);
            this.pnlNewAccountsManual.Location = new System.Drawing.Point(22, 289);
            this.pnlNewAccountsManual.Name = "pnlNewAccountsManual";
            this.pnlNewAccountsManual.Size = new System.Drawing.Size(581, 206);
            this.pnlNewAccountsManual.TabIndex = 34;
            // 
            // cbImportedTempExpirationUnit
            // 
            this.cbImportedTempExpirationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbImportedTempExpirationUnit.FormattingEnabled = true;
            this.cbImportedTempExpirationUnit.Location = new System.Drawing.Point(414, 103);
            this.cbImportedTempExpirationUnit.Name = "cbImportedTempExpirationUnit";
            this.cbImportedTempExpirationUnit.Size = new System.Drawing.Size(79, 21);
            this.cbImportedTempExpirationUnit.TabIndex = 39;
            this.cbImportedTempExpirationUnit.SelectedIndexChanged += new System.EventHandler(this.cbImportedTempExpirationUnit_SelectedIndexChanged);
            this.cbImportedTempExpirationUnit.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbArchiveExpirationUnit_Format);
            // 
            // numImportedTempExpiration
            // 
            this.numImportedTempExpiration.Location = new System.Drawing.Point(315, 104);
            this.numImportedTempExpiration.Name = "numImportedTempExpiration";
            this.numImportedTempExpiration.SelectAllOnFocus = false;
            this.numImportedTempExpiration.Size = new System.Drawing.Size(93, 20);
            this.numImportedTempExpiration.TabIndex = 38;
            this.numImportedTempExpiration.ValueChanged += new System.EventHandler(this.numImportedTempExpiration_ValueChanged);
            // 
            // lblTempReasonForImported
            // 
            this.lblTempReasonForImported.AutoSize = true;
            this.lblTempReasonForImported.Location = new System.Drawing.Point(55, 108);
            this.lblTempReasonForImported.Name = "lblTempReasonForImported";
            this.lblTempReasonForImported.Size = new System.Drawing.Size(206, 13);
            this.lblTempReasonForImported.TabIndex = 37;
            this.lblTempReasonForImported.Text = "Přiřadit pouze dočasný důvod zpracování";
            // 
            // rbImportedAccountConsent
            // 
            this.rbImportedAccountConsent.AutoSize = true;
            this.rbImportedAccountConsent.Location = new System.Drawing.Point(32, 133);
            this.rbImportedAccountConsent.Name = "rbImportedAccountConsent";
            this.rbImportedAccountConsent.Size = new System.Drawing.Size(196, 17);
            this.rbImportedAccountConsent.TabIndex = 36;
            this.rbImportedAccountConsent.TabStop = true;
            this.rbImportedAccountConsent.Text = "Vyžádat souhlas zákazníka emailem";
            this.rbImportedAccountConsent.UseVisualStyleBackColor = true;
            this.rbImportedAccountConsent.CheckedChanged += new System.EventHandler(this.rbImportedAccountManual_CheckedChanged);
            // 
            // rbImportedAccountManual
            // 
            this.rbImportedAccountManual.AutoSize = true;
            this.rbImportedAccountManual.Location = new System.Drawing.Point(32, 86);
            this.rbImportedAccountManual.Name = "rbImportedAccountManual";
            this.rbImportedAccountManual.Size = new System.Drawing.Size(276, 17);
            this.rbImportedAccountManual.TabIndex = 36;
            this.rbImportedAccountManual.TabStop = true;
            this.rbImportedAccountManual.Text = "Nepřiřazovat, důvod zpracování přidělíme manuálně";
            this.rbImportedAccountManual.UseVisualStyleBackColor = true;
            this.rbImportedAccountManual.CheckedChanged += new System.EventHandler(this.rbImportedAccountManual_CheckedChanged);
            // 
            // rbImportedAccountNoConsent
            // 
            this.rbImportedAccountNoConsent.AutoSize = true;
            this.rbImportedAccountNoConsent.Location = new System.Drawing.Point(32, 60);
            this.rbImportedAccountNoConsent.Name = "rbImportedAccountNoConsent";
            this.rbImportedAccountNoConsent.Size = new System.Drawing.Size(261, 17);
            this.rbImportedAccountNoConsent.TabIndex = 36;
            this.rbImportedAccountNoConsent.TabStop = true;
            this.rbImportedAccountNoConsent.Text = "Nevyžadovat souhlas, považovat jej vždy za daný";
            this.rbImportedAccountNoConsent.UseVisualStyleBackColor = true;
            this.rbImportedAccountNoConsent.CheckedChanged += new System.EventHandler(this.rbImportedAccountManual_CheckedChanged);
            // 
            // lblNewAccountsManualTitle
            // 
            this.lblNewAccountsManualTitle.AutoSize = true;
            this.lblNewAccountsManualTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNewAccountsManualTitle.Location = new System.Drawing.Point(19, 36);
            this.lblNewAccountsManualTitle.Name = "lblNewAccountsManualTitle";
            this.lblNewAccountsManualTitle.Size = new System.Drawing.Size(240, 13);
            this.lblNewAccountsManualTitle.TabIndex = 35;
            this.lblNewAccountsManualTitle.Text = "Není-li přiřazen žádný důvod zpracování";
            // 
            // chkImportedAccountFirmConsentImplicit
            // 
            this.chkImportedAccountFirmConsentImplicit.AutoSize = true;
            this.chkImportedAccountFirmConsentImplicit.Location = new System.Drawing.Point(53, 179);
            this.chkImportedAccountFirmConsentImplicit.Name = "chkImportedAccountFirmConsentImplicit";
            this.chkImportedAccountFirmConsentImplicit.Size = new System.Drawing.Size(237, 17);
            this.chkImportedAccountFirmConsentImplicit.TabIndex = 1;
            this.chkImportedAccountFirmConsentImplicit.Text = "U firemních účtů považovat souhlas za daný";
            this.chkImportedAccountFirmConsentImplicit.UseVisualStyleBackColor = true;
            this.chkImportedAccountFirmConsentImplicit.CheckedChanged += new System.EventHandler(this.chkImportedAccountFirmConsentImplicit_CheckedChanged);
            // 
            // chkImportedAccountDealersNotConsent
            // 
            this.chkImportedAccountDealersNotConsent.AutoSize = true;
            this.chkImportedAccountDealersNotConsent.Location = new System.Drawing.Point(53, 156);
            this.chkImportedAccountDealersNotConsent.Name = "chkImportedAccountDealersNotConsent";
            this.chkImportedAccountDealersNotConsent.Size = new System.Drawing.Size(369, 17);
            this.chkImportedAccountDealersNotConsent.TabIndex = 1;
            this.chkImportedAccountDealersNotConsent.Text = "Souhlas není potřebný pro dealery - přiřadit právní titul \"Plnění smlouvy\"";
            this.chkImportedAccountDealersNotConsent.UseVisualStyleBackColor = true;
            this.chkImportedAccountDealersNotConsent.CheckedChanged += new System.EventHandler(this.chkImportedAccountDealersNotConsent_CheckedChanged);
            // 
            // gpNewAccountsManualTitle
            // 
            this.gpNewAccountsManualTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpNewAccountsManualTitle.BackgroundImageEnabled = false;
            this.gpNewAccountsManualTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpNewAccountsManualTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpNewAccountsManualTitle.Controls.Add(this.hlpImportedAccounts);
            this.gpNewAccountsManualTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpNewAccountsManualTitle.DoubleBufferedEnabled = true;
            this.gpNewAccountsManualTitle.DrawBottomLine = true;
            this.gpNewAccountsManualTitle.DrawGradient = true;
            this.gpNewAccountsManualTitle.DrawLeftLine = true;
            this.gpNewAccountsManualTitle.DrawRightLine = false;
            this.gpNewAccountsManualTitle.DrawTopLine = false;
            this.gpNewAccountsManualTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpNewAccountsManualTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpNewAccountsManualTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpNewAccountsManualTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpNewAccountsManualTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpNewAccountsManualTitle.GradientAngle = 0F;
            this.gpNewAccountsManualTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpNewAccountsManualTitle.Image = null;
            this.gpNewAccountsManualTitle.ImageXPos = 4;
            this.gpNewAccountsManualTitle.ImageYPos = 3;
            this.gpNewAccountsManualTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpNewAccountsManualTitle.Location = new System.Drawing.Point(0, 0);
            this.gpNewAccountsManualTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpNewAccountsManualTitle.Name = "gpNewAccountsManualTitle";
            this.gpNewAccountsManualTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpNewAccountsManualTitle.Resizable = false;
            this.gpNewAccountsManualTitle.Size = new System.Drawing.Size(581, 16);
            this.gpNewAccountsManualTitle.TabIndex = 32;
            this.gpNewAccountsManualTitle.Text = "Ručně zadané nebo importované";
            this.gpNewAccountsManualTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpNewAccountsManualTitle.ThemesEnabled = false;
            this.gpNewAccountsManualTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpImportedAccounts
            // 
            this.hlpImportedAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpImportedAccounts.Image = ((System.Drawing.Image)(resources.GetObject("hlpImportedAccounts.Image")));
            this.hlpImportedAccounts.Location = new System.Drawing.Point(566, 1);
            this.hlpImportedAccounts.Margin = new System.Windows.Forms.Padding(0);
            this.hlpImportedAccounts.Name = "hlpImportedAccounts";
            this.hlpImportedAccounts.Size = new System.Drawing.Size(14, 14);
            this.hlpImportedAccounts.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpImportedAccounts.TabIndex = 13;
            this.hlpImportedAccounts.TabStop = false;
            this.hlpImportedAccounts.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpImportedAccounts.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpImportedAccounts.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // pnlNewRegistration
            // 
            this.pnlNewRegistration.Controls.Add(this.cbNewRegExpirationUnit);
            this.pnlNewRegistration.Controls.Add(this.numNewRegDefaultExpiration);
            this.pnlNewRegistration.Controls.Add(this.chkNewRegEmailVerificationRequired);
            this.pnlNewRegistration.Controls.Add(this.chkNewRegConsentNotImplicit);
            this.pnlNewRegistration.Controls.Add(this.chkNewRegistrationLimit);
            this.pnlNewRegistration.Controls.Add(this.gpNewRegistrationTitle);
            this.pnlNewRegistration.Location = new System.Drawing.Point(22, 57);
            this.pnlNewRegistration.Name = "pnlNewRegistration";
            this.pnlNewRegistration.Size = new System.Drawing.Size(580, 111);
            this.pnlNewRegistration.TabIndex = 34;
            // 
            // cbNewRegExpirationUnit
            // 
            this.cbNewRegExpirationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNewRegExpirationUnit.Enabled = false;
            this.cbNewRegExpirationUnit.FormattingEnabled = true;
            this.cbNewRegExpirationUnit.Location = new System.Drawing.Point(355, 38);
            this.cbNewRegExpirationUnit.Name = "cbNewRegExpirationUnit";
            this.cbNewRegExpirationUnit.Size = new System.Drawing.Size(79, 21);
            this.cbNewRegExpirationUnit.TabIndex = 34;
            this.cbNewRegExpirationUnit.SelectedIndexChanged += new System.EventHandler(this.cbNewRegExpirationUnit_SelectedIndexChanged);
            this.cbNewRegExpirationUnit.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbArchiveExpirationUnit_Format);
            // 
            // numNewRegDefaultExpiration
            // 
            this.numNewRegDefaultExpiration.Enabled = false;
            this.numNewRegDefaultExpiration.Location = new System.Drawing.Point(256, 39);
            this.numNewRegDefaultExpiration.Name = "numNewRegDefaultExpiration";
            this.numNewRegDefaultExpiration.SelectAllOnFocus = false;
            this.numNewRegDefaultExpiration.Size = new System.Drawing.Size(93, 20);
            this.numNewRegDefaultExpiration.TabIndex = 33;
            this.numNewRegDefaultExpiration.ValueChanged += new System.EventHandler(this.numNewRegDefaultExpiration_ValueChanged);
            // 
            // chkNewRegEmailVerificationRequired
            // 
            this.chkNewRegEmailVerificationRequired.AutoSize = true;
            this.chkNewRegEmailVerificationRequired.Location = new System.Drawing.Point(33, 76);
            this.chkNewRegEmailVerificationRequired.Name = "chkNewRegEmailVerificationRequired";
            this.chkNewRegEmailVerificationRequired.Size = new System.Drawing.Size(176, 17);
            this.chkNewRegEmailVerificationRequired.TabIndex = 1;
            this.chkNewRegEmailVerificationRequired.Text = "Souhlas ověřovat vždy emailem";
            this.chkNewRegEmailVerificationRequired.UseVisualStyleBackColor = true;
            this.chkNewRegEmailVerificationRequired.CheckedChanged += new System.EventHandler(this.chkNewRegEmailVerificationRequired_CheckedChanged);
            // 
            // chkNewRegConsentNotImplicit
            // 
            this.chkNewRegConsentNotImplicit.AutoSize = true;
            this.chkNewRegConsentNotImplicit.Location = new System.Drawing.Point(33, 57);
            this.chkNewRegConsentNotImplicit.Name = "chkNewRegConsentNotImplicit";
            this.chkNewRegConsentNotImplicit.Size = new System.Drawing.Size(240, 17);
            this.chkNewRegConsentNotImplicit.TabIndex = 1;
            this.chkNewRegConsentNotImplicit.Text = "Vyžadovat zaškrtnutí souhlasu. (zatím skryto)";
            this.chkNewRegConsentNotImplicit.UseVisualStyleBackColor = true;
            this.chkNewRegConsentNotImplicit.Visible = false;
            this.chkNewRegConsentNotImplicit.CheckedChanged += new System.EventHandler(this.chkConsentNotImplicit_CheckedChanged);
            // 
            // chkNewRegistrationLimit
            // 
            this.chkNewRegistrationLimit.AutoSize = true;
            this.chkNewRegistrationLimit.Location = new System.Drawing.Point(33, 40);
            this.chkNewRegistrationLimit.Name = "chkNewRegistrationLimit";
            this.chkNewRegistrationLimit.Size = new System.Drawing.Size(186, 17);
            this.chkNewRegistrationLimit.TabIndex = 1;
            this.chkNewRegistrationLimit.Text = "Při registraci omezit dobu platnosti";
            this.chkNewRegistrationLimit.UseVisualStyleBackColor = true;
            this.chkNewRegistrationLimit.CheckedChanged += new System.EventHandler(this.chkNewRegistrationLimit_CheckedChanged);
            // 
            // gpNewRegistrationTitle
            // 
            this.gpNewRegistrationTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpNewRegistrationTitle.BackgroundImageEnabled = false;
            this.gpNewRegistrationTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpNewRegistrationTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpNewRegistrationTitle.Controls.Add(this.hlpNewReg);
            this.gpNewRegistrationTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpNewRegistrationTitle.DoubleBufferedEnabled = true;
            this.gpNewRegistrationTitle.DrawBottomLine = true;
            this.gpNewRegistrationTitle.DrawGradient = true;
            this.gpNewRegistrationTitle.DrawLeftLine = true;
            this.gpNewRegistrationTitle.DrawRightLine = false;
            this.gpNewRegistrationTitle.DrawTopLine = false;
            this.gpNewRegistrationTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpNewRegistrationTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpNewRegistrationTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpNewRegistrationTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpNewRegistrationTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpNewRegistrationTitle.GradientAngle = 0F;
            this.gpNewRegistrationTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpNewRegistrationTitle.Image = null;
            this.gpNewRegistrationTitle.ImageXPos = 4;
            this.gpNewRegistrationTitle.ImageYPos = 3;
            this.gpNewRegistrationTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpNewRegistrationTitle.Location = new System.Drawing.Point(0, 0);
            this.gpNewRegistrationTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpNewRegistrationTitle.Name = "gpNewRegistrationTitle";
            this.gpNewRegistrationTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpNewRegistrationTitle.Resizable = false;
            this.gpNewRegistrationTitle.Size = new System.Drawing.Size(580, 16);
            this.gpNewRegistrationTitle.TabIndex = 32;
            this.gpNewRegistrationTitle.Text = "Nové registrace na webu";
            this.gpNewRegistrationTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpNewRegistrationTitle.ThemesEnabled = false;
            this.gpNewRegistrationTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpNewReg
            // 
            this.hlpNewReg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpNewReg.Image = ((System.Drawing.Image)(resources.GetObject("hlpNewReg.Image")));
            this.hlpNewReg.Location = new System.Drawing.Point(565, 1);
            this.hlpNewReg.Margin = new System.Windows.Forms.Padding(0);
            this.hlpNewReg.Name = "hlpNewReg";
            this.hlpNewReg.Size = new System.Drawing.Size(14, 14);
            this.hlpNewReg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpNewReg.TabIndex = 13;
            this.hlpNewReg.TabStop = false;
            this.hlpNewReg.Click += new System.EventHandler(this.hlpButton_Click);
            this.hlpNewReg.MouseLeave += new System.EventHandler(this.hlpButton_MouseLeave);
            this.hlpNewReg.MouseHover += new System.EventHandler(this.hlpButton_MouseHover);
            // 
            // gpNewAccountStatus
            // 
            this.gpNewAccountStatus.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.gpNewAccountStatus.BackgroundImageEnabled = false;
            this.gpNewAccountStatus.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gpNewAccountStatus.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gpNewAccountStatus.Controls.Add(this.lblNewAccountsChangeStatus);
            this.gpNewAccountStatus.Controls.Add(this.btnNewAccountsCancel);
            this.gpNewAccountStatus.Controls.Add(this.btnNewAccountsReset);
            this.gpNewAccountStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpNewAccountStatus.DoubleBufferedEnabled = true;
            this.gpNewAccountStatus.DrawBottomLine = false;
            this.gpNewAccountStatus.DrawGradient = true;
            this.gpNewAccountStatus.DrawLeftLine = false;
            this.gpNewAccountStatus.DrawRightLine = false;
            this.gpNewAccountStatus.DrawTopLine = false;
            this.gpNewAccountStatus.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpNewAccountStatus.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpNewAccountStatus.FrameRightColor = System.Drawing.Color.Gray;
            this.gpNewAccountStatus.FrameTopColor = System.Drawing.Color.Gray;
            this.gpNewAccountStatus.GradientAngle = -90F;
            this.gpNewAccountStatus.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpNewAccountStatus.Image = null;
            this.gpNewAccountStatus.ImageXPos = 4;
            this.gpNewAccountStatus.ImageYPos = 3;
            this.gpNewAccountStatus.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpNewAccountStatus.Location = new System.Drawing.Point(3, 3);
            this.gpNewAccountStatus.Margin = new System.Windows.Forms.Padding(0);
            this.gpNewAccountStatus.Name = "gpNewAccountStatus";
            this.gpNewAccountStatus.Resizable = false;
            this.gpNewAccountStatus.Size = new System.Drawing.Size(660, 33);
            this.gpNewAccountStatus.TabIndex = 38;
            this.gpNewAccountStatus.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpNewAccountStatus.ThemesEnabled = true;
            this.gpNewAccountStatus.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblNewAccountsChangeStatus
            // 
            this.lblNewAccountsChangeStatus.AutoSize = true;
            this.lblNewAccountsChangeStatus.Location = new System.Drawing.Point(26, 10);
            this.lblNewAccountsChangeStatus.Name = "lblNewAccountsChangeStatus";
            this.lblNewAccountsChangeStatus.Size = new System.Drawing.Size(175, 13);
            this.lblNewAccountsChangeStatus.TabIndex = 36;
            this.lblNewAccountsChangeStatus.Text = "Nezměněno, v továrním nastavení.";
            // 
            // btnNewAccountsCancel
            // 
            this.btnNewAccountsCancel.Location = new System.Drawing.Point(329, 5);
            this.btnNewAccountsCancel.Name = "btnNewAccountsCancel";
            this.btnNewAccountsCancel.Size = new System.Drawing.Size(114, 23);
            this.btnNewAccountsCancel.TabIndex = 37;
            this.btnNewAccountsCancel.Text = "Zrušit změny";
            this.btnNewAccountsCancel.UseVisualStyleBackColor = true;
            this.btnNewAccountsCancel.Click += new System.EventHandler(this.btnNewAccountsCancel_Click);
            // 
            // btnNewAccountsReset
            // 
            this.btnNewAccountsReset.Location = new System.Drawing.Point(449, 5);
            this.btnNewAccountsReset.Name = "btnNewAccountsReset";
            this.btnNewAccountsReset.Size = new System.Drawing.Size(205, 23);
            this.btnNewAccountsReset.TabIndex = 37;
            this.btnNewAccountsReset.Text = "Resetovat do továrního nastavení";
            this.btnNewAccountsReset.UseVisualStyleBackColor = true;
            this.btnNewAccountsReset.Click += new System.EventHandler(this.btnNewAccountsReset_Click);
            // 
            // infoPanel4
            // 
            this.infoPanel4.AutoHide = false;
            this.infoPanel4.BackgroundImageEnabled = true;
            this.infoPanel4.DefaultParagraphBottomMargin = 10F;
            this.infoPanel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoPanel4.HelpTopic = null;
            this.infoPanel4.LanguageManager = null;
            this.infoPanel4.Location = new System.Drawing.Point(663, 3);
            this.infoPanel4.Name = "infoPanel4";
            this.infoPanel4.Owner = null;
            this.infoPanel4.ResourceManager = null;
            this.infoPanel4.ShowButtonContainer = null;
            this.infoPanel4.Size = new System.Drawing.Size(227, 638);
            this.infoPanel4.TabIndex = 35;
            this.infoPanel4.TextLinkClicked += new System.EventHandler<System.Windows.Forms.LinkClickedEventArgs>(this.infoPanel_TextLinkClicked);
            // 
            // tpTexts
            // 
            this.tpTexts.Controls.Add(this.panel13);
            this.tpTexts.Location = new System.Drawing.Point(4, 22);
            this.tpTexts.Name = "tpTexts";
            this.tpTexts.Padding = new System.Windows.Forms.Padding(3);
            this.tpTexts.Size = new System.Drawing.Size(893, 644);
            this.tpTexts.TabIndex = 4;
            this.tpTexts.Text = "Texty";
            this.tpTexts.UseVisualStyleBackColor = true;
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.textsControl);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel13.Location = new System.Drawing.Point(3, 3);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(887, 638);
            this.panel13.TabIndex = 0;
            // 
            // textsControl
            // 
            this.textsControl.AutoUpdate = false;
            this.textsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textsControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textsControl.Location = new System.Drawing.Point(0, 0);
            this.textsControl.Name = "textsControl";
            this.textsControl.SaveImmediatelly = true;
            this.textsControl.Size = new System.Drawing.Size(887, 638);
            this.textsControl.TabIndex = 0;
            this.textsControl.TextGroupID = null;
            // 
            // warningPanel1
            // 
            this.warningPanel1.ArrowsLayout = Quaretix.InShop.Designer.GUI.Components.ArrowsLayout.SimpleBorder;
            this.warningPanel1.AutoChange = false;
            this.warningPanel1.AutoHide = true;
            this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.LightYellow;
            this.warningPanel1.BackgroundColorStart = System.Drawing.Color.White;
            this.warningPanel1.CanClose = true;
            this.warningPanel1.CloseLastEnabled = true;
            this.warningPanel1.CounterVisible = true;
            this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
            this.warningPanel1.H1Color = System.Drawing.Color.Black;
            this.warningPanel1.H1Size = 14F;
            this.warningPanel1.IconSize = Quaretix.InShop.Designer.GUI.Components.IconSize._24;
            this.warningPanel1.Location = new System.Drawing.Point(18, 0);
            this.warningPanel1.Name = "warningPanel1";
            this.warningPanel1.Owner = this;
            this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.warningPanel1.Period = 300;
            this.warningPanel1.SelectedIndex = -1;
            this.warningPanel1.Size = new System.Drawing.Size(894, 56);
            this.warningPanel1.SoundForAnnouncementEnabled = false;
            this.warningPanel1.SoundForInfoEnabled = false;
            this.warningPanel1.SoundForLightWarningEnabled = false;
            this.warningPanel1.SoundForOfferEnabled = false;
            this.warningPanel1.SoundsEnabled = false;
            this.warningPanel1.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Auto;
            this.warningPanel1.TabIndex = 8;
            this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
            this.warningPanel1.TopMargin = 7;
            this.warningPanel1.OnActionButtonClick += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.WarningButtonEventArgs>(this.warningPanel1_OnActionButtonClick);
            // 
            // GDPRSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.warningPanel1);
            this.Controls.Add(this.tabControl1);
            this.Name = "GDPRSettingsControl";
            this.Size = new System.Drawing.Size(943, 756);
            this.tabControl1.ResumeLayout(false);
            this.tpMainOptions.ResumeLayout(false);
            this.tpMainOptions.PerformLayout();
            this.pnlMainOptions.ResumeLayout(false);
            this.pnlMainOptions.PerformLayout();
            this.pnlRemoving.ResumeLayout(false);
            this.pnlRemoving.PerformLayout();
            this.pnlConfirmRequestSending.ResumeLayout(false);
            this.pnlConfirmRequestSending.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpRepeatConfirmationRequestAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpNoRequestsToLegacyAccounts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpMainWaitForConfirmation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRepeatConfirmationAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numConfirmationWaiting)).EndInit();
            this.gpMainOptionsTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpMainAutoFunctions)).EndInit();
            this.tpOrders.ResumeLayout(false);
            this.pnlLegOrdersDecision.ResumeLayout(false);
            this.gbOrdersMain.ResumeLayout(false);
            this.gbOrdersMain.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpOrdersCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpOrdersUntouched)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOptionalExpiration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUntouchedExpiration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCancelExpiration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOnDelivery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNoGuarantyExpiration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGuarantyExpiration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numArchiveExpiration)).EndInit();
            this.gpOrdersTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpSelectToPresnt)).EndInit();
            this.pnlRegOrders.ResumeLayout(false);
            this.pnlRegOrders.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRegExpiration)).EndInit();
            this.gpRegOrdersTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpOrdersReg)).EndInit();
            this.gpMainOptionalData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpOrdersMainAux)).EndInit();
            this.gpOnExecuted.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpOrdersOnExecution)).EndInit();
            this.gpOrdersArchive.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpOrdersArchive)).EndInit();
            this.avGradientPanel1.ResumeLayout(false);
            this.avGradientPanel1.PerformLayout();
            this.tpExistingAccounts.ResumeLayout(false);
            this.tpExistingAccounts.PerformLayout();
            this.pnlLegAccountsDecision.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.gpLegPublic.ResumeLayout(false);
            this.gpLegPublic.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.gpLegMarketing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpLegAccountsMarketing)).EndInit();
            this.gpExistingRegSelection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpLegAccountsMode)).EndInit();
            this.gpLegAccountStatus.ResumeLayout(false);
            this.gpLegAccountStatus.PerformLayout();
            this.pnlLegAccountsByRules.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.gpLegFirms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpLegAccountsFirm)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.gpLegDealers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpLegAccountsDealers)).EndInit();
            this.gpLegRulesTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.gpLegAutoReg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpLegAccountsAutoRegistered)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.gpLegActiveAccounts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpLegAccountsActive)).EndInit();
            this.tpNewAccounts.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            this.gpNewAccountsMarketing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpImportedAccountsMarketing)).EndInit();
            this.pnlNewRegOrdersHistory.ResumeLayout(false);
            this.pnlNewRegOrdersHistory.PerformLayout();
            this.gpNewRegOrdersHistoryTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpNewRegOrdersHistory)).EndInit();
            this.pnlNewAccountsManual.ResumeLayout(false);
            this.pnlNewAccountsManual.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numImportedTempExpiration)).EndInit();
            this.gpNewAccountsManualTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpImportedAccounts)).EndInit();
            this.pnlNewRegistration.ResumeLayout(false);
            this.pnlNewRegistration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNewRegDefaultExpiration)).EndInit();
            this.gpNewRegistrationTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpNewReg)).EndInit();
            this.gpNewAccountStatus.ResumeLayout(false);
            this.gpNewAccountStatus.PerformLayout();
            this.tpTexts.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
