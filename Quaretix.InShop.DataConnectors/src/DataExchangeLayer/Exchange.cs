/*
 * Holds an entity's query text and its query parameters as XML configuration; the parameter list
 * starts empty, so parameters can be added without a null check.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer {
    public class Exchange {
        private string _query;
        private List<QueryParameter> _parameters;

        public Exchange() {
            Parameters = new List<QueryParameter>();
        }

        [XmlElement]
        public string Query {
            get { return _query; }
            set { _query = value; }
        }

        [XmlArray]
        public List<QueryParameter> Parameters {
            get { return _parameters; }
            set { _parameters = value; }
        }
    }
}
