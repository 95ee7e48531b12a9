/*
 * Invoice collection whose owner must be an Order; items are still read as Invoice through the
 * inherited indexer.
 */
using System;

namespace Quaretix.InShop.BusinessLayer.Invoices
{
	/// <summary>
	/// Faktury objednavky (kolekce InvoicesForOrder, vlastnik objednavka).
	/// </summary>
	public class InvoiceCollectionForOrder : InvoiceCollection
	{
		/// <summary>
		/// Typing the owner as Order means only an order can own this list; Name is passed on
		/// unchanged.
		/// </summary>
		public InvoiceCollectionForOrder(BusinessCore core, string Name, Order Owner) : base(core, Name, Owner) { }

		public InvoiceCollectionForOrder(BasicCollection ParentCollection) : base(ParentCollection) { }
	}
}
