namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Pravidla pro vyrobky urovne (kolekce LevelProductSaveRules, vlastnik je uroven).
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
		/// Nektere pravidlo je aktivni.
		/// </summary>
		public bool IsAnyActive()
		{
			for (int i = 0; i < Count; i++)
				if (this[i].Active)
					return true;
			return false;
		}
	}
}
