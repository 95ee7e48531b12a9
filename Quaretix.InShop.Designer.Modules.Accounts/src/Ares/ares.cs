using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.Designer.Modules.Ares
{
    /// <summary>
    /// Client of the shop's company-registry service (Ares.asmx, SOAP): the shop server looks the company up
    /// in the Czech register ARES by its company ID (ICO). The caller sets Url from the shop's ShopInfo.
    /// </summary>
    [WebServiceBinding(Name = "aresSoap", Namespace = ares.ServiceNamespace)]
    public class ares : SoapHttpClientProtocol
    {
        public const string ServiceNamespace = "http://www.inshop.cz/";

        [SoapDocumentMethod(ServiceNamespace + "GetARESData", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public FirmDetail GetARESData(string ico)
        {
            object[] results = this.Invoke("GetARESData", new object[] { ico });
            return (FirmDetail)results[0];
        }
    }
}
