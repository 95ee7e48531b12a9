using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Cela cislo jako hodnota podminky.
    /// </summary>
    public class IntegerValue : ValueControlBase
    {
        private readonly NumericUpDown numeric = new NumericUpDown();

        public IntegerValue()
        {
            numeric.Minimum = int.MinValue;
            numeric.Maximum = int.MaxValue;
            numeric.DecimalPlaces = 0;
            numeric.ValueChanged += RaiseDataChanged;
            SetEditor(numeric);
        }

        protected override object GetValue()
        {
            return Convert.ToInt32(numeric.Value);
        }

        protected override void SetValue(object value)
        {
            numeric.Value = value == null ? 0 : Convert.ToDecimal(value);
        }
    }
}
