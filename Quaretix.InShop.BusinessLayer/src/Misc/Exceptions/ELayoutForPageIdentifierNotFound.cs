using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Pro identifikator stranky neni nastaven vzhled.
	/// </summary>
	public class ELayoutForPageIdentifierNotFound : Exception
	{
		public ELayoutForPageIdentifierNotFound() : base() { }
		public ELayoutForPageIdentifierNotFound(string Message) : base(Message) { }
	}
}
