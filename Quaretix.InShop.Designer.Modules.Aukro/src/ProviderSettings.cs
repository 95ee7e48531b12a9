/*
 * Shows and edits one auction provider's settings in a tabbed WinForms dialog: account access and
 * seller address, default auction options, and delivery and payment rules. The constructor builds
 * the controls, swaps in localized captions and fills every list with its options. Options come
 * from the current auction provider's attribute columns and from the business core's price lists.
 * A caller then passes a provider to UpdateGuiData, which fills the controls while the shared
 * disableEvents flag silences the change handlers. After that, each handler writes the edited
 * value straight into that provider and marks the form dirty. The save, close and apply buttons
 * persist that same in-memory object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Modules.Aukro;
using Quaretix.InShop.Misc.Xml;


namespace Quaretix.InShop.Designer.Modules.Aukro
{
	public class ProviderSettings : Form
	{
		#region Controls
		/// <summary>
		/// Controls are created in InitializeComponent. UpdateGui runs after it and overwrites most
		/// captions with localized text.
		/// </summary>
		private TabControl tabControl;
		private TabPage tpLink;
		private GroupBox gbAdress;
		private Label lCountry;
		private ComboBox cbRegion;
		private ComboBox cbCountry;
		private Label lRegion;
		private GUI.Components.AVLabeledEdit txCity;
		private GroupBox gbLink;
		private GUI.Components.AVLabeledEdit txWebApiKey;

		private GUI.Components.AVLabeledEdit txPassword;
		private GUI.Components.AVLabeledEdit txUserName;
		private TabPage tpProperties;
		private GroupBox gbExtras;
		/// <summary>
		/// CheckOnClick is set in the designer, so one click both selects and toggles an item. The
		/// mask handlers read CheckedItems in their SelectedIndexChanged handlers.
		/// </summary>
		private CheckedListBox chbExtras;
		private GroupBox groupBox5;
		private Label lDuration;
		private ComboBox cbDuration;
		private ComboBox cbMeasurementUnit;
		private Label lMeasurementUnit;
		private GroupBox gbPrices;
		private ComboBox cbPriceList;
		private RadioButton rbspePricelist;
		private RadioButton rbEndPrice;
		private TabPage tpDelivery;
		private TextBox txDeliveryInfo;
		private Label lDeliveryInfo;
		private GUI.Components.AVLabeledEdit txBankAccount2;
		private GUI.Components.AVLabeledEdit txBankAccount1;
		private GroupBox gbPayConds;
		private CheckedListBox chbPayConds;
		private GroupBox gbPayWay;
		private CheckedListBox chbPayWay;
		private GroupBox gbPaymentUponAccept;
		private GroupBox gbPaymentBefore;
		private Button btnSaveAndClose;
		private Button btnCancel;
		private Controls.paymentSelect psPersonCollect;
		private Controls.paymentSelect psCourierService2;
		private Controls.paymentSelect psCashOnDelivery;
		/// <summary>
		/// panel4 and panel3 hold the small column headings above the payment rows in each group.
		/// UpdateGui does not touch their labels, so the designer texts stay.
		/// </summary>
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label lCount2;
		private System.Windows.Forms.Label lFirstItem2;
		private System.Windows.Forms.Label lNextItem2;
		private Controls.paymentSelect psShipmentAbroad;
		private Controls.paymentSelect psCourierService;
		private Controls.paymentSelect psEmail;
		private Controls.paymentSelect psRecommendedParcel;
		private Controls.paymentSelect psValuableLetter;
		private Controls.paymentSelect psGeneralLetter;
		private Controls.paymentSelect psEMS;
		private Controls.paymentSelect psValuableParcel;
		private Controls.paymentSelect psCommercialParcel;
		private Controls.paymentSelect psGeneralParcel;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label lCount;
		private System.Windows.Forms.Label lFirstItem;
		private System.Windows.Forms.Label lNextItem;
		private Label lBilling;
		private GUI.Components.AVComboBox cbBilling;
		private Button btnSave;
		private Label lPostCode;
		/// <summary>
		/// The designer gives this box the mask "000 00" with a space as prompt character.
		/// </summary>
		private MaskedTextBox txPostCode;
		private Button btnTestConnection;
		private Button btnChangePassword;
		private Button btnApplySettings;
		private Controls.paymentSelect psAukropointCash;
		private Controls.paymentSelect psAukropoint;

		#endregion

		/// <summary>
		/// The provider being edited. It stays null until UpdateGuiData runs, and every change
		/// handler checks for null before writing. Edits go into this object in place, not into a
		/// copy.
		/// </summary>
		private Quaretix.InShop.Modules.Aukro.AuctionProvider actualItem = null;
		/// <summary>
		/// True only while UpdateGuiData is filling the controls. The change handlers and
		/// DataChanged test it so that programmatic fills are not taken for user edits.
		/// </summary>
		private bool disableEvents = false;
		/// <summary>
		/// Set by DataChanged and cleared by DataUnchanged. btnCancel_Click reads it to decide
		/// whether to offer saving.
		/// </summary>
		private bool dataChanged = false;

		public ProviderSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow InitializeComponent because it writes into the controls created there.
			// actualItem is still null, so any change handler raised meanwhile writes nothing to a
			// provider.
			this.UpdateGui();
		}  //ProviderSettings

		/// <summary>
		/// Replaces the designer's fixed captions with localized strings and then loads the list
		/// options. The constructor calls it once, before any provider is bound.
		/// </summary>
		private void UpdateGui()
		{
			//Caption
			this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.AukroProviderSettings);
			this.tpLink.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenLogin);
			this.tpDelivery.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenSettingsPayment);
			this.tpProperties.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.PreDefinedPayments);
			//Tab0
			this.gbLink.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.AukroCzAccess);
			this.txPassword.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.Pass);
			this.txUserName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.Name);
			this.txWebApiKey.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.WebAPIKey);
			this.txCity.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.City);
			this.lPostCode.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.PostCode);
			// lRegion gets the Region text and lCountry gets the Country text. The designer places
			// lRegion above cbRegion and lCountry above cbCountry.
			this.lRegion.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.Region);
			this.lCountry.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.Country);
			//Tab1
			this.gbExtras.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.GeneralExtrasSelect);
			this.lDuration.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.AuctionLength);
			this.lMeasurementUnit.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.BasicUnitOfMeasure);
			this.gbPrices.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ItemAuctionPrice);
			this.rbEndPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.AlwaysUsePriceEndUser);
			this.rbspePricelist.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SpecialPriceListUse);
			//Tab2
			this.lBilling.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenWhoBearsTheCostOfTransport);
			this.psCashOnDelivery.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenPaymentReceipt);
			this.psCommercialParcel.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenPackageBusiness);
			this.psCourierService.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenCourierService);
			// Both courier rows use the same caption. On screen they are told apart only by the
			// group box that holds them.
			this.psCourierService2.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenCourierService);
			this.psEmail.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenEMail);
			this.psEMS.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenEMS);
			this.psGeneralLetter.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenGeneralLetter);
			this.psGeneralParcel.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenGeneralPackage);
			this.psPersonCollect.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenPersonalAcceptance);
			this.psAukropoint.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenPlaceAukroPoint);
			// Both AukroPoint rows share one caption in the same way; one sits under payment up
			// front, the other under payment on acceptance.
			this.psAukropointCash.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenPlaceAukroPoint);
			this.psRecommendedParcel.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenRecommendedMail);
			this.psShipmentAbroad.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenDeliveryAbroad);
			this.psValuableLetter.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenWrittenValue);
			this.psValuableParcel.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenValuablePackage);
			this.gbPayConds.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.FurtherDeliveryConditions);
			this.gbPaymentBefore.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenPayUpFront);
			// The on-acceptance group box reuses the caption string that psPersonCollect also
			// uses.
			this.gbPaymentUponAccept.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenPersonalAcceptance);
			this.gbPayWay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenPaymentMethod);
			this.txBankAccount1.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.BankAccount1);
			this.txBankAccount2.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.BankAccount2);
			this.lDeliveryInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.HiddenDeliveryDetails);
			// Common
			this.btnTestConnection.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.TestingConnections);

			//Get options for drop down lists from business core
			this.LoadAukroAttrsOptions();
		}  //UpdateGui

		private void LoadAukroAttrsOptions()
		{
			//Duration
			cbDuration.Items.Clear();
			// A missing attribute column leaves its list empty instead of failing. Lists are
			// cleared first, so calling this again does not duplicate items.
			AttributeColumn attr = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn((int)AukroAttrIDs.ACTIVITE);
			if (attr != null)
				for (int i = 0; i < attr.Options.Count; i++)
					cbDuration.Items.Add(attr.Options[i]);

			//MeasurementUnit
			cbMeasurementUnit.Items.Clear();
			attr = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn((int)AukroAttrIDs.MEASUREMENTUNIT);
			if (attr != null)
				for (int i = 0; i < attr.Options.Count; i++)
					cbMeasurementUnit.Items.Add(attr.Options[i]);

			//Billing
			cbBilling.Items.Clear();
			// cbBilling is an AVComboBox but is filled and matched like the plain combo boxes.
			// SetComboBoxIndex accepts it as a ComboBox.
			attr = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn((int)AukroAttrIDs.BILLING);
			if (attr != null)
				for (int i = 0; i < attr.Options.Count; i++)
					cbBilling.Items.Add(attr.Options[i]);

			//PayWay
			chbPayWay.Items.Clear();
			attr = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn((int)AukroAttrIDs.PAYWAY);
			if (attr != null)
			{
				for (int i = 0; i < attr.Options.Count; i++)
				{
					// Cuts the description at the first " - " and closes the bracket, so "Card
					// (fee - 2%)" becomes "Card (fee)". This edits the shared option object
					// itself. A later load finds no " - " and leaves the text as it is.
					if ((attr.Options[i] as AttributeColumnOption).Description.Contains(" - "))
					{
						(attr.Options[i] as AttributeColumnOption).Description =
							(attr.Options[i] as AttributeColumnOption).Description.Remove((attr.Options[i] as AttributeColumnOption).Description.IndexOf(" - "))
								+ ")";
					}
					chbPayWay.Items.Add(attr.Options[i]);
							
				}
			}

			//Paymentconditions
			chbPayConds.Items.Clear();
			attr = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn((int)AukroAttrIDs.PAYMENTCONDITIONS);
			// Options whose Description is exactly "-" are left out of this list. They can never
			// be checked here, so their values never enter PreferredExtraPayConds from the form.
			if (attr != null)
				for (int i = 0; i < attr.Options.Count; i++)
					if ((attr.Options[i] as AttributeColumnOption).Description != "-")
					{
						// Same cut as for the payment ways, applied to the shared option object. A
						// description like "Insured (extra - 5%)" is stored back as "Insured
						// (extra)".
						if ((attr.Options[i] as AttributeColumnOption).Description.Contains(" - "))
						{
							(attr.Options[i] as AttributeColumnOption).Description =
								(attr.Options[i] as AttributeColumnOption).Description.Remove((attr.Options[i] as AttributeColumnOption).Description.IndexOf(" - "))
									+ ")";
						}
						chbPayConds.Items.Add(attr.Options[i]);
				}

			//Country
			cbCountry.Items.Clear();
			attr = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn((int)AukroAttrIDs.COUNTRY);
			if (attr != null)
				for (int i = 0; i < attr.Options.Count; i++)
					cbCountry.Items.Add(attr.Options[i]);

			//Region
			cbRegion.Items.Clear();
			// The region list is loaded in full and is not narrowed by the chosen country. No
			// handler here links the two lists.
			attr = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn((int)AukroAttrIDs.REGION);
			if (attr != null)
				for (int i = 0; i < attr.Options.Count; i++)
					cbRegion.Items.Add(attr.Options[i]);
			
			//Extra
			chbExtras.Items.Clear();
			attr = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn((int)AukroAttrIDs.ADDITIONALOPTIONS);
			if (attr != null)
				for (int i = 0; i < attr.Options.Count; i++)
					chbExtras.Items.Add(attr.Options[i]);

			// Price lists come from the business core, not from the auction attributes.
			// UpdateGuiData looks up the stored id among these items.
			PriceListCollection priceLists = InstanceInfo.Infrastructure.BusinessCore.GetPriceLists();
			this.cbPriceList.Items.Clear();
			for ( int i = 0; i < priceLists.Count; i++)
			{
				this.cbPriceList.Items.Add(priceLists[i]);
			}
		}  //LoadAukroAttrsOptions


		/// <summary>
		/// All Format handlers show an option's Description while keeping the option object itself
		/// as the list item.
		/// </summary>
		private void cbCountry_Format(object sender, ListControlConvertEventArgs e)
		{ //draw Description from Value type AttributeColumnOption
			// Only AttributeColumnOption items may be placed in the lists that use these Format
			// handlers. Any other item makes the as-cast yield null, and reading Description then
			// throws.
			e.Value = (e.ListItem as AttributeColumnOption).Description;
		}  //cbCountry_Format

		/// <summary>
		/// Marks the form dirty and enables both save buttons, except while controls are being
		/// filled programmatically.
		/// </summary>
		private void DataChanged()
		{
			// Payment_OnChange has no guard of its own. This check is what keeps rows filled by
			// UpdatePayments during loading from marking the form dirty.
			if (!disableEvents)
			{
				dataChanged = true;
				btnSave.Enabled = true;
				btnSaveAndClose.Enabled = true;
			}
		}  //DataChanged


		private void cbRegion_Format(object sender, ListControlConvertEventArgs e)
		{ //draw Description from Value type AttributeColumnOption
			e.Value = (e.ListItem as AttributeColumnOption).Description;
		}  //cbRegion_Format


		private void chbExtras_Format(object sender, ListControlConvertEventArgs e)
		{ //draw Description from Value type AttributeColumnOption
			e.Value = (e.ListItem as AttributeColumnOption).Description;
		}  //chbExtras_Format


		private void cbMeasurementUnit_Format(object sender, ListControlConvertEventArgs e)
		{ //draw Description from Value type AttributeColumnOption
			e.Value = (e.ListItem as AttributeColumnOption).Description;
		}  //cbMeasurementUnit_Format


		private void cbDuration_Format(object sender, ListControlConvertEventArgs e)
		{ //draw Description from Value type AttributeColumnOption
			e.Value = (e.ListItem as AttributeColumnOption).Description;
		}  //cbDuration_Format


		private void chbPayWay_Format(object sender, ListControlConvertEventArgs e)
		{ //draw Description from Value type AttributeColumnOption
			e.Value = (e.ListItem as AttributeColumnOption).Description;
		}  //chbPayWay_Format


		private void chbPayConds_Format(object sender, ListControlConvertEventArgs e)
		{ //draw Description from Value type AttributeColumnOption
			e.Value = (e.ListItem as AttributeColumnOption).Description;
		}  //chbPayConds_Format


		private void cbBilling_Format(object sender, ListControlConvertEventArgs e)
		{ //draw Description from Value type AttributeColumnOption
			e.Value = (e.ListItem as AttributeColumnOption).Description;
		}  //cbBilling_Format


		/// <summary>
		/// Selects the item whose stored string equals Value as formatted by XmlFormatter. If
		/// several match, the last one wins. If none match, the current selection stays as it was.
		/// </summary>
		private void SetComboBoxIndex(ComboBox combo, object Value)
		{
			// Matching is done on strings. The provider's value is formatted once and compared
			// with each option's Value using ==, which is ordinal and case-sensitive.
			string v = XmlFormatter.Format(Value);
			for (int i = 0; i < combo.Items.Count; i++)
			{
				if ((combo.Items[i] as AttributeColumnOption).Value == v)
				{
					combo.SelectedIndex = i;
				}
			}
		}  //SetComboBoxIndex


		/// <summary>
		/// Checks each item whose bits all lie inside Value. With item values 1, 2 and 4 and Value
		/// 5, items 1 and 4 are checked. An item valued 0 is always checked.
		/// </summary>
		private void SetCheckBoxlistIndex(CheckedListBox listBox, int Value)
		{
			for (int i = 0; i < listBox.Items.Count; i++)
			{
				int iVal = (int)XmlFormatter.Parse((listBox.Items[i] as AttributeColumnOption).Value, typeof(int));
				// Item values are expected to be distinct single-bit flags, matching the way the
				// SelectedIndexChanged handlers add them up.
				bool isChecked = ((iVal | Value) == Value);
				// Items outside the mask are explicitly unchecked. Loading a second provider
				// therefore clears the checks left by the first.
				listBox.SetItemChecked(i, isChecked);
			}

		}  //SetCheckBoxListIndex


		/// <summary>
		/// Loads a provider into the controls and keeps it as the object every handler edits.
		/// Controls are filled with events suppressed, so loading neither writes values back nor
		/// enables the save buttons.
		/// </summary>
		public void UpdateGuiData(Quaretix.InShop.Modules.Aukro.AuctionProvider provider)
		{
			// provider must not be null. It is stored before anything else, and the first property
			// read inside the try block dereferences it.
			actualItem = provider;
			// Disables both save buttons up front. The filling below cannot enable them again
			// because disableEvents is set.
			DataUnchanged();

			// Set only after DataUnchanged, and reset in finally, so an exception while filling
			// cannot leave every change handler silenced.
			this.disableEvents = true;
			try
			{
				// Common
				this.txBankAccount1.Text = actualItem.PreferredBankAccount1;
				this.txBankAccount2.Text = actualItem.PreferredBankAccount2;
				this.txCity.Text = actualItem.PreferredCity;
				this.txDeliveryInfo.Text = actualItem.PreferredDeliveryInfo;
				// The field is read-only and shows the stored hash. A new password goes in only
				// through btnChangePassword_Click.
				this.txPassword.Text = actualItem.UserHashPassword;
				this.txPostCode.Text = actualItem.PreferredPostCode;
				this.txUserName.Text = actualItem.UserName;
				this.txWebApiKey.Text = actualItem.WebAPIkey;
				// When a stored value matches no option, the combo keeps whatever it showed
				// before, which can be the previous provider's choice. That shown choice is not
				// written back, because events are suppressed.
				SetComboBoxIndex(cbBilling, actualItem.PreferredBilling);
				SetComboBoxIndex(cbCountry, actualItem.PreferredCountry);
				SetComboBoxIndex(cbRegion, actualItem.PreferredRegion);
				SetComboBoxIndex(this.cbMeasurementUnit, actualItem.PreferredMeasurementUnit);
				SetCheckBoxlistIndex(this.chbPayConds, actualItem.PreferredExtraPayConds);
				SetCheckBoxlistIndex(this.chbPayWay, actualItem.PreferredPayWay);
				SetCheckBoxlistIndex(this.chbExtras, actualItem.PreferredExtraElections);
				SetComboBoxIndex(this.cbDuration, actualItem.PreferredDuration);
				// 0 means end-customer price and 1 means a special price list. Any other value
				// leaves both radio buttons unchecked.
				this.rbEndPrice.Checked = (actualItem.PreferredEndPriceDefinition == 0);
				this.rbspePricelist.Checked = (actualItem.PreferredEndPriceDefinition == 1);
				// Cleared first so that a provider without a matching price list never shows the
				// previous selection.
				this.cbPriceList.SelectedItem = null;
				// A null or empty id skips the lookup, so the price list combo stays with no
				// selection.
				if (!string.IsNullOrEmpty(actualItem.PreferredSpecialPriceList))
				{
					foreach (PriceList price in cbPriceList.Items)
					{
						// Ids are matched case-insensitively, so "AB" and "ab" count as the same
						// list.
						if (price.UniqueID.ToLower() == actualItem.PreferredSpecialPriceList.ToLower())
						{
							this.cbPriceList.SelectedItem = price;
							break;
						}

					}
					// A stored id that matches no current price list is dropped from the provider,
					// so it cannot be saved again.
					if (this.cbPriceList.SelectedItem == null)
						actualItem.PreferredSpecialPriceList = string.Empty;
				}
				// Called inside the try block, so the payment rows are also filled with change
				// handlers silenced.
				this.UpdatePayments();
			}
			finally
			{
				this.disableEvents = false;
			}
		}  //UpdateGuiData


		/// <summary>
		/// Fills each payment row from its provider object and routes that row's changes to the
		/// dirty flag. The form calls this only from UpdateGuiData, inside the suppressed block.
		/// </summary>
		private void UpdatePayments()
		{
			// Binds all fifteen paymentSelect rows on the form, in both groups, to their provider
			// objects. Each row gets its data first and its OnChange subscription second.
			psCashOnDelivery.UpdateGuiData(actualItem.CashOnDelivery);
			psCashOnDelivery.OnChange += new EventHandler(this.Payment_OnChange);
			psCommercialParcel.UpdateGuiData(actualItem.CommercialParcel);
			psCommercialParcel.OnChange += new EventHandler(this.Payment_OnChange);
			psCourierService.UpdateGuiData(actualItem.CourierService);
			psCourierService.OnChange += new EventHandler(this.Payment_OnChange);
			// The second courier row sits under payment on acceptance and is bound to
			// CourierCashService, not CourierService.
			psCourierService2.UpdateGuiData(actualItem.CourierCashService);
			psCourierService2.OnChange += new EventHandler(this.Payment_OnChange);
			psEMS.UpdateGuiData(actualItem.EMS);
			psEMS.OnChange += new EventHandler(this.Payment_OnChange);
			psGeneralLetter.UpdateGuiData(actualItem.GeneralLetter);
			psGeneralLetter.OnChange += new EventHandler(this.Payment_OnChange);
			psGeneralParcel.UpdateGuiData(actualItem.GeneralParcel);
			psGeneralParcel.OnChange += new EventHandler(this.Payment_OnChange);
			psRecommendedParcel.UpdateGuiData(actualItem.RecommendedParcel);
			psRecommendedParcel.OnChange += new EventHandler(this.Payment_OnChange);
			psShipmentAbroad.UpdateGuiData(actualItem.ShipmentAbroad);
			psShipmentAbroad.OnChange += new EventHandler(this.Payment_OnChange);
			psValuableLetter.UpdateGuiData(actualItem.ValuableLetter);
			psValuableLetter.OnChange += new EventHandler(this.Payment_OnChange);
			psValuableParcel.UpdateGuiData(actualItem.ValuableParcel);
			psValuableParcel.OnChange += new EventHandler(this.Payment_OnChange);
			psPersonCollect.UpdateGuiData(actualItem.PersonCollect);
			psPersonCollect.OnChange += new EventHandler(this.Payment_OnChange);
			psAukropoint.UpdateGuiData(actualItem.AukroPoint);
			psAukropoint.OnChange += new EventHandler(this.Payment_OnChange);
			// AukroPointCash is the on-acceptance variant. psAukropoint above is bound to
			// AukroPoint in the pay-up-front group.
			psAukropointCash.UpdateGuiData(actualItem.AukroPointCash);
			psAukropointCash.OnChange += new EventHandler(this.Payment_OnChange);
			psEmail.UpdateGuiData(actualItem.EmailPayment);
			psEmail.OnChange += new EventHandler(this.Payment_OnChange);
		}  //UpdatePayments


		/// <summary>
		/// Only marks the form dirty. Unlike the other handlers, it writes nothing into actualItem
		/// itself.
		/// </summary>
		private void Payment_OnChange(object sender, EventArgs e)
		{
			DataChanged();
		}


		/// <summary>
		/// Edits are already written into actualItem by the handlers. This persists them and
		/// publishes the provider as the instance's current one. With no provider loaded, nothing
		/// is saved.
		/// </summary>
		private void UpdateObject()
		{
			// Without a bound provider, the save buttons do nothing, and btnSave still resets the
			// dirty state.
			if (actualItem != null)
			{
				// Save runs before publishing. If Save throws, the exception propagates and the
				// instance keeps its previous provider.
				actualItem.Save();
				InstanceInfo.Instance.AuctionProvider = actualItem;
			}
		}  //UpdateObject


		private void txUserName_TextChanged(object sender, EventArgs e)
		{
			// The text and list handlers below share this pattern. Nothing is written while no
			// provider is bound or while UpdateGuiData is filling; otherwise the value goes
			// straight into actualItem and the form becomes dirty.
			if ((actualItem != null) && (!disableEvents))
			{
				actualItem.UserName = this.txUserName.Text;
				DataChanged();
			}
		}  //txUserName_TextChanged


		private void cbCountry_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				// Losing the selection writes nothing and does not mark the form dirty. Only a
				// real choice reaches the provider.
				if (cbCountry.SelectedItem != null)
				{
					// The option's Value string is parsed back to int. SetComboBoxIndex later
					// formats that int to find the same option again.
					actualItem.PreferredCountry = (int)XmlFormatter.Parse((cbCountry.SelectedItem as AttributeColumnOption).Value, typeof(int));
					DataChanged();
				}
			}
		}  //cbCountry_SelectedIndexChanged


		private void cbRegion_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				if (cbRegion.SelectedItem != null)
				{
					actualItem.PreferredRegion = (int)XmlFormatter.Parse((cbRegion.SelectedItem as AttributeColumnOption).Value, typeof(int));
					DataChanged();
				}
			}
		}  //cbRegion_SelectedIndexChanged


		private void txCity_TextChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				actualItem.PreferredCity = this.txCity.Text;
				DataChanged();
			}
		}  //txCity_TextChanged

		private void txPostCode_TextChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				// The stored text follows the "000 00" mask. A full entry of the digits 12345
				// reads back as "123 45", with the literal space.
				actualItem.PreferredPostCode = this.txPostCode.Text;
				DataChanged();
			}
		}

		private void cbDuration_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				if (cbDuration.SelectedItem != null)
				{
					// The parsed option Value becomes the provider's duration. SetComboBoxIndex
					// reselects that option when the provider is loaded again.
					actualItem.PreferredDuration = (int)XmlFormatter.Parse((cbDuration.SelectedItem as AttributeColumnOption).Value,
						typeof(int));
					DataChanged();
				}
			}
		}  //cbDuration_SelectedIndexChanged


		private void cbMeasurementUnit_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				if (cbMeasurementUnit.SelectedItem != null)
				{
					actualItem.PreferredMeasurementUnit = (int)XmlFormatter.Parse((cbMeasurementUnit.SelectedItem as AttributeColumnOption).Value, typeof(int));
					DataChanged();
				}
			}
		}  //cbMeasurementUnit_SelectedIndexChanged


		/// <summary>
		/// Rebuilds the whole mask from the checked items on every change. Summing equals OR only
		/// while each value is a separate bit: 1 + 4 gives 5, but a repeated 2 would give 4 rather
		/// than 2.
		/// </summary>
		private void chbExtras_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				int xAddOptions = 0;
				for (int i = 0; i < chbExtras.CheckedItems.Count; i++)
				{
					xAddOptions += (int)XmlFormatter.Parse((chbExtras.CheckedItems[i] as AttributeColumnOption).Value, typeof(int));
				}
				// The whole mask is replaced on each change. Unchecking every item stores 0.
				actualItem.PreferredExtraElections = xAddOptions;
				DataChanged();
			}

		}  //chbExtras_SelectedIndexChanged


		/// <summary>
		/// Both radio buttons share this handler, so one switch raises it twice. Each call reads
		/// rbEndPrice, so the final value is the same either way.
		/// </summary>
		private void rbEndPrice_CheckedChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				if (this.rbEndPrice.Checked)
					actualItem.PreferredEndPriceDefinition = 0;
				else
					actualItem.PreferredEndPriceDefinition = 1;
				DataChanged();
			}
			// Runs even while events are suppressed, so loading a provider also enables or
			// disables the price list to match.
			this.cbPriceList.Enabled = this.rbspePricelist.Checked;
		}  //rbEndPrice_CheckedChanged


		/// <summary>
		/// Same mask rule as chbExtras: the checked values are added up into PreferredPayWay.
		/// </summary>
		private void chbPayWay_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				int xPayWay = 0;
				for (int i = 0; i < chbPayWay.CheckedItems.Count; i++)
				{
					xPayWay += (int)XmlFormatter.Parse((chbPayWay.CheckedItems[i] as AttributeColumnOption).Value, typeof(int));
				}
				actualItem.PreferredPayWay = xPayWay;
				DataChanged();
			}
		}  //chbPayWay_SelectedIndexChanged


		/// <summary>
		/// Same mask rule as chbExtras: the checked values are added up into
		/// PreferredExtraPayConds.
		/// </summary>
		private void chbPayConds_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				int xPayConds = 0;
				for (int i = 0; i < chbPayConds.CheckedItems.Count; i++)
				{
					xPayConds += (int)XmlFormatter.Parse((chbPayConds.CheckedItems[i] as AttributeColumnOption).Value, typeof(int));
				}
				actualItem.PreferredExtraPayConds = xPayConds;
				DataChanged();
			}
		}  //chbPayConds_SelectedIndexChanged


		private void txBankAccount1_TextChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				// Stored exactly as typed. Unlike the web API key, no trimming is done.
				actualItem.PreferredBankAccount1 = this.txBankAccount1.Text;
				DataChanged();
			}
		}  //txBankAccount1_TextChanged


		private void txBankAccount2_TextChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				actualItem.PreferredBankAccount2 = this.txBankAccount2.Text;
				DataChanged();
			}
		}  //txBankAccount2_TextChanged


		private void txDeliveryInfo_TextChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				actualItem.PreferredDeliveryInfo = this.txDeliveryInfo.Text;
				DataChanged();
			}
		}  //txDeliveryInfo_TextChanged


		private void cbBilling_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				if (cbBilling.SelectedItem != null)
				{
					actualItem.PreferredBilling = (int)XmlFormatter.Parse(((cbBilling.SelectedItem) as AttributeColumnOption).Value, typeof(int));
					DataChanged();
				}
			}
		}  //cbBilling_SelectedIndexChanged


		/// <summary>
		/// Deselecting never clears the stored id. Only an actual selection overwrites it.
		/// </summary>
		private void cbPriceList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				if (cbPriceList.SelectedItem != null)
				{
					// The UniqueID is stored, not the shown TextID. UpdateGuiData later matches
					// that id case-insensitively.
					actualItem.PreferredSpecialPriceList = (cbPriceList.SelectedItem as PriceList).UniqueID;
					DataChanged();
				}
			}
		}  //cbPriceList_SelectedIndexChanged

		private void cbPriceList_Format(object sender, ListControlConvertEventArgs e)
		{
			// Lists show the price list's TextID, while selection and storage work with its
			// UniqueID.
			e.Value = (e.ListItem as PriceList).TextID;


		}

		/// <summary>
		/// Does nothing. Closing through the title bar does not pass through btnCancel_Click, so no
		/// save question is asked then.
		/// </summary>
		private void ProviderSettings_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

		/// <summary>
		/// Called after loading and after a save, so the save buttons stay disabled until the user
		/// edits something.
		/// </summary>
		private void DataUnchanged()
		{
			// Called after a save as well as after loading. dataChanged false means
			// btnCancel_Click will not ask about saving.
			dataChanged = false;
			this.btnSave.Enabled = false;
			this.btnSaveAndClose.Enabled = false;
		}  //DataUnchanged


		private void btnSave_Click(object sender, EventArgs e)
		{
			// If UpdateObject throws, DataUnchanged is not reached, so the save buttons stay
			// enabled and the form stays dirty.
			UpdateObject();
			// The form stays open after this save. Only the buttons are reset until the next edit.
			DataUnchanged();
		}  //btnSave_Click

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tpLink = new System.Windows.Forms.TabPage();
			this.gbAdress = new System.Windows.Forms.GroupBox();
			this.lPostCode = new System.Windows.Forms.Label();
			this.txPostCode = new System.Windows.Forms.MaskedTextBox();
			this.lCountry = new System.Windows.Forms.Label();
			this.cbRegion = new System.Windows.Forms.ComboBox();
			this.cbCountry = new System.Windows.Forms.ComboBox();
			this.lRegion = new System.Windows.Forms.Label();
			this.txCity = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.gbLink = new System.Windows.Forms.GroupBox();
			this.btnChangePassword = new System.Windows.Forms.Button();
			this.btnTestConnection = new System.Windows.Forms.Button();
			this.txWebApiKey = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.txPassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.txUserName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.tpProperties = new System.Windows.Forms.TabPage();
			this.gbExtras = new System.Windows.Forms.GroupBox();
			this.chbExtras = new System.Windows.Forms.CheckedListBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.lDuration = new System.Windows.Forms.Label();
			this.cbDuration = new System.Windows.Forms.ComboBox();
			this.cbMeasurementUnit = new System.Windows.Forms.ComboBox();
			this.lMeasurementUnit = new System.Windows.Forms.Label();
			this.gbPrices = new System.Windows.Forms.GroupBox();
			this.cbPriceList = new System.Windows.Forms.ComboBox();
			this.rbspePricelist = new System.Windows.Forms.RadioButton();
			this.rbEndPrice = new System.Windows.Forms.RadioButton();
			this.tpDelivery = new System.Windows.Forms.TabPage();
			this.btnApplySettings = new System.Windows.Forms.Button();
			this.txDeliveryInfo = new System.Windows.Forms.TextBox();
			this.lDeliveryInfo = new System.Windows.Forms.Label();
			this.txBankAccount2 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.txBankAccount1 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.gbPayConds = new System.Windows.Forms.GroupBox();
			this.chbPayConds = new System.Windows.Forms.CheckedListBox();
			this.gbPayWay = new System.Windows.Forms.GroupBox();
			this.chbPayWay = new System.Windows.Forms.CheckedListBox();
			this.gbPaymentUponAccept = new System.Windows.Forms.GroupBox();
			this.psAukropointCash = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.psPersonCollect = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.psCourierService2 = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.psCashOnDelivery = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.panel4 = new System.Windows.Forms.Panel();
			this.lCount2 = new System.Windows.Forms.Label();
			this.lFirstItem2 = new System.Windows.Forms.Label();
			this.lNextItem2 = new System.Windows.Forms.Label();
			this.gbPaymentBefore = new System.Windows.Forms.GroupBox();
			this.psAukropoint = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.psShipmentAbroad = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.psCourierService = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.psEmail = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.psRecommendedParcel = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.psValuableLetter = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.psGeneralLetter = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.psEMS = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.psValuableParcel = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.psCommercialParcel = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.psGeneralParcel = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
			this.panel3 = new System.Windows.Forms.Panel();
			this.lCount = new System.Windows.Forms.Label();
			this.lFirstItem = new System.Windows.Forms.Label();
			this.lNextItem = new System.Windows.Forms.Label();
			this.lBilling = new System.Windows.Forms.Label();
			this.cbBilling = new Quaretix.InShop.Designer.GUI.Components.AVComboBox();
			this.btnSaveAndClose = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.tpLink.SuspendLayout();
			this.gbAdress.SuspendLayout();
			this.gbLink.SuspendLayout();
			this.tpProperties.SuspendLayout();
			this.gbExtras.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.gbPrices.SuspendLayout();
			this.tpDelivery.SuspendLayout();
			this.gbPayConds.SuspendLayout();
			this.gbPayWay.SuspendLayout();
			this.gbPaymentUponAccept.SuspendLayout();
			this.panel4.SuspendLayout();
			this.gbPaymentBefore.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tpLink);
			this.tabControl.Controls.Add(this.tpProperties);
			this.tabControl.Controls.Add(this.tpDelivery);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(7, 7);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(757, 552);
			this.tabControl.TabIndex = 1;
			// 
			// tpLink
			// 
			this.tpLink.Controls.Add(this.gbAdress);
			this.tpLink.Controls.Add(this.gbLink);
			this.tpLink.Location = new System.Drawing.Point(4, 22);
			this.tpLink.Name = "tpLink";
			this.tpLink.Padding = new System.Windows.Forms.Padding(3);
			this.tpLink.Size = new System.Drawing.Size(749, 526);
			this.tpLink.TabIndex = 0;
			this.tpLink.Text = "Základní nastavení prodejcce";
			this.tpLink.UseVisualStyleBackColor = true;
			// 
			// gbAdress
			// 
			this.gbAdress.Controls.Add(this.lPostCode);
			this.gbAdress.Controls.Add(this.txPostCode);
			this.gbAdress.Controls.Add(this.lCountry);
			this.gbAdress.Controls.Add(this.cbRegion);
			this.gbAdress.Controls.Add(this.cbCountry);
			this.gbAdress.Controls.Add(this.lRegion);
			this.gbAdress.Controls.Add(this.txCity);
			this.gbAdress.Location = new System.Drawing.Point(12, 165);
			this.gbAdress.Name = "gbAdress";
			this.gbAdress.Size = new System.Drawing.Size(573, 163);
			this.gbAdress.TabIndex = 6;
			this.gbAdress.TabStop = false;
			this.gbAdress.Text = "Adresa prodejce";
			// 
			// lPostCode
			// 
			this.lPostCode.AutoSize = true;
			this.lPostCode.Location = new System.Drawing.Point(267, 97);
			this.lPostCode.Name = "lPostCode";
			this.lPostCode.Size = new System.Drawing.Size(35, 13);
			this.lPostCode.TabIndex = 16;
			this.lPostCode.Text = "label1";
			// 
			// txPostCode
			// 
			this.txPostCode.Location = new System.Drawing.Point(270, 118);
			this.txPostCode.Mask = "000 00";
			this.txPostCode.Name = "txPostCode";
			this.txPostCode.PromptChar = ' ';
			this.txPostCode.Size = new System.Drawing.Size(134, 20);
			this.txPostCode.TabIndex = 8;
			this.txPostCode.TextChanged += new System.EventHandler(this.txPostCode_TextChanged);
			// 
			// lCountry
			// 
			this.lCountry.AutoSize = true;
			this.lCountry.Location = new System.Drawing.Point(6, 32);
			this.lCountry.Name = "lCountry";
			this.lCountry.Size = new System.Drawing.Size(34, 13);
			this.lCountry.TabIndex = 12;
			this.lCountry.Text = "Země";
			// 
			// cbRegion
			// 
			this.cbRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRegion.FormattingEnabled = true;
			this.cbRegion.Location = new System.Drawing.Point(270, 48);
			this.cbRegion.Name = "cbRegion";
			this.cbRegion.Size = new System.Drawing.Size(225, 21);
			this.cbRegion.TabIndex = 6;
			this.cbRegion.SelectedIndexChanged += new System.EventHandler(this.cbRegion_SelectedIndexChanged);
			this.cbRegion.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbRegion_Format);
			// 
			// cbCountry
			// 
			this.cbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCountry.FormattingEnabled = true;
			this.cbCountry.Location = new System.Drawing.Point(6, 48);
			this.cbCountry.Name = "cbCountry";
			this.cbCountry.Size = new System.Drawing.Size(225, 21);
			this.cbCountry.TabIndex = 5;
			this.cbCountry.SelectedIndexChanged += new System.EventHandler(this.cbCountry_SelectedIndexChanged);
			this.cbCountry.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbCountry_Format);
			// 
			// lRegion
			// 
			this.lRegion.AutoSize = true;
			this.lRegion.Location = new System.Drawing.Point(267, 32);
			this.lRegion.Name = "lRegion";
			this.lRegion.Size = new System.Drawing.Size(25, 13);
			this.lRegion.TabIndex = 9;
			this.lRegion.Text = "Kraj";
			// 
			// txCity
			// 
			this.txCity.AcceptsReturn = true;
			this.txCity.AcceptsTab = true;
			this.txCity.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.txCity.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.txCity.LabelSpacing = 3;
			this.txCity.LabelText = "Město";
			this.txCity.Location = new System.Drawing.Point(6, 118);
			this.txCity.Name = "txCity";
			this.txCity.Size = new System.Drawing.Size(225, 20);
			this.txCity.TabIndex = 7;
			this.txCity.TextChanged += new System.EventHandler(this.txCity_TextChanged);
			// 
			// gbLink
			// 
			this.gbLink.Controls.Add(this.btnChangePassword);
			this.gbLink.Controls.Add(this.btnTestConnection);
			this.gbLink.Controls.Add(this.txWebApiKey);
			this.gbLink.Controls.Add(this.txPassword);
			this.gbLink.Controls.Add(this.txUserName);
			this.gbLink.Location = new System.Drawing.Point(6, 6);
			this.gbLink.Name = "gbLink";
			this.gbLink.Size = new System.Drawing.Size(579, 153);
			this.gbLink.TabIndex = 0;
			this.gbLink.TabStop = false;
			this.gbLink.Text = "Přístup k systému Aukro.cz";
			// 
			// btnChangePassword
			// 
			this.btnChangePassword.Location = new System.Drawing.Point(477, 49);
			this.btnChangePassword.Name = "btnChangePassword";
			this.btnChangePassword.Size = new System.Drawing.Size(96, 23);
			this.btnChangePassword.TabIndex = 12;
			this.btnChangePassword.Text = "Změnit heslo..";
			this.btnChangePassword.UseVisualStyleBackColor = true;
			this.btnChangePassword.Click += new System.EventHandler(this.btnChangePassword_Click);
			// 
			// btnTestConnection
			// 
			this.btnTestConnection.Location = new System.Drawing.Point(414, 111);
			this.btnTestConnection.Name = "btnTestConnection";
			this.btnTestConnection.Size = new System.Drawing.Size(159, 23);
			this.btnTestConnection.TabIndex = 8;
			this.btnTestConnection.Text = "Otestovat spojení s Aukro.cz";
			this.btnTestConnection.UseVisualStyleBackColor = true;
			this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
			// 
			// txWebApiKey
			// 
			this.txWebApiKey.AcceptsReturn = true;
			this.txWebApiKey.AcceptsTab = true;
			this.txWebApiKey.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.txWebApiKey.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.txWebApiKey.LabelSpacing = 3;
			this.txWebApiKey.LabelText = "Web API klíč";
			this.txWebApiKey.Location = new System.Drawing.Point(6, 111);
			this.txWebApiKey.Name = "txWebApiKey";
			this.txWebApiKey.Size = new System.Drawing.Size(225, 20);
			this.txWebApiKey.TabIndex = 4;
			this.txWebApiKey.TextChanged += new System.EventHandler(this.txWebApiKey_TextChanged);
			// 
			// txPassword
			// 
			this.txPassword.AcceptsReturn = true;
			this.txPassword.AcceptsTab = true;
			this.txPassword.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.txPassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.txPassword.LabelSpacing = 3;
			this.txPassword.LabelText = "Heslo";
			this.txPassword.Location = new System.Drawing.Point(298, 49);
			this.txPassword.Name = "txPassword";
			this.txPassword.PasswordChar = '*';
			this.txPassword.ReadOnly = true;
			this.txPassword.Size = new System.Drawing.Size(159, 20);
			this.txPassword.TabIndex = 3;
			// 
			// txUserName
			// 
			this.txUserName.AcceptsReturn = true;
			this.txUserName.AcceptsTab = true;
			this.txUserName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.txUserName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.txUserName.LabelSpacing = 3;
			this.txUserName.LabelText = "Uživatelské jméno";
			this.txUserName.Location = new System.Drawing.Point(6, 49);
			this.txUserName.Name = "txUserName";
			this.txUserName.Size = new System.Drawing.Size(225, 20);
			this.txUserName.TabIndex = 2;
			this.txUserName.TextChanged += new System.EventHandler(this.txUserName_TextChanged);
			// 
			// tpProperties
			// 
			this.tpProperties.Controls.Add(this.gbExtras);
			this.tpProperties.Controls.Add(this.groupBox5);
			this.tpProperties.Controls.Add(this.gbPrices);
			this.tpProperties.Location = new System.Drawing.Point(4, 22);
			this.tpProperties.Name = "tpProperties";
			this.tpProperties.Padding = new System.Windows.Forms.Padding(3);
			this.tpProperties.Size = new System.Drawing.Size(749, 526);
			this.tpProperties.TabIndex = 1;
			this.tpProperties.Text = "Předdefinované volby aukcí";
			this.tpProperties.UseVisualStyleBackColor = true;
			// 
			// gbExtras
			// 
			this.gbExtras.Controls.Add(this.chbExtras);
			this.gbExtras.Location = new System.Drawing.Point(252, 107);
			this.gbExtras.Name = "gbExtras";
			this.gbExtras.Size = new System.Drawing.Size(317, 116);
			this.gbExtras.TabIndex = 8;
			this.gbExtras.TabStop = false;
			this.gbExtras.Text = "Zapnout vždy tyto nadstandarní volby";
			// 
			// chbExtras
			// 
			this.chbExtras.CheckOnClick = true;
			this.chbExtras.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chbExtras.FormattingEnabled = true;
			this.chbExtras.Location = new System.Drawing.Point(3, 16);
			this.chbExtras.Name = "chbExtras";
			this.chbExtras.Size = new System.Drawing.Size(311, 97);
			this.chbExtras.TabIndex = 7;
			this.chbExtras.SelectedIndexChanged += new System.EventHandler(this.chbExtras_SelectedIndexChanged);
			this.chbExtras.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chbExtras_Format);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.lDuration);
			this.groupBox5.Controls.Add(this.cbDuration);
			this.groupBox5.Controls.Add(this.cbMeasurementUnit);
			this.groupBox5.Controls.Add(this.lMeasurementUnit);
			this.groupBox5.Location = new System.Drawing.Point(15, 6);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(231, 214);
			this.groupBox5.TabIndex = 6;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Předdefinované volby";
			// 
			// lDuration
			// 
			this.lDuration.AutoSize = true;
			this.lDuration.Location = new System.Drawing.Point(6, 24);
			this.lDuration.Name = "lDuration";
			this.lDuration.Size = new System.Drawing.Size(68, 13);
			this.lDuration.TabIndex = 1;
			this.lDuration.Text = "Délka aukce";
			// 
			// cbDuration
			// 
			this.cbDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDuration.FormattingEnabled = true;
			this.cbDuration.Location = new System.Drawing.Point(6, 43);
			this.cbDuration.Name = "cbDuration";
			this.cbDuration.Size = new System.Drawing.Size(158, 21);
			this.cbDuration.TabIndex = 2;
			this.cbDuration.SelectedIndexChanged += new System.EventHandler(this.cbDuration_SelectedIndexChanged);
			this.cbDuration.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbDuration_Format);
			// 
			// cbMeasurementUnit
			// 
			this.cbMeasurementUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMeasurementUnit.FormattingEnabled = true;
			this.cbMeasurementUnit.Location = new System.Drawing.Point(9, 98);
			this.cbMeasurementUnit.Name = "cbMeasurementUnit";
			this.cbMeasurementUnit.Size = new System.Drawing.Size(158, 21);
			this.cbMeasurementUnit.TabIndex = 3;
			this.cbMeasurementUnit.SelectedIndexChanged += new System.EventHandler(this.cbMeasurementUnit_SelectedIndexChanged);
			this.cbMeasurementUnit.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbMeasurementUnit_Format);
			// 
			// lMeasurementUnit
			// 
			this.lMeasurementUnit.AutoSize = true;
			this.lMeasurementUnit.Location = new System.Drawing.Point(6, 82);
			this.lMeasurementUnit.Name = "lMeasurementUnit";
			this.lMeasurementUnit.Size = new System.Drawing.Size(126, 13);
			this.lMeasurementUnit.TabIndex = 3;
			this.lMeasurementUnit.Text = "Základní měrná jednotka";
			// 
			// gbPrices
			// 
			this.gbPrices.Controls.Add(this.cbPriceList);
			this.gbPrices.Controls.Add(this.rbspePricelist);
			this.gbPrices.Controls.Add(this.rbEndPrice);
			this.gbPrices.Location = new System.Drawing.Point(252, 6);
			this.gbPrices.Name = "gbPrices";
			this.gbPrices.Size = new System.Drawing.Size(317, 95);
			this.gbPrices.TabIndex = 7;
			this.gbPrices.TabStop = false;
			this.gbPrices.Text = "Cena výrobku v aukci";
			// 
			// cbPriceList
			// 
			this.cbPriceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPriceList.Enabled = false;
			this.cbPriceList.FormattingEnabled = true;
			this.cbPriceList.Location = new System.Drawing.Point(155, 43);
			this.cbPriceList.Name = "cbPriceList";
			this.cbPriceList.Size = new System.Drawing.Size(156, 21);
			this.cbPriceList.TabIndex = 6;
			this.cbPriceList.SelectedIndexChanged += new System.EventHandler(this.cbPriceList_SelectedIndexChanged);
			this.cbPriceList.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbPriceList_Format);
			// 
			// rbspePricelist
			// 
			this.rbspePricelist.AutoSize = true;
			this.rbspePricelist.Location = new System.Drawing.Point(12, 43);
			this.rbspePricelist.Name = "rbspePricelist";
			this.rbspePricelist.Size = new System.Drawing.Size(133, 17);
			this.rbspePricelist.TabIndex = 5;
			this.rbspePricelist.TabStop = true;
			this.rbspePricelist.Text = "Použít speciální ceník";
			this.rbspePricelist.UseVisualStyleBackColor = true;
			this.rbspePricelist.CheckedChanged += new System.EventHandler(this.rbEndPrice_CheckedChanged);
			// 
			// rbEndPrice
			// 
			this.rbEndPrice.AutoSize = true;
			this.rbEndPrice.Location = new System.Drawing.Point(12, 20);
			this.rbEndPrice.Name = "rbEndPrice";
			this.rbEndPrice.Size = new System.Drawing.Size(236, 17);
			this.rbEndPrice.TabIndex = 4;
			this.rbEndPrice.TabStop = true;
			this.rbEndPrice.Text = "Vždy použít cenu pro koncového zákazníka";
			this.rbEndPrice.UseVisualStyleBackColor = true;
			this.rbEndPrice.CheckedChanged += new System.EventHandler(this.rbEndPrice_CheckedChanged);
			// 
			// tpDelivery
			// 
			this.tpDelivery.Controls.Add(this.txDeliveryInfo);
			this.tpDelivery.Controls.Add(this.lDeliveryInfo);
			this.tpDelivery.Controls.Add(this.txBankAccount2);
			this.tpDelivery.Controls.Add(this.txBankAccount1);
			this.tpDelivery.Controls.Add(this.gbPayConds);
			this.tpDelivery.Controls.Add(this.gbPayWay);
			this.tpDelivery.Controls.Add(this.gbPaymentUponAccept);
			this.tpDelivery.Controls.Add(this.gbPaymentBefore);
			this.tpDelivery.Controls.Add(this.lBilling);
			this.tpDelivery.Controls.Add(this.cbBilling);
			this.tpDelivery.Location = new System.Drawing.Point(4, 22);
			this.tpDelivery.Name = "tpDelivery";
			this.tpDelivery.Padding = new System.Windows.Forms.Padding(3);
			this.tpDelivery.Size = new System.Drawing.Size(749, 526);
			this.tpDelivery.TabIndex = 2;
			this.tpDelivery.Text = "Doprava a platba aukcí";
			this.tpDelivery.UseVisualStyleBackColor = true;
			// 
			// btnApplySettings
			// 
			this.btnApplySettings.Location = new System.Drawing.Point(7, 565);
			this.btnApplySettings.Name = "btnApplySettings";
			this.btnApplySettings.Size = new System.Drawing.Size(254, 23);
			this.btnApplySettings.TabIndex = 104;
			this.btnApplySettings.Text = "Použít nastavení na připravené aukce";
			this.btnApplySettings.UseVisualStyleBackColor = true;
			this.btnApplySettings.Click += new System.EventHandler(this.btnApplySettings_Click);
			// 
			// txDeliveryInfo
			// 
			this.txDeliveryInfo.Location = new System.Drawing.Point(427, 384);
			this.txDeliveryInfo.Multiline = true;
			this.txDeliveryInfo.Name = "txDeliveryInfo";
			this.txDeliveryInfo.Size = new System.Drawing.Size(286, 105);
			this.txDeliveryInfo.TabIndex = 20;
			this.txDeliveryInfo.TextChanged += new System.EventHandler(this.txDeliveryInfo_TextChanged);
			// 
			// lDeliveryInfo
			// 
			this.lDeliveryInfo.AutoSize = true;
			this.lDeliveryInfo.Location = new System.Drawing.Point(424, 368);
			this.lDeliveryInfo.Name = "lDeliveryInfo";
			this.lDeliveryInfo.Size = new System.Drawing.Size(192, 13);
			this.lDeliveryInfo.TabIndex = 49;
			this.lDeliveryInfo.Text = "Doplňující infrmace k dopravě a platbě";
			// 
			// txBankAccount2
			// 
			this.txBankAccount2.AcceptsReturn = true;
			this.txBankAccount2.AcceptsTab = true;
			this.txBankAccount2.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.txBankAccount2.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.txBankAccount2.LabelSpacing = 8;
			this.txBankAccount2.LabelText = "Bankovní účet 2";
			this.txBankAccount2.Location = new System.Drawing.Point(427, 295);
			this.txBankAccount2.Name = "txBankAccount2";
			this.txBankAccount2.Size = new System.Drawing.Size(286, 20);
			this.txBankAccount2.TabIndex = 19;
			this.txBankAccount2.TextChanged += new System.EventHandler(this.txBankAccount2_TextChanged);
			// 
			// txBankAccount1
			// 
			this.txBankAccount1.AcceptsReturn = true;
			this.txBankAccount1.AcceptsTab = true;
			this.txBankAccount1.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.txBankAccount1.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.txBankAccount1.LabelSpacing = 8;
			this.txBankAccount1.LabelText = "Bankovní účet 1";
			this.txBankAccount1.Location = new System.Drawing.Point(427, 241);
			this.txBankAccount1.Name = "txBankAccount1";
			this.txBankAccount1.Size = new System.Drawing.Size(286, 20);
			this.txBankAccount1.TabIndex = 18;
			this.txBankAccount1.TextChanged += new System.EventHandler(this.txBankAccount1_TextChanged);
			// 
			// gbPayConds
			// 
			this.gbPayConds.Controls.Add(this.chbPayConds);
			this.gbPayConds.Location = new System.Drawing.Point(424, 120);
			this.gbPayConds.Name = "gbPayConds";
			this.gbPayConds.Size = new System.Drawing.Size(289, 94);
			this.gbPayConds.TabIndex = 8;
			this.gbPayConds.TabStop = false;
			this.gbPayConds.Text = "Dodatečné podmínky dopravy";
			// 
			// chbPayConds
			// 
			this.chbPayConds.CheckOnClick = true;
			this.chbPayConds.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chbPayConds.FormattingEnabled = true;
			this.chbPayConds.Location = new System.Drawing.Point(3, 16);
			this.chbPayConds.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
			this.chbPayConds.Name = "chbPayConds";
			this.chbPayConds.Size = new System.Drawing.Size(283, 75);
			this.chbPayConds.TabIndex = 17;
			this.chbPayConds.SelectedIndexChanged += new System.EventHandler(this.chbPayConds_SelectedIndexChanged);
			this.chbPayConds.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chbPayConds_Format);
			// 
			// gbPayWay
			// 
			this.gbPayWay.Controls.Add(this.chbPayWay);
			this.gbPayWay.Location = new System.Drawing.Point(424, 12);
			this.gbPayWay.Name = "gbPayWay";
			this.gbPayWay.Size = new System.Drawing.Size(289, 94);
			this.gbPayWay.TabIndex = 7;
			this.gbPayWay.TabStop = false;
			this.gbPayWay.Text = "Způsoby platby";
			// 
			// chbPayWay
			// 
			this.chbPayWay.CheckOnClick = true;
			this.chbPayWay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chbPayWay.FormattingEnabled = true;
			this.chbPayWay.Location = new System.Drawing.Point(3, 16);
			this.chbPayWay.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
			this.chbPayWay.Name = "chbPayWay";
			this.chbPayWay.Size = new System.Drawing.Size(283, 75);
			this.chbPayWay.TabIndex = 16;
			this.chbPayWay.SelectedIndexChanged += new System.EventHandler(this.chbPayWay_SelectedIndexChanged);
			this.chbPayWay.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chbPayWay_Format);
			// 
			// gbPaymentUponAccept
			// 
			this.gbPaymentUponAccept.Controls.Add(this.psAukropointCash);
			this.gbPaymentUponAccept.Controls.Add(this.psPersonCollect);
			this.gbPaymentUponAccept.Controls.Add(this.psCourierService2);
			this.gbPaymentUponAccept.Controls.Add(this.psCashOnDelivery);
			this.gbPaymentUponAccept.Controls.Add(this.panel4);
			this.gbPaymentUponAccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.gbPaymentUponAccept.Location = new System.Drawing.Point(3, 371);
			this.gbPaymentUponAccept.Name = "gbPaymentUponAccept";
			this.gbPaymentUponAccept.Size = new System.Drawing.Size(381, 149);
			this.gbPaymentUponAccept.TabIndex = 5;
			this.gbPaymentUponAccept.TabStop = false;
			this.gbPaymentUponAccept.Text = "Platba při převzetí";
			// 
			// psAukropointCash
			// 
			this.psAukropointCash.Dock = System.Windows.Forms.DockStyle.Top;
			this.psAukropointCash.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psAukropointCash.LabelText = "Výdejna AukroPoint";
			this.psAukropointCash.Location = new System.Drawing.Point(3, 118);
			this.psAukropointCash.Name = "psAukropointCash";
			this.psAukropointCash.Size = new System.Drawing.Size(375, 27);
			this.psAukropointCash.TabIndex = 27;
			// 
			// psPersonCollect
			// 
			this.psPersonCollect.Dock = System.Windows.Forms.DockStyle.Top;
			this.psPersonCollect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psPersonCollect.LabelText = "Osobní převzetí";
			this.psPersonCollect.Location = new System.Drawing.Point(3, 91);
			this.psPersonCollect.Name = "psPersonCollect";
			this.psPersonCollect.Size = new System.Drawing.Size(375, 27);
			this.psPersonCollect.TabIndex = 15;
			// 
			// psCourierService2
			// 
			this.psCourierService2.Dock = System.Windows.Forms.DockStyle.Top;
			this.psCourierService2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psCourierService2.LabelText = "Kurýrní služba";
			this.psCourierService2.Location = new System.Drawing.Point(3, 64);
			this.psCourierService2.Name = "psCourierService2";
			this.psCourierService2.Size = new System.Drawing.Size(375, 27);
			this.psCourierService2.TabIndex = 14;
			// 
			// psCashOnDelivery
			// 
			this.psCashOnDelivery.Dock = System.Windows.Forms.DockStyle.Top;
			this.psCashOnDelivery.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psCashOnDelivery.LabelText = "Dobírka";
			this.psCashOnDelivery.Location = new System.Drawing.Point(3, 37);
			this.psCashOnDelivery.Name = "psCashOnDelivery";
			this.psCashOnDelivery.Size = new System.Drawing.Size(375, 27);
			this.psCashOnDelivery.TabIndex = 13;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.lCount2);
			this.panel4.Controls.Add(this.lFirstItem2);
			this.panel4.Controls.Add(this.lNextItem2);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.panel4.Location = new System.Drawing.Point(3, 16);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(375, 21);
			this.panel4.TabIndex = 26;
			// 
			// lCount2
			// 
			this.lCount2.AutoSize = true;
			this.lCount2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lCount2.Location = new System.Drawing.Point(284, 5);
			this.lCount2.Name = "lCount2";
			this.lCount2.Size = new System.Drawing.Size(87, 13);
			this.lCount2.TabIndex = 25;
			this.lCount2.Text = "Množství v 1 bal.";
			// 
			// lFirstItem2
			// 
			this.lFirstItem2.AutoSize = true;
			this.lFirstItem2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lFirstItem2.Location = new System.Drawing.Point(142, 3);
			this.lFirstItem2.Name = "lFirstItem2";
			this.lFirstItem2.Size = new System.Drawing.Size(70, 13);
			this.lFirstItem2.TabIndex = 24;
			this.lFirstItem2.Text = "První položka";
			// 
			// lNextItem2
			// 
			this.lNextItem2.AutoSize = true;
			this.lNextItem2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lNextItem2.Location = new System.Drawing.Point(217, 4);
			this.lNextItem2.Name = "lNextItem2";
			this.lNextItem2.Size = new System.Drawing.Size(69, 13);
			this.lNextItem2.TabIndex = 23;
			this.lNextItem2.Text = "Další položka";
			// 
			// gbPaymentBefore
			// 
			this.gbPaymentBefore.Controls.Add(this.psAukropoint);
			this.gbPaymentBefore.Controls.Add(this.psShipmentAbroad);
			this.gbPaymentBefore.Controls.Add(this.psCourierService);
			this.gbPaymentBefore.Controls.Add(this.psEmail);
			this.gbPaymentBefore.Controls.Add(this.psRecommendedParcel);
			this.gbPaymentBefore.Controls.Add(this.psValuableLetter);
			this.gbPaymentBefore.Controls.Add(this.psGeneralLetter);
			this.gbPaymentBefore.Controls.Add(this.psEMS);
			this.gbPaymentBefore.Controls.Add(this.psValuableParcel);
			this.gbPaymentBefore.Controls.Add(this.psCommercialParcel);
			this.gbPaymentBefore.Controls.Add(this.psGeneralParcel);
			this.gbPaymentBefore.Controls.Add(this.panel3);
			this.gbPaymentBefore.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.gbPaymentBefore.Location = new System.Drawing.Point(3, 36);
			this.gbPaymentBefore.Name = "gbPaymentBefore";
			this.gbPaymentBefore.Size = new System.Drawing.Size(380, 329);
			this.gbPaymentBefore.TabIndex = 3;
			this.gbPaymentBefore.TabStop = false;
			this.gbPaymentBefore.Text = "Platba předem";
			// 
			// psAukropoint
			// 
			this.psAukropoint.Dock = System.Windows.Forms.DockStyle.Top;
			this.psAukropoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psAukropoint.LabelText = "Výdejna AukroPoint";
			this.psAukropoint.Location = new System.Drawing.Point(3, 307);
			this.psAukropoint.Name = "psAukropoint";
			this.psAukropoint.Size = new System.Drawing.Size(374, 27);
			this.psAukropoint.TabIndex = 27;
			// 
			// psShipmentAbroad
			// 
			this.psShipmentAbroad.Dock = System.Windows.Forms.DockStyle.Top;
			this.psShipmentAbroad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psShipmentAbroad.LabelText = "Zásilka do zahraničí";
			this.psShipmentAbroad.Location = new System.Drawing.Point(3, 280);
			this.psShipmentAbroad.Name = "psShipmentAbroad";
			this.psShipmentAbroad.Size = new System.Drawing.Size(374, 27);
			this.psShipmentAbroad.TabIndex = 12;
			// 
			// psCourierService
			// 
			this.psCourierService.Dock = System.Windows.Forms.DockStyle.Top;
			this.psCourierService.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psCourierService.LabelText = "Kurýrní služba";
			this.psCourierService.Location = new System.Drawing.Point(3, 253);
			this.psCourierService.Name = "psCourierService";
			this.psCourierService.Size = new System.Drawing.Size(374, 27);
			this.psCourierService.TabIndex = 11;
			// 
			// psEmail
			// 
			this.psEmail.Dock = System.Windows.Forms.DockStyle.Top;
			this.psEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psEmail.LabelText = "Elektronická pošta";
			this.psEmail.Location = new System.Drawing.Point(3, 226);
			this.psEmail.Name = "psEmail";
			this.psEmail.Size = new System.Drawing.Size(374, 27);
			this.psEmail.TabIndex = 10;
			// 
			// psRecommendedParcel
			// 
			this.psRecommendedParcel.Dock = System.Windows.Forms.DockStyle.Top;
			this.psRecommendedParcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psRecommendedParcel.LabelText = "Doporučená zásilka";
			this.psRecommendedParcel.Location = new System.Drawing.Point(3, 199);
			this.psRecommendedParcel.Name = "psRecommendedParcel";
			this.psRecommendedParcel.Size = new System.Drawing.Size(374, 27);
			this.psRecommendedParcel.TabIndex = 9;
			// 
			// psValuableLetter
			// 
			this.psValuableLetter.Dock = System.Windows.Forms.DockStyle.Top;
			this.psValuableLetter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psValuableLetter.LabelText = "Cenné psaní";
			this.psValuableLetter.Location = new System.Drawing.Point(3, 172);
			this.psValuableLetter.Name = "psValuableLetter";
			this.psValuableLetter.Size = new System.Drawing.Size(374, 27);
			this.psValuableLetter.TabIndex = 8;
			// 
			// psGeneralLetter
			// 
			this.psGeneralLetter.Dock = System.Windows.Forms.DockStyle.Top;
			this.psGeneralLetter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psGeneralLetter.LabelText = "Obyčejné psaní";
			this.psGeneralLetter.Location = new System.Drawing.Point(3, 145);
			this.psGeneralLetter.Name = "psGeneralLetter";
			this.psGeneralLetter.Size = new System.Drawing.Size(374, 27);
			this.psGeneralLetter.TabIndex = 7;
			// 
			// psEMS
			// 
			this.psEMS.Dock = System.Windows.Forms.DockStyle.Top;
			this.psEMS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psEMS.LabelText = "EMS";
			this.psEMS.Location = new System.Drawing.Point(3, 118);
			this.psEMS.Name = "psEMS";
			this.psEMS.Size = new System.Drawing.Size(374, 27);
			this.psEMS.TabIndex = 6;
			// 
			// psValuableParcel
			// 
			this.psValuableParcel.Dock = System.Windows.Forms.DockStyle.Top;
			this.psValuableParcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psValuableParcel.LabelText = "Cenný balík";
			this.psValuableParcel.Location = new System.Drawing.Point(3, 91);
			this.psValuableParcel.Name = "psValuableParcel";
			this.psValuableParcel.Size = new System.Drawing.Size(374, 27);
			this.psValuableParcel.TabIndex = 5;
			// 
			// psCommercialParcel
			// 
			this.psCommercialParcel.Dock = System.Windows.Forms.DockStyle.Top;
			this.psCommercialParcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psCommercialParcel.LabelText = "Obchodní balík";
			this.psCommercialParcel.Location = new System.Drawing.Point(3, 64);
			this.psCommercialParcel.Name = "psCommercialParcel";
			this.psCommercialParcel.Size = new System.Drawing.Size(374, 27);
			this.psCommercialParcel.TabIndex = 4;
			// 
			// psGeneralParcel
			// 
			this.psGeneralParcel.Dock = System.Windows.Forms.DockStyle.Top;
			this.psGeneralParcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.psGeneralParcel.LabelText = "Obyčejný balík";
			this.psGeneralParcel.Location = new System.Drawing.Point(3, 37);
			this.psGeneralParcel.Name = "psGeneralParcel";
			this.psGeneralParcel.Size = new System.Drawing.Size(374, 27);
			this.psGeneralParcel.TabIndex = 3;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.lCount);
			this.panel3.Controls.Add(this.lFirstItem);
			this.panel3.Controls.Add(this.lNextItem);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.panel3.Location = new System.Drawing.Point(3, 16);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(374, 21);
			this.panel3.TabIndex = 26;
			// 
			// lCount
			// 
			this.lCount.AutoSize = true;
			this.lCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lCount.Location = new System.Drawing.Point(284, 5);
			this.lCount.Name = "lCount";
			this.lCount.Size = new System.Drawing.Size(87, 13);
			this.lCount.TabIndex = 25;
			this.lCount.Text = "Množství v 1 bal.";
			// 
			// lFirstItem
			// 
			this.lFirstItem.AutoSize = true;
			this.lFirstItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lFirstItem.Location = new System.Drawing.Point(142, 3);
			this.lFirstItem.Name = "lFirstItem";
			this.lFirstItem.Size = new System.Drawing.Size(70, 13);
			this.lFirstItem.TabIndex = 24;
			this.lFirstItem.Text = "První položka";
			// 
			// lNextItem
			// 
			this.lNextItem.AutoSize = true;
			this.lNextItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lNextItem.Location = new System.Drawing.Point(217, 4);
			this.lNextItem.Name = "lNextItem";
			this.lNextItem.Size = new System.Drawing.Size(69, 13);
			this.lNextItem.TabIndex = 23;
			this.lNextItem.Text = "Další položka";
			// 
			// lBilling
			// 
			this.lBilling.AutoSize = true;
			this.lBilling.Location = new System.Drawing.Point(6, 12);
			this.lBilling.Name = "lBilling";
			this.lBilling.Size = new System.Drawing.Size(131, 13);
			this.lBilling.TabIndex = 42;
			this.lBilling.Text = "Náklady na dopravu hradí";
			// 
			// cbBilling
			// 
			this.cbBilling.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBilling.FormattingEnabled = true;
			this.cbBilling.Location = new System.Drawing.Point(154, 9);
			this.cbBilling.Name = "cbBilling";
			this.cbBilling.Size = new System.Drawing.Size(220, 21);
			this.cbBilling.TabIndex = 2;
			this.cbBilling.SelectedIndexChanged += new System.EventHandler(this.cbBilling_SelectedIndexChanged);
			this.cbBilling.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbBilling_Format);
			// 
			// btnSaveAndClose
			// 
			this.btnSaveAndClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSaveAndClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSaveAndClose.Location = new System.Drawing.Point(584, 565);
			this.btnSaveAndClose.Name = "btnSaveAndClose";
			this.btnSaveAndClose.Size = new System.Drawing.Size(99, 23);
			this.btnSaveAndClose.TabIndex = 102;
			this.btnSaveAndClose.Text = "Uložit a zavřít";
			this.btnSaveAndClose.UseVisualStyleBackColor = true;
			this.btnSaveAndClose.Click += new System.EventHandler(this.btnSaveAndClose_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(689, 565);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 103;
			this.btnCancel.Text = "Zavřít";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Location = new System.Drawing.Point(491, 565);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(87, 23);
			this.btnSave.TabIndex = 101;
			this.btnSave.Text = "Uložit";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// ProviderSettings
			// 
			this.AcceptButton = this.btnSaveAndClose;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(771, 594);
			this.Controls.Add(this.btnApplySettings);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSaveAndClose);
			this.Controls.Add(this.tabControl);
			this.Name = "ProviderSettings";
			this.Padding = new System.Windows.Forms.Padding(7, 7, 7, 35);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ProviderSettings";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProviderSettings_FormClosing);
			this.tabControl.ResumeLayout(false);
			this.tpLink.ResumeLayout(false);
			this.gbAdress.ResumeLayout(false);
			this.gbAdress.PerformLayout();
			this.gbLink.ResumeLayout(false);
			this.gbLink.PerformLayout();
			this.tpProperties.ResumeLayout(false);
			this.gbExtras.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.gbPrices.ResumeLayout(false);
			this.gbPrices.PerformLayout();
			this.tpDelivery.ResumeLayout(false);
			this.tpDelivery.PerformLayout();
			this.gbPayConds.ResumeLayout(false);
			this.gbPayWay.ResumeLayout(false);
			this.gbPaymentUponAccept.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.gbPaymentBefore.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The button's DialogResult is OK, so the form closes after this save without any further
		/// code.
		/// </summary>
		private void btnSaveAndClose_Click(object sender, EventArgs e)
		{
			// DataUnchanged is not called here because the form closes. The dirty flag is not read
			// again after that.
			UpdateObject();
		}


		private DialogResult ShowSaveQuery()
		{
			// Only Yes and No buttons are offered. btnCancel_Click still treats a Cancel result
			// like No.
			return StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SaveQryCaption), InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SaveQry),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, InstanceInfo.Infrastructure.LanguageManager);
		}  //ShowSaveQuery


		/// <summary>
		/// The button's DialogResult is Cancel, so the form closes whatever is answered. Choosing
		/// Yes saves first, and No discards the edits from storage, although actualItem itself
		/// keeps them.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// With no edits since the last load or save, the form simply closes without asking.
			if (dataChanged)
			{
				DialogResult result = ShowSaveQuery();
				switch (result)
				{
					case DialogResult.Cancel:
					case DialogResult.No:
						break;
					case DialogResult.Yes:
						// Focus moves to btnSaveAndClose before UpdateObject runs, so the save
						// happens with focus away from the edited field.
						btnSaveAndClose.Focus();
						UpdateObject();
						break;
				}
			}
		}  //btnCancel_Click


		/// <summary>
		/// Tests with the values currently in actualItem, including unsaved edits, against the shop
		/// domain from AuctionsCodebook.
		/// </summary>
		private void btnTestConnection_Click(object sender, EventArgs e)
		{
			// The connector gets the in-memory provider, so unsaved user name, password and key
			// edits take part in the test.
			Quaretix.InShop.Modules.Aukro.AukroConnector connector = 
				new Quaretix.InShop.Modules.Aukro.AukroConnector(InstanceInfo.Infrastructure.BusinessCore, actualItem);

            // The url is set after construction and before testLogin, which is the only call made
            // on the connector.
            connector.url = AuctionsCodebook.GetShopDomain();

			
			// testLogin returns a text, not a flag. That text is shown as it is, whether the login
			// succeeded or not.
			string resultInfo = connector.testLogin(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.LoginLink));

			StandardHTMLDialog.Show(this.Text, resultInfo, MessageBoxButtons.OK);
		}  //btnTestConnection_Click

		/// <summary>
		/// The key is trimmed before storing, so pasted surrounding spaces never reach the
		/// provider, but the box still shows them.
		/// </summary>
		private void txWebApiKey_TextChanged(object sender, EventArgs e)
		{
			if ((actualItem != null) && (!disableEvents))
			{
				actualItem.WebAPIkey = this.txWebApiKey.Text.Trim();
				DataChanged();
			}
		}  //txWebApiKey_TextChanged

        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog whether it is confirmed or cancelled.
            using (ChangePassword dlg = new ChangePassword())
            {
				// The dialog always starts empty, so the current password is never shown in it.
				dlg.Password = string.Empty;
                // Only OK changes anything. Cancelling leaves the provider and the dirty state as
                // they were.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Only the plain password is set here. The hash shown in txPassword is not
                    // refreshed by this form.
                    actualItem.UserPassword = dlg.Password;
					DataChanged();
                }
            }
        }

		/// <summary>
		/// After confirmation, copies the current dialog values into every auction not yet uploaded
		/// and saves each one. The values come from actualItem even if the dialog itself is
		/// unsaved.
		/// </summary>
		private void btnApplySettings_Click(object sender, EventArgs e)
		{
			// Nothing happens unless the user answers Yes to this question.
			DialogResult res = StandardHTMLDialog.Show(Application.ProductName,InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.NotAllreadyUploadedAuctionsOnly), MessageBoxButtons.YesNo);
			if (res == DialogResult.Yes)
			{
				// vypočítáme množství nezařazených aukcí a založíme a zviditelníme wait form
				Quaretix.InShop.Designer.WaitForm.WaitFormHelper wf = 
					new Quaretix.InShop.Designer.WaitForm.WaitFormHelper(InstanceInfo.Infrastructure, false);
				wf.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.AuctionsPreparationRunning));
				// The auctions are taken from the instance's current provider, while the values
				// come from actualItem. After a save, UpdateObject has made these the same object.
				Quaretix.InShop.Modules.Aukro.AuctionCollection aucs = 
					InstanceInfo.Instance.AuctionProvider.Auctions.GetNewAuctions();
				// The maximum equals the auction count, and the value after auction i is i + 1, so
				// with 3 auctions the bar goes 0, 1, 2, 3.
				wf.SetProgressBarMaxValue(aucs.Count);
				wf.SetProgressBarValue(0);
				wf.Show();
				// The wait form is hidden and disposed even if an auction fails. Auctions saved
				// before the failure stay saved, and the rest are left unchanged.
				try
				{
					for (int i = 0; i < aucs.Count; i++)
					{
						// Assumes every item from GetNewAuctions is an Auction, since a null from
						// the cast would fail on the next line.
						Auction auc = aucs[i] as Auction;
						auc.PrefillValuesFromProvider(this.actualItem);
						// Each auction is saved as soon as it is filled, so the work is not done
						// as one batch.
						auc.Save();
						wf.SetProgressBarValue(i + 1);
					}
				}
				finally
				{
					wf.Hide();
					wf.Dispose();
				}
			}
 
		}
	}  //ProviderSettings
}  //Quaretix.InShop.Designer.Modules.Aukro
