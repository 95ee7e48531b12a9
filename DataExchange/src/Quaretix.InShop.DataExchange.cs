/*
 * Reads and writes the program's INI-based configuration. INIFile parses a text file in Windows
 * code page 1250 into sections of trimmed key/value pairs, matched ignoring case, and holds them
 * in memory until Save rewrites the file. DataExchangeSettings wraps one INIFile as typed
 * properties: getters fall back to defaults, and setters save the whole file after every change.
 * DescriptionIni reads Description.ini under a designer directory, using its List section to find
 * shop keys and each shop's own section to build ShopInfo objects, and takes a last-used workspace
 * from the current user's registry. Exchange_Status_Ini maps the integer LastStatus entries of
 * exchange_status.ini to booleans. Every reader sees only what the last Load captured.
 */
namespace Quaretix.InShop.DataExchange
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Microsoft.Win32;
    using System.IO;

    public static class InShop3Constants
    {
        /// <summary>
        /// Relative path with a backslash separator. DataExchangeSettings takes whatever file name
        /// it is given and does not read this field itself.
        /// </summary>
        public static string DATA_EXCHANGE_INI_APP_RELATIVE_FILE_NAME = @"config\DataExchangeSettings.ini";
    }

    /// <summary>
    /// Exposes entries of one settings file as typed properties. Each getter reads the in-memory
    /// copy loaded in the constructor, returning a default when the key is missing or unparsable.
    /// Each setter stores the value and then calls ValueChanged, which rewrites the whole file.
    /// </summary>
    public class DataExchangeSettings
    {
        private INIFile DataExchangeIni;

        /// <summary>
        /// Static, so it is shared by all instances. Every constructor sets it to true, and no
        /// shown code sets it to false.
        /// </summary>
        private static bool _AutoSaveEachChange;

        public DataExchangeSettings(string FileName)
        {
            // INIFile's constructor loads the file immediately. If the file does not exist, the
            // settings start empty, all getters return defaults, and the first setter creates the
            // file.
            DataExchangeIni = new INIFile(FileName);
            _AutoSaveEachChange = true;
        }

        /// <summary>
        /// The section is what keeps same-named keys apart: ACTIONS and STEPS both contain
        /// DesignerExport_Disabled, and ES_TO_LOCAL and INSHOP3_TO_LOCAL share key names.
        /// </summary>
        private static string SECTION_SETTINGS = "SETTINGS";
        private static string SECTION_ACTIONS = "ACTIONS";
        private static string SECTION_STEPS = "STEPS";
        private static string SECTION_USER_PREFERENCES = "USER_PREFERENCES";
        private static string SECTION_ES_TO_LOCAL = "ES_TO_LOCAL";
        private static string SECTION_INSHOP3_TO_LOCAL = "INSHOP3_TO_LOCAL";
        private static string SECTION_STOREROOM = "STOREROOM";

        #region Settings
        /// <summary>
        /// Like every boolean setting here, the getter accepts True or False in any case as well as
        /// 0 and 1. The setter writes the bool's ToString form, True or False. Empty, missing or
        /// other text yields the default.
        /// </summary>
        public bool ManualRun
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_SETTINGS, "ManualRun", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_SETTINGS, "ManualRun", value); ValueChanged(); }
        }

        public bool PauseOnStart
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_SETTINGS, "PauseOnStart", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_SETTINGS, "PauseOnStart", value); ValueChanged(); }
        }

        public bool PauseOnEnd
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_SETTINGS, "PauseOnEnd", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_SETTINGS, "PauseOnEnd", value); ValueChanged(); }
        }

        public bool OverrideCommandlineArguments
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_SETTINGS, "OverrideCommandlineArguments", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_SETTINGS, "OverrideCommandlineArguments", value); ValueChanged(); }
        }

        /// <summary>
        /// Defaults to an empty string, so an absent key and an explicitly empty value look the
        /// same to callers.
        /// </summary>
        public string OverridenCommandlineArguments
        {
            get { return DataExchangeIni.ReadValueDef(SECTION_SETTINGS, "OverridenCommandlineArguments", ""); }
            // WriteValue trims the value, so leading and trailing spaces given here are lost as
            // soon as it is stored.
            set { DataExchangeIni.WriteValue(SECTION_SETTINGS, "OverridenCommandlineArguments", value); ValueChanged(); }
        }

        public bool ShowSettingsPath
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_SETTINGS, "ShowSettingsPath", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_SETTINGS, "ShowSettingsPath", value); ValueChanged(); }
        }

        public string ForceDesignerPath
        {
            get { return DataExchangeIni.ReadValueDef(SECTION_SETTINGS, "ForceDesignerPath", ""); }
            set { DataExchangeIni.WriteValue(SECTION_SETTINGS, "ForceDesignerPath", value); ValueChanged(); }
        }

        public bool IgnoreDesignerVersionCheck
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_SETTINGS, "IgnoreDesignerVersionCheck", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_SETTINGS, "IgnoreDesignerVersionCheck", value); ValueChanged(); }
        }
        #endregion

        #region ActionConfig
        /// <summary>
        /// All flags in ACTIONS and STEPS default to false when the key is absent or holds text
        /// that is neither a bool nor 0 or 1.
        /// </summary>
        public bool Action_DesignerExport_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_ACTIONS, "DesignerExport_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_ACTIONS, "DesignerExport_Disabled", value); ValueChanged(); }
        }

        public bool Action_ESToLocal_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_ACTIONS, "ESToLocal_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_ACTIONS, "ESToLocal_Disabled", value); ValueChanged(); }
        }

        public bool Action_LocalToServer_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_ACTIONS, "LocalToServer_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_ACTIONS, "LocalToServer_Disabled", value); ValueChanged(); }
        }

        public bool Action_ServerToLocal_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_ACTIONS, "ServerToLocal_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_ACTIONS, "ServerToLocal_Disabled", value); ValueChanged(); }
        }

        public bool Action_LocalAndServerSync_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_ACTIONS, "LocalAndServerSync_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_ACTIONS, "LocalAndServerSync_Disabled", value); ValueChanged(); }
        }

        public bool Action_LocalToCSV_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_ACTIONS, "LocalToCSV_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_ACTIONS, "LocalToCSV_Disabled", value); ValueChanged(); }
        }
        #endregion

        #region StepConfig
        public bool Step_DesignerExport_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "DesignerExport_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_STEPS, "DesignerExport_Disabled", value); ValueChanged(); }
        }

        public bool Step_CSVToLocal_Catalogue_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "CSVToLocal_Catalogue_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_STEPS, "CSVToLocal_Catalogue_Disabled", value); ValueChanged(); }
        }

        public bool Step_CSVToLocal_Customers_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "CSVToLocal_Customers_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_STEPS, "CSVToLocal_Customers_Disabled", value); ValueChanged(); }
        }

        public bool Step_CSVToLocal_Orders_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "CSVToLocal_Orders_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_STEPS, "CSVToLocal_Orders_Disabled", value); ValueChanged(); }
        }

        public bool Step_Inshop3ToLocal_Customers_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "Inshop3ToLocal_Customers_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_STEPS, "Inshop3ToLocal_Customers_Disabled", value); ValueChanged(); }
        }

        public bool Step_Inshop3ToLocal_Orders_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "Inshop3ToLocal_Orders_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_STEPS, "Inshop3ToLocal_Orders_Disabled", value); ValueChanged(); }
        }

        public bool Step_LocalToServer_Joined_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "LocalToServer_Joined_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_STEPS, "LocalToServer_Joined_Disabled", value); ValueChanged(); }
        }

        public bool Step_ServerToLocal_Joined_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "ServerToLocal_Joined_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_STEPS, "ServerToLocal_Joined_Disabled", value); ValueChanged(); }
        }

        public bool Step_LocalAndServerSync_Joined_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "LocalAndServerSync_Joined_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_STEPS, "LocalAndServerSync_Joined_Disabled", value); ValueChanged(); }
        }

        public bool Step_LocalToCSV_Joined_Disabled
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "LocalToCSV_Joined_Disabled", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_STEPS, "LocalToCSV_Joined_Disabled", value); ValueChanged(); }
        }
        #endregion

        #region UserPreferences
        /// <summary>
        /// Gets or sets the Designer path.
        /// </summary>
        public string SelectedDesignerPath
        {
            get { return DataExchangeIni.ReadValueDef(SECTION_USER_PREFERENCES, "SelectedDesignerPath", ""); }
            set { DataExchangeIni.WriteValue(SECTION_USER_PREFERENCES, "SelectedDesignerPath", value); ValueChanged(); }
        }

        /// <summary>
        /// Gets or sets the Shop.
        /// </summary>
        public string SelectedShopKey
        {
            get { return DataExchangeIni.ReadValueDef(SECTION_USER_PREFERENCES, "SelectedShopKey", ""); }
            set { DataExchangeIni.WriteValue(SECTION_USER_PREFERENCES, "SelectedShopKey", value); ValueChanged(); }
        }

        /// <summary>
        /// Defaults to true, unlike the SETTINGS flags, so an absent key reads as true.
        /// </summary>
        public bool AutoCloseWindow
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_USER_PREFERENCES, "AutoCloseWindow", true); }
            set { DataExchangeIni.WriteBoolValue(SECTION_USER_PREFERENCES, "AutoCloseWindow", value); ValueChanged(); }
        }

        /// <summary>
        /// The three Import flags default to true. Only text that parses as false, or the value 0,
        /// makes one read as false.
        /// </summary>
        public bool ImportCatalogue
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_USER_PREFERENCES, "ImportCatalogue", true); }
            set { DataExchangeIni.WriteBoolValue(SECTION_USER_PREFERENCES, "ImportCatalogue", value); ValueChanged(); }
        }

        public bool ImportCustomers
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_USER_PREFERENCES, "ImportCustomers", true); }
            set { DataExchangeIni.WriteBoolValue(SECTION_USER_PREFERENCES, "ImportCustomers", value); ValueChanged(); }
        }

        public bool ImportOrders
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_USER_PREFERENCES, "ImportOrders", true); }
            set { DataExchangeIni.WriteBoolValue(SECTION_USER_PREFERENCES, "ImportOrders", value); ValueChanged(); }
        }

        /// <summary>
        /// The default 2 is used when the key is missing or not parsable as an int, e.g.
        /// ImportMode=abc reads as 2. Any int is stored as written, with no range check.
        /// </summary>
        public int ImportMode
        {
            get { return DataExchangeIni.ReadIntValueDef(SECTION_USER_PREFERENCES, "ImportMode", (int)2); }
            set { DataExchangeIni.WriteIntValue(SECTION_USER_PREFERENCES, "ImportMode", value); ValueChanged(); }
        }
        #endregion

        /// <summary>
        /// Called by every setter after writing, so setting N properties rewrites the file N times.
        /// Save writes nothing when the initial load threw, and its result is ignored here.
        /// </summary>
        protected void ValueChanged()
        {
            if (_AutoSaveEachChange)
            {
                DataExchangeIni.Save();
            }
        }

        #region ESToLocal
        public bool ES_TO_LOCAL_UseCustomTransformationSchema
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_ES_TO_LOCAL, "UseCustomTransformationSchema", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_ES_TO_LOCAL, "UseCustomTransformationSchema", value); ValueChanged(); }
        }

        public string ES_TO_LOCAL_CustomTransformationSchemaFile
        {
            get { return DataExchangeIni.ReadValueDef(SECTION_ES_TO_LOCAL, "CustomTransformationSchemaFile", ""); }
            set { DataExchangeIni.WriteValue(SECTION_ES_TO_LOCAL, "CustomTransformationSchemaFile", (value)); ValueChanged(); }
        }

        /// <summary>
        /// The default xml applies only when the key is absent. A present but empty entry such as
        /// CustomTransformationSchemaType= reads as an empty string, because ReadValueDef
        /// substitutes only for a missing key.
        /// </summary>
        public string ES_TO_LOCAL_CustomTransformationSchemaType
        {
            get { return DataExchangeIni.ReadValueDef(SECTION_ES_TO_LOCAL, "CustomTransformationSchemaType", "xml"); }
            set { DataExchangeIni.WriteValue(SECTION_ES_TO_LOCAL, "CustomTransformationSchemaType", (value)); ValueChanged(); }
        }

        public bool ES_TO_LOCAL_UseExistingFileList
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_ES_TO_LOCAL, "UseExistingFileList", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_ES_TO_LOCAL, "UseExistingFileList", value); ValueChanged(); }
        }

        public string ES_TO_LOCAL_OverrideDateFormat
        {
            get { return DataExchangeIni.ReadValueDef(SECTION_ES_TO_LOCAL, "OverrideDateFormat", ""); }
            set { DataExchangeIni.WriteValue(SECTION_ES_TO_LOCAL, "OverrideDateFormat", (value)); ValueChanged(); }
        }

        public string ES_TO_LOCAL_OverrideDateSeparator
        {
            get { return DataExchangeIni.ReadValueDef(SECTION_ES_TO_LOCAL, "OverrideDateSeparator", ""); }
            set { DataExchangeIni.WriteValue(SECTION_ES_TO_LOCAL, "OverrideDateSeparator", (value)); ValueChanged(); }
        }

        #endregion

        #region Inshop3ToLocal
        public bool INSHOP3_TO_LOCAL_UseCustomTransformationSchema
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_INSHOP3_TO_LOCAL, "UseCustomTransformationSchema", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_INSHOP3_TO_LOCAL, "UseCustomTransformationSchema", value); ValueChanged(); }
        }

        public string INSHOP3_TO_LOCAL_CustomTransformationSchemaFile
        {
            get { return DataExchangeIni.ReadValueDef(SECTION_INSHOP3_TO_LOCAL, "CustomTransformationSchemaFile", ""); }
            set { DataExchangeIni.WriteValue(SECTION_INSHOP3_TO_LOCAL, "CustomTransformationSchemaFile", (value)); ValueChanged(); }
        }

        public string INSHOP3_TO_LOCAL_CustomTransformationSchemaType
        {
            get { return DataExchangeIni.ReadValueDef(SECTION_INSHOP3_TO_LOCAL, "CustomTransformationSchemaType", "xml"); }
            set { DataExchangeIni.WriteValue(SECTION_INSHOP3_TO_LOCAL, "CustomTransformationSchemaType", (value)); ValueChanged(); }
        }

        public bool INSHOP3_TO_LOCAL_UseExistingFileList
        {
            get { return DataExchangeIni.ReadBoolValueDef(SECTION_INSHOP3_TO_LOCAL, "UseExistingFileList", false); }
            set { DataExchangeIni.WriteBoolValue(SECTION_INSHOP3_TO_LOCAL, "UseExistingFileList", value); ValueChanged(); }
        }

        #endregion

        #region StoreRoom
        public string STOREROOM_UserName
        {
            get { return DataExchangeIni.ReadValueDef(SECTION_STOREROOM, "UserName", ""); }
            set { DataExchangeIni.WriteValue(SECTION_STOREROOM, "UserName", (value)); ValueChanged(); }
        }

        public string STOREROOM_Password
        {
            get { return DataExchangeIni.ReadValueDef(SECTION_STOREROOM, "Password", ""); }
            set { DataExchangeIni.WriteValue(SECTION_STOREROOM, "Password", (value)); ValueChanged(); }
        }

        public string STOREROOM_StoreRoom
        {
            get { return DataExchangeIni.ReadValueDef(SECTION_STOREROOM, "StoreRoom", ""); }
            set { DataExchangeIni.WriteValue(SECTION_STOREROOM, "StoreRoom", (value)); ValueChanged(); }
        }

        public string STOREROOM_SessionID
        {
            get { return DataExchangeIni.ReadValueDef(SECTION_STOREROOM, "SessionID", ""); }
            set { DataExchangeIni.WriteValue(SECTION_STOREROOM, "SessionID", (value)); ValueChanged(); }
        }

        #endregion
    }

    /// <summary>
    /// Informace o obchodě
    /// </summary>
    public class ShopInfo
    {
        /// <summary>
        /// Also the name of the shop's section in Description.ini, from which DescriptionIni fills
        /// the other fields.
        /// </summary>
        public string ShopKey;

        public string Name;

        public string CurrentDir;

        public string GUID;

        /// <summary>
        /// Kept as the raw text read from the file; nothing here parses it as a date.
        /// </summary>
        public string DateCreated;

        public ShopInfo()
        {
        }

        public ShopInfo(string ShopKey, string Name, string CurrentDir, string GUID, string DateCreated)
            : this()
        {
            this.ShopKey = ShopKey;
            this.Name = Name;
            this.CurrentDir = CurrentDir;
            this.GUID = GUID;
            this.DateCreated = DateCreated;
        }

        /// <summary>
        /// Shows the shop by its Name. Name must not be null, since ToString is called on it.
        /// </summary>
        public override string ToString()
        {
            return Name.ToString();
        }
    }

    /// <summary>
    /// Reads shop descriptions from a designer's Description.ini. The List section maps IDs (its
    /// key names) to shop keys, and each shop key names a section holding Name, CurrentDir, GUID
    /// and DateCreated.
    /// </summary>
    public class DescriptionIni
    {
        private INIFile _IniFile;

        private RegistryString LastWorkspace;

        public DescriptionIni(string DesignerPath)
        {
            // The path is Workspaces\Description.ini under the given designer directory, and the
            // file is loaded once, here.
            _IniFile = new INIFile(Path.Combine(DesignerPath, @"Workspaces\Description.ini"));

            // RegistryString is given the current-user root, a subkey path and the value name
            // LastWorkspace; GetLastWorkspace reads it through this object.
            LastWorkspace = new RegistryString(Registry.CurrentUser, @"Software\Quaretix\Quaretix Inshop\2.0", "LastWorkspace", true, false);
        }

        /// <summary>
        /// Walks every key of List, resolves it to a shop key, and keeps a shop only when both its
        /// key and Name are non-empty. E.g. List with 1=ShopA and 2= (empty) yields at most ShopA,
        /// and ShopA is dropped too if its section lacks Name.
        /// </summary>
        public List<ShopInfo> GetShopsInfo()
        {
            List<ShopInfo> SI = new List<ShopInfo>();

            ShopInfo SISelected;
            foreach (string ID in GetIDs())
            {
                SISelected = GetShopInfoByID(ID);
                if (SISelected != null)
                    if (!String.IsNullOrEmpty(SISelected.ShopKey) && !String.IsNullOrEmpty(SISelected.Name))
                        SI.Add(SISelected);
            }
            return SI;
        }

        /// <summary>
        /// Always returns a new object, never null. Fields whose key or section is missing stay
        /// null. ShopKey must not be null, because it is used as a dictionary key.
        /// </summary>
        public ShopInfo GetShopInfoByShopKey(string ShopKey)
        {
            ShopInfo SI = new ShopInfo();
            SI.ShopKey = ShopKey;
            SI.Name = _IniFile.ReadValue(ShopKey, "Name");
            SI.CurrentDir = _IniFile.ReadValue(ShopKey, "CurrentDir");
            SI.GUID = _IniFile.ReadValue(ShopKey, "GUID");
            SI.DateCreated = _IniFile.ReadValue(ShopKey, "DateCreated");
            return SI;
        }

        public ShopInfo GetShopInfoByID(string ID)
        {
            return GetShopInfoByShopKey(GetShopKey(ID));
        }

        /// <summary>
        /// Prefers the registry's last workspace, used as a shop key even if Description.ini has no
        /// such section. Otherwise it falls back to the first entry of List. Returns null when that
        /// section is empty or absent.
        /// </summary>
        public ShopInfo GetShopInfo()
        {
            string ShopKey = GetLastWorkspace();
            if (!String.IsNullOrEmpty(ShopKey))
                return GetShopInfoByShopKey(ShopKey);
            else
            {
                string[] IDs = GetIDs();
                if (IDs != null)
                    if (IDs.GetLength(0) > 0)
                        return GetShopInfoByID(IDs[0]);
                    else return null;
                else return null;
            }
        }

        /// <summary>
        /// The returned names are the key names of List; their values are the shop keys.
        /// </summary>
        private string[] GetIDs()
        {
            return _IniFile.GetKeys("List");
        }

        private string GetShopKey(string ID)
        {
            return _IniFile.ReadValue("List", ID);
        }

        /// <summary>
        /// Same walk as GetShopsInfo, but it only checks that the List value is non-empty. It does
        /// not require the shop's section or Name to exist.
        /// </summary>
        public string[] GetShopKeys()
        {
            List<string> ShopKeys = new List<string>();
            string ShopKey;
            foreach (string ID in GetIDs())
            {
                ShopKey = GetShopKey(ID);
                if (!String.IsNullOrEmpty(ShopKey))
                    ShopKeys.Add(ShopKey);
            }
            return ShopKeys.ToArray();
        }

        /// <summary>
        /// GetShopInfo treats a null or empty result from here as no last workspace.
        /// </summary>
        public string GetLastWorkspace()
        {
            return LastWorkspace.Value;
        }

        /// <summary>
        /// Indexer over GetShopInfoByShopKey, so an unknown key also gives a ShopInfo with null
        /// fields rather than null.
        /// </summary>
        public ShopInfo this[string ShopKey]
        {
            get
            {
                return GetShopInfoByShopKey(ShopKey);
            }
        }
    }

    /// <summary>
    /// Holds one ExchangeStatusItemResult per upload and download kind. The fields start null.
    /// </summary>
    public class ExchangeStatusItemsResults
    {
        public ExchangeStatusItemResult StoreUpload;
        public ExchangeStatusItemResult CustomersUpload;
        public ExchangeStatusItemResult OrdersUpload;
        public ExchangeStatusItemResult StoreDownload;
        public ExchangeStatusItemResult CustomersDownload;
        public ExchangeStatusItemResult OrdersDownload;

        public ExchangeStatusItemsResults()
        {
        }
    }

    /// <summary>
    /// Wraps exchange_status.ini, where each exchange kind is a section with an integer LastStatus
    /// key. Setters change only memory; Save must be called to write the file.
    /// </summary>
    public class Exchange_Status_Ini
    {
        private INIFile Exchange_Status;

        public Exchange_Status_Ini(string DesignerPath)
        {
            Exchange_Status = new INIFile(Path.Combine(DesignerPath, "exchange_status.ini"));
        }

        private const string STORE_UPLOAD = "store upload";
        private const string CUSTOMERS_UPLOAD = "customers upload";
        private const string CUSTOMERS_DOWNLOAD = "customers download";
        private const string ORDERS_UPLOAD = "orders upload";
        private const string ORDERS_DOWNLOAD = "orders download";
        private const string LastStatus = "LastStatus";

        /// <summary>
        /// Getters turn an unknown status into false, so a missing section reads the same as
        /// LastStatus=0.
        /// </summary>
        public bool StoreUpload { get { return GetLastStatus(STORE_UPLOAD) ?? false; } set { SetLastStatus(STORE_UPLOAD, value); } }
        public bool CustomersDownload { get { return GetLastStatus(CUSTOMERS_DOWNLOAD) ?? false; } set { SetLastStatus(CUSTOMERS_DOWNLOAD, value); } }
        public bool CustomersUpload { get { return GetLastStatus(CUSTOMERS_UPLOAD) ?? false; } set { SetLastStatus(CUSTOMERS_UPLOAD, value); } }
        public bool OrdersDownload { get { return GetLastStatus(ORDERS_DOWNLOAD) ?? false; } set { SetLastStatus(ORDERS_DOWNLOAD, value); } }
        public bool OrdersUpload { get { return GetLastStatus(ORDERS_UPLOAD) ?? false; } set { SetLastStatus(ORDERS_UPLOAD, value); } }

        /// <summary>
        /// E.g. LastStatus=1 gives true and =0 gives false. The values -1, x, or an absent key all
        /// give null.
        /// </summary>
        private bool? GetLastStatus(string SectionName)
        {
            return IntToBool(Exchange_Status.ReadIntValue(SectionName, LastStatus));
        }

        private void SetLastStatus(string SectionName, bool? Value)
        {
            // A null Value is stored as -1, which GetLastStatus reads back as null. The public
            // setters always pass a non-null bool.
            Exchange_Status.WriteIntValue(SectionName, LastStatus, BoolToInt(Value) ?? -1);
        }

        /// <summary>
        /// Returns false when the initial load threw or the write fails; a missing file is created.
        /// </summary>
        public bool Save()
        {
            return Exchange_Status.Save();
        }

        private bool? IntToBool(int? Value)
        {
            if (Value == null) return null;
            if (Value == 1) return true;
            if (Value == 0) return false;
            return null;
        }

        private int? BoolToInt(bool? Value)
        {
            if (Value == null) return null;
            if (Value == true) return 1;
            if (Value == false) return 0;
            return null;
        }
    }

    /// <summary>
    /// A named group of key/value pairs. Data matches keys ignoring case under the current culture,
    /// so Key and KEY are the same entry.
    /// </summary>
    public class INISection
    {
        private Dictionary<string, string> _Data;

        public string Name;

        /// <summary>
        /// Obsah sekce INI souboru
        /// </summary>
        public Dictionary<string, string> Data;

        public INISection(string Name)
        {
            this.Name = Name;
            Data = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
        }
    }

    /// <summary>
    /// In-memory INI model. Load replaces the contents from FileName, reads and writes touch only
    /// memory, and Save rewrites the whole file. Section names are matched ignoring case under the
    /// current culture.
    /// </summary>
    public class INIFile
    {
        private string _FileName;

        /// <summary>
        /// Set when Load throws. While it is set, Save writes nothing, so a file that exists but
        /// could not be read is not replaced by partial data. A missing file does not set it.
        /// </summary>
        private bool _LoadFailed;

        /// <summary>
        /// Plný obsah INI souboru
        /// </summary>
        private Dictionary<string, INISection> SectionList;

        /// <summary>
        /// Leaves FileName null and loads nothing; FileName must be set before Load or Save.
        /// </summary>
        public INIFile()
        {
            SectionList = new Dictionary<string, INISection>(StringComparer.CurrentCultureIgnoreCase);
        }

        public INIFile(string FileName)
            : this()
        {
            this.FileName = FileName;
            Load();
        }

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        /// <summary>
        /// Empties and detaches every section's dictionary before dropping the sections.
        /// </summary>
        public void Clear()
        {
            foreach (INISection Section in SectionList.Values)
            {
                Section.Data.Clear();
                Section.Data = null;
            }
            SectionList.Clear();
        }

        /// <summary>
        /// Zkusí načíst INI soubor, pokud je nějaký definován. Při novém načítání obsah předchozího souboru smaže.
        /// </summary>
        /// <returns></returns>
        public bool Load()
        {
            bool Ret = false;

            // Clearing first means a reload discards unsaved in-memory changes as well as the
            // previous contents.
            Clear();
            _LoadFailed = false;

            try
            {
                // A missing file leaves the data empty and returns false without setting
                // _LoadFailed, so Save can still create the file.
                if (File.Exists(FileName))
                {
                    // Read as Windows code page 1250, the same encoding Save writes.
                    string[] Lines = File.ReadAllLines(FileName, Encoding.GetEncoding(1250));
                    INISection Section = null;

                    string TrimLine;
                    string Key;
                    string Value;

                    foreach (string Line in Lines)
                    {
                        TrimLine = Line.Trim();
                        // A header such as [ Shop ] gives section Shop. A later duplicate header
                        // reuses the same section, merging its keys.
                        if (TrimLine.StartsWith("[") && TrimLine.EndsWith("]"))
                        {
                            string SectionKey = TrimLine.Substring(1, TrimLine.Length - 2).Trim();
                            // An empty header [] sets Section to null, so the key lines after it
                            // are dropped until the next valid header. Lines before the first
                            // header are dropped the same way.
                            if (SectionKey.Length > 0)
                                Section = GetOrCreateSection(SectionKey);
                            else
                                Section = null;
                        }
                        else
                        {
                            if (TrimLine.Length > 0)
                            {
                                // Splits at the first '=', so A=b=c gives key A and value b=c. No
                                // comment syntax is recognised: a line such as ;note is stored as
                                // a key with an empty value.
                                int SeparatorPos = TrimLine.IndexOf('=');
                                if (SeparatorPos >= 0)
                                {
                                    Key = TrimLine.Substring(0, SeparatorPos);
                                    Value = TrimLine.Substring(SeparatorPos + 1, TrimLine.Length - SeparatorPos - 1);
                                }
                                else
                                {
                                    Key = TrimLine;
                                    Value = "";
                                }
                                // Trims key and value. A repeated key overwrites the earlier
                                // value, so the last occurrence wins.
                                WriteValueToSection(Section, Key, Value);
                            }
                        }
                    }

                    Ret = true;
                }
            }
            catch
            {
                // Any exception, e.g. from an unreadable file, lands here. Sections read before
                // the failure stay in memory, and Load returns false.
                _LoadFailed = true;
            }

            return Ret;
        }

        /// <summary>
        /// Uloží INI soubor
        /// </summary>
        /// <returns>Uloží data tak, že data jsou nejdříve uložena do textového pole a okamžitě zapsány do INI souboru.</returns>
        public bool Save()
        {
            bool Ret = false;

            if (_LoadFailed)
                return Ret;

            // Each section becomes its header, its key=value lines and a blank line. A section
            // with no keys is still written as a bare header.
            List<string> Lines = new List<string>();

            foreach (INISection Section in SectionList.Values)
            {
                Lines.Add("[" + Section.Name + "]");
                foreach (string key in Section.Data.Keys)
                {
                    Lines.Add(key + "=" + Section.Data[key]);
                }
                Lines.Add("");
            }

            try
            {
                // Overwrites the whole file. Any I/O exception is caught and reported only by
                // returning false.
                File.WriteAllLines(FileName, Lines.ToArray(), Encoding.GetEncoding(1250));
                Ret = true;
            }
            catch
            {
            }

            return Ret;
        }

        /// <summary>
        /// Trims the name and returns null, instead of creating a section, for an empty or
        /// whitespace name. A null name throws on Trim.
        /// </summary>
        private INISection GetOrCreateSection(string SectionName)
        {
            INISection SectionValue = null;
            SectionName = SectionName.Trim();
            if (SectionName.Length > 0)
            {
                if (!SectionList.TryGetValue(SectionName, out SectionValue))
                {
                    SectionValue = new INISection(SectionName);
                    SectionList.Add(SectionValue.Name, SectionValue);
                }
            }
            return SectionValue;
        }

        /// <summary>
        /// Adds a section with the given name, if it does not exist yet.
        /// </summary>
        /// <param name="SectionName"></param>
        public void AddSection(string SectionName)
        {
            GetOrCreateSection(SectionName);
        }

        /// <summary>
        /// Returns false without storing when the section is null or the trimmed key is empty. Both
        /// key and value are stored trimmed.
        /// </summary>
        private bool WriteValueToSection(INISection Section, string Key, string Value)
        {
            bool Ret = false;
            if (Section != null)
            {
                Key = Key.Trim();
                Value = Value.Trim();
                if (Key != "")
                {
                    Section.Data[Key] = Value;
                    Ret = true;
                }
            }
            return Ret;
        }

        /// <summary>
        /// Creates the section on first write. SectionName must not be null, because it is trimmed;
        /// a blank name makes the write return false.
        /// </summary>
        public bool WriteValue(string SectionName, string Key, string Value)
        {
            bool Ret = false;

            SectionName = SectionName.Trim();

            INISection Section = GetOrCreateSection(SectionName);
            Ret = WriteValueToSection(Section, Key, Value);

            return Ret;
        }

        /// <summary>
        /// Reads [Section] Key from INIFile.
        /// </summary>
        /// <param name="SectionName">The [Section].</param>
        /// <param name="Key">Key</param>
        /// <param name="Value">Value, if exists.</param>
        /// <returns>True, if ANY value is in Value parameter, including empty string. Section.Key don't exists if False.</returns>
        /// <remarks>Value is not trimmed out. If you did not use Save function, use Load to reload data from file.</remarks>
        public bool ReadValue(string SectionName, string Key, out string Value)
        {
            // Tells a missing key (false, Value null) apart from an empty value (true, Value
            // empty).
            Value = ReadValue(SectionName, Key);
            if (Value == null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Reads [Section] Key from INIFile with possibility for null value (section or key not found in INIFile).
        /// </summary>
        /// <param name="SectionName">The [Section].</param>
        /// <param name="Key">Key</param>
        /// <returns>Value obtained from INI file or null if cannot be found.</returns>
        /// <remarks>Value is not trimmed out. If you did not use Save function, use Load to reload data from file.</remarks>
        public string ReadValue(string SectionName, string Key)
        {
            string Value;
            INISection Section;
            // A null SectionName or Key makes the dictionary lookup throw ArgumentNullException.
            if (SectionList.TryGetValue(SectionName, out Section))
            {
                if (!Section.Data.TryGetValue(Key, out Value))
                    Value = null;
            }
            else
                Value = null;
            return Value;
        }

        public string ReadValueDef(string SectionName, string Key, string Def)
        {
            string Value = ReadValue(SectionName, Key);
            if (Value == null)
                Value = Def;
            return Value;
        }

        public string ReadValueDefEmpty(string SectionName, string Key)
        {
            return ReadValueDef(SectionName, Key, string.Empty);
        }

        /// <summary>
        /// Empty or missing text gives Default. Otherwise bool.TryParse is tried, then 0 or 1. E.g.
        /// True, false and 1 all parse, while yes or 2 give Default.
        /// </summary>
        public bool ReadBoolValueDef(string Section, string Key, bool Default)
        {
            bool Result;
            string StrValue = ReadValueDefEmpty(Section, Key);
            if (string.IsNullOrEmpty(StrValue))
                return Default;

            if (!bool.TryParse(StrValue, out Result))
            {
                if (StrValue.Trim() == "0")
                    Result = false;
                else if (StrValue.Trim() == "1")
                    Result = true;
                else Result = Default;
            }

            return Result;
        }

        /// <summary>
        /// Like ReadBoolValueDef, but returns null for a missing key or unrecognised text. An empty
        /// value is also null, since it neither parses nor equals 0 or 1.
        /// </summary>
        public bool? ReadBoolValue(string Section, string Key)
        {
            bool Result;
            string StrValue = ReadValue(Section, Key);
            if (StrValue == null)
            {
                return null;
            }
            else
            {
                if (bool.TryParse(StrValue, out Result))
                    return Result;

                if (StrValue.Trim() == "0") return false;
                if (StrValue.Trim() == "1") return true;

                return null;
            }
        }

        /// <summary>
        /// Parses with int.TryParse under the current culture. Non-numeric or out-of-range text
        /// such as 99999999999 gives null.
        /// </summary>
        public int? ReadIntValue(string Section, string Key)
        {
            int Result;
            string StrValue = ReadValue(Section, Key);
            if (StrValue == null)
            {
                return null;
            }
            else
            {
                if (int.TryParse(StrValue, out Result))
                    return Result;

                return null;
            }
        }

        /// <summary>
        /// Missing, empty or unparsable text gives Default. E.g. with Default 2, k=abc returns 2
        /// and k=-1 returns -1.
        /// </summary>
        public int ReadIntValueDef(string Section, string Key, int Default)
        {
            int Result;
            string StrValue = ReadValueDefEmpty(Section, Key);
            if (string.IsNullOrEmpty(StrValue))
                return Default;

            if (!int.TryParse(StrValue, out Result))
            {
                Result = Default;
            }

            return Result;
        }

        /// <summary>
        /// Writes True or False, which bool.TryParse in the read methods accepts back.
        /// </summary>
        public void WriteBoolValue(string Section, string Key, bool Value)
        {
            WriteValue(Section, Key, (Value).ToString());
        }

        /// <summary>
        /// Stores the decimal text, which ReadIntValue and ReadIntValueDef parse back.
        /// </summary>
        public void WriteIntValue(string Section, string Key, int Value)
        {
            WriteValue(Section, Key, (Value).ToString());
        }

        /// <summary>
        /// Gets all available sections.
        /// </summary>
        /// <returns>Empty array of string if no sections found, array of section names otherwise.</returns>
        public string[] GetSections()
        {
            // Names come back with their stored case, in the dictionary's enumeration order.
            if (SectionList == null)
                return new string[0];
            if (SectionList.Keys == null)
                return new string[0];
            if (SectionList.Keys.Count == 0)
                return new string[0];

            string[] SectionNames = new string[SectionList.Keys.Count];
            int i = 0;
            foreach (string Key in SectionList.Keys)
                SectionNames[i++] = Key;
            return SectionNames;
        }

        /// <summary>
        /// Gets all available keys in given section.
        /// </summary>
        /// <param name="SectionName">The sample section name.</param>
        /// <returns>Empty array of string if no keys found, array of keys names otherwise.</returns>
        public string[] GetKeys(string SectionName)
        {
            // Returns an empty array, never null, for a blank name or an unknown section.
            // DescriptionIni relies on this when List is absent.
            if (SectionList == null)
                return new string[0];
            if (string.IsNullOrEmpty(SectionName))
                return new string[0];

            INISection Section;
            if (!SectionList.TryGetValue(SectionName, out Section))
                return new string[0];

            if (Section == null)
                return new string[0];
            if (Section.Data.Keys == null)
                return new string[0];
            if (Section.Data.Keys.Count == 0)
                return new string[0];

            string[] KeyNames = new string[Section.Data.Keys.Count];
            int i = 0;
            foreach (string Key in Section.Data.Keys)
                KeyNames[i++] = Key;
            return KeyNames;
        }
    }
}
