namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
  /// <summary>
  /// Typ property definice, podle jaké se mají property hledat.
  /// </summary>
  public enum PropertyIdentTypeEnum
  {
    /// <summary>
    /// Jméno property
    /// </summary>
    Name,
    /// <summary>
    /// Popis property
    /// </summary>
    Description,
    /// <summary>
    /// Unikátní ID property
    /// </summary>
    UniqueID,
    /// <summary>
    /// TextID property
    /// </summary>
    TextID
  }

  /// <summary>
  /// Logické operátory AND, OR, NOT
  /// </summary>
  public enum LogicalOperatorEnum
  {
    /// <summary>
    /// AND, &&
    /// </summary>
    AND,
    /// <summary>
    /// OR, ||
    /// </summary>
    OR,
    /// <summary>
    /// NOT
    /// </summary>
    NOT
  }

  /// <summary>
  /// Typ hlavního/podřízeného produktu.
  /// </summary>
  public enum GroupingProductTypeEnum
  {
    /// <summary>
    /// Main product of a group.
    /// </summary>
    Main,
    /// <summary>
    /// Product placed under a main product.
    /// </summary>
    Item
  }

  /// <summary>
  /// Position type choices; the members are used as they are named.
  /// </summary>
  public enum PositionTypeEnum
  {
    Fixed,
    FirstChar,
    SecondChar,
    LastChar,
    End
  }
}
