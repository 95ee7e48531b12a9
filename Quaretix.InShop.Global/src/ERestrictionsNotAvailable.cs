using System;

namespace Quaretix.InShop.Global
{
	/// <summary>
	/// Omezeni licence nelze zjistit (licence obchodu neni k dispozici).
	/// </summary>
	public class ERestrictionsNotAvailable : Exception
	{
		public ERestrictionsNotAvailable()
			: base("Omezení licence obchodu nelze zjistit: licence není k dispozici.")
		{
		}
	}
}
