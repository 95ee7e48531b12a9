/*
 * Turns request start conditions and named actions into calls on the module manager, and runs the
 * shop's scheduled system checks. ProcessPreAction reads a parameter table cached under
 * STARTCONDITIONS. It applies skin, country, delivery and payment directly, and sends level,
 * language and currency changes through ProcessAction. ProcessAction and its async twin divert
 * system-check names, reset the last error, run the anti-forgery check for POST requests, hand the
 * action to moduleManager, and turn any exception into an error-page result. System checks are
 * read from dbo.SystemCheck and run either as module actions or as ISystemChecker classes created
 * by reflection, and each run is logged through a stored procedure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using DynSql;
using DynSql.Model;

using	Quaretix.InShop.Misc.Cache;
using	Quaretix.InShop.Misc.Exceptions;
using	Quaretix.InShop.Misc.PerformanceCounters;
using	Quaretix.InShop.LayoutModule;

using	Quaretix.InShop.Misc.Logging;
using	Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Modules;
using Quaretix.InShop.BusinessLayer;
using System.Reflection;
using Quaretix.Framework.SystemExtensions;
namespace Quaretix.InShop.ShopManager
{
	public partial class ShopManager:IDisposable, IBaseShopManager
	{
		#region Property

		public bool Precompilling { get; set; }

		#endregion

		#region Public methods

		/// <summary>
		/// Applies the start conditions that page setup stored under STARTCONDITIONS: skin, default
		/// and target country, level, language, currency, default delivery and default payment.
		/// Values that have their own setter are applied directly, while level, language and
		/// currency changes run through ProcessAction so module handlers perform the switch. It
		/// returns the result of the last such action, or null when the cache holds no table or
		/// nothing needed to change, so callers must handle null.
		/// </summary>
		public InShopModuleActionProcessorResult ProcessPreAction()
		{
			TimeLogStart("ProcessPreAction");
			InShopModuleActionProcessorResult result = null;
			// Reading through the Infrastructure property builds the lazily created infrastructure
			// object, which the following lines then use through the plain field.
			int DomainLevelID = Infrastructure.BaseShopManager.ActualLevelID;
			string domainLevelTextID = string.Empty;
			int DomainLangID = Infrastructure.BaseShopManager.ActualLanguageID; ;
			bool isFilteredByCategory = false;
			// Anything cached under this key other than an InShopModuleParametersTable is ignored,
			// and the method then returns null without doing anything.
			object startConditions = infrastructure.BaseShopManager.LoadDataFromPageCache("STARTCONDITIONS");

			if (startConditions != null
				&& startConditions is InShopModuleParametersTable)
			{
				InShopModuleParametersTable preActionTable = startConditions as InShopModuleParametersTable;
				string StartupConditionsStr = preActionTable.ToString();
				String debugstartupconditions = string.Empty;
				if (System.Web.HttpContext.Current != null) if (System.Web.HttpContext.Current.Request != null) debugstartupconditions = System.Web.HttpContext.Current.Request.QueryString["debugstartupconditions"];
				// Logging of the received conditions is switched on when DebugLayoutByDomain is
				// set or the request carries debugstartupconditions=1 in its query string.
				bool debugConditions = (this.DebugLayoutByDomain || debugstartupconditions == "1");
				string domain = infrastructure.BaseShopManager.getCurrentDomain();
				if (debugConditions)
				{
					string rawURL = HttpContext.Current.Request.RawUrl;
					infrastructure.BaseShopManager.LogToDB(String.Format("STARTCONDITIONS (domain={0}): {1},  RawURL: {2}",domain,StartupConditionsStr, rawURL));
				}

				#region Nastavení skinu
				// skinid and skinuid are handled independently. When both are present, each stores
				// its value in the session and the active skin is pushed to the business core
				// twice, the second time after both values are set. A skinid of zero or less is
				// ignored.
				if (preActionTable.ContainsKey("skinid"))
				{
					int intIDSkin = (int)preActionTable.GetValue("skinid", typeof(int), (int)0);
					if (intIDSkin > 0)
					{
						this.FrontEndSession["skinid"] = intIDSkin;
						SetActiveSkinToBusinessCore();
					}
				}

				if (preActionTable.ContainsKey("skinuid"))
				{
					string strSkinUID = (string)preActionTable.GetValue("skinuid", typeof(string), string.Empty);
					if (!string.IsNullOrEmpty(strSkinUID))
					{
						this.FrontEndSession["skinuid"] = strSkinUID;
						SetActiveSkinToBusinessCore();
					}
				}

				#endregion

				#region Nastavení defaultcountry
				// The country code is kept in the session as defaultcountry and then copied into
				// the business core; an empty code changes nothing.
				if (preActionTable.ContainsKey("country"))
				{
					string strCountryCode = (string)preActionTable.GetValue("country", typeof(string), string.Empty);
					if (!string.IsNullOrEmpty(strCountryCode))
					{
						this.FrontEndSession["defaultcountry"] = strCountryCode;
						SetDefaultCountryToBusinessCore();
					}
				}
				#endregion

				#region Nastavení targetcountry do priceModulu
				if (preActionTable.ContainsKey("targetcountry"))
				{
					string strCountryCode = (string)preActionTable.GetValue("targetcountry", typeof(string), string.Empty);
					if (!string.IsNullOrEmpty(strCountryCode))
					{
						// An unknown code raises EdbItmNotExists, which is only logged, so a bad
						// target country never stops the remaining conditions. A found country
						// becomes the default target country, the actual target country and the
						// price module's target country.
						try
						{
							BusinessLayer.Country Crt = businessCore.GetCountry(strCountryCode);
							if (Crt != null)
							{
								this.DefaultTargetCountryID = Crt.IDCountry;
								this.ActualTargetCountryID = Crt.IDCountry;
								
                                businessCore.PriceModule.TargetCountry = Crt;
                                if (debugConditions)
                                    infrastructure.BaseShopManager.LogToDB(domain + ": Nastaveno TargetCountry v InputCondition: " + strCountryCode);
							}
						}
						catch (EdbItmNotExists)
						{
							infrastructure.BaseShopManager.LogToDB(domain + ": Neexistujici TargetCountry v InputCondition: " + strCountryCode);
						}
					}
				}
				#endregion

				#region Nastavení levelu
				// LevelTextID takes precedence over the numeric Level key. When the external ID
				// resolves, its IDLevel is written back into the table under Level, which is the
				// key DoChangeLevel reads. For example, a LevelTextID resolving to level 12
				// overwrites Level=5 with 12. FilterByCategory is read only when LevelTextID is
				// present.
				BusinessLayer.Level lvl = null;

				if (preActionTable.ContainsKey("LevelTextID"))
				{
					domainLevelTextID = (string)preActionTable.GetValue("LevelTextID", typeof(string), domainLevelTextID);
					isFilteredByCategory = (bool)preActionTable.GetValue("FilterByCategory", typeof(bool), (bool)false);

					lvl = this.infrastructure.BaseShopManager.BusinessCore.GetLevelByExternalID(domainLevelTextID);
					
				}

				if (lvl == null)
				{
					if (preActionTable.ContainsKey("Level"))
					{
						DomainLevelID = (int)preActionTable.GetValue("Level", typeof(int), (int)DomainLevelID);
					}
				}
				else 
				{
					DomainLevelID = lvl.IDLevel;
					preActionTable["Level"] = DomainLevelID;
				}
				#endregion

				#region Nastavení jazyku
				BusinessLayer.Language lng = null;
				if (preActionTable.ContainsKey("LangTextID"))
				{
					string strLangTextID = string.Empty;		
					strLangTextID = (string)preActionTable.GetValue("LangTextID", typeof(string), strLangTextID);
					try
					{
						lng = this.infrastructure.BaseShopManager.BusinessCore.GetLanguageByExtID(strLangTextID);
						if (lng != null) DomainLangID = lng.IDLanguage;			
					}
					catch (EdbItmNotExists)
					{
						infrastructure.BaseShopManager.LogToDB("Neexistujici langTextID v InputCondition: " + strLangTextID);
					}
				}
				
				// When LangTextID is missing or does not resolve, the numeric LangID key decides;
				// a resolved LangTextID makes LangID irrelevant here.
				if (lng == null)
				{
					if (preActionTable.ContainsKey("LangID"))
					{
						DomainLangID = (int)preActionTable.GetValue("LangID", typeof(int), (int)DomainLangID);
					}
				}
				#endregion

				// Any Level key, whether given directly or filled in from LevelTextID, triggers
				// DoChangeLevel. The domain default is then taken from ActualLevelID after the
				// change, not from DomainLevelID. With category filtering on, the main action
				// result is also shown.
				if (preActionTable.ContainsKey("Level"))//pokud je zadana level tak prevedu na ni a level filtrujeme podle derektivy z parametricke tabulky
				{
					result = ProcessAction("DoChangeLevel", preActionTable);
					(this.infrastructure.BaseShopManager as ShopManager).SetDefaultLevelForDomain(this.infrastructure.BaseShopManager.ActualLevelID, isFilteredByCategory);
					if (isFilteredByCategory) result.ShowMainActionResult = true;
				}

				//pokud je jazyk domeny jiný než aktuální
				if ((DomainLangID) != infrastructure.BaseShopManager.ActualLanguageID)
				{
					// This runs only when the requested language differs from the current one.
					// LangID is written into the table only when IsDefined does not already report
					// it, so DoChangeLanguage finds the target ID. ShowMainActionResult is forced
					// on so the main action is still rendered after the switch.
					if (!preActionTable.IsDefined("LangID", (object)0)) preActionTable["LangID"] = DomainLangID;
					result = ProcessAction("DoChangeLanguage", preActionTable);
					result.ShowMainActionResult = true;
				}

				#region Nastavení meny
				// The currency code in Currency wins over CurrID; when Currency is present, CurrID
				// is not read even if the code is empty. A code equal to the current currency's
				// code keeps the current ID, and an unknown code is only logged. Example: current
				// code CZK and Currency=EUR resolves to EUR's ID, which differs from the actual ID
				// and so triggers DoChangeCurrency.
				int newCurrencyId = infrastructure.BaseShopManager.ActualCurrencyID;
				
				if (preActionTable.ContainsKey("Currency"))
				{
					string CurrTextID = (string)preActionTable.GetValue("Currency", typeof(string), string.Empty);
					if (!string.IsNullOrEmpty(CurrTextID))
					{
						Quaretix.InShop.BusinessLayer.Currency curr = this.infrastructure.BaseShopManager.BusinessCore.GetCurrency(this.infrastructure.BaseShopManager.ActualCurrencyID);
						if (curr.Code != CurrTextID)
						{
							Quaretix.InShop.BusinessLayer.Currency newCurr = this.infrastructure.BaseShopManager.BusinessCore.GetCurrency(CurrTextID);
							if (newCurr != null) newCurrencyId = newCurr.IDCurrency;
							else this.infrastructure.BaseShopManager.LogToDB("Neexistujici currency v InputCondition: " + CurrTextID);
						}
					}
				}
				else if (preActionTable.ContainsKey("CurrID"))
				{
					newCurrencyId = (int)preActionTable.GetValue("CurrID", typeof(int), 0);
				}

				if (newCurrencyId != infrastructure.BaseShopManager.ActualCurrencyID)
				{
                    // CurrID is added for DoChangeCurrency when the table does not define it yet,
                    // which is the case when the currency came from a code.
                    if (!preActionTable.IsDefined("CurrID", (object)0)) preActionTable.Add("CurrID", newCurrencyId);
                    result = ProcessAction("DoChangeCurrency", preActionTable);
					if(debugConditions) infrastructure.BaseShopManager.LogToDB(domain + ": Nastavena mena podle domeny: " + newCurrencyId.ToString());
					result.ShowMainActionResult = true;
				}
				#endregion

				#region Nastaveni DefaultDelivery (v browseru nic neudìláváme)
				// DefaultDelivery and DefaultPayment only set default IDs on the base shop manager
				// and run no action. Any exception from the lookup is logged as a nonexistent code
				// and swallowed.
				if (preActionTable.IsDefined("DefaultDelivery", string.Empty))
				{
					string strDefaultDeliveryCode = (string)preActionTable.GetValue("DefaultDelivery", typeof(string), string.Empty);
					if (!string.IsNullOrEmpty(strDefaultDeliveryCode))
					{
						try
						{
							BusinessLayer.DeliveryMethod dm = infrastructure.BusinessCore.GetDeliveryMethod(strDefaultDeliveryCode);
							if (dm != null)
							{
								infrastructure.BaseShopManager.DefaultDeliveryID = dm.IDDeliveryMethod;
							}
						}
						catch (Exception)
						{
							infrastructure.BaseShopManager.LogToDB("Neexistujici DefaultDelivery v InputCondition: " + strDefaultDeliveryCode);
						}
					}

				}
				#endregion

				#region Nastaveni DefaultPayment (v browseru nic neudìláváme)
				// Unlike delivery, a successful payment lookup is also logged.
				if (preActionTable.IsDefined("DefaultPayment", string.Empty))
				{
					string strDefaultPaymentCode = (string)preActionTable.GetValue("DefaultPayment", typeof(string), string.Empty);
					if (!string.IsNullOrEmpty(strDefaultPaymentCode))
					{
						try
						{
							BusinessLayer.PaymentMethod pm = infrastructure.BusinessCore.GetPaymentMethod(strDefaultPaymentCode);
							if (pm != null)
							{
								infrastructure.BaseShopManager.DefaultPaymentID = pm.IDPaymentMethod;
								infrastructure.BaseShopManager.LogToDB("DefaultPayment nastaven podle InputCondition: " + strDefaultPaymentCode);
							}
						}
						catch (Exception)
						{
							infrastructure.BaseShopManager.LogToDB("Neexistujici DefaultPayment v InputCondition: " + strDefaultPaymentCode);
						}
					}

				}
				#endregion



			}
			TimeLogStop("ProcessPreAction");
			return result;
		}

		/// <summary>
		/// This overload has no pre-action result, so an empty actionName always yields the welcome
		/// result.
		/// </summary>
		public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters, bool IgnoreSetLastError)
		{
			return ProcessAction(actionName, parameters, IgnoreSetLastError, null);
		}

		/// <summary>
		/// Runs one named module action. Names equal to performsystemchecks, or starting with
		/// systemcheck-, are matched case-insensitively and sent to the system check handlers
		/// before the last error is reset or any anti-forgery check runs. For an empty name no
		/// module is called. In that case the welcome result is returned when there was no
		/// pre-action or the pre-action asked for the main result; otherwise the pre-action result
		/// is passed through.
		/// </summary>
		public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters, bool IgnoreSetLastError, InShopModuleActionProcessorResult PreAction)
		{
			TimeLogStart("ProcessAction " + actionName);
			try
			{

				if (!string.IsNullOrEmpty(actionName) && actionName.ToLower() == "performsystemchecks")
				{
					return ProcessActionSystemChecks(parameters);
				}

				if (!string.IsNullOrEmpty(actionName) && actionName.ToLower().StartsWith("systemcheck-"))
				{
					return ProcessActionSystemCheck(actionName, parameters);
				}

				InShopModuleActionProcessorResult result = PreAction;
				// The parameter table can only switch IgnoreSetLastError on; a true argument from
				// the caller is never overridden. Unless errors are ignored, the previous last
				// error is cleared so that it reflects only this action.
				if (!IgnoreSetLastError && parameters.IsDefined("IgnoreSetLastError", false))
				{
					IgnoreSetLastError = (bool)parameters.GetValue("IgnoreSetLastError", typeof(bool), false);
				}
				if (!IgnoreSetLastError) SetLastError((Error)null);
				try
				{
					if (!string.IsNullOrEmpty(actionName))
					{
						// The anti-forgery check runs inside the try. A missing or mismatched
						// token therefore comes back as an error result with the default error
						// page, not as an exception to the caller.
						DoAntiForgeryCheck(parameters);

						DebugToDB(String.Format("{0} - Started", actionName));
						result = this.moduleManager.ProcessAction(actionName, parameters);
						DebugToDB(String.Format("{0} - Completed", actionName));

						// A true LayoutNotIncluded parameter strips the layout from a result that
						// had one and records that a parameter did so.
						if (result.LayoutIncluded && parameters.IsDefined("LayoutNotIncluded", string.Empty) && (bool)parameters.GetValue("LayoutNotIncluded", typeof(bool), true))
						{
							result.LayoutIncluded = false;
							result.LayoutDisabledByParameter = true;
						}
					}
					else
					{
						if (PreAction == null || PreAction.ShowMainActionResult) result = new InShopModuleActionProcessorResult(true, "welcome");
					}
				}
				catch (Exception ex)
				{
					SetLastError(ex);
					result = new InShopModuleActionProcessorResult(false, DEFAULT_ERROR_PAGEIDENTIFIER);
					result.ActionError = new Error(ex, "Neznama akce", null);
				}
				return result;
			}
			finally
			{
				TimeLogStop("ProcessAction " + actionName);
			}
		}

		/// <summary>
		/// Async twin of ProcessAction with the same routing, error reset, anti-forgery and layout
		/// rules. Only the module call is awaited, and it receives the logger and the abortable
		/// handle. System check names are still handled synchronously.
		/// </summary>
		public async Task<InShopModuleActionProcessorResult> ProcessActionAsync(string actionName, InShopModuleParametersTable parameters, bool IgnoreSetLastError, InShopModuleActionProcessorResult PreAction, ILogger logger, BusinessLayer.IAbortableAction abortable)
		{
			TimeLogStart("ProcessActionAsync " + actionName);
			try
			{
				if (!string.IsNullOrEmpty(actionName) && actionName.ToLower() == "performsystemchecks")
				{
					return ProcessActionSystemChecks(parameters);
				}

				if (!string.IsNullOrEmpty(actionName) && actionName.ToLower().StartsWith("systemcheck-"))
				{
					return ProcessActionSystemCheck(actionName, parameters);
				}

				InShopModuleActionProcessorResult result = PreAction;
				if (!IgnoreSetLastError && parameters.IsDefined("IgnoreSetLastError", false))
				{
					IgnoreSetLastError = (bool)parameters.GetValue("IgnoreSetLastError", typeof(bool), false);
				}
				if (!IgnoreSetLastError) SetLastError((Error)null);
				try
				{
					if (!string.IsNullOrEmpty(actionName))
					{
						DoAntiForgeryCheck(parameters);

						DebugToDB(String.Format("{0} - Started", actionName));
						result = await this.moduleManager.ProcessActionAsync(actionName, parameters, logger, abortable);
						DebugToDB(String.Format("{0} - Completed", actionName));

						if (result.LayoutIncluded && parameters.IsDefined("LayoutNotIncluded", string.Empty) && (bool)parameters.GetValue("LayoutNotIncluded", typeof(bool), true))
						{
							result.LayoutIncluded = false;
							result.LayoutDisabledByParameter = true;
						}
					}
					else
					{
						if (PreAction == null || PreAction.ShowMainActionResult) result = new InShopModuleActionProcessorResult(true, "welcome");
					}
				}
				catch (Exception ex)
				{
					SetLastError(ex);
					result = new InShopModuleActionProcessorResult(false, DEFAULT_ERROR_PAGEIDENTIFIER);
					result.ActionError = new Error(ex, "Neznama akce", null);
				}
				return result;
			}
			finally
			{
				TimeLogStop("ProcessActionAsync " + actionName);
			}
		}

		/// <summary>
		/// Checks anti-forgery tokens, but only for POST requests and only when
		/// AntiForgery.Check.Enabled is true in the web config. AntiForgery.Actions is a
		/// semicolon-separated list, compared case-insensitively with CurrectAction rather than
		/// with the action name passed to ProcessAction, and "*" checks every action. Example: with
		/// the default list, a POST of DoLogin is checked and one of DoSearch is not.
		/// </summary>
		private void DoAntiForgeryCheck(InShopModuleParametersTable parameters)
		{
			if (HttpContext.Current != null && HttpContext.Current.Request != null && HttpContext.Current.Request.HttpMethod.ToUpper() == "POST")
			{
				bool AntiForgeryCheckEnabled = GetWebConfigValue("AntiForgery.Check.Enabled", false);
				if (AntiForgeryCheckEnabled)
				{
					string AntiForgeryActions = GetWebConfigValue("AntiForgery.Actions", "dologin;doeditsubject;docreateaccount;docreatesubaccount;dologinasadmin;dochangepassword;processpasswordrequest");
					bool allActionChecked = AntiForgeryActions == "*";
					bool thisActionChecked = false;
					if (!allActionChecked)
					{
						string currentAction = CurrectAction.ToLower();
						string[] dsAntiForgeryActions = AntiForgeryActions.ToLower().Split(';');
						thisActionChecked = (Array.IndexOf(dsAntiForgeryActions, currentAction) == -1) ? false : true;
					}
					if (allActionChecked || thisActionChecked)
					{
						// Every parameter whose key starts with _AntiForgeryToken is a candidate,
						// and its key is used as a cookie name. The request passes as soon as one
						// cookie value equals the posted value exactly. No candidates throws
						// EAntiForgeryTokenMissing; candidates that all differ throw
						// EAntiForgeryTokenCheckMismatch.
						Hashtable AntiForgeryTokens = parameters.GetParamsWithKeyPrefix("_AntiForgeryToken");
						if (AntiForgeryTokens != null && AntiForgeryTokens.Count > 0)
						{
							foreach (string tokenCookieKey in AntiForgeryTokens.Keys)
							{
								string token1 = getCookie(tokenCookieKey);
								string token2 = AntiForgeryTokens[tokenCookieKey].ToString();
								if (string.Compare(token1, token2) == 0) return;
							}
							throw new EAntiForgeryTokenCheckMismatch();
						}
						else
						{
							throw new EAntiForgeryTokenMissing();
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the request cookie's value, or null when there is no current request, no name,
		/// or no such cookie.
		/// </summary>
		private string getCookie(string name)
		{
			if (HttpContext.Current != null && HttpContext.Current.Request != null && name != null)
			{
				var Cookie = HttpContext.Current.Request.Cookies[name];
				if (Cookie != null) return Cookie.Value;
			}
			return null;
		}

		/// <summary>
		/// Passes the event straight to the module manager; the time log entry is closed even when
		/// a handler throws.
		/// </summary>
		public InShopModuleActionProcessorResult ProcessEvent(String InterfaceName, object Sender, String EventName, InshopEventArgs EventArgs)
		{
			TimeLogStart("ProcessEvent-" + EventName);
			try
			{
				return this.moduleManager.ProcessEvent(InterfaceName, Sender, EventName, EventArgs);
			} finally
			{
				TimeLogStop("ProcessEvent-" + EventName);
			}
		}

		public async Task<InShopModuleActionProcessorResult> ProcessEventAsync(String InterfaceName, object Sender, String EventName, InshopEventArgs EventArgs, ILogger logger, BusinessLayer.IAbortableAction abortable)
		{
			TimeLogStart("ProcessEventAsync-" + EventName);
			try
			{
				return await this.moduleManager.ProcessEventAsync(InterfaceName, Sender, EventName, EventArgs, logger, abortable);
			}
			finally
			{
				TimeLogStop("ProcessEventAsync-" + EventName);
			}
		}



		public InShopModuleActionProcessorResult ProcessEvent(System.Type Interface, object Sender, String EventName, InshopEventArgs EventArgs)
		{
			TimeLogStart("ProcessEvent-" + EventName);
			try
			{
				// When time logging is on, the module manager gets this manager's time log before
				// dispatch, so handler timings land in the same log.
				if (_timeLogEnabled.HasValue && _timeLogEnabled.Value) this.moduleManager.TimeLog = _timeLog;
				
				return this.moduleManager.ProcessEvent(Interface, Sender, EventName, EventArgs);
			}
			finally
			{
				TimeLogStop("ProcessEvent-" + EventName);
			}
		}

		/// <summary>
		/// Both methods return whatever SetActionState reports for the named action.
		/// </summary>
		public bool EnableAction(string actionName)
		{
			return this.moduleManager.SetActionState(actionName, true);
		}
		public bool DisableAction(string actionName)
		{
			return this.moduleManager.SetActionState(actionName, false);
		}

		#region System checks

		/// <summary>
		/// Runs every enabled check whose frequency type equals Freq, or every enabled check when
		/// Freq is 0, in the order the query returns them, collecting one result per check.
		/// </summary>
		public IList<ISystemCheckRunResult> PerformSystemChecks(int Freq, bool isPlanned, int IDScheduledTaskRun, InShopModuleParametersTable parameters)
		{
			IList<ISystemCheckRunResult> result = new List<ISystemCheckRunResult>();
			List<SystemCheck> lstChecks = loadSystemChecks(Freq);
			foreach (SystemCheck check in lstChecks)
			{
				ISystemCheckRunResult runRes = PerformSystemCheck(check, isPlanned, IDScheduledTaskRun, parameters);
				result.Add(runRes);
			}
			TimeLogStop("PerformSystemChecks");
			return result;
		}

		/// <summary>
		/// Ad hoc run: not planned, with scheduled task run ID 0.
		/// </summary>
		public ISystemCheckRunResult PerformSystemCheck(string checkIdent, InShopModuleParametersTable parameters)
		{
			return PerformSystemCheck(checkIdent, false, 0, parameters);
		}

		/// <summary>
		/// Looks up a check by its identifier. Result -200 means there is no such row and -100
		/// means the check is disabled; neither case is written to the run log.
		/// </summary>
		public ISystemCheckRunResult PerformSystemCheck(string checkIdent, bool isPlanned, int IDScheduledTaskRun, InShopModuleParametersTable parameters)
		{
			SystemCheckRunResult runResult = new SystemCheckRunResult();
			SystemCheck check = getSystemCheck(checkIdent);
			if (check == null) {
				runResult.Result = -200;
				return runResult;
			} else if (check.Enabled) {
				ISystemCheckRunResult res = PerformSystemCheck(check, isPlanned, IDScheduledTaskRun, parameters);
				return res;
			} else {
				runResult.Result = -100;
				return runResult;
			}
		}

		/// <summary>
		/// The column order of this select must match the ordinal reads in createSystemCheck; only
		/// the first matching row is used.
		/// </summary>
		private SystemCheck getSystemCheck(string checkIdent)
		{
			using (SqlDataReader reader = DBEngine.ExecuteReader(CommandType.Text, "select intIDSystemCheck, strCheckIdent, strDescription, bitEnabled, datInserted, datChangedOn, intFreqType, intMinHours, strAction, strClassName, strParams from dbo.SystemCheck where strCheckIdent=@strCheckIdent"
																					, new SqlParameter("@strCheckIdent", checkIdent)))
			{
				if (reader.Read())
				{
					SystemCheck result = createSystemCheck(reader);
					return result;
				}
			}
			return null;
		}

		/// <summary>
		/// Maps one row by ordinal. The ID and identifier are read without null checks, so those
		/// columns must not be null; other null columns keep the SystemCheck defaults. A check with
		/// neither an action nor a class name runs as the module action named after its identifier.
		/// </summary>
		private SystemCheck createSystemCheck(SqlDataReader reader)
		{
			SystemCheck check = new SystemCheck();
			check.IDSystemCheck = reader.GetInt32(0);
			check.CheckIdent = reader.GetString(1);
			if (!reader.IsDBNull(2)) check.Description = reader.GetString(2);
			if (!reader.IsDBNull(3)) check.Enabled = reader.GetBoolean(3);
			if (!reader.IsDBNull(4)) check.Inserted = reader.GetDateTime(4);
			if (!reader.IsDBNull(5)) check.ChangedOn = reader.GetDateTime(5);
			if (!reader.IsDBNull(6)) check.FrequencyType = asEnumFrequencyType(reader.GetInt32(6));
			if (!reader.IsDBNull(7)) check.MinHours = reader.GetInt32(7);
			if (!reader.IsDBNull(8)) check.Action = reader.GetString(8);
			if (!reader.IsDBNull(9)) check.ClassName = reader.GetString(9);
			if (!reader.IsDBNull(10)) check.Params = reader.GetString(10);

			if (string.IsNullOrEmpty(check.Action) && string.IsNullOrEmpty(check.ClassName)) check.Action = check.CheckIdent;
			return check;
		}

		private List<SystemCheck> loadSystemChecks(int Freq)
		{
			List<SystemCheck> result = new List<SystemCheck>();
			// The SQL treats @intFreqType=0 as any frequency, and disabled checks are filtered out
			// in the database.
			string sql = "select intIDSystemCheck, strCheckIdent, strDescription, bitEnabled, datInserted, datChangedOn, intFreqType, intMinHours, strAction, strClassName, strParams from dbo.SystemCheck where (intFreqType=@intFreqType or @intFreqType=0) and bitEnabled=1";
			using (SqlDataReader reader = DBEngine.ExecuteReader(CommandType.Text, sql, new SqlParameter("@intFreqType", Freq)))
			{
				while (reader.Read())
				{
					SystemCheck check = createSystemCheck(reader);
					result.Add(check);
				}
			}
			return result;
		}

		/// <summary>
		/// Values outside EnumSystemCheckFrequencyType map to HasNotDefinedFreqType instead of
		/// producing an undefined enum value.
		/// </summary>
		private EnumSystemCheckFrequencyType asEnumFrequencyType(int value)
		{
			if (Enum.IsDefined(typeof(EnumSystemCheckFrequencyType), value)) return (EnumSystemCheckFrequencyType)value;
			else return EnumSystemCheckFrequencyType.HasNotDefinedFreqType;
		}

		/// <summary>
		/// Runs one check and returns a result code: 1 is success, -1 failure, -2 a missing module
		/// action, -10 skipped by hoursSinceLastRun, and -100 disabled. Every path past the enabled
		/// test reaches LogSystemCheckRun through the finally block, including skips and
		/// exceptions.
		/// </summary>
		private ISystemCheckRunResult PerformSystemCheck(SystemCheck check, bool isPlanned, int IDScheduledTaskRun, InShopModuleParametersTable parameters)
		{
			SystemCheckRunResult result = new SystemCheckRunResult();
			if (!check.Enabled)
			{
				result.Result = -100;
				return result;
			}
			else
			{

				try
				{

					DateTime dtStart = DateTime.Now;

					// kontrola, zda neni omezen minimalni pocet hodin mezi bìhy kontrol
					try
					{
						// hoursSinceLastRun in the caller's parameters sets a minimum gap between
						// runs. For example, with 24 and a last run 10 hours ago, the check is
						// skipped with -10 and a message naming the last run. Zero or absence
						// means no limit.
						int limitMinHoursBetweenRuns = (int)parameters.GetValue("hoursSinceLastRun", typeof(int), 0);
						if (limitMinHoursBetweenRuns > 0)
						{
							DateTime lastRun = check.GetLastRun(dbEngine);
							if ((DateTime.Now - lastRun).TotalHours < limitMinHoursBetweenRuns)
							{
								result.Message = "Skipped, Last run was " + lastRun.ToString();
								result.Result = -10;
								return result;
							}
						}
						// The check's own parameter table is built from the caller's parameters.
						// Then either its Action runs through ProcessAction, or its class is
						// instantiated.
						InShopModuleParametersTable params1 = check.GetParametersTable(parameters);
						if (!string.IsNullOrEmpty(check.Action))
						{
							InShopModuleActionProcessorResult actionRes = ProcessAction(check.Action, params1);
							if (actionRes.SystemMessage != null) result.Message = actionRes.SystemMessage.ToString();
							bool actionIsProblem = false;
							if (actionRes.ResultData["IsProblem"] != null && actionRes.ResultData["IsProblem"] is bool) actionIsProblem = Convert.ToBoolean(actionRes.ResultData["IsProblem"]);

							if (actionRes.Result)
							{
								result.Result = 1; // akce se provedla, 1 = OK
								result.StartDate = dtStart;
								result.EndDate = DateTime.Now;

							}
							else
							{
								result.EndDate = DateTime.Now;
								result.StartDate = dtStart;
								result.Result = -1;
								// The exception text overrides the user message when both exist.
								// Without an ActionError the result's Error is used, and an error
								// that is still empty falls back to the system message.
								if (actionRes.ActionError != null)
								{
									if(!string.IsNullOrEmpty(actionRes.ActionError.UserMessage)) result.Error = actionRes.ActionError.UserMessage;
									if (actionRes.ActionError.LastException != null) result.Error = actionRes.ActionError.LastException.ToString();
								}
								else result.Error = actionRes.Error;

								if (string.IsNullOrEmpty(result.Error))
								{
									result.Error = result.Message;
								}
							}
						}

						else
						{
							if (string.IsNullOrEmpty(check.ClassName)) throw new ESystemCheckConfigError("System check '" + check.CheckIdent + "' Missing classname");

							// A type name given without an assembly is loaded from the
							// BusinessLayer assembly. Activator.CreateInstance with two strings
							// returns an ObjectHandle, which is unwrapped before the interface
							// test.
							string assemblyPath = check.GetAssembly();
							string typePath = check.GetTypeName();
							if (string.IsNullOrEmpty(assemblyPath) && !string.IsNullOrEmpty(typePath)) assemblyPath = "BusinessLayer";
							System.Runtime.Remoting.ObjectHandle o = Activator.CreateInstance(assemblyPath, typePath);

							ISystemChecker checker = o.Unwrap() as ISystemChecker;
							if (checker != null)
							{
								ISystemCheckRunResult runResult = checker.PerformCheck(params1);
								return runResult;
							}
							else
							{
								// A class that does not implement ISystemChecker is treated as a
								// configuration error. The throw lands in the catch below, which
								// replaces this error text with the full exception text.
								result.Result = -1;
								result.Error = "Class '" + check.ClassName + "' doesnt implement interface ISystemChecker";
								throw new ESystemCheckConfigError(result.Error);
							}
						}
					}
					catch (Exception ex)
					{
						// Exceptions become result -1 carrying the full exception text, and are
						// also stored as the last error; EInShopModuleActionIsNotExists is singled
						// out as -2.
						result.Result = -1;
						SetLastError(ex);
						result.Error = ex.ToString();

						if (ex is EInShopModuleActionIsNotExists) result.Result = -2;
					}
				}
				finally
				{
					LogSystemCheckRun(check, result, isPlanned, IDScheduledTaskRun);
				}
			}

			return result;
		}

		/// <summary>
		/// Writes one row per run through sp_write_SystemCheckLog.
		/// </summary>
		private void LogSystemCheckRun(SystemCheck check, SystemCheckRunResult runResult, bool isPlanned, int IDScheduledTaskRun)
		{
			try
			{
				//preventing InvalidDate exception
				if (runResult.EndDate == DateTime.MaxValue) runResult.EndDate = SqlDateTime.MaxValue.Value;
				if (runResult.StartDate == DateTime.MinValue) runResult.StartDate = SqlDateTime.MinValue.Value;
				string sql = "sp_write_SystemCheckLog";
				dbEngine.ExecuteProcedureNonQuery(sql,
																new SqlParameter("@intIDSystemCheck", check.IDSystemCheck)
																, new SqlParameter("@strCheckIdent", check.CheckIdent)
																, new SqlParameter("@bitIsPlanned", isPlanned)
																, new SqlParameter("@intIDScheduledTaskRun", IDScheduledTaskRun)
																, new SqlParameter("@datStartDate", runResult.StartDate)
																, new SqlParameter("@datEndDate", runResult.EndDate)
																, new SqlParameter("@intResult", runResult.Result)
																, new SqlParameter("@strError", runResult.Error)
																, new SqlParameter("@strMessage", runResult.Message)
																);
			}
			catch (Exception ex)
			{
				// A failure while logging is only stored as the last error, so it never changes or
				// hides the check's result.
				SetLastError(ex);
			}
		}


		#endregion

		#endregion

		#region Public methods

		public TimeSpan ElapsedTime
		{
			// Measured from _startTime with the local clock.
			get { return DateTime.Now - this._startTime; }
		}

		public static DateTime AppStartTime
		{
			get { return _appStartTime; }
		}

		public bool IsDisposed
		{
			get { return this._isDisposed; }
		}

		public System.Web.UI.Page Page
		{
			get
			{
				// Page throws only when the field is null and the manager is disposed; a live
				// manager that never got a page just returns null. The message carries the
				// creation reason and the disposing URL and stack, to trace use after disposal.
				if (this.page == null && this._isDisposed) throw new System.ObjectDisposedException("ShopManager.Page", "CreationReason: " + this._creationReason + "\nDisposingURL: " + this._disposingUrl + "\nDisposingStack: " + this._disposingStackTrace);
				return this.page;
			}
			set { this.page = value; }
		}

		public System.Web.SessionState.HttpSessionState HttpFrontEndSession
		{
			get
			{
				// Null outside an HTTP request.
				if(HttpContext.Current != null) return HttpContext.Current.Session;
				return null;
			}
		}

		/// <summary>
		/// The shop's own session wrapper, separate from the ASP.NET session that
		/// HttpFrontEndSession returns.
		/// </summary>
		public InshopSessionState FrontEndSession { get { return _sessionState; } }

		public DBEngine DBEngine
		{
			get
			{
				// Unlike Page and CacheManager, DBEngine and BusinessCore throw whenever their
				// field is null, whatever the disposed flag says.
				if (this.dbEngine == null) throw new System.ObjectDisposedException("ShopManager.DBEngine", "CreationReason: " + this._creationReason + "\nDisposingURL: " + this._disposingUrl + "\nDisposingStack: " + this._disposingStackTrace);
				return this.dbEngine;
			}
		}

		public CacheManager CacheManager
		{
			get
			{
				if (this.cacheManager == null && this._isDisposed) throw new System.ObjectDisposedException("ShopManager.CacheManager", "CreationReason: " + this._creationReason + "\nDisposingURL: " + this._disposingUrl + "\nDisposingStack: " + this._disposingStackTrace);
				return this.cacheManager;
			}
		}

		public IInShopLoginProtector LoginProtector
		{
			get { return this._LoginProtector; }
			set { this._LoginProtector = value; }
		}

		public BusinessLayer.BusinessCore BusinessCore
		{
			get
			{
				if (this.businessCore == null) throw new System.ObjectDisposedException("ShopManager.BusinessCore", "CreationReason: " + this._creationReason + "\nDisposingURL: " + this._disposingUrl + "\nDisposingStack: " + this._disposingStackTrace);
				return this.businessCore;
			}
		}

		/// <summary>
		/// Lets form parameters override where an action result renders. formpageidentifier sets
		/// the page identifier. formtemplate puts its template into the mainbar slot and, unless a
		/// page identifier was given, selects staticpage. Example: formtemplate=x.htm alone gives
		/// PageIdentifier staticpage and mainbar x.htm.
		/// </summary>
		public static void AssignActionResult(InShopModuleActionProcessorResult result, InShopModuleParametersTable parameters)
		{
			bool customPageIdentifierDefined = false;

			if (parameters.IsDefined("formpageidentifier", string.Empty))
			{
				result.PageIdentifier = (string)parameters.GetValue("formpageidentifier", typeof(string), string.Empty);
				customPageIdentifierDefined = true;
			}
			if (parameters.IsDefined("formtemplate", string.Empty))
			{
				if (!customPageIdentifierDefined) result.PageIdentifier = "staticpage";
				if (result.TemplatesPath == null) result.TemplatesPath = new Hashtable();
				result.TemplatesPath["mainbar"] = (string)parameters.GetValue("formtemplate", typeof(string), string.Empty);
			}
		}

		public LayoutModule.LayoutModule LayoutModule
		{
			get { return this.layoutModule; }
		}

		public ConfigManager ConfigManager
		{
			get { return this.configManager; }
		}

		public LogObject LogObject
		{
			get { return this.logObject; }
		}

		public Image GetImage(string ExternalID)
		{
			return this.layoutModule.GetImage(ExternalID);
		}

		/// <summary>
		/// Built on first access from the current engine, log, cache, business core and HTTP
		/// session, then reused. Throws ObjectDisposedException when businessCore is already gone.
		/// </summary>
		public InShopModuleInfrastructure Infrastructure
		{
			get
			{
				if (infrastructure == null)
				{
					if (businessCore == null) throw new ObjectDisposedException("Infrastructure");
					infrastructure = new InShopModuleInfrastructure(this.dbEngine, this.logObject, this.cacheManager, this.businessCore, this.HttpFrontEndSession, this);
				}
				return infrastructure;
			}
		}

		#endregion
	}
}
