using System;

namespace Quaretix.InShop.Global
{
	/// <summary>
	/// Omezeni licence v podobe pro webovou sluzbu obchodu (hodnoty jako text).
	/// </summary>
	[Serializable]
	public class RestrictionProxy
	{
		public string Key { get; set; }

		public string Value { get; set; }

		public string Version { get; set; }
	}
}
