/*
 * Test module loaded into the site by the order events test; it implements the orders event
 * contract and reports each event it receives. Its identity members return fixed values, it
 * accepts registration as both action and event processor, and it supports no actions. Each orders
 * event goes to Received, which returns a successful result labelled with this type's full name
 * and carrying the event name and order key in ResultData. OnRecalculatePreOrder returns a result
 * with only that label, without setting Result or any data.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Events;

namespace TestOrderListener
{
	/// <summary>
	/// Listens to the orders events: each answers with the event's name and the key of the order it was given.
	/// </summary>
	public class OrderListenerModule : IInShopModule, IOrdersEventProcessor
	{
		public string GetModuleName() { return "TestOrderListener"; }
		public string GetModuleDescription() { return "Orders events of the tests"; }
		public string GetAuthor() { return "tests"; }
		public string GetCompany() { return "tests"; }
		public string GetCopyright() { return "tests"; }
		public int GetMajorVersion() { return 1; }
		public int GetMinorVersion() { return 0; }
		public string GetActivationKey() { return string.Empty; }

		/// <summary>
		/// Accepts registration yet lists no actions or page identifiers, and ProcessAction returns
		/// an empty result.
		/// </summary>
		public bool RegisterActionProcessor() { return true; }
		public bool Initialize(InShopModuleInfrastructure infrastructure) { return true; }
		public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters) { return new InShopModuleActionProcessorResult(); }
		public List<InShopModuleActionInfo> GetSupportedActions() { return new List<InShopModuleActionInfo>(); }
		public List<InshopModulePageIdentifierInfo> GetSupportedPageIdentifiers() { return new List<InshopModulePageIdentifierInfo>(); }
		public string GetDescription() { return "Orders listener"; }
		public bool IsEnabled() { return true; }
		/// <summary>
		/// Returning true asks the shop to register this module's event processors.
		/// </summary>
		public bool RegisterEventProcessor() { return true; }

		/// <summary>
		/// Casts args.Order to Order to read IDOrder, so it expects the shop's Order type in the
		/// event arguments.
		/// </summary>
		private static InShopModuleEventProcessorResult Received(string eventName, OrdersEventArgs args)
		{
			// The full type name labels this processor's answer; the events test expects it before
			// the reported data.
			InShopModuleEventProcessorResult result = new InShopModuleEventProcessorResult(typeof(OrderListenerModule).FullName);
			result.Result = true;
			result.ResultData["event"] = eventName;
			result.ResultData["order"] = ((Order)args.Order).IDOrder;
			return result;
		}

		public InShopModuleEventProcessorResult AfterSendMail_ChangeState(object Sender, OrdersEventArgs EventArgs) { return Received("AfterSendMail_ChangeState", EventArgs); }
		public InShopModuleEventProcessorResult AfterChangeStateOrder(object Sender, OrdersEventArgs EventArgs) { return Received("AfterChangeStateOrder", EventArgs); }
		public InShopModuleEventProcessorResult AfterSubmitOrder(object Sender, OrdersEventArgs EventArgs) { return Received("AfterSubmitOrder", EventArgs); }
		public InShopModuleEventProcessorResult AfterSubmitOrder_SendMail(object Sender, OrdersEventArgs EventArgs) { return Received("AfterSubmitOrder_SendMail", EventArgs); }
		public InShopModuleEventProcessorResult AfterCancelOrderRequest(object Sender, OrdersEventArgs EventArgs) { return Received("AfterCancelOrderRequest", EventArgs); }
		/// <summary>
		/// Answers without setting Result or any data, unlike the orders events.
		/// </summary>
		public InShopModuleEventProcessorResult OnRecalculatePreOrder(object Sender, PreOrdersEventArgs EventArgs) { return new InShopModuleEventProcessorResult(typeof(OrderListenerModule).FullName); }
	}
}
