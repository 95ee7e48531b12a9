namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// The X and Y arguments of one transform function such as translate() or scale(); an axis
    /// not given is empty and compares as the function's default (0 or 1).
    /// </summary>
    public class TransformFunctionCssValue : BaseCssValue
    {
        private string xValue = string.Empty;
        private string yValue = string.Empty;
        private string defaultValue;

        public TransformFunctionCssValue(string defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        public string XValue { get { return xValue; } set { xValue = value ?? string.Empty; isEmpty = xValue == string.Empty && yValue == string.Empty; } }

        public string YValue { get { return yValue; } set { yValue = value ?? string.Empty; isEmpty = xValue == string.Empty && yValue == string.Empty; } }

        public override bool EqualsValue(BaseElement obj)
        {
            TransformFunctionCssValue value = obj as TransformFunctionCssValue;
            if (value == null)
                return false;
            return equalAxis(xValue, value.xValue) && equalAxis(yValue, value.yValue);
        }

        private bool equalAxis(string a, string b)
        {
            NumericCssValue n1 = new NumericCssValue(string.IsNullOrEmpty(a) ? defaultValue : a.Trim());
            NumericCssValue n2 = new NumericCssValue(string.IsNullOrEmpty(b) ? defaultValue : b.Trim());
            if (n1.IsEmpty || n2.IsEmpty)
                return a == b;
            return n1.EqualsValue(n2);
        }
    }
}
