/*
 * Edits one BandPriceAdjustSetting through a subtract value, an order condition, a base rounding
 * step with direction, and a preferred "rounder" step with its up/down limits and minimum price.
 * Assigning Setting pushes the values into the controls through showSetting while events are
 * locked; reading Setting pulls the control values back through acceptSetting. Every control
 * change goes through doDataChanged, which copies the controls into the setting and raises
 * DataChangedEvent unless events are locked. Picking a base rounding step rebuilds the
 * preferred-step list so that it offers only steps larger than the base step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using static Quaretix.InShop.Modules.PriceModule.CalcPrice;
using EnumRoundType = Quaretix.InShop.Modules.PriceModule.CalcPrice.EnumRoundType;


namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    public partial class SinglePriceAdjustSettingControl : UserControl, IReportsChanges
    {
        private Currency _currency;

        /// <summary>
        /// Replaced on every Setting assignment; acceptSetting writes into this same instance, so
        /// the caller's object is what gets changed.
        /// </summary>
        private BandPriceAdjustSetting _setting = new BandPriceAdjustSetting();


        /// <summary>
        /// Nesting counter rather than a flag, so a lock taken inside an already locked section
        /// does not release the outer one early.
        /// </summary>
        private int _eventsLock = 0;

        /// <summary>
        /// Candidate preferred rounding steps in ascending order; once updateBigRoundingCombo runs,
        /// they replace the designer's string items in cbBigRounding with boxed doubles.
        /// </summary>
        private static double[] _roundingConsts = new double[] { 0.1, 0.5, 1, 5, 10, 50, 100, 500, 1000, 5000, 10000 };
        /// <summary>
        /// Stays false until showSetting has finished once, so the getter does not overwrite a
        /// setting with the designer defaults before it was ever shown.
        /// </summary>
        private bool _settingShown = false;


        public SinglePriceAdjustSettingControl()
        {
            InitializeComponent();

            // Replaces the designer's string items in these two combos with enum values, which
            // acceptSetting requires before it will copy a selection.
            fillComboOrderCondition();
            fillComboBaseRoundingType();
        }

        #region IReportsChanges Members

        public event DataChangedEventHandler DataChangedEvent;

        #endregion


        public BandPriceAdjustSetting Setting { 
            get
            {
                // Reading is skipped while events are locked, so a read during showSetting does
                // not copy half-updated controls back into the setting.
                if ( !DesignMode && !eventsLocked () && _settingShown)
                    acceptSetting();
                return _setting;
            }
            set
            {
                _setting = value;
                // A null assignment is treated as a fresh default setting, so the control never
                // holds null.
                if ( _setting == null )
                    _setting = new BandPriceAdjustSetting();
                showSetting();
            }
        }

        public void UpdateGui() {
            if (InstanceInfo.Infrastructure != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }


        #region Locking
        private void lockEvents()
        {
            _eventsLock++;
        }

        private void unlockEvents()
        {
            // Clamped at zero so an extra unlock cannot make the counter negative and turn later
            // locks into no-ops.
            if ( _eventsLock > 0 )
                _eventsLock--;
        }

        private bool eventsLocked ()
        {
            return _eventsLock > 0;
        }
        #endregion

        #region Filling
        private void fillComboOrderCondition()
        {
            cbOrderCondition.Items.Clear();
            cbOrderCondition.Items.Add(EnumPriceAdjustOrderCondition.Always);
            cbOrderCondition.Items.Add(EnumPriceAdjustOrderCondition.OrderDecrease);
            cbOrderCondition.Items.Add(EnumPriceAdjustOrderCondition.HigherOrderOnly);
            cbOrderCondition.Items.Add(EnumPriceAdjustOrderCondition.SecondOrderOnly);
        }

        private void fillComboBaseRoundingType()
        {
            cbBaseRoundingType.Items.Clear();
            cbBaseRoundingType.Items.Add( EnumRoundType.hold );
            cbBaseRoundingType.Items.Add( EnumRoundType.down );
            cbBaseRoundingType.Items.Add( EnumRoundType.up );
        }
        #endregion

        #region Transfering
        private void showSetting ()
        {
            // Every control assignment below raises its change handler; the lock makes
            // doDataChanged return early, so no event fires and acceptSetting does not run
            // mid-transfer.
            lockEvents();
            try
            {
                numSubtractValue.Value = Convert.ToDecimal(_setting.SubtractValue);
                cbOrderCondition.SelectedItem = _setting.OrderCondition;

                chkUseBaseRounding.Checked = _setting.UseBaseRounding;

                // cbBaseRounding holds strings, so the value is matched by its text; a value with
                // no matching item, such as 0.25, is appended as "0.25" and selected.
                cbBaseRounding.SelectedItem = _setting.BaseRounding.ToString();
                if (cbBaseRounding.SelectedItem == null) {
                    int idx = cbBaseRounding.Items.Add(_setting.BaseRounding.ToString());
                    cbBaseRounding.SelectedIndex = idx;
                }

                cbBaseRoundingType.SelectedItem = _setting.BaseRoundingType;

                chkUseBigRounding.Checked = _setting.UseBigRounding;
                // Runs explicitly because cbBaseRounding_SelectedIndexChanged does not rebuild the
                // list while locked; the list must hold only steps above the base step before the
                // preferred step is looked up.
                updateBigRoundingCombo();
                cbBigRounding.SelectedItem = getBigRoundingItem (_setting.BigRounding);
                // A preferred step not offered for this base step, e.g. 2 when the list starts at
                // 5, is appended to the end as a raw double and selected.
                if (cbBigRounding.SelectedItem == null) {
                    int idx = cbBigRounding.Items.Add(_setting.BigRounding);
                    cbBigRounding.SelectedIndex = idx;
                }

                numMaxBigRoundUp.Value = Convert.ToDecimal(_setting.MaxBigRoundUp);
                numMaxBigRoundDown.Value = Convert.ToDecimal(_setting.MaxBigRoundDown);

                chkOnlyWhenRound.Checked = _setting.SubtractOnlyWhenBigRound;
                numMinPriceForBigRounding.Value = Convert.ToDecimal(_setting.MinPriceForBigRounding);

                _settingShown = true;
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Matches both the double items from _roundingConsts and the string items from the
        /// designer or showSetting; strings that do not parse are skipped, and equality is exact.
        /// </summary>
        private object getBigRoundingItem(double value) {
            for (int i = 0; i < cbBigRounding.Items.Count; i++) {
                object item = cbBigRounding.Items[i];

                double itemVal = 0;
                if (item is double)
                    itemVal = (double)item;
                else {
                    string itemStr = item.ToString();
                    if (!Double.TryParse(itemStr, out itemVal))
                        continue;
                }

                if (itemVal == value)
                    return item;
            }

            return null;
        }

        private void acceptSetting()
        {
            _setting.SubtractValue = (double)numSubtractValue.Value;

            // Any selection that is not an enum value, including no selection, falls back to
            // Always.
            if (cbOrderCondition.SelectedItem != null && cbOrderCondition.SelectedItem is EnumPriceAdjustOrderCondition)
                _setting.OrderCondition = (EnumPriceAdjustOrderCondition)cbOrderCondition.SelectedItem;
            else
                _setting.OrderCondition = EnumPriceAdjustOrderCondition.Always;

            _setting.UseBaseRounding = chkUseBaseRounding.Checked;
            double tmpValue;
            string baseRoundingStr = string.Empty;
            if (cbBaseRounding.SelectedItem != null)
                baseRoundingStr = cbBaseRounding.SelectedItem.ToString();
            // If plain parsing fails, the text is retried with '.' replaced by ',' for cultures
            // that use a comma separator; if both fail, BaseRounding keeps its previous value.
            if (cbBaseRounding.SelectedItem != null && Double.TryParse(baseRoundingStr, out tmpValue))
                _setting.BaseRounding = tmpValue;
            else if (baseRoundingStr.Contains (".")) {
                baseRoundingStr = baseRoundingStr.Replace ('.', ',');
                if (Double.TryParse(baseRoundingStr, out tmpValue))
                    _setting.BaseRounding = tmpValue;
            }



            // Falls back to hold when nothing usable is selected.
            if (cbBaseRoundingType.SelectedItem != null && cbBaseRoundingType.SelectedItem is EnumRoundType)
                _setting.BaseRoundingType = (EnumRoundType)cbBaseRoundingType.SelectedItem;
            else
                _setting.BaseRoundingType = EnumRoundType.hold;

            _setting.UseBigRounding = chkUseBigRounding.Checked;
            baseRoundingStr = string.Empty;
            // With no selection the stored BigRounding is left unchanged; doubles are taken
            // directly, strings go through the same two-step parse as the base step.
            if (cbBigRounding.SelectedItem != null) {
                if (cbBigRounding.SelectedItem is double)
                    _setting.BigRounding = (double)cbBigRounding.SelectedItem;
                else {
                    baseRoundingStr = cbBigRounding.SelectedItem.ToString();
                    if (cbBigRounding.SelectedItem != null && Double.TryParse(baseRoundingStr, out tmpValue))
                        _setting.BigRounding = tmpValue;
                    else if (baseRoundingStr.Contains(".")) {
                        baseRoundingStr = baseRoundingStr.Replace('.', ',');
                        if (Double.TryParse(baseRoundingStr, out tmpValue))
                            _setting.BigRounding = tmpValue;
                    }
                }
            }


            _setting.MaxBigRoundUp = (double)numMaxBigRoundUp.Value;
            _setting.MaxBigRoundDown = (double)numMaxBigRoundDown.Value;
            _setting.SubtractOnlyWhenBigRound = chkOnlyWhenRound.Checked;
            _setting.MinPriceForBigRounding = (double)numMinPriceForBigRounding.Value;
        }
        #endregion

        /******************************************************
         * Event handlers
         ******************************************************/

        private void chkUseBaseRounding_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = chkUseBaseRounding.Checked;

            cbBaseRounding.Enabled = enabled;
            cbBaseRoundingType.Enabled = enabled;
            // Enablement here follows the preferred-rounding checkbox, matching
            // chkUseBigRounding_CheckedChanged.
            chkOnlyWhenRound .Enabled = chkUseBigRounding.Checked;

            doDataChanged();
        }

        private void chkUseBigRounding_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = chkUseBigRounding.Checked;

            numMaxBigRoundUp.Enabled = enabled;
            numMaxBigRoundDown.Enabled = enabled;
            lblMaxBigRoundDown.Enabled = enabled;
            lblMaxBigRoundUp.Enabled = enabled;
            lblMinPriceForBigRounding.Enabled = enabled;
            numMinPriceForBigRounding.Enabled = enabled;
            chkOnlyWhenRound.Enabled = enabled;

            doDataChanged();       
        }

        /// <summary>
        /// Central route for every edit: it copies all controls into _setting before raising the
        /// event, so a listener sees the current values.
        /// </summary>
        private void doDataChanged()
        {
            if (eventsLocked())
                return;

            acceptSetting();

            if (DataChangedEvent != null)
                DataChangedEvent(this);
        }

        private void numSubtractValue_ValueChanged(object sender, EventArgs e)
        {
            doDataChanged();
        }

        private void cbBaseRounding_SelectedIndexChanged(object sender, EventArgs e)
        {
            // nastaveni preferovaneho zokrouhleni block cen
            if (!eventsLocked())
                updateBigRoundingCombo();
            doDataChanged();
        }

        /// <summary>
        /// Besides rebuilding the list, this writes the parsed base step into
        /// _setting.BaseRounding, which selectRoundingConsts then reads.
        /// </summary>
        private void updateBigRoundingCombo()
        {
            // Captured before Items.Clear, which discards the selection.
            object prev = cbBigRounding.SelectedItem;

            // najit vlastni nastaveni
            double tmpValue;
            string baseRoundingStr = string.Empty;
            if (cbBaseRounding.SelectedItem != null)
                baseRoundingStr = cbBaseRounding.SelectedItem.ToString();
            if (cbBaseRounding.SelectedItem != null && Double.TryParse(baseRoundingStr, out tmpValue))
                _setting.BaseRounding = tmpValue;
            else if (baseRoundingStr.Contains(".")) {
                baseRoundingStr = baseRoundingStr.Replace('.', ',');
                if (Double.TryParse(baseRoundingStr, out tmpValue))
                    _setting.BaseRounding = tmpValue;
            }

            cbBigRounding.Items.Clear();
            cbBigRounding.Items.AddRange(selectRoundingConsts(_setting.BaseRounding));

            // While locked (from showSetting) the previous choice is not restored; showSetting
            // selects the stored value right after.
            if (!eventsLocked())
            {
                if (prev != null)
                {
                    for (int i = 0; i < cbBigRounding.Items.Count; i++)
                    {
                        // Equals compares boxed doubles, so a previously selected string item
                        // never matches and the fallback below applies.
                        if (cbBigRounding.Items[i].Equals(prev))
                        {
                            cbBigRounding.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }

            // Example: base step 5 gives 10, 50 … 10000; a previous choice of 5 is gone, so 10 is
            // selected. With a base step of 10000 or more the list is empty and nothing is
            // selected.
            if (cbBigRounding.SelectedItem == null && cbBigRounding.Items.Count > 0)
            {
                // The fallback selection counts as internal, so its change handler does not raise
                // DataChangedEvent.
                lockEvents();
                try
                {
                    cbBigRounding.SelectedIndex = 0;
                }
                finally
                {
                    unlockEvents();
                }
            }
        }

        /// <summary>
        /// Keeps only constants strictly greater than the base step, in array order, boxed so they
        /// can go into Items.AddRange.
        /// </summary>
        private object[] selectRoundingConsts(double moreThen)
        {
            var t = from item in _roundingConsts where item > moreThen select item;
            return t.Cast<Object>().ToArray();
        }

        private void cbOrderCondition_SelectedIndexChanged(object sender, EventArgs e)
        {
            doDataChanged();
        }

        private void cbBaseRoundingType_SelectedIndexChanged(object sender, EventArgs e)
        {
            doDataChanged();
        }

        private void cbBigRounding_SelectedIndexChanged(object sender, EventArgs e)
        {
            doDataChanged();
        }

        private void numMaxBigRoundUp_ValueChanged(object sender, EventArgs e)
        {
            doDataChanged();
        }

        private void numMaxBigRoundDown_ValueChanged(object sender, EventArgs e)
        {
            doDataChanged();
        }

        private void numMinPriceForBigRounding_ValueChanged(object sender, System.EventArgs e) {
            doDataChanged();
        }

        private void chkOnlyWhenRound_CheckedChanged(object sender, EventArgs e)
        {
            doDataChanged();
        }
        
        private void cbOrderCondition_Format(object sender, System.Windows.Forms.ListControlConvertEventArgs e)
        {
            // Only enum items are translated, under keys like "OrderCondition.Always"; other items
            // keep their default text.
            if (e.Value is EnumPriceAdjustOrderCondition)
                e.Value = getText("OrderCondition." + e.Value.ToString());
        }

        private string getText(string key) {
            if (InstanceInfo.Infrastructure != null)
                return InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
            // Without infrastructure the raw key itself is shown.
            return key;
        }

        private void cbBaseRoundingType_Format(object sender, System.Windows.Forms.ListControlConvertEventArgs e)
        {
            // Shows translated text under keys like "RoundingType.down" while the item stays the
            // enum value that acceptSetting reads.
            if (e.Value is EnumRoundType)
                e.Value = getText("RoundingType." + e.Value.ToString());
        }
    }
}
