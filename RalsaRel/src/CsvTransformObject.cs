/*
 * Base for CSV transform helpers that keep a reference to one Conversions_Base. It resolves store
 * values to IDES through that conversion's ID maps, loading them on first use, and passes plain
 * field reads on to the conversion.
 */
using System;
using LumenWorks.Framework.IO.Csv;

namespace RalsaRel
{
    public class CsvTransformObject
    {
        protected Conversions_Base Conversion;

        public CsvTransformObject(Conversions_Base conversion)
        {
            Conversion = conversion;
        }

        /// <summary>
        /// Tries the ItemID map first, then the catalogue-number map. Unknown or empty values give
        /// an empty string.
        /// </summary>
        protected string GetStoreIDES(string value)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            else
            {
                if (Conversion.StoreIDToIDES == null || Conversion.StoreCatalogueNumberToIDES == null) Conversion.LoadStoreIDToIDES();
                if (Conversion.StoreIDToIDES.ContainsKey(value)) return Conversion.StoreIDToIDES[value];
                else if (Conversion.StoreCatalogueNumberToIDES.ContainsKey(value)) return Conversion.StoreCatalogueNumberToIDES[value];
                else return string.Empty;
            }
        }

        /// <summary>
        /// A null, empty or non-string value is ignored and returns null. Any other value is looked
        /// up and never ignored.
        /// </summary>
        public virtual object GetStoreIDES(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            if (string.IsNullOrEmpty(value as string))
            {
                ignored = true;
                return null;
            }
            else
            {
                ignored = false;
                return GetStoreIDES(value as string);
            }
        }
        public virtual object GetField(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            return Conversion.getField(sourceField, targetField, value, targetType, out ignored);
        }
    }
}
