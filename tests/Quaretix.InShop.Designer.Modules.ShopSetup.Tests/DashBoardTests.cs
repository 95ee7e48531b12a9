using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Menu;
using Stubs.ShopWebServices;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The Designer's home page (114) from its tree item after the modules loaded on the signed-in Designer (its own
	/// copy of the infrastructure): the widgets of its places, the catalogue and the server and exchange state,
	/// shown on it; the catalogue widget's counts of the shop's own catalogue, which its background job takes while it asks
	/// the scheduler module (070, with its task loader) which accounting program's exchange is prepared.
	/// </summary>
	[Collection("SetupModules")]
	public class DashBoardTests
	{
		private const string Module = "DashBoard";
		private const int TreeItem = 111151;
		private readonly SetupModulesFixture designer;

		public DashBoardTests(SetupModulesFixture designer)
		{
			this.designer = designer;
		}

		[Fact]
		public void TheHomePageShowsItsWidgets()
		{
			// a small catalogue: a department with a categorization holding two categories, three products, one of them
			// placed in a category and already sent to the shop server
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Level department = core.GetLevelRoot().CreateSubLevel();
			department.Name = "Domácnost";
			department.Save();
			Level categorization = department.CreateSubLevel();
			categorization.Name = "Podle místnosti";
			categorization.Save();
			Level kitchen = null;
			foreach (string name in new[] { "Kuchyně", "Koupelna" })
			{
				Level category = categorization.CreateSubLevel();
				category.Name = name;
				category.Save();
				kitchen = kitchen ?? category;
			}
			Product sent = null;
			foreach (string number in new[] { "DB-1", "DB-2", "DB-3" })
			{
				Product product = new Product(core);
				product.CatalogueNumber = number;
				product.Name = "Hrnek " + number;
				if (sent == null)
					product.AddNewLevel(kitchen);
				product.Save();
				sent = sent ?? product;
			}
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE ISObject SET datServerUpdating = @sent WHERE intIDISObject = @id",
				new SqlParameter("@sent", DateTime.Now.AddMinutes(1)), new SqlParameter("@id", sent.IDISObject));

			UserControl control = designer.ShowFromTree(Module, TreeItem);
			try
			{
				foreach (string widget in new[] { "CatalogueWidgetControl", "ServerWidgetControl" })
				{
					Control shown = ModulesFixture.Descendants(control).Single(c => c.GetType().Name == widget);
					Assert.Equal("DashBoardWidgetEnv", shown.Parent.GetType().Name == "DashBoardWidgetEnv" ? shown.Parent.GetType().Name : shown.Parent.Parent.GetType().Name);
					Assert.True(shown.Visible);
				}
				Control catalogue = ModulesFixture.Descendants(control).Single(c => c.GetType().Name == "CatalogueWidgetControl");
				Func<string, string> count = name => ModulesFixture.Find<Label>(catalogue, name).Text;
				// the counts come from the widget's background worker over the Designer's one database connection, which
				// the other widgets' loads use too; a load that collides with theirs ends without counts (the widget
				// ignores its error) until the widget's next refresh, so such a load is refreshed as its timer would
				System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)catalogue.GetType()
					.GetField("backgroundWorker1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(catalogue);
				DateTime deadline = DateTime.Now.AddSeconds(60), refresh = DateTime.Now.AddSeconds(10);
				while (count("lblProductsCount") != "3" && DateTime.Now < deadline)
				{
					Application.DoEvents();
					if (DateTime.Now > refresh && !worker.IsBusy && count("lblProductsCount") == "–")
					{
						catalogue.GetType().GetMethod("LoadData").Invoke(catalogue, null);
						refresh = DateTime.Now.AddSeconds(10);
					}
				}
				Assert.Equal("3", count("lblProductsCount"));
				Assert.Equal("1", count("lblDepartmentsCount"));
				Assert.Equal("2", count("lblCategoriesCount"));
				Assert.Equal("2", count("lblUnsentCount"));
				Assert.Equal("2", count("lblUncategorizedCount"));
				// none has a description, a picture or a price
				Assert.Equal("3", count("lblUnpreparedCount"));
			}
			finally
			{
				designer.Close(Module);
			}
		}

		/// <summary>
		/// On a shop whose services answer (dashboard and exchange services of the stand-in, an order with its customer
		/// and its two products waiting there), the orders widget stands in the bottom row uncovered by the others, offers
		/// the new order for download, and its command downloads it with its products through the Orders module (SynchronizeAndShow).
		/// </summary>
		[Fact]
		public void TheOrdersWidgetDownloadsTheShopsNewOrder()
		{
			string data = Path.Combine(Path.GetTempPath(), "DashBoardOrders_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(data, "store"));
			File.WriteAllText(Path.Combine(data, "store", "CUSTOMER.xml"),
				"<CUSTOMER Mode=\"changes\"><CUSTOMER Username=\"dvorak@example.cz\" Disabled=\"0\" /></CUSTOMER>");
			File.WriteAllText(Path.Combine(data, "store", "ORDER.xml"),
				"<ORDER Mode=\"changes\"><ORDER UniqueID=\"O-DASH-1\" OrderNumber=\"2024301\" Customer=\"dvorak@example.cz\" State=\"1\" CreatedOn=\"2024-06-01T09:00:00\" /></ORDER>");
			File.WriteAllText(Path.Combine(data, "store", "ORDEREDPRODUCT.xml"), "<ORDEREDPRODUCT Mode=\"changes\">" +
				"<ORDEREDPRODUCT OrderNumber=\"2024301\" IDProduct=\"1\" Pieces=\"1\" PiecePrice=\"100\" PiecePriceWithVAT=\"121\" VATRateValue=\"21\" ProductNameForMerch=\"Hrnek\" />" +
				"<ORDEREDPRODUCT OrderNumber=\"2024301\" IDProduct=\"2\" Pieces=\"4\" PiecePrice=\"50\" PiecePriceWithVAT=\"56\" VATRateValue=\"12\" ProductNameForMerch=\"Talir\" /></ORDEREDPRODUCT>");
			Quaretix.InShop.Misc.Configuration.ConfigManager config = designer.Infrastructure.ConfigManager;
			string[] keys = { "WWWAddress", "ServerUser", "ServerPassword" };
			string[] connection = keys.Select(k => config.ReadValue("Shop.Connection.0", k)).ToArray();
			string configFolder = designer.Infrastructure.DesignerPaths.Config, localUser = designer.Infrastructure.DesignerPaths.LocalUser;
			SoapListener shop = ShopStandIn.Start(designer, new DashBoardService(data, "exchange", "vymena"), new ExchangeService(data, "exchange", "vymena"));
			ShopStandIn.ConfigureExchange(designer, data);
			UserControl control = designer.ShowFromTree(Module, TreeItem);
			try
			{
				Control orders = ModulesFixture.Descendants(control).Single(c => c.GetType().Name == "OrdersWidgetControl");
				Control env = orders.Parent.GetType().Name == "DashBoardWidgetEnv" ? orders.Parent : orders.Parent.Parent;
				Assert.True(orders.Visible);
				Assert.DoesNotContain(env.Parent.Controls.Cast<Control>(), c => c != env && c.Visible && c.Bounds.IntersectsWith(env.Bounds));

				// the new order offered for download once the shop's services answered and the server widget's own
				// exchange (its FTP test; one exchange at a time) is over: both for 3 s
				LinkLabel download = ModulesFixture.Find<LinkLabel>(orders, "linkLblDownload");
				Control server = ModulesFixture.Descendants(control).Single(c => c.GetType().Name == "ServerWidgetControl");
				Func<bool> ready = () => download.Enabled && !(bool)server.GetType().GetProperty("Loading").GetValue(server);
				DateTime? readySince = null;
				for (DateTime deadline = DateTime.Now.AddSeconds(90); DateTime.Now < deadline && (readySince == null || DateTime.Now < readySince.Value.AddSeconds(3)); )
				{
					Application.DoEvents();
					readySince = !ready() ? null : readySince ?? DateTime.Now;
				}
				Assert.True(ready());
				Assert.Equal("1", ModulesFixture.Find<Label>(orders, "lblNewOrdersCount").Text);

				typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(download, new object[] { new LinkLabelLinkClickedEventArgs(download.Links[0]) });
				Func<object> downloaded = () => designer.Infrastructure.DbEngine.ExecuteScalar("", CommandType.Text,
					"SELECT a.strUsername FROM [Order] o JOIN Account a ON a.intIDAccount = o.intIDAccount WHERE o.strOrderNumber = '2024301'");
				Func<int> products = () => Convert.ToInt32(designer.Infrastructure.DbEngine.ExecuteScalar("", CommandType.Text,
					"SELECT COUNT(*) FROM OrderedProduct op JOIN [Order] o ON o.intIDOrder = op.intIDOrder WHERE o.strOrderNumber = '2024301'"));
				for (DateTime deadline = DateTime.Now.AddSeconds(60); (downloaded() == null || products() < 2) && DateTime.Now < deadline; )
					Application.DoEvents();
				Assert.Equal("dvorak@example.cz", downloaded());
				Assert.Equal(2, products());
			}
			finally
			{
				designer.Close(Module);
				shop.Dispose();
				for (int i = 0; i < keys.Length; i++)
					config.WriteValue("Shop.Connection.0", keys[i], connection[i]);
				designer.Infrastructure.DesignerPaths.Config = configFolder;
				designer.Infrastructure.DesignerPaths.LocalUser = localUser;
				designer.Infrastructure.ShopInfoChanged();
				Directory.Delete(data, true);
			}
		}

		/// <summary>
		/// The server widget's FTP test of the shop's FTP (address, user and password in the Designer's config) keeps its
		/// identity among the user's settings (TestFTP-identity, in the home page's own infrastructure) without the FTP
		/// password.
		/// </summary>
		[Fact]
		public void TheServerWidgetsFtpTestKeepsNoFtpPasswordInTheSettings()
		{
			string data = Path.Combine(Path.GetTempPath(), "DashBoardFtp_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(data, "store"));
			Quaretix.InShop.Misc.Configuration.ConfigManager config = designer.Infrastructure.ConfigManager;
			string[] keys = { "WWWAddress", "ServerUser", "ServerPassword", "FtpAddress", "FtpUser", "FtpPassword" };
			string[] connection = keys.Select(k => config.ReadValue("Shop.Connection.0", k)).ToArray();
			string configFolder = designer.Infrastructure.DesignerPaths.Config, localUser = designer.Infrastructure.DesignerPaths.LocalUser;
			config.WriteValue("Shop.Connection.0", "FtpAddress", "127.0.0.1");
			config.WriteValue("Shop.Connection.0", "FtpUser", "obchod");
			config.WriteValue("Shop.Connection.0", "FtpPassword", "Ftp-heslo1");
			SoapListener shop = ShopStandIn.Start(designer, new DashBoardService(data, "exchange", "vymena"), new ExchangeService(data, "exchange", "vymena"));
			ShopStandIn.ConfigureExchange(designer, data);
			UserControl control = designer.ShowFromTree(Module, TreeItem);
			try
			{
				FormPlacementManager placement = ((DesignerInfrastructure)control.GetType().Assembly
					.GetType("Quaretix.InShop.Designer.Modules.DashBoard.InstanceInfo").GetField("Infrastructure").GetValue(null)).FormPlacementManager;
				for (DateTime deadline = DateTime.Now.AddSeconds(90); placement.loadProperty(null, string.Empty, "TestFTP-identity") == null && DateTime.Now < deadline; )
					Application.DoEvents();
				string identity = placement.loadProperty(null, string.Empty, "TestFTP-identity") as string;
				Assert.False(string.IsNullOrEmpty(identity));
				Assert.DoesNotContain("Ftp-heslo1", identity);
			}
			finally
			{
				designer.Close(Module);
				shop.Dispose();
				for (int i = 0; i < keys.Length; i++)
					config.WriteValue("Shop.Connection.0", keys[i], connection[i] ?? string.Empty);
				designer.Infrastructure.DesignerPaths.Config = configFolder;
				designer.Infrastructure.DesignerPaths.LocalUser = localUser;
				designer.Infrastructure.ShopInfoChanged();
				Directory.Delete(data, true);
			}
		}

		/// <summary>
		/// The vendor's messenger (stand-in, DashBoard/MessengerServiceUrl) has a message for the shop: the home page shows
		/// it in the messages widget at its bottom, and the message's agend: link opens the payments agenda through the
		/// content panel (FollowLink) in the codebooks module.
		/// </summary>
		[Fact]
		public void TheMessagesWidgetShowsTheMessengersMessageAndItsLinkOpensTheAgenda()
		{
			string data = Path.Combine(Path.GetTempPath(), "DashBoardMessages_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(data);
			File.WriteAllText(Path.Combine(data, "messages.xml"), "<messages><message guid=\"M-DASH-1\" type=\"INFO\" title=\"Platby\""
				+ " publicFrom=\"2024-01-01T00:00:00\" publicTo=\"2099-12-31T00:00:00\" lastModified=\"2024-01-01T00:00:00\">"
				+ "Nastavte si &lt;a href=\"agend:payments\"&gt;způsoby platby&lt;/a&gt;.</message></messages>");
			Quaretix.InShop.Misc.Configuration.ConfigManager config = designer.Infrastructure.ConfigManager;
			string[] keys = { "WWWAddress", "ServerUser", "ServerPassword" };
			string[] connection = keys.Select(k => config.ReadValue("Shop.Connection.0", k)).ToArray();
			SoapListener shop = ShopStandIn.Start(designer, new MessengerService(data));
			config.WriteValue("DashBoard", "MessengerServiceUrl", config.ReadValue("Shop.Connection.0", "WWWAddress") + MessengerService.ServicePath);
			designer.Manager.InvokeModuleMethod("ContentPanel", "CreateTreeItems", designer.Manager.TreeItems);
			Form panel = new Form();
			panel.Controls.Add(designer.Manager.GetModuleInfo("ContentPanel").ModuleInstance.ClientInstance);
			panel.Show();
			UserControl control = designer.ShowFromTree(Module, TreeItem);
			try
			{
				Control messages = ModulesFixture.Descendants(control).Single(c => c.GetType().Name == "MessagesWidgetControl");
				Control env = messages.Parent.GetType().Name == "DashBoardWidgetEnv" ? messages.Parent : messages.Parent.Parent;
				Assert.Same(control, env.Parent);
				Assert.Equal(DockStyle.Bottom, env.Dock);
				WarningPanel panelOfMessages = ModulesFixture.Find<WarningPanel>(messages, "msgPanel");
				for (DateTime deadline = DateTime.Now.AddSeconds(60); !panelOfMessages.Items.Any(i => i.Key == "M-DASH-1") && DateTime.Now < deadline; )
					Application.DoEvents();
				Assert.True(env.Visible);
				Assert.Contains("způsoby platby", panelOfMessages.Items.Single(i => i.Key == "M-DASH-1").Text);

				// a click on the link of the message shown
				Control label = ModulesFixture.Descendants(panelOfMessages).Single(c => c is AVHTMLLabel);
				BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
				label.GetType().GetMethod("ensureLayout", hidden).Invoke(label, null);
				object link = ((System.Collections.IEnumerable)label.GetType().GetField("runs", hidden).GetValue(label)).Cast<object>()
					.First(r => (string)r.GetType().GetField("Link").GetValue(r) == "agend:payments");
				Rectangle at = (Rectangle)link.GetType().GetField("Bounds").GetValue(link);
				typeof(Control).GetMethod("OnMouseClick", hidden).Invoke(label, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X + 1, at.Y + 1, 0) });
				object[] activation = designer.CoreCalls.Last(c => (string)c[0] == "ActivateModule");
				Assert.Equal(designer.Manager.GetModuleInfo("CodebookContainer").ModuleUniqueID, activation[1]);
				UserControl payments = designer.ShowFromTree("CodebookContainer", ((TreeItemInfo)activation[2]).ItemID);
				Assert.Equal("Payment methods", ModulesFixture.Descendants(payments).OfType<BaseCodebook>().Single().HeaderText);
				designer.Close("CodebookContainer");
			}
			finally
			{
				designer.Close(Module);
				shop.Dispose();
				for (int i = 0; i < keys.Length; i++)
					config.WriteValue("Shop.Connection.0", keys[i], connection[i]);
				designer.Infrastructure.ShopInfoChanged();
				Directory.Delete(data, true);
			}
		}

		/// <summary>
		/// The payment information widget's saved state of the shop's account, its dates written by a Designer under a
		/// day-first format (en-GB) and read by one under en-US: the home page still stands with the widget on it.
		/// </summary>
		[Fact]
		public void ThePaymentInfoWidgetStandsOverStateSavedUnderAnotherDateFormat()
		{
			// saved in the database (on a connection of its own), where the home page's own infrastructure, made anew, reads it
			const string widget = "Quaretix.InShop.Designer.Modules.DashBoard.PaymentInfoWidgetControl";
			DBEngine db = new DBEngine(designer.Infrastructure.DbEngine.ConnectionString);
			SQLConfig saved = new SQLConfig(db) { AccountID = designer.Infrastructure.SQLConfig.AccountID };
			saved.LoadConfig();
			FormPlacementManager placement = new FormPlacementManager { DBEngine = db, SQLConfig = saved };
			placement.savePropertyEx(widget, string.Empty, "CAInfo", "obchod.cz;False;normal;31/12/2099 22:10:00;01/12/2099 00:00:00;31/12/2099 00:00:00");
			saved.ApplyChanges();
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			try
			{
				designer.Close(Module);
				UserControl control = designer.ShowFromTree(Module, TreeItem);
				Assert.Single(ModulesFixture.Descendants(control), c => c.GetType().FullName == widget);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
				designer.Close(Module);
				placement.savePropertyEx(widget, string.Empty, "CAInfo", null);
				db.Dispose();
			}
		}
	}
}
