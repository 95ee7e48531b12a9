using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Global
{
	/// <summary>
	/// Kontrola omezeni licence obchodu (pocty spravcu, produktu, povolene konektory...). Povolene hodnoty
	/// urcuje licence obchodu vydana licencnim serverem vyrobce; ten zde k dispozici neni, licenci tedy nelze
	/// ziskat a kontrola konci vyjimkou ERestrictionsNotAvailable - nic, co omezeni vyzaduje, neni povoleno.
	/// </summary>
	public static class RestrictionChecker
	{
		/// <summary>
		/// Jedno omezeni licence: klic, povolena a aktualni hodnota.
		/// </summary>
		public class RestrictionValidityInfo
		{
			public string Key { get; set; }

			public object EnabledValue { get; set; }

			public object CurrentValue { get; set; }

			/// <summary>
			/// Stav omezeni (plati, prekroceno, nelze zjistit).
			/// </summary>
			public RestrictionState State { get; set; }

			/// <summary>
			/// Chyba zjistovani aktualni hodnoty, jinak null.
			/// </summary>
			public Exception Error { get; set; }

			public int Rank { get; set; }

			/// <summary>
			/// Omezeni lze rozsirit dokoupenim licence.
			/// </summary>
			public bool BuyEnabled { get; set; }

			/// <summary>
			/// Typ hodnoty omezeni (string, int, bool).
			/// </summary>
			public Type ValueType { get; set; }
		}

		public enum RestrictionState
		{
			Valid,
			Exceeded,
			Unknown
		}

		public static RestrictionsInfo CheckRestrictions(BusinessCore core, DBEngine dbEngine)
		{
			return CheckRestrictions(core, dbEngine, null);
		}

		/// <param name="connectorName">konektor datove vymeny, jehoz omezeni se kontroluji (null: bez konektoru)</param>
		public static RestrictionsInfo CheckRestrictions(BusinessCore core, DBEngine dbEngine, string connectorName)
		{
			throw new ERestrictionsNotAvailable();
		}
	}
}
