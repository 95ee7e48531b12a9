/*
 * Splits a CSS transform value into a translate pair, a scale pair and the leftover text, and
 * compares two such values part by part. The constructor passes the raw text to the base class.
 * Unless that text is null or empty, it then walks the pieces that splitLine returns. Translate
 * and scale functions, in any letter case, overwrite X and Y on the two function objects, and
 * every other piece is joined onto otherValue through appendValue. EqualsValue compares the
 * function objects with their own EqualsValue and the leftover text by plain string equality, so
 * other functions match only when written the same way and in the same order.
 */
using System;

namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// A transform value split into its translate and scale parts; any other functions are kept
    /// as text and compared as written.
    /// </summary>
    public class TransformCssElement : BaseCssValue
    {
        private TransformFunctionCssValue translateValue = new TransformFunctionCssValue("0");
        private TransformFunctionCssValue scaleValue = new TransformFunctionCssValue("1");
        private string otherValue = string.Empty;

        public TransformCssElement(string rawValue) : base(rawValue)
        {
            if (!string.IsNullOrEmpty(rawValue))
                splitValues(rawValue);
        }

        public TransformFunctionCssValue TranslateValue { get { return translateValue; } }

        public TransformFunctionCssValue ScaleValue { get { return scaleValue; } }

        public string OtherValue { get { return otherValue; } }

        /// <summary>
        /// translate(x) leaves Y empty (0), scale(x) applies x to both axes, as in CSS.
        /// </summary>
        private void splitValues(string line)
        {
            foreach (string item in splitLine(line))
            {
                int bracket = item.IndexOf('(');
                // Only pieces shaped name(...) are parsed: "(1)" has its bracket at index 0 and
                // "scale(2" has no closing bracket, so both go to otherValue.
                if (bracket > 0 && item.EndsWith(")"))
                {
                    string name = item.Substring(0, bracket).Trim().ToLower();
                    // For "translate(10px, 5px)" the bracket is at 9, the inner text is "10px,
                    // 5px" and the two arguments trim to "10px" and "5px"; any argument past the
                    // second is ignored.
                    string[] args = item.Substring(bracket + 1, item.Length - bracket - 2).Split(',');
                    string first = args[0].Trim();
                    string second = args.Length > 1 ? args[1].Trim() : string.Empty;
                    switch (name)
                    {
                        case "translate": translateValue.XValue = first; translateValue.YValue = second; continue;
                        case "translatex": translateValue.XValue = first; continue;
                        case "translatey": translateValue.YValue = first; continue;
                        // scale(2) sets both axes to "2", while scale(2, 3) sets X to "2" and Y to
                        // "3".
                        case "scale": scaleValue.XValue = first; scaleValue.YValue = args.Length > 1 ? second : first; continue;
                        case "scalex": scaleValue.XValue = first; continue;
                        case "scaley": scaleValue.YValue = first; continue;
                    }
                }
                // A later translate or scale overwrites an earlier one, but unmatched pieces
                // accumulate here in order.
                otherValue = appendValue(otherValue, item);
            }
        }

        public override bool EqualsValue(BaseElement obj)
        {
            TransformCssElement value = obj as TransformCssElement;
            if (value == null)
                return false;
            return translateValue.EqualsValue(value.translateValue) && scaleValue.EqualsValue(value.scaleValue) && otherValue == value.otherValue;
        }
    }
}
