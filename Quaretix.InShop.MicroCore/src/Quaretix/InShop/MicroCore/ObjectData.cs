using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.MicroCore
{
	/// <summary>
	/// Column values of one object as read from the database, keyed by column name with case
	/// ignored. Values of composed objects sit under their table prefix; Tables tells which prefix
	/// belongs to which property.
	/// </summary>
	public class ObjectData : Dictionary<string, object>
	{
		/// <summary>
		/// Mapped tables of the procedure that read the data; set by the reader before the prefix
		/// and primary key are taken from the data.
		/// </summary>
		public MappedTableList Tables;

		/// <summary>
		/// Capacity is only the starting size; the data grows as values are added.
		/// </summary>
		public ObjectData(int Capacity) : base(Capacity, StringComparer.OrdinalIgnoreCase)
		{
		}
	}
}
