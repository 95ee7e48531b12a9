using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Podsekce sekce globalniho nastaveni (kolekce GlobalSettSubSections, vlastnik sekce).
	/// </summary>
	public class GlobalSettSubSectionCollection : BasicCollection
	{
		public GlobalSettSubSectionCollection(BusinessCore core, string Name) : base(core, Name) { }

		public GlobalSettSubSectionCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public GlobalSettSubSectionCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new GlobalSettSubSection this[int index]
		{
			get { return (GlobalSettSubSection)base[index]; }
		}

		private System.Collections.Generic.List<GlobalSettSubSection> _Removed = new System.Collections.Generic.List<GlobalSettSubSection>();

		/// <summary>
		/// Odebere podsekci (s jejimi hodnotami); z databaze se smaze pri SaveCollection.
		/// </summary>
		public void Remove(int index)
		{
			GlobalSettSubSection item = this[index];
			RemoveAt(index);
			if (!item.IsNew)
			{
				item.SignedAsDeleted();
				_Removed.Add(item);
			}
		}

		public void Remove(GlobalSettSubSection item)
		{
			for (int i = 0; i < Count; i++)
				if (ReferenceEquals(this[i], item))
				{
					Remove(i);
					return;
				}
		}

		/// <summary>
		/// Ulozi zmenene a pridane podsekce a smaze odebrane.
		/// </summary>
		public new void SaveCollection(bool CheckVersion)
		{
			foreach (GlobalSettSubSection item in _Removed)
				item.Save(CheckVersion);
			_Removed.Clear();
			base.SaveCollection(CheckVersion);
		}
	}
}
