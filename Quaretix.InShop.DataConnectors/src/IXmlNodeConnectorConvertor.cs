using System.Xml;

namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Interface definuje akci ktere je nutne zajistit pro ovlivneni tranferu na urovni prameneho uzlu
    /// </summary>
    public interface IXmlNodeConnectorConvertor
    {
        /// <summary>
        /// Each method receives a source node for its entity type and may change it before the
        /// transfer.
        /// </summary>
        void ConvertProduct(XmlNode node);
        void ConvertOrder(XmlNode node);
        void ConvertCustomer(XmlNode node);
    }
    
    
    
}
