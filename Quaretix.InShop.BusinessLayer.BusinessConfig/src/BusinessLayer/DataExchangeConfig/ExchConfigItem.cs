/*
 * Builds a tree of data-exchange configuration items from an XML element: the constructor reads
 * import rules from the element's attributes and recurses into each child element. Lookup methods
 * match children by lower-cased element name. Several properties compute their value on first read
 * and keep it in a private field, so later changes to ChildItems members or DefaultValue are not
 * reflected. GetHasChildsWithoutRestrictions walks dotted property paths through this tree and, in
 * parallel, through the object type by reflection. When a path segment has no child of that name,
 * it falls back to names declared by AlternativePropertyAttribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Quaretix.InShop.Misc.General;
using System.Reflection;

namespace Quaretix.InShop.BusinessLayer.DataExchangeConfig
{
    /// <summary>
    /// One configuration node per XML element; Property holds the element name, and ChildItems
    /// holds one node per child element, in document order.
    /// </summary>
    public class ExchConfigItem
    {
        /// <summary>
        /// ALWAYS is used when the ItemImportMode attribute is missing or empty; NONE, ONLYNEW and
        /// NOTEMPTY are the modes that getHasSomeImportModeRestrictions treats as restrictions.
        /// </summary>
        public enum EnumItemImportMode { NONE, ONLYNEW, NOTEMPTY, ALWAYS, INSERTONLY, INSERTANDUPDATE }
        public enum EnumCollImportMode {NORMAL, ONLYADD, ONLYUPDATE, ADDANDUPDATE }

        public EnumItemImportMode ImportMode { get; set; }
        public EnumCollImportMode CollectionImportMode { get; set; }

        public string Keys { get; set; }
        public string KeySelection { get; set; }

        private string _OwnerProperty;
        private string _Description;
        private string _BindCollection;
        private string _ObjectAsProperty;
        private bool _bindISObject;
        private string _Property;
        /// <summary>
        /// Lower-case copy of _Property, filled on the first read of LProperty.
        /// </summary>
        private string _lProperty;

        private ExchConfigItem[] _ChildItems;

        /// <summary>
        /// Cache of FindSubItemL hits keyed by lower-case name; misses are not stored, so a
        /// repeated miss rescans ChildItems.
        /// </summary>
        private Dictionary<string, ExchConfigItem> _subitems;
        private List<ExchConfigItem> _childsWithDefault;
        /// <summary>
        /// A separate flag is needed because null is a valid cached result (no child has a
        /// BindCollection), and without the flag that search would run on every read.
        /// </summary>
        private bool _bindSubitemSearched = false;
        private ExchConfigItem _bindSubitem = null;

        /// <summary>
        /// Any exception is wrapped in EXmlReadExchangeConfig; since child nodes are built by this
        /// same constructor, a failure deep in the tree is wrapped again at each ancestor level.
        /// </summary>
        internal ExchConfigItem(XmlNode Node)
        {
            try
            {
                _Property = Node.Name;

                // The value is upper-cased before the check because Enum.IsDefined matches names
                // case-sensitively, so "onlynew" becomes "ONLYNEW" and passes, while an unknown
                // name stops the load.
                string sItemIMode = ((string)StaticFunctions.GetAttributeValue(Node, "ItemImportMode", typeof(string), string.Empty)).ToUpper();
                if (!string.IsNullOrEmpty(sItemIMode))
                {
                    if (!Enum.IsDefined(typeof(EnumItemImportMode), sItemIMode))
                        throw new Exception(string.Format("Hodnotu {0} nelze použít jako hodnotu atributu ItemImportMode.", sItemIMode));
                }

                ImportMode = string.IsNullOrEmpty(sItemIMode) ? EnumItemImportMode.ALWAYS : (EnumItemImportMode)Enum.Parse(typeof(EnumItemImportMode), sItemIMode, true);

                // Falls back to the element name when the Description attribute is absent.
                _Description = (string)StaticFunctions.GetAttributeValue(Node, "Description", typeof(string), this._Property);

                List<ExchConfigItem> X = new List<ExchConfigItem>();

                _BindCollection = (string)StaticFunctions.GetAttributeValue(Node, "BindCollection", typeof(string), string.Empty);
                _ObjectAsProperty = (string)StaticFunctions.GetAttributeValue(Node, "ObjectAsProperty", typeof(string), string.Empty);
                this.OwnerProperty = (string)StaticFunctions.GetAttributeValue(Node, "Property", typeof(string), string.Empty);
                ItemOwnerProperty = (string)StaticFunctions.GetAttributeValue(Node, "ItemOwnerProperty", typeof(string), string.Empty);
                ClearCollection = StaticFunctions.ConvertToBool(StaticFunctions.GetAttributeValue(Node, "ClearCollection"), false);

                this._bindISObject = StaticFunctions.ConvertToBool(StaticFunctions.GetAttributeValue(Node, "BindISObject"), false);

                CreateNewEnabled = StaticFunctions.ConvertToBool(StaticFunctions.GetAttributeValue(Node, "CreateNewEnabled"), false);
                UpdateDisabled = StaticFunctions.ConvertToBool(StaticFunctions.GetAttributeValue(Node, "UpdateDisabled"), false);

                CollectionImportMode = EnumCollImportMode.NORMAL;
                // Unlike ItemImportMode there is no IsDefined pre-check here; an unknown name
                // makes Enum.Parse throw, and the outer catch wraps that exception.
                string s = ((string)StaticFunctions.GetAttributeValue(Node, "CollectionImportMode", typeof(string), string.Empty)).ToUpper();
                if (!string.IsNullOrEmpty(s))
                    CollectionImportMode = (EnumCollImportMode)Enum.Parse(typeof(EnumCollImportMode), s, true);

                Keys = (string)StaticFunctions.GetAttributeValue(Node, "Keys", typeof(string), string.Empty);
                KeySelection = (string)StaticFunctions.GetAttributeValue(Node, "gui:KeySelection", typeof(string), string.Empty);

                // A missing attribute leaves Protection at its default, NONE, the first enum
                // member; an unconvertible value also yields NONE instead of failing the load.
                string sProtection = (string)StaticFunctions.GetAttributeValue(Node, "Protection", typeof(string), string.Empty);
                if (!string.IsNullOrEmpty(sProtection))
                {
                    try
                    {
                        Protection = (BusinessConfig.EnumDataProtection)StaticFunctions.ConvertToSystemType(sProtection.ToUpper(), typeof(Quaretix.InShop.BusinessLayer.BusinessConfig.EnumDataProtection));
                    }
                    catch
                    {
                        Protection = BusinessConfig.EnumDataProtection.NONE;
                    }
                }

                // DefaultValue stays null unless the attribute has text; ChildsWithDefault selects
                // children by this value.
                string sDefVal = StaticFunctions.GetAttributeValue(Node, "DefaultValue");
                if (!string.IsNullOrEmpty(sDefVal))
                    this.DefaultValue = sDefVal;

                // Only element nodes become items; text, comments and other node types are
                // skipped, and document order is kept.
                for (int i = 0; i < Node.ChildNodes.Count; i++)
                {
                    XmlNode tItemNode = Node.ChildNodes[i];
                    if (tItemNode.NodeType == XmlNodeType.Element)
                        X.Add(new ExchConfigItem(Node.ChildNodes[i]));
                }

                _ChildItems = X.ToArray();
            }
            catch (Exception exc)
            {
                throw new EXmlReadExchangeConfig(exc);
            }
        }

        public string OwnerProperty
        {
            get { return this._OwnerProperty; }
            set { this._OwnerProperty = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string BindCollection
        {
            get { return _BindCollection; }
            set { _BindCollection = value; }
        }

        public string ObjectAsProperty
        {
            get { return _ObjectAsProperty; }
            set { _ObjectAsProperty = value; }
        }

        public bool BindISObject
        {
            get { return _bindISObject; }
        }

        public string Property
        {
            get { return this._Property; }
        }

        /// <summary>
        /// Every lookup below compares against this value, so name matching is case-insensitive.
        /// </summary>
        public string LProperty
        {
            get
            {
                if (_lProperty == null)
                    _lProperty = _Property.ToLower();
                return _lProperty;
            }
        }

        public string DefaultValue { get; set; }

        public ExchConfigItem[] ChildItems
        {
            get { return _ChildItems; }
        }

        public ExchConfigItem FindSubItem(string Property)
        {
            string pro = Property.ToLower();

            return FindSubItemL(pro);
        }

        /// <summary>
        /// Expects an already lower-case name. It returns the first child in document order that
        /// matches, so when names repeat, later duplicates are never returned; the first call
        /// creates an empty cache and goes straight to the scan.
        /// </summary>
        public ExchConfigItem FindSubItemL(string LProperty)
        {
            ExchConfigItem it = null;

            if (_subitems == null)
                _subitems = new Dictionary<string, ExchConfigItem>();
            else
            {
                if (_subitems.TryGetValue(LProperty, out it))
                    return it;
            }

            foreach (ExchConfigItem DSI in ChildItems)
            {
                // string.CompareTo compares using the current culture; a result of 0 means the
                // names are equal.
                if (DSI.LProperty.CompareTo(LProperty) == 0)
                {
                    _subitems.Add(LProperty, DSI);
                    return DSI;
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike FindSubItem, returns every matching child, including duplicates, without caching;
        /// the list is empty when none match.
        /// </summary>
        public List<ExchConfigItem> FindSubItems(string Property)
        {
            string pro = Property.ToLower();

            List<ExchConfigItem> items = new List<ExchConfigItem>();
            foreach (ExchConfigItem DSI in ChildItems)
            {
                if (DSI.LProperty.CompareTo(pro) == 0)
                    items.Add(DSI);
            }

            return items;
        }

        /// <summary>
        /// Same as FindSubItems, but the caller must pass an already lower-case name.
        /// </summary>
        public List<ExchConfigItem> FindSubItemsL(string lProperty)
        {
            List<ExchConfigItem> items = new List<ExchConfigItem>();
            foreach (ExchConfigItem DSI in ChildItems)
            {
                if (DSI.LProperty.CompareTo(lProperty) == 0)
                    items.Add(DSI);
            }

            return items;
        }

        /// <summary>
        /// Returns the first child whose CLR property on objType declares a matching alternative
        /// name; with no match, remainingProperty is the whole input and the result is null.
        /// </summary>
        public ExchConfigItem FindAltSubItem(string fullProperty, Type objType, out string remainingProperty)
        {
            foreach (ExchConfigItem subItem in ChildItems)
            {
                if(subItem.IsAltProperty(fullProperty, objType, out remainingProperty))
                    return subItem;
            }
            remainingProperty = fullProperty;
            return null;
        }

        /// <summary>
        /// Looks up the property named by this node on objType, a case-sensitive public lookup,
        /// then tests each alternative name. Example with alternative "Addr": "addr" gives true
        /// with remainder null; "Addr.City" gives "City"; "Addr[2].City" gives Substring(4) =
        /// "[2].City", where ']' is at index 2, so the remainder is ".City" with a leading dot.
        /// </summary>
        private bool IsAltProperty(string propName, Type objType, out string remainingProperty)    
        {
            PropertyInfo pi =  objType.GetProperty(this.Property);
            remainingProperty = null;

            if (pi == null)
                return false;

            var attrs = pi.GetCustomAttributes(typeof(AlternativePropertyAttribute), false);

            if (attrs!=null && attrs.Length!=0)
            {
                List<AlternativePropertyAttribute> attrsEx = attrs.Cast<AlternativePropertyAttribute>().ToList();
                foreach (AlternativePropertyAttribute attrEx in attrsEx)
                {
                    if (string.Compare(attrEx.AlternativePropertyName, propName, true) == 0)
                    {
                        remainingProperty = null;
                        return true;
                    }
                    else if(propName.ToLower().StartsWith(attrEx.AlternativePropertyName.ToLower() + "."))
                    {
                        remainingProperty = propName.Substring(attrEx.AlternativePropertyName.Length + 1);
                        return true;
                    }
                    else if (propName.ToLower().StartsWith(attrEx.AlternativePropertyName.ToLower() + "["))
                    {
                        remainingProperty = propName.Substring(attrEx.AlternativePropertyName.Length);
                        int idx = remainingProperty.IndexOf(']');
                        remainingProperty = remainingProperty.Substring(idx + 1);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Example: with suffix "Id" and except "OwnerId", the children "Id" and "OwnerId" do not
        /// count but "ItemId" does; all comparisons ignore case.
        /// </summary>
        public bool HasSubItemWithSuffix(string suffix, string except)
        {
            foreach (ExchConfigItem subItem in ChildItems)
            {
                if (subItem.Property.ToLower().EndsWith(suffix.ToLower()) && subItem.Property.ToLower() != except.ToLower() && subItem.Property.ToLower() != suffix.ToLower())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first child with a non-empty BindCollection, searching only on the first
        /// read.
        /// </summary>
        public ExchConfigItem BindSubitem
        {
            get
            {
                if (_bindSubitemSearched)
                    return _bindSubitem;
                else
                {
                    _bindSubitem = findBindSubItem();
                    _bindSubitemSearched = true;
                    return _bindSubitem;
                }
            }
        }

        private ExchConfigItem findBindSubItem()
        {
            foreach (ExchConfigItem subitem in ChildItems)
            {
                if (!string.IsNullOrEmpty(subitem.BindCollection))
                    return subitem;
            }

            return null;
        }

        public bool CreateNewEnabled { get; set; }

        private List<ExchConfigItem> getChildsWithDefault()
        {
            List<ExchConfigItem> result = new List<ExchConfigItem>();
            foreach (ExchConfigItem subItem in ChildItems)
            {
                if (!string.IsNullOrEmpty(subItem.DefaultValue))
                    result.Add(subItem);
            }
            return result;
        }

        /// <summary>
        /// Built on the first read and then returned as the same list instance, so children whose
        /// DefaultValue changes later are not picked up.
        /// </summary>
        public List<ExchConfigItem> ChildsWithDefault
        {
            get
            {
                if (_childsWithDefault == null)
                {
                    _childsWithDefault = getChildsWithDefault();
                }
                return _childsWithDefault;
            }
        }

        public BusinessConfig.EnumDataProtection Protection { get; set; }


        public bool UpdateDisabled { get; set; }

        public string ItemOwnerProperty { get; set; }

        public bool ClearCollection { get; set; }

        private bool? _hasSomeImportModeRestrictionsWithChildren;
        /// <summary>
        /// Covers this node and its whole subtree, recursing through each child's own cached value.
        /// </summary>
        public bool HasSomeImportModeRestrictionsWithChildren
        {
            get
            {
                if (!_hasSomeImportModeRestrictionsWithChildren.HasValue)
                {
                    _hasSomeImportModeRestrictionsWithChildren = getHasSomeImportModeRestrictions(true);
                }
                return _hasSomeImportModeRestrictionsWithChildren.Value;
            }
        }

        private bool? _hasSomeImportModeRestrictions;
        /// <summary>
        /// Considers only this node's own ImportMode, not its children.
        /// </summary>
        public bool HasSomeImportModeRestrictions
        {
            get
            {
                if (!_hasSomeImportModeRestrictions.HasValue)
                {
                    _hasSomeImportModeRestrictions = getHasSomeImportModeRestrictions(false);
                }
                return _hasSomeImportModeRestrictions.Value;
            }
        }

        /// <summary>
        /// Example: a node with ALWAYS whose grandchild has ONLYNEW returns false when
        /// includeChildren is false, and true when it is true.
        /// </summary>
        private bool getHasSomeImportModeRestrictions(bool includeChildren)
        {
            if (this.ImportMode == EnumItemImportMode.NONE || this.ImportMode == EnumItemImportMode.ONLYNEW || this.ImportMode == EnumItemImportMode.NOTEMPTY)
                return true;
            else 
            {
                //nie je pod touto des polozkou co vyzaduje restrikcie, tak sa hladaju v podpolozkach
                if (includeChildren)
                {
                    foreach (ExchConfigItem subItem in this.ChildItems)
                    {
                        if (subItem.HasSomeImportModeRestrictionsWithChildren)
                            return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Returns true as soon as one path has no restriction, and false for an empty list.
        /// Because !defWhenNotFound is passed down, a path that cannot be resolved counts as
        /// unrestricted exactly when defWhenNotFound is true.
        /// </summary>
        public bool GetHasChildsWithoutRestrictions(List<string> props, Type objType, bool defWhenNotFound)
        {
            foreach (string prop in props)
            {
                if (!GetHasRestrictions(prop, objType, !defWhenNotFound))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Resolves the path one segment at a time. At each level only the matched child's own
        /// ImportMode is checked, and the next segment is resolved against the CLR type of that
        /// segment's property.
        /// </summary>
        private bool GetHasRestrictions(string fullPropertyName, Type type, bool defWhenNotFound)
        {
            string[] sprops = fullPropertyName.Split('.');
            string propName = sprops[0]; //najprv nehladam klasicky ale podla nastaveni importu
            ExchConfigItem subItem = FindSubItem(propName);

            if (subItem != null)
            {                
                if (subItem.HasSomeImportModeRestrictions)
                    return true;
                else
                {
                    string remPropName = null;
                    // Example: for "Customer.City", propName "Customer" has length 8, so
                    // Substring(9) gives "City"; for a single segment the remainder stays null and
                    // the result is false.
                    if (propName.Length < fullPropertyName.Length)
                        remPropName = fullPropertyName.Substring(propName.Length + 1);

                    if (!string.IsNullOrEmpty(remPropName))
                    {                        
                            // GetProperty matches the segment case-sensitively, so the path must
                            // use the CLR property's exact casing, even though the config lookup
                            // above ignores case.
                            PropertyInfo pi = type.GetProperty(propName);
                            return subItem.GetHasRestrictions(remPropName, pi.PropertyType, defWhenNotFound);                        
                    }
                    else
                        return false;
                }
            }
            else 
            {
                //hladam alternativne
                string remPropName;
                // The alternative search gets the full path, because an alternative name can be
                // followed by either "." or "[...]".
                subItem = FindAltSubItem(fullPropertyName, type, out remPropName);
                if (subItem != null)
                {
                    if (subItem.HasSomeImportModeRestrictions)
                        return true;
                    else if (!string.IsNullOrEmpty(remPropName))
                    {
                        // The child's real property name supplies the next type, and TrimStart
                        // drops the leading dot that the "[...]" form leaves, e.g. ".City" becomes
                        // "City".
                        PropertyInfo pi = type.GetProperty(subItem.Property);
                        return subItem.GetHasRestrictions(remPropName.TrimStart('.'), pi.PropertyType, defWhenNotFound);
                    }
                    else
                        return false;
                }
                else
                {
                    // The segment matched neither a child's name nor an alternative name, so the
                    // caller-chosen default decides.
                    return defWhenNotFound;
                }                
            }
        }
    }
}
