using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Spojeni dvou kolekci stejnych objektu (BasicCollection.GetSortedCollection): nejdrive polozky
	/// aktivni kolekce, za nimi polozky druhe kolekce, ktere v aktivni nejsou (podle primarniho
	/// klice). Polozky se nactou pri vytvoreni; Refresh kolekci nacte znovu dotazem druhe kolekce.
	/// </summary>
	public class BasicSortedCollection : BasicCollection
	{
		public BasicSortedCollection(BasicCollection Active, BasicCollection Passive)
			: base(Passive)
		{
			Clear();
			HashSet<int> keys = new HashSet<int>();
			for (int i = 0; i < Active.Count; i++)
				if (keys.Add(Active[i].PrimaryKey))
					Add(Active[i]);
			for (int i = 0; i < Passive.Count; i++)
				if (keys.Add(Passive[i].PrimaryKey))
					Add(Passive[i]);
		}
	}
}
