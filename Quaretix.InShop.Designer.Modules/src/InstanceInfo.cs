namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Infrastruktura Designeru pro dialogy teto knihovny, ktere nepatri zadnemu modulu
  /// (GridDefinitionEditorForm); nastavi ji ModuleManager, jakmile dostane DesignerInfrastructure.
  /// </summary>
  internal class InstanceInfo
  {
    public static DesignerInfrastructure Infrastructure;
  }
}
