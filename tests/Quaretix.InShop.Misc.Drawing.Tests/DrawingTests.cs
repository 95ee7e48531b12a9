/*
 * Checks the drawing library's color conversions, emboss colors, direct bitmap access, and line
 * and handle geometry. The expected values are worked out from the standard HSB and HSL formulas.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Quaretix.InShop.Misc.Drawing;
using Xunit;

namespace Quaretix.InShop.Misc.Drawing.Tests
{
	public class DrawingTests
	{
		[Fact]
		public void HsbConversionAndAdjustments()
		{
			// Blue is the maximum and green is about half of it, so hue is 60 × (4 − 128/255) ≈
			// 210, with saturation and brightness at 100.
			HSBColor hsb = new HSBColor(Color.FromArgb(0, 128, 255));
			Assert.Equal("H:210,S:100,B:100", hsb.ToString());
			Assert.Equal(Color.FromArgb(0, 128, 255), hsb.RGB);
			hsb.Hue = 120;
			// Hue 120 at full saturation and brightness is pure green.
			Assert.Equal(Color.FromArgb(0, 255, 0), hsb.RGB);

			// Brightness moves in points out of 100. White at 100 goes to 80, and 80 percent of
			// 255 is 204; black raised by 20 gives 51.
			Assert.Equal(Color.FromArgb(204, 204, 204), HSBColor.adjustBrightness(Color.White, -20));
			Assert.Equal(Color.FromArgb(51, 51, 51), HSBColor.adjustBrightness(Color.Black, 20));
			Assert.Equal(Color.FromArgb(255, 255, 255), HSBColor.invertBrightness(Color.Black));
			// The hues are about 355.3 and 4.7. Once the wheel wraps at 360 they are about 9.4
			// apart, so they count as similar within 10.
			Assert.True(new HSBColor(Color.FromArgb(255, 0, 20)).isSimilarHue(new HSBColor(Color.FromArgb(255, 20, 0)), 10));
		}

		[Fact]
		public void HslConversionAndLightness()
		{
			HSLColor hsl = new HSLColor(Color.FromArgb(255, 128, 128));
			// Lightness is (255 + 128) / 2 out of 255, about 75, and the saturation works out to
			// 100.
			Assert.Equal("H:0,S:100,L:75", hsl.ToString());
			Assert.Equal(Color.FromArgb(255, 128, 128), hsl.RGB);
			Assert.Equal(Color.FromArgb(255, 128, 128), HSLColor.adjustLightness(Color.FromArgb(255, 128, 128), 0));
			// Pure red has lightness 50. +50 moves it halfway to white (75), and −50 moves it
			// halfway to black (25).
			Assert.Equal(Color.FromArgb(255, 128, 128), HSLColor.adjustLightness(Color.FromArgb(255, 0, 0), 50));
			Assert.Equal(Color.FromArgb(128, 0, 0), HSLColor.adjustLightness(Color.FromArgb(255, 0, 0), -50));
		}

		[Fact]
		public void EmbossColorsFollowBrightnessLevel()
		{
			EmbossColors shining = new EmbossColors();
			shining.AdjustForBrightness(BrightnessLevel.brightness);
			// The light and shadow colors equal adjustBrightness of white by −20 and of black by
			// +20.
			Assert.Equal(Color.FromArgb(204, 204, 204), shining.LightColor);
			Assert.Equal(40, shining.ShadowTransparency);

			EmbossColors dark = new EmbossColors();
			dark.AdjustForBrightness(BrightnessLevel.darkness);
			Assert.Equal(Color.FromArgb(51, 51, 51), dark.ShadowColor);
			Assert.Equal(40, dark.LightTransparency);
		}

		[Fact]
		public void FastBitmapReadsAndWritesPixels()
		{
			using (Bitmap bitmap = new Bitmap(4, 3, PixelFormat.Format32bppArgb))
			{
				bitmap.SetPixel(1, 2, Color.FromArgb(255, 10, 20, 30));
				// Writes made through FastBitmap are checked on the Bitmap only after UnlockBits.
				FastBitmap fast = new FastBitmap(bitmap);
				Assert.Equal(Color.FromArgb(255, 10, 20, 30), fast.GetPixel(1, 2));
				fast.SetPixel(3, 0, Color.White);
				fast.SetPixel(2, 0, Color.White);
				fast.SetPixel(3, 1, Color.White);
				// the 4x4 window at (3,0) holds 3x2 pixels of the image, half of them white
				Assert.Equal(0.5f, fast.getBrightnessAtPoint(new Point(3, 0), 2));
				fast.UnlockBits();
				Assert.Equal(Color.FromArgb(255, 255, 255, 255), bitmap.GetPixel(3, 0));
			}
		}

		[Fact]
		public void GeometryOfLinesAndMarkingPoints()
		{
			Line diagonal = new Line(new PointF(0, 0), new PointF(10, 10));
			// The two diagonals cross at (5,5). The vertical line x = 3, which has no finite
			// slope, crosses y = x at (3,3).
			Assert.Equal(new PointF(5, 5), diagonal.getIntersection(new Line(new PointF(0, 10), new PointF(10, 0))));
			Assert.Equal(new PointF(3, 3), diagonal.getIntersection(new Line(new PointF(3, 0), new PointF(3, 8))));
			Assert.Equal(45, diagonal.getAngle(), 6);
			// −100 taken once round the circle is 260, which lies between 180 and 270.
			Assert.Equal(3, Circle.getQuarter(-100));

			// nine handles of a 20x10 object at (0,0); turned half round its centre they swap sides
			PointF[] handles = DrawingFunctions.GetMarkingPoints(new Size(100, 100), new Size(20, 10), new Point(0, 0));
			// Index 4 is the top middle of the object and index 6 the bottom middle.
			Assert.Equal(new PointF(10, 0), handles[4]);
			Assert.Equal(new PointF(10, 10), handles[6]);
			PointF[] turned = DrawingFunctions.GetMarkingPoints(new Size(100, 100), new Size(20, 10), new Point(0, 0), new Point(10, 5), 180);
			// Turning by 180 about (10,5) maps (x, y) to (20 − x, 10 − y). So 0 and 2, 1 and 3, 4
			// and 6, and 5 and 7 swap, and the centre 8 stays; e.g. (10,0) goes to (10,10).
			PointF[] expected = { handles[2], handles[3], handles[0], handles[1], handles[6], handles[7], handles[4], handles[5], handles[8] };
			for (int i = 0; i < expected.Length; i++)
			{
				// Compared to three decimals, since the turned points carry rounding from the
				// rotation.
				Assert.Equal(expected[i].X, turned[i].X, 3);
				Assert.Equal(expected[i].Y, turned[i].Y, 3);
			}
		}
	}
}
