namespace Quaretix.InShop.Modules.FriendlyURL
{
  /// <summary>
  /// Tato třída slouží jako univerzální reference na objekty uvnitř seznamu FriendlyNamesHashtable.
  /// </summary>
  internal class FriendlyProduct : FriendlyBaseObject
  {
    internal FriendlyProduct()
    {
    }
  }

}
