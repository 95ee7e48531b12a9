using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModules.Tests
{
	/// <summary>
	/// The module of the import from external shops (028) as the Designer loads it, and its wizard as its menu item opens
	/// it: the choice of the shop, the export files of the shop, and the page that runs the connector (075) and the
	/// exchange into the shop database.
	/// </summary>
	[Collection("Designer")]
	public class ExternalShopModuleTests
	{
		private readonly ConnectorDesigner designer;

		public ExternalShopModuleTests(ConnectorDesigner designer)
		{
			this.designer = designer;
		}

		[Fact]
		public void TheModuleLoadsWithItsImportMenuItem()
		{
			ModuleInfo info = designer.Manager.GetModuleInfo("ExternalShopConnectorModule");
			Assert.NotNull(info);
			// the item the module registered at the load, which opens the wizard
			MenuItems items = (MenuItems)typeof(ModuleManager).GetField("menuItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(designer.Manager);
			Assert.Single(items.Items, i => i.ModuleID == info.ModuleUniqueID);
		}

		[Fact]
		public void TheWizardImportsTheGoodsOfTheShopsExportFile()
		{
			// the goods' fields as attributes or as child elements
			string export = Path.Combine(designer.Root, "eshop-export.xml");
			File.WriteAllText(export, "<shop><item code=\"ESR-01\" name=\"Lampa\" price=\"500\" priceVat=\"605\"/>" +
				"<item><code>ESR-02</code><name>Koberec</name><price>1000</price><priceVat>1210</priceVat></item></shop>");
			using (Form wizard = ExternalShopWizard.Open())
			{
				ExternalShopWizard.ChooseShop(wizard);
				ExternalShopWizard.Control(wizard, "cbImportProducts", c => ((CheckBox)c).Checked = true);
				ExternalShopWizard.Control(wizard, "txbProductPath", c => c.Text = export);
				ExternalShopWizard.Next(wizard);
				// the page that runs the exchange shows its result when the exchange has ended
				Assert.True(ConnectorDesigner.WaitFor(() => ExternalShopWizard.ExchangeEnded(wizard), 120), "the exchange did not end");
				// the page counts the goods imported
				Assert.Contains(ExternalShopWizard.ResultLines(wizard), line => line.Trim().EndsWith(": 2/2"));
			}
			Quaretix.InShop.BusinessLayer.BusinessCore core = designer.Infrastructure.BusinessCore;
			Assert.Equal(new[] { "Lampa", "Koberec" }, new[] { "ESR-01", "ESR-02" }.Select(code => core.GetProduct(code).Name).ToArray());
		}

		[Fact]
		public void TheWizardImportsTheCustomersOfTheShopsExportFileWithTheirNames()
		{
			string export = Path.Combine(designer.Root, "eshop-customers.xml");
			File.WriteAllText(export, "<customers><customer name=\"Eva Svobodová\" email=\"eva.svobodova@example.cz\"/></customers>");
			using (Form wizard = ExternalShopWizard.Open())
			{
				ExternalShopWizard.ChooseShop(wizard);
				ExternalShopWizard.Control(wizard, "cbImportAccounts", c => ((CheckBox)c).Checked = true);
				ExternalShopWizard.Control(wizard, "txbCustomerPath", c => c.Text = export);
				ExternalShopWizard.Next(wizard);
				Assert.True(ConnectorDesigner.WaitFor(() => ExternalShopWizard.ExchangeEnded(wizard), 120), "the exchange did not end");
			}
			// the account's names are those of its subject's contact address
			Quaretix.InShop.BusinessLayer.Address address = designer.Infrastructure.BusinessCore.GetAccount("eva.svobodova@example.cz").Subject.ContactAddress;
			Assert.Equal("Eva Svobodová", address.FirstName + " " + address.Surname);
		}

		[Fact]
		public void AnExportFileThatDoesNotExistFailsTheCheckOfThePageOfTheFiles()
		{
			string missing = Path.Combine(designer.Root, "no-such-export.xml");
			using (Form wizard = ExternalShopWizard.Open())
			{
				ExternalShopWizard.ChooseShop(wizard);
				ExternalShopWizard.Control(wizard, "cbImportProducts", c => ((CheckBox)c).Checked = true);
				ExternalShopWizard.Control(wizard, "txbProductPath", c => c.Text = missing);
				Assert.False(ExternalShopWizard.ValidateFiles(wizard));
			}
		}
	}

	/// <summary>The module's wizard driven as its user does (kept out of the test class, whose signatures xunit reads
	/// before the modules' types resolve).</summary>
	internal static class ExternalShopWizard
	{
		/// <summary>The wizard the module's menu item opens (shown here without its modal loop), on its first page.</summary>
		public static Form Open()
		{
			Form wizard = new ExternalShopConnectorModule.ExternalShop.WizardExternalShop();
			wizard.Show();
			Application.DoEvents();
			return wizard;
		}

		/// <summary>eShopRychle.cz chosen on the first page, then on to the page of the export files.</summary>
		public static void ChooseShop(Form wizard)
		{
			Control(wizard, "eShopRychle.cz", c => ((RadioButton)c).Checked = true);
			Next(wizard);
			Assert.Equal("GetData", ((WizardModule.DefaultWizard)wizard).CurrentPage.PageKey);
		}

		public static void Next(Form wizard)
		{
			((WizardModule.DefaultWizard)wizard).MoveToNextStep();
			Application.DoEvents();
		}

		public static void Control(Form wizard, string name, Action<Control> set)
		{
			set(wizard.Controls.Find(name, true).Single());
		}

		/// <summary>The check of the page of the files, which the wizard's Next runs before it goes on.</summary>
		public static bool ValidateFiles(Form wizard)
		{
			return wizard.Controls.Find("GetFiles", true).OfType<ExternalShopConnectorModule.ExternalShop.EShopRychle.GetFiles>().Single().Validate().Result;
		}

		/// <summary>The lines of the result the page shows (one per kind of data, "Import ... : imported/all").</summary>
		public static string[] ResultLines(Form wizard)
		{
			return wizard.Controls.Find("flpInfos", true).Single().Controls.Cast<Control>().Select(c => c.Text).ToArray();
		}

		public static bool ExchangeEnded(Form wizard)
		{
			Control holder = wizard.Controls.Find("pControlHolder", true).Single();
			return holder.Controls.OfType<DataConnectorModuleLibrary.ActionResult>().Any();
		}
	}
}
