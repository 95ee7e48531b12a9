/*
 * Serializable field holder for Country; the country, currency and default-language keys default
 * to int.MinValue, meaning unset.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class CountryAttributes : ISObjectBaseAttributes
	{
		public int IDCountry = int.MinValue;
		public string Name = string.Empty;
		public string TextCode = string.Empty;
		public int IDCurrency = int.MinValue;
		public int IDDefaultLanguage = int.MinValue;

		public override int GetPrimaryKey() { return IDCountry; }

		public override void SetPrimaryKey(int Value) { IDCountry = Value; }
	}
}
