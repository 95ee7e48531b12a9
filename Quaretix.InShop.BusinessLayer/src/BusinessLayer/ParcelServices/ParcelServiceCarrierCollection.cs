using System;
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	/// <summary>
	/// Dopravci sluzby pro podavani zasilek (kolekce ParcelServiceCarriers, vlastnik sluzba).
	/// </summary>
	public class ParcelServiceCarrierCollection : BasicCollection
	{
		public ParcelServiceCarrierCollection(BusinessCore core, string Name) : base(core, Name) { }

		public ParcelServiceCarrierCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public ParcelServiceCarrierCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new ParcelServiceCarrier this[int index]
		{
			get { return (ParcelServiceCarrier)base[index]; }
		}

		/// <summary>
		/// Dopravci jako seznam.
		/// </summary>
		public List<ParcelServiceCarrier> GetItems()
		{
			List<ParcelServiceCarrier> items = new List<ParcelServiceCarrier>();
			for (int i = 0; i < Count; i++)
				items.Add(this[i]);
			return items;
		}

		/// <summary>
		/// Dopravce s danym kodem (bez ohledu na velikost pismen), jinak null.
		/// </summary>
		public ParcelServiceCarrier FindByCode(string Code)
		{
			for (int i = 0; i < Count; i++)
				if (string.Compare(this[i].Code, Code, true) == 0)
					return this[i];
			return null;
		}
	}
}
