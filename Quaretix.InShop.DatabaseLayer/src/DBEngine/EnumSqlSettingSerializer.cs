/*
 * Converts enum setting values to and from text: Serialize returns ToString(), or an empty string
 * for null, and Deserialize parses case-insensitively, returning null for non-string input or any
 * parse failure.
 */
using System;

namespace Quaretix.inShop.DatabaseLayer.DBEngine
{
    public class EnumSqlSettingSerializer : ISqlSettingSerializer
    {
        public string Serialize(object sourceValue, Type sourceValueType, string propertyName)
        {
            return sourceValue == null ? string.Empty : sourceValue.ToString();
        }

        public object Deserialize(object sourceValue, Type targetValueType, string propertyName)
        {
            string sourceStringValue = sourceValue as string;
            try
            {
                // The true argument ignores case, so "red" parses to a member named Red.
                return sourceStringValue != null ? Enum.Parse(targetValueType, sourceStringValue, true) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
