/*
 * Converts user text to HTML and HTML to plain text, and reads or strips head metadata, using
 * HtmlAgilityPack for parsing and System.Web for encoding and controls. SimpleFilter encodes plain
 * text line by line, turns e-mail addresses and URLs into links, and wraps lines in paragraphs or
 * line breaks. AdvancedFilter parses markup and prunes it to the whitelist constants, replacing
 * link targets whose protocol is not listed. ParseHtml and ParseHtmlHead map head markup to
 * HtmlTitle, HtmlMeta, HtmlLink and LiteralControl objects in a Hashtable, and RemoveHtmlTitle and
 * RemoveHtmlMeta delete the first matching node under html or head and serialize the document
 * again. Two plain-text converters, one regex-based and one tree-based, share RemoveTextFormating
 * and RemoveRedundantWhiteSpaces, and the class holds no state besides these constants and one
 * compiled regex.
 */
namespace Quaretix.InShop.Misc.General {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.IO;

    public static class SafeHtml {

        /// <summary>
        /// Space-separated element names; ProcessElement splits on single spaces and compares with
        /// the lowercased node name, so entries must be lowercase.
        /// </summary>
        private const string AllowedElements = "a img b i cite strong em p br code blockquote";
        /// <summary>
        /// ValidateUrl lowercases a URL and accepts it only if it starts with one of these
        /// prefixes, so relative URLs such as "/cart" and any unlisted scheme are rejected.
        /// </summary>
        private const string AllowedUrlProtocols = "http:// https:// ftp:// mailto: news:";
        /// <summary>
        /// Attributes an img keeps besides src, which is checked separately; ProcessElement splits
        /// this list on whitespace.
        /// </summary>
        private const string AllowedImgAttributes = "alt title width height";

        /// <summary>
        /// Any '&lt;' followed by a '&gt;' with no '&gt;' between them counts, so "a &lt; b &gt; c"
        /// is reported as HTML.
        /// </summary>
        private static Regex _isHtmlRegex = new Regex("<[^>]*>", RegexOptions.Compiled);

        public static Boolean IsHtml(String text) {
            if (String.IsNullOrEmpty(text))
                return false;

            // A match needs a '<', so for texts under 200 characters without one this gives the
            // regex's answer without scanning; longer texts always reach the regex.
            if (text.Length < 200 && text.IndexOf('<') == -1)
                return false;

            return _isHtmlRegex.IsMatch(text);
        }
        public static Boolean IsHtmlTagAttrValue(String text) {
            if (String.IsNullOrEmpty(text))
                return false;
            // True when the text ends right after "name=", "name=\"" or "name='" of the last
            // attribute in an unclosed tag, for example `<a class="x" href="`; earlier attributes
            // must have quoted values followed by whitespace, and the match may start anywhere but
            // must reach the end.
            return Regex.IsMatch(text, "<\\w+[ \\t\\r\\n]+((\\w|-)+[ \\t\\r\\n]*=[ \\t\\r\\n]*((\"[^\"]*\")|('[^']*'))[ \\t\\r\\n]+)*(\\w|-)+[ \\t\\r\\n]*=[ \\t\\r\\n]*[\"']{0,1}$", RegexOptions.Compiled);
        }
        public static Boolean IsInHtmlTagAttrValue(String text) {
            // Same tag prefix, but true when the text ends inside a value: an unterminated double-
            // or single-quoted value or an unquoted run, for example `<img src="pic` or `<a
            // href=page`. There is no empty check here; an empty string just fails the pattern.
            return Regex.IsMatch(text, "<\\w+[ \\t\\r\\n]+((\\w|-)+[ \\t\\r\\n]*=[ \\t\\r\\n]*((\"[^\"]*\")|('[^']*'))[ \\t\\r\\n]+)*(\\w|-)+[ \\t\\r\\n]*=[ \\t\\r\\n]*((\"[^\"]*)|('[^']*)|([^\"' \\t\\r\\n>]+))$", RegexOptions.Compiled);
        }
        /// <summary>
        /// Null or empty text is returned as it is; whitespace-only text skips the loop and yields
        /// an empty string.
        /// </summary>
        public static String SimpleFilter(String text, Boolean doHtmlParagraph) {
            if (String.IsNullOrEmpty(text))
                return text;

            StringBuilder result = new StringBuilder();
            // Normalizing "\r\n" and lone "\r" to "\n" first makes every kind of line break
            // produce exactly one split.
            String txt = text.Replace("\r\n", "\n").Replace('\r', '\n');
            var lines = txt.Split(new char[] { '\n' }, StringSplitOptions.None);

            if (!String.IsNullOrEmpty(text.Trim())) {
                // Text ending in one line break, such as "Hello\n", splits into "Hello" and an
                // empty string; paragraphs are turned off then, so the result is "Hello <br />"
                // rather than "<p>Hello</p>".
                if (doHtmlParagraph)
                    if (lines.Length == 2 && (String.Empty.Equals(lines[1]) || lines[1].Trim() == String.Empty))
                        doHtmlParagraph = false;

                for (Int32 i = 0; i < lines.Length; i++) {
                    var line = lines[i] ?? String.Empty;
                    line = line.Trim();
                    if (line != String.Empty) {
                        // Lines over 300 characters are always scanned; shorter ones only when
                        // they contain the character the pattern needs, '@' for addresses and ':'
                        // for the URL scheme.
                        Boolean linkEmails = line.Length > 300 || line.Contains("@");
                        Boolean linkUrls = line.Length > 300 || line.Contains(":");
                        // Encodes a piece of text, linking URLs when linkUrls is set; it serves
                        // both for whole lines and for the gaps between e-mail matches, so every
                        // character passes through HtmlEncode or an evaluator that encodes.
                        Func<String, String> encodeWithUrls = s => linkUrls
                            ? ReplaceEncoded(
                                s,
                                "(http|https|ftp)\\://[a-zA-Z0-9\\-\\.]+\\.[a-zA-Z]{2,3}(:[a-zA-Z0-9]*)?/?([a-zA-Z0-9\\-\\._\\?\\,\\'/\\\\\\+&%\\$#\\=~])*[^\\.\\,\\)\\(\\s]",
                                EvaluateHyperlink,
                                HttpUtility.HtmlEncode)
                            : HttpUtility.HtmlEncode(s);
                        // Addresses are matched first and URLs only in the text between them, so
                        // no part of an address is linked again as a URL.
                        if (linkEmails)
                            line = ReplaceEncoded(
                                line,
                                "\\w+([-+.]\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*",
                                EvaluateMailLink,
                                encodeWithUrls);
                        else
                            line = encodeWithUrls(line);
                        // A single-line text gets no wrapper; with several lines each becomes a
                        // paragraph, or without paragraphs every line but the last gets " <br />".
                        var format = String.Empty;
                        if (lines.Length > 1)
                            if (i == lines.Length - 1)
                                format = doHtmlParagraph ? "<p>{0}</p>" : "{0}";
                            else
                                format = doHtmlParagraph ? "<p>{0}</p>" : "{0} <br />";
                        else
                            ;
                        if (!String.IsNullOrEmpty(format)) line = String.Format(format, line);
                        // "\r\n" is placed only between non-empty output lines.
                        if (result.Length > 0)
                            result.Append("\r\n");
                        result.Append(line);
                    } else {
                        // An inner blank line adds "<br />" with no separator: "a\n\nb" gives
                        // "<p>a</p><br />\r\n<p>b</p>". A blank last line adds nothing.
                        if (i == lines.Length - 1)
                            ;
                        else
                            result.Append("<br />");
                    }
                }
            }
            return result.ToString();
        }
        public static String SimpleFilter(String text) {
            return SimpleFilter(text, true);
        }
        /// <summary>
        /// The href and title hold the full URL while the link text is cut to 60 characters, so a
        /// 75-character URL shows its first 60 followed by "...". Both are encoded because
        /// ReplaceEncoded inserts evaluator output verbatim.
        /// </summary>
        private static String EvaluateHyperlink(Match M) {
            String Desc = M.Value;
            if (Desc.Length > 60)
                Desc = Desc.Remove(60) + "...";
            return String.Format("<a href=\"{0}\" title=\"{0}\">{1}</a>", HttpUtility.HtmlEncode(M.Value), HttpUtility.HtmlEncode(Desc));
        }
        private static String EvaluateMailLink(Match M) {
            return String.Format("<a href=\"mailto:{0}\">{0}</a>", HttpUtility.HtmlEncode(M.Value));
        }
        private static String ReplaceEncoded(String input, String pattern, MatchEvaluator evaluator, Func<String, String> encodeText) {
            var sb = new StringBuilder();
            var last = 0;
            // Regex.Matches yields non-overlapping matches from left to right, so m.Index never
            // lies before last and each gap length is zero or more.
            foreach (Match m in Regex.Matches(input, pattern, RegexOptions.Compiled)) {
                sb.Append(encodeText(input.Substring(last, m.Index - last)));
                sb.Append(evaluator(m));
                last = m.Index + m.Length;
            }
            // The tail after the last match, or the whole input when nothing matched.
            sb.Append(encodeText(input.Substring(last)));
            return sb.ToString();
        }
        public static void AdvancedFilter(ref String Text, ref Boolean WasModified) {
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(Text);
            doc.OptionOutputAsXml = true;
            // ProcessElement sets the flag on each attribute change or element removal; dropped
            // comments do not set it.
            WasModified = false;
            // ToList takes a snapshot because ProcessElement can detach nodes from this collection
            // while the loop runs.
            foreach (var Node in doc.DocumentNode.ChildNodes.ToList())
                ProcessElement(Node, ref WasModified);
            Text = doc.DocumentNode.InnerHtml;
        }

        /// <summary>
        /// Looks only at the children of the first top-level node, so the text is expected to begin
        /// with the element that wraps title, meta and link; if it begins with other text, such as
        /// a line break, that text becomes the first node and nothing is collected.
        /// </summary>
        public static Hashtable ParseHtml(String Text) {
            var result = new Hashtable();
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(Text);
            doc.OptionOutputAsXml = true;
            HtmlTitle title = null;
            List<HtmlMeta> metas = null;
            List<HtmlLink> links = null;
            foreach (var node in doc.DocumentNode.ChildNodes[0].ChildNodes) {
                switch (node.Name.ToLower()) {
                    case "title":
                        // A later title replaces an earlier one.
                        title = new HtmlTitle();
                        title.Text = node.InnerText;
                        break;
                    case "meta":
                        var meta = new HtmlMeta();
                        foreach (var attribute in node.Attributes) {
                            switch (attribute.Name.ToLower()) {
                                case "http-equiv":
                                    meta.HttpEquiv = attribute.Value;
                                    break;
                                case "name":
                                    // Markup inside name or content is reduced to plain text by
                                    // HTMLToPlainText; http-equiv is stored as it is.
                                    meta.Name = IsHtml(attribute.Value) ? HTMLToPlainText(attribute.Value) : attribute.Value;
                                    break;
                                case "content":
                                    meta.Content = IsHtml(attribute.Value) ? HTMLToPlainText(attribute.Value) : attribute.Value;
                                    break;
                            }
                        }
                        // Lists are created on first use, so a kind that never occurs leaves no
                        // key in the result.
                        if (metas == null)
                            metas = new List<HtmlMeta>();
                        metas.Add(meta);
                        break;
                    case "link":
                        var link = new HtmlLink();
                        foreach (var attribute in node.Attributes)
                            link.Attributes.Add(attribute.Name, attribute.Value);
                        if (links == null)
                            links = new List<HtmlLink>();
                        links.Add(link);
                        break;
                }
            }
            // Keys are added only for kinds that were found, so callers must check for a key
            // rather than for a null value.
            if (title != null)
                result.Add("title", title);
            if (metas != null)
                result.Add("metas", metas);
            if (links != null)
                result.Add("links", links);

            return result;
        }
        /// <summary>
        /// Like ParseHtml, but reads only head elements and also keeps meta property values and
        /// script blocks, the latter under "others".
        /// </summary>
        public static Hashtable ParseHtmlHead(String Text) {
            var result = new Hashtable();
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(Text);
            doc.OptionOutputAsXml = true;
            HtmlTitle title = null;
            List<HtmlMeta> metas = null;
            List<HtmlLink> links = null;
            List<LiteralControl> others = null;
            // Only children of a head element directly under the html element, or under the
            // first top-level node when there is no html element, are collected.
            foreach (var node in (doc.DocumentNode.SelectSingleNode("html") ?? doc.DocumentNode.ChildNodes[0]).ChildNodes) {
                if (node.Name.ToLower() == "head") {
                    // The same ref variables are passed for every child, so several head elements
                    // accumulate into one set of lists and the last title wins.
                    foreach (var item in node.ChildNodes)
                        AnalyzeHtmlHead(ref title, ref metas, ref links, ref others, item);
                }
            }
            if (title != null)
                result.Add("title", title);
            if (metas != null)
                result.Add("metas", metas);
            if (links != null)
                result.Add("links", links);
            if (others != null)
                result.Add("others", others);

            return result;
        }

        /// <summary>
        /// The parameters are ref so that lists created here on first use and a newly found title
        /// reach the caller and are reused on the next call.
        /// </summary>
        private static void AnalyzeHtmlHead(ref HtmlTitle title, ref List<HtmlMeta> metas, ref List<HtmlLink> links, ref List<LiteralControl> others, HtmlAgilityPack.HtmlNode node) {
            switch (node.Name.ToLower()) {
                case "title":
                    title = new HtmlTitle();
                    title.Text = node.InnerText;
                    break;
                case "meta":
                    var meta = new HtmlMeta();
                    // The decode depends on attribute order: content is decoded only when
                    // http-equiv came earlier in the same tag. A content value "0;url=a&amp;b"
                    // after http-equiv becomes "0;url=a&b"; placed before it, it stays as it is.
                    Boolean doHtmlDecode = false;
                    foreach (var attribute in node.Attributes) {
                        switch (attribute.Name.ToLower()) {
                            case "http-equiv":
                                meta.HttpEquiv = attribute.Value;
                                doHtmlDecode = true;
                                break;
                            case "name":
                                meta.Name = IsHtml(attribute.Value) ? HTMLToPlainText(attribute.Value) : attribute.Value;
                                break;
                            case "content":
                                String contentValue = IsHtml(attribute.Value) ? HTMLToPlainText(attribute.Value) : attribute.Value;
                                if (doHtmlDecode)
                                    contentValue = HttpUtility.HtmlDecode(contentValue);
                                meta.Content = contentValue;
                                break;
                            case "property":
                                // The property value is kept in the control's Attributes
                                // collection under "property".
                                meta.Attributes["property"] = IsHtml(attribute.Value) ? HTMLToPlainText(attribute.Value) : attribute.Value;
                                break;
                        }
                    }
                    if (metas == null)
                        metas = new List<HtmlMeta>();
                    metas.Add(meta);
                    break;
                case "link":
                    var link = new HtmlLink();
                    foreach (var attribute in node.Attributes)
                        link.Attributes.Add(attribute.Name, attribute.Value);
                    if (links == null)
                        links = new List<HtmlLink>();
                    links.Add(link);
                    break;
                case "script":
                    // The whole script element, tags included, is kept as literal markup.
                    var script = new LiteralControl(node.OuterHtml);
                    if (others == null)
                        others = new List<LiteralControl>();
                    others.Add(script);
                    break;
                // base, and any element not listed such as style, is dropped.
                case "base":
                    break;
            }
        }

        /// <summary>
        /// The case-insensitive text search avoids parsing when no title tag can be present; when
        /// nothing is removed, the original string is returned unchanged.
        /// </summary>
        public static String RemoveHtmlTitle(String source) {
            if (source.IndexOf("<title", StringComparison.InvariantCultureIgnoreCase) == -1)
                return source;
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(source);
            var nodes = doc.DocumentNode.ChildNodes;
            var result = removeHtmlTitleNode(nodes);
            if (!result)
                return source;
            // The document is written to memory as UTF-8 and read back with StreamReader, whose
            // default decoding is UTF-8.
            using (var stream = new MemoryStream()) {
                doc.Save(stream, Encoding.UTF8);
                stream.Position = 0;
                using (var reader = new StreamReader(stream)) {
                    var html = reader.ReadToEnd();
                    return html;
                }
            }
            
        }

        /// <summary>
        /// Depth-first search that descends only into html and head, so a title inside body is not
        /// found; the name comparison ignores case.
        /// </summary>
        private static bool removeHtmlTitleNode(HtmlAgilityPack.HtmlNodeCollection childNodes) {
            var result = false;
            foreach (var node in childNodes) {
                if (String.Compare(node.Name, "title", true) == 0) {
                    // The loop stops right after Remove, so the enumerator never advances over the
                    // changed collection; this also limits each call to one title.
                    childNodes.Remove(node);
                    result = true;
                    break;
                }
                if ((node.Name.ToLower() == "html" || node.Name.ToLower() == "head") && node.HasChildNodes) {
                    var res = removeHtmlTitleNode(node.ChildNodes);
                    if (res) {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Removes the first meta whose name, http-equiv or property value equals the matching
        /// non-empty argument, ignoring case; one matching criterion is enough. Null or empty
        /// arguments are skipped, and with all three empty nothing matches and source is returned.
        /// </summary>
        public static String RemoveHtmlMeta(String source, String name, String httpEquiv, String property) {
            if (source.IndexOf("<meta", StringComparison.InvariantCultureIgnoreCase) == -1)
                return source;
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(source);
            var nodes = doc.DocumentNode.ChildNodes;
            var result = removeHtmlMetaNode(name, httpEquiv, property, nodes);
            if (!result)
                return source;
            using (var stream = new MemoryStream()) {
                doc.Save(stream, Encoding.UTF8);
                stream.Position = 0;
                using (var reader = new StreamReader(stream)) {
                    var html = reader.ReadToEnd();
                    return html;
                }
            }

        }
        private static bool removeHtmlMetaNode(String name, String httpEquiv, String property, HtmlAgilityPack.HtmlNodeCollection childNodes) {
            var result = false;
            foreach (var node in childNodes) {
                if (node.Name == "meta") {
                    bool isOk = false;

                    if (!string.IsNullOrEmpty(name) && string.Compare(name, node.GetAttributeValue("name", string.Empty), true) == 0)
                        isOk = true;
                    if (!isOk && !string.IsNullOrEmpty(httpEquiv) && string.Compare(httpEquiv, node.GetAttributeValue("http-equiv", string.Empty), true) == 0)
                        isOk = true;
                    if (!isOk && !string.IsNullOrEmpty(property) && string.Compare(property, node.GetAttributeValue("property", string.Empty), true) == 0)
                        isOk = true;
                    if (isOk) {
                        // As with titles, the loop ends right after Remove, so only one meta is
                        // removed per call.
                        childNodes.Remove(node);
                        result = true;
                        break;
                    }
                    
                }
                // Descends into html and head only, the same way as removeHtmlTitleNode.
                if ((node.Name.ToLower() == "html" || node.Name.ToLower() == "head") && node.HasChildNodes) {
                    var res = removeHtmlMetaNode(name, httpEquiv, property, node.ChildNodes);
                    if (res) {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }


        public static String AdvancedFilter(String Text) {
            Boolean b = false;
            AdvancedFilter(ref Text, ref b);
            return Text;
        }

        /// <summary>
        /// Lowercases each element and attribute name, then applies the whitelists and recurses
        /// into the children.
        /// </summary>
        private static void ProcessElement(HtmlAgilityPack.HtmlNode Node, ref Boolean WasModified) {
            Node.Name = Node.Name.ToLower();
            foreach (var Attribute in Node.Attributes.ToList()) {
                Attribute.Name = Attribute.Name.ToLower();
                // The a href and img src values must pass ValidateUrl; for example href="/cart"
                // becomes "#blocked", which keeps the attribute and the element.
                if ((Node.Name == "a" && Attribute.Name == "href") || (Node.Name == "img" && Attribute.Name == "src")) { //Link
                    if (!ValidateUrl(Attribute.Value)) {
                        Attribute.Value = "#blocked";
                        WasModified = true;
                    }
                } else if (Node.Name == "img") {
                    // Split() without arguments splits on whitespace; img attributes outside that
                    // list are removed.
                    if (Array.IndexOf(AllowedImgAttributes.Split(), Attribute.Name) == -1) {
                        Node.Attributes.Remove(Attribute);
                        WasModified = true;
                    }
                } else {
                    // Every other attribute on every other element is removed, for example title
                    // on a or class on p.
                    Node.Attributes.Remove(Attribute);
                    WasModified = true;
                }
            }
            // RemoveChild detaches the element along with its subtree, so a top-level
            // `<div><b>Hi</b></div>` leaves nothing, not just "<b>Hi</b>".
            if (Node.NodeType == HtmlAgilityPack.HtmlNodeType.Element && Array.IndexOf(AllowedElements.Split(' '), Node.Name) == -1) {
                Node.ParentNode.RemoveChild(Node);
                WasModified = true;
            } else if (Node.NodeType == HtmlAgilityPack.HtmlNodeType.Comment) {
                Node.ParentNode.RemoveChild(Node);
            }
            // A snapshot again, because a child can remove itself from this collection.
            foreach (var ChildNode in Node.ChildNodes.ToList())
                ProcessElement(ChildNode, ref WasModified);
        }
        private static Boolean ValidateUrl(String Url) {
            Url = Url.ToLower();
            foreach (var Protocol in AllowedUrlProtocols.Split())
                if (Url.StartsWith(Protocol))
                    return true;
            return false;
        }

        /// <summary>
        /// Converts HTML to plain text
        /// </summary>
        /// <param name="text">The text</param>
        /// <returns>Plain text in case of HTML, otherwise the original text.</returns>
        public static string HTMLToPlainTextByRegex(string text) {
            try {
                if (!IsHtml(text))
                    return text;

                // Line breaks and tabs are flattened first so that '.' in the block patterns
                // below, used without Singleline, can span what were several lines.
                string result = RemoveTextFormating(text);

                // head
                result = Regex.Replace(result, @"<( )*head([^>])*>", @"<head>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<( )*(/)( )*head( )*>)", "</head>", RegexOptions.IgnoreCase);
                // The greedy .* removes from the first opening tag to the last closing one,
                // including anything between two separate blocks; the same holds for script and
                // style.
                result = Regex.Replace(result, @"(<head>).*(</head>)", String.Empty, RegexOptions.IgnoreCase);

                // scripts
                result = Regex.Replace(result, @"<( )*script([^>])*>", @"<script>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<( )*(/)( )*script( )*>)", "</script>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<script>).*(</script>)", String.Empty, RegexOptions.IgnoreCase);

                // style
                result = Regex.Replace(result, @"<( )*style([^>])*>", @"<style>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<( )*(/)( )*style( )*>)", "</style>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<style>).*(</style>)", String.Empty, RegexOptions.IgnoreCase);

                // insert tabs in spaces of <td> tags
                result = Regex.Replace(result, @"<( )*td([^>])*>", "\t", RegexOptions.IgnoreCase);

                // insert line breaks in places of <BR> and <LI> tags
                result = Regex.Replace(result, @"<( )*br( )*>", Environment.NewLine, RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"<( )*li( )*>", Environment.NewLine, RegexOptions.IgnoreCase);

                // insert line paragraphs (double line breaks) in place
                // if <P>, <DIV> and <TR> tags
                result = Regex.Replace(result, @"<( )*div([^>])*>", (Environment.NewLine + Environment.NewLine), RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"<( )*tr([^>])*>", (Environment.NewLine + Environment.NewLine), RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"<( )*p([^>])*>", (Environment.NewLine + Environment.NewLine), RegexOptions.IgnoreCase);

                // Remove remaining tags like <a>, links, images,
                // comments etc - anything that's enclosed inside < >
                result = Regex.Replace(result, @"<[^>]*>", String.Empty, RegexOptions.IgnoreCase);

                // replace special characters:
                result = ReplaceSpecialChars(result);

                result = RemoveRedundantWhiteSpaces(result);

                return result;
            } catch {
                return text;
            }
        }
        private static String ReplaceSpecialChars(String text) {
            var result = Regex.Replace(text, @"&nbsp;", " ", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&bull;", " * ", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&lsaquo;", "<", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&rsaquo;", ">", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&trade;", "(tm)", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&frasl;", "/", RegexOptions.IgnoreCase);
            // Tags are already removed, so decoding "&lt;" to "<" here cannot be taken for markup
            // again.
            result = Regex.Replace(result, @"&lt;", "<", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&gt;", ">", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&copy;", "(c)", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&reg;", "(r)", RegexOptions.IgnoreCase);
            // Remove all others.
            result = Regex.Replace(result, @"&(.{2,6});", String.Empty, RegexOptions.IgnoreCase);
            return result;
        }
        /// <summary>
        /// Patterns are built from Environment.NewLine, so only breaks in that form are matched;
        /// both converters emit Environment.NewLine.
        /// </summary>
        private static String RemoveRedundantWhiteSpaces(String text) {
            var result = Regex.Replace(text, @"(" + Environment.NewLine + @")( )+(" + Environment.NewLine + ")", (Environment.NewLine + Environment.NewLine), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"(\t)( )+(\t)", "\t\t", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"(\t)( )+(" + Environment.NewLine + ")", "\t" + Environment.NewLine, RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"(" + Environment.NewLine + ")( )+(\t)", (Environment.NewLine + "\t"), RegexOptions.IgnoreCase);
            // odstrani nadbytecne prazdne radky
            result = Regex.Replace(result, @"(" + Environment.NewLine + ")(\t)+(" + Environment.NewLine + ")", (Environment.NewLine + Environment.NewLine), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"(" + Environment.NewLine + ")(\t)+", (Environment.NewLine + "\t"), RegexOptions.IgnoreCase);
            // Any run of two or more breaks collapses to exactly two, so four become two.
            result = Regex.Replace(result, @"(" + Environment.NewLine + ")(" + Environment.NewLine + ")+", (Environment.NewLine + Environment.NewLine), RegexOptions.IgnoreCase);
            return result;
        }
        /// <summary>
        /// Flattens text to one line: "a\r\n\tb" becomes "a  \tb", then "a  b", then "a b".
        /// </summary>
        public static String RemoveTextFormating(String text) {
            if (String.IsNullOrEmpty(text))
                return text;
            String result = text.Replace("\r", " ");
            result = result.Replace("\n", " ");
            result = result.Replace("\t", String.Empty);
            result = Regex.Replace(result, @"( )+", " ", RegexOptions.Compiled);
            return result;
        }

        /// <summary>
        /// Tree-based alternative to HTMLToPlainTextByRegex; text nodes are decoded in full with
        /// HtmlDecode rather than through a fixed list of entities, and any exception returns the
        /// input.
        /// </summary>
        public static String HTMLToPlainText(String text) {
            try {
                if (!IsHtml(text))
                    return text;
                var result = String.Empty;
                var doc = new HtmlAgilityPack.HtmlDocument();
                // Flattening first means that only the elements handled in ProcessElementStart
                // produce line breaks or tabs.
                doc.LoadHtml(RemoveTextFormating(text));
                foreach (var node in doc.DocumentNode.ChildNodes)
                    ProcessNode(node, ref result);
                result = RemoveRedundantWhiteSpaces(result);
                return result;
            } catch {
                return text;
            }
        }

        /// <summary>
        /// script and style return before anything is added, so their text is skipped along with
        /// every descendant; other nodes are handled in pre-order.
        /// </summary>
        private static void ProcessNode(HtmlAgilityPack.HtmlNode node, ref String result) {
            var nodeName = node.Name.ToLower();
            if (nodeName == "script" || nodeName == "style")
                return;
            ProcessNodeStart(node, ref result);
            foreach (var childNode in node.ChildNodes) {
                ProcessNode(childNode, ref result);
            }
            ProcessNodeEnd(node, ref result);
        }

        private static void ProcessNodeStart(HtmlAgilityPack.HtmlNode node, ref String text) {
            switch (node.NodeType) {
                // Comments add no text.
                case HtmlAgilityPack.HtmlNodeType.Comment:
                    break;
                case HtmlAgilityPack.HtmlNodeType.Element:
                    ProcessElementStart(node, ref text);
                    break;
                case HtmlAgilityPack.HtmlNodeType.Text:
                    ProcessText(node, ref text);
                    break;
            }
        }
        private static void ProcessText(HtmlAgilityPack.HtmlNode node, ref String text) {
            // A text node's InnerHtml still holds entities, so "&lt;b&gt;" ends up as the literal
            // text "<b>".
            text = text + HttpUtility.HtmlDecode(node.InnerHtml);
        }
        private static void ProcessNodeEnd(HtmlAgilityPack.HtmlNode node, ref String text) {
            switch (node.NodeType) {
                case HtmlAgilityPack.HtmlNodeType.Comment:
                    break;
                case HtmlAgilityPack.HtmlNodeType.Element:
                    ProcessElementEnd(node, ref text);
                    break;
                case HtmlAgilityPack.HtmlNodeType.Text:
                    break;
            }
        }

        /// <summary>
        /// Breaks are added before the element's content and nothing is trimmed, so
        /// "&lt;p&gt;A&lt;/p&gt;&lt;p&gt;B&lt;/p&gt;" yields two breaks, "A", two breaks, "B";
        /// elements not listed add nothing, so "&lt;b&gt;A&lt;/b&gt;B" yields "AB".
        /// </summary>
        private static void ProcessElementStart(HtmlAgilityPack.HtmlNode node, ref string text) {
            switch (node.Name.ToLower()) {
                // insert tabs in spaces of <td> tags
                case "td":
                    text += "\t";
                    break;
                // insert line paragraphs (double line breaks) in place
                // if <P>, <DIV> and <TR> tags
                case "div":
                case "tr":
                case "p":
                    text += Environment.NewLine + Environment.NewLine;
                    break;
                // insert line breaks in places of <BR> and <LI> tags
                case "br":
                case "li":
                    text += Environment.NewLine;
                    break;
            }
        }
        private static void ProcessElementEnd(HtmlAgilityPack.HtmlNode node, ref string text) {
            var name = node.Name.ToLower();
        }

    }
}
