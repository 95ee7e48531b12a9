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

		private System.Collections.Generic.List<AccountInAccountGroup> _Removed = new System.Collections.Generic.List<AccountInAccountGroup>();

		/// <summary>
		/// Odebere polozku; z databaze se smaze pri SaveCollection.
		/// </summary>
		public void Remove(int index)
		{
			AccountInAccountGroup item = this[index];
			RemoveAt(index);
			if (!item.IsNew)
			{
				item.SignedAsDeleted();
				_Removed.Add(item);
			}
		}

		/// <summary>
		/// Ulozi zmeny polozek a smaze odebrane.
		/// </summary>
		public new void SaveCollection(bool CheckVersion)
		{
			foreach (AccountInAccountGroup item in _Removed)
				item.Save(CheckVersion);
			_Removed.Clear();
			base.SaveCollection(CheckVersion);
		}
	}
}
