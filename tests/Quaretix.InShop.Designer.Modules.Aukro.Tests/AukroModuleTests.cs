using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Tests;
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
		private readonly SoapListener relay;

		public AukroModuleTests(MarketingDesigner designer)
		{
			this.designer = designer;
			relay = ShopStandIn.Start(designer, new AukroService(Path.Combine(Path.GetTempPath(), "aukro-module-" + Guid.NewGuid().ToString("N"))));
			// the module keeps the shop's domain without a scheme (AuctionsCodebook.ValidDomain adds it)
			string address = designer.Infrastructure.ConfigManager.ReadValue("Shop.Connection.0", "WWWAddress");
			designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "WWWAddress", address.Substring("http://".Length));
			// the Designer's languages folder (frmMain: Shop.Directories/Languages) with the auction description template
			designer.Infrastructure.DesignerPaths.Languages = Path.Combine(DesignerFixture.Bin, "Languages");
		}

		public void Dispose()
		{
			designer.Close(AukroId);
			relay.Dispose();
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

		[Fact]
		public void AuctionsOfProductsAreMadeInTheChosenCategory()
		{
			Provider("heslo");
			WithModals(() => designer.Open(AukroId), form => form.Close());
			Product product = new Product(designer.Infrastructure.BusinessCore);
			product.CatalogueNumber = "NB-" + Guid.NewGuid().ToString("N").Substring(0, 6);
			product.AuctionTitle = "Notebook Z";
			product.AuctionPrice = 12000;
			product.Save();
			// as the categories module hands over the products of a category
			ProductCollection products = new ProductCollection(designer.Infrastructure.BusinessCore, "products");
			products.ManuallyFilled = true;
			products.Add(product);

			// the category dialog: Notebooky chosen, OK; then the question whether to show the auctions: no
			List<string> dialogs = WithModals(() => designer.Manager.InterModuleMethodInvoker.InvokeModuleMethod(AukroId, "CreateAuctions", products), form =>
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
