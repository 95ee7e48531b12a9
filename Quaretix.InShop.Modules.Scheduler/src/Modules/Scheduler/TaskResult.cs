using System;
namespace Quaretix.InShop.Modules.Scheduler
{
    /// <summary>
    /// Vysledek z behu tasku
    /// </summary>
    public class TaskResult
    {
        private TaskRunResultEnum _result;
        private DateTime _lastDone;
        private DateTime _lastErrorTime;
        private string _lastErrorMessage;
        private int _errorCounter;

        /// <summary>
        /// Konstruktor pro dedeni
        /// </summary>
        public TaskResult()
        {
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="scheduledTask">Scheduled task pro ktery se vytvarim</param>
        public TaskResult(ScheduledTask scheduledTask)
        {
            // With no run, both times are set to the database null date and the result is NOT_SET.
            if (scheduledTask.LastRun == null)
            {
                _result = TaskRunResultEnum.NOT_SET;
                _lastDone = DatabaseLayer.DBEngine.DATETIME_NULL_VALUE;
                _lastErrorMessage = string.Empty;
                _errorCounter = 0;
                _lastErrorTime = DatabaseLayer.DBEngine.DATETIME_NULL_VALUE;
            }
            else
            {
                _result = scheduledTask.LastRun.TaskResult;
                _lastDone = scheduledTask.LastRun.Finish;
                _lastErrorMessage = scheduledTask.LastRun.LastErrorDesc;
                _errorCounter = scheduledTask.LastRun.LastErrorCounter;
                // The error time is not kept per run, so it is always MinValue here.
                _lastErrorTime = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Vysledek behu tasku 
        /// </summary>
        public TaskRunResultEnum Result { get { return _result; } }

        /// <summary>
        /// Kdy naposledy task probehl 
        /// </summary>
        public DateTime LastDone { get { return _lastDone; } }

    }
}
