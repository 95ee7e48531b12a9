using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Chybi konfigurace (napr. sekce globalniho nastaveni).
	/// </summary>
	public class EConfigMissing : Exception
	{
		public EConfigMissing() : base() { }
		public EConfigMissing(string Message) : base(Message) { }
	}
}
