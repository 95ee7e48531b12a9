/*
 * Record behind LanguageCurrency. The key accessors use IDLanguageCurrency, and the language and
 * currency keys start at int.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class LanguageCurrencyAttributes : BaseAttributes
	{
		public int IDLanguageCurrency = int.MinValue;
		public int IDLanguage = int.MinValue;
		public int IDCurrency = int.MinValue;

		public override int GetPrimaryKey() { return IDLanguageCurrency; }

		public override void SetPrimaryKey(int Value) { IDLanguageCurrency = Value; }
	}
}
