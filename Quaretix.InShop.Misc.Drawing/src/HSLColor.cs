/*
 * Holds a color in two synced forms: public R, G, B (and A) channels, and hue (0–360) with
 * saturation and lightness (0–100) in private fields. Constructing from a Color derives HSL from
 * the channels through recalcHSL. Each HSL property setter recomputes the channels through
 * recalcRGB. The internal methods test whether a color lies on a gradient between two others, and
 * re-tint or remap it when a main color changes.
 */
using System;
using System.Drawing;

namespace Quaretix.InShop.Misc.Drawing
{
  /// <summary>
  /// Color object that represents a color using HSL (Hue Saturation Lightness) rather than RGB.
  /// 
  /// This is a simple class that does not take A (alpha) into account for HSL calculations.
  /// 
  /// </summary>
  public class HSLColor
  {
    /// <summary>
    /// Hue in degrees; recalcHSL and the Hue setter keep it within 0–360.
    /// </summary>
    private double _h;
    /// <summary>
    /// Saturation on a 0–100 scale, divided by 100 before use in recalcRGB.
    /// </summary>
    private double _s;
    private double _l;
    public double Hue
    {
      get { return _h; }
      // Wraps by one turn only, so -30 becomes 330 and 400 becomes 40. The channels are then
      // recomputed, so RGB always follows the new hue.
      set
      {
        _h = value;
        if (_h < 0f)
        {
          _h += 360f;
        }
        if (_h > 360f)
        {
          _h -= 360f;
        }
        recalcRGB();
      }
    }
    public double Saturation
    {
      get { return _s; }
      set
      {
        _s = value;
        recalcRGB();
      }
    }
    public double Lightness
    {
      get { return _l; }
      set
      {
        _l = value;
        recalcRGB();
      }
    }
    /// <summary>
    /// Alpha defaults to opaque and never enters the HSL math; only the constructors copy it and
    /// RGB emits it.
    /// </summary>
    public int A = 255;
    /// <summary>
    /// Writing R, G or B directly leaves the hue, saturation and lightness stale until recalcHSL
    /// runs, as changeMainGradientColor does after its writes.
    /// </summary>
    public int R;
    public int G;
    public int B;

    public HSLColor(Color rgb)
    {
      this.R = rgb.R;
      this.G = rgb.G;
      this.B = rgb.B;
      this.A = rgb.A;

      recalcHSL();
    }

    /// <summary>
    /// Copies only the HSL values and rebuilds R, G and B from them, so the copy's channels come
    /// from rounding rather than from the source's fields.
    /// </summary>
    public HSLColor(HSLColor hsb)
    {

      _h = (double)hsb._h;
      _s = (double)hsb._s;
      _l = (double)hsb._l;

      recalcRGB();

      this.A = hsb.A;
    }

    /// <summary>
    /// Level is a percentage of the distance toward white (positive) or toward black (negative).
    /// For example, lightness 40 with level 50 gives 0.4 + 0.6*0.5 = 70; with level -50 it gives
    /// 0.4 - 0.2 = 20.
    /// </summary>
    public static Color adjustLightness(Color color, int level)
    {
      HSLColor hslColor = new HSLColor(color);
      double lightness = hslColor.Lightness / 100;
      double newLightness = lightness;
      if (level > 0)
      {
        double remainingLightness = (1 - lightness) * level / 100;
        newLightness = lightness + remainingLightness;
      }
      else
      {
        double lightnessScale = lightness * level / 100;
        newLightness = lightness + lightnessScale;
      }
      hslColor.Lightness = newLightness * 100;
      return hslColor.RGB;
    }

    public static Color invertBrightness(Color color)
    {
      // Inverts through the HSBColor type, setting its Brightness to 100 minus the current value,
      // rather than through this class's lightness.
      HSBColor hsbColor = new HSBColor(color);
      double newBrightness = 100 - hsbColor.Brightness;
      hsbColor.Brightness = newBrightness;
      return hsbColor.RGB;
    }

    public override string ToString()
    {
      // Rounds each component for display, so pure red prints as H:0,S:100,L:50.
      return "H:" + Math.Round(_h).ToString() + ",S:" + Math.Round(_s).ToString() + ",L:" + Math.Round(_l).ToString();
    }

    public Color RGB
    {
      get
      {
        return Color.FromArgb(A, R, G, B);
      }
    }

    public bool isEquiv(HSLColor other)
    {
      return other.Hue == this._h &&
      other._s == this._s &&
      other._l == this._l;
    }

    /// <summary>
    /// Truncates each component to an integer, so 10.1 and 10.9 count as equal but 10.9 and 11.0 do
    /// not.
    /// </summary>
    public bool isNearEquiv(HSLColor other)
    {
      int otherHue = (int)other.Hue;
      int otherSaturation = (int)other._s;
      int otherLightness = (int)other._l;

      int c1Hue = (int)this._h;
      int c1Saturation = (int)this._s;
      int c1Lightness = (int)this._l;

      return (otherHue == c1Hue) &&
      (otherSaturation == c1Saturation) &&
      (otherLightness == c1Lightness);
    }

    public bool isSimilarHue(HSLColor other, double maxDif)
    {
      bool result = (other.Hue == this._h);
      double hue1 = this._h;
      double hue2 = other._h;

      // Moves one hue across the 0/360 seam when both lie within maxDif of it. For example, 5 and
      // 355 with maxDif 15 become 5 and -5; their difference of 10 is below 15, so they match.
      if ((hue2 > (360 - maxDif)) && (hue1 < maxDif))
      {
        hue2 -= 360;
      }
      else if ((hue1 > (360 - maxDif)) && (hue2 < maxDif))
      {
        hue1 -= 360;
      }

      double dif = Math.Abs(hue1 - hue2);
      result = result || (dif < maxDif);
      return result;
    }

    /// <summary>
    /// Builds the digits least significant first, prepending each one, so the string reads most
    /// significant first. A single digit is padded to two characters, while values from 256 upward
    /// give three or more digits.
    /// </summary>
    public static string IntToHex(int number)
    {
      string result = ""; // Stores the result

      // Return 00 for 0
      if (number == 0)
        return "00";

      // While the number is greater than 0
      while (number > 0)
      {
        // Get the mod
        byte tempNum = (byte)(number % 16);
        // Integer division by 16
        number /= 16;

        // Convert to the integer value
        if (tempNum < 10)
          tempNum += 48;
        else
          tempNum = (byte)(tempNum + 65 - 10);

        // Store this digit
        result = Convert.ToChar(tempNum) + result;
      }

      if (result.Length <= 1)
        result = "0" + result;
      return result;
    }

    /// <summary>
    /// Maps position t (in turns, wrapped once into 0..1) onto a piecewise ramp between p and q. It
    /// rises over the first sixth, holds q until one half, falls until two thirds, then stays at p.
    /// </summary>
    private float hue2rgb(float p, float q, float t)
    {
      if (t < 0f)
      {
        t += 1f;
      }
      if (t > 1)
      {
        t -= 1f;
      }
      if (t < (1f / 6f))
      {
        return p + ((q - p) * 6f * t);
      }
      if (t < (1f / 2f))
      {
        return q;
      }
      if (t < (2f / 3f))
      {
        return p + ((q - p) * ((2f / 3f) - t) * 6f);
      }
      return p;
    }

    private void recalcRGB()
    {
      float s = (float)_s / 100f;
      float l = (float)_l / 100f;
      float h = (float)_h / 360f;
      // Zero saturation is pure gray: all three channels equal lightness times 255.
      if (s == 0)
      {
        R = (int)Math.Round((double)(l * 255f));
        G = (int)Math.Round((double)(l * 255f));
        B = (int)Math.Round((double)(l * 255f));
      }
      else
      {
        // For HSL 0,100,50: q = 0.5+1-0.5 = 1 and p = 0. Red samples t=1/3 and gets 1; green
        // samples t=0 and gets 0; blue wraps to about 2/3 and gets about 0, giving (255,0,0).
        float q = (l < 0.5f) ? l * (1.0f + s) : l + s - l * s;
        float p = 2.0f * l - q;
        float tr = hue2rgb(p, q, h + (1f / 3f));
        float tg = hue2rgb(p, q, h);
        float tb = hue2rgb(p, q, h - (1f / 3f));
        R = (int)Math.Round(tr * 255f);
        G = (int)Math.Round(tg * 255f);
        B = (int)Math.Round(tb * 255f);
      }
      // Saturation and lightness setters accept any value, so results outside 0–255 are clamped
      // here; Color.FromArgb in RGB rejects channels out of that range.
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
    }

    /// <summary>
    /// Rises as a color gets either less saturated or darker. For S 20 and L 60 it returns max(80,
    /// 40) = 80.
    /// </summary>
    public double GrayLevel
    {
      get
      {
        return getGrayLevel();
      }
    }

    private double getGrayLevel()
    {
      // vezme S (0-100) a Lightness (0 - 100)
      // --> obe hodnoty invertuje (100 - hodnota)
      // --> vrati 0 - 100 kde 100 je siva a 0 je barevna
      double sGray = 100 - _s;
      double bGray = 100 - _l;

      return Math.Max(sGray, bGray);
    }

    /// <summary>
    /// On a tie each of these helpers returns its first argument.
    /// </summary>
    private int min(int a, int b)
    {
      if (a > b)
        return b;
      else
        return a;
    }

    private float min(float a, float b)
    {
      if (a > b)
        return b;
      else
        return a;
    }

    private int max(int a, int b)
    {
      if (b > a)
        return b;
      else
        return a;
    }

    private float max(float a, float b)
    {
      if (b > a)
        return b;
      else
        return a;
    }

    private int min(int a, int b, int c)
    {
      return min(a, min(b, c));
    }

    private float min(float a, float b, float c)
    {
      return min(a, min(b, c));
    }

    private int max(int a, int b, int c)
    {
      return max(a, max(b, c));
    }

    private float max(float a, float b, float c)
    {
      return max(a, max(b, c));
    }

    private void recalcHSL()
    {
      float r = R / 255.0f;
      float g = G / 255.0f;
      float b = B / 255.0f;
      float minimum = min(r, g, b);
      float maximum = max(r, g, b);
      float delta = maximum - minimum;
      float luminance = Avg(minimum, maximum);
      _l = (double)(luminance * 100.0);
      // Equal channels leave no chroma; this branch also avoids dividing by a zero delta below.
      if (delta == 0)
      {
        _h = 0.0f;
        _s = 0.0f;
      }
      else
      {
        // Saturation is delta over 1 - |2L - 1|, so for R=255,G=0,B=0 it is 100 while lightness is 50.
        _s = (double)((delta / (1f - Math.Abs(maximum + minimum - 1f))) * 100.0);
        float maxValue = maximum;
        float r1 = r;
        float g1 = g;
        float b1 = b;
        float delta1 = delta;
        // Each deltaX measures a channel's distance below the maximum, scaled by delta and shifted
        // by one half. For (0,255,0), deltaR and deltaB are both 2/3, so the green branch gives
        // (1/3 + 2/3 - 2/3)*360 = 120.
        float deltaR = (((maxValue - r1) / 6f) + (delta1 / 2f)) / delta1;
        float deltaG = (((maxValue - g1) / 6f) + (delta1 / 2f)) / delta1;
        float deltaB = (((maxValue - b1) / 6f) + (delta1 / 2f)) / delta1;
        if (r == maximum)
          this._h = (double)((deltaB - deltaG) * 360.0);
        else if (g == maximum)
          this._h = (double)((1.0 / 3.0 + deltaR - deltaB) * 360.0);
        else if (b == maximum)
          this._h = (double)((2.0 / 3.0 + deltaG - deltaR) * 360.0);
        if (_h < 0f)
          this._h = (double)(_h + 360f);
        if (_h > 360f)
          this._h = (double)(_h - 360);
      }
    }

    internal float Avg(float c1, float c2)
    {
      return (c1 + c2) / 2;
    }
    internal double Avg(double c1, double c2)
    {
      return (c1 + c2) / 2;
    }
    internal bool isGradientOf(HSLColor c1, HSLColor c2)
    {
      // Dividing by the thousandth of the span gives each channel's position along c1..c2 in
      // thousandths; a channel that does not change between c1 and c2 keeps position 0 and is
      // left out of the comparison.
      double deltaRR = (c2.R - c1.R) / 1000.0;
      double deltaGG = (c2.G - c1.G) / 1000.0;
      double deltaBB = (c2.B - c1.B) / 1000.0;
      double deltaR = 0;
      if (deltaRR != 0)
        deltaR = (this.R - c1.R) / deltaRR;
      double deltaG = 0;
      if (deltaGG != 0)
        deltaG = (this.G - c1.G) / deltaGG;
      double deltaB = 0;
      if (deltaBB != 0)
        deltaB = (this.B - c1.B) / deltaBB;
      // Each t is the relative gap between two channel positions. For c1 (0,0,0), c2 (200,100,0)
      // and this (100,60,0), positions are 500 and 600, so t1 = 100/550 ≈ 0.18, which fails the
      // 0.1 limit; (100,50,0) passes.
      double t1 = deltaRR == 0 || deltaGG == 0 || deltaR == deltaG ? 0 : Math.Abs((deltaR - deltaG) / Avg(deltaR, deltaG));
      double t2 = deltaRR == 0 || deltaBB == 0 || deltaR == deltaB ? 0 : Math.Abs((deltaR - deltaB) / Avg(deltaR, deltaB));
      double t3 = deltaGG == 0 || deltaBB == 0 || deltaG == deltaB ? 0 : Math.Abs((deltaG - deltaB) / Avg(deltaG, deltaB));
      bool result = (t1 < 0.1) && (t2 < 0.1) && (t3 < 0.1);
      // Besides proportional positions, each channel must also lie inside the range spanned by c1
      // and c2.
      result = result && (this.R <= Math.Max(c1.R, c2.R)) && !(this.R < Math.Min(c1.R, c2.R));
      result = result && (this.G <= Math.Max(c1.G, c2.G)) && !(this.G < Math.Min(c1.G, c2.G));
      result = result && (this.B <= Math.Max(c1.B, c2.B)) && !(this.B < Math.Min(c1.B, c2.B));
      return result;
    }

    internal bool changeHueByMainColor(HSLColor oldMainColor, HSLColor newMainColor, double hueTolerance, double shiftFactor, bool changeLightness, bool changeSaturation)
    {
      // The ratios are taken before the hue test. A zero old lightness or saturation keeps a ratio
      // of 1 instead of dividing by zero.
      double lightnessShift = 1;
      double saturationShift = 1;
      if (oldMainColor.Lightness != 0)
      {
        lightnessShift = newMainColor.Lightness / oldMainColor.Lightness;
      }
      if (oldMainColor.Saturation != 0)
      {
        saturationShift = newMainColor.Saturation / oldMainColor.Saturation;
      }

      if (isSimilarHue(oldMainColor, hueTolerance))
      {
        double oldHue = Hue;
        double dh = oldHue - oldMainColor.Hue;
        // Keeps this color's hue offset from the old main color while moving it onto the new main
        // hue; the setter wraps the sum.
        Hue = newMainColor.Hue + dh;
        if (changeLightness)
        {
          double lightnessShiftScale = 1;
          if (GrayLevel > 70)
          {
            // Damps the lightness change for near-gray colors. At GrayLevel 85 the scale is 0.5² =
            // 0.25, so a ratio of 1.4 becomes 1.1; at 100 the lightness is left unchanged.
            lightnessShiftScale = (100 - GrayLevel) / 30;
            lightnessShiftScale *= lightnessShiftScale;
            lightnessShift = 1 + lightnessShiftScale * (lightnessShift - 1);
          }
          Lightness = Lightness * lightnessShift;
        }
        if (changeSaturation)
        {
          Saturation = Saturation * saturationShift;
        }
        return true;
      }
      else
      {
        return false;
      }
    }

    internal bool isGradientOf(HSLColor mainColor, HSLColor[] nextMainColors, out HSLColor secondColor)
    {
      // Returns the first entry, in array order, for which this color lies on the gradient from
      // mainColor, or null with false if none.
      foreach (HSLColor hc in nextMainColors)
      {
        if (this.isGradientOf(mainColor, hc))
        {
          secondColor = hc;
          return true;
        }
      }
      secondColor = null;
      return false;
    }

    internal bool isGradientOf(HSLColor mainColor, HSLColor[] nextMainColors, out HSLColor firstColor, out HSLColor secondColor)
    {
      firstColor = mainColor;
      foreach (HSLColor hc in nextMainColors)
      {
        if (this.isGradientOf(mainColor, hc))
        {
          firstColor = mainColor;
          secondColor = hc;
          return true;
        }
        else if (isGradientOfVariant(mainColor, hc, out firstColor))
        {
          secondColor = hc;
          return true;
        }
      }
      secondColor = null;
      return false;
    }

    internal bool isGradientOfVariant(HSLColor mainColor1, HSLColor mainColor2, out HSLColor firstColor)
    {
      HSLColor mainColor1variant = new HSLColor(mainColor1);
      // Scans lightness and saturation from 3 to 99 in steps of 3, lightness in the outer loop and
      // hue kept from mainColor1. That is up to 33×33 = 1089 gradient tests. The first hit is
      // returned as the same mutated copy.
      for (double l = 3; l < 100; l += 3)
      {
        for (double s = 3; s < 100; s += 3)
        {
          mainColor1variant.Lightness = l;
          mainColor1variant.Saturation = s;
          if (this.isGradientOf(mainColor1variant, mainColor2))
          {
            firstColor = mainColor1variant;
            return true;
          }
        }
      }
      firstColor = null;
      return false;
    }

    internal bool changeMainGradientColor(HSLColor oldMainColor, HSLColor secondMainColor, HSLColor newMainColor, double hueTolerance)
    {
      HSLColor c1 = oldMainColor;
      HSLColor c2 = secondMainColor;
      HSLColor c = newMainColor;

      // Reuses the per-channel thousandths positions from isGradientOf and replays them along the
      // span from the new main color to c2. For example, c1.R 0, c2.R 200 and this.R 100 give
      // position 500; a new main R of 100 gives 100 + 500*0.1 = 150.
      double deltaRR = (c2.R - c1.R) / 1000.0;
      double deltaGG = (c2.G - c1.G) / 1000.0;
      double deltaBB = (c2.B - c1.B) / 1000.0;

      double deltaRR2 = (c2.R - c.R) / 1000.0;
      double deltaGG2 = (c2.G - c.G) / 1000.0;
      double deltaBB2 = (c2.B - c.B) / 1000.0;

      double deltaR = 0;
      if (deltaRR != 0)
        deltaR = (this.R - c1.R) / deltaRR;
      double deltaG = 0;
      if (deltaGG != 0)
        deltaG = (this.G - c1.G) / deltaGG;
      double deltaB = 0;
      if (deltaBB != 0)
        deltaB = (this.B - c1.B) / deltaBB;

      double rr1 = (double)newMainColor.R + deltaR * deltaRR2;
      double gg1 = (double)newMainColor.G + deltaG * deltaGG2;
      double bb1 = (double)newMainColor.B + deltaB * deltaBB2;

      // Channels are truncated, not rounded, and recalcHSL then refreshes the HSL fields from
      // them. The method returns true on every path.
      this.R = (int)rr1;
      this.G = (int)gg1;
      this.B = (int)bb1;

      this.recalcHSL();

      return true;
    }
  }
  /// <summary>
  /// Five levels ordered from darkness to brightness; darkness is the default value, being the
  /// first member.
  /// </summary>
  public enum BrightnessLevel
  {
    darkness,
    shadow,
    normal,
    lightness,
    brightness
  };
}
