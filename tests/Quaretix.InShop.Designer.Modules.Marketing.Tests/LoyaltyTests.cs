/*
 * Tests the loyalty module's settings view and the points tab it supplies to the order editor.
 * ConnectShop writes the shop address and login to the configuration and calls ShopInfoChanged,
 * and FreePort finds an unused loopback port. The settings test points the shop at a port where
 * nothing listens, waits for the status panel to settle on NotActivated, then saves settings and
 * reads them back through LoyaltySetting. The order tests start a SoapListener with LoyaltyService
 * on a free port, seeding its loyalty.xml for the commit case. They then build the tab through
 * OrderTab and check its grid, its buttons and the XML the service writes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Loyalty;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Stubs.ShopWebServices;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The loyalty programme (043): its settings opened from the agenda tree (the licence of the paid service stays
	/// refused, so the settings are edited behind the status panel), and the points tab it adds to the order editor,
	/// which commits an order's points on the shop's LoyaltyService.asmx (the shop web services stand-in).
	/// </summary>
	[Collection("Marketing")]
	public class LoyaltyTests
	{
		private static readonly Guid LoyaltyId = new Guid("{3D7C6D65-7F64-45A3-AB70-34E816172E59}");
		/// <summary>
		/// The login the service is created with; ConnectShop sends this user together with
		/// whatever password a test passes.
		/// </summary>
		private const string ServerUser = "exchange";
		private const string ServerPassword = "Exch4nge-pass";
		private readonly MarketingDesigner designer;

		public LoyaltyTests(MarketingDesigner designer)
		{
			this.designer = designer;
		}

		[Fact]
		public void SettingsAreSavedBehindTheRefusedServiceLicence()
		{
			// Nothing listens on the free port, so the status check cannot reach a shop.
			ConnectShop(FreePort(), ServerPassword);
			UserControl view = designer.Open(LoyaltyId);
			try
			{
				MSServiceStatusPanel status = MarketingDesigner.Descendants(view).OfType<MSServiceStatusPanel>().Single();
				DateTime deadline = DateTime.Now.AddSeconds(10);
				// DoEvents lets the panel's status update run while the test waits, for at most 10
				// seconds.
				while (status.State != MSServiceStatusPanel.ServiceState.NotActivated && DateTime.Now < deadline)
					Application.DoEvents();
				Assert.Equal(MSServiceStatusPanel.ServiceState.NotActivated, status.State);
				// With the service not activated the content panel is disabled, yet the controls
				// can still be set from code and saved.
				Assert.False(MarketingDesigner.Find<Panel>(view, "pnlContent").Enabled);

				MarketingDesigner.Find<CheckBox>(view, "chkModuleEnabled").Checked = true;
				MarketingDesigner.Find<CheckBox>(view, "chkPointsGainForOrderEnabled").Checked = true;
				MarketingDesigner.Find<CheckBox>(view, "chkCalculatePointsGainFromOrderPrice").Checked = true;
				MarketingDesigner.Find<CurrencyEdit>(view, "ceRateForGain").Value = 200;
				ToolStripItem save = MarketingDesigner.FindItem(view, "btnSaveChanges");
				Assert.True(save.Enabled);
				save.PerformClick();
				Assert.False(save.Enabled);
			}
			finally
			{
				designer.Close(LoyaltyId);
			}

			// A new LoyaltySetting reads the saved values back independently of the view's own
			// objects.
			LoyaltySetting saved = new LoyaltySetting(designer.Infrastructure.BusinessCore);
			Assert.True(saved.ModuleEnabled);
			Assert.True(saved.GainForOrderSetting.Enabled);
			Assert.True(saved.GainForOrderSetting.CalculateFromOrderPriceEnabled);
			// 200 is the rate typed into ceRateForGain.
			Assert.Equal(200, saved.GainForOrderSetting.MainRate);
		}

		/// <summary>
		/// The shop's connection of the warehouse points at the stand-in on 127.0.0.1 with the given login.
		/// </summary>
		private void ConnectShop(int port, string password)
		{
			designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "WWWAddress", "http://127.0.0.1:" + port);
			designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerUser", ServerUser);
			designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerPassword", password);
			// Called once all three values are written, so the connection is announced as a whole.
			designer.Infrastructure.ShopInfoChanged();
		}

		private static int FreePort()
		{
			// Port 0 lets the system choose an unused loopback port; the listener is stopped at
			// once and only the number is kept.
			System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			listener.Start();
			int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>
		/// The points tab the loyalty module gives the order editor, on the order.
		/// </summary>
		private IIntegrableEditControl OrderTab(Order order)
		{
			// The tab is built with the module enabled in the saved settings.
			LoyaltySetting setting = new LoyaltySetting(designer.Infrastructure.BusinessCore);
			setting.ModuleEnabled = true;
			setting.SaveSetting();
			// as the Designer asks its integrated modules for the editor's tabs (ModuleManager.getIntegratedItemEditorTabs)
			if (designer.Manager.GetModuleInfo(LoyaltyId).ModuleInstance == null)
				designer.Manager.CreateModuleInstance(LoyaltyId, false, true);
			IIntegratedModule module = (IIntegratedModule)designer.Manager.GetModuleInfo(LoyaltyId).ModuleInstance;
			IIntegrableEditControl tab = module.getItemEditorTab(typeof(Order), "OrderEdit");
			// The tab gets the infrastructure and the order before IndexChanged is called on it.
			tab.Infrastructure = designer.Infrastructure;
			tab.ActualItem = order;
			tab.IndexChanged();
			return tab;
		}

		private Order NewOrder()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Account customer = core.CreateAccount();
			// A random six-character suffix keeps the username unique across tests and runs.
			customer.Username = "loyal-" + Guid.NewGuid().ToString("N").Substring(0, 6);
			customer.IDRole = (int)EnumRole.Customer;
			customer.Save();
			Order order = new Order(core);
			order.Account = customer;
			order.Save();
			return order;
		}

		[Fact]
		public void PreparedPointsOfAnOrderAreCommittedToTheCustomersAccount()
		{
			Order order = NewOrder();
			string data = Path.Combine(Path.GetTempPath(), "LoyaltyServiceTest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(data);
			// The service's data holds one order, keyed by the UniqueID of the order and of its
			// account, with a single PREPARED transaction of 120 points; the tab must list it and
			// offer the commit button.
			new XElement("loyalty", new XElement("order", new XAttribute("uid", order.UniqueID), new XAttribute("account", order.Account.UniqueID),
				new XElement("transaction", new XAttribute("description", "Body za objednávku"), new XAttribute("points", 120),
					new XAttribute("type", "ORDER"), new XAttribute("state", "PREPARED"), new XAttribute("created", DateTime.Now)))).Save(Path.Combine(data, "loyalty.xml"));
			int port = FreePort();
			// The using block disposes the listener before the file is read below, after the
			// commit has been written.
			using (SoapListener shop = new SoapListener(port))
			{
				shop.Add(new LoyaltyService(data, ServerUser, ServerPassword));
				shop.Start();
				ConnectShop(port, ServerPassword);

				IIntegrableEditControl tab = OrderTab(order);
				Control control = tab.ClientUserControl;
				DataGridView transactions = MarketingDesigner.Find<DataGridView>(control, "dataGridView1");
				Assert.Equal(1, transactions.RowCount);
				Button commit = MarketingDesigner.Find<Button>(control, "btnCommitPoints");
				Assert.True(commit.Visible);
				commit.PerformClick();
				// Column 5 shows the transaction's state. After the commit it reads COMMITTED, the
				// commit button is hidden and the cancel button shown.
				Assert.Equal("COMMITTED", Convert.ToString(transactions.Rows[0].Cells[5].Value));
				Assert.False(commit.Visible);
				Assert.True(MarketingDesigner.Find<Button>(control, "btnCancelPoints").Visible);
			}

			// The commit leaves one account element for the customer, whose transactions add up to
			// the 120 prepared points.
			XElement account = XElement.Load(Path.Combine(data, "loyalty.xml")).Elements("account").Single();
			Assert.Equal(order.Account.UniqueID, (string)account.Attribute("uid"));
			Assert.Equal(120, account.Elements("transaction").Sum(t => (double)t.Attribute("points")));
		}

		[Fact]
		public void RefusedLoginOfTheShopLeavesTheOrderTabWithoutConnection()
		{
			Order order = NewOrder();
			int port = FreePort();
			using (SoapListener shop = new SoapListener(port))
			{
				shop.Add(new LoyaltyService(Path.GetTempPath(), ServerUser, ServerPassword));
				shop.Start();
				// A password that does not match ServerPassword leaves the tab with refresh
				// disabled, a warning shown, no rows and no commit button.
				ConnectShop(port, "wrong");

				Control control = OrderTab(order).ClientUserControl;
				Assert.False(MarketingDesigner.Find<Button>(control, "btnRefresh").Enabled);
				Assert.True(MarketingDesigner.Find<WarningPanel>(control, "warningPanel1").Visible);
				Assert.Equal(0, MarketingDesigner.Find<DataGridView>(control, "dataGridView1").RowCount);
				Assert.False(MarketingDesigner.Find<Button>(control, "btnCommitPoints").Visible);
			}
		}
	}
}
