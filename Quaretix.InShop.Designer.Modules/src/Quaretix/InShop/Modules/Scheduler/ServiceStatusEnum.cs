namespace Quaretix.InShop.Modules.Scheduler
{
  /// <summary>
  /// State of the task service. UNKNOWN is value 0 and the default. RUNNINGNOTCONNECTED is kept
  /// apart from RUNNING, so the two states can be told apart.
  /// </summary>
  public enum ServiceStatusEnum
  {
    UNKNOWN,
    NOTFOUND,
    STOPPED,
    RUNNING,
    RUNNINGNOTCONNECTED,
    Paused,
    Error,
    SERVICE_STOP_PENDING,

    // names the task controller and the scheduler modules use for the states above
    NotInicialized = UNKNOWN,
    NotExists = NOTFOUND, NotFoundOrAccessDenied = NOTFOUND,
    NotRunning = STOPPED, Stopped = STOPPED, SERVICE_STOPPED = STOPPED,
    OK = RUNNING, Running = RUNNING,
    Unexpected = Error
  }
}
