/*
 * Lays out an owner-drawn tooltip as a bold title on top, then the image with the text to its
 * right, all inset by Margin pixels. onPopup sets the bubble size only when OwnerDraw and
 * AdjustSize are both true, and onDraw paints it. Both build the title font through titleFont, so
 * the measured and the drawn title match.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// ToolTip, ktery s OwnerDraw kresli sam: tucny titulek (ToolTipTitle) velikosti TitleFontSize
	/// v barve TitleColor, pod nim obrazek Image a text. S AdjustSize se velikost bubliny
	/// prizpusobi titulku, obrazku a textu.
	/// </summary>
	public class MKToolTip : ToolTip
	{
		private const int Margin = 4;

		public MKToolTip()
		{
			init();
		}

		public MKToolTip(IContainer container)
			: base(container)
		{
			init();
		}

		private void init()
		{
			TitleFontSize = 10f;
			// Color.Empty means the title is drawn in SystemColors.InfoText.
			TitleColor = Color.Empty;
			Popup += onPopup;
			Draw += onDraw;
		}

		public bool AdjustSize { get; set; }
		public Image Image { get; set; }
		public Color TitleColor { get; set; }
		public float TitleFontSize { get; set; }

		private Font titleFont()
		{
			// Each call creates a new Font that the caller must dispose.
			return new Font(SystemFonts.DefaultFont.FontFamily, TitleFontSize, FontStyle.Bold);
		}

		private Size titleSize()
		{
			// An empty title takes no space, so the image and text start at the top margin.
			if (string.IsNullOrEmpty(ToolTipTitle)) return Size.Empty;
			using (Font font = titleFont())
				return TextRenderer.MeasureText(ToolTipTitle, font);
		}

		private void onPopup(object sender, PopupEventArgs e)
		{
			if (!OwnerDraw || !AdjustSize) return;

			Size title = titleSize();
			Size text = TextRenderer.MeasureText(GetToolTip(e.AssociatedControl) ?? string.Empty, SystemFonts.DefaultFont);
			Size image = Image != null ? Image.Size : Size.Empty;
			// The width is the wider of the title and the image-plus-text row. For example, a
			// title of 120, an image of 16 and text of 90 give max(120, 16+4+90=110) = 120, and
			// the bubble is then 128 wide with both margins.
			int width = System.Math.Max(title.Width, image.Width + (image.Width > 0 ? Margin : 0) + text.Width);
			// The title sits above a row as tall as the taller of the image and the text.
			int height = title.Height + System.Math.Max(image.Height, text.Height);
			e.ToolTipSize = new Size(width + 2 * Margin, height + 2 * Margin);
		}

		private void onDraw(object sender, DrawToolTipEventArgs e)
		{
			e.DrawBackground();
			e.DrawBorder();

			int top = Margin;
			if (!string.IsNullOrEmpty(ToolTipTitle))
			{
				using (Font font = titleFont())
				{
					Color color = TitleColor.IsEmpty ? SystemColors.InfoText : TitleColor;
					TextRenderer.DrawText(e.Graphics, ToolTipTitle, font, new Point(Margin, top), color);
				}
				// Moves the image and text below the title.
				top += titleSize().Height;
			}

			int left = Margin;
			if (Image != null)
			{
				e.Graphics.DrawImage(Image, left, top, Image.Width, Image.Height);
				left += Image.Width + Margin;
			}
			// Text wraps inside the area right of the image, keeping Margin free on the right and
			// bottom.
			TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font,
				new Rectangle(left, top, e.Bounds.Width - left - Margin, e.Bounds.Height - top - Margin),
				SystemColors.InfoText, TextFormatFlags.WordBreak);
		}
	}
}
