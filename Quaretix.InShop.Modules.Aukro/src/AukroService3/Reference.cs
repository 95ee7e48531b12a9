/*
 * Typed SOAP client for the relay service that stands between the shop and the auction portal,
 * plus the XML types its requests and replies use. Each public method passes its arguments, in
 * declared order, to the private Call helper. Call hands them to SoapHttpClientProtocol.Invoke and
 * returns the reply array, and the method casts element 0 to its result type. The
 * SoapDocumentMethod attribute on each method fixes the SOAP action, literal encoding and wrapped
 * parameters, all under ServiceNamespace. Portal lookups take a country code and web API key,
 * seller operations take a session string, and the order calls return RequestResult.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Quaretix.InShop.Modules.Aukro.AukroService3
{
    /// <summary>
    /// Klient relay sluzby aukci (AukroService3.asmx, SOAP): prihlaseni prodejce, ciselniky kategorii,
    /// atributu (polozek formulare) a zemi portalu, kontrola, vystaveni, aktualizace a zruseni aukce,
    /// prodane polozky, obchody a kontakty kupujicich a objednavky z nich. Adresu (Url) nastavuje
    /// AukroConnector.url.
    /// </summary>
    [WebServiceBinding(Name = "AukroService3Soap", Namespace = AukroService3.ServiceNamespace)]
    public class AukroService3 : SoapHttpClientProtocol
    {
        /// <summary>
        /// The binding, every SOAP action, the request and response namespaces and every XML type
        /// below all use this value, so changing it changes the whole wire contract at once.
        /// </summary>
        public const string ServiceNamespace = "http://www.inshop.cz/";

        /// <summary>
        /// Invoke looks up the calling method's SOAP metadata by this name, so each method must
        /// pass its own name exactly, including case, as getCategoryVersion does next to
        /// GetCategories. The returned array holds the return value at index 0, followed by any out
        /// parameters, and none are declared here.
        /// </summary>
        private object[] Call(string method, params object[] parameters)
        {
            return this.Invoke(method, parameters);
        }

        [SoapDocumentMethod(ServiceNamespace + "GetLogin", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetLogin(string userName, string userHashPassword, int countryCode, string webApiKey)
        {
            return (string)Call("GetLogin", userName, userHashPassword, countryCode, webApiKey)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "getCategoryVersion", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string getCategoryVersion(int sysVar, int countryCode, string webApiKey)
        {
            return (string)Call("getCategoryVersion", sysVar, countryCode, webApiKey)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "getAttributeVersion", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string getAttributeVersion(int sysVar, int countryCode, string webApiKey)
        {
            return (string)Call("getAttributeVersion", sysVar, countryCode, webApiKey)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetCategories", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CatInfoType[] GetCategories(int countryCode, string webApiKey)
        {
            return (CatInfoType[])Call("GetCategories", countryCode, webApiKey)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetAttributes", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public SellFormType[] GetAttributes(int countryCode, string webApiKey)
        {
            return (SellFormType[])Call("GetAttributes", countryCode, webApiKey)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetCountries", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CountryInfoType[] GetCountries(int countryCode, string webApiKey)
        {
            return (CountryInfoType[])Call("GetCountries", countryCode, webApiKey)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "checkAuction", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string checkAuction(string session, FieldsValue[] fields, int countryCode, string webApiKey, string externalID, int idNest)
        {
            return (string)Call("checkAuction", session, fields, countryCode, webApiKey, externalID, idNest)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "newAuction", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string newAuction(string session, FieldsValue[] fields, int countryCode, string webApiKey, string externalID, int idNest)
        {
            return (string)Call("newAuction", session, fields, countryCode, webApiKey, externalID, idNest)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "cancelAuction", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool cancelAuction(string session, long itemId)
        {
            return (bool)Call("cancelAuction", session, itemId)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "updateAuctionOnServer", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ItemInfoExt updateAuctionOnServer(string session, int countryCode, string webApiKey, string userName, string userHashPassword, string externalID, long itemId, int idNest)
        {
            return (ItemInfoExt)Call("updateAuctionOnServer", session, countryCode, webApiKey, userName, userHashPassword, externalID, itemId, idNest)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "getSoldItems", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public MyAccountStruct2[] getSoldItems(string session)
        {
            return (MyAccountStruct2[])Call("getSoldItems", session)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "getTranss", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public long[] getTranss(string session, long[] itemIds)
        {
            return (long[])Call("getTranss", session, itemIds)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "getShipments", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ShipmentDataStruct[] getShipments(int countryCode, string webApiKey)
        {
            return (ShipmentDataStruct[])Call("getShipments", countryCode, webApiKey)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "getOrders", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public PostBuyFormDataStruct[] getOrders(string session, long[] transIds, int countryCode, string webApiKey)
        {
            return (PostBuyFormDataStruct[])Call("getOrders", session, transIds, countryCode, webApiKey)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "getPostBuyData", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ItemPostBuyDataStruct[] getPostBuyData(string session, long[] itemIds)
        {
            return (ItemPostBuyDataStruct[])Call("getPostBuyData", session, itemIds)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "getBidList", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public BidListStruct2[] getBidList(string session, long itemId)
        {
            return (BidListStruct2[])Call("getBidList", session, itemId)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "getDeals", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DealsStruct[] getDeals(string session, long itemId, long buyerId)
        {
            return (DealsStruct[])Call("getDeals", session, itemId, buyerId)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "getContacts", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public MyContactList[] getContacts(string session, long[] itemIds)
        {
            return (MyContactList[])Call("getContacts", session, itemIds)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GenerateOrders", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RequestResult GenerateOrders(string providerExternalID, int idNest)
        {
            return (RequestResult)Call("GenerateOrders", providerExternalID, idNest)[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "ManualCreateOrder", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RequestResult ManualCreateOrder(CreateOrder order)
        {
            return (RequestResult)Call("ManualCreateOrder", order)[0];
        }
    }

    /// <summary>Kategorie portalu: id, jmeno, id rodice (0 = nejvyssi) a poradi.</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class CatInfoType
    {
        /// <summary>
        /// Public field names become the XML element names, so renaming one stops it from being
        /// filled from the reply; the same holds for every type below.
        /// </summary>
        public int catId;
        public string catName;
        public int catParent;
        public int catPosition;
    }

    /// <summary>
    /// Polozka formulare aukce (atribut): id, nazev, kategorie (0 = vsechny), typ pole, typ vysledku, povinnost (1),
    /// poradi, jednotka, hodnoty a popisy voleb (oddelene '|') a popis pole.
    /// </summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class SellFormType
    {
        public int sellFormId;
        public string sellFormTitle;
        public int sellFormCat;
        public int sellFormType;
        public int sellFormResType;
        public int sellFormOpt;
        public int sellFormPos;
        public string sellFormUnit;
        public string sellFormOptsValues;
        public string sellFormDesc;
        public string sellFormFieldDesc;
    }

    /// <summary>Zeme portalu.</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class CountryInfoType
    {
        public int countryId;
        public string countryName;
    }

    /// <summary>Hodnota polozky formulare aukce podle typu vysledku polozky fid.</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class FieldsValue
    {
        public int fid;
        public string fvalueString;
        public int fvalueInt;
        /// <summary>
        /// XmlSerializer writes fvalueInt only when this flag is true, so an int value set without
        /// the flag is not sent.
        /// </summary>
        [XmlIgnore]
        public bool fvalueIntSpecified;
        public float fvalueFloat;
        /// <summary>
        /// The same rule applies to fvalueFloat.
        /// </summary>
        [XmlIgnore]
        public bool fvalueFloatSpecified;
        /// <summary>
        /// Sent as base64 text; a null array writes no element at all.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] fvalueImage;
        public float fvalueDatetime;
        /// <summary>
        /// The same rule applies to fvalueDatetime, which is a float, not a DateTime.
        /// </summary>
        [XmlIgnore]
        public bool fvalueDatetimeSpecified;
        /// <summary>
        /// Has no Specified flag; like the other string fields, it is left out of the request when
        /// null.
        /// </summary>
        public string fvalueDate;
    }

    /// <summary>Stav aukce na portalu: zacatek a konec (sekundy od 1. 1. 1970 UTC), mnozstvi a ceny.</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class ItemInfoExt
    {
        /// <summary>
        /// itId is a long, matching the item ids the client methods take.
        /// </summary>
        public long itId;
        public long itStartingTime;
        public long itEndingTime;
        public int itQuantity;
        public int itStartingQuantity;
        /// <summary>
        /// Prices arrive as float, while the order types below use double.
        /// </summary>
        public float itStartingPrice;
        public float itBuyNowPrice;
        public float itPrice;
    }

    /// <summary>Prodana polozka prodejce.</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class MyAccountStruct2
    {
        public long itemId;
        public string itemTitle;
    }

    /// <summary>Zpusob dopravy portalu.</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class ShipmentDataStruct
    {
        public int shipmentId;
        public string shipmentName;
    }

    /// <summary>Formular po nakupu (objednavka kupujiciho).</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class PostBuyFormDataStruct
    {
        public long postBuyFormId;
        public int postBuyFormBuyerId;
    }

    /// <summary>Udaje po nakupu k polozce.</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class ItemPostBuyDataStruct
    {
        public long itemId;
    }

    /// <summary>Nabidka k polozce.</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class BidListStruct2
    {
        public int bidderId;
        public float bidPrice;
    }

    /// <summary>Obchod (prodej) polozky kupujicimu.</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class DealsStruct
    {
        /// <summary>
        /// dealId is a long here, while InputDeal carries a deal id as the string extIDDeals.
        /// </summary>
        public long dealId;
        public int dealBuyerId;
        public int dealQuantity;
    }

    /// <summary>Kontakt kupujiciho polozky.</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class MyContactList
    {
        public int contactUserId;
        public string contactNick;
        public string contactFirstName;
        public string contactLastName;
        public string contactStreet;
        public string contactPostcode;
        public string contactCity;
        public string contactPhone;
        public string contactEmail;
        public string contactRating;
    }

    /// <summary>Vysledek volani sluzby: uspech, jinak text chyby.</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class RequestResult
    {
        public bool Result;
        public string Error;
    }

    /// <summary>Objednavka vytvorena rucne z obchodu aukci.</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class CreateOrder
    {
        public string providerInExternalID;
        public InputDeal[] deals;
        public string DeliveryName;
        public string PaymentName;
        /// <summary>
        /// The three totals are sent as given; nothing here checks that they add up.
        /// </summary>
        public double SumPriceItemsWithVAT;
        public double SumPriceDeliveryWithVAT;
        public double SumPriceAndDeliverAndPaymentyWithVAT;
        /// <summary>
        /// Delivery and invoice addresses share the Adr type; a null address is left out of the
        /// request.
        /// </summary>
        public Adr AdrDelivery;
        public Adr AdrInvoice;
    }

    /// <summary>Obchod zahrnuty do objednavky: id obchodu, pocet kusu a jednotkova cena.</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class InputDeal
    {
        /// <summary>
        /// The deal id travels as a string, unlike the numeric dealId of DealsStruct.
        /// </summary>
        public string extIDDeals;
        public int countCommodity;
        public double unitPrice;
    }

    /// <summary>Adresa objednavky.</summary>
    [XmlType(Namespace = AukroService3.ServiceNamespace)]
    public class Adr
    {
        public string FirstName;
        public string Surname;
        public string Street;
        public string City;
        public string ZipCode;
        public string Email;
        public string Phone;
    }
}
