/*
 * Business object for a price list on ISObjectBase, with columns in PriceListAttributes. Getters
 * call CheckAttributes first and setters go through SetAttrribute by reference. Supplier is a
 * typed view over IDSupplier, loaded through GetPropertyValue and cached in _Supplier.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Cenik (tabulka PriceList).
	/// </summary>
	public class PriceList : ISObjectBase
	{
		private PriceListAttributes _Attributes = new PriceListAttributes();
		/// <summary>
		/// Cache for the loaded Supplier.
		/// </summary>
		private Supplier _Supplier = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates attributes only when the field is null.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new PriceListAttributes(); }

		public int IDPriceList
		{
			get { CheckAttributes("IDPriceList"); return _Attributes.IDPriceList; }
			set { _Attributes.IDPriceList = SetAttrribute(ref _Attributes.IDPriceList, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		/// <summary>
		/// Dodavatel, jehoz je cenik; null = cenik obchodu.
		/// </summary>
		public Supplier Supplier
		{
			get { CheckAttributes("IDSupplier"); return _Supplier = (Supplier)GetPropertyValue("Supplier", _Supplier, _Attributes.IDSupplier); }
			// Assigning null writes int.MinValue into IDSupplier.
			set { _Supplier = (Supplier)SetProperty(_Supplier, value, ref _Attributes.IDSupplier, value != null ? value.IDSupplier : int.MinValue); }
		}

		public PriceList(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public PriceList(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public PriceList(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
