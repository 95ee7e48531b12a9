/*
 * Keeps a private string-keyed dictionary; Add throws ArgumentNullException when the value is
 * null.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  internal sealed class FriendlyNamesHashtable
  {
    private Dictionary<string, object> _Items = new Dictionary<string, object>();

    public void Add(string Key, FriendlyBaseObject Value)
    {
      if (Value == null)
        throw new ArgumentNullException("Value");
    }
  }
}
