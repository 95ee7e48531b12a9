using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Tests;
using Stubs.ShopWebServices;
using Xunit;
using static Quaretix.InShop.Designer.Modules.Tests.DesignerWindow;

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
			shop = ShopStandIn.Start(designer, new Stubs.ShopWebServices.NewsService(data, "exchange", "vymena"));
		}

		public void Dispose()
		{
			CloseForms();
			shop.Dispose();
		}

		private ModuleControl ShownModule()
		{
			return ShowTreeItem<ModuleControl>(designer, ModuleId, 1105126);
		}

		/// <summary>
		/// Cancels the address in the unregistered-addresses page: the address asked for, then the service's answer.
		/// Returns the answer's caption and texts.
		/// </summary>
		private List<string> CancelRegistration(ModuleControl module, string email)
		{
			ToolStripItem cancel = module.Controls.Find("tsTools", true).OfType<ToolStrip>().Single().Items["tsDeleteEmail"];
			// the address asked for is typed in; the service's answer is read and closed
			return WithModals(() => cancel.PerformClick(), top =>
			{
				Quaretix.InShop.Designer.GUI.Dialogs.InputQueryForm query = top as Quaretix.InShop.Designer.GUI.Dialogs.InputQueryForm;
				if (query == null)
					top.Close();
				else
				{
					query.LabeledEdit.Text = email;
					query.ButtonOK.PerformClick();
				}
			}).Skip(1).ToList();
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
