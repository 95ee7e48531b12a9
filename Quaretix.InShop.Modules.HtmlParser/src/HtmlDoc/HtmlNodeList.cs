/*
 * Holds an ordered list of sibling nodes and copies it in three ways, each producing a new list
 * whose nodes point to the given parent and, for tags, to the target document. Clone can drop tags
 * that are invalid in XHTML while lifting their children into the parent. CloneSimple drops nodes
 * for which the simplified factory returns nothing. CopyFirst copies only until a shared
 * CopyFirstContext runs out of sentences, words or characters, then adds an optional trailing
 * marker. Each copied tag gets a position per tag name from a TagCounters instance that is local
 * to each copy call.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    /// <summary>
    /// Shared, mutable state for one truncated copy run, passed through every CopyFirst call in the
    /// tree. Each remaining budget starts at int.MaxValue, meaning unlimited, and is replaced only
    /// by a positive option value; HtmlText.CopyFirst skips any budget still at int.MaxValue.
    /// </summary>
    class CopyFirstContext
    {
        private CopyFirstOptions _options = null;
        public CopyFirstOptions Options { get { return _options; } }
        public int RemainsChars = int.MaxValue;
        public int RemainsWords = int.MaxValue;
        public int RemainsSentences = int.MaxValue;
        public bool Shortened = false;
        public bool EtcAdded = false;
        /// <summary>
        /// Track a sentence that continues across text nodes: whether the last text ended its
        /// sentence, and how long the open sentence is so far.
        /// </summary>
        public bool LastSentenceEnded = true;
        public int LastSentenceLen = 0;
        public CopyFirstContext(CopyFirstOptions options)
        {
            _options = options;
            if (options.MaxWords > 0) RemainsWords = options.MaxWords;
            if (options.MaxSentences > 0) RemainsSentences = options.MaxSentences;
            if (options.MaxChars > 0) RemainsChars = options.MaxChars;
        }
    }

    public class HtmlNodeList:  List<HtmlNode>
    {
        /// <summary>
        /// When asXhtmlStrict is set, a tag rejected by XhtmlTag.isInvalidTag is left out. If its
        /// children are allowed, they are re-parented to parentNode, numbered with the same
        /// counters and appended in its place, flattened recursively. Other tags get indexInParent
        /// from the counter for their lowercased name.
        /// </summary>
        public HtmlNodeList Clone(bool asXhtmlStrict, HtmlDocument targetDoc, HtmlNode parentNode)
        {
            HtmlNodeList clonedList = new HtmlNodeList();
            TagCounters counters = new TagCounters();
            foreach (HtmlNode node in this)
            {
                bool addNode = true;
                HtmlNode newNode = node.Clone(asXhtmlStrict, targetDoc, parentNode);
                if (newNode is HtmlTag)
                {
                    HtmlTag newTag = newNode as HtmlTag;
                    newTag.ownerDocument = targetDoc;
                    if (asXhtmlStrict)
                    {
                        addNode = !XhtmlTag.isInvalidTag(newTag);
                        if (addNode)
                        {
                            counters.IncTag(newTag.name);
                            newTag.indexInParent = counters[newTag.name.ToLower()];
                        }
                        else
                        {
                            if (XhtmlTag.ChildrenOfTagAreAllowed(newTag))
                            {
                                // Must run before addMovedNodes, because it sets the parents and
                                // indexes of the same nodes that addMovedNodes then appends; both
                                // use the same invalid-tag test.
                                newTag.ChildNodes.ChangeParentOfNodes(asXhtmlStrict, parentNode, counters);
                                addMovedNodes(newTag.ChildNodes, clonedList);
                            }
                        }
                    }
                }
                if (addNode)
                {
                    newNode.parent = parentNode;
                    clonedList.Add(newNode);
                }
            }
            return clonedList;
        }
        /// <summary>
        /// Nodes whose CloneSimple returns null, such as remarks, are skipped. Every remaining tag
        /// is kept, but only tags that report IsValidTag get a counter index.
        /// </summary>
        public HtmlNodeList CloneSimple(HtmlDocument targetDoc, HtmlNode parentNode, SimpleHtmlOptions simpleOptions)
        {
            HtmlNodeList clonedList = new HtmlNodeList();
            TagCounters counters = new TagCounters();
            foreach (HtmlNode node in this)
            {
                bool addNode = true;
                HtmlNode newNode = node.CloneSimple(targetDoc, parentNode, simpleOptions);
                if (newNode != null && newNode is HtmlTag)
                {
                    HtmlTag newTag = newNode as HtmlTag;
                    newTag.ownerDocument = targetDoc;
                    addNode = true;
                    if (addNode && newTag.IsValidTag)
                    {
                        counters.IncTag(newTag.name);
                        newTag.indexInParent = counters[newTag.name.ToLower()];
                    }
                }
                if (addNode && newNode != null)
                {
                    newNode.parent = parentNode;
                    clonedList.Add(newNode);
                }
            }
            return clonedList;
        }

        /// <summary>
        /// Copies the children in order, each one consuming from context, and stops after the first
        /// child that leaves any budget at zero or below. That child's copy is kept even if it used
        /// up the budget, since the check comes after it.
        /// </summary>
        internal HtmlNodeList CopyFirst(HtmlDocument targetDoc, HtmlNode parentNode, CopyFirstContext context)
        {
            HtmlNodeList clonedList = new HtmlNodeList();
            TagCounters counters = new TagCounters();
            for (int i=0; i<this.Count; i++)
            {
                HtmlNode node = base[i];
                bool addNode = true;
                HtmlNode newNode = node.CopyFirst(targetDoc, parentNode, context);
                bool finish;
                if (newNode != null)
                {
                    if (newNode is HtmlTag)
                    {
                        HtmlTag newTag = newNode as HtmlTag;
                        newTag.ownerDocument = targetDoc;
                    }
                    if (addNode)
                    {
                        newNode.parent = parentNode;
                        clonedList.Add(newNode);
                    }
                }
                finish = checkCopyFinished(parentNode, context, clonedList);
                if (finish)
                {
                    //Скопированы нужные первые слова или предложения или символы
                    if(!context.Shortened && i< this.Count - 1) context.Shortened = true;
                    break;
                }
            }
            // When the children run out with an unfinished sentence and nothing was cut, closing a
            // paragraph, or a list item when ListItemAsSentence is set, ends that sentence and
            // uses up one sentence of the budget.
            if (!context.Shortened && !context.LastSentenceEnded && parentNode is HtmlTag)
            {
                HtmlTag tag = parentNode as HtmlTag;
                if ( tag.isParagraph())
                {
                    context.LastSentenceEnded = true;
                    context.RemainsSentences--;
                }
                else if (context.Options.ListItemAsSentence && tag.isListItem())
                {
                    context.LastSentenceEnded = true;
                    context.RemainsSentences--;
                }
            }
            // Covers the case where Shortened became true only after checkCopyFinished ran, since
            // that check calls appendEtcIfNeeded before the flag is set above; EtcAdded keeps the
            // marker from being added twice.
            appendEtcIfNeeded(parentNode, context, clonedList);
            return clonedList;
        }

        /// <summary>
        /// Returns true once any budget reaches zero or below, and also tries to add the trailing
        /// marker at that point.
        /// </summary>
        private static bool checkCopyFinished(HtmlNode parentNode, CopyFirstContext context, HtmlNodeList newList)
        {
            bool retVal = false;
            if (context.RemainsSentences <= 0 || context.RemainsWords <= 0 || context.RemainsChars <= 0)
            {
                appendEtcIfNeeded(parentNode, context, newList);
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Adds the Etc marker once per run, only when the copy was shortened, Etc is set and the
        /// parent is not an a tag. If the parser recognises Etc as HTML it goes in as raw markup,
        /// otherwise as a text node; when EtcLink is set, it is wrapped in a new a element that
        /// points there. A single space node is placed before it.
        /// </summary>
        private static void appendEtcIfNeeded(HtmlNode parentNode, CopyFirstContext context, HtmlNodeList newList)
        {
            if (context.Shortened && !string.IsNullOrEmpty(context.Options.Etc) && !context.EtcAdded)
            {
                bool addEtc = true;
                if (parentNode != null && parentNode is HtmlTag)
                {
                    HtmlTag tag = parentNode as HtmlTag;
                    if (tag.name == "a") addEtc = false;
                }
                if (addEtc)
                {
                    HtmlNode etcNode;
                    if (!HtmlParser.Parser.HtmlParser.IsHtml(context.Options.Etc))
                    {
                        etcNode = new HtmlText(context.Options.Etc);
                    }
                    else
                    {
                        etcNode = new HtmlNode();
                        etcNode.outerHtml = context.Options.Etc;
                    }
                    if (!string.IsNullOrEmpty(context.Options.EtcLink))
                    {
                        HtmlTag linkTag = new HtmlTag("a", HtmlTagTypeEnum.INLINE);
                        if (parentNode is HtmlTag) linkTag.ownerDocument = (parentNode as HtmlTag).ownerDocument;
                        linkTag.closing = ClosingEnum.NORMAL_CLOSED;
                        linkTag.setAttribute("href", context.Options.EtcLink);
                        linkTag.ChildNodes.Add(etcNode);
                        etcNode = linkTag;
                    }
                    newList.Add(new HtmlWhitespace(" "));
                    newList.Add(etcNode);
                    context.EtcAdded = true;
                }
            }
        }

        /// <summary>
        /// Recursively sets newParentNode as the parent of valid nodes, numbering tags with the
        /// shared counters. Rejected tags keep their old parent, and if their children are allowed,
        /// those children are handled the same way.
        /// </summary>
        private void ChangeParentOfNodes(bool asXhtmlStrict, HtmlNode newParentNode, TagCounters counters)
        {
            foreach (HtmlNode node in this)
            {
                bool addNode = true;
                if (node is HtmlTag)
                {
                    HtmlTag tag = node as HtmlTag;
                    addNode = !asXhtmlStrict || !XhtmlTag.isInvalidTag(tag);
                    if (addNode)
                    {
                        counters.IncTag(tag.name);
                        tag.indexInParent = counters[tag.name.ToLower()];
                    }
                    else
                    {
                        if (XhtmlTag.ChildrenOfTagAreAllowed(tag))
                        {
                            tag.ChildNodes.ChangeParentOfNodes(asXhtmlStrict, newParentNode, counters);
                        }
                    }
                }
                if (addNode)
                {
                    node.parent = newParentNode;
                }
            }

        }

        /// <summary>
        /// Appends nodes to target, replacing each invalid tag with its allowed children,
        /// recursively; an invalid tag whose children are not allowed disappears along with its
        /// subtree.
        /// </summary>
        private static void addMovedNodes(HtmlNodeList nodes, HtmlNodeList target)
        {
            foreach (HtmlNode node in nodes)
            {
                HtmlTag tag = node as HtmlTag;
                if (tag == null || !XhtmlTag.isInvalidTag(tag)) target.Add(node);
                else if (XhtmlTag.ChildrenOfTagAreAllowed(tag)) addMovedNodes(tag.ChildNodes, target);
            }
        }

        /// <summary>
        /// Lets each node apply its own invalid-tag removal; the base node does nothing.
        /// </summary>
        internal void RemoveInvalidTags()
        {
            foreach (HtmlNode node in this)
            {
                node.RemoveInvalidTags();
            }
        }
    }

}
