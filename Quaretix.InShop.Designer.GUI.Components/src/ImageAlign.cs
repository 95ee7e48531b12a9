namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Umisteni obrazku (pozadi) v panelu.
	/// </summary>
	public enum ImageAlign
	{
		None,
		Left,
		TopLeft,
		Top,
		Center,
		Stretch,
		BottomRight,
		/// <summary>Obrazek vyplni cely panel se zachovanim pomeru stran (presah se orizne).</summary>
		Cover,
		// name the category detail (078) uses
		TOPLEFT = TopLeft,
		/// <summary>
		/// Vlevo nahore (jmeno z navrhare panelu 096).
		/// </summary>
		ImageAlignLeftUp = TopLeft,
		// name the first-run wizard (085) uses
		ICA_Stretch = Stretch
	}
}
