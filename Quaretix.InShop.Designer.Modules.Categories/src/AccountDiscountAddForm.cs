/*
 * Specializes the discount dialog for a customer account as holder: the constructor fills the
 * combo from the shop's customer accounts and removes the anonymous account. Account texts show
 * the contact name and username. The Account property reads and sets the holder through the base
 * dialog's selection.
 */
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Specialni sleva na kategorii pro zakaznika: vyber z uctu zakazniku obchodu (bez anonymniho uctu, jeho sleva
	/// ma vlastni pole).
	/// </summary>
	public class AccountDiscountAddForm : SpecialDiscountAddForm
	{
		public AccountDiscountAddForm() : base(1452, 1453)
		{
			AccountCollection accounts = InstanceInfo.Infrastructure.BusinessCore.GetAccountCollection(EnumRole.Customer);
			Account guest = InstanceInfo.Infrastructure.BusinessCore.GetAnonymousAccount();
			cbHolder.BeginUpdate();
			FillHolders(accounts);
			// FillHolders adds one combo item per account, in collection order, so combo index i
			// matches accounts[i]. Walking backwards keeps the lower indices still to be checked
			// valid after a RemoveAt.
			if (guest != null)
				for (int i = cbHolder.Items.Count - 1; i >= 0; i--)
					if (accounts[i].PrimaryKey == guest.PrimaryKey)
						cbHolder.Items.RemoveAt(i);
			cbHolder.EndUpdate();
		}

		public Account Account
		{
			get { return (Account)SelectedHolder; }
			set { SelectedHolder = value; }
		}

		protected override string HolderText(BaseBusinessObject holder)
		{
			Account account = (Account)holder;
			if (account.Subject != null && account.Subject.ContactAddress != null)
				return account.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.LastNameFirstName) + " (" + account.Username + ")";
			// Accounts without a subject or contact address show only their username.
			return account.Username;
		}
	}
}
