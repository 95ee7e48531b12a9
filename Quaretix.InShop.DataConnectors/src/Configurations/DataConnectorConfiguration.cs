/*
 * Holds the data connectors' listener types; the constructor starts the list empty, so
 * ListenerTypes is non-null until a null is assigned.
 */
using Quaretix.InShop.BusinessLayer.Common;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaretix;
namespace Quaretix.InShop.DataConnectors.Configurations
{
    public class DataConnectorConfiguration
    {
        List<ListenerType> _listenerTypes;
        public DataConnectorConfiguration() {
            this.ListenerTypes = new List<ListenerType>();
        }
        public List<ListenerType> ListenerTypes
        {
            get { 
                return _listenerTypes; }
            set { _listenerTypes = value; }
        }
    }
}
