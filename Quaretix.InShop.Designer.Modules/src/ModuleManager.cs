/*
 * Loads designer modules from the dll files in a directory and keeps one ModuleInfo record for
 * each. It creates, shows, calls and disposes each module's instance on demand. LoadModules builds
 * every module once to collect its menu, tree and toolbar items, widgets, keywords and editing
 * control factories, then drops the instance so CreateModuleInstance can rebuild it later, while
 * CheckAndDisposeModulesCount limits how many standard-mode instances stay alive. ShowModule asks
 * the host through OnClientAreaNeeded where to place a module and attaches its control a moment
 * later on a timer. Dock panels, toolbars and menu items are built into the ToolStrips, MenuStrip
 * and ToolStripContainer the host assigns, and their layout is stored in SQLConfig through
 * LoadSettings and SaveSettings. Calls to modules go through InvokeModuleMethod, which sends calls
 * addressed to the core module ID to the host's OnCoreActionArrived handler.
 */
namespace Quaretix.InShop.Designer.Modules {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.IO;
    using System.Windows.Forms;
    using System.Drawing;
    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.Designer.Modules.Menu;
    using Quaretix.InShop.Designer.GUI.Components;
    
    /// <summary>
    /// The host must assign ModulesDirectory, DesignerInfrastructure, MenuStrip, ToolStripContainer
    /// and the three side ToolStrips before loading modules or creating dock panels and toolbars,
    /// because those members are used here without null checks.
    /// </summary>
    public class ModuleManager {

        //list of all loaded modules
        private List<ModuleInfo> modules;

        //list of MenuItems
        private MenuItems menuItems;
        
        //list of TreeItems
        private TreeItems treeItems;
        
        //list of ToolBars
        private ToolBars toolBars;
        
        //Directory where exist "Module" (interfaces) dll files
        private string modulesDirectory;

        //name of a core module
        private string coreModuleName;

        //unique id of a core module
        private Guid coreModuleUniqueID;

        //interModuleMethodInvoker, when InvokeModuleMethod is called, new instance of InterModuleMethodInvoker is created
        private InterModuleMethodInvoker interModuleMethodInvoker;

        //DesignerInfrastructure
        private DesignerInfrastructure designerInfrastructure;

        //left ToolStrip provided by designer (ToolStripPanel)
        private ToolStrip leftToolStrip;

        //bottom ToolStrip provided by designer (ToolStripPanel)
        private ToolStrip bottomToolStrip;

        //right ToolStrip provided by designer (ToolStripPanel)
        private ToolStrip rightToolStrip;

        //ToolStripContainer provided by designer (ToolStripContainer, it is the 'mother' for everything ToolStrip on bit)
        private ToolStripContainer toolStripContainer;

        //menuStrip provided by designer
        private MenuStrip menuStrip;

        //timer for asynchronous showing of modules
        private Timer asyncShowTimer;

        //List of all DockPanels already activated
        private List<DockPanelInfo> dockPanels;

        //Key for save DockPanels settings
        private const string DOCK_PANEL_KEY_NAME = "CORE_DOCK_PANELS";

        //registered editing control factories, by edited type and key
        private Dictionary<Type, Dictionary<string, object>> _editingControlFactoriesByType;

        //number of allowed loaded modules when we want to unload some modules from memoty
        private int maxLoadedModules = 10;

        //module currently shown in the client area
        private Guid currentClientAreaModule = Guid.Empty;

        //speed of dock panel sliding
        private float slidingSpeed = 2.5f;

        //true while settings are being loaded or saved
        private bool loadingSettings = false;

        //client area where the current module is shown
        private ScrollableControl currentModuleClientArea = null;

        //Delegate for Loading module notifications
        public delegate void ModuleLoad(object sender, ModuleLoadEventArgs e);

        //delegate for getting a client area for loading modules
        public delegate void ClientAreaNeeded(object sender, DesignerModuleLayoutType mi, ref ScrollableControl clientArea);

        //delegate for calling core methods from modules
        public delegate void CoreActionArrived(object sender, string methodName, ref object result, params object[] parameters);

        // -------------------------------------------------------    cache    ----------------------------
        private List<IDashBoardWidget> widgets = new List<IDashBoardWidget>();
        /// <summary>
        /// Returns the live list, not a copy; LoadModules clears and refills this same list, so a
        /// caller holding it sees the new contents.
        /// </summary>
        public List<IDashBoardWidget> GetWidgets() {
            return this.widgets;
        }

        /// <summary>
        /// Built lazily by initIntegratedModules on first use and never rebuilt, so modules added
        /// to the modules list afterwards are not included.
        /// </summary>
        private List<ModuleInfo> integratedModules;

        // -------------------------------------------------------   - events ----------------------------

        //event fired while modules are being loaded
        public event ModuleLoad OnModuleLoading;

        //event fired when a module calls a core method
        public event CoreActionArrived OnCoreActionArrived;

        //Event for getting a main client area for loading modules
        public event ClientAreaNeeded OnClientAreaNeeded;

        /// <summary>
        /// constructor
        /// </summary>
        public ModuleManager() {
            // All collections start empty; the InterModuleMethodInvoker receives this manager, and
            // modules get it through InitInfrastructure so they can call back into it.
            modules = new List<ModuleInfo>();
            dockPanels = new List<DockPanelInfo>();
            menuItems = new MenuItems();
            treeItems = new TreeItems();
            toolBars = new ToolBars();
            interModuleMethodInvoker = new InterModuleMethodInvoker(this);
            // One-shot timer: ShowModule enables it after choosing a client-area module and the
            // tick handler disables it first, so each enable gives one attach about 50 ms later; a
            // second ShowModule before the tick only changes which module that tick attaches.
            asyncShowTimer = new Timer();
            asyncShowTimer.Interval = 50;
            asyncShowTimer.Tick += new EventHandler(asyncShowTimer_Tick);

            //Pro vypnutí události ItemChanged na dockpanelech pokud se nenačetly nastavení, protože nastavení se načte v OnLoad a tedy bych v metodě ItemChanged skákal zpátky pro uložení velikosti..
            IsSettingsLoaded = false;
        }
        
        //timer pro async zobrazení modulů (snaha vetší rychlosti zobrazení)
        private void asyncShowTimer_Tick(object sender, EventArgs e) {
            // Disabled before any work so the tick runs once per enable; the module attached is
            // whatever currentClientAreaModule holds at tick time, into the
            // currentModuleClientArea that ShowModule stored.
            asyncShowTimer.Enabled = false;
            ModuleInfo moduleInfo = GetModuleInfo(currentClientAreaModule);
            if (moduleInfo != null) {
                if (moduleInfo.ModuleInstance != null && moduleInfo.ModuleInstance.ClientInstance != null) {
                    // Skips the attach if the control was disposed between scheduling and the
                    // tick, for example through DisposeModuleInstance.
                    if (currentModuleClientArea != null && !moduleInfo.ModuleInstance.ClientInstance.IsDisposed) {
                        currentModuleClientArea.Controls.Add(moduleInfo.ModuleInstance.ClientInstance);

                        if (moduleInfo.ModuleInstance != null && moduleInfo.ModuleInstance.ClientInstance != null &&
                            !moduleInfo.ModuleInstance.ClientInstance.IsDisposed) {
                            moduleInfo.ModuleInstance.ClientInstance.Visible = true;
                            // Index 0 puts the module control at the front of the client area's
                            // z-order, above other client-area module controls still parented
                            // there.
                            currentModuleClientArea.Controls.SetChildIndex(moduleInfo.ModuleInstance.ClientInstance, 0);
                            
                            if (moduleInfo.ModuleInstance.ClientInstance.CanFocus) {
                                // The module gets the first chance to set focus through its
                                // "ActivateControl" method; only when the result is anything other
                                // than boolean true, a null result included, is the whole client
                                // control focused.
                                object hasFocus = moduleInfo.ModuleInstance.InvokeMethod("ActivateControl");
                                if (!(hasFocus is Boolean && (Boolean)hasFocus == true)) {
                                    moduleInfo.ModuleInstance.ClientInstance.Focus();
                                }
                            }
                        }
                    }
                }
            }

            // Ends the wait cursor that ShowModule set; ShowModule restores its saved cursor in
            // its own finally block, so this reset covers the delayed attach.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns true if settings are loaded, false otherwise
        /// </summary>
        public bool IsSettingsLoaded { get; set; }

        /// <summary>
        /// Registers an editing control factory with this ModuleManager. Editing controls may be (and usually are) implemented within any module, and are used for editing of an arbitrary object (or type of object). When calling these editing controls, the calling code shall specify a key that describes what object type it wants to edit, and if such factory is registered with this ModuleManager it will be constructed and returned to the caller.
        /// </summary>
        /// <typeparam name="T">Type of object the editing control edits</typeparam>
        /// <param name="key">Key corresponding to the purpose of the editing control. When the caller wants to get the control, it passes the key in to the GetEditingControlFactory method</param>
        /// <param name="factory">Factory instance which constructs the editing control</param>
        public void RegisterEditingControlFactory<T>(string key, IEditingControlFactory<T> factory) {
            // Both arguments are required, and an empty key throws ArgumentNullException the same
            // way a null key does.
            if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("key");
            if (factory == null) throw new ArgumentNullException("factory");
            // Created on the first registration; GetEditingControlFactory treats the still-null
            // dictionary as "nothing registered".
            if (_editingControlFactoriesByType == null) _editingControlFactoriesByType = new Dictionary<Type, Dictionary<string, object>>();
            Type requestedType = typeof(T);
            Dictionary<string, object> factoriesByKey = null;
            if (_editingControlFactoriesByType.ContainsKey(requestedType)) factoriesByKey = _editingControlFactoriesByType[requestedType];
            else {
                // The keys for each edited type compare case-insensitively under the current
                // culture, so "Detail" and "detail" name the same slot.
                factoriesByKey = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                _editingControlFactoriesByType.Add(requestedType, factoriesByKey);
            }
            // Dictionary.Add throws ArgumentException when a factory with the same key, ignoring
            // case, is already registered for T; nothing here replaces or removes a registration.
            factoriesByKey.Add(key, factory);
        }

        /// <summary>
        /// Gets an editing control factory which can construct and return an editing control that edits an object of the specified type
        /// </summary>
        /// <typeparam name="T">Type of object for which to search for editing control</typeparam>
        /// <param name="key">Key specifying what editing control should be returned</param>
        /// <returns>EditingControlFactory which can construct the requested editing control, or null if no such factory exists</returns>
        public IEditingControlFactory<T> GetEditingControlFactory<T>(string key) {
            // Lookup uses the exact type T, so a factory registered for a base class or an
            // interface is not found when a derived type is asked for.
            if (_editingControlFactoriesByType == null) return null;
            Type requestedType = typeof(T);
            if (!_editingControlFactoriesByType.ContainsKey(requestedType)) {
                return null;
            }
            Dictionary<string, object> factoriesByKey = _editingControlFactoriesByType[requestedType];
            if (!factoriesByKey.ContainsKey(key)) return null;
            object fac = factoriesByKey[key];
            // Factories are stored as object so one outer dictionary can hold them for any T; the
            // type test still guards the cast and gives null instead of throwing.
            if (fac is IEditingControlFactory<T>)
                return (IEditingControlFactory<T>)fac;
            return null;
        }
        /// <summary>
        /// creates instances of all modules
        /// </summary>
        public void LoadModules() {
            // ModulesDirectory must name an existing directory that holds at least one dll, or
            // ENoModulesFound is thrown before anything is cleared.
            if (!Directory.Exists(modulesDirectory)) throw new ENoModulesFound();
            
            // Only the top level of the directory is searched, and every dll found is loaded,
            // whether or not it contains a module.
            string[] fileNames = Directory.GetFiles(modulesDirectory, "*.dll");
            int numb = 0;

            if (fileNames.Length == 0) throw new ENoModulesFound();


            // Only the widgets from an earlier call are cleared; menu items, tree items, toolbars
            // and the modules list are not, so a second LoadModules call appends a second set.
            widgets.Clear();
            //load all interface dll's and create an instance of it, then disponse loaded module
            foreach(string item in fileNames) {
                numb++;
                
                // The progress callback runs before each file is loaded, and numb is 1-based: for
                // 4 files the handler sees 1/4, 2/4, 3/4 and then 4/4.
                if (OnModuleLoading != null) OnModuleLoading(this, new ModuleLoadEventArgs(numb, fileNames.Length, item));

                // CreateModuleInstance later reuses mi.AssemblyInstance, or calls LoadFrom on the
                // same path again once that reference has been cleared.
                Assembly assembly = Assembly.LoadFrom(item);

                //all public class types of the loaded dll

                Type[] types = null;
                try {
                    // If the types of a dll cannot all be resolved, the whole load stops: the
                    // exception is rethrown with the file name, and later files are not processed.
                    types = assembly.GetTypes();
                    
                } catch (ReflectionTypeLoadException exception2) {
                    // http://support.microsoft.com/kb/919614/#- SECTION0051001000000000000000
                    //Pro vice infromací pouze vypiš zprávu, ale findi SECTION0051001000000000000000 pro více infrmaci..
                    string loadProblems = string.Empty;
                    // ReSharper disable AssignNullToNotNullAttribute
                    if (exception2.LoaderExceptions != null) {
                        // Puts each loader exception message on its own line so the rethrown
                        // TypeLoadException lists every failure, not just the first one.
                        foreach (Exception loaderException in exception2.LoaderExceptions) {
                            loadProblems += loaderException.Message + "\r\n";
                        }
                    }
                    // ReSharper restore AssignNullToNotNullAttribute
                    throw new TypeLoadException("Při načítání typů z modulu " + item + " došlo k chybě: " + exception2.Message + "\r\n" + loadProblems, exception2);
                } catch (TypeLoadException exception3) {
                    throw new TypeLoadException("Při načítání typů z modulu " + item + " došlo k chybě: " + exception3.Message, exception3);
                }

                try {
                    // In each dll, only the first public, non-abstract type that implements
                    // IDesignerModule becomes a module; the break below skips any other module
                    // types in the same file.
                    foreach (Type type in types) {

                        //if the current class implements interface Quaretix.InShop.Designer.Modules.IDesignerModule, load it as a GUI module
                        if (type.IsPublic && !type.IsAbstract)
                            if (type.GetInterface("Quaretix.InShop.Designer.Modules.IDesignerModule") != null) {
                                ModuleInfo mi = new ModuleInfo();
                                mi.AssemblyInstance = assembly;
                                // This instance is temporary and is dropped below, so each
                                // module's constructor and InitInfrastructure run here once and
                                // again each time CreateModuleInstance rebuilds it.
                                mi.ModuleInstance = (IDesignerModule)Activator.CreateInstance(type);
                                // InitInfrastructure runs before any module property is read, in
                                // the same order that CreateModuleInstance and
                                // CreatePermanentModules use.
                                mi.ModuleInstance.InitInfrastructure(designerInfrastructure, mi.ModuleInstance, interModuleMethodInvoker);
                                mi.ModuleFileName = item;
                                mi.ModuleName = mi.ModuleInstance.ModuleName;
                                mi.ModuleUniqueID = mi.ModuleInstance.ModuleUniqueID;
                                mi.InstanceType = mi.ModuleInstance.InstanceType;
                                mi.LayoutType = mi.ModuleInstance.LayoutType;
                                // IsIntegrated is stored on the record because the instance is
                                // discarded below; initIntegratedModules depends on this flag when
                                // ModuleInstance is null.
                                mi.IsIntegrated = mi.ModuleInstance is IIntegratedModule;

                                // create menu items, tree items, toolbars etc. only for allowed modules
                                bool createIntegration = true;
                                // A restricted module adds menu items, tree items and toolbars
                                // only when the user is an admin or a merchant, or has a right to
                                // at least one of its function classes; either way it is still
                                // registered and can be invoked.
                                if (mi.ModuleInstance is IRestrictedDesignerModule) {
                                    Account account = designerInfrastructure.Session.UserAccount;
                                    if (account.IsAdmin || account.IsMerchant) {
                                        createIntegration = true;
                                    } else {
                                        string[] functionClasses = (mi.ModuleInstance as IRestrictedDesignerModule).FunctionClasses;
                                        createIntegration = designerInfrastructure.BusinessCore.UserHasRightToAnyOfFunctionsExecute(functionClasses);
                                    }
                                }

                                if (createIntegration) {
                                    mi.ModuleInstance.CreateMenuItems(menuItems);
                                    mi.ModuleInstance.CreateTreeItems(treeItems);
                                    mi.ModuleInstance.CreateToolBars(toolBars);
                                }

                                
                                
                                // Keywords come from the module itself when it implements
                                // IDesignerModuleEx and returns non-null; otherwise they come from
                                // the language string "<ModuleName>.Keywords".
                                if (mi.ModuleInstance is IDesignerModuleEx) mi.Keywords = (mi.ModuleInstance as IDesignerModuleEx).GetKeywords();
                                if (mi.Keywords == null) {
                                    string keywords = designerInfrastructure.LanguageManager.GetString(mi.ModuleName + ".Keywords");
                                    if (!string.IsNullOrEmpty(keywords)) {
                                        // Both ", " and "," become separators. Example: "orders,
                                        // invoices,stock" becomes "orders;invoices;stock" and
                                        // splits into three words. With a double space after a
                                        // comma, one space stays at the start of the next word.
                                        keywords = keywords.Replace(", ", ";").Replace(',', ';');
                                        mi.Keywords = keywords.Split(';');
                                    }
                                }

                                // The widgets are created from the temporary instance and stay in
                                // widgets after that instance is dropped.
                                if (mi.ModuleInstance is IDashBoardWidgetProvider) {
                                    widgets.AddRange((mi.ModuleInstance as IDashBoardWidgetProvider).CreateWidgets());
                                }

                                // The module is asked to register its editing control factories
                                // while its temporary instance still exists.
                                if (mi.ModuleInstance is IEditingControlProvider) {
                                    (mi.ModuleInstance as IEditingControlProvider).RegisterEditingControlFactories();
                                }

                                // A null ModuleInstance marks the module as not running;
                                // ShowModule, InvokeModuleMethod and getIntegratedItemEditorTabs
                                // rebuild it on demand through CreateModuleInstance.
                                mi.ModuleInstance = null;
                                
                                modules.Add(mi);

                                // Stops scanning this dll's types after the first module type.
                                break;
                            }
                    }
                } catch (TypeLoadException exception) {
                    // Errors raised while building or querying a module are rethrown with the dll
                    // named in the message. A TypeLoadException keeps the original as its inner
                    // exception; a ReflectionTypeLoadException keeps it as the only entry of
                    // LoaderExceptions.
                    throw new TypeLoadException("Chyba při načítání modulu: " + item, exception);
                } catch (ReflectionTypeLoadException exception2) {
                    throw new ReflectionTypeLoadException(null, new Exception[] { exception2 }, "Chyba při načítání modulu: " + item);
                }
            }
            
            //sortni polozky menu a tree
            menuItems.SortItemsByRank();
            // Menu and tree items are sorted once, after all modules have added theirs; toolbars
            // are not sorted.
            treeItems.SortItemsByRank();
        }

        /// <summary>
        /// Create Instance of a module
        /// </summary>
        /// <param name="moduleID">module ID</param>
        /// <param name="dataNeeded">true if data are needed, otherwise false</param>
        public void CreateModuleInstance(Guid moduleID, bool dataNeeded) {
            // Shorthand that always builds the module's control (controlNeeded true).
            CreateModuleInstance(moduleID, true, dataNeeded);
        }

        /// <summary>
        /// Create Instance of a module
        /// </summary>
        /// <param name="moduleID">module ID</param>
        /// <param name="controlNeeded">true if control is needed, otherwise false</param>
        /// <param name="dataNeeded">true if data are needed, otherwise false</param>
        public void CreateModuleInstance(Guid moduleID, bool controlNeeded, bool dataNeeded) {
            // Does nothing when the ID matches no loaded module, which includes the core ID, or
            // when the module already has an instance.
            foreach (ModuleInfo item in modules) {
                if (item.ModuleUniqueID == moduleID) {
                    if (item.ModuleInstance == null) {

                        // AssemblyInstance is null after DisposeModuleInstance, so the dll is
                        // loaded again from ModuleFileName.
                        if (item.AssemblyInstance == null) item.AssemblyInstance = Assembly.LoadFrom(item.ModuleFileName);

                        Type[] subtypes = item.AssemblyInstance.GetTypes();

                        foreach (Type subtype in subtypes) {
                            // Uses the same first-match rule as LoadModules, so the same type is
                            // chosen as at load time as long as the dll has not changed.
                            if (subtype.IsPublic && !subtype.IsAbstract)
                                if (subtype.GetInterface("Quaretix.InShop.Designer.Modules.IDesignerModule") != null) {
                                    item.ModuleInstance = (IDesignerModule)Activator.CreateInstance(subtype);
                                    item.ModuleInstance.InitInfrastructure(designerInfrastructure, item.ModuleInstance, interModuleMethodInvoker);

                                    // With controlNeeded false the module gets its infrastructure
                                    // but no CreatingInstance call, and EnsureModuleClientInstance
                                    // builds the control later if ClientInstance is still null.
                                    // dataNeeded reaches only modules that implement
                                    // IDesignerModuleEx2.
                                    if (controlNeeded) {
                                        if (item.ModuleInstance is IDesignerModuleEx2)
                                            (item.ModuleInstance as IDesignerModuleEx2).CreatingInstance(dataNeeded);
                                        else
                                            item.ModuleInstance.CreatingInstance();
                                    }
                                    // This timestamp lets CheckAndDisposeModulesCount find the
                                    // oldest instance, which it disposes first.
                                    item.InstantiedIn = DateTime.Now;

                                    // Runs after the new instance counts toward the limit. With
                                    // the default limit of 10, creating an eleventh standard-mode
                                    // instance disposes one of the older ones.
                                    CheckAndDisposeModulesCount();

                                    return;
                                }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// destroys instance of a module
        /// </summary>
        /// <param name="moduleID">Module id which should be destroyed</param>
        public void DisposeModuleInstance(Guid moduleID) {
            // Keeps the ModuleInfo record so the module can be built again; only the instance, its
            // control and the assembly reference are released. Unknown IDs and modules without an
            // instance are ignored.
            ModuleInfo moduleInfo = GetModuleInfo(moduleID);
            if (moduleInfo != null) {
                if (moduleInfo.ModuleInstance != null) {
                    // The module is told first, while its control still exists; the control is
                    // then disposed directly, which also takes it out of the client area it may
                    // still sit in.
                    moduleInfo.ModuleInstance.DisposingInstance();
                    if (moduleInfo.ModuleInstance.ClientInstance != null) moduleInfo.ModuleInstance.ClientInstance.Dispose();
                    moduleInfo.ModuleInstance = null;

                    // With AssemblyInstance cleared, CreateModuleInstance calls LoadFrom again;
                    // dropping the reference does not unload the assembly from the process.
                    moduleInfo.AssemblyInstance = null;
                }
            }
        }

        /// <summary>
        /// destroys instances of all modules
        /// </summary>
        public void DisposeModuleInstances() {
            // Takes entry 0 on each pass and removes it, so the loop ends with an empty list.
            // Unlike DisposeModuleInstance, the module records are removed too, so GetModuleInfo
            // and InvokeModuleMethod find nothing until LoadModules runs again.
            while (modules.Count > 0) {
                ModuleInfo modInfo = modules[0];
                if (modInfo.ModuleInstance != null) {
                    modInfo.ModuleInstance.DisposingInstance();
                    if (modInfo.ModuleInstance.ClientInstance != null) modInfo.ModuleInstance.ClientInstance.Dispose();
                    modInfo.ModuleInstance = null;

                    modInfo.AssemblyInstance = null;
                }

                modules.Remove(modInfo);

                modInfo = null;
            }
            modules.Clear();
        }

        /// <summary>
        /// shows a module client control
        /// </summary>
        /// <param name="moduleID">Module id which should be shown</param>
        public void ShowModule(Guid moduleID) {
            // The same as passing no tree item: no node is selected, no action runs, and data is
            // loaded.
            ShowModule(moduleID, null);
        }
        
        /// <summary>
        /// shows a module client control
        /// </summary>
        /// <param name="moduleID">Module id which should be shown</param>
        /// <param name="selectedTreeItemInfo">Instance of a selected tree item info</param>
        public void ShowModule(Guid moduleID, TreeItemInfo selectedTreeItemInfo) {
            // The wait cursor stays on through the synchronous part; the outer finally restores
            // the saved cursor, and the timer tick resets it to Default after the delayed attach.
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

             try {
                // moduleID must belong to a loaded module or be the core ID; the core ID gives a
                // record without an instance.
                ModuleInfo thisModuleInfo = GetModuleInfo(moduleID);
                // Only one client-area module is visible at a time. Every other running
                // client-area module whose control is visible gets "HidingModule" and is hidden,
                // even when the requested module is already the current one.
                if (thisModuleInfo.LayoutType == DesignerModuleLayoutType.ClientArea) {
                    foreach (ModuleInfo item in modules) {
                        if (item.ModuleUniqueID != moduleID && item.ModuleInstance != null && item.ModuleInstance.ClientInstance != null &&
                            item.LayoutType == DesignerModuleLayoutType.ClientArea) {
                            if (item.ModuleInstance.ClientInstance.Visible) {
                                item.ModuleInstance.InvokeMethod("HidingModule");
                                item.ModuleInstance.ClientInstance.Visible = false;
                            }
                        }
                    }

                }

                // Shortcut when the module is already current: its control is not re-parented and
                // the timer is not started. It only forwards the tree selection and the action,
                // refreshes data and makes the control visible again.
                if (currentClientAreaModule == thisModuleInfo.ModuleUniqueID) {
                    if (selectedTreeItemInfo != null && thisModuleInfo != null && thisModuleInfo.ModuleInstance != null) {
                        // pokud je nutné, zrealizuj každý krok
                        EnsureModuleClientInstance(thisModuleInfo, true);
                        thisModuleInfo.ModuleInstance.InvokeMethod("ContentTreeNodeSelected", selectedTreeItemInfo);
                    }

                    if (selectedTreeItemInfo != null && !string.IsNullOrEmpty(selectedTreeItemInfo.TempAction)) {
                        // TempAction is sent through the module's "doaction" method after the node
                        // selection, so the module already knows the selected node when the action
                        // runs.
                        InvokeModuleMethod(thisModuleInfo.ModuleUniqueID, "doaction", selectedTreeItemInfo.TempAction);
                    }

                    if (thisModuleInfo != null && thisModuleInfo.ModuleInstance != null && thisModuleInfo.ModuleInstance is IDesignerModuleEx2) {
                        (thisModuleInfo.ModuleInstance as IDesignerModuleEx2).EnsureData();
                    }


                    if (thisModuleInfo.ModuleInstance != null && thisModuleInfo.ModuleInstance.ClientInstance != null &&
                            !thisModuleInfo.ModuleInstance.ClientInstance.Visible) {
                        thisModuleInfo.ModuleInstance.ClientInstance.Visible = true;
                    }

                    return;

                }

                // Layout of the module with this fixed ID is suspended for the whole show sequence
                // and resumed in the inner finally, so the two calls stay paired even if showing
                // fails.
                interModuleMethodInvoker.InvokeModuleMethod(new Guid("D40896FB-AA00-49a7-8EC1-ECAE60CABE7B"), "SuspendLayout");
     
                try {
                    if (thisModuleInfo != null) {
                        bool dataNeeded = true;
                        // When the tree item carries a TempAction the module is built without
                        // initial data, because the action runs right afterwards; otherwise data
                        // is loaded when the module is built.
                        if (selectedTreeItemInfo != null && !string.IsNullOrEmpty(selectedTreeItemInfo.TempAction)) dataNeeded = false;
                        if (thisModuleInfo.ModuleInstance == null) 
                            CreateModuleInstance(thisModuleInfo.ModuleUniqueID, dataNeeded); 
                        else
                            EnsureModuleClientInstance(thisModuleInfo, dataNeeded);
                    }

                    // Nothing is shown when no host handles OnClientAreaNeeded; the handler
                    // returns the container for the module's LayoutType in parent.
                    if (OnClientAreaNeeded != null && thisModuleInfo.ModuleInstance != null) {
                        ScrollableControl parent = null;
                        OnClientAreaNeeded(this, thisModuleInfo.LayoutType, ref parent);

                        bool skipModuleShow = false;

                        // The full show path runs only when the control is not yet in this parent
                        // or is hidden; otherwise only the tree selection is forwarded.
                        if (thisModuleInfo.ModuleInstance != null && (parent.Controls.IndexOf(thisModuleInfo.ModuleInstance.ClientInstance) == -1 || !thisModuleInfo.ModuleInstance.ClientInstance.Visible)) {
                            ModuleInfo prevModuleInfo = GetModuleInfo(currentClientAreaModule);
                            // Before switching away, layout settings are saved, but only when the
                            // previous current module is a client-area module and
                            // LoadDockPanelSettings has already set IsSettingsLoaded.
                            if (prevModuleInfo != null && IsSettingsLoaded)
                                if (prevModuleInfo.LayoutType == DesignerModuleLayoutType.ClientArea)
                                    SaveSettings();
                            if (selectedTreeItemInfo != null) {
                                thisModuleInfo.ModuleInstance.InvokeMethod("ContentTreeNodeSelected", selectedTreeItemInfo);
                                // A tree item with ModuleHidden lets the module handle the
                                // selection without being shown; skipModuleShow also leaves
                                // currentClientAreaModule unchanged below.
                                skipModuleShow = selectedTreeItemInfo.ModuleHidden;
                            }
                          
                            if (thisModuleInfo.ModuleInstance != null) {
                                if (!skipModuleShow)
                                    thisModuleInfo.ModuleInstance.Show(parent);
                            }
                        } else {
                            if (selectedTreeItemInfo != null && thisModuleInfo.ModuleInstance != null) {
                                thisModuleInfo.ModuleInstance.InvokeMethod("ContentTreeNodeSelected", selectedTreeItemInfo);
                            }
                        }

                        //pokud je v tree item info nastavena akce, vyvolej ji v modulu jehož je tato treeItem určena..
                        if (selectedTreeItemInfo != null && !string.IsNullOrEmpty(selectedTreeItemInfo.TempAction)) {
                            InvokeModuleMethod(thisModuleInfo.ModuleUniqueID, "doaction", selectedTreeItemInfo.TempAction);
                        }

                        if (thisModuleInfo != null && thisModuleInfo.ModuleInstance != null &&  thisModuleInfo.ModuleInstance is IDesignerModuleEx2) {
                            (thisModuleInfo.ModuleInstance as IDesignerModuleEx2).EnsureData();
                        }
                        
                        // Only a client-area module that is shown becomes current; dock-panel
                        // layouts leave currentClientAreaModule as it is. Adding the control to
                        // its parent is left to asyncShowTimer.
                        if (thisModuleInfo.LayoutType == DesignerModuleLayoutType.ClientArea && !skipModuleShow) {
                            currentClientAreaModule = thisModuleInfo.ModuleUniqueID;

                            if (thisModuleInfo.LayoutType == DesignerModuleLayoutType.ClientArea && thisModuleInfo.ModuleInstance != null && thisModuleInfo.ModuleInstance.ClientInstance != null) {
                                asyncShowTimer.Tag = currentClientAreaModule;
                                currentModuleClientArea = parent;
                                asyncShowTimer.Enabled = true;
                            }

                            // Menu items and toolbars marked OnlyIfModuleIsVisible depend on
                            // currentClientAreaModule, so both are recomputed after it changes;
                            // LoadToolBarSettings rebuilds the toolbar panels from stored
                            // settings.
                            UpdateMenuStripVisibility();
                            LoadToolBarSettings();
                        }
                    }

                    

                } finally {
                    interModuleMethodInvoker.InvokeModuleMethod(new Guid("D40896FB-AA00-49a7-8EC1-ECAE60CABE7B"), "ResumeLayout");
                }
            } finally {
                Cursor.Current = oldCursor;
            }             
             
        }

        /// <summary>
        /// Builds the module's control only when ClientInstance is null, and the module must
        /// already have an instance; dataNeeded reaches only IDesignerModuleEx2 modules.
        /// </summary>
        private static void EnsureModuleClientInstance(ModuleInfo mi, bool dataNeeded) {
            if (mi.ModuleInstance.ClientInstance == null) {
                if (mi.ModuleInstance is IDesignerModuleEx2)
                    (mi.ModuleInstance as IDesignerModuleEx2).CreatingInstance(dataNeeded);
                else
                    mi.ModuleInstance.CreatingInstance();
            }
        }

        /// <summary>
        /// Hides panel
        /// </summary>
        /// <param name="panelID">panel ID</param>
        public void HideDockPanel(string panelID) {
            // Unknown IDs are ignored, and the ID lookup ignores case.
            DockPanelInfo dockPanelInfo = GetDockPanelInfo(panelID);
            if (dockPanelInfo == null) return;
            
            // A pinned panel is made invisible in place, with no slide, and its side button is
            // hidden too, which leaves the menu item as the way to bring it back.
            if (dockPanelInfo.DockPanelInstance.PinButton.Checked) {
                //pokud je pinknuty, nejspíše je zvoleny tlačítkem v toolStripe, takže jej nech zobrazený..
                dockPanelInfo.DockPanelInstance.Visible = false;
                dockPanelInfo.ToolStripButtonVisible = false;
            } else {
                //schovej jej slidingem
                HideDockPanel(dockPanelInfo);
                // The slide-out in the private overload unpins the panel and shows its side
                // button; this line hides that button again, so a closed panel keeps no side
                // button.
                dockPanelInfo.ToolStripButtonVisible = false;
                UpdateClientArea();
            }
            ((ToolStripMenuItem)dockPanelInfo.MenuItemInfo.ToolStripItem).Checked = false;

            //upravit viditelnost toolStripu
            UpdateToolStripsVisibility();
                       
            // The owner module is told the panel was closed. For an unpinned panel it has already
            // had "OnDockPanelHide" from the slide-out, and InvokeModuleMethod builds the owner if
            // it is not running.
            InvokeModuleMethod(dockPanelInfo.OwnerModuleInfo.ModuleUniqueID, "OnDockPanelClosed", dockPanelInfo);
        }

        /// <summary>
        /// Shows panel
        /// </summary>
        /// <param name="panelID">panel ID</param>
        public void ShowDockPanel(string panelID) {
            // A pinned panel simply becomes visible, and an unpinned one slides in through the
            // private overload, which also sends "OnDockPanelShow"; the menu item is then checked
            // and the owner gets "OnDockPanelReopened".
            DockPanelInfo dockPanelInfo = GetDockPanelInfo(panelID);
            if (dockPanelInfo == null) return;

            if (dockPanelInfo.DockPanelInstance.PinButton.Checked) {
                //pokud je pinknuty, nejspíše je zvoleny tlačítkem v toolStripu, takže jej nech zobrazený..
                dockPanelInfo.DockPanelInstance.Visible = true;
            } else {
                //zobraz jej slidingem
                ShowDockPanel(dockPanelInfo);
            }
            ((ToolStripMenuItem)dockPanelInfo.MenuItemInfo.ToolStripItem).Checked = true;

            //upravit viditelnost toolStripu
            UpdateToolStripsVisibility();
            
            InvokeModuleMethod(dockPanelInfo.OwnerModuleInfo.ModuleUniqueID, "OnDockPanelReopened", dockPanelInfo);
            
        }

        /// <summary>
        /// Creates new instance of DockPanel, then it's added into list with all instances of DockPanels
        /// </summary>
        /// <param name="panelCaption">caption of DockPanel</param>
        /// <param name="description">Description od DockPanel</param>
        /// <param name="panelImage">Image od DockPanel which will be shown in DockPanel header</param>
        /// <param name="panelID">Unique panel ID</param>
        /// <param name="ownerModuleID">OwnerModuleModuleUniqueID</param>
        /// <param name="layoutType">Layout type DockPanel, left, bottom orright</param>
        /// <param name="userControl">Control which will be attached to the panel</param>
        public void AddDockPanel(string panelCaption, string description, Image panelImage, string panelID, Guid ownerModuleID, DesignerModuleLayoutType layoutType, UserControl userControl) {

            // Adding an existing panel ID again does nothing; each stored PanelID is compared with
            // the lowercased argument.
            foreach (DockPanelInfo item in dockPanels) if (item.PanelID == panelID.ToLower()) return;
            
            // GetModuleInfo(ownerModuleID) must find the owner; an owner whose instance implements
            // IDesignerModuleEx can later push extra side buttons through
            // handleUndockedButtonsChanged.
            DockPanelInfo dpi = new DockPanelInfo(panelCaption, description, panelImage, panelID, layoutType, GetModuleInfo(ownerModuleID),  designerInfrastructure.LanguageManager);
            if (dpi.OwnerModuleInfo.ModuleInstance is IDesignerModuleEx) {                
                (dpi.OwnerModuleInfo.ModuleInstance as IDesignerModuleEx).UnDockedButtonsChanged += handleUndockedButtonsChanged;
            }

            ScrollableControl clientArea = null;
            // OnClientAreaNeeded is invoked here without a null check, so a handler must be
            // attached; the container it returns for this layout type becomes the panel's parent.
            OnClientAreaNeeded(this, layoutType, ref clientArea);
            // The panel is sized to the user control plus the header. Example: a 200×300 control
            // under a 24-pixel header gives a 200×324 panel, and the control then gets bounds of x
            // 0, y 24, width ClientSize.Width − 1 and height ClientSize.Height − 24.
            int top = dpi.DockPanelInstance.Header.Height;
            dpi.DockPanelInstance.Parent = clientArea;
            dpi.DockPanelInstance.Width = userControl.Width;
            dpi.DockPanelInstance.Height = userControl.Height + top;
            dpi.LayoutType = layoutType;
            dpi.DockPanelInstance.PlaceControl(userControl);
            // Anchoring on all four sides makes the control follow the panel when docking or
            // restored settings resize it.
            userControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            if (layoutType == DesignerModuleLayoutType.DockPanelLeft) userControl.SetBounds(0, top, dpi.DockPanelInstance.ClientSize.Width - 1, dpi.DockPanelInstance.ClientSize.Height - top);
            else if (layoutType == DesignerModuleLayoutType.DockPanelRight) userControl.SetBounds(0, top, dpi.DockPanelInstance.ClientSize.Width - 1, dpi.DockPanelInstance.ClientSize.Height - top);
            else userControl.SetBounds(0, top, dpi.DockPanelInstance.ClientSize.Width-1, dpi.DockPanelInstance.ClientSize.Height - top);
            
            // Left and right panels dock to their side; every other layout type, DockPanelBottom
            // included, docks to the bottom.
            if (layoutType == DesignerModuleLayoutType.DockPanelLeft) dpi.DockPanelInstance.Dock = DockStyle.Left;
            else if (layoutType == DesignerModuleLayoutType.DockPanelRight) dpi.DockPanelInstance.Dock = DockStyle.Right;
            else dpi.DockPanelInstance.Dock = DockStyle.Bottom;

            // Each handler below reads the DockPanelInfo back from the sender's Tag, so the panel
            // and its side button must carry it there.
            dpi.DockPanelInstance.OnPinButtonClick += DockPanel_OnPinButtonClick;
            dpi.DockPanelInstance.OnHeaderClick += DockPanel_OnHeaderClick;
            dpi.DockPanelInstance.OnCloseButtonClick += DockPanel_OnCloseButtonClick;
            dpi.DockPanelInstance.OnDockClick += DockPanelInstance_OnDockClick;
            dpi.DockPanelInstance.OnActivate += DockPanelInstance_OnActivate;
            dpi.DockPanelInstance.OnDeactivate += DockPanelInstance_OnDeactivate;
            dpi.ToolStripButtonInstance.Click += ToolStripButtonInstance_Click;

            dpi.MenuShowClick += dpi_MenuShowClick;
            // Left panels also get their extra ToolStripButtons after the main button; right and
            // bottom strips get only the main button here, though handleUndockedButtonsChanged can
            // add extra buttons on any side later.
            if (layoutType == DesignerModuleLayoutType.DockPanelLeft) {                
                leftToolStrip.Items.Add(dpi.ToolStripButtonInstance);
                if (dpi.ToolStripButtons != null) {
                    leftToolStrip.Items.AddRange(dpi.ToolStripButtons.ToArray());
                }
            } else if (layoutType == DesignerModuleLayoutType.DockPanelRight)
                rightToolStrip.Items.Add(dpi.ToolStripButtonInstance);
            else
                bottomToolStrip.Items.Add(dpi.ToolStripButtonInstance);


            // The panel is registered first and then pinned, so every new panel starts pinned and
            // visible and is included in the focus and visibility passes that PinUpDockPanel
            // triggers.
            dockPanels.Add(dpi);

            PinUpDockPanel(dpi);

            // Each panel gets a checked menu item under the core module ID. The item's Tag points
            // to the panel, and the panel keeps the item as MenuItemInfo so
            // Show/HideDockPanel(string) can update the check mark. Left panels also get the
            // Ctrl+Shift+F6 shortcut.
            ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(panelCaption);
            toolStripMenuItem.Checked = true;
            MenuItemInfo menuItemInfo = new MenuItemInfo(coreModuleUniqueID, DateTime.Now.Ticks, int.MaxValue - 1, DateTime.Now.Ticks, toolStripMenuItem, MenuItemVisibility.Permanent);

            if (dpi.LayoutType == DesignerModuleLayoutType.DockPanelLeft) toolStripMenuItem.ShortcutKeys = Keys.F6 | Keys.Shift | Keys.Control;
            
            menuItemInfo.Tag = dpi;
            dpi.MenuItemInfo = menuItemInfo;
            AddMenuItem(menuItemInfo);
        }

        //Gets ToolStrip from layoutType
        private ToolStrip getToolStrip(DesignerModuleLayoutType layoutType) {
            // Any layout type other than left or right maps to the bottom strip, which is where
            // AddDockPanel put that panel's button.
            if (layoutType == DesignerModuleLayoutType.DockPanelLeft) {
                return leftToolStrip;
            } else if (layoutType == DesignerModuleLayoutType.DockPanelRight)
                return rightToolStrip;
            else
                return bottomToolStrip;

        }
        
        //Click ToolStripMenu (dockpanel)
        private void dpi_MenuShowClick(object sender, EventArgs e) {
            // The sender is cast to DockPanelInfo, so this event is raised by the info object and
            // not by a control; the panel is shown through the slide-in path.
            ShowDockPanel(sender as DockPanelInfo);
        }

        //click on the dock icon on the DockPanel
        private void DockPanelInstance_OnDockClick(object sender, EventArgs e) {
            AVDockPanel avDockPanel = sender as AVDockPanel;
            DockPanelInfo dpi = (DockPanelInfo)avDockPanel.Tag;

            // The dock icon always unpins: the check mark is cleared first, so the branch below
            // always slides the panel out.
            avDockPanel.PinButton.Checked = false;
            if (!avDockPanel.PinButton.Checked) {
                HideDockPanel(dpi);
            } else {
                PinUpDockPanel(dpi);
            }
        }

        //when dockpanel deactivate
        private void DockPanelInstance_OnDeactivate(object sender) {
            // Losing focus clears this panel's flag, then every panel that is neither focused nor
            // pinned slides away, this one included if it is unpinned.
            DockPanelInfo dpi = (DockPanelInfo)(sender as AVDockPanel).Tag;
            dpi.Focused = false;
            dpi.DockPanelInstance.Active = false;
            HideUnFocusedDockPanels();

        }

        //when dockpanel activate
        private void DockPanelInstance_OnActivate(object sender) {
            // At most one panel stays focused: all flags are cleared before this one is marked,
            // and unpinned panels without focus then slide out.
            ClearFocusedFlagOnDockPanels();
            DockPanelInfo dpi = (DockPanelInfo)(sender as AVDockPanel).Tag;
            dpi.Focused = true;
            dpi.DockPanelInstance.Active = true;
            HideUnFocusedDockPanels();
        }

        /// <summary>
        /// Removes panel
        /// </summary>
        /// <param name="panelID"></param>
        public void RemoveDockPanel(string panelID) {
            // Disposes the side button and the panel control, then drops the record; unknown IDs
            // are ignored.
            DockPanelInfo dockPanelInfo = GetDockPanelInfo(panelID);
            if (dockPanelInfo == null) return;


            dockPanelInfo.ToolStripButtonInstance.Dispose();
            dockPanelInfo.DockPanelInstance.Dispose();
            dockPanels.Remove(dockPanelInfo);
            dockPanelInfo = null;
        }

        //odstranění panelů
        /// <summary>
        /// Removes all panels
        /// </summary>
        public void RemoveDockPanels() {
            while (dockPanels.Count > 0) RemoveDockPanel(dockPanels[0].PanelID);
            dockPanels.Clear();

        }

        //gets info about the panel
        private DockPanelInfo GetDockPanelInfo(string panelID) {
            DockPanelInfo dockPanelInfo = null;
            // Matches PanelID ignoring case and returns the first match, or null, which every
            // caller treats as "do nothing".
            foreach (DockPanelInfo item in dockPanels) if (item.PanelID.ToLower() == panelID.ToLower()) {
                    dockPanelInfo = item;
                    break;
                }
            return dockPanelInfo;
        }

        /// <summary>
        /// handler - click on the X button on the panel
        /// </summary>
        /// <param name="sender"></param>
        private void DockPanel_OnCloseButtonClick(object sender) {
            AVDockPanel avDockPanel = sender as AVDockPanel;
            DockPanelInfo dpi = (DockPanelInfo)avDockPanel.Tag;

            // The X button uses the public close path: the panel is hidden, its side button is
            // hidden, the menu item is unchecked and the owner gets "OnDockPanelClosed".
            HideDockPanel(dpi.PanelID);
        }

        /// <summary>
        /// handler - click on the headre panel text
        /// </summary>
        /// <param name="sender"></param>
        private void DockPanel_OnHeaderClick(object sender) {
            AVDockPanel avDockPanel = sender as AVDockPanel;
            DockPanelInfo dpi = (DockPanelInfo)avDockPanel.Tag;


            // Clicking the header focuses the panel and slides it in if it is hidden.
            ShowDockPanel(dpi);
        }

        /// <summary>
        /// handler - pin button clicked
        /// </summary>
        /// <param name="sender"></param>
        private void DockPanel_OnPinButtonClick(object sender) {
            AVDockPanel avDockPanel = sender as AVDockPanel;
            DockPanelInfo dpi = (DockPanelInfo)avDockPanel.Tag;
            // Toggles pinning: unpinning slides the panel out and leaves a side button, while
            // pinning keeps it docked and moves it in the parent's z-order.
            avDockPanel.PinButton.Checked = !avDockPanel.PinButton.Checked;
            if (!avDockPanel.PinButton.Checked) {
                HideDockPanel(dpi);
            } else {
                PinUpDockPanel(dpi);
            }

        }

        /// <summary>
        /// handler - click on the toolstrip button asociated with the panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripButtonInstance_Click(object sender, EventArgs e) {
            ToolStripItem dockButton = sender as ToolStripItem;
            DockPanelInfo dpi = (DockPanelInfo)dockButton.Tag;
            // The side button shows an unpinned panel for a while; the panel stays unpinned and
            // its button stays visible.
            dpi.DockPanelInstance.Active = true;
            ShowDockPanel(dpi);
        }

        //hides panel base on DockPanelInfo class
        private void HideDockPanel(DockPanelInfo dpi) {
            // Returns early when the panel is already hidden while its form is shown; while the
            // top-level form is not visible, the slide-out runs even for an invisible panel.
            if (!dpi.DockPanelInstance.Visible && dpi.DockPanelInstance.TopLevelControl.Visible) return;



            dpi.Focused = false;
            // Hiding always unpins, so a panel hidden here comes back through ShowDockPanel as an
            // unpinned, sliding panel.
            dpi.DockPanelInstance.PinButton.Checked = false;
            // While settings are loading or saving, the Overshoot effect is used instead of
            // SlideOut.
            AVDockPanelSlider.Slide(loadingSettings ? AVDockPanelSliderEffect.Overshoot: AVDockPanelSliderEffect.SlideOut, slidingSpeed, dpi.DockPanelInstance);
            // The side button becomes visible so the panel can be slid back in;
            // UpdateToolStripsVisibility then shows the strip that holds it.
            dpi.ToolStripButtonVisible = true;

            UpdateToolStripsVisibility();
            InvokeModuleMethod(dpi.OwnerModuleInfo.ModuleUniqueID, "OnDockPanelHide", dpi);
        }

        //shows panel based on the DockPanelInfo class
        private void ShowDockPanel(DockPanelInfo dpi) {
            // Focus moves to this panel and other unpinned panels slide out before the visibility
            // check, so an already visible panel still becomes the active one.
            ClearFocusedFlagOnDockPanels();

            dpi.Focused = true;
            dpi.DockPanelInstance.Active = true;

            HideUnFocusedDockPanels();

            if (dpi.DockPanelInstance.Visible) return;

            // Brought to the front so it draws above its sibling controls while it slides in.
            dpi.DockPanelInstance.BringToFront();

            AVDockPanelSlider.Slide(loadingSettings ? AVDockPanelSliderEffect.ConstantOvershoot : AVDockPanelSliderEffect.SlideIn, slidingSpeed, dpi.DockPanelInstance);
            dpi.DockPanelInstance.Visible = true;
            // A pinned panel needs no side button; an unpinned one keeps it, because it slides
            // away again when it loses focus.
            if (dpi.DockPanelInstance.PinButton.Checked) {
                dpi.ToolStripButtonVisible = false;
                                
            } else dpi.ToolStripButtonVisible = true;
            UpdateToolStripsVisibility();

            // The client area is moved back to index 0 only for a pinned panel, which keeps its
            // docked place.
            if (dpi.DockPanelInstance.PinButton.Checked) UpdateClientArea();
            
            InvokeModuleMethod(dpi.OwnerModuleInfo.ModuleUniqueID, "OnDockPanelShow", dpi);
            
        }

        //pins up dock panel
        private void PinUpDockPanel(DockPanelInfo dpi) {
            // Shows the panel first if it is hidden while its form is visible, then marks it
            // pinned.
            if (!dpi.DockPanelInstance.Visible && dpi.DockPanelInstance.TopLevelControl.Visible) ShowDockPanel(dpi);
            dpi.DockPanelInstance.PinButton.Checked = true;
            // Left and right panels move to index 0 of the parent's z-order. A bottom panel goes
            // just before the last bottom-docked control: with bottom-docked controls at indexes 2
            // and 5, dmaxIndex is 5 and the panel moves to index 4.
            if (dpi.LayoutType != DesignerModuleLayoutType.DockPanelBottom)
                dpi.DockPanelInstance.Parent.Controls.SetChildIndex(dpi.DockPanelInstance, 0);
            else {
                int dmaxIndex = 0;
                for (int index = 0; index <= dpi.DockPanelInstance.Parent.Controls.Count - 1; index++) if (dpi.DockPanelInstance.Parent.Controls[index].Dock == DockStyle.Bottom) dmaxIndex = index;
                dpi.DockPanelInstance.Parent.Controls.SetChildIndex(dpi.DockPanelInstance, dmaxIndex - 1);
            }
            // A pinned panel has no side button; afterwards the client area is moved back to index
            // 0 and the owner gets "OnDockPanelPinnedUp".
            dpi.ToolStripButtonVisible = false;

            UpdateToolStripsVisibility();
            UpdateClientArea();
            InvokeModuleMethod(dpi.OwnerModuleInfo.ModuleUniqueID, "OnDockPanelPinnedUp", dpi);
        }

        /// <summary>
        /// Clears the focused and active flags on all dock panels
        /// </summary>
        public void ClearFocusedFlagOnDockPanels() {
            // Clears both the info flag and the control's Active state on every panel; callers
            // then mark one panel or call HideUnFocusedDockPanels.
            foreach (DockPanelInfo dpi in dockPanels) {
                dpi.Focused = false;
                dpi.DockPanelInstance.Active = false;
            }

        }

        /// <summary>
        /// Hides all dock panels which are neither focused nor pinned up
        /// </summary>
        public void HideUnFocusedDockPanels() {
            // Each panel that is neither focused nor pinned goes to HideDockPanel, which skips
            // panels already hidden while the form is shown.
            foreach (DockPanelInfo dpi in dockPanels)
                if (!dpi.Focused && !dpi.DockPanelInstance.PinButton.Checked) {
                    HideDockPanel(dpi);
                }
        }

        //compute visibility of each toolstrips..
        private void UpdateToolStripsVisibility() {
            // skrytVse ends true only when the strip holds at least one DockPanelInfo button that
            // should be visible, and only then is the strip shown. Items tagged with a
            // DockPanelInfo, extra buttons included, take that panel's flag; other items keep
            // their visibility. Example: a left strip with two panel buttons, one of them visible,
            // stays shown with one button.
            bool skrytVse = false;
            foreach (ToolStripItem item in leftToolStrip.Items)
                if (item.Tag is DockPanelInfo && ((DockPanelInfo)item.Tag).ToolStripButtonVisible) {
                    skrytVse = true;
                    break;
                }

            leftToolStrip.Visible = skrytVse;
            foreach (ToolStripItem item in leftToolStrip.Items) {
                if (item.Tag is DockPanelInfo) item.Visible = ((DockPanelInfo)item.Tag).ToolStripButtonVisible;

            }

            // Same rule for the right strip, and then for the bottom strip.
            skrytVse = false;
            foreach (ToolStripItem item in rightToolStrip.Items)
                if (item.Tag is DockPanelInfo && ((DockPanelInfo)item.Tag).ToolStripButtonVisible) {
                    skrytVse = true;
                    break;
                }
            rightToolStrip.Visible = skrytVse;

            foreach (ToolStripItem item in rightToolStrip.Items) {
                if (item.Tag is DockPanelInfo) item.Visible = ((DockPanelInfo)item.Tag).ToolStripButtonVisible;
            }

            skrytVse = false;
            foreach (ToolStripItem item in bottomToolStrip.Items)
                if (item.Tag is DockPanelInfo && ((DockPanelInfo)item.Tag).ToolStripButtonVisible) {
                    skrytVse = true;
                    break;
                }

            bottomToolStrip.Visible = skrytVse;

            foreach (ToolStripItem item in bottomToolStrip.Items) {
                if (item.Tag is DockPanelInfo) item.Visible = ((DockPanelInfo)item.Tag).ToolStripButtonVisible;
            }
        }

        /// <summary>
        /// Gets ModuleInfo by module ID
        /// </summary>
        /// <param name="moduleID">module ID</param>
        public ModuleInfo GetModuleInfo(Guid moduleID) {
            // The core ID gives a new record on every call, holding only the name and the ID and
            // never taken from modules, so it has no instance and changes to it are lost. Other
            // IDs return the first matching record, or null.
            if (moduleID == coreModuleUniqueID) {
                ModuleInfo miCore = new ModuleInfo();
                miCore.ModuleName = coreModuleName;
                miCore.ModuleUniqueID = coreModuleUniqueID;
                return miCore;
            } else {
                ModuleInfo moduleInfo = null;
                foreach (ModuleInfo item in modules) {
                    if (item.ModuleUniqueID == moduleID) {
                        moduleInfo = item;
                        break;
                    }
                }
                return moduleInfo;
            }
        }

        /// <summary>
        /// Returns true if module with specified ID exists, false otherwise
        /// </summary>
        /// <param name="moduleID">module ID</param>
        public bool ModuleExists(Guid moduleID) {
            // Unlike GetModuleInfo, this does not recognize the core ID; only loaded modules
            // count.
            bool exists = false;

            foreach (ModuleInfo item in modules) {
                if (item.ModuleUniqueID == moduleID) {
                    exists = true;
                    break;
                }
            }
            return exists;
        }



        /// <summary>
        /// Gets ModuleInfo by module name
        /// </summary>
        /// <param name="moduleName">module name</param>
        public ModuleInfo GetModuleInfo(string moduleName) {
            // The core name matches ignoring case, while other modules must match ModuleName
            // exactly, case included; coreModuleName must be set before this is called.
            if (moduleName.ToLower() == coreModuleName.ToLower()) {
                ModuleInfo miCore = new ModuleInfo();
                miCore.ModuleName = coreModuleName;
                miCore.ModuleUniqueID = coreModuleUniqueID;
                return miCore;
            } else {
                ModuleInfo GUImoduleInfo = null;
                foreach (ModuleInfo item in modules) {
                    if (item.ModuleName == moduleName) {
                        GUImoduleInfo = item;
                        break;
                    }
                }
                return GUImoduleInfo;
            }

        }

        /// <summary>
        /// Calls method in the module, the module must implement interface Quaretix.InShop.Designer.Modules.IDesignerModule
        /// </summary>
        /// <param name="targetModuleUniqueID">target module unique ID</param>
        /// <param name="methodName">method name</param>
        /// <param name="parameters">method parameter list</param>
        public object InvokeModuleMethod(Guid targetModuleUniqueID, string methodName, params object[] parameters) {
            // Shorthand that builds the target if it is not running and builds its control before
            // the call.
            return InvokeModuleMethod(targetModuleUniqueID, true, methodName, parameters);
        }

        /// <summary>
        /// Calls method in the module, the module must implement interface Quaretix.InShop.Designer.Modules.IDesignerModule
        /// </summary>
        /// <param name="targetModuleUniqueID">target module unique ID</param>
        /// <param name="createIfNotRunning"></param>
        /// <param name="methodName">method name</param>
        /// <param name="parameters">method parameter list</param>
        public object InvokeModuleMethod(Guid targetModuleUniqueID, bool createIfNotRunning, string methodName, params object[] parameters) {
            return InvokeModuleMethod(targetModuleUniqueID, createIfNotRunning, true, methodName, parameters);
        }

        /// <summary>
        /// Calls method in the module, the module must implement interface Quaretix.InShop.Designer.Modules.IDesignerModule
        /// </summary>
        /// <param name="targetModuleUniqueID">target module unique ID</param>
        /// <param name="createIfNotRunning">true if create module instance if module is not running</param>
        /// <param name="controlNeeded">control needed for raising the method</param>
        /// <param name="methodName">method name</param>
        /// <param name="parameters">method parameter list</param>
        public object InvokeModuleMethod(Guid targetModuleUniqueID, bool createIfNotRunning, bool controlNeeded, string methodName, params object[] parameters) {
            object result = null;

            // Calls addressed to the core ID go to the host's OnCoreActionArrived handler, which
            // sets result by reference; with no handler attached the result is null.
            if (targetModuleUniqueID == coreModuleUniqueID) {
                if (OnCoreActionArrived == null) return null;
                else {
                    OnCoreActionArrived(this, methodName, ref result, parameters);
                    return result;
                }
            } else {
                foreach (ModuleInfo item in modules) {
                    // Guid.Empty addresses the first module in the list, but only if it is already
                    // running: the empty ID never builds an instance, so when that first module
                    // has none, the result is null. Other IDs address the matching module and
                    // build it when createIfNotRunning is true.
                    if (item.ModuleUniqueID == targetModuleUniqueID || targetModuleUniqueID.Equals(Guid.Empty)) {
                        if (item.ModuleInstance == null) {
                            // Builds with data (dataNeeded true), and builds the control only when
                            // controlNeeded is true.
                            if (createIfNotRunning && !targetModuleUniqueID.Equals(Guid.Empty)) CreateModuleInstance(item.ModuleUniqueID, controlNeeded, true);
                            else {                                
                                break;
                            }
                        }
                        
                        if (item.ModuleInstance != null) {
                            // For a module that was already running without a control, the control
                            // is built here with dataNeeded false; for one built just above, this
                            // does nothing.
                            if (controlNeeded) EnsureModuleClientInstance(item, false);
                            result = item.ModuleInstance.InvokeMethod(methodName, parameters);
                            // A single-mode module lives for one call only: its instance is
                            // disposed as soon as the method returns and built again for the next
                            // call. Example: two calls to a SingleMode module build and dispose it
                            // twice.
                            if (item.InstanceType == DesignerModuleInstanceType.SingleMode) DisposeModuleInstance(item.ModuleUniqueID);
                        }

                        // Only the first matching record is used.
                        break;
                    }
                }
                return result;
            }
        }
        
        /// <summary>
        ///  Modul, který chce rozeslat pomocí metody všem modulům musí mít pro tento účel připravenou svoji metodu!!
        /// </summary>
        /// <param name="methodName">method name</param>
        /// <param name="parameters">method parameter list</param>
        public void InvokeAllModulesMethod(string methodName, params object[] parameters) {
            // Reaches only modules that are running; the results are thrown away and no instance
            // is built.
            foreach (ModuleInfo item in modules) {
                if (item.ModuleInstance != null) {
                    object Result = item.ModuleInstance.InvokeMethod(methodName, parameters);
                }
            }
        }

        /// <summary>
        /// Calls method in the module, the module must implement interface Quaretix.InShop.Designer.Modules.IDesignerModule
        /// </summary>
        /// <param name="targetModuleName">target module name</param>
        /// <param name="methodName">method name</param>
        /// <param name="parameters">method parameter list</param>
        public object InvokeModuleMethod(string targetModuleName, string methodName, params object[] parameters) {
            return InvokeModuleMethod(targetModuleName, true, methodName, parameters);
        }

        /// <summary>
        /// Calls method in the module, the module must implement interface Quaretix.InShop.Designer.Modules.IDesignerModule
        /// </summary>
        /// <param name="targetModuleName">target module name</param>
        /// <param name="createIfNotRunning"></param>
        /// <param name="methodName">method name</param>
        /// <param name="parameters">method parameter list</param>
        public object InvokeModuleMethod(string targetModuleName, bool createIfNotRunning, string methodName, params object[] parameters) {
            return InvokeModuleMethod(targetModuleName, createIfNotRunning, true, methodName, parameters);
        }
        
        /// <summary>
        /// Calls method in the module, the module must implement interface Quaretix.InShop.Designer.Modules.IDesignerModule
        /// </summary>
        /// <param name="targetModuleName">target module name</param>
        /// <param name="createIfNotRunning">true if create module instance if module is not running</param>
        /// <param name="controlNeeded">control needed for raising the method</param>
        /// <param name="methodName">method name</param>
        /// <param name="parameters">method parameter list</param>
        public object InvokeModuleMethod(string targetModuleName, bool createIfNotRunning, bool controlNeeded, string methodName, params object[] parameters) {
            // The name "__$$ModuleBroadcast$_" is a broadcast: the method is called on every
            // running module and null is returned. Any other name that matches no module also
            // returns null, without calling anything.
            if (targetModuleName.CompareTo("__$$ModuleBroadcast$_") != 0) {
                ModuleInfo moduleInfo = GetModuleInfo(targetModuleName);
                if (moduleInfo == null) return null;
                // The name is turned into an ID and handled by the Guid overload, so calls to the
                // core name reach OnCoreActionArrived.
                return InvokeModuleMethod(moduleInfo.ModuleUniqueID, createIfNotRunning, controlNeeded, methodName, parameters);
            } else {
                foreach (ModuleInfo item in modules) {
                    if (item.ModuleInstance != null) {
                        item.ModuleInstance.InvokeMethod(methodName, parameters);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Checks whether the number of active modules is greater than maximum allowed int, if so, then nicthe is removed..
        /// </summary>
        public void CheckAndDisposeModulesCount() {
            int count = 0;

            // Only StandardMode modules with a live instance count toward MaxLoadedModules;
            // modules of other instance types are never disposed here.
            foreach (ModuleInfo item in modules) if (item.InstanceType == DesignerModuleInstanceType.StandardMode && item.ModuleInstance != null) count++;

            if (count > maxLoadedModules) {

               // Looks for the oldest instance that may be disposed: starting from now, each
               // earlier InstantiedIn becomes the new candidate. Modules with CanDispose false and
               // the current client-area module are skipped.
               DateTime minInstDateTime = DateTime.Now;

               Guid mi = new Guid();
               bool miAssigned = false;
               foreach (ModuleInfo item in modules)
                   if (item.InstanceType == DesignerModuleInstanceType.StandardMode && item.ModuleInstance != null)
                       if (item.InstantiedIn < minInstDateTime && item.ModuleInstance.CanDispose && item.ModuleUniqueID != currentClientAreaModule) {
                          mi = item.ModuleUniqueID;
                          minInstDateTime = item.InstantiedIn;
                          miAssigned = true;
                       }

               // At most one instance is disposed per call; when no module qualifies, nothing is
               // disposed and the count stays over the limit. Example: with a limit of 10 and 12
               // live instances, one is disposed and 11 remain until the next creation runs the
               // check again.
               if (miAssigned) {
                   DisposeModuleInstance(mi);
               }
            }
        }

        /// <summary>
        /// Removes all menu items
        /// </summary>
        public void RemoveMenuItems() {

            while (menuItems.Items.Count > 0) RemoveMenuItem(menuItems.Items[menuItems.Items.Count - 1]);

            // The loop above removes items from the end through RemoveMenuItem, which disposes
            // each ToolStripItem; by the time Clear runs, the list is already empty.
            menuItems.Items.Clear();
        }

        public void CreateMenuItems() {
            // Sorted first so items are placed in rank order, and the rank scan in AddMenuItem
            // puts each one after the items already placed with a lower rank.
            menuItems.SortItemsByRank();


            // Places the items without adding them to menuItems again (saveToCollection false).
            foreach (MenuItemInfo mi in menuItems.Items) AddMenuItem(mi, false);

            // Only items present at this point get the click forwarder; items added later through
            // AddMenuItem are not wired by this method.
            foreach (MenuItemInfo mi in menuItems.Items) mi.ToolStripItem.Click += ToolStripItem_Click;
        }

        /// <summary>
        /// Appends MenuItem to a MenuStrip GUI control, or if ParentMenuItemID is specified to parent MenuItem itemInfo
        /// </summary>
        /// <param name="menuItemInfo"></param>
        public void AddMenuItem(MenuItemInfo menuItemInfo) {
            // Also stores the item in menuItems and sorts the collection again.
            AddMenuItem(menuItemInfo, true);
        }

        /// <summary>
        /// Appends MenuItem to a MenuStrip GUI control, or if ParentMenuItemID is specified to parent MenuItem itemInfo
        /// </summary>
        /// <param name="menuItemInfo"></param>
        /// <param name="saveToCollection"></param>
        public void AddMenuItem(MenuItemInfo menuItemInfo, bool saveToCollection) {
            if (saveToCollection) {
                menuItems.Items.Add(menuItemInfo);
                menuItems.SortItemsByRank();
            }

            // ParentMenuItemID -1 marks a top-level item; otherwise the item goes into its
            // parent's drop-down. If the parent is not found, the item is placed nowhere, though
            // it is still stored when saveToCollection is true.
            if (menuItemInfo.ParentMenuItemID != -1) {

                MenuItemInfo parentMenuItemInfo = menuItems.GetMenuItemByItemID(menuItemInfo.ParentMenuItemID);
                if (parentMenuItemInfo != null) {

                    ToolStripMenuItem owner = (ToolStripMenuItem)parentMenuItemInfo.ToolStripItem;


                    int pos = 0;

                    // Finds the insert position by rank: it counts leading items with a lower rank
                    // and stops at the first one that is not lower. Example: with ranks 10, 20 and
                    // 30 a new item of rank 25 gives pos 2 and goes before 30, and an equal rank
                    // goes before the existing item. Every existing item must be a
                    // ToolStripMenuItem whose Tag is a MenuItemInfo, or the casts throw.
                    foreach (ToolStripMenuItem item in owner.DropDownItems) {
                        if (((MenuItemInfo)item.Tag).Rank < menuItemInfo.Rank) pos++;
                        else break;
                    }


                    if (pos >= owner.DropDownItems.Count)
                        owner.DropDownItems.Add(menuItemInfo.ToolStripItem);
                    else
                        owner.DropDownItems.Insert(pos, menuItemInfo.ToolStripItem);

                }
            } else {
                int pos = 0;

                // Same rank rule for the top-level strip, so the menuStrip may hold only
                // ToolStripMenuItems tagged with a MenuItemInfo.
                foreach (ToolStripMenuItem item in menuStrip.Items) {
                    if (((MenuItemInfo)item.Tag).Rank < menuItemInfo.Rank) pos++;
                    else break;
                }

                if (pos >= menuStrip.Items.Count)
                    menuStrip.Items.Add(menuItemInfo.ToolStripItem);
                else
                    menuStrip.Items.Insert(pos, menuItemInfo.ToolStripItem);

            }

            // Visibility is recomputed for every stored item after each insertion.
            UpdateMenuStripVisibility();

        }

        private void UpdateMenuStripVisibility() {
            
            //zkontroluj viditelost v menustripu
            bool someItemsHere = false;
            bool itemVisible;
            foreach (MenuItemInfo mii in menuItems.Items) {
                // Permanent items are always visible, and OnlyIfModuleIsVisible items only while
                // their module is the current client-area module; any other visibility value hides
                // the item. The strip itself is hidden when no item is visible.
                itemVisible = (mii.Visibility == MenuItemVisibility.Permanent || (mii.Visibility == MenuItemVisibility.OnlyIfModuleIsVisible && mii.ModuleID == currentClientAreaModule));

                mii.ToolStripItem.Visible = itemVisible;
                if (itemVisible) someItemsHere = true;
            }

            //if there are some items in the menu strip, make them visible
            menuStrip.Visible = someItemsHere;
        }

        /// <summary>
        /// deletes all tree items
        /// </summary>
        public void RemoveTreeItems() {
            // Only the collection is cleared.
            treeItems.Items.Clear();
        }

        // Click ToolStripMenuItem from menu, modules are now noticed that menu item was clicked.
        private void ToolStripItem_Click(object sender, EventArgs e) {
            MenuItemInfo mi = (MenuItemInfo)((ToolStripItem)sender).Tag;
            // The owning module is built if it is not running and gets the clicked MenuItemInfo in
            // "OnMenuItemClick".
            InvokeModuleMethod(mi.ModuleID, "OnMenuItemClick", mi);
        }

        /// <summary>
        /// removes instance of MenuStripItem
        /// </summary>
        /// <param name="menuItemInfo"></param>
        public void RemoveMenuItem(MenuItemInfo menuItemInfo) {
            // Disposes the UI item first, then removes the record and recomputes strip visibility.
            menuItemInfo.ToolStripItem.Dispose();
            menuItems.Items.Remove(menuItemInfo);
            menuItemInfo = null;
            UpdateMenuStripVisibility();
        }

        /// <summary>
        /// Appends TreeItem
        /// </summary>
        /// <param name="treeItemInfo"></param>
        public void AddTreeItem(TreeItemInfo treeItemInfo) {
            // Not sorted here; LoadModules sorts tree items only once, at the end of loading.
            treeItems.Items.Add(treeItemInfo);
        }

        /// <summary>
        /// Gets ToolBarInfo using ID
        /// </summary>
        /// <param name="toolbarID"></param>
        public ToolBarInfo GetToolBarInfo(int toolbarID) {
            ToolBarInfo toolBarFoundInfo = null;

            // Returns the first toolbar with this ID, or null.
            foreach (ToolBarInfo item in toolBars.Items)
                if (item.ToolBarID == toolbarID) {
                    toolBarFoundInfo = item;
                    break;
                }
            return toolBarFoundInfo;
        }

        /// <summary>
        /// Creates toolbars
        /// </summary>
        public void CreateToolBars() {
            //fill the toolstrip container with toolbars
            foreach (ToolBarInfo toolBarItem in toolBars.Items) {
                // Each toolbar gets a new ToolStrip in the top panel, tagged with its ToolBarInfo;
                // Visible = 1 is the flag that SaveToolBarSettings stores as "1".
                toolBarItem.Instance = new ToolStrip();
                toolBarItem.Instance.GripStyle = ToolStripGripStyle.Visible;
                toolBarItem.Instance.Top = 25;
                toolStripContainer.TopToolStripPanel.Controls.Add(toolBarItem.Instance);
                toolBarItem.Instance.Tag = toolBarItem;
                toolBarItem.Visible = 1;

                // Reorients the items whenever the user drags the toolbar into another panel.
                toolBarItem.Instance.ParentChanged += ToolStripInstanceParentChanged;

                foreach (ToolBarItemInfo tbi in toolBarItem.ToolBarItems.Items) {
                    toolBarItem.Instance.Items.Add(tbi.ToolStripItem);
                }


                // Every toolbar ends with a button that always sits in the overflow menu; its text
                // is language string 65 formatted with the toolbar name, and clicking it hides the
                // toolbar.
                ToolStripButton overflowButton = new ToolStripButton(string.Format(designerInfrastructure.LanguageManager.GetString(65), toolBarItem.ToolBarName));
                overflowButton.Overflow = ToolStripItemOverflow.Always;
                overflowButton.Tag = toolBarItem;
                toolBarItem.Instance.Items.Add(overflowButton);
                overflowButton.Click += overflowButtonClick;

            
                Assembly thisAsm = Assembly.GetExecutingAssembly();
                // The icon comes from an embedded resource of this assembly; any failure while
                // creating the bitmap is ignored and the button keeps no image.
                using (Stream strm = thisAsm.GetManifestResourceStream("interfaces.Resources.delete.png")) {
                    try {
                        overflowButton.Image = new Bitmap(strm);
                    } catch { }
                }
            
            
                // Each toolbar gets a checked menu item, and toolBarItem.Tag and menuItemInfo.Tag
                // point at each other. ShowToolBar, HideToolBar and LoadToolBarSettings cast
                // toolBarItem.Tag to MenuItemInfo, so they require CreateToolBars to have run.
                ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(toolBarItem.ToolBarName);
                toolStripMenuItem.ToolTipText = toolBarItem.ToolBarDescription;
                toolStripMenuItem.Checked = true;
                MenuItemInfo menuItemInfo = new MenuItemInfo(coreModuleUniqueID, DateTime.Now.Ticks, int.MaxValue, DateTime.Now.Ticks, toolStripMenuItem, MenuItemVisibility.Permanent);
                menuItemInfo.Tag = toolBarItem;
                toolBarItem.Tag = menuItemInfo;
                AddMenuItem(menuItemInfo);

            }
        }

        //when toolstrip changes location --> change alignment text and image
        private void ToolStripInstanceParentChanged(object sender, EventArgs e) {
            ToolStrip senderToolStrip = (ToolStrip)sender;
            
            // While the toolbar is detached (Parent null), for example after LoadToolBarSettings
            // clears a panel, nothing changes.
            if (senderToolStrip.Parent != null) {
            
            
                // Top and bottom panels get horizontal text with the image before it and a
                // 25-pixel height; left and right panels get vertical text with the image above it
                // and a 25-pixel width.
                if (senderToolStrip.Parent == toolStripContainer.TopToolStripPanel || senderToolStrip.Parent == toolStripContainer.BottomToolStripPanel) {
                    for (int i = 0; i <= senderToolStrip.Items.Count - 1; i++) {
                        senderToolStrip.Items[i].TextDirection = ToolStripTextDirection.Horizontal;
                        senderToolStrip.Items[i].TextImageRelation = TextImageRelation.ImageBeforeText;
                    }
                    senderToolStrip.Height = 25;
                } else {
                    for (int i = 0; i <= senderToolStrip.Items.Count - 1; i++) {

                        senderToolStrip.Items[i].TextDirection = ToolStripTextDirection.Vertical90;
                        senderToolStrip.Items[i].TextImageRelation = TextImageRelation.ImageAboveText;
                    }
                    senderToolStrip.Width = 25;
                }

            }
        }

        /// <summary>
        /// Sets active state of toolbar item
        /// </summary>
        /// <param name="toolBarItemID">toolbar item ID</param>
        /// <param name="state">true for active, otherwise false</param>
        public void SetToolBarItemState(int toolBarItemID, bool state) {
            bool finded = false;
            foreach (ToolBarInfo item in toolBars.Items) {
                // Enables or disables the first item with this ID across all toolbars, and the
                // flag stops the outer loop once it is found; unknown IDs are ignored.
                foreach (ToolBarItemInfo toolBarItemInfo in item.ToolBarItems.Items) if (toolBarItemInfo.ToolBarItemID == toolBarItemID) {
                        toolBarItemInfo.ToolStripItem.Enabled = state;
                        finded = true;
                        break;
                    }
                if (finded) {
                    break;
                }

            }
        }



        //overflowButton - when user click on the button which is placed on the toolbar
        private void overflowButtonClick(object sender, EventArgs e) {
            // The overflow button's Tag holds its ToolBarInfo, set in CreateToolBars.
            ToolBarInfo toolBarItem = (ToolBarInfo)((ToolStripButton)sender).Tag;
            HideToolBar(toolBarItem.ToolBarID);
        }

        /// <summary>
        /// Show toolbar
        /// </summary>
        /// <param name="toolbarID">toolbar ID</param>
        public void ShowToolBar(int toolbarID) {
            foreach (ToolBarInfo item in toolBars.Items)
                if (item.ToolBarID == toolbarID) {
                    // The toolbar is re-parented only when it is detached; HideToolBar just hides
                    // it, so this branch runs for toolbars taken out of their panel elsewhere, for
                    // example when LoadToolBarSettings clears the panels.
                    if (item.Instance.Parent == null) {
                        Control parent = null;
                        if (item.ParentControlBeforeHide != null) parent = item.ParentControlBeforeHide;
                        else parent = toolStripContainer.TopToolStripPanel;

                        // A LocationBeforeHide of (-1, -1) means no position was recorded, so the
                        // toolbar is simply added; otherwise a ToolStripPanel parent joins it
                        // again at the recorded location.
                        if (item.LocationBeforeHide.X == -1 && item.LocationBeforeHide.Y == -1) {
                            //item not visible in the last time
                            parent.Controls.Add(item.Instance);
                        } else {
                            if (parent.GetType() == typeof(ToolStripPanel)) ((ToolStripPanel)parent).Join(item.Instance, item.LocationBeforeHide);
                            else parent.Controls.Add(item.Instance);
                        }


                    }
                    item.Instance.Visible = true;

                    // Visible is the stored flag (1 shown, 0 hidden), and the change is saved at
                    // once for this toolbar only.
                    item.Visible = 1;
                    ((ToolStripMenuItem)((MenuItemInfo)item.Tag).ToolStripItem).Checked = true;

                    SaveToolBarSettings(item.ToolBarID);

                    break;
                }
        }

        /// <summary>
        /// Hide toolbar
        /// </summary>
        /// <param name="toolbarID">toolbar id for hidding</param>
        public void HideToolBar(int toolbarID) {
            foreach (ToolBarInfo item in toolBars.Items)
                if (item.ToolBarID == toolbarID) {
                    // The location and parent are recorded for ShowToolBar before hiding; the
                    // toolbar stays in its panel, only invisible.
                    item.LocationBeforeHide = item.Instance.Location;
                    item.ParentControlBeforeHide = item.Instance.Parent;
                    item.Instance.Visible = false;

                    item.Visible = 0;

                    ((ToolStripMenuItem)((MenuItemInfo)item.Tag).ToolStripItem).Checked = false;

                    // Saved at once; the bulk SaveToolBarSettings skips invisible toolbars, so
                    // this call is what stores the "0".
                    SaveToolBarSettings(item.ToolBarID);

                    break;
                }
        }

        /// <summary>
        /// Removes toolbars
        /// </summary>
        public void RemoveToolBars() {
            // Disposes every toolbar's ToolStrip and empties the list; Instance must be set, so
            // CreateToolBars must have run.
            foreach (ToolBarInfo item in toolBars.Items) item.Instance.Dispose();
            toolBars.Items.Clear();
        }

        /// <summary>
        /// Loads users settings
        /// </summary>
        public void CreatePermanentModules() {
            // Startup sequence: auto-load modules are shown, the first-run wizard may open, and
            // then the stored layout is applied. loadingSettings stays true until LoadSettings
            // ends, so dock panels use the loading slide effects.
            try {
                // Layout is suspended through the invoker for the module named "core" and resumed
                // in finally.
                interModuleMethodInvoker.InvokeModuleMethod("core", "SuspendLayout");
                loadingSettings = true;

                ModuleInfo wizzardModuleInfo = null;
                foreach (ModuleInfo mi in modules) {
                    // Each PermanentModeAutoLoad module is shown in list order, so with several
                    // client-area auto-load modules the last one shown stays current.
                    if (mi.InstanceType == DesignerModuleInstanceType.PermanentModeAutoLoad) ShowModule(mi.ModuleUniqueID);
                    // The wizard record is found by the exact ModuleName "WizardModule".
                    if (mi.ModuleName == "WizardModule") wizzardModuleInfo = mi;
                }


                if (wizzardModuleInfo != null) {
                    if (wizzardModuleInfo.ModuleInstance == null) {
                        // The wizard type is picked by its full name rather than by the
                        // first-match rule; the instance stays on the record, so later shows reuse
                        // it.
                        Assembly assembly = Assembly.LoadFrom(wizzardModuleInfo.ModuleFileName);
                        Type[] commonTypes = assembly.GetTypes();
                        Type wizzardModuleType = null;

                        foreach (Type type in commonTypes) {
                            if (type.FullName == "Quaretix.InShop.Designer.Modules.WizardModule.WizardModule") wizzardModuleType = type;
                        }

                        wizzardModuleInfo.ModuleInstance = (IDesignerModule)Activator.CreateInstance(wizzardModuleType);
                        wizzardModuleInfo.ModuleInstance.InitInfrastructure(designerInfrastructure, wizzardModuleInfo.ModuleInstance, interModuleMethodInvoker);
                        // The wizard is shown only when it reports that it is needed; the type
                        // must implement IWizardModule or the cast throws.
                        bool neededAlert = ((IWizardModule)wizzardModuleInfo.ModuleInstance).ShowFirstRunWizardNeeded();
                        if (neededAlert) ShowModule(wizzardModuleInfo.ModuleUniqueID);

                    }

                }
                // Runs last so the stored dock and toolbar layout applies to the panels and
                // toolbars that the modules shown above created.
                LoadSettings();
            } catch (Exception) { }
            finally {
                // Any exception in the steps above, the wizard lookup included, is swallowed and
                // skips the steps after it, LoadSettings included; layout is resumed and
                // loadingSettings reset either way.
                interModuleMethodInvoker.InvokeModuleMethod("core", "ResumeLayout");
                loadingSettings = false;
            }
        }

        /// <summary>
        /// Loads users settings
        /// </summary>
        public void LoadSettings() {
            // Dock panels are restored before toolbars, and loadingSettings switches the slide
            // effects while panels are restored.
            loadingSettings = true;
            interModuleMethodInvoker.InvokeModuleMethod("core", "SuspendLayout");
            try {
                LoadDockPanelSettings();
                LoadToolBarSettings();
            } finally {
                interModuleMethodInvoker.InvokeModuleMethod("core", "ResumeLayout");
                loadingSettings = false;
            }
        }

        /// <summary>
        /// Saves users settings
        /// </summary>
        public void SaveSettings() {
            // The same flag is used as while loading, and it is reset in finally even when a write
            // fails.
            loadingSettings = true;
            try {
                SaveDockPanelSettings();
                SaveToolBarSettings();
            } finally {
                loadingSettings = false;
            }
        }

        /// <summary>
        /// Loads DockPanel settings
        /// </summary>
        public void LoadDockPanelSettings() {
            // Marked as loaded before anything is read, so ShowModule may save settings from now
            // on even if nothing was stored or no parent is found.
            IsSettingsLoaded = true;
            // Stored as one string of records separated by '|', each "panelID;PV;size": P is 1
            // when pinned, V is 1 when the menu item is checked, and size is the height for bottom
            // panels or the width otherwise. Example: "tree;11;250|props;01;0".
            string nastaveniPanelu = designerInfrastructure.SQLConfig.ReadString("Modules.GUI.DockPanels", DOCK_PANEL_KEY_NAME);

            if (nastaveniPanelu == null || nastaveniPanelu.Trim() == string.Empty) return;

            string[] polozkyNastaveniPanelu = nastaveniPanelu.Split('|');

            ScrollableControl parent = null;
            // Panels are searched only among the controls of the container returned for
            // DockPanelLeft, so right and bottom panels are restored only if that same container
            // holds them.
            if (OnClientAreaNeeded != null) OnClientAreaNeeded(this, DesignerModuleLayoutType.DockPanelLeft, ref parent);
            if (parent == null) return;

            for (int i = 0; i < polozkyNastaveniPanelu.Length; i++) if (polozkyNastaveniPanelu[i].Trim() != string.Empty) {
                    // Each record needs all three parts, and the state part needs two characters.
                    string[] nastaveni = polozkyNastaveniPanelu[i].Split(';');
                    string panelID = nastaveni[0].ToLower();
                    string stavy = nastaveni[1];
                    Control panel = null;
                    
                    foreach (Control item in parent.Controls)
                        if (item is AVDockPanel)
                            if (((DockPanelInfo)item.Tag).PanelID.ToLower().CompareTo(panelID) == 0) {
                                panel = item;
                                break;
                            }

                    if (panel != null) {
                        // Restores the z-order: record i moves to index i + 1, leaving index 0 for
                        // the client area; SaveDockPanelSettings writes the panels in Controls
                        // order.
                        parent.Controls.SetChildIndex(panel, i + 1);
                        
                        // First flag: "1" pins the panel if it is not pinned; any other value
                        // hides it, which also unpins it, if it is pinned.
                        if (stavy.Substring(0, 1) == "1") {
                            if (!((AVDockPanel)panel).PinButton.Checked) PinUpDockPanel((DockPanelInfo)panel.Tag);
                        } else {
                            if (((AVDockPanel)panel).PinButton.Checked) HideDockPanel((DockPanelInfo)panel.Tag);
                        }

                        DockPanelInfo dpi = (DockPanelInfo)panel.Tag;
                        
                        // Second flag: the shown or closed state behind the menu check mark; the
                        // public Show/HideDockPanel calls update the check mark and notify the
                        // owner.
                        if (stavy.Substring(1, 1) == "1") {
                            if (!((ToolStripMenuItem)dpi.MenuItemInfo.ToolStripItem).Checked) ShowDockPanel(dpi.PanelID);
                        } else {
                            if (((ToolStripMenuItem)dpi.MenuItemInfo.ToolStripItem).Checked) HideDockPanel(dpi.PanelID);
                        }


                        int velikost;
                        // A size that does not parse leaves the panel as it is; 0 becomes 32.
                        // Example: "props;01;0" sets a right panel's width and RestoreSize to 32.
                        if (int.TryParse(nastaveni[2], out velikost)) {
                            if (velikost == 0) velikost = 32;
                            if (dpi.LayoutType == DesignerModuleLayoutType.DockPanelBottom) dpi.DockPanelInstance.Height = velikost;
                            else dpi.DockPanelInstance.Width = velikost;

                            dpi.DockPanelInstance.RestoreSize = velikost;

                        }

                    }

                }

            // After restoring, no panel is focused, so every unpinned panel slides out and the
            // client area moves back to index 0.
            ClearFocusedFlagOnDockPanels();
            HideUnFocusedDockPanels();
            UpdateClientArea();

        }

        /// <summary>
        /// Updates client area position, to be visible in the UI..
        /// </summary>
        public void UpdateClientArea() {
            ScrollableControl parent = null;
            // The host's client area moves to index 0 of its own parent's controls; with no
            // handler or a null container nothing happens.
            if (OnClientAreaNeeded != null) OnClientAreaNeeded(this, DesignerModuleLayoutType.ClientArea, ref parent);
            if (parent == null) return;

            parent.Parent.Controls.SetChildIndex(parent, 0);
        }

        /// <summary>
        /// Saves DocePanel settings
        /// </summary>
        public void SaveDockPanelSettings() {
            // With no panels nothing is written, so the settings stored earlier stay.
            if (dockPanels.Count == 0) return;

            // The panels are taken to share the first panel's parent and are written in that
            // parent's Controls order, which LoadDockPanelSettings restores as i + 1.
            Control parent = dockPanels[0].DockPanelInstance.Parent;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int i = 0; i < parent.Controls.Count; i++) if (parent.Controls[i] is AVDockPanel) {
                    if (sb.Length > 0) sb.Append('|');

                    DockPanelInfo dpi = (DockPanelInfo)parent.Controls[i].Tag;
                    sb.Append(dpi.PanelID + ";");
                    if (dpi.DockPanelInstance.PinButton.Checked) sb.Append("1");
                    else sb.Append("0");

                    if (((ToolStripMenuItem)dpi.MenuItemInfo.ToolStripItem).Checked) sb.Append("1");
                    else sb.Append("0");

                    sb.Append(";");

                    // A panel that is hidden and shows its side button stores RestoreSize instead
                    // of its current size. Example: an unpinned, hidden left panel with its menu
                    // item checked is written as its ID, ";01;" and then RestoreSize.
                    if (dpi.ToolStripButtonVisible && !dpi.DockPanelInstance.Visible) sb.Append(dpi.DockPanelInstance.RestoreSize.ToString());
                    else if (dpi.LayoutType == DesignerModuleLayoutType.DockPanelBottom) sb.Append((dpi.DockPanelInstance).Height.ToString());
                    else sb.Append((dpi.DockPanelInstance).Width.ToString());

                }

            // Overwrites the whole stored string.
            designerInfrastructure.SQLConfig.WriteValue("Modules.GUI.DockPanels", DOCK_PANEL_KEY_NAME, sb.ToString());

        }
        
        /// <summary>
        /// Saves toolbar settings
        /// </summary>
        public void SaveToolBarSettings() {
            // Each visible toolbar is written under "TBID<id>" as "X;Y;V;P", where P is T, L, R or
            // B for the panel it sits in. Example: toolbar 3 at (0, 25) in the top panel is stored
            // as TBID3 = "0;25;1;T". Hidden toolbars are skipped and keep what HideToolBar stored.
            if (toolBars.Items.Count == 0) return;
            string polozka;

            for (int i = 0; i <= toolBars.Items.Count - 1; i++) {
                if (toolBars.Items[i].Instance != null)
                    if (toolBars.Items[i].Instance.Visible) {
                        char umisteni = 'T';
                        // Any parent other than the left, right or bottom panel, or no parent at
                        // all, is recorded as T.
                        if (toolBars.Items[i].Instance.Parent != null) {
                            if (toolBars.Items[i].Instance.Parent == toolStripContainer.LeftToolStripPanel) umisteni = 'L';
                            else if (toolBars.Items[i].Instance.Parent == toolStripContainer.RightToolStripPanel) umisteni = 'R';
                            else if (toolBars.Items[i].Instance.Parent == toolStripContainer.BottomToolStripPanel) umisteni = 'B';
                        }

                        polozka = string.Format("{0};{1};{2};{3}", toolBars.Items[i].Instance.Location.X, toolBars.Items[i].Instance.Location.Y,
                            toolBars.Items[i].Visible == 1 ? "1" : "0", umisteni);
                        designerInfrastructure.SQLConfig.WriteValue("Modules.GUI.ToolBars", string.Format("TBID{0}", toolBars.Items[i].ToolBarID), polozka);

                    }
            }

        }


        /// <summary>
        /// Saves toolbar settings
        /// </summary>
        /// <param name="toolbarID">toolbarID</param>
        public void SaveToolBarSettings(int toolbarID) {
            // Same record format for a single toolbar, written whether or not it is visible;
            // Instance must be set.
            string polozka;

            for (int i = 0; i <= toolBars.Items.Count - 1; i++) {
                if (toolBars.Items[i].ToolBarID == toolbarID) {
                    char umisteni = 'T';
                    if (toolBars.Items[i].Instance.Parent != null) {
                        if (toolBars.Items[i].Instance.Parent == toolStripContainer.LeftToolStripPanel) umisteni = 'L';
                        else if (toolBars.Items[i].Instance.Parent == toolStripContainer.RightToolStripPanel) umisteni = 'R';
                        else if (toolBars.Items[i].Instance.Parent == toolStripContainer.BottomToolStripPanel) umisteni = 'B';
                    }

                    polozka = string.Format("{0};{1};{2};{3}", toolBars.Items[i].Instance.Location.X, toolBars.Items[i].Instance.Location.Y,
                        toolBars.Items[i].Visible == 1 ? "1" : "0", umisteni);
                    designerInfrastructure.SQLConfig.WriteValue("Modules.GUI.ToolBars", string.Format("TBID{0}", toolBars.Items[i].ToolBarID), polozka);

                    return;
                }
            }
        }



        /// <summary>
        /// Loads users toolbar settings
        /// </summary>
        public void LoadToolBarSettings() {
            // The top, bottom and right panels are emptied and rebuilt, while the left panel is
            // not cleared; the menu strip is added back first so it stays first in the top panel.
            toolStripContainer.SuspendLayout();
            toolStripContainer.TopToolStripPanel.Controls.Clear();
            toolStripContainer.BottomToolStripPanel.Controls.Clear();
            toolStripContainer.RightToolStripPanel.Controls.Clear();

            toolStripContainer.TopToolStripPanel.Controls.Add(menuStrip);

            string visible;

            // The whole pass runs twice (j = 0 and 1), so the second pass joins every toolbar
            // again at its stored location after all of them have been placed once.
            for (int j = 0; j <= 1; j++) {
                for (int i = 0; i <= toolBars.Items.Count - 1; i++) {
                    if (toolBars.Items[i].Instance != null) {
                        string nastaveni = null;
                        // A toolbar with no stored record goes to the top panel and counts as
                        // visible.
                        if (designerInfrastructure.SQLConfig.ValueExists("Modules.GUI.ToolBars", string.Format("TBID{0}", toolBars.Items[i].ToolBarID))) nastaveni = designerInfrastructure.SQLConfig.ReadString("Modules.GUI.ToolBars", string.Format("TBID{0}", toolBars.Items[i].ToolBarID));
                        if (nastaveni != null) {
                            string[] jednoToolBarNastaveni = nastaveni.Split(';');
                            ToolStripPanel parent = toolStripContainer.TopToolStripPanel;

                            // The fourth field picks the panel, and any value other than L, R or B
                            // means top; the first two fields must be integers or Convert.ToInt32
                            // throws.
                            if (jednoToolBarNastaveni[3] == "L") {
                                parent = toolStripContainer.LeftToolStripPanel;
                            } else if (jednoToolBarNastaveni[3] == "R") {
                                parent = toolStripContainer.RightToolStripPanel;
                            } else if (jednoToolBarNastaveni[3] == "B") {
                                parent = toolStripContainer.BottomToolStripPanel;
                            }

                            parent.Join(toolBars.Items[i].Instance, new Point(Convert.ToInt32(jednoToolBarNastaveni[0]), Convert.ToInt32(jednoToolBarNastaveni[1])));
                            // The toolbar is hidden when stored as "0", or when it belongs to a
                            // module that is not the current client-area module.
                            if (jednoToolBarNastaveni[2] == "0" || (toolBars.Items[i].Visibility == ToolBarVisibility.OnlyIfModuleIsVisible && currentClientAreaModule != toolBars.Items[i].ModuleID)) toolBars.Items[i].Instance.Visible = false;
                            else toolBars.Items[i].Instance.Visible = true;

                            visible = jednoToolBarNastaveni[2];


                        } else {
                            toolStripContainer.TopToolStripPanel.Controls.Add(toolBars.Items[i].Instance);
                            visible = "1";
                        }

                        ((ToolStripMenuItem)((MenuItemInfo)toolBars.Items[i].Tag).ToolStripItem).Checked = visible == "1";
                        bool visibleInMenu = false;
                        // The menu entry appears for a permanent toolbar only while it is stored
                        // as visible, and for a module toolbar only while its module is current.
                        if ((toolBars.Items[i].Visibility == ToolBarVisibility.Permanent && visible == "1") || (toolBars.Items[i].Visibility == ToolBarVisibility.OnlyIfModuleIsVisible && currentClientAreaModule == toolBars.Items[i].ModuleID)) visibleInMenu = true;
                        ((ToolStripMenuItem)((MenuItemInfo)toolBars.Items[i].Tag).ToolStripItem).Visible = visibleInMenu;
                    }

                }
            }
            // Layout resumes only after all toolbars have been joined.
            toolStripContainer.TopToolStripPanel.PerformLayout();
            toolStripContainer.TopToolStripPanel.PerformAutoScale();
            toolStripContainer.ResumeLayout();
            toolStripContainer.TopToolStripPanel.Update();
        }

        /// <summary>
        /// Gets or sets the core module name
        /// </summary>
        public string CoreModuleName {
            get {
                return coreModuleName;
            }

            set {
                coreModuleName = value;
            }
        }

        /// <summary>
        /// Gets or sets the core module unique ID
        /// </summary>
        public Guid CoreModuleUniqueID {
            get {
                return coreModuleUniqueID;
            }

            set {
                coreModuleUniqueID = value;
            }
        }

        /// <summary>
        /// Gets or sets maximum loaded modules
        /// </summary>
        public int MaxLoadedModules {
            // The limit that CheckAndDisposeModulesCount applies to StandardMode instances; the
            // default is 10.
            get {
                return maxLoadedModules;
            }

            set {
                maxLoadedModules = value;
            }
        }

        /// <summary>
        /// Gets or sets modules directory
        /// </summary>
        public string ModulesDirectory {
            // Must be set before LoadModules is called.
            get {
                return modulesDirectory;
            }

            set {
                modulesDirectory = value;
            }
        }

        /// <summary>
        /// Gets the Treeitems collection
        /// </summary>
        public TreeItems TreeItems {
            get {
                return treeItems;
            }
        }

        /// <summary>
        /// Gets the Menuitmes collection
        /// </summary>
        public MenuItems MenuItems {
            get {
                return menuItems;
            }
        }

        /// <summary>
        /// Gets modules list
        /// </summary>
        public List<ModuleInfo> Modules {
            // The live list; DisposeModuleInstances empties it.
            get {
                return modules;
            }
        }

        /// <summary>
        /// Gets the Interface for module communication
        /// </summary>
        public InterModuleMethodInvoker InterModuleMethodInvoker {
            get {
                return interModuleMethodInvoker;
            }
        }

        /// <summary>
        /// Gets or sets designer infrastrcture info
        /// </summary>
        public DesignerInfrastructure DesignerInfrastructure {
            get {
                return designerInfrastructure;
            }
            // Setting the infrastructure also passes it to CategorySelectorHelper.Infrastructure
            // and InstanceInfo.Infrastructure, so it must be set before modules are loaded or
            // built.
            set {
                Quaretix.InShop.Designer.Codebooks.CategorySelectorHelper.Infrastructure = value;
                designerInfrastructure = value;
                InstanceInfo.Infrastructure = value;
            }
        }

        /// <summary>
        /// Gets or sets the left toolbar
        /// </summary>
        public ToolStrip LeftToolStrip {
            get {
                return leftToolStrip;
            }
            set {
                leftToolStrip = value;
            }
        }

        /// <summary>
        /// Gets or sets the right toolbar
        /// </summary>
        public ToolStrip RightToolStrip {
            get {
                return rightToolStrip;
            }
            set {
                rightToolStrip = value;
            }
        }

        /// <summary>
        /// Gets or sets the bottom toolbar
        /// </summary>
        public ToolStrip BottomToolStrip {
            get {
                return bottomToolStrip;
            }
            set {
                bottomToolStrip = value;
            }
        }

        /// <summary>
        /// Gets or sets the sliding speed
        /// </summary>
        public float SlidingSpeed {
            get {
                return slidingSpeed;
            }
            set {
                slidingSpeed = value;
            }
        }

        /// <summary>
        /// Gets or sets the menu toolStrip
        /// </summary>
        public MenuStrip MenuStrip {
            get {
                return menuStrip;
            }
            set {
                menuStrip = value;

                // The first time a strip is assigned it gets a ToolBarInfo with ID 0 and the same
                // fixed module ID that ShowModule uses for SuspendLayout; an existing Tag is kept.
                if (menuStrip.Tag == null) {
                    ToolBarInfo tbi = new ToolBarInfo(0, "menuStrip", string.Empty, new Guid("D40896FB-AA00-49a7-8EC1-ECAE60CABE7B"), null, ToolBarVisibility.Permanent);
                    tbi.Instance = menuStrip;
                    menuStrip.Tag = tbi;
                }
            }
        }

        /// <summary>
        /// Gets or sets the main Tool strip container
        /// </summary>
        public ToolStripContainer ToolStripContainer {
            get {
                return toolStripContainer;
            }
            set {
                toolStripContainer = value;
            }
        }

        /// <summary>
        /// Restarts whole designer aplication..
        /// </summary>
        /// <param name="parameters">Console parameters of new instance</param>
        public void RestartApplication(string parameters) {
            // The new process gets "/DisableMutex" plus the given parameters, and this instance
            // then ends its UI thread's message loop. Example: the parameters "x" give
            // "/DisableMutex x".
            System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo(Application.ExecutablePath, "/DisableMutex" + (parameters != string.Empty ? " " + parameters : string.Empty));
            System.Diagnostics.Process.Start(processStartInfo);
            Application.ExitThread();
        }

        /// <summary>
        /// Toggles docked panels state, if the docked panel visible, then it will be hidden, otherwise visible
        /// </summary>
        public void ToggleDockedPanels() {
            // If any panel is visible, every visible panel is hidden, which also unpins it through
            // HideDockPanel; only when none was visible are all panels shown through the slide-in
            // path.
            bool hiddenPrevious = false;
            foreach (DockPanelInfo item in dockPanels) {
                if (item.DockPanelInstance.Visible) {
                    HideDockPanel(item);
                    hiddenPrevious = true;
                }
            }

            if (!hiddenPrevious) {
                foreach (DockPanelInfo item in dockPanels) {
                    if (!item.DockPanelInstance.Visible) {
                        ShowDockPanel(item);
                    }

                }
            }
        }
        
        //handle changes made to appended UnDocked buttons
        private void handleUndockedButtonsChanged(object sender, DesignerModuleEventArgs e) {

            // e.ModuleID selects the first dock panel owned by that module; nothing happens when
            // the module has none.
            DockPanelInfo dpi = findDockPanelForModule(e.ModuleID);
            if (dpi != null) {
                ToolStrip strip = getToolStrip(dpi.LayoutType);
                if (strip != null) {
                    strip.SuspendLayout();

                    // Walks backwards so that removing an item does not shift the items still to
                    // be checked; every item tagged with this DockPanelInfo except the main button
                    // is removed.
                    for (int index = strip.Items.Count - 1; index >= 0; index--) {
                        ToolStripItem item = strip.Items[index];
                        if (item.Tag == dpi) {
                            if (item != dpi.ToolStripButtonInstance) {
                                strip.Items.Remove(item);
                            }
                        }
                    }
                    // The module's current buttons are inserted right after the main button, in
                    // list order. Example: a main button at index 3 and two buttons put them at
                    // indexes 4 and 5. Their Tag must be this DockPanelInfo for the next change to
                    // remove them.
                    int position = strip.Items.IndexOf(dpi.ToolStripButtonInstance);

                    // shoud text be written vertically on the button?
                    bool verticaltext = strip == LeftToolStrip || strip == RightToolStrip;

                    if (dpi.ToolStripButtons != null) {
                        for (int k = 0; k < dpi.ToolStripButtons.Count; k++) {
                            ToolStripButton button = dpi.ToolStripButtons[k];
                            // Side strips get vertical text with the image above it, and the
                            // bottom strip horizontal text with the image before it, as
                            // ToolStripInstanceParentChanged does for toolbars.
                            if (verticaltext) {
                                button.TextDirection = ToolStripTextDirection.Vertical90;
                                button.TextImageRelation = TextImageRelation.ImageAboveText;
                            } else {
                                button.TextDirection = ToolStripTextDirection.Horizontal;
                                button.TextImageRelation = TextImageRelation.ImageBeforeText;
                            }
                            strip.Items.Insert(position + 1 + k, dpi.ToolStripButtons[k]);
                        }
                    }


                    strip.ResumeLayout();
                }


            }
        }


        //Find existing docking panel for module with given id
        private DockPanelInfo findDockPanelForModule(Guid moduleId) {
            foreach (DockPanelInfo item in dockPanels) {
                // Returns the first match, or null.
                if (item.OwnerModuleInfo.ModuleUniqueID.CompareTo(moduleId)==0) return item;
            }
            return null;
        }



        /// <summary>
        /// Built once: the IsIntegrated flag from LoadModules covers modules whose instance was
        /// dropped, and the instance test covers those already running.
        /// </summary>
        private void initIntegratedModules() {
            if (integratedModules == null) {
                integratedModules = new List<ModuleInfo>();
                foreach (ModuleInfo item in modules) {
                    if (item.ModuleInstance is IIntegratedModule || item.IsIntegrated) {
                        integratedModules.Add(item);                        
                    }
                }
            }
        }

        /// <summary>
        /// Collects one editor tab from each integrated module for the given item type and context,
        /// in module order; modules that return null add nothing.
        /// </summary>
        internal List<IIntegrableEditControl> getIntegratedItemEditorTabs(Type ItemType, String context) {
            initIntegratedModules();

            List<IIntegrableEditControl> result = new List<IIntegrableEditControl>();

            foreach (ModuleInfo item in integratedModules) {
                // An integrated module that is not running is built without a control but with
                // data; building it can dispose another module through
                // CheckAndDisposeModulesCount.
                if (item.ModuleInstance == null) CreateModuleInstance(item.ModuleUniqueID, false, true);

                if (item.ModuleInstance is IIntegratedModule) {
                    IIntegrableEditControl control = ((IIntegratedModule)item.ModuleInstance).getItemEditorTab(ItemType, context);
                    if (control != null) {
                        result.Add(control);


                    }
                }
            }

            return result;



        }
    }
}
