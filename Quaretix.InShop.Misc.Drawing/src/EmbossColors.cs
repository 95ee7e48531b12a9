/*
 * Keeps light and shadow colours plus transparency percentages for an emboss effect, starting from
 * white and black at 50. It adjusts them for a brightness level through HSBColor's percentage
 * scaling of brightness and transparency.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Quaretix.InShop.Misc.Drawing
{
	public class EmbossColors
	{
		public Color LightColor { get; private set; }
		public Color ShadowColor { get; private set; }
		public int LightTransparency { get; private set; }
		public int ShadowTransparency { get; private set; }

		public EmbossColors()
		{
			this.LightColor = Color.White;
			this.ShadowColor = Color.Black;
			this.LightTransparency = 50;
			this.ShadowTransparency = 50;
		}

		public void AdjustForBrightness(BrightnessLevel level)
		{
			switch (level)
			{
				case BrightnessLevel.brightness:
					AdjustForShining();
					break;
				case BrightnessLevel.darkness:
					AdjustForDarkness();
					break;
				case BrightnessLevel.lightness:
					AdjustForLight();
					break;
				case BrightnessLevel.shadow:
					AdjustForShadow();
					break;
			}
		}


		public void AdjustForDarkness()
		{
			// Starting from the defaults, transparency 50 moves 20% of itself toward 0 and becomes
			// 40. Black's brightness rises to 20, which gives RGB (51,51,51).
			this.LightTransparency = HSBColor.adjustTransparency(this.LightTransparency, -20);
			this.ShadowColor = HSBColor.adjustBrightness(this.ShadowColor, 20);
		}
		public void AdjustForShining()
		{
			// Starting from the defaults, white drops to brightness 80, about (204,204,204), and
			// shadow transparency falls from 50 to 40.
			this.LightColor = HSBColor.adjustBrightness(this.LightColor, -20);
			this.ShadowTransparency = HSBColor.adjustTransparency(this.ShadowTransparency, -20);
		}
		public void AdjustForShadow()
		{

		}
		public void AdjustForLight()
		{

		}
	}
}
