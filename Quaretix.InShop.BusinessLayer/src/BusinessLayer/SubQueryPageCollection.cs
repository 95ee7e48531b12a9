using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Poddotaz nad strankou jine kolekce (SubQueryCollection).
	/// </summary>
	public class SubQueryPageCollection : SubQueryCollection
	{
		public SubQueryPageCollection(BusinessCore core, string Name) : base(core, Name) { }

		public SubQueryPageCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }
	}
}
