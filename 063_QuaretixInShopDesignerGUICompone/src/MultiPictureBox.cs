using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Obrazek se ctyrmi znackami v rozich: Image (ci Image1) vpravo dole, Image2 vlevo dole,
	/// Image3 vlevo nahore, Image4 vpravo nahore, nad pozadim BackgroundImage. Znacky lze nacist i
	/// ze souboru (ImageLocation1 az 4).
	/// </summary>
	public class MultiPictureBox : PictureBox
	{
		private Image image2;
		private Image image3;
		private Image image4;
		private string imageLocation2;
		private string imageLocation3;
		private string imageLocation4;

		public Image Image1
		{
			get { return Image; }
			set { Image = value; }
		}

		public string ImageLocation1
		{
			get { return ImageLocation; }
			set { ImageLocation = value; }
		}

		public Image Image2
		{
			get { return image2; }
			set { image2 = value; Invalidate(); }
		}

		public Image Image3
		{
			get { return image3; }
			set { image3 = value; Invalidate(); }
		}

		public Image Image4
		{
			get { return image4; }
			set { image4 = value; Invalidate(); }
		}

		public string ImageLocation2
		{
			get { return imageLocation2; }
			set { imageLocation2 = value; Image2 = load(value); }
		}

		public string ImageLocation3
		{
			get { return imageLocation3; }
			set { imageLocation3 = value; Image3 = load(value); }
		}

		public string ImageLocation4
		{
			get { return imageLocation4; }
			set { imageLocation4 = value; Image4 = load(value); }
		}

		private static Image load(string file)
		{
			return string.IsNullOrEmpty(file) || !System.IO.File.Exists(file) ? null : Image.FromFile(file);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			if (BackgroundImage != null)
				pe.Graphics.DrawImage(BackgroundImage, 0, 0, BackgroundImage.Width, BackgroundImage.Height);
			Image main = Image;
			if (main != null) drawCorner(pe.Graphics, main, false, false);
			if (image2 != null) drawCorner(pe.Graphics, image2, true, false);
			if (image3 != null) drawCorner(pe.Graphics, image3, true, true);
			if (image4 != null) drawCorner(pe.Graphics, image4, false, true);
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			using (SolidBrush brush = new SolidBrush(BackColor))
				if (BackColor != Color.Transparent) pevent.Graphics.FillRectangle(brush, ClientRectangle);
		}

		private void drawCorner(Graphics graphics, Image image, bool left, bool top)
		{
			int x = left ? 0 : ClientSize.Width - image.Width;
			int y = top ? 0 : ClientSize.Height - image.Height;
			graphics.DrawImage(image, x, y, image.Width, image.Height);
		}
	}
}
