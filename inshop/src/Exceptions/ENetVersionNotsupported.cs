using System;

namespace Quaretix.InShop.Designer.Exceptions
{
	/// <summary>
	/// Sitova verze programu neni licenci povolena (pocet pripojenych spravcu prekracuje omezeni licence).
	/// </summary>
	public class ENetVersionNotsupported : Exception
	{
		public ENetVersionNotsupported(string message)
			: base(message)
		{
		}
	}
}
