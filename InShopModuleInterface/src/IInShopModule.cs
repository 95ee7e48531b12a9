namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Every module exposes its identity and version here. The version is split into two integers,
	/// so version 2.5 is major 2 and minor 5.
	/// </summary>
	public interface IInShopModule
	{
        string GetModuleName();
        string GetModuleDescription();
        string GetAuthor();
        string GetCompany();
        string GetCopyright();
        int GetMajorVersion();
        int GetMinorVersion();
        //vraci retezec modulu identifikovany 
        string GetActivationKey(); 
	}
}
