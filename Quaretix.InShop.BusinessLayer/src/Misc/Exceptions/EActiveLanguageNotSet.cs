using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Neni nastaven aktivni jazyk (BusinessCore.ActiveLanguage).
	/// </summary>
	public class EActiveLanguageNotSet : Exception
	{
		public EActiveLanguageNotSet() : base() { }
		public EActiveLanguageNotSet(string Message) : base(Message) { }
	}
}
