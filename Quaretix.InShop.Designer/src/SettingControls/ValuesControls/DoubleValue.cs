using System;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Desetinne cislo jako hodnota podminky (i pocet dni u operatoru stari data).
    /// </summary>
    public class DoubleValue : NumericValue
    {
        public DoubleValue()
            : base(decimal.MinValue, decimal.MaxValue, 2)
        {
        }

        protected override object GetValue()
        {
            return Convert.ToDouble(Number);
        }
    }
}
