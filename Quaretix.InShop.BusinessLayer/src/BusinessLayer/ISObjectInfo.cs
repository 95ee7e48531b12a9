/*
 * Wraps one ISObjectInfoAttributes record. Scalar properties check their column with
 * CheckAttributes before reading and write through SetAttrribute. Product is resolved from the
 * IDProduct field that the record stores.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Udaj datove tabulky objektu (tabulka ISObjectInfo): jmeno a hodnota udaje objektu (IDISObject), pripadne
	/// udaje objektu k vyrobku (Product, napr. cislo vyrobku u zakaznika).
	/// </summary>
	public class ISObjectInfo : BaseBusinessObject
	{
		private ISObjectInfoAttributes _Attributes = new ISObjectInfoAttributes();
		/// <summary>
		/// Cached product, refreshed through GetPropertyValue on each read of Product.
		/// </summary>
		private Product _Product = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Keeps an existing record and creates one only when it is null.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ISObjectInfoAttributes(); }

		public int IDISObjectInfo
		{
			get { CheckAttributes("IDISObjectInfo"); return _Attributes.IDISObjectInfo; }
			set { _Attributes.IDISObjectInfo = SetAttrribute(ref _Attributes.IDISObjectInfo, value); }
		}

		/// <summary>
		/// IDISObject is a plain key, and no object property resolves it here.
		/// </summary>
		public int IDISObject
		{
			get { CheckAttributes("IDISObject"); return _Attributes.IDISObject; }
			set { _Attributes.IDISObject = SetAttrribute(ref _Attributes.IDISObject, value); }
		}

		/// <summary>
		/// Vyrobek, ke kteremu udaj patri; null = udaj objektu samotneho.
		/// </summary>
		public Product Product
		{
			// The check is made for the IDProduct column because the product itself is kept only
			// as that key.
			get { CheckAttributes("IDProduct"); return _Product = (Product)GetPropertyValue("Product", _Product, _Attributes.IDProduct); }
			// Setting null writes int.MinValue into IDProduct. Otherwise the product's own
			// IDProduct is copied in.
			set { _Product = (Product)SetProperty(_Product, value, ref _Attributes.IDProduct, value != null ? value.IDProduct : int.MinValue); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public string Value
		{
			get { CheckAttributes("Value"); return _Attributes.Value; }
			set { _Attributes.Value = SetAttrribute(ref _Attributes.Value, value); }
		}

		/// <summary>
		/// The constructors only forward to the base class.
		/// </summary>
		public ISObjectInfo(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ISObjectInfo(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ISObjectInfo(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
