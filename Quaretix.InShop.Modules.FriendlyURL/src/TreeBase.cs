/*
 * Base for tables keyed by name, parent ID and a prefer-custom-names flag, where each subclass
 * picks the string comparer for names through InitComparer. Equality and hashing both use that
 * comparer on the name, so keys that are equal under it fall into the same bucket.
 */
using System;

using Quaretix.Debug;//ZDebug
using Quaretix.InShop.Data;//SQLDataAdapters
using System.Data;//CommandType
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayerEx;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer.DataSettings;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  internal abstract class TreeBase<ValueType>
   : HashList<ItemsTreeKey, ValueType>
  {
    protected static readonly StringComparer _ComparerCaseInsensitive = StringComparer.OrdinalIgnoreCase;//porovnávač strings - prohledávací case insensitive
    protected static readonly StringComparer _ComparerCaseSensitive = StringComparer.Ordinal;//porovnávač strings - prohledávací case sensitive
    protected StringComparer _Comparer;//porovnávač stringu

    protected abstract void InitComparer();

    /// <summary>
    /// InitComparer runs from the base constructor before any subclass constructor body, so an
    /// override may use only static or already set state. _Comparer stays null until it runs.
    /// </summary>
    public TreeBase()
    {
      InitComparer();
    }

    public override ItemsTreeKey GetKey(ItemsTreeKey Key)
    {
      return Key;
    }
    public override bool Equals(ItemsTreeKey x, ItemsTreeKey y)
    {
      return KeyNamesEquals(x.Name, y.Name) && (x.ParentID == y.ParentID) && (x.PreferCustomNames == y.PreferCustomNames);     
    }
    public override int GetHashCode(ItemsTreeKey x)
    {
      // For example, ParentID 3 gives 3 | (3 << 24) = 50331651, which is added to the name hash
      // and the flag hash.
      return _Comparer.GetHashCode(x.Name) + (x.ParentID | (x.ParentID << 24)) + x.PreferCustomNames.GetHashCode();
    }

    /// <summary>
    /// Porovná KeyNamy podle nastaveného porovnávače
    /// </summary>
    protected bool KeyNamesEquals(string KeyName1, string KeyName2)
    {
      return _Comparer.Compare(KeyName1, KeyName2) == 0;
    }

    /// <summary>
    /// Porovná 2 stringy včetně velikosti písmen
    /// </summary>
    protected bool LetterCaseIsEqual(string S1, string S2)
    {
      return (_ComparerCaseSensitive.Compare(S1, S2) == 0);
    }

  }

}
