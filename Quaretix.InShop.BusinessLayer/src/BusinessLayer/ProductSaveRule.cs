/*
 * Business object for one product save rule that exposes each stored field as a property backed by
 * a ProductSaveRuleAttributes instance. SaveRule reads these fields to test a product against the
 * condition and to set the target property. After a run, SaveRule writes UsedOn or a deletion back
 * through Save. Every getter first calls CheckAttributes with its own name. Every setter passes
 * the new value through SetAttrribute and keeps the value it returns.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Pravidlo ukladani vyrobku (tabulka ProductSaveRule): vyrobkum, jejichz vlastnost ConditionProperty je s hodnotou ConditionValue ve vztahu ConditionOperator (EnumSearchOperator), nastavi vlastnost TargetProperty na TargetValue; pravidlo typu switch-case (Cases) nastavi cilovou vlastnost podle hodnoty podminkove vlastnosti. UsedOn je cas posledniho pouziti na vsechny vyrobky, Removing pravidlo ke zruseni.
	/// </summary>
	public class ProductSaveRule : BaseBusinessObject
	{
		/// <summary>
		/// Created when the object is built; CreateAttributes replaces it only when it has been set
		/// to null.
		/// </summary>
		private ProductSaveRuleAttributes _Attributes = new ProductSaveRuleAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ProductSaveRuleAttributes(); }

		public int IDProductSaveRule
		{
			get { CheckAttributes("IDProductSaveRule"); return _Attributes.IDProductSaveRule; }
			set { _Attributes.IDProductSaveRule = SetAttrribute(ref _Attributes.IDProductSaveRule, value); }
		}

		public int IDISObjectType
		{
			get { CheckAttributes("IDISObjectType"); return _Attributes.IDISObjectType; }
			set { _Attributes.IDISObjectType = SetAttrribute(ref _Attributes.IDISObjectType, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public string ConditionProperty
		{
			get { CheckAttributes("ConditionProperty"); return _Attributes.ConditionProperty; }
			set { _Attributes.ConditionProperty = SetAttrribute(ref _Attributes.ConditionProperty, value); }
		}

		/// <summary>
		/// Stored as a plain int, and SaveRule casts it to EnumSearchOperator. Any value outside
		/// the operators SaveRule handles makes the rule match no product, both in memory and in
		/// SQL.
		/// </summary>
		public int ConditionOperator
		{
			get { CheckAttributes("ConditionOperator"); return _Attributes.ConditionOperator; }
			set { _Attributes.ConditionOperator = SetAttrribute(ref _Attributes.ConditionOperator, value); }
		}

		public string ConditionValue
		{
			get { CheckAttributes("ConditionValue"); return _Attributes.ConditionValue; }
			set { _Attributes.ConditionValue = SetAttrribute(ref _Attributes.ConditionValue, value); }
		}

		public string TargetProperty
		{
			get { CheckAttributes("TargetProperty"); return _Attributes.TargetProperty; }
			set { _Attributes.TargetProperty = SetAttrribute(ref _Attributes.TargetProperty, value); }
		}

		public string TargetValue
		{
			get { CheckAttributes("TargetValue"); return _Attributes.TargetValue; }
			set { _Attributes.TargetValue = SetAttrribute(ref _Attributes.TargetValue, value); }
		}

		public string Cases
		{
			get { CheckAttributes("Cases"); return _Attributes.Cases; }
			set { _Attributes.Cases = SetAttrribute(ref _Attributes.Cases, value); }
		}

		public bool Active
		{
			get { CheckAttributes("Active"); return _Attributes.Active; }
			set { _Attributes.Active = SetAttrribute(ref _Attributes.Active, value); }
		}

		public bool Removing
		{
			get { CheckAttributes("Removing"); return _Attributes.Removing; }
			set { _Attributes.Removing = SetAttrribute(ref _Attributes.Removing, value); }
		}

		/// <summary>
		/// Stays at DateTime.MinValue until SaveRule.MarkAsUsed stamps the current local time.
		/// </summary>
		public DateTime UsedOn
		{
			get { CheckAttributes("UsedOn"); return _Attributes.UsedOn; }
			set { _Attributes.UsedOn = SetAttrribute(ref _Attributes.UsedOn, value); }
		}

		public DateTime ChangedOn
		{
			get { CheckAttributes("ChangedOn"); return _Attributes.ChangedOn; }
			set { _Attributes.ChangedOn = SetAttrribute(ref _Attributes.ChangedOn, value); }
		}

		/// <summary>
		/// ISObject objektu, kteremu pravidlo patri (uroven katalogu, Level.ProductSaveRules).
		/// </summary>
		public int IDISObject
		{
			get { CheckAttributes("IDISObject"); return _Attributes.IDISObject; }
			set { _Attributes.IDISObject = SetAttrribute(ref _Attributes.IDISObject, value); }
		}

		/// <summary>
		/// Pravidlo uz bylo pouzito na vsechny vyrobky.
		/// </summary>
		public bool IsUsed
		{
			// Two empty markers are checked: DateTime.MinValue, which is the in-memory default,
			// and the database layer's null date constant. A rule whose UsedOn equals either one
			// counts as not yet used.
			get { return UsedOn != DateTime.MinValue && UsedOn != Quaretix.InShop.DatabaseLayer.DBEngine.DATETIME_NULL_VALUE; }
		}

		public ProductSaveRule(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ProductSaveRule(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		/// <summary>
		/// The new rule starts with the attribute defaults: no key, empty texts, inactive, not
		/// removing and never used.
		/// </summary>
		public ProductSaveRule(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
