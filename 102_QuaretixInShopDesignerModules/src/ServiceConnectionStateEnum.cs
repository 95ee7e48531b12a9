namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// State of the connection to the service. unknown is value 0 and therefore the default.
  /// </summary>
  public enum ServiceConnectionStateEnum
  {
    unknown,
    disconnected,
    connected,
    settings_missing,
    communication_error,
    dnslookup_failed,
    login_failed
  }
}
