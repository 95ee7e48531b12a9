/*
 * Wraps a shop object (Product, Level or Language) as the target of a friendly URL, storing its
 * type code and a UrlTargetPrimaryKey built from the object's own ID. The constructor first
 * classifies the object with GetReferenceTypeCode. It then passes that code to
 * GetUrlTargetPrimaryKey, which asks GetUrlTargetKind for the key's kind. Any object the
 * classifier does not recognise is labelled FriendlyProduct, which the key builder rejects, so
 * only those three business types yield a reference.
 */
using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  /// <summary>
  /// Slouží jako jedinečná reference na cílový objekt friendly URL.
  /// </summary>
  internal sealed class TargetObjectReference
  {
    public readonly object Reference;
    public readonly TargetTypeCodeEnum ReferenceTypeCode;
    public readonly UrlTargetPrimaryKey PrimaryKey;

    /// <summary>
    /// Throws for null, and NotImplementedException for objects other than Product, Level or
    /// Language.
    /// </summary>
    public TargetObjectReference(object Reference)
    {
      this.Reference = Reference;
      this.ReferenceTypeCode = GetReferenceTypeCode(Reference);
      // The key depends on the type code computed on the line above, so these two assignments must
      // stay in this order.
      this.PrimaryKey = GetUrlTargetPrimaryKey(Reference, this.ReferenceTypeCode);
    }

    /// <summary>
    /// Zjistí, jaký typ je Reference.
    /// </summary>
    static public TargetTypeCodeEnum GetReferenceTypeCode(object Reference)
    {
      // Null also falls through to FriendlyProduct here; the null check happens later, in
      // GetUrlTargetPrimaryKey.
      if (Reference is Product)
        return TargetTypeCodeEnum.Product;
      else if (Reference is Level)
        return TargetTypeCodeEnum.Level;
      else if (Reference is Language)
        return TargetTypeCodeEnum.Language;
      else
        return TargetTypeCodeEnum.FriendlyProduct;
    }

    static public UrlTargetPrimaryKey GetUrlTargetPrimaryKey(object Reference, TargetTypeCodeEnum ReferenceType)
    {
      if (Reference == null)
        throw new ArgumentNullException("Nelze vytvořit referenci na cílový objekt, pokud je NULL.");
      switch (ReferenceType)
      {
        case TargetTypeCodeEnum.Product:
          if (Reference is Product)
            return new UrlTargetPrimaryKey(((Product)Reference).IDProduct, GetUrlTargetKind(ReferenceType));
          break;
        case TargetTypeCodeEnum.Level:
          if (Reference is Level)
            return new UrlTargetPrimaryKey(((Level)Reference).IDLevel, GetUrlTargetKind(ReferenceType));
          break;
        case TargetTypeCodeEnum.Language:
          if (Reference is Language)
            return new UrlTargetPrimaryKey(((Language)Reference).IDLanguage, GetUrlTargetKind(ReferenceType));
          break;
        default:
          throw new NotImplementedException("Tento typ cílového objektu není implementován: " + ReferenceType.ToString());
      }
      // Reached only when the object does not match the stated type; gives ID -1 with the Product
      // kind.
      return new UrlTargetPrimaryKey(-1, UrlTargetKindEnum.Product);
    }

    /// <summary>
    /// Friendly codes map to the same kinds as their plain counterparts, so FriendlyLevel and Level
    /// both give Level; FriendlyLanguage has no case and throws.
    /// </summary>
    internal static UrlTargetKindEnum GetUrlTargetKind(TargetTypeCodeEnum ReferenceTypeCode)
    {
      switch (ReferenceTypeCode)
      {
        case TargetTypeCodeEnum.Product:
        case TargetTypeCodeEnum.FriendlyProduct:
          return UrlTargetKindEnum.Product;
        case TargetTypeCodeEnum.Level:
        case TargetTypeCodeEnum.FriendlyLevel:
          return UrlTargetKindEnum.Level;
        case TargetTypeCodeEnum.Language:
          return UrlTargetKindEnum.Language;
        default:
          throw new NotImplementedException("Tento typ cílového objektu není implementován: " + ReferenceTypeCode.ToString());
      }
    }
  }
}
