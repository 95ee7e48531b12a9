using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Clenstvi uctu ve skupinach (kolekce AccountInAccountGroups, vlastnik ucet); ukladaji se s uctem.
	/// </summary>
	public class AccountInAccountGroupCollection : BasicCollection
	{
		public AccountInAccountGroupCollection(BusinessCore core, string Name) : base(core, Name) { }

		public AccountInAccountGroupCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public AccountInAccountGroupCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new AccountInAccountGroup this[int index]
		{
			get { return (AccountInAccountGroup)base[index]; }
		}

		/// <summary>
		/// Odebere polozku; z databaze se smaze pri SaveCollection.
		/// </summary>
		public void Remove(int index)
		{
			RemoveAndDelete(index);
		}
	}
}
