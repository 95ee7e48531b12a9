/*
 * Handles the price-related parts of the global settings control: VAT options, action and amount
 * prices, exchange-rate updates, per-currency price adjustment, product reservations and the
 * order-state grid. Most handlers change which dependent controls are enabled or visible, then
 * report the edit through OptionsChanged, ReportDataChanged or RaiseDataChanged. Per-currency
 * price adjustment is kept in _priceAdjustSettingForCurrency, keyed by currency code. That
 * dictionary is filled from priceAdjustSection, edited through a popup checked list and
 * PriceAdjustForm, and written back with savePriceAdjustSetting. The shared enableEvents flag is
 * cleared around programmatic check changes, so the ItemCheck handler does not reopen the editor.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components.DataGridCT;
using Quaretix.InShop.Modules.InShopExposures;

using BSUtils = Quaretix.InShop.Shared.Data.BasicSqlUtils;
using Quaretix.InShop.Core;
using Quaretix.InShop.Modules.FilterToolbar;
using System.Drawing;
using Quaretix.InShop.Modules.DataGridCT;
using System.Drawing.Text;
using Quaretix.InShop.Modules.PriceModule;
using Quaretix.InShop.Modules.InShopForms;
using Quaretix.InShop.Shared.Cache;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
	/// <summary>
	/// Summary description for GlobalSetSectionSettings.
	/// </summary>
	public partial class GlobalSetSectionSettings : System.Windows.Forms.UserControl, ISettingsInterface, IReportsChanges
	{
		#region DataGridView

		/// <summary>
		/// Resets the business core's order-state mappings first, then calls
		/// CustomOrderStatesChanged on the module with this GUID and on SMSSenderModule.
		/// </summary>
		private static void NotifyOtherModulesOrderStatesChanged()
		{
			InstanceInfo.Infrastructure.BusinessCore.ResetOrderStateMappings();

			InstanceInfo.Invoker.InvokeModuleMethod(new Guid("{BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9}"), false, "CustomOrderStatesChanged");
			InstanceInfo.Invoker.InvokeModuleMethod("SMSSenderModule", false, "CustomOrderStatesChanged");
		}

	/// <summary>
	/// Fills the localized question with the current state's CustomName as argument {0}. Nothing is
	/// deleted unless the user answers Yes.
	/// </summary>
	private void tsBtnDeleteOrderState_Click(object sender, System.EventArgs e) {
			string queryDeleteOrderState = getText("queryDeleteOrderState");
			string captionDeleteOrderState = getText("captionDeleteOrderState");

			OrderStateInfo currentState = getCurrentOrderState();
			string newName = currentState.CustomName;

			queryDeleteOrderState = string.Format(queryDeleteOrderState, newName);

			if (StandardHTMLDialog.Show(captionDeleteOrderState, queryDeleteOrderState,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				deleteOrderState();
			}
		}

		/// <summary>
		/// Reads the current state again and does nothing for null or built-in states. A custom
		/// state is removed from _orderStates by its state key, then its grid row is removed, then
		/// the change is raised.
		/// </summary>
		private void deleteOrderState() {
			OrderStateInfo orderState = getCurrentOrderState();
			if (orderState != null && !orderState.IsBuiltIn) {
				// The current row index is read before any removal, so the row taken out of the
				// grid is the one that was current.
				int rowIndex = dgOrderStates.CurrentRow.Index;
				_orderStates.Remove(orderState.state);
				dgOrderStates.Rows.RemoveAt(rowIndex);

				RaiseOrderStatesChanged();
			}
		}
		#endregion DataGridView
		private string getText(string key)
		{
			return this.getText(key, string.Empty);
		}
		/// <summary>
		/// Looks up the key with the control's Name and a dot in front, for example
		/// "&lt;Name&gt;.captionDeleteOrderState". A null or empty result returns defValue, and the
		/// one-argument overload uses an empty string as that default.
		/// </summary>
		private string getText(string key, string defValue)
		{
			string result = InstanceInfo.Infrastructure.LanguageManager.GetString(this.Name + "." + key);
			if (string.IsNullOrEmpty(result))
				return defValue;
			return result;
		}

		#region Ceny

		/// <summary>
		/// Index 0 of the VAT mode enables the three EU checkboxes and shows chkIAmTaxPayerInEU.
		/// Any other index, including -1, disables and hides them. The change is reported before
		/// the dependent controls are updated.
		/// </summary>
		private void cbInternationalVATMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			OptionsChanged(sender, e);

			bool vat = cbInternationalVATMode.SelectedIndex == 0;
			chkNoVATOutsideEU.Enabled = vat;
			chkAllowNoVatToRegisteredInEU.Enabled = vat;
			chkNoOnlinePaymentWithoutVATInEU.Enabled = vat;

			chkIAmTaxPayerInEU.Visible = vat;
		}

		private void chkNoVATOutsideEU_CheckedChanged(object sender, EventArgs e)
		{
			OptionsChanged(sender, e);
		}

		private void chkAllowNoVatToRegistered_CheckedChanged(object sender, EventArgs e)
		{
			OptionsChanged(sender, e);
		}

		private void cbVATRegistrationVerificationLevel_SelectedIndexChanged(object sender, EventArgs e)
		{
			OptionsChanged(sender, e);
		}

		/// <summary>
		/// The recalculation mode combo is usable only while the default-country VAT checkbox is
		/// checked. The remark is refreshed so it always matches both controls.
		/// </summary>
		private void chkUseDefCountryVATForPrice_CheckedChanged(object sender, EventArgs e)
		{
			OptionsChanged(sender, e);
			cbRecalcPriceWithDefCountry.Enabled = chkUseDefCountryVATForPrice.Checked;
			updateRecalcPricesRemark();
		}

		private void cbRecalcPriceWithDefCountry_SelectedIndexChanged(object sender, EventArgs e)
		{
			OptionsChanged(sender, e);
			this.updateRecalcPricesRemark();
		}

		/// <summary>
		/// Picks the remark key as follows: unchecked gives NORECALC, checked with index 0 gives
		/// WITHOUTVAT, and checked with any other index, -1 included, gives WITHVAT. The text is
		/// read from "lblRecalcPricesRemark.&lt;key&gt;" and is empty when no translation exists.
		/// </summary>
		private void updateRecalcPricesRemark() {
			string key = string.Empty;
			if (chkUseDefCountryVATForPrice.Checked) {
				int idx = cbRecalcPriceWithDefCountry.SelectedIndex;
				if (idx == 0) {
					key = "WITHOUTVAT";
				}
				else {
					key = "WITHVAT";
				}
			}
			else {
				key = "NORECALC";
			}

			lblRecalcPricesRemark.Text = getText("lblRecalcPricesRemark." + key);
		}

		private void chkNoOnlinePaymentWithoutVATInEU_CheckedChanged(object sender, EventArgs e)
		{
			OptionsChanged(sender, e);
		}

		private void chkNoOnlinePaymentWithoutVATLocal_CheckedChanged(object sender, EventArgs e)
		{
			OptionsChanged(sender, e);
		}

		private void chkAIamTaxPayer_CheckedChanged(object sender, EventArgs e)
		{
			// The international panel stays disabled in ReadOnly mode even for a tax payer. The
			// two multiplication-recalculation controls are shown only for a tax payer.
			pnlInternational.Enabled = chkIAmTaxPayer.Checked && !ReadOnly;
			chkPriceRecalcAfterMultiplicationEnabled.Visible = chkIAmTaxPayer.Checked;
			cbPriceRecalcAfterMultiplicationMode.Visible = chkIAmTaxPayer.Checked;
			OptionsChanged(sender, e);
		}

		#region PriceAdjust("Korigovat cenu dle kurzu po zapojení")

		/// <summary>
		/// The popup opens only if it was not already open when the mouse went down. A click on the
		/// button while the popup is shown closes it instead of reopening it. The checked list is
		/// hosted in pnlAdjustPriceCurrencies and anchored under lblPriceAdjustSetting.
		/// </summary>
		private void btnShowPriceAdjustCurrencies_Click(object sender, EventArgs e)
		{
			if (!_isPriceAdjustPopupWhenMouseDown)
			{
				PKPopup popup = new PKPopup(pnlAdjustPriceCurrencies);
				_isPriceAdjustPopup = true;
				popup.Resizable = true;
				popup.Closed += popup_Closed;
				popup.Opened += popup_Opened;
				popup.FocusOnOpen = true;
				// A first item is selected when none is, so the drawn edit button has a row to
				// appear on.
				if (cblAdjustPriceCurrencies.Items.Count > 0 && cblAdjustPriceCurrencies.SelectedIndex == -1)
					cblAdjustPriceCurrencies.SelectedIndex = 0;
				// Check-on-click and check-on-double-click are turned off, so a double-click on an
				// item opens the editor in MouseDoubleClick instead of toggling the item.
				cblAdjustPriceCurrencies.CheckOnClick = false;
				cblAdjustPriceCurrencies.CheckOnDoubleClick = false;
				cblAdjustPriceCurrencies.CheckOnCheckBoxOnly = true;

				popup.Show(lblPriceAdjustSetting);
			}
			// Cleared on every click, whether or not the popup was shown, so the next click is
			// judged afresh.
			_isPriceAdjustPopupWhenMouseDown = false; // jestliže to není v prave chvili, tak to aspoň provedeme tady
		}

		private void popup_Opened(object sender, EventArgs e)
		{
			cblAdjustPriceCurrencies.Focus();
		}

		/// <summary>
		/// Refreshes the summary label. _isPriceAdjustPopup stays true for 50 ms after closing, so
		/// a MouseDown arriving in that window still counts as open and the click does not reopen
		/// the popup.
		/// </summary>
		private void popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			this.showPriceAdjustSettingSummary();
			// po 50 ms opětovně povolíme popup, aby se po zmáčknutí na tlačítko neznovuotevřel
			Timer t = new Timer();
			t.Interval = 50;
			t.Tick += popupClosedTimer_Tick;
			t.Start();
		}

		/// <summary>
		/// Stops the one-shot timer and clears the flag, after which a click opens the popup again.
		/// </summary>
		private void popupClosedTimer_Tick(object sender, EventArgs e)
		{
			(sender as Timer).Stop();
			_isPriceAdjustPopup = false;
		}

		/// <summary>
		/// Takes each subsection whose code starts with "PRICEADJUSTFORCURRENCY." and uses the text
		/// after those 23 characters as the currency code, so "PRICEADJUSTFORCURRENCY.EUR" gives
		/// "EUR". A code already in the dictionary is kept, so the first subsection seen for a code
		/// wins.
		/// </summary>
		private void LoadPriceAdjustSettingForCurrencies()
		{
			for (int i = 0; i < priceAdjustSection.GlobalSettSubSectionCollection.Count; i++)
			{
				GlobalSettSubSection subSection = priceAdjustSection.GlobalSettSubSectionCollection[i];
				if (subSection.SubSectionCode.StartsWith("PRICEADJUSTFORCURRENCY."))
				{
					string curCode = subSection.SubSectionCode.Substring(23);
					PriceAdjustSetting priceAdjustSetting = new PriceAdjustSetting();

					if (!_priceAdjustSettingForCurrency.ContainsKey(curCode))
					{
						priceAdjustSetting.Load(priceAdjustSection, subSection, curCode);
						_priceAdjustSettingForCurrency.Add(curCode, priceAdjustSetting);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the list from the business core's currencies. Each Currency item is checked
		/// from the AdjustEnabled value stored for its code, and currencies with no stored setting
		/// are unchecked.
		/// </summary>
		private void showPriceAdjustSetting()
		{
			cblAdjustPriceCurrencies.Items.Clear();
			var currencies = InstanceInfo.Infrastructure.BusinessCore.GetCurrencies();
			var currItems = currencies.GetItems();
			cblAdjustPriceCurrencies.Items.AddRange(currItems.ToArray());
			for (int i = 0; i < cblAdjustPriceCurrencies.Items.Count; i++)
			{
				Currency cur = cblAdjustPriceCurrencies.Items[i] as Currency;
				if (cur != null)
				{
					if (_priceAdjustSettingForCurrency.ContainsKey(cur.Code))
					{
						PriceAdjustSetting setting = _priceAdjustSettingForCurrency[cur.Code];
						cblAdjustPriceCurrencies.SetItemChecked(i, setting.AdjustEnabled);
					}
					else
						cblAdjustPriceCurrencies.SetItemChecked(i, false);
				}
			}

			showPriceAdjustSettingSummary();
		}

		/// <summary>
		/// Counts enabled settings in the dictionary, not checked list items, in key enumeration
		/// order. 0 and 1 use their own texts, and 2 to 5 list every code. With 7 enabled, only the
		/// first five codes are shown followed by ",..." and the count 7 is passed as argument {1}.
		/// </summary>
		private void showPriceAdjustSettingSummary()
		{
			int cnt = 0;
			List<string> enabledCurCodeList = new List<string>();
			foreach (string code in _priceAdjustSettingForCurrency.Keys)
			{
				PriceAdjustSetting setting = (PriceAdjustSetting)_priceAdjustSettingForCurrency[code];
				if (setting.AdjustEnabled)
				{
					cnt++;
					enabledCurCodeList.Add(code);
				}
			}

			if (cnt == 0)
				this.lblPriceAdjustSetting.Text = getText("NoPriceAdjustSetting");
			else if (cnt == 1)
				this.lblPriceAdjustSetting.Text = String.Format(getText("PriceAdjustSettingFor1Currency"), enabledCurCodeList[0]);
			else if (cnt <= 5)
				this.lblPriceAdjustSetting.Text = String.Format(getText("PriceAdjustSettingFor5Currencies"), String.Join(", ", enabledCurCodeList));
			else // více než 5
			{
				string[] arrEnabledCurCodeList = new string[5];
				enabledCurCodeList.CopyTo(0, arrEnabledCurCodeList, 0, 5);
				string summaryEnabledCurCodes = String.Join(", ", arrEnabledCurCodeList) + ",...";
				this.lblPriceAdjustSetting.Text = String.Format(getText("PriceAdjustSettingForMoreCurrencies"), summaryEnabledCurCodes, cnt);
			}
		}

		/// <summary>
		/// Intentionally empty; editing on double-click is handled in MouseDoubleClick, which knows
		/// the pointer position.
		/// </summary>
		private void cblAdjustPriceCurrencies_DoubleClick(object sender, EventArgs e)
		{
			return;
		}

		/// <summary>
		/// Opens the editor for the item under the pointer; -1 means empty space and nothing
		/// happens. A currency with no stored setting gets a new one prepared with EnsureBand.
		/// </summary>
		private void cblAdjustPriceCurrencies_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			int idx = cblAdjustPriceCurrencies.IndexFromPoint(e.Location);

			if (idx == -1)
				return;

			Currency currency = cblAdjustPriceCurrencies.Items[idx] as Currency;

			PriceAdjustSetting setting = null;
			if (_priceAdjustSettingForCurrency.ContainsKey(currency.Code))
				setting = _priceAdjustSettingForCurrency[currency.Code];
			if (setting == null)
			{
				setting = new PriceAdjustSetting();
				setting.EnsureBand();
			}
			Quaretix.InShop.Designer.Modules.Settings.SettingsControls.PriceAdjustForm dlg = new PriceAdjustForm();
			dlg.ForCurrency = currency;
			dlg.Setting = setting;

			DialogResult res = dlg.ShowDialog();
			if (res == DialogResult.OK)
			{
				// zaškrtneme celý blok
				setting = dlg.Setting;

				if (_priceAdjustSettingForCurrency.ContainsKey(currency.Code))
					_priceAdjustSettingForCurrency[currency.Code] = setting;
				else
					_priceAdjustSettingForCurrency.Add(currency.Code, setting);

				// Events are off while the check mark is set, so ItemCheck does not fire the edit
				// dialog a second time. They are back on before savePriceAdjustSetting, which
				// saves only when enableEvents is true.
				enableEvents = false;
				try
				{
					cblAdjustPriceCurrencies.SetItemChecked(idx, setting.AdjustEnabled);
				}
				finally
				{
					enableEvents = true;
				}

				savePriceAdjustSetting(currency, setting);
			}
			// Runs after Cancel too, so the label always reflects the dictionary.
			showPriceAdjustSettingSummary();
		}

		/// <summary>
		/// Forwards the event through Control.Invoke, which runs the handler synchronously. It
		/// therefore finishes before ItemCheck returns and can still change e.NewValue.
		/// </summary>
		private void cblAdjustPriceCurrencies_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (enableEvents)
				this.Invoke(new Action<object, ItemCheckEventArgs>(cblAdjustPriceCurrencies_ItemChecked), sender, e);
		}

		/// <summary>
		/// Unchecking disables and saves an existing setting, and does nothing for a currency that
		/// has none. Checking forces AdjustEnabled to true on a new or existing setting and opens
		/// the editor. On Cancel nothing is saved and the item still becomes checked.
		/// </summary>
		private void cblAdjustPriceCurrencies_ItemChecked(object sender, ItemCheckEventArgs e)
		{
			if (!enableEvents) return;
			bool isChecked = (e.NewValue == CheckState.Checked);

			Currency currency = cblAdjustPriceCurrencies.Items[e.Index] as Currency;

			PriceAdjustSetting setting = null;
			if (_priceAdjustSettingForCurrency.ContainsKey(currency.Code))
				setting = _priceAdjustSettingForCurrency[currency.Code];
			if (!isChecked)
			{
				if (setting != null)
				{
					setting.AdjustEnabled = false;
					savePriceAdjustSetting(currency, setting);
				}
			}
			else
			{
				if (setting == null)
				{
					setting = new PriceAdjustSetting();
					setting.AdjustEnabled = true;
					setting.EnsureBand();
				}

				setting.AdjustEnabled = true;
				Quaretix.InShop.Designer.Modules.Settings.SettingsControls.PriceAdjustForm dlg = new PriceAdjustForm();
				dlg.ForCurrency = currency;
				dlg.Setting = setting;

				DialogResult res = dlg.ShowDialog();
				if (res == DialogResult.OK)
				{
					// zaškrtneme celý blok
					setting = dlg.Setting;

					if (_priceAdjustSettingForCurrency.ContainsKey(currency.Code))
						_priceAdjustSettingForCurrency[currency.Code] = setting;
					else
						_priceAdjustSettingForCurrency.Add(currency.Code, setting);


					enableEvents = false;
					try
					{
						// Both the list item and e.NewValue take the dialog's AdjustEnabled value,
						// so the pending check cannot override what the user chose in the dialog.
						cblAdjustPriceCurrencies.SetItemChecked(e.Index, setting.AdjustEnabled);
						e.NewValue = setting.AdjustEnabled ? CheckState.Checked : CheckState.Unchecked;
					}
					finally
					{
						enableEvents = true;
					}

					savePriceAdjustSetting(currency, setting);
				}
			}
			showPriceAdjustSettingSummary();
		}


		/// <summary>
		/// Shows a Currency item by its Name instead of its ToString result.
		/// </summary>
		private void cblAdjustPriceCurrencies_Format(object sender, ListControlConvertEventArgs e)
		{
			if (e.Value is Currency)
			{
				e.Value = ((Currency)e.Value).Name;
			}
		}

		/// <summary>
		/// Works out where the edit button would sit, on the right of the selected row in list
		/// coordinates, but keeps it hidden in both branches. Editing goes through the "…" button
		/// drawn in CustomDrawItem.
		/// </summary>
		private void cblAdjustPriceCurrencies_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cblAdjustPriceCurrencies.SelectedIndex != -1)
			{
				Rectangle recBounds = cblAdjustPriceCurrencies.GetItemRectangle(cblAdjustPriceCurrencies.SelectedIndex);
				btnEditPriceAdjustSetting.Location = new Point(recBounds.Right - btnEditPriceAdjustSetting.Width + this.cblAdjustPriceCurrencies.Left, recBounds.Top + this.cblAdjustPriceCurrencies.Top);
				btnEditPriceAdjustSetting.Visible = false; // moc to pokrývá a hlavně je to rušivé, jak to žere odkazy
			}
			else
				btnEditPriceAdjustSetting.Visible = false;
		}

		/// <summary>
		/// Edits the selected currency; a new setting starts with the item's current check state.
		/// On OK the setting is stored and saved, then the check mark is synced with events off so
		/// ItemCheck stays silent.
		/// </summary>
		private void btnEditPriceAdjustSetting_Click(object sender, EventArgs e)
		{
			Currency currency = cblAdjustPriceCurrencies.SelectedItem as Currency;
			if (currency == null) return;

			bool isChecked = cblAdjustPriceCurrencies.GetItemChecked(cblAdjustPriceCurrencies.SelectedIndex);
			PriceAdjustSetting setting = null;
			if (_priceAdjustSettingForCurrency.ContainsKey(currency.Code))
				setting = _priceAdjustSettingForCurrency[currency.Code];
			else
			{
				setting = new PriceAdjustSetting();
				setting.AdjustEnabled = isChecked;
				setting.EnsureBand();
			}

			Quaretix.InShop.Designer.Modules.Settings.SettingsControls.PriceAdjustForm dlg = new PriceAdjustForm();
			dlg.ForCurrency = currency;
			dlg.Setting = setting;

			DialogResult res = dlg.ShowDialog();
			if (res == DialogResult.OK)
			{
				setting = dlg.Setting;

				if (!_priceAdjustSettingForCurrency.ContainsKey(currency.Code))
					_priceAdjustSettingForCurrency.Add(currency.Code, setting);
				else
					_priceAdjustSettingForCurrency[currency.Code] = setting;

				savePriceAdjustSetting(currency, setting);

				enableEvents = false;
				try
				{
					cblAdjustPriceCurrencies.SetItemChecked(cblAdjustPriceCurrencies.SelectedIndex, setting.AdjustEnabled);
				}
				finally
				{
					enableEvents = true;
				}

				showPriceAdjustSettingSummary();
			}
		}

		/// <summary>
		/// Writes to priceAdjustSection only while enableEvents is true, but always reports the
		/// options as changed.
		/// </summary>
		private void savePriceAdjustSetting(Currency currency, PriceAdjustSetting setting)
		{
			if (enableEvents)
				setting.Save(currency.Code, priceAdjustSection);
			OptionsChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Draws the standard item first, then, on the selected item only, a square "…" button
		/// inset from the right edge. For a row 16 px high it is 18×18, starting 32 px left of the
		/// right edge and 1 px above the row.
		/// </summary>
		private void cblAdjustPriceCurrencies_CustomDrawItem(object sender, DrawItemEventArgs e)
		{
			// použijeme defaultní vykreslení (pokud nepoužjeme, tak se nevykreslí např. CheckBox, atd.
			cblAdjustPriceCurrencies.StandardDrawItem(e);

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{

				// určíme co budeme kreslit
				Rectangle recChamferedCell = new Rectangle(e.Bounds.Right - 2 * e.Bounds.Height, e.Bounds.Y - 1, e.Bounds.Height + 2, e.Bounds.Height + 2);

				System.Windows.Forms.ButtonRenderer.DrawButton(
					e.Graphics, recChamferedCell, "…",
					this.Font, false, System.Windows.Forms.VisualStyles.PushButtonState.Default);			
			}
		}

		private void cblAdjustPriceCurrencies_MouseClick(object sender, MouseEventArgs e)
		{
			int idx = cblAdjustPriceCurrencies.IndexFromPoint(e.Location);
			// The editor opens only for a click on the already selected item, inside the drawn
			// edit button near its right edge.
			if (idx != -1 && idx == cblAdjustPriceCurrencies.SelectedIndex)
			{
				Rectangle recItem = cblAdjustPriceCurrencies.GetItemRectangle(idx);
				// Must match the rectangle drawn in CustomDrawItem, or clicks on the drawn button
				// will miss.
				Rectangle recChamferedCell = new Rectangle(recItem.Right - 2 * recItem.Height, recItem.Y - 1, recItem.Height + 2, recItem.Height + 2);

				if (recChamferedCell.Contains(e.Location))
				{
					btnEditPriceAdjustSetting_Click(sender, e);
				}
			}
		}

		// pro otevírání okna s volbou měn pro adjust kurzů
		private void lblPriceAdjustSetting_Click(object sender, EventArgs e)
		{
			// A click on the label opens or closes the popup the same way as the button. The flag
			// is reset here because MouseDown is not followed by a focus change on the label.
			btnShowPriceAdjustCurrencies_Click(sender, e);
			_isPriceAdjustPopupWhenMouseDown = false; // uděláme reset, protože MouseDown se nezavolá (nezměnili jsme fokus, proto není potřeba
		}

		private void lblPriceAdjustSetting_MouseDown(object sender, MouseEventArgs e)
		{
			// Records whether the popup was open when the mouse went down; by Click time it has
			// already closed.
			_isPriceAdjustPopupWhenMouseDown = _isPriceAdjustPopup; // je potřeba tak složitě, protože se předtím volá Leave, tak je popup již uzavřen, ale my při konci Click bychom chtěli povolit false
		}

		private void btnShowPriceAdjustCurrencies_MouseDown(object sender, MouseEventArgs e)
		{
			_isPriceAdjustPopupWhenMouseDown = _isPriceAdjustPopup; // je potřeba tak složitě, protože se předtím volá Leave, tak je popup již uzavřen, ale my při konci Click bychom chtěli povolit false
		}
		#endregion PriceAdjust("Korigovat cenu dle kurzu po zapojení")

		#region ActionPrice

		private void rbActionPriceRecalcEnabled_CheckedChanged(object sender, EventArgs e)
		{
			// Radio buttons and checkboxes in the action-price group only report the change and
			// keep no state of their own.
			ReportDataChanged(sender);
		}

		private void chkActionPriceRecalcOnlyWithoutActionDiscount_CheckedChanged(object sender, EventArgs e)
		{
			ReportDataChanged(sender);
		}

		private void rbActionPriceRecalcDisabled_CheckedChanged(object sender, EventArgs e)
		{
			ReportDataChanged(sender);
		}

		private void chkUseActionDiscountLimitOnActionPrice_CheckedChanged(object sender, EventArgs e)
		{
			ReportDataChanged(sender);
		}
		#endregion ActionPrice

		private void cbPriceRecalcAfterMultiplicationMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The warning picture is shown only for a tax payer who picks mode index 2.
			pbRecalcWarning.Visible = chkIAmTaxPayer.Checked && cbPriceRecalcAfterMultiplicationMode.SelectedIndex == 2;
			ReportDataChanged(sender);
		}

		private void chkPriceRecalcAfterMultiplicationEnabled_CheckedChanged(object sender, EventArgs e)
		{
			// The mode combo follows the checkbox; its value is kept while disabled.
			cbPriceRecalcAfterMultiplicationMode.Enabled = chkPriceRecalcAfterMultiplicationEnabled.Checked;
			ReportDataChanged(sender);
		}

		#endregion Ceny

		#region Originally from PaymentDescrCodeInit

		#region DataGridViewProcedures

		/// <summary>
		/// Colours column 2 with the Color of the OrderStateInfo held in the row's Tag. Header
		/// cells (RowIndex -1) are skipped.
		/// </summary>
		private void dgOrderStates_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex >= 0 && e.ColumnIndex == 2)
			{
				OrderStateInfo item = dgOrderStates.Rows[e.RowIndex].Tag as OrderStateInfo;
				e.CellStyle.BackColor = item.Color;
			}
		}

		/// <summary>
		/// Opens a ColorDialog seeded from the stored HTML colour name. Nothing happens unless the
		/// chosen colour converts to a different HTML string.
		/// </summary>
		private void dgOrderStates_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == 2 && e.RowIndex >= 0)
			{
				if (dgOrderStates.Rows[e.RowIndex].Tag is OrderStateInfo)
				{
					OrderStateInfo orderStateInfo = dgOrderStates.Rows[e.RowIndex].Tag as OrderStateInfo;
					ColorDialog colorDlg = new ColorDialog();
					if (!string.IsNullOrEmpty(orderStateInfo.ColorName))
					{
						colorDlg.Color = System.Drawing.ColorTranslator.FromHtml(orderStateInfo.ColorName);
					}

					if (colorDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						string newColorValue = System.Drawing.ColorTranslator.ToHtml(colorDlg.Color);

						if (orderStateInfo.ColorName != newColorValue)
						{
							orderStateInfo.ColorName = newColorValue;
							orderStateInfo.Color = colorDlg.Color;

							// Stored under section "OrderStateColors" with key "ColorName_"
							// followed by the state's ToString value. The cell is then repainted,
							// and the module with this GUID is told about the change.
							InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, "OrderStateColors", "ColorName_" + orderStateInfo.state.ToString(), orderStateInfo.ColorName);

							dgOrderStates.InvalidateCell(e.ColumnIndex, e.RowIndex);

							InstanceInfo.Invoker.InvokeModuleMethod(new Guid("{BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9}"), false, "OrderStateColorChanged");
						}
					}
				}
			}
		}
		#endregion DataGridViewProcedures

		/// <summary>
		/// Disposes the designer component container before the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void cbAutoExchangeRatesFrom_SelectedIndexChanged(object sender, EventArgs e)
		{
			ReportDataChanged(sender);
		}

		/// <summary>
		/// Does nothing while enableEvents is false. Otherwise it marks the data as changed and
		/// raises DataChangedEvent with the original sender.
		/// </summary>
		private void ReportDataChanged(object sender)
		{
			if (enableEvents)
			{
				dataChanged = true; // informace o tom, že data byla změněna, aby nám nemohla vadit změna Selected row
				if (DataChangedEvent != null)
					DataChangedEvent(sender);
			}
		}

		/// <summary>
		/// Shows the codes CNB and ECB as full Czech bank names; any other value keeps its default
		/// text.
		/// </summary>
		private void cbAutoExchangeRatesFrom_Format(object sender, ListControlConvertEventArgs e)
		{
			if (e.Value is string && (e.Value.ToString() == "CNB"))
				e.Value = "Česká národní banka";
			else if (e.Value is string && (e.Value.ToString() == "ECB"))
				e.Value = "Evropská centrální banka";
		}

		/// <summary>
		/// The source and period combos are usable only while automatic exchange-rate updates are
		/// on.
		/// </summary>
		private void chkAutoUpdateExchangeRates_CheckedChanged(object sender, EventArgs e)
		{
			cbAutoExchangeRatesFrom.Enabled = chkAutoUpdateExchangeRates.Checked;
			cbAutoUpdatePeriod.Enabled = chkAutoUpdateExchangeRates.Checked;

			ReportDataChanged(sender);
		}

		/// <summary>
		/// Shows each repeat period through the localized key "RepeatPeriod.&lt;enum name&gt;".
		/// </summary>
		private void cbAutoUpdatePeriod_Format(object sender, ListControlConvertEventArgs e)
		{
			if (e.Value is PriceModule.EnumRepeatPeriod)
			{
				PriceModule.EnumRepeatPeriod repPeriod = (PriceModule.EnumRepeatPeriod)e.Value;
				e.Value = getText("RepeatPeriod." + repPeriod.ToString());
			}
		}

		/// <summary>
		/// Stretches the six panels to keep equal margins on both sides, taken from
		/// pDefaultDPHCountry.Left. A tab 800 px wide with Left 10 gives panels 780 px wide.
		/// </summary>
		private void tPriceSettings_Resize(object sender, EventArgs e)
		{
			List<Panel> panelList = new List<Panel>();

			panelList.Add(this.pDefaultDPHCountry);
			panelList.Add(this.pMargins);
			panelList.Add(this.pRounding);
			panelList.Add(this.pAmountPrices);
			panelList.Add(this.pActionPrices);
			panelList.Add(this.pnlInternational);

			int newWidth = tPriceSettings.Width - 2 * this.pDefaultDPHCountry.Left;

			foreach (Panel p in panelList)
				p.Width = newWidth;
		}

		/// <summary>
		/// The reservations grid always follows the checkbox. The shared reservation settings are
		/// updated and the change raised only while enableEvents is true.
		/// </summary>
		private void chkReservationsEnabled_CheckedChanged(object sender, EventArgs e)
		{
			dgProductReservations.Enabled = chkReservationsEnabled.Checked;
			var settings = InstanceInfo.Infrastructure.BusinessCore.TempProductReservationsSettings;
			if (enableEvents)
			{
				settings.Enabled = chkReservationsEnabled.Checked;
				RaiseDataChanged();
			}
		}
		#endregion Originally from PaymentDescrCodeInit
	}
}
