/*
 * Copies the gift module's stored options from _setting into the form's controls and writes them
 * back, and edits the list of order-value ranges together with the gift products of the selected
 * range. ShowSetting fills controls while change events are locked, and AcceptSetting reads the
 * same controls back into _setting. The dgRanges grid carries one OrderGiftRange per row in the
 * row Tag, kept in the same list as _ranges and in ascending MinOrderPriceWithVat order. Column 1
 * holds a range's minimum, and column 2 shows the next row's minimum (empty on the last row).
 * _selectedRange follows the grid selection and decides which range the product grid and the
 * product buttons work on.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.LayoutModule.TextConfig.Controls.HelperForms;

using Quaretix.InShop.Designer.GUI.Dialogs;
using System.Reflection;
using Quaretix.InShop.Designer.Codebooks;
using System.Runtime.CompilerServices;
using Quaretix.InShop.BusinessLayer.JSonModule;
using Quaretix.InShop.BusinessLayer.OrderGifts;
using Quaretix.InShop.Modules;

#endregion
namespace Quaretix.InShop.Designer.Modules.Gifts
{
    public partial class ModuleControl : UserControl
    {
        #region gui events
        #region settings

        private void ShowSetting()
        {
            // Assigning Checked, Value or SelectedItem raises change events; the lock lets
            // handlers that test eventsDisabled skip them, and the finally block releases it even
            // when an assignment below throws.
            lockEvents();
            try
            {
                chkModuleEnabled.Checked = _setting.Enabled;
                // The split container and both group boxes follow the module checkbox, so a
                // disabled module shows all its options greyed out.
                splitContainer1.Enabled = chkModuleEnabled.Checked;
                gbGeneral.Enabled = chkModuleEnabled.Checked;
                gbLimitations.Enabled = chkModuleEnabled.Checked;

                chkOnlyForMarkedProducts.Checked = _setting.OnlyForMarkedProducts;
                // getFlag falls back to Sign1 when the stored name is empty or matches no flag, so
                // the combo is given Sign1 in those cases.
                cbEnablingSign.SelectedItem = getFlag(_setting.EnablingSign);

                chkDisableForMarkedProducts.Checked = _setting.DisableForMarkedProducts;
                // DisablingSign is a semicolon-separated list; splitSignList uppercases it so that
                // matching against flag names ignores case; the label gets the display names and
                // the checked list gets the check marks.
                lblDisablingSigns.Text = getSignListNames(splitSignList(_setting.DisablingSign));
                showProductSignsInList(chklDisablingSigns, splitSignList(_setting.DisablingSign));
                chkDisableForProductsWithDiscount.Checked = _setting.DisableForProductsWithDiscount;

                // A NumericUpDown throws when given a value outside its Minimum..Maximum, so an
                // out-of-range stored discount stops the fill here; the finally block still
                // unlocks events.
                numMaxProductDiscount.Value = (decimal)_setting.MaxProductDiscount;
                chkProductsWithSignNotInLimit.Checked = _setting.ProductsWithSignNotInLimit;
                showProductSignsInList(chklProductSignsNotInLimit, splitSignList(_setting.ProductSignNotInLimit));
                lblProductSignsNotInLimit.Text = getSignListNames(splitSignList(_setting.ProductSignNotInLimit));
                chkProductsWithDiscountNotInLimit.Checked = _setting.ProductsWithDiscountNotInLimit;
                numMaxProductDiscountForLimit.Value = (decimal)_setting.MaxProductDiscountForLimit;

                chkDisableForDealers.Checked = _setting.DisableForDealers;

                chkDisableForCustomersWithDiscount.Checked = _setting.DisableForCustomersWithDiscount;
                numMaxPersonalDiscount.Value = (decimal)_setting.MaxPersonalDiscount;
                chkDisableForAccountGroups.Checked = _setting.DisableForAccountGroups;
                // accountGroups stays null when nothing is stored, and fillAccountGroupsInList
                // then leaves every group unchecked.
                string[] accountGroups = null;
                if (!string.IsNullOrEmpty(_setting.ExcludedAccountGroups))
                    accountGroups = _setting.ExcludedAccountGroups.Split(';');
                fillAccountGroupsInList(accountGroups);
                showOnlyForManufacturers();

                // The two stored modes are mapped onto five radio buttons, each test comparing
                // both ShowNextRanges and ShowPrevRanges, so at most one is set true; a pair that
                // matches none of the five, such as Unlimited next with OnlyCurrnetRange previous,
                // sets all five to false.
                rbShowAllRanges.Checked = _setting.ShowNextRanges == BusinessLayer.OrderGifts.EnumShowRangesMode.Unlimited
                    && _setting.ShowPrevRanges == BusinessLayer.OrderGifts.EnumShowRangesMode.Unlimited;

                rbShowCurrentAndPreviousRanges.Checked = _setting.ShowNextRanges == BusinessLayer.OrderGifts.EnumShowRangesMode.OnlyCurrnetRange
                    && _setting.ShowPrevRanges == BusinessLayer.OrderGifts.EnumShowRangesMode.Unlimited;

                rbShowOnlyCurrentRange.Checked = _setting.ShowNextRanges == BusinessLayer.OrderGifts.EnumShowRangesMode.OnlyCurrnetRange
                    && _setting.ShowPrevRanges == BusinessLayer.OrderGifts.EnumShowRangesMode.OnlyCurrnetRange;

                rbShowOnlyCurrentAndNext.Checked = _setting.ShowPrevRanges == BusinessLayer.OrderGifts.EnumShowRangesMode.OnlyCurrnetRange
                    && _setting.ShowNextRanges == BusinessLayer.OrderGifts.EnumShowRangesMode.OnlyNextRange;

                rbShowAllPrevAndOnNext.Checked = _setting.ShowPrevRanges == BusinessLayer.OrderGifts.EnumShowRangesMode.Unlimited
                    && _setting.ShowNextRanges == BusinessLayer.OrderGifts.EnumShowRangesMode.OnlyNextRange;
                chkUnionPrevAndCurrent.Checked = _setting.UnionCurrentAndPrevRanges;
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// An item is checked exactly when its uppercased ToString occurs in signs, which
        /// splitSignList has already uppercased; for example a stored "sign1;sign4" becomes
        /// ["SIGN1","SIGN4"], and an empty array (null setting) unchecks every item.
        /// </summary>
        private void showProductSignsInList(CheckedListBox list, string[] signs)
        {
            for (int n = 0; n < list.Items.Count; n++)
            {
                ProductFlag flag = (ProductFlag)list.Items[n];
                int signIndex = Array.IndexOf(signs, flag.ToString().ToUpper());
                bool isChecked = signIndex != -1;
                list.SetItemChecked(n, isChecked);
            }
        }

        /// <summary>
        /// Joins the display names with ", "; each entry goes through getFlag, so an entry that is
        /// empty or unknown is shown with Sign1's name.
        /// </summary>
        private string getSignListNames(string[] signs)
        {
            string signsNames = string.Empty;
            foreach (string sign in signs)
            {
                ProductFlag flag = getFlag(sign);
                string flagName = getFlagName(flag);
                if (!string.IsNullOrEmpty(signsNames))
                    signsNames += ", ";
                signsNames += flagName;
            }
            return signsNames;
        }

        /// <summary>
        /// null gives an empty array; any other string is uppercased and split on ';', so "" gives
        /// a single empty element and "a;b" gives ["A","B"].
        /// </summary>
        private string[] splitSignList(string line)
        {
            if (line == null)
                return new string[0];
            return line.ToUpper().Split(';');
        }

        private ProductFlag getFlag(string flagName)
        {
            if (!string.IsNullOrEmpty(flagName))
            {
                // The lookup is only reached for non-empty names, so findFlagByName never compares
                // against an empty name from here.
                ProductFlag flag = findFlagByName(flagName);
                return flag;
            }

            return ProductFlag.Sign1;
        }


        /// <summary>
        /// Linear search through flagsList comparing uppercased names, so the first flag whose name
        /// matches case-insensitively wins; no match gives Sign1, the same result as an empty name
        /// in getFlag.
        /// </summary>
        private ProductFlag findFlagByName(string flagName)
        {
            foreach (ProductFlag flag in flagsList)
                if (flag.ToString().ToUpper() == flagName.ToUpper())
                    return flag;

            return ProductFlag.Sign1;
        }

        #region only for manufacturers
        private void showOnlyForManufacturers()
        {
            // Each item is checked when its UniqueID is in _setting.OnlyForManufacturers; a null
            // array leaves every manufacturer unchecked.
            for (int n = 0; n < chklManufacturersSelection.Items.Count; n++)
            {
                Manufacturer manufacturer = chklManufacturersSelection.Items[n] as Manufacturer;
                bool isChecked = _setting.OnlyForManufacturers != null && Array.IndexOf(_setting.OnlyForManufacturers, manufacturer.UniqueID) != -1;
                chklManufacturersSelection.SetItemChecked(n, isChecked);
            }
            // The label is built from the check states set just above, so it must come after the
            // loop.
            lblManufacturersSelection.Text = getStrSelectedManufacturerNames();
        }

        /// <summary>
        /// Joins the names of the checked manufacturers with ", "; with nothing checked the label
        /// shows the localized "AllManufacturers" text instead of an empty string.
        /// </summary>
        private string getStrSelectedManufacturerNames()
        {
            string strUIDs = string.Empty;
            foreach (Manufacturer manufacturer in chklManufacturersSelection.CheckedItems)
            {
                if (!string.IsNullOrEmpty(strUIDs))
                    strUIDs += ", ";
                strUIDs += manufacturer.Name;
            }
            if (string.IsNullOrEmpty(strUIDs))
                strUIDs = getText("AllManufacturers");
            return strUIDs;
        }

        private string[] getSelectedManufacturerUIDs()
        {
            // The array is sized to the checked count and filled in CheckedItems order, so with
            // nothing checked AcceptSetting stores an empty array, not null.
            string[] uids = new string[chklManufacturersSelection.CheckedItems.Count];
            for (int n = 0; n < chklManufacturersSelection.CheckedItems.Count; n++)
            {
                Manufacturer manufacturer = chklManufacturersSelection.CheckedItems[n] as Manufacturer;
                uids[n] = manufacturer.UniqueID;
            }
            return uids;
        }
        #endregion

        /// <summary>
        /// Reads the controls back into the same _setting object that ShowSetting displayed.
        /// </summary>
        private void AcceptSetting()
        {
            _setting.Enabled = chkModuleEnabled.Checked;

            _setting.OnlyForMarkedProducts = chkOnlyForMarkedProducts.Checked;
            // The flag is stored by its ToString name, which getFlag later matches back
            // case-insensitively.
            _setting.EnablingSign = cbEnablingSign.SelectedItem.ToString();

            _setting.DisableForMarkedProducts = chkDisableForMarkedProducts.Checked;
            _setting.DisableForProductsWithDiscount = chkDisableForProductsWithDiscount.Checked;
            _setting.MaxProductDiscount = (double)numMaxProductDiscount.Value;
            _setting.ProductsWithSignNotInLimit = chkProductsWithSignNotInLimit.Checked;
            _setting.ProductsWithDiscountNotInLimit = chkProductsWithDiscountNotInLimit.Checked;
            _setting.MaxProductDiscountForLimit = (double)numMaxProductDiscountForLimit.Value;

            _setting.DisableForDealers = chkDisableForDealers.Checked;
            _setting.DisableForCustomersWithDiscount = chkDisableForCustomersWithDiscount.Checked;
            _setting.MaxPersonalDiscount = (double)numMaxPersonalDiscount.Value;
            _setting.DisableForAccountGroups = chkDisableForAccountGroups.Checked;
            // acceptAccountGroupUIDS returns a list in every case; joining with ';' mirrors the
            // Split(';') in ShowSetting, and an empty selection stores "", which ShowSetting reads
            // as no excluded groups.
            List<string> accountUIDs = acceptAccountGroupUIDS();
            if (accountUIDs != null)
                _setting.ExcludedAccountGroups = string.Join(";", accountUIDs);
            else
                _setting.ExcludedAccountGroups = null;

            // Both modes start at OnlyCurrnetRange, which is what rbShowOnlyCurrentRange stands
            // for, so that button needs no branch of its own, and the same pair is stored when no
            // radio button is checked.
            BusinessLayer.OrderGifts.EnumShowRangesMode  showNextRanges = BusinessLayer.OrderGifts.EnumShowRangesMode.OnlyCurrnetRange;
            BusinessLayer.OrderGifts.EnumShowRangesMode showPrevRanges = BusinessLayer.OrderGifts.EnumShowRangesMode.OnlyCurrnetRange;
            if (rbShowOnlyCurrentAndNext.Checked)
            {
                showNextRanges = BusinessLayer.OrderGifts.EnumShowRangesMode.OnlyNextRange;
                showPrevRanges = BusinessLayer.OrderGifts.EnumShowRangesMode.OnlyCurrnetRange;
            }
            else if (rbShowAllRanges.Checked)
            {
                showNextRanges = BusinessLayer.OrderGifts.EnumShowRangesMode.Unlimited;
                showPrevRanges = BusinessLayer.OrderGifts.EnumShowRangesMode.Unlimited;
            }
            else if (rbShowCurrentAndPreviousRanges.Checked)
            {
                showNextRanges = BusinessLayer.OrderGifts.EnumShowRangesMode.OnlyCurrnetRange;
                showPrevRanges = BusinessLayer.OrderGifts.EnumShowRangesMode.Unlimited;
            }
            else if (rbShowAllPrevAndOnNext.Checked)
            {
                showNextRanges = BusinessLayer.OrderGifts.EnumShowRangesMode.OnlyNextRange;
                showPrevRanges = BusinessLayer.OrderGifts.EnumShowRangesMode.Unlimited;
            }
            _setting.ShowNextRanges = showNextRanges;
            _setting.ShowPrevRanges = showPrevRanges;

            // The flag is derived rather than read from a control: it is true whenever the numeric
            // value of showPrevRanges is nonzero.
            _setting.EnableGiftFromPreviousRange = (uint)showPrevRanges != 0;
            _setting.UnionCurrentAndPrevRanges = chkUnionPrevAndCurrent.Checked;


            _setting.OnlyForManufacturers = getSelectedManufacturerUIDs();
            // The text group control is saved together with the module settings when it exists.
            if (textGroupControl1 != null)
                textGroupControl1.SaveSettings();
        }
        #endregion
        #region ranges

        #region tsBtnAddRange_Click
        private void tsBtnAddRange_Click(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            // Appends a new last range when the grid is empty, nothing is selected or the last row
            // is selected; otherwise the new range goes directly after the selected row.
            if (dgRanges.Rows.Count == 0 || dgRanges.SelectedCells.Count == 0 || dgRanges.SelectedCells[0].RowIndex == dgRanges.Rows.Count - 1)
                AddLastRange();
            else//vložit uprostřed
                InsertRangeInGrid(dgRanges.SelectedCells[0].RowIndex + 1);
            DataChanged();
        }
        #endregion

        private void tsBtnInsertRange_Click(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            // Inserts before the selected row; dgRanges_SelectionChanged shows this button only
            // while the first row is selected, so in use it places the new range at index 0.
            if (dgRanges.Rows.Count == 0 || dgRanges.SelectedCells.Count == 0)
                AddLastRange();
            else//vložit uprostřed
                InsertRangeInGrid(dgRanges.SelectedCells[0].RowIndex);
            DataChanged();
        }

        /// <summary>
        /// Creates an enabled range whose minimum is double the last row's minimum, or 1000 when
        /// the grid is empty or that minimum is not positive; for example a last minimum of 2500
        /// gives 5000, which keeps the ascending order of the grid.
        /// </summary>
        private void AddLastRange()
        {
            OrderGiftRange range = new OrderGiftRange(InstanceInfo.Infrastructure.BusinessCore);
            range.Enabled = true;
            double last = getLastMinOrderPrice();
            range.MinOrderPriceWithVat = last > 0 ? 2 * last : 1000;
            _ranges.Add(range);
            _selectedRange = range;
            AddRangeInGrid(range);
            // The new row's column 1 cell is selected under the lock, and the detail panel is then
            // refreshed by an explicit showSelectedRange call.
            lockEvents();
            try
            {
                dgRanges.Rows[dgRanges.Rows.Count - 1].Cells[1].Selected = true;
                showSelectedRange();
            }
            finally
            {
                unlockEvents();
            }
        }

        private double getLastMinOrderPrice()
        {
            // Reads the minimum from the Tag of the last grid row, so it gives 0 for an empty
            // grid.
            if (dgRanges.Rows.Count > 0)
            {
                OrderGiftRange lastRange = dgRanges.Rows[dgRanges.Rows.Count - 1].Tag as OrderGiftRange;
                return lastRange.MinOrderPriceWithVat;
            }
            return 0;
        }

        /// <summary>
        /// Walks the grid rows and returns the range of the row right after the one whose Tag is
        /// the same object as forRange; it gives null when forRange is on the last row or on no
        /// row.
        /// </summary>
        private OrderGiftRange getNextRangeInGrid(OrderGiftRange forRange)
        {
            bool canReturn = false;
            for (int n = 0; n < dgRanges.Rows.Count; n++)
            {
                OrderGiftRange checkRange = dgRanges.Rows[n].Tag as OrderGiftRange;
                if (!canReturn)
                {
                    if (checkRange == forRange)
                        canReturn = true;
                }
                else
                    return checkRange;
            }
            return null;
        }

        private string getText(string key)
        {
            return InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
        }

        /// <summary>
        /// Uses full-row selections when there are any; otherwise it collects the rows of the
        /// selected cells, and the dictionary skips repeated row indexes, so three selected cells
        /// in one row yield that row once.
        /// </summary>
        private List<DataGridViewRow> getSelectedRows(DataGridView grid)
        {
            Dictionary<int, bool> dictSelectedRows = new Dictionary<int, bool>();
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            if (grid.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow row in grid.SelectedRows)
                    rows.Add(row);
            }
            else
            {
                for (int n = 0; n < grid.SelectedCells.Count; n++)
                {
                    int rowIndex = grid.SelectedCells[n].RowIndex;
                    if (!dictSelectedRows.ContainsKey(rowIndex))
                    {
                        dictSelectedRows.Add(rowIndex, true);
                        DataGridViewRow row = grid.Rows[rowIndex];
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        private void tsBtnDeleteRange_Click(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;
            string caption = getText("captionRemoveRange");

            List<DataGridViewRow> rows = getSelectedRows(dgRanges);
            string msg = string.Empty;
            // Several rows get a count-based question; a single row is described by
            // _selectedRange's minimum, the next range's minimum (empty when it is the last one)
            // and the default currency symbol.
            if (rows.Count > 1)
                msg = string.Format(getText("queryRemoveMoreRanges"), rows.Count);
            else
            {
                string strNext = string.Empty;
                OrderGiftRange nextRange = getNextRangeInGrid(_selectedRange);
                if (nextRange != null)
                    strNext = nextRange.MinOrderPriceWithVat.ToString();
                msg = string.Format(getText("queryRemoveRange"), _selectedRange.MinOrderPriceWithVat, strNext, InstanceInfo.Infrastructure.DefaultCurrency.Symbol);
            }
            DialogResult result = StandardHTMLDialog.Show(caption, msg, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
                return;

            // lowestIndex takes the index of the first listed row, and while it is still 0 a later
            // row's index replaces it; for example rows listed at indexes 3 and 1 give 3.
            int lowestIndex = 0;
            for (int n = 0; n < rows.Count; n++)
            {
                DataGridViewRow row = rows[n];
                if (lowestIndex == 0)
                    lowestIndex = row.Index;
                OrderGiftRange range = row.Tag as OrderGiftRange;
                // All ranges leave _ranges before any grid row is removed, because removing rows
                // changes the row indexes the loop reads.
                _ranges.Remove(range);
            }
            foreach (DataGridViewRow row in rows)
            {
                dgRanges.Rows.Remove(row);
            }
            DataChanged();
            // With no rows left the selection is cleared and showSelectedRange is called so the
            // detail panel empties.
            if (dgRanges.Rows.Count == 0)
            {
                _selectedRange = null;
                showSelectedRange();
            }
            else
            {
                // Reselects the row now at lowestIndex, or the last row when that index is past
                // the end; deleting index 4 of five rows leaves four rows, so index 3 is selected.
                if (lowestIndex >= 0 && lowestIndex < dgRanges.Rows.Count)
                    dgRanges.Rows[lowestIndex].Cells[1].Selected = true;
                else if (dgRanges.Rows.Count > 0)
                    dgRanges.Rows[dgRanges.Rows.Count - 1].Cells[1].Selected = true;
            }

            // Rebuilds column 2 so each row shows the next row's minimum as a read-only grey cell;
            // for example minimums 1000, 2000 and 4000 give 2000, 4000 and an empty last cell.
            for (int n = 0; n < dgRanges.Rows.Count - 1; n++)
            {
                DataGridViewRow row = dgRanges.Rows[n + 1];
                OrderGiftRange nextRange = row.Tag as OrderGiftRange;
                dgRanges.Rows[n].Cells[2].Value = nextRange.MinOrderPriceWithVat;
                dgRanges.Rows[n].Cells[2].ReadOnly = true;
                dgRanges.Rows[n].Cells[2].Style.BackColor = SystemColors.ButtonFace;
            }
            if (dgRanges.Rows.Count > 0)
            {
                dgRanges.Rows[dgRanges.Rows.Count - 1].Cells[2].Value = null;
                dgRanges.Rows[dgRanges.Rows.Count - 1].Cells[2].ReadOnly = true;
                dgRanges.Rows[dgRanges.Rows.Count - 1].Cells[2].Style.BackColor = SystemColors.ButtonFace;
            }
        }

        #region tsBtnAddProduct_Click
        /// <summary>
        /// Products are only added to a selected range; the picker opens at the category used last
        /// time, or at the root level when there is none.
        /// </summary>
        private void tsBtnAddProduct_Click(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;
            if (_selectedRange != null)
            {
                // The product selection is the shared codebook of the Designer (Codebooks).
                Level sourceLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevelRoot();
                if (!string.IsNullOrEmpty(LastCategoryUID))
                {
                    // A failing lookup of the remembered category is ignored, which leaves the
                    // root level as the source.
                    try
                    {
                        sourceLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID(LastCategoryUID);
                    }
                    catch
                    {
                    }
                }
                ProductsCodebookForSelection frm = new ProductsCodebookForSelection();

                List<BaseBusinessObject> products = CodebookHelper.ShowCodebookForSelection(true, frm, InstanceInfo.Infrastructure,
                    InstanceInfo.Infrastructure.InterModuleMethodInvoker, new CodebookParameter("SourceLevel", sourceLevel));
                if (products != null && products.Count > 0)
                {
                    // The level the picker ended on is remembered for the next call, but only
                    // after a non-empty selection.
                    if (frm.SourceLevel != null)
                        LastCategoryUID = frm.SourceLevel.UniqueID;
                    foreach (BaseBusinessObject baseProduct in products)
                    {
                        Product product = baseProduct as Product;
                        if (product != null)
                        {
                            // Items that are not Product objects are skipped; a row is added and
                            // DataChanged raised only when the returned gift product's total save
                            // state is Added, so any other state adds nothing to the grid.
                            OrderGiftProduct giftProduct = _selectedRange.AddGiftProduct(product);
                            if (giftProduct.GetTotalSaveState() == EnumSaveState.Added)
                            {
                                ShowGiftProductInGrid(giftProduct);
                                DataChanged();
                            }
                        }
                    }
                }
            }
        }

        #endregion
        #endregion

        #region dgRanges
        private void dgRanges_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Only column 1, the range minimum, is checked here; text that does not parse as a double
        /// cancels the edit without a message and keeps the cell in edit mode.
        /// </summary>
        private void dgRanges_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                double newValue;
                if (double.TryParse(e.FormattedValue.ToString(), out newValue))
                {
                    // The new minimum must be strictly above the previous row's and strictly below
                    // the next row's; with neighbours at 1000 and 4000, both 1000 and 4000 are
                    // refused and 3999.99 passes, while the first row has no lower bound and the
                    // last row no upper bound.
                    if (e.RowIndex > 0)
                    {
                        OrderGiftRange prevRange = dgRanges.Rows[e.RowIndex - 1].Tag as OrderGiftRange;
                        if (newValue <= prevRange.MinOrderPriceWithVat)
                        {
                            string caption = getText("captionError");
                            string msg = getText("errRangeMinOrderPriceMustBeGreaterThenPreviousRange");
                            StandardHTMLDialog.Show(caption, msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            e.Cancel = true;
                            return;
                        }
                    }
                    if (e.RowIndex < dgRanges.Rows.Count - 1)
                    {
                        OrderGiftRange nextRange = dgRanges.Rows[e.RowIndex + 1].Tag as OrderGiftRange;
                        if (newValue >= nextRange.MinOrderPriceWithVat)
                        {
                            string caption = getText("captionError");
                            string msg = getText("errRangeMinOrderPriceMustBeLowerThenNextRange");
                            StandardHTMLDialog.Show(caption, msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            e.Cancel = true;
                        }
                    }
                }
                else
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs after validation has passed, so the value is within its neighbours; the range
        /// object is updated only when the value differs from it.
        /// </summary>
        private void dgRanges_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                double newValue;
                if (double.TryParse(dgRanges.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out newValue))
                {
                    OrderGiftRange range = dgRanges.Rows[e.RowIndex].Tag as OrderGiftRange;
                    if (range.MinOrderPriceWithVat != newValue)
                    {
                        range.MinOrderPriceWithVat = newValue;
                        // The previous row's column 2 shows this range's minimum, so it is updated
                        // to stay in step.
                        if (e.RowIndex > 0)
                        {
                            dgRanges.Rows[e.RowIndex - 1].Cells[2].Value = newValue;
                        }
                        DataChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Leaving a row clears the selected range and disables range deletion;
        /// dgRanges_SelectionChanged sets _selectedRange again for the newly selected cell.
        /// </summary>
        private void dgRanges_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            tsBtnDeleteRange.Enabled = false;
            _selectedRange = null;
        }
        #endregion

        #region dgProducts
        private void dgProducts_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
        }

        private void dgProducts_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
        }

        /// <summary>
        /// A row the user deletes directly in the product grid also removes its gift product from
        /// the selected range's collection.
        /// </summary>
        private void dgProducts_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            if (_selectedRange != null)
            {
                OrderGiftProduct product = e.Row.Tag as OrderGiftProduct;
                _selectedRange.GiftProducts.Remove(product);
            }
        }

        private void dgProducts_SelectionChanged(object sender, EventArgs e)
        {
            // Product deletion is possible only with selected cells, a selected range and an
            // editable form.
            tsBtnDeleteProduct.Enabled = dgProducts.SelectedCells.Count > 0 && _selectedRange != null && !ReadOnly;
        }

        #endregion

        private void dgRanges_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        /// <summary>
        /// The selected range comes from the row of the first selected cell, and the Insert button
        /// is shown only when that row is the first one and the form is editable; the detail panel
        /// is refreshed in both branches.
        /// </summary>
        private void dgRanges_SelectionChanged(object sender, EventArgs e)
        {
            if (dgRanges.SelectedCells.Count > 0)
            {
                _selectedRange = dgRanges.Rows[dgRanges.SelectedCells[0].RowIndex].Tag as OrderGiftRange;
                tsBtnInsertRange.Visible = dgRanges.SelectedCells[0].RowIndex == 0 && !ReadOnly;
            }
            else
            {
                _selectedRange = null;
                tsBtnInsertRange.Visible = false;
            }
            showSelectedRange();
        }

        #region tsBtnDeleteProduct_Click
        private void tsBtnDeleteProduct_Click(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;
            if (_selectedRange != null)
            {
                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                rows = getSelectedRows(dgProducts);

                string msg = string.Empty;
                // A single row is described by its product name, or by "???" when the row carries
                // no gift product.
                if (rows.Count > 1)
                    msg = string.Format(getText("queryRemoveMoreProducts"), rows.Count);
                else
                {
                    Product product = getSelectedProduct();
                    if (product != null)
                        msg = string.Format(getText("queryRemoveProduct"), product.Name);
                    else
                        msg = string.Format(getText("queryRemoveProduct"), "???");
                }

                string caption = getText("captionRemoveProduct");
                DialogResult result = StandardHTMLDialog.Show(caption, msg, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result != DialogResult.Yes)
                    return;
                // Each gift product is removed from the selected range and DataChanged is raised
                // once per row; the grid rows are removed only afterwards, in a separate loop.
                for (int n = 0; n < rows.Count; n++)
                {
                    DataGridViewRow row = rows[n];

                    OrderGiftProduct product = row.Tag as OrderGiftProduct;
                    _selectedRange.GiftProducts.Remove(product);
                    DataChanged();

                }
                foreach (DataGridViewRow row in rows)
                {
                    dgProducts.Rows.Remove(row);
                }
            }
        }

        /// <summary>
        /// Gives the product of the first selected row, or null when nothing is selected or the
        /// row's Tag is not an OrderGiftProduct.
        /// </summary>
        private Product getSelectedProduct()
        {
            List<DataGridViewRow> rows = getSelectedRows(dgProducts);
            if (rows.Count > 0)
            {
                OrderGiftProduct giftProduct = rows[0].Tag as OrderGiftProduct;
                if (giftProduct != null)
                    return giftProduct.Product;
            }
            return null;
        }
        #endregion

        private void btnSaveChanges_Click(object sender, EventArgs e)
        {
            SaveSettings(true);
        }

        #region only for account groups
        /// <summary>
        /// naplní seznam skupinz a zaškrtne ty skupiny, jejnichž UID je ve selected
        /// </summary>
        private void fillAccountGroupsInList(string[] selected)
        {
            // BeginUpdate and EndUpdate wrap the refill so the list is repainted once, and the
            // list is cleared first so repeated calls do not duplicate groups.
            chklAccountGroups.BeginUpdate();
            chklAccountGroups.Items.Clear();
            AccountGroupCollection groups = InstanceInfo.Infrastructure.BusinessCore.GetAccountGroups();
            for (int n = 0; n < groups.Count; n++)
            {
                AccountGroup group = groups[n];
                // Groups of type 3 never enter the list, so they cannot be checked, and a stored
                // UID of such a group is not read back by acceptAccountGroupUIDS on the next
                // AcceptSetting.
                if (group.Type == 3)
                    continue;
                int idx = chklAccountGroups.Items.Add(group);
                if (selected != null && Array.IndexOf(selected, group.UniqueID) != -1)
                {
                    chklAccountGroups.SetItemChecked(idx, true);
                }
                else
                    chklAccountGroups.SetItemChecked(idx, false);
            }
            chklAccountGroups.EndUpdate();
        }

        /// <summary>
        /// získá seznam názvů skupin odhle UIDs
        /// </summary>
        private List<string> getAccountGroupNames(string[] groups)
        {
            // UIDs for which GetAccountGroup returns null are skipped, so the result can hold
            // fewer names than groups holds UIDs.
            List<string> names = new List<string>();
            foreach (string uid in groups)
            {
                AccountGroup group = InstanceInfo.Infrastructure.BusinessCore.GetAccountGroup(uid);
                if (group != null)
                    names.Add(group.Name);
            }
            return names;
        }

        /// <summary>
        /// získá seznam uids st ze získá ze zaškrtnutých položek
        /// </summary>
        private List<string> acceptAccountGroupUIDS()
        {
            // Collects the UIDs in CheckedItems order; the list is never null and is empty when
            // nothing is checked.
            List<string> uids = new List<string>();
            for (int n = 0; n < chklAccountGroups.CheckedItems.Count; n++)
            {
                AccountGroup group = chklAccountGroups.CheckedItems[n] as AccountGroup;
                uids.Add(group.UniqueID);
            }
            return uids;
        }
        #endregion

        /// <summary>
        /// Same conversion as the two-argument overload, with false for missing or unconvertible
        /// values.
        /// </summary>
        private bool asBool(object value)
        {
            return asBool(value, false);
        }

        /// <summary>
        /// Strings "1" and "0" and any casing of "true" and "false" are handled before
        /// Convert.ToBoolean; anything that throws, such as the string "yes", returns defValue,
        /// while a number such as 2 converts to true.
        /// </summary>
        private bool asBool(object value, bool defValue)
        {
            if (value == null)
                return defValue;
            try
            {
                if (value is string)
                {
                    string s = value.ToString();
                    if (s == "1" || s.ToUpper() == "TRUE")
                        return true;
                    if (s == "0" || s.ToUpper() == "FALSE")
                        return false;
                }
                return Convert.ToBoolean(value);
            }
            catch
            {
                return defValue;
            }
        }

        /// <summary>
        /// A missing or unconvertible value gives Double.MinValue rather than 0.
        /// </summary>
        private double asDouble(object value)
        {
            return asDouble(value, Double.MinValue);
        }

        private double asDouble(object value, double defValue)
        {
            if (value == null)
                return defValue;
            if (value is double)
            {
                return (double)value;
            }
            if (value is string)
            {
                string s = value.ToString();
                double res;
                if (double.TryParse(s, out res))
                    return res;
            }
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return defValue;
            }
        }

        private void chklAccountGroups_Format(object sender, ListControlConvertEventArgs e)
        {
            // Makes the checked list display each group's Name instead of the object's ToString.
            AccountGroup group = e.ListItem as AccountGroup;
            if (group != null)
                e.Value = group.Name;
        }

        private void btnDropDownGroups_Click(object sender, EventArgs e)
        {
            // Shows the account-group checked list in a popup anchored at the group names label.
            PKPopup popup = new PKPopup(chklAccountGroups);
            popup.Show(lblGroupNames);
        }

        private void chklAccountGroups_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Check changes made while events are locked, as during fillAccountGroupsInList inside
            // ShowSetting, are ignored; otherwise the handling is queued with BeginInvoke, because
            // ItemCheck fires before the item's state changes and CheckedItems only reflects the
            // change once the handler has returned.
            if (eventsDisabled()) return;

            //text se mě ještě nezměnil 
            //-> počkám až provedu všechny změny a pak zavolám 
            this.BeginInvoke(new Action<ItemCheckEventArgs>(chklAccountGroups_ItemChecked), new object[] { e });
        }
        #endregion

    }

}
