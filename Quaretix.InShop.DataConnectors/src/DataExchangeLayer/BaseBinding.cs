/*
 * Holds a binding's configuration: address, method, timeout, a list of parameters and a list of
 * metadata items, all read from and written to XML attributes and arrays. Lookups either throw
 * DataConnectorConfigurationException or return null when nothing matches, depending on the
 * method. Clone merges this binding into an existing target rather than building a new one. Scalar
 * values are copied only when set. Parameters are paired by Identifier and metadata by Name; an
 * existing entry in the target is updated in place and a missing one is appended.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer {

    public class BaseBinding : GUIAttribute {

        /// <summary>
        /// Both lists start empty, so a newly built binding can be searched and can take added
        /// items; the setters can still replace either list.
        /// </summary>
        public BaseBinding() {
            Parameters = new List<Parameter>();
            Metadata = new List<Metadata>();
        }

        private string _address;
        [System.Xml.Serialization.XmlAttribute]
        public string Address {
            get { return _address; }
            set { _address = value; }
        }

        private string _method;
        [System.Xml.Serialization.XmlAttribute]
        public string Method {
            get { return _method; }
            set { _method = value; }
        }

        private int _timeout;
        [System.Xml.Serialization.XmlAttribute]
        public int Timeout {
            get { return _timeout; }
            set { _timeout = value; }
        }

        private List<Parameter> _parameters;
        /// <summary>
        /// The XML element name picks the type created for each item: "Parameter", "LookupSqlTable"
        /// or "SQLAccess".
        /// </summary>
        [System.Xml.Serialization.XmlArray]
        [System.Xml.Serialization.XmlArrayItem("Parameter", typeof(Parameter))]
        [System.Xml.Serialization.XmlArrayItem("LookupSqlTable", typeof(LookupSqlTable))]
        [System.Xml.Serialization.XmlArrayItem("SQLAccess", typeof(SQLAccess))]
        public List<Parameter> Parameters {
            get { return _parameters; }
            set { _parameters = value; }
        }

        private List<Metadata> _metadata;
        [System.Xml.Serialization.XmlArray]
        public List<Metadata> Metadata {
            get { return _metadata; }
            set { _metadata = value; }
        }

        /// <summary>
        /// Metóda vyhledá v nastavení vazby metadat položku se zadaným jménem parametru.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Metadata GetMetadata(string name) {
            // Returns the first item in list order whose Name equals the given name exactly.
            foreach (var m in this.Metadata) {
                if (m.Name == name)
                    return m;
            }

            // A missing name is treated as a configuration error here, while GetMetadataByName
            // returns null for the same case.
            throw new DataConnectorConfigurationException(string.Format("Nastavení neobsahuje metadat s názvem '{0}'.", name));
        }

        /// <summary>
        /// Metóda vyhledá v nastavení vazby definici metadat. Format definice odpovida formátu v NET prostredi.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Metadata GetMetadata(MetadataTypes type) {
            // Matches on Type instead of Name, and the first match in list order wins.
            foreach (var m in this.Metadata) {
                if (m.Type == type)
                    return m;
            }

            throw new DataConnectorConfigurationException(string.Format("Nastavení neobsahuje metadat typu '{0}'.", type));
        }

        /// <summary>
        /// Metóda vyhledá v nastavení vazby metadat položku se zadaným jménem.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Metadata GetMetadataByName(string name) {
            // Returns null both for a null list and for no match; Clone and
            // UniversalBinding.ApplySettings rely on this to tell "add" from "update".
            if (Metadata != null) {
                foreach (var m in Metadata) {
                    if (m.Name == name) {
                        return m;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Metóda vyhledá v nastavení vazby parametr se zadaným jménem.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Parameter GetParameterByName(string name) {
            // Returns the first parameter whose Name matches, or null when none does.
            foreach (var p in Parameters) {
                if (p.Name == name)
                    return p;
            }

            return null;
        }

        /// <summary>
        /// Metóda vyhledá v nastavení vazby parametr s hledanym identifikatorem
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public Parameter GetParameterByIdentifier(string identifier) {
            // Pairs parameters by Identifier rather than Name; Clone and ApplySettings use it to
            // find the counterpart in another binding.
            if (Parameters != null) {
                foreach (var m in Parameters) {
                    if (m.Identifier == identifier) {
                        return m;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Method find parameter by type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public List<T> GetParameterByType<T>() where T : Parameter {
            // Collects every parameter whose runtime type is T or derives from T, keeping list
            // order. For example, GetParameterByType<LookupSqlTable>() skips plain Parameter
            // items, and the result is an empty list when nothing matches.
            List<T> lResult = new List<T>();
            foreach (var m in Parameters) {
                if (m is T) {
                    lResult.Add(m as T);
                }
            }
            return lResult;
        }

        /// <summary>
        /// Only set values overwrite the target. For example, with this Timeout 0 and the target's
        /// Timeout 30, the target keeps 30; an empty Address leaves the target's address as it was.
        /// </summary>
        public BaseBinding Clone(BaseBinding bbTarget) {
            base.Clone(bbTarget);

            if (!string.IsNullOrEmpty(Address))
                bbTarget.Address = this.Address;
            if (!string.IsNullOrEmpty(Method))
                bbTarget.Method = this.Method;
            if (Timeout != 0)
                bbTarget.Timeout = this.Timeout;

            // cloning of universalbindings parameters
            if (Parameters != null) {
                foreach (var parameter in Parameters) {
                    // If the target holds several parameters with the same Identifier, only the
                    // first one found is updated.
                    Parameter p = bbTarget.GetParameterByIdentifier(parameter.Identifier);
                    if (p != null) {
                        //change parameter
                        parameter.Clone(p);
                    } else {
                        bbTarget.Parameters.Add(parameter.Clone());
                    }
                }
            }

            // cloning of universalbindings metadata
            if (Metadata != null) {
                foreach (var metadata in Metadata) {
                    // Metadata is paired by Name. With no match, the item returned by
                    // metadata.Clone() is appended to the target.
                    Metadata m = bbTarget.GetMetadataByName(metadata.Name);
                    if (m != null) {
                        metadata.Clone(m);
                    } else {
                        bbTarget.Metadata.Add(metadata.Clone());
                    }
                }
            }
            // Returns the same target instance it was given, which lets UniversalBinding.Clone
            // reuse the result directly.
            return bbTarget;
        }
    }
}
