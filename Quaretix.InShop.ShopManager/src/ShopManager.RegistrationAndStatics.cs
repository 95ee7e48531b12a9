/*
 * Checks registration, account and address input against the obligatory-field tags in the shop
 * configuration. Each missing field name is added to an Error's UserArray, and LastException is
 * set to EMissingEntry. The same field filtering decides whether a logged-in user's registration
 * is complete. The file also declares static state shared by every ShopManager in the app domain:
 * availability and page counters, the RunLocker instances that keep background actions from
 * running at the same time, the async-action registries, and a hosting shutdown hook that cancels
 * a running XML export.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Web;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Performance;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc.Exceptions;
using System.Text.RegularExpressions;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.UrlRewriteMicropipeline;
using System.Web.Hosting;
using System.Web.UI;
using Quaretix.InShop.Misc.Security;

namespace Quaretix.InShop.ShopManager {
	public partial class ShopManager: IDisposable, IBaseShopManager {

		#region Misc stuff

		#region Check for obliged records
		/// <summary>
		/// Takes field names from GetObligedFieldNames and filters them in this order: not present
		/// in parameters (when onlyExisting), listed in OmitFields, outside onlyPrefixes, inside
		/// omitPrefixes. Each field that survives the filters and has no defined value is reported.
		/// Returns null when nothing is missing.
		/// </summary>
		private Error CheckObligedEntries(LayoutModule.Tag config, string regType, InShopModuleParametersTable parameters, bool onlyExisting, string[] onlyPrefixes, string[] omitPrefixes) {
			Error userError = null;
			string[] omitFields = null;
			// OmitFields may arrive as a string array or as a semicolon-separated string, for
			// example "Subject.Phone;Subject.Fax", which gives two entries. Any other type, or an
			// empty string, leaves omitFields null, so no field is omitted.
			if (parameters.ContainsKey("OmitFields")) {
				object omitData = parameters["OmitFields"];
				if (omitData is string[]) omitFields = (string[])omitData;
				else if (omitData is string) {
					string strOmit = (string)omitData;
					if (!string.IsNullOrEmpty(strOmit)) {
						omitFields = strOmit.Split(';');
					}
				}
			}
			List<string> obliged = GetObligedFieldNames(config);
			foreach (string obligedFieldName in obliged) {
				if (onlyExisting) {
					if (!parameters.ContainsKey(obligedFieldName)) continue;
				}
				if (omitFields != null) {
					if (ArrayContains(omitFields, obligedFieldName)) continue;
				}
				// A field without a dot has an empty prefix. Such a field passes this filter only
				// if onlyPrefixes itself contains an empty string.
				if (onlyPrefixes != null) {
					string prefix = getPrefix(obligedFieldName);
					if (!ArrayContains(onlyPrefixes, prefix))
						continue;
				}
				// Both the one-segment and the two-segment prefix are tested. For
				// "Subject.InvoiceAddress.Street" these are "Subject" and
				// "Subject.InvoiceAddress", and either one in omitPrefixes skips the field. Empty
				// prefixes never match here.
				if (omitPrefixes != null) {
					string prefix = getPrefix(obligedFieldName);
					if (!string.IsNullOrEmpty(prefix) && ArrayContains(omitPrefixes, prefix)) {
						continue;
					}
					prefix = getPrefix2(obligedFieldName);
					if (!string.IsNullOrEmpty(prefix) && ArrayContains(omitPrefixes, prefix)) {
						continue;
					}
				}
				if (!parameters.IsDefinedEx(obligedFieldName, string.Empty)) {
					// When the registration type starts with "person" after leading whitespace is
					// trimmed, company fields are not required. This comparison is case-sensitive,
					// unlike the lowercased one in the address checks.
					if (regType != string.Empty && regType.TrimStart().StartsWith("person")) {
						if (IsFirmField(obligedFieldName)) {
							continue;
						}
					}
					// The Error is created on the first missing field, so a null return means
					// complete input. Field names accumulate, while LastException is replaced by a
					// fresh EMissingEntry each time.
					if (userError == null) userError = new Quaretix.InShop.Modules.Error();
					if (userError.UserArray == null) userError.UserArray = new System.Collections.ArrayList();
					userError.LastException = new Quaretix.InShop.Misc.Exceptions.EMissingEntry();
					userError.UserArray.Add(obligedFieldName);
				}
			}
			return userError;
		}

		/// <summary>
		/// Runs the same filtering as CheckObligedEntries but only for names accepted by
		/// isEmailEntry. With oneIsEnough, the first email field that has a value sets foundField
		/// and returns null at once, discarding any misses collected before it. Otherwise
		/// foundField stays null and every missing email field is reported.
		/// </summary>
		private Error CheckObligedEmailEntries(LayoutModule.Tag config, string regType, InShopModuleParametersTable parameters, bool onlyExisting, string[] onlyPrefixes, bool oneIsEnough, out string foundField) {
			Error userError = null;
			foundField = null;
			string[] omitFields = null;
			List<string> obliged = GetObligedFieldNames(config);
			foreach (string obligedFieldName in obliged) {
				if (onlyExisting) {
					if (!parameters.ContainsKey(obligedFieldName)) continue;
				}
				if (omitFields != null) {
					if (ArrayContains(omitFields, obligedFieldName)) continue;
				}
				if (onlyPrefixes != null) {
					string prefix = getPrefix(obligedFieldName);
					// Unlike CheckObligedEntries, a field with no prefix always passes this
					// filter.
					if (!string.IsNullOrEmpty(prefix) && !ArrayContains(onlyPrefixes, prefix))
						continue;
				}
				if (!isEmailEntry(obligedFieldName)) {
					continue;
				}
				if (!parameters.IsDefinedEx(obligedFieldName, string.Empty)) {
					if (regType != string.Empty && regType.TrimStart().StartsWith("person")) {
						if (IsFirmField(obligedFieldName)) {
							continue;
						}
					}
					if (userError == null) userError = new Error();
					if (userError.UserArray == null) userError.UserArray = new ArrayList();
					userError.LastException = new EMissingEntry();
					userError.UserArray.Add(obligedFieldName);
				} else {
					if (oneIsEnough) {
						foundField = obligedFieldName;
						return null;
					}
				}
			}
			return userError;
		}

		/// <summary>
		/// Returns the text before the first dot only when a dot exists: "Subject.Email" gives
		/// "Subject", and "Email" gives an empty string.
		/// </summary>
		private string getPrefix(string fieldName) {
			string[] parts = fieldName.Split('.');
			if (parts.Length > 1) return parts[0];
			else return string.Empty;
		}

		/// <summary>
		/// Needs at least three segments: "Subject.InvoiceAddress.Street" gives
		/// "Subject.InvoiceAddress", while "Subject.Email" gives an empty string.
		/// </summary>
		private string getPrefix2(string fieldName) {
			string[] parts = fieldName.Split('.');
			if (parts.Length > 2) return parts[0] + "." + parts[1];
			else return string.Empty;
		}
		#endregion

		#region Address checks
		/// <summary>
		/// If the named config does not exist (EdbItmNotExists), the tag stays null and the method
		/// returns null without any checks. Otherwise it runs three steps: required fields, then
		/// optional e-mail/phone validity, then a zip-code pattern. regType must not be null,
		/// because TrimStart is called on it for each matching field.
		/// </summary>
		public Error CheckAddressValidity(string config, string regType, string addressType, Address address) {
			Error userError = null;
			LayoutModule.Tag AccountInfo = null;
			try {
				AccountInfo = (LayoutModule.Tag)GetConfig(config);
			} catch (EdbItmNotExists) {
			}
			if (AccountInfo != null) {
				List<string> obliged = GetObligedFieldNames(AccountInfo);
				foreach (string obligedFieldName in obliged) {
					// The prefix match ignores case. For addressType "InvoiceAddress" and the
					// field "invoiceaddress.Street", the name read from the address is "Street",
					// because the substring skips the addressType length plus the dot.
					if (obligedFieldName.ToLower().StartsWith(addressType.ToLower() + ".")) {
						// check if value for field is defined
						string name = obligedFieldName.Substring(addressType.Length + 1);
						if (true) {
							if (IsFirmField(name) && regType.TrimStart().ToLower().StartsWith("person")) {
								continue;
							}
							object val = null;
							// With a null address, val stays null, so every required, non-company
							// field of this address type is reported as missing.
							if (address != null) val = address.GetValue(name);
							if (val == null || (val is string && (string)val == string.Empty)) {
								if (userError == null) userError = new Error();
								if (userError.UserArray == null) userError.UserArray = new ArrayList();
								userError.LastException = new EMissingEntry();
								userError.UserArray.Add(obligedFieldName);
							}
						}
					}
				}
				// validity is checked only if above is without errors
				if (userError == null) {
					// A true "checkvalidity" tag property turns validation on. If that property is
					// absent or false, the "validatezip" session value decides, defaulting to
					// false when it cannot be converted.
					bool checkValidity = false;
					LayoutModule.TagProperties tgPrp = AccountInfo.GetTagProperty("checkvalidity", true);
					if (tgPrp != null && (bool)tgPrp.GetTagPropertyValue()) checkValidity = true;
					else {
						object oVal = LoadDataFromSession("validatezip");
						if (oVal != null) checkValidity = StaticFunctions.ConvertToBool(oVal, false);
					}
					// without an address there is no e-mail or phone to check
					if (checkValidity && address != null) {
						InShopModuleParametersTable parameters = new InShopModuleParametersTable();
						parameters.Add(addressType + ".email", address.Email);
						parameters.Add(addressType + ".phone", address.Phone);
						string[] onlyPrefixes = { addressType };
						// userError is still null at this point, so the result of CheckValidity,
						// limited to existing keys under the addressType prefix, becomes the
						// method's result.
						userError = CheckValidity(parameters, true, onlyPrefixes);
					}
				}
				// The zip check runs whatever the earlier steps found, and it can add to an error
				// returned by CheckValidity. The pattern comes from the key "ZipCode_Country_"
				// plus the address's country text code. Regex.IsMatch looks for a match anywhere
				// in the string, so only a pattern anchored with ^ and $ constrains the whole zip
				// code.
				Hashtable inputValidationProperties = configManager.ReadValues("Shop.InputValidation");
				if (inputValidationProperties != null && address != null) {
					if (inputValidationProperties.ContainsKey("ZipCode_Country_" + address.CountryTextCode)) {
						string sRegEx = inputValidationProperties["ZipCode_Country_" + address.CountryTextCode].ToString();
						if (!Regex.IsMatch(address.ZipCode, sRegEx)) {
							if (userError == null) userError = new Error();
							if (userError.UserArray == null) userError.UserArray = new ArrayList();
							userError.LastException = new ENotValidZipForCountry();
							userError.UserArray.Add("ZipCode");
						}
					}
				}
			}
			return userError;
		}

		/// <summary>
		/// Same required-field pass as CheckAddressValidity, but only for e-mail entries, and with
		/// no validity or zip-code step. A missing config again yields null.
		/// </summary>
		public Error CheckAddressEmailValidity(string config, string regType, string addressType, Address address) {
			Error userError = null;
			LayoutModule.Tag AccountInfo = null;
			try {
				AccountInfo = (LayoutModule.Tag)GetConfig(config);
			} catch (EdbItmNotExists) {
			}
			if (AccountInfo != null) {
				List<string> obliged = GetObligedFieldNames(AccountInfo);
				foreach (string obligedFieldName in obliged) {
					if (obligedFieldName.ToLower().StartsWith(addressType.ToLower() + ".")) {
						// check if value for field is defined
						string name = obligedFieldName.Substring(addressType.Length + 1);
						if (!isEmailEntry(name)) {
							continue;
						}
						if (true) {
							if (IsFirmField(name) && regType.TrimStart().ToLower().StartsWith("person")) {
								continue;
							}
							object val = null;
							if (address != null) val = address.GetValue(name);
							if (val == null || (val is string && (string)val == string.Empty)) {
								if (userError == null) userError = new Error();
								if (userError.UserArray == null) userError.UserArray = new ArrayList();
								userError.LastException = new EMissingEntry();
								userError.UserArray.Add(obligedFieldName);
							}
						}
					}
				}
			}
			return userError;
		}

		private bool IsFirmField_DEPRECATED(LayoutModule.TagProperties tgProperties) {
			bool result = false;
			result = IsFirmField(tgProperties.Name);
			return result;
		}

		/// <summary>
		/// Matching ignores case. Names starting with "subject.firm" count as company fields, as do
		/// the companyid, firmname and taxid fields of the delivery or invoice address. The bare
		/// names count only on an exact match: "TaxId" matches but "TaxIdNote" does not, while
		/// "DeliveryAddress.TaxIdNote" matches through the prefix rule.
		/// </summary>
		private bool IsFirmField(string fieldName) {
			bool result = false;
			result = fieldName.ToLower().StartsWith("subject.firm");
			if (!result) {
				// added because DeliveryAddress.CompanyId and DeliveryAddress.FirmName are available to logged user matter of type
				result = fieldName.ToLower().StartsWith("deliveryaddress.companyid");
				if (!result) result = fieldName.ToLower().StartsWith("deliveryaddress.firmname");
				if (!result) result = fieldName.ToLower().StartsWith("deliveryaddress.taxid");
				if (!result) result = fieldName.ToLower().StartsWith("invoiceaddress.taxid");
				if (!result) result = fieldName.ToLower().StartsWith("invoiceaddress.companyid");
				if (!result) result = fieldName.ToLower().StartsWith("invoiceaddress.firmname");
				if (!result) result = fieldName.ToLower() == "companyid" || fieldName.ToLower() == "firmname" || fieldName.ToLower() == "taxid";
			}
			return result;
		}

		#endregion

		#region RegistrationFinished
		/// <summary>
		/// Reads the "ObligedRegistrationEntries" tag. A property counts as required when its
		/// value, cast to bool, is true. Names containing "firm." in any case are dropped. The
		/// result keeps config order and still carries prefixes such as "Account.".
		/// </summary>
		public IEnumerable<string> GetRequiredRegistrationFields() {
			List<string> result = new List<string>();
			LayoutModule.Tag obligedNames = GetConfig("ObligedRegistrationEntries") as LayoutModule.Tag;
			for (int i = 0; i < obligedNames.TagProperties.Count; i++) {
				if ((bool)obligedNames.TagProperties[i].GetTagPropertyValue()) {
					if (!obligedNames.TagProperties[i].Name.ToLower().Contains("firm.")) result.Add(obligedNames.TagProperties[i].Name);
				}
			}
			return result;
		}

		/// <summary>
		/// Anonymous users and accounts without a Subject are never finished. Otherwise the scan
		/// stops at the first missing field, because only an empty list means finished.
		/// </summary>
		public bool IsRegistrationFinished() {
			if (IsAnonymousUser) return false;
			Account userAccount = BusinessCore.UserSession.UserAccount;
			if (userAccount.Subject == null) {
				return false;
			}
			List<string> missingFields = getMissingRegistrationFields(true);
			return (missingFields.Count == 0);
		}

		public List<string> GetMissingRegistrationFields() {
			return getMissingRegistrationFields(false);
		}

		/// <summary>
		/// Returns the names with the "account." prefix removed, which is also the form used to
		/// read values and to match the unchecked list. stopAtFirst limits the result to at most
		/// one entry.
		/// </summary>
		private List<string> getMissingRegistrationFields(bool stopAtFirst) {
			Account userAccount = BusinessCore.UserSession.UserAccount;
			EnumAccountType userType = userAccount.GetAccountType();
			var requiredFields = GetRequiredRegistrationFields();
			string[] uncheckedFields = getUncheckedFieldsForFinishedRegistration();
			List<string> result = new List<string>();
			foreach (string requiredField in requiredFields) {
				if (requiredField.ToLower() == "checkvalidity") continue;
				// Company fields are skipped for person (customer) accounts, as the "person" rule in
				// the address checks does.
				if (userType == EnumAccountType.Customer && IsFirmField(requiredField)) continue;
				string fieldname = requiredField;
				// "account." is eight characters long, so "Account.Email" becomes "Email". Names
				// such as "Subject.ContactAddress.Street" stay unchanged.
				if (fieldname.ToLower().StartsWith("account.")) fieldname = fieldname.Substring(8);
				if (fieldname.ToLower() == ("password")) continue;
				object value = userAccount.GetValue(fieldname);
				if (value == null || (value is string && (string)value == "")) {
					// A missing invoice-address field is accepted when the Subject has no invoice
					// address but does have a contact address with that value. For example,
					// "Subject.InvoiceAddress.City" is looked up as "subject.contactaddress.city".
					if (requiredField.ToLower().StartsWith("subject.invoiceaddress")) {
						if (userAccount.Subject.InvoiceAddress == null && userAccount.Subject.ContactAddress != null) {
							value = userAccount.GetValue(requiredField.ToLower().Replace(".invoiceaddress", ".contactaddress"));
							if (value != null && value.ToString() != string.Empty) continue;
						}
					}
					// The unchecked list holds lowercase names, and they are compared with the
					// lowercased, prefix-stripped field name, so entries must be written without
					// "account.".
					if (uncheckedFields != null && Array.IndexOf(uncheckedFields, fieldname.ToLower()) != -1) continue;
					result.Add(fieldname);
					if (stopAtFirst) break;
				}
			}
			return result;
		}

		/// <summary>
		/// Reads the semicolon-separated appSetting "PartialRegistration.UncheckedFields" and
		/// lowercases it. A missing or empty setting gives null, which means no field is exempt.
		/// </summary>
		private string[] getUncheckedFieldsForFinishedRegistration() {
			string value = System.Web.Configuration.WebConfigurationManager.AppSettings["PartialRegistration.UncheckedFields"];
			if (string.IsNullOrEmpty(value)) return null;
			return value.ToLower().Split(';');
		}

		#endregion

		#endregion

		#region Instance Management

		/// <summary>
		/// Registers with HostingEnvironment so that ASP.NET calls Stop when the app domain shuts
		/// down. The first, non-immediate call only requests cancellation and stays registered. If
		/// the object is still registered when the shutdown timeout runs out, the host calls Stop
		/// again with immediate set, and then it waits briefly and unregisters.
		/// </summary>
		internal class ShutdownHelper : IRegisteredObject {
			private ILogger _logger;

			public ShutdownHelper(ILogger logger) {
				_logger = logger;
			}

			public void Start() {
				HostingEnvironment.RegisterObject(this);
			}

			void IRegisteredObject.Stop(bool immediate) {
				BusinessCore.CancelXmlExport();
				if (_logger != null) _logger.Write("Stopping XMLFeed export by system call");
				if (immediate) {
					// Do something quick - we are probably out of time
					DateTime time = DateTime.Now;
					TimeSpan timeSpan = new TimeSpan(0);
					// Polls every 20 ms until the export reports itself cancelled or 100 ms have
					// passed, which means about five sleeps at most.
					while (!BusinessCore.IsXmlExportCancelled() && timeSpan.TotalMilliseconds < 100) {
						System.Threading.Thread.Sleep(20);
						timeSpan = DateTime.Now - time;
					}
					HostingEnvironment.UnregisterObject(this);
				}
			}

			/// <summary>
			/// Unregistering stops any further Stop callbacks for this object.
			/// </summary>
			public void Dispose() {
				HostingEnvironment.UnregisterObject(this);
			}
		}
		#endregion

		#region Available Performance stuff
		/// <summary>
		/// Static counters are shared by every ShopManager in the app domain, one per page category
		/// and time window. Two of the unfinished-page windows are slightly longer than a round
		/// span: one hour two minutes and eleven minutes.
		/// </summary>
		private static TimeSpanCounter _UnfinishedPages24HoursCounter = new TimeSpanCounter(new TimeSpan(24, 0, 0), 48, 2);
		private static TimeSpanCounter _UnfinishedPages1HourCounter = new TimeSpanCounter(new TimeSpan(1, 2, 0), 62, 2);
		private static TimeSpanCounter _UnfinishedPages10MinsCounter = new TimeSpanCounter(new TimeSpan(0, 11, 0), 30, 4);
		private static TimeSpanCounter _UserPages1HourCounter = new TimeSpanCounter(new TimeSpan(1, 0, 0), 12);
		private static TimeSpanCounter _ErrorPages24HoursCounter = new TimeSpanCounter(new TimeSpan(24, 0, 0), 24);
		private static TimeSpanCounter _ErrorPages1HourCounter = new TimeSpanCounter(new TimeSpan(1, 0, 0), 12);
		private static TimeSpanCounter _ErrorPages10MinsCounter = new TimeSpanCounter(new TimeSpan(0, 10, 0), 10);

		private static TimeSpanCounter _Pages10MinsCounter = new TimeSpanCounter(new TimeSpan(0, 10, 0), 10);
		private static TimeSpanCounter _Pages1HourCounter = new TimeSpanCounter(new TimeSpan(1, 0, 0), 12);
		private static TimeSpanCounter _Pages24HoursCounter = new TimeSpanCounter(new TimeSpan(24, 0, 0), 24);

		private static TimeSpanCounter _Long10sPages10MinsCounter = new TimeSpanCounter(new TimeSpan(0, 10, 0), 10);
		private static TimeSpanCounter _Long10sPages1HourCounter = new TimeSpanCounter(new TimeSpan(1, 0, 0), 12);
		private static TimeSpanCounter _Long10sPages24HoursCounter = new TimeSpanCounter(new TimeSpan(24, 0, 0), 24);

		private static TimeSpanCounter _Long30sPages10MinsCounter = new TimeSpanCounter(new TimeSpan(0, 10, 0), 10);
		private static TimeSpanCounter _Long30sPages1HourCounter = new TimeSpanCounter(new TimeSpan(1, 0, 0), 12);
		private static TimeSpanCounter _Long30sPages24HoursCounter = new TimeSpanCounter(new TimeSpan(24, 0, 0), 24);

		private static TimeSpanCounter _StartingWaitPages24HoursCounter = new TimeSpanCounter(new TimeSpan(24, 0, 0), 24);
		private static TimeSpanCounter _StartingWaitPages1HourCounter = new TimeSpanCounter(new TimeSpan(1, 0, 0), 12);
		private static TimeSpanCounter _StartingWaitPages10MinsCounter = new TimeSpanCounter(new TimeSpan(0, 10, 0), 10);

		private static TimeSpanCounter _Restart24HoursCounter = new TimeSpanCounter(new TimeSpan(24, 0, 0), 24);
		private static TimeSpanCounter _Restart1HourCounter = new TimeSpanCounter(new TimeSpan(1, 0, 0), 12);


		/// <summary>
		/// Static initializers in one file run in textual order, so the counters above already
		/// exist when FirstLoadAvailabilityCounters runs to set _availCountersLoaded. The last-save
		/// timestamp starts at zero.
		/// </summary>
		private static Quaretix.InShop.Misc.Cache.LockDateTime _lastAvailabilityCountersSave = new Quaretix.InShop.Misc.Cache.LockDateTime(0);
		private static object _availCountersLocker = new object();
		private static bool _availCountersLoaded = FirstLoadAvailabilityCounters();


		#endregion Available Performance Stuff

		#region inner modules call
		/// <summary>
		/// Filled once, during static initialization, by fillInnerModules.
		/// </summary>
		private static Dictionary<string, int> _InnerModules = fillInnerModules();
		#endregion

		#region Async actions
		/// <summary>
		/// Holds the time at which this class's static fields were initialized.
		/// </summary>
		private static DateTime _appStartTime = DateTime.Now;


		private static long _asyncRegIndex = 0;
		/// <summary>
		/// Thread-safe registries: async registrations map to long values, and finished
		/// registrations are kept in a concurrent queue.
		/// </summary>
		private static ConcurrentDictionary<AsyncActionRegistration, long> _registeredAsyncActions = new ConcurrentDictionary<AsyncActionRegistration, long>();

		private static ConcurrentQueue<AsyncActionRegistration> _lastFinishedActions = new ConcurrentQueue<AsyncActionRegistration>();

		/// <summary>
		/// Bundles everything needed for one async action run. InitialDelay holds seconds, as its
		/// constructor parameter name states.
		/// </summary>
		internal class WorkLoad {
			public int ID = 0;
			public AsyncActionTypeEnum ActionType;
			public int InitialDelay;
			public InShopModuleParametersTable Parameters;
			public string Caller;
			public ILogger Logger;

			public WorkLoad(int id, AsyncActionTypeEnum actionType, int initialDelaySeconds, InShopModuleParametersTable parameters,
				string caller, ILogger logger) {
				this.ID = id;
				this.ActionType = actionType;
				this.InitialDelay = initialDelaySeconds;
				this.Parameters = parameters;
				this.Caller = caller;
				this.Logger = logger;
			}
		}

		/// <summary>
		/// Each background job type has one RunLocker with no timeout. Event lockers are created
		/// per event name in _eventsLocks, whose keys ignore case, so "Export" and "EXPORT" share
		/// one locker.
		/// </summary>
		private static ShopManager.RunLocker _initCombinedPropertiesLock = new ShopManager.RunLocker("initCombinedPropertiesLock");
		private static ShopManager.RunLocker _precalcCombinedPropertiesLock = new ShopManager.RunLocker("precalcCombinedPropertiesLock");
		private static ShopManager.RunLocker _productSaveRulesLock = new ShopManager.RunLocker("productSaveRulesLock");
		private static ShopManager.RunLocker _generateXmlLock = new ShopManager.RunLocker("generateXmlLock");
		private static ShopManager.RunLocker _pricePrecalculationLock = new ShopManager.RunLocker("pricePrecalculationLock");
		private static ShopManager.RunLocker _reloadPickupPointsLock = new ShopManager.RunLocker("reloadPickupPointsLock");
		private static ShopManager.RunLocker _clearCacheLock = new ShopManager.RunLocker("clearCacheLock");
		private static ShopManager.RunLocker _loadCurrencyRatesLock = new ShopManager.RunLocker("loadCurrencyRatesLock");
		private static ShopManager.RunLocker _autogroupingLock = new ShopManager.RunLocker("autogroupingLock");
		private static ShopManager.RunLocker _remindCartsLock = new ShopManager.RunLocker("remindCartsLock");
		private static ShopManager.RunLocker _deleteRemovedFilesLock = new ShopManager.RunLocker("deleteRemovedFilesLock");
		private static ConcurrentDictionary<string, RunLocker> _eventsLocks = new ConcurrentDictionary<string, RunLocker>(StringComparer.CurrentCultureIgnoreCase);

		/// <summary>
		/// The inherited counter holds the number of active holders. Lock always increments it,
		/// whereas TryLock succeeds only when moving it from zero to one. The waiting and pending
		/// flags record whether a run is queued behind the lock.
		/// </summary>
		private class RunLocker: LockLong {
			private TimeSpan? _timeout;
			private string _name;
			private LockDateTime _startTime = new LockDateTime();
			private LockBool _waiting = new LockBool(false);
			private LockBool _pending = new LockBool(false);
			private LockDateTime _pendingStart = new LockDateTime();
			public RunLocker(string name) {
				_name = name;
			}
			public RunLocker(string name, TimeSpan timeout): this(name) {
				_timeout = timeout;
			}

			/// <summary>
			/// The start time is recorded only when the count becomes one, so it marks when the
			/// lock went from free to held, not each nested entry. TryLock does not update it.
			/// </summary>
			public void Lock() {
				var activeCount = base.Inc();
				ResetWaiting();
				if (activeCount == 1) _startTime.DateTime = DateTime.Now;
			}

			public string Name {
				get { return _name; }
				private set { _name = value; }
			}

			public TimeSpan? Timeout {
				get { return _timeout; }
			}

			public bool IsLocked() {
				return !IsZero();
			}

			public bool IsWaiting() {
				return _waiting.Bool;
			}

			/// <summary>
			/// The pending flag expires on its own: when it is read more than 10 seconds after
			/// SetPending, it is cleared and false is returned.
			/// </summary>
			public bool IsPending() {
				if (_pending.Bool) {
					if ((DateTime.Now - _pendingStart.DateTime).TotalSeconds > 10) _pending.Bool = false;
				}
				return _pending.Bool;
			}

			public bool TryLock() {
				long oldValue = Interlocked.CompareExchange(ref _value, 1, 0);
				if (oldValue == 0 ) {
					ResetPending();
					ResetWaiting();
					return true;
				} else return false;
			}

			/// <summary>
			/// Decrements only while the count is non-zero, so an extra Unlock on a free locker
			/// leaves it at zero.
			/// </summary>
			public void Unlock() {
				if (IsLocked()) Dec();
			}

			internal void SetWaiting() {
				_waiting.Change(true);
				ResetPending();
			}

			internal void ResetWaiting() {
				_waiting.Change(false);
			}

			/// <summary>
			/// Moves a waiting run to pending and restarts the 10-second pending window.
			/// </summary>
			internal void ResetWaitingWithPending() {
				SetPending();
				_waiting.Change(false);
			}

			internal void SetPending() {
				_pendingStart.DateTime = DateTime.Now;
				_pending.Change(true);
			}

			internal void ResetPending() {
				_pending.Change(false);
			}
		}

		/// <summary>
		/// Serializable result of an async action. ToString includes Result and Message, plus the
		/// full text of Error when one is set. Details and the status flags are left out.
		/// </summary>
		[Serializable]
		public class AsyncActionResult {
			public bool Result = false;

			public string LastPhase { get; internal set; }
			public bool Skipped { get; internal set; }
			public bool Cancelled { get; internal set; }
			public bool Aborted { get; internal set; }

			public string Message;
			public string Details;
			public Exception Error;

			public override string ToString() {
				string result = "Result: " + Result.ToString() + ", Message: " + Message;
				if (Error != null) result += ", Error: " + Error.ToString();
				return result;
			}
		}

		private static ConcurrentDictionary<KnownSystemError, SystemErrorRegistration> _sysErrors = new ConcurrentDictionary<KnownSystemError, SystemErrorRegistration>();

		private partial class AsyncAction: IAsyncAction {
			private AsyncActionTypeEnum _type;
			private string _actionName;
			private RunLocker _runLocker;
			private RunLock _inplaceRunLock;
			private InShopModuleParametersTable _parameters;
			private Func<InShopModuleParametersTable, AsyncActionRegistration, ILogger, System.Threading.Tasks.Task<AsyncActionResult>> _callProc;
			private string _caller;
			private ILogger _logger;
			private List<AsyncActionTypeEnum> _waitForActions = new List<AsyncActionTypeEnum>();
			private List<RunLocker> _waitForLocks = new List<RunLocker>();

			/// <summary>
			/// EVENT and PRODUCTEVENT actions take a locker keyed by the "EventName" parameter,
			/// defaulting to "Event". Every other type uses its fixed per-type locker. Because
			/// parameters are read before EnsureParameters runs, event actions need a non-null
			/// parameters table.
			/// </summary>
			internal AsyncAction(AsyncActionTypeEnum type,
				InShopModuleParametersTable parameters, Func<InShopModuleParametersTable, AsyncActionRegistration, ILogger, System.Threading.Tasks.Task<AsyncActionResult>> callProc,
				string caller, ILogger logger) {
				_type = type;
				_actionName = type.ToString();
				if (type != AsyncActionTypeEnum.EVENT && type != AsyncActionTypeEnum.PRODUCTEVENT) _runLocker = getRunLockerByType(type);
				else _runLocker = getRunLockerForEvent(parameters.GetValue("EventName", "Event"));
				_inplaceRunLock = getInplaceRunLockByType(type);
				_waitForActions = GetWaitForListByType(type);
				_waitForLocks = GetWaitForLocks(_waitForActions);
				_parameters = EnsureParameters(parameters);
				_callProc = callProc;
				_caller = caller;
				_logger = logger;
			}

			/// <summary>
			/// A null table is replaced by an empty one. For GENERATESMALLCHANGESXML,
			/// "smallchangeonly" is set to true unless the caller already supplied it. The caller's
			/// own table is changed in place, since the same instance is returned.
			/// </summary>
			private InShopModuleParametersTable EnsureParameters(InShopModuleParametersTable parameters) {
				if (parameters == null) parameters = new InShopModuleParametersTable();
				if (_type == AsyncActionTypeEnum.GENERATESMALLCHANGESXML) {
					if (!parameters.ContainsKey("smallchangeonly")) parameters.Add("smallchangeonly", true);
				}
				return parameters;
			}
		}
		#endregion Async actions

		#region Login Sharing
		private static LoginSharingTable _loginSharingTable = new LoginSharingTable();
		#endregion

		#region Templates
		private static ConcurrentDictionary<string, PhysFileHolder> _templatePhysPaths = new ConcurrentDictionary<string, PhysFileHolder>();
		#endregion

		#region Shop domains

		private static object _usedDomainsLock = new object();

		#endregion

		#region Tag processor module call
		/// <summary>
		/// Each entry is either a single address or a dash-separated from-to range.
		/// </summary>
		private static string[] AdminAllowedIPRanges = new string[] { "203.0.113.101", "127.0.0.1", "203.0.113.0-203.0.113.255" };

		#endregion

		#region Multilingual requests for grids
		private static object _reservationLoadLock = new object();
		#endregion

		#region Exception logging
		private static object LogFileLock = new object();

		#endregion

		private static LogLimiter _LogLimiter = new ShopManager.LogLimiter(10, 60);

		#region Static Timelogging
		private static TimeLogTree _staticTimeLog = null;
		#endregion

		#region Database connection status
		/// <summary>
		/// Starts at zero, so the first connection report is not held back by an earlier timestamp.
		/// </summary>
		private static LockDateTime _lastDBConnectionReport = new LockDateTime(0);

		private static DBConnectionStatus _dbConnectionStatus = new DBConnectionStatus();
		#endregion

		#region Cache clearing check
		/// <summary>
		/// Starts deactivated for the whole app domain.
		/// </summary>
		private static bool _cacheClearCheckingActivated = false;
		#endregion


		#region Product Save Rules
		/// <summary>
		/// Lowercase product field names, kept as one static array shared by all instances.
		/// </summary>
		private static string[] ProductTextConstraints =
			new string[] { "productcataloguenumber", "productname", "productdescription", "enhanceddescription", "productenhanceddescription",
						"productkeywords", "usertext1", "usertext2", "usertext3", "usertext4", "usertext5", "usertext6", "usertext7", "usertext8",
						"usertext9", "usertext10" };
		#endregion

		#region Static text rules

		/// <summary>
		/// Values are nullable, so a key stored with null is distinct from a key that has not been
		/// cached yet.
		/// </summary>
		private static ConcurrentDictionary<string, ParseType?> _parseTypeForTagProperties = new ConcurrentDictionary<string, ParseType?>();
		#endregion

		#region Product than/max count sanitization
		/// <summary>
		/// A single reservations table is shared across all requests in the app domain.
		/// </summary>
		private static ProductsTempReservationsTable _ProductsTempReservationsTable = new ProductsTempReservationsTable();
		#endregion
	}
}
