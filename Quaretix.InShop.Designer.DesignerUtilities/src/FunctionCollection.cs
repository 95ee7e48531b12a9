/*
 * Sorts a BasicCollection by one property and converts colors between RGB and two hue-based models
 * for recoloring. BasicCollectionSorter returns a sorted list of indexes and leaves the collection
 * as it is; BasicCollectionSortComparer reads property values for it. HSBColor and HSLColor each
 * keep public R, G, B fields alongside a private hue (degrees) and saturation and brightness or
 * lightness (percent). Setting a hue-model property recomputes RGB, and building from a Color
 * computes the hue model. Their recoloring helpers move a palette when a main color changes: they
 * shift hues near the old main color and remap colors that lie on a gradient between two main
 * colors.
 */
namespace Quaretix.InShop.Designer.DesignerUtilities
{
    using System.Drawing;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Forms;
    using System;
    using LayoutModule;
    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.Designer.Localization;
    using static Quaretix.InShop.Modules.InShopControl;
    using static Quaretix.InShop.Modules.InShopControl.EditorConstants;

    public static class BasicCollectionSorter
    {
        /// <summary>
        /// Returns index positions in sorted order rather than reordering the collection; a caller
        /// reads collection[result[n]] to get the n-th item. An empty collection gives an empty
        /// list.
        /// </summary>
        public static List<int> SortCollection(BasicCollection collection, string propertyName, SortMode sortMode)
        {
            // Starts from the identity order 0..Count-1, so each index appears exactly once before
            // sorting.
            List<int> result = new List<int>(collection.Count);

            for (int i = 0; i <= collection.Count - 1; i++)
                result.Add(i);

            BasicCollectionSortComparer comparer = new BasicCollectionSortComparer(collection, propertyName);
            // List.Sort is not stable, so items with equal property values keep no guaranteed
            // relative order.
            result.Sort(comparer);

            // Descending is the ascending result read backwards, e.g. ascending [2,0,1] becomes
            // [1,2,0].
            if (sortMode == SortMode.Descending)
            {
                List<int> result2 = new List<int>(result.Count);
                for (int i = result.Count - 1; i >= 0; i--)
                    result2.Add(result[i]);
                return result2;
            }
            else
                return result;
        }
    }

    /// <summary>
    /// Compares two indexes of the collection by the named property's values, so a list of ints can
    /// be sorted by item contents.
    /// </summary>
    public class BasicCollectionSortComparer : IComparer<int>
    {
        BasicCollection basicCollection;
        string propertyName;

        public BasicCollectionSortComparer(BasicCollection basicCollection, string propertyName)
        {
            this.basicCollection = basicCollection;
            this.propertyName = propertyName;
        }

        public int Compare(int x, int y)
        {
            // Values are fetched again on every comparison and not cached, so GetValue runs about
            // twice per comparison made by the sort.
            object valueX = basicCollection[x].GetValue(propertyName);
            object valueY = basicCollection[y].GetValue(propertyName);

            // The type of the first value picks the rule: int and short by subtraction, double by
            // CompareTo, anything else by string.Compare of ToString. For ints 3 and 10 the result
            // is -7, so 3 sorts first, whereas as strings "10" would precede "3".
            if (valueX is int)
                return ((int)valueX) - ((int)valueY);
            else if (valueX is short)
                return ((short)valueX) - ((short)valueY);
            else if (valueX is double)
                return ((double)valueX).CompareTo((double)valueY);
            else
                return string.Compare(valueX.ToString(), valueY.ToString());
        }
    }

    public class HSBColor
    {
        /// <summary>
        /// Hue is in degrees 0..360 and saturation and brightness in percent 0..100; recalcRGB
        /// divides them by 360 and 100.
        /// </summary>
        private double _h = 0;
        private double _s = 0;
        private double _b;

        /// <summary>
        /// The setter wraps only once, so -30 becomes 330 and 400 becomes 40; every hue setter call
        /// also rebuilds R, G and B.
        /// </summary>
        public double Hue { get { return _h; } set { _h = value; if (_h < 0) _h += 360; if (_h > 360) _h -= 360; recalcRGB(); } }
        /// <summary>
        /// Saturation and Brightness are not limited to 0..100; recalcRGB clamps the resulting
        /// channels instead.
        /// </summary>
        public double Saturation { get { return _s; } set { _s = value; recalcRGB(); } }
        public double Brightness { get { return _b; } set { _b = value; recalcRGB(); } }

        /// <summary>
        /// Public channel fields; assigning them directly leaves the hue, saturation and brightness
        /// stale until recalcHSB runs, which is why changeMainGradientColor calls it after writing
        /// them.
        /// </summary>
        public int R;
        public int G;
        public int B;

        /// <summary>
        /// Alpha is copied in and out but never changed by any color calculation here.
        /// </summary>
        public int A = 255;

        /// <summary>
        /// Takes the channels and alpha from the Color and derives hue, saturation and brightness
        /// from them.
        /// </summary>
        public HSBColor(Color rgb)
        {
            R = rgb.R;
            G = rgb.G;
            B = rgb.B;
            A = rgb.A;
            recalcHSB();
        }

        /// <summary>
        /// Copies the hue-model values and rebuilds RGB from them, so the copy's channels come from
        /// the conversion rather than from the source's fields.
        /// </summary>
        public HSBColor(HSBColor hsb)
        {
            _h = hsb._h;
            _s = hsb._s;
            _b = hsb._b;
            recalcRGB();
            A = hsb.A;
        }

        /// <summary>
        /// Moves brightness a given percentage of the way toward white (positive level) or black
        /// (negative level). With brightness 40 and level 50: orig 0.4, increase 0.6*50/100 = 0.3,
        /// result 70; with level -50 the change is 0.4*-50/100 = -0.2, result 20. Level 0 takes the
        /// second branch and changes nothing.
        /// </summary>
        public static Color adjustBrightness(Color color, int level)
        {
            HSBColor hsb = new HSBColor(color);

            double orig = hsb.Brightness / 100;
            double result = orig;
            if (level > 0)
            {
                double maxIncrease = (1 - orig) * level / 100;
                result = orig + maxIncrease;
            }
            else
            {
                double maxIncrease = orig * level / 100;
                result = orig + maxIncrease;
            }
            hsb.Brightness = result * 100;
            return hsb.RGB;
        }

        /// <summary>
        /// Mirrors brightness around 50, e.g. 30 becomes 70, keeping hue and saturation.
        /// </summary>
        public static Color invertBrightness(Color color)
        {
            HSBColor hsb = new HSBColor(color);

            double result = 100 - hsb.Brightness;
            hsb.Brightness = result;
            return hsb.RGB;
        }

        /// <summary>
        /// Values are rounded for display only, e.g. "H:120,S:100,B:50".
        /// </summary>
        public override string ToString()
        {
            return "H:" + Math.Round(_h).ToString() +
                  ",S:" + Math.Round(_s).ToString() +
                  ",B:" + Math.Round(_b).ToString();
        }

        public Color RGB { get { return Color.FromArgb(A, R, G, B); } }

        /// <summary>
        /// Exact double equality, so colors that differ by rounding error compare unequal.
        /// </summary>
        public bool isEquiv(HSBColor other)
        {
            return ((other.Hue == _h) &&
                 (other._s == _s) &&
                 (other._b == _b));
        }
        /// <summary>
        /// Truncates each component before comparing, so 10.1 and 10.9 match but 10.9 and 11.0 do
        /// not.
        /// </summary>
        public bool isNearEquiv(HSBColor other)
        {
            return ((int)other.Hue == (int)_h) &&
                 ((int)other._s == (int)_s) &&
                 ((int)other._b == (int)_b);
        }

        /// <summary>
        /// Treats hues as near when they differ by less than maxDif, taking the 0/360 wrap into
        /// account. With this hue 355, other 5 and maxDif 20, this side becomes -5 and the
        /// difference is 10, so the result is true.
        /// </summary>
        public bool isSimilarHue(HSBColor other, double maxDif)
        {
            bool result = (other.Hue == _h);

            double dif1 = _h;
            double dif2 = other._h;

            if (dif2 > (360 - maxDif) && dif1 < maxDif)
            {
                dif2 -= 360;
            }
            else
                if (dif1 > (360 - maxDif) && dif2 < maxDif)
            {
                dif1 -= 360;
            }

            double dif = Math.Abs(dif1 - dif2);

            result = result || (dif < maxDif);
            return result;
        }

        /// <summary>
        /// Returns uppercase hex with at least two digits: 0 gives "00", 10 gives "0A", 255 gives
        /// "FF" and 256 gives "100".
        /// </summary>
        static public string IntToHex(int number)
        {
            string result = "";
            if (number == 0)
                return "00";

            int result2 = number;
            while (result2 > 0)
            {
                byte c = (byte)(result2 % 16);
                result2 /= 16;

                if (c < 10) c += 48 /* '0' */; else c += (byte)(65 /* 'A' */ - 10);
                result = Convert.ToChar(c).ToString() + result;
            }
            if (result.Length <= 1)
                result = "0" + result;
            return result;
        }

        /// <summary>
        /// Rebuilds R, G and B from the hue model by splitting the hue circle into six 60-degree
        /// sectors.
        /// </summary>
        void recalcRGB()
        {
            float red = 0, green = 0, blue = 0;

            float s = (float)_s / 100, l = (float)_b / 100, h = (float)_h / (float)360;

            // With no saturation every channel equals brightness times 255, truncated, so
            // brightness 50 gives 127.
            if (s == 0)
            {
                R = (int)(l * 255d);
                G = (int)(l * 255d);
                B = (int)(l * 255d);
            }
            else
            {
                // A hue of exactly 360 would give sector 6; it is folded to 0 so the sector index
                // stays within 0..5.
                float hue = h * 6;
                if (hue == 6)
                    hue = 0;

                // i is the sector, and the fractional part hue - i places the color inside it. f
                // is the lowest channel level, l*(1-s); g falls and j rises across the sector.
                int i = (int)hue;
                float f = (float)l * (1.0f - s);
                float g = (float)l * (1.0f - s * (hue - i));
                float j = (float)l * (1.0f - s * (1.0f - (hue - i)));

                switch (i)
                {
                    case 0:
                        green = l;
                        blue = j;
                        red = f;
                        break;
                    case 1:
                        green = g;
                        blue = l;
                        red = f;
                        break;
                    case 2:
                        green = f;
                        blue = l;
                        red = j;
                        break;
                    case 3:
                        green = f;
                        blue = g;
                        red = l;
                        break;
                    case 4:
                        green = j;
                        blue = f;
                        red = l;
                        break;
                    default:
                        green = l;
                        blue = f;
                        red = g;
                        break;
                }
                R = (int)(green * 255);
                G = (int)(blue * 255);
                B = (int)(red * 255);
            }

            // Brightness or saturation above 100, which changeHueByMainColor can produce by
            // multiplying, would push channels past 255; clamping keeps them valid for
            // Color.FromArgb in RGB.
            if (R > 255)
                R = 255;
            if (G > 255)
                G = 255;
            if (B > 255)
                B = 255;

            if (R < 0)
                R = 0;
            if (G < 0)
                G = 0;
            if (B < 0)
                B = 0;

            return;
        }

        /// <summary>
        /// Larger for colors that are pale or dark: saturation 20 and brightness 90 give max(80,
        /// 10) = 80.
        /// </summary>
        public double GrayLevel { get { return getGrayLevel(); } }
        double getGrayLevel()
        {
            double addS = 100 - _s;
            double addB = 100 - _b;

            return Math.Max(addS, addB);
        }

        /// <summary>
        /// Two- and three-argument min and max helpers; recalcHSB uses the float three-argument
        /// forms.
        /// </summary>
        int min(int a, int b)
        {
            if (a > b)
                return b;
            else
                return a;
        }
        float min(float a, float b)
        {
            if (a > b)
                return b;
            else
                return a;
        }

        int max(int a, int b)
        {
            if (b > a)
                return b;
            else
                return a;
        }
        float max(float a, float b)
        {
            if (b > a)
                return b;
            else
                return a;
        }

        int min(int a, int b, int c)
        {
            return min(a, min(b, c));
        }
        float min(float a, float b, float c)
        {
            return min(a, min(b, c));
        }
        int max(int a, int b, int c)
        {
            return max(a, max(b, c));
        }
        float max(float a, float b, float c)
        {
            return max(a, max(b, c));
        }

        /// <summary>
        /// Derives brightness as the largest channel and saturation as the channel spread over that
        /// largest value. Pure red (255,0,0) gives brightness 100, saturation 100 and hue 0.
        /// </summary>
        void recalcHSB()
        {
            float r = R / (float)255;
            float g = G / (float)255;
            float b = B / (float)255;

            float minRGB = min(r, g, b);
            float maxRGB = max(r, g, b);
            float delta_RGB = maxRGB - minRGB;

            _b = maxRGB * 100d;
            // For gray colors all channels are equal, so hue has no meaning and is set to 0;
            // returning here also avoids dividing by a zero spread below.
            if (delta_RGB == 0)
            {
                _h = 0;
                _s = 0;
                return;
            }
            _s = (delta_RGB / maxRGB) * 100d;

            float R1 = r, G1 = g, B1 = b;
            float delta_max = delta_RGB;

            // Each del_ value measures how far a channel sits below the maximum, scaled by the
            // spread and offset by one half; differences between two of them give the position
            // within the hue circle.
            float del_R = (((maxRGB - R1) / 6f) + delta_max / 2f) / delta_max;
            float del_G = (((maxRGB - G1) / 6f) + delta_max / 2f) / delta_max;
            float del_B = (((maxRGB - B1) / 6f) + delta_max / 2f) / delta_max;


            // The branch follows the largest channel, starting red at 0, green at 1/3 and blue at
            // 2/3 of the circle. For pure green, del_R and del_B are both 2/3, so hue = (1/3 + 0)
            // * 360 = 120.
            if (r == maxRGB) _h = (del_B - del_G) * 360D;
            else if (g == maxRGB) _h = (1D / 3D + del_R - del_B) * 360D;
            else if (b == maxRGB) _h = (2D / 3D + del_G - del_R) * 360D;

            // The red branch can give a negative hue, e.g. when blue exceeds green, so it is
            // wrapped back into 0..360.
            if (_h < 0)
                _h += 360;
            if (_h > 360)
                _h -= 360;
        }

        internal double Avg(double c1, double c2)
        {
            return (c1 + c2) / 2;
        }

        /// <summary>
        /// Places this color on the line from c1 to c2 separately for each channel, as a position
        /// in thousandths. With c1.R 0, c2.R 200 and R 50: dR = 0.2, so i = 250, a quarter of the
        /// way.
        /// </summary>
        internal bool isGradientOf(HSBColor c1, HSBColor c2)
        {
            // color of text must be between min and max colors
            double dR = (c2.R - c1.R) / 1000d;
            double dG = (c2.G - c1.G) / 1000d;
            double dB = (c2.B - c1.B) / 1000d;

            double i = 0;
            if (dR != 0)
                i = (R - c1.R) / dR;
            double j = 0;
            if (dG != 0)
                j = (G - c1.G) / dG;
            double k = 0;
            if (dB != 0)
                k = (B - c1.B) / dB;

            // The positions must agree within 10 percent of each other. A channel that does not
            // change between c1 and c2 is left out, and equal positions agree.
            double dif1 = dR == 0 || dG == 0 || i == j ? 0 : Math.Abs((i - j) / Avg(i, j));
            double dif2 = dR == 0 || dB == 0 || i == k ? 0 : Math.Abs((i - k) / Avg(i, k));
            double dif3 = dG == 0 || dB == 0 || j == k ? 0 : Math.Abs((j - k) / Avg(j, k));
            // Positions must agree within 10 percent of their average: i 250 and j 270 give 20/260
            // ≈ 0.077 and pass, while j 300 gives 50/275 ≈ 0.18 and fails. Each channel must also
            // lie between the two end colors.
            bool result = dif1 < 0.1 && dif2 < 0.1 && dif3 < 0.1;
            result = result && R <= Math.Max(c1.R, c2.R) && R >= Math.Min(c1.R, c2.R);
            result = result && G <= Math.Max(c1.G, c2.G) && G >= Math.Min(c1.G, c2.G);
            result = result && B <= Math.Max(c1.B, c2.B) && B >= Math.Min(c1.B, c2.B);
            return result;
        }

        /// <summary>
        /// Moves this color to follow a main color change if its hue is within hueTolerance of the
        /// old main color, returning false and leaving it unchanged otherwise.
        /// </summary>
        internal bool changeHueByMainColor(HSBColor oldMainColor, HSBColor newMainColor, double hueTolerance, double shiftFactor, bool changeBrightness, bool changeSaturation)
        {
            double hueDif = newMainColor.Hue - oldMainColor.Hue;
            double brightDif = 1;
            // A zero brightness or saturation in the old main color keeps the ratio at 1 rather
            // than dividing by zero.
            if (oldMainColor.Brightness != 0)
                brightDif = newMainColor.Brightness / oldMainColor.Brightness;
            double satDif = 1;
            if (oldMainColor.Saturation != 0)
                satDif = newMainColor.Saturation / oldMainColor.Saturation;
            if (isSimilarHue(oldMainColor, hueTolerance))
            {
                // Keeps this color's hue offset from the main color: old main 200, this 210, new
                // main 30 gives hue 40. Setting Hue rebuilds RGB at once.
                double hueDifOfColor = this.Hue - oldMainColor.Hue;
                this.Hue = newMainColor.Hue + hueDifOfColor;
                if (changeBrightness)
                {
                    double difFactor = 1;
                    // Pale or dark colors follow the brightness change less. difFactor = ((100 -
                    // GrayLevel)/30)²: at GrayLevel 85 it is 0.25, so a ratio of 2 becomes 1.25,
                    // and at 100 the brightness stays as it is. GrayLevel is read here before
                    // brightness or saturation change.
                    if (GrayLevel > 70)
                    {
                        difFactor = (100 - GrayLevel) / 30;
                        difFactor *= difFactor;
                        brightDif = 1 + difFactor * (brightDif - 1);
                    }

                    // The product can exceed 100; the setter passes it to recalcRGB, whose
                    // clamping keeps the channels within 0..255.
                    Brightness *= brightDif;
                }
                if (changeSaturation)
                {
                    Saturation *= satDif;
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the first color in array order that, together with mainColor, forms a gradient
        /// this color lies on; an empty array gives false and null.
        /// </summary>
        internal bool isGradientOf(HSBColor mainColor, HSBColor[] nextMainColors, out HSBColor secondColor)
        {
            foreach (HSBColor other in nextMainColors)
            {
                if (isGradientOf(mainColor, other))
                {
                    secondColor = other;
                    return true;
                }
            }
            secondColor = null;
            return false;
        }
        
        /// <summary>
        /// For each candidate, tries the main color as it is first, then a brightness and
        /// saturation variant of it; firstColor reports which start color matched.
        /// </summary>
        internal bool isGradientOf(HSBColor mainColor, HSBColor[] nextMainColors, out HSBColor firstColor, out HSBColor secondColor)
        {
            firstColor = mainColor;
            foreach (HSBColor other in nextMainColors)
            {
                if (isGradientOf(mainColor, other))
                {
                    firstColor = mainColor;
                    secondColor = other;
                    return true;
                }
                if (isGradientOfVariant(mainColor, other, out firstColor))
                {
                    secondColor = other;
                    return true;
                }
            }
            secondColor = null;
            return false;
        }

        /// <summary>
        /// Keeps the hue of mainColor1 and tries brightness and saturation from 3 to 99 in steps of
        /// 3, 33 × 33 = 1089 combinations, with lower brightness tried first. It returns the first
        /// variant on whose gradient to mainColor2 this color lies.
        /// </summary>
        internal bool isGradientOfVariant(HSBColor mainColor1, HSBColor mainColor2, out HSBColor firstColor)
        {
            // One copy is changed in place on each try, and that same object is returned on
            // success.
            HSBColor variant = new HSBColor(mainColor1);
            for (double v = 3; v < 100; v += 3)
                for (double s = 3; s < 100; s += 3)
                {
                    variant.Brightness = v;
                    variant.Saturation = s;
                    if (isGradientOf(variant, mainColor2))
                    {
                        firstColor = variant;
                        return true;
                    }
                }
            firstColor = null;
            return false;
        }

        /// <summary>
        /// Remaps this color from the gradient old1→old2 onto the gradient newC→old2, keeping its
        /// per-channel position. It always returns true.
        /// </summary>
        internal bool changeMainGradientColor(HSBColor oldMainColor, HSBColor secondMainColor, HSBColor newMainColor, double hueTolerance)
        {
            HSBColor old1 = oldMainColor;
            HSBColor old2 = secondMainColor;
            HSBColor newC = newMainColor;

            double h = this._h;
            double s = this._s;
            double b = this._b;
            // color of text will be between min and max colors
            double dR1 = (old2.R - old1.R) / 1000d;
            double dG1 = (old2.G - old1.G) / 1000d;
            double dB1 = (old2.B - old1.B) / 1000d;

            double dR2 = (old2.R - newC.R) / 1000d;
            double dG2 = (old2.G - newC.G) / 1000d;
            double dB2 = (old2.B - newC.B) / 1000d;

            double i = 0;
            if (dR1 != 0)
                i = (R - old1.R) / dR1;
            double j = 0;
            if (dG1 != 0)
                j = (G - old1.G) / dG1;
            double k = 0;
            if (dB1 != 0)
                k = (B - old1.B) / dB1;

            double rat = (i + j + k) / 3;		// stupen podobnosti barev
            // Each channel keeps its position in thousandths: old1.R 0, old2.R 200 and R 50 give i
            // = 250; with newC.R 100, dR2 = 0.1, so R becomes 100 + 25 = 125. A channel equal in
            // old1 and old2 has position 0 and takes newC's value.
            double r = newMainColor.R + i * dR2;
            double g = newMainColor.G + j * dG2;
            double b2 = newMainColor.B + k * dB2;

            this.R = (int)r;
            this.G = (int)g;
            this.B = (int)b2;

            // The channels were written directly, so the hue model is rebuilt from them to stay
            // consistent.
            this.recalcHSB();
            return true;
        }
    }


    /// <summary>
    /// Same structure and recoloring helpers as HSBColor, but the third component is HSL lightness,
    /// the midpoint of the largest and smallest channels, instead of the largest channel.
    /// </summary>
    public class HSLColor
    {
        private double _h = 0;
        private double _s = 0;
        private double _l;

        /// <summary>
        /// Wraps once, so -30 gives 330; each set rebuilds RGB.
        /// </summary>
        public double Hue { get { return _h; } set { _h = value; if (_h < 0) _h += 360; if (_h > 360) _h -= 360; recalcRGB(); } }
        public double Saturation { get { return _s; } set { _s = value; recalcRGB(); } }
        public double Lightness { get { return _l; } set { _l = value; recalcRGB(); } }

        public int R;
        public int G;
        public int B;

        public int A = 255;

        /// <summary>
        /// Takes channels and alpha from the Color and derives hue, saturation and lightness.
        /// </summary>
        public HSLColor(Color rgb)
        {
            R = rgb.R;
            G = rgb.G;
            B = rgb.B;
            A = rgb.A;
            recalcHSL();
        }

        public HSLColor(HSLColor hsb)
        {
            _h = hsb._h;
            _s = hsb._s;
            _l = hsb._l;
            recalcRGB();
            A = hsb.A;
        }

        /// <summary>
        /// Moves lightness toward white or black by level percent of the remaining range: lightness
        /// 40 and level 50 give 70, level -50 gives 20.
        /// </summary>
        public static Color adjustLightness(Color color, int level)
        {
            HSLColor hsb = new HSLColor(color);

            double orig = hsb.Lightness / 100;
            double result = orig;
            if (level > 0)
            {
                double maxIncrease = (1 - orig) * level / 100;
                result = orig + maxIncrease;
            }
            else
            {
                double maxIncrease = orig * level / 100;
                result = orig + maxIncrease;
            }
            hsb.Lightness = result * 100;
            return hsb.RGB;
        }

        /// <summary>
        /// Works through HSBColor, so it mirrors HSB brightness around 50 and gives the same result
        /// as HSBColor.invertBrightness.
        /// </summary>
        public static Color invertBrightness(Color color)
        {
            HSBColor hsb = new HSBColor(color);

            double result = 100 - hsb.Brightness;
            hsb.Brightness = result;
            return hsb.RGB;
        }

        public override string ToString()
        {
            return "H:" + Math.Round(_h).ToString() +
                  ",S:" + Math.Round(_s).ToString() +
                  ",L:" + Math.Round(_l).ToString();
        }

        public Color RGB { get { return Color.FromArgb(A, R, G, B); } }

        public bool isEquiv(HSLColor other)
        {
            return ((other.Hue == _h) &&
                 (other._s == _s) &&
                 (other._l == _l));
        }
        /// <summary>
        /// Truncates each component before comparing, so 10.1 and 10.9 count as equal.
        /// </summary>
        public bool isNearEquiv(HSLColor other)
        {
            return ((int)other.Hue == (int)_h) &&
                 ((int)other._s == (int)_s) &&
                 ((int)other._l == (int)_l);
        }

        /// <summary>
        /// Uses the same wrap-aware hue distance as HSBColor.isSimilarHue, with a strict less-than
        /// against maxDif.
        /// </summary>
        public bool isSimilarHue(HSLColor other, double maxDif)
        {
            bool result = (other.Hue == _h);

            double dif1 = _h;
            double dif2 = other._h;

            if (dif2 > (360 - maxDif) && dif1 < maxDif)
            {
                dif2 -= 360;
            }
            else
                if (dif1 > (360 - maxDif) && dif2 < maxDif)
            {
                dif1 -= 360;
            }
            double dif = Math.Abs(dif1 - dif2);

            result = result || (dif < maxDif);
            return result;
        }

        /// <summary>
        /// Same two-digit-minimum uppercase hex conversion as HSBColor.IntToHex.
        /// </summary>
        static public string IntToHex(int number)
        {
            string result = "";
            if (number == 0)
                return "00";

            int result2 = number;
            while (result2 > 0)
            {
                byte c = (byte)(result2 % 16);
                result2 /= 16;

                if (c < 10) c += 48 /* '0' */; else c += (byte)(65 /* 'A' */ - 10);
                result = Convert.ToChar(c).ToString() + result;
            }
            if (result.Length <= 1)
                result = "0" + result;
            return result;
        }

        /// <summary>
        /// Gives one channel level from its shifted hue t: t is wrapped once into 0..1, rises from
        /// p to q over the first sixth, holds q until one half, falls back to p by two thirds, then
        /// stays p.
        /// </summary>
        float hue2rgb(float p, float q, float t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            if (t < 1 / 6f) return p + (q - p) * 6f * t;
            if (t < 1 / 2f) return q;
            if (t < 2 / 3f) return p + (q - p) * (2 / 3f - t) * 6f;
            return p;
        }

        /// <summary>
        /// Converts HSL to RGB and rounds to the nearest value instead of truncating. Pure red (h
        /// 0, s 100, l 50) gives q 1 and p 0; red uses t = 1/3 and returns q = 1, green uses t = 0
        /// and returns p = 0.
        /// </summary>
        void recalcRGB()
        {
            float s = (float)_s / 100, l = (float)_l / 100, h = (float)_h / (float)360;

            if (s == 0)
            {
                R = (int)Math.Round(l * 255f);
                G = (int)Math.Round(l * 255f);
                B = (int)Math.Round(l * 255f);
            }
            else
            {
                // q is the highest channel level and p = 2l - q the lowest, so their midpoint is
                // the lightness.
                var q = l < 0.5 ? l * (1 + s) : l + s - l * s;
                var p = 2 * l - q;
                var r = hue2rgb(p, q, h + 1 / 3.0f);
                var g = hue2rgb(p, q, h);
                var b = hue2rgb(p, q, h - 1 / 3.0f);
                R = (int)Math.Round(r * 255f);
                G = (int)Math.Round(g * 255f);
                B = (int)Math.Round(b * 255f);
            }



            // Lightness or saturation above 100 after multiplying can push channels past 255, so
            // they are clamped to 0..255 for Color.FromArgb.
            if (R > 255)
                R = 255;
            if (G > 255)
                G = 255;
            if (B > 255)
                B = 255;

            if (R < 0)
                R = 0;
            if (G < 0)
                G = 0;
            if (B < 0)
                B = 0;

            return;
        }

        /// <summary>
        /// Same measure as HSBColor.GrayLevel, using lightness: saturation 20 and lightness 90 give
        /// 80.
        /// </summary>
        public double GrayLevel { get { return getGrayLevel(); } }
        double getGrayLevel()
        {
            double addS = 100 - _s;
            double addB = 100 - _l;

            return Math.Max(addS, addB);
        }

        int min(int a, int b)
        {
            if (a > b)
                return b;
            else
                return a;
        }
        float min(float a, float b)
        {
            if (a > b)
                return b;
            else
                return a;
        }

        int max(int a, int b)
        {
            if (b > a)
                return b;
            else
                return a;
        }
        float max(float a, float b)
        {
            if (b > a)
                return b;
            else
                return a;
        }

        int min(int a, int b, int c)
        {
            return min(a, min(b, c));
        }
        float min(float a, float b, float c)
        {
            return min(a, min(b, c));
        }
        int max(int a, int b, int c)
        {
            return max(a, max(b, c));
        }
        float max(float a, float b, float c)
        {
            return max(a, max(b, c));
        }

        /// <summary>
        /// Derives lightness and saturation from the channel extremes and hue with the same formula
        /// as HSBColor.recalcHSB. (255,0,0) gives lightness 50, saturation 1/(2 - 1) = 100 and hue
        /// 0.
        /// </summary>
        void recalcHSL()
        {
            float r = R / (float)255;
            float g = G / (float)255;
            float b = B / (float)255;

            float minRGB = min(r, g, b);
            float maxRGB = max(r, g, b);
            float delta_RGB = maxRGB - minRGB;

            // Lightness is the midpoint of the smallest and largest channel, so (255,0,0) gives
            // 0.5 and _l 50.
            float Lightness = Avg(minRGB, maxRGB);
            _l = (Lightness * 100d);

            // Gray colors get hue and saturation 0, which also avoids dividing by a zero spread
            // below.
            if (delta_RGB == 0)
            {
                _h = 0;
                _s = 0;
                return;
            }
            // Saturation is the usual HSL saturation, the spread divided by (1 - |2L - 1|), which
            // is the formula recalcRGB inverts.
            _s = (Lightness < 0.5f ? delta_RGB / (maxRGB + minRGB) : delta_RGB / (2f - maxRGB - minRGB)) * 100d;

            float R1 = r, G1 = g, B1 = b;
            float delta_max = delta_RGB;

            float del_R = (((maxRGB - R1) / 6f) + delta_max / 2f) / delta_max;
            float del_G = (((maxRGB - G1) / 6f) + delta_max / 2f) / delta_max;
            float del_B = (((maxRGB - B1) / 6f) + delta_max / 2f) / delta_max;


            if (r == maxRGB) _h = (del_B - del_G) * 360D;
            else if (g == maxRGB) _h = (1D / 3D + del_R - del_B) * 360D;
            else if (b == maxRGB) _h = (2D / 3D + del_G - del_R) * 360D;

            if (_h < 0)
                _h += 360;
            if (_h > 360)
                _h -= 360;
        }

        /// <summary>
        /// Float overload used by recalcHSL; the double overload is used by the gradient checks.
        /// </summary>
        internal float Avg(float c1, float c2)
        {
            return (c1 + c2) / 2;
        }

        internal double Avg(double c1, double c2)
        {
            return (c1 + c2) / 2;
        }

        /// <summary>
        /// Same per-channel gradient test as HSBColor.isGradientOf: positions in thousandths along
        /// c1→c2 must agree within 10 percent, and each channel must lie between c1 and c2.
        /// </summary>
        internal bool isGradientOf(HSLColor c1, HSLColor c2)
        {
            // color of text must be between min and max colors
            double dR = (c2.R - c1.R) / 1000d;
            double dG = (c2.G - c1.G) / 1000d;
            double dB = (c2.B - c1.B) / 1000d;

            double i = 0;
            if (dR != 0)
                i = (R - c1.R) / dR;
            double j = 0;
            if (dG != 0)
                j = (G - c1.G) / dG;
            double k = 0;
            if (dB != 0)
                k = (B - c1.B) / dB;

            double dif1 = dR == 0 || dG == 0 || i == j ? 0 : Math.Abs((i - j) / Avg(i, j));
            double dif2 = dR == 0 || dB == 0 || i == k ? 0 : Math.Abs((i - k) / Avg(i, k));
            double dif3 = dG == 0 || dB == 0 || j == k ? 0 : Math.Abs((j - k) / Avg(j, k));
            bool result = dif1 < 0.1 && dif2 < 0.1 && dif3 < 0.1;
            result = result && R <= Math.Max(c1.R, c2.R) && R >= Math.Min(c1.R, c2.R);
            result = result && G <= Math.Max(c1.G, c2.G) && G >= Math.Min(c1.G, c2.G);
            result = result && B <= Math.Max(c1.B, c2.B) && B >= Math.Min(c1.B, c2.B);
            return result;
        }

        /// <summary>
        /// Same hue-following rule as HSBColor.changeHueByMainColor: the hue offset from the main
        /// color is kept, lightness follows the main color's ratio (softened when GrayLevel is
        /// above 70) and saturation scales by its ratio; returns false outside hueTolerance.
        /// </summary>
        internal bool changeHueByMainColor(HSLColor oldMainColor, HSLColor newMainColor, double hueTolerance, double shiftFactor, bool changeLightness, bool changeSaturation)
        {
            double hueDif = newMainColor.Hue - oldMainColor.Hue;
            double brightDif = 1;
            if (oldMainColor.Lightness != 0)
                brightDif = newMainColor.Lightness / oldMainColor.Lightness;
            double satDif = 1;
            if (oldMainColor.Saturation != 0)
                satDif = newMainColor.Saturation / oldMainColor.Saturation;
            if (isSimilarHue(oldMainColor, hueTolerance))
            {
                double hueDifOfColor = this.Hue - oldMainColor.Hue;
                this.Hue = newMainColor.Hue + hueDifOfColor;
                if (changeLightness)
                {
                    double difFactor = 1;
                    if (GrayLevel > 70)
                    {
                        difFactor = (100 - GrayLevel) / 30;
                        difFactor *= difFactor;
                        brightDif = 1 + difFactor * (brightDif - 1);
                    }

                    Lightness *= brightDif;
                }
                if (changeSaturation)
                {
                    Saturation *= satDif;
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the first candidate in array order forming a gradient with mainColor that this
        /// color lies on; an empty array gives false and null.
        /// </summary>
        internal bool isGradientOf(HSLColor mainColor, HSLColor[] nextMainColors, out HSLColor secondColor)
        {
            foreach (HSLColor other in nextMainColors)
            {
                if (isGradientOf(mainColor, other))
                {
                    secondColor = other;
                    return true;
                }
            }
            secondColor = null;
            return false;
        }

        /// <summary>
        /// Tries each candidate with the unchanged main color first, then with a lightness and
        /// saturation variant found by isGradientOfVariant.
        /// </summary>
        internal bool isGradientOf(HSLColor mainColor, HSLColor[] nextMainColors, out HSLColor firstColor, out HSLColor secondColor)
        {
            firstColor = mainColor;
            foreach (HSLColor other in nextMainColors)
            {
                if (isGradientOf(mainColor, other))
                {
                    firstColor = mainColor;
                    secondColor = other;
                    return true;
                }
                if (isGradientOfVariant(mainColor, other, out firstColor))
                {
                    secondColor = other;
                    return true;
                }
            }
            secondColor = null;
            return false;
        }

        /// <summary>
        /// Sweeps lightness and saturation from 3 to 99 in steps of 3 (1089 tries) on one copy of
        /// mainColor1 that keeps its hue, and returns that copy at the first match.
        /// </summary>
        internal bool isGradientOfVariant(HSLColor mainColor1, HSLColor mainColor2, out HSLColor firstColor)
        {
            HSLColor variant = new HSLColor(mainColor1);
            for (double v = 3; v < 100; v += 3)
                for (double s = 3; s < 100; s += 3)
                {
                    variant.Lightness = v;
                    variant.Saturation = s;
                    if (isGradientOf(variant, mainColor2))
                    {
                        firstColor = variant;
                        return true;
                    }
                }
            firstColor = null;
            return false;
        }

        /// <summary>
        /// Keeps this color's per-channel position in thousandths, moving it from the gradient
        /// old1→old2 onto newC→old2, as in HSBColor.changeMainGradientColor.
        /// </summary>
        internal bool changeMainGradientColor(HSLColor oldMainColor, HSLColor secondMainColor, HSLColor newMainColor, double hueTolerance)
        {
            HSLColor old1 = oldMainColor;
            HSLColor old2 = secondMainColor;
            HSLColor newC = newMainColor;

            double h = this._h;
            double s = this._s;
            double b = this._l;
            // color of text will be between min and max colors
            double dR1 = (old2.R - old1.R) / 1000d;
            double dG1 = (old2.G - old1.G) / 1000d;
            double dB1 = (old2.B - old1.B) / 1000d;

            double dR2 = (old2.R - newC.R) / 1000d;
            double dG2 = (old2.G - newC.G) / 1000d;
            double dB2 = (old2.B - newC.B) / 1000d;

            double i = 0;
            if (dR1 != 0)
                i = (R - old1.R) / dR1;
            double j = 0;
            if (dG1 != 0)
                j = (G - old1.G) / dG1;
            double k = 0;
            if (dB1 != 0)
                k = (B - old1.B) / dB1;

            double rat = (i + j + k) / 3;		// stupen podobnosti barev
            double r = newMainColor.R + i * dR2;
            double g = newMainColor.G + j * dG2;
            double b2 = newMainColor.B + k * dB2;

            this.R = (int)r;
            this.G = (int)g;
            this.B = (int)b2;

            // The channels were written directly, so hue, saturation and lightness are recomputed
            // to match them.
            this.recalcHSL();
            return true;
        }
    }
}
