/*
 * Represents one element of a parsed HTML tree: its name, a tag definition looked up through the
 * owning document, an attribute list, child nodes and how the tag was closed in the source.
 * Parsing fills the attributes from the raw source span through parseAttributes, and
 * RemoveInvalidTags prunes the finished tree. getOuterHtml and getInnerHtml rebuild markup
 * recursively by joining each child's outerHtml. Clone, CloneSimple and CopyFirst first take a
 * copy from the base class, then copy this tag's fields, apply the target document's XHTML or
 * simple-HTML options and finally recurse into the children. The query helpers walk ChildNodes for
 * XPath-style selection and for text and attribute lookup, and much of the behaviour depends on
 * TagDef, which is resolved lazily through ownerDocument.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quaretix.InShop.Modules.HtmlParser.Parser;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public class HtmlTag : HtmlTagNode
    {
        /// <summary>
        /// Direct children in document order. After RemoveInvalidTags, the indexInParent of every
        /// child tag equals its position in this list.
        /// </summary>
        private HtmlNodeList _childNodes;
        private string _name;
        /// <summary>
        /// Set only by the two-argument constructor. getInnerHtml reads it together with TagType,
        /// which comes from the tag definition instead.
        /// </summary>
        private HtmlTagTypeEnum _type;
        /// <summary>
        /// Position of this tag in its parent's child list, counting text and other non-tag nodes.
        /// The parent's RemoveInvalidTags renumbers it after a removal.
        /// </summary>
        private int _indexInParent;
        private HtmlDocument _ownerDoc;

        /// <summary>
        /// Records how the tag was closed in the source. UNOPENED marks a closing tag that had no
        /// matching opening tag; such a tag is dropped by RemoveInvalidTags, omitted by
        /// getOuterHtml in strict mode and labelled "ERR TAG" by ToString.
        /// </summary>
        private ClosingEnum _closing;

        /// <summary>
        /// Cached definition. It stays null until it is assigned or until the TagDef getter finds a
        /// match through ownerDocument.
        /// </summary>
        private TagDef tagDef;

        internal ClosingEnum closing
        {
            get { return _closing; }
            set { _closing = value; }
        }

        /// <summary>
        /// Starts as an empty list. The attributes setter replaces null with a new list, and
        /// parseAttributes replaces the whole list.
        /// </summary>
        private AttributeList _attributes = new AttributeList();

        #region Constructors

        /// <summary>
        /// Leaves the name, definition and node type unset. getNew and getNewSimple use this
        /// constructor, and the copy methods fill in those fields afterwards.
        /// </summary>
        public HtmlTag()
        {
            _childNodes = new HtmlNodeList();
        }

        /// <summary>
        /// The only constructor that marks the node as a TAG and records the tag type in _type.
        /// </summary>
        public HtmlTag(string name, HtmlTagTypeEnum type)
        {
            _name = name;
            _type = type;
            _childNodes = new HtmlNodeList();
            _nodeType = HtmlNodeTypeEnum.TAG;
            assignTagDef();
        }

        #endregion

        /// <summary>
        /// Taken from the tag definition, not from the _type given to the constructor, and UNKNOWN
        /// while no definition can be resolved.
        /// </summary>
        public HtmlTagTypeEnum TagType
        {
            get { return TagDef!=null ? TagDef.type : HtmlTagTypeEnum.UNKNOWN; }
        }

        /// <summary>
        /// Setting the name does not reset a definition already cached in tagDef, so TagDef keeps
        /// describing the old name.
        /// </summary>
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public AttributeList attributes
        {
            get { return _attributes; }
            set
            {
                if (value == null) _attributes = new AttributeList();
                else _attributes = value;
            }
        }

        public HtmlNodeList ChildNodes
        {
            get { return _childNodes; }
        }

        /// <summary>
        /// getOuterHtml reads its strictness, options and encoding, and assignTagDef looks up
        /// definitions through it. It must therefore be set before this tag is serialized or its
        /// TagDef is first needed.
        /// </summary>
        public HtmlDocument ownerDocument
        {
            get { return _ownerDoc; }
            set { _ownerDoc = value; }
        }

        /// <summary>
        /// Only text that sits directly under this tag; see getInnerText.
        /// </summary>
        public string innerText
        {
            get { return getInnerText(); }
        }

        public string innerHtml
        {
            get { return getInnerHtml(); }
        }

        /// <summary>
        /// Kept in step with the parent's child list by the parent's RemoveInvalidTags.
        /// </summary>
        public int indexInParent
        {
            get { return _indexInParent; }
            set { _indexInParent = value; }
        }

        /// <summary>
        /// Depth-first and in order: the base implementation checks this node first, then each
        /// child is searched recursively, and the first match anywhere is returned.
        /// </summary>
        public override HtmlNode FindFirstTextInNode(string textToFind, FindHtmlOptions options)
        {
            HtmlNode textNode = base.FindFirstTextInNode(textToFind, options);

            //hledáme v podřízených uzlech
            if (textNode == null)
            {
                foreach (HtmlNode n in ChildNodes)
                {
                    if (n is HtmlTag)
                    {
                        HtmlTag t = n as HtmlTag;

                        // The name check is case-sensitive, so only a child named exactly "script"
                        // is skipped when script search is off.
                        if (!options.SearchInScript && t.name == "script") { continue; }
                    }
                    if (!options.SearchInRemark && n is HtmlRemark) { continue; }

                    textNode = n.FindFirstTextInNode(textToFind, options);
                    if (textNode != null) return textNode;
                }
            }

            return textNode;
        }

        #region Virtual methods

        /// <summary>
        /// Joins only the values of direct text children; text inside nested tags is not included.
        /// A paragraph or box child puts one space before the next text, but only once text has
        /// already been collected. Example: children "a", &lt;p&gt;x&lt;/p&gt;, "b" give "a b";
        /// with an inline &lt;span&gt; in place of the &lt;p&gt; they give "ab"; a leading
        /// &lt;p&gt; adds no leading space.
        /// </summary>
        protected override string getInnerText()
        {
            string res = string.Empty;
            bool addSpace = false;

            foreach (HtmlNode n in ChildNodes)
            {
                if (n is HtmlText)
                {
                    if (!string.IsNullOrEmpty(res) & addSpace) res += " ";
                    res += (n as HtmlText).value;
                    addSpace = false;
                }
                else if (n is HtmlTag)
                {
                    HtmlTag t = ((HtmlTag)n);
                    if (t.TagType == HtmlTagTypeEnum.PARAGRAPH ||
                        t.TagType == HtmlTagTypeEnum.BOX) addSpace = true;
                }
            }

            return res;
        }

        /// <summary>
        /// Walks the children backwards so that RemoveAt never shifts a child that has not been
        /// visited yet. A child tag that is removed takes its whole subtree with it; surviving
        /// child tags are processed recursively, and non-tag children are left alone.
        /// </summary>
        internal override void RemoveInvalidTags()
        {
            bool removed = false;

            for (int i = _childNodes.Count - 1; i >= 0; i--)
            {
                HtmlNode node = _childNodes[i];

                if (node is HtmlTag)
                {
                    HtmlTag t = node as HtmlTag;

                    //tag pro neotevření televíme vždy
                    if (t._closing == ClosingEnum.UNOPENED)
                    {
                        _childNodes.RemoveAt(i);
                        removed = true;
                    }
                    else //nemama tagy odstraním jen když nemají děti
                        if (!t.isUnpair() &&
                            t.TagDef.type == HtmlTagTypeEnum.PARAGRAPH &&
                            !t.hasChildren() &&
                            t.name.StartsWith("h")) /*nadpis typu <h1></h1>*/
                        {
                            _childNodes.RemoveAt(i);
                            removed = true;
                        }
                        else //a kontrolujeme uzel rekurzívně
                            node.RemoveInvalidTags();
                }
            }

            //došlo ke smazání prvku a z tagu není korektně podchyceno zavření -> musíme upravit indexy aby se smazaný tag promítl do následných operací
            if (removed)
            {
                // The index counts every child node, not only tags. Example: removing an unopened
                // tag from [tag, text, <p>] leaves [text, <p>], and <p> gets index 1.
                for (int i = 0; i < _childNodes.Count; i++)
                {
                    HtmlNode node = _childNodes[i];
                    if (node is HtmlTag)
                    {
                        HtmlTag t = node as HtmlTag;
                        t._indexInParent = i;
                    }
                }
            }
        }

        /// <summary>
        /// Collects text recursively and puts "\r\n" before the text of every child tag, whatever
        /// its type. Example: "a", then &lt;b&gt; holding "c", gives "a\r\nc"; an empty child tag
        /// still adds its line break.
        /// </summary>
        public string GetFormatedText()
        {
            string result = string.Empty;

            foreach (HtmlNode node in ChildNodes)
            {
                if (node is HtmlText)
                {
                    result += (node as HtmlText).value;
                }

                if (node is HtmlTag)
                {
                    result += "\r\n";
                    result += (node as HtmlTag).GetFormatedText();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns false for a null list as well as for an empty one.
        /// </summary>
        private bool hasChildren()
        {
            if (ChildNodes == null || ChildNodes.Count == 0) return false;
            else
                return true;
        }

        /// <summary>
        /// Returns a bare tag with no name, definition or node type. Clone and CopyFirst cast the
        /// node returned by the base call to HtmlTag and set these fields on it.
        /// </summary>
        protected override HtmlNode getNew()
        {
            HtmlTag t = new HtmlTag();
            return t;
        }

        /// <summary>
        /// Does not consult the options and builds the same bare tag as getNew.
        /// </summary>
        protected override HtmlNode getNewSimple(SimpleHtmlOptions options)
        {
            HtmlTag t = new HtmlTag();
            return t;
        }

        /// <summary>
        /// Checks src, href and action in that order and stops at the first one with a non-empty
        /// value, whether or not it was shortened. The prefix test ignores case under the current
        /// culture, and exactly BaseDomain.Length characters are cut. Example: with BaseDomain
        /// "base", href "BASE/img.png" becomes "/img.png". The Host prefix is tried only when the
        /// value does not start with BaseDomain and HostDifferBaseDomain is set.
        /// </summary>
        private void RemoveBaseDomainFromLink(HtmlTag tag, XhtmlOptions options)
        {
            string[] attrs = { "src", "href", "action" };

            string attrValue;

            foreach (string attr in attrs)
            {
                attrValue = tag.getAttribute(attr);
                if (!string.IsNullOrEmpty(attrValue))
                {
                    if (attrValue.StartsWith(options.BaseDomain, StringComparison.CurrentCultureIgnoreCase))
                    {
                        tag.setAttribute(attr, attrValue.Remove(0, options.BaseDomain.Length));
                    }
                    else if (options.HostDifferBaseDomain)
                    {
                        if (attrValue.StartsWith(options.Host, StringComparison.CurrentCultureIgnoreCase))
                        {
                            tag.setAttribute(attr, attrValue.Remove(0, options.Host.Length));
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Copies this tag into targetDoc under parentNode. _ownerDoc is set to targetDoc before
        /// any TagDef access, so a definition not yet cached is looked up in the target document.
        /// In strict mode the options are applied in a fixed order; base-domain stripping runs in
        /// both modes, and the children are copied last.
        /// </summary>
        internal override HtmlNode Clone(bool asXhtmlStrict, HtmlDocument targetDoc, HtmlNode parentNode)
        {
            HtmlNode node = base.Clone(asXhtmlStrict, targetDoc, parentNode);
            HtmlTag res = node as HtmlTag;

            res.tagDef = tagDef;
            res._name = _name;
            res._closing = _closing;
            res._indexInParent = _indexInParent;
            res._nodeType = _nodeType;
            res._ownerDoc = targetDoc;
            res.parent = parentNode;

            // The strict flag is passed on, so attributes are copied with the same strictness as
            // the tag.
            if (attributes != null) res._attributes = attributes.Clone(asXhtmlStrict);

            //klonovací metoda používá i pro simpleHtmlToXhtml !
            if (asXhtmlStrict)
            {
                //všechny tagy strict musí mít povinně názvy jen malými - výjimkou je doctype
                if (!res.TagDef.isDoctype) res._name = res._name.ToLower();

                // The steps that follow change res in place, and each one sees the result of the
                // steps before it.
                XhtmlOptions options = targetDoc.XhtmlOptions;

                //hack pro html4xhtml
                if (options.ReplaceOldFormattingTags)
                {
                    XhtmlTag.ReplaceOldFormattingTags(res);
                    XhtmlTag.ReplaceSpanFormatting(res);
                }

                if (options.RemoveImgBorder && res.TagDef.name == "img") XhtmlTag.RemoveBorder(res, options.UseInlineStyles);

                if (options.RemoveImgName && res.TagDef.name == "img") XhtmlTag.RemoveAttribute(res, "name");

                // IsTag compares the lowercased definition name, so this step applies only to p
                // and div.
                if (options.RemovePAlign && res.IsTag("p|div".Split('|')))
                {
                    XhtmlTag.RemoveAlign(res, options.UseInlineStyles);
                }

                // With inline styles turned off, the style attribute is removed from every tag.
                // For table and img, width and height are first taken over from the style, because
                // the style is gone once RemoveAttribute has run.
                if (!options.UseInlineStyles)
                {
                    //pro vybrané tagy zachovám šířku a výšku nastavenou stylem pokud není definována jako atribut - netýká se např. td!
                    if (res.TagDef.name == "table" || res.TagDef.name == "img")
                    {
                        XhtmlTag.SetWidthHeightAttributesByStyle(res);
                    }

                    XhtmlTag.RemoveAttribute(res, "style");
                }

                // Adds alt with an empty value when it is missing or empty. setAttribute on an
                // existing attribute keeps that attribute object and only changes its value.
                if (options.AddAltToImg && res.TagDef.name == "img")
                {
                    if (string.IsNullOrEmpty(res.getAttribute("alt")))
                        res.setAttribute("alt", "");
                }

                if (options.RemoveInvalidAttributes)
                {
                    XhtmlTag.RemoveInvalidAttributes(res, options.UseInlineStyles);
                }
            }

            // Applies to strict and non-strict copies alike and uses the target document's
            // options.
            if (targetDoc.XhtmlOptions.RemoveBaseDomain && !string.IsNullOrEmpty(targetDoc.XhtmlOptions.BaseDomain))
            {
                RemoveBaseDomainFromLink(res, targetDoc.XhtmlOptions);
            }


            // The children are copied only after the parent's name and attributes are final, and
            // res is passed as their parent.
            if (ChildNodes != null) res._childNodes = ChildNodes.Clone(asXhtmlStrict, targetDoc, res);

            return res;
        }

        /// <summary>
        /// Drops a forbidden tag together with its whole subtree. An allowed tag is copied with its
        /// name and definition. A tag that is neither allowed nor forbidden is kept only if it has
        /// children, as a nameless wrapper, so its content survives without its own markup; without
        /// children it is dropped.
        /// </summary>
        internal override HtmlNode CloneSimple(HtmlDocument targetDoc, HtmlNode parentNode, SimpleHtmlOptions simpleOptions)
        {
            bool isForbidden = simpleOptions.IsTagForbidden(name);

            if (isForbidden) return null;

            HtmlNode node = null;

            bool isAllowed = simpleOptions.IsTagAllowed(name);

            //uzel klonujeme pro dovolené tagy ale i pro zakázané - ty pouze pokud mají děti
            if (isAllowed || (!isForbidden && ChildNodes != null && ChildNodes.Count > 0))
                node = base.CloneSimple(targetDoc, parentNode, simpleOptions);

            if (node != null)
            {
                HtmlTag res = node as HtmlTag;
                //pokud není tag v povolených přepíšu název na prázdný string - obsah bude bez značky tagu ale zachovají se děti a text
                if (isAllowed)
                {
                    res.tagDef = tagDef;
                    res._name = _name;
                    res._closing = _closing;
                    res._nodeType = _nodeType;
                }
                else
                {
                    //byl odstraněn tag a jedná se o tag prázdný!! nikdy netvořit z unpair tagu párovou konstrukci - otevřený tag nikdy nebude uzavřen
                    //výsledek je např.: 1. řádek<br />2. řádek a 0,8(80%)<br />3. řádek
                    res.tagDef = this.TagDef.EmptyTag;
                    res._name = string.Empty;
                }
                res._indexInParent = _indexInParent;
                res._ownerDoc = targetDoc;
                res.parent = parentNode;

                // Attributes are copied only for allowed tags, and CloneSimple filters them by the
                // copy's tag name and the simple options.
                if (attributes != null & isAllowed) res._attributes = attributes.CloneSimple(res.name, simpleOptions);

                //všechny tagy jsou pro nejnižší stupeň validity velkými písmeny - musíme mít povinně názvy jen malými - výjimkou je doctype
                if (!res.TagDef.isDoctype)
                    res._name = res._name.ToLower();

                if (simpleOptions.ReplaceOldFormattingTags)
                {
                    XhtmlTag.ReplaceOldFormattingTags(res);
                    XhtmlTag.ReplaceSpanFormatting(res);
                }

                // Passes false for inline styles, whatever the XHTML options say.
                if (simpleOptions.RemoveImgBorder && res.TagDef.name == "img") XhtmlTag.RemoveBorder(res, false);

                if (simpleOptions.RemoveImgName && res.TagDef.name == "img") XhtmlTag.RemoveAttribute(res, "name");

                // Base-domain stripping still uses the target document's XhtmlOptions, not the
                // simple options.
                if (targetDoc.XhtmlOptions.RemoveBaseDomain && !string.IsNullOrEmpty(targetDoc.XhtmlOptions.BaseDomain))
                {
                    RemoveBaseDomainFromLink(res, targetDoc.XhtmlOptions);
                }

                //je ok že se běží přes neklonovanou vazbu - hledáme zakázané tagy
                if (ChildNodes != null) res._childNodes = ChildNodes.CloneSimple(targetDoc, res, simpleOptions);

                return res;
            }
            else
                return null;
        }

        /// <summary>
        /// Runs the same pipeline as Clone, but strictness comes from targetDoc.XhtmlStrict rather
        /// than from a parameter. Attributes are always copied with the strict flag, and the
        /// children are copied through CopyFirst with the shared context.
        /// </summary>
        internal override HtmlNode CopyFirst(HtmlDocument targetDoc, HtmlNode parentNode, CopyFirstContext context)
        {
            HtmlNode node = base.CopyFirst(targetDoc, parentNode, context);
            HtmlTag res = node as HtmlTag;

            res.tagDef = tagDef;
            res._name = _name;
            res._closing = _closing;
            res._indexInParent = _indexInParent;
            res._nodeType = _nodeType;
            res._ownerDoc = targetDoc;
            res.parent = parentNode;

            if (attributes != null) res._attributes = attributes.Clone(true);

            //kopírování musí programátor volat explicitně s tím že ví co se mu vrací !!!
            if (targetDoc.XhtmlStrict)
            {
                //všechny tagy strict musí mít povinně názvy jen malými - výjimkou je doctype
                if (!res.TagDef.isDoctype) res._name = res._name.ToLower();

                XhtmlOptions options = targetDoc.XhtmlOptions;

                if (options.ReplaceOldFormattingTags)
                {
                    XhtmlTag.ReplaceOldFormattingTags(res);
                    XhtmlTag.ReplaceSpanFormatting(res);
                }

                if (options.RemoveImgBorder && res.TagDef.name == "img") XhtmlTag.RemoveBorder(res, options.UseInlineStyles);

                if (options.RemoveImgName && res.TagDef.name == "img") XhtmlTag.RemoveAttribute(res, "name");

                if (options.RemovePAlign && res.IsTag("p|div".Split('|')))
                {
                    XhtmlTag.RemoveAlign(res, options.UseInlineStyles);
                }

                if (!options.UseInlineStyles)
                {
                    //pro vybrané tagy zachovám šířku a výšku nastavenou stylem pokud není definována jako atribut - netýká se např. td!
                    if (res.TagDef.name == "table" || res.TagDef.name == "img")
                    {
                        XhtmlTag.SetWidthHeightAttributesByStyle(res);
                    }

                    XhtmlTag.RemoveAttribute(res, "style");
                }

                if (options.AddAltToImg && res.TagDef.name == "img")
                {
                    if (string.IsNullOrEmpty(res.getAttribute("alt")))
                        res.setAttribute("alt", "");
                }

                if (options.RemoveInvalidAttributes)
                {
                    XhtmlTag.RemoveInvalidAttributes(res, options.UseInlineStyles);
                }
            }

            if (targetDoc.XhtmlOptions.RemoveBaseDomain && !string.IsNullOrEmpty(targetDoc.XhtmlOptions.BaseDomain))
            {
                RemoveBaseDomainFromLink(res, targetDoc.XhtmlOptions);
            }

            if (ChildNodes != null) res._childNodes = ChildNodes.CopyFirst(targetDoc, res, context);

            return res;
        }
        #endregion

        #region Tags methods

        /// <summary>
        /// Matches when Functions.IndexInArray reports a non-negative index for the lowercased
        /// definition name, so the list entries must be lowercase.
        /// </summary>
        private bool IsTag(string[] tagList)
        {
            int index = Functions.IndexInArray(tagList, this.TagDef.name.ToLower());
            return index >= 0;
        }

        /// <summary>
        /// Adds a new attribute under the given name or overwrites the value of the existing one.
        /// Overwriting keeps the existing Attribute object and its other fields.
        /// </summary>
        public void setAttribute(string name, string value)
        {
            if (attributes == null) attributes = new AttributeList();

            if (!attributes.ContainsKey(name))
            {
                attributes.Add(name, new Attribute(name, value));
            }
            else
            {
                //prazdné atributy - bez hodnoty zůstávají prázdné i pro XhtmlStrict
                Attribute a = attributes[name];
                a.value = value;
            }
        }

        /// <summary>
        /// A non-empty stored _outerHtml is returned unchanged; otherwise the markup is generated
        /// without forcing unclosed tags to close.
        /// </summary>
        protected override string getOuterHtml()
        {
            if (string.IsNullOrEmpty(_outerHtml))
                return getOuterHtml(false);
            else
                return _outerHtml;
        }

        /// <summary>
        /// Delegates to encodeEntities with its second argument set to true. getOuterHtml uses it
        /// for every attribute value it writes.
        /// </summary>
        private string encodeAttribute(string value)
        {
            string result = encodeEntities(value, true);

            return result;
        }

        /// <summary>
        /// Provede transformaci obsahu content typu nastaveného v žádaný encoding
        /// </summary>
        private string ReplaceEncodingInContentType(string contentType, Encoding encoding)
        {
            // Splits on ';' and spaces and drops empty pieces, then joins the pieces again with ";
            // ". Only a piece of the form key=value whose key is "charset" in any case gets the
            // encoding's WebName. Example: "text/html;charset=ISO-8859-2" with UTF-8 becomes
            // "text/html; charset=utf-8". Pieces with no '=' or with more than one are copied
            // unchanged.
            string[] values = contentType.Split(new char[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string result = string.Empty;

            foreach (string value in values)
            {
                if (!string.IsNullOrEmpty(result)) result += "; ";

                string[] innerValues = value.Split('=');
                if (innerValues != null && innerValues.Length == 2)
                {
                    string res = value;
                    if (innerValues[0].ToLower() == "charset")
                    {
                        res = innerValues[0] + "=" + encoding.WebName;
                    }
                    result += res;
                }
                else
                {
                    result += value;
                }
            }

            return result;
        }

        public string getOuterHtml(bool closeUnclosed)
        {
            //v XhtmlStrict obsahuje null dítě a otevírací značka má closing=UNOPENED - při regenerování nože nevypsat chybný tag!!!
            if (closing == ClosingEnum.UNOPENED && ownerDocument.XhtmlStrict && ownerDocument.XhtmlOptions.OmitUnopenedClosingTags)
            {
                return string.Empty;
            }
            else
            {
                string html = string.Empty;
                // For a paired tag, a tag without a usable definition name writes none of its own
                // markup, only its children's HTML, because every "<", ">" and closing-tag step
                // below checks isValid.
                bool isValid = IsValidTag;
                string tName = string.Empty;

                if (isValid)
                {
                    html = "<";

                    //pro strict xhtml musím převést jména na malá písmena
                    if (ownerDocument.XhtmlStrict && !this.TagDef.isDoctype) tName = name.ToLower();
                    else tName = name;

                    html += tName;

                    // Serializing a Content-Type meta tag changes the tag itself: its content
                    // attribute is rewritten so the charset matches the document's encoding, and a
                    // missing or empty content becomes "text/html; charset=utf-8".
                    if (name.ToLower() == "meta")
                    {
                        if (getAttribute("http-equiv").ToLower() == "content-type")
                        {
                            string cContent = getAttribute("content");

                            if (string.IsNullOrEmpty(cContent)) cContent = "text/html; charset=utf-8";
                            else cContent = ReplaceEncodingInContentType(cContent, ownerDocument.encoding);

                            setAttribute("content", cContent);
                        }
                    }

                    if (attributes != null && attributes.Count > 0)
                    {
                        foreach (Attribute a in attributes.Values)
                        {
                            html += " ";

                            string aName = string.Empty;
                            //prazdné atributy - převést s včech na malá písmena ale jen v xhtml strict
                            if (ownerDocument.XhtmlStrict && !this.TagDef.isDoctype) aName = a.name.ToLower();
                            else aName = a.name;

                            // A valueless attribute is written bare when the definition allows
                            // empty attributes or the document is not strict. Otherwise it repeats
                            // its own name as the value, so disabled becomes disabled="disabled".
                            if (a.empty && (this.TagDef.emptyAttributesAllowed || !ownerDocument.XhtmlStrict))
                            {
                                html += aName;
                            }
                            else
                            {
                                // An attribute with an empty name writes only its quoted value.
                                if (!string.IsNullOrEmpty(a.name)) html += aName + "=";
                                if (a.empty) html += "\"" + aName + "\"";
                                else
                                    html += "\"" + encodeAttribute(a.value) + "\"";
                            }
                        }
                    }
                }

                if (!isUnpair())
                {
                    bool hasChildren = this.hasChildren();

                    if (hasChildren)
                    {
                        if (isValid) html += ">";
                        html += getInnerHtml();

                        if (isValid)
                        {
                            // Because | binds tighter than ||, the closing tag is written when the
                            // tag was closed normally in the source, when closeUnclosed is set, or
                            // whenever the document is strict.
                            if (closing == ClosingEnum.NORMAL_CLOSED | closeUnclosed || ownerDocument.XhtmlStrict)
                            {
                                // The last child counts as inline when it is plain text (not a
                                // remark or whitespace), or when it is a tag whose definition is
                                // INLINE.
                                HtmlNode lChild = ChildNodes[ChildNodes.Count - 1];
                                bool lastChildIsInline = lChild is HtmlText && !(lChild is HtmlRemark) && !(lChild is HtmlWhitespace);
                                if (lChild is HtmlTag)
                                {
                                    HtmlTag tag = lChild as HtmlTag;
                                    lastChildIsInline = tag.TagDef.type == HtmlTagTypeEnum.INLINE;
                                }

                                // For a tag not closed normally whose content ends inline, the
                                // closing tag goes right after the last non-whitespace character,
                                // so trailing whitespace stays outside. Example: "<p>text\r\n"
                                // becomes "<p>text</p>\r\n". html begins with "<" here, so the
                                // backward scan always finds a character.
                                if (closing != ClosingEnum.NORMAL_CLOSED & lastChildIsInline)
                                {
                                    //strict xhtml tag musím korektně uzavřít i s whitespace - to v zásadě nemění nic na stránce, jedná se o whitespace bez dopadu na wizuální prezentaci stránky
                                    for (int i = html.Length - 1; i >= 0; i--)
                                    {
                                        if (!Functions.isWhiteSpace(html[i]))
                                        {
                                            html = html.Insert(i + 1, "</" + tName + ">");
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    html += "</" + tName + ">";
                                }
                            }
                        }

                    }
                    else
                    {
                        if (isValid)
                        {
                            // A childless paired tag closes itself with " />" when the source was
                            // SINGLE, or, in strict mode, when it was auto-closed. Otherwise it
                            // writes ">", followed by "</name>" only when it was closed normally.
                            if (closing == ClosingEnum.SINGLE || ((ownerDocument.XhtmlStrict && (closing == ClosingEnum.AUTO_CLOSED_SINGLE || (closing == ClosingEnum.AUTO_CLOSED_WITHCHILDREN && !hasChildren)))))
                                html += " />";
                            else
                                html += ">";

                            if (closing == ClosingEnum.NORMAL_CLOSED)
                            {
                                html += "</" + tName + ">";
                            }
                        }
                    }
                }
                else
                {
                    // Gives "<br />" in strict mode and "<br>" otherwise.
                    if (ownerDocument.XhtmlStrict) html += " /";
                    html += ">";
                }

                return html;
            }
        }

        /// <summary>
        /// Joins the children's outerHtml and puts "\r\n" between children, except under inline
        /// tags (by _type or by TagType) and paragraph tags. Example: a div with children "a" and
        /// &lt;b&gt; gives "a\r\n&lt;b&gt;…", while a p gives "a&lt;b&gt;…".
        /// </summary>
        private string getInnerHtml()
        {
            string html = string.Empty;

            foreach (HtmlNode n in ChildNodes)
            {
                if (!string.IsNullOrEmpty(html) && _type != HtmlTagTypeEnum.INLINE
                    && this.TagType != HtmlTagTypeEnum.PARAGRAPH
                    && !(this.TagType == HtmlTagTypeEnum.INLINE)) html += "\r\n";

                html += n.outerHtml;
            }

            return html;
        }

        #endregion

        /// <summary>
        /// Reads attributes with a character state machine that runs from just after "&lt;name" up
        /// to position.endPos inclusive. Example: "&lt;img src=\"a.png\" alt=x&gt;" with startPos 0
        /// starts at index 4, the space. It stores src=a.png when the closing quote arrives, then
        /// reads alt, switches to an unquoted value at '=' and stores alt=x at the '&gt;'. Named
        /// attributes are keyed by their name; nameless values are keyed by the running counter, so
        /// their keys stay unique.
        /// </summary>
        internal void parseAttributes(string source, TagPosition position)
        {
            _attributes = new AttributeList();
            if (String.IsNullOrEmpty(source)) return;

            int startPos = position.startPos + position.tagName.Length + 1;
            if (startPos > source.Length - 1) return;

            //pokud se první znak ihned pod koncem názvu tagu nenachází bílý znak pak atributy
            //jsou invalidní a končíme zpracování
            Char firstChar = source[startPos];
            // Text such as "<a/>", where no whitespace follows the name, yields no attributes.
            if (!Functions.isWhiteSpace(firstChar)) return;

            bool isInQuotes = false;

            bool isAttr1stWord = false;
            bool isAttr2ndWord = false;

            // Set by whitespace after a name. The next name character then stores the previous
            // name as a valueless attribute, as for "disabled" in "<input disabled type=x>".
            bool needSaveAttrName = false;             //flagy pro provedení kontroly na přítomnost prázdného atributu

            Char quotChar = (Char)0;

            String attrName = String.Empty;
            String attrValue = String.Empty;
            // Counter that serves as the key for nameless attributes. It is incremented after each
            // stored attribute so that those keys never collide.
            int count = 1;

            int i = startPos + 1;
            while (i <= position.endPos)
            {
                Char ch = source[i];

                if (!isInQuotes)
                {
                    // A quote outside a value starts a nameless quoted value, but only when the
                    // definition allows empty attributes; otherwise the quote falls through and is
                    // treated like any other character. A pending name is stored first.
                    if ((ch == '"' || ch == '\'') && this.TagDef.emptyAttributesAllowed)
                    {
                        if (needSaveAttrName && !string.IsNullOrEmpty(attrName))
                        {
                            needSaveAttrName = false;

                            _attributes.Add(attrName, new Attribute(attrName));
                            attrName = string.Empty;
                            count += 1;
                        }

                        //our text is enclosed in qoutation (' or ")
                        isInQuotes = true;
                        attrName = String.Empty;
                        quotChar = ch;
                        attrValue = String.Empty;
                    }
                    else
                        if (!Functions.isWhiteSpace(ch) && ch != '/' && ch != '>')
                        {
                            //in attribute and this is important char we build attribute
                            if (isAttr1stWord)
                            {
                                // Any character other than '=' extends the current name. '=' ends
                                // the name and switches the parser to reading a value.
                                if (ch != '=')
                                {
                                    if (needSaveAttrName && !string.IsNullOrEmpty(attrName))
                                    {
                                        needSaveAttrName = false;

                                        //prazdný název atributu z předchozího prvku nepřidáváme do kolekce
                                        if (!_attributes.ContainsKey(attrName)) _attributes.Add(attrName, new Attribute(attrName));
                                        attrName = string.Empty;
                                        count += 1;
                                    }
                                    attrName += ch.ToString();
                                }
                                else
                                {
                                    needSaveAttrName = false;

                                    isAttr1stWord = false;
                                    isAttr2ndWord = true;
                                    attrValue = String.Empty;
                                }
                            }
                            else
                            {
                                //here we read the value of an attribute (for example alt="some text")
                                if (isAttr2ndWord)
                                {
                                    // The first character after '=' decides the mode: a quote
                                    // starts a quoted value ending at the matching quote, and
                                    // anything else starts an unquoted value with quotChar 0.
                                    if (ch == '\"' || ch == '\'')
                                    {
                                        quotChar = ch;
                                        isInQuotes = true;
                                    }
                                    else //try recognize an unquoted value (for example href=page?aaa=bbb)
                                    {
                                        quotChar = (Char)0;
                                        isInQuotes = true;
                                        attrValue = ch.ToString();
                                    }
                                }
                                else //we not try recognize some yet
                                {
                                    isAttr1stWord = true;
                                    needSaveAttrName = false;
                                    attrName = ch.ToString();
                                }
                            }
                        }
                        else
                        {
                            // Whitespace after a name may be followed by '=', so isAttr2ndWord is
                            // cleared and the name is only marked as pending.
                            if (Functions.isWhiteSpace(ch))
                            {
                                if (isAttr1stWord)
                                {
                                    needSaveAttrName = true;
                                    isAttr2ndWord = false;
                                }
                            }
                            else
                            {
                                // '/' or '>' outside a value ends the attribute area: any pending
                                // name or value is stored and all state is reset.
                                if (!string.IsNullOrEmpty(attrName) & isAttr1stWord)
                                {
                                    _attributes.Add(count.ToString(), new Attribute(attrName));
                                    count += 1;
                                }
                                else if (!string.IsNullOrEmpty(attrValue) & isAttr2ndWord)
                                {
                                    _attributes.Add(count.ToString(), new Attribute(attrName, attrValue));
                                }

                                attrName = string.Empty;
                                attrValue = string.Empty;
                                isAttr2ndWord = false;
                                isAttr1stWord = false;
                                isInQuotes = false;
                            }
                        }
                }
                else
                {
                    //pokud nemám uložené quote znaky (bereme na sílu text po '=' ) {
                    if (quotChar != (Char)0)
                    {
                        //pokud nenarazim na quot znak, bereme text do value
                        if (ch != quotChar)
                        {
                            attrValue += ch.ToString();
                        }
                        else //pokud narazili na quot znak, konec.
                        {
                            //special case for empty attrs (for example: "disabled")
                            if (string.IsNullOrEmpty(attrName))
                            {
                                _attributes.Add(count.ToString(), new Attribute(attrName, attrValue));
                            }
                            else
                            {
                                if (_attributes.ContainsKey(attrName))
                                {
                                    _attributes[attrName] = new Attribute(attrName, attrValue);
                                }
                                else
                                {
                                    _attributes.Add(attrName, new Attribute(attrName, attrValue));
                                }
                            }

                            count += 1; //mame jeden kompletni atribut pripocitame (porad unikatni jmeno)
                            isInQuotes = false;
                            isAttr2ndWord = false;
                            isAttr1stWord = false;
                            attrName = String.Empty;
                            attrValue = String.Empty;
                        }
                    }
                    else
                    {
                        //pokud mám @src=http://fonts.googleapis.com/css?family=Marmelad:regular&amp;subset=latin-ext,latin <ul class="multimenu clearfix" @>
                        if (ch == '/' || ch == '>' || Functions.isWhiteSpace(ch))
                        {
                            //konec atributu
                            if (!isAttr2ndWord)
                            {
                                if (!string.IsNullOrEmpty(attrName))
                                {
                                    //prazdný název atributu z předchozího prvku nepřidáváme do kolekce
                                    if (!_attributes.ContainsKey(attrName)) _attributes.Add(attrName, new Attribute(attrName));
                                }
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(attrName))
                                    _attributes.Add(count.ToString(), new Attribute(attrName, attrValue));
                                else if (_attributes.ContainsKey(attrName))
                                    _attributes[attrName] = new Attribute(attrName, attrValue);
                                else
                                    _attributes.Add(attrName, new Attribute(attrName, attrValue));
                            }

                            isInQuotes = false;
                            isAttr2ndWord = false;

                            attrName = String.Empty;
                            attrValue = String.Empty;

                            count += 1;
                        }
                        else
                        {
                            attrValue += ch.ToString();
                        }

                    }
                }

                i += 1;
            }


            //kontrola složených atributů
            if (isAttr1stWord && !string.IsNullOrEmpty(attrName))
            {
                _attributes.Add(count.ToString(), new Attribute(attrName));
            }
            else
                if (isAttr2ndWord && (!string.IsNullOrEmpty(attrValue) || !string.IsNullOrEmpty(attrName)))
                {
                    if (string.IsNullOrEmpty(attrName))
                        _attributes.Add(count.ToString(), new Attribute(attrName, attrValue));
                    else
                    {
                        if (_attributes.ContainsKey(attrName))
                        {
                            _attributes[attrName] = new Attribute(attrName, attrValue);
                        }
                        else
                        {
                            _attributes.Add(attrName, new Attribute(attrName, attrValue));
                        }
                    }
                }
        }

        /// <summary>
        /// While no definition is cached, every read tries a lookup by name through ownerDocument.
        /// The lookup does nothing without an owner, so the getter may keep returning null until
        /// the tag is attached.
        /// </summary>
        public TagDef TagDef
        {
            get
            {
                if (tagDef == null) assignTagDef();
                return tagDef;
            }
            set
            {
                tagDef = value;
            }
        }

        /// <summary>
        /// Reads the cached field rather than the TagDef property, so it triggers no lookup and
        /// returns false until a definition has been cached.
        /// </summary>
        internal bool isUnpair()
        {
            return tagDef != null && tagDef.isUnpair;
        }

        /// <summary>
        /// Returns name="value" for a non-empty value and an empty string otherwise. The value is
        /// not entity-encoded.
        /// </summary>
        private string getAttrNameValue(string name)
        {
            string val = getAttribute(name);
            if (!string.IsNullOrEmpty(val)) return name + "=\"" + val + "\"";
            else return string.Empty;
        }

        /// <summary>
        /// Builds a one-line debug label from the id and up to two attributes chosen by the exact
        /// tag name, in the order attr2, id, attr3, followed by innerText. Example: &lt;a id="m"
        /// href="/x"&gt; holding "Go" gives TAG: &lt;a href="/x" id="m"&gt;Go. An unopened tag is
        /// shown as ERR TAG: &lt;/name …&gt;.
        /// </summary>
        public override string ToString()
        {
            string r = string.Empty;

            string attr2 = string.Empty, attr3 = string.Empty;
            string a1 = getAttrNameValue("id");
            switch (_name)
            {
                case "a":
                    attr2 = "href";
                    break;

                case "img":
                    attr2 = "src";
                    attr3 = "alt";
                    break;

                case "div":
                case "span":
                case "p":
                    attr3 = "class";
                    break;

                case "form":
                    attr2 = "action";
                    attr3 = "name";
                    break;

                case "input":
                    attr2 = "type";
                    attr3 = "name";
                    break;
            }

            if (!(string.IsNullOrEmpty(attr2)  && string.IsNullOrEmpty(a1)) || !string.IsNullOrEmpty(attr3))
            {
                if (!string.IsNullOrEmpty(attr2))
                {
                    if (!string.IsNullOrEmpty(r)) r += " ";
                    r += getAttrNameValue(attr2);
                }

                if (!string.IsNullOrEmpty(a1))
                {
                    if (!string.IsNullOrEmpty(r)) r += " ";
                    r += a1;
                }


                if (!string.IsNullOrEmpty(attr3))
                {
                    if (!string.IsNullOrEmpty(r)) r += " ";
                    r += getAttrNameValue(attr3);
                }


                if (!string.IsNullOrEmpty(r)) r = " " + r;
            }

            if (_closing != ClosingEnum.UNOPENED)
            {
                return "TAG: <" + name + r + ">" + innerText;
            }
            else
            {
                return "ERR TAG: </" + name + r + ">" + innerText;
            }
        }

        #region HtmlQuery methods

        /// <summary>
        /// Looks only at direct children and compares each child's name exactly with the lowercased
        /// argument, so children stored with uppercase names never match.
        /// </summary>
        internal HtmlNodeList SelectNodesByName(string aName)
        {
            HtmlNodeList aList = new HtmlNodeList();

            string name = aName.ToLower();

            foreach (HtmlNode n in ChildNodes)
            {
                if (n is HtmlTag)
                {
                    HtmlTag t = n as HtmlTag;
                    if (t.name == name)
                    {
                        aList.Add(t);
                    }
                }
            }


            return aList;
        }


        /// <summary>
        /// Each child applies the whole path on its own. When the path has a single step, this
        /// tag's attributes that match that step's "@" entries are added as well.
        /// </summary>
        internal void addSubNodesByXPath(XPath xPath, HtmlNodeList list)
        {
            for (int i = 0; i < ChildNodes.Count; i++)
            {
                HtmlNode n = ChildNodes[i];
                n.addNodesByXPath(xPath, list);
            }

            //pokud poslední jsou atributy
            if (xPath.Count == 1)
            {
                addAttributesByName(xPath[0], list);
            }
        }

        /// <summary>
        /// "." returns this tag itself. When an absolute path ends at an id and ids in the document
        /// are unique, the search starts at that element and uses only the part of the path below
        /// its depth. An absolute path runs from the document root, and a relative one runs from
        /// here or from the children.
        /// </summary>
        public HtmlNodeList SelectNodes(string xpath)
        {
            HtmlNodeList list = new HtmlNodeList();


            if (xpath == ".")
            {
                list.Add(this);
                return list;
            }

            //pro prázdný xpath jsou potomci akutálního tagu
            XPath xpathObj = new XPath(xpath);

            // Used only for absolute paths whose last step carries an id, and only when the
            // document reports no duplicate ids. The part of the path above the id element's depth
            // is dropped before the walk starts there.
            if (!string.IsNullOrEmpty(xpathObj.lastId) && !ownerDocument.areDuplicatesId && !xpathObj.isRelative)
            {
                HtmlNode parentNode;

                XPath newXPath;
                // getTagById returns null for an unknown ID, which gives an empty result.
                parentNode = ownerDocument.getTagById(xpathObj.lastId);
                if (parentNode == null) return list;
                int nesting = parentNode.getNesting();
                newXPath = xpathObj.getTail(nesting);
                
                //zrychlení přes ID - musíme vzít xpath pro daný node [v ten moment jsou všechny názvy relative?]
                parentNode.addNodesByXPath(newXPath, list);
            }
            else
            {
                //neabsolutní xpath provádím již vypočtené - okamžitý návrat
                if (!xpathObj.isRelative)
                {
                    ownerDocument.rootNode.addNodesByXPath(xpathObj, list);
                }
                else
                {
                    // A relative path whose first step is the current node is matched against this
                    // tag itself; any other relative path is matched against each child.
                    if (xpathObj[0].IsCurrent())
                        addNodesByXPath(xpathObj, list, false);
                    else
                    {
                        addSubNodesByXPath(xpathObj, list);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Returns an empty string both for a missing attribute and for one with an empty value.
        /// </summary>
        public string getAttribute(string attribName)
        {
            if (attributes != null && attributes.ContainsKey(attribName))
                return attributes[attribName].value;
            else return string.Empty;
        }

        /// <summary>
        /// Finds the first direct text child, skipping remarks and whitespace. With skipTags false
        /// the search stops at the first child tag, so for &lt;p&gt;&lt;b&gt;x&lt;/b&gt;
        /// y&lt;/p&gt; it returns null.
        /// </summary>
        internal HtmlNode getFirstTextNode(bool skipTags)
        {
            foreach (HtmlNode n in ChildNodes)
            {
                if (n is HtmlText && !(n is HtmlRemark) && !(n is HtmlWhitespace))
                {
                    return n;
                }
                else
                    if (n is HtmlTag && !skipTags)
                    {
                        break;
                    }
            }

            return null;
        }

        internal override string getNodeValue(string nodeName)
        {
            if (nodeName == ".")
            {
                if (hasChildren())
                {
                    HtmlNode n = getFirstTextNode(false);

                    if (n != null && n is HtmlText)
                        return (n as HtmlText).value;
                    else
                        return string.Empty;
                }
                else return string.Empty;
            }
            else
                if (nodeName.StartsWith("@"))
                {
                    string name = nodeName.Substring(1);

                    return getAttribute(name);
                }
                else
                {
                    if (this != null)
                    {
                        foreach (HtmlNode n in ChildNodes)
                        {
                            if (n is HtmlTag)
                            {
                                HtmlTag t = n as HtmlTag;
                                if (t.name == nodeName)
                                {
                                    return t.innerText;
                                }
                            }
                        }
                    }

                    return string.Empty;
                }
        }

        #endregion

        /// <summary>
        /// A failed lookup leaves any existing definition in place instead of clearing it.
        /// </summary>
        internal void assignTagDef()
        {
            if (ownerDocument != null)
            {
                TagDef aTagDef = ownerDocument.getTagDefByName(name);
                if (aTagDef != null) tagDef = aTagDef;
            }
        }

        #region slouží pro update patternů na html

        #region povoluje zjištovat zda daný element obsahuje jen simpletags

        /// <summary>
        /// The only tag names that ExistOnlySimpleTags accepts, matched after lowercasing.
        /// </summary>
        private static string[] simpletags = new string[] { "p", "br" };

        /// <summary>
        /// Jediná povolená kombinace je BR element, nebo následující kombinace:
        /// [text][bez tagu <br> vůhbec] neb [P][text] neb [P][BR, BR, BR][text]
        /// </summary>
        /// <returns></returns>
        public bool ExistOnlySimpleTags()
        {
            // Starts as true, so a tag with no child tags, or with text only, qualifies. Each
            // child tag must be p or br without attributes and must pass the same check
            // recursively; the first failure ends the scan.
            bool result = true;

            HtmlTag t;
            foreach (HtmlNode node in _childNodes)
            {
                if (node is HtmlTag)
                {
                    t = node as HtmlTag;

                    if (Array.IndexOf(simpletags, t.name.ToLower()) < 0) result = false;
                    else result = t.attributes.Count == 0;  //P, BR nemají vlastní obsah ale mohou mít atributy a pak jsou nepovolené

                    if (result) result = t.ExistOnlySimpleTags();

                    if (!result)
                    {
                        break;
                    }
                }
            }

            return result;
        }
        #endregion

        internal void addAttributesByName(XPathItem xPathItem, HtmlNodeList list)
        {
            //k vybrané sadě nodů ještě přidám atributy pokud to chce xpath
            foreach (XPathNode tempNode in xPathItem)
            {
                if (tempNode.name.StartsWith("@"))
                {
                    string name = tempNode.name.Substring(1).ToLower();

                    foreach (Attribute a in attributes.Values)
                    {
                        if (a.name.ToLower() == name)
                        {
                            if (tempNode.conditions.match(a))
                            {
                                //přidám attribut pokud splňuje podmínky
                                list.Add(a);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pre-order search that includes this tag itself and compares names case-insensitively.
        /// Matches come out in document order.
        /// </summary>
        internal HtmlNodeList SelectTags(string tagName)
        {
            HtmlNodeList res = new HtmlNodeList();

            if (name.ToLower() == tagName.ToLower()) res.Add(this);

            foreach (HtmlNode n in _childNodes)
            {
                if (n is HtmlTag)
                {
                    HtmlTag t = n as HtmlTag;

                    HtmlNodeList subTagsRes = t.SelectTags(tagName);
                    res.AddRange(subTagsRes);
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the first match of a depth-first, pre-order search, this tag included, or null.
        /// </summary>
        internal HtmlNode SelectFirstTag(string tagName)
        {
            if (name.ToLower() == tagName.ToLower()) return this;
            else
            {
                foreach (HtmlNode node in _childNodes)
                {
                    if (node is HtmlTag)
                    {
                        HtmlTag t = node as HtmlTag;

                        HtmlNode n = t.SelectFirstTag(tagName);
                        if (n != null) return n;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Creates an empty style attribute when none exists, parses its value with StyleRule, sets
        /// the property and writes the rebuilt rule back. overwrite is passed through to
        /// StyleRule.setAttribute.
        /// </summary>
        internal void addToInlineStyle(string name, string value, bool overwrite)
        {
            Attribute style = null;
            if (attributes.ContainsKey("style"))
                style = attributes["style"];
            else
            {
                style = new Attribute("style");
                attributes.Add("style", style);
            }

            StyleRule r = new StyleRule(style.value);
            r.setAttribute(name, value, false, overwrite);

            style.value = r.ToString();
            // Keeps the empty flag in step with the rebuilt value, because getOuterHtml uses that
            // flag to decide whether to write a value.
            style.empty = string.IsNullOrEmpty(style.value);
        }
        #endregion

        /// <summary>
        /// Parses a style string and returns the values of one property, or an empty string. A name
        /// without a hyphen falls back to its "-left" form, so "margin" returns the margin-left
        /// values when only that property is present.
        /// </summary>
        public static string getStyleAttribute(string styleLine, string attrName)
        {
            if (string.IsNullOrEmpty(styleLine)) return string.Empty;
            else
            {
                StyleRule rule = new StyleRule(styleLine);
                if (rule.Attributes.Count == 0) return string.Empty;

                StyleAttribute attr = rule.Attributes.find(attrName);
                if (attr == null && !attrName.Contains("-"))
                {
                    attr = rule.Attributes.find(attrName + "-left");
                }

                if (attr != null) return attr.values;
                else return string.Empty;
            }
        }

        /// <summary>
        /// Gives the child this tag's owner document, so its TagDef can be resolved, then appends
        /// it after the existing children.
        /// </summary>
        public void AddChildTag(HtmlTag tag)
        {
            tag.ownerDocument = ownerDocument;

            if (_childNodes == null) _childNodes = new HtmlNodeList();

            _childNodes.Add(tag);
        }

        #region Some tag tests

        /// <summary>
        /// False when no definition can be resolved or when the definition's name is empty.
        /// </summary>
        public bool IsValidTag
        {
            get
            {
                if (this.TagDef == null || string.IsNullOrEmpty(this.TagDef.name)) return false;
                else
                    return true;
            }
        }

        internal bool isParagraph()
        {
            if (IsValidTag && this.TagDef.type == HtmlTagTypeEnum.PARAGRAPH) return true;
            else
                return false;
        }

        /// <summary>
        /// True only for a valid tag whose definition is of BOX type and is named exactly "li".
        /// </summary>
        internal bool isListItem()
        {
            if (IsValidTag &&
                this.TagDef.type == HtmlTagTypeEnum.BOX
                &&
                this.TagDef.name == "li")
                return true;
            else
                return false;
        }

        /// <summary>
        /// The attributes setter never leaves the list null, so the null check only guards direct
        /// assignments to _attributes.
        /// </summary>
        public bool hasAttribute(string attrName)
        {
            if (attributes != null && attributes.ContainsKey(attrName))
                return true;
            else
                return false;
        }
        #endregion
    }
}
