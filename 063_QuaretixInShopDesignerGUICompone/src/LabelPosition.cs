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
		/// <summary>nad polem (jmeno pouzivane vymenou dat, 095)</summary>
		Up = Top
	}
}
