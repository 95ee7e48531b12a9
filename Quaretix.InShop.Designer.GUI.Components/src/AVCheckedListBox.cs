/*
 * A WinForms checked list that can highlight items and restrict how the mouse toggles checks.
 * OnDrawItem hands drawing to a CustomDrawItem subscriber or to StandardDrawItem, which paints
 * highlighted, unselected items with a blended background and another font style. A mouse press
 * records whether it fell on the check box strip and sets mouseActive; OnItemCheck vetoes
 * mouse-driven changes according to the options while that flag is set. The flag is cleared after
 * mouse up through BeginInvoke, so check events still queued behind the mouse up see it.
 * Double-click toggling raises its own flag to bypass the veto.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// CheckedListBox se zvyraznenymi polozkami (HighlightedItem, HighlightedItems: pismo
	/// HightlightFontStyle a pozadi z HighlightType nebo HightlightStartColor) a s volbou, cim
	/// se polozka zaskrtava: SetCheckOnClickDisabled vypne zaskrtnuti kliknutim, CheckOnCheckBoxOnly
	/// ho dovoli jen na zaskrtavacim policku, CheckOnDoubleClick zaskrtava dvojklikem. Klavesnice
	/// zaskrtava vzdy. CustomDrawItem dovoli polozku kreslit volajicimu (StandardDrawItem =
	/// vychozi kresleni).
	/// </summary>
	public class AVCheckedListBox : CheckedListBox
	{
		public delegate void OnCustomDrawItem(object sender, DrawItemEventArgs e);

		private List<int> highlightedItems = new List<int>();
		private bool mouseActive;
		private bool clickOnCheckBox;
		private bool doubleClickToggle;

		public AVCheckedListBox()
		{
			HighlightedItem = -1;
			// Alpha 70 makes the default highlight a translucent red that StandardDrawItem blends
			// with BackColor.
			HightlightStartColor = Color.FromArgb(70, 255, 0, 0);
			HightlightEndColor = Color.Empty;
			HightlightFontStyle = FontStyle.Bold;
		}

		public event OnCustomDrawItem CustomDrawItem;

		public Color HightlightStartColor { get; set; }
		public Color HightlightEndColor { get; set; }
		public FontStyle HightlightFontStyle { get; set; }
		public ColorElement? HighlightType { get; set; }

		/// <summary>
		/// Index zvyraznene polozky, -1 = zadna.
		/// </summary>
		public int HighlightedItem { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<int> HighlightedItems
		{
			get { return highlightedItems; }
			// Null is replaced by an empty list, and the control repaints to show the new set.
			set { highlightedItems = value ?? new List<int>(); Invalidate(); }
		}

		public bool SetCheckOnClickDisabled { get; set; }
		public bool CheckOnCheckBoxOnly { get; set; }
		public bool CheckOnDoubleClick { get; set; }

		private bool isHighlighted(int index)
		{
			// Negative indexes, such as -1 drawn for an empty list, are never highlighted.
			return index >= 0 && (index == HighlightedItem || highlightedItems.Contains(index));
		}

		#region Kresleni

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// A subscriber replaces default drawing entirely; it may call StandardDrawItem itself.
			if (CustomDrawItem != null) CustomDrawItem(this, e);
			else StandardDrawItem(e);
		}

		/// <summary>
		/// Vychozi kresleni polozky vcetne zvyrazneni.
		/// </summary>
		public void StandardDrawItem(DrawItemEventArgs e)
		{
			// Selected items draw normally, so the selection colour hides the highlight.
			if (!isHighlighted(e.Index) || (e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				base.OnDrawItem(e);
				return;
			}
			// A theme HighlightType takes precedence over HightlightStartColor.
			Color back = HighlightType.HasValue ? ThemeColorManager.GetColorElementData(HighlightType.Value).FirstColor : HightlightStartColor;
			// poloprusvitna barva se sklada s pozadim seznamu
			if (back.A < 255) back = Color.FromArgb(255,
				(back.R * back.A + BackColor.R * (255 - back.A)) / 255,
				(back.G * back.A + BackColor.G * (255 - back.A)) / 255,
				(back.B * back.A + BackColor.B * (255 - back.A)) / 255);
			// The temporary font is disposed after drawing; when e.Font is null, the control's
			// font is used.
			using (Font font = new Font(e.Font ?? Font, HightlightFontStyle))
				base.OnDrawItem(new DrawItemEventArgs(e.Graphics, font, e.Bounds, e.Index, e.State, e.ForeColor, back));
		}

		#endregion

		#region Zaskrtavani

		protected override void OnMouseDown(MouseEventArgs e)
		{
			mouseActive = true;
			// The check box is taken to be the left strip ItemHeight + 2 pixels wide; with
			// ItemHeight 16, X below 18 counts as a press on it.
			clickOnCheckBox = e.X < ItemHeight + 2;
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (IsHandleCreated) BeginInvoke((MethodInvoker)(() => mouseActive = false));
			else mouseActive = false;
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			int index = IndexFromPoint(e.Location);
			// With CheckOnCheckBoxOnly, a double-click on the box itself is not toggled here.
			if (CheckOnDoubleClick && index >= 0 && !(CheckOnCheckBoxOnly && clickOnCheckBox))
			{
				doubleClickToggle = true;
				try { SetItemChecked(index, !GetItemChecked(index)); }
				finally { doubleClickToggle = false; }
			}
		}

		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			// Changes made while no mouse button is active, such as from the keyboard or code,
			// always pass. The veto works by restoring NewValue to CurrentValue.
			if (mouseActive && !doubleClickToggle)
			{
				bool allowed = CheckOnCheckBoxOnly ? clickOnCheckBox : !SetCheckOnClickDisabled;
				if (!allowed) ice.NewValue = ice.CurrentValue;
			}
			base.OnItemCheck(ice);
		}

		#endregion
	}
}
