/*
 * Tree view that draws node text itself, so the selected node keeps its highlight colors even when
 * the control has no focus. The colors are read from ThemeColorManager once, at construction, and
 * can be overridden through the two properties.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Strom Designeru: vybrany uzel kresli barvami SelectedColor a SelectedTextColor i bez fokusu.
	/// </summary>
	public class AVTreeView : TreeView
	{
		public AVTreeView()
		{
			// With OwnerDrawText, OnDrawNode handles only the node text, while the control still
			// draws lines, glyphs and images itself.
			DrawMode = TreeViewDrawMode.OwnerDrawText;
			HideSelection = false;
			SelectedColor = ThemeColorManager.GetColorElementData(ColorElement.TreeView_SelectedItemBackground).FirstColor;
			SelectedTextColor = ThemeColorManager.GetColorElementData(ColorElement.TreeViewSelectedControlText).FirstColor;
		}

		public AVTreeView(IContainer container)
			: this()
		{
			if (container != null) container.Add(this);
		}

		public Color SelectedColor { get; set; }

		public Color SelectedTextColor { get; set; }

		protected override void OnDrawNode(DrawTreeNodeEventArgs e)
		{
			if (DrawMode == TreeViewDrawMode.Normal || e.Node == null)
			{
				e.DrawDefault = true;
				base.OnDrawNode(e);
				return;
			}
			bool selected = (e.State & TreeNodeStates.Selected) != 0;
			Font font = e.Node.NodeFont ?? Font;
			Color fore = selected ? SelectedTextColor : (e.Node.ForeColor.IsEmpty ? ForeColor : e.Node.ForeColor);
			Rectangle bounds = e.Bounds;
			if (selected)
			{
				// The highlight covers only the measured text plus 2 pixels, not the full width of
				// the node row.
				Size size = TextRenderer.MeasureText(e.Node.Text, font);
				bounds.Width = size.Width + 2;
				using (SolidBrush brush = new SolidBrush(SelectedColor))
					e.Graphics.FillRectangle(brush, bounds);
			}
			TextRenderer.DrawText(e.Graphics, e.Node.Text, font, bounds, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
			// Called after the custom drawing, so DrawNode handlers can paint over it.
			base.OnDrawNode(e);
		}
	}
}
