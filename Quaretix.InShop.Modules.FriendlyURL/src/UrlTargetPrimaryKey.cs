using System;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  /// <summary>
  /// Slouží jako jedinečný identifikátor v seznamu.
  /// </summary>
  internal struct UrlTargetPrimaryKey
  {
    /// <summary>
    /// Úroveň nebo produkt, který je propojen s tímto odkazem.
    /// </summary>
    public readonly int UrlTargetID;
    /// <summary>
    /// Zda se jedná o produkt nebo o úroveň.
    /// </summary>
    public readonly UrlTargetKindEnum UrlTargetKind;

    /// <summary>
    /// Throws ArgumentException when the ID is 0 or the kind is not one of UrlTargetKindEnum.
    /// </summary>
    public UrlTargetPrimaryKey(int UrlTargetID, UrlTargetKindEnum UrlTargetKind)
    {
      this.UrlTargetID = UrlTargetID;
      this.UrlTargetKind = UrlTargetKind;
      if (!this.IsValid())
        throw new ArgumentException();
    }


    /// <summary>
    /// Zjistí, zda je klíč platný.
    /// </summary>
    public bool IsValid()
    {
      // Negative IDs pass; only 0 is invalid. Product is kind 0, so the kind is checked against the enum.
      return (this.UrlTargetID != 0) && Enum.IsDefined(typeof(UrlTargetKindEnum), this.UrlTargetKind);
    }
  }
}
