/*
 * Delegate that returns a string looked up by a table name and a key.
 */
namespace Quaretix.InShop.DataConnectors.Log.File
{
    public delegate string LanguageManagerGetString(string table, string key);
}
