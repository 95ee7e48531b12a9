/*
 * Each web method packs its arguments into an object array, hands it to Invoke under the SOAP
 * operation name, and casts the first element of the reply. The methods keep no state of their
 * own, so they can be called in any order. The parcel calls send the username and API key as
 * arguments on every call.
 */
namespace BalikobotSetting.cz.fennomex {
    using System.Web.Services.Protocols;
    
    // The rest of the generated proxy of the shop's webadmin.asmx: the web methods the module calls (the shop's login,
    // a carrier's service types and manipulation units through the shop's parcel service) and the address check of
    // the generated constructor.
    public partial class WebAdmin {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Login", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Login(string username, string password) {
            // The array order must match the parameter order, because Invoke maps the values to
            // the request's elements by position.
            object[] results = this.Invoke("Login", new object[] {
                        username,
                        password});
            // The reply holds the single return value, and the cast assumes it came back as a
            // bool.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/PARCEL_GetServiceTypesForCarrier", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CarrierServiceType[] PARCEL_GetServiceTypesForCarrier(string parcelServiceCode, string carrierCode, string username, string apiKey) {
            object[] results = this.Invoke("PARCEL_GetServiceTypesForCarrier", new object[] {
                        parcelServiceCode,
                        carrierCode,
                        username,
                        apiKey});
            return ((CarrierServiceType[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/PARCEL_GetManipulationUnits", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ManipulationUnit[] PARCEL_GetManipulationUnits(string parcelServiceCode, string carrierCode, string service, string username, string apiKey) {
            // service goes third, between carrierCode and username; swapping two string arguments
            // still compiles but sends the wrong values.
            object[] results = this.Invoke("PARCEL_GetManipulationUnits", new object[] {
                        parcelServiceCode,
                        carrierCode,
                        service,
                        username,
                        apiKey});
            return ((ManipulationUnit[])(results[0]));
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            // Null or empty counts as not local and returns before the Uri is built, which would
            // throw on them.
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            // A relative or malformed non-empty string throws UriFormatException here.
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
