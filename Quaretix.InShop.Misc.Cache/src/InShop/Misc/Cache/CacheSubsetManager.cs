/*
 * Keeps one CacheItemSubset per subset ID in a single-partition LockHashTables.
 * GetOrCreateItemSubsets reuses a live entry or creates one, and DeleteItemSubsets removes entries
 * or marks them for later deletion. Every table call uses the same ref timeout, which each call
 * reduces by its elapsed time and which drops to 0 after a failed lock wait. Later items in the
 * same list therefore get whatever budget is left.
 */
using System;
using System.Collections.Generic;

using Quaretix.InShop.Misc.Cache; // LockHashTables

namespace Quaretix.InShop.Misc.Cache
{
	public class CacheSubsetManager
	{
		#region Private attributes
		private LockHashTables _items = null;
		#endregion
		/// <summary>
		/// Passing -1 for both sizes makes LockHashTables use one table with no striping.
		/// </summary>
		public CacheSubsetManager()
		{
			// предполагается, что подмножеств будет не очень много
			_items = new LockHashTables(-1, -1);
		}
		/// <summary>
		/// Returns null when subsetList is null. Otherwise the result has one entry per subset
		/// whose lock was obtained, so it can be shorter than the input once the timeout runs out.
		/// An entry marked ToDelete whose DateTimeDeleteSince has passed is removed and replaced by
		/// a new one.
		/// </summary>
		public List<CacheItemSubset> GetOrCreateItemSubsets(List<CacheSubset> subsetList, ref int timeout, CacheTracer tracer)
		{
			List<CacheItemSubset> result = null;
			if (subsetList != null)
			{
				result = new List<CacheItemSubset>();
				foreach (var itemCacheSubset in subsetList)
				{
					CacheItemSubset itemCacheItemSubset = null;
					// TryRead returns null both for a missing ID and for a lock timeout, and both
					// cases fall through to the create path.
					if ((itemCacheItemSubset = (CacheItemSubset)_items.TryRead(itemCacheSubset.ID, ref timeout)) != null)
					{
						if ((itemCacheItemSubset.ToDelete) && (itemCacheItemSubset.DateTimeDeleteSince < DateTime.Now))
						{
							// запись на удаление
							_items.TryRemove(itemCacheSubset.ID, ref timeout);
							// не найден, создавайте
						}
						else
						{
							result.Add(itemCacheItemSubset);
							continue;
						}
					}
					var newCacheItemSubset = new CacheItemSubset(itemCacheSubset);
					// TryUpgrade returns the entry another thread stored first if there is one, so
					// concurrent callers end up sharing one instance.
					if ((itemCacheItemSubset = (CacheItemSubset)_items.TryUpgrade(itemCacheSubset.ID, newCacheItemSubset, ref timeout)) != null)
					{
						result.Add(itemCacheItemSubset);
					}
					else
					{
						// не смогли захватить блокировку за отведённое время, но делать нечего!
					}
				}
			}
			return result;
		}
		/// <summary>
		/// When TimeDelayDelete is 0 or less, the entry is taken out of the table and then marked,
		/// so only holders of an existing reference see the mark. Otherwise it stays in the table,
		/// marked. GetOrCreateItemSubsets drops it only once ToDelete is set and
		/// DateTimeDeleteSince is in the past.
		/// </summary>
		public void DeleteItemSubsets(List<CacheSubset> subsetList, int TimeToDelete, int TimeDelayDelete, ref int timeout, CacheTracer tracer)
		{
			if (subsetList != null)
			{
				foreach (var subset in subsetList)
				{
					CacheItemSubset itemCacheItemSubset = null;
					if (TimeDelayDelete <= 0)
					{
						if ((itemCacheItemSubset = (CacheItemSubset)_items.TryRemove(subset.ID, ref timeout)) != null)
						{
							itemCacheItemSubset.SetToDelete(TimeToDelete, 0);
						}
					}
					else
					{
						itemCacheItemSubset = (CacheItemSubset)_items.TryRead(subset.ID, ref timeout);
						if (itemCacheItemSubset != null) itemCacheItemSubset.SetToDelete(TimeToDelete, TimeDelayDelete);
					}
				}
			}
		}
	}
}
