/*
 * Parses exchange protocol XML into sections, classifies each error item by matching its
 * description against exception rules read from an XML resource, and looks up help tips for
 * classified errors. ExchangeProtocol builds one ProtocolSection per PROTOCOL node and answers its
 * summary queries from those sections. ErrorItem.load reads an item's fields and then calls
 * ressolveErrorType, which fills knownErrorType, Caption, errorRemark and remarksTable. ErrorTips
 * turns that result into a key made of the type plus remark values, optionally prefixed with the
 * action, and looks it up. The rule list in the static errorIdents field is shared by all
 * ErrorItem instances and is rebuilt when the selected language differs from the one it was loaded
 * for.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Resources;
using System.Xml;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Dialogs;


namespace Quaretix.InShop.Designer.GUI
{
    /// <summary>
    /// Position and length pair; both fields are public and are set only through the constructor
    /// here.
    /// </summary>
    class PosLen
    {
        

        public int pos;
        public int  len;

        public PosLen(int pos, int len)
        {
            this.pos = pos;
            this.len = len;
        }

    }
}

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{

    /// <summary>
    /// One captured value from an exception description, paired with the label configured for its
    /// capture group; the label may be empty.
    /// </summary>
    public class RemarkItem
    {

        public string caption;
        public string value;

        public RemarkItem(string caption, string value)
        {
            this.caption = caption;
            this.value = value;
        }

    }
    /// <summary>
    /// Ordered list of remark items; ErrorTips appends their values in this order to build lookup
    /// keys, so the order affects which tip is found.
    /// </summary>
    public class RemarksTable : List<RemarkItem>
    {

        public void Add(string caption, string value)
        {
            base.Add(new RemarkItem(caption, value));
        }
    }


    /// <summary>
    /// One classification rule read from an ItemError node; ErrorItem.ressolveErrorType tests the
    /// rules in list order and stops at the first match.
    /// </summary>
    public class ErrorIdent
    {

        /// <summary>
        /// Text searched for in the description, either as a case-sensitive substring or, when
        /// markerIsRegular is set, as a regular expression pattern.
        /// </summary>
        public string marker;
        public bool markerIsRegular = false;
        /// <summary>
        /// When not empty, the rule matches only items whose Action equals this value, compared
        /// case-insensitively.
        /// </summary>
        public string forAction = string.Empty;
        public ErrorTypeEnum resultingType;
        public string caption;
        public string strType;
        /// <summary>
        /// Pattern whose capture groups become remarks; labels holds the matching captions
        /// separated by ';', paired with the groups by position.
        /// </summary>
        public string regular;
        public string labels;
        /// <summary>
        /// Pattern whose first capture group supplies ErrorItem.ID2.
        /// </summary>
        public string id2Regex;


        internal void load(XmlNode node)
        {
            this.marker = Functions.getNodeValue(node, "marker");
            this.markerIsRegular = Functions.AsBool(Functions.getNodeValue(node, "marker/@regex"));
            this.caption = Functions.getNodeValue(node, "caption");
            this.strType = Functions.getNodeValue(node, "type");
            // Converted at load time, so an unrecognised type name becomes UNKNOWN here while
            // strType keeps the raw text for tip lookups.
            this.resultingType = ErrorItem.getErrorType(strType);
            this.regular = Functions.getNodeValue(node, "params/regex");
            this.labels = Functions.getNodeValue(node, "params/labels");
            this.id2Regex = Functions.getNodeValue(node, "id2");
            this.forAction = Functions.getNodeValue(node, "action");
        }
    }
    /// <summary>
    /// One failed item from a protocol, with its raw fields and the classification that
    /// ressolveErrorType derives from them.
    /// </summary>
    public class ErrorItem
    {


        /// <summary>
        /// Shared by all instances and replaced as a whole by the constructor, so a language switch
        /// affects every item classified afterwards.
        /// </summary>
        static ErrorIdentList errorIdents = new ErrorIdentList();

        /// <summary>
        /// The rule that matched this item; it stays null unless a rule from errorIdents matched,
        /// and load then uses it for ID2.
        /// </summary>
        private ErrorIdent _ident;



        public string ErrorType;
        public string Description;
        public string ExternalID;
        public string Action;
        public string ProtocolIdentity;
        public string ID2;
        public int ISObjectType;

        public string Caption;
        public ErrorTypeEnum knownErrorType;
        public string knownErrorTypeStr;
        public string errorRemark;
        public RemarksTable remarksTable;


        /// <summary>
        /// The constructor only refreshes the shared rule list: the list is reloaded when a
        /// language manager is given whose selected language code differs from the list's LangCode.
        /// With a null language manager the current list is kept.
        /// </summary>
        public ErrorItem(
            Quaretix.InShop.Designer.Languages.LanguageManager languageManager
            )
        {
            if (
                    (errorIdents == null)
                ||  (languageManager != null) && (languageManager.SelectedLanguage.LanguageCode != errorIdents.LangCode)    // language change changes the exception messages
            )
                errorIdents = this.initErrorIdents(languageManager);
        }
        /// <summary>
        /// A language-specific ExchangeExceptions.xml is tried first and the embedded
        /// Exceptions.xml is the fallback. Every /Exceptions/ItemError node becomes one rule, kept
        /// in document order because classification takes the first match.
        /// </summary>
        private ErrorIdentList initErrorIdents(Quaretix.InShop.Designer.Languages.LanguageManager languageManager)
        {
            ErrorIdentList list = new ErrorIdentList();

            // LangCode stays unset when no language manager is given; the constructor compares
            // against it on the next instance.
            if (languageManager != null)
                list.LangCode = languageManager.SelectedLanguage.LanguageCode;

            // ... custom resource
            System.IO.Stream excepStream = ResourceLoader.GetEmbeddedFile(languageManager, "ExchangeExceptions.xml");
            // ... embeded resource
            if (excepStream == null)
                excepStream = ResourceLoader.GetEmbeddedFile((Quaretix.InShop.Designer.Languages.LanguageManager)null, "Quaretix.InShop.Designer.GUI.ExchangeProtocol", "Exceptions.xml");

            XmlDocument doc = new XmlDocument();

            doc.Load(excepStream);

            XmlNodeList xNodes = doc.SelectNodes("/Exceptions/ItemError");

            foreach (XmlNode xNode in xNodes)
            {
                ErrorIdent ident = new ErrorIdent();

                ident.load(xNode);

                list.Add(ident);

            }

            return list;


        }
        /// <summary>
        /// ressolveErrorType must run before the ID2 steps below, because it is the only place that
        /// sets _ident.
        /// </summary>
        public void load(XmlNode node)
        {
            this.ErrorType = Functions.getNodeValue(node, "strError");
            this.Description = Functions.getNodeValue(node, "strErrorDescription");
            this.ExternalID = Functions.getNodeValue(node, "strExternalID");
            this.Action = Functions.getNodeValue(node, "strAction");
            this.ProtocolIdentity = Functions.getNodeValue(node, "strProtocolIdentity");
            // A missing or non-numeric intISObjectType yields the default of 0.
            this.ISObjectType = Functions.AsIntegerDef(Functions.getNodeValue(node, "intISObjectType"), 0);

            this.ressolveErrorType();

            if (
                        (this._ident != null)
                    &&  (!string.IsNullOrEmpty(_ident.id2Regex))
                    &&  (!string.IsNullOrEmpty(ProtocolIdentity))
                )
            {

                // ID2 is taken from ProtocolIdentity first; the next block falls back to
                // Description only when that search gave nothing.
                this.ID2 = findValueByRegular(this.ProtocolIdentity, _ident.id2Regex);
            }

            if (
                        (this._ident != null)
                    &&  (!string.IsNullOrEmpty(_ident.id2Regex))
                    &&  (string.IsNullOrEmpty(ID2))
                )
            {
                this.ID2 = findValueByRegular(this.Description, _ident.id2Regex);
            }
        }


        /// <summary>
        /// Returns the text of the first capture group. A pattern without a capture group returns
        /// null, so id2 patterns need one.
        /// </summary>
        private string findValueByRegular(string value, string reg)
        {

            Regex r = new Regex(reg);

            Match m = r.Match(value);

            if (m.Groups != null && m.Groups.Count > 1)
                return m.Groups[1].Value;
            else
                return null;

        }

        /// <summary>
        /// Czech display captions for the known types. Paired types, for example
        /// EACTIVESAVERULEINCATEGORY and EUSEDSAVERULEINCATEGORY, share a caption, and any type
        /// without a case returns its enum name.
        /// </summary>
        public static string getErrorTypeCaption(ErrorTypeEnum value)
        {
            switch (value)
            {
                case ErrorTypeEnum.UNKNOWN:
                    return "Neznámá chyba";
                case ErrorTypeEnum.EDBITMNOTEXISTS:
                    return "Položka v DB nenalezena";
                case ErrorTypeEnum.EEXCHANGEITEMMISSING:
                    return "V Xml souboru chybí vyžadovaný uzel";
                case ErrorTypeEnum.PRIMARYKEYVIOLATION:
                    return "Duplicita primárního klíče, záznam již existuje";
                case ErrorTypeEnum.FOREIGNKEYCONSTRAINTVIOLATIONINSERT:
                    return "Nelze přidat záznam kvůli vazbě na jinou tabulku";
                case ErrorTypeEnum.FOREIGNKEYCONSTRAINTVIOLATIONUPDATE:
                    return "Nelze změnit záznam kvůli vazbě na jinou tabulku";
                case ErrorTypeEnum.FOREIGNKEYCONSTRAINTVIOLATIONDELETE:
                    return "Nelze odstranit záznam kvůli existujícím vazbám na jinou tabulku";
                case ErrorTypeEnum.DUPLICATECATALOGUENUMBER:
                    return "Duplicitní katalogové číslo";
                case ErrorTypeEnum.EDELETELASTCATEGORIZATION:
                    return "Nelze smazat jediné existující členění";
                case ErrorTypeEnum.EDELETELASTDEPARTMENT:
                    return "Nelze smazat jediné existující oddělení";
                case ErrorTypeEnum.EACTIVESAVERULEINCATEGORY:
                case ErrorTypeEnum.EUSEDSAVERULEINCATEGORY:
                    return "Nelze smazat kategorii s aktivními pravidly pro produkty";
                case ErrorTypeEnum.EACTIVESAVERULEINSUBCATEGORY:
                case ErrorTypeEnum.EUSEDSAVERULEINSUBCATEGORY:
                    return "Nelze smazat kategorii s podkategoriemi obsahujícímí aktivní pravidla pro produkty";
                case ErrorTypeEnum.EACTIVESAVERULEINPROPERTY:
                case ErrorTypeEnum.EUSEDSAVERULEINPROPERTY:
                    return "Nelze smazat parametr s aktivními pravidly pro produkty";
                case ErrorTypeEnum.EACCOUNTALREADYEXISTS:
                    return "Zákazník (účet) již existuje";
                case ErrorTypeEnum.INVALIDNULLVALUE:
                    return "Nelze vložit prázdnou hodnotu (NULL)";
                case ErrorTypeEnum.UPDATINGMISSINGORDER:
                    return "Při aktualizaci stavu objednávek nelze vytvářet nové";
                case ErrorTypeEnum.ACCOUNTHASORDERS:
                    return "Nelze odstranit zákazníka (účet) s objednávkami";
                case ErrorTypeEnum.OTHERDBERROR:
                    return "Databázová chyba";
                case ErrorTypeEnum.CONFLICTINGUPDATE:
                    return "Konfliktní změna";

                default:
                    return value.ToString();
            }
        }

        /// <summary>
        /// Classification is tried in a fixed order: the EExchangeItemMissing prefix, then fixed
        /// type names found anywhere in Description, then the loaded rules, and finally the
        /// ESQLError fallback. Only the rule branch sets Caption, remarksTable and _ident.
        /// errorRemark and remarksTable are reset first, so calling this again does not keep old
        /// remarks.
        /// </summary>
        private void ressolveErrorType()
        {
            ErrorTypeEnum result = ErrorTypeEnum.UNKNOWN;

            this.errorRemark = string.Empty;
            this.remarksTable = null;

            if (this.Description.StartsWith("EExchangeItemMissing"))
            {
                result = ErrorTypeEnum.EEXCHANGEITEMMISSING;

                // Skips the prefix plus one separator character. For example,
                // "EExchangeItemMissing: Name Not found in Xml! more" gives s1 " Name Not found in
                // Xml! more".
                string s1 = Description.Substring("EExchangeItemMissing".Length + 1);

                // The remark ends at the first '!' or, failing that, at "v Quaretix.". If neither
                // is found, the remark stays empty.
                int i1 = s1.IndexOf('!');

                if (i1 == -1)
                    i1 = s1.IndexOf("v Quaretix.");

                // Continuing the example, the '!' cut gives " Name Not found in Xml", and the
                // correction below rewrites it into the Czech form with the node name in quotes.
                if (i1 != -1)
                    this.errorRemark = s1.Substring(0, i1);

                // correction
                if (this.errorRemark.Contains("Not found in Xml"))
                {
                    this.errorRemark = "Uzel \"" + this.errorRemark.Replace("Not found in Xml", "\" chybí v XML souboru");
                }
            }
            else if (this.Description.Contains("EDELETELASTCATEGORIZATION"))
            {
                this.knownErrorType = ErrorTypeEnum.EDELETELASTCATEGORIZATION;
                this.knownErrorTypeStr = this.knownErrorType.ToString();

            }
            else if (this.Description.Contains("EACTIVESAVERULEINCATEGORY"))
            {
                this.knownErrorType = ErrorTypeEnum.EACTIVESAVERULEINCATEGORY;
                this.knownErrorTypeStr = this.knownErrorType.ToString();

            }
            else if (this.Description.Contains("EACTIVESAVERULEINPROPERTY"))
            {
                this.knownErrorType = ErrorTypeEnum.EACTIVESAVERULEINPROPERTY;
                this.knownErrorTypeStr = this.knownErrorType.ToString();

            }
            else if (this.Description.Contains("EUSEDSAVERULEINPROPERTY"))
            {
                this.knownErrorType = ErrorTypeEnum.EUSEDSAVERULEINPROPERTY;
                this.knownErrorTypeStr = this.knownErrorType.ToString();

            }
            else if (this.Description.Contains("EACTIVESAVERULEINSUBCATEGORY"))
            {
                this.knownErrorType = ErrorTypeEnum.EACTIVESAVERULEINSUBCATEGORY;
                this.knownErrorTypeStr = this.knownErrorType.ToString();

            }
            else if (this.Description.Contains("EUSEDSAVERULEINCATEGORY"))
            {
                this.knownErrorType = ErrorTypeEnum.EUSEDSAVERULEINCATEGORY;
                this.knownErrorTypeStr = this.knownErrorType.ToString();
            }
            else if (this.Description.Contains("EUSEDSAVERULEINSUBCATEGORY"))
            {
                this.knownErrorType = ErrorTypeEnum.EUSEDSAVERULEINSUBCATEGORY;
                this.knownErrorTypeStr = this.knownErrorType.ToString();

            }
            else
            {

                // The first rule that matches wins, so more specific rules must come earlier in
                // the XML.
                foreach (ErrorIdent ident in errorIdents)
                {

                    bool matching = false;

                    if (!ident.markerIsRegular)
                        matching = Description.Contains(ident.marker);
                    else
                    {

                        Regex rm = new Regex(ident.marker);

                        matching = rm.IsMatch(Description);

                    }

                    if (matching && !string.IsNullOrEmpty(ident.forAction))
                    {
                        // Both sides are lowered before comparing, so "Insert" and "INSERT" match
                        // each other.
                        matching = ident.forAction.ToLower() == this.Action.ToLower();
                    }


                    if (matching)
                    {
                        this.knownErrorType = ident.resultingType;
                        this.Caption = ident.caption;

                        // A match whose type name is not an enum member becomes OTHERKNOWNERROR.
                        // This keeps it apart from descriptions that no rule matched, while
                        // knownErrorTypeStr below keeps the rule's own type name for tip lookups.
                        if (this.knownErrorType == ErrorTypeEnum.UNKNOWN)
                            this.knownErrorType = ErrorTypeEnum.OTHERKNOWNERROR;

                        this.knownErrorTypeStr = ident.strType;

                        string regular = ident.regular;


                        this._ident = ident;    // used later

                        // A matched rule without a params pattern ends classification with no
                        // remarks.
                        if (string.IsNullOrEmpty(regular))
                            return;

                        // parsing of
                        Regex r = new Regex(regular);

                        Match m = r.Match(Description);

                        if (m.Success)
                        {
                            this.remarksTable = new RemarksTable();

                            // Empty groups are skipped, and a group beyond the label count gets an
                            // empty caption. Example: groups "ORDERS" and "15" with labels
                            // "Table;Id" give remarks (Table, ORDERS) and (Id, 15) and the remark
                            // text "Table: ORDERS, Id: 15".
                            string[] labels = ident.labels.Split(';');
                            for (int i = 1; i < m.Groups.Count; i++)
                            {
                                Group g = m.Groups[i];
                                string labelCaption = string.Empty;

                                if (!string.IsNullOrEmpty(g.Value))
                                {
                                    if (i - 1 < labels.Length)
                                        labelCaption = labels[i - 1];

                                    this.remarksTable.Add(labelCaption, g.Value);

                                    if (!string.IsNullOrEmpty(labelCaption))
                                    {
                                        this.errorRemark += labelCaption;
                                        this.errorRemark += ": ";
                                    }

                                    this.errorRemark += g.Value;

                                    // The separator depends only on the group position, not on
                                    // whether a later group is empty.
                                    if (i < (m.Groups.Count - 1))
                                        this.errorRemark += ", ";

                                }
                            }
                        }

                        return;
                    }

                }

                // Reached only when no rule matched: SQL errors still get a generic database type,
                // and every other item keeps its earlier knownErrorType.
                if (this.ErrorType == "ESQLError")
                {
                    this.knownErrorType = ErrorTypeEnum.OTHERDBERROR;
                }
            }

            return;
        }

        /// <summary>
        /// Compares enum names with the upper-cased text, so "PrimaryKeyViolation" yields
        /// PRIMARYKEYVIOLATION. Any text that names no member yields UNKNOWN.
        /// </summary>
        internal static ErrorTypeEnum getErrorType(string strType)
        {
            foreach (ErrorTypeEnum val in Enum.GetValues(typeof(ErrorTypeEnum)))
            {
                if (val.ToString() == strType.ToUpper())
                {
                    // return it
                    return val;
                }
            }

            return ErrorTypeEnum.UNKNOWN;

        }
    }

    /// <summary>
    /// Short and long help text for one error key.
    /// </summary>
    class ErrorTip
    {
        public string shortText;
        public string longText;

        public ErrorTip(string s1, string s2)
        {
            this.shortText = s1;
            this.longText = s2;
        }
    }

    /// <summary>
    /// Help tips keyed by upper-cased strings of the form [ACTION or table$:$]TYPE[$;$VALUE...].
    /// Lookups drop trailing values until a key matches.
    /// </summary>
    class ErrorTips : Dictionary<string, ErrorTip>
    {
        public string LangCode;

        /// <summary>
        /// Keys are upper-cased on insert and on lookup, so matching ignores case. When a key
        /// repeats, the first entry is kept.
        /// </summary>
        public void Add(string key, string shortText, string longText)
        {
            if (!base.ContainsKey(key.ToUpper()))
                base.Add(key.ToUpper(), new ErrorTip(shortText, longText));
        }

        /// <summary>
        /// Removes the last "$;$" group. A key with no separator, or one that starts with it, gives
        /// null, which ends the fallback in getItem.
        /// </summary>
        private string getShortenKey(string s)
        {
            // cut last group
            int p = s.LastIndexOf("$;$");

            if (p > 0)
                return s.Substring(0, p);
            else
                return null;
        }

        /// <summary>
        /// Falls back from the most specific key to the bare type. Example:
        /// "EUSEDSAVERULEINPROPERTY$;$COLOR$;$RED" is tried, then
        /// "EUSEDSAVERULEINPROPERTY$;$COLOR", then "EUSEDSAVERULEINPROPERTY", and then null is
        /// returned. A "$:$" prefix is never removed here.
        /// </summary>
        public ErrorTip getItem(string key)
        {
            string _key = key.ToUpper();

            if (this.ContainsKey(_key))
                return this[_key];
            else
            {
                while (true)
                {
                    string _key2 = getShortenKey(_key);

                    if (string.IsNullOrEmpty(_key2))
                        return null;
                    else if (this.ContainsKey(_key2))
                        return this[_key2];
                    else
                        _key = _key2;
                }
            }
        }

        /// <summary>
        /// Builds the key from the type and the remark values, then tries it with the action prefix
        /// and afterwards without it. Each attempt runs the full fallback chain of getItem(string).
        /// </summary>
        public ErrorTip getItem(ErrorItem errItem)
        {
            string remarkedKey = errItem.knownErrorTypeStr;

            // Note: knownErrorTypeStr is equivalent to knownErrorType.ToString() ... but more suitable for lookup 
            if (string.IsNullOrEmpty(remarkedKey))
                remarkedKey = errItem.knownErrorType.ToString();


            if (errItem.remarksTable != null)
            {
                int i = 0;
                // The counter reaches 6 after the sixth value has been appended, so at most six
                // remark values go into the key.
                foreach (RemarkItem ri in errItem.remarksTable)
                {
                    remarkedKey += "$;$";
                    remarkedKey += ri.value;

                    i++;
                    if (i > 5)
                    {
                        break; // enough to have here 5 (1 is already added at the beginning of this row
                    }
                    
                }
            }

            // Matches entries whose table attribute holds the action name, because load joins
            // table and id with the same "$:$" separator.
            string remarkedKeyWitAction = errItem.Action.ToUpper() + "$:$" + remarkedKey;


            ErrorTip item = this.getItem(remarkedKeyWitAction);

            if (item != null)
                return item;
            else
                // now try without extended exception remark ... withlimited up to 5
                return this.getItem(remarkedKey);
        }

        public void load(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            load(doc);
        }

        /// <summary>
        /// A missing stream, such as an absent optional tip file, leaves the table unchanged
        /// instead of failing.
        /// </summary>
        public void load(Stream stream)
        {
            // skip if no such doc; Not exists
            if (stream == null)
                return;

            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            load(doc);
        }

        /// <summary>
        /// Reads every child of the root element. The optional table attribute becomes a "$:$"
        /// prefix, and the ';'-separated params attribute becomes "$;$" groups. Example: id
        /// "PRIMARYKEYVIOLATION", table "Orders" and params "a;b" store
        /// "ORDERS$:$PRIMARYKEYVIOLATION$;$A$;$B" plus one key for each further sequence that
        /// permutateArray returns.
        /// </summary>
        private void load(XmlDocument doc)
        {
            XmlNodeList nodes = doc.SelectNodes("/*/*");

            foreach (XmlNode n in nodes)
            {
                string id = Functions.getNodeValue(n, "@id");
                string table = Functions.getNodeValue(n, "@table");
                string ps = Functions.getNodeValue(n, "@params");

                string sh = Functions.getNodeValue(n, "short");
                string lo = Functions.getNodeValue(n, "long");

                string primKey = id;

                List<string> allParams = new List<string>();

                if (!string.IsNullOrEmpty(ps))
                {
                    string[] psa = ps.Split(';');

                    // Every sequence returned for the parameter array is stored under its own key,
                    // so one tip entry can answer several value orders.
                    var permutation = Functions.permutateArray(psa);

                    foreach (var x in permutation)
                    {
                        allParams.Add(string.Join("$;$", x));
                    }
                }
                else
                    allParams.Add("");


                if (!string.IsNullOrEmpty(table))
                    primKey = table + "$:$" + primKey;


                foreach (string par in allParams)
                {
                    string key = primKey;

                    if (!string.IsNullOrEmpty(par))
                    {
                        key += "$;$";
                        key += par.ToUpper();
                    }

                    this.Add(key, sh, lo);
                }
            }
        }

        /// <summary>
        /// Same key building as for ErrorItem, with at most six remark values but without the
        /// action prefix. A null or empty type string gives null instead of a lookup.
        /// </summary>
        internal ErrorTip getItem(ProtocolException exception)
        {
            string remarkedKey = exception.knownErrorTypeStr;


            if (exception.remarksTable != null)
            {
                int i = 0;
                foreach (RemarkItem ri in exception.remarksTable)
                {
                    remarkedKey += "$;$";
                    remarkedKey += ri.value;

                    i++;
                    if (i > 5)
                    {
                        break; // enough to have here 5 (1 is already added at the beginning of this row
                    }

                }
            }

            if (!string.IsNullOrEmpty(remarkedKey))
                return getItem(remarkedKey);
            else
                return null;
        }

        /// <summary>
        /// Vrátí položku s nápovědou na základě typu chyby a jejích atributů (FormException).
        /// </summary>
        internal ErrorTip getItem(ExceptionDescriptor exception)
        {
            string sKey = exception.knownErrorTypeStr; // Řídící klíč

            if (exception.remarksTable != null)
            {
                int iIndex = 0;

                foreach (var remark in exception.remarksTable)
                {
                    sKey += "$;$";
                    sKey += remark.value;

                    iIndex++;
                    if (iIndex > 5) // Více než šest atributů není možné uvažovat
                        break;
                }
            }

            if (!string.IsNullOrEmpty(sKey))
                return getItem(sKey);
            else
                return null;
        }
    }
    /// <summary>
    /// Loads a protocol file and answers summary questions across all of its sections; each
    /// property is computed again from the sections on every access.
    /// </summary>
    public class ExchangeProtocol
    {

        internal List<ProtocolSection> sections = new List<ProtocolSection>();
        private bool _unreadable = false;

        /// <summary>
        /// A file that cannot be loaded is reported as an exception that wraps the original error.
        /// A root of PROTOCOLS with PROTOCOL children gives one section per child. Otherwise a
        /// single PROTOCOL root is read, and a file with neither leaves Sections empty.
        /// </summary>
        public ExchangeProtocol(
            string fileName,
            Quaretix.InShop.Designer.Languages.LanguageManager languageManager
            )
        {
            sections = new List<ProtocolSection>();

            XmlDocument doc = new XmlDocument();

            bool loaded = true;

            try
            {
                doc.Load(fileName);
            }
            catch (Exception ex)
            {
                loaded = false;
                UnReadable = true;

                throw new Exception(
                    "Nelze načíst soubor protokolu " + fileName + "!", ex);
            }

            if (loaded)
            {
                XmlNodeList sectionNodes = doc.SelectNodes("/PROTOCOLS/PROTOCOL");

                if (sectionNodes.Count > 0)
                {
                    foreach (XmlNode node in sectionNodes)
                    {
                        ProtocolSection section = new ProtocolSection();

                        // The language manager is set before load so that it is already in place
                        // while the section reads its node.
                        section.LanguageManager = languageManager;

                        

                        section.load(node);

                        sections.Add(section);
                    }
                }
                else
                {
                    XmlNode secNode = doc.SelectSingleNode("/PROTOCOL");

                    if (secNode != null)
                    {

                        ProtocolSection section = new ProtocolSection();

                        section.LanguageManager = languageManager;
                        

                        section.load(secNode);

                        sections.Add(section);
                    }
                }
            }
        }

        public DateTime StartTime
        {
            get
            {
                return this.getStartTime();
            }
        }

        public bool UnReadable
        {
            get
            {
                return this._unreadable;
            }
            private set
            {
                this._unreadable = value;
            }
        }

        public bool WasError
        {
            get
            {
                return this.getWasError();
            }
        }


        public bool WithErrorItems
        {
            get
            {
                return this.getWithErrorItems();
            }
        }


        public bool Cancelled
        {
            get
            {
                return this.getCancelled();
            }
        }


        public List<ProtocolSection> Sections
        {
            get
            {
                return this.sections;
            }
        }


        public bool Aborted
        {
            get
            {
                return this.getAborted();
            }
        }


        public ProtocolException FirstException
        {
            get
            {
                return this.getFirstException();
            }
        }


        public ProtocolSection FirstErrorSection
        {
            get
            {
                return this.getFirstErrorSection();
            }
        }


        public string FirstErrorActionName
        {
            get
            {
                return this.getFirstErrorActionName();
            }
        }


        internal List<ErrorItem> ErrorneousItems
        {
            get
            {
                return getAllErrorItems();
            }
        }


        public DateTime LastTime
        {
            get
            {
                return this.getLastTime();
            }
        }


        public string ManagerVersion
        {
            get
            {
                return this.getManagerVersion();
            }
        }

        public string ExchangeType
        {
            get
            {
                return this.getExchangeType();
            }
        }

        public string Method
        {
            get
            {
                return this.getMethod();
            }
        }



        /// <summary>
        /// ExchangeType, Method and StartTime come from the first section, while LastTime and
        /// ManagerVersion come from the last one. With no sections they return empty strings or
        /// DateTime.MinValue.
        /// </summary>
        private string getExchangeType()
        {
            if (sections != null && sections.Count > 0)
            {
                return sections[0].ExchangeType;
            }
            else
                return string.Empty;
        }

        private string getMethod()
        {
            if (sections != null && sections.Count > 0)
            {
                return sections[0].Method;
            }
            else
                return string.Empty;
        }

        private DateTime getStartTime()
        {

            if (sections != null && sections.Count > 0)
            {
                return sections[0].StartTime;
            }
            else
                return DateTime.MinValue;

        }

        private DateTime getLastTime()
        {
            if (sections != null && sections.Count > 0)
            {
                return sections[sections.Count - 1].lastTime;
            }
            else
                return DateTime.MinValue;
        }
        private string getManagerVersion()
        {
            if (sections != null && sections.Count > 0)
            {
                return sections[sections.Count - 1].ManagerVersion;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// True as soon as any section reports an error; the Cancelled, Aborted and WithErrorItems
        /// checks below follow the same pattern.
        /// </summary>
        private bool getWasError()
        {
            bool wasErr = false;

            foreach (ProtocolSection section in this.sections)
            {
                if (section.WasError) return true;
            }

            return false;
        }

        private bool getWithErrorItems()
        {
            bool wasErr = false;

            foreach (ProtocolSection section in this.sections)
            {
                if (section.WithErrorItems) return true;
            }

            return false;
        }

        private bool getCancelled()
        {
            bool wasCancelled = false;

            foreach (ProtocolSection section in this.sections)
            {
                if (section.Cancelled) return true;
            }

            return false;
        }

        private bool getAborted()
        {
            bool wasAborted = false;

            foreach (ProtocolSection section in this.sections)
            {
                if (section.Aborted) return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null instead of an empty list both when no section has error items and when the
        /// collected list is empty, so callers must check for null.
        /// </summary>
        private List<ErrorItem> getAllErrorItems()
        {
            if (WithErrorItems)
            {
                List<ErrorItem> itemList = new List<ErrorItem>();

                foreach (ProtocolSection section in this.sections)
                {
                    if (section.ErrorneousItemsCount > 0)
                        itemList.AddRange(section.ErrorneousItems);
                }

                if (itemList.Count == 0)
                    return null;
                else
                    return itemList;
            }
            else
                return null;
        }

        /// <summary>
        /// Sections are searched in file order, so the result is the earliest section's first
        /// exception; getFirstErrorSection returns that same section.
        /// </summary>
        private ProtocolException getFirstException()
        {
            bool wasCancelled = false;

            foreach (ProtocolSection section in this.sections)
            {
                ProtocolException exn = section.firstException;

                if (exn != null)
                    return exn;
            }

            return null;
        }


        private ProtocolSection getFirstErrorSection()
        {
            foreach (ProtocolSection section in this.sections)
            {
                ProtocolException exn = section.firstException;

                if (exn != null)
                    return section;
            }

            return null;
        }

        /// <summary>
        /// Returns the first non-empty failed action name in section order, or null. The FTP and
        /// WWW address getters below follow the same rule.
        /// </summary>
        private string getFirstErrorActionName()
        {
            foreach (ProtocolSection section in this.sections)
            {
                if (!string.IsNullOrEmpty(section.FirstFailedActionName))
                    return section.FirstFailedActionName;
            }

            return null;
        }

        public string FirstFTPAddress
        {
            get
            {
                return this.getFirstFTPAddress();
            }
        }


        private string getFirstFTPAddress()
        {
            foreach (ProtocolSection section in this.sections)
            {
                if (!string.IsNullOrEmpty(section.FTPAddress))
                    return section.FTPAddress;
            }

            return null;
        }

        public string FirstWWWAddress
        {
            get
            {
                return this.getFirstWWWAddress();
            }
        }


        private string getFirstWWWAddress()
        {
            foreach (ProtocolSection section in this.sections)
            {
                if (!string.IsNullOrEmpty(section.WWWAddress))
                    return section.WWWAddress;
            }

            return null;
        }
    }
}
