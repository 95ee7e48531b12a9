using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Razeni filtru (tabulka OrderCondition): constraint, smer (OrderType: true sestupne, false
	/// vzestupne, null vychozi smer constraintu) a poradi. Predrazeni (IsPreOrdering) stoji pred
	/// vlastnim razenim. Vyhledavani obchodu ho sklada i bez databaze.
	/// </summary>
	public class OrderCondition : BaseBusinessObject
	{
		private OrderConditionAttributes _Attributes = new OrderConditionAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new OrderConditionAttributes(); }

		public int IDOrderCondition
		{
			get { CheckAttributes("IDOrderCondition"); return _Attributes.IDOrderCondition; }
			set { _Attributes.IDOrderCondition = SetAttrribute(ref _Attributes.IDOrderCondition, value); }
		}

		public int IDFilter
		{
			get { CheckAttributes("IDFilter"); return _Attributes.IDFilter; }
			set { _Attributes.IDFilter = SetAttrribute(ref _Attributes.IDFilter, value); }
		}

		public string Constraint
		{
			get { CheckAttributes("Constraint"); return _Attributes.Constraint; }
			set { _Attributes.Constraint = SetAttrribute(ref _Attributes.Constraint, value ?? string.Empty); }
		}

		/// <summary>
		/// true sestupne, false vzestupne, null vychozi smer constraintu (ve sloupci NULL, 0, 1).
		/// </summary>
		public bool? OrderType
		{
			get
			{
				CheckAttributes("OrderType");
				if (_Attributes.OrderType == int.MinValue)
					return null;
				return _Attributes.OrderType != 0;
			}
			set { _Attributes.OrderType = SetAttrribute(ref _Attributes.OrderType, value.HasValue ? (value.Value ? 1 : 0) : int.MinValue); }
		}

		public int Position
		{
			get { CheckAttributes("Position"); return _Attributes.Position; }
			set { _Attributes.Position = SetAttrribute(ref _Attributes.Position, value); }
		}

		public bool IsPreOrdering
		{
			get { CheckAttributes("IsPreOrdering"); return _Attributes.IsPreOrdering; }
			set { _Attributes.IsPreOrdering = SetAttrribute(ref _Attributes.IsPreOrdering, value); }
		}

		/// <summary>
		/// Stejny constraint (bez ohledu na velikost pismen) a smer.
		/// </summary>
		public override bool Equals(object obj)
		{
			OrderCondition other = obj as OrderCondition;
			if (other == null)
				return false;
			return string.Equals(Constraint, other.Constraint, StringComparison.OrdinalIgnoreCase) && OrderType == other.OrderType;
		}

		public override int GetHashCode()
		{
			return (Constraint ?? string.Empty).ToLowerInvariant().GetHashCode();
		}

		/// <summary>
		/// Razeni bez databaze s vychozim smerem constraintu.
		/// </summary>
		public OrderCondition(string constraint, int position)
			: base(null)
		{
			_Attributes.Constraint = constraint ?? string.Empty;
			_Attributes.Position = position;
		}

		public OrderCondition(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public OrderCondition(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public OrderCondition(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
