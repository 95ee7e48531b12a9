/*
 * Loads the price, order and price-adjustment global settings sections through the business core
 * and writes their stored values into the control's checkboxes, combos, text boxes and tabs. It
 * also handles the user edits that mark the control as changed. LoadSettings turns enableEvents
 * off while it fills the controls, so handlers fired by its own assignments do not set dataChanged
 * or raise DataChangedEvent. At the end it clears dataChanged and turns events back on. Most
 * values fall back to a fixed default when the stored value is missing or has another type. An
 * OrderNumberConstructor built from the order settings supplies the elements behind the
 * owner-drawn order-number list, its preview and the enabled state of the add and delete buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.PriceModule;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
  public partial class GlobalSetSectionSettings : UserControl, ISettingsInterface, IReportsChanges
  {

    #region ISettingsInterface

    /// <summary>
    /// Returns true whenever it completes. Several combos are filled and selected only when they
    /// are still empty, so a second call keeps their items and current selection rather than
    /// re-reading them from the store.
    /// </summary>
    public bool LoadSettings()
    {
      // Turned back on at the end of the method. While it is off, OptionsChanged and the checkbox
      // handlers below skip their work, which is why this method sets dependent Enabled states
      // itself.
      enableEvents = false;

      priceSettings = new GlobalSettSection(InstanceInfo.Infrastructure.BusinessCore, "PRICESETTINGS");
      orderSettings = new GlobalSettSection(InstanceInfo.Infrastructure.BusinessCore, "ORDERSETTINGS");
      // Any failure to load the price-adjustment section is replaced by a new, prefilled section
      // carrying the same code, so the rest of the control always has a section to work with.
      try
      {
        priceAdjustSection = new GlobalSettSection(InstanceInfo.Infrastructure.BusinessCore, "PRICEADJUSTSETTINGS");
      }
      catch (Exception)
      {
        priceAdjustSection = new GlobalSettSection(InstanceInfo.Infrastructure.BusinessCore);
        priceAdjustSection.SectionCode = "PRICEADJUSTSETTINGS";
        priceAdjustSection.PrefillValues();
      }
      
      try//tzn. má nastaveno default. země
      {
        // The stored external ID is resolved to a Country. Only EdbItmNotExists is caught; in that
        // case the first entry of GetCountries is used, and other exceptions propagate out of
        // LoadSettings.
        selectedCountry = InstanceInfo.Infrastructure.BusinessCore.GetCountryByExternalID((string)(priceSettings.FindValue("BASIC", "DEFAULTCOUNTRY")));
      }
      catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists)
      {
        selectedCountry = InstanceInfo.Infrastructure.BusinessCore.GetCountries()[0];
      }

      Object o;
      o = priceSettings.FindValue("BASIC", "IAMTAXPAYER");
      if ((o != null) && (o is bool))//výchozí je true (jsem plátce)...
        chkIAmTaxPayer.Checked = (bool)o;
      else
        chkIAmTaxPayer.Checked = true;

      bool b = false;
      o = priceSettings.FindValue("BASIC", "SHIPPING_VATRATE_BYPRODUCTS");
      if (o != null && o is bool)
        b = (bool)o;
      chkShippingVATRateByOrderedProducts.Checked = b;

      o = priceSettings.FindValue("BASIC", "RECALCAFTERMULTIPLICATION.ENABLED");
      if ((o != null) && (o is bool))
        chkPriceRecalcAfterMultiplicationEnabled.Checked = (bool)o;
      else
        chkPriceRecalcAfterMultiplicationEnabled.Checked = false;

      // The mode is stored either as an int or as the enum, and its numeric value is used directly
      // as the combo index. Index 0 stays selected when the value is missing or has another type.
      o = priceSettings.FindValue("BASIC", "RECALCAFTERMULTIPLICATION.MODE");
      cbPriceRecalcAfterMultiplicationMode.SelectedIndex = 0;
      if (o != null)
      {
        if (o is int || o is EnumPriceRecalcAfterMultiplicationMode)
        {
          cbPriceRecalcAfterMultiplicationMode.SelectedIndex = (int)o;
        }
      }

      // Shows the localized Name when language attributes are loaded, and otherwise the TextID.
      // With no country the text box is left as it was.
      if (selectedCountry != null)
      {
        if (selectedCountry.SelectedLangAttrs != null)
          tbDefaultCountry.Text = selectedCountry.Name;
        else
          tbDefaultCountry.Text = selectedCountry.TextID;
      }

      o = priceSettings.FindValue("BASIC", "USINGBUYINGPRICE");
      cbUsingBuyingPrice.Checked = ((o != null) && ((bool)o));
      // The margin shown next to each price checkbox comes from the role's discount for this
      // level, not from the section. The text box is left untouched when no discount exists.
      buyingPriceDiscount = role.RightsHolder.GetDiscountForLevel(level, Quaretix.InShop.BusinessLayer.EnumDiscountType.BuyingPrice);
      if (buyingPriceDiscount != null)
        leBuingPriceMargin.Text = buyingPriceDiscount.Value.ToString();
      // Needed because cbUsingBuyingPrice_CheckedChanged does nothing while events are off.
      if (!cbUsingBuyingPrice.Checked)
        leBuingPriceMargin.Enabled = false;

      o = priceSettings.FindValue("BASIC", "USINGRECOMMENDEDPRICE");
      cbUsingRecommendedPrice.Checked = (o != null) && ((bool)o);
      recommPriceDiscount = role.RightsHolder.GetDiscountForLevel(level, Quaretix.InShop.BusinessLayer.EnumDiscountType.RecommendedPrice);
      if (recommPriceDiscount != null)
        leRecommendedPriceMargin.Text = recommPriceDiscount.Value.ToString();
      if (!cbUsingRecommendedPrice.Checked)
        leRecommendedPriceMargin.Enabled = false;

      o = priceSettings.FindValue("BASIC", "CHECKPRICEVERSUSBUYING");
      cbCheckPriceVersusBuying.Checked = (o != null) && ((bool)o);
      minBuyingPriceDiscount = role.RightsHolder.GetDiscountForLevel(level, Quaretix.InShop.BusinessLayer.EnumDiscountType.MinBuyingPrice);
      if (minBuyingPriceDiscount != null)
        leMinBuyingPriceMargin.Text = minBuyingPriceDiscount.Value.ToString();
      if (!cbCheckPriceVersusBuying.Checked)
        leMinBuyingPriceMargin.Enabled = false;


      // The stored apply-way value is 1-based: a stored 1 selects index 0 (FromCst), and a stored
      // 4 selects index 3 (FromCstWithoutBrutto).
      if (cmbComponentDiscountApplyWay.Items.Count == 0)
      {
        ArrayList a = new ArrayList();
        a.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString(1641), EnumComponentDiscountApplyWay.FromCst));
        a.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString(1642), EnumComponentDiscountApplyWay.FromComponents));
        a.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString(1643), EnumComponentDiscountApplyWay.FromCstWithoutNetto));
        a.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString(1644), EnumComponentDiscountApplyWay.FromCstWithoutBrutto));
        cmbComponentDiscountApplyWay.Items.AddRange(a.ToArray());
        cmbComponentDiscountApplyWay.DisplayMember = "Name";
        cmbComponentDiscountApplyWay.ValueMember = "Value";

        cmbComponentDiscountApplyWay.SelectedIndex = Convert.ToInt32(priceSettings.FindValue("BASIC", "COMPONENTDISCOUNTAPPLYWAY")) - 1;
      }
      
      
      // Built on every call and shared with the order rounding combo further down. The stored
      // rounding types are 1-based, so a stored 2 selects index 1 (UpEvery), and
      // GetRoundingPreview adds 1 back to turn an index into the enum value.
      ArrayList lst = new ArrayList();
      lst.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString(1646), CalcPrice.EnumRoundType.RoundOnlyOnEdge));//0
      lst.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString(1647), CalcPrice.EnumRoundType.UpEvery));//1
      lst.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString(1648), CalcPrice.EnumRoundType.DownEvery));//2

      if (cmbPriceRoundingType.Items.Count == 0)
      {
        cmbPriceRoundingType.Items.AddRange(lst.ToArray());
        cmbPriceRoundingType.DisplayMember = "Name";
        cmbPriceRoundingType.ValueMember = "Value";

        o = priceSettings.FindValue("BASIC", "COMPONENTROUNDINGTYPE");
        cmbPriceRoundingType.SelectedIndex = o == null ? 0 : (int)o - 1;
      }

      o = priceSettings.FindValue("BASIC", "COMPONENTROUNDINGMASK");
      // The mask defaults to 0.5. It is formatted with en-US and two decimals, so 0.5 becomes
      // "0.50" regardless of the UI culture, and it is selected by matching that string against
      // the combo's items.
      double mask = o == null ? 0.5 : (double)o;
      cmbPriceRoundingMask.SelectedItem = mask.ToString("0.00", new CultureInfo("en-US"));
      // Shows a fixed sample value, 123.43, rounded with the current type and mask so the user can
      // see the effect.
      lPriceRoundingPreview.Text = GetRoundingPreview(123.43, cmbPriceRoundingType.SelectedIndex, cmbPriceRoundingMask.SelectedItem);

      o = priceSettings.FindValue("BASIC", "NOTAPPPLYDISCOUNTONTINDIVIDUALPRICE");
      chbIndividualPrice.Checked = o != null ? (bool)o : true;
      o = priceSettings.FindValue("BASIC", "NOTAPPPLYDISCOUNTONTGROUPPRICE");
      chbPriceGroup.Checked = o != null ? (bool)o : true;

      o = priceSettings.FindValue("BASIC", "MINSELLINGPRICEIN30DAYSASCATALOGUEPRICE");
      chkUseMinHistoricPriceAsCataloguePrice.Checked = o != null ? (bool)o : false;
      o = priceSettings.FindValue("BASIC", "MINSELLINGPRICEIN30DAYS_EUONLY");
      chkMinHistoricPriceOnlyInEU.Checked = o != null ? (bool)o : false;

      o = priceSettings.FindValue("BASIC", "DISCOUNTWAY");
      // Unlike the rounding types, both discount-way values are stored 0-based and used directly
      // as the index.
      cbDiscountWay.SelectedIndex = o == null ? 0 : (int)o;
      o = priceSettings.FindValue("BASIC", "SPDISCOUNTWAY");
      cbSpDiscountWay.SelectedIndex = o == null ? 0 : (int)o;

      // Each mode keeps one tab: it removes the other two and adds its own only if it is absent,
      // so repeated loads never add a tab twice. Any other value leaves the tab pages unchanged.
      switch (_ShowSettingTab)
      {
        case EnumSettingTab.Reservations:
          tGlobalSetSectionSettings.TabPages.Remove(tPriceSettings);
          tGlobalSetSectionSettings.TabPages.Remove(tOrderSettings);
          if (tGlobalSetSectionSettings.TabPages.IndexOf(tpTempProductReservations) == -1)
            tGlobalSetSectionSettings.TabPages.Add(tpTempProductReservations);
          break;
        case EnumSettingTab.OrderSetting:
          tGlobalSetSectionSettings.TabPages.Remove(tPriceSettings);
          tGlobalSetSectionSettings.TabPages.Remove(tpTempProductReservations);
          if (tGlobalSetSectionSettings.TabPages.IndexOf(tOrderSettings) == -1)
            tGlobalSetSectionSettings.TabPages.Add(tOrderSettings);
          break;
        case EnumSettingTab.PayRules:
          tGlobalSetSectionSettings.TabPages.Remove(tOrderSettings);
          tGlobalSetSectionSettings.TabPages.Remove(tpTempProductReservations);
          if (tGlobalSetSectionSettings.TabPages.IndexOf(tPriceSettings) == -1)
            tGlobalSetSectionSettings.TabPages.Add(tPriceSettings);
          break;
      }
      
      o = priceSettings.FindValue("AMOUNTPRICES", "APPLYAMOUNTPRICES");
      chbAmountPricesEnabled.Checked = o != null ? (bool)o : true;

      // Unlike the combos above, this one is cleared and refilled on every load, with item values
      // 0, 1 and 2.
      cbAplyDiscountOnAmountPrices.Items.Clear();
      List<ComboItem> lstAmount = new List<ComboItem>();
      lstAmount.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString("GlobalSetSectionSettings.cbAplyDiscountOnAmountPrices.Items.0"), 0));
      lstAmount.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString("GlobalSetSectionSettings.cbAplyDiscountOnAmountPrices.Items.1"), 1));
      lstAmount.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString("GlobalSetSectionSettings.cbAplyDiscountOnAmountPrices.Items.2"), 2));
      cbAplyDiscountOnAmountPrices.Items.AddRange(lstAmount.ToArray());
      cbAplyDiscountOnAmountPrices.DisplayMember = "Name";
      cbAplyDiscountOnAmountPrices.ValueMember = "Value";
      o = priceSettings.FindValue("AMOUNTPRICES", "DISCOUNTAPPLY");
      ComboItem ci = null;
      // The stored int is matched against the item values. A non-int, missing or unmatched value
      // leaves ci null, and the check below then falls back to index 0.
      if (o != null && o is int)
        ci = lstAmount.SingleOrDefault(s => (int)s.Value == (int)o);
      cbAplyDiscountOnAmountPrices.SelectedItem = ci;
      if (cbAplyDiscountOnAmountPrices.SelectedItem == null)
        cbAplyDiscountOnAmountPrices.SelectedIndex = 0;

      cbAmountLimit.Items.Clear();
      lstAmount = new List<ComboItem>();
      lstAmount.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString("GlobalSetSectionSettings.cbAmountLimit.Items.0"), true));
      lstAmount.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString("GlobalSetSectionSettings.cbAmountLimit.Items.1"), false));
      cbAmountLimit.Items.AddRange(lstAmount.ToArray());
      cbAmountLimit.DisplayMember = "Name";
      cbAmountLimit.ValueMember = "Value";
      o = priceSettings.FindValue("AMOUNTPRICES", "INCLUDEMINLIMIT");
      if (o != null && o is bool)
        cbAmountLimit.SelectedItem = lstAmount.SingleOrDefault(s => (bool)s.Value==(bool)o);
      if (cbAmountLimit.SelectedItem == null)
        cbAmountLimit.SelectedIndex = 0;
      // Invoked directly so the dependent state follows the loaded value. Setting Checked raises
      // CheckedChanged only when the value actually changes.
      chbAmountPricesEnabled_CheckedChanged(this, EventArgs.Empty);

      chkAlwaysUseBetterAmountPrice.Checked = asBool(priceSettings.FindValue("AMOUNTPRICES", "ALWAYSUSEBETTERAMOUNTPRICE"), false);

      // The stored flag means "action price only for the selected currency", so recalculation is
      // its negation. When the value is missing, the default true leaves recalculation disabled.
      rbActionPriceRecalcEnabled.Checked = !asBool(priceSettings.FindValue("ACTIONPRICES", "USEACTIONPRICEONLYFORSELECTEDCURRENCY"), true);
      rbActionPriceRecalcDisabled.Checked = !rbActionPriceRecalcEnabled.Checked;
      chkUseActionDiscountLimitOnActionPrice.Checked = asBool(priceSettings.FindValue("ACTIONPRICES", "USEACTIONDISCOUNTLIMITONACTIONPRICE"), true);
      chkActionPriceRecalcOnlyWithoutActionDiscount.Checked = asBool(priceSettings.FindValue("ACTIONPRICES", "ACTIONPRICERECALCFORCURRENCIESWHENNOACTIONDISCOUNT"), true);
      chkAlwaysUseBetterActionPrice.Checked= asBool(priceSettings.FindValue("ACTIONPRICES", "ALWAYSUSEBETTERACTIONPRICE"), false);

      o = priceSettings.FindValue("INTERNATIONAL", "AutoUpdateCurrencyRates");
      chkAutoUpdateExchangeRates.Checked = Quaretix.InShop.Misc.General.StaticFunctions.ConvertToBool(o, true);

      o = priceSettings.FindValue("INTERNATIONAL", "AutoUpdateCurrencyRatesFrom");
      if (o != null && o is string)
        cbAutoExchangeRatesFrom.SelectedItem = o.ToString();
      else
        cbAutoExchangeRatesFrom.SelectedItem = "CNB";

      o = priceSettings.FindValue("INTERNATIONAL", "AutoUpdateCurrencyRatesPeriod");
      // The period is stored as a string and converted to EnumRepeatPeriod. Any non-string value
      // selects Day.
      if (o != null && o is string)
        cbAutoUpdatePeriod.SelectedItem = Quaretix.InShop.Misc.General.StaticFunctions.ConvertTo<PriceModule.EnumRepeatPeriod>(o);
      else
        cbAutoUpdatePeriod.SelectedItem = PriceModule.EnumRepeatPeriod.Day;

      o = priceSettings.FindValue("INTERNATIONAL", "VATMODE");
      // VATMODE is 1-based: a stored 1 selects index 0.
      if (o != null && o is int)
        cbInternationalVATMode.SelectedIndex = (int)o - 1;
      else
        cbInternationalVATMode.SelectedIndex = 0;

      o = priceSettings.FindValue("INTERNATIONAL", "IAMTAXPAYERINEU");
      if ((o != null) && (o is bool))
        chkIAmTaxPayerInEU.Checked = (bool)o;
      else
        chkIAmTaxPayerInEU.Checked = false;

      // Missing or empty means no recalculation: the checkbox is cleared and the combo stays at
      // index 0 and disabled. "WITHVAT", in any case, selects index 1. Any other non-empty text
      // selects index 0 but still checks the box.
      string value = string.Empty;
      o = priceSettings.FindValue("INTERNATIONAL", "RECALC_VAT_PRICETYPE");
      if (o != null)
      {
        value = o.ToString();
      }
      int index = 0;
      switch (value.ToUpper())
      {
        case "WITHOUTWAT":
          index = 0;
          break;
        case "WITHVAT":
          index = 1;
          break;
      }
      cbRecalcPriceWithDefCountry.SelectedIndex = index;
      chkUseDefCountryVATForPrice.Checked = !string.IsNullOrEmpty(value);
      cbRecalcPriceWithDefCountry.Enabled = chkUseDefCountryVATForPrice.Checked;

      o = priceSettings.FindValue("INTERNATIONAL", "NO_VAT_OUTSIDE_EU");
      if ((o != null) && (o is bool))
        chkNoVATOutsideEU.Checked = (bool)o;
      else
        chkNoVATOutsideEU.Checked = false;

      o = priceSettings.FindValue("INTERNATIONAL", "NO_VAT_TO_REGISTERED_FOR_VAT_IN_EU");
      if ((o != null) && (o is bool))
        chkAllowNoVatToRegisteredInEU.Checked = (bool)o;
      else
        chkAllowNoVatToRegisteredInEU.Checked = false;

      // Only string values are parsed, ignoring case. A string that fails to parse, or that parses
      // to lvlInvalid, becomes MustTryToVerify (index 2). A missing or non-string value selects
      // index 0. For example, "canbeforwardedverified" gives index 1.
      o = priceSettings.FindValue("INTERNATIONAL", "REGISTERED_FOR_VAT_VERIFICATION_LEVEL");
      value = string.Empty;
      index = 0;
      EnumTaxPayerVerificationLevel foo;
      if ((o != null) && (o is string))
      {
        value = o.ToString().ToUpper();
        if (!Enum.TryParse<EnumTaxPayerVerificationLevel>(value, true, out foo))
          foo = EnumTaxPayerVerificationLevel.MustTryToVerify;
        if (foo == EnumTaxPayerVerificationLevel.lvlInvalid)
          foo = EnumTaxPayerVerificationLevel.MustTryToVerify;
        index = verificationLevelToComboIndex(foo);
      }

      cbVATRegistrationVerificationLevel.SelectedIndex = index;

      o = priceSettings.FindValue("INTERNATIONAL", "COUNTRYBYIP_REQUIRED");
      bool ipAddressCheckByCountry = false;
      if ((o != null) && (o is bool))
        ipAddressCheckByCountry = (bool)o;
      chkCheckCountryByIP.Checked = ipAddressCheckByCountry;

      o = priceSettings.FindValue("INTERNATIONAL", "NO_ONLINE_PAYMENT_WITHOUTVAT_EU");
      if ((o != null) && (o is bool))
        chkNoOnlinePaymentWithoutVATInEU.Checked = (bool)o;
      else
        chkNoOnlinePaymentWithoutVATInEU.Checked = false;

      o = priceSettings.FindValue("INTERNATIONAL", "NO_ONLINE_PAYMENT_WITHOUTVAT_LOCAL");
      if ((o != null) && (o is bool))
        chkNoOnlinePaymentWithoutVATLocal.Checked = (bool)o;
      else
        chkNoOnlinePaymentWithoutVATLocal.Checked = false;

      // Runs after all the VAT-related controls above are set, so the remark reflects the loaded
      // state.
      updateRecalcPricesRemark();

      o = orderSettings.FindValue("GENERAL", "EXPIRATIONTIME");
      // The expiration time is shown as text and defaults to "7" when nothing is stored.
      leExpirationTime.Text = o == null ? "7" : o.ToString();

      if (cmbOrderRoundingType.Items.Count == 0)
      {
        cmbOrderRoundingType.Items.AddRange(lst.ToArray());
        cmbOrderRoundingType.DisplayMember = "Name";
        cmbOrderRoundingType.ValueMember = "Value";
        o = orderSettings.FindValue("GENERAL", "ORDERROUNDINGTYPE");
        // The value is 1-based like the price rounding type. Indexes past the end are reset to 0;
        // for example, a stored 5 gives 4, which is not below the 3 items, so index 0 is selected.
        int index1 = o == null ? 0 : (int)o - 1;
        if (index1 >= cmbOrderRoundingType.Items.Count) index1 = 0;
        cmbOrderRoundingType.SelectedIndex = index1;
      }

      o = orderSettings.FindValue("GENERAL", "ORDERROUNDINGMASK");
      mask = o == null ? 0.5 : (double)o;
      cmbOrderRoundingMask.SelectedItem = mask.ToString("0.00", new CultureInfo("en-US"));
      lOrderRoundingPreview.Text = GetRoundingPreview(123.43, cmbOrderRoundingType.SelectedIndex, cmbOrderRoundingMask.SelectedItem);

      o = orderSettings.FindValue("GENERAL", "PAYMENTFREEBYDELIVERY");
      chbPaymentFreeByDelivery.Checked = ((o != null) && ((bool)o));

      o = orderSettings.FindValue("PREORDER", "NOTINSTORE");
      chbPreOrderNotInStore.Checked = ((o != null) && ((bool)o));

      o = orderSettings.FindValue("PREORDER", "PREPARING");
      chbPreOrderPreparing.Checked = ((o != null) && ((bool)o));

      // FindSettValueObject returns the setting entry itself. The as-cast hands null to
      // UpdateGuiData when the entry is missing or is not a GlobalSettValue.
      o = orderSettings.FindSettValueObject("GENERAL", "USERFIELD1");
      ownField1.UpdateGuiData(o as GlobalSettValue);
      // All three user fields share one handler, which routes their changes through
      // OptionsChanged.
      ownField1.OnChange+=new System.EventHandler(ownField1_OnChange);

      o = orderSettings.FindSettValueObject("GENERAL", "USERFIELD2");
      ownField2.UpdateGuiData(o as GlobalSettValue);
      ownField2.OnChange+=new System.EventHandler(ownField1_OnChange);

      o = orderSettings.FindSettValueObject("GENERAL", "USERFIELD3");
      ownField3.UpdateGuiData(o as GlobalSettValue);
      ownField3.OnChange+=new System.EventHandler(ownField1_OnChange);

      // Each element's Tag receives a color by position. lbOrderNumber_DrawItem casts that Tag to
      // Color, so every element shown in the list needs one.
      orderNumberConstuctor = new OrderNumberConstructor(orderSettings);
      for (int i = 0; i <= orderNumberConstuctor.Elements.Count - 1; i++)
      {
        orderNumberConstuctor.Elements[i].Tag = GetElementColor(i);
      }

      // -1 rebuilds the list without selecting an item.
      ShowElements(-1);

      showOrderStates();

      //PriceAdjust
      LoadPriceAdjustSettingForCurrencies();

      showPriceAdjustSetting();

      //Nastavení rezervací:
      showTempProductReservationsSettings();

      // Cleared last so the control starts out unchanged once loading is done.
      dataChanged = false;
      enableEvents = true;
      return true;
    }
    /// <summary>
    /// Reads a stored flag leniently. A bool is returned as is; the strings "1"/"true" and
    /// "0"/"false" (in any case) map to true and false. Other types go through Convert.ToBoolean,
    /// where a non-zero int gives true. Null, any other string such as "yes", and failed
    /// conversions return defValue.
    /// </summary>
    private bool asBool(object value, bool defValue)
    {
      if (value == null)
      {
        return defValue;
      }
      else if (value is bool)
        return (bool)value;
      else if (value is string)
      {
        string val = value.ToString();
        if (val == "1" || val.ToLower()=="true")
          return true;
        else if (val == "0" || val.ToLower()=="false")
          return false;
        else
          return defValue;
      }
      else
      {
        try
        {
          return Convert.ToBoolean(value);
        }
        catch
        {
          return defValue;
        }
      }
    }
    /// <summary>
    /// Возвращает индекс из comboBox-а cbVATRegistrationVerificationLevel соответсвующий
    /// verificationLevel.
    /// </summary>
    private int verificationLevelToComboIndex(EnumTaxPayerVerificationLevel verificationLevel)
    {
      switch(verificationLevel)
      {
        case EnumTaxPayerVerificationLevel.CanBeForwardedUnverified:
          return 0;
        case EnumTaxPayerVerificationLevel.CanBeForwardedVerified:
          return 1;
        case EnumTaxPayerVerificationLevel.MustTryToVerify:
          return 2;
        // Any other level, including lvlInvalid, gives -1 and clears the selection. LoadSettings
        // replaces lvlInvalid before calling this.
        default:
          return -1;
      }
    }

    #endregion

    /// <summary>
    /// Shared by all three user-field controls, so their edits respect enableEvents like the other
    /// options.
    /// </summary>
    private void ownField1_OnChange(object sender, System.EventArgs e)
    {
      OptionsChanged(sender, e);
    }

    /// <summary>
    /// Builds "base -&gt; rounded" text. The result is "?" when no type is selected, no mask is
    /// selected, or parsing or rounding throws. The mask is parsed with en-US to match the "0.00"
    /// item format. The index is shifted by 1 to get the 1-based enum value. The base value itself
    /// is printed in the current culture.
    /// </summary>
    private string GetRoundingPreview(double BaseValue, int SelRoundTypeIndex, object SelRoundMask)
    {
      string newValue = "?";
      if ((SelRoundTypeIndex > -1) && (SelRoundMask != null))
      {
        try
        {
          double DmSelRoundMask = (double)Convert.ToDouble(SelRoundMask, new CultureInfo("en-US"));
          newValue = CalcPrice.RoundValue(BaseValue, (CalcPrice.EnumRoundType)Enum.ToObject(typeof(CalcPrice.EnumRoundType), SelRoundTypeIndex + 1), DmSelRoundMask).ToString();
        }
        catch (Exception)
        {
          //Ignorace...
        }
      }
      return BaseValue.ToString() + " -> " + newValue;
    }

    /// <summary>
    /// The single gate for change reporting: edits made while enableEvents is off are neither
    /// recorded nor announced.
    /// </summary>
    private void OptionsChanged(object sender, EventArgs e)
    {
      if (enableEvents)
      {
        dataChanged = true;

        if (DataChangedEvent != null)
          DataChangedEvent(sender);
      }
    }

    private void TextBoxesLeave(object sender, EventArgs e) //odstraní mezery ze začátku a konce textu jednotlivých políček (hlášení chyb mezer u zadávaných kódů)
    {
      if (enableEvents)
      {
        // The sender is cast directly to TextBox, so this handler must only be wired to TextBox
        // events.
        TextBox tb = (TextBox)sender;
        tb.Text = tb.Text.Trim();
      }
    }

    private void bDefaultCountry_Click(object sender, EventArgs e)
    {
      List<BaseBusinessObject> boCountryCodebook = CodebookHelper.ShowCodebookForSelection(false, new CountriesCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);

      // Only a result of exactly one item replaces the country. An empty or multiple selection
      // leaves both the country and dataChanged unchanged.
      if (boCountryCodebook.Count == 1)
      {
        selectedCountry = (Country)boCountryCodebook[0];
        tbDefaultCountry.Clear();
        if (selectedCountry.SelectedLangAttrs != null)
          tbDefaultCountry.Text = selectedCountry.Name;
        else
          tbDefaultCountry.Text = selectedCountry.TextID;
        // Sets the flag directly, without going through OptionsChanged or checking enableEvents.
        dataChanged = true;
      }
    }

    private void cbUsingBuyingPrice_CheckedChanged(object sender, EventArgs e)
    {
      if (enableEvents)
      {
        dataChanged = true;
        // The margin box is editable only while its checkbox is ticked. The same pattern is used
        // in the two handlers below.
        leBuingPriceMargin.Enabled = cbUsingBuyingPrice.Checked;
        if (DataChangedEvent != null)
          DataChangedEvent(sender);
      }
    }

    private void cbUsingRecommendedPrice_CheckedChanged(object sender, EventArgs e)
    {
      if (enableEvents)
      {
        dataChanged = true;
        leRecommendedPriceMargin.Enabled = cbUsingRecommendedPrice.Checked;
        if (DataChangedEvent != null)
          DataChangedEvent(sender);
      }
    }

    private void cbCheckPriceVersusBuying_CheckedChanged(object sender, EventArgs e)
    {
      if (enableEvents)
      {
        dataChanged = true;
        leMinBuyingPriceMargin.Enabled = cbCheckPriceVersusBuying.Checked;
        if (DataChangedEvent != null)
          DataChangedEvent(sender);
      }
    }

    private void ChangePriceRoundingPreview(object sender, EventArgs e)
    {
      if (enableEvents)
      {
        dataChanged = true;
        // Also marks the control as changed, because changing either rounding combo changes the
        // saved setting.
        lPriceRoundingPreview.Text = GetRoundingPreview(123.43, cmbPriceRoundingType.SelectedIndex, cmbPriceRoundingMask.SelectedItem);
        if (enableEvents && (this.DataChangedEvent != null))
          this.DataChangedEvent(sender);
      }
    }

    private void ChangeOrderRoundingPreview(object sender, EventArgs e)
    {
      if (enableEvents)
      {
        dataChanged = true;
        lOrderRoundingPreview.Text = GetRoundingPreview(123.43, cmbOrderRoundingType.SelectedIndex, cmbOrderRoundingMask.SelectedItem);
        if (enableEvents && (this.DataChangedEvent != null))
          this.DataChangedEvent(sender);
      }
    }

    /// <summary>
    /// Rebuilds the list from the constructor's elements in their order; lbOrderNumber_DrawItem
    /// relies on this when it reads Elements by the list index. The finally block ensures EndUpdate
    /// runs even if filling fails. The preview, settings control and buttons are then refreshed
    /// from the new list.
    /// </summary>
    private void ShowElements(int selectedIndex)
    {
      lbOrderNumber.BeginUpdate();
      try
      {
        lbOrderNumber.Items.Clear();
        for (int i = 0; i <= orderNumberConstuctor.Elements.Count - 1; i++)
          lbOrderNumber.Items.Add(orderNumberConstuctor.Elements[i]);
        if (selectedIndex > -1)
          lbOrderNumber.SelectedIndex = selectedIndex;
      }
      finally
      {
        lbOrderNumber.EndUpdate();
      }
      ShowOrderNumberPreview();
      ShowSettingsControl();
      UpdateButtonStates();
    }

    private void UpdateButtonStates()
    {
      // Delete needs an item to be selected.
      btnDelete.Enabled = (lbOrderNumber.Items.Count > 0) && (lbOrderNumber.SelectedIndex > -1);

      // Bit 0 stands for the customer-number element and bit 1 for the order-number element. Both
      // start as allowed, and finding an element of that type clears its bit, so each add button
      // is enabled only while no element of its type exists.
      BitArray NotAllowed = new BitArray(new bool[] { true, true });
      for (int i = 0; i <= orderNumberConstuctor.Elements.Count - 1; i++)
        switch (orderNumberConstuctor.Elements[i].ElementType)
        {
          case OrderNumberElementType.CstNumberElement:
            NotAllowed.Set(0, false);
            break;
          case OrderNumberElementType.OrderNumberElement:
            NotAllowed.Set(1, false);
            break;
        }
      btnCustomerNumber.Enabled = NotAllowed.Get(0);
      btnOrderNumber.Enabled = NotAllowed.Get(1);
    }

    private void lbOrderNumber_DrawItem(object sender, DrawItemEventArgs e)
    {
      //http://www.codeproject.com/Articles/19791/Ownerdraw-Hottrack-tooltips-for-a-ListBox-control

      if (e.Index == -1) return; //screens without entries
      // Finds the item under the mouse cursor so it can be drawn in its solid color as a hover
      // highlight.
      int HotIndex = lbOrderNumber.IndexFromPoint(lbOrderNumber.PointToClient(Cursor.Position));

      // Insets the drawn box by 2 pixels on each side, so neighbouring items show a gap.
      Rectangle newRect = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, e.Bounds.Width - 4, e.Bounds.Height - 4);

      Color c = (Color)((IOrderNumberElement)lbOrderNumber.Items[e.Index]).Tag;
      Color t = SystemColors.ControlText;
      // Selected items use the system highlight colors. The hovered item is filled with the
      // element's own color. All other items get a vertical gradient from the window color to a
      // very light tint of that color.
      if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
      {
        c = SystemColors.Highlight;
        t = SystemColors.HighlightText;
        e.Graphics.FillRectangle(new SolidBrush(c), newRect);
      }
      else
        if (e.Index == HotIndex)
        e.Graphics.FillRectangle(new SolidBrush(c), newRect);
      else
        e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(newRect, SystemColors.Window, ControlPaint.LightLight(c), 90f), newRect);

      // The border uses a darker shade of the current fill color.
      e.Graphics.DrawRectangle(new Pen(ControlPaint.Dark(c)), newRect);

      // The first image is drawn 6 pixels in from the left and centred vertically. The text starts
      // after the image plus a 10-pixel margin.
      e.Graphics.DrawImage(ilImages.Images[0], e.Bounds.X + 6, e.Bounds.Y + (e.Bounds.Height - ilImages.ImageSize.Height) / 2, ilImages.ImageSize.Width, ilImages.ImageSize.Height);

      using (StringFormat sf = new StringFormat())
      {
        sf.Alignment = StringAlignment.Near;
        sf.LineAlignment = StringAlignment.Center;
        e.Graphics.DrawString(GetElementText(orderNumberConstuctor.Elements[e.Index]), this.Font, new SolidBrush(t),
          new RectangleF(e.Bounds.X + 10 + ilImages.ImageSize.Width, e.Bounds.Y + 4, e.Bounds.Width - ilImages.ImageSize.Width - 10, e.Bounds.Height - 4),
          sf);
      }
    }

  }
}
