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

		/// <summary>
		/// Nektere pravidlo je aktivni (a neni ke zruseni).
		/// </summary>
		public bool IsAnyActive()
		{
			for (int i = 0; i < Count; i++)
				if (this[i].Active && !this[i].Removing)
					return true;
			return false;
		}
	}
}
