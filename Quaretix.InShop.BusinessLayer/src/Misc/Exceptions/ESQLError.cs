using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Chyba SQL pri zapisu business objektu (napr. mazani zaznamu, na ktery jine odkazuji); puvodni
	/// SqlException je InnerException.
	/// </summary>
	public class ESQLError : Exception
	{
		public ESQLError() : base() { }
		public ESQLError(string Message) : base(Message) { }
		public ESQLError(string Message, Exception InnerException) : base(Message, InnerException) { }
	}
}
