using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Ucet se zadanym jmenem neexistuje.
	/// </summary>
	public class EAccountNotFound : Exception
	{
		public EAccountNotFound() : base() { }
		public EAccountNotFound(string Message) : base(Message) { }
	}
}
