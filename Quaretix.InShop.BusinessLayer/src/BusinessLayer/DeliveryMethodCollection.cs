using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam zpusobu dopravy (kolekce DeliveryMethods).
	/// </summary>
	public class DeliveryMethodCollection : BasicCollection
	{
		public DeliveryMethodCollection(BusinessCore core, string Name) : base(core, Name) { }

		public DeliveryMethodCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new DeliveryMethod this[int index]
		{
			get { return (DeliveryMethod)base[index]; }
		}

		/// <summary>
		/// Polozka s danym UniqueID, jinak null.
		/// </summary>
		public new DeliveryMethod FindByUniqueID(string UniqueID)
		{
			return (DeliveryMethod)base.FindByUniqueID(UniqueID);
		}
	}
}
