using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace Quaretix.InShop.Utils.JSON
{
	/// <summary>
	/// Simple class holding JSON properties.
	/// 
	/// The object is really just a wrapper around a dictionary of
	/// property names and values; sub objects are stored as JSONObject
	/// instances. It can be written out as a JSON string or as XML.
	/// </summary>
	public class JSONObject
	{

		/// <summary>
		/// Creates a new empty class.
		/// </summary>
		public JSONObject()
		{
			_items = new Dictionary<string, object>();
			_keys = new List<string>();
		}

		/// <summary>
		/// Creates a new JSON object from a list of key value pair objets.
		/// </summary>
		/// <param name="List"></param>
		public JSONObject(List<KeyValuePair<string, object>> List) :
		  this(List, new JSONOptions())
		{ }

		/// <summary>
		/// Creates a new JSON object from a list of key value pair objets.
		/// </summary>
		/// <param name="List"></param>
		/// <param name="options">Options flags for JSON generation</param>
		public JSONObject(List<KeyValuePair<string, object>> List, JSONOptions options)
		{
			_options = options;
			_items = new Dictionary<string, object>();
			_keys = new List<string>();

			foreach (var p in List)
			{
				// Nested key/value lists become child objects built with default options, so the
				// parent's JSONOptions are not passed down.
				if (p.Value is List<KeyValuePair<string, object>>)
				{
					JSONObject obj = new JSONObject(p.Value as List<KeyValuePair<string, object>>);
					_items.Add(p.Key, obj);
				}
				else if (p.Value is JSONItemsList)
				{
					JSONObject obj = new JSONObject(p.Value as JSONItemsList);
					_items.Add(p.Key, obj);
				}
				else if (p.Value is List<KeyValuePair<string, object>>[])
				{
					List<KeyValuePair<string, object>>[] vars = p.Value as List<KeyValuePair<string, object>>[];
					List<object> jsonItems = new List<object>();
					foreach(List<KeyValuePair<string, object>> item in vars)
					{
						JSONObject obj = new JSONObject(item);
						jsonItems.Add(obj);
					}

					// Arrays of sub-objects are stored as object[], the shape that valueToString,
					// AddItemToXml and GetJSONObjectsArray look for.
					_items.Add(p.Key, jsonItems.ToArray());
				}
				else if (p.Value is IEnumerable<JSONItemsList>) 
				{
					IEnumerable<JSONItemsList> items = p.Value as IEnumerable<JSONItemsList>;
					List<object> jsonItems = new List<object>();
					foreach (JSONItemsList item in items)
					{
						JSONObject obj = new JSONObject(item);
						jsonItems.Add(obj);
					}

					_items.Add(p.Key, jsonItems.ToArray());
				}
				else if (p.Value is IEnumerable<JSONObject>)
				{
					IEnumerable<JSONObject> items = p.Value as IEnumerable<JSONObject>;
					// A JSONObject[] is stored as it is; every other sequence of objects is copied
					// into an object[].
					if (items is JSONObject[])
						_items.Add(p.Key, items as JSONObject[]);
					else
					{
						List<object> jsonItems = null;;
						if (items is List<JSONObject>)
							jsonItems = (items as List<JSONObject>).Cast<object>().ToList();
						else
						{
							jsonItems = new List<object>();
							foreach (JSONObject item in items)
							{
								jsonItems.Add(item);
							}
						}
						_items.Add(p.Key, jsonItems.ToArray());
					}
				}
				else
				{
					_items.Add(p.Key, p.Value);
				}
				// The key list keeps insertion order beside the dictionary. A duplicate key throws
				// in _items.Add before it reaches this list.
				_keys.Add(p.Key);
			}
		}

		/// <summary>
		/// This constructor never sets _options, so ToString uses the multi-line layout.
		/// </summary>
		public JSONObject(Dictionary<string, object> parameters)
		{
			_items = new Dictionary<string, object>();
			_keys = new List<string>();

			foreach (var k in parameters.Keys)
			{
				var val = parameters[k];
				if (val is Dictionary<string, object>)
				{
					val = new JSONObject((Dictionary<string, object>)val);
				}
				_items.Add(k, val);
				_keys.Add(k);
			}
		}

		Dictionary<string, object> _items;
		List<string> _keys;
		JSONOptions _options;

		#region Building

		/// <summary>
		/// The value is interpreted as JSON text, so the string "true" is stored as a bool and a
		/// quoted string is stored unquoted.
		/// </summary>
		internal void AddItem(string name, string value)
		{
			object val = CastValue(value);

			_items.Add(name, val);
			_keys.Add(name);
		}

		internal void AddItem(string name, object value)
		{
			_items.Add(name, value);
			_keys.Add(name);
		}
		#endregion

		#region JSON Parsing Functionality

		/// <summary>
		/// Interprets one raw JSON token. The checks run in order, so an integer that fits in int
		/// stays int, larger ones become long, and only then is double tried.
		/// </summary>
		public static object CastValue(string strValue)
		{
			object val = null;

			if (strValue != null && strValue.StartsWith("{") && strValue.EndsWith("}"))
			{
				string json = (string)strValue;
				JSONObject jsonObj = JSONParser.Parse(json);
				val = jsonObj;
			}

			else if (strValue.StartsWith("[") && strValue.EndsWith("]"))
			{
				// Removes the outer brackets before the inner text is passed to ParseArray, e.g.
				// "[1,2]" becomes "1,2".
				strValue = strValue.Substring(1, strValue.Length - 2);
				object[] values = (object[])JSONParser.ParseArray(strValue);

				val = values;
			}

			else if (strValue == "true")
				val = true;

			else if (strValue == "false")
				val = false;

			else if (strValue == "null")
				val = null;

			else if (strValue.StartsWith("\"") && strValue.EndsWith("\""))
			{
				strValue = strValue.Substring(1, strValue.Length - 2);
				string decoded = UnescapeCharacters(strValue);

				val = decoded;
			}
			else
			{
				int n;
				if (int.TryParse(strValue, out n))
					val = n;
				else
				{
					long l;
					if (long.TryParse(strValue,  out l))
						val = l;
					else
					{
						double d;
						// Uses the invariant culture so "1.5" parses as a double on machines that
						// use a comma as the decimal separator.
						if (double.TryParse(strValue, NumberStyles.Any, CultureInfo.InvariantCulture, out d))
							val = d;
						else
						{
							DateTime dt;
							// This fallback uses the current culture, so which strings count as
							// dates depends on the machine's settings.
							if (DateTime.TryParse(strValue, out dt))
								val = dt;
							else
							{
								// Any token that matches none of the forms throws instead of being
								// kept as raw text.
								throw new JSONParseException("Unknown data format of value: " + strValue);
							}
						}
					}
				}
			}
			return val;
		}

		/// <summary>
		/// Decodes backslash escapes. Strings with no backslash are returned unchanged without
		/// allocating a builder.
		/// </summary>
		internal static string UnescapeCharacters(string strValue)
		{


			if (string.IsNullOrEmpty(strValue))
				return strValue;

			if (strValue.IndexOf('\\') == -1)
				return strValue;

			StringBuilder sb = new StringBuilder();


			bool inEscape = false;
			string escapeValue = string.Empty;

			bool inUnicode = false;
			int uniDigits = 0;


			for (int i = 0; i < strValue.Length; i++)
			{

				char c = strValue[i];

				if (!inEscape)
				{
					if (c == '\\')
					{
						inEscape = true;
						escapeValue = string.Empty;
						inUnicode = false;

						if (i < strValue.Length - 5)
						{
							char next = strValue[i + 1];
							if (next == 'u')
							{
								inUnicode = true;
								uniDigits = 0;

								// escapeValue starts with the backslash, and then the 'u' and four
								// hex digits are collected, so five characters end the sequence.
								escapeValue = c.ToString();

							}
						}

					}
					else
						sb.Append(c);
				}
				else
				{
					if (inUnicode)
					{
						escapeValue += c.ToString();
						uniDigits++;

						if (uniDigits == 5)
						{
							inUnicode = false;
							inEscape = false;

							string s = translateUnicodeEntity(escapeValue);
							sb.Append(s);
						}
					}
					else if (c == ';')
					{
						string s = translateEntity(escapeValue);
						sb.Append(s);
						inEscape = false;
					}
					else if (c == '"' || c == '\\' || c == '/' || c == 'b' || c == 'f' || c == 'n' || c == 'r' || c == 't')
					{
						string s = translateEntity(c);
						sb.Append(s);
						inEscape = false;
					}
				}
			}

			return sb.ToString();
		}

		internal static string EscapeString(string strValue)
		{
			string outValue = string.Empty;

			for (int i = 0; i < strValue.Length; i++)
			{
				char c = strValue[i];

				if (c == '\"')
					outValue += "\\\"";
				else if (c == '\\')
					outValue += "\\\\";
				else if (c == '\f')
					outValue += "\\f";
				else if (c == '\n')
					outValue += "\\n";
				else if (c == '\r')
					outValue += "\\r";
				else if (c == '\t')
					outValue += "\\t";
				else
					outValue += c.ToString();
			}

			return outValue;
		}

		private static string translateEntity(char c)
		{
			if (c == '"' || c == '/' || c == '\\')
				return string.Empty + c.ToString();
			if (c == 'r')
				return "\r";
			if (c == 'n')
				return "\n";
			if (c == 't')
				return "\t";

			// 'b' and 'f' pass the caller's filter but are not mapped here, so they come back as
			// the two-character text "\b" and "\f".
			return "\\" + c.ToString();
		}
		private static string translateEntity(string entity)
		{
			if (entity.StartsWith("u"))
			{
				if (entity.Length == 5)
				{
					// 16 bit unicode character
					string hexCode = entity.Substring(1, 4);
					string hex1 = hexCode.Substring(0, 2);
					string hex2 = hexCode.Substring(2);

					// The high byte comes from the first two hex digits and the low byte from the
					// last two.
					byte int1 = HexToByte(hex1);
					byte int2 = HexToByte(hex2);

					// Encoding.Unicode is UTF-16 little-endian, so the low byte goes first. For
					// u00E9, bytes are { 0xE9, 0x00 }.
					byte[] bytes = { int2, int1 };
					string res = Encoding.Unicode.GetString(bytes);

					return res;
				}

			}

			return entity;
		}

		private static string translateUnicodeEntity(string entity)
		{
			string unicodeNumber = entity;
			string convChar = entity.Substring(1);

			string d = translateEntity(convChar);

			return d;
		}

		static char[] hexAlfaDigits = new char[] { 'a', 'b', 'c', 'd', 'e', 'f' };
		/// <summary>
		/// Accepts at most two characters. Letters are matched in either case, and any other
		/// character is skipped without adding to the result.
		/// </summary>
		private static byte HexToByte(string code)
		{
			if (code.Length > 2)
				throw new ArgumentException("Hex code must be max 2 chars");

			byte result = 0;
			byte posMultiply = 0;

			for (int i = 0; i < code.Length; i++)
			{
				char c = code[i];
				if (char.IsDigit(c))
				{
					byte b = (byte)int.Parse(c.ToString());
					// posMultiply is 0 for the first digit and 16 for the second, so "4f" gives
					// 4*16 + 15 = 79.
					result = (byte)(result * posMultiply + b);
					posMultiply = (byte)(posMultiply + 16);
				}
				else
				{
					// letters are matched in either case.
					int pos = Array.IndexOf(hexAlfaDigits, char.ToLowerInvariant(c));

					if (pos > -1)
					{
						byte b = Convert.ToByte(pos + 10);
						result = (byte)(result * posMultiply + b);
						posMultiply = (byte)(posMultiply + 16);
					}
				}
			}

			return result;
		}

		#endregion

		/// <summary>
		/// Returns true if the property exists in the Items collection
		/// </summary>
		/// <param name="propName"></param>
		/// <returns></returns>
		public bool Contains(string propName)
		{
			return _items.ContainsKey(propName);
		}

		/// <summary>
		/// Easy indexed access into the Items collection.
		/// </summary>
		/// <param name="propName"></param>
		/// <returns></returns>
		public object this[string propName]
		{
			set
			{
				if (Contains(propName))
				{
					_items[propName] = value;
				}
				else
					AddItem(propName, value);
			}
			get
			{
				// Throws KeyNotFoundException for an unknown name; use GetValue to get null
				// instead.
				return _items[propName];
			}
		}

		/// <summary>
		/// Returns all the property names of this object
		/// </summary>
		public IEnumerable<string> AllProperties
		{
			get { return _keys; }
		}

		/// <summary>
		/// Returns all the property names of this object
		/// </summary>
		public List<string> Keys
		{
			// Returns the live list, so changes made by a caller affect this object.
			get { return _keys; }
		}



		public XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();

			// *** Append the XML Document declaration
			XmlNode node = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
			doc.AppendChild(node);

			// *** Create the root element and call recursive item addition
			node = doc.CreateElement("DATA");
			doc.AppendChild(node);

			AddItemToXml(doc, node);

			return doc;
		}

		/// <summary>
		/// Returns this object as an XmlNode to be assigned to an 
		/// root element of an XmlDocument.
		/// </summary>
		/// <param name="nodeName">Name of the root node - typically 'data'</param>
		/// <returns></returns>
		public XmlNode ToXmlNode(XmlDocument ownerDocument, string nodeName)
		{
			XmlDocument doc = ownerDocument;
			XmlNode rootNode = doc.CreateElement(nodeName);

			AddItemToXml(doc, rootNode);

			return rootNode;
		}

		/// <summary>
		/// Returns the string JSON for this object
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string json = string.Empty;
			// Objects with zero or one property are written on a single line whatever the options
			// are.
			bool singleProperty = _items.Count <= 1;

			foreach (string key in _items.Keys)
			{
				string currentJson = itemToString(key, _items[key]);

				if (!string.IsNullOrEmpty(json))
					json += ", ";

				// Line breaks are added only when options are set; the opening brace also breaks
				// when options are null, which is the case for the dictionary constructor.
				if (_options != null && !_options.OneLineString && !singleProperty )
					json += "\r\n";
					
				json += currentJson;
			}

			string sout = "{ ";
			if (!singleProperty && (_options == null || !_options.OneLineString) )
				sout += "\r\n";

			sout += json + " }";

			return sout;
		}


		private static string itemToString(string key, object itemValue)
		{
			string output = valueToString(itemValue);
			// Keys are written without escaping.
			return "\"" + key + "\": " + output;
		}

		internal static string valueToString(object itemValue)
		{
			string output = string.Empty;

			if (itemValue == null)
				output = "null";
			else
			{
				if (itemValue is object[])
				{
					output = arrayToString((object[])itemValue);
				}
				else if (itemValue is JSONObject[])
				{
					output = arrayToString((JSONObject[])itemValue);
				}
				else if (itemValue is int[])
				{
					output = arrayToString((int[])itemValue);
				}
				else if (itemValue is long[])
				{
					output = arrayToString((long[])itemValue);
				}
				else if (itemValue is string[])
				{
					output = arrayToString((string[])itemValue);
				}
				else if (itemValue is JSONObject)
				{
					JSONObject subObject = itemValue as JSONObject;
					output = subObject.ToString();
				}
				else if (itemValue is string || itemValue is Enum)
				{
					string sout = itemValue.ToString();
					output = "\"" + EscapeString(sout) + "\"";
				}
				else if (itemValue is int)
				{
					output = ((int)itemValue).ToString();
				}
				else if (itemValue is long)
				{
					output = ((long)itemValue).ToString();
				}
				else if (itemValue is double)
				{
					// The "r" format round-trips the value; the comma replacement is needed for
					// cultures that use a comma as the decimal separator.
					output = ((double)itemValue).ToString("r").Replace(",", ".");
				}
				else if (itemValue is float)
				{
					output = ((float)itemValue).ToString("r").Replace(",", ".");
				}
				else if (itemValue is decimal)
				{
					// The invariant culture keeps every stored decimal digit and uses a dot as the
					// decimal separator.
					output = ((decimal)itemValue).ToString(CultureInfo.InvariantCulture);
				}
				else if (itemValue is bool)
				{
					bool bval = (bool)itemValue;
					if (bval)
						output = "true";
					else
						output = "false";
				}
				else if (itemValue is DateTime)
				{
					DateTime dval = (DateTime)itemValue;
					// The "o" round-trip format, e.g. 2000-01-02T03:04:05.0000000.
					output = "\"" + dval.ToString("o") + "\"";   // JSON format
				}
				else
					output = itemValue.ToString();
			}

			return output;
		}
        private static string arrayToString(object[] items)
        {
            string output = string.Empty;

            foreach (object item in items)
            {
                string sitem = valueToString(item);

                if (!string.IsNullOrEmpty(output))
                    output += ", ";

                output += sitem;
            }

            output = "[" + output + "]";
            return output;
        }
		private static string arrayToString(JSONObject[] items)
		{
			string output = string.Empty;

			foreach (JSONObject item in items)
			{
				string sitem = valueToString(item);

				if (!string.IsNullOrEmpty(output))
					output += ", ";

				output += sitem;
			}

			output = "[" + output + "]";
			return output;
		}
		private static string arrayToString(int[] items)
		{
			string output = string.Empty;

			foreach (int item in items)
			{
				string sitem = valueToString(item);

				if (!string.IsNullOrEmpty(output))
					output += ", ";

				output += sitem;
			}

			output = "[" + output + "]";
			return output;
		}

		private static string arrayToString(long[] items)
		{
			string output = string.Empty;

			foreach (long item in items)
			{
				string sitem = valueToString(item);

				if (!string.IsNullOrEmpty(output))
					output += ", ";

				output += sitem;
			}

			output = "[" + output + "]";
			return output;
		}

		private static string arrayToString(string[] items)
		{
			string output = string.Empty;

			foreach (string item in items)
			{
				string sitem = valueToString(item);

				if (!string.IsNullOrEmpty(output))
					output += ", ";

				output += sitem;
			}

			output = "[" + output + "]";
			return output;
		}


		/// <summary>
		/// Adds the items and their children to the XML document
		/// recursively based on the node passed.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="parentNode"></param>
		private void AddItemToXml(XmlDocument doc, XmlNode parentNode)
		{
			foreach (string key in _items.Keys)
			{
				AddItemToXml(doc, parentNode, key, _items[key]);
			}
		}

		private void AddItemToXml(XmlDocument doc, XmlNode parentNode, string itemName, object itemValue)
		{
			if (!string.IsNullOrEmpty(itemName))
			{
				XmlNode node = doc.CreateElement(itemName);
				if (itemValue != null)
				{
					Type type = itemValue.GetType();
					// Arrays of value types such as int[] fall through to InnerText, which holds
					// the array's type name.
					if (itemValue is object[])
					{
						foreach (object itemValChild in (object[])itemValue)
						{
							// Each array element becomes a repeated child named after the key with
							// a "_value" suffix.
							AddItemToXml(doc, node, itemName + "_value", itemValChild);
						}
					}
					else if (type == typeof(JSONObject))
					{
						((JSONObject)itemValue).AddItemToXml(doc, node);
					}
					else
					{
						node.InnerText = itemValue.ToString();
					}
				}
				parentNode.AppendChild(node);
			}
		}

		/// <summary>
		/// returns the array of JSON objects stored under the name, or null if the value is not such an array
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public JSONObject[] GetJSONObjectsArray(string name)
		{
			object o = GetValue(name);
			if (o is object[])
			{
				object[] jsons = o as object[];
				// An empty array counts as a valid array and returns an empty result rather than
				// null.
				if (jsons.Length == 0 || Array.TrueForAll<object>(jsons, item => item is JSONObject))
				{
					return jsons.Cast<JSONObject>().ToArray();
				}
			}

			return null;
		}

		/// <summary>
		/// returns an information about first situaion of property or null (e.g. [0] represent situation of first instance of name key
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public object GetValue(string name)
		{
			int? pos = null;
			string fullName = name;
			// Supports "name[2]" indexing into an array value. The index must be an integer;
			// otherwise the whole name is looked up as written.
			if (name.Contains('[') && name.EndsWith("]"))
			{
				int startIndex = name.IndexOf("[");

				string posStr = name.Substring(startIndex + 1);
				posStr = posStr.Substring(0, posStr.Length - 1);

				int iPos;
				if (int.TryParse(posStr, out iPos))
				{
					name = name.Substring(0, startIndex);
					pos = iPos;
				}
			}

			if (Contains(name)) // simply found in this instance
			{
				object obj = this[name];
				if (obj is object[] && pos != null)
				{
					object[] o = obj as object[];
					// An out-of-range index gives null. An index on a non-array value is ignored
					// and the value itself is returned.
					if (o.Length <= pos.Value)
						return null; // hack - return empty value
					obj = o[pos.Value];
				}

				return obj;
			}
			else if (fullName.Contains('.')) // going deeper
			{
				int dotIndex = fullName.IndexOf('.');

				string entryName = fullName.Substring(0, dotIndex);
				string restName = fullName.Substring(dotIndex + 1);

				object subObj = GetValue(entryName);

				if (subObj is JSONObject)
				{
					JSONObject subObject = subObj as JSONObject;
					return subObject.GetValue(restName);
				}

				return null;
			}
			else
				return null;
		}

		public bool HasValues
		{
			get
			{
				return (_items != null && _items.Count > 0);
			}
		}

		public static string ArrayToString(object[] items)
		{
			return arrayToString(items);
		}

		public static string ArrayToString(IEnumerable<JSONObject> items)
		{
			string output = string.Empty;

			foreach (JSONObject item in items)
			{
				string sitem = "null";
				if (item != null)
					sitem = item.ToString();

				if (!string.IsNullOrEmpty(output))
					output += ", ";

				output += sitem;
			}

			output = "[" + output + "]";
			return output;
		}
	}
}
