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
	}
}
