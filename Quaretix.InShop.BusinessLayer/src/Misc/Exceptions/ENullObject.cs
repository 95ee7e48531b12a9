using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Objekt, se kterym se ma pracovat, chybi (null).
	/// </summary>
	public class ENullObject : Exception
	{
		public ENullObject() : base() { }
		public ENullObject(string Message) : base(Message) { }
	}
}
