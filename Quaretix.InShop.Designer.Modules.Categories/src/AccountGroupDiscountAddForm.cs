using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Specialni sleva na kategorii pro skupinu uctu: vyber ze skupin uctu obchodu.
	/// </summary>
	public class AccountGroupDiscountAddForm : SpecialDiscountAddForm
	{
		public AccountGroupDiscountAddForm() : base(1455, 1456)
		{
			FillHolders(InstanceInfo.Infrastructure.BusinessCore.GetAccountGroups());
		}

		public AccountGroup AccountGroup
		{
			get { return (AccountGroup)SelectedHolder; }
			set { SelectedHolder = value; }
		}

		protected override string HolderText(BaseBusinessObject holder)
		{
			AccountGroup group = (AccountGroup)holder;
			return string.IsNullOrEmpty(group.Name) ? group.ISObject.TextID : group.Name;
		}
	}
}
