/*
 * Entry points through which the designer framework and other modules drive the scheduler module,
 * all working on the static state in InstanceInfo. Of the framework callbacks, only Refresh does
 * anything: it reloads the task grid. IsModuleActivated checks the scheduling service through a
 * cached status panel. AddItem and AddTask add to the code book only when activation is not known
 * to be false. Query methods forward to static ModuleControl methods, and DoAction parses command
 * strings, running several commands as one batch with the code book's data locked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    /// <summary>
    /// Akce modulu...
    /// </summary>
    public class MethodInvoker : ModuleMethodInvoker
    {

        #region framework methods

        /// <summary>
        /// Linked to the menu...
        /// </summary>
        public void OnMenuItemClick(MenuItemInfo menuItemInfo) { }

        /// <summary>
        /// no TreeView
        /// </summary>
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo) { }

        /// <summary>
        /// no DockPanel
        /// </summary>
        public void OnDockPanelShow(DockPanelInfo dpi) { }
        /// <summary>
        /// no DockPanel
        /// </summary>
        public void OnDockPanelHide(DockPanelInfo dpi) { }
        /// <summary>
        /// no DockPanel
        /// </summary>
        public void OnDockPanelClosed(DockPanelInfo dpi) { }
        /// <summary>
        /// no DockPanel
        /// </summary>
        public void OnDockPanelReopened(DockPanelInfo dpi) { }
        /// <summary>
        /// no DockPanel
        /// </summary>
        public void OnDockPanelPinnedUp(DockPanelInfo dpi) { }

        /// <summary>
        /// Handles change of active language...
        /// </summary>
        public void ActiveLanguageChanged(Language language) { }

        public void RefreshCategoryTree() { }

        /// <summary>
        /// Stav ulohy se ve sluzbe zmenil (TaskServiceController): obnovi seznam uloh.
        /// </summary>
        public void Refresh()
        {
            // Does nothing when no module control has been registered.
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.RefreshGrid();
        }

        #endregion

        #region Check service status

        public bool? IsModuleActivated()
        {
            // Returns null, meaning unknown, when the shop has no domain name.
            if(string.IsNullOrEmpty(InstanceInfo.Infrastructure.ShopInfo.DomainName)) return null;
            
            // The panel is cached in InstanceInfo and rebuilt only when missing or when the shop's
            // domain has changed; it takes the exchange credentials of the current shop.
            if (InstanceInfo.msServiceStatusPanel == null || InstanceInfo.msServiceStatusPanel.DomainName != InstanceInfo.Infrastructure.ShopInfo.DomainName)
            {
                InstanceInfo.msServiceStatusPanel = new MSServiceStatusPanel(InstanceInfo.Infrastructure.ShopInfo.DomainName, "scheduletasks_enabled",
                    InstanceInfo.Infrastructure);
                InstanceInfo.msServiceStatusPanel.ServerUser = InstanceInfo.Infrastructure.ShopInfo.ExchangeUser;
                InstanceInfo.msServiceStatusPanel.ServerPassword = InstanceInfo.Infrastructure.ShopInfo.ExchangePassword;
            }

            // A new check starts when the state is unknown or the last check is more than 12 hours
            // old: a check made 13 hours ago is repeated, one made 11 hours ago is reused.
            if (InstanceInfo.msServiceStatusPanel.State == MSServiceStatusPanel.ServiceState.StateUnknown || InstanceInfo.msServiceStatusPanel.LastCheck < DateTime.Now.AddHours(-12))
            {
                InstanceInfo.msServiceStatusPanel.CheckServiceStatusAsync(null, null);
            }

            // The state is read right after starting the check, so while it is still StateUnknown
            // the caller gets null; any state other than ServiceActivated gives false.
            if (InstanceInfo.msServiceStatusPanel.State == MSServiceStatusPanel.ServiceState.StateUnknown) return null;
            else
                if (InstanceInfo.msServiceStatusPanel.State == MSServiceStatusPanel.ServiceState.ServiceActivated) return true;
                else return false;
        }

        #endregion
    
        #region methods to ease activation of the module or invoking commands of the module
        
        public void AddItem()
        {
            if (InstanceInfo.Instance != null && InstanceInfo.Instance.CodeBook != null)
            {
                // A null activation state is treated like activated, so only a known false blocks
                // adding.
                if (!InstanceInfo.Instance.IsModuleActivated.HasValue || InstanceInfo.Instance.IsModuleActivated.Value)
                    InstanceInfo.Instance.CodeBook.AddItem();
                else
                { 
                    //module not activated...
                }
            }
        }

        public void EditItem(int IDTask)
        {
            // Requires InstanceInfo.Instance and its CodeBook to be set; the editor opens only
            // when the task with this ID was found and selected.
            if (InstanceInfo.Instance.CodeBook.SelectItem(IDTask)) InstanceInfo.Instance.CodeBook.EditItem();
        }

        public bool SelectItem(int IDTask)
        {
            return InstanceInfo.Instance.CodeBook.SelectItem(IDTask);
        }

        #endregion

        #region adding tasks

        /// <summary>
        /// Vytvori naplanovanou ulohu s danymi parametry. Nepotvrzuje se.
        /// </summary>
        /// <param name="taskBase">Identifikator ulohy</param>
        /// <param name="timing">time constraints for the task</param>
        public void AddTask(TaskBase taskBase, TaskTiming timing)
        {
            if (InstanceInfo.Instance != null && InstanceInfo.Instance.CodeBook != null)
            {
                if (!InstanceInfo.Instance.IsModuleActivated.HasValue || InstanceInfo.Instance.IsModuleActivated.Value)
                {
                    // A read-only code book ignores the request without any message.
                    if (InstanceInfo.Instance.CodeBook.ReadOnly) return;
                    ScheduledTask st = new ScheduledTask(InstanceInfo.Infrastructure.BusinessCore);
                    st.TaskBase = taskBase;
                    //collect informations from the task itself...
                    if (timing == null) timing = new TaskTiming(InstanceInfo.Infrastructure.BusinessCore);
                    // A missing timing has just been replaced with a new default TaskTiming, so
                    // the task always carries one.
                    st.TaskTiming = timing;
                    InstanceInfo.Instance.CodeBook.AddCopyItem(st, st);
                }
                else
                {
                    // Reached only when activation is known to be false; caption and message come
                    // from the language manager.
                    string caption = InstanceInfo.Infrastructure.LanguageManager.GetString("SchedulerSettingsModule.ModuleNotActivated.Caption");
                    string text = InstanceInfo.Infrastructure.LanguageManager.GetString("SchedulerSettingsModule.ModuleNotActivated.Message");
                    StandardHTMLDialog.Show(caption, text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
        }

        #endregion

        /// <summary>
        /// Vraci nejblizsi naplanovany cas spusteni ulohy s danym identifikatorem. 
        /// </summary>
        /// <param name="taskBase">Identifikator ulohy</param>
        /// <returns>DateTime.MinValue pokud neni ulozena zadna naplanovana uloha s danym identifikatorem</returns>
        public DateTime GetNextTaskTime(TaskBase taskBase)
        {
            ScheduledTask st = ModuleControl.GetNextPlannedTask(taskBase);
            if (st == null) return DateTime.MinValue;
            else return st.NextPlannedTime;
        }

        /// <summary>
        /// vraci nejblizsi naplanovanou ulohu, pokud je nactena nejaka
        /// </summary>
        /// <returns></returns>
        public ScheduledTask GetNextPlannedTask()
        {
            // Same call as GetNextTask(): no task identifier is given.
            return GetNextTask(null);
        }

        public ScheduledTask GetNextTask()
        {
            return GetNextTask(null);
        }

        public ScheduledTask GetNextTask(TaskBase taskBase)
        {
            ScheduledTask st = ModuleControl.GetNextPlannedTask(taskBase);
            return st;
        }
        public ScheduledTask GetLastRunnedTask()
        {
            return GetLastRunnedTask(null);
        }

        public ScheduledTask GetLastRunnedTask(TaskBase taskBase)
        {
            ScheduledTask st = ModuleControl.GetLastRunnedTask(taskBase);
            return st;
        }

        /// <summary>
        /// Posledni chybny beh kterekoli ulohy od vcerejska, jinak null.
        /// </summary>
        public ScheduledTaskRun GetLastErrorRun()
        {
            return GetLastErrRun(null);
        }

        public ScheduledTaskRun GetLastErrRun(TaskBase taskBase)
        {
            ScheduledTaskRun st = ModuleControl.GetLastErrRun(taskBase);
            return st;
        }

        public static bool IsTaskPrepared(string taskIdent)
        {
            // Returns false when no module handles this identifier or the module provides no
            // object. Otherwise the object is initialised with a TaskInfrastructure wrapping the
            // designer infrastructure before it is asked.
            TaskModule module = TaskModulesManager.Instance.findModuleForTask(taskIdent);
            if (module != null)
            {
                InShop.Modules.Scheduler.ITaskModule instance = module.getModuleObject();

                if (instance != null)
                {
                    instance.Init(new InShop.Modules.Scheduler.TaskInfrastructure(InstanceInfo.Infrastructure));
                    bool ret = instance.TaskIsPrepared(taskIdent);
                    return ret;
                }
            }

            return false;
        }

        public static string GetFirstPreparedESTask()
        {
            TaskModule module = TaskModulesManager.Instance.findModuleForTask("MoneyExchange");
            if (module != null)
            {
                // Here the infrastructure is set on the TaskModule before getModuleObject, rather
                // than through Init on the object as in IsTaskPrepared.
                module.Infrastructure = new InShop.Modules.Scheduler.TaskInfrastructure(InstanceInfo.Infrastructure);
                InShop.Modules.Scheduler.ITaskModule instance = module.getModuleObject();

                if (instance != null)
                {
                    // Task infos are requested for the "cs-CZ" culture; the first ES exchange task
                    // that is prepared wins, and an empty string means none was found.
                    List<TaskInfo> tasks = module.getTaskInfos("cs-CZ");
                    foreach (TaskInfo info in tasks)
                    {
                        if (info.IsESExchangeTask)
                            if (instance.TaskIsPrepared(info.TaskIdent))
                                return info.TaskIdent;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Vykoná akci
        /// </summary>
        /// <param name="action">
        /// Jméno akce, za dvojtečkou parametry oddělené čárkami, např.:
        /// "action1:par1,par2;action2:par1" - více akcí se odděluje středníkem
        /// </param>
        public void DoAction(string action)
        {
            // Pending window messages are processed before the action runs.
            System.Windows.Forms.Application.DoEvents();
            // pokud by nahodou obsahoval hromadu příkazů následujících za sebou, pak si je vem zpět
            if (action.Contains(";"))
            {
                // Commands separated by ';' run as one batch: the code book data is locked, and
                // each part runs through this method in order. The finally block unlocks and calls
                // EnsureData even if a part throws. For "selectitem:5;openitem:7" both parts run
                // in turn; an empty part from a trailing ';' falls to the default case.
                if (InstanceInfo.Instance != null && InstanceInfo.Instance.CodeBook != null) InstanceInfo.Instance.CodeBook.LockData();
                try
                {
                    string[] parts = action.Split(';');
                    foreach (string part in parts)
                    {
                        DoAction(part);
                    }
                }
                finally
                {
                    if (InstanceInfo.Instance != null && InstanceInfo.Instance.CodeBook != null)
                    {
                        InstanceInfo.Instance.CodeBook.UnlockData();
                        InstanceInfo.Instance.CodeBook.EnsureData();
                    }
                }
                
                return;
            }

            string[] parts0 = action.Split(':');
            string cmd = parts0[0];
            string ac = string.Empty;
            if (parts0.Length > 1) ac = parts0[1];
            string[] acs = ac.Split(',');
            // Only the text between the first and any second ':' is used. ident parses that whole
            // argument, so "openitem:12" gives 12 while "addtask:A,B" gives 0. acs holds the
            // comma-separated pieces, and a missing argument yields one empty piece.
            int ident = 0; int.TryParse(ac, out ident);
                
            // Commands are matched case-insensitively.
            switch (cmd.ToLower())
            {
                // openitem and selectitem require InstanceInfo.Instance and its CodeBook to be
                // set; a non-numeric argument leaves ident at 0.
                case "openitem":    // edit existing item if found
                    {
                        if (InstanceInfo.Instance.CodeBook.SelectItem(ident)) InstanceInfo.Instance.CodeBook.EditItem();

                        break;
                    }
                case "selectitem": // selects the item
                    InstanceInfo.Instance.CodeBook.SelectItem(ident);
                    break;
                case "addtask":
                    {
                        // TaskBase,TaskTiming
                        string task = string.Empty;
                        if(acs.Length > 0) task = acs[0];
                    
                        // The first piece names the task and the second, if present, the timing;
                        // without a second piece TaskTiming.FromString receives an empty string.
                        TaskBase tb = TaskBase.FromString(InstanceInfo.Infrastructure.BusinessCore, task);
                        string timing = string.Empty;
                        if (acs.Length > 1) timing = acs[1];

                        TaskTiming tt = TaskTiming.FromString(InstanceInfo.Infrastructure.BusinessCore, timing);
                        
                        AddTask(tb, tt);
                    }
                    break;
                case "additem":
                    AddItem();
                    break;
                // searchitem is accepted but does nothing, like any unknown command.
                case "searchitem":
                    {
                        break;
                    }
                default:
                    break;
            }   // switch
        }
    }
}
