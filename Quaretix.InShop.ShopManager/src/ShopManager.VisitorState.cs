using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.GlobalInterfaces;
using Quaretix.InShop.Logging;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Localization;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Online;
using Quaretix.InShop.Modules;
using Quaretix.InShop.StatLogger;
using System.Web.Routing;

namespace Quaretix.InShop.ShopManager
{
    #region Enum Definition

    /// <summary>
    /// ShopManager is a main object which provides for frontend. It triggers and mediates communication with Business Core and business plugins
    /// </summary>
    public partial class ShopManager : IDisposable, IBaseShopManager
    {

        #region InShopSession Update

        /// <summary>
        /// Update internal ShopManager variables after session.Update has been performed. This method updates active IDSession and IDAccount for instance.
        /// If we have dealer account, set 180 minutes session lifetime.
        /// </summary>
        public void UpdateSessionParams(Session session, bool withLanguage)
        {
            SaveDataToSession("BusinessCore.Session.IDSession", session.IDSession);
            SaveDataToSession("BusinessCore.Session.IDAccount", session.IDAccount);

            if (session.UserAccount.IsDealer)
            {
                if (HttpFrontEndSession != null)
                    HttpFrontEndSession.Timeout = 180;
            }

            if (withLanguage)
            {
                try
                {
                    BusinessLayer.Account acc = businessCore.GetAccount(session.IDAccount);
                    if (!acc.IsAnonymous && acc.IDLanguage != Int32.MinValue)
                        SetActiveLanguageToBusinessCore(acc.Language);
                }
                catch
                {
                    // ignored
                }
            }
        }

        #endregion


        #region Session Wrapper

        /// <summary>
        /// Save data to active session
        /// </summary>
        /// <param name="name">Name of value</param>
        /// <param name="value">Value to set</param>
        public void SaveDataToSession(string name, object value)
        {
            if (FrontEndSession != null)
            {
                if (FrontEndSession[name] != null)
                    FrontEndSession[name] = value;
                else
                    FrontEndSession.Add(name, value);
            }
        }

        /// <summary>
        /// Load data from session
        /// </summary>
        /// <param name="name">name of data to load</param>
        public object LoadDataFromSession(string name)
        {
            if (FrontEndSession != null)
                return FrontEndSession[name];
            else return null;
        }

        /// <summary>
        /// Load data from session
        /// </summary>
        /// <param name="name">name of data to load</param>
        /// <param name="defaultvalue">default value of data we want to load</param>
        public object LoadDataFromSession(string name, object defaultvalue)
        {
            if (FrontEndSession != null)
            {
                object result = FrontEndSession[name];
                return result != null ? result : defaultvalue;
            }
            else
                return defaultvalue;
        }

        /// <summary>
        /// Loads all data from session, which have key prefixed with specified prefix.
        /// returns hashtable, containin pairs <key, value>.
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public object LoadAllDataFromSessionWithKeyPrefix(string prefix)
        {
            Hashtable result = new Hashtable();
            System.Collections.IEnumerator enumer = (System.Collections.IEnumerator)FrontEndSession.GetEnumerator();
            while (enumer.MoveNext())
            {
                string key = (string)enumer.Current;
                if (key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    result.Add(key, FrontEndSession[key]);
            }

            return result;
        }

        /// <summary>
        /// Remove all Order internal data<br/>
        /// Call this method when Order is first created, or closed
        /// </summary>
        public void PrepareTempSession()
        {
            //if there was some data in the session, before this session was created..
            _sessionState.CopyToInternal();
        }

        /// <summary>
        /// Removes selected data  from FrontEnd session<br/>
        /// </summary>
        /// <param name="name">name of data to Remove</param>
        public void RemoveDataFromSession(string name)
        {
            if (FrontEndSession != null)
            {
                if (FrontEndSession[name] != null)
                    FrontEndSession.Remove(name);
            }
        }

        /// <summary>
        /// removes all data with specifed prefix in the key value from session
        /// </summary>
        /// <param name="prefix"></param>
        public void RemoveAllDataFromSessionWithKeyPrefix(string prefix)
        {
            string[] keys = new string[FrontEndSession.Count];
            FrontEndSession.CopyTo(keys, 0);
            foreach (string key in keys)
            {
                if (key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    FrontEndSession.Remove(key);
            }
        }
        #endregion

        #region Actual Levels Management
        /// <summary>
        /// Return Parent for current acual level witch has LevelType = paramater
        /// </summary>
        public Quaretix.InShop.BusinessLayer.Level GetParentForActualLevel(Quaretix.InShop.BusinessLayer.EnumLevelType levelType)
        {
            return null;
        }

        /// <summary>
        /// sets/gets root level to work from. This is the root of the catalogue, for instance *FRANCAIS for Frontpage etc.
        /// </summary>
        public int RootLevelID
        {
            get
            {
                if (!_RootLevelID.HasValue)
                    _RootLevelID = (int)LoadDataFromSession("BusinessLayer.RootLevel.IDLevel", businessCore.GetLevelRoot().IDLevel);
                return _RootLevelID.Value;
            }
            set
            {
                _RootLevelID = value;
                SaveDataToSession("BusinessLayer.RootLevel.IDLevel", value);
            }
        }

        /// <summary>
        /// sets/gets Actual Department
        /// </summary>
        public int ActualDepartmentID
        {
            get
            {
                if (!_ActualDepartmentID.HasValue)
                    _ActualDepartmentID = getActualDepartmentID();
                return _ActualDepartmentID.Value;
            }
            set
            {
                
                SaveDataToSession("BusinessLayer.Level.Department.IDLevel", value);
                _ActualDepartmentID = value;
            }
        }

        /// <summary>
        /// gets ID od department for item user actually requested
        /// </summary>
        /// <returns></returns>
        private int getActualDepartmentID()
        {
            if (FrontEndSession != null)
            {
                if (FrontEndSession["BusinessLayer.Level.Department.IDLevel"] != null)
                    return int.Parse(FrontEndSession["BusinessLayer.Level.Department.IDLevel"].ToString());
                else
                {
                    try
                    {
                        Level level = businessCore.GetLevel(ActualLevelID,true);
                        int idDepartment = level.Department != null ? level.Department.IDLevel : level.IDLevel;
                        FrontEndSession.Add("BusinessLayer.Level.Department.IDLevel", idDepartment.ToString());
                        return idDepartment;
                    }
                    catch
                    {
                        return ActualLevelID;
                    }
                }
            }
            else
                return ActualLevelID;
        }
        /// <summary>
        /// sets/gets Actual Department
        /// </summary>
        public int ActualCategorizationID
        {
            get
            {
                if (!_ActualCategorizationID.HasValue)
                    _ActualCategorizationID = getActualCategorizationID();
                return _ActualCategorizationID.Value;
            }
            set
            {
                SaveDataToSession("BusinessLayer.Level.Categorization.IDLevel", value);
                _ActualCategorizationID = value;
            }
        }

        /// <summary>
        /// gets ID categorization for item user actually requested
        /// </summary>
        /// <returns></returns>
        private int getActualCategorizationID()
        {
            if (FrontEndSession != null)
            {
                if (FrontEndSession["BusinessLayer.Level.Categorization.IDLevel"] != null)
                    return int.Parse(FrontEndSession["BusinessLayer.Level.Categorization.IDLevel"].ToString());
                else
                {
                    try
                    {
                        Level level = businessCore.GetLevel(ActualLevelID, true);
                        int idDepartment = level.Categorization != null ? level.Categorization.IDLevel : level.IDLevel;
                        FrontEndSession.Add("BusinessLayer.Level.Categorization.IDLevel", idDepartment.ToString());
                        return idDepartment;
                    }
                    catch
                    {
                        return ActualLevelID;
                    }
                }
            }
            else
                return ActualLevelID;
        }

        /// <summary>
        /// Sets/gets  default level ... used when we need to return to some level, after working with related items for instance
        /// </summary>
        public int DefaultLevelID
        {
            get
            {
                if (!_DefaultLevelID.HasValue)
                    _DefaultLevelID = (int)LoadDataFromSession("BusinessLayer.DefaultLevel.IDLevel", 0);
                return _DefaultLevelID.Value;
            }
        }

        /// <summary>
        /// Gets default level ID for specific domain (different from ForcedLevelRootID), if exists. If not, uses same as DefaultLevelID!
        /// </summary>
        public int DefaultLevelIDForDomain
        {
            get
            {
                int defaultLevelIDForDomain = (int)LoadDataFromSession("Domain.DefaultLevel.IDLevel", 0);
                if (defaultLevelIDForDomain <= 0)
                    defaultLevelIDForDomain = DefaultLevelID;
                return defaultLevelIDForDomain;
            }
        }

        /// <summary>
        /// Actual level is the level user is seeing right now
        /// This property sets Actual level for frontend portion of application
        /// </summary>
        public int ActualLevelID
        {
            get
            {
                if (!_ActualLevelID.HasValue)
                    _ActualLevelID = (int)LoadDataFromSession("BusinessLayer.Level.IDLevel", 0);
                return _ActualLevelID.Value;
            }
            private set
            {
                SaveDataToSession("BusinessLayer.Level.IDLevel", value);
                _ActualLevelID = value;
            }
        }

        /// <summary>
        /// Allows access to ActualCampaign string<br/>
        /// Actual Campaign is one string, which represents "where" visitor came from (campaign, wich brought him here)<br/>
        /// This campaign is passed into product detail link creation, which will then append campaign information to full url
        /// </summary>
        public string ActualCampaign
        {
            get
            {
                return LoadDataFromSession("ActualVisitCampaign") as string;
            }
            set
            {
                SaveDataToSession("ActualVisitCampaign", value);
            }
        }

        /// <summary>
        /// Backward compatibility for ASP. Do not touch this feature if not exactly sure what you are doing!
        /// </summary>
        public int IDMailAddress
        {
            get;
            set;
        }
        
        /// <summary>
        /// Used internally to set default level.
        /// </summary>
        /// <param name="LevelID"></param>
        private void SetDefaultLevel(int LevelID)
        {
            _DefaultLevelID = LevelID;
            SaveDataToSession("BusinessLayer.DefaultLevel.IDLevel", LevelID);
        }

        private bool UseDefaultLevelForDomainAsFilter
        {
            get
            {
                return GetWebConfigValue("Catalogue.UseDefaultLevelForDomainAsFilter", false);
            }
        }

        /// <summary>
        /// Sets the forced level root ID. This property is checked by GetLevelRoot() method. So everytime any application part needs root level, it gets this forced one, if is set.
        /// This is (indeed) used for domains for root of catalog browser.
        /// </summary>
        public int? ForcedLevelRootID
        {
            get
            {
                if (_ForcedLevelRootID.HasValue)
                    return _ForcedLevelRootID;

                if (_IsForcedLevelRootID.HasValue)
                    return null;

                object objVal = LoadDataFromSession("Domain.ForcedLevel.IDLevel");
                if (objVal == null)
                {
                    this._IsForcedLevelRootID = false;
                    return null;
                }
                
                if (objVal is int)
                {
                    _ForcedLevelRootID = (int)objVal;
                    _IsForcedLevelRootID = true;
                    return _ForcedLevelRootID;
                }

                return null;
            }
            set
            {
                if (value.HasValue)
                {
                    SaveDataToSession("Domain.ForcedLevel.IDLevel", value.Value);
                    _IsForcedLevelRootID = true;
                }
                else
                {
                    SaveDataToSession("Domain.ForcedLevel.IDLevel", null);
                    _IsForcedLevelRootID = false;
                }

                _ForcedLevelRootID = value;
            }
        }

        /// <summary>
        /// Get root level and take care of the ForcedLevelRootID (e.g. in case of domain URLs, the specific levels
        /// are set as root and lower levels then cannot be seen in catalog browser and are not official part of entire structure).
        /// </summary>
        /// <returns></returns>
        public Quaretix.InShop.BusinessLayer.Level GetLevelRoot()
        {
            if (ForcedLevelRootID.HasValue)
                return BusinessCore.GetLevel(ForcedLevelRootID.Value, true);
            else
                return BusinessCore.GetLevelRoot();
        }

        /// <summary>
        /// Used internally to set default level for domain.
        /// </summary>
        /// <param name="LevelID"></param>
        private void SetDefaultLevelForDomain(int LevelID, bool setAsForcedLevelRoot)
        {
            SaveDataToSession("Domain.DefaultLevel.IDLevel", LevelID);
            if (UseDefaultLevelForDomainAsFilter || setAsForcedLevelRoot)
                ForcedLevelRootID = LevelID;
        }

        /// <summary>
        /// Sets actual level ID. Based on LevelID, acutal leveles are also set - ActualCategorizationID, ActualDepartmentID
        /// </summary>
        /// <param name="LevelID"></param>
        public void SetActualLevelID(int LevelID)
        {
            SetActualLevelID(LevelID, true);
        }

        /// <summary>
        /// Sets actual level ID. Based on LevelID, acutal leveles are also set - ActualCategorizationID, ActualDepartmentID
        /// </summary>
        public void SetActualLevelID(int LevelID, bool SetActiveSkin)
        {
            TimeLogStart("SetActualLevelID");
            try
            {
                ActualLevelID = LevelID;
                if (actualLevel == null || actualLevel.IDLevel != LevelID)
                    actualLevel = businessCore.GetLevel(LevelID, true);
                ActualCategorizationID = actualLevel.Categorization != null ? actualLevel.Categorization.IDLevel : actualLevel.IDLevel;
                ActualDepartmentID = actualLevel.Department != null ? actualLevel.Department.IDLevel : actualLevel.IDLevel;
                if (SetActiveSkin)
                    SetActiveSkinToBusinessCore();

                
            }
            finally
            {
                TimeLogStop("SetActualLevelID");
            }
        }


        /// <summary>
        /// this is the level which contains actualy listed list of items
        /// </summary>
        public int ProductListLevelID
        {
            get
            {
                if (!_ProductListLevelID.HasValue)
                    _ProductListLevelID = (int)LoadDataFromSession("ProductList.Level.IDLevel", Int32.MinValue);
                return _ProductListLevelID.Value;
            }
            set
            {
                SaveDataToSession("ProductList.Level.IDLevel", value);
                _ProductListLevelID = value;
            }
        }

        /// <summary>
        /// Get currently selected Level. Note, that in case of unhandled exception occurs in this method, it returns null (no level is selected)
        /// </summary>
        public Quaretix.InShop.BusinessLayer.Level SelectedLevel
        {
            get
            {
                if (actualLevel == null || actualLevel.IDLevel != ActualLevelID)
                {
                    try
                    {
                        actualLevel = BusinessCore.GetLevel(ActualLevelID, true);
                    }
                    catch (Exception)
                    {
                        actualLevel = null;
                    }
                }
                return actualLevel;
            }
        }

        /// <summary>
        /// Returns selected department<br/>
        /// Deparment is the level on level 1 (TopLevel invisble is level 0). To get selected department is critical for left-down navigation (department tree).
        /// </summary>
        public Quaretix.InShop.BusinessLayer.Level SelectedDepartment
        {
            get
            {
                try
                {
                    return businessCore.GetLevel(ActualDepartmentID, true);
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns selected Categorization<br/>
        /// Categorization is the level on first level, which is not a department
        /// </summary>
        public Quaretix.InShop.BusinessLayer.Level SelectedCategorization
        {
            get
            {
                try
                {
                    return businessCore.GetLevel(ActualCategorizationID, true);
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// hashtable of visited levels.
        /// </summary>
        private Hashtable VisitedLevels
        {
            get
            {
                if (FrontEndSession != null)
                    return (Hashtable)FrontEndSession["VisitedLevelsTable"];
                else return null;
            }
            set
            {
                if (FrontEndSession["VisitedLevelsTable"] != null)
                    FrontEndSession["VisitedLevelsTable"] = value;
                else
                    FrontEndSession.Add("VisitedLevelsTable", value);
            }
        }

        /// <summary>
        /// If this level was not visited yet, return false, otherwise true
        /// </summary>
        /// <param name="IDLevel"></param>
        /// <returns></returns>
        public bool LevelFirstTimeVisited(int IDLevel)
        {
            if (VisitedLevels != null && 
                VisitedLevels.ContainsKey(IDLevel) &&
                ActualLevelID == IDLevel && (int)VisitedLevels[IDLevel] > 1)
                return true;
            return false;
        }

        /// <summary>
        /// Updates level visit table (registry of levels, the user already visited, stored in session)
        /// </summary>
        /// <param name="IDLevel"></param>
        public void UpdateVisitedLevels(int IDLevel)
        {
            if (VisitedLevels == null)
                VisitedLevels = new Hashtable();
            if (VisitedLevels.ContainsKey(IDLevel))
                VisitedLevels[IDLevel] = (int)VisitedLevels[IDLevel] + 1;
            else VisitedLevels.Add(IDLevel, 1);
        }
        #endregion

        #region Actual Profile support

        /// <summary>
        /// Sets or get actual profile ID
        /// </summary>
        public int ActualProfileID
        {
            get
            {
                if (!_ActualProfileID.HasValue)
                    _ActualProfileID = (int)LoadDataFromSession("LayoutModule.Profile.IDProfile", 0);
                return _ActualProfileID.Value;
            }
            set
            {
                SaveDataToSession("LayoutModule.Profile.IDProfile", value);
                _ActualProfileID = value;
            }
        }

        /// <summary>
        /// Get or set actual page identifier
        /// </summary>
        public string ActualPageIdentifier
        {
            get
            {
                return (string)LoadDataFromSession("ActualPageIdentifier", String.Empty);
            }
            set
            {
                SaveDataToSession("ActualPageIdentifier", value);
            }
        }

        /// <summary>
        /// Get or set actual page identifier
        /// </summary>
        public string LastPageIdentifier
        {
            get
            {
                return (string)LoadDataFromSession("LastPageIdentifier", String.Empty);
            }
            set
            {
                SaveDataToSession("LastPageIdentifier", value);
            }
        }

        /// <summary>
        /// Used in legacy code to determine, if we came from same page or not
        /// </summary>
        /// <returns></returns>
        private bool PageIdentChanged()
        {
            return LastPageIdentifier.Equals(ActualPageIdentifier, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Actual Template set directory denotes, in which directory we should look for templates...<br/>
        /// This directory corresponds with profile skin directory, which has all required directories to have complete template set.<br/>
        /// We need to keep this information to be able to switch template set to only the necessary ones
        /// </summary>
        public string ActualTemplateSetDirectory
        {
            get
            {
                if (_ActualTemplateSetDirectory == null)
                    _ActualTemplateSetDirectory = (string)LoadDataFromSession("TemplateSet.Directory", String.Empty);

                return _ActualTemplateSetDirectory;
            }
            set
            {
                SaveDataToSession("TemplateSet.Directory", value);
                _ActualTemplateSetDirectory = value;
            }
        }

        /// <summary>
        /// Actual Template set variant - e.g. color change. Can contain any string.
        /// </summary>
        public string ActualTemplateSetVariant
        {
            get
            {
                if (_actualTemplateSetVariant != null)
                    return _actualTemplateSetVariant;

                string variant = LoadDataFromSession("ActiveTemplateSetVariant") as string;
                if (!string.IsNullOrEmpty(variant))
                {
                    _actualTemplateSetVariant = variant;
                    return variant;
                }
                
                _actualTemplateSetVariant = (string)LoadDataFromSession("TemplateSet.SelectedVariant", String.Empty);

                return _actualTemplateSetVariant;
            }
            set
            {
                SaveDataToSession("TemplateSet.SelectedVariant", value);
                _actualTemplateSetVariant = value;
            }
        }

        /// <summary>
        /// Actual Template set version.
        /// </summary>
        public string ActualTemplateSetVersion
        {
            get
            {
                if (_actualTemplateSetVersion != null)
                    return _actualTemplateSetVersion;

                string templateSetVersion = LoadDataFromSession("ActiveTemplateSetVersion-" + ActualTemplateSetID.ToString()) as string;
                if (templateSetVersion != null)
                {
                    _actualTemplateSetVersion = templateSetVersion;
                    return templateSetVersion;
                }

                _actualTemplateSetVersion = (string)LoadDataFromSession("TemplateSet.SelectedVersion-" + ActualTemplateSetID.ToString(), String.Empty);

                return _actualTemplateSetVersion;
            }
            set
            {
                SaveDataToSession("TemplateSet.SelectedVersion-" + ActualTemplateSetID.ToString(), value);
                _actualTemplateSetVersion = value;
            }
        }

        /// <summary>
        /// Refresh actual template set version
        /// </summary>
        public void RefreshActualTemplateSetVersion()
        {
            _actualTemplateSetVersion = null;
        }

        /// <summary>
        /// Get or set actual Template set ID<br/>
        /// Template set ID says, which template set is now active - those template sets are stored into database by Template set importer.
        /// </summary>
        public int ActualTemplateSetID
        {
            get
            {
                if (!_ActualTemplateSetID.HasValue)
                    _ActualTemplateSetID = (int)LoadDataFromSession("TemplateSet.ID", Int32.MinValue);

                return _ActualTemplateSetID.Value;
            }
            set
            {
                _ActualTemplateSetID = value;
                SaveDataToSession("TemplateSet.ID", value);
            }
        }

        /// <summary>
        /// Gets skin ID for specified profile.
        /// </summary>
        public int ActualSkinID
        {
            get
            {
                if (!_ActualSkinID.HasValue)
                    _ActualSkinID = (int)LoadDataFromSession("Skin.IDSkin", 0);
                return _ActualSkinID.Value;
            }
            set
            {
                _ActualSkinID = value;
                SaveDataToSession("Skin.IDSkin", value);
            }
        }

        /// <summary>
        /// Get actual Skin, if Actual skin ID is not set, gets skin belonging to actual profile id
        /// </summary>
        /// <returns></returns>
        public Skin GetSkin()
        {
            return ActualSkinID > 0 ? layoutModule.GetSkin(ActualSkinID) : layoutModule.GetSkin((Quaretix.InShop.LayoutModule.Profile)businessCore.ActiveProfile);
        }

        /// <summary>
        /// Gets/sets skin table
        /// </summary>
        public System.Collections.Hashtable SkinsTable
        {
            get
            {
                return (System.Collections.Hashtable)LoadDataFromSession("SkinsTable");
            }
            set
            {
                SaveDataToSession("SkinsTable", value);
            }
        }
        #endregion

        #region Actual Product support

        /// <summary>
        /// Sets get the ProductID which is actually in focus
        /// </summary>
        public int ActualProductID
        {
            get
            {
                if (!_ActualProductID.HasValue)
                    _ActualProductID = (int)LoadDataFromSession("BusinessLayer.Product.IDProduct", 0);
                return _ActualProductID.Value;
            }
            set
            {
                _ActualProductID = value;
                SaveDataToSession("BusinessLayer.Product.IDProduct", value);
                // the product the page cache holds for another id is no longer the actual one
                if (pageCache != null && pageCache["ActualSelectedProduct"] is SelectedProduct && ((SelectedProduct)pageCache["ActualSelectedProduct"]).IDProduct != value)
                    pageCache.Remove("ActualSelectedProduct");
            }
        }
        #endregion

        #region Language and currency

        /// <summary>
        /// Get or set selected Language ID
        /// </summary>
        public int ActualLanguageID
        {
            get
            {
                if (!_actualLanguageID.HasValue)
                    _actualLanguageID = (int)LoadDataFromSession("BusinessCore.ActiveLanguage.IDLanguage", Int32.MinValue);
                return _actualLanguageID.Value;
            }
            set
            {
                SaveDataToSession("BusinessCore.ActiveLanguage.IDLanguage", value);
                _actualLanguageID = value;
            }
        }

        /// <summary>
        /// Gets or sets Actual Currency ID.
        /// </summary>
        public int ActualCurrencyID
        {
            get
            {
                if (!_ActualCurrencyID.HasValue)
                    _ActualCurrencyID = (int)LoadDataFromSession("BusinessLayer.Currency.IDCurrency", Int32.MinValue);
                return _ActualCurrencyID.Value;
            }
            set
            {
                SaveDataToSession("BusinessLayer.Currency.IDCurrency", value);
                if (_ActualCurrencyID != value)
                {
                    if (_ActualCurrencyID != Int32.MinValue)
                        RefreshCartContentTag();
                    _ActualCurrencyID = value;
                }
            }
        }

        /// <summary>
        /// refresh cart content tag
        /// </summary>
        private void RefreshCartContentTag()
        {
            ProcessAction("RefreshCartContentTag", new InShopModuleParametersTable());
        }

        /// <summary>
        /// Gets or sets Actual Target country ID (because of possibility of calculating fees, taxes)
        /// </summary>
        public int ActualTargetCountryID
        {
            get
            {
                if (!_ActualTargetCountryID.HasValue)
                    _ActualTargetCountryID = (int)LoadDataFromSession("BusinessLayer.PriceModule.TargetCountry.IDCountry", Int32.MinValue);
                return _ActualTargetCountryID.Value;
            }
            set
            {
                SaveDataToSession("BusinessLayer.PriceModule.TargetCountry.IDCountry", value);
                _ActualTargetCountryID = value;

            }
        }

        /// <summary>
        /// Gets or sets default target country ID
        /// </summary>
        public int DefaultTargetCountryID
        {
            get
            {
                if (!_DefaultTargetCountryID.HasValue)
                    _DefaultTargetCountryID = (int)LoadDataFromSession("BusinessLayer.PriceModule.DefaultTargetCountry.IDCountry", Int32.MinValue);
                return _DefaultTargetCountryID.Value;
            }
            set
            {
                SaveDataToSession("BusinessLayer.PriceModule.DefaultTargetCountry.IDCountry", value);
                _DefaultTargetCountryID = value;
            }
        }
        #endregion

        #region Actual manufacurer, suppliers, distributors and owners support
        /// <summary>
        /// last navigation bar used
        /// </summary>
        public string LastMainTemplate
        {
            get
            {
                return (string)LoadDataFromSession("LastMainBar", String.Empty);
            }
            set
            {
                SaveDataToSession("LastMainBar", value);
            }
        }

        /// <summary>
        /// gets/sets emanufacturer ID
        /// </summary>
        public int ActualManufacturerID
        {
            get
            {
                return (int)LoadDataFromSession("BusinessLayer.Manufacturer.IDManufacturer", Int32.MinValue);
            }
            set
            {
                SaveDataToSession("BusinessLayer.Manufacturer.IDManufacturer", value);
            }

        }

        /// <summary>
        /// gets/sets supplier ID
        /// </summary>
        public int ActualSupplierID
        {
            get
            {
                return (int)LoadDataFromSession("BusinessLayer.Supplier.IDSupplier", Int32.MinValue);
            }
            set
            {
                SaveDataToSession("BusinessLayer.Supplier.IDSupplier", value);
            }
        }
        #endregion

        #region Product list Display type

        /// <summary>
        /// Get/sets actual product list display type - really just a string ...<br/>
        /// If not set, returns InitialTemplate setting from web.config
        /// </summary>
        public string ActualProductListDisplayType
        {
            get
            {
                if (_ActualProductListDisplayType == null)
                    _ActualProductListDisplayType = (string)LoadDataFromSession("Products.Display.Type", System.Convert.ToString(GetConfigValue("Basic1", "InitialTemplate")));
                return _ActualProductListDisplayType;
            }
            set
            {
                _ActualProductListDisplayType = value;
                SaveDataToSession("Products.Display.Type", value);
            }
        }
        #endregion

        #region Search Phrase

        /// <summary>
        /// Gets last search phrase
        /// </summary>
        public string LastSearchPhrase
        {
            get
            {
                return (string)LoadDataFromSession("SearchPhrase", String.Empty);
            }
            set
            {
                SaveDataToSession("SearchPhrase", value);
            }
        }

        /// <summary>
        /// Gets/sets search phrase
        /// </summary>
        public string SearchPhrase
        {
            get;
            set;
        }
        #endregion

        #region Action - Environment Update

        /// <summary>
        /// Gets/sets last action requested
        /// </summary>
        public string CurrectAction
        {
            get
            {
                if (string.IsNullOrEmpty(_CurrentAction))
                    _CurrentAction = (string)LoadDataFromSession("CurrentAction", String.Empty);
                return _CurrentAction;
            }
            set
            {
                _CurrentAction = value;
                SaveDataToSession("CurrentAction", value);
            }
        }

        /// <summary>
        /// gets/set Next action<br/>
        /// This property should be set in some plugin, if plugin decides to change default action management
        /// </summary>
        public InShopNextAction NextAction
        {
            get
            {
                return (InShopNextAction)LoadDataFromSession("NextAction");
            }
            set
            {
                SaveDataToSession("NextAction", value);
            }
        }

        /// <summary>
        /// Gets/Sets pageindex for product list paging
        /// </summary>
        public int ProductListPageIndex
        {
            get
            {
                if (!_ProductListPageIndex.HasValue)
                    _ProductListPageIndex = (int)LoadDataFromSession("ProductListPageIndex", 1);
                return _ProductListPageIndex.Value;
            }
            set
            {
                _ProductListPageIndex = value;
                SaveDataToSession("ProductListPageIndex", value);
            }
        }

        /// <summary>
        /// Gets/Sets pageindex for product detail paging
        /// </summary>
        public int ProductDetailPageIndex
        {
            get
            {
                return (int)LoadDataFromSession("ProductDetailPageIndex", 1);
            }
            set
            {
                SaveDataToSession("ProductDetailPageIndex", value);
            }
        }

        /// <summary>
        /// Returns ID of a default delivery service for specified account. This service can be sent into order calculation method.
        /// </summary>
        public int DefaultDeliveryID
        {
            get
            {
                return (int)LoadDataFromSession("SESSION.DEFAULTDELIVERYID",0);
            }
            set
            {
                SaveDataToSession("SESSION.DEFAULTDELIVERYID", value);
            }
        }

        /// <summary>
        /// Returns ID of a default payment service for specified account. This service can be sent into order calculation method.
        /// </summary>
        public int DefaultPaymentID
        {
            get
            {
                return (int)LoadDataFromSession("SESSION.DEFAULTPAYMENTID",0);
            }
            set
            {
                SaveDataToSession("SESSION.DEFAULTPAYMENTID", value);
            }
        }

        /// <summary>
        /// Detrimes if application is started as using preview files, which stats unpublished values and other text for the shop user
        /// </summary>
        public bool IsPreviewMode
        {
            get
            {
                if(HttpContext.Current != null && HttpContext.Current.Request != null && HttpContext.Current.Request.QueryString != null)
                {
                    string preview = HttpContext.Current.Request.QueryString["Preview"];
                    if(!String.IsNullOrEmpty(preview))
                    {
                        if((preview == "1" || preview.ToLower() == "true") && IsWebAdminSession)
                        {
                            this.IsPreviewMode = true;
                            return true;
                        }
                        
                        if(preview == "0" || preview.ToLower() == "false")
                        {
                            this.IsPreviewMode = false;
                            return false;
                        }
                    }
                } 

                object previewModeSession = LoadDataFromSession("Catalogue.IsPreviewMode");
                if (previewModeSession == null)
                    return false;
                return Convert.ToBoolean(previewModeSession);
            }

            set
            {
                if (dbEngine != null)
                {
                    if (value)
                        PreparePreviewMode();
                    SaveDataToSession("Catalogue.IsPreviewMode", value);
                }
            }
        }

        /// <summary>
        /// Determines if current user is logged into an administrator account (webadmin).
        /// In this case we should present newer content and such, e.g. for the review process by the admin.
        /// For security, this property should contain value only for webadmin.UseCache with no access to frontend session (where login logic can affect this property) and should be ignored for the normal frontend session.
        /// </summary>
        public bool IsWebAdminSession
        {
            get
            {
                object isWebAdminVal = LoadDataFromSession("IsWebAdminSession");
                if (isWebAdminVal != null && isWebAdminVal is bool)
                    return (bool)isWebAdminVal;
                return false;
            }
        }
        
        /// <summary>
        /// If the database was not already prepared for the preview mode, does it now.
        /// It was done separately during the 'IsPreviewMode' which is not very good place, because the data in the database had changed, the user may be later redirected by the engine and the condition in the sp may have been already checked and did not pass (but IsPreviewMode already had taken place, because it is first in the order).
        /// So now it was separated into separate method, which can be called for example at start of DisplayStateful plugin.
        /// So whenever the accessed content requires preview mode, make sure to call this method.
        /// </summary>
        public void EnsurePreviewModePrepared()
        {
            string sSQL = "if OBJECT_ID('dbo.ManufacturerUsedInLevel_P') is NULL select 0 else select 1";
            object objRes = DBEngine.ExecuteScalar(CommandType.Text, sSQL);
            int res = Quaretix.InShop.Misc.General.StaticFunctions.ConvertToInt(objRes, 0);
            if (res == 0)
            {
                PreparePreviewMode();
            }
        }

        private void PreparePreviewMode()
        {
            string sSQL = "IF OBJECT_ID('dbo.ProductCountInLevel_P') IS NULL \n"
                        + "   exec sp_UpdateProductCountInLevel_Preview;";
            try
            {
                LogToDB("Preparing PreviewMode");
                LogToDB(sSQL);
                DBEngine.ExecuteNonQuery("sp_UpdateProductCountInLevel_Preview", CommandType.Text, sSQL);

                LogToDB(sSQL);
                sSQL = "IF OBJECT_ID('dbo.ManufacturerUsedInLevel_P') IS NULL \n"
                            + "   exec sp_UpdateManufacturerUsedInLevel_Preview;";
                DBEngine.ExecuteNonQuery("sp_UpdateManufacturerUsedInLevel_Preview", CommandType.Text, sSQL);

                LogToDB(sSQL);
                sSQL = "IF OBJECT_ID('dbo.PropertyUsedInLevel_P') IS NULL \n"
                            + "   exec sp_UpdatePropertyUsedInLevel_Preview;";
                DBEngine.ExecuteNonQuery("sp_UpdatePropertyUsedInLevel_Preview", CommandType.Text, sSQL);

                LogToDB(sSQL);
                sSQL = "IF OBJECT_ID('dbo.PropertyTextValueUsedInLevel_P') IS NULL \n"
                            + "   exec sp_UpdatePropertyTextValueUsedInLevel_Preview;";
                DBEngine.ExecuteNonQuery("sp_UpdatePropertyTextValueUsedInLevel_Preview", CommandType.Text, sSQL);

                LogToDB(sSQL);
                LogToDB("PreviewMode is prepared");
            }
            catch (Exception exc)
            {
                LogError(exc, 1, "CatalogueModule", "PreparePreviewMode");
                LogToDB("Error in PreparePreviewMode: " + exc.Message, "Command: " + sSQL + "\n" + exc.ToString());
            }
        }
        #endregion

        #region MainCart

        /// <summary>
        /// Gets/sets MainCart (Order) SessionID.<br/>
        /// MainCart is an orderThis is the shopping cart for current account, wich is stored in database in Order table<br/>
        /// All plugins should use ordercore.GetMainCart to get the order(maincart), not the internal storage. The internal storage is save for ordercore and to speed it up (so not requesting databse all time)
        /// </summary>
        public string MainCartSessionID
        {
            get
            {
                string sessionID = (string)LoadDataFromSession("MainCartSessionID");

                if (!String.IsNullOrEmpty(sessionID))
                    return sessionID;

                if (HttpFrontEndSession != null)
                    return HttpFrontEndSession.SessionID;

                return String.Empty;
            }
            set
            {
                SaveDataToSession("MainCartSessionID", value);
            }
        }

        #endregion

        #region Various

        /// <summary>
        /// Template settest
        /// </summary>
        public bool IsTemplateSetTest
        {
            get
            {
                if (!_IsTemplateSetTest.HasValue)
                {
                    object objVal = LoadDataFromSession("IsTemplateSetTestSession");
                    if (objVal != null && objVal is bool)
                        _IsTemplateSetTest = (bool)objVal;
                    else
                        _IsTemplateSetTest = false;
                }

                return _IsTemplateSetTest.Value;
            }
            set
            {
                _IsTemplateSetTest = value;
                SaveDataToSession("IsTemplateSetTestSession", value);
            }
        }

        /// <summary>
        /// Gets/sets designer flag
        /// </summary>
        public bool IsDesignerMode
        {
            get
            {
                bool bDesignerMode = false;

                if (_IsDesignerMode.HasValue)
                    return _IsDesignerMode.Value;

                object objVal = LoadDataFromSession("IsDesignerMode");

                try
                {
                    if (System.Web.HttpContext.Current != null && HttpContext.Current.Request != null && HttpContext.Current.Request.QueryString != null)
                    {
                        string basketOp = HttpContext.Current.Request.QueryString["DesignerMode"];
                        if(!String.IsNullOrEmpty(basketOp))
                        {
                            if(basketOp == "1" || basketOp.ToLower() == "true")
                            {
                                SaveDataToSession("IsDesignerMode", true);
                                objVal = true;
                            }
                            else
                            if(basketOp == "0" || basketOp.ToLower() == "false")
                            {
                                SaveDataToSession("IsDesignerMode", false);
                                objVal = false;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                if (objVal != null && objVal is bool)
                    bDesignerMode = (bool)objVal;

                _IsDesignerMode = bDesignerMode;

                return bDesignerMode;
            }
            set
            {
                _IsDesignerMode = value;
                SaveDataToSession("IsDesignerMode", value);
            }
        }

        /// <summary>
        /// Gets/sets information whether the session in this ShopManager is new session<br/>
        /// New session means, that there is no special SessionGUID stored in Session, which is generated by ShopManager Init method for every new session
        /// </summary>
        public bool IsNewSession
        {
            get
            {
                if (!_IsNewSession.HasValue)
                {
                    InitIsNewSession();
                }
                return _IsNewSession.Value;
            }
        }

        /// <summary>
        /// Inits if new session
        /// </summary>
        private void InitIsNewSession()
        {
            object newSession = LoadDataFromSession("SessionGUID");
            if (newSession == null)
            {
                _IsNewSession = true;
                SaveDataToSession("SessionGuid", Guid.NewGuid());
            }
            else
                _IsNewSession = false;
        }

        /// <summary>
        /// convert list of strings to a string representation (with a delimiter)
        /// </summary>
        /// <param name="list"></param>
        /// <param name="delim"></param>
        /// <returns></returns>
        public String ListToString(List<String> list, String delim)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < list.Count; i++ )
            {
                sb.Append(list[i]);
                if (i < list.Count - 1)
                    sb.Append(delim);
            }
            return sb.ToString();
        }

        /// <summary>
        /// array contains
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool ArrayContains(String[] arr, String str)
        {
            foreach (String s in arr )
                if (s.Equals(str, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }


        /// <summary>
        /// Client ip address
        /// </summary>
        public string ClientIPAddress
        {
            get
            {
                return HttpContext.Current.Request.UserHostAddress;
            }
        }

        /// <summary>
        /// Gets the country according to the IP address of the client (uses statlog)
        /// </summary>
        public string CountryByIPAddress
        {
            get
            {
                if (string.IsNullOrEmpty(_CountryByIPAddress))
                {
                    // Primarily this way, we want this to be called only on the home page otherwise (just to speed it up, not by making performance issues).
                    string val = LoadDataFromSession("CountryByIPAddress") as string;
                    if (!string.IsNullOrEmpty(val) && val.EndsWith("/" + this.ClientIPAddress))
                    {
                        _CountryByIPAddress = val.Substring(0, val.Length - 1 - this.ClientIPAddress.Length);
                    }
                }

                if (string.IsNullOrEmpty(_CountryByIPAddress) && !string.IsNullOrEmpty(this.ClientIPAddress) && statLogger != null)
                {
                    string clientIPAddress = this.ClientIPAddress;
                    _CountryByIPAddress = statLogger.GetCountryCodeByIP(clientIPAddress);
                    if (!string.IsNullOrEmpty(_CountryByIPAddress))
                        SaveDataToSession("CountryByIPAddress", _CountryByIPAddress + "/" + clientIPAddress);
                }
                
                return _CountryByIPAddress;
            }
            internal set
            {
                _CountryByIPAddress = value;
                SaveDataToSession("CountryByIPAddress", value + "/" + this.ClientIPAddress);
            }
        }
        
        /// <summary>
        /// this value is true, if this is online application execution<br/>
        /// (speeds up by storing this into session data)
        /// </summary>
        public bool IsLocalHost
        {
            get
            {
                if (FrontEndSession["IsLocalHost"] == null)
                {
                    bool localhost = false;

                    // Get the IPv4 address	
                    IPHostEntry IPHost = Dns.GetHostEntry(Dns.GetHostName());
                    IPAddress[] IPaddrList = IPHost.AddressList;
                    for (int i = 0; i < IPaddrList.Length; i++)
                    {
                        if (HttpContext.Current.Request.UserHostAddress == IPaddrList[i].ToString())
                        {
                            localhost = true;
                            break;
                        }
                    }

                    FrontEndSession.Add("IsLocalHost", localhost);
                }
                return (bool)FrontEndSession["IsLocalHost"];
            }
        }
        #endregion

        #region Create component instance based on type name from configuration

        /// <summary>
        /// create an object instance from assembly name and type name <br/>
        /// It also resolves type name in case of .Net framework upgrade (because of referencing shared assemblies ...)
        /// </summary>
        /// <param name="FullTypeName">Full type name is in format type_name,assembly name,public key/version - in case of current .Net framework</param>
        /// <returns></returns>
        public object CreateObject(string FullTypeName)
        {
            Type type = ResolveType(FullTypeName);
            if (type == null)
                throw new ArgumentException("Can't load type " + FullTypeName);

            Type[] typeconstructor = new Type[] { };
            ConstructorInfo Constructorinfo = type.GetConstructor(typeconstructor);
            object result = Constructorinfo.Invoke(null);
            if (result == null)
                throw new ArgumentException("Can't instantiate type " + FullTypeName);
            return result;
        }

        /// <summary>
        /// resolve type in loaded assembly...
        /// </summary>
        /// <param name="typeString"></param>
        /// <returns></returns>
        private Type ResolveType(string typeString)
        {
            int idelim = typeString.IndexOf(",");
            string typename = typeString.Substring(0, idelim).Trim();
            string assname = typeString.Substring(idelim + 1).Trim();
            Assembly ass = null;
            try
            {
                ass = Assembly.Load(assname);
            }
            catch
            {
                try
                {
                    ass = Assembly.Load(assname);
                }
                catch
                {
                    throw new ArgumentException("Can't load assembly " + assname);
                }
            }

            return ass.GetType(typename, false, true);
        }
        #endregion

        /// <summary>
        /// Events
        /// </summary>
        public event ActionDefinedHandler OnActionDefined;
        public event ParamsDefinedHandler OnParamsDefined;

        /// <summary>
        /// Quaretix.InShop.Modules compliance:<br/>
        /// Get parameters from current context<br/>
        /// If there was Request with POST or Route, returns Request.Params and Route.Override
        /// </summary>
        /// <returns></returns>
        public InShopModuleParametersTable GetParameters(HttpRequest Request)
        {
            InShopModuleParametersTable result = new InShopModuleParametersTable();
            GetActionParameters(Request, result);
            return result;
        }

        /// <summary>
        /// Gets/Sets if we should show products from SubLevels. This has an effect for example where Level A has three subLevels, each one containing specific products and also the A Level contains products. Then by default on levelA only its own products are shown, but if this property is set, also its subLevels items are displayed.
        /// </summary>
        public Boolean? ShowProductsFromSubLevels { get; set; }

        /// <summary>
        /// Returns Stats Params
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetStatsParams()
        {
            return statsParams;
        }
    }
    #endregion
}
