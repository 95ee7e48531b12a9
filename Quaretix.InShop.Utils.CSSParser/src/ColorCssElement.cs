/*
 * Parses CSS colour text in hex, rgb(), rgba(), named, variable and colour-function form into a
 * System.Drawing.Color, and writes colours back as hex or rgba() text. ColorCssValue's constructor
 * classifies the raw text and sets the colour, an error message and state flags. Text that starts
 * with a variable or a function such as lighten is marked derived and resolved only in Evaluate,
 * which substitutes variables, reparses the base colour and applies the function through HSL, HSB
 * or alpha helpers. Transparency helpers convert between alpha 0..255 and a transparency
 * percentage 0..100. ColorCssElement wraps one ColorCssValue and delegates equality and evaluation
 * to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Quaretix.InShop.Misc.Drawing;

namespace Quaretix.InShop.Utils.CSSParser
{
  /// <summary>
  /// Which fields matter depends on the constructor path: colorValue for literal colours, and
  /// function, funcArguments and derivedFrom for functions.
  /// </summary>
  public class ColorCssValue : BaseCssValue
  {
    private Color colorValue;
    private bool isInvalid = false;
    /// <summary>
    /// False only for null or empty input; two unset values compare as equal.
    /// </summary>
    private bool isSet = false;
    private bool byName = false;
    private string err;
        private bool isDerivedValue = false;
        private string function;
        private string[] funcArguments;
        private ColorCssValue derivedFrom;

        public bool IsDerivedValue { get => isDerivedValue; private set => isDerivedValue = value; }

        public ColorCssValue DerivedFrom { get { return derivedFrom; } }

    public ColorCssValue(string rawValue): base(rawValue)
    {
      colorValue = Color.Empty;
      if (string.IsNullOrEmpty(rawValue))
      {
        isSet = false;
      }
      else
      {
        isEmpty = false;
        isSet = true;
        string blue = string.Empty;
        string green, red, opacity;
        blue = green = red = opacity = string.Empty;
        bool decimalValues = false;
        if (rawValue.StartsWith("#")) // hexa
        {
          // hexa
          opacity = "1"; // default 1
          // Six digits give full channels. Three digits are expanded by HexToInt repeating each
          // digit, so "#f80" becomes 255, 136, 0.
          string hexaString = rawValue.Substring(1);
          if (hexaString.Length == 6) // rrggbb
          {
            red = hexaString.Substring(0, 2);
            green = hexaString.Substring(2, 2);
            blue = hexaString.Substring(4, 2);
          }
          else if (hexaString.Length == 3) // rgb
          {
            red = hexaString.Substring(0, 1);
            green = hexaString.Substring(1, 1);
            blue = hexaString.Substring(2, 1);
          }
          else
          {
            err = "invalid rgb format";
            isInvalid = true;
            return;
          }
          int hexa_r = HexToInt(red);
          int hexa_g = HexToInt(green);
          int hexa_b = HexToInt(blue);
          // A bad digit sets the error without returning, and colorValue stays Color.Empty; a
          // successful hex parse is always fully opaque.
          if (hexa_r == -1 || hexa_g == -1 || hexa_b == -1)
          {
            err = "invalid rgb hexadecimal numbers";
            isInvalid = true;
          }
          else
          {
            int opacity_hexa = 255;
            colorValue = Color.FromArgb(opacity_hexa, hexa_r, hexa_g, hexa_b);
          }
        }
        else
        {
          if (rawValue.StartsWith("rgb(") && rawValue.EndsWith(")"))
          {
            // rgb()
            opacity = "1"; // default 1
            // Removes "rgb(" and the closing bracket. The comma-separated parts are parsed later,
            // and Int32.TryParse accepts surrounding spaces.
            string subRaw = rawValue.Substring(4, rawValue.Length - 5);
            string[] parts = subRaw.Split(new Char[] { ',' });
            if (parts.Length == 3)
            {
              red = parts[0];
              green = parts[1];
              blue = parts[2];
              decimalValues = true;
            }
            else
            {
              err = "invalid rgb() format";
              isInvalid = true;
              return;
            }
          }
          else if (rawValue.StartsWith("rgba(") && rawValue.EndsWith(")"))
          {
            // rgba()
            string subRaw = rawValue.Substring(5, rawValue.Length - 6);
            string[] parts = subRaw.Split(new Char[] { ',' });
            if (parts.Length == 4)
            {
              red = parts[0];
              green = parts[1];
              blue = parts[2];
              opacity = parts[3];
              decimalValues = true;
            }
            else
            {
              err = "invalid rgba() format";
              isInvalid = true;
              return;
            }
          }

          // parseInt and parseOpacity signal bad or out-of-range values by throwing
          // FormatException, which is caught here and turned into the invalid state. For example,
          // "rgba(255,0,0,0.5)" gives alpha Math.Round(127.5) = 128.
          if (decimalValues) // rgb / rgba
          {
            try
            {
              // decimal values
              int red_int = parseInt(red);
              int green_int = parseInt(green);
              int blue_int = parseInt(blue);
              int opacity_int;
              double opacity_double = parseOpacity(opacity);
              opacity_int = (int)Math.Round(opacity_double * 255);
              colorValue = Color.FromArgb(opacity_int, red_int, green_int, blue_int);
            }
            catch (Exception)
            {
              err = "invalid rgb values";
              isInvalid = true;
            }
          }
          else
          {
            // Derived values keep colorValue as Color.Empty; a plain variable such as "@brand"
            // leaves function empty and is resolved only by Evaluate.
            if (rawValue.StartsWith("@") || isFunction(rawValue))
            {
              isDerivedValue = true;
              if (!rawValue.StartsWith("@") )
              {
                function = parseFunction(rawValue,out derivedFrom,out funcArguments);
                if (string.IsNullOrEmpty(function))
                {
                  isInvalid = true;
                  err = "invalid function format";
                }
              }
            }
            else
            {
              // kontrola, zda jde o jmeno barvy
              colorValue = Color.FromName(rawValue);
              // Color.FromName returns all-zero ARGB for unknown names, so that result is treated
              // as "not a colour". The name "transparent" has ARGB 00ffffff and is accepted.
              if (colorValue.ToArgb() == 0)
              {
                err = "unknown color name or color format";
                isInvalid = true;
                return;
              }
              byName = true;
            }
          }
        }
      }
    }

    /// <summary>
    /// Picks the text form by alpha: opaque colours become "#rrggbb", the named Transparent colour
    /// becomes "transparent", and any other alpha gives rgba(). The == test on Color also compares
    /// names, so an unnamed fully transparent colour takes the rgba() path.
    /// </summary>
    public ColorCssValue(Color color)
    {
      colorValue = color;
      isSet = true;
      if (color.A==255)
        RawValue = getHexaRgb(color);
      else if (color == Color.Transparent)
            RawValue = "transparent";
        else 
        RawValue = getHexaARgb(color);
    }

    /// <summary>
    /// Writes only the RGB channels and drops alpha; each byte goes through IntToHex, e.g. 200
    /// becomes "c8".
    /// </summary>
    public static string getHexaRgb(Color color)
    {
      string colorString = "#";
      colorString += IntToHex(color.R);
      colorString += IntToHex(color.G);
      colorString += IntToHex(color.B);
      return colorString;
    }

        public static string getHexaARgb(Color color)
        {
            int opacity = getTransparency(color);
            return ColorToRGBAString(color, opacity);
        }

        /// <summary>
        /// Turns alpha into a transparency percentage: A 255 gives 0, A 128 gives 100 - round(50.2)
        /// = 50, and A 0 gives 100.
        /// </summary>
        private static int getTransparency(Color color)
        {
            if (color.A == 255) return 0;
            // 255..100
            // 100...x
            // x= 100/255*A
            int alpha = (int)Math.Round(100.0 * color.A / 255.0);
            int result = 100 - alpha;
            return result;
        }

        private static double getOpacity(int transparency)
        {
            return (100.0 -transparency)/100.0;
        }

        /// <summary>
        /// Inverse of getTransparency: transparency 50 gives round(127.5) = 128, and 0 gives 255.
        /// </summary>
        private static int getAlpha(int transparency)
        {
            // 255--100
            //  x---  100-transparency
            // x = 255*(100-transparency)/100
            return (int)Math.Round(255.0 * (100 - transparency) / 100.0);

        }

        /// <summary>
        /// Prints opacity with two decimals and replaces any comma with a dot, so the text stays
        /// CSS under cultures that use a decimal comma. Transparency 50 gives "rgba(r,g,b,0.50)",
        /// which parses back to alpha 128.
        /// </summary>
        private static string ColorToRGBAString(Color c, int transparency)
        {
            double o = getOpacity(transparency);
            string op = string.Format("{0:f2}", o).Replace(",", ".");
            string color = string.Format("rgba({0},{1},{2},{3})", c.R, c.G, c.B, op);
            return color;
        }


    public Boolean IsInvalid
    {
      get { return isInvalid; }
    }

    public Boolean ByName
    {
      get { return byName; }
    }

    public Color Color
    {
      get { return colorValue; }
    }

    public String ErrMessage
    {
      get { return err; }
    }

    /// <summary>
    /// Empty for unset or invalid values; alpha is never part of this text.
    /// </summary>
    public string HexaRGB
    {
      get
      {
        if (isSet && !IsInvalid)
          return getHexaRgb(colorValue);
        return string.Empty;
      }
    }

    public string HexaString { get; set; }


    static char[] hexNumbers = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };

    /// <summary>
    /// Returns -1 for a non-hex digit or for any length other than one or two; letters are matched
    /// after lowercasing.
    /// </summary>
    public static int HexToInt(string value)
    {
      if (value.Length == 1)
      {
        char c = value.ToLower()[0];
        int i = Array.IndexOf(hexNumbers, c);
        if (i == -1)
          return -1;
        int b = i * 16 + i;
        return b;
      }
      else if (value.Length == 2)
      {
        char cLeft = value.ToLower()[0];
        char cRight = value.ToLower()[1];
        int iLeft = Array.IndexOf(hexNumbers, cLeft);
        if (iLeft == -1)
          return -1;
        int iRight = Array.IndexOf(hexNumbers, cRight);
        if (iRight == -1)
          return -1;
        int b = iLeft * 16 + iRight;
        return b;
      }
      return -1;
    }

    /// <summary>
    /// Splits the byte into high and low nibbles and looks each up in hexNumbers, giving two
    /// lowercase digits.
    /// </summary>
    public static string IntToHex(byte value)
    {
      string result = string.Empty;
      byte left = (byte)(value / 16);
      byte right = (byte)(value % 16);
      result += hexNumbers[left];

      result += hexNumbers[right];
      return result;
    }

    public static bool isColor(string value)
    {
      return isColor(value, true, true);
    }

    /// <summary>
    /// Checks syntax only: "#" and rgb()/rgba() shapes pass without their contents being checked,
    /// then variables and function names as allowed, and finally any name Color.FromName knows.
    /// </summary>
    public static Boolean isColor(string value, bool allowFunctions, bool allowVariables)
    {
            if (value.StartsWith("#")) return true;
            if (value.StartsWith("rgb(") && value.EndsWith(")")) return true;
            if (value.StartsWith("rgba(") && value.EndsWith(")")) return true;
            if (allowVariables && isVariable(value))                return true;
            if (allowFunctions && isFunction(value)) return true;
      // zkusit color z dll
      Color c = System.Drawing.Color.FromName(value);
      if (!c.IsEmpty)
      {
        // netuto metodu reflection 
        // - i ke jmenum barev je totiz 
        // vraceni color struktury s hehnotou 0, ikdyz je to neplatna barva
        if ((c.A == 0) && (c.R == 0) && (c.G == 0) && (c.B == 0))
          return false;
        else
          return true;
      }
      return false;
 
    }


    /// <summary>
    /// Percent values are scaled to 0..255, so "50%" becomes channel value 128.
    /// </summary>
    private static int parseInt(String value)
    {
      // Percentages must be integers from 0 to 100; plain numbers must be integers from 0 to 255.
      // Every failure throws FormatException for the constructor to catch.
      if (value.EndsWith("%"))
      {
        String subRaw = value.Substring(0, value.Length - 1);
        int resultInt;
        if (Int32.TryParse(subRaw, out resultInt))
        {
          if (resultInt < 0 || resultInt > 100)
            throw new FormatException("Hodnoty RGB zadávané v procentech musí být celá čísla od 0 do 100");
                    return (int)Math.Round(resultInt * 255d / 100d);
        }
        else throw new FormatException("Hodnota " + value + " není platné celé číslo");
      }
      else
      {
        int resultInt;
        if (Int32.TryParse(value, out resultInt))
        {
          if (resultInt < 0 || resultInt > 255)
            throw new FormatException("Hodnoty RGB zadávané decimálně musí být v rozsahu 0 až 255");
          return resultInt;
        }
        else throw new FormatException("Hodnota " + value + " není platné celé číslo");
      }

    }

        /// <summary>
        /// Returns opacity as 0..1: "50%" gives 0.5, and a plain number is parsed with the
        /// invariant culture, so "0.5" works in any culture. The chosen number styles allow no
        /// sign, so "-0.5" and out-of-range values throw FormatException.
        /// </summary>
        private static double parseOpacity(String value)
        {
            if (value.EndsWith("%"))
            {
                String subRaw = value.Substring(0, value.Length - 1);
                int resultInt;
                if (Int32.TryParse(subRaw, out resultInt))
                {
                    if (resultInt < 0 || resultInt > 100)
                        throw new FormatException("Hodnoty opacity zadávané v procentech musí být celá čísla od 0 do 100");
                    return (double)resultInt / 100;
                }
                else throw new FormatException("Hodnota " + value + " není platné celé číslo");
            }
            else
            {
                double resultValue;
                if (Double.TryParse(value,NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out resultValue))
                {
                    if (resultValue < 0 || resultValue> 1)
                        throw new FormatException("Hodnoty opacity zadávané číselně musí být v rozsahu 0 až 1");
                    return resultValue;
                }
                else throw new FormatException("Hodnota " + value + " není platné číslo v rozsahu 0 až 1");
            }

        }

    public override Boolean Equals(Object obj)
    {
      if (obj is ColorCssValue)
        return EqualsValue(obj as ColorCssValue);
      return false;
    }

    /// <summary>
    /// Hashes the hex text, so channel-equal valid colours share a hash; all unset and invalid
    /// values hash the empty string.
    /// </summary>
    public override int GetHashCode()
    {
      return HexaRGB.GetHashCode();
    }

    /// <summary>
    /// Checks in order: two unset values are equal, set against unset is not, invalid or derived
    /// values compare by raw text, and literal colours compare by channel. For example, "#fff" and
    /// "white" are equal: their Color structs differ in name, but equalColors finds the same ARGB.
    /// </summary>
    public override bool EqualsValue(BaseElement obj)
    {
      ColorCssValue c = obj as ColorCssValue;
      if (c == null)
        return false;

      if ((!isSet && !c.isSet))
        return true;

      if ((isSet != c.isSet))
        return false;

      if (IsInvalid || c.IsInvalid)
        return (RawValue == c.RawValue);

            if (isDerivedValue || c.isDerivedValue)
                return (RawValue == c.RawValue);

            // poslednini pripad - stejne bazove hodnoty i opacity
            return (colorValue == c.colorValue) || equalColors(colorValue, c.colorValue);

    }

    /// <summary>
    /// Compares channel by channel and ignores the name a Color carries, which the == operator does
    /// not.
    /// </summary>
    public static bool equalColors(Color color1, Color color2)
    {
      return ((color1 == color2) || ((color1.A == color2.A) && (color1.R == color2.R) && (color1.G == color2.G) && (color1.B == color2.B)));
    }

    /// <summary>
    /// True when any token of the value passes isColor with functions and variables allowed.
    /// </summary>
    public static bool ContainsColor(string value)
    {
      string[] values = splitLine(value);
      foreach (string item in values)
      {
        if (isColor(item))
          return true;
      }
      return false;
    }

        private static bool isVariable(string rawValue)
        {
            if (string.IsNullOrEmpty(rawValue))
                return false;
            if (rawValue[0] != '@' || rawValue.Length==1)
                return false;
            if (rawValue.IndexOf(' ')>=0 || rawValue.IndexOf('\"') >= 0)
                return false;
            return true;
        }

        private static string[] _funcNames = new string[]
            { "lighten","darken","saturate","desaturate",
                "spin","fadein","fadeout","fade" };

        /// <summary>
        /// Needs a known name directly followed by "("; because the bracket is part of the match,
        /// "fade(" and "fadein(" cannot be confused.
        /// </summary>
        public static bool isFunction(string rawValue)
        {
            if (rawValue.IndexOf('(') == -1)
                return false;

            foreach (string item in _funcNames)
            {
                if (rawValue.StartsWith(item + "("))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The base text comes from the base colour's own Evaluate, or from variable substitution
        /// on the raw text for a plain variable. A function, if any, is then applied to a colour
        /// reparsed from that text.
        /// </summary>
        public override string Evaluate(Dictionary<string, CssVariable> variables)
        {
            if (isDerivedValue)
            {
                string result = derivedFrom != null ? derivedFrom.Evaluate(variables) : ReplaceVariables(RawValue, variables);
                if (!string.IsNullOrEmpty(function))
                {
                    ColorCssValue baseValue = new ColorCssValue(result);
                    result = evalFunction(function, baseValue, funcArguments);
                }
                return result;
            }
            else
            return ReplaceVariables(RawValue, variables);
        }

        public static string parseFunction(string rawValue, out ColorCssValue baseColor, out string[] arguments)
        {
            arguments = null;
            baseColor = null;
            string raw = rawValue;
            int bracketIndex = raw.IndexOf('(');
            string funcName = raw.Substring(0, bracketIndex);

            string parbody = raw.Substring(bracketIndex + 1, raw.Length - bracketIndex - 2);
            string[] parts = splitLine(parbody, new char[] { ',' });
            if (parts.Length > 0)
            {
                string color = parts[0];
                if (parts.Length > 1)
                {
                    arguments = new string[parts.Length - 1];
                    Array.Copy(parts, 1, arguments, 0, arguments.Length);
                }

                baseColor = new ColorCssValue(color);
                return funcName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses only the first argument, read as an integer percentage; an unknown name leaves the
        /// colour unchanged. Fade functions return rgba() text, and the others return hex.
        /// </summary>
        private static string evalFunction(string funcName, ColorCssValue baseValue, string[] arguments)
        {
            System.Drawing.Color b = baseValue.Color;
            System.Drawing.Color c = b;
            int pc = getPercentage(getArg(arguments,0));
            switch (funcName)
            {
                case "lighten":
                    c = lighten(b, pc);
                    break;
                case "darken":
                    c = darken(b, pc);
                    break;

                case "saturate":
                    c = saturate(b, pc);
                    break;
                case "desaturate":
                    c = desaturate(b, pc);
                    break;
                case "spin":
                    c = spin(b, pc);
                    break;
                case "fade":
                    c = fade(b, pc);
                    break;
                case "fadein":
                    c = fadeIn(b, pc);
                    break;
                case "fadeout":
                    c = fadeOut(b, pc);
                    break;
            }

            // fade, fadein and fadeout are written as rgba(), so they keep their alpha; the other
            // functions give opaque hex.
            return funcName.StartsWith("fade") ? getHexaARgb(c) : getHexaRgb(c);

        }

        private static string getArg(string[] arguments,int index)
        {
            if (arguments == null || arguments.Length<(index+1))
                return string.Empty;
            return arguments[index];
        }

        /// <summary>
        /// Strips one trailing "%" and parses an integer. Empty or unparsable text gives 0, because
        /// TryParse sets the result to 0 on failure, so "10%" gives 10 and "0.5" gives 0.
        /// </summary>
        private static int getPercentage(string value)
        {
            if (string.IsNullOrEmpty(value))
                return 0;
            if (value.EndsWith("%"))
            {
                value = value.Substring(0, value.Length - 1);
            }
            int result = 0;
            int.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// Adds the percentage to HSL lightness and clamps the sum to 0..100; a negative percentage
        /// darkens the colour.
        /// </summary>
        private static Color lighten(Color baseColor, int percentage)
        {
            HSLColor c = new HSLColor(baseColor);
            if (c.Lightness + percentage > 100)
                c.Lightness = 100;
            else if (c.Lightness + percentage < 0)
                c.Lightness = 0;
            else
                c.Lightness = c.Lightness + percentage;
            return c.RGB;
        }

        private static Color darken(Color baseColor, int percentage)
        {
            HSLColor c = new HSLColor(baseColor);
            // The upper clamp applies only when the percentage is negative.
            if (c.Lightness - percentage > 100)
                c.Lightness = 100;
            else if (c.Lightness - percentage < 0)
                c.Lightness = 0;
            else
                c.Lightness = c.Lightness - percentage;
            return c.RGB;
        }

        /// <summary>
        /// Works on HSB saturation, clamped to 0..100 in the same way as lighten.
        /// </summary>
        private static Color saturate(Color baseColor, int percentage)
        {
            HSBColor c = new HSBColor(baseColor);
            if (c.Saturation + percentage > 100)
                c.Saturation = 100;
            else if (c.Saturation + percentage < 0)
                c.Saturation = 0;
            else
                c.Saturation = c.Saturation + percentage;
            return c.RGB;
        }

        private static Color desaturate(Color baseColor, int percentage)
        {
            HSBColor c = new HSBColor(baseColor);
            if (c.Saturation - percentage > 100)
                c.Saturation = 100;
            else if (c.Saturation - percentage < 0)
                c.Saturation = 0;
            else
                c.Saturation = c.Saturation - percentage;
            return c.RGB;
        }

        private static Color spin(Color baseColor, int shift)
        {
            HSBColor c = new HSBColor(baseColor);
                // Hue is shifted by the raw argument, with no clamping here.
                c.Hue = c.Hue+shift;
            return c.RGB;
        }

        /// <summary>
        /// The argument is a transparency percentage: fade(c, 0) is opaque and fade(c, 50) gives
        /// alpha 128, with the RGB channels kept.
        /// </summary>
        private static Color fade(Color baseColor, int transparency)
        {
            int alpha = getAlpha(transparency);
            return Color.FromArgb(alpha, baseColor);
        }

        /// <summary>
        /// Raises transparency by the shift and clamps it to 0..100: an opaque base with 20 gives
        /// transparency 20 and alpha round(204) = 204.
        /// </summary>
        private static Color fadeIn(Color baseColor, int transparencyShift)
        {
            int transparency = getTransparency(baseColor);
            transparency += transparencyShift;
            if (transparency < 0)
                transparency = 0;
            else if (transparency > 100)
                transparency = 100;
            int alpha = getAlpha(transparency);
            return Color.FromArgb(alpha, baseColor);
        }

        /// <summary>
        /// Lowers transparency by the shift with the same clamping: alpha 128 (transparency 50)
        /// with 20 gives 30, so alpha is round(178.5) = 178.
        /// </summary>
        private static Color fadeOut(Color baseColor, int transparencyShift)
        {
            int transparency = getTransparency(baseColor);
            transparency -= transparencyShift;
            if (transparency < 0)
                transparency = 0;
            else if (transparency > 100)
                transparency = 100;
            int alpha = getAlpha(transparency);
            return Color.FromArgb(alpha, baseColor);
        }



    }

    /// <summary>
    /// Parses the raw text once into a ColorCssValue; comparison and evaluation both go through it.
    /// </summary>
    public class ColorCssElement : BaseElement
    {
        private ColorCssValue colorValue;

        public ColorCssElement(string rawValue)
        {
            RawValue = rawValue;
            colorValue = new ColorCssValue(rawValue);
        }

        public override bool EqualsValue(BaseElement obj)
        {
            ColorCssElement c = obj as ColorCssElement;
            if (c == null)
                return false;
            if (colorValue.EqualsValue(c.colorValue))
                return true;
            return false;
        }

        public override string Evaluate(Dictionary<string, CssVariable> variables)
        {
            return colorValue.Evaluate(variables);
        }
    }
}
