using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam zemi (kolekce Countries).
	/// </summary>
	public class CountryCollection : BasicCollection
	{
		public CountryCollection(BusinessCore core, string Name) : base(core, Name) { }

		public CountryCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new Country this[int index]
		{
			get { return (Country)base[index]; }
		}

		/// <summary>
		/// Zeme s danym kodem (TextCode, napr. "CZ"; velikost pismen se nerozlisuje), jinak null.
		/// </summary>
		public Country this[string TextCode]
		{
			get
			{
				for (int i = 0; i < Count; i++)
					if (string.Compare(this[i].TextCode, TextCode, true) == 0)
						return this[i];
				return null;
			}
		}

		/// <summary>
		/// Polozka s danym UniqueID, jinak null.
		/// </summary>
		public new Country FindByUniqueID(string UniqueID)
		{
			return (Country)base.FindByUniqueID(UniqueID);
		}
	}
}
