/*
 * Turns component-group rows that have no catalogue number of their own into new products. Their
 * IDs are built from IDPattern, their catalogue number carries a fixed marker suffix, and their
 * price is delegated to the shared conversion.
 */
using System;
using LumenWorks.Framework.IO.Csv;
using Quaretix.InShop.DatabaseLayer;

namespace RalsaRel
{
    public class IS3NewProductInComponentGroups : CsvTransformObject
    {
        public IS3NewProductInComponentGroups(Conversions_Base conversion) : base(conversion)
        {
        }

        public const string IDPattern = "IS3NewProductInComponentGroups-{0}";

        public override object GetStoreIDES(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            // Rows that have a CatalogueNumber are ignored and get no ID; otherwise a value of
            // "42" yields "IS3NewProductInComponentGroups-42".
            if (string.IsNullOrEmpty(Conversion.ActualRow["CatalogueNumber"]))
            {
                ignored = false;
                return string.Format(IDPattern, value as string);
            }
            else
            {
                ignored = true;
                return null;
            }
        }

        public object GetCatalogueNumber(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;

            // Appends a fixed Czech suffix to the source value; a null value leaves only the
            // suffix with its leading space.
            return string.Format("{0} (nový výrobek v komponentě)", value);
        }

        public object GetCataloguePrice(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            // The cast throws InvalidCastException if the conversion is not a Conversions.
            return ((Conversions)this.Conversion).getCataloguePrice(sourceField, targetField, value, targetType, out ignored);
        }
    }
}
