/*
 * Holds a parsed HTML document: a root node, optional top-level nodes outside it, tag definitions,
 * an ID-to-tag index and output options. XPath queries use the ID index when the path names an ID
 * and no ID has been registered twice; otherwise they walk down from the root node. getSource and
 * getOuterHtml produce markup, shaped by IsSimpleHtml (set by CheckSimpleHtmlDocument) and by the
 * XHTML options. Clone, CloneSimple and CopyFirst build new documents that share this document's
 * tag definitions and copy the top-level nodes and the root, or part of it, through the nodes' own
 * copy methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaretix.InShop.Modules.HtmlParser.HtmlDoc;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    /// <summary>
    /// Limits and texts for CopyFirst. The object is handed to CopyFirstContext, which tracks the
    /// remaining characters, words and sentences.
    /// </summary>
    public class CopyFirstOptions
    {
        public int MaxChars;
        public int MaxWords;
        public int MaxSentences;
        public string Etc;
        public string EtcLink;
        public bool ListItemAsSentence = true; //brat vsuede ODD jako plnohodntotnou vetu. Meni se taky v HtmlTag.
    }
    public class HtmlDocument
    {
        const string XHTML_DEFAULT_XMLDECLARATION = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
        const string XHTML_DEFAULT_DOCTYPE = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">\r\n";
        private HtmlNode _rootNode;             //body node, in xhtml it usually isn't NULL. If source is damaged, html, head and body tags could not be exist, so filling rootNode is necessary!
        private HtmlNodeList _topLevelNodes; //when some comments, tags etc in document are primary parents of root node - no html no body no head

        /// <summary>
        /// Slovnik vsech unikatnich tagu, ktere se v dokumentu vyskytuji
        /// </summary>
        private Dictionary<string, HtmlTag> _tagsById;

        #region simple html
        private TagDefsTable _tagDefs;

        /// <summary>
        /// getOuterHtml sets this to UTF-8 whenever it writes the XML declaration.
        /// </summary>
        private System.Text.Encoding _encoding;

        private bool _areDuplicatesId = false;  //pokud je nastaveno a nekolik tagu v dokumentu ma stejne int ID - pak uz hledam jen od rootu - a nepouzivam hashtable

        private bool _XhtmlStrict = false;
        private XhtmlOptions _xhtmlOptions = new XhtmlOptions();
        private SimpleHtmlOptions _simpleOptions = new SimpleHtmlOptions();

        /// <summary>
        /// Zjisti, jestli je dokument simple a nastavi atribut IsSimpleHtml
        /// </summary>
        public void CheckSimpleHtmlDocument()
        {
            // IsSimpleHtml stays false until this runs, so getSource takes the simple route only
            // after it has been called. A document without a body tag is not simple.
            HtmlTag bodyTag = GetBodyTag();
            if (bodyTag != null)
            {
                IsSimpleHtml = bodyTag.ExistOnlySimpleTags();
            }
            else
            {
                IsSimpleHtml = false;
            }
        }

        /// <summary>
        /// Returns the root itself when it is a body tag (name compared case-insensitively).
        /// Otherwise it returns the result of SelectSingleNode("body") on the root, or null when
        /// that is not an HtmlTag. rootNode must be set.
        /// </summary>
        public HtmlTag GetBodyTag()
        {
            HtmlTag bodyTag = null;
            if ((rootNode is HtmlTag) && ((rootNode as HtmlTag).name.ToLower() == "body"))
            {
                bodyTag = rootNode as HtmlTag;
            }
            else
            {
                bodyTag = rootNode.SelectSingleNode("body") as HtmlTag;
            }
            return bodyTag;
        }

        /// <summary>
        /// Picks one of three outputs. A simple document gives the body tag's GetFormatedText. With
        /// onlyBody, it gives the body's inner HTML. Otherwise it gives getOuterHtml, which
        /// includes the declaration, doctype and top-level nodes only when the root tag was present
        /// in the source. The first two fall back to the root's outer HTML when there is no body
        /// tag, and a missing root gives null.
        /// </summary>
        public string getSource(bool onlyBody)
        {
            if (rootNode == null) return null;
            bool withRoot = rootNode.wasInSource;
            if (IsSimpleHtml)
            {
                HtmlTag bodyTag = GetBodyTag();
                if (bodyTag != null)
                {
                    return bodyTag.GetFormatedText();
                }
                else return rootNode.outerHtml;
            }
            else
            {
                if (onlyBody)
                {
                    HtmlTag bodyTag = GetBodyTag();
                    if (bodyTag != null)
                    {
                        return bodyTag.innerHtml;
                    }
                    else return rootNode.outerHtml;
                }
                else
                {
                    return getOuterHtml(withRoot);
                }
            }
        }

        public bool IsSimpleHtml { get; private set; }

        #endregion simple html

        public HtmlDocument()
        {
            _tagsById = new Dictionary<string, HtmlTag>();
        }


        public HtmlNode rootNode
        {
            get { return _rootNode; }
            set { _rootNode = value; }
        }

        public HtmlNodeList TopLevelNodes
        {
            get { return _topLevelNodes; }
            set { _topLevelNodes = value; }
        }

        public bool XhtmlStrict
        {
            get { return _XhtmlStrict; }
            set { _XhtmlStrict = value; }
        }

        public XhtmlOptions XhtmlOptions
        {
            get { return _xhtmlOptions; }
            set { _xhtmlOptions = value; }
        }

        public SimpleHtmlOptions SimpleOptions
        {
            get { return _simpleOptions; }
            set { _simpleOptions = value; }
        }

        public System.Text.Encoding encoding
        {
            get { return _encoding; }
            set { _encoding = value; }
        }

        internal bool areDuplicatesId
        {
            get { return _areDuplicatesId; }
        }

        #region SELECTION INTERFACE

        /// <summary>
        /// vybere vsechny tagy, ktere mu odpovidaji ve strukture 
        /// </summary>
        /// <param name="xpath"></param>
        /// <returns></returns>
        public HtmlNodeList SelectNodes(string xpath)
        {
            HtmlNodeList result = new HtmlNodeList();
            Quaretix.InShop.Modules.HtmlParser.HtmlDoc.XPath path = new Quaretix.InShop.Modules.HtmlParser.HtmlDoc.XPath(xpath);
            // ID shortcut: the search starts at the tag registered for the path's last ID. Only
            // path.getTail(nesting), cut by that tag's nesting depth, is matched below it.
            if (!string.IsNullOrEmpty(path.lastId) && !_areDuplicatesId)
            {

                // getTagById returns null for an unknown ID, which gives an empty result.
                HtmlNode node = getTagById(path.lastId);
                if (node == null) return result;
                int nesting = node.getNesting();
                XPath tail = path.getTail(nesting);
                node.addNodesByXPath(tail, result);
            }
            else
            {
                if (path[0].match(rootNode as HtmlTag)) //jde i o absolutni cestu, pokud se shoduje korenovy tag, tak pokracuju s jeho svybranim
                {
                    rootNode.addNodesByXPath(path, result);
                }
            }

            // Stays empty when the ID is unknown or when the first step does not match the root.
            return result;
        }

        /// <summary>
        /// Returns the first tag matching xPath, or null.
        /// </summary>
        public HtmlTag SelectSingleTag(string xPath)
        {
            XPath p = new Quaretix.InShop.Modules.HtmlParser.HtmlDoc.XPath(xPath);
            HtmlNode curNode = rootNode;
            // The ID lookup is also used with duplicate IDs when the path has a single step.
            // getTagById then yields the first tag registered under that ID, because AddId keeps
            // the first one.
            if (!string.IsNullOrEmpty(p.lastId) && (!_areDuplicatesId || p.Count == 1))
            {
                HtmlNode node = getTagById(p.lastId);
                if (node == null) return null;
                // A relative path resolves from the ID tag: a one-step path gives the tag itself,
                // and a longer one follows PathAfterLastID. An absolute path matches the tail left
                // after the tag's nesting depth and returns the first hit, or the tag itself when
                // the tail is empty.
                if (p.isRelative)
                {
                    if (p.Count == 1) return node as HtmlTag;
                    XPath subPath = p.PathAfterLastID;
                    HtmlNode nd = node.getNodeByXPath(subPath);
                    return nd as HtmlTag;
                }
                else
                {
                    if (!p.isRelative)
                    {
                        int nesting = node.getNesting();
                        XPath tail = p.getTail(nesting);
                        if (tail.Count == 0) return node as HtmlTag;
                        HtmlNodeList nodes = new HtmlNodeList();
                        node.addNodesByXPath(tail, nodes);
                        if (nodes.Count > 0) return nodes[0] as HtmlTag;
                        else return null;
                    }
                }
            }
            // Fallback walk: the root must match the first step, and the remaining steps are then
            // followed from it.
            if (p[0].match(curNode as HtmlTag))
                return curNode.getNodeByXPath(p.getTail(1)) as HtmlTag;
            else return null;

        }

        #endregion

        /// <summary>
        /// Concatenates, in order, the XML declaration and doctype (XHTML strict only, each
        /// controlled by its option), the top-level nodes and the root tag; all of these require
        /// withRoot. With withRoot false, only the root's children are written.
        /// </summary>
        public string getOuterHtml(bool withRoot)
        {
            string result = string.Empty;
            bool xmlDeclarationPresent = false;

            if (_XhtmlStrict && _xhtmlOptions.IncludeXmlDeclaration && withRoot)
            {
                result = XHTML_DEFAULT_XMLDECLARATION;
                xmlDeclarationPresent = true;
                // Writing the declaration also switches the encoding property to UTF-8 so it
                // matches the declared encoding.
                encoding = System.Text.Encoding.UTF8;
            }

            if (_XhtmlStrict && _xhtmlOptions.IncludeDoctype && withRoot)
            {
                result = result + XHTML_DEFAULT_DOCTYPE;
            }

            if ((_topLevelNodes!=null && _topLevelNodes.Count > 0) && withRoot)
            {
                foreach (HtmlNode node in _topLevelNodes)
                {
                    result += node.outerHtml;
                }
            }

            if (rootNode != null)
            {
                if (withRoot)
                {
                    if (rootNode is HtmlTag) result += (rootNode as HtmlTag).getOuterHtml(false);
                    else
                        result += rootNode.outerHtml;
                }
                else
                {
                    // The root must be an HtmlTag here. In children whose HTML contains "<ul>" or
                    // "<li>", each run of CRLF pairs collapses to one, so "<ul>\r\n\r\n<li>"
                    // becomes "<ul>\r\n<li>".
                    foreach (HtmlNode node in (rootNode as HtmlTag).ChildNodes)
                    {
                        string current = node.outerHtml;
                        if (node.outerHtml.Contains("<ul>") || node.outerHtml.Contains("<li>"))
                        {
                            current = System.Text.RegularExpressions.Regex.Replace(node.outerHtml, @"(\r\n)+", "\r\n");
                        }
                        result += current;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Copies both node collections through their Clone methods into a new document that shares
        /// this document's TagDefsTable and XhtmlOptions objects. The strict flag comes from the
        /// argument, and rootNode must be set.
        /// </summary>
        public HtmlDocument Clone(bool asXhtmlStrict)
        {
            HtmlDocument doc = new HtmlDocument();
            doc.TagDefs = this._tagDefs;
            doc._XhtmlStrict = asXhtmlStrict;
            if (this.XhtmlOptions != null)
                doc.XhtmlOptions = this.XhtmlOptions;

            if (doc.XhtmlOptions == null)
                doc.XhtmlOptions = new XhtmlOptions();

            if (this.TopLevelNodes != null)
                doc.TopLevelNodes = TopLevelNodes.Clone(asXhtmlStrict, doc, null);
            doc.rootNode = rootNode.Clone(asXhtmlStrict, doc, null);
            return doc;
        }

        public HtmlDocument CloneSimple()
        {
            return CloneSimple(null);
        }

        /// <summary>
        /// Uriznuti cele struktury pro simple html
        /// </summary>
        /// <param name="xPath">Pokud je xPath zadan - klonujem pouze od stromu od tehle node</param>
        /// <returns></returns>
        public HtmlDocument CloneSimple(string xPath)
        {
            HtmlDocument doc = new HtmlDocument();
            doc.TagDefs = this._tagDefs;
            if (SimpleOptions != null) doc.SimpleOptions = SimpleOptions;
            if (doc.SimpleOptions == null)
                doc.SimpleOptions = new SimpleHtmlOptions();

            if (this.TopLevelNodes != null)
                doc.TopLevelNodes = TopLevelNodes.CloneSimple(doc, null, SimpleOptions);

            // With xPath, only the subtree of the first matching tag becomes the new root, falling
            // back to the whole root when nothing matches. The top-level nodes are copied either
            // way.
            HtmlNode curNode = this.rootNode;
            if (!string.IsNullOrEmpty(xPath))
            {
                curNode = this.SelectSingleTag(xPath);
                if (curNode == null) curNode = this.rootNode;
            }

            doc.rootNode = curNode.CloneSimple(doc, null, SimpleOptions);
            return doc;
        }

        /// <summary>
        /// Odebere nezname tagy. POKUD NEKDE JSOU, TAGDEFS SE PRAVDEPODOBNE NEPOVEDLO NACIST!
        /// </summary>
        public void RemoveInvalidTags()
        {
            // rootNode must be set; top-level nodes are cleaned only when present.
            if (TopLevelNodes != null) TopLevelNodes.RemoveInvalidTags();
            rootNode.RemoveInvalidTags();
        }

        internal TagDefsTable TagDefs
        {
            get { return _tagDefs; }
            set { _tagDefs = value; }
        }

        #region  internal interface

        internal string getXPath(HtmlNode htmlNode)
        {
            string result = rootNode.getXPath(htmlNode, string.Empty);
            return result;
        }


        internal HtmlNode getTagById(string id)
        {
            if (_tagsById != null && _tagsById.ContainsKey(id))
            {
                return _tagsById[id];
            }
            return null;
        }

        /// <summary>
        /// The first tag registered under an ID is kept. A repeat leaves the index unchanged and
        /// sets _areDuplicatesId, which never returns to false. From then on SelectNodes, and
        /// SelectSingleTag for multi-step paths, walk from the root instead.
        /// </summary>
        internal void AddId(string id, HtmlTag tag)
        {
            if (_tagsById.ContainsKey(id))
            {
                _areDuplicatesId = true;
            }
            else
            {
                _tagsById.Add(id, tag);
            }
        }

        /// <summary>
        /// vrati definici tagu, se jmenem tagName nebo default definici, pokud nenajde
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns></returns>
        internal TagDef getTagDefByName(string tagName)
        {
            // Returns null when no table is loaded. Names are looked up in lower case, so "DIV"
            // finds the "div" entry. An unknown name gets a fresh UNKNOWN definition that is not
            // added to the table.
            if (_tagDefs == null) return null;
            if (_tagDefs.ContainsKey(tagName.ToLower())) return _tagDefs[tagName.ToLower()];
            TagDef result = new TagDef();
            result.name = tagName.ToLower();
            result.type = HtmlTagTypeEnum.UNKNOWN;
            return result;

        }
        #endregion

        #region  selection

        /// <summary>
        /// The root must be an HtmlTag; the search itself is done by the root tag.
        /// </summary>
        public HtmlNodeList SelectTags(string tagName)
        {
            HtmlNodeList foundedTags = (rootNode as HtmlTag).SelectTags(tagName);
            return foundedTags;
        }

        public HtmlNode SelectFirstTag(string tagName)
        {
            HtmlNode result = (rootNode as HtmlTag).SelectFirstTag(tagName);
            return result;
        }


        #endregion

        #region simple html
        /// <summary>
        /// vrati novy dokument, ktery obsahuje zacatek tohoto dokumentu omezeny podle options (znaky, slova, vety)
        /// </summary>
        /// <param name="options"></param>
        /// <param name="shortened">true, pokud byl dokument zkracen</param>
        /// <returns></returns>
        public HtmlDocument CopyFirst(CopyFirstOptions options, out bool shortened)
        {
            shortened = false;
            HtmlDocument doc = new HtmlDocument();
            doc.TagDefs = this.TagDefs;
            // One context carries the remaining character, word and sentence budgets through both
            // copies, so top-level nodes use up budget before the root. The root is copied only
            // while all three budgets are above zero; otherwise the new document has no root.
            CopyFirstContext context = new CopyFirstContext(options);

            if (this.TopLevelNodes != null)
                doc.TopLevelNodes = TopLevelNodes.CopyFirst(doc, null, context);
            if (context.RemainsWords > 0 && context.RemainsSentences>0 && context.RemainsChars>0 && rootNode != null)
                doc.rootNode = rootNode.CopyFirst(doc, null, context);
            // Reports what the context recorded during the copies.
            shortened = context.Shortened;
            return doc;
        }

        Quaretix.InShop.Modules.HtmlParser.Functions.SentenceSplitOptions _senteceSplitOptions;
        Quaretix.InShop.Modules.HtmlParser.Functions.WordsSplitOptions _wordsSplitOptions;


        /// <summary>
        /// Created on first read, so the getter never returns null, even after null was assigned.
        /// </summary>
        internal Quaretix.InShop.Modules.HtmlParser.Functions.SentenceSplitOptions SenteceSplitOptions
        {
            get
            {
                if (_senteceSplitOptions == null) _senteceSplitOptions = new Functions.SentenceSplitOptions();
                return _senteceSplitOptions;
            }
            set
            {
                _senteceSplitOptions = value;
            }
        }

        /// <summary>
        /// Lazily created like SenteceSplitOptions, so reading it never yields null.
        /// </summary>
        public Quaretix.InShop.Modules.HtmlParser.Functions.WordsSplitOptions WordsSplitOptions
        {
            get
            {
                if (_wordsSplitOptions == null) _wordsSplitOptions = new Functions.WordsSplitOptions();
                return _wordsSplitOptions;
            }
            set
            {
                _wordsSplitOptions = value;
            }
        }

        #endregion simple html
        #region FindHtml

        /// <summary>
        /// Najde prvni uzel s textem. Pokud se nevyskytuje, pak null.
        /// </summary>
        /// <param name="textToFind">Text, ktery hledam</param>
        /// <param name="findOptions">Nastaveni hledani, pokud je null, pouzije se vychozi</param>
        /// <returns>Nalezeny uzel</returns>
        public HtmlNode FindFirstTextInElement(string textToFind, FindHtmlOptions findOptions)
        {
            // A null findOptions is replaced by defaults. The search starts at the root node,
            // which must be set.
            if (findOptions == null) findOptions = new FindHtmlOptions();

            HtmlNode result = rootNode.FindFirstTextInNode(textToFind, findOptions);

            return result;
        }

        #endregion  FindHtml



    }
}
