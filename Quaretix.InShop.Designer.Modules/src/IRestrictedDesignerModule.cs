using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Interface that can be implemented by a designer module to restrict module access
  /// by additional criteria.
  /// </summary>
  public interface IRestrictedDesignerModule : IDesignerModule
  {
    /// <summary>
    /// Gets an array of class names that are mandatory for module access.
    /// </summary>    
    string[] FunctionClasses { get; }

  }
}
