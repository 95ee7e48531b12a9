/*
 * Typed list of DeliveringParcel items; constructors forward to BasicCollection and the indexer
 * casts each element.
 */
using System;

namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	/// <summary>
	/// Zasilky (kolekce FailedParcels, TodaysRegisteredParcels a TodaysUnRegisteredParcels).
	/// </summary>
	public class DeliveringParcelCollection : BasicCollection
	{
		public DeliveringParcelCollection(BusinessCore core, string Name) : base(core, Name) { }

		public DeliveringParcelCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		/// <summary>
		/// Hides the base indexer; a non-DeliveringParcel element throws InvalidCastException.
		/// </summary>
		public new DeliveringParcel this[int index]
		{
			get { return (DeliveringParcel)base[index]; }
		}
	}
}
