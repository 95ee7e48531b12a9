namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Skupiny komponent vyrobku (kolekce ComponentGroupsForProduct, vlastnik je vyrobek).
	/// </summary>
	public class ComponentGroupForProductCollection : BasicCollection
	{
		public ComponentGroupForProductCollection(BusinessCore core, string Name) : base(core, Name) { }

		public ComponentGroupForProductCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public ComponentGroupForProductCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new ComponentGroupForProduct this[int index]
		{
			get { return (ComponentGroupForProduct)base[index]; }
		}

		/// <summary>
		/// Vytvori objekty vsech skupin z nactenych dat (pred uvolnenim dat dotazu).
		/// </summary>
		public void LoadSubcollections()
		{
			for (int i = 0; i < Count; i++)
				_ = this[i];
		}
	}
}
