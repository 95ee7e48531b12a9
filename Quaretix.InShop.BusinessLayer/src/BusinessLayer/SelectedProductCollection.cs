using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vypis vyrobku obchodu: kolekce vyrobku, jejiz polozky obchod dostava jako vybrane vyrobky
	/// (SelectedProduct), jak je vypisuji tagy vyrobku (GetProduct).
	/// </summary>
	public class SelectedProductCollection : ProductCollection, IInShopCollection
	{
		public SelectedProductCollection(BusinessCore core, string Name) : base(core, Name) { }

		public SelectedProductCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public new SelectedProduct this[int index]
		{
			get { return new SelectedProduct(BusinessCore, base[index]); }
		}

		public override Type SubItemType
		{
			get { return typeof(SelectedProduct); }
		}

		public new object CurrentItem()
		{
			return RecNo >= 0 && RecNo < Count ? this[RecNo] : null;
		}
	}
}
