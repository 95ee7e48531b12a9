using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Supplies items of type T. Which list is returned depends on listType, with forCode and
  /// forObject narrowing it to one code or object.
  /// </summary>
  public interface IListProvider<T>
  {
    /// <summary>
    /// Poskytne seznam položek pro určení listType.
    /// </summary>
    /// <param name="listType">Druh požadovaného seznamu.</param>
    /// <param name="forCode">Code, pro který se seznam požaduje</param>
    /// <param name="forObject">Objekt, pro který se seznam požaduje</param>
    /// <param name="infrastructure">Infrastruktura</param>
    IEnumerable<T> GetList(string listType, string forCode, object forObject, DesignerInfrastructure infrastructure);
  }
}
