/*
 * Invoice collection whose owner must be an Account; items are still read as Invoice through the
 * inherited indexer.
 */
using System;

namespace Quaretix.InShop.BusinessLayer.Invoices
{
	/// <summary>
	/// Faktury uctu (kolekce InvoicesForAccount, vlastnik ucet).
	/// </summary>
	public class InvoiceCollectionForAccount : InvoiceCollection
	{
		/// <summary>
		/// Typing the owner as Account means only an account can own this list; Name is passed on
		/// unchanged.
		/// </summary>
		public InvoiceCollectionForAccount(BusinessCore core, string Name, Account Owner) : base(core, Name, Owner) { }

		public InvoiceCollectionForAccount(BasicCollection ParentCollection) : base(ParentCollection) { }
	}
}
