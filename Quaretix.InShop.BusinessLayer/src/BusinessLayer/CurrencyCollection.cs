/*
 * Typed list of Currency objects. The hiding indexer casts each base item to Currency, so an item
 * of any other type throws InvalidCastException.
 */
namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam men (kolekce Currencies).
	/// </summary>
	public class CurrencyCollection : BasicCollection
	{
		public CurrencyCollection(BusinessCore core, string Name) : base(core, Name) { }

		public CurrencyCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new Currency this[int index]
		{
			get { return (Currency)base[index]; }
		}
	}
}
