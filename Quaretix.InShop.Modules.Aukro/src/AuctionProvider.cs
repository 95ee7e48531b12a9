/*
 * Models one auction provider as a business object whose stored fields sit in
 * AuctionProviderAttributes. Properties reach those fields by calling CheckAttributes before
 * reading and SetAttrribute when writing. The login password is kept only as a Base64 SHA-256
 * hash, and CheckFillLoginData tests that user name, hash and Web API key are all present.
 * Categories, attributes, auctions and deals are collections built on first access and then
 * cached, and root categories or attributes are found by adding a parent-level filter to those
 * cached collections. Default auction settings and delivery ways live in a PREDEFINED settings
 * subsection looked up by the provider's UniqueID, and SaveAttrs writes the base fields, then
 * loaded categories, then that settings section.
 */
using System;
using System.Text;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

using Quaretix.InShop.Misc;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.Exceptions;
using System.Data;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/AuctionProvider
  // DESCRIPTION
  //   Implementation of Auction Provider.
  public class AuctionProviderAttributes : ISObjectBaseAttributes
  {
    /// <summary>
    /// Numeric fields start at int.MinValue rather than 0, and IDProvider doubles as the primary
    /// key through GetPrimaryKey and SetPrimaryKey.
    /// </summary>
    public int IDProvider = int.MinValue;
    public int CountryCode = int.MinValue;
    public String Name = String.Empty;
    public String UserName = String.Empty;
    public String UserPassword = String.Empty;
    public String AttributeVersion = String.Empty;
    public String CategoryVersion = String.Empty;
    /// <summary>
    /// All strings start empty so CheckFillLoginData sees unset login data as missing.
    /// </summary>
    public String WebAPIkey = String.Empty;

    /// <summary>
    /// The key is held in IDProvider itself, so SetPrimaryKey and the IDProvider property setter
    /// change the same field.
    /// </summary>
    public override int GetPrimaryKey()
    {
      return IDProvider;
    }
    public override void SetPrimaryKey(int Value)
    {
      IDProvider = Value;
    }
  }

    
  /// <summary>
  /// Holds the typed attribute object, lazily built child collections, settings-backed Preferred
  /// properties and delivery ways for one provider, and overrides SaveAttrs to save the loaded
  /// parts with the base fields.
  /// </summary>
  public class AuctionProvider : InShop.BusinessLayer.ISObjectBase
  {
    /// <summary>
    /// AUCTION and BUYNOWOVERALL are aliases sharing the values 0 and 1 with STANDARD and BUYNOW,
    /// so each alias compares equal to its partner.
    /// </summary>
    public enum AUCTIONTYPEENUM { STANDARD, BUYNOW, AUCTION = STANDARD, BUYNOWOVERALL = BUYNOW };
    /// <summary>
    /// Names of the auction states (Auction.Status) in the Designer's auctions module: WAITING is published and not
    /// started yet, PUBLISHED is running.
    /// </summary>
    public enum AUCTIONSTATEENUM { PREPARED = EnumAuctionState.Prepared, WAITING = EnumAuctionState.Published, PUBLISHED = EnumAuctionState.Running, DONE = EnumAuctionState.Finished };
    /// <summary>
    /// ENDPRICE is 0 and SPECIALPRICELIST is 1; PreferredEndPriceDefinition returns a plain int
    /// whose default 0 equals ENDPRICE.
    /// </summary>
    public enum EnumPriceDefinition { ENDPRICE, SPECIALPRICELIST };

    /// <summary>
    /// Fallbacks returned by the Preferred properties when the setting does not exist.
    /// </summary>
    public const int DEFAULT_DURATION = 2;
    public const int DEFAULT_COUNTRY  = 56;
    public const int DEFAULT_REGION   = 0;
    public const int DEFAULT_MEASUREMENT_UNIT = 0;
    public const int DEFAULT_BILLING  = 1;   
    public const int DEFAULT_PREFERREDPAYWAY = 0;
    public const int DEFAULT_EXTRAPAYCONDS = 0;
    public const int DEFAULT_FREEPAYWAYS = 0;
    public const int DEFAULT_EXTRAELECTIONS = 0;
    public const int DEFAULT_ENDPRICEDEFINITION = 0;
  
    
    /// <summary>
    /// Created eagerly with the object, so CreateAttributes only builds a new one when this field
    /// has been set to null.
    /// </summary>
    private AuctionProviderAttributes _Attributes = new AuctionProviderAttributes ( );

    /// <summary>
    /// Returns the lowest status among the product's non-deleted auctions, or null when it has
    /// none.
    /// </summary>
    public EnumAuctionState? GetAuctionStateOfProduct(int IDProduct)
    {
      // The product id is put into the SQL text by String.Format, so it must be an int as typed
      // here.
      String SQL = "SELECT TOP 1 intStatus FROM [AUKRO_Auction] inner join isobject on isobject.intidisobject = [Aukro_Auction].intidisobject WHERE intIDProduct = {0} and bitisdeleted=0 ORDER BY intStatus";

      // TOP 1 with ORDER BY intStatus makes the scalar the smallest status, so a product with
      // auctions in statuses 2 and 0 yields 0.
      Object ID = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, String.Format(SQL, IDProduct));
      // Both null and DBNull.Value are treated as having no status and give a null result.
      if (ID != null && ID != DBNull.Value)
      {
        // Convert.ToInt32 followed by the enum cast accepts any integer, including one with no
        // named EnumAuctionState member.
        return (EnumAuctionState)Convert.ToInt32(ID);
      }
      else return null;
    }

    /// <summary>
    /// Exposes the typed attribute object to the base class as BaseAttributes, so the base works on
    /// the same instance these properties read.
    /// </summary>
    protected override BaseAttributes Attributes
    {
      get { return this._Attributes; }
    }

    protected override void CreateAttributes ()
    {
      if (_Attributes == null)
        _Attributes = new AuctionProviderAttributes ();
    }    
    /// <summary>
    /// Each property below passes its own name to CheckAttributes before reading, and assigns
    /// SetAttrribute's result back to the same field that was passed to it by ref.
    /// </summary>
    public int IDProvider
    {
      get { this.CheckAttributes ("IDProvider"); return this._Attributes.IDProvider; }
      set { this._Attributes.IDProvider = SetAttrribute ( ref this._Attributes.IDProvider, value); }
    }
    
    public int CountryCode
    {
      get { this.CheckAttributes ("CountryCode"); return this._Attributes.CountryCode; }
      set { this._Attributes.CountryCode = SetAttrribute ( ref this._Attributes.CountryCode, value); }
    }
    
    [ExchangeAttrs (true)]
    public String Name
    {
      get { this.CheckAttributes ("Name"); return this._Attributes.Name; }
      set { this._Attributes.Name = SetAttrribute ( ref this._Attributes.Name, value); }
    }
    
    [ExchangeAttrs (true)]
    public String UserName
    {
      get { this.CheckAttributes ("UserName"); return this._Attributes.UserName; }
      set { this._Attributes.UserName = SetAttrribute ( ref this._Attributes.UserName, value); }
    }    
    
    /// <summary>
    /// There is no getter; the stored value is the SHA-256 of the UTF-8 text, Base64 encoded, read
    /// back through UserHashPassword.
    /// </summary>
    [ExchangeAttrs (true)]
    public String UserPassword
    {
      // The value is hashed before storing, so an empty password becomes a 44-character hash that
      // CheckFillLoginData counts as filled, and a null password throws ArgumentNullException from
      // the UTF-8 encoder.
      set { this._Attributes.UserPassword = SetAttrribute ( ref this._Attributes.UserPassword, getHash(value)); }
    }
    [ExchangeAttrs (true)]
    public String AttributeVersion
    {
      get { this.CheckAttributes ("AttributeVersion"); return this._Attributes.AttributeVersion; }
      set { this._Attributes.AttributeVersion = SetAttrribute ( ref this._Attributes.AttributeVersion, value); }
    }        
    
    [ExchangeAttrs (true)]
    public String CategoryVersion
    {
      get { this.CheckAttributes ("CategoryVersion"); return this._Attributes.CategoryVersion; }
      set { this._Attributes.CategoryVersion = SetAttrribute ( ref this._Attributes.CategoryVersion, value); }
    }

    /// <summary>
    /// Reads and writes the stored hash as is; setting it does not hash again, so it expects an
    /// already hashed value.
    /// </summary>
    [ExchangeAttrs(true)]
    public String UserHashPassword
    {
      // The name passed to CheckAttributes is UserPassword because this property reads that field;
      // both password properties share one stored value.
      get { this.CheckAttributes("UserPassword"); return this._Attributes.UserPassword; }
      set { this._Attributes.UserPassword = SetAttrribute(ref this._Attributes.UserPassword, value); }
    }
  
    [ExchangeAttrs(true)]
    public String WebAPIkey
    {
      get { this.CheckAttributes("WebAPIkey"); return this._Attributes.WebAPIkey; }
      set { this._Attributes.WebAPIkey = SetAttrribute(ref this._Attributes.WebAPIkey, value); }
    }

    /// <summary>
    /// Passwords are encoded as UTF-8 before hashing, so a hash stored elsewhere matches only if it
    /// was made from the same UTF-8 bytes.
    /// </summary>
    static private byte[] StrToByteArray(string str)
    {
      System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
      return encoding.GetBytes(str);
    }

    /// <summary>
    /// SHA-256 gives 32 bytes, so the Base64 result is always 44 characters.
    /// </summary>
    private String getHash(string pass)
    {
      // A new hasher is created on each call, so calls share no hashing state.
      System.Security.Cryptography.SHA256 sha256 = new System.Security.Cryptography.SHA256Managed();

      Byte[] data = sha256.ComputeHash(StrToByteArray(pass));
      // Thirty-two bytes encode to ten full Base64 groups plus one group with a single trailing
      // '=' padding character.
      return Convert.ToBase64String(data);
    }
    
    public AuctionProvider(BusinessCore inBusinessCore, int PrimaryKey) : base ( inBusinessCore, PrimaryKey)
    {
    }

    public AuctionProvider(BusinessCore inBusinessCore, ObjectData Data, string Property) : base ( inBusinessCore, Data, Property)
    {
    }
    
    /// <summary>
    /// 7001 is passed to the base constructor for objects created new or found by external id.
    /// </summary>
    public AuctionProvider(BusinessCore inBusinessCore) : base (7001, inBusinessCore)
    {
    }

    /// <summary>
    /// Uses the same type code 7001 as the parameterless constructor, and hands the external id,
    /// NestID and InvokeErrorOnMissing to the base unchanged.
    /// </summary>
    public AuctionProvider(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
        : base(7001, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
    {
    }

    /// <summary>
    /// Login counts as filled only when user name, password hash and Web API key are all non-empty.
    /// </summary>
    public bool CheckFillLoginData()
    {
      // Reads the hash through UserHashPassword because UserPassword has no getter, and each of
      // the three getters goes through CheckAttributes.
      return !String.IsNullOrEmpty(UserName) && !String.IsNullOrEmpty(UserHashPassword) && !String.IsNullOrEmpty(WebAPIkey);
    }

    public ProviderAuctionCategoryCollection Categories
    {
      get
      {
        // Created on first use and then kept, so GetRootCategories and SaveAttrs work with the
        // same instance and any filters added to it.
        if (_Categories == null)
        {
          _Categories = new ProviderAuctionCategoryCollection(_BusinessCore, "Categories", this);
        }
        return _Categories;
      }
    }

    /// <summary>
    /// Built lazily like Categories, but SaveAttrs does not save this collection.
    /// </summary>
    public ProviderAuctionAttributeCollection Aukro_Attributes
    {
      get
      {
        if (_Aukro_Attributes == null)
        {
          _Aukro_Attributes = new ProviderAuctionAttributeCollection(_BusinessCore, "Aukro_Attributes", this);
        }
        return _Aukro_Attributes;
      }
    }

    private ProviderAuctionCategoryCollection _Categories = null;
    private ProviderAuctionAttributeCollection _Aukro_Attributes = null;

    /// <summary>
    /// Filters the categories to those whose parent level is 0; any failure, including a failed
    /// view, yields null instead of an exception.
    /// </summary>
    public ProviderAuctionCategoryCollection GetRootCategories()
    {
      ProviderAuctionCategoryCollection Data = null;
      try
      {
        // The filter is added to the shared Categories collection's view filter, so each call adds
        // another filter value to that same collection.
        WhereFilterValue FilterValue = ((FilterBindOperator)Categories.ViewFilter.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("ParentLevelID"));
        FilterValue.CompareOperator = EnumCompareOperator.Is;
        FilterValue.Value = 0;

        // The as-cast gives null when GetView returns another type, so null can also come back
        // without any exception.
        Data = Categories.GetView() as ProviderAuctionCategoryCollection;
      }
      catch (Exception)
      {
        Data = null;
      }
      return Data;
    }

    /// <summary>
    /// Same as GetRootCategories but for attributes, with the same null on failure.
    /// </summary>
    public ProviderAuctionAttributeCollection GetRootAttributes()
    {
      ProviderAuctionAttributeCollection Data = null;
      try
      {
        // The filter goes onto the cached Aukro_Attributes collection, so repeated calls keep
        // adding filter values to that same collection.
        WhereFilterValue FilterValue = ((FilterBindOperator)Aukro_Attributes.ViewFilter.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("ParentLevelID"));
        FilterValue.CompareOperator = EnumCompareOperator.Is;
        FilterValue.Value = 0;

        Data = Aukro_Attributes.GetView() as ProviderAuctionAttributeCollection;
      }
      catch (Exception)
      {
        Data = null;
      }
      return Data;
    }

    private AuctionCollectionForProvider _Auctions = null;

    /// <summary>
    /// Auctions and AuctionDeals are built on first access and cached like Categories, and
    /// SaveAttrs saves neither of them.
    /// </summary>
    public AuctionCollectionForProvider Auctions
    {
      get
      {
        if (_Auctions == null) _Auctions = new AuctionCollectionForProvider(_BusinessCore, "AuctionCollections", this);
        return _Auctions;
      }
    }
    
    private AuctionDealCollectionForProvider _AuctionDeals = null;

    public AuctionDealCollectionForProvider AuctionDeals
    {
      get
      {
        if (_AuctionDeals == null) _AuctionDeals = new AuctionDealCollectionForProvider(_BusinessCore, "AuctionDealCollections", this);
        return _AuctionDeals;
      }
    }
    
    /// <summary>
    /// Statuses 0, 1 and 2 are treated as active; any matching non-deleted auction returns true.
    /// </summary>
    public Boolean ProductInActiveAuction(int iDProduct)
    {
      String SQL = @"SELECT intIDAuction FROM [Aukro_Auction] INNER JOIN [ISObject] on [ISObject].[intIDISObject] = [Aukro_Auction].[intIDISObject]
                            WHERE [intIDProduct] = {0} AND [ISObject].[bitIsDeleted] = 0
                            AND (intStatus = 0 OR intStatus = 1 OR intStatus = 2)";

      // iDProduct is an int, so the formatted text is a plain number; for example 42 gives
      // intIDProduct = 42.
      SQL = String.Format(SQL, iDProduct);
      // No TOP is used; only the first column of the first matching row is read, so one matching
      // auction decides the result.
      Object IDs = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, SQL);
      
      // ExecuteScalar returns null when no row matches, so the check is only against null.
      return ( IDs != null);      
    }

    /// <summary>
    /// Returns null when no column exists for the attribute, since EdbItmNotExists is swallowed.
    /// </summary>
    public AttributeColumn GetAttributeColumn(int IDAuctionAttribute)
    {
      AttributeColumn attributeColumn = null;
      try
      {
        // Only EdbItmNotExists is caught below; any other exception from the AttributeColumn
        // constructor reaches the caller.
        attributeColumn = new AttributeColumn(_BusinessCore, IDProvider, IDAuctionAttribute);
      }
      catch (EdbItmNotExists) { }

      return attributeColumn;
    }

    /// <summary>
    /// Always BUYNOW whatever is stored.
    /// </summary>
    public AUCTIONTYPEENUM PreferredAuctionType
    {
      get
      {
        return AUCTIONTYPEENUM.BUYNOW;
      }
    }

    /// <summary>
    /// Each Preferred property reads its key through GetSettValue with a typed fallback and writes
    /// through SettGlobalValue under the same key, so getter and setter must keep one key string;
    /// if PredefinedSettingSubSection is null, these calls throw NullReferenceException.
    /// </summary>
    public int PreferredDuration
    {
      get { return (int)PredefinedSettingSubSection.GetSettValue("DURATION", DEFAULT_DURATION); }
      set { PredefinedSettingSubSection.SettGlobalValue("DURATION", value); }
    }

    public string PreferredCity
    {
      // String settings fall back to String.Empty rather than null when the key is absent.
      get { return (string)PredefinedSettingSubSection.GetSettValue("CITY", String.Empty); }
      set { PredefinedSettingSubSection.SettGlobalValue("CITY", value); }
    }
    public string PreferredPostCode
    {
      get { return (string)PredefinedSettingSubSection.GetSettValue("POSTCODE", String.Empty); }
      set { PredefinedSettingSubSection.SettGlobalValue("POSTCODE", value); }
    }
    public string PreferredBankAccount1
    {
      get { return (string)PredefinedSettingSubSection.GetSettValue("BANKACCOUNT1", String.Empty); }
      set { PredefinedSettingSubSection.SettGlobalValue("BANKACCOUNT1", value); }
    }
    public string PreferredBankAccount2
    {
      get { return (string)PredefinedSettingSubSection.GetSettValue("BANKACCOUNT2", String.Empty); }
      set { PredefinedSettingSubSection.SettGlobalValue("BANKACCOUNT2", value); }
    }
    public string PreferredDeliveryInfo
    {
      get { return (string)PredefinedSettingSubSection.GetSettValue("DELIVERYINFO", String.Empty); }
      set { PredefinedSettingSubSection.SettGlobalValue("DELIVERYINFO", value); }
    }

    //
    //    Falling back to default if not exists
    //
    public int PreferredCountry
    {
      get { return (int)PredefinedSettingSubSection.GetSettValue("COUNTRY", DEFAULT_COUNTRY); }
      set { PredefinedSettingSubSection.SettGlobalValue("COUNTRY", value); }
    }

    public int PreferredRegion
    {
      get { return (int)PredefinedSettingSubSection.GetSettValue("REGION", DEFAULT_REGION); }
      set { PredefinedSettingSubSection.SettGlobalValue("REGION", value); }
    }

    public int PreferredMeasurementUnit
    {
      get { return (int)PredefinedSettingSubSection.GetSettValue("MEASUREMENTUNIT", DEFAULT_MEASUREMENT_UNIT); }
      set { PredefinedSettingSubSection.SettGlobalValue("MEASUREMENTUNIT", value); }
    }

    public int PreferredBilling
    {
      get { return (int)PredefinedSettingSubSection.GetSettValue("BILLING", DEFAULT_BILLING); }
      set { PredefinedSettingSubSection.SettGlobalValue("BILLING", value); }
    }
    public int PreferredPayWay
    {
      // Stored under PAYMENTS rather than a key named after the property, just as
      // PreferredExtraElections uses EXTRAS and PreferredSpecialPriceList uses AUKROPRICELIST.
      get { return (int)PredefinedSettingSubSection.GetSettValue("PAYMENTS", DEFAULT_PREFERREDPAYWAY); }
      set { PredefinedSettingSubSection.SettGlobalValue("PAYMENTS", value); }
    }
    
    public int PreferredExtraPayConds
    {
      get { return (int)PredefinedSettingSubSection.GetSettValue("EXTRAPAYCONDITIONS", DEFAULT_EXTRAPAYCONDS); }
      set { PredefinedSettingSubSection.SettGlobalValue("EXTRAPAYCONDITIONS", value); }
    }

    
    public int PreferredExtraElections
    {
      get { return (int)PredefinedSettingSubSection.GetSettValue("EXTRAS", DEFAULT_EXTRAELECTIONS); }
      set { PredefinedSettingSubSection.SettGlobalValue("EXTRAS", value); }
    }

    public int PreferredEndPriceDefinition
    {
      get { return (int)PredefinedSettingSubSection.GetSettValue("ENDPRICEDEFINITION", DEFAULT_ENDPRICEDEFINITION); }
      set { PredefinedSettingSubSection.SettGlobalValue("ENDPRICEDEFINITION", value); }
    }

    public string PreferredSpecialPriceList
    {
      get { return (string)PredefinedSettingSubSection.GetSettValue("AUKROPRICELIST", String.Empty); }
      set { PredefinedSettingSubSection.SettGlobalValue("AUKROPRICELIST", value); }
    }

    //
    //  settings saved to globalsettsubsection - separate for each provider => unique id
    //
    private GlobalSettSection SettingSection = null;
    private GlobalSettSubSection _PredefinedSettingSubSection = null;

    /// <summary>
    /// Looked up once per provider by UniqueID; if the section is missing, SettingSection stays
    /// null and each call retries, returning null until it exists.
    /// </summary>
    private GlobalSettSubSection PredefinedSettingSubSection
    {
      get
      {
        if (SettingSection == null)
        {
          // UniqueID keys the section, so each provider reads and writes only its own PREDEFINED
          // settings.
          SettingSection = _BusinessCore.GetGlobalSettSection(UniqueID);
          // When the section exists but has no PREDEFINED subsection, SettingSection is still set,
          // so the subsection is not looked up again and stays null.
          if (SettingSection != null)
            _PredefinedSettingSubSection = SettingSection.FindSubSection("PREDEFINED");
        }
        return _PredefinedSettingSubSection;
      }
    }

    /// <summary>
    /// Each delivery way captures the subsection when it is first built; a way created while the
    /// subsection was null keeps that null even after the section appears.
    /// </summary>
    public AukroPrefferedDeliveryWay CashOnDelivery
    {
      get
      {
        if (_CashOnDelivery == null) _CashOnDelivery = new AukroPrefferedDeliveryWay("CASHONDELIVERY", PredefinedSettingSubSection);
        return _CashOnDelivery;
      }
    }
    private AukroPrefferedDeliveryWay _CashOnDelivery = null;
    /// <summary>
    /// Every priced way needs its own prefix, because its keys are built from it; COMMERCIALPARCEL,
    /// for example, gives COMMERCIALPARCEL_FIRST, COMMERCIALPARCEL_NEXT and COMMERCIALPARCEL_PACK.
    /// </summary>
    public AukroPrefferedDeliveryWay CommercialParcel
    {
      get
      {
        if (_CommercialParcel == null) _CommercialParcel = new AukroPrefferedDeliveryWay("COMMERCIALPARCEL", PredefinedSettingSubSection);
        return _CommercialParcel;
      }
    }
    private AukroPrefferedDeliveryWay _CommercialParcel = null;
    public AukroPrefferedDeliveryWay AukroPoint
    {
      get
      {
        if (_AukroPoint == null) _AukroPoint = new AukroPrefferedDeliveryWay("AUKROPOINT", PredefinedSettingSubSection);
        return _AukroPoint;
      }
    }
    private AukroPrefferedDeliveryWay _AukroPoint = null;
    public AukroPrefferedDeliveryWay AukroPointCash
    {
      get
      {
        if (_AukroPointCash == null) _AukroPointCash = new AukroPrefferedDeliveryWay("AUKROPOINTCASH", PredefinedSettingSubSection);
        return _AukroPointCash;
      }
    }
    private AukroPrefferedDeliveryWay _AukroPointCash = null;
    public AukroPrefferedDeliveryWay CourierService
    {
      get
      {
        if (_CourierService == null) _CourierService = new AukroPrefferedDeliveryWay("COURIER", PredefinedSettingSubSection);
        return _CourierService;
      }
    }
    private AukroPrefferedDeliveryWay _CourierService = null;
    public AukroPrefferedDeliveryWay CourierCashService
    {
      get
      {
        if (_CourierCashService == null) _CourierCashService = new AukroPrefferedDeliveryWay("CASHCOURIER", PredefinedSettingSubSection);
        return _CourierCashService;
      }
    }
    private AukroPrefferedDeliveryWay _CourierCashService = null;
    public AukroPrefferedDeliveryWay EMS
    {
      get
      {
        if (_EMS == null) _EMS = new AukroPrefferedDeliveryWay("EMS", PredefinedSettingSubSection);
        return _EMS;
      }
    }
    private AukroPrefferedDeliveryWay _EMS = null;
    public AukroPrefferedDeliveryWay GeneralLetter
    {
      get
      {
        if (_GeneralLetter == null) _GeneralLetter = new AukroPrefferedDeliveryWay("GENERALLETTER", PredefinedSettingSubSection);
        return _GeneralLetter;
      }
    }
    private AukroPrefferedDeliveryWay _GeneralLetter = null;
    public AukroPrefferedDeliveryWay GeneralParcel
    {
      get
      {
        if (_GeneralParcel == null) _GeneralParcel = new AukroPrefferedDeliveryWay("GENERALPARCEL", PredefinedSettingSubSection);
        return _GeneralParcel;
      }
    }
    private AukroPrefferedDeliveryWay _GeneralParcel = null;
    public AukroPrefferedDeliveryWay RecommendedParcel
    {
      get
      {
        if (_RecommendedParcel == null) _RecommendedParcel = new AukroPrefferedDeliveryWay("RECOMMENDED", PredefinedSettingSubSection);
        return _RecommendedParcel;
      }
    }
    private AukroPrefferedDeliveryWay _RecommendedParcel = null;
    public AukroPrefferedDeliveryWay ShipmentAbroad
    {
      get
      {
        if (_ShipmentAbroad == null) _ShipmentAbroad = new AukroPrefferedDeliveryWay("ABROAD", PredefinedSettingSubSection);
        return _ShipmentAbroad;
      }
    }
    private AukroPrefferedDeliveryWay _ShipmentAbroad = null;
    public AukroPrefferedDeliveryWay ValuableLetter
    {
      get
      {
        if (_ValuableLetter == null) _ValuableLetter = new AukroPrefferedDeliveryWay("VALUABLELETTER", PredefinedSettingSubSection);
        return _ValuableLetter;
      }
    }
    private AukroPrefferedDeliveryWay _ValuableLetter = null;
    public AukroPrefferedDeliveryWay ValuableParcel
    {
      get
      {
        if (_ValuableParcel == null) _ValuableParcel = new AukroPrefferedDeliveryWay("VALUABLEPARCEL", PredefinedSettingSubSection);
        return _ValuableParcel;
      }
    }
    private AukroPrefferedDeliveryWay _ValuableParcel = null;
    public AukroPrefferedDeliveryWay PersonCollect
    {
      get
      {
        // PersonCollect and EmailPayment use bits 1 and 2 of the FREEPAYMENTS mask; a new free way
        // needs another unused power of two.
        if (_PersonCollect == null) _PersonCollect = new AukroPrefferedDeliveryWay(PredefinedSettingSubSection, 1);
        return _PersonCollect;
      }
    }
    private AukroPrefferedDeliveryWay _PersonCollect = null;
    public AukroPrefferedDeliveryWay EmailPayment
    {
      get
      {
        // Value 2 is the second bit, so with PersonCollect and EmailPayment both marked free the
        // FREEPAYMENTS mask holds 3.
        if (_EmailPayment == null) _EmailPayment = new AukroPrefferedDeliveryWay(PredefinedSettingSubSection, 2);
        return _EmailPayment;
      }
    }
    private AukroPrefferedDeliveryWay _EmailPayment = null;

    /// <summary>
    /// Returns true when no non-deleted auction with status 0 has a product whose datServerUpdating
    /// is null, and false as soon as one is found.
    /// </summary>
    public Boolean CheckProductsForPreparingAuctions()
    {
      // ISObject is joined twice: the unaliased join supplies the auction's deleted flag, and
      // pisobject supplies the product's datServerUpdating.
      String SQL =
      @"SELECT TOP 1 intIDAuction FROM 
                            [Aukro_Auction]
                            INNER JOIN [ISObject]
                            ON [Aukro_Auction].[intIDISObject] = [ISObject].[intIDISObject]
                            INNER JOIN [Product]
                            ON
                            [Product].[intIDProduct] = [Aukro_Auction].[intIDProduct]
                            INNER JOIN [ISObject] as pisobject
                            ON [product].[intIDISObject] = pisobject.[intIDISObject]
                            WHERE 
	                        [ISObject].[bitIsDeleted] = 0
	                        and pisobject.[datServerUpdating] is null
	                        and intStatus = 0";
      // TOP 1 stops at the first such auction, and only the presence of a row matters, not the
      // returned id.
      Object Result = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, SQL);

      return (Result == null || Result == DBNull.Value);
    }

    /// <summary>
    /// Base attributes are saved first, then categories and settings, each only if loaded, so
    /// untouched parts are not written.
    /// </summary>
    protected override void SaveAttrs(Boolean CheckVersion)
    {
      base.SaveAttrs(CheckVersion);
      // Only Categories among the child collections is saved here, and only after it has been
      // accessed.
      if (_Categories != null) _Categories.SaveCollection(CheckVersion);
      // SettingSection is non-null only after PredefinedSettingSubSection has been read and found
      // the section, so settings never touched through this instance are not saved.
      if (SettingSection != null) ((BaseBusinessObject)SettingSection).Save(CheckVersion);
    }
  }

  //*******
}
