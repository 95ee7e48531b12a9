using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
using Stubs.ShopWebServices;
using Xunit;

namespace Quaretix.InShop.Modules.Scheduler.Service.Tests
{
	/// <summary>
	/// A shop database with the scheduler's account, the exchange task asking the shop to rebuild its availability feed
	/// and two "TestTask" tasks due now (the second one waits until it is stopped), the shop web services stand-in as
	/// the shop's server, and the service started on it (SchedulerServiceHost).
	/// </summary>
	public class RunningService : SchedulerServiceHost
	{
		public readonly BusinessCore Core;
		public readonly int FeedTaskID, RunTaskID, WaitTaskID;
		public readonly string ShopData = Path.Combine(Path.GetTempPath(), "scheduler-shop-" + Guid.NewGuid().ToString("N"));
		private readonly SoapListener shop;

		public RunningService()
		{
			string connection = ShopTestDatabase.Create("scheduler_");
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(Root, "bin", "BusinessConfig"));
			Core = new BusinessCore(new DBEngine(connection), new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
			CreateServiceAccount(Core);
			Core.Login(ServiceUser, ServicePassword);
			// the exchange task is due first, the test tasks after it
			FeedTaskID = NewTask("availability feed", "GenerateAvailabilityFeed", string.Empty, -2);
			RunTaskID = NewTask("run now", "TestTask", string.Empty, -1);
			WaitTaskID = NewTask("wait until cancelled", "TestTask", "wait", -1);

			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			shop = new SoapListener(port);
			shop.Add(new ExchangeService(ShopData, "exchange", "exchange"));
			shop.Start();
			ShopAddress = "http://127.0.0.1:" + port;
			Start(connection);
		}

		private int NewTask(string name, string taskIdent, string str1, int minutes)
		{
			ScheduledTask task = NewTaskDueIn(Core, name, taskIdent, minutes);
			task.TaskBase.Str1 = str1;
			task.Save();
			return task.IDScheduledTask;
		}

		/// <summary>The task as saved, once its last run has reached the given state; fails after two minutes.</summary>
		public ScheduledTask WaitFor(int idScheduledTask, TaskStateEnum state)
		{
			return WaitFor(Core, idScheduledTask, state);
		}

		public override void Dispose()
		{
			base.Dispose();
			shop.Dispose();
		}
	}

	public class SchedulerServiceTests : IClassFixture<RunningService>
	{
		private readonly RunningService service;

		public SchedulerServiceTests(RunningService service)
		{
			this.service = service;
		}

		[Fact]
		public void DueExchangeTaskOfExchangeTasksAsksTheShopForItsAvailabilityFeedAndItsResultIsSaved()
		{
			ScheduledTaskRun run = service.WaitFor(service.FeedTaskID, TaskStateEnum.FINISHED).LastRun;
			Assert.Equal(TaskRunResultEnum.SUCCESS, run.TaskResult);
			Assert.Contains("ForceGenerateAvailabilityFeed", File.ReadAllText(Path.Combine(service.ShopData, "commands.log")));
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
			Assert.Equal("TestTask", page.currentTaskIdent);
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
