/*
 * Edits a TempProductReservationsSetting through a dialog: the Setting setter copies the given
 * object into the private _setting and calls showSetting to push its values onto the controls, and
 * the getter calls acceptSetting to rebuild _setting from the controls before returning it. The
 * constructor fills the manufacturer and account-group checked lists and the product-flag combo
 * before any setting is shown, because showSetting locates items in those lists by index. Product
 * conditions are one condition object per ticked filter checkbox in ForProducts, and an empty list
 * stands for all products. ItemCheck handlers are suppressed with the _eventsLock counter while
 * showSetting checks list items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.TempProductReservations;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    public partial class FormTempReservationSetting : Form
    {
        #region private members

        /// <summary>
        /// Nesting counter rather than a flag, so nested lockEvents/unlockEvents pairs work; only
        /// the two ItemCheck handlers consult it, and the CheckedChanged handlers still run while
        /// it is held.
        /// </summary>
        int _eventsLock = 0;

        /// <summary>
        /// The one instance the form edits and hands out; the setter copies into it and the getter
        /// returns it, not a new object.
        /// </summary>
        TempProductReservationsSetting _setting = new TempProductReservationsSetting();

        /// <summary>
        /// Order here defines the cbSignName indices: fillComboSignNames adds names in this order,
        /// signNameToComboIndex searches it, and acceptSignName indexes it by the combo's
        /// SelectedIndex. Index 0 is SpecialProduct and index 3 is OwnFlag01.
        /// </summary>
        ProductFlag[] _signs = new ProductFlag[] 
        { ProductFlag.SpecialProduct, ProductFlag.NoBonus,
          ProductFlag.ProductInfoNew,
          ProductFlag.OwnFlag01, ProductFlag.OwnFlag02,
          ProductFlag.OwnFlag03, ProductFlag.OwnFlag04,
          ProductFlag.OwnFlag05, ProductFlag.OwnFlag06,
          ProductFlag.OwnFlag07, ProductFlag.OwnFlag08,
          ProductFlag.OwnFlag09, ProductFlag.OwnFlag10 };

        #endregion private members

        #region .ctor methods

        public FormTempReservationSetting()
        {
            // Must run first so the controls exist before the lists and combos below are filled.
            InitializeComponent();

            fillManufacturers();

            fillAccountGroups();

            // Replaces the designer's combo items with one name per _signs entry, so the combo
            // holds 13 items aligned with _signs.
            fillComboSignNames();
            // Index 0 is SpecialProduct; showSetting overwrites this when the loaded setting has a
            // sign condition.
            cbSignName.SelectedIndex = 0;

            cbDiscountIntervalType.SelectedIndex = 0;

            ThemeColorManager.ThemeForm(this);
        }

        #endregion .ctor methods

        #region internal helper methods

        void lockEvents()
        {
            _eventsLock++;
        }

        void unlockEvents()
        {
            // Never goes below zero, so an extra unlock cannot leave the counter negative and make
            // later locks ineffective.
            if (_eventsLock > 0) _eventsLock--;
        }

        bool isEventsLocked()
        {
            return _eventsLock > 0;
        }

        #endregion internal helper methods

        #region public properties

        public TempProductReservationsSetting Setting
        {
            get
            {
                // Rebuilds _setting from the current control state on every read, so callers
                // always get what the form shows, including edits made without pressing Ok.
                acceptSetting();
                return _setting;
            }
            set
            {
                // A null value skips the copy and just redisplays whatever _setting already holds.
                if (value != null)
                    value.CopyTo(_setting);

                showSetting();

            }
        }

        #endregion properties

        #region helpers

        void fillManufacturers()
        {
            // BeginUpdate/EndUpdate in try/finally keeps the list from repainting per item and
            // guarantees redraw resumes even if loading throws.
            chklbManufacturers.BeginUpdate();
            try
            {
                chklbManufacturers.Items.Clear();
                ManufacturerCollection manus = InstanceInfo.Infrastructure.BusinessCore.GetManufacturers();
                for (int i = 0; i < manus.Count; i++)
                {
                    // The "as" cast yields null for a non-Manufacturer entry; such a null is still
                    // added, and findManufacturerInList and getManufacturerName skip it by their
                    // null checks.
                    Manufacturer manu = manus[i] as Manufacturer;
                    chklbManufacturers.Items.Add(manu);
                }
            }
            finally
            {
                chklbManufacturers.EndUpdate();
            }
        }


        void fillAccountGroups()
        {
            chklbAccountGroups.BeginUpdate();
            try
            {
                chklbAccountGroups.Items.Clear();
                AccountGroupCollection agroups = InstanceInfo.Infrastructure.BusinessCore.GetAccountGroups();
                for (int i = 0; i < agroups.Count; i++)
                {
                    AccountGroup agroup = agroups[i];
                    // Account groups of type Enterprice_catalog are left out of the list, so they
                    // can never be checked or saved from this form.
                    if (agroup.Type == EnumAccGroupType.Enterprice_catalog)
                        continue;
                    chklbAccountGroups.Items.Add(agroup);
                }
            }
            finally
            {
                chklbAccountGroups.EndUpdate();
            }
        }

        string getText(string key)
        {
            return InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
        }

        void fillComboSignNames()
        {
            cbSignName.Items.Clear();
            foreach (ProductFlag pf in _signs)
                cbSignName.Items.Add(getFlagName(pf));
        }

        string getFlagName(ProductFlag flag)
        {
            // Fallback is the enum name itself for flags no case below covers.
            string result = flag.ToString();
            switch (flag)
            {
                case ProductFlag.SpecialProduct:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(670); break;
                case ProductFlag.SpecialWebProduct:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(672); break;
                case ProductFlag.ProductCertificate:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(671); break;
                case ProductFlag.ProductInfoHot:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(673); break;
                case ProductFlag.ProductInfoSale:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(674); break;
                case ProductFlag.ProductInfoTop:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(675); break;
                case ProductFlag.ProductInfoNew:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(676); break;
                case ProductFlag.Offered:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(677); break;
                case ProductFlag.OwnFlag01:
                case ProductFlag.OwnFlag02:
                case ProductFlag.OwnFlag03:
                case ProductFlag.OwnFlag04:
                case ProductFlag.OwnFlag05:
                case ProductFlag.OwnFlag06:
                case ProductFlag.OwnFlag07:
                case ProductFlag.OwnFlag08:
                case ProductFlag.OwnFlag09:
                case ProductFlag.OwnFlag10:
                    {
                        string sName = flag.ToString();
                        // Takes the digits after "OwnFlag", so OwnFlag03 gives "03", which then
                        // forms the config key "nproductsigns_03" and the {0} argument of the
                        // suffix format.
                        string sNumber = sName.Substring("OwnFlag".Length);
                        string ownsignsuffix = string.Format(getText("ownsignsuffix"), sNumber);
                        // Cleared so that a missing or empty configured name falls through to the
                        // generic text below.
                        result = string.Empty;
                        if (InstanceInfo.Infrastructure.SQLConfig.ValueExists("OWNFIELD", "nproductsigns_" + sNumber))
                        {
                            result = InstanceInfo.Infrastructure.SQLConfig.ReadString("OWNFIELD", "nproductsigns_" + sNumber);
                            if (!string.IsNullOrEmpty(result))
                                result += ownsignsuffix;
                        }

                        if (string.IsNullOrEmpty(result))
                        {
                            // The localized text uses "#1" as its placeholder; it is turned into
                            // "#{0}" so string.Format can insert sNumber, e.g. "03".
                            sName = InstanceInfo.Infrastructure.LanguageManager.GetString(734).Replace("#1", "#{0}");
                            result = string.Format(sName, sNumber);
                        }
                    }
                    break;
                case ProductFlag.NoBonus:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(930);
                    break;
                case ProductFlag.InStoreOnly:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(3761);
                    break;
                case ProductFlag.IsGiftProduct:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(3896);
                    break;
                case ProductFlag.NoWebAddToCompare:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(3897);
                    break;
                case ProductFlag.NoWebListing:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(3898);
                    break;
            }//switch

            return result;
        }

        int signNameToComboIndex(string signName)
        {            
            for (int i = 0; i < _signs.Length; i++)
			{
                ProductFlag pf = _signs[i];
                // Case-insensitive match against the enum name; a name not in _signs returns -1,
                // which leaves the combo with no selection.
                if (signName.ToUpper() == pf.ToString().ToUpper()) return i;
			}
            return -1;
        }
        
        string acceptSignName()
        {
            // With no selection, index 3 (OwnFlag01) is selected and used, so a sign condition
            // always gets a valid flag name.
            if (cbSignName.SelectedIndex == -1) cbSignName.SelectedIndex = 3;
            return _signs[cbSignName.SelectedIndex].ToString();
        }

        void showSetting()
        {
            // Locks the ItemCheck handlers while list items are checked below, so no deferred
            // label updates are queued for them; this method sets the labels itself.
            lockEvents();
            try
            {
                // Null means all customers (index 0); the three account types map to indices 1 to
                // 3, the same mapping acceptSetting reverses. Any other type leaves the combo
                // unchanged.
                if (_setting.ForCustomersOnly.HasValue)
                {
                    switch (_setting.ForCustomersOnly.Value)
                    {
                        case EnumAccountType.Customer:
                            cbCustomerType.SelectedIndex = 1;
                            break;
                        case EnumAccountType.Firm:
                            cbCustomerType.SelectedIndex = 2;
                            break;
                        case EnumAccountType.Dealer:
                            cbCustomerType.SelectedIndex = 3;
                            break;
                    }
                }
                else
                    cbCustomerType.SelectedIndex = 0;

                showSelectedAccountGroups();

                // All filter boxes are cleared first so nothing from a previously shown setting
                // remains; their CheckedChanged handlers run here and reset enabled states.
                chkAllProducts.Checked = false;
                chkProductsWithSign.Checked = false;
                chkProductsWithActionDiscount.Checked = false;
                chkProductsInStore.Checked = false;
                chkProductsWithManufacturers.Checked = false;
                chkWithAmount.Checked = false;

                // An empty condition list is shown as All products; otherwise each condition type
                // is looked up once with Find, so only the first condition of each type is
                // displayed.
                if (_setting.ForProducts.Count == 0)
                    chkAllProducts.Checked = true;
                else
                {
                    ProductCondition foo = _setting.ForProducts.Find(item => item is ProductSignCondition);
                    if (foo != null)
                    {
                        chkProductsWithSign.Checked = true;
                        // Setting this checkbox fires chkProductsWithSign_CheckedChanged, which
                        // unticks All products and enables cbSignName.
                        cbSignName.SelectedIndex = signNameToComboIndex((foo as ProductSignCondition).SignName);
                    }

                    foo = _setting.ForProducts.Find(item => item is ActionDiscountProductCondition);
                    if (foo != null)
                    {
                        chkProductsWithActionDiscount.Checked = true;
                        ActionDiscountProductCondition lastCond = foo as ActionDiscountProductCondition;

                        chkMinDiscount.Checked = lastCond.MinDiscount.HasValue;
                        if (lastCond.MinDiscount.HasValue)
                            numMinDiscount.Value = (decimal)lastCond.MinDiscount.Value;

                        chkDiscountValidityLimited.Checked = lastCond.OnlyLimitedByTime;

                        chkDiscountMaxValidity.Checked = lastCond.MaxValidity.HasValue;

                        bool hasMaxValidity = lastCond.MaxValidity.HasValue;
                        numDiscountMaxValidity.Enabled = hasMaxValidity;
                        cbDiscountIntervalType.Enabled = hasMaxValidity;

                        if (hasMaxValidity)
                        {
                            TimeSpan foo1 = lastCond.MaxValidity.Value;
                            // Picks the largest whole unit: 2 days gives TotalDays 2 and Hours 0,
                            // so value 2 with index 1 (days); 36 hours gives TotalDays 1.5 with
                            // Hours 12, so it falls to the next branch with TotalHours 36 and
                            // Minutes 0, giving value 36 with index 0 (hours).
                            if (foo1.TotalDays >= 1 && foo1.Hours == 0)
                            {
                                numDiscountMaxValidity.Value = (decimal)foo1.TotalDays;
                                cbDiscountIntervalType.SelectedIndex = 1;
                            }
                            else if (foo1.TotalHours >= 1 && foo1.Minutes == 0)
                            {
                                numDiscountMaxValidity.Value = (decimal)foo1.TotalHours;
                                cbDiscountIntervalType.SelectedIndex = 0;
                            }
                            else
                            {
                                numDiscountMaxValidity.Value = (decimal)foo1.TotalMinutes;
                                cbDiscountIntervalType.SelectedIndex = 0;
                            }
                        }
                    }

                    foo = _setting.ForProducts.Find(item => item is AmountInStoreProductCondition);
                    // Default shown when no limit is stored, so enabling the amount box starts at
                    // 100 instead of the previous setting's value.
                    numAmountLimit.Value = 100;
                    if (foo != null)
                    {
                        chkProductsInStore.Checked = true;
                        AmountInStoreProductCondition lastCond = foo as AmountInStoreProductCondition;
                        if (lastCond.AmountLimit.HasValue)
                        {
                            chkWithAmount.Checked = true;
                            numAmountLimit.Value = (decimal)lastCond.AmountLimit.Value;
                        }
                    }

                    foo = _setting.ForProducts.Find(item => item is ManufacturerProductCondition);
                    if (foo != null)
                    {
                        chkProductsWithManufacturers.Checked = true;
                    }
                }
                // Called outside the else so the manufacturers label is reset to the dash even
                // when the setting has no product conditions.
                showSelectedManufacturers();

                // The cast assumes EnumTimeInterval's values are 0, 1 and 2 in the same minutes,
                // hours, days order as the combo items; acceptReservationIntervalType maps the
                // other way explicitly.
                cbValidityInterval.SelectedIndex = (int)_setting.IntervalType;
                numReservationValidity.Value = (decimal)_setting.IntervalsCount;

                chkRemoveOnExpire.Checked = _setting.RemoveFromCartOnExpire;
            }
            finally
            {
                unlockEvents();
            }
        }

        void showSelectedManufacturers()
        {
            List<string> itemText = new List<string>();
            // Manufacturers in the condition are strings matched against UniqueID; entries not
            // present in the list are skipped, and only found ones are checked and named in the
            // label.
            var foo = _setting.ForProducts.Find(item => item is ManufacturerProductCondition) as ManufacturerProductCondition;
            if (foo != null)
            {
                foreach (string manu in foo.Manufacturers)
                {
                    int iii = findManufacturerInList(manu);
                    if (iii == -1)
                        continue;

                    chklbManufacturers.SetItemChecked(iii, true);
                    itemText.Add(getManufacturerName(iii));
                }

                if (itemText.Count > 0)
                    lblManufacturers.Text = string.Join(", ", itemText);
                else
                    lblManufacturers.Text = "\u2014";
            }
            else
                lblManufacturers.Text = "\u2014";
        }

        void showSelectedAccountGroups()
        {
            List<string> itemText = new List<string>();

            // A null group list is treated as empty, so the label falls back to the dash.
            List<AccountGroup> selectedAGroups = _setting.ForAccountGroupsOnly;
            if (selectedAGroups == null)
                selectedAGroups = new List<AccountGroup>();

            foreach (AccountGroup aGr in selectedAGroups)
            {
                // Matching is by IDAccountGroup, not by reference, because the setting's groups
                // are separate objects from the list items; groups filtered out of the list are
                // skipped.
                int iii = findAccountGroupInList(aGr);
                if (iii == -1)
                    continue;

                chklbAccountGroups.SetItemChecked(iii, true);
                itemText.Add(aGr.Name);
            }

            if (itemText.Count > 0)
                lblAccountGroups.Text = string.Join(", ", itemText);
            else
                lblAccountGroups.Text = "\u2014";
        }

        void acceptSetting()
        {
            // Index 0 and no selection both give null, meaning all customer types.
            if (cbCustomerType.SelectedIndex > 0)
            {
                switch (cbCustomerType.SelectedIndex)
                {
                    case 1:
                        _setting.ForCustomersOnly = EnumAccountType.Customer;
                        break;
                    case 2:
                        _setting.ForCustomersOnly = EnumAccountType.Firm;
                        break;
                    case 3:
                        _setting.ForCustomersOnly = EnumAccountType.Dealer;
                        break;
                }
            }
            else
                _setting.ForCustomersOnly = null;

            _setting.ForAccountGroupsOnly = getCheckedAccountGroups();

            // The condition list is rebuilt from scratch in the fixed order sign, action discount,
            // stock, manufacturers, with at most one condition of each type; chkAllProducts is not
            // read, and no ticked filter leaves the list empty, which showSetting displays as All
            // products.
            _setting.ForProducts.Clear();

            if (chkProductsWithSign.Checked)
            {
                string signName = acceptSignName();
                ProductCondition cond = new ProductSignCondition(signName);
                _setting.ForProducts.Add(cond);
            }

            if (chkProductsWithActionDiscount.Checked)
            {
                double? minDisc = null;
                if (chkMinDiscount.Checked)
                    minDisc = (double)numMinDiscount.Value;

                bool isLimitedToTimeSpan = chkDiscountValidityLimited.Checked;

                TimeSpan? maxDiscValidity = null;
                // The max validity is only taken when its checkbox is ticked, regardless of
                // whether chkDiscountValidityLimited is ticked.
                if (chkDiscountMaxValidity.Checked)
                    maxDiscValidity = acceptMaxDiscountValidity();

                ProductCondition cond = new ActionDiscountProductCondition(minDisc, isLimitedToTimeSpan, maxDiscValidity);
                _setting.ForProducts.Add(cond);
            }

            if (chkProductsInStore.Checked)
            {
                double foo = (double)numAmountLimit.Value;

                // -1 is passed when the amount limit box is unticked, so the condition carries
                // only the in-stock requirement.
                if (!chkWithAmount.Checked)
                    foo = -1;

                ProductCondition cond = new AmountInStoreProductCondition(foo);
                _setting.ForProducts.Add(cond);
            }

            if (chkProductsWithManufacturers.Checked)
            {
                // Takes the checked Manufacturer objects from the list; an empty list still
                // produces a condition when the box is ticked.
                List<Manufacturer> manus = getCheckedManufacturers();
                ProductCondition cond = new ManufacturerProductCondition(manus);
                _setting.ForProducts.Add(cond);
            }

            _setting.IntervalType = acceptReservationIntervalType();
            // The control range (0 to 1000 in the designer) bounds the count, so the cast to int
            // cannot overflow.
            _setting.IntervalsCount = (int)numReservationValidity.Value;

            _setting.RemoveFromCartOnExpire = chkRemoveOnExpire.Checked;
        }

        EnumTimeInterval acceptReservationIntervalType()
        {
            // No selection (-1) falls into default and yields minutes, the same as index 0.
            switch (cbValidityInterval.SelectedIndex)
            {
                case 0: return EnumTimeInterval.Minutes;
                case 1: return EnumTimeInterval.Hours;
                case 2: return EnumTimeInterval.Days;
                default: return EnumTimeInterval.Minutes;
            }
        }

        List<Manufacturer> getCheckedManufacturers()
        {
            List<Manufacturer> result = new List<Manufacturer>();
            // CheckedItems reflects the committed check state, which is why ItemCheck handlers
            // defer calls to this method.
            foreach (Manufacturer manu in chklbManufacturers.CheckedItems)
            {
                result.Add(manu);
            }
            return result;
        }

        List<AccountGroup> getCheckedAccountGroups()
        {
            List<AccountGroup> result = new List<AccountGroup>();
            foreach (AccountGroup agroup in chklbAccountGroups.CheckedItems)
            {
                result.Add(agroup);
            }
            return result;
        }

        TimeSpan acceptMaxDiscountValidity()
        {
            // Index 0 builds hours via TimeSpan(h, m, s); index 1 and no selection build days via
            // TimeSpan(d, h, m, s), e.g. value 5 with index 1 gives five days. The decimal is
            // truncated by the int cast.
            switch (cbDiscountIntervalType.SelectedIndex)
            {
                case 0:
                    return new TimeSpan((int)numDiscountMaxValidity.Value, 0, 0);
                case 1:
                default:
                    return new TimeSpan((int)numDiscountMaxValidity.Value, 0, 0, 0);

            }
        }

        #endregion helpers

        #region checked listbox control helpers

        /// <summary>
        /// Returns an empty string when the item at the index is not a Manufacturer.
        /// </summary>
        string getManufacturerName(int index)
        {
            Manufacturer manu = chklbManufacturers.Items[index] as Manufacturer;
            if (manu != null)
                return manu.Name;
            else
                return string.Empty;
        }

        int findManufacturerInList(string uid)
        {
            for (int i = 0; i < chklbManufacturers.Items.Count; i++)
            {
                Manufacturer item2 = chklbManufacturers.Items[i] as Manufacturer;
                // UniqueID comparison ignores case, so stored IDs match regardless of letter case.
                if ((item2 != null) && (string.Compare(item2.UniqueID, uid, true) == 0))
                    return i;
            }
            return -1;
        }

        int findAccountGroupInList(AccountGroup aGroup)
        {
            for (int i = 0; i < chklbAccountGroups.Items.Count; i++)
            {
                AccountGroup item2 = chklbAccountGroups.Items[i] as AccountGroup;
                if ((item2 != null) && (item2.IDAccountGroup == aGroup.IDAccountGroup))
                    return i;
            }
            return -1;
        }

        #endregion checked listbox control helpers

        #region event handlers

        private void btnSelectManufacturers_Click(object sender, EventArgs e)
        {
            PKPopup popup = new PKPopup(chklbManufacturers);
            // The offset places the popup below the button and shifted left by the label's width,
            // so it starts under the label that sits just left of the button.
            popup.Show(btnSelectManufacturers, new Point(-lblManufacturers.Width, btnSelectManufacturers.Height));
        }

        private void chklbManufacturers_Format(object sender, ListControlConvertEventArgs e)
        {
            // Makes the checked list show the manufacturer's Name instead of the object's ToString
            // text.
            if (e.Value is Manufacturer)
            {
                Manufacturer manu = e.Value as Manufacturer;
                e.Value = manu.Name;
            }
        }

        #region checked listbox control events

        private void chklbManufacturers_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the new state is committed, so the label update is posted
            // with BeginInvoke to run after CheckedItems includes the change.
            if (!isEventsLocked())
                BeginInvoke(new Action<ItemCheckEventArgs>(manufacturers_ItemChecked), e);
        }

        void manufacturers_ItemChecked(ItemCheckEventArgs e)
        {
            // Rebuilds the label from all checked items, not just the one that changed, so it
            // always matches the list.
            List<Manufacturer> manus = getCheckedManufacturers();
            if (manus.Count > 0)
            {
                List<string> foo = manus.ConvertAll<string>(item => item.Name);
                lblManufacturers.Text = string.Join(", ", foo);
            }
            else
                lblManufacturers.Text = "\u2014";
        }

        #endregion checked listbox control events

        private void chkProductsWithSign_CheckedChanged(object sender, EventArgs e)
        {
            // Each filter handler follows the same rule: ticking a filter unticks All products,
            // and unticking the last remaining filter ticks All products again.
            if (chkProductsWithSign.Checked)
                chkAllProducts.Checked = false;
            else if (!isAnyProductsWithChecked())
                chkAllProducts.Checked = true;

            // The flag combo is only editable while its filter is ticked.
            cbSignName.Enabled = chkProductsWithSign.Checked;
        }

        /// <summary>
        /// Shared by chkProductsInStore and chkWithAmount; it reacts only to chkProductsInStore's
        /// state, so ticking chkWithAmount just reapplies the same states.
        /// </summary>
        private void chkProductsWithAmount_CheckedChanged(object sender, EventArgs e)
        {
            if (chkProductsInStore.Checked)
                chkAllProducts.Checked = false;
            else if (!isAnyProductsWithChecked())
                chkAllProducts.Checked = true;

            // The limit field stays enabled whenever the stock filter is on, independent of
            // chkWithAmount.
            numAmountLimit.Enabled = chkProductsInStore.Checked;
            chkWithAmount.Enabled = chkProductsInStore.Checked;
        }

        private void chkProductsWithActionDiscount_CheckedChanged(object sender, EventArgs e)
        {
            if (chkProductsWithActionDiscount.Checked)
                chkAllProducts.Checked = false;
            else if (!isAnyProductsWithChecked())
                chkAllProducts.Checked = true;

            // Disabling the panel disables every discount control inside it without changing their
            // own checked or enabled states.
            pnlActionDiscount.Enabled = chkProductsWithActionDiscount.Checked;
        }

        private void chkProductsWithManufacturers_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = chkProductsWithManufacturers.Checked;

            if (enabled)
                chkAllProducts.Checked = false;
            else if (!isAnyProductsWithChecked())
                chkAllProducts.Checked = true;

            btnSelectManufacturers.Enabled = enabled;

            // Ticking the filter while no manufacturer is chosen opens the selection popup at
            // once; this also happens when showSetting ticks the box for a condition whose
            // manufacturers were not found in the list.
            if (enabled && chklbManufacturers.CheckedItems.Count == 0)
            {
                btnSelectManufacturers_Click(sender, e);
            }
        }

        private void chkAllProducts_CheckedChanged(object sender, EventArgs e)
        {
            // Only the ticked state acts: it unticks all four filters, whose handlers then disable
            // their dependent controls; unticking All products changes nothing else.
            if (chkAllProducts.Checked)
            {
                chkProductsWithSign.Checked = false;
                chkProductsWithActionDiscount.Checked = false;
                chkProductsInStore.Checked = false;
                chkProductsWithManufacturers.Checked = false;
            }
        }

        private bool isAnyProductsWithChecked()
        {
            return chkProductsWithSign.Checked
                                || chkProductsWithActionDiscount.Checked
                                || chkProductsInStore.Checked
                                || chkProductsWithManufacturers.Checked;
        }

        #region discount stuff

        private void chkDiscountValidityLimited_CheckedChanged(object sender, EventArgs e)
        {
            // The max-validity checkbox is only usable when the limited-validity box is ticked,
            // and its value controls additionally need the max-validity box itself ticked.
            bool enabled = chkDiscountValidityLimited.Checked;
            chkDiscountMaxValidity.Enabled = enabled;

            enabled = enabled && chkDiscountMaxValidity.Checked;
            numDiscountMaxValidity.Enabled = enabled;
            cbDiscountIntervalType.Enabled = enabled;
        }

        private void chkDiscountMaxValidity_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = chkDiscountMaxValidity.Checked;
            numDiscountMaxValidity.Enabled = enabled;
            cbDiscountIntervalType.Enabled = enabled;
        }

        private void chkMinDiscount_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = chkMinDiscount.Checked;
            numMinDiscount.Enabled = enabled;
        }

        #endregion discount stuff

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The Ok button also carries DialogResult.OK, so the dialog closes after this writes
            // the controls into _setting.
            acceptSetting();
        }

        private void btnSelectAccountGroups_Click(object sender, EventArgs e)
        {
            PKPopup popup = new PKPopup(chklbAccountGroups);
            popup.Show(btnSelectAccountGroups, new Point(-lblAccountGroups.Width, btnSelectAccountGroups.Height));
        }

        private void chklbAccountGroups_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Deferred for the same reason as the manufacturers list: CheckedItems does not
            // include this change until the ItemCheck event has returned.
            if (!isEventsLocked())
                BeginInvoke(new Action<ItemCheckEventArgs>(chklbAccountGroups_ItemChecked), e);
        }

        private void chklbAccountGroups_ItemChecked(ItemCheckEventArgs e)
        {
            List<AccountGroup> agroups = getCheckedAccountGroups();
            if (agroups.Count > 0)
            {
                // ToList copies the already converted list; the names are joined in list order.
                List<string> foo = agroups.ConvertAll<string>(item => item.Name).ToList();
                lblAccountGroups.Text = string.Join(", ", foo);
            }
            else
                lblAccountGroups.Text = "\u2014";
        }

        private void chklbAccountGroups_Format(object sender, ListControlConvertEventArgs e)
        {
            // Shows the group's Name in the checked list instead of the object's ToString text.
            if (e.Value is AccountGroup)
            {
                AccountGroup ag = e.Value as AccountGroup;
                e.Value = ag.Name;
            }
        }

        /// <summary>
        /// Double-click opens the same popup as the button; a single click on the label is also
        /// wired to the button handler in the designer.
        /// </summary>
        private void lblAccountGroups_DoubleClick(object sender, EventArgs e)
        {
            btnSelectAccountGroups_Click(sender, e);
        }

        private void lblManufacturers_DoubleClick(object sender, EventArgs e)
        {
            btnSelectManufacturers_Click(sender, e);
        }

        #endregion event handlers
    }
}
