/*
 * Business object for one order state entry. It stores a state code, the built-in state it stands
 * in for and a name in an OrderStateMappingAttributes instance. State and InnerState are shorts,
 * the same type as Order.State. Each getter calls CheckAttributes with the field name, and each
 * setter goes through SetAttrribute.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vlastni stav objednavky nebo prejmenovani vestaveneho (tabulka OrderStateMapping): State je kod stavu,
	/// InnerState vestaveny stav (EnumOrderState), ktery vlastni stav zastupuje (-1 = zadny, u vestavenych stavu),
	/// Name nazev stavu.
	/// </summary>
	public class OrderStateMapping : BaseBusinessObject
	{
		private OrderStateMappingAttributes _Attributes = new OrderStateMappingAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new OrderStateMappingAttributes(); }

		public int IDOrderStateMapping
		{
			get { CheckAttributes("IDOrderStateMapping"); return _Attributes.IDOrderStateMapping; }
			set { _Attributes.IDOrderStateMapping = SetAttrribute(ref _Attributes.IDOrderStateMapping, value); }
		}

		public short State
		{
			get { CheckAttributes("State"); return _Attributes.State; }
			set { _Attributes.State = SetAttrribute(ref _Attributes.State, value); }
		}

		/// <summary>
		/// A new mapping starts with InnerState -1 from its attribute defaults, not 0.
		/// </summary>
		public short InnerState
		{
			get { CheckAttributes("InnerState"); return _Attributes.InnerState; }
			set { _Attributes.InnerState = SetAttrribute(ref _Attributes.InnerState, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		/// <summary>
		/// The constructors pass straight to the base: one takes a primary key, one takes
		/// ObjectData with a property name, and one takes nothing else.
		/// </summary>
		public OrderStateMapping(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public OrderStateMapping(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public OrderStateMapping(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
