/*
 * Invoice business object over one InvoiceAttributes record. Order, Account and Currency are each
 * available as a raw key property and as an object property, and both forms read and write the
 * same record field. The object getters pass that field and the cached object to GetPropertyValue
 * and keep the result in the cache field. Scalar properties check their column through
 * CheckAttributes before reading and route writes through SetAttrribute.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.Invoices
{
	/// <summary>
	/// Faktura (tabulka Invoice) k objednavce a uctu: cislo, datum vystaveni a splatnosti, castky bez DPH a s DPH
	/// v mene faktury a priznak uhrazeni.
	/// </summary>
	public class Invoice : ISObjectBase
	{
		private InvoiceAttributes _Attributes = new InvoiceAttributes();
		/// <summary>
		/// Cache fields for the three referenced objects, replaced on each getter call by what
		/// GetPropertyValue returns.
		/// </summary>
		private Order _Order = null;
		private Account _Account = null;
		private Currency _Currency = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates a record only when none is held, so loaded values survive.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new InvoiceAttributes(); }

		public int IDInvoice
		{
			get { CheckAttributes("IDInvoice"); return _Attributes.IDInvoice; }
			set { _Attributes.IDInvoice = SetAttrribute(ref _Attributes.IDInvoice, value); }
		}

		public string InvoiceNumber
		{
			get { CheckAttributes("InvoiceNumber"); return _Attributes.InvoiceNumber; }
			set { _Attributes.InvoiceNumber = SetAttrribute(ref _Attributes.InvoiceNumber, value); }
		}

		public int IDOrder
		{
			get { CheckAttributes("IDOrder"); return _Attributes.IDOrder; }
			set { _Attributes.IDOrder = SetAttrribute(ref _Attributes.IDOrder, value); }
		}

		public Order Order
		{
			// CheckAttributes is called for IDOrder because the order is stored only as that key.
			get { CheckAttributes("IDOrder"); return _Order = (Order)GetPropertyValue("Order", _Order, _Attributes.IDOrder); }
			// Null stores int.MinValue. A non-null order stores its IDOrder, overwriting whatever
			// IDOrder held before.
			set { _Order = (Order)SetProperty(_Order, value, ref _Attributes.IDOrder, value != null ? value.IDOrder : int.MinValue); }
		}

		public int IDAccount
		{
			get { CheckAttributes("IDAccount"); return _Attributes.IDAccount; }
			set { _Attributes.IDAccount = SetAttrribute(ref _Attributes.IDAccount, value); }
		}

		public Account Account
		{
			get { CheckAttributes("IDAccount"); return _Account = (Account)GetPropertyValue("Account", _Account, _Attributes.IDAccount); }
			// Same pattern: null becomes int.MinValue in IDAccount.
			set { _Account = (Account)SetProperty(_Account, value, ref _Attributes.IDAccount, value != null ? value.IDAccount : int.MinValue); }
		}

		public DateTime IssuedOn
		{
			get { CheckAttributes("IssuedOn"); return _Attributes.IssuedOn; }
			set { _Attributes.IssuedOn = SetAttrribute(ref _Attributes.IssuedOn, value); }
		}

		public DateTime DueDate
		{
			get { CheckAttributes("DueDate"); return _Attributes.DueDate; }
			set { _Attributes.DueDate = SetAttrribute(ref _Attributes.DueDate, value); }
		}

		public double TotalPrice
		{
			get { CheckAttributes("TotalPrice"); return _Attributes.TotalPrice; }
			set { _Attributes.TotalPrice = SetAttrribute(ref _Attributes.TotalPrice, value); }
		}

		public double TotalPriceWithVat
		{
			get { CheckAttributes("TotalPriceWithVat"); return _Attributes.TotalPriceWithVat; }
			set { _Attributes.TotalPriceWithVat = SetAttrribute(ref _Attributes.TotalPriceWithVat, value); }
		}

		public int IDCurrency
		{
			get { CheckAttributes("IDCurrency"); return _Attributes.IDCurrency; }
			set { _Attributes.IDCurrency = SetAttrribute(ref _Attributes.IDCurrency, value); }
		}

		public Currency Currency
		{
			get { CheckAttributes("IDCurrency"); return _Currency = (Currency)GetPropertyValue("Currency", _Currency, _Attributes.IDCurrency); }
			// Null stores int.MinValue in IDCurrency. Otherwise the currency's own IDCurrency is
			// stored.
			set { _Currency = (Currency)SetProperty(_Currency, value, ref _Attributes.IDCurrency, value != null ? value.IDCurrency : int.MinValue); }
		}

		public bool Paid
		{
			get { CheckAttributes("Paid"); return _Attributes.Paid; }
			// Paid is a plain flag, and nothing here ties it to the amounts or to DueDate.
			set { _Attributes.Paid = SetAttrribute(ref _Attributes.Paid, value); }
		}

		/// <summary>
		/// The constructors only forward to the base class.
		/// </summary>
		public Invoice(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Invoice(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Invoice(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
