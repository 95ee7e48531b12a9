using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// A background shorthand value as its comma-separated layers; the last layer is the lowest
    /// one and the only one carrying the colour. Image, repeat, position and attachment are read
    /// and written on the first layer that has an image, or on the lowest layer when none has.
    /// </summary>
    public class BackgroundElement : BaseCssValue
    {
        public enum GradientOrientationEnum
        {
            custom,
            toUp,
            toDown,
            toLeft,
            toRight,
            toLeftUp,
            toLeftDown,
            toRightUp,
            toRightDown,

            // names of the Designer's gradient editor (051) for the directions above, as its preview draws them
            CustomAngle = custom,
            North = toDown,
            South = toUp,
            East = toRight,
            West = toLeft,
            NorthEast = toRightUp,
            NorthWest = toLeftUp,
            SouthEast = toRightDown,
            SouthWest = toLeftDown
        }

        public enum RepeatEnum
        {
            repeat,
            repeatX,
            repeatY,
            norepeat,
            inherit,

            // names the Designer's background editors (051) use for the values above
            Repeat = repeat,
            RepeatX = repeatX,
            repeat_x = repeatX,
            RepeatY = repeatY,
            repeat_y = repeatY,
            NoRepeat = norepeat,
            no_repeat = norepeat,
            Inherit = inherit
        }

        public enum AttachmentEnum
        {
            scroll,
            fixed_,
            inherit,

            // names the Designer's background editors (051) use for the values above
            Scroll = scroll,
            Fixed = fixed_
        }

        /// <summary>
        /// Direction of a gradient: a named direction, or custom with an angle in degrees. The
        /// CSS default is top to bottom.
        /// </summary>
        public class GradientOrientation
        {
            public GradientOrientationEnum AngleType { get; set; }
            public double AngleValue { get; set; }

            public GradientOrientation()
            {
                AngleType = GradientOrientationEnum.toDown;
            }

            /// <summary>
            /// The direction as the gradient function of the browser family writes it: "to bottom" or "45deg" for
            /// the standard function, the start side ("top", an angle counted from the east) for the prefixed ones,
            /// the start and end points for the old WebKit one, GradientType=0 (vertical) or 1 (horizontal) for the
            /// IE filter.
            /// </summary>
            public string ToCssString(BrowserCompatibilityEnum browser)
            {
                string angle = AngleValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                switch (browser)
                {
                    case BrowserCompatibilityEnum.WebKit:
                        if (AngleType == GradientOrientationEnum.custom)
                            return GradientCssValue.Orientation2ToString(angleToDirection(AngleValue));
                        return GradientCssValue.Orientation2ToString(AngleType);
                    case BrowserCompatibilityEnum.IE5To7:
                        return "GradientType=" + (isHorizontal() ? "1" : "0");
                    case BrowserCompatibilityEnum.SafariNew:
                    case BrowserCompatibilityEnum.MozillaFirefox:
                    case BrowserCompatibilityEnum.Opera:
                    case BrowserCompatibilityEnum.WindowsMetro:
                        if (AngleType == GradientOrientationEnum.custom)
                            return (90 - AngleValue).ToString(System.Globalization.CultureInfo.InvariantCulture) + "deg";
                        return GradientCssValue.OrientationToString(AngleType, true);
                    default:
                        if (AngleType == GradientOrientationEnum.custom)
                            return angle + "deg";
                        return GradientCssValue.OrientationToString(AngleType, false);
                }
            }

            /// <summary>
            /// The IE filter runs only top to bottom or left to right: directions going up or left need their two
            /// colours swapped.
            /// </summary>
            public bool getNeedSwapForFilter()
            {
                GradientOrientationEnum direction = AngleType == GradientOrientationEnum.custom ? angleToDirection(AngleValue) : AngleType;
                return direction == GradientOrientationEnum.toUp || direction == GradientOrientationEnum.toLeft
                    || direction == GradientOrientationEnum.toLeftUp || direction == GradientOrientationEnum.toRightUp;
            }

            private bool isHorizontal()
            {
                GradientOrientationEnum direction = AngleType == GradientOrientationEnum.custom ? angleToDirection(AngleValue) : AngleType;
                return direction == GradientOrientationEnum.toLeft || direction == GradientOrientationEnum.toRight;
            }

            /// <summary>
            /// The named direction nearest to a standard angle (0deg up, 90deg right, clockwise).
            /// </summary>
            private static GradientOrientationEnum angleToDirection(double angle)
            {
                GradientOrientationEnum[] directions = new GradientOrientationEnum[] {
                    GradientOrientationEnum.toUp, GradientOrientationEnum.toRightUp, GradientOrientationEnum.toRight,
                    GradientOrientationEnum.toRightDown, GradientOrientationEnum.toDown, GradientOrientationEnum.toLeftDown,
                    GradientOrientationEnum.toLeft, GradientOrientationEnum.toLeftUp };
                double normalized = ((angle % 360) + 360) % 360;
                return directions[(int)Math.Round(normalized / 45) % 8];
            }
        }

        private List<BackgroundCssLayerValue> layerValues = new List<BackgroundCssLayerValue>();

        public List<BackgroundCssLayerValue> LayerValues { get { return layerValues; } }

        public BackgroundCssLayerValue LowestLayer
        {
            get
            {
                if (layerValues.Count == 0)
                    layerValues.Add(new BackgroundCssLayerValue());
                return layerValues[layerValues.Count - 1];
            }
        }

        /// <summary>
        /// Setting splits at top-level commas (those inside brackets or quotes stay), reading
        /// joins the layers with ", ".
        /// </summary>
        public override string RawValue
        {
            get
            {
                List<string> parts = new List<string>();
                foreach (BackgroundCssLayerValue layer in layerValues)
                {
                    string value = layer.RawValue;
                    if (!string.IsNullOrEmpty(value)) parts.Add(value);
                }
                return string.Join(", ", parts.ToArray());
            }
            set
            {
                layerValues.Clear();
                isEmpty = string.IsNullOrEmpty(value);
                if (isEmpty)
                    return;
                string[] parts = splitLine(value, new char[] { ',' });
                for (int i = 0; i < parts.Length; i++)
                {
                    BackgroundCssLayerValue layer = new BackgroundCssLayerValue();
                    layer.IsLowest = i == parts.Length - 1;
                    layer.RawValue = parts[i].Trim();
                    layerValues.Add(layer);
                }
            }
        }

        private BackgroundCssLayerValue imageLayer()
        {
            foreach (BackgroundCssLayerValue layer in layerValues)
                if (!string.IsNullOrEmpty(layer.ImageUrl))
                    return layer;
            return null;
        }

        private BackgroundCssLayerValue imageOrLowestLayer()
        {
            return imageLayer() ?? LowestLayer;
        }

        public string ColorValue
        {
            get { return layerValues.Count == 0 ? string.Empty : LowestLayer.ColorValue; }
            set { LowestLayer.ColorValue = value; }
        }

        /// <summary>
        /// The bare address; a value written as url(...) is unwrapped when set.
        /// </summary>
        public string ImageUrl
        {
            get
            {
                BackgroundCssLayerValue layer = imageLayer();
                return layer == null ? string.Empty : layer.ImageUrl;
            }
            set { imageOrLowestLayer().ImageUrl = unwrapUrl(value); }
        }

        public RepeatEnum Repeat
        {
            get { return imageOrLowestLayer().Repeat; }
            set { imageOrLowestLayer().Repeat = value; }
        }

        public string Position
        {
            get { return imageOrLowestLayer().Position; }
            set { imageOrLowestLayer().Position = value; }
        }

        public AttachmentEnum Attachment
        {
            get { return imageOrLowestLayer().Attachment; }
            set { imageOrLowestLayer().Attachment = value; }
        }

        private static string unwrapUrl(string value)
        {
            if (value == null) return value;
            string url = value.Trim();
            if (url.ToLower().StartsWith("url(") && url.EndsWith(")"))
            {
                url = url.Substring(4, url.Length - 5).Trim();
                if (url.Length >= 2 && (url[0] == '\'' || url[0] == '"') && url[url.Length - 1] == url[0])
                    url = url.Substring(1, url.Length - 2);
            }
            return url;
        }

        /// <summary>
        /// Runs a url command (replaceurl, addprefixtourl) on every layer with an image. Returns
        /// false for any other command; a url command on a background without an image changes
        /// nothing and returns true.
        /// </summary>
        internal bool UpdateUrlByCommand(CssUpdateCommand command)
        {
            string name = command.CommandName.ToLower();
            bool result = name == "replaceurl" || name == "addprefixtourl";
            foreach (BackgroundCssLayerValue layer in layerValues)
            {
                if (!string.IsNullOrEmpty(layer.ImageUrl))
                    result = layer.UpdateUrlByCommand(command);
            }
            return result;
        }

        public override bool EqualsValue(BaseElement obj)
        {
            return EqualsValue(obj, true);
        }

        /// <summary>
        /// Equal when both have the same number of layers and the layers match one by one.
        /// </summary>
        public override bool EqualsValue(BaseElement obj, bool urlCaseSensitive)
        {
            BackgroundElement background = obj as BackgroundElement;
            if (background == null || background.layerValues.Count != layerValues.Count)
                return false;
            for (int i = 0; i < layerValues.Count; i++)
                if (!layerValues[i].EqualsValue(background.layerValues[i], urlCaseSensitive))
                    return false;
            return true;
        }

        public static string urlToString(string url)
        {
            return BackgroundCssLayerValue.urlToString(url);
        }

        public static string repeatToString(RepeatEnum value)
        {
            return BackgroundCssLayerValue.repeatToString(value);
        }

        public static RepeatEnum repeatFromString(string value)
        {
            return BackgroundCssLayerValue.repeatFromString(value);
        }

        public static string attachmentToString(AttachmentEnum value)
        {
            return BackgroundCssLayerValue.attachmentToString(value);
        }
    }
}
