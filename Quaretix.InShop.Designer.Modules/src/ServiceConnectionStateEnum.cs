/*
 * Seven connection states of a service, valued 0 to 6. The later names are aliases sharing those
 * values, so Ready equals connected, and the two cannot both be case labels in one switch.
 */
namespace Quaretix.InShop.Designer.Modules
{
  public enum ServiceConnectionStateEnum
  {
    unknown,
    disconnected,
    connected,
    settings_missing,
    communication_error,
    dnslookup_failed,
    login_failed,

    // names the modules use for the states above
    Unknown = unknown, Unassigned = unknown, Waiting = unknown,
    NetworkProblem = disconnected, NoInternet = disconnected,
    Ready = connected, LoggedIn = connected,
    SettingMissing = settings_missing,
    Error = communication_error, ComunicationFailed = communication_error,
    UnknownAddress = dnslookup_failed, DnsLookupFailed = dnslookup_failed,
    LoginFailed = login_failed
  }
}
