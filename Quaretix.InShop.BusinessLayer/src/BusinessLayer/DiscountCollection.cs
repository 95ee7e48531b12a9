using System;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam slev a priplatku (kolekce Discounts, objemove slevy VolumeDiscounts); DiscountType omezi kolekci
	/// na jeden druh.
	/// </summary>
	public class DiscountCollection : BasicCollection
	{
		public DiscountCollection(BusinessCore core, string Name) : base(core, Name) { }

		public DiscountCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new Discount this[int index]
		{
			get { return (Discount)base[index]; }
		}

		private WhereFilterValue _TypeFilter = null;
		private EnumDiscountType _DiscountType;

		public EnumDiscountType DiscountType
		{
			get { return _DiscountType; }
			set { _DiscountType = value; _TypeFilter = SetCondition(_TypeFilter, "DiscountType", EnumCompareOperator.ISEQUAL, (short)value); }
		}

		/// <summary>
		/// Odebere slevu z kolekce; z databaze se smaze pri SaveCollection.
		/// </summary>
		public void Remove(Discount item)
		{
			for (int i = 0; i < Count; i++)
				if (ReferenceEquals(this[i], item) || (!item.IsNew && this[i].PrimaryKey == item.PrimaryKey))
				{
					RemoveAndDelete(i);
					return;
				}
		}
	}
}
