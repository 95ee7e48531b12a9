/*
 * Shared numeric editor for condition values. A subclass fixes the minimum, maximum and decimal
 * places in its constructor and reads the number through Number to convert it to its own type.
 * SetValue here handles the incoming side for every subclass.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Ciselna hodnota podminky v mezich a s poctem desetinnych mist, ktere urci potomek.
    /// </summary>
    public abstract class NumericValue : ValueControlBase
    {
        private readonly NumericUpDown numeric = new NumericUpDown();

        protected NumericValue(decimal minimum, decimal maximum, int decimalPlaces)
        {
            numeric.Minimum = minimum;
            numeric.Maximum = maximum;
            numeric.DecimalPlaces = decimalPlaces;
            numeric.ValueChanged += RaiseDataChanged;
            SetEditor(numeric);
        }

        protected decimal Number
        {
            get { return numeric.Value; }
        }

        protected override void SetValue(object value)
        {
            // Null becomes 0, and other values are clamped because NumericUpDown rejects values
            // outside its range. For example, IntegerValue given 3000000000 shows 2147483647.
            numeric.Value = value == null ? 0 : Math.Max(numeric.Minimum, Math.Min(numeric.Maximum, Convert.ToDecimal(value)));
        }
    }
}
