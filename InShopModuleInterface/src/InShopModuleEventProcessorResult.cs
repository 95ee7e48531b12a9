using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Cache;
using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.Misc.Logging;

//** Pomocna trida pro vraceni chyb pri volani udalosti a jejich zpracovani

namespace Quaretix.InShop.Modules
  {
  /// <summary>
  /// Result from Single Processing of Event Suspended into _ActionXXXSuspended
  /// </summary>
  public class InShopModuleEventProcessorResult : InShopModuleActionProcessorResult
    {
    /// <summary>
    /// Tells the caller what to do after this event: go on, skip the main action, skip the
    /// remaining events, or both.
    /// </summary>
    public enum EnumContinue
      {
      Continue,
      StopAction,
      StopOtherEvents,
      StopActionAndOtherEvents,
      // names of the shop manager (029): Reject stops the action, Abort the action and the other events
      Reject = StopAction,
      Abort = StopActionAndOtherEvents,
      // name of the autogrouping module (047): continue with the action and all other events
      all = Continue
      }
    private string _ModuleFullName;
    private bool _ActionFailed;
    /// <summary>
    /// Off by default, so the event's own templates are used only when the event asks for them.
    /// </summary>
    private bool _UseEventTemplates = false;

    /// <summary>
    /// Default is Continue, so an event that never sets this does not stop anything.
    /// </summary>
    private EnumContinue _Continue = EnumContinue.Continue;

    public InShopModuleEventProcessorResult(string ModuleFullName)
      {
      _ModuleFullName = ModuleFullName;
      }

    public string ModuleFullName
      {
      get { return _ModuleFullName; }
      }

    public bool UseEventTemplates
      {
      get { return _UseEventTemplates; }
      set { _UseEventTemplates = value; }
      }

    public bool ActionFailed
      {
      get { return _ActionFailed; }
      set { _ActionFailed = value; }
      }

    public EnumContinue Continue
      {
      get { return _Continue; }
      set { _Continue = value; }
      }

    }
  }
