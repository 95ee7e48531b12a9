using System;

namespace Quaretix.InShop.BusinessLayer
{
	public partial class BasicCollection
	{
		/// <summary>
		/// Kolekce bez konfigurace a dotazu, kterou si odvozena trida naplni sama.
		/// </summary>
		protected BasicCollection()
		{
		}

		/// <summary>
		/// Vysledky dotazu v cache mladsi nez tato doba se pouziji i po CacheExpirationTime (casto
		/// menena data se z databaze nectou pri kazdem zobrazeni); vychozi nula.
		/// </summary>
		public TimeSpan MinCacheLifeTime { get; set; }

		/// <summary>
		/// Polozka kolekce na pozici (pro typove indexery odvozenych kolekci).
		/// </summary>
		protected BaseBusinessObject GetObject(int index)
		{
			return this[index];
		}
	}
}
