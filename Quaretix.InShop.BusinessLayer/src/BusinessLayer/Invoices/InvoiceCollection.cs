using System;

namespace Quaretix.InShop.BusinessLayer.Invoices
{
	/// <summary>
	/// Seznam faktur (kolekce AllInvoices; faktury uctu a objednavky viz InvoiceCollectionForAccount a
	/// InvoiceCollectionForOrder).
	/// </summary>
	public class InvoiceCollection : BasicCollection
	{
		public InvoiceCollection(BusinessCore core, string Name) : base(core, Name) { }

		public InvoiceCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public InvoiceCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new Invoice this[int index]
		{
			get { return (Invoice)base[index]; }
		}
	}
}
