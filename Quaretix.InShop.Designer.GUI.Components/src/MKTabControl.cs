/*
 * Draws each tab header itself, centred, in the control's font, with the selected tab in bold and
 * every other tab in regular style.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Zalozky Designeru: vybrana zalozka ma tucny nadpis.
	/// </summary>
	public class MKTabControl : TabControl
	{
		public MKTabControl()
		{
			// OwnerDrawFixed makes the control call OnDrawItem for each tab; without it the
			// headers are drawn by the system and the bold style never shows.
			DrawMode = TabDrawMode.OwnerDrawFixed;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// Indexes outside TabPages are skipped so TabPages[e.Index] cannot throw.
			if (e.Index < 0 || e.Index >= TabPages.Count) return;
			bool selected = e.Index == SelectedIndex;
			using (Font font = new Font(Font, selected ? FontStyle.Bold : FontStyle.Regular))
				TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, font, e.Bounds, SystemColors.ControlText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
			base.OnDrawItem(e);
		}
	}
}
