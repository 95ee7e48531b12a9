/*
 * Command kinds with explicit numeric values; no member uses 7 through 10.
 */
namespace Quaretix.InShop.DataExchange
{
    public enum EnumOsfCommand
    {
        None = 0,
        FtpDownload = 1,
        FtpUpload = 2,
        Http = 3,
        Pause = 4,
        If = 5,
        EndIf = 6,
        IniWrite = 11,
        FtpBatchDownload = 12,
        FtpBatchUpload = 13
    }
}
