/*
 * Holds one set of watermark options as typed properties and fills them from loosely typed values
 * such as strings, numbers, booleans and colors. SetAttribute picks a property by name, ignoring
 * case, and passes the value through an as* converter; when conversion fails, the converter
 * returns the property's current value, so bad input leaves the setting unchanged. Color strings
 * go through parseColor, which accepts hex, rgb(), rgba() or a color name. The public constructor
 * builds defaults with getDefaults on an instance created without defaults, then copies them in
 * with CopyTo. Attributes and GetAttribute read properties by name through reflection, and
 * getChangedAttributes uses them to compare two instances.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Quaretix.InShop.Modules.Watermarking
{
    /// <summary>
    /// Member names are the exact strings the as* converters accept. Enum.TryParse is called
    /// without ignoreCase, so "Opaque" does not match opaque.
    /// </summary>
    public enum OutlineTransparency
    {
        bytext,
        verytransparent,
        weaktransparent,
        opaque,
        custom
    }
    public enum ShadowStrength
    {
        weak,
        middle,
        strong,
        custom
    }
    public enum OutlineStrength
    {
        thin,
        thinner,
        normal,
        bold,
        bolder,
        custom
    }
    public enum PositionEnum
    {
        center,
        lefttop,
        righttop,
        leftbottom,
        rightbottom,
        leftbottomrighttop
    }
    public enum Effect
    {
        transparency,
        emboss
    }
    /// <summary>
    /// Most properties are plain auto-properties with no validation. Range rules exist only where
    /// parseColor and its helpers enforce them.
    /// </summary>
    public class WatermarkSetting
    {
        public bool Enabled { get; set; }
        public bool UseLogo { get; set; }
        public string LogoFileName { get; set; }
        public string LogoID { get; set; }
        public bool UseText { get; set; }
        public Effect TextEffect { get; set; }
        public Effect LogoEffect { get; set; }
        public PositionEnum TextPosition { get; set; }
        public PositionEnum LogoPosition { get; set; }
        public bool AdjustColorToBackground { get; set; }
        public bool AdjustLogoColorToBackground { get; set; }
        public bool UseDomainNameAsText { get; set; }
        public string Text { get; set; }
        public bool TextAutoSize { get; set; }
        public int TextWidthRel { get; set; }
        public int LogoWidthRel { get; set; }
        public float TextSize { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public string FontFamily { get; set; }
        public int TextRotation { get; set; }
        public bool LogoAutoSize { get; set; }
        public int LogoRotation { get; set; }
        public int LogoWidth { get; set; }
        public int Margin { get; set; }
        public Color TextColor { get; set; }
        public int TextTransparency { get; set; }
        public int LogoTransparency { get; set; }

        public OutlineStrength TextOutlineStrength { get; set; }
        public float TextOutlineWidth { get; set; }
        public bool TextOutlineEnabled { get; set; }
        public Color TextOutlineColor { get; set; }
        public OutlineTransparency TextOutlineTransparency { get; set; }

        public bool DropShadow { get; set; }
        public ShadowStrength DropShadowStrength { get; set; }
        public ShadowStrength TextEmbossStrength { get; set; }
        public ShadowStrength LogoEmbossStrength { get; set; }
        public float DropShadowWidth { get; set; }
        public Color ShadowColor { get; set; }
        public int ShadowTransparency { get; set; }
        public float EmbossWidth { get; set; }

        /// <summary>
        /// Every instance made through this constructor starts from the full getDefaults values,
        /// not from language defaults.
        /// </summary>
        public WatermarkSetting() : this(true)
        {
        }
        /// <summary>
        /// With false, every property keeps its language default: false, 0, null, Color.Empty or
        /// the first enum member. getDefaults needs this path because calling the public
        /// constructor there would call setDefaults, then getDefaults again, and never stop.
        /// </summary>
        internal WatermarkSetting(bool setDefault)
        {
            if (setDefault)
            { setDefaults(); };
        }
        /// <summary>
        /// Combines the two flags into FontStyle bit flags. Bold and Italic together give Bold |
        /// Italic, and neither gives Regular.
        /// </summary>
        public FontStyle getFontStyle()
        {
            if (Bold && Italic)
                return FontStyle.Bold | FontStyle.Italic;
            else if (Bold)
                return FontStyle.Bold;
            else if (Italic)
                return FontStyle.Italic;
            else return FontStyle.Regular;
        }
        /// <summary>
        /// Assigns every stored property of this instance to target, so target ends up with equal
        /// values. Strings and Color values are assigned directly, and target must not be null.
        /// </summary>
        public void CopyTo(WatermarkSetting target)
        {
            target.Enabled = Enabled;
            target.AdjustColorToBackground = AdjustColorToBackground;
            target.AdjustLogoColorToBackground = AdjustLogoColorToBackground;
            target.Bold = Bold;
            target.Margin = Margin;
            target.DropShadow = DropShadow;
            target.DropShadowWidth = DropShadowWidth;
            target.EmbossWidth = EmbossWidth;
            target.TextEmbossStrength = TextEmbossStrength;
            target.LogoEmbossStrength = LogoEmbossStrength;
            target.FontFamily = FontFamily;
            target.Italic = Italic;
            target.LogoAutoSize = LogoAutoSize;
            target.LogoEffect = LogoEffect;
            target.LogoPosition = LogoPosition;
            target.LogoRotation = LogoRotation;
            target.LogoTransparency = LogoTransparency;
            target.LogoWidth = LogoWidth;
            target.LogoWidthRel = LogoWidthRel;
            target.ShadowColor = ShadowColor;
            target.ShadowTransparency = ShadowTransparency;
            target.DropShadowStrength = DropShadowStrength;

            target.Text = Text;
            target.TextAutoSize = TextAutoSize;
            target.TextColor = TextColor;
            target.TextEffect = TextEffect;
            target.TextOutlineEnabled = TextOutlineEnabled;
            target.TextOutlineColor = TextOutlineColor;
            target.TextOutlineStrength = TextOutlineStrength;
            target.TextOutlineTransparency = TextOutlineTransparency;
            target.TextOutlineWidth = TextOutlineWidth;
            target.TextPosition = TextPosition;
            target.TextRotation = TextRotation;
            target.TextSize = TextSize;
            target.TextWidthRel = TextWidthRel;
            target.TextTransparency = TextTransparency;
            target.UseDomainNameAsText = UseDomainNameAsText;
            target.UseLogo = UseLogo;
            target.LogoFileName = LogoFileName;
            target.LogoID = LogoID;
            target.UseText = UseText;
        }


        /// <summary>
        /// Accepts a real bool, the text "1" or "0", or anything whose ToString parses with
        /// bool.TryParse, which ignores case. For example, "TRUE" gives true, "yes" gives defValue,
        /// and null gives defValue.
        /// </summary>
        private bool asBool(object value, bool defValue)
        {
            if (value == null)
                return defValue;
            if (value is bool)
                return (bool)value;
            string rawVal = value.ToString();

            if (rawVal == "1")
                return true;
            else if (rawVal == "0")
                return false;
            else
            {
                bool retVal;
                if (bool.TryParse(rawVal, out retVal))
                    return retVal;
                return defValue;
            }
        }
        /// <summary>
        /// A boxed int is returned as is. Any other type goes through ToString and int.TryParse
        /// with the current culture. So "12.5", or a long beyond the int range, falls back to
        /// defValue.
        /// </summary>
        private int asInteger(object value, int defValue)
        {
            if (value == null)
                return defValue;
            if (value is int)
                return (int)value;
            int retVal;
            if (int.TryParse(value.ToString(), out retVal))
                return retVal;
            return defValue;
        }
        /// <summary>
        /// A boxed Color passes straight through. Null or an empty string keeps defValue, and any
        /// other text goes to parseColor, which also returns defValue when it cannot read the text.
        /// </summary>
        private Color asColor(object value, Color defValue)
        {
            if (value == null)
                return defValue;
            if (value is Color)
                return (Color)value;
            string rawVal = value.ToString();
            if (rawVal == string.Empty)
                return defValue;
            return parseColor(rawVal, defValue);
        }

        private static Color parseColor1(string value, Color defValue)
        {
            if (value == "transparent")
                return Color.Transparent;

            string val = value;

            try
            {
                if (val.StartsWith("#"))
                {
                    string sR = val.Substring(0, 2);
                    string sG = val.Substring(2, 2);
                    string sB = val.Substring(4, 2);
                    int R = HexToInt(sR);
                    int G = HexToInt(sG);
                    int B = HexToInt(sB);
                    return Color.FromArgb(255, R, G, B);
                }
                return defValue;
            }
            catch
            {
                return defValue;
            }
        }

        /// <summary>
        /// Reads one rgb() channel. A value ending in "%" must be 0..100 and is scaled to 0..255.
        /// Any other value must be 0..255. Bad input throws FormatException, which the caller
        /// catches.
        /// </summary>
        private static int parseInt(string value)
        {
            if (value.EndsWith("%"))
            {
                // The "%" is stripped before parsing, so "50%" gives 50 and then 50 * 255 / 100 =
                // 127.5. Math.Round rounds halves to the even neighbour, so the result is 128.
                string rp = value.Substring(0, value.Length - 1);
                int percent;
                if (int.TryParse(rp, out percent))
                {
                    if (percent < 0 || percent > 100)
                        throw new FormatException("Hodnoty RGB zadávané v procentech musí být celá čísla od 0 do 100");
                    return (int)Math.Round(percent * 255d / 100d);
                }
                else
                    throw new FormatException("Hodnota " + value + " není platné celé číslo");
            }
            else
            {
                int retValue;
                // int.TryParse with the default integer style allows surrounding spaces and a
                // sign. So " 20" from "rgb(255, 20, 20)" parses, while "-5" parses but then fails
                // the range check.
                if (int.TryParse(value, out retValue))
                {
                    if (retValue < 0 || retValue > 255)
                        throw new FormatException("Hodnoty RGB zadávané decimálně musí být v rozsahu 0 až 255");
                }
                else
                    throw new FormatException("Hodnota " + value + " není platné celé číslo");
                return retValue;
            }
        }

        /// <summary>
        /// Gives alpha as a fraction from 0 to 1. "50%" gives 0.5 and "0.25" gives 0.25.
        /// Out-of-range or unreadable input throws FormatException, which parseColor catches.
        /// </summary>
        private static double parseOpacity(string value)
        {
            if (value.EndsWith("%"))
            {
                string rp = value.Substring(0, value.Length - 1);
                int percent;
                if (int.TryParse(rp, out percent))
                {
                    if (percent < 0 || percent > 100)
                        throw new FormatException("Hodnoty opacity zadávané v procentech musí být celá čísla od 0 do 100");
                    return percent / 100d;
                }
                else
                    throw new FormatException("Hodnota " + value + " není platné celé číslo");
            }
            else
            {
                double retValue;
                // The invariant culture fixes the decimal separator as a dot whatever the thread
                // culture. The allowed styles include no sign or exponent, so "-0.5" and "1e-1"
                // fail to parse and throw.
                if (double.TryParse(value, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out retValue))
                {
                    if (retValue < 0 || retValue > 1)
                        throw new FormatException("Hodnoty opacity zadávané číselně musí být v rozsahu 0 až 1");
                }
                else
                    throw new FormatException("Hodnota " + value + " není platné číslo v rozsahu 0 až 1");
                return retValue;
            }
        }

        //rgb(A,B,C); values can be in percents
        //rgba(A,B,C,D) - D opacity
        // spaces are ingored
        //exaple #FF0000, rgb(255,20,20), gray, etc.

        private static Color parseColor(string rawValue, Color defValue)
        {
            // Checks the forms in a fixed order: "#" hex, then "rgb(", then "rgba(", then a color
            // name. Text is not trimmed first, so a leading space or "RGB(" skips the function
            // forms and ends up in the name lookup.
            string err = string.Empty;
            Color retValue = defValue;
            if (string.IsNullOrEmpty(rawValue))
            {
                return defValue;
            }
            bool pNotation = false;
            string aR = string.Empty;
            string aG = string.Empty;
            string aB = string.Empty;
            string aA = string.Empty;
            // Hex forms: 8 digits are AARRGGBB, so "#80FF0000" gives A=128, R=255, G=0, B=0. 6
            // digits are RRGGBB with A=255. 3 digits take one digit per channel, doubled. Any other length
            // returns the default.
            if (rawValue.StartsWith("#"))
            {
                aA = "1";
                int a = 255;
                string chans = rawValue.Substring(1);
                if (chans.Length == 8)
                {
                    aA = chans.Substring(0, 2);
                    aR = chans.Substring(2, 2);
                    aG = chans.Substring(4, 2);
                    aB = chans.Substring(6, 2);
                    a = HexToInt(aA);
                }
                else if (chans.Length == 6)
                {
                    aR = chans.Substring(0, 2);
                    aG = chans.Substring(2, 2);
                    aB = chans.Substring(4, 2);
                }
                else if (chans.Length == 3)
                {
                    // Each single digit is doubled into a two-digit channel, so "#f0a" gives "ff",
                    // "00" and "aa", which is R=255, G=0, B=170.
                    aR = new string(chans[0], 2);
                    aG = new string(chans[1], 2);
                    aB = new string(chans[2], 2);
                }
                else
                {
                    err = "invalid rgb format";
                    return defValue;
                }

                int hR = HexToInt(aR);
                int hG = HexToInt(aG);
                int hB = HexToInt(aB);

                // AllowHexSpecifier accepts no sign, so a readable two-digit channel is always 0
                // to 255. A -1 here can only mean HexToInt failed, as with "#zz0000".
                if (a == -1 || hR == -1 || hG == -1 || hB == -1)
                {
                    err = "invalid rgb hexadecimal numbers";
                    return defValue;
                }

                retValue = Color.FromArgb(a, hR, hG, hB);
                return retValue;
            }
            else if (rawValue.StartsWith("rgb(") && rawValue.EndsWith(")"))
            {
                // rgb() has no alpha value, so "1" is fed to parseOpacity below. It becomes
                // opacity 1.0 and A = 255.
                aA = "1";
                // Cuts off the four-character "rgb(" prefix and the closing ")". "rgb(255,20,20)"
                // is 14 characters, so Substring(4, 9) gives "255,20,20".
                string sub = rawValue.Substring(4, rawValue.Length - 5);
                string[] vals = sub.Split(',');
                if (vals.Length == 3)
                {
                    aR = vals[0];
                    aG = vals[1];
                    aB = vals[2];
                    pNotation = true;
                }
                else
                {
                    err = "invalid rgb() format";
                    return defValue;
                }
            }
            else if (rawValue.StartsWith("rgba(") && rawValue.EndsWith(")"))
            {
                // Same cut as for rgb(), with a five-character prefix. "rgba(255,0,0,0.5)" gives
                // "255,0,0,0.5", which splits into four parts.
                string sub = rawValue.Substring(5, rawValue.Length - 6);
                string[] vals = sub.Split(',');
                if (vals.Length == 4)
                {
                    aR = vals[0];
                    aG = vals[1];
                    aB = vals[2];
                    aA = vals[3];
                    pNotation = true;
                }
                else
                {
                    err = "invalid rgba() format";
                    return defValue;
                }
            }

            // pNotation is set only when an rgb()/rgba() body split into the expected number of
            // parts. Any text that matched neither prefix falls through to the color-name lookup
            // below.
            if (pNotation)
            {
                try
                {
                    int R = parseInt(aR);
                    int G = parseInt(aG);
                    int B = parseInt(aB);
                    int A;
                    // Opacity is scaled to a byte and rounded to even: 0.5 * 255 = 127.5 gives A =
                    // 128, and "100%" gives 1.0 and A = 255.
                    double opa = parseOpacity(aA);
                    A = (int)Math.Round(opa * 255d);
                    retValue = Color.FromArgb(A, R, G, B);
                }
                catch (Exception)
                {
                    err = "invalid rgb values";
                    return defValue;
                }
                return retValue;
            }

            //mame variantu color name
            retValue = Color.FromName(rawValue);

            // Color.FromName returns a color whose ARGB value is 0 when the name is unknown, so 0
            // is the failure signal here. "gray" resolves to a known color, while "grey2" returns
            // defValue.
            if (retValue.ToArgb() == 0)
            {
                //neplatny nazev
                err = "unknown color name or color format";
                return defValue;
            }
            return retValue;
        }

        /// <summary>
        /// Lowercase digits indexed by nibble value 0 to 15, so IntToHex and the two formatters
        /// always emit lowercase hex.
        /// </summary>
        static char[] hexNumbers = new char[] {'0', '1', '2', '3', '4', '5', '6', '7',
            '8', '9', 'a','b', 'c', 'd', 'e', 'f' };

        /// <summary>
        /// Splits the byte into its high and low nibble. For example, 200 / 16 = 12 gives 'c' and
        /// 200 % 16 = 8 gives '8', which makes "c8".
        /// </summary>
        private static string IntToHex(byte value)
        {
            string retVal = string.Empty;

            byte l = (byte)(value / 16);
            byte r = (byte)(value % 16);
            retVal += hexNumbers[l];
            retVal += hexNumbers[r];
            return retVal;
        }

        /// <summary>
        /// Drops the alpha channel, giving "#rrggbb", the six-digit form parseColor reads back with
        /// A = 255.
        /// </summary>
        private static string getHexaRgb(Color color)
        {
            string retVal = "#";
            retVal += IntToHex(color.R);
            retVal += IntToHex(color.G);
            retVal += IntToHex(color.B);
            return retVal;
        }
        /// <summary>
        /// Puts alpha first, giving the eight-digit AARRGGBB form that parseColor reads. A red at A
        /// = 128 becomes "#80ff0000".
        /// </summary>
        public static string getHexaARgb(Color color)
        {
            string retVal = "#";
            retVal += IntToHex(color.A);
            retVal += IntToHex(color.R);
            retVal += IntToHex(color.G);
            retVal += IntToHex(color.B);
            return retVal;
        }

        /// <summary>
        /// Color.Empty maps to an empty string, which asColor turns back into its default. Fully
        /// opaque colors drop alpha and all others keep it, so parseColor can read both results.
        /// </summary>
        private static string colorToString(Color value)
        {
            if (value.Equals(Color.Empty))
                return string.Empty;

            if (value.Equals(Color.Transparent))
                return "transparent";

            if (value.A == 255)
                return getHexaRgb(value);
            else return getHexaARgb(value);
        }

        /// <summary>
        /// Reads the text as hexadecimal with no prefix. "FF" gives 255, while "0x1F" or "g0" give
        /// -1, which callers treat as invalid.
        /// </summary>
        private static int HexToInt(string value)
        {
            int retVal;
            if (int.TryParse(value, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out retVal))
                return retVal;
            return -1;
        }
        /// <summary>
        /// Shorthand that falls back to 0 when the value cannot be read.
        /// </summary>
        private float asFloat(object value)
        {
            return asFloat(value, 0);
        }
        /// <summary>
        /// Boxed float and double are cast directly. Anything else, including a boxed int, goes
        /// through ToString and float.TryParse with the current culture, so the decimal separator
        /// in text such as "2.5" follows that culture.
        /// </summary>
        private float asFloat(object value, float defValue)
        {
            if (value == null)
                return defValue;
            if (value is float)
            {
                return (float)value;
            }
            else if (value is double)
                return (float)(double)value;
            string val = value.ToString();
            float retVal = defValue;
            if (float.TryParse(val, out retVal))
                return retVal;
            return defValue;
        }
        private string asString(object value)
        {
            return asString(value, null);
        }
        /// <summary>
        /// Null, or a value whose ToString is empty, yields defValue. So SetAttribute("TEXT", "")
        /// keeps the old Text instead of clearing it.
        /// </summary>
        private string asString(object value, string defValue)
        {
            if (value == null)
                return defValue;
            if (string.IsNullOrEmpty(value.ToString()))
                return defValue;
            return value.ToString();
        }
        /// <summary>
        /// The five enum converters share one pattern. Empty input or text Enum.TryParse cannot
        /// read keeps defValue. Enum.TryParse also accepts numeric text, so "1" gives emboss, and a
        /// number such as "7" gives a value that is not a named member.
        /// </summary>
        private Effect asEffect(object value, Effect defValue)
        {
            string val = asString(value);
            if (string.IsNullOrEmpty(val))
                return defValue;

            Effect retVal = defValue;
            if (Enum.TryParse<Effect>(val, out retVal))
                return retVal;

            return defValue;
        }
        private OutlineTransparency asOutlineTransparency(object value, OutlineTransparency defValue)
        {
            string val = asString(value);
            if (string.IsNullOrEmpty(val))
                return defValue;

            OutlineTransparency retVal = defValue;
            if (Enum.TryParse<OutlineTransparency>(val, out retVal))
                return retVal;

            return defValue;
        }
        private OutlineStrength asOutlineStrength(object value, OutlineStrength defValue)
        {
            string val = asString(value);
            if (string.IsNullOrEmpty(val))
                return defValue;

            OutlineStrength retVal = defValue;
            if (Enum.TryParse<OutlineStrength>(val, out retVal))
                return retVal;

            return defValue;
        }
        private ShadowStrength asShadowStrength(object value, ShadowStrength defValue)
        {
            string val = asString(value);
            if (string.IsNullOrEmpty(val))
                return defValue;

            ShadowStrength retVal = defValue;
            if (Enum.TryParse<ShadowStrength>(val, out retVal))
                return retVal;

            return defValue;
        }
        private PositionEnum asPosition(object value, PositionEnum defValue)
        {
            string val = asString(value);
            if (string.IsNullOrEmpty(val))
                return defValue;

            PositionEnum retVal = defValue;
            if (Enum.TryParse<PositionEnum>(val, out retVal))
                return retVal;

            return defValue;
        }

        /// <summary>
        /// DropShadowStrength, TextEmbossStrength, LogoEmbossStrength, LogoFileName and LogoID are
        /// not assigned here. They keep the first enum member (weak) or null from the non-default
        /// constructor.
        /// </summary>
        public static WatermarkSetting getDefaults()
        {
            // Passing false keeps this constructor from calling setDefaults, which would call back
            // into getDefaults.
            WatermarkSetting result = new WatermarkSetting(false);

            result.AdjustColorToBackground = true;
            result.AdjustLogoColorToBackground = true;
            result.Bold = true;
            result.DropShadow = false;
            result.DropShadowWidth = 2f;
            result.EmbossWidth = 1.5f;
            result.Enabled = true;
            result.FontFamily = "Arial";
            result.Italic = false;
            result.LogoAutoSize = false;
            result.LogoEffect = Effect.transparency;
            result.LogoPosition = PositionEnum.rightbottom;
            result.LogoRotation = 0;
            result.LogoTransparency = 0;
            result.LogoWidthRel = 20;
            result.LogoWidth = -1;
            result.Margin = 10;
            result.ShadowColor = Color.Black;
            result.ShadowTransparency = 50;
            result.Text = string.Empty;
            result.TextAutoSize = true;
            result.TextColor = Color.White;
            result.TextEffect = Effect.emboss;
            result.TextOutlineColor = Color.WhiteSmoke;
            result.TextOutlineTransparency = OutlineTransparency.opaque;
            result.TextOutlineStrength = OutlineStrength.normal;
            result.TextOutlineEnabled = false;
            result.TextOutlineWidth = 0.5f;
            result.TextPosition = PositionEnum.leftbottomrighttop;
            result.TextRotation = 0;
            result.TextSize = 24f;
            result.TextTransparency = 50;
            result.TextWidthRel = 80;
            result.UseDomainNameAsText = true;
            result.UseLogo = false;
            result.UseText = true;

            result.TextTransparency = 50;
            result.LogoTransparency = 0;
            result.LogoWidthRel = 20;
            result.UseDomainNameAsText = true;
            result.UseLogo = false;

            result.ShadowColor = Color.Black;
            result.TextOutlineWidth = 0.5f;
            result.TextAutoSize = true;
            result.EmbossWidth = 1.5f;
            result.TextWidthRel = 80;
            result.TextRotation = 0;
            result.TextEffect = Effect.emboss;
            result.TextPosition = PositionEnum.leftbottomrighttop;
            result.TextSize = 24f;

            return result;
        }

        /// <summary>
        /// Builds a fresh default instance and copies it over this one, overwriting every stored
        /// property, including any values set earlier.
        /// </summary>
        public void setDefaults()
        {
            WatermarkSetting temp = getDefaults();
            temp.CopyTo(this);
        }
        /// <summary>
        /// Changes only the listed properties and leaves the rest as they are, so the result
        /// depends on the instance's state beforehand. Call setDefaults first for a full baseline.
        /// </summary>
        public void setDefaultsSmall()
        {
            WatermarkSetting w = this;
            w.Enabled = false;
            w.TextEffect = Effect.transparency;
            w.DropShadow = false;
            w.TextPosition = PositionEnum.rightbottom;
            w.TextRotation = 15;
            w.TextColor = Color.Silver;
        }
        /// <summary>
        /// Like setDefaultsSmall, this overlays only the listed properties and leaves every other
        /// value untouched.
        /// </summary>
        public void setDefaultsThumb()
        {
            WatermarkSetting w = this;
            w.LogoAutoSize = true;
            w.LogoWidthRel = 20;
            w.UseLogo = false;
            w.TextEffect = Effect.transparency;
            w.DropShadow = false;
            w.TextPosition = PositionEnum.rightbottom;
            w.TextRotation = 15;
        }

        /// <summary>
        /// Unknown names match no case and are ignored without error. For a known name, a value
        /// that cannot be converted leaves the property unchanged, because each converter gets the
        /// current value as its fallback.
        /// </summary>
        public void SetAttribute(string name, object value)
        {
            // Upper-casing the name makes matching ignore case, so "textColor" and "TEXTCOLOR"
            // reach the same case. A null name throws NullReferenceException here.
            switch (name.ToUpper())
            {
                case "ENABLED":
                    Enabled = asBool(value, Enabled);
                    break;
                case "ADJUSTCOLORTOBACKGROUND":
                    AdjustColorToBackground = asBool(value, AdjustColorToBackground);
                    break;
                case "ADJUSTLOGOCOLORTOBACKGROUND":
                    AdjustLogoColorToBackground = asBool(value, AdjustLogoColorToBackground);
                    break;
                case "BOLD":
                    Bold = asBool(value, Bold);
                    break;
                case "MARGIN":
                    Margin = asInteger(value, Margin);
                    break;
                case "DROPSHADOW":
                    DropShadow = asBool(value, DropShadow);
                    break;
                case "DROPSHADOWWIDTH":
                    DropShadowWidth = asFloat(value, DropShadowWidth);
                    break;
                case "EMBOSSWIDTH":
                    EmbossWidth = asFloat(value, EmbossWidth);
                    break;
                case "FONTFAMILY":
                    FontFamily = asString(value, FontFamily);
                    break;
                case "ITALIC":
                    Italic = asBool(value, Italic);
                    break;
                case "LOGOAUTOSIZE":
                    LogoAutoSize = asBool(value, LogoAutoSize);
                    break;
                case "LOGOEFFECT":
                    LogoEffect = asEffect(value, LogoEffect);
                    break;
                case "LOGOPOSITION":
                    LogoPosition = asPosition(value, LogoPosition);
                    break;
                case "LOGOROTATION":
                    LogoRotation = asInteger(value, LogoRotation);
                    break;
                case "LOGOTRANSPARENCY":
                    LogoTransparency = asInteger(value, LogoTransparency);
                    break;
                case "LOGOWIDTH":
                    LogoWidth = asInteger(value, LogoWidth);
                    break;
                case "LOGOWIDTHREL":
                    LogoWidthRel = asInteger(value, LogoWidthRel);
                    break;
                case "SHADOWCOLOR":
                    ShadowColor = asColor(value, ShadowColor);
                    break;
                case "SHADOWTRANSPARENCY":
                    ShadowTransparency = asInteger(value, ShadowTransparency);
                    break;
                case "DROPSHADOWSTRENGTH":
                    DropShadowStrength = asShadowStrength(value, DropShadowStrength);
                    break;
                case "TEXTEMBOSSSTRENGTH":
                    TextEmbossStrength = asShadowStrength(value, TextEmbossStrength);
                    break;
                case "LOGOEMBOSSSTRENGTH":
                    LogoEmbossStrength = asShadowStrength(value, LogoEmbossStrength);
                    break;
                case "TEXT":
                    Text = asString(value, Text);
                    break;
                case "TEXTAUTOSIZE":
                    TextAutoSize = asBool(value, TextAutoSize);
                    break;
                case "TEXTCOLOR":
                    TextColor = asColor(value, TextColor);
                    break;
                case "TEXTEFFECT":
                    TextEffect = asEffect(value, TextEffect);
                    break;
                case "TEXTOUTLINEENABLED":
                    TextOutlineEnabled = asBool(value, TextOutlineEnabled);
                    break;
                case "TEXTOUTLINECOLOR":
                    TextOutlineColor = asColor(value, TextOutlineColor);
                    break;
                case "TEXTOUTLINETRANSPARENCY":
                    TextOutlineTransparency = asOutlineTransparency(value, TextOutlineTransparency);
                    break;
                case "TEXTOUTLINESTRENGTH":
                    TextOutlineStrength = asOutlineStrength(value, TextOutlineStrength);
                    break;
                case "TEXTOUTLINEWIDTH":
                    TextOutlineWidth = asFloat(value, TextOutlineWidth);
                    break;
                case "TEXTPOSITION":
                    TextPosition = asPosition(value, TextPosition);
                    break;
                case "TEXTROTATION":
                    TextRotation = asInteger(value, TextRotation);
                    break;
                case "TEXTSIZE":
                    TextSize = asFloat(value, TextSize);
                    break;
                case "TEXTWIDTHREL":
                    TextWidthRel = asInteger(value, TextWidthRel);
                    break;
                case "TEXTTRANSPARENCY":
                    TextTransparency = asInteger(value, TextTransparency);
                    break;
                case "USEDOMAINNAMEASTEXT":
                    UseDomainNameAsText = asBool(value, UseDomainNameAsText);
                    break;
                case "USELOGO":
                    UseLogo = asBool(value, UseLogo);
                    break;
                case "LOGOFILENAME":
                    LogoFileName = asString(value, LogoFileName);
                    break;
                case "LOGOID":
                    LogoID = asString(value, LogoID);
                    break;
                case "USETEXT":
                    UseText = asBool(value, UseText);
                    break;
            }
        }

        /// <summary>
        /// Lists the names of all public properties of the runtime type, so a subclass adds its
        /// own. Reflection does not guarantee the order of the list.
        /// </summary>
        private string[] getAttributes()
        {
            List<string> sp = new List<string>();
            //Ziskam propertaky
            var props = GetType().GetProperties();
            foreach (var item in props)
            {
                // Attributes is skipped because it is not a setting. Each read builds a new array,
                // so comparing it by Equals in getChangedAttributes would always report a change.
                if (item.Name != "Attributes") sp.Add(item.Name);
            }
            return sp.ToArray();
        }

        public string[] Attributes
        {
            get { return getAttributes(); }
        }

        /// <summary>
        /// Unlike SetAttribute, GetProperty matches the name with case, so "textcolor" is not found
        /// and MissingFieldException is thrown.
        /// </summary>
        public object GetAttribute(string name)
        {
            var pi = GetType().GetProperty(name);

            if (pi != null)
            {
                var value = pi.GetValue(this, null);
                return value;
            }

            throw new System.MissingFieldException(string.Format("Property {0} is invalid", name));
        }
        /// <summary>
        /// Null and the empty string count as equal to each other and to themselves. Either of them
        /// against a non-empty value counts as different. Everything else is compared with Equals.
        /// </summary>
        private static bool equalsValue(object value1, object value2)
        {
            if (value1 == null && value2 == null)
                return true;
            if ((value1 == null && value2 is string && (value2.ToString() == string.Empty))
                || (value2 == null && value1 is string && (value1.ToString()) == string.Empty)
                || (value1 != null && value1 is string && value1.ToString() == string.Empty
                    && value2 != null && value2 is string && value2.ToString() == string.Empty))
                return true;
            if (value1 == null || (value1 is string && (value1.ToString() == string.Empty))
                || value2 == null || (value2 is string && (value2.ToString() == string.Empty)))
                return false;
            // Boxed values compare by type and value, so an int 5 does not equal a float 5.
            // Color.Equals also compares whether a color is named, so Color.White differs from an
            // unnamed color with the same ARGB.
            if (value1.Equals(value2))
                return true;
            return false;
        }

        /// <summary>
        /// Returns the name of each property whose value differs between source and this instance.
        /// A null source gives an empty array, and the names come back in the same order
        /// source.Attributes lists them.
        /// </summary>
        public string[] getChangedAttributes(WatermarkSetting source)
        {
            List<string> sp = new List<string>();

            if (source != null)
            {
                foreach (var item in source.Attributes)
                {
                    object a = source.GetAttribute(item);
                    object b = this.GetAttribute(item);

                    if (!equalsValue(a, b))
                    {
                        sp.Add(item);
                    }
                }
            }

            return sp.ToArray();
        }
    }
}
