using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.Designer.Modules.Mailing.NewsService
{
    /// <summary>
    /// Client of the shop's newsletter service (newsservice.asmx, SOAP) with the exchange account of the shop: the
    /// addresses registered for the newsletter without a customer account (GetXml) and cancelling one (DeleteEmail).
    /// The caller sets Url from the shop's ShopInfo.
    /// </summary>
    [WebServiceBinding(Name = "NewsServiceSoap", Namespace = NewsService.ServiceNamespace)]
    public class NewsService : SoapHttpClientProtocol
    {
        public const string ServiceNamespace = "http://www.inshop.cz/";

        [SoapDocumentMethod(ServiceNamespace + "GetXml", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public NewsResult GetXml(string user, string password)
        {
            return (NewsResult)Invoke("GetXml", new object[] { user, password })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "DeleteEmail", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public NewsResult DeleteEmail(string user, string password, string email)
        {
            return (NewsResult)Invoke("DeleteEmail", new object[] { user, password, email })[0];
        }
    }
}
