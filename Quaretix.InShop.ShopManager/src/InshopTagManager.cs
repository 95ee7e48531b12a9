/*
 * Registers advanced tag plug-ins from an assembly file in the database. RegisterTag loads the
 * assembly by path and finds each public concrete type that implements IInShopAdvancedTag. It
 * creates each one and asks it for its tag description. It then stores the tag, its parameters and
 * each parameter's per-profile default values through three stored procedures, in one transaction
 * per tag, using GetStringRepresentationOfValue to turn each default into text.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;

using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.ResourceProvider;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.SharedUtils;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager
{
    public class InshopTagManager
    {
        /// <summary>
        /// Used for the registration procedures and transactions; the code here only stores the
        /// other injected objects.
        /// </summary>
        private DBEngine dbEngine;
        private CacheManager cacheManager;
        private LogObject logObject;
        private ConfigManager configManager;
        private BusinessCore businessCore;
        private InshopSessionState frontEndSession;
        private IBaseShopManager shopManager;

        public InshopTagManager(DBEngine dbEngine, CacheManager cacheManager, LogObject logObject, ConfigManager configManager, BusinessCore businessCore, InshopSessionState frontEndSession, IBaseShopManager shopManager)
        {
            this.dbEngine = dbEngine;
            this.cacheManager = cacheManager;
            this.logObject = logObject;
            this.configManager = configManager;
            this.businessCore = businessCore;
            this.frontEndSession = frontEndSession;
            this.shopManager = shopManager;
        }

        /// <summary>
        /// Returns false if any tag's registration failed and was rolled back, true otherwise,
        /// including when no type matches; one failing tag does not stop the rest.
        /// </summary>
        public bool RegisterTag(string tagAssemblyFileName)
        {
            bool retVal = true;
            Assembly a = Assembly.LoadFrom(tagAssemblyFileName);
            Type[] types = a.GetTypes();
            foreach (Type t in types)
            {
                // The interface is looked up by its full name string.
                if (t.IsPublic && !t.IsAbstract)
                    if (t.GetInterface("Quaretix.InShop.Modules.IInShopAdvancedTag") != null)
                    {
                        // Needs a public parameterless constructor; this call is outside the try,
                        // so an exception here leaves the method instead of returning false.
                        IInShopAdvancedTag tag = (IInShopAdvancedTag)Activator.CreateInstance(t);
                        dbEngine.BeginTransaction();
                        try
                        {
                            InShopAdvancedTagInfo tagInfo = tag.GetAdvancedTagInfo();
                            // The scalar result of the procedure is taken as the new tag's ID and
                            // links each parameter row to it.
                            int tagId = Convert.ToInt32(
                            dbEngine.ExecuteScalar(
                                CommandType.StoredProcedure, "sp_register_AdvancedTag",
                                new SqlParameter("@strName", tagInfo.TagName),
                                new SqlParameter("@strDescription", tagInfo.TagDescription),
                                new SqlParameter("@intIDTagGroups", tagInfo.TagGroupID)
                            ));
                            foreach (InShopAdvancedTagParamInfo param in tagInfo.TagParams)
                            {
                                int ipId = Convert.ToInt32(
                                dbEngine.ExecuteScalar(
                                    CommandType.StoredProcedure, "sp_register_AdvancedTagParam",
                                    new SqlParameter("@strName", param.ParamName),
                                    new SqlParameter("@strDescription", param.ParamDescription),
                                    new SqlParameter("@intIDTag", tagId)
                                ));
                                // Each value is stored as text plus its runtime type's full name,
                                // e.g. an int 5 becomes "5" with "System.Int32"; a null
                                // DefaultValue throws inside the try and rolls back the tag.
                                foreach (InShopAdvancedTagParamValueInfo paramValue in param.ParamValues)
                                    dbEngine.ExecuteProcedureNonQuery(
                                        "sp_register_AdvancedTagParamValue",
                                        new SqlParameter("@intIDTagProperties", ipId),
                                        new SqlParameter("@intIDProfile", paramValue.ProfileID),
                                        new SqlParameter("@strValue", GetStringRepresentationOfValue(paramValue.DefaultValue)),
                                        new SqlParameter("@strType", paramValue.DefaultValue.GetType().FullName)
                                    );
                            }

                            dbEngine.CommitTransaction();
                        }
                        catch
                        {
                            // Undoes only the current tag's inserts; tags committed earlier stay
                            // registered.
                            dbEngine.RollbackTransaction();
                            retVal = false;
                        }
                    } 
            }
            a = null;
            return retVal;
        }

        /// <summary>
        /// Types not listed, such as decimal, give an empty string; value must not be null, since
        /// GetType is called on it.
        /// </summary>
        private string GetStringRepresentationOfValue(object value)
        {
            if (value.GetType() == typeof(string) || value.GetType() == typeof(short) || value.GetType() == typeof(int) || value.GetType() == typeof(long))
                return Convert.ToString(value);
            if (value.GetType() == typeof(bool))
                return (bool)value ? "true" : "false";
            if (value.GetType() == typeof(float))
                return ((float)value).ToString(new System.Globalization.CultureInfo("en-US"));
            if (value.GetType() == typeof(double))
                return ((double)value).ToString(new System.Globalization.CultureInfo("en-US"));
            // Stored as a tick count, so the text is a large integer rather than a readable date.
            if (value.GetType() == typeof(DateTime))
                return ((DateTime)value).Ticks.ToString();
            return string.Empty;
        }
    }
}
