using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Sazby DPH zeme (kolekce CountryVATRates, vlastnik zeme).
	/// </summary>
	public class CountryVATRateCollection : BasicCollection
	{
		public CountryVATRateCollection(BusinessCore core, string Name) : base(core, Name) { }

		public CountryVATRateCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public CountryVATRateCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new CountryVATRate this[int index]
		{
			get { return (CountryVATRate)base[index]; }
		}

		/// <summary>
		/// Sazba zeme pro sazbu DPH s danym klicem, jinak null.
		/// </summary>
		public CountryVATRate FindValueByVATRate(int IDVATRate)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].IDVATRate == IDVATRate)
					return this[i];
			return null;
		}
	}
}
