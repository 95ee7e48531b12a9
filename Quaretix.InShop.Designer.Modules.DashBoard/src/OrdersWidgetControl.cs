/*
 * Dashboard widget that shows order statistics from the server, the EET transfer status, and a
 * button for scheduling periodic order downloads. It gets data from three sources: local scheduler
 * data read on a BackgroundWorker, and two asynchronous calls on the dashboard service, one for
 * order state and one for EET status. Three flags record which of these has finished, and
 * DataPartLoaded clears Loading only once all three are in. Links, search boxes and menu items
 * open other modules through the inter-module invokers, passing filter strings built here. The
 * access rights read in the constructor decide which actions run and which controls are enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Interfaces;
using Quaretix.InShop.Designer.Localize;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    public partial class OrdersWidgetControl : BasicWidgetControl
    {
        #region Variables
        //údaje načtené ze serveru
        private Quaretix.InShop.Designer.Modules.DashBoard.dashboardservices.OrdersStateResponse _serverData;
        /// <summary>
        /// Last successful EET status result; showEETData and the helpers it calls all read this
        /// field, so it must be set before showEETData runs.
        /// </summary>
        private Quaretix.InShop.Designer.Modules.DashBoard.dashboardservices.EETStatusResult _eetData;
        //texty pro hledání
        string EmptySearchOrderNumberText = "";
        /// <summary>
        /// Placeholder texts for the two search boxes, loaded from localization in the constructor.
        /// The Enter, Leave and DoSearch handlers compare box contents against them to tell a
        /// placeholder from a real query.
        /// </summary>
        string EmptySearchByCustomerText = "";
        //jaký Textbox momentálně užíváme pro hledání
        System.Windows.Forms.TextBox _SearchBy;
        //naplánovaná úloha na stahování Objednávek
        ScheduledTask _ordersScheduledTask;
        //spoždění efektu
        System.Windows.Forms.Timer hoverTimer;

        //jsou k dispozici lokální data
        private bool _localDataLoaded = false;
        //jsou k dispozici serverová data
        private bool _serverDataLoaded = false;
        //jsou k dispozici data o EET
        private bool _eetDataLoaded = false;
        /// <summary>
        /// Nullable result of the scheduler module's IsModuleActivated call; showLocalData compares
        /// it with true, so null counts as inactive.
        /// </summary>
        private bool? IsSchedulerModuleActive = false;

        /// <summary>
        /// Task identifier of the last used ES, read once from the stored property "LastUsedES";
        /// GetLocalData reloads it only while it is still empty.
        /// </summary>
        private string _lastUsedES = string.Empty;
        /// <summary>
        /// Identifier of the "&lt;name&gt;Exchange" task whose connector was found ready, or empty
        /// if none; getNextOrdersTask, showLocalData and the schedule button all depend on it.
        /// </summary>
        private string _preparedESTaskIdent = string.Empty;
        /// <summary>
        /// Value of _preparedESTaskIdent from the previous GetLocalData pass, which lets
        /// getPreparedESTaskIdent skip a readiness check when nothing changed.
        /// </summary>
        private string _lastPreparedESTaskIdent = string.Empty;

        /// <summary>
        /// Access rights read once in the constructor. They are never refreshed, so a rights change
        /// takes effect only in a new widget instance.
        /// </summary>
        bool _settingChangeGranted = false;
        bool _ordersChangeGranted = false;
        bool _ordersReadGranted = false;
        #endregion

        #region constructor

        /// <summary>
        /// Wires base-class load events, sets up auto refresh, placeholders and the hover timer,
        /// then localizes the control and reads access rights.
        /// </summary>
        public OrdersWidgetControl()
        {
            // Must run first, because every later line touches controls that InitializeComponent
            // creates.
            InitializeComponent();
            
            //tyhle dvě události ov ětšině widgetů bývají ošetřeny v jednotlivých konkrétních widgetech.
            OnStartDataLoad += new EventHandler(OrdersWidgetControl_OnStartDataLoad);
            // OnStartDataLoad starts the local data pass and OnServiceReady starts the server
            // calls; together they drive the three-part loading scheme.
            OnServiceReady += new EventHandler<ServiceReadyEventArgs>(OrdersWidgetControl_OnServiceReady);

            // Asks the base widget to refresh on its own every 60 units of its refresh period.
            AutoRefresh = true;
            AutoRefreshPeriod = 60;
            // The placeholders replace the designer texts, so the Enter and Leave handlers must
            // compare against these localized values.
            EmptySearchOrderNumberText = getText("EmptySearchOrderNumber");
            EmptySearchByCustomerText = getText("EmptySearchByCustomer");
            eSearchNum.Text = EmptySearchOrderNumberText;
            eSearchByCustomer.Text = EmptySearchByCustomerText;
            lblLast.Text = String.Empty;
            // Puts every value label into the dash state and disables the links, so nothing is
            // clickable before server data arrives.
            showEmptyServerData();

            // Timer that hides the cancel-request panel. It starts disabled and is restarted by
            // the hover handlers; each tick fires 2000 ms after the last restart.
            hoverTimer = new System.Windows.Forms.Timer();
            hoverTimer.Enabled = false;
            hoverTimer.Interval = 2000;
            hoverTimer.Tick += new EventHandler(hoverTimer_Tick);

            //jak je teď widget definován, tak nemá pozadí, takže mu nic nepřekážká.
            pbNewOrdersState.BackColor = Color.Transparent;
            
            pbLoading.BackColor = Color.Transparent;

            // The EET menu items are wired here in code; the designer wires only the settings
            // item.
            tsEETShowAllTransfers.Click += new EventHandler(tsEETShowAllTransfers_Click);
            tsEETShowErrorsTransfers.Click += new EventHandler(tsEETShowErrorsTransfers_Click);
            tsEETShowQueuedTransfers.Click += new EventHandler(tsEETShowQueuedTransfers_Click);
            tsEETShowSucceededTransfers.Click += new EventHandler(tsEETShowSucceededTransfers_Click);
        
            //zmultilinguálnuje widget - to by mělo platit pro každý widget
            if(InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

            // Without infrastructure all three rights stay false, so every gated action does
            // nothing.
            if(InstanceInfo.Infrastructure != null)
            {
                _settingChangeGranted = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
                _ordersChangeGranted = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.ORDERS.CHANGE");
                _ordersReadGranted = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.ORDERS");
            }
        }
        #endregion

        #region events of form and controls
        /// <summary>
        /// The four EET menu handlers share one pattern: without the orders read right they return,
        /// otherwise they call a named method of the EET settings module.
        /// </summary>
        private void tsEETShowSucceededTransfers_Click(object sender, EventArgs e)
        {
            if (!_ordersReadGranted)
                return;

            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("EETSettingsModule", "ShowSuccessTransfers");
        }

        private void tsEETShowQueuedTransfers_Click(object sender, EventArgs e)
        {
            if (!_ordersReadGranted)
                return;

            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("EETSettingsModule", "ShowQueuedTransfers");
        }

        private void tsEETShowErrorsTransfers_Click(object sender, EventArgs e)
        {
            if (!_ordersReadGranted)
                return;

            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("EETSettingsModule", "ShowErrors");
        }

        private void tsEETShowAllTransfers_Click(object sender, EventArgs e)
        {
            if (!_ordersReadGranted)
                return;

            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("EETSettingsModule", "ShowAllTransfers");
        }

        /// <summary>
        /// Polls the cursor every 2 s while the panel is shown. The panel hides only once the
        /// cursor is outside it, so hovering over the panel keeps it open.
        /// </summary>
        void hoverTimer_Tick(object sender, EventArgs e)
        {
            bool mouseOnPanel = false;
            // Sets a reference to the current cursor position.
            System.Drawing.Point cp = System.Windows.Forms.Cursor.Position;
            // Converts a rectangle to screen coordinates and stores the result in screenRectangle.
            Rectangle r = pnlCancelRequests.DisplayRectangle;
            // DisplayRectangle is in client coordinates, while Cursor.Position is in screen
            // coordinates, so the rectangle is converted before Contains.
            r =  pnlCancelRequests.RectangleToScreen(r);
            // Checks to see if the cursor is located within the region of the control.
            mouseOnPanel = r.Contains(cp);
            // While the cursor stays on the panel the timer stays enabled and checks again on the
            // next tick.
            if (!mouseOnPanel)
                hideCancelRequests();
        }
        /// <summary>
        /// Clears cached order data before the sender check, so a service-ready event from any
        /// sender drops the old values.
        /// </summary>
        private void OrdersWidgetControl_OnServiceReady(object sender, ServiceReadyEventArgs e)
        {
            //vyresetovat tady serverová data.
            _serverData = null;

            //pokud jde o metodu služby, co nás zajímá
            if (sender is dashboardservices.DashBoardServices)
            {
                // The sender is passed on because LoadServerData casts it to the service and
                // subscribes to its completion events.
                LoadServerData(sender);
        }
        }
        /// <summary>
        /// načte data ze serveru
        /// </summary>
        /// <param name="sender"></param>
        private void LoadServerData(object sender)
        {
            // A suspended instance does nothing here, so Loading and the flags stay as they were.
            if(InstanceInfo.Suspended)return;
            //vyresetuje widget
            showEmptyServerData();

            // Both server flags are cleared before the calls start, so DataPartLoaded cannot clear
            // Loading until both completion handlers have run again.
            _serverDataLoaded = false;
            _eetDataLoaded = false;
            //indikace, že že ture se dělá nějaký výpočet na pozadí
            Loading = true;

            // Completion handlers are added to this service instance on every load, and then both
            // requests are started without waiting for each other.
            dashboardservices.DashBoardServices service = ((dashboardservices.DashBoardServices)sender);
            service.GetOrderDashBoardStateCompleted += new dashboardservices.GetOrderDashBoardStateCompletedEventHandler(service_GetOrderDashBoardStateCompleted);
            service.GetEETStatusCompleted += new dashboardservices.GetEETStatusCompletedEventHandler(service_GetEETStatusCompleted);

            // _NestID comes from the base widget. The string arguments are the user state tokens
            // of the generated async pattern.
            service.GetOrderDashBoardStateAsync(_NestID, "getorderdashboardstate");
            service.GetEETStatusAsync("geteetstatus");
        }

        /// <summary>
        /// Marks EET data as loaded before it examines the result, so Loading clears even when the
        /// call failed or threw.
        /// </summary>
        void service_GetEETStatusCompleted(object sender, dashboardservices.GetEETStatusCompletedEventArgs e)
        {
            _eetDataLoaded = true;
            DataPartLoaded();

            try
            {
                // A null Result with a null Error shows nothing and leaves _eetData unchanged.
                if (e.Result != null)
                {
                    //pokud server metodu úspěšně provedl, výsledek je platný.
                    if (e.Result.Result)
                    {
                        _eetData = e.Result;
                        showEETData();
                    }
                    else
                    {
                        //při chybě interně protokoluj
                        showError(e.Result.Error, ServicePhaseEnum.methodcall);
                    }
                }
                else
                {
                    // Communication errors come through e.Error rather than through the result
                    // object.
                    if (e.Error != null)
                    {
                        //některá jiná chyba (typicky komunikační), pak překlad není potřeba a hodí se víc původní zpráva.
                        //A opět protokoluj chybu!
                        showError(e.Error, ServicePhaseEnum.methodcall);
                    }
                }
            }
            catch (Exception ex)
            {
                //A opět protokoluj chybu!
                showError(ex, ServicePhaseEnum.methodcall);
                }
            }

        /// <summary>
        /// Same structure as the EET handler: set the flag, try to clear Loading, then show the
        /// data or report the error through showError.
        /// </summary>
        void service_GetOrderDashBoardStateCompleted(object sender, dashboardservices.GetOrderDashBoardStateCompletedEventArgs e)
        {
            // Setting the flag first ensures a failed call still counts as finished for
            // DataPartLoaded.
            _serverDataLoaded = true;
            DataPartLoaded();

            try
            {
                if (e.Result != null)
                {
                    //pokud server metodu úspěšně provedl, výsledek je platný.
                    if (e.Result.Result)
                    {
                        // Only a result whose Result flag is true replaces _serverData; a failed
                        // one leaves the null set in OnServiceReady.
                        _serverData = e.Result;
                        showServerData();
                    }
                    else
                    {
                        //při chybě interně protokoluj
                        showError(e.Result.Error, ServicePhaseEnum.methodcall);
                    }
                }
                else
                {
                    if (e.Error != null)
                    {
                        //některá jiná chyba (typicky komunikační), pak překlad není potřeba a hodí se víc původní zpráva.
                        //A opět protokoluj chybu!
                        showError(e.Error, ServicePhaseEnum.methodcall);
                    }
                }
            }
            catch (Exception ex)
            {
                //A opět protokoluj chybu!
                showError(ex, ServicePhaseEnum.methodcall);
            }
        }

        /// <summary>
        /// výchozí naplnění - nahrání lokálních dat
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OrdersWidgetControl_OnStartDataLoad(object sender, EventArgs e)
        {
            // Clears the local flag before starting, so Loading stays on until RunWorkerCompleted
            // sets it back.
            _localDataLoaded = false;
            LoadLocalData();
        }

        /// <summary>
        /// vyvolá načtení lokálních dat
        /// </summary>
        private void LoadLocalData()
        {
            // Loading is set even when the worker is already busy; the running pass will set
            // _localDataLoaded when it completes.
            if(InstanceInfo.Suspended)return;
            Loading = true;
            //pokud už běží, tak nedělat nic,
            if (!backgroundWorker1.IsBusy)
            backgroundWorker1.RunWorkerAsync();
        }
        /// <summary>
        /// načti lokální data
        /// </summary>
        private void GetLocalData()
        {
            // Runs on the BackgroundWorker thread, so it touches no controls and only fills fields
            // that RunWorkerCompleted later shows on the UI thread.
            if(InstanceInfo.Suspended)return;
            //kontrola, jestli je nainstalován modul scheduleru
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();

            // The call result is cast to bool?, so a null return leaves the module treated as
            // inactive. Any call slower than 1000 ms is written to the trace.
            IsSchedulerModuleActive =
               (bool?)InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", true, false, "IsModuleActivated");
            sw.Stop();
            if (sw.ElapsedMilliseconds > 1000)
                System.Diagnostics.Trace.WriteLine(
                    string.Format("SchedulerSettings({0})", sw.ElapsedMilliseconds.ToString()));

            
            //načti zruktury elektronické evidence
            
            sw = System.Diagnostics.Stopwatch.StartNew();
            // The last used ES is read only once; later passes keep the first non-empty value.
            if (string.IsNullOrEmpty(_lastUsedES))
                _lastUsedES = getLastUsedES();

            sw.Stop();
            if (sw.ElapsedMilliseconds > 1000)
                System.Diagnostics.Trace.WriteLine(
                    string.Format("getLastUsedES({0})", sw.ElapsedMilliseconds.ToString()));

            
            // The previous identifier must be saved before getPreparedESTaskIdent runs, since that
            // method compares against it to skip a readiness check.
            _lastPreparedESTaskIdent = _preparedESTaskIdent;
            sw = System.Diagnostics.Stopwatch.StartNew();
            // This must come before getNextOrdersTask, which builds its second query from
            // _preparedESTaskIdent.
            _preparedESTaskIdent = getPreparedESTaskIdent();
            sw.Stop();
            if (sw.ElapsedMilliseconds > 1000)
                System.Diagnostics.Trace.WriteLine(
                    string.Format("getPreparedESTaskIdent({0})", sw.ElapsedMilliseconds.ToString()));

            sw = System.Diagnostics.Stopwatch.StartNew();
            // Stores the earliest scheduled download task, or null; showLocalData and
            // btnScheduleOrders_Click branch on it.
            _ordersScheduledTask = getNextOrdersTask();
            sw.Stop();
            if (sw.ElapsedMilliseconds > 1000)
                System.Diagnostics.Trace.WriteLine(
                    string.Format("getNextOrdersTask({0})", sw.ElapsedMilliseconds.ToString()));
        }


        /// <summary>
        /// Reads the property "LastUsedES" through the form placement manager; anything other than
        /// a string becomes null through the as cast.
        /// </summary>
        private string getLastUsedES()
        {
            string result = InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(null, string.Empty, "LastUsedES") as string;
            return result;
        }


        /// <summary>
        /// vrátí identifikátor úlohy výměny s ES, jejíž konektor je připraven.
        /// přednostně zkouší naposledy použitý ES
        /// </summary>
        /// <returns></returns>
        private string getPreparedESTaskIdent()
        {
            // Tries the last used ES first. If the identifier already held equals
            // "<lastUsed>Exchange", it is returned without another readiness check.
            if (!string.IsNullOrEmpty(_lastUsedES))
            {
                // Example: with _lastUsedES "AbcExchange" as the stored name the comparison uses
                // "AbcExchangeExchange"; the method simply appends "Exchange" to whatever is
                // stored.
                if (_lastPreparedESTaskIdent == _lastUsedES + "Exchange")
                {
                    return _lastPreparedESTaskIdent;
                }
                string result = _lastUsedES + "Exchange";

                // The last used ES may ask the scheduler, so an uncached state is resolved and
                // then stored by isDataConnectorReady.
                bool state = isDataConnectorReady(_lastUsedES, true);
                if (state)
                    return result;
            }
             // Fixed list of fallback ES names, checked in this order.
             string[] ESs = new string[] {"Money", "MoneyS5", "Pohoda"};
            
             // The first loop uses only cached readiness, so a name already known to be ready wins
             // before any scheduler call is made.
             foreach (string ESName in ESs)
             {
                 if (isDataConnectorReady(ESName , false))
                     return ESName + "Exchange";
             }
             // The second loop asks the scheduler for names not yet cached, stopping at the first
             // ready one.
             foreach (string ESName in ESs)
             {
                 if (isDataConnectorReady(ESName, true))
                     return ESName + "Exchange";
             }

             // An empty result means no ES task is prepared; the button then offers plain order
             // refresh only.
             return string.Empty;
        }

        /// <summary>
        /// Returns the cached "&lt;name&gt;ConnectorReady" bool when one is stored. Otherwise, when
        /// askScheduler is true, it asks the scheduler and caches the answer; otherwise it returns
        /// false.
        /// </summary>
        private bool isDataConnectorReady(string ESName, bool askScheduler)
        {
            // Only a stored bool counts as cached; a missing value or one of another type falls
            // through to the scheduler question.
            object result = InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(null, string.Empty, ESName + "ConnectorReady");
            if (result != null && result is bool)
                return (bool)result;
            else if (askScheduler)
            {
                string taskIdent = ESName + "Exchange";
                System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                // Asks the scheduler whether "<name>Exchange" is prepared; calls slower than 500
                // ms are traced.
                bool _result = (bool)InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", true, false, "IsTaskPrepared", taskIdent);
                sw.Stop();
                if (sw.ElapsedMilliseconds > 500)
                    System.Diagnostics.Trace.WriteLine(
                        string.Format("SchedulerSettings({0})", sw.ElapsedMilliseconds.ToString()));

                
                //výsledek zjistíme - uložíme a vrátíme
                InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, ESName + "ConnectorReady", _result);
                // The answer was saved just before this return, so later calls for this name read
                // the cache and never reach the scheduler again.
                return _result;
            }
            else
                return false;


        }
        /// <summary>
        /// najde nejstarší naplánovanou úlohu stahování objednávek a vrací tento task
        /// </summary>
        /// <returns></returns>
        private ScheduledTask getNextOrdersTask()
        {
            // Builds a filter for the plain "RefreshOrders" task; the numeric fields hold
            // int.MinValue and the string fields hold null.
            TaskBase filter = new TaskBase(InstanceInfo.Infrastructure.BusinessCore);
            filter.TaskIdent = "RefreshOrders";
            filter.Num1 = int.MinValue;
            filter.Num2 = int.MinValue;
            filter.Num3 = int.MinValue;
            filter.Str1 = null;
            filter.Str2 = null;
            filter.Str3 = null;

            ScheduledTask first= null;
            ScheduledTask second = null;

            // The result is accepted only if it is a ScheduledTask; anything else leaves first
            // null.
            object result =  InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", true, false, "GetNextTask", filter);
            if (result != null && result is ScheduledTask)
            {
                first = result as ScheduledTask;
            }

            // With a prepared ES, the same filter object is reused for the ES exchange task, so
            // Num1, Num2 and Str3 keep the values set above.
            if (!string.IsNullOrEmpty(_preparedESTaskIdent))
            {
                // Example: "AbcExchange" becomes TaskIdent "AbcExchange" with Str1 "Abc" and Str2
                // "ORDERS".
                filter.TaskIdent = _preparedESTaskIdent;
                filter.Str1 = getESName(_preparedESTaskIdent);//"ES"
                filter.Str2 = "ORDERS";//action
                filter.Num3 = 2;//pouze komunikace s ES
                
                // The second query runs only when an ES task is prepared.
                result = InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", true, false, "GetNextTask", filter);
                if (result != null && result is ScheduledTask )
                {
                    second = result as ScheduledTask;
                    if (first == null)
                        return second;

                    if (second != null)
                    {
                        // The task due sooner wins; on equal times the plain refresh task is kept.
                        if (first.NextPlannedTime > second.NextPlannedTime)
                            return second;
                    }
                }
            }
            // Reached when there is no ES task, no second result, or the first task is due no
            // later than the second.
            return first;
        }
        /// <summary>
        /// vede záznam o stavu načítání jednotlivých datových zdrojů
        /// pokud je načteno vše, rozpoznej příznak, že výpočet probíhá.
        /// </summary>
        private void DataPartLoaded()
        {
            // Loading turns off only when the local pass, the order state call and the EET call
            // have all reported in, whatever the order in which they finish.
            if (_localDataLoaded && _serverDataLoaded && _eetDataLoaded)
                Loading = false;
        }
        /// <summary>
        /// zobraz data vypočtená jinde
        /// </summary>
        private void showLocalData()
        {

            //určí viditelnost odkazu pro změnu.
            if (IsSchedulerModuleActive == true && base._IsServerConnected && _settingChangeGranted && _ordersChangeGranted)
            {
                // The button shows only if the scheduler module is active, the server is
                // connected, and both the setting-change and orders-change rights are granted.
                btnScheduleOrders.Visible = true;
                string tooltip = string.Empty;

                string esName = getESName(_preparedESTaskIdent);

                // The add icon is offered when no task exists, or when only the plain refresh task
                // exists but an ES exchange task could be scheduled; the click handler then adds
                // the ES variant.
                if (_ordersScheduledTask == null || (_ordersScheduledTask.TaskIdent.ToLower() == "refreshorders" && !string.IsNullOrEmpty(_preparedESTaskIdent)))
                {
                    btnScheduleOrders.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.time_add;  
                    if  (!string.IsNullOrEmpty(_preparedESTaskIdent))
                        tooltip = string.Format(getText("btnScheduleOrders.ToolTip.AddES", "Naplánovat aktualizaci objednávek a jejich odeslání do ES"), esName);
                    else
                        tooltip = getText("btnScheduleOrders.ToolTip.Add", "Naplánovat aktualizaci objednávek");
                }
                else
                {
                    tooltip = getText("btnScheduleOrders.ToolTip.show", "Ukázat plánovanou úlohu");

                    // In this branch _ordersScheduledTask is non-null. An error, failure or
                    // cancellation from its last run switches to the warning icon, and the tooltip
                    // key is derived from the result name.
                    if (_ordersScheduledTask != null && (_ordersScheduledTask.LastResult.Result == TaskRunResultEnum.FINISHEDWITHERROR || _ordersScheduledTask.LastResult.Result == TaskRunResultEnum.FAILED || _ordersScheduledTask.LastResult.Result == TaskRunResultEnum.CANCELLED))
                    {
                        btnScheduleOrders.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.time_warning;
                        tooltip = getText("btnScheduleOrders.toolTip.LastResult." + _ordersScheduledTask.LastResult.Result.ToString(), "Poslední úloha selhala");
                    }
                    else
                    {
                        btnScheduleOrders.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.time;
                    }
                    // The next planned run time is appended on a new line to whichever tooltip was
                    // chosen.
                    tooltip = tooltip + "\n" + string.Format(getText("btnScheduleOrders.toolTip.NextScheduledTime", "Příští spuštění: {0}"), FormatDateTime(_ordersScheduledTask.NextPlannedTime));

                }
                mkToolTip1.SetToolTip(btnScheduleOrders, tooltip);
            }
            else
                btnScheduleOrders.Visible = false;


            //GDPR
            try
            {
                // The GDPR check refreshes the basic setting and then shows or hides the "gdpr"
                // warning. Any exception is swallowed, so this check never stops the local
                // display.
                InstanceInfo.Infrastructure.BusinessCore.RefreshGDPRBasicSetting();
                bool gdpr = InstanceInfo.Infrastructure.BusinessCore.getWasGDPRLegacyDecided(true);

                if(!gdpr)
                    showWarning(getText("gdprLegacyNotDecided"), false,getText("showGDPR"), "gdpr", "gdpr");
                else
                    hideWarnings("gdpr");
            }
            catch (Exception)
            {
            }

        }


        /// <summary>
        /// Converts a loose value to bool. Null, empty or unrecognised text gives defValue,
        /// "0"/"false" give false and "1"/"true" give true, case-insensitively.
        /// </summary>
        private bool asBool(object value, bool defValue)
        {
            if (value == null)
                return defValue;
            else if (value is bool)
                return (bool)value;
            else
            {
                // Example: "TRUE" lowercases to "true" and returns true; "yes" returns defValue.
                string strValue = value.ToString().ToLower();
                if (strValue == string.Empty)
                    return defValue;
                else if (strValue == "0" || strValue == "false")
                    return false;
                else if (strValue == "1" || strValue == "true")
                    return true;
                else
                    return defValue;
            }
        }
        /// <summary>
        /// otevři modul objednávky
        /// </summary>
        internal void TitleClicked()
        {
            // Opens the first tree item of the orders module, but only with the orders read right.
            if (!_ordersReadGranted)
                return;

            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("ContentPanel", "ShowFirstTreeItem", InstanceInfo.OrdersModuleGuid);
        }

        /// <summary>
        /// zobrazí informace o tom že nemáme žádná data
        /// </summary>
        private void showEmptyServerData()
        {
            // Resets every server-fed label to a dash and disables links and the download action,
            // so stale values cannot be clicked while a new load runs.
            lblLast.Text = "";

            lblNewOrdersCount.Text = "–";
            lblNewPriceWithoutVat.Text = "–";
            lblNewPriceWithVat.Text = "–";
            linkLblDownload.Enabled = false;
            pbNewOrdersState.Visible = false;
            lblCancelRequestsCount1.Visible = false;
            lblNewCancelRequestCount.Text = "–";  

            lblTodayCount.Text = "–";
            lblTodayPrice.Text = "–";
            lblTodayPriceWithVat.Text = "–";

            lblYesterdayCount.Text = "–";
            lblYesterdayPrice.Text = "–";
            lblYesterdayPriceWithVat.Text = "–";

            lblAvgCount.Text = "–";
            lblAvgPrice.Text = "–";
            lblAvgPriceWithVat.Text = "–";
            linkLblShowToday.Enabled = false;
            linkLblShowYesterday.Enabled = false;
            linkLblShowPast.Enabled = false;            

            lblTodayUnexecutedCount.Text = "–";
            lblTodayUnexecutedPrice.Text = "–";

            lblYesterdayUnexecutedCount.Text = "–";
            lblYesterdayUnexecutedPrice.Text = "–";

            lblAllUnexecutedCount.Text = "–";
            lblAllUnexecutedPrice.Text = "–";

            linkLblShowTodayUnexecuted.Enabled = false;            
            linkLblShowYesterdayUnexecuted.Enabled = false;           
            linkLblAllUnexecuted.Enabled = false;

            lblEETStatus.Text = "—";
            pbEETStatus.Image = null;
            lblEETStatusMessage.Text = string.Empty;
        }

        /// <summary>
        /// zobraz data
        /// </summary>
        private void showServerData()
        {
            // Does nothing when _serverData is null, leaving the dash state set earlier by
            // showEmptyServerData.
            if (_serverData != null)
            {
                //last update
                if (_serverData.LastOrdersDownload > DateTime.MinValue)
                {
                    // DateTime.MinValue means no download has happened yet, which shows the
                    // separate "NoDownload" text instead.
                    lblLast.Text = string.Format(base.getText("lblLastDownload"), FormatDateTime(_serverData.LastOrdersDownload)); 
                }
                else
                {
                    lblLast.Text = getText("lblLastDownload.NoDownload");
                }
                //sekce: Nestažené

                //počet nastažených
                lblNewOrdersCount.Text = _serverData.NewOrders.Count.ToString();

                // Prices go through FormatPrice, which uses the shop's default currency.
                lblNewPriceWithoutVat.Text = FormatPrice(_serverData.NewOrders.Price);
                lblNewPriceWithVat.Text = FormatPrice(_serverData.NewOrders.PriceWitVat);

                // The designer places this panel outside the visible area; moving it to Left 1
                // lets it cover the new-orders rows when it is shown.
                pnlNoNewOrders.Left = 1;
                
                bool somethingToDisplay = _serverData.NewOrders.Count > 0;

                // The "no new orders" panel appears only when the new-order count is exactly zero.
                pnlNoNewOrders.Visible = _serverData.NewOrders.Count == 0;

                if (somethingToDisplay)
                {
                    lblNewOrders.Font = new System.Drawing.Font(lblNewOrders.Font, FontStyle.Bold);
                    lblNewOrdersCount.Font = new System.Drawing.Font(lblNewOrdersCount.Font, FontStyle.Bold);
                }
                else
                {
                    lblNewOrders.Font = new System.Drawing.Font(lblNewOrders.Font, FontStyle.Regular);
                    lblNewOrdersCount.Font = new System.Drawing.Font(lblNewOrdersCount.Font, FontStyle.Regular);
                }

                // Download is offered when there are new orders or new cancel requests, and only
                // with the orders read right.
                bool somethingToTransfer = _serverData.NewOrders.Count > 0 || _serverData.NewCancelRequestOrders.Count > 0;

                // The state icon uses the same condition: exclamation when there is something to
                // transfer, accept otherwise.
                linkLblDownload.Enabled = somethingToTransfer && _ordersReadGranted;
                if (somethingToTransfer)
                    pbNewOrdersState.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.exclamation;
                else
                    pbNewOrdersState.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.accept;

                // New Font objects are created from the current font, so only the style changes
                // between bold and regular.
                if (_serverData.NewCancelRequestOrders.Count > 0)
                {
                    lblNewCancelRequestCount.Font = new System.Drawing.Font(lblNewCancelRequestCount.Font, FontStyle.Bold);
                }
                else
                {
                    lblNewCancelRequestCount.Font = new System.Drawing.Font(lblNewCancelRequestCount.Font, FontStyle.Regular);
                }

                pbNewOrdersState.Visible = true;
                // If localization returns nothing, a built-in format with one {0} placeholder for
                // the last order date is used.
                string tooltip = getText("ToolTip.LastOrderDate");
                if (string.IsNullOrEmpty(tooltip))
                    tooltip = "Poslední objednávka \n{0}";
                mkToolTip1.SetToolTip(pbNewOrdersState, string.Format(tooltip, FormatDateTime(_serverData.LastOrderCreatedOn)));
                                
                lblNewCancelRequestCount.Text = _serverData.NewCancelRequestOrders.Count.ToString();
                lblCancelRequestsCount1.Text = _serverData.NewCancelRequestOrders.Count.ToString();
                // The small "+N" label appears only with at least one cancel request; hovering it
                // opens the cancel-request panel.
                lblCancelRequestsCount1.Visible = _serverData.NewCancelRequestOrders.Count > 0;
                //sekce: přehled

                lblTodayCount.Text = _serverData.ToDayOrders.Count.ToString();
                lblTodayPrice.Text = FormatPrice(_serverData.ToDayOrders.Price);
                lblTodayPriceWithVat.Text = FormatPrice(_serverData.ToDayOrders.PriceWitVat);

                lblYesterdayCount.Text = _serverData.YesterdayOrders.Count.ToString();
                lblYesterdayPrice.Text = FormatPrice(_serverData.YesterdayOrders.Price);
                lblYesterdayPriceWithVat.Text = FormatPrice(_serverData.YesterdayOrders.PriceWitVat);

                int avgCount = 0;
                // The daily average always divides by a fixed 7 days, whatever the data covers.
                int daysCount = 7;

                double avgPrice = 0;
                double avgPriceWithVat = 0;

                if (daysCount > 0)
                {
                    // The count is rounded to a whole number. Example: 24 orders over 7 days gives
                    // 3.43, shown as 3; prices are divided by 7 without rounding here.
                    avgCount = (int)Math.Round((double)_serverData.Last7DaysOrders.Count / (double)daysCount);
                    avgPrice = _serverData.Last7DaysOrders.Price / daysCount;
                    avgPriceWithVat = _serverData.Last7DaysOrders.PriceWitVat / daysCount;
                }

                lblAvgCount.Text = avgCount.ToString();
                lblAvgPrice.Text = FormatPrice(avgPrice);
                lblAvgPriceWithVat.Text = FormatPrice(avgPriceWithVat);

                // Each "show" link is enabled only if its period has orders and the user has the
                // read right.
                linkLblShowToday.Enabled = _serverData.ToDayOrders.Count > 0 && _ordersReadGranted;
                linkLblShowYesterday.Enabled = _serverData.YesterdayOrders.Count > 0 && _ordersReadGranted;
                linkLblShowPast.Enabled = _serverData.Last7DaysOrders.Count > 0 && _ordersReadGranted;

                //sekce: nevyřízené

                lblTodayUnexecutedCount.Text = _serverData.ToDayUnexecutedOrders.Count.ToString();
                lblTodayUnexecutedPrice.Text = FormatPrice(_serverData.ToDayUnexecutedOrders.Price);

                lblYesterdayUnexecutedCount.Text = _serverData.YesterdayUnexecutedOrders.Count.ToString();
                lblYesterdayUnexecutedPrice.Text = FormatPrice(_serverData.YesterdayUnexecutedOrders.Price);

                lblAllUnexecutedCount.Text = _serverData.Last3MonthsUnexecutedOrders.Count.ToString();
                lblAllUnexecutedPrice.Text = FormatPrice(_serverData.Last3MonthsUnexecutedOrders.Price);

                // The unexecuted links follow the same rule for today, yesterday and the
                // three-month set.
                linkLblShowTodayUnexecuted.Enabled = _serverData.ToDayUnexecutedOrders.Count > 0 && _ordersReadGranted;

                linkLblShowYesterdayUnexecuted.Enabled = _serverData.YesterdayUnexecutedOrders.Count > 0 && _ordersReadGranted;

                linkLblAllUnexecuted.Enabled = _serverData.Last3MonthsUnexecutedOrders.Count > 0 && _ordersReadGranted;
            }

        }

        /// <summary>
        /// Shows the EET block from _eetData, marshalling to the UI thread through Invoke when
        /// called from another thread.
        /// </summary>
        private void showEETData()
        {
            // After Invoke the call re-enters on the UI thread, where the else branches run.
            if (InvokeRequired)
                this.Invoke(new Action(showEETData));
            else if (_eetData != null)
            {
                // The setup link starts hidden and is shown only for setup-related states or an
                // expiring certificate, and then only with the setting-change right.
                linkLblSetupEET.Visible = false;

                // These four states all point the user to EET settings.
                if (_eetData.Status == dashboardservices.EnumEETStatus.CERTIFICATE_WARNING
                    || _eetData.Status == dashboardservices.EnumEETStatus.INSTALLERROR
                    || _eetData.Status == dashboardservices.EnumEETStatus.CONFIGERROR
                    || _eetData.Status == dashboardservices.EnumEETStatus.DEACTIVATED)
                    linkLblSetupEET.Visible = _settingChangeGranted;

                pbEETStatus.Image = getEETStatusImage();
                lblEETStatus.Text = getText("EETStatus." + _eetData.Status.ToString());
                // Only hours, minutes and seconds of the oldest queued item are copied, so whole
                // days are dropped from the displayed age.
                TimeSpan duration = new TimeSpan(0);
                if (_eetData.CurrentQueueMaxItemAge != null)
                    duration = new TimeSpan(_eetData.CurrentQueueMaxItemAge.Hours, _eetData.CurrentQueueMaxItemAge.Minutes, _eetData.CurrentQueueMaxItemAge.Seconds);

                // Example: 3 queued items, oldest 1 h 5 min old, gives "3 (1:05)"; an empty queue
                // shows "(0)".
                if (_eetData.CurrentQueueLen > 0)
                    lblEETQueueLen.Text = String.Format(@"{0} ({1:h\:mm})",_eetData.CurrentQueueLen, duration);
                else
                    lblEETQueueLen.Text = "(0)";

                lblEETStatusMessage.Text = getEETStatusMessage();

                // A certificate expiring within 7 days adds the appendix and the setup link,
                // except when the status already reports a certificate warning.
                if (_eetData.Status != dashboardservices.EnumEETStatus.CERTIFICATE_WARNING)
                {
                    // DateTime.MinValue means no expiry date was sent, so the check is skipped.
                    if (_eetData.CertificateValidTo > System.DateTime.MinValue && _eetData.CertificateValidTo < System.DateTime.Now.AddDays(7))
                    {
                        lblEETStatusMessage.Text = lblEETStatusMessage.Text + " " + getText("EETStatusMessage.CertValidAppendix");
                        linkLblSetupEET.Visible = _settingChangeGranted ;
                    }
                }
            }
            else
            {
                // Without EET data the setup link is offered to users who may change settings.
                linkLblSetupEET.Visible = _settingChangeGranted;
            }
        }

        /// <summary>
        /// rozhodne o obrázku indikující stav EET
        /// </summary>
        /// <returns></returns>
        private Image getEETStatusImage()
        {
            // Picks the status icon. For READY, PERFECT and NORMAL, a certificate expiring within
            // 7 days overrides the normal icon with the warning icon.
            if (_eetData == null)
                return Properties.Resources.status_unknown;
            else
            {
                // Only these three otherwise-good states are downgraded for an expiring
                // certificate; the other states keep their own icons.
                if (_eetData.Status == dashboardservices.EnumEETStatus.READY
                    || _eetData.Status == dashboardservices.EnumEETStatus.PERFECT
                    || _eetData.Status == dashboardservices.EnumEETStatus.NORMAL)
                {
                    if (_eetData.CertificateValidTo > System.DateTime.MinValue && _eetData.CertificateValidTo < System.DateTime.Now.AddDays(7))
                    {
                        return global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.Warning;
                    }
                }

                // States not listed here, such as CERTIFICATE_WARNING, INSTALLERROR and
                // DEACTIVATED, fall through to the unknown-status icon.
                switch (_eetData.Status)
                {
                    case dashboardservices.EnumEETStatus.UNKNOWN:
                        return global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.status_unknown;
                    case dashboardservices.EnumEETStatus.READY:
                        return global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.status_ready;
                    case dashboardservices.EnumEETStatus.PERFECT:
                        return global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.ok_green_16x16;
                    case dashboardservices.EnumEETStatus.NORMAL:
                        return global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.ok_green_16x16;
                    case dashboardservices.EnumEETStatus.MINOR_DELAYS:
                        return global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.status_yellow;
                    case dashboardservices.EnumEETStatus.MAJOR_DELAYS:
                        return global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.ok_orange_16x16;
                    case dashboardservices.EnumEETStatus.PROBLEMS:
                        return global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.Warning;
                    case dashboardservices.EnumEETStatus.SHUTDOWN:
                        return global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.exclamation;
                    case dashboardservices.EnumEETStatus.CONFIGERROR:
                        return global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.exclamation;
                    case dashboardservices.EnumEETStatus.WASERRORSIN24HOURS:
                        return global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.status_yellow;
                }

                // The fallback for any status the switch does not handle.
                return global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.status_unknown;
            }
        }

        /// <summary>
        /// ustanoví popiskový text ke stavu ve větší detailní podobě
        /// </summary>
        /// <returns></returns>
        private string getEETStatusMessage()
        {
            // Builds the detail text from a localization key derived from the status, with format
            // arguments taken from _eetData.
            double successRate = 0;
            // The success rate is the percent of today's items sent immediately, rounded; example:
            // 45 of 50 gives 90. With zero items today it stays 0, avoiding a division by zero.
            if (_eetData.ItemsCountToday != 0)
                successRate = Math.Round((double)_eetData.ImmediateItemsCountToday / (double)_eetData.ItemsCountToday * 100.0);

            // A missing maximum queue age leaves both hours and minutes at 0.
            dashboardservices.Duration maxAge = _eetData.CurrentQueueMaxItemAge;
            double duration = 0;
            double durationMinutes = 0;
            if (maxAge != null)
            {
                duration = maxAge.TotalHours;
                durationMinutes = maxAge.TotalMinutes;
            }

            // The status name is the base of the key, and suffixes pick more specific texts.
            string stateString = _eetData.Status.ToString();
            // MAJOR_DELAYS with items in the last hour but none sent immediately becomes
            // "MAJOR_DELAYS.0"; if none of them succeeded either, it becomes "MAJOR_DELAYS.0.0".
            if (_eetData.Status == dashboardservices.EnumEETStatus.MAJOR_DELAYS)
            {
                if (_eetData.ItemsCountInLastHour > 0 && _eetData.ImmediateItemsCountInLastHour == 0)
                {
                    stateString = stateString + ".0";
                    if (_eetData.ItemsCountInLastHour > 0 && _eetData.SuccessItemsCountInLastHour == 0)
                        stateString = stateString + ".0";
                }
            }
            // PROBLEMS with errors today uses the key "PROBLEMS.ERRORS".
            if (_eetData.Status == dashboardservices.EnumEETStatus.PROBLEMS)
            {
                if (_eetData.ErrorsCountToday > 0)
                    stateString = stateString + ".ERRORS";
            }
            // SHUTDOWN formats queue length, then the rounded maximum and minimum item ages in
            // hours, as {0}, {1} and {2}.
            if (_eetData.Status == dashboardservices.EnumEETStatus.SHUTDOWN)
            {
                string text = getText("EETStatusMessage." + stateString);
                // This branch reads both age objects directly, without the null check used for
                // maxAge above.
                text = String.Format(text, _eetData.CurrentQueueLen, Math.Round(_eetData.CurrentQueueMaxItemAge.TotalHours), Math.Round(_eetData.CurrentQueueMinItemAge.TotalHours));
                return text;
            }
            else if (_eetData.Status == dashboardservices.EnumEETStatus.WASERRORSIN24HOURS)
            {
                // The error count is passed to getCountText along with the key, so the text can
                // depend on that count.
                string text = getCountText("EETStatusMessage." + stateString, _eetData.ErrorsCount24Hours);
                // Arguments: {0} items in 24 hours, {1} errors, {2} time since the last error as a
                // TimeSpan, {3} the last failed record's error text or an empty string.
                System.TimeSpan duration2 = System.DateTime.Now - _eetData.LastErrorDate;
                string lastError = string.Empty;
                if (_eetData.LastFailedEETRecord != null)
                    lastError = _eetData.LastFailedEETRecord.Errors;

                text = String.Format(text, _eetData.ItemsCount24Hours, _eetData.ErrorsCount24Hours, duration2, lastError);
                return text;
            }
            else
            {
                // With an empty queue, an ".EMPTY" variant of the key is tried first, using the
                // oldest queued age from today instead of the current one.
                if (_eetData.CurrentQueueLen == 0)
                {
                    dashboardservices.Duration todayMaxAge = _eetData.TodayQueuedMaxItemAge;
                    double todayDuration = 0;
                    double todayDurationMinutes = 0;
                    // A today age of 10 days or more is treated like a missing one and shown as 0.
                    if (todayMaxAge != null && todayMaxAge.Days < 10)
                    {
                        todayDuration = todayMaxAge.TotalHours;
                        todayDurationMinutes = todayMaxAge.TotalMinutes;
                    }
                    else
                    {
                        todayDuration = 0; todayDurationMinutes = 0;
                    }

                    // Adding 0.5 before Math.Round pushes fractions up. Example: 1.2 hours becomes
                    // Round(1.7) = 2, and 0 stays 0 because Round(0.5) is 0 under banker's
                    // rounding.
                    string text = String.Format(getCountText("EETStatusMessage." + stateString + ".EMPTY", _eetData.ItemsCountToday), _eetData.ItemsCountToday, successRate, _eetData.CurrentQueueLen, Math.Round(todayDuration + 0.5), Math.Round(todayDurationMinutes + 0.5));
                    // An empty ".EMPTY" text falls through to the general text below.
                    if (!string.IsNullOrEmpty(text))
                        return text;

                }

                // Arguments are {0} items today, {1} success rate, {2} queue length, {3} hours,
                // {4} minutes.
                string text2 = String.Format(getCountText("EETStatusMessage." + stateString, _eetData.ItemsCountToday), _eetData.ItemsCountToday, successRate, _eetData.CurrentQueueLen, Math.Round(duration + 0.5), Math.Round(durationMinutes + 0.5));

                //zvýrazni chybové stavy
                if (_eetData.Status == dashboardservices.EnumEETStatus.CONFIGERROR)
                {
                    // For CONFIGERROR, a non-empty server message replaces the localized text.
                    if (!string.IsNullOrEmpty(_eetData.Message))
                        text2 = _eetData.Message;
                }
                else if (_eetData.Status == dashboardservices.EnumEETStatus.READY)
                {
                    //informuj o posledním rozmluveném hlášení
                    if (_eetData.LastEETRecord != null)
                    {
                        // For READY, the text describes the last record instead. Records not
                        // postponed use the SUCCESS key or a key named after their state, and
                        // postponed ones add the transfer date as {1}.
                        if (!_eetData.LastEETRecord.IsPostponed)
                        {
                            if (_eetData.LastEETRecord.State == dashboardservices.EetTransferRecordState.SUCCESS)
                            {
                                text2 = string.Format(getText("EETStatusMessage.LastEETRecord.SUCCESS"), _eetData.LastEETRecord.SendOn);
                            }
                            else
                            {
                                // When the send time is DateTime.MinValue the record was never
                                // sent, so the last attempt time is shown instead.
                                System.DateTime eventTime = _eetData.LastEETRecord.SendOn;
                                if (eventTime == System.DateTime.MinValue)
                                    eventTime = _eetData.LastEETRecord.LastAttemptDate;

                                text2 = string.Format(getText("EETStatusMessage.LastEETRecord." + _eetData.LastEETRecord.State.ToString()), eventTime);
                            }
                        }
                        else
                        {
                            System.DateTime eventTime = _eetData.LastEETRecord.SendOn;
                            if (eventTime == System.DateTime.MinValue)
                                eventTime = _eetData.LastEETRecord.LastAttemptDate;
                            System.DateTime transferDate = _eetData.LastEETRecord.TransferDate;

                            // The key prefix for postponed records differs, so the two cases can
                            // have different texts.
                            text2 = string.Format(getText("EETStatusMessage.LastPostponedEETRecord." + _eetData.LastEETRecord.State.ToString()), eventTime, transferDate);
                        }

                    }
                }
                return text2;
            }
            
        }
        /// <summary>
        /// zformátuji částku v aktuální měně
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string FormatPrice(double value)
        {
            // For CZK, the current culture's currency format with no decimals is used; other
            // currencies use their own FormatPrice.
            if(InstanceInfo.Infrastructure.BusinessCore.PriceModule.DefaultCurrency.Code == "CZK")
                return value.ToString("C0");
            else
                return InstanceInfo.Infrastructure.BusinessCore.PriceModule.DefaultCurrency.FormatPrice(value);
        }

#endregion

        #region events od search labels

        /// <summary>
        /// stiskli jsme klávesu na textboxu - pokud je to Enter, spust hledání
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void eSearchNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is Enter and starts the search with trimmed text; character 27 is
            // Escape and clears the box. Handled stops further key processing.
            if (e.KeyChar == (char)13)
            {
                DoSearchOrderNumber(eSearchNum.Text.Trim());
                e.Handled = true;
            }

            // The box is cleared to empty, not to the placeholder; Leave restores the placeholder
            // later.
            if (e.KeyChar == (char)27)
            {
                eSearchNum.Text = string.Empty;
                e.Handled = true;
            }
        }

        /// <summary>
        /// provede akci pokládající za starostí hledání objednávky podle čísla
        /// </summary>
        /// <param name="orderNumber"></param>
        private void DoSearchOrderNumber(string orderNumber)
        {
            if (!_ordersReadGranted)
                return;

            // Empty text or the placeholder text starts no search. Otherwise the orders tree item
            // is opened with date and fast temporary filters plus the order number.
            if (orderNumber != string.Empty &&  orderNumber != EmptySearchOrderNumberText)
                InstanceInfo.Invoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.OrdersModuleGuid, InstanceInfo.OrdersTreeItemID, "starttempfilters:date,fast;searchordernumber:" + orderNumber);
        }

        /// <summary>
        /// zaržadí vyhledání objednávek
        /// </summary>
        /// <param name="searchFor"></param>
        private void DoSearchByCustomer(string searchFor)
        {
            if (!_ordersReadGranted)
                return;

            // The same guard and filter string apply as for order numbers, but with the customer
            // search key.
            if (searchFor != string.Empty && searchFor != EmptySearchByCustomerText)
                InstanceInfo.Invoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.OrdersModuleGuid, InstanceInfo.OrdersTreeItemID, "starttempfilters:date,fast;searchorderbycustomer:" + searchFor);
        }

        private void eSearchByCustomer_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                DoSearchByCustomer(eSearchByCustomer.Text.Trim());
                e.Handled = true;
            }

            if (e.KeyChar == (char)27)
            {
                eSearchByCustomer.Text = string.Empty;
                e.Handled = true;
            }
        }

        private void eSearchNum_Enter(object sender, EventArgs e)
        {
            _SearchBy = eSearchNum;
            // On focus the placeholder is cleared and the color set to normal text; a real query
            // is selected instead, so typing replaces it. _SearchBy remembers which box was used
            // last.
            if (eSearchNum.Text == EmptySearchOrderNumberText)
            {
                eSearchNum.Text = string.Empty;
                eSearchNum.ForeColor = SystemColors.WindowText;
            }
            else
            {
                eSearchNum.SelectAll();
            }
        }

        private void eSearchByCustomer_Enter(object sender, EventArgs e)
        {
            _SearchBy = eSearchByCustomer;
            if (eSearchByCustomer.Text == EmptySearchByCustomerText)
            {
                eSearchByCustomer.Text = string.Empty;
                eSearchByCustomer.ForeColor = SystemColors.WindowText;
            }
            else
            {
                eSearchByCustomer.SelectAll();
            }
        }

        private void eSearchNum_Leave(object sender, EventArgs e)
        {
            // On leaving, an empty box gets the placeholder back in gray text; a typed query is
            // left as it is.
            if (eSearchNum.Text == string.Empty || eSearchNum.Text == EmptySearchOrderNumberText)
            {
                eSearchNum.ForeColor = SystemColors.GrayText;
                eSearchNum.Text = EmptySearchOrderNumberText;
            }
        }

        private void eSearchByCustomer_Leave(object sender, EventArgs e)
        {
            if (eSearchByCustomer.Text == string.Empty || eSearchByCustomer.Text == EmptySearchByCustomerText)
            {
                eSearchByCustomer.ForeColor = SystemColors.GrayText;
                eSearchByCustomer.Text = EmptySearchByCustomerText;
            }
        }
        /// <summary>
        /// spustí otevření modulu objednávky s daným filtrem
        /// </summary>
        /// <param name="startFilters"></param>
        /// <param name="actions"></param>
        private void ShowFilteredOrders(string startFilters, string actions)
        {
            // Builds "starttempfilters:<filters>;<actions>". Example:
            // "starttempfilters:date;settempdatefilter:today".
            if (!_ordersReadGranted)
                return;

            // This call goes through InterModuleMethodInvoker, while the search methods use
            // InstanceInfo.Invoker.
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.OrdersModuleGuid, InstanceInfo.OrdersTreeItemID, "starttempfilters:" + startFilters + ";" +actions);
        }

        private void linkLblDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_ordersReadGranted)
                return;

            // The callback is handed to the Orders module's "SynchronizeAndShow" method, which is
            // given it to call when the exchange ends.
            EventHandler<Quaretix.InShop.Designer.Modules.TransferEventArgs> method = new EventHandler<Quaretix.InShop.Designer.Modules.TransferEventArgs>(linkLabel1_ExchangeFinished);
            // The boolean arguments are passed through to the Orders module as they stand.
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Orders", true, "SynchronizeAndShow", method, true, false);
        }

        /// <summary>
        /// After the exchange, the orders module opens with a temporary date filter for the last 7
        /// days.
        /// </summary>
        void linkLabel1_ExchangeFinished(object sender, Quaretix.InShop.Designer.Modules.TransferEventArgs args)
        {
            //uděláme výstup
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("ContentPanel", "ShowFirstTreeItem", InstanceInfo.OrdersModuleGuid, "starttempfilters:date;settempdatefilter:last7days");
        }

        private void linkLblShowToday_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_ordersReadGranted)
                return;

            // The date links pass only the date filter, while the unexecuted links also add an
            // order-state filter for all unfinished orders.
            ShowFilteredOrders("date", "settempdatefilter:today");
        }

        private void linkLblShowYesterday_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_ordersReadGranted)
                return;

            ShowFilteredOrders("date", "settempdatefilter:yesterday");
        }

        private void linkLblShowPast_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_ordersReadGranted)
                return;

            ShowFilteredOrders("date", "settempdatefilter:last7days");
        }

        private void linkLblShowTodayUnexecuted_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_ordersReadGranted)
                return;

            // Two filter groups are started, date and order states, and each gets its own setting
            // in the action string.
            ShowFilteredOrders("date,orderstates", "settempdatefilter:today;settempstatefilter:allunfinished");
        }

        private void linkLblShowYesterdayUnexecuted_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_ordersReadGranted)
                return;

            ShowFilteredOrders("date,orderstates", "settempdatefilter:yesterday;settempstatefilter:allunfinished");
        }

        private void linkLblAllUnexecuted_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_ordersReadGranted)
                return;

            // The "all" link covers the last 3 months, matching Last3MonthsUnexecutedOrders.
            ShowFilteredOrders("date,orderstates", "settempdatefilter:last3months;settempstatefilter:allunfinished");
        }

        private void label8_MouseHover(object sender, EventArgs e)
        {
            showCancelRequests();
        }

        /// <summary>
        /// Shows the panel and restarts the hide timer, so the first tick comes a full 2000 ms
        /// later.
        /// </summary>
        private void showCancelRequests()
        {
            pnlCancelRequests.Show();
            // Turning Enabled off and back on restarts the timer's interval count.
            hoverTimer.Enabled = false;
            hoverTimer.Enabled = true;
        }

        private void hideCancelRequests()
        {
            // The timer stops before the panel hides, so no further tick checks the cursor.
            hoverTimer.Enabled = false;
            pnlCancelRequests.Hide();
        }

        /// <summary>
        /// Leaving the label does not hide the panel at once; the restarted timer hides it 2 s
        /// later if the cursor is not over the panel.
        /// </summary>
        private void label8_MouseLeave(object sender, EventArgs e)
        {
            hoverTimer.Enabled = false;
            hoverTimer.Enabled = true;
        }
        private void label8_MouseEnter(object sender, EventArgs e)
        {
            showCancelRequests();
        }

        /// <summary>
        /// Needs both the setting-change and orders-change rights. With no task it adds one; with
        /// only a non-ES task while an ES task is prepared it adds the ES task; otherwise it opens
        /// the existing task in the scheduler.
        /// </summary>
        private void btnScheduleOrders_Click(object sender, EventArgs e)
        {
            // The same rights are required as for the button's visibility in showLocalData.
            if (!_settingChangeGranted || !_ordersChangeGranted)
                return;

            // The default is the plain "RefreshOrders" task, with int.MinValue numbers and null
            // strings, as in the getNextOrdersTask filter.
            if (_ordersScheduledTask == null)
            {
                //vytvoř předvyplněnou plánovanou úlohu
                TaskBase taskBase = new TaskBase(InstanceInfo.Infrastructure.BusinessCore);
                TaskTiming timing = new TaskTiming(InstanceInfo.Infrastructure.BusinessCore);


                taskBase.TaskIdent = "RefreshOrders";
                taskBase.Num1 = int.MinValue;
                taskBase.Num2 = int.MinValue;
                taskBase.Num3 = int.MinValue;
                taskBase.Str1 = null;
                taskBase.Str2 = null;
                taskBase.Str3 = null;

                //výchozí hodnoty
                if (!string.IsNullOrEmpty(_preparedESTaskIdent))
                {
                    // A prepared ES replaces the task with its exchange task, which sets ES name,
                    // "ORDERS", Num2 2 and Num3 2.
                    taskBase.TaskIdent = _preparedESTaskIdent;
                    taskBase.Str1 =getESName(_preparedESTaskIdent);
                    taskBase.Str2 = "ORDERS";
                    taskBase.Num2 = 2;
                    taskBase.Num3 = 2;
                }

                // Default timing repeats every 15 minutes starting now, with the restriction
                // window set from 22:00 to 06:00 on today's date.
                timing.BaseDateTime = DateTime.Now;
                timing.Enabled = true;
                timing.PeriodUnit = PeriodUnitEnum.Minute;
                // The period is counted in PeriodUnitEnum.Minute, so 15 means every 15 minutes.
                timing.Period = 15;
                timing.TimingType = TimingTypeEnum.Repeat;
                // Both times use today's date, so the From value lies later in the day than the To
                // value.
                timing.RestrictedFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 22,0,0);
                timing.RestrictedTo = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 6,0,0);

                // The new task is not stored here; _ordersScheduledTask changes only on the next
                // GetLocalData pass.
                InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", "AddTask", taskBase, timing);
                
            }
            else if (!string.IsNullOrEmpty(_preparedESTaskIdent) && _ordersScheduledTask.TaskIdent != _preparedESTaskIdent)
            {
                // An existing task different from the prepared ES task gets an ES exchange task
                // added beside it; the existing task is left in place.
                TaskBase taskBase = new TaskBase(InstanceInfo.Infrastructure.BusinessCore);

                taskBase.TaskIdent = _preparedESTaskIdent;
                taskBase.Str1 = getESName(_preparedESTaskIdent);
                taskBase.Str2 = "ORDERS";
                taskBase.Num2 = 2;
                taskBase.Num3 = 2;
                
                TaskTiming timing = new TaskTiming(InstanceInfo.Infrastructure.BusinessCore);
                timing.BaseDateTime = DateTime.Now;
                timing.Enabled = true;
                timing.PeriodUnit = PeriodUnitEnum.Minute;
                timing.Period = 15;
                timing.TimingType = TimingTypeEnum.Repeat;
                timing.RestrictedFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 22, 0, 0);
                timing.RestrictedTo = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 6, 0, 0);

                InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", "AddTask", taskBase, timing);
            }
            else
            {
                // The scheduler tree item is opened with a "SelectItem:<id>" argument, so the
                // found task is selected.
                InstanceInfo.Invoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", 
                    InstanceInfo.SchedulerModuleGuid, InstanceInfo.SchedulerTreeItemID, "SelectItem:" + _ordersScheduledTask.IDScheduledTask.ToString());
            }
        }

        /// <summary>
        /// Removes a trailing "exchange" of any letter case, 8 characters long. Example:
        /// "AbcExchange" gives "Abc"; other or empty identifiers give an empty string.
        /// </summary>
        private string getESName(string taskIdent)
        {
            if (!String.IsNullOrEmpty(taskIdent))
            {
                // The check lowercases the identifier, but Substring cuts the original text, so
                // the ES name keeps its casing.
                if(taskIdent.ToLower().EndsWith("exchange"))
                    return taskIdent.Substring(0, taskIdent.Length - 8);
            }
            return string.Empty;
        }

        /// <summary>
        /// Runs on a pool thread; only field assignments happen in GetLocalData.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            GetLocalData();
        }

        /// <summary>
        /// Raised on the thread that started the worker, so showLocalData can update controls here.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            showLocalData();

            // The local flag is set after the display, and DataPartLoaded then clears Loading if
            // both server parts are done.
            _localDataLoaded = true;
            DataPartLoaded();
        }
        /// <summary>
        /// otevře portál do obchodu
        /// </summary>
        internal void TitleRightIconClicked()
        {
            // Takes the shop's web server address, adds the http scheme if it does not start with
            // "http", appends a fixed path and opens it with the default handler.
            string url = InstanceInfo.Infrastructure.ShopInfo.WWWServer;
            // The check is a plain prefix test, so an address already starting with "https" is
            // left unchanged.
            if (!url.StartsWith("http"))
            {
                //neobsahuje
                url = "http://" + url;
            }
            url = url + "/webmanager";
            System.Diagnostics.Process.Start(url);

        }

        /// <summary>
        /// The right title icon is enabled only when no connection parameters are missing.
        /// </summary>
        internal bool getTitleRightIconEnabled()
        {
            return !getConnectionParamsMissing();
        }


        #endregion

        /// <summary>
        /// Searches using the box last focused. If neither box was focused yet, a non-empty
        /// eSearchNum takes precedence over the customer box.
        /// </summary>
        private void pbSearch_Click(object sender, EventArgs e)
        {
            // Here the text is not trimmed, unlike the Enter key path; DoSearch still ignores the
            // placeholder.
            if (_SearchBy != null)
            {
                if (!string.IsNullOrEmpty(_SearchBy.Text))
                {
                    if (_SearchBy == eSearchNum)
                        DoSearchOrderNumber(_SearchBy.Text);
                    else
                        DoSearchByCustomer(_SearchBy.Text);
                }
            }
            else
            {
                // Both boxes start with placeholder text, so the order-number branch is taken
                // first, and DoSearchOrderNumber then ignores that placeholder.
                if (!string.IsNullOrEmpty(eSearchNum.Text))
                    DoSearchOrderNumber(eSearchNum.Text);
                else if (!string.IsNullOrEmpty(eSearchByCustomer.Text))
                    DoSearchByCustomer(eSearchByCustomer.Text);

            }

        }

        /// <summary>
        /// A single click opens the transfers menu just below the icon; a double click opens all
        /// transfers directly.
        /// </summary>
        private void pbEETShowList_Click(object sender, EventArgs e)
        {
            // The point (0, Height) is relative to the icon, so the menu's top-left corner sits at
            // the icon's bottom-left corner.
            ctxMenuEETShowTransfers.Show(pbEETShowList, new Point(0, pbEETShowList.Height));
        }

        private void ctxMenuEETShowTransfers_Opening(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// přejde do modulu přehledu hlášení pro EET
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbEETShowList_DoubleClick(object sender, EventArgs e)
        {
            // Unlike the single click, the double click checks the orders read right before
            // opening the EET module.
            if (!_ordersReadGranted)
                return;

            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("EETSettingsModule", "ShowAllTransfers");
        }

        private void linkLblSetupEET_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the EET settings tree item; this link does not check rights itself, since
            // showEETData shows it only with the setting-change right.
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.EETSettingsModuleGuid, 7700001);
        }

        /// <summary>
        /// Keeps the status message from running under the setup link. Example: link Left 354 and
        /// message Left 8 give width 344; with the link hidden and panel width 434 the width is
        /// 424.
        /// </summary>
        private void linkLblSetupEET_VisibleChanged(object sender, EventArgs e)
        {
            // The 2 px gap keeps the message's right edge just clear of the link or the panel
            // border.
            if (linkLblSetupEET.Visible)
                lblEETStatusMessage.Width = linkLblSetupEET.Left - lblEETStatusMessage.Left - 2;
            else
                lblEETStatusMessage.Width = pnlEET.Width - lblEETStatusMessage.Left - 2;

        }

        /// <summary>
        /// Opens the same EET settings tree item as the setup link, also without a rights check.
        /// </summary>
        private void tsEETShowSetting_Click(object sender, EventArgs e)
        {
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.EETSettingsModuleGuid, 7700001);
        }

    }
}
