/*
 * Makes the tree table compare item names without regard to letter case, and lets callers also
 * learn whether two matching keys differ only in case.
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
using Quaretix.InShop.Modules.BusinessConfig;
using Quaretix.InShop.Modules.Statistics;



namespace Quaretix.InShop.Modules.FriendlyURL
{
  internal class CaseInsensitiveTreeBase<ValueType> : TreeBase<ValueType>
  {
    public bool KeysAreEqual(string Name1, int ParentID1, bool PreferCustomNames1,
      string Name2, int ParentID2, bool PreferCustomNames2, out bool LetterCaseMatches)
    {
      ItemsTreeKey Key1 = new ItemsTreeKey(Name1, ParentID1, PreferCustomNames1);
      ItemsTreeKey Key2 = new ItemsTreeKey(Name2, ParentID2, PreferCustomNames2);
      return KeysAreEqual(Key1, Key2, out LetterCaseMatches);
    }
    /// <summary>
    /// The result uses the case-insensitive comparer set in InitComparer, while the out flag uses
    /// ordinal comparison. For example, "Shoes" and "shoes" under the same parent and flag give
    /// true, with LetterCaseMatches false.
    /// </summary>
    public bool KeysAreEqual(ItemsTreeKey Key1, ItemsTreeKey Key2, out bool LetterCaseMatches)
    {
      LetterCaseMatches = LetterCaseIsEqual(Key1.Name, Key2.Name);
      return base.Equals(Key1, Key2);
    }
    protected override void InitComparer()
    {
      _Comparer = _ComparerCaseInsensitive;
    }

  }

}
