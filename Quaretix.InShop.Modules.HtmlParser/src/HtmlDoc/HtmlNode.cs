/*
 * Base node of the parsed HTML tree, holding the parent link, the node type and stored raw markup
 * that subclasses extend. It finds nodes with XPath objects in two ways: getNodeByXPath walks
 * child tags step by step and returns the first match, while addNodesByXPath collects every
 * matching tag or attribute into a list. getXPath runs the other way and builds a path string from
 * this node down to a descendant. Cloning, simplified cloning and truncated copying all create the
 * new node through the overridable getNew and getNewSimple factories and then copy shared fields.
 * Text output is entity-encoded through a static character table built once when the type loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using KeyValuePair = System.Collections.Generic.KeyValuePair<string, string>;
namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public class HtmlNode
    {
        /// <summary>
        /// Created lazily and used by getXPath as a temporary placeholder for a sibling index; once
        /// created it stays the same for the node's lifetime.
        /// </summary>
        private Guid? _guid = null;
        private HtmlNode _parent;
        protected HtmlNodeTypeEnum _nodeType;
        /// <summary>
        /// Raw markup; when it is non-empty, the base getOuterHtml returns it verbatim, which is
        /// how a node can carry prebuilt HTML.
        /// </summary>
        protected string _outerHtml;
        public HtmlNode parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
        public string outerHtml
        {
            get { return getOuterHtml(); }
            set 
            {
                    _outerHtml = value;
            }
        }
        /// <summary>
        /// Defaults to true; only code inside the assembly can change it.
        /// </summary>
        private bool _wasInSource = true;
        public bool wasInSource
        {
            get { return _wasInSource; }
            internal set { _wasInSource = value; }
        }
        /// <summary>
        /// Subclasses override this to render themselves; the base falls back to ToString when no
        /// raw markup is stored.
        /// </summary>
        protected virtual string getOuterHtml()
        {
            if (!string.IsNullOrEmpty(_outerHtml)) return _outerHtml;
            else return ToString();
        }
        /// <summary>
        /// Returns the path from this node down to htmlNode, or null when htmlNode is not in this
        /// subtree. A tag contributes "/name" plus an id predicate or, if it has no id, a class
        /// predicate; a text node contributes "/HTMLTEXT". When there is no id, uid is appended in
        /// brackets as a placeholder, which the calling parent swaps for the real position.
        /// </summary>
        internal string getXPath(HtmlNode htmlNode, string uid)
        {
            bool useClass = true;
            string path;
            bool needUid = true;
            if (this is HtmlTag)
            {
                HtmlTag tag = this as HtmlTag;
                path = "/" + tag.name;
                string id = tag.getAttribute("id");
                if (!string.IsNullOrEmpty(id))
                {
                    path += "[@id='" + id + "']";
                    needUid = false;
                }
                else
                {
                    if (useClass)
                    {
                        string cl = tag.getAttribute("class");
                        if (!string.IsNullOrEmpty(cl))
                        {
                            path += "[@class='" + cl + "']";
                        }
                    }
                }
            }
            else
            {
                path = "/HTMLTEXT";
            }
            // The placeholder is the child's guid, passed in by the parent's loop below; the
            // top-level call may pass none.
            if (needUid && !string.IsNullOrEmpty(uid)) path += "[" + uid + "]";

            if (htmlNode == this)
            {
                return path;
            }
            else
            {
                if (this is HtmlTag)
                {
                    HtmlTag tag = this as HtmlTag;
                    // Depth-first search: the children are tried in order, and the first child
                    // whose subtree contains htmlNode produces the result.
                    for (int i = 0; i < tag.ChildNodes.Count; i++)
                    {
                        string uid2 = tag.ChildNodes[i].getGuid();
                        string retXPath = tag.ChildNodes[i].getXPath(htmlNode, uid2);
                        if (!string.IsNullOrEmpty(retXPath))
                        {

                            // Children with an id carry no placeholder, so only children without
                            // one need their index fixed. For example, the third li among its
                            // siblings that has no id or class gets nameIndex 2, and its
                            // placeholder becomes "[3]"; the first such li gets 0, and the
                            // placeholder is removed, leaving a bare "/li".
                            if (string.IsNullOrEmpty(tag.ChildNodes[i].getId()))
                            {
                                int nameIndex = getNameIndex(tag.ChildNodes, tag.ChildNodes[i], useClass);
                                if (nameIndex > 0) retXPath = retXPath.Replace("[" + uid2 + "]", "[" + (nameIndex + 1).ToString() + "]"); //XPath индексы начинаются с 1
                                else retXPath = retXPath.Replace("[" + uid2 + "]", "");
                            }
                            return path + retXPath;
                        }
                    }
                }
                return null;
            }
        }
        private string getId()
        {
            if (this is HtmlTag)
            {
                return (this as HtmlTag).getAttribute("id");
            }
            else return string.Empty;
        }
        private string getGuid()
        {
            if (_guid == null)
            {
                _guid = Guid.NewGuid();
            }
            return _guid.ToString();
        }
        /// <summary>
        /// Counts the siblings before htmlNode that are of the same kind and returns that count, or
        /// -1 if htmlNode is not in the list. For a tag, a sibling counts when its name matches
        /// and, if htmlNode has a non-empty class, when its class matches too. For a text node,
        /// every earlier HtmlText counts, including whitespace and remark nodes, since they derive
        /// from HtmlText.
        /// </summary>
        private int getNameIndex(HtmlNodeList htmlNodeList, HtmlNode htmlNode, bool useClass)
        {
            int index = 0;
            HtmlTag tag = htmlNode as HtmlTag;
            string cl = string.Empty;
            if (tag != null && useClass)
            {
                cl = tag.getAttribute("class");
                if (string.IsNullOrEmpty(cl)) useClass = false;
            }
            for (int i = 0; i < htmlNodeList.Count; i++)
            {
                if (htmlNodeList[i] == htmlNode) return index;
                if (htmlNode is HtmlTag)
                {
                    if (htmlNodeList[i] is HtmlTag)
                    {
                        HtmlTag tagCur = htmlNodeList[i] as HtmlTag;
                        if (tagCur.name == tag.name)
                        {
                            if (!useClass) index++;
                            else
                            {
                                string clCur = tagCur.getAttribute("class");
                                if (cl == clCur && !string.IsNullOrEmpty(clCur))
                                {
                                    index++;
                                }
                            }
                        }
                    }
                }
                else if (htmlNode is HtmlText)
                {
                    if (htmlNodeList[i] is HtmlText)
                    {
                        index++;
                    }
                }
            }
            return -1;
        }
        internal void addNodesByXPath(XPath xPath, HtmlNodeList list)
        {
            addNodesByXPath(xPath, list, true);
        }
        /// <summary>
        /// Collects matches into list. The first step must match this tag unless checkTop is false,
        /// and if only that one step remains, the tag itself is added. Otherwise the rest of the
        /// path is tried against each child, which checks its own first step again; when exactly
        /// one step remains, it is also matched against this tag's attributes. Nodes that are not
        /// tags add nothing.
        /// </summary>
        internal void addNodesByXPath(XPath xPath, HtmlNodeList list, bool checkTop)
        {
            if (this is HtmlTag)
            {
                HtmlTag thisTag = this as HtmlTag;
                if (!checkTop || xPath[0].match(thisTag))
                {
                    if (xPath.Count == 1)
                    {
                        list.Add(thisTag);
                        return;
                    }
                    XPath tailXPath = xPath.getTail(1);
                    if (tailXPath.Count == 1 && thisTag.attributes != null && thisTag.attributes.Count > 0)
                    {
                        thisTag.addAttributesByName(tailXPath[0], list);
                    }
                    for (int i = 0; i < thisTag.ChildNodes.Count; i++)
                    {
                        HtmlNode node = thisTag.ChildNodes[i];
                        node.addNodesByXPath(tailXPath, list);
                    }
                }
            }
        }
        internal HtmlNode getNodeByXPath(XPath xPath)
        {
            return getNodeByXPath(xPath, xPath.isRelative);
        }
        /// <summary>
        /// Returns the first node the path reaches, or null. An empty path yields this tag, and a
        /// parent step moves to the parent with the rest of the path. For each child in order, a
        /// matching first step descends with the tail and deepScan turned off, so later steps must
        /// match direct children. A child that does not match is searched with the whole path only
        /// when deepScan is on, which by default depends on whether the path is relative.
        /// </summary>
        internal HtmlNode getNodeByXPath(XPath xPath, bool deepScan)
        {
            if (this is HtmlTag)
            {
                HtmlTag thisTag = this as HtmlTag;
                if (xPath.Count == 0)
                {
                    return thisTag;
                }
                if (xPath[0].isParent())
                {
                    XPath tailXPath = xPath.getTail(1);
                    // Calls the single-argument overload, so whether the rest of the path is
                    // deep-scanned is decided again from the tail's isRelative.
                    return parent.getNodeByXPath(tailXPath);
                }
                for (int i = 0; i < thisTag.ChildNodes.Count; i++)
                {
                    HtmlNode node = thisTag.ChildNodes[i];
                    if (xPath[0].match(node as HtmlTag))
                    {
                        XPath tailXPath = xPath.getTail(1);
                        HtmlNode retTag = node.getNodeByXPath(tailXPath, false);
                        if (retTag != null) return retTag;

                    }
                    else if (deepScan)
                    {
                        HtmlNode retTag = node.getNodeByXPath(xPath, true);
                        if (retTag != null) return retTag;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Counts the ancestors up the parent chain; a node without a parent returns 0.
        /// </summary>
        internal int getNesting()
        {
            int nesting = 0;
            for (HtmlNode curentParent = parent; curentParent != null; curentParent = curentParent.parent)
            {
                nesting++;
            }
            return nesting;
        }
        internal HtmlNode SelectSingleNode(string xPath)
        {
            XPath xPathObj = new XPath(xPath);
            return getNodeByXPath(xPathObj);
        }
        /// <summary>
        /// Parses xPath and returns the found node only if it is a tag; otherwise returns null.
        /// </summary>
        public HtmlTag SelectSingleTag(string xPath)
        {
            HtmlNode node = SelectSingleNode(xPath);
            if (node != null && node is HtmlTag) return node as HtmlTag;
            return null;
        }
        /// <summary>
        /// Factory used by Clone and CopyFirst; subclasses return an instance of their own type
        /// carrying their own data.
        /// </summary>
        protected virtual HtmlNode getNew()
        {
            HtmlNode node = new HtmlNode();
            return node;
        }
        /// <summary>
        /// Factory for CloneSimple; returning null tells the list copier to drop the node.
        /// </summary>
        protected virtual HtmlNode getNewSimple(SimpleHtmlOptions options)
        {
            HtmlNode node = new HtmlNode();
            return node;
        }
        /// <summary>
        /// The base copy takes the parent, node type and raw markup; subclasses override it to copy
        /// their content and children. asXhtmlStrict and targetDoc are not used here.
        /// </summary>
        internal virtual HtmlNode Clone(bool asXhtmlStrict, HtmlDocument targetDoc, HtmlNode parentNode)
        {
            HtmlNode node = getNew();
            node.parent = parentNode;
            node._nodeType = _nodeType;
            node._outerHtml = _outerHtml;
            return node;
        }
        /// <summary>
        /// Maps a character to the entity name that encodeEntity writes as &amp;name;. Characters
        /// that are not in the table pass through unchanged.
        /// </summary>
        private static Hashtable _entities = loadEntities();

        private static Hashtable loadEntities()
        {
            Hashtable _entities = new Hashtable();
            _entities.Add('&', "amp");
            _entities.Add('>', "gt");
            _entities.Add('<', "lt");
            _entities.Add('\u00A0', "nbsp");
            _entities.Add('–', "ndash");
            _entities.Add('—', "mdash");
            _entities.Add('©', "copy");
            _entities.Add('"', "quot");
            _entities.Add('€', "euro");
            _entities.Add('‰', "permil");
            _entities.Add('•', "bull");
            _entities.Add('…', "hellip");
            _entities.Add('÷', "divide");
            _entities.Add('™', "trade");
            _entities.Add('×', "times");
            _entities.Add('°', "deg");
            _entities.Add('®', "reg");
            _entities.Add('±', "plusmn");
            _entities.Add('²', "sup2");
            _entities.Add('§', "sect");
            _entities.Add('£', "pound");
            return _entities;
        }
        /// <summary>
        /// Builds the encoded string one character at a time; for example "a&lt;b &amp; c" becomes
        /// "a&amp;lt;b &amp;amp; c".
        /// </summary>
        protected string encodeEntities(string value, bool withQuotes)
        {
            string result = string.Empty;
            for (int i = 0; i < value.Length; i++)
            {
                if (withQuotes && value[i] == '"') { if (value[i] == '"') result += "&quot;"; }
                else result += encodeEntity(value[i]);
            }
            return result;
        }
        private string encodeEntity(char c)
        {
            if (_entities.ContainsKey(c))
            {
                return "&" + _entities[c] + ";";
            }
            else return string.Concat(string.Empty, c.ToString());
        }
        public string innerText { get { return getInnerText(); } }
        protected virtual string getInnerText() { return string.Empty; }
        /// <summary>
        /// Creates the node through getNewSimple and, when one comes back, links it to parentNode
        /// and copies the node type; raw markup is not carried over. A null result is passed on so
        /// the caller can drop the node.
        /// </summary>
        internal virtual HtmlNode CloneSimple(HtmlDocument targetDoc, HtmlNode parentNode, SimpleHtmlOptions simpleOptions)
        {
            HtmlNode node = getNewSimple(simpleOptions);
            if (node != null)
            {
                node.parent = parentNode;
                node._nodeType = _nodeType;
            }
            return node;
        }
        internal virtual void RemoveInvalidTags()
        {
        }
        /// <summary>
        /// Base truncated copy: copies the same fields as Clone and does not touch the context
        /// budgets; HtmlText overrides this to consume them.
        /// </summary>
        internal virtual HtmlNode CopyFirst(HtmlDocument targetDoc, HtmlNode parentNode, CopyFirstContext context)
        {
            HtmlNode node = getNew();
            node.parent = parentNode;
            node._nodeType = _nodeType;
            node._outerHtml = _outerHtml;
            return node;
        }

        /// <summary>
        /// Returns this node when its inner text contains textToFind, otherwise null. Unless
        /// CaseSensitive is set, both strings are lowercased first. The base inner text is empty,
        /// so a plain node matches only an empty search string.
        /// </summary>
        public virtual HtmlNode FindFirstTextInNode(string textToFind, FindHtmlOptions options)
        {
            string searchText = innerText;
            if (!options.CaseSensitive && searchText != null && textToFind != null)
            {
                searchText = searchText.ToLower();
                textToFind = textToFind.ToLower();
            }
            if (searchText.Contains(textToFind)) return this;
            else return null;
        }
    }

    /// <summary>
    /// Search switches with these defaults: scripts are skipped, remarks are searched and case is
    /// ignored.
    /// </summary>
    public class FindHtmlOptions
    {
        public bool SearchInScript = false;
        public bool SearchInRemark = true;
        public bool CaseSensitive = false;
    }
}
