/*
 * Describes one exchange entity: its query, name, object type, transfers and transfer elements
 * from XML, plus a run-time Mode and a Finished flag that are not serialized. Transfers starts
 * empty in the constructor, while TransferElements stays unset until it is assigned or
 * deserialized. Lookups find transfers by ID and elements by source file. getItemByType routes an
 * ExchangeEntityItemType request to these members.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer {
    /// <summary>
    /// Konfigurace entity
    /// </summary>
    public class ExchangeEntity : IConfigurationItemType {

        public ExchangeEntity() {
            Transfers = new List<Transfer>();

            this.Finished = false;
        }

        private Exchange _exchange;
        [XmlElement]
        public Exchange Exchange {
            get { return _exchange; }
            set { _exchange = value; }
        }

        private string _name;
        [XmlAttribute]
        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        private string _objectType;
        [XmlAttribute]
        public string ObjectType {
            get { return _objectType; }
            set { _objectType = value; }
        }

        /// <summary>
        /// Not read from XML; it is set at run time, for example by
        /// ExchangeEntityMapperAttribute.ApplyMappers, and passed to the XSL extensions before
        /// transforming.
        /// </summary>
        private Mode _mode;
        [XmlIgnore]
        public Mode Mode {
            get { return _mode; }
            set { _mode = value; }
        }

        private List<Transfer> _transfers;
        /// <summary>
        /// Items are deserialized as Transform, which is why other code casts Transfers entries to
        /// Transform.
        /// </summary>
        [XmlArray]
        [XmlArrayItem(typeof(Transform))]
        public List<Transfer> Transfers {
            get { return _transfers; }
            set { _transfers = value; }
        }

        private List<Transfer> _transferElements;
        [XmlArray]
        [XmlArrayItem(typeof(TransformElement))]
        public List<Transfer> TransferElements {
            get { return _transferElements; }
            set { _transferElements = value; }
        }

        /// <summary>
        /// Scans the whole list to catch duplicates, not just the first match. Two transfers with
        /// ID "x" make it throw, no match returns null, and a null or empty id throws
        /// ArgumentNullException.
        /// </summary>
        public Transfer GetTransferByID(string id) {
            if (string.IsNullOrEmpty(id))
                throw new ArgumentNullException("id");

            Transfer t = null;
            foreach (Transfer trans in Transfers) {
                if (trans.ID == id) {
                    if (t != null) {
                        throw new DataConnectorConfigurationException(string.Format("Too many transfer objects with ID {0}.", id));
                    }
                    t = trans;
                }
            }
            return t;
        }

        /// <summary>
        /// Run-time progress flag, false after construction; Channel.isLastEntity reads it.
        /// </summary>
        [XmlIgnore]
        public bool Finished { get; set; }

        /// <summary>
        /// Metoda vyhledá v nakonfigurovaných transformacích entity první transformaci, která vyhovuje
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public TransformElement getElementBySourceFile(string file) {
            // Returns the first non-null element whose SourceDataFile equals the given file
            // exactly, or null when none does.
            foreach (TransformElement ElementTransform in TransferElements) {
                if (ElementTransform != null) {
                    if (ElementTransform.SourceDataFile == file) {
                        return ElementTransform;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Metoda rozhoduje, jestli je dany element posledni tranformovanym
        /// </summary>
        /// <param name="element">Element</param>
        /// <returns>Bool</returns>
        internal bool isLastElement(TransformElement element) {
            // Uses the same rule as Channel.isLastEntity: true when every other element is
            // Finished, whatever the given element's own flag is.
            foreach (TransformElement _element in TransferElements) {
                if (!_element.Finished && (_element != element))
                    return false;
            }
            return true;
        }

        public object getItemByType(IConfigurationItemTypeParam param) {
            // Returns null for any other parameter type or unhandled case; TransfersById passes on
            // GetTransferByID's exceptions.
            if (param.EnumItemType != null && param.EnumItemType is ExchangeEntityItemType) {
                switch ((ExchangeEntityItemType)Enum.Parse(typeof(ExchangeEntityItemType), param.EnumItemType.ToString())) {
                    case ExchangeEntityItemType.Transfers:
                        return Transfers;
                    case ExchangeEntityItemType.TransfersById:
                        return GetTransferByID(param.Name);
                    case ExchangeEntityItemType.TransferElements:
                        return TransferElements;
                }
            }
            return null;
        }
    }
}
