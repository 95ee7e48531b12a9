using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Barvy jednoho prvku vzhledu: jednobarevne prvky pouzivaji jen FirstColor, prechody
	/// vedou z FirstColor do SecondColor pod uhlem GradientAngle.
	/// </summary>
	public class ColorElementData
	{
		public ColorElementData(Color firstColor, Color secondColor, float gradientAngle)
		{
			FirstColor = firstColor;
			SecondColor = secondColor;
			GradientAngle = gradientAngle;
		}

		public Color FirstColor { get; set; }
		public Color SecondColor { get; set; }
		public float GradientAngle { get; set; }
	}
}
