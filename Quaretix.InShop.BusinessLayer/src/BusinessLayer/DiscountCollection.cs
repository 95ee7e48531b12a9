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

		/// <summary>
		/// Nahradi podminku omezeni (constraint) novou hodnotou (null = podminku zrusi).
		/// </summary>
		private WhereFilterValue SetCondition(WhereFilterValue Current, string ConstraintName, EnumCompareOperator CompareOperator, object Value)
		{
			if (Current != null)
				DynamicSql.FilterRoot.RemoveFilterValue(Current);
			WhereFilterValue filter = null;
			if (Value != null)
			{
				filter = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint(ConstraintName));
				filter.CompareOperator = CompareOperator;
				filter.Value = Value;
			}
			Refresh();
			return filter;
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
					RemoveAt(i);
					break;
				}
			if (!item.IsNew)
			{
				item.SignedAsDeleted();
				_Removed.Add(item);
			}
		}

		private System.Collections.Generic.List<Discount> _Removed = new System.Collections.Generic.List<Discount>();

		public new void SaveCollection()
		{
			SaveCollection(true);
		}

		/// <summary>
		/// Ulozi zmeny slev a smaze odebrane.
		/// </summary>
		public new void SaveCollection(bool CheckVersion)
		{
			foreach (Discount item in _Removed)
				item.Save(CheckVersion);
			_Removed.Clear();
			base.SaveCollection(CheckVersion);
		}
	}
}
