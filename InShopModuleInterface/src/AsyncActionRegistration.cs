/*
 * Tracks one background action for status reporting and cancellation. The constructor marks it in
 * progress, and StartTime is taken when the object is created. The action code reports its
 * progress through StartPhase, StartSubPhase and Progress. It also sets InProgress, Result,
 * Waiting and FinishTime itself. An abort counts as requested once RequestAbort has been called or
 * once Elapsed exceeds Timeout. Status and StatusDescription are worked out on every read from
 * InProgress, Waiting, Result and that abort state.
 */
using System;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
  public class AsyncActionRegistration : IAbortableAction
  {
    public DateTime StartTime { get; set; } = DateTime.Now;
    public DateTime? FinishTime { get; set; } = null;

    public string ActionName { get; private set; }
    public string Source { get; private set; }

    public bool InProgress { get; set; }
    public bool Result { get; set; } // setting property if Async action will be finished before the end of pagerender
    public int Attempt {get;set;} = 0;
    public string Error { get; set; }
    public string Details { get; set; }
    public string LastStartedPhase { get; set; }
    public string LastSubPhase { get; set; }
    public int CurrentIndex { get; set; }
    public int TotalCount { get; set; }
    public TimeSpan Elapsed { get => getElapsed(); }
    
    public TimeSpan? Timeout { get; set; } = null;
    public IAsyncAction Action { get; private set; }
    public bool Waiting = false;

    private LockBool _abortRequest = new LockBool(false); // AbortRequest is OR with Timeout 

    public string StatusDescription { get => getStatusDescription(); }
    public string Status { get => getStatus(); }

    public bool IsAbortRequested()
    {
      // Example: with a Timeout of 30 s and a start 40 s ago, and FinishTime unset, this returns
      // true even if RequestAbort was never called. A null Timeout leaves only the explicit flag.
      return _abortRequest.Bool || (Timeout.HasValue && (Elapsed > Timeout.Value));
    }
    public void RequestAbort()
    {
      _abortRequest.Change(true);
    }
    

    public void StartPhase(string phase)
    {
      LastStartedPhase = phase;
      // Clearing the sub-phase keeps a new phase from showing the previous phase's sub-phase. The
      // counters are left for StartSubPhase to reset.
      LastSubPhase = string.Empty;
    }
    public void StartSubPhase(string subPhase)
    {
      LastSubPhase = subPhase;
      CurrentIndex = 0;
      TotalCount = 0;
    }
    public void Progress(int current, int total)
    {
      CurrentIndex = current;
      TotalCount = total;
    }

    public AsyncActionRegistration(string actionName, string source, IAsyncAction action)
    {
      ActionName = actionName;
      Source = source;
      InProgress = true;
      Action = action;
    }

    private TimeSpan getElapsed()
    {
      // Once FinishTime is set, the duration is fixed, so the timeout test stops moving after the
      // action has finished.
      if (FinishTime.HasValue)
        return FinishTime.Value - StartTime;
      else
        return DateTime.Now - StartTime;
    }
    private string getStatusDescription()
    {
      string res = string.Empty;

      if (InProgress)
      {
        if (Waiting)
        {          
            res = "waiting";
        }
        else
          res = "running";

        if (IsAbortRequested())
        {
          res += " cancelling";
        }
      }
      else
      {
        if (Waiting)
        {            
            res = "wait";
        }
        else
          res = "run";

        // Example: finished, not waiting, Result true and no abort gives "run finished". With
        // Waiting set, it reads "wait finished" whatever Result is.
        if (IsAbortRequested())
        {
          res += " cancelled";
        }
        else
          if (Result || Waiting) // break action
            res += " finished";
          else
            res += " failed";
      }
      return res;
    }
    private string getStatus()
    {
      string res = string.Empty;

      if (InProgress)
      {
        if (Waiting)
        {
          res = "waiting";
        }
        else
          res = "running";

        if (IsAbortRequested())
        {
          res = "cancelling";
        }
      }
      else
      {
        if (Waiting)
        {
          res = "wait";
          if (!InProgress) res = "finished";

        }
        else
          res = "run";

        // In the finished branch, the returned value is one of "cancelled", "SUCCESS" or "FAILED",
        // because these assignments replace whatever the Waiting test set.
        if (IsAbortRequested())
        {
          res = "cancelled";
        }
        else
          if (Result) // break action
            res = "SUCCESS";
          else
            res = "FAILED";
      }
      return res;
    }
  }
}
