/*
 * Wraps one product's category entry for an external comparison service, kept in
 * ExternalCategoryForProductAttributes. The product is referenced only by the raw key IDProduct,
 * not by a cached object. ServiceName and CategoryPath are plain strings that start empty. Getters
 * call CheckAttributes with the property name before reading, setters store what SetAttrribute
 * returns, and the three constructors pass straight through to the base class.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Kategorie vyrobku ve srovnavaci sluzbe (tabulka ExternalCategoryForProduct): jmeno sluzby a cesta
	/// kategorie (jako ExternalCategoryFor* urovne).
	/// </summary>
	public class ExternalCategoryForProduct : BaseBusinessObject
	{
		private ExternalCategoryForProductAttributes _Attributes = new ExternalCategoryForProductAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Rebuilt only when null, so an existing holder keeps its values.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ExternalCategoryForProductAttributes(); }

		public int IDExternalCategoryForProduct
		{
			get { CheckAttributes("IDExternalCategoryForProduct"); return _Attributes.IDExternalCategoryForProduct; }
			set { _Attributes.IDExternalCategoryForProduct = SetAttrribute(ref _Attributes.IDExternalCategoryForProduct, value); }
		}

		/// <summary>
		/// There is no Product property here; changing this number does not touch any cached
		/// object.
		/// </summary>
		public int IDProduct
		{
			get { CheckAttributes("IDProduct"); return _Attributes.IDProduct; }
			set { _Attributes.IDProduct = SetAttrribute(ref _Attributes.IDProduct, value); }
		}

		public string ServiceName
		{
			get { CheckAttributes("ServiceName"); return _Attributes.ServiceName; }
			set { _Attributes.ServiceName = SetAttrribute(ref _Attributes.ServiceName, value); }
		}

		public string CategoryPath
		{
			get { CheckAttributes("CategoryPath"); return _Attributes.CategoryPath; }
			set { _Attributes.CategoryPath = SetAttrribute(ref _Attributes.CategoryPath, value); }
		}

		public ExternalCategoryForProduct(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ExternalCategoryForProduct(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ExternalCategoryForProduct(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
