/*
 * Owner-draws the combo box so that an index outside Items shows EmptyText in EmptyFont (or Font
 * when that is null) and EmptyForeColor. Real items show their GetItemText, in HighlightText when
 * selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Rozbalovaci seznam, ktery bez vybrane polozky ukazuje EmptyText pismem EmptyFont v barve
	/// EmptyForeColor.
	/// </summary>
	public class PKNullComboBox : ComboBox
	{
		private string emptyText = string.Empty;

		public PKNullComboBox()
		{
			// OwnerDrawFixed makes the control call OnDrawItem for its items.
			DrawMode = DrawMode.OwnerDrawFixed;
			EmptyForeColor = SystemColors.GrayText;
		}

		public string EmptyText
		{
			get { return emptyText; }
			// Null is stored as empty, so DrawText never receives null.
			set { emptyText = value ?? string.Empty; Invalidate(); }
		}

		public Font EmptyFont { get; set; }

		public Color EmptyForeColor { get; set; }

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			bool editPart = (e.State & DrawItemState.ComboBoxEdit) != 0;
			if (e.Index < 0 || e.Index >= Items.Count)
			{
				// An index of -1 always gets the empty text; an index past the end gets it only in
				// the edit part, so such rows in the list stay blank.
				if (editPart || e.Index < 0)
					TextRenderer.DrawText(e.Graphics, emptyText, EmptyFont ?? Font, e.Bounds, EmptyForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
			}
			else
			{
				bool selected = (e.State & DrawItemState.Selected) != 0;
				TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, selected ? SystemColors.HighlightText : ForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			// Redraws so the empty text appears or disappears as soon as the selection changes.
			Invalidate();
		}
	}
}
