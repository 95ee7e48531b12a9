/*
 * A typed indexer over BasicCollection returns AccountGroup items. Setting ExcludeType adds a
 * condition that AccountGroupType differs from the chosen type.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam skupin uctu (kolekce AccountGroups, pro ucet AccountGroupsForAccount); ExcludeType vynecha skupiny
	/// daneho druhu.
	/// </summary>
	public class AccountGroupCollection : BasicCollection
	{
		public AccountGroupCollection(BusinessCore core, string Name) : base(core, Name) { }

		public AccountGroupCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public AccountGroupCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		/// <summary>
		/// Casts each base item to AccountGroup, so an item of another type throws here.
		/// </summary>
		public new AccountGroup this[int index]
		{
			get { return (AccountGroup)base[index]; }
		}

		/// <summary>
		/// The previous condition is passed back to SetCondition each time ExcludeType is set.
		/// </summary>
		private WhereFilterValue _ExcludeFilter = null;
		private AccountGroup.EnumAccountGroupType _ExcludeType;

		public AccountGroup.EnumAccountGroupType ExcludeType
		{
			get { return _ExcludeType; }
			// The enum is cast to short to match AccountGroupType; for example, excluding a type
			// with value 2 gives AccountGroupType != 2.
			set { _ExcludeType = value; _ExcludeFilter = SetCondition(_ExcludeFilter, "AccountGroupType", EnumCompareOperator.NONEQUAL, (short)value); }
		}

		/// <summary>
		/// Nazvy skupin v poradi kolekce.
		/// </summary>
		public string[] GetNamesList()
		{
			// Follows the collection's order; an empty collection gives an empty array.
			List<string> names = new List<string>();
			for (int i = 0; i < Count; i++)
				names.Add(this[i].Name);
			return names.ToArray();
		}
	}
}
