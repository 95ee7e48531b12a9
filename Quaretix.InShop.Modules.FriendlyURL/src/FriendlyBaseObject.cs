using System;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  /// <summary>
  /// Tato třída slouží jako univerzální reference na objekty uvnitř seznamu FriendlyNamesHashtable.
  /// </summary>
  internal abstract class FriendlyBaseObject
  {
    /// <summary>
    /// ID, podle kterého lze objekt pomocí cachovacího modulu načíst.
    /// </summary>
    protected readonly int _ID;
    /// <summary>
    /// Podle tagu lze zjistit, z jakého typu objektu jsou data čtena.
    /// </summary>
    internal TargetTypeCodeEnum TypeCode = TargetTypeCodeEnum.FriendlyProduct;

    internal FriendlyBaseObject()
    {
    }

  }


}
