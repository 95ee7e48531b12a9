/*
 * Business object for one product-to-discount link, with columns in ProductInDiscountAttributes.
 * Getters call CheckAttributes before reading and setters go through SetAttrribute by reference.
 * IDProduct and IDDiscount are exposed only as raw ints, without typed properties.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Zarazeni vyrobku do slevy (tabulka ProductInDiscount): sleva IDDiscount plati pro vyrobek IDProduct.
	/// </summary>
	public class ProductInDiscount : BaseBusinessObject
	{
		/// <summary>
		/// Created before the base constructor runs, since field initializers run first.
		/// </summary>
		private ProductInDiscountAttributes _Attributes = new ProductInDiscountAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates attributes only when the field is null.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ProductInDiscountAttributes(); }

		public int IDProductInDiscount
		{
			get { CheckAttributes("IDProductInDiscount"); return _Attributes.IDProductInDiscount; }
			set { _Attributes.IDProductInDiscount = SetAttrribute(ref _Attributes.IDProductInDiscount, value); }
		}

		public int IDProduct
		{
			get { CheckAttributes("IDProduct"); return _Attributes.IDProduct; }
			set { _Attributes.IDProduct = SetAttrribute(ref _Attributes.IDProduct, value); }
		}

		public int IDDiscount
		{
			get { CheckAttributes("IDDiscount"); return _Attributes.IDDiscount; }
			set { _Attributes.IDDiscount = SetAttrribute(ref _Attributes.IDDiscount, value); }
		}

		/// <summary>
		/// Constructors forward to BaseBusinessObject: by key, from ObjectData for a named
		/// property, or empty.
		/// </summary>
		public ProductInDiscount(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ProductInDiscount(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ProductInDiscount(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
