/*
 * Runs an exchange job by choosing a concrete exchange task from the connector name stored in the
 * task data and handing the run to it. Init keeps the infrastructure. Each Run creates a fresh
 * inner task, initializes it with that infrastructure, forwards its progress events as its own,
 * runs it, and then copies its message, exception and phase into this object. Init must therefore
 * be called before Run.
 */
using System;
using Quaretix.InShop.Modules.Scheduler;
using ManagerSchedulerTasks;
using System.ComponentModel;
using Quaretix.InShop.Modules;
using Quaretix.Security.Authorization.BusinessLayer;
using Quaretix.Security.Authorization.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
  public class ESExchangeTask : Quaretix.InShop.Modules.Scheduler.ITask
  {
    private Exception _lastError;
    private string _lastMessage;
    private string _lastPhase;
    private TaskInfrastructure _infrastructure;

    public string Message
    {
      get { return _lastMessage; }
    }
    public string LastPhase
    {
      set { _lastPhase = value; }
      get { return _lastPhase; }
    }

    public Exception LastException
    {
      get { return _lastError; }
    }
    public String ResultContext
    {
      get; set;
    }



    /// <summary>
    /// Provide instance initialization
    /// </summary>
    public bool Init(TaskInfrastructure infrastructure)
    {
      _infrastructure = infrastructure;
      return true;
    }

    /// <summary>
    /// Run task
    /// </summary>
    /// <param name="taskName">Identifier of task</param>
    /// <param name="task">Data for task</param>
    public TaskRunResultEnum Run(string taskName, TaskBase task)
    {
      return Run(taskName, task, 0, null);
    }
    /// <summary>
    /// The name is upper-cased before the switch, so the match ignores case: "money" and "Money"
    /// both pick MoneyExchangeTask. RunID and scheduledTask are not passed on, because the inner
    /// task gets only the two-argument Run.
    /// </summary>
    public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
    {
      ESTaskData taskData = new ESTaskData(task);
      TaskRunResultEnum ret = TaskRunResultEnum.FAILED;

      switch (taskData.ESName.ToUpper())
      {
        case "MONEY":
          {
            MoneyExchangeTask imp = new MoneyExchangeTask();
            imp.Init(_infrastructure);
            imp.OnProgress += new EventHandler<ProgressChangedEventArgs>(task_OnProgress);
            ret = imp.Run(taskName, task);
            // These are copied after Run returns so that Message, LastException and LastPhase
            // still describe this run once the inner instance is discarded.
            _lastMessage = imp.Message;
            _lastError = imp.LastException;
            _lastPhase = imp.LastPhase;
          } break;
        case "MONEYS5":
          {
            MoneyS5ExchangeTask imp = new MoneyS5ExchangeTask();
            imp.Init(_infrastructure);
            imp.OnProgress += new EventHandler<ProgressChangedEventArgs>(task_OnProgress);
            ret = imp.Run(taskName, task);
            _lastMessage = imp.Message;
            _lastError = imp.LastException;
            _lastPhase = imp.LastPhase;
          } break;
        default:
          // Only the message is set here; LastException and LastPhase keep whatever an earlier run
          // left.
          _lastMessage = "Unsupported ES " + taskData.ESName;
          ret = TaskRunResultEnum.FAILED;
          break;
      }
      return ret;
    }
    public event EventHandler<ProgressChangedEventArgs> OnProgress;

    public void Stop()
    {
    }
    /// <summary>
    /// Re-raises the inner task's progress with this object as sender, so subscribers see the
    /// dispatcher rather than the inner task.
    /// </summary>
    private void task_OnProgress(object sender, ProgressChangedEventArgs e)
    {
      if (OnProgress != null)
        OnProgress(this, e);      
    }
  }
}
