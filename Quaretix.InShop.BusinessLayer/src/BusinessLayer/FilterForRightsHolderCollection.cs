/*
 * Typed list of a rights holder's filters. Both constructors take an owner or a parent collection,
 * and the hiding indexer casts base items to FilterForRightsHolder.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Filtry produktu drzitele prav (vlastnik drzitel prav RightsHolder).
	/// </summary>
	public class FilterForRightsHolderCollection : BasicCollection
	{
		public FilterForRightsHolderCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public FilterForRightsHolderCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new FilterForRightsHolder this[int index]
		{
			get { return (FilterForRightsHolder)base[index]; }
		}

		/// <summary>
		/// Scans in index order and stops at the first match; an empty list returns false.
		/// </summary>
		public bool HasFilterType(EnumFilterType filterType)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].FilterType == filterType)
					return true;
			return false;
		}
	}
}
