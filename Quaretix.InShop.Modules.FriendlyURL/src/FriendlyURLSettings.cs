/*
 * Holds the URL-format, character-normalization and redirection settings that the friendly URL
 * code reads through getters. The constructor fills built-in defaults and takes a few values from
 * FriendlyUrlSection. LoadFromDatabase then overrides them from one query that unions global
 * settings with profile configuration parameters, dispatching each key in a switch. Raw values go
 * into the *_Original fields, and private Refresh methods derive the exposed fields from them
 * afterwards, so the derived values reflect the final LowercaseAll and RemoveDiacritics. After
 * that, per-domain redirection rows are merged over the base settings, the NormalizationOptions
 * are rebuilt, and a second query decides catalogue filtering.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Text;
using System.Collections.Generic;


using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.BussinesObjects;
using Quaretix.InShop.Modules.FriendlyURL.Configuration;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// Nastavení modulu FriendlyURL.
    /// </summary>
    public class FriendlyURLSettings
    {
        /// <summary>
        /// Shared module log. Every warning about a null key, a null value, an unknown key or a
        /// failed conversion in LoadFromDatabase goes here, and so do exceptions, which are logged
        /// rather than rethrown.
        /// </summary>
        private readonly FileLog DebugLog = FriendlyURLLog.Log;

        /// <summary>
        /// Spliced into the WHERE clauses of the settings query to switch a UNION ALL branch off or
        /// on. "1=0" makes that branch return no rows while the query stays valid SQL; "1=1" lets
        /// its rows through.
        /// </summary>
        private const string SQL_FALSE_CONDITION = "1=0";
        private const string SQL_TRUE_CONDITION = "1=1";

        #region Vnitřní proměnné
        
        /// <summary>
        /// Set to false at the start of every LoadFromDatabase call and back to true only when the
        /// main settings read completed. A failed or interrupted load therefore leaves IsLoaded
        /// false even if an earlier load succeeded.
        /// </summary>
        protected bool _IsLoaded = false; // true, pokud již byla úspěšně načtena data z databáze nebo konfiguračního souboru.
        /// <summary>
        /// Read only by the ProductIDTextIdentifier setter. While it is true, the setter stores
        /// just the raw value and leaves the derived identifier unchanged; while it is false, the
        /// setter refreshes immediately.
        /// </summary>
        protected bool _LoadingSettings = false; // true, pokud se aktualně načítá nastavení.

        // proměnné určující formát friendly URL

        protected bool _RemoveDiacritics; // true = converted to latin1, diacritics removed
        /// <summary>
        /// Besides its own getter, this flag lowercases the derived extension, word separator and
        /// identifier strings in the Refresh methods. It also selects LowerCase or Unknown for
        /// NormalizationSettings.CaseConversion at the end of a load.
        /// </summary>
        protected bool _LowercaseAll; // true = lowercase alphabet

        /// <summary>
        /// Raw value as configured. RefreshApplicationDir copies it into _ApplicationDir with null
        /// turned into "", and unlike the other Refresh methods it applies no case or diacritic
        /// change.
        /// </summary>
        protected string _ApplicationDir_Original; // application directory (reference to app directory of site - inshop)
        protected string _ApplicationDir; // editovaná hodnota _ApplicationDir_Original (kvůli rychlosti a editaci, mj. při přepínání na všechna malá velká písmena)

        protected string _VirtualPath_Original; // virtual path, např. inshop (reference to app directory of site - inshop)
        protected string _VirtualPath; // editovaná hodnota _VirtualPath_Original (kvůli rychlosti a editaci, mj. při přepínání na všechna malá velká písmena)

        /// <summary>
        /// Computed only in RefreshFriendlyApplicationDir from the derived _FriendlyApplicationDir,
        /// so it is stale until that method runs during a load. It stays false after construction.
        /// </summary>
        protected bool _FriendlyApplicationDirStartsWithInShop; // (detect "/Inshop" at the beginning of friendly URL)
        /// <summary>
        /// When loaded from the database, the value has already passed through
        /// FormatFriendlyApplicationDir, so each directory segment starts with "/" and there is no
        /// trailing "/".
        /// </summary>
        protected string _FriendlyApplicationDir_Original; // directories with *.html files (on remote server starting with "/"; on local computer with "/htdocs/inshop/" for example; but you should use Host_ApplicationDir property !)
        protected string _FriendlyApplicationDir; // editovaná hodnota _FriendlyApplicationDir_Original

        /// <summary>
        /// An empty extension makes both ExtensionForProducts and ExtensionForLevels report false,
        /// whatever the raw flags below hold.
        /// </summary>
        protected string _Extension_Original; // if empty do not use any extension
        protected string _Extension;
        /// <summary>
        /// Raw flags. The public getters AND each one with a non-empty Extension, so they never
        /// report true without an extension to append.
        /// </summary>
        protected bool _ExtensionForProducts;
        protected bool _ExtensionForLevels;

        /// <summary>
        /// The getter reports both LeaveUntouched and ReplaceByCharacter-with-empty-replacement as
        /// Remove. If a load finds settings but no SPECIALFORBIDDENCHARACTERS key, this field and
        /// its replacement are copied from the special-character pair.
        /// </summary>
        protected SpecialCharactersHandling _SpecialForbiddenCharacters; // LeaveUntouched option is converted to Remove
        protected string _SpecialForbiddenCharactersReplacement;

        /// <summary>
        /// Unlike the forbidden variant, this setting may stay LeaveUntouched. The getter
        /// downgrades only ReplaceByCharacter with an empty replacement to Remove.
        /// </summary>
        protected SpecialCharactersHandling _SpecialCharacters;
        protected string _SpecialCharactersReplacement;
        /// <summary>
        /// Characters the normalizer must pass through unchanged, default "-_.". At the end of a
        /// load they are copied into NormalizationSettings.SymbolsUntouched. They arrive from the
        /// database under the key SPECIALUNTOUCHEDNORMALCHARS.
        /// </summary>
        protected string _SpecialUntouchedCharacters;

        protected bool _PreferCustomNames;
        protected bool _AppendCatalogueNumberToCustomFriendlyName;

        // proměnné určující vzhled friendly URL 
        // (friendly name means directory or file name in url)

        protected LevelsStructureType _LevelsStructure;
        /// <summary>
        /// Set only from FriendlyUrlSection inside LoadFromDatabase, so it keeps its bool default
        /// until the first load reaches the configuration section.
        /// </summary>
        protected bool _ProductsFlatOptionUseDepartmentAndSubdivision;

        /// <summary>
        /// These four level preferences come only from FriendlyUrlSection at the start of each
        /// load. Before the first load the enums hold their default values and both arrays are
        /// null, so callers must handle null arrays.
        /// </summary>
        protected PreferLevels _PreferLevelsIdForProductInURL;
        protected PreferLevels _PreferLevelsIdForProductInCanonicalURL;
        protected int[] _NonpreferredLevelIdForProductInURL;
        protected int[] _PreferredLevelIdForProductInURL;
        
        /// <summary>
        /// The department and subdivision flags and their Exclude* companions default to false and
        /// are overwritten only by their database keys.
        /// </summary>
        protected bool _DepartmentInURL; // if "true", department is present in URL
        protected bool _ExcludeDefaultDepartment;
        protected bool _SubdivisionInURL; // if "true", subdivision is present in URL
        protected bool _ExcludeDefaultSubdivision; // if true - exclude ID of all default levels in url
                

        /// <summary>
        /// Set first from FriendlyUrlSection during a load and then overridden by a
        /// LEAVEEQUALUNESCAPED database row if one arrives, because the configuration values are
        /// applied before the rows are read.
        /// </summary>
        protected bool _LeaveEqualUnescaped; // po return z ASP.NET se nenahrazuje "=" pomocí %3D   
        
        /// <summary>
        /// Raw separator. RefreshWordSeparator derives _WordSeparator from it. The derived value
        /// also becomes NormalizationSettings.SpacesSubstitute, and whether it is empty decides how
        /// whitespace categories are normalized.
        /// </summary>
        protected string _WordSeparator_Original;
        protected string _WordSeparator;


        /// <summary>
        /// The raw identifier is written by the ProductIDTextIdentifier setter.
        /// RefreshProductIDTextIdentifier then derives the lowercased, diacritic-free form that the
        /// getter returns.
        /// </summary>
        protected string _ProductIDTextIdentifier_Original;
        protected string _ProductIDTextIdentifier;

        /// <summary>
        /// The ID format and the brackets are stored as parsed integers cast to their enums.
        /// ProductIDBrackets is a public field, so callers can also assign it directly.
        /// </summary>
        protected ItemIDInUrlType _ProductIDFormat;
        public BracketsType ProductIDBrackets;

        /// <summary>
        /// The PRODUCTIDINQUERYSTRINGPARAMNAME key writes the derived field directly. No Refresh
        /// method touches this pair, so the loaded name is used exactly as stored, without case or
        /// diacritic processing.
        /// </summary>
        protected string _ProductIDInQueryStringParamName_Original;
        protected string _ProductIDInQueryStringParamName;

        // language
        protected UseLanguageInUrl _LanguageInFriendlyUrl;
        /// <summary>
        /// The language keys write the derived fields directly. The language Refresh methods then
        /// pass the derived value, the original and "" to StringUtils.IsNull before applying the
        /// case and diacritic rules.
        /// </summary>
        protected LanguageInUrlType _LanguageFormat;
        protected string _LanguageInQueryStringParamName_Original;
        protected string _LanguageInQueryStringParamName;
        protected BracketsType _LanguageBrackets;
        protected string _LanguageTextIdentifier_Original;
        protected string _LanguageTextIdentifier;

        /// <summary>
        /// Defaults to true in the constructor. The FRIENDLYURLENABLED key can change it, but the
        /// configuration section's DisableFriendlyUrl forces it back to false after that key is
        /// parsed.
        /// </summary>
        protected bool _FriendlyURLEnabled;
        protected bool _ActualInLevelsInURL;

        // proměnné URLRewrite
        protected LoggingPriority _MinLoggingPriority;
        protected bool _RedirectToFriendlyUrl;
        /// <summary>
        /// Kept as text, default "302 Found", and taken verbatim from the database without parsing.
        /// </summary>
        protected string _RedirectionToFriendlyUrlHttpStatus;
        protected bool _RedirectMalformedFriendlyURL;
        protected bool _RedirectToPreferredInLevel;
        protected bool _RedirectToLastFoundCategory;
        protected bool _RedirectToPreferredName;
        protected bool _RedirectInvalidLetterCase;
        protected bool _PreferProductIdFromFriendlyNamesTree;

        //doménová
        protected bool _LevelsAsDirectories; // if "true" levels are considered directories else levels are considered html files        
        /// <summary>
        /// The constructor fills this object with Remove for every category and lowercase
        /// conversion. LoadFromDatabase rebuilds most categories from the special-character,
        /// separator, case and diacritic settings, so these values change after a successful load.
        /// </summary>
        protected NormalizationOptions _NormalizationSettings;// zatím nejsou brány v úvahu proměnné ve vlastnostech dosud neobsažených v _NormalizationSettings třídou NormalizationOptions (jsou pro účel normalizace pevně dány)



        /// <summary>
        /// Containers for redirection rules by domain. BaseSettings hold the site-wide choice;
        /// LoadFromDatabase replaces the base through SetBaseSettings and then merges the rows of
        /// dbo.DomainRedirection through Update.
        /// </summary>
        protected DomainRedirectionSettingsByDomain _DomainRedirectionSettings = new DomainRedirectionSettingsByDomain();
        protected ProtocolRedirectionSettingsByDomain _ProtocolRedirectionSettings = new ProtocolRedirectionSettingsByDomain();
        /// <summary>
        /// True by default; the constructor turns it off when FriendlyUrlSection.UseContinuityURL
        /// is false, and no database key changes it.
        /// </summary>
        protected bool _UseContinuityURL = true;

        #endregion


        /// <summary>
        /// Povolení funkcionality FriendlyURL.
        /// </summary>
        public bool FriendlyURLEnabled
        {
            // The setter is public, so code outside a load can switch the feature at runtime. A
            // later LoadFromDatabase overwrites it again when a FRIENDLYURLENABLED row is present.
            get { return _FriendlyURLEnabled; }
            set { _FriendlyURLEnabled = value; }
        }

        /// <summary>
        /// Directory with InShop resources.
        /// </summary>
        public string ApplicationDir
        {
            // Returns the derived value, which equals the constructor default until a load runs
            // RefreshApplicationDir.
            get { return _ApplicationDir; }
        }
        /// <summary>
        /// Directory with InShop resources.
        /// </summary>
        public string VirtualPath
        {
            // Derived value; null in the database becomes "" here.
            get { return _VirtualPath; }
        }
        /// <summary>
        /// Pokud je vracen true, v dir se nachází vždy "/inshop/" nebo začíná přes "/inshop".
        /// </summary>
        public bool FriendlyApplicationDirContainsInShop
        {
            // Example: a friendly directory of "/InShop/x" gives true, while "/htdocs/inshop"
            // gives false because only the start of the path is tested.
            get { return _FriendlyApplicationDirStartsWithInShop; }
        }
        public string Extension
        {
            // After a load the extension is lowercased when LowercaseAll is set and stripped of
            // diacritics when RemoveDiacritics is set, in that order.
            get { return _Extension; }
        }
        public bool ExtensionForProducts
        {
            // Example: _ExtensionForProducts true with an Extension of "" (loaded as
            // "String.Empty") returns false, so no extension is appended to product URLs.
            get { return (_ExtensionForProducts && (!string.IsNullOrEmpty(Extension))); }
        }
        public bool ExtensionForLevels
        {
            get { return (_ExtensionForLevels && (!string.IsNullOrEmpty(Extension))); }
        }

        public bool RemoveDiacritics
        {
            get { return _RemoveDiacritics; }
        }

        public SpecialCharactersHandling SpecialCharacters
        {
            // Example: ReplaceByCharacter with an empty replacement reports Remove, because
            // replacing with nothing has the same effect. Every other stored value, LeaveUntouched
            // included, is returned unchanged.
            get
            {
                // LeaveUntouched option is unavailable for this option (I could introduce a new behaviour, that any character, that could not be parsed as accented character and its base character is special is removed).
                if (String.IsNullOrEmpty(_SpecialCharactersReplacement) && _SpecialCharacters == SpecialCharactersHandling.ReplaceByCharacter)
                {
                    return SpecialCharactersHandling.Remove;
                }
                else 
                {
                    return _SpecialCharacters;
                }
            }
        }
        public string SpecialCharactersReplacement
        {
            get { return _SpecialCharactersReplacement; }
        }
        public SpecialCharactersHandling SpecialForbiddenCharacters
        {
            get
            {
                // An empty replacement turns ReplaceByCharacter into Remove here, as for the
                // special characters; the next branch also maps LeaveUntouched to Remove, so
                // callers only ever see ReplaceByCharacter with text, Remove, or another stored
                // value.
                if (String.IsNullOrEmpty(_SpecialForbiddenCharactersReplacement) && _SpecialForbiddenCharacters == SpecialCharactersHandling.ReplaceByCharacter)
                {
                    return SpecialCharactersHandling.Remove;
                }
                else if (_SpecialForbiddenCharacters == SpecialCharactersHandling.LeaveUntouched)
                {
                    return SpecialCharactersHandling.Remove;
                }
                else
                {
                    return _SpecialForbiddenCharacters;
                }
            }
        }
        public string SpecialForbiddenCharactersReplacement
        {
            get { return _SpecialForbiddenCharactersReplacement; }
        }
        public string SpecialUntouchedCharacters
        {
            get { return _SpecialUntouchedCharacters; }
        }
        public bool LowercaseAll
        {
            get { return _LowercaseAll; }
        }
        public string WordSeparator
        {
            get { return _WordSeparator; }
        }
        public bool PreferCustomNames
        {
            get { return _PreferCustomNames; }
        }
        public bool AppendCatalogueNumberToCustomFriendlyName
        {
            get { return _AppendCatalogueNumberToCustomFriendlyName; }
        }
        public string FriendlyApplicationDir
        {
            get { return _FriendlyApplicationDir; }
        }
        public LevelsStructureType LevelsStructure
        {
            get { return _LevelsStructure; }
        }
        /// <summary>
        /// Umožní v případě generování canonicalUrl pro produkty přidat do url kromě hodnoty 
        /// subdivision atributu product jen hodnoty department atributu product.
        /// </summary>
        public bool ProductsFlatOptionUseDepartmentAndSubdivision
        {
            get { return _ProductsFlatOptionUseDepartmentAndSubdivision; }
        }
        public PreferLevels PreferLevelsIdForProductInURL
        {
            get { return _PreferLevelsIdForProductInURL; }
        }
        public PreferLevels PreferLevelsIdForProductInCanonicalURL
        {
            get { return _PreferLevelsIdForProductInCanonicalURL; }
        }
        public int[] NonpreferredLevelIdForProductInURL
        {
            get { return _NonpreferredLevelIdForProductInURL; }
        }
        public int[] PreferredLevelIdForProductInURL
        {
            get { return _PreferredLevelIdForProductInURL; }
        }

        public bool DepartmentInURL
        {
            get { return _DepartmentInURL; }
        }
        public bool SubdivisionInURL
        {
            get { return _SubdivisionInURL; }
        }
        public string ProductIDTextIdentifier
        {
            // Returns the derived identifier, which is lowercased and diacritic-free according to
            // the flags in force at the last refresh.
            get { return _ProductIDTextIdentifier; }
            set
            {
                _ProductIDTextIdentifier_Original = value;
                // The refresh uses the LowercaseAll and RemoveDiacritics values current at this
                // moment. During a load those keys may arrive after this one, which is why
                // LoadFromDatabase refreshes the identifier again after the loop.
                if (!_LoadingSettings) RefreshProductIDTextIdentifier();
            }
        }
        public string ProductIDInQueryStringParamName
        {
            get { return _ProductIDInQueryStringParamName; }
        }
        public ItemIDInUrlType ProductIDFormat
        {
            get { return _ProductIDFormat; }
        }
        public bool LeaveEqualUnescaped
        {
            get { return _LeaveEqualUnescaped; }
        }

        // jazyk
        public UseLanguageInUrl LanguageInFriendlyUrl
        {
            get { return _LanguageInFriendlyUrl; }
        }
        public LanguageInUrlType LanguageFormat
        {
            get { return _LanguageFormat; }
        }
        public string LanguageInQueryStringParamName
        {
            get { return _LanguageInQueryStringParamName; }
        }
        public BracketsType LanguageBrackets
        {
            get { return _LanguageBrackets; }
        }
        public string LanguageTextIdentifier
        {
            get { return _LanguageTextIdentifier; }
        }

        public bool RedirectMalformedFriendlyURL
        {
            get { return _RedirectMalformedFriendlyURL; }
        }
        public bool LevelsAsDirectories
        {
            get { return _LevelsAsDirectories; }
        }

        public Misc.General.NormalizationOptions NormalizationSettings
        {
            get { return _NormalizationSettings; }
        }
        public bool ActualInLevelsInURL
        {
            get { return _ActualInLevelsInURL; }
        }
        /// <summary>
        /// Determines type of settings of product from tree if a friendlyUrl was recognized to product and its category.
        /// </summary>
        public bool PreferProductIdFromFriendlyNamesTree
        {
            get { return _PreferProductIdFromFriendlyNamesTree; }
        }

        // FriendlyURLModule
        public LoggingPriority MinLoggingPriority
        {
            get { return _MinLoggingPriority; }
        }
        public DomainRedirectionSettingsByDomain DomainRedirectionSettings
        {
            get { return _DomainRedirectionSettings; }
        }
        public ProtocolRedirectionSettingsByDomain ProtocolRedirectionSettings
        {
            get { return _ProtocolRedirectionSettings; }
        }
        public string RedirectionToFriendlyUrlHttpStatus
        {
            get { return _RedirectionToFriendlyUrlHttpStatus; }
        }
        public bool RedirectToFriendlyUrl
        {
            get { return _RedirectToFriendlyUrl; }
        }
        public bool RedirectInvalidLetterCase
        {
            get { return _RedirectInvalidLetterCase; }
        }
        
        public bool RedirectToLastFoundCategory
        {
            get { return _RedirectToLastFoundCategory; }
        }        
        public bool RedirectToPreferredInLevel
        {
            get { return _RedirectToPreferredInLevel; }
        }
        public bool RedirectToPreferredName
        {
            get { return _RedirectToPreferredName; }
        }
        /// <summary>
        /// Toggles using associated url for redirections.
        /// </summary>
        public bool UseContinuityURL
        {
            get { return _UseContinuityURL; }
        }

        /// <summary>
        /// Nastavení modulu FriendlyURL.
        /// </summary>
        public FriendlyURLSettings()
        {            
            // Sets the feature through the property. The pairs below give each raw *_Original
            // field the same default as its derived field, so the getters work before any load.
            FriendlyURLEnabled = true;

            _ApplicationDir = "inshop";
            _ApplicationDir_Original = "inshop";

            _VirtualPath = "";
            _VirtualPath_Original = "";

            _Extension = "html";
            _Extension_Original = "html";

            _RemoveDiacritics = true;
            _LowercaseAll = false;

            _SpecialCharacters = SpecialCharactersHandling.Remove;
            _SpecialCharactersReplacement = "";
            _SpecialForbiddenCharacters = SpecialCharactersHandling.Remove;
            _SpecialForbiddenCharactersReplacement = "";

            // The same three characters are set as SymbolsUntouched further down, keeping the
            // normalizer consistent with this getter before a load.
            _SpecialUntouchedCharacters = "-_.";
            

            _PreferCustomNames = false;
            _AppendCatalogueNumberToCustomFriendlyName = true;

            _LevelsStructure = LevelsStructureType.FullStructure;

            _WordSeparator = "-";
            _WordSeparator_Original = "-";

            _FriendlyApplicationDir = "";
            _FriendlyApplicationDir_Original = "";
            
            _LevelsStructure = LevelsStructureType.FullStructure;

            // Products carry no ID in the URL by default; the brackets, text identifier and
            // query-string name matter only once the format is changed.
            ProductIDBrackets = BracketsType.Angle;
            _ProductIDFormat = ItemIDInUrlType.None;
            _ProductIDTextIdentifier = "id-";
            _ProductIDTextIdentifier_Original = "id-";
            _ProductIDInQueryStringParamName = "id";
            _ProductIDInQueryStringParamName_Original = "id";

            _DepartmentInURL = false;
            _ExcludeDefaultDepartment = false;
            _SubdivisionInURL = false;
            _ExcludeDefaultSubdivision = false;

            _LeaveEqualUnescaped = false;

            // The language is kept out of the friendly URL by default; the remaining language
            // values only take effect when a loaded setting enables it.
            _LanguageInFriendlyUrl = UseLanguageInUrl.Never;
            _LanguageFormat = LanguageInUrlType.LanguageAsProductSublevel;
            _LanguageInQueryStringParamName = "lang";
            _LanguageInQueryStringParamName_Original = "lang";
            _LanguageBrackets = BracketsType.SquareAndAngle;
            _LanguageTextIdentifier = "lng=";
            _LanguageTextIdentifier_Original = "lng=";


            // Initial normalization: every character category is removed and text is lowercased.
            // The space substitute "-" matches the default word separator, and "-_." matches the
            // default untouched characters.
            _NormalizationSettings = new NormalizationOptions();
            
            _NormalizationSettings.CaseConversion = CharactersCase.LowerCase;
            _NormalizationSettings.ClosePunctuation = ConversionAction.Remove;
            _NormalizationSettings.ConnectorPunctuation = ConversionAction.Remove;
            _NormalizationSettings.Control = ConversionAction.Remove;
            _NormalizationSettings.CurrencySymbol = ConversionAction.Remove;
            _NormalizationSettings.DashPunctuation = ConversionAction.Remove;
            _NormalizationSettings.DecimalDigitNumber = ConversionAction.Remove;
            _NormalizationSettings.EnclosingMark = ConversionAction.Remove;
            _NormalizationSettings.FinalQuotePunctuation = ConversionAction.Remove;
            _NormalizationSettings.Format = ConversionAction.Remove;
            _NormalizationSettings.InitialQuotePunctuation = ConversionAction.Remove;
            _NormalizationSettings.LetterNumber = ConversionAction.Remove;
            _NormalizationSettings.LineSeparator = ConversionAction.Remove;
            _NormalizationSettings.MathSymbol = ConversionAction.Remove;
            _NormalizationSettings.ModifierLetter = ConversionAction.Remove;
            _NormalizationSettings.ModifierSymbol = ConversionAction.Remove;
            _NormalizationSettings.NonSpacingMark = ConversionAction.Remove;
            _NormalizationSettings.OpenPunctuation = ConversionAction.Remove;
            _NormalizationSettings.OtherLetter = ConversionAction.Remove;
            _NormalizationSettings.OtherNotAssigned = ConversionAction.Remove;
            _NormalizationSettings.OtherNumber = ConversionAction.Remove;
            _NormalizationSettings.OtherPunctuation = ConversionAction.Remove;
            _NormalizationSettings.OtherSymbol = ConversionAction.Remove;
            _NormalizationSettings.ParagraphSeparator = ConversionAction.Remove;
            _NormalizationSettings.PrivateUse = ConversionAction.Remove;
            _NormalizationSettings.SpaceSeparator = ConversionAction.Remove;
            _NormalizationSettings.SpacingCombiningMark = ConversionAction.Remove;
            _NormalizationSettings.SpacesSubstitute = "-";
            _NormalizationSettings.Surrogate = ConversionAction.Remove;
            _NormalizationSettings.SymbolsSubstitute = "";
            _NormalizationSettings.TitlecaseLetter = ConversionAction.Remove;
            
            _NormalizationSettings.Forbidden = ConversionAction.Remove;
            _NormalizationSettings.SymbolsForbiddenSubstitute = "";
            _NormalizationSettings.DecimalPointSubstitute = "";
            _NormalizationSettings.SymbolsUntouched = "-_.";

            _ActualInLevelsInURL = false;

            // The configuration section supplies the logging priority, the protocol-redirection
            // exclusion list and the continuity switch here. LoadFromDatabase reads it again for
            // further values and for its Disable* switches.
            FriendlyUrlSection section = FriendlyUrlSection.Section;

            _MinLoggingPriority = section.LoggingPriority;

            _LevelsAsDirectories = true;

            // The base rules leave both the domain and the protocol untouched, so no redirection
            // happens until loaded settings or per-domain rows say otherwise.
            _DomainRedirectionSettings.BaseSettings.DomainRedirection = DomainRedirectionType.LeaveUntouched;
            _DomainRedirectionSettings.BaseSettings.TargetDomain = String.Empty;

            

            _ProtocolRedirectionSettings.BaseSettings.ProtocolRedirection = ProtocolRedirectionType.LeaveUntouched;
            _ProtocolRedirectionSettings.BaseSettings.DisableProtocolRedirectionForDomains = section.DisableProtocolRedirectionForDomains;

            // Redirection to the friendly URL is on by default with a temporary status; the more
            // specific redirects start off.
            _RedirectionToFriendlyUrlHttpStatus = "302 Found";
            _RedirectToFriendlyUrl = true;
            _RedirectMalformedFriendlyURL = false;
            _RedirectToPreferredInLevel = false;
            _RedirectToPreferredName = false;
            _RedirectInvalidLetterCase = false;
            _RedirectToLastFoundCategory = false;
            _PreferProductIdFromFriendlyNamesTree = true;

            // Only an explicit false in the configuration section changes the default of true.
            if (!section.UseContinuityURL)
                _UseContinuityURL = false;
        }

        /// <summary>
        /// Loads the settings over the current values and returns true when the main query was read
        /// and processed to the end. LoadGlobalSettings and LoadConfigParams switch the two halves
        /// of the union. Keys missing from the database keep their earlier values, derived strings
        /// and normalization options are rebuilt afterwards, and any exception is logged, not
        /// thrown.
        /// </summary>
        public bool LoadFromDatabase(DBEngine Database, bool LoadGlobalSettings, bool LoadConfigParams)
        {
            // Reset first, so IsLoaded reports false while loading and after any failure.
            _IsLoaded = false;

            DebugLog.Write("Načítám nastavení FriendlyURL z databáze.", LoggingPriority.LOW);

            // The same variable holds the main settings reader and later the catalogue filter
            // reader.
            SqlDataReader SQLTemp = null;

            // TempBool becomes the return value and decides IsLoaded. TempCount counts rows whose
            // value was accepted; it feeds the log and the forbidden-character fallback after the
            // loop.
            bool TempBool = false;
            int TempCount = 0;

            string sqlCommand;

            // 1=0 znamená false v sql dotazu
            // 1=1 znamená true v sql dotazu
            string SQL_LoadGlobal = LoadGlobalSettings ? SQL_TRUE_CONDITION : SQL_FALSE_CONDITION;
            // Example: LoadGlobalSettings false and LoadConfigParams true put "1=0" into the first
            // branch's WHERE clause, so only configuration parameter rows can come back.
            string SQL_LoadConfig = LoadConfigParams ? SQL_TRUE_CONDITION : SQL_FALSE_CONDITION;

            // Both branches return (key, value, default value) with the same collation forced on
            // every column, so UNION ALL can combine them. The first branch reads the FRIENDLYURL
            // subsection of SEOSETTINGS. The second reads the FriendlyURLDomains and
            // FriendlyURLProtocol tag properties of the FRIENDLY_URL tag group, with values of the
            // default profile or with no value row, in which case the value column is NULL and the
            // default is used.
            sqlCommand =
@"
                (/*Hodnoty z GlobalSettings*/
                    SELECT
    	                GlobalSettValue.strKeyName COLLATE Czech_CI_AS,
	                    GlobalSettValue.strValue COLLATE Czech_CI_AS,
	                    GlobalSettValue.strDefaultValue COLLATE Czech_CI_AS
                    FROM
    	                GlobalSettSection
                    INNER JOIN
    	                GlobalSettSubSection
                    ON
    	                GlobalSettSection.strSectionCode = 'SEOSETTINGS'
	                    AND 
	                    GlobalSettSubSection.strSubSectionCode = 'FRIENDLYURL'
	                    AND
	                    GlobalSettSection.intIDGlobalSettSection = GlobalSettSubSection.intIDGlobalSettSection
                    INNER JOIN
    	                GlobalSettValue
                    ON
    	                GlobalSettSubSection.intIDGlobalSettSubSection = GlobalSettValue.intIDGlobalSettSubSection
                    WHERE
                       " + SQL_LoadGlobal + @"
                )
                UNION ALL
                (/*Hodnoty z Konfiguracnich parametru*/
                    SELECT TP.strName COLLATE Czech_CI_AS, TPV.strValue COLLATE Czech_CI_AS, TP.strDefaultValue COLLATE Czech_CI_AS
                    FROM TagGroups AS TG
                    INNER JOIN ISObject AS ITG
                    ON TG.intIDISObject=ITG.intIDISObject AND IsNull(ITG.bitIsDeleted, 0)=0 AND ITG.strExternalID='FRIENDLY_URL'
                    INNER JOIN Tag AS T                    
                    ON TG.intIDTagGroups = T.intIDTagGroups AND (T.strName='FriendlyURLDomains' OR T.strName='FriendlyURLProtocol')
                    INNER JOIN TagProperties AS TP
                    ON T.intIDTag=TP.intIDTag
                    LEFT JOIN TagPropertiesValues AS TPV
                    ON TP.intIDTagProperties=TPV.intIDTagProperties
                    LEFT JOIN LAY_Profile AS P
                    ON TPV.intIDProfile=P.intIDProfile
                    LEFT JOIN ISObject AS IP
                    ON P.intIDISObject=IP.intIDISObject AND IsNull(IP.bitIsDeleted, 0)=0
                    WHERE TPV.intIDTagPropertiesValues IS NULL OR IsNull(P.bitIsDefault, 0)=1 AND " + SQL_LoadConfig + @"
                )";
            
            // A failure to execute is logged and SQLTemp stays null. The whole loading block is
            // then skipped, TempBool stays false, and all current values stay in place.
            try
            {
                SQLTemp = Database.ExecuteReader(CommandType.Text, sqlCommand);
            }
            catch (Exception Ex)
            {
                DebugLog.Write(Ex, LoggingPriority.HIGH);
            }

            // načítání z databáze
            if (SQLTemp != null)
            {
                // The inner try/finally closes the settings reader even if processing throws. The
                // outer catch logs any exception, including one from the catalogue query, and
                // returns control to the final logging.
                try
                {
                    try
                    {

                        // These configuration values are applied before the rows are read, so a
                        // database row for the same setting, such as LEAVEEQUALUNESCAPED, replaces
                        // them.
                        FriendlyUrlSection section = FriendlyUrlSection.Section;

                        _LeaveEqualUnescaped = section.LeaveEqualUnescaped;
                        _ProductsFlatOptionUseDepartmentAndSubdivision = section.ProductsFlatOptionUseDepartmentAndSubdivision;

                        _PreferLevelsIdForProductInURL = section.PreferLevelsIdForProductInURL; ;
                        _PreferLevelsIdForProductInCanonicalURL = section.PreferLevelsIdForProductInCanonicalURL;
                        _NonpreferredLevelIdForProductInURL = section.NonpreferredLevelIdForProductInURL;
                        _PreferredLevelIdForProductInURL = section.PreferredLevelIdForProductInURL;
                        
                        // Tracks whether the database provided the forbidden-character handling;
                        // without it, that handling is copied from the special-character setting
                        // after the loop.
                        bool foundSpecialForbiddenCharacters = false;
                        // Working objects built from the current base settings. The domain and
                        // protocol keys edit them during the loop, and they replace the base only
                        // after the settings reader is closed.
                        DomainRedirectionSettings domainRedirectionSettings = new DomainRedirectionSettings(_DomainRedirectionSettings.BaseSettings);
                        ProtocolRedirectionSettings protocolRedirectionSettings = new ProtocolRedirectionSettings(_ProtocolRedirectionSettings.BaseSettings);

                        while (SQLTemp.Read())
                        {
                            // A row with a NULL key cannot be dispatched, so it is only logged and
                            // does not count towards TempCount.
                            if (!SQLTemp.IsDBNull(0))
                            {
                                string strKeyName = SQLTemp.GetString(0); // GlobalSettValue.strKeyName COLLATE Czech_CI_AS
                                // The value column wins; when it is NULL the default column is
                                // used; when both are NULL the value is null and the row is logged
                                // and skipped below.
                                string strValue;
                                // bere se nejprve _strValue, pokud je NULL, bere se _strDefaultValue
                                if (!SQLTemp.IsDBNull(1))
                                {
                                    strValue = SQLTemp.GetString(1);
                                }
                                else
                                    if (!SQLTemp.IsDBNull(2)) //GlobalSettValue.strDefaultValue COLLATE Czech_CI_AS
                                    {
                                        strValue = SQLTemp.GetString(2);
                                    }
                                    else
                                    {
                                        strValue = null;

                                        // The exception to the null rule: a TargetDomain with
                                        // neither value nor default becomes empty, so it still
                                        // reaches the switch and clears the target domain instead
                                        // of being reported as NULL.
                                        if (String.Compare(strKeyName, "TargetDomain", ignoreCase : true) == 0)
                                        {
                                            strValue = string.Empty;
                                        }
                                    }

                                if (strValue != null)
                                {
                                    if(strValue != null)
                                    {
                                        // The literal text "String.Empty" stored in the database
                                        // stands for an empty value. Example: WORDSEPARATOR stored
                                        // as "String.Empty" yields a separator of "".
                                        if (strValue == "String.Empty")
                                        {
                                            strValue = "";
                                        }
                                    }

                                    // value32 is shared by the integer keys, and resultConvert
                                    // tells the code after the switch whether to count the row or
                                    // log a conversion warning.
                                    bool resultConvert = false;
                                    Int32 value32 = 0;

                                    // Keys are matched case-sensitively. Global settings use
                                    // upper-case keys, while the configuration parameter rows use
                                    // the mixed-case names DomainRedirection, TargetDomain and
                                    // ProtocolRedirection, which have their own cases below.
                                    switch (strKeyName)
                                    {
                                        case "FRIENDLYURLENABLED":
                                            // Because the field is passed as an out argument, the
                                            // converter must assign it before returning, so the
                                            // field is overwritten even when resultConvert comes
                                            // back false; the same holds for every boolean key
                                            // below.
                                            resultConvert = StringUtils.ConvertToBool(strValue,out _FriendlyURLEnabled);

                                            // The configuration switch has the last word: with
                                            // DisableFriendlyUrl set, the feature stays off
                                            // whatever the database says.
                                            if(section.DisableFriendlyUrl)
                                                _FriendlyURLEnabled = false;

                                            break;
                                        case "APPLICATIONDIR":
                                            // Only the raw value is stored here; the derived
                                            // directory is set after the loop by
                                            // RefreshApplicationDir, as are the virtual path,
                                            // extension and word separator below.
                                            _ApplicationDir_Original = strValue;
                                            resultConvert = true;
                                            break;
                                        case "VIRTUALPATH":
                                            _VirtualPath_Original = strValue;
                                            resultConvert = true;
                                            break;
                                        case "EXTENSION":
                                            _Extension_Original = strValue;
                                            resultConvert = true;
                                            break;
                                        case "EXTENSIONFORPRODUCTS":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _ExtensionForProducts);
                                            break;
                                        case "EXTENSIONFORLEVELS":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _ExtensionForLevels);
                                            break;
                                        case "REMOVEDIACRITICS":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _RemoveDiacritics);
                                            break;
                                        case "SPECIALCHARACTERS":
                                            {
                                                // The integer is cast straight to the enum and
                                                // stored only when parsing succeeds, so an
                                                // unparsable value keeps the previous setting. The
                                                // same pattern is used by every enum key.
                                                resultConvert = StringUtils.ConvertToInt(strValue, out value32);
                                                if (resultConvert)
                                                    _SpecialCharacters = (SpecialCharactersHandling)value32;
                                            }
                                            break;
                                        case "SPECIALCHARACTERSREPLACEMENT":
                                            _SpecialCharactersReplacement = strValue;
                                            resultConvert = true;
                                            break;
                                        case "SPECIALFORBIDDENCHARACTERS":
                                            {
                                                resultConvert = StringUtils.ConvertToInt(strValue, out value32);
                                                if (resultConvert)
                                                {
                                                    _SpecialForbiddenCharacters = (SpecialCharactersHandling)value32;
                                                    // Marks that the forbidden-character handling came
                                                    // from the database, which suppresses the copy from
                                                    // the special-character setting after the loop.
                                                    foundSpecialForbiddenCharacters = true;
                                                }
                                            }
                                            break;
                                        case "SPECIALFORBIDDENCHARACTERSREPLACEMENT":
                                            _SpecialForbiddenCharactersReplacement = strValue;
                                            resultConvert = true;
                                            break;
                                        case "SPECIALUNTOUCHEDNORMALCHARS":
                                            // The database key name differs from the field name,
                                            // so searches for the setting must use
                                            // SPECIALUNTOUCHEDNORMALCHARS.
                                            _SpecialUntouchedCharacters = strValue;
                                            resultConvert = true;
                                            break;
                                        
                                        case "LOWERCASEALL":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _LowercaseAll);
                                            break;
                                        case "WORDSEPARATOR":
                                            _WordSeparator_Original = strValue;
                                            resultConvert = true;
                                            break;
                                        
                                        case "PREFERCUSTOMNAMES":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _PreferCustomNames);
                                            break;
                                        case "APPENDCATALOGUENUMBERTOCUSTOMFRIENDLYNAME":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _AppendCatalogueNumberToCustomFriendlyName);
                                            break;
                                        
                                        case "FRIENDLYAPPLICATIONDIR":
                                            // The path is normalized before it is stored as the
                                            // original, so the later refresh only has to replace
                                            // null with "" and test for the "inshop/" prefix.
                                            _FriendlyApplicationDir_Original = this.FormatFriendlyApplicationDir(strValue);
                                            resultConvert = true;
                                            break;
                                        
                                        case "DEPARTMENTINURL":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _DepartmentInURL);
                                            break;
                                        case "EXCLUDEDEFAULTDEPARTMENT":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _ExcludeDefaultDepartment);
                                            break;
                                        case "SUBDIVISIONINURL":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _SubdivisionInURL);
                                            break;
                                        case "EXCLUDEDEFAULTSUBDIVISION":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _ExcludeDefaultSubdivision);
                                            break;
                                        
                                        case "LEAVEEQUALUNESCAPED":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _LeaveEqualUnescaped);
                                            break;
                                        
                                        case "LEVELSSTRUCTURE":
                                            {
                                                resultConvert = StringUtils.ConvertToInt(strValue, out value32);
                                                if (resultConvert)
                                                    _LevelsStructure = (LevelsStructureType)value32;
                                            }
                                            break;
                                        case "PRODUCTIDBRACKETS":
                                            {
                                                resultConvert = StringUtils.ConvertToInt(strValue, out value32);
                                                if (resultConvert)
                                                    ProductIDBrackets = (BracketsType)value32;
                                            }
                                            break;
                                        case "PRODUCTIDTEXTIDENTIFIER":
                                            // Goes through the property so the raw value lands in
                                            // _ProductIDTextIdentifier_Original. The refresh after
                                            // the loop recomputes the derived form with the final
                                            // case and diacritic flags.
                                            ProductIDTextIdentifier = strValue;
                                            resultConvert = true;
                                            break;
                                        case "PRODUCTIDINQUERYSTRINGPARAMNAME":
                                            // Written into the derived field, so this name
                                            // bypasses the case and diacritic processing used for
                                            // the other identifiers.
                                            _ProductIDInQueryStringParamName = strValue;
                                            resultConvert = true;
                                            break;
                                        case "PRODUCTIDFORMAT":
                                            resultConvert = StringUtils.ConvertToInt(strValue, out value32);
                                            if (resultConvert)
                                                _ProductIDFormat = (ItemIDInUrlType)value32;
                                            break;
                                        // jazyk
                                        case "LANGUAGEINFRIENDLYURL":
                                            resultConvert = StringUtils.ConvertToInt(strValue, out value32);
                                            if (resultConvert)
                                                _LanguageInFriendlyUrl = (UseLanguageInUrl)value32;
                                            break;
                                        case "LANGUAGEFORMAT":
                                            resultConvert = StringUtils.ConvertToInt(strValue, out value32);
                                            if (resultConvert)
                                                _LanguageFormat = (LanguageInUrlType)value32;
                                            break;
                                        case "LANGUAGENQUERYSTRINGPARAMNAME":
                                            _LanguageInQueryStringParamName = strValue;
                                            resultConvert = true;
                                            break;
                                        case "LANGUAGEBRACKETS":
                                            resultConvert = StringUtils.ConvertToInt(strValue, out value32);
                                            if (resultConvert)
                                                _LanguageBrackets = (BracketsType)value32;
                                            break;
                                        case "LANGUAGETEXTIDENTIFIER":
                                            // Written into the derived field;
                                            // RefreshLanguageTextIdentifier still applies the case
                                            // and diacritic flags to it after the loop.
                                            _LanguageTextIdentifier = strValue;
                                            resultConvert = true;
                                            break;
                                        
                                        // -- module File
                                        case "LEVELSASDIRECTORIES":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _LevelsAsDirectories);
                                            break;
                                        
                                        // -- FriendlyURLModule
                                        case "ACTUALINLEVELSINURL":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _ActualInLevelsInURL);
                                            break;
                                        case "MINLOGGINGPRIORITY":
                                            // Uses its own local instead of value32; the priority
                                            // changes only if the text parses as an integer.
                                            Int32 minLogPriority = (Int32)_MinLoggingPriority;
                                            resultConvert = StringUtils.ConvertToInt(strValue, out minLogPriority);
                                            if (resultConvert)                                        
                                                _MinLoggingPriority = (LoggingPriority)minLogPriority;
                                            break;                                  
                                        
                                        // Comes from the configuration parameter branch. The
                                        // parsed type goes into the working copy, and the
                                        // DisableDomainRedirection configuration switch then
                                        // forces LeaveUntouched whatever was parsed.
                                        case "DomainRedirection":
                                            {
                                                resultConvert = StringUtils.ConvertToInt(strValue, out value32);
                                                if (resultConvert)
                                                    domainRedirectionSettings.DomainRedirection = (DomainRedirectionType)value32;

                                                if (section.DisableDomainRedirection)
                                                    domainRedirectionSettings.DomainRedirection = DomainRedirectionType.LeaveUntouched;
                                            }
                                            break;
                                        case "TargetDomain":
                                            // Stored trimmed into the working copy, with null
                                            // replaced by an empty string.
                                            domainRedirectionSettings.TargetDomain = StringUtils.IsNull(strValue, string.Empty).Trim();
                                            resultConvert = true;
                                            break;
                                        

                                        case "ProtocolRedirection":
                                            {
                                                resultConvert = StringUtils.ConvertToInt(strValue, out value32);

                                                if (resultConvert)
                                                    protocolRedirectionSettings.ProtocolRedirection = (ProtocolRedirectionType)value32;

                                                // The configuration switch overrides the parsed
                                                // protocol redirection in the same way as for
                                                // domains.
                                                if(section.DisableProtocolRedirection)
                                                    protocolRedirectionSettings.ProtocolRedirection = ProtocolRedirectionType.LeaveUntouched;
                                            }
                                            break;
                                        
                                        case "REDIRECTIONTOFRIENDLYURLHTTPSTATUS":
                                            // The status is kept as free text, so no validation
                                            // happens here.
                                            _RedirectionToFriendlyUrlHttpStatus = strValue;
                                            resultConvert = true;
                                            break;
                                        case "REDIRECTTOFRIENDLYURL":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _RedirectToFriendlyUrl);
                                            break;

                                        case "REDIRECTMALFORMEDFRIENDLYURL":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _RedirectMalformedFriendlyURL);
                                            break;
                                        
                                        case "REDIRECTTOPREFERREDINLEVEL":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _RedirectToPreferredInLevel);
                                            break;
                                        case "REDIRECTTOPREFERREDNAME":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _RedirectToPreferredName);
                                            break;
                                        case "REDIRECTINVALIDLETTERCASE":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _RedirectInvalidLetterCase);
                                            break;
                                            
                                        case "REDIRECTTOLASTFOUNDCATEGORY":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _RedirectToLastFoundCategory);
                                            break;

                                        case "PREFERPRODUCTIDFROMFRIENDLYNAMESTREE":
                                            resultConvert = StringUtils.ConvertToBool(strValue, out _PreferProductIdFromFriendlyNamesTree);
                                            break;
                                        
                                        default:
                                            // Kept false so an unknown key does not raise
                                            // TempCount; after the switch it also produces a
                                            // second, generic conversion warning.
                                            resultConvert = false; // avoid increase
                                            DebugLog.Write("WARNING! Neznámý klíč " + strKeyName + " při načítání nastavení. Příslušná hodnota \"" + strValue + "\" nemohla být načtena.", LoggingPriority.HIGH);
                                            break;
                                    }


                                    // Rows for the same key from both branches each count, so
                                    // TempCount is the number of accepted rows, not of distinct
                                    // settings.
                                    if (resultConvert)
                                    {
                                        TempCount++;
                                    }
                                    else
                                    {
                                        DebugLog.Write("WARNING! Hodnotu " + strValue + " se nepodařilo převést.", LoggingPriority.HIGH);
                                    }
                                }
                                else
                                {
                                    DebugLog.Write("WARNING! Hodnota pro klíč " + strKeyName + " je NULL.", LoggingPriority.HIGH);
                                }
                            }
                            else
                                DebugLog.Write("WARNING! Klíč při načítání nastavení je NULL.", LoggingPriority.HIGH);
                        } // while (SQLTemp.Read())
                        
                        // if there are no values found in database, maybe we are loading outside Inshop environment than do not override values
                        // and leave them untouched
                        if (!foundSpecialForbiddenCharacters && TempCount != 0)
                        {
                            // Example: the database sets special characters to ReplaceByCharacter
                            // with "_" but has no forbidden-character key, so forbidden characters
                            // also become ReplaceByCharacter with "_". With TempCount zero the
                            // constructor defaults stay untouched.
                            _SpecialForbiddenCharacters = _SpecialCharacters;
                            _SpecialForbiddenCharactersReplacement = _SpecialCharactersReplacement;
                        }
                        
                        // The Refresh calls run after the loop so that derived strings reflect the
                        // final LowercaseAll and RemoveDiacritics, whatever order the rows came
                        // in.
                        RefreshApplicationDir();
                        RefreshVirtualPath();
                        RefreshFriendlyApplicationDir();
                        RefreshExtension();


                        RefreshWordSeparator(); // necessary for normalization options
                        
                        RefreshProductIDTextIdentifier(); // necessary for cutIdFromLengthyName, which is used by FriendlyUrlReader
                        RefreshLanguageInQueryStringParamName();
                        RefreshLanguageTextIdentifier();

                        // -- module FriendlyURLModule
                        // the connection holds one open reader: the settings' reader is closed before the domains are read
                        SQLTemp.Close();
                        // The working copy becomes the base, and the per-domain rows read by the
                        // helper are merged over it. Both helpers open their own readers, which
                        // the preceding Close makes possible.
                        _DomainRedirectionSettings.SetBaseSettings(domainRedirectionSettings);
                        List<Tuple<string, DomainRedirectionSettings>> redirectionByDomain = LoadDomainRedirectionSettingsByDomain(Database);
                        _DomainRedirectionSettings.Update(redirectionByDomain);

                        _ProtocolRedirectionSettings.SetBaseSettings(protocolRedirectionSettings);
                        List<Tuple<string, ProtocolRedirectionSettings>> redirectionByDomainProtocol = LoadProtocolRedirectionSettingsByDomain(Database);
                        _ProtocolRedirectionSettings.Update(redirectionByDomainProtocol);

                        // The substitute comes from the stored replacement, while the action below
                        // comes from the getter, so an empty replacement yields Remove rather than
                        // replacing with nothing.
                        NormalizationSettings.SymbolsSubstitute = this.SpecialCharactersReplacement;

                        // update normalization props
                        ConversionAction specialCharactersConversionAction = ConversionAction.Remove;
                        // Maps the handling to a normalizer action. Any value other than the three
                        // listed keeps the Remove preset above.
                        switch (this.SpecialCharacters)
                        {
                            case SpecialCharactersHandling.LeaveUntouched:
                                specialCharactersConversionAction = ConversionAction.LeaveUntouched;
                                break;
                            case SpecialCharactersHandling.Remove:
                                specialCharactersConversionAction = ConversionAction.Remove;
                                break;
                            case SpecialCharactersHandling.ReplaceByCharacter:
                                specialCharactersConversionAction = ConversionAction.ReplaceByText;
                                break;
                            default:
                                break;
                        }
                        // The same action goes to almost every punctuation, symbol and letter
                        // category; the exceptions are decimal digits, whitespace separators,
                        // non-spacing marks and the forbidden characters, handled below.
                        NormalizationSettings.ClosePunctuation = specialCharactersConversionAction;
                        NormalizationSettings.ConnectorPunctuation = specialCharactersConversionAction;
                        NormalizationSettings.Control = specialCharactersConversionAction;
                        NormalizationSettings.CurrencySymbol = specialCharactersConversionAction;
                        NormalizationSettings.DashPunctuation = specialCharactersConversionAction;
                        NormalizationSettings.DecimalDigitNumber = ConversionAction.LeaveUntouched; // exception - leave untouched
                        NormalizationSettings.EnclosingMark = specialCharactersConversionAction;
                        NormalizationSettings.FinalQuotePunctuation = specialCharactersConversionAction;
                        NormalizationSettings.Format = specialCharactersConversionAction;
                        NormalizationSettings.InitialQuotePunctuation = specialCharactersConversionAction;
                        NormalizationSettings.LetterNumber = specialCharactersConversionAction;
                        NormalizationSettings.MathSymbol = specialCharactersConversionAction;
                        NormalizationSettings.ModifierLetter = specialCharactersConversionAction;
                        NormalizationSettings.ModifierSymbol = specialCharactersConversionAction;
                        NormalizationSettings.OpenPunctuation = specialCharactersConversionAction;
                        NormalizationSettings.OtherLetter = specialCharactersConversionAction;
                        NormalizationSettings.OtherNotAssigned = specialCharactersConversionAction;
                        NormalizationSettings.OtherNumber = specialCharactersConversionAction;
                        NormalizationSettings.OtherPunctuation = specialCharactersConversionAction;
                        NormalizationSettings.DecimalPoint = specialCharactersConversionAction; // to support default formats like 6 895.58 CZK
                        NormalizationSettings.OtherSymbol = specialCharactersConversionAction;
                        NormalizationSettings.PrivateUse = specialCharactersConversionAction;
                        NormalizationSettings.SpacingCombiningMark = specialCharactersConversionAction;
                        NormalizationSettings.Surrogate = specialCharactersConversionAction;
                        NormalizationSettings.TitlecaseLetter = specialCharactersConversionAction;

                        // The forbidden substitute is the stored text, paired with the action
                        // chosen from the getter.
                        NormalizationSettings.SymbolsForbiddenSubstitute = this.SpecialForbiddenCharactersReplacement;
                        ConversionAction specialForbiddenCharactersConversionAction;
                        // The getter never reports LeaveUntouched for forbidden characters, so
                        // only two actions are possible: ReplaceByText, or Remove for everything
                        // else.
                        switch (this.SpecialForbiddenCharacters)
                        {                      
                            case SpecialCharactersHandling.ReplaceByCharacter:
                                specialForbiddenCharactersConversionAction = ConversionAction.ReplaceByText;
                                break;
                            case SpecialCharactersHandling.Remove:
                            default:
                                specialForbiddenCharactersConversionAction = ConversionAction.Remove;
                                break;
                        }
                        NormalizationSettings.Forbidden = specialForbiddenCharactersConversionAction;

                        // The untouched characters are copied after the category actions, so they
                        // are exempt from the Remove or replace settings above.
                        NormalizationSettings.SymbolsUntouched = this.SpecialUntouchedCharacters;

                        // The derived separator doubles as the text that replaces whitespace; with
                        // the default "-", SpacesSubstitute becomes "-".
                        NormalizationSettings.SpacesSubstitute = this.WordSeparator;

                        

                        // An empty separator has nothing to substitute, so line, paragraph and
                        // space separators are removed; any non-empty separator makes all three
                        // ReplaceByText with that separator.
                        if (String.IsNullOrEmpty(this.WordSeparator))
                        {
                            NormalizationSettings.LineSeparator = ConversionAction.Remove;
                            NormalizationSettings.ParagraphSeparator = ConversionAction.Remove;
                            NormalizationSettings.SpaceSeparator = ConversionAction.Remove;
                        }
                        else
                        {
                            NormalizationSettings.LineSeparator = ConversionAction.ReplaceByText;
                            NormalizationSettings.ParagraphSeparator = ConversionAction.ReplaceByText;
                            NormalizationSettings.SpaceSeparator = ConversionAction.ReplaceByText;
                        }
                        
                        // With LowercaseAll off, CaseConversion is set back to Unknown instead of
                        // keeping the constructor's LowerCase.
                        if (LowercaseAll)
                        {
                            NormalizationSettings.CaseConversion = CharactersCase.LowerCase;
                        }
                        else
                        {
                            NormalizationSettings.CaseConversion = CharactersCase.Unknown; // default value
                        }
                            
                        // Diacritics become non-spacing marks when decomposed, so removing that
                        // category is what strips them when RemoveDiacritics is set.
                        if (_RemoveDiacritics)
                        {
                            NormalizationSettings.NonSpacingMark = ConversionAction.Remove;
                        }
                        else
                            // Some lowercasing methods (String.ToLower, String.ToLowerInvariant) don't lowercase non-spacing mark characters.
                            NormalizationSettings.NonSpacingMark = ConversionAction.LeaveUntouched;

                        // zatím takto pevně dáno
NormalizationSettings.ForbiddenOtherPunctuation.Add('\\');
// These URL-significant characters, such as path separators, query and fragment markers, the
// percent sign and the colon, are added as forbidden punctuation on every load. The list is fixed
// and no loaded key changes it.
NormalizationSettings.ForbiddenOtherPunctuation.Add('/');
NormalizationSettings.ForbiddenOtherPunctuation.Add('?');
NormalizationSettings.ForbiddenOtherPunctuation.Add('&');
NormalizationSettings.ForbiddenOtherPunctuation.Add('@');
NormalizationSettings.ForbiddenOtherPunctuation.Add('#');
NormalizationSettings.ForbiddenOtherPunctuation.Add('|');
NormalizationSettings.ForbiddenOtherPunctuation.Add('"');
NormalizationSettings.ForbiddenOtherPunctuation.Add('%');
NormalizationSettings.ForbiddenOtherPunctuation.Add('*');
NormalizationSettings.ForbiddenOtherPunctuation.Add(':');

                        // Reached only when every step above completed, so the return value and
                        // IsLoaded are true even if the catalogue filter query after this point
                        // fails.
                        TempBool = true;
                    }
                    finally
                    {
                        // Closes the reader on the exception path as well; on the normal path it
                        // was already closed before the domain rows were read.
                        SQLTemp.Close();
                    }

                    // Reads only the Enabled key of the FRIENDLYCATALOGFILTER subsection; no flag
                    // argument switches this query off.
                    string sql = @"
                    SELECT
    	                GlobalSettValue.strKeyName COLLATE Czech_CI_AS,
	                    GlobalSettValue.strValue COLLATE Czech_CI_AS,
	                    GlobalSettValue.strDefaultValue COLLATE Czech_CI_AS
                    FROM
    	                GlobalSettSection
                    INNER JOIN
    	                GlobalSettSubSection
                    ON
    	                GlobalSettSection.strSectionCode = 'SEOSETTINGS'
	                    AND 
	                    GlobalSettSubSection.strSubSectionCode = 'FRIENDLYCATALOGFILTER'
	                    AND
	                    GlobalSettSection.intIDGlobalSettSection = GlobalSettSubSection.intIDGlobalSettSection
                    INNER JOIN
    	                GlobalSettValue
                    ON
    	                GlobalSettSubSection.intIDGlobalSettSubSection = GlobalSettValue.intIDGlobalSettSubSection
                    WHERE
                       GlobalSettValue.strKeyName='Enabled'";
                    // Only the first row matters. If there is none, the catalogue filter field
                    // stays unset and the property later falls back to the appSettings key on its
                    // own.
                    using (SQLTemp = Database.ExecuteReader(CommandType.Text, sql))
                    {
                        if (SQLTemp.Read())
                        {
                            // As in the main loop, the value column wins and the default column is
                            // used when it is NULL; with both NULL, null goes to the converter.
                            string strValue = null;
                            if (!SQLTemp.IsDBNull(1))
                                strValue = SQLTemp.GetString(1);
                            else if (!SQLTemp.IsDBNull(2))
                                strValue = SQLTemp.GetString(2);
                            // The database value goes to StaticFunctions.BoolFromString with false
                            // as the fallback and is OR-ed with the appSettings switch, so either
                            // source can turn filtering on but neither can turn the other off.
                            CatalogueFilteringEnabled = (StaticFunctions.BoolFromString(strValue, false) || getFriendlyCatalogFilterEnabled());
                        }
                    }
                }
                catch (Exception Ex)
                {
                    // The exception is swallowed; the result then depends only on whether TempBool
                    // was already set.
                    DebugLog.Write(Ex, LoggingPriority.HIGH);
                }
            }

            // TempBool is the only thing that decides success, so IsLoaded and the return value
            // always agree.
            if (TempBool)
            {
                DebugLog.Write("Z databáze bylo úspěšně načteno " + TempCount.ToString() + " hodnot.", LoggingPriority.NORMAL);
                _IsLoaded = true;

            }
            else
                DebugLog.Write("Při načítání nastala chyba.", LoggingPriority.ERROR);
            return TempBool;
        }

        /// <summary>
        /// Reads every row of dbo.DomainRedirection and pairs each domain with its own settings.
        /// Rows with a NULL redirection type are skipped, a NULL target becomes empty, and rows
        /// keep reader order, including any repeated domain.
        /// </summary>
        private List<Tuple<string, DomainRedirectionSettings>> LoadDomainRedirectionSettingsByDomain(DBEngine Database)
        {
            List<Tuple<string, DomainRedirectionSettings>> redirectionByDomain = new List<Tuple<string, DomainRedirectionSettings>>();

            using (SqlDataReader reader = Database.ExecuteReader(CommandType.Text, "select strDomain, intDomainRedirectionType, strTargetDomain from dbo.DomainRedirection"))
            {
                while (reader.Read())
                {
                    string domain = reader.GetString(0);
                    
                    if (!reader.IsDBNull(1))
                    {
                        // Read with GetInt16, so the column is expected as a smallint; the number
                        // is cast to the enum without a range check.
                        Int16 redirType = reader.GetInt16(1);
                        
                        DomainRedirectionSettings settings = new DomainRedirectionSettings();
                        settings.DomainRedirection = (DomainRedirectionType)redirType;

                        if (!reader.IsDBNull(2))
                            settings.TargetDomain = reader.GetString(2);
                        else
                            settings.TargetDomain = string.Empty;

                        Tuple<string, DomainRedirectionSettings> t = new Tuple<string, DomainRedirectionSettings>(domain, settings);
                        redirectionByDomain.Add(t);
                    }
                    
                }
            }
            return redirectionByDomain;
        }

        /// <summary>
        /// Reads the protocol column of the same table. Each domain with a non-NULL type yields one
        /// entry for ProtocolRedirectionSettings.Update, and rows without a type are left to the
        /// base settings.
        /// </summary>
        private List<Tuple<string, ProtocolRedirectionSettings>> LoadProtocolRedirectionSettingsByDomain(DBEngine Database)
        {
            List<Tuple<string, ProtocolRedirectionSettings>> redirectionByDomain = new List<Tuple<string, ProtocolRedirectionSettings>>();

            using (SqlDataReader reader = Database.ExecuteReader(CommandType.Text, "select strDomain, intProtocolRedirectionType from dbo.DomainRedirection"))
            {
                while (reader.Read())
                {
                    string domain = reader.GetString(0);

                    if (!reader.IsDBNull(1))
                    {
                        Int16 redirType = reader.GetInt16(1);

                        ProtocolRedirectionSettings settings = new ProtocolRedirectionSettings();
                        settings.ProtocolRedirection = (ProtocolRedirectionType)redirType;

                        Tuple<string, ProtocolRedirectionSettings> t = new Tuple<string, ProtocolRedirectionSettings>(domain, settings);
                        redirectionByDomain.Add(t);
                    }
                }
            }
            return redirectionByDomain;
        }

        /// <summary>
        /// True only after the last LoadFromDatabase finished its main read; see _IsLoaded.
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                return _IsLoaded;
            }
        }

       /// <summary>
       /// Derived copy of the raw directory with null replaced by "". Unlike the other derived
       /// strings, it is not lowercased or stripped of diacritics.
       /// </summary>
       private void RefreshApplicationDir()
        {
            _ApplicationDir = StringUtils.IsNull(_ApplicationDir_Original, "");
        }

        private void RefreshVirtualPath()
        {
            _VirtualPath = StringUtils.IsNull(_VirtualPath_Original, "");
        }

        /// <summary>
        /// Sets the derived directory and recomputes the prefix flag from it, so the two always
        /// come from the same value.
        /// </summary>
        private void RefreshFriendlyApplicationDir()
        {
            _FriendlyApplicationDir = StringUtils.IsNull(_FriendlyApplicationDir_Original, "");
            // Appending "/" lets the bare folder match as well. Example: "/InShop" becomes
            // "InShop/" then "inshop/" and gives true; "/inshopping" becomes "inshopping/" and
            // gives false; "/htdocs/inshop" gives false because only the start is tested.
            _FriendlyApplicationDirStartsWithInShop = (_FriendlyApplicationDir.TrimStart('/') + "/").ToLower().StartsWith("inshop/");
        }

        /// <summary>
        /// Lowercasing runs before diacritic removal. The result is what ExtensionForProducts and
        /// ExtensionForLevels test for emptiness.
        /// </summary>
        private void RefreshExtension()
        {
            _Extension = StringUtils.IsNull(_Extension_Original, "");
            
            if (LowercaseAll)
            {
                _Extension = _Extension.ToLower();
            }
            
            if (RemoveDiacritics)
            {
                _Extension = StringUtils.RemoveDiacriticsStr(_Extension);
            }
        }
        
        /// <summary>
        /// Same pipeline as the extension. The result is used both by the WordSeparator getter and
        /// as the normalizer's space substitute.
        /// </summary>
        private void RefreshWordSeparator()
        {
            _WordSeparator = StringUtils.IsNull(_WordSeparator_Original, "");

            if (LowercaseAll)
            {
                _WordSeparator = _WordSeparator.ToLower();
            }
            
            if (RemoveDiacritics)
            {
                _WordSeparator = StringUtils.RemoveDiacriticsStr(_WordSeparator);
            }
        }

        /// <summary>
        /// Called from the property setter and again after the load loop; only the second call is
        /// guaranteed to see the final flags.
        /// </summary>
        private void RefreshProductIDTextIdentifier()
        {
            _ProductIDTextIdentifier = StringUtils.IsNull(_ProductIDTextIdentifier_Original, "");
          
            if (LowercaseAll)
            {
                _ProductIDTextIdentifier = _ProductIDTextIdentifier.ToLower();
            }
            
            if (RemoveDiacritics)
            {
                _ProductIDTextIdentifier = StringUtils.RemoveDiacriticsStr(_ProductIDTextIdentifier);
            }
        }

        /// <summary>
        /// The derived name is passed to StringUtils.IsNull ahead of the original, because the
        /// LANGUAGENQUERYSTRINGPARAMNAME key writes the derived field directly.
        /// </summary>
        private void RefreshLanguageInQueryStringParamName()
        {
            _LanguageInQueryStringParamName = StringUtils.IsNull(_LanguageInQueryStringParamName, _LanguageInQueryStringParamName_Original, "");

            if (LowercaseAll)
            {
                _LanguageInQueryStringParamName = _LanguageInQueryStringParamName.ToLower();
            }
            
            if (RemoveDiacritics)
            {
                _LanguageInQueryStringParamName = StringUtils.RemoveDiacriticsStr(_LanguageInQueryStringParamName);
            }
        }

        /// <summary>
        /// Handled like the query parameter name: the directly loaded derived value is passed
        /// first, the original and "" after it, and then the case and diacritic flags are applied.
        /// </summary>
        private void RefreshLanguageTextIdentifier()
        {
            _LanguageTextIdentifier = StringUtils.IsNull(_LanguageTextIdentifier, _LanguageTextIdentifier_Original, "");
           
            if (LowercaseAll)
            {
                _LanguageTextIdentifier = _LanguageTextIdentifier.ToLower();
            }
            
            if (RemoveDiacritics)
            {
                _LanguageTextIdentifier = StringUtils.RemoveDiacriticsStr(_LanguageTextIdentifier);
            }
        }

        /// <summary>
        /// Adds to all folders '/' at the beginning, if there is not any. Ensures: all folders will start with '/', no '/' will be at the end; '/' as a folder separator.
        /// </summary>
        private string FormatFriendlyApplicationDir(string Dir)
        {
            // Starts empty, so input with no parts returns "". Each part returned by
            // StringUtils.SeparatePathParts gets a leading "/". Example: parts "htdocs" and
            // "inshop" give "/htdocs/inshop".
            string NewDir = "";

            string[] Parts = StringUtils.SeparatePathParts(Dir);
            foreach (string Part in Parts)
            {
                NewDir += '/';
                NewDir += Part;
            }

            return NewDir;
        }

        /// <summary>
        /// Vrací textově podobu celého nastavení.
        /// </summary>
        public override string ToString()
        {
            // Builds one line of "Name=value;" pairs for logs. Getters are used where they exist,
            // so the character-handling entries show the effective values, not the stored ones.
            StringBuilder builder = new StringBuilder();

            builder.Append("Enabled=");
            builder.Append(this.FriendlyURLEnabled.ToString());
            builder.Append(";");
            builder.Append("WordSeparator=");
            builder.Append(this.WordSeparator.ToString());
            builder.Append(";");
            builder.Append("SpecialForbiddenCharacters=");
            builder.Append(this.SpecialForbiddenCharacters.ToString());
            builder.Append(";");
            builder.Append("SpecialForbiddenCharactersReplacement=");
            builder.Append(this.SpecialForbiddenCharactersReplacement.ToString());
            builder.Append(";");
            builder.Append("SpecialCharacters=");
            builder.Append(this.SpecialCharacters.ToString());
            builder.Append(";");
            builder.Append("SpecialCharactersReplacement=");
            builder.Append(this.SpecialCharactersReplacement.ToString());
            builder.Append(";");
            
            builder.Append("SpecialUntouchedCharacters=");
            builder.Append(this.SpecialUntouchedCharacters.ToString());
            builder.Append(";");

            builder.Append("Dir=");
            builder.Append(this.FriendlyApplicationDir.ToString());
            builder.Append(";");
            builder.Append("LowercaseAll=");
            builder.Append(this.LowercaseAll.ToString());
            builder.Append(";");
            builder.Append("RemoveDiacritics=");
            builder.Append(this.RemoveDiacritics.ToString());
            builder.Append(";");
            builder.Append("LevelsStructure=");
            builder.Append(this.LevelsStructure.ToString());
            builder.Append(";");
            builder.Append("DepartmentInURL=");
            builder.Append(this.DepartmentInURL.ToString());
            builder.Append(";");
            builder.Append("SubdivisionInURL=");
            builder.Append(this.SubdivisionInURL.ToString());
            builder.Append(";");

            // Only the base domain and protocol rules are printed; the per-domain rules merged
            // from dbo.DomainRedirection do not appear.
            builder.Append("DomainRedirection=");
            builder.Append(_DomainRedirectionSettings.BaseSettings.DomainRedirection.ToString());
            builder.Append(";");
            builder.Append("TargetDomain=");
            builder.Append(_DomainRedirectionSettings.BaseSettings.TargetDomain);
            builder.Append(";");
            builder.Append("ProtocolRedirection=");
            builder.Append(_ProtocolRedirectionSettings.BaseSettings.ProtocolRedirection.ToString());
            builder.Append(";");
            builder.Append("DisableProtocolRedirectionForDomains=");
            // The domain list is joined with ";", the same character that separates the pairs, so
            // its entries cannot be told apart from the fields in the output; a null list prints
            // nothing before the separator.
            if (_ProtocolRedirectionSettings.DisableProtocolRedirectionForDomains != null)
                builder.Append(string.Join(";", _ProtocolRedirectionSettings.DisableProtocolRedirectionForDomains));
            builder.Append(";");

            builder.Append("RedirectToFriendlyUrl=");
            builder.Append(_RedirectToFriendlyUrl);
            builder.Append(";");
            builder.Append("RedirectMalformedFriendlyURL=");
            builder.Append(_RedirectMalformedFriendlyURL);
            builder.Append(";");
            builder.Append("RedirectInvalidLetterCase=");
            builder.Append(_RedirectInvalidLetterCase);
            builder.Append(";");
            builder.Append("RedirectToPreferredName=");
            builder.Append(_RedirectToPreferredName);
            builder.Append(";");
            builder.Append("RedirectToLastFoundCategory=");
            builder.Append(_RedirectToLastFoundCategory);
            builder.Append(";");
            builder.Append("RedirectToPreferredInLevel=");
            builder.Append(_RedirectToPreferredInLevel);
            builder.Append(";");

            // The last pair has no trailing ";".
            builder.Append("UseContinuityURL=");
            builder.Append(_UseContinuityURL);

            return builder.ToString();
        }

        /// <summary>
        /// Converts a loosely typed value to bool and returns defValue for anything it does not
        /// recognize. Example: true gives true; the int 0 gives false; the int 2 gives defValue;
        /// the string "True" is uppercased to "TRUE" and gives true; "yes" gives defValue.
        /// </summary>
        bool asBool(object value, bool defValue)
        {
            if (value == null) return defValue;

            if (value is Boolean)
            { // to be sure
                return (bool)value;
            }
            else
                if (value is int)
                {
                    int a = (int)value;
                    if (a == 1)
                        return true;
                    else
                        if (a == 0)
                            return false;
                        else
                            return defValue;
                }
                else
                    if (value is string)
                    {
                        // Uppercasing makes "true", "True" and "TRUE" equivalent; only the exact
                        // texts "1", "0", "TRUE" and "FALSE" are recognized.
                        string str = value.ToString().ToUpper();
                        if (str == "1" || str == "TRUE")
                            return true;
                        else
                            if (str == "0" || str == "FALSE")
                                return false;
                    }
            return defValue;
        }

        /// <summary>
        /// Reads the switch from the web configuration's appSettings. AppSettings returns strings,
        /// so asBool takes its string branch; a missing key leaves false.
        /// </summary>
        bool getFriendlyCatalogFilterEnabled()
        {
            const string catalogFilteringKey = "FriendlyUrl.CatalogueFilter.Enabled";
            bool isEnabled = false;

            object tmp = System.Web.Configuration.WebConfigurationManager.AppSettings[catalogFilteringKey];
            if (tmp != null)
            {
                isEnabled = asBool(tmp, isEnabled);
            }

            return isEnabled;
        }

        /// <summary>
        /// Null means the value has not been decided yet, either by the catalogue filter query in
        /// LoadFromDatabase or by a setter call.
        /// </summary>
        bool? _catalogueFilteringEnabled;

        public bool CatalogueFilteringEnabled
        {
            get 
            {
                // Lazy fallback: when no load or setter has supplied the value, the first read
                // takes the appSettings switch and caches it, so later changes to that key are not
                // seen.
                if (!_catalogueFilteringEnabled.HasValue)
                    _catalogueFilteringEnabled = getFriendlyCatalogFilterEnabled();

                return _catalogueFilteringEnabled.Value;
            }
            set 
            {
                // LoadFromDatabase uses this setter, so a loaded value replaces any cached
                // appSettings value.
                _catalogueFilteringEnabled = value;
            }
        }
    }

}
