/*
 * Event handlers for the gift module's settings editor. Most handlers copy a control's state into
 * the shared `_setting` or `_selectedRange` object, enable or disable dependent controls, and then
 * call DataChanged to report the edit. Handlers guarded by eventsDisabled() skip writing to the
 * model while that flag is on. Most of them still call DataChanged, but the ItemCheck handlers
 * return without doing anything. Checked-list edits are deferred through BeginInvoke and read back
 * from CheckedItems, while the drop-down buttons show a checked list inside a PKPopup anchored to
 * its summary label.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Infrastructure;
using Quaretix.InShop.BusinessLayer.OrderGifts;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Dialogs.OrderGiftsDialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.LayoutModuleConfigTagProperties;

namespace Quaretix.InShop.Designer.Modules.Gifts
{
	public partial class ModuleControl : UserControl
	{
		/// <summary>
		/// Rebuilds the label from every currently checked group, not only the item in the event,
		/// so it must run once the new check state is applied. For example, with groups A and B
		/// checked the label reads "A, B", and with none checked it is empty.
		/// </summary>
		private void chklAccountGroups_ItemChecked(ItemCheckEventArgs e)
		{
			var ss = new List<string>();
			for (var i = 0; i < chklAccountGroups.CheckedItems.Count; i++)
			{
				var g =	chklAccountGroups.CheckedItems[i] as AccountGroup;
				ss.Add(g.Name);
			}

			lblGroupNames.Text = string.Join(", ", ss);
			DataChanged();
		}

		private void chkOnlyForMarkedProducts_CheckedChanged(object sender, EventArgs e)
		{
			// The sign combo is editable only while its checkbox is ticked. Unticking it disables
			// the combo but keeps its selection.
			cbEnablingSign.Enabled = chkOnlyForMarkedProducts.Checked;
			DataChanged();
		}

		private void chkDisableForMarkedProducts_CheckedChanged(object sender, EventArgs e)
		{
			cbDisablingSign.Enabled = chkDisableForMarkedProducts.Checked;
			DataChanged();
		}

		private void chkDisableForProductsWithDiscount_CheckedChanged(object sender, EventArgs e)
		{
			DataChanged();
			// The maximum discount field is usable only while the discount rule is ticked. Its
			// value is kept while disabled.
			numMaxProductDiscount.Enabled = chkDisableForProductsWithDiscount.Checked;
		}

		private void cbEnablingSign_SelectedIndexChanged(object sender, EventArgs e)
		{
			DataChanged();
		}

		private void dbDisablingSign_SelectedIndexChanged(object sender, EventArgs e)
		{
			DataChanged();
		}

		private void numMaxProductDiscount_ValueChanged(object sender, EventArgs e)
		{
			DataChanged();
		}

		private void chkDisableForDealers_CheckedChanged(object sender, EventArgs e)
		{
			DataChanged();
		}

		private void chkDisableForCustomersWithDiscount_CheckedChanged(object sender, EventArgs e)
		{
			DataChanged();
			numMaxPersonalDiscount.Enabled = chkDisableForCustomersWithDiscount.Checked;
		}

		/// <summary>
		/// Shows each ProductFlag item by its display name. If the cast or lookup throws, the
		/// exception is logged and e.Value is left as it was, so the item falls back to its default
		/// text.
		/// </summary>
		private void cbComboSign_Format(object sender, ListControlConvertEventArgs e)
		{
			try
			{
				var sign = (ProductFlag) e.ListItem;
				e.Value = getFlagName(sign);
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Disabling these containers also disables every child control inside them. This switch
		/// therefore locks the whole editor except itself.
		/// </summary>
		private void chkModuleEnabled_CheckedChanged(object sender, EventArgs e)
		{
			splitContainer1.Enabled = chkModuleEnabled.Checked;
			gbGeneral.Enabled = chkModuleEnabled.Checked;
			gbLimitations.Enabled = chkModuleEnabled.Checked;
			DataChanged();
		}

		/// <summary>
		/// The three range radio handlers share one rule. They recompute the union checkbox's state
		/// from all three radios rather than from the sender, so the result is the same whichever
		/// radio raised the event, including the one being unchecked. Choosing "only current range"
		/// leaves none of the three checked, which disables the union option.
		/// </summary>
		private void rbShowOnlyCurrentRange_CheckedChanged(object sender, EventArgs e)
		{
			DataChanged();
			chkUnionPrevAndCurrent.Enabled = rbShowAllRanges.Checked ||
											 rbShowCurrentAndPreviousRanges.Checked ||
											 rbShowAllPrevAndOnNext.Checked;
		}

		private void rbShowCurrentAndPreviousRanges_CheckedChanged(object sender, EventArgs e)
		{
			DataChanged();
			chkUnionPrevAndCurrent.Enabled = rbShowAllRanges.Checked ||
											 rbShowCurrentAndPreviousRanges.Checked ||
											 rbShowAllPrevAndOnNext.Checked;
		}

		private void rbShowAllRanges_CheckedChanged(object sender, EventArgs e)
		{
			DataChanged();
			chkUnionPrevAndCurrent.Enabled = rbShowAllRanges.Checked ||
											 rbShowCurrentAndPreviousRanges.Checked ||
											 rbShowAllPrevAndOnNext.Checked;
		}

		private void tagGroupControl1_OnValueChanged(object sender, EventArgs e)
		{
			DataChanged();
		}

		private void textGroupControl1_DataChangedEvent(object sender)
		{
			// The flag is set before DataChanged so it is already true when DataChanged runs.
			_isTextsChange = true;
			DataChanged();
		}

		// AUTO

		private void btnSelectLevel_Click(object sender, EventArgs e)
		{
			selectCategory();
		}

		private void selectCategory()
		{
			// Gets the category selector from another module through the inter-module invoker,
			// using the "Categories" module and its "GetCategorySelect" method.
			var categorySelectorService =
				(ICategorySelector) InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(
					"Categories", "GetCategorySelect");
			var oldLevel = _selectedRange.Level;
			// The range's current level is passed in so the dialog can open on it.
			var res = categorySelectorService.ShowDialog(null, oldLevel, null);
			// A null result leaves the range untouched and reports no change.
			if (res == null) return;

			setLevel(res);

			DataChanged();
		}

		/// <summary>
		/// Keeps the model level and the displayed category text in step. The level must not be
		/// null because its Name is read. Clearing the level goes through leCategory_Cleared
		/// instead.
		/// </summary>
		private void setLevel(Level level)
		{
			_selectedRange.Level = level;
			leCategory.Text = level.Name;
		}

		private void numAutoProductsCount_ValueChanged(object sender, EventArgs e)
		{
			// Guarded handlers leave the range unchanged while eventsDisabled() is true, so
			// loading values into the controls cannot overwrite the model. Math.Round on a decimal
			// rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
			if (!eventsDisabled()) _selectedRange.MaxCount = (int) Math.Round(numAutoProductsCount.Value);
			DataChanged();
		}

		private void chkAutoIncludeForbidden_CheckedChanged(object sender, EventArgs e)
		{
			if (!eventsDisabled()) _selectedRange.IncludeForbidden = chkAutoIncludeForbidden.Checked;
			DataChanged();
		}

		private void chkAutoIncludeHidden_CheckedChanged(object sender, EventArgs e)
		{
			if (!eventsDisabled()) _selectedRange.IncludeHidden = chkAutoIncludeHidden.Checked;
			DataChanged();
		}

		private void chkAutoRandom_CheckedChanged(object sender, EventArgs e)
		{
			if (!eventsDisabled()) _selectedRange.Random = chkAutoRandom.Checked;
			DataChanged();
		}

		private void leCategory_Cleared(object sender, EventArgs e)
		{
			// Clearing the category editor removes the range's level entirely.
			if (!eventsDisabled()) _selectedRange.Level = null;
			DataChanged();
		}

		private void cbAutoOrdering_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!eventsDisabled())
			{
				// The ordering name comes from the combo index. Index 0 also means descending, so
				// index 0 sets IsDesc to true and any other index sets it to false.
				_selectedRange.Ordering = getOrderingNameByComboIndex(cbAutoOrdering.SelectedIndex);
				_selectedRange.IsDesc = cbAutoOrdering.SelectedIndex == 0;
			}

			DataChanged();
		}

		private void cbSelectionType_Format(object sender, ListControlConvertEventArgs e)
		{
			// Enum values are shown through localized text. A value named X is looked up under the
			// key "SelectionType.X", because concatenating an enum uses its name.
			if (e.Value is OrderGiftRange.EnumOrderGiftSelection) e.Value = getText("SelectionType." + e.Value);
		}

		private void cbSelectionType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!eventsDisabled())
			{
				// The selection type is stored before showSelectedRange, so the refreshed panel
				// reflects the new type. The panel is refreshed even when no range is selected.
				if (_selectedRange != null)
					_selectedRange.SelectionType = (OrderGiftRange.EnumOrderGiftSelection) cbSelectionType.SelectedItem;
				showSelectedRange();
			}

			DataChanged();
		}

		private void numAutoMinPrice_TextChanged(object sender, EventArgs e)
		{
		}

		private void numAutoMinPrice_OnValueChanged(object sender, EventArgs e)
		{
			// The decimal control value is converted to the double price bound on the range.
			if (!eventsDisabled()) _selectedRange.MinProductPriceWithVat = (double) numAutoMinPrice.Value;
			DataChanged();
		}

		private void numAutoMaxPrice_OnValueChanged(object sender, EventArgs e)
		{
			if (!eventsDisabled()) _selectedRange.MaxProductPriceWithVat = (double) numAutoMaxPrice.Value;
			DataChanged();
		}

		private void chkUnionPrevAndCurrent_CheckedChanged(object sender, EventArgs e)
		{
			DataChanged();
		}

		private void chklProductSignsNotInLimit_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// ItemCheck fires before the item's check state changes, so CheckedItems still holds
			// the old selection at this point. BeginInvoke posts the real work to run after the
			// change is applied. While events are disabled, nothing is posted and no change is
			// reported.
			if (eventsDisabled()) return;
			BeginInvoke(new Action<ItemCheckEventArgs>(chklProductSignsNotInLimit_ItemChecked), e);
		}

		private void chklProductSignsNotInLimit_ItemChecked(ItemCheckEventArgs e)
		{
			var signs = acceptProductSigns(chklProductSignsNotInLimit);
			// Flags are stored as names joined with semicolons. Two checked flags A and B give
			// "A;B", and no checked flags gives an empty string.
			_setting.ProductSignNotInLimit = string.Join(";", signs);
			lblProductSignsNotInLimit.Text = getSignListNames(signs);
			DataChanged();
		}

		/// <summary>
		/// Returns one string per checked item, in list order, using each ProductFlag's ToString.
		/// The array length equals the checked count, so an empty selection yields an empty array.
		/// </summary>
		private string[] acceptProductSigns(CheckedListBox list)
		{
			var rslt = new string[list.CheckedItems.Count];
			for (var i = 0; i < list.CheckedItems.Count; i++)
			{
				var item = (ProductFlag) list.CheckedItems[i];
				rslt[i] = item.ToString();
			}

			return rslt;
		}

		private void btnDropDownFlagsNotInLimit_Click(object sender, EventArgs e)
		{
			// The checked list is moved to the label's position before it is wrapped in the popup.
			chklProductSignsNotInLimit.Location = new System.Drawing.Point(lblProductSignsNotInLimit.Left,
				lblProductSignsNotInLimit.Top);
			var popupItemChecks = new PKPopup(chklProductSignsNotInLimit);
			popupItemChecks.Show(lblProductSignsNotInLimit,
				new System.Drawing.Point(0, -lblProductSignsNotInLimit.Height));
		}

		private void chklProductSignsNotInLimit_Format(object sender, ListControlConvertEventArgs e)
		{
			if (e.Value is ProductFlag)
			{
				e.Value = getFlagName((ProductFlag) e.Value);
			}
		}

		private void btnDropDownDisablingSigns_Click(object sender, EventArgs e)
		{
			chklDisablingSigns.Location = new System.Drawing.Point(lblDisablingSigns.Left, lblDisablingSigns.Top);
			var popupItemChecks = new PKPopup(chklDisablingSigns);
			popupItemChecks.Show(lblDisablingSigns, new System.Drawing.Point(0, -lblDisablingSigns.Height));
		}

		private void chklDisablingSigns_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (eventsDisabled()) return;
			// Same deferral as the not-in-limit list, so the disabling signs are read after the
			// check state is updated.
			BeginInvoke(new Action<ItemCheckEventArgs>(chklDisablingSigns_ItemChecked), e);
		}

		private void chklDisablingSigns_ItemChecked(ItemCheckEventArgs e)
		{
			var signs = acceptProductSigns(chklDisablingSigns);
			lblDisablingSigns.Text = getSignListNames(signs);
			DataChanged();
			_setting.DisablingSign = string.Join(";", signs);
		}

		private void btnDropDownCustomersSelection_Click(object sender, EventArgs e)
		{
			chklManufacturersSelection.Location = new System.Drawing.Point(lblManufacturersSelection.Left,
				lblManufacturersSelection.Top + lblDisablingSigns.Height);
			var popupItemChecks = new PKPopup(chklManufacturersSelection);
			popupItemChecks.Show(lblManufacturersSelection);
		}

		private void chklManufacturersSelection_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (eventsDisabled()) return;
			BeginInvoke(new Action<ItemCheckEventArgs>(chklManufacturersSelection_ItemChecked), e);
		}

		private void chklManufacturersSelection_ItemChecked(ItemCheckEventArgs e)
		{
			// The setting stores the identifiers of the checked manufacturers, while the label
			// shows their names.
			_setting.OnlyForManufacturers = getSelectedManufacturerUIDs();

			lblManufacturersSelection.Text = getStrSelectedManufacturerNames();
			DataChanged();
		}

		private void chklManufacturersSelection_Format(object sender, ListControlConvertEventArgs e)
		{
			// Only Manufacturer items are replaced by their Name. Any other value keeps its
			// default text.
			if (e.Value is Manufacturer)
			{
				var item = e.Value as Manufacturer;
				if (item != null) e.Value = item.Name;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on an explicit Dispose call, not during
			// finalization. Base disposal runs in both cases.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
