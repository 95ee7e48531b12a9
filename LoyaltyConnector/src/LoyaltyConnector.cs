using System.Net;
using LoyaltyConnector.LoyaltyService;

namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    /// <summary>
    /// The shop's loyalty service for one shop connection (service address, exchange user and password): logs in when
    /// built and keeps the session; changes the points accounts of several customers (by their UniqueID) at once.
    /// </summary>
    public class LoyaltyConnector
    {
        private readonly global::LoyaltyConnector.LoyaltyService.LoyaltyService _LoyaltyService = new global::LoyaltyConnector.LoyaltyService.LoyaltyService();

        /// <summary>
        /// Logs in at the service at url; a refused login leaves Connected false (the refusal's text in LoginError).
        /// </summary>
        public LoyaltyConnector(string url, string serverUser, string serverPassword)
        {
            _LoyaltyService.Url = url;
            _LoyaltyService.CookieContainer = new CookieContainer();
            LoyaltyRequestResult login = _LoyaltyService.Login(serverUser, serverPassword);
            Connected = login.Result;
            LoginError = login.Error;
        }

        public bool Connected { get; private set; }

        public string LoginError { get; private set; }

        /// <summary>
        /// Resumes the suspended points accounts; one result per account in the given order.
        /// </summary>
        public LoyaltyRequestResult[] resumeAccounts(string[] uniqueIDs, string remark)
        {
            LoyaltyRequestResult[] results = new LoyaltyRequestResult[uniqueIDs.Length];
            for (int i = 0; i < uniqueIDs.Length; i++)
                results[i] = _LoyaltyService.ResumeAccount(uniqueIDs[i], remark);
            return results;
        }

        /// <summary>
        /// Suspends the points accounts; one result per account in the given order.
        /// </summary>
        public LoyaltyRequestResult[] suspendAccounts(string[] uniqueIDs, string remark)
        {
            LoyaltyRequestResult[] results = new LoyaltyRequestResult[uniqueIDs.Length];
            for (int i = 0; i < uniqueIDs.Length; i++)
                results[i] = _LoyaltyService.SuspendAccount(uniqueIDs[i], remark);
            return results;
        }

        /// <summary>
        /// Adds value points (negative takes them away) to the account.
        /// </summary>
        public LoyaltyAccountRequestResult makeDeposit(string uniqueID, double value, string remark)
        {
            return _LoyaltyService.makeDeposit(uniqueID, value, remark);
        }

        /// <summary>
        /// Sets the account's points to value.
        /// </summary>
        public LoyaltyAccountRequestResult setValue(string uniqueID, double value, string remark)
        {
            return _LoyaltyService.setAccountPointsValues(uniqueID, value, remark);
        }
    }
}
