using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Dialogs.Properties
{
	/// <summary>
	/// Obrazky dialogu. Puvodni obrazky nejsou k dispozici, misto nich jsou prazdne
	/// (pruhledne) obrazky stejne velikosti.
	/// </summary>
	internal static class Resources
	{
		internal static Bitmap Information_24x24
		{
			get { return new Bitmap(24, 24); }
		}
	}
}
