using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Hodnoty podsekce globalniho nastaveni (kolekce GlobalSettValues, vlastnik podsekce).
	/// </summary>
	public class GlobalSettValueCollection : BasicCollection
	{
		public GlobalSettValueCollection(BusinessCore core, string Name) : base(core, Name) { }

		public GlobalSettValueCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public GlobalSettValueCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new GlobalSettValue this[int index]
		{
			get { return (GlobalSettValue)base[index]; }
		}

		/// <summary>
		/// Hodnota s danym klicem (bez ohledu na velikost pismen), jinak null.
		/// </summary>
		public GlobalSettValue Find(string KeyName)
		{
			for (int i = 0; i < Count; i++)
				if (string.Compare(this[i].KeyName, KeyName, true) == 0)
					return this[i];
			return null;
		}

		/// <summary>
		/// Odebere hodnotu; z databaze se smaze pri SaveCollection.
		/// </summary>
		public void Remove(GlobalSettValue item)
		{
			for (int i = 0; i < Count; i++)
				if (ReferenceEquals(this[i], item))
				{
					RemoveAndDelete(i);
					return;
				}
		}

		/// <summary>
		/// Odebere vsechny hodnoty; z databaze se smazou pri SaveCollection.
		/// </summary>
		public void ClearItems()
		{
			while (Count > 0)
				RemoveAndDelete(Count - 1);
		}
	}
}
