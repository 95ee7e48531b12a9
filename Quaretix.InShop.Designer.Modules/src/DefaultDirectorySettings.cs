/*
 * Constant relative names of the directories and config files the application works in.
 */
namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Nazvy hlavnich adresaru, v nichz aplikace pracuje 
	/// </summary>
	public static class DefaultDirectorySettings
	{
		public const string LanguagesDirectory = "Languages";
		public const string ModulesDirectory = "Modules";
		public const string BinDirectory = "Bin";
    /// <summary>
    /// Verbatim @ strings keep the backslashes literal, so these values are nested Windows
    /// subpaths, not single folder names.
    /// </summary>
    public const string TempDirectory = @"Quaretix\IS4\Temp";
    public const string CacheDirectory = @"Quaretix\IS4\Cache";
    public const string ConfigFileName = @"Config\config.xml";
    public const string ConfigExFileName = @"Config\config_ex.xml";
		public const string LogFileDirectory = "Logs";
	}
}
