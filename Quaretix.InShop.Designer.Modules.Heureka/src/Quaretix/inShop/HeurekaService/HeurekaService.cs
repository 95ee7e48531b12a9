namespace Heureka.Quaretix.inShop.HeurekaService {
    using System.Web.Services.Protocols;
    
    /// <summary>
    /// Client proxy of the shop's heurekaservice.asmx: the Heureka cart codebooks and the Heureka depots as the shop
    /// server reads them from Heureka, as JSON. The module sets the address of the selected shop before each call.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="HeurekaServiceSoap", Namespace="http://www.inshop.cz/")]
    public partial class HeurekaService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public HeurekaService() {
            this.Url = "http://127.0.0.1/inshop/webservices/heurekaservice.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.inshop.cz/LoadCodes", RequestNamespace="http://www.inshop.cz/", ResponseNamespace="http://www.inshop.cz/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public JsonResult LoadCodes() {
            object[] results = this.Invoke("LoadCodes", new object[0]);
            return ((JsonResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.inshop.cz/LoadDepots", RequestNamespace="http://www.inshop.cz/", ResponseNamespace="http://www.inshop.cz/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public JsonResult LoadDepots() {
            object[] results = this.Invoke("LoadDepots", new object[0]);
            return ((JsonResult)(results[0]));
        }
    }
}
