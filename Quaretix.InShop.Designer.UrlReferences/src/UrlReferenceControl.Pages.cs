using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.CSSParser;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Designer.UrlReferences
{
    /// <summary>
    /// Soubory odkazu v SQL souborovem systemu a rozklad HTML stranky na jeji telo a pripojene soubory; sdileji
    /// je vsechny editory odkazu (ostatni odkazy, stranky tagu layoutu, obrazky popisu).
    /// </summary>
    public partial class UrlReferenceControl
    {
        #region Element info

        /// <summary>
        /// Druh pripojeneho prvku stranky (nazvy Style, JavaScript, Image pouzivaji editory layoutu).
        /// </summary>
        public enum ElementInfoType
        {
            Css = 0,
            Script = 1,
            File = 2,
            Style = Css,
            JavaScript = Script,
            Image = File
        }

        /// <summary>
        /// Prvek je odkazan (href, src) nebo zapsan primo ve strance (obsah style, script).
        /// </summary>
        public enum ElementInfoLocation
        {
            Link = 0,
            InnerText = 1,
            External = Link,
            Embedded = InnerText
        }

        /// <summary>
        /// Odkaz na web (zustava, jak je) nebo na lokalni soubor (ulozi se s odkazem).
        /// </summary>
        public enum ElementInfoLinkType
        {
            Web = 0,
            Local = 1,
            Reference = Web
        }

        /// <summary>
        /// Styl, skript nebo soubor stranky nalezeny DoParsePage.
        /// </summary>
        public class ElementInfo
        {
            public ElementInfoType ElementInfoType;
            public ElementInfoLocation ElementInfoLocation;
            public ElementInfoLinkType ElementInfoLinkType;
            /// <summary>adresa prvku ve strance, jak byla zapsana</summary>
            public string OriginalLocation = string.Empty;
            /// <summary>adresa, na kterou ukazuje upravena stranka (u webovych odkazu puvodni)</summary>
            public string NewLocation = string.Empty;
            /// <summary>obsah prvku zapsaneho ve strance</summary>
            public string Value = string.Empty;
            public string StyleRel = string.Empty;
            public string StyleType = string.Empty;
            public string ScriptType = string.Empty;
            public string ScriptLanguage = string.Empty;
        }

        #endregion

        #region Identities of the files

        /// <summary>
        /// Koren identit souboru odkazu spolecnych pro vsechny jazyky: Guid odkazu. Odkaz bez Guidu ho dostane
        /// hned, aby identity jeho souboru platily i po ulozeni.
        /// </summary>
        public static string CreateIndentityRoot(URLReference reference)
        {
            if (string.IsNullOrEmpty(reference.Guid))
                reference.Guid = Guid.NewGuid().ToString();
            return reference.Guid;
        }

        /// <summary>
        /// Koren identit souboru odkazu v jazyce: u odkazu zavislych na jazyce Guid odkazu a ExternalID jazyka.
        /// </summary>
        public static string CreateIndentityRoot(URLReference reference, Language language)
        {
            string root = CreateIndentityRoot(reference);
            if (reference.LangInDependent || language == null)
                return root;
            return root + language.ISObject.ExternalID;
        }

        /// <summary>
        /// Identita (SubLevelID) souboru odkazu v jazyce.
        /// </summary>
        public static int CreateItemIndentityForLang(URLReference reference, Language language, string item)
        {
            return (CreateIndentityRoot(reference, language) + item).GetHashCodeInvariant();
        }

        /// <summary>
        /// Identita (SubLevelID) souboru odkazu spolecneho pro vsechny jazyky.
        /// </summary>
        public static int CreateItemIndentityForLangInDep(URLReference reference, string item)
        {
            return (CreateIndentityRoot(reference) + item).GetHashCodeInvariant();
        }

        /// <summary>
        /// Adresar obchodu se soubory odkazu spolecnymi pro vsechny jazyky: Files/ a klic ISObjectu vlastnika.
        /// </summary>
        public static string CreateDestDirForLangInDep(URLReference reference)
        {
            return "Files/" + reference.IDISobject;
        }

        /// <summary>
        /// Adresar obchodu se soubory stranky: Files/ a klic ISObjectu vlastnika, u odkazu zavislych na jazyce
        /// s _ a UniqueID jazyka.
        /// </summary>
        private static string createDestDir(ISObjectBase owner, URLReference reference, string languageUniqueID)
        {
            string destDir = owner != null ? "Files/" + owner.ReferID : CreateDestDirForLangInDep(reference);
            if (!reference.LangInDependent && !string.IsNullOrEmpty(languageUniqueID))
                destDir += "_" + languageUniqueID;
            return destDir;
        }

        #endregion

        #region Charset

        private static readonly Regex _CharsetRegex = new Regex("<meta[^>]*charset\\s*=\\s*[\"']?([A-Za-z0-9_\\-:.]+)", RegexOptions.IgnoreCase);

        /// <summary>
        /// Kodovani, ktere stranka uvadi v meta tagu (charset, http-equiv Content-Type), jinak defaultEncoding.
        /// </summary>
        public static Encoding CheckHTMLSourceCharset(string htmlSource, Encoding defaultEncoding)
        {
            if (!string.IsNullOrEmpty(htmlSource))
            {
                Match match = _CharsetRegex.Match(htmlSource);
                if (match.Success)
                {
                    try
                    {
                        return Encoding.GetEncoding(match.Groups[1].Value);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }
            return defaultEncoding;
        }

        /// <summary>
        /// Kodovani souboru stranky: podle znacky BOM, jinak podle meta tagu, jinak vychozi kodovani systemu.
        /// </summary>
        public static Encoding CheckHTMLFileCharset(string filename)
        {
            byte[] data = File.ReadAllBytes(filename);
            foreach (Encoding encoding in new Encoding[] { Encoding.UTF8, Encoding.UTF32, Encoding.Unicode, Encoding.BigEndianUnicode })
            {
                byte[] preamble = encoding.GetPreamble();
                if (data.Length >= preamble.Length && preamble.Length > 0)
                {
                    int i = 0;
                    while (i < preamble.Length && data[i] == preamble[i])
                        i++;
                    if (i == preamble.Length)
                        return encoding;
                }
            }
            return CheckHTMLSourceCharset(Encoding.ASCII.GetString(data), Encoding.Default);
        }

        #endregion

        #region Parsing

        /// <summary>
        /// Rozlozi stranku: do sb zapise jeji telo (obsah body; nema-li stranka body, addBody, cely text krome
        /// prvku hlavicky), styly a skripty (link stylesheet, style, script) vyjme do elementInfoList a soubory tela
        /// (src, background, href na lokalni soubor) uvede tamtez a v tele je prepise na adresu ulozene kopie:
        /// adresar vlastnika (Files/ISObject, u odkazu zavislych na jazyce s _ a UniqueID jazyka) a jmeno souboru.
        /// Lokalni je odkaz na existujici soubor, relativni k souboru stranky (HTMLParser.Filename).
        /// </summary>
        public static void DoParsePage(HTMLParser parser, StringBuilder sb, List<ElementInfo> elementInfoList, bool addBody,
            ISObjectBase owner, URLReference reference, string languageUniqueID)
        {
            string dir = string.IsNullOrEmpty(parser.Filename) ? string.Empty : Path.GetDirectoryName(parser.Filename);
            string destDir = createDestDir(owner, reference, languageUniqueID);

            bool inBody = addBody;
            HTMLChunk chunk;
            while ((chunk = parser.ParseNext()) != null)
            {
                if (chunk.oType == HTMLChunkType.open)
                {
                    string tag = chunk.sTag;
                    if (tag == "html" || tag == "head")
                        continue;
                    if (tag == "body")
                    {
                        inBody = true;
                        continue;
                    }
                    if (tag == "style")
                    {
                        ElementInfo style = new ElementInfo();
                        style.ElementInfoType = ElementInfoType.Css;
                        style.ElementInfoLocation = ElementInfoLocation.InnerText;
                        style.StyleType = chunk.GetParam("type") ?? string.Empty;
                        style.Value = chunk.bEndClosure ? string.Empty : readElementText(parser, tag);
                        elementInfoList.Add(style);
                        continue;
                    }
                    if (tag == "script")
                    {
                        string src = chunk.GetParam("src");
                        string text = chunk.bEndClosure ? string.Empty : readElementText(parser, tag);
                        ElementInfo script = string.IsNullOrEmpty(src) ? new ElementInfo() : linkInfo(src, dir, destDir);
                        script.ElementInfoType = ElementInfoType.Script;
                        if (string.IsNullOrEmpty(src))
                        {
                            script.ElementInfoLocation = ElementInfoLocation.InnerText;
                            script.Value = text;
                        }
                        script.ScriptType = chunk.GetParam("type") ?? string.Empty;
                        script.ScriptLanguage = chunk.GetParam("language") ?? string.Empty;
                        elementInfoList.Add(script);
                        continue;
                    }
                    string rel = chunk.GetParam("rel");
                    string href = chunk.GetParam("href");
                    if (tag == "link" && rel != null && rel.ToLower().Contains("stylesheet") && !string.IsNullOrEmpty(href))
                    {
                        ElementInfo css = linkInfo(href, dir, destDir);
                        css.ElementInfoType = ElementInfoType.Css;
                        css.StyleRel = rel;
                        css.StyleType = chunk.GetParam("type") ?? string.Empty;
                        elementInfoList.Add(css);
                        continue;
                    }
                    if (!inBody)
                        continue;

                    bool changed = false;
                    foreach (string name in new string[] { "src", "background", "href" })
                    {
                        string location = chunk.GetParam(name);
                        if (string.IsNullOrEmpty(location))
                            continue;
                        ElementInfo file = linkInfo(location, dir, destDir);
                        if (file.ElementInfoLinkType != ElementInfoLinkType.Local)
                            continue;
                        file.ElementInfoType = ElementInfoType.File;
                        elementInfoList.Add(file);
                        chunk.SetParam(name, file.NewLocation);
                        changed = true;
                    }
                    sb.Append(changed || chunk.oHTML.Length == 0 ? chunk.GenerateHTML() : chunk.oHTML);
                }
                else if (chunk.oType == HTMLChunkType.close)
                {
                    if (chunk.sTag == "html" || chunk.sTag == "head")
                        continue;
                    if (chunk.sTag == "body")
                    {
                        inBody = addBody;
                        continue;
                    }
                    if (inBody)
                        sb.Append(chunk.oHTML.Length > 0 ? chunk.oHTML : chunk.GenerateHTML());
                }
                else if (inBody)
                    sb.Append(chunk.oHTML);
            }
        }

        /// <summary>
        /// Text elementu az po jeho uzaviraci tag (ten se precte take).
        /// </summary>
        private static string readElementText(HTMLParser parser, string tag)
        {
            StringBuilder text = new StringBuilder();
            HTMLChunk chunk;
            while ((chunk = parser.ParseNext()) != null)
            {
                if (chunk.oType == HTMLChunkType.close && chunk.sTag == tag)
                    break;
                text.Append(chunk.oHTML);
            }
            return text.ToString();
        }

        /// <summary>
        /// Odkaz stranky: na existujici lokalni soubor (Local, nova adresa v destDir) nebo jinam (Web, beze zmeny).
        /// </summary>
        private static ElementInfo linkInfo(string location, string dir, string destDir)
        {
            ElementInfo info = new ElementInfo();
            info.ElementInfoLocation = ElementInfoLocation.Link;
            info.OriginalLocation = location;
            info.NewLocation = location;
            info.ElementInfoLinkType = ElementInfoLinkType.Web;

            string path = localPath(location);
            if (path != null)
            {
                try
                {
                    if (File.Exists(OtherUrlReferences.GetAbsolutePath(dir, path)))
                    {
                        info.OriginalLocation = path;
                        info.NewLocation = destDir + "/" + Path.GetFileName(path);
                        info.ElementInfoLinkType = ElementInfoLinkType.Local;
                    }
                }
                catch (ArgumentException)
                {
                }
            }
            return info;
        }

        /// <summary>
        /// Cesta k souboru z adresy odkazu (relativni nebo file:, bez dotazu a kotvy), u adres webu, kotev a
        /// jinych protokolu null.
        /// </summary>
        private static string localPath(string location)
        {
            string path = location.Trim();
            if (path.Length == 0 || path.StartsWith("#") || path.StartsWith("//"))
                return null;
            if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(5).TrimStart('/');
                if (!(path.Length > 1 && path[1] == ':'))
                    path = "/" + path;
            }
            else if (Regex.IsMatch(path, "^[A-Za-z][A-Za-z0-9+.\\-]+:"))
                return null;

            int end = path.IndexOfAny(new char[] { '?', '#' });
            if (end >= 0)
                path = path.Substring(0, end);
            path = Uri.UnescapeDataString(path).Replace('/', Path.DirectorySeparatorChar);
            return path.Length > 0 ? path : null;
        }

        #endregion
    }
}
