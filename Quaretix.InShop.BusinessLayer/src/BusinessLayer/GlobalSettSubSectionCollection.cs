using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Podsekce sekce globalniho nastaveni (kolekce GlobalSettSubSections, vlastnik sekce).
	/// </summary>
	public class GlobalSettSubSectionCollection : BasicCollection
	{
		public GlobalSettSubSectionCollection(BusinessCore core, string Name) : base(core, Name) { }

		public GlobalSettSubSectionCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public GlobalSettSubSectionCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new GlobalSettSubSection this[int index]
		{
			get { return (GlobalSettSubSection)base[index]; }
		}

		/// <summary>
		/// Odebere podsekci (s jejimi hodnotami); z databaze se smaze pri SaveCollection.
		/// </summary>
		public void Remove(int index)
		{
			RemoveAndDelete(index);
		}

		public void Remove(GlobalSettSubSection item)
		{
			for (int i = 0; i < Count; i++)
				if (ReferenceEquals(this[i], item))
				{
					Remove(i);
					return;
				}
		}
	}
}
