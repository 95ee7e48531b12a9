using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Akce nevratila zadny vysledek.
	/// </summary>
	public class EActionResultIsNull : Exception
	{
		public EActionResultIsNull() : base() { }
		public EActionResultIsNull(string Message) : base(Message) { }
	}
}
