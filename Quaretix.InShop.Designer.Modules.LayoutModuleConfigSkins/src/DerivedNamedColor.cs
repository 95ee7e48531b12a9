using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// A colour variable of the schema (UID "@name") or a colour written as an expression over them: a source colour
    /// (another variable, SourceColor, or a fixed colour, BaseColor) with derivation steps (lighten, saturate, spin,
    /// fade, ...), as the CSS parser evaluates them, e.g. "lighten(@main, 10%)". Value is the evaluated colour.
    /// </summary>
    public class DerivedNamedColor : NamedColor
    {
        private NamedColor _SourceColor = null;
        private Color _BaseColor = Color.Empty;
        private ColorDerivations _ColorDerivations = new ColorDerivations();

        public event EventHandler OnChange;

        /// <summary>
        /// A colour from its CSS text: a colour, a variable of the predefined colours ("@name") or colour functions
        /// over them.
        /// </summary>
        public DerivedNamedColor(string uid, string customName, string cssSource, List<DerivedNamedColor> predefinedColors)
        {
            UID = uid;
            CustomName = customName;
            parseSource(cssSource, predefinedColors);
            evaluate();
        }

        /// <summary>
        /// Key of the colour: the variable's name with "@" for a schema variable.
        /// </summary>
        public string UID { get; private set; }

        /// <summary>
        /// The variable the colour is derived from, or null when it starts from BaseColor.
        /// </summary>
        public NamedColor SourceColor
        {
            get { return _SourceColor; }
            set { _SourceColor = value; changed(); }
        }

        /// <summary>
        /// The fixed colour the colour is derived from when it has no SourceColor.
        /// </summary>
        public Color BaseColor
        {
            get { return _BaseColor; }
            set { _BaseColor = value; _SourceColor = null; changed(); }
        }

        public ColorDerivations ColorDerivations
        {
            get { return _ColorDerivations; }
            set { _ColorDerivations = value ?? new ColorDerivations(); changed(); }
        }

        /// <summary>
        /// What CSS writes for the colour: a schema variable by its name ("@main"), another colour by its expression.
        /// </summary>
        public string CssValue
        {
            get { return UID != null && UID.StartsWith("@") ? UID : getDerivedCssSource(); }
        }

        /// <summary>
        /// The colour's expression: the source (a variable name or a hexadecimal colour) wrapped in the derivation
        /// functions in their order.
        /// </summary>
        public string getDerivedCssSource()
        {
            string result;
            if (_SourceColor is DerivedNamedColor)
                result = (_SourceColor as DerivedNamedColor).UID;
            else if (_SourceColor != null)
                result = ColorCssValue.getHexaRgb(_SourceColor.Value);
            else
                result = ColorCssValue.getHexaRgb(_BaseColor);
            foreach (ColorDerivation derivation in _ColorDerivations)
                result = wrap(result, derivation);
            return result;
        }

        /// <summary>
        /// A colour variable of the schema's Common.xml (&lt;colorvariable name="@main" description="..."
        /// value="lighten(@base, 10%)"/&gt;), evaluated over the variables read before it; null without a name.
        /// </summary>
        public static DerivedNamedColor LoadFromXml(XmlNode node, List<DerivedNamedColor> previousColors)
        {
            XmlAttribute name = node.Attributes["name"];
            if (name == null || string.IsNullOrEmpty(name.Value))
                return null;
            string uid = name.Value.StartsWith("@") ? name.Value : "@" + name.Value;
            XmlAttribute description = node.Attributes["description"];
            XmlAttribute value = node.Attributes["value"];
            return new DerivedNamedColor(uid, description != null ? description.Value : uid, value != null ? value.Value : node.InnerText, previousColors);
        }

        /// <summary>
        /// Writes the colour as a colorvariable element of the schema's Common.xml.
        /// </summary>
        public XmlNode SaveToXml(XmlDocument document)
        {
            XmlElement node = document.CreateElement("colorvariable");
            node.SetAttribute("name", UID);
            node.SetAttribute("description", CustomName ?? string.Empty);
            node.SetAttribute("value", getDerivedCssSource());
            return node;
        }

        private void changed()
        {
            evaluate();
            if (OnChange != null) OnChange(this, EventArgs.Empty);
        }

        private void parseSource(string cssSource, List<DerivedNamedColor> predefinedColors)
        {
            string raw = (cssSource ?? string.Empty).Trim();
            List<ColorDerivation> steps = new List<ColorDerivation>();
            while (ColorCssValue.isFunction(raw))
            {
                ColorCssValue baseValue;
                string[] arguments;
                string function = ColorCssValue.parseFunction(raw, out baseValue, out arguments);
                ColorDerivation step = toDerivation(function, arguments != null && arguments.Length > 0 ? arguments[0] : string.Empty);
                if (step == null || baseValue == null)
                    break;
                steps.Insert(0, step);
                raw = baseValue.RawValue.Trim();
            }
            _ColorDerivations = new ColorDerivations();
            _ColorDerivations.AddRange(steps);
            if (raw.StartsWith("@") && predefinedColors != null)
            {
                foreach (DerivedNamedColor color in predefinedColors)
                    if (color.UID == raw)
                    {
                        _SourceColor = color;
                        return;
                    }
            }
            ColorCssValue colorValue = new ColorCssValue(raw);
            _BaseColor = colorValue.IsDerivedValue ? Color.Empty : colorValue.Color;
        }

        private void evaluate()
        {
            Color color = _SourceColor != null ? _SourceColor.Value : _BaseColor;
            foreach (ColorDerivation derivation in _ColorDerivations)
                color = apply(color, derivation);
            Value = color;
        }

        private static ColorDerivation toDerivation(string function, string argument)
        {
            int amount = 0;
            int.TryParse((argument ?? string.Empty).Trim().TrimEnd('%'), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out amount);
            switch (function)
            {
                case "lighten": return new ColorDerivation() { Mode = EnumColorDerivation.lighten, Amount = amount };
                case "darken": return new ColorDerivation() { Mode = EnumColorDerivation.lighten, Amount = -amount };
                case "saturate": return new ColorDerivation() { Mode = EnumColorDerivation.saturate, Amount = amount };
                case "desaturate": return new ColorDerivation() { Mode = EnumColorDerivation.saturate, Amount = -amount };
                case "spin": return new ColorDerivation() { Mode = EnumColorDerivation.shifthue, Amount = amount };
                case "fade": return new ColorDerivation() { Mode = EnumColorDerivation.setTransparency, Amount = amount };
                case "fadein": return new ColorDerivation() { Mode = EnumColorDerivation.shiftTransparency, Amount = amount };
                case "fadeout": return new ColorDerivation() { Mode = EnumColorDerivation.shiftTransparency, Amount = -amount };
            }
            return null;
        }

        private static string wrap(string value, ColorDerivation derivation)
        {
            int amount = Math.Abs(derivation.Amount);
            switch (derivation.Mode)
            {
                case EnumColorDerivation.lighten: return (derivation.Amount < 0 ? "darken(" : "lighten(") + value + ", " + amount + "%)";
                case EnumColorDerivation.saturate: return (derivation.Amount < 0 ? "desaturate(" : "saturate(") + value + ", " + amount + "%)";
                case EnumColorDerivation.shifthue: return "spin(" + value + ", " + derivation.Amount + ")";
                case EnumColorDerivation.setTransparency: return "fade(" + value + ", " + derivation.Amount + "%)";
                case EnumColorDerivation.shiftTransparency: return (derivation.Amount < 0 ? "fadeout(" : "fadein(") + value + ", " + amount + "%)";
            }
            return value;
        }

        /// <summary>
        /// One step on a colour, through the parser's colour functions; the transparency steps set the alpha here
        /// (a transparency in percent, 100 = invisible).
        /// </summary>
        private static Color apply(Color color, ColorDerivation derivation)
        {
            if (color.IsEmpty)
                return color;
            int transparency = (int)Math.Round((255 - color.A) * 100 / 255.0);
            switch (derivation.Mode)
            {
                case EnumColorDerivation.setTransparency:
                    return Color.FromArgb(alpha(derivation.Amount), color);
                case EnumColorDerivation.shiftTransparency:
                    return Color.FromArgb(alpha(transparency + derivation.Amount), color);
                case EnumColorDerivation.none:
                    return color;
            }
            string evaluated = new ColorCssValue(wrap(ColorCssValue.getHexaRgb(color), derivation)).Evaluate(null);
            return Color.FromArgb(color.A, new ColorCssValue(evaluated).Color);
        }

        private static int alpha(int transparency)
        {
            if (transparency < 0) transparency = 0;
            if (transparency > 100) transparency = 100;
            return (int)Math.Round(255 * (100 - transparency) / 100.0);
        }
    }
}
