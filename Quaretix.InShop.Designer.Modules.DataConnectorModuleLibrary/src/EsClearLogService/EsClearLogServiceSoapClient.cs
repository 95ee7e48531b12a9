using System.ServiceModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary.EsClearLogService
{
    /// <summary>
    /// Vysledek volani sluzby obchodu (Message: pocet smazanych slozek).
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = EsClearLogServiceSoapClient.ServiceNamespace)]
    public class RequestResult
    {
        public bool Result { get; set; }

        public string ErrorType { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// Klient sluzby obchodu, ktera uklizi slozky logu konektoru na FTP obchodu (EsClearLogService.asmx, SOAP
    /// document/literal): ze slozek cesty ponecha keepCount nejnovejsich. Vznika jako klient sluzby WCF z vazby a
    /// adresy; vola ji klient webovych sluzeb ASMX, ktery odpovedi sluzeb obchodu cte i pod Monem.
    /// </summary>
    [WebServiceBinding(Name = "EsClearLogServiceSoap", Namespace = ServiceNamespace)]
    public class EsClearLogServiceSoapClient : SoapHttpClientProtocol
    {
        public const string ServiceNamespace = "http://www.inshop.cz/";

        public EsClearLogServiceSoapClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
        {
            Url = remoteAddress.Uri.ToString();
        }

        [SoapDocumentMethod(ServiceNamespace + "ClearDirectory", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RequestResult ClearDirectory(string path, string user, string password, int keepCount)
        {
            return (RequestResult)Invoke("ClearDirectory", new object[] { path, user, password, keepCount })[0];
        }
    }
}
