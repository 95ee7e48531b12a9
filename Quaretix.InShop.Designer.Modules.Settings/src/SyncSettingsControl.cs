using System.Drawing;

namespace Quaretix.InShop.Designer.Modules.Settings
{
  /// <summary>
  /// Each settings page implements this.
  /// </summary>
  public interface ISettingsInterface
  {
    /// <summary>
    /// Description for list of settings
    /// </summary>
    string Description { get; }

    /// <summary>
    /// Indication of data change.
    /// </summary>
    bool DataChanged
    {
      get;
    }

    /// <summary>
    /// Get or set if UI is in read or write mode.
    /// </summary>
    bool ReadOnly
    {
      get;
      set;
    }

    /// <summary>
    /// Image for settings.
    /// </summary>
    Image Image
    {
      get;
    }

    /// <summary>
    /// Identification for synchronization of settings.
    /// </summary>
    string SyncType
    {
      get;
    }

    /// <summary>
    /// Save setting changes.
    /// </summary>
    bool SaveSettings();

    /// <summary>
    /// Load settings.
    /// </summary>
    bool LoadSettings();
  }

  /// <summary>
  /// Carries only the sender, with no event arguments.
  /// </summary>
  public delegate void DataChangedEventHandler(object sender);

  /// <summary>
  /// For settings pages that announce their own data changes.
  /// </summary>
  public interface IReportsChanges
  {
    event DataChangedEventHandler DataChangedEvent;
  }
}
