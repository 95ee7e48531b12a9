/*
 * Parses a CSS border shorthand into width, colour, style and leftover tokens, and splits the
 * width part into four edge sizes. BorderCssElement breaks the raw text into tokens and sorts each
 * one by trying size first, then colour, then style. It passes the collected size tokens to
 * BorderWidthValue, which maps one, two or four sizes onto top, right, bottom and left. Both
 * classes compare parsed parts rather than raw text, so notations such as "0" and "0px" can match.
 * Evaluate rebuilds the text only when the colour comes from a variable or a function.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// Holds the four edge widths of a border as the original strings, so "1px" and "1.0px" stay
    /// distinct unless both are zero.
    /// </summary>
    public class BorderWidthValue : BaseElement
    {
        public BorderWidthValue(string rawValue)
        {
            RawValue = rawValue;
            splitValues(rawValue);
        }

        private string leftSize = string.Empty;

        public string LeftSize { get { return leftSize; } }
        private string topSize = string.Empty;

        public string TopSize { get { return topSize; } }
        private string rightSize = string.Empty;

        public string RightSize { get { return rightSize; } }
        private string bottomSize = string.Empty;

        public string BottomSize { get { return bottomSize; } }

        /// <summary>
        /// Starts true, so an empty or unparsed width still reports a single size; only the two-
        /// and four-token branches can set it to false.
        /// </summary>
        bool _isOneSize = true;

        private void splitValues(string value)
        {
            string[] parts = splitLine(value);
            if (parts.Length == 1)
            {
                // pokud je to pouze jedna velikost pro vse
                string v0 = parts[0];
                if (isOneSize(v0))
                {
                    leftSize = v0;
                    topSize = v0;
                    rightSize = v0;
                    bottomSize = v0;
                    _isOneSize = true;
                }
            }
            else if (parts.Length == 2)
            {
                // pokud je to pouze dve velikosti pro vse
                if (isOneSize(parts[0]) && isOneSize(parts[1]))
                {
                    // For two values, the first is vertical (top and bottom) and the second
                    // horizontal, so "1px 3px" gives top/bottom 1px, left/right 3px and IsOneSize
                    // false.
                    topSize = parts[0];
                    bottomSize = parts[0];

                    rightSize = parts[1];
                    leftSize = parts[1];
                    _isOneSize = topSize == rightSize;
                }
            }
            else if (parts.Length == 4)
            {
                if (isOneSize(parts[0]) && isOneSize(parts[1]) && isOneSize(parts[2]) && isOneSize(parts[3]))
                {
                    // Four values run clockwise from the top. Three tokens match no branch, so all
                    // sizes stay empty.
                    topSize = parts[0];
                    rightSize = parts[1];
                    bottomSize = parts[2];
                    leftSize = parts[3];
                    _isOneSize = topSize == rightSize && topSize == bottomSize && topSize == leftSize;
                }
            }
        }

        public override bool EqualsValue(BaseElement obj)
        {
            BorderWidthValue c = obj as BorderWidthValue;
            if (c == null)
                return false;
            // An edge matches when its strings are equal or both parse as zero, so "0", "0px" and
            // "0%" count as the same edge while "1px" and "1pt" do not.
            if ((((((c.bottomSize == bottomSize) || (IsZero(c.bottomSize) && IsZero(bottomSize))) && ((c.leftSize == leftSize) || (IsZero(c.leftSize) && IsZero(leftSize)))) && ((c.rightSize == rightSize) || (IsZero(c.rightSize) && IsZero(rightSize)))) && ((c.topSize == topSize) || (IsZero(c.topSize) && IsZero(topSize)))))
                return true;
            return false;
        }

        /// <summary>
        /// Accepts a number with a two-letter unit (integer, or decimal in the current culture), an
        /// integer percentage, one of the three width keywords, or a bare integer; null or empty
        /// input is rejected.
        /// </summary>
        public static bool isOneSize(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            if (value.EndsWith("px") || value.EndsWith("pt")
              || value.EndsWith("mm") || value.EndsWith("cm")
              || value.EndsWith("em") || value.EndsWith("in"))
            {
                string valueStr = value.Substring(0, value.Length - 2);
                int valueInt;
                if (Int32.TryParse(valueStr, out valueInt))
                    return true;

                double valueDouble;
                if (Double.TryParse(valueStr, out valueDouble))
                    return true;
            }
            else if (value.EndsWith("%"))
            {
                string valueStr = value.Substring(0, value.Length - 1);
                int valueInt;
                if (Int32.TryParse(valueStr, out valueInt))
                    return true;
            }
            // When the number before a unit fails to parse, control falls through to the keyword
            // test; this is what lets "thin" pass, since it ends in "in" and "th" is not a number.
            string keyword = value;
            if (keyword == "thin" || keyword == "medium" || keyword == "thick")
                return true;

            // zkusit parsovat na cislo = nejaka konkretni velikost (10, 20, 30)
            int result;
            if (Int32.TryParse(keyword, out result))
                return true;
            return false;
        }

        /// <summary>
        /// Uses the same unit rules as isOneSize but tests the parsed number for zero; "0.0em" is
        /// zero through the double parse, while keywords and unparsable text give false.
        /// </summary>
        public static bool IsZero(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            if (value.EndsWith("px") || value.EndsWith("pt")
              || value.EndsWith("mm") || value.EndsWith("cm")
              || value.EndsWith("em") || value.EndsWith("in"))
            {
                string valueStr = value.Substring(0, value.Length - 2);
                int valueInt;
                if (Int32.TryParse(valueStr, out valueInt))
                    return (valueInt==0);

                double valueDouble;
                if (Double.TryParse(valueStr, out valueDouble))
                    return (valueDouble == 0.0);
            }
            else if (value.EndsWith("%"))
            {
                string valueStr = value.Substring(0, value.Length - 1);
                int valueInt;
                if (Int32.TryParse(valueStr, out valueInt))
                    return (valueInt == 0);
            }

            // zkusit parsovat na cislo = nejaka konkretni velikost (10, 20, 30)
            int result;
            if (Int32.TryParse(value, out result))
                return (result == 0);
            return false;
        }

        public bool IsOneSize { get { return _isOneSize; } }
    }

    /// <summary>
    /// Parses a border shorthand such as "1px solid red" into width, colour, style and any
    /// remaining tokens.
    /// </summary>
    public class BorderCssElement :BaseElement
    {
        public BorderCssElement(string rawValue) { RawValue = rawValue; splitValues(rawValue); }

        /// <summary>
        /// The keywords are matched case-insensitively, because isBorderStyle lowercases its input
        /// before the lookup.
        /// </summary>
        private static string[] borderStyles = "solid;dotted;dashed;double;groove;ridge;inset;outset".Split(';');

        public static bool isBorderStyle(string value)
        {
            int index = Array.IndexOf(borderStyles, value.ToLower());
            return (index != -1);
        }

        private void splitValues(string rawValue)
        {
            string[] values = splitLine(rawValue);
            string widthValue = string.Empty;
            bool widthInList = false;
            bool processedOpbsolete = false;
            // Only the first run of consecutive size tokens becomes the width. For "1px 2px solid
            // 3px red", 1px and 2px are taken, solid clears widthInList, 3px is then skipped, and
            // the result is width "1px 2px", style solid and colour red.
            foreach (string item in values)
            {
                // Size is tested before colour and style, so a token that passes isOneSize is
                // never taken as a colour or a style.
                if (BorderWidthValue.isOneSize(item))
                {
                    if (!processedOpbsolete || widthInList)
                    {
                        if (!string.IsNullOrEmpty(widthValue)) widthValue += " ";
                        widthValue += item;
                    }
                    processedOpbsolete = true; // nepokracovat uz dale
                    widthInList = true;
                }
                else
                {
                    widthInList = false;
                    // A later colour or style token replaces an earlier one; unrecognised tokens
                    // are kept in order, separated by spaces.
                    if (ColorCssValue.isColor(item))
                    {
                        borderColor = new ColorCssValue(item);
                    }
                    else if (isBorderStyle(item))
                    {
                        borderStyle = item;
                    }
                    else
                    {
                        // vse ostatni
                        if (!string.IsNullOrEmpty(otherValues)) otherValues += " ";
                        otherValues += item;
                    }
                }
            }
            // Always created, even from an empty string, so borderWidth is never null after
            // construction.
            borderWidth = new BorderWidthValue(widthValue);
        }

        public override bool EqualsValue(BaseElement obj)
        {
            BorderCssElement c = obj as BorderCssElement;
            if (c == null)
                return false;

            // A missing colour equals only another missing colour; when this side has a colour and
            // the other does not, ColorCssValue.EqualsValue returns false for the null argument.
            if (borderColor == null && c.borderColor != null)
            {
                return false;
            }
            if (borderColor != null && !borderColor.EqualsValue(c.borderColor))
                return false;

            if (!borderWidth.EqualsValue(c.borderWidth))
                return false;

            // Style and leftover tokens compare as exact, case-sensitive strings.
            if ((borderStyle == c.borderStyle) && (otherValues == c.otherValues))
                return true;
            return false;
        }

        private BorderWidthValue borderWidth;
        public BorderWidthValue BorderWidth { get { return borderWidth; } }

        private ColorCssValue borderColor;
        public ColorCssValue BorderColor { get { return borderColor; } }

        private string borderStyle = string.Empty;
        public string BorderStyle { get { return borderStyle; } }

        private string otherValues = string.Empty;

        public override string Evaluate(Dictionary<string, CssVariable> variables)
        {
            // A non-derived colour returns the raw text as it is; otherwise the value is rebuilt
            // as width, style, then the evaluated colour.
            if (borderColor != null && borderColor.IsDerivedValue)
            {
                string result = string.Empty;
                string color = borderColor.Evaluate(variables);
                if (borderWidth != null)
                {
                    result = appendValue(result, borderWidth.Evaluate(variables));
                }
                result = appendValue(result, ReplaceVariables(borderStyle, variables));
                result = appendValue(result, color);
                return result;
            }
            else
                return RawValue;

        }
    }
}
