/*
 * Reader contract: load a file, then reach the document element, the record nodes or single nodes
 * by index. Nodes can be released one at a time or all at once, and progress is raised through
 * OnProgress.
 */
using System.Xml;
using System.Xml.XPath;

namespace Quaretix.InShop.DataConnectors
{
    public interface IXmlInshopDocumentReader
    {
        event ProgressEventHandler OnProgress;
        void Load(string filename);
        XmlElement DocumentElement { get;}
        XmlNodeList RecordNodes { get;}
        XmlNode getNode(int index);
        void releaseNode(int index);
        void Release();

    }
}
