using System;
using Microsoft.Win32;

namespace Quaretix.InShop.Designer.Read64bitRegistryFrom32bitApp
{
	/// <summary>
	/// Cteni 64bitoveho pohledu registru i z 32bitove aplikace.
	/// </summary>
	public static class RegistryWOW6432
	{
		/// <summary>
		/// Hodnota z 64bitoveho pohledu registru jako retezec; vice retezcu (REG_MULTI_SZ) je oddeleno znakem \0.
		/// Chybejici klic nebo hodnota da prazdny retezec.
		/// </summary>
		public static string GetRegKey64(RegHive hive, string keyName, string valueName)
		{
			using (RegistryKey root = RegistryKey.OpenBaseKey((RegistryHive)unchecked((int)hive), RegistryView.Registry64))
			using (RegistryKey key = root.OpenSubKey(keyName))
			{
				object value = key == null ? null : key.GetValue(valueName, null);
				if (value is string[])
					return string.Join("\0", (string[])value);
				return value == null ? string.Empty : value.ToString();
			}
		}
	}
}
