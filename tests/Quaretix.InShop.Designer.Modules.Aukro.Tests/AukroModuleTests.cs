using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Tests;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Modules.Aukro;
using Stubs.ShopWebServices;
using Xunit;
using static Quaretix.InShop.Designer.Modules.Tests.DesignerWindow;

namespace Quaretix.InShop.Designer.Modules.Aukro.Tests
{
	/// <summary>
	/// The auctions module (091) opened from its tree item with the seller's account of the shop's provider: the portal's
	/// categories brought in through the relay (AukroService3.asmx, stand-in), auctions made from products in a category
	/// chosen in the module's dialog (as the categories module asks for them), a login the portal refuses.
	/// </summary>
	[Collection("Marketing")]
	public class AukroModuleTests : IDisposable
	{
		private static readonly Guid AukroId = new Guid("{1D518F87-CD77-405d-97EE-C0621487B444}");
		private readonly MarketingDesigner designer;
		private readonly AukroService portal;
		private readonly SoapListener relay;
		private readonly ExchangeService shop;
		private readonly string data = Path.Combine(Path.GetTempPath(), "aukro-module-" + Guid.NewGuid().ToString("N"));

		public AukroModuleTests(MarketingDesigner designer)
		{
			this.designer = designer;
			portal = new AukroService(data);
			shop = new ExchangeService(Path.Combine(data, "shop"), "exchange", "vymena");
			relay = ShopStandIn.Start(designer, portal, shop);
			// the shop's address as the first-run wizard keeps it: with its scheme and a closing slash
			string address = designer.Infrastructure.ConfigManager.ReadValue("Shop.Connection.0", "WWWAddress");
			designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "WWWAddress", address + "/");
			// the Designer's languages folder (frmMain: Shop.Directories/Languages) with the auction description template
			designer.Infrastructure.DesignerPaths.Languages = Path.Combine(DesignerFixture.Bin, "Languages");
		}

		public void Dispose()
		{
			designer.Close(AukroId);
			relay.Dispose();
			Directory.Delete(data, true);
		}

		private AuctionProvider Provider(string password)
		{
			AuctionProvider provider = new AukroBaseModule(designer.Infrastructure.BusinessCore).GetAukroczProvider();
			provider.UserName = "prodejce";
			provider.UserPassword = password;
			provider.WebAPIkey = "webapi-key";
			provider.Save();
			return provider;
		}

		private static TreeNode Node(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Text == text)
					return node;
				TreeNode found = Node(node.Nodes, text);
				if (found != null)
					return found;
			}
			return null;
		}

		[Fact]
		public void PortalCategoriesAreBroughtInWhenTheModuleOpens()
		{
			AuctionProvider provider = Provider("heslo");
			// the categories another test brought in stand under an older version, with other names
			provider.Categories.Refresh();
			foreach (AuctionCategory category in provider.Categories.Cast<AuctionCategory>().ToList())
			{
				category.Name = "Kategorie " + category.IDCategory_Aukro;
				category.Save();
			}
			provider.CategoryVersion = "0.9";
			provider.Save();
			UserControl view = null;
			List<string> messages = WithModals(() => view = designer.Open(AukroId), form => form.Close());
			Assert.Empty(messages);

			provider = new AukroBaseModule(designer.Infrastructure.BusinessCore).GetAukroczProvider();
			provider.Categories.Refresh();
			Assert.Equal(4, provider.Categories.Count);
			Assert.Equal("1.0", provider.CategoryVersion);
			TreeView tree = MarketingDesigner.Descendants(view).OfType<TreeView>().Single(t => t.GetType().Name == "AukroCategoryTreeView");
			Assert.NotNull(Node(tree.Nodes, "Notebooky"));
		}

		/// <summary>
		/// The category's default attributes (its tree item's menu) show each attribute in a panel of its own; the portal's
		/// picture field, of a type without a panel, takes over none of the others (the description's).
		/// </summary>
		[Fact]
		public void DefaultAttributesOfACategoryKeepTheirOwnPanels()
		{
			Provider("heslo");
			WithModals(() => designer.Open(AukroId), form => form.Close());
			designer.Close(AukroId);
			TreeView tree = MarketingDesigner.Descendants(designer.Open(AukroId)).OfType<TreeView>().Single(t => t.GetType().Name == "AukroCategoryTreeView");
			tree.SelectedNode = Node(tree.Nodes, "Notebooky");

			List<string> seen = WithModals(() => tree.ContextMenuStrip.Items[0].PerformClick(), form => form.Close());
			Assert.Single(seen);
			Assert.Contains("Popis", seen[0]);
			Assert.DoesNotContain("Obrázek", seen[0]);
		}

		/// <summary>
		/// The module makes the product's auction in the category Notebooky (the category dialog: Notebooky, OK; the
		/// question whether to show the auctions: no), as the categories module hands it the products of a category.
		/// </summary>
		private ProductCollection AuctionedProduct(out List<string> dialogs)
		{
			Product product = new Product(designer.Infrastructure.BusinessCore);
			product.CatalogueNumber = "NB-" + Guid.NewGuid().ToString("N").Substring(0, 6);
			product.AuctionTitle = "Notebook Z";
			product.AuctionPrice = 12000;
			product.Save();
			ProductCollection products = new ProductCollection(designer.Infrastructure.BusinessCore, "products");
			products.ManuallyFilled = true;
			products.Add(product);
			dialogs = WithModals(() => designer.Manager.InterModuleMethodInvoker.InvokeModuleMethod(AukroId, "CreateAuctions", products), form =>
			{
				TreeView categories = MarketingDesigner.Descendants(form).OfType<TreeView>().SingleOrDefault();
				if (categories == null)
				{
					MarketingDesigner.Find<Button>(form, "noButton").PerformClick();
					return;
				}
				categories.SelectedNode = Node(categories.Nodes, "Notebooky");
				form.AcceptButton.PerformClick();
			});
			return products;
		}

		/// <summary>
		/// The product's prepared auction and one of it in each further state (waiting, published, finished), with the
		/// auctions codebook of the module opened afterwards (the other tests' auctions are in the same shop).
		/// </summary>
		private BaseCodebook AuctionsInEveryState(out Auction prepared)
		{
			Provider("heslo");
			WithModals(() => designer.Open(AukroId), form => form.Close());
			Product product = (Product)AuctionedProduct(out _)[0];
			AuctionProvider provider = new AukroBaseModule(designer.Infrastructure.BusinessCore).GetAukroczProvider();
			provider.Auctions.Refresh();
			Auction auction = provider.Auctions.Cast<Auction>().Single(a => a.IDProduct == product.IDProduct);
			prepared = auction;
			foreach (AuctionProvider.AUCTIONSTATEENUM state in new[] { AuctionProvider.AUCTIONSTATEENUM.WAITING, AuctionProvider.AUCTIONSTATEENUM.PUBLISHED, AuctionProvider.AUCTIONSTATEENUM.DONE })
			{
				Auction other = auction.AuctionCategory.CreateNewAuction(product);
				other.Status = (int)state;
				other.Save();
			}
			designer.Close(AukroId);
			return MarketingDesigner.Descendants(designer.Open(AukroId)).OfType<BaseCodebook>().First();
		}

		/// <summary>
		/// The states of the product's auctions the codebook lists.
		/// </summary>
		private static List<int> Listed(BaseCodebook codebook, Auction prepared)
		{
			return Enumerable.Range(0, codebook.DataCollection.Count).Select(i => (Auction)codebook.DataCollection[i])
				.Where(a => a.IDProduct == prepared.IDProduct).Select(a => a.Status).OrderBy(s => s).ToList();
		}

		/// <summary>
		/// With the state buttons as the module starts them (prepared, waiting, published) the auctions of these states
		/// are listed, again after the list is refreshed; "verify all" verifies the prepared one with the portal and lists
		/// it with the portal's reason for refusing it.
		/// </summary>
		[Fact]
		public void AuctionsToProcessAreListedAndTheNewOnesVerified()
		{
			BaseCodebook codebook = AuctionsInEveryState(out Auction prepared);
			List<int> active = new List<int> { 0, 1, 2 };
			Assert.Equal(active, Listed(codebook, prepared));
			int rows = codebook.DataGrid.RowCount;
			codebook.RefreshGrid();
			codebook.RefreshGrid();
			Assert.Equal(active, Listed(codebook, prepared));
			Assert.Equal(rows, codebook.DataGrid.RowCount);

			// the verification's list of the auctions the portal refused, with the reason (no city: the seller's default is empty)
			ToolStripDropDownButton commands = (ToolStripDropDownButton)codebook.ToolStrip.Items["btnAuctions"];
			List<Auction> refused = new List<Auction>();
			WithModals(() => commands.DropDownItems[1].PerformClick(), form =>
			{
				BaseCodebook result = MarketingDesigner.Descendants(form).OfType<BaseCodebook>().FirstOrDefault();
				for (int i = 0; result != null && i < result.DataCollection.Count; i++)
					refused.Add((Auction)result.DataCollection[i]);
				form.Close();
			});
			Auction mine = refused.Single(a => a.IDProduct == prepared.IDProduct);
			Assert.Equal(prepared.IDAuction, mine.IDAuction);
			Assert.Contains("fid: 11", mine.VerifyMessage);
		}

		/// <summary>
		/// A shop with HTTPS on reaches the relay over TLS: the first byte "verify all" sends to the shop's address is a
		/// TLS handshake (0x16), not the login as plain HTTP.
		/// </summary>
		[Fact]
		public void RelayOfAShopWithHttpsIsReachedOverTls()
		{
			BaseCodebook codebook = AuctionsInEveryState(out _);
			TcpListener server = new TcpListener(IPAddress.Loopback, 0);
			server.Start();
			Task<int> first = Task.Run(() =>
			{
				using (TcpClient client = server.AcceptTcpClient())
					return client.GetStream().ReadByte();
			});
			ConfigManager config = designer.Infrastructure.ConfigManager;
			string address = config.ReadValue("Shop.Connection.0", "WWWAddress");
			config.WriteValue("Shop.Connection.0", "WWWAddress", "https://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
			config.WriteValue("Shop.Connection.0", "HTTPSIsEnabled", "TRUE");
			designer.Infrastructure.ShopInfoChanged();
			try
			{
				ToolStripDropDownButton commands = (ToolStripDropDownButton)codebook.ToolStrip.Items["btnAuctions"];
				WithModals(() => commands.DropDownItems[1].PerformClick(), form => form.Close());
				Assert.True(first.Wait(10000));
				Assert.Equal(0x16, first.Result);
			}
			finally
			{
				server.Stop();
				config.WriteValue("Shop.Connection.0", "WWWAddress", address);
				config.WriteValue("Shop.Connection.0", "HTTPSIsEnabled", "FALSE");
				designer.Infrastructure.ShopInfoChanged();
			}
		}

		/// <summary>
		/// Publishing asks first with the count of the new auctions; answered Yes, the export runs to its end and the
		/// shop's exchange service receives the auctions' package with the new auction (the export's schema is the one
		/// the module ships, read from the ExchangeClient folder beside the program's folder: here the runner's, so the
		/// test points the exchange at the shipped copy beside the tests as the service is first asked). Checking the
		/// states of all published auctions afterwards, in the same session, asks the portal about the auction.
		/// </summary>
		[Fact]
		public void AuctionPublishedInTheSessionIsCheckedWithThePublishedOnes()
		{
			BaseCodebook codebook = AuctionsInEveryState(out Auction prepared);
			ShopStandIn.ConfigureExchange(designer, data);
			ToolStripDropDownButton commands = (ToolStripDropDownButton)codebook.ToolStrip.Items["btnAuctions"];
			// the products are on the shop's server (publishing waits for that)
			designer.Infrastructure.BusinessCore.DBEngineMod.ExecuteNonQuery(System.Data.CommandType.Text, "UPDATE ISObject SET datServerUpdating = GETDATE() WHERE intIDISObject IN (SELECT intIDISObject FROM Product)");
			string schema = null;
			Func<SoapRequest, object> running = shop.Operations["GetRunningExchanges"];
			shop.Operations["GetRunningExchanges"] = request =>
			{
				// the exchange's form and control, of the module folder's assemblies
				Form form = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "ExchangeForm");
				object exchange = form.GetType().GetProperty("ExchangeClientControl").GetValue(form);
				System.Reflection.PropertyInfo export = exchange.GetType().GetProperty("ExportXmlSchema");
				schema = (string)export.GetValue(exchange);
				export.SetValue(exchange, Path.Combine(DesignerFixture.Bin, "ExchangeClient", "auctions.xml"));
				return running(request);
			};
			int windows = 0;
			List<string> seen = WithModals(() =>
			{
				commands.DropDownItems[0].PerformClick();
				for (DateTime deadline = DateTime.Now.AddSeconds(40); windows < 2 && DateTime.Now < deadline; )
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
			}, form =>
			{
				if (windows++ == 0)
					MarketingDesigner.Find<Button>(form, "yesButton").PerformClick();
				else
					form.Close();
			});
			Assert.Equal(2, seen.Count);
			Assert.EndsWith("/../ExchangeClient/auctions.xml", schema.Replace('\\', '/'));
			// the last step, the shop's publishing, was asked for
			Assert.Contains("PublishAuctions", File.ReadAllText(Path.Combine(data, "shop", "commands.log")));
			string package = Directory.GetFiles(Path.Combine(data, "shop", "uploads"), "*.zip").Single();
			using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.OpenRead(package))
			using (StreamReader auctions = new StreamReader(zip.GetEntry("AUCTION.xml").Open()))
				Assert.Contains(prepared.UniqueID, auctions.ReadToEnd());

			// as the shop's publishing leaves it: published with the portal's number
			prepared.Status = (int)AuctionProvider.AUCTIONSTATEENUM.PUBLISHED;
			prepared.IDProviderAuction = 7000000 + prepared.IDAuction;
			prepared.Save();
			List<string> asked = new List<string>();
			Func<SoapRequest, object> update = portal.Operations["updateAuctionOnServer"];
			portal.Operations["updateAuctionOnServer"] = request => { asked.Add(request.Text("itemId")); return update(request); };
			WithModals(() => commands.DropDownItems[2].PerformClick(), form => form.Close());
			Assert.Contains(prepared.IDProviderAuction.ToString(), asked);
		}

		/// <summary>
		/// Downloading all deals from the deals agenda (the synchronization list) brings the deal the shop's server holds
		/// into the deal tables, joined to its auction by the auction's number on the portal, and the deals codebook lists
		/// it (the download's schema pointed at the shipped copy beside the tests as in the publishing test).
		/// </summary>
		[Fact]
		public void DealOnTheShopServerIsDownloadedAndListed()
		{
			AuctionsInEveryState(out Auction prepared);
			prepared.Status = (int)AuctionProvider.AUCTIONSTATEENUM.DONE;
			prepared.IDProviderAuction = 8000000 + prepared.IDAuction;
			prepared.Save();
			designer.Close(AukroId);
			ShopStandIn.ConfigureExchange(designer, data);
			AuctionProvider provider = new AukroBaseModule(designer.Infrastructure.BusinessCore).GetAukroczProvider();
			string deal = Guid.NewGuid().ToString();
			Directory.CreateDirectory(Path.Combine(data, "shop", "store"));
			File.WriteAllText(Path.Combine(data, "shop", "store", "AUCTIONDEAL.xml"), "<AUCTIONDEAL Mode=\"changes\"><AUCTIONDEAL UniqueID=\"" + deal
				+ "\" IDProviderAuction=\"" + prepared.IDProviderAuction + "\" IDProvider=\"" + provider.IDProvider + "\" BuyerAukroID=\"4711\" Count=\"2\" UnitPrice=\"12000\" Price=\"24000\" /></AUCTIONDEAL>");
			Func<SoapRequest, object> running = shop.Operations["GetRunningExchanges"];
			shop.Operations["GetRunningExchanges"] = request =>
			{
				Form form = Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == "ExchangeForm");
				object exchange = form.GetType().GetProperty("ExchangeClientControl").GetValue(form);
				exchange.GetType().GetProperty("ImportXmlSchema").SetValue(exchange, Path.Combine(DesignerFixture.Bin, "ExchangeClient", "auctiondeals.xml"));
				return running(request);
			};
			// the deals agenda (tree item 151003 of the module)
			TreeItemInfo item = designer.Manager.TreeItems.Items.Cast<TreeItemInfo>().First(t => t.ModuleID == AukroId && t.ItemID == 151003);
			designer.Manager.ShowModule(AukroId, item);
			BaseCodebook codebook = MarketingDesigner.Descendants(designer.Manager.GetModuleInfo(AukroId).ModuleInstance.ClientInstance).OfType<BaseCodebook>().First();
			ToolStripDropDownButton synchronization = (ToolStripDropDownButton)codebook.ToolStrip.Items["dataExchangeStrip"];
			int windows = 0;
			List<string> seen = WithModals(() =>
			{
				synchronization.DropDownItems[1].PerformClick();
				for (DateTime deadline = DateTime.Now.AddSeconds(40); windows < 1 && DateTime.Now < deadline; )
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
			}, form => { windows++; form.Close(); });
			Assert.Single(seen);
			// the success box (a failure opens the result form, captioned with the product's name); Mono's message box
			// draws its text itself, so its caption is what can be read
			Assert.StartsWith(designer.Infrastructure.LanguageManager.GetString(2211) + ":", seen[0]);
			AuctionDeal listed = Enumerable.Range(0, codebook.DataCollection.Count).Select(i => (AuctionDeal)codebook.DataCollection[i]).Single(d => d.UniqueID == deal);
			Assert.Equal(prepared.IDAuction, listed.IDAuction);
			Assert.Equal(2, listed.Count);
			Assert.Equal(24000, listed.Price);
		}

		/// <summary>
		/// Back from the deals agenda, the auctions' new list shows the selected auction's detail again.
		/// </summary>
		[Fact]
		public void AuctionDetailIsShownAgainAfterTheDealsAgenda()
		{
			AuctionsInEveryState(out _);
			TreeItemInfo[] items = designer.Manager.TreeItems.Items.Cast<TreeItemInfo>().Where(t => t.ModuleID == AukroId).ToArray();
			UserControl view = designer.Manager.GetModuleInfo(AukroId).ModuleInstance.ClientInstance;
			List<Control> tabs = view.Controls.Cast<Control>().ToList();
			designer.Manager.ShowModule(AukroId, items.First(t => t.ItemID == 151003));
			tabs.AddRange(view.Controls.Cast<Control>());
			designer.Manager.ShowModule(AukroId, items.First(t => t.ItemID == 151001));
			// the tabs left behind (ModuleControl.CreateTab clears them without disposing): WinForms controls left to the
			// finalizer would outlive GDI+
			foreach (Control tab in tabs.Where(t => t.Parent == null))
				tab.Dispose();
			BaseCodebook codebook = MarketingDesigner.Descendants(view).OfType<BaseCodebook>().First();
			Assert.Contains(MarketingDesigner.Descendants(codebook), c => c.GetType().Name == "AuctionDetail");
		}

		/// <summary>
		/// Each state button admits its own state: the preset "finished" lists the finished auction only, "only new" the
		/// prepared one only.
		/// </summary>
		[Fact]
		public void StateButtonsListTheirOwnStatesOnly()
		{
			BaseCodebook codebook = AuctionsInEveryState(out Auction prepared);
			ToolStripComboBox presets = MarketingDesigner.Descendants(codebook).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripComboBox>()).Single(c => c.Items.Count == 4);
			presets.SelectedIndex = 1;
			Assert.Equal(new List<int> { 3 }, Listed(codebook, prepared));
			presets.SelectedIndex = 2;
			Assert.Equal(new List<int> { 0 }, Listed(codebook, prepared));
		}

		/// <summary>
		/// Adding an auction in the category Notebooky for the product already in active auctions (the products codebook:
		/// the product, OK; the question whether to add it anyway: No) opens no editor.
		/// </summary>
		[Fact]
		public void AddingAProductOfAnActiveAuctionAnsweredNoOpensNoEditor()
		{
			BaseCodebook codebook = AuctionsInEveryState(out Auction prepared);
			UserControl view = designer.Manager.GetModuleInfo(AukroId).ModuleInstance.ClientInstance;
			TreeView tree = MarketingDesigner.Descendants(view).OfType<TreeView>().Single(t => t.GetType().Name == "AukroCategoryTreeView");
			tree.SelectedNode = Node(tree.Nodes, "Notebooky");
			List<string> seen = WithModals(() => codebook.AddItem(), form =>
			{
				BaseCodebook products = MarketingDesigner.Descendants(form).OfType<BaseCodebook>().FirstOrDefault();
				if (products == null)
				{
					MarketingDesigner.Find<Button>(form, "noButton").PerformClick();
					return;
				}
				int row = Enumerable.Range(0, products.DataCollection.Count).First(i => ((Product)products.DataCollection[i]).IDProduct == prepared.IDProduct);
				products.DataGrid.ClearSelection();
				products.DataGrid.Rows[row].Selected = true;
				form.AcceptButton.PerformClick();
			});
			Assert.Equal(2, seen.Count);
			Assert.DoesNotContain(Application.OpenForms.OfType<MasterEditForm>(), f => f.Visible && f.Codebook == codebook);
		}

		/// <summary>
		/// The category's column Záruka replaced in all auctions (the menu of the prepared auction) passes over a prepared
		/// auction whose category is gone.
		/// </summary>
		[Fact]
		public void CategoryColumnIsReplacedPastAPreparedAuctionWithoutACategory()
		{
			AuctionsInEveryState(out Auction prepared);
			Auction orphan = prepared.AuctionCategory.CreateNewAuction(prepared.Product);
			orphan.Save();
			designer.Infrastructure.BusinessCore.DBEngineMod.ExecuteNonQuery(System.Data.CommandType.Text, "UPDATE Aukro_Auction SET intIDAuctionCategory = NULL WHERE intIDAuction = " + orphan.IDAuction);
			designer.Close(AukroId);
			BaseCodebook codebook = MarketingDesigner.Descendants(designer.Open(AukroId)).OfType<BaseCodebook>().First();
			int row = Enumerable.Range(0, codebook.DataCollection.Count).First(i => ((Auction)codebook.DataCollection[i]).IDAuction == prepared.IDAuction);
			codebook.ContextMenuStrip.Tag = codebook.DataGrid.Rows[row].Cells[0];
			System.Reflection.BindingFlags own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			codebook.GetType().GetMethod("GridMenuOpen", own).Invoke(codebook, new object[] { codebook.ContextMenuStrip, new System.ComponentModel.CancelEventArgs() });
			ToolStripMenuItem all = (ToolStripMenuItem)codebook.GetType().GetField("tsCollectiveReplacementAllStrip", own).GetValue(codebook);
			ToolStripItem warranty = all.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Záruka");

			List<string> seen = WithModals(() => warranty.PerformClick(), form =>
			{
				if (form.GetType().Name == "CollectiveReplacement")
					form.AcceptButton.PerformClick();
				else
					form.Close();
			});
			Assert.Equal(2, seen.Count);
		}

		[Fact]
		public void AuctionsOfProductsAreMadeInTheChosenCategory()
		{
			Provider("heslo");
			WithModals(() => designer.Open(AukroId), form => form.Close());
			ProductCollection products = AuctionedProduct(out List<string> dialogs);
			Product product = (Product)products[0];
			Assert.Equal(2, dialogs.Count);

			AuctionProvider provider = new AukroBaseModule(designer.Infrastructure.BusinessCore).GetAukroczProvider();
			provider.Auctions.Refresh();
			Auction auction = provider.Auctions.Cast<Auction>().Single(a => a.IDProduct == product.IDProduct);
			Assert.Equal("Počítače|Notebooky", auction.CategoryPath);
			Assert.Equal("Notebook Z", auction.Title);
			Assert.Contains("<h1>Notebook Z</h1>", auction.Description);
			Assert.Equal((int)AuctionProvider.AUCTIONSTATEENUM.PREPARED, auction.Status);

			// cancelled, the dialog makes none
			int before = provider.Auctions.Count;
			WithModals(() => designer.Manager.InterModuleMethodInvoker.InvokeModuleMethod(AukroId, "CreateAuctions", products), form => form.CancelButton.PerformClick());
			provider.Auctions.Refresh();
			Assert.Equal(before, provider.Auctions.Count);
		}

		/// <summary>
		/// Without the seller's login the account settings open first: the login, the WebAPI key and an offered delivery
		/// way with its price are saved into the provider, with which the portal's categories are then brought in.
		/// </summary>
		[Fact]
		public void AccountWithoutLoginIsSetUpInTheSettingsFirst()
		{
			AuctionProvider provider = Provider("heslo");
			provider.UserName = "";
			provider.WebAPIkey = "";
			provider.Save();
			List<string> windows = WithModals(() => designer.Open(AukroId), form =>
			{
				MarketingDesigner.Find<TextBox>(form, "txUserName").Text = "prodejce2";
				MarketingDesigner.Find<TextBox>(form, "txWebApiKey").Text = "webapi-key";
				// the ordinary parcel offered for 89 the first piece
				Control parcel = MarketingDesigner.Find<Control>(form, "psGeneralParcel");
				MarketingDesigner.Find<CheckBox>(parcel, "cbEnabled").Checked = true;
				MarketingDesigner.Find<TextBox>(parcel, "eFirstPrice").Text = "89";
				Click(form, "btnSaveAndClose");
			});
			Assert.Single(windows);

			provider = new AukroBaseModule(designer.Infrastructure.BusinessCore).GetAukroczProvider();
			Assert.Equal("prodejce2", provider.UserName);
			Assert.True(provider.GeneralParcel.Enabled);
			Assert.Equal(89, provider.GeneralParcel.FirstPrice);
			Assert.Equal(0, provider.GeneralParcel.NextPrice);
			Assert.Equal(1, provider.GeneralParcel.PackingCount);
			Assert.False(provider.EMS.Enabled);
			provider.Categories.Refresh();
			Assert.Equal(4, provider.Categories.Count);
		}

		/// <summary>
		/// The account settings' connection test reaches the relay at the shop's address: the seller's login is
		/// answered with the settings' success text.
		/// </summary>
		[Fact]
		public void ConnectionTestOfTheAccountSettingsReachesTheRelay()
		{
			AuctionProvider provider = Provider("heslo");
			provider.UserName = "";
			provider.Save();
			List<string> windows = WithModals(() => designer.Open(AukroId), form =>
			{
				if (form.Controls.Find("btnTestConnection", true).Length == 0)
				{
					form.Close();
					return;
				}
				MarketingDesigner.Find<TextBox>(form, "txUserName").Text = "prodejce";
				// clicked after this answer, so that the test's result window is answered too
				form.BeginInvoke((Action)(() =>
				{
					Click(form, "btnTestConnection");
					Click(form, "btnSaveAndClose");
				}));
			});
			Assert.Equal(2, windows.Count);
			Assert.Contains(designer.Infrastructure.LanguageManager.GetString("LoginLink"), windows[1]);
		}

		[Fact]
		public void LoginRefusedByThePortalIsReportedAndNothingIsBroughtIn()
		{
			// the seller registers with his first login; another password is refused afterwards
			Provider("heslo");
			WithModals(() => designer.Open(AukroId), form => form.Close());
			designer.Close(AukroId);
			Provider("jine");
			List<string> messages = WithModals(() => designer.Open(AukroId), form => form.Close());
			Assert.Single(messages);
			Assert.Contains(designer.Infrastructure.LanguageManager.GetString(4279), messages[0]);
		}
	}
}
