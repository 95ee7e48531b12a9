using System;

namespace Quaretix.InShop.ShopManager
{
	/// <summary>
	/// Zdroj aktualniho spravce pratelskych URL (nastavuje ho modul pratelskych URL pri startu).
	/// </summary>
	public interface IFriendlyURLManagerProvider
	{
		IFriendlyURLManager Current { get; }
	}
}
