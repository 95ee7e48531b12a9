using LoyaltyConnector.LoyaltyService;

namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    /// <summary>
    /// Deposit of points onto the accounts of the selected customers (negative points take them away).
    /// </summary>
    public class makeDeposits : PointsDialog
    {
        public makeDeposits(string[] uniqueIDs, LoyaltyConnector connector) : base(uniqueIDs, connector, "Připsat body")
        {
        }

        protected override LoyaltyAccountRequestResult Change(string uniqueID, double points, string remark)
        {
            return Connector.makeDeposit(uniqueID, points, remark);
        }
    }
}
