namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// State of a transfer. NotTransferredYet is the first member, so it is value 0 and the default
  /// of an unassigned field.
  /// </summary>
  public enum TransferStatus
  {
    NotTransferredYet,
    Stopped,
    Active,
    Error,
    Warning,
    OK,
    Waiting,
    TestingConnection,
    Cancelled,
    Aborted,
    Starting
  }
}
