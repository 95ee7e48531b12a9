namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Exchange
{
    /// <summary>
    /// Answer of DoAutoGrouping: the result of the grouping run on the shop and the grouping service's state after it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class AutoGroupingResult : RequestResult
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AutoGroupingStatus Status { get; set; }
    }
}
