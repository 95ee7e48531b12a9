/*
 * Lists three language versions, CZ, SK and EN, with CZ at zero.
 */
namespace Quaretix.InShop.DataConnectors
{
    public enum ESLanguageVersion
    {
        CZ,
        SK,
        EN
    }
}
