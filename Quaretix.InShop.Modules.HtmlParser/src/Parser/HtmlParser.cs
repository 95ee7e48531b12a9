using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

using Quaretix.InShop.Modules.HtmlParser.HtmlDoc;

namespace Quaretix.InShop.Modules.HtmlParser.Parser
{
	public class HtmlParser
	{
		#region CONSTRUCTOR

		public HtmlParser()
		{
			loadTagDefs();
			loadEntities();
		}
		#endregion

		#region PUBLIC METHODS

		/// <summary>
		/// Every call resets the per-document state (_source, _openedTags, _encoding, _doc), so one
		/// parser instance can be reused, but not from two threads at once.
		/// </summary>
		public HtmlDocument parse(string source, bool CheckSimpleDocument)
		{
			_source = source;
			_openedTags = new HtmlNodeList();
			_encoding = System.Text.Encoding.Unicode;

			// The tag position list must exist before the tree is built, because
			// createTopLevelNodes and createHtmlTree only index into it and never rescan the
			// source.
			_tagPositionList = createTagPositionList();
			HtmlDocument htmlDocument = new HtmlDocument();
            htmlDocument.encoding = _encoding;
			// _doc must be set before any nodes are created, because createHtmlNodeAtPosition
			// assigns it as ownerDocument and registers id attributes on it.
			_doc = htmlDocument;
			htmlDocument.TopLevelNodes = createTopLevelNodes();
			htmlDocument.rootNode = createHtmlTree();
			htmlDocument.TagDefs = _tagDefs;
			if (CheckSimpleDocument)
				htmlDocument.CheckSimpleHtmlDocument();
			return htmlDocument;
		}
        public HtmlDocument parse(string source)
        {
            return parse(source, false);
        }
		public HtmlDocument parse(byte[] source)
		{
			byte[] tempArray;

			// convertovani do unicode, at se da zjistit encoding zdroje
			tempArray = System.Text.Encoding.Convert(System.Text.Encoding.ASCII, System.Text.Encoding.Unicode, source);
			_source = System.Text.Encoding.Unicode.GetString(tempArray);
			_openedTags = new HtmlNodeList();
			// Cleared so that getEncoding builds positions from this ASCII text; parse(string)
			// rebuilds them from the re-decoded text afterwards.
			_tagPositionList = null;
			// Throws if the declared charset name is not known to Encoding.GetEncoding.
			_encoding = getEncoding();
			// aktualni kodova stranka
			tempArray = System.Text.Encoding.Convert(_encoding, System.Text.Encoding.Unicode, source);
			_source = System.Text.Encoding.Unicode.GetString(tempArray);

			return parse(_source);
		}
        /// <summary>
        /// provede konverzi textu ve formatu html na xhtml s nastavenimi z XhtmlOptions
        /// </summary>
        /// <param name="source">text ve formatu html</param>
        /// <returns>vraci retezec obsahujici text ve formatu xhtml</returns>
        public string HtmlToXhtml(string source, bool CheckSimpleHtmlDocument)
        {
            return HtmlToXhtml(source, null, CheckSimpleHtmlDocument);
        }
        /// <summary>
        /// provede konverzi textu ve formatu html na xhtml s nastavenimi z XhtmlOptions
        /// </summary>
        /// <param name="source">text ve formatu html</param>
        /// <param name="options">nastaveni konverze</param>
        /// <returns>vraci retezec obsahujici text ve formatu xhtml</returns>
        public string HtmlToXhtml(string source, XhtmlOptions options, bool CheckSimpleHtmlDocument)
        {
            return HtmlToXhtml(source, options, CheckSimpleHtmlDocument, false);
        }
        public string HtmlToXhtml(string source, XhtmlOptions options, bool CheckSimpleHtmlDocument, bool onlyBody)
        {
            // nastavim, aby se pouzil preserve white space, coz je potreba z
            // duvodu konverze, bile znaky ze zdrojoveho dokumentu se tak neodstranuji
            this.PreserveWhiteSpace = true;

            HtmlDocument htmlDocument = parse(source, CheckSimpleHtmlDocument);
            // Read before _source is cleared, because getOuterHtml needs to know whether the root
            // tag came from the source or was synthesised as body.
            bool rootNodeWasInSource = htmlDocument.rootNode.wasInSource;
            _source = string.Empty; // uvolnime pamet

            if (options != null)
                htmlDocument.XhtmlOptions = options;
            else
            {
                if (htmlDocument.XhtmlOptions == null)
                    htmlDocument.XhtmlOptions = new HtmlDoc.XhtmlOptions();
            }

            // In simple-syntax documents only the formatted body text is returned; without a body
            // tag the result is the empty string set above.
            if (htmlDocument.IsSimpleHtml)
            { // jedna se o zjednodusenou formatovaci syntaxi, kterou budeme zpracovavat uplne vyjmenovanou
                // syntaxi HTML jakoby maskovanou. Lec jednotlive prekladane elementy nebudou propsany do
                // vystupniho dokumentu
                HtmlTag bodyTag = htmlDocument.GetBodyTag();
                if (bodyTag != null)
                {
                    _source = bodyTag.GetFormatedText();
                }
            }
            else
            { // jedna se o klasicke HTML, bez specialitek formatovaci syntaxe
                // HTML je zpracovano do XHTML obdobne jako formatovaci syntaxe, jednotlive elementy se propisi do 
                // vystupu, takze v prubehu konverze se modifikuje i HTML dokument
                HtmlDocument htmlDoc = htmlDocument.Clone(true);
                if (!onlyBody)
                    this._source = htmlDoc.getOuterHtml(rootNodeWasInSource);
                else
                {
                    HtmlTag bodyTag = htmlDoc.GetBodyTag();
                    if (bodyTag != null)
                        this._source = bodyTag.innerHtml;
                    else
                        this._source = htmlDoc.getOuterHtml(rootNodeWasInSource);
                }
            }
            return _source;
        }
        #endregion

		#region PRIVATE METHODS

		// Metoda projde vsechny znaky zdrojove HTML a najde v nem tagy. V tabulce forTags je zaznamenana pozice
		// kazdoho tagu.
		internal TagPositionList createTagPositionList()
		{
			// returns list of positions of tags

			// v HTML dokumentu jsou pismena pred tagy bila, tzn c se neocekava, ze by za < nebo
			// </ hned navazoval text. Jedna se o to, ze nektere formatery nebo treba pri inicialnim
			// pokusu html nahradit <p> a </p> se osetri text prepis '<' na &lt; a '>' na &gt
			// a potom se pomoci regularnich vyrazu najdou tagy jako je treba </p>

			TagPositionList tagPositionList = new TagPositionList();

			int i = -1;
			if (!string.IsNullOrEmpty(_source))
				i = _source.IndexOf('<');
			int pos;
			int i_tmp = -1;
			while (i !=-1)
			{
				TagPosition position = null;
					// Comments are matched first, so a "<" starting "<!--" is never read as a tag,
					// and tags inside a comment are not scanned.
					bool isRemark = _source.Length > i + 3 && _source.Substring(i, 4) == "<!--";
				if (isRemark)
				{
					pos = _source.IndexOf("-->", i + 4);
					// i_tmp points at the closing '>' of "-->", e.g. pos 10 gives i_tmp 12, so the
					// next scan starts after it.
					i_tmp = pos + 2;
					if (pos == -1)
					{ // remark till end of source (no comment closing specified)
						// An unclosed comment runs to the last character, and the loop then stops
						// at the break below.
						i_tmp = _source.Length - 1;
					}
					position = createRemarkTag(i, i_tmp, i + 4, i_tmp - 3);
				}
				else
				{
					bool isCData = _source.Length > i + 9 && _source.Substring(i, 9) == "<![CDATA[";
					if (isCData)
					{
						pos = _source.IndexOf("]]>", i + 9);
						i_tmp = pos + 2;
						if (pos == -1)
						{ // cdata till end of source (no closing specified)
							i_tmp = _source.Length - 1;
						}
						position = createCDataTag(i, i_tmp, i + 9, i_tmp - 3);
					}
					else
                    {
                        bool isScript = _source.Length > i + 7 && _source.Substring(i, 7) == "<script";
                        if (isScript)
                        {
                            int tagEnd = _source.IndexOf('>', i);
                            if (tagEnd != -1)
                            {
                                // script tag nalezen
                                // najdi konec jiny tag tedy script
                                pos = _source.IndexOf("</script>", tagEnd + 1);
                                // vytvor tag pozici z oteviraci znacky, vzdy zde bude bude dalsi objekt jako prosty text
                                position = createTag(i, tagEnd);
                                // nastav koncovou pozici na pred uzaviraci script tag
                                if (pos == -1)
                                    i_tmp = _source.Length - 1;
                                else
                                    i_tmp = pos - 1;
                            }
                            else
                            {
                                // A "<script" with no '>' anywhere after it falls through to the
                                // general tag rules below.
                                isScript = false;
                            }
                        }
                        if (!isScript)
                        {
                            // A lone '<' as the final character is text; i_tmp = i makes the loop
                            // break.
                            if (!(_source.Length > i + 1))
                            {
                                // mame konec. Konec se vyuziva v createTokens3, kdyz se tvori HTML text, pokud nemame
                                // konec, tak tam tohle muze dojit.
                                i_tmp = i;
                            }
                            else
                            {
                                char nextChar = _source[i + 1];
                                // "< b" or "<" followed by a character not allowed to start a name
                                // is left as text, e.g. "a < b".
                                if (Functions.isWhiteSpace(nextChar) || Functions.isInvalidFirstCharInTagName(nextChar))
                                {
                                    // za < nesmi okamzite nasledovat bily znak, jinak to je proste text
                                    i_tmp = i;
                                }
                                else
                                {
                                    // za < neneni bily znak, minimalni format pro tag je <X>, kde X je nahrazuje neco,
                                    // co tam muze byt
                                    pos = _source.IndexOfAny(new char[] { '<', '>' }, i + 1);
                                    // Another '<' before any '>' means the first '<' did not open
                                    // a tag.
                                    if (pos >= 0 && _source[pos] == '<')
                                    {
                                        // pos >= 0 je kontrola jestli tag nemame konec
                                        // po < dalsi < bez uzavreni navazuje, atak tu nemame tag
                                        i_tmp = pos - 1;
                                    }
                                    else
                                    {
                                        // tag je pos - charakter uzavrene velke zavorky
                                        i_tmp = pos;
                                        if (pos != -1)
                                        {
                                            position = createTag(i, i_tmp);
                                        }
                                        else
                                        { // konec textu bez uzaviraci zavorky, nejedna se o tag
                                            position = null;
                                            // No '>' left in the source, so this is text and
                                            // setting the length ends the loop.
                                            i_tmp = _source.Length;
                                        }
                                    }
                                }
                            }
                        }
                    }
				}
				if (position != null)
				{
					tagPositionList.Add(position);
				}

				// This stops the loop before IndexOf is called with a start index past the end of
				// the string.
				if (i_tmp >= _source.Length - 1) break;
				i = _source.IndexOf('<', i_tmp + 1);
			}
            return tagPositionList;
		}
		internal TagPosition createRemarkTag(int startPos, int endPos, int internalStart, int internalEnd)
		{
			TagPosition position = new TagPosition();
			position.startPos = startPos;
			position.endPos = endPos;
			position.innerStart = internalStart;
			position.innerEnd = internalEnd;
			position.nodeType = HtmlNodeTypeEnum.REMARK;
			// A comment has both flags set so that tree building treats it as self-contained with
			// no children.
			position.isOpening = true; // odpovida strukture pole pro idetifikaci HTML tagu.
			position.isClosing = true;

			return position;
		}
		internal TagPosition createCDataTag(int startPos, int endPos, int internalStart, int internalEnd)
		{
			TagPosition position = new TagPosition();
			position.startPos = startPos;
			position.endPos = endPos;
			position.innerStart = internalStart;
			position.innerEnd = internalEnd;
			position.nodeType = HtmlNodeTypeEnum.CDATA;
			// A CDATA section is flagged the same way as a comment, so it is self-contained.
			position.isOpening = true; // odpovida strukture pole pro idetifikaci HTML tagu.
			position.isClosing = true;

			return position;
		}
		/// <summary>
		/// endPos is the index of the closing '&gt;'. A '/' right after '&lt;' marks a closing tag,
		/// and a '/' right before '&gt;' marks a self-closing tag. For example, "&lt;br/&gt;" gives
		/// the name "br" with both flags set.
		/// </summary>
		internal TagPosition createTag(int startPos, int endPos)
		{
			// possible formats <img .../> <img ... > </img> <img ...><img /> <br>
			// <zobraz>medialibid=-1{param}nejco{/param}{param}desc=Nejcooooo{/param}{param}linkto=...{/param}{charstyleprops}{/charstyleprops}</zobraz>

			// vytvoreni uzlu pro tag

			TagPosition result = new TagPosition();
			result.startPos = startPos;
			result.endPos = endPos;
			result.nodeType = HtmlNodeTypeEnum.TAG;
            result.tagName = string.Empty;
			result.isOpening = true;
			
			// nejdrive zjistim, jestli se jedna o uzaviraci nebo oteviraci tag
			int i = result.startPos + 1;
			char ch = _source[i];
			if (ch == '/')
			{ // jedna se o uzaviraci
				result.isOpening = false;
				result.isClosing = true;
				i++;
			}
			else
			{ // zjistime jeslti nem jde o uzaviraci <img ... />
				if (_source[endPos - 1] == '/')
				{
					result.isOpening = true;
					result.isClosing = true;
				}
			}

			// zjistim jmeno tagu
			while (i < endPos)
			{
				ch = _source[i];
				if (!Functions.isWhiteSpace(ch) && ch != '/')
				{
					result.tagName += ch;
				}
				else
				{
					break;
				}
				i++;
			}

			// Unknown names never fail here; they get an ad hoc UNKNOWN definition.
			result.tagDef = getTagDefByName(result.tagName);
			result.tagType = result.tagDef.type;

			return result;
		}
		/// <summary>
		/// Returns null unless something precedes the html (or else body) tag in the position list,
		/// that is, unless its index is greater than 0.
		/// </summary>
		protected HtmlNodeList createTopLevelNodes()
		{
			HtmlNodeList topLevelNodes = null;
            int htmlTagIndex = _tagPositionList.findTagByName("html");
            if (htmlTagIndex == -1)
                htmlTagIndex = _tagPositionList.findTagByName("body");
            if (htmlTagIndex > 0)
			{
				//uzivatel mel na zacatku cosi pred html nebo body
				topLevelNodes = new HtmlNodeList();
				_openedTags.Clear();
				int lastEndPos = _tagPositionList[htmlTagIndex].startPos - 1;
                int startClosingPos = _tagPositionList[htmlTagIndex].startPos;
                int nextIndex = 0;
                int lastEndPosition = 0;
				topLevelNodes = createNodes(0, lastEndPos, _tagPositionList, htmlTagIndex - 1, startClosingPos, null, HtmlTagTypeEnum.DOCUMENT, ref nextIndex, ref lastEndPosition);
			}
			return topLevelNodes;			
		}
		protected HtmlNode createHtmlTree()
		{
			_openedTags.Clear();

            int nextIndex;
            int lastEndPosition;
			
            int htmlTagIndex = _tagPositionList.findTagByName("html");
            if (htmlTagIndex == -1)
                htmlTagIndex = _tagPositionList.findTagByName("body");
			// An index of -1 (no html or body tag) makes createHtmlNodeTree wrap the whole source
			// in a synthetic body node.
			return createHtmlNodeTree (htmlTagIndex, _tagPositionList.Count - 1, null, out nextIndex, out lastEndPosition);
		}
		
		// definice kodovani
		protected System.Text.Encoding getEncoding ()
		{
			// intialize the tagPositionList object
			if (_tagPositionList == null) _tagPositionList = createTagPositionList();

            int nextChildIndex, lastEndPos, htmlTagIndex;

			// An XML declaration is only honoured when it is the very first tag and carries a
			// non-empty encoding attribute.
			if (_tagPositionList.Count > 0 && _tagPositionList[0].tagName == "?xml")
			{
				HtmlNode firstNode = createHtmlNodeAtPosition (_tagPositionList[0], null);
				if (firstNode is HtmlTag)
				{
					HtmlTag position = (HtmlTag)firstNode;
					string attribValue = position.getAttribute("encoding");
					if (!string.IsNullOrEmpty(attribValue))
					{
						return System.Text.Encoding.GetEncoding(attribValue);
					}
				}
			}

			// nastaveni <head>
			htmlTagIndex = _tagPositionList.findTagByName("head");
                

			if (htmlTagIndex > -1)
			{
				HtmlNode headNode = createHtmlNodeTree(htmlTagIndex, _tagPositionList.Count - 1, null, out nextChildIndex, out lastEndPos);
				if (headNode != null)
				{
					HtmlNodeList metaTags = (headNode as HtmlTag).SelectNodesByName("meta");
					foreach (HtmlNode headTag in metaTags)
					{
						HtmlTag tag = headTag as HtmlTag;
						if (tag.getAttribute("http-equiv").ToLower() == "content-type")
						{
							string content = tag.getAttribute("content").ToLower();
							int position = content.IndexOf("charset=");
							if (position != -1)
							{
								// Takes the text after "charset=" and cuts it at ';', e.g.
								// "text/html; charset=utf-8; x" gives "utf-8". The content is
								// lower-cased first.
								string charset = content.Substring(position + 8, content.Length - position - 8);
								int i = charset.IndexOf(';'); // hledam a odstranim nekdy se tam vyskytujici ";" za specifikaci encodingu
                                if (i != -1)
                                    charset = charset.Substring(0, i);

								if (!string.IsNullOrEmpty(charset))
								{
									return System.Text.Encoding.GetEncoding(charset);
								}
							}
						}
					}
				}
			}

			// UTF-8 is the default when neither the XML declaration nor a meta content-type names
			// a charset.
			return System.Text.Encoding.UTF8;
		}

		// metoda vraci strom tagu obsazeny v _tagPositionList
		internal HtmlNode createHtmlNodeTree(int startingIndex, int lastIndex, TagCounters tagCounters, out int nextIndex, out int lastEndPosition)
		{
			TagPositionList tagPositions = _tagPositionList;
			TagPosition startingTag = null;
			HtmlNode currentNode = null;
            if (_source == null)
                _source = string.Empty;

			// -1 means there is no real root tag, so a body node covering the whole source (or up
			// to the end of lastIndex) is created and marked as not present in the source.
			if (startingIndex == -1)
			{
				startingTag = new TagPosition();
				startingTag.innerStart = 0;
				if (lastIndex > -1)
					startingTag.innerEnd = tagPositions[lastIndex].endPos;
				else
					startingTag.innerEnd = _source.Length - 1;
				startingTag.endPos = -1;
				startingTag.isClosing = false;
				startingTag.isOpening = true;
				startingTag.nodeType = HtmlNodeTypeEnum.TAG;
				startingTag.startPos = -1;
				startingTag.tagDef = _tagDefs.getBody();
				startingTag.tagName = "body";
				currentNode = createHtmlNodeAtPosition(startingTag, tagCounters);
				currentNode.wasInSource = false;
			}
			else
			{
				startingTag = tagPositions[startingIndex];
				currentNode = createHtmlNodeAtPosition(startingTag, tagCounters);
			}
			
            lastEndPosition = startingTag.endPos;
			nextIndex = startingIndex + 1;
			
			int maxChildIndex = lastIndex;
			// _openedTags is passed so the closing search can see which ancestors are still open,
			// for example when deciding auto-closing.
			ClosingTagPosition clstPos = tagPositions.findClosingTagIndex(startingIndex, maxChildIndex, _openedTags);
			int closingIndex = clstPos.index;

			if (currentNode is HtmlTag)
			{
				HtmlTag currentTag = (currentNode as HtmlTag);
				currentTag.closing = (ClosingEnum)clstPos.result;
			}

			if (closingIndex == startingIndex && closingIndex != -1)
			/* if the opening and closing tags are directly after each an other, then we
			   don't create any children, e.g.: <a href="#"></a>*/
			{
				return currentNode;
			}

            int closeTagIndex = closingIndex;
            int closingStart;
			
			if (closingIndex != -1)
			{
				TagPosition closingTag = tagPositions[closingIndex];
				// For auto-closed or unclosed results the found position belongs to a later
				// element, so this node ends just before that element and does not swallow it.
				if (clstPos.result == CloseTagResult.AUTO_CLOSED_WITHCHILDREN || clstPos.result == CloseTagResult.UNCLOSED)
				{
					lastEndPosition = closingTag.startPos - 1;
				}
				else
				{
					lastEndPosition = closingTag.endPos;
				}

				closingStart = closingTag.startPos;

				// When the closing position is not this tag's own end tag, nextIndex stays on it
				// so the caller processes that position again; a matching end tag is consumed with
				// +1.
				if (closingIndex != startingIndex &&
					(
						tagPositions[closingIndex].tagName.ToLower() != startingTag.tagName.ToLower() ||
						tagPositions[closingIndex].isOpening ||
						clstPos.result == CloseTagResult.AUTO_CLOSED_WITHCHILDREN
					)
				   )
				{
					maxChildIndex = closingIndex - 1;
					nextIndex = closingIndex;
				}
				else
				{
					maxChildIndex = closingIndex - 1;
					nextIndex = closingIndex + 1;
				}
			}
			else
			{
				maxChildIndex = lastIndex;
				nextIndex = lastIndex + 1;

				if (lastIndex + 1 < tagPositions.Count)
				{
					lastEndPosition = tagPositions[lastIndex + 1].startPos - 1;
					closingStart = tagPositions[lastIndex + 1].startPos;
				}
				else
				{
                    if (lastIndex > -1)
						lastEndPosition = tagPositions[lastIndex].endPos;
                    else
                        lastEndPosition = 0;

					// Without a closing tag the node extends to the end of the source, so trailing
					// text becomes its last child.
					if (lastEndPosition < _source.Length - 1) lastEndPosition = _source.Length - 1;
					closingStart = lastEndPosition + 1;
				}
			}

			if (currentNode == null)
			{
				return null;
			}
			
			if (currentNode is HtmlTag)
			{
				HtmlTag currentTag = currentNode as HtmlTag;
				// obsazeny html tag, je potreba zkontrolovat jestli muzem parsovat samo dal
				// pokud je tag tagem neparovym, tak za nim uz nemuzou pridat zadne dalsi deti,
				// tak u nej prestaneme zpracovavat pripadny zbytek a vratime ho
                if (currentTag.isUnpair())
                    return currentTag;
				
				// Added to the stack before recursing and removed in finally, so the stack always
				// mirrors the current nesting depth, even on exceptions.
				_openedTags.Add(currentTag);
				
				// at to je cely hierarchicke, uloz si prehled ktere tagy jsou jsou otevrene
                try
                {
                    if (startingTag.isOpening && !startingTag.isClosing && tagPositions.Count > 0)
                    {
                        int beModified = -1;
                        beModified = startingTag.endPos;
                        HtmlNodeList children = createNodes(startingIndex + 1, lastEndPosition, tagPositions, maxChildIndex, closingStart, currentTag, currentTag.TagDef.type, ref closeTagIndex, ref beModified);
                        currentTag.ChildNodes.AddRange(children);
                    }
                }
                finally
                {
                    // otevreny tag se odebere vzdy, i kdyz vytvareni potomku selze
                    _openedTags.RemoveAt(_openedTags.Count - 1);
                }
			}
			return currentNode;
		}

		/// <summary>
		/// Builds the children between positions startingIndex and maxChildIndex. lastEndPos tracks
		/// the end of the last emitted node, so the gaps between tags become text nodes.
		/// </summary>
		internal HtmlNodeList createNodes(int startingIndex, int lastEndPosition, TagPositionList positions, int maxChildIndex, int startClosingPos, HtmlTag mainTag, HtmlTagTypeEnum mainTagType, ref int nextChildIndex, ref int lastEndPos)
		{
            HtmlNodeList children = new HtmlNodeList();
            TagCounters tagCounters = new TagCounters();
            HtmlTagTypeEnum nextTagType = HtmlTagTypeEnum.PARAGRAPH;
            HtmlTagTypeEnum prevTagType = mainTagType;

            if (startingIndex < positions.Count)
                nextTagType = positions[startingIndex].tagType;

			for ( int i = startingIndex; i <= maxChildIndex; i++ ) 
			{
				TagPosition tagPos = positions[i];
                HtmlNode newNode = null;
                int startPos = tagPos.startPos;

                if (i < positions.Count - 1)
                    nextTagType = positions[i + 1].tagType;

				// Text is only created for a real gap, e.g. lastEndPos 9 and startPos 15 gives
				// text spanning 10..14.
				if (startPos > lastEndPos + 1) 
				{
					// vytvor text
					newNode = createHtmlText(lastEndPos + 1, startPos - 1, mainTagType, prevTagType, nextTagType);
					if (newNode != null) 
					{
						children.Add(newNode);
					}
				}
				
				if (!tagPos.isOpening) 
				{
					// uzaviraci tag
					newNode = createHtmlNodeAtPosition(positions[i], tagCounters);
					// A stray closing tag becomes an UNOPENED node and consumes exactly one
					// position.
					nextChildIndex = i + 1;
                    lastEndPos = positions[i].endPos;
				} 
				else 
				{
					// v tomto momente se zpracovava dany HTML tag, tag si sam v sobe ulozi reference na tagPositions
					// a childTagCounters, takze si sem nepisu specialni promennou
					newNode = createHtmlNodeTree(i, maxChildIndex, tagCounters, out nextChildIndex, out lastEndPos);
				}
				
				if ( newNode != null ) 
				{
					children.Add(newNode);
                    newNode.parent = mainTag;
				}

				// do promenne i se ulozi hodnota indexu tak, jak ji vratila metoda createHtmlNodeTree
				// v promenne nextChildIndex, v cyklu se tak vynechaji tagy, ktere uz byly zpracovany
				i = nextChildIndex - 1;

                prevTagType = tagPos.tagType;
			}

			// zbyvajici text pred uzaviracim tagem
			if (lastEndPos < lastEndPosition) 
			{
                HtmlNode newNode = createHtmlText(lastEndPos + 1, startClosingPos - 1, mainTagType, prevTagType, nextTagType);
				if (newNode != null)
                    children.Add(newNode);
			}

			return children;
		}

        protected static Stream GetEmbeddedFile(string assemblyName, string fileName)
        {
            Assembly this_prog_assembly;
            string[] resources;
            string this_assembly_name;
            Stream outputStream = null;

            try
            {
                this_prog_assembly = Assembly.GetExecutingAssembly();
                resources = this_prog_assembly.GetManifestResourceNames();
                this_assembly_name = this_prog_assembly.GetName().Name;

                outputStream = null;
                foreach (string embeddedResource in resources)
                {
                    // The match is a suffix match on "assemblyName.fileName", so the resource
                    // namespace prefix does not matter; the first match wins.
                    if (embeddedResource.EndsWith(assemblyName + '.' + fileName))
                    {
                        outputStream = this_prog_assembly.GetManifestResourceStream(embeddedResource);
                        if (outputStream != null)
                        {
                            break;
                        }
                    }
                }

                if (outputStream == null)
                    throw (new Exception("Could not locate embedded resource '" + fileName + "' in assembly '" + this_prog_assembly.GetName().Name + "'"));
            }
            catch (Exception x)
            {
                // We need to re-throw the exception with the requested filename.
                throw (new Exception(assemblyName + ": " + x.Message));
            }

            return outputStream;
        }

		#region Loaders

		////////////////////
		//				  //
		//	LOADERS		  //
		//				  //
		////////////////////
		
		/// <summary>
		/// Naplni seznam tagu, ktere se mohou v HTML vyskytnout. Naplneni provede z vlozeneho XML souboru HtmlTags.xml
		/// Tento seznam je NEMENNY
		/// </summary>
        private void loadTagDefs()
		{
            _tagDefs = new TagDefsTable();
            XmlDocument doc = new XmlDocument();

            Stream stream = GetEmbeddedFile("HtmlParser", "HtmlTags.xml");
            doc.Load(stream);

			// PARAGRAPH
			XmlNodeList nodes = doc.SelectNodes("TAGS/paragraph/tag");
            TagDef tagDef;
			foreach (XmlNode node in nodes)
			{
                tagDef = new TagDef();
                tagDef.load(node);
                tagDef.type = HtmlTagTypeEnum.PARAGRAPH;
                _tagDefs.Add(tagDef);
			}

			// BOX
			nodes = doc.SelectNodes("TAGS/boxing/tag");
			foreach (XmlNode node in nodes)
			{
                tagDef = new TagDef();
                tagDef.load(node);
                tagDef.type = HtmlTagTypeEnum.BOX;
                _tagDefs.Add(tagDef);
			}

			// DOCUMENT
			nodes = doc.SelectNodes("TAGS/document/tag");
			foreach (XmlNode node in nodes)
			{
				tagDef = new TagDef();
                tagDef.load(node);
                tagDef.type = HtmlTagTypeEnum.DOCUMENT;
                _tagDefs.Add(tagDef);
			}

			// INLINE
			nodes = doc.SelectNodes("TAGS/inline/tag");
			foreach (XmlNode node in nodes)
			{
				tagDef = new TagDef();
                tagDef.load(node);
                tagDef.type = HtmlTagTypeEnum.INLINE;
                _tagDefs.Add(tagDef);
			}

            // OTHER
            nodes = doc.SelectNodes("TAGS/other/tag");
            foreach (XmlNode node in nodes)
            {
                tagDef = new TagDef();
                tagDef.load(node);
                tagDef.type = HtmlTagTypeEnum.UNKNOWN;
                _tagDefs.Add(tagDef);
            }

            // Runs only after all groups are loaded, so that grouping can refer to tags from any
            // section.
            _tagDefs.resolveGrouping();
        }

		///<summary>Naplni tabulku jmen HTML entit.</summary>
		private void loadEntities()
		{
			// Keys are case-sensitive, so "Aacute" and "aacute" map to different characters;
			// decodeEntity retries in lower case for names not found as written.
			_entities = new Hashtable();
			_entities.Add("amp", '&');
			_entities.Add("gt", '>');
			_entities.Add("lt", '<');
			_entities.Add("copy", '©');
			_entities.Add("quot", '"');
			_entities.Add("nbsp", '\xA0');
			_entities.Add("ndash", '–');
			_entities.Add("mdash", '—');
			_entities.Add("euro", '€');
			_entities.Add("permil", '‰');
			_entities.Add("bull", '•');
			_entities.Add("hellip", '…');

			_entities.Add("oslash", 'ø');
			_entities.Add("Oslash", 'Ø');
			_entities.Add("divide", '÷');
			_entities.Add("trade", '™');
			_entities.Add("times", '×');
			_entities.Add("deg", '°');
			_entities.Add("reg", '®');
			_entities.Add("plusmn", '±');
			_entities.Add("sup2", '²');
			_entities.Add("sect", '§');
			_entities.Add("pound", '£');
			
			_entities.Add("aacute", 'á');
			_entities.Add("Aacute", 'Á');
			_entities.Add("eacute", 'é');
			_entities.Add("Eacute", 'É');
			_entities.Add("ecaron", 'ě');
			_entities.Add("Ecaron", 'Ě');
			_entities.Add("iacute", 'í');
			_entities.Add("Iacute", 'Í');
			_entities.Add("oacute", 'ó');
			_entities.Add("ocirc", 'ô');
			_entities.Add("Oacute", 'Ó');
			_entities.Add("Ocirc", 'Ô');
			_entities.Add("uacute", 'ú');
			_entities.Add("ucirc", 'ů');
			_entities.Add("uuml", 'ü');
			_entities.Add("Uacute", 'Ú');
			_entities.Add("Ucirc", 'Ů');
			_entities.Add("Uuml", 'Ü');
			_entities.Add("yacute", 'ý');
			_entities.Add("Yacute", 'Ý');
			_entities.Add("lcaron", 'ľ');
			_entities.Add("Lcaron", 'Ľ');
			_entities.Add("lacute", 'ĺ');
			_entities.Add("Lacute", 'Ĺ');
			_entities.Add("scaron", 'š');
			_entities.Add("Scaron", 'Š');
			_entities.Add("ccaron", 'č');
			_entities.Add("Ccaron", 'Č');
			_entities.Add("dcaron", 'ď');
			_entities.Add("Dcaron", 'Ď');
			_entities.Add("tcaron", 'ť');
			_entities.Add("Tcaron", 'Ť');
			_entities.Add("zcaron", 'ž');
			_entities.Add("Zcaron", 'Ž');
			_entities.Add("racute", 'ŕ');
			_entities.Add("Racute", 'Ŕ');
			_entities.Add("rcaron", 'ř');
			_entities.Add("Rcaron", 'Ř');
			_entities.Add("ncaron", 'ň');
			_entities.Add("Ncaron", 'Ň');
		}
		#endregion
		#region Creators

		////////////////////
		//				  //
		//	CREATORS	  //
		//				  //
		////////////////////

        protected HtmlNode createHtmlText(int startPos, int endPos, HtmlTagTypeEnum inTag, HtmlTagTypeEnum prevTagType, HtmlTagTypeEnum nextTagType)
        {
            TagPosition position = new TagPosition();
            position.nodeType = HtmlNodeTypeEnum.TEXT;
            position.startPos = startPos;
            position.endPos = endPos;
            position.innerStart = startPos;
            position.innerEnd = endPos;
            return createHtmlNodeAtPosition(position, inTag, prevTagType, nextTagType, null);
        }
        internal HtmlNode createHtmlNodeAtPosition(TagPosition position, TagCounters counters)
        {
            return createHtmlNodeAtPosition(position, null, counters);      
        }
        internal HtmlNode createHtmlNodeAtPosition(TagPosition position, HtmlTagTypeEnum? inTag, TagCounters counters)
        {
            return createHtmlNodeAtPosition(position, inTag, null, null, counters);
        }
        internal HtmlNode createHtmlNodeAtPosition(TagPosition position, HtmlTagTypeEnum? inTag, HtmlTagTypeEnum? prevTag, HtmlTagTypeEnum? nextTag, TagCounters counters)
        {
            HtmlNode result = null;
            switch (position.nodeType)
            {
                case HtmlNodeTypeEnum.TAG:
                    HtmlTag tag = new HtmlTag(position.tagName, position.tagType);
                    tag.TagDef = position.tagDef;
                    tag.ownerDocument = _doc;

                    if (!position.isOpening)
                        tag.closing = ClosingEnum.UNOPENED;
                    else
                    {
                        // counters is null when a single node is rebuilt outside tree building
                        // (for example, the XML declaration in getEncoding), so indexInParent is
                        // then left unset.
                        if (counters != null) // aby pri reprintu, kde counters je null, nehrslo na tenhle null
                            counters.IncTag(position.tagName);

                        tag.parseAttributes(_source, position);
                        // dekoduji entity v hodnotach atributu, probehne to v metode decodeEntitiesInAttributes
                        decodeEntitiesInAttributes(tag.attributes);

                        if(counters != null)
                            tag.indexInParent = counters[position.tagName.ToLower()];
                        string tagId = tag.getAttribute("id");
                        if (!string.IsNullOrEmpty(tagId))
                        {
                            // Every opening tag with a non-empty id is registered on the document
                            // being built.
                            if (_doc != null) _doc.AddId(tagId, tag);
                        }
                     }
                    result = tag;
                    break;
                case HtmlNodeTypeEnum.REMARK:
                    int len = position.innerEnd - position.innerStart + 1;
                    HtmlRemark remark = new HtmlRemark(_source.Substring(position.innerStart, len));
                    result = remark;
                    break;
                case HtmlNodeTypeEnum.CDATA:
                    len = position.innerEnd - position.innerStart + 1;
                    string cdata = _source.Substring(position.innerStart, len);
                    HtmlText cdatatext = new HtmlText(cdata);
                    result = cdatatext;
                    break;
                case HtmlNodeTypeEnum.TEXT:
                    len = position.innerEnd - position.innerStart + 1;
                    string textValue = _source.Substring(position.innerStart, len);
                    string whitesp = textValue;

                    // Whitespace is trimmed by context (the surrounding and neighbouring tag
                    // types) unless PreserveWhiteSpace is set.
                    if(!_preserveWhiteSpace)
                        textValue = Functions.clearWhiteSpace(textValue, inTag, prevTag, nextTag);

                    if (!string.IsNullOrEmpty(textValue))
                    {
                        textValue = decodeText(textValue);
                        HtmlText text = new HtmlText(textValue);
                        result = text;
                    }
                    else
                    {
                        // Whitespace-only text is kept as a separate whitespace node only when
                        // preserving; otherwise it yields null and is dropped by the callers.
                        if (_preserveWhiteSpace)
                        {
                            whitesp = decodeText(whitesp);
                            HtmlWhitespace htmlWhiteSp = new HtmlWhitespace(whitesp);
                            result = htmlWhiteSp;
                        }
                    }
                    break;

           }
            return result;
        }

		#endregion
		#region Getters
		private TagDef getTagDefByName(string tagName)
		{
			if (_tagDefs.ContainsKey(tagName.ToLower()))
				return _tagDefs[tagName.ToLower()];
			else
			{
				TagDef result = new TagDef();
				result.name = tagName.ToLower();
				result.type = HtmlTagTypeEnum.UNKNOWN;
				return result;
			}
		}
		#endregion
		#region Decoders

		////////////////////
		//				  //
		//	DECODERS 	  //
		//				  //
		////////////////////

		// DEKODOVANI ENTIT
		private void decodeEntitiesInAttributes(AttributeList attributeList)
		{
			// dekoduju entity v atributech
            foreach (HtmlDoc.Attribute attribute in attributeList.Values)
			{
				attribute.value = decodeEntities(attribute.value);
			}
		}
		private string decodeText(string value)
		{
			string result = decodeEntities(value);

            return result;
		}

		private string decodeTextByEncoding(string value)
		{
			// Unicode input, null and empty strings are returned unchanged.
			if (_encoding == System.Text.Encoding.Unicode || string.IsNullOrEmpty(value))
			{
				return value;
			}
			string result = value;
			byte[] sourceArray = _encoding.GetBytes(result);
            
            byte[] tempArray = System.Text.Encoding.Convert(
				_encoding, 
				System.Text.Encoding.Unicode, 
				sourceArray);
			result = System.Text.Encoding.Unicode.GetString(tempArray);

			return result;
		}

		/// <summary>
		/// Entities are decoded in one pass with a small state machine: "a&amp;amp;b" gives
		/// "a&amp;b", an unknown "&amp;foo;" is copied back as "&amp;foo;", and "&amp;x y" is
		/// copied back unchanged.
		/// </summary>
		private string decodeEntities(string value)
		{
			if (string.IsNullOrEmpty(value))
				return value;
			int offset = value.IndexOf('&');
			if (offset == -1)
				return value;
			bool found = false;
			string entity = string.Empty; // result
			int entityLen = 0;
			string res = string.Empty;
			for ( int i = 0; i < value.Length; i++ ) 
			{
				char c = value[i];
				if (c == '&') 
				{
					if (found == false) 
					{
						found = true;
						entity = string.Empty;
						entityLen = 0;
						continue;
					}
					else
					{
						res = res + "&" + entity;
						entity = string.Empty;
						entityLen = 0;
						continue;
					}
				} 
				else 
				{
					if (found == true) 
					{
						if (c != ';') 
						{
							entity += c.ToString();
							entityLen++;
							// A candidate longer than 10 characters, or one containing whitespace,
							// '=', '-', '<' or '>', is not treated as an entity and is emitted
							// literally. This keeps query strings like "a=1&b=2" intact.
							if (entityLen > 10 || Functions.isWhiteSpace(c) || c == '=' || c == '-' || c == '<' || c == '>')
							{
								res = res + "&" + entity;
								found = false;
								entity = string.Empty;
								entityLen = 0;			
							}
							continue;
						} 
						else 
						{
							string decoded = decodeEntity(entity);
							if (decoded != null)
							{
								res += decoded;
							}
							else
							{
                                res = res + "&" + entity + ";";
							}
							found = false;
						}
					} 
					else 
					{
						res += c;
					}
				}
			}
            // An '&' sequence still open at the end of the string is written back without a ';'.
            if (found && !string.IsNullOrEmpty(entity))
                res = res + "&" + entity;
			return res;
		}
		private string decodeEntity(string entity)
		{
			string chr = null;
            // The exact case is tried first, then lower case, so "&AMP;" decodes to '&' while
            // "&Scaron;" keeps its capital form.
            if (_entities.ContainsKey(entity))
            {
                return ((char)_entities[entity]).ToString();
            }
            else if (_entities.ContainsKey(entity.ToLower()))
            {
                return ((char)_entities[entity.ToLower()]).ToString();
            }
			else if (isNumericEntity(entity, out chr))
            {
                return chr;
	        }
			else
			{
				// null tells the caller that the entity is unknown, so it is kept literally.
				return null;
			}
		}
		
		private bool isNumericEntity(string entity, out string res)
		{
			// Only decimal forms such as "#169" are recognised; hex "#xA9" fails TryParse and is
			// kept literally.
			if (entity.StartsWith("#"))
			{
				string num = entity.Substring(1);
				int ch = 0;
				bool result = int.TryParse(num, out ch);
				if (result && ch > 0 && ch <= 0x10FFFF && (ch < 0xD800 || ch > 0xDFFF))
				{
					// Surrogate code points and values out of range are kept literally; a character
					// outside the basic plane gives both of its UTF-16 units.
					res = char.ConvertFromUtf32(ch);
					return true;
				}
			}
            res = null;
			return false;
		}
		#endregion
        internal static bool IsHtml(string text)
        {
            // This is true when any tag-like "<word>" or "<word " appears, e.g. "<b>" or "<a
            // href", but not for "a < b".
            string v = "<\\w+>|<\\w+ ";
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(v);
            bool match = reg.IsMatch(text);
            return match;
        }
		#endregion

		#region PROPERTIES
		private string _source;
		private TagPositionList _tagPositionList;
		private HtmlNodeList _openedTags;
		private TagDefsTable _tagDefs;
		private Hashtable _boxingTags;
		private Hashtable _paragraphTags;
		private Hashtable _inlineTags;

		// HTML entity
		private Hashtable _entities;

        /// <summary>
        /// Overwritten on every parse: Unicode for string input, or the detected encoding for byte
        /// input.
        /// </summary>
        private Encoding _encoding = Encoding.Unicode;
        public bool PreserveWhiteSpace
        {
            get { return _preserveWhiteSpace; }
            set { _preserveWhiteSpace = value; }
        }
        private bool _preserveWhiteSpace = false;

		private HtmlDocument _doc;

		#endregion
	}
}
