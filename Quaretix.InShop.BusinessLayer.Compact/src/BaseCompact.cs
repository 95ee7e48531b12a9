/*
 * Holds a generic property bag and turns it into XML or hand-built JSON. BaseCompactObject keeps a
 * type name, an ID and an ordered list of named values (ObjectAttribute), which callers read by
 * name, ignoring case, through the indexer. ToXML, ToJSON and their helpers recurse into nested
 * objects and object arrays. getDifferentProperties compares two objects attribute by attribute
 * through IsEqualValue and IsEqualArray. ISObjectBaseCompactObject adds a unique ID, version,
 * draft, built-in and protection data, which it writes ahead of the base attributes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.BusinessLayer.Compact
{
    /// <summary>
    /// One named value; Type, SourceType and IDISObjectType are carried along but are not read by
    /// the serialization or comparison code here.
    /// </summary>
    [Serializable]
    public class ObjectAttribute
    {
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set => _Name = value;
        }

        private object _Value;
        public object Value
        {
            get { return _Value; }
            set => _Value = value;
        }
        
        private string _Type;
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private string _sourceType;
        public string SourceType { get { return _sourceType; } set { _sourceType = value; } }

        public int IDISObjectType { get; set; }

        public ObjectAttribute()
		{
		}
    }

    [Serializable]
    public class BaseCompactObject
    {
        public BaseCompactObject()
        {
        }

        private string _Type;
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
		
		/// <summary>
		/// Starts empty, so a new object writes no XML children and serializes to "{}"; list order
		/// is the output order.
		/// </summary>
		private List<ObjectAttribute> _Attributes = new List<ObjectAttribute>();
        public List<ObjectAttribute> Attributes 
        {
            get { return _Attributes; }
            set { _Attributes = value; }
        }

        /// <summary>
        /// Linear scan with a case-insensitive compare, so "name" finds an attribute called "NAME";
        /// the first match wins, and null comes back both for a missing name and for a null value.
        /// </summary>
        public object this[string name]
        {
            get
            {
                foreach (ObjectAttribute attr in Attributes)
                  if (String.Compare(attr.Name, name, true) == 0) return attr.Value;
                return null;
            }
        }

        /// <summary>
        /// The element belongs to a fresh XmlDocument and is not appended to it, so a caller must
        /// import it before adding it to another document.
        /// </summary>
        public static System.Xml.XmlElement ArrayToXML(string mainElementName, string itemElementName, BaseCompactObject[] compactArray)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlElement resultElement = doc.CreateElement(mainElementName);
            ArrayToXML(resultElement, itemElementName, compactArray);

            return resultElement;
        }

        /// <summary>
        /// Each item gets its own element, named itemElementName and created from mainElement's
        /// owner document; the item's virtual ToXML fills it, so subclass overrides apply.
        /// </summary>
        public static void ArrayToXML(System.Xml.XmlElement mainElement, string itemElementName, BaseCompactObject[] compactArray)
        {
            foreach (BaseCompactObject obj1 in compactArray)
            {
                System.Xml.XmlElement itemElement = mainElement.OwnerDocument.CreateElement(itemElementName);
                obj1.ToXML(itemElement);
                mainElement.AppendChild(itemElement);
            }
        }

        /// <summary>
        /// Each attribute becomes a child element named with the upper-cased attribute name, and a
        /// null value still yields an empty element. An array attribute "Lines" gives one LINES
        /// element holding an element named "Lines" (original case) for each item.
        /// </summary>
        public virtual void ToXML(System.Xml.XmlElement mainElement)
        {
            foreach (ObjectAttribute oa in Attributes)
            {
                string name = oa.Name;
                object value = oa.Value;
                
                System.Xml.XmlElement childElement = mainElement.OwnerDocument.CreateElement(name.ToUpper());
                
                if (value is BaseCompactObject)
                {
                    BaseCompactObject baseobj = value as BaseCompactObject;
                    baseobj.ToXML(childElement);
                }
                else if (value is BaseCompactObject[])
                {
                    BaseCompactObject[] objarray = value as BaseCompactObject[];
                    BaseCompactObject.ArrayToXML(childElement, oa.Name, objarray);
                }
                else
                {
                    if (value != null)
                    {
                        object resultValue = value;
                        // Only strings are cleaned here; every other non-null value goes straight
                        // to XmlFormatter.Format.
                        if (resultValue is string)
                        {
                            string resultString = resultValue.ToString();
                            //we need to remove invalid XML characters from the string, because they may break xml parser
                            //(throw away the rest of the file)
                            string cleanedString = StringUtils.RemoveInvalidXmlChars(resultString);
                            resultValue = cleanedString;
                        }

                        childElement.InnerText = XmlFormatter.Format(resultValue);
                    }
                }
                mainElement.AppendChild(childElement);
            }
        }

        public virtual string ToJSON()
        {
            return ToJSON(0);
        }

        /// <summary>
        /// Subclasses change the JSON by overriding writeAttributesToJSON, not this method.
        /// </summary>
        protected virtual string ToJSON(int indentLevel)
        {
            StringBuilder json = new StringBuilder();
            json.Append("{");
            writeAttributesToJSON(json, indentLevel);
            json.Append("}");

            return json.ToString();
        }


        /// <summary>
        /// Backslashes are doubled first so the backslashes added for quotes and control characters
        /// are not doubled again; a"b becomes a\"b.
        /// </summary>
        protected string escapeJSONString(string value)
        {
            string escaped = value
                .Replace(@"\", @"\\")
                .Replace(@"""", @"\""")
                .Replace("\r", @"\r")
                .Replace("\n", @"\n")
                .Replace("\t", @"\t");

            return escaped;
        }

        /// <summary>
        /// With two or more attributes, each entry starts on a new line indented by indentLevel and
        /// is followed by ", ", and a newline closes the object. A single attribute stays on one
        /// line, as {"A": 1}.
        /// </summary>
        protected virtual void writeAttributesToJSON(StringBuilder builder, int indentLevel)
        {
            for (int i = 0; i < Attributes.Count; i++)
            {
                ObjectAttribute oa = Attributes[i];

                if (i > 0) builder.Append(", ");
                if (Attributes.Count > 1) builder.AppendLine();

                writeIndent(builder, indentLevel);
                builder.Append("\"" + escapeJSONString(oa.Name) + "\": ");

                if (oa.Value == null) builder.Append("null");

                else if (oa.Value is string || oa.Value is Enum)
                {
                    builder.Append("\"" + escapeJSONString(oa.Value.ToString()) + "\"");
                }
                else if (oa.Value is string[])
                {
                    builder.Append("[");
                    string[] arr = oa.Value as string[];
                    for (int j = 0; j < arr.Length; j++)
                    {
                        string str = arr[j];
                        builder.Append("\"" + escapeJSONString(str) + "\"");
                        if (j < arr.Length - 1) builder.Append(",");
                    }
                    builder.Append("]");
                }
                else if (oa.Value is BaseCompactObject)
                {
                    // The nested object lays out its own attributes one level deeper than this
                    // one.
                    BaseCompactObject baseobj = oa.Value as BaseCompactObject;
                    string json = baseobj.ToJSON(indentLevel + 1);

                    writeIndent(builder, indentLevel); ;
                    builder.Append(json);
                }
                else if (oa.Value is BaseCompactObject[])
                {
                    BaseCompactObject[] objarray = oa.Value as BaseCompactObject[];
                    
                    builder.Append("[");
                    
                    bool first = true;
                    
                    // Items are joined by ",\r\n" and each is serialized one level deeper; an
                    // empty array gives "[" straight after the key, then the indent and "]".
                    foreach (var obj in objarray)
                    {
                        if(!first) builder.Append(",\r\n");
                        var json = obj.ToJSON(indentLevel + 1);
                        builder.Append(json);
                        first = false;
                    }
                    
                    if (objarray.Length > 0) builder.AppendLine();
                 
                    writeIndent(builder, indentLevel);
                    builder.Append("]");
                }
                else if (oa.Value is float || oa.Value is double)
                {
                    double d = Convert.ToDouble(oa.Value);
                    // "R" keeps the full round-trip value, and the comma replacement turns a
                    // culture's decimal comma into the point JSON requires.
                    string str = d.ToString("R").Replace(',', '.');
                    // int.MinValue is written as null instead of a number.
                    if (d == int.MinValue) str = "null";
                    builder.Append(str);
                }
                else if (oa.Value is int)
                {
                    // The int is widened to double and formatted with "R", so 42 is written as 42,
                    // while int.MinValue becomes null.
                    double d = Convert.ToInt32(oa.Value);
                    string str = d.ToString("R");
                    if (d == int.MinValue) str = "null";
                    builder.Append(str);
                }
                else if (oa.Value is bool) {
                    bool b;
                    b = Convert.ToBoolean(oa.Value);
                    
                    string v;
                    // bool.ToString gives "True"/"False"; lower-casing produces the JSON literals.
                    v = b.ToString().ToLower();
                    
                    builder.Append(v);
                }
                else if (oa.Value is DateTime)
                {
                    var d = Convert.ToDateTime(oa.Value);
                    // Converted to UTC and given millisecond precision plus a trailing Z;
                    // DateTime.MinValue is checked on the unconverted value and becomes null.
                    string str = "\"" + escapeJSONString(d.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff")) + "Z\"";
                    if (d == DateTime.MinValue) str = "null";
                    builder.Append(str);
                }
                else
                {
                    // Any other type (long, decimal, short, objects) is appended as its ToString
                    // text, unquoted and unescaped.
                    string value = oa.Value.ToString();
                    builder.Append(value);
                }
            }

            if (Attributes.Count > 1) builder.AppendLine();
        }

        /// <summary>
        /// Two spaces per level; zero or a negative level writes nothing.
        /// </summary>
        protected static void writeIndent(StringBuilder builder, int indentLevel)
        {
            if (indentLevel > 0)
            {
                for (int i = 0; i < indentLevel; i++) builder.Append("  ");
            }
        }

        /// <summary>
        /// Returns list of property names (attributes) which are different in two objects.
        /// </summary>
        public List<string> getDifferentProperties(BaseCompactObject original)
        {
            // Only this object's attributes are visited, and each is looked up in original through
            // the case-insensitive indexer. An attribute that original lacks reads as null and
            // counts as changed unless its own value is null. Names present only in original are
            // not reported.
            List<string> result = new List<string>();
            
            foreach (ObjectAttribute attr in Attributes)
            {
                object v1, v2;
                v1 = original[attr.Name];
                v2 = attr.Value;

                bool different = false;
                // The != compares references, so the same instance (or two nulls) is skipped at
                // once, while equal boxed values still go through IsEqualValue.
                if (v1 != v2) different = !IsEqualValue(v1, v2);
                if (different) result.Add(attr.Name);
            }

            return result;
        }

        /// <summary>
        /// Both values must be of the same listed type. An int 1 against a double 1.0 counts as
        /// different, and so does any unlisted type (float, long, enum) even when the values match.
        /// </summary>
        private static bool IsEqualValue(object v1, object v2)
        {
            if (v1 is null && v2 is null) 
                return true;
            if (v1 is null && !(v2 is null)) 
                return false;
            if (!(v1 is null) && v2 is null) 
                return false;
            
            if ((v1 is bool) && (v2 is bool)) return (bool)v1 == (bool)v2;
            if ((v1 is int) && (v2 is int)) return (int)v1 == (int)v2;
            if ((v1 is short) && (v2 is short)) return (short)v1 == (short)v2;
            if ((v1 is double) && (v2 is double)) return (double)v1 == (double)v2;
            if ((v1 is DateTime) && (v2 is DateTime)) return (DateTime)v1 == (DateTime)v2;
            // String.Compare without options is case-sensitive and culture-aware.
            if ((v1 is string) && (v2 is string)) return String.Compare((string)v1, (string)v2) == 0;
            // Checked before the BaseCompactObject case because it is a subclass; matching
            // UniqueIDs make two objects equal whatever their attributes hold.
            if ((v1 is ISObjectBaseCompactObject) && (v2 is ISObjectBaseCompactObject))
            {
                return ((ISObjectBaseCompactObject)v1).UniqueID == ((ISObjectBaseCompactObject)v2).UniqueID;
            }
            if ((v1 is BaseCompactObject) && (v2 is BaseCompactObject))
            {
                List<string> list = ((BaseCompactObject)v1).getDifferentProperties((BaseCompactObject)v2);
                // Both directions are needed because getDifferentProperties walks only the
                // receiver's attributes: {A:1} against {A:1,B:2} is empty one way, but B shows up
                // the other way.
                return list.Count == 0 && ((BaseCompactObject)v2).getDifferentProperties((BaseCompactObject)v1).Count == 0;
            }
            // Through array covariance, string[] and BaseCompactObject[] values also land here and
            // are compared element by element.
            if ((v1 is object[]) && (v2 is object[]))
            {
                return IsEqualArray((object[])v1, (object[])v2);
            }
            return false;
        }

        private static bool IsEqualArray(object[] p1, object[] p2)
        {
            // Lengths must match and elements are compared by position, so [1,2] and [2,1] differ.
            if (p1.Length != p2.Length) return false;
            for (int i = 0; i < p1.Length; i++)
            {
                if (!IsEqualValue(p1[i], p2[i])) return false;
            }
            return true;
        }
    }

    [Serializable]
    public class ISObjectBaseCompactObject : BaseCompactObject
    {
        public ISObjectBaseCompactObject()
        {
        }
      
        private string _UniqueID;
        public String UniqueID
        {
            get { return _UniqueID; }
            set { _UniqueID = value; }
        }

        public bool BuiltIn { get; set; }
        public bool IsDraft { get; set; }

		private int _Version;
        public int Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        public string ProtectionLevel { get; set; }

        public override void ToXML(System.Xml.XmlElement mainElement)
        {
            // UniqueID goes on as an XML attribute ahead of the attribute children; Version is
            // added only when positive.
            mainElement.SetAttribute("UniqueID", UniqueID);
            if (Version > 0) mainElement.SetAttribute("Version", Version.ToString());
            base.ToXML(mainElement);
        }

        protected override void writeAttributesToJSON(StringBuilder builder, int indentLevel) {
            builder.Append(" \"_uniqueid\": \"" + escapeJSONString(UniqueID) + "\"");
            // _version is written, as a quoted string, only for the top-level object, so nested
            // objects leave it out.
            if (Version > 0 && indentLevel == 0)
            {
                builder.Append(", \"_version\": \"" + Version.ToString() + "\"");
            }
            if(IsDraft) builder.Append(", \"_isDraft\": true");
            if (!string.IsNullOrEmpty(ProtectionLevel) && ProtectionLevel != "NONE") builder.Append(", \"_protection\": \"" + ProtectionLevel + "\"");
            if (BuiltIn) builder.Append(", \"_builtIn\": true");
            // The separator is added only when base attributes follow, so an object without
            // attributes yields { "_uniqueid": "x"}.
            if (Attributes.Count > 0) builder.Append(", ");

            base.writeAttributesToJSON(builder, indentLevel);
        }
    }
}
