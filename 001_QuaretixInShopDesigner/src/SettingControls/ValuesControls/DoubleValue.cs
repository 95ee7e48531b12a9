using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Desetinne cislo jako hodnota podminky (i pocet dni u operatoru stari data).
    /// </summary>
    public class DoubleValue : ValueControlBase
    {
        private readonly NumericUpDown numeric = new NumericUpDown();

        public DoubleValue()
        {
            numeric.Minimum = decimal.MinValue;
            numeric.Maximum = decimal.MaxValue;
            numeric.DecimalPlaces = 2;
            numeric.ValueChanged += RaiseDataChanged;
            SetEditor(numeric);
        }

        protected override object GetValue()
        {
            return Convert.ToDouble(numeric.Value);
        }

        protected override void SetValue(object value)
        {
            numeric.Value = value == null ? 0 : Convert.ToDecimal(value);
        }
    }
}
