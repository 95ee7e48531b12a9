namespace Quaretix.InShop.Designer.Modules.Orders
{
    /// <summary>
    /// The orders of one account, as the account editor of the Accounts module opens them (CodebookParameter
    /// "Account").
    /// </summary>
    public class AccountOrders : OrdersCodebook
    {
    }
}
