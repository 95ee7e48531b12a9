using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Chybi udaje potrebne k provedeni operace.
	/// </summary>
	public class EAttributesMissing : Exception
	{
		public EAttributesMissing() : base() { }
		public EAttributesMissing(string Message) : base(Message) { }
	}
}
