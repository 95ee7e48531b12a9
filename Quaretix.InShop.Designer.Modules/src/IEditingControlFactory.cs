/*
 * Contract for a factory that returns a control of type T for editing an object.
 */
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Modules
{
  public interface IEditingControlFactory<T>
  {
    T GetControl(object forObject, DesignerInfrastructure infrastructure);
  }
}
