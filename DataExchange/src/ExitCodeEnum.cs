/*
 * Process exit codes; Program writes NOEXITCODE (5) when none was set.
 */
namespace Quaretix.InShop.DataExchange
{
    public enum ExitCodeEnum
    {
        SUCCESS = 0,
        WARNING = 1,
        ERROR = 2,
        CANCELLED = 3,
        NOWORK = 4,
        NOEXITCODE = 5
    }
}
