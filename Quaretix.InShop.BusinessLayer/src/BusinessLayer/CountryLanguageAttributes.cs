/*
 * Serializable field holder for CountryLanguage; the keys and Position default to int.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class CountryLanguageAttributes : BaseAttributes
	{
		public int IDCountryLanguage = int.MinValue;
		public int IDCountry = int.MinValue;
		public int IDLanguage = int.MinValue;
		public int Position = int.MinValue;

		public override int GetPrimaryKey() { return IDCountryLanguage; }

		public override void SetPrimaryKey(int Value) { IDCountryLanguage = Value; }
	}
}
