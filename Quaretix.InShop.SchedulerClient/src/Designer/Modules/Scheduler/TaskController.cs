/*
 * Connects the designer UI to the Windows service named InShopScheduler over .NET Remoting, tracks
 * its status and passes its task events on to local subscribers. The constructor loads the
 * remoting configuration, and Init makes a first connection attempt and starts a WinForms timer
 * that reconnects or re-checks the connection on each tick. Remote events reach this process
 * through MarshalByRefObject EventWrapper instances, and their handlers filter by warehouse before
 * raising the public events. StartService and StopService run an external monitor process and
 * shorten the polling interval. Init has to run before StartService, StopService or CancelTask,
 * because those use the timer, proxy and infrastructure it sets up.
 */
using System;
using System.IO;
using System.ServiceProcess;
using System.Runtime.Remoting;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Misc.Configuration;
using System.Runtime.Remoting.Channels;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    /// <summary>
    /// Derives from MarshalByRefObject so the remote service holds a proxy to it and its RaiseEvent
    /// calls run in this process, where they are passed on to whoever subscribed to OnEvent.
    /// </summary>
    public class EventWrapper : MarshalByRefObject
    {
        public event EventHandler OnEvent;

        /// <summary>
        /// Passes the original source and args through unchanged; with no subscribers the call does
        /// nothing.
        /// </summary>
        public void RaiseEvent(object source, EventArgs args)
        {
            if (OnEvent != null)
                OnEvent(source, args);
        }

        public override object InitializeLifetimeService()
        {
            // returning null will make the object last the whole app domain lifetime
            return null;
        }
    }

    public class TaskServiceController : ITaskServiceController
    {
        /// <summary>
        /// Remoting proxy to the scheduler service; null means not connected, and every failure
        /// path sets it back to null.
        /// </summary>
        private ISchedulerServiceServer _service;
        /// <summary>
        /// One wrapper per remote event; attachServiceEvents replaces both with new instances each
        /// time it runs.
        /// </summary>
        private EventWrapper _serviceEventWrapper, _taskProgressEventWrapper;
        /// <summary>
        /// A WinForms timer, so ticks and the status events raised from them run on the UI thread's
        /// message loop.
        /// </summary>
        System.Windows.Forms.Timer serviceTimer;
        DesignerInfrastructure _Infrastructure;
        /// <summary>
        /// Set when a start through sService returns an exit code outside -1 to -4, and cleared by
        /// StopService; while it is set and there is no connection, polling stays at 1 second.
        /// </summary>
        bool _wasStart = false;
        /// <summary>
        /// Cleared when the timer drops the connection, so the next successful connection attaches
        /// the events again.
        /// </summary>
        private bool eventsAttached = false;
        /// <summary>
        /// Holds the most recent caught exception for LastError; nothing resets it, so it can
        /// describe an earlier failure.
        /// </summary>
        private Exception _lastError = null;

        /// <summary>
        /// Loads the remoting configuration from SchedulerClient.config beside the executable; a
        /// failure is stored in LastError instead of being thrown, so construction itself does not
        /// fail.
        /// </summary>
        public TaskServiceController()
        {
            string dir = Path.Combine(
                Path.GetDirectoryName(
                System.Windows.Forms.Application.ExecutablePath),
                "SchedulerClient.config");

            try
            {
                RemotingConfiguration.Configure(dir, false);
            }
            catch (Exception ex)
            {
                _lastError = ex;
            }

        }

        /// <summary>
        /// Detaches the remote events and unregisters the first registered channel in the app
        /// domain, whichever channel that is; any exception is swallowed because it runs on the
        /// finalizer thread.
        /// </summary>
        ~TaskServiceController() 
        {
            try
            {
                detachServiceEvents();

                if (ChannelServices.RegisteredChannels != null && ChannelServices.RegisteredChannels.Length > 0 && ChannelServices.RegisteredChannels[0] != null)
                    ChannelServices.UnregisterChannel(ChannelServices.RegisteredChannels[0]);
            }
            catch
            {
            }
        }

        public Exception LastError
        {
            get
            {
                return _lastError;
            }
        }

        private event EventHandler<ServiceStatusEventArgs> _ServiceStatusUpdated;
        /// <summary>
        /// Adding a handler tries to attach the remote events right away if a connection already
        /// exists; removing one leaves the remote subscription in place.
        /// </summary>
        public event EventHandler<ServiceStatusEventArgs> ServiceStatusUpdated
        {
            add
            {
                _ServiceStatusUpdated += value;
                ensureEventsAttached();
            }
            remove
            {
                _ServiceStatusUpdated -= value;
            }
        }

        private event EventHandler<TaskChangedEventArgs> _TaskStatusChanged;
        public event EventHandler<TaskChangedEventArgs> TaskStatusChanged
        {
            add
            {
                _TaskStatusChanged += value;
                ensureEventsAttached();
            }
            remove
            {
                _TaskStatusChanged -= value;
            }
        }

        private event EventHandler<TaskProgressChangedEventArgs> _TaskProgressChanged;
        public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged
        {
            add
            {
                _TaskProgressChanged += value;
                ensureEventsAttached();
            }
            remove
            {
                _TaskProgressChanged -= value;
            }
        }

        /// <summary>
        /// Stores the infrastructure, tries one connection, then starts the timer at 10 seconds if
        /// connected and at 1 second if not.
        /// </summary>
        public void Init(DesignerInfrastructure infrastructure)
        {
            _Infrastructure = infrastructure;

            if(!initServiceRemoting()) //Pokud se nepodaří napojit spouští se timer, ktery se v nastaveném intervalu pokouší znovu napojit na objekty
            {
            }

            serviceTimer = new System.Windows.Forms.Timer();
            serviceTimer.Tick += new EventHandler(serviceTimer_Tick);

            if(_service != null)
                serviceTimer.Interval = 10000; //10 sec
            else serviceTimer.Interval = 1000; //1 sec

            serviceTimer.Enabled = true;
        }

        private ServiceStatusEnum _status;
        public ServiceStatusEnum ServiceStatus
        {
            get { return _status; }
        }


        /// <summary>
        /// Once eventsAttached is true, later calls do not attach again here; it is reset to false
        /// when the timer drops the connection.
        /// </summary>
        void ensureEventsAttached()
        {
            if (!eventsAttached)
                attachServiceEvents();
        }

        /// <summary>
        /// Stops the timer while the checks run and starts it again at the end, so each interval is
        /// counted from the end of the previous tick.
        /// </summary>
        private void serviceTimer_Tick(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.Timer).Enabled = false;

            if (_service == null)
            {
                if(!initServiceRemoting())
                {
                }
            }
            else
            {
                // A failed re-check releases the event wiring and the proxy, and clears
                // eventsAttached so the next connection attaches again.
                if(!checkServiceRemoting())
                {
                    if (_service != null)
                    {
                        detachServiceEvents();
                    }

                    _service = null;
                    eventsAttached = false;
                }
            }

            // One second only while a start was requested and there is still no connection;
            // otherwise 10 seconds. For example, if the service was stopped outside this class,
            // _wasStart is false and reconnect attempts slow to every 10 seconds after the first
            // tick.
            if (_wasStart && _service == null)
                serviceTimer.Interval = 1000; //1 sec
            else (sender as System.Windows.Forms.Timer).Interval = 10000; //10 sec

            (sender as System.Windows.Forms.Timer).Enabled = true;
        }

        /// <summary>
        /// Unhooks both links: local handlers from the wrappers, and the wrappers from the remote
        /// events. Delegate removal matches by target and method, so new delegate instances still
        /// remove the old ones. On success the proxy is dropped; on an exception it is kept and the
        /// error is recorded.
        /// </summary>
        private void detachServiceEvents()
        {
            if (_service != null)
            {
                try
                {
                    _serviceEventWrapper.OnEvent -= new EventHandler(_service_TaskStatusChanged);
                    _taskProgressEventWrapper.OnEvent -= new EventHandler(_service_TaskProgressChanged);

                    _service.TaskStatusChanged -= new EventHandler<TaskChangedEventArgs>(_serviceEventWrapper.RaiseEvent);
                    _service.TaskProgressChanged -= new EventHandler<TaskProgressChangedEventArgs>(_taskProgressEventWrapper.RaiseEvent);

                    _service = null;
                }
                catch(Exception ex)
                {
                    _lastError = ex;
                }
            }
        }

        /// <summary>
        /// Raises ServiceStatusUpdated only when the status differs from the stored one, so
        /// repeated polls that find the same state stay silent.
        /// </summary>
        private void RaiseServiceStatusEvent(ServiceStatusEnum status)
        {
            if (status != _status)
            {
                _status = status;
                if (_ServiceStatusUpdated != null)
                {
                    _ServiceStatusUpdated(this, new ServiceStatusEventArgs(status));
                }
            }
        }

        /// <summary>
        /// Linear scan of the installed services with an exact, case-sensitive name comparison.
        /// </summary>
        private bool TestServiceExist(string serviceName)
        {
            ServiceController[] services = ServiceController.GetServices();

            foreach (ServiceController service in services)
            {
                if (service.ServiceName == serviceName)
                    return true;
            }

            return false;
        }

        private bool initServiceRemoting()
        {
            // These flags record how far the attempt got, so the catch block can report NotExists,
            // NotRunning or Unexpected according to the step that threw.
            bool serviceInstalled = false;
            bool serviceRunning = false;

            try
            {
                if (!TestServiceExist("InShopScheduler"))
                {
                    RaiseServiceStatusEvent(ServiceStatusEnum.NotExists);
                    return false;
                }

                ServiceController sc = new ServiceController("InShopScheduler");

                if (sc == null)
                {
                    RaiseServiceStatusEvent(ServiceStatusEnum.NotExists);
                    return false;
                }

                serviceInstalled = true;
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    serviceRunning = true;
                    //try connect
                    _service = null;
                    // Activator.GetObject only builds a proxy and does not contact the server, so
                    // the DownloadAllPages call below is what actually tests the connection.
                    if (Activator.GetObject(typeof(ISchedulerServiceServer), "tcp://localhost:2233/InshopSchedulerService.rem") is ISchedulerServiceServer service)
                    {
                        _service = service;

                        Exception exWaitThread = null;
                        // The test call runs on its own thread so the UI thread waits at most 200
                        // ms for it.
                        System.Threading.Thread Thread = new System.Threading.Thread(() =>
                        {
                            try
                            {
                                _service.DownloadAllPages();
                            }
                            catch(Exception ex)
                            {
                                exWaitThread = ex;
                            }
                        });

                        Thread.Start();

                        // If the thread finished in time, any exception it caught is rethrown here
                        // and reported as Unexpected by the catch below; if it did not finish, the
                        // thread is aborted and the attempt fails as Unexpected.
                        if (Thread.Join(200))
                        {
                            //thread skoncil sam od sebe(rychlá odpověď ze služby)
                            //příp z chybou, kterou zachytil a hodil ju sem
                            if (exWaitThread != null)
                            {
                                throw exWaitThread;
                            }
                        }
                        else
                        {
                            Thread.Abort();
                            RaiseServiceStatusEvent(ServiceStatusEnum.Unexpected);
                            _service = null;
                            return false;
                        }
                    }
                    if (_service != null)
                    {
                        RaiseServiceStatusEvent(ServiceStatusEnum.OK);
                        // The remote events are attached only when there is a local subscriber;
                        // otherwise attaching waits for the first add accessor.
                        if (_ServiceStatusUpdated != null || _TaskStatusChanged != null || _TaskProgressChanged != null)
                            ensureEventsAttached();
                    }

                    return _service != null;
                }
                else
                {
                    RaiseServiceStatusEvent(ServiceStatusEnum.NotRunning);
                    return false;
                }
            }
            catch(Exception ex)
            {
                _lastError = ex;

                if (!serviceInstalled)
                    RaiseServiceStatusEvent(ServiceStatusEnum.NotExists);
                else if (!serviceRunning)
                    RaiseServiceStatusEvent(ServiceStatusEnum.NotRunning);
                else
                {
                    RaiseServiceStatusEvent(ServiceStatusEnum.Unexpected);
                    string ErrorMessage = ex.Message + "<br>" + ex.StackTrace;

                    if (ex.InnerException != null)
                        ErrorMessage += "<br><br>" + ex.InnerException.Message + "<br>" + ex.InnerException.StackTrace;
                }
            }

            _service = null;
            return false;
        }

        /// <summary>
        /// Unhooks the local handlers from the old wrappers, creates new wrappers, then subscribes
        /// each wrapper's RaiseEvent to the remote event and the local handler to the wrapper. If
        /// this fails, the proxy is dropped, the error recorded and Unexpected raised, and
        /// eventsAttached stays false.
        /// </summary>
        private void attachServiceEvents()
        {
            if (_service != null)
            {
                try
                {
                    if (_serviceEventWrapper != null)
                        _serviceEventWrapper.OnEvent -= new EventHandler(_service_TaskStatusChanged);
                }
                catch { }

                try
                {
                    if (_taskProgressEventWrapper != null)
                        _taskProgressEventWrapper.OnEvent -= new EventHandler(_service_TaskProgressChanged);
                }
                catch { }

                try
                {
                    _serviceEventWrapper = new EventWrapper();
                    _taskProgressEventWrapper = new EventWrapper();

                    _service.TaskStatusChanged += new EventHandler<TaskChangedEventArgs>(_serviceEventWrapper.RaiseEvent);
                    _serviceEventWrapper.OnEvent += new EventHandler(_service_TaskStatusChanged);
                    

                    _service.TaskProgressChanged += new EventHandler<TaskProgressChangedEventArgs>(_taskProgressEventWrapper.RaiseEvent);
                    _taskProgressEventWrapper.OnEvent += new EventHandler(_service_TaskProgressChanged);

                    eventsAttached = true;
                }
                catch (Exception ex)
                {
                    _service = null;

                    string ErrorMessage = ex.Message + "<br>" + ex.StackTrace;

                    if (ex.InnerException != null)
                        ErrorMessage += "<br><br>" + ex.InnerException.Message + "<br>" + ex.InnerException.StackTrace;

                    _lastError = ex;

                    RaiseServiceStatusEvent(ServiceStatusEnum.Unexpected);
                    return;
                }
            }
        }

        /// <summary>
        /// Re-reads the service state and replaces _service with a new proxy without calling the
        /// server, so success here only means the service reports Running.
        /// </summary>
        private bool checkServiceRemoting()
        {
            try
            {
                ServiceController sc = new ServiceController("InShopScheduler");

                if (sc == null)
                {
                    RaiseServiceStatusEvent(ServiceStatusEnum.NotExists);
                    return false;
                }

                if (sc.Status == ServiceControllerStatus.Running)
                {
                    _service = Activator.GetObject(typeof(ISchedulerServiceServer), "tcp://localhost:2233/InshopSchedulerService.rem") as ISchedulerServiceServer;

                    if (_service != null)
                    {
                        return true;
                    }
                    else
                    {
                        RaiseServiceStatusEvent(ServiceStatusEnum.NotRunning);
                        return false;
                    }
                }
                else
                {
                    RaiseServiceStatusEvent(ServiceStatusEnum.NotRunning);
                    return false;
                }

            }
            catch (Exception)
            {
                // Any exception is reported as NotExists, for example when reading the status of a
                // service that is not installed.
                RaiseServiceStatusEvent(ServiceStatusEnum.NotExists);
                _service = null;
                return false;
            }
        }

        /// <summary>
        /// Runs InshopSchedulerMonitor.exe with the runas verb and a start or stop argument, and
        /// blocks the calling thread until that process exits.
        /// </summary>
        private void sService(bool start)
        {
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = "InshopSchedulerMonitor.exe";
            process.StartInfo.Arguments = start ? "start InShopScheduler" : "stop InShopScheduler";
            process.StartInfo.Verb = "runas";

            // The timer is enabled before the process starts, so polling continues whatever the
            // exit code turns out to be.
            serviceTimer.Enabled = true;
            process.Start();
            process.WaitForExit();

            // Exit codes -1, -3 and -4 return with no change, and -2 also reports NotExists. Any
            // other code counts as success: a start sets _wasStart, and either action sets the
            // next poll to 1 second.
            switch (process.ExitCode)
            {
                case -1:
                    return;
                case -2:
                    RaiseServiceStatusEvent(ServiceStatusEnum.NotExists);
                    return;
                case -3:
                    return;
                case -4:
                    return;
            }

            if (start)
                _wasStart = true;

            serviceTimer.Interval = 1000;//1 sec interval
        }

        public void StartService()
        {
            sService(true);
        }


        /// <summary>
        /// _wasStart is cleared whatever the monitor's exit code was.
        /// </summary>
        public void StopService()
        {
            sService(false);
            _wasStart = false;
        }

        /// <summary>
        /// Does nothing while disconnected; otherwise it passes the current warehouse along with
        /// the task id.
        /// </summary>
        public void CancelTask(int IDScheduledTask)
        {
            if (_service != null)
                _service.CancelTask(IDScheduledTask, _Infrastructure.WarehouseInfo);
        }

        /// <summary>
        /// Ignores changes for other warehouses by comparing WarehouseIndex. For a matching change
        /// it raises TaskStatusChanged, reloads the task by id through the business core and
        /// refreshes the dependent modules.
        /// </summary>
        private void _service_TaskStatusChanged(object sender, EventArgs e)
        {
            TaskChangedEventArgs args = e as TaskChangedEventArgs;

            if (args.Warehouse.WarehouseIndex == _Infrastructure.WarehouseIndex)
            {
                if (_TaskStatusChanged != null)
                {
                    _TaskStatusChanged(sender, args);
                }


                ScheduledTask scheduledTask = new ScheduledTask(_Infrastructure.BusinessCore, args.IDScheduledTask);

                RefreshModules(scheduledTask);
            }
        }

        private void RefreshModules(ScheduledTask scheduledTask)
        {
            // TaskIdent is compared in lower case, so any casing of refreshorders matches. Num1
            // must be 1 or Int32.MinValue; with Num1 = 0, for example, only the call after this
            // block runs.
            if (scheduledTask.TaskIdent.ToLower() == "refreshorders" && scheduledTask.TaskState != TaskStateEnum.EXECUTING)
            {
                if (scheduledTask.TaskBase.Num1 == 1 || scheduledTask.TaskBase.Num1 == Int32.MinValue)
                {
                    _Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9"), false, "Refresh");//refresh orders
                    _Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("7B5C485D-35E2-437b-96D9-74874800D58E"), false, "Refresh");//refresh customers
                }
            }

            // Runs for every matching status change, whatever the task is.
            _Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("1D518A66-CD77-405d-97EE-C0621487B444"), false, "Refresh");//refresh downloads
        }

        void _service_TaskProgressChanged(object sender, EventArgs e)
        {
            TaskProgressChangedEventArgs args = e as TaskProgressChangedEventArgs;

            // Unlike the status handler, this filter compares the whole WarehouseInfo with Equals
            // rather than only the index; the cast compiles because TaskProgressChangedEventArgs
            // is a TaskChangedEventArgs.
            if (_TaskProgressChanged != null && ((TaskChangedEventArgs)args).Warehouse.Equals(_Infrastructure.WarehouseInfo))
                _TaskProgressChanged(sender, args);
        }

    }

}
