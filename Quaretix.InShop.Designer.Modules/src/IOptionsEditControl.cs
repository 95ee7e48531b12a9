/*
 * A control that edits string options keyed by string and raises an event on change.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Modules
{
  public interface IOptionsEditControl
  {
    Dictionary<String, String> Options { get; set; }

    event EventHandler OnDataChanged;
  }
}
