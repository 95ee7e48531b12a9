using System;

namespace Quaretix.InShop.Modules
{
  /// <summary>
  /// Polozka cache parseru pro zpracovani tagu v textu (PET): podle jejiho typu parser sklada
  /// klic skupiny cache, pod kterou uklada predzpracovana data tagu.
  /// </summary>
  public class InShopPETProcessTagItem
  {
  }
}
