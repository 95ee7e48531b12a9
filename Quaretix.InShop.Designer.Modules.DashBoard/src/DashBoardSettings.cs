namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    /// <summary>
    /// The module's values in the Designer's config (section DashBoard): the addresses of outside services it checks.
    /// </summary>
    static class DashBoardSettings
    {
        public const string Section = "DashBoard";

        /// <summary>
        /// The value of the key, else the default (also before the Designer's infrastructure is there).
        /// </summary>
        public static string Read(string key, string defaultValue)
        {
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.ConfigManager.ValueExists(Section, key))
                return InstanceInfo.Infrastructure.ConfigManager.ReadValue(Section, key);
            return defaultValue;
        }
    }
}
