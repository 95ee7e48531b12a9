/*
 * Drives the Exchange module end to end against an exchange service that ShopStandIn runs on a
 * temporary folder made for each test. The constructor creates data/store, starts the listener and
 * points the designer's exchange configuration at that folder. Dispose then closes leftover forms,
 * stops the listener and deletes the folder. Each test starts an exchange through the UI or
 * ModuleManager.InvokeModuleMethod and pumps the message loop with Until until a callback or a
 * modal answer arrives. It then checks the files the service wrote under store/ or the rows in the
 * designer's database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Tests;
using Stubs.ShopWebServices;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Exchange.Tests
{
	/// <summary>
	/// The Exchange module as the agendas reach it through ModuleManager: an agenda's synchronization strip and the
	/// Orders module's download, against the shop's exchange service (stand-in), which keeps what it is sent in its data
	/// folder (store/) and hands out what it holds there.
	/// </summary>
	[Collection("Marketing")]
	public class ExchangeTests : IDisposable
	{
		private static readonly Guid DiscountsId = new Guid("{5B0E2D43-9A7C-4E6B-8F21-3C1D7A9E4B58}");
		private readonly MarketingDesigner designer;
		/// <summary>
		/// xUnit builds a new instance for every test, so each test gets its own folder and reads
		/// no files in store/ or confirmed/ left by an earlier test.
		/// </summary>
		private readonly string data = Path.Combine(Path.GetTempPath(), "ExchangeTest_" + Guid.NewGuid().ToString("N"));
		private readonly SoapListener shop;

		public ExchangeTests(MarketingDesigner designer)
		{
			this.designer = designer;
			// store/ has to exist before the service starts, because the tests write seed files
			// into it and read the service's output from it directly.
			Directory.CreateDirectory(Path.Combine(data, "store"));
			shop = ShopStandIn.Start(designer, new ExchangeService(data, "exchange", "vymena"));
			ShopStandIn.ConfigureExchange(designer, data);
		}

		public void Dispose()
		{
			// Order matters: forms are closed first, then the listener stops, then the folder
			// goes, recursively, with everything the service wrote into it.
			DesignerWindow.CloseForms();
			shop.Dispose();
			Directory.Delete(data, true);
		}

		/// <summary>
		/// Pumps WinForms messages every 20 ms until done returns true or 60 seconds pass. On a
		/// timeout it returns silently, so the caller's next assertions report the hang; a null
		/// result, for example, fails on result.Status.
		/// </summary>
		private static void Until(Func<bool> done)
		{
			for (DateTime deadline = DateTime.Now.AddSeconds(60); !done() && DateTime.Now < deadline; )
			{
				// Without DoEvents, nothing queued to this thread's message loop would run while
				// the test waits.
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		[Fact]
		public void UploadAllOfTheSettingsStripSendsTheSettingsToTheShop()
		{
			UserControl view = designer.Open(DiscountsId);
			List<string> seen;
			try
			{
				// A setting is changed and saved first, so the upload carries a known ISDEALER
				// value to compare against.
				MarketingDesigner.Find<CheckBox>(view, "chkIsDealer").Checked = true;
				MarketingDesigner.FindItem(view, "btnSaveChanges").PerformClick();
				// The synchronization strip is a DataExchangeStrip item inside one of the view's
				// tool strips; Single fails if there is none or more than one.
				DataExchangeStrip strip = MarketingDesigner.Descendants(view).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<DataExchangeStrip>()).Single();

				bool told = false;
				// WithModals runs the first action and hands each modal form that appears to the
				// second, returning one entry per modal. The flag lets Until stop once the
				// completion message has been shown and closed; exactly one message is expected,
				// and it must report success.
				seen = DesignerWindow.WithModals(() =>
				{
					strip.DropDownItems["tsUploadAll"].PerformClick();
					Until(() => told);
				}, top =>
				{
					told = true;
					top.Close();
				});
			}
			finally
			{
				designer.Close(DiscountsId);
			}

			Assert.Contains("úspěšně", Assert.Single(seen));
			// the shop holds the settings agenda's data: the volume discounts' restriction just saved
			string values = File.ReadAllText(Path.Combine(data, "store", "SETTINGVALUE.xml"));
			// The expected value is read back from GlobalSettValue rather than hard-coded, so the
			// comparison holds whatever form the database stores the checked box in.
			object saved = designer.Infrastructure.DbEngine.ExecuteScalar("", CommandType.Text, "SELECT strValue FROM GlobalSettValue WHERE strKeyName = 'ISDEALER'");
			Assert.Contains("KeyName=\"ISDEALER\" Value=\"" + saved + "\"", values);
			Assert.Contains("SectionCode=\"VOLUMEDISCOUNT\"", File.ReadAllText(Path.Combine(data, "store", "SETTINGSECTION.xml")));
		}

		[Fact]
		public void UploadOfTheCataloguesChangesIsRefusedByTheLicenceCheck()
		{
			TransferEventArgs result = null;
			DesignerWindow.WithModals(() =>
			{
				// RunExchangeFromAgend receives the agenda code, a flag, the direction Send, the
				// completion handler and two more flags. The handler stores the TransferEventArgs
				// that Until waits for.
				designer.Manager.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", "CATALOGUE", false, Quaretix.InShop.DataExchange.EnumExchangeMethod.Send,
					new EventHandler<TransferEventArgs>((sender, args) => result = args), true, false);
				Until(() => result != null);
			}, top => top.Close());

			// The refusal arrives through the handler as Failed with a LicenceBrokenException, and
			// the missing uploads folder shows that nothing reached the service.
			Assert.Equal(TransferStatus.Failed, result.Status);
			Assert.IsType<Quaretix.InShop.Designer.Codebooks.LicenceBrokenException>(result.Error);
			Assert.False(Directory.Exists(Path.Combine(data, "uploads")));
		}

		[Fact]
		public void SynchronizeAndShowOfTheOrdersDownloadsTheShopsOrder()
		{
			// The service's store is seeded in changes mode with a customer and an order that
			// refers to that customer by username, the link the join below checks.
			File.WriteAllText(Path.Combine(data, "store", "CUSTOMER.xml"),
				"<CUSTOMER Mode=\"changes\"><CUSTOMER Username=\"svoboda@example.cz\" Disabled=\"0\" /></CUSTOMER>");
			File.WriteAllText(Path.Combine(data, "store", "ORDER.xml"),
				"<ORDER Mode=\"changes\"><ORDER UniqueID=\"O-SYNC-1\" OrderNumber=\"2024101\" Customer=\"svoboda@example.cz\" State=\"1\" CreatedOn=\"2024-06-01T09:00:00\" /></ORDER>");

			TransferEventArgs result = null;
			// SynchronizeAndShow gets a completion handler, and the test only waits for its
			// result; no dialog is answered here.
			designer.Manager.InvokeModuleMethod("Orders", true, "SynchronizeAndShow", new EventHandler<TransferEventArgs>((sender, args) => result = args), true, false);
			Until(() => result != null);

			Assert.NotNull(result);
			Assert.Equal(TransferStatus.Finished, result.Status);
			DataTable orders = designer.Infrastructure.DbEngine.ExecuteDataset(CommandType.Text,
				"SELECT a.strUsername FROM [Order] o JOIN Account a ON a.intIDAccount = o.intIDAccount WHERE o.strOrderNumber = '2024101'").Tables[0];
			// The order must be stored exactly once and linked to the Account row created for the
			// seeded customer.
			Assert.Equal("svoboda@example.cz", Assert.Single(orders.Rows.Cast<DataRow>())[0]);
			// handed over: the shop keeps it as confirmed
			Assert.True(File.Exists(Path.Combine(data, "store", "confirmed", "ORDER.xml")));
		}
	}
}
