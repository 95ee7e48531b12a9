using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam ceniku (kolekce PriceLists).
	/// </summary>
	public class PriceListCollection : BasicCollection
	{
		public PriceListCollection(BusinessCore core, string Name) : base(core, Name) { }

		public PriceListCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new PriceList this[int index]
		{
			get { return (PriceList)base[index]; }
		}

		/// <summary>
		/// Polozka s danym UniqueID, jinak null.
		/// </summary>
		public new PriceList FindByUniqueID(string UniqueID)
		{
			return (PriceList)base.FindByUniqueID(UniqueID);
		}
	}
}
