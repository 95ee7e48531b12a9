/*
 * Runs the scheduler as a Windows service that starts one worker thread per warehouse, each in its
 * own AppDomain, and supervises them until stop or restart. OnStart sets up .NET Remoting for
 * outside clients, then a BackgroundWorker loads the warehouse identities, creates the workers in
 * InitThreads and stays in DoMainLoop. That loop polls the shared stop flag and restart event,
 * prunes old log files daily and periodically looks for new warehouses. A new warehouse or a
 * worker's restart request leads to SelfRestart, which stops the workers, unloads their AppDomains
 * on a background thread and launches the installer program. OnStop sets the stop flag, stops and
 * joins the workers, unloads their domains, waits for the main worker and disconnects the remoting
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using Quaretix.InShop.Modules.WebServices;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.SchedulerTasks;
using System.Runtime.Remoting;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.Modules.Scheduler.Service
{
	public class SchedulerService : System.ServiceProcess.ServiceBase
	{
		/// <summary>
		/// Values are the Win32 service state codes; SetStatus casts them unchanged into
		/// SERVICE_STATUS.currentState.
		/// </summary>
		internal enum ServiceState
		{
			SERVICE_STOPPED = 0x00000001,
			SERVICE_START_PENDING = 0x00000002,
			SERVICE_STOP_PENDING = 0x00000003,
			SERVICE_RUNNING = 0x00000004,
			SERVICE_CONTINUE_PENDING = 0x00000005,
			SERVICE_PAUSE_PENDING = 0x00000006,
			SERVICE_PAUSED = 0x00000007,
		}

		/// <summary>
		/// Static lock guarding _stopping, which OnStop writes and the main loop, restart thread
		/// and warehouse check read from other threads.
		/// </summary>
		private static object _stoppingLocker = new object();
		/// <summary>
		/// Serialises SelfRestart so concurrent restart triggers create at most one restart thread.
		/// </summary>
		private static object _restartLocker = new object();

		private string _selectedWarehouseID;
		private BackgroundWorker _mainThreadWorker;
		private const string SERVICE_INSTALLER_FILE_NAME = "InshopSchedulerInstaller.exe";
		private ISchedulerServiceServer _remotingServer = null;

		/// <summary>
		/// Static, so RemotingConfiguration.Configure is attempted only until it first succeeds in
		/// the process, even if initRemoting runs again.
		/// </summary>
		private static bool _remotingConfigured = false;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Direct call into the service control manager, used by SetStatus to report states that
		/// ServiceBase does not report on its own.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("ADVAPI32.DLL", EntryPoint = "SetServiceStatus")]
		private static extern bool SetServiceStatus(IntPtr hServiceStatus,
			ref SERVICE_STATUS lpServiceStatus);

		private bool IsStopping()
		{
			lock (_stoppingLocker)
			{
				return _stopping;
			}
		}

		/// <summary>
		/// Field order and int sizes follow the native SERVICE_STATUS layout that SetServiceStatus
		/// reads by reference.
		/// </summary>
		internal struct SERVICE_STATUS
		{
			public int serviceType;
			public int currentState;
			public int controlsAccepted;
			public int win32ExitCode;
			public int serviceSpecificExitCode;
			public int checkPoint;
			public int waitHint;
		}
		//Service Type
		internal const int SERVICE_WIN32_OWN_PROCESS = 0x00000010;
		//Accepted Commands
		internal const int SERVICE_ACCEPT_STOP = 0x00000001;
		internal const int SERVICE_ACCEPT_SHUTDOWN = 0x00000004;
		internal const int SERVICE_INTERACTIVE_PROCESS = 0x00000100;
		//Service State
		private SERVICE_STATUS myServiceStatus;
		

		/// <summary>
		/// Returns the text after the first '=' of the first argument of the form name=value, or
		/// null when no argument matches; for example name "wh" and argument "wh=12" give "12", and
		/// "wh=" gives an empty string.
		/// </summary>
		string getParam(string name, string[] parameters)
		{
			foreach (string item in parameters)
			{
				if (item.StartsWith(name + "="))
				{
					int index = item.IndexOf('=');
					if (index > 0)
					{
						string result = item.Substring(index + 1);
						return result;
					}

				}
			}
			return null;
		}

		/// <summary>
		/// Warehouse identities loaded at start; InitThreads creates one worker per entry and
		/// removes entries whose worker could not be created.
		/// </summary>
		List<WarehouseInfrastructureIdentity> _InfrastructureIdentityList = new List<WarehouseInfrastructureIdentity>();
		List<AppDomainSchedulerThreadWorker> _AppDomainSchedulerThreadWorkerList = new List<AppDomainSchedulerThreadWorker>();
		/// <summary>
		/// Shared with every worker; DoMainLoop polls IsRestartNeed on it to trigger SelfRestart.
		/// </summary>
		AppDomainRestartServiceEvent _appDomainRestartEvent = new AppDomainRestartServiceEvent();
		TrayBubleEventArgs _trayBubbleParams = null;
		bool _stopping = false;
		bool _restarting = false;
		Thread _restartingThread = null;
		/// <summary>
		/// Starts at DateTime.MinValue, so the first CheckClearAppLogs call clears logs
		/// immediately.
		/// </summary>
		DateTime _LastLogClearTime;

		public SchedulerService(string[] args)
		{
			SchedulerLog.LogMessage("---------------------------------------------------------------------------------------");
			SchedulerLog.LogMessage("Starting service...");

			InitializeComponent();

			// Arguments are logged here and again in OnStart, because the constructor receives the
			// process command line while OnStart receives the start parameters from the service
			// control manager.
			if (args != null && args.Length != 0)
			{
				SchedulerLog.LogMessage("... with params: " + string.Join(" ", args));
			}
            SecureCommunicationManager.SetupSecurityProtocols(); // default values

			// Get params
			_selectedWarehouseID = getParam("wh", args);
			if (getParam("debug", args) == "1")
			{
				SchedulerLog.LogMessage("... debug mode enabled");
				SchedulerLog.DebugEnabled = true;
			}
			// With debugrun=1 the whole service runs inside the constructor: remoting, warehouse
			// loading, worker threads and the main loop, so Main only reaches ServiceBase.Run
			// after DoMainLoop returns.
			if (getParam("debugrun", args) == "1")
			{
				SchedulerLog.LogMessage("... debug mode enabled");
				SchedulerLog.DebugEnabled = true;
				initRemoting();

				Infrastructures.loadWarehouseInfrastructureIdentity(_InfrastructureIdentityList, _selectedWarehouseID);

				if (InitThreads())
				{
					SchedulerLog.LogMessage("DebugRun: running main loop");
					DoMainLoop();
					SchedulerLog.LogMessage("DebugRung: Main loop finished");
				}
			}
		}

        /// <summary>
        /// Collects the _FormData of each worker, one entry per worker in list order; an empty list
        /// comes back when there are no workers.
        /// </summary>
        public List<FormDataEventArgs> DownloadAllPages()
        {
            List<FormDataEventArgs> result = new List<FormDataEventArgs>();

            if (_AppDomainSchedulerThreadWorkerList != null)
            {
                FormDataEventArgs formData;
                foreach (AppDomainSchedulerThreadWorker thread in _AppDomainSchedulerThreadWorkerList)
                {
                    formData = thread._FormData;
                    result.Add(formData);
                }
            }

            return result;
        }



        private static bool checkingTasks(TaskInfrastructure taskInfrastructure)
        {
            return true;
        }




        void initRemoting()
        {
            try
            {
                // configure remoting and register server
                bool RemotingEnabled = true;
                try
                {
                    // An unreadable setting is logged and remoting stays enabled; only a value
                    // present and not equal to "1" or "true" (any case) disables it and leaves
                    // _remotingServer null.
                    object remotingConfig = System.Configuration.ConfigurationSettings.AppSettings["RemotingEnabled"];
                    if (remotingConfig != null)
                    {
                        if (remotingConfig is bool)
                            RemotingEnabled = (bool)remotingConfig;
                        else if (remotingConfig is string)
                        {
                            RemotingEnabled = remotingConfig.ToString() == "1" || remotingConfig.ToString().ToLower() == "true";
                        }

                        if (!RemotingEnabled)
                        {
                            SchedulerLog.LogMessage("Remoting disabled by config.");
                            return;

                        }
                    }
                }
                catch (Exception exc)
                {
                    SchedulerLog.LogError("reading Configuration - RemotingEnabled", exc);
                }
                // Makes the relative config file name below resolve against the service's own
                // directory rather than the process working directory.
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

                int tryCount = 0;
                string lastException = string.Empty;
                // Up to five attempts 50 ms apart; after that the failure is only logged and the
                // remoting object is still created and marshalled.
                while (!_remotingConfigured && tryCount < 5)
                {
                    try
                    {
                        tryCount++;
                        RemotingConfiguration.Configure("SchedulerService.config", false);
                        _remotingConfigured = true;
                        SchedulerLog.LogMessage("Remoting configured successfully");
                    }
                    catch (Exception exc)
                    {
                        System.Threading.Thread.Sleep(50);
                        lastException = exc.ToString();
                    }
                }
                if (!_remotingConfigured)
                    SchedulerLog.LogMessage("Remoting NOT configured, error: " + lastException);



                SchedulerLog.DebugMessage("creating instance of remoting object");
                // The service passes itself to the remoting object and listens for its cancel
                // requests, so remote clients can cancel running tasks; OnStop removes this
                // handler before disconnecting.
                _remotingServer = (ISchedulerServiceServer)(new ServiceRemotingObject(this));
                (_remotingServer as ServiceRemotingObject).TaskCancelRequested += new EventHandler<TaskChangedEventArgs>(SchedulerService_TaskCancelRequested);
                // Publishes the object under a fixed URI on the channels set up by the config
                // file; clients reach it by that name.
                ObjRef objRef = RemotingServices.Marshal((MarshalByRefObject)(ServiceRemotingObject)_remotingServer, "InshopSchedulerService.rem");
                SchedulerLog.LogMessage("Remoting initialized on port 2233 with name InshopSchedulerService.rem");
            }
            catch (Exception ex)
            {
                SchedulerLog.LogError("InitRemoting", ex);
            }
        }

        /// <summary>
        /// Finds the first worker whose identity ID equals the warehouse index as text and stops
        /// its current task only if that task has the requested ID; a different running task or no
        /// matching worker leaves everything unchanged.
        /// </summary>
        void SchedulerService_TaskCancelRequested(object sender, TaskChangedEventArgs e)
        {
            SchedulerLog.LogMessage("Accepted request for task cancellation. IDScheduledTask: "+e.IDScheduledTask+", Warehouse: "+e.Warehouse.ShopName);
            foreach (AppDomainSchedulerThreadWorker thread in _AppDomainSchedulerThreadWorkerList)
            {
                if (thread.InfrastructureIdentity.ID == e.Warehouse.WarehouseIndex.ToString())
                {
                    if (thread.CurrentRunningTaskID == e.IDScheduledTask)
                    {
                        // cancel current task
                        thread.StopTask();
                    }
                    break;
                }
            }
        }

        protected override void OnStart(string[] args)
		{
			try
			{
				// Extends the start timeout because remoting is set up here before the method
				// returns; warehouse loading runs later on the background worker.
				this.RequestAdditionalTime(60000); // 60s maximum for initiation of the service
			}
			catch (NotImplementedException)
			{
				// mono-service, the service host under Mono, has no start timeout to extend
			}
			if (args != null && args.Length != 0)
			{
				SchedulerLog.LogMessage("... with params: " + string.Join(" ", args));
			}
			if (getParam("debug", args) == "1")
			{
				SchedulerLog.LogMessage("... debug mode enabled");
				SchedulerLog.DebugEnabled = true;
			}


			// Reported manually so the control manager sees a pending start while
			// initWorker_DoWork decides between RUNNING and STOPPED.
			SetStatus(ServiceState.SERVICE_START_PENDING);
			initRemoting();
			// Initialisation and the main loop run on this worker so OnStart returns promptly;
			// OnStop waits until RunWorkerCompleted clears this field.
			_mainThreadWorker = new BackgroundWorker();
			_mainThreadWorker.DoWork += new DoWorkEventHandler(initWorker_DoWork);
			_mainThreadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(initWorker_RunWorkerCompleted);
			_mainThreadWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Rebuilds the whole status structure on each call; controlsAccepted 5 is
		/// SERVICE_ACCEPT_STOP (1) plus SERVICE_ACCEPT_SHUTDOWN (4), and serviceType is 0x10 |
		/// 0x100.
		/// </summary>
		private void SetStatus(ServiceState status)
		{
			IntPtr handle = ServiceHandle;
			myServiceStatus.currentState = (int)status;
			myServiceStatus.serviceType = SERVICE_WIN32_OWN_PROCESS | SERVICE_INTERACTIVE_PROCESS;
			myServiceStatus.controlsAccepted = 5;
			myServiceStatus.checkPoint = 0;
			myServiceStatus.serviceSpecificExitCode = 0;
			myServiceStatus.waitHint = 60000;
			myServiceStatus.win32ExitCode = 0;
			SetServiceStatus(handle, ref myServiceStatus);
		}

		void initWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Clearing the field ends OnStop's wait loop for the main thread.
			_mainThreadWorker = null;
			if (e.Error != null)
			{
				SchedulerLog.LogError("Service main thread", e.Error);
				SetStatus(ServiceState.SERVICE_STOPPED);
			}
			SchedulerLog.LogMessage("Service initialization finished.");
		}

		void initWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			if (Infrastructures.loadWarehouseInfrastructureIdentity(_InfrastructureIdentityList, _selectedWarehouseID))
			{
				bool initThreadsSuccess = InitThreads();
				// Running is reported when at least one worker started, or when no worker exists
				// at all; in that waiting case DoMainLoop keeps running so CheckNewWarehouses can
				// restart the service once a warehouse appears.
				if (initThreadsSuccess || (!initThreadsSuccess && _AppDomainSchedulerThreadWorkerList.Count == 0))
				{
					// initialization succeeded
					SchedulerLog.LogMessage("Service initialization succeeded, service is running");
					SetStatus(ServiceState.SERVICE_RUNNING);
					if (!initThreadsSuccess && _AppDomainSchedulerThreadWorkerList.Count == 0) // waiting for warehouse
					{
						SchedulerLog.LogMessage("Service is waiting for warehouse...");
					}

					// and run main loop
					DoMainLoop();
					SchedulerLog.LogMessage("Service main loop is stopped");
				}
				else
				{
					SchedulerLog.LogMessage("Service initialization failed while starting working threads, exiting");
					SetStatus(ServiceState.SERVICE_STOPPED);
				}
			}
			else
			{
				SchedulerLog.LogMessage("Service initialization failed while loading warehouses, exiting");
				SetStatus(ServiceState.SERVICE_STOPPED);
			}
		}

		/// <summary>
		/// Tells remote clients to rebuild their warehouse tabs; failures of the remote call are
		/// ignored so they cannot stop worker startup.
		/// </summary>
		private void RaiseTabsReset()
		{
			if (_remotingServer != null)
			{
				try
				{
					_remotingServer.RaiseTabsReset();
				}
				catch (Exception)
				{
				}
			}
		}

		bool InitThreads()
		{
			// Runs the daily log cleanup before any worker starts; it also runs on each pass of
			// DoMainLoop.
			CheckClearAppLogs();
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

			bool restored = false;
			List<WarehouseInfrastructureIdentity> deletedWarehouseIdentity = new List<WarehouseInfrastructureIdentity>();

			foreach (var warehouseIdentity in _InfrastructureIdentityList)
			{
				try
				{
					// Each warehouse gets its own AppDomain with the same base directory and
					// configuration file as the service, so the worker domains load the same
					// assemblies and settings.
					AppDomainSetup appDomainSetup = new AppDomainSetup()
					{
						ApplicationBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase,
						ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
						ApplicationName = AppDomain.CurrentDomain.SetupInformation.ApplicationName,
						PrivateBinPath = AppDomain.CurrentDomain.BaseDirectory,
						PrivateBinPathProbe = AppDomain.CurrentDomain.BaseDirectory,
						LoaderOptimization = LoaderOptimization.MultiDomainHost
					};
					AppDomain workerAppDomain = AppDomain.CreateDomain("TWD" + warehouseIdentity.ID, null, appDomainSetup);

                    // Copies the "Source" domain data into the worker domain, where it would
                    // otherwise be absent.
                    string sourceName = AppDomain.CurrentDomain.GetData("Source") as string;
					workerAppDomain.SetData("Source", sourceName);

					SchedulerLog.LogMessage("Starting thread for warehouse: " + warehouseIdentity.ID + ": " + warehouseIdentity.Name + " on AppDomain: " + workerAppDomain.FriendlyName);

					ISchedulerThreadWorkerCreator workerCreator;
					// The creator is instantiated inside the worker domain, so Create runs there
					// and builds the worker in that domain.
					workerCreator =
						(ISchedulerThreadWorkerCreator)workerAppDomain.CreateInstanceAndUnwrap(
						typeof(SchedulerThreadWorkerCreator).Assembly.FullName,
						typeof(SchedulerThreadWorkerCreator).FullName);
					// Null means the warehouse no longer exists; its identity is collected and
					// removed after the loop, since the list cannot be changed while it is being
					// enumerated.
					AppDomainSchedulerThreadWorker workerStruct = workerCreator.Create(warehouseIdentity, _appDomainRestartEvent, _remotingServer);

					if (workerStruct != null)
					{
						_AppDomainSchedulerThreadWorkerList.Add(workerStruct);
						workerStruct.StartThread();
						SchedulerLog.LogMessage("Starting thread for warehouse: " + warehouseIdentity.ID + ": " + warehouseIdentity.Name + " RUN ");
						RaiseTabsReset();
						restored = true;
					}
					else
					{
						SchedulerLog.LogMessage("Starting thread for warehouse: " + warehouseIdentity.ID + ": " + warehouseIdentity.Name + " was DELETED ");
						deletedWarehouseIdentity.Add(warehouseIdentity);
					}
				}
				catch (Exception exc)
				{
					SchedulerLog.LogMessage("Error initializing working thread for warehouse " + warehouseIdentity.ID + ": " + warehouseIdentity.Name);
					// Logs the message and stack trace of the exception and each inner exception;
					// a failure skips only this warehouse.
					Exception e = exc;
					while (e != null)
					{
						SchedulerLog.LogMessage("   Message: " + e.Message);
						SchedulerLog.LogMessage("   Stack  :" + e.StackTrace);
						e = e.InnerException;
						SchedulerLog.LogMessage("-------------------------------");
					}
				}
			}
			foreach (WarehouseInfrastructureIdentity identity in deletedWarehouseIdentity)
			{
				_InfrastructureIdentityList.Remove(identity);
			}

			// True when at least one worker was started in this call.
			return restored;
		}

		private void DoMainLoop()
		{
			// The counter below counts loop passes, not seconds; with the 500 ms sleep each pass
			// lasts at least half a second, so 7200 passes take at least an hour and 1200 passes
			// at least ten minutes.
			const int AlwaysReloadIntervalWithWorkers = 120 * 60; // 2h
			const int AlwaysReloadIntervalWithoutWorkers = 20 * 60; // 20 min
			// Chosen once on entry from the worker count, so the shorter interval applies when the
			// service started waiting for a warehouse.
			int alwaysReloadInterval = (_AppDomainSchedulerThreadWorkerList.Count == 0) ? AlwaysReloadIntervalWithoutWorkers : AlwaysReloadIntervalWithWorkers;
			int loopCounter = alwaysReloadInterval;
			while (true)
			{
				// A restart request from a worker is handled before the stop check; SelfRestart
				// itself returns at once on repeated calls.
				if (_appDomainRestartEvent.IsRestartNeed())
					SelfRestart();

				if (IsStopping())
					return;

				System.Threading.Thread.Sleep(500);

				CheckClearAppLogs();

				if (_trayBubbleParams != null)
				{
					_trayBubbleParams = null;
				}

				foreach (AppDomainSchedulerThreadWorker thread in _AppDomainSchedulerThreadWorkerList)
				{
				}
				
				try
				{
					// Processes pending Windows messages on this thread; any exception from it is
					// ignored so the loop keeps running.
					System.Windows.Forms.Application.DoEvents();
				}
				catch { }

				if (IsStopping())
					return;
				loopCounter--;
				if (loopCounter <= 0)
				{
					// time to reload
					CheckNewWarehouses();
					loopCounter = alwaysReloadInterval;
				}

			} // while
		}

		/// <summary>
		/// Compares the configured warehouses with the loaded identities by name and section ID;
		/// the first unmatched warehouse that supports tasks triggers SelfRestart, which reloads
		/// everything with the new warehouse.
		/// </summary>
		private void CheckNewWarehouses()
		{
			SchedulerLog.LogMessage("Service check new warehouses...");

			try
			{
				// check for new WHs
				ConfigManager configManager = Infrastructures.loadConfigManagerFromFile();
				List<Designer.FullWarehouseInfo> warehouseList = Infrastructures.loadWarehouses(configManager);

				foreach (Designer.FullWarehouseInfo item in warehouseList)
				{ // projde se kazdy sklad a zkontroluje, jestli je odsledovany na nasem infrastructureIdenty
					// Checked per warehouse because loading can take long and OnStop may be
					// waiting for the main loop to end.
					if (IsStopping())
					{
						SchedulerLog.LogMessage("... loading infrastructures is cancelled");
						return;
					}

					bool found = false;
					foreach (WarehouseInfrastructureIdentity identity in _InfrastructureIdentityList)
					{
						if (item.WarehouseName == identity.Name && item.SectionID.ToString() == identity.ID)
						{
							found = true;
							break;
						}
					}
					if (found == true)
					{ // jestlize ji najdes, tak s tim nic nedelej
						continue;
					}
					// else here the new warehouse was created
                    {
                        // A temporary infrastructure is built only to ask whether the new
                        // warehouse supports scheduled tasks; warehouses that do not are ignored
                        // on every check.
                        TaskInfrastructure infra = Infrastructures.CreateInfrastructure();
                        infra.WarehouseId = item.SectionID;
                        infra.Warehouse = new WarehouseInfo(item.SectionID, item.DBServerName, item.DatabaseName, item.WarehouseName);
                        
                        if (Infrastructures.isTaskSupportInWarehouse(infra, item))
                        {
                            SchedulerLog.LogMessage("... service has found new warehouse \"" + item.WarehouseName + "\"");
                            SelfRestart();
							return;
                        }
                    }

				}

				SchedulerLog.LogMessage("... service could not find any new warehouses");
			}
			catch (Exception exc)
			{
				// Errors are logged and the next check happens after another full interval.
				SchedulerLog.LogMessage("Error service could not check any new warehouses: " + exc.Message);
			}
		}

		void CheckClearAppLogs()
		{
			// Runs at most once per day; the first call always runs because the timestamp starts
			// at its minimum value.
			if (DateTime.Now > _LastLogClearTime.AddDays(1.0))
			{ // once a day
				ClearOldAppLogs();
				_LastLogClearTime = DateTime.Now;
			}
		}

		void ClearOldAppLogs()
		{
			// The parent of the per-version data folder holds a folder for every installed
			// version, so logs of earlier versions are pruned as well.
			string dir = System.Windows.Forms.Application.LocalUserAppDataPath;
			string parentDir = Path.GetDirectoryName(dir);
			string[] dirs = Directory.GetDirectories(parentDir);
			foreach (string appDir in dirs)
			{ // e.g. 1.0.0
				string subDir = Path.Combine(appDir, "Logs");
				RemoveOldFiles(subDir, 72.0);
			}
		}

		/// <summary>
		/// Deletes files last written more than older hours ago; otherwise a file without a
		/// trailing '~' in its extension that was written within the last two hours but created
		/// over 24 hours before its last write is renamed by BackupLogFile. For example a log
		/// created 30 h ago and written 1 h ago is renamed, and the renamed copy is deleted once it
		/// is 72 h old.
		/// </summary>
		void RemoveOldFiles(string dir, double older)
		{
			if (!Directory.Exists(dir))
				return;
			string[] files = Directory.GetFiles(dir);
			foreach (string fileName in files)
			{
				DateTime modified = File.GetLastWriteTime(fileName);
				if (modified < DateTime.Now.AddHours(-older))
				{ // older Xh -> remove
					File.Delete(fileName);
				}
				else
				{
					string ext = Path.GetExtension(fileName);
					if (!ext.EndsWith("~") && modified > DateTime.Now.AddHours(-2.0))
					{ // younger than 2h -> compare with creation time
						DateTime created = File.GetCreationTime(fileName);
						if (created < modified.AddHours(-24.0))
						{ // creation time is at least 24h before modification -> backup
							BackupLogFile(fileName);
						}
					}
				}
			}
		}

		/// <summary>
		/// Renames the file by appending '~', for example "app.log" to "app.log~"; if that name
		/// exists it tries "app.log1~", "app.log2~" and so on. An extension already ending in '~'
		/// has that mark stripped before the new name is built.
		/// </summary>
		void BackupLogFile(string fileName)
		{
			string ext = Path.GetExtension(fileName);
			if (ext.StartsWith("."))
				ext = ext.Substring(1);
			string backupFileName, unmarkedFilename;
			if (ext.EndsWith("~"))
			{ // already renamed log
				ext = ext.Substring(0, ext.Length - 1);
				unmarkedFilename = Path.GetFileNameWithoutExtension(fileName) + "." + ext;
				backupFileName = unmarkedFilename + "~";
			}
			else
			{
				unmarkedFilename = fileName;
				backupFileName = fileName + "~";
			}
			int n = 0;
			while (File.Exists(backupFileName))
			{
				n++;
				backupFileName = fileName + n.ToString() + "~";
			}
			File.Move(fileName, backupFileName);
		}

		public void trayClick(object sender, EventArgs e)
		{
		}

		public List<FormDataEventArgs> getAllFormsData()
		{
			List<FormDataEventArgs> data = new List<FormDataEventArgs>();

			return data;
		}

		/// <summary>
		/// Order matters: the stop flag is set first so DoMainLoop, CheckNewWarehouses and
		/// RestartDoWork return, then workers are stopped, then the main worker is awaited, and
		/// remoting is disconnected last.
		/// </summary>
		protected override void OnStop()
		{
			SchedulerLog.LogMessage("Stopping service...");
			lock (_stoppingLocker) // zastaveni hlavniho threadu
			{
				_stopping = true;
			}

			try
			{
				if (_AppDomainSchedulerThreadWorkerList != null)
				{
					// All workers are asked to stop before any join, so they shut down in parallel
					// instead of one after another.
					foreach (AppDomainSchedulerThreadWorker thread in _AppDomainSchedulerThreadWorkerList)
					{
						try
						{
                            thread.StopThread(false);
						}
                        catch (AppDomainUnloadedException)
                        {
                        }
					}

					// One 15 s budget shared by all joins: each join's duration is subtracted, so
					// if the first worker needs 10 s the next may wait only 5 s.
					TimeSpan waitTime = new TimeSpan(0, 0, 0, 15); // celkova doba cekani celkem 15 sekund
					foreach (AppDomainSchedulerThreadWorker thread in _AppDomainSchedulerThreadWorkerList)
					{
						// cekani na dokonceni behu nejdel 15s
						// pokud je nedokonci do te doby, 
						// tak se zrusi AppDomain jehoz vlakno zpracovavalo wth a pote se zrusi pri spusteni ulohy, ktera ten back-end zastavi
						try
						{
							if (thread.ThreadIsAlive())
							{
								DateTime stamp = DateTime.Now;
								if (!thread.ThreadJoin(waitTime))
								{
									SchedulerLog.LogMessage("...Thread \"" + thread.ThreadName() + "\" wasn't stopped in 15 s, aborting");
									thread.ThreadAbort();
									SchedulerLog.LogMessage("...Thread \"" + thread.ThreadName() + "\" aborted");
								}
								else
								{
									SchedulerLog.LogMessage("...Thread \"" + thread.ThreadName() + "\" stopped.");
								}

								// tohle by melo zpomalovat vice pomalych threadu
								TimeSpan waitedTime = DateTime.Now - stamp;
								waitTime -= waitedTime;
							}
							else
								SchedulerLog.LogMessage("...Thread \"" + thread.ThreadName() + "\" already inactive.");
						}
						catch (AppDomainUnloadedException)
						{
						}

						try
						{
							// Each worker's domain is unloaded whether its thread stopped, was
							// aborted or was already gone; a domain already unloaded is ignored.
							AppDomain.Unload(thread.ThreadDomain); // pokud timto padne, tak se AppDomain neuvolni (bez AccessViolationExceptionu)
						}
						catch (AppDomainUnloadedException)
						{
						}
						catch (System.Exception)
						{
							SchedulerLog.LogMessage("...Domain error: ");
							try
							{
								SchedulerLog.LogMessage("...Domain \"" + thread.ThreadDomain.FriendlyName + "\" unload error");
							}
							catch
							{ }
						}
					}
				}
				// cekani na ukonceni hlavniho vlakna - cekani na dokonceni vseho
				if (_mainThreadWorker != null)
				{
					SchedulerLog.LogMessage("...Waiting for a cancellation of a main thread...");
					// The main worker ends when DoMainLoop sees the stop flag;
					// initWorker_RunWorkerCompleted then sets the field to null.
					while (_mainThreadWorker != null && _mainThreadWorker.IsBusy)
						System.Threading.Thread.Sleep(100);
					SchedulerLog.LogMessage("...Main thread cancelled.");
				}
			}
			catch (Exception exc)
			{
				SchedulerLog.LogMessage("...OnStop error: " + exc.ToString());
			}

			try
			{
				if (_remotingServer != null)
				{
					(_remotingServer as ServiceRemotingObject).TaskCancelRequested -= new EventHandler<TaskChangedEventArgs>(SchedulerService_TaskCancelRequested);
					RemotingServices.Disconnect((MarshalByRefObject)(_remotingServer as ServiceRemotingObject));
					SchedulerLog.LogMessage("..remotingServer disconnected");
				}
			}
			catch (Exception exc)
			{
				SchedulerLog.LogError("disconnecting remotingServer", exc);
			}

			// Reported manually to match the manual START_PENDING and RUNNING reports.
			SetStatus(ServiceState.SERVICE_STOPPED);

			SchedulerLog.LogMessage("ALL THREADS STOPPED");
		}
		
		/// <summary>
		/// Checks the installer exists and claims the restart under the lock, then asks every
		/// worker to stop and hands the waiting, unloading and installer launch to a background
		/// thread so the caller's thread is not blocked.
		/// </summary>
		public void SelfRestart()
		{
            // SchedulerServiceInstaller servicu odsroubuje a nainstaluje novou
            lock (_restartLocker)
			{
				if (_restarting)
					return;

				string installerProgram = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), SchedulerService.SERVICE_INSTALLER_FILE_NAME);
				// Without the installer nothing is stopped and _restarting stays false, so a later
				// trigger tries again.
				if (!File.Exists(installerProgram))
				{
					SchedulerLog.LogMessage("Restarting service - SchedulerServiceInstaller not exist!");
					return;
				}

				_restarting = true;
				_restartingThread = new Thread(new ThreadStart(RestartDoWork));
				_restartingThread.Name = "ServiceRestartingThread";
				_restartingThread.IsBackground = true;
			}

			SchedulerLog.LogMessage("Prepare to restarting service...");

			if (_AppDomainSchedulerThreadWorkerList != null)
			{
				foreach (AppDomainSchedulerThreadWorker thread in _AppDomainSchedulerThreadWorkerList)
				{ // pozadejou vlakna o ukonceni
					thread.StopThread(true);
				}
			}
			_restartingThread.Start(); // pockame az se uvolni AppDomainy, a pak rozsirime instalator, abychom nezustali zamceni
		}

		/// <summary>
		/// Joins every worker for up to 60 s each and repeats the whole round while any is still
		/// alive; despite its name oneThreadAlive becomes false when some worker did not stop. A
		/// stop of the service ends the wait and skips the installer.
		/// </summary>
		public void RestartDoWork()
		{
			if (_AppDomainSchedulerThreadWorkerList != null)
			{
				bool oneThreadAlive;
				do
				{
					if (IsStopping())
						return;
					oneThreadAlive = true;
					TimeSpan waitTime = new TimeSpan(0, 0, 0, 60); // 60 sekund
					foreach (AppDomainSchedulerThreadWorker thread in _AppDomainSchedulerThreadWorkerList)
					{
                        if (thread.ThreadIsAlive())
                        {
                            if (!thread.ThreadJoin(waitTime))
                            {
                                SchedulerLog.LogMessage("...Thread \"" + thread.ThreadName() + "\" wasn't stopped in 1 min, waiting");
                                oneThreadAlive = false;
                            }
                            else
                            {
                                SchedulerLog.LogMessage("...Thread \"" + thread.ThreadName() + "\" stopped.");
                            }
                        }
                        else
                        {
                           SchedulerLog.LogMessage("...Thread \"" + thread.ThreadName() + "\" already inactive.");
                        }
					}
				} while (!oneThreadAlive);
			}

			// vsechny thready jsou zastavene
			foreach (AppDomainSchedulerThreadWorker thread in _AppDomainSchedulerThreadWorkerList)
			{
				// Domains are unloaded only after their threads ended; unload errors are logged
				// and the rest continue.
				AppDomain unloadedDomain = thread.ThreadDomain;
				try
				{
					AppDomain.Unload(unloadedDomain);
				}
				catch
				{
					SchedulerLog.LogMessage("...Domain error: ");
					try
					{
						SchedulerLog.LogMessage("...Domain \"" + unloadedDomain.FriendlyName + "\" unload error");
					}
					catch
					{ }
				}
			}
			try
			{
				// A fresh list drops references to the unloaded workers, so later loops no longer
				// touch them.
				_AppDomainSchedulerThreadWorkerList = new List<AppDomainSchedulerThreadWorker>();
			}
			catch
			{

			}

			if (IsStopping())
				return;

			string installerProgram = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), SchedulerService.SERVICE_INSTALLER_FILE_NAME);
			// Runs the installer silently with its output redirected and no window, since a
			// service has no user session to show it in.
			ProcessStartInfo procinfo = new ProcessStartInfo(installerProgram, "/silent /doAction=\"Restart\"");
			
			procinfo.UseShellExecute = false;
			procinfo.RedirectStandardError = true;
			procinfo.RedirectStandardInput = true;
			procinfo.RedirectStandardOutput = true;
			procinfo.CreateNoWindow = true;
			procinfo.ErrorDialog = false;
			procinfo.WindowStyle = ProcessWindowStyle.Hidden;
			SchedulerLog.LogMessage("Restarting service...");
			System.Diagnostics.Process proc;
			proc = System.Diagnostics.Process.Start(procinfo);
			
		}

		
		private void tmNextChecking_Tick(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets the name under which the service is registered and controlled.
		/// </summary>
		private void InitializeComponent()
		{
			this.ServiceName = "InShopScheduler";
		}
	}
}
