namespace Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes
{
    using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;

  public class SchemaSetuperItem
  {
    public SchemaSetuperItem()
    {
      AvailableValues = new List<string>();
      Items = new List<SchemaSetuperItem>();
      XmlAtributes = new Dictionary<string, string>();
    }

      /// <summary>
      /// Makes a deep copy: children are copied recursively, but AvailableValues is shared with the
      /// source.
      /// </summary>
      public SchemaSetuperItem(SchemaSetuperItem setuperItem) : this(setuperItem, true) { }

      public SchemaSetuperItem(SchemaSetuperItem setuperItem, bool withChildren)
    {
        if (setuperItem._xmlAtributes != null)
        {
            _xmlAtributes = new Dictionary<string, string>();
            foreach(string key in setuperItem._xmlAtributes.Keys)
                _xmlAtributes.Add(key, setuperItem._xmlAtributes[key]);
        }
        _availableValues = setuperItem._availableValues;
        _items = new List<SchemaSetuperItem>();
        // Uses the non-short-circuit '&', so both operands are evaluated; with bool values the
        // result is the same as with '&&'.
        if (setuperItem._items != null & withChildren)
        {
            foreach (SchemaSetuperItem item in setuperItem._items)
            {
                SchemaSetuperItem itemValue = new SchemaSetuperItem(item);
                _items.Add(itemValue);
            }
        }
        _displayText = setuperItem._displayText;
        _displayValue = setuperItem._displayValue;
        _visible = setuperItem._visible;
        _path = setuperItem._path;
        _xPath = setuperItem._xPath;
        _setupAttribute = setuperItem._setupAttribute;
        _keys = setuperItem._keys;
        _keySelection = setuperItem._keySelection;
        this.Name = setuperItem.Name;
    }

    // collection of child item tree elements
    private List<SchemaSetuperItem> _items;
    /// <summary>
    /// Must be non-null; changeXPathInItems and the loaders enumerate it without a check.
    /// </summary>
    public List<SchemaSetuperItem> Items { get { return _items; } set { _items = value; } } //  base properties for elements
    /// <summary>
    /// Hodnoty načtené z XML Souboru
    /// PropertyName --> XmlAttribute
    /// </summary>
    private Dictionary<string, string> _xmlAtributes;
    public Dictionary<string, string> XmlAtributes { get { return _xmlAtributes; } set { _xmlAtributes = value; } }

    private string _displayText;
    /// <summary>
    /// Pravý (uživatelský) nazvev pro vázaný atribut v XML Souboru
    /// </summary>
    [SchemaSetuperItemAttribute()]
    public string DisplayText { get { return _displayText; } set { _displayText = value; } }

    /// <summary>
    /// Values come from the schema as a '|'-separated list.
    /// </summary>
    private List<string> _availableValues;
    [SchemaSetuperItemAttribute()]
    public List<string> AvailableValues { get { return _availableValues; } set { _availableValues = value; } }

    /// <summary>
    /// Určuje, je li daný element ve formluář viditelný
    /// </summary>
    private bool _visible;
    [SchemaSetuperItemAttribute()]
    public bool Visible { get { return _visible; } set { _visible = value; } }

    private string _displayValue;
    /// <summary>
    /// Vybraná hodnota z Available Values.
    /// </summary>
    [SchemaSetuperItemAttribute()]
    public string DisplayValue { get { return _displayValue; } set { _displayValue = value; } }

    private string _path;
    /// <summary>
    /// Přesná cesta k elementu v rámci XML documentu
    /// </summary>
    public string Path { get { return _path; } set { _path = value; } }

    private string _xPath;
    /// <summary>
    /// XPath Query pro Nacítání exchange konfigurace
    /// 
    /// </summary>
    public string XPath { get{ return _xPath; } set {  _xPath = value;  }  }



    private string _setupAttribute;
    /// <summary>
    /// Volný atribut, který bude setrvován v XML Souboru
    /// NENÍ totožný jako xmlAttriute!!
    /// </summary>
    [SchemaSetuperItemAttribute()]
    public string SetupAttribute { get { return _setupAttribute; } set { _setupAttribute = value; } }

    /// <summary>
    /// Nazev právě zpracovávané xmlnode (načítáno z xml souboru).
    /// </summary>
    public string Name { get; set; }

    private string _keys;
    /// <summary>
    /// Nazev klíču objektu
    /// </summary>
    [SchemaSetuperItemAttribute(Inheritable = false)]
    public string Keys { get { return _keys; } set { _keys = value; } }

    private string _keySelection;
    /// <summary>
    ///  výběrové property nazev klíče
    /// </summary>
    [SchemaSetuperItemAttribute(Inheritable = false)]
    public string KeySelection { get { return _keySelection; } set { _keySelection = value; } }

    /// <summary>
    /// appendce ke xpath
    /// </summary>
    /// <param name="condition">condition</param>
    internal void AppendConditionToXPath(string condition)
    {
        string newXPath = XPath + condition;
        // Children are updated by plain text substitution, so every occurrence of the old XPath in
        // a child's XPath is replaced, including later ones that only match by text.
        changeXPathInItems(XPath, newXPath);
        XPath = newXPath;
    }

    private void changeXPathInItems(string oldPart, string newPart)
    {
        foreach (SchemaSetuperItem item in _items)
        {
            item.XPath = item.XPath.Replace(oldPart, newPart);
            item.changeXPathInItems(oldPart, newPart);
        }
    }

  }

    /// <summary>
    /// Informace o atributu v XML souboru.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Property, AllowMultiple = false)]
    public class SchemaSetuperItemAttribute : Attribute
    {
        public const char DefaultCollectionSpliter = '|';

        private string _attributeName;
        /// <summary>
        /// Nazev atributu. Pokud různý než property.Name
        /// </summary>
        public string AttributeName { get { return _attributeName; } set { _attributeName = value; } }

        private char _collectionSpliter;
        /// <summary>
        /// Oddělování při ukládání collections do XML. Default = |
        /// </summary>
        public char CollectionSpliter { get { return _collectionSpliter == '\0' ? DefaultCollectionSpliter : _collectionSpliter; } set { _collectionSpliter = value; } }

        /// <summary>
        /// Inheritable defaults to true; Keys and KeySelection turn it off so that these values are
        /// never inherited.
        /// </summary>
        private bool _inheritable = true;
        /// <summary>
        /// Atribut je dedičný z parentItemu. Default = true
        /// </summary>
        public bool Inheritable{get{return _inheritable;} set{_inheritable=value;}}

    }

    public class UnsupportedPropertyTypeException : Exception
    {
    }
       
}
