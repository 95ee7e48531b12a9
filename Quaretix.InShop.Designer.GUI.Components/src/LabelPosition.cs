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
		/// <summary>
		/// Pole bez popisku (s prazdnym LabelText); prazdny popisek lezi jako u Left.
		/// </summary>
		ltNone,
		/// <summary>nad polem (jmeno pouzivane vymenou dat, 095)</summary>
		Up = Top,
		// jmeno, ktere pouzivaji navrhare formularu (042, 078, 108)
		Above = Top,
		// jmeno z navrhare 092
		ABOVE = Top
	}
}
