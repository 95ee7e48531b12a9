/*
 * Groups the property rules of one transfer object under an ObjectID and Name, read from XML.
 * GetByID searches the rules for a given property ID.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer {
    public class ObjectOfTransferPropertyRules {
        private string _objectID;
        [XmlAttribute]
        public string ObjectID {
            get { return _objectID; }
            set { _objectID = value; }
        }

        private string _name;
        [XmlAttribute]
        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        private List<TransferPropertyRule> _properties;
        [XmlArray]
        public List<TransferPropertyRule> Properties {
            get { return _properties; }
            set { _properties = value; }
        }

        public ObjectOfTransferPropertyRules() {
            this.Properties = new List<TransferPropertyRule>();
        }

        /// <summary>
        /// Najde podefinici pravidel obsazenych v definici objektu
        /// </summary>
        /// <param name="propertyId"></param>
        /// <returns></returns>
        public TransferPropertyRule GetByID(string propertyId) {
            // Asks each rule's own GetByID in list order and returns the first non-null result, or
            // null when no rule matches.
            TransferPropertyRule propertyRule = null;
            foreach (TransferPropertyRule property in Properties) {
                if ((propertyRule = property.GetByID(propertyId)) != null)
                    return propertyRule;
            }
            return propertyRule;
        }
    }
}
