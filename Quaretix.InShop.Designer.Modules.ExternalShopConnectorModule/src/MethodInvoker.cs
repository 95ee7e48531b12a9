/*
 * Invoker that ExternalShopConnectorModule.InvokeMethod creates on each call and passes method
 * names and arguments to. Its two handlers, for tree selection and language change, do no work.
 */
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.ModelModule;
using Quaretix.InShop.Designer.Modules.Domain;
using op = Quaretix.InShop.BusinessLayer.DomainOperation;
using Quaretix.InShop.CategoriesManager;
using Quaretix.InShop.DatabaseManager;
using Quaretix.InShop.Designer.Modules.BillingModule;
using Quaretix.InShop.Designer.Modules.OutputWelcome;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.ModuleData;
using O = Quaretix.InShop.Reports.Report.GetData.Outputs;
using V = Quaretix.InShop.Reports.Report.GetData.Variables;
using Quaretix.InShop.Designer.Modules.ReportsModule;

namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule
{
  /// <summary>
  /// Derives from ModuleMethodInvoker, which supplies the InvokeMethod the module calls.
  /// </summary>
  public class MethodInvoker : ModuleMethodInvoker
  {
    public void ContentTreeNodeSelected ( TreeItemInfo treeItemInfo )
    {
    }

    public void ActiveLanguageChanged ( Language language )
    {
      if (InstanceInfo.Instance != null)
      {
      }
    }
  }
}
