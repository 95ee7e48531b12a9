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
    RUNNINGNOTCONNECTED
  }
}
