/*
 * Business object for an order. Scalar fields live in OrderAttributes, and each linked object
 * (account, delivery and invoice address, delivery and payment method, currency) is cached in a
 * private field next to its stored key. Object getters pass the cached instance and the key to
 * GetPropertyValue and keep the result. Object setters pass both to SetProperty together with the
 * new object's key, or int.MinValue for null. The ordered products form an owned collection that
 * SaveAttrs writes or deletes together with the order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Objednavka (tabulka [Order]) uctu se stavem State (EnumOrderState nebo vlastni stav z OrderStateMappings),
	/// dodaci a fakturacni adresou, zpusobem dopravy a platby a objednanymi vyrobky (OrderedProducts).
	/// </summary>
	public partial class Order : ISObjectBase
	{
		private OrderAttributes _Attributes = new OrderAttributes();
		private Account _Account = null;
		private Address _DeliveryAddress = null;
		private Address _InvoiceAddress = null;
		private DeliveryMethod _DeliveryMethod = null;
		private PaymentMethod _PaymentMethod = null;
		private Currency _Currency = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new OrderAttributes(); }

		public int IDOrder
		{
			get { CheckAttributes("IDOrder"); return _Attributes.IDOrder; }
			set { _Attributes.IDOrder = SetAttrribute(ref _Attributes.IDOrder, value); }
		}

		public string OrderNumber
		{
			get { CheckAttributes("OrderNumber"); return _Attributes.OrderNumber; }
			set { _Attributes.OrderNumber = SetAttrribute(ref _Attributes.OrderNumber, value); }
		}

		public int IDAccount
		{
			get { CheckAttributes("IDAccount"); return _Attributes.IDAccount; }
			set { _Attributes.IDAccount = SetAttrribute(ref _Attributes.IDAccount, value); }
		}

		public Account Account
		{
			get { CheckAttributes("IDAccount"); return _Account = (Account)GetPropertyValue("Account", _Account, _Attributes.IDAccount); }
			set { _Account = (Account)SetProperty(_Account, value, ref _Attributes.IDAccount, value != null ? value.IDAccount : int.MinValue); }
		}

		public short State
		{
			get { CheckAttributes("State"); return _Attributes.State; }
			set { _Attributes.State = SetAttrribute(ref _Attributes.State, value); }
		}

		public DateTime CreatedOn
		{
			get { CheckAttributes("CreatedOn"); return _Attributes.CreatedOn; }
			set { _Attributes.CreatedOn = SetAttrribute(ref _Attributes.CreatedOn, value); }
		}

		public int IDDeliveryAddress
		{
			get { CheckAttributes("IDDeliveryAddress"); return _Attributes.IDDeliveryAddress; }
			set { _Attributes.IDDeliveryAddress = SetAttrribute(ref _Attributes.IDDeliveryAddress, value); }
		}

		public Address DeliveryAddress
		{
			get { CheckAttributes("IDDeliveryAddress"); return _DeliveryAddress = (Address)GetPropertyValue("DeliveryAddress", _DeliveryAddress, _Attributes.IDDeliveryAddress); }
			// DeliveryAddress and InvoiceAddress both take Address objects and store IDAddress,
			// each in its own key field; nothing here stops both from holding the same address.
			set { _DeliveryAddress = (Address)SetProperty(_DeliveryAddress, value, ref _Attributes.IDDeliveryAddress, value != null ? value.IDAddress : int.MinValue); }
		}

		public int IDInvoiceAddress
		{
			get { CheckAttributes("IDInvoiceAddress"); return _Attributes.IDInvoiceAddress; }
			set { _Attributes.IDInvoiceAddress = SetAttrribute(ref _Attributes.IDInvoiceAddress, value); }
		}

		public Address InvoiceAddress
		{
			get { CheckAttributes("IDInvoiceAddress"); return _InvoiceAddress = (Address)GetPropertyValue("InvoiceAddress", _InvoiceAddress, _Attributes.IDInvoiceAddress); }
			set { _InvoiceAddress = (Address)SetProperty(_InvoiceAddress, value, ref _Attributes.IDInvoiceAddress, value != null ? value.IDAddress : int.MinValue); }
		}

		public int IDDeliveryMethod
		{
			get { CheckAttributes("IDDeliveryMethod"); return _Attributes.IDDeliveryMethod; }
			set { _Attributes.IDDeliveryMethod = SetAttrribute(ref _Attributes.IDDeliveryMethod, value); }
		}

		public DeliveryMethod DeliveryMethod
		{
			get { CheckAttributes("IDDeliveryMethod"); return _DeliveryMethod = (DeliveryMethod)GetPropertyValue("DeliveryMethod", _DeliveryMethod, _Attributes.IDDeliveryMethod); }
			set { _DeliveryMethod = (DeliveryMethod)SetProperty(_DeliveryMethod, value, ref _Attributes.IDDeliveryMethod, value != null ? value.IDDeliveryMethod : int.MinValue); }
		}

		public int IDPaymentMethod
		{
			get { CheckAttributes("IDPaymentMethod"); return _Attributes.IDPaymentMethod; }
			set { _Attributes.IDPaymentMethod = SetAttrribute(ref _Attributes.IDPaymentMethod, value); }
		}

		public PaymentMethod PaymentMethod
		{
			get { CheckAttributes("IDPaymentMethod"); return _PaymentMethod = (PaymentMethod)GetPropertyValue("PaymentMethod", _PaymentMethod, _Attributes.IDPaymentMethod); }
			set { _PaymentMethod = (PaymentMethod)SetProperty(_PaymentMethod, value, ref _Attributes.IDPaymentMethod, value != null ? value.IDPaymentMethod : int.MinValue); }
		}

		public int IDCurrency
		{
			get { CheckAttributes("IDCurrency"); return _Attributes.IDCurrency; }
			set { _Attributes.IDCurrency = SetAttrribute(ref _Attributes.IDCurrency, value); }
		}

		public Currency Currency
		{
			get { CheckAttributes("IDCurrency"); return _Currency = (Currency)GetPropertyValue("Currency", _Currency, _Attributes.IDCurrency); }
			set { _Currency = (Currency)SetProperty(_Currency, value, ref _Attributes.IDCurrency, value != null ? value.IDCurrency : int.MinValue); }
		}

		/// <summary>
		/// Vernostni body ziskane za objednavku.
		/// </summary>
		public double GainedPoints
		{
			get { CheckAttributes("GainedPoints"); return _Attributes.GainedPoints; }
			set { _Attributes.GainedPoints = SetAttrribute(ref _Attributes.GainedPoints, value); }
		}

		/// <summary>
		/// Vernostni body, kterymi se objednavka platila.
		/// </summary>
		public double UsedPoints
		{
			get { CheckAttributes("UsedPoints"); return _Attributes.UsedPoints; }
			set { _Attributes.UsedPoints = SetAttrribute(ref _Attributes.UsedPoints, value); }
		}

		public string Note
		{
			get { CheckAttributes("Note"); return _Attributes.Note; }
			set { _Attributes.Note = SetAttrribute(ref _Attributes.Note, value); }
		}

		private OrderedProductCollection _OrderedProducts = null;

		/// <summary>
		/// Objednane vyrobky (bez komponent sestav); pridane se ulozi s objednavkou.
		/// </summary>
		public OrderedProductCollection OrderedProducts
		{
			get
			{
				// Built on first access with the order as owner. Reading Count through this
				// property, or reading OrderedItemsPriceWithVat, therefore always creates the
				// collection.
				if (_OrderedProducts == null)
					_OrderedProducts = new OrderedProductCollection(_BusinessCore, "OrderedProducts", this);
				return _OrderedProducts;
			}
		}

		/// <summary>
		/// Cena objednanych vyrobku s DPH (soucet AllPiecesPriceWithVAT).
		/// </summary>
		public double OrderedItemsPriceWithVat
		{
			get
			{
				// Sums Pieces times PiecePriceWithVAT over the ordered products. For example, 2
				// pieces at 121.0 plus 0.5 pieces at 50.0 gives 242.0 + 25.0 = 267.0, and an order
				// with no products gives 0.0.
				double sum = 0.0;
				for (int i = 0; i < OrderedProducts.Count; i++)
					sum += OrderedProducts[i].AllPiecesPriceWithVAT;
				return sum;
			}
		}

		/// <summary>
		/// Nova objednavka dostane datum vytvoreni; po jejim zapisu se ulozi objednane vyrobky. Smazana
		/// objednavka smaze sve vyrobky (s komponentami a zvolenymi parametry).
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			// A new order still holding DBEngine.DATETIME_NULL_VALUE, the default in
			// OrderAttributes, gets the current local time. A date that is already set is kept,
			// and an order that is not new is never re-stamped.
			if (IsNew && CreatedOn == DBEngine.DATETIME_NULL_VALUE)
				CreatedOn = DateTime.Now;
			// Deleting a saved order first marks each ordered product deleted and saves it without
			// a version check, so the products are handled before the order itself. The loop goes
			// through the OrderedProducts property, which builds the collection if it was never
			// touched, so every product is reached. A new order marked deleted skips this loop.
			if (IsSignedAsDeleted && !IsNew)
			{
				for (int i = 0; i < OrderedProducts.Count; i++)
				{
					OrderedProducts[i].SignedAsDeleted();
					OrderedProducts[i].Save(false);
				}
			}
			// The order is written before its new products are linked, so the Order setter below
			// reads the IDOrder the order holds after this call.
			base.SaveAttrs(CheckVersion);
			// Uses the field rather than the property, so a collection that was never accessed is
			// neither created nor saved; a deleted order skips this step too.
			if (_OrderedProducts != null && !IsSignedAsDeleted)
			{
				// Only new products are pointed at this order; existing ones keep their stored
				// IDOrder.
				for (int i = 0; i < _OrderedProducts.Count; i++)
					if (_OrderedProducts[i].IsNew)
						_OrderedProducts[i].Order = this;
				_OrderedProducts.SaveCollection(CheckVersion);
			}
		}

		public Order(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Order(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Order(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
