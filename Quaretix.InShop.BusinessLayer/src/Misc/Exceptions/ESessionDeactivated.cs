using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Sezeni uzivatele bylo deaktivovano.
	/// </summary>
	public class ESessionDeactivated : Exception
	{
		public ESessionDeactivated() : base() { }
		public ESessionDeactivated(string Message) : base(Message) { }
	}
}
