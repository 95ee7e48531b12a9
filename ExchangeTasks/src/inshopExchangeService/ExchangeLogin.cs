using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks.inshopExchangeService
{
    /// <summary>
    /// Klient webove sluzby vymeny dat obchodu (exchange.asmx, SOAP) pro ulohy planovace. Adresu (Url)
    /// nastavuje volajici z ShopInfo obchodu.
    /// </summary>
    [WebServiceBinding(Name = "ExchangeLoginSoap", Namespace = ExchangeLogin.ServiceNamespace)]
    public class ExchangeLogin : SoapHttpClientProtocol
    {
        public const string ServiceNamespace = "http://www.inshop.cz/";

        /// <summary>
        /// Necha obchod znovu vytvorit feed dostupnosti zbozi.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "ForceGenerateAvailabilityFeed", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RequestResult ForceGenerateAvailabilityFeed()
        {
            object[] results = this.Invoke("ForceGenerateAvailabilityFeed", new object[0]);
            return (RequestResult)results[0];
        }
    }

    /// <summary>
    /// Vysledek volani sluzby: uspech, jinak druh a text chyby.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = ExchangeLogin.ServiceNamespace)]
    public class RequestResult
    {
        public bool Result;

        public string ErrorType;

        public string Error;
    }
}
