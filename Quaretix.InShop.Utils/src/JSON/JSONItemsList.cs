/*
 * Keeps an ordered list of key/value pairs and can flatten all their values, nested ones included,
 * into a list of strings. Add(key, value) wraps one pair. GetValuesAsString walks the entries in
 * order and passes each value to AddValueToStringList, which recurses depth-first through nested
 * lists and arrays and drops every key.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Quaretix.InShop.Utils.JSON
{
    /// <summary>
    /// wrapper of "key":"value";
    /// </summary>
    public class JSONItemsList : List<KeyValuePair<String, Object>>
    {
        /// <summary>
        /// Add new key/value pair.
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        public void Add(string key, Object value)
        {
            KeyValuePair<string, object> item = new KeyValuePair<string, object>(key, value);
            this.Add(item);
        }

        /// <summary>
        /// Returns all values in the list (only values, not items), complex items are concatenated as strings
        /// </summary>
        /// <returns></returns>
        public List<string> GetValuesAsString()
        {
            List<string> values = new List<string>();
            for (int i = 0; i < Count; i++)
            {
                KeyValuePair<string, object> item = this[i];
                // Order is preserved through the recursion. Entries ("a","x") and ("b", a nested
                // list holding ("c", new int[]{1,2})) give "x", followed by the text
                // JSONObject.valueToString produces for 1 and then for 2.
                AddValueToStringList(item.Value, values);
            }
            return values;            
        }

        /// <summary>
        /// This function adds an inner value to the flat list
        /// </summary>
        /// <param name="value">Inner object</param>
        /// <param name="list">Flatten list</param>
        private void AddValueToStringList(object value, List<string> list)
        {
            if (value is JSONItemsList)
            {
                JSONItemsList value1 = (JSONItemsList)value;


                List<string> innerValues = value1.GetValuesAsString();
                list.AddRange(innerValues);
            }
            else if (value is IEnumerable<JSONItemsList>)
            {
                // This covers any enumerable of nested lists, such as a List<JSONItemsList>. Each
                // element is flattened the same way as a single nested list.
                IEnumerable<JSONItemsList> value1 = value as IEnumerable<JSONItemsList>;
                foreach (JSONItemsList item in value1)
                {
                    AddValueToStringList(item, list);
                }
            }
            else if (value is object[])
            {
                object[] values = value as object[];
                foreach (object item in values)
                {
                    AddValueToStringList(item, list);
                }
            }
            else if (value is int[])
            {
                int[] values = value as int[];
                foreach (int item in values)
                {
                    // Each int is boxed and passed back in, so it reaches the last branch and goes
                    // through JSONObject.valueToString.
                    AddValueToStringList(item, list);
                }
            }
            else if (value is string[])
            {
                string[] values = value as string[];
                foreach (string item in values)
                {
                    AddValueToStringList(item, list);
                }
            }            
            else
            {
                // Leaf values: strings are added unchanged, and anything else goes through
                // JSONObject.valueToString.
                if (value is string) list.Add((string)value);
                else
                {
                    string objectString = JSONObject.valueToString(value);
                    list.Add(objectString);
                }
            }
        }

    }
}
