namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Velikost nahledu obrazku v seznamu obrazku; STRETCH = nahled vyplni sirku seznamu.
	/// </summary>
	public enum EnumThumbnailSize
	{
		SMALL_80x60,
		MIDDLE_120x80,
		BIG_150x100,
		STRETCH,

		Small = SMALL_80x60
	}
}
