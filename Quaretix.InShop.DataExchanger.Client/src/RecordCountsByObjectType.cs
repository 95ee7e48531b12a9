using System.Collections.Generic;

namespace Quaretix.InShop.DataTransfer
{
	/// <summary>
	/// Pocty zpracovanych zaznamu podle typu objektu (PRODUCT, ORDER, ...) za posledni vymenu.
	/// </summary>
	public class RecordCountsByObjectType : Dictionary<string, int>
	{
		public RecordCountsByObjectType() : base(System.StringComparer.OrdinalIgnoreCase) { }

		public void Add(string ObjectType, int Count, bool Accumulate)
		{
			int count;
			TryGetValue(ObjectType, out count);
			this[ObjectType] = Accumulate ? count + Count : Count;
		}

		public int Get(string ObjectType)
		{
			int count;
			return TryGetValue(ObjectType, out count) ? count : 0;
		}
	}
}
