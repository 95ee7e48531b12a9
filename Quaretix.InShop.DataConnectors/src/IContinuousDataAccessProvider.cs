/*
 * Supplies XML writers and readers, each paired with a flag saying whether it implements
 * element-level operations.
 */
namespace Quaretix.InShop.DataConnectors
{
    public interface IContinuousDataAccessProvider
    {
        bool ImplementXmlWriterElementOperations { get; }
        IXmlInshopDocumentWriter GetXmlWriter();
        bool ImplementXmlReaderElementOperations { get; }
        IXmlInshopDocumentReader GetXmlReader();

    }
}
