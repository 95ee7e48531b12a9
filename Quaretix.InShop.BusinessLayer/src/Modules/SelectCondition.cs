using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Podminka filtru (tabulka SelectCondition): constraint konfigurace, hledana hodnota a operator
	/// (cislo EnumSearchOperator). Je listem uzlu SelectConditionNode; vyhledavani obchodu ji sklada
	/// i bez databaze (ad hoc podminky).
	/// </summary>
	public class SelectCondition : BaseBusinessObject
	{
		private SelectConditionAttributes _Attributes = new SelectConditionAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new SelectConditionAttributes(); }

		public int IDSelectCondition
		{
			get { CheckAttributes("IDSelectCondition"); return _Attributes.IDSelectCondition; }
			set { _Attributes.IDSelectCondition = SetAttrribute(ref _Attributes.IDSelectCondition, value); }
		}

		public int IDSelectConditionNode
		{
			get { CheckAttributes("IDSelectConditionNode"); return _Attributes.IDSelectConditionNode; }
			set { _Attributes.IDSelectConditionNode = SetAttrribute(ref _Attributes.IDSelectConditionNode, value); }
		}

		/// <summary>
		/// Nazev constraintu konfigurace (ProductName, PropertyID, ProductParam-UID...).
		/// </summary>
		public string Constraint
		{
			get { CheckAttributes("Constraint"); return _Attributes.Constraint; }
			set { _Attributes.Constraint = SetAttrribute(ref _Attributes.Constraint, value); }
		}

		public string PossibleValues
		{
			get { CheckAttributes("PossibleValues"); return _Attributes.PossibleValues; }
			set { _Attributes.PossibleValues = SetAttrribute(ref _Attributes.PossibleValues, value); }
		}

		public int SearchOperator
		{
			get { CheckAttributes("SearchOperator"); return _Attributes.SearchOperator; }
			set { _Attributes.SearchOperator = SetAttrribute(ref _Attributes.SearchOperator, value); }
		}

		/// <summary>
		/// Hodnota textove podminky jde do SQL jako parametr.
		/// </summary>
		public bool ValueAsParameter
		{
			get { CheckAttributes("ValueAsParameter"); return _Attributes.ValueAsParameter; }
			set { _Attributes.ValueAsParameter = SetAttrribute(ref _Attributes.ValueAsParameter, value); }
		}

		/// <summary>
		/// Podminka bez databaze; hodnota jde do SQL jako parametr.
		/// </summary>
		public SelectCondition(string constraint, string possibleValues, int searchOperator)
			: this(constraint, possibleValues, searchOperator, true)
		{
		}

		public SelectCondition(string constraint, string possibleValues, int searchOperator, bool valueAsParameter)
			: base(null)
		{
			_Attributes.Constraint = constraint;
			_Attributes.PossibleValues = possibleValues;
			_Attributes.SearchOperator = searchOperator;
			_Attributes.ValueAsParameter = valueAsParameter;
		}

		public SelectCondition(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public SelectCondition(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public SelectCondition(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
