using System;

namespace Quaretix.InShop.ShopManager
{
	/// <summary>
	/// Pristup k aktualnimu spravci pratelskych URL bez odkazu na jeho sestaveni: modul pratelskych URL
	/// (010) nastavi FriendlyURLManagerProvider, ostatni ctou Current (bez modulu null).
	/// </summary>
	public static class FriendlyURLManagerAccessor
	{
		public static IFriendlyURLManagerProvider FriendlyURLManagerProvider { get; set; }

		public static IFriendlyURLManager Current
		{
			get
			{
				IFriendlyURLManagerProvider provider = FriendlyURLManagerProvider;
				return provider == null ? null : provider.Current;
			}
		}
	}
}
