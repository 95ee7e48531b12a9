/*
 * Holds a colour as RGB channels plus hue in degrees and saturation and brightness in percent, and
 * keeps the two forms in step. Each HSB setter and each HSB-based constructor rebuilds R, G and B
 * through recalcRGB. The Color constructor and changeMainGradientColor rebuild the HSB values
 * through recalcHSB. Alpha travels alongside, and no conversion changes it. Static helpers scale
 * brightness or a transparency percentage by a signed level. The internal methods recolour a
 * colour by matching it to a main colour, either by similar hue or by finding it on the RGB
 * segment between two main colours, and then moving it relative to a new main colour.
 */
using System;

namespace Quaretix.InShop.Misc.Drawing
{
    public class HSBColor
    {
        double  _h, _s, _b;
        public double Hue {
            get { return _h; }
            set
            {
                _h = value;
                // Wraps by one turn only: -30 becomes 330 and 400 becomes 40, but -400 stays -40.
                if (_h < 0) _h += 360;
                if (_h > 360) _h -= 360;
                recalcRGB();
            }
        }
        /// <summary>
        /// These are plain fields. Writing them directly leaves the HSB values unchanged until
        /// recalcHSB runs, as changeMainGradientColor does after its writes.
        /// </summary>
        public int R, G, B;
        public double Saturation
        {
            get { return _s; }
            set
            {
                // Neither saturation nor brightness is clamped here; recalcRGB clamps only the
                // resulting channels to 0–255.
                _s = value; recalcRGB();
            }
        }
        public double Brightness
        {
            get { return _b; }
            set
            {
                _b = value; recalcRGB();
            }
        }
        public int A = 255;
		public HSBColor(System.Drawing.Color rgb)
        {
            R = rgb.R; G = rgb.G; B = rgb.B; A = rgb.A;
            recalcHSB();
        }

        /// <summary>
        /// R, G and B are rebuilt from the HSB values rather than copied, so they can differ from
        /// the source's channels by rounding.
        /// </summary>
        public HSBColor(HSBColor hsb)
        {
            _h = hsb._h;
            _s = hsb._s;
            _b = hsb._b;
            recalcRGB();
            A = hsb.A;
        }

		public HSBColor(double h, double s, double b,int alpha)
        {
            _h = h;
            _s = s;
            _b = b;
            recalcRGB();
            A = alpha;
        }

		/// <summary>
		/// A positive level moves brightness that percent of the way toward 100, a negative level
		/// moves it that percent of the way toward 0, and zero leaves it unchanged. Example:
		/// brightness 60 with level 50 gives 0.6 + 0.4·0.5, which is 80. With level -50 it gives
		/// 0.6 − 0.3, which is 30.
		/// </summary>
		public static System.Drawing.Color adjustBrightness(System.Drawing.Color color, int level)
		{
			HSBColor hsb = new HSBColor(color); 

			double currentBrightness = (double)hsb.Brightness / 100;

			double newBrightness = currentBrightness;

			if(level>0)
			{
				//brightening

				//will be existing brightness + remaining brightness multiplied per level factor
				double remainingBrightness = (1-currentBrightness) * level/100;

				newBrightness = currentBrightness + remainingBrightness;

			}else
			{
				//darker

				//will be existing brightness - existing brightness multiplied by level factor
				double shiftedBrightness = currentBrightness * level/100;

				newBrightness = currentBrightness + shiftedBrightness; 
			}


			hsb.Brightness = newBrightness * 100;
			return hsb.RGB;
		}

		public static System.Drawing.Color invertBrightness(System.Drawing.Color color)
		{
			HSBColor hsb = new HSBColor(color); 

			// Mirrors brightness around 50, so 30 becomes 70, while hue and saturation are kept.
			double brightness = 100 - hsb.Brightness;

			hsb.Brightness = brightness;

			return hsb.RGB;
		}

		/// <summary>
		/// Uses the same scheme as adjustBrightness on an integer percent, rounded to the nearest
		/// whole number. For example, 50 with +20 gives 50 + 10 = 60, and 50 with -20 gives 40.
		/// </summary>
		public static int adjustTransparency(int transparency, int changeLevel)
		{
			int newTransparency = transparency;

			if(changeLevel > 0)
			{
				//lighter/more transparent object
				float remainingExtent = (1f - ((float)transparency / 100f )) * (float)changeLevel / 100f;
				newTransparency = transparency + (int)Math.Round(remainingExtent * 100f);

			}else
			{
				//darker/more opaque

				float originalExtent = ((float)transparency / 100f )* (float)changeLevel / 100f;
				newTransparency = transparency + (int)Math.Round(originalExtent * 100f);
			}
			return newTransparency;
		}

		public override string ToString()
        {
            return "H:"+Math.Round(_h) + ",S:" + Math.Round(_s) + ",B:" + Math.Round(_b);
        }
		public System.Drawing.Color RGB
        {
            get
            {
                return System.Drawing.Color.FromArgb(A,R, G, B);
            }
        }

        /// <summary>
        /// Compares the raw doubles exactly; isNearEquiv compares truncated values instead.
        /// </summary>
        public bool isEquiv(HSBColor other)
        {
            return other.Hue == _h &&  other._s == _s &&  other._b == _b;
        }

        public bool isNearEquiv(HSBColor other)
        {
            // Each value is truncated toward zero before comparing, so 10.1 and 10.9 match but
            // 10.9 and 11.0 do not.
            return (int)other.Hue == (int)_h && (int)other._s == (int) _s && (int)other._b == (int) _b;
        }

        /// <summary>
        /// Handles the wrap at 360 by moving whichever hue sits just below 360 down by one turn
        /// when the other hue sits just above 0. Example with maxDif 10: hues 5 and 358 become 5
        /// and -2, a difference of 7, so they are similar. Hues 5 and 355 differ by exactly 10,
        /// which is not below the limit.
        /// </summary>
        public bool isSimilarHue(HSBColor other, double maxDif)
        {
            bool isSimilar = other.Hue == _h; 

            double larger = _h;
            double smaller = other._h;

            if(smaller > 360 - maxDif && larger < maxDif )
            {
                smaller -= 360;
            }else
            if (larger > 360 - maxDif && smaller < maxDif)
            {
                larger -= 360;
            }

            double dif = Math.Abs(larger - smaller);
            isSimilar = isSimilar || dif < maxDif;
            return isSimilar;

        }

        /// <summary>
        /// Builds uppercase hex digits from the lowest digit up and pads the result to at least two
        /// digits. So 10 gives "0A", 255 gives "FF" and 256 gives "100".
        /// </summary>
        public static string IntToHex(int number)
        {
            string res = "";

               if(number==0) return "00";
            int dec = number; 

            while (dec > 0)
            {
                byte rem = (byte)(dec % 16);

                dec = dec / 16;

                if (rem < 10)
                    rem += 48;
                else
                    rem = (byte)(rem + 65 - 10);

                res = System.Convert.ToChar(rem) + res;


            }

            if (res.Length <= 1) res = "0" + res;

            return res;
        }

		/// <summary>
		/// Converts HSB to RGB by sextant. Scaling by 256 and then clamping maps brightness 100 to
		/// 255 and brightness 50 to 128.
		/// </summary>
		void recalcRGB()
        {
            
            float s = (float)this._s / 100; 
            float b = (float)this._b / 100;
            float h = (float)this._h / 360;


            if (s == 0)
            {
                this.R = (int)(b * 256);
                this.G = (int)(b * 256);
                this.B = (int)(b * 256);
            }else
            {
                float h1 = h * 6;

                // Hue 360 lands at the end of the last sextant, so it is folded to sextant 0 and
                // behaves like hue 0.
                if (h1 == 6) h1 = 0;

                int h2 = (int)(h1);

                // x is the lowest channel, y is a channel falling across the sextant and x2 is one
                // rising across it. Example: hue 30 with saturation and brightness 100 gives h1
                // 0.5 in sextant 0, so red is 1, green 0.5 and blue 0, which is (255,128,0).
                float x = b * (1 - s);
                float y = b * (1 - s * (h1 - h2));
                float x2 = b* (1 - s * (1 - (h1 - h2)));

                float red, green, blue;

                if(h2==0)
                {
                    red = b;green = x2;blue = x;
                }else
                if (h2 == 1)
                {
                    red = y; green = b; blue = x;
                }else
                if (h2 == 2)
                {
                    red = x; green = b; blue = x2;
                }else
                if (h2 == 3)
                {
                    red = x; 
                    green = y; 
                    blue = b;
                }else
                if (h2 == 4)
                {
                    red = x2; 
                    green = x;
                    blue = b;
                }else
                {
                    red = b; 
                    green = x; 
                    blue = y;
                }

                this.R = (int)(red * 256);
                this.G = (int)(green * 256);
                this.B = (int)(blue * 256);
            }

            if (this.R > 255) this.R = 255;
            if (this.G > 255) this.G = 255;
            if (this.B > 255) this.B = 255;

            if (this.R < 0) this.R = 0;
            if (this.G < 0) this.G = 0;
            if (this.B < 0) this.B = 0;
        }

        public double GrayLevel
        {
            get { return getGrayLevel(); }
        }

        /// <summary>
        /// Takes the larger of the shortfalls from full saturation and from full brightness, so
        /// either a washed-out colour or a dark one scores high. Saturation 20 and brightness 90
        /// give 80.
        /// </summary>
        double getGrayLevel()
        {
             
            double lowsat = (100-this._s);
            double lowbright = (100-this._b);

            return Math.Max(lowsat, lowbright);
        }
		int min(int a, int b) { if (a < b) return a; else return b; }
		float min(float a, float b) { if (a < b) return a; else return b; }
		int max(int a, int b) { if (a > b) return a; else return b; }
		float max(float a, float b) { if (a > b) return a; else return b; }
		int min(int a, int b, int c) { return min(a, min(b, c)); }
		float min(float a, float b, float c) { return min(a, min(b, c)); }
		int max(int a, int b, int c) { return max(a, max(b, c)); }
		float max(float a, float b, float c) { return max(a, max(b, c)); }

		/// <summary>
		/// Brightness is the largest channel as a percent, and saturation is the spread divided by
		/// that maximum. A grey with no spread gets hue and saturation 0. Hue comes from the sector
		/// of the largest channel. Example (255,128,0): the spread is 1, so saturation is 100, and
		/// because red is largest the hue is (delB − delG)·360, about 30.
		/// </summary>
		void recalcHSB()
        {
            float r = (float)(this.R) / 255,
                g = (float) (this.G) / 255,
                bb = (float) (this.B) / 255f;
			float minVal = min(r, g, bb);
			float maxVal = max(r, g, bb);
            
            float delMax = maxVal - minVal;

            this._b = (double)(maxVal * 100);

            if(delMax==0)
            {
                this._h = 0;
                this._s = 0;
            }else
            {
                this._s = (double)((delMax / maxVal) * 100);
               
                float delR, delG, delB;
                float C = delMax;

                delR = ( ( ( maxVal- r ) / 6 ) + ( C  / 2f ) ) / C;
                delG = ( ( ( maxVal- g ) / 6 ) + ( C  / 2 ) ) / C;
                delB = ( ( ( maxVal- bb ) / 6 ) + ( C  / 2 ) ) / C;

                if(r==maxVal) this._h = (double)((delB - delG) * 360); 
                else 
                if(g==maxVal) this._h = (double)(((1d / 3 + delR-delB))*360); 
                else
                if (bb==maxVal) this._h = (double)((( (2d / 3 + delG - delR))*360));

                // The red-sector formula goes negative when blue exceeds green, so one turn is
                // added back.
                if(_h < 0) _h +=360;
                if(_h > 360) _h -= 360;
            }
		
		}


		internal double Avg(double c1, double c2)
		{
			return (c1 + c2) / 2;
		}

		/// <summary>
		/// Treats the gradient from c1 to c2 as 1000 steps and works out, for each channel, how
		/// many steps this colour lies from c1. The colour counts as on the gradient when every
		/// pair of counts differs by less than 10% of the pair's mean and each channel lies within
		/// the endpoints' range. Example c1 (0,0,0), c2 (200,100,50): colour (100,50,25) gives 500
		/// for all three channels and matches. Colour (100,60,25) gives green 600, a relative gap
		/// of about 0.18, and fails.
		/// </summary>
		internal bool isGradientOf(HSBColor c1, HSBColor c2)
		{
			var rStep = (c2.R - c1.R) / 1000d;
			var gStep = (c2.G - c1.G) / 1000d;
			var bStep = (c2.B - c1.B) / 1000d;

			double rCount = 0;
			// A channel equal in both endpoints gives count 0 and is left out of the comparison;
			// the range check below keeps it at the endpoints' value.
			if (rStep != 0) rCount = (this.R - c1.R) / rStep;
			double gCount = 0;
			if(gStep!=0)  gCount = (this.G - c1.G) / gStep;
			double bCount = 0;
			if (bStep != 0) bCount = (this.B - c1.B) / bStep;

			// Pairs that involve a channel unchanged between the endpoints are skipped, and equal
			// counts score 0.
			var a = rStep == 0 || gStep == 0 || rCount == gCount ? 0 : Math.Abs((rCount - gCount) / Avg(rCount, gCount));
			var b = rStep == 0 || bStep == 0 || rCount == bCount ? 0 : Math.Abs((rCount - bCount) / Avg(rCount, bCount));
			var c = gStep == 0 || bStep == 0 || gCount == bCount ? 0 : Math.Abs((gCount - bCount) / Avg(gCount, bCount));

			bool isEquivalent = a < 0.1 && b < 0.1 && c < 0.1;

			isEquivalent =  isEquivalent && this.R <= Math.Max(c1.R,c2.R) && ! (this.R < Math.Min(c1.R, c2.R));
			isEquivalent =  isEquivalent && this.G <= Math.Max(c1.G,c2.G) && ! (this.G < Math.Min(c1.G, c2.G));
			isEquivalent =  isEquivalent && this.B <= Math.Max(c1.B,c2.B) && ! (this.B < Math.Min(c1.B, c2.B));

			return isEquivalent;
		}

		/// <summary>
		/// When this hue is within hueTolerance of the old main colour, it is moved by the same
		/// offset relative to the new main colour. For example, old 100, new 200 and this 110 give
		/// 210, which the Hue setter wraps if needed. When requested, brightness and saturation are
		/// then scaled by the ratio of the new main value to the old one. When the hue is not
		/// similar, the method returns false and leaves the colour unchanged.
		/// </summary>
		internal bool changeHueByMainColor(HSBColor oldMainColor, HSBColor newMainColor, double hueTolerance, double shiftFactor, bool changeBrightness, bool changeSaturation)
		{
			double brightnessChange = 1;
			double saturationChange = 1;

			// A zero old value leaves the ratio at 1 instead of dividing by zero.
			if (oldMainColor.Brightness != 0) brightnessChange = newMainColor.Brightness / oldMainColor.Brightness;
			if (oldMainColor.Saturation != 0) saturationChange = newMainColor.Saturation / oldMainColor.Saturation;

			//check if transitive color is close in hue to prematching
			if (this.isSimilarHue(oldMainColor, hueTolerance))
			{
				var diff = (this.Hue - oldMainColor.Hue);



				this.Hue = (newMainColor.Hue + diff);


				if (changeBrightness)
				{
					double brightnessShiftFactor = 1;

					// Colours with a gray level above 70 get a damped change: the factor ((100 −
					// gray)/30)² falls to 0 at gray 100. Example: gray 85 gives 0.25, so a ratio
					// of 1.4 becomes 1.1.
					if (this.GrayLevel > 70)
					{
						brightnessShiftFactor = (100 - this.GrayLevel) / 30; //shift for darker but the closes to white is the faster,  but continuously, no fast jumps
						brightnessShiftFactor *= brightnessShiftFactor;

						brightnessChange = 1 + brightnessShiftFactor * (brightnessChange - 1);
					}

					this.Brightness = this.Brightness * brightnessChange;
				}



				if (changeSaturation)
				{
					this.Saturation = this.Saturation * saturationChange;
				}



				return true;

			}

			return false;

		}

		internal bool isGradientOf(HSBColor mainColor, HSBColor[] nextMainColors , out HSBColor secondColor)
		{
			// The first candidate in array order that passes wins; when none passes, secondColor
			// is null.
			foreach (var secondMain in nextMainColors)
			{
				if (this.isGradientOf(mainColor, secondMain))
				{
					secondColor = secondMain;
					return true;
				}
			}

			secondColor = null;
			return false;
		}

		/// <summary>
		/// For each candidate, the exact gradient is tried before a variant of the main colour, so
		/// firstColor may be a new colour rather than mainColor. When nothing matches, firstColor
		/// ends up null if any candidate was tried, and stays mainColor for an empty array.
		/// </summary>
		internal bool isGradientOf(HSBColor mainColor, HSBColor[] nextMainColors, out HSBColor firstColor, out HSBColor secondColor)
		{
			firstColor = mainColor;

			foreach (var secondMain in nextMainColors)
			{
				if (this.isGradientOf(mainColor, secondMain))
				{
					firstColor = mainColor;
					secondColor = secondMain;
					return true;
				}

				if (this.isGradientOfVariant(mainColor, secondMain, out firstColor))
				{
					secondColor = secondMain;
					return true;
				}

			}

			secondColor = null;
			return false;
		}

		/// <summary>
		/// Keeps mainColor1's hue and searches brightness and saturation from 3 to 99 in steps of
		/// 3, which is 33 values each, with brightness in the outer loop. It returns the first
		/// combination for which this colour lies on the gradient to mainColor2. One object is
		/// reused throughout, so the returned colour holds the matching values.
		/// </summary>
		internal bool isGradientOfVariant(HSBColor mainColor1, HSBColor mainColor2, out HSBColor firstColor)
		{
			HSBColor newFirstColor = new HSBColor(mainColor1);

			for (double br = 3; br < 100; br += 3)
			{
				for (double sat = 3; sat < 100; sat += 3)
				{
					newFirstColor.Brightness = br;
					newFirstColor.Saturation = sat;

					if (this.isGradientOf(newFirstColor, mainColor2))
					{
						firstColor = newFirstColor;
						return true;
					}
				}
			}

			firstColor = null;
			return false;
		}

		/// <summary>
		/// Finds, for each channel, how many of the 1000 steps this colour lies from the old main
		/// colour toward the second one. It then places the colour the same number of steps from
		/// the new main colour toward the second. Example: old (0,0,0), second (200,0,0), new
		/// (100,0,0) and red 50 give count 250 and a new step of 0.1, so red becomes 125. A channel
		/// equal in both old endpoints gets count 0 and takes the new main colour's value. The
		/// method always returns true.
		/// </summary>
		internal bool changeMainGradientColor(HSBColor oldMainColor, HSBColor secondMainColor, HSBColor newMainColor, double hueTolerance)
		{
			var mainColor1 = oldMainColor;
			var mainColor2 = secondMainColor;
			var newColor1 = newMainColor;

			var rStep = (mainColor2.R - mainColor1.R) / 1000d;
			var gStep = (mainColor2.G - mainColor1.G) / 1000d;
			var bStep = (mainColor2.B - mainColor1.B) / 1000d;

			var rStep2 = (mainColor2.R - newColor1.R) / 1000d;
			var gStep2 = (mainColor2.G - newColor1.G) / 1000d;
			var bStep2 = (mainColor2.B - newColor1.B) / 1000d;


			double rCount = 0;
			if (rStep != 0) rCount = (this.R - mainColor1.R) / rStep;
			double gCount = 0;
			if (gStep != 0) gCount = (this.G - mainColor1.G) / gStep;
			double bCount = 0;
			if (bStep != 0) bCount = (this.B - mainColor1.B) / bStep;


			var newR = newMainColor.R + rCount * rStep2;
			var newG = newMainColor.G + gCount * gStep2;
			var newB = newMainColor.B + bCount * bStep2;

			// Each channel is truncated toward zero.
			this.R = (int)newR;
			this.G = (int)newG;
			this.B = (int)newB;

			// This is needed because R, G and B were written directly, and the HSB values would
			// otherwise still describe the old colour.
			this.recalcHSB();

			return true;
		}



    }
}
