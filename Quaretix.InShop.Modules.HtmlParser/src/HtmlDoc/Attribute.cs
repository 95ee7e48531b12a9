/*
 * Represents one HTML tag attribute as a node in the document tree, and keeps a tag's attributes
 * in a dictionary keyed by name that can copy itself. Attribute stores a name, a value and an
 * empty flag for attributes written without a value. AttributeList's two copy methods build fresh
 * Attribute objects, either for full cloning or for the simplified output filtered by
 * SimpleHtmlOptions.
 */
using System;
using System.Collections.Generic;
using KeyValuePair = System.Collections.Generic.KeyValuePair<string, string>;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public class Attribute : HtmlTagNode
    {
        public string name;
        public string value;
        /// <summary>
        /// True only for attributes without a value; the one-argument constructor sets it and
        /// leaves value null, so copies must carry it over explicitly.
        /// </summary>
        public bool empty = false;
        internal Attribute() { }
        public Attribute(string name, string value)
        {
            this.name = name;
            this.value = value;
            _nodeType = HtmlNodeTypeEnum.TAGATTRIBUTE;
        }
        public Attribute(string name)
        {
            this.name = name;
            this.value = null;
            this.empty = true;
            _nodeType = HtmlNodeTypeEnum.TAGATTRIBUTE;
        }
        /// <summary>
        /// Answers a node-value query: the name "." or a null or empty name yields the attribute's
        /// value, and any other name yields an empty string.
        /// </summary>
        internal override string getNodeValue(string nodeName)
        {
            if (nodeName == "." || string.IsNullOrEmpty(nodeName)) return value;
            else return string.Empty;
        }

        protected override string getInnerText()
        {
            return value;
        }
    }

    public class AttributeList: Dictionary<string, Attribute>
    {
        /// <summary>
        /// Builds a new list of new Attribute objects. With asXhtmlStrict, names are lowercased, so
        /// keys that differ only in case collapse into one entry and the one enumerated last wins;
        /// for example "ID" and "id" become a single "id".
        /// </summary>
        internal AttributeList Clone(bool asXhtmlStrict)
        {
            AttributeList clonedDictionary = new AttributeList();
            foreach (string key in this.Keys)
            {
                Attribute node = this[key];
                Attribute newNode = new Attribute(node.name, node.value);
                newNode.name = node.name;
                if (asXhtmlStrict) newNode.name = newNode.name.ToLower();
                newNode.value = node.value;
                // The two-argument constructor always sets empty to false, so the source flag is
                // copied here.
                newNode.empty = node.empty;
                if (!clonedDictionary.ContainsKey(newNode.name)) clonedDictionary.Add(newNode.name, newNode);
                else clonedDictionary[newNode.name] = newNode;
            }
            return clonedDictionary;
        }
        /// <summary>
        /// Copies only the attributes that simpleOptions allows for tagName, and always lowercases
        /// the stored name and key.
        /// </summary>
        internal AttributeList  CloneSimple(string tagName, SimpleHtmlOptions simpleOptions)
        {
            AttributeList clonedDictionary = new AttributeList();
            foreach (string key in this.Keys)
            {
                Attribute node = this[key];
                if (simpleOptions.IsAttributeAllowed(tagName, node.name))
                {
                    Attribute newNode = new Attribute(node.name, node.value);
                    newNode.name = node.name;
                    newNode.name = newNode.name.ToLower();
                    newNode.value = node.value;
                    newNode.empty = node.empty;
                    clonedDictionary.Add(newNode.name, newNode);
                }
            }
            return clonedDictionary;
        }
    }
}
