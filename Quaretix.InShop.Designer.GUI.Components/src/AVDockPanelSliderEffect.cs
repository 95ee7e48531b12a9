namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Efekt vysunuti/zasunuti dokovaciho panelu. SlideIn a ConstantOvershoot panel vysunou
	/// (zobrazi), SlideOut a Overshoot ho zasunou (skryji); efekty Overshoot prejedou cilovou
	/// velikost a vrati se k ni.
	/// </summary>
	public enum AVDockPanelSliderEffect
	{
		SlideIn,
		SlideOut,
		Overshoot,
		ConstantOvershoot
	}
}
