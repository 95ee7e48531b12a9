using System;

namespace Quaretix.InShop.Misc.Cache
{
	/// <summary>
	/// Specifies type of cache.
	/// </summary>
	public enum CacheType
	{
		/// <summary>
		/// Specifies item will be stored in memory.
		/// </summary>
		Memory = 0,
		/// <summary>
		/// Specifies item will be stored in memory and will remain there until explicitly removed.
		/// </summary>
		PermanentMemory,
		/// <summary>
		/// Specifies that an item can be removed from cache to disk.
		/// </summary>
		Disk,
		/// <summary>
		/// Specifies that an item can be removed from cache to disk. Items are serialized as stream.
		/// </summary>
		DiskStream,
		/// <summary>
		/// The name the layout module (061) uses for PermanentMemory.
		/// </summary>
		Permanent = PermanentMemory,
	}

	/// <summary>
	/// Specyfies formatter used for serialize/deserialize cache data.
	/// </summary>
	public enum FormatterType
	{
		/// <summary>
		/// Data are formatted using BinaryFormatter.
		/// </summary>
		BinaryFormatter = 0,
		/// <summary>
		/// Data are formatted using DataSetFormatter.
		/// </summary>
		DataSetFormatter = 1
	}

	/// <summary>
	/// Delegate to get data. Must be overriden by cache clients.
	/// </summary>
	public delegate object GetData(CacheItem item);

	/// <summary>
	/// Delegate to get data. Must be overriden by cache clients.
	/// </summary>
	public delegate object GetIndexData(CacheItem item, int fromIndex, int itemsCount, Type typeInstance);
	/// <summary>
	/// Delegate to get data. Must be overriden by cache clients.
	/// </summary>
	public delegate object GetTypeData(CacheItem item, Type typeInstance);

	/// <summary>
	/// Delegate to get data. Must be overriden by cache clients.
	/// </summary>
	public delegate object GetPartData(CacheItem item);
}
