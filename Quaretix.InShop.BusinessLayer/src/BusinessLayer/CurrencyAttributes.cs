/*
 * Holds the raw field values of one currency for its business object. GetPrimaryKey and
 * SetPrimaryKey map the record key onto IDCurrency, which starts at int.MinValue until it is
 * assigned.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class CurrencyAttributes : ISObjectBaseAttributes
	{
		public int IDCurrency = int.MinValue;
		public string Code = string.Empty;
		public string Symbol = string.Empty;
		public string Name = string.Empty;
		public bool IsRoot = false;
		public double RootCurrencyExchangeRate = int.MinValue;

		public override int GetPrimaryKey() { return IDCurrency; }

		public override void SetPrimaryKey(int Value) { IDCurrency = Value; }
	}
}
