/*
 * Resolves background shop actions by name or type and runs each one, turning its outcome into an
 * AsyncActionResult. GetKnownAsyncAction turns an action name into an AsyncActionTypeEnum, and
 * getCallProcByActionType turns that enum into a handler delegate. Every handler defined here
 * opens its own ShopManager in a using block and hands the work to ProcessActionAsync,
 * ProcessEventAsync or a BusinessCore routine. It then copies the success flag, the error and the
 * message into a fresh AsyncActionResult. Failures are logged and returned as a result with Result
 * false, so callers of the delegate get a result object instead of an exception.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;

using System.Security.Cryptography;

using System.Web;

using System.Security.Cryptography.X509Certificates;

using DynSql;
using InShopModuleInterface;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Events;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exchanger.DataExchanger;
using Quaretix.InShop.Misc.SchedulerTasks;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.SharedUtils;
using Quaretix.InShop.Misc.CacheManager;

namespace Quaretix.InShop.ShopManager {
	public partial class ShopManager :
		IDisposable,
		Modules.IBaseShopManager
		{

		/// <summary>
		/// Returns the handler delegate for an action type. The delegate receives only the
		/// parameters, the registration and the logger, never the enum value. So when two types
		/// share one handler, as the two XML types do, the handler cannot tell them apart from its
		/// arguments alone.
		/// </summary>
		private static Func<InShopModuleParametersTable,
			AsyncActionRegistration,
			ILogger,
			Task<AsyncActionResult>>
				getCallProcByActionType(AsyncActionTypeEnum actionType) {

			// An enum value with no case here falls to the default branch and throws, so every new
			// action type needs a handler mapped in this switch.
			switch (actionType) {
			case AsyncActionTypeEnum.RELOADPICKUPPOINTS:
				return callReloadPickupPointsAsync;
			case AsyncActionTypeEnum.INITCOMBINEDPROPERTIES:
				return callInitCombinedPropertiesPrecalculationAsync;
			case AsyncActionTypeEnum.PRECALCCOMBINEDPROPERTIES:
				return callPrecalcCombinedPropertiesAsync;
			case AsyncActionTypeEnum.PRICEPRECALCULATION:
				return callPricePrecalculationAsync;
			case AsyncActionTypeEnum.PRODUCTSAVERULES:
				return callApplySaveRulesOnAllProductsAsync;
			// GENERATEXML and GENERATESMALLCHANGESXML deliberately fall through to the same
			// handler.
			case AsyncActionTypeEnum.GENERATEXML:
			case AsyncActionTypeEnum.GENERATESMALLCHANGESXML:
				return callGenerateXmlForSearchEnginesAsync;
			case AsyncActionTypeEnum.CLEARCACHE:
				return callClearShopCacheAsync;
			case AsyncActionTypeEnum.LOADCURRENCYRATES:
				return callLoadCurrencyRatesAsync;
			case AsyncActionTypeEnum.AUTOGROUPING:
				return callAutogroupingAsync;
			case AsyncActionTypeEnum.REMINDABANDONEDCARTS:
				return callRemindCartsAsync;
                    
			case AsyncActionTypeEnum.DELETEREMOVEDPRODUCTFILES:
				return callDeleteRemovedProductFilesAsync;

			case AsyncActionTypeEnum.EVENT:
				return callEventAsync;
			case AsyncActionTypeEnum.PRODUCTEVENT:
				return callProductEventAsync;

			default:
				// Unlike the handlers, this throws instead of returning a failed result, so the
				// caller must expect an exception for an unmapped type.
				throw new Exception("Procedure missing for async action: "
					+ actionType.ToString());
			}

		}

		/// <summary>
		/// Maps a textual action name to its enum value, or returns null for an unknown name.
		/// Matching ignores case because the input is upper-cased first; for example
		/// "reloadPickupPoints" becomes "RELOADPICKUPPOINTS" and returns RELOADPICKUPPOINTS. The
		/// action argument must not be null, since ToUpper is called on it directly.
		/// </summary>
		public static AsyncActionTypeEnum? GetKnownAsyncAction(string action) {
			// Some enum values accept two spellings; each alias is the processor action name that
			// the matching handler passes to ProcessActionAsync.
			switch (action.ToUpper()) {

			case "RELOADPICKUPPOINTS":
				return AsyncActionTypeEnum.RELOADPICKUPPOINTS;
			case "INITCOMBINEDPROPERTIES":
				return AsyncActionTypeEnum.INITCOMBINEDPROPERTIES;
			case "PRECALCCOMBINEDPROPERTIES":
				return AsyncActionTypeEnum.PRECALCCOMBINEDPROPERTIES;
			// "PRECALCFINALPRICES" is the name callPricePrecalculationAsync sends to the
			// processor, so both spellings resolve to PRICEPRECALCULATION.
			case "PRECALCFINALPRICES":
			case "PRICEPRECALCULATION":
				return AsyncActionTypeEnum.PRICEPRECALCULATION;
			case "PRODUCTSAVERULES":
				return AsyncActionTypeEnum.PRODUCTSAVERULES;
			case "GENERATEXML":
				return AsyncActionTypeEnum.GENERATEXML;
			case "GENERATESMALLCHANGESXML":
				return AsyncActionTypeEnum.GENERATESMALLCHANGESXML;
			case "CLEARCACHE":
				return AsyncActionTypeEnum.CLEARCACHE;
			// "AutoUpdateCurrencyRates" is the processor name used by callLoadCurrencyRatesAsync,
			// so it resolves to the same type as LOADCURRENCYRATES.
			case "AUTOUPDATECURRENCYRATES":
			case "LOADCURRENCYRATES":
				return AsyncActionTypeEnum.LOADCURRENCYRATES;
			// "DoGrouping" is the processor name used by callAutogroupingAsync, kept here as an
			// alias of AUTOGROUPING.
			case "DOGROUPING":
			case "AUTOGROUPING":
				return AsyncActionTypeEnum.AUTOGROUPING;
			case "REMINDABANDONEDCARTS":
				return AsyncActionTypeEnum.REMINDABANDONEDCARTS;

			case "DELETEREMOVEDPRODUCTFILES":
				return AsyncActionTypeEnum.DELETEREMOVEDPRODUCTFILES;

			case "EVENT":
				return AsyncActionTypeEnum.EVENT;
			case "PRODUCTEVENT":
				return AsyncActionTypeEnum.PRODUCTEVENT;

			// Returning null instead of throwing lets the caller treat an unrecognised name as
			// "not an async action" and handle it another way.
			default:
				return null;
			}
		}

        /// <summary>
        /// Runs final-price precalculation by forwarding to the "precalcfinalprices" processor
        /// action. Unlike most siblings it does not copy SystemMessage, so a successful result
        /// carries no Message.
        /// </summary>
        private static async Task<AsyncActionResult> callPricePrecalculationAsync(InShopModuleParametersTable parameters,
            AsyncActionRegistration actionRegistration, ILogger logger) {
            try {
				// The await sits inside the using block, so sm is disposed only after the
				// processor task has completed; returning the task without awaiting would dispose
				// the manager while the work still ran.
				using (ShopManager sm = new ShopManager("callPricePrecalculationAsync")) {
					try {

						AsyncActionResult result = new AsyncActionResult();

						// A null table is replaced by an empty one, so the processor always
						// receives a table it can query.
						if (parameters == null)
							parameters = new Quaretix.InShop.Modules.InShopModuleParametersTable();

						Quaretix.InShop.Modules.InShopModuleActionProcessorResult aResult =
							await sm.ProcessActionAsync("precalcfinalprices", parameters, logger, actionRegistration);

						result.Result = aResult.Result;

						// The error comes from ActionError.LastException first and otherwise from
						// the Error string wrapped in an Exception. When neither is set, Error
						// stays null even if Result is false.
						if (aResult.ActionError != null)
							result.Error = aResult.ActionError.LastException;
						else if (!string.IsNullOrEmpty(aResult.Error))
							result.Error = new Exception(aResult.Error);

						return result;

					} catch (Exception ex) {
						// This inner catch still has the ShopManager, so it records the failure
						// through BusinessCore before rethrowing. The using then disposes sm, and
						// the outer catch turns the exception into a failed result.
						sm.BusinessCore.LogError(ex.Message, 1, 999, 0, "PricePrecalculationAsync");
						throw;
					}
				}
            } catch (ThreadAbortException ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Aborted = true;
                res.Error = ex;
                if (logger != null) logger.Write("callPricePrecalculationAsync", ex);
                return res;
            } catch (Exception ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                if (logger != null) logger.Write(ex);
                return res;
            }
        }

        /// <summary>
        /// Starts the combined-property precalculation by calling BusinessCore directly instead of
        /// a processor action. The parameters argument is ignored.
        /// </summary>
        private static async Task<AsyncActionResult> callInitCombinedPropertiesPrecalculationAsync(
            InShopModuleParametersTable parameters,
            AsyncActionRegistration actionRegistration, ILogger logger) {
            try {
				using (ShopManager sm = new ShopManager("callInitCombinedPropertiesPrecalculationAsync")) {
					// Only Result is copied from cResult. A false outcome that does not throw
					// therefore comes back with no Error and no Message.
					AsyncActionResult result = new AsyncActionResult();

					if (logger != null) logger.Write("Starting InitPrecalculateCombinedPropertiesAsync");

					// There is no inner catch here, so a failure is not written through
					// BusinessCore.LogError. It is reported only through the logger in the outer
					// catch.
					BusinessCore.CombinedPropertiesRecalculationResult cResult =
						await sm.BusinessCore.InitPrecalculateCombinedPropertiesAsync(logger, actionRegistration);

					if (logger != null) logger.Write("Finished InitPrecalculateCombinedPropertiesAsync - " + cResult.ToString());

					result.Result = cResult.Result;

					return result;

				}
			} catch (ThreadAbortException ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Aborted = true;
                res.Error = ex;
                if (logger != null) logger.Write("callInitCombinedPropertiesPrecalculationAsync", ex);
                return res;
            } catch (Exception ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                if (logger != null) logger.Write("failed InitPrecalculateCombinedPropertiesAsync");
                if (logger != null) logger.Write("callInitCombinedPropertiesPrecalculationAsync", ex);
                return res;
            }
        }


        /// <summary>
        /// Runs the "precalccombinedproperties" processor action. Unlike its siblings it passes
        /// parameters through unchanged, so a null table reaches ProcessActionAsync as null.
        /// </summary>
        private static async Task<AsyncActionResult> callPrecalcCombinedPropertiesAsync(
            InShopModuleParametersTable parameters,
            AsyncActionRegistration actionRegistration, ILogger logger) {
            try {
				using (ShopManager sm = new ShopManager("callPrecalcCombinedPropertiesAsync")) {
					AsyncActionResult result = new AsyncActionResult();

					if (logger != null) logger.Write("Starting PrecalcCombinedPropertiesAsync");

					InShopModuleActionProcessorResult cResult =
						await sm.ProcessActionAsync("precalccombinedproperties", parameters, logger, actionRegistration);

					if (logger != null) logger.Write("Finished PrecalcCombinedPropertiesAsync - " + cResult.ToString());

					result.Result = cResult.Result;

					// Message and error are chosen by outcome. A success carries only the
					// SystemMessage text, and a failure only the error, with ActionError preferred
					// over the Error string. A stray error on a successful result is dropped.
					if (cResult.Result) {
						if (cResult.SystemMessage != null)
							result.Message = cResult.SystemMessage.ToString();
					} else if (cResult.ActionError != null) {
						result.Error = cResult.ActionError.LastException;
					} else if (!string.IsNullOrEmpty(cResult.Error)) {
						result.Error = new Exception(cResult.Error);
					}

					return result;
				}
			} catch (ThreadAbortException ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Aborted = true;
                res.Error = ex;
                if (logger != null) logger.Write("callPrecalcCombinedPropertiesAsync", ex);
                return res;
            } catch (Exception ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                if (logger != null) logger.Write("failed PrecalcCombinedPropertiesAsync");
                if (logger != null) logger.Write("callPrecalcCombinedPropertiesAsync", ex);
                return res;
            }
        }

        /// <summary>
        /// Reloads pickup points through the "reloadpickuppoints" processor action, copying the
        /// result, the error and the SystemMessage.
        /// </summary>
        private static async Task<AsyncActionResult> callReloadPickupPointsAsync(InShopModuleParametersTable parameters,
            AsyncActionRegistration actionRegistration, ILogger logger) {
            try {
				using (ShopManager sm = new ShopManager("callReloadPickupPointsAsync")) {
					try {

						AsyncActionResult result = new AsyncActionResult();

						if (parameters == null)
							parameters = new Quaretix.InShop.Modules.InShopModuleParametersTable();

						Quaretix.InShop.Modules.InShopModuleActionProcessorResult aResult =
							await sm.ProcessActionAsync("reloadpickuppoints", parameters, logger, actionRegistration);

						result.Result = aResult.Result;

						if (aResult.ActionError != null)
							result.Error = aResult.ActionError.LastException;
						else if (!string.IsNullOrEmpty(aResult.Error))
							result.Error = new Exception(aResult.Error);

						// The message is copied whether or not the action succeeded, so a failed
						// result can carry both Error and Message.
						if (aResult.SystemMessage != null)
							result.Message = aResult.SystemMessage.ToString();

						return result;

					} catch (Exception ex) {
						sm.BusinessCore.LogError(ex.Message, 1, 999, 0, "ReloadPickupPointsAsync");
						throw;
					}
				}
            } catch (ThreadAbortException ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Aborted = true;
                res.Error = ex;
                if (logger != null) logger.Write("callReloadPickupPointsAsync", ex);
                return res;
            } catch (Exception ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                if (logger != null) logger.Write("callReloadPickupPointsAsync", ex);
                return res;
            }
        }

        /// <summary>
        /// Loads currency rates through the "AutoUpdateCurrencyRates" processor action. That name
        /// is also accepted as an alias by GetKnownAsyncAction.
        /// </summary>
        private static async Task<AsyncActionResult> callLoadCurrencyRatesAsync(
            InShopModuleParametersTable parameters,
            AsyncActionRegistration actionRegistration,
			ILogger logger) {
            try {
				using (ShopManager sm = new ShopManager("callLoadCurrencyRatesAsync")) {
					try {
						AsyncActionResult result = new AsyncActionResult();

						if (parameters == null)
							parameters = new Quaretix.InShop.Modules.InShopModuleParametersTable();

						Quaretix.InShop.Modules.InShopModuleActionProcessorResult aResult =
							await sm.ProcessActionAsync("AutoUpdateCurrencyRates", parameters, logger, actionRegistration);

						result.Result = aResult.Result;

						if (aResult.ActionError != null)
							result.Error = aResult.ActionError.LastException;
						else if (!string.IsNullOrEmpty(aResult.Error))
							result.Error = new Exception(aResult.Error);

						if (aResult.SystemMessage != null)
							result.Message = aResult.SystemMessage.ToString();

						return result;
					} catch (Exception ex) {
						sm.BusinessCore.LogError(ex.Message, 1, 999, 0, "LoadCurrencyRatesAsync");
						throw;
					}
				}
			} catch (ThreadAbortException ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Aborted = true;
                res.Error = ex;
                if (logger != null) logger.Write("callLoadCurrencyRatesAsync", ex);
                return res;
            } catch (Exception ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                if (logger != null) logger.Write("callLoadCurrencyRatesAsync", ex);
                return res;
            }
        }

        /// <summary>
        /// Runs automatic grouping through the "DoGrouping" processor action, with the same null
        /// handling, error precedence and message copying as the pickup-point handler.
        /// </summary>
        private static async Task<AsyncActionResult> callAutogroupingAsync(InShopModuleParametersTable parameters,
            AsyncActionRegistration actionRegistration, ILogger logger) {
            try {
				using (ShopManager sm = new ShopManager("callAutogroupingAsync")) {
					try {
                		AsyncActionResult result = new AsyncActionResult();

						if (parameters == null)
							parameters = new Quaretix.InShop.Modules.InShopModuleParametersTable();

						Quaretix.InShop.Modules.InShopModuleActionProcessorResult aResult =
							await sm.ProcessActionAsync("DoGrouping", parameters, logger, actionRegistration);

						result.Result = aResult.Result;

						if (aResult.ActionError != null)
							result.Error = aResult.ActionError.LastException;
						else if (!string.IsNullOrEmpty(aResult.Error))
							result.Error = new Exception(aResult.Error);

						if (aResult.SystemMessage != null)
							result.Message = aResult.SystemMessage.ToString();

						return result;

					} catch (Exception ex) {
						sm.BusinessCore.LogError(ex.Message, 1, 999, 0, "AutogroupingAsync");
						throw;
					}
				}
            } catch (ThreadAbortException ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                res.Aborted = true;
                if (logger != null) logger.Write("callAutogroupingAsync", ex);
                return res;
            } catch (Exception ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                if (logger != null) logger.Write("callAutogroupingAsync", ex);
                return res;
            }
        }

        /// <summary>
        /// Runs the "DeleteRemovedProductFiles" processor action and translates its outcome in the
        /// same way as the other processor-based handlers.
        /// </summary>
        private static async Task<AsyncActionResult> callDeleteRemovedProductFilesAsync(
			InShopModuleParametersTable parameters,
			AsyncActionRegistration actionRegistration,
			ILogger logger) {
            try {

				using (ShopManager sm = new ShopManager("callDeleteRemovedProductFilesAsync")) {
					try {
                		AsyncActionResult result = new AsyncActionResult();

						if (parameters == null)
							parameters = new Quaretix.InShop.Modules.InShopModuleParametersTable();

						Quaretix.InShop.Modules.InShopModuleActionProcessorResult aResult =
							await sm.ProcessActionAsync("DeleteRemovedProductFiles", parameters, logger, actionRegistration);

						result.Result = aResult.Result;

						if (aResult.ActionError != null)
							result.Error = aResult.ActionError.LastException;
						else if (!string.IsNullOrEmpty(aResult.Error))
							result.Error = new Exception(aResult.Error);

						if (aResult.SystemMessage != null)
							result.Message = aResult.SystemMessage.ToString();

						return result;
					} catch (Exception ex) {
						sm.BusinessCore.LogError(ex.Message, 1, 999, 0, "DeleteRemovedProductFilesAsync");
						throw;
					}
				}

			} catch (ThreadAbortException ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                res.Aborted = true;
                if (logger != null) logger.Write("callDeleteRemovedProductFilesAsync", ex);
                return res;
            } catch (Exception ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                if (logger != null) logger.Write("callDeleteRemovedProductFilesAsync", ex);
                return res;
            }
        }


		/// <summary>
		/// Raises a module event rather than a named action. The target interface, the event name
		/// and the sender are all read from the parameters table.
		/// </summary>
		private static async Task<AsyncActionResult> callEventAsync(
			InShopModuleParametersTable parameters,
			AsyncActionRegistration actionRegistration,
			ILogger logger) {
            try {

				using (ShopManager sm = new ShopManager("callEventAsync")) {
					try {
                		AsyncActionResult result = new AsyncActionResult();

						if (parameters == null)
							parameters = new Quaretix.InShop.Modules.InShopModuleParametersTable();

						// A missing InterfaceName or EventName becomes an empty string, which is
						// passed on unchanged to ProcessEventAsync.
						string interfaceName = parameters.GetValue("InterfaceName", string.Empty);
						string eventName = parameters.GetValue("EventName", string.Empty);
						// Sender is read with the indexer and has no default, so whatever the
						// table yields for an absent key is passed as the sender.
						object Sender = parameters["Sender"];

						Quaretix.InShop.Modules.InshopEventArgs args =
							new Quaretix.InShop.Modules.InshopEventArgs();

						// The whole table, including the routing keys read above, is attached to
						// the event arguments, so event handlers see every value the caller
						// supplied.
						args.Parameters = parameters;

						Quaretix.InShop.Modules.InShopModuleActionProcessorResult aResult =
							await sm.ProcessEventAsync(interfaceName,
								Sender, eventName, args,
								logger, actionRegistration);

						result.Result = aResult.Result;

						if (aResult.ActionError != null)
							result.Error = aResult.ActionError.LastException;
						else if (!string.IsNullOrEmpty(aResult.Error))
							result.Error = new Exception(aResult.Error);

						if (aResult.SystemMessage != null)
							result.Message = aResult.SystemMessage.ToString();

						return result;
					} catch (Exception ex) {
						sm.BusinessCore.LogError(ex.Message, 1, 999, 0, "callEventAsync");
						throw;
					}
				}

			} catch (ThreadAbortException ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                res.Aborted = true;
                if (logger != null) logger.Write("callEventAsync", ex);
                return res;
            } catch (Exception ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                if (logger != null) logger.Write("callEventAsync", ex);
                return res;
            }
        }


        /// <summary>
        /// Like callEventAsync, but builds ProductEventArgs and fills in the product id as well, so
        /// product-level handlers get a typed id.
        /// </summary>
        private static async Task<AsyncActionResult> callProductEventAsync(
			InShopModuleParametersTable parameters,
			AsyncActionRegistration actionRegistration,
			ILogger logger) {
            try {
				using (ShopManager sm = new ShopManager("callProductEventAsync")) {
					try {
                		AsyncActionResult result = new AsyncActionResult();

						if (parameters == null)
							parameters = new Quaretix.InShop.Modules.InShopModuleParametersTable();

						string interfaceName = parameters.GetValue("InterfaceName", string.Empty);
						string eventName = parameters.GetValue("EventName", string.Empty);
						object Sender = parameters["Sender"];

						Quaretix.InShop.Modules.Events.ProductEventArgs args =
							new Quaretix.InShop.Modules.Events.ProductEventArgs();

						// GetValue returns an object that is unboxed to int. A missing IDProduct
						// yields 0, for example a table without that key gives args.IDProduct ==
						// 0.
						args.IDProduct = (int)parameters.GetValue("IDProduct", typeof(int), 0);
						args.Parameters = parameters;

						Quaretix.InShop.Modules.InShopModuleActionProcessorResult aResult =
							await sm.ProcessEventAsync(interfaceName,
								Sender, eventName, args,
								logger, actionRegistration);

						result.Result = aResult.Result;

						if (aResult.ActionError != null)
							result.Error = aResult.ActionError.LastException;
						else if (!string.IsNullOrEmpty(aResult.Error))
							result.Error = new Exception(aResult.Error);

						if (aResult.SystemMessage != null)
							result.Message = aResult.SystemMessage.ToString();

						return result;

					} catch (Exception ex) {
						sm.BusinessCore.LogError(ex.Message, 1, 999, 0, "callProductEventAsync");
						throw;
					}
				}
			} catch (ThreadAbortException ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                res.Aborted = true;
                if (logger != null) logger.Write("callProductEventAsync", ex);
                return res;
            } catch (Exception ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                if (logger != null) logger.Write("callProductEventAsync", ex);
                return res;
            }
        }

        /// <summary>
        /// Sends abandoned-cart reminders through the "RemindAbandonedCarts" processor action and
        /// maps its outcome like the other processor-based handlers.
        /// </summary>
        private static async Task<AsyncActionResult> callRemindCartsAsync(InShopModuleParametersTable parameters,
            AsyncActionRegistration actionRegistration, ILogger logger) {
            try {
				using (ShopManager sm = new ShopManager("callRemindCartsAsync")) {
					try {

						AsyncActionResult result = new AsyncActionResult();

						if (parameters == null)
							parameters = new Quaretix.InShop.Modules.InShopModuleParametersTable();

						Quaretix.InShop.Modules.InShopModuleActionProcessorResult aResult =
							await sm.ProcessActionAsync("RemindAbandonedCarts", parameters, logger, actionRegistration);

						result.Result = aResult.Result;

						if (aResult.ActionError != null)
							result.Error = aResult.ActionError.LastException;
						else if (!string.IsNullOrEmpty(aResult.Error))
							result.Error = new Exception(aResult.Error);

						if (aResult.SystemMessage != null)
							result.Message = aResult.SystemMessage.ToString();

						return result;
					} catch (Exception ex) {
						sm.BusinessCore.LogError(ex.Message, 1, 999, 0, "RemindCartsAsync");
						throw;
					}
				}
			} catch (ThreadAbortException ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                res.Aborted = true;
                if (logger != null) logger.Write("callRemindCartsAsync", ex);
                return res;
            } catch (Exception ex) {
                AsyncActionResult res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                if (logger != null) logger.Write("callRemindCartsAsync", ex);
                return res;
            }
        }

		/// <summary>
		/// Applies product save rules to every product by handing the ShopManager's BusinessCore to
		/// applySaveRulesOnAllProductsAsync. That method builds the result itself, and the
		/// parameters argument is not used.
		/// </summary>
		private static async Task<AsyncActionResult> callApplySaveRulesOnAllProductsAsync(InShopModuleParametersTable parameters,
           AsyncActionRegistration actionRegistration, ILogger logger) {
			try {
				using (ShopManager sm = new ShopManager("callApplySaveRulesOnAllProductsAsync")) {
					// Awaiting inside the using keeps sm and its BusinessCore alive until the rule
					// pass finishes. With no inner catch, failures are logged only through the
					// logger below.
					return await applySaveRulesOnAllProductsAsync(
						sm.BusinessCore,
						logger, actionRegistration
						);
				}
			} catch (ThreadAbortException ex) {
				AsyncActionResult res = new AsyncActionResult();
				res.Result = false;
				res.Aborted = true;
				res.Error = ex;
				if (logger != null) logger.Write("callApplySaveRulesOnAllProductsAsync", ex);
				return res;
			} catch (Exception ex) {
				AsyncActionResult res = new AsyncActionResult();
				res.Result = false;
				res.Error = ex;
				if (logger != null) logger.Write("callApplySaveRulesOnAllProductsAsync()", ex);
				return res;
			}
		}

	}

}
