using System.Collections.Generic;

namespace Quaretix.InShop.Global
{
	/// <summary>
	/// Vysledek kontroly omezeni licence: vsechna omezeni a z nich ta, jejichz aktualni hodnota povolenou prekracuje.
	/// </summary>
	public class RestrictionsInfo
	{
		public List<RestrictionChecker.RestrictionValidityInfo> AllRestrictions { get; set; }

		public List<RestrictionChecker.RestrictionValidityInfo> InvalidRestrictions { get; set; }
	}
}
