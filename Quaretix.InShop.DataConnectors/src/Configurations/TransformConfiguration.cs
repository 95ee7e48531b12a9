/*
 * Lists which types to create at run time for XSL transform extensions and event listeners, and
 * builds instances from those type names by reflection. Each entry holds a type name.
 * GetListenersInstance turns listener entries into objects of a requested type, and
 * GetXslExtensionsInstance turns the extension entries of a configuration's
 * Runtime.TransformConfiguration into XslExtensionItem pairs. Errors in the names or in
 * construction become DataConnectorConfigurationException.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer.Extensions;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    public class TransformConfiguration
    {
        private List<XslExtensionType> _xslExtensionTypes;
        private List<ListenerType> _listenerTypes;

        public TransformConfiguration()
        {
            XslExtensionTypes = new List<XslExtensionType>();
            ListenerTypes = new List<ListenerType>();
        }

        [XmlArray]
        public List<XslExtensionType> XslExtensionTypes
        {
            get { return _xslExtensionTypes; }
            set { _xslExtensionTypes = value; }
        }

        public List<ListenerType> ListenerTypes
        {
            get { return _listenerTypes; }
            set { _listenerTypes = value; }
        }
    }

    public class ListenerType
    {
        private string _type;

        public ListenerType()
        {

        }

        public ListenerType(string type)
        {
            Type = type;
        }

        [XmlAttribute]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Creates one instance per entry, in order, through a parameterless constructor. The type
        /// name is resolved with Type.GetType, so types outside the calling assembly and the core
        /// library need an assembly-qualified name.
        /// </summary>
        internal static List<T> GetListenersInstance<T>(IEnumerable<ListenerType> listenerTypes)
        {
            List<T> result = new List<T>();

            try
            {
                foreach (ListenerType listenerType in listenerTypes)
                {
                    if (string.IsNullOrEmpty(listenerType.Type))
                        throw new DataConnectorConfigurationException("V konfiguraci datového konektoru nebyla vyplněna hodnota atributu Type definující typ posluchače události.");

                    Type type = System.Type.GetType(listenerType.Type);

                    if (type == null)
                        throw new DataConnectorConfigurationException(string.Format("Typ {0} použitý v konfiguraci datového konektoru pro posluchače událostí nebyl nalezen.", listenerType.Type));

                    object item = Activator.CreateInstance(type);

                    // Rejects any created object that is not a T, that is, not derived from or
                    // implementing it.
                    if (!(item is T))
                        throw new DataConnectorConfigurationException(string.Format("Typ {0} použitý v konfiguraci datového konektoru pro posluchače událostí musí implementovat typ {1}.", type, typeof(T)));

                    result.Add((T)item);
                }
            }
            catch (Exception ex)
            {
                // Every failure, the specific ones thrown above included, is rewrapped under one
                // general message with the specific exception kept as inner. The first bad entry
                // therefore stops the whole list.
                throw new DataConnectorConfigurationException("Z konfigurace datového konektoru se nepovedlo vytvořit některého z posluchačů událostí.", ex);
            }

            return result;
        }
    }

    public class XslExtensionType
    {
        private string _namespaceUri;
        private string _type;


        [XmlAttribute]
        public string NamespaceUri
        {
            get { return _namespaceUri; }
            set { _namespaceUri = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        internal static List<XslExtensionItem> GetXslExtensionsInstance(Configuration configuration, IRelationDatabase relationDatabase)
        {
            List<XslExtensionItem> result = new List<XslExtensionItem>();

            // Reads the extension list from the given configuration's
            // Runtime.TransformConfiguration, not from any other TransformConfiguration instance.
            foreach (XslExtensionType item in configuration.Runtime.TransformConfiguration.XslExtensionTypes)
            {
                Type type = null;
                object result2 = null;
                // An empty or unresolvable type name throws directly, without the inner exception
                // that construction failures below carry.
                if (string.IsNullOrEmpty(item.Type))
                    throw new DataConnectorConfigurationException(ExceptionsMessages.XslExtensionTypeNotSetType);

                type = System.Type.GetType(item.Type);

                if (type == null)
                    throw new DataConnectorConfigurationException(string.Format(ExceptionsMessages.XslExtensionTypeSetUknowType, item.Type));

                // Picks the first public constructor that matches, in order: (Configuration,
                // IRelationDatabase), then (Configuration), then a parameterless one. A type with
                // none of these fails inside the try and is reported with its name.
                System.Reflection.ConstructorInfo constructInfo = type.GetConstructor(new System.Type[] { typeof(Configuration), typeof(IRelationDatabase) });
                Exception ex = null;
                try
                {
                    if (constructInfo != null)
                    {
                        result2 = constructInfo.Invoke(new object[] { configuration, relationDatabase });
                    }
                    else
                    {
                        constructInfo = type.GetConstructor(new System.Type[] { typeof(Configuration) });
                        if (constructInfo != null)
                            result2 = constructInfo.Invoke(new object[] { configuration });
                        else
                            result2 = Activator.CreateInstance(type);
                    }
                }
                catch (Exception ex2)
                {
                    result2 = null;
                    ex = ex2;
                }

                // Any construction failure is caught and rethrown with the type name and the
                // original exception as inner.
                if (result2 == null)
                    throw new DataConnectorConfigurationException(string.Format(ExceptionsMessages.XslExtensionTypeCreateFail, type), ex);

                // Pairs each instance with the entry's NamespaceUri, which is null if the
                // attribute was missing.
                result.Add(new XslExtensionItem(item.NamespaceUri, result2));
            }

            return result;
        }
    }
}
