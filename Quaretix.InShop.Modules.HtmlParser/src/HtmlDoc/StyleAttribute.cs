using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    #region StyleAttribute

    internal class StyleAttribute
    {
        public string name;
        public string values;
        public bool important;

        public StyleAttribute()
        {

        }

        public StyleAttribute(string line)
        {
            // All text after the first colon is used as the value. Text with no colon leaves name
            // null, and callers drop such items.
            string[] items = line.Split(new char[] { ':' }, 2);
            if (items.Length>1)
            {
                name = items[0].ToLower().Trim();
                string s = items[1];
                // The marker is matched case-sensitively and all text after it is dropped. For
                // example, "color: red !important" gives name "color", values "red" and important
                // true.
                if (s.Contains("!important"))
                {
                    int p = s.IndexOf("!important");
                    values = s.Substring(0,p).Trim();
                    important = true;
                }
                else
                {
                    values = s.Trim();
                    important = false;
                }
            }
        }
    }

    internal class StyleAttributeList : List<StyleAttribute>
    {
        /// <summary>
        /// Linear search that returns the first item with the name, or null when there is none;
        /// repeated names are all kept, so later ones are never found.
        /// </summary>
        public StyleAttribute find(string name)
        {
            foreach(var item in this)
            {
                if (item.name.ToLower() == name.ToLower())
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// For a name without a hyphen, the side properties are considered first. Example with
        /// overwrite false and only "margin-top" present: margin-left, margin-bottom and
        /// margin-right are added with the value, margin-top keeps its own value, and no "margin"
        /// item is written. If none of the four sides exist, or if overwrite is true (which first
        /// removes the existing sides), the plain name itself is set.
        /// </summary>
        public void setValue(string name, string values, bool important, bool overwrite)
        {
            bool appendLeftTopBottomRight = false;
            if (!name.Contains("-"))
            {
                //zkus přidat left,top,right,bottom
                string[] vals = new string[] { "left", "top", "bottom", "right" };
                List<string> leftNames = new List<string>();
                foreach (var item in vals)
                {
                    StyleAttribute attr = find(name + "-" + item);
                    if (attr != null)
                    {
                        if (overwrite)
                            Remove(attr);
                    }
                    else
                    {
                        leftNames.Add(item);
                    }
                }

                // Fewer than four names in leftNames means at least one side property already
                // exists.
                if (!overwrite && leftNames.Count < vals.Length)
                {
                    foreach (var item in leftNames)
                    {
                        StyleAttribute attr = new StyleAttribute();
                        attr.name = name + "-" + item;
                        attr.values = values;
                        attr.important = important;
                        Add(attr);
                    }
                    appendLeftTopBottomRight = true;
                }
            }

            if (!appendLeftTopBottomRight)
            {
                // nastav přímo atribut nebo jen hodnoty
                StyleAttribute attr = find(name);
                if (attr == null)
                {
                    attr = new StyleAttribute();
                    attr.name = name;
                    Add(attr);
                }
                attr.values = values;
                attr.important = important;
            }
        }

        public override string ToString()
        {
            string Result = string.Empty;
            foreach (var item in this)
            {
                if (!string.IsNullOrEmpty(Result))
                    Result += "; ";
                Result += item.name + ": " + item.values;
                if (item.important)
                    Result += "!important";
            }
            return Result;
        }
    }

    internal class StyleRule
    {
        StyleAttributeList _attributes;
        /// <summary>
        /// Returns the value text of the first matching declaration, or an empty string when the
        /// name is absent.
        /// </summary>
        internal string getAttribute(string name)
        {
            var item = _attributes.find(name);
            if (item != null)
            {
                return item.values;
            }
            return string.Empty;
        }

        public StyleRule(string text)
        {
            _attributes = new StyleAttributeList();

            if (string.IsNullOrEmpty(text))
                return;

            string s = text;
            if (s.Contains("/*"))
            {
                s = string.Empty;
                int p = text.IndexOf("/*");
                int p0 = 0;
                while (p >= 0)
                {
                    int end = text.IndexOf("*/", p + 2);
                    int newp = p + 2;
                    if (end > p)
                    {
                        s += text.Substring(p0, p - p0);
                        p0 = end + 2;
                        newp = p0;
                    }
                    p = text.IndexOf("/*", newp);
                }
                s += text.Substring(p0);
            }

            // Pieces with no colon, such as the empty piece after a trailing semicolon, get no
            // name and are skipped.
            string[] items = s.Split(';');
            foreach(string item in items)
            {
                var attr = new StyleAttribute(item);
                if (!string.IsNullOrEmpty(attr.name))
                {
                    _attributes.Add(attr);
                }
            }
        }

        public void setAttribute(string name, string values, bool important, bool overwrite)
        {
            _attributes.setValue(name, values, important, overwrite);
        }

        public StyleAttributeList Attributes
        {
            get { return _attributes; }
        }

        public override string ToString()
        {
            return _attributes.ToString();
        }
    }
    #endregion
}
