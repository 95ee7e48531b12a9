using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Tests;
using Stubs.ShopWebServices;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Mailing.Tests
{
	/// <summary>
	/// The Mailing module (092) as the Designer shows it through its tree item: the newsletter addresses registered
	/// without an account, cancelled through the shop's newsservice.asmx.
	/// </summary>
	[Collection("Designer")]
	public class MailingTests : IDisposable
	{
		private static readonly Guid ModuleId = new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D8D6FAA0}");
		private static Form main;
		private static Panel clientArea;
		private readonly DesignerFixture designer;
		private readonly string data = Path.Combine(Path.GetTempPath(), "NewsTest_" + Guid.NewGuid().ToString("N"));
		private readonly SoapListener shop;

		public MailingTests(DesignerFixture designer)
		{
			this.designer = designer;
			// the shop's newsletter list: two addresses registered without an account
			Directory.CreateDirectory(data);
			File.WriteAllText(Path.Combine(data, "news.xml"), "<news><email address=\"jana@example.cz\" added=\"2024-03-01T10:00:00\" />"
				+ "<email address=\"petr@example.cz\" added=\"2024-03-02T10:00:00\" confirmed=\"2024-03-02T11:00:00\" /></news>");
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			shop = new SoapListener(port);
			shop.Add(new Stubs.ShopWebServices.NewsService(data, "exchange", "vymena"));
			shop.Start();
			designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "WWWAddress", "http://127.0.0.1:" + port);
			designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerUser", "exchange");
			designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerPassword", "vymena");
			designer.Infrastructure.ShopInfoChanged();
		}

		public void Dispose()
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
				form.Dispose();
			shop.Dispose();
			Application.DoEvents();
		}

		private ModuleControl ShownModule()
		{
			if (main == null)
			{
				main = new Form { Width = 1000, Height = 700 };
				ToolStripContainer container = new ToolStripContainer { Dock = DockStyle.Fill };
				clientArea = new Panel { Dock = DockStyle.Fill };
				container.ContentPanel.Controls.Add(clientArea);
				main.Controls.Add(container);
				main.Show();
				designer.Manager.ToolStripContainer = container;
				designer.Manager.OnClientAreaNeeded += (object sender, DesignerModuleLayoutType layout, ref ScrollableControl parent) => parent = clientArea;
			}
			TreeItemInfo item = designer.Manager.TreeItems.Items.Single(i => i.ModuleID == ModuleId && i.ItemID == 1105126);
			designer.Manager.ShowModule(ModuleId, item);
			Application.DoEvents();
			return (ModuleControl)designer.Manager.GetModuleInfo(ModuleId).ModuleInstance.ClientInstance;
		}

		/// <summary>
		/// Cancels the address in the unregistered-addresses page: the address asked for, then the service's answer.
		/// Returns the answer's caption and texts.
		/// </summary>
		private List<string> CancelRegistration(ModuleControl module, string email)
		{
			ToolStripItem cancel = module.Controls.Find("tsTools", true).OfType<ToolStrip>().Single().Items["tsDeleteEmail"];
			List<string> answers = new List<string>();
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (sender, e) =>
			{
				Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
				if (top is Quaretix.InShop.Designer.GUI.Dialogs.InputQueryForm)
				{
					((Quaretix.InShop.Designer.GUI.Dialogs.InputQueryForm)top).LabeledEdit.Text = email;
					((Quaretix.InShop.Designer.GUI.Dialogs.InputQueryForm)top).ButtonOK.PerformClick();
				}
				else if (top != null)
				{
					answers.Add(top.Text + ": " + string.Join(" ", top.Controls.Cast<Control>().Select(c => c.Text)));
					top.Close();
				}
			};
			timer.Start();
			try
			{
				cancel.PerformClick();
			}
			finally
			{
				timer.Dispose();
			}
			return answers;
		}

		[Fact]
		public void RegisteredAddressIsCancelledInTheShop()
		{
			ModuleControl module = ShownModule();
			List<string> answers = CancelRegistration(module, "jana@example.cz");

			Assert.Single(answers);
			string news = File.ReadAllText(Path.Combine(data, "news.xml"));
			Assert.DoesNotContain("jana@example.cz", news);
			Assert.Contains("petr@example.cz", news);
		}

		[Fact]
		public void AnAddressTheShopDoesNotHoldIsReportedAndNothingChanges()
		{
			ModuleControl module = ShownModule();
			List<string> answers = CancelRegistration(module, "nikdo@example.cz");

			Assert.Contains(answers, a => a.Contains("nikdo@example.cz") && a.Contains("not registered"));
			string news = File.ReadAllText(Path.Combine(data, "news.xml"));
			Assert.Contains("jana@example.cz", news);
		}
	}
}
