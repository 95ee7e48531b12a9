using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Tests
{
	/// <summary>
	/// The scheduler service (InshopSchedulerService.exe) under mono-service on one shop database: its account in the
	/// shop, the shop in the config of the tests' application root (bin/Debug/Scheduler/bin next to the tests, named
	/// bin as the Designer's is, where the test project lays out bin/ with the service and Modules/ with the task
	/// modules); stopped again (SIGTERM, as mono-service is told to stop) by Dispose.
	/// </summary>
	public class SchedulerServiceHost : IDisposable
	{
		// the account and password the service signs in to every shop with (Infrastructures.isTaskSupportInWarehouse)
		public const string ServiceUser = "shopadmin", ServicePassword = "<ZSS_PASSWORD>";
		public readonly string Root = Path.Combine(Path.GetDirectoryName(typeof(SchedulerServiceHost).Assembly.Location), "Scheduler", "bin");
		public readonly ConfigManager Config = new ConfigManager();
		/// <summary>WWW address of the shop (its web services, e.g. the stand-in's http://127.0.0.1:port); empty: none.</summary>
		public string ShopAddress = string.Empty;
		public int ServiceAccountID { get; private set; }
		private Process service;

		/// <summary>The account the service signs in to the shop with, in the shop of the business core.</summary>
		public void CreateServiceAccount(BusinessCore core)
		{
			Account account = core.CreateAccount();
			account.Username = ServiceUser;
			account.Password = ServicePassword;
			account.IDRole = (int)EnumRole.Admin;
			account.Save();
			ServiceAccountID = account.IDAccount;
		}

		/// <summary>A task timed once only, due the given minutes from now (negative: already due); the caller sets its
		/// data and saves it.</summary>
		public static ScheduledTask NewTaskDueIn(BusinessCore core, string name, string taskIdent, int minutes)
		{
			ScheduledTask task = new ScheduledTask(core);
			task.Name = name;
			task.TaskIdent = taskIdent;
			TaskTiming timing = new TaskTiming(core);
			timing.TimingType = TimingTypeEnum.OnceOnly;
			timing.PeriodUnit = PeriodUnitEnum.Minute;
			timing.Period = 0;
			timing.BaseDateTime = DateTime.Now.AddMinutes(minutes);
			task.TaskTiming = timing;
			return task;
		}

		/// <summary>Starts the service on the shop of the connection.</summary>
		public void Start(string connectionString)
		{
			SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder(connectionString);
			Directory.CreateDirectory(Path.Combine(Root, "Config"));
			File.WriteAllText(Path.Combine(Root, "Config", "config.xml"), string.Format(ConfigTemplate, connection.DataSource, connection.InitialCatalog, connection.UserID, connection.Password, ShopAddress));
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

		/// <summary>The task as saved, once its last run has reached the given state; fails after two minutes.</summary>
		public ScheduledTask WaitFor(BusinessCore core, int idScheduledTask, TaskStateEnum state)
		{
			DateTime end = DateTime.Now.AddMinutes(2);
			while (true)
			{
				core.Cache.ClearCache(true);
				ScheduledTask task = new ScheduledTask(core, idScheduledTask);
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

		public virtual void Dispose()
		{
			if (service != null && !service.HasExited)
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
  <Section Name=""Shop.Connection.0"">
    <Value Key=""WWWAddress"">{4}</Value>
  </Section>
</Config>";
	}
}
