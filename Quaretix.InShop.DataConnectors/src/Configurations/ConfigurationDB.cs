/*
 * Defines the serializable building blocks used inside Configuration: named parameters and their
 * SQL-related subtypes, mappings between InShop and external codes, and preferences with default
 * values. Parameter derives from GUIAttribute, so each parameter also carries the attributes a
 * settings designer uses to show it. The Clone methods of both classes copy those values onto an
 * existing target in two steps, GUI values first.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Relations.SchemaNavigator;
using Quaretix.InShop.Utils.JSON;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    /// <summary>
    /// A Parameter that sets only Name, used as an entry in LookupSqlTable's key and value lists.
    /// </summary>
    public class Column : Parameter
    {
        public Column() { }
        public Column(string name) { Name = name; }
    }

    [XmlType("LookupSqlTable")]
    public class LookupSqlTable : Parameter
    {
        private List<Column> _keys;
        private List<Column> _values;


        /// <summary>
        /// Starts both column lists empty, so columns can be added without checking for null.
        /// </summary>
        public LookupSqlTable()
        {
            keys = new List<Column>();
            values = new List<Column>();
        }


        [XmlElement]
        public string sql { get; set; }

        /// <summary>
        /// Klíče v datovém zdroji.
        /// </summary>
        [XmlArray]
        public List<Column> keys
        {
            get { return _keys; }
            set { _keys = value; }
        }

        /// <summary>
        /// Datová pole z datového zdroje, které se zjistuje.
        /// </summary>
        [XmlArray]
        public List<Column> values
        {
            get { return _values; }
            set { _values = value; }
        }
    }

    [XmlType("SQLAccess")]
    public class SQLAccess : Parameter
    {
        private string _command;

        public SQLAccess() { }

        /// <summary>
        /// Passes an empty Value to the base, so the SQL text lives only in Command, written as an
        /// XML attribute.
        /// </summary>
        public SQLAccess(string name, string command)
            : base(name, "")
        {
            _command = command;
        }

        [XmlAttribute]
        public string Command
        {
            get { return _command; }
            set { _command = value; }
        }
    }


    /// <summary>
    /// The XmlInclude attributes let a List&lt;Parameter&gt; hold LookupSqlTable and SQLAccess
    /// items. They are written with an xsi:type attribute naming their XmlType and read back as
    /// those subclasses.
    /// </summary>
    [XmlType("Parameter")]
    [XmlInclude(typeof(LookupSqlTable))]
    [XmlInclude(typeof(SQLAccess))]
    public class Parameter : GUIAttribute
    {

        /// <summary>
        /// Formatting two values with this pattern, such as "a" and "b", gives " ab" with a leading
        /// space.
        /// </summary>
        public const string DefaultFormat = " {0}{1}";



        private string _name;
        private string _value;
        private string _identifier;
        private string _format;

        public Parameter() { }

        public Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public Parameter(string name, string identifier, string value)
        {
            Name = name;
            Identifier = identifier;
            Value = value;
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        [XmlAttribute]
        public string Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        [XmlElement]
        public string Format
        {
            get
            {
                // A null or empty stored format reads as DefaultFormat, so the getter never
                // returns empty and serialization always writes a Format element.
                if (string.IsNullOrEmpty(_format))
                    return DefaultFormat;
                else
                    return _format;
            }
            set { _format = value; }
        }

        /// <summary>
        /// The copy is always a plain Parameter, so members declared only in LookupSqlTable or
        /// SQLAccess are not carried over.
        /// </summary>
        public Parameter Clone()
        {
            Parameter pTarget = new Parameter();
            pTarget = this.Clone(pTarget);
            return pTarget;
        }

        /// <summary>
        /// Copies onto an existing target: the GUI values first, then Name, Value and Identifier,
        /// each only when non-empty, so empty source values leave the target's own values in place.
        /// Format never reads empty, so the target always ends up with an explicit format,
        /// DefaultFormat included.
        /// </summary>
        public Parameter Clone(Parameter pTarget)
        {
            base.Clone(pTarget);
            if (!string.IsNullOrEmpty(this.Name))
                pTarget.Name = this.Name;
            if (!string.IsNullOrEmpty(this.Value))
                pTarget.Value = this.Value;
            if (!string.IsNullOrEmpty(this.Identifier))
                pTarget.Identifier = this.Identifier;
            if (!string.IsNullOrEmpty(this.Format))
                pTarget.Format = this.Format;
            return pTarget;
        }
    }

    public class Mapping
    {
        private string _inShopCode;
        private string _externalCode;
        private List<Parameter> _parameters;

        /// <summary>
        /// Starts Parameters empty so parameters can be added straight away.
        /// </summary>
        public Mapping()
        {
            Parameters = new List<Parameter>();
        }

        public Mapping(string inShopCode, string externalCode)
            : this()
        {
            InShopCode = inShopCode;
            ExternalCode = externalCode;
        }

        [XmlAttribute]
        public string InShopCode
        {
            get { return _inShopCode; }
            set { _inShopCode = value; }
        }

        [XmlAttribute]
        public string ExternalCode
        {
            get { return _externalCode; }
            set { _externalCode = value; }
        }

        [XmlArray]
        public List<Parameter> Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }
    }

    public class DefaultMapping : Mapping
    {
        private string _defaultInShopCode;
        private string _defaultExternalCode;

        public DefaultMapping()
        {

        }

        /// <summary>
        /// The implicit base constructor call still gives this object an empty Parameters list,
        /// while InShopCode and ExternalCode stay null.
        /// </summary>
        public DefaultMapping(string defaultInShopCode, string defaultExternalCode)
        {
            DefaultInShopCode = defaultInShopCode;
            DefaultExternalCode = defaultExternalCode;
        }

        [XmlAttribute]
        public string DefaultInShopCode
        {
            get { return _defaultInShopCode; }
            set { _defaultInShopCode = value; }
        }

        [XmlAttribute]
        public string DefaultExternalCode
        {
            get { return _defaultExternalCode; }
            set { _defaultExternalCode = value; }
        }
    }

    public class Preference
    {
        private string _name;
        private string _defaultValue;
        private string _value;

        public Preference()
        {
            // DefaultValue starts as an empty string, so Value reads null only if DefaultValue is
            // set to null.
            DefaultValue = string.Empty;
        }

        public Preference(string name)
            : this()
        {
            Name = name;
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute]
        public string DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        /// <summary>
        /// Pokud není hodnota zadána (nebo je prázdná), je vrácena DefaultValue 
        /// </summary>
        [XmlAttribute]
        public string Value
        {
            // A null or empty stored value reads as DefaultValue, and serialization writes that
            // fallback back out as Value. Example: with DefaultValue "10" and no Value set, Value
            // reads "10", and setting Value to "" still reads "10".
            get { return string.IsNullOrEmpty(_value) ? DefaultValue : _value; }
            set { _value = value; }
        }
    }
}


namespace Quaretix.InShop.DataConnectors.Configurations.Designer
{
    /// <summary>
    /// Designer display settings inherited by Parameter; guiConfigure starts false.
    /// </summary>
    public class GUIAttribute
    {
        private bool _guiConfigure;
        private string _guiLabel;
        private string _guiType;
        private string _guiID;

        public enum eGUIType { Unknown, RadioButton, CheckBox };


        public GUIAttribute()
        {
            _guiConfigure = false;
        }

        [XmlAttribute]
        public bool guiConfigure
        {
            get { return _guiConfigure; }
            set { _guiConfigure = value; }
        }

        [XmlAttribute]
        public string GuiLabel
        {
            get { return _guiLabel; }
            set { _guiLabel = value; }
        }

        [XmlAttribute]
        public string GuiType
        {
            get { return _guiType; }
            set { _guiType = value; }
        }

        [XmlIgnore]
        public eGUIType enumGuiType
        {
            get
            {
                // Parses GuiType case-insensitively, so "checkbox" gives CheckBox, and null, empty
                // or unmatched text gives Unknown. Numeric text also parses; for example "2" gives
                // CheckBox. The setter stores the enum name, which is what gets serialized, since
                // this property itself is ignored by XML.
                eGUIType rslt;
                if (System.Enum.TryParse<eGUIType>(_guiType, true, out rslt))
                {
                    return rslt;
                }
                return eGUIType.Unknown;
            }
            set
            {
                _guiType = value.ToString();
            }
        }

        [XmlAttribute]
        public string guiID
        {
            get { return _guiID; }
            set { _guiID = value; }
        }

        /// <summary>
        /// guiConfigure is always copied, and the three strings only when non-empty, leaving the
        /// target's values otherwise. Returns the same target object it was given.
        /// </summary>
        public GUIAttribute Clone(GUIAttribute guiATarget)
        {
            guiATarget.guiConfigure = this.guiConfigure;
            if (!string.IsNullOrEmpty(this.GuiLabel)) guiATarget.GuiLabel = this.GuiLabel;
            if (!string.IsNullOrEmpty(this.GuiType)) guiATarget.GuiType = this.GuiType;
            if (!string.IsNullOrEmpty(this.guiID)) guiATarget.guiID = this.guiID;
            return guiATarget;
        }


    }
}
