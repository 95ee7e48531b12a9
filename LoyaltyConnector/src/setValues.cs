using LoyaltyConnector.LoyaltyService;

namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    /// <summary>
    /// Sets the points of the selected customers' accounts to one value.
    /// </summary>
    public class setValues : PointsDialog
    {
        public setValues(string[] uniqueIDs, LoyaltyConnector connector) : base(uniqueIDs, connector, "Nastavit body")
        {
        }

        protected override LoyaltyAccountRequestResult Change(string uniqueID, double points, string remark)
        {
            return Connector.setValue(uniqueID, points, remark);
        }
    }
}
