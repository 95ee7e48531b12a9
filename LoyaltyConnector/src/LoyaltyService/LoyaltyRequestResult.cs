namespace LoyaltyConnector.LoyaltyService
{
    /// <summary>
    /// Result of a call: success, otherwise the error's text.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = LoyaltyService.ServiceNamespace)]
    [System.Xml.Serialization.XmlInclude(typeof(LoyaltyAccountRequestResult))]
    public class LoyaltyRequestResult
    {
        public bool Result;

        public string Error;
    }
}
