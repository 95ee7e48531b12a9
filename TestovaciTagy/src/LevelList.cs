using System;
using System.ComponentModel;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.PresentationLayer;
using Quaretix.InShop.GlobalConstants;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Vyber uroven (nebo prekresli pouze ty zmenene) list
    /// </summary>
    [ToolboxData("<{0}:LevelList runat=server></{0}:LevelList>")]
    public class LevelList : InshopBaseSubCollectionProvider, IPropertyListProvider
    {
		

		/// <summary>
		/// collection item
		/// </summary>
		public override string CollectionItem
		{
			// Each item is rendered by GetLevel; the "DoChangeLevel" action re-renders the list
			// after a click.
			get { return "GetLevel"; }
		}

		/// <summary>
		/// Operace se kterou se aktualizuje pro klikani
		/// </summary>
		public override string CollectionAction
		{
			get { return "DoChangeLevel"; }
		}


		/// <summary>
		/// Pouziti filtrace pomoci parametru "Restrictions"
		/// <p/>
		/// Filtr apliukuje tag GetProperty. Pokud jeste neni filtr nastaven, prebere se hodnota do kontextu aplikace. Pokud je nastaven, je EMPTY hodnota interpretovana jako FALSE. <p/>
		/// Filtr se uklada do property OperatorLike, OperatorLess, OperatorLeq, OperatorGreater, OperatorGrq, OperatorNeq
		/// </summary>
		[Bindable(true), Category("Data"), DisplayName("IDRootLevel"), ParsingType(ParseType.Macro)]
		public string Restrictions
		{
			get { return _Restrictions; }
			set { _Restrictions = value; }
		}
		/// <summary>
		/// operator used with Restrictions
		/// </summary>
		public string RestrictionOperator { get; set; }

		private string _Restrictions = string.Empty;


        /// <summary>
        /// Ordering of postprocessing
        /// </summary>
        public string OrderingType
        {
            get { return _OrderingType; }
            set { _OrderingType = value; }
        }
        /// <summary>
        /// Defaults to "byclient".
        /// </summary>
        private string _OrderingType = "byclient";

		/// <summary>
		/// Uroven ktera je pouzita jako koren hierarchie. 
		/// </summary>
		[Bindable(true), Category("Data"), DisplayName("IDRootLevel"), ParsingType(ParseType.Macro)]
		public string RootLevel
		{
			get { return _IDRootLevel; }
			set { _IDRootLevel = value; }
		}
		private string _IDRootLevel;



		/// <summary>
		/// Nastavuje pro kterou uroven v menu je aplikovany aktualni katalog.
		/// II.2013 - obsahovalo krom LevelPositions=ValidBranch = false && Focused a LevelPositions=Catalogue taky LevelPositions == ValidBranch = true && !Displayed
		/// </summary>
		[Bindable(true), Category("Data"), NotParseable(true)]
		public string LevelType
		{
			get { return _LevelType; }
			set { _LevelType = value; }
		}
		private string _LevelType;


		/// <summary>
		/// Maximalni pocet prvku v seznamu
		/// </summary>
		[Bindable(true), Category("Data"), ParsingType(ParseType.Macro)]
		public string MaxCount
		{
			get { return _MaxCount; }
			set { _MaxCount = value; }
		}
		private string _MaxCount;

        /// <summary>
        /// TRUE, značí požadavek na všechny BY-SUBTREE uzly načíst i prázdné, TRUE/FALSE.
        /// </summary>
        [Bindable(true), Category("Data"), ParsingType(ParseType.Macro)]
        public string IncludeEmpty
        {
            get { return _IncludeEmpty; }
            set { _IncludeEmpty = value; }
        }
        /// <summary>
        /// Defaults are the strings "false", "false" and "true", not booleans.
        /// </summary>
        private string _IncludeEmpty = "false";

        /// <summary>
        /// TRUE, značí požadavek na všechny BY-SUBTREE uzly načíst i skryté, TRUE/FALSE.
        /// </summary>
        [Bindable(true), Category("Data"), ParsingType(ParseType.Macro)]
        public string IncludeHidden
        {
            get { return _IncludeHidden; }
            set { _IncludeHidden = value; }
        }
        private string _IncludeHidden = "false";

        /// <summary>
        /// TRUE, značí požadavek na BY-BRANCH a focused STATIC uzly v pouze jedné kolekci.
        /// </summary>
        [Bindable(true), Category("Data"), ParsingType(ParseType.Macro)]
        public string IncludeSelected
        {
            get { return _IncludeSelected; }
            set { _IncludeSelected = value; }
        }
        private string _IncludeSelected = "true";

		protected override string GetCollectionIdentity()
		{
			// Shares its identity with GetLevel collections, so paging operations target the same
			// collection.
			return SM.GetCollectionIdentity("GetLevel");
		}

		/// <summary>
		/// Urcuje uroven pro cachovani: firstlevel, currentlevel, categorization
		/// </summary>
		public string CachingByLevel { get; set; }

		public string CachingEnabled { get; set; }

		protected override InShopBaseCollectionTagProvider.EnumTagCachingMode getTagCachingMode()
		{
			if (CachingEnabled == null)
			{
				// Cached once in a static field for all LevelList instances; this static is
				// separate from the one in UserSelection.
				if (!_defaultTagCachingMode.HasValue)
					_defaultTagCachingMode = evalDefaultTagCachingMode();
				return _defaultTagCachingMode.Value;
			}
			else
				if (CachingEnabled == "1" || CachingEnabled.ToLower() == "true")
					return EnumTagCachingMode.Manual;
				else
					if (CachingEnabled.ToLower() == "auto")
						return EnumTagCachingMode.Automatic;
					else
						return EnumTagCachingMode.Disabled;
		}
		static EnumTagCachingMode? _defaultTagCachingMode = null;

		private EnumTagCachingMode evalDefaultTagCachingMode()
		{
			string defaultCaching = System.Web.Configuration.WebConfigurationManager.AppSettings["LevelList.DefaultCachingMode"];
			// The LevelList-specific appSettings key wins, then the shared CollectionTag key; a
			// missing or unparsable value gives Automatic.
			if (string.IsNullOrEmpty(defaultCaching))
				defaultCaching = System.Web.Configuration.WebConfigurationManager.AppSettings["CollectionTag.DefaultCachingMode"];
			if (!string.IsNullOrEmpty(defaultCaching))
			{
				if (defaultCaching.ToLower() == "auto")
					return EnumTagCachingMode.Automatic;
				else
				{
					EnumTagCachingMode mode = EnumTagCachingMode.Automatic;
					if (Enum.TryParse<EnumTagCachingMode>(defaultCaching, out mode))
					{
						return mode;
					}
				}
			}
			return EnumTagCachingMode.Automatic;
		}

		protected override EnumCachingByLevel getCachingForLevel(InShopBaseCollectionTagProvider.EnumTagCachingMode cachingMode)
		{
			if (!string.IsNullOrEmpty(CachingByLevel))
			{
				// Matching is case-insensitive; an unknown value falls back to the base rule.
				switch (CachingByLevel.ToLower())
				{
					case "firstlevel":
						return EnumCachingByLevel.FirstLevelOfCurrentLevel;
					case "currentlevel":
						return EnumCachingByLevel.CurrentLevel;
					case "categorization":
						return EnumCachingByLevel.CategorizationLevels;
				}
			}
			return base.getCachingForLevel(cachingMode);
		}

		protected override CollectionTagCachingContext createTagCachingContext()
		{
			// A level-specific caching context replaces the base one.
			return new LevelListTagCachingContext();
		}
    } // public class LevelList : InshopBaseSubCollectionProvider, IPropertyListProvider
}
