/*
 * Keeps a two-way mapping between query-string parameter names and their friendly names, and
 * renames the keys of a QueryStringHashtable in either direction. Add keeps two hashtables in step
 * and refuses a pair if either side is already used, so each name and each friendly name appears
 * only once. Mappings come from XML nodes, from the text that ToString produces (read back by
 * FromString), or from Clone.
 */
using System;
using System.Collections;
using System.Xml;
using Quaretix.InShop.Modules.Statistics;
using Quaretix.InShop.Misc.Utils;

namespace Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses
{
    public class MappingParameters
    {
        public MappingParameters()
        {
        }

        /// <summary>
        /// Both tables are filled only by Add and hold the same pairs: one is keyed by name, the
        /// other by friendly name.
        /// </summary>
        Hashtable _htNameToFriendlyName = new Hashtable();
        Hashtable _htFriendlyNameToName = new Hashtable();

        public bool IsEmpty { get { return _htNameToFriendlyName.Count == 0; } }

        /// <summary>
        /// Moves the value of each mapped key to its friendly key and leaves unmapped keys alone.
        /// Example: the mapping id&lt;=&gt;product turns ?id=5 into ?product=5.
        /// </summary>
        public void RenameParamsToFrienlyParams(QueryStringHashtable QueryStringParams)
        {
            foreach (String key in _htNameToFriendlyName.Keys)
                if (QueryStringParams.ContainsKey(key))
                {
                    object o = QueryStringParams[key];
                    QueryStringParams.Remove(key);
                    QueryStringParams.Add(_htNameToFriendlyName[key], o);
                }
        }

        /// <summary>
        /// Inverse of RenameParamsToFrienlyParams; it walks the friendly-to-name table instead.
        /// </summary>
        public void RenameFrienlyParamsToParams(QueryStringHashtable QueryStringParams)
        {
            foreach (String key in _htFriendlyNameToName.Keys)
                if (QueryStringParams.ContainsKey(key))
                {
                    object o = QueryStringParams[key];
                    QueryStringParams.Remove(key);
                    QueryStringParams.Add(_htFriendlyNameToName[key], o);
                }
        }

        /// <summary>
        /// Returns false and changes nothing when either the name or the friendly name is already
        /// mapped, which keeps the two tables one-to-one.
        /// </summary>
        public bool Add(String Name, String FriendlyName)
        {
            if (!_htNameToFriendlyName.ContainsKey(Name) &&
                !_htFriendlyNameToName.ContainsKey(FriendlyName))
            {
                _htNameToFriendlyName.Add(Name, FriendlyName);
                _htFriendlyNameToName.Add(FriendlyName, Name);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// A missing ParameterName or ParameterFriendlyName node becomes an empty string, and the
        /// pair still goes to Add. A second empty pair therefore fails, is logged and returns
        /// false.
        /// </summary>
        public bool LoadFromXML(XmlNode ParentNode, FileLog DebugLog)
        {
            XmlNode xmlNode;
            string name = String.Empty;
            xmlNode = ParentNode.SelectSingleNode("ParameterName");
            if (xmlNode != null)
            {
                name = Functions.AsString(xmlNode.InnerText);
            }

            string friendlyName = String.Empty;
            xmlNode = ParentNode.SelectSingleNode("ParameterFriendlyName");
            if (xmlNode != null)
            {
                friendlyName = Functions.AsString(xmlNode.InnerText);
            }

            if (!Add(name, friendlyName))
            {
                DebugLog.Write("Error action file loading mapping: ParameterName(" + name
                    + ") or ParameterFriendlyName(" + friendlyName + ") could not be added.", LoggingPriority.ERROR);
                return false;
            }


            return true;
        }

        /// <summary>
        /// Produces text like "[id&lt;=&gt;product], [cat&lt;=&gt;category]", the form FromString
        /// reads back. The order follows hashtable enumeration and is not fixed.
        /// </summary>
        public override string ToString()
        {
            string s = String.Empty;
            foreach (string key in _htNameToFriendlyName.Keys)
            {
                if (!String.IsNullOrEmpty(s)) s += ", ";
                s += "[" + key + "<=>" + _htNameToFriendlyName[key] + "]";
            }

            return s;
        }

        /// <summary>
        /// Rebuilds the pairs through Add, so the copy gets its own tables holding the same pairs.
        /// </summary>
        public MappingParameters Clone()
        {
            MappingParameters newMP = new MappingParameters();
            foreach (string key in _htNameToFriendlyName.Keys)
                if (key != null)
                    newMP.Add(key,
                        _htNameToFriendlyName[key].ToString());
            return newMP;
        }

        /// <summary>
        /// Splits on commas and semicolons, trims each piece and removes one enclosing bracket
        /// pair; what remains must split at "&lt;=&gt;" or "=". Example: "[id&lt;=&gt;product];
        /// cat=category" gives id-&gt;product and cat-&gt;category. Add silently drops duplicate
        /// pairs, and a piece that cannot be split throws InvalidCastException.
        /// </summary>
        public static MappingParameters FromString(string line)
        {
            MappingParameters newMP = new MappingParameters();
            if (String.IsNullOrEmpty(line)) return newMP;

            string[] lines = line.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string keyValuePair in lines)
            {
                string keyValuePair2 = keyValuePair.Trim();
                if (keyValuePair2.StartsWith("[") && keyValuePair2.EndsWith("]"))
                    keyValuePair2 = keyValuePair2.Substring(1, keyValuePair2.Length - 2);

                string paramName, friendlyName;
                if (splitParamNames(keyValuePair2, out paramName, out friendlyName))
                {
                    newMP.Add(paramName, friendlyName);
                }
                else
                    throw new InvalidCastException("Mapping parameters is not valid string: " + keyValuePair2);
            }

            return newMP;
        }

        public Hashtable Parameters { get { return _htNameToFriendlyName; } }

        /// <summary>
        /// Tries "&lt;=&gt;" first and falls back to '=' only when "&lt;=&gt;" is absent. A
        /// separator at position 0 fails because there is no name. The parts are not trimmed, so "a
        /// &lt;=&gt; b" yields "a " and " b".
        /// </summary>
        static bool splitParamNames(String item, out string paramName, out string friendlyName)
        {
            //looking for <=>
            int idx = item.IndexOf("<=>");
            if (idx > 0)
            {
                paramName = item.Substring(0, idx);
                friendlyName = item.Substring(idx + 3);
                return true;
            }
            else
            {
                if (idx == -1)
                {
                    idx = item.IndexOf('=');
                    if (idx > 0)
                    {
                        paramName = item.Substring(0, idx);
                        friendlyName = item.Substring(idx + 1);
                        return true;
                    }
                }
            }

            paramName = String.Empty;
            friendlyName = String.Empty;
            return false;
        }

    }
}
