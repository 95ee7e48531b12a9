/*
 * Names three configuration item kinds: Channels, PreferenceSection and DefaultRelationDatabase.
 */
namespace Quaretix.InShop.DataConnectors.Configurations
{
    public enum ConfigurationItemType
    {
        Channels,
        PreferenceSection,
        DefaultRelationDatabase
    }
}
