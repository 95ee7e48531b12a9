using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Account editor for the rows of AccountsInAccountGroupCodebook: each row is a membership
	/// (AccountInAccountGroup), and the editor opens its account.
	/// </summary>
	public class AccountsInAccountGroupCodebookEdit : AccountEdit
	{
		public override BaseBusinessObject OnActualItemChanging(BaseBusinessObject item)
		{
			AccountInAccountGroup membership = item as AccountInAccountGroup;
			return membership != null ? membership.Account : item;
		}
	}
}
