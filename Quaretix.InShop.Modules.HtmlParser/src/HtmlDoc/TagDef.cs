/*
 * Describes one tag kind loaded from an XML definition node: its name, its pairing behaviour and
 * the tags it groups. TagDefsTable stores definitions by name, and a later definition replaces an
 * earlier one with the same name. After loading, resolveGrouping adds each definition that names a
 * groupingFor parent to that parent's groupedByTags list.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public class TagDef
    {
        public string name;
        public HtmlTagTypeEnum type;
        public bool isUnpair;      
        public bool isUnpairAndPair;
        public bool isRecursive = true;
        public bool isSelfClosing = false;
        public bool emptyAttributesAllowed = false;
        public bool isDoctype = false;
        public string groupingFor;
        public List<TagDef> groupedByTags;

        static TagDef _emptyTag;
        public void load(XmlNode node)
        {
            // The name is the node's text, trimmed and lowercased, so TagDefsTable lookups must
            // use lowercase names.
            name = node.InnerText.Trim().ToLower();
            // Both the camel-case and all-lowercase attribute spellings are read; the lowercase
            // one is passed as AsBoolDef's second argument.
            isUnpair = Functions.AsBoolDef(Functions.getNodeValue(node, "@isUnpair"),
                Functions.AsBool(Functions.getNodeValue(node, "@isunpair")));
            isUnpairAndPair = Functions.AsBoolDef(Functions.getNodeValue(node, "@isUnpairAndPair"),
                Functions.AsBool(Functions.getNodeValue(node, "@isunpairandpair")));
            groupingFor = Functions.getNodeValue(node, "@groupingfor");
            // The "true" passed here matches the field's initializer.
            isRecursive = Functions.AsBool(Functions.getNodeValue(node, "@recursive", "true"));
            isSelfClosing = Functions.AsBool(Functions.getNodeValue(node, "@isselfclosing"));
            emptyAttributesAllowed = Functions.AsBool(Functions.getNodeValue(node, "@emptyattributes", "false"));
            if (name == "!doctype")
                isDoctype = true;
        }

        public void addGroupedBy(TagDef groupingTag)
        {
            if (groupedByTags == null)
                groupedByTags = new List<TagDef>();

            // Membership is checked by reference, since TagDef does not override Equals, so a
            // definition is listed only once however often it is added.
            if (groupedByTags.IndexOf(groupingTag) == -1)
                groupedByTags.Add(groupingTag);
        }

        internal bool isGroupedBy(TagDef tagDef)
        {
            if (groupedByTags != null)
            {
                if (groupedByTags.IndexOf(tagDef) != -1)
                    return true;
            }

            return false;
        }

        public TagDef EmptyTag
        {
            get
            {
                // A single instance is created lazily and shared by every TagDef, so any change
                // made to it is seen by all callers.
                if (_emptyTag == null)
                {
                    _emptyTag = new TagDef();
                    _emptyTag.name = string.Empty;
                    _emptyTag.type = HtmlTagTypeEnum.UNKNOWN;
                    _emptyTag.isUnpair = false;
                }
                return _emptyTag;
            }
        }

        public override string ToString()
        {
            return base.ToString() + " <"+name+">";
        }
    }

    internal class TagDefsTable:Dictionary<string,TagDef>
    {
        public void Add(TagDef def)
        {
            if (ContainsKey(def.name))
            {
                this[def.name] = def;
            }
            else
            {
                base.Add(def.name, def);
            }
        }

        /// <summary>
        /// Call this after every definition has been added. A groupingFor naming an absent tag is
        /// ignored, and replacing a definition later does not update links already made to the old
        /// object.
        /// </summary>
        internal void resolveGrouping()
        {
            foreach (var item in this.Values)
            {
                if (!string.IsNullOrEmpty(item.groupingFor))
                {
                    if (ContainsKey(item.groupingFor))
                    {
                        TagDef parent = this[item.groupingFor];
                        parent.addGroupedBy(item);
                    }
                }
            }
        }

        internal TagDef getBody()
        {
            if (ContainsKey("body"))
                return this["body"];
            return null;
        }
    }
}
