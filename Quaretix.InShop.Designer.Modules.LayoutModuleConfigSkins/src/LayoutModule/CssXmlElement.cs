/*
 * Builds an in-memory tree from a CSS settings XML description and writes it back out. The XmlNode
 * constructor reads one node's attributes, links itself into its parent's Children, and builds the
 * members of a group node recursively. Other child nodes join the tree only when a caller
 * constructs them with this element as parent. SaveToXml reverses the process: it writes
 * attributes and recurses through Children into "elements" and "levels" containers. The lookup
 * methods walk up through Parent to find inherited preview data or the root, or down through
 * Children to find an element by style and element name.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// Xml Structure for visual edition
    /// </summary>
    public class CssXmlElement
    {
        /// <summary>
        /// Leaves the strings empty, Mode at "0", Children and NamesChain as empty lists, and
        /// XmlNode, AllowedValues and GroupedElements null.
        /// </summary>
        public CssXmlElement()
        {
        }

        /// <summary>
        /// Serializes element and it's childs to XML
        /// </summary>
        /// <param name="node"></param>
        /// <param name="withChildren"></param>
        /// <param name="withPreviewCode"></param>
        public void SaveToXml(XmlNode node, bool withChildren, bool withPreviewCode)
        {

            // Every node, levels included, gets name and description. setAttr replaces an existing
            // attribute of the same name, so saving onto an already filled node overwrites its
            // values instead of duplicating them.
            setAttr(node, "name", this.name);
            setAttr(node, "description", this.description);

            // Level and group nodes get no element attributes. Optional ones are written only when
            // non-empty, so the XML constructor reads them back as the same empty strings.
            // autoenabled is written as "1" only when true, which asBool turns back into true.
            if (!IsLevel)
            {
                setAttr(node, "elementname", this.elementName);
                setAttr(node, "stylename", this.styleName);
                if (!string.IsNullOrEmpty(Inherit))
                    setAttr(node, "inherit", Inherit);
                if (!string.IsNullOrEmpty(this.defaultValue))
                    setAttr(node, "defaultvalue", this.defaultValue);
                if (this.autoEnabled)
                    setAttr(node, "autoenabled", "1");
                if (!string.IsNullOrEmpty(this.Mode))
                    setAttr(node, "mode", Mode);
                if (!string.IsNullOrEmpty(tabName))
                    setAttr(node, "tab", tabName);
                if (!string.IsNullOrEmpty(this.Warning))
                    setAttr(node, "warning", this.Warning);
            }
            // Written as the text of a child "previewcode" element, the same path getNodeValue
            // reads. PreviewCommonStyles is not written.
            if ((withPreviewCode) && (!string.IsNullOrEmpty(PreviewCode)))
            {
                XmlNode prevCode = node.OwnerDocument.CreateElement("previewcode");
                node.AppendChild(prevCode);
                prevCode.InnerText = PreviewCode;
            }
            // Group members are written as "element" children directly under this node, with
            // withChildren false, so their own Children are not followed from here.
            if (this.IsGroupSetting)
            {
                foreach (CssXmlElement el in this.GroupedElements)
                {
                    XmlNode grpEl = node.OwnerDocument.CreateElement("element");
                    node.AppendChild(grpEl);
                    el.SaveToXml(grpEl, false, withPreviewCode);

                }
            }

            if (!string.IsNullOrEmpty(this.ProcessingRemark))
                setAttr(node, "remark", ProcessingRemark);

            // Children are split between two containers: groups and plain elements go under
            // "elements", levels under "levels". Each container is created on first need, so no
            // empty container is written. For example, children [element, level, group] give
            // elements{element, group} followed by levels{level}.
            if (withChildren)
            {
                XmlNode elements = null;
                XmlNode levels = null;
                foreach (CssXmlElement el in this.Children)
                {
                    // IsGroupSetting is checked before IsLevel because nodes named "group" are
                    // also marked IsLevel, and this way they are written as "group" and not as
                    // "level".
                    string typ = "element";
                    if (el.IsGroupSetting)
                        typ = "group";
                    else if (el.IsLevel)
                        typ = "level";

                    XmlNode chNode = node.OwnerDocument.CreateElement(typ);
                    if ((typ == "group") || (typ == "element"))
                    {
                        if (elements == null)
                        {
                            elements = node.OwnerDocument.CreateElement("elements");
                            node.AppendChild(elements);
                        }
                        elements.AppendChild(chNode);
                    }
                    else
                    {
                        if (levels == null)
                        {
                            levels = node.OwnerDocument.CreateElement("levels");
                            node.AppendChild(levels);
                        }
                        levels.AppendChild(chNode);
                    }
                    el.SaveToXml(chNode, true, withPreviewCode);
                }
            }
        }
        /// <summary>
        /// Creates new element and inserts it to list
        /// </summary>
        /// <param name="elementNode">CSS element</param>
        /// <param name="parent">Parent element</param>
        public CssXmlElement(XmlNode elementNode, CssXmlElement parent = null)
        {
            // Node names are lowercased here, so "Level" or "GROUP" also count as levels. The
            // later checks for "element" and "group" compare the exact name.
            this.IsLevel = (elementNode.Name.ToLower() == "level") || (elementNode.Name.ToLower() == "group");
            this.Name = getAttr(elementNode, "name");

            this.parent = parent;
            // The element adds itself to the parent's Children during construction, so callers
            // must not add it again. Group members built below therefore show up both in Children
            // and in GroupedElements.
            if (parent != null)
                parent.children.Add(this);
            // Roots keep an empty LevelPath. A child "Fonts" of root "Main" gets "/Main/Fonts",
            // and its child "Size" gets "/Main/Fonts" + "/Fonts/Size", i.e.
            // "/Main/Fonts/Fonts/Size".
            if (parent != null)
                LevelPath = parent.LevelPath + "/" + parent.Name + "/" + this.Name;
            CssXmlElement el = this;
            el.XmlNode = elementNode;
            el.children = new List<CssXmlElement>();
            // Falls back to Name only when the attribute is absent; a present but empty
            // description stays empty.
            if (elementNode.Attributes["description"] != null)
            {
                el.Description = getAttr(elementNode, "description");
            }
            else
            {
                el.Description = el.Name;
            }

            // getAttr returns an empty string for a missing attribute, which replaces the "0"
            // field default on every element built from XML.
            el.Mode = getAttr(elementNode, "mode");
            // True when editgroup reads as true through asBool, or when the node is named exactly
            // "group".
            el.IsGroupSetting = this.getBoolAttr(elementNode, "editgroup", false) || (elementNode.Name == "group");
            if (el.IsGroupSetting)
                el.GroupedElements = new List<CssXmlElement>();


            // Only nodes named exactly "element" read style data; level and group nodes keep these
            // fields empty.
            if (elementNode.Name == "element")
            {
                el.StyleName = getAttr(elementNode, "stylename");
                el.ElementName = getAttr(elementNode, "elementname");
                el.DefaultValue = getAttr(elementNode, "defaultvalue");
                // AllowedValues stays null without the attribute. "a, b" becomes ["a","b"], and an
                // empty value becomes the one-item array [""].
                if (elementNode.Attributes["allowedvalues"] != null)
                {
                    el.AllowedValues = getArrAttr(elementNode, "allowedvalues", ',');

                }
                el.AutoEnabled = this.getBoolAttr(elementNode, "autoenabled", false);
                el.tabName = getAttr(elementNode, "tab");
                el.Inherit = getAttr(elementNode, "inherit");
                el.Warning = getAttr(elementNode, "warning");
                //certain layouts cannot be refered, so we need chain of stylename
                //for refferencing the table item
                string[] namesChain = getArrAttr(elementNode, "stylenamechain", ',');
                // Each trimmed name from the comma-separated attribute is appended in attribute
                // order. A missing attribute yields an empty array and adds nothing.
                if (namesChain != null)
                    el.NamesChain.AddRange(namesChain);

            }

            // The XPath "element" selects only direct children named "element". Each one is
            // constructed with this node as parent before being added to GroupedElements.
            if (elementNode.Name == "group")
            {

                XmlNodeList grpElements = elementNode.SelectNodes("element");
                if (grpElements != null)
                {
                    if (el.GroupedElements == null)
                        el.GroupedElements = new List<CssXmlElement>();
                }
                foreach (XmlNode grpElement in grpElements)
                {
                    CssXmlElement grpEl = new CssXmlElement(grpElement, this);
                    el.GroupedElements.Add(grpEl);
                }
            }

            // Both values are read as trimmed child text, with an empty string when the node is
            // missing. The Get... lookups treat an empty string as not set and move on to the
            // parent.
            el.PreviewCode = getNodeValue(elementNode, "previewcode");
            el.PreviewCommonStyles = getNodeValue(elementNode, "preview/commonstyles");

        }

        /// <summary>
        /// node must belong to a document: XmlDocument.OwnerDocument is null, so this cannot be
        /// called on the document itself.
        /// </summary>
        private static void setAttr(XmlNode node, string name, string value)
        {
            XmlAttribute a = node.OwnerDocument.CreateAttribute(name);
            a.Value = value;
            node.Attributes.SetNamedItem(a);
        }

        /// <summary>
        /// A null node, a missing attribute or an unrecognised value all give defValue.
        /// </summary>
        private bool getBoolAttr(XmlNode node, string name, bool defValue)
        {
            if (node != null)
            {
                if (node.Attributes[name] != null)
                {
                    return asBool(node.Attributes[name].Value, defValue);
                }
            }
            return defValue;
        }

        /// <summary>
        /// " red " becomes "red"; a missing attribute gives string.Empty, never null.
        /// </summary>
        private static string getAttr(XmlNode node, string name)
        {
            if (node.Attributes[name] != null)
            {
                return node.Attributes[name].Value.ToString().Trim();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// name is an XPath relative to node. Only the first match is used, and its InnerText
        /// includes the text of nested descendants.
        /// </summary>
        private static string getNodeValue(XmlNode node, string name)
        {
            XmlNode n = node.SelectSingleNode(name);
            if (n != null)
            {
                return n.InnerText.Trim();
            }
            else
                return string.Empty;
        }


        /// <summary>
        /// "a , b,c" becomes ["a","b","c"]. The result is never null; a missing attribute gives an
        /// empty array.
        /// </summary>
        private static string[] getArrAttr(XmlNode node, string name, char separator)
        {
            if (node.Attributes[name] != null)
            {
                string[] arr = node.Attributes[name].Value.ToString().Trim().Split(separator);
                for (int i = 0; i < arr.Length; i++)
                {
                    arr[i] = arr[i].Trim();
                }

                return arr;
            }
            else
                return new string[] { };
        }

        private static bool asBool(object value)
        {
            return asBool(value, false);
        }
        /// <summary>
        /// Matching ignores case: "1"/"true" give true, "0"/"false" give false. Anything else, such
        /// as "yes" or "", gives defValue; a boxed bool passes through unchanged.
        /// </summary>
        private static bool asBool(object value, bool defValue)
        {
            if (value == null)
                return defValue;
            else if (value is bool)
                return (bool)value;
            else
            {
                string val = value.ToString().ToLower();
                if (val == "0" || val == "false")
                    return false;
                else if (val == "1" || val == "true")
                    return true;
                else
                    return defValue;
            }
        }

        private bool isLevel;

        /// <summary>
        /// Set only by the XML constructor and exposed without a setter, so an element cannot be
        /// moved to another parent.
        /// </summary>
        private CssXmlElement parent;
        /// <summary>
        /// No setter, but the list itself can be changed; the XML constructor appends to it.
        /// </summary>
        public List<string> NamesChain
        {
            get { return namesChain; }
        }

        public string Mode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }



        private string name = string.Empty;

        private string description = string.Empty;

        private string styleName = string.Empty;

        private string elementName = string.Empty;

        private string defaultValue = string.Empty;
        private string tabName = string.Empty;

        /// <summary>
        /// Protected so derived types can reach the tree directly. The parent's constructor call
        /// adds to this list.
        /// </summary>
        protected List<CssXmlElement> children = new List<CssXmlElement>();

        private List<string> namesChain = new List<string>();

        /// <summary>
        /// Kept only by the parameterless constructor, because the XML constructor always
        /// overwrites Mode.
        /// </summary>
        private string _Mode = "0";

        public string TabName
        {
            get { return tabName; }
            set { tabName = value; }
        }
        /// <summary>
        /// Element's name
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Element's description
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// CSS style name
        /// </summary>
        public string StyleName
        {
            get { return styleName; }
            set { styleName = value; }
        }

        /// <summary>
        /// Associated CSS element name
        /// </summary>
        public string ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }

        /// <summary>
        /// Default value of the element
        /// </summary>
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        /// <summary>
        /// True if this XML node represents a level or a group
        /// </summary>
        public bool IsLevel
        {
            get { return isLevel; }
            set { isLevel = value; }
        }

        /// <summary>
        /// Stays empty for roots and for elements built without the XML constructor.
        /// </summary>
        private string levelPath = string.Empty;

        /// <summary>
        /// Path of the element's levels
        /// </summary>
        public string LevelPath
        {
            get { return levelPath; }
            set { levelPath = value; }
        }

        /// <summary>
        /// Allowed values, null or empty=editbox/strings otherwise combobox
        /// </summary>
        public string[] AllowedValues
        {
            get;
            set;
        }

        private bool autoEnabled = false;
        public bool AutoEnabled
        {
            get { return autoEnabled; }
            set { autoEnabled = value; }
        }

        /// <summary>
        /// The node this element was read from; it stays null when the parameterless constructor is
        /// used.
        /// </summary>
        public XmlNode XmlNode
        {
            get;
            set;
        }

        /// <summary>
        /// True if Group
        /// </summary>
        public bool IsGroupSetting
        {
            get;
            set;
        }

        /// <summary>
        /// List of grouped elements
        /// </summary>
        public List<CssXmlElement> GroupedElements
        {
            get;
            set;
        }

        /// <summary>
        /// Preview code for element
        /// </summary>
        public string PreviewCode
        {
            get;
            set;
        }

        /// <summary>
        /// PreviewCommonStyles for element
        /// </summary>
        public string PreviewCommonStyles
        {
            get;
            set;
        }

        /// <summary>
        /// Parent of element
        /// </summary>
        public CssXmlElement Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// Child elements
        /// </summary>
        public List<CssXmlElement> Children
        {
            get { return children; }
        }

        /// <summary>
        /// Searches first node with PreviewCode
        /// </summary>
        /// <returns>Returns PreviewCode</returns>
        public string GetPreviewCode()
        {
            // Walks up the parent chain. An element without preview code under a level whose code
            // is "X" returns "X", and an empty string is returned when no ancestor has any.
            if (!string.IsNullOrEmpty(PreviewCode))
            {
                return PreviewCode;
            }
            else if (parent != null)
            {
                return parent.GetPreviewCode();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Searches for first node with particular PreviewCode
        /// </summary>
        /// <returns>Item with PreviewCode or null if there's no</returns>
        internal CssXmlElement GetParentWithPreviewCode()
        {
            // Same walk as GetPreviewCode, but returns the element that holds the code, or null
            // when the chain ends without one.
            if (!string.IsNullOrEmpty(PreviewCode))
            {
                return this;
            }
            else if (parent != null)
            {
                return parent.GetParentWithPreviewCode();
            }
            else
                return null;

        }

        /// <summary>
        /// Searches for first node with particular PreviewCommonStyles Node
        /// </summary>
        /// <returns>Commonstyle or null if not set</returns>
        internal CssXmlElement GetParentWithPreviewCommonStyle()
        {
            // Walks up like GetParentWithPreviewCode, using PreviewCommonStyles instead of
            // PreviewCode.
            if (!string.IsNullOrEmpty(PreviewCommonStyles))
                return this;
            else
            {
                if (parent != null)
                    return parent.GetParentWithPreviewCommonStyle();
                else
                    return null;
            }
        }
        /// <summary>
        /// Recurses through Parent until it reaches an element without one; a root returns itself.
        /// </summary>
        internal CssXmlElement GetRoot()
        {
            if (Parent == null)
                return this;
            else
                return Parent.GetRoot();
        }

        /// <summary>
        /// Depth-first, pre-order search that compares both names exactly and case-sensitively and
        /// returns the first match or null. Levels and groups keep empty names, so searching with
        /// two empty strings matches the first of them reached.
        /// </summary>
        internal CssXmlElement FindElement(string styleName, string elementName)
        {
            if (this.StyleName == styleName && this.ElementName == elementName)
                return this;
            else
            {                

                foreach (CssXmlElement ch in Children)
                {
                    CssXmlElement el = ch.FindElement(styleName, elementName);
                    if (el != null) return el;
                }

                return null;
            }
        }

        /// <summary>
        /// Declaration of inheritation
        /// </summary>
        public string Inherit
        {
            // Read from "inherit" on element nodes only, and written back by SaveToXml when
            // non-empty.
            get;
            set;
        }

        /// <summary>
        /// SaveToXml writes it as "remark" when set; the XML constructor does not read it.
        /// </summary>
        public string ProcessingRemark { get; set; }

        public string Warning { get; set; }
    }
}
