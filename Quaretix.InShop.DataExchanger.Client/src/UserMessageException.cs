using System;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Chyba, jejiz text je urcen uzivateli (zobrazi se bez vypisu zasobniku).
	/// </summary>
	public class UserMessageException : Exception
	{
		public UserMessageException(string Message) : base(Message) { }

		public UserMessageException(string Message, Exception InnerException) : base(Message, InnerException) { }
	}
}
