namespace Quaretix.InShop.Designer.Read64bitRegistryFrom32bitApp
{
	/// <summary>
	/// Koreny registru (hodnoty Win32 HKEY).
	/// </summary>
	public enum RegHive : uint
	{
		HKEY_LOCAL_MACHINE = 0x80000002,
	}
}
