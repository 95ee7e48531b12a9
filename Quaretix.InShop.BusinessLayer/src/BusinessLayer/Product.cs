using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Quaretix.InShop.BusinessLayer.FileRemoving;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vyrobek obchodu (tabulka Product, ISObject typu 4): varianta zakladu vyrobku ProductBase (katalogove
	/// cislo, typ, nazvy v jazycich), sklad, priznaky a udaje pro vernostni program a aukce; je zarazen do
	/// urovni sortimentu (Inlevels), svazan s jinymi vyrobky (CoupledProduct) a muze mit rozpracovanou
	/// kopii (draft).
	/// </summary>
	public partial class Product : ISObjectBase
	{
		private ProductAttributes _Attributes = new ProductAttributes();
		public const int ISOBJECT_TYPE = 4;

		private InlevelsCollection _Inlevels = null;
		private CoupledProductCollection _CoupledProducts = null;
		private CoupledProductCollection _GroupedProducts = null;
		private CoupledProductCollection _GroupedWithProducts = null;
		private PriceCollection _AllPrices = null;
		private ProductPropertyRefinementCollection _ProductPropertyRefinements = null;
		private ProductPropertyRefinementCollection _ProductParameters = null;
		private ProductPropertyRefinementCollection _SelectableProps = null;
		private ProductInDiscountCollection _ProductInDiscounts = null;
		private URLReferenceCollection _ProductFiles = null;
		private ComponentGroupForProductCollection _ComponentGroupForProducts = null;
		private ExternalCategoryForProductCollection _ExternalCategories = null;
		private string _SavedThumbnail = null;
		private string _SavedPicture = null;
		private ProductBase _ProductBase = null;
		private Manufacturer _Manufacturer = null;
		private Supplier _Supplier = null;
		private VATRate _VATRate = null;
		private Currency _Currency = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ProductAttributes(); }

		public int IDProduct
		{
			get { CheckAttributes("IDProduct"); return _Attributes.IDProduct; }
			set { _Attributes.IDProduct = SetAttrribute(ref _Attributes.IDProduct, value); }
		}

		public int IDProductBase
		{
			get { CheckAttributes("IDProductBase"); return _Attributes.IDProductBase; }
			set { _Attributes.IDProductBase = SetAttrribute(ref _Attributes.IDProductBase, value); }
		}

		public int IDManufacturer
		{
			get { CheckAttributes("IDManufacturer"); return _Attributes.IDManufacturer; }
			set { _Attributes.IDManufacturer = SetAttrribute(ref _Attributes.IDManufacturer, value); }
		}

		public int IDSupplier
		{
			get { CheckAttributes("IDSupplier"); return _Attributes.IDSupplier; }
			set { _Attributes.IDSupplier = SetAttrribute(ref _Attributes.IDSupplier, value); }
		}

		public int IDVATRate
		{
			get { CheckAttributes("IDVATRate"); return _Attributes.IDVATRate; }
			set { _Attributes.IDVATRate = SetAttrribute(ref _Attributes.IDVATRate, value); }
		}

		public int IDCurrency
		{
			get { CheckAttributes("IDCurrency"); return _Attributes.IDCurrency; }
			set { _Attributes.IDCurrency = SetAttrribute(ref _Attributes.IDCurrency, value); }
		}

		public double AmountInStore
		{
			get { CheckAttributes("AmountInStore"); return FromNullable(_Attributes.AmountInStore); }
			set { _Attributes.AmountInStore = SetAttrribute(ref _Attributes.AmountInStore, ToNullable(value)); }
		}

		public double ReservedAmount
		{
			get { CheckAttributes("ReservedAmount"); return FromNullable(_Attributes.ReservedAmount); }
			set { _Attributes.ReservedAmount = SetAttrribute(ref _Attributes.ReservedAmount, ToNullable(value)); }
		}

		public bool SubtractReservedFromAmountInStore
		{
			get { CheckAttributes("SubtractReservedFromAmountInStore"); return _Attributes.SubtractReservedFromAmountInStore; }
			set { _Attributes.SubtractReservedFromAmountInStore = SetAttrribute(ref _Attributes.SubtractReservedFromAmountInStore, value); }
		}

		public bool SaleForbidden
		{
			get { CheckAttributes("SaleForbidden"); return _Attributes.SaleForbidden; }
			set { _Attributes.SaleForbidden = SetAttrribute(ref _Attributes.SaleForbidden, value); }
		}

		public bool AGHidden
		{
			get { CheckAttributes("AGHidden"); return _Attributes.AGHidden; }
			set { _Attributes.AGHidden = SetAttrribute(ref _Attributes.AGHidden, value); }
		}

		public string Thumbnail
		{
			get { CheckAttributes("Thumbnail"); return _Attributes.Thumbnail; }
			set { _Attributes.Thumbnail = SetAttrribute(ref _Attributes.Thumbnail, value); }
		}

		public string Picture
		{
			get { CheckAttributes("Picture"); return _Attributes.Picture; }
			set { _Attributes.Picture = SetAttrribute(ref _Attributes.Picture, value); }
		}

		public int AGIDTemplateProduct
		{
			get { CheckAttributes("AGIDTemplateProduct"); return _Attributes.AGIDTemplateProduct; }
			set { _Attributes.AGIDTemplateProduct = SetAttrribute(ref _Attributes.AGIDTemplateProduct, value); }
		}

		public short CanBuyForPoints
		{
			get { CheckAttributes("CanBuyForPoints"); return _Attributes.CanBuyForPoints; }
			set { _Attributes.CanBuyForPoints = SetAttrribute(ref _Attributes.CanBuyForPoints, value); }
		}

		public double PriceInPoints
		{
			get { CheckAttributes("PriceInPoints"); return FromNullable(_Attributes.PriceInPoints); }
			set { _Attributes.PriceInPoints = SetAttrribute(ref _Attributes.PriceInPoints, ToNullable(value)); }
		}

		public double PointsGain
		{
			get { CheckAttributes("PointsGain"); return _Attributes.PointsGain; }
			set { _Attributes.PointsGain = SetAttrribute(ref _Attributes.PointsGain, value); }
		}

		public double ActionDiscountValue
		{
			get { CheckAttributes("ActionDiscountValue"); return FromNullable(_Attributes.ActionDiscountValue); }
			set { _Attributes.ActionDiscountValue = SetAttrribute(ref _Attributes.ActionDiscountValue, ToNullable(value)); }
		}

		public string AuctionTitle
		{
			get { CheckAttributes("AuctionTitle"); return _Attributes.AuctionTitle; }
			set { _Attributes.AuctionTitle = SetAttrribute(ref _Attributes.AuctionTitle, value); }
		}

		public string AuctionDescription
		{
			get { CheckAttributes("AuctionDescription"); return _Attributes.AuctionDescription; }
			set { _Attributes.AuctionDescription = SetAttrribute(ref _Attributes.AuctionDescription, value); }
		}

		public double AuctionPrice
		{
			get { CheckAttributes("AuctionPrice"); return FromNullable(_Attributes.AuctionPrice); }
			set { _Attributes.AuctionPrice = SetAttrribute(ref _Attributes.AuctionPrice, ToNullable(value)); }
		}

		public string AuctionPicture
		{
			get { CheckAttributes("AuctionPicture"); return _Attributes.AuctionPicture; }
			set { _Attributes.AuctionPicture = SetAttrribute(ref _Attributes.AuctionPicture, value); }
		}

		public ProductBase ProductBase
		{
			get
			{
				_ProductBase = (ProductBase)GetPropertyValue("ProductBase", _ProductBase, IDProductBase);
				if (_ProductBase == null)
					_ProductBase = new ProductBase(_BusinessCore);
				return _ProductBase;
			}
			set { _ProductBase = (ProductBase)SetProperty(_ProductBase, value, ref _Attributes.IDProductBase, value != null ? value.IDProductBase : int.MinValue); }
		}

		public Manufacturer Manufacturer
		{
			get { return _Manufacturer = (Manufacturer)GetPropertyValue("Manufacturer", _Manufacturer, IDManufacturer); }
			set { _Manufacturer = (Manufacturer)SetProperty(_Manufacturer, value, ref _Attributes.IDManufacturer, value != null ? value.IDManufacturer : int.MinValue); }
		}

		public Supplier Supplier
		{
			get { return _Supplier = (Supplier)GetPropertyValue("Supplier", _Supplier, IDSupplier); }
			set { _Supplier = (Supplier)SetProperty(_Supplier, value, ref _Attributes.IDSupplier, value != null ? value.IDSupplier : int.MinValue); }
		}

		public VATRate VATRate
		{
			get { return _VATRate = (VATRate)GetPropertyValue("VATRate", _VATRate, IDVATRate); }
			set { _VATRate = (VATRate)SetProperty(_VATRate, value, ref _Attributes.IDVATRate, value != null ? value.IDVATRate : int.MinValue); }
		}

		public Currency Currency
		{
			get { return _Currency = (Currency)GetPropertyValue("Currency", _Currency, IDCurrency); }
			set { _Currency = (Currency)SetProperty(_Currency, value, ref _Attributes.IDCurrency, value != null ? value.IDCurrency : int.MinValue); }
		}

		/// <summary>
		/// Nezadane ciselne udaje vyrobku (NULL v databazi) vraci jako int.MinValue (napr. sluzba bez
		/// skladove zasoby).
		/// </summary>
		private static double FromNullable(double value)
		{
			return double.IsNaN(value) ? int.MinValue : value;
		}

		private static double ToNullable(double value)
		{
			return value == int.MinValue ? double.NaN : value;
		}

		#region Product base

		/// <summary>
		/// Katalogove cislo (zakladu vyrobku).
		/// </summary>
		public string CatalogueNumber
		{
			get { return ProductBase.CatalogueNumber; }
			set { ProductBase.CatalogueNumber = value; }
		}

		/// <summary>
		/// Typ vyrobku (ProductType; zakladu vyrobku).
		/// </summary>
		public short Type
		{
			get { return ProductBase.Type; }
			set { ProductBase.Type = value; }
		}

		/// <summary>
		/// Jazykove zavisle udaje vyrobku ve vsech jazycich (zakladu vyrobku).
		/// </summary>
		public ProductBaseLangAttrsCollection LanguageAttrs
		{
			get { return ProductBase.ProductBaseLangAttrs; }
		}

		public ProductBaseLangAttrsCollection ProductLangAttrs
		{
			get { return ProductBase.ProductBaseLangAttrs; }
		}

		/// <summary>
		/// Jazykove udaje vyrobku; Reload je nejprve znovu nacte z databaze.
		/// </summary>
		public ProductBaseLangAttrsCollection GetProductLangAttrs(bool Reload)
		{
			if (Reload && !ProductBase.IsNew)
				ProductBase.ProductBaseLangAttrs.Refresh();
			return ProductBase.ProductBaseLangAttrs;
		}

		public Task<ProductBaseLangAttrsCollection> GetProductLangAttrsAsync(bool Reload)
		{
			return Task.Run(() => GetProductLangAttrs(Reload));
		}

		/// <summary>
		/// Nove udaje vyrobku v danem jazyce; ulozi se s vyrobkem.
		/// </summary>
		public ProductBaseLangAttrs AddNewLanguageAttrs(Language language)
		{
			return ProductBase.AddNewLanguageAttrs(language);
		}

		/// <summary>
		/// Nazev v aktivnim jazyce (neni-li, ve vychozim jazyce). Nastaveni zapise nazev v aktivnim
		/// jazyce, chybi-li pro nej udaje, prida je.
		/// </summary>
		public string Name
		{
			get
			{
				ProductBaseLangAttrs attrs = ProductBase.SelectedProductLangAttrs ?? ProductBase.DefaultProductLangAttrs;
				return attrs != null ? attrs.Name : string.Empty;
			}
			set
			{
				ProductBaseLangAttrs attrs = ProductBase.SelectedProductLangAttrs;
				if (attrs == null)
					attrs = AddNewLanguageAttrs(_BusinessCore.ActiveLanguage ?? _BusinessCore.GetDefaultLanguage());
				attrs.Name = value;
			}
		}

		/// <summary>
		/// Cas posledni zmeny vyrobku (jeho ISObjectu).
		/// </summary>
		public DateTime ChangedOn
		{
			get { return ISObject.ChangedOn; }
		}

		#endregion

		#region Levels

		/// <summary>
		/// Zarazeni vyrobku do urovni (kolekce Inlevels); lze nahradit kolekci nactenou jinym
		/// dotazem.
		/// </summary>
		public InlevelsCollection Inlevels
		{
			get
			{
				if (_Inlevels == null)
				{
					_Inlevels = new InlevelsCollection(_BusinessCore, "Inlevels", this);
					_Inlevels.ManuallyFilled = IsNew;
				}
				return _Inlevels;
			}
			set { _Inlevels = value; }
		}

		/// <summary>
		/// Zarazeni do urovni uz jsou nactena (nebo prirazena).
		/// </summary>
		public bool InlevelsFilled
		{
			get { return _Inlevels != null; }
		}

		public Task LoadInlevelsAsync()
		{
			return Task.Run(() => Inlevels.Count);
		}

		/// <summary>
		/// Zaradi vyrobek primo do urovne; ulozi se s vyrobkem.
		/// </summary>
		public Inlevels AddNewLevel(Level level)
		{
			Inlevels placement = new Inlevels(_BusinessCore);
			placement.Level = level;
			if (!IsNew)
				placement.IDProduct = IDProduct;
			Inlevels.Add(placement);
			return placement;
		}

		/// <summary>
		/// Vyrobek je zarazen do urovne; s IncludeSubLevels i do nektere z jejich podurovni.
		/// </summary>
		public bool IsInLevel(Level level, bool IncludeSubLevels)
		{
			if (level == null)
				return false;
			for (int i = 0; i < Inlevels.Count; i++)
			{
				if (Inlevels[i].IDLevel == level.IDLevel)
					return true;
				if (IncludeSubLevels && Inlevels[i].Level.getIsInLevel(level))
					return true;
			}
			return false;
		}

		#endregion

		#region Related collections

		private CoupledProductCollection OwnedCollection(ref CoupledProductCollection field, string name)
		{
			if (field == null)
			{
				field = new CoupledProductCollection(_BusinessCore, name, this);
				field.ManuallyFilled = IsNew;
			}
			return field;
		}

		/// <summary>
		/// Vyrobky svazane s timto vyrobkem (kolekce CoupledProducts).
		/// </summary>
		public CoupledProductCollection CoupledProducts
		{
			get { return OwnedCollection(ref _CoupledProducts, "CoupledProducts"); }
			set { _CoupledProducts = value; }
		}

		/// <summary>
		/// Cleni skupiny, jejimz hlavnim vyrobkem je tento vyrobek (svazani automatickeho
		/// seskupovani, kolekce GroupedProducts).
		/// </summary>
		public CoupledProductCollection GroupedProducts
		{
			get { return OwnedCollection(ref _GroupedProducts, "GroupedProducts"); }
		}

		/// <summary>
		/// Svazani automatickeho seskupovani, ve kterych je tento vyrobek clenem skupiny; Product
		/// polozky je hlavni vyrobek skupiny (kolekce GroupedWithProducts).
		/// </summary>
		public CoupledProductCollection GroupedWithProducts
		{
			get { return OwnedCollection(ref _GroupedWithProducts, "GroupedWithProducts"); }
		}

		/// <summary>
		/// Ulozeni vyrobku nema znovu pouzit pravidla ukladani (vyrobek prave uklada jejich beh).
		/// </summary>
		public bool SaveRulesDisabled { get; set; }

		public PriceCollection AllPrices
		{
			get
			{
				if (_AllPrices == null)
					_AllPrices = new PriceCollection(_BusinessCore, "Prices", this);
				return _AllPrices;
			}
			set { _AllPrices = value; }
		}

		/// <summary>
		/// Vlastnosti vyrobku (parametry i volitelne vlastnosti).
		/// </summary>
		public ProductPropertyRefinementCollection ProductPropertyRefinements
		{
			get
			{
				if (_ProductPropertyRefinements == null)
				{
					_ProductPropertyRefinements = new ProductPropertyRefinementCollection(_BusinessCore, "ProductPropertyRefinements", this);
					_ProductPropertyRefinements.ManuallyFilled = IsNew;
				}
				return _ProductPropertyRefinements;
			}
			set { _ProductPropertyRefinements = value; }
		}

		public Task LoadProductPropertyRefinementsAsync()
		{
			return Task.Run(() => ProductPropertyRefinements.Count);
		}

		/// <summary>
		/// Parametry vyrobku (vlastnosti, ktere zakaznik nevybira).
		/// </summary>
		public ProductPropertyRefinementCollection ProductParameters
		{
			get { return _ProductParameters ?? (_ProductParameters = ProductPropertyRefinements.GetParameters()); }
			set { _ProductParameters = value; }
		}

		/// <summary>
		/// Volitelne vlastnosti vyrobku.
		/// </summary>
		public ProductPropertyRefinementCollection SelectableProps
		{
			get { return _SelectableProps ?? (_SelectableProps = ProductPropertyRefinements.GetSelectableProps()); }
			set { _SelectableProps = value; }
		}

		public ProductInDiscountCollection ProductInDiscounts
		{
			get
			{
				if (_ProductInDiscounts == null)
					_ProductInDiscounts = new ProductInDiscountCollection(_BusinessCore, "ProductInDiscounts", this);
				return _ProductInDiscounts;
			}
			set { _ProductInDiscounts = value; }
		}

		/// <summary>
		/// Soubory vyrobku: odkazy jeho ISObjectu (URLReference), ktere nejsou chranene.
		/// </summary>
		public URLReferenceCollection ProductFiles
		{
			get { return _ProductFiles ?? ISObject.OtherUrlReferences; }
			set { _ProductFiles = value; }
		}

		public ComponentGroupForProductCollection ComponentGroupForProducts
		{
			get
			{
				if (_ComponentGroupForProducts == null)
				{
					_ComponentGroupForProducts = new ComponentGroupForProductCollection(_BusinessCore, "ComponentGroupsForProduct", this);
					_ComponentGroupForProducts.ManuallyFilled = IsNew;
				}
				return _ComponentGroupForProducts;
			}
			set { _ComponentGroupForProducts = value; }
		}

		public ExternalCategoryForProductCollection ExternalCategories
		{
			get
			{
				if (_ExternalCategories == null)
				{
					_ExternalCategories = new ExternalCategoryForProductCollection(_BusinessCore, "ExternalCategoriesForProduct", this);
					_ExternalCategories.ManuallyFilled = IsNew;
				}
				return _ExternalCategories;
			}
			set { _ExternalCategories = value; }
		}

		#endregion

		#region Pictures

		/// <summary>
		/// Obrazek pouziva i jiny vyrobek (soubor se nesmi smazat).
		/// </summary>
		public bool IsAmbiguousPicture(string FileName)
		{
			return UsedByOtherProduct("strPicture", FileName);
		}

		/// <summary>
		/// Nahled pouziva i jiny vyrobek (soubor se nesmi smazat).
		/// </summary>
		public bool IsAmbiguousThumbnail(string FileName)
		{
			return UsedByOtherProduct("strThumbnail", FileName);
		}

		private bool UsedByOtherProduct(string column, string FileName)
		{
			object count = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
				"SELECT COUNT(*) FROM [Product] WHERE [" + column + "] = @FileName AND [intIDProduct] <> @IDProduct",
				new SqlParameter("@FileName", FileName), new SqlParameter("@IDProduct", IsNew ? -1 : IDProduct));
			return Convert.ToInt32(count) > 0;
		}

		private void KeepSavedPictures()
		{
			_SavedThumbnail = _Attributes.Thumbnail;
			_SavedPicture = _Attributes.Picture;
		}

		private void RemoveReplacedPicture(string saved, string current, BusinessCore.EnumProductPicture type)
		{
			if (string.IsNullOrEmpty(saved) || saved == current || _BusinessCore.FileRemovers == null)
				return;
			IProductPictureRemover remover = _BusinessCore.FileRemovers.GetFileRemover(GetType()) as IProductPictureRemover;
			if (remover != null)
				remover.RemovePicture(this, saved, type);
		}

		#endregion

		#region Drafts

		/// <summary>
		/// Klic vyrobku, jehoz ISObject je rozpracovanou kopii (draftem) tohoto vyrobku, jinak
		/// int.MinValue.
		/// </summary>
		private int FindDraftID()
		{
			if (IsNew)
				return int.MinValue;
			object id = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
				"SELECT P.[intIDProduct] FROM [Product] P INNER JOIN [ISObject] O ON O.[intIDISObject] = P.[intIDISObject] WHERE O.[intIDRefObject] = @IDISObject AND O.[bitIsDraft] = 1",
				new SqlParameter("@IDISObject", ISObject.IDISObject));
			return id == null || id is DBNull ? int.MinValue : Convert.ToInt32(id);
		}

		/// <summary>
		/// Vyrobek ma ulozenou rozpracovanou kopii (draft).
		/// </summary>
		public bool HasDraftObject()
		{
			return FindDraftID() != int.MinValue;
		}

		/// <summary>
		/// Rozpracovana kopie vyrobku; neni-li a Create, nova (neulozena) kopie vyrobku oznacena jako
		/// draft tohoto vyrobku, jinak null.
		/// </summary>
		public Product GetDraftProduct(bool Create)
		{
			int id = FindDraftID();
			if (id != int.MinValue)
				return new Product(_BusinessCore, id);
			if (!Create)
				return null;
			Product draft = CloneItem();
			draft.CatalogueNumber = CatalogueNumber;
			draft.ISObject.IsDraft = true;
			draft.ISObject.IDRefObject = ISObject.IDISObject;
			return draft;
		}

		public Task<Product> GetDraftProductAsync(bool Create)
		{
			return Task.Run(() => GetDraftProduct(Create));
		}

		/// <summary>
		/// Zrusi (smaze) rozpracovanou kopii vyrobku, pokud existuje.
		/// </summary>
		public void CancelDraftObject()
		{
			Product draft = GetDraftProduct(false);
			if (draft != null)
			{
				draft.SignedAsDeleted();
				draft.Save();
			}
		}

		public Task CancelDraftObjectAsync()
		{
			return Task.Run(() => CancelDraftObject());
		}

		/// <summary>
		/// Vyrobek je draftem existujiciho vyrobku.
		/// </summary>
		public bool HasOriginalObject()
		{
			return GetOriginalObject() != null;
		}

		/// <summary>
		/// Vyrobek, jehoz draftem tento vyrobek je, jinak null.
		/// </summary>
		public Product GetOriginalObject()
		{
			if (!ISObject.IsDraft || ISObject.IDRefObject == int.MinValue)
				return null;
			object id = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
				"SELECT [intIDProduct] FROM [Product] WHERE [intIDISObject] = @IDISObject", new SqlParameter("@IDISObject", ISObject.IDRefObject));
			return id == null || id is DBNull ? null : new Product(_BusinessCore, Convert.ToInt32(id));
		}

		#endregion

		#region Cloning

		/// <summary>
		/// Co se pri kopirovani vyrobku (CloneItemTo) prenasi krome jeho atributu a nazvu: katalogove
		/// cislo, vlastnosti (krome IgnoredParameters, klicu vlastnosti), skupiny komponent a
		/// svazani automatickeho seskupovani.
		/// </summary>
		public class CloneProductOptions
		{
			public bool WithCatalogueNumber;
			public bool WithComponentGroups;
			public bool WithAutoGroupedProducts;
			public int[] IgnoredParameters;

			public CloneProductOptions(bool All)
			{
				WithCatalogueNumber = All;
				WithComponentGroups = All;
				WithAutoGroupedProducts = All;
			}
		}

		/// <summary>
		/// Typ zakladu vyrobku (ProductBase.Type) ve vysledku seskupovani.
		/// </summary>
		public enum EnumProductType : short
		{
			standard = 0,
			grouping = 4
		}

		/// <summary>
		/// Nova (neulozena) kopie vyrobku se vsim, co prenasi CloneItemTo (bez katalogoveho cisla).
		/// </summary>
		public Product CloneItem()
		{
			Product clone = new Product(_BusinessCore);
			CloneProductOptions options = new CloneProductOptions(true);
			options.WithCatalogueNumber = false;
			CloneItemTo(clone, options, null);
			return clone;
		}

		public Task<Product> CloneItemAsync()
		{
			return Task.Run(() => CloneItem());
		}

		/// <summary>
		/// Prenese do vyrobku Target atributy tohoto vyrobku (krome vlastnosti jmenovanych v
		/// DisabledFields), typ a podle Options katalogove cislo, nazvy a popisy ve vsech jazycich,
		/// zarazeni do urovni, vlastnosti, skupiny komponent a svazani automatickeho seskupovani.
		/// Target se neuklada.
		/// </summary>
		public void CloneItemTo(Product Target, CloneProductOptions Options, string[] DisabledFields)
		{
			List<string> disabled = new List<string>(DisabledFields ?? new string[0]);
			disabled.Add("IDProductBase");
			CopyAttributesTo(Target, disabled);
			if (!disabled.Contains("Type"))
				Target.Type = Type;
			if (Options.WithCatalogueNumber)
				Target.CatalogueNumber = CatalogueNumber;

			for (int i = 0; i < LanguageAttrs.Count; i++)
			{
				ProductBaseLangAttrs source = LanguageAttrs[i];
				ProductBaseLangAttrs attrs = Target.LanguageAttrs.FindValueByLanguage(source.IDLanguage) ?? Target.AddNewLanguageAttrs(source.Language);
				attrs.Name = source.Name;
				attrs.Description = source.Description;
			}

			Target.Inlevels.ClearItems();
			for (int i = 0; i < Inlevels.Count; i++)
				if (!Inlevels[i].Inherited)
				{
					Inlevels placement = Target.AddNewLevel(Inlevels[i].Level);
					placement.Hidden = Inlevels[i].Hidden;
				}

			HashSet<int> ignored = new HashSet<int>(Options.IgnoredParameters ?? new int[0]);
			Target.ProductPropertyRefinements.ClearItems();
			for (int i = 0; i < ProductPropertyRefinements.Count; i++)
			{
				ProductPropertyRefinement source = ProductPropertyRefinements[i];
				if (ignored.Contains(source.IDProperty))
					continue;
				ProductPropertyRefinement refinement = new ProductPropertyRefinement(_BusinessCore);
				source.CopyTo(refinement);
				Target.ProductPropertyRefinements.Add(refinement);
			}

			if (Options.WithComponentGroups)
			{
				Target.ComponentGroupForProducts.ClearItems();
				for (int i = 0; i < ComponentGroupForProducts.Count; i++)
				{
					ComponentGroupForProduct group = new ComponentGroupForProduct(_BusinessCore);
					group.Name = ComponentGroupForProducts[i].Name;
					group.Ordering = ComponentGroupForProducts[i].Ordering;
					Target.ComponentGroupForProducts.Add(group);
				}
			}

			if (Options.WithAutoGroupedProducts)
				for (int i = 0; i < GroupedProducts.Count; i++)
				{
					CoupledProduct coupled = new CoupledProduct(_BusinessCore);
					coupled.IDCoupledProduct = GroupedProducts[i].IDCoupledProduct;
					coupled.Significance = GroupedProducts[i].Significance;
					coupled.Autocreated = true;
					Target.CoupledProducts.Add(coupled);
				}
		}

		public Task CloneItemToAsync(Product Target, CloneProductOptions Options, string[] DisabledFields)
		{
			return Task.Run(() => CloneItemTo(Target, Options, DisabledFields));
		}

		#endregion

		#region Saving

		public static Task<Product> GetByPrimaryKeyAsync(BusinessCore core, int IDProduct)
		{
			return Task.Run(() => new Product(core, IDProduct));
		}

		/// <summary>
		/// Vcetne zakladu vyrobku a jeho jazykovych udaju.
		/// </summary>
		public override EnumSaveState GetTotalSaveState()
		{
			EnumSaveState state = base.GetTotalSaveState();
			if (state == EnumSaveState.standardData && _ProductBase != null)
				return _ProductBase.GetTotalSaveState();
			return state;
		}

		public override void Refresh()
		{
			base.Refresh();
			KeepSavedPictures();
			_ProductBase = null;
			_Inlevels = null;
			_CoupledProducts = null;
			_GroupedProducts = null;
			_GroupedWithProducts = null;
			_ProductPropertyRefinements = null;
			_ProductParameters = null;
			_SelectableProps = null;
		}

		/// <summary>
		/// Zaklad vyrobku se uklada pred vyrobkem, zarazeni do urovni, vlastnosti, svazani a skupiny
		/// komponent po nem (potrebuji jeho klic). Smazany vyrobek smaze i je a zaklad, ktery uz
		/// zadna jina varianta nepouziva. Nahrazeny obrazek nebo nahled preda mazaci souboru.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			bool wasNew = IsNew;
			if (IsSignedAsDeleted)
			{
				if (!wasNew)
				{
					foreach (BasicCollection owned in new BasicCollection[] { Inlevels, CoupledProducts, GroupedWithProducts, ProductPropertyRefinements, ComponentGroupForProducts, ExternalCategories })
					{
						owned.ClearItems();
						owned.SaveCollection(CheckVersion);
					}
				}
				ProductBase productBase = wasNew ? null : ProductBase;
				base.SaveAttrs(CheckVersion);
				if (productBase != null && !productBase.IsNew && Convert.ToInt32(_BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
					"SELECT COUNT(*) FROM [Product] WHERE [intIDProductBase] = @IDProductBase", new SqlParameter("@IDProductBase", productBase.IDProductBase))) == 0)
				{
					productBase.SignedAsDeleted();
					productBase.Save(CheckVersion);
				}
				return;
			}

			ProductBase.Save(CheckVersion);
			base.SaveAttrs(CheckVersion);
			SaveOwned(_Inlevels, CheckVersion);
			SaveOwned(_CoupledProducts, CheckVersion);
			SaveOwned(_ProductPropertyRefinements, CheckVersion);
			SaveOwned(_ComponentGroupForProducts, CheckVersion);
			SaveOwned(_ExternalCategories, CheckVersion);
			RemoveReplacedPicture(_SavedThumbnail, Thumbnail, BusinessCore.EnumProductPicture.Thumbnail);
			RemoveReplacedPicture(_SavedPicture, Picture, BusinessCore.EnumProductPicture.Picture);
			KeepSavedPictures();
			if (wasNew)
			{
				// kolekce vlastnene novym vyrobkem se nactou znovu uz s jeho klicem
				_Inlevels = null;
				_CoupledProducts = null;
				_GroupedProducts = null;
				_GroupedWithProducts = null;
				_ProductPropertyRefinements = null;
				_ProductParameters = null;
				_SelectableProps = null;
				_ComponentGroupForProducts = null;
				_ExternalCategories = null;
			}
		}

		/// <summary>
		/// Doplni klic vyrobku polozkam vlastnene kolekce (IDProduct) a ulozi ji.
		/// </summary>
		private void SaveOwned(BasicCollection collection, bool CheckVersion)
		{
			if (collection == null)
				return;
			for (int i = 0; i < collection.Count; i++)
				if (!Equals(collection[i].GetValue("IDProduct"), IDProduct))
					collection[i].SetValue("IDProduct", IDProduct);
			collection.SaveCollection(CheckVersion);
		}

		#endregion

		#region Prices

		/// <summary>
		/// Katalogova cena vyrobku bez DPH (cena mimo ceniky, pred akcni slevou), jinak int.MinValue.
		/// </summary>
		public double EndPriceValue
		{
			get
			{
				for (int i = 0; i < AllPrices.Count; i++)
					if (AllPrices[i].IDPriceList == int.MinValue)
						return AllPrices[i].Value;
				return int.MinValue;
			}
		}

		/// <summary>
		/// Katalogova cena s DPH podle sazby zeme DPH cenoveho modulu, jinak int.MinValue.
		/// </summary>
		public double EndPriceValueWithVat
		{
			get
			{
				Country country = _BusinessCore.PriceModule.ActiveVatCountry;
				CountryVATRate vatRate = country != null ? country.CountryVATRates.FindValueByVATRate(IDVATRate) : null;
				Quaretix.InShop.Modules.PriceModule.CalcPrice price = new Quaretix.InShop.Modules.PriceModule.CalcPrice(_BusinessCore, Currency, vatRate);
				price.Value = EndPriceValue;
				price.CalculatePricesForVat(vatRate);
				return price.ValueWithVat;
			}
		}

		/// <summary>
		/// Cena s DPH, jak ji ukazuje Designer (katalogova cena s DPH).
		/// </summary>
		public double ManagerEndPriceWithVat
		{
			get { return EndPriceValueWithVat; }
		}

		#endregion

		public Product(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { KeepSavedPictures(); }

		public Product(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { KeepSavedPictures(); }

		public Product(BusinessCore inBusinessCore) : base(ISOBJECT_TYPE, inBusinessCore) { }
	}
}
