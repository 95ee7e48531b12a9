using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.FileRemoving;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Uroven sortimentu (tabulka Level) ve stromu pod korenem (Type 4): oddeleni (3), kategorizace
	/// (2) a kategorie (1). Nazvy, popisy a SEO udaje jsou v jazycich obchodu (LevelLangAttrs);
	/// vyrobky jsou v urovni zarazeny kolekci Inlevels.
	/// </summary>
	public class Level : ISObjectBase
	{
		public const short TYPE_LEVEL = 1;
		public const short TYPE_CATEGORIZATION = 2;
		public const short TYPE_DEPARTMENT = 3;
		public const short TYPE_ROOT = 4;

		private LevelAttributes _Attributes = new LevelAttributes();
		private Level _ParentLevel = null;
		private LevelCollection _ChildLevels = null;
		private LevelParentCollection _ParentLevels = null;
		private LevelLangAttrsCollection _LevelLangAttrs = null;
		private InlevelsCollection _Inlevels = null;
		private ProductCollection _ProductsInLevel = null;
		private ProductSaveRuleCollection _ProductSaveRules = null;
		private string _SavedThumbnail = null;
		private string _SavedPicture = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new LevelAttributes(); }

		#region Attributes

		public int IDLevel
		{
			get { CheckAttributes("IDLevel"); return _Attributes.IDLevel; }
			set { _Attributes.IDLevel = SetAttrribute(ref _Attributes.IDLevel, value); }
		}

		public int IDParentLevel
		{
			get { CheckAttributes("IDParentLevel"); return _Attributes.IDParentLevel; }
			set { _Attributes.IDParentLevel = SetAttrribute(ref _Attributes.IDParentLevel, value); }
		}

		public short Type
		{
			get { CheckAttributes("Type"); return _Attributes.Type; }
			set { _Attributes.Type = SetAttrribute(ref _Attributes.Type, value); }
		}

		public int Ordering
		{
			get { CheckAttributes("Ordering"); return _Attributes.Ordering; }
			set { _Attributes.Ordering = SetAttrribute(ref _Attributes.Ordering, value); }
		}

		public bool Hidden
		{
			get { CheckAttributes("Hidden"); return _Attributes.Hidden; }
			set { _Attributes.Hidden = SetAttrribute(ref _Attributes.Hidden, value); }
		}

		public bool SaleForbidden
		{
			get { CheckAttributes("SaleForbidden"); return _Attributes.SaleForbidden; }
			set { _Attributes.SaleForbidden = SetAttrribute(ref _Attributes.SaleForbidden, value); }
		}

		public string Thumbnail
		{
			get { CheckAttributes("Thumbnail"); return _Attributes.Thumbnail; }
			set { _Attributes.Thumbnail = SetAttrribute(ref _Attributes.Thumbnail, value); }
		}

		public string IDThumbnail
		{
			get { CheckAttributes("IDThumbnail"); return _Attributes.IDThumbnail; }
			set { _Attributes.IDThumbnail = SetAttrribute(ref _Attributes.IDThumbnail, value); }
		}

		public string Picture
		{
			get { CheckAttributes("Picture"); return _Attributes.Picture; }
			set { _Attributes.Picture = SetAttrribute(ref _Attributes.Picture, value); }
		}

		public string IDPicture
		{
			get { CheckAttributes("IDPicture"); return _Attributes.IDPicture; }
			set { _Attributes.IDPicture = SetAttrribute(ref _Attributes.IDPicture, value); }
		}

		public string ExternalCategoryForGoogleCZ
		{
			get { CheckAttributes("ExternalCategoryForGoogleCZ"); return _Attributes.ExternalCategoryForGoogleCZ; }
			set { _Attributes.ExternalCategoryForGoogleCZ = SetAttrribute(ref _Attributes.ExternalCategoryForGoogleCZ, value); }
		}

		public string ExternalCategoryForGoogleSK
		{
			get { CheckAttributes("ExternalCategoryForGoogleSK"); return _Attributes.ExternalCategoryForGoogleSK; }
			set { _Attributes.ExternalCategoryForGoogleSK = SetAttrribute(ref _Attributes.ExternalCategoryForGoogleSK, value); }
		}

		public string ExternalCategoryForHeurekaCZ
		{
			get { CheckAttributes("ExternalCategoryForHeurekaCZ"); return _Attributes.ExternalCategoryForHeurekaCZ; }
			set { _Attributes.ExternalCategoryForHeurekaCZ = SetAttrribute(ref _Attributes.ExternalCategoryForHeurekaCZ, value); }
		}

		public string ExternalCategoryForHeurekaSK
		{
			get { CheckAttributes("ExternalCategoryForHeurekaSK"); return _Attributes.ExternalCategoryForHeurekaSK; }
			set { _Attributes.ExternalCategoryForHeurekaSK = SetAttrribute(ref _Attributes.ExternalCategoryForHeurekaSK, value); }
		}

		public string ExternalCategoryForZboziCZ
		{
			get { CheckAttributes("ExternalCategoryForZboziCZ"); return _Attributes.ExternalCategoryForZboziCZ; }
			set { _Attributes.ExternalCategoryForZboziCZ = SetAttrribute(ref _Attributes.ExternalCategoryForZboziCZ, value); }
		}

		/// <summary>
		/// Ulozene poradi druhu vlastnosti (viz PropertyKinds).
		/// </summary>
		internal string PropertyKindsValue
		{
			get { CheckAttributes("PropertyKinds"); return _Attributes.PropertyKinds; }
			set { _Attributes.PropertyKinds = SetAttrribute(ref _Attributes.PropertyKinds, value); }
		}

		/// <summary>
		/// Druhy vlastnosti zobrazovane u vyrobku urovne, v poradi.
		/// </summary>
		public LevelPropertyKinds PropertyKinds
		{
			get { return new LevelPropertyKinds(this); }
		}

		/// <summary>
		/// Nadrazena uroven; koren sortimentu zadnou nema (null).
		/// </summary>
		public Level ParentLevel
		{
			get { return _ParentLevel = (Level)GetPropertyValue("ParentLevel", _ParentLevel, IDParentLevel); }
			set { _ParentLevel = (Level)SetProperty(_ParentLevel, value, ref _Attributes.IDParentLevel, value != null ? value.IDLevel : int.MinValue); }
		}

		#endregion

		#region Language attributes

		/// <summary>
		/// Jazykove zavisle udaje ve vsech jazycich; udaje pridane AddNewLanguageAttrs se ulozi s
		/// urovni.
		/// </summary>
		public LevelLangAttrsCollection LevelLangAttrs
		{
			get
			{
				if (_LevelLangAttrs == null)
				{
					_LevelLangAttrs = new LevelLangAttrsCollection(_BusinessCore, "LevelLangAttrs", this);
					_LevelLangAttrs.ManuallyFilled = IsNew;
				}
				return _LevelLangAttrs;
			}
		}

		public LevelLangAttrsCollection LanguageAttrs
		{
			get { return LevelLangAttrs; }
		}

		/// <summary>
		/// Udaje v aktivnim jazyce business vrstvy, jinak null.
		/// </summary>
		public LevelLangAttrs SelectedLevelLangAttrs
		{
			get { return _BusinessCore.ActiveLanguage != null ? LevelLangAttrs.FindValueByLanguage(_BusinessCore.ActiveLanguage.IDLanguage) : null; }
		}

		/// <summary>
		/// Udaje ve vychozim jazyce obchodu, jinak null.
		/// </summary>
		public LevelLangAttrs DefaultLevelLangAttrs
		{
			get { return LevelLangAttrs.FindValueByLanguage(_BusinessCore.GetDefaultLanguageID()); }
		}

		public LevelLangAttrs GetLevelLangAttrs(int IDLanguage)
		{
			return LevelLangAttrs.FindValueByLanguage(IDLanguage);
		}

		public LevelLangAttrs GetLevelLangAttrs(Language language)
		{
			return language != null ? LevelLangAttrs.FindValueByLanguage(language.IDLanguage) : null;
		}

		/// <summary>
		/// Uroven ma udaje v aktivnim jazyce.
		/// </summary>
		public bool IsActiveLang
		{
			get { return SelectedLevelLangAttrs != null; }
		}

		/// <summary>
		/// Nove udaje urovne v danem jazyce; ulozi se s urovni.
		/// </summary>
		public LevelLangAttrs AddNewLanguageAttrs(Language language)
		{
			LevelLangAttrs attrs = new LevelLangAttrs(_BusinessCore);
			attrs.IDLanguage = language.IDLanguage;
			if (!IsNew)
				attrs.IDLevel = IDLevel;
			LevelLangAttrs.Add(attrs);
			return attrs;
		}

		protected override BasicCollection LangTexts
		{
			get { return LevelLangAttrs; }
		}

		protected override BaseBusinessObject AddLangTexts(Language language)
		{
			return AddNewLanguageAttrs(language);
		}

		/// <summary>
		/// Udaje v aktivnim jazyce, nejsou-li, ve vychozim jazyce; bez udaju null.
		/// </summary>
		private LevelLangAttrs ShownLevelLangAttrs
		{
			get { return SelectedLevelLangAttrs ?? DefaultLevelLangAttrs; }
		}

		/// <summary>
		/// Nazev v aktivnim jazyce (neni-li, ve vychozim jazyce). Nastaveni zapise nazev v aktivnim
		/// jazyce, chybi-li pro nej udaje, prida je.
		/// </summary>
		public string Name
		{
			get { LevelLangAttrs attrs = ShownLevelLangAttrs; return attrs != null ? attrs.Name : string.Empty; }
			set
			{
				LevelLangAttrs attrs = SelectedLevelLangAttrs;
				if (attrs == null)
					attrs = AddNewLanguageAttrs(_BusinessCore.ActiveLanguage ?? _BusinessCore.GetDefaultLanguage());
				attrs.Name = value;
			}
		}

		/// <summary>
		/// Nazev urovne pro zobrazeni (jako Name: v aktivnim, jinak ve vychozim jazyce).
		/// </summary>
		public string ReadName()
		{
			return Name;
		}

		public string Description
		{
			get { LevelLangAttrs attrs = ShownLevelLangAttrs; return attrs != null ? attrs.Description : string.Empty; }
		}

		public string EnhancedDescription
		{
			get { LevelLangAttrs attrs = ShownLevelLangAttrs; return attrs != null ? attrs.EnhancedDescription : string.Empty; }
		}

		public string Keywords
		{
			get { LevelLangAttrs attrs = ShownLevelLangAttrs; return attrs != null ? attrs.Keywords : string.Empty; }
		}

		#endregion

		#region Tree

		/// <summary>
		/// Podurovne (kolekce ChildLevels).
		/// </summary>
		public LevelCollection ChildLevels
		{
			get
			{
				if (_ChildLevels == null)
					_ChildLevels = new LevelCollection(_BusinessCore, "ChildLevels", this);
				return _ChildLevels;
			}
		}

		/// <summary>
		/// Uroven sama a jeji nadrazene urovne az po koren (pozice 0 = tato uroven).
		/// </summary>
		public LevelParentCollection ParentLevels
		{
			get
			{
				if (_ParentLevels == null)
					_ParentLevels = new LevelParentCollection(_BusinessCore, "ParentLevels", this);
				return _ParentLevels;
			}
		}

		/// <summary>
		/// Nejblizsi uroven daneho typu mezi touto urovni a jejimi nadrazenymi, jinak null.
		/// </summary>
		private Level FindInPath(short type)
		{
			List<Level> path = PathToRoot;
			for (int i = 0; i < path.Count; i++)
				if (path[i].Type == type)
					return path[i];
			return null;
		}

		/// <summary>
		/// Tato uroven a za ni jeji nadrazene urovne (ParentLevels) az po koren.
		/// </summary>
		private List<Level> PathToRoot
		{
			get
			{
				List<Level> path = new List<Level>();
				path.Add(this);
				LevelParentCollection parents = ParentLevels;
				for (int i = 0; i < parents.Count; i++)
					path.Add(parents[i]);
				return path;
			}
		}

		/// <summary>
		/// Oddeleni, pod ktere uroven patri (nebo uroven sama je oddelenim), jinak null.
		/// </summary>
		public Level Department
		{
			get { return FindInPath(TYPE_DEPARTMENT); }
		}

		/// <summary>
		/// Kategorizace, pod kterou uroven patri (nebo uroven sama je kategorizaci), jinak null.
		/// </summary>
		public Level Categorization
		{
			get { return FindInPath(TYPE_CATEGORIZATION); }
		}

		/// <summary>
		/// Nejvyssi kategorie (Type 1) na ceste od teto kategorie ke koreni: prvni kategorie pod
		/// kategorizaci.
		/// </summary>
		public Level FirstLevel
		{
			get
			{
				Level first = null;
				List<Level> path = PathToRoot;
				for (int i = 0; i < path.Count && path[i].Type == TYPE_LEVEL; i++)
					first = path[i];
				return first;
			}
		}

		/// <summary>
		/// Nazvy urovni od nejvyssi (bez korene) po tuto, oddelene " > ".
		/// </summary>
		public string LevelPath
		{
			get
			{
				List<string> names = new List<string>();
				List<Level> path = PathToRoot;
				for (int i = path.Count - 1; i >= 0; i--)
					if (path[i].Type != TYPE_ROOT)
						names.Add(path[i].Name);
				return string.Join(" > ", names);
			}
		}

		/// <summary>
		/// Uroven je dana uroven nebo lezi pod ni.
		/// </summary>
		public bool getIsInLevel(Level level)
		{
			if (level == null)
				return false;
			List<Level> path = PathToRoot;
			for (int i = 0; i < path.Count; i++)
				if (path[i].IDLevel == level.IDLevel)
					return true;
			return false;
		}

		/// <summary>
		/// Nova (neulozena) podurovne: pod korenem oddeleni, pod oddelenim kategorizace, jinde
		/// kategorie.
		/// </summary>
		public Level CreateSubLevel()
		{
			Level level = new Level(_BusinessCore);
			level.ParentLevel = this;
			if (Type == TYPE_ROOT)
				level.Type = TYPE_DEPARTMENT;
			else if (Type == TYPE_DEPARTMENT)
				level.Type = TYPE_CATEGORIZATION;
			else
				level.Type = TYPE_LEVEL;
			return level;
		}

		/// <summary>
		/// Ulozena kopie urovne pod urovni Parent: atributy a jazykove udaje, s WithSubLevels i
		/// kopie podurovni, s WithProducts i zarazeni vyrobku.
		/// </summary>
		public Level CloneItem(Level Parent, bool WithSubLevels, bool WithProducts)
		{
			Level clone = new Level(_BusinessCore);
			clone.Type = Type;
			clone.Ordering = Ordering;
			clone.Hidden = Hidden;
			clone.SaleForbidden = SaleForbidden;
			clone.Thumbnail = Thumbnail;
			clone.IDThumbnail = IDThumbnail;
			clone.Picture = Picture;
			clone.IDPicture = IDPicture;
			clone.PropertyKindsValue = PropertyKindsValue;
			clone.ExternalCategoryForGoogleCZ = ExternalCategoryForGoogleCZ;
			clone.ExternalCategoryForGoogleSK = ExternalCategoryForGoogleSK;
			clone.ExternalCategoryForHeurekaCZ = ExternalCategoryForHeurekaCZ;
			clone.ExternalCategoryForHeurekaSK = ExternalCategoryForHeurekaSK;
			clone.ExternalCategoryForZboziCZ = ExternalCategoryForZboziCZ;
			clone.ParentLevel = Parent;
			for (int i = 0; i < LevelLangAttrs.Count; i++)
			{
				LevelLangAttrs source = LevelLangAttrs[i];
				LevelLangAttrs attrs = clone.AddNewLanguageAttrs(source.Language);
				attrs.Name = source.Name;
				attrs.Description = source.Description;
				attrs.EnhancedDescription = source.EnhancedDescription;
				attrs.Keywords = source.Keywords;
				attrs.Title = source.Title;
				attrs.PageDescription = source.PageDescription;
				attrs.FriendlyName = source.FriendlyName;
				attrs.Banner = source.Banner;
				attrs.IDBanner = source.IDBanner;
			}
			clone.Save();
			if (WithProducts)
			{
				for (int i = 0; i < Inlevels.Count; i++)
				{
					Inlevels placement = new Inlevels(_BusinessCore);
					placement.IDProduct = Inlevels[i].IDProduct;
					placement.IDLevel = clone.IDLevel;
					placement.Inherited = Inlevels[i].Inherited;
					placement.Hidden = Inlevels[i].Hidden;
					placement.Save();
				}
			}
			if (WithSubLevels)
				for (int i = 0; i < ChildLevels.Count; i++)
					ChildLevels[i].CloneItem(clone, true, WithProducts);
			return clone;
		}

		#endregion

		#region Products

		/// <summary>
		/// Zarazeni vyrobku do teto urovne (kolekce LevelInlevels).
		/// </summary>
		public InlevelsCollection Inlevels
		{
			get
			{
				if (_Inlevels == null)
					_Inlevels = new InlevelsCollection(_BusinessCore, "LevelInlevels", this);
				return _Inlevels;
			}
		}

		/// <summary>
		/// Vyrobky zarazene primo do teto urovne (kolekce ProductsInLevel).
		/// </summary>
		public ProductCollection ProductsInLevel
		{
			get
			{
				if (_ProductsInLevel == null)
					_ProductsInLevel = new ProductCollection(_BusinessCore, "ProductsInLevel", this);
				return _ProductsInLevel;
			}
		}

		/// <summary>
		/// Vyrobky urovne, jak je Designer zobrazuje u vybrane urovne (viz ProductsInLevel).
		/// </summary>
		public ProductCollection SearchProducts
		{
			get { return ProductsInLevel; }
		}

		#endregion

		#region Product save rules

		/// <summary>
		/// Pravidla ukladani vyrobku, ktera patri urovni (kolekce LevelProductSaveRules: ProductSaveRule.IDISObject je
		/// ISObject urovne); pridana se ulozi s urovni.
		/// </summary>
		public ProductSaveRuleCollection ProductSaveRules
		{
			get
			{
				if (_ProductSaveRules == null)
				{
					_ProductSaveRules = new ProductSaveRuleCollection(_BusinessCore, "LevelProductSaveRules", this);
					_ProductSaveRules.ManuallyFilled = IsNew;
				}
				return _ProductSaveRules;
			}
		}

		/// <summary>
		/// Nektera podurovne (do libovolne hloubky) ma aktivni pravidlo pro vyrobky.
		/// </summary>
		private bool HasActiveRuleBelow()
		{
			for (int i = 0; i < ChildLevels.Count; i++)
				if (ChildLevels[i].ProductSaveRules.IsAnyActive() || ChildLevels[i].HasActiveRuleBelow())
					return true;
			return false;
		}

		#endregion

		#region Discounts

		/// <summary>
		/// Ucty, jejichz drzitel prav ma na tuto uroven specialni slevu (kolekce
		/// AccountsWithSpecialDiscountForLevel).
		/// </summary>
		public AccountCollection GetAccountsWithSpecialDiscount()
		{
			return new AccountCollection(_BusinessCore, "AccountsWithSpecialDiscountForLevel", this);
		}

		/// <summary>
		/// Skupiny uctu, jejichz drzitel prav ma na tuto uroven specialni slevu (kolekce
		/// AccountGroupsWithSpecialDiscountForLevel).
		/// </summary>
		public AccountGroupCollection GetAccountGroupsWithSpecialDiscount()
		{
			return new AccountGroupCollection(_BusinessCore, "AccountGroupsWithSpecialDiscountForLevel", this);
		}

		#endregion

		#region Pictures

		/// <summary>
		/// Nektera uroven uz ma soubor tohoto jmena: ImageType 0 obrazek, 1 nahled, 2 banner.
		/// </summary>
		public bool PictureExists(string FileName, short ImageType)
		{
			string sql;
			if (ImageType == (short)BusinessCore.EnumProductPicture.Thumbnail)
				sql = "SELECT COUNT(*) FROM [Level] WHERE [strThumbnail] = @FileName";
			else if (ImageType == (short)BusinessCore.EnumProductPicture.Picture)
				sql = "SELECT COUNT(*) FROM [Level] WHERE [strPicture] = @FileName";
			else
				sql = "SELECT COUNT(*) FROM [LevelLangAttrs] WHERE [strBanner] = @FileName";
			return System.Convert.ToInt32(_BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, sql, new SqlParameter("@FileName", FileName))) > 0;
		}

		/// <summary>
		/// Obrazek pouziva i jina uroven (soubor se nesmi smazat).
		/// </summary>
		public bool IsAmbiguousPicture(string FileName)
		{
			return UsedByOtherLevel("strPicture", FileName);
		}

		/// <summary>
		/// Nahled pouziva i jina uroven (soubor se nesmi smazat).
		/// </summary>
		public bool IsAmbiguousThumbnail(string FileName)
		{
			return UsedByOtherLevel("strThumbnail", FileName);
		}

		private bool UsedByOtherLevel(string column, string FileName)
		{
			object count = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
				"SELECT COUNT(*) FROM [Level] WHERE [" + column + "] = @FileName AND [intIDLevel] <> @IDLevel",
				new SqlParameter("@FileName", FileName), new SqlParameter("@IDLevel", IsNew ? -1 : IDLevel));
			return System.Convert.ToInt32(count) > 0;
		}

		#endregion

		#region Saving

		/// <summary>
		/// Vcetne zmen jazykovych udaju (New, Changed, standardData).
		/// </summary>
		public override EnumSaveState GetTotalSaveState()
		{
			EnumSaveState state = base.GetTotalSaveState();
			if (state == EnumSaveState.standardData && _LevelLangAttrs != null)
				for (int i = 0; i < _LevelLangAttrs.Count; i++)
					if (_LevelLangAttrs[i].GetTotalSaveState() != EnumSaveState.standardData)
						return EnumSaveState.Changed;
			return state;
		}

		public override void Refresh()
		{
			base.Refresh();
			KeepSavedPictures();
			_ParentLevel = null;
			_ChildLevels = null;
			_ParentLevels = null;
			_LevelLangAttrs = null;
			_Inlevels = null;
			_ProductsInLevel = null;
			_ProductSaveRules = null;
		}

		/// <summary>
		/// Smazani odmitne jako databaze (ESQLError s kodem chyby): posledni oddeleni obchodu, posledni kategorizaci
		/// oddeleni a uroven, ktera nebo jejiz podurovne maji aktivni pravidlo pro vyrobky.
		/// </summary>
		private void CheckDeleting()
		{
			if (Type == TYPE_DEPARTMENT || Type == TYPE_CATEGORIZATION)
			{
				object count = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
					"SELECT COUNT(*) FROM [Level] WHERE [intIDParentLevel] = @IDParentLevel AND [intType] = @Type",
					new SqlParameter("@IDParentLevel", IDParentLevel), new SqlParameter("@Type", Type));
				if (System.Convert.ToInt32(count) <= 1)
					throw new ESQLError(Type == TYPE_DEPARTMENT ? "EDELETELASTDEPARTMENT" : "EDELETELASTCATEGORIZATION");
			}
			if (ProductSaveRules.IsAnyActive())
				throw new ESQLError("EACTIVESAVERULEINCATEGORY");
			if (HasActiveRuleBelow())
				throw new ESQLError("EACTIVESAVERULEINSUBCATEGORY");
		}

		/// <summary>
		/// Jazykove udaje a pravidla pro vyrobky se ukladaji po urovni (potrebuji jeji klic); smazana uroven
		/// smaze i je a zarazeni vyrobku. Nahrazeny obrazek nebo nahled preda mazaci souboru (ILevelPictureRemover).
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			bool wasNew = IsNew;
			if (IsSignedAsDeleted && !wasNew)
			{
				CheckDeleting();
				// neaktivni pravidla smazane urovne se oznaci ke zruseni (smaze je server obchodu)
				for (int i = 0; i < ProductSaveRules.Count; i++)
					ProductSaveRules[i].Removing = true;
				ProductSaveRules.SaveCollection(CheckVersion);
				LevelLangAttrs.ClearItems();
				LevelLangAttrs.SaveCollection(CheckVersion);
				Inlevels.ClearItems();
				Inlevels.SaveCollection(CheckVersion);
			}
			base.SaveAttrs(CheckVersion);
			if (IsSignedAsDeleted)
				return;
			if (_LevelLangAttrs != null)
			{
				for (int i = 0; i < _LevelLangAttrs.Count; i++)
					if (_LevelLangAttrs[i].IDLevel != IDLevel)
						_LevelLangAttrs[i].IDLevel = IDLevel;
				_LevelLangAttrs.SaveCollection(CheckVersion);
			}
			if (_ProductSaveRules != null)
			{
				for (int i = 0; i < _ProductSaveRules.Count; i++)
					if (_ProductSaveRules[i].IDISObject != ISObject.IDISObject)
						_ProductSaveRules[i].IDISObject = ISObject.IDISObject;
				_ProductSaveRules.SaveCollection(CheckVersion);
			}
			RemoveReplacedPicture(_SavedThumbnail, Thumbnail, BusinessCore.EnumProductPicture.Thumbnail);
			RemoveReplacedPicture(_SavedPicture, Picture, BusinessCore.EnumProductPicture.Picture);
			_SavedThumbnail = Thumbnail;
			_SavedPicture = Picture;
			if (wasNew)
			{
				// kolekce vlastnene novou urovni se nactou znovu uz s jejim klicem
				_LevelLangAttrs = null;
				_ChildLevels = null;
				_ParentLevels = null;
				_Inlevels = null;
				_ProductsInLevel = null;
				_ProductSaveRules = null;
			}
		}

		private void RemoveReplacedPicture(string saved, string current, BusinessCore.EnumProductPicture type)
		{
			if (string.IsNullOrEmpty(saved) || saved == current || _BusinessCore.FileRemovers == null)
				return;
			ILevelPictureRemover remover = _BusinessCore.FileRemovers.GetFileRemover(GetType()) as ILevelPictureRemover;
			if (remover != null)
				remover.RemovePicture(this, saved, type);
		}

		#endregion

		public Level(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { KeepSavedPictures(); }

		public Level(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { KeepSavedPictures(); }

		public Level(BusinessCore inBusinessCore) : base(inBusinessCore) { }

		private void KeepSavedPictures()
		{
			_SavedThumbnail = _Attributes.Thumbnail;
			_SavedPicture = _Attributes.Picture;
		}
	}
}
