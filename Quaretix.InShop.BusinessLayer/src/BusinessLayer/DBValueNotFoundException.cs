using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Hledana hodnota v databazi neni.
	/// </summary>
	public class DBValueNotFoundException : Exception
	{
		public DBValueNotFoundException() : base() { }
		public DBValueNotFoundException(string Message) : base(Message) { }
	}
}
