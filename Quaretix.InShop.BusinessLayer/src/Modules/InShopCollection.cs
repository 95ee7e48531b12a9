using System.Collections;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Kolekce s kurzorem (RecNo), jak ji prochazeji tiskove sablony a moduly obchodu: First, Next,
	/// Prev a Last posouvaji kurzor (Next za posledni polozku na Count, Prev pred prvni na -1) a
	/// vraceji, zda kurzor stoji na polozce; Tag je jmeno kolekce. Zaklad BasicCollection, ktera
	/// dava vlastni Count, RecNo a polozky; sama drzi polozky v seznamu List.
	/// </summary>
	public class InShopCollection
	{
		private readonly ArrayList list;
		private int recNo = -1;

		public InShopCollection()
		{
			list = new ArrayList();
		}

		public InShopCollection(ICollection items)
		{
			list = new ArrayList(items);
		}

		protected ArrayList List
		{
			get { return list; }
		}

		/// <summary>
		/// Jmeno kolekce (napr. v tiskove sablone).
		/// </summary>
		public object Tag { get; set; }

		/// <summary>
		/// Pozice kurzoru (-1 pred prvni polozkou).
		/// </summary>
		public virtual int RecNo
		{
			get { return recNo; }
			set { recNo = value; }
		}

		public virtual int Count
		{
			get { return list.Count; }
		}

		public virtual object this[int index]
		{
			get { return GetItem(index); }
		}

		/// <summary>
		/// Polozka pro indexer; potomek s vlastnimi polozkami ji vraci misto seznamu List.
		/// </summary>
		/// <summary>
		/// Polozky kolekce postupne (Count a GetItem odvozene kolekce).
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
				yield return GetItem(i);
		}

		protected virtual object GetItem(int index)
		{
			return list[index];
		}

		public bool First()
		{
			RecNo = Count > 0 ? 0 : -1;
			return Count > 0;
		}

		public bool Last()
		{
			RecNo = Count - 1;
			return Count > 0;
		}

		public bool Next()
		{
			if (RecNo < Count)
				RecNo++;
			return RecNo < Count;
		}

		public bool Prev()
		{
			if (RecNo >= 0)
				RecNo--;
			return RecNo >= 0;
		}
	}
}
