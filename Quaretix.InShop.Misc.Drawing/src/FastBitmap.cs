using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Text;

namespace Quaretix.InShop.Misc.Drawing
{
	/// <summary>
	/// Copies a bitmap's pixels into a managed array. Changes reach the bitmap only when UnlockBits
	/// copies them back.
	/// </summary>
	public class FastBitmap
	{
		public byte[] Pixels { get; set; }
		public int Depth { get; private set; }
		public int Width { get; private set; }
		public int Height { get; private set; }

		Bitmap source = null;
		IntPtr Iptr = IntPtr.Zero;
		System.Drawing.Imaging.BitmapData bitmapData = null;


		public FastBitmap(Bitmap source)
		{
			this.source = source;
			// The bitmap stays locked from construction until UnlockBits is called.
			LockBits();
		}

		public void LockBits()
		{
			try
			{
				Width = source.Width;
				Height = source.Height;

				int PixelCount = Width * Height;

				Rectangle rect = new Rectangle(0, 0, Width, Height);

				Depth = System.Drawing.Image.GetPixelFormatSize(source.PixelFormat);

				if (Depth != 8 && Depth != 24 && Depth != 32)
				{
					throw new ArgumentException("Only 8, 24 and 32 bpp images are supported.");
				}

				bitmapData = source.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, source.PixelFormat);
				int step = Depth / 8;
				// Rows are copied with their stride padding, so indexes use the stride per row.
				Pixels = new byte[bitmapData.Stride * Height];
				Iptr = bitmapData.Scan0;
				// Copies the locked memory out. Later edits go to Pixels until UnlockBits writes
				// them back.
				System.Runtime.InteropServices.Marshal.Copy(Iptr, Pixels, 0, Pixels.Length);

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public void UnlockBits()
		{
			try
			{
				System.Runtime.InteropServices.Marshal.Copy(Pixels, 0, Iptr, Pixels.Length);
				source.UnlockBits(bitmapData);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}


		public Color GetPixel(int x, int y)
		{
			Color clr = Color.Empty;


			// Get color components count
			int cCount = Depth / 8;

			// Get start index of the specified pixel
			int i = (y * bitmapData.Stride) + (x * cCount);

			if (i > Pixels.Length - cCount)
				throw new IndexOutOfRangeException();

			if (Depth == 32) // For 32 bpp get Red, Green, Blue and Alpha
			{
				byte b = Pixels[i];
				byte g = Pixels[i + 1];
				byte r = Pixels[i + 2];
				byte a = Pixels[i + 3]; // a
				clr = Color.FromArgb(a, r, g, b);
			}
			if (Depth == 24) // For 24 bpp get Red, Green and Blue
			{
				byte b = Pixels[i];
				byte g = Pixels[i + 1];
				byte r = Pixels[i + 2];
				clr = Color.FromArgb(r, g, b);
			}
			if (Depth == 8)
			// For 8 bpp get color value (Red, Green and Blue values are the same)
			{
				byte c = Pixels[i];
				clr = Color.FromArgb(c, c, c);
			}

			return clr;
		}

		public void SetPixel(int x, int y, Color color)
		{
			// Get color components count
			int cCount = Depth / 8;

			// Get start index of the specified pixel
			int i = (y * bitmapData.Stride) + (x * cCount);

			if (Depth == 32) // For 32 bpp set Red, Green, Blue and Alpha
			{
				Pixels[i] = color.B;
				Pixels[i + 1] = color.G;
				Pixels[i + 2] = color.R;
				Pixels[i + 3] = color.A;
			}
			if (Depth == 24) // For 24 bpp set Red, Green and Blue
			{
				Pixels[i] = color.B;
				Pixels[i + 1] = color.G;
				Pixels[i + 2] = color.R;
			}
			if (Depth == 8)
			// For 8 bpp set color value (Red, Green and Blue values are the same)
			{
				Pixels[i] = color.B;
			}
		}

		public float getBrightnessAtPoint(Point point, int sampleSize)
		{
			if (sampleSize <= 1) return this.GetPixel(point.X, point.Y).GetBrightness();

			int count = 0;
			float avgLight = 0f;

			// The window runs from -sampleSize to sampleSize-1, so it is 2n by 2n and is off by
			// one toward the upper left. Pixels outside the image are skipped.
			for (int i = -sampleSize; i < sampleSize; i++)
			{
				for (int k = -sampleSize; k < sampleSize; k++)
				{
					Point current = new Point(point.X + i, point.Y + k);

					if (current.X >= 0 && current.X < this.Width && current.Y >= 0 && current.Y < this.Height)
					{
						count++;
						Color clr = this.GetPixel(current.X, current.Y);
						float brightness = clr.GetBrightness();
						avgLight += brightness;
					}
				}

			}


			if (count > 0)
				 return avgLight / count;
			// -1 is returned only when the whole window lies outside the image.
			return -1f;

		}
	}
}
