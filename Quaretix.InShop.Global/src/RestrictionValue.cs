using System;

namespace Quaretix.InShop.Global
{
	/// <summary>
	/// Hodnota jednoho omezeni licence a verze licence, ke ktere patri.
	/// </summary>
	public class RestrictionValue
	{
		public object Value { get; set; }

		public string Version { get; set; }
	}
}
