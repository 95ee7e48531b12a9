/*
 * Holds the module's process-wide static state: the module control, the infrastructure copy, the
 * invoker and module instance set by DashBoard, and GUIDs and item IDs of other modules. It also
 * provides an internet check. That check resolves a configurable host name and caches the result
 * for 15 seconds. The lookup is asynchronous, and its callback updates the cached result and
 * raises success or failure events.
 */
using System;
using ConfigManager;
using System.Net.NetworkInformation;
using System.Net;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    class InstanceInfo
    {
        public static ModuleControl Instance = null;
        public static InterModuleMethodInvoker Invoker = null;
        public static DesignerInfrastructure Infrastructure = null;
        public static IDesignerModule ModuleInstance = null;
        /// <summary>
        /// When ModuleInstance is a DashBoard, ModuleName is the type name, so this returns
        /// "Modules.DashBoard". It requires InitInfrastructure to have set ModuleInstance.
        /// </summary>
        public static string GetSQLConfigModuleSectionName()
        {
            return string.Format("Modules.{0}", ModuleInstance.ModuleName);
        }

        /// <summary>
        /// Catalogue
        /// </summary>
        public static Guid CatalogueModuleGuid = new Guid("{1D518F87-CD77-405d-97EE-C0621487B75A}");
        public static int CatalogueGoodsItemID = 111003;

        /// <summary>
        /// Orders
        /// </summary>
        public static Guid OrdersModuleGuid = new Guid("{BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9}");
        public static int OrdersTreeItemID = 700100;

        /// <summary>
        /// Scheduler
        /// </summary>
        public static Guid SchedulerModuleGuid = new Guid("{1D518A66-CD77-405d-97EE-C0621487B444}");
        public static int SchedulerTreeItemID = 151005;

        public static bool Suspended { get; set; }

        /// <summary>
        /// InternetConnection
        /// </summary>
        public static InternetConnection InternetConnection = new InternetConnection();

        /// <summary>
        /// EETSettings
        /// </summary>
        public static Guid EETSettingsModuleGuid = new Guid("{304639A5-76D9-4BC3-B1F4-B8EA25332D0A}");

    }

    class InternetConnection
    {
        public bool? IsGoogleTranslated;

        /// <summary>
        /// These fields are static, so every InternetConnection object shares one cache and one
        /// check time.
        /// </summary>
        private static DateTime _dateLastCheck = DateTime.MinValue;
        private static bool _lastCheckResult = false;
        private static bool _lastGoogleTranslated = false;

        /// <summary>
        /// A new check starts only when more than 15 seconds have passed since the last one. For
        /// example, a check at 10:00:00 serves every call until 10:00:15.
        /// </summary>
        public bool IsInternetConnected()
        {
            if (DateTime.Now > _dateLastCheck.AddSeconds(15))
            {
                _lastCheckResult = checkInternetConnected();
            }
            return _lastCheckResult;
        }

        private bool checkInternetConnected()
        {
            // The timestamp is set before the lookup, so calls made during a slow lookup return
            // the cached value instead of starting another check.
            _dateLastCheck = DateTime.Now;

            if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() == true)
            {
                IsGoogleTranslated = null;
                invokeGoogleTranslation();
                // The lookup finishes in a callback. The value tested here is whatever
                // IsGoogleTranslated holds when invokeGoogleTranslation returns. A later callback
                // writes _lastCheckResult directly, and the next cached read returns that outcome.
                if (IsGoogleTranslated != null)
                {
                    _lastGoogleTranslated = (bool)IsGoogleTranslated;
                    if ((bool)IsGoogleTranslated == true) return true;
                    else return false;
                }
                else return false;
            }
            return false;
        }
        private void invokeGoogleTranslation()
        {
            try
            {
                object state = null;
                IAsyncResult result = Dns.BeginGetHostEntry(DashBoardSettings.Read("InternetCheckHost", "www.google.com"), googleTranslationFinished, state);
            }
            catch (Exception)
            {
                IsGoogleTranslated = false;
            }
        }

        /// <summary>
        /// This callback is called by the asynchronous DNS operation and can run on a thread other
        /// than the UI thread. Event handlers that touch controls must take this into account.
        /// </summary>
        private void googleTranslationFinished(IAsyncResult result)
        {
            try
            {
                if (result != null)
                {
                    // EndGetHostEntry throws if resolution failed. The catch then records the
                    // failure and raises the failed event.
                    IPHostEntry entry = Dns.EndGetHostEntry(result);
                    IsGoogleTranslated = true;
                    _lastCheckResult = true;
                    if (OnGoogleTranslationSucceeded != null) OnGoogleTranslationSucceeded(this, EventArgs.Empty);
                }
            }
            catch
            {
                IsGoogleTranslated = false;
                _lastCheckResult = false;
                if (OnGoogleTranslationFailed != null) OnGoogleTranslationFailed(this, EventArgs.Empty);
            }
        }

        public event EventHandler OnGoogleTranslationFailed;
        public event EventHandler OnGoogleTranslationSucceeded;
    }
}
