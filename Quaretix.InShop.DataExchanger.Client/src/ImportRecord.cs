using System;
using System.Collections.Generic;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Jeden zaznam importu: hodnoty podle jmen vlastnosti (atributy XML, sloupce CSV), priznak smazani
	/// a oznaceni zaznamu pro protokol.
	/// </summary>
	public class ImportRecord : Dictionary<string, string>
	{
		public ImportRecord() : base(StringComparer.OrdinalIgnoreCase) { }

		public bool Deleted
		{
			get
			{
				string value;
				if (!TryGetValue("Deleted", out value) || value == null)
					return false;
				value = value.Trim().ToLowerInvariant();
				return value == "1" || value == "true" || value == "ano";
			}
		}

		public string Identity = string.Empty;
	}
}
