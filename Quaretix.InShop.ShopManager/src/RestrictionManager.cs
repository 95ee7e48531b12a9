/*
 * Front end over the static Restrictions table. It loads the table once, answers queries about
 * single restrictions, exports them for web services, and reports load failures and invalid
 * restrictions to a remote logging service. Instance is a lazily created, process-wide singleton
 * whose constructor subscribes to the Restrictions load and read exception events. Both logging
 * helpers swallow their own exceptions, and CheckRestrictions and LoadRestrictions catch and log
 * failures instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Global;
using Quaretix.InShop.ShopManager.WebServices;

namespace Quaretix.InShop.ShopManager
{
    public class RestrictionManager
    {
        #region singleton pattern

        private static RestrictionManager _Instance = null;

        public static readonly object SyncObject = new object();

        /// <summary>
        /// Double-checked lock: the outer test avoids locking once the instance exists, and the
        /// inner test stops two threads that both saw null from each creating an instance.
        /// </summary>
        public static RestrictionManager Instance
        {
            get {
                if (_Instance == null)
                {
                    lock (SyncObject)
                    {
                        if (_Instance == null)
                            _Instance = new RestrictionManager();
                    }
                }
                return _Instance;
            }
        }

        #endregion

        #region shopname for logging

        /// <summary>
        /// Host name of the request during which the singleton was created; it stays null when the
        /// singleton was created outside a request. It is included in the logged messages.
        /// </summary>
        public string ShopName { get; private set; }

        #endregion
        
        private RestrictionManager()
        {
            Restrictions.OnLoadDataFromDBException += new Restrictions.ExceptionHandler(Restrictions_OnLoadDataFromDBException);
            Restrictions.OnReadItemFromDBException += new Restrictions.ExceptionHandler(Restrictions_OnReadItemFromDBException);

            if (HttpContext.Current != null)
                ShopName = HttpContext.Current.Request.Url.Host;
        }      

        void SendException(string Description, Exception ex)
        {
            try
            {
                // The message gives the shop name, the description and the exception message, then
                // the stack trace on the next line. Any failure while logging is ignored, so
                // reporting never throws into the caller.
                string message = string.Format("{3}:{0}: {1} \r\n {2}", Description,ex.Message, ex.StackTrace, ShopName);
                RestrictionLoggerService service = new RestrictionLoggerService();
                service.WriteToLogAsync(message);
            }
            catch
            {
            }
        }

        void SendMessage(string message)
        {
            try
            {
                RestrictionLoggerService service = new RestrictionLoggerService();
                service.WriteToLogAsync(message);
            }
            catch 
            { 
            }
        }

        void Restrictions_OnReadItemFromDBException(Exception ex)
        {
            SendException("ReadItemFromDb", ex);
        }        

        public RestrictionsInfo CheckRestrictions(BusinessCore core, DBEngine dbEngine)
        {
            RestrictionsInfo result = null;
            try
            {
                // If the checker throws, the exception is logged and null is returned, so callers
                // must handle a null result.
                result = RestrictionChecker.CheckRestrictions(core, dbEngine);
                if (result.InvalidRestrictions.Count > 0)
                {
                    WriteInvalidRestrictions(result);
                }
            }
            catch(Exception ex)
            {
                SendException("CheckRestrictions", ex);
            }
        return result;
        }

        public List<RestrictionValidityInfoProxy> ExportForWS(List<global::Quaretix.InShop.Global.RestrictionChecker.RestrictionValidityInfo> list)
        {
            List<RestrictionValidityInfoProxy> result = new List<RestrictionValidityInfoProxy>();
            foreach (RestrictionChecker.RestrictionValidityInfo item in list)
            {
                // Every field becomes text for the web-service proxy. Null current or enabled
                // values become empty strings, and the exception fields stay unset when there is
                // no error.
                RestrictionValidityInfoProxy proxy = new RestrictionValidityInfoProxy();
                if (item.CurrentValue != null)
                    proxy.CurrentValue = item.CurrentValue.ToString();
                else
                    proxy.CurrentValue = string.Empty;

                if (item.EnabledValue != null)
                    proxy.EnabledValue = item.EnabledValue.ToString();
                else
                    proxy.EnabledValue = string.Empty;

                proxy.State = item.State.ToString();
                if (item.Error != null)
                {
                    proxy.ExceptionMessage = item.Error.Message;
                    proxy.ExceptionType = item.Error.GetType().ToString();
                }
                proxy.Key = item.Key;
                proxy.Rank = item.Rank;
                proxy.BuyEnabled = item.BuyEnabled;
                if (item.ValueType != null)
                {
                    // The common types get short names; others use the full type name, e.g.
                    // typeof(double) gives "System.Double". A null ValueType leaves the proxy
                    // field unset.
                    if (item.ValueType == typeof(string))
                        proxy.ValueType = "string";
                    else if (item.ValueType == typeof(int))
                        proxy.ValueType = "int";
                    else if (item.ValueType == typeof(bool))
                        proxy.ValueType = "bool";
                    else
                        proxy.ValueType = item.ValueType.ToString();
                }
                result.Add(proxy);
            }
            return result;
        }

        public void RefreshRestrictions()
        {
            Restrictions.CleanRestrictions();
        }

        void WriteInvalidRestrictions(RestrictionsInfo validityInfo)
        {
            string strLog = string.Empty;
            try
            {
                // The log text is built first and sent afterwards. If building fails partway, the
                // exception is reported and the part already built is still sent.
                strLog = string.Format("Neplatné restrikce:{0}\r\n", ShopName);
                strLog += string.Format("-----------------------------\r\n", ShopName);
                foreach (RestrictionChecker.RestrictionValidityInfo item in validityInfo.InvalidRestrictions)
                {
                    string strItem = string.Format("Key: {0},State: {1}, Povolena hodnota:{2}, Aktualni hodnota: {3}\n", item.Key, item.State.ToString(), item.EnabledValue, item.CurrentValue);
                    strLog += strItem;
                    if (item.Error != null)
                    {
                        strItem = string.Format("{0}\r\n{1}", item.Error.Message, item.Error.StackTrace);
                        strLog += strItem;
                    }
                }
            }
            catch (Exception ex)
            {
                SendException("WriteInvalidRestrictions:", ex);
            }
            if (!string.IsNullOrEmpty(strLog))
                SendMessage(strLog);
        }

        void Restrictions_OnLoadDataFromDBException(Exception ex)
        {
            SendException("LoadDataFromDb", ex);            
        }

        public void LoadRestrictions(DBEngine dbEngine)
        {
            try
            {
                // Loads only while Restrictions reports itself as not loaded; errors are logged,
                // not thrown.
                if (!Restrictions.Loaded)
                    Restrictions.LoadData(dbEngine);
            }
            catch (Exception e)
            {
                SendException("LoadData", e);
            }
        }
        public bool IsEnabled(string restrictionName, bool defValue)
        {
            if (Restrictions.Table.ContainsKey(restrictionName))
            {
                RestrictionValue res = Restrictions.Table[restrictionName];
                // Only a stored bool counts; a missing entry, a null value or a non-bool value
                // gives defValue.
                if (res != null && res.Value != null && res.Value is bool)
                {
                    bool val = (bool)res.Value;
                    // In demo mode a disabled restriction is reported as enabled unless its
                    // Version reads ENTERPRISE in any letter case. So a false entry with an empty
                    // Version returns true there.
                    if (!val && Restrictions.IsDemo)
                    {
                        if (string.IsNullOrEmpty(res.Version) || res.Version.ToUpper() != "ENTERPRISE")
                            val = true;
                    }
                    return val;
                }
            }
            return defValue;
        }


        public object GetRestriction(string restrictionName)
        {
            if (Restrictions.Table.ContainsKey(restrictionName))
            {
                RestrictionValue res = Restrictions.Table[restrictionName];
                // Returns null both for an unknown name and for an entry with no value, so callers
                // cannot tell these cases apart.
                if (res != null && res.Value != null)
                    return res.Value;
            }
            return null;
        }

        public bool IsDemo
        {
            get { return Restrictions.IsDemo; }
        }

        public string Licence
        {
            get
            {
                return Restrictions.VersionName;
            }
        }

        public List<RestrictionProxy> GetServerRestrictions()
        {
            List<RestrictionProxy> result = new List<RestrictionProxy>();

            bool demo = Restrictions.IsDemo;
            // Demo mode exports nothing: the result is an empty list rather than null.
            if (demo)
                return result;

            result = Restrictions.ExportTable();
            return result;
        }   
    }
}
