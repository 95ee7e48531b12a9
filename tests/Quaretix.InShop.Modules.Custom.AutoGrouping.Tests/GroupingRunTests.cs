/*
 * Runs the auto-grouping module end to end on the fixture's shop site. Each test adds the main
 * product CAM to the compact-camera level and saves grouping options into the global settings
 * section Autogrouping. It then registers the module and triggers the dogrouping action through
 * site requests, and checks the resulting rows with SQL scalars. The options must be saved before
 * the action runs, because the run reads them from that section. All tests share one fixture site
 * and database, so later tests reuse an existing section through PrepareForUpdate. Their finally
 * blocks delete groups, members and couplings, clear the hidden flags and mark their main product
 * deleted.
 */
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
		/// <summary>
		/// One site serves the whole test class, so rows written by one test stay visible to the
		/// next.
		/// </summary>
		private readonly AutoGroupingSiteFixture _Site;

		public GroupingRunTests(AutoGroupingSiteFixture site)
		{
			_Site = site;
		}

		// one rule: the products whose catalogue numbers share their first three characters are variants of the
		// product with that catalogue number
		private static AllGroupingOptions CameraRuleOptions()
		{
			// Builds options with a single enabled rule. Catalogue numbers cut to their first
			// three characters form the grouping value, and the product whose whole catalogue
			// number equals that value is the main product. For CAM-1 and CAM-2 the value is CAM,
			// which matches the product each test creates.
			AllGroupingOptions options = new AllGroupingOptions();
			// Sets both aggregate lists to empty lists, so the saved options carry no aggregated
			// signs or numbers.
			options.MainStoreAggregateSigns = new List<AllGroupingOptions.AggregableSign>();
			options.MainStoreAggregateNumbers = new List<AllGroupingOptions.AggregableNumber>();
			options.Enabled = true;
			// Relies on a new AllGroupingOptions already holding a rule at index 0, which is
			// edited in place rather than added.
			GroupingRule rule = options.GroupingRules[0];
			rule.Name = "Fotoaparáty";
			rule.GroupingValue.ValueField = "CatalogueNumber";
			rule.GroupingValue.Partial = true;
			// Partial with ByLength and Length 3 keeps the leading three characters, so CAM-1 and
			// CAM-2 both give CAM.
			rule.GroupingValue.Length = 3;
			rule.GroupingValue.ByLength = true;
			rule.MainSetting.IsMainProduct = true;
			// The main product is matched on the whole catalogue number (Partial false), so only
			// CAM itself, not CAM-1, becomes the main product of group CAM.
			rule.MainSetting.GroupingValueField = new FieldValueSetting("CatalogueNumber");
			rule.MainSetting.GroupingValueField.Partial = false;
			return options;
		}

		/// <summary>
		/// Counts grouping-member rows whose product has a given catalogue number. Callers append a
		/// quoted N'...' literal, and the query is complete only after that concatenation.
		/// </summary>
		private const string MembersWithCatalogueNumber = "SELECT COUNT(*) FROM ProductGroupingMember M INNER JOIN Product P ON P.intIDProduct = M.intIDProduct"
			+ " INNER JOIN ProductBase PB ON PB.intIDProductBase = P.intIDProductBase WHERE PB.strCatalogueNumber = ";

		[Fact]
		public void GroupingThroughTheShopCouplesTwoVariantsWithTheirMainProductAndHidesThem()
		{
			BusinessCore core = _Site.CreateCore();
			core.ActiveLanguage = core.GetLanguage("CS");
			int main = ShopTestSite.NewProduct(core, core.GetLevel(_Site.IDKompakty, false), "CAM", "Fotoaparát Kompakt");
			AllGroupingOptions options = CameraRuleOptions();
			// Creates a new section without looking for an existing one, so this test expects no
			// Autogrouping section in the database yet; the other tests look it up first.
			GlobalSettSection section = core.CreateGlobalSettSection();
			section.SectionCode = "Autogrouping";
			options.Save(section);

			// Registration must answer exactly True|, with no exception name. The action's answer
			// is checked only for its leading result, because further fields follow it.
			Assert.Equal("True|", _Site.Request("op=register&module=" + AutoGroupingSiteFixture.AutoGroupingModuleFile));
			Assert.StartsWith("True|", _Site.Request("op=action&name=dogrouping"));

			// The main product gets one automatically created coupling per variant with
			// significance 7, which makes two for CAM-1 and CAM-2.
			Assert.Equal(2, Convert.ToInt32(_Site.Scalar("SELECT COUNT(*) FROM CoupledProduct WHERE intIDProduct = " + main + " AND intSignificance = 7 AND bitAutocreated = 1")));
			Assert.Equal("CAM", _Site.Scalar("SELECT strGroupingValue FROM ProductGrouping WHERE intIDMainProduct = " + main));
			// Two member rows in total, one for each variant; the main product is not a member of
			// its own group.
			Assert.Equal(2, Convert.ToInt32(_Site.Scalar("SELECT COUNT(*) FROM ProductGroupingMember")));
			// the variants are shown through their main product only
			Assert.Equal(2, Convert.ToInt32(_Site.Scalar("SELECT COUNT(*) FROM Product WHERE bitAGHidden = 1 AND intIDProduct <> " + main)));
			Assert.Equal(0, Convert.ToInt32(_Site.Scalar("SELECT bitAGHidden FROM Product WHERE intIDProduct = " + main)));
		}

		[Fact]
		public void AVariantLeftOutByANegatedConditionIsNotGrouped()
		{
			BusinessCore core = _Site.CreateCore();
			core.ActiveLanguage = core.GetLanguage("CS");
			int main = ShopTestSite.NewProduct(core, core.GetLevel(_Site.IDKompakty, false), "CAM", "Fotoaparát Kompakt");
			AllGroupingOptions options = CameraRuleOptions();
			// all cameras but CAM-2
			GroupingConditionTree not = new GroupingConditionTree();
			not.LogicalOperator = LogicalOperatorEnum.NOT;
			GroupingCondition camera2 = new GroupingCondition();
			camera2.FieldValue = new FieldValueSetting("CatalogueNumber");
			camera2.FieldValue.Partial = false;
			camera2.Operator = "=";
			camera2.TestValue = "CAM-2";
			not.ChildItems.Add(camera2);
			options.GroupingRules[0].GroupingConditions.ChildItems.Add(not);
			// Looks up the section an earlier test may have saved. An existing section is prepared
			// for update before Save writes the new options into it.
			GlobalSettSection section = core.GetGlobalSettSection("Autogrouping");
			if (section == null)
			{
				section = core.CreateGlobalSettSection();
				section.SectionCode = "Autogrouping";
			}
			else
				section.PrepareForUpdate();
			options.Save(section);
			// The cleanup in finally runs even when an assertion fails, so the next test starts
			// without groups or a second main product CAM.
			try
			{
				Assert.Equal("True|", _Site.Request("op=register&module=" + AutoGroupingSiteFixture.AutoGroupingModuleFile));
				Assert.StartsWith("True|", _Site.Request("op=action&name=dogrouping"));

				// CAM-1 is grouped, CAM-2 stays on its own
				Assert.Equal(1, Convert.ToInt32(_Site.Scalar(MembersWithCatalogueNumber + "N'CAM-1'")));
				// Zero member rows for CAM-2, because the negated condition kept it out of the
				// group.
				Assert.Equal(0, Convert.ToInt32(_Site.Scalar(MembersWithCatalogueNumber + "N'CAM-2'")));
			}
			finally
			{
				_Site.Execute("DELETE FROM ProductGroupingMember; DELETE FROM ProductGrouping; DELETE FROM CoupledProduct; UPDATE Product SET bitAGHidden = 0");
				// The main product is marked deleted through its ISObject row instead of having
				// its rows removed.
				_Site.Execute("UPDATE ISObject SET bitIsDeleted = 1 WHERE intIDISObject = (SELECT intIDISObject FROM Product WHERE intIDProduct = " + main + ")");
			}
		}

		[Fact]
		public void ChangesAreGroupedWhileAVariantIsEditedAsADraft()
		{
			BusinessCore core = _Site.CreateCore();
			core.ActiveLanguage = core.GetLanguage("CS");
			// Taken a minute before this test's changes, so the draft saved below falls after it;
			// the value is sent in sortable format ("s").
			DateTime from = DateTime.Now.AddMinutes(-1);
			int main = ShopTestSite.NewProduct(core, core.GetLevel(_Site.IDKompakty, false), "CAM", "Fotoaparát Kompakt");
			AllGroupingOptions options = CameraRuleOptions();
			GlobalSettSection section = core.GetGlobalSettSection("Autogrouping");
			if (section == null)
			{
				section = core.CreateGlobalSettSection();
				section.SectionCode = "Autogrouping";
			}
			else
				section.PrepareForUpdate();
			options.Save(section);
			try
			{
				Assert.Equal("True|", _Site.Request("op=register&module=" + AutoGroupingSiteFixture.AutoGroupingModuleFile));
				Assert.StartsWith("True|", _Site.Request("op=action&name=dogrouping"));
				// the camera CAM-1 is being edited: its draft
				Product variant = core.GetProduct(Convert.ToInt32(_Site.Scalar("SELECT MIN(P.intIDProduct) FROM Product P INNER JOIN ProductBase PB ON PB.intIDProductBase = P.intIDProductBase WHERE PB.strCatalogueNumber = N'CAM-1'")), false);
				// Saves a draft of CAM-1, which the changes run below meets while the variant is
				// already grouped.
				variant.GetDraftProduct(true).Save();

				// A second run, in changes mode from the test's start time. Afterwards there must
				// still be exactly one non-draft group CAM, not another one made for the draft.
				Assert.StartsWith("True|", _Site.Request("op=action&name=dogrouping&changes=true&from=" + from.ToString("s")));
				Assert.Equal(1, Convert.ToInt32(_Site.Scalar("SELECT COUNT(*) FROM ProductGrouping WHERE strGroupingValue = N'CAM' AND bitIsDraft = 0")));
			}
			finally
			{
				// the other grouping test of the site finds no groups, drafts or second main product
				_Site.Execute("DELETE FROM ProductGroupingMember; DELETE FROM ProductGrouping; DELETE FROM CoupledProduct; UPDATE Product SET bitAGHidden = 0");
				// Also marks every draft deleted, so the drafts created here do not reach other
				// tests.
				_Site.Execute("UPDATE ISObject SET bitIsDeleted = 1 WHERE bitIsDraft = 1 OR intIDISObject = (SELECT intIDISObject FROM Product WHERE intIDProduct = " + main + ")");
			}
		}

		[Fact]
		public void TwoRulesGroupWhileAVariantIsEditedAsADraft()
		{
			BusinessCore core = _Site.CreateCore();
			core.ActiveLanguage = core.GetLanguage("CS");
			int main = ShopTestSite.NewProduct(core, core.GetLevel(_Site.IDKompakty, false), "CAM", "Fotoaparát Kompakt");
			AllGroupingOptions options = CameraRuleOptions();
			// a second rule: the same grouping of the products with the catalogue number XYZ, which none has
			GroupingRule other = new GroupingRule(options.GroupingRules[0]);
			GroupingCondition xyz = new GroupingCondition();
			xyz.FieldValue = new FieldValueSetting("CatalogueNumber");
			xyz.FieldValue.Partial = false;
			xyz.Operator = "=";
			xyz.TestValue = "XYZ";
			other.GroupingConditions.ChildItems.Add(xyz);
			options.GroupingRules.Add(other);
			GlobalSettSection section = core.GetGlobalSettSection("Autogrouping");
			if (section == null)
			{
				section = core.CreateGlobalSettSection();
				section.SectionCode = "Autogrouping";
			}
			else
				section.PrepareForUpdate();
			options.Save(section);
			try
			{
				// the camera CAM-1 is being edited: its draft
				core.GetProduct(_Site.IDCam1, false).GetDraftProduct(true).Save();

				Assert.Equal("True|", _Site.Request("op=register&module=" + AutoGroupingSiteFixture.AutoGroupingModuleFile));
				Assert.StartsWith("True|", _Site.Request("op=action&name=dogrouping"));
				// Neither the draft nor the second rule may add another non-draft group CAM.
				Assert.Equal(1, Convert.ToInt32(_Site.Scalar("SELECT COUNT(*) FROM ProductGrouping WHERE strGroupingValue = N'CAM' AND bitIsDraft = 0")));
			}
			finally
			{
				_Site.Execute("DELETE FROM ProductGroupingMember; DELETE FROM ProductGrouping; DELETE FROM CoupledProduct; UPDATE Product SET bitAGHidden = 0");
				_Site.Execute("UPDATE ISObject SET bitIsDeleted = 1 WHERE bitIsDraft = 1 OR intIDISObject = (SELECT intIDISObject FROM Product WHERE intIDProduct = " + main + ")");
			}
		}
	}
}
