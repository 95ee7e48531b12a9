/*
 * Describes the tokens produced by the HTML parser and finds, for an opening tag token, the token
 * at which it ends. TagPosition records one token's source range, kind and tag definition.
 * TagPositionList.findClosingTagIndex scans forward from an opening tag, tracking which child tags
 * are still open and how deeply same-named tags nest. It asks getCanCloseTagByCurrentTag whether
 * ROW or CELL tags are ended by a later token, and returns an index paired with a CloseTagResult
 * in a ClosingTagPosition.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quaretix.InShop.Modules.HtmlParser.HtmlDoc;

namespace Quaretix.InShop.Modules.HtmlParser.Parser
{
    /// <summary>
    /// Vystup parsovani tagu, nese informaci o tom, kde v source zacina a konci tag a take informace o tom,
    /// jestli jde o open tag, nebo close tag, nebo o remark, nebo o CDATA
    /// </summary>
    [DebuggerDisplay("{ToString()}")]
    class TagPosition
    {
        public int startPos;
        public int endPos;
        public int innerStart;
        public int innerEnd;
        public string tagName;
        /// <summary>
        /// Both flags set marks a tag written as self-closed, such as &lt;br/&gt;; only isClosing
        /// marks an end tag. ToString and findClosingTagIndex read them this way.
        /// </summary>
        public bool isOpening;
        public bool isClosing;
        public HtmlNodeTypeEnum nodeType;
        public HtmlTagTypeEnum tagType;
        public TagDef tagDef;

        /// <summary>
        /// True for PARAGRAPH tags and for definitions marked isSelfClosing. In findClosingTagIndex
        /// such a tag is ended by the next opening tag of the same name, unlike a tag written with
        /// "/&gt;".
        /// </summary>
        internal bool isSelfClosing()
        {
            if (tagType == HtmlTagTypeEnum.PARAGRAPH) return true;
            if (tagDef != null && tagDef.isSelfClosing) return true;
            return false;
        }

        /// <summary>
        /// Shown by the debugger through DebuggerDisplay. A tag with isClosing false shows as
        /// "&lt;name&gt;".
        /// </summary>
        public override string ToString()
        {
            switch (nodeType)
            {
                case HtmlNodeTypeEnum.REMARK:
                    return base.ToString() + " <!-- -->";
                case HtmlNodeTypeEnum.TAG:
                    if (!isClosing)
                        return base.ToString() + " <" + tagName + ">";
                    else if (isOpening)
                        return base.ToString() + " <" + tagName + " />";
                    else return base.ToString() + " </" + tagName + ">";
                case HtmlNodeTypeEnum.TEXT:
                case HtmlNodeTypeEnum.CDATA:
                    return base.ToString() + " TEXT";
                default:
                    return base.ToString() + " ???";
            }
        }

    }

    /// <summary>
    /// index is the token at which the tag ends. It is the tag itself for SINGLE and
    /// AUTO_CLOSED_SINGLE, a later token for NORMAL_CLOSED and AUTO_CLOSED_WITHCHILDREN, or -1.
    /// </summary>
    class ClosingTagPosition
    {
        public int index;
        public CloseTagResult result;
        public ClosingTagPosition(int index, CloseTagResult res)
        {
            this.index = index;
            result = res;
        }
    }

    class TagPositionList:List<TagPosition>
    {

        /// <summary>
        /// Only ROW and CELL tags can be ended here. An opening BOX or PARAGRAPH tag, or a BOX
        /// token that is neither opening nor closing, ends them with AUTO_CLOSED_WITHCHILDREN.
        /// Every other combination gives UNCLOSED.
        /// </summary>
        CloseTagResult getCanCloseTagByCurrentTag(TagPosition openingTag, TagPosition currentTag, HtmlNodeList openedParents, TagPositionList  openedChildren)
        {
            if (currentTag.isOpening)
            {
                switch (openingTag.tagType)
                {
                    case HtmlTagTypeEnum.ROW:
                    case HtmlTagTypeEnum.CELL:

                       if( currentTag.tagType == HtmlTagTypeEnum.BOX)
                        {
                            return CloseTagResult.AUTO_CLOSED_WITHCHILDREN;
                        }
                       if( currentTag.tagType == HtmlTagTypeEnum.PARAGRAPH)
                        {
                            return CloseTagResult.AUTO_CLOSED_WITHCHILDREN;
                        }
                        break;
                }
            }
            if (!currentTag.isOpening && !currentTag.isClosing)
            {
                switch (openingTag.tagType)
                {
                    case HtmlTagTypeEnum.ROW:
                    case HtmlTagTypeEnum.CELL:
                        if (currentTag.tagType == HtmlTagTypeEnum.BOX)
                        {
                            return CloseTagResult.AUTO_CLOSED_WITHCHILDREN;
                        }
                        break;
                }
            }
            if (openingTag.tagName == currentTag.tagName && currentTag.isOpening && openingTag.tagDef.groupedByTags!=null)
            {
            }
            return CloseTagResult.UNCLOSED;
        }

        /// <summary>
        /// Najde index tagu, ktery uzavira otviraci tag.
        /// </summary>
        /// <param name="tagIndex">index zacatku otviraciho tagu. </param>
        public ClosingTagPosition findClosingTagIndex(int tagIndex, int maxTagIndex, HtmlNodeList openedParents)
        {
            // An index of -1 is answered with -1 and AUTO_CLOSED_WITHCHILDREN.
            if (tagIndex == -1) return new ClosingTagPosition(-1, CloseTagResult.AUTO_CLOSED_WITHCHILDREN);
            TagPosition openningTag = this[tagIndex];
            if (openningTag.isOpening && openningTag.isClosing)
            { //samouzavirajici se tag, napr.  <br/> nebo <center />
                return new ClosingTagPosition(tagIndex, CloseTagResult.SINGLE);
            }
             
            else if (openningTag.isOpening)
            {//otviraci tag

                // Tags defined as unpaired end at themselves without any scanning.
                if (openningTag.tagDef != null && openningTag.tagDef.isUnpair) return new ClosingTagPosition(tagIndex, CloseTagResult.SINGLE);

                // Holds tags opened after this one and not yet closed. Each end tag removes the
                // most recent open child of the same name.
                TagPositionList openedChildren = new TagPositionList();  //budu si tady naplnovat vsechny deti, ktere jsou otevrene

                int recursiveDeepest = 0; //hloubka vnoreni rekurzivnich tagu se stejnym jmenem
                // Scans up to maxTagIndex inclusive, skips non-TAG tokens and compares names
                // case-insensitively. With a recursive definition, nested same-named tags raise
                // recursiveDeepest and their end tags lower it. So for <ul><ul></ul></ul> the last
                // </ul> closes the outer tag; without isRecursive the first </ul> would.
                for (int i = tagIndex + 1; i <= maxTagIndex; i++)
                {
                    if (this[i].nodeType != HtmlNodeTypeEnum.TAG) continue;
                    if (this[i].tagName.ToLower() == openningTag.tagName.ToLower())
                    {
                        if (this[i].isClosing)
                        {//uzavirajici tag, napr. </center> nebo </openTag>
                            if (recursiveDeepest == 0)
                                return new ClosingTagPosition(i, CloseTagResult.NORMAL_CLOSED);
                            else  recursiveDeepest--;
                        }
                        else
                        {
                            // For <p>a<p>b the second <p> is returned with
                            // AUTO_CLOSED_WITHCHILDREN, unless an open child belongs to
                            // groupedByTags. openedChildren is checked before the current token is
                            // added to it.
                            if (openningTag.isSelfClosing()) //samouzavirajici se tag, napr. <meta ....> nebo <p...>
                            {
                                bool ok = true;
                                if (openningTag.tagDef.groupedByTags != null)
                                {
                                    //pokud se v otevrenych detech vyskytuje neco, co mne automaticky uzavira,
                                    //tak tento tag, co jsem nasel, nemuze uzavrit tento openTag
                                    if (openedChildren.ContainsSomeTagDef(openningTag.tagDef.groupedByTags))
                                    {
                                        ok = false;
                                    }
                                }

                                if (ok)
                                    return new ClosingTagPosition(i, CloseTagResult.AUTO_CLOSED_WITHCHILDREN); 
                            }
                            if (openningTag.tagDef != null && openningTag.tagDef.isRecursive) recursiveDeepest++;
                        }
                    } 
                    if (this[i].isOpening)
                    {
                        openedChildren.Add(this[i]);
                    }
                    else if (this[i].isClosing)
                    {
                        string closingName = this[i].tagName.ToLower();
                        int openedIndex = openedChildren.FindLastIndex(t => t.tagName.ToLower() == closingName);
                        if (openedIndex != -1) openedChildren.RemoveAt(openedIndex);
                    }
                    // AUTO_CLOSED_SINGLE ends the tag at itself and AUTO_CLOSED_WITHCHILDREN at
                    // the current token. Any other result lets the scan continue.
                    CloseTagResult res = getCanCloseTagByCurrentTag(openningTag, this[i], openedParents, openedChildren); // pokud nalezl neco, co uzavira tag openTag
                    if (res != CloseTagResult.UNCLOSED)
                    {
                        switch (res)
                        {
                            case CloseTagResult.AUTO_CLOSED_SINGLE:
                                return new ClosingTagPosition(tagIndex, res);
                            case CloseTagResult.AUTO_CLOSED_WITHCHILDREN:
                                return new ClosingTagPosition(i, res);
                        }
                    }
                }
            }
            else  throw new  System.Exception("Assert: hledani konce koncoveho tagu, tohle by nemelo nikdy nastat!");

            // If no end is found in range, definitions allowing both forms end at the tag itself
            // with AUTO_CLOSED_SINGLE. Anything else is UNCLOSED with index -1.
            if (openningTag.tagDef != null && openningTag.tagDef.isUnpairAndPair)
                return new ClosingTagPosition(tagIndex, CloseTagResult.AUTO_CLOSED_SINGLE);
            else
                return new ClosingTagPosition(-1, CloseTagResult.UNCLOSED);
        }


        /// <summary>
        /// Zjisti, jestli seznam obsahuje tag s nekterou z definic tagDefs
        /// </summary>
        /// <param name="tagDefs"></param>
        /// <returns></returns>
        private bool ContainsSomeTagDef(List<TagDef> tagDefs)
        {
            // Compares TagDef entries through List.IndexOf, so matching uses the TagDef objects'
            // default equality.
            foreach (TagPosition item in this)
            {
                if (tagDefs.IndexOf(item.tagDef) != -1) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first index whose tagName equals name exactly, case-sensitively unlike
        /// findClosingTagIndex, or -1.
        /// </summary>
        internal int findTagByName(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].tagName == name) return i;
            }
            return -1;
        }
    }
}
