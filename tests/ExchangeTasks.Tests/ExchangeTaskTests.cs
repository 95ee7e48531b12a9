using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Money;
using Quaretix.InShop.DataExchange.DataConnectors.MoneySx;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.DataExchange.DataConnectors.UniversalXML;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.PohodaConnectors;
using Quaretix.InShop.Tests;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Stubs.ShopWebServices;
using Xunit;

// one scheduler service at a time: its remoting port (2233) is fixed
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks.Tests
{
	/// <summary>
	/// A shop made by the installer's script (InstalledShop) with the scheduler's account, and the shop web services
	/// stand-in as the shop's server; the fixtures of the connectors save their settings and tasks in it, then start the
	/// service on it.
	/// </summary>
	public abstract class ScheduledExchange : SchedulerServiceHost
	{
		public readonly BusinessCore Core;
		public readonly DBEngine Db;
		public readonly string Connection;
		public readonly string Data = Path.Combine(Path.GetTempPath(), "exchangetasks-" + Guid.NewGuid().ToString("N"));
		private readonly SoapListener shop;

		protected ScheduledExchange()
		{
			// the connectors' documents (the common documents of the registry, which the service inherits)
			CommonDocumentsFolder.Set(Path.Combine(Root, "registry"), Path.Combine(Data, "common"));
			Connection = InstalledShop.Create("exchangetasks_");
			Db = new DBEngine(Connection);
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(Root, "bin", "BusinessConfig"));
			Core = new BusinessCore(Db, new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
			CreateServiceAccount(Core);
			Core.Login(ServiceUser, ServicePassword);

			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			shop = new SoapListener(port);
			shop.Add(new ExchangeService(Path.Combine(Data, "shop"), "exchange", "exchange"));
			shop.Start();
			ShopAddress = "http://127.0.0.1:" + port;
		}

		/// <summary>The Designer's infrastructure on the settings of the service's account, where a connector module saves
		/// its connector's settings.</summary>
		protected DesignerInfrastructure ServiceAccountInfrastructure()
		{
			SQLConfig sqlConfig = new SQLConfig(Db);
			sqlConfig.AccountID = ServiceAccountID;
			sqlConfig.LoadConfig();
			SqlSettingsProvider.SqlConfig = sqlConfig;
			DesignerPaths paths = new DesignerPaths();
			paths.Log = Data;
			return new DesignerInfrastructure(Db, Core.LogModule, Core.Cache, Config, Core, null, paths, null, null, sqlConfig, null, null);
		}

		/// <summary>An import of the given agendas (ESTaskData: Str2 the agendas, Num2 bit 1 import, Num3 the mode), due in the
		/// given minutes.</summary>
		protected int NewTask(string name, string taskIdent, string agendas, int minutes)
		{
			ScheduledTask task = NewTaskDueIn(Core, name, taskIdent, minutes);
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

		public string[] CatalogueNumbers()
		{
			return Db.ExecuteDataset(CommandType.Text, "SELECT strCatalogueNumber FROM ProductBase ORDER BY strCatalogueNumber").Tables[0]
				.Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();
		}

		public string[] Usernames()
		{
			return Db.ExecuteDataset(CommandType.Text, "SELECT strUsername FROM Account").Tables[0].Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();
		}

		public override void Dispose()
		{
			base.Dispose();
			shop.Dispose();
			try { Directory.Delete(Data, true); } catch (IOException) { }
		}
	}

	/// <summary>
	/// The settings of the Pohoda connector saved as the Pohoda module saves them (a copy of the Pohoda stand-in with its
	/// accounting unit), three Pohoda exchange tasks due now (the first without agendas, the last an import of orders whose
	/// upload finds no configuration of the orders in the service's ExchangeClient/), a Money S4/S5 one and a Money S5 one
	/// run through the task of the ES exchange (ESExchange), whose connectors have no settings here, a Money S3 one run
	/// through it on the settings of the Money S3 stand-in, and a backup task due after them.
	/// </summary>
	public class ScheduledPohodaExchange : ScheduledExchange
	{
		public readonly int NoAgendaTaskID, ImportTaskID, NoUploadConfigTaskID, NoMoneySxSettingsTaskID, ESMoneyS5TaskID, ESMoneyS3TaskID, BackupTaskID, SortTaskID;
		private readonly string ordersUploadConfig;

		public ScheduledPohodaExchange()
		{
			SavePohodaSettings();
			NoAgendaTaskID = NewTask("Pohoda without agendas", "PohodaExchange", string.Empty, -2);
			ImportTaskID = NewTask("Pohoda import", "PohodaExchange", "CATALOGUE_CUSTOMERS", -1);
			ordersUploadConfig = Path.Combine(Root, "ExchangeClient", "orders_cfg.xml");
			File.Copy(ordersUploadConfig, ordersUploadConfig + ".away", true);
			File.Delete(ordersUploadConfig);
			NoUploadConfigTaskID = NewTask("Pohoda import of orders", "PohodaExchange", "ORDERS", -1);
			NoMoneySxSettingsTaskID = NewTask("Money S4/S5 without settings", "MoneySxExchange", "CATALOGUE_CUSTOMERS", -1);
			// the ES exchange runs the Money S5 task through its two-argument Run (ESTaskData: Str1 the ES)
			ESMoneyS5TaskID = NewTask("Money S5 through the ES exchange", "ESExchange", "CATALOGUE_CUSTOMERS", -1);
			ScheduledTask moneyS5 = new ScheduledTask(Core, ESMoneyS5TaskID);
			moneyS5.TaskBase.Str1 = "MONEYS5";
			moneyS5.Save();
			ESMoneyS3TaskID = NewTask("Money S3 through the ES exchange", "ESExchange", "CATALOGUE_CUSTOMERS", -1);
			ScheduledTask moneyS3 = new ScheduledTask(Core, ESMoneyS3TaskID);
			moneyS3.TaskBase.Str1 = "MONEY";
			moneyS3.Save();
			Directory.CreateDirectory(Path.Combine(Data, "backups"));
			ScheduledTask backup = NewTaskDueIn(Core, "backup after the import", "BackupTask", 0);
			backup.TaskBase.Str1 = Path.Combine(Data, "backups");
			backup.Save();
			BackupTaskID = backup.IDScheduledTask;
			ScheduledTask sort = NewTaskDueIn(Core, "Pohoda's logs into month folders", "SortExchangeData", 0);
			sort.TaskBase.Str1 = "Pohoda";
			sort.Save();
			SortTaskID = sort.IDScheduledTask;
			Start(Connection);
		}

		public override void Dispose()
		{
			base.Dispose();
			File.Copy(ordersUploadConfig + ".away", ordersUploadConfig, true);
			File.Delete(ordersUploadConfig + ".away");
		}

		/// <summary>
		/// A copy of the Pohoda stand-in as the installed program (PhDir.ini names its folders) and the connector's
		/// settings of the service's account: program, accounting unit, user, the stock items of the storage "Sklad"; so too
		/// a copy of the Money S3 stand-in (money.ini names its data folder) with the reader library of its helper and its
		/// connector's settings: program, agenda 01 of 2024, e-shop 1 with its folders.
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

			DesignerInfrastructure infrastructure = ServiceAccountInfrastructure();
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
			string moneyS3 = Path.Combine(Data, "MoneyS3");
			Directory.CreateDirectory(Path.Combine(moneyS3, "Solitea"));
			File.WriteAllText(Path.Combine(moneyS3, "Solitea", "MonS3Reader_32.dll"), "");
			Directory.CreateDirectory(Path.Combine(moneyS3, "Data", "Agenda01"));
			File.Copy(Path.Combine(bin, "MoneyS3", "Money.exe"), Path.Combine(moneyS3, "Money.exe"));
			foreach (string file in Directory.GetFiles(Path.Combine(bin, "MoneyS3", "Data", "Agenda01")))
				File.Copy(file, Path.Combine(moneyS3, "Data", "Agenda01", Path.GetFileName(file)));
			File.WriteAllText(Path.Combine(moneyS3, "money.ini"), "[Money]\nData=" + Path.Combine(moneyS3, "Data") + "\n");
			MoneyConnectorManagerSettings money = new MoneyConnectorManager(infrastructure, "0").Settings;
			money.MoneyAppPath = Path.Combine(moneyS3, "Money.exe");
			money.DllPath = Path.Combine(moneyS3, "Solitea");
			money.DataPath = Path.Combine(moneyS3, "Data");
			money.MoneyAgend = "01";
			money.MoneyYear = "2024";
			money.Password = "money";
			money.MoneyIShopID = 1;
			money.SourceDataLocation = Path.Combine(moneyS3, "Data", "eShop", "Export");
			money.TargetDataLocation = Path.Combine(moneyS3, "Data", "eShop", "Import");
			money.HomeCurrency = "CZK";
			money.Save();
			infrastructure.SQLConfig.ApplyChanges();
		}
	}

	/// <summary>
	/// The settings of the Money S4/S5 connector (a fresh database of the Money S4/S5 stand-in, stubs/MoneySxDatabase, and
	/// its e-shop) and of the universal XML connector (a local goods file) saved as their modules save them, and an import
	/// task of each due now.
	/// </summary>
	public class ScheduledMoneySxAndUniversalXMLExchange : ScheduledExchange
	{
		public readonly int MoneySxTaskID, UniversalXMLTaskID;

		public ScheduledMoneySxAndUniversalXMLExchange()
		{
			DesignerInfrastructure infrastructure = ServiceAccountInfrastructure();
			SqlConnectionStringBuilder money = new SqlConnectionStringBuilder(ShopTestDatabase.Create("MoneySx_", Path.Combine("stubs", "MoneySxDatabase")));
			MoneySxConnectorManagerSettings moneySx = new MoneySxConnectorManager(infrastructure, "0").Settings;
			moneySx.SQLServerName = money.DataSource;
			moneySx.SQLInstanceName = string.Empty;
			moneySx.SQLLocalAtribute = false;
			moneySx.SQLAuthorization = true;
			moneySx.SQLID = money.UserID;
			moneySx.SQLPassword = money.Password;
			moneySx.SQLDB = money.InitialCatalog;
			moneySx.eShopGUID = "6f1d7e2a-3b4c-4d5e-8f90-a1b2c3d4e5f6";
			moneySx.eShopName = "ESHOP";
			moneySx.ExportUserID = "9a9b9c9d-0000-0000-0000-000000000001";
			moneySx.ExportSchemaKodCustommer = "eshop_adr";
			moneySx.ExportSchemaKodOrder = "eshop_obj";
			moneySx.SourceFileLocationFromDB = Path.Combine(Data, "moneysx-files");
			// the customers are not told apart by address keys
			moneySx.UseAdrKeyCustomer = false;
			moneySx.UseAdrKeySendNews = false;
			moneySx.HomeCurrency = "CZK";
			moneySx.Save();

			string goods = Path.Combine(Data, "goods.xml");
			Directory.CreateDirectory(Data);
			File.WriteAllText(goods, "<products><product code=\"KRE-01\" name=\"Křeslo\"/><product code=\"LAV-01\" name=\"Lavice\"/></products>");
			UniversalXMLConnectorManagerSettingsIndividual universalXML = new UniversalXMLConnectorManager(infrastructure, "0").Settings;
			universalXML.Address = goods;
			universalXML.HomeCurrency = "CZK";
			universalXML.Save();
			infrastructure.SQLConfig.ApplyChanges();

			MoneySxTaskID = NewTask("Money S4/S5 import", "MoneySxExchange", "CATALOGUE_CUSTOMERS", -1);
			UniversalXMLTaskID = NewTask("Universal XML import", "UniversalXMLExchange", "CATALOGUE", -1);
			Start(Connection);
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
			string[] numbers = service.CatalogueNumbers();
			Assert.True(numbers.Contains("STL-01") && numbers.Contains("ZID-01"), run.TaskResult + " " + run.Phase + ": " + run.LastErrorDesc + "\n" + service.ServiceLog());
			Assert.DoesNotContain("SRB-01", numbers);
			Assert.Contains("jana@example.cz", service.Usernames());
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
		public void SortExchangeDataDueAfterTheImportMovesTheImportsLogFolderIntoItsMonthFolder()
		{
			// the run's context is the connector's log folder of the run (dd-MM-yyyy-HH-mm-ss), which the sort moves
			string context = service.LastRun(service.ImportTaskID).ResultContext;
			ScheduledTaskRun sort = service.LastRun(service.SortTaskID);
			Assert.Equal(TaskRunResultEnum.SUCCESS, sort.TaskResult);
			string logs = Path.Combine(service.Data, "common", "InShop4", "Datové konektory", "PohodaConnector", "Logovací služba");
			string[] parts = context.Split('-');
			Assert.True(Directory.Exists(Path.Combine(logs, parts[1] + "-" + parts[2], context)), context);
			Assert.False(Directory.Exists(Path.Combine(logs, context)));
		}

		[Fact]
		public void PohodaImportWhoseUploadFailsToStartEndsWithThatFailure()
		{
			ScheduledTaskRun run = service.LastRun(service.NoUploadConfigTaskID);
			Assert.Equal(TaskRunResultEnum.FAILED, run.TaskResult);
			Assert.Contains("orders_cfg.xml", run.LastErrorDesc);
			Assert.Equal(TaskRunResultEnum.SUCCESS, service.LastRun(service.BackupTaskID).TaskResult);
		}

		[Fact]
		public void PohodaTaskWithoutAgendasEndsMisconfigured()
		{
			ScheduledTaskRun run = service.LastRun(service.NoAgendaTaskID);
			Assert.Equal(TaskRunResultEnum.MISCONFIGURED, run.TaskResult);
			Assert.Contains("Není zvolena žádná agenda", run.LastErrorDesc);
		}

		[Fact]
		public void MoneySxTaskWithoutItsConnectorSettingsEndsMisconfigured()
		{
			ScheduledTaskRun run = service.LastRun(service.NoMoneySxSettingsTaskID);
			Assert.Equal(TaskRunResultEnum.MISCONFIGURED, run.TaskResult);
			// the connector's setuper finds no database and no e-shop of Money in the configuration written from the settings
			Assert.Contains("Nejsou nastaveny potřebné parametry pro spojení s ES", run.LastErrorDesc);
		}

		[Fact]
		public void MoneyS5TaskRunThroughTheESExchangeWithoutItsConnectorSettingsEndsCancelledForThem()
		{
			ScheduledTaskRun run = service.LastRun(service.ESMoneyS5TaskID);
			// the exchange's form checks the connector's configuration first: a configuration problem counts as cancelled
			Assert.True(run.TaskResult == TaskRunResultEnum.CANCELLED, run.TaskResult + " " + run.Phase + ": " + run.LastErrorDesc);
			Assert.Contains("Nejsou nastaveny potřebné parametry pro spojení s Money S5", run.LastErrorDesc);
		}

		[Fact]
		public void MoneyS3TaskRunThroughTheESExchangeImportsUpToTheUploadAsThePohodaImportDoes()
		{
			ScheduledTaskRun run = service.LastRun(service.ESMoneyS3TaskID);
			// the import ran; the upload after it is refused for the shop's licence, as in the Pohoda import
			Assert.True(run.TaskResult == TaskRunResultEnum.NOT_SET, run.TaskResult + " " + run.Phase + ": " + run.LastErrorDesc);
			Assert.Contains("pokus o odeslání dat na server zamítnut", run.LastErrorDesc);
		}
	}

	public class MoneySxAndUniversalXMLTaskTests : IClassFixture<ScheduledMoneySxAndUniversalXMLExchange>
	{
		private readonly ScheduledMoneySxAndUniversalXMLExchange service;

		public MoneySxAndUniversalXMLTaskTests(ScheduledMoneySxAndUniversalXMLExchange service)
		{
			this.service = service;
		}

		[Fact]
		public void DueMoneySxTaskIsRunByTheServiceThroughItsConnectorModuleAndImportsTheArticlesAndTheCustomerOfTheEShop()
		{
			ScheduledTaskRun run = service.LastRun(service.MoneySxTaskID);
			string[] numbers = service.CatalogueNumbers();
			Assert.True(numbers.Contains("STL-01") && numbers.Contains("ZID-01"), run.TaskResult + " " + run.Phase + ": " + run.LastErrorDesc + "\n" + service.ServiceLog());
			// the article's name where the product keeps it
			Assert.Equal("Stůl", service.Core.GetProduct("STL-01").Name);
			Assert.Contains("jana@example.cz", service.Usernames());
		}

		[Fact]
		public void DueUniversalXMLTaskImportsTheGoodsOfItsFile()
		{
			ScheduledTaskRun run = service.LastRun(service.UniversalXMLTaskID);
			string[] numbers = service.CatalogueNumbers();
			Assert.True(numbers.Contains("KRE-01") && numbers.Contains("LAV-01"), run.TaskResult + " " + run.Phase + ": " + run.LastErrorDesc + "\n" + service.ServiceLog());
			// the goods' name where the product keeps it
			Assert.Equal("Křeslo", service.Core.GetProduct("KRE-01").Name);
		}
	}
}
