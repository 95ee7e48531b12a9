/*
 * Caches string arrays per parent level and language in a thread-safe dictionary. Its key is a
 * small immutable struct whose ToString prints both IDs.
 */
using System.Collections.Concurrent;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayerEx;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  public struct LevelsCacheKey
  {
    public readonly int ParentLevelID;
    public readonly int LanguageID;

    public LevelsCacheKey(int ParentLevelID, int LanguageID)
    {
      this.ParentLevelID = ParentLevelID;
      this.LanguageID = LanguageID;
    }

    public override string ToString()
    {
      return "{ParentLevelID=" + ParentLevelID.ToString() + ", LanguageID=" + LanguageID.ToString() + "}";//Debug
    }

  }

  /// <summary>
  /// Keys compare by value through the struct's default equality, so equal IDs reach the same
  /// entry.
  /// </summary>
  public class LevelsCache : ConcurrentDictionary<LevelsCacheKey, string[]>
  {
    public LevelsCache()
    {
    }
  }
}
