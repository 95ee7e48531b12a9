using System;

namespace Quaretix.InShop.Modules.Statistics
{
	/// <summary>
	/// Small helpers of the statistics module.
	/// </summary>
	public static class Func
	{
		/// <summary>
		/// Index of the value in the array, ignoring case; -1 when it is not there.
		/// </summary>
		public static int getIndexInArray(string[] array, string value)
		{
			for (int i = 0; i < array.Length; i++)
			{
				if (String.Equals(array[i], value, StringComparison.OrdinalIgnoreCase))
					return i;
			}
			return -1;
		}

		/// <summary>
		/// The text as a whole number; 0 when it is none.
		/// </summary>
		public static int asInteger(string value)
		{
			int result;
			return Int32.TryParse(value, out result) ? result : 0;
		}
	}
}
