using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.Designer.Modules.AboutBox.cz.inshop.www
{
    /// <summary>
    /// Klient web sluzby aktualizaci produktu (SOAP): najde nejlepsi soubor aktualizace pro aplikaci a jeji verzi.
    /// Adresu sluzby urcuje klic appSettings "Quaretix.InShop.Designer.Modules.AboutBox.cz.inshop.www.ProductsUpdatingService"
    /// v konfiguraci programu; bez nej plati adresa na tomto pocitaci (stubs/ProductsUpdatingService).
    /// </summary>
    [WebServiceBinding(Name = "ProductsUpdatingServiceSoap", Namespace = ProductsUpdatingService.ServiceNamespace)]
    public class ProductsUpdatingService : SoapHttpClientProtocol
    {
        public const string ServiceNamespace = "http://www.inshop.cz/";

        public ProductsUpdatingService()
        {
            string urlSetting = ConfigurationManager.AppSettings["Quaretix.InShop.Designer.Modules.AboutBox.cz.inshop.www.ProductsUpdatingService"];
            if (urlSetting != null)
                this.Url = urlSetting;
            else
                this.Url = "http://127.0.0.1:8093/ProductsUpdatingService.asmx";
        }

        /// <summary>
        /// Soubor aktualizace na novejsi verzi nez version v danem kanalu (napr. "public"); null, neni-li novejsi.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "GetBestUpdatingFile", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public FileObject GetBestUpdatingFile(string applicationName, string version, string channel)
        {
            object[] results = this.Invoke("GetBestUpdatingFile", new object[] { applicationName, version, channel });
            return (FileObject)results[0];
        }
    }
}
