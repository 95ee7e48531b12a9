/*
 * Writer contract for building an XML document element by element. StartWriteWithMode sets up the
 * write from change, binding and filter flags and an exchange configuration; elements are then
 * created and inserted, the root is closed and the document saved.
 */
using System.Xml;
using Quaretix.InShop.SharedUtils;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using System.Data.SqlTypes;

namespace Quaretix.InShop.DataConnectors
{
    public interface IXmlInshopDocumentWriter
    {
        void StartWriteWithMode(bool isChange, bool isBind, bool AppliedFilter, string ISObjectTypeConfig, Quaretix.InShop.BusinessLayer.DataExchangeConfig.ExchConfig config);
        XmlElement CreateElement(string name);
        bool InsertElement(XmlElement node);
        void CloseRootElement();
        void Save();
        int Count { get; }
    }
}
