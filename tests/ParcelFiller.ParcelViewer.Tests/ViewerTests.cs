/*
 * Packs two packets into a parcel, shows it in the ParcelViewer control, and counts coloured
 * pixels in the control's single PictureBox image to show the boxes were drawn.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ParcelFiller.ParcelInterfaces;
using ParcelFiller.ParcelViewer;
using Xunit;
using Engine = ParcelFiller.ParcelFiller;

namespace ParcelPacking.Tests
{
	/// <summary>Needs a display: run under xvfb-run.</summary>
	public class ViewerTests
	{
		[Fact]
		public void ViewerRendersPackedParcel()
		{
			var parcel = new Engine.Parcel("test", 60, 40, 30);
			var packets = new List<IPacket> { new Packet("A", 30, 20, 10, 1, false), new Packet("B", 20, 20, 20, 1, true) };
			Assert.True(new Engine.ParcelFiller { Parcel = parcel }.PlacePackets(packets, null).Result);

			using (var viewer = new ParcelViewer { Size = new Size(640, 480) })
			{
				viewer.Parcel = parcel;
				// The image is read right after Parcel is assigned, so the test expects the
				// assignment itself to produce it.
				var image = (Bitmap)viewer.Controls.OfType<PictureBox>().Single().Image;

				Assert.NotNull(image);
				int boxPixels = 0;
				for (int x = 0; x < image.Width; x += 2)
					for (int y = 0; y < image.Height; y += 2)
					{
						Color pixel = image.GetPixel(x, y);
						// Grey pixels have equal R, G and B, so any other pixel counts as box
						// colour. Only every second pixel in each direction is sampled, so the
						// threshold of 1000 covers about 4000 pixels.
						if (pixel.R != pixel.G || pixel.G != pixel.B)
							boxPixels++;
					}
				Assert.True(boxPixels > 1000, "coloured pixels: " + boxPixels);
			}
		}
	}
}
