/*
 * Edits a date-and-time condition value with a picker formatted from the current culture's short
 * date and short time patterns, so seconds are never shown. Value changes are reported through
 * RaiseDataChanged.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Datum a cas jako hodnota podminky.
    /// </summary>
    public class DateTimeValue : ValueControlBase
    {
        private readonly DateTimePicker picker = new DateTimePicker();

        public DateTimeValue()
        {
            picker.Format = DateTimePickerFormat.Custom;
            picker.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
            picker.ValueChanged += RaiseDataChanged;
            SetEditor(picker);
        }

        protected override object GetValue()
        {
            return picker.Value;
        }

        protected override void SetValue(object value)
        {
            // Null means the current moment. The clamp that follows keeps the assignment within
            // the picker's MinDate and MaxDate, outside which DateTimePicker rejects a value.
            DateTime date = value == null ? DateTime.Now : Convert.ToDateTime(value);
            if (date < picker.MinDate) date = picker.MinDate;
            if (date > picker.MaxDate) date = picker.MaxDate;
            picker.Value = date;
        }
    }
}
