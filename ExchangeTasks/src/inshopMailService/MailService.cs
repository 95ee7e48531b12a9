using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks.inshopMailService
{
    /// <summary>
    /// Klient postovni webove sluzby obchodu (MailService.asmx, SOAP) pro ulohy planovace: odesle e-mail za
    /// prihlaseny obchod. Adresu (Url) nastavuje volajici z ShopInfo obchodu.
    /// </summary>
    [WebServiceBinding(Name = "MailServiceSoap", Namespace = MailService.ServiceNamespace)]
    public class MailService : SoapHttpClientProtocol
    {
        public const string ServiceNamespace = "http://www.inshop.cz/";

        [SoapDocumentMethod(ServiceNamespace + "SendMail", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RequestResult SendMail(string user, string password, string sender, string recipient, string subject, string body, bool isHtml)
        {
            object[] results = this.Invoke("SendMail", new object[] { user, password, sender, recipient, subject, body, isHtml });
            return (RequestResult)results[0];
        }
    }

    /// <summary>
    /// Vysledek volani postovni sluzby: uspech, jinak druh a text chyby.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = MailService.ServiceNamespace)]
    public class RequestResult
    {
        public bool Result;

        public string ErrorType;

        public string Error;
    }
}
