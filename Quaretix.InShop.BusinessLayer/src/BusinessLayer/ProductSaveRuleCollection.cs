using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Pravidla ukladani objektu jednoho typu ISObjectu.
	/// </summary>
	public class ProductSaveRuleCollection : BasicCollection
	{
		public ProductSaveRuleCollection(BusinessCore core, string Name) : base(core, Name) { }

		public ProductSaveRuleCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public ProductSaveRuleCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new ProductSaveRule this[int index]
		{
			get { return (ProductSaveRule)base[index]; }
		}
	}
}
