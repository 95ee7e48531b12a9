namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Poloha popisku AVLabeledEdit vuci editacnimu poli.
	/// </summary>
	public enum LabelPosition
	{
		Left,
		Top,
		Right,
		// jmeno, ktere pouzivaji navrhare formularu (042, 078, 108)
		Above = Top
	}
}
