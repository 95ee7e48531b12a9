using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Pravidlo pro vyrobky urovne (tabulka ProductSaveRule, "priznaky zbozi"): vyrobkum zarazenym do urovne se
	/// pri ulozeni nastavi priznak Flag (jmeno ProductFlag) na FlagValue; neaktivni pravidlo se nepouziva. Uroven s
	/// aktivnim pravidlem nelze smazat.
	/// </summary>
	public class ProductSaveRule : ISObjectBase
	{
		private ProductSaveRuleAttributes _Attributes = new ProductSaveRuleAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ProductSaveRuleAttributes(); }

		public int IDProductSaveRule
		{
			get { CheckAttributes("IDProductSaveRule"); return _Attributes.IDProductSaveRule; }
			set { _Attributes.IDProductSaveRule = SetAttrribute(ref _Attributes.IDProductSaveRule, value); }
		}

		public int IDLevel
		{
			get { CheckAttributes("IDLevel"); return _Attributes.IDLevel; }
			set { _Attributes.IDLevel = SetAttrribute(ref _Attributes.IDLevel, value); }
		}

		/// <summary>
		/// Jmeno nastavovaneho priznaku vyrobku (ProductFlag).
		/// </summary>
		public string Flag
		{
			get { CheckAttributes("Flag"); return _Attributes.Flag; }
			set { _Attributes.Flag = SetAttrribute(ref _Attributes.Flag, value); }
		}

		/// <summary>
		/// Hodnota, na kterou se priznak nastavi.
		/// </summary>
		public bool FlagValue
		{
			get { CheckAttributes("FlagValue"); return _Attributes.FlagValue; }
			set { _Attributes.FlagValue = SetAttrribute(ref _Attributes.FlagValue, value); }
		}

		public bool Active
		{
			get { CheckAttributes("Active"); return _Attributes.Active; }
			set { _Attributes.Active = SetAttrribute(ref _Attributes.Active, value); }
		}

		public ProductSaveRule(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ProductSaveRule(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ProductSaveRule(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
