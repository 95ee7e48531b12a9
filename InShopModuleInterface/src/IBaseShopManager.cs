using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Threading.Tasks;

using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DBStorage;
using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.Misc.Configuration;
using System.Web;
 

 
namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// interface that serves as the entry point for modules
	/// </summary>
    public interface IBaseShopManager
    {
		/// <summary>
		/// Current page
		/// </summary>
		Page	Page{ get; set;}

		/// <summary>
		/// CacheManager object
		/// </summary>
		CacheManager	CacheManager{ get;}

		/// <summary>
		/// BusinessCore object
		/// </summary>
		BusinessCore	BusinessCore{ get;}

		/// <summary>
		/// ConfigManager object
		/// </summary>
		ConfigManager	ConfigManager{ get;}

		/// <summary>
		/// Logging object
		/// </summary>
		LogObject		LogObject{ get;}

		/// <summary>
		/// Stores page from logic
		/// </summary>
		Hashtable		PageCache{ get; set; }

		/// <summary>
		/// Current selected product
		/// </summary>
		SelectedProduct ActualSelectedProduct{get; set;}

		/// <summary>
		/// Currently (in this page request) processed product.
		/// </summary>
		SelectedProduct CurrentProductItem{get; set;}

		/// <summary>
		/// Current displayed product (used in the product list).
		/// </summary>
		SelectedProduct ActualDetailedProduct{get; set;}

		/// <summary>
		/// Stores instance of Control that is actually processed in ProcessTag()
		/// (it is need only for exceptions, need when TagProcessor(s) save some from loaded
		/// from cache.
		/// </summary>
		Control			CurrentControl{ get; set; }

		/// <summary>
		/// utilities on the server
		/// </summary>
        HttpServerUtility Server{ get; set; }


		/// <summary>
		/// Gets or sets id root level
		/// </summary>
		int		RootLevelID{ get; set; } 

		/// <summary>
		/// Gets or sets id of active department
		/// </summary>
		int		ActualDepartmentID{ get; set; } 

        /// <summary>
        /// Gets or sets id of active manufacturer
        /// </summary>
        int ActualManufacturerID { get; set; } 

		/// <summary>
		/// Gets or sets id of active categrization
		/// </summary>
		int		ActualCategorizationID{ get; set; } 

		/// <summary>
		/// Gets id of active level
		/// </summary>
		int		ActualLevelID{ get; }

		/// <summary>
		/// Sets ActualLevelID or sets productLevelID in case of search result list
		/// </summary>
		/// <param name="LevelID"></param>
		void SetActualLevelID(int LevelID);

		/// <summary>
		/// Id of the main level used when we are logged in and we have not selected 
		/// any deparment nor categorization.
		/// </summary>
		int		DefaultLevelID{ get; }

		/// <summary>
		/// Gets or sets level id of actually processed product (used in the product list).
		/// </summary>
		int		ProductListLevelID{ get; set; }

		/// <summary>
		/// Gets or sets id of active product
		/// </summary>
		int		ActualProductID{ get; set; } 

		/// <summary>
		/// gets or sets id of ActualLanguageID
		/// </summary>
        int     ActualLanguageID{ get; set; }
			
		/// <summary>
		/// gets or sets id of ActualSupplierID
		/// </summary>
        int ActualSupplierID { get; set; }

		/// <summary>
		/// gets or sets id of ActualCurrencyID
		/// </summary>
        int ActualCurrencyID { get; set; }

		/// <summary>
		/// gets or sets id of ActualTargetCountryID
		/// </summary>
        int ActualTargetCountryID { get; set; }

		/// <summary>
		/// gets or sets id of default target country
		/// </summary>
		int DefaultTargetCountryID{ get; set; }

		/// <summary>
		/// Gets or sets index of product in actual list
		/// </summary>
		int		ActualProductIndex{ get; set; } 

		/// <summary>
		/// Gets count of items in actual list (actual IInShopConnection)
		/// </summary>
		int		ActualCollectionItemsCount{ get; } 

		/// <summary>
		/// The query text behind ActualCollection.
		/// </summary>
		string	ActualCollectionUsedQuery{ get; }

		/// <summary>
		/// Time elapsed in database debug connection from query execution to client receive
		/// </summary>
		TimeSpan	ActualCollectionTime{ get; }

		/// <summary>
		/// Gets or sets index of item in actual collection
		/// </summary>
		int		ActualCollectionItemIndex{ get; set; } 

		/// <summary>
		/// Gets index of item in actual collection on the actual result page
		/// </summary>
		int		ActualCollectionItemIndexOnPage{ get; } 

		/// <summary>
		/// Gets actual collection page count
		/// </summary>
		int		ActualCollectionPageCount{ get; } 

		/// <summary>
		/// Gets actual collection page size
		/// </summary>
		int		ActualCollectionPageSize{ get; } 

		/// <summary>
		/// Gets actual collection page index
		/// </summary>
		int		ActualCollectionPageIndex{ get; } 

		/// <summary>
		/// Gets count of items on the page
		/// </summary>
		int		CountItemsOnPage { get; set; } 

		/// <summary>
		/// Gets index of page in actual collection
		/// </summary>
		int		ProductListPageIndex{ get; set; } // logic

		/// <summary>
		/// Gets index of page in actual collection (detail of the product)
		/// </summary>
		int		ProductDetailPageIndex{ get; set; } // logic


		/// <summary>
		/// gets or sets current template set directory in which is the concrete templates in
		/// </summary>
        string  ActualTemplateSetDirectory { get; set; }

		/// <summary>
		/// gets or sets current template set variant in which is the concrete templates in
		/// </summary>
        string  ActualTemplateSetVariant { get; set; }

		/// <summary>
		/// gets or sets current template set version 
		/// </summary>
        string  ActualTemplateSetVersion { get; set; }

        /// <summary>
        /// gets or sets current template set id
        /// </summary>
        int     ActualTemplateSetID { get; set; }

		/// <summary>
		/// gets or sets name of current PageIdentifier
		/// </summary>
        string  ActualPageIdentifier { get; set; }

		/// <summary>
		/// Gets of sets name of last PageIdentifier
		/// </summary>
        string LastPageIdentifier { get; set; }

		/// <summary>
		/// gets or sets id of current skin
		/// </summary>
        int     ActualSkinID{ get; set; }

        /// <summary>
        /// gets or sets selected product list display type
        /// </summary>
    	string  ActualProductListDisplayType { get; set; }

		/// <summary>
		/// Gets search phrase
		/// </summary>
		string  SearchPhrase { get; set; }

		/// <summary>
		/// Indicating whether we are in the text search state 
		/// </summary>
		bool IsTextSearch { get; }	
	
		/// <summary>
		/// Gets or sets the current processed action
		/// </summary>
		string  CurrectAction { get; set; }

		/// <summary>
		/// Anonymous user.
		/// CartSession.IDUser = 1
		/// </summary>
		bool	IsAnonymousUser { get; }

		/// <summary>
		/// IDs of categories of product
		/// </summary>
        ArrayList	CollectionIDList { get; set; }

		/// <summary>
		/// Filters for full-time profile
		/// </summary>
        LayoutFilters	FullTimeFilters { get; set; }

		/// <summary>
		/// Filters applied
		/// </summary>
		LayoutFilters	AppliedFilters { get; set; }
	
		/// <summary>
		/// Search filters
		/// </summary>
		LayoutFilters	SearchFilters { get; set; }
	
		/// <summary>
		/// Action to process after the page template is processed
		/// </summary>
        InShopNextAction	NextAction { get; set; }

		/// <summary>
		/// Error list for actions
		/// </summary>
        ErrorList ErrorList { get; }

		/// <summary>
		/// Error list for tags
		/// </summary>
        ErrorList TagErrorList { get; }

		/// <summary>
		/// Skins hashtable to retrieve styles and templates
		/// </summary>
        Hashtable   SkinsTable{ get; set; }

		/// <summary>
		/// Is the website running on the local host?
		/// </summary>
		bool		IsLocalHost {get;}

		/// <summary>
		/// Gets selected level
		/// </summary>
		Level		SelectedLevel{get;}

		/// <summary>
		/// Gets selected department
		/// </summary>
		Level		SelectedDepartment{get;}

		/// <summary>
		/// Gets selected categorization
		/// </summary>
        Level SelectedCategorization { get; }

		/// <summary>
		/// address of client host
		/// </summary>
		string		ClientIPAddress { get; }

		/// <summary>
		/// Actual list ordering
		/// </summary>
		string		ActualOrdering { get; }

		/// <summary>
		/// Actual ordering type
		/// </summary>
		string		ActualOrderingType { get; }

		/// <summary>
		/// Id of actual system message (SharedUtils, Consts).
		/// </summary>
		object		SystemMessage { get; set; }

		/// <summary>
		/// Accessor for static consts values.
		/// </summary>
		Hashtable	SystemMessageConsts { get; set; }
        /// <summary>
        /// Error of the action currently being processed; GetLastError returns the most recent one.
        /// </summary>
        Error ActionError { get; set; }
		/// <summary>
		/// Gets last Error object.
		/// </summary>
		/// <returns></returns>
        Error GetLastError();

            /// <summary>
        /// Id of actual profile
        /// </summary>
        int ActualProfileID { get; set; }

	
		/// <summary>
		/// Path of the main template used last.
		/// </summary>
		string		LastMainTemplate {get; set;}

		Hashtable	BasicSearchQueryForListing { get; }

		string		BasicSearchQueryForListingAsString { get; }

		string		OrderingQueryStringAsString { get; }

		string		OrderingTypeQueryStringAsString { get; }

        Hashtable OrderingQueryString { get; set; }

        Hashtable OrderingTypeQueryString { get; set; }

        /// <summary>
        /// Implementations may replace the protector per request through the setter.
        /// </summary>
        IInShopLoginProtector LoginProtector{get; set;}

		/// <summary>
		/// If true then all URLs should be have protocol, domain, and path as absolute
		/// </summary>
		bool		AbsoluteUrlsRequired { get; set; }

        /// <summary>
        /// Campaign details
        /// </summary>
        string ActualCampaign { get; set; }

        /// <summary>
        /// IDMailAddress details
        /// </summary>
        int IDMailAddress { get; set; }

        /// <summary>
        /// Returns true if the current session was just created on the first request
        /// (This is the same as this expression "Session.IsNewSession").
        /// </summary>
        bool IsNewSession { get; }

        /// <summary>
        /// Builds module parameters from an HTTP request.
        /// </summary>
        InShopModuleParametersTable GetParameters(HttpRequest Request);
        IInShopCollection GetCollectionByType(Type type);
        /// <summary>
        /// withInheritedTypes decides whether subclasses of the type also match.
        /// </summary>
        IInShopCollection GetCollectionByType(Type type, bool withInheritedTypes);
        IInShopCollection ActualCollection { get; }
        void UpdatePageCache(object key, object value);
        void RemovePageCache(object key);
        void UpdateActualSelectedProduct(SelectedProduct selProduct);
        string GetTextValue(string textID);
        bool CollectionContains(IInShopCollection collection, IInShopItem item);
        void FillDataBoundControl(string name, ListControl boundControl, InshopSelectTable table);
        void FillDataBoundControl(string name, ListControl boundControl, InshopSelectTable table, bool FirstItemSelectEnabled);
        void UpdateSessionParams(Session session);
        IInshopParser GetParser(InShopModuleInfrastructure infrastructure);
        IInShopCollection GetCollectionByKey(string Key);
        string GetCollectionIdentity();
        string GetCollectionIdentity(string tagName);
        bool IsProcessableTag(string tagName);
        object ProcessTag(string tagName, InShopModuleParametersTable parameters);
        /// <summary>
        /// parentIdentity ties the tag to an enclosing collection, in the same form
        /// GetCollectionIdentity returns.
        /// </summary>
        object ProcessTag(string parentIdentity, string tagName, InShopModuleParametersTable parameters);
        bool LevelFirstTimeVisited(int IDLevel);
        void UpdateVisitedLevels(int IDLevel);
        Level GetParentForActualLevel(EnumLevelType levelType);
        object CreateObject(string FullTypeName);
        void AssignPropsFromParams(object obj, string objPrefix, InShopModuleParametersTable parameters);
        void AssignPropsToParams(object obj, string objPrefix, InShopModuleParametersTable parameters, bool withChildObjects);
        void AssignPropsToParams(BaseBusinessObject obj, string objPrefix, InShopModuleParametersTable parameters, string[] properties);
        void RemoveFromCache(Type DataType, int HashCode);
        object LoadDataFromCache(Type DataType, int HashCode);
        /// <summary>
        /// The overloads add a user id and then a language id to the lookup; each must match the
        /// values given to the SaveDataToCache overload that stored the entry.
        /// </summary>
        object LoadDataFromCache(Type DataType, int HashCode, int IDUser);
        object LoadDataFromCache(Type DataType, int HashCode, int IDUser, int LangID);
        void SaveDataToCache(int HashCode, object Data);
        void SaveDataToCache(int HashCode, object Data, int UserID);
        void SaveDataToCache(int HashCode, object Data, int UserID, int LangID);
        /// <summary>
        /// validTime is passed only in this overload; the others have no validity argument.
        /// </summary>
        void SaveDataToCache(int HashCode, object Data, int IDUser, int LangID, TimeSpan validTime);
        void SaveDataToSession(string name, object value);
        object LoadDataFromSession(string name);
        object LoadAllDataFromSessionWithKeyPrefix(string prefix);
        void RemoveDataFromSession(string name);
        void RemoveAllDataFromSessionWithKeyPrefix(string prefix);
        void SaveDataToPageCache(object key, object value);
        object LoadDataFromPageCache(string name);
        object LoadParamFromPageCache(string key);
        bool RegisterModule(string moduleFileName);
        void RemoveParamFromPageCache(string key);
        bool IsDataInPageCache(string name);
        IInShopModuleActionProcessor GetActionProcessor(string actionName);
        InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters);
        /// <summary>
        /// The logger and abortableAction are passed together so a long-running action can report
        /// progress and check whether it should stop.
        /// </summary>
        Task<InShopModuleActionProcessorResult> ProcessActionAsync(string actionName, InShopModuleParametersTable parameters, ILogger logger, IAbortableAction abortableAction);
        InShopModuleActionProcessorResult ProcessPrivateAction(string actionName, InShopModuleParametersTable parameters);
        /// <summary>
        /// IgnoreSetLastError is passed when the caller does not want a failure recorded as the
        /// last error.
        /// </summary>
        InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters, bool IgnoreSetLastError);
        void SetFullTimeFilters(object profile);
        void ApplyFullTimeFilters(BasicCollection collection);
        void SetSearchFilters(InshopSearchTable searchTable);
        void SetSearchFilters(ArrayList orderingList);
        void SetSearchFilters(InshopSearchTable searchTable, ArrayList orderingList);
        void SetSearchFilters(InshopSearchTable searchTable, InshopSearchTable paramSearchTable, ArrayList orderingList);
        void ApplySearchFilters(BasicCollection collection);
        /// <summary>
        /// onlyConstraints and omitConstraints limit which search constraints are applied to the
        /// collection.
        /// </summary>
        void ApplySearchFilters(BasicCollection collection, bool withConstraints, bool withParamConstraints, string[] onlyConstraints, string[] omitConstraints);
        void SetAppliedFilters(InshopSearchTable searchTable, ArrayList orderingList);
        void SetAppliedFilters(InshopSearchTable searchTable);
        void SetAppliedFilters(ArrayList orderingList);
        void ApplyAppliedFilters(BasicCollection collection);
        void ApplyAllFilters(BasicCollection collection, bool SetDefaultOrdering);
        int GetLevelID();
        object ConvertToSystemType(object propertyValue, Type propertyType);
        void SetLastError(Exception lastException);
        void SetLastError(Error error);
        void UpdateLastError(ref Error error, Exception exc, string userArrayItem);
        void UpdateLastError(ref Error error, Exception exc, object tableKey, object tableValue);
        void SetLastTagError(Exception ex);
        object GetTemplate(string PageIdentifierName, string TemplateUsageTypeName);
        string GetTemplatePath(string TemplatePath, TemplatePosition TemplatePosition, string TemplateSetDirectory);
        string GetTemplatePath(string TemplatePath, TemplatePosition TemplatePosition, string TemplateSetDirectory, string TemplateSetVariant);
        object GetConfig(string config);
        object GetConfigValue(string config, string property);
        object GetConfigValue(object config, string property);
        object GetConfigValue(List<object> configs, string property);
        /// <summary>
        /// The typed overloads return DefaultValue when a value cannot be given in the requested
        /// type.
        /// </summary>
        object GetConfigValue(string config, string property, Type type, object DefaultValue);
        bool GetConfigValue(string config, string property, bool DefaultValue);
        string GetConfigValue(string config, string property, string DefaultValue);
        int GetConfigValue(string config, string property, int DefaultValue);
        string ListToString(List<string> list, string delim);
        Error CheckEntriesValidity(string strConfig, string regType, InShopModuleParametersTable parameters);
        Error CheckEntriesValidity(string strConfig, string regType, InShopModuleParametersTable parameters, bool onlyExisting);
        /// <summary>
        /// onlyPrefixes and omitPrefixes limit which parameter keys are validated.
        /// </summary>
        Error CheckEntriesValidity(string strConfig, string regType, InShopModuleParametersTable parameters, bool onlyExisting, string[] onlyPrefixes, string[] omitPrefixes);
        Error CheckAddressValidity(string config, string regType, string addressType, Address address);
        Error CheckAddressEmailValidity(string config, string regType, string addressType, Address address);
        Error CheckFieldValidity(InShopModuleParametersTable parameters, string fieldName);
        Error CheckFieldValidity(string fieldName, string fieldValue);
        Error CheckEntriesEmailValidity(string strConfig, string regType, InShopModuleParametersTable parameters, bool onlyExisting, string[] onlyPrefixes);
        bool IsRegistrationFinished();
        List<string> GetMissingRegistrationFields();
        IEnumerable<string> GetRequiredRegistrationFields();
        void UpdateParamInPageCache(string key, object value);
        void LogToFile(object value);
        void LogToEventLog(Exception ex);
        /// <summary>
        /// The out value is only meaningful when the method returns true.
        /// </summary>
        bool CheckTagPreCompilableType(string tagName, out InShopModulePrecompilableType precompType);
        bool Precompilling { get; set; }
        InShopTagPrecompilationResult TagPrecompilationResult { get; set; }
        void SetPropertyValue(object parentObj, string name, object propertyObj);
        InShopModuleParametersTable GetTagParams(object tagObject);
        bool IsOneSchema();
        void LogToDB(object obj);
        void LogToDB(string message, string description);
        void LogError(Exception ex, int severity, int idmodule, string action);
        void LogError(Exception ex, int severity, string moduleName, string action);
        string RenderFromTemplate(string TemplatePath);
        /// <summary>
        /// asTxt is nullable so that null can mean "not specified".
        /// </summary>
        string RenderFromTemplate(string TemplatePath, bool? asTxt);
        string RenderFromString(string InputString);
        bool TryLoadViewState(string key, Type valuetype, out object value);
        object LoadViewState(string key, Type valuetype);
        void SaveViewState(string key, object value);
        void RemoveFromViewState(string key, string prefix);
        Error CheckValidity(InShopModuleParametersTable parameters);
        string GetDetailError(Error error);
        void SetActiveLanguageToBusinessCore(int IDLanguage);
        void SetActiveLanguageToBusinessCore(int IDLanguage, bool updateCart);
        void SetActiveSkinToBusinessCore();
        /// <summary>
        /// ignoreValue names a value that is skipped when reading across the list of configs.
        /// </summary>
        object GetConfigValue(List<object> configs, string property, string ignoreValue);
        void ApplyParamSearch(BasicCollection collection);
        void ApplyParamSearch(BasicCollection collection, Property exceptProperty);
        bool IsParamSearch();
        bool IsParamSearch(Property exceptProperty);
        InShopModuleActionProcessorResult ProcessEvent(string InterfaceName, object Sender, string EventName, InshopEventArgs EventArgs);
        InShopModuleActionProcessorResult ProcessEvent(Type Interface, object Sender, string EventName, InshopEventArgs EventArgs);
        bool ResponseExpirySet { get; set; }
        Error CheckObligedEntries(string[] fields, InShopModuleParametersTable parameters);
        bool ModuleIsActivated(string moduleName);
        Dictionary<string, string> GetStatsParams();
        string GetStatsParamsAsString();
        bool IsAppledConstraint(string constraint, object Value, bool valueCheck);
        void AssignBasicSearchQueryForListing(Dictionary<string, string> list);
        void AssignBasicSearchQueryForListing(Hashtable list);
        void LoadBasicSearchQueryForListingFromSession();
        bool IsPageCache(object key);
        bool? ShowProductsFromSubLevels { get; set; }
        bool IsClientCacheValid();
        void InvalidateClientCache(bool forAll);
        ITagCachingContext TagCachingContext { get; set; }
        List<int> LastViewedProducts { get; }
        bool IsAdvancedSearch { get; }
        bool IsDevelopMode { get; }
        bool IsDesignerMode { get; set; }
        bool IsTimeDebug { get; }
        string GetTagDefaultParameter(string tagName);
        object EvalParameterValue(InShopModuleParametersTable parameters, string paramName, Type type, object defaultValue);
        ParseType GetTagParameterParsingType(string tagName, string paramName);
        void TimeLogStart(string name);
        void TimeLogStop(string name);
        object GetMicromoduleConfiguration(string Name);
        bool IsMicromoduleEnabled(string Name);
        bool IsMicromoduleEnabled(object MicromoduleConfiguration);
        /// <summary>
        /// UrlOut is only meaningful when the method returns true.
        /// </summary>
        bool RunMicromoduleProcessRequestSimpleContext(object MicromoduleConfiguration, string UrlIn, out string UrlOut);
        bool CheckRestriction(string restrictionName);
        object GetRestriction(string restrictionName);
        bool JSONResult { get; set; }
        bool IsPostProcessing { get; set; }
        string CountryByIPAddress { get; }
        void SetTaxPayerVerification(string taxID, string countryCode, EnumTaxPayerVerificationLevel verifiedOnLevel, EnumTaxIDVerificationState state);
        bool IsTaxIDVerified(string taxID, string countryCode, out EnumTaxIDVerificationState state);
        ISystemCheckRunResult PerformSystemCheck(string checkIdent, InShopModuleParametersTable parameters);
        /// <summary>
        /// The planned-run overload links the result to a scheduled run through IDScheduledTaskRun.
        /// </summary>
        ISystemCheckRunResult PerformSystemCheck(string checkIdent, bool isPlanned, int IDScheduledTaskRun, InShopModuleParametersTable parameters);
        /// <summary>
        /// Freq is an int, not EnumSystemCheckFrequencyType.
        /// </summary>
        IList<ISystemCheckRunResult> PerformSystemChecks(int Freq, bool isPlanned, int IDScheduledTaskRun, InShopModuleParametersTable parameters);
        int DefaultDeliveryID { get; set; }
        int DefaultPaymentID { get; set; }
        string MainCartSessionID { get; set; }
        string GetAccountLoginUserID(Account account);
        bool isDomain(string domains);
        string CombinedPropertyKey { get; set; }
        int CombinedPropertyCount { get; set; }
        bool IsPreviewMode { get; set; }
        bool DebugLayoutByDomain { get; }
        int NewItemDefinition { get; }
        void ClearTemplatePathCache();
        bool IsCachePartDisabled(string p);
        bool IsAjaxRequest { get; }
        bool IsTemplateSetTest { get; set; }
        string GetPhysTemplatePath(string templatePath, out bool exists, out DateTime lastModified);
        void RegisterUsedDomain();
        void RegisterUsedDomain(string domain);
        int? ForcedLevelRootID { get; }
        bool IsWebAdminSession { get; }
        Level GetLevelRoot();
        bool GetWebConfigValue(string name, bool defValue);
        double GetWebConfigValue(string name, double defValue);
        int GetWebConfigValue(string name, int defValue);
        string GetWebConfigValue(string name, string defValue);
        string GetMapPathString(string virtualPath);
        string GetCartData(string name);
        string getCurrentDomain();
        Dictionary<string, string> GetCartDataSet(string prefix);
        /// <summary>
        /// A null validForDays means no expiry in days is given; the temp variants take a required
        /// value in minutes instead.
        /// </summary>
        void SetCartData(string name, string value, int? validForDays);
        void SetCartData(string name, string value, int? validForDays, bool save);
        void SetTempCartData(string name, string value, int validForMinutes);
        void SetTempCartData(string name, string value, int validForMinutes, bool save);
        void SetCartData(string prefix, Dictionary<string, string> data, int? validForDays);
        void SetCartData(string prefix, Dictionary<string, string> data, int? validForDays, bool save);
        /// <summary>
        /// clearExisting decides whether existing entries under the prefix are dropped before the
        /// new ones are stored.
        /// </summary>
        void SetCartData(string prefix, Dictionary<string, string> data, int? validForDays, bool save, bool clearExisting);
        void SetTempCartData(string prefix, Dictionary<string, string> data, int validForMinutes);
        void SetTempCartData(string prefix, Dictionary<string, string> data, int validForMinutes, bool save);
        void SetTempCartData(string prefix, Dictionary<string, string> data, int validForMinutes, bool save, bool clearExisting);
        AsyncActionRegistration RegisterAsyncAction(string actionName, string source);
        /// <summary>
        /// Pass the same registration object that RegisterAsyncAction returned.
        /// </summary>
        void UnregisterAsyncAction(AsyncActionRegistration registration);
        List<AsyncActionRegistration> GetAsyncActionRegistrations();
        bool IsAsyncActionAbortRequested(IAbortableAction registration);
        bool IsAsyncActionAbortRequested(string actionName);
        void AbortAsyncAction(IAbortableAction registration);
        void AbortAsyncAction(string actionName);
        string GetLastUsedDomain();
        bool TempProductReservationsEnabled { get; }
        double GetTempProductReservationsAmount(int IDProduct);
        bool IsTempProductReservationRequired(Product product);
        bool IsTempProductReservationRequired(SelectedProduct product);
        bool HasValidTempProductReservation(ICartItem cartItem);
        DateTime? GetTempProductReservationValidTo(ICartItem cartItem);
        /// <summary>
        /// The Prepare* methods take this transaction, so several reservation changes can be
        /// grouped into one transaction instead of each being applied at once.
        /// </summary>
        IProductReservationTransaction CreateNewProductReservationTransaction();
        void AddTempProductReservation(ICartItem cartItem);
        void AddTempProductReservation(ICartItem cartItem, TimeSpan validity, bool removeFromCart);
        /// <summary>
        /// removeFromDB decides whether reservations are also deleted from storage, not only from
        /// the cart items.
        /// </summary>
        void RemoveTempProductReservations(List<ICartItem> cartItems, bool removeFromDB);
        void PrepareAddTempProductReservation(ICartItem cartItem, IProductReservationTransaction transaction);
        void PrepareAddTempProductReservation(ICartItem cartItem, TimeSpan validity, bool removeFromCart, IProductReservationTransaction transaction);
        void PrepareUpdateTempProductReservation(ICartItem cartItem, IProductReservationTransaction transaction);
        void PrepareRemoveTempProductReservations(List<ICartItem> cartItems, bool removeFromDB, IProductReservationTransaction transaction);
        void PrepareRemoveTempProductReservation(ICartItem cartItem, bool removeFromDB, IProductReservationTransaction transaction);
    }
}
