/*
 * Stacks up to five images, each drawn at its own pixel location in its natural size. Layer 0 is
 * Image with ImageLocation, and layers 1 to 4 are Image1 to Image4. Every setter writes into the
 * shared arrays and calls Invalidate, so OnPaint redraws all layers.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Obrazek slozeny z vrstev: pozadi BackgroundImage a nad nim Image a Image1 az Image4, kazdy
	/// na sve pozici (ImageLocation, ImageLocation1 az 4) v pixelech od leveho horniho rohu.
	/// </summary>
	public class MultiPictureBox : PictureBox
	{
		/// <summary>
		/// Slot i of images pairs with slot i of locations; a null image leaves its layer empty.
		/// </summary>
		private readonly Image[] images = new Image[5];
		private readonly Point[] locations = new Point[5];

		/// <summary>
		/// This property hides PictureBox.Image, so the value lives only in images[0] and code
		/// using a PictureBox reference still reaches the base property.
		/// </summary>
		public new Image Image
		{
			get { return images[0]; }
			set { images[0] = value; Invalidate(); }
		}

		public Image Image1
		{
			get { return images[1]; }
			set { images[1] = value; Invalidate(); }
		}

		public Image Image2
		{
			get { return images[2]; }
			set { images[2] = value; Invalidate(); }
		}

		public Image Image3
		{
			get { return images[3]; }
			set { images[3] = value; Invalidate(); }
		}

		public Image Image4
		{
			get { return images[4]; }
			set { images[4] = value; Invalidate(); }
		}

		public new Point ImageLocation
		{
			get { return locations[0]; }
			set { locations[0] = value; Invalidate(); }
		}

		public Point ImageLocation1
		{
			get { return locations[1]; }
			set { locations[1] = value; Invalidate(); }
		}

		public Point ImageLocation2
		{
			get { return locations[2]; }
			set { locations[2] = value; Invalidate(); }
		}

		public Point ImageLocation3
		{
			get { return locations[3]; }
			set { locations[3] = value; Invalidate(); }
		}

		public Point ImageLocation4
		{
			get { return locations[4]; }
			set { locations[4] = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Layers are drawn in index order, so where images overlap Image4 ends on top and
			// Image at the bottom.
			for (int i = 0; i < images.Length; i++)
				if (images[i] != null)
					e.Graphics.DrawImage(images[i], locations[i].X, locations[i].Y, images[i].Width, images[i].Height);
		}
	}
}
