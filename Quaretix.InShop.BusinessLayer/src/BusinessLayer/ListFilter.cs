/*
 * Business object for a saved list filter. The name and keys sit in a ListFilterAttributes
 * instance, the root condition node is reached through a stored key, and the order conditions hang
 * off the filter as an owned collection. Every scalar getter first calls CheckAttributes with the
 * field name, and every setter passes a ref to the backing field to SetAttrribute and stores what
 * it returns.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Pojmenovany filtr vypisu (tabulka ListFilter): korenovy uzel podminek a razeni. Profily obchodu ho pouzivaji
	/// jako staly filtr vypisu (ProfileFilter).
	/// </summary>
	public class ListFilter : BaseBusinessObject
	{
		private ListFilterAttributes _Attributes = new ListFilterAttributes();
		private SelectConditionNode _SelectConditionNode = null;
		private OrderConditionForFilterCollection _OrderConditions = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Rebuilds the holder only when it is null, so existing values are never replaced.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ListFilterAttributes(); }

		public int IDFilter
		{
			get { CheckAttributes("IDFilter"); return _Attributes.IDFilter; }
			set { _Attributes.IDFilter = SetAttrribute(ref _Attributes.IDFilter, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public int IDSelectConditionNode
		{
			get { CheckAttributes("IDSelectConditionNode"); return _Attributes.IDSelectConditionNode; }
			set { _Attributes.IDSelectConditionNode = SetAttrribute(ref _Attributes.IDSelectConditionNode, value); }
		}

		/// <summary>
		/// Korenovy uzel podminek filtru.
		/// </summary>
		public SelectConditionNode SelectConditionNode
		{
			// The property name, the cached node and the stored key go to GetPropertyValue, and
			// whatever it returns is cached again for the next call.
			get { CheckAttributes("IDSelectConditionNode"); return _SelectConditionNode = (SelectConditionNode)GetPropertyValue("SelectConditionNode", _SelectConditionNode, _Attributes.IDSelectConditionNode); }
			// Passing null stores int.MinValue as the key, which is the same value an unset key
			// has.
			set { _SelectConditionNode = (SelectConditionNode)SetProperty(_SelectConditionNode, value, ref _Attributes.IDSelectConditionNode, value != null ? value.IDSelectConditionNode : int.MinValue); }
		}

		public OrderConditionForFilterCollection OrderConditions
		{
			get
			{
				// Created on first access with this filter as owner; later calls return the same
				// collection.
				if (_OrderConditions == null)
					_OrderConditions = new OrderConditionForFilterCollection(_BusinessCore, "OrderConditionForFilterCollection", this);
				return _OrderConditions;
			}
		}

		public ListFilter(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ListFilter(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ListFilter(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
