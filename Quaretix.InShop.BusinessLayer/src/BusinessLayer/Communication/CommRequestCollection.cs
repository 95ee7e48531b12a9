using System;

namespace Quaretix.InShop.BusinessLayer.Communication
{
	/// <summary>
	/// Pozadavky obchodu na API sluzeb (kolekce FailedRequests: s podminkami stavu a casu).
	/// </summary>
	public class CommRequestCollection : BasicCollection
	{
		public CommRequestCollection(BusinessCore core, string Name) : base(core, Name) { }

		public CommRequestCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public CommRequestCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new CommRequest this[int index]
		{
			get { return (CommRequest)base[index]; }
		}
	}
}
