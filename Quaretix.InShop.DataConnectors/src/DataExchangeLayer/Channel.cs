/*
 * Describes one channel: its main Binding, named UniversalBindings, exchange entities and file
 * Locations, all XML-serialized. Name lookups throw DataConnectorConfigurationException when
 * nothing matches. getItemByType routes a ChannelItemType request to one of these members or
 * lookups. Two helpers scan the entities: one checks whether any route keeps its target file, and
 * the other checks whether every other entity is marked Finished.
 */
using System;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Configurations;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer {
    /// <summary>
    /// Konfigurace kanálu
    /// </summary>
    public class Channel : IConfigurationItemType {

        /// <summary>
        /// All four members are created up front, so an unconfigured channel has empty lists and
        /// Locations rather than nulls.
        /// </summary>
        public Channel() {
            this.Binding = new Binding();
            this.UniversalBindings = new List<UniversalBinding>();
            this.Entites = new List<ExchangeEntity>();
            this._locations = new Locations();
        }

        private Binding _binding;
        [XmlElement]
        public Binding Binding {
            get { return _binding; }
            set { _binding = value; }
        }

        private List<UniversalBinding> _uBindings;
        /// <summary>
        /// Definice vazeb aplikace
        /// </summary>
        [XmlArray]
        public List<UniversalBinding> UniversalBindings {
            get { return _uBindings; }
            set { _uBindings = value; }
        }

        private List<ExchangeEntity> _entites;
        /// <summary>
        /// Definice entit
        /// </summary>
        [XmlArray]
        public List<ExchangeEntity> Entites {
            get { return _entites; }
            set { _entites = value; }
        }

        private Locations _locations;
        [XmlElement]
        public Locations Locations {
            get { return _locations; }
            set { _locations = value; }
        }


        /// <summary>
        /// Vrací definici vazby aplikace.
        /// </summary>
        /// <param name="name">jméno vazby</param>
        /// <returns></returns>
        public UniversalBinding GetUniversalBinding(string name) {

            // Returns the first binding whose Name matches, comparing case-sensitively.
            foreach (var b in UniversalBindings) {
                if (b.Name == name)
                    return b;
            }

            throw new DataConnectorConfigurationException(string.Format("Nastavení neobsahuje definici vazby s názvem '{0}'.", name));
        }


        /// <summary>
        /// Vrací definici entity.
        /// </summary>
        /// <param name="name">jméno entity</param>
        /// <returns></returns>
        public ExchangeEntity GetExchangeEntity(string name) {

            // Returns the first entity with this Name, or throws when none matches.
            foreach (var e in Entites) {
                if (e.Name == name)
                    return e;
            }

            throw new DataConnectorConfigurationException(string.Format("Nastavení neobsahuje definici entity s názvem '{0}'.", name));
        }

        /// <summary>
        /// Zjisti zda se budou data zpracovavat
        /// </summary>
        /// <returns></returns>
        public bool getAreDataExported() {
            // Returns true as soon as any route of any transfer in any entity keeps its target
            // data file, and false when every route discards it or there are no routes. Each
            // Transfers item is cast to Transform.
            foreach (var entity in Entites) {
                foreach (Transform transfer in entity.Transfers)
                    foreach (var route in transfer.Routes) {
                        if (!route.DiscardTargetDataFile) return true;
                    }
            }
            return false;
        }


        /// <summary>
        /// The given entity's own Finished flag is ignored. For example, with entities A, B and C
        /// where A and B are finished, asking for C gives true; if B is still running, the answer
        /// is false.
        /// </summary>
        internal bool isLastEntity(ExchangeEntity entity) {
            foreach (var _entity in Entites) {
                if (!_entity.Finished && (_entity != entity)) {
                    return false;
                }
            }
            return true;
        }

        public object getItemByType(IConfigurationItemTypeParam param) {
            // Returns null when the parameter is not a ChannelItemType or names a case not handled
            // below. The ByName cases pass on the lookup exceptions.
            if (param.EnumItemType != null && param.EnumItemType is ChannelItemType) {
                switch ((ChannelItemType)Enum.Parse(typeof(ChannelItemType), param.EnumItemType.ToString())) {
                    case ChannelItemType.Binding:
                        return Binding;

                    case ChannelItemType.UniversalBindings:
                        return UniversalBindings;
                    case ChannelItemType.UniversalBindingsByName:
                        return GetUniversalBinding(param.Name);

                    case ChannelItemType.Entites:
                        return Entites;
                    case ChannelItemType.EntitesByName:
                        return GetExchangeEntity(param.Name);

                    case ChannelItemType.Location:
                        return Locations;
                }
            }
            return null;
        }
    }
}
