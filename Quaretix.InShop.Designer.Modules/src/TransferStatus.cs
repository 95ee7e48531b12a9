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
    Starting,

    // states the exchange reports; each a value of its own, as the callers switch over them
    None, NotStarted, Initialization, InProgress, NoChanges, Completed, CompletedWithWarnings, Finished,
    FinishedWithErrors, FinishedWithWarnings, ExportWithErrorsOnCenter, Failed, Interrupted, UserCancel, Unknown,
    none, running, expectationStarting, willRestart, cancelled, finishedWithError, finishedWithWarnings,
    communicationInterruptedByUser, serverMaintenanceInterruptedByUser, tsSucceeded, tsFinishedWithErrors,
    tsCanceledByUser
  }
}
