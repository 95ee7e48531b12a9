/*
 * Filters property definition rows down to one per DefName and converts them, caching the parsed
 * definitions by DefName. CanReadRow must see a DefName before GetPropertyType or GetPropertyName
 * run for it. Both converters look up the cache by the current row's source field, so a name never
 * registered throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using LumenWorks.Framework.IO.Csv;
using Quaretix.InShop.DatabaseLayer;

namespace RalsaRel
{
    public class IS3SelectableProperty : CsvTransformObject
    {
        private Dictionary<string, IS3PropertyDefinition> iS3PropertyDefinitions;

        public IS3SelectableProperty(Conversions_Base conversion) : base(conversion)
        {
            iS3PropertyDefinitions = new Dictionary<string, IS3PropertyDefinition>();
        }

        public bool CanReadRow(CsvReader row)
        {
            string defName = row["DefName"];
            string def = row["Definition"];

            // Rows with an empty Definition are rejected before parsing; parsing any other row can
            // throw on a malformed definition.
            if (string.IsNullOrEmpty(def)) return false;

            if (!iS3PropertyDefinitions.ContainsKey(defName))
            {
                iS3PropertyDefinitions.Add(defName, new IS3PropertyDefinition(def));
                return true;
            }
            else
            {
                // A later duplicate whose ItemID is "0" replaces the cached definition, so later
                // lookups use it, though the row itself is still rejected.
                if (row["ItemID"].Trim() == "0")
                {
                    iS3PropertyDefinitions[defName] = new IS3PropertyDefinition(def);
                }
                return false;
            }
        }

        public string GetPropertyType(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            string viewType = iS3PropertyDefinitions[Conversion.ActualRow[sourceField]].ViewType;
            // "text" maps to "4" and "check" to "1"; combo, radio and any other view type map to
            // "7".
            switch (viewType)
            {
                case "text":
                    return "4";
                case "check":
                    return "1";
                case "combo":
                case "radio":
                default:
                    return "7";
            }
        }

        public string GetPropertyName(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            return iS3PropertyDefinitions[Conversion.ActualRow[sourceField]].Identifier;
        }
    }
}
