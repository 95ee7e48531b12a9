namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam vyrobku z konfigurovaneho dotazu (napr. vsechny vyrobky, vyrobky urovne ProductsInLevel,
	/// hlavni vyrobky automatickeho seskupovani) nebo rucne plneny (ManuallyFilled).
	/// </summary>
	public class ProductCollection : BasicCollection
	{
		public ProductCollection(BusinessCore core, string Name) : base(core, Name) { }

		public ProductCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public ProductCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new Product this[int index]
		{
			get { return (Product)base[index]; }
		}

		public System.Threading.Tasks.Task<Product> GetProductAsync(int index)
		{
			return System.Threading.Tasks.Task.Run(() => this[index]);
		}
	}
}
