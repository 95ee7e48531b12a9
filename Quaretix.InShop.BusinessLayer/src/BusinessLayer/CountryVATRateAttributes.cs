/*
 * Serializable field holder for CountryVATRate; the keys default to int.MinValue and Value to 0.0.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class CountryVATRateAttributes : BaseAttributes
	{
		public int IDCountryVATRate = int.MinValue;
		public int IDCountry = int.MinValue;
		public int IDVATRate = int.MinValue;
		public double Value = 0.0;

		public override int GetPrimaryKey() { return IDCountryVATRate; }

		public override void SetPrimaryKey(int Value) { IDCountryVATRate = Value; }
	}
}
