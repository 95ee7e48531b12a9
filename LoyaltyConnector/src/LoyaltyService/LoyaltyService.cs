/*
 * SOAP client proxy on SoapHttpClientProtocol. Each method invokes the web operation of the same
 * name, sends its arguments in order as document/literal wrapped parameters, and casts the first
 * returned value. Account calls send no session of their own, so Login must succeed first on a
 * proxy whose CookieContainer holds the session.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace LoyaltyConnector.LoyaltyService
{
    /// <summary>
    /// Client of the shop's loyalty service (LoyaltyService.asmx, SOAP) for the customers' points accounts: login (the
    /// session is kept in the cookie container the caller gives), suspending and resuming an account, a deposit of
    /// points and setting the points to a value. The caller sets Url from the shop's ShopInfo.
    /// </summary>
    [WebServiceBinding(Name = "LoyaltyServiceSoap", Namespace = LoyaltyService.ServiceNamespace)]
    public class LoyaltyService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Used both as the prefix of each SOAPAction and as the request and response namespace, so
        /// every attribute below must keep it unchanged.
        /// </summary>
        public const string ServiceNamespace = "http://www.inshop.cz/";

        /// <summary>
        /// The name passed to Invoke must match the C# method's name, because Invoke uses it to
        /// find the method's SOAP metadata.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "Login", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public LoyaltyRequestResult Login(string user, string password)
        {
            // Invoke returns the return value first, followed by any out parameters, so element 0
            // is the service's result.
            return (LoyaltyRequestResult)Invoke("Login", new object[] { user, password })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "SuspendAccount", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public LoyaltyRequestResult SuspendAccount(string uniqueID, string remark)
        {
            // Suspend and resume return the plain LoyaltyRequestResult, while the points calls
            // return LoyaltyAccountRequestResult.
            return (LoyaltyRequestResult)Invoke("SuspendAccount", new object[] { uniqueID, remark })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "ResumeAccount", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public LoyaltyRequestResult ResumeAccount(string uniqueID, string remark)
        {
            return (LoyaltyRequestResult)Invoke("ResumeAccount", new object[] { uniqueID, remark })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "makeDeposit", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public LoyaltyAccountRequestResult makeDeposit(string uniqueID, double value, string remark)
        {
            // The points value is sent as a double; PointsDialog passes its decimal field
            // converted, so 12.50 goes out as 12.5.
            return (LoyaltyAccountRequestResult)Invoke("makeDeposit", new object[] { uniqueID, value, remark })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "setAccountPointsValues", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public LoyaltyAccountRequestResult setAccountPointsValues(string uniqueID, double value, string remark)
        {
            return (LoyaltyAccountRequestResult)Invoke("setAccountPointsValues", new object[] { uniqueID, value, remark })[0];
        }
    }
}
