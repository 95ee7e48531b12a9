using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule
{
  /// <summary>
  /// Client control of the module (InstanceInfo.Instance). The module shows nothing in the client area: its only
  /// contribution is the import item of the application menu, whose wizard is owned by this control when one exists.
  /// </summary>
  public class ModuleControl : UserControl
  {
  }
}
