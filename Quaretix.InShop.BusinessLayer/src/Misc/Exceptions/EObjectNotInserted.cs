using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Objekt jeste neni v databazi, udaje k nemu nelze nacist.
	/// </summary>
	public class EObjectNotInserted : Exception
	{
		public EObjectNotInserted() : base() { }
		public EObjectNotInserted(string Message) : base(Message) { }
	}
}
