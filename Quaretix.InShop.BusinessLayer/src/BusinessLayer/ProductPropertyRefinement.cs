/*
 * Business object for a product's property row, storing columns in
 * ProductPropertyRefinementAttributes. Getters call CheckAttributes with the column name and
 * setters route through SetAttrribute by reference. Property and DefaultPropertyTextValue are
 * typed views over IDProperty and IDDefaultPropertyTextValue, loaded through GetPropertyValue and
 * kept in private caches. CopyTo duplicates the row's attributes into another instance while
 * leaving out the product link.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vlastnost vyrobku (tabulka ProductPropertyRefinement): vlastnost IDProperty u vyrobku IDProduct s
	/// vychozi textovou hodnotou; Selectable = zakaznik hodnotu vybira (volitelna vlastnost), jinak jde o
	/// parametr vyrobku. AutoCreated = zalozilo ji automaticke seskupovani.
	/// </summary>
	public class ProductPropertyRefinement : BaseBusinessObject
	{
		/// <summary>
		/// Created by the field initializer, before the base constructor runs.
		/// </summary>
		private ProductPropertyRefinementAttributes _Attributes = new ProductPropertyRefinementAttributes();
		private Property _Property = null;
		/// <summary>
		/// Caches for the two related objects, each refreshed from GetPropertyValue on read.
		/// </summary>
		private PropertyTextValue _DefaultPropertyTextValue = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates attributes only when the field is null.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ProductPropertyRefinementAttributes(); }

		public int IDProductPropertyRefinement
		{
			get { CheckAttributes("IDProductPropertyRefinement"); return _Attributes.IDProductPropertyRefinement; }
			set { _Attributes.IDProductPropertyRefinement = SetAttrribute(ref _Attributes.IDProductPropertyRefinement, value); }
		}

		public int IDProduct
		{
			get { CheckAttributes("IDProduct"); return _Attributes.IDProduct; }
			set { _Attributes.IDProduct = SetAttrribute(ref _Attributes.IDProduct, value); }
		}

		public int IDProperty
		{
			get { CheckAttributes("IDProperty"); return _Attributes.IDProperty; }
			set { _Attributes.IDProperty = SetAttrribute(ref _Attributes.IDProperty, value); }
		}

		public int IDDefaultPropertyTextValue
		{
			get { CheckAttributes("IDDefaultPropertyTextValue"); return _Attributes.IDDefaultPropertyTextValue; }
			set { _Attributes.IDDefaultPropertyTextValue = SetAttrribute(ref _Attributes.IDDefaultPropertyTextValue, value); }
		}

		public bool Selectable
		{
			get { CheckAttributes("Selectable"); return _Attributes.Selectable; }
			set { _Attributes.Selectable = SetAttrribute(ref _Attributes.Selectable, value); }
		}

		public bool AutoCreated
		{
			get { CheckAttributes("AutoCreated"); return _Attributes.AutoCreated; }
			set { _Attributes.AutoCreated = SetAttrribute(ref _Attributes.AutoCreated, value); }
		}

		public int Ordering
		{
			get { CheckAttributes("Ordering"); return _Attributes.Ordering; }
			set { _Attributes.Ordering = SetAttrribute(ref _Attributes.Ordering, value); }
		}

		public Property Property
		{
			// Reads the key through the IDProperty property, which performs the CheckAttributes
			// call.
			get { return _Property = (Property)GetPropertyValue("Property", _Property, IDProperty); }
			// Null writes int.MinValue into IDProperty.
			set { _Property = (Property)SetProperty(_Property, value, ref _Attributes.IDProperty, value != null ? value.IDProperty : int.MinValue); }
		}

		public PropertyTextValue DefaultPropertyTextValue
		{
			// Reads the key through IDDefaultPropertyTextValue, which performs the CheckAttributes
			// call.
			get { return _DefaultPropertyTextValue = (PropertyTextValue)GetPropertyValue("DefaultPropertyTextValue", _DefaultPropertyTextValue, IDDefaultPropertyTextValue); }
			// The key taken from the assigned object is its IDPropertyTextValue, stored under this
			// row's IDDefaultPropertyTextValue; null stores int.MinValue.
			set { _DefaultPropertyTextValue = (PropertyTextValue)SetProperty(_DefaultPropertyTextValue, value, ref _Attributes.IDDefaultPropertyTextValue, value != null ? value.IDPropertyTextValue : int.MinValue); }
		}

		/// <summary>
		/// Zkopiruje vlastnost do jine (bez klice a vyrobku).
		/// </summary>
		internal void CopyTo(ProductPropertyRefinement Target)
		{
			// IDProduct is the only name in the exclusion list, so every other attribute that
			// CopyAttributesTo handles goes across while the target keeps its own product.
			CopyAttributesTo(Target, new string[] { "IDProduct" });
		}

		/// <summary>
		/// Constructors forward to BaseBusinessObject: by key, from ObjectData for a named
		/// property, or empty.
		/// </summary>
		public ProductPropertyRefinement(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ProductPropertyRefinement(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ProductPropertyRefinement(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
