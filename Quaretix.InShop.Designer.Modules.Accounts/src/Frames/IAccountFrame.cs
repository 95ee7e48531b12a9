using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.Frames
{
    /// <summary>
    /// A page of the account editor (PersonFrame for a person, FirmFrame for a firm) showing one account.
    /// </summary>
    public interface IAccountFrame
    {
        Account Account { get; set; }

        /// <summary>
        /// Fills the page from Account.
        /// </summary>
        void ShowAccountDetails();

        /// <summary>
        /// Shows the order statistics of the account once they are loaded.
        /// </summary>
        void ShowOrdersSummary(Account.AccountOrdersSummary summary);
    }
}
