using System.Collections.Generic;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  /// <summary>
  /// Třída slouží pro snadné zjištění, zda je úroveň (Level) pod vybranou úrovní (Level)
  /// </summary>
  public class SubLevelsTable : Dictionary<int, object>
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    public SubLevelsTable(Quaretix.InShop.BusinessLayer.LevelCollection Collection)
    {
      // A null collection gives an empty table instead of an error.
      if (Collection == null)
        return;

      foreach (Quaretix.InShop.BusinessLayer.Level L in Collection)
      {
        this.AddSubLevel(L);
      }
    }



    /// <summary>
    /// Vloží novou úroveň do tabulky
    /// </summary>
    /// <param name="L">Úroveň</param>
    protected bool AddSubLevel(Quaretix.InShop.BusinessLayer.Level L)
    {
      // The indexer overwrites duplicates rather than throwing as Add would.
      this[L.IDLevel] = null;
      return true;
    }


    /// <summary>
    /// Testuje, zda je úroveň obsažena v tabulce
    /// </summary>
    /// <param name="IDLevel">Id úrovně</param>
    public bool ContainSubLevel(int IDLevel)
    {
      return this.ContainsKey(IDLevel);
    }
  }

}
