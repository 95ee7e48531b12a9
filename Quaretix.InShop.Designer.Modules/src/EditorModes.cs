namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Tells an editor whether it is creating a new item or changing an existing one.
  /// </summary>
  public enum EditorModes 
  {
    Add,
    Edit,
    None,
    ReadOnly,
    Maximize,

    // names the editors use for the modes above
    AddNew = Add, New = Add, NEW = Add, Create = Add, CREATE = Add, Insert = Add, InsertNew = Add,
    emNew = Add, emInsert = Add, emCollectionInsert = Add,
    EDIT = Edit, Modify = Edit, Update = Edit, emEdit = Edit
  }
}
