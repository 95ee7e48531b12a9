/*
 * Event data that pairs an action name with a flag saying whether that action is defined; deriving
 * from EventArgs lets it travel through standard event handlers.
 */
using System;
using System.Collections.Concurrent;
using System.Data.Common;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.EventsModule;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.SharedUtils;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.ResourceProvider;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager
{
    public class ActionDefinedArgs : EventArgs
    {
        /// <summary>
        /// Starts as an empty string, so an instance built with the parameterless constructor has
        /// an empty name rather than null.
        /// </summary>
        public string ActionName = string.Empty;
        public bool IsDefined = false;

        public ActionDefinedArgs(string actName, bool isDef)
        {
            ActionName = actName;
            IsDefined = isDef;
        }

        /// <summary>
        /// Leaves both defaults in place: an empty name and a false flag.
        /// </summary>
        public ActionDefinedArgs() { }
    }    
}
