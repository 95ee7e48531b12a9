using System.Net;
using System.ServiceModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary.MailServices
{
    /// <summary>
    /// Vysledek volani sluzby obchodu.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = MailServiceSoapClient.ServiceNamespace)]
    public class RequestResult
    {
        public bool Result { get; set; }

        public string ErrorType { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// Klient sluzby odesilani posty obchodu (MailService.asmx, SOAP document/literal). Vznika jako klient sluzby WCF
    /// z vazby a adresy (HTTPS podle adresy; relace v cookies); vola ji klient webovych sluzeb ASMX, ktery odpovedi
    /// sluzeb obchodu cte i pod Monem.
    /// </summary>
    [WebServiceBinding(Name = "MailServiceSoap", Namespace = ServiceNamespace)]
    public class MailServiceSoapClient : SoapHttpClientProtocol
    {
        public const string ServiceNamespace = "http://www.inshop.cz/";

        public MailServiceSoapClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
        {
            Url = remoteAddress.Uri.ToString();
            CookieContainer = new CookieContainer();
        }

        [SoapDocumentMethod(ServiceNamespace + "SendMail", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RequestResult SendMail(string user, string password, string sender, string recipient, string subject, string body, bool isHtml)
        {
            return (RequestResult)Invoke("SendMail", new object[] { user, password, sender, recipient, subject, body, isHtml })[0];
        }
    }
}
