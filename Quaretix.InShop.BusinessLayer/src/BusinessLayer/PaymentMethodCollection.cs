using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam zpusobu platby (kolekce PaymentMethods).
	/// </summary>
	public class PaymentMethodCollection : BasicCollection
	{
		public PaymentMethodCollection(BusinessCore core, string Name) : base(core, Name) { }

		public PaymentMethodCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new PaymentMethod this[int index]
		{
			get { return (PaymentMethod)base[index]; }
		}

		/// <summary>
		/// Polozka s danym UniqueID, jinak null.
		/// </summary>
		public new PaymentMethod FindByUniqueID(string UniqueID)
		{
			return (PaymentMethod)base.FindByUniqueID(UniqueID);
		}
	}
}
