namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Interface that allows to register the class creating the UserControl for the item we want to edit.
  /// </summary>
  public interface IEditingControlProvider
  {
    /// <summary>
    /// Registers the factories that create editing controls for the items this provider handles.
    /// </summary>
    void RegisterEditingControlFactories();
  }
}
