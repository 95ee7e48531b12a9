namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Vycty knihovny prvku.
	/// </summary>
	public static class Enums
	{
		/// <summary>
		/// Barevne schema prvku (ThemeColorManager.GetActiveTheme).
		/// </summary>
		public enum ComponentThemes
		{
			Standard
		}
	}
}
