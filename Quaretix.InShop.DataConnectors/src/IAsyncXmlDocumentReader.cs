/*
 * Asynchronous reader contract: load a file, then fetch either the record nodes or a single node
 * by index.
 */
using System.Xml;
using System.Threading.Tasks;

namespace Quaretix.InShop.DataConnectors
{
    public interface IAsyncXmlDocumentReader
    {
        Task LoadAsync(string fileName);
        Task <XmlNodeList> GetRecordNodesAsync();
        Task<XmlNode> getNodeAsync(int index);
    }
}
