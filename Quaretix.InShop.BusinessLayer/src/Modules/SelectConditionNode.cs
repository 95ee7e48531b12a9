/*
 * Models one node of a filter's condition tree: an operator plus two lazily created child
 * collections, holding the node's own conditions and its child nodes, which link back through
 * IDParentNode. The operator is kept as an int in the attributes and exposed as EnumBindOperator.
 * Collections are built only when the node has a business core, with the node as their owner, and
 * the operator-only constructor builds a standalone node.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Uzel filtru (tabulka SelectConditionNode): operator (AND, OR, NOT...), kterym se spojuji jeho
	/// podminky (SelectConditions) a podrizene uzly (SelectConditionNodes, IDParentNode).
	/// </summary>
	public class SelectConditionNode : BaseBusinessObject
	{
		private SelectConditionNodeAttributes _Attributes = new SelectConditionNodeAttributes();
		private SelectConditionForParentCollection _SelectConditions = null;
		private SelectConditionNodeForParentCollection _SelectConditionNodes = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new SelectConditionNodeAttributes(); }

		public int IDSelectConditionNode
		{
			get { CheckAttributes("IDSelectConditionNode"); return _Attributes.IDSelectConditionNode; }
			set { _Attributes.IDSelectConditionNode = SetAttrribute(ref _Attributes.IDSelectConditionNode, value); }
		}

		public int IDParentNode
		{
			get { CheckAttributes("IDParentNode"); return _Attributes.IDParentNode; }
			set { _Attributes.IDParentNode = SetAttrribute(ref _Attributes.IDParentNode, value); }
		}

		public EnumBindOperator Operator
		{
			get { CheckAttributes("Operator"); return (EnumBindOperator)_Attributes.Operator; }
			set { _Attributes.Operator = SetAttrribute(ref _Attributes.Operator, (int)value); }
		}

		/// <summary>
		/// Podminky uzlu; uzel bez databaze (ad hoc) zadne nema.
		/// </summary>
		public SelectConditionForParentCollection SelectConditions
		{
			get
			{
				// Without a business core the collection is never built and the getter returns
				// null, which callers and IsEmpty must allow for.
				if (_SelectConditions == null && _BusinessCore != null)
					_SelectConditions = new SelectConditionForParentCollection(_BusinessCore, "SelectConditionForParentCollection", this);
				return _SelectConditions;
			}
		}

		public SelectConditionNodeForParentCollection SelectConditionNodes
		{
			get
			{
				if (_SelectConditionNodes == null && _BusinessCore != null)
					_SelectConditionNodes = new SelectConditionNodeForParentCollection(_BusinessCore, "SelectConditionNodeForParentCollection", this);
				return _SelectConditionNodes;
			}
		}

		/// <summary>
		/// Uzel bez podminek i bez podrizenych uzlu.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// Reading IsEmpty goes through both getters, so on a node with a core it creates
				// both collections as a side effect; a node whose core is null always counts as
				// empty.
				return (SelectConditions == null || SelectConditions.Count == 0)
					&& (SelectConditionNodes == null || SelectConditionNodes.Count == 0);
			}
		}

		/// <summary>
		/// Uzel operatoru bez databaze.
		/// </summary>
		public SelectConditionNode(EnumBindOperator bindOperator)
			: base(null)
		{
			// The operator is written straight into the attributes field, not through the Operator
			// setter, so SetAttrribute is not called for it.
			_Attributes.Operator = (int)bindOperator;
		}

		public SelectConditionNode(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public SelectConditionNode(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public SelectConditionNode(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
