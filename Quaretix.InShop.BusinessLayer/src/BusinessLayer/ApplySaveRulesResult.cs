using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vysledek pouziti pravidel ukladani na vyrobky: prosle a zmenene vyrobky, preruseni, chyba.
	/// </summary>
	public class ApplySaveRulesResult
	{
		public bool Result { get; set; }

		public int TotalCount { get; set; }

		public int UpdatedCount { get; set; }

		public bool IsAbort { get; set; }

		public Exception Error { get; set; }

		public override string ToString()
		{
			return string.Format("Result={0}, Updated={1}/{2}{3}", Result, UpdatedCount, TotalCount, IsAbort ? ", aborted" : string.Empty);
		}
	}
}
