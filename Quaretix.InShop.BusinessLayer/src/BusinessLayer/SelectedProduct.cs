namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Produkt vybrany v obchode (zobrazeny detail, aktualni polozka vypisu): obal produktu, ktery
	/// si obchod drzi v cache stranky.
	/// </summary>
	public class SelectedProduct : IInShopItem
	{
		private BusinessCore _BusinessCore;
		private Product _Product;

		public SelectedProduct(BusinessCore inBusinessCore, Product product)
		{
			_BusinessCore = inBusinessCore;
			_Product = product;
		}

		public Product Product
		{
			get { return _Product; }
		}

		public int IDProduct
		{
			get { return _Product.IDProduct; }
		}

		public int PrimaryKey
		{
			get { return _Product.PrimaryKey; }
		}

		/// <summary>
		/// Hlavni vyrobek skupiny automatickeho seskupovani, do ktere vyrobek patri (u hlavniho vyrobku on
		/// sam); vyrobek mimo skupinu null.
		/// </summary>
		public Product MainGroupingProduct
		{
			get
			{
				Product product = Product;
				if (product == null)
					return null;
				if (product.GroupedWithProducts.Count > 0)
					return product.GroupedWithProducts[0].Product;
				if (product.GroupedProducts.Count > 0)
					return product;
				return null;
			}
		}

		/// <summary>
		/// Hodnoty se ctou z produktu.
		/// </summary>
		public object GetValue(string Name)
		{
			return _Product.GetValue(Name);
		}
	}
}
