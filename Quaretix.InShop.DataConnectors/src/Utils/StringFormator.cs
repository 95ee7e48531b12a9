/*
 * Substitutes the values of attribute-marked properties of a subclass into a template. Format
 * splits the template on "{:" and ":}", resolves each name through GetPropertyValue, which calls
 * GetAttributes to read every marked property by reflection, and can map the value through a
 * ValueToReplaceList built from a rule list after "|". A placeholder is written "{:Name:}" or
 * "{:Name|if=use;...;default:}".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;

namespace Quaretix.InShop.DataConnectors.Utils
{
    public abstract class StringFormator
    {
        /// <summary>
        /// Marks a property as a placeholder; PropertyName overrides the name used in templates,
        /// and GetAttributes fills Value with the property's current text.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
        public sealed class StringFormatorMarkerAttribute : Attribute
        {
            private string propertyName;
            private string _description;
            private string _value;
            private int? _descriptionID;

            public StringFormatorMarkerAttribute()
            {
            }
            public StringFormatorMarkerAttribute(string propertyName)
                : this(propertyName, null)
            { }

            public StringFormatorMarkerAttribute(string propertyName, string description)
            {
                this.PropertyName = propertyName;
                this.Description = description;
            }
            public StringFormatorMarkerAttribute(string propertyName, int descriptionID)
            {
                this.PropertyName = propertyName;
                this.DescriptionId = descriptionID;
            }
            public string PropertyName
            {
                get { return propertyName; }
                set { propertyName = value; }
            }
            public string Description
            {
                get { return _description; }
                set { _description = value; }
            }
            internal string Value
            {
                get { return _value; }
                set { _value = value; }
            }
            public int? DescriptionId
            {
                get { return _descriptionID; }
                set { _descriptionID = value; }
            }
        }

      


        public string Format(string source)
        {
            StringBuilder strRetur = new StringBuilder();

            // Every piece after the first began with "{:". A piece with no ":}" is copied
            // literally without the "{:" it lost, so "a {:b" becomes "a b". Example: "ID
            // {:ShowTransferID:}." splits into "ID " and "ShowTransferID:}.", and the second piece
            // becomes the value followed by ".".
            string[] tmpS = source.Split(new string[] { "{:" }, StringSplitOptions.None);

            foreach (string strPart in tmpS)
            {
                string[] tmpS2 = strPart.Split(new string[] { ":}" }, StringSplitOptions.None);
                // A second ":}" before the next "{:" means the braces do not pair up.
                if (tmpS2.Length > 2) throw new ArgumentException(string.Format("Input string {0} has invalid format!", source));

                if (tmpS2.Length == 1)
                {
                    strRetur.Append(strPart);
                    continue;
                }

                string[] tmpS3 = tmpS2[0].Split(new string[] { "|" }, StringSplitOptions.None);
                // The property is looked up before the rule count is checked, so an unknown name
                // throws even when the rule list is malformed.
                string propertyValue = GetPropertyValue(tmpS3[0]);

                if (tmpS3.Length > 2) throw new ArgumentException(string.Format("Input string {0} has invalid format!", source));
                if (tmpS3.Length == 2)
                {
                    var possibleValues = ValueToReplace.GetValuesToReplace(tmpS3[1]);
                    // With rules "1=OK;0=Fail;Unknown", a value "1" gives "OK" and "7" gives
                    // "Unknown"; with no default rule an unmatched value gives null, which appends
                    // nothing.
                    propertyValue = possibleValues.getValue(propertyValue);
                }

                strRetur.Append(propertyValue);
                strRetur.Append(tmpS2[1]);
            }
            return strRetur.ToString();
        }

        protected virtual string GetPropertyValue(string propertyName)
        {
            // Rebuilds the full attribute list on each call, so every marked property getter runs
            // for every placeholder.
            foreach (StringFormatorMarkerAttribute attr in GetAttributes(this))
            {
                // Names are compared ignoring case and surrounding spaces, so "{: showfik :}"
                // matches ShowFIK.
                if (attr.PropertyName.ToLower().Trim() == propertyName.ToLower().Trim())
                    return attr.Value;
            }

            throw new ArgumentException(string.Format("{0} is uknow property name", propertyName));
        }

        public static List<StringFormatorMarkerAttribute> GetAttributes(object o)
        {
            List<StringFormatorMarkerAttribute> retur = new List<StringFormatorMarkerAttribute>();

            // Scans only the public instance properties of the runtime type, inherited ones
            // included.
            foreach (PropertyInfo pi in o.GetType().GetProperties())
            {
                object[] attributes = pi.GetCustomAttributes(typeof(StringFormatorMarkerAttribute), true);
                foreach (object attrTmp in attributes)
                {
                    StringFormatorMarkerAttribute attr = (StringFormatorMarkerAttribute)attrTmp;
                    object propValue = pi.GetValue(o, null);
                    // A null property value stays null, and Format then appends nothing for it.
                    attr.Value = propValue == null ? null : propValue.ToString();
                    // An attribute with no explicit name takes the property's own name.
                    if (string.IsNullOrEmpty(attr.PropertyName)) attr.PropertyName = pi.Name;

                    retur.Add(attr);
                }
            }
            return retur;
        }

        internal class ValueToReplaceList : List<ValueToReplace>
        {
            private ValueToReplace _otherwiseValue;

            /// <summary>
            /// Remembers the last default entry added; GetValuesToReplace only ever adds the first.
            /// </summary>
            public new void Add(ValueToReplace item)
            {
                base.Add(item);
                if (item.IsOtherwise) _otherwiseValue = item;
            }

            public ValueToReplace Otherwise
            {
                get { return _otherwiseValue; }
            }

            internal string getValue(string propertyValue)
            {
                foreach (ValueToReplace item in this)
                {
                    // Exact, case-sensitive comparison where the first matching entry wins.
                    if ((item.IfValue == propertyValue) && (item.IsOtherwise == false))
                    {
                        return item.UseValue;
                    }
                }
                if (_otherwiseValue != null)
                    return _otherwiseValue.UseValue;
                else
                    return null;
            }
        }

        internal class ValueToReplace
        {
            public string IfValue;
            public string UseValue;

            private bool _isOtherwise = false;

            public ValueToReplace(string toFormat)
            {
                // Only the first two '=' parts are used, so "a=b=c" maps "a" to "b". An item with
                // no '=' becomes the default entry, and an empty item, such as the one after a
                // trailing ";", becomes a default that yields an empty string.
                string[] keyPairs = toFormat.Split(new char[] { '=' }, StringSplitOptions.None);
                this.IfValue = keyPairs[0];
                if (keyPairs.Length > 1)
                    this.UseValue = keyPairs[1];
                else
                {
                    this.UseValue = keyPairs[0];
                    this.IfValue = string.Empty;
                    this._isOtherwise = true;
                }
            }
            public static ValueToReplaceList GetValuesToReplace(string toFormat)
            {
                ValueToReplaceList retur = new ValueToReplaceList();

                string[] valuePairs = toFormat.Split(new string[] { ";" }, StringSplitOptions.None);
                foreach (string item in valuePairs)
                {
                    ValueToReplace vTr = new ValueToReplace(item);
                    bool add = true;
                    // Later default entries are dropped, so in "x;y" only "x" is used.
                    if (vTr.IsOtherwise)
                    {
                        if (retur.Otherwise != null)
                            add = false;
                    }
                    if (add) retur.Add(vTr);
                }

                return retur;
            }
            public bool IsOtherwise
            {
                get { return this._isOtherwise; }
            }
        }
    }
}
