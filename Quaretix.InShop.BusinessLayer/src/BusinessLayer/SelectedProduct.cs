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
		/// Hodnoty se ctou z produktu.
		/// </summary>
		public object GetValue(string Name)
		{
			return _Product.GetValue(Name);
		}
	}
}
