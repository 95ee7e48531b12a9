using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Uzivatel je v tomto BusinessCore jiz prihlasen.
	/// </summary>
	public class EUserAlreadyLogin : Exception
	{
		public EUserAlreadyLogin() : base() { }
		public EUserAlreadyLogin(string Message) : base(Message) { }
	}
}
