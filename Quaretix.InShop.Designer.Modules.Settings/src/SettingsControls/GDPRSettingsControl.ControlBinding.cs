/*
 * Moves GDPR settings between the model held in _setting and the WinForms controls of this
 * control, in both directions. The show methods fill controls from a model object while holding an
 * accept lock, so any accept call made while controls are being set returns without writing to the
 * model. The accept methods read controls back into the model objects in place. Change handlers
 * first enable or disable dependent controls according to their option and ReadOnly, then, unless
 * events are locked, call DoDataChanged to mark the data changed and notify subscribers. getText
 * supplies localized strings, and updateInfoText builds the help text for the info panel of the
 * selected tab.
 */
using PKLayoutModule;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer.GDPR;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Settings.Properties;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
  public partial class GDPRSettingsControl : UserControl, ISettingsInterface, IReportsChanges
  {
    /// <summary>
    /// Fill controls with legacy account setting
    /// </summary>
    private void showLegAccountSetting(GDPRLegacyAccountSetting accountSetting)
    {
      // Setting Checked raises CheckedChanged handlers; while the accept counter is above zero,
      // acceptSetting and the section accept methods return early, so half-filled controls never
      // reach the model. The finally releases the lock even if a property read throws.
      lockAccept();
      try
      {

        // The three radio buttons map one-to-one onto the three EnumLegacyConsentAccountsMode
        // values, so for any of those values exactly one of them is set true.
        rbLegAccountsAllConsentRequired.Checked = accountSetting.Mode == EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;

        rbLegAccountsNoneConsentRequired.Checked = accountSetting.Mode == EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;

        rbLegAccountsByRules.Checked = accountSetting.Mode == EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;

        lblRulesList.Text = getRulesListAsString(accountSetting.Rules);
        // The rules panel is editable only when the by-rules mode is chosen and the control is not
        // read-only.
        pnlLegAccountsByRules.Enabled = rbLegAccountsByRules.Checked && ReadOnly == false;

        chkLegAccountDealers.Checked = accountSetting.Rules.ContractForDealers;

        chkLegAccountsFirm.Checked = accountSetting.Rules.ImplicitConsentForFirm;

        chkLegAccountsActive.Checked = accountSetting.Rules.ImplicitConsentForActiveAccounts;

        // Only NEWCONSENT_FORSPECIFIED shows as checked. acceptLegAccountSetting writes
        // ALL_NEWCONSET_REQUIRED when the box is clear, so a stored NONE_NEWCONSENT_NOTREQUIRED
        // shows unchecked and is saved as ALL_NEWCONSET_REQUIRED on the next accept.
        chkAutoRegisteredActiveNoConsentRequired.Checked = accountSetting.Rules.AutoregisteredMode == EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;


        rbLegAccountsSendNewsAllConsentRequired.Checked = accountSetting.Rules.ForSendNewsMode == EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;

        rbLegAccountsSendNewsNoConsentRequired.Checked = accountSetting.Rules.ForSendNewsMode == EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;

        rbLegAccountsSendNewsConsentRequiredForEndUser.Checked = accountSetting.Rules.ForSendNewsMode == EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;

        chkLegAccountsSendNewsConsentOnlyInactive.Checked = accountSetting.Rules.ForSendNewsConsentOnlyInactive;


        rbLegAccountsPublicAllConsentRequired.Checked = accountSetting.Rules.ForPublicMode == EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;

        rbLegAccountsPublicNoConsentRequired.Checked = accountSetting.Rules.ForPublicMode == EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;

        rbLegAccountsPublicConsentRequiredForEndUser.Checked = accountSetting.Rules.ForPublicMode == EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;


        showLegAccountsChangedStatus();
      }
      finally
      {
        unlockAccept();
      }
    }
    
    /// <summary>
    /// Builds four resource keys, "Name.YES" or "Name.NO" for the three flags and
    /// "AutoRegisteredMode." plus the enum name, then translates each. Example: dealers true, the
    /// other flags false, and mode NEWCONSENT_FORSPECIFIED give "ContractForDealers.YES",
    /// "ImplicitConsentForFirm.NO", "ImplicitConsentForActiveAccounts.NO" and
    /// "AutoRegisteredMode.NEWCONSENT_FORSPECIFIED".
    /// </summary>
    private string getRulesListAsString(GDPRLegacyAccountsRules rules)
    {
      List<string> rulesList = new List<string>();
      string resKey = string.Empty;
      string rulesStr;
      string yesNo = "NO";
      if (rules.ContractForDealers) yesNo = "YES";
      rulesList.Add("ContractForDealers." + yesNo);

      yesNo = "NO";
      if (rules.ImplicitConsentForFirm) yesNo = "YES";
      rulesList.Add("ImplicitConsentForFirm." + yesNo);

      yesNo = "NO";
      if (rules.ImplicitConsentForActiveAccounts) yesNo = "YES";
      rulesList.Add("ImplicitConsentForActiveAccounts." + yesNo);

      rulesStr = rules.AutoregisteredMode.ToString();
      rulesList.Add("AutoRegisteredMode." + rulesStr);

      // Each key goes through getText, which returns an empty string for a missing translation;
      // empty entries are kept, so they appear as blank segments between the commas.
      List<string> finalRulesList = new List<string>();
      foreach (string item in rulesList)
      {
        string lngItem = getText(item);
        finalRulesList.Add(lngItem);
      }

      if (finalRulesList.Count > 0)
        return string.Join(", ", finalRulesList.ToArray());
      else
        return getText("RulesListEmpty");
    }
    
    /// <summary>
    /// Accept settings to model
    /// </summary>
    private void acceptSetting()
    {
      // Writes all four sections from the controls into _setting, and does nothing while a show
      // method holds the accept lock. acceptBasicSetting has no guard of its own, so this check is
      // its only protection; the other section methods repeat the check because they can be called
      // directly, as popup_Closed does.
      if (isAcceptLocked()) return;

      acceptBasicSetting(_setting.BasicSetting);
      acceptOrderSetting();
      acceptLegAccountSetting(_setting.LegacyAccountSetting);
      acceptNewAccountSetting(_setting.NewAccountSetting);
    }
    
    /// <summary>
    /// Copies the Basic tab controls into basicSetting field by field. The date pickers' values are
    /// stored even when their defer checkbox is clear.
    /// </summary>
    private void acceptBasicSetting(Quaretix.InShop.BusinessLayer.GDPR.GDPRBasicSetting basicSetting)
    {
      basicSetting.ModuleEnabled = chkModuleEnabled.Checked;
      basicSetting.RemovingEnabled = chkRemovingEnabled.Checked;
      basicSetting.RemovingDefer = chkRemovingDefer.Checked;
      basicSetting.RemovingAfter = dtRemovingAfter.Value;
      basicSetting.NoRequestToLegacyAccounts = chkNoRequestsToLegacyAccounts.Checked;
      basicSetting.RequestSendingEnabled = chkRequestSendingEnabled.Checked;
      basicSetting.RequestSendingDefer = chkRequestSendingDefer.Checked;
      basicSetting.RequestSendingAfter = dtRequestSendingAfter.Value;
      basicSetting.LegacyRequestSendingDefer = chkLegacyRequestSendingDefer.Checked;
      basicSetting.LegacyRequestSendingAfter = dtLegacyRequestSendingAfter.Value;
      // NumericUpDown.Value is a decimal. Math.Round uses banker's rounding by default, so 2.5
      // becomes 2 and 3.5 becomes 4 before the conversion to int.
      basicSetting.ConfirmationWaitingDays = Convert.ToInt32(Math.Round(numConfirmationWaiting.Value));
      // Repeat confirmation is saved as enabled only if its box is ticked and the waiting period
      // is above zero; a ticked box with 0 waiting days saves false.
      basicSetting.RepeatConfirmationEnabled = chkRepeatConfirmation.Checked && numConfirmationWaiting.Value > 0;
      basicSetting.RepeatConfirmationAfterDays = Convert.ToInt32(Math.Round(numRepeatConfirmationAfter.Value));
    }

    private void acceptOrderSetting()
    {
      if (isAcceptLocked()) return;

      // Each Expiration object is updated in place by acceptExpiration from its number box and
      // unit combo pair.
      _setting.OrderSetting.ArchivationEnabled = chkArchiveOrders.Checked;
      acceptExpiration(_setting.OrderSetting.ArchivationExpiration, numArchiveExpiration, cbArchiveExpirationUnit);
      acceptExpiration(_setting.OrderSetting.AfterCancelExpiration, numCancelExpiration, cbCancelExpirationUnit);
      acceptExpiration(_setting.OrderSetting.AfterExecutionExpiration, numNoGuarantyExpiration, cbNoGuarantyExpirationUnit);
      acceptExpiration(_setting.OrderSetting.AfterGuarantyExpiration, numGuarantyExpiration, cbGuarantyExpirationUnit);
      // The radio only decides which of the guaranty and no-guaranty pairs is editable (see
      // rbGuaranty_CheckedChanged); both expirations are still saved above.
      _setting.OrderSetting.GuarantyOnExecution = rbGuaranty.Checked;
      acceptExpiration(_setting.OrderSetting.DefaultExpiration, numUntouchedExpiration, cbUntouchedExpirationUnit);
      acceptExpiration(_setting.OrderSetting.OptionalDataExpiration, numOptionalExpiration, cbOptionalExpirationUnit);
      acceptExpiration(_setting.OrderSetting.OnDeliveryExpiration, numOnDelivery, cbOnDeliveryExpirationUnit);
      _setting.OrderSetting.RegExpires = rbRegExpires.Checked;
      acceptExpiration(_setting.OrderSetting.RegExpiration, numRegExpiration, cbRegExpirationUnit);
    }

    private void acceptLegAccountSetting(GDPRLegacyAccountSetting accountSetting)
    {
      if (isAcceptLocked()) return;
      
      // Falls through to NEWCONSENT_FORSPECIFIED whenever neither of the first two radios is
      // checked, including when no radio is checked at all.
      if (rbLegAccountsAllConsentRequired.Checked)
        accountSetting.Mode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
      else 
        if (rbLegAccountsNoneConsentRequired.Checked)
          accountSetting.Mode = EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;
        else
          accountSetting.Mode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;
      accountSetting.Rules.ContractForDealers = chkLegAccountDealers.Checked;
      accountSetting.Rules.ImplicitConsentForFirm = chkLegAccountsFirm.Checked;
      accountSetting.Rules.ImplicitConsentForActiveAccounts = chkLegAccountsActive.Checked;
      // The checkbox can only yield two of the three modes: cleared gives ALL_NEWCONSET_REQUIRED,
      // ticked gives NEWCONSENT_FORSPECIFIED.
      if (chkAutoRegisteredActiveNoConsentRequired.Checked == false)
        accountSetting.Rules.AutoregisteredMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
      else
        accountSetting.Rules.AutoregisteredMode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;

      // As with Mode, the third value is the fallback when neither of the first two radios is
      // checked.
      if (rbLegAccountsSendNewsAllConsentRequired.Checked)
        accountSetting.Rules.ForSendNewsMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
      else
        if (rbLegAccountsSendNewsNoConsentRequired.Checked)
          accountSetting.Rules.ForSendNewsMode = EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;
        else
          accountSetting.Rules.ForSendNewsMode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;

      accountSetting.Rules.ForSendNewsConsentOnlyInactive = chkLegAccountsSendNewsConsentOnlyInactive.Checked;


      if (rbLegAccountsPublicAllConsentRequired.Checked)
        accountSetting.Rules.ForPublicMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
      else
        if (rbLegAccountsPublicNoConsentRequired.Checked)
          accountSetting.Rules.ForPublicMode = EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;
        else
          accountSetting.Rules.ForPublicMode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;
    }

    /// <summary>
    /// Copies the new and imported account controls into accountSetting.
    /// </summary>
    private void acceptNewAccountSetting(GDPRNewAccountSetting accountSetting)
    {
      if (isAcceptLocked()) return;

      accountSetting.ConsentIsExplicit = chkNewRegConsentNotImplicit.Checked;
      accountSetting.EmailVerificationRequired = chkNewRegEmailVerificationRequired.Checked;
      accountSetting.SetDefaultExpiration = chkNewRegistrationLimit.Checked;
      // Written even when chkNewRegistrationLimit is clear and its controls are disabled, so the
      // last entered period and unit are kept in the model.
      acceptExpiration(accountSetting.DefaultExpiration, numNewRegDefaultExpiration, cbNewRegExpirationUnit);

      accountSetting.AssignHistoryReason = chkNewRegOrdersHistory.Checked;
      accountSetting.HistoryReasonExplicitConsent = chkNewRegHistoryConsentNotImplicit.Checked;

      // CONSENT_REQUIRED is the fallback whenever neither the manual nor the no-consent radio is
      // checked.
      if (rbImportedAccountManual.Checked)
        accountSetting.ImportedAccountMode = EnumImportedAccountMode.MANUAL;
      else
        if (rbImportedAccountNoConsent.Checked)
          accountSetting.ImportedAccountMode = EnumImportedAccountMode.CONSENT_ISIMPLICIT;
        else
          accountSetting.ImportedAccountMode = EnumImportedAccountMode.CONSENT_REQUIRED;
      // The temporary expiration is saved whatever the import mode, even though its controls are
      // editable only in manual mode.
      acceptExpiration(accountSetting.TempManualExpiration, numImportedTempExpiration, cbImportedTempExpirationUnit);
      accountSetting.ContractForDealers = chkImportedAccountDealersNotConsent.Checked;
      accountSetting.FirmIsConsentImplicit = chkImportedAccountFirmConsentImplicit.Checked;

      if (rbImportedAccountsSendNewsAllConsentRequired.Checked)
        accountSetting.ForSendNewsMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
      else
        if (rbImportedccountsSendNewsNoConsentRequired.Checked)
          accountSetting.ForSendNewsMode = EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;
        else
          accountSetting.ForSendNewsMode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;

      if (rbImportedAccountsPublicAllConsentRequired.Checked)
        accountSetting.ForPublicMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
      else
        if (rbImportedAccountsPublicNoConsentRequired.Checked)
          accountSetting.ForPublicMode = EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;
        else
          accountSetting.ForPublicMode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;
    }

    /// <summary>
    /// Mirror of acceptNewAccountSetting, run under the accept lock for the same reason as
    /// showLegAccountSetting.
    /// </summary>
    private void showNewAccountSetting(GDPRNewAccountSetting accountSetting)
    {
      lockAccept();
      try
      {
        chkNewRegConsentNotImplicit.Checked = accountSetting.ConsentIsExplicit;
        chkNewRegEmailVerificationRequired.Checked = accountSetting.EmailVerificationRequired;
        chkNewRegistrationLimit.Checked = accountSetting.SetDefaultExpiration;
        showExpiration(accountSetting.DefaultExpiration, numNewRegDefaultExpiration, cbNewRegExpirationUnit);

        chkNewRegOrdersHistory.Checked = accountSetting.AssignHistoryReason;
        chkNewRegHistoryConsentNotImplicit.Checked = accountSetting.HistoryReasonExplicitConsent;
        // The switch has no default, so an enum value outside these three cases leaves the import
        // radios as they were.
        switch (accountSetting.ImportedAccountMode)
        {
          case EnumImportedAccountMode.MANUAL :
            rbImportedAccountManual.Checked = true;
            break;
          case EnumImportedAccountMode.CONSENT_ISIMPLICIT :
            rbImportedAccountNoConsent.Checked = true;
            break;
          case EnumImportedAccountMode.CONSENT_REQUIRED :
            rbImportedAccountConsent.Checked = true;
            break;
        }
        showExpiration(accountSetting.TempManualExpiration, numImportedTempExpiration, cbImportedTempExpirationUnit);
        chkImportedAccountDealersNotConsent.Checked = accountSetting.ContractForDealers;
        chkImportedAccountFirmConsentImplicit.Checked = accountSetting.FirmIsConsentImplicit;
        rbImportedAccountsSendNewsAllConsentRequired.Checked = accountSetting.ForSendNewsMode == EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
        rbImportedccountsSendNewsNoConsentRequired.Checked = accountSetting.ForSendNewsMode == EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;
        rbImportedAccountsSendNewsConsentRequiredForEndUser.Checked = accountSetting.ForSendNewsMode == EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;

        rbImportedAccountsPublicAllConsentRequired.Checked = accountSetting.ForPublicMode == EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
        rbImportedAccountsPublicNoConsentRequired.Checked = accountSetting.ForPublicMode == EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;
        rbImportedAccountsPublicConsentRequiredForEndUser.Checked = accountSetting.ForPublicMode == EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;

        showNewAccountsChangedStatus();
      }
      finally
      {
        unlockAccept();
      }
    }

    /// <summary>
    /// Loads one Expiration into a number box and unit combo pair; acceptExpiration reverses it.
    /// </summary>
    private void showExpiration(GDPRSettingsControl.Expiration expiration, NumericUpDown numUpDown, ComboBox combo)
    {
      // Int32.MinValue is shown as 0. Assigning a Value outside the box's Minimum..Maximum throws
      // ArgumentOutOfRangeException.
      if (expiration.Periods > Int32.MinValue)
        numUpDown.Value = expiration.Periods;
      else
        numUpDown.Value = 0;
      // The combo holds boxed EnumExpirationUnit items (see fillExpCombo), so the stored unit is
      // matched by value.
      combo.SelectedItem = expiration.Unit;
    }

    /// <summary>
    /// Writes the rounded number and the selected unit back into the Expiration object in place.
    /// </summary>
    private void acceptExpiration(GDPRSettingsControl.Expiration expiration, NumericUpDown numUpDown, ComboBox combo)
    {
      expiration.Periods = (int)Math.Round(numUpDown.Value);
      // With no selection, or a selection that is not an EnumExpirationUnit, YEAR is stored.
      if (combo.SelectedItem is EnumExpirationUnit)
        expiration.Unit = (EnumExpirationUnit)combo.SelectedItem;
      else
        expiration.Unit = EnumExpirationUnit.YEAR;
    }

    /// <summary>
    /// Fill combobox with values of enum EnumExpirationUnit excluding NULL item
    /// </summary>
    private void fillExpCombo(ComboBox combo)
    {
      combo.BeginUpdate();
      try
      {
        // Items are the boxed enum values themselves, not text, so SelectedItem can be compared
        // and cast back to EnumExpirationUnit; display text comes from the Format handler.
        combo.Items.AddRange(Enum.GetValues(typeof(EnumExpirationUnit)).Cast<object>().ToArray());
        // Remove matches by Equals, so the boxed NULL value added above is found and removed.
        combo.Items.Remove(EnumExpirationUnit.NULL);
      }
      finally
      {
        combo.EndUpdate();
      }
    }

    /// <summary>
    /// Counters rather than flags, so nested lock and unlock pairs work; events stay locked until
    /// every lock has been matched.
    /// </summary>
    private void lockEvents()
    {
      _eventsLock++;
    }

    private void unlockEvents()
    {
      // Never goes below zero, so an extra unlock is ignored and cannot leave the counter
      // negative.
      if (_eventsLock > 0)
        _eventsLock--;
    }

    private bool isEventsLocked()
    {
      return _eventsLock > 0;
    }

    private void lockAccept()
    {
      _acceptLock++;
    }

    private void unlockAccept()
    {
      if (_acceptLock > 0)
        _acceptLock--;
    }

    private bool isAcceptLocked()
    {
      return _acceptLock > 0;
    }

    /// <summary>
    /// The single place that marks data as changed. It does nothing while events are locked or the
    /// control is ReadOnly.
    /// </summary>
    private void DoDataChanged()
    {
      if (isEventsLocked() || ReadOnly)
        return;

      _DataChanged = true;
      updateChangedStatus();
      
      // Skipped when there are no subscribers; the control passes itself as the argument.
      if (DataChangedEvent != null)
      {
        DataChangedEvent(this);
      }
    }

    private string getText(string key)
    {
      return getText(key, string.Empty);
    }

    /// <summary>
    /// Looks up key for this control through the language manager when both the infrastructure and
    /// the manager exist. A null or empty result falls back to defText; the one-argument overload
    /// uses an empty fallback.
    /// </summary>
    private string getText(string key, string defText)
    {
      if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
      { 
        string str = InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
        if (!string.IsNullOrEmpty(str))
          return str;
      }

      return defText;
    }
    #region Order tab handlers

    private void cbArchiveExpirationUnit_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void numArchiveExpiration_ValueChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkArchiveOrders_CheckedChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    /// <summary>
    /// Only the displayed text changes, to the translation of "ExpirationUnit.&lt;name&gt;"; the
    /// item itself stays the enum value that acceptExpiration reads.
    /// </summary>
    private void cbArchiveExpirationUnit_Format(object sender, ListControlConvertEventArgs e)
    {
      if (e.Value is EnumExpirationUnit)
      {
        e.Value = getText("ExpirationUnit." + ((EnumExpirationUnit)e.Value).ToString());
      }
    }

    /// <summary>
    /// The enabled states are set before the lock check, so they also follow the radio while
    /// controls are being filled. Guaranty selected: only the guaranty pair is editable. Otherwise,
    /// the no-guaranty and on-delivery pairs are editable. The label ignores ReadOnly.
    /// </summary>
    private void rbGuaranty_CheckedChanged(object sender, EventArgs e)
    {
      bool isGuar = rbGuaranty.Checked;

      cbOnDeliveryExpirationUnit.Enabled = !isGuar && ReadOnly == false;
      numOnDelivery.Enabled = !isGuar && ReadOnly == false;
      lblOnDelivery.Enabled = !isGuar;

      numNoGuarantyExpiration.Enabled = !isGuar && ReadOnly == false;
      cbNoGuarantyExpirationUnit.Enabled = !isGuar && ReadOnly == false;
      
      numGuarantyExpiration.Enabled = isGuar && ReadOnly == false;
      cbGuarantyExpirationUnit.Enabled = isGuar && ReadOnly == false;
      if (isEventsLocked()) return;
      DoDataChanged();
    }
    #endregion

    #region Basic tab handlers

    private void chkModuleEnabled_CheckedChanged(object sender, EventArgs e)
    {
      // The main options panel follows the module switch and is never editable in ReadOnly mode.
      pnlMainOptions.Enabled = chkModuleEnabled.Checked && ReadOnly == false;

      // The description label shows the translated text for the enabled or disabled state.
      if (chkModuleEnabled.Checked)
        lblModuleEnabledDesc.Text = getText("lblModuleEnabledDesc.ENABLED");
      else
        lblModuleEnabledDesc.Text = getText("lblModuleEnabledDesc.DISABLED");

      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void rbLegAccountsAllConsentRequired_CheckedChanged(object sender, EventArgs e)
    {
      // The panel state is recomputed from rbLegAccountsByRules whichever radio raised the event,
      // so unchecking one radio and checking another yields the same final state.
      pnlLegAccountsByRules.Enabled = rbLegAccountsByRules.Checked && ReadOnly == false;
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkRemovingEnabled_CheckedChanged(object sender, EventArgs e)
    {
      pnlRemoving.Enabled = chkRemovingEnabled.Checked && ReadOnly == false;
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkRequestSendingEnabled_CheckedChanged(object sender, EventArgs e)
    {
      pnlConfirmRequestSending.Enabled = chkRequestSendingEnabled.Checked && ReadOnly == false;
      if (isEventsLocked()) return;
      DoDataChanged();
    }


    private void chkRemovingDefer_CheckedChanged(object sender, EventArgs e)
    {
      dtRemovingAfter.Enabled = chkRemovingDefer.Checked && ReadOnly == false;
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkRequestSendingDefer_CheckedChanged(object sender, EventArgs e)
    {
      dtRequestSendingAfter.Enabled = chkRequestSendingDefer.Checked && ReadOnly == false;
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkLegacyRequestSendingDefer_CheckedChanged(object sender, EventArgs e)
    {
      dtLegacyRequestSendingAfter.Enabled = chkLegacyRequestSendingDefer.Checked && ReadOnly == false;
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkRepeatConfirmation_CheckedChanged(object sender, EventArgs e)
    {
      // Repeat controls need both the box ticked and waiting days above zero, matching the rule
      // acceptBasicSetting saves.
      bool repeatConfEnabled = chkRepeatConfirmation.Checked && numConfirmationWaiting.Value > 0;
      numRepeatConfirmationAfter.Enabled = repeatConfEnabled && ReadOnly == false;
      lblRepeatConfirmationAfterDays.Enabled = repeatConfEnabled && ReadOnly == false;

      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkLegAccountDealers_CheckedChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkLegAccountsFirm_CheckedChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkLegAccountsActive_CheckedChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void rbLegAccountsAutoAllConsentRequired_CheckedChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void rbLegAccountsAutoActiveNoConsent_CheckedChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void rbLegAccountsSendNewsAllConsentRequired_CheckedChanged(object sender, EventArgs e)
    {
      // Choosing no-consent-required for news disables and clears the only-inactive option.
      // Clearing it raises that box's own CheckedChanged, which can report a change as well.
      chkLegAccountsSendNewsConsentOnlyInactive.Enabled = !rbLegAccountsSendNewsNoConsentRequired.Checked && ReadOnly == false;
      if (rbLegAccountsSendNewsNoConsentRequired.Checked)
        chkLegAccountsSendNewsConsentOnlyInactive.Checked = false;

      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkLegAccountsSendNewsConsentOnlyInactive_CheckedChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void rbLegAccountsPublicAllConsentRequired_CheckedChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkNewRegistrationLimit_CheckedChanged(object sender, EventArgs e)
    {
      numNewRegDefaultExpiration.Enabled = chkNewRegistrationLimit.Checked && ReadOnly == false;
      cbNewRegExpirationUnit.Enabled = chkNewRegistrationLimit.Checked && ReadOnly == false;
      if (isEventsLocked()) return;
      DoDataChanged();
    }
    #endregion

    #region Advanced tab handlers

    private void chkConsentNotImplicit_CheckedChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkNewRegEmailVerificationRequired_CheckedChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }
    #endregion

    /// <summary>
    /// Shows the rules panel as a popup next to the by-rules radio at offset (14, 10). The popup is
    /// kept in the panel's Tag so pictureBox7_Click can close it.
    /// </summary>
    private void btnDropDown_Click(object sender, EventArgs e)
    {
      PKPopup popup = new PKPopup(pnlLegAccountsByRules);
      // Each click creates a new popup and subscribes its Closed event.
      popup.Closed += popup_Closed;
      pnlLegAccountsByRules.Tag = popup;
      popup.Show(rbLegAccountsByRules, new Point(14, 10));
    }

    /// <summary>
    /// When the popup closes, the edited rule controls are copied into the legacy model (unless
    /// accept is locked) and the summary label is rebuilt from the model.
    /// </summary>
    void popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
      acceptLegAccountSetting(_setting.LegacyAccountSetting);
      lblRulesList.Text = getRulesListAsString(_setting.LegacyAccountSetting.Rules);
    }

    /// <summary>
    /// Clicking the summary label opens the same popup as the drop-down button.
    /// </summary>
    private void lblRulesList_Click(object sender, EventArgs e)
    {
      btnDropDown_Click(sender, e);
    }

    /// <summary>
    /// Closes the popup stored in Tag by btnDropDown_Click, which raises popup_Closed. Nothing
    /// happens if Tag does not hold a popup.
    /// </summary>
    private void pictureBox7_Click(object sender, EventArgs e)
    {
      if (pnlLegAccountsByRules.Tag is PKPopup)
      {
        PKPopup popup = pnlLegAccountsByRules.Tag as PKPopup;
        popup.Close();
      }
    }

    private void chkAutoRegisteredActiveNoConsentRequired_CheckedChanged(object sender, EventArgs e)
    { 
      lblLegAccountAutoRegActiveDesc.Enabled = chkAutoRegisteredActiveNoConsentRequired.Checked && ReadOnly == false;
      if (isEventsLocked()) return;
      DoDataChanged();
    }




    /// <summary>
    /// Example: 14 waiting days caps the repeat interval at 14; NumericUpDown lowers a larger
    /// current value to the new maximum. With 0 waiting days, the repeat checkbox and interval are
    /// disabled regardless of the checkbox.
    /// </summary>
    private void numConfirmationWaiting_ValueChanged(object sender, EventArgs e)
    {
      bool repeatConfEnabled = false;

      if (numConfirmationWaiting.Value > 0)
      {
        numRepeatConfirmationAfter.Maximum = numConfirmationWaiting.Value;
        repeatConfEnabled = true;
      }
      else
      {
        numRepeatConfirmationAfter.Enabled = false;
      }

      chkRepeatConfirmation.Enabled = repeatConfEnabled && ReadOnly == false;
      repeatConfEnabled = repeatConfEnabled && chkRepeatConfirmation.Checked;

      numRepeatConfirmationAfter.Enabled = repeatConfEnabled && ReadOnly == false;
      lblRepeatConfirmationAfterDays.Enabled = repeatConfEnabled && ReadOnly == false;

      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void numNewRegDefaultExpiration_ValueChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void cbNewRegExpirationUnit_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    /// <summary>
    /// The temporary expiration pair is editable only in manual import mode, and the dealer and
    /// firm options only in consent-required mode.
    /// </summary>
    private void rbImportedAccountManual_CheckedChanged(object sender, EventArgs e)
    {
      bool uslTmpExpEnable = rbImportedAccountManual.Checked;
      numImportedTempExpiration.Enabled = uslTmpExpEnable && ReadOnly == false;
      cbImportedTempExpirationUnit.Enabled = uslTmpExpEnable && ReadOnly == false;

      bool conStatEnabled = rbImportedAccountConsent.Checked;
      chkImportedAccountDealersNotConsent.Enabled = conStatEnabled && ReadOnly == false;
      chkImportedAccountFirmConsentImplicit.Enabled = conStatEnabled && ReadOnly == false;

      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkNewRegOrdersHistory_CheckedChanged(object sender, EventArgs e)
    {
      // The history consent option is editable only when order history assigns a reason.
      chkNewRegHistoryConsentNotImplicit.Enabled = chkNewRegOrdersHistory.Checked && ReadOnly == false;
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkImportedAccountDealersNotConsent_CheckedChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }

    private void chkImportedAccountFirmConsentImplicit_CheckedChanged(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      DoDataChanged();
    }
    #region Informative texts
    /// <summary>
    /// Without a control, the info panel shows the tab's default appendix.
    /// </summary>
    private void updateInfoText()
    {
      updateInfoText(null);
    }

    /// <summary>
    /// Builds the info panel text as the generic "infoPanelText" translation, then the text keyed
    /// by the panel's name, then an appendix. The text contains HTML tags.
    /// </summary>
    private void updateInfoText(Control ctrl)
    {
      string mainText = getText("infoPanelText");
      string mainText2 = string.Empty;
      string appendix = string.Empty;

      InfoPanel infoPanel;
      // Tabs 0 to 3 map to infoPanel1 to infoPanel4; any other index, including -1 for no
      // selection, uses infoPanel1.
      switch (tabControl1.SelectedIndex)
      {
        case 0 :
          infoPanel = infoPanel1;
          break;
        case 1:
          infoPanel = infoPanel2;
          break;
        case 2:
          infoPanel = infoPanel3;
          break;
        case 3:
          infoPanel = infoPanel4;
          break;
        default:
          infoPanel = infoPanel1;
          break;
      }
      mainText2 = getText(infoPanel.Name);

      // For a help picture box, the title comes from its parent gradient panel's Text when that
      // panel is under 20 pixels high, and otherwise from the "<name>.Title" translation. The body
      // text is the translation keyed by the picture box's name.
      if (ctrl != null && ctrl is PictureBox)
      {
        string titleStr = string.Empty;
        if (ctrl.Parent is AVGradientPanel && ctrl.Parent.Height < 20)
        {
          titleStr = ctrl.Parent.Text;
        }
        else
        { 
          titleStr = getText(ctrl.Name + ".Title");
        }
        string name = ctrl.Name;

        if (string.IsNullOrEmpty(titleStr) == false)
          appendix = "<b>" + titleStr + "</b><br>";
        appendix += getText(name);
        // The appendix is framed by gray rules only when the title or the body produced text.
        if (!string.IsNullOrEmpty(appendix))
          appendix = "<hr color=\"gray\"><p>" + appendix + "<hr color=\"gray\"></p>";
      }
      else
        appendix = getText(infoPanel.Name + ".appendix");

      infoPanel.Text = mainText + mainText2 + appendix ;
    }

    /// <summary>
    /// Swaps the help icon to the colored image on hover; hlpButton_MouseLeave restores the grey
    /// image.
    /// </summary>
    private void hlpButton_MouseHover(object sender, EventArgs e)
    {
      if (sender is PictureBox)
        (sender as PictureBox).Image = Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.Help_16x16;
    }

    private void hlpButton_MouseLeave(object sender, EventArgs e)
    {
      if (sender is PictureBox)
        (sender as PictureBox).Image = Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.Help_grey_16x16;
    }

    /// <summary>
    /// Switching tabs resets the help text to the default for the new tab's panel.
    /// </summary>
    private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
    {
      updateInfoText();
    }
    #endregion
  }
}
