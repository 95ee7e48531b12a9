namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Tells an editor whether it is creating a new item or changing an existing one.
  /// </summary>
  public enum EditorModes 
  {
    Add,
    Edit
  }
}
