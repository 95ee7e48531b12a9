/*
 * Describes how a grouping value is cut from a product field and applies that cut in three ways:
 * in memory, in generated T-SQL, and in T-SQL guard conditions. ValueExtractionSetting holds the
 * cut: the whole value, a part bounded by a start position and either a length or an end position,
 * or a regex. It can load, save, copy and compare itself. FieldValueSetting adds the source field
 * name and resolves it to SQL through GroupingRule.getSqlValueField. It wraps that SQL in
 * Substring, CHARINDEX, reverse or RegexExtract, and builds a WHERE fragment that drops rows the
 * cut cannot handle. Derived classes handle their field name first, then delegate to the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Quaretix.MT.Locale;
using Quaretix.Web;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping {
    /// <summary>
    /// Defines how to extract text value from a string
    /// </summary>
    public class ValueExtractionSetting
    {
        /// <summary>
        /// Whether to extract only a part of the string or the whole string
        /// </summary>
        public bool Partial = false;
        /// <summary>
        /// By starting position
        /// </summary>
        public PositionSetting StartingPosition;
        /// <summary>
        /// By Length - if StartingPosition is not End/FirstChar/... and ending position fixed number
        /// </summary>
        public int Length = 0;
        /// <summary>
        /// End position
        /// </summary>
        public PositionSetting EndingPosition;
        /// <summary>
        /// Whether the extracted part is given by its length
        /// </summary>
        public bool ByLength = false;
        /// <summary>
        /// By regular expression - if true, Partial naturally also.
        /// </summary>
        public bool ByRegEx = false;
        /// <summary>
        /// Regular expression used to extract part of value.
        /// </summary>
        public string RegEx = string.Empty;
        /// <summary>
        /// if RegEx client version, tells us which group is wanted. Default is 1 as on server regex functions are zero based
        /// </summary>
        public int RegExGroup = 1;

        /// <summary>
        /// Both positions start as fresh PositionSetting objects, so getValue and ToString can read
        /// positionType without null checks; CopyTo and Save refill a null position with the
        /// defaults Fixed 1 and End.
        /// </summary>
        public ValueExtractionSetting()
        {
            StartingPosition = new PositionSetting();
            EndingPosition = new PositionSetting();
            ByRegEx = false;            
        }

        /// <summary>
        /// extract 
        /// </summary>
        /// <param name="fullValue"></param>
        /// <returns></returns>
        private int getStartingPosition(string fullValue)
        {
            // Returns a zero-based index into fullValue for String.Substring. Fixed positions are
            // stored one-based, so fixedPosition 3 gives index 2. For the delimiter types the
            // index points just past the delimiter, plus shift: for "AB-123" with specificChar "-"
            // and shift 0, IndexOf gives 2 and the result is 2 + 1 + 0 = 3, the index of '1'. A
            // missing delimiter throws PositionByCharNotFound instead of returning a position.
            switch (StartingPosition.positionType)
            {
                case PositionTypeEnum.Fixed:
                    return StartingPosition.fixedPosition - 1;
                case PositionTypeEnum.End:
                    return fullValue.Length;
                case PositionTypeEnum.FirstChar:
                    {
                        int ind = fullValue.IndexOf(StartingPosition.specificChar);
                        if (ind == -1)
                        {
                            throw new PositionByCharNotFound();
                        }
                        return ind + StartingPosition.specificChar.Length + (int)StartingPosition.shift;
                    }
                case PositionTypeEnum.LastChar:
                    {
                        int ind = fullValue.LastIndexOf(StartingPosition.specificChar);
                        if (ind == -1)
                        {
                            throw new PositionByCharNotFound();
                        }
                        return ind + StartingPosition.specificChar.Length + (int)StartingPosition.shift;
                    }
            }
            // Any other position type, such as SecondChar, is treated like Fixed here; only the
            // SQL builder gives SecondChar its own meaning.
            return StartingPosition.fixedPosition - 1;
        }

        /// <summary>
        /// vraca delku hodnoty
        /// </summary>
        /// <param name="fullValue"></param>
        /// <returns></returns>
        private int getValueLength(string fullValue, int startingPos)
        {
            // With ByLength set, Length is returned as is, without checking it against the
            // characters left after the start; getValue passes it straight to Substring.
            if (ByLength) return Length;

            switch (EndingPosition.positionType)
            {
                // A Fixed end is one-based and inclusive: a start of fixed 3 (index 2) and an end
                // of fixed 5 give 5 - 2 = 3 characters, which are the one-based characters 3 to 5.
                case PositionTypeEnum.Fixed:
                    return EndingPosition.fixedPosition - startingPos;
                // End takes everything from the start index to the end of the string.
                case PositionTypeEnum.End:
                    return fullValue.Length - startingPos;
                // The end delimiter itself is excluded. For "AB-123/X" the start after the first
                // "-" is index 3, and the end at the first "/" is index 6 with shift 0, so the
                // length is 6 - 0 - 3 = 3, giving "123". The delimiter is searched in the whole
                // string, not from the start index. A delimiter lying before the start therefore
                // gives a length of zero or less, which getValue turns into an empty result.
                case PositionTypeEnum.FirstChar:
                    {
                        int ind = fullValue.IndexOf(EndingPosition.specificChar);
                        if (ind == -1)
                        {
                            throw new PositionByCharNotFound();
                        }
                        // A shift that moves the end before the first character is rejected in the
                        // same way as a missing delimiter.
                        if (ind - (int)EndingPosition.shift < 0) throw new PositionByCharNotFound();
                        // The length runs from startingPos up to the delimiter index minus shift.
                        return ind - (int)EndingPosition.shift - startingPos;
                    }
                // Same rule as FirstChar, but measured to the last occurrence of the delimiter.
                case PositionTypeEnum.LastChar:
                    {
                        int ind = fullValue.LastIndexOf(EndingPosition.specificChar);
                        if (ind == -1)
                        {
                            throw new PositionByCharNotFound();
                        }
                        if(ind - (int)EndingPosition.shift < 0) throw new PositionByCharNotFound();
                        return ind - (int)EndingPosition.shift - startingPos;
                    }
            }
            // Other position types fall back to the Fixed rule.
            return EndingPosition.fixedPosition - startingPos;
        }

        /// <summary>
        /// returns value as string, custom value set
        /// </summary>
        /// <param name="fullValue"></param>
        /// <returns></returns>
        public string getValue(string fullValue)
        {
            // A non-partial setting returns the input unchanged, so none of the position checks or
            // exceptions apply to it.
            if (!Partial) return fullValue;

            // Order matters: the length is measured relative to the start index, so the start must
            // be computed first. Either call throws PositionByCharNotFound when a delimiter is
            // absent, and the exception is not caught here.
            int startingPos = getStartingPosition(fullValue);
            int valLength = getValueLength(fullValue, startingPos);

            // A negative start, such as one from Fixed position 0, or a length of zero or less
            // yields an empty string rather than an exception. A start plus length past the end of
            // the string still makes Substring throw ArgumentOutOfRangeException. ByRegEx and
            // RegEx are not consulted on this path.
            if (startingPos >= 0 && valLength > 0)
                return fullValue.Substring(startingPos, valLength);
            return string.Empty;
        }

        internal virtual void LoadFromXml(XmlNode node)
        {
            // Flags and Length are read from child nodes; how a missing node is defaulted is left
            // to the Functions helpers, with Length falling back to 0.
            Partial = Functions.asBoolXmlNode(node, "Partial");
            ByLength = Functions.asBoolXmlNode(node, "ByLength");
            Length = Functions.asInteger(Functions.getNodeValue(node, "Length"), 0);

            // Positions are replaced rather than updated. A node without StartingPosition or
            // EndingPosition children therefore leaves fresh PositionSetting objects, not the
            // previous values.
            StartingPosition = new PositionSetting();
            EndingPosition = new PositionSetting();
            XmlNode startPosNode = node.SelectSingleNode("StartingPosition");
            if(startPosNode!=null)
                StartingPosition.LoadFromXml(startPosNode);
            XmlNode endPosNode = node.SelectSingleNode("EndingPosition");
            if (endPosNode != null)
                EndingPosition.LoadFromXml(endPosNode);
            // Regex settings are read only for partial values. A non-empty RegEx switches ByRegEx
            // on, but nothing here switches it off. RegExGroup keeps its current value when the
            // node is missing or not a number.
            if (Partial)
            {
                RegEx = Functions.getNodeValue(node, "RegEx");
                if (!string.IsNullOrEmpty(RegEx)) ByRegEx = true;
                RegExGroup = Functions.asInteger(Functions.getNodeValue(node, "RegExGroup"), RegExGroup);
            }
        }

        internal virtual void Load(GlobalSettSubSection subSection, string ident)
        {
            // Every key is the ident prefix plus a dotted suffix, so ident "Grouping" gives
            // "Grouping.Partial"; Save writes the same keys. Current field values serve as
            // defaults for missing keys.
            Partial = Functions.asBool(subSection.GetSettValue(ident + ".Partial"), Partial);
            ByRegEx = Functions.asBool(subSection.GetSettValue(ident + ".ByRegEx"), ByRegEx);
            // RegEx and RegExGroup are read only when ByRegEx is set, matching Save, which writes
            // them only then. RegExGroup falls back to 1 here rather than to its current value.
            if (ByRegEx)
            {
                RegEx = subSection.GetSettValue(ident + ".RegEx", RegEx) as string;
                RegExGroup = Functions.asInteger(subSection.GetSettValue(ident + ".RegExGroup"), 1);
            }
            
            ByLength = Functions.asBool(subSection.GetSettValue(ident+".ByLength"), ByLength);
            Length = Functions.asInteger(subSection.GetSettValue(ident+".Length"), Length);
            // Positions are always reloaded from their own prefixes, even though Save writes them
            // only for partial, non-regex settings.
            StartingPosition = new PositionSetting();
            StartingPosition.Load(subSection, ident+".StartingPosition");
            EndingPosition = new PositionSetting();
            EndingPosition.Load(subSection, ident + ".EndingPosition");
        }

        internal virtual void Save(GlobalSettSubSection subSection, string ident)
        {
            // Partial, ByLength and ByRegEx are always written; RegEx, RegExGroup and Length only
            // when their flag is set, so a later Load keeps its defaults for the others.
            subSection.SettGlobalValue(ident+".Partial", Partial, true);
            subSection.SettGlobalValue(ident + ".ByLength", ByLength, true);
            subSection.SettGlobalValue(ident + ".ByRegEx", ByRegEx, true);
            if(ByRegEx)
            {
                subSection.SettGlobalValue(ident + ".RegEx", RegEx, true);
                subSection.SettGlobalValue(ident + ".RegExGroup", RegExGroup, true);
            }
            if(ByLength) subSection.SettGlobalValue(ident+".Length", Length, true);
            // Positions matter only for partial, non-regex extraction, so only then are they
            // written. A null position is first replaced by the defaults Fixed 1 (from the first
            // character) and End, which also changes this instance.
            if (Partial && ! ByRegEx) {
                if (StartingPosition == null) {
                    StartingPosition = new PositionSetting();
                    StartingPosition.positionType = PositionTypeEnum.Fixed;
                    StartingPosition.fixedPosition = 1;
                }
                StartingPosition.Save(subSection, ident + ".StartingPosition");
                if (EndingPosition == null) {
                    EndingPosition = new PositionSetting();
                    EndingPosition.positionType = PositionTypeEnum.End;
                }
                EndingPosition.Save(subSection, ident + ".EndingPosition");
            }            
        }

        internal void CopyTo(ValueExtractionSetting target)
        {
            // Scalars are copied by value. Positions are copied through PositionSetting.CopyTo
            // into the target's own position objects, which are created first when the target's
            // are null.
            target.Partial = Partial;
            target.ByLength = ByLength;
            target.ByRegEx = ByRegEx;
            target.RegExGroup = RegExGroup;
            target.RegEx = RegEx;
            target.Length = Length;

            // As in Save, a null source position is defaulted to End or Fixed 1 before copying,
            // which changes this instance as well as the target.
            if (EndingPosition == null) {
                EndingPosition = new PositionSetting();
                EndingPosition.positionType = PositionTypeEnum.End;
            }
            if (target.EndingPosition == null) target.EndingPosition = new PositionSetting();
            EndingPosition.CopyTo(target.EndingPosition);

            if (StartingPosition == null) {
                StartingPosition = new PositionSetting();
                StartingPosition.positionType = PositionTypeEnum.Fixed;
                StartingPosition.fixedPosition = 1;
            }
            if (target.StartingPosition == null) target.StartingPosition = new PositionSetting();
            StartingPosition.CopyTo(target.StartingPosition);
        }

        public static bool Equals(ValueExtractionSetting setting1, ValueExtractionSetting setting2)
        {
            // Two nulls compare equal and a single null compares unequal. The flags, RegEx and
            // RegExGroup are compared directly and the positions through PositionSetting.Equals;
            // every comparison is evaluated even after a mismatch.
            if (setting1 == null && setting2 == null) return true;
            if (setting1 == null || setting2 == null) return false;

            bool result = setting1.Partial == setting2.Partial;
            result &= setting1.ByLength == setting2.ByLength;
            result &= setting1.ByRegEx == setting2.ByRegEx;
            result &= setting1.RegEx == setting2.RegEx;
            result &= setting1.RegExGroup == setting2.RegExGroup;
            result &= PositionSetting.Equals(setting1.StartingPosition, setting2.StartingPosition);
            result &= PositionSetting.Equals(setting1.EndingPosition, setting2.EndingPosition);

            return result;
        }
    }

    /// <summary>
    /// Extraction setting tied to a named source field, whose SQL expression comes from
    /// GroupingRule.getSqlValueField.
    /// </summary>
    public class FieldValueSetting : ValueExtractionSetting
    {        
        /// <summary>
        /// Native Field Name, ProductTextComposition, strCatalogueNumber, DateCreated
        /// </summary>
        public string ValueField { get { return _ValueField; } set { _ValueField = value; } }
        protected string _ValueField = "";
        /// <summary>
        /// Node name passed as is to Functions.getNodeValue when the field name is read from XML.
        /// GroupingValueSetting overwrites it in its constructor, and CopyTo and Equals both
        /// include it.
        /// </summary>
        protected string _fieldNodeName = "ValueField|FieldName|Field";

        public FieldValueSetting()
        { }

        public FieldValueSetting(string fieldName)
        {
            _ValueField = fieldName;
            // The name check ignores case: a catalogue number field starts out partial, with
            // positions left as the base constructor created them. fieldName must not be null,
            // because ToLower is called on it.
            if (_ValueField.ToLower() == "cataloguenumber") Partial = true;
        }

        /// <summary>
        /// Builds a readable label such as "Part of CatalogueNumber(from first '-' to next '/')".
        /// Combinations without a matching case leave only "Part of " plus the field name. Examples
        /// are a Fixed start with an End ending, or a SecondChar start.
        /// </summary>
        public override string ToString()
        {            
            if (!Partial) return _ValueField;

            string result = "Part of "+_ValueField;            
            if (StartingPosition.positionType == PositionTypeEnum.Fixed)
            {
                if (ByLength)
                {
                    // A fixed start of 0 is described as the beginning of the value; a start of 1
                    // or more is described by its number.
                    if (StartingPosition.fixedPosition == 0) result += string.Format("(first {0} chars)", Length);
                    if (StartingPosition.fixedPosition > 0) result += string.Format("({0} chars starting at {1})", Length, StartingPosition.fixedPosition);
                }
                else
                {
                    if (StartingPosition.fixedPosition == 0 && EndingPosition.positionType == PositionTypeEnum.Fixed) result += string.Format("(first {0} chars)", EndingPosition.fixedPosition);
                    if (StartingPosition.fixedPosition > 0 && EndingPosition.positionType == PositionTypeEnum.Fixed) result += string.Format("(chars {0}-{1})", StartingPosition.fixedPosition, EndingPosition.fixedPosition);
                    if (StartingPosition.fixedPosition == 0 && EndingPosition.positionType == PositionTypeEnum.FirstChar) result += string.Format("(from start to first '{0}')", EndingPosition.specificChar);
                    if (StartingPosition.fixedPosition == 0 && EndingPosition.positionType == PositionTypeEnum.LastChar) result += string.Format("(from start to last '{0}')", EndingPosition.specificChar);                    
                }
            }
            else if (StartingPosition.positionType == PositionTypeEnum.FirstChar)
            {                
                if (ByLength)
                {
                    result += string.Format("({0} chars from first '{1}')", Length, StartingPosition.specificChar);
                }
                else
                {
                    switch (EndingPosition.positionType)
                    {
                        case PositionTypeEnum.End:
                            result += string.Format("(from first '{0}' to end)", StartingPosition.specificChar);
                            break;
                        case PositionTypeEnum.FirstChar:
                            result += string.Format("(from first '{0}' to next '{1}')", StartingPosition.specificChar, EndingPosition.specificChar);
                            break;
                        case PositionTypeEnum.LastChar:
                            result += string.Format("(from first '{0}' to last '{1}')", StartingPosition.specificChar, EndingPosition.specificChar);
                            break;
                        case PositionTypeEnum.Fixed:
                            result += string.Format("(from first '{0}' to {1}. char')", StartingPosition.specificChar, EndingPosition.fixedPosition);
                            break;
                    }
                }
            }
            else if (StartingPosition.positionType == PositionTypeEnum.LastChar)
            {
                if (ByLength)
                {
                    result += string.Format("({0} chars from last '{1}')", Length, StartingPosition.specificChar);
                }
                else
                {
                    switch (EndingPosition.positionType)
                    {
                        case PositionTypeEnum.End:
                            result += string.Format("(from last '{0}' to end)", StartingPosition.specificChar);
                            break;
                        case PositionTypeEnum.FirstChar:
                            result += string.Format("(from last '{0}' to next '{1}')", StartingPosition.specificChar, EndingPosition.specificChar);
                            break;
                        case PositionTypeEnum.LastChar:
                            result += string.Format("(from last '{0}' to last '{1}')", StartingPosition.specificChar, EndingPosition.specificChar);
                            break;
                        case PositionTypeEnum.Fixed:
                            result += string.Format("(from last '{0}' to {1}. char')", StartingPosition.specificChar, EndingPosition.fixedPosition);
                            break;
                    }
                }
            }

            return result;
        }

        internal override void LoadFromXml(XmlNode node)
        {            
            // Child elements mark the structured format; a node with only text holds just the
            // field name.
            XmlNodeList children = node.SelectNodes("*");
            if (children.Count == 0)
            {
                // plain node -> this is version 1 config
                _ValueField = node.InnerText.Trim();
                Partial = false;
            }
            else
            {
                // The base reads the extraction settings first. The field name is then read from
                // the node named by _fieldNodeName, so a derived class that changes that name
                // reads from its own node.
                base.LoadFromXml(node);
                _ValueField = Functions.getNodeValue(node, _fieldNodeName);
            }
        }

        internal override void Load(GlobalSettSubSection subSection, string ident)
        {
            // The field name is stored under ident + ".Name" and keeps its current value when the
            // key is missing; the extraction settings follow under the same prefix.
            _ValueField = subSection.GetSettValue(ident + ".Name", _ValueField) as string;
            base.Load(subSection, ident);
        }

        internal override void Save(GlobalSettSubSection subSection, string ident)
        {
            // Uses the same key layout that Load reads, field name first.
            subSection.SettGlobalValue(ident + ".Name", _ValueField, true);
            base.Save(subSection, ident);
        }

        internal string getSqlValueField(ProductTables productTables, bool useDefLanguage, out Type valueType)
        {
            // Convenience overload with trimming switched off.
            return getSqlValueField(productTables, useDefLanguage, false,out valueType);
        }

        /// <summary>
        /// Returns a T-SQL expression for the grouping value, with its CLR type taken from
        /// GroupingRule.getSqlValueField. The cases mirror getValue, but use T-SQL's one-based
        /// SUBSTRING and CHARINDEX. CHARINDEX returns 0 for a missing delimiter instead of
        /// throwing. Every literal delimiter and regex has its single quotes doubled before being
        /// quoted. trim wraps some results in LTrim and/or RTrim.
        /// </summary>
        internal string getSqlValueField(ProductTables productTables, bool useDefLanguage, bool trim, out Type valueType)
        {
            bool langDependant;
            string s = string.Empty;
            if (!Partial)
            {
                // A whole value is returned exactly as resolved, with no trimming even when trim
                // is set.
                return GroupingRule.getSqlValueField(ValueField, productTables, useDefLanguage, out langDependant, out valueType);
            }

            string sqlValField = GroupingRule.getSqlValueField(ValueField, productTables, useDefLanguage, out langDependant, out valueType);

            // handle REGEX
            if (ByRegEx)
            {
                // RegExGroup is one-based in the settings, while the server function takes a
                // zero-based group, so the default group 1 becomes 0 in the call.
                string sqlRegEx = "_Common.dbo.RegexExtract("+sqlValField+", '"+RegEx.Replace("'", "''")+"', "+(RegExGroup-1)+")";
                return sqlRegEx;
            }
            
            // handle various combinations of StartPosition and EndingPosition
            if (StartingPosition.positionType == PositionTypeEnum.Fixed)
            {                
                // Fixed position, simple substring extraction
                if (ByLength)
                {
                    // Start and length map directly onto SUBSTRING, whose start is one-based like
                    // fixedPosition.
                    string result = "Substring(" + sqlValField + ", " + StartingPosition.fixedPosition + ", " + Length + ")";
                    return result;
                }
                else if (EndingPosition.positionType == PositionTypeEnum.Fixed)
                {
                    // The end is inclusive, so the count is end - start + 1; start 3 and end 5
                    // give Substring(f, 3, 3).
                    string result = "Substring(" + sqlValField + ", " + StartingPosition.fixedPosition + ", " + (EndingPosition.fixedPosition - StartingPosition.fixedPosition + 1) + ")";
                    return result;
                }
                else if (EndingPosition.positionType == PositionTypeEnum.FirstChar)
                {
                    // The delimiter is searched from position start + end.fixedPosition when that
                    // sum is positive, and otherwise from the beginning. For f = 'AB-12' with
                    // start 1 and delimiter '-', CHARINDEX gives 3 and the length is 3 - 1 = 2,
                    // giving 'AB' without the delimiter. shift is subtracted from the found
                    // position.
                    string sqlEnd = "CHARINDEX('" + EndingPosition.specificChar.Replace("'","''") + "', " + sqlValField;
                    int fixedPos = StartingPosition.fixedPosition + EndingPosition.fixedPosition;
                    if (fixedPos > 0) sqlEnd += ", " + fixedPos;
                    sqlEnd += ")";
                    if (EndingPosition.shift != 0) sqlEnd += "-" + EndingPosition.shift;
                    string result = "Substring(" + sqlValField + ", " + StartingPosition.fixedPosition + ", " + sqlEnd + " - " + StartingPosition.fixedPosition + ")";
                    if(trim) result = "RTrim("+result+")";
                    return result;
                }
                else if (EndingPosition.positionType == PositionTypeEnum.SecondChar)
                {
                    string sqlEnd = "CHARINDEX('" + EndingPosition.specificChar.Replace("'", "''") + "', " + sqlValField;
                    // The second occurrence is searched from just after the first one. The
                    // delimiter length is added to the inner CHARINDEX result.
                    sqlEnd += ", CHARINDEX('"+EndingPosition.specificChar.Replace("'", "''")+"', " + sqlValField + ")+"+EndingPosition.specificChar.Length;
                    sqlEnd += ")";                    
                    if (EndingPosition.shift != 0) sqlEnd += "-" + EndingPosition.shift;
                    string result = "Substring(" + sqlValField + ", " + StartingPosition.fixedPosition + ", " + sqlEnd + " - " + StartingPosition.fixedPosition + ")";
                    if (trim) result = "RTrim(" + result + ")";
                    return result;
                }
                else if (EndingPosition.positionType == PositionTypeEnum.LastChar)
                {
                    // LEN(f) - CHARINDEX(ch, reverse(f)) counts the characters before the last
                    // delimiter: for 'A-B-C' it is 5 - 2 = 3. Subtracting start - 1 turns that
                    // count into a length measured from the start, so start 1 gives 'A-B'.
                    string sqlEnd = "LEN("+sqlValField+")-CHARINDEX('" + EndingPosition.specificChar.Replace("'", "''") + "', reverse(" + sqlValField + "))";
                    if (EndingPosition.shift != 0) sqlEnd += "-" + EndingPosition.shift;
                    string result = "Substring(" + sqlValField + ", " + StartingPosition.fixedPosition + ", " + sqlEnd + " - " + (StartingPosition.fixedPosition-1) + ")";
                    if (trim) result = "RTrim(" + result + ")";
                    return result;
                }
                else
                {
                    // from start to end, possibly shifted
                    if (StartingPosition.fixedPosition > 1)
                        s += "-" + (StartingPosition.fixedPosition - 1);
                    if (EndingPosition.shift != 0) s += "-" + EndingPosition.shift;
                    // Takes the rest of the value: LEN(f) minus the characters skipped before the
                    // start, minus any shift. Start 3 on a 10-character value gives 8 characters.
                    string result = "Substring(" + sqlValField + ", " + StartingPosition.fixedPosition + ", len(" + sqlValField + ")" + s + ")";
                    return result;
                }                
            }
            else if (StartingPosition.positionType == PositionTypeEnum.FirstChar || StartingPosition.positionType == PositionTypeEnum.SecondChar)
            {
                // sqlStart is the one-based position just after the start delimiter, plus shift.
                // It is kept in parentheses so it can be subtracted as a unit. For 'AB-123/X' and
                // '-', CHARINDEX gives 3 and sqlStart is 3 + 1 = 4, the position of '1'. A missing
                // delimiter makes CHARINDEX return 0, so sqlStart reduces to the delimiter length
                // plus shift.
                string sqlStart = "(CHARINDEX('" + StartingPosition.specificChar.Replace("'", "''") + "', " + sqlValField;
                if (StartingPosition.positionType == PositionTypeEnum.SecondChar) {
                    // simple substitute for non-overlaping characters - not usable for case like :(first(;; repeated pattern
                    sqlStart += ",CHARINDEX('" + StartingPosition.specificChar.Replace("'", "''") + "', " + sqlValField + ")+" + StartingPosition.specificChar.Length;
                }
                sqlStart += ") +"+StartingPosition.specificChar.Length;
                if (StartingPosition.shift != 0) sqlStart += "+" + StartingPosition.shift;
                sqlStart += ")";
                // Length is counted from sqlStart; when trim is set, LTrim removes spaces that
                // follow the delimiter.
                if (ByLength)
                {
                    string result = "Substring("+sqlValField+", " + sqlStart + ", " + Length + ")";
                    if (trim) result = "LTrim("+result+")";
                    return result;
                }
                else if (EndingPosition.positionType == PositionTypeEnum.Fixed)
                {
                    // The fixed end is inclusive, hence the +1 after subtracting the start.
                    string result = "Substring(" + sqlValField + ", " + sqlStart + ", " + EndingPosition.fixedPosition + " - " + sqlStart + "+1)";
                    if (trim) result = "LTrim(" + result + ")";
                    return result;
                }
                else if (EndingPosition.positionType == PositionTypeEnum.FirstChar)
                {                    
                    // The end delimiter is searched from start.fixedPosition + end.fixedPosition
                    // when positive, and otherwise from sqlStart, so only a delimiter after the
                    // start one counts. For 'AB-123/X' with '-' then '/', sqlStart is 4 and
                    // CHARINDEX('/', f, 4) is 7. The length 7 - 4 = 3 gives '123'.
                    string sqlEnd = "CHARINDEX('" + EndingPosition.specificChar.Replace("'", "''") + "', " + sqlValField;
                    int fixedPos = StartingPosition.fixedPosition + EndingPosition.fixedPosition;
                    if (fixedPos > 0) sqlEnd += ", " + fixedPos; else sqlEnd += ", " + sqlStart;
                    sqlEnd += ")";
                    if (EndingPosition.shift != 0) sqlEnd += "-" + EndingPosition.shift;
                    string result = "Substring(" + sqlValField + ", " + sqlStart + ", " + sqlEnd + " - " + sqlStart + ")";
                    if (trim) result = "RTrim(LTrim(" + result + "))";
                    return result;
                }
                else if (EndingPosition.positionType == PositionTypeEnum.SecondChar)
                {
                    // The second occurrence of the end delimiter is found as in the Fixed-start
                    // branch, searched from the beginning of the value rather than from sqlStart.
                    string sqlEnd = "CHARINDEX('" + EndingPosition.specificChar.Replace("'", "''") + "', " + sqlValField;
                    sqlEnd += ", CHARINDEX('" + EndingPosition.specificChar.Replace("'", "''") + "', " + sqlValField + ")+" + EndingPosition.specificChar.Length;
                    sqlEnd += ")";
                    if (EndingPosition.shift != 0) sqlEnd += "-" + EndingPosition.shift;
                    string result = "Substring(" + sqlValField + ", " + sqlStart + ", " + sqlEnd + " - " + sqlStart + ")";                    
                    if (trim) result = "RTrim(LTrim(" + result + "))";
                    return result;
                }
                else if (EndingPosition.positionType == PositionTypeEnum.LastChar)
                {
                    // This branch measures the last occurrence of the end delimiter. A
                    // multi-character delimiter is reversed so that it can be found
                    // in the reversed value.
                    string stringToSearch = "'"+EndingPosition.specificChar.Replace("'", "''")+"'";
                    if (EndingPosition.specificChar.Length > 1) stringToSearch = "reverse(" + stringToSearch + ")";
                    // LEN(f) - CHARINDEX(ch, reverse(f)) + 1 is the one-based position of the last
                    // delimiter: for 'AB-1/2/3' it is 8 - 2 + 1 = 7. With sqlStart 4 after '-',
                    // the length 7 - 4 = 3 gives '1/2'.
                    string sqlEnd = "(LEN(" + sqlValField + ")-CHARINDEX("+stringToSearch+", reverse(" + sqlValField + "))+1";
                    if (EndingPosition.shift != 0) sqlEnd += "-" + EndingPosition.shift;
                    sqlEnd += ")";
                    string result = "Substring(" + sqlValField + ", " + sqlStart + ", " + sqlEnd + " - " + sqlStart + ")";
                    if (trim) result = "RTrim(LTrim(" + result + "))";
                    return result;
                }
                else
                {
                    // from start to end, possibly shifted
                    if (EndingPosition.shift != 0) s += "-" + EndingPosition.shift;
                    // Len(f) + 1 - sqlStart counts the characters from the start to the end:
                    // 'AB-123' gives 6 + 1 - 4 = 3, which is '123'. A shift shortens the result
                    // further.
                    string result = "Substring(" + sqlValField + ", " + sqlStart + ", Len(" + sqlValField + ")+1 - " + sqlStart + s + ")";
                    if (trim) result = "LTrim(" + result + ")";
                    return result;
                }                
            }
            else if (StartingPosition.positionType == PositionTypeEnum.LastChar)
            {
                // last occurence of 
                string stringToSearch = "'" + StartingPosition.specificChar.Replace("'", "''") + "'";
                if (StartingPosition.specificChar.Length > 1) stringToSearch = "reverse(" + stringToSearch + ")";
                // Computes the position just after the last start delimiter. LEN - CHARINDEX in
                // the reversed value + 1 is the delimiter's position, and its length and shift are
                // then added. For 'A-B-C' and '-', 5 - 2 + 1 + 1 = 5, the position of 'C'. The
                // expression is not parenthesized, so the branches below wrap it before
                // subtracting.
                string sqlStart = "Len(" + sqlValField + ") - CHARINDEX( " + stringToSearch + ", reverse(" + sqlValField + "))+1+"+StartingPosition.specificChar.Length + "";
                if (StartingPosition.shift != 0) sqlStart += "+" + StartingPosition.shift;
                if (ByLength)
                {
                    string result = "Substring(" + sqlValField + ", " + sqlStart + ", " + Length + ")";                    
                    if (trim) result = "RTrim(" + result + ")";
                    return result;
                }
                else if (EndingPosition.positionType == PositionTypeEnum.Fixed)
                {
                    // In this branch the length depends only on the two fixed positions, not on
                    // where the start delimiter was found.
                    string result = "Substring(" + sqlValField + ", " + sqlStart + ", " + (EndingPosition.fixedPosition - StartingPosition.fixedPosition + 1) + ")";                    
                    if (trim) result = "LTrim(" + result + ")";
                    return result;
                }
                else if (EndingPosition.positionType == PositionTypeEnum.FirstChar)
                {
                    string sqlEnd = "CHARINDEX('" + EndingPosition.specificChar.Replace("'", "''") + "', " + sqlValField;
                    int fixedPos = StartingPosition.fixedPosition + EndingPosition.fixedPosition;
                    if (fixedPos > 0) sqlEnd += ", " + fixedPos;
                    sqlEnd += ")";
                    if (EndingPosition.shift != 0) sqlEnd += "-" + EndingPosition.shift;
                    string result = "Substring(" + sqlValField + ", " + sqlStart + ", " + sqlEnd + " - (" + sqlStart + ")-1)";
                    if (trim) result = "LTrim(RTrim(" + result + "))";
                    return result;
                }
                else if (EndingPosition.positionType == PositionTypeEnum.SecondChar)
                {
                    string sqlEnd = "CHARINDEX('" + EndingPosition.specificChar.Replace("'", "''") + "', " + sqlValField;
                    sqlEnd += ", CHARINDEX('" + EndingPosition.specificChar.Replace("'", "''") + "', " + sqlValField + ")+" + EndingPosition.specificChar.Length;
                    sqlEnd += ")";
                    if (EndingPosition.shift != 0) sqlEnd += "-" + EndingPosition.shift;
                    // This branch starts from sqlStart, just after the last start delimiter.
                    string result = "Substring(" + sqlValField + ", " + sqlStart + ", " + sqlEnd + " - (" + sqlStart + "))";
                    if (trim) result = "LTrim(RTrim(" + result + "))";
                    return result;
                }
                else if (EndingPosition.positionType == PositionTypeEnum.LastChar)
                {
                    stringToSearch = "'" + EndingPosition.specificChar.Replace("'", "''") + "'";
                    if (EndingPosition.specificChar.Length > 1) stringToSearch = "reverse(" + stringToSearch + ")";
                    string sqlEnd = "(LEN(" + sqlValField + ")-CHARINDEX( " + stringToSearch + ", reverse(" + sqlValField + "))";
                    if (EndingPosition.shift != 0) sqlEnd += "-" + EndingPosition.shift;
                    sqlEnd += ")";
                    string result = "Substring(" + sqlValField + ", " + sqlStart + ", " + sqlEnd + " - (" + sqlStart + ")-1)";
                    if (trim) result = "LTrim(RTrim(" + result + "))";
                    return result;
                }
                else
                {
                    // from start to end, possibly shifted
                    if (EndingPosition.shift != 0) s += "-" + EndingPosition.shift;
                    // Len(f) - (sqlStart) + 1 counts the characters from the start to the end:
                    // 'A-B-C' gives 5 - 5 + 1 = 1, which is 'C'.
                    string result = "Substring(" + sqlValField + ", " + sqlStart + ", Len(" + sqlValField + ") - (" + sqlStart + ")+1 " + s + ")";
                    if (trim) result = "LTrim(" + result + ")";
                    return result;
                }
            }
            else
            {
                // Only Fixed, FirstChar, SecondChar and LastChar starts have a SQL form; any other
                // start type, such as End, throws.
                throw new NotImplementedException("Support for such partial fields not implemented");
            }
        }
        
        /// <summary>
        /// Resolves the whole field regardless of Partial; getSqlValueFieldCondition uses it to
        /// test the source value before the cut is applied.
        /// </summary>
        internal string getSqlFullValueField(ProductTables productTables, bool useDefLanguage, out Type valueType)
        {
            bool langDependant;
            return GroupingRule.getSqlValueField(ValueField, productTables, useDefLanguage, out langDependant, out valueType);
        }

        public void CopyTo(FieldValueSetting target)
        {
            base.CopyTo(target);
            target._ValueField = _ValueField;
            target._fieldNodeName = _fieldNodeName;
        }

        public static bool Equals(FieldValueSetting setting1, FieldValueSetting setting2)
        {
            if (setting1 == null && setting2 == null) return true;
            if (setting1 == null || setting2 == null) return false;

            bool result = setting1.ValueField == setting2.ValueField;
            result &= setting1._fieldNodeName == setting2._fieldNodeName;
            result &= ValueExtractionSetting.Equals(setting1, setting2);

            return result;
        }

        /// <summary>
        /// attaches base part with AND to condition and remmark to form conditions used for necesary columns
        /// </summary>
        /// <param name="fullExpression"></param>
        /// <param name="condition"></param>
        /// <param name="remark"></param>
        /// <returns></returns>
        private static string appendAndCondition(string fullExpression, string condition, string remark)
        {
            // Conditions after the first are joined with a tab-indented AND. Each condition is
            // parenthesized and may carry the remark as a T-SQL line comment; the trailing newline
            // ends that comment, so the next AND is not commented out. An empty condition leaves
            // fullExpression unchanged. Appending "Len(x) > 3" with remark "r" to "" gives
            // "(Len(x) > 3)   -- r \n".
            string result = fullExpression;
            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(condition)) result += "\t\t AND ";
            if (!string.IsNullOrEmpty(condition))
            {
                result += "(" + condition + ")";
                if (!string.IsNullOrEmpty(remark))
                    result += "   -- " + remark;
                result += " \n";
            }
            return result;
        }
        /// <summary>
        /// creates SQL code for non-null check of custom field
        /// </summary>
        /// <param name="productTables"></param>
        /// <param name="useDefLanguage"></param>
        /// <returns></returns>
        internal string getSqlValueFieldCondition(ProductTables productTables, bool useDefLanguage)
        {
            // Builds the WHERE fragment that keeps only rows with a usable grouping value. For
            // strings, both the cut expression and the full field are wrapped in IsNull(..., ''),
            // so NULL acts as an empty string. For partial values, guards check that the full
            // value is long enough and contains the delimiters. Doubles must be non-null and
            // differ from int.MinValue; other types need only be non-null.
            Type valueType;
            string sqlExpression = getSqlValueField(productTables, useDefLanguage, out valueType);
            string result = string.Empty;

            if (valueType == typeof(string))
            {
                sqlExpression = "IsNull(" + sqlExpression + ", '')";
                // This call overwrites valueType; both calls resolve the same field through
                // GroupingRule.getSqlValueField.
                string sqlFullExpression = getSqlFullValueField(productTables, useDefLanguage, out valueType);
                sqlFullExpression = "IsNull(" + sqlFullExpression + ", '')";
                
                if (Partial)
                {
                    string condition;

                    if (StartingPosition.positionType == PositionTypeEnum.Fixed)
                    {
                        if (StartingPosition.fixedPosition > 1)
                        {
                            // A fixed start beyond 1 requires a value longer than the start
                            // position.
                            condition = "Len(" + sqlFullExpression + ") > " + StartingPosition.fixedPosition;
                            result = appendAndCondition(result, condition, "pole je delsi nez je pocatecni pozice");
                        }

                        if (ByLength)
                        {
                            int minLength = Length;
                            // The minimum length is the start position plus Length, minus one.
                            minLength = StartingPosition.fixedPosition - 1 + Length;
                            // For example, start 3 with Length 4 needs at least 3 - 1 + 4 = 6
                            // characters.
                            condition = "Len(" + sqlFullExpression + ") >= " + minLength;
                            result = appendAndCondition(result, condition, "pole je alespon tak dlouhe, jako je pozadovana delka + pocatecni pozice");
                        }
                        else if (EndingPosition.positionType == PositionTypeEnum.Fixed)
                        {
                            condition = "Len(" + sqlFullExpression + ") >= " + EndingPosition.fixedPosition;
                            result = appendAndCondition(result, condition, "pole je alespon tak dlouhe, jako je koncova pozice");
                        }
                        else if (EndingPosition.positionType != PositionTypeEnum.End)
                        {
                            // With a delimiter end, the delimiter must occur in the value. When
                            // the start is past 1, it must also occur at or after the start
                            // position.
                            condition = "CHARINDEX('" + EndingPosition.specificChar.Replace("'", "''") + "', " + sqlFullExpression + ") > 0";
                            result = appendAndCondition(result, condition, "obsahuje koncovy znak");
                            if (StartingPosition.fixedPosition > 1)
                            {
                                condition = "CHARINDEX('" + EndingPosition.specificChar.Replace("'", "''") + "', " + sqlFullExpression + ", " + StartingPosition.fixedPosition + ") > 0";
                                result = appendAndCondition(result, condition, "koncovy znak je za pocatecni pozici");
                            }
                        }
                    }
                    else if (StartingPosition.positionType == PositionTypeEnum.FirstChar || StartingPosition.positionType == PositionTypeEnum.LastChar)
                    {
                        // FirstChar and LastChar starts require the start delimiter to occur.
                        // SecondChar and other start types get no guards beyond the final
                        // non-empty test.
                        condition = "CHARINDEX('" + StartingPosition.specificChar.Replace("'", "''") + "', " + sqlFullExpression + ") > 0 ";
                        result = appendAndCondition(result, condition, "obsahuje pocatecni znak");

                        string foundIndex = "CHARINDEX('" + StartingPosition.specificChar.Replace("'", "''") + "', " + sqlFullExpression + ")";
                        if (StartingPosition.positionType == PositionTypeEnum.LastChar)
                        {
                            // foundIndex is the one-based position of the first occurrence, or of
                            // the last one for LastChar, computed from the reversed value as in
                            // getSqlValueField.
                            foundIndex = "LEN(" + sqlFullExpression + ") - CHARINDEX('" + StartingPosition.specificChar.Replace("'", "''") + "', reverse(" + sqlFullExpression + "))+1";
                        }

                        if (ByLength)
                        {
                            int minLength = Length;
                            condition = "Len(" + sqlFullExpression + ") >= " + minLength;
                            result = appendAndCondition(result, condition, "delka pole je alespon takova, jako je pozadovana delka");
                            // The start delimiter must lie more than Length characters before the
                            // end of the value.
                            condition = "(" + foundIndex + ") < Len(" + sqlFullExpression + ") - " + minLength;
                            result = appendAndCondition(result, condition, "pocatecni znak se nachazi pred koncem pole o pozadovanou delku");
                        }
                        else if (EndingPosition.positionType == PositionTypeEnum.Fixed)
                        {
                            condition = "Len(" + sqlFullExpression + ") >= " + EndingPosition.fixedPosition;
                            result = appendAndCondition(result, condition, "delka pole je alespon takova, jako je koncova pozice");
                            // The start delimiter must lie before the fixed end position.
                            condition = "(" + foundIndex + ") < " + EndingPosition.fixedPosition;
                            result = appendAndCondition(result, condition, "pocatecni znak se nachazi pred koncovou pozici");
                        }
                        else if (EndingPosition.positionType == PositionTypeEnum.FirstChar || EndingPosition.positionType == PositionTypeEnum.LastChar)
                        {
                            condition = "CHARINDEX('" + EndingPosition.specificChar.Replace("'", "''") + "', " + sqlFullExpression + ") > 0";
                            result = appendAndCondition(result, condition, "obsahuje koncovy znak");
                            // CHARINDEX searched from foundIndex must find the end delimiter
                            // beyond foundIndex itself, so an end delimiter sitting at the same
                            // position as the start one does not count.
                            condition = "CHARINDEX('" + EndingPosition.specificChar.Replace("'", "''") + "', " + sqlFullExpression + ", " + foundIndex + ") > " + foundIndex;
                            result = appendAndCondition(result, condition, "koncovy znak je za pocatecnim znakem");
                        }
                    }
                }
                // Applied to every string setting, partial or not: the cut value, with NULL turned
                // into '', must be greater than the empty string.
                result = appendAndCondition(result, sqlExpression + " > ''", "grupovana hodnota nesmi byt prazdna");
            }
            else if (valueType == typeof(double))
                result = appendAndCondition(result,  sqlExpression + " is not null and "+sqlExpression+" <> "+int.MinValue, "grouping value cannot be empty");
            else
                result = appendAndCondition(result, sqlExpression + " is not null ", "grouping value cannot be empty");

            return result;
        }

        /// <summary>
        /// Matches either spelling of the catalogue number field, ignoring case; ValueField must
        /// not be null.
        /// </summary>
        public bool IsCatalogueNumber { get { return ValueField.ToUpper() == "CATALOGUENUMBER" || ValueField.ToUpper() == "STRCATALOGUENUMBER"; } }
    }

    /// <summary>
    /// Differs from FieldValueSetting only in reading its field name from a GroupingValueField XML
    /// node.
    /// </summary>
    public class GroupingValueSetting : FieldValueSetting {
        public GroupingValueSetting() {
            _fieldNodeName = "GroupingValueField";
        }

        /// <summary>
        /// Read-only alias of ValueField.
        /// </summary>
        public string GroupingValueField { get { return ValueField; } }
    }

}
