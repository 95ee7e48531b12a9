/*
 * Declares the pieces through which a shop module hooks into order, cart, login, exchange,
 * registration, password-reset and product-save events: a module descriptor, event-argument
 * classes, and processor interfaces. Each argument class derives from InshopEventArgs and holds
 * its payload mostly as untyped object, so handlers cast it themselves. Each processor interface
 * inherits IInshopEventProcessor and IInShopModuleActionProcessor, and each hook takes a sender
 * and an argument object and returns an InShopModuleEventProcessorResult. Numbered interface
 * versions form inheritance chains, so implementing a later version also means implementing every
 * earlier hook in its chain.
 */
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.BusinessLayer;
using System;
using System.Threading.Tasks;
using System.Linq.Expressions;
using System.Web.Security;

namespace Quaretix.InShop.Modules.Events
{
	#region Module definition

	/// <summary>
	/// The IInShopModule members are implemented explicitly, so they can be called only through an
	/// IInShopModule reference, not on an EventsModule variable; each returns a constant, for
	/// example version 1.0 from major 1 and minor 0.
	/// </summary>
	public class EventsModule : IInShopModule
	{
		#region IInShopModule members

		string IInShopModule.GetModuleName()
		{
			return "EventsModule";
		}

		string IInShopModule.GetModuleDescription()
		{
			return "Events definitions";
		}

		string IInShopModule.GetAuthor()
		{
			return "John Doe";
		}

		string IInShopModule.GetCompany()
		{
			return "Example Corp";
		}

		string IInShopModule.GetCopyright()
		{
			return "Example Corp";
		}

		int IInShopModule.GetMajorVersion()
		{
			return 1;
		}

		int IInShopModule.GetMinorVersion()
		{
			return 0;
		}

		string IInShopModule.GetActivationKey()
		{
			return "1234567890";
		}

		#endregion
	}

	#endregion

	#region EventArgs definitions

	/// <summary>
	/// Order is typed object and its setter does no checking, so a handler must cast it to the
	/// concrete type the raiser stored there.
	/// </summary>
	public class OrdersEventArgs : InshopEventArgs
	{
		private object _Order;
		public object Order { get { return this._Order; } set { _Order = value; } }
	}

	public class PreOrdersEventArgs : InshopEventArgs
	{
		private object _PreOrder;
		public object PreOrder { get { return this._PreOrder; } set { _PreOrder = value; } }
	}

	/// <summary>
	/// Inherits PreOrder and adds settable packing and postage prices, each with and without VAT,
	/// as doubles, together with a remark and a delivery method.
	/// </summary>
	public class PreOrdersPackingPostageEventArgs : PreOrdersEventArgs
	{
		public double PostagePrice { get; set; }

		public double PostagePriceWithVAT { get; set; }

		public double PackingPrice { get; set; }

		public double PackingPriceWithVAT { get; set; }

		public string Remark { get; set; }

		public bool IsChange { get; set; }

		public object DeliveryMethod { get; set; }
	}

	/// <summary>
	/// ReservationTransaction is carried next to the cart.
	/// </summary>
	public class CartEventArgs : InshopEventArgs
	{
		private object _Cart;
		public object Cart { get { return this._Cart; } set { _Cart = value; } }

		public IProductReservationTransaction ReservationTransaction { get; set; }
	}

	/// <summary>
	/// Because it derives from CartEventArgs, each cart-item hook sees the cart, its reservation
	/// transaction and the item together; OnCartCleared also takes this type.
	/// </summary>
	public class CartItemEventArgs : CartEventArgs
	{
		private object _CartItem;
		public object CartItem { get { return this._CartItem; } set { _CartItem = value; } }
	}

	public class LoginEventArgs : InshopEventArgs
	{
		private object _Account;
		public object Account { get { return this._Account; } set { _Account = value; } }
	}

	/// <summary>
	/// Has the same Account shape as LoginEventArgs but does not derive from it, so it cannot be
	/// passed where a LoginEventArgs is expected.
	/// </summary>
	public class RegisterEventArgs : InshopEventArgs
	{
		private object _Account;
		public object Account { get { return this._Account; } set { _Account = value; } }
	}

	/// <summary>
	/// ExchangeID is a public field rather than a property and stays null unless the raiser sets
	/// it.
	/// </summary>
	public class ExchangeEventArgs : InshopEventArgs
	{
		public string ExchangeID;
	}

	/// <summary>
	/// IDProduct is a public field and is 0 if never set.
	/// </summary>
	public class ProductEventArgs : InshopEventArgs
	{
		public int IDProduct;
	}

	/// <summary>
	/// Adds no members; as a LoginEventArgs it carries Account and can be passed to any hook that
	/// accepts LoginEventArgs.
	/// </summary>
	public class PasswordResetEventArgs : LoginEventArgs
	{
	}

	#endregion

	#region Processor definitions

	public interface ICancelOrdersEventProcessor : IInshopEventProcessor, IInShopModuleActionProcessor
	{
		InShopModuleEventProcessorResult AfterOrderCancelled(Object Sender, OrdersEventArgs EventArgs);
	}

	public interface ICartEventProcessor : IInshopEventProcessor, IInShopModuleActionProcessor
	{
		InShopModuleEventProcessorResult BeforeCartItemUpdate(Object Sender, CartItemEventArgs EventArgs);
		InShopModuleEventProcessorResult OnCartItemAdded(Object Sender, CartItemEventArgs EventArgs);
		InShopModuleEventProcessorResult OnCartItemRemoved(Object Sender, CartItemEventArgs EventArgs);
		InShopModuleEventProcessorResult OnCartItemUpdated(Object Sender, CartItemEventArgs EventArgs);
		InShopModuleEventProcessorResult OnCartCleared(Object Sender, CartItemEventArgs EventArgs);
		InShopModuleEventProcessorResult OnCartItemCalculated(Object Sender, CartItemEventArgs EventArgs);
	}

	public interface IExchangeEventProcessor : IInshopEventProcessor, IInShopModuleActionProcessor
	{
		InShopModuleEventProcessorResult AfterGenerateFriendlyUrl(Object Sender, ExchangeEventArgs EventArgs);
		InShopModuleEventProcessorResult AfterGeneratePriceOrdering(Object Sender, ExchangeEventArgs EventArgs);
		InShopModuleEventProcessorResult AfterGenerateInLevels(Object Sender, ExchangeEventArgs EventArgs);
	}

	/// <summary>
	/// Extends IExchangeEventProcessor, so an implementer must supply all six exchange hooks: the
	/// three declared in IExchangeEventProcessor plus the three declared here.
	/// </summary>
	public interface IExchangeEventProcessor2 : IExchangeEventProcessor
	{
		InShopModuleEventProcessorResult OnFinishServerImport(Object Sender, ExchangeEventArgs EventArgs);
		InShopModuleEventProcessorResult AfterClearCache(Object Sender, ExchangeEventArgs EventArgs);
		InShopModuleEventProcessorResult BeforeClearCache(Object Sender, ExchangeEventArgs EventArgs);
	}

	public interface ILoginEventProcessor : IInshopEventProcessor, IInShopModuleActionProcessor
	{
		InShopModuleEventProcessorResult BeforeLogin(Object Sender, LoginEventArgs EventArgs);
		InShopModuleEventProcessorResult AfterLogin(Object Sender, LoginEventArgs EventArgs);
		InShopModuleEventProcessorResult BeforeLogout(Object Sender, LoginEventArgs EventArgs);
		InShopModuleEventProcessorResult AfterLogout(Object Sender, LoginEventArgs EventArgs);
	}

	public interface IOrdersEventProcessor : IInshopEventProcessor, IInShopModuleActionProcessor
	{
		InShopModuleEventProcessorResult AfterSendMail_ChangeState(Object Sender, OrdersEventArgs EventArgs);
		InShopModuleEventProcessorResult AfterChangeStateOrder(Object Sender, OrdersEventArgs EventArgs);
		InShopModuleEventProcessorResult AfterSubmitOrder(Object Sender, OrdersEventArgs EventArgs);
		InShopModuleEventProcessorResult AfterSubmitOrder_SendMail(Object Sender, OrdersEventArgs EventArgs);
		InShopModuleEventProcessorResult AfterCancelOrderRequest(Object Sender, OrdersEventArgs EventArgs);
		InShopModuleEventProcessorResult OnRecalculatePreOrder(Object Sender, PreOrdersEventArgs EventArgs);
	}

	public interface IOrdersEventProcessor2 : IOrdersEventProcessor
	{
		InShopModuleEventProcessorResult BeforeSubmitOrder_SendMail(Object Sender, OrdersEventArgs EventArgs);
		InShopModuleEventProcessorResult OnRecalculateCart(Object Sender, CartEventArgs EventArgs);
	}

	public interface IOrdersEventProcessor3 : IOrdersEventProcessor2
	{
		InShopModuleEventProcessorResult BeforeSubmitOrder(Object Sender, OrdersEventArgs EventArgs);
	}

	/// <summary>
	/// End of the order chain: IOrdersEventProcessor has 6 hooks, version 2 adds 2, version 3 adds
	/// 1 and version 4 adds 2, so an implementer of version 4 must supply 11 hooks.
	/// </summary>
	public interface IOrdersEventProcessor4 : IOrdersEventProcessor3
	{
		InShopModuleEventProcessorResult BeforeSubmitPaymentChange(Object Sender, OrdersEventArgs EventArgs);
		InShopModuleEventProcessorResult AfterPaymentChanged(Object Sender, OrdersEventArgs EventArgs);
	}
	/// <summary>
	/// Unlike versions 2 to 4, this interface does not extend the earlier order interfaces, so a
	/// class can implement it alone with just BeforeSaveOrder.
	/// </summary>
	public interface IOrdersEventProcessor5 : IInshopEventProcessor, IInShopModuleActionProcessor
	{
		InShopModuleEventProcessorResult BeforeSaveOrder(object Sender, OrdersEventArgs EventArgs);
	}

	/// <summary>
	/// Also standalone; AfterPaymentAccepted does not come with the other order hooks.
	/// </summary>
	public interface IOrdersEventProcessor6 : IInshopEventProcessor, IInShopModuleActionProcessor
	{
		InShopModuleEventProcessorResult AfterPaymentAccepted(Object Sender, OrdersEventArgs EventArgs);
	}

	public interface IPackingPostageEventProcessor : IInshopEventProcessor, IInShopModuleActionProcessor
	{
		InShopModuleEventProcessorResult OnGetPackingPostage(Object Sender, PreOrdersPackingPostageEventArgs EventArgs);
	}

	public interface IPasswordResetEventProcessor : IInshopEventProcessor, IInShopModuleActionProcessor
	{
		InShopModuleEventProcessorResult BeforeProcessRequest(Object Sender, PasswordResetEventArgs EventArgs);

		InShopModuleEventProcessorResult BeforePasswordReset(Object Sender, PasswordResetEventArgs EventArgs);

		InShopModuleEventProcessorResult AfterPasswordReset(Object Sender, PasswordResetEventArgs EventArgs);
	}

	public interface IRegisterEventProcessor : IInshopEventProcessor, IInShopModuleActionProcessor
	{
		InShopModuleEventProcessorResult BeforeSaveAccount(Object Sender, RegisterEventArgs EventArgs);

		InShopModuleEventProcessorResult AfterSaveAccount(Object Sender, RegisterEventArgs EventArgs);
	}

	/// <summary>
	/// The only asynchronous hook in this file: it returns a Task of the result and receives a
	/// logger and an IAbortableAction in addition to the sender and the product id arguments.
	/// </summary>
	public interface ISaveProductAsyncEventProcessor : IInshopAsyncEventProcessor, IInshopEventProcessor, IInShopModuleActionProcessor
	{
		Task<InShopModuleEventProcessorResult> AfterSaveProduct(Object sender, ProductEventArgs EventArgs, ILogger logger, BusinessLayer.IAbortableAction abortable);
	}
	#endregion

}
