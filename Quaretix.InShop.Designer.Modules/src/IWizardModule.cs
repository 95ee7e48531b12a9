/*
 * Lets a module report whether its first-run wizard should be shown.
 */
namespace Quaretix.InShop.Designer.Modules
{
  public interface IWizardModule
  {
    bool ShowFirstRunWizardNeeded();
  }
}
