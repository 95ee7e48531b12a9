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
    certificate_trusted,
    /// <summary>
    /// The site is served through CloudFlare, whose certificate the browser accepts (the server's own one is not
    /// checked).
    /// </summary>
    CloudFlare,
    /// <summary>
    /// The shop's domain answers over plain HTTP only (the SEO settings' HTTPS check fell back to HTTP).
    /// </summary>
    InvalidUsingHttp,

    // names the communication settings page (049) uses
    Unknown = unknown,
    Missing = certificate_missing,
    Invalid = certificate_invalid,
    Error = certificate_error,
    Valid = certificate_trusted,

    // names the SEO settings page (049) uses
    NotChecked = unknown,
    OK = certificate_trusted,
    OKCachedValidation = certificate_trusted
  }
}
