/*
 * Extends the single-event result with a list that gathers the results of several events, so one
 * object can report a combined outcome alongside each event's own result. The list starts empty,
 * and the setter replaces it wholesale, null included.
 */
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Cache;
using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.Modules
  {
  /// <summary>
  /// Result from Total Processing of Event Suspended into _ActionXXXSuspended
  /// </summary>
  public class InShopModuleTotalEventProcessorResult : InShopModuleEventProcessorResult
    {
    private List<InShopModuleEventProcessorResult> _EventsResult = new List<InShopModuleEventProcessorResult>();

    public List<InShopModuleEventProcessorResult> EventsResults
      {
      get { return _EventsResult; }
      set { _EventsResult = value; }
      }
    public InShopModuleTotalEventProcessorResult(string ModuleFullName) : base(ModuleFullName)
      {
      }
    }
  }
