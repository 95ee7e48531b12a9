using System.Globalization;
using System.Text;

namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// A linear gradient as an SVG image (what the shop's svggradient handler sends to browsers without CSS
    /// gradients): the orientation as the gradient function writes it ("to bottom", "45deg"), the start and end
    /// colours with their offsets and the stops between them ("colour position%").
    /// </summary>
    public class SvgGradient
    {
        public string Orientation { get; set; }
        public string StartingColor { get; set; }
        public string EndingColor { get; set; }
        public string StartingOffset { get; set; }
        public string EndingOffset { get; set; }
        public string[] ColorStops { get; set; }

        /// <summary>
        /// The SVG document: one rectangle filled with the gradient.
        /// </summary>
        public string GetSVGValue()
        {
            string x1, y1, x2, y2;
            getVector(out x1, out y1, out x2, out y2);
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" ?>");
            sb.Append("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"100%\" height=\"100%\" viewBox=\"0 0 1 1\" preserveAspectRatio=\"none\">");
            sb.AppendFormat("<linearGradient id=\"grad\" gradientUnits=\"userSpaceOnUse\" x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\">", x1, y1, x2, y2);
            appendStop(sb, StartingColor, string.IsNullOrEmpty(StartingOffset) ? "0%" : StartingOffset);
            if (ColorStops != null)
                foreach (string stop in ColorStops)
                {
                    if (string.IsNullOrEmpty(stop)) continue;
                    string[] parts = stop.Trim().Split(' ');
                    appendStop(sb, parts[0], parts.Length > 1 ? parts[parts.Length - 1] : "50%");
                }
            appendStop(sb, EndingColor, string.IsNullOrEmpty(EndingOffset) ? "100%" : EndingOffset);
            sb.Append("</linearGradient>");
            sb.Append("<rect x=\"0\" y=\"0\" width=\"1\" height=\"1\" fill=\"url(#grad)\" />");
            sb.Append("</svg>");
            return sb.ToString();
        }

        private static void appendStop(StringBuilder sb, string color, string offset)
        {
            if (string.IsNullOrEmpty(color)) return;
            sb.AppendFormat("<stop offset=\"{0}\" stop-color=\"{1}\" />", offset, color);
        }

        /// <summary>
        /// The gradient line in the unit square, from the orientation (a "to ..." direction or an angle, 0deg up,
        /// clockwise); the default runs top to bottom.
        /// </summary>
        private void getVector(out string x1, out string y1, out string x2, out string y2)
        {
            string o = (Orientation ?? string.Empty).Trim().ToLower();
            x1 = "0"; y1 = "0"; x2 = "0"; y2 = "1";
            if (o.EndsWith("deg"))
            {
                double angle;
                if (double.TryParse(o.Substring(0, o.Length - 3), NumberStyles.Float, CultureInfo.InvariantCulture, out angle))
                {
                    double rad = angle * System.Math.PI / 180;
                    double dx = System.Math.Sin(rad) / 2, dy = -System.Math.Cos(rad) / 2;
                    x1 = format(0.5 - dx); y1 = format(0.5 - dy); x2 = format(0.5 + dx); y2 = format(0.5 + dy);
                }
                return;
            }
            if (o.StartsWith("to ")) o = o.Substring(3);
            bool left = o.Contains("left"), right = o.Contains("right"), top = o.Contains("top"), bottom = o.Contains("bottom");
            if (left || right || top || bottom)
            {
                x1 = left ? "1" : "0"; x2 = right ? "1" : "0";
                if (!left && !right) { x1 = "0"; x2 = "0"; }
                y1 = top ? "1" : "0"; y2 = bottom ? "1" : "0";
                if (!top && !bottom) { y1 = "0"; y2 = "0"; }
            }
        }

        private static string format(double value)
        {
            return value.ToString("0.####", CultureInfo.InvariantCulture);
        }
    }
}
