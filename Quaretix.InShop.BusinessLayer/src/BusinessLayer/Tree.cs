using System;
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Strom objektu kolekce: koren nese vlastnika kolekce, uzly objekty kolekce zavesene pod
	/// objekt, jehoz klic je v jejich sloupci ParentKey (stromovy dotaz). Objekty, jejichz rodic ve
	/// strome neni (odfiltrovana vetev), se do stromu nedostanou.
	/// </summary>
	public class Tree : TreeItem
	{
		public const string PARENT_KEY_COLUMN = "ParentKey";

		public Tree(BasicCollection Collection, BaseBusinessObject Root)
			: base(Root, null, Collection)
		{
			Dictionary<int, List<BaseBusinessObject>> children = new Dictionary<int, List<BaseBusinessObject>>();
			HashSet<int> keys = new HashSet<int>();
			List<BaseBusinessObject> topItems = new List<BaseBusinessObject>();
			for (int i = 0; i < Collection.Count; i++)
				keys.Add(Collection[i].PrimaryKey);
			for (int i = 0; i < Collection.Count; i++)
			{
				BaseBusinessObject item = Collection[i];
				object parent = item.GetConstraintValue(PARENT_KEY_COLUMN);
				int parentKey = parent == null ? int.MinValue : Convert.ToInt32(parent);
				if (Root != null ? parentKey == Root.PrimaryKey : !keys.Contains(parentKey))
					topItems.Add(item);
				else
				{
					List<BaseBusinessObject> list;
					if (!children.TryGetValue(parentKey, out list))
						children.Add(parentKey, list = new List<BaseBusinessObject>());
					list.Add(item);
				}
			}
			foreach (BaseBusinessObject item in topItems)
				AddBranch(this, item, children);
		}

		private static void AddBranch(TreeItem parent, BaseBusinessObject item, Dictionary<int, List<BaseBusinessObject>> children)
		{
			TreeItem node = new TreeItem(item, parent, parent.Collection);
			parent.AddSubItem(node);
			List<BaseBusinessObject> list;
			if (children.TryGetValue(item.PrimaryKey, out list))
				foreach (BaseBusinessObject child in list)
					AddBranch(node, child, children);
		}
	}
}
