using System;
using System.Collections.Generic;
using System.Data;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Tests;
using Xunit;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping.Tests
{
	/// <summary>
	/// A grouping run through the shop on a site of its own: the cameras CAM-1 and CAM-2 of the shop's catalogue and
	/// their main product CAM, grouped by the first three characters of the catalogue number.
	/// </summary>
	public class GroupingRunTests : IClassFixture<AutoGroupingSiteFixture>
	{
		private readonly AutoGroupingSiteFixture _Site;

		public GroupingRunTests(AutoGroupingSiteFixture site)
		{
			_Site = site;
		}

		[Fact]
		public void GroupingThroughTheShopCouplesTwoVariantsWithTheirMainProductAndHidesThem()
		{
			BusinessCore core = _Site.CreateCore();
			core.ActiveLanguage = core.GetLanguage("CS");
			int main = ShopTestSite.NewProduct(core, core.GetLevel(_Site.IDKompakty, false), "CAM", "Fotoaparát Kompakt");
			AllGroupingOptions options = new AllGroupingOptions();
			options.MainStoreAggregateSigns = new List<AllGroupingOptions.AggregableSign>();
			options.MainStoreAggregateNumbers = new List<AllGroupingOptions.AggregableNumber>();
			options.Enabled = true;
			GroupingRule rule = options.GroupingRules[0];
			rule.Name = "Fotoaparáty";
			rule.GroupingValue.ValueField = "CatalogueNumber";
			rule.GroupingValue.Partial = true;
			rule.GroupingValue.Length = 3;
			rule.GroupingValue.ByLength = true;
			rule.MainSetting.IsMainProduct = true;
			rule.MainSetting.GroupingValueField = new FieldValueSetting("CatalogueNumber");
			rule.MainSetting.GroupingValueField.Partial = false;
			GlobalSettSection section = core.CreateGlobalSettSection();
			section.SectionCode = "Autogrouping";
			options.Save(section);

			Assert.Equal("True|", _Site.Request("op=register&module=" + AutoGroupingSiteFixture.AutoGroupingModuleFile));
			Assert.StartsWith("True|", _Site.Request("op=action&name=dogrouping"));

			Assert.Equal(2, Convert.ToInt32(_Site.Scalar("SELECT COUNT(*) FROM CoupledProduct WHERE intIDProduct = " + main + " AND intSignificance = 7 AND bitAutocreated = 1")));
			Assert.Equal("CAM", _Site.Scalar("SELECT strGroupingValue FROM ProductGrouping WHERE intIDMainProduct = " + main));
			Assert.Equal(2, Convert.ToInt32(_Site.Scalar("SELECT COUNT(*) FROM ProductGroupingMember")));
			// the variants are shown through their main product only
			Assert.Equal(2, Convert.ToInt32(_Site.Scalar("SELECT COUNT(*) FROM Product WHERE bitAGHidden = 1 AND intIDProduct <> " + main)));
			Assert.Equal(0, Convert.ToInt32(_Site.Scalar("SELECT bitAGHidden FROM Product WHERE intIDProduct = " + main)));
		}
	}
}
