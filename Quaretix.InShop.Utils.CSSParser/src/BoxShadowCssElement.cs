using System.Collections.Generic;

namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// A box-shadow value "[inset] x y [blur] [spread] [colour]": the offsets, the blur radius, the colour (a colour,
    /// a colour function or a variable) and whether the shadow is inset. Missing parts stay empty.
    /// </summary>
    public class BoxShadowCssElement : BaseElement
    {
        private NumericCssValue xOffset = new NumericCssValue(string.Empty);
        private NumericCssValue yOffset = new NumericCssValue(string.Empty);
        private NumericCssValue radius = new NumericCssValue(string.Empty);
        private NumericCssValue spread = new NumericCssValue(string.Empty);
        private ColorCssValue colorValue = new ColorCssValue(string.Empty);
        private bool isInset = false;

        public BoxShadowCssElement(string rawValue)
        {
            RawValue = rawValue;
            if (string.IsNullOrEmpty(rawValue))
                return;
            List<NumericCssValue> sizes = new List<NumericCssValue>();
            foreach (string item in splitLine(rawValue))
            {
                if (item.ToLower() == "inset")
                    isInset = true;
                else if (NumericCssValue.IsNumeric(item))
                    sizes.Add(new NumericCssValue(item));
                else if (ColorCssValue.isColor(item, true, true))
                    colorValue = new ColorCssValue(item);
            }
            if (sizes.Count > 0) xOffset = sizes[0];
            if (sizes.Count > 1) yOffset = sizes[1];
            if (sizes.Count > 2) radius = sizes[2];
            if (sizes.Count > 3) spread = sizes[3];
        }

        public NumericCssValue XOffset { get { return xOffset; } }

        public NumericCssValue YOffset { get { return yOffset; } }

        /// <summary>
        /// The blur radius.
        /// </summary>
        public NumericCssValue Radius { get { return radius; } }

        public NumericCssValue Spread { get { return spread; } }

        public ColorCssValue ColorValue { get { return colorValue; } }

        public bool IsInset { get { return isInset; } }
    }
}
