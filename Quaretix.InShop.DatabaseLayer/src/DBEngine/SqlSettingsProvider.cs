using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.inShop.DatabaseLayer.DBEngine
{
    /// <summary>
    /// Určuje SQL serializer (<see cref="ISqlSettingSerializer"/>), pokud již není uložen v samotném <see cref="SqlSettingsProvider"/>.
    /// </summary>
    public class SqlSettingAttribute : Attribute
    {
        /// <summary>
        /// Určuje potřebu serializace a konkretizuje serializer a klíč v tabulce KopieAplikaci
        /// </summary>
        /// <param name="key">Klíč v SQL tabulce</param>
        /// <param name="serializer">Serializer použitý při importu a exportu</param>
        public SqlSettingAttribute(string key, Type serializer)
        {
            Key = key;
            Serializer = serializer;
        }

        /// <summary>
        /// Určuje potřebu serializace a konkretizuje klíč v tabulce KopieAplikaci
        /// </summary>
        /// <param name="key">Klíč v SQL databázi</param>
        public SqlSettingAttribute(string key) : this(key, null)
        {
        }

        private string _key;
        public string Key 
        { 
            get => _key;
            set => _key = value; 
        }

        private Type _serializer;
        public Type Serializer
        {
            get => _serializer;
            set => _serializer = value;
        }
    }

    /// <summary>
    /// Slouží k serializaci nativních datových typů do SQL serveru a jejich následnou deserializaci. <br></br>
    /// Každý datový typ je reprezentován vztahy v tabult KopieAplikace.
    /// </summary>
    public class SqlSettingsProvider : SettingsProvider
    {
        private string _applicationName;
        /// <summary>
        /// Slouží pro práci s SQLConfigem. Je nutné nastavit před zahájením práce.
        /// </summary>
        public static SQLConfig SqlConfig;

        /// <summary>
        /// Název aplikace, z které jsou volány tyto metody
        /// </summary>
        public override string ApplicationName
        {
            get => Assembly.GetExecutingAssembly().GetName().Name;
            set => _applicationName = value;
        }

        /// <summary>
        /// Inicializuje provider a interní objekty
        /// </summary>
        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(ApplicationName, config);
        }

        /// <summary>
        /// Získá datové hodnoty z SQL databáze v závislosti na kolekci datových nastavení.
        /// </summary>
        /// <param name="context">Aktuální aplikační kontext</param>
        /// <param name="collection">Kolekce parametrů ke zpracování</param>
        /// <returns>Naplněná datová kolekce</returns>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty setting in collection)
            {
                object currentValue = null;
                
                SettingsPropertyValue value = new SettingsPropertyValue(setting);
                    
                // If the table has no row, PropertyValue is never assigned and the property's
                // default value applies.
                if (SqlConfig.ValueExists(GetSectionName(context), GetSettingKey(setting)))
                {
                    bool customExcepted = false;
                    currentValue = SqlConfig.ReadValue(GetSectionName(context), GetSettingKey(setting));

                    // By priority deserialization
                    if (setting.Attributes.ContainsKey(typeof (SqlSettingAttribute)))
                    {
                        // An attribute without a serializer only renames the key; the value then
                        // goes through the enum handling below.
                        Type serializerType = ((SqlSettingAttribute) setting.Attributes[typeof (SqlSettingAttribute)]).Serializer;
                        if (serializerType != null)
                        {
                            // The serializer type needs a public parameterless constructor; a new
                            // instance is created for every setting on every load.
                            ISqlSettingSerializer serializer = serializerType.GetConstructor(Type.EmptyTypes).Invoke(new object[] { }) as ISqlSettingSerializer;
                            if (serializer == null)
                                throw new TypeLoadException("SqlSettingAttribute.Serializer is not a type of ISqlSettingSerializer.");
                            currentValue = serializer.Deserialize(currentValue, setting.PropertyType, setting.Name);
                            customExcepted = true;
                        }
                    }

                    // Custom deserialization
                    if (!customExcepted)
                    {
                        // Enums are stored as their name text; values of other types are returned
                        // exactly as ReadValue gave them.
                        if (setting.PropertyType.IsEnum)
                            currentValue = new EnumSqlSettingSerializer().Deserialize(currentValue, setting.PropertyType, setting.Name);
                    }

                    // A null result, such as enum text that does not parse, keeps the default
                    // instead of overwriting it.
                    if (currentValue != null)
                        value.PropertyValue = currentValue;
                }

                // Loaded values start clean so that a later save writes only settings changed
                // since then.
                value.IsDirty = false;
                values.Add(value);
            }
            return values;
        }

        /// <summary>
        /// Uloží datové hodnoty v SQL databázi v závislosti na kolekci datových nastavení.
        /// </summary>
        /// <param name="context">Aktuální aplikační kontext</param>
        /// <param name="collection">Kolekce parametrů ke zpracování</param>
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            foreach (SettingsPropertyValue value in collection)
            {
                // Unchanged values are skipped, so saving does not touch rows of settings nobody
                // edited.
                if (!value.IsDirty)
                    continue;

                bool customExcepted = false;
                object currentValue = value.PropertyValue;

                // By priority serialization
                if (value.Property.Attributes.ContainsKey(typeof(SqlSettingAttribute)))
                {
                    Type serializerType = ((SqlSettingAttribute)value.Property.Attributes[typeof(SqlSettingAttribute)]).Serializer;
                    if (serializerType != null)
                    {
                        ISqlSettingSerializer serializer = serializerType.GetConstructor(Type.EmptyTypes).Invoke(new object[] { }) as ISqlSettingSerializer;
                        if (serializer == null)
                            throw new TypeLoadException("SqlSettingAttribute.Serializer is not a type of ISqlSettingSerializer.");
                        currentValue = serializer.Serialize(currentValue, value.Property.PropertyType, value.Property.Name);
                        customExcepted = true;
                    }
                }

                // Custom serialization
                if (!customExcepted)
                {
                    if (value.Property.PropertyType.IsEnum)
                        currentValue = new EnumSqlSettingSerializer().Serialize(currentValue, value.Property.PropertyType, value.Property.Name);
                }

                // Null is never written; any existing row keeps its previous value.
                if (currentValue != null)
                    SqlConfig.WriteValue(GetSectionName(context), GetSettingKey(value.Property), currentValue);
            }
        }

        public virtual string GetSectionName(SettingsContext context)
        {
            // Each settings group is its own section, so equal keys in different groups do not
            // collide.
            return context["GroupName"].ToString();
        }

        private string GetSettingKey(SettingsProperty property)
        {
            string key = null;
            if (property.Attributes.ContainsKey(typeof(SqlSettingAttribute)))
                key = ((SqlSettingAttribute)property.Attributes[typeof(SqlSettingAttribute)]).Key;
            // A key missing from the attribute, or empty, falls back to the property name.
            if (string.IsNullOrEmpty(key))
                key = property.Name;
            // User-scoped settings get the machine and user name appended, so key "Theme" on
            // machine HOST for user U becomes "Theme_HOST_U"; application-scoped settings use the
            // bare key and are shared by every machine and user.
            return string.Format(IsUserScoped(property) ? "{0}_{1}_{2}" : "{0}", key, Environment.MachineName, Environment.UserName);
        }

        private bool IsUserScoped(SettingsProperty property)
        {
            return property.Attributes.ContainsKey(typeof(UserScopedSettingAttribute));
        }
    }
}
