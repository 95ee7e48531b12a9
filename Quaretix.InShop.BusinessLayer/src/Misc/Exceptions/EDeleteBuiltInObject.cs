using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Vestaveny objekt (ISObject.BuiltIn) nelze smazat.
	/// </summary>
	public class EDeleteBuiltInObject : Exception
	{
		public EDeleteBuiltInObject() : base() { }
		public EDeleteBuiltInObject(string Message) : base(Message) { }
	}
}
