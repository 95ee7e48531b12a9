using System;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam uctu (kolekce Accounts) s podminkami na roli (IDRole), clenstvi ve skupine (InAccountGroup)
	/// a vestavene ucty (AccountBuiltIn); Level.GetAccountsWithSpecialDiscount a jine dotazy davaji tutez kolekci.
	/// </summary>
	public class AccountCollection : BasicCollection
	{
		public AccountCollection(BusinessCore core, string Name) : base(core, Name) { }

		public AccountCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public AccountCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new Account this[int index]
		{
			get { return (Account)base[index]; }
		}

		private WhereFilterValue _RoleFilter = null;
		private WhereFilterValue _GroupFilter = null;
		private WhereFilterValue _BuiltInFilter = null;
		private EnumRole _IDRole;
		private AccountGroup _InAccountGroup = null;
		private bool? _AccountBuiltIn = null;

		/// <summary>
		/// Jen ucty dane role.
		/// </summary>
		public EnumRole IDRole
		{
			get { return _IDRole; }
			set { _IDRole = value; _RoleFilter = SetCondition(_RoleFilter, "AccountRole", EnumCompareOperator.ISEQUAL, (int)value); }
		}

		/// <summary>
		/// Jen clenove skupiny; null = vsechny ucty.
		/// </summary>
		public AccountGroup InAccountGroup
		{
			get { return _InAccountGroup; }
			set { _InAccountGroup = value; _GroupFilter = SetCondition(_GroupFilter, "AccountInGroup", EnumCompareOperator.ISEQUAL, value != null ? (object)value.IDAccountGroup : null); }
		}

		/// <summary>
		/// true = jen vestavene ucty, false = jen ostatni, null = vsechny.
		/// </summary>
		public bool? AccountBuiltIn
		{
			get { return _AccountBuiltIn; }
			set { _AccountBuiltIn = value; _BuiltInFilter = SetCondition(_BuiltInFilter, "AccountBuiltIn", EnumCompareOperator.ISEQUAL, value); }
		}
	}
}
