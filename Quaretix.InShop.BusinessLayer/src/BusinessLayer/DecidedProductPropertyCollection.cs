/*
 * Typed list of DecidedProductProperty objects. The constructor taking an Owner ties the list to
 * an owning object. The hiding indexer casts each base item and throws InvalidCastException for
 * any other type.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Zvolene parametry objednaneho vyrobku (kolekce DecidedProductProperties, vlastnik objednany vyrobek).
	/// </summary>
	public class DecidedProductPropertyCollection : BasicCollection
	{
		public DecidedProductPropertyCollection(BusinessCore core, string Name) : base(core, Name) { }

		public DecidedProductPropertyCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public DecidedProductPropertyCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new DecidedProductProperty this[int index]
		{
			get { return (DecidedProductProperty)base[index]; }
		}
	}
}
