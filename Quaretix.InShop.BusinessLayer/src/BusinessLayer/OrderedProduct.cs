/*
 * Business object for one line of an order. Names, catalogue number, quantity, unit and prices are
 * held in OrderedProductAttributes, and the line is tied to its order by IDOrder. A line that is
 * an assembly owns two lazily built collections, its component links and its chosen property
 * values, which SaveAttrs writes or deletes together with the line. A new component's own
 * OrderedProduct is saved under the same order with IsComponent set.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Objednany vyrobek (tabulka OrderedProduct): nazvy, katalogove cislo, pocet kusu a ceny v dobe objednavky.
	/// Komponenty sestavy (ComponentOfOrderedProducts) jsou take objednane vyrobky, oznacene IsComponent.
	/// </summary>
	public class OrderedProduct : BaseBusinessObject
	{
		private OrderedProductAttributes _Attributes = new OrderedProductAttributes();
		private Order _Order = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new OrderedProductAttributes(); }

		public int IDOrderedProduct
		{
			get { CheckAttributes("IDOrderedProduct"); return _Attributes.IDOrderedProduct; }
			set { _Attributes.IDOrderedProduct = SetAttrribute(ref _Attributes.IDOrderedProduct, value); }
		}

		public int IDOrder
		{
			get { CheckAttributes("IDOrder"); return _Attributes.IDOrder; }
			set { _Attributes.IDOrder = SetAttrribute(ref _Attributes.IDOrder, value); }
		}

		public Order Order
		{
			get { CheckAttributes("IDOrder"); return _Order = (Order)GetPropertyValue("Order", _Order, _Attributes.IDOrder); }
			set { _Order = (Order)SetProperty(_Order, value, ref _Attributes.IDOrder, value != null ? value.IDOrder : int.MinValue); }
		}

		public int IDProduct
		{
			get { CheckAttributes("IDProduct"); return _Attributes.IDProduct; }
			set { _Attributes.IDProduct = SetAttrribute(ref _Attributes.IDProduct, value); }
		}

		public bool IsComponent
		{
			get { CheckAttributes("IsComponent"); return _Attributes.IsComponent; }
			set { _Attributes.IsComponent = SetAttrribute(ref _Attributes.IsComponent, value); }
		}

		public string ProductNameForCust
		{
			get { CheckAttributes("ProductNameForCust"); return _Attributes.ProductNameForCust; }
			set { _Attributes.ProductNameForCust = SetAttrribute(ref _Attributes.ProductNameForCust, value); }
		}

		public string ProductNameForMerch
		{
			get { CheckAttributes("ProductNameForMerch"); return _Attributes.ProductNameForMerch; }
			set { _Attributes.ProductNameForMerch = SetAttrribute(ref _Attributes.ProductNameForMerch, value); }
		}

		public string CatalogueNumber
		{
			get { CheckAttributes("CatalogueNumber"); return _Attributes.CatalogueNumber; }
			set { _Attributes.CatalogueNumber = SetAttrribute(ref _Attributes.CatalogueNumber, value); }
		}

		public double Pieces
		{
			get { CheckAttributes("Pieces"); return _Attributes.Pieces; }
			set { _Attributes.Pieces = SetAttrribute(ref _Attributes.Pieces, value); }
		}

		public string MeasurementUnit
		{
			get { CheckAttributes("MeasurementUnit"); return _Attributes.MeasurementUnit; }
			set { _Attributes.MeasurementUnit = SetAttrribute(ref _Attributes.MeasurementUnit, value); }
		}

		public double PiecePrice
		{
			get { CheckAttributes("PiecePrice"); return _Attributes.PiecePrice; }
			set { _Attributes.PiecePrice = SetAttrribute(ref _Attributes.PiecePrice, value); }
		}

		public double PiecePriceWithVAT
		{
			get { CheckAttributes("PiecePriceWithVAT"); return _Attributes.PiecePriceWithVAT; }
			set { _Attributes.PiecePriceWithVAT = SetAttrribute(ref _Attributes.PiecePriceWithVAT, value); }
		}

		public double VATRateValue
		{
			get { CheckAttributes("VATRateValue"); return _Attributes.VATRateValue; }
			set { _Attributes.VATRateValue = SetAttrribute(ref _Attributes.VATRateValue, value); }
		}

		/// <summary>
		/// Both fields are typed as BasicCollection and cast back to their concrete type by the
		/// properties below.
		/// </summary>
		private BasicCollection _ComponentOfOrderedProducts = null;
		private BasicCollection _DecidedProductProperties = null;

		public double AllPiecesPrice
		{
			// Pieces is a double, so fractional quantities work: 2.5 pieces at 40.0 give 100.0,
			// and nothing here rounds the result.
			get { return Pieces * PiecePrice; }
		}

		public double AllPiecesPriceWithVAT
		{
			// Uses the VAT-inclusive unit price, so 2.5 pieces at 48.4 give 121.0.
			// Order.OrderedItemsPriceWithVat sums this value over the order's lines.
			get { return Pieces * PiecePriceWithVAT; }
		}

		/// <summary>
		/// Komponenty objednane sestavy.
		/// </summary>
		public ComponentOfOrderedProductCollection ComponentOfOrderedProducts
		{
			get
			{
				// Created on first access with this line as owner. The deletion path in SaveAttrs
				// uses this property, so deletion always builds the collection.
				if (_ComponentOfOrderedProducts == null)
					_ComponentOfOrderedProducts = new ComponentOfOrderedProductCollection(_BusinessCore, "ComponentOfOrderedProducts", this);
				return (ComponentOfOrderedProductCollection)_ComponentOfOrderedProducts;
			}
		}

		/// <summary>
		/// Zvolene hodnoty parametru vyrobku.
		/// </summary>
		public DecidedProductPropertyCollection DecidedProductProperties
		{
			get
			{
				// Built the same way; deletion in SaveAttrs also goes through this property.
				if (_DecidedProductProperties == null)
					_DecidedProductProperties = new DecidedProductPropertyCollection(_BusinessCore, "DecidedProductProperties", this);
				return (DecidedProductPropertyCollection)_DecidedProductProperties;
			}
		}

		/// <summary>
		/// Pridane komponenty a parametry se ulozi po vyrobku; smazany vyrobek smaze i je (komponenty
		/// vcetne jejich objednanych vyrobku).
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			// Deleting a saved line removes its children first: each component link, then that
			// component's own ordered product, then every chosen property value, all saved without
			// a version check.
			if (IsSignedAsDeleted && !IsNew)
			{
				for (int i = 0; i < ComponentOfOrderedProducts.Count; i++)
				{
					ComponentOfOrderedProduct component = ComponentOfOrderedProducts[i];
					// The component's product is read before the component is marked deleted and
					// saved, and it is skipped when null.
					OrderedProduct componentProduct = component.OrderedProductBase;
					component.SignedAsDeleted();
					component.Save(false);
					if (componentProduct != null)
					{
						componentProduct.SignedAsDeleted();
						componentProduct.Save(false);
					}
				}
				for (int i = 0; i < DecidedProductProperties.Count; i++)
				{
					DecidedProductProperties[i].SignedAsDeleted();
					DecidedProductProperties[i].Save(false);
				}
			}
			// The line itself is written only after its children are deleted, and before new
			// children receive IDOrderedProduct below.
			base.SaveAttrs(CheckVersion);
			if (IsSignedAsDeleted)
				return;
			// Tests the field so an untouched collection is not created. The body then reads
			// elements through the property, which returns the same instance once the field is
			// set.
			if (_ComponentOfOrderedProducts != null)
				for (int i = 0; i < _ComponentOfOrderedProducts.Count; i++)
				{
					ComponentOfOrderedProduct component = ComponentOfOrderedProducts[i];
					OrderedProduct componentProduct = component.OrderedProductBase;
					// Only a new component product is attached here. It joins this line's own
					// Order, is flagged IsComponent, and is saved before the component link is
					// saved.
					if (componentProduct != null && componentProduct.IsNew)
					{
						componentProduct.Order = Order;
						componentProduct.IsComponent = true;
						componentProduct.Save(CheckVersion);
					}
					// Every component link, new or existing, is set to this line's key and saved
					// with the caller's CheckVersion.
					component.IDOrderedProduct = IDOrderedProduct;
					component.Save(CheckVersion);
				}
			if (_DecidedProductProperties != null)
				for (int i = 0; i < _DecidedProductProperties.Count; i++)
				{
					// Each chosen property value likewise gets this line's key before it is saved.
					DecidedProductProperties[i].IDOrderedProduct = IDOrderedProduct;
					DecidedProductProperties[i].Save(CheckVersion);
				}
		}

		public OrderedProduct(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public OrderedProduct(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public OrderedProduct(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
