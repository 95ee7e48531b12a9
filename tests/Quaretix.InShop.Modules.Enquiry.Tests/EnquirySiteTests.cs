/*
 * Runs the enquiry module inside the shop manager's test site over HTTP, to check that the vote
 * cookie stops a second vote. The fixture copies the module into the site's modules folder and
 * saves one poll without captcha through EnquiryModuleTests.NewEnquiry. The test registers the
 * module, votes through test.aspx, passes the cookies from the first response into the second
 * request, and reads answer 2's count with a fresh core.
 */
using System;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager.Tests;
using Xunit;

namespace Quaretix.InShop.Modules.Enquiry.Tests
{
	/// <summary>
	/// The shop manager's test site with the enquiry module in its modules folder and a visible enquiry without a
	/// captcha.
	/// </summary>
	public class EnquirySiteFixture : ShopSiteFixture
	{
		public const string EnquiryModule = "Quaretix.InShop.Modules.Enquiry.dll";
		public readonly int IDEnquiry;

		public EnquirySiteFixture()
		{
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(EnquirySiteFixture).Assembly.Location), EnquiryModule),
				Path.Combine(SiteFolder, "bin", "Modules", EnquiryModule));
			BusinessCore core = CreateCore();
			core.ActiveLanguage = core.GetLanguage("CS");
			IDEnquiry = EnquiryModuleTests.NewEnquiry(core, false);
		}

		public int Count2()
		{
			// A fresh core reloads the poll, so the count reflects votes the site stored.
			return new Enquiry(CreateCore(), IDEnquiry).Count2;
		}
	}

	public class EnquirySiteTests : IClassFixture<EnquirySiteFixture>
	{
		private readonly EnquirySiteFixture _Site;

		public EnquirySiteTests(EnquirySiteFixture site)
		{
			_Site = site;
		}

		[Fact]
		public void VoteCountsOnceAndTheSameVisitorWithTheVoteCookieIsRefused()
		{
			Assert.Equal("True|", _Site.Request("op=register&module=" + EnquirySiteFixture.EnquiryModule));
			string vote = "op=action&name=EnquiryVote&answer=2&enquiryid=" + _Site.IDEnquiry;
			string cookies = null;
			// cookies is filled by ref with what the site set, and the same variable sends them
			// back on the next request.
			_Site.Site.Get("test.aspx", vote, ref cookies);
			Assert.Equal(1, _Site.Count2());
			Assert.Contains("EnquiryNextVote=" + _Site.IDEnquiry, cookies);

			_Site.Site.Get("test.aspx", vote, ref cookies);
			// The count stays 1 because the repeated request carries the EnquiryNextVote cookie.
			Assert.Equal(1, _Site.Count2());
		}
	}
}
