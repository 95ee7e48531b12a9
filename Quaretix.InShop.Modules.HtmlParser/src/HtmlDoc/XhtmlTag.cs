/*
 * Rewrites legacy presentational HTML on HtmlTag nodes into XHTML-style markup. Old formatting
 * tags are renamed through three index-aligned lookup tables, with a font tag's face, size, color
 * and bgcolor turned into an inline CSS string. Presentational attributes on specific tags are
 * removed or moved into the inline style through addToInlineStyle, and width and height are copied
 * out of the style into plain attributes. Whenever a tag's name changes, assignTagDef is called so
 * its definition follows the new name. RemoveInvalidAttributes switches on TagDef.name, so it
 * depends on that definition being current.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    internal static class XhtmlTag
    {
        /// <summary>
        /// The three arrays are aligned by index: old tag i becomes new tag i with attribute i.
        /// Keep them the same length and in the same order.
        /// </summary>
        private static string[] oldFormattingTags = new string[] { "i", "b", "u", "font", "dir", "menu", "center", "s", "strike", "nobr" };
        private static string[] newFormattingTags = new string[] { "em", "strong", "span", "span", "ul", "ul", "p", "span", "span", "span" };
        /// <summary>
        /// Entries are null where the new tag needs no attribute. The font entry's value is
        /// replaced in ReplaceOldFormattingTags with CSS built from the tag's own attributes.
        /// </summary>
        private static Attribute[] newFormattingAttrs = new Attribute[] { 
                                                    null, 
                                                    null, 
                                                    new Attribute("style","text-decoration: underline"),
                                                    new Attribute("style","fontattrs"),
                                                    null, 
                                                    null, 
                                                    new Attribute("style","text-align: center"), 
                                                    new Attribute("style","text-decoration: line-through"), 
                                                    new Attribute("style","text-decoration: line-through"), 
                                                    new Attribute("style","white-space: nowrap")
                                                    };

        /// <summary>
        /// Read by isInvalidTag, which compares against the lowercased tag name.
        /// </summary>
        private static string[] invalidTags = new string[] { "font", "dir", "s", "strike", "u", "basefont", "isindex", "menu", "noframes", "center", "i" };
        /// <summary>
        /// Tags listed here make ChildrenOfTagAreAllowed return false.
        /// </summary>
        private static string[] tagsWithInvalidChildren = new string[] { "basefont", "isindex", "menu", "noframes" };

        #region Old Formatting Tag

        /// <summary>
        /// Matching ignores case. With no match, newTagName is the unchanged input name and newAttr
        /// is null. For example, "B" gives "strong" with no attribute, and "center" gives "p" with
        /// style "text-align: center".
        /// </summary>
        internal static bool isOldFormattingTag(string tagName, out string newTagName, out Attribute newAttr)
        {
            int p = Functions.IndexInArray(oldFormattingTags, tagName.ToLower());
            newTagName = tagName;
            newAttr = null;
            if (p != -1)
            {
                newTagName = newFormattingTags[p];
                if (newFormattingAttrs[p] != null)
                {
                    // A copy is returned so callers can modify it without changing the shared
                    // static table.
                    newAttr = new Attribute(newFormattingAttrs[p].name, newFormattingAttrs[p].value);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds CSS in the order face, size, color, bgcolor. For example face="Arial" size="5"
        /// gives "font-family: Arial; font-size: large".
        /// </summary>
        internal static string FontAttributesToStyle(HtmlTag tag)
        {
            // Missing or empty attributes are skipped, so a font tag without any of the four gives
            // an empty string.
            string face = tag.getAttribute("face");
            string color = tag.getAttribute("color");
            string size = tag.getAttribute("size");
            string bgcolor = tag.getAttribute("bgcolor");

            string Result = string.Empty;
            // The "; " separator is added only when something is already in Result, so the output
            // never starts with a separator.
            if (!string.IsNullOrEmpty(face))
            {
                if (!string.IsNullOrEmpty(Result))
                    Result += "; ";
                Result += "font-family: " + face;
            }

            if (!string.IsNullOrEmpty(size))
            {
                if (!string.IsNullOrEmpty(Result))
                    Result += "; ";
                Result += "font-size: " + FontSizeToStyle(size);
            }

            if (!string.IsNullOrEmpty(color))
            {
                if (!string.IsNullOrEmpty(Result))
                    Result += "; ";
                Result += "color: " + color;
            }

            if (!string.IsNullOrEmpty(bgcolor))
            {
                if (!string.IsNullOrEmpty(Result))
                    Result += "; ";
                Result += "background-color: " + bgcolor;
            }
            return Result;
        }

        /// <summary>
        /// Only these four names are touched. ReplaceOldFormattingTags calls this for every
        /// converted tag that gets a style attribute, not just font, so a u or center tag also
        /// loses these attributes.
        /// </summary>
        internal static void RemoveFontAttributes(AttributeList attributes)
        {
            if (attributes.ContainsKey("face"))
                attributes.Remove("face");
            if (attributes.ContainsKey("size"))
                attributes.Remove("size");
            if (attributes.ContainsKey("color"))
                attributes.Remove("color");
            if (attributes.ContainsKey("bgcolor"))
                attributes.Remove("bgcolor");
        }

        /// <summary>
        /// For example, &lt;font face="Arial" color="red"&gt; becomes &lt;span style="font-family:
        /// Arial; color: red"&gt;. A tag such as &lt;b&gt; only has its name changed to strong, and
        /// its attributes stay as they are.
        /// </summary>
        internal static void ReplaceOldFormattingTags(HtmlTag tag)
        {
            string newTag;
            Attribute newAttr;
            // Tags that are not in the old formatting table are left unchanged.
            if (isOldFormattingTag(tag.name, out newTag, out newAttr))
            {
                if (newAttr != null)
                {
                    // The style value for font has to be built before RemoveFontAttributes deletes
                    // the source attributes.
                    if (tag.attributes == null)
                        tag.attributes = new AttributeList();
                    if (tag.name.ToLower() == "font")
                    {
                        newAttr.value = FontAttributesToStyle(tag);
                    }
                    // An existing style attribute is kept as it is, so the converted font CSS is
                    // dropped in that case.
                    if (!tag.attributes.ContainsKey(newAttr.name))
                        tag.attributes.Add(newAttr.name, newAttr);
                    RemoveFontAttributes(tag.attributes);
                }
                tag.name = newTag;
                // The tag definition is reassigned because the tag's name has changed.
                tag.assignTagDef();
            }
        }
        #endregion

        /// <summary>
        /// A case-insensitive membership test against invalidTags. It changes nothing.
        /// </summary>
        internal static bool isInvalidTag(HtmlTag tag)
        {
            int p = Functions.IndexInArray(invalidTags, tag.name.ToLower());
            return p >= 0;
        }

        /// <summary>
        /// True unless the lowercased name appears in tagsWithInvalidChildren.
        /// </summary>
        internal static bool ChildrenOfTagAreAllowed(HtmlTag tag)
        {
            int p = Functions.IndexInArray(tagsWithInvalidChildren, tag.name.ToLower());
            return p == -1;
        }

        /// <summary>
        /// Assumes tag.attributes is set. The border attribute is removed whether or not
        /// useInlineStyle is true, and its value is carried into the style only when useInlineStyle
        /// is true and the value is not empty.
        /// </summary>
        internal static void RemoveBorder(HtmlTag tag, bool useInlineStyle)
        {
            if (tag.attributes.ContainsKey("border"))
            {
                string value = tag.getAttribute("border");
                tag.attributes.Remove("border");

                if (useInlineStyle && !string.IsNullOrEmpty(value))
                {
                    string style = tag.getAttribute("style");
                    // A numeric border such as "2" becomes "2px solid" in the inline style.
                    tag.addToInlineStyle("border", value + "px solid", false);
                }
            }
        }

        /// <summary>
        /// Does nothing when the tag has no attribute list or lacks the named attribute.
        /// </summary>
        internal static void RemoveAttribute(HtmlTag tag, string name)
        {
            if (tag.attributes != null && tag.attributes.ContainsKey(name))
            {
                string value = tag.getAttribute(name);
                tag.attributes.Remove(name);
            }
        }

        /// <summary>
        /// Copies width and height from the style attribute into attributes, removing a trailing
        /// "px". An attribute that already exists is never overwritten, and an empty string is
        /// added when the style has no such property.
        /// </summary>
        internal static void SetWidthHeightAttributesByStyle(HtmlTag tag)
        {
            // Assumes tag.attributes is set. A tag without a style attribute is left unchanged.
            if (tag.attributes.ContainsKey("style"))
            {
                Attribute attr = tag.attributes["style"];
                setAttributeByStyle(tag, attr, "width", "width");
                setAttributeByStyle(tag, attr, "height", "height");
            }
        }

        /// <summary>
        /// For example, align="center" becomes "text-align: center" in the inline style when
        /// useInlineStyle is true, and is dropped otherwise.
        /// </summary>
        internal static void RemoveAlign(HtmlTag tag, bool useInlineStyle)
        {
            string attrName = "align";
            string styleAttrName = "text-align";
            moveAttributeToInlineStyle(tag, useInlineStyle, attrName, styleAttrName);
        }

        /// <summary>
        /// The case is chosen from TagDef.name rather than tag.name, so assignTagDef must already
        /// have run for the current name. Tags not listed here are left unchanged.
        /// </summary>
        internal static void RemoveInvalidAttributes(HtmlTag tag, bool useInlineStyle)
        {
            switch (tag.TagDef.name)
            {
                case "body":
                    RemoveAttribute(tag, "alink");
                    RemoveAttribute(tag, "vlink");
                    RemoveAttribute(tag, "link");
                    break;

                case "table":
                    moveAttributeToInlineStyle(tag, useInlineStyle, "bgcolor", "background-color");
                    break;

                case "td":
                case "th":
                    moveAttributeToInlineStyle(tag, useInlineStyle, "bgcolor", "background-color");
                    // Unlike the other moves, the nowrap attribute itself is kept on the cell.
                    moveNowrapToInlineStyle(tag, useInlineStyle);
                    break;

                case "tr":
                    moveAttributeToInlineStyle(tag, useInlineStyle, "bgcolor", "background-color");
                    break;

                case "li":
                    moveAttributeToInlineStyle(tag, useInlineStyle, "type", "list-style-type");
                    RemoveAttribute(tag, "value");
                    break;

                case "object":
                    // This goes through ConvertAttrValueToStyle, so border="1" becomes "1 solid"
                    // with no unit, while RemoveBorder would give "1px solid".
                    moveAttributeToInlineStyle(tag, useInlineStyle, "border", "border");
                    break;

                case "ol":
                case "ul":
                    RemoveAttribute(tag, "start");
                    moveAttributeToInlineStyle(tag, useInlineStyle, "type", "list-style-type");
                    break;

                case "br":
                    moveAttributeToInlineStyle(tag, useInlineStyle, "clear", "clear");
                    break;

                case "script":
                    RemoveAttribute(tag, "language");
                    break;

                case "hr":
                    // Any non-empty noshade value is replaced by the fixed noshade declarations,
                    // which are then added to the style one by one.
                    moveAttributeToInlineStyle(tag, useInlineStyle, "noshade", "noshade");
                    break;
                case "form":
                    RemoveAttribute(tag, "name");
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Maps HTML font sizes 1 to 7 to CSS keywords. Any other value, such as "+1", passes
        /// through unchanged.
        /// </summary>
        private static string FontSizeToStyle(string fontSize)
        {
            // Matching is exact, so values such as " 5", "05" or "+1" are returned unchanged.
            switch (fontSize)
            {
                case "1":
                    return "xx-small";
                case "2":
                    return "x-small";
                case "3":
                    return "small";
                case "4":
                    return "medium";
                case "5":
                    return "large";
                case "6":
                    return "x-large";
                case "7":
                    return "xx-large";
                default:
                    return fontSize;
            }
        }

        /// <summary>
        /// The style text is parsed again on every call. For example, "width: 100px" gives
        /// width="100", while "width: 50%" keeps "50%".
        /// </summary>
        private static void setAttributeByStyle(HtmlTag tag, Attribute styleAttr, string attrName, string styleAttrName)
        {
            StyleRule style = new StyleRule(styleAttr.value);
            string value = style.getAttribute(styleAttrName);

            if (!string.IsNullOrEmpty(value))
            {
                if (value.EndsWith("px"))
                {
                    value = value.Substring(0, value.Length - 2);
                }
            }

            // Adding only when the key is absent keeps an existing width or height. This also
            // means an empty value is added when the style lacks the property.
            if (!tag.attributes.ContainsKey(attrName))
            {
                tag.attributes.Add(attrName, new Attribute(attrName, value));
            }
        }

        /// <summary>
        /// The attribute is removed even when useInlineStyle is false or its value is empty, so in
        /// those cases the value is lost.
        /// </summary>
        private static void moveAttributeToInlineStyle(HtmlTag tag, bool useInlineStyle, string attrName, string styleAttrName)
        {
            if (tag.attributes != null)
            {
                if (tag.attributes.ContainsKey(attrName))
                {
                    string value = tag.getAttribute(attrName);
                    tag.attributes.Remove(attrName);

                    if (useInlineStyle && !string.IsNullOrEmpty(value))
                    {
                        value = ConvertAttrValueToStyle(styleAttrName, value);
                        // noshade has no CSS property of its own; its value is a list of declarations.
                        if (styleAttrName == "noshade")
                        {
                            foreach (StyleAttribute item in new StyleRule(value).Attributes)
                                tag.addToInlineStyle(item.name, item.values, false);
                        }
                        else
                            tag.addToInlineStyle(styleAttrName, value, false);
                    }
                }
            }
        }

        /// <summary>
        /// The property name is matched without regard to case. For noshade, the incoming value is
        /// ignored and a fixed declaration list is returned.
        /// </summary>
        private static string ConvertAttrValueToStyle(string styleAttrName, string value)
        {
            switch (styleAttrName.ToLower())
            {
                case "list-style-type":
                    return getListTypeToCss(value);
                case "border":
                    return value + " solid";
                case "noshade":
                    return "height:2px;border-width:0;color:gray;background-color:gray";
                default:
                    return value;
            }
        }

        /// <summary>
        /// Case matters here: "a" and "A" map to different CSS values.
        /// </summary>
        private static string getListTypeToCss(string value)
        {
            switch (value)
            {
                case "1":
                    return "decimal";
                case "a":
                    return "lower-alpha";
                case "A":
                    return "upper-alpha";
                case "i":
                    return "lower-roman";
                case "I":
                    return "upper-roman";
                case "":
                    return "none";
                default:
                    return value;
            }
        }

        /// <summary>
        /// Only the presence of nowrap matters, and its value is never read. This passes true as
        /// the last argument of addToInlineStyle, where the other moves pass false.
        /// </summary>
        private static void moveNowrapToInlineStyle(HtmlTag tag, bool useInlineStyle)
        {
            string attrName = "nowrap";
            if (tag.attributes != null && tag.attributes.ContainsKey(attrName))
            {
                if (useInlineStyle)
                {
                    string insAttrName = "white-space";
                    string insAttrValue = "nowrap";
                    tag.addToInlineStyle(insAttrName, insAttrValue, true);
                }
            }
        }

        /// <summary>
        /// A span whose only attribute is a style containing just font-weight: bold becomes a
        /// strong tag with no attributes.
        /// </summary>
        internal static void ReplaceSpanFormatting(HtmlTag tag)
        {
            // The name comparison is case-sensitive here, unlike the lowercased lookups elsewhere
            // in this class, so "SPAN" is not converted.
            if (tag.name == "span")
            {
                if (tag.attributes != null && tag.attributes.Count == 1 && tag.attributes.ContainsKey("style"))
                {
                    string styleValue = tag.attributes["style"].value;
                    StyleRule rule = new StyleRule(styleValue);
                    // StyleRule removes comments and a trailing !important before this test. So
                    // "font-weight: bold !important" also counts as a single bold declaration, and
                    // its important flag is dropped along with the style.
                    if (rule.Attributes != null && rule.Attributes.Count == 1)
                    {
                        string attrName = rule.Attributes[0].name;
                        string attrValue = rule.Attributes[0].values;
                        if (attrName.ToLower() == "font-weight" && (attrValue.ToLower() == "bold" || attrValue.ToLower() == "bold;"))
                        {
                            string newname = "strong";
                            tag.name = newname;
                            // Clearing drops the style attribute, which is the only attribute the
                            // tag has at this point.
                            tag.attributes.Clear();
                            tag.assignTagDef();
                        }
                    }
                }
            }
        }
    }
}
