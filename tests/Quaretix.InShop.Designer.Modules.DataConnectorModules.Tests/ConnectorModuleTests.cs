using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Money;
using Quaretix.InShop.DataExchange.DataConnectors.MoneyS5;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.PohodaConnectors;
using Quaretix.InShop.Tests;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModules.Tests
{
	/// <summary>
	/// The connector modules as the Designer loads them, and their ViewRunning pages run the way the scheduler's
	/// exchange tasks (105) run them without a window: a connector manager of the warehouse, its settings, the
	/// configuration generated from them, StartExchange(true) and the window messages pumped until ExchangeCompleted.
	/// </summary>
	[Collection("Designer")]
	public class ConnectorModuleTests
	{
		private readonly ConnectorDesigner designer;

		public ConnectorModuleTests(ConnectorDesigner designer)
		{
			this.designer = designer;
		}

		/// <summary>
		/// The three programs' address books hold the same customer (her e-mail the account's unique user name) and the
		/// same goods: each test imports into a shop without customers and without the goods' names.
		/// </summary>
		private void RemoveCustomers()
		{
			designer.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text, "DELETE FROM Account WHERE intIDRole = " + (int)EnumRole.Customer);
			designer.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text, "DELETE FROM ProductBaseLangAttrs");
		}

		private string[] CatalogueNumbers()
		{
			return designer.Query("SELECT strCatalogueNumber FROM ProductBase ORDER BY strCatalogueNumber").Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();
		}

		private string[] Usernames()
		{
			return designer.Query("SELECT strUsername FROM Account WHERE intIDRole = " + (int)EnumRole.Customer + " ORDER BY strUsername").Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();
		}

		[Fact]
		public void TheThreeModulesLoadWithTheirAgendaTreeItems()
		{
			string[] names = designer.Manager.Modules.Select(m => m.ModuleName).ToArray();
			Assert.Contains("PohodaConnectorModule", names);
			Assert.Contains("MoneyConnectorModule", names);
			Assert.Contains("MoneyS5ConnectorModule", names);
			int[] items = designer.Manager.TreeItems.Items.Cast<TreeItemInfo>().Select(i => i.ItemID).ToArray();
			Assert.Contains(100510, items);
			Assert.Contains(100511, items);
			Assert.Contains(100512, items);
		}

		/// <summary>The import ended well and brought the two goods with their names and the customer of the stand-in.</summary>
		private void AssertImported(ResultData result)
		{
			Assert.True(result.Result == EnumFinishState.OK, result.Result + ": " + result.Error + string.Join(" | ", result.Errors.Select(e => e.Message)));
			Assert.Contains("STL-01", CatalogueNumbers());
			Assert.Contains("ZID-01", CatalogueNumbers());
			// the goods' name where the product keeps it
			Assert.Equal("Stůl", designer.Infrastructure.BusinessCore.GetProduct("STL-01").Name);
			Assert.Contains("jana@example.cz", Usernames());
		}

		/// <summary>The connector's phase ended in the error the connector reported.</summary>
		private static void AssertConnectorError(ResultData result, string message)
		{
			Assert.Equal(EnumFinishState.FSTAT_ErrorLocal, result.Result);
			Assert.Equal("ESExchange", result.Phase);
			Assert.Equal("Datovy konektor: " + message, result.Error.Message);
		}

		[Fact]
		public void PohodaViewRunningImportsTheStockOfAStorageAndTheAddressBook()
		{
			RemoveCustomers();
			AssertImported(ExchangeTask.Run(new PohodaConnectorModule.ViewRunning { Infrastructure = designer.Infrastructure }, ExchangeTask.Pohoda(designer, "pohoda"), true));
			Assert.DoesNotContain("SRB-01", CatalogueNumbers());
		}

		[Fact]
		public void PohodaViewRunningReportsAFailedLoginIntoTheAccountingUnit()
		{
			// the program's log of the refused login, as the connector reads it
			AssertConnectorError(ExchangeTask.Run(new PohodaConnectorModule.ViewRunning { Infrastructure = designer.Infrastructure }, ExchangeTask.Pohoda(designer, "wrong"), true),
				"Nepodařilo se přihlásit do účetní jednotky StwPh_12345678_2024.xml.");
		}

		[Fact]
		public void MoneyS3ViewRunningImportsTheStockCardsAndTheAddressBookOfTheAgenda()
		{
			RemoveCustomers();
			AssertImported(ExchangeTask.Run(new MoneyConnectorModule.ViewRunning { Infrastructure = designer.Infrastructure }, ExchangeTask.MoneyS3(designer, "Money.exe"), true));
		}

		[Fact]
		public void MoneyS3ViewRunningReportsAWrongPathOfTheProgram()
		{
			// the connector's process provider cannot start the program
			AssertConnectorError(ExchangeTask.Run(new MoneyConnectorModule.ViewRunning { Infrastructure = designer.Infrastructure }, ExchangeTask.MoneyS3(designer, "NoMoney.exe"), true),
				"Connection problem - test failed");
		}

		[Fact]
		public void MoneyS5ViewRunningImportsTheArticlesAndCustomersOfTheEShopViews()
		{
			RemoveCustomers();
			AssertImported(ExchangeTask.Run(new MoneyS5ConnectorModule.ViewRunning { Infrastructure = designer.Infrastructure }, ExchangeTask.MoneyS5(designer, null), true));
		}

		/// <summary>
		/// Each module's settings page as the Designer shows it from the agenda tree (ModuleManager.ShowModule into the
		/// client area), its connection set up before so that no finder opens; closing it saves the settings.
		/// </summary>
		[Theory]
		[InlineData("PohodaConnectorModule")]
		[InlineData("MoneyConnectorModule")]
		[InlineData("MoneyS5ConnectorModule")]
		public void TheModuleWindowOpensInTheClientArea(string module)
		{
			ExchangeTask.SaveConnection(designer, module);
			ModuleInfo info = designer.Manager.GetModuleInfo(module);
			using (Form form = new Form { Width = 1100, Height = 800 })
			{
				Panel area = new Panel { Dock = DockStyle.Fill };
				form.Controls.Add(area);
				form.Show();
				ModuleManager.ClientAreaNeeded clientArea = (object sender, DesignerModuleLayoutType layout, ref ScrollableControl parent) => parent = area;
				designer.Manager.OnClientAreaNeeded += clientArea;
				try
				{
					designer.Manager.ShowModule(info.ModuleUniqueID);
					// the manager puts the page into the client area on its timer's tick
					Assert.True(ConnectorDesigner.WaitFor(() => info.ModuleInstance.ClientInstance.Parent == area, 10));
					Assert.True(info.ModuleInstance.ClientInstance.Visible);
				}
				finally
				{
					designer.Manager.OnClientAreaNeeded -= clientArea;
					designer.Manager.DisposeModuleInstance(info.ModuleUniqueID);
				}
			}
		}

		/// <summary>
		/// Money S3's settings saved with the stocks of several storerooms joined: its settings page offers the
		/// storeroom mapping tab.
		/// </summary>
		[Fact]
		public void MoneyS3SettingsWithJoinedStoreroomsShowTheStoreroomMapping()
		{
			MoneyConnectorManager manager = ExchangeTask.MoneyS3(designer, "Money.exe");
			manager.Settings.JoinDifferentStore = true;
			manager.GenerateConfig();
			manager.ConnectorSettings.Save();
			ModuleInfo info = designer.Manager.GetModuleInfo("MoneyConnectorModule");
			using (Form form = new Form { Width = 1100, Height = 800 })
			{
				Panel area = new Panel { Dock = DockStyle.Fill };
				form.Controls.Add(area);
				form.Show();
				ModuleManager.ClientAreaNeeded clientArea = (object sender, DesignerModuleLayoutType layout, ref ScrollableControl parent) => parent = area;
				designer.Manager.OnClientAreaNeeded += clientArea;
				try
				{
					designer.Manager.ShowModule(info.ModuleUniqueID);
					Assert.True(ConnectorDesigner.WaitFor(() => info.ModuleInstance.ClientInstance.Parent == area, 10));
					TabControl tabs = (TabControl)info.ModuleInstance.ClientInstance.Controls.Find("tcMoneySettings", true).Single();
					Assert.Contains(tabs.TabPages.Cast<TabPage>(), p => p.Name == "tpMappingStorerooms");
				}
				finally
				{
					designer.Manager.OnClientAreaNeeded -= clientArea;
					designer.Manager.DisposeModuleInstance(info.ModuleUniqueID);
					manager.Settings.JoinDifferentStore = false;
					manager.ConnectorSettings.Save();
				}
			}
		}
	}

	/// <summary>The scheduler's way of running a ViewRunning page and the accounting programs' stand-ins with the modules'
	/// settings of them (kept out of the test class, whose signatures xunit reads before the modules' types resolve).</summary>
	internal static class ExchangeTask
	{
		/// <summary>
		/// Runs the page as BaseExchangeTask.Run of the scheduler does: configuration from the settings, the direction,
		/// a scheduled invocation, StartExchange(true), then the messages pumped until the page reports the end.
		/// </summary>
		public static ResultData Run<TManager>(IESExecutorControl<TManager> page, TManager manager, bool import) where TManager : DataConnectorManager
		{
			page.ConnectorManager = manager;
			page.Import = import;
			page.Export = !import;
			ValidResult valid = manager.GenerateConfig();
			Assert.True(valid.IsValid, string.Join("; ", valid));
			page.InvokeInfo = new ExchangeInvokeInfo(1, 1, "connector module test");
			ResultData result = null;
			page.ExchangeCompleted += r => result = r;
			page.StartExchange(true);
			Assert.True(ConnectorDesigner.WaitFor(() => result != null, 300), "the exchange did not end");
			return result;
		}

		/// <summary>What the tests import: all goods and customers (no orders, no upload to the shop), CZK the program's
		/// home currency.</summary>
		private static void ImportCatalogueAndCustomers(DataConnectorSettings settings)
		{
			settings.HomeCurrency = "CZK";
			settings.ImportProducts = true;
			settings.ImportProductsChanges = false;
			settings.ImportAccounts = true;
			settings.ImportAccountsChanges = false;
			settings.ImportOrders = false;
			settings.ImportStore = false;
			settings.AfterImportSendToServer = false;
		}

		/// <summary>The connection settings of the module's connector saved (as its settings page would).</summary>
		public static void SaveConnection(ConnectorDesigner designer, string module)
		{
			DataConnectorManager manager = module == "PohodaConnectorModule" ? (DataConnectorManager)Pohoda(designer, "pohoda")
				: module == "MoneyConnectorModule" ? (DataConnectorManager)MoneyS3(designer, "Money.exe") : MoneyS5(designer, null);
			manager.GenerateConfig();
			manager.ConnectorSettings.Save();
		}

		/// <summary>A folder of its own for one accounting program's copy.</summary>
		public static string NewFolder(ConnectorDesigner designer, string prefix)
		{
			string dir = Path.Combine(designer.Root, prefix + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static void CopyDirectory(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
			foreach (string dir in Directory.GetDirectories(from))
				CopyDirectory(dir, Path.Combine(to, Path.GetFileName(dir)));
		}

		/// <summary>
		/// A copy of the Pohoda stand-in as the installed program with its accounting unit (PhDir.ini names its folders)
		/// and the module's settings of the connection: program, accounting unit, user; what to import.
		/// </summary>
		public static PohodaConnectorManager Pohoda(ConnectorDesigner designer, string password)
		{
			string dir = NewFolder(designer, "pohoda-");
			CopyDirectory(Path.Combine(ConnectorDesigner.Bin, "Pohoda"), Path.Combine(dir, "Pohoda"));
			Directory.CreateDirectory(Path.Combine(dir, "Pohoda", "Log"));
			File.WriteAllText(Path.Combine(dir, "Pohoda", "PhDir.ini"), "[Dirs]\nData=" + Path.Combine(dir, "Pohoda", "Data") + "\nLog=" + Path.Combine(dir, "Pohoda", "Log") + "\n");

			PohodaConnectorManager manager = new PohodaConnectorManager(designer.Infrastructure, designer.Infrastructure.WarehouseIndex.ToString());
			PohodaConnectorManagerSettings settings = manager.Settings;
			settings.AppPath = Path.Combine(dir, "Pohoda", "Pohoda.exe");
			settings.DataFile = "StwPh_12345678_2024.xml";
			settings.Ico = "12345678";
			settings.User = "Admin";
			settings.Password = password;
			// the stock items of the storage "Sklad" (the unit's third item is in "Dilna")
			settings.ProductImportRequestType = ProductImportRequestTypes.ByStockName;
			settings.ProductImportRequestValue = "Sklad";
			ImportCatalogueAndCustomers(settings);
			return manager;
		}

		/// <summary>
		/// A copy of the Money S3 stand-in as the installed program (money.ini beside it names its data folder) with
		/// the reader library of its helper, and the module's settings: program, agenda 01 of 2024, e-shop 1 with its
		/// folders, the home currency; what to import.
		/// </summary>
		public static MoneyConnectorManager MoneyS3(ConnectorDesigner designer, string programName)
		{
			string dir = NewFolder(designer, "moneys3-");
			string data = Path.Combine(dir, "Money", "Data");
			CopyDirectory(Path.Combine(ConnectorDesigner.Bin, "MoneyS3", "Data"), data);
			File.Copy(Path.Combine(ConnectorDesigner.Bin, "MoneyS3", "Money.exe"), Path.Combine(dir, "Money", "Money.exe"));
			File.WriteAllText(Path.Combine(dir, "Money", "money.ini"), "[Money]\nData=" + data + "\n");
			Directory.CreateDirectory(Path.Combine(dir, "Solitea"));
			File.WriteAllText(Path.Combine(dir, "Solitea", "MonS3Reader_32.dll"), "");

			MoneyConnectorManager manager = new MoneyConnectorManager(designer.Infrastructure, designer.Infrastructure.WarehouseIndex.ToString());
			MoneyConnectorManagerSettings settings = manager.Settings;
			settings.MoneyAppPath = Path.Combine(dir, "Money", programName);
			settings.DllPath = Path.Combine(dir, "Solitea");
			settings.DataPath = data;
			settings.MoneyAgend = "01";
			settings.MoneyYear = "2024";
			settings.Password = "money";
			settings.MoneyIShopID = 1;
			settings.SourceDataLocation = Path.Combine(data, "eShop", "Export");
			settings.TargetDataLocation = Path.Combine(data, "eShop", "Import");
			ImportCatalogueAndCustomers(settings);
			return manager;
		}

		/// <summary>
		/// A fresh Money S5 database (the stand-in's e-shop views, stubs/MoneySxDatabase) and the module's settings of
		/// the connection to it and of its e-shop; what to import.
		/// </summary>
		public static MoneyS5ConnectorManager MoneyS5(ConnectorDesigner designer, string database)
		{
			SqlConnectionStringBuilder money = new SqlConnectionStringBuilder(ShopTestDatabase.Create("MoneyS5_", Path.Combine("stubs", "MoneySxDatabase")));
			MoneyS5ConnectorManager manager = new MoneyS5ConnectorManager(designer.Infrastructure, designer.Infrastructure.WarehouseIndex.ToString());
			MoneyS5ConnectorManagerSettings settings = manager.Settings;
			settings.SQLServerName = money.DataSource;
			settings.SQLInstanceName = "";
			settings.SQLLocalAtribute = false;
			settings.SQLAuthorization = true;
			settings.SQLID = money.UserID;
			settings.SQLPassword = money.Password;
			settings.SQLDB = database ?? money.InitialCatalog;
			settings.eShopGUID = "6f1d7e2a-3b4c-4d5e-8f90-a1b2c3d4e5f6";
			settings.eShopName = "ESHOP";
			settings.SourceFileLocationFromDB = NewFolder(designer, "moneys5-files-");
			ImportCatalogueAndCustomers(settings);
			return manager;
		}
	}
}

