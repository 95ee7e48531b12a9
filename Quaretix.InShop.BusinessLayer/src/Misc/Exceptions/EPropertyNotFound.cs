using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Vlastnost daneho jmena objekt nema.
	/// </summary>
	public class EPropertyNotFound : Exception
	{
		public EPropertyNotFound() : base() { }
		public EPropertyNotFound(string Message) : base(Message) { }
	}
}
