/*
 * Wraps a loyalty web service proxy for the designer. The constructor reads the shop domain and
 * server credentials from configuration for the current warehouse and, when these checks pass,
 * logs in through the proxy, whose cookie container keeps the session. Later order and account
 * calls go through that same proxy instance and so depend on the earlier login. Only the order
 * summary lookup re-logs in after a not-logged-in failure; the other calls return service results
 * and let exceptions propagate.
 */
using System;
using System.Xml.Serialization;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.General.Context;
using Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService;

namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    class LoyaltyConnector
    {

        /// <summary>
        /// One proxy per connector; its cookie container carries the login session into every later
        /// call.
        /// </summary>
        private LoyaltyService.LoyaltyService _LoyaltyService = new LoyaltyService.LoyaltyService();
        /// <summary>
        /// Credentials are filled by CheckParameters only while still empty, so values already set
        /// are kept.
        /// </summary>
        private string _ServerUser = string.Empty;
        private string _ServerPassword = string.Empty;
        private string _ShopDomain = string.Empty;
        /// <summary>
        /// Set by tryLogin: true when Login returns without throwing, false when it throws.
        /// </summary>
        private bool _connected = false;

        public LoyaltyConnector()
        {
            // The container must exist before Login so the session cookie is stored and sent with
            // later requests.
            _LoyaltyService.CookieContainer = new System.Net.CookieContainer();
            
            // When configuration checks fail, no login is attempted and Connected stays false.
            if (CheckParameters(InstanceInfo.Infrastructure)) {
               
                tryLogin();
            }
        }

        private void tryLogin()
        {
            // The URL is set on every attempt, before Login, so a retry also targets the shop's
            // current service address.
            url = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("LoyaltyService.asmx");
            try
            {
                LoyaltyService.RequestResult checkres = _LoyaltyService.Login(_ServerUser, _ServerPassword);

                _connected = true;
            }
            catch (Exception)
            {
                // Any exception, network or credential, is swallowed here; callers learn of it
                // only through Connected.
                _connected = false;
            }
        }

        public bool Connected
        {
            get { return _connected; }
        }

        public string url
        {
            get { return _LoyaltyService.Url; }
            set
            {
                _LoyaltyService.Url = value;
            }
        }

        /// <summary>
        /// Returns false for null infrastructure, an empty shop domain, or a missing credential key
        /// in an existing section. If the section is absent it returns true with credentials left
        /// empty. For WarehouseIndex 2 the section read is "Shop.Connection.2".
        /// </summary>
        private bool CheckParameters(DesignerInfrastructure Infrastructure)
        {
            if (Infrastructure == null)  return false;

            _ShopDomain = Infrastructure.ConfigManager.GetShopDomain(Infrastructure.WarehouseIndex);
            if (_ShopDomain == string.Empty) return false;

            string sConfigSection = "Shop.Connection." + Infrastructure.WarehouseIndex.ToString();
            if (Infrastructure.ConfigManager.SectionExists(sConfigSection))
            {
                if (String.IsNullOrEmpty(_ServerUser))
                {
                    if (Infrastructure.ConfigManager.ValueExists(sConfigSection, "ServerUser"))
                    {
                        _ServerUser = Infrastructure.ConfigManager.ReadValue(sConfigSection, "ServerUser");
                    }
                    else return false;
                }

                if (String.IsNullOrEmpty(_ServerPassword))
                {
                    if (Infrastructure.ConfigManager.ValueExists(sConfigSection, "ServerPassword"))
                    {
                        _ServerPassword = Infrastructure.ConfigManager.ReadValue(sConfigSection, "ServerPassword");
                    }
                    else return false;
                }
            }

            return true;

        }

        public LoyaltyOrderRequestResult getOrderTransactions(Order order)
        {
            try {
                LoyaltyOrderRequestResult checkres = _LoyaltyService.getOrderSummary2(order.UniqueID);

                return checkres;
            }
            catch (Exception ex)
            {
                // Retries only when the exception chain contains EUserNotLogin and an earlier
                // login succeeded; then one new login and one repeat of the call are made.
                if ( Quaretix.InShop.Misc.General.StaticFunctions.ExceptionDeepSearch(ex, "EUserNotLogin")&& this._connected )
                {
                    this.tryLogin();
                    if (this._connected)
                    {
                        // A failure on the repeated call returns null instead of retrying again.
                        try { return _LoyaltyService.getOrderSummary2(order.UniqueID); }
                        catch (Exception) { return null; }
                    }
                }
                // All other failures also end here, so callers must handle a null result.
                return null;
            }
        }
      
        /// <summary>
        /// Unlike getOrderTransactions, this call has no re-login and lets exceptions propagate to
        /// the caller.
        /// </summary>
        public LoyaltyOrderRequestResult cancelOrderTransactions(Order order)
        {
            LoyaltyOrderRequestResult checkres = _LoyaltyService.cancelPointsToOrder(order.UniqueID);

            return checkres;
        }
        public LoyaltyOrderRequestResult commitOrderTransactions(Order order)
        {
            LoyaltyOrderRequestResult checkres = _LoyaltyService.commitPointsToOrder(order.UniqueID);

            return checkres;
        }

        public LoyaltyAccountRequestResult getSummary(string uniqueID,
                                                      LoyaltyTransactionFilterSetting filter)
        {
            LoyaltyAccountRequestResult checkres = _LoyaltyService.getAccountSummary(uniqueID, filter);

            return checkres;
        }

        public LoyaltyAccountRequestResult setValue(string uniqueID,
                                            double value,
                                            bool cancelWaiting,
                                            string remark, 
                                            LoyaltyTransactionFilterSetting filter)
        {
            // The service takes remark before cancelWaiting, the reverse of this method's
            // parameter order.
            LoyaltyAccountRequestResult checkres = _LoyaltyService.setAccountPointsValues(uniqueID, value, remark, cancelWaiting, filter);

            return checkres;
        }

        public LoyaltyAccountRequestResult makeTransaction(string uniqueID,
                                          double value,
                                          string remark, 
                                          LoyaltyTransactionFilterSetting filter)
        {
            // An empty string is passed as makeDeposit's fourth argument.
            LoyaltyAccountRequestResult checkres = _LoyaltyService.makeDeposit(uniqueID, value, remark, string.Empty, filter);

            return checkres;
        }
        public LoyaltyRequestResult suspendAccount(string uniqueID, string remark)
        {
            LoyaltyRequestResult checkres = _LoyaltyService.SuspendAccount(uniqueID, remark);

            return checkres;
        }
        public LoyaltyRequestResult resumeAccount(string uniqueID, string remark)
        {
            LoyaltyRequestResult checkres = _LoyaltyService.ResumeAccount(uniqueID, remark);

            return checkres;
        }
        internal LoyaltyRequestResult CreateAccount(string uniqueID)
        {
            LoyaltyRequestResult checkres = _LoyaltyService.CreateAccount(uniqueID);

            return checkres;
        }
    }
}
