/*
 * Holds XML-loaded help texts for errors and finds the best one for a described error. Records are
 * stored under upper-case keys of the form table$:$id$;$param$;$param, one key per array returned
 * by Functions.permutateArray for the record's parameters. Lookups try the full key and then drop
 * trailing $;$ segments until a stored key matches. ErrorIdent reads error-identification settings
 * from an XML node, and RemarkItem values extend a lookup key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using Quaretix.InShop.Designer.DesignerGlobalConstants;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.GUI.Dialogs
{
    internal class RemarkItem
    {
        public string caption;
        public string value;
        public RemarkItem(string caption, string value)
        {
            this.caption = caption;
            this.value = value;
        }

    }

    internal class RemarksTable : List<RemarkItem>
    {
        public void Add(string caption, string value)
        {
            base.Add(new RemarkItem(caption, value));
        }

    }

    internal class ErrorIdent
    {
        public string marker;
        public bool markerIsRegular = false;
        public ErrorTypeEnum resultingType;
        public string caption;
        public string strType;

        /// <summary>
        /// Compares each enum member name with the upper-cased text; no match gives UNKNOWN.
        /// </summary>
        internal static ErrorTypeEnum getErrorType(string strType)
        {
            foreach (ErrorTypeEnum eMember in Enum.GetValues(typeof(ErrorTypeEnum)))
            {
                if (eMember.ToString() == strType.ToUpper())
                {
                    return eMember;
                }
            }
            return ErrorTypeEnum.UNKNOWN;
        }


        public string regular;
        public string labels;

        public string id2Regex;
        /// <summary>
        /// Each field comes from a relative XPath under the node; the marker's regex attribute goes
        /// through Functions.AsBool and the type text through getErrorType.
        /// </summary>
        internal void load(System.Xml.XmlNode node)
        {
            marker = Functions.getNodeValue(node, "marker");
            markerIsRegular = Functions.AsBool(Functions.getNodeValue(node, "marker/@regex"));
            caption = Functions.getNodeValue(node, "caption");
            strType = Functions.getNodeValue(node, "type");
            resultingType = getErrorType(strType);
            regular = Functions.getNodeValue(node, "params/regex");
            labels = Functions.getNodeValue(node, "params/labels");
            id2Regex = Functions.getNodeValue(node, "id2");
        }
    }

    internal class ErrorIdentList : List<ErrorIdent>
    {
        public string LangCode;
    }

    internal class ErrorTip
    {
        public string shortText;
        public string longText;
        public ErrorTip(string s1, string s2)
        {
            shortText = s1;
            longText = s2;
        }

    }

    internal class ErrorTips : Dictionary<string, ErrorTip>
    {
        public string LangCode;
        /// <summary>
        /// Keys are upper-cased and the first entry for a key wins; later duplicates are ignored.
        /// </summary>
        public void Add(string key, string shortText, string longText)
        {
            if (!this.ContainsKey(key.ToUpper()))
                base.Add(key.ToUpper(), new ErrorTip(shortText, longText));
        }

        /// <summary>
        /// Cuts the last $;$ segment, so A$;$B$;$C gives A$;$B; returns null when there is no
        /// separator or it sits at position 0.
        /// </summary>
        private string getShortenKey(string s)
        {
            int idx = s.LastIndexOf("$;$");
            if (idx > 0) return s.Substring(0, idx); else return null;
        }

        /// <summary>
        /// Tries the exact upper-cased key, then shortens it one parameter at a time:
        /// T$:$E1$;$X$;$Y, then T$:$E1$;$X, then T$:$E1, returning null once nothing is left to
        /// cut.
        /// </summary>
        public ErrorTip getItem(string key)
        {
            string s = key.ToUpper();
            if (this.ContainsKey(s))
                return base[s];
            else
                while (true)
                {
                    string sShortened = getShortenKey(s);
                    if (string.IsNullOrEmpty(sShortened))
                        return null;

                    if (this.ContainsKey(sShortened))
                        return base[sShortened];

                    s = sShortened;
                }

        }


        /// <summary>
        /// Loading from a file always replaces the current entries.
        /// </summary>
        public void load(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            load(doc, true);

        }

        public void load(System.IO.Stream stream)
        {
            load(stream, true);
        }

        /// <summary>
        /// A null stream is ignored; with clear false the new records merge in and existing keys
        /// keep their texts.
        /// </summary>
        public void load(System.IO.Stream stream, bool clear)
        {
            if (stream == null) return;
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            load(doc, clear);
        }

        private void load(XmlDocument doc, bool clear)
        {
            if (clear)
                this.Clear();

            // Each child of the document's root element is one hint record.
            XmlNodeList nodesHintRecord = doc.SelectNodes("/*/*");
            foreach (XmlNode n in nodesHintRecord)
            {
                string id = Functions.getNodeValue(n, "@id");
                string table = Functions.getNodeValue(n, "@table");
                string perms = Functions.getNodeValue(n, "@params");
                string shortText = Functions.getNodeValue(n, "short");
                string longText = Functions.getNodeValue(n, "long");

                string sPath = id;

                List<string> alPerms = new List<string>();

                // The semicolon-separated params go to Functions.permutateArray and each returned
                // array, joined with $;$, becomes a key suffix; a record without params gets one
                // empty suffix and is stored under its bare path.
                if (!string.IsNullOrEmpty(perms))
                {
                    string[] permsArr = perms.Split(new char[] { ';' });

                    List<string[]> permutations = Functions.permutateArray(permsArr);

                    foreach (string[] perm in permutations)
                    {
                        alPerms.Add(string.Join("$;$", perm));
                    }
                }
                else alPerms.Add("");

                // A table attribute prefixes the id with $:$.
                if (!string.IsNullOrEmpty(table))
                    sPath = table + "$:$" + sPath;

                foreach (string sPerms in alPerms)
                {
                    string ssPath = sPath;
                    if (!string.IsNullOrEmpty(sPerms))
                    {
                        ssPath += "$;$";
                        ssPath += sPerms.ToUpper();
                    }
                    Add(ssPath, shortText, longText);
                }
            }

        }
        /// <summary>
        /// Vrátí položku s nápovědou na základě typu chyby a jejích atributů.
        /// </summary>
        /// <param name="exception">Popis chyby</param>
        /// <returns></returns>
        internal ErrorTip getItem(ExceptionDescriptor exception)
        {
            // The key starts from the error type text and appends remark values; the counter is
            // checked after appending, so at most six values are added.
            string sKey = exception.knownErrorTypeStr; // Řídící klíč

            if (exception.remarksTable != null)
            {
                int iIndex = 0;

                foreach (RemarkItem remark in exception.remarksTable)
                {
                    sKey += "$;$";
                    sKey += remark.value;

                    iIndex++;
                    if (iIndex > 5) // Více než šest atributů není možné uvažovat
                        break;
                }

            }

            // An empty key returns null without a lookup.
            if (!string.IsNullOrEmpty(sKey))
                return getItem(sKey);
            else
                return null;


        }
    }

}
