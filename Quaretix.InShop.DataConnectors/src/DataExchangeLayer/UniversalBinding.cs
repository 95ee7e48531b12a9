/*
 * A named BaseBinding with a connection type stored as a string. enumConnectionType maps that
 * string to eConnectionType and falls back to Unknown. Clone copies set values into another
 * binding. ApplySettings copies values in from another binding.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer {
    public class UniversalBinding : BaseBinding {

        public UniversalBinding() {
        }

        private string _name;
        [System.Xml.Serialization.XmlAttribute]
        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        private string _sConnectionType;
        [System.Xml.Serialization.XmlAttribute]
        public string ConnectionType {
            get { return _sConnectionType; }
            set { _sConnectionType = value; }
        }

        /// <summary>
        /// The string is parsed case-insensitively: "sql" gives SQL, while null or an unrecognized
        /// name gives Unknown. The setter stores the enum member's name.
        /// </summary>
        [XmlIgnore]
        public eConnectionType enumConnectionType {
            get {
                eConnectionType innerType;
                if (Enum.TryParse(_sConnectionType, true, out innerType))
                    return innerType;
                return eConnectionType.Unknown;
            }
            set {
                _sConnectionType = value.ToString();
            }
        }
        /// <summary>
        /// Metoda vrací nalezenou vazbu podle jména vazby nebo null, když vazba není nalezena.
        /// </summary>
        /// <param name="lBindings"></param>
        /// <param name="Name"></param>
        /// <param name="prefixName"></param>
        /// <returns></returns>
        public static UniversalBinding GetUniversalBinding(List<UniversalBinding> lBindings, string Name, string prefixName) {
            // The prefix is joined with no separator, so prefix "shop_" and name "Orders" search
            // for "shop_Orders". A null list returns null.
            string innerName = Name;
            if (!string.IsNullOrEmpty(prefixName))
                innerName = prefixName + Name;

            if (lBindings != null) {
                foreach (UniversalBinding b in lBindings) {
                    if (b.Name == innerName)
                        return b;
                }
            }
            return null;
        }
        /// <summary>
        /// Metóda klonuje rozhraní a vrací jeho klon.
        /// </summary>
        /// <returns></returns>
        public UniversalBinding Clone() {
            // Clone(ub) returns the same instance it fills, so ub ends up as the completed copy.
            UniversalBinding ub = new UniversalBinding();
            ub = Clone(ub);
            return ub;
        }

        public UniversalBinding Clone(UniversalBinding ubTarget) {
            // The base merge runs first; then Name and ConnectionType are copied only when
            // non-empty.
            base.Clone(ubTarget);

            if (!string.IsNullOrEmpty(Name))
                ubTarget.Name = this.Name;
            if (!string.IsNullOrEmpty(ConnectionType))
                ubTarget.ConnectionType = this.ConnectionType;

            return ubTarget;
        }


        /// <summary>
        /// Unlike Clone, this overwrites Timeout, Address and Method even with empty or zero
        /// values. Only the Values of parameters and metadata already here are updated, matched by
        /// Identifier and Name; items found only in ubSource are not added.
        /// </summary>
        public void ApplySettings(UniversalBinding ubSource) {

            this.Timeout = ubSource.Timeout;
            this.Address = ubSource.Address;
            this.Method = ubSource.Method;

            foreach (Parameter p in Parameters) {
                Parameter pSource = ubSource.GetParameterByIdentifier(p.Identifier);
                if (pSource != null) {
                    p.Value = pSource.Value;
                }
            }
            foreach (Metadata m in Metadata) {
                Metadata mSource = ubSource.GetMetadataByName(m.Name);
                if (mSource != null) {
                    m.Value = mSource.Value;
                }
            }
        }

        /// <summary>
        /// Unknown is 0, so it is also the default value of the type.
        /// </summary>
        public enum eConnectionType {
            Unknown = 0,
            Application,
            WebService_GET,
            WebService_POST_JSON,
            WebService_POST_FORM,
            SQL,
            Manual,
        }
    }
}
