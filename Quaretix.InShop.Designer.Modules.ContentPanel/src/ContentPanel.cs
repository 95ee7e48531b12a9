/*
 * Implements the designer module contract for a dockable content panel. It reports fixed identity
 * and layout data, keeps the infrastructure, invoker and created control in the shared
 * InstanceInfo holder, and adds menu items. InitInfrastructure must run before members that read
 * InstanceInfo.Infrastructure, and CreatingInstance before Show, ClientInstance or the button
 * methods need the control. One submenu is refilled from Application.OpenForms each time it opens,
 * and each entry reactivates its form by window handle. Favorite changes on the control rebuild
 * the undocked buttons and notify the host through UnDockedButtonsChanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;
using System.Reflection;
using Quaretix.InShop.Designer.Modules.Properties;

namespace Quaretix.InShop.Designer.Modules
{
  public partial class ContentPanel : IDesignerModuleEx
  {
    #region IDesignerModule Members

    /// <summary>
    /// The buttons last handed to the host. RebuildUndockedButtons empties and refills this same
    /// list, taking each old button off its toolbar first.
    /// </summary>
    private List<ToolStripButton> _undockedButtons;

    /// <summary>
    /// Vrati identifikator instance modulu.
    /// </summary>
    public Guid ModuleUniqueID
    {
      // A new Guid is built on each call, but always with the same value, so callers compare it by
      // value.
      get { return new Guid("{3EA6C474-9FF0-4d18-A3BE-AD2DBD6B24DB}"); }
    }

    /// <summary>
    /// Vrati jmeno modulu.
    /// </summary>
    public string ModuleName
    {
      get { return "ContentPanel"; }
    }

    /// <summary>
    /// Vrati typ instance modulu.
    /// </summary>
    public DesignerModuleInstanceType InstanceType
    {
      get { return DesignerModuleInstanceType.SingleApplication; }
    }

    /// <summary>
    /// Vrati typ layoutu, ktery modul pouziva.
    /// </summary>
    public DesignerModuleLayoutType LayoutType
    {
      get { return DesignerModuleLayoutType.DockPanel; }
    }

    /// <summary>
    /// Vrati instanci, tj. objekt typu UserControl.
    /// </summary>
    public UserControl ClientInstance
    {
      get
      {
        // Null before CreatingInstance has run and after DisposingInstance.
        if (InstanceInfo.Instance == null)
          return null;
        else
          return InstanceInfo.Instance;
      }
    }

    public bool CanDispose
    {
      get { return true; }
    }

    /// <summary>
    /// Inicializace infrastruktury - predavani objektu pro praci se staticnimi daty.
    /// </summary>
    public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
    {
      // Stored for the menu, show and button code, which reads language strings, the module
      // manager and the invoker from here.
      InstanceInfo.Infrastructure = infrastructure;
      InstanceInfo.Invoker = invoker;
      InstanceInfo.ModuleInstance = moduleInstance;

      return;
    }

    /// <summary>
    /// Vytvori polozky menu.
    /// </summary>
    public void CreateMenuItems(MenuItems menuItems)
    {
      // Menu: Okno
      MenuItemInfo item = new MenuItemInfo(ModuleUniqueID, 10000, -1, 1000,
        new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(41)));
      item.Visibility = MenuItemVisibility.DesignMode;
      menuItems.Items.Add(item);

      // Podpolozka: Okna
      ToolStripMenuItem tsmi = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(42));
      tsmi.Image = Resources.dockpanel;
      item = new MenuItemInfo(ModuleUniqueID, Int32.MaxValue - 1, 10000, 10000, tsmi);
      item.Visibility = MenuItemVisibility.DesignMode;
      menuItems.Items.Add(item);

      // Podpolozka: Panel nastroju
      tsmi = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(43));
      tsmi.Image = Resources.toolbar;
      item = new MenuItemInfo(ModuleUniqueID, Int32.MaxValue, 10000, 10010, tsmi, MenuItemVisibility.DesignMode);
      menuItems.Items.Add(item);

      // Podpolozka: Otevrena okna
      tsmi = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2359));
      tsmi.Image = Resources.otevrena_okna;
      // Subscribing refills the submenu from the forms that are open at the moment it opens.
      tsmi.DropDownOpening += new EventHandler(tsmi_DropDownOpening);
      // Filling it once now gives the submenu items before its first opening.
      tsmi_DropDownOpening(tsmi, EventArgs.Empty);
      item = new MenuItemInfo(ModuleUniqueID, Int32.MaxValue, 10000, 10020, tsmi, MenuItemVisibility.DesignMode);
      menuItems.Items.Add(item);
    }

    /// <summary>
    /// Vytvori polozky stromu.
    /// </summary>
    public void CreateTreeItems(TreeItems treeItems)
    {
      return;
    }

    /// <summary>
    /// Vytvori nastroje.
    /// </summary>
    public void CreateToolBars(ToolBars toolBars)
    {
      return;
    }

    /// <summary>
    /// Inicializujici metoda volana po vytvoreni instance
    /// </summary>
    public bool CreatingInstance()
    {
      // Must run before Show and the button methods, which all dereference InstanceInfo.Instance.
      InstanceInfo.Instance = new ContentPanelControl();
      InstanceInfo.Instance.OnFavoritesChanged += new EventHandler(Instance_OnFavoritesChanged);
      return true;
    }

    void Instance_OnFavoritesChanged(object sender, EventArgs e)
    {
      // The rebuild runs first, so handlers of UnDockedButtonsChanged see the new button list.
      RebuildUndockedButtons();
      if (UnDockedButtonsChanged != null) {
        DesignerModuleEventArgs args = new DesignerModuleEventArgs();
        args.ModuleID = this.ModuleUniqueID;
        UnDockedButtonsChanged(this, args);
      }
    }

    /// <summary>
    /// Metoda volana pri zobrazeni okna aplikace.
    /// </summary>
    public bool Show(ScrollableControl clientArea)
    {
      // The panel is not placed into clientArea. Instead, the core module is asked to add a dock
      // panel that hosts the control, titled and described from language strings.
      InstanceInfo.Invoker.InvokeModuleMethod("core", "AddDockPanel", InstanceInfo.Infrastructure.LanguageManager.GetString(40),
        InstanceInfo.Infrastructure.LanguageManager.GetString("ContentPanelModule.Description"), Resources.kostka, ModuleName, ModuleUniqueID,
        DesignerModuleLayoutType.DockPanel, InstanceInfo.Instance);

      return true;
    }

    /// <summary>
    /// Dispose volana pri pozadavku na uvolneni instance
    /// </summary>
    public bool DisposingInstance()
    {
      if (InstanceInfo.Instance != null)
      {
        // Disposal and clearing happen together under a lock on the control. A later call finds
        // null and just returns true.
        lock (InstanceInfo.Instance)
        {
          InstanceInfo.Instance.Dispose();
          InstanceInfo.Instance = null;
        }
      }
      return true;
    }

    /// <summary>
    /// Metoda pro volani z preddefinovanych hodnot v souborech InModuleMethodInfo.xml
    /// </summary>
    public object InvokeMethod(string methodName, params object[] parameters)
    {
      MethodInvoker mi = new MethodInvoker();
      // A new MethodInvoker handles each call, and its return value is passed through unchanged.
      return mi.InvokeMethod(methodName, parameters);
    }


    #endregion

    private void subitem_Click(object Sender, EventArgs Args)
    {
      if (Sender is ToolStripItem)
      {
        
        ToolStripItem tsmi = Sender as ToolStripItem;
        // Tag holds the window handle stored by tsmi_DropDownOpening. The loop does not stop at a
        // match and acts on every form with that handle.
        IntPtr handle = (IntPtr)tsmi.Tag;
        
        for (int i = 0; i < Application.OpenForms.Count; i++)
        {
          if (Application.OpenForms[i].Handle == handle)
          {
            // A minimized form is restored first so that Activate brings it into view.
            if (Application.OpenForms[i].WindowState == FormWindowState.Minimized)
              Application.OpenForms[i].WindowState = FormWindowState.Normal;
            Application.OpenForms[i].Activate();
          }
        }
      }
    }
    
    private void tsmi_DropDownOpening(object Sender, EventArgs Args)
    {
      if (Sender is ToolStripMenuItem)
      {
        ToolStripItem tsi;
        ToolStripMenuItem tsmi = Sender as ToolStripMenuItem;
        // Old entries are cleared so each opening lists only the forms open now.
        tsmi.DropDownItems.Clear();
        
        for (int i = 0; i < Application.OpenForms.Count; i++)
        {
          tsi = tsmi.DropDownItems.Add(Application.OpenForms[i].Text);
          // The handle is kept, not the form, so a form closed since then matches nothing in
          // subitem_Click.
          tsi.Tag = Application.OpenForms[i].Handle;
          tsi.Click += new EventHandler(subitem_Click);
        }
      }
    }

    public List<ToolStripButton> CreateUnDockedButtons()
    {
      List<ToolStripButton> result = new List<ToolStripButton>();
      // Starts from the default buttons; favorites replace them only when RebuildUndockedButtons
      // runs.
      createDefaultUndockedButtons(result);
      // Kept so that a later rebuild can remove these buttons from their toolbar.
      _undockedButtons = result;
      return result;
    }
    public event EventHandler<DesignerModuleEventArgs> UnDockedButtonsChanged;

    public string[] GetKeywords()
    {
      // No search keywords are offered.
      return null;
    }
  }
}
