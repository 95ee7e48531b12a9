/*
 * Typed view over the members of an account group, with the group as the owner. It adds only an
 * indexer that casts each BasicCollection item to AccountInAccountGroup; loading and storage stay
 * in BasicCollection.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Clenove skupiny uctu (kolekce AccountInAccountGroupsForAccountGroup, vlastnik skupina).
	/// </summary>
	public class AccountInAccountGroupCollectionForAccountGroup : BasicCollection
	{
		public AccountInAccountGroupCollectionForAccountGroup(BusinessCore core, string Name) : base(core, Name) { }

		public AccountInAccountGroupCollectionForAccountGroup(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public AccountInAccountGroupCollectionForAccountGroup(BasicCollection ParentCollection) : base(ParentCollection) { }

		/// <summary>
		/// Hides the base indexer. An item that is not an AccountInAccountGroup throws
		/// InvalidCastException here rather than later.
		/// </summary>
		public new AccountInAccountGroup this[int index]
		{
			get { return (AccountInAccountGroup)base[index]; }
		}
	}
}
