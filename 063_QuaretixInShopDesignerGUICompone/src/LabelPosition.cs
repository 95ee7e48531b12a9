namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Poloha popisku AVLabeledEdit vuci editacnimu poli.
	/// </summary>
	public enum LabelPosition
	{
		Left,
		Top,
		Right
	}
}
