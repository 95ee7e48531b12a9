/*
 * Wraps a list of named string preferences in a dictionary and exposes each setting as a typed
 * property. Every getter calls one of the GetAs helpers, which fetch the entry through
 * GetSavePreference, parse its text and fall back to a per-property default when parsing fails.
 * Every setter calls SavePreference, which writes the value's ToString text into the same entry.
 * Because both paths share GetSavePreference, reading or writing a name not yet present adds a
 * Preference to the dictionary. The dictionary holds the same Preference objects as the list
 * passed in, so value changes made here show in that list's items, although new entries are not
 * added to the list.
 */
using Quaretix.InShop.BusinessLayer.Common;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaretix;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
namespace Quaretix.InShop.DataConnectors.Configurations
{
    /// <summary>
    /// Typed access to named string preferences. A read creates a missing entry, so reading also
    /// adds keys that are later saved.
    /// </summary>
    public class PreferenceWraper
    {
        /// <summary>
        /// Keyed by Preference.Name with the default case-sensitive comparer, so "UsePriceWithVat"
        /// and "usepricewithvat" are separate entries, and only the exact spellings used by the
        /// properties are found.
        /// </summary>
        Dictionary<string, Preference> preference;
        public PreferenceWraper(List<Preference> preferenceCollection)
        {
            preference = new Dictionary<string, Preference>();
            foreach (Preference pre in preferenceCollection)
            {
                // Dictionary.Add throws when two preferences share a name.
                preference.Add(pre.Name, pre);
            }
        }
        public PreferenceWraper(PreferenceWraper wraper)
        {
            // Only the dictionary is copied; the Preference objects are shared, so writes through
            // either wrapper affect both.
            preference = new Dictionary<string, Preference>(wraper.getPreferences());
        }
        /// <summary>
        /// Returns the live dictionary, not a copy, so entries a caller adds or removes change this
        /// wrapper; the copy constructor reads the source's entries through it.
        /// </summary>
        public Dictionary<string,Preference> getPreferences()
        {
            return preference;
        }

        
        #region Preference Access behind object token
        /// <summary>
        /// Each property uses the same key string in its getter and its setter; the two must stay
        /// identical, or reads and writes go to different entries.
        /// </summary>
        public bool UseAccountingYear
        {
            get
            {
                return this.GetAsBoolean("UseAccountingYear", false);
            }
            set { this.SavePreference("UseAccountingYear", value); }
        }
        /// <summary>
        /// An unset or unparsable bound gives DateTime.MinValue here and DateTime.MaxValue for
        /// AccountingYearTo, so a range with either end missing is open on that side.
        /// </summary>
        public DateTime AccountingYearFrom
        {
            get
            {
                return this.GetAsDateTime("AccountingYearFrom",DateTime.MinValue);
            }
            // The setter saves DateTime.ToString text in the current culture, which GetAsDateTime
            // parses back only under the same culture.
            set { this.SavePreference("AccountingYearFrom", value); }
        }
        public DateTime AccountingYearTo {
            get
            {
                return this.GetAsDateTime("AccountingYearTo", DateTime.MaxValue);
            }
            set { this.SavePreference("AccountingYearTo", value); }
        }
        /// <summary>
        /// String preferences return the stored text as it is, with no parsing and no default of
        /// their own.
        /// </summary>
        public String OrderStateExportDisable
        {
            get
            {
                return this.GetSavePreference("OrderStateExportDisable").Value;
            }
            set { this.SavePreference("OrderStateExportDisable", value); }
        }
        public bool UsePriceWithVat
        {
            get
            {
                return this.GetAsBoolean("UsePriceWithVat", false);
            }
            set { this.SavePreference("UsePriceWithVat", value); }
        }

        public bool UseChargesWithVat
        {
            get
            {
                return this.GetAsBoolean("UseChargesWithVat", false);
            }
            set { this.SavePreference("UseChargesWithVat", value); }
        }
        public DateTime OrderDateTimeIgnoreTo {
            // An unset or unparsable value reads as 1 January 2000, which leaves older orders to
            // the filter.
            get { return this.GetAsDateTime("OrderDateTimeIgnoreTo", new DateTime(2000, 1, 1)); }
            set { this.SavePreference("OrderDateTimeIgnoreTo", value); }
        }

        public bool WithAlreadyExportedOrders {
            get { return this.GetAsBoolean("WithAlreadyExportedOrders",false); }
            set { this.SavePreference("WithAlreadyExportedOrders", value); }
        }
        /// <summary>
        /// This is the only boolean here whose default is true, so an unset or unparsable value
        /// reads as true.
        /// </summary>
        public bool WithOrdersWithoutAddress {
            get { return this.GetAsBoolean("WithOrdersWithoutAddress", true); }
            set { this.SavePreference("WithOrdersWithoutAddress", value); }
        }
        public bool WithOrdersWithoutItems {
            get { return this.GetAsBoolean("WithOrdersWithoutItems", false); }
            set { this.SavePreference("WithOrdersWithoutItems", value); }
           
        }
        public String ExternalHomeCurrency {
            get
            {
                return this.GetSavePreference("ExternalHomeCurrency").Value;
            }
            set { this.SavePreference("ExternalHomeCurrency", value); }
        }
        public String IgnoreCustomers
        {
            get
            {
                return this.GetSavePreference("IgnoreCustomers").Value;
            }
            set { this.SavePreference("IgnoreCustomers", value); }
        }
        public String IgnoreOrderCustomers
        {
            get
            {
                return this.GetSavePreference("IgnoreOrderCustomers").Value;
            }
            set { this.SavePreference("IgnoreOrderCustomers", value); }
        }
        public String NewLevelParentLevel {
            get
            {
                return this.GetSavePreference("NewLevelParentLevel").Value;
            }
            set { this.SavePreference("NewLevelParentLevel", value); }
        }
        /// <summary>
        /// Parsed with Int32.TryParse: " 7 " reads as 7, while "1.5" or "3000000000" fall back to
        /// 2.
        /// </summary>
        public Int32 NewLevelParentLevelType {
            get { return this.GetAsInteger("NewLevelParentLevelType", 2); }
            set { this.SavePreference("NewLevelParentLevelType", value); }
        }
        public string RootLevel {
            get
            {
                return this.GetSavePreference("RootLevel").Value;
            }
            set {
                this.SavePreference("RootLevel", value);
            }
        }
        public bool ProductParameterAsSelectable
        {
            get { return this.GetAsBoolean("ProductParameterAsSelectable", false); }
            set { this.SavePreference("ProductParameterAsSelectable", value); }
        }

        public bool ImportIndividualPrice {
            get { return this.GetAsBoolean("ImportIndividualPrice", false); }
            set { this.SavePreference("ImportIndividualPrice", value); }
        }

        public bool ImportDataFromFiles {
            get { return this.GetAsBoolean("ImportDataFromFiles", false); }
            set { this.SavePreference("ImportDataFromFiles", value); }
        }
        /// <summary>
        /// Postage defaults to Always, while payment and packing below default to OnlyWithValue.
        /// </summary>
        public ServicesAsOrderItem PostageAsOrderItem {
            get { return this.GetAsEnum<ServicesAsOrderItem>("PostageAsOrderItem", ServicesAsOrderItem.Always); }
            set { this.SavePreference("PostageAsOrderItem", value); }
        }
        public ServicesAsOrderItem PaymentAsOrderItem {
            get { return this.GetAsEnum<ServicesAsOrderItem>("PaymentAsOrderItem", ServicesAsOrderItem.OnlyWithValue); }
            set { this.SavePreference("PaymentAsOrderItem", value); }
        }
        public ServicesAsOrderItem PackingAsOrderItem {
            get { return this.GetAsEnum<ServicesAsOrderItem>("PackingAsOrderItem", ServicesAsOrderItem.OnlyWithValue); }
            set { this.SavePreference("PackingAsOrderItem", value); }
        }
        public ESLanguageVersion ESInstalledLanguageVersion
        {
            get
            {
                return this.GetAsEnum<ESLanguageVersion>("ESInstalledLanguageVersion", ESLanguageVersion.CZ);
            }
            set { this.SavePreference("ESInstalledLanguageVersion", value); }
        }
        /// <summary>
        /// The item texts and VAT rates for postage, payment and packing are stored and returned as
        /// raw strings, so the VAT rate is not checked as a number here.
        /// </summary>
        public string PostageAsOrderItemText {
            get
            {
                return this.GetSavePreference("PostageAsOrderItemText").Value;
            }
            set { this.SavePreference("PostageAsOrderItemText", value); }
        }
        public string PaymentAsOrderItemText
        {
            get
            {
                return this.GetSavePreference("PaymentAsOrderItemText").Value;
            }
            set { this.SavePreference("PaymentAsOrderItemText", value); }
        }
        public string PackingAsOrderItemText
        {
            get
            {
                return this.GetSavePreference("PackingAsOrderItemText").Value;
            }
            set { this.SavePreference("PackingAsOrderItemText", value); }
        }
        public string PostageAsOrderItemVatRate
        {
            get
            {
                return this.GetSavePreference("PostageAsOrderItemVatRate").Value;
            }
            set { this.SavePreference("PostageAsOrderItemVatRate", value); }
        }
        public string PaymentAsOrderItemVatRate
        {
            get
            {
                return this.GetSavePreference("PaymentAsOrderItemVatRate").Value;
            }
            set { this.SavePreference("PaymentAsOrderItemVatRate", value); }
        }
        public string PackingAsOrderItemVatRate
        {
            get
            {
                return this.GetSavePreference("PackingAsOrderItemVatRate").Value;
            }
            set { this.SavePreference("PackingAsOrderItemVatRate", value); }
        }

        public bool JoinDifferentStore
        {
            get { return this.GetAsBoolean("JoinDifferentStore", false); }
            set { SavePreference("JoinDifferentStore", value); }
        }
        public bool DifferentiateStorerooms {
            get { return this.GetAsBoolean("DifferentiateStorerooms",false); }
            set { SavePreference("DifferentiateStorerooms", value); }
        }

        public bool ExportCarrierToEs {
            get { return this.GetAsBoolean("ExportCarrierToEs", false); }
            set { SavePreference("ExportCarrierToEs", value); }
        }

        public bool ExportVolumeDiscount {
            // The stored key is spelled ExportVolumeDiscout; renaming it would drop values already
            // saved under that key.
            get { return this.GetAsBoolean("ExportVolumeDiscout", false); }
            set { SavePreference("ExportVolumeDiscout", value); }
        }
        public bool ExportBonusDiscount {
            get { return this.GetAsBoolean("ExportBonusDiscount", false); }
            set { SavePreference("ExportBonusDiscount", value); }
        }
        public bool UseEuOss {
            get { return this.GetAsBoolean("UseEuOss", false); }
            set { SavePreference("UseEuOss", value); }
        }
        public bool ImportProductInNotMapStoreroom {
            get { return this.GetAsBoolean("ImportProductInNotMapStoreroom", false); }
            set { SavePreference("ImportProductInNotMapStoreroom", value); }
        }

        public bool ItemsInSetAsItemsInOrder {
            get { return this.GetAsBoolean("ItemsInSetAsItemsInOrder", false); }
            set { this.SavePreference("ItemsInSetAsItemsInOrder", value); }
        }
        /// <summary>
        /// This setting has its own key, and nothing here ties it to ItemsInSetAsItemsInOrder, so
        /// callers must combine the two themselves.
        /// </summary>
        public bool ItemsInSetAsItemsInOrderOnly{
            get { return this.GetAsBoolean("ItemsInSetAsItemsInOrderOnly", false); }
            set { this.SavePreference("ItemsInSetAsItemsInOrderOnly", value); }
        }
        public bool ExportVarSymbol
        {
            get { return this.GetAsBoolean("ExportVarSymbol", false); }
            set { this.SavePreference("ExportVarSymbol", value); }
        }
        public bool MoneyUsingZip
        {
            get { return this.GetAsBoolean("MoneyUsingZip", false); }
            set { this.SavePreference("MoneyUsingZip", value); }
        }

        /// <summary>
        /// The price list UID is kept as raw text and is not checked against any price list here.
        /// </summary>
        public string ImportEndPriceListUID
        {
            get
            {
                return this.GetSavePreference("ImportEndPriceListUID").Value;
            }
            set { this.SavePreference("ImportEndPriceListUID", value); }
        }	

        /// <summary>
        /// The flag and UserFilterNameForCustomers are separate entries, and this wrapper does not
        /// check that a name is set when the flag is on.
        /// </summary>
        public bool IsUserFilterForCustomersUsed 		
        {
            get { return this.GetAsBoolean("IsUserFilterForCustomersUsed", false); }
            set { this.SavePreference("IsUserFilterForCustomersUsed", value); }
        }
        public string UserFilterNameForCustomers
        {
            get
            {
                return this.GetSavePreference("UserFilterNameForCustomers").Value;
            }
            set { this.SavePreference("UserFilterNameForCustomers", value); }
        }	
        #endregion

        #region PreferenceAccess


        /// <summary>
        /// A missing preference is added with an empty default, and a null value is changed to
        /// empty, so callers can use Value without a null check.
        /// </summary>
        public Preference GetSavePreference(string name)
        {
            Preference item = null;
            if (preference.ContainsKey(name))
            {
                item = preference[name];
                // The replacement writes into the shared Preference object, so the list given to
                // the constructor sees the empty value too.
                if (item.Value == null)
                    item.Value = string.Empty;
            }
            else
            {
                // The new entry gets only a DefaultValue and is added under its name, so later
                // calls and SavePreference return this same instance.
                item = new Preference(name); 
                item.DefaultValue = String.Empty;
                preference.Add(name, item);                
            }            
            return (item);
        }
        protected DateTime GetAsDateTime(string preferenceName, DateTime defaultValue)
        {
            string item = GetSavePreference(preferenceName).Value;
            DateTime res;
            // DateTime.TryParse follows the current culture, so a date saved under another culture
            // may fall back to the default.
            if (DateTime.TryParse(item, out res))
                return (res);
            else
                return (defaultValue);
        }
        protected bool GetAsBoolean(string preferenceName, bool defaultValue)
        {
            // For example, "TRUE" reads as true, while "1" or "yes" give the default.
            string item = GetSavePreference(preferenceName).Value;
            bool res;
            // bool.TryParse accepts only true or false, in any letter case; anything else gives
            // the default.
            if (bool.TryParse(item, out res))
                return (res);
            else
                return (defaultValue);
        }
        /// <summary>
        /// An unset or unreadable preference counts as false.
        /// </summary>
        protected bool GetAsBoolean(string preferenceName)
        {
            return GetAsBoolean(preferenceName, false);
        }
        protected Int32 GetAsInteger(string preferenceName, Int32 defaultValue)
        {
            string item = GetSavePreference(preferenceName).Value;
            Int32 res;
            if (Int32.TryParse(item, out res))
                return (res);
            else
                return (defaultValue);
        }
        protected Double GetAsDouble(string preferenceName, Double defaultValue)
        {
            // Like the date parser, Double.TryParse uses the current culture, so the decimal
            // separator in the stored text must match that culture.
            string item = GetSavePreference(preferenceName).Value;
            Double res;
            if (Double.TryParse(item, out res))
                return (res);
            else
                return (defaultValue);
        }
        protected T GetAsEnum<T>(string preferenceName)
        {
            // Enum.Parse without ignoreCase is case-sensitive, so "always" does not match Always,
            // while a digit string such as "5" parses even when no member has that value.
            string item = GetSavePreference(preferenceName).Value;
            // With no default, an empty or unknown name throws from Enum.Parse.
            return ((T)Enum.Parse(typeof(T), item));
        }
        protected T GetAsEnum<T>(string preferenceName,T defaultValue)
        {
            string item = GetSavePreference(preferenceName).Value;
            // Only an empty value falls back to the default; an unknown name still throws.
            if (!String.IsNullOrEmpty(item))
                return ((T)Enum.Parse(typeof(T), item));
            else
                return (defaultValue);
        }
        /// <summary>
        /// Because the write goes through GetSavePreference, saving an unknown name creates the
        /// entry first. A bool is stored as "True" or "False", which bool.TryParse reads back, and
        /// an int 7 is stored as "7".
        /// </summary>
        protected void SavePreference(string name, object value)
        {   
            // The value is stored with ToString, so enums are stored by name and read back by name
            // through GetAsEnum. A null value is stored as empty.
            GetSavePreference(name).Value = value!=null?value.ToString():string.Empty;
        }
        #endregion
    }

}
