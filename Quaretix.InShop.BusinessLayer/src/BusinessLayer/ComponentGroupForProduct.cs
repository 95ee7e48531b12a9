/*
 * Business object for a named, ordered group of components that belongs to a product. Each
 * property reads or writes a field of ComponentGroupForProductAttributes through CheckAttributes
 * and SetAttrribute. The owning product is stored only as the plain key IDProduct; no Product
 * object is resolved here. Ordering is an integer sort key that starts as int.MinValue until set.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Skupina komponent vyrobku (tabulka ComponentGroupForProduct): pojmenovana skupina, ze ktere zakaznik
	/// k vyrobku vybira komponenty.
	/// </summary>
	public class ComponentGroupForProduct : BaseBusinessObject
	{
		private ComponentGroupForProductAttributes _Attributes = new ComponentGroupForProductAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ComponentGroupForProductAttributes(); }

		public int IDComponentGroupForProduct
		{
			get { CheckAttributes("IDComponentGroupForProduct"); return _Attributes.IDComponentGroupForProduct; }
			set { _Attributes.IDComponentGroupForProduct = SetAttrribute(ref _Attributes.IDComponentGroupForProduct, value); }
		}

		/// <summary>
		/// Plain foreign key of the owning product. Setting it does not validate that the product
		/// exists.
		/// </summary>
		public int IDProduct
		{
			get { CheckAttributes("IDProduct"); return _Attributes.IDProduct; }
			set { _Attributes.IDProduct = SetAttrribute(ref _Attributes.IDProduct, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		/// <summary>
		/// Defaults to int.MinValue, so an unset ordering sorts before every assigned value.
		/// </summary>
		public int Ordering
		{
			get { CheckAttributes("Ordering"); return _Attributes.Ordering; }
			set { _Attributes.Ordering = SetAttrribute(ref _Attributes.Ordering, value); }
		}

		public ComponentGroupForProduct(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ComponentGroupForProduct(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ComponentGroupForProduct(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
