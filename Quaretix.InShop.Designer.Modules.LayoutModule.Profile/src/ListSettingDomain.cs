/*
 * Fetches a shop's per-domain settings and domain redirections from a web service and turns the
 * raw results into view models. GetAsyncSettingDomain first runs Init, which caches lookup
 * collections and the exchange credentials; the service's completion handler then checks the login
 * and parses each domain's start-conditions string into codes. It resolves those codes to display
 * names through the cached collections and raises an event with the list. The redirection path
 * uses the same cached credentials and a separate event. Error and isConnectOK are shared state
 * that every call and handler resets and then updates. MethodInvoker is separate: it reloads
 * settings and the main page when the active language changes.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.ComponentModel;
using System.Reflection;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Infrastructure;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.Modules.LayoutModule.Profile.ReferenceCAConnect;
using Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Aliases;
using DomainRedirectionSetting = Quaretix.InShop.Designer.Modules.LayoutModule.Profile.ReferenceCAConnect.DomainRedirectionSetting;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
  /// <summary>
  /// Not thread-aware: both requests and both handlers write the same Error and isConnectOK fields,
  /// so these reflect whichever step ran last.
  /// </summary>
  class ListSettingDomain
  {

    #region Private Properties
    /// <summary>
    /// Filled by Init and read by GetTranslateToName when it turns codes into names; until Init
    /// runs they are null.
    /// </summary>
    private CountryCollection countries = null;
    private LanguageCollection langs = null;
    private CurrencyCollection currencies = null;
    private DeliveryMethodCollection deliveries = null;
    private PaymentMethodCollection payments = null;
    private Level rootLevel = null;
    /// <summary>
    /// Stay empty strings until Init runs; both requests send them as the service login.
    /// </summary>
    private string ExchangeUser = string.Empty;
    private string ExchangePassword = string.Empty;
    #endregion

    /// <summary>
    /// Nastaveni zda bylo spojeni pokusu o spojeni na webService OK
    /// </summary>
    public bool isConnectOK = true;

    /// <summary>
    /// Chyba ziskani Settingu
    /// </summary>
    public Exception Error { get; private set; }

    /// <summary>
    /// event pro ziskani vysledku pro Setting domains
    /// </summary>
    public event EventHandler<SettingDomainEventArgs> OnGetSettingCompleted;

    /// <summary>
    /// event pro ziskani vysledku pro Setting domains Alias
    /// </summary>
    public event EventHandler<AliasRedirectionEventArgs> OnGetRedirectionSettingCompleted;

    #region Public Methods
    /// <summary>
    /// Inicialializace
    /// </summary>
    void Init()
    {
      // Every call reloads all lookups, so names resolved later reflect the current business data
      // rather than an older snapshot.
      countries = InstanceInfo.Infrastructure.BusinessCore.GetCountries();
      langs = InstanceInfo.Infrastructure.BusinessCore.GetLanguages();
      currencies = InstanceInfo.Infrastructure.BusinessCore.GetCurrencies();
      deliveries = InstanceInfo.Infrastructure.BusinessCore.GetDeliveryMethods(false);
      payments = InstanceInfo.Infrastructure.BusinessCore.GetPayments(false);
      rootLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevelRoot();
      ExchangeUser = InstanceInfo.Infrastructure.ShopInfo.ExchangeUser;
      ExchangePassword = InstanceInfo.Infrastructure.ShopInfo.ExchangePassword;
    }
    /// <summary>
    /// Asynchronni volani webService pro stazeni nastaveni Setting domains
    /// </summary>
    /// <param name="urlWebService">url kde je webService nahran</param>
    public void GetAsyncSettingDomain(string urlWebService)
    {
      // Init must come before the request so the credentials and lookup collections exist when the
      // completion handler translates the result.
      Init();
      Error = null; isConnectOK = true;
      Service service = new Service();
      service.Url = urlWebService;
      // The timeout is in milliseconds, here 15 seconds.
      service.Timeout = 15000;

      // Only a failure while starting the call is caught here; errors from the request itself
      // arrive later in service_GetSettingCompleted through e.Error.
      try
      {
        // A new Service is created per call, so each proxy carries exactly one subscription and
        // handlers do not pile up across calls.
        service.GetSettingDomainCompleted += new GetSettingDomainCompletedEventHandler(service_GetSettingCompleted);
        service.GetSettingDomainAsync(ExchangeUser, ExchangePassword, "");
      }
      catch (Exception ex)
      {
        isConnectOK = false;
        Error = ex;
      }

    }

    /// <summary>
    /// Asynchronni volani webService pro stazeni nastaveni Setting domains -Alias Redirection
    /// </summary>
    /// <param name="urlWebService">url kde je webService nahran</param>
    public void GetAsyncDomainRedirection(string urlWebService)
    {
      // Unlike GetAsyncSettingDomain this does not call Init, so it sends whatever credentials the
      // last Init loaded, or empty strings if Init never ran.
      Error = null; isConnectOK = true;
      Service service = new Service();
      service.Url = urlWebService;
      service.Timeout = 15000;

      try
      {
        service.GetDomainRedirectionCompleted += new GetDomainRedirectionCompletedEventHandler(service_GetDomainRedirectionCompleted);
        service.GetDomainRedirectionAsync(ExchangeUser, ExchangePassword, "");
      }
      catch (Exception ex)
      {
        isConnectOK = false;
        Error = ex;
      }

    }
    #endregion


    /// <summary>
    /// If nobody subscribes to OnGetSettingCompleted, the result is dropped and Error and
    /// isConnectOK are left unchanged.
    /// </summary>
    private void service_GetSettingCompleted(object sender, GetSettingDomainCompletedEventArgs e)
    {
      if (OnGetSettingCompleted != null)
      {
        SettingDomainEventArgs eEvent = new SettingDomainEventArgs();

        bool RequestCompleteSuccess = false;
        bool LoginSucceeded = false;

        // Reading e.Result throws when the call failed or was cancelled, and also fails if the
        // result is null, so this block doubles as the success test. In the catch, e.Error may be
        // null, for example when a null result is the cause.
        try
        {
          if (e.Result.IsLoggedIn) LoginSucceeded = true;
          RequestCompleteSuccess = true;
        }
        catch
        {
          Error = e.Error;
          isConnectOK = false;
        }

        // Three outcomes: logged in (translate the list), answered but not logged in
        // (bad-credentials error), or no usable result (error already recorded above). The event
        // is raised in all three.
        if (LoginSucceeded && RequestCompleteSuccess)
        {
          try
          {

            if (e.Error == null && !e.Cancelled)
              eEvent.Result = true;

            if (e.Error != null)
            {
              Error = e.Error;
              isConnectOK = false;
            }
            else
            {
              isConnectOK = true; Error = null;

              // If ListSettingDomain is null, translateToList throws from the List constructor;
              // the catch below then sets Result to false.
              SettingDomains[] resSettingDomain = e.Result.ListSettingDomain;
              eEvent.List = translateToList(resSettingDomain);
            }
          }
          catch (Exception ex)
          {
            eEvent.Result = false;
            isConnectOK = false;
            Error = ex;
          }

        }
        else if (RequestCompleteSuccess)
        {
          // An answer that arrives with IsLoggedIn false is reported as an Exception naming the
          // rejected ExchangeUser.
          Exception ex = new Exception("Špatné přihlašovací údaje pro " + ExchangeUser);
          eEvent.Result = false;
          isConnectOK = false;
          Error = ex;

        }

        //provedeni eventu        
        OnGetSettingCompleted(this, eEvent);

      }

    }


    /// <summary>
    /// Follows the same steps as service_GetSettingCompleted, but it builds AliasRedirectionSetting
    /// items and raises OnGetRedirectionSettingCompleted.
    /// </summary>
    private void service_GetDomainRedirectionCompleted(object sender, GetDomainRedirectionCompletedEventArgs e)
    {
      if (OnGetRedirectionSettingCompleted != null)
      {
        //vytvoreni Eventu pro Volani navazujici metody
        AliasRedirectionEventArgs eEvent = new AliasRedirectionEventArgs();

        bool RequestCompleteSuccess = false;
        bool LoginSucceeded = false;

        try
        {
          if (e.Result.IsLoggedIn) LoginSucceeded = true;
          RequestCompleteSuccess = true;
        }
        catch
        {
          Error = e.Error;
          isConnectOK = false;
        }

        if (LoginSucceeded && RequestCompleteSuccess)
        {
          try
          {
            if (e.Error == null && !e.Cancelled)
              eEvent.Result = true;

            if (e.Error != null)
            {
              Error = e.Error;
              isConnectOK = false;
            }
            else
            {
              isConnectOK = true; Error = null;

              //vysledek z ws služby
              DomainRedirectionSetting[] resRedirectionList = e.Result.ListDomainRedirection;

              // A null ListDomainRedirection makes the foreach in translateToList throw, which the
              // catch turns into Result false.
              eEvent.List = translateToList(resRedirectionList);
            }
          }
          catch (Exception ex)
          {
            eEvent.Result = false;
            isConnectOK = false;
            Error = ex;
          }

        }
        else if (RequestCompleteSuccess)
        {
          // When the answer arrived but IsLoggedIn is false, a transport error is preferred over
          // the bad-credentials message.
          if (e.Error != null)
          {
            Error = e.Error;
            isConnectOK = false;
          }
          else
          {
            Exception ex = new Exception("Špatné přihlašovací údaje pro " + ExchangeUser);
            eEvent.Result = false;
            isConnectOK = false;
            Error = ex;
          }
        }

        //zavola metodu po stazeni dat
        OnGetRedirectionSettingCompleted(this, eEvent);

      }
    }




    #region Translate methods

    /// <summary>
    /// Prevode vstupni kod SettingDomains na nazvy a vrati list SettingDomain
    /// </summary>
    /// <param name="resSettingDomain"></param>
    /// <returns></returns>
    private List<SettingDomain> translateToList(SettingDomains[] resSettingDomain)
    {
      // Items keep the service's order, one SettingDomain per input element, and an empty array
      // gives an empty list.
      List<SettingDomain> reslist = new List<SettingDomain>();
      //převedu pole do listu
      List<SettingDomains> res = new List<SettingDomains>(resSettingDomain);

      // Each item goes through two stages: parsing the start conditions into raw codes, then
      // replacing the codes with display names.
      foreach (SettingDomains item in res)
      {
        //přeloží a rozdělí starconditions do parts
        SettingDomainTextCode codes = GetPartitionSettingDomain(item.Domain, item.StrStartConditions);
        //převede codes na nazvy
        SettingDomain names = GetTranslateToName(codes);
        reslist.Add(names);
      }

      return reslist;
    }

  
    /// <summary>
    /// Prevene vstupni kod AliasRedirection na nazvy a vrati list AliasRedirection
    /// </summary>
    /// <param name="resRedirectionList"></param>
    /// <returns></returns>
    private List<AliasRedirectionSetting> translateToList(DomainRedirectionSetting[] resRedirectionList)
    {
      List<AliasRedirectionSetting> reslist = new List<AliasRedirectionSetting>();

      // Each service item is wrapped one-to-one; the mapping itself happens in the
      // AliasRedirectionSetting constructor.
      foreach (DomainRedirectionSetting item in resRedirectionList)
      {       
        AliasRedirectionSetting modelitem = new AliasRedirectionSetting(item);             
        reslist.Add(modelitem);
      }

      return reslist;
    }
    #endregion

    /// <summary>
    /// Rozparsuje prvky do jednotlivych p
    /// </summary>
    /// <param name="domain"></param>
    /// <param name="StrStartConditions"></param>
    private SettingDomainTextCode GetPartitionSettingDomain(string domain, string StrStartConditions)
    {
      // Keys absent from the string leave these defaults: empty strings, and false for
      // filterbycategory.
      string skinguid = "";
      string lang = "";
      string currency = "";
      string country = "";
      string targetcountry = "";
      string level = "";
      bool filterbycategory = false;
      string defaultdelivery = string.Empty;
      string defaultpayment = string.Empty;

      string rawstr = StrStartConditions;

      Dictionary<string, string> additional = new Dictionary<string, string>();

      // With a null or empty string there are no pairs, so the model has only Domain plus empty
      // defaults and an empty Others dictionary.
      if (rawstr == null) rawstr = string.Empty;

      // Empty pairs are dropped, so "a=1&&b=2" yields two entries, not three.
      string[] param_array = rawstr.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
      foreach (string item in param_array)
      {
        string[] namevalue = StaticFunctions.SplitNameValue(item);

        // Keys are lowercased before matching, so "LangTextID" and "langtextid" both set the
        // language, while values keep their case.
        string key_lower = namevalue[0].ToLower();
        string value = namevalue[1];
        // A repeated known key overwrites the earlier value, so the last occurrence wins.
        switch (key_lower)
        {

          case "langtextid":
            lang = value;
            break;

          case "currency":
            currency = value;
            break;

          case "country":
            country = value;
            break;

          case "targetcountry":
            targetcountry = value;
            break;

          case "leveltextid":
            level = value;
            break;

          case "filterbycategory":
            filterbycategory = StaticFunctions.BoolFromString(value);
            break;

          case "skinuid":
            skinguid = value;
            break;

          case "defaultdelivery":
            defaultdelivery = value;
            break;

          case "defaultpayment":
            defaultpayment = value;
            break;

          // Unrecognised keys go to Others under their lowercased name; a repeated unknown key
          // makes Dictionary.Add throw ArgumentException. For example, "Currency=CZK&Foo=1" sets
          // currency to "CZK" and Others to {"foo": "1"}.
          default:
            //ostatni udaje presune do Others
            additional.Add(key_lower, value);
            break;
        }
      }

      //naplni model pro prevod kodu na nazvy
      SettingDomainTextCode model = new SettingDomainTextCode();
      model.Domain = domain;
      model.Country = country;
      model.TargetCountry = targetcountry;
      model.Language = lang;
      model.Currency = currency;
      model.Category = level;
      model.FilterByCategory = filterbycategory;
      model.Skin = skinguid;
      model.DefaultDelivery = defaultdelivery;
      model.DefaultPayment = defaultpayment;
      model.Others = additional;

      return model;
    }

    /// <summary>
    /// Nahrazeni kodu za nazvy
    /// </summary>
    /// <param name="codes"></param>
    /// <returns></returns>
    private SettingDomain GetTranslateToName(SettingDomainTextCode codes)
    {

      // Each name defaults to empty when its code is not found, so unknown codes still produce a
      // row with the raw code and a blank name.
      string countryname = "";
      string targetcontryname = string.Empty;

      //naleznu název země
      Country contry = countries[codes.Country];
      if (contry != null) countryname = contry.Name;

      //naleznu název cílové země
      contry = countries[codes.TargetCountry];
      if (contry != null) targetcontryname = contry.Name;


      string languagename = "";
      Language language = langs.FindByUniqueID(codes.Language) as Language;
      if (language != null)
        languagename = language.Name;


      string currencyname = "";
      Currency cur = currencies.FindByUniqueID(codes.Currency) as Currency;
      if (cur != null)
        currencyname = cur.Name;


      string categoryname = "";
      Level level = null;
      if (!string.IsNullOrEmpty(codes.Category))
      {
        // Categories are not looked up in the cached collections; each non-empty code costs a call
        // to BusinessCore by external ID.
        level = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID(codes.Category);
        if (level != null)
          categoryname = level.Name;
      }

      #region Ziskani Skin Name
      // The skin collection is built again for each domain row rather than cached in Init.
      SkinCollection skins = new SkinCollection(InstanceInfo.Infrastructure.BusinessCore, "skiny");
      Skin skin = skins.FindByUniqueID(codes.Skin) as Skin;


      #endregion

      //finaly vytvori obsah pro SettingDomains
      SettingDomain item = new SettingDomain();

      item.Domain = codes.Domain;
      // SkinUID and SkinName are set only when the skin is found, so an unknown skin code leaves
      // both unset rather than keeping the raw code.
      if (skin != null)
      {
        item.SkinUID = codes.Skin;
        item.SkinName = skin.Name;
      }
      item.CountryName = countryname;
      item.CountryCode = codes.Country;

      item.TargetCountryName = targetcontryname;
      item.TargetCountryCode = codes.TargetCountry;


      item.LanguageName = languagename;
      item.LanguageCode = codes.Language;

      item.CurrencyName = currencyname;
      item.CurrencyCode = codes.Currency;

      item.CategoryName = categoryname;
      item.CategoryCode = codes.Category;

      item.FilterByCategory = codes.FilterByCategory;

      // The UID is always copied, but the name is assigned only for a non-empty code; otherwise
      // DefaultDeliveryName keeps its default.
      item.DefaultDeliveryUID = codes.DefaultDelivery;
      if (!string.IsNullOrEmpty(codes.DefaultDelivery))
      {
        DeliveryMethod deliverymsodel = this.deliveries.FindByUniqueID(codes.DefaultDelivery) as DeliveryMethod;
        if (deliverymsodel != null) item.DefaultDeliveryName = deliverymsodel.Name;
        else item.DefaultDeliveryName = string.Empty;
      }

      item.DefaultPaymentUID = codes.DefaultPayment;
      if (!string.IsNullOrEmpty(codes.DefaultPayment))
      {
        PaymentMethod paymentmodel = this.payments.FindByUniqueID(codes.DefaultPayment) as PaymentMethod;
        if (paymentmodel != null) item.DefaultPaymentName = paymentmodel.Name;
        else item.DefaultPaymentName = string.Empty;
      }

      // The same dictionary instance built by GetPartitionSettingDomain is handed on to the
      // result.
      item.Others = codes.Others;

      return item;

    }

    #region Bussines classes

    /// <summary>
    /// Holds the raw codes parsed from the start conditions, before GetTranslateToName resolves
    /// them to names.
    /// </summary>
    class SettingDomainTextCode
    {
      public string Domain { get; set; }
      public string Country { get; set; }
      public string TargetCountry { get; set; }
      public string Language { get; set; }
      public string Currency { get; set; }
      public string Category { get; set; }
      public bool FilterByCategory { get; set; }
      public string Skin { get; set; }
      public string DefaultDelivery { get; set; }
      public string DefaultPayment { get; set; }

      public Dictionary<string, string> Others { get; set; }
    }

    #endregion


  }

  /// <summary>
  /// Obsahuji jednotlive radky
  /// </summary>
  public class SettingDomain
  {
    /// <summary>
    /// Each Code or UID property carries the raw value from the start conditions, and the matching
    /// Name property holds the name resolved from the business data.
    /// </summary>
    public string Domain { get; set; }
    public string SkinUID { get; set; }
    public string SkinName { get; set; }
    public string CountryName { get; set; }
    public string CountryCode { get; set; }
    public string TargetCountryName { get; set; }
    public string TargetCountryCode { get; set; }
    public string LanguageName { get; set; }
    public string LanguageCode { get; set; }
    public string CurrencyName { get; set; }
    public string CurrencyCode { get; set; }
    public string CategoryName { get; set; }
    public string CategoryCode { get; set; }
    public bool FilterByCategory { get; set; }
    public string DefaultDeliveryUID { get; set; }
    public string DefaultDeliveryName { get; set; }
    public string DefaultPaymentUID { get; set; }
    public string DefaultPaymentName { get; set; }

    public Dictionary<string, string> Others { get; set; }


  }

  /// <summary>
  /// Reacts to module-level actions; only a change of active language does any work here.
  /// </summary>
  public class MethodInvoker : Quaretix.InShop.Designer.Modules.Actions.ModuleMethodInvoker
  {
    public void Refresh()
    { }

    public void ActiveLanguageChanged(Language language)
    {
      // With no loaded instance, a language change does nothing.
      if (InstanceInfo.Instance != null)
      {
        if (InstanceInfo.Instance.Changed)
        {
          // On Yes the pending changes are saved before reloading; on No nothing is saved, and the
          // reload below runs either way.
          if (Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringConstants.Confirmation), InstanceInfo.Infrastructure.LanguageManager.GetString(StringConstants.SettingSaveChange)
          , System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            InstanceInfo.Instance.Save();
        }

        // Settings are reloaded before the main page, so the page is built from the freshly loaded
        // settings.
        InstanceInfo.Instance.LoadSettings();
        InstanceInfo.Instance.LoadMainPage();
      }
    }
  }
}
