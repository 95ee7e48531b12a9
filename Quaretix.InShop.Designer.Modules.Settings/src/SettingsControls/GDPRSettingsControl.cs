/*
 * A partial WinForms settings page for GDPR rules on orders, legacy accounts and new accounts. It
 * keeps three GDPRSetting copies: the edited one that the controls show, the state last loaded or
 * saved, and a reset-to-default copy used to mark which sections still hold defaults. LoadSettings
 * reads all three from BusinessCore while events are locked, fills the controls and builds the
 * warning panel. SaveSettings calls acceptSetting first, stores and refreshes the basic setting,
 * and clears the per-section change flags. Those flags, IsDefault and the legacy-decision state
 * together set each section's status label, its Cancel, Reset and decision buttons, and the
 * warnings shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.GDPR;
using Quaretix.InShop.BussinesLayer;
using Quaretix.InShop.CacheManager;
using Quaretix.InShop.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.Modules.Settings.Properties;
using Quaretix.InShop.Interfaces;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
   [TabID(900200)]
   public partial class GDPRSettingsControl : UserControl, ISettingsInterface, IReportsChanges
   {
      public event DataChangedEventHandler DataChangedEvent;
      /// <summary>
      /// Backs DataChanged. Both LoadSettings and SaveSettings clear it.
      /// </summary>
      private bool _DataChanged;
      /// <summary>
      /// The working copy. showSetting and the status methods read it, and SaveSettings stores it.
      /// </summary>
      GDPRSetting _setting = new GDPRSettingsControl.GDPRSetting();
      /// <summary>
      /// Holds the state as last read from BusinessCore. SaveSettings reloads it right after
      /// storing, so it matches the saved data again.
      /// </summary>
      GDPRSetting _originalSetting = new GDPRSettingsControl.GDPRSetting();
      /// <summary>
      /// Filled by Reset in LoadSettings. Here it serves only as the reference for the per-section
      /// IsDefault flags.
      /// </summary>
      GDPRSetting _defaultSetting = new GDPRSettingsControl.GDPRSetting();
      /// <summary>
      /// Per-section edit flags (orders here, legacy and new accounts below). The
      /// show*ChangedStatus methods use them to pick the ".Changed" or ".Saved" status text and to
      /// enable the Cancel buttons. Load and save both clear them.
      /// </summary>
      bool _ordersChanged = false;
      bool _legAccountsChanged = false;
      bool _newAccountsChanged = false;
      /// <summary>
      /// Set through ReadOnly. The status and warning methods read it each time they run to decide
      /// whether buttons are enabled and whether warnings carry an action.
      /// </summary>
      private bool _readOnly;

      /// <summary>
      /// Taken by lockEvents and released by unlockEvents. LoadSettings holds it for its whole
      /// body, including the release in finally.
      /// </summary>
      int _eventsLock = 0;
      /// <summary>
      /// Taken by lockAccept and released by unlockAccept. showOrderSetting holds it while it
      /// writes the order controls.
      /// </summary>
      int _acceptLock = 0;

      private AVGradientPanel gbOrdersMain;
      private CheckBox chkArchiveOrders;
      private AVGradientPanel gpOrdersTitle;
      private PictureBox hlpSelectToPresnt;
      private ComboBox cbArchiveExpirationUnit;
      private PKNumericUpDown numArchiveExpiration;
      private ComboBox cbGuarantyExpirationUnit;
      private PKNumericUpDown numGuarantyExpiration;
      private ComboBox cbCancelExpirationUnit;
      private PKNumericUpDown numCancelExpiration;
      private Label lblRegAfterRevocation;
      private RadioButton rbRegExpires;
      private RadioButton rbNoGuaranty;
      private RadioButton rbRegHold;
      private RadioButton rbGuaranty;
      private Label lblAfterCancel;
      private ComboBox cbRegExpirationUnit;
      private ComboBox cbNoGuarantyExpirationUnit;
      private PKNumericUpDown numRegExpiration;
      private PKNumericUpDown numNoGuarantyExpiration;
      private PictureBox hlpOrdersUntouched;
      private Label lblUntouched;
      private ComboBox cbUntouchedExpirationUnit;
      private PKNumericUpDown numUntouchedExpiration;
      private PictureBox hlpOrdersCancel;
      private Label lblMainSelection;
      private Label lblOptionalDataExpiration;
      private ComboBox cbMainDataType;
      private ComboBox cbOptionalExpirationUnit;
      private PKNumericUpDown numOptionalExpiration;
      private Label lblMainDescription;
      private Panel panel1;
      private Panel pnlRegOrders;
      private Label lblOnDelivery;
      private ComboBox cbOnDeliveryExpirationUnit;
      private PKNumericUpDown numOnDelivery;
      private TabControl tabControl1;
      private TabPage tpOrders;
      private TabPage tpExistingAccounts;
      private AVGradientPanel gpOrdersArchive;
      private PictureBox hlpOrdersArchive;
      private AVGradientPanel gpRegOrdersTitle;
      private PictureBox hlpOrdersReg;
      private AVGradientPanel gpMainOptionalData;
      private PictureBox hlpOrdersMainAux;
      private AVGradientPanel gpOnExecuted;
      private PictureBox hlpOrdersOnExecution;
      private AVGradientPanel pnlLegAccountsByRules;
      private Panel panel2;
      private CheckBox chkLegAccountDealers;
      private AVGradientPanel gpLegRulesTitle;
      private PictureBox pictureBox7;
      private AVGradientPanel gpLegDealers;
      private PictureBox hlpLegAccountsDealers;
      private AVGradientPanel gpLegActiveAccounts;
      private PictureBox hlpLegAccountsActive;
      private CheckBox chkLegAccountsActive;
      private Panel panel5;
      private CheckBox chkLegAccountsFirm;
      private AVGradientPanel gpLegFirms;
      private PictureBox hlpLegAccountsFirm;
      private Panel panel4;
      private Panel panel6;
      private AVGradientPanel gpLegAutoReg;
      private PictureBox hlpLegAccountsAutoRegistered;
      private RadioButton rbLegAccountsByRules;
      private RadioButton rbLegAccountsNoneConsentRequired;
      private RadioButton rbLegAccountsAllConsentRequired;
      private TabPage tpNewAccounts;
      private Panel pnlNewRegistration;
      private ComboBox cbNewRegExpirationUnit;
      private PKNumericUpDown numNewRegDefaultExpiration;
      private CheckBox chkNewRegistrationLimit;
      private AVGradientPanel gpNewRegistrationTitle;
      private PictureBox hlpNewReg;
      private Panel pnlNewRegOrdersHistory;
      private CheckBox chkNewRegHistoryConsentNotImplicit;
      private CheckBox chkNewRegOrdersHistory;
      private AVGradientPanel gpNewRegOrdersHistoryTitle;
      private PictureBox hlpNewRegOrdersHistory;
      private CheckBox chkNewRegEmailVerificationRequired;
      private CheckBox chkNewRegConsentNotImplicit;
      private TabPage tpMainOptions;
      private Panel pnlMainOptions;
      private DateTimePicker dtRequestSendingAfter;
      private DateTimePicker dtRemovingAfter;
      private CheckBox chkRequestSendingDefer;
      private CheckBox chkRemovingDefer;
      private CheckBox chkRequestSendingEnabled;
      private CheckBox chkRemovingEnabled;
      private AVGradientPanel gpMainOptionsTitle;
      private PictureBox hlpMainAutoFunctions;
      private CheckBox chkModuleEnabled;
      private CheckBox chkRepeatConfirmation;
      private Label lblRepeatConfirmationAfterDays;
      private Label lblDays1;
      private PKNumericUpDown numRepeatConfirmationAfter;
      private PKNumericUpDown numConfirmationWaiting;
      private Label lblConfirmationWaiting;
      private DateTimePicker dtLegacyRequestSendingAfter;
      private CheckBox chkLegacyRequestSendingDefer;
      private Panel pnlNewAccountsManual;
      private Label lblNewAccountsManualTitle;
      private CheckBox chkImportedAccountFirmConsentImplicit;
      private CheckBox chkImportedAccountDealersNotConsent;
      private AVGradientPanel gpNewAccountsManualTitle;
      private PictureBox hlpImportedAccounts;
      private Label lblModuleEnabledDesc;
      private Panel pnlRemoving;
      private Panel pnlConfirmRequestSending;
      private AVGradientPanel gpExistingRegSelection;
      private PictureBox hlpLegAccountsMode;
      private Panel panel7;
      private Label lblLegPublic;
      private Label lblLegSendNews;
      private RadioButton rbLegAccountsPublicConsentRequiredForEndUser;
      private AVGradientPanel gpLegMarketing;
      private PictureBox hlpLegAccountsMarketing;
      private RadioButton rbLegAccountsPublicAllConsentRequired;
      private RadioButton rbLegAccountsSendNewsConsentRequiredForEndUser;
      private RadioButton rbLegAccountsSendNewsAllConsentRequired;
      private Panel gpLegPublic;
      private Panel panel8;
      private RadioButton rbImportedAccountConsent;
      private RadioButton rbImportedAccountNoConsent;
      private RadioButton rbImportedAccountManual;
      private ComboBox cbImportedTempExpirationUnit;
      private PKNumericUpDown numImportedTempExpiration;
      private Label lblTempReasonForImported;
      private RadioButton rbLegAccountsPublicNoConsentRequired;
      private RadioButton rbLegAccountsSendNewsNoConsentRequired;
      private Panel panel10;
      private PKHoverButton btnDropDown;
      private AVHTMLLabel lblRulesList;
      private Label lblLegAccountAutoRegActiveDesc;
      private CheckBox chkAutoRegisteredActiveNoConsentRequired;
      private InfoPanel infoPanel1;
      private InfoPanel infoPanel2;
      private InfoPanel infoPanel3;
      private InfoPanel infoPanel4;
      private PictureBox hlpMainWaitForConfirmation;
      private PictureBox hlpRepeatConfirmationRequestAfter;
      private Button btnOrdersReset;
      private Label lblOrdersChangeStatus;
      private Button btnLegAccountsReset;
      private Label lblLegAccountsChangeStatus;
      private Button btnNewAccountsReset;
      private Label lblNewAccountsChangeStatus;
      private Button btnOrdersCancel;
      private Button btnLegAccountsCancel;
      private Button btnNewAccountsCancel;
      private AVGradientPanel avGradientPanel1;
      private AVGradientPanel gpLegAccountStatus;
      private AVGradientPanel gpNewAccountStatus;
      private Panel panel3;
      private Panel panel11;
      private Label lblImportedPublicTitle;
      private RadioButton rbImportedAccountsPublicNoConsentRequired;
      private RadioButton rbImportedAccountsPublicConsentRequiredForEndUser;
      private RadioButton rbImportedAccountsPublicAllConsentRequired;
      private Panel panel12;
      private Label lblImportedSendNewsTitle;
      private RadioButton rbImportedccountsSendNewsNoConsentRequired;
      private RadioButton rbImportedAccountsSendNewsConsentRequiredForEndUser;
      private RadioButton rbImportedAccountsSendNewsAllConsentRequired;
      private AVGradientPanel gpNewAccountsMarketing;
      private PictureBox hlpImportedAccountsMarketing;
      private Panel pnlLegOrdersDecision;
      private Label lblLegOrdersDecision;
      private Button btnLegOrdersMakeDecision;
      private Panel pnlLegAccountsDecision;
      private Label lblLegAccountsDecision;
      private Button btnLegAccountsMakeDecision;
      private WarningPanel warningPanel1;
      private Button btnLegOrdersCancelNoLegacy;
      private Button btnLegAccountsCancelNoLegacy;
      private PictureBox hlpNoRequestsToLegacyAccounts;
      private CheckBox chkNoRequestsToLegacyAccounts;
      private TabPage tpTexts;
      private Panel panel13;
      private TextGroupControl textsControl;
      private CheckBox chkLegAccountsSendNewsConsentOnlyInactive;
      /// <summary>
      /// Designer container for components created in InitializeComponent.
      /// </summary>
      private IContainer components = null;

      public GDPRSettingsControl()
      {
         // Must run first: fillExpCombos and the localization below both work on the controls that
         // this call creates.
         InitializeComponent();
         // Fills the unit combos before any setting is shown, so showExpiration has the unit
         // entries ready when LoadSettings runs.
         fillExpCombos();
         // Localization is skipped when either the infrastructure or its language manager is null.
         // The control then keeps its designer texts.
         if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
      }

      /// <summary>
      /// Passes each of the ten expiration-unit combos to fillExpCombo. cbMainDataType is not
      /// filled here; showOrderSetting only selects its first entry.
      /// </summary>
      private void fillExpCombos()
      {
         fillExpCombo(cbArchiveExpirationUnit);
         fillExpCombo(cbCancelExpirationUnit);
         fillExpCombo(cbGuarantyExpirationUnit);
         fillExpCombo(cbNoGuarantyExpirationUnit);
         fillExpCombo(cbOptionalExpirationUnit);
         fillExpCombo(cbRegExpirationUnit);
         fillExpCombo(cbUntouchedExpirationUnit);
         fillExpCombo(cbOnDeliveryExpirationUnit);
         fillExpCombo(cbNewRegExpirationUnit);
         fillExpCombo(cbImportedTempExpirationUnit);
      }

      #region ISettingsInterface members

      /// <summary>
      /// Looked up through getText under the key "Description", like every other text on this page.
      /// </summary>
      public string Description => getText("Description");

      public bool DataChanged => _DataChanged;

      public bool ReadOnly
      {
         get => _readOnly;
         // Setting true disables the texts control, the module checkbox and every listed panel.
         // Setting false only stores the flag and enables nothing again.
         set
         {
            _readOnly = value;
            if (_readOnly)
            {
               textsControl.ReadOnly = true;
               pnlMainOptions.Enabled = false;
               chkModuleEnabled.Enabled = false;
               pnlNewRegistration.Enabled = false;
               pnlRegOrders.Enabled = false;
               pnlRemoving.Enabled = false;
               pnlLegAccountsDecision.Enabled = false;
               pnlLegOrdersDecision.Enabled = false;
               pnlNewAccountsManual.Enabled = false;
               pnlNewRegOrdersHistory.Enabled = false;
               pnlLegAccountsByRules.Enabled = false;
               pnlConfirmRequestSending.Enabled = false;
               gbOrdersMain.Enabled = false;
            }
         }
      }

      public Image Image => Resources.gdpr_setting_32x32;

      /// <summary>
      /// Gets type of synchronization data needed by setting
      /// </summary>
      public string SyncType => String.Empty;

      /// <summary>
      /// ulozi nastaveni na klienta
      /// </summary>
      public bool SaveSettings()
      {
         // A read-only page stores nothing and reports failure to the caller.
         if (ReadOnly)
            return false;

         // Runs acceptSetting before Save, so the stored object is whatever acceptSetting leaves
         // in _setting.
         acceptSetting();
         _setting.Save(InstanceInfo.Infrastructure.BusinessCore);
         // Asks BusinessCore to refresh its basic GDPR setting once the new values are stored.
         InstanceInfo.Infrastructure.BusinessCore.RefreshGDPRBasicSetting();
         _ordersChanged = false;
         _legAccountsChanged = false;
         _newAccountsChanged = false;
         // Re-reads the stored state, so later change checks compare against what was just saved.
         _originalSetting.Load(InstanceInfo.Infrastructure.BusinessCore);
         // Runs after the three flags are cleared, so the refresh sees the saved state.
         updateChangedStatus();
         _DataChanged = false;
         return true;
      }


      /// <summary>
      /// Nacteni dat do formulare
      /// </summary>
      public bool LoadSettings()
      {
         // Held until the finally block. An exception from a Load call still unlocks events before
         // it propagates.
         lockEvents();
         try
         {
            _setting.Load(InstanceInfo.Infrastructure.BusinessCore);
            _originalSetting.Load(InstanceInfo.Infrastructure.BusinessCore);
            // Reset fills this copy with the defaults. It is not loaded from the stored data.
            _defaultSetting.Reset(InstanceInfo.Infrastructure.BusinessCore);
            _ordersChanged = false;
            _legAccountsChanged = false;
            _newAccountsChanged = false;
            // determine default status
            _setting.OrderSetting.IsDefault = _setting.OrderSetting.IsEqual(_defaultSetting.OrderSetting);
            // Each section is compared with its default counterpart on its own. One section can
            // show ".Default" while another does not.
            _setting.LegacyAccountSetting.IsDefault = _setting.LegacyAccountSetting.IsEqual(_defaultSetting.LegacyAccountSetting);
            _setting.NewAccountSetting.IsDefault = _setting.NewAccountSetting.IsEqual(_defaultSetting.NewAccountSetting);
            // Builds the whole form and the warning panel from _setting, which was just loaded.
            showSetting();
            updateInfoText();
            // A comma-separated list of nine text group IDs: the GDPR email group, plus
            // new/confirm consent requests for accounts and for orders, each in a normal and a
            // legacy form.
            textsControl.TextGroupID = "GDPREMAILS,GDPRNEWCONSENTREQUEST,GDPRCONFIRMCONSENTREQUEST,GDPRNEWCONSENTREQUESTLEGACY,GDPRCONFIRMCONSENTREQUESTLEGACY" +
               ",GDPRORDERNEWCONSENTREQUEST,GDPRORDERCONFIRMCONSENTREQUEST,GDPRORDERNEWCONSENTREQUESTLEGACY,GDPRORDERCONFIRMCONSENTREQUESTLEGACY";
            // Showing the data may change controls, so the flag is cleared after they are all
            // filled.
            _DataChanged = false;
            return true;
         }
         finally
         {
            unlockEvents();
         }
      }

      #endregion

      #region private

      /// <summary>
      /// Rebuilds every control group and the warnings from _setting.
      /// </summary>
      private void showSetting()
      {
         // Clears all warnings first, so calling this again does not stack duplicate warnings. The
         // status methods reached from the show calls below add the "decision not made" warnings
         // again.
         warningPanel1.ClearAll();
         showBasicSetting(_setting.BasicSetting);
         showLegAccountSetting(_setting.LegacyAccountSetting);
         showOrderSetting();
         showNewAccountSetting(_setting.NewAccountSetting);

         // if some decision made, but not appliet, warning is displayed
         if (_setting.BasicSetting.LegacyOrdersDecision != GDPRBasicSetting.EnumLegacyDecision.DecisionNotMade && _setting.BasicSetting.LegacyAccountsDecision != GDPRBasicSetting.EnumLegacyDecision.DecisionNotMade)
         {
            // This block runs only when both the orders and the accounts legacy decisions have
            // been made. It tracks whether a strong warning was added.
            bool warnPanelFilled = false;
            if (_setting.BasicSetting.LegacyOrdersDecision == GDPRBasicSetting.EnumLegacyDecision.SetLegacyRules)
            {
               // Reads when legacy order rules were last applied. The key is
               // "LastAppliedLegacySetting-" plus the enum value's name, and the default is
               // DateTime.MinValue, so a never-applied setting counts as older than any decision.
               DateTime dt = readSVRGarbageDate("LastAppliedLegacySetting-" + EnumPersonalDataHolderType.orders, DateTime.MinValue);
               // Example: decision made on day 10 and rules last applied on day 5, so the warning
               // is shown. If the rules were applied on day 12, no warning is shown.
               if (dt < _setting.BasicSetting.LegacyOrdersDecisionMade)
               {
                  // Outside read-only mode the warning carries an "apply" button with the action
                  // tag "ApplyLegacyOrders". In read-only mode it shows the same text with no
                  // button.
                  if (!ReadOnly)
                     warningPanel1.AddStrongWarning(getText("warningLegacyOrderSettingNotApplied"), getText("buttonApplyLegacySetting"), "ApplyLegacyOrders", "applylegacy");
                  else
                     warningPanel1.AddStrongWarning(getText("warningLegacyOrderSettingNotApplied"), null, null, "applylegacy");
                  warnPanelFilled = true;
               }
            }
            if (_setting.BasicSetting.LegacyAccountsDecision == GDPRBasicSetting.EnumLegacyDecision.SetLegacyRules)
            {
               // Same check as for orders, keyed by the clients holder type and compared with the
               // accounts decision time.
               DateTime dt = readSVRGarbageDate("LastAppliedLegacySetting-" + EnumPersonalDataHolderType.clients, DateTime.MinValue);
               if (dt < _setting.BasicSetting.LegacyAccountsDecisionMade)
               {
                  if (!ReadOnly)
                     warningPanel1.AddStrongWarning(getText("warningLegacyAccountSettingNotApplied"), getText("buttonApplyLegacySetting"), "ApplyLegacyAccounts", "applylegacy");
                  else
                     warningPanel1.AddStrongWarning(getText("warningLegacyAccountSettingNotApplied"), null, null, "applylegacy");
                  warnPanelFilled = true;
               }
            }

            // When both decisions are made and neither has unapplied legacy rules, a plain info
            // line replaces the warnings.
            if (!warnPanelFilled)
               warningPanel1.AddInfo(getText("infoLegacyDecisionsMade"));
         }
      }

      /// <summary>
      /// Copies the basic setting into its checkboxes, date pickers and numeric fields.
      /// </summary>
      private void showBasicSetting(GDPRBasicSetting basicSetting)
      {
         chkModuleEnabled.Checked = basicSetting.ModuleEnabled;
         chkRemovingEnabled.Checked = basicSetting.RemovingEnabled;
         chkRemovingDefer.Checked = basicSetting.RemovingDefer;
         // A DateTimePicker rejects values below its MinDate. A stored date not above MinDate,
         // such as DateTime.MinValue, is therefore replaced by today plus seven days.
         if (basicSetting.RemovingAfter > dtRemovingAfter.MinDate)
            dtRemovingAfter.Value = basicSetting.RemovingAfter;
         else
            dtRemovingAfter.Value = DateTime.Today.AddDays(7);

         chkRequestSendingEnabled.Checked = basicSetting.RequestSendingEnabled;

         chkNoRequestsToLegacyAccounts.Checked = basicSetting.NoRequestToLegacyAccounts;
         chkRequestSendingDefer.Checked = basicSetting.RequestSendingDefer;
         // Same guard as for the removal date, with the same seven-day fallback.
         if (basicSetting.RequestSendingAfter > dtRequestSendingAfter.MinDate)
            dtRequestSendingAfter.Value = basicSetting.RequestSendingAfter;
         else
            dtRequestSendingAfter.Value = DateTime.Today.AddDays(7);
         chkLegacyRequestSendingDefer.Checked = basicSetting.LegacyRequestSendingDefer;
         // Here the test is "below MinDate", so a value exactly at MinDate is assigned directly.
         // The other two pickers replace such a value.
         if (basicSetting.LegacyRequestSendingAfter < dtLegacyRequestSendingAfter.MinDate)
            dtLegacyRequestSendingAfter.Value = DateTime.Today.AddDays(7);
         else
            dtLegacyRequestSendingAfter.Value = basicSetting.LegacyRequestSendingAfter;
         // Set before the repeat checkbox, because the Enabled test below reads this control's new
         // value.
         numConfirmationWaiting.Value = basicSetting.ConfirmationWaitingDays;
         // The repeat checkbox shows the stored setting. As in numConfirmationWaiting_ValueChanged,
         // it is enabled only with a waiting period above zero and outside read-only mode.
         chkRepeatConfirmation.Checked = basicSetting.RepeatConfirmationEnabled;
         chkRepeatConfirmation.Enabled = numConfirmationWaiting.Value > 0 && !ReadOnly;
         // Assigned even when the repeat checkbox is disabled, so the stored day count is kept in
         // the control.
         numRepeatConfirmationAfter.Value = basicSetting.RepeatConfirmationAfterDays;
      }

      /// <summary>
      /// Writes every order control from _setting.OrderSetting and then refreshes the orders
      /// status.
      /// </summary>
      private void showOrderSetting()
      {
         // Held for every control write and the status refresh. finally releases it even if a
         // write throws.
         lockAccept();
         try
         {
            chkArchiveOrders.Checked = _setting.OrderSetting.ArchivationEnabled;
            // Each expiration goes through showExpiration into a numeric field and a unit combo
            // filled earlier by fillExpCombos.
            showExpiration(_setting.OrderSetting.ArchivationExpiration, numArchiveExpiration, cbArchiveExpirationUnit);
            showExpiration(_setting.OrderSetting.AfterCancelExpiration, numCancelExpiration, cbCancelExpirationUnit);
            showExpiration(_setting.OrderSetting.AfterExecutionExpiration, numNoGuarantyExpiration, cbNoGuarantyExpirationUnit);
            showExpiration(_setting.OrderSetting.AfterGuarantyExpiration, numGuarantyExpiration, cbGuarantyExpirationUnit);
            showExpiration(_setting.OrderSetting.OnDeliveryExpiration, numOnDelivery, cbOnDeliveryExpirationUnit);
            // Both radio buttons are set from one bool, so exactly one of the pair ends up
            // checked.
            rbGuaranty.Checked = _setting.OrderSetting.GuarantyOnExecution;
            rbNoGuaranty.Checked = !_setting.OrderSetting.GuarantyOnExecution;
            showExpiration(_setting.OrderSetting.DefaultExpiration, numUntouchedExpiration, cbUntouchedExpirationUnit);
            showExpiration(_setting.OrderSetting.OptionalDataExpiration, numOptionalExpiration, cbOptionalExpirationUnit);
            // The main data type is fixed to its first entry and cannot be changed by the user.
            cbMainDataType.SelectedIndex = 0;
            cbMainDataType.Enabled = false;
            // Same single-flag pattern as the guaranty pair: RegExpires checks one button and its
            // negation checks the other.
            rbRegExpires.Checked = _setting.OrderSetting.RegExpires;
            rbRegHold.Checked = !_setting.OrderSetting.RegExpires;
            showExpiration(_setting.OrderSetting.RegExpiration, numRegExpiration, cbRegExpirationUnit);
            showOrdersChangedStatus();
         }
         finally
         {
            unlockAccept();
         }
      }

      /// <summary>
      /// Builds the orders status label and button states, then the legacy-orders warning and
      /// decision text.
      /// </summary>
      private void showOrdersChangedStatus()
      {
         // The resource key grows in parts. For example, an edited section equal to its defaults
         // gives "ChangeStatus.Changed.Default", and a saved non-default section gives
         // "ChangeStatus.Saved".
         String txt = "ChangeStatus";
         if (_ordersChanged)
            txt += ".Changed";
         else
            txt += ".Saved";
         // Cancel is enabled only when there are unsaved order edits and the page is writable.
         btnOrdersCancel.Enabled = _ordersChanged && !ReadOnly;
         // A section already at its defaults cannot be reset, so Reset is disabled and ".Default"
         // is added to the key.
         if (_setting.OrderSetting.IsDefault)
         {
            btnOrdersReset.Enabled = false;
            txt += ".Default";
         }
         else
         {
            btnOrdersReset.Enabled = !ReadOnly;
         }
         lblOrdersChangeStatus.Text = getText(txt);
         // legacy 
         if (_setting.BasicSetting.LegacyOrdersDecision == GDPRBasicSetting.EnumLegacyDecision.DecisionNotMade)
         {
            // Tagged "legacyordersdecision", so the else branch removes only this warning and
            // leaves the others.
            if (!ReadOnly)
               warningPanel1.AddWarning(getText("WarningLegacyOrdersNotDecided"), getText("WarningBtnNoLegacyOrders"), "NoLegacyOrders", "legacyordersdecision");
            else
               warningPanel1.AddWarning(getText("WarningLegacyOrdersNotDecided"), null, null, "legacyordersdecision");
         }
         else
            warningPanel1.ClearAll("legacyordersdecision");

         // The decision key starts with the enum value's name, for example
         // "LegOrdersDecision.SetLegacyRules". A suffix may follow.
         txt = "LegOrdersDecision.";
         txt += _setting.BasicSetting.LegacyOrdersDecision.ToString();
         // buttons for making decision about historical registrations
         btnLegOrdersMakeDecision.Visible = _setting.BasicSetting.LegacyOrdersDecision != GDPRBasicSetting.EnumLegacyDecision.ApplyOldRules;
         btnLegOrdersCancelNoLegacy.Visible = _setting.BasicSetting.LegacyOrdersDecision == GDPRBasicSetting.EnumLegacyDecision.ApplyOldRules;
         // With no decision made, the key gets no suffix and this method leaves the make-decision
         // button's Enabled state as it was.
         if (_setting.BasicSetting.LegacyOrdersDecision != GDPRBasicSetting.EnumLegacyDecision.DecisionNotMade)
         {
            // True when the order settings changed after the decision was made. Example: decision
            // on day 3 and settings changed on day 8, so the key ends ".CHANGED" and a new
            // decision can be made.
            bool hasChanged = _setting.BasicSetting.LegacyOrdersDecisionMade < _setting.OrderSetting.DateChanged;

            btnLegOrdersMakeDecision.Enabled = hasChanged && !ReadOnly;
            if (hasChanged)
            {
               txt += ".CHANGED";
            }
            else
            {
               // Settings unchanged since the decision but changed after the last send give
               // ".NOTSENT". If a send came after the change, the key ends ".UNCHANGED".
               if (_setting.BasicSetting.LastSent < _setting.OrderSetting.DateChanged)
                  txt += ".NOTSENT";
               else
                  txt += ".UNCHANGED";
            }
         }
         lblLegOrdersDecision.Text = getText(txt);


      }

      /// <summary>
      /// Mirrors showOrdersChangedStatus for legacy accounts, using their change flag, IsDefault,
      /// decision and DateChanged.
      /// </summary>
      private void showLegAccountsChangedStatus()
      {
         String txt = "ChangeStatus";
         if (_legAccountsChanged)
            txt += ".Changed";
         else
            txt += ".Saved";
         // Enabled only for unsaved account edits on a writable page.
         btnLegAccountsCancel.Enabled = _legAccountsChanged && !ReadOnly;
         // Accounts at their defaults get ".Default" and a disabled Reset button.
         if (_setting.LegacyAccountSetting.IsDefault)
         {
            btnLegAccountsReset.Enabled = false;
            txt += ".Default";
         }
         else
         {
            btnLegAccountsReset.Enabled = !ReadOnly;
         }
         lblLegAccountsChangeStatus.Text = getText(txt);
         // legacy
         if (_setting.BasicSetting.LegacyAccountsDecision == GDPRBasicSetting.EnumLegacyDecision.DecisionNotMade)
         {
            // Like the orders warning, this one carries the action button only outside read-only
            // mode.
            if (!ReadOnly)
               warningPanel1.AddWarning(getText("WarningLegacyAccountsNotDecided"), getText("WarningBtnNoLegacyAccounts"), "NoLegacyAccounts", "legacyaccountsdecision");
            else
               warningPanel1.AddWarning(getText("WarningLegacyAccountsNotDecided"), null, null, "legacyaccountsdecision");
         }
         else
            warningPanel1.ClearAll("legacyaccountsdecision");

         // Resource key such as "LegAccountsDecision.ApplyOldRules", with a suffix only once a
         // decision exists.
         txt = "LegAccountsDecision.";
         txt += _setting.BasicSetting.LegacyAccountsDecision.ToString();
         // buttons for making decision about historical registrations
         btnLegAccountsMakeDecision.Visible = _setting.BasicSetting.LegacyAccountsDecision != GDPRBasicSetting.EnumLegacyDecision.ApplyOldRules;
         btnLegAccountsCancelNoLegacy.Visible = _setting.BasicSetting.LegacyAccountsDecision == GDPRBasicSetting.EnumLegacyDecision.ApplyOldRules;

         if (_setting.BasicSetting.LegacyAccountsDecision != GDPRBasicSetting.EnumLegacyDecision.DecisionNotMade)
         {
            // Compares the accounts decision time with the last change to the legacy account
            // settings. A later change enables a new decision.
            bool hasChanged = _setting.BasicSetting.LegacyAccountsDecisionMade < _setting.LegacyAccountSetting.DateChanged;
            btnLegAccountsMakeDecision.Enabled = hasChanged && !ReadOnly;
            if (hasChanged)
            {
               txt += ".CHANGED";
            }
            else
            {
               // With no change since the decision, the last send time decides between ".NOTSENT"
               // and ".UNCHANGED".
               if (_setting.BasicSetting.LastSent < _setting.LegacyAccountSetting.DateChanged)
                  txt += ".NOTSENT";
               else
                  txt += ".UNCHANGED";
            }
         }
         lblLegAccountsDecision.Text = getText(txt);
      }

      /// <summary>
      /// Same change and default status logic for new accounts. This section has no legacy
      /// decision, so it adds no warning and no decision text.
      /// </summary>
      private void showNewAccountsChangedStatus()
      {
         String txt = "ChangeStatus";
         if (_newAccountsChanged)
            txt += ".Changed";
         else
            txt += ".Saved";
         // Cancel needs unsaved new-account edits and a writable page.
         btnNewAccountsCancel.Enabled = _newAccountsChanged && !ReadOnly;
         // At defaults, Reset is disabled and the key ends ".Default", for example
         // "ChangeStatus.Saved.Default".
         if (_setting.NewAccountSetting.IsDefault)
         {
            btnNewAccountsReset.Enabled = false;
            txt += ".Default";
         }
         else
         {
            btnNewAccountsReset.Enabled = !ReadOnly;
         }
         lblNewAccountsChangeStatus.Text = getText(txt);
      }

      #endregion
   }
}
