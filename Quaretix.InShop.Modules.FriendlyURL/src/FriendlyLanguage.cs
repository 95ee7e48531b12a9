namespace Quaretix.InShop.Modules.FriendlyURL
{
  /// <summary>
  /// Tato třída slouží jako univerzální reference na objekty uvnitř seznamu FriendlyNamesHashtable.
  /// </summary>
  internal class FriendlyLanguage : FriendlyBaseObject
  {
    /// <summary>
    /// Private constructor: only code inside this class can create instances.
    /// </summary>
    private FriendlyLanguage()
    {
      TypeCode = TargetTypeCodeEnum.FriendlyLanguage;
    }
  }

}
