namespace LoyaltyConnector.LoyaltyService
{
    /// <summary>
    /// Result of a change of a points account with its state afterwards.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = LoyaltyService.ServiceNamespace)]
    public class LoyaltyAccountRequestResult : LoyaltyRequestResult
    {
        public bool Exists;

        public bool Suspended;

        public double PointsSum;
    }
}
