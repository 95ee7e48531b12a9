using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Ucet s timto prihlasovacim jmenem uz existuje.
	/// </summary>
	public class EAccountAlreadyExists : Exception
	{
		public EAccountAlreadyExists() : base() { }
		public EAccountAlreadyExists(string Message) : base(Message) { }
	}
}
