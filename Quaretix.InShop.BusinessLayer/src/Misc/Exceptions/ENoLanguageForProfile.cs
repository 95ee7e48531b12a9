using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Profil obchodu nema zadny jazyk.
	/// </summary>
	public class ENoLanguageForProfile : Exception
	{
		public ENoLanguageForProfile() : base() { }
		public ENoLanguageForProfile(string Message) : base(Message) { }
	}
}
