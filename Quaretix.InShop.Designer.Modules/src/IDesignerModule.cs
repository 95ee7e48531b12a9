using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Contract for every designer module. On load the host calls InitInfrastructure and the Create*
  /// registration methods. For each instance it then calls CreatingInstance, Show and finally
  /// DisposingInstance, in the order the member comments describe.
  /// </summary>
  public interface IDesignerModule
  {
    /// <summary>
    /// Guid identifying the module, kept separate from ModuleName.
    /// </summary>
    Guid ModuleUniqueID { get; }

    String ModuleName { get; }
        
    /// <summary>
    /// Defines how the module instances has to be treated in the memory
    /// </summary>
    DesignerModuleInstanceType InstanceType { get; }

    /// <summary>
    /// Defines how the module is displayed.
    /// </summary>
    DesignerModuleLayoutType LayoutType { get; }

    /// <summary>
    /// Gets the instance of the UseControl that fits module's Client area completely.
    /// The property should be valid only if the module instance is currently displayed.
    /// </summary>
    UserControl ClientInstance { get; }

    /// <summary>
    /// Gets the value whether the module can dispose its client part. If the module 
    /// can dispose, it resides disposed in the memory.    
    /// </summary>
    bool CanDispose { get; }

    /// <summary>
    /// Get called when the module is loaded
    /// </summary>    
    void InitInfrastructure(
      DesignerInfrastructure infrastructure,
      IDesignerModule moduleInstance,
      InterModuleMethodInvoker invoker
      );

    /// <summary>
    /// Gets called when the module is loaded. The module can register its
    /// MenuItem classes here
    /// </summary>
    void CreateMenuItems(MenuItems menuItems);

    /// <summary>
    /// Gets called when the module is loaded. The module can register its
    /// TreeItem classes here
    /// </summary>
    void CreateTreeItems(TreeItems treeItems);
    
    /// <summary>
    /// Gets called when the module is loaded. The module can register its
    /// ToolBar classes here
    /// </summary>
    void CreateToolBars(ToolBars toolBars);

    /// <summary>
    /// Gets called when the module instance is being created. The module should
    /// create all necessary resources here but it should not show any user/interface
    /// as the module is not even visible here
    /// </summary>
    bool CreatingInstance();

    /// <summary>
    /// Gets called when the module is being showed. At this point the ClientInstance 
    /// property should return valid nonull value.
    /// </summary>
    /// <param name="clientArea">Panel to which reveal the module to</param>
    /// <returns>True if the module allows to be revealed</returns>
    bool Show(System.Windows.Forms.ScrollableControl clientArea);         

    /// <summary>
    /// Gets called when the module instance is being thrown away. The module
    /// should throw away all its resources in this moment.
    /// </summary>    
    bool DisposingInstance();

    /// <summary>
    /// This method should invoke a specified method (it should contain the switch-case 
    /// instruction to invoke the method specified in the methodName arg) in this module
    /// with the specified arguments.
    /// </summary>    
    object InvokeMethod(string methodName, params object[] parameters);
    
  }

  /// <summary>
  /// Adds buttons for the undocked state. UnDockedButtonsChanged tells the host when the list from
  /// CreateUnDockedButtons has changed.
  /// </summary>
  public interface IDesignerModuleEx : IDesignerModule
  {
    List<ToolStripButton> CreateUnDockedButtons();
    event EventHandler<DesignerModuleEventArgs> UnDockedButtonsChanged;

    /// <summary>
    /// Vrací seznam klíčových slov, pod kterými se modul zobrazí v rychlé nápovědě.
    /// </summary>
    String[] GetKeywords();
  }

  /// <summary>
  /// Rosšiřuje základní IDesignerModule o novou metodu EnsureData za účelem doplnění dat do 
  /// předem vytvořené instance bez toho, aby se tato vytvářela znovu.
  /// </summary>
  public interface IDesignerModuleEx2 : IDesignerModule
  {
    /// <summary>
    /// With dataNeeded false the instance can be created without its data. EnsureData then fills
    /// the same instance later instead of creating a new one.
    /// </summary>
    bool CreatingInstance(bool dataNeeded);
    void EnsureData();
  }
  
}
