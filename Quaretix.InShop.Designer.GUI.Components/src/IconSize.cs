namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Velikost ikony polozky WarningPanel v pixelech.
	/// </summary>
	public enum IconSize
	{
		Small = 16,
		Medium = 24,

		// jmena, kterymi velikost oznacuji formulare
		Size16 = Small, Size16x16 = Small, S16 = Small, IconSize16 = Small, Normal = Medium, _24 = Medium
	}
}
