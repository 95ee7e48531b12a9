using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
  /// <summary>
  /// Popis rozsireneho tagu (IInShopAdvancedTag.GetAdvancedTagInfo): jmeno, popis, skupina tagu
  /// vzhledu a popisy parametru.
  /// </summary>
  public class InShopAdvancedTagInfo : IInShopAdvancedTagInfo
  {
    public string TagName { get; set; }
    public string TagDescription { get; set; }
    public int TagGroupID { get; set; }
    public List<InShopAdvancedTagParamInfo> TagParams { get; set; } = new List<InShopAdvancedTagParamInfo>();
  }

  /// <summary>
  /// Popis parametru rozsireneho tagu s vychozimi hodnotami (pro profily).
  /// </summary>
  public class InShopAdvancedTagParamInfo : IInShopAdvancedTagParamInfo
  {
    public String ParamName { get; set; }
    public String ParamDescription { get; set; }
    public List<InShopAdvancedTagParamValueInfo> ParamValues { get; set; } = new List<InShopAdvancedTagParamValueInfo>();
  }

  /// <summary>
  /// Vychozi hodnota parametru rozsireneho tagu v profilu ProfileID.
  /// </summary>
  public class InShopAdvancedTagParamValueInfo : IInShopAdvancedTagParamValueInfo
  {
    public Object DefaultValue { get; set; }
    public Int32 ProfileID { get; set; }
  }
}
