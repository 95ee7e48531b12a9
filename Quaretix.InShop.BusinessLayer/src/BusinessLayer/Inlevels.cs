/*
 * Links one product to one level through a record that holds both keys plus the Inherited and
 * Hidden flags. Each key is exposed twice, as an int and as a resolved object. The Level and
 * Product getters pass the IDLevel and IDProduct properties to GetPropertyValue, and their setters
 * write back into the same record fields, so either view changes the one stored key.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Zarazeni vyrobku do urovne sortimentu (tabulka Inlevels). Inherited = zarazeni prevzate,
	/// ne prime; Hidden = vyrobek se v teto urovni nezobrazuje.
	/// </summary>
	public class Inlevels : BaseBusinessObject
	{
		private InlevelsAttributes _Attributes = new InlevelsAttributes();
		private Level _Level = null;
		private Product _Product = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates a record only when none is held.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new InlevelsAttributes(); }

		public int IDInlevels
		{
			get { CheckAttributes("IDInlevels"); return _Attributes.IDInlevels; }
			set { _Attributes.IDInlevels = SetAttrribute(ref _Attributes.IDInlevels, value); }
		}

		public int IDProduct
		{
			get { CheckAttributes("IDProduct"); return _Attributes.IDProduct; }
			set { _Attributes.IDProduct = SetAttrribute(ref _Attributes.IDProduct, value); }
		}

		public int IDLevel
		{
			get { CheckAttributes("IDLevel"); return _Attributes.IDLevel; }
			set { _Attributes.IDLevel = SetAttrribute(ref _Attributes.IDLevel, value); }
		}

		public bool Inherited
		{
			get { CheckAttributes("Inherited"); return _Attributes.Inherited; }
			set { _Attributes.Inherited = SetAttrribute(ref _Attributes.Inherited, value); }
		}

		public bool Hidden
		{
			get { CheckAttributes("Hidden"); return _Attributes.Hidden; }
			set { _Attributes.Hidden = SetAttrribute(ref _Attributes.Hidden, value); }
		}

		public Level Level
		{
			// Reads the key through the IDLevel property, so CheckAttributes runs for IDLevel
			// before the object is resolved.
			get { return _Level = (Level)GetPropertyValue("Level", _Level, IDLevel); }
			// A null level stores int.MinValue as IDLevel.
			set { _Level = (Level)SetProperty(_Level, value, ref _Attributes.IDLevel, value != null ? value.IDLevel : int.MinValue); }
		}

		public Product Product
		{
			get { return _Product = (Product)GetPropertyValue("Product", _Product, IDProduct); }
			// The product follows the same pattern: null stores int.MinValue, and any other value
			// stores its IDProduct.
			set { _Product = (Product)SetProperty(_Product, value, ref _Attributes.IDProduct, value != null ? value.IDProduct : int.MinValue); }
		}

		/// <summary>
		/// The constructors only forward to the base class.
		/// </summary>
		public Inlevels(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Inlevels(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Inlevels(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
