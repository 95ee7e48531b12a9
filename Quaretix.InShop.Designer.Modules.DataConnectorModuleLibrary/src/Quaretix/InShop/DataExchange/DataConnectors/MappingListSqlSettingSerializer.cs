/*
 * Converts a list of Mapping to XML text and back, for settings storage and for the backup
 * attributes written by DataConnectorSettings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
    /// <summary>
    /// Mapovani ciselniku (seznam Mapping) v nastaveni konektoru, ulozene jako XML.
    /// </summary>
    public class MappingListSqlSettingSerializer : ISqlSettingSerializer
    {
        /// <summary>
        /// Built once and shared, because constructing an XmlSerializer is costly. Its Serialize
        /// and Deserialize may be called from several threads.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<Mapping>));

        public string Serialize(object sourceValue, Type sourceValueType, string propertyName)
        {
            // Null stays null, while an empty list becomes an XML document with an empty root, not
            // an empty string.
            if (sourceValue == null)
                return null;
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, sourceValue);
                return writer.ToString();
            }
        }

        public object Deserialize(object sourceValue, Type targetValueType, string propertyName)
        {
            string text = sourceValue as string;
            // Null, empty or non-string input gives a fresh empty list, so a missing stored value
            // reads as no mappings.
            if (string.IsNullOrEmpty(text))
                return new List<Mapping>();
            using (StringReader reader = new StringReader(text))
                return serializer.Deserialize(reader);
        }
    }
}
