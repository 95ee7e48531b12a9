using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Pozadovany zaznam v databazi neexistuje.
	/// </summary>
	public class EdbItmNotExists : Exception
	{
		public EdbItmNotExists() : base() { }
		public EdbItmNotExists(string Message) : base(Message) { }
	}
}
