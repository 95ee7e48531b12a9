using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Threading;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Tests;
using Xunit;

namespace Quaretix.InShop.Modules.Scheduler.Service.Tests
{
	/// <summary>
	/// A shop database with the scheduler's account and two "Test" tasks due now (the second one waits until it is
	/// stopped), the shop in the config of the tests' application root, and the service started on it under
	/// mono-service; stopped again (SIGTERM, as mono-service is told to stop) at the end.
	/// </summary>
	public class RunningService : IDisposable
	{
		// the account and password the service signs in to every shop with (Infrastructures.isTaskSupportInWarehouse)
		public const string ServiceUser = "shopadmin", ServicePassword = "<ZSS_PASSWORD>";
		public readonly string Root = Path.Combine(Path.GetDirectoryName(typeof(RunningService).Assembly.Location), "Scheduler");
		public readonly BusinessCore Core;
		public readonly ConfigManager Config = new ConfigManager();
		public readonly int ServiceAccountID, RunTaskID, WaitTaskID;
		private readonly Process service;

		public RunningService()
		{
			SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder(ShopTestDatabase.Create("scheduler_"));
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(Root, "bin", "BusinessConfig"));
			Core = new BusinessCore(new DBEngine(connection.ConnectionString), new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
			Account account = Core.CreateAccount();
			account.Username = ServiceUser;
			account.Password = ServicePassword;
			account.IDRole = (int)EnumRole.Admin;
			account.Save();
			ServiceAccountID = account.IDAccount;
			Core.Login(ServiceUser, ServicePassword);
			RunTaskID = NewTask("run now", string.Empty);
			WaitTaskID = NewTask("wait until cancelled", "wait");

			Directory.CreateDirectory(Path.Combine(Root, "Config"));
			File.WriteAllText(Path.Combine(Root, "Config", "config.xml"), string.Format(ConfigTemplate, connection.DataSource, connection.InitialCatalog, connection.UserID, connection.Password));
			Config.LoadConfig(Path.Combine(Root, "Config", "config.xml"));
			File.Delete(Path.Combine(Root, "service.lock"));

			ProcessStartInfo info = new ProcessStartInfo("mono-service", string.Format("--no-daemon -l:{0}/service.lock -d:{0}/bin {0}/bin/InshopSchedulerService.exe", Root))
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			};
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			service = Process.Start(info);
		}

		private int NewTask(string name, string str1)
		{
			ScheduledTask task = new ScheduledTask(Core);
			task.Name = name;
			task.TaskIdent = "Test";
			task.TaskBase.Str1 = str1;
			TaskTiming timing = new TaskTiming(Core);
			timing.TimingType = TimingTypeEnum.OnceOnly;
			timing.PeriodUnit = PeriodUnitEnum.Minute;
			timing.Period = 0;
			timing.BaseDateTime = DateTime.Now.AddMinutes(-1);
			task.TaskTiming = timing;
			task.Save();
			return task.IDScheduledTask;
		}

		/// <summary>The task as saved, once its last run has reached the given state; fails after two minutes.</summary>
		public ScheduledTask WaitFor(int idScheduledTask, TaskStateEnum state)
		{
			DateTime end = DateTime.Now.AddMinutes(2);
			while (true)
			{
				Core.Cache.ClearCache(true);
				ScheduledTask task = new ScheduledTask(Core, idScheduledTask);
				if (task.LastRun != null && task.TaskState == state)
					return task;
				if (DateTime.Now > end || service.HasExited)
					throw new Exception("task " + idScheduledTask + " not " + state + "; service log:\n" + ServiceLog());
				Thread.Sleep(500);
			}
		}

		public string ServiceLog()
		{
			string log = Path.Combine(Root, "bin", "InshopSchedulerService.log");
			return File.Exists(log) ? File.ReadAllText(log) : "(none)";
		}

		public void Dispose()
		{
			if (!service.HasExited)
			{
				Process.Start("kill", "-TERM " + service.Id).WaitForExit();
				if (!service.WaitForExit(30000))
					service.Kill();
			}
		}

		private const string ConfigTemplate = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Config>
  <Section Name=""Shop.Directories"">
    <Value Key=""Bin"">bin</Value>
    <Value Key=""Modules"">Modules</Value>
    <Value Key=""Languages"">Languages</Value>
    <Value Key=""Log"">Log</Value>
    <Value Key=""Temp"">InShopSchedulerTests</Value>
    <Value Key=""Cache"">InShopSchedulerTests/Cache</Value>
  </Section>
  <Section Name=""Shop.Directories.BusinessCore"">
    <Value Key=""Config"">bin/BusinessConfig</Value>
  </Section>
  <Section Name=""Shop.Files"">
    <Value Key=""GlobalApplicationSettings"">GlobalSettings.xml</Value>
  </Section>
  <Section Name=""Shop.Cache"">
    <Value Key=""DiskImplementationName"">CacheInFileBlocks</Value>
    <Value Key=""MemoryImplementationName"">CacheInMemoryBase</Value>
    <Value Key=""MemoryCacheCapacity"">5000</Value>
    <Value Key=""DiskCacheCapacity"">15000</Value>
    <Value Key=""MemoryCacheRemoveFactor"">10</Value>
    <Value Key=""DiskCacheRemoveFactor"">10</Value>
    <Value Key=""CachePriorityWeight"">1</Value>
    <Value Key=""CacheUsageWeight"">1</Value>
    <Value Key=""UseMemoryTableTypes"">1</Value>
    <Value Key=""UseDiskTableTypes"">1</Value>
  </Section>
  <Section Name=""SchedulerService"">
    <Value Key=""CheckingInterval"">1</Value>
  </Section>
  <Section Name=""Shop.DatabaseLayer.Config"">
    <Value Key=""CSCount"">1</Value>
  </Section>
  <Section Name=""Shop.DatabaseLayer.ConnectionString.0"">
    <Value Key=""CS"">Data Source=%SQLSERVER%;Initial Catalog=%DATABASENAME%;User ID=%UID%;Password=%PWD%</Value>
    <Value Key=""SQLSERVER"">{0}</Value>
    <Value Key=""DATABASENAME"">{1}</Value>
    <Value Key=""UID"">{2}</Value>
    <Value Key=""PWD"">{3}</Value>
    <Value Key=""ShopName"">Scheduler test shop</Value>
  </Section>
</Config>";
	}

	public class SchedulerServiceTests : IClassFixture<RunningService>
	{
		private readonly RunningService service;

		public SchedulerServiceTests(RunningService service)
		{
			this.service = service;
		}

		[Fact]
		public void DueTaskIsRunByTheWorkerThroughTheTaskModuleAndItsRunIsSaved()
		{
			ScheduledTask task = service.WaitFor(service.RunTaskID, TaskStateEnum.FINISHED);
			ScheduledTaskRun run = task.LastRun;
			Assert.Equal(TaskRunResultEnum.SUCCESS, run.TaskResult);
			// the task ran in the warehouse's worker, logged in with the service's account of that shop
			Assert.Equal("warehouse 0, account " + service.ServiceAccountID, run.ResultContext);
			Assert.Equal("testing", run.Phase);
			Assert.Equal(Environment.MachineName, run.PC_Name);
			Assert.True(run.Finish >= run.Run);
			// a task timed once only is switched off by its run
			Assert.False(task.TaskTiming.Enabled);
		}

		[Fact]
		public void DesignerClientSeesTheServiceOverRemotingAndCancelsTheRunningTask()
		{
			service.WaitFor(service.WaitTaskID, TaskStateEnum.EXECUTING);
			RemotingConfiguration.Configure(Path.Combine(Path.GetDirectoryName(typeof(TaskServiceController).Assembly.Location), "SchedulerClient.config"), false);
			ISchedulerServiceServer server = (ISchedulerServiceServer)Activator.GetObject(typeof(ISchedulerServiceServer), "tcp://localhost:2233/InshopSchedulerService.rem");
			List<FormDataEventArgs> pages = server.DownloadAllPages();
			FormDataEventArgs page = Assert.Single(pages);
			Assert.Equal("Scheduler test shop", page.Warehouse.ShopName);
			Assert.Equal("Test", page.currentTaskIdent);
			Assert.Equal("wait until cancelled", page.txActualTaskName);

			DesignerPaths paths = new DesignerPaths();
			paths.Log = Path.GetTempPath();
			DesignerInfrastructure infrastructure = new DesignerInfrastructure(null, null, null, service.Config, service.Core, null, paths, null, null, null, null, null);
			infrastructure.WarehouseIndex = 0;
			TaskServiceController controller = new TaskServiceController();
			controller.Init(infrastructure);
			// Mono's ServiceController has no service manager to ask whether the service runs (NotImplementedException),
			// so the connection the controller makes once the service manager reports it running is handed to it here
			typeof(TaskServiceController).GetField("_service", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, server);
			controller.CancelTask(service.WaitTaskID);

			ScheduledTaskRun run = service.WaitFor(service.WaitTaskID, TaskStateEnum.FINISHED).LastRun;
			Assert.Equal(TaskRunResultEnum.CANCELLED, run.TaskResult);
			Assert.Equal("stopped", run.LastErrorDesc);
		}
	}
}
