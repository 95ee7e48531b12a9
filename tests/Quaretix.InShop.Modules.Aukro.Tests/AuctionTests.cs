/*
 * Runs the auction connector against a local SOAP relay started once for the class, on a shop
 * database shared by the ShopDatabase collection. Each test builds a logged-in administrator in
 * the DESIGNER nest, saves the portal provider with credentials, and points a connector at the
 * relay's port. The connector synchronizes categories and attributes before any work with
 * auctions. The tests list an auction and read it back, check that attribute options keep their
 * records across synchronizations, and check the portal's refusals.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Tests;
using Quaretix.InShop.Modules.Aukro;
using Stubs.ShopWebServices;
using Xunit;

namespace Quaretix.InShop.Modules.Aukro.Tests
{
	/// <summary>
	/// The relay stand-in (AukroService3.asmx of stubs/ShopWebServices) with its data in a temporary folder, one portal
	/// for the tests of the class.
	/// </summary>
	public class RelayFixture : IDisposable
	{
		public readonly SoapListener Relay;
		public readonly int Port;

		public RelayFixture()
		{
			// Binding to port 0 lets the system pick a free loopback port. The listener is stopped
			// only to release that port for the SoapListener.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			Port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			Relay = new SoapListener(Port);
			// The relay keeps its data in a new GUID-named temporary folder, so each fixture
			// starts with no data.
			Relay.Add(new AukroService(Path.Combine(Path.GetTempPath(), "aukro-relay-" + Guid.NewGuid().ToString("N"))));
			Relay.Start();
		}

		public void Dispose()
		{
			Relay.Dispose();
		}
	}

	/// <summary>
	/// A seller in the Designer's nest works with the shipped provider AUKRO_CZ_PROVIDER through the relay stand-in.
	/// </summary>
	[Collection("ShopDatabase")]
	public class AuctionTests : IClassFixture<RelayFixture>
	{
		private readonly ShopDatabaseFixture _Db;
		private readonly int _Port;

		public AuctionTests(ShopDatabaseFixture db, RelayFixture relay)
		{
			_Db = db;
			_Port = relay.Port;
		}

		/// <summary>A business core logged in as a new administrator whose session works in the nest DESIGNER.</summary>
		private BusinessCore Seller(string username)
		{
			// Each test passes its own username, because all tests of the collection share the
			// database.
			BusinessCore core = _Db.CreateCore();
			Account account = core.CreateAccount();
			account.Username = username;
			account.Password = "S3cret-pass";
			account.IDRole = (int)EnumRole.Admin;
			account.Save();
			core.Login(username, "S3cret-pass");
			// The nest is looked up first and created only when missing, so tests that share the
			// database reuse one DESIGNER nest.
			Nest nest = core.GetNest("DESIGNER");
			if (nest == null)
			{
				nest = new Nest(core);
				nest.TextID = "DESIGNER";
				nest.Save();
			}
			// The session is saved only after its nest is set.
			core.UserSession.UserNest = nest;
			core.UserSession.Save();
			return core;
		}

		private AukroConnector Connect(BusinessCore core, AuctionProvider provider)
		{
			AukroConnector connector = new AukroConnector(core, provider);
			// The URL is only host and port, pointing at the fixture's relay.
			connector.url = "127.0.0.1:" + _Port;
			// Every wait event gets a handler that does nothing; the tests ignore progress.
			connector.waitSet += (name, max) => { };
			connector.waitProgress += () => { };
			connector.waitSetStep += step => { };
			connector.waitEnd += () => { };
			return connector;
		}

		/// <summary>The provider with its login, its preferred city, and the portal's codebooks synchronized.</summary>
		private AuctionProvider Provider(BusinessCore core, string user, string password)
		{
			// Credentials, the key and the preferred city are set and saved on the provider
			// returned by GetAukroczProvider.
			AuctionProvider provider = new AukroBaseModule(core).GetAukroczProvider();
			provider.UserName = user;
			provider.UserPassword = password;
			provider.WebAPIkey = "webapi-key";
			provider.PreferredCity = "Praha";
			provider.Save();
			return provider;
		}

		private static AuctionCategory Category(AuctionProvider provider, int idOnPortal)
		{
			// The collection is refreshed first so that categories synchronized by the connector
			// are seen. The method returns null when no category has that portal id.
			provider.Categories.Refresh();
			for (int i = 0; i < provider.Categories.Count; i++)
				if (provider.Categories[i].IDCategory_Aukro == idOnPortal)
					return provider.Categories[i];
			return null;
		}

		private static Product Notebook(BusinessCore core, string title)
		{
			Product product = new Product(core);
			// "NB-" plus six hex digits of a GUID keeps catalogue numbers distinct across tests.
			product.CatalogueNumber = "NB-" + Guid.NewGuid().ToString("N").Substring(0, 6);
			product.AuctionTitle = title;
			// The price of 15000 and the amount of 3 come back as PriceBuyNow and QuantityAct in
			// the first test.
			product.AuctionPrice = 15000;
			product.AmountInStore = 3;
			product.Save();
			return product;
		}

		[Fact]
		public void AuctionOfAProductIsListedAndReadBackFromThePortal()
		{
			BusinessCore core = Seller("aukro1");
			AuctionProvider provider = Provider(core, "prodejce1", "heslo");
			AukroConnector connector = Connect(core, provider);
			Assert.Equal("OK", connector.testLogin("OK"));
			connector.aktualizujKategorie();
			connector.aktualizujSeznamAtributu();
			provider.Aukro_Attributes.Refresh();
			// The attributes are counted after the first synchronization. The second pair of calls
			// must add nothing, which leaves 4 categories and the same attribute count.
			int columns = provider.Aukro_Attributes.Count;
			connector.aktualizujKategorie();
			connector.aktualizujSeznamAtributu();
			provider.Categories.Refresh();
			provider.Aukro_Attributes.Refresh();
			Assert.Equal(4, provider.Categories.Count);
			Assert.Equal(columns, provider.Aukro_Attributes.Count);

			// Portal category 2 holds notebooks, and the saved auction reports its path.
			AuctionCategory notebooks = Category(provider, 2);
			Auction auction = notebooks.CreateNewAuction(Notebook(core, "Notebook X1"));
			auction.Save();
			Assert.Equal("Počítače|Notebooky", auction.CategoryPath);
			Assert.Equal("7 dní", auction.DurationTime);

			string error;
			Assert.True(connector.vystavAukci(auction, out error), error);
			// The auction is read back by provider id and by the portal's auction id, which
			// listing filled in.
			Auction listed = new Auction(core, provider.IDProvider, auction.IDProviderAuction);
			Assert.Equal((int)EnumAuctionState.Published, listed.Status);
			Assert.Equal("Notebook X1", listed.Title);

			// Updating from the server moves the auction to Running with the product's amount and
			// price. An end more than six days after the start fits the seven-day duration.
			Assert.True(connector.updateOnLocalAndServer(listed));
			Auction running = new Auction(core, listed.IDAuction);
			Assert.Equal((int)EnumAuctionState.Running, running.Status);
			Assert.Equal(3, running.QuantityAct);
			Assert.Equal(15000, running.PriceBuyNow);
			Assert.True(running.End > running.Begin.AddDays(6));
			Assert.Equal(1, provider.Auctions.GetPublishedAuctions().Count);
		}

		/// <summary>The options of the portal's attribute as "record:value:description:position", in their order.</summary>
		private static string Options(AuctionProvider provider, int fid)
		{
			provider.Aukro_Attributes.Refresh();
			for (int i = 0; i < provider.Aukro_Attributes.Count; i++)
				if (provider.Aukro_Attributes[i].AuctionFID == fid)
				{
					string options = "";
					AttributeColumnOptionCollection stored = provider.Aukro_Attributes[i].Options;
					for (int k = 0; k < stored.Count; k++)
						options += stored[k].IDAttributeColumnOption + ":" + stored[k].Value + ":" + stored[k].Description + ":" + stored[k].Position + ";";
					return options;
				}
			return null;
		}

		[Fact]
		public void AttributeOptionsAfterTheNoChoiceEntryKeepTheirRecordsOnTheNextSynchronization()
		{
			BusinessCore core = Seller("aukro3");
			AuctionProvider provider = Provider(core, "prodejce3", "heslo");
			AukroConnector connector = Connect(core, provider);
			connector.aktualizujKategorie();
			connector.aktualizujSeznamAtributu();
			// the warranty (fid 101) offers " - Nevybráno - |12 měsíců|24 měsíců"; the first is no option
			string options = Options(provider, 101);
			// Values 1 and 2 sit at positions 2 and 3, after the no-choice entry.
			Assert.Contains(":1:12 měsíců:2;", options);
			Assert.Contains(":2:24 měsíců:3;", options);
			connector.aktualizujSeznamAtributu();
			// The whole string, record ids included, must match after another synchronization, so
			// existing option records are kept and not recreated.
			Assert.Equal(options, Options(provider, 101));
		}

		[Fact]
		public void PortalRefusesAnIncompleteAuctionARepeatedListingOrCancellingAndAWrongPassword()
		{
			BusinessCore core = Seller("aukro2");
			AuctionProvider provider = Provider(core, "prodejce2", "heslo");
			AukroConnector connector = Connect(core, provider);
			connector.aktualizujKategorie();
			connector.aktualizujSeznamAtributu();
			AuctionCategory notebooks = Category(provider, 2);

			float fee;
			string error;
			Auction untitled = notebooks.CreateNewAuction(Notebook(core, ""));
			// An auction built from a product with an empty title fails verification, and the
			// error names the title field, fid 1.
			Assert.False(connector.verifikujAukci(untitled, out fee, out error));
			Assert.Contains("fid: 1 (AUCTIONPARAM_TITLE)", error);

			Auction auction = notebooks.CreateNewAuction(Notebook(core, "Notebook X2"));
			Assert.True(connector.verifikujAukci(auction, out fee, out error), error);
			// Verification of the complete auction reports a fee of 150.
			Assert.Equal(150f, fee);
			Assert.True(connector.vystavAukci(auction, out error), error);
			// Listing the same auction a second time is refused, and so is a second cancellation.
			Assert.False(connector.vystavAukci(auction, out error));
			Assert.StartsWith("This auctions is publicated yet!", error);
			Assert.True(connector.cancelAuction(auction));
			Assert.False(connector.cancelAuction(auction));

			// The password is changed on the provider object only, without Save. getLogin then
			// fails, and LastError carries the relay's message.
			provider.UserPassword = "jine";
			Assert.False(connector.getLogin());
			Assert.Contains("invalid user name or password", connector.LastError);
		}
	}
}
