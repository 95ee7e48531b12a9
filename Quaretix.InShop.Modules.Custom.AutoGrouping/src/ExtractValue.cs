/*
 * Defines the exceptions raised when a grouping value cannot be extracted, and PositionSetting,
 * which says where in a field value a part starts or ends. A position is a fixed number, the end
 * of the value, or a place found by a character, with an extra shift. PositionSetting is filled
 * from an XML node by LoadFromXml, or from global settings by Load. Load and Save use the same
 * keys under one ident prefix: ".PositionType", ".SpecificChar", ".FixedPosition" and ".Shift". So
 * a setting saved under an ident loads back under the same ident.
 */
using System;
using System.Xml;
using Quaretix.DynSql;
using Quaretix.InShop.BusinessLayer;


namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    /// <summary>
    /// Base type for extraction failures; it carries no message or data, so only the subtype tells
    /// what failed.
    /// </summary>
    public class ExtractValueException : Exception
    {
        public ExtractValueException()
            : base()
        { }      
    }


    /// <summary>
    /// hodnota se nepodařila najít aktuální hodnota grupovacího výrazu dle zadaného parametru (např. podle nalezení zadaného znaku)
    /// </summary>
    public class PositionByCharNotFound : ExtractValueException
    {
        public PositionByCharNotFound()
            : base()
        { }
    }

    /// <summary>
    /// Plain holder of one start or end position; its public fields are read directly by the SQL
    /// condition builder in GroupingRule.
    /// </summary>
    public class PositionSetting
    {
        #region XML

        /// <summary>
        /// Accepts either an explicit PositionType element or a shorthand. A leaf node whose
        /// trimmed text is "END" in any case selects End, and other text is parsed as a fixed
        /// position, so &lt;Start&gt;3&lt;/Start&gt; gives Fixed with fixedPosition 3. A node whose
        /// first child element is "char" selects FirstChar. Any other node with child elements
        /// keeps the current type.
        /// </summary>
        internal void LoadFromXml(XmlNode node)
        {            
            string posType = Functions.getNodeValue(node, "PositionType");
            // The char element is read before the shorthand check, with the current specificChar
            // passed as the fallback, so it applies whichever form the node uses.
            this.specificChar = Functions.getNodeValue(node, "char", specificChar);            
         
            if (string.IsNullOrEmpty(posType))
            {
                XmlNodeList childNodes = node.SelectNodes("*");
                if (childNodes.Count == 0)
                {
                    string value = node.InnerText.Trim();
                    if (value.ToUpper() == "END")
                    {
                        this.positionType = PositionTypeEnum.End;
                    }
                    else
                    {
                        this.fixedPosition = Functions.asInteger(value, this.fixedPosition);
                        this.positionType = PositionTypeEnum.Fixed;
                    }
                }
                else
                {
                    if (childNodes[0].Name == "char")
                    {
                        this.positionType = PositionTypeEnum.FirstChar;
                    }
                }
            }
            else
                this.positionType = Functions.asEnum<PositionTypeEnum>(posType, this.positionType);


            // FixedPosition and shift elements are read after the shorthand in every case, with
            // the values set so far passed as fallbacks.
            this.fixedPosition = Functions.asInteger(Functions.getNodeValue(node, "FixedPosition"), this.fixedPosition);
            this.shift = Functions.asInteger(Functions.getNodeValue(node, "shift"), this.shift);
        }
        #endregion

        /// <summary>
        /// Unlike LoadFromXml, fixedPosition and shift are given the constants 1 and 0 as fallbacks
        /// rather than their current values. The type keeps its current value as the fallback.
        /// </summary>
        internal void Load(GlobalSettSubSection subSection, string ident)
        {
            string posType = subSection.GetSettValue(ident + ".PositionType") as string;            
            this.positionType = Functions.asEnum<PositionTypeEnum>(posType, this.positionType);

            this.specificChar = subSection.GetSettValue(ident + ".SpecificChar", "-") as string;
            this.fixedPosition = Functions.asInteger(subSection.GetSettValue(ident + ".FixedPosition"), 1);
            this.shift = Functions.asInteger(subSection.GetSettValue(ident + ".Shift"), 0);
        }

        internal void Save(GlobalSettSubSection subSection, string ident)
        {
            // The type is stored as its enum name, which is what Functions.asEnum in Load is given
            // back to parse.
            subSection.SettGlobalValue(ident + ".PositionType", this.positionType.ToString(), true);
            subSection.SettGlobalValue(ident + ".SpecificChar", this.specificChar, true);
            subSection.SettGlobalValue(ident + ".FixedPosition", this.fixedPosition, true);
            subSection.SettGlobalValue(ident + ".Shift", this.shift, true);
        }

        internal void CopyTo(PositionSetting target)
        {
            target.positionType = this.positionType;
            target.fixedPosition = this.fixedPosition;
            target.shift = this.shift;
            target.specificChar = this.specificChar;
        }

        /// <summary>
        /// Null-aware comparison: two nulls are equal and a single null is not. Otherwise all four
        /// fields must match, with specificChar compared by string value.
        /// </summary>
        public static bool Equals(PositionSetting setting1, PositionSetting setting2)
        {
            if (setting1 == null && setting2 == null)
                return true;

            if (setting1 == null || setting2 == null)
                return false;

            bool retVal =  setting1.fixedPosition == setting2.fixedPosition;
            retVal = retVal && setting1.positionType == setting2.positionType;
            retVal = retVal && setting1.shift == setting2.shift;
            retVal = retVal && setting1.specificChar == setting2.specificChar;

            return retVal;
        }

        #region private atributes

        /// <summary>
        /// Defaults are Fixed at position 1, char "-" and shift 0, the same constants Load passes
        /// as fallbacks.
        /// </summary>
        public PositionTypeEnum positionType = PositionTypeEnum.Fixed;

        public int fixedPosition = 1;

        public string specificChar = "-";

        public int shift = 0;                 

        #endregion
    }
}
