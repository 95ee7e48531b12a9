/*
 * Runs one MoneyS5 exchange inside a form. The constructor sets InstanceInfo.Infrastructure,
 * creates a ViewRunning executor with a new connector manager, adds it at the top-left corner
 * anchored on all sides, and subscribes to its four events. StartExchange checks the connector
 * configuration and the task options, copies ESTaskData into the connector settings and starts the
 * control. Progress, actions-created and max-value events are raised again with this form as
 * sender. On completion the form records the phase, the log folder and the error, raises
 * ExchangeCompleted and clears InstanceInfo.Infrastructure.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange;
using static Quaretix.InShop.DataExchange.ExchangeClientControl;
using static Quaretix.InShop.DataExchange.MainExchanger;
using Quaretix.InShop.DataExchange.DataConnectors.MoneyS5;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    internal class MoneyS5ExchangeForm : Form
    {
        /// <summary>
        /// Declared as the interface but always created as MoneyS5ConnectorModule.ViewRunning.
        /// Dispose relies on that when it casts back.
        /// </summary>
        private IESExecutorControl<MoneyS5ConnectorManager> control;

        private DesignerInfrastructure designerInfrastructure;
        public DesignerInfrastructure DesignerInfrastructure
        {
            get { return designerInfrastructure; }
            set { designerInfrastructure = value; }
        }

        private System.ComponentModel.IContainer components = null;

        public event CompletedAction ExchangeCompleted;
        public event EventHandler<ProgressChangedEventArgs> OnProgressChanged;
        public event EventHandler<ActionsCreatedEventArgs> OnActionsCreated;
        public event EventHandler<MaxActionValueSetEventArgs> OnMaxActionValueSet;

        /// <summary>
        /// Holds a short text naming the step reached. StartExchange sets it before each step, and
        /// control_ExchangeCompleted replaces it with the phase it reports. Callers read it after
        /// an exception to tell where the run stopped.
        /// </summary>
        private string _lastPhase;
        public string LastPhase
        {
            get { return _lastPhase; }
        }

        public string LogFolder { get; set; }

        private Exception _lastError;
        public Exception LastError
        {
            get { return _lastError; }
        }


        public MoneyS5ExchangeForm(DesignerInfrastructure infrastructure)
        {
            designerInfrastructure = infrastructure;                        

            InitializeComponent();

            // Set before the view and its manager are created. It is cleared again on a failed
            // configuration check, on completion and in Dispose.
            Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.InstanceInfo.Infrastructure = designerInfrastructure;            

            control = new MoneyS5ConnectorModule.ViewRunning();
            control.Infrastructure = designerInfrastructure;

            // The warehouse index is passed as a string, as in the other connector tasks.
            control.ConnectorManager = new MoneyS5ConnectorManager(designerInfrastructure, designerInfrastructure.WarehouseIndex.ToString());                        

            ((Control)control).Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ((Control)control).Left = 0;
            ((Control)control).Top = 0;

            this.Controls.Add(control as Control);
            

            control.ExchangeCompleted += new CompletedAction(control_ExchangeCompleted);            
            control.OnProgressChanged += new EventHandler<ProgressChangedEventArgs>(control_ProgressChanged);
            control.OnActionsCreated += new EventHandler<ActionsCreatedEventArgs>(control_OnActionsCreated);
            control.OnMaxActionValueSet += new EventHandler<MaxActionValueSetEventArgs>(control_OnMaxActionValueSet);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (control != null)
                {
                    ((MoneyS5ConnectorModule.ViewRunning)control).Dispose();
                }
            }
            // The control field is cleared, and InstanceInfo.Infrastructure reset, whether or not
            // disposing is true.
            base.Dispose(disposing);
            control = null;

            Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.InstanceInfo.Infrastructure = null;
        }

        private void control_OnMaxActionValueSet(object sender, MaxActionValueSetEventArgs e)
        {
            // The original event arguments are passed on unchanged; only the sender becomes this
            // form.
            if (OnMaxActionValueSet != null)
                OnMaxActionValueSet(this, e);
        }

        void control_OnActionsCreated(object sender, ActionsCreatedEventArgs e)
        {
            if (OnActionsCreated != null)
            {
                OnActionsCreated(this, e);
            }
        }

        private void control_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (OnProgressChanged != null)
            {
                OnProgressChanged(this, e);
            }
        }

        /// <summary>
        /// Tries two lookups in "ScheduledTasks", first "MoneyS5Task." + key and then the bare key,
        /// before it returns def. For "NoActionSelected" it tries "MoneyS5Task.NoActionSelected"
        /// and then "NoActionSelected". The ?? "" applies only to the second lookup.
        /// </summary>
        private string getText(string key, string def)
        {
            if (designerInfrastructure != null && designerInfrastructure.LanguageManager != null)
            {
                string result = designerInfrastructure.LanguageManager.GetString("ScheduledTasks", "MoneyS5Task." + key);
                if (string.IsNullOrEmpty(result))
                    result = designerInfrastructure.LanguageManager.GetString("ScheduledTasks", key ?? "");

                if (string.IsNullOrEmpty(result))
                    return def;
                else
                    return result;
            }
            return def;
        }

        public void StartExchange(ESTaskData ESTaskSetting, ExchangeInvokeInfo invokeInfo)
        {
            _lastPhase = "checking MoneyS5 configuration";
            // GenerateConfig returns a validation result. If it is invalid, the result is attached
            // to the exception so the caller can list each problem it reports.
            var valid = control.ConnectorManager.GenerateConfig();
            if (!valid.IsValid)
            {
                // Only this failure path clears the infrastructure itself; the two checks below
                // leave that to Dispose.
                Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.InstanceInfo.Infrastructure = null;
                throw new Quaretix.InShop.DataConnectors.Exceptions.InvalidConfigurationException(
                    getText("TaskParametersMissing", "Nejsou nastaveny potřebné parametry pro spojení s Money S5!"), valid);
            }

            _lastPhase = "checking task parameters";
            // At least one direction, import or export, must be selected.
            if (!ESTaskSetting.Import && !ESTaskSetting.Export)
            {
                throw new Quaretix.InShop.DataConnectors.Exceptions.InvalidConfigurationException(getText("NoActionSelected", "Není zvolena žádná akce"));
            }

            // Str2 holds the agenda selection, as the message key shows, and must not be empty.
            if (string.IsNullOrEmpty(ESTaskSetting.Str2))
            {
                throw new Quaretix.InShop.DataConnectors.Exceptions.InvalidConfigurationException(getText("NoAgendaSelected", "Není zvolena žádná agenda"));
            }

            
            _lastPhase = "setup ConnectorManager settings";
            // The settings, InvokeInfo, Import and Export are all assigned before the control is
            // started, so it begins with the values for this task.
            SetupSetting(control.ConnectorManager.Settings, ESTaskSetting);
            control.InvokeInfo = invokeInfo;
            control.Import = ESTaskSetting.Import;
            control.Export = ESTaskSetting.Export;
            
            _lastPhase = "starting exchange";
            // The outcome is not returned here. The caller learns of the end through
            // ExchangeCompleted, which is raised from control_ExchangeCompleted.
            control.StartExchange(true);
        }
        /// <summary>
        /// Treats the four OnlyChange modes as change mode. For each data area that is switched on,
        /// exactly one of its Changes and All flags becomes true. For example, Orders with Export
        /// in OnlyChange mode gives ExportOrders and ExportOrdersChanges true and ExportOrdersAll
        /// false, while all three import order flags stay false. Products are only ever imported.
        /// </summary>
        private void SetupSetting(MoneyS5ConnectorManagerSettings Settings, ESTaskData ESTaskSetting)
        {
            bool changesMode = 
                ESTaskSetting.Mode == Mode.OnlyChange ||
                ESTaskSetting.Mode == Mode.OnlyChangeWithFiles ||
                ESTaskSetting.Mode == Mode.OnlyChangeWithFilesMirror;

            if (ESTaskSetting.Mode == Mode.OnlyChangeMirror)
                changesMode = true;

            Settings.ExportOrders = ESTaskSetting.Orders && ESTaskSetting.Export;
            Settings.ExportOrdersChanges = Settings.ExportOrders && changesMode;
            Settings.ExportOrdersAll = Settings.ExportOrders && !changesMode;
            Settings.ImportOrders = ESTaskSetting.Orders && ESTaskSetting.Import;
            Settings.ImportOrdersChanges = Settings.ImportOrders && changesMode;
            Settings.ImportOrdersAll = Settings.ImportOrders && !changesMode;

            Settings.ImportAccounts = ESTaskSetting.Customers && ESTaskSetting.Import;
            Settings.ImportAccountsChanges = Settings.ImportAccounts && changesMode;
            Settings.ImportAccountsAll = Settings.ImportAccounts && !changesMode;
            Settings.ExportAccounts = ESTaskSetting.Customers && ESTaskSetting.Export;
            Settings.ExportAccountsChanges = Settings.ExportAccounts && changesMode;
            Settings.ExportAccountsAll = Settings.ExportAccounts && !changesMode;

            Settings.ImportProducts = ESTaskSetting.Catalog && ESTaskSetting.Import;
            Settings.ImportProductsChanges = Settings.ImportProducts && changesMode;
            Settings.ImportProductsAll = Settings.ImportProducts && !changesMode;

            // Follows WithFiles alone, whatever Import is set to.
            Settings.ImportImages = ESTaskSetting.WithFiles;

            Settings.ImportStore = ESTaskSetting.Store && ESTaskSetting.Import;
            // A store import forces ImportProducts on. ImportProductsChanges and ImportProductsAll
            // still come from Catalog, so with Store set and Catalog not set both stay false.
            if (Settings.ImportStore)
                Settings.ImportProducts = true;

            // Set on every call, whatever the task options are.
            Settings.SynchronizeBeforeExport = true;
            Settings.AfterImportSendToServer = true;            
        }

        void control_ExchangeCompleted(ResultData Args)
        {
            // The phase, log folder and error are stored before the event is raised, so handlers
            // can read LastPhase, LogFolder and LastError. The infrastructure is cleared only
            // after the handlers have run.
            _lastPhase = Args.Phase;
            LogFolder = control.LogFolder;
            _lastError = Args.Error;
            if (ExchangeCompleted != null)
                ExchangeCompleted(Args);

            Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.InstanceInfo.Infrastructure = null;
        }

        internal void StopExchange()
        {
            control.StopExchange();
        }

        # region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;            
            this.ClientSize = new System.Drawing.Size(385, 349);
            this.Name = "MoneyS5ExchangeForm";
            this.Text = "MoneyS5ExchangeForm";            
            this.ResumeLayout(false);
        }
        # endregion
    }
}
