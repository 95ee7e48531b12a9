namespace Quaretix.InShop.Misc.Cache
{
	/// <summary>
	/// Priority of a cache item (CacheItem.Priority, 1 to 10): when the cache shrinks, items with a
	/// lower number are kept longer.
	/// </summary>
	public enum Priority
	{
		High = 1,
		Normal = 5,
		Low = 10
	}
}
