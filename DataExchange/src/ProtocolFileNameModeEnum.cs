/*
 * Three modes with explicit values; None is zero and the default.
 */
namespace Quaretix.InShop.DataExchange
{
    public enum ProtocolFileNameModeEnum
    {
        None=0,
        PrefixDateTime=1,
        CreateDateTimeDirectory=2
    }
}
