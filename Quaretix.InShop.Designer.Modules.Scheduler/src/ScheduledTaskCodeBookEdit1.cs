using Quaretix.InShop.BusinessLayer;
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.Modules;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using WindowsDictionary = System.Collections.Generic.Dictionary<string, System.Windows.Forms.Control>;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    /// <summary>
    /// Umožní editaci úkolu
    /// </summary>
    [LocalisationAttribute(TableName = "ScheduledTasks", ControlName = "CodebookEdit")]
    public partial class ScheduledTaskCodeBookEdit1 : UserControl, IMasterEditControl
    {
        DesignerInfrastructure infrastructure = null;
        InterModuleMethodInvoker invoker = null;
        bool dataChanged = false;
        EditorModes editorMode;
        /// <summary>
        /// Rodičovský edit formulář.
        /// </summary>
        IMasterEditForm masterEditForm = null;
        BusinessLayer.BaseBusinessObject actualItem;

        /// <summary>
        /// Editor parametrů aktuálního typu úkolu.
        /// </summary>
        ITaskBaseEdit taskBaseEdit=null;
        TaskModulesManager _modulesManager=null;
        TimerEditControl _timerEditor;
        ErrorsControl _errorsControl;

        private TextBox tbTaskName;
        private Label lbTaskName;
        private Label lblSelectTaskType;
        private ComboBox comboTaskType;
        private Label lblDescription;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Panel panel1;
        private TabPage tpTimer;
        private TabPage tpTaskErrors;
        private Label lblNoParameters;
        private ToolTip toolTip1;
        private int eventsLock = 0; /** používá se uvnitř lockEvents a unlockEvents a pak tady v IndexChanged */
        
        public ScheduledTaskCodeBookEdit1()
        {
            InitializeComponent();
            _timerEditor = new TimerEditControl();
            _timerEditor.DataChanged += new EventHandler<EventArgs>(timerEditor_DataChanged);
            _timerEditor.DataChangedWithoutLock += new EventHandler<EventArgs>(timerEditor_DataChangedWithoutLock);
            tpTimer.Controls.Add(_timerEditor);
            _errorsControl = new ErrorsControl();
            _errorsControl.DataChanged += new EventHandler<EventArgs>(errorsControl_DataChanged);
            _errorsControl.Init(infrastructure);
            tpTaskErrors.Controls.Add(_errorsControl);

            // Localization is done only when the global infrastructure and its language manager
            // exist.
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        private void errorsControl_DataChanged(object sender, EventArgs e)
        {
            DataChanged();
        }

        private void timerEditor_DataChanged(object sender, EventArgs e)
        {
            DataChanged();
        }

        private void timerEditor_DataChangedWithoutLock(object sender, EventArgs e)
        {
            DataChangedWithoutLock();
        }

        /// <summary>
        /// Zakáže spouštění událostí. Je potřeba kvůli předcházení samovolného spouštění posluchačů událostí
        /// při každé změně v kódu.
        /// </summary>
        private void lockEvents()
        {
            eventsLock++;
        }

        /// <summary>
        /// Povolí spouštění událostí. Každé volání této metody by mělo být proti volání metody lockEvents()
        /// </summary>
        private void unlockEvents()
        {
            // The counter never goes below zero, so an unpaired unlock cannot make later locks
            // ineffective.
            if(eventsLock>0)eventsLock--;
        }

        void updateGUIData()
        {
            _timerEditor.LanguageManager = infrastructure.LanguageManager;
            lockEvents();
            try
            {
                lblNoParameters.Text = getText("taskHasNotAnyParameters");
                lblSelectTaskType.Text = getText("SelectTaskType");
                lbTaskName.Text = getText("lbTaskName");
                if (Task !=null) tbTaskName.Text = Task.Name;
                initModulesManager();
                comboTaskType.Items.Clear();
                List<TaskInfo> taskInfolist = _modulesManager.getTaskInfos(infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
                List<TaskInfo> infos = new List<TaskInfo>();
                foreach (TaskInfo inf in taskInfolist)
                {
                    // Types are kept by default. Only a module object that reports the type as not
                    // prepared hides it from the list.
                    bool prepared = true;
                    TaskModule module = _modulesManager.findModuleForTask(inf.TaskIdent);
                    if (module != null)
                    {
                        ITaskModule itm = module.getModuleObject();
                        if (itm != null)
                            prepared = itm.TaskIsPrepared(inf.TaskIdent);
                    }
                    if (prepared)
                        infos.Add(inf);
                }
                comboTaskType.Items.AddRange(infos.ToArray());

                if (Task != null && !string.IsNullOrEmpty(Task.TaskIdent))
                {
                    foreach (TaskInfo info in comboTaskType.Items)
                    {
                        // This is an exact, case-sensitive ident match. showItem compares
                        // upper-cased idents instead.
                        if (info.TaskIdent == Task.TaskIdent)
                        {
                            comboTaskType.SelectedItem = info;
                            break;
                        }
                    }
                }
                else
                {
                    comboTaskType.SelectedIndex = 0;
                }
            }
            finally
            {
                unlockEvents();
            }
        }

        string getText(string key)
        {
            
            // Keys are prefixed within the ScheduledTasks table, e.g. "EditTask" is looked up as
            // "CodeBookEdit.EditTask".
            return infrastructure.LanguageManager.GetString("ScheduledTasks", "CodeBookEdit." + key);
        }
        /// <summary>
        /// Metoda vrací instanci TaskInfo, která odpovídá atributům TaskIdent tasku scheduled tasku.
        /// </summary>
        /// <returns>TaskInfo</returns>
        TaskInfo getSelectedTaskInfo()
        {
            // Returns null for a missing task, a missing TaskBase, an empty ident, or an ident
            // with no module.
            if (!(Task !=null && Task.TaskBase!=null) || string.IsNullOrEmpty(Task.TaskBase.TaskIdent)) return null;
            initModulesManager();
            TaskModule module = _modulesManager.findModuleForTask(Task.TaskBase.TaskIdent);
            if (module == null) return null;
            TaskInfo info = module.getTaskInfo(Task.TaskIdent, infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
            return info;
        }

        void showItem()
        {
            // Without a record there is nothing to show, and the locks and timing are left
            // untouched.
            if (actualItem == null) return; 
            lockEvents();
            try
            {
                TaskInfo info = getSelectedTaskInfo();
                if(info!=null){
                    foreach (TaskInfo inf in comboTaskType.Items)
                    {
                        // The ident match here ignores case.
                        if (inf.TaskIdent.ToUpper() == info.TaskIdent.ToUpper())
                        {
                            comboTaskType.SelectedItem = inf;
                            break;
                        }
                    }
                }else{
                    // When the task has no known type, the first listed type is chosen and its
                    // ident is written into the task, so a new task always carries a type when any
                    // is listed.
                    if (comboTaskType.Items.Count > 0)
                        comboTaskType.SelectedIndex = 0;
                    if (comboTaskType.SelectedItem != null)
                        Task.TaskBase.TaskIdent = (comboTaskType.SelectedItem as TaskInfo).TaskIdent;
                }
                if (editorMode == EditorModes.EDIT || masterEditForm.AddingByTemplate) //při editaci jakéhokoliv úkolu, při přidávání
                                                                                       //nového podle šablony se v podstatě zkopíruje čas
                    _timerEditor.EditorMode = EditorModes.EDIT;
                else
                    _timerEditor.EditorMode = editorMode;
                _errorsControl.ScheduledTask = Task;
                // A task without timing gets a new, disabled timing. It is attached to the task so
                // that the editor and the saved object share the same instance.
                if (Task.TaskTiming == null)
                {
                    _timerEditor.Timing = new TaskTiming(infrastructure.BusinessCore);
                    _timerEditor.Timing.Enabled = false;
                    Task.TaskTiming = _timerEditor.Timing;
                }
                else
                    _timerEditor.Timing = Task.TaskTiming;
                // Called explicitly because assigning the item that is already selected raises no
                // SelectedIndexChanged, so the parameter editor would otherwise not be rebuilt for
                // the new record.
                taskTypeChanged();;
            }
            finally
            {
                unlockEvents();
            }
            // This runs after unlocking, so any change notification from moving the time is not
            // suppressed.
            if (editorMode == EditorModes.EDIT)
            {
                updateScheduledTime();
            }
        }

        private void updateScheduledTime()
        {
            // Only a base time already in the past is moved to the current time.
            if (Task != null && Task.TaskTiming != null && Task.TaskTiming.BaseDateTime < DateTime.Now)
            {
                _timerEditor.SetCurrentTime();                
            }
        }

        /// <summary>
        /// Typ tasku se změnil
        /// </summary>
        void taskTypeChanged()
        {
            // With no task, the previous editor stays in place.
            if (Task != null)
                taskBaseEdit = createTaskBaseEditor(Task);
            if (taskBaseEdit != null)
                taskBaseEdit.ShowTask();
            if (_errorsControl != null)
            {
                _errorsControl.ScheduledTask = Task;
                _errorsControl.SchowScheduledTask();
            }
            if (comboTaskType.SelectedItem != null)
                lblDescription.Text = (comboTaskType.SelectedItem as TaskInfo).Description;
        }

        /// <summary>
        /// Metoda najde v _modulesManagerovi modul, který obsahuje informaci o typu tasku (typové sloupce, dále
        /// jen TaskInfo) o typu Task.TaskBase.TaskIdent a podívá se, jestli daný task umožňuje vytvořit edit pro
        /// Quaretix task base	
        /// </summary>
        /// <param name="task">
        /// </param>
        ITaskBaseEdit createTaskBaseEditor(ScheduledTask task)
        {
            initModulesManager();
            TaskModule module = _modulesManager.findModuleForTask(task.TaskBase.TaskIdent);
            if (module == null)
            {
                RemoveEditor();
                return null;
            }
            TaskInfo info =  module.getTaskInfo(Task.TaskBase.TaskIdent, infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
            ITaskBaseEdit editor;
            if (info != null)
            {
                Type controlType = null;
                
                    controlType = info.EditControlType;
                if (controlType == null)
                {
                    RemoveEditor();
                    return null;
                }
                else
                {
                    // An editor of the same control type is reused, keeping its state. Any other
                    // type gets a new instance.
                    if (taskBaseEdit == null || controlType != taskBaseEdit.GetType())
                    {
                        // The control is first looked up by full name in the module's own
                        // assembly, then in the executing assembly.
                        var v = module.AssemblyInstance.CreateInstance(controlType.FullName);
                        if (v == null) v = System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(controlType.FullName);
                        // A created object that is not an ITaskBaseEdit yields null, which removes
                        // the current editor and shows the "no parameters" label.
                        editor = v as ITaskBaseEdit;
                    }
                    else
                    {
                        // Pokud je taskBaseEdit existující a je stejný jako potřebujeme, vrátíme ho.
                        return taskBaseEdit;
                    }
                }
            }
            else
                editor = new TaskBaseEdit();
            if (editor != null)
            {
                //pokud byl předchozí typ tasku s grafickým rozhraním, tak to odeberu
                if (taskBaseEdit != null)
                    RemoveEditor();
                lblNoParameters.Visible = false;
                editor.Init(infrastructure);
                (editor as Control).Dock = DockStyle.Fill;
                if (editor is UserControl) (editor as UserControl).AutoScroll = true;
                editor.EditorMode = editorMode;
                // TaskInfo and Task are assigned before taskTypeChanged calls ShowTask on the
                // returned editor.
                editor.TaskInfo = info;          
                editor.Task = task.TaskBase;
                editor.DataChanged += new System.EventHandler(editControl_DataChanged);
                panel1.Controls.Add(editor as Control);
            }else{
                RemoveEditor();            
            }
            return editor;
        }

        private void RemoveEditor()
        {
            // The "no parameters" label is shown whenever no editor is displayed, even if none was
            // present.
            lblNoParameters.Visible = true;
            if (taskBaseEdit != null)
            {
                panel1.Controls.Remove(taskBaseEdit as Control);
                taskBaseEdit = null;
            }    
        }


        void editControl_DataChanged(object sender, EventArgs e)
        {
            DataChanged();
        }

        private void initModulesManager()
        {
            if (_modulesManager == null)
            {
                // The manager is a shared instance whose Infrastructure is replaced on first use
                // here. Infrastructure must therefore be set before anything calls this.
                _modulesManager = TaskModulesManager.Instance;
                _modulesManager.Infrastructure = new TaskInfrastructure(Infrastructure);
            }
        }
        #region IMasterEditControl Members

        #region IMasterEditControl Members

        /// <summary>
        /// Aktuální objekt jako naplánovaný úkol.
        /// </summary>
        public ScheduledTask Task
        {
            get
            {
                return actualItem as ScheduledTask;
            }
            
        }

        /// <summary>
        /// Aktuální objekt, který edituje (házeno od IMasterEditControlu)
        /// </summary>
        /// <returns></returns>
        /// <remarks>Objekt je v této třídě uložen v *actualItem*</remarks>
        public BusinessLayer.BaseBusinessObject ActualItem
        {
            get
            {
                return actualItem;
            }
            set
            {
                actualItem = value;
                showItem();
            }
        }

        /// <summary>
        /// Nastaví DesignerInfrastructure, tuto metodu volá formulář při přidání kontrolu do seznamu
        /// </summary>
        /// <param name="value"></param>
        public Designer.Modules.DesignerInfrastructure Infrastructure
        {
            get
            {
                return infrastructure;
            }
            set
            {
                infrastructure = value;
            }
        }
        /// <summary>
        /// Index vybraný v datasource
        /// </summary>
        public void IndexChanged()
        {
            try
            {
                if (actualItem == null) return;
                // IndexChanged adds its own lock level on top of the one in updateGUIData.
                // Selecting the combo item and setting the name text fire handlers that call
                // DataChanged, and these stay muted even through DataChangedWithoutLock.
                eventsLock++;
                try{
                    updateGUIData();
                }finally{
                    eventsLock--;
                }
                // Reloading the record is not a user edit, so the dirty flag is cleared after the
                // GUI is filled.
                this.dataChanged = false;
            }
            catch (Exception exc)
            {
                // Errors while filling the GUI are logged and not rethrown to the caller.
                Designer.Codebooks.ProtocolSender.Instance.LogException(exc,this.infrastructure);
            }
        }

        public void ActiveLanguageChanged()
        {
            updateGUIData();
        }

        public void DefaultCurrencyChanged()
        {
        }

        /// <summary>
        /// Metoda spočívá v updatování atributů objektu ActualItem. Volá se, pokud editační kontrol v sobě má odlišné
        /// atributy, než má aktuální objekt.
        /// </summary>
        /// <param name="showMessage">Zde se nepoužívá</param>
        /// <param name="checkVersion">Pokud je pravda, provádí se kontrola verzí v metodě BaseBusinessObject.Save</param>
        /// <returns>
        /// Vždy true.
        /// </returns>
        public bool UpdateObject(bool showMessage, bool checkVersion)
        {
            // Timer and parameter values are pushed into the task before saving. Without this
            // step, Save would persist the values from before the edit.
            _timerEditor.AcceptData();
            if(taskBaseEdit!=null) taskBaseEdit.UpdateTask();
            actualItem.Save(checkVersion);
            return true;
        }

        /// <summary>
        /// Obdoba metody IMasterEditControl.DataChanged() - při zavolání této metody se nekontrolují zámky (*eventsLock*)
        /// </summary>
        /// <returns></returns>
        public void DataChangedWithoutLock()
        {
            // This lifts one lock level for the duration of the call, so a timer change can reach
            // the form while one lock level is held, such as inside showItem. Inside IndexChanged
            // the level is two, so the notification is still suppressed there.
            bool wasLocked = eventsLock > 0;
            this.unlockEvents();
            try
            {
                this.DataChanged();
            }
            finally
            {
                if (wasLocked) this.lockEvents();
            }
        }


        /// <summary>
        /// Pokud se dostane editovací control do stavu, ve kterém je potřeba oznámit editačnímu formuláři, že 
        /// byl model změněn, je žádoucí zavolat DataChanged.
        /// </summary>
        public void DataChanged()
        {
            // Nothing reaches the form while any lock level is held. The dirty flag is set only
            // when a parent form is attached.
            if (eventsLock == 0)
            {
                if (masterEditForm != null)
                {
                    this.dataChanged = true;
                    masterEditForm.DataChanged();
                }
            }
        }

        /// <summary>
        /// Specifikuje, že bylo změněno UI
        /// </summary>
        public bool IsDataChanged
        {
            get 
            {
                return dataChanged;
            }
        }

        /// <summary>
        /// Vrací referenci na control, který tvoří obsah. 
        /// </summary>
        public UserControl ClientUserControl
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Režim editace.
        /// </summary>
        public EditorModes EditorMode
        {
            set
            {
                editorMode = value;
            }
        }

        /// <summary>
        /// Nastaví referenci na rodičovský edit formulář.
        /// </summary>
        public IMasterEditForm MasterEditForm
        {
            set
            {
                masterEditForm = value;
            }
        }


        #endregion

        /// <summary>
        /// Obnoví grafické prvky pro aktivní jazyk
        /// </summary>
        public void UpdateGUI()
        {
            updateGUIData();
        }

        /// <summary>
        /// Vytvoří objekt, který bude editován (potomek BaseBusinessObject)
        /// </summary>
        /// <returns>
        /// Nový ScheduledTask
        /// </returns>
        public BusinessLayer.BaseBusinessObject CreateNewItem()
        {
            return new ScheduledTask(infrastructure.BusinessCore);                             
        }

        /// <summary>
        /// Pokud je to možné, položí focus do prvního kontrolu
        /// </summary>
        public void FocusDefaultControl()
        {
            comboTaskType.Focus();
        }

        /// <summary>
        /// Text okna podle toho, zda se přidává nový úkol, nebo se edituje existující.
        /// </summary>
        public string CurrentWindowText
        {
            get
            {             
                // Any mode other than CREATE is titled as editing.
                string txt = this.editorMode == EditorModes.CREATE ? getText("AddNewTask") : getText("EditTask");
                return txt;
            }
        }

        /// <summary>
        /// Vrací předaný objekt beze změny.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public BaseBusinessObject OnActualItemChanging(BaseBusinessObject item)
        {
            return item;
        }


        /// <summary>
        /// Obnovení položky v kolekci; zde se nic neprovádí.
        /// </summary>
        /// <param name="index">
        /// Index v datacollection, který se má refreshnout.
        /// </param>
        /// <param name="dataCollection">
        /// Kolekce, ve které se refreshuje.
        /// </param>
        /// <returns>
        /// Vždy false.
        /// </returns>
        public bool RefreshItemInCollection(int index, SortedCollection dataCollection)
        {
            return false;
        }

        /// <summary>
        /// Volá se při zavírání editačního formuláře.
        /// </summary>
        public void MasterFormClosing()
        {
            
        }


        void IMasterEditControl.BeforeMasterFormClosing()
        {
        }
        #endregion

        private void tbTaskName_TextChanged(object sender, EventArgs e)
        {
            // The name is copied on every keystroke. Text set by updateGUIData also lands here,
            // but its DataChanged is muted by the lock.
            Task.Name = tbTaskName.Text;
            DataChanged();
        }

        private void comboTaskType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Task != null && comboTaskType.SelectedItem != null && comboTaskType.SelectedItem is TaskInfo)
            {
                // The ident must be written before taskTypeChanged, because createTaskBaseEditor
                // picks the module from Task.TaskBase.TaskIdent.
                Task.TaskBase.TaskIdent = (comboTaskType.SelectedItem as TaskInfo).TaskIdent;
                taskTypeChanged();
            }
        }
    }
}
