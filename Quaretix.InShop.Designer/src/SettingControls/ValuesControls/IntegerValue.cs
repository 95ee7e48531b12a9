/*
 * Whole-number condition value built on NumericValue, spanning the full int range with no decimal
 * places.
 */
using System;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Cele cislo jako hodnota podminky.
    /// </summary>
    public class IntegerValue : NumericValue
    {
        public IntegerValue()
            : base(int.MinValue, int.MaxValue, 0)
        {
        }

        protected override object GetValue()
        {
            // Convert.ToInt32 rounds a fractional decimal to the nearest even integer. So should
            // the number hold a fraction, 2.5 gives 2 and 3.5 gives 4.
            return Convert.ToInt32(Number);
        }
    }
}
