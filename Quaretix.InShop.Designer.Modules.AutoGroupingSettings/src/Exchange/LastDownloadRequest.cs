namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Exchange
{
    /// <summary>
    /// Answer of the exchange service about the last download (a RequestResult the service may send).
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class LastDownloadRequest : RequestResult
    {    }
}
