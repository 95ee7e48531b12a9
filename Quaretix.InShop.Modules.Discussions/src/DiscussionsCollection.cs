/*
 * DiscussionsCollection is a BasicCollection of Discussions items that can be narrowed to one
 * forum. ChildDiscussionsCollection and AdminDiscussionsCollection subclass it, and the admin
 * collection adds a switch that keeps only root items. Each filter setter edits the same
 * constraint in both ViewFilter.FilterRoot and DynamicSql.FilterRoot, so the two stay in step.
 * Each setter reuses an existing entry before adding one built from the configured constraint, so
 * repeated sets do not stack entries. The backing field is written last and is what the getter
 * returns.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Discussions
{
	/// <summary>
	/// Description of DiscussionsCollection.
	/// </summary>
	public class DiscussionsCollection : BasicCollection
	{
		/// <summary>
		/// Int32.MinValue means no forum filter has been applied.
		/// </summary>
		private int _IDForum = Int32.MinValue;
		/// <summary>
		/// Initial constructor
		/// </summary>
		public DiscussionsCollection(BusinessCore inpBussinessCore, String inpName) : base(inpBussinessCore, inpName) { }
		/// <summary>
		/// Constructor with owner
		/// </summary>
		public DiscussionsCollection(BusinessCore inpBussinessCore, String inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }
		/// <summary>
		/// Special constructor for child.
		/// </summary>
		/// <param name="inParentCollection">Collection with parent Discussions object.</param>
		public DiscussionsCollection(BasicCollection inParentCollection) : base(inParentCollection) { }
		/// <summary>
		/// Accessor for Forum
		/// </summary>
		public Int32 IDForum
		{
			get { return this._IDForum; }
			set
			{
				WhereFilterValue filterValue;
				// Int32.MinValue clears the filter: any IDForum Equals entry is removed from both
				// filter roots, and a root without one is left unchanged.
				if (value == Int32.MinValue) {
					filterValue = ((FilterBindOperator)this.ViewFilter.FilterRoot).IsAppliedConstr("IDForum", EnumCompareOperator.Equals);
					if (filterValue != null) {
						((FilterBindOperator)this.ViewFilter.FilterRoot).RemoveFilterValue(filterValue);
					}
					filterValue = ((FilterBindOperator)this.DynamicSql.FilterRoot).IsAppliedConstr("IDForum", EnumCompareOperator.Equals);
					if (filterValue != null) {
						((FilterBindOperator)this.DynamicSql.FilterRoot).RemoveFilterValue(filterValue);
					}
				}
				else {
					// The ?? adds an entry from Config.GetConstraint("IDForum") only when no
					// IDForum Equals entry exists, and the operator and value are then forced. For
					// example, setting 5 and then 8 leaves one entry with value 8 in each root.
					filterValue = ((FilterBindOperator)this.ViewFilter.FilterRoot).IsAppliedConstr("IDForum", EnumCompareOperator.Equals) ?? ((FilterBindOperator)this.ViewFilter.FilterRoot).AddFilterValue(this._BusinessCore.Config.GetConstraint("IDForum"));
					filterValue.CompareOperator = EnumCompareOperator.Equals;
					filterValue.Value = value;
					filterValue = ((FilterBindOperator)this.DynamicSql.FilterRoot).IsAppliedConstr("IDForum", EnumCompareOperator.Equals) ?? ((FilterBindOperator)this.DynamicSql.FilterRoot).AddFilterValue(this._BusinessCore.Config.GetConstraint("IDForum"));
					filterValue.CompareOperator = EnumCompareOperator.Equals;
					filterValue.Value = value;
				}
				// This is stored only after both roots are updated, so an exception from a filter
				// call leaves the old value.
				this._IDForum = value;
			}
		}
		/// <summary>
		/// Strong typed accessor.
		/// </summary>
		public new Discussions this[Int32 index] { get { return (Discussions)GetObject(index); } }
		
	}

	/// <summary>
	/// Adds no behaviour of its own; its first constructor only narrows the owner to a Discussions
	/// item.
	/// </summary>
	public class ChildDiscussionsCollection : DiscussionsCollection
	{
		/// <summary>
		/// Constructor for child of existing Discussions.
		/// </summary>
		public ChildDiscussionsCollection(BusinessCore inpBussinessCore, String inpName, Discussions Owner) : base(inpBussinessCore, inpName, Owner) { }
		/// <summary>
		/// Special constructor for child.
		/// </summary>
		/// <param name="inParentCollection">Collection with parent Discussions object.</param>
		public ChildDiscussionsCollection(BasicCollection inParentCollection) : base(inParentCollection) { }

	}
	/// <summary>
	/// Owned by a Forum, it adds the RootItem switch on IDParentItem.
	/// </summary>
	public class AdminDiscussionsCollection : DiscussionsCollection
	{
		/// <summary>
		/// Mirrors the last RootItem value; it is false at first, when no constraint has been
		/// added.
		/// </summary>
		private Boolean _RootItem = false;
		/// <summary>
		/// Constructor for child of existing Forum.
		/// </summary>
		public AdminDiscussionsCollection(BusinessCore inpBussinessCore, String inpName, Forum Owner) : base(inpBussinessCore, inpName, Owner) { }
		/// <summary>
		/// Special constructor for child.
		/// </summary>
		/// <param name="inParentCollection">Collection with parent Discussions object.</param>
		public AdminDiscussionsCollection(BasicCollection inParentCollection) : base(inParentCollection) { }
		/// <summary>
		/// Restricts the collection to root items.
		/// </summary>
		public bool RootItem
		{
			get { return this._RootItem; }
			set
			{
				WhereFilterValue filterValue;
				// true keeps only items whose IDParentItem is at most 0, in both filter roots, and
				// setting true again reuses the same entries.
				if (value) {
					filterValue = ((FilterBindOperator)this.ViewFilter.FilterRoot).IsAppliedConstr("IDParentItem", EnumCompareOperator.LessOrEquals) ?? ((FilterBindOperator)this.ViewFilter.FilterRoot).AddFilterValue(this._BusinessCore.Config.GetConstraint("IDParentItem"));
					filterValue.CompareOperator = EnumCompareOperator.LessOrEquals;
					filterValue.Value = 0;
					filterValue = ((FilterBindOperator)this.DynamicSql.FilterRoot).IsAppliedConstr("IDParentItem", EnumCompareOperator.LessOrEquals) ?? ((FilterBindOperator)this.DynamicSql.FilterRoot).AddFilterValue(this._BusinessCore.Config.GetConstraint("IDParentItem"));
					filterValue.CompareOperator = EnumCompareOperator.LessOrEquals;
					filterValue.Value = 0;
				}
				else {
					// false removes only the LessOrEquals IDParentItem entries, so an IDParentItem
					// constraint with another operator stays in place.
					filterValue = ((FilterBindOperator)this.ViewFilter.FilterRoot).IsAppliedConstr("IDParentItem", EnumCompareOperator.LessOrEquals);
					if (filterValue != null) {
						((FilterBindOperator)this.ViewFilter.FilterRoot).RemoveFilterValue(filterValue);
					}
					filterValue = ((FilterBindOperator)this.DynamicSql.FilterRoot).IsAppliedConstr("IDParentItem", EnumCompareOperator.LessOrEquals);
					if (filterValue != null) {
						((FilterBindOperator)this.DynamicSql.FilterRoot).RemoveFilterValue(filterValue);
					}
				}
				this._RootItem = value;
			}
		}
		/// <summary>
		/// Strong typed accessor.
		/// </summary>
		public new Discussions this[Int32 index] { get { return (Discussions)GetObject(index); } }
	}
}
