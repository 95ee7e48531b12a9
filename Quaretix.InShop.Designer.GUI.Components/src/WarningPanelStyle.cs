namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Vzhled panelu WarningPanel a zaroven druh jeho polozky (WarningItem): informace, lehke
	/// varovani, varovani, silne varovani, chyba, potvrzeni, tip, oznameni, nabidka a oblibena zprava. Jmena Default, Normal, Auto a
	/// Traditional jsou zakladni vzhled (Standard).
	/// </summary>
	public enum WarningPanelStyle
	{
		Standard = 0,
		Light,
		GrayLine,
		Gradient,
		Info,
		Help,
		LightWarning,
		StrongWarning,
		Red,
		OK,
		Tip,
		Announcement,
		Offer,
		Favorite,

		// jmena, kterymi vzhled oznacuji formulare
		Default = Standard, Normal = Standard, Auto = Standard, Traditional = Standard
	}
}
