/*
 * Lists five metadata kinds, with Uknow as the zero default.
 */
namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public enum MetadataTypes
    {
        Uknow,
        IniFile,
        LogFile,
        LogFolder,
        OutputFile
    }
}
