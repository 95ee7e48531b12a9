using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Zaklad vyrobku (tabulka ProductBase) sdileny jeho variantami: katalogove cislo, typ (ProductType) a
	/// jazykove zavisle udaje (ProductBaseLangAttrs); udaje pridane AddNewLanguageAttrs se ulozi se
	/// zakladem.
	/// </summary>
	public class ProductBase : BaseBusinessObject
	{
		private ProductBaseAttributes _Attributes = new ProductBaseAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ProductBaseAttributes(); }

		public int IDProductBase
		{
			get { CheckAttributes("IDProductBase"); return _Attributes.IDProductBase; }
			set { _Attributes.IDProductBase = SetAttrribute(ref _Attributes.IDProductBase, value); }
		}

		public string CatalogueNumber
		{
			get { CheckAttributes("CatalogueNumber"); return _Attributes.CatalogueNumber; }
			set { _Attributes.CatalogueNumber = SetAttrribute(ref _Attributes.CatalogueNumber, value); }
		}

		public short Type
		{
			get { CheckAttributes("Type"); return _Attributes.Type; }
			set { _Attributes.Type = SetAttrribute(ref _Attributes.Type, value); }
		}

		private ProductBaseLangAttrsCollection _ProductBaseLangAttrs = null;

		/// <summary>
		/// Jazykove zavisle udaje ve vsech jazycich (lze nahradit kolekci nactenou jinym dotazem).
		/// </summary>
		public ProductBaseLangAttrsCollection ProductBaseLangAttrs
		{
			get
			{
				if (_ProductBaseLangAttrs == null)
				{
					_ProductBaseLangAttrs = new ProductBaseLangAttrsCollection(_BusinessCore, "ProductBaseLangAttrs", this);
					_ProductBaseLangAttrs.ManuallyFilled = IsNew;
				}
				return _ProductBaseLangAttrs;
			}
			set { _ProductBaseLangAttrs = value; }
		}

		/// <summary>
		/// Udaje v aktivnim jazyce business vrstvy, jinak null.
		/// </summary>
		public ProductBaseLangAttrs SelectedProductLangAttrs
		{
			get { return _BusinessCore.ActiveLanguage != null ? ProductBaseLangAttrs.FindValueByLanguage(_BusinessCore.ActiveLanguage.IDLanguage) : null; }
		}

		/// <summary>
		/// Udaje ve vychozim jazyce obchodu, jinak null.
		/// </summary>
		public ProductBaseLangAttrs DefaultProductLangAttrs
		{
			get { return ProductBaseLangAttrs.FindValueByLanguage(_BusinessCore.GetDefaultLanguageID()); }
		}

		/// <summary>
		/// Nove udaje v danem jazyce; ulozi se se zakladem.
		/// </summary>
		public ProductBaseLangAttrs AddNewLanguageAttrs(Language language)
		{
			ProductBaseLangAttrs attrs = new ProductBaseLangAttrs(_BusinessCore);
			attrs.IDLanguage = language.IDLanguage;
			if (!IsNew)
				attrs.IDProductBase = IDProductBase;
			ProductBaseLangAttrs.Add(attrs);
			return attrs;
		}

		/// <summary>
		/// Vcetne zmen jazykovych udaju.
		/// </summary>
		public override EnumSaveState GetTotalSaveState()
		{
			EnumSaveState state = base.GetTotalSaveState();
			if (state == EnumSaveState.standardData && _ProductBaseLangAttrs != null)
				for (int i = 0; i < _ProductBaseLangAttrs.Count; i++)
					if (_ProductBaseLangAttrs[i].GetTotalSaveState() != EnumSaveState.standardData)
						return EnumSaveState.Changed;
			return state;
		}

		public override void Refresh()
		{
			base.Refresh();
			_ProductBaseLangAttrs = null;
		}

		/// <summary>
		/// Jazykove udaje se ukladaji po zakladu (potrebuji jeho klic), smazany zaklad smaze i je.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			bool wasNew = IsNew;
			if (IsSignedAsDeleted && !wasNew)
			{
				ProductBaseLangAttrs.ClearItems();
				ProductBaseLangAttrs.SaveCollection(CheckVersion);
			}
			base.SaveAttrs(CheckVersion);
			if (IsSignedAsDeleted || _ProductBaseLangAttrs == null)
				return;
			for (int i = 0; i < _ProductBaseLangAttrs.Count; i++)
				if (_ProductBaseLangAttrs[i].IDProductBase != IDProductBase)
					_ProductBaseLangAttrs[i].IDProductBase = IDProductBase;
			_ProductBaseLangAttrs.SaveCollection(CheckVersion);
			if (wasNew)
				_ProductBaseLangAttrs = null;
		}

		public ProductBase(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ProductBase(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ProductBase(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
