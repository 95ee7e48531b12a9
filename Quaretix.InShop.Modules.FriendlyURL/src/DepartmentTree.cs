using System;
using System.Collections.Generic;

using Quaretix.Debug;
using Quaretix.InShop.Modules.BusinessConfig;
using Quaretix.InShop.Modules.Statistics;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  /// <summary>
  /// Kolekce jednotek.
  /// </summary>
  public class DepartmentTree
  {
    /// <summary>
    /// Only the first level of type 4 added is kept; later ones are ignored.
    /// </summary>
    protected int? _AllStoreID = null;
    protected List<DepartmentTreeValue> _Items = null;
    protected List<int> _DepartmentsIDs = null;

    public DepartmentTree()
    {
      _Items = new List<DepartmentTreeValue>();
      _DepartmentsIDs = new List<int>();
    }

    /// <summary>
    /// Přidá další jednotku. Jednotky MUSÍ být přidány v pořadí, kdy rodičovský element je již v kolekci uložen!
    /// </summary>
    public void Add(int IDLevel, int IDParentLevel, int LevelType, int IDLanguage, string Name, bool IsAutoName)
    {
      _Items.Add(new DepartmentTreeValue(IDLevel, IDParentLevel, LevelType, IDLanguage, Name, IsAutoName));
      // Type 4 is the root level covering everything; only its first occurrence is remembered.
      if (LevelType == 4) //typ 4 = VŠECHNY
        if (!_AllStoreID.HasValue)
          _AllStoreID = IDLevel;
      // Each department ID is listed once, even if several language rows for it are added.
      if (LevelType == 3) //typ 3 = ODDĚLENÍ
        if (!_DepartmentsIDs.Contains(IDLevel))
          _DepartmentsIDs.Add(IDLevel);
    }


    public void Clear()
    {
      _AllStoreID = null;
      _Items.Clear();
      _DepartmentsIDs.Clear();
    }

    /// <summary>
    /// Umožňuje přistoupit k jednotlivým prvkům seznamu zadáním jejich pořadí.
    /// </summary>
    public DepartmentTreeValue this[int Index]
    {
      get
      {
        return _Items[Index];
      }
    }

    /// <summary>
    /// Pokud je k dispozici, vratí úroveň, která je kořenem stromu. Jinak NULL.
    /// </summary>
    public int? GetAllStoreID()
    {
      return _AllStoreID;
    }

    /// <summary>
    /// Umožňuje procházet pouze oddělení (pro určení, ve kterých odděleních lze jméno dále rozlišovat).
    /// </summary>
    public int ListDepartmentsIDs(int Index)
    {
      return _DepartmentsIDs[Index];
    }

    /// <summary>
    /// Umožňuje zjistit, kolik je v seznamu uloženo oddělení.
    /// </summary>
    public int GetDepartmentsIDsCount()
    {
      return _DepartmentsIDs.Count;
    }

    /// <summary>
    /// Vratí TRUE, pokud je jednotka uložena v seznamu. Jinak FALSE.
    /// </summary>
    public bool ExistsDepartment(string Name)
    {
      // Name comparison is exact and case-sensitive; the first matching type 3 item wins
      // regardless of language.
      foreach (DepartmentTreeValue d in _Items)
      {
        if ((d.Name == Name) && (d.LevelType == 3))
        {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// Same as ExistsDepartment but for type 2 (cost centre) levels.
    /// </summary>
    public bool ExistsSubdivision(string Name)
    {
      foreach (DepartmentTreeValue d in _Items)
      {
        if ((d.Name == Name) && (d.LevelType == 2))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Najde IDLevel oddělení podle zadaného jména.
    /// </summary>
    public int? GetDepartmentIDByName(string Name)
    {
      // Returns the first match only; several departments sharing a name in different languages
      // give the earliest added.
      foreach (DepartmentTreeValue d in _Items)
      {
        if ((d.Name == Name) && (d.LevelType == 3))
        {
          return d.IDLevel;
        }
      }
      return null;
    }
    /// <summary>
    /// Najde IDLevel subdivision podle zadaného jména.
    /// </summary>
    public int? GetSubdivisionIDByName(string Name)
    {
      foreach (DepartmentTreeValue d in _Items)
      {
        if ((d.Name == Name) && (d.LevelType == 2))
        {
          return d.IDLevel;
        }
      }
      return null;
    }

  }
  /// <summary>
  /// Immutable row of the department tree; LevelType 2, 3 or 4 as noted on the field.
  /// </summary>
  public class DepartmentTreeValue
  {
    public readonly int IDLevel;
    public readonly int IDParentLevel;
    public readonly int LevelType;//typ organizační jednotky 2=úč. středisko, 3=oddělení, 4=všichni
    public readonly int IDLanguage;
    public readonly string Name;
    public readonly bool IsAutoName;
    public DepartmentTreeValue(int IDLevel, int IDParentLevel, int Type, int IDLanguage, string Name, bool IsAutoName)
    {
      this.IDLevel = IDLevel;
      this.IDParentLevel = IDParentLevel;
      this.LevelType = Type;
      this.IDLanguage = IDLanguage;
      this.Name = Name;
      this.IsAutoName = IsAutoName;
    }
  }

}
