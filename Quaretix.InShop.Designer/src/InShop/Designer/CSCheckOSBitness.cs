using System;

namespace Quaretix.InShop.Designer
{
	/// <summary>
	/// Zjisteni bitove verze operacniho systemu.
	/// </summary>
	public static class CSCheckOSBitness
	{
		/// <summary>
		/// True na 64bitovem systemu, i kdyz proces bezi jako 32bitovy.
		/// </summary>
		public static bool Is64BitOperatingSystem()
		{
			return Environment.Is64BitOperatingSystem;
		}
	}
}
