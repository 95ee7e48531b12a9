namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vlastnosti vyrobku (kolekce ProductPropertyRefinements, vlastnik je vyrobek); GetParameters a
	/// GetSelectableProps z nich vyberou parametry a volitelne vlastnosti.
	/// </summary>
	public class ProductPropertyRefinementCollection : BasicCollection
	{
		public ProductPropertyRefinementCollection(BusinessCore core, string Name) : base(core, Name) { }

		public ProductPropertyRefinementCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public ProductPropertyRefinementCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new ProductPropertyRefinement this[int index]
		{
			get { return (ProductPropertyRefinement)base[index]; }
		}

		/// <summary>
		/// Rucne naplnena kolekce vlastnosti s danym Selectable.
		/// </summary>
		private ProductPropertyRefinementCollection Select(bool Selectable)
		{
			ProductPropertyRefinementCollection result = new ProductPropertyRefinementCollection(this);
			result.ManuallyFilled = true;
			for (int i = 0; i < Count; i++)
				if (this[i].Selectable == Selectable)
					result.Add(this[i]);
			return result;
		}

		/// <summary>
		/// Parametry vyrobku (vlastnosti, ktere zakaznik nevybira).
		/// </summary>
		public ProductPropertyRefinementCollection GetParameters()
		{
			return Select(false);
		}

		/// <summary>
		/// Volitelne vlastnosti vyrobku (zakaznik vybira hodnotu).
		/// </summary>
		public ProductPropertyRefinementCollection GetSelectableProps()
		{
			return Select(true);
		}

		public System.Threading.Tasks.Task<ProductPropertyRefinementCollection> GetSelectablePropsAsync()
		{
			return System.Threading.Tasks.Task.Run(() => Select(true));
		}
	}
}
