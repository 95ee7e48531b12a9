/*
 * Tests the autogrouping module through the shop manager's test site, with the module's assembly
 * copied into the site's modules folder. Data is seeded and checked with raw SQL through the
 * fixture's Scalar and Execute. The module is driven by requests that register it and run an
 * action, whose replies start with "True|" on success. One test round-trips the module's settings
 * through the Autogrouping global settings section and deletes the section afterwards. Another
 * calls the module directly with a mocked shop manager and expects it to skip grouping when no
 * settings exist.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using Moq;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules.Custom.AutoGrouping;
using Quaretix.InShop.ShopManager.Tests;
using Xunit;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping.Tests
{
	/// <summary>
	/// The shop manager's test site with the autogrouping module in its modules folder.
	/// </summary>
	public class AutoGroupingSiteFixture : ShopSiteFixture
	{
		public const string AutoGroupingModuleFile = "Quaretix.InShop.Modules.Custom.AutoGrouping.dll";

		public AutoGroupingSiteFixture()
		{
			// Copies the module's DLL from the test assembly's folder into bin/Modules of the
			// site, where the register request names it by file.
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(AutoGroupingSiteFixture).Assembly.Location), AutoGroupingModuleFile),
				Path.Combine(SiteFolder, "bin", "Modules", AutoGroupingModuleFile));
		}

		/// <summary>
		/// Each call builds a new core for its one statement.
		/// </summary>
		public object Scalar(string sql)
		{
			return CreateCore().DBEngineMod.ExecuteScalar(CommandType.Text, sql);
		}

		public void Execute(string sql)
		{
			CreateCore().DBEngineMod.ExecuteNonQuery(CommandType.Text, sql);
		}
	}

	public class AutoGroupingTests : IClassFixture<AutoGroupingSiteFixture>
	{
		private readonly AutoGroupingSiteFixture _Site;

		static AutoGroupingTests()
		{
			// Runs once for the class before any test. It gives the AppDomain data entries
			// .appPath and .appVPath the test's base directory and the root path.
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
		}

		public AutoGroupingTests(AutoGroupingSiteFixture site)
		{
			_Site = site;
		}

		[Fact]
		public void ClearingThroughTheShopRemovesTheGroupingsAndShowsTheHiddenVariantsAgain()
		{
			// CAM-1 grouped as the main product with its variant CAM-2, which is shown only through it
			_Site.Execute("INSERT INTO ProductGrouping (intIDProductGrouping, intIDRule, intIDMainProduct, strGroupingValue, bitIsDraft) SELECT 1, 1, MIN(intIDProduct), N'CAM', 0 FROM Product");
			// Every product becomes a member of grouping 1, whose main product is the one with the
			// lowest id.
			_Site.Execute("INSERT INTO ProductGroupingMember (intIDProductGrouping, intIDProduct) SELECT 1, intIDProduct FROM Product");
			// The main product is coupled to the variant with significance 7 and bitAutocreated 1,
			// the kind of coupling a grouping creates.
			_Site.Execute("INSERT INTO CoupledProduct (intIDProduct, intIDCoupledProduct, intSignificance, bitAutocreated) SELECT MIN(intIDProduct), MAX(intIDProduct), 7, 1 FROM Product");
			// The variant is coupled back to the main product with bitAutocreated 0, and the
			// clearing must leave this coupling.
			_Site.Execute("INSERT INTO CoupledProduct (intIDProduct, intIDCoupledProduct, intSignificance, bitAutocreated) SELECT MAX(intIDProduct), MIN(intIDProduct), 1, 0 FROM Product");
			_Site.Execute("UPDATE Product SET bitAGHidden = 1 WHERE intIDProduct = (SELECT MAX(intIDProduct) FROM Product)");

			// Registering answers exactly "True|", while an action's answer only has to start with
			// it.
			Assert.Equal("True|", _Site.Request("op=register&module=" + AutoGroupingSiteFixture.AutoGroupingModuleFile));
			Assert.StartsWith("True|", _Site.Request("op=action&name=cleargrouping"));

			Assert.Equal(0, Convert.ToInt32(_Site.Scalar("SELECT COUNT(*) FROM ProductGrouping")));
			Assert.Equal(0, Convert.ToInt32(_Site.Scalar("SELECT COUNT(*) FROM ProductGroupingMember")));
			Assert.Equal(0, Convert.ToInt32(_Site.Scalar("SELECT COUNT(*) FROM Product WHERE bitAGHidden = 1")));
			// only the grouping's coupling goes, the coupling made by hand stays
			Assert.Equal(1, Convert.ToInt32(_Site.Scalar("SELECT COUNT(*) FROM CoupledProduct")));
		}

		[Fact]
		public void SettingsWithARuleAndAggregationsComeBackFromTheGlobalSettingsSection()
		{
			BusinessCore core = _Site.CreateCore();
			AllGroupingOptions options = new AllGroupingOptions();
			// Both aggregate lists are created before use. The weight aggregation goes into the
			// numeric list, and the sign list stays empty.
			options.MainStoreAggregateSigns = new System.Collections.Generic.List<AllGroupingOptions.AggregableSign>();
			options.MainStoreAggregateNumbers = new System.Collections.Generic.List<AllGroupingOptions.AggregableNumber>();
			options.Enabled = true;
			options.CreateMainEnabled = true;
			options.UpdateMainStoreState = AllGroupingOptions.SignAggregationModeEnum.atleastonevisible;
			options.UpdateMainStoreAmount = AllGroupingOptions.AggregationModeEnum.all;
			AllGroupingOptions.AggregableNumber weight = new AllGroupingOptions.AggregableNumber();
			weight.PropertyName = "Weight";
			weight.Mode = AllGroupingOptions.AggregationModeEnum.onlyvisible;
			weight.Function = AllGroupingOptions.AggregationFunctionEnum.MAX;
			weight.NullTreatment = AllGroupingOptions.AggregationNullTreatmentEnum.ASZERO;
			options.MainStoreAggregateNumbers.Add(weight);
			// A new options object already carries a first rule, which is edited in place.
			GroupingRule rule = options.GroupingRules[0];
			rule.Name = "Velikosti";
			rule.HideCoupled = true;
			rule.SetFlagToCoupled = "Sign2";

			GlobalSettSection section = core.CreateGlobalSettSection();
			section.SectionCode = "Autogrouping";
			// The finally block deletes every global settings row, so these settings do not reach
			// the test that expects grouping to be disabled.
			try
			{
				options.Save(section);

				AllGroupingOptions loaded = new AllGroupingOptions();
				// The options are loaded through a fresh core, so the values come from the
				// database and not from this core's objects.
				loaded.Load(_Site.CreateCore().GetGlobalSettSection("Autogrouping"));
				Assert.True(loaded.Enabled && loaded.CreateMainEnabled);
				Assert.Equal(AllGroupingOptions.SignAggregationModeEnum.atleastonevisible, loaded.UpdateMainStoreState);
				Assert.Equal(AllGroupingOptions.AggregationModeEnum.all, loaded.UpdateMainStoreAmount);
				Assert.Equal("Velikosti", loaded.GroupingRules[0].Name);
				Assert.True(loaded.GroupingRules[0].HideCoupled);
				Assert.Equal("Sign2", loaded.GroupingRules[0].SetFlagToCoupled);
				AllGroupingOptions.AggregableNumber loadedWeight = loaded.MainStoreAggregateNumbers[0];
				Assert.Equal("Weight", loadedWeight.PropertyName);
				Assert.Equal(AllGroupingOptions.AggregationModeEnum.onlyvisible, loadedWeight.Mode);
				Assert.Equal(AllGroupingOptions.AggregationFunctionEnum.MAX, loadedWeight.Function);
				Assert.Equal(AllGroupingOptions.AggregationNullTreatmentEnum.ASZERO, loadedWeight.NullTreatment);

				// what the Designer (053) compares to know whether the settings were changed
				AllGroupingOptions again = new AllGroupingOptions();
				again.Load(_Site.CreateCore().GetGlobalSettSection("Autogrouping"));
				Assert.True(loaded.Equals(again));
				// Flipping one rule's Active flag is enough for Equals to report a change.
				again.GroupingRules[0].Active = !again.GroupingRules[0].Active;
				Assert.False(loaded.Equals(again));

				// saved again over the stored settings (as the Designer saves them), they replace them
				GlobalSettSection stored = _Site.CreateCore().GetGlobalSettSection("Autogrouping");
				// An existing section is prepared for update before it is saved over, the same
				// order the grouping run tests follow.
				stored.PrepareForUpdate();
				AllGroupingOptions edited = new AllGroupingOptions();
				edited.Load(stored);
				edited.CreateMainEnabled = false;
				edited.Enabled = false;
				edited.Save(stored);
				AllGroupingOptions reloaded = new AllGroupingOptions();
				reloaded.Load(_Site.CreateCore().GetGlobalSettSection("Autogrouping"));
				Assert.False(reloaded.CreateMainEnabled);
				Assert.False(reloaded.Enabled);
				// The rule is still there after the second save, which changed only the two flags.
				Assert.Equal("Velikosti", reloaded.GroupingRules[0].Name);
			}
			finally
			{
				_Site.Execute("DELETE FROM GlobalSettValue; DELETE FROM GlobalSettSubSection; DELETE FROM GlobalSettSection");
			}
		}

		[Fact]
		public void GroupingIsNotRunWithoutSettings()
		{
			BusinessCore core = _Site.CreateCore();
			// The mock supplies only PageCache, a Hashtable the test keeps to see whether the
			// module stored a result.
			Mock<IBaseShopManager> shop = new Mock<IBaseShopManager>();
			Hashtable pageCache = new Hashtable();
			shop.Setup(s => s.PageCache).Returns(pageCache);
			AutoGroupingModule module = new AutoGroupingModule();
			((IInShopModuleActionProcessor)module).Initialize(new InShopModuleInfrastructure(core.DBEngineMod, core.LogModule, core.Cache, core, null, shop.Object));

			// With no Autogrouping section the action still succeeds. It reports "Grouping
			// disabled" and writes no AutoGroupingResult to the page cache.
			InShopModuleActionProcessorResult result = ((IInShopModuleActionProcessor)module).ProcessAction("dogrouping", new InShopModuleParametersTable());
			Assert.True(result.Result);
			Assert.Equal("Grouping disabled", result.SystemMessage);
			Assert.False(pageCache.ContainsKey("AutoGroupingResult"));
		}
	}
}
