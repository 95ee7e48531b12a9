/*
 * Owner-drawn, list-only combo box. For each item it fills the background, draws an optional image
 * scaled to the item height, then draws the item's formatted text, cut off with an ellipsis.
 * NeedColor handlers supply the colors and NeedBitmap handlers supply the images.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Rozbalovaci seznam s obrazkem u kazde polozky. Obrazek polozky dodava obsluha NeedBitmap,
	/// barvy textu a pozadi obsluha NeedColor; text polozky je jeji formatovany text (Format).
	/// </summary>
	public class ImageComboBox : ComboBox
	{
		public delegate void OnNeedBitmap(object sender, int index, object listItem, ref Image image);
		public delegate void OnNeedColor(object sender, DrawItemEventArgs e, int index, object listItem, ref Brush foreColorBrush, ref Brush backColorBrush);

		public event OnNeedBitmap NeedBitmap;
		public event OnNeedColor NeedColor;

		public ImageComboBox()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
			ItemHeight = 18;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// An index outside the item list, such as -1 when no item is shown, gets only the
			// background.
			if (e.Index < 0 || e.Index >= Items.Count)
			{
				e.DrawBackground();
				base.OnDrawItem(e);
				return;
			}
			object item = Items[e.Index];
			bool selected = (e.State & DrawItemState.Selected) != 0;
			Brush fore = new SolidBrush(selected ? SystemColors.HighlightText : ForeColor);
			Brush back = new SolidBrush(selected ? SystemColors.Highlight : BackColor);
			// Selected items always use the system highlight colors. A handler may replace either
			// brush, and whichever brush is held here is disposed in the finally block.
			if (NeedColor != null && !selected)
				NeedColor(this, e, e.Index, item, ref fore, ref back);
			try
			{
				e.Graphics.FillRectangle(back, e.Bounds);
				int left = e.Bounds.Left + 2;
				Image image = null;
				if (NeedBitmap != null)
					NeedBitmap(this, e.Index, item, ref image);
				if (image != null)
				{
					// Scales the image to at most the item height minus 2, keeping its aspect
					// ratio: with ItemHeight 18, a 32x32 image is drawn at 16x16 and a 32x16 image
					// at 32x16. Smaller images keep their size.
					int size = Math.Min(image.Height, e.Bounds.Height - 2);
					int width = image.Height > 0 ? image.Width * size / image.Height : size;
					e.Graphics.DrawImage(image, left, e.Bounds.Top + (e.Bounds.Height - size) / 2, width, size);
					left += width + 4;
				}
				Rectangle textBounds = new Rectangle(left, e.Bounds.Top, Math.Max(0, e.Bounds.Right - left), e.Bounds.Height);
				using (StringFormat format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
					e.Graphics.DrawString(GetItemText(item), e.Font ?? Font, fore, textBounds, format);
			}
			finally
			{
				fore.Dispose();
				back.Dispose();
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}
	}
}
