/*
 * Represents one value that a customer chose for a property of an ordered product. The values live
 * in a DecidedProductPropertyAttributes instance, which the base class reaches through the
 * Attributes override. Each getter first calls CheckAttributes with its own property name and then
 * reads the field. Each setter passes the field by reference to SetAttrribute and stores what it
 * returns. IDOrderedProduct is kept only as a raw key, with no cached object.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Zakaznikem zvolena hodnota parametru objednaneho vyrobku (tabulka DecidedProductProperty).
	/// </summary>
	public class DecidedProductProperty : BaseBusinessObject
	{
		private DecidedProductPropertyAttributes _Attributes = new DecidedProductPropertyAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Recreates the attribute holder only when it is null, so an existing holder keeps its
		/// values.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new DecidedProductPropertyAttributes(); }

		public int IDDecidedProductProperty
		{
			get { CheckAttributes("IDDecidedProductProperty"); return _Attributes.IDDecidedProductProperty; }
			set { _Attributes.IDDecidedProductProperty = SetAttrribute(ref _Attributes.IDDecidedProductProperty, value); }
		}

		public int IDOrderedProduct
		{
			get { CheckAttributes("IDOrderedProduct"); return _Attributes.IDOrderedProduct; }
			set { _Attributes.IDOrderedProduct = SetAttrribute(ref _Attributes.IDOrderedProduct, value); }
		}

		public string PropertyNameForCust
		{
			get { CheckAttributes("PropertyNameForCust"); return _Attributes.PropertyNameForCust; }
			set { _Attributes.PropertyNameForCust = SetAttrribute(ref _Attributes.PropertyNameForCust, value); }
		}

		public string PropertyNameForMerch
		{
			get { CheckAttributes("PropertyNameForMerch"); return _Attributes.PropertyNameForMerch; }
			set { _Attributes.PropertyNameForMerch = SetAttrribute(ref _Attributes.PropertyNameForMerch, value); }
		}

		public string ValueForMerch
		{
			get { CheckAttributes("ValueForMerch"); return _Attributes.ValueForMerch; }
			set { _Attributes.ValueForMerch = SetAttrribute(ref _Attributes.ValueForMerch, value); }
		}

		/// <summary>
		/// The three constructors pass the core on to the base class: with a primary key, with
		/// ObjectData plus a property name, or with the core alone.
		/// </summary>
		public DecidedProductProperty(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public DecidedProductProperty(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public DecidedProductProperty(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
