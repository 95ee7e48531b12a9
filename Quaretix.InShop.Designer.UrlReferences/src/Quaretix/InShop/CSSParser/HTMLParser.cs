/*
 * Reads HTML text one chunk at a time. Each ParseNext call looks at the character at _Position,
 * hands off to the comment, close tag, open tag or text reader, and that reader moves _Position
 * past the chunk it returns. An open script or style tag sets _RawTextUntil, so the next call
 * returns everything up to the matching closing tag as a single text chunk. SetChunkHashMode,
 * SetDecodeEntitiesMode and bKeepRawHTML are read as each chunk is built, so set them before
 * parsing. ChangeToEntities does not use the parse state; it escapes text for writing in the
 * parser's encoding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace Quaretix.InShop.CSSParser
{
    /// <summary>
    /// Proudovy parser HTML: ParseNext vraci postupne casti stranky (tagy, texty, komentare) bez stavby stromu.
    /// Obsah elementu script a style se vraci jako jeden text, bez hledani tagu v nem.
    /// </summary>
    public class HTMLParser
    {
        private readonly string _Html;
        private readonly Encoding _Encoding;
        /// <summary>
        /// Index of the next unread character. Every parse method leaves it at the end of the chunk
        /// it returned, so chunks never overlap.
        /// </summary>
        private int _Position = 0;
        private bool _HashMode = true;
        private bool _DecodeEntities = false;
        /// <summary>
        /// Name of the script or style tag whose raw content comes next. ParseNext clears it on its
        /// next call.
        /// </summary>
        private string _RawTextUntil = null;

        /// <summary>
        /// soubor, ze ktereho HTML pochazi (relativni odkazy stranky se vztahuji k jeho adresari)
        /// </summary>
        public string Filename = string.Empty;

        /// <summary>
        /// tagy a komentare si nechavaji sve puvodni HTML v HTMLChunk.oHTML
        /// </summary>
        public bool bKeepRawHTML = false;

        public HTMLParser(string html)
            : this(html, Encoding.UTF8)
        {
        }

        /// <summary>
        /// Parser nad textem stranky; encoding je kodovani, ve kterem se stranka ulozi (ChangeToEntities
        /// nahradi znaky, ktere v nem nejdou zapsat).
        /// </summary>
        public HTMLParser(string html, Encoding encoding)
        {
            // A null page is treated as empty, so the first ParseNext returns null.
            _Html = html ?? string.Empty;
            _Encoding = encoding ?? Encoding.UTF8;
        }

        public Encoding Encoding
        {
            get { return _Encoding; }
        }

        /// <summary>
        /// true: parametry tagu jsou i v HTMLChunk.oParams (jmeno -> hodnota); false: jen v poli sParams/sValues.
        /// </summary>
        public void SetChunkHashMode(bool hashMode)
        {
            _HashMode = hashMode;
        }

        /// <summary>
        /// true: entity (&amp;amp;, &amp;#225; ...) v textech a hodnotach parametru se prevedou na znaky.
        /// </summary>
        public void SetDecodeEntitiesMode(bool decodeEntities)
        {
            _DecodeEntities = decodeEntities;
        }

        /// <summary>
        /// Dalsi cast HTML, na konci null.
        /// </summary>
        public HTMLChunk ParseNext()
        {
            if (_Position >= _Html.Length)
                return null;

            // Raw content ends at the first "</" plus the tag name, matched without regard to
            // case, or at the end of the page. This text is never entity-decoded. When the content
            // is empty, as in "<script></script>", no text chunk is returned, and the same call
            // goes on to read the close tag.
            if (_RawTextUntil != null)
            {
                string tag = _RawTextUntil;
                _RawTextUntil = null;
                int end = _Html.IndexOf("</" + tag, _Position, StringComparison.OrdinalIgnoreCase);
                if (end < 0)
                    end = _Html.Length;
                if (end > _Position)
                {
                    HTMLChunk raw = new HTMLChunk();
                    raw.oType = HTMLChunkType.text;
                    raw.oHTML = _Html.Substring(_Position, end - _Position);
                    _Position = end;
                    return raw;
                }
            }

            // A '<' begins a tag or comment only if '!', '?', a letter, or '/' plus a letter
            // follows it. Anything else, such as "< 5" or a '<' at the very end, is read as text.
            if (_Html[_Position] == '<' && _Position + 1 < _Html.Length)
            {
                char next = _Html[_Position + 1];
                if (next == '!' || next == '?')
                    return parseComment();
                if (next == '/' && _Position + 2 < _Html.Length && char.IsLetter(_Html[_Position + 2]))
                    return parseCloseTag();
                if (char.IsLetter(next))
                    return parseOpenTag();
            }
            return parseText();
        }

        /// <summary>
        /// Text zapsany entitami: &amp;, &lt; a &gt; vzdy; znaky mimo ASCII, je-li changeAllNonASCII, nebo
        /// nejdou-li zapsat v kodovani parseru, jako &amp;#cislo;.
        /// </summary>
        public string ChangeToEntities(string line, bool changeAllNonASCII)
        {
            if (string.IsNullOrEmpty(line))
                return line;

            StringBuilder sb = new StringBuilder(line.Length);
            // A strict copy of the encoding throws instead of writing a substitute character.
            // canEncode uses that exception to find characters the page cannot hold.
            Encoding strict = Encoding.GetEncoding(_Encoding.CodePage, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                switch (c)
                {
                    case '&': sb.Append("&amp;"); break;
                    case '<': sb.Append("&lt;"); break;
                    case '>': sb.Append("&gt;"); break;
                    default:
                        // ASCII characters other than the three escaped above are copied
                        // unchanged. For other characters, unless all non-ASCII text is to be
                        // escaped, canEncode tries to write the character first; for example, 'é'
                        // stays as it is under UTF-8 but becomes "&#233;" under ASCII.
                        if (c <= 127)
                            sb.Append(c);
                        else if (changeAllNonASCII || !canEncode(strict, line, ref i, sb))
                        {
                            // A surrogate pair is written as one code point, so U+1F600 becomes
                            // "&#128512;" rather than two half references. The ++i skips the low
                            // surrogate.
                            if (i + 1 < line.Length && char.IsSurrogatePair(c, line[i + 1]))
                                sb.Append("&#").Append(char.ConvertToUtf32(c, line[++i])).Append(';');
                            else
                                sb.Append("&#").Append((int)c).Append(';');
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Zapise znak (i dvojici nahradnich znaku), lze-li ho zakodovat; jinak nezapise nic a vrati false.
        /// </summary>
        private static bool canEncode(Encoding strict, string line, ref int i, StringBuilder sb)
        {
            // A high surrogate with a following character is tested and copied together with it.
            // Adding length - 1 to i lets the caller's i++ step past both characters.
            int length = char.IsHighSurrogate(line[i]) && i + 1 < line.Length ? 2 : 1;
            try
            {
                strict.GetByteCount(line.Substring(i, length));
            }
            catch (EncoderFallbackException)
            {
                return false;
            }
            sb.Append(line, i, length);
            i += length - 1;
            return true;
        }

        private string decode(string value)
        {
            // Decodes only when decoding was turned on. A null value, meaning an attribute with no
            // '=', stays null.
            return _DecodeEntities && value != null ? WebUtility.HtmlDecode(value) : value;
        }

        private HTMLChunk parseText()
        {
            // The search starts one character after _Position, so a '<' that begins this text
            // belongs to it. The loop skips every '<' that startsTag rejects, so "a < b<p>" gives
            // the text "a < b". A '<' at the last position ends the loop, and the next call
            // returns that '<' as a one-character text.
            int end = _Html.IndexOf('<', _Position + 1);
            while (end >= 0 && end + 1 < _Html.Length && !startsTag(end))
                end = _Html.IndexOf('<', end + 1);
            if (end < 0)
                end = _Html.Length;

            HTMLChunk chunk = new HTMLChunk();
            chunk.oType = HTMLChunkType.text;
            chunk.oHTML = decode(_Html.Substring(_Position, end - _Position));
            _Position = end;
            return chunk;
        }

        private bool startsTag(int index)
        {
            char next = _Html[index + 1];
            // Uses the same test as the dispatch in ParseNext, so text stops exactly where a tag
            // or comment chunk would start.
            return char.IsLetter(next) || next == '!' || next == '?' || (next == '/' && index + 2 < _Html.Length && char.IsLetter(_Html[index + 2]));
        }

        private HTMLChunk parseComment()
        {
            int start = _Position;
            int end;
            // "<!--" runs to the next "-->". Other declarations and instructions, such as
            // <!DOCTYPE ...> or <?xml ?>, end at the first '>'. An unclosed one runs to the end of
            // the page.
            if (string.CompareOrdinal(_Html, _Position, "<!--", 0, 4) == 0)
            {
                end = _Html.IndexOf("-->", _Position + 4, StringComparison.Ordinal);
                end = end < 0 ? _Html.Length : end + 3;
            }
            else
            {
                end = _Html.IndexOf('>', _Position);
                end = end < 0 ? _Html.Length : end + 1;
            }
            _Position = end;

            HTMLChunk chunk = new HTMLChunk();
            chunk.oType = HTMLChunkType.comment;
            if (bKeepRawHTML)
                chunk.oHTML = _Html.Substring(start, end - start);
            return chunk;
        }

        private HTMLChunk parseCloseTag()
        {
            int start = _Position;
            // The name is read right after "</". Anything else before '>' is skipped, so "</div
            // foo>" gives the tag "div".
            int i = _Position + 2;
            string name = readName(ref i);
            int end = _Html.IndexOf('>', i);
            end = end < 0 ? _Html.Length : end + 1;
            _Position = end;

            HTMLChunk chunk = new HTMLChunk();
            chunk.oType = HTMLChunkType.close;
            chunk.sTag = name.ToLower();
            if (bKeepRawHTML)
                chunk.oHTML = _Html.Substring(start, end - start);
            return chunk;
        }

        private HTMLChunk parseOpenTag()
        {
            int start = _Position;
            int i = _Position + 1;
            HTMLChunk chunk = new HTMLChunk();
            chunk.oType = HTMLChunkType.open;
            chunk.sTag = readName(ref i).ToLower();
            if (_HashMode)
                chunk.oParams = new Hashtable();

            List<string> names = new List<string>();
            List<string> values = new List<string>();
            while (i < _Html.Length)
            {
                char c = _Html[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                if (c == '>')
                {
                    i++;
                    break;
                }
                // A '/' followed by '>' marks the tag as self-closing, as in "<br/>". A '/'
                // anywhere else is skipped.
                if (c == '/')
                {
                    i++;
                    if (i < _Html.Length && _Html[i] == '>')
                    {
                        chunk.bEndClosure = true;
                        i++;
                        break;
                    }
                    continue;
                }

                // Whitespace on either side of '=' is allowed. Looking ahead with j means a name
                // without '=' keeps i just after the name, so "<input checked>" gives the name
                // "checked" with a null value.
                string name = readAttributeName(ref i).ToLower();
                string value = null;
                int j = i;
                while (j < _Html.Length && char.IsWhiteSpace(_Html[j]))
                    j++;
                if (j < _Html.Length && _Html[j] == '=')
                {
                    i = j + 1;
                    while (i < _Html.Length && char.IsWhiteSpace(_Html[i]))
                        i++;
                    value = decode(readAttributeValue(ref i));
                }
                // An empty name appears at a stray '='. Its value, if one was read, is dropped,
                // and i moves one character further so the loop always makes progress.
                if (name.Length == 0)
                {
                    i++;
                    continue;
                }
                names.Add(name);
                values.Add(value);
                // sParams and sValues keep every occurrence of a repeated attribute in order. The
                // hash keeps only the first and stores a missing value as an empty string.
                if (chunk.oParams != null && !chunk.oParams.ContainsKey(name))
                    chunk.oParams.Add(name, value ?? string.Empty);
            }
            // Without a closing '>', i has reached the end of the page and parsing ends there.
            _Position = i;

            chunk.sParams = names.ToArray();
            chunk.sValues = values.ToArray();
            chunk.iParams = names.Count;
            if (bKeepRawHTML)
                chunk.oHTML = _Html.Substring(start, i - start);
            // A self-closing "<script />" does not switch to raw content, so the text after it is
            // parsed as normal HTML.
            if (!chunk.bEndClosure && (chunk.sTag == "script" || chunk.sTag == "style"))
                _RawTextUntil = chunk.sTag;
            return chunk;
        }

        private string readName(ref int i)
        {
            int start = i;
            while (i < _Html.Length && (char.IsLetterOrDigit(_Html[i]) || _Html[i] == ':' || _Html[i] == '-' || _Html[i] == '_' || _Html[i] == '.'))
                i++;
            return _Html.Substring(start, i - start);
        }

        private string readAttributeName(ref int i)
        {
            int start = i;
            while (i < _Html.Length && !char.IsWhiteSpace(_Html[i]) && _Html[i] != '=' && _Html[i] != '>' && _Html[i] != '/')
                i++;
            return _Html.Substring(start, i - start);
        }

        private string readAttributeValue(ref int i)
        {
            if (i >= _Html.Length)
                return string.Empty;
            // A quoted value runs to the same quote character, or to the end of the page if that
            // quote is missing, and i moves past the closing quote. An unquoted value stops only
            // at whitespace or '>', so in "a=b/>" the value is "b/" and the tag is not marked
            // self-closing.
            char quote = _Html[i];
            if (quote == '"' || quote == '\'')
            {
                int end = _Html.IndexOf(quote, i + 1);
                if (end < 0)
                    end = _Html.Length;
                string quoted = _Html.Substring(i + 1, end - i - 1);
                i = Math.Min(end + 1, _Html.Length);
                return quoted;
            }
            int start = i;
            while (i < _Html.Length && !char.IsWhiteSpace(_Html[i]) && _Html[i] != '>')
                i++;
            return _Html.Substring(start, i - start);
        }
    }
}
