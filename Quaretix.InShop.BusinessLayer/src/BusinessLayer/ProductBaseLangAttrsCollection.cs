namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Jazykove zavisle udaje vyrobku ve vsech jazycich (kolekce ProductBaseLangAttrs, vlastnik je zaklad
	/// vyrobku ProductBase).
	/// </summary>
	public class ProductBaseLangAttrsCollection : BasicCollection
	{
		public ProductBaseLangAttrsCollection(BusinessCore core, string Name) : base(core, Name) { }

		public ProductBaseLangAttrsCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public ProductBaseLangAttrsCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new ProductBaseLangAttrs this[int index]
		{
			get { return (ProductBaseLangAttrs)base[index]; }
		}

		/// <summary>
		/// Udaje v danem jazyce, jinak null.
		/// </summary>
		public ProductBaseLangAttrs FindValueByLanguage(int IDLanguage)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].IDLanguage == IDLanguage)
					return this[i];
			return null;
		}
	}
}
