using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.PohodaConnectors;
using Quaretix.InShop.Tests;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Stubs.ShopWebServices;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks.Tests
{
	/// <summary>
	/// A shop made by the installer's script (InstalledShop) with the scheduler's account, the settings of the Pohoda
	/// connector saved in it as the Pohoda module saves them (a copy of the Pohoda stand-in with its accounting unit), two
	/// Pohoda exchange tasks due now (the first without agendas) and a backup task due after them, the shop web services
	/// stand-in as the shop's server, and the service started on it.
	/// </summary>
	public class ScheduledPohodaExchange : SchedulerServiceHost
	{
		public readonly BusinessCore Core;
		public readonly DBEngine Db;
		public readonly int NoAgendaTaskID, ImportTaskID, BackupTaskID;
		public readonly string Data = Path.Combine(Path.GetTempPath(), "exchangetasks-" + Guid.NewGuid().ToString("N"));
		private readonly SoapListener shop;

		public ScheduledPohodaExchange()
		{
			// the connectors' documents (the local application data under Mono), which the service inherits
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Data, "userdata"));
			string connection = InstalledShop.Create("exchangetasks_");
			Db = new DBEngine(connection);
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(Root, "bin", "BusinessConfig"));
			Core = new BusinessCore(Db, new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
			CreateServiceAccount(Core);
			Core.Login(ServiceUser, ServicePassword);
			SavePohodaSettings();

			NoAgendaTaskID = NewTask("Pohoda without agendas", string.Empty, -2);
			ImportTaskID = NewTask("Pohoda import", "CATALOGUE_CUSTOMERS", -1);
			Directory.CreateDirectory(Path.Combine(Data, "backups"));
			ScheduledTask backup = NewTaskDueIn(Core, "backup after the import", "BackupTask", 0);
			backup.TaskBase.Str1 = Path.Combine(Data, "backups");
			backup.Save();
			BackupTaskID = backup.IDScheduledTask;

			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			shop = new SoapListener(port);
			shop.Add(new ExchangeService(Path.Combine(Data, "shop"), "exchange", "exchange"));
			shop.Start();
			ShopAddress = "http://127.0.0.1:" + port;
			Start(connection);
		}

		/// <summary>
		/// A copy of the Pohoda stand-in as the installed program (PhDir.ini names its folders) and the connector's
		/// settings of the service's account: program, accounting unit, user, the stock items of the storage "Sklad".
		/// </summary>
		private void SavePohodaSettings()
		{
			string pohoda = Path.Combine(Data, "Pohoda");
			string bin = Path.GetDirectoryName(typeof(ScheduledPohodaExchange).Assembly.Location);
			Directory.CreateDirectory(Path.Combine(pohoda, "Data"));
			Directory.CreateDirectory(Path.Combine(pohoda, "Log"));
			File.Copy(Path.Combine(bin, "Pohoda", "Pohoda.exe"), Path.Combine(pohoda, "Pohoda.exe"));
			foreach (string file in Directory.GetFiles(Path.Combine(bin, "Pohoda", "Data")))
				File.Copy(file, Path.Combine(pohoda, "Data", Path.GetFileName(file)));
			File.WriteAllText(Path.Combine(pohoda, "PhDir.ini"), "[Dirs]\nData=" + Path.Combine(pohoda, "Data") + "\nLog=" + Path.Combine(pohoda, "Log") + "\n");

			SQLConfig sqlConfig = new SQLConfig(Db);
			sqlConfig.AccountID = ServiceAccountID;
			sqlConfig.LoadConfig();
			SqlSettingsProvider.SqlConfig = sqlConfig;
			DesignerPaths paths = new DesignerPaths();
			paths.Log = Data;
			DesignerInfrastructure infrastructure = new DesignerInfrastructure(Db, Core.LogModule, Core.Cache, Config, Core, null, paths, null, null, sqlConfig, null, null);
			PohodaConnectorManagerSettings settings = new PohodaConnectorManager(infrastructure, "0").Settings;
			settings.AppPath = Path.Combine(pohoda, "Pohoda.exe");
			settings.DataFile = "StwPh_12345678_2024.xml";
			settings.Ico = "12345678";
			settings.User = "Admin";
			settings.Password = "pohoda";
			settings.ProductImportRequestType = ProductImportRequestTypes.ByStockName;
			settings.ProductImportRequestValue = "Sklad";
			settings.HomeCurrency = "CZK";
			settings.Save();
			sqlConfig.ApplyChanges();
		}

		/// <summary>A Pohoda import of the given agendas (ESTaskData: Str2 the agendas, Num2 bit 1 import, Num3 the mode), due now.</summary>
		private int NewTask(string name, string agendas, int minutes)
		{
			ScheduledTask task = NewTaskDueIn(Core, name, "PohodaExchange", minutes);
			task.TaskBase.Str2 = agendas;
			task.TaskBase.Num2 = 1;
			task.TaskBase.Num3 = (int)Mode.All;
			task.Save();
			return task.IDScheduledTask;
		}

		public ScheduledTaskRun LastRun(int idScheduledTask)
		{
			return WaitFor(Core, idScheduledTask, TaskStateEnum.FINISHED).LastRun;
		}

		public override void Dispose()
		{
			base.Dispose();
			shop.Dispose();
			try { Directory.Delete(Data, true); } catch (IOException) { }
		}
	}

	public class ExchangeTaskTests : IClassFixture<ScheduledPohodaExchange>
	{
		private readonly ScheduledPohodaExchange service;

		public ExchangeTaskTests(ScheduledPohodaExchange service)
		{
			this.service = service;
		}

		[Fact]
		public void DuePohodaTaskIsRunByTheServiceThroughTheConnectorModuleAndImportsTheStorageAndTheAddressBook()
		{
			ScheduledTaskRun run = service.LastRun(service.ImportTaskID);
			string[] numbers = service.Db.ExecuteDataset(CommandType.Text, "SELECT strCatalogueNumber FROM ProductBase ORDER BY strCatalogueNumber").Tables[0]
				.Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();
			Assert.True(numbers.Contains("STL-01") && numbers.Contains("ZID-01"), run.TaskResult + " " + run.Phase + ": " + run.LastErrorDesc + "\n" + service.ServiceLog());
			Assert.DoesNotContain("SRB-01", numbers);
			Assert.Contains("jana@example.cz", service.Db.ExecuteDataset(CommandType.Text, "SELECT strUsername FROM Account").Tables[0].Rows.Cast<DataRow>().Select(r => (string)r[0]));
			// the run's context is the connector's log folder of the run (ExchangeTasksModule.ShowTaskRunResult opens it)
			Assert.True(Directory.Exists(Path.Combine(service.Data, "userdata", "InShop", "DataConnectors", "PohodaConnector", "Log", run.ResultContext)), run.ResultContext);
			// the task sends the imported changes to the shop afterwards (AfterImportSendToServer): the upload checks the
			// shop's licence, which can't be had here, so it is refused and the run ends with that refusal, unmapped
			Assert.Equal(TaskRunResultEnum.NOT_SET, run.TaskResult);
			Assert.Contains("pokus o odeslání dat na server zamítnut", run.LastErrorDesc);
		}

		[Fact]
		public void TaskDueAfterTheImportWhoseUploadIsRefusedStillRuns()
		{
			Assert.Contains("pokus o odeslání dat na server zamítnut", service.LastRun(service.ImportTaskID).LastErrorDesc);
			ScheduledTaskRun run = service.LastRun(service.BackupTaskID);
			Assert.Equal(TaskRunResultEnum.SUCCESS, run.TaskResult);
			Assert.True(File.Exists(run.Phase), run.Phase);
		}

		[Fact]
		public void PohodaTaskWithoutAgendasEndsMisconfigured()
		{
			ScheduledTaskRun run = service.LastRun(service.NoAgendaTaskID);
			Assert.Equal(TaskRunResultEnum.MISCONFIGURED, run.TaskResult);
			Assert.Contains("Není zvolena žádná agenda", run.LastErrorDesc);
		}
	}
}
