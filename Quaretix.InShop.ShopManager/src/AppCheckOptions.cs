/*
 * Holds options for an application health check; durations are left out by default.
 */
using System;

namespace Quaretix.InShop.ShopManager {
  /// <summary>
  /// "Volby pro check aplikace"
  /// Class for application-healtj-check options
  /// </summary>
  public class AppCheckOptions {
    public Boolean IncludeDuration = false;
  }
}
