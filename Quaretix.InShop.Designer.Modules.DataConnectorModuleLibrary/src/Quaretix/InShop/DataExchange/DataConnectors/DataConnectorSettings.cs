/*
 * Holds the exchange options, mapping lists and connector options that every connector's settings
 * share, as typed properties over the ApplicationSettingsBase indexer, and copies them to and from
 * an XML backup file. Each property reads and writes the setting of its own name, so the indexer
 * string must match the property name exactly. Derived classes add their own properties, and the
 * backup code finds them by reflection on the runtime type. A new property is therefore backed up
 * and restored as soon as it has a setting attribute and both accessors. BackupSettings and
 * RestoreSettings touch only in-memory values, and persisting a restore is left to the caller.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using System.Xml;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
    /// <summary>
    /// Nastaveni konektoru ucetniho programu, ktere modul konektoru edituje a ulohy planovace ctou: volby vymeny
    /// (co se importuje a exportuje, zda jen zmeny), mapovani ciselniku, sablony a predvolby konektoru. Hodnoty cte
    /// a zapisuje SqlSettingsProvider do nastaveni Designeru v databazi obchodu (SqlSettingsProvider.SqlConfig);
    /// ulozi je Save, do databaze je zapise SQLConfig.ApplyChanges. Kazda odvozena trida nese SettingsProvider
    /// sama (Mono ho bere jen z vlastni tridy).
    /// </summary>
    public abstract class DataConnectorSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Vysledek obnovy nastaveni ze zalohy.
        /// </summary>
        public enum BackUpSettingsState
        {
            /// <summary>
            /// RestoreSettings returns only Ok, DefaultUsed and Error. The three names below are
            /// aliases with the same numbers, so a switch cannot list an alias and its original as
            /// separate cases.
            /// </summary>
            Ok,
            DefaultUsed,
            Error,
            RestoreSuccess = Ok,
            FileNotFound = DefaultUsed,
            FileCorrupted = Error
        }

        #region Volby vymeny

        /// <summary>
        /// Each import and export group is a main switch plus Changes and All variants. These are
        /// stored as independent booleans, and nothing in these classes enforces how they combine.
        /// </summary>
        [ApplicationScopedSetting]
        public bool ImportProducts { get { return (bool)this["ImportProducts"]; } set { this["ImportProducts"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportProductsChanges { get { return (bool)this["ImportProductsChanges"]; } set { this["ImportProductsChanges"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportProductsAll { get { return (bool)this["ImportProductsAll"]; } set { this["ImportProductsAll"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportProductsMirror { get { return (bool)this["ImportProductsMirror"]; } set { this["ImportProductsMirror"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportImages { get { return (bool)this["ImportImages"]; } set { this["ImportImages"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportStore { get { return (bool)this["ImportStore"]; } set { this["ImportStore"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportAccounts { get { return (bool)this["ImportAccounts"]; } set { this["ImportAccounts"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportAccountsChanges { get { return (bool)this["ImportAccountsChanges"]; } set { this["ImportAccountsChanges"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportAccountsAll { get { return (bool)this["ImportAccountsAll"]; } set { this["ImportAccountsAll"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportOrders { get { return (bool)this["ImportOrders"]; } set { this["ImportOrders"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportOrdersChanges { get { return (bool)this["ImportOrdersChanges"]; } set { this["ImportOrdersChanges"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportOrdersAll { get { return (bool)this["ImportOrdersAll"]; } set { this["ImportOrdersAll"] = value; } }

        [ApplicationScopedSetting]
        public bool ExportAccounts { get { return (bool)this["ExportAccounts"]; } set { this["ExportAccounts"] = value; } }

        [ApplicationScopedSetting]
        public bool ExportAccountsChanges { get { return (bool)this["ExportAccountsChanges"]; } set { this["ExportAccountsChanges"] = value; } }

        [ApplicationScopedSetting]
        public bool ExportAccountsAll { get { return (bool)this["ExportAccountsAll"]; } set { this["ExportAccountsAll"] = value; } }

        [ApplicationScopedSetting]
        public bool ExportOrders { get { return (bool)this["ExportOrders"]; } set { this["ExportOrders"] = value; } }

        [ApplicationScopedSetting]
        public bool ExportOrdersChanges { get { return (bool)this["ExportOrdersChanges"]; } set { this["ExportOrdersChanges"] = value; } }

        [ApplicationScopedSetting]
        public bool ExportOrdersAll { get { return (bool)this["ExportOrdersAll"]; } set { this["ExportOrdersAll"] = value; } }

        /// <summary>
        /// Po importu z ucetniho programu odeslat zmeny na server obchodu.
        /// </summary>
        [ApplicationScopedSetting]
        public bool AfterImportSendToServer { get { return (bool)this["AfterImportSendToServer"]; } set { this["AfterImportSendToServer"] = value; } }

        /// <summary>
        /// Pred exportem do ucetniho programu stahnout novou data ze serveru obchodu.
        /// </summary>
        [ApplicationScopedSetting]
        public bool SynchronizeBeforeExport { get { return (bool)this["SynchronizeBeforeExport"]; } set { this["SynchronizeBeforeExport"] = value; } }

        #endregion

        #region Konektor

        /// <summary>
        /// Adresar sablon (XSLT) konektoru; prazdny: vychozi sablony v dokumentech konektoru.
        /// </summary>
        [ApplicationScopedSetting]
        public string StylesheetLocation { get { return (string)this["StylesheetLocation"]; } set { this["StylesheetLocation"] = value; } }

        /// <summary>
        /// With no stored value the attribute text "True" becomes the value, so this option starts
        /// on. The other booleans here have no such default text.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("True")]
        public bool LogServiceEnable { get { return (bool)this["LogServiceEnable"]; } set { this["LogServiceEnable"] = value; } }

        /// <summary>
        /// UniqueID urovne obchodu, pod kterou se importuji kategorie ucetniho programu.
        /// </summary>
        [ApplicationScopedSetting]
        public string Level { get { return (string)this["Level"]; } set { this["Level"] = value; } }

        [ApplicationScopedSetting]
        public int LevelType { get { return (int)this["LevelType"]; } set { this["LevelType"] = value; } }

        /// <summary>
        /// Domaci mena ucetniho programu (predvolba konektoru ExternalHomeCurrency).
        /// </summary>
        [ApplicationScopedSetting]
        public string HomeCurrency { get { return (string)this["HomeCurrency"]; } set { this["HomeCurrency"] = value; } }

        [ApplicationScopedSetting]
        public bool UsePriceWithVat { get { return (bool)this["UsePriceWithVat"]; } set { this["UsePriceWithVat"] = value; } }

        #endregion

        #region Mapovani ciselniku (ID obchodu -> kod ucetniho programu)

        /// <summary>
        /// The getter goes through Mappings, so it never returns null. The setter stores whatever
        /// it gets, including null, which the next read replaces with an empty list.
        /// </summary>
        [ApplicationScopedSetting]
        [SqlSetting(null, typeof(MappingListSqlSettingSerializer))]
        public List<Mapping> VatRateMapping { get { return Mappings("VatRateMapping"); } set { this["VatRateMapping"] = value; } }

        [ApplicationScopedSetting]
        [SqlSetting(null, typeof(MappingListSqlSettingSerializer))]
        public List<Mapping> CountryMapping { get { return Mappings("CountryMapping"); } set { this["CountryMapping"] = value; } }

        [ApplicationScopedSetting]
        [SqlSetting(null, typeof(MappingListSqlSettingSerializer))]
        public List<Mapping> CurrencyMapping { get { return Mappings("CurrencyMapping"); } set { this["CurrencyMapping"] = value; } }

        [ApplicationScopedSetting]
        [SqlSetting(null, typeof(MappingListSqlSettingSerializer))]
        public List<Mapping> PriceListMapping { get { return Mappings("PriceListMapping"); } set { this["PriceListMapping"] = value; } }

        [ApplicationScopedSetting]
        [SqlSetting(null, typeof(MappingListSqlSettingSerializer))]
        public List<Mapping> PaymentsMapping { get { return Mappings("PaymentsMapping"); } set { this["PaymentsMapping"] = value; } }

        [ApplicationScopedSetting]
        [SqlSetting(null, typeof(MappingListSqlSettingSerializer))]
        public List<Mapping> DeliveryMethodsMapping { get { return Mappings("DeliveryMethodsMapping"); } set { this["DeliveryMethodsMapping"] = value; } }

        [ApplicationScopedSetting]
        [SqlSetting(null, typeof(MappingListSqlSettingSerializer))]
        public List<Mapping> StoreMapping { get { return Mappings("StoreMapping"); } set { this["StoreMapping"] = value; } }

        [ApplicationScopedSetting]
        [SqlSetting(null, typeof(MappingListSqlSettingSerializer))]
        public List<Mapping> LanguagesMapping { get { return Mappings("LanguagesMapping"); } set { this["LanguagesMapping"] = value; } }

        /// <summary>
        /// Mapovani, ktere jeste nikdo neulozil, je prazdny seznam (a ten se pak ulozi s nastavenim).
        /// </summary>
        private List<Mapping> Mappings(string name)
        {
            // The cast throws if the stored value is neither null nor a List<Mapping>.
            List<Mapping> mapping = (List<Mapping>)this[name];
            if (mapping == null)
            {
                // The new list is written back so that later reads return the same instance.
                // Callers may add mappings to the returned list in place, and the change stays in
                // the settings object.
                mapping = new List<Mapping>();
                this[name] = mapping;
            }
            return mapping;
        }

        #endregion

        #region Zaloha a obnova

        /// <summary>
        /// Vlastnosti nastaveni (zapisovatelne vlastnosti se SettingAttribute), ktere zaloha obsahuje.
        /// </summary>
        private static IEnumerable<PropertyInfo> SettingProperties(DataConnectorSettings settings)
        {
            // GetProperties on the runtime type also returns the public properties of derived
            // classes, so connector-specific options are included. The string indexer is readable
            // and writable but has no setting attribute, so the attribute test keeps it out;
            // GetValue on it with no index would throw. Testing the base SettingAttribute with
            // inherit true lets ApplicationScopedSetting count.
            foreach (PropertyInfo property in settings.GetType().GetProperties())
                if (property.CanRead && property.CanWrite && property.GetCustomAttributes(typeof(SettingAttribute), true).Length > 0)
                    yield return property;
        }

        /// <summary>
        /// Returns null only for a null value, and BackupSettings then omits the attribute, so a
        /// later restore lists that setting as missing.
        /// </summary>
        private static string ToText(object value)
        {
            if (value == null)
                return null;
            // A mapping list becomes an XML string, and SetAttribute escapes it, so the nested XML
            // sits inside one attribute.
            if (value is List<Mapping>)
                return new MappingListSqlSettingSerializer().Serialize(value, value.GetType(), null);
            // The "o" format keeps full ticks and the DateTimeKind, which the RoundtripKind parse
            // in FromText reads back.
            if (value is DateTime)
                return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            // Invariant culture keeps the text independent of the machine: true becomes "True", 42
            // becomes "42", and an enum value becomes its member name.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Any exception here, such as bad digits, an unknown enum name or malformed XML, goes up
        /// to RestoreSettings, which then counts the property as missing.
        /// </summary>
        private static object FromText(string text, Type type)
        {
            // An empty attribute value gives an empty list, because the serializer's Deserialize
            // returns one for empty text.
            if (type == typeof(List<Mapping>))
                return new MappingListSqlSettingSerializer().Deserialize(text, type, null);
            // Parses the member name written by ToText. A name the enum does not have throws
            // ArgumentException.
            if (type.IsEnum)
                return Enum.Parse(type, text);
            // RoundtripKind restores the Kind written by "o", so a UTC value comes back as UTC.
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            // Covers string, bool and int. A string target gets the text unchanged, and a bool
            // accepts "True" or "False" in any letter case.
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Zazalohuje nastaveni do XML souboru (prvek Settings s atributem za kazdou volbu).
        /// </summary>
        public void BackupSettings(DataConnectorSettings settings, string fileName)
        {
            // Values are read from the settings argument, not from this instance.
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("Settings");
            // The Type attribute records the runtime type name. RestoreSettings never reads it.
            root.SetAttribute("Type", settings.GetType().Name);
            document.AppendChild(root);
            foreach (PropertyInfo property in SettingProperties(settings))
            {
                // GetValue runs the getter, so a backup also creates and stores empty lists for
                // mappings that had no value yet.
                string text = ToText(property.GetValue(settings, null));
                if (text != null)
                    root.SetAttribute(property.Name, text);
            }
            // Save overwrites an existing file. Errors such as a missing directory are not caught
            // here and reach the caller.
            document.Save(fileName);
        }

        /// <summary>
        /// Obnovi nastaveni ze zalohy; volby, ktere zaloha nema, zustanou a jejich jmena vrati missingAttributeName
        /// (vysledek DefaultUsed). Soubor, ktery nejde precist, nastaveni nezmeni (Error).
        /// </summary>
        public BackUpSettingsState RestoreSettings(DataConnectorSettings settings, string fileName, out List<string> missingAttributeName)
        {
            // Assigned first so the out list is non-null on every return path, Error included.
            missingAttributeName = new List<string>();
            XmlDocument document = new XmlDocument();
            try
            {
                // Any load failure, whether the file is missing, locked or not well-formed, is
                // caught and returned as Error before any setting changes.
                document.Load(fileName);
            }
            catch (Exception)
            {
                return BackUpSettingsState.Error;
            }
            // Only the root element name is checked, not the Type attribute. A backup from another
            // connector therefore restores every property whose name matches.
            if (document.DocumentElement == null || document.DocumentElement.Name != "Settings")
                return BackUpSettingsState.Error;
            foreach (PropertyInfo property in SettingProperties(settings))
            {
                // Lookup is by the exact, case-sensitive property name.
                XmlAttribute attribute = document.DocumentElement.Attributes[property.Name];
                if (attribute == null)
                {
                    missingAttributeName.Add(property.Name);
                    // The property keeps its current value; it is not reset to its default.
                    continue;
                }
                try
                {
                    // Properties are set one by one, so values applied before a later failure stay
                    // applied. Such a partial restore returns DefaultUsed and lists the failed
                    // names.
                    property.SetValue(settings, FromText(attribute.Value, property.PropertyType), null);
                }
                catch (Exception)
                {
                    // A value that cannot be converted or set goes into the same list as an absent
                    // one, so the caller cannot tell the two apart.
                    missingAttributeName.Add(property.Name);
                }
            }
            // Example: a Money backup that lacks MoneyYear and holds an unknown LevelsOrdering
            // name returns DefaultUsed with both names listed. Extra attributes in the file with
            // no matching property are ignored.
            return missingAttributeName.Count == 0 ? BackUpSettingsState.Ok : BackUpSettingsState.DefaultUsed;
        }

        #endregion
    }
}
