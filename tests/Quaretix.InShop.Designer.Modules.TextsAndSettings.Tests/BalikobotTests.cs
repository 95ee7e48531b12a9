/*
 * Drives the parcel service settings agenda through its controls, opened from the Designer tree by
 * the shared Modules fixture, and checks what gets saved. Before each test the constructor writes
 * the carrier's service list into the fixture's services data folder. CheckDelivery ticks the
 * fixture's delivery method and returns the service combo that its bind fills. Saved values are
 * read back through a new ParcelService for "BALIKOBOT". The services fetched with a valid account
 * are also expected in an XML cache under the user's local folder. Each test closes the module in
 * finally so the next test in the collection can open it again.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer.ParcelServices;
using Quaretix.InShop.Designer.GUI.Components;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The Balikobot settings (022) from their agenda item: the account of the parcel service and a delivery method
	/// bound to its default carrier and to a service type the shop's webadmin.asmx (the stand-in) lists for it.
	/// </summary>
	[Collection("Modules")]
	public class BalikobotTests
	{
		/// <summary>
		/// Tree item that opens the module through ShowFromTree.
		/// </summary>
		private const int BalikobotTreeItem = 7800001;
		private readonly ModulesFixture designer;

		public BalikobotTests(ModulesFixture designer)
		{
			this.designer = designer;
			// xUnit builds a new instance for each test, so the file is written again every time.
			// Each line is a code and a title split by a semicolon: the second line gives code
			// "3", which the first test expects to be saved.
			Directory.CreateDirectory(Path.Combine(designer.ServicesData, "parcel", "BALIKOBOT"));
			File.WriteAllLines(Path.Combine(designer.ServicesData, "parcel", "BALIKOBOT", "ppl_services.txt"), new[] { "2;PPL Parcel CZ Business", "3;PPL Parcel CZ Private" });
		}

		private static string ServicesCache(ModulesFixture designer)
		{
			// The cache file under LocalUser/Externals; the first test expects it to exist and the
			// third expects it to be absent.
			return Path.Combine(designer.Infrastructure.DesignerPaths.LocalUser, "Externals", "Balikobot_ppl_services.xml");
		}

		/// <summary>Ticks the fixture's delivery method; its bind takes the carrier ppl and asks for the carrier's services.</summary>
		private static ComboBox CheckDelivery(UserControl control, ModulesFixture designer)
		{
			AVCheckedListBox deliveries = ModulesFixture.Find<AVCheckedListBox>(control, "clDeliveries");
			// The list items are DeliveryMethod objects, matched to the fixture's method by
			// IDDeliveryMethod.
			int index = deliveries.Items.Cast<object>().ToList().FindIndex(d => ((Quaretix.InShop.BusinessLayer.DeliveryMethod)d).IDDeliveryMethod == designer.Delivery.IDDeliveryMethod);
			deliveries.SelectedIndex = index;
			deliveries.SetItemChecked(index, true);
			// Checking the method binds it to the default carrier, whose Code must be "ppl" before
			// its services are read.
			Assert.Equal("ppl", ((ParcelServiceCarrier)ModulesFixture.Find<ComboBox>(control, "cbCarriers").SelectedItem).Code);
			return ModulesFixture.Find<ComboBox>(control, "cbCarrierServices");
		}

		[Fact]
		public void AccountAndDeliveryBindAreSavedWithTheCarriersServiceFromTheShop()
		{
			UserControl control = designer.ShowFromTree("BalikobotSettingModule", BalikobotTreeItem);
			try
			{
				ModulesFixture.Find<CheckBox>(control, "chkActive").Checked = true;
				ModulesFixture.Find<TextBox>(control, "leUsername").Text = "shop1";
				ModulesFixture.Find<TextBox>(control, "leApiKey").Text = "key-123";
				ComboBox services = CheckDelivery(control, designer);
				// The titles come in file order; GetItemText gives each item's displayed text.
				Assert.Equal(new[] { "PPL Parcel CZ Business", "PPL Parcel CZ Private" }, services.Items.Cast<object>().Select(services.GetItemText).ToArray());
				// Index 1 is the second file line, so the bind must store ServiceType "3".
				services.SelectedIndex = 1;
				((ToolStripButton)ModulesFixture.Find<ToolStrip>(control, "toolStrip1").Items["btnSaveChanges"]).PerformClick();
			}
			finally
			{
				// Closed in finally so a failing assertion doesn't leave the module open for the
				// next test.
				designer.Close("BalikobotSettingModule");
			}
			Assert.True(File.Exists(ServicesCache(designer)));
			// A new ParcelService reads what was stored, not the agenda's state.
			ParcelService saved = new ParcelService(designer.Infrastructure.BusinessCore, "BALIKOBOT");
			Assert.True(saved.Active);
			Assert.Equal("shop1", saved.Username);
			Assert.Equal("key-123", saved.ApiKey);
			ParcelServiceForDeliveryMethod bind = saved.AllowedForDeliveryMethods.FindByDeliveryMethod(designer.Delivery);
			Assert.Equal("ppl", bind.Carrier.Code);
			Assert.Equal("3", bind.ServiceType);
		}

		[Fact]
		public void ChangedCarrierAndItsDefaultManipulationUnitAreSaved()
		{
			// The geis carrier's manipulation units, again code;title. Index 1 is "PAL".
			File.WriteAllLines(Path.Combine(designer.ServicesData, "parcel", "BALIKOBOT", "geis_manipulationunits.txt"), new[] { "KS;Kus", "PAL;Paleta" });
			UserControl control = designer.ShowFromTree("BalikobotSettingModule", BalikobotTreeItem);
			ToolStripButton save = (ToolStripButton)ModulesFixture.Find<ToolStrip>(control, "toolStrip1").Items["btnSaveChanges"];
			try
			{
				ModulesFixture.Find<TextBox>(control, "leUsername").Text = "shop1";
				ModulesFixture.Find<TextBox>(control, "leApiKey").Text = "key-123";
				// The first save stores the account before any delivery method is bound.
				save.PerformClick();
				// A ppl service is chosen first and the carrier is then changed; the empty
				// ServiceType asserted below shows that it is not carried over to geis.
				CheckDelivery(control, designer).SelectedIndex = 1;
				ComboBox carriers = ModulesFixture.Find<ComboBox>(control, "cbCarriers");
				carriers.SelectedItem = carriers.Items.Cast<ParcelServiceCarrier>().Single(c => c.Code == "geis");
				save.PerformClick();
				// the default manipulation unit of the new carrier, picked after that save, can be saved
				ModulesFixture.Find<ComboBox>(control, "cbManipulationUnits").SelectedIndex = 1;
				// Picking the unit after the save must count as a change and enable saving again.
				Assert.True(save.Enabled);
				save.PerformClick();

				ParcelService saved = new ParcelService(designer.Infrastructure.BusinessCore, "BALIKOBOT");
				ParcelServiceForDeliveryMethod bind = saved.AllowedForDeliveryMethods.FindByDeliveryMethod(designer.Delivery);
				Assert.Equal("geis", bind.Carrier.Code);
				Assert.True(string.IsNullOrEmpty(bind.ServiceType));
				// The default unit is read back through this attribute key and must be the code at
				// index 1.
				Assert.Equal("PAL", saved.GetAttr("DefMUType_PPL|geis|"));
			}
			finally
			{
				// the delivery method goes back unbound, as the other cases find it
				ModulesFixture.Find<AVCheckedListBox>(control, "clDeliveries").SetItemChecked(ModulesFixture.Find<AVCheckedListBox>(control, "clDeliveries").SelectedIndex, false);
				// Saving after unchecking stores the unbound state.
				save.PerformClick();
				designer.Close("BalikobotSettingModule");
			}
		}

		[Fact]
		public void WithoutTheApiKeyTheServiceRefusesAndNothingIsCached()
		{
			// The cache is deleted first so that the final assertion reflects only this test;
			// File.Delete does not throw on a missing file.
			File.Delete(ServicesCache(designer));
			UserControl control = designer.ShowFromTree("BalikobotSettingModule", BalikobotTreeItem);
			try
			{
				ModulesFixture.Find<TextBox>(control, "leUsername").Text = "shop1";
				ModulesFixture.Find<TextBox>(control, "leApiKey").Text = "";
				// With no API key the carrier's service list stays empty.
				Assert.Empty(CheckDelivery(control, designer).Items);
				// The newest warning in the panel must mention PPL.
				Assert.Contains("PPL", ModulesFixture.Find<WarningPanel>(control, "warningPanel1").Items.Last().Text);
			}
			finally
			{
				designer.Close("BalikobotSettingModule");
			}
			Assert.False(File.Exists(ServicesCache(designer)));
		}
	}
}
