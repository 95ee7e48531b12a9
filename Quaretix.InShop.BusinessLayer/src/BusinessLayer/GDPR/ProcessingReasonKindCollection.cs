using System;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Druhy duvodu zpracovani (kolekce ProcessingReasonKinds) s podminkou na druh drzitele (HolderType).
	/// </summary>
	public partial class ProcessingReasonKindCollection : BasicCollection
	{
		public ProcessingReasonKindCollection(BusinessCore core, string Name) : base(core, Name) { }

		public ProcessingReasonKindCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public ProcessingReasonKindCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new ProcessingReasonKind this[int index]
		{
			get { return (ProcessingReasonKind)base[index]; }
		}

		private WhereFilterValue _HolderTypeFilter = null;
		private int _HolderType = 0;

		/// <summary>
		/// Jen druhy pro drzitele daneho druhu (PersonalDataHolder.HOLDER_ACCOUNT, HOLDER_ORDER).
		/// </summary>
		public int HolderType
		{
			get { return _HolderType; }
			set { _HolderType = value; _HolderTypeFilter = SetCondition(_HolderTypeFilter, "ProcessingReasonKindHolderType", EnumCompareOperator.ISEQUAL, value); }
		}
	}
}
