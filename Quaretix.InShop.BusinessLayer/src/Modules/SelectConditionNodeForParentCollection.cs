/*
 * Typed list of the child SelectConditionNode items under one node; the indexer hides the base one
 * and casts, so an element of another type throws InvalidCastException.
 */
using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Podrizene uzly uzlu filtru (vlastnik uzel SelectConditionNode).
	/// </summary>
	public class SelectConditionNodeForParentCollection : BasicCollection
	{
		public SelectConditionNodeForParentCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public SelectConditionNodeForParentCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new SelectConditionNode this[int index]
		{
			get { return (SelectConditionNode)base[index]; }
		}
	}
}
