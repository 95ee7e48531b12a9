/*
 * Caches XmlSerializer instances per type and root element name, and uses them to turn objects
 * into XML strings and back. XMLSerialize and XMLDeserialize both resolve their serializer through
 * GetSerializer, so the serializer built for a type and root pair is reused by every later call
 * with that pair.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;
using Microsoft.Win32;
using Quaretix.InShop.DataConnectors;

namespace Quaretix.InShop.DataConnectors
{
    public static class XmlSerializerCache
    {
        /// <summary>
        /// Keyed by "type:root", e.g. a type whose full name is "A.Order" with root "ORDER" gives
        /// "A.Order:ORDER"; entries are added and never removed.
        /// </summary>
        static readonly Dictionary<string, XmlSerializer> cache =
        new Dictionary<string, XmlSerializer>();

        public static XmlSerializer GetSerializer(Type type, XmlRootAttribute root)
        {
            // root must not be null, because its ElementName is part of the key.
            string key = string.Format(CultureInfo.InvariantCulture,
                "{0}:{1}", type, root.ElementName);
            if (!cache.ContainsKey(key))
            {
                cache.Add(key, new XmlSerializer(type, root));
            }
            return cache[key];
        }

        /// <summary>
        /// The serializer is chosen by the runtime type of the value, not by T; a null or empty
        /// root name falls back to the type's full name.
        /// </summary>
        public static string XMLSerialize<T>(this T toSerialize, string XMLRootAtrName)
        {
            XmlRootAttribute root;
            if (!string.IsNullOrEmpty(XMLRootAtrName))
                root = new XmlRootAttribute(XMLRootAtrName);
            else
                root = new XmlRootAttribute(toSerialize.GetType().ToString());

            XmlSerializer serializer = XmlSerializerCache.GetSerializer(toSerialize.GetType(), root);

            using (StringWriter textWriter = new StringWriter())
            {
                serializer.Serialize(textWriter, toSerialize);
                return textWriter.ToString();
            }
        }

        /// <summary>
        /// The input's root element must carry the same name that was used when serializing, or
        /// Deserialize fails.
        /// </summary>
        public static object XMLDeserialize(String input, Type toType, string XMLRootAtrName)
        {
            XmlRootAttribute root;
            if (!string.IsNullOrEmpty(XMLRootAtrName))
                root = new XmlRootAttribute(XMLRootAtrName);
            else
                root = new XmlRootAttribute(toType.ToString());

            XmlSerializer ser = XmlSerializerCache.GetSerializer(toType, root);
            using (StringReader sr = new StringReader(input))
            {
                return ser.Deserialize(sr);
            }
        }
    }
}
