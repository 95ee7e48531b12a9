/*
 * Registers this module's menu entries and navigation tree items with the designer host, and
 * manages the single ModuleControl that the host shows in its client area. It can also ask an
 * update web service for a newer build, download the returned file with a progress wait form, and
 * start it. All state is shared through the static InstanceInfo holder: InitInfrastructure fills
 * it and every other member reads it. The host must therefore call InitInfrastructure before
 * building menus or tree items. It must also call CreatingInstance before Show, or the shared
 * references are null when dereferenced.
 */
namespace Quaretix.InShop.Designer.Modules.AboutBox
{
  using System;
  using System.Collections.Generic;
  using System.Text;
  using System.Reflection;
  using System.Data;
  using System.Windows.Forms;
  using System.Drawing;
  using Quaretix.InShop.Designer.Codebooks;
  using Quaretix.InShop.Designer.Modules.Menu;
  using Quaretix.InShop.Designer.Interfaces;
  using Quaretix.InShop.Designer.GUI.Dialogs;
  using Quaretix.InShop.Designer.GUI.Components;
  using Quaretix.InShop.Designer.WaitForm;
  using Quaretix.InShop.Misc;

  /// <summary>
  /// Main class of this module - it is responsible for creating menu and tree items and for creation of module's client part instance
  /// </summary>
  public class AboutBox : IDesignerModule
  {
    /// <summary>
    /// Application name for update checking
    /// </summary>
    public const string CHECKUPDATE_APPNAME = "Inshop50_Manager";
    public const string HELPFILE = "i4help.chm";

    /// <summary>
    /// Menu item IDs: a child names its parent by passing the parent's ID in the third MenuItemInfo
    /// argument, and -1 is passed there for entries with no parent. The fourth argument is a
    /// position value that orders siblings.
    /// </summary>
    private const long HELP_MENUITEM_ID = 21000;
    private const long QUARETIX_CZ_MENUITEM_ID = 3519;
    private const long WWWZONER_CZ_MENUITEM_ID = 3520;
    private const long ABOUT_MENUITEM_ID = 20000;
    /// <summary>
    /// Top-level position values used here are 9900 (help), 10400 (licence) and 10500 (about), so
    /// those three roots keep that relative order among themselves.
    /// </summary>
    private const long MENUITEM_ABOUTBOX_POS = 10500;
    private const long ZIM_PRINTER_SETTINGS = 22010;
    /// <summary>
    /// No menu item with this ID is created in this class; the printer-settings entry and the
    /// distributed-agent entry are attached beneath it by ID.
    /// </summary>
    private const long TOOLS_POINTS_ID = 30000;
    private const long HELP_TOPICS_MENUITEM_ID = 20002;
    private const long CHECKUPDATE_MENUITEM_ID = 20001;
    /// <summary>
    /// Both the check-update entry and the internet-links submenu use this same position under the
    /// About entry, so the position value alone does not order those two.
    /// </summary>
    private const long MENUITEM_COPYRIGHTS_POS = 10000;
    private const long INTERNET_LINKS_MENUITEM_ID = 22000;
    private const long WWW_LINKS_MENUITEM_ID = 22001;
    private const long FAQ_LINKS_MENUITEM_ID = 22003;
    private const long FORUM_LINKS_MENUITEM_ID = 22005;
    private const long HELPDESK_LINKS_MENUITEM_ID = 22006;
    private const long DOCS_LINKS_MENUITEM_ID = 22007;
    private const long LICENCE_MENUITEM_ID = 30500;
    private const long MENUITEM_LICENCE_POS = 10400;
    private const long LICENCE_MENUITEM_SHOW_ID = 30501;
    /// <summary>
    /// Positions 1 and 2 put "show" before "remove" under the licence entry.
    /// </summary>
    private const long LICENCE_MENUITEM_SHOW_POS = 1;
    private const long LICENCE_MENUITEM_REMOVE_ID = 30502;
    private const long LICENCE_MENUITEM_REMOVE_POS = 2;
    private const long DISTRIBUTED_AGENT_MENUITEM_ID = 30200;
    private const long DISTRIBUTED_AGENT_MENUITEM_POS = 40;

    /// <summary>
    /// Tree item IDs: each TreeItemInfo refers to its parent by one of these values, or by -1 for a
    /// top-level node.
    /// </summary>
    private const int AGENT_MANAGER_ID = 100001;
    private const int AGENT_MANAGER_STATS_ID = 11006;
    private const int OSSET_ID = 2000;
    private const int OSSET_NAST_ID = 10002;
    private const int OSSET_ORDERS_ID = 600000300;
    private const int OSSET_EXCHANGE_ID = 990;
    private const int AGENT_ES_MODULE_ID = 100501;



    #region IDesignerModule Members

    /// <summary>
    /// Unique ID of the module - generate a new one for each new module
    /// </summary>
    public Guid ModuleUniqueID
    {
      // Parses the same GUID literal on every call, so the module's identity never changes between
      // calls or sessions; every MenuItemInfo built in CreateMenuItems is tagged with it.
      get { return Guid.Parse("{88f9b369-720f-4483-ab45-06c92c4941aa}"); }
    }

    /// <summary>
    /// Module name
    /// </summary>
    public string ModuleName
    {
      // Returns the runtime type name, so it reports a subclass's name if this class is derived
      // from.
      get { return this.GetType().Name; }
    }

    /// <summary>
    /// The module can be instanced only once
    /// </summary>
    public DesignerModuleInstanceType InstanceType
    {
      // Matches CreatingInstance, which reuses InstanceInfo.Instance instead of building a second
      // control.
      get { return DesignerModuleInstanceType.OnlyOneSupported; }
    }

    /// <summary>
    /// Layout type of the module
    /// </summary>
    public DesignerModuleLayoutType LayoutType
    {
      get { return DesignerModuleLayoutType.None; }
    }

    /// <summary>
    /// The module's form/control
    /// </summary>
    public System.Windows.Forms.UserControl ClientInstance
    {
      get
      {
        // Returns null before CreatingInstance has run and again after DisposingInstance has
        // cleared the shared reference.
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
    /// Initialization method of module's infrastructure
    /// </summary>
    /// <param name="infrastructure">Provider of module's infrastructure</param>
    /// <param name="moduleInstance">Instance of module</param>
    /// <param name="invoker">Reference for invoking methods in other modules</param>
    public void InitInfrastructure(
      DesignerInfrastructure infrastructure,
      IDesignerModule moduleInstance,
      InterModuleMethodInvoker invoker)
    {
      // These go into static storage, so a second call replaces the values seen by every later
      // call. Menu and tree creation dereference Infrastructure and ModuleInstance, so this must
      // run first.
      InstanceInfo.Infrastructure = infrastructure;
      InstanceInfo.Invoker = invoker;
      InstanceInfo.ModuleInstance = moduleInstance;
    }

    /// <summary>
    /// Each entry is a ToolStripMenuItem whose text is fetched by numeric ID from the language
    /// manager. It is wrapped in a MenuItemInfo (module ID, item ID, parent ID, position, item),
    /// marked always visible and appended to menuItems.Items. One try block covers the whole
    /// sequence: if any step throws, entries added so far stay in the list, later ones are never
    /// added, and the exception is only logged.
    /// </summary>
    public void CreateMenuItems(MenuItems menuItems)
    {
      try
      {
        // Top-level help entry at position 9900; the two following entries hang beneath it through
        // HELP_MENUITEM_ID.
        ToolStripMenuItem item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2658));
        MenuItemInfo itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              HELP_MENUITEM_ID,
                              -1,
                              9900,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always; 
        menuItems.Items.Add(itemInfo);

        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3519));
        item.Image =  global::Quaretix.InShop.Designer.Modules.AboutBox.Properties.Resources.titulni_stranka_menu2;
        // Positions 1 and 2 order the two entries under the help menu.
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              QUARETIX_CZ_MENUITEM_ID,
                              HELP_MENUITEM_ID,
                              1,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;
        menuItems.Items.Add(itemInfo);

        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3520));
        item.Image = global::Quaretix.InShop.Designer.Modules.AboutBox.Properties.Resources.webadmin_menu2;
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              WWWZONER_CZ_MENUITEM_ID,
                              HELP_MENUITEM_ID,
                              2,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;
        menuItems.Items.Add(itemInfo);

        // About
        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(49));
        // Top-level About entry; the help-topics, check-update and internet-links entries are
        // attached to it by ABOUT_MENUITEM_ID.
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              ABOUT_MENUITEM_ID,
                              -1,
                              MENUITEM_ABOUTBOX_POS,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;
        menuItems.Items.Add(itemInfo);

        // settings for zimmer printer
        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2783));
        item.Image = global::Quaretix.InShop.Designer.Modules.AboutBox.Properties.Resources.prizpusobit_zim;
        // Placed under the TOOLS_POINTS_ID parent at position 10000.
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              ZIM_PRINTER_SETTINGS,
                              TOOLS_POINTS_ID,
                              10000,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;
        menuItems.Items.Add(itemInfo);


        // Help Topics
        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2295));
        item.Image = Properties.Resources.temata_napovedy;
        // The F1 shortcut is set on the ToolStripMenuItem itself, so it works wherever the host
        // shows this item.
        item.ShortcutKeys = Keys.F1;
        // Position 0 is lower than the 10000 given to its siblings under About.
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              HELP_TOPICS_MENUITEM_ID,
                              ABOUT_MENUITEM_ID,
                              0,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;
        menuItems.Items.Add(itemInfo);

        // Check update
        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(50));
        item.Image = global::Quaretix.InShop.Designer.Modules.AboutBox.Properties.Resources.ico_16;
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              CHECKUPDATE_MENUITEM_ID,
                              ABOUT_MENUITEM_ID,
                              MENUITEM_COPYRIGHTS_POS,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;
        menuItems.Items.Add(itemInfo);

        // Internet links
        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2659));
        item.Image = Properties.Resources.odkazy_na_internetu;
        // Submenu that is the parent of the next five entries. Their positions 1, 15, 25, 30 and
        // 35 fix their order and leave gaps between them.
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              INTERNET_LINKS_MENUITEM_ID,
                              ABOUT_MENUITEM_ID,
                              MENUITEM_COPYRIGHTS_POS,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;
        menuItems.Items.Add(itemInfo);

        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2660));
        item.Image = Properties.Resources.stranky_produktu;
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              WWW_LINKS_MENUITEM_ID,
                              INTERNET_LINKS_MENUITEM_ID,
                              1,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;
        menuItems.Items.Add(itemInfo);

        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2662));
        item.Image = Properties.Resources.faq;
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              FAQ_LINKS_MENUITEM_ID,
                              INTERNET_LINKS_MENUITEM_ID,
                              15,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;
        menuItems.Items.Add(itemInfo);

        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2664));
        item.Image = Properties.Resources.quaretix_inshop_forum;
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              FORUM_LINKS_MENUITEM_ID,
                              INTERNET_LINKS_MENUITEM_ID,
                              25,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;
        menuItems.Items.Add(itemInfo);

        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2666));
        item.Image = Properties.Resources.technicka_podpora;
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              HELPDESK_LINKS_MENUITEM_ID,
                              INTERNET_LINKS_MENUITEM_ID,
                              30,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;
        menuItems.Items.Add(itemInfo);

        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2681));
        // Reuses the same image as the FAQ entry.
        item.Image = Properties.Resources.faq;
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              DOCS_LINKS_MENUITEM_ID,
                              INTERNET_LINKS_MENUITEM_ID,
                              35,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;
        menuItems.Items.Add(itemInfo);

        // Runs inside the same try block as the menu building. It catches and logs its own
        // exceptions, so a failure there does not stop the licence entries below from being added.
        this.GetRestrictions();

        // licence
        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3787));
        // Top-level licence entry; the show and remove entries below attach to it by
        // LICENCE_MENUITEM_ID.
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              LICENCE_MENUITEM_ID,
                              -1,
                              MENUITEM_LICENCE_POS,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;
        menuItems.Items.Add(itemInfo);

        // show licence
        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3816));
        item.Image = global::Quaretix.InShop.Designer.Modules.AboutBox.Properties.Resources.licence_menu_check_16;
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              LICENCE_MENUITEM_SHOW_ID,
                              LICENCE_MENUITEM_ID,
                              LICENCE_MENUITEM_SHOW_POS,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;

        menuItems.Items.Add(itemInfo);

        // remove licence
        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3817));
        item.Image = global::Quaretix.InShop.Designer.Modules.AboutBox.Properties.Resources.licence_menu_change_16;
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              LICENCE_MENUITEM_REMOVE_ID,
                              LICENCE_MENUITEM_ID,
                              LICENCE_MENUITEM_REMOVE_POS,
                              item);
        itemInfo.Visibility = MenuItemVisibility.Always;
        menuItems.Items.Add(itemInfo);

        item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4502));
        item.Image = global::Quaretix.InShop.Designer.Modules.AboutBox.Properties.Resources.zprovoznit_serverovou_cast;
        // Uses the MenuItemInfo constructor overload that takes the visibility as an argument,
        // rather than setting the Visibility property afterwards like the other entries.
        itemInfo = new MenuItemInfo(
                              this.ModuleUniqueID,
                              DISTRIBUTED_AGENT_MENUITEM_ID,
                              TOOLS_POINTS_ID,
                              DISTRIBUTED_AGENT_MENUITEM_POS,
                              item, MenuItemVisibility.Always);               
        menuItems.Items.Add(itemInfo);
    }
      catch(Exception ex)
      {
        // Logging is the only handling, so a failed menu build leaves the host with whatever
        // entries were added before the failure.
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    /// <summary>
    /// Three access checks decide which groups are added; each check passes several right names
    /// joined by '|'. The settings right alone unlocks all three groups. The marketing right adds
    /// only the marketing/statistics pair, and the ES rights add only the E-shop root. Example: a
    /// user with only MANAGER.ES.RUN gets just the E-shop node. Unlike CreateMenuItems, this method
    /// has no try block, so an exception propagates to the caller.
    /// </summary>
    public void CreateTreeItems(TreeItems treeItems)
    {
      bool isMarketingGranted = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.MARKETING|MANAGER.MARKETING.CHANGE");
      bool isSettingsGranted = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING|MANAGER.SETTING.CHANGE");
      bool isESGranted = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.ES.SETTING|MANAGER.ES.RUN|MANAGER.ES.HISTORY");
      
      //-------------------------------------------- MARKETING -----------------------------------------------
      if (isMarketingGranted || isSettingsGranted)
      {
          // root item ID=100001
          string key = "AboutBox.AgendTreeItem.Marketing";
          // Each node reads two localized strings derived from one base key: the tooltip from key
          // + ".ToolTip", and the keyword list from key + ".Keywords" by way of getKeywords.
          string tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
          string[] keywords = this.getKeywords(key);
          
          // Uses InstanceInfo.ModuleInstance.ModuleUniqueID (the instance handed to
          // InitInfrastructure) rather than this.ModuleUniqueID as CreateMenuItems does.
          treeItems.Items.Add(new TreeItemInfo(
                          InstanceInfo.ModuleInstance.ModuleUniqueID,   // module's unique id
                          AGENT_MANAGER_ID,                   // tree item id
                          -1,                     // parent item id (item will be on top level)
                          600,                    // position in parent item
                          InstanceInfo.Infrastructure.LanguageManager.GetString(932), // Marketing
                          tooltip,                      // tree item's tooltip 
                          keywords,                           // tree item's keywords
                          Properties.Resources.settings_blue  // tree item's image
                          ));

          // root item ID=11006 Statistics
          key = "AboutBox.AgendTreeItem.Statistics";
          tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
          keywords = this.getKeywords(key);

          // The statistics node sits under the marketing root through AGENT_MANAGER_ID, at
          // position 90.
          treeItems.Items.Add(new TreeItemInfo(
                          InstanceInfo.ModuleInstance.ModuleUniqueID,   // module's unique id
                          AGENT_MANAGER_STATS_ID,                   // tree item id
                          AGENT_MANAGER_ID,                     // parent item id
                          90,                    // position in parent item
                          InstanceInfo.Infrastructure.LanguageManager.GetString(2460),  // Stats
                          tooltip,                      // tree item's tooltip 
                          keywords,                           // tree item's keywords
                          Properties.Resources.ico_stats_15   // tree item's image
                          ));
        }


      //------------------------------------------ SETTINGS -----------------------------------------------
      if (isSettingsGranted)
      {
        // root item ID=2000
        string key = "AboutBox.AgendTreeItem.Settings";
        string tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
        string[] keywords = this.getKeywords(key);

        // Settings root on the top level at position 900; the two items after it attach to it by
        // OSSET_ID.
        treeItems.Items.Add(new TreeItemInfo(
                        InstanceInfo.ModuleInstance.ModuleUniqueID,   // module's unique id
                        OSSET_ID,                   // tree item id
                        -1,                     // parent item id (item will be on top level)
                        900,                    // position in parent item
                        InstanceInfo.Infrastructure.LanguageManager.GetString(290), // NASTAVENI
                        tooltip,                      // tree item's tooltip 
                        keywords,                           // tree item's keywords
                        Properties.Resources.nastaveni_strom
                        ));

        // zmena nastaveni
        key = "AboutBox.AgendTreeItem.GlobalSettings";
        tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
        keywords = this.getKeywords(key);

        // Child positions 900 and 910 order the global-settings node before the order-settings
        // node under the settings root.
        treeItems.Items.Add(new TreeItemInfo(
                        InstanceInfo.ModuleInstance.ModuleUniqueID,   // module's unique id
                        OSSET_NAST_ID,                   // tree item id
                        OSSET_ID,                     // parent item id
                        900,                    // position in parent item
                        InstanceInfo.Infrastructure.LanguageManager.GetString(2230),  // Globalni nastaveni
                        tooltip,                      // tree item's tooltip 
                        keywords,                           // tree item's keywords
                        Properties.Resources.globalni_nastaveni_strom
                        ));

        // nastaveni objednavek (cislovani, rezervace, SMS, darky)
        key = "AboutBox.AgendTreeItem.OrderSettings";
        tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
        keywords = this.getKeywords(key);

        treeItems.Items.Add(new TreeItemInfo(
                        InstanceInfo.ModuleInstance.ModuleUniqueID,   // module's unique id
                        OSSET_ORDERS_ID,                   // tree item id
                        OSSET_ID,                     // parent item id
                        910,                    // position in parent item
                        InstanceInfo.Infrastructure.LanguageManager.GetString(2231),  // Nastaveni objednavek
                        tooltip,                      // tree item's tooltip 
                        keywords,                           // tree item's keywords
                        Properties.Resources.globalni_nastaveni_strom
                        ));

        // root item ID=990 datova vymena (komunikace se serverem, nastaveni datove vymeny); on top level, because
        // the tree places the items of parent 990 before those of Settings (2000)
        key = "AboutBox.AgendTreeItem.DataExchange";
        tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
        keywords = this.getKeywords(key);

        treeItems.Items.Add(new TreeItemInfo(
                        InstanceInfo.ModuleInstance.ModuleUniqueID,   // module's unique id
                        OSSET_EXCHANGE_ID,                   // tree item id
                        -1,                     // parent item id (item will be on top level)
                        990,                    // position in parent item
                        InstanceInfo.Infrastructure.LanguageManager.GetString(1175),  // Datova vymena
                        tooltip,                      // tree item's tooltip 
                        keywords,                           // tree item's keywords
                        Properties.Resources.nastaveni_strom
                        ));
      }

      //------------------------------------------ E-shop ------------------------------------------
      if (isESGranted || isSettingsGranted)
      {
          // root item ID=100501
          string key = "AboutBox.AgendTreeItem.ES";
          string tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
          string[] keywords = this.getKeywords(key);

          // Added under the same condition structure as the marketing group, so settings rights
          // also expose it.
          treeItems.Items.Add(new TreeItemInfo(
                          InstanceInfo.ModuleInstance.ModuleUniqueID,   // module's unique id
                          AGENT_ES_MODULE_ID,                   // tree item id
                          -1,                     // parent item id (item will be on top level)
                          960,                    // position in parent item
                          InstanceInfo.Infrastructure.LanguageManager.GetString(3699),  // E-shop
                          tooltip,                      // tree item's tooltip 
                          keywords,                           // tree item's keywords
                          Properties.Resources.erp_16    // tree item's image
              ));
      }
    }

    /// <summary>
    /// Helper method to get keywords from dictionary
    /// </summary>
    /// <param name="key">Dictionary key</param>
    /// <returns>A field of token keywords or null</returns>
    private string[] getKeywords(string key)
    {
      // Adds the ".Keywords" suffix unless the key already contains "keywords" in any letter case,
      // and inserts a dot first when the key lacks a trailing one. Example:
      // "AboutBox.AgendTreeItem.ES" becomes "AboutBox.AgendTreeItem.ES.Keywords", while
      // "X.Keywords" is looked up unchanged.
      if (!key.ToLower().Contains("keywords"))
      {
        if (!key.EndsWith("."))
          key += ".";
        key += "Keywords";
      }
      string keywords = InstanceInfo.Infrastructure.LanguageManager.GetString(key);

      if (!string.IsNullOrEmpty(keywords))
      {
        // Commas, with or without one following space, are turned into semicolons so that a single
        // Split handles all three separators. Example: "a, b,c;d" becomes "a;b;c;d" and then
        // {"a","b","c","d"}. Doubled or trailing separators yield empty elements, and a space
        // after a semicolon stays part of the next word.
        keywords = keywords.Replace(", ", ";").Replace(',', ';');
        string[] result = keywords.Split(';');

        return result;
      }
      else
        return null;
    }


    /// <summary>
    /// Adds nothing, so this module contributes no toolbars.
    /// </summary>
    public void CreateToolBars(ToolBars toolBars)
    {
       
    }

    /// <summary>
    /// Method called for creation of the instance of module's form/control
    /// </summary>
    /// <returns>Success of creating the instance</returns>
    public bool CreatingInstance()
    {
      // Lazily builds the control only when none is held, so repeated calls keep the same control;
      // the method always reports success.
      if (InstanceInfo.Instance == null)
        InstanceInfo.Instance = new ModuleControl();
      return true;
    }

    /// <summary>
    /// Method called when the instance of module's form/control should be shown in module's client area
    /// </summary>
    /// <param name="clientArea">Container where the form/control should be shown</param>
    /// <returns>Success of showing operation</returns>
    public bool Show(System.Windows.Forms.ScrollableControl clientArea)
    {
      // Dereferences the shared instance, so it throws NullReferenceException if called before
      // CreatingInstance or after DisposingInstance.
      InstanceInfo.Instance.Dock = System.Windows.Forms.DockStyle.Fill;
      return true;
    }

    /// <summary>
    /// Method called when the module is being unloaded
    /// </summary>
    /// <returns>Success of unloading operation</returns>
    public bool DisposingInstance()
    {
      // Only drops the shared reference; the control's Dispose is not called here, and the next
      // CreatingInstance builds a fresh ModuleControl.
      InstanceInfo.Instance = null;
      return true;
    }

    /// <summary>
    /// Method called for invoking methods that others modules specify in their manifests (main window doesn't support invoking)
    /// </summary>
    /// <param name="methodName">Method name</param>
    /// <param name="parameters">Array of parameters</param>
    /// <returns>Should return a value that delegate returns, or null</returns>
    public object InvokeMethod(string methodName, params object[] parameters)
    {
      // A new MethodInvoker is created for every call, and its return value is passed through
      // unchanged.
      MethodInvoker invoker = new MethodInvoker();
      return invoker.InvokeMethod(methodName, parameters);
    }

    #endregion

    private void GetRestrictions()
    {
        try
        {
            // Reads the lower-case infrastructure member but assigns the Infrastructure member. It
            // assigns only when the former is null, so whichever caller sets it first keeps its
            // value. Any exception is logged and swallowed.
            if( MSRestrictions.Instance.infrastructure == null )
                MSRestrictions.Instance.Infrastructure = InstanceInfo.Infrastructure;
        }
        catch ( Exception ex)
        {
            ProtocolSender.Instance.LogException( ex, InstanceInfo.Infrastructure );
        }
    }


    /// <summary>
    /// The download starts only when the confirmation form returns OK. Any other result does
    /// nothing, and any exception is logged.
    /// </summary>
    private void AskForDownload()
    {
      try
      {
        DownloadNewManagerVersionForm main = new DownloadNewManagerVersionForm();
        
        if (main.ShowDialog() == DialogResult.OK)
          this.DownloadNewManagerVersion();
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }
    /// <summary>
    /// Checked by the download loop both in its condition and inside the body; it is reset to false
    /// just before every download starts.
    /// </summary>
    private bool _ExitThread = false;
    /// <summary>
    /// Size in bytes of the buffer each Read call fills during a download.
    /// </summary>
    private static readonly int DEF_PACKET_LENGTH = 2048;
    /// <summary>
    /// Sets up the secure protocols before any web call, then asks the update service for the best
    /// file for this application on the "public" channel. If a file comes back, it asks where to
    /// save it, streams it to disk with progress, and offers to run it. Running it exits the
    /// application. Every exception ends up in the outer catch, which only logs it.
    /// </summary>
    private void DownloadNewManagerVersion()
    {
      WaitFormHelper whForm = null;
      try
      {
        SecureCommunicationManager.SetupSecurityProtocols();
        whForm = new WaitFormHelper(InstanceInfo.Infrastructure, false);
        whForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(2453)); // Aktualizace informaci, vyckejte prosim...
        whForm.Show();
        // With a maximum of 1, the bar works as a single-step indicator: it is set to 1 when the
        // service call returns and back to 0 before it is reused for the download.
        whForm.SetProgressBarMaxValue(1);

        string filename = string.Empty;
        cz.inshop.www.ProductsUpdatingService ups = new cz.inshop.www.ProductsUpdatingService();
        ups.AllowAutoRedirect = true;

        Version ver = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
        cz.inshop.www.FileObject file = ups.GetBestUpdatingFile(CHECKUPDATE_APPNAME, string.Format("{0}.{1}.{2}.{3}", ver.Major, ver.Minor, ver.Build, ver.Revision), "public");
        
        whForm.SetProgressBarValue(1);
        whForm.Hide();
        whForm.SetProgressBarValue(0);
       
        if (file != null)
        {                         
          SaveFileDialog sfd = new SaveFileDialog();

          if (file.URL.ToLower().StartsWith("www"))
            file.URL = "http://" + file.URL;

          Uri fileUri = new Uri(file.URL);

          // The suggested file name, default extension and filter all come from the last segment
          // of the URI's local path.
          sfd.FileName = System.IO.Path.GetFileName(fileUri.LocalPath);
          sfd.DefaultExt = System.IO.Path.GetExtension(fileUri.LocalPath);
          sfd.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2456);
          sfd.Filter = "*." + sfd.DefaultExt + "|*." + sfd.DefaultExt;
          if (sfd.ShowDialog() == DialogResult.OK)
          {
            System.Net.WebRequest wr = System.Net.WebRequest.Create(file.URL);
            System.Net.HttpWebResponse hwr = wr.GetResponse() as System.Net.HttpWebResponse;
            System.IO.Stream stream = hwr.GetResponseStream();
            System.IO.FileStream fs = new System.IO.FileStream(sfd.FileName, System.IO.FileMode.Create);

            long currentProgressValue = hwr.ContentLength;
            
            // The response's ContentLength becomes the bar maximum, so the bar tracks bytes
            // written against the size the server reports.
            whForm.SetProgressBarMaxValue((int)hwr.ContentLength);

            whForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(2455)); // Stahuji prosim, vyckejte ...
            whForm.Show();

            byte[] buffer = new byte[DEF_PACKET_LENGTH];
            this._ExitThread = false;
            int bytesRead = 0;
            try
            {
              // Reads chunks of up to DEF_PACKET_LENGTH bytes until Read returns 0 or _ExitThread
              // is set. The bar is updated from the file position before each chunk is written, so
              // it shows the bytes written before the current chunk.
              while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0 && !_ExitThread)
              {
                whForm.SetProgressBarValue((int)fs.Position);
                if (_ExitThread)
                {
                  break;
                }

                fs.Write(buffer, 0, bytesRead);
              }

              // Set only when the loop finishes without an exception; if it throws, the finally
              // below still runs, and then the outer catch logs the error with no launch prompt.
              filename = sfd.FileName;
            }
            finally
            {
              // Everything is closed before the launch prompt, so the saved file is complete on
              // disk and no longer held open when it is started.
              whForm.Hide();
              whForm.Dispose();

              stream.Close();
              hwr.Close();

              fs.Close();
              fs.Dispose();
            }


            // On Yes, the saved file is started with its own folder as the working directory, and
            // the application then exits.
            if (StandardHTMLDialog.Show(
                  InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                  InstanceInfo.Infrastructure.LanguageManager.GetString(2457),
                  MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
              System.Diagnostics.Process runProc = new System.Diagnostics.Process();
              runProc.StartInfo.FileName = filename;
              runProc.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(filename);
              runProc.Start();
              Application.Exit();
            }
          }
        }
        else
        {
          // A null result from the service leads only to this informational message.
          StandardHTMLDialog.Show(
                InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                InstanceInfo.Infrastructure.LanguageManager.GetString(2458),
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
      finally
      {
        // Runs on every path out of the method, including the no-file branch and the
        // logged-exception path.
        if (whForm != null)
          whForm.Dispose();
      }
    }
    /// <summary>
    /// Returns true whenever the update service returns a file for the running build, and uses a
    /// 10000 ms request timeout.
    /// </summary>
    private bool IsNewManagerVersionAvailable()
    {
      try
      {
        string filename = string.Empty;
        cz.inshop.www.ProductsUpdatingService ups = new cz.inshop.www.ProductsUpdatingService();
        ups.AllowAutoRedirect = true;
        ups.Timeout = 10000;

        Version ver = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
        
        string revision = ver.Revision.ToString();

        // Revisions 9998 and 9999 are sent as "-2" and "-1". Example: 5.0.12.9999 is sent as
        // "5.0.12.-1", and any other revision is sent as its own number.
        if (ver.Revision == 9998)
          revision = "-2";
        else if (ver.Revision == 9999)
          revision = "-1";

        cz.inshop.www.FileObject file = ups.GetBestUpdatingFile(CHECKUPDATE_APPNAME, string.Format("{0}.{1}.{2}.{3}", ver.Major, ver.Minor, ver.Build, revision), "public");
        
        return file != null;
      }
      catch (Exception ex)
      {
        // On failure, the user sees the error message and is asked whether to retry. Yes calls
        // this method again, with a new service proxy and a new attempt, and each further failure
        // asks again. No returns false.
        if (StandardHTMLDialog.Show(
              InstanceInfo.Infrastructure.LanguageManager.GetString(0),
              InstanceInfo.Infrastructure.LanguageManager.GetString(3848) + "\n\n" + ex.Message,
              MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          return IsNewManagerVersionAvailable();

        return false;
      }
    }
  }
}
