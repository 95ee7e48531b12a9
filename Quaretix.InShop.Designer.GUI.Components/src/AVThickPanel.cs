using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Vyrazny titulkovy panel (hlavicka agendy): prechodovy panel s ramem a tucnym vetsim
	/// titulkem zarovnanym na stred vysky.
	/// </summary>
	public class AVThickPanel : AVGradientPanel
	{
		public AVThickPanel()
		{
			DrawTopLine = DrawBottomLine = DrawLeftLine = DrawRightLine = true;
			VerticalStringAlignment = StringAlignment.Center;
			TextMargin = new System.Windows.Forms.Padding(8, 0, 8, 0);
			Font = new Font("Tahoma", 11f, FontStyle.Bold);
			Height = 50;
		}
	}
}
