/*
 * Typed list of the SelectCondition items under one node; the indexer hides the base one and
 * casts, so an element of another type throws InvalidCastException.
 */
using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Podminky uzlu filtru (vlastnik uzel SelectConditionNode).
	/// </summary>
	public class SelectConditionForParentCollection : BasicCollection
	{
		public SelectConditionForParentCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public SelectConditionForParentCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new SelectCondition this[int index]
		{
			get { return (SelectCondition)base[index]; }
		}
	}
}
