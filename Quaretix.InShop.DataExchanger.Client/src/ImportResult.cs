using System;
using System.Collections.Generic;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Pocty importu jednoho objektu a chyby jeho zaznamu.
	/// </summary>
	public class ImportResult
	{
		public int Count;
		public int CountForInsert;
		public int CountForUpdate;
		public int SuccessInserted;
		public int SuccessUpdated;
		public int Deleted;
		public List<KeyValuePair<string, Exception>> Errors = new List<KeyValuePair<string, Exception>>();
	}
}
