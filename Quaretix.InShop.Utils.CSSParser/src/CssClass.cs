/*
 * Models parsed CSS as styles that hold ordered lists of name/value elements, plus generic
 * at-rules and a Google Fonts @import rule. BaseStyle looks up same-named elements, rewrites them
 * as a single value or as a fallback chain, and diffs itself against another style using
 * BaseElement's property-aware value comparison and exact source comparison. BaseElement keeps
 * raw, source, saved and inherited values; its edit state is derived by comparing the current
 * value with the saved and inherited ones. GoogleImportRule pulls the family list out of an import
 * URL, merges families and forms from another import, and then rebuilds its URL and raw data in
 * that order. ReplaceVariables substitutes @name tokens from a variable dictionary.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// A named rule whose elements stay in declaration order; several elements may share a name,
    /// and SetElementValue and GetDiff rely on that order to tell a fallback entry from the value
    /// entry after it.
    /// </summary>
    public class BaseStyle
    {
        string name = string.Empty;
        string rawData = string.Empty;
        string comment = string.Empty;

        /// <summary>
        /// Elements returns this same list instance rather than a copy, so callers can add or
        /// remove entries directly even though the property has no setter.
        /// </summary>
        List<BaseElement> elements = new List<BaseElement>();
        /// <summary>
        /// When this is set to Comment, ToString returns RawData instead of a rule preview.
        /// </summary>
        StyleType elementType = StyleType.Style;

        public string Name { get { return name; } set { name = value; } }
        public string RawData { get { return rawData; } set { rawData = value; } }
        public string Comment { get { return comment; } set { comment = value; } }
        public StyleType ElementType { get { return elementType; } set { elementType = value; } }
        public List<BaseElement> Elements { get { return elements; } }

        /// <summary>
        /// Returns the first element whose name matches under a case-sensitive string.Compare, or
        /// null when none matches; later duplicates are ignored.
        /// </summary>
        public BaseElement GetElement(string elementName)
        {
            BaseElement element = null;
            foreach (BaseElement e in Elements)
                if (string.Compare(e.Name, elementName) == 0)
                {
                    element = e;
                    break;
                }
            return element;
        }

        public override string ToString()
        {
            if (ElementType == StyleType.Comment)
                return RawData;
            else
            {
                // Only the first two elements are shown. For example, name "p" with elements a:1,
                // b:2 and c:3 gives "p {a:1; b:2...}", while an empty list gives "p {}".
                string preview = string.Empty;
                for (int i = 0; i < Math.Min(Elements.Count, 2); i++)
                {
                    BaseElement e = Elements[i];
                    if (preview != string.Empty) preview += "; ";
                    preview += e.ToString();
                }
                if (Elements.Count > 2) preview += "...";
                return Name + " {" + preview + "}";
            }
        }

        /// <summary>
        /// Builds a new list of every match in declaration order, so removing entries from the
        /// result does not touch Elements.
        /// </summary>
        public List<BaseElement> GetElements(string elementName)
        {
            List<BaseElement> list = new List<BaseElement>();
            foreach (BaseElement e in Elements)
                if (string.Compare(e.Name, elementName) == 0)
                {
                    list.Add(e);
                }
            return list;
        }

        /// <summary>
        /// With a fallback, the name ends up with exactly two entries: the first holds the fallback
        /// and the second holds the value. Without one, it ends up with a single entry. The element
        /// that carries the value is returned. For example, with three "color" entries c1, c2, c3,
        /// fallback "red" and value "x", c1 becomes "red", c2 becomes "x", c3 is removed, and c2 is
        /// returned.
        /// </summary>
        public BaseElement SetElementValue(string elementName, string value, string fallBackValue)
        {
            List<BaseElement> list = GetElements(elementName);
            if (!string.IsNullOrEmpty(fallBackValue))
            {
                if (list.Count == 0)
                {
                    // Only elements created here are flagged IsAdded; existing entries that are
                    // reused keep whatever flag they already had.
                    BaseElement newFallback = new BaseElement(); newFallback.Name = elementName; newFallback.RawValue = fallBackValue; newFallback.IsAdded = true;
                    this.elements.Add(newFallback);
                    BaseElement newElement = new BaseElement(); newElement.Name = elementName; newElement.RawValue = value; newElement.IsAdded = true;
                    this.elements.Add(newElement);
                    return newElement;
                }
                else if (list.Count == 1)
                {
                    BaseElement e = list[0];
                    // The single existing entry is turned into the fallback and the new value
                    // entry is appended at the end of Elements, so it may not sit right next to
                    // the fallback if other declarations follow.
                    e.RawValue = fallBackValue;
                    BaseElement newElement = new BaseElement(); newElement.Name = elementName; newElement.RawValue = value; newElement.IsAdded = true;
                    this.elements.Add(newElement);
                    return newElement;
                }
                else
                {
                    BaseElement e = list[0];
                    e.RawValue = fallBackValue;
                    BaseElement newElement = list[1];
                    newElement.RawValue = value;
                    // Walks backwards from the last match down to index 2, so earlier indexes stay
                    // valid while the list shrinks. BaseElement does not override Equals, so
                    // Remove deletes that exact instance from Elements.
                    for (int i = list.Count - 1; i > 1; i--)
                    {
                        BaseElement e_ = list[i];
                        list.RemoveAt(i);
                        this.Elements.Remove(e_);
                    }
                    return newElement;
                }
            }
            else
            {
                if (list.Count == 0)
                {
                    BaseElement newElement = new BaseElement(); newElement.Name = elementName; newElement.RawValue = value; newElement.IsAdded = true;
                    this.elements.Add(newElement);
                    return newElement;
                }
                else
                {
                    BaseElement e = list[0];
                    e.RawValue = value;
                    // Keeps only the first match: every later duplicate is removed from Elements,
                    // last to first.
                    for (int i = list.Count - 1; i > 0; i--)
                    {
                        BaseElement e_ = list[i];
                        list.RemoveAt(i);
                        this.Elements.Remove(e_);
                    }
                    return e;
                }
            }
        }

        /// <summary>
        /// A null array falls back to the single-value path. Otherwise the fallbacks are followed
        /// by the value, so the value lands in the last same-named entry. An empty array yields
        /// just the value.
        /// </summary>
        public BaseElement SetElementValue(string elementName, string value, string[] fallBackValues)
        {
            if (fallBackValues == null)
                return SetElementValue(elementName, value, string.Empty);
            else
            {
                List<string> values = new List<string>();
                values.AddRange(fallBackValues);
                values.Add(value);
                return SetElementValues(elementName, values.ToArray());
            }
        }

        /// <summary>
        /// Assigns values to existing same-named elements by position, appends new elements when
        /// there are more values than entries, and removes surplus entries. It returns the last
        /// element written, or null when values is empty; in that case every existing entry is
        /// removed. Elements created here keep IsAdded false.
        /// </summary>
        internal BaseElement SetElementValues(string elementName, string[] values)
        {
            List<BaseElement> list = GetElements(elementName);
            BaseElement lastAdded = null;
            for (int i = 0; i < values.Length; i++)
            {
                BaseElement elem = null;
                if (i >= list.Count)
                {
                    elem = new BaseElement();
                    elem.Name = elementName;
                    Elements.Add(elem);
                }
                else
                {
                    elem = list[i];
                }
                elem.RawValue = values[i];
                lastAdded = elem;
            }
            // Surplus entries are removed only from Elements; the local list is not used
            // afterwards.
            for (int i = values.Length; i < list.Count; i++)
            {
                BaseElement elem = list[i];
                Elements.Remove(elem);
            }
            return lastAdded;
        }

        /// <summary>
        /// Only "background" and "color" are compared as multi-entry groups in GetDiff; every other
        /// name is compared by its first occurrence only.
        /// </summary>
        static bool CanHaveMoreValues(BaseElement element)
        {
            if (element.Name == "background" ||
                element.Name == "color"
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Passing null skips collecting unchanged url() elements.
        /// </summary>
        internal List<BaseElement> GetDiff(BaseStyle originalStyle)
        {
            List<BaseElement> unused = null;
            return GetDiff(originalStyle, ref unused);
        }

        /// <summary>
        /// Each distinct name is handled once, at its first occurrence in this style. Names that
        /// exist only in originalStyle are never reported. An element counts as changed when its
        /// value differs by EqualsValue or its SourceValue differs.
        /// </summary>
        internal List<BaseElement> GetDiff(BaseStyle originalStyle, ref List<BaseElement> unchangedUrls)
        {
            List<BaseElement> diff = new List<BaseElement>();
            Dictionary<string, bool> alreadyChecked = new Dictionary<string, bool>();
            foreach (BaseElement element in Elements)
            {
                if (!alreadyChecked.ContainsKey(element.Name))
                {
                    alreadyChecked.Add(element.Name, true);
                    if (CanHaveMoreValues(element))
                    {
                        List<BaseElement> elements1 = this.GetElements(element.Name);
                        List<BaseElement> elements2 = originalStyle.GetElements(element.Name);
                        // A different number of entries in a multi-entry group puts the whole
                        // group into the diff, with no per-entry comparison.
                        if (elements1.Count != elements2.Count)
                        {
                            diff.AddRange(elements1);
                        }
                        else
                        {
                            for (int i = 0; i < elements1.Count; i++)
                            {
                                if (!elements1[i].EqualsValue(elements2[i]) ||
                                    !elements1[i].EqualsSource(elements2[i]))
                                {
                                    diff.AddRange(elements1);
                                    break;
                                }
                                else
                                {
                                    if (unchangedUrls != null)
                                    {
                                        // Only url() references that are not data URIs are
                                        // collected, and only when the caller passed a list.
                                        if (element.RawValue.Contains("url(") && !element.RawValue.Contains("url(data:"))
                                            unchangedUrls.Add(element);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        BaseElement oe = originalStyle.GetElement(element.Name);
                        // A name missing from the original counts as changed; the short-circuit
                        // also keeps EqualsSource from running with null.
                        if ((oe == null || !element.EqualsValue(oe)) ||
                            !element.EqualsSource(oe)
                            )
                        {
                            diff.Add(element);
                        }
                        else
                        {
                            if (unchangedUrls != null)
                            {
                                if (element.RawValue.Contains("url(") && !element.RawValue.Contains("url(data:"))
                                    unchangedUrls.Add(element);
                            }
                        }
                    }
                }
            }
            return diff;
        }

    }

    /// <summary>
    /// A generic at-rule holding its name, the raw text after it and its block content. The copy
    /// constructor copies these three strings.
    /// </summary>
    public class BaseAtRule
    {
        public BaseAtRule(BaseAtRule rule)
        {
            this.Name = rule.Name;
            this.RawData = rule.RawData;
            this.BlockData = rule.BlockData;
        }

        public BaseAtRule() { }

        public string Name { get; set; }

        public string RawData { get; set; }

        public string BlockData { get; set; }

    }

    public class GoogleImportRule : BaseAtRule
    {
        public string Url { get; private set; }
        public List<string> Families { get; private set; }
        public string OtherQueryParts { get; private set; }

        public GoogleImportRule(BaseAtRule source)
        {
            if (source.Name != "@import") throw new ArgumentException("Source @rule is not import");
            this.Name = source.Name;
            this.RawData = source.RawData;
            this.BlockData = source.BlockData;
            
            //parse url
            this.Url = repairUrl(parseUrl(RawData));
            //parse families
            string otherQueryParts;
            this.Families = parseFamilies(Url, out otherQueryParts);
            this.OtherQueryParts = otherQueryParts;
        }

        /// <summary>
        /// In the url(...) form, the first token (the url word) is skipped, "(" starts accumulation
        /// over, and ")" ends it with the trimmed text. Any other form just has its surrounding
        /// quotes stripped.
        /// </summary>
        static string parseUrl(string data)
        {
            string trimmed = data.Trim();
            if (trimmed.StartsWith("url("))
            {
                var st = new StringTokenizer(trimmed);
                var token = st.Next();
                string url = string.Empty;
                bool first = true;
                while (token != null && token.Kind != TokenKind.EOF)
                {
                    if (token.Kind == TokenKind.Symbol)
                    {
                        if (token.Value == "(")
                        {
                            url = string.Empty;
                        }
                        else
                        {
                            if (token.Value == ")")
                            {
                                return url.Trim();
                            }
                            else
                            {
                                if (token.Kind == TokenKind.QuotedString)
                                    return removeQuotes(token.Value);
                                else
                                    url += token.Value;
                            }
                        }
                    }
                    else
                    {
                        if (!first)
                            url += token.Value;
                    }
                    token = st.Next();
                    first = false;
                }
                return removeQuotes(url);
            }
            else
            {
                trimmed = removeQuotes(trimmed);
                return trimmed;
            }
        }

        /// <summary>
        /// Drops a trailing ")" unless the text starts with "(", then drops a trailing double
        /// quote. For example, abc") becomes abc.
        /// </summary>
        static string repairUrl(string url)
        {
            string repaired = url;
            if (repaired.EndsWith(")") && !repaired.StartsWith("("))
                repaired = repaired.Substring(0, repaired.Length - 1);
            if (repaired.EndsWith("\""))
                repaired = repaired.Substring(0, repaired.Length - 1);
            return repaired;
        }

        static string removeQuotes(string value)
        {
            // Needs more than two characters, so a bare pair of quotes stays as is. Mismatched
            // quote characters at the two ends are left alone.
            if (value != null && value.Length > 2)
            {
                char c1 = value[0];
                char c2 = value[value.Length - 1];
                if (c1 == c2 && (c1 == '\'' || c1 == '"'))
                    value = value.Substring(1, value.Length-2);
            }
            return value;
        }

        /// <summary>
        /// Takes the text after the first "family=" up to the first "&amp;", splits it on "|" and
        /// turns "+" into spaces; everything after that "&amp;" is kept verbatim. For example,
        /// "css?family=Open+Sans:400|Lato&amp;display=swap" yields ["Open Sans:400", "Lato"] and
        /// "display=swap".
        /// </summary>
        static List<string> parseFamilies(string url, out string otherQueryParts)
        {
            otherQueryParts = string.Empty;
            if (string.IsNullOrEmpty(url)) return new List<string>();

            List<string> families = new List<string>();
            string fams = url;
            int start = fams.IndexOf("family=");
            // The check is start > 0, so "family=" found at index 0 is treated as absent and no
            // families are returned.
            if (start > 0)
            {
                fams = fams.Substring(start + 7);
                string[] tmp = fams.Split('&');
                if (tmp.Length > 1)
                {
                    otherQueryParts = string.Join("&", tmp, 1, tmp.Length - 1);
                }
                string[] fs = tmp[0].Split('|');
                foreach (string f in fs)
                {
                    families.Add(f.Replace('+', ' '));
                }
            }
            return families;
        }

        /// <summary>
        /// Splits "Lato:400,700" into the name "Lato" and forms ["400", "700"]. Without a colon,
        /// forms is null; any text after a second colon is ignored.
        /// </summary>
        static string splitFamilyNameForms(string family, out string[] forms)
        {
            string name = family;
            forms = null;
            if (name.Contains(":"))
            {
                string[] parts = name.Split(':');
                name = parts[0];
                if (parts.Length > 1)
                {
                    forms = parts[1].Split(',');
                }
            }
            return name;
        }

        /// <summary>
        /// Matches by family name only, ignoring forms, and returns the index within Families or
        /// -1.
        /// </summary>
        int findFamily(string family)
        {
            if (this.Families != null)
            {
                string[] forms;
                string family1 = splitFamilyNameForms(family, out forms);
                for (int i = 0; i < Families.Count; i++)
                {
                    string family2 = Families[i];
                    string[] forms2;
                    string name2 = splitFamilyNameForms(family2, out forms2);
                    if (name2 == family1) return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Builds an ordered union of the forms: those of family1 first, then any form of family2
        /// not already present, compared as exact strings. The result always uses family1's name.
        /// For example, "Lato:700" with "Lato:400,700" gives "Lato:700,400".
        /// </summary>
        string mergeFamilyForms(string family1, string family2)
        {
            string[] forms1, forms2;
            string name1 = splitFamilyNameForms(family1, out forms1);
            string name2 = splitFamilyNameForms(family2, out forms2);
            // When neither side has forms, family1 is returned unchanged.
            if ((forms1 == null || forms1.Length == 0) && (forms2 == null || forms2.Length == 0))
                return family1;

            if (forms1 == null) forms1 = new string[0];
            if (forms2 == null) forms2 = new string[0];
            List<string> formsToAdd = new List<string>(forms1);
            foreach (string form in forms2)
            {
                int i = Array.IndexOf(forms1, form);
                if (i == -1) formsToAdd.Add(form);
            }
            if (formsToAdd.Count == 0) return name1;
            return name1 + ":" + string.Join(",", formsToAdd.ToArray());
        }

        void updateRawData()
        {
            // RawData is rebuilt as url("...") around the current Url, so it must run after
            // updateUrl.
            RawData = "url(\"" + Url + "\")";
        }

        /// <summary>
        /// Rebuilds the query from Families, joined with "|" and with spaces turned back into "+",
        /// then appends this rule's OtherQueryParts. The base is always the fixed Google Fonts css
        /// endpoint, whatever host the import originally used.
        /// </summary>
        void updateUrl()
        {
            if (this.Families != null)
            {
                string tmp = string.Empty;
                foreach (string family in this.Families)
                {
                    if (!string.IsNullOrEmpty(tmp)) tmp += "|";
                    tmp += family.Replace(' ', '+');
                }

                if (!string.IsNullOrEmpty(OtherQueryParts))
                    tmp = tmp + "&" + OtherQueryParts;

                this.Url = "https://fonts.googleapis.com/css?family=" + tmp;
            }
        }

        /// <summary>
        /// Each source family either merges its forms into the same-named entry here, with the
        /// source's forms listed first, or is appended. The source's OtherQueryParts are ignored.
        /// Url is rebuilt before RawData because RawData is derived from it.
        /// </summary>
        public void Merge(GoogleImportRule source)
        {
            foreach (string family in source.Families)
            {
                int index = findFamily(family);
                if (index >= 0)
                {
                    string family2 = Families[index];
                    Families[index] = mergeFamilyForms(family, family2);
                }
                else
                {
                    Families.Add(family);
                }
            }
            updateUrl();
            updateRawData();
        }

    }

    /// <summary>
    /// A single declaration holding its current raw value, the source text it came from, and the
    /// saved and inherited values used to derive its edit state.
    /// </summary>
    public class BaseElement
    {
        string name = string.Empty;
        string rawValue = string.Empty;
        string sourceValue = string.Empty;

        /// <summary>
        /// savedValue and inheritedValue are the reference values ElementState compares against;
        /// inheritedValue is also consulted by the font-family comparison.
        /// </summary>
        string savedValue = string.Empty;
        string inheritedValue = string.Empty;
        string inheritedSource = string.Empty;
        string comment = string.Empty;
        bool isOverriden = false;

        public BaseElement()
        {
            this.IsAdded = false;
        }

        public string Name { get { return name; } set { name = value; } }
        public virtual string RawValue { get { return rawValue; } set { rawValue = value; } }
        public virtual string SourceValue { get { return sourceValue; } set { sourceValue = value; } }

        /// <summary>
        /// Shows SourceValue when it is set and falls back to RawValue otherwise.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(sourceValue))
                return Name + ":" + RawValue;
            else
                return Name + ":" + SourceValue;
        }

        public virtual string SavedValue { get { return savedValue; } set { savedValue = value; } }
        public virtual string InheritedValue { get { return inheritedValue; } set { inheritedValue = value; } }
        public virtual string InheritedSource { get { return inheritedSource; } set { inheritedSource = value; } }
        public string Comment { get { return comment; } set { comment = value; } }
        public bool IsOverriden { get { return isOverriden; } set { isOverriden = value; } }

        /// <summary>
        /// Checked in order: a value differing from SavedValue is unsaved; otherwise one differing
        /// from InheritedValue is modified; otherwise it is inherited. Each check uses the
        /// property-aware EqualsValue rather than plain string equality.
        /// </summary>
        public ElementStateEnum ElementState
        {
            get
            {
                if (!EqualsValue(SavedValue))
                    return ElementStateEnum.unsaved;
                if (!EqualsValue(InheritedValue))
                    return ElementStateEnum.modified;
                return ElementStateEnum.inherited;
            }
        }

        public bool IsAdded { get; set; }


        public virtual bool EqualsValue(string value)
        {
            return EqualsValue(value, true);
        }

        /// <summary>
        /// Identical strings, or two null-or-empty values, are equal. After that, the comparison
        /// depends on the property name, and a name that matches no rule compares unequal. Any
        /// exception thrown along the way, such as a null value reaching ToLower, makes the result
        /// false.
        /// </summary>
        public virtual bool EqualsValue(string value, bool urlCaseSensitive)
        {
            if (this.RawValue == value)
                return true;

            try
            {
                if (string.IsNullOrEmpty(this.RawValue) && string.IsNullOrEmpty(value))
                    return true;
                if (((this.Name == "color" ||
                      this.Name == "background-color" ||
                      (name == "background" && ColorCssValue.isColor(value)) ||
                      this.Name == "border"
                      ) ||
                      this.Name.StartsWith("border-")
                      )
                    )
                {
                    // Color and border properties compare case-insensitively first, so "#FFF"
                    // matches "#fff" without parsing.
                    if (this.RawValue.ToLower() == value.ToLower())
                        return true;
                }
                // && binds tighter than ||, so the requirement that both values parse as colors
                // applies only to "background"; "color" and "background-color" are always parsed.
                if (this.Name == "color" || this.Name == "background-color" ||
                    name == "background" && ColorCssValue.isColor(value) && ColorCssValue.isColor(this.RawValue)
                    )
                {
                    try
                    {
                        var color1 = new ColorCssValue(this.RawValue);
                        var color2 = new ColorCssValue(value);
                        if (color1.EqualsValue(color2))
                            return true;
                    }
                    catch (Exception)
                    {
                        // A parse failure is swallowed so the later property-specific checks can
                        // still run.
                        ;
                    }
                }
                // For "background" the BackgroundElement comparison is final, and urlCaseSensitive
                // is passed on to it.
                if (name == "background")
                {
                    BackgroundElement bck1 = new BackgroundElement();
                    bck1.RawValue = this.RawValue;
                    BackgroundElement bck2 = new BackgroundElement();
                    bck2.RawValue = value;
                    if (bck1.EqualsValue(bck2, urlCaseSensitive))
                        return true;
                    else
                        return false;
                }

                if (name == "transform")
                {
                    var tr1 = new TransformCssElement(this.RawValue);
                    var tr2 = new TransformCssElement(value);
                    if (tr1.EqualsValue(tr2))
                        return true;
                    else
                        return false;
                }

                if (name == "font-family")
                {
                    // Identical strings were already accepted above, so this branch only decides
                    // case-only differences. These count as equal when the value also matches
                    // inheritedValue ignoring case, or when every listed family is in the generic
                    // list.
                    if (RawValue.ToLower() == value.ToLower() &&
                        (value.ToLower() == inheritedValue.ToLower() || areGenericFontFamilies(value)))
                        return true;
                    else
                        return false;
                }

                if (name == "border")
                {
                    BorderCssElement border1 = new BorderCssElement(this.RawValue);
                    BorderCssElement border2 = new BorderCssElement(value);
                    if (border1.EqualsValue(border2))
                        return true;
                    else
                        return false;
                }

                // Box shorthands and their sides are compared through BorderWidthValue, which
                // parses the values rather than comparing their text.
                if (name == "margin" || name.StartsWith("margin-") ||
                    name == "padding" || name.StartsWith("padding-") || name == "border-width")
                {
                    BorderWidthValue bv1 = new BorderWidthValue(this.RawValue);
                    BorderWidthValue bv2 = new BorderWidthValue(value);
                    bool res = bv1.EqualsValue(bv2);
                    return res;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;

        }

        /// <summary>
        /// Are all items generic font families?
        /// </summary>
        /// <param name="value">list of font families</param>
        /// <returns>Return true if all f. are generic families</returns>
        bool areGenericFontFamilies(string value)
        {
            // Empty input is not counted as generic. Each comma-separated part is trimmed and
            // checked, so "Arial, serif" returns true.
            if (string.IsNullOrEmpty(value)) return false;
            string[] fams = value.Split(',');
            foreach (string fam in fams)
            {
                if (!isGenericFontFamily(fam.Trim()))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The lookup lowercases its input, so entries here are written in lower case; the list
        /// also includes specific font names beyond the generic CSS keywords.
        /// </summary>
        static string[] genericFontFamilies = ("cursive;fantasy;monospace;arial;verdana;serif;sans-serif;courier;antiqua;modern;roman;script;times new roman;helvetica;swiss;frosty;fraktur;decorative").Split(';');

        bool isGenericFontFamily(string family)
        {
            int i = Array.IndexOf(genericFontFamilies, family.ToLower());
            return i >= 0;
        }

        public virtual bool EqualsValue(BaseElement obj)
        {
            return EqualsValue(obj, true);
        }

        /// <summary>
        /// A null element never compares equal.
        /// </summary>
        public virtual bool EqualsValue(BaseElement obj, bool urlCaseSensitive)
        {
            if (obj != null)
                return EqualsValue(obj.RawValue, urlCaseSensitive);
            return false;
        }

        /// <summary>
        /// The default separators are the whitespace characters.
        /// </summary>
        protected static string[] splitLine(string line)
        {
            return splitLine(line, new char[] { ' ', '\t', '\r', '\n' });
        }

        /// <summary>
        /// Splits on separators only at the top level, keeping parenthesized groups (nested ones
        /// included) and quoted strings whole. For example, "1px solid rgb(0, 0, 0)" yields ["1px",
        /// "solid", "rgb(0, 0, 0)"]. Empty pieces between adjacent separators are dropped.
        /// </summary>
        protected static string[] splitLine(string line, char[] separators)
        {
            List<string> raw = new List<string>();
            string act = string.Empty;
            int level = 0;
            bool inString = false;
            char stringStartChar = '\0';
            char actChar = '\0';
            bool lookingForCommentEnd = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (lookingForCommentEnd)
                {
                    if (c == '/' && actChar == '*')
                    {
                        lookingForCommentEnd = false;
                        actChar = '\0';
                    }
                    else
                        actChar = c;
                }
                else
                {
                    if (inString)
                    {
                        if (c == stringStartChar)
                        {
                            inString = false;
                        }
                        act += c.ToString();
                    }
                    else
                    {
                        if (c == '*' && actChar == '/')
                        {
                            lookingForCommentEnd = true;
                            actChar = '\0';
                        }
                        else
                        if (level > 0)
                        {
                            // Inside parentheses every character is kept, separators included,
                            // until the depth returns to zero.
                            if (c == ')')
                            {
                                level--;
                            }
                            if (c == '(')
                                level++;
                            act += c.ToString();
                            continue;
                        }
                        else
                        {
                            // The opening parenthesis raises the depth and is still appended to
                            // the current piece by the branch below.
                            if (c == '(')
                            {
                                level++;
                            }

                            int ii = Array.IndexOf(separators, c);
                            if (ii != -1)
                            {
                                if (!string.IsNullOrEmpty(act)) raw.Add(act);
                                act = string.Empty;
                                continue;
                            }
                            else
                            {
                                // A quote starts string mode, which lasts until the same quote
                                // character appears again; both quote characters stay in the
                                // piece.
                                if (c == '\'' || c == '"')
                                {
                                    inString = true;
                                    stringStartChar = c;
                                }
                                act += c.ToString();
                            }
                        }
                    }
                }
            }

            // Flushes the final piece, so input made only of separators yields an empty array.
            if (!string.IsNullOrEmpty(act)) raw.Add(act);
            return raw.ToArray();

        }

        public bool IsImportant { get; set; }

        /// <summary>
        /// Returns the raw value with variables substituted; rawValue itself is left unchanged.
        /// </summary>
        virtual public string Evaluate(Dictionary<string, CssVariable> variables)
        { 
            string resultRawValue = ReplaceVariables(rawValue, variables);
            return resultRawValue;
        }

        public static string ReplaceVariables(string aRawValue, Dictionary<string, CssVariable> variables)
        {
            if (variables == null || variables.Keys.Count == 0)
                return aRawValue;

            StringTokenizer st = new StringTokenizer(aRawValue);
            // "@" must be listed as a symbol so it comes out as its own token ahead of the
            // variable name.
            st.SymbolChars = new char[] { '=', '+', '/', ',', '.', '*', '~', '!', '@', '#', '$', '%', '^', '&', '(', ')', '{',
                '}', '[', ']', ':', ';', '<', '>', '?', '|', '\\' };
            var token = st.Next();
            Token lastToken = null;
            bool lastWasVariable = false;
            string resultRawValue = string.Empty;
            while (token != null && token.Kind != TokenKind.EOF)
            {
                if (token.Kind == TokenKind.Symbol)
                {
                    if (!lastWasVariable && token.Value == "@")
                    {
                        lastWasVariable = true;
                    }
                    else if (lastWasVariable && lastToken != null && lastToken.Kind == TokenKind.Word)
                    {
                        string vName = "@" + lastToken.Value;
                        lastWasVariable = false;
                        string vVal = string.Empty;
                        if (variables.ContainsKey(vName))
                            vVal = variables[vName].RawValue;
                        resultRawValue += vVal;
                    }
                    else
                    {
                        // "@" followed by another symbol is not a variable, so the "@" is written
                        // back before that symbol.
                        if (lastWasVariable)
                        {
                            resultRawValue += "@";
                            lastWasVariable = false;
                        }
                        resultRawValue += token.Value;
                    }
                }
                else if (token.Kind == TokenKind.Word & lastWasVariable)
                {
                    string vName = "@" + token.Value;
                    lastWasVariable = false;
                    string vVal = string.Empty;
                    if (variables.ContainsKey(vName))
                        vVal = variables[vName].RawValue;
                    resultRawValue += vVal;
                }
                else
                {
                    resultRawValue += token.Value;
                }

                lastToken = token;
                token = st.Next();
            }

            return resultRawValue;
        }



        /// <summary>
        /// Joins two values with a single space, adding the space only when both are non-empty. For
        /// example, "bold" and "italic" give "bold italic", while "" and "x" give "x".
        /// </summary>
        public static string appendValue(string originalValue, string addValue)
        {
            string newValue = originalValue;
            if (!string.IsNullOrEmpty(newValue) && !string.IsNullOrEmpty(addValue))
                newValue += " ";
            newValue += addValue;
            return newValue;
        }

        /// <summary>
        /// Compares SourceValue as an exact, case-sensitive string; a null argument throws when its
        /// SourceValue is read.
        /// </summary>
        internal bool EqualsSource(BaseElement baseElement)
        {
            return this.SourceValue == baseElement.SourceValue;
        }
    }
}
