using System;

namespace Quaretix.InShop.Global
{
	/// <summary>
	/// Vysledek kontroly jednoho omezeni (RestrictionChecker.RestrictionValidityInfo) v podobe pro webovou
	/// sluzbu obchodu: hodnoty, stav a chyba jako text.
	/// </summary>
	[Serializable]
	public class RestrictionValidityInfoProxy
	{
		public string Key { get; set; }

		public string CurrentValue { get; set; }

		public string EnabledValue { get; set; }

		public string State { get; set; }

		public string ExceptionMessage { get; set; }

		public string ExceptionType { get; set; }

		public int Rank { get; set; }

		public bool BuyEnabled { get; set; }

		public string ValueType { get; set; }
	}
}
