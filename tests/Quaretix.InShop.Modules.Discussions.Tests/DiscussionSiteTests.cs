using System;
using System.Data;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.ShopManager.Tests;
using Xunit;

namespace Quaretix.InShop.Modules.Discussions.Tests
{
	/// <summary>
	/// The shop manager's test site with the discussions module in its modules folder and the product discussion
	/// forum shown in the shop's profile (as the Designer's discussions module enables it).
	/// </summary>
	public class DiscussionSiteFixture : ShopSiteFixture
	{
		public const string DiscussionModule = "Quaretix.InShop.Modules.Discussions.dll";
		public readonly int IDProduct;

		public DiscussionSiteFixture()
		{
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(DiscussionSiteFixture).Assembly.Location), DiscussionModule),
				Path.Combine(SiteFolder, "bin", "Modules", DiscussionModule));
			BusinessCore core = CreateCore();
			core.ActiveLanguage = core.GetLanguage("CS");
			Profile profile = new Profile(core, Convert.ToInt32(core.DBEngineMod.ExecuteScalar(CommandType.Text, "SELECT MAX(intIDProfile) FROM LAY_Profile")));
			core.ActiveProfile = profile;
			Forum forum = new DiscussionCore(core).GetForum("PRODUCTDISCUSSION");
			forum.AddProfile(profile);
			forum.Save();
			// the merchant's text of a refused address
			UserText invalidEmail = new UserText(core, "Disc_InvalidEmail");
			invalidEmail.SetTextValue("Adresa {0} není platná.", core.ActiveLanguage);
			invalidEmail.Save();
			IDProduct = Convert.ToInt32(core.DBEngineMod.ExecuteScalar(CommandType.Text, "SELECT P.intIDProduct FROM Product P INNER JOIN ProductBase B ON B.intIDProductBase = P.intIDProductBase WHERE B.strCatalogueNumber = 'CAM-1'"));
		}

		/// <summary>
		/// The discussion page with the action and its parameters, and the template when given.
		/// </summary>
		public string Discussion(string query)
		{
			return Site.Get("discussion.aspx", query);
		}

		public int PostCount()
		{
			return Convert.ToInt32(CreateCore().DBEngineMod.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM DISC_Discussion"));
		}
	}

	public class DiscussionSiteTests : IClassFixture<DiscussionSiteFixture>
	{
		private readonly DiscussionSiteFixture _Site;

		public DiscussionSiteTests(DiscussionSiteFixture site)
		{
			_Site = site;
			Assert.Equal("True|", _Site.Request("op=register&module=" + DiscussionSiteFixture.DiscussionModule));
		}

		private string post(string email, string subject)
		{
			return _Site.Discussion("action=AddItemToDiscussion&ProductID=" + _Site.IDProduct + "&Name=Jana&Email=" + Uri.EscapeDataString(email)
				+ "&Subject=" + Uri.EscapeDataString(subject) + "&Body=" + Uri.EscapeDataString("Jak dlouho vydrzi baterie?"));
		}

		[Fact]
		public void PostWithAnInvalidEmailIsRefusedAndAValidOneIsListed()
		{
			int before = _Site.PostCount();
			string refused = post("jana.example.cz", "Baterie");
			Assert.Equal("False|discform||Adresa jana.example.cz není platná.", refused);
			Assert.Equal(before, _Site.PostCount());

			Assert.StartsWith("True|", post("jana@example.cz", "Baterie"));
			string listing = _Site.Discussion("action=GetDiscussions&ProductID=" + _Site.IDProduct + "&template=" + Uri.EscapeDataString("~/layout/templates/test/discussions.ascx"));
			Assert.DoesNotContain("ERROR", listing);
			Assert.Contains("<li>Baterie: Jak dlouho vydrzi baterie? (Jana)</li>", listing);
		}
	}
}
