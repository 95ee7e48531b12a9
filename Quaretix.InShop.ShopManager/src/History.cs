using System.Collections.Generic;

namespace Quaretix.InShop.ShopManager
{
	/// <summary>
	/// Long list with capacity
	/// </summary>
	/// <typeparam name="T"></typeparam>
	internal class History<T> : List<T>
	{
		/// <summary>
		/// Tracks membership so Add and Remove check it through a hash lookup instead of a list
		/// scan. This requires T to be usable as a non-null dictionary key.
		/// </summary>
		private Dictionary<T, bool> _existsTable = new Dictionary<T, bool>();

		/// <summary>
		/// -1 (or any value of 0 or below) means unlimited.
		/// </summary>
		private int _capacity = -1;
		/// <summary>
		/// Get/Set max items count
		/// </summary>
		public new int Capacity 
		{
			get { return _capacity; }
			set
			{
				_capacity = value;
				if((_capacity > 0) && (_capacity< Count) && (Count > 0))
				{
					enforceCapacityLimit();
				}
				// The underlying list capacity is changed only when it can hold the current items,
				// because List<T> throws if set below Count.
				if (value >= Count)
					base.Capacity = value;
			}
		}

		private void enforceCapacityLimit()
		{
			if (_capacity <= 0)
				return;
			while (_capacity < Count && Count > 0)
				Remove(LastValue);
		}

		public T FirstValue
		{
			get
			{
				if (Count > 0)
					return this[0];
				return default(T);
			}
		}
		public T LastValue
		{
			get
			{
				if (Count > 0)
					return this[Count-1];
				return default(T);
			}
		}

		/// <summary>
		/// Add the new item. If item already exists, old item is removed and new one is added to the top.
		/// </summary>
		/// <param name="item"></param>
		public new void Add(T item)
		{
			if(_existsTable.ContainsKey(item))
				base.Remove(item);
			else			
				_existsTable.Add(item, true);
			
			// The newest item goes first, and the oldest (last) item is the one dropped when the
			// list is over capacity.
			Insert(0, item);

			enforceCapacityLimit();
		}

		public new void Remove(T item)
		{
			if(_existsTable.ContainsKey(item))
			{
				base.Remove(item);
				_existsTable.Remove(item);
			}
		}

		/// <summary>
		/// Returns a copy without the newest item; an empty or one-item history gives an empty
		/// list.
		/// </summary>
		internal List<T> TrimFirst()
		{
			List<T> list = new List<T>();
			for (int i = 1; i < Count; i++)
			{
				list.Add(this[i]);
			}
			return list;
		}
	}
}
