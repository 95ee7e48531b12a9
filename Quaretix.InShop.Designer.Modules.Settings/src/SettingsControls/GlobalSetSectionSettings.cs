/*
 * Writes the values edited in this settings control back to stored global settings and role
 * discounts. SaveSettings first refuses when the control is read-only or when CheckOrderSettings
 * fails. It then copies control states into the price settings section, grouped under the
 * subsections BASIC, AMOUNTPRICES, ACTIONPRICES and INTERNATIONAL, and saves the margin discounts
 * on the role's rights holder. After that it writes the order settings, order numbering,
 * order-state texts, order states and mail settings. It finishes with the price adjustment section
 * and the temporary reservation settings, then clears dataChanged.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Settings.SettingsControls;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.DesignerInterfaces;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
	public partial class GlobalSetSectionSettings : System.Windows.Forms.UserControl, ISettingsInterface, IReportsChanges
	{
        /// <summary>
        /// Returns false before any write when the control is read-only or the order check fails,
        /// and returns true once every section has been saved.
        /// </summary>
        public bool SaveSettings()
		{
            if (this.ReadOnly) return false;

            // The order check runs before any value is written, so a failed check leaves every
            // section unchanged.
            if (!this.CheckOrderSettings())
                return false;

            // Basic Price Settings
            {
                GlobalSettValue gsValue;

                // When no country is selected, DEFAULTCOUNTRY is not written and keeps its stored
                // value.
                if (selectedCountry != null)
                    gsValue = priceSettings.SetValue("BASIC", "DEFAULTCOUNTRY", selectedCountry.ISObject.ExternalID);

				gsValue = priceSettings.SetValue("BASIC", "IAMTAXPAYER", this.chkIAmTaxPayer.Checked);
	            gsValue = priceSettings.SetValue("BASIC", "SHIPPING_VATRATE_BYPRODUCTS", this.chkShippingVATRateByOrderedProducts.Checked);
	            gsValue = priceSettings.SetValue("BASIC", "RECALCAFTERMULTIPLICATION.ENABLED", this.chkPriceRecalcAfterMultiplicationEnabled.Checked);
	            // The mode is stored as the zero-based index as it stands, unlike the apply-way
	            // and rounding-type keys below, which store the index plus one.
	            gsValue = priceSettings.SetValue("BASIC", "RECALCAFTERMULTIPLICATION.MODE", this.cbPriceRecalcAfterMultiplicationMode.SelectedIndex);
	            
                gsValue = priceSettings.SetValue("BASIC", "USINGBUYINGPRICE", this.cbUsingBuyingPrice.Checked);
                // Also sets the flag on the live price module, not only in the stored settings.
                InstanceInfo.Infrastructure.BusinessCore.PriceModule.UsingBuyingPrice = this.cbUsingBuyingPrice.Checked;
                // A disabled margin field skips the discount write entirely. The discount is
                // created for this role level on first use and reused afterwards.
                if (this.leBuingPriceMargin.Enabled)
                {
                    if (buyingPriceDiscount == null)
                        this.buyingPriceDiscount = this.role.RightsHolder.AddDiscountForLevel(this.level, EnumDiscountType.BuyingPrice);
                    this.buyingPriceDiscount.Value = this.leBuingPriceMargin.Text.Trim() == string.Empty ? 0 : System.Convert.ToDouble(this.leBuingPriceMargin.Text, new CultureInfo("en-US"));
                    this.buyingPriceDiscount.Save();
                    // The role is saved after its discount.
                    this.role.Save();
                }

                gsValue = priceSettings.SetValue("BASIC", "USINGRECOMMENDEDPRICE", this.cbUsingRecommendedPrice.Checked);
                InstanceInfo.Infrastructure.BusinessCore.PriceModule.UsingRecommendedPrice = this.cbUsingRecommendedPrice.Checked;
                if (this.leRecommendedPriceMargin.Enabled)
                {
                    if (recommPriceDiscount == null)
                        this.recommPriceDiscount = this.role.RightsHolder.AddDiscountForLevel(this.level, EnumDiscountType.RecommendedPrice);
                    this.recommPriceDiscount.Value = this.leRecommendedPriceMargin.Text.Trim() == string.Empty ? 0 : System.Convert.ToDouble(this.leRecommendedPriceMargin.Text, new CultureInfo("en-US"));
                    this.recommPriceDiscount.Save();
                    this.role.Save();
                }

                // Unlike the two options above, this flag is only stored and is not pushed to the
                // price module.
                gsValue = priceSettings.SetValue("BASIC", "CHECKPRICEVERSUSBUYING", this.cbCheckPriceVersusBuying.Checked);
                if (this.leMinBuyingPriceMargin.Enabled)
                {
                    if (minBuyingPriceDiscount == null)
                        this.minBuyingPriceDiscount = this.role.RightsHolder.AddDiscountForLevel(this.level, EnumDiscountType.MinBuyingPrice);
                    this.minBuyingPriceDiscount.Value = this.leMinBuyingPriceMargin.Text.Trim() == string.Empty ? 0 : System.Convert.ToDouble(this.leMinBuyingPriceMargin.Text, new CultureInfo("en-US"));
                    this.minBuyingPriceDiscount.Save();
                    this.role.Save();
                }

                // The combo index is zero-based while the stored value is one-based, so the first
                // item is stored as 1.
                gsValue = priceSettings.SetValue("BASIC", "COMPONENTDISCOUNTAPPLYWAY", this.cmbComponentDiscountApplyWay.SelectedIndex + 1);
				gsValue = priceSettings.SetValue("BASIC", "COMPONENTROUNDINGTYPE", this.cmbPriceRoundingType.SelectedIndex + 1);
				// The mask comes from the selected item and is converted with en-US rules, so a
				// dot is read as the decimal separator.
				gsValue = priceSettings.SetValue("BASIC", "COMPONENTROUNDINGMASK", System.Convert.ToDouble(this.cmbPriceRoundingMask.SelectedItem, new CultureInfo("en-US")));
                gsValue = priceSettings.SetValue("BASIC", "NOTAPPPLYDISCOUNTONTINDIVIDUALPRICE", this.chbIndividualPrice.Checked);
                gsValue = priceSettings.SetValue("BASIC", "NOTAPPPLYDISCOUNTONTGROUPPRICE", this.chbPriceGroup.Checked);
                gsValue = priceSettings.SetValue("BASIC", "DISCOUNTWAY", this.cbDiscountWay.SelectedIndex);
                gsValue = priceSettings.SetValue("BASIC", "SPDISCOUNTWAY", this.cbSpDiscountWay.SelectedIndex);
                gsValue = priceSettings.SetValue("BASIC", "MINSELLINGPRICEIN30DAYSASCATALOGUEPRICE", this.chkUseMinHistoricPriceAsCataloguePrice.Checked);
                gsValue = priceSettings.SetValue("BASIC", "MINSELLINGPRICEIN30DAYS_EUONLY", this.chkMinHistoricPriceOnlyInEU.Checked);

                gsValue = priceSettings.SetValue("AMOUNTPRICES", "APPLYAMOUNTPRICES", this.chbAmountPricesEnabled.Checked);
                // With no selection, DISCOUNTAPPLY falls back to 0 and INCLUDEMINLIMIT falls back
                // to true.
                if (this.cbAplyDiscountOnAmountPrices.SelectedItem != null)
                    gsValue = priceSettings.SetValue("AMOUNTPRICES", "DISCOUNTAPPLY", (int)(this.cbAplyDiscountOnAmountPrices.SelectedItem as ComboItem).Value);
                else
                    gsValue = priceSettings.SetValue("AMOUNTPRICES", "DISCOUNTAPPLY", 0);
                if (cbAmountLimit.SelectedItem != null)
                    gsValue = priceSettings.SetValue("AMOUNTPRICES", "INCLUDEMINLIMIT", (bool)(this.cbAmountLimit.SelectedItem as ComboItem).Value);
                else
                    gsValue = priceSettings.SetValue("AMOUNTPRICES", "INCLUDEMINLIMIT", true);
			    gsValue = priceSettings.SetValue("AMOUNTPRICES", "ALWAYSUSEBETTERAMOUNTPRICE", this.chkAlwaysUseBetterAmountPrice.Checked, true);

			    gsValue = priceSettings.SetValue("ACTIONPRICES", "USEACTIONPRICEONLYFORSELECTEDCURRENCY", rbActionPriceRecalcDisabled.Checked, true);
			    gsValue = priceSettings.SetValue("ACTIONPRICES", "USEACTIONDISCOUNTLIMITONACTIONPRICE", chkUseActionDiscountLimitOnActionPrice.Checked, true);
			    gsValue = priceSettings.SetValue("ACTIONPRICES", "ACTIONPRICERECALCFORCURRENCIESWHENNOACTIONDISCOUNT", chkActionPriceRecalcOnlyWithoutActionDiscount.Checked, true);
			    gsValue = priceSettings.SetValue("ACTIONPRICES", "ALWAYSUSEBETTERACTIONPRICE", this.chkAlwaysUseBetterActionPrice.Checked, true);

				gsValue = priceSettings.SetValue("INTERNATIONAL", "AutoUpdateCurrencyRates", this.chkAutoUpdateExchangeRates.Checked, true);
				// The display text of the selected item is stored, not its index.
				gsValue = priceSettings.SetValue("INTERNATIONAL", "AutoUpdateCurrencyRatesFrom", this.cbAutoExchangeRatesFrom.SelectedItem.ToString(), true);
				gsValue = priceSettings.SetValue("INTERNATIONAL", "AutoUpdateCurrencyRatesPeriod", this.cbAutoUpdatePeriod.SelectedItem.ToString(), true);

				gsValue = priceSettings.SetValue("INTERNATIONAL", "VATMODE", this.cbInternationalVATMode.SelectedIndex + 1, true);
				gsValue = priceSettings.SetValue("INTERNATIONAL", "IAMTAXPAYERINEU", this.chkIAmTaxPayerInEU.Checked, true);

			    // vatMode is reused twice. It first holds the price type for RECALC_VAT_PRICETYPE
			    // and later holds the verification level name.
			    string vatMode = String.Empty;
			    EnumTaxPayerVerificationLevel verificationLevel;

				if (chkUseDefCountryVATForPrice.Checked)
				{
					int priceTypeIndex = this.cbRecalcPriceWithDefCountry.SelectedIndex;
					// Index 0 maps to "WITHOUTVAT" and any other index maps to "WITHVAT". When the
					// checkbox is unchecked, an empty string is stored instead.
					if (priceTypeIndex == 0) vatMode = "WITHOUTVAT"; else vatMode = "WITHVAT";
				};
				gsValue = priceSettings.SetValue("INTERNATIONAL", "RECALC_VAT_PRICETYPE", vatMode);				
				gsValue = priceSettings.SetValue("INTERNATIONAL", "NO_VAT_OUTSIDE_EU", chkNoVATOutsideEU.Checked);
				gsValue = priceSettings.SetValue("INTERNATIONAL", "NO_VAT_TO_REGISTERED_FOR_VAT_IN_EU", chkAllowNoVatToRegisteredInEU.Checked);

				// This default is used when no verification level is selected, which is index -1.
				verificationLevel = EnumTaxPayerVerificationLevel.VerificationOptional;
				if (cbVATRegistrationVerificationLevel.SelectedIndex != -1)
				    verificationLevel = comboIndexToVerificationLevel(cbVATRegistrationVerificationLevel.SelectedIndex);
			    // The level is stored as its enum member name text.
			    vatMode = verificationLevel.ToString();
				gsValue = priceSettings.SetValue("INTERNATIONAL", "REGISTERED_FOR_VAT_VERIFICATION_LEVEL", vatMode);
                
				gsValue = priceSettings.SetValue("INTERNATIONAL", "NO_ONLINE_PAYMENT_WITHOUTVAT_EU", chkNoOnlinePaymentWithoutVATInEU.Checked);
                gsValue = priceSettings.SetValue("INTERNATIONAL", "NO_ONLINE_PAYMENT_WITHOUTVAT_LOCAL", chkNoOnlinePaymentWithoutVATLocal.Checked);
                gsValue = priceSettings.SetValue("INTERNATIONAL", "COUNTRYBYIP_REQUIRED", chkCheckCountryByIP.Checked);

                // PrepareForUpdate is called before Save here, and the same pairing is used for
                // every section below.
                this.priceSettings.PrepareForUpdate();
                this.priceSettings.Save();
            }
			
            // Orders Settings
            {
				GlobalSettValue gsValue;

				// int.Parse uses the current culture, so an empty or non-numeric expiration time
				// throws.
				gsValue = this.orderSettings.SetValue("GENERAL", "EXPIRATIONTIME", int.Parse(this.leExpirationTime.Text));
                // order rounding
                gsValue = this.orderSettings.SetValue("GENERAL", "ORDERROUNDINGTYPE", this.cmbOrderRoundingType.SelectedIndex + 1);
                gsValue = this.orderSettings.SetValue("GENERAL", "ORDERROUNDINGMASK", System.Convert.ToDouble(this.cmbOrderRoundingMask.SelectedItem, new CultureInfo("en-US")));
                // PaymentFree By Delivery
                gsValue = this.orderSettings.SetValue("GENERAL", "PAYMENTFREEBYDELIVERY", this.chbPaymentFreeByDelivery.Checked);
                // PreOrder dezactivation 
                if (this.orderSettings.FindSubSection("preorder") == null)
                {
                    // Creates the PREORDER subsection when the lookup finds none, before the two
                    // preorder values are set.
                    GlobalSettSubSection gss = this.orderSettings.AddNewSubSection();
                    gss.SubSectionCode = "PREORDER";
                }
                gsValue = this.orderSettings.SetValue("PREORDER", "NOTINSTORE", this.chbPreOrderNotInStore.Checked);
                gsValue = this.orderSettings.SetValue("PREORDER", "PREPARING", this.chbPreOrderPreparing.Checked);

                this.orderSettings.PrepareForUpdate();
                this.orderSettings.Save();

                // Order numbering elements are written only after the order settings themselves
                // have been saved.
                this.orderNumberConstuctor.WriteElements();

                SaveOrderStatesTexts();

                // Order states and mail settings are saved only when they are present.
                if (this._orderStates != null)
                {
                    this._orderStates.Save();
                }

                if (this._mailSetting != null)
                {
                    this._mailSetting.Save();
                }

                // Other modules are notified only when the order states were flagged as changed.
                if (_orderStatesChanged)
                    NotifyOtherModulesOrderStatesChanged();
            }

            // The price adjustment section is saved after both blocks, outside the order block.
            this.priceAdjustSection.PrepareForUpdate();
            this.priceAdjustSection.Save();

            // The reservation settings are saved through the business core that is passed in.
            InstanceInfo.Infrastructure.BusinessCore.TempProductReservationsSettings.Save(InstanceInfo.Infrastructure.BusinessCore);

            // The changed flag is cleared only after every save above has run, so an exception
            // earlier leaves it set.
            this.dataChanged = false;
            return true;
		}

	    /// <summary>
	    /// Converts the zero-based combo index through short into the enum, so index 0 gives the
	    /// member whose value is 1.
	    /// </summary>
	    private EnumTaxPayerVerificationLevel comboIndexToVerificationLevel(int index)
        {
            return (EnumTaxPayerVerificationLevel)(short)(index + 1);
        }
    }
}
