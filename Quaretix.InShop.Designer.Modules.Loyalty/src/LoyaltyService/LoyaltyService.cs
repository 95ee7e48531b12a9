using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService
{
	/// <summary>
	/// Client of the shop's loyalty web service (LoyaltyService.asmx, SOAP): login, the points accounts of customers
	/// and the points transactions of orders. The caller sets Url (ShopInfo.getWebServiceUrl) and a CookieContainer,
	/// which keeps the session of Login for the later calls.
	/// </summary>
	[WebServiceBinding(Name = "LoyaltyServiceSoap", Namespace = LoyaltyService.ServiceNamespace)]
	public class LoyaltyService : SoapHttpClientProtocol
	{
		public const string ServiceNamespace = "http://www.inshop.cz/";

		private object[] call(string method, params object[] parameters)
		{
			return Invoke(method, parameters);
		}

		[SoapDocumentMethod(ServiceNamespace + "Login", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
			Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public RequestResult Login(string user, string password)
		{
			return (RequestResult)call("Login", user, password)[0];
		}

		/// <summary>
		/// Points account of the customer with the account's UniqueID: sum, state and the transactions the filter lets
		/// through.
		/// </summary>
		[SoapDocumentMethod(ServiceNamespace + "getAccountSummary", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
			Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public LoyaltyAccountRequestResult getAccountSummary(string uniqueID, LoyaltyTransactionFilterSetting filter)
		{
			return (LoyaltyAccountRequestResult)call("getAccountSummary", uniqueID, filter)[0];
		}

		/// <summary>
		/// Points transactions of the order with the given UniqueID.
		/// </summary>
		[SoapDocumentMethod(ServiceNamespace + "getOrderSummary2", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
			Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public LoyaltyOrderRequestResult getOrderSummary2(string orderUniqueID)
		{
			return (LoyaltyOrderRequestResult)call("getOrderSummary2", orderUniqueID)[0];
		}

		/// <summary>
		/// Cancels the points transactions of the order; answers its transactions afterwards.
		/// </summary>
		[SoapDocumentMethod(ServiceNamespace + "cancelPointsToOrder", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
			Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public LoyaltyOrderRequestResult cancelPointsToOrder(string orderUniqueID)
		{
			return (LoyaltyOrderRequestResult)call("cancelPointsToOrder", orderUniqueID)[0];
		}

		/// <summary>
		/// Commits the prepared points transactions of the order to the customer's account; answers its transactions
		/// afterwards.
		/// </summary>
		[SoapDocumentMethod(ServiceNamespace + "commitPointsToOrder", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
			Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public LoyaltyOrderRequestResult commitPointsToOrder(string orderUniqueID)
		{
			return (LoyaltyOrderRequestResult)call("commitPointsToOrder", orderUniqueID)[0];
		}

		/// <summary>
		/// Adds value points (negative takes them) to the account with a remark.
		/// </summary>
		[SoapDocumentMethod(ServiceNamespace + "makeDeposit", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
			Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public LoyaltyAccountRequestResult makeDeposit(string uniqueID, double value, string remark, string orderUniqueID, LoyaltyTransactionFilterSetting filter)
		{
			return (LoyaltyAccountRequestResult)call("makeDeposit", uniqueID, value, remark, orderUniqueID, filter)[0];
		}

		/// <summary>
		/// Sets the account's points to value (a transaction of the difference), with cancelWaiting the prepared
		/// transactions are cancelled first.
		/// </summary>
		[SoapDocumentMethod(ServiceNamespace + "setAccountPointsValues", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
			Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public LoyaltyAccountRequestResult setAccountPointsValues(string uniqueID, double value, string remark, bool cancelWaiting, LoyaltyTransactionFilterSetting filter)
		{
			return (LoyaltyAccountRequestResult)call("setAccountPointsValues", uniqueID, value, remark, cancelWaiting, filter)[0];
		}

		[SoapDocumentMethod(ServiceNamespace + "SuspendAccount", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
			Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public LoyaltyRequestResult SuspendAccount(string uniqueID, string remark)
		{
			return (LoyaltyRequestResult)call("SuspendAccount", uniqueID, remark)[0];
		}

		[SoapDocumentMethod(ServiceNamespace + "ResumeAccount", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
			Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public LoyaltyRequestResult ResumeAccount(string uniqueID, string remark)
		{
			return (LoyaltyRequestResult)call("ResumeAccount", uniqueID, remark)[0];
		}

		/// <summary>
		/// Creates the points account of the customer with the account's UniqueID.
		/// </summary>
		[SoapDocumentMethod(ServiceNamespace + "CreateAccount", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
			Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public LoyaltyRequestResult CreateAccount(string uniqueID)
		{
			return (LoyaltyRequestResult)call("CreateAccount", uniqueID)[0];
		}
	}
}
