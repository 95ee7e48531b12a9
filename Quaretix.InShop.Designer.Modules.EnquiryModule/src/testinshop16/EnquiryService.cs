namespace Quaretix.InShop.Designer.Modules.EnquiryModule.testinshop16 {
    using System.Web.Services.Protocols;

    /// <summary>
    /// Client proxy of the shop's enquiryservice.asmx: the vote counts of a poll and their reset, on the shop server's
    /// login (the ServerUser and ServerPassword of the shop connection). The module sets the address of the selected
    /// shop (ShopInfo.getWebServiceUrl) before each call.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EnquiryServiceSoap", Namespace="http://www.inshop.cz/")]
    public partial class EnquiryService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public EnquiryService() {
            this.Url = "http://127.0.0.1/inshop/webservices/enquiryservice.asmx";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.inshop.cz/GetEnquiryResult", RequestNamespace="http://www.inshop.cz/", ResponseNamespace="http://www.inshop.cz/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EnquiryResult GetEnquiryResult(string user, string password, string uniqueID) {
            object[] results = this.Invoke("GetEnquiryResult", new object[] { user, password, uniqueID });
            return ((EnquiryResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.inshop.cz/ResetCount", RequestNamespace="http://www.inshop.cz/", ResponseNamespace="http://www.inshop.cz/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EnquirySimpleResult ResetCount(string user, string password, string uniqueID) {
            object[] results = this.Invoke("ResetCount", new object[] { user, password, uniqueID });
            return ((EnquirySimpleResult)(results[0]));
        }
    }
}
