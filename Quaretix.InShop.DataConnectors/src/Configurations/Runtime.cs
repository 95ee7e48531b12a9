/*
 * Groups the runtime sections, a DataConnectorConfiguration and a TransformConfiguration, each
 * mapped to its own XML element.
 */
using System.Dynamic;
using System.Xml.Serialization;
using System.Xml;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    /// <summary>
    /// This sections defines Runtime parameters of system
    /// </summary>
	public class Runtime
    {
        DataConnectorConfiguration _dataConnectorConfiguration;
        TransformConfiguration _transformConfiguration;
        /// <summary>
        /// Both sections are created up front so a new Runtime never exposes them as null; during
        /// XML deserialization the setters replace them when the elements are present.
        /// </summary>
        public Runtime() { 
            this.DataConnectorConfiguration = new DataConnectorConfiguration();
            this.TransformConfiguration = new TransformConfiguration();
        }
        [System.Xml.Serialization.XmlElement]
        public DataConnectorConfiguration DataConnectorConfiguration
        {
            get { return _dataConnectorConfiguration; }
            set { _dataConnectorConfiguration = value; }
        }
        [System.Xml.Serialization.XmlElement]
        public TransformConfiguration TransformConfiguration
        {
            get { return _transformConfiguration; }
            set { _transformConfiguration = value; }
        }
    }
}
