namespace Quaretix.InShop.Modules.FriendlyURL
{
  /// <summary>
  /// Per-level cache entry; the nullable and state fields start unknown and are filled lazily by
  /// the lookup methods of LevelsParentsInfoCollection.
  /// </summary>
  public class LevelParentsInfo
  {
    /// <summary>
    /// Informace o typu úrovně: 1=specifikace, 2=úč. středisko, 3=oddělení, 4=všichni.
    /// </summary>
    public byte LevelType;
    /// <summary>
    /// Informace o ID rodičovské úrovně.
    /// </summary>
    public int ParentID;
    /// <summary>
    /// PŘIDÁNO PRO METODU GetLevelsDepartment. Pouze se cachuje.
    /// </summary>
    public int? DepartmentID = null;
    /// <summary>
    /// PŘIDÁNO PRO METODU GetLevelsSubdivision. Pouze se cachuje.
    /// </summary>
    public int? SubdivisionID = null;
    /// <summary>
    /// PŘIDÁNO KVŮLI IsLevelNonpreferred. Pouze se cachuje.
    /// </summary>
    public NonpreferredLevelState NonpreferredState = NonpreferredLevelState.Unknown;
    /// <summary>
    /// PŘIDÁNO KVŮLI IsLevelPreferred. Pouze se cachuje.
    /// </summary>
    public PreferredLevelState PreferredState = PreferredLevelState.Unknown;
    public LevelParentsInfo(byte LevelType, int ParentID, int? DepartmentID, int? SubdivisionID)
    {
      this.LevelType = LevelType;
      this.ParentID = ParentID;
      this.DepartmentID = DepartmentID;
      this.SubdivisionID = SubdivisionID;
    }
  }
  /// <summary>
  /// Level ID to parent info. Lookups walk up ParentID recursively and cache the result on each
  /// visited entry, so later calls are constant time.
  /// </summary>
  public class LevelsParentsInfoCollection : HashList<int, LevelParentsInfo>
  {
    /// <summary>
    /// ID uvnitř LevelsParentsInfoCollection pro úroveň VŠECHNY. Uloženo pro větší rychlost.
    /// </summary>
    private int? AllLevelsID = null;

    public override void Add(int Key, LevelParentsInfo Value)
    {
      // A later type 4 entry overwrites an earlier one, unlike DepartmentTree which keeps the
      // first.
      if (Value.LevelType == 4) //typ 4 = VŠECHNY
        AllLevelsID = Key;
      base.Add(Key, Value);
    }

    public string GetDebugLevelPath(int LevelID)
    {
      //pro ladění - vratí posloupnost jednotek ve formátu: LevelID v pořadí od Všechny=Kořen až po list stromu - nejspecifičtější element
      if (LevelID == -1000) //rodič produktů
        return LevelID.ToString();

      LevelParentsInfo ParentInfo;
      if (this.TryGetValue(LevelID, out ParentInfo))
        return GetDebugLevelPath(ParentInfo.ParentID) + ";" + LevelID.ToString();
      else
        return LevelID.ToString();
    }

    /// <summary>
    /// Vrátí TRUE, pokud je produktová jednotka označena jako nepreferovaná úroveň. Polymorfní verze, kdy
    /// je pro opakované použití ponechán seznam jednotek.
    /// </summary>
    private bool IsLevelNonpreferredSimple(int LevelID, int[] NonpreferredIDs)
    {
      foreach (int NonID in NonpreferredIDs)
      {
        if (LevelID == NonID)
          return true;
      }

      return false;
    }

    /// <summary>
    /// Vrátí TRUE, pokud je produktová jednotka označena jako nepreferovaná úroveň. Polymorfní verze, kdy
    /// je pro opakované použití ponechán seznam jednotek (pro rychlost).
    /// </summary>
    public bool IsLevelNonpreferred(int LevelID, int[] NonpreferredIDs)
    {
      LevelParentsInfo ParentInfo;
      if (this.TryGetValue(LevelID, out ParentInfo))
      {
        // A level is nonpreferred if it or any ancestor is in the list. The result is cached per
        // level, so calling again with a different list returns the first answer.
        switch (ParentInfo.NonpreferredState)
        {
          case NonpreferredLevelState.Unknown:
            // The ancestor check runs first and fills the cache for the whole parent chain.
            if ((IsLevelNonpreferred(ParentInfo.ParentID, NonpreferredIDs))
                || (IsLevelNonpreferredSimple(LevelID, NonpreferredIDs)))
            {
              ParentInfo.NonpreferredState = NonpreferredLevelState.Nonpreferred;
              return true;
            }
            else
            {
              ParentInfo.NonpreferredState = NonpreferredLevelState.Neutral;
              return false;
            }
          case NonpreferredLevelState.Nonpreferred:
            return true;
          case NonpreferredLevelState.Neutral:
            return false;
          default:
            return IsLevelNonpreferredSimple(LevelID, NonpreferredIDs);
        }
      }
      else
      {
        //jednotky bez záznamu v cachi (nemají rodiče) se jen porovnají se seznamem
        return IsLevelNonpreferredSimple(LevelID, NonpreferredIDs);
      }
    }

    /// <summary>
    /// Vrátí TRUE, pokud je produktová jednotka označena jako preferovaná úroveň. Polymorfní verze, kdy
    /// je pro opakované použití ponechán seznam jednotek.
    /// </summary>
    private bool IsLevelPreferredSimple(int LevelID, int[] PreferredIDs)
    {
      foreach (int PreID in PreferredIDs)
      {
        if (LevelID == PreID)
          return true;
      }

      return false;
    }

    /// <summary>
    /// Vrátí TRUE, pokud je produktová jednotka označena jako zvýhodněná úroveň. Polymorfní verze, kdy
    /// je pro opakované použití ponechán seznam jednotek (pro rychlost).
    /// </summary>
    public bool IsLevelPreferred(int LevelID, int[] PreferredIDs)
    {
      LevelParentsInfo ParentInfo;
      if (this.TryGetValue(LevelID, out ParentInfo))
      {
        // Mirrors IsLevelNonpreferred: inherited from ancestors and cached on first call,
        // independent of later lists.
        switch (ParentInfo.PreferredState)
        {
          case PreferredLevelState.Unknown:
            if ((IsLevelPreferred(ParentInfo.ParentID, PreferredIDs))
                || (IsLevelPreferredSimple(LevelID, PreferredIDs)))
            {
              ParentInfo.PreferredState = PreferredLevelState.Preferred;
              return true;
            }
            else
            {
              ParentInfo.PreferredState = PreferredLevelState.Neutral;
              return false;
            }
          case PreferredLevelState.Preferred:
            return true;
          case PreferredLevelState.Neutral:
            return false;
          default:
            return IsLevelPreferredSimple(LevelID, PreferredIDs);
        }
      }
      else
      {
        //jednotky bez záznamu v cachi (nemají rodiče) se jen porovnají se seznamem
        return IsLevelPreferredSimple(LevelID, PreferredIDs);
      }
    }

    /// <summary>
    /// Najde ID jednotky typu Oddělení pro LevelID. Pokud je LevelID zároveň úrovní oddělení, vrátí LevelID.
    /// Pokud není v cachi obsaženo, vrátí UNKNOWN_PARENT_ID. jinak vrátí kladné celé číslo.
    /// </summary>
    public int GetLevelsDepartment(int LevelID)
    {
      LevelParentsInfo ParentInfo;
      if (this.TryGetValue(LevelID, out ParentInfo))
      {
        // Cached after the first call; a change to the tree requires a fresh collection.
        if (!ParentInfo.DepartmentID.HasValue)
        {
          switch (ParentInfo.LevelType)
          {
            case 3: //typ 3 = Oddělení
              ParentInfo.DepartmentID = LevelID;
              break;
            default:
              // If the chain reaches a missing ID, UNKNOWN_PARENT_ID is cached and returned.
              ParentInfo.DepartmentID = GetLevelsDepartment(ParentInfo.ParentID);
              if (!ParentInfo.DepartmentID.HasValue)
                ParentInfo.DepartmentID = Constants.UNKNOWN_PARENT_ID;
              break;
          }
        }
        return ParentInfo.DepartmentID.Value;
      }
      else
        return Constants.UNKNOWN_PARENT_ID;
    }

    /// <summary>
    /// Najde ID jednotky typu Úč. středisko (Subdivision) pro LevelID. Pokud je LevelID zároveň úrovní střediska, vrátí LevelID. 
    /// Pokud není v cachi obsaženo, vrátí UNKNOWN_PARENT_ID.
    /// </summary>
    public int GetLevelsSubdivision(int LevelID)
    {
      LevelParentsInfo ParentInfo;
      if (this.TryGetValue(LevelID, out ParentInfo))
      {
        // Same walk as GetLevelsDepartment but stopping at type 2.
        if (!ParentInfo.SubdivisionID.HasValue)
        {
          switch (ParentInfo.LevelType)
          {
            case 2: //typ 2 = Úč. středisko
              ParentInfo.SubdivisionID = LevelID;
              break;
            default:
              ParentInfo.SubdivisionID = GetLevelsSubdivision(ParentInfo.ParentID);
              if (!ParentInfo.SubdivisionID.HasValue)
                ParentInfo.SubdivisionID = Constants.UNKNOWN_PARENT_ID;
              break;
          }
        }
        return ParentInfo.SubdivisionID.Value;
      }
      else
        return Constants.UNKNOWN_PARENT_ID;
    }

    /// <summary>
    /// Najde ID úrovně jednotky typu Všechny. Pokud není k dispozici, vrátí NULL.
    /// </summary>
    public int? GetAllLevelsID()
    {
      return AllLevelsID;
    }

    /// <summary>
    /// Vratí jen ID úrovně, pro kterou se mají vyhledávat produkty - ve vyhledávacím modulu se nevyhledává podle produktů, 
    /// ale podle úrovní!
    /// </summary>
    public int GetLevelsParentIDBySettings(int LevelID, FriendlyURLSettings Settings)
    {
      LevelParentsInfo ParentInfo;
      if (this.TryGetValue(LevelID, out ParentInfo))
      {
        switch (ParentInfo.LevelType)
        {
          case 4://úroveň "Všechny"
          case 3://úroveň oddělení
            return Constants.DEPARTMENTS_PARENT_ID;
          case 2://úroveň účetního střediska
            if (Settings.DepartmentInURL)
              return GetLevelsDepartment(LevelID);
            else
              return Constants.DEPARTMENTS_PARENT_ID;
          case 1://úroveň specifikace
            switch (Settings.LevelsStructure)
            {
              case LevelsStructureType.LastLevelOnly:
              case LevelsStructureType.FullStructure:
                // A specification directly under a cost centre is placed by subdivision/department
                // settings; deeper specifications hang under their direct parent.
                if (IsSubdivision(ParentInfo.ParentID))
                {
                  if (Settings.SubdivisionInURL)
                    return GetLevelsSubdivision(LevelID);
                  else
                  {
                    if (Settings.DepartmentInURL)
                      return GetLevelsDepartment(LevelID);
                    else
                      return Constants.DEPARTMENTS_PARENT_ID;
                  }
                }
                else
                  return ParentInfo.ParentID;
              case LevelsStructureType.DoNotUse:
              case LevelsStructureType.LevelsStructuredProductsFlat:
                if (Settings.SubdivisionInURL)
                  return GetLevelsSubdivision(LevelID);
                else
                {
                  if (Settings.DepartmentInURL)
                    return GetLevelsDepartment(LevelID);
                  else
                    return Constants.DEPARTMENTS_PARENT_ID;
                }
              default:
                return Constants.DEPARTMENTS_PARENT_ID;
            }
          default:
            return Constants.DEPARTMENTS_PARENT_ID;
        }
      }
      else
        return Constants.DEPARTMENTS_PARENT_ID;
    }

    /// <summary>
    /// Vratí jen ID úrovně, pro kterou se mají vyhledávat produkty - ve vyhledávacím modulu se nevyhledává podle produktů, 
    /// ale podle úrovní!
    /// </summary>
    public int GetProductsParentIDBySettings(int InLevel, FriendlyURLSettings Settings)
    {
      switch (Settings.LevelsStructure)
      {
        case LevelsStructureType.DoNotUse: //NEPOUŽÍVAT
        case LevelsStructureType.LevelsStructuredProductsFlat:
          #region Žádná úroveň neobsahuje produkty mimo "Všechny". Ovšem, pokud je nastavení DepartmentInUrl a SubdivisionInUrl a zároveň LevelsStructureType.LevelsStructuredProductsFlat, tak obsahuje.
          //Produkty se přidávají k oddělení (pouze pokud je nastaveno v Settings)
          if ((Settings.LevelsStructure == LevelsStructureType.LevelsStructuredProductsFlat) && (!Settings.ProductsFlatOptionUseDepartmentAndSubdivision))
            return Constants.DEPARTMENTS_PARENT_ID;
          LevelParentsInfo ParentInfo;
          if (this.TryGetValue(InLevel, out ParentInfo))
          {
            // Subdivision is not used for department or root levels, since they lie above any
            // subdivision.
            if (Settings.SubdivisionInURL && ParentInfo.LevelType != 4 && ParentInfo.LevelType != 3) //typ 4 = Všechny, typ 3 = Oddělení
              return GetLevelsSubdivision(InLevel);
            else
              if (Settings.DepartmentInURL && ParentInfo.LevelType != 4) //typ 4 = Všechny
                return GetLevelsDepartment(InLevel);
            return Constants.DEPARTMENTS_PARENT_ID;
          }
          else
          {
            // For an uncached level both lookups return UNKNOWN_PARENT_ID.
            if (Settings.SubdivisionInURL)
              return GetLevelsSubdivision(InLevel);
            else
              if (Settings.DepartmentInURL)
                return GetLevelsDepartment(InLevel);
            return Constants.DEPARTMENTS_PARENT_ID;
          }
        #endregion          
        #region Jsou ve všech úrovních
        case LevelsStructureType.LastLevelOnly:
        case LevelsStructureType.FullStructure:
          // ParentInfo is the variable declared in the previous case; C# switch sections share
          // scope.
          if (this.TryGetValue(InLevel, out ParentInfo))
          {
            if (ParentInfo.LevelType == 4) //typ 4 = Všechny
              return Constants.DEPARTMENTS_PARENT_ID;
            else
              return InLevel;
          }
          else
            return InLevel;
        #endregion
        default:
          return Constants.UNKNOWN_PARENT_ID;
      }
    }

    /// <summary>
    /// Zjistí, jestli je zadaná jednotka typu "Úč. středisko".
    /// </summary>
    public bool IsSubdivision(int LevelID)
    {
      LevelParentsInfo ParentInfo;
      if (this.TryGetValue(LevelID, out ParentInfo))
      {
        return ParentInfo.LevelType == 2; //typ 2 = Úč. středisko
      }
      else
        return false;
    }

    /// <summary>
    /// Keys are the level IDs themselves.
    /// </summary>
    public override int GetKey(int Value)
    {
      return Value;
    }
  }
}
