using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Tenky titulkovy pruh nad skupinou prvku: prechodovy panel se spodni carou a textem
	/// zarovnanym na stred vysky.
	/// </summary>
	public class AVThinPanel : AVGradientPanel
	{
		public AVThinPanel()
		{
			DrawBottomLine = true;
			VerticalStringAlignment = StringAlignment.Center;
			TextMargin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			Height = 25;
		}
	}
}
