/*
 * Models one auction listing as a business object. Fixed columns such as ids, status, quantities,
 * prices and dates sit in an AuctionAttributes record that is read through checked getters.
 * Listing fields such as title, prices, location, payment and delivery live as strings in a lazily
 * created AuctionPropertyCollectionForAuction, keyed by the AUCTIONPARAM_ ids. Many parameter
 * getters fall back to the linked AuctionProvider's preferred value when nothing is stored and
 * write that value back, so a read can change what SaveAttrs later persists. PrefillValues fills
 * new auctions from the product, then the provider, then category defaults, and CloneItem copies
 * parameters into a fresh auction while resetting its run-time state.
 */
using System;
using System.Xml.Serialization;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Db;

namespace Quaretix.InShop.Modules.Aukro
{
	 /// <summary>
	 /// Status 0 marks an auction that PrefillValues and CloneItem have reset and that
	 /// SignedAsDeleted lets the base class delete.
	 /// </summary>
	 public class Auction : ISObjectBase, IAuctionEditedItem
	 {
		  #region Constants
		  /// <summary>
		  /// These are the field ids for the single-value listing parameters. Each getter and
		  /// setter below passes one of them to AuctionParameters, and FIDToString maps exactly
		  /// this block back to names. The ids are not contiguous: POSTCODE is 32 while BILLING is
		  /// 12, so one id cannot be derived from another.
		  /// </summary>
		  public const int AUCTIONPARAM_TITLE = 1;
		  public const int AUCTIONPARAM_CATEGORY = 2;
		  public const int AUCTIONPARAM_BEGINDATE = 3;
		  public const int AUCTIONPARAM_DURATION = 4;
		  public const int AUCTIONPARAM_AMMOUNT = 5;
		  public const int AUCTIONPARAM_STARTPRICE = 6;
		  public const int AUCTIONPARAM_RESERVEDPRICE = 7;
		  public const int AUCTIONPARAM_BUYNOW = 8;
		  public const int AUCTIONPARAM_COUNTRY = 9;
		  public const int AUCTIONPARAM_REGION = 10;
		  public const int AUCTIONPARAM_CITY = 11;
		  public const int AUCTIONPARAM_POSTCODE = 32;
		  public const int AUCTIONPARAM_BILLING = 12;
		  public const int AUCTIONPARAM_EXTRADELIVERY = 13;
		  public const int AUCTIONPARAM_PAYWAY = 14;
		  public const int AUCTIONPARAM_PICTURE1 = 16;
		  public const int AUCTIONPARAM_DELIVERYINFO = 27;
		  public const int AUCTIONPARAM_MEASUREMENTUNIT = 28;
		  public const int AUCTIONPARAM_SALESTYPE = 29;
		  public const int AUCTIONPARAM_FREEPAYMENTS = 35;
		  public const int AUCTIONPARAM_EXTRASERVICES = 15;
		  public const int AUCTIONPARAM_BANKACCOUNT_1 = 33;
		  public const int AUCTIONPARAM_BANKACCOUNT_2 = 34;
		  public const int AUCTIONPARAM_DESCRIPTION = 24;

		  /// <summary>
		  /// Each delivery way has three ids: FIRST, NEXT (FIRST plus 100) and COUNT (FIRST plus
		  /// 200). For example, the general parcel uses 36, 136 and 236. Every group shown follows
		  /// this spacing, and the properties below hand only the FIRST id to AukroDeliveryWay.
		  /// </summary>
		  public const int AUCTIONPARAM_GENERALPARCEL_FIRST = 36;
		  public const int AUCTIONPARAM_GENERALPARCEL_NEXT = 136;
		  public const int AUCTIONPARAM_GENERALPARCEL_COUNT = 236;
		  public const int AUCTIONPARAM_COMMERCIALPARCEL_FIRST = 37;
		  public const int AUCTIONPARAM_COMMERCIALPARCEL_NEXT = 137;
		  public const int AUCTIONPARAM_COMMERCIALPARCEL_COUNT = 237;
		  public const int AUCTIONPARAM_VALUABLEPARCEL_FIRST = 38;
		  public const int AUCTIONPARAM_VALUABLEPARCEL_NEXT = 138;
		  public const int AUCTIONPARAM_VALUABLEPARCEL_COUNT = 238;
		  public const int AUCTIONPARAM_EMS_FIRST = 39;
		  public const int AUCTIONPARAM_EMS_NEXT = 139;
		  public const int AUCTIONPARAM_EMS_COUNT = 239;
		  public const int AUCTIONPARAM_GENERALLETTER_FIRST = 40;
		  public const int AUCTIONPARAM_GENERALLETTER_NEXT = 140;
		  public const int AUCTIONPARAM_GENERALLETTER_COUNT = 240;
		  public const int AUCTIONPARAM_VALUABLELETTER_FIRST = 41;
		  public const int AUCTIONPARAM_VALUABLELETTER_NEXT = 141;
		  public const int AUCTIONPARAM_VALUABLELETTER_COUNT = 241;
		  public const int AUCTIONPARAM_RECOMMENDEDLETTER_FIRST = 42;
		  public const int AUCTIONPARAM_RECOMMENDEDLETTER_NEXT = 142;
		  public const int AUCTIONPARAM_RECOMMENDEDLETTER_COUNT = 242;
		  public const int AUCTIONPARAM_COURIER_FIRST = 44;
		  public const int AUCTIONPARAM_COURIER_NEXT = 144;
		  public const int AUCTIONPARAM_COURIER_COUNT = 244;
		  public const int AUCTIONPARAM_SHIPMENTABROAD_FIRST = 46;
		  public const int AUCTIONPARAM_SHIPMENTABROAD_NEXT = 146;
		  public const int AUCTIONPARAM_SHIPMENTABROAD_COUNT = 246;
		  public const int AUCTIONPARAM_CASHONDELIVERY_FIRST = 43;
		  public const int AUCTIONPARAM_CASHONDELIVERY_NEXT = 143;
		  public const int AUCTIONPARAM_CASHONDELIVERY_COUNT = 243;
		  public const int AUCTIONPARAM_COURIERCASHONDELIVERY_FIRST = 45;
		  public const int AUCTIONPARAM_COURIERCASHONDELIVERY_NEXT = 145;
		  public const int AUCTIONPARAM_COURIERCASHONDELIVERY_COUNT = 245;
		  public const int AUCTIONPARAM_AUKROPOINT_FIRST = 47;
		  public const int AUCTIONPARAM_AUKROPOINT_NEXT = 147;
		  public const int AUCTIONPARAM_AUKROPOINT_COUNT = 247;
      public const int AUCTIONPARAM_AUKROPOINTCASH_FIRST = 48;
      public const int AUCTIONPARAM_AUKROPOINTCASH_NEXT = 148;
      public const int AUCTIONPARAM_AUKROPOINTCASH_COUNT = 248;

      /// <summary>
      /// These values equal the literal 1 and 2 that PersonCollect and EmailPayment pass to
      /// AukroDeliveryWay. Numerically they overlap the TITLE and CATEGORY ids, so they are values,
      /// not field ids.
      /// </summary>
      public const int AUCTIONPARAM_VALUE_PERSON = 1;
		  public const int AUCTIONPARAM_VALUE_EMAIL = 2;

		  #endregion
		  /// <summary>
		  /// Returns the constant name for a single-value field id; for example, 32 gives
		  /// "AUCTIONPARAM_POSTCODE". Any id outside that block falls through the switch and yields
		  /// string.Empty, never null. This includes every delivery-way id such as 36 and any
		  /// unknown number.
		  /// </summary>
		  public static string FIDToString(int fid)
		  {
				string result = string.Empty;
				switch (fid)
				{
					 case AUCTIONPARAM_TITLE:
						  result = "AUCTIONPARAM_TITLE";
						  break;
					 case AUCTIONPARAM_CATEGORY:
						  result = "AUCTIONPARAM_CATEGORY";
						  break;
					 case AUCTIONPARAM_BEGINDATE:
						  result = "AUCTIONPARAM_BEGINDATE";
						  break;
					 case AUCTIONPARAM_DURATION:
						  result = "AUCTIONPARAM_DURATION";
						  break;
					 case AUCTIONPARAM_AMMOUNT:
						  result = "AUCTIONPARAM_AMMOUNT";
						  break;
					 case AUCTIONPARAM_STARTPRICE:
						  result = "AUCTIONPARAM_STARTPRICE";
						  break;
					 case AUCTIONPARAM_RESERVEDPRICE:
						  result = "AUCTIONPARAM_RESERVEDPRICE";
						  break;
					 case AUCTIONPARAM_BUYNOW:
						  result = "AUCTIONPARAM_BUYNOW";
						  break;
					 case AUCTIONPARAM_COUNTRY:
						  result = "AUCTIONPARAM_COUNTRY";
						  break;
					 case AUCTIONPARAM_REGION:
						  result = "AUCTIONPARAM_REGION";
						  break;
					 case AUCTIONPARAM_CITY:
						  result = "AUCTIONPARAM_CITY";
						  break;
					 case AUCTIONPARAM_POSTCODE:
						  result = "AUCTIONPARAM_POSTCODE";
						  break;
					 case AUCTIONPARAM_BILLING:
						  result = "AUCTIONPARAM_BILLING";
						  break;
					 case AUCTIONPARAM_EXTRADELIVERY:
						  result = "AUCTIONPARAM_EXTRADELIVERY";
						  break;
					 case AUCTIONPARAM_PAYWAY:
						  result = "AUCTIONPARAM_PAYWAY";
						  break;
					 case AUCTIONPARAM_PICTURE1:
						  result = "AUCTIONPARAM_PICTURE1";
						  break;
					 case AUCTIONPARAM_DELIVERYINFO:
						  result = "AUCTIONPARAM_DELIVERYINFO";
						  break;
					 case AUCTIONPARAM_MEASUREMENTUNIT:
						  result = "AUCTIONPARAM_MEASUREMENTUNIT";
						  break;
					 case AUCTIONPARAM_SALESTYPE:
						  result = "AUCTIONPARAM_SALESTYPE";
						  break;
					 case AUCTIONPARAM_FREEPAYMENTS:
						  result = "AUCTIONPARAM_FREEPAYMENTS";
						  break;
					 case AUCTIONPARAM_EXTRASERVICES:
						  result = "AUCTIONPARAM_EXTRASERVICES";
						  break;
					 case AUCTIONPARAM_BANKACCOUNT_1:
						  result = "AUCTIONPARAM_BANKACCOUNT_1";
						  break;
					 case AUCTIONPARAM_BANKACCOUNT_2:
						  result = "AUCTIONPARAM_BANKACCOUNT_2";
						  break;
					 case AUCTIONPARAM_DESCRIPTION:
						  result = "AUCTIONPARAM_DESCRIPTION";
						  break;
				}
				return result;
		  }

		  #region Attributes

		  /// <summary>
		  /// Hands the typed attribute record to the base class. CreateAttributes replaces the
		  /// record only when it is null, so the one made by the field initializer is normally
		  /// kept.
		  /// </summary>
		  protected override BaseAttributes Attributes
		  {
				get
				{
					 return this._Attributes;
				}

		  }
		  protected override void CreateAttributes()
		  {
				if (_Attributes == null)
					 this._Attributes = new AuctionAttributes();
		  }

		  /// <summary>
		  /// Each attribute getter calls CheckAttributes with its own name before reading. Each
		  /// setter passes a ref to the field into SetAttrribute and assigns the return value back
		  /// to that same field.
		  /// </summary>
		  public int IDAuction
		  {
				get { CheckAttributes("IDAuction"); return _Attributes.IDAuction; }
				set { _Attributes.IDAuction = SetAttrribute(ref _Attributes.IDAuction, value); }
		  }

		  /// <summary>
		  /// There is no public setter here. IDProduct changes only through the Product setter,
		  /// which passes a ref to this field into SetProperty.
		  /// </summary>
		  public int IDProduct
		  {
				get { CheckAttributes("IDProduct"); return _Attributes.IDProduct; }
		  }

		  /// <summary>
		  /// This id is a long, unlike the other ids. CloneItem resets it to int.MinValue, which
		  /// widens to long.
		  /// </summary>
		  public long IDProviderAuction
		  {
				get { CheckAttributes("IDProviderAuction"); return _Attributes.IDProviderAuction; }
				set { _Attributes.IDProviderAuction = SetAttrribute(ref _Attributes.IDProviderAuction, value); }
		  }

		  public int IDAuctionCategory
		  {
				get { CheckAttributes("IDAuctionCategory"); return _Attributes.IDAuctionCategory; }
				set { _Attributes.IDAuctionCategory = SetAttrribute(ref _Attributes.IDAuctionCategory, value); }
		  }

		  public int Status
		  {
				get { CheckAttributes("Status"); return _Attributes.Status; }
				set { _Attributes.Status = SetAttrribute(ref _Attributes.Status, value); }
		  }

		  public int QuantityAct
		  {
				get { CheckAttributes("QuantityAct"); return _Attributes.QuantityAct; }
				set { _Attributes.QuantityAct = SetAttrribute(ref _Attributes.QuantityAct, value); }
		  }

		  public int QuantityStart
		  {
				get { CheckAttributes("QuantityStart"); return _Attributes.QuantityStart; }
				set { _Attributes.QuantityStart = SetAttrribute(ref _Attributes.QuantityStart, value); }
		  }

		  public double PriceAct
		  {
				get { CheckAttributes("PriceAct"); return _Attributes.PriceAct; }
				set { _Attributes.PriceAct = SetAttrribute(ref _Attributes.PriceAct, value); }
		  }

		  public double PriceStart
		  {
				get { CheckAttributes("PriceStart"); return _Attributes.PriceStart; }
				set { _Attributes.PriceStart = SetAttrribute(ref _Attributes.PriceStart, value); }
		  }

		  public double PriceBuyNow
		  {
				get { CheckAttributes("PriceBuyNow"); return _Attributes.PriceBuyNow; }
				set { _Attributes.PriceBuyNow = SetAttrribute(ref _Attributes.PriceBuyNow, value); }
		  }

		  public DateTime Begin
		  {
				get { CheckAttributes("Begin"); return _Attributes.Begin; }
				set { _Attributes.Begin = SetAttrribute(ref _Attributes.Begin, value); }
		  }

		  public DateTime End
		  {
				get { CheckAttributes("End"); return _Attributes.End; }
				set { _Attributes.End = SetAttrribute(ref _Attributes.End, value); }
		  }

		  /// <summary>
		  /// This is read-only here. The Provider setter writes it through a ref into the attribute
		  /// record.
		  /// </summary>
		  public int IDProvider
		  {
				get { CheckAttributes("IDProvider"); return _Attributes.IDProvider; }
		  }
		  #endregion

		  #region Properties
		  /// <summary>
		  /// This is the backing record for every attribute property above. It is created here and
		  /// recreated by CreateAttributes if it ever becomes null.
		  /// </summary>
		  private AuctionAttributes _Attributes = new AuctionAttributes();
		  /// <summary>
		  /// These cache related objects. The Provider, AuctionCategory and Product getters refill
		  /// them through base.GetPropertyValue, passing the cached object and the matching id
		  /// attribute.
		  /// </summary>
		  private AuctionProvider _Provider = null;
		  private AuctionPropertyCollectionForAuction _AuctionParameters = null;
		  private AuctionCategory _AuctionCategory = null;
		  public Product _Product = null;
		  private System.Drawing.Image _Picture = null;


		  public AuctionProvider Provider
		  {
				get
				{
					 // Every read assigns the looked-up provider back into the cache, so the next
					 // read hands that cached object to GetPropertyValue together with IDProvider.
					 return _Provider = (AuctionProvider)base.GetPropertyValue("Provider", _Provider, IDProvider);
				}
				internal set
				{
					 // A null provider stores int.MinValue as IDProvider, and a non-null one
					 // stores its own IDProvider. Both go through the ref into the attribute
					 // record.
					 _Provider = (AuctionProvider)base.SetProperty(_Provider, value, ref _Attributes.IDProvider, value != null ? value.IDProvider : int.MinValue);
				}
		  }

		  [ExchangeAttrs(true, "Auction")]
		  public AuctionPropertyCollectionForAuction AuctionParameters
		  {
				get
				{
					 // The collection is created on first use with this auction as its owner. The
					 // parameter-backed properties, SaveAttrs and CloneItem all share this one
					 // instance, and SaveAttrs skips saving it if it was never created.
					 if (_AuctionParameters == null)
						  _AuctionParameters = new AuctionPropertyCollectionForAuction(_BusinessCore, "AuctionParameres", this);
					 return _AuctionParameters;
				}
		  }

		  public AuctionCategory AuctionCategory
		  {
				get
				{
					 return _AuctionCategory = (AuctionCategory)base.GetPropertyValue("AuctionCategory", _AuctionCategory, IDAuctionCategory);
				}
				internal set
				{
					 // After the id is set, a non-null category writes its IDCategory_Aukro into
					 // the CATEGORY parameter, which keeps CategoryParam in step. Assigning null
					 // sets the id to int.MinValue but leaves CategoryParam as it was.
					 _AuctionCategory = (AuctionCategory)base.SetProperty(_AuctionCategory, value, ref _Attributes.IDAuctionCategory, value != null ? value.IDAuctionCategory : int.MinValue);
					 if (this._AuctionCategory != null)
						  this.CategoryParam = this._AuctionCategory.IDCategory_Aukro.ToString();
				}
		  }

		  public Product Product
		  {
				get
				{
					 // Any failure while loading the product is swallowed: the cache is cleared
					 // and null is returned. Callers such as PrefillValues must therefore handle
					 // null, and the next read retries the lookup.
					 try
					 {
						  return _Product = (Product)base.GetPropertyValue("Product", _Product, IDProduct);
					 }
					 catch
					 {
						  _Product = null;
						  return null;
					 }
				}
				internal set
				{
					 _Product = (Product)base.SetProperty(_Product, value, ref _Attributes.IDProduct, value != null ? value.IDProduct : int.MinValue);
				}
		  }



		  public string Title
		  {
				get
				{
					 // Title and Description store the raw string, with no conversion and no
					 // provider fallback.
					 return AuctionParameters.GetPropertyValue(AUCTIONPARAM_TITLE);
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_TITLE, this, value);
				}
		  }

		  public string CategoryParam
		  {
				get
				{
					 // Besides its own setter, this parameter is rewritten whenever
					 // AuctionCategory is assigned a non-null category, including inside
					 // CloneItem.
					 return AuctionParameters.GetPropertyValue(AUCTIONPARAM_CATEGORY);
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_CATEGORY, this, value);
				}
		  }

		  public double BuyNowPrice
		  {
				get
				{
					 // An absent buy-now value reads as 0, so GetAuctionType treats the auction as
					 // having no buy-now price.
					 if (AuctionParameters.GetPropertyValue(AUCTIONPARAM_BUYNOW) == null)
						  return 0;
					 else
						  return (double)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_BUYNOW), typeof(double));
				}
				set
				{
					 // Numeric setters format the value with XmlFormatter, and the getters parse
					 // it back with ConvertValueFromString. Both sides are needed for the stored
					 // string to round-trip.
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_BUYNOW, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public double StartPrice
		  {
				get
				{
					 // Unlike BuyNowPrice, an absent start price reads as int.MinValue, which is
					 // -2147483648.0. This is still <= 0, so GetAuctionType treats it as no start
					 // price.
					 if (AuctionParameters.GetPropertyValue(AUCTIONPARAM_STARTPRICE) == null)
						  return int.MinValue;
					 else
						  return (double)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_STARTPRICE), typeof(double));
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_STARTPRICE, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public System.Drawing.Image Picture1
		  {
				get
				{
					 // AukroConnector turns the stored string back into an Image. The setter
					 // encodes through get50kStringImg with a limit argument of 50000.
					 return AukroConnector.getImageFromString( AuctionParameters.GetPropertyValue(AUCTIONPARAM_PICTURE1) );
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_PICTURE1, this, AukroConnector.get50kStringImg(value, 50000));
				}
		  }

		  public int StartAmmount
		  {
				get
				{
					 // There is no provider fallback here, unlike Duration, so the converted value
					 // is returned as it is.
					 return (int)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_AMMOUNT), typeof(int));
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_AMMOUNT, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public DateTime BeginDate
		  {
				get
				{
					 // There is no fallback here either. CloneItem overwrites this parameter with
					 // the current time.
					 return (DateTime)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_BEGINDATE), typeof(DateTime));
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_BEGINDATE, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public int Duration
		  {
				get
				{
					 // When the stored duration converts to int.MinValue, which the int getters
					 // treat as missing, the provider's PreferredDuration is used and written
					 // back. A plain read therefore adds a parameter that SaveAttrs will persist.
					 // This path needs a non-null Provider, or the dereference throws.
					 int result = (int)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_DURATION), typeof(int));
					 if (result == int.MinValue)
					 {
						  result = Provider.PreferredDuration;
						  AuctionParameters.SetPropertyValue(AUCTIONPARAM_DURATION, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(result));
					 }
					 return result;
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_DURATION, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public string DurationTime
		  {
				get
				{
					 // Maps the numeric duration to the description of the matching option on the
					 // parameter's attribute column. For example, a stored 7 returns the
					 // description of the option whose value is "7". It returns an empty string
					 // when the parameter or the option is missing. Reading Duration here may
					 // itself write the provider default.
					 AuctionProperty Prop = AuctionParameters.FindAuctionProperty(AUCTIONPARAM_DURATION);
					 if (Prop != null)
					 {
						  AttributeColumnOption option = Prop.AttributeColumn.Options.FindOptionByValue(Duration.ToString());
						  if (option != null)
								return option.Description;
					 }
					 return string.Empty;
				}
		  }

		  public int Payments
		  {
				get
				{
					 // This uses the same missing-value rule as Duration, with PreferredPayWay as
					 // the default that is stored back.
					 int result = (int)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_PAYWAY), typeof(int));
					 if (result == int.MinValue)
					 {
						  result = Provider.PreferredPayWay;
						  AuctionParameters.SetPropertyValue(AUCTIONPARAM_PAYWAY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(result));
					 }
					 return result;
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_PAYWAY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public int ExtraElections
		  {
				get
				{
					 // This is stored under the EXTRASERVICES id. It uses the same
					 // fallback-and-write-back rule with PreferredExtraElections.
					 int result = (int)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_EXTRASERVICES), typeof(int));
					 if (result == int.MinValue)
					 {
						  result = Provider.PreferredExtraElections;
						  AuctionParameters.SetPropertyValue(AUCTIONPARAM_EXTRASERVICES, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(result));
					 }
					 return result;
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_EXTRASERVICES, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public int FreePayments
		  {
				get
				{
					 int result = (int)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_FREEPAYMENTS), typeof(int));
					 if (result == int.MinValue)
					 {
						  result = Provider.PreferredPayWay;
						  AuctionParameters.SetPropertyValue(AUCTIONPARAM_FREEPAYMENTS, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(result));
					 }
					 return result;
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_FREEPAYMENTS, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }
		  public int ExtraPaymentConditions
		  {
				get
				{
					 // This is stored under the EXTRADELIVERY id, 13. When the value is missing,
					 // PreferredExtraPayConds is returned and written back.
					 int result = (int)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_EXTRADELIVERY), typeof(int));
					 if (result == int.MinValue)
					 {
						  result = Provider.PreferredExtraPayConds;
						  AuctionParameters.SetPropertyValue(AUCTIONPARAM_EXTRADELIVERY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(result));
					 }
					 return result;
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_EXTRADELIVERY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public int CountryIndex
		  {
				get
				{
					 // An int.MinValue reading is replaced by PreferredCountry and stored. The
					 // same holds for RegionIndex, MeasurementUnitIndex and Billing with their
					 // provider preferences.
					 int result = (int)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_COUNTRY), typeof(int));
					 if (result == int.MinValue)
					 {
						  result = Provider.PreferredCountry;
						  AuctionParameters.SetPropertyValue(AUCTIONPARAM_COUNTRY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(result));
					 }
					 return result;
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_COUNTRY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public int RegionIndex
		  {
				get
				{
					 int result = (int)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_REGION), typeof(int));
					 if (result == int.MinValue)
					 {
						  result = Provider.PreferredRegion;
						  AuctionParameters.SetPropertyValue(AUCTIONPARAM_REGION, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(result));
					 }
					 return result;
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_REGION, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public string City
		  {
				get
				{
					 // String parameters treat null and empty alike as missing: PreferredCity
					 // replaces them and is stored. Assigning an empty city is therefore undone by
					 // the next read whenever the provider has a city.
					 string result = (string)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_CITY), typeof(string));
					 if (string.IsNullOrEmpty(result))
					 {
						  result = Provider.PreferredCity;
						  AuctionParameters.SetPropertyValue(AUCTIONPARAM_CITY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(result));
					 }
					 return result;
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_CITY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public string BankAccount1
		  {
				get
				{
					 // The same empty-means-missing rule applies to both bank accounts, PostCode
					 // and DeliveryInfo, each with its own provider preference.
					 string result = (string)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_BANKACCOUNT_1), typeof(string));
					 if (string.IsNullOrEmpty(result))
					 {
						  result = Provider.PreferredBankAccount1;
						  AuctionParameters.SetPropertyValue(AUCTIONPARAM_BANKACCOUNT_1, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(result));
					 }
					 return result;
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_BANKACCOUNT_1, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public string PostCode
		  {
				get
				{
					 string result = (string)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_POSTCODE), typeof(string));
					 if (string.IsNullOrEmpty(result))
					 {
						  result = Provider.PreferredPostCode;
						  AuctionParameters.SetPropertyValue(AUCTIONPARAM_POSTCODE, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(result));
					 }
					 return result;
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_POSTCODE, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public string BankAccount2
		  {
				get
				{
					 string result = (string)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_BANKACCOUNT_2), typeof(string));
					 if (string.IsNullOrEmpty(result))
					 {
						  result = Provider.PreferredBankAccount2;
						  AuctionParameters.SetPropertyValue(AUCTIONPARAM_BANKACCOUNT_2, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(result));
					 }
					 return result;
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_BANKACCOUNT_2, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public string DeliveryInfo
		  {
				get
				{
					 string result = (string)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_DELIVERYINFO), typeof(string));
					 if (string.IsNullOrEmpty(result))
					 {
						  result = Provider.PreferredDeliveryInfo;
						  AuctionParameters.SetPropertyValue(AUCTIONPARAM_DELIVERYINFO, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(result));
					 }
					 return result;
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_DELIVERYINFO, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public int MeasurementUnitIndex
		  {
				get
				{
					 int result = (int)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_MEASUREMENTUNIT), typeof(int));
					 if (result == int.MinValue)
					 {
						  result = Provider.PreferredMeasurementUnit;
						  AuctionParameters.SetPropertyValue(AUCTIONPARAM_MEASUREMENTUNIT, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(result));
					 }
					 return result;
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_MEASUREMENTUNIT, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public int Billing
		  {
				get
				{
					 int result = (int)StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_BILLING), typeof(int));
					 if (result == int.MinValue)
					 {
						  result = Provider.PreferredBilling;
						  AuctionParameters.SetPropertyValue(AUCTIONPARAM_BILLING, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(result));
					 }
					 return result;
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_BILLING, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value));
				}
		  }

		  public string Description
		  {
				get
				{
					 return AuctionParameters.GetPropertyValue(AUCTIONPARAM_DESCRIPTION);
				}
				set
				{
					 AuctionParameters.SetPropertyValue(AUCTIONPARAM_DESCRIPTION, this, value);
				}
		  }

		  #endregion

		  #region Constructors

		  /// <summary>
		  /// Loads an existing auction by external id through the base class, passing the same 7002
		  /// value as the other creating constructors.
		  /// </summary>
		  public Auction(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
				: base(7002, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
		  {
		  }

		  public Auction(BusinessCore inBusinessCore, int PrimaryKey)
				: base(inBusinessCore, PrimaryKey)
		  {
		  }

		  public Auction(BusinessCore inBusinessCore, ObjectData Data, string Property)
				: base(inBusinessCore, Data, Property)
		  {
		  }

		  /// <summary>
		  /// This constructor does not chain to a 7002 base constructor. It sets the business core
		  /// itself, then loads the row that matches the provider id and the provider's own auction
		  /// id, and throws if the read fails.
		  /// </summary>
		  public Auction(BusinessCore inBusinessCore, int ProviderID, long IDProviderAuction)
		  {
				_BusinessCore = inBusinessCore;
				LoadByProvider(ProviderID, IDProviderAuction);
		  }

		  /// <summary>
		  /// Provider is assigned right after the base constructor, so IDProvider is set before any
		  /// fallback getter needs it. CloneItem relies on this to give a copy the same provider.
		  /// </summary>
		  internal Auction(BusinessCore inBusinessCore, AuctionProvider provider)
				: base(7002, inBusinessCore)
		  {
				Provider = provider;
		  }

		  public Auction(BusinessCore inBusinessCore)
				: base(7002, inBusinessCore)
		  {
		  }

		  protected void LoadByProvider(int IDProvider, long IDProviderAuction)
		  {
				// Runs the READBYPROVIDER procedure with both ids as SQL parameters. On
				// RESULT_STATE.OK, the procedure's mapped tables are applied to the result; the
				// data prefix and primary key are then taken from it, and the data is cached. Any
				// other state is turned into an exception by GetExceptionByResult, using the
				// module's last exception.
				BaseData data = base.AssignDataToMicroCore();
				BaseModule module = _BusinessCore.MicroCore.Bases.BaseModule;
				Quaretix.InShop.BusinessLayer.BusinessConfig.SimpleProcedure procedure = this.GetProcedure("READBYPROVIDER");
				SqlParameter[] parameters = new SqlParameter[2];
				parameters[0] = new SqlParameter("@intIDProvider", IDProvider);
				parameters[1] = new SqlParameter("@intIDProviderAuction", IDProviderAuction);
				RESULT_STATE state = module.ReadObjectByParams(ref data, procedure.SqlName, parameters);
				if (state == RESULT_STATE.OK)
				{
					 _BusinessCore.DebugToDB("ReadAccountByUserName status=finished");
					 data.Data.Tables = procedure.MappedTables;
					 _Prefix = BaseBusinessObject.GetDataPrefix(data);
					 _BusinessCore.DebugToDB("GetDataPrefix completed");
					 base.SetPrimaryKey(data.Data);
					 _BusinessCore.DebugToDB("SetPrimaryKey completed");
					 _BusinessCore.DebugToDB("SavePrimaryKeyForUserNameToCache completed");
					 this.SaveDataToCache(data.Data);
					 _BusinessCore.DebugToDB("SaveDataToCache completed");
				}
				else
					 throw _BusinessCore.GetExceptionByResult(state, module.LastException);
		  }

		  #endregion

		  #region ISObjectBase Members

		  public override bool SignedAsDeleted(bool ForceDelete)
		  {
				// Only an auction with Status 0, as set by PrefillValues and CloneItem, reaches
				// the base deletion. Any other status returns false without calling the base.
				if (Status == 0)
					 return base.SignedAsDeleted(ForceDelete);
				else
					 return false;
		  }

		  protected override void SaveAttrs(bool CheckVersion)
		  {
				// The attribute record is saved first, then the parameter collection with the same
				// version-check flag. The collection is skipped when AuctionParameters was never
				// accessed, because it was then never created.
				base.SaveAttrs(CheckVersion);
				if (_AuctionParameters != null)
					 _AuctionParameters.SaveCollection(CheckVersion);
		  }

		  public AuctionProvider.AUCTIONTYPEENUM GetAuctionType()
		  {
				// The type is chosen from the prices. With no positive start or buy-now price, the
				// provider's PreferredAuctionType wins, which needs a non-null Provider. Any
				// positive start price gives STANDARD even if a buy-now price is set, and
				// otherwise the result is BUYNOW. For example, an unset start price with buy-now
				// 250 gives BUYNOW, while start 100 with buy-now 250 gives STANDARD.
				if (StartPrice <= 0 && BuyNowPrice <= 0)
					 return Provider.PreferredAuctionType;
				else if (StartPrice > 0)
					 return AuctionProvider.AUCTIONTYPEENUM.STANDARD;
				else
					 return AuctionProvider.AUCTIONTYPEENUM.BUYNOW;
		  }

		  public override void PrefillValues()
		  {
				// This runs only for an object in the New save state, so loaded auctions keep
				// their stored values.
				if (_SaveState == EnumSaveState.New)
				{
					 this.Status = 0;
					 if (Product != null)
					 {
						  this.Title = Product.AuctionTitle;
						  this.Description = Product.AuctionDescription;
						  this.BuyNowPrice = Product.AuctionPrice;
						  // The store amount, cast to int, is used when it is positive; a zero or
						  // negative stock gives a start amount of 1.
						  if (Product.AmountInStore > 0)
								this.StartAmmount = (int)Product.AmountInStore;
						  else
								this.StartAmmount = 1;
						  // A non-empty picture path is loaded from disk with Image.FromFile,
						  // which throws if the file cannot be read. An empty path stores null
						  // through the Picture1 setter.
						  this.Picture1 = string.IsNullOrEmpty(Product.AuctionPicture) ? null : System.Drawing.Image.FromFile(Product.AuctionPicture);
					 }
					 // Provider values are applied after the product's, and category defaults
					 // after both. A default for the same field id therefore overwrites any
					 // earlier value.
					 if (Provider != null)
					 {
						  PrefillValuesFromProvider(Provider);
					 }

					 if (this.AuctionCategory != null)
					 {
						  for (int i = 0; i < this.AuctionCategory.AllAttributes.Count; i++)
						  {
								Quaretix.InShop.Modules.Aukro.AttributeColumn col = this.AuctionCategory.AllAttributes[i];
								// Only attributes with a non-empty DefaultValue are written, keyed
								// by their AuctionFID.
								if (!string.IsNullOrEmpty(col.DefaultValue))
								{
									 SetPropertyValue(col.AuctionFID, col.DefaultValue);
								}

						  }
					 }
				}
		  }

		  #endregion

		  #region IAuctionEditedItem Members

		  /// <summary>
		  /// Every provider preference is written explicitly through the setters, so the values are
		  /// stored even where the getters' fallback would have produced the same result. Each
		  /// delivery way is then created lazily and copies the provider's matching predefined
		  /// settings.
		  /// </summary>
		  public void PrefillValuesFromProvider(AuctionProvider provider)
		  {

				this.BankAccount1 = provider.PreferredBankAccount1;
				this.BankAccount2 = provider.PreferredBankAccount2;
				this.City = provider.PreferredCity;
				this.CountryIndex = provider.PreferredCountry;
				this.DeliveryInfo = provider.PreferredDeliveryInfo;
				this.Duration = provider.PreferredDuration;
				this.ExtraElections = provider.PreferredExtraElections;
				this.ExtraPaymentConditions = provider.PreferredExtraPayConds;
				this.MeasurementUnitIndex = provider.PreferredMeasurementUnit;
				this.PostCode = provider.PreferredPostCode;
				this.Payments = provider.PreferredPayWay;
				this.RegionIndex = provider.PreferredRegion;
				this.Billing = provider.PreferredBilling;
				this.CashOnDelivery.CopyFromPreddefined(provider.CashOnDelivery);
				this.CourierCashService.CopyFromPreddefined(provider.CourierCashService);
				this.CourierService.CopyFromPreddefined(provider.CourierService);
				this.EmailPayment.CopyFromPreddefined(provider.EmailPayment);
				this.EMS.CopyFromPreddefined(provider.EMS);
				this.GeneralLetter.CopyFromPreddefined(provider.GeneralLetter);
				this.GeneralParcel.CopyFromPreddefined(provider.GeneralParcel);
				this.PersonCollect.CopyFromPreddefined(provider.PersonCollect);
				this.RecommendedParcel.CopyFromPreddefined(provider.RecommendedParcel);
				this.ShipmentAbroad.CopyFromPreddefined(provider.ShipmentAbroad);
				this.ValuableLetter.CopyFromPreddefined(provider.ValuableLetter);
				this.ValuableParcel.CopyFromPreddefined(provider.ValuableParcel);
				this.CommercialParcel.CopyFromPreddefined(provider.CommercialParcel);
				this.AukroPoint.CopyFromPreddefined(provider.AukroPoint);
				this.AukroPointCash.CopyFromPreddefined(provider.AukroPointCash);

		  }
		  /// <summary>
		  /// True - verified, false - error, null - not yet verified
		  /// </summary>
		  public bool? IsVerified { get; set; }
		  public string VerifyMessage { get; set; }
		  public bool? IsCanceled { get; set; }
		  public string CancelMessage { get; set; }
		  /// <summary>
		  /// Zpusob platby dobirkou
		  /// </summary>
		  private AukroDeliveryWay _CashOnDelivery = null;
		  /// <summary>
		  /// Doprava AukroPoint
		  /// </summary>
		  private AukroDeliveryWay _AukroPoint = null;
		  /// <summary>
		  /// Doprava AukroPoint s platbou v hotovosti
		  /// </summary>
		  private AukroDeliveryWay _AukroPointCash = null;
		  /// <summary>
		  ///  Komercni balik
		  /// </summary>
		  private AukroDeliveryWay _CommercialParcel = null;
		  /// <summary>
		  ///  Kurýr
		  /// </summary>
		  private AukroDeliveryWay _CourierService = null;
		  /// <summary>
		  ///  Kurýr place na dobiku
		  /// </summary>
		  private AukroDeliveryWay _CourierCashService = null;
		  /// <summary>
		  /// EMS
		  /// </summary>
		  private AukroDeliveryWay _EMS = null;
		  /// <summary>
		  /// Obyčejný dopis
		  /// </summary>
		  private AukroDeliveryWay _GeneralLetter = null;
		  /// <summary>
		  /// Obyčejný balíček
		  /// </summary>
		  private AukroDeliveryWay _GeneralParcel = null;
		  /// <summary>
		  /// This is the backing field for RecommendedParcel, whose property builds it from the
		  /// RECOMMENDEDLETTER group id.
		  /// </summary>
		  private AukroDeliveryWay _RecommendedParcel = null;
		  /// <summary>
		  /// Zásilka do zahraničí
		  /// </summary>
		  private AukroDeliveryWay _ShipmentAbroad = null;
		  /// <summary>
		  /// Cenný dopis
		  /// </summary>
		  private AukroDeliveryWay _ValuableLetter = null;
		  /// <summary>
		  /// Cenný balík
		  /// </summary>
		  private AukroDeliveryWay _ValuableParcel = null;
		  /// <summary>
		  /// Osobní odběr
		  /// </summary>
		  private AukroDeliveryWay _PersonCollect = null;
		  /// <summary>
		  /// Zálohová platba
		  /// </summary>
		  private AukroDeliveryWay _EmailPayment = null;

		  /// <summary>
		  /// Each delivery-way property creates its AukroDeliveryWay on first access from the
		  /// group's FIRST id and this auction. Later reads return that same instance, so
		  /// PrefillValuesFromProvider and other callers share it.
		  /// </summary>
		  public AukroDeliveryWay CashOnDelivery
		  {
				get
				{
					 if (this._CashOnDelivery == null)
						  this._CashOnDelivery = new AukroDeliveryWay(AUCTIONPARAM_CASHONDELIVERY_FIRST, this);
					 return this._CashOnDelivery;
				}
		  }
		  public AukroDeliveryWay AukroPoint
		  {
				get
				{
					 if (this._AukroPoint == null)
						  this._AukroPoint = new AukroDeliveryWay(AUCTIONPARAM_AUKROPOINT_FIRST, this);
					 return this._AukroPoint;
				}
		  }
		  public AukroDeliveryWay AukroPointCash
		  {
				get
				{
					 if (this._AukroPointCash == null)
						  this._AukroPointCash = new AukroDeliveryWay(AUCTIONPARAM_AUKROPOINTCASH_FIRST, this);
					 return this._AukroPointCash;
				}
		  }
		  public AukroDeliveryWay CommercialParcel
		  {
				get
				{
					 if (this._CommercialParcel == null)
						  this._CommercialParcel = new AukroDeliveryWay(AUCTIONPARAM_COMMERCIALPARCEL_FIRST, this);
					 return this._CommercialParcel;
				}
		  }
		  public AukroDeliveryWay CourierService
		  {
				get
				{
					 if (this._CourierService == null)
						  this._CourierService = new AukroDeliveryWay(AUCTIONPARAM_COURIER_FIRST, this);
					 return this._CourierService;
				}
		  }
		  public AukroDeliveryWay CourierCashService
		  {
				get
				{
					 if (this._CourierCashService == null)
						  this._CourierCashService = new AukroDeliveryWay(AUCTIONPARAM_COURIERCASHONDELIVERY_FIRST, this);
					 return this._CourierCashService;
				}
		  }
		  public AukroDeliveryWay EMS
		  {
				get
				{
					 if (this._EMS == null)
						  this._EMS = new AukroDeliveryWay(AUCTIONPARAM_EMS_FIRST, this);
					 return this._EMS;
				}
		  }
		  public AukroDeliveryWay GeneralLetter
		  {
				get
				{
					 if (this._GeneralLetter == null)
						  this._GeneralLetter = new AukroDeliveryWay(AUCTIONPARAM_GENERALLETTER_FIRST, this);
					 return this._GeneralLetter;
				}
		  }
		  public AukroDeliveryWay GeneralParcel
		  {
				get
				{
					 if (this._GeneralParcel == null)
						  this._GeneralParcel = new AukroDeliveryWay(AUCTIONPARAM_GENERALPARCEL_FIRST, this);
					 return this._GeneralParcel;
				}
		  }
		  public AukroDeliveryWay RecommendedParcel
		  {
				get
				{
					 if (this._RecommendedParcel == null)
						  this._RecommendedParcel = new AukroDeliveryWay(AUCTIONPARAM_RECOMMENDEDLETTER_FIRST, this);
					 return this._RecommendedParcel;
				}
		  }
		  public AukroDeliveryWay ShipmentAbroad
		  {
				get
				{
					 if (this._ShipmentAbroad == null)
						  this._ShipmentAbroad = new AukroDeliveryWay(AUCTIONPARAM_SHIPMENTABROAD_FIRST, this);
					 return this._ShipmentAbroad;
				}
		  }
		  public AukroDeliveryWay ValuableLetter
		  {
				get
				{
					 if (this._ValuableLetter == null)
						  this._ValuableLetter = new AukroDeliveryWay(AUCTIONPARAM_VALUABLELETTER_FIRST, this);
					 return this._ValuableLetter;
				}
		  }
		  public AukroDeliveryWay ValuableParcel
		  {
				get
				{
					 if (this._ValuableParcel == null)
						  this._ValuableParcel = new AukroDeliveryWay(AUCTIONPARAM_VALUABLEPARCEL_FIRST, this);
					 return this._ValuableParcel;
				}
		  }
		  public AukroDeliveryWay PersonCollect
		  {
				get
				{
					 // PersonCollect and EmailPayment use the owner-and-value constructor with 1
					 // and 2 instead of a group id.
					 if (this._PersonCollect == null)
						  this._PersonCollect = new AukroDeliveryWay(this, 1);
					 return this._PersonCollect;
				}
		  }
		  public AukroDeliveryWay EmailPayment
		  {
				get
				{
					 if (this._EmailPayment == null)
						  this._EmailPayment = new AukroDeliveryWay(this, 2);
					 return this._EmailPayment;
				}
		  }


		  private ParentCollectionForAuction _ParentCategories = null;
		  /// <summary>
		  /// The collection is built once from the current AuctionCategory: the category-side
		  /// collection is read, and each entry is copied into a collection owned by this auction
		  /// and marked ManuallyFilled. The result is cached, so a later change of AuctionCategory
		  /// does not rebuild it.
		  /// </summary>
		  public ParentCollectionForAuction ParentCategories
		  {
				get
				{
					 if (this._ParentCategories == null)
					 {
						  ParentCollectionForAuctionCategory cats = new ParentCollectionForAuctionCategory(_BusinessCore, "ParentCategories", this.AuctionCategory);
						  this._ParentCategories = new ParentCollectionForAuction(_BusinessCore, "ParentCategories", this);
						  _ParentCategories.ManuallyFilled = true;
						  for (int i = 0; i < cats.Count; i++)
						  {
								_ParentCategories.Add(cats[i] as AuctionCategory);
						  }
					 }
					 return this._ParentCategories;
				}
		  }

		  public string CategoryPath
		  {
				get
				{
					 // Joins the parent category names with "|" in collection order; for example,
					 // parents named A, B and C give "A|B|C". With no parents it returns an empty
					 // string.
					 string res = string.Empty;
					 for (int i = 0; i < ParentCategories.Count; i++)
					 {
						  if (res != string.Empty)
								res += "|";
						  res += ((ParentCategories[i] as AuctionCategory).Name);
					 }
					 return res;
				}
		  }






		  /// <summary>
		  /// This reads by raw field id, and PrefillValues and CloneItem write through
		  /// SetPropertyValue. Both bypass the typed getters, so no provider fallback is applied.
		  /// </summary>
		  public string GetPropertyValue(int IDProviderAttribute)
		  {
				return AuctionParameters.GetPropertyValue(IDProviderAttribute);
		  }

		  public void SetPropertyValue(int IDProviderAttribute, string value)
		  {
				// Passes this auction as the owner, just as the typed setters do.
				AuctionParameters.SetPropertyValue(IDProviderAttribute, this, value);
		  }

		  #endregion

		  public Auction CloneItem()
		  {
				// The target is built with the internal provider constructor, so the copy shares
				// this auction's provider before the base copy runs.
				Auction result = new Auction(_BusinessCore, this.Provider);
				return CloneItem(result) as Auction;
		  }

		  public override BaseBusinessObject CloneItem(BaseBusinessObject bO)
		  {

				// Every stored parameter is copied by its provider attribute id before the
				// relations are set.
				Auction result = base.CloneItem(bO) as Auction;
				for (int i = 0; i < this.AuctionParameters.Count; i++)
				{
					 AuctionProperty prop = this.AuctionParameters[i];
					 result.SetPropertyValue(prop.IDProviderAttribute, prop.Value);
				}
				// Setting AuctionCategory also rewrites the CATEGORY parameter copied above, using
				// the category's IDCategory_Aukro.
				result.AuctionCategory = this.AuctionCategory;
				result.Product = this.Product;
				// Run-time state is reset rather than copied. Begin and End become
				// DateTime.MinValue and BeginDate becomes the current time. The provider auction
				// id, actual quantity and actual price become int.MinValue. Status becomes 0,
				// which keeps the clone deletable through SignedAsDeleted.
				result.Begin = DateTime.MinValue;
				result.BeginDate = DateTime.Now;
				result.IDProviderAuction = int.MinValue;
				result.End = DateTime.MinValue;
				result.QuantityAct = int.MinValue;
				result.PriceAct = int.MinValue;
				result.Status = 0;
				return result;
		  }
	 }
}
