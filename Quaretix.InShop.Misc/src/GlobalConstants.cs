using System;

namespace Quaretix.InShop.Misc
{
    /// <summary>
    /// Zakladni trida obsahujici kompletni sadu konstant.
    /// </summary>
    public class GlobalConstants
    {
        #region DESC: DEMO apklication Data
        /// <summary>
        /// klic key where obect with settings pro watermarking je ulozen v APPLICATION
        /// </summary>
        public const string APPLICATION_STRING_WATERMARKING_SETTINGS = "AllWatermarkingSettings";
        /// <summary>
        /// v AutoWatermarking pro autorizaci generatoru widgetu (stara verze)
        /// </summary>
        public const string MASTERINSHOPKEY_OLDVERSION = "MASTER_KEY_OLDVERSION_PLACEHOLDER";

        /// <summary>
        /// v AutoWatermarking pro autorizaci generatoru widgetu
        /// </summary>
        public const string MASTERINSHOPKEY = "MASTER_KEY_PLACEHOLDER";
        #endregion
        #region DESC: APPLICATION
        /// <summary>
        /// klic key where obect with cache je ulozen v APPLICATION
        /// </summary>
        public const string APPLICATION_STRING_CACHE_MANAGER   = "objectCacheManager";
        /// <summary>
        /// klic key where obect with cache pro preview je ulozen v APPLICATION
        /// </summary>
        public const string APPLICATION_STRING_PREVIEW_CACHE_MANAGER = "objectCacheManagerForPreview";
        /// <summary>
        /// klic key where config object je ulozen v APPLICATION
        /// </summary>
        public const string APPLICATION_STRING_BL_CONFIG       = "objectBLConfig";
        /// <summary>
        /// klic key where fa'e databaze objectu pro jednu dany request je ulozen v APPLICATION
        /// </summary>
        public const string APPLICATION_STRING_DBENGINE        = "objectDatabaseEngine";
        /// <summary>
        /// klic key where historie zalolovanych chyb je ulozena v APPLICATION
        /// </summary>
        public const string APPLICATION_STRING_LOG_OBJECT      = "objectLogObject";
        /// <summary>
        /// klic key where object managera configuration je ulozen v APPLICATION
        /// </summary>
        public const string APPLICATION_STRING_CONFIG_MANAGER  = "objectConfigManager";
        /// <summary>
        /// klic key where object informaci n obchodech je ulozen v APPLICATION
        /// </summary>
        public const string APPLICATION_STRING_CONFIG_SHOP_MANAGER  = "objectShopManager";
        /// <summary>
        /// klic key where object correcteue readingpings je ulozen v APPLICATION
        /// </summary>
        public const string APPLICATION_STRING_PERFORMANCE_COUNTER_PROVIDER = "objectPerformanceCounterProvider";
        /// <summary>
        /// klic key where object s loaded modules is ulozen v APPLICATION
        /// </summary>
        public const string APPLICATION_STRING_MODULE_CONTAINER = "objectInShopModuleContainer";
        #endregion

        #region DESC: SESSION
        /// <summary>
        /// kompletni nomenclature tridy session v session of this projekt
        /// </summary>
        public const string SESSION_BUSINESSCORE_SESSION     = "BusinessCore.Session";
        /// <summary>
        /// id of instanciovane tridy session of this projekt
        /// </summary>
        public const string SESSION_BUSINESSCORE_SESSION_ID  = "BusinessCore.Session.IDSession";
        /// <summary>
        /// id of of account schema ve kter'e je ulozen profil uzivatele
        /// </summary>
        public const string SESSION_BUSINESSCORE_ACCOUNT_ID  = "BusinessCore.Session.IDAccount";
        /// <summary>
        /// login the uzivatele ulozeny v session
        /// </summary>
        public const string SESSION_LOGIN_USERNAME           = "FrontEnd.Login.UserName";
        /// <summary>
        /// hesla the uzivatele ulozeny v session
        /// </summary>
        public const string SESSION_LOGIN_PASSWORD           = "FrontEnd.Login.Password";
        /// <summary>
        /// seznam chyb which byly in layoutu zatim nezobrazeny the uzivateli
        /// </summary>
        public const string SESSION_ERROR_LIST               = "FrontEnd.ErrorList";

        /// <summary>
        /// prefer display typ seznamu the productu
        /// </summary>
        public const string SESSION_PRODUCTLIST_DISPLAY_TYPE     = "Products.Display.Type";
        #endregion

        #region DESC: PAGEIDENTIFIERS - 10xxx
        /// <summary>
        /// globalni page-identifier_attribute the cenove web nabidkua, package the catalogue reference hay kompletne (product+kombinace)
        /// cesta: /productlist/pricelist
        /// </summary>
        public const string PAGE_IDENTIFIER_PRODUCTLIST_PRICELIST    = "productlist_pricelist";
        /// <summary>
        /// globalni page-identifier_attribute the catalogue
        /// cesta: /productlist/catalogue
        /// </summary>
        public const string PAGE_IDENTIFIER_PRODUCTLIST_CATALOGUE    = "productlist_catalogue";
        /// <summary>
        /// globalni page-identifier_attribute the uvodni stranky (not homepage)
        /// cesta: /welcome/
        /// </summary>
        public const string PAGE_IDENTIFIER_WELCOMEPAGE              = "welcome";
        /// <summary>
        /// globalni page-identifier_attribute the statickych stranek
        /// cesta: /staticpage/view
        /// </summary>
        public const string PAGE_IDENTIFIER_STATICPAGE               = "staticpage";
        /// <summary>
        /// globalni page-identifier_attribute the statistickych akci
        /// cesta: /statistics/
        /// </summary>
        public const string PAGE_IDENTIFIER_STATISTICS               = "statistics";
        #endregion
        
        #region DESC: SESSION & CACHE - 11xxx
        /// <summary>
        /// ID of aho profilu, kter'y is momentalne nadoed klienty
        /// </summary>
        public const string SESSION_ACTUAL_PROFILE_ID                        = "LayoutModule.Profile.IDProfile";
        
        /// <summary>
        /// ID of aktivyho levelu na rootlevel (display uzivatelu)
        /// </summary>
        public const string SESSION_ROOT_LEVEL_ID                            = "BusinessLayer.RootLevel.IDLevel";
        /// <summary>
        /// ID of ID of aktivyho levelu (display uzivatelu)
        /// </summary>
        public const string SESSION_ACTUAL_LEVEL_ID                          = "BusinessLayer.Level.IDLevel";
        /// <summary>
        /// displayovany visits campaign uzivateli
        /// </summary>
        public const string SESSION_ACTUAL_CAMPAIGN                          = "ActualVisitCampaign";
        /// <summary>
        /// ID of implicit levelu
        /// </summary>
        public const string SESSION_DEFAULT_LEVEL_ID                         = "BusinessLayer.DefaultLevel.IDLevel";
        /// <summary>
        /// ID of defaultniho levelu for wooomainm (can se note shodovat s defaultlevel_layout)
        /// </summary>
        public const string SESSION_DEFAULT_LEVEL_ID_FOR_DOMAIN              = "Domain.DefaultLevel.IDLevel";
        /// <summary>
        /// Level_layout s vynucenum displaying for wooomainm
        /// </summary>
        public const string SESSION_FORCED_LEVEL_ID_FOR_DOMAIN               = "Domain.ForcedLevel.IDLevel";
        
        /// <summary>
        /// ID of levelu s catalogue productu
        /// </summary>
        public const string SESSION_PRODUCTLIST_LEVEL_ID                     = "ProductList.Level.IDLevel";
        /// <summary>
        /// ID of actual levelu department (used pro portal mode)
        /// </summary>
        public const string SESSION_ACTUAL_DEPARTMENT_ID                     = "BusinessLayer.Level.Department.IDLevel";
        /// <summary>
        /// ID of systemoveho categorization levelu
        /// </summary>
        public const string SESSION_ACTUAL_CATEGORIZATION_ID                 = "BusinessLayer.Level.Categorization.IDLevel";
        /// <summary>
        /// ID of detailne detailovyho productu
        /// </summary>
        public const string SESSION_ACTUAL_PRODUCT_ID                        = "BusinessLayer.Product.IDProduct";
        /// <summary>
        /// ID of mix levelu les'eneho in actual session
        /// </summary>
        public const string SESSION_VISITED_LEVELS                           = "VisitedLevelsTable";
        
        /// <summary>
        /// Registrace Tax _ID to the ARES register_session
        /// </summary>
        public const string SESSION_TAXIDVERIFICATION_TAXID                  = "TaxIDVerification_TaxID";
        /// <summary>
        /// code countries Tax _ID to the ARES register_session
        /// </summary>
        public const string SESSION_TAXIDVERIFICATION_COUNTRYCODE            = "TaxIDVerification_CountryCode";
        /// <summary>
        /// level ojistenosti Tax _ID to the ARES register_session
        /// </summary>
        public const string SESSION_TAXIDVERIFICATION_LEVEL                  = "TaxIDVerification_Level";
        /// <summary>
        /// state ojistenosti Tax _ID to the ARES register_session
        /// </summary>
        public const string SESSION_TAXIDVERIFICATION_STATE                  = "TaxIDVerification_State";
        /// <summary>
        /// datum ojistenosti Tax _ID to the ARES register_session
        /// </summary>
        public const string SESSION_TAXIDVERIFICATION_DATE                   = "TaxIDVerification_Date";
        /// <summary>
        /// sessions indikator the preview mode catalogue
        /// </summary>
        public const string SESSION_CATALOGUE_ISPREVIEWMODE                  = "Catalogue.IsPreviewMode";
        #endregion

        #region DESC: SESSION & PAGECACHE - 12xxx
        /// <summary>
        /// ID of ID of detailovyho productu generated in layoutu of detailu productu (dynamically variable)
        /// </summary>
        public const string PAGECACHE_ACTUAL_DETAILEDPRODUCT  = "ActualDetailedProduct";
        /// <summary>
        /// ID of ID of detailne selectedyho productu generated in layoutu of detailu productu (dynamically variable)
        /// </summary>
        public const string PAGECACHE_ACTUAL_SELECTEDPRODUCT  = "ActualSelectedProduct";
        /// <summary>
        /// table last shlednutych productu the uzivatele
        /// </summary>
        public const string SESSION_LASTVIEWEDPRODUCTS        = "LastViewedProducts";
        /// <summary>
        /// individualni catalog_item of productu
        /// </summary>
        public const string PAGECACHE_CURRENT_PRODUCT_ITEM    = "CurrentProductItem";
        /// <summary>
        /// displayovany contrc the page current - management
        /// </summary>
        public const string PAGECACHE_CURRENTCONTROL          = "CurrentControl";
        #endregion

        #region DESC: SESSION & CACHE - 13xxx
        /// <summary>
        /// ID of actual manufacturera
        /// </summary>
        public const string SESSION_ACTUAL_MANUFACTURER_ID
                                                        = "BusinessLayer.Manufacturer.IDManufacturer";
        /// <summary>
        /// ID of actual supplierr
        /// </summary>
        public const string SESSION_ACTUAL_SUPPLIER_ID
                                                        = "BusinessLayer.Supplier.IDSupplier";
        /// <summary>
        /// ID of aktivyho language
        /// </summary>
        public const string SESSION_ACTUAL_LANGUAGE_ID  = "BusinessCore.ActiveLanguage.IDLanguage";
        /// <summary>
        /// ID of actual level_currency (dynamically variable)
        /// </summary>
        public const string SESSION_ACTUAL_CURRENCY_ID  = "BusinessLayer.Currency.IDCurrency";
        /// <summary>
        ///  ID of actual cilove countri (dynamically variable)
        /// </summary>
        public const string SESSION_ACTUAL_TARGETCOUNTRY_ID
                                                        = "BusinessLayer.PriceModule.TargetCountry.IDCountry";
        /// <summary>
        ///  ID of predefinovaneho cilovyho kodu zeme (can se lis'it od actual kodu)
        /// </summary>
        public const string SESSION_DEFAULT_TARGETCOUNTRY_ID
                                                        = "BusinessLayer.PriceModule.DefaultTargetCountry.IDCountry";
        /// <summary>
        /// key of actual skiny and ostatnich nastaveni uzivatelskyho rozhran'i
        /// </summary>
        public const string SESSION_LAST_SKIN_ID        = "Skin.IDSkin";
        /// <summary>
        /// table vsech dosud pouhyjch skinu pro sessionskej
        /// </summary>
        public const string SESSION_SKINS_TABLE         = "SkinsTable";
        /// <summary>
        /// last page of for se si pamatuje identifikovatel for ucely navratu z registrace
        /// </summary>
        public const string SESSION_LAST_PAGEIDENTIFIER = "LastPageIdentifier";
        #endregion

        #region DESC: SESSION & CACHE - 14xxx
        /// <summary>
        /// most of item, kter'e se displayuji in tabulce of slushyho control
        /// </summary>
        public const string SESSION_COUNTITEMSONPAGE    = "CountItemsOnPage";
        /// <summary>
        /// display aktivyho page
        /// </summary>
        public const string SESSION_ACTUAL_PAGEIDENTIFIER        = "ActualPageIdentifier";
        /// <summary>
        /// actual obsah statickyho page, kter't se ma nahrat on over ostatni request
        /// </summary>
        public const string SESSION_ACTUAL_PAGEIDENTIFIER_STATIC = "ActualStaticPage";
        /// <summary>
        /// directory of with aktivn' visitors template
        /// </summary>
        public const string SESSION_ACTUAL_TEMPLATESET_DIRECTORY = "TemplateSet.Directory";
        /// <summary>
        /// actual varianta of visitors template
        /// </summary>
        public const string SESSION_ACTUAL_TEMPLATESET_SELECTEDVARIANT = "TemplateSet.SelectedVariant";
        /// <summary>
        /// actual verza of aplikace pro visitors template
        /// </summary>
        public const string SESSION_ACTUAL_TEMPLATESET_SELECTEDVERSION = "TemplateSet.SelectedVersion";
        /// <summary>
        /// id of of visitors template in directory schemat
        /// </summary>
        public const string SESSION_ACTUAL_TEMPLATESET_ID        = "TemplateSet.ID";
        #endregion

        #region DESC: SESSION & CACHE - 15xxx
        /// <summary>
        /// actual pozice visited in kolekci
        /// </summary>
        public const string SESSION_COLLECTION_ITEMINDEX         = "Collection.RecNo";
        /// <summary>
        /// pozice aktivyho page in pageru
        /// </summary>
        public const string SESSION_COLLECTION_PAGEINDEX         = "PageIndex";
        /// <summary>
        /// etal pages pageru
        /// </summary>
        public const string SESSION_COLLECTION_PAGECOUNT         = "PageCount";
        /// <summary>
        /// velikost pages pageru
        /// </summary>
        public const string SESSION_COLLECTION_PAGESIZE          = "PageSize";
        /// <summary>
        /// last pozadovanay akce of rodicovskeho galerie
        /// </summary>
        public const string SESSION_COLLECTION_PARENT_ACTION_STRING = "ParentCollectionActionString";
        /// <summary>
        /// hledana fraze
        /// </summary>
        public const string SESSION_SEARCH_PHRASE                = "SearchPhrase";
        /// <summary>
        /// actual pozice listbarru
        /// </summary>
        public const string SESSION_ACTUAL_PRODUCTLIST_PAGEINDEX = "ProductListPageIndex";
        /// <summary>
        /// actual pozice productbarru
        /// </summary>
        public const string SESSION_ACTUAL_PRODUCTDETAIL_PAGEINDEX
                                                                  = "ProductDetailPageIndex";
        #endregion

        #region DESC: SESSION & CACHE - 19xxx
        /// <summary>
        /// session with objectem s default delivery metoda
        /// </summary>
        public const string SESSION_DEFAULTDELIVERYID    = "SESSION.DEFAULTDELIVERYID";

        /// <summary>
        /// session with objectem s default payment metoda
        /// </summary>
        public const string SESSION_DEFAULTPAYMENTID     = "SESSION.DEFAULTPAYMENTID";
        #endregion

        #region DESC: CONSTANTS
        /// <summary>
        /// logname fikovyho uzivatele pro visitory, kter't se nepreall'asili in slube
        /// </summary>
        public const string LOGIN_GUEST_USERNAME = "Guest";
        /// <summary>
        /// hesulo pro fikoveho uzivatele, kter't se nepreall'asil in slu
        /// </summary>
        public const string LOGIN_GUEST_PASSWORD = "guest";
        /// <summary>
        /// id of levelu ostatnich in tree uzivatelskych kont
        /// </summary>
        public const string SERVER_NEST_ID = "Server";

        #endregion

        #region DESC: Dodatecne kostanty slouschajici jako mezipamet pro potreby generovani tlacitek a odkazu v rozhrani
        /// <summary>
        /// These are session keys like those in the regions above. The session keys in this class
        /// share one store, so each value must stay distinct from every other, or the two entries
        /// overwrite each other.
        /// </summary>
        public const string SESSION_FULL_TIME_FILTERS = "FullTimeFilters";
        public const string SESSION_APPLIED_FILTERS = "AppliedFilters";
        public const string SESSION_SEARCH_FILTERS = "SearchFilters";
        public const string SESSION_CURRENT_ACTION = "CurrentAction";
        public const string SESSION_NEXT_ACTION = "NextAction";
        public const string SESSION_ISLOCALHOST = "IsLocalHost";
        public const string SESSION_LAST_MAINBAR = "LastMainBar";
        public const string SESSION_COUNTRYBYIPADDRESS = "CountryByIPAddress";
        #endregion

        /// <summary>
        /// Available positions of presentation module in HTML of page.
        /// </summary>
        public enum TemplatePosition
        {
            /// <summary>
            /// The first member is pinned to 1, so default(TemplatePosition), an uninitialised
            /// field or a cast from 0 gives a value that matches no named member, not NONE. The
            /// rest count up from here, so LAYOUT is 2 and API is 14.
            /// </summary>
            NONE = 1,
            /// <summary>
            /// Each later member takes its number from its place in the list. Inserting or
            /// reordering a member shifts every value after it, so add new positions at the end
            /// wherever these numbers are stored or compared as integers.
            /// </summary>
            LAYOUT,
            HEADER,
            LEFTBAR,
            MAINBAR,
            RIGHTBAR,
            FOOTER,
            LOGINBAR,
            SHOPPINGCARTBAR,
            NAVIGATIONBAR,
            SELECTBAR,
            GROUPBAR,
            EMAIL,
            API,
            // 15 is TemplatePositionValues.MAINHEAD; positions of the later template sets follow it
            /// <summary>template of a view (list or detail) inside the main bar</summary>
            VIEWTEMPLATE = 16,
            /// <summary>template called instead of the page when the answer is JSON</summary>
            USECALLTEMPLATEFORJSON,
            /// <summary>template named by the page itself (CallTemplate)</summary>
            UserDefined,
            /// <summary>template of the navigation path (pager, breadcrumbs)</summary>
            Path,
            /// <summary>shared template of the template set (image src-set)</summary>
            Common,
            /// <summary>template of a whole fragment (product picture)</summary>
            Full,
            /// <summary>the positions as the web administration and discussion modules name them</summary>
            Layout = LAYOUT,
            Header = HEADER,
            LeftBar = LEFTBAR,
            MainBar = MAINBAR
        }

        /// <summary>
        /// Positions outside TemplatePosition, cast to it as keys of the template paths:
        /// MAINHEAD is the main head template of the page.
        /// </summary>
        public static class TemplatePositionValues
        {
            public const int MAINHEAD = 15;
        }

        #region General configuration

        // Sections of global config file
        public const string CONFIG_FILE_SECTION_SHOP_DATABASE_LAYER = "Shop.DatabaseLayer";
        /// <summary>
        /// Each value is a section name as written in the config file. Renaming one here needs the
        /// same change in every deployed config file, or that section is no longer found under the
        /// new name.
        /// </summary>
        public const string CONFIG_FILE_SECTION_SHOP_MONITORING = "Shop.Monitoring";
        public const string CONFIG_FILE_SECTION_SHOP_CACHE = "Shop.Cache";
        public const string CONFIG_FILE_SECTION_SHOP_INFO = "Shop.Info";
        public const string CONFIG_FILE_SECTION_SHOP_MODULES = "Shop.Modules";
        public const string CONFIG_FILE_SECTION_SHOP_INPUTVALIDATION = "Shop.InputValidation";

        // Keys of global config file
        public const string CONFIG_FILE_KEY_SQL_CONNECTION_STRING = "SqlConnectionString";
        /// <summary>
        /// Key values are the key texts inside the sections above. Changing one leaves existing
        /// config files still using the old name.
        /// </summary>
        public const string CONFIG_FILE_KEY_PERSONALDATAKEYPASSWORD = "PersonalDataKeyPassword";
        public const string CONFIG_FILE_KEY_LOG_MESSAGE_PRIORITY = "LogMessagePriority";
        public const string CONFIG_FILE_KEY_ENABLE_PERFORMANCE_COUNTERS = "EnablePerformanceCounters";
        public const string CONFIG_FILE_KEY_ENABLE_WMI_EVENTS = "EnableWMIEvents";
        public const string CONFIG_FILE_KEY_MINIMAL_MESSAGE_PRIORITY = "MinimalMessagePriority";
        public const string CONFIG_FILE_KEY_MINIMAL_SQL_MESSAGE_PRIORITY = "MinimalSQLMessagePriority";
        public const string CONFIG_FILE_KEY_MINIMAL_WMI_MESSAGE_PRIORITY = "MinimalWMIMessagePriority";
        public const string CONFIG_FILE_KEY_CACHE_MEMORY_IMPLEMENTATION_NAME = "MemoryImplementationName";
        public const string CONFIG_FILE_KEY_CACHE_DISK_IMPLEMENTATION_NAME = "DiskImplementationName";
        public const string CONFIG_FILE_KEY_CACHE_DIRECTORY = "CacheDirectory";
        public const string CONFIG_FILE_KEY_MEMORY_CACHE_CAPACITY = "MemoryCacheCapacity";
        public const string CONFIG_FILE_KEY_DISK_CACHE_CAPACITY = "DiskCacheCapacity";
        public const string CONFIG_FILE_KEY_DISK_CACHE_SWITCHINGDRIVESENABLED = "DiskCacheSwitchingDrivesEnabled";
        public const string CONFIG_FILE_KEY_DISK_CACHE_DRIVESFORSWITCHING = "DiskCacheDrivesForSwitching";
        public const string CONFIG_FILE_KEY_REMOVE_UNSAVED_COLLECTION = "RemoveUnsavedCollection";
        public const string CONFIG_FILE_KEY_CACHE_RANDOM_COLLECTION = "CacheRandomCollection";
        public const string CONFIG_FILE_KEY_COLLECTION_SAVE_USEDQUERY = "CollectionSaveUsedQuery";
        public const string CONFIG_FILE_KEY_MEMORY_CACHE_REMOVE_FACTOR = "MemoryCacheRemoveFactor";
        public const string CONFIG_FILE_KEY_DISK_CACHE_REMOVE_FACTOR = "DiskCacheRemoveFactor";
        public const string CONFIG_FILE_KEY_CACHE_PRIORITY_WEIGHT = "CachePriorityWeight";
        public const string CONFIG_FILE_KEY_CACHE_USAGE_WEIGHT = "CacheUsageWeight";
        public const string CONFIG_FILE_KEY_MEMORY_CACHE_USE_TABLE_TYPES = "UseMemoryTableTypes";
        public const string CONFIG_FILE_KEY_DISK_CACHE_USE_TABLE_TYPES = "UseDiskTableTypes";
        public const string CONFIG_FILE_KEY_SHOPNAME = "ShopName";
        public const string CONFIG_FILE_KEY_MODULES_FOLDER = "ModulesFolder";

        //Module management filenames
        public const string MODULE_MANAGER_INSHOP_MODULE_INTERFACE_FILENAME = "InShopModuleInterface.dll";

        //Cesta ke configu
        public const string CONFIG_PATH = "ConfigPath";
        /// <summary>
        /// Like CONFIG_PATH, this value is a name rather than a directory, unlike the two path
        /// constants that follow.
        /// </summary>
        public const string OFFLINE_CONFIG_PATH = "OfflineConfigPath";
        /// <summary>
        /// This is a verbatim string, so the backslashes are literal and the value ends with a
        /// separator. The same directory is spelled out again in CONFIG_FILENAME, so a change here
        /// must be repeated there.
        /// </summary>
        public const string CONFIG_PATH_COMPLEMENT = @"bin\config\";
        /// <summary>
        /// Equals CONFIG_PATH_COMPLEMENT followed by "config.xml", using the same Windows-style
        /// separators.
        /// </summary>
        public const string CONFIG_FILENAME = @"bin\config\config.xml";
        #endregion

        #region XML
        /// <summary>
        /// XML element name for the identity of a business object. Anything that writes this XML
        /// and anything that reads it must use the same text.
        /// </summary>
        public const string XML_IDENTITY_TAG_BUSINESSOBJECT = "identity";        
        #endregion

        #region Constant settings for web layout

        // Textove konstanty
        public const string TAG_INCLUDEBUTTON_PREFIX = "btn";

        // Cesty k souborum
        public const string PATH_SCHEMA = @"~/layout/schemata";
        /// <summary>
        /// "~/" marks an application-relative virtual path, resolved against the application root
        /// rather than the site root. It must be resolved before it can be used as a URL or a file
        /// path.
        /// </summary>
        public const string PATH_TEMPLATE = @"~/layout/templates";
        public const string PATH_PAGES = @"~/layout/pages";
        /// <summary>
        /// This is a composite format string: {0} fills the part after "prof_" and {1} the part
        /// after "lang_". With 3 and 1 it gives "~/precompiled/prof_3_lang_1". string.Format throws
        /// FormatException if fewer than two arguments are passed.
        /// </summary>
        public const string PATH_PRECOMPILED = @"~/precompiled/prof_{0}_lang_{1}";
        /// <summary>
        /// A single folder name with no separator at either end.
        /// </summary>
        public const string SUBDIR_USER = "user";

        // File management
        public const string PATH_EMAIL = "emails";
        /// <summary>
        /// Bare folder names with no leading or trailing separator, so any path built from them has
        /// to supply the separators itself.
        /// </summary>
        public const string PATH_API = "api";
        public const string PATH_IMAGE = "images";
        public const string PATH_SCRIPT = "scripts";

        /// <summary>
        /// Application-relative root of the catalogue tree. The folder names that follow it carry
        /// no separators of their own.
        /// </summary>
        public const string PATH_CATALOGUE = @"~/catalogue";
        public const string PATH_PRODUCT = "products";
        public const string PATH_LEVEL = "levels";
        public const string PATH_MANUFACTURER = "manufacturers";

        /// <summary>
        /// Same form as the folder names above: one segment each, with no separators.
        /// </summary>
        public const string PATH_LOGO = "logo";
        public const string PATH_THUMB = "thumbs";
        public const string PATH_MIDDLEPICTURE = "middlepictures";
        public const string PATH_PICTURE = "pictures";
        public const string PATH_BANNER = "banners";
        public const string PATH_FILES = "files";
        public const string PATH_PROTECTEDFILES = "protectedfiles";

        // Paths for flags
        public const string PATH_FLAGS = @"~/layout/img/flags";
        /// <summary>
        /// A second flag folder outside ~/layout. Like PATH_FLAGS it is application-relative and
        /// has no trailing slash.
        /// </summary>
        public const string PATH_DEFAULTFLAGS = @"~/images/flags";


        // Template files
        public const string TEMPLATE_PRICELIST = "pricelist.ascx";
        /// <summary>
        /// File names only, with no directory. The .ascx extension marks ASP.NET user controls,
        /// which are loaded by virtual path, so a directory has to be prefixed before loading.
        /// </summary>
        public const string TEMPLATE_CATALOGUE = "catalogue.ascx";
        public const string TEMPLATE_WELCOMEPAGE = "main.ascx";
        public const string TEMPLATE_LEVELSTARTPAGE = "levelstartpage.ascx";

        // Clice names
        public const string CACHE_CONFIGVALUES = "ConfigValues";
        /// <summary>
        /// Starts with "/" rather than "~/", so unlike the PATH_ constants it is rooted at the
        /// site, not at the application's virtual directory.
        /// </summary>
        public const string FORM_ATTACHMENTS_DIR = "/inshop_data/userfiles";
        /// <summary>
        /// Being const, the value is copied into every assembly that reads it when that assembly is
        /// built. A change takes effect only after those assemblies are rebuilt, and any branch on
        /// it is compiled as either always taken or never taken.
        /// </summary>
        public const bool AUTOWATERMARKING_ENABLED = true;
        #endregion
    }
}
