using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Udaje datovych tabulek objektu (kolekce ISObjectInfos a ISObjectInfosToProduct, vlastnik ISObject).
	/// </summary>
	public class ISObjectInfoCollection : BasicCollection
	{
		public ISObjectInfoCollection(BusinessCore core, string Name) : base(core, Name) { }

		public ISObjectInfoCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public ISObjectInfoCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new ISObjectInfo this[int index]
		{
			get { return (ISObjectInfo)base[index]; }
		}
	}
}
