using System;
using System.Globalization;

namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// A number with an optional unit, e.g. "20%", "-1.5em" or "0". Text that does not start with
    /// a number, or whose unit is not made of letters or "%", leaves the value empty.
    /// </summary>
    public class NumericCssValue : BaseCssValue
    {
        private double numValue = 0;
        private string unit = string.Empty;

        public NumericCssValue(string rawValue) : base(rawValue)
        {
            string number, unitPart;
            isEmpty = true;
            if (split(rawValue, out number, out unitPart))
            {
                numValue = double.Parse(number, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
                unit = unitPart;
                isEmpty = false;
            }
            else if (!string.IsNullOrEmpty(rawValue) && rawValue.Trim() != string.Empty)
                isValid = false;
        }

        public double NumValue { get { return numValue; } }

        public string Unit { get { return unit; } }

        public static bool IsNumeric(string value)
        {
            string number, unitPart;
            return split(value, out number, out unitPart);
        }

        private static bool split(string value, out string number, out string unitPart)
        {
            number = unitPart = string.Empty;
            if (string.IsNullOrEmpty(value))
                return false;
            string text = value.Trim();
            int i = 0;
            if (i < text.Length && (text[i] == '-' || text[i] == '+'))
                i++;
            int digits = 0;
            bool dot = false;
            while (i < text.Length && (char.IsDigit(text[i]) || (text[i] == '.' && !dot)))
            {
                if (text[i] == '.') dot = true; else digits++;
                i++;
            }
            if (digits == 0)
                return false;
            string rest = text.Substring(i);
            if (rest != "%")
                foreach (char c in rest)
                    if (!char.IsLetter(c))
                        return false;
            number = text.Substring(0, i);
            unitPart = rest;
            return true;
        }

        /// <summary>
        /// Equal when both are empty, or the numbers match and so do the units; a zero matches a
        /// zero in any unit.
        /// </summary>
        public override bool EqualsValue(BaseElement obj)
        {
            NumericCssValue value = obj as NumericCssValue;
            if (value == null)
                return false;
            if (isEmpty || value.isEmpty)
                return isEmpty == value.isEmpty;
            if (numValue != value.numValue)
                return false;
            return numValue == 0 || string.Equals(unit, value.unit, StringComparison.OrdinalIgnoreCase);
        }
    }
}
