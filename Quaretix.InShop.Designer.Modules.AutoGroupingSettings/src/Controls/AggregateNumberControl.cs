/*
 * Edits an AggregableNumber through three drop-down lists for its mode, function and null
 * treatment. The constructor fills each list with the values of its enum, and assigning Setting
 * selects the matching items while events are locked, so that showing a value neither writes it
 * back nor raises OnDataChanged. When the user picks an item, the matching handler writes it into
 * the current setting object and raises OnDataChanged. One Format handler, shared by all three
 * lists, shows each enum value as localized text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using static Quaretix.InShop.Modules.Custom.AutoGrouping.AllGroupingOptions;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Controls
{
    public partial

        class AggregateNumberControl : UserControl, IValueInplaceEditor
    {
        #region fields

        /// <summary>
        /// The object being edited; handlers change it in place, and Setting and Value return this
        /// same instance.
        /// </summary>
        AggregableNumber _value;
        /// <summary>
        /// Nesting counter rather than a flag: locking twice gives 2, and after one unlock it is
        /// still locked at 1.
        /// </summary>
        int _eventsLock = 0;
        #endregion

        #region ctor

        public AggregateNumberControl()
        {
            // Must run first, because the fill methods use the combo boxes it creates.
            InitializeComponent();

            fillModes();
            fillFunctions();
            fillNullTreatments();
        } 
        #endregion

        #region properties

        public AggregableNumber Setting
        {
            get { return _value; }
            set
            {
                _value = value;
                // A null setting becomes a new default AggregableNumber, so the show methods and
                // handlers always have an object to use.
                if (_value is null)
                {
                    _value = new AggregableNumber();
                }
                showSetting();
            }
        }
        #endregion

        #region methods
        #region private
        void lockEvents()
        {
            _eventsLock++;
        }

        void unlockEvents()
        {
            // Never goes below zero, so an extra unlock cannot cancel a later lock.
            if (_eventsLock > 0)
                _eventsLock--;
        }

        bool isEventsLock()
        {
            return _eventsLock > 0;
        }

        void showSetting()
        {
            // Setting SelectedItem fires SelectedIndexChanged; the lock makes those handlers
            // return early. The finally block releases the lock even if a show method throws.
            lockEvents();
            try
            {
                showMode();
                showFunction();
                showNullTreatment();
            }
            finally
            {
                unlockEvents();
            }
        }
        
        void fillModes()
        {
            var modes = getNumberAggregationModes();
            object[] modeValues= modes.Cast<Object>().ToArray();

            cbMode.Items.Clear();
            cbMode.Items.AddRange(modeValues);

        }

        void fillFunctions()
        {
            object[] values = Enum.GetValues(typeof(AggregationFunctionEnum)).Cast<Object>().ToArray();

            // Clearing first means the list holds only enum values, which the handlers later cast
            // from SelectedItem.
            cbFunction.Items.Clear();
            cbFunction.Items.AddRange(values);
        }

        void fillNullTreatments()
        {
            object[] values = Enum.GetValues(typeof(AggregationNullTreatmentEnum)).Cast<Object>().ToArray();

            cbNulls.Items.Clear();
            cbNulls.Items.AddRange(values);
        }

        void showMode()
        {
            cbMode.SelectedItem = Setting.Mode;
        }

        void showFunction()
        {
            cbFunction.SelectedItem = Setting.Function;
        }

        void showNullTreatment()
        {
            cbNulls.SelectedItem = Setting.NullTreatment;
        }

        string getText(string key, string defValue)
        {
            string ret = string.Empty;
            // Falls back to defValue when no language manager exists or it returns null or empty
            // text.
            if (InstanceInfo.Infrastructure.LanguageManager != null)
            {
                ret = InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
            }

            if (string.IsNullOrEmpty(ret))
                return defValue;
            else
                return ret;
        }
        #endregion

        #region static
        static AggregationModeEnum[] getNumberAggregationModes()
        {
            var enumValues = Enum.GetValues(typeof(AggregationModeEnum));

            // Enum.GetValues returns an array whose element type is the enum, which the as-cast
            // exposes as a typed array.
            var ret = enumValues as AggregationModeEnum[];

            return ret;
        }
        #endregion
        #endregion

        #region Event handlers
        void DataChanged()
        {
            if (!isEventsLock())
            {
                OnDataChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void cbFunction_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.Value != null)
            {
                string txt = e.Value.ToString();

                // The key prefix is chosen by the value's enum type, giving keys such as
                // NullTreatment followed by a dot and the enum name; a value of none of the three
                // enum types keeps the AggregateFunction prefix.
                string resKey = "AggregateFunction";

                if (e.Value is AggregationModeEnum)
                    resKey = "AggregationMode";
                else if (e.Value is AggregationNullTreatmentEnum)
                    resKey = "NullTreatment";
                txt = getText($"{resKey}.{txt}", txt);
                e.Value = txt;
            }
        }

        private void cbFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isEventsLock())
                return;
            _value.Function = (AggregationFunctionEnum)cbFunction.SelectedItem;

            DataChanged();
        }

        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isEventsLock())
                return;
            _value.Mode = (AggregationModeEnum)cbMode.SelectedItem;
            DataChanged();

        }

        private void cbNulls_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isEventsLock())
                return;
            _value.NullTreatment = (AggregationNullTreatmentEnum)cbNulls.SelectedItem;
            DataChanged();
        }
        #endregion

        #region IValueInplaceEditor implementation
        public event EventHandler OnDataChanged;

        public object Value
        {
            get => Setting;
            set
            {
                // Any value that is not an AggregableNumber, including null, resets the editor to
                // a new default setting.
                if (value is AggregableNumber agg)
                    Setting = agg;
                else
                    Setting = null;
            }
        }
        #endregion
    }
}
