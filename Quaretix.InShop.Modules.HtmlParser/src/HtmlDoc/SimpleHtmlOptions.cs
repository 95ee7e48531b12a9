/*
 * Filters tags and attributes using allow, deny and forbid lists given as string arrays. The first
 * call to any of the three query methods builds lowercase lookup tables from those arrays. Later
 * changes to the arrays are not seen, although AllowedAttrsOnly is still read on every call.
 * Forbidden tags, style and script by default, win over every other tag list. Attribute entries
 * are keyed "tag.attr", or ".attr" for a name that applies to every tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public class SimpleHtmlOptions
    {
        private bool _initialized = false;
        private bool _allowedTagsOnly = false;
        private bool _allowedAttrsOnly = false;

        /// <summary>
        /// These dictionaries serve as sets: every value is true and only the presence of a key is
        /// checked.
        /// </summary>
        private Dictionary<string, bool> _disallowedTagAttrTable = null;
        private Dictionary<string, bool> _allowedTagAttrTable = null;
        private Dictionary<string, bool> _disallowedTagTable = null;
        private Dictionary<string, bool> _allowedTagTable = null;
        private Dictionary<string, bool> _forbiddenTagTable = null;

        public SimpleHtmlOptions()
        {
            // These are the default forbidden tags; assigning null or an empty array lets style
            // and script through.
            ForbiddenTags = "style;script".Split(';');
        }

        public string[] AllowedTags { get; set; }

        public string[] DisallowedTags { get; set; }

        public string[] ForbiddenTags { get; set; }

        public string[] AllowedAttributes { get; set; }

        public string[] DisallowedAttributes { get; set; }

        public bool AllowedAttrsOnly { get; set; }

        public bool ReplaceOldFormattingTags { get; set; }
        public bool RemoveImgBorder { get; set; }
        public bool RemoveImgName { get; set; }

        private void Init()
        {
            _disallowedTagAttrTable = new Dictionary<string, bool>();
            _allowedTagAttrTable = new Dictionary<string, bool>();
            _disallowedTagTable = new Dictionary<string, bool>();
            _allowedTagTable = new Dictionary<string, bool>();
            _forbiddenTagTable = new Dictionary<string, bool>();

            // AllowedTags takes precedence: when it is non-null, DisallowedTags is ignored and
            // every tag not listed is rejected. A repeated name, even one that differs only in
            // case, makes Dictionary.Add throw.
            if (AllowedTags != null)
            {
                _allowedTagsOnly = true;
                foreach (var item in AllowedTags)
                {
                    _allowedTagTable.Add(item.ToLower(), true);
                }
            }
            else
            if (DisallowedTags != null)
            {
                foreach (var item in DisallowedTags)
                {
                    _disallowedTagTable.Add(item.ToLower(), true);
                }
            }

            if (ForbiddenTags != null)
            {
                foreach (var item in ForbiddenTags)
                {
                    // Forbidden tags are copied into the disallowed table too. This check only
                    // prevents a clash with DisallowedTags; a name repeated inside ForbiddenTags
                    // still throws on the next Add.
                    if (!_disallowedTagTable.ContainsKey(item.ToLower()))
                        _disallowedTagTable.Add(item.ToLower(), true);
                    _forbiddenTagTable.Add(item.ToLower(), true);
                }
            }

            if (AllowedAttributes != null)
            {
                foreach (var item in AllowedAttributes)
                {
                    string s = item.ToLower();
                    // A bare name such as "href" becomes ".href", the key for that attribute on
                    // any tag.
                    if (!s.Contains('.'))
                        s = "." + s;

                    if (!_allowedTagAttrTable.ContainsKey(s))
                        _allowedTagAttrTable.Add(s, true);
                }
            }

            if (DisallowedAttributes != null)
            {
                foreach (var item in DisallowedAttributes)
                {
                    string s = item.ToLower();
                    if (!s.Contains('.'))
                        s = "." + s;
                    // A key already on the allow list is not added here, so the allow list wins
                    // when both lists name the same key.
                    if (!_allowedTagAttrTable.ContainsKey(s)
                        && !_disallowedTagAttrTable.ContainsKey(s))
                        _disallowedTagAttrTable.Add(s, true);
                }
            }

            _initialized = true;
        }

        internal bool IsTagAllowed(string tagName)
        {
            if (!_initialized)
                Init();

            // A null or empty name is treated as allowed.
            if (string.IsNullOrEmpty(tagName))
                return true;

            tagName = tagName.ToLower();

            if (_forbiddenTagTable.ContainsKey(tagName))
                return false;

            // With an allow list present, the decision rests on that list alone once the forbidden
            // check has passed.
            if (_allowedTagsOnly)
                return _allowedTagTable.ContainsKey(tagName);

            if (_disallowedTagTable.ContainsKey(tagName))
                return false;

            return true;
        }

        internal bool IsTagForbidden(string tagName)
        {
            if (!_initialized)
                Init();

            // A null or empty name is reported as forbidden here, even though IsTagAllowed reports
            // it as allowed.
            if (string.IsNullOrEmpty(tagName))
                return true;

            tagName = tagName.ToLower();
            if (_forbiddenTagTable.ContainsKey(tagName))
                return true;
            return false;
        }

        internal bool IsAttributeAllowed(string tagName, string attrName)
        {
            if (!_initialized)
                Init();

            // Lookup order is: exact "tag.attr" allow, exact deny, generic ".attr" allow, the
            // AllowedAttrsOnly cutoff, then generic deny. Example: with AllowedAttributes
            // {"img.src"} and DisallowedAttributes {"src"}, src is allowed on img. For a, "a.src"
            // is in neither table and ".src" is not allowed, so with AllowedAttrsOnly false the
            // generic deny rejects it.
            string key = tagName.ToLower() + "." + attrName.ToLower();

            if (_allowedTagAttrTable.ContainsKey(key))
                return true;
            if (_disallowedTagAttrTable.ContainsKey(key))
                return false;
            
            if (_allowedTagAttrTable.ContainsKey("."+attrName.ToLower()))
                return true;

            // When AllowedAttrsOnly is set, anything not matched by an allow entry by this point
            // is rejected.
            if (AllowedAttrsOnly)
                return false;

            if (_disallowedTagAttrTable.ContainsKey("."+attrName.ToLower()))
                return false;

            return true;
        }
    }
}
