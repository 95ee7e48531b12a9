/*
 * Maps an int type to a set of string keys, held as LockHashSet<string> values inside a
 * LockHashTable. Add creates the set on first use, Remove does nothing for an unknown type, Clone
 * returns a List copy (empty for an unknown type), and Clear drops every set.
 */
using System.Collections.Generic;
using Quaretix.InShop.Misc.Cache;

namespace Quaretix.InShop.Misc.Cache
{
	public class CacheTableTypes
	{
		#region Private attributes
		private LockHashTable _lHashTypes = null;
		#endregion
		public CacheTableTypes()
		{
			_lHashTypes = new LockHashTable();
		}
		public void Add(int hashType, string key)
		{
			LockHashSet<string> lHashSet = null;
			if ((lHashSet = (LockHashSet<string>)_lHashTypes.Read(hashType)) != null)
			{
				lHashSet.Add(key);
			}
			else
			{
				// If another thread stored a set between the Read and this call, Upgrade returns
				// that set, so the key goes into the shared one.
				lHashSet = (LockHashSet<string>)_lHashTypes.Upgrade(hashType, new LockHashSet<string>());
				lHashSet.Add(key);
			}
		}
		public void Remove(int hashType, string key)
		{
			LockHashSet<string> lHashSet = null;
			if ((lHashSet = (LockHashSet<string>)_lHashTypes.Read(hashType)) != null)
			{
				lHashSet.Remove(key);
			}
		}
		public List<string> Clone(int hashType)
		{
			LockHashSet<string> lHashSet = null;
			if ((lHashSet = (LockHashSet<string>)_lHashTypes.Read(hashType)) != null)
			{
				return lHashSet.Clone();
			}
			else
			{
				return new List<string>(0);
			}
		}
		public void Clear()
		{
			_lHashTypes.Clear();
		}
	}
}
