/*
 * Logs named actions with details, maps an IP address to a country code and exposes the current
 * visit ID.
 */
namespace Quaretix.InShop.Modules.StatLog
{
    public interface IStatLogger
    {
        void LogAction(string action, LogActionInfo info);
        string GetCountryCodeByIP(string ipAddress);
        long IDVisit { get; }
    }
}
