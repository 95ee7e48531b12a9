using System;

namespace Quaretix.InShop.Modules
{
  /// <summary>
  /// Security Exception Base Class
  /// </summary>
  public class SecurityException : Exception
  {
    /// <summary>
    /// Base type, so callers can catch every security rejection in one place.
    /// </summary>
    public SecurityException()
      : base()
    {
    }
  }

  /// <summary>
  /// Exception IP Address is Locked
  /// </summary>
  public class EIPAddressLocked : SecurityException
  {
    /// <summary>
    /// Raised when requests from a locked IP address are refused.
    /// </summary>
    public EIPAddressLocked()
      : base()
    {
    }
  }

  /// <summary>
  /// Exception Account is Locked
  /// </summary>
  public class EAccountLocked : SecurityException
  {
    /// <summary>
    /// Raised when a locked account tries to act.
    /// </summary>
    public EAccountLocked()
      : base()
    {
    }
  }

}
