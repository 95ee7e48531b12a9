using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Tests;
using Stubs.ShopWebServices;
using Xunit;
using static Quaretix.InShop.Designer.Modules.Tests.DesignerWindow;

namespace Quaretix.InShop.Designer.Modules.Mailing.Tests
{
	/// <summary>
	/// The Mailing module (092) as the Designer shows it through its tree item: a new mailing sent by the shop through
	/// the exchange (ExchangeForm with DataExchange.exe's client control and 093's preview, the shop's exchange.asmx),
	/// the newsletter addresses registered without an account, cancelled through the shop's newsservice.asmx.
	/// </summary>
	[Collection("Designer")]
	public class MailingTests : IDisposable
	{
		private static readonly Guid ModuleId = new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D8D6FAA0}");
		private readonly DesignerFixture designer;
		private readonly string data = Path.Combine(Path.GetTempPath(), "NewsTest_" + Guid.NewGuid().ToString("N"));
		private readonly SoapListener shop;
		private readonly ExchangeService exchange;

		public MailingTests(DesignerFixture designer)
		{
			this.designer = designer;
			// the shop's newsletter list: two addresses registered without an account
			Directory.CreateDirectory(data);
			File.WriteAllText(Path.Combine(data, "news.xml"), "<news><email address=\"jana@example.cz\" added=\"2024-03-01T10:00:00\" />"
				+ "<email address=\"petr@example.cz\" added=\"2024-03-02T10:00:00\" confirmed=\"2024-03-02T11:00:00\" /></news>");
			shop = ShopStandIn.Start(designer, new Stubs.ShopWebServices.NewsService(data, "exchange", "vymena"), exchange = new ExchangeService(data, "exchange", "vymena"));
			// an account group to send to (there before the module lists the groups)
			if (designer.Infrastructure.BusinessCore.GetAccountGroups().Count == 0)
				new AccountGroup(designer.Infrastructure.BusinessCore) { Name = "Stálí zákazníci" }.Save();
		}

		public void Dispose()
		{
			CloseForms();
			shop.Dispose();
			Directory.Delete(data, true);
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

		/// <summary>
		/// The Designer's config file as the exchange (ExchangeForm) reads it again: the shop database and the shop's
		/// services started above. Returns the file where the shop logs the server commands it runs.
		/// </summary>
		private string ExchangeConfigured()
		{
			ShopStandIn.ConfigureExchange(designer, data);
			return Path.Combine(data, "commands.log");
		}

		/// <summary>
		/// Runs an exchange of the module with its button: the question is answered Yes, the mailing preview with the
		/// given button, the result is read and closed. Returns the windows seen.
		/// </summary>
		private List<string> Sending(ModuleControl module, string button, DialogResult preview)
		{
			bool finished = false;
			return WithModals(() =>
			{
				Find<Button>(module, button).PerformClick();
				for (DateTime deadline = DateTime.Now.AddSeconds(40); !finished && DateTime.Now < deadline; )
				{
					Application.DoEvents();
					Thread.Sleep(20);
				}
			}, top =>
			{
				if (top is Quaretix.InShop.DataExchange.MailingPreviewForm)
					top.DialogResult = preview;
				else
				{
					finished = top.Text == designer.Infrastructure.LanguageManager.GetString(2211);
					top.DialogResult = DialogResult.Yes;
				}
			});
		}

		[Fact]
		public void NewMailingToTheChosenGroupIsSentByTheShopAfterItsPreview()
		{
			string commands = ExchangeConfigured();
			ModuleControl module = ShownModule();
			Find<CheckBox>(module, "chbWithPersonalisation").Checked = true;
			Find<RadioButton>(module, "rbSendSelectedCustomers").Checked = true;
			CheckedListBox groups = Find<CheckedListBox>(module, "chbGroups");
			groups.SetItemChecked(0, true);

			List<string> seen = Sending(module, "bSend", DialogResult.OK);

			// the question, the preview, the result
			Assert.Equal(3, seen.Count);
			Assert.StartsWith("Náhled informační zprávy", seen[1]);
			string sent = File.ReadAllText(commands);
			Assert.Contains("SendNewMailing", sent);
			Assert.Contains("<Preview>1</Preview>", sent);
			Assert.Contains("<AccountGroup>" + ((AccountGroup)groups.Items[0]).UniqueID + "</AccountGroup>", sent);
			Assert.False(module.ExchangeRunning);
		}

		[Fact]
		public void MailingCancelledInItsPreviewIsNotSent()
		{
			string commands = ExchangeConfigured();
			ModuleControl module = ShownModule();

			List<string> seen = Sending(module, "bSend", DialogResult.Cancel);

			Assert.Equal(3, seen.Count);
			Assert.Contains("<Cancelled>1</Cancelled>", File.ReadAllText(Path.Combine(data, "ExchangeProtocol.xml")));
			Assert.False(File.Exists(commands) && File.ReadAllText(commands).Contains("SendNewMailing"));
			Assert.False(module.ExchangeRunning);
		}

		[Fact]
		public void InterruptedMailingIsShownAndFinishedByTheShop()
		{
			string commands = ExchangeConfigured();
			designer.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text,
				"INSERT INTO EXCH_Mailing (strMessage, datDateTime, intState, intSentCount, intNotSentCount) VALUES (@message, @sent, 2, 120, 7)",
				new SqlParameter("@message", "Přerušeno"), new SqlParameter("@sent", DateTime.Now.AddYears(1)));
			// the module opened anew reads the last mailing
			designer.Manager.DisposeModuleInstance(ModuleId);
			ModuleControl module = ShownModule();
			TabPage history = Find<TabPage>(module, "tpMailingHistory");
			((TabControl)history.Parent).SelectedTab = history;
			Assert.True(Find<Button>(module, "bCompleteMailing").Enabled);
			Assert.Equal("113", Find<Label>(module, "lSendedCount_Value").Text);
			Assert.Equal("7", Find<Label>(module, "lNotSendedCount_Value").Text);

			Assert.Equal(2, Sending(module, "bCompleteMailing", DialogResult.None).Count);
			Assert.Contains("CompleteMailing", File.ReadAllText(commands));
			Assert.False(module.ExchangeRunning);
		}

		/// <summary>
		/// A mailing refused because the shop reports another computer's exchange running leaves the module free for the
		/// next one: its own exchange is not kept marked as running.
		/// </summary>
		[Fact]
		public void MailingRefusedForAnExchangeRunningElsewhereIsNotLeftRunning()
		{
			ExchangeConfigured();
			ModuleControl module = ShownModule();
			exchange.Operations["GetRunningExchanges"] = request => new[] { "JINY-POCITAC" };

			// the question, the refusal
			Assert.Equal(2, WithModals(() => Find<Button>(module, "bSend").PerformClick(), top => top.DialogResult = DialogResult.Yes).Count);
			Assert.False(module.ExchangeRunning);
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
