/*
 * Links one discount to one rights holder. Each side is stored twice: as a raw key in
 * DiscountForRightsHolderAttributes and as a cached object in _Discount or _RightsHolder. The
 * object getters check the key's attribute name, pass the cached object and the key to
 * GetPropertyValue, and keep whatever comes back as the new cache. The object setters hand the
 * cache, the new object and the key field to SetProperty.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Prirazeni slevy drziteli prav (tabulka DiscountForRightsHolder).
	/// </summary>
	public class DiscountForRightsHolder : BaseBusinessObject
	{
		private DiscountForRightsHolderAttributes _Attributes = new DiscountForRightsHolderAttributes();
		private Discount _Discount = null;
		private RightsHolder _RightsHolder = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new DiscountForRightsHolderAttributes(); }

		public int IDDiscountForRightsHolder
		{
			get { CheckAttributes("IDDiscountForRightsHolder"); return _Attributes.IDDiscountForRightsHolder; }
			set { _Attributes.IDDiscountForRightsHolder = SetAttrribute(ref _Attributes.IDDiscountForRightsHolder, value); }
		}

		public int IDDiscount
		{
			get { CheckAttributes("IDDiscount"); return _Attributes.IDDiscount; }
			// Setting the raw key leaves the cached _Discount untouched.
			set { _Attributes.IDDiscount = SetAttrribute(ref _Attributes.IDDiscount, value); }
		}

		public Discount Discount
		{
			get { CheckAttributes("IDDiscount"); return _Discount = (Discount)GetPropertyValue("Discount", _Discount, _Attributes.IDDiscount); }
			// The key is taken from the assigned object at the moment of assignment, so that
			// object should already have its key. Assigning null stores int.MinValue, which is the
			// key's starting value.
			set { _Discount = (Discount)SetProperty(_Discount, value, ref _Attributes.IDDiscount, value != null ? value.IDDiscount : int.MinValue); }
		}

		public int IDRightsHolder
		{
			get { CheckAttributes("IDRightsHolder"); return _Attributes.IDRightsHolder; }
			set { _Attributes.IDRightsHolder = SetAttrribute(ref _Attributes.IDRightsHolder, value); }
		}

		public RightsHolder RightsHolder
		{
			get { CheckAttributes("IDRightsHolder"); return _RightsHolder = (RightsHolder)GetPropertyValue("RightsHolder", _RightsHolder, _Attributes.IDRightsHolder); }
			set { _RightsHolder = (RightsHolder)SetProperty(_RightsHolder, value, ref _Attributes.IDRightsHolder, value != null ? value.IDRightsHolder : int.MinValue); }
		}

		public DiscountForRightsHolder(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public DiscountForRightsHolder(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public DiscountForRightsHolder(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
