using System;
using System.Reflection;
using System.Windows.Forms;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Progress data raised while loading modules; ModuleNo is reported against TotalCount.
  /// </summary>
  public class ModuleLoadEventArgs : EventArgs
  {
    private int moduleNo;
    private int totalCount;
    private string moduleFileName;

    public ModuleLoadEventArgs(int moduleNo, int totalCount, string moduleFileName)
    {
      this.moduleNo = moduleNo;
      this.totalCount = totalCount;
      this.moduleFileName = moduleFileName;
    }

    public int ModuleNo
    {
      get { return moduleNo; }
    }

    public int TotalCount
    {
      get { return totalCount; }
    }

    public string ModuleFileName
    {
      get { return moduleFileName; }
    }
  }

  /// <summary>
  /// Uschovava informace jednoho modulu
  /// </summary>
  public class ModuleInfo
  {
    /// <summary>
    /// Filled in by the module manager as the module is loaded; every field here is settable and
    /// nothing is checked.
    /// </summary>
    private IDesignerModule moduleInstance;
    private DateTime loadedIn;
    private string moduleName;
    private Guid moduleUniqueID;

    private DesignerModuleInstanceType instanceType;
    private DesignerModuleLayoutType layoutType;

    private Assembly assemblyInstance;
    private string moduleFileName;

    /// <summary>
    /// Instance modulu
    /// </summary>
    public IDesignerModule ModuleInstance
    {
      get { return moduleInstance; }
      set { moduleInstance = value; }
    }
    /// <summary>
    /// Instance sestavy, ve ktere je modul deklarovan
    /// </summary>
    public Assembly AssemblyInstance
    {
      get { return assemblyInstance; }
      set { assemblyInstance = value; }
    }
    /// <summary>
    /// Datum a cas nacteni modulu
    /// </summary>
    public DateTime InstantiedIn
    {
      get { return loadedIn; }
      set { loadedIn = value; }
    }
    /// <summary>
    /// Jmeno modulu
    /// </summary>
    public string ModuleName
    {
      get { return moduleName; }
      set { moduleName = value; }
    }
    /// <summary>
    /// nazev souboru definujiciho modul
    /// </summary>
    public string ModuleFileName
    {
      get { return moduleFileName; }
      set { moduleFileName = value; }
    }
    /// <summary>
    /// ID modulu
    /// </summary>
    public Guid ModuleUniqueID
    {
      get { return moduleUniqueID; }
      set { moduleUniqueID = value; }
    }

    /// <summary>
    /// Typ instance modulu
    /// </summary>
    public DesignerModuleInstanceType InstanceType
    {
      get { return instanceType; }
      set { instanceType = value; }
    }

    /// <summary>
    /// typ integrace modulu do okna aplikace
    /// </summary>
    public DesignerModuleLayoutType LayoutType
    {
      get { return layoutType; }
      set { layoutType = value; }
    }

    /// <summary>
    /// přidáno pro integraci filddialogu a hledani v modulech 
    /// </summary>
    public string[] Keywords { get; set; }

    /// <summary>
    /// pokud je true, neni to dock okno ale tab v nejakem integraovanem tabcontrolu
    /// </summary>
    public bool IsIntegrated { get { return _isIntegrated; } set { _isIntegrated = value; } }
    /// <summary>
    /// Defaults to a dock window; true means the module is shown as a tab inside an integrated tab
    /// control.
    /// </summary>
    bool _isIntegrated = false;
  }

}
