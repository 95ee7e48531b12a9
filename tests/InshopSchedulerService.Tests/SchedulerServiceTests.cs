using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
	/// A shop made by the installer's script (InstalledShop) with the scheduler's account, two backup tasks of the backup
	/// module (040) into a folder of their own, the exchange task asking the shop to rebuild its availability feed and
	/// two "TestTask" tasks, due in that order (the last one waits until it is stopped), the shop web services stand-in
	/// as the shop's server, and the service started on it (SchedulerServiceHost).
	/// </summary>
	public class RunningService : SchedulerServiceHost
	{
		public readonly BusinessCore Core;
		public readonly DBEngine Db;
		public readonly int FirstBackupTaskID, SecondBackupTaskID, FeedTaskID, RunTaskID, WaitTaskID;
		public readonly string ShopData = Path.Combine(Path.GetTempPath(), "scheduler-shop-" + Guid.NewGuid().ToString("N"));
		private readonly SoapListener shop;

		public RunningService()
		{
			string connection = InstalledShop.Create("scheduler_");
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(Root, "bin", "BusinessConfig"));
			Db = new DBEngine(connection);
			Core = new BusinessCore(Db, new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
			CreateServiceAccount(Core);
			Core.Login(ServiceUser, ServicePassword);
			// each backup into a folder of its own: both may run within the same second, which names the file
			Directory.CreateDirectory(Path.Combine(ShopData, "backups", "first"));
			Directory.CreateDirectory(Path.Combine(ShopData, "backups", "second"));
			FirstBackupTaskID = NewTask("first backup", "BackupTask", Path.Combine(ShopData, "backups", "first"), -4);
			SecondBackupTaskID = NewTask("second backup", "BackupTask", Path.Combine(ShopData, "backups", "second"), -3);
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
		public void DueBackupTasksOneAfterTheOtherEndWithTheirBackupFilesAndTheirResultsSaved()
		{
			foreach (int id in new[] { service.FirstBackupTaskID, service.SecondBackupTaskID })
			{
				ScheduledTaskRun run = service.WaitFor(id, TaskStateEnum.FINISHED).LastRun;
				Assert.Equal(TaskRunResultEnum.SUCCESS, run.TaskResult);
				// the run's phase is the backup file the task made: the scheduler saves it, and logs it, from the task's progress
				Assert.StartsWith(Path.Combine(service.ShopData, "backups"), run.Phase);
				Assert.True(File.Exists(run.Phase), run.Phase);
				Assert.Equal(1, Convert.ToInt32(service.Db.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM SCHED_ScheduledTaskLog WHERE strMessage = @message",
					new SqlParameter("@message", "Starting Phase: " + run.Phase))));
			}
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
		public void InstallerAnswersTheServiceInstalledAndStartedWhileTheServiceRuns()
		{
			service.WaitFor(service.RunTaskID, TaskStateEnum.FINISHED);
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(service.Root, "bin", "InshopSchedulerInstaller.exe") + "\" /ServiceStateRequired") { UseShellExecute = false };
			using (Process process = Process.Start(info))
			{
				Assert.True(process.WaitForExit(60000));
				Assert.Equal(11, process.ExitCode);
			}
		}

		[Fact]
		public void DesignerClientSeesTheServiceOverRemotingAndCancelsTheRunningTask()
		{
			service.WaitFor(service.WaitTaskID, TaskStateEnum.EXECUTING);
			// the client's channel, as the Designer has SchedulerClient.config beside itself
			RemotingConfiguration.Configure(Path.Combine(Path.GetDirectoryName(typeof(TaskServiceController).Assembly.Location), "SchedulerClient.config"), false);
			DesignerPaths paths = new DesignerPaths();
			paths.Log = Path.GetTempPath();
			DesignerInfrastructure infrastructure = new DesignerInfrastructure(null, null, null, service.Config, service.Core, null, paths, null, null, null, null, null);
			infrastructure.WarehouseIndex = 0;
			TaskServiceController controller = new TaskServiceController();
			// the service manager's answer (stubs/SchedulerServiceManager) says the service runs, so the client connects
			// to it; a first answer slower than the client waits is tried again by its timer
			controller.Init(infrastructure);
			DateTime end = DateTime.Now.AddSeconds(60);
			while (controller.ServiceStatus != ServiceStatusEnum.OK && DateTime.Now < end)
				System.Windows.Forms.Application.DoEvents();
			Assert.Equal(ServiceStatusEnum.OK, controller.ServiceStatus);

			ISchedulerServiceServer server = (ISchedulerServiceServer)Activator.GetObject(typeof(ISchedulerServiceServer), "tcp://localhost:2233/InshopSchedulerService.rem");
			FormDataEventArgs page = Assert.Single(server.DownloadAllPages());
			Assert.Equal("Scheduler test shop", page.Warehouse.ShopName);
			Assert.Equal("TestTask", page.currentTaskIdent);
			Assert.Equal("wait until cancelled", page.txActualTaskName);
			controller.CancelTask(service.WaitTaskID);

			ScheduledTaskRun run = service.WaitFor(service.WaitTaskID, TaskStateEnum.FINISHED).LastRun;
			Assert.Equal(TaskRunResultEnum.CANCELLED, run.TaskResult);
			Assert.Equal("stopped", run.LastErrorDesc);
		}
	}
}
