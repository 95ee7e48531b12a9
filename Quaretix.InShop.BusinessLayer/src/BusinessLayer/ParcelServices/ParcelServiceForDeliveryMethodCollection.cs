using System;

namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	/// <summary>
	/// Zpusoby dopravy, pro ktere se sluzba pouziva (kolekce ParcelServiceDeliveryMethods, vlastnik sluzba); ukladaji se se
	/// sluzbou.
	/// </summary>
	public class ParcelServiceForDeliveryMethodCollection : BasicCollection
	{
		public ParcelServiceForDeliveryMethodCollection(BusinessCore core, string Name) : base(core, Name) { }

		public ParcelServiceForDeliveryMethodCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public ParcelServiceForDeliveryMethodCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new ParcelServiceForDeliveryMethod this[int index]
		{
			get { return (ParcelServiceForDeliveryMethod)base[index]; }
		}

		/// <summary>
		/// Pozice pouziti pro zpusob dopravy, jinak -1.
		/// </summary>
		public int IndexOfDeliveryMethod(DeliveryMethod Method)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].IDDeliveryMethod == Method.IDDeliveryMethod)
					return i;
			return -1;
		}

		/// <summary>
		/// Pouziti pro zpusob dopravy, jinak null.
		/// </summary>
		public ParcelServiceForDeliveryMethod FindByDeliveryMethod(DeliveryMethod Method)
		{
			int index = IndexOfDeliveryMethod(Method);
			return index >= 0 ? this[index] : null;
		}

		/// <summary>
		/// Odebere pouziti; z databaze se smaze pri SaveCollection.
		/// </summary>
		public new void RemoveAt(int index)
		{
			RemoveAndDelete(index);
		}
	}
}
