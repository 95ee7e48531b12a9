using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Uzel stromu objektu (BasicCollection.GetTree): objekt uzlu, jeho rodic a podrizene uzly v
	/// poradi kolekce. Collection je kolekce, ze ktere strom vznikl (vsechny objekty stromu).
	/// </summary>
	public class TreeItem
	{
		private BaseBusinessObject _Dataobject;
		private TreeItem _ParentItem;
		private BasicCollection _Collection;
		private List<TreeItem> _Items = new List<TreeItem>();

		public TreeItem(BaseBusinessObject Dataobject, TreeItem ParentItem, BasicCollection Collection)
		{
			_Dataobject = Dataobject;
			_ParentItem = ParentItem;
			_Collection = Collection;
		}

		public BaseBusinessObject Dataobject
		{
			get { return _Dataobject; }
		}

		/// <summary>
		/// Nadrazeny uzel; koren stromu nema zadny (null).
		/// </summary>
		public TreeItem ParentItem
		{
			get { return _ParentItem; }
		}

		public BasicCollection Collection
		{
			get { return _Collection; }
		}

		/// <summary>
		/// Pocet podrizenych uzlu.
		/// </summary>
		public int Count
		{
			get { return _Items.Count; }
		}

		public TreeItem GetSubItem(int index)
		{
			return _Items[index];
		}

		public TreeItem[] Nodes
		{
			get { return _Items.ToArray(); }
		}

		internal void AddSubItem(TreeItem item)
		{
			_Items.Add(item);
		}
	}
}
