/*
 * Wraps a scheduled task, its aggregated run results and the period they cover into an item whose
 * values are read by property path, and provides a collection of such items.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.Modules.Scheduler;
using System.Reflection;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
  /// <summary>
  /// Agregované informace o výsledcích běhů úkolu
  /// Objekt InShop
  /// </summary>
  class TaskAggregatedResults: Quaretix.InShop.BusinessLayer.IInShopItem
  {
    public TaskAggregatedResults(ScheduledTask task, AggregatedTaskRunResults results, TimeInterval period)
    {
      Task = task;
      Results = results;
      Period = period;
    }

    public ScheduledTask Task { get; private set; }
    public AggregatedTaskRunResults Results { get; private set; }
    public TimeInterval Period { get; private set; }

    #region IInShopItem Members
    /// <summary>
    /// Walks a dotted path by reflection over public instance properties, ignoring case and
    /// trimming each segment, e.g. "Task.Name" reads Task from this item and then Name from that
    /// task. A null value on the way stops the walk and returns null; a null path returns null.
    /// </summary>
    public object GetValue(string Name)
    {
      object result = null;
      if (Name == null)
        return null;

      string[] steps = Name.Split('.');
      object obj = this;
      for (int i = 0; i < steps.Length; i++)
      {
        string key = steps[i].Trim();
        PropertyInfo pi = obj.GetType().GetProperty(key, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
        if (pi != null)
        {
          result = pi.GetValue(obj, null);
          if (result == null)
          {
            break; //Konec
          }
          obj = result; //Pokracuji dál
        }
        else
          result = null;
        
      }

      return result;    
    }
    #endregion
  }

  /// <summary>
  /// Collection of TaskAggregatedResults
  /// </summary>
  class AggregatedTaskRunResultsCollection : Quaretix.InShop.Modules.InShopCollection
  {
    public AggregatedTaskRunResultsCollection()
      : base()
    { }

    public AggregatedTaskRunResultsCollection(TaskAggregatedResults[] items)
      : base(items)
    {
    }

    public override int Count
    {
      get { return base.List.Count; }
    }

    public override object this[int index]
    {
      get
      {
        // The as cast returns null for any stored item that isn't a TaskAggregatedResults.
        return List[index] as TaskAggregatedResults;
      }
    }
  }
}
