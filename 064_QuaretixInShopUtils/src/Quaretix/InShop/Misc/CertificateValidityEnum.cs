namespace Quaretix.InShop.Misc
{
  /// <summary>
  /// Members take default values from zero in declaration order, so unknown is 0 and the default of
  /// an uninitialised field; reordering changes stored or compared numbers.
  /// </summary>
  public enum CertificateValidityEnum
  {
    unknown,
    certificate_missing,
    certificate_invalid,
    certificate_error,
    certificate_untrusted,
    certificate_trusted
  }
}
