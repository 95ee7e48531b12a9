/*
 * Business object for one component inside an ordered assembly. It links two ordered-product rows:
 * IDOrderedProduct is the assembly the component belongs to, and IDOrderedProductBase is the
 * ordered product that represents the component itself. Only the latter has a navigation property,
 * resolved lazily and cached in _OrderedProductBase. The component group is kept as a plain key,
 * with its two names, ComponentGroupNameForCust and ComponentGroupNameForMerch, stored on this
 * row.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Komponenta objednane sestavy (tabulka ComponentOfOrderedProduct): skupina komponent a objednany vyrobek
	/// komponenty (OrderedProductBase).
	/// </summary>
	public class ComponentOfOrderedProduct : BaseBusinessObject
	{
		private ComponentOfOrderedProductAttributes _Attributes = new ComponentOfOrderedProductAttributes();
		/// <summary>
		/// Cache for the resolved component product. It is refreshed from the result of
		/// GetPropertyValue on every read.
		/// </summary>
		private OrderedProduct _OrderedProductBase = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ComponentOfOrderedProductAttributes(); }

		public int IDComponentOfOrderedProduct
		{
			get { CheckAttributes("IDComponentOfOrderedProduct"); return _Attributes.IDComponentOfOrderedProduct; }
			set { _Attributes.IDComponentOfOrderedProduct = SetAttrribute(ref _Attributes.IDComponentOfOrderedProduct, value); }
		}

		/// <summary>
		/// Objednana sestava, do ktere komponenta patri.
		/// </summary>
		public int IDOrderedProduct
		{
			get { CheckAttributes("IDOrderedProduct"); return _Attributes.IDOrderedProduct; }
			set { _Attributes.IDOrderedProduct = SetAttrribute(ref _Attributes.IDOrderedProduct, value); }
		}

		/// <summary>
		/// Separate from IDOrderedProduct; mixing the two would attach the component to the wrong
		/// row.
		/// </summary>
		public int IDOrderedProductBase
		{
			get { CheckAttributes("IDOrderedProductBase"); return _Attributes.IDOrderedProductBase; }
			set { _Attributes.IDOrderedProductBase = SetAttrribute(ref _Attributes.IDOrderedProductBase, value); }
		}

		public OrderedProduct OrderedProductBase
		{
			// The lookup is keyed by IDOrderedProductBase, not by IDOrderedProduct, even though
			// both hold OrderedProduct keys.
			get { CheckAttributes("IDOrderedProductBase"); return _OrderedProductBase = (OrderedProduct)GetPropertyValue("OrderedProductBase", _OrderedProductBase, _Attributes.IDOrderedProductBase); }
			// Writes the assigned product's own IDOrderedProduct into the IDOrderedProductBase
			// field. Null stores int.MinValue.
			set { _OrderedProductBase = (OrderedProduct)SetProperty(_OrderedProductBase, value, ref _Attributes.IDOrderedProductBase, value != null ? value.IDOrderedProduct : int.MinValue); }
		}

		/// <summary>
		/// Plain key only; no group object is loaded, so the names below are the only group data
		/// available without a further lookup.
		/// </summary>
		public int IDComponentGroup
		{
			get { CheckAttributes("IDComponentGroup"); return _Attributes.IDComponentGroup; }
			set { _Attributes.IDComponentGroup = SetAttrribute(ref _Attributes.IDComponentGroup, value); }
		}

		/// <summary>
		/// Kept as separate strings on the component, so they are read without loading the group.
		/// </summary>
		public string ComponentGroupNameForCust
		{
			get { CheckAttributes("ComponentGroupNameForCust"); return _Attributes.ComponentGroupNameForCust; }
			set { _Attributes.ComponentGroupNameForCust = SetAttrribute(ref _Attributes.ComponentGroupNameForCust, value); }
		}

		public string ComponentGroupNameForMerch
		{
			get { CheckAttributes("ComponentGroupNameForMerch"); return _Attributes.ComponentGroupNameForMerch; }
			set { _Attributes.ComponentGroupNameForMerch = SetAttrribute(ref _Attributes.ComponentGroupNameForMerch, value); }
		}

		public ComponentOfOrderedProduct(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ComponentOfOrderedProduct(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ComponentOfOrderedProduct(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
