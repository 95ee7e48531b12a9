/*
 * Business object linking a gift price range, by IDOrderGiftRange, to one product. The product is
 * reached through IDProduct and cached in _Product. IDOrderGiftRange is kept only as a key, with
 * no object property for the range.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.OrderGifts
{
	/// <summary>
	/// Vyrobek nabizeny jako darek v cenovem pasmu (tabulka OrderGiftProduct).
	/// </summary>
	public class OrderGiftProduct : BaseBusinessObject
	{
		private OrderGiftProductAttributes _Attributes = new OrderGiftProductAttributes();
		private Product _Product = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new OrderGiftProductAttributes(); }

		public int IDOrderGiftProduct
		{
			get { CheckAttributes("IDOrderGiftProduct"); return _Attributes.IDOrderGiftProduct; }
			set { _Attributes.IDOrderGiftProduct = SetAttrribute(ref _Attributes.IDOrderGiftProduct, value); }
		}

		public int IDOrderGiftRange
		{
			get { CheckAttributes("IDOrderGiftRange"); return _Attributes.IDOrderGiftRange; }
			set { _Attributes.IDOrderGiftRange = SetAttrribute(ref _Attributes.IDOrderGiftRange, value); }
		}

		public int IDProduct
		{
			get { CheckAttributes("IDProduct"); return _Attributes.IDProduct; }
			set { _Attributes.IDProduct = SetAttrribute(ref _Attributes.IDProduct, value); }
		}

		public Product Product
		{
			// Unlike the other object getters, this one reads the key through the IDProduct
			// property instead of calling CheckAttributes itself. The effect is the same, because
			// that getter calls CheckAttributes("IDProduct") before returning the field.
			get { return _Product = (Product)GetPropertyValue("Product", _Product, IDProduct); }
			// A null product stores int.MinValue as the key.
			set { _Product = (Product)SetProperty(_Product, value, ref _Attributes.IDProduct, value != null ? value.IDProduct : int.MinValue); }
		}

		public OrderGiftProduct(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public OrderGiftProduct(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public OrderGiftProduct(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
