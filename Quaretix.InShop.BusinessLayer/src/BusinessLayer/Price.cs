/*
 * Business object for a price row, keeping its columns in PriceAttributes. Scalar getters call
 * CheckAttributes with the column name and setters route through SetAttrribute by reference.
 * PriceList is loaded lazily from IDPriceList and cached in _PriceList, and assigning it writes
 * the list's ID, or int.MinValue for null, into that key.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Cena vyrobku v ceniku (tabulka Price): hodnota pro vyrobek IDProduct v ceniku IDPriceList.
	/// </summary>
	public class Price : BaseBusinessObject
	{
		private PriceAttributes _Attributes = new PriceAttributes();
		/// <summary>
		/// Cache for the loaded PriceList, replaced by GetPropertyValue's result on each read.
		/// </summary>
		private PriceList _PriceList = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates attributes only when the field is null.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new PriceAttributes(); }

		public int IDPrice
		{
			get { CheckAttributes("IDPrice"); return _Attributes.IDPrice; }
			set { _Attributes.IDPrice = SetAttrribute(ref _Attributes.IDPrice, value); }
		}

		public int IDProduct
		{
			get { CheckAttributes("IDProduct"); return _Attributes.IDProduct; }
			set { _Attributes.IDProduct = SetAttrribute(ref _Attributes.IDProduct, value); }
		}

		public int IDPriceList
		{
			get { CheckAttributes("IDPriceList"); return _Attributes.IDPriceList; }
			set { _Attributes.IDPriceList = SetAttrribute(ref _Attributes.IDPriceList, value); }
		}

		/// <summary>
		/// Starts as NaN until set or loaded; NaN is unequal to every number, itself included, so
		/// test it with double.IsNaN.
		/// </summary>
		public double Value
		{
			get { CheckAttributes("Value"); return _Attributes.Value; }
			set { _Attributes.Value = SetAttrribute(ref _Attributes.Value, value); }
		}

		public PriceList PriceList
		{
			// Reads the key through the IDPriceList property, which performs the CheckAttributes
			// call itself.
			get { return _PriceList = (PriceList)GetPropertyValue("PriceList", _PriceList, IDPriceList); }
			set { _PriceList = (PriceList)SetProperty(_PriceList, value, ref _Attributes.IDPriceList, value != null ? value.IDPriceList : int.MinValue); }
		}

		public Price(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Price(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Price(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
