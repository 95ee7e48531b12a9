using System;
using System.Collections.Generic;
using System.Web;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Modules.Catalogue
{
    /// <summary>
    /// Processor of the shop's sign-in, DoLogin (the administration's login form posts it): the
    /// account of UserName and Password signs in through the business layer, the visitor's session
    /// ends and the account's session is the visitor's from now on; then the action queued for
    /// after the sign-in runs (WebAdmin queues itself), else the welcome page. A wrong name or
    /// password is refused (the shop's error page): the visitor stays signed in as before and the
    /// queued action stays queued.
    /// </summary>
    public class LoginActionProcessor : IInShopModuleActionProcessor
    {
        private InShopModuleInfrastructure _infrastructure;

        public bool RegisterActionProcessor() { return true; }

        public bool Initialize(InShopModuleInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            return infrastructure != null;
        }

        public List<InShopModuleActionInfo> GetSupportedActions()
        {
            InShopModuleActionInfo login = new InShopModuleActionInfo("DoLogin", "Signs an account in");
            login.ActionParameters.Add(new InShopModuleActionInfoParam("UserName", "User name of the account", string.Empty, true));
            login.ActionParameters.Add(new InShopModuleActionInfoParam("Password", "Password of the account", string.Empty, true));
            return new List<InShopModuleActionInfo> { login };
        }

        public List<InshopModulePageIdentifierInfo> GetSupportedPageIdentifiers()
        {
            return new List<InshopModulePageIdentifierInfo>();
        }

        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters)
        {
            if (actionName.ToLowerInvariant() != "dologin")
                throw new EInShopModuleActionIsNotExists(actionName);
            IBaseShopManager sm = _infrastructure.BaseShopManager;
            BusinessCore core = _infrastructure.BusinessCore;
            string userName = (string)parameters.GetValue("UserName", typeof(string), string.Empty);
            string password = (string)parameters.GetValue("Password", typeof(string), string.Empty);
            string ipAddress = HttpContext.Current != null ? HttpContext.Current.Request.UserHostAddress : string.Empty;
            if (sm.LoginProtector != null && !sm.LoginProtector.CanLogin(ipAddress, userName))
                throw new EAccountHasNotRight(userName);
            Session visitor = core.UserSession;
            Session session;
            try
            {
                session = core.Login(userName, password);
            }
            catch (Exception ex)
            {
                if (sm.LoginProtector != null)
                    sm.LoginProtector.WriteFailedLogin(userName, password, ipAddress);
                // the shop's error page; the action queued for after the sign-in stays queued
                _infrastructure.SetLastError(ex);
                InShopModuleActionProcessorResult refused = new InShopModuleActionProcessorResult(false, "error");
                refused.NextAction = sm.NextAction;
                return refused;
            }
            if (visitor != null)
            {
                visitor.SignedAsDeleted();
                visitor.Save();
            }
            session.UserNest = core.GetNest("Server");
            sm.UpdateSessionParams(session);
            if (sm.LoginProtector != null)
                sm.LoginProtector.WriteSuccessLogin(session.UserAccount, ipAddress);

            InShopNextAction next = sm.NextAction;
            if (next == null || string.IsNullOrEmpty(next.NextActionName))
                return new InShopModuleActionProcessorResult(true, "welcome");
            sm.NextAction = null;
            return sm.ProcessAction(next.NextActionName, next.Parameters ?? new InShopModuleParametersTable());
        }
    }
}
