/*
 * Wraps either an action rule with its parameter mapping or a script rule, tagged by TypeRule so
 * callers know which getter holds data. Each constructor fixes the kind and sets the other fields
 * to null, and nothing changes them afterwards.
 */
using System;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  public class URLData_ActionOrScriptRule
  {
    public enum TypeDataRule
    {
      Action,
      Script
    }
    private TypeDataRule _typeDataRule;
    private URLActionDataRule.ActionDataRule _actionRule;
    private System.Collections.Hashtable _htParamExMapping;
    private URLActionScriptRule.ScriptDataRule _scriptRule;

    /// <summary>
    /// Action variant: ScriptRule reads null from then on, and the given Hashtable reference is
    /// kept as passed.
    /// </summary>
    public URLData_ActionOrScriptRule(URLActionDataRule.ActionDataRule ActionRule, 
      System.Collections.Hashtable ParamExMapping)
    {
      this._typeDataRule = TypeDataRule.Action;
      this._actionRule = ActionRule;
      this._htParamExMapping = ParamExMapping;
      this._scriptRule = null;
    }

    /// <summary>
    /// Script variant: ActionRule and ParamExMapping read null, so check TypeRule before using
    /// them.
    /// </summary>
    public URLData_ActionOrScriptRule(URLActionScriptRule.ScriptDataRule ScriptRule)
    {
      this._typeDataRule = TypeDataRule.Script;
      this._actionRule = null;
      this._htParamExMapping = null;
      this._scriptRule = ScriptRule;
    }

    public TypeDataRule TypeRule
    {
      get
      {
        return this._typeDataRule;
      }
    }

    public URLActionDataRule.ActionDataRule ActionRule
    {
      get
      {
        return this._actionRule;
      }
    }

    public System.Collections.Hashtable ParamExMapping
    {
      get
      {
        return this._htParamExMapping;
      }
    }

    public URLActionScriptRule.ScriptDataRule ScriptRule
    {
      get
      {
        return this._scriptRule;
      }
    }

  }
}
