/*
 * Cross-AppDomain control objects for scheduler worker threads.
 * SchedulerThreadWorkerCreator.Create runs inside a warehouse's AppDomain and loads that
 * warehouse's infrastructure. It then builds a SchedulerThreadWorker and wraps an unstarted
 * background thread in an AppDomainSchedulerThreadWorker, which the caller drives through
 * StartThread, StopThread, ThreadJoin and ThreadAbort. Stop and restart requests travel through
 * ManualResetEvents that the loading and worker code poll with zero timeouts; the restart event
 * and the thread wrapper are both handed to loadInfrastructure and to the SchedulerThreadWorker.
 * All three MarshalByRefObject classes disable remoting lease expiry, so proxies held from another
 * AppDomain stay usable for the life of the service.
 */
using System;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Designer;
using System.Threading;



namespace Quaretix.InShop.Modules.Scheduler.Service
{
    public class LogEventArgs : EventArgs
    {
        /// <summary>
        /// Text forwarded unchanged to SchedulerLog.LogMessage by the creator's OnLog handler,
        /// which adds the timestamp.
        /// </summary>
        public string Message;
    }

    public class TrayBubleEventArgs : EventArgs
    {
        public int Delay;
        public string Caption;
        public string Message;
        public System.Windows.Forms.ToolTipIcon icon;
    }


    //***************************************************
    //***************************************************

    //kvuli moznosti zmeny konfigurace za chodu service, je nutne vyuzit tuto udalost ve smyslu restartu domeny
    //je to kvuli tomu, ze pokud se pro hlavni service thead nastavi rezertart event, znamena to, ze se domena unloadne
    //CAVECAT : tato trida musi existoval kvuli tomu, aby se dosedlo na Lifetime servisu - tak jak je to nastaveno v objektu vyse
    // je nutne to navyknadit
    public class AppDomainRestartServiceEvent : MarshalByRefObject
    {
        /// <summary>
        /// Manual-reset, so once Restart sets it, IsRestartNeed keeps returning true for every
        /// poller; nothing in this class resets it, so a restart request is one-way for the life of
        /// this object.
        /// </summary>
        private ManualResetEvent _restartServiceEvent;

        public AppDomainRestartServiceEvent()
        {
            _restartServiceEvent = new ManualResetEvent(false);
        }

        /// <summary>
        /// A null lease means the remoting proxy held in the other AppDomain never expires, so the
        /// event stays reachable however long the service runs between polls.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Restart()
        {
            _restartServiceEvent.Set();
        }

        /// <summary>
        /// Zero-timeout wait: a non-blocking poll that returns the signalled state without
        /// consuming it.
        /// </summary>
        public bool IsRestartNeed()
        {
            return _restartServiceEvent.WaitOne(0);
        }
    }

    //***************************************************

    public class AppDomainSchedulerThreadWorker : MarshalByRefObject
    {
        public int CurrentRunningTaskID {get; set;}

        /// <summary>
        /// Set by Create to the AppDomain in which the worker and its thread were created.
        /// </summary>
        public AppDomain ThreadDomain { get; set; }
        public WarehouseInfrastructureIdentity InfrastructureIdentity { get; private set; }
        // jestli me vyhazuji na target Task nebo na target Thread
        private bool _bStopTask = false;
        private bool _bStopThread = false;

        private Thread _ThreadWorker;
        /// <summary>
        /// One event carries both kinds of stop request; _bStopTask and _bStopThread decide which
        /// of IsStopTaskNeed and IsStopThreadNeed reports it. The event stays set until
        /// ResetStopEvent is called.
        /// </summary>
        private ManualResetEvent _threadWorkerStop = new ManualResetEvent(false);
        public FormDataEventArgs _FormData = new FormDataEventArgs();

        public AppDomainSchedulerThreadWorker(WarehouseInfrastructureIdentity InfrastructureIdentity)
        {
            this.InfrastructureIdentity = InfrastructureIdentity;
            _ThreadWorker = null;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// The thread must be set before StartThread; until then StartThread does nothing,
        /// ThreadIsAlive returns false and ThreadJoin returns true at once.
        /// </summary>
        public void SetThread(Thread t)
        {
            _ThreadWorker = t;
        }

        public void StartThread()
        {
            if (_ThreadWorker != null)
                _ThreadWorker.Start();
        }

        /// <summary>
        /// WaitingForTask true lets the current task finish, because only the thread flag is
        /// raised. With false, both flags are set, so IsStopTaskNeed also reports true and the
        /// running task is told to stop as well.
        /// </summary>
        public void StopThread(bool WaitingForTask)
        {
            _bStopTask = !WaitingForTask;
            _bStopThread = true;
            _threadWorkerStop.Set();
        }

        public bool ThreadIsAlive()
        {
            if(_ThreadWorker != null)
                return _ThreadWorker.IsAlive;
            else
                return false;
        }

        /// <summary>
        /// With no thread there is nothing to wait for, so it reports true, as if the thread had
        /// ended within ts.
        /// </summary>
        public bool ThreadJoin(TimeSpan ts)
        {
            if (_ThreadWorker != null)
                return _ThreadWorker.Join(ts);
            else
                return true;
        }

        public void ThreadAbort()
        {
            if (_ThreadWorker != null)
                _ThreadWorker.Abort();
        }

        public string ThreadName()
        {
            if (_ThreadWorker != null)
                return _ThreadWorker.Name;
            else
                return string.Empty;
        }

        //nastavime, abychom stopli task
        public void StopTask()
        {
            // Clears the thread flag, so a StopThread request still pending on the same event is
            // turned into a task stop.
            _bStopTask = true;
            _bStopThread = false;
            _threadWorkerStop.Set();
        }

        //jestli stopujeme thread
        public bool IsStopThreadNeed()
        {
            // Both checks are needed: the flag survives ResetStopEvent and may be left over from
            // an earlier request, while the event alone may be carrying a task stop.
            return _threadWorkerStop.WaitOne(0) && _bStopThread;
        }

        //nebo stopujeme task
        public bool IsStopTaskNeed()
        {
            return _threadWorkerStop.WaitOne(0) && _bStopTask;
        }

        //cekame na event - souvisi s uzavrenim dats
        public void WaitForStopEvent()
        {
            // Blocks with no timeout until StopThread or StopTask sets the event.
            _threadWorkerStop.WaitOne();
        }

        //zresetujeme
        public void ResetStopEvent()
        {
            // Must be called once a stop request has been handled; otherwise the manual-reset
            // event stays set and both Is...Need polls keep seeing it.
            _threadWorkerStop.Reset();
        }
    }

    //***************************************************

    public class SchedulerThreadWorkerCreator : MarshalByRefObject, ISchedulerThreadWorkerCreator
    {
        public AppDomainSchedulerThreadWorker Create(WarehouseInfrastructureIdentity InfrastructureIdentity, AppDomainRestartServiceEvent RestartEvent, ISchedulerServiceServer sroRemotingServer)
        {
			SchedulerThreadWorker objWorker;
            AppDomainSchedulerThreadWorker aschedulerThreadWorker = new AppDomainSchedulerThreadWorker(InfrastructureIdentity);

            // Records the AppDomain in which Create executes, which is the domain the new thread
            // and SchedulerThreadWorker will live in.
            aschedulerThreadWorker.ThreadDomain = AppDomain.CurrentDomain;

            // The wrapper is passed in so that a StopThread issued while warehouses load cancels
            // the load. A null result (unknown warehouse, no task support, load error or
            // cancellation) makes Create return null, and no thread is built.
            TaskInfrastructure infrastructure = Infrastructures.loadInfrastructure(InfrastructureIdentity.ID, RestartEvent, aschedulerThreadWorker);
            if (infrastructure == null)
                return null;

            objWorker = new SchedulerThreadWorker(infrastructure, aschedulerThreadWorker, RestartEvent);
            try
            {
                objWorker.OnLog += new EventHandler<LogEventArgs>(worker_OnLog);
                objWorker.OnTrayBuble += new EventHandler<TrayBubleEventArgs>(worker_OnTrayBuble);
                objWorker.RemotingServer = sroRemotingServer;

                // The thread only runs DoWork between two log lines. It is created here but not
                // started, so the caller must call StartThread on the returned wrapper.
                Thread th = new Thread(new ThreadStart(() =>
                {
                    SchedulerLog.LogMessage(infrastructure.Warehouse.WarehouseIndex.ToString() + ": Starting thread inside domain:" + AppDomain.CurrentDomain.FriendlyName);
                    objWorker.DoWork();
                    SchedulerLog.LogMessage(infrastructure.Warehouse.WarehouseIndex.ToString() + ": Stopping thread inside domain:" + AppDomain.CurrentDomain.FriendlyName);
                }));
                // Example: warehouse index 3 and shop name Main give the thread name "3: Main",
                // which ThreadName returns.
                th.Name = infrastructure.Warehouse.WarehouseIndex.ToString() + ": " + infrastructure.Warehouse.ShopName;
                // Background, so a thread still inside DoWork does not keep the process alive once
                // the foreground threads end.
                th.IsBackground = true;


                aschedulerThreadWorker.SetThread(th);

            }
            catch
            {
                // Raises both stop flags on the wrapper before rethrowing, so the
                // SchedulerThreadWorker that already holds the wrapper sees a thread stop.
                aschedulerThreadWorker.StopThread(false);
                throw;
            }


            return aschedulerThreadWorker;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Runs in the worker's AppDomain and writes through SchedulerLog, which serialises and
        /// timestamps the line.
        /// </summary>
        void worker_OnLog(object sender, LogEventArgs e)
        {
            SchedulerLog.LogMessage(e.Message);
        }

        void worker_OnTrayBuble(object sender, TrayBubleEventArgs e)
        {

        }
    }


}
