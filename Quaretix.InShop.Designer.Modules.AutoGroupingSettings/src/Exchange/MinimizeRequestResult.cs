namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Exchange
{
    /// <summary>
    /// Short answer of the exchange service (a RequestResult the service may send).
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class MinimizeRequestResult : RequestResult
    {    }
}
