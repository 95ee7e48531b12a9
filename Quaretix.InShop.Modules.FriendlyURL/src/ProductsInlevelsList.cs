using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  /// <summary>
  /// Používá se v metodě CreateContinuityTablesForLanguage. Uchovávám zde polohy produktů v úrovních abych to pak mohl dát do ContinutityTableIDs.
  /// </summary>
  class ProductsInlevelsList
  {
    /// <summary>
    /// Načte záznam o daném produktu.
    /// </summary>
    public InLevelsList GetProductInlevels(int ProductID)
    {
      // Returns null for unknown products, not an empty list.
      InLevelsList Out;
      if (Items.TryGetValue(ProductID, out Out))
        return Out;
      else
        return null;
    }

    /// <summary>
    /// Pokud existuje, tak přidá hodnotu do seznamu. Pokud neexistuje, tak ho vytvoří.
    /// </summary>
    public void AddProductInlevel(int ProductID, int LevelID, bool IsNormalLevel)
    {
      InLevelsList Value;
      // Duplicate levels are skipped; ContainsNormalLevel only ever changes from false to true.
      if (Items.TryGetValue(ProductID, out Value))
      {
        if (!Value.Contains(LevelID))
          Value.Add(LevelID);
        if (IsNormalLevel)
          Value.ContainsNormalLevel = true;
      }
      else
      {
        // The initial capacity is 2.
        Value = new InLevelsList(2);
        Value.Add(LevelID);
        if (IsNormalLevel)
          Value.ContainsNormalLevel = true;
        Items[ProductID] = Value;
      }
    }


    /// <summary>
    /// ID produktu -> položky
    /// </summary>
    Dictionary<int, InLevelsList> Items = new Dictionary<int, InLevelsList>();

  }
}
